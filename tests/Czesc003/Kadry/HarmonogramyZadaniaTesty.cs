// Testy zadań menu harmonogramów części 003 (CntrlMenu, KPEKP_HARCZP) na danych wpisanych przez test: zamknięcie miesiąca
// harmonogramu osoby (warunki akcji grupowej: miesiąc, kalendarz; okno osób: zaznaczenie osoby, Zamknij harmonogram, pytanie Tak)
// zapisuje status zamknięty w dniach harmonogramu; ustalenie warunków szczególnych na podstawie stanowiska (rok, styczeń, klucz
// absencji odliczanych, Wylicz) dopisuje osobie na stanowisku z warunkiem okres pracy w warunkach szczególnych za miesiąc
// (statystyka miesiąca naliczona przez zadanie, w roku testowym z własnym okresem obrachunkowym). Dane z losowymi kluczami,
// usuwane na końcu. Okna potrzebują ekranu (Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP.Widok;
using Infra.KP.Kadry.KPEKP_HARCZP.Widok;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// xUnit runs test classes of one collection one after another, so these windows and rows do
	/// not meet those of other Czesc003 tests.
	/// </summary>
	[Collection("Czesc003")]
	public class HarmonogramyZadaniaTesty
	{
		readonly Infra.Bazy.DostepBd baza = Baza.Dostep();

		/// <summary>
		/// Builds a permission table granting KP and HR, binds the permissions to the test database
		/// and returns a menu built from the assembly of CntrlMenu, already initialised so Uruchom
		/// can look up its positions.
		/// </summary>
		MenuProgramu Menu()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			t.Rows.Add("HR", "T");
			Uprawnienia u = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			u.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, u, typeof(CntrlMenu).Assembly);
			menu.Inicjuj();
			return menu;
		}

		/// <summary>Uruchamia zadanie CntrlMenu z menu; zegar woła obsluz z oknami widocznymi (pytania odpowiada Tak) aż zwróci true.</summary>
		static List<string> Uruchom(MenuProgramu menu, string metoda, Func<Form, bool> obsluz)
		{
			// Collects the title of every message box answered, the message of an exception thrown
			// by obsluz, and the text "limit czasu" on timeout; the tests assert on this list.
			List<string> komunikaty = new List<string>();
			// A Windows Forms timer ticks on the UI thread's message loop, so it keeps firing
			// while the windows opened by menu.Wywolaj are shown and drives them from inside that
			// call.
			Timer zegar = new Timer { Interval = 200 };
			// Counts ticks on which obsluz did not finish; more than 300 ticks of 200 ms, about 60
			// seconds, end the run with "limit czasu".
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				Form[] okna = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray();
				// Message boxes are recognised by a type name containing MessageBox; setting
				// DialogResult closes such a modal box with Yes, and the tick returns so obsluz
				// never sees it.
				Form pytanie = okna.FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
				if (pytanie != null) { komunikaty.Add(pytanie.Text); pytanie.DialogResult = DialogResult.Yes; return; }
				bool koniec;
				// Any stops at the first form for which obsluz returns true; an exception ends the
				// run and closes every visible window so the menu call can return.
				try { koniec = okna.Any(obsluz); }
				catch (Exception ex) { koniec = true; komunikaty.Add(ex.Message); foreach (Form f in okna) f.Close(); }
				if (koniec) zegar.Stop();
				else if (++tykniecia > 300) { zegar.Stop(); komunikaty.Add("limit czasu"); foreach (Form f in okna) f.Close(); }
			};
			zegar.Start();
			// Single throws unless exactly one CntrlMenu position has this method name; the timer
			// is disposed even when the call throws.
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlMenu) && p.Metoda.Name == metoda), null); } finally { zegar.Dispose(); }
			return komunikaty;
		}

		[Fact]
		public void OtwarcieZamkniecieMiesiacaZamykaHarmonogramOsoby()
		{
			MenuProgramu menu = Menu();
			// Random.Next(100, 999) gives 100 to 998; for los 437, nrKal is 9537, ewid 977437 and
			// mies is 437 % 12 + 1 = 6.
			int los = new Random().Next(100, 999), nrKal = 9100 + los, ewid = 977000 + los, rok = 1997, mies = los % 12 + 1;
			// Period key of CntrlXOkresy.okresFirmy; the reporting-month row below is keyed by it,
			// rok and mies.
			int okresO = CntrlXOkresy.okresFirmy.okresO;
			string kom = "KZ" + los;
			// True only when the test inserted the reporting month itself, so cleanup deletes that
			// row and leaves one that existed before.
			bool dopisanoMiesiac = false;
			Action usun = () =>
			{
				foreach (string t in new[] { "KPHarmCzP", "KPKHP", "KPKUPiC" }) baza.PolBezW("delete from " + t + " where NrEwid=@0", ewid, DbType.Int32, 4);
				baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid=@0", ewid, DbType.Int32, 4);
				baza.PolBezW("delete from KPSlKalen where NrKal=@0", nrKal, DbType.Int32, 4);
				baza.PolBezW("delete from KPSlKOrg where SySlow='XSK' AND Kod=@0", kom, DbType.AnsiString, 10);
				if (dopisanoMiesiac) baza.PolBezW("delete from KPOkresySprawozdawcze where OkresO=@0 AND Rok=@1 AND Mies=@2", okresO, DbType.Int32, 4, rok, DbType.Int32, 4, mies, DbType.Int32, 4);
			};
			// Cleanup also runs first to remove rows left by an earlier run that drew the same
			// los.
			usun();
			try
			{
				dopisanoMiesiac = baza.PolDajInt("select count(*) from KPOkresySprawozdawcze where OkresO=@0 AND Rok=@1 AND Mies=@2", okresO, DbType.Int32, 4, rok, DbType.Int32, 4, mies, DbType.Int32, 4) == 0;
				if (dopisanoMiesiac)
					baza.PolBezW("insert into KPOkresySprawozdawcze (OkresO, Rok, Mies, SymbolModulu, Status) values (@0, @1, @2, 'NKP', 'O')", okresO, DbType.Int32, 4, rok, DbType.Int32, 4, mies, DbType.Int32, 4);
				baza.PolBezW("insert into KPSlKalen (NrKal, NazwaSkr, SystemCzasuPracy) values (@0, 'Kalendarz zamknięcia', 'P')", nrKal, DbType.Int32, 4);
				baza.PolBezW("insert into KPSlKOrg (SySlow, Kod, Nazwa, NazwaSkr) values ('XSK', @0, 'Komórka zamknięcia', @0)", kom, DbType.AnsiString, 10);
				baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', @0, 'Zamykana', 'Iga')", ewid, DbType.Int32, 4);
				baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', @0, 'TZ1', 'P', 'NO', '1996-01-01')", ewid, DbType.Int32, 4);
				baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Komorka, Kalendarz) values (@0, '1', 'TZ1', '1996-01-01', 'U', @1, @2)",
					ewid, DbType.Int32, 4, kom, DbType.AnsiString, 10, nrKal, DbType.Int32, 4);
				DateTime d1 = new DateTime(rok, mies, 1);
				// Two open days, the 1st and 2nd of the month; after closing, the count of closed
				// days must be 2.
				baza.PolBezW("insert into KPHarmCzP (TypUmowy, NrEwid, NrUmowy, DataDD, NrKal, GodzNomin, Zamkniety) values ('1', @0, 'TZ1', @1, @2, 8, 0), ('1', @0, 'TZ1', @3, @2, 8, 0)",
					ewid, DbType.Int32, 4, d1, DbType.DateTime, 8, nrKal, DbType.Int32, 4, d1.AddDays(1), DbType.DateTime, 8);

				// 0: waiting for the conditions window, 1: conditions confirmed, waiting for the
				// person window, 2: close clicked, waiting for the row to show closed.
				int krok = 0;
				bool? przed = null;
				string[] naglowki = null;
				List<string> komunikaty = Uruchom(menu, "KPEKP_HARCZP_OtwZamk_Mc", f =>
				{
					FrmWarunkiAkcjiGrupowej warunki = f as FrmWarunkiAkcjiGrupowej;
					if (warunki != null && krok == 0 && warunki.Text == "Wybór osób do otwarcia / zamknięcia harmonogramów")
					{
						krok = 1;
						// Only direct child controls are searched; the first NumericUpDown in
						// Controls order takes the year, the second the month.
						NumericUpDown[] rokMies = warunki.Controls.OfType<NumericUpDown>().ToArray();
						rokMies[0].Value = rok;
						rokMies[1].Value = mies;
						ComboBox kalendarz = warunki.Controls.OfType<ComboBox>().First();
						// Exactly one calendar item must start with the test calendar number
						// followed by " - ".
						kalendarz.SelectedItem = kalendarz.Items.Cast<string>().Single(k => k.StartsWith(nrKal + " - "));
						Assert.True(warunki.Zatwierdz());
						return false;
					}
					FrmHarCzPOtwZamkMc okno = f as FrmHarCzPOtwZamkMc;
					if (okno == null || krok == 0) return false;
					C1.Win.C1FlexGrid.C1FlexGrid siatka = (C1.Win.C1FlexGrid.C1FlexGrid)okno.Controls.Find("dgOsoby", true).Single();
					// Skips the fixed header rows and requires exactly one data row for the test
					// person.
					C1.Win.C1FlexGrid.Row wiersz = Enumerable.Range(siatka.Rows.Fixed, siatka.Rows.Count - siatka.Rows.Fixed).Select(i => siatka.Rows[i])
						.Single(r => Convert.ToInt32(((DataRowView)r.DataSource)["NrEwid"]) == ewid);
					bool zamkniety = (bool)((DataRowView)wiersz.DataSource)["KPHarmCzPZamkniety"];
					if (krok == 1)
					{
						krok = 2;
						naglowki = Ekran.Naglowki(siatka);
						przed = zamkniety;
						wiersz["Wybor"] = true;
						Button zamknij = (Button)okno.Controls.Find("btnZamknijHarmonogram", true).Single();
						// The click is queued so this tick returns first; the question it raises
						// is answered by Uruchom on a later tick.
						okno.BeginInvoke((Action)(() => zamknij.PerformClick()));
						return false;
					}
					// Keeps waiting until the bound row shows the harmonogram closed.
					if (!zamkniety) return false;
					okno.Close();
					return true;
				});
				Assert.Equal(false, przed);
				Assert.Equal(new[] { "Nr ewid.", "Typ umowy", "Nr umowy", "Nazwisko", "Imię", "Komórka", "Zamknięty", "Wybór" }, naglowki);
				Assert.Equal(new[] { "Zamykanie harmonogramu" }, komunikaty.ToArray());
				Assert.Equal(2, baza.PolDajInt("select count(*) from KPHarmCzP where NrEwid=@0 AND Zamkniety=1", ewid, DbType.Int32, 4));
			}
			finally { usun(); }
		}

		[Fact]
		public void WarunkiSzczegolneZbioroweNaliczajaOkresOsobyWgStanowiska()
		{
			MenuProgramu menu = Menu();
			// rok falls in 2060 to 2099; for los 437 it is 2097, and lp is 2097 * 100 + 1 =
			// 209701, the LpNaliczenia by which cleanup deletes the statistics rows.
			int los = new Random().Next(100, 999), ewid = 978000 + los, rok = 2060 + los % 40, lp = rok * 100 + 1;
			string stan = "SW" + los, kod = "WS" + los, klucz = "KW" + los;
			Action usun = () =>
			{
				foreach (string t in new[] { "KPKOPWarunkiSzczegolne", "KPStZatrS", "KPKHP", "KPKUPiC" }) baza.PolBezW("delete from " + t + " where NrEwid=@0", ewid, DbType.Int32, 4);
				baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid=@0", ewid, DbType.Int32, 4);
				baza.PolBezW("delete from KPSlWarSzczeg_StanowSl where KodStPr=@0", stan, DbType.AnsiString, 60);
				baza.PolBezW("delete from KPSlRozne where SymbSlow='T9WS' AND Kod=@0", kod, DbType.AnsiString, 60);
				baza.PolBezW("delete from KPSlKlZal where KodKlucza=@0", klucz, DbType.AnsiString, 10);
				foreach (string t in new[] { "KPStZatrSoS", "KPStZatrS", "KPStArchS" }) baza.PolBezW("delete from " + t + " where SySlow='XKP' AND LpNaliczenia=@0", lp, DbType.Int32, 4);
				baza.PolBezW("delete from XOkresy where OkresO=@0", rok, DbType.Int32, 4);
			};
			usun();
			try
			{
				// A test accounting period whose OkresO is rok and which covers that whole year;
				// cleanup deletes it by the same key.
				new XOkresy(rok, new DateTime(rok, 1, 1), new DateTime(rok, 12, 31), "ROK TESTOWY", "TESTER", DateTime.Now, "TESTER", DateTime.Now).Dodaj();
				baza.PolBezW("insert into KPSlKlZal (KodKlucza, NazwaSkr) values (@0, 'Klucz warunków')", klucz, DbType.AnsiString, 10);
				baza.PolBezW("insert into KPSlRozne (SymbSlow, Kod, Nazwa, KodZus, Opis) values ('T9WS', @0, 'Warunek', 'Z" + los + "', 'Praca w warunkach szczególnych testu')", kod, DbType.AnsiString, 60);
				baza.PolBezW("insert into KPSlWarSzczeg_StanowSl (KodStPr, SymbSlow, Kod, OdDnia, MetodaObliczDni, ZrodloDanych) values (@0, 'T9WS', @1, '2000-01-01', 'K', 'S')",
					stan, DbType.AnsiString, 60, kod, DbType.AnsiString, 60);
				baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1, Plec, DataUrodz) values ('XKP', @0, 'Szczególna', 'Ola', 'K', '1970-01-01')", ewid, DbType.Int32, 4);
				baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', @0, 'TS1', 'P', 'NO', '2000-01-01')", ewid, DbType.Int32, 4);
				baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, StanowPr, Etat) values (@0, '1', 'TS1', '2000-01-01', 'U', @1, '001/001')",
					ewid, DbType.Int32, 4, stan, DbType.AnsiString, 60);

				// wstawione starts at -1 so the assert fails when the window never reached step 2.
				int krok = 0, wstawione = -1;
				List<string> komunikaty = Uruchom(menu, "KPKOP_WarunkiSzczegolne_Zbiorowe_Start", f =>
				{
					FrmKPKOPWarunkiSzczegolneZbiorowe okno = f as FrmKPKOPWarunkiSzczegolneZbiorowe;
					if (okno == null || krok == 1) return false;
					// krok becomes 2 only after PerformClick returns inside the queued action, so
					// Wstawione is read once the calculation has run.
					if (krok == 2) { wstawione = okno.Wstawione; okno.Close(); return true; }
					krok = 1;
					NumericUpDown[] rokMies = okno.Controls.OfType<NumericUpDown>().ToArray();
					rokMies[0].Value = rok;
					rokMies[1].Value = 1;
					okno.Controls.OfType<ComboBox>().Single().SelectedItem = klucz;
					Button wylicz = okno.Controls.OfType<Button>().Single(b => b.Text == "Wylicz");
					okno.BeginInvoke((Action)(() => { wylicz.PerformClick(); krok = 2; }));
					return false;
				});
				Assert.Equal(1, komunikaty.Count);
				Assert.True(wstawione >= 1);
				DataTable w = baza.PolDajDT_DA("select OdDnia, DoDnia, StanowPr, KodWarunku, KodZUS, LiczbaDni, ZrodloDanych from KPKOPWarunkiSzczegolne where NrEwid=@0", ewid, DbType.Int32, 4);
				Assert.Equal(1, w.Rows.Count);
				// Both sides format dates with the current culture, so the expected text matches
				// Convert.ToString of the row: January 1 to 31, 31 days, ZUS code Z plus los,
				// source S.
				Assert.Equal(new DateTime(rok, 1, 1) + " " + new DateTime(rok, 1, 31) + " " + stan + " " + kod + " Z" + los + " 31 S",
					string.Join(" ", w.Rows[0].ItemArray.Select(Convert.ToString)));
			}
			finally { usun(); }
		}
	}
}
