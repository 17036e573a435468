// Test zadania "Wykaz składników stałych" części 003 (CntrlKPPla.KPPLA_STALE_DRUK) z menu programu: na bieżącym
// miesiącu obrachunkowym NKP okno warunków (grupa umów podstawowych, data wartości) daje wydruk z wierszem osoby
// z umową, jej składnikiem stałym (kod i nazwa) i wartością. Wiersze własne testu: osoba 900751 z umową S751,
// składnik T9S; gdy ich brak - okres NKP bieżącego okresu firmy z jednym miesiącem. Okna potrzebują ekranu (Xvfb).
// Bez wpisanego składnika nagłówek podaje "Wszystkie"; przy kilku zakładach (własne AT9Z, ZT9Z) podaje zakład wpisany
// w oknie warunków.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPPLA;
using Infra.KP.Kadry.KPPLA_STALE;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// xUnit builds a new instance for each test, so the constructor's rows and the Dispose cleanup
	/// wrap every test method. Tests in the shared "Czesc003" collection do not run in parallel
	/// with each other.
	/// </summary>
	[Collection("Czesc003")]
	public class SkladnikiStaleWykazTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		/// <summary>
		/// Set by Wydruk. Dispose uses these fields to delete only the period rows this test added;
		/// if Wydruk never ran, both flags stay false and nothing is deleted.
		/// </summary>
		int okresFirmy;
		bool dopisanoModul, dopisanoMiesiac;

		/// <summary>
		/// Deletes by the test's fixed keys. It runs before the inserts, so leftovers from an
		/// interrupted run cannot collide with them, and again in Dispose.
		/// </summary>
		void Usun()
		{
			foreach (string t in new[] { "KPStaleSkladniki", "KPKHP", "KPKUPiC" })
				baza.PolBezW("delete from " + t + " where NrEwid=900751");
			baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid=900751");
			baza.PolBezW("delete from XSlSkPl where KodSkl='T9S'");
			baza.PolBezW("delete from XZaklady where SyZak in ('AT9Z', 'ZT9Z')");
		}

		public SkladnikiStaleWykazTesty()
		{
			Usun();
			// The person, the component dictionary entry, the contract, the contract history row
			// and the stable component value are all keyed by 900751/S751/T9S so that Usun finds
			// each one.
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', 900751, 'Stała', 'Ewa')");
			baza.PolBezW("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr) values ('T9S', 'S', 'Stały testowy')");
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', 900751, 'S751', 'P', 'NO', '2031-01-01')");
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Etat) values (900751, '1', 'S751', '2031-01-01', 'U', '001/001')");
			// The value 2345.5 is valid from 2031-01-01 to 2031-12-31, which covers the value date
			// 2031-06-01 that Wydruk enters in the conditions window.
			baza.PolBezW("insert into KPStaleSkladniki (NrEwid, TypUmowy, NrUmowy, KodSkladnika, Identyfikator, OdDnia, DoDnia, Wartosc, SyWaluty, IndeksK, Kategor, CzyWartoscWgTabeli)"
				+ " values (900751, '1', 'S751', 'T9S', 1, '2031-01-01', '2031-12-31', 2345.5, 'PLN', 0, '1', 0)");
		}

		public void Dispose()
		{
			Usun();
			// okresFirmy is the period captured when the row was inserted, so only the test's own
			// row is removed.
			if (dopisanoModul) baza.PolBezW("delete from XOkresyModuly where SymbolModulu='NKP' AND OkresO=@0", okresFirmy, DbType.Int32, 4);
			if (dopisanoMiesiac) baza.PolBezW("delete from KPOkresySprawozdawcze where OkresO=@0 AND Rok=1999 AND Mies=8", okresFirmy, DbType.Int32, 4);
		}

		/// <summary>
		/// Grants the KP permission only, through a one-row permission table.
		/// </summary>
		Uprawnienia Prawa()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia u = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		/// <summary>Uruchamia zadanie z menu; w oknie warunków data wartości 2031-06-01 i ustaw(okno), OK; zwraca tekst wydruku.</summary>
		string[] Wydruk(Action<FrmPlaStaleDruk> ustaw)
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(CntrlKPPla).Assembly);
			menu.Inicjuj();
			// Read after Inicjuj; the period checks below depend on this value.
			okresFirmy = CntrlXOkresy.okresFirmy.okresO;
			// A count of zero means the company's current period has no NKP module row. The test
			// adds an open one (status 'O') for 1999-08 and records that it did.
			dopisanoModul = baza.PolDajInt("select count(*) from XOkresyModuly where SymbolModulu='NKP' AND OkresO=@0", okresFirmy, DbType.Int32, 4) == 0;
			if (dopisanoModul)
				baza.PolBezW("insert into XOkresyModuly (SymbolModulu, OkresO, Rok, Mies, Status, DataOtw, Oper, DataCzas) values ('NKP', @0, 1999, 8, 'O', '1999-08-01', 'TESTER', '1999-08-01')", okresFirmy, DbType.Int32, 4);
			// Does the same for the reporting month, so the task finds a current NKP month.
			dopisanoMiesiac = baza.PolDajInt("select count(*) from KPOkresySprawozdawcze where OkresO=@0", okresFirmy, DbType.Int32, 4) == 0;
			if (dopisanoMiesiac)
				baza.PolBezW("insert into KPOkresySprawozdawcze (OkresO, Rok, Mies, SymbolModulu, Status, DataOtw) values (@0, 1999, 8, 'NKP', 'O', '1999-08-01')", okresFirmy, DbType.Int32, 4);

			// Single throws if the menu holds no KPPLA_STALE_DRUK entry, or more than one.
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPPla) && p.Metoda.Name == "KPPLA_STALE_DRUK");
			string[] wydruk = null;
			int tykniecia = 0;
			// The timer fires on the UI thread while menu.Wywolaj is blocked in the window's modal
			// loop. Each tick first looks for the conditions window, then for the print preview.
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				FrmPlaStaleDruk warunki = Application.OpenForms.OfType<FrmPlaStaleDruk>().FirstOrDefault();
				// The DialogResult check stops a later tick from filling and confirming the window
				// again while it is still visible after OK.
				if (warunki != null && warunki.Visible && warunki.DialogResult == DialogResult.None)
				{
					warunki.DataWartosci = new DateTime(2031, 6, 1);
					ustaw(warunki);
					warunki.DialogResult = DialogResult.OK;
					return;
				}
				var podglad = Application.OpenForms.OfType<Wydruki.Prezentacja.FrmWydruk>().FirstOrDefault();
				if (podglad != null)
				{
					zegar.Stop();
					// Render runs before Tekst is read, so the text holds the printed lines.
					podglad.RaportGlowny.Render();
					wydruk = podglad.RaportGlowny.Tekst.ToArray();
					podglad.Close();
				}
				else if (++tykniecia > 100) { zegar.Stop(); foreach (Form f in Application.OpenForms.OfType<FrmPlaStaleDruk>().ToArray()) f.Close(); }
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			return wydruk;
		}

		[Fact]
		public void WykazPokazujeSkladnikStalyOsoby()
		{
			// osoba testu bez zakładu; zakład domyślny z bazy zawęziłby wykaz
			string[] wydruk = Wydruk(w => w.Zaklad = null);
			// The regex accepts either decimal separator, so 2345.5 matches as 2345.50 or 2345,50.
			Assert.Contains(wydruk, l => l.Contains("Stała") && l.Contains("T9S") && l.Contains("Stały testowy") && System.Text.RegularExpressions.Regex.IsMatch(l, @"2345[.,]50")
				&& l.Contains("31.12.2031") && !l.Contains("00:00")); // data do bez godziny
			Assert.Contains(wydruk, l => l.Contains("{505} : Wszystkie")); // bez wpisanego składnika
		}

		[Fact]
		public void NaglowekPodajeZakladWpisanyWOknie()
		{
			// The menu is initialized once here only to read the current period, because the
			// XZaklady rows need OkresO before Wydruk runs.
			new MenuProgramu(baza, Prawa(), typeof(CntrlKPPla).Assembly).Inicjuj();
			int okres = CntrlXOkresy.okresFirmy.okresO;
			// There are two plants, so the header must show the one typed in, ZT9Z, and not the
			// first one.
			baza.PolBezW("insert into XZaklady (OkresO, SySlow, SyZak, NaZak) values (@0, 'XSZ', 'AT9Z', 'Zaklad pierwszy testu'), (@0, 'XSZ', 'ZT9Z', 'Zaklad wybrany testu')", okres, DbType.Int16, 2);
			// Moves the person's contract history to ZT9Z, so the person's row still passes the
			// plant filter.
			baza.PolBezW("update KPKHP set Zaklad='ZT9Z' where NrEwid=900751");
			string[] wydruk = Wydruk(w => w.Controls.Find("txtZaklad", true).Single().Text = "ZT9Z");
			Assert.Contains(wydruk, l => l.Contains("Stała") && l.Contains("T9S"));
			Assert.Contains(wydruk, l => l.Contains("Zaklad wybrany testu"));
		}
	}
}
