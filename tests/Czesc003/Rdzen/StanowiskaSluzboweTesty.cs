// Test zadania "Słownik stanowisk służbowych z pełną obsługą" części 003 (Infra.KP.Slowniki.CtrlKPSlStPr):
// menu otwiera okno ze stanowiskami obszaru XSS z bazy (z opisem rodzaju stanowiska), nowe stanowisko wpisane
// w oknie zapisuje się z rodzajem i operatorem. Wiersze własne testu: kody 'T9S..' obszaru XSS. Okno potrzebuje
// ekranu (Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Slowniki;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Tests in one xUnit collection run one after another, so they do not use the database and
	/// windows at once.
	/// </summary>
	[Collection("Czesc003")]
	public class StanowiskaSluzboweTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		/// <summary>
		/// Only T9S codes of the XSS area are removed, which also covers T9S02 saved through the
		/// window.
		/// </summary>
		void Usun() { baza.PolBezW("delete from KPSlStPr where SySlow='XSS' and Kod like 'T9S%'"); }

		public StanowiskaSluzboweTesty()
		{
			Usun();
			// T9S01 has rodzaj 'N', which the window is expected to describe as "Nierobotnicze".
			baza.PolBezW("insert into KPSlStPr (SySlow, Kod, Nazwa, NazwaSkr, RodzajStPr, Waga) values ('XSS', 'T9S01', 'Księgowa', 'Księg.', 'N', 1)");
		}

		public void Dispose() { Usun(); }

		[Fact]
		public void ZadanieSlownikaStanowiskPokazujeObszarXSSIZapisujeNoweStanowisko()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia u = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			u.SetBaza(baza);
			// The menu is built from the assembly of CtrlKPSlStPr, and Single then expects exactly
			// one position for that class.
			MenuProgramu menu = new MenuProgramu(baza, u, typeof(CtrlKPSlStPr).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPSlStPr));
			Assert.Equal("Słownik stanowisk służbowych z pełną obsługą", poz.Opis);

			string[] wiersze = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				SlStPr okno = Application.OpenForms.OfType<SlStPr>().FirstOrDefault();
				// The handler waits with no limit until the window is open.
				if (okno == null) return;
				zegar.Stop();
				DataGridView grid = okno.Controls.OfType<DataGridView>().Single();
				// Rows are read before the new position is saved, so T9S01 alone is expected,
				// joined with its rodzaj description from _RodzajStPrOpis.
				wiersze = grid.Rows.Cast<DataGridViewRow>().Where(r => ((string)r.Cells["Kod"].Value).StartsWith("T9S"))
					.Select(r => r.Cells["Kod"].Value + " " + r.Cells["_RodzajStPrOpis"].Value).ToArray();
				okno.Controls.OfType<Button>().Single(b => b.Text == "Nowe").PerformClick();
				okno.Controls.Find("textKod", false)[0].Text = "T9S02";
				okno.Controls.Find("textNazwa", false)[0].Text = "Magazynier";
				((ComboBox)okno.Controls.Find("comboRodzaj", false)[0]).SelectedIndex = 1;
				okno.Controls.OfType<Button>().Single(b => b.Text == "Zapisz").PerformClick();
				// Closing the window lets Wywolaj return to the asserts.
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }

			Assert.Equal(new[] { "T9S01 Nierobotnicze" }, wiersze);
			KPSlStPr nowe = KPSlStPr.DajObiekt("XSS", "T9S02");
			Assert.Equal("Magazynier", nowe.nazwa);
			Assert.Equal('R', nowe.rodzajStPr);
			// KADRY is the login given to Uprawnienia, so the saved row must carry it in Oper.
			Assert.Equal("KADRY", baza.PolDajStr("select Oper from KPSlStPr where SySlow='XSS' and Kod='T9S02'"));
		}
	}
}
