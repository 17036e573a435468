// Testy zadań menu harmonogramów czasu pracy części 003 (CntrlMenu, KPEKP_HARCZP) uruchomionych z menu programu: test lekkiego
// kontekstu otwiera okno wyboru osób (test je zamyka, rezygnacja kończy zadanie bez komunikatu).
// Wydruk planu urlopów drukuje plan osoby testu w okresie i komórce wybranych w oknie parametrów.
// Wydruki bilansu czasu pracy i bilansu godzin nadliczbowych za wolne drukują z okna warunków zamknięty bilans osoby w miesiącu
// (kalendarz, komórka, osoba i umowa testu z losowymi kluczami, usuwane na końcu) z jej godzinami i sumami.
// Okna potrzebują ekranu (Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP.Widok;
using Infra.KP.Kadry.KPEKP_HARCZP.Widok;
using Infra.Start;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class HarmonogramyMenuTesty
	{
		readonly Infra.Bazy.DostepBd baza = Baza.Dostep();

		/// <summary>
		/// Grants only KP and HR; each call builds a new permission object bound to the test
		/// database.
		/// </summary>
		Uprawnienia Prawa()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			t.Rows.Add("HR", "T");
			Uprawnienia u = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		/// <summary>Uruchamia zadanie CntrlMenu z menu; zwraca tytuł pierwszego nowego okna typu T (zamkniętego przez test).</summary>
		string Uruchom<T>(string metoda) where T : Form
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(CntrlMenu).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlMenu) && p.Metoda.Name == metoda);
			// Windows of type T that are already open are remembered, so only a window opened by
			// this task counts.
			HashSet<Form> obce = new HashSet<Form>(Application.OpenForms.OfType<T>());
			string tytul = null;
			Timer zegar = new Timer { Interval = 100 };
			int tykniecia = 0;
			// Ticks arrive only while a message loop runs inside Wywolaj. The first new visible
			// window gives its title and is closed. After 100 ticks (about 10 s) the timer stops
			// and the method returns null.
			zegar.Tick += (s, e) =>
			{
				T okno = Application.OpenForms.OfType<T>().FirstOrDefault(o => !obce.Contains(o) && o.Visible);
				if (okno != null) { tytul = okno.Text; zegar.Stop(); okno.Close(); }
				else if (++tykniecia > 100) zegar.Stop();
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			return tytul;
		}

		/// <summary>
		/// Wydruk planu urlopów z menu: plan osoby testu (umowa w komórce testu, losowe klucze, usuwane na końcu) w okresie
		/// i komórce wybranych w oknie parametrów drukuje się z osobą, komórką, kodem absencji i datami planu.
		/// </summary>
		[Fact]
		public void WydrukPlanuUrlopowDrukujePlanOsobyKomorki()
		{
			// los is 100–998, so the person is 979100–979998 and the cell code is "KU" plus the
			// same three digits.
			int los = new Random().Next(100, 999), ewid = 979000 + los;
			string kom = "KU" + los;
			// Children are deleted before the person and the cell. The delete runs first to clear
			// rows left by an earlier failed run with the same key, and again in finally.
			Action usun = () =>
			{
				foreach (string t in new[] { "KPPlanUrlopu", "KPKHP", "KPKUPiC" }) baza.PolBezW("delete from " + t + " where NrEwid=@0", ewid, DbType.Int32, 4);
				baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid=@0", ewid, DbType.Int32, 4);
				baza.PolBezW("delete from KPSlKOrg where SySlow='XSK' AND Kod=@0", kom, DbType.AnsiString, 10);
			};
			usun();
			try
			{
				baza.PolBezW("insert into KPSlKOrg (SySlow, Kod, Nazwa, NazwaSkr) values ('XSK', @0, 'Komórka urlopów', @0)", kom, DbType.AnsiString, 10);
				baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', @0, 'Urlopowa', 'Ola')", ewid, DbType.Int32, 4);
				baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, DataUmowyDo) values ('1', @0, 'TU1', 'P', 'NO', '2004-01-01', '2005-12-31')", ewid, DbType.Int32, 4);
				baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Komorka) values (@0, '1', 'TU1', '2004-01-01', 'U', @1)",
					ewid, DbType.Int32, 4, kom, DbType.AnsiString, 10);
				// The July 2004 plan falls inside the period chosen below and the February 2005
				// plan outside it; the DoesNotContain check depends on that.
				baza.PolBezW("insert into KPPlanUrlopu (NrEwid, PodstDodat, OkresOd, OkresDo, KodAbsencji, TypUmowy, NrUmowy) values"
					+ " (@0, 'P', '2004-07-05', '2004-07-16', 'UW', '1', 'TU1'), (@0, 'P', '2005-02-07', '2005-02-11', 'UW', '1', 'TU1')", ewid, DbType.Int32, 4);
				Timer zegar = new Timer { Interval = 200 };
				// The first DateTimePicker is taken as the period start and the second as its end.
				// The cell is matched by its "code - " prefix; if it is missing, FindIndex gives
				// -1 and the selection is cleared.
				zegar.Tick += (s, e) =>
				{
					FrmPlanUrlopuWieluParametry okno = Application.OpenForms.OfType<FrmPlanUrlopuWieluParametry>().FirstOrDefault(o => o.Visible);
					if (okno == null) return;
					zegar.Stop();
					DateTimePicker[] okres = okno.Controls.OfType<DateTimePicker>().ToArray();
					okres[0].Value = new DateTime(2004, 1, 1);
					okres[1].Value = new DateTime(2004, 12, 31);
					ComboBox komorka = okno.Controls.OfType<ComboBox>().Single();
					komorka.SelectedIndex = komorka.Items.Cast<string>().ToList().FindIndex(k => k.StartsWith(kom + " - "));
					okno.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
				};
				MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(CntrlMenu).Assembly);
				menu.Inicjuj();
				zegar.Start();
				string podglad;
				// The assertions search the text returned by Podglad for the print run started
				// from the menu.
				try { podglad = ListaPlacObliczeniaTesty.Podglad(() => menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlMenu) && p.Metoda.Name == "KPEKP_PlanUrlopu_ALL_Druk"), null)); }
				finally { zegar.Dispose(); }
				Assert.Contains("Plan urlopów w okresie 2004-01-01 - 2004-12-31, komórka " + kom, podglad);
				// \s+ between fields tolerates any column spacing in the preview.
				Assert.Matches(ewid + @"\s+Urlopowa\s+Ola\s+" + kom + @"\s+UW\s+2004-07-05\s+2004-07-16", podglad);
				Assert.DoesNotContain("2005-02-07", podglad);
			}
			finally { usun(); }
		}

		[Fact]
		public void TestLekkiegoKontekstuPokazujeWyborOsob()
		{
			// A non-null title means the selection window opened within the timer's 10 s limit.
			Assert.NotNull(Uruchom<Infra.KP.Wspolne.Widok.FrmWyborOsobTest>("TestKontekst"));
		}

		/// <summary>
		/// Wydruk bilansu z menu na danych testu: zamknięty bilans osoby za marzec 2003 w kalendarzu i komórce testu
		/// (losowe klucze, usuwane na końcu); okno warunków o tytule zadania dostaje kalendarz i okres, Drukuj daje podgląd.
		/// </summary>
		string DrukujBilans(string metoda, string tytul, out int nrEwid)
		{
			// nrKal is 6100–6998 and ewid is 976100–976998. A second person uses ewid + 1, which
			// is why every delete covers both numbers. Lambdas cannot capture an out parameter, so
			// the local ewid is used and copied to nrEwid.
			int los = new Random().Next(100, 999), nrKal = 6000 + los, ewid = 976000 + los;
			nrEwid = ewid;
			string kom = "KN" + los;
			Action usun = () =>
			{
				foreach (string t in new[] { "KPCzPBilans", "KPHarmCzP", "KPCzPEwid", "KPKHP", "KPKUPiC" }) baza.PolBezW("delete from " + t + " where NrEwid IN (@0, @0 + 1)", ewid, DbType.Int32, 4);
				baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid IN (@0, @0 + 1)", ewid, DbType.Int32, 4);
				baza.PolBezW("delete from KPKalenDaty where NrKal=@0", nrKal, DbType.Int32, 4);
				baza.PolBezW("delete from KPSlKalen where NrKal=@0", nrKal, DbType.Int32, 4);
				baza.PolBezW("delete from KPSlKOrg where SySlow='XSK' AND Kod=@0", kom, DbType.AnsiString, 10);
			};
			usun();
			try
			{
				// The calendar has only 1 and 31 March 2003, both in period 1, matching the bilans
				// period below.
				baza.PolBezW("insert into KPSlKalen (NrKal, NazwaSkr, SystemCzasuPracy) values (@0, 'Kalendarz bilansu', 'P')", nrKal, DbType.Int32, 4);
				baza.PolBezW("insert into KPKalenDaty (NrKal, DataDD, OkresR) values (@0, '2003-03-01', 1), (@0, '2003-03-31', 1)", nrKal, DbType.Int32, 4);
				baza.PolBezW("insert into KPSlKOrg (SySlow, Kod, Nazwa, NazwaSkr) values ('XSK', @0, 'Komórka bilansu', @0)", kom, DbType.AnsiString, 10);
				baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', @0, 'Nadgodzinowa', 'Ela')", ewid, DbType.Int32, 4);
				baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', @0, 'TN1', 'P', 'NO', '2003-01-01')", ewid, DbType.Int32, 4);
				baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Komorka, Kalendarz) values (@0, '1', 'TN1', '2003-01-01', 'U', @1, @2)",
					ewid, DbType.Int32, 4, kom, DbType.AnsiString, 10, nrKal, DbType.Int32, 4);
				// osoba z umową w kalendarzu i otwartym harmonogramem, bez bilansu miesiąca: bilans liczony przy wydruku
				baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', @0 + 1, 'Kartowa', 'Iga')", ewid, DbType.Int32, 4);
				baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', @0 + 1, 'TN3', 'P', 'NO', '2003-01-01')", ewid, DbType.Int32, 4);
				baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Komorka, Kalendarz) values (@0 + 1, '1', 'TN3', '2003-01-01', 'U', @1, @2)",
					ewid, DbType.Int32, 4, kom, DbType.AnsiString, 10, nrKal, DbType.Int32, 4);
				// An open (Zamkniety 0) 8-hour working day for the second person, who has no
				// stored bilans row.
				baza.PolBezW("insert into KPHarmCzP (TypUmowy, NrEwid, NrUmowy, DataDD, OkresR, NrKal, GodzNomin, RodzajDnia, Zamkniety) values ('1', @0 + 1, 'TN3', '2003-03-03', 1, @1, 8, 'R', 0)",
					ewid, DbType.Int32, 4, nrKal, DbType.Int32, 4);
				// druga umowa bez kalendarza i bez otwartej karty pracy (jak wpisana w oknie umów): nie wchodzi do bilansu
				baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', @0, 'TN2', 'P', 'NO', '2003-02-01')", ewid, DbType.Int32, 4);
				baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Kalendarz) values (@0, '1', 'TN2', '2003-02-01', 'U', 0)", ewid, DbType.Int32, 4);
				// Closed bilans for March 2003 with hour values written as hours.minutes (2.15 is
				// 2:15), which the prints are expected to show.
				baza.PolBezW("insert into KPCzPBilans (NrEwid, Rok, Miesiac, PodstDodat, TypUmowy, NrUmowy, OkresR, NrKal, OkresPracyOd, OkresPracyDo, Zamkniety, GodzNomMC, GodzPracyH,"
					+ " GodzNadlPlatne, GodzAbsencji, GodzBZOR, GodzBZORNT, GodzNadlZaWolneWnPrac, GodzNadlZaWolneWnZak, GodzNadlZaWolnePrzel, GodzWolneZaNadl)"
					+ " values (@0, 2003, 3, 'P', '1', 'TN1', 1, @1, '2003-03-01', '2003-03-31', 1, 168, 160, 1.30, 8, 2.15, 0, 6.30, 2.15, 7.45, 3.00)",
					ewid, DbType.Int32, 4, nrKal, DbType.Int32, 4);
				string podglad = null;
				Timer zegar = new Timer { Interval = 200 };
				zegar.Tick += (s, e) =>
				{
					// Matched by title, so the window of the task being run is used rather than
					// another bilans window.
					FrmWydrukBilansu okno = Application.OpenForms.OfType<FrmWydrukBilansu>().FirstOrDefault(o => o.Visible && o.Text == tytul);
					if (okno == null) return;
					zegar.Stop();
					ComboBox kalendarz = okno.Controls.OfType<ComboBox>().First();
					// Single throws if the test calendar is not listed in the first combo.
					kalendarz.SelectedItem = kalendarz.Items.Cast<SymbolOpis>().Single(k => k.Symbol == nrKal.ToString());
					DateTimePicker[] okres = okno.Controls.OfType<DateTimePicker>().ToArray();
					okres[0].Value = new DateTime(2003, 3, 1);
					okres[1].Value = new DateTime(2003, 3, 31);
					// Collects the item texts of every combo after the first two. They are stored
					// in a field for the bilans test to compare.
					wybory = okno.Controls.OfType<ComboBox>().Skip(2).SelectMany(c => c.Items.Cast<object>().Select(c.GetItemText)).ToArray();
					podglad = ListaPlacObliczeniaTesty.Podglad(() => okno.Controls.OfType<Button>().Single(b => b.Text == "Drukuj").PerformClick());
					okno.Close();
				};
				MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(CntrlMenu).Assembly);
				menu.Inicjuj();
				zegar.Start();
				// The tick that fills and prints the form runs inside Wywolaj, so podglad is set
				// when Wywolaj returns, unless no window appeared.
				try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlMenu) && p.Metoda.Name == metoda), null); } finally { zegar.Dispose(); }
				return podglad;
			}
			finally { usun(); }
		}

		/// <summary>
		/// Written by the tick in DrukujBilans and read by the test afterwards. xUnit makes a new
		/// instance per test, so values do not carry between tests.
		/// </summary>
		string[] wybory;

		[Fact]
		public void WydrukBilansuCzasuPracyDrukujeBilansOsoby()
		{
			int nrEwid;
			string podglad = DrukujBilans("HR_WYDRUKI_CZB", "Wydruk bilansu czasu pracy w godzinach", out nrEwid);
			Assert.Contains("Pracownik: " + nrEwid + " Nadgodzinowa Ela", podglad);
			Assert.Contains("Pracownik: " + (nrEwid + 1) + " Kartowa Iga", podglad);
			// [.,] accepts either decimal separator, depending on the culture used by the print.
			Assert.Matches(@"2003-03\s+1\s+168[.,]00\s+170[.,]15\s+1[.,]30\s+8[.,]00\s+2[.,]15\s+0[.,]00\s+2[.,]15", podglad);
			Assert.Contains("01.03.2003 - 31.03.2003, wymiar", podglad); // okres rozliczeniowy bez godzin
			// Exact order of the status, print-type and grouping choices.
			Assert.Equal(new[] { "wszyscy", "w realizacji", "zakończone", "Imienny", "Statystyka", "Ogółem", "Wg komórek organizacyjnych" }, wybory);
		}

		[Fact]
		public void WydrukBilansuGodzNadlZaWolneDrukujeBilansOsoby()
		{
			int nrEwid;
			string podglad = DrukujBilans("HR_WYDRUKI_CZBGN", "Wydruk bilansu godzin nadliczbowych za wolne", out nrEwid);
			// The closing 4.45 equals the stored GodzNadlZaWolnePrzel 7.45 minus GodzWolneZaNadl
			// 3.00, read as hours and minutes.
			Assert.Matches(nrEwid + @"\s+Nadgodzinowa Ela\s+2003-03\s+1\s+Zamkn\.\s+6[.,]30\s+2[.,]15\s+3[.,]00\s+4[.,]45", podglad);
			Assert.Matches(@"Bilans: 4[.,]45", podglad);
		}
	}
}
