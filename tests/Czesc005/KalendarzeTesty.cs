// Zadanie "Słownik kalendarzy płac z pełną obsługą" (CtrlKPKalendarze) ze startu programu (MenuProgramu): w oknie
// KPSlKalendarze na rok 2041 Dopisz, nazwa i OK zapisują kalendarz z normami roku (sobota wolna, 8 godzin) i okresem
// normy na cały rok, który pokazuje zakładka norm dobowych; na zakładce rozkładu Generuj (widoczny w oknie) tworzy dni
// roku. Dalej reguły, na których stoją zadania czasu pracy:
// generowanie rozkładu dni wg norm okresu, dnia wolnego i świąt, generowanie cykli, dopasowanie okresów norm.
// Kalendarze testu mają własne numery i nazwy; rok 2041 i jego święto testu są usuwane na końcu.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using Infra.XInfra;
using Infra.XInfra.XKPSlowniki;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Shares the "Okna" collection with the other window tests, so xUnit runs them one after
	/// another instead of in parallel; each test looks for its window in Application.OpenForms.
	/// </summary>
	[Collection("Okna")]
	public class KalendarzeTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		/// <summary>
		/// Dispose deletes by this number or by nazwa, so the calendar the window test adds is also
		/// removed, found through its name.
		/// </summary>
		readonly int nrKal;
		readonly string nazwa;
		/// <summary>
		/// Holiday row in the test year; the rule tests expect this day to come out with day type
		/// SS.
		/// </summary>
		static readonly DateTime swieto = new DateTime(2041, 11, 11);

		public KalendarzeTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("KP", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			new MenuProgramu(baza, upr, typeof(CtrlKPKalendarze).Assembly).Inicjuj();
			// Next(2000) gives 0..1999, so the number lies in 30000..31999 and the name ends in
			// the same value: 1234 gives 31234 and "KAL TEST 1234".
			int los = new Random().Next(2000);
			nrKal = 30000 + los;
			nazwa = "KAL TEST " + los;
			// Clears rows with this number or name and the test holiday before the inserts below,
			// so the Single and count checks see only this run's rows.
			Dispose();
			// Parameters go as value, DbType, size triples. The rules calendar gets the fixed name
			// 'KAL REGULY', which the window test does not use.
			baza.PolBezW("insert into KPSlKalen (NrKal, Wzor, NazwaSkr, SystemCzasuPracy) values (@0, 0, 'KAL REGULY', 'N')", nrKal, DbType.Int16, 2);
			// Year norms of the rules calendar: monthly settlement period (1, 'M'), 8 hours a day,
			// free weekday value 6 and no cycle. RozkladDniWgNormSwiatICykli later switches this
			// row to cycles.
			baza.PolBezW("insert into KPKalenNorRok (NrKal, Rok, DlugoscOkresuRoz, JednOkresuRoz, SrNorDobPelnyWym, WolnyDT, CyklDniRob, CyklDniWolne) values (@0, 2041, 1, 'M', 8, 6, 0, 0)", nrKal, DbType.Int32, 4);
			// One norm period for the whole year, with hours ND1..ND7 for Monday to Sunday.
			// Friday's 7.30 differs from the year's 8, so the asserts can tell which source a
			// day's hours come from.
			baza.PolBezW("insert into KPKalenNorOkres (NrKal, Rok, OkresNormy, OkresNOd, OkresNDo, CzyNDPodstawowa, IlGodzPrzerw, ND1, ND2, ND3, ND4, ND5, ND6, ND7) values (@0, 2041, 1, '2041-01-01', '2041-12-31', 1, 0, 8, 8, 8, 8, 7.30, 0, 0)", nrKal, DbType.Int16, 2);
			// ObnizaWymCZP starts at 1. xUnit builds a new instance for each test, so each test
			// starts from this row, even after SwietoNieObnizajaceWymiaruMaNormeDnia changes it.
			baza.PolBezW("insert into XSwieta (DataDD, NazwaSwieta, RodzajSwieta, ObnizaWymCZP, DataOK, Aktywny) values (@0, 'Święto testu', 'SS', 1, 1, 1)", swieto, DbType.DateTime, 8);
		}

		public void Dispose()
		{
			// Matches the rules calendar by number and the window-made calendar by name.
			string kalendarze = "(select NrKal from (select NrKal from KPSlKalen where NrKal=@0 or NazwaSkr=@1) k)";
			// KPSlKalen comes last because the subquery reads it. Deleting it first would leave
			// the other deletes with no calendar numbers to match.
			foreach (string tabela in new[] { "KPKalenDaty", "KPKalenNorOkres", "KPKalenNorRok", "KPSlKalen" })
				baza.PolBezW("delete from " + tabela + " where NrKal in " + kalendarze, nrKal, DbType.Int16, 2, nazwa, DbType.AnsiString, 20);
			baza.PolBezW("delete from XSwieta where DataDD=@0", swieto, DbType.DateTime, 8);
		}

		[Fact]
		public void DopisanieKalendarzaZOknaZMenu()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPKalendarze).Assembly);
			menu.Inicjuj();
			// Single fails the test if the menu has no entry, or more than one, for this class and
			// description.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPKalendarze) && p.Opis == "Słownik kalendarzy płac z pełną obsługą");

			string okresy = null;
			string[] naglowki = null;
			bool wOknie = false;
			int dni = 0;
			// The asserts read the tick's results after Wywolaj, so Wywolaj is expected to return
			// once the window closes. Meanwhile the window is driven from this timer's tick on the
			// UI thread.
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				KPSlKalendarze okno = Application.OpenForms.OfType<KPSlKalendarze>().FirstOrDefault();
				// Waits until the window is shown, so its controls exist. Stop comes first, so a
				// later tick does not run the steps again.
				if (okno == null || !okno.Visible) return;
				zegar.Stop();
				// The finally closes the window even if a control lookup throws, so Wywolaj
				// returns and the test ends on its asserts.
				try
				{
					// Headers come from the calendar list grid before Dopisz; only the first three
					// are checked.
					naglowki = Ekran.Naglowki(okno.Controls.Find("grid", true).Single());
					((NumericUpDown)okno.Controls.Find("rokNumeric", true).Single()).Value = 2041;
					((Button)okno.Controls.Find("buttonDopisz", true).Single()).PerformClick();
					// The test never sets the calendar number; the asserts find the saved row by
					// this name.
					okno.Controls.Find("nazwaText", true).Single().Text = nazwa;
					((Button)okno.Controls.Find("buttonEdycjaOK", true).Single()).PerformClick();
					TabControl zakladki = (TabControl)okno.Controls.Find("tabOpis", true).Single();
					// The second tab holds the norm periods grid. It is read as MM-dd pairs, so
					// one whole-year period gives the single "01-01/12-31".
					zakladki.SelectedIndex = 1;
					DataGridView siatka = (DataGridView)okno.Controls.Find("gridOkresy", true).Single();
					okresy = string.Join(";", siatka.Rows.Cast<DataGridViewRow>().Select(r => ((DateTime)r.Cells["OkresNOd"].Value).ToString("MM-dd") + "/" + ((DateTime)r.Cells["OkresNDo"].Value).ToString("MM-dd")));
					// zakładka rozkładu: przycisk Generuj widoczny w oknie, generuje dni roku (pytanie o ponowienie: Tak)
					zakladki.SelectedIndex = 2;
					Button generuj = (Button)okno.Controls.Find("buttonGeneruj", true).Single();
					// Read before the click, so it reports where the button is placed, not the
					// result of generating.
					wOknie = Ekran.WOknie(generuj);
					using (Timer tak = new Timer { Interval = 200 })
					{
						// The inner timer answers Yes on every visible form whose type name
						// contains MessageBox. It runs only while the click runs, and the using
						// block ends it before the grid is read.
						tak.Tick += delegate { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name.Contains("MessageBox")).ToArray()) f.DialogResult = DialogResult.Yes; };
						tak.Start();
						generuj.PerformClick();
					}
					// The grid count is only checked as at least 365, while the table count at the
					// end is checked exactly.
					dni = Ekran.Wiersze(okno.Controls.Find("gridRozklad", true).Single()).Length;
				}
				finally { okno.Close(); }
			};
			zegar.Start();
			menu.Wywolaj(pozycja, null);
			zegar.Dispose();

			// Looks the calendar up by name because the window chose its number. The join keeps
			// only a calendar that has year norms for the test year.
			DataTable kal = baza.PolDajDT_DA("select k.NrKal, r.WolnyDT, r.SrNorDobPelnyWym from KPSlKalen k join KPKalenNorRok r on r.NrKal=k.NrKal and r.Rok=2041 where k.NazwaSkr=@0", nazwa, DbType.AnsiString, 20);
			Assert.Equal(new[] { "Nr", "Wzorcowy", "Nazwa kalendarza" }, naglowki.Take(3));
			Assert.Equal(1, kal.Rows.Count);
			Assert.Equal(6, Convert.ToInt32(kal.Rows[0]["WolnyDT"]));
			Assert.Equal(8m, Convert.ToDecimal(kal.Rows[0]["SrNorDobPelnyWym"]));
			Assert.Equal("01-01/12-31", okresy);
			// A single norm period row means Dopisz created the whole-year period and no other.
			Assert.Equal(1, baza.PolDajInt("select count(*) from KPKalenNorOkres where NrKal=@0 and Rok=2041", Convert.ToInt32(kal.Rows[0]["NrKal"]), DbType.Int16, 2));
			Assert.True(wOknie);
			// The test year is not a leap year, so the calendar has 365 day rows.
			Assert.Equal(365, baza.PolDajInt("select count(*) from KPKalenDaty where NrKal=@0", Convert.ToInt32(kal.Rows[0]["NrKal"]), DbType.Int16, 2));
			Assert.True(dni >= 365, dni.ToString());
		}

		DataRow Dzien(DataTable dni, int miesiac, int dzien)
		{
			// Single throws if the date is missing or repeated, so each call also checks that the
			// day appears once.
			return dni.Rows.Cast<DataRow>().Single(r => Convert.ToDateTime(r["DataDD"]) == new DateTime(2041, miesiac, dzien));
		}

		string Opis(DataRow r)
		{
			// The invariant culture keeps '.' as the decimal separator, so 7.3 hours prints as
			// "7.30" and zero as "0.00" on any machine locale.
			return r["RodzajDnia"] + "/" + Convert.ToDecimal(r["GodzNom"]).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "/" + r["RodzajDniaNorma"] + "/" + Convert.ToDecimal(r["GodzNomNorma"]).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
		}

		[Fact]
		public void RozkladDniWgNormSwiatICykli()
		{
			CtrlKPKalendarze ctrl = CtrlKPKalendarze.DajUchwyt(upr);
			// Generates the rules calendar for the whole year from the rows the constructor
			// inserted.
			Assert.True(ctrl.KPKalenRozkladGeneruj(2041, nrKal, new DateTime(2041, 1, 1), new DateTime(2041, 12, 31), true, true));
			DataTable dni = KPKalenDaty.DajWierszeZaOkres(nrKal, new DateTime(2041, 1, 1), new DateTime(2041, 12, 31));
			Assert.Equal(365, dni.Rows.Count);
			// poniedziałek - norma okresu; piątek - jego norma 7.30 (norma dnia wg roku: 8); sobota - dzień wolny roku; niedziela; święto w poniedziałek
			Assert.Equal("R/8.00/R/8.00", Opis(Dzien(dni, 1, 7)));
			// Friday: 7.30 hours from the period's ND5, and a norm of 8.00 from the year.
			Assert.Equal("R/7.30/R/8.00", Opis(Dzien(dni, 1, 4)));
			Assert.Equal("W/0.00/W/0.00", Opis(Dzien(dni, 1, 5)));
			Assert.Equal("N/0.00/N/0.00", Opis(Dzien(dni, 1, 6)));
			Assert.Equal("SS/0.00/SS/0.00", Opis(Dzien(dni, 11, 11)));
			// okres rozliczeniowy miesięczny: dzień marca w okresie 3
			Assert.Equal(3, Convert.ToInt32(Dzien(dni, 3, 10)["OkresR"]));
			// January starts on a Tuesday (Friday is the 4th). Four full weeks give 20 weekdays,
			// and the 29th to the 31st add Tuesday to Thursday, 23 in all.
			Assert.Equal(23, KPKalenDaty.DajSumeDniNomDlaKalIOkresu(nrKal, new DateTime(2041, 1, 1), new DateTime(2041, 1, 31)));

			// cykle: 4 dni robocze, 2 wolne od 1 stycznia, bez dnia wolnego tygodnia; dni cyklu mają godziny wg okresu (niedziela w nim: 0), normę wg roku
			baza.PolBezW("update KPKalenNorRok set WolnyDT=0, CyklDniRob=4, CyklDniWolne=2 where NrKal=@0 and Rok=2041", nrKal, DbType.Int32, 4);
			Assert.True(ctrl.KPKalenCykleGeneruj(2041, nrKal, new DateTime(2041, 1, 1), new DateTime(2041, 1, 31), true));
			dni = KPKalenDaty.DajWierszeZaOkres(nrKal, new DateTime(2041, 1, 1), new DateTime(2041, 1, 31));
			// A cycle of six from day 1: days 1–4 R, 5–6 W, 7–10 R, 11–12 W, 13 R.
			Assert.Equal("RRRRWWRRRRWWR", string.Concat(dni.Rows.Cast<DataRow>().Take(13).Select(r => r["RodzajDnia"])));
			Assert.Equal("R/7.30/R/8.00", Opis(Dzien(dni, 1, 4)));
			Assert.Equal("W/0.00/R/8.00", Opis(Dzien(dni, 1, 5)));
			Assert.Equal("W/0.00/N/0.00", Opis(Dzien(dni, 1, 6)));
			// The 13th is 12 days (two cycles) after day 1, so it is a cycle working day (R). It
			// is also a Sunday, so it gets 0 hours from ND7 and the norm N from the week.
			Assert.Equal("R/0.00/N/0.00", Opis(Dzien(dni, 1, 13)));
		}

		[Fact]
		public void SwietoNieObnizajaceWymiaruMaNormeDnia()
		{
			// święto w poniedziałek, które nie obniża wymiaru czasu pracy: dzień święta z normą dnia wg roku
			baza.PolBezW("update XSwieta set ObnizaWymCZP=0 where DataDD=@0", swieto, DbType.DateTime, 8);
			CtrlKPKalendarze ctrl = CtrlKPKalendarze.DajUchwyt(upr);
			// Regenerates November only; Dzien needs nothing outside that month.
			Assert.True(ctrl.KPKalenRozkladGeneruj(2041, nrKal, new DateTime(2041, 11, 1), new DateTime(2041, 11, 30), true, true));
			DataTable dni = KPKalenDaty.DajWierszeZaOkres(nrKal, new DateTime(2041, 11, 1), new DateTime(2041, 11, 30));
			// Day type SS and 0 hours as before, but the norm now carries Monday's 8.00.
			Assert.Equal("SS/0.00/SS/8.00", Opis(Dzien(dni, 11, 11)));
		}

		[Fact]
		public void NowyOkresNormySkracaOkresyKtoreZachodzi()
		{
			CtrlKPKalendarze ctrl = CtrlKPKalendarze.DajUchwyt(upr);
			// Loads RefKPKALENDDataSet, which KorektaZestawuDanychDataSet and PoprzedniOkres then
			// work on.
			Assert.True(ctrl.WczytanieDanychKPKALENDDataSet());
			KPKalenNorOkres nowy = new KPKalenNorOkres();
			nowy.nrKal = nrKal;
			nowy.rok = 2041;
			nowy.okresNOd = new DateTime(2041, 3, 1);
			nowy.okresNDo = new DateTime(2041, 5, 31);
			// nowy sets only its dates, yet the asserted rows show ND5 7.30 for it too. The
			// whole-year period now ends the day before nowy, and no row covers the months after
			// it.
			Assert.True(ctrl.KorektaZestawuDanychDataSet(nowy));

			DataTable okresy = baza.PolDajDT_DA("select OkresNormy, OkresNOd, OkresNDo, ND5 from KPKalenNorOkres where NrKal=@0 and Rok=2041 order by OkresNOd", nrKal, DbType.Int16, 2);
			Assert.Equal("01-01/02-28/7.30;03-01/05-31/7.30", string.Join(";", okresy.Rows.Cast<DataRow>().Select(r =>
				Convert.ToDateTime(r["OkresNOd"]).ToString("MM-dd") + "/" + Convert.ToDateTime(r["OkresNDo"]).ToString("MM-dd") + "/" + Convert.ToDecimal(r["ND5"]).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture))));
			// The correction call numbers the new period 2 on the object passed in.
			Assert.Equal(2, nowy.okresNormy);
			// okres 3-5 pokazuje zbiór okna; poprzedni kończy się przed nim
			Assert.Equal(new DateTime(2041, 2, 28), ctrl.RefKPKALENDDataSet.KPKalenNorOkres.PoprzedniOkres(nowy).okresNDo);
		}
	}
}
