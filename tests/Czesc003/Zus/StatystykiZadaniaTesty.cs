// Test zadań "Statystyki zatrudnienia - stany dzienne / średnie / średnie imienne / punktowe - XKP"
// (CntrlKPStatystyki): każde z menu programu otwiera swoje okno wyboru z naliczeniami okresu firmy
// zapisanymi w bazie (KPStArchD - dzienne i punktowe, KPStArchS - średnie). Naliczenia testu:
// dzień 3 i miesiąc 99 lat wstecz w okresie firmy (LpNaliczenia 999901), usuwane na końcu.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Statystyki;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class StatystykiZadaniaTesty : IDisposable
	{
		/// <summary>
		/// One database access object serves the fixture inserts, the deletes in Usun and the
		/// program menu, so the windows opened through the menu read the rows this class writes.
		/// </summary>
		readonly DostepBd baza = Baza.Dostep();
		readonly MenuProgramu menu;
		/// <summary>
		/// Every archive row the tests add is dated on this day or on the next one, and Usun
		/// deletes by exactly those two dates.
		/// </summary>
		readonly DateTime dzien;

		/// <summary>
		/// xUnit creates a new instance for each test, so this constructor and Dispose bracket
		/// every test: build a one-permission set, load the menu from the assembly of
		/// CntrlKPStatystyki, clear leftover rows, then insert the shared fixture.
		/// </summary>
		public StatystykiZadaniaTesty()
		{
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("HR/PULPITM/STATYS", "T");
			Uprawnienia upr = new Uprawnienia(prawa, "Operator", "TEST", "INFRA", null);
			upr.SetBaza(baza);
			menu = new MenuProgramu(baza, upr, typeof(CntrlKPStatystyki).Assembly);
			menu.Inicjuj();
			// Two days after the start of the company period, so the date lies inside the period
			// the selection windows list; a period starting on the 1st gives the 3rd.
			dzien = CntrlXOkresy.okresFirmy.dataOd.Date.AddDays(2);
			// Runs only after dzien is set, because its deletes are keyed on dzien; it clears rows
			// that a test which never reached Dispose left behind, so the inserts below do not
			// collide with them.
			Usun();
			int okresO = CntrlXOkresy.okresFirmy.okresO;
			// One daily archive entry on dzien; the daily and point windows list it, and the
			// theory looks for it in the DataStanu column.
			baza.PolBezW("insert into KPStArchD (SySlow, DataStanu, OkresO) values ('XKP', @0, @1)", dzien, DbType.DateTime, 8, okresO, DbType.Int32, 4);
			// One monthly archive entry with LpNaliczenia 999901, which the average windows list
			// and the theory looks for in the LpNaliczenia column.
			baza.PolBezW("insert into KPStArchS (SySlow, LpNaliczenia, Rok, Miesiac, OkresO) values ('XKP', 999901, 9999, 1, @0)", okresO, DbType.Int32, 4);
			// Model struktury testu (nr 9901) z segmentem komórek, do wyboru w oknie warunków imiennych.
			baza.PolBezW("insert into XSOWykaz (NrDef, OkresO, SymbolModZal, NzDefSO, Status) values (9901, @0, 'NKP', 'Model testu', 'R')", okresO, DbType.Int32, 4);
			// Ties model 9901 to module NKP for operator TEST, the same operator name given to
			// Uprawnienia above.
			baza.PolBezW("insert into XSOUser (OkresO, NrDef, TypModulUser, SymbolModulu, Oper, DataCzas) values (@0, 9901, '1', 'NKP', 'TEST', GetDate())", okresO, DbType.Int32, 4);
			// A single segment in model 9901, so PokazOtwieraOknoWarunkowPrezentacji expects the
			// segment list to hold exactly one item after this model is chosen.
			baza.PolBezW("insert into XSOModel (NrDef, OkresO, NrSegm, Kategoria, SySlowSegm, Czerwony, Niebieski, Zielony) values (9901, @0, 1, 'S', 'XSK', 0, 0, 0)", okresO, DbType.Int32, 4);
		}

		void Usun()
		{
			// Computed daily states for both days go too, including the day-after entry that
			// NoweNaliczenieZapisujeStanIZamykaOknoOczekiwania creates.
			baza.PolBezW("delete from KPStZatrD where DataStanu in (@0, @1)", dzien, DbType.DateTime, 8, dzien.AddDays(1), DbType.DateTime, 8);
			baza.PolBezW("delete from KPStArchD where SySlow='XKP' AND DataStanu in (@0, @1)", dzien, DbType.DateTime, 8, dzien.AddDays(1), DbType.DateTime, 8);
			baza.PolBezW("delete from KPStArchS where SySlow='XKP' AND LpNaliczenia=999901");
			// XSODef is included because WydrukImiennyNumerujeOsobyIZaokraglaEtaty adds a node to
			// model 9901.
			foreach (string t in new[] { "XSOModel", "XSOUser", "XSOWykaz", "XSODef" }) baza.PolBezW("delete from " + t + " where NrDef=9901");
			// Computed average rows for person 990199, who is created by the print and Pokaż
			// tests.
			foreach (string t in new[] { "KPStZatrS", "KPStZatrSoS" }) baza.PolBezW("delete from " + t + " where NrEwid=990199");
			// Person 990199 with contract and change rows; this runs even for tests that never
			// insert them.
			foreach (string t in new[] { "XKOP", "KPKUPiC", "KPKHP" }) baza.PolBezW("delete from " + t + " where NrEwid=990199");
		}

		/// <summary>
		/// Repeats the constructor's cleanup so that no fixture row outlives the test.
		/// </summary>
		public void Dispose()
		{
			Usun();
		}

		/// <summary>
		/// Each case names a menu method of CntrlKPStatystyki and the key column its selection grid
		/// shows for the fixture entry.
		/// </summary>
		[Theory]
		[InlineData("StatystykiDzienneXKP", "DataStanu")]
		[InlineData("StatystykiPunktoweXKP", "DataStanu")]
		[InlineData("StatystykiSredniomiesieczneXKP", "LpNaliczenia")]
		[InlineData("StatystykiSredniomiesieczneImienneXKP", "LpNaliczenia")]
		public void OknoWyboruPokazujeNaliczeniaOkresu(string metoda, string kolumna)
		{
			// Single fails the test if no menu item, or more than one, matches the class and
			// method name.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPStatystyki) && p.Metoda.Name == metoda);
			object[] naliczenia = null;
			string[] naglowki = null, uciete = null;
			// The WinForms timer ticks on the UI message loop that runs while the window opened by
			// Wywolaj is shown, so each tick can inspect and drive that window; at 300 ms, 60
			// ticks last about 18 seconds.
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			zegar.Tick += delegate
			{
				// ToArray takes a snapshot first, because closing a form removes it from OpenForms
				// while the loop is still running.
				foreach (FrmStatystykiWybor f in Application.OpenForms.OfType<FrmStatystykiWybor>().Where(f => f.Visible).ToArray())
				{
					DataGridView siatka = f.Controls.OfType<DataGridView>().Single();
					// Reads the key column from the DataRowView bound to each grid row, so the
					// value keeps its database type.
					naliczenia = siatka.Rows.Cast<DataGridViewRow>().Select(w => ((DataRowView)w.DataBoundItem).Row[kolumna]).ToArray();
					// Nagłówki kolumn to opisy, a nie nazwy pól; wartości mieszczą się w kolumnach.
					naglowki = siatka.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray();
					// Collects the header of every column in which some cell needs more width than
					// the column has; the test expects none.
					uciete = siatka.Rows.Cast<DataGridViewRow>().SelectMany(w => w.Cells.Cast<DataGridViewCell>())
						.Where(c => c.PreferredSize.Width > c.OwningColumn.Width).Select(c => c.OwningColumn.HeaderText).Distinct().ToArray();
					// Closing the selection window ends the call to Wywolaj below.
					f.Close();
				}
				// Stops driving windows after 61 ticks, so a window that never appears does not
				// keep the timer running.
				if (++tykniecia > 60) zegar.Stop();
			};
			zegar.Start();
			menu.Wywolaj(pozycja, null);
			zegar.Dispose();
			Assert.NotNull(naliczenia);
			// The literal 999901 is boxed as an int, so Contains matches it only if the grid
			// column holds an Int32 value.
			Assert.Contains(kolumna == "DataStanu" ? (object)dzien : 999901, naliczenia);
			// The raw field name must not appear among the headers, which means each column shows
			// a description.
			Assert.DoesNotContain(kolumna, naglowki);
			// Compares element by element with an empty array, so any clipped column fails the
			// test and its header appears in the failure message.
			Assert.Equal(new string[0], uciete);
		}

		[Fact]
		public void NoweNaliczenieZapisujeStanIZamykaOknoOczekiwania()
		{
			// Stany dzienne: Nowe naliczenie na dzień po naliczeniu testu; po obliczeniu nowe naliczenie jest w siatce okna,
			// a okno "Naliczanie statystyk" jest zamknięte.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPStatystyki) && p.Metoda.Name == "StatystykiDzienneXKP");
			// Day after the fixture entry; Usun already deletes both archive and state rows for
			// it.
			DateTime nowy = dzien.AddDays(1);
			bool nowyWSiatce = false;
			string[] oczekiwanie = null;
			// Counts only ticks on which the selection window is shown without the date dialog: 0
			// clicks Nowe naliczenie, and from 4 on the result is read.
			int krok = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				FrmStatystykiWybor okno = Application.OpenForms.OfType<FrmStatystykiWybor>().FirstOrDefault(f => f.Visible);
				Infra.Formy.FrmWyborDaty data = Application.OpenForms.OfType<Infra.Formy.FrmWyborDaty>().FirstOrDefault(f => f.Visible);
				// The date dialog is handled first, because the selection window stays visible
				// behind it.
				if (data != null)
				{
					data.Controls.OfType<Infra.Formy.InfraDateEdit>().Single().Value = nowy;
					// The button text includes the mnemonic ampersand, so the match must use
					// "&OK".
					data.Controls.OfType<Button>().Single(b => b.Text == "&OK").PerformClick();
				}
				else if (okno != null && krok++ == 0)
					okno.BeginInvoke((Action)(() => Wszystkie(okno).OfType<Button>().Single(b => b.Text == "&Nowe naliczenie").PerformClick()));
				else if (okno != null && krok > 3)
				{
					// DateTime.Equals on the boxed cell value is true only for a DateTime equal to
					// nowy, including its time part.
					nowyWSiatce = okno.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Any(w => nowy.Equals(((DataRowView)w.DataBoundItem).Row["DataStanu"]));
					// Titles of splash dialogs still visible after the calculation; an empty array
					// shows that the wait window was closed.
					oczekiwanie = Application.OpenForms.OfType<Infra.Formy.SplashDialog>().Where(f => f.Visible).Select(f => f.Text).ToArray();
					okno.Close();
				}
				// krok grows only on the ticks described above, so this limit counts those ticks
				// and not all ticks.
				if (krok > 60) zegar.Stop();
			};
			zegar.Start();
			menu.Wywolaj(pozycja, null);
			zegar.Dispose();
			Assert.True(nowyWSiatce);
			Assert.Equal(new string[0], oczekiwanie);
		}

		[Theory]
		[InlineData("StatystykiSredniomiesieczneXKP", "LpNaliczenia")]
		[InlineData("StatystykiSredniomiesieczneImienneXKP", "LpNaliczenia")]
		[InlineData("StatystykiPunktoweXKP", "DataStanu")]
		public void PokazOtwieraOknoWarunkowPrezentacji(string metoda, string kolumna)
		{
			// Pokaż na naliczeniu testu (punktowe: na dwóch dniach) otwiera okno warunków prezentacji.
			baza.PolBezW("insert into KPStArchD (SySlow, DataStanu, OkresO) values ('XKP', @0, @1)", dzien.AddDays(1), DbType.DateTime, 8, CntrlXOkresy.okresFirmy.okresO, DbType.Int32, 4);
			// Runs after the extra daily entry for dzien+1 is added, so the point case can select
			// two days.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPStatystyki) && p.Metoda.Name == metoda);
			string warunki = null;
			string[] nakladki = null;
			// -1 means not measured; only the named-averages window sets these values, so the
			// other cases expect -1.
			int segmenty = -1, ikony = -1;
			int krok = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				// Matches on the type-name prefix, so both FrmWarunkiPrezentacji and
				// FrmWarunkiPrezentacjiImienne count as the conditions window.
				Form okno = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.StartsWith("FrmWarunkiPrezentacji"));
				FrmStatystykiWybor wybor = Application.OpenForms.OfType<FrmStatystykiWybor>().FirstOrDefault(f => f.Visible);
				// The conditions window is checked before the selection window, because the
				// selection window stays visible behind it.
				if (okno != null)
				{
					warunki = okno.Text;
					// Wybór modelu w oknie imiennym pokazuje jego segmenty.
					if (okno is FrmWarunkiPrezentacjiImienne)
					{
						// Wszystkie searches nested containers, since the list may not be a direct
						// child of the form.
						ComboBox model = Wszystkie(okno).OfType<ComboBox>().Single(c => c.Name == "cmbModelStrukturyOrg");
						// Lista pokazuje model (jest co najmniej model testu), więc obok niej nie stoi ikona błędu "To pole jest wymagane".
						ikony = model.Text == "" ? -2 : Wszystkie(okno).Count(c => c.Visible && c.GetType().DeclaringType == typeof(ErrorProvider));
						// FindIndex returns -1 if model 9901 is missing, and assigning -1 clears
						// the selection, which leaves the segment count at zero.
						model.SelectedIndex = model.Items.Cast<DataRowView>().ToList().FindIndex(r => Convert.ToInt32(r["NrDef"]) == 9901);
						// Read after choosing the model; the single XSOModel row from the
						// constructor gives the expected 1.
						segmenty = Wszystkie(okno).OfType<ComboBox>().Single(c => c.Name == "cmbNumerSegmentu").Items.Count;
					}
					// Widoczne kontrolki jednego pojemnika nie zachodzą na siebie.
					nakladki = Wszystkie(okno).Where(a => a.Visible && a.Name != "").SelectMany(a => a.Parent.Controls.Cast<Control>()
						.Where(b => b != a && b.Visible && b.Name != "" && a.Bounds.IntersectsWith(b.Bounds)).Select(b => a.Name + "/" + b.Name)).ToArray();
					// Pairs are collected in both directions, so any overlap shows up twice as
					// "a/b" and "b/a".
					okno.Close();
				}
				else if (wybor != null && krok++ == 0)
				{
					// Runs once, on krok 0: it selects every row whose key is dzien, dzien+1 or
					// 999901, which covers the one or two fixture entries of each case.
					DataGridView siatka = wybor.Controls.OfType<DataGridView>().Single();
					siatka.ClearSelection();
					foreach (DataGridViewRow w in siatka.Rows)
						w.Selected = new object[] { dzien, dzien.AddDays(1), 999901 }.Contains(((DataRowView)w.DataBoundItem).Row[kolumna]);
					// The click is queued with BeginInvoke so that this tick returns before the
					// button's handler opens the conditions window.
					wybor.BeginInvoke((Action)(() => Wszystkie(wybor).OfType<Button>().Single(b => b.Text == "P&okaż").PerformClick()));
				}
				else if (wybor != null && (warunki != null || krok > 20))
					wybor.Close();
				// krok grows only on the first selection-window branch, so after that click this
				// check stays at its last value.
				if (krok > 60) zegar.Stop();
			};
			zegar.Start();
			menu.Wywolaj(pozycja, null);
			zegar.Dispose();
			Assert.NotNull(warunki);
			Assert.Equal(new string[0], nakladki);
			Assert.Equal(metoda.Contains("Imienne") ? 1 : -1, segmenty);
			Assert.Equal(metoda.Contains("Imienne") ? 0 : -1, ikony);
		}

		[Fact]
		public void PrzeliczZostawiaWybranyWiersz()
		{
			// Stany dzienne: wybrany drugi z dni testu, Przelicz; po przeliczeniu i odczycie naliczeń wybrany jest ten sam dzień.
			DateTime drugi = dzien.AddDays(1);
			// Second daily entry so that there is another row to select besides the fixture's own.
			baza.PolBezW("insert into KPStArchD (SySlow, DataStanu, OkresO) values ('XKP', @0, @1)", drugi, DbType.DateTime, 8, CntrlXOkresy.okresFirmy.okresO, DbType.Int32, 4);
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPStatystyki) && p.Metoda.Name == "StatystykiDzienneXKP");
			object[] wybrane = null;
			int krok = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				FrmStatystykiWybor okno = Application.OpenForms.OfType<FrmStatystykiWybor>().FirstOrDefault(f => f.Visible);
				DataGridView siatka = okno == null ? null : okno.Controls.OfType<DataGridView>().Single();
				if (okno != null && krok++ == 0)
				{
					// Setting CurrentCell on that row's first cell moves the selection to the
					// second day before Przelicz is clicked.
					siatka.CurrentCell = siatka.Rows.Cast<DataGridViewRow>().Single(w => drugi.Equals(((DataRowView)w.DataBoundItem).Row["DataStanu"])).Cells[0];
					okno.BeginInvoke((Action)(() => Wszystkie(okno).OfType<Button>().Single(b => b.Text == "&Przelicz").PerformClick()));
				}
				else if (okno != null && krok > 4)
				{
					// Takes rows that are either selected or current; exactly the one second-day
					// row is expected, so a reset to the first row, or a second selection, fails
					// the test.
					wybrane = siatka.Rows.Cast<DataGridViewRow>().Where(w => w.Selected || w == siatka.CurrentRow).Select(w => ((DataRowView)w.DataBoundItem).Row["DataStanu"]).ToArray();
					okno.Close();
				}
				if (krok > 60) zegar.Stop();
			};
			zegar.Start();
			menu.Wywolaj(pozycja, null);
			zegar.Dispose();
			Assert.Equal(new object[] { drugi }, wybrane);
		}

		[Fact]
		public void WydrukImiennyNumerujeOsobyIZaokraglaEtaty()
		{
			// Stany średnie imienne, pierwszy miesiąc okresu firmy: Przelicz, Pokaż, model testu (węzeł komórki T9901), Wydruk: osoba z umową
			// w tej komórce ma Lp 1 i etat z dwoma miejscami po przecinku (jak kolumna Etat eksportu do Excela); nad osobami stoi ich węzeł
			// (wiersze są posortowane wg węzła, pole Kod).
			DateTime od = CntrlXOkresy.okresFirmy.dataOd;
			// The entry number for the first month of the period is year*100+month; month 7 of
			// year Y gives Y*100+7.
			int lp = od.Year * 100 + od.Month;
			// Records whether this entry already existed, so the finally block deletes the entry
			// and its results only when this test created them.
			bool bylo = baza.PolDajInt("select count(*) from KPStArchS where SySlow='XKP' and LpNaliczenia=@0", lp, DbType.Int32, 4) > 0;
			if (!bylo) baza.PolBezW("insert into KPStArchS (SySlow, LpNaliczenia, Rok, Miesiac, OkresO) values ('XKP', @0, @1, @2, @3)",
				lp, DbType.Int32, 4, od.Year, DbType.Int32, 4, od.Month, DbType.Int32, 4, CntrlXOkresy.okresFirmy.okresO, DbType.Int32, 4);
			// Wydruk liczy dni nominalne z kalendarza wzorcowego roku; świeża baza go nie ma.
			bool wzorzec = Infra.XInfra.XKPSlowniki.KPSlKalen.DajObiektWzorcowy(od.Year) == null;
			if (wzorzec) baza.PolBezW("insert into KPSlKalen (NrKal, Wzor, NazwaSkr, SystemCzasuPracy) values (9901, 1, 'Wzorzec statystyk', 'P')");
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', 990199, 'STATZUSIMIENNA', 'ANNA')");
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, DataUmowyOd) values ('1', 990199, '1', 'P', @0)", od, DbType.DateTime, 8);
			// Full-time contract in cell T9901 from the first day of the period; this row supplies
			// the 1,00 position the test expects.
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, Komorka, Etat) values (990199, '1', '1', @0, 'T9901', '001/001')", od, DbType.DateTime, 8);
			// Makes T9901 the first node of model 9901, so choosing the model in the conditions
			// window groups the person under that node.
			baza.PolBezW("insert into XSODef (OkresO, NrDef, LpPoz, NrSegmPop, SySlowSegm, KodElem, AdresPop, LpPrez) values (@0, 9901, 1, 0, 'XSK', 'T9901', '', 1)", CntrlXOkresy.okresFirmy.okresO, DbType.Int32, 4);
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPStatystyki) && p.Metoda.Name == "StatystykiSredniomiesieczneImienneXKP");
			string[] wiersze = null;
			int krok = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				FrmWarunkiPrezentacjiImienne warunki = Application.OpenForms.OfType<FrmWarunkiPrezentacjiImienne>().FirstOrDefault(f => f.Visible);
				FrmStatystykiWybor wybor = Application.OpenForms.OfType<FrmStatystykiWybor>().FirstOrDefault(f => f.Visible);
				Form jezyk = Application.OpenForms.OfType<Wydruki.Prezentacja.FrmWyborParametrowWydruku>().FirstOrDefault(f => f.Visible);
				Wydruki.Prezentacja.FrmWydruk wydruk = Application.OpenForms.OfType<Wydruki.Prezentacja.FrmWydruk>().FirstOrDefault(f => f.Visible);
				// Windows are checked innermost first: language dialog, then print preview, then
				// conditions window, then selection window.
				if (jezyk != null) jezyk.DialogResult = DialogResult.OK;
				else if (wydruk != null) { wiersze = wydruk.RaportGlowny.Tekst.ToArray(); wydruk.Close(); }
				else if (warunki != null && krok == 2)
				{
					ComboBox model = Wszystkie(warunki).OfType<ComboBox>().Single(c => c.Name == "cmbModelStrukturyOrg");
					model.SelectedIndex = model.Items.Cast<DataRowView>().ToList().FindIndex(r => Convert.ToInt32(r["NrDef"]) == 9901);
					// Moves krok to 3 before the click, so later ticks do not choose the model and
					// click Wydruk again.
					krok = 3;
					warunki.BeginInvoke((Action)(() => Wszystkie(warunki).OfType<Button>().Single(b => b.Name == "btnWydruk").PerformClick()));
				}
				else if (warunki != null && (wiersze != null || krok++ > 100)) warunki.Close();
				else if (wybor != null && krok < 2)
				{
					DataGridView siatka = wybor.Controls.OfType<DataGridView>().Single();
					siatka.ClearSelection();
					siatka.Rows.Cast<DataGridViewRow>().Single(w => lp.Equals(((DataRowView)w.DataBoundItem).Row["LpNaliczenia"])).Selected = true;
					// krok 0 clicks Przelicz and krok 1 clicks Pokaż, both on the same selected
					// entry.
					string przycisk = krok++ == 0 ? "&Przelicz" : "P&okaż";
					wybor.BeginInvoke((Action)(() => Wszystkie(wybor).OfType<Button>().Single(b => b.Text == przycisk).PerformClick()));
				}
				else if (wybor != null && warunki == null && (wiersze != null || krok++ > 100)) wybor.Close();
				// Waiting branches also increment krok, so this bounds the total number of waiting
				// ticks.
				if (krok > 200) zegar.Stop();
			};
			zegar.Start();
			// The finally block removes the calendar and the averages rows even if Wywolaj throws;
			// the person and XSODef rows are left to Usun in Dispose.
			try { menu.Wywolaj(pozycja, null); }
			finally
			{
				zegar.Dispose();
				if (wzorzec) baza.PolBezW("delete from KPSlKalen where NrKal=9901");
				if (!bylo) foreach (string t in new[] { "KPStArchS", "KPStZatrS", "KPStZatrSoS" }) baza.PolBezW("delete from " + t + " where LpNaliczenia=@0", lp, DbType.Int32, 4);
			}
			Assert.NotNull(wiersze);
			// The person must be numbered 1, and etat '001/001' must be printed as 1,00.
			Assert.Contains(wiersze, w => w.Trim().StartsWith("1\tSTATZUSIMIENNA ANNA") && w.Contains("\t1,00\t"));
			// A line holding only the node code shows that the node is printed above its people.
			Assert.Contains(wiersze, w => w.Trim() == "T9901");
		}

		[Fact]
		public void PokazOtwieraWarunkiPrezentacjiZOpisamiKryteriow()
		{
			// Stany dzienne → Pokaż na naliczeniu testu: okno warunków prezentacji pokazuje w listach opisy
			// (status "Pracownik", jednostka "Osoby"), a kody zostają wartościami list; Wydruk wg typu umowy
			// pokazuje w podglądzie tekst raportu ze stanem na dzień, a Wykres - okno wykresu ze słupkami danych.
			// Osoba z umową na pół etatu od dnia naliczenia testu (Pokaż nalicza dzień od nowa z umów).
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1, Plec) values ('XKP', 990199, 'STATZUSDZIENNA', 'ANNA', 'K')");
			// Contract starting on dzien itself, so recomputing that day counts the person.
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, DataUmowyOd) values ('1', 990199, '1', 'P', @0)", dzien, DbType.DateTime, 8);
			// Etat '001/002' with no cell and sex 'K' puts her in the part-time women bar of the
			// chart.
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, Etat) values (990199, '1', '1', @0, '001/002')", dzien, DbType.DateTime, 8);
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPStatystyki) && p.Metoda.Name == "StatystykiDzienneXKP");
			string[] listy = null, modele = null;
			string podglad = null, wykres = null;
			string[] slupki = null;
			int krok = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				FrmWarunkiPrezentacji warunki = Application.OpenForms.OfType<FrmWarunkiPrezentacji>().FirstOrDefault(f => f.Visible);
				FrmStatystykiWybor okno = Application.OpenForms.OfType<FrmStatystykiWybor>().FirstOrDefault(f => f.Visible);
				// The print preview is the C1 dialog, not the FrmWydruk form used by the other
				// tests.
				C1.Win.C1Preview.C1PrintPreviewDialog wydruk = Application.OpenForms.OfType<C1.Win.C1Preview.C1PrintPreviewDialog>().FirstOrDefault(f => f.Visible);
				// Checked first, because the conditions and selection windows stay visible behind
				// the preview.
				if (wydruk != null)
				{
					// Tekst raportu, a nie podgląd drukarki (tu nie ma drukarek).
					podglad = Wszystkie(wydruk).OfType<PrintPreviewControl>().Any(p => p.Visible) ? ""
						: string.Join(" ", Wszystkie(wydruk).OfType<TextBox>().Where(t => t.Visible).Select(t => t.Text));
					wydruk.Close();
				}
				else if (warunki != null && listy == null)
				{
					// Find with true searches every nested container of the form.
					ComboBox model = (ComboBox)warunki.Controls.Find("cmbModelStrukturyOrg", true).Single();
					modele = model.Items.Cast<object>().Select(model.GetItemText).ToArray();
					// Each entry is the displayed text and the selected value joined by "=", so
					// the assertion checks that the description and the code stay separate.
					listy = new[] { "cmdStatusZatrudnionych", "cmbJednostkaSumowania" }.Select(n => (ComboBox)warunki.Controls.Find(n, true).Single())
						.Select(c => c.Text + "=" + c.SelectedValue).ToArray();
					((ComboBox)warunki.Controls.Find("cmbKryteriaPodstawowe", true).Single()).SelectedValue = CntrlKPStatystyki.Kryterium2Kod;
					((ComboBox)warunki.Controls.Find("cmdKryteriumDodatkowe", true).Single()).SelectedValue = CntrlKPStatystyki.Kryterium9Kod;
					// Queued so this tick returns before the print preview opens.
					warunki.BeginInvoke((Action)(() => ((Button)warunki.Controls.Find("btnWydruk", true).Single()).PerformClick()));
				}
				else if (Application.OpenForms.Cast<Form>().Any(f => f.Visible && Wszystkie(f).OfType<Infra.KP.Statystyki.Prezentacja.UCStatystykiWykres>().Any()))
				{
					// The chart window is identified by the control it contains, not by its type
					// or title.
					Form ow = Application.OpenForms.Cast<Form>().First(f => f.Visible && Wszystkie(f).OfType<Infra.KP.Statystyki.Prezentacja.UCStatystykiWykres>().Any());
					wykres = ow.Text;
					// Słupki wykresów: serie pokazane z wartościami.
					slupki = Wszystkie(ow).OfType<C1.Win.C1Chart.C1Chart>().SelectMany(c => c.ChartGroups.Group0.ChartData.SeriesList)
						.Where(s => s.Display == C1.Win.C1Chart.SeriesDisplayEnum.Show && s.Y.Length > 0)
						.Select(s => s.Label + "=" + string.Join(";", s.Y.Cast<object>().Select(v => Convert.ToDecimal(v).ToString("0.##")))).ToArray();
					// Closing the chart lets the next branch close the conditions window.
					ow.Close();
				}
				else if (warunki != null && podglad != null && wykres == null && krok++ == 1)
					warunki.BeginInvoke((Action)(() => ((Button)warunki.Controls.Find("btnWykres", true).Single()).PerformClick()));
				else if (warunki != null && podglad != null && (wykres != null || krok > 50))
					warunki.Close();
				else if (okno != null && krok++ == 0)
				{
					// Runs on krok 0: it selects only the dzien row and clicks Pokaż.
					DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
					siatka.ClearSelection();
					siatka.Rows.Cast<DataGridViewRow>().Single(w => dzien.Equals(((DataRowView)w.DataBoundItem).Row["DataStanu"])).Selected = true;
					okno.BeginInvoke((Action)(() => Wszystkie(okno).OfType<Button>().Single(b => b.Text == "P&okaż").PerformClick()));
				}
				else if (okno != null && listy != null)
					okno.Close();
				if (krok > 60) zegar.Stop();
			};
			zegar.Start();
			menu.Wywolaj(pozycja, null);
			zegar.Dispose();
			// Status "Pracownik" must carry code P and unit "Osoby" code O.
			Assert.Equal(new[] { "Pracownik=P", "Osoby=O" }, listy);
			// Kryterium podstawowe "Model struktury organizacyjnej" (pierwsze) od otwarcia okna podaje modele modułu do wyboru.
			Assert.Contains("Model testu", modele);
			// The report shows the state date in the current culture's short date format.
			Assert.Contains(dzien.ToShortDateString(), podglad);
			// Wydruk ma kolumny pełno- i niepełnozatrudnionych (jak arkusz Excela), nie tylko młodocianych i emerytów.
			Assert.Contains("Osoby pełne K", podglad);
			// Wiersz pokazuje kryterium dodatkowe obok podstawowego, a etaty i osoby z dwoma miejscami po przecinku.
			Assert.Matches(@"Umowa o pracę\s+Nierobotnicze\s+\d", podglad);
			// No number printed with six decimal places.
			Assert.DoesNotMatch(@"\d,\d{6}", podglad);
			Assert.NotNull(wykres);
			// Wykres (etat i płeć) pokazuje osobę na pół etatu w słupku niepełnozatrudnionych kobiet.
			Assert.Contains("Niepełnozatrudnieni - kobiety=1", slupki);
		}

		/// <summary>
		/// Depth-first listing of every descendant control: each child is followed by its own
		/// descendants, because Controls holds only direct children.
		/// </summary>
		static System.Collections.Generic.IEnumerable<Control> Wszystkie(Control c) { return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(Wszystkie(k))); }
	}
}
