// Test zadania "Wyrównanie miesięcznego zasiłku macierzyńskiego - definicja" części 003 (CntrlKPPla.KPPLA_ZASILKI_DefinicjaPowiazania):
// start programu otwiera okno definicji; listy zasiłku i wyrównania pokazują kody składników słownika Z; Dopisz, zasiłek
// (liczony algorytmem 8) i składnik wyrównania (typ WR), OK - powiązanie typu 02 zapisane (także gdy pole wyrównania opuszczono
// przed polem zasiłku). Bez składników Z lista nie pokazuje obcego tekstu, a po odmowie OK okno się zamyka. Wiersze własne: T8Z, T8R.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPPLA;
using Infra.KP.Kadry.KPPLA_ZASILKI;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class ZasilekMinimalnyDefinicjaTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		public ZasilekMinimalnyDefinicjaTesty()
		{
			Dispose();
			baza.PolBezW("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, TypSkPl) values ('T8Z', 'Z', 'Zasiłek definicji', 'ZM'), ('T8R', 'Z', 'Wyrównanie definicji', 'WR')");
			baza.PolBezW("insert into KPAlgorytmy (IdAlgorytmu, NrAlgorytmu, SysWynagr, KodSkladn, Aktywny) values (900808, 8, '', 'T8Z', 1)");
		}

		public void Dispose()
		{
			baza.PolBezW("delete from XSlSkPlPowiazania where KodSkladnika='T8Z'");
			baza.PolBezW("delete from KPAlgorytmy where IdAlgorytmu=900808");
			baza.PolBezW("delete from XSlSkPl where KodSkl in ('T8Z', 'T8R')");
		}

		/// <summary>Otwiera okno definicji z menu startu; przyOknie działa w oknie (po pokazaniu), potem okno jest zamykane.</summary>
		void Otworz(Action<FrmPlaZasilkiMinimalnyDefinicja> przyOknie)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlKPPla).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPPla) && p.Metoda.Name == "KPPLA_ZASILKI_DefinicjaPowiazania" && p.Metoda.GetParameters().Length == 0);
			Exception blad = null;
			bool uruchomione = false;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				// Odmowa OK pokazuje komunikat "Błędne dane": zamyka go zegar.
				foreach (Form k in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Błędne dane").ToArray()) k.Close();
				FrmPlaZasilkiMinimalnyDefinicja okno = Application.OpenForms.OfType<FrmPlaZasilkiMinimalnyDefinicja>().FirstOrDefault(o => o.Visible);
				if (okno == null || uruchomione) return;
				uruchomione = true;
				okno.BeginInvoke((Action)delegate
				{
					try { przyOknie(okno); }
					catch (Exception ex) { blad = ex; }
					zegar.Stop();
					okno.Close();
				});
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Application.DoEvents();
			Assert.Null(blad);
		}

		[Fact]
		public void DefinicjaDopisujePowiazanieZasilkuZWyrownaniem()
		{
			string[] kody = null, naglowki = null;
			bool zamkniete = false;
			Otworz(okno =>
			{
				ComboBox zasilek = (ComboBox)okno.Controls.Find("cmbKodZasilku", true).Single();
				ComboBox wyrownanie = (ComboBox)okno.Controls.Find("cmbKodSkladnikaWyrownania", true).Single();
				kody = Enumerable.Range(0, wyrownanie.Items.Count).Select(i => wyrownanie.GetItemText(wyrownanie.Items[i])).ToArray();
				((Button)okno.Controls.Find("btnDopisz", true).Single()).PerformClick();
				// Najpierw wyrównanie (wyjście z pola sprawdza je, zanim sprawdzono pole zasiłku), potem zasiłek, OK.
				wyrownanie.Focus();
				wyrownanie.SelectedValue = "T8R";
				zasilek.Focus();
				zasilek.SelectedValue = "T8Z";
				((Button)okno.Controls.Find("btnOK", true).Single()).PerformClick();
				naglowki = Ekran.Naglowki(okno.Controls.Find("flexG", true).Single());
				// Dopisz i OK bez wyboru: odmowa, potem Zamknij zamyka okno.
				((Button)okno.Controls.Find("btnDopisz", true).Single()).PerformClick();
				zasilek.SelectedIndex = wyrownanie.SelectedIndex = -1;
				((Button)okno.Controls.Find("btnOK", true).Single()).PerformClick();
				((Button)okno.Controls.Find("btnZamknij", true).Single()).PerformClick();
				zamkniete = !okno.Visible;
			});
			Assert.Contains("T8R", kody);
			// Siatka powiązań: nagłówki z etykiet pól okna, nie nazwy pól danych.
			Assert.Equal(new[] { "Kod zasiłku wypłaconego do wyrównania", "Nazwa składnika", "Kod składnika wyrównania do wyliczenia", "Nazwa składnika" }, naglowki);
			Assert.True(zamkniete);
			Assert.Equal(1, baza.PolDajInt("select count(*) from XSlSkPlPowiazania where KodSkladnika='T8Z' AND TypPowiazania='02' AND KodSkladnikaPowiazanego='T8R'"));
		}

		[Fact]
		public void PoOtwarciuPolaNazwPokazujaBiezacePowiazanie()
		{
			// Zapisane powiązanie: po otwarciu okna pola nazw pokazują nazwę zasiłku i wyrównania wiersza, na którym stoi siatka.
			baza.PolBezW("insert into XSlSkPlPowiazania (KodSkladnika, TypPowiazania, KodSkladnikaPowiazanego, Aktywne) values ('T8Z', '02', 'T8R', 1)");
			string[] wiersz = null;
			string zasilek = null, wyrownanie = null;
			Otworz(okno =>
			{
				wiersz = Ekran.Wiersze(okno.Controls.Find("flexG", true).Single())[0].Split('|');
				zasilek = okno.Controls.Find("txtKodZasilku", true).Single().Text;
				wyrownanie = okno.Controls.Find("txtSkladnikWyrownania", true).Single().Text;
			});
			Assert.NotEqual("", wiersz[1]);
			Assert.Equal(new[] { wiersz[1], wiersz[3] }, new[] { zasilek, wyrownanie });
		}

		[Fact]
		public void BezZasilkowListaPustaAOknoDajeSieZamknacPoOdmowie()
		{
			// Bez składników Z (na czystej bazie): lista zasiłku nie pokazuje tekstu spoza listy, odmowa OK nie więzi okna.
			Dispose();
			string tekst = null;
			bool zamkniete = false;
			Otworz(okno =>
			{
				ComboBox zasilek = (ComboBox)okno.Controls.Find("cmbKodZasilku", true).Single();
				tekst = zasilek.Text.Length == 0 || zasilek.FindStringExact(zasilek.Text) >= 0 ? "" : zasilek.Text;
				((Button)okno.Controls.Find("btnDopisz", true).Single()).PerformClick();
				zasilek.Focus();
				((Button)okno.Controls.Find("btnOK", true).Single()).PerformClick();
				((Button)okno.Controls.Find("btnZamknij", true).Single()).Focus();
				((Button)okno.Controls.Find("btnZamknij", true).Single()).PerformClick();
				zamkniete = !okno.Visible;
			});
			Assert.True(zamkniete);
			Assert.Equal("", tekst);
		}
	}
}
