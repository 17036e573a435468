// Test zadania "Zestawy dokumentów do umowy" części 003 (CntrlKPZDokU.PokazZestawyDokumentow): menu programu
// otwiera okno (prawo KP-DOK-DEF), które czyta rodzaje umów typu z bazy, zapisuje dokument wpisany w wierszu nowym,
// zmianę zapisanego dokumentu i zestaw systemu "(nieokreślone)". Wiersze własne testu: rodzaj umowy
// 'T9Z9'. Okno potrzebuje ekranu (DISPLAY, Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPZDOKU;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class ZestawyDokumentowOknoTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		void Usun()
		{
			baza.PolBezW("delete from KPSlUmowy where Kod='T9Z9'");
			baza.PolBezW("delete from KPSlSysPl where Kod='T9S9'");
			baza.PolBezW("delete from KPZDokU where KodUmowy='T9Z9'");
		}

		public ZestawyDokumentowOknoTesty()
		{
			Usun();
			baza.PolBezW("insert into KPSlUmowy (TypUmowy, Kod, Nazwa) values ('1', 'T9Z9', 'Umowa testowa')");
			baza.PolBezW("insert into KPSlSysPl (SySlow, Kod, NazwaSkr) values ('XSW', 'T9S9', 'System testowy')");
		}

		public void Dispose() { Usun(); }

		Uprawnienia Prawa(string modul)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add(modul, "T");
			Uprawnienia u = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		[Fact]
		public void OknoZMenuCzytaRodzajeUmowZBazy()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa("KP"), typeof(CntrlKPZDokU).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPZDokU) && p.Metoda.Name == "PokazZestawyDokumentow");
			Assert.Equal("Zestawy dokumentów do umowy", poz.Opis);
			Assert.False(new MenuProgramu(baza, Prawa("XX"), typeof(CntrlKPZDokU).Assembly).CzyDozwolona(poz));

			string[] rodzaje = null;
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				FrmKPZDokU okno = Application.OpenForms.OfType<FrmKPZDokU>().FirstOrDefault();
				if (okno == null)
				{
					if (++tykniecia > 30) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
					return;
				}
				rodzaje = okno.Controls.OfType<ComboBox>().SelectMany(c => c.Items.OfType<DataRowView>())
					.Where(r => r.Row.Table.Columns.Contains("Kod")).Select(r => Convert.ToString(r["Kod"]).Trim()).ToArray();
				// Okno wypełnia słowniki przy Load: do tego czasu próbuje się dalej.
				if (rodzaje.Length == 0 && ++tykniecia <= 30) return;
				zegar.Stop();
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Assert.Contains("T9Z9", rodzaje);
		}

		/// <summary>Okno z menu programu; gdy jego listy są wypełnione, krok dostaje listy (typ, rodzaj umowy, system) i siatkę,
		/// potem okno się zamyka. Daje komunikaty pokazane w tym czasie.</summary>
		List<string> WOknie(Action<ComboBox[], DataGridView> krok)
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa("KP"), typeof(CntrlKPZDokU).Assembly);
			menu.Inicjuj();
			List<string> komunikaty = new List<string>();
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				FrmKPZDokU okno = Application.OpenForms.OfType<FrmKPZDokU>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				ComboBox[] listy = okno.Controls.OfType<ComboBox>().ToArray();
				if (!listy[1].Items.OfType<DataRowView>().Any()) return;
				zegar.Stop();
				try { krok(listy, okno.Controls.OfType<DataGridView>().Single()); }
				finally { okno.Close(); }
			};
			zegar.Start();
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPZDokU) && p.Metoda.Name == "PokazZestawyDokumentow"), null); }
				finally { zegar.Dispose(); }
			return komunikaty;
		}

		/// <summary>Wpisuje symbol wzorca w wierszu siatki jak użytkownik (komórka zmieniona, edycja otwarta).</summary>
		static void Wpisz(DataGridView siatka, int wiersz, string symbol)
		{
			siatka.CurrentCell = siatka.Rows[wiersz].Cells[1];
			siatka.BeginEdit(true);
			siatka.EditingControl.Text = symbol;
			siatka.NotifyCurrentCellDirty(true);
		}

		/// <summary>Dokument wpisany w wierszu nowym zestawu (rodzaj T9Z9, system wybrany przez wybierz), przejście niżej i Zapisz.</summary>
		List<string> DopiszWWierszuNowym(string symbol, Action<ComboBox> wybierzSystem)
		{
			return WOknie((listy, siatka) =>
			{
				listy[1].SelectedValue = "T9Z9";
				wybierzSystem(listy[2]);
				int nowy = siatka.NewRowIndex;
				Wpisz(siatka, nowy, symbol);
				siatka.CurrentCell = siatka.Rows[nowy + 1].Cells[1];
				siatka.FindForm().Controls.OfType<Button>().Single(b => b.Text == "Zapisz").PerformClick();
			});
		}

		string[] Zapisane()
		{
			DataTable zapisane = baza.PolDajDT_DA("select TypDok, SymbolDok, SysWynagr from KPZDokU where KodUmowy='T9Z9'");
			return zapisane.Rows.Cast<DataRow>().Select(r => r[0] + "/" + r[1] + "/" + Convert.ToString(r[2]).Trim()).ToArray();
		}

		[Fact]
		public void DokumentWpisanyWWierszuNowymZapisujeSieRaz()
		{
			// Wiersz nowy siatki: typ dokumentu U z domyślnych, wpisany symbol wzorca, przejście niżej i Zapisz.
			Assert.Empty(DopiszWWierszuNowym("TW1", l => l.SelectedValue = "T9S9"));
			Assert.Equal(new[] { "U/TW1/T9S9" }, Zapisane());
		}

		[Fact]
		public void ZmianaSystemuPoWpisaniuWierszaNieDajeBledu()
		{
			// Wiersz wpisany w siatce, kursor w wierszu nowym, potem wybór systemu wynagradzania: zestaw nowego klucza bez komunikatów błędu.
			Exception blad = null;
			int wierszeNowe = -1;
			List<string> komunikaty = WOknie((listy, siatka) =>
			{
				try
				{
					listy[1].SelectedValue = "T9Z9";
					int nowy = siatka.NewRowIndex;
					Wpisz(siatka, nowy, "TW1");
					siatka.CurrentCell = siatka.Rows[nowy + 1].Cells[1];
					siatka.BeginEdit(true);
					siatka.NotifyCurrentCellDirty(true);
					listy[2].SelectedValue = "T9S9";
					Application.DoEvents();
					wierszeNowe = siatka.Rows.Cast<DataGridViewRow>().Count(w => w.IsNewRow);
				}
				catch (Exception ex) { blad = ex; }
			});
			Assert.Null(blad);
			Assert.Empty(komunikaty);
			Assert.Equal(1, wierszeNowe);
		}

		[Fact]
		public void ZmianaSymboluZapisanegoDokumentuZapisujeSie()
		{
			// Zapisany dokument zestawu: symbol wzorca zmieniony w jego wierszu, kursor dalej w tym wierszu, Zapisz.
			baza.PolBezW("insert into KPZDokU (TypUmowy, KodUmowy, SysWynagr, TypDok, SymbolDok) values ('1', 'T9Z9', 'T9S9', 'U', 'TW1')");
			string pokazany = null;
			List<string> komunikaty = WOknie((listy, siatka) =>
			{
				listy[1].SelectedValue = "T9Z9";
				listy[2].SelectedValue = "T9S9";
				Wpisz(siatka, 0, "TW2");
				siatka.FindForm().Controls.OfType<Button>().Single(b => b.Text == "Zapisz").PerformClick();
				pokazany = Convert.ToString(siatka.Rows[0].Cells[1].FormattedValue);
			});
			Assert.Empty(komunikaty);
			Assert.Equal("TW2", pokazany);
			Assert.Equal(new[] { "U/TW2/T9S9" }, Zapisane());
		}

		[Fact]
		public void ZestawBezSystemuWynagradzaniaZapisujeSie()
		{
			// System "(nieokreślone)" (umowy bez systemu wynagradzania, np. cywilnoprawne): dokument wpisany w wierszu nowym i Zapisz.
			Assert.Empty(DopiszWWierszuNowym("TW3", l => l.SelectedIndex = l.Items.OfType<DataRowView>().ToList().FindIndex(r => Convert.ToString(r["NazwaSkr"]) == "(nieokreślone)")));
			Assert.Equal(new[] { "U/TW3/" }, Zapisane());
		}
	}
}
