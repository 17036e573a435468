// Test zadania "Wzorce listy płac" części 003 (CntrlListaPlac.PokazWzorce): start programu otwiera okno wzorców; Dopisz,
// w oknie nowego wzorca symbol i "Stałe: 1 - wszystkie" bez wskazania składników, OK: wzorzec wymienia składniki stałe
// (generowanie listy, KPLPEtap10_Stale, bierze składnik stały osoby tylko wymieniony we wzorcu), siatka składników wzorca
// je pokazuje, a siatka wzorców - nowy wzorzec. Wiersze własne: wzorzec i składnik stały (słownik S, typ S) o losowych kodach. Okno potrzebuje ekranu (Xvfb).
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.ListaPlac;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class WzorceListyPlacTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		static readonly int los = new Random().Next(100, 999);
		readonly string wzorzec = "TWW" + los, skladnik = "TWS" + los;

		public WzorceListyPlacTesty()
		{
			Dispose();
			baza.PolBezW("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, TypSkPl) values (@0, 'S', 'Stały wzorca', 'S')", skladnik, DbType.AnsiString, skladnik.Length);
		}

		public void Dispose()
		{
			baza.PolBezW("delete from KPWyplatyWzorceSkladniki where WzorzecLP=@0", wzorzec, DbType.AnsiString, wzorzec.Length);
			baza.PolBezW("delete from KPWyplatyWzorce where WzorzecLP=@0", wzorzec, DbType.AnsiString, wzorzec.Length);
			baza.PolBezW("delete from XSlSkPl where KodSkl=@0", skladnik, DbType.AnsiString, skladnik.Length);
		}

		[Fact]
		public void NowyWzorzecZeWszystkimiStalymiWymieniaSkladnikiStale()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlListaPlac).Assembly);
			menu.Inicjuj();
			PozycjaMenu poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlListaPlac) && p.Metoda.Name == "PokazWzorce");
			string[] skladnikiWzorca = null, wzorce = null;
			bool dopisano = false;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				Form edycja = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Nowy wzorzec listy płac");
				if (edycja != null)
				{
					edycja.Controls.OfType<TextBox>().First().Text = wzorzec;
					edycja.Controls.OfType<ComboBox>().First().SelectedIndex = 1;
					edycja.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
					return;
				}
				FrmKPSlWzorce okno = Application.OpenForms.OfType<FrmKPSlWzorce>().FirstOrDefault(f => f.Visible);
				if (okno == null || dopisano) return;
				dopisano = true;
				// Dopisz otwiera okno modalne: poza zdarzeniem zegara, by zegar obsłużył to okno.
				okno.BeginInvoke((Action)delegate
				{
					okno.Controls.OfType<Button>().Single(b => b.Text == "Dopisz").PerformClick();
					skladnikiWzorca = Ekran.Wiersze(okno.Controls.OfType<DataGridView>().Last());
					wzorce = Ekran.Wiersze(okno.Controls.OfType<DataGridView>().First());
					zegar.Stop();
					okno.Close();
				});
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Application.DoEvents();
			Assert.Contains(skladnikiWzorca, w => w.StartsWith(skladnik + "|Stały wzorca|Stałe"));
			Assert.Contains(wzorce, w => w.StartsWith(wzorzec + "|"));
		}
	}
}
