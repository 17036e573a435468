// Testy zadań okresów modułu NKP części 003 (Infra.KP.OkresyObrachunkowe.CntrlKPOkresyObrachunkowe) z menu
// programu: "Okresy obrachunkowe - NKP" otwiera wskazany okres firmy (przycisk "Otwórz okres"): okres modułu NKP
// o statusie O, miesiąc raportu błędów 0/0 i po jednym miesiącu sprawozdawczym na każdy miesiąc okresu; drugie
// otwarcie jest odrzucane. "Okresy sprawozdawcze - NKP" pokazuje miesiące okresu firmy z opisem statusu.
// Wiersze własne testu: okres firmy o losowym numerze z roku 17xx (bez poprzedniego okresu, więc bez kopiowania
// tabel) oraz, gdy ich brak, okres NKP bieżącego okresu firmy z miesiącami 1999. Zasada miesiąca obrachunkowego
// (wykaz składników stałych i listy płac): pierwszy otwarty miesiąc okresu firmy, w zamkniętym okresie - ostatni.
// Otwarcie okresu z poprzednim okresem firmy kopiuje jego słowniki (zakłady, stanowiska kosztów) z liczbą wierszy.
// "Zamknij okres" przy niezamkniętym miesiącu jest odrzucane z komunikatem podającym powód raz.
// Okna potrzebują ekranu (Xvfb).
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.OkresyObrachunkowe;
using Infra.KP.OkresyObrachunkowe.DataSety;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// xUnit creates a new instance of this class for each test, so every test gets its own random
	/// period number, and Dispose runs after each one. Tests in the "Czesc003" collection do not
	/// run in parallel with each other.
	/// </summary>
	[Collection("Czesc003")]
	public class OkresyObrachunkoweNKPTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		/// <summary>
		/// Next excludes its upper bound, so okres is in 20000–29998. Tests also use okres + 1.
		/// Example: 21437 gives year 1737 in the opening test, and years 1574 and 1575 in the copy
		/// test.
		/// </summary>
		readonly int okres = new Random().Next(20000, 29999);

		public void Dispose()
		{
			// Removes the rows this test may have created under okres and okres + 1 in every table
			// it touches. XOkresy, where the test periods themselves are inserted, is cleared
			// last, after the tables filled for those periods.
			foreach (string t in new[] { "KPOkresySprawRaporty", "KPOkresySprawozdawcze", "XOkresyModuly", "XZaklady", "XStanKosz", "XOkresy" })
				baza.PolBezW("delete from " + t + " where OkresO in (@0, @1)", okres, DbType.Int32, 4, okres + 1, DbType.Int32, 4);
		}

		/// <summary>
		/// Builds a fresh permission object on each call, from a one-row table granting "KP" with
		/// "T", and attaches the shared database to it.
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

		/// <summary>Uruchamia zadanie z menu; przyOknie dostaje okno typu T (raz), drugi zegar zamyka komunikaty (MessageBox).</summary>
		void Uruchom<T>(string metoda, Action<T> przyOknie) where T : Form
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(CntrlKPOkresyObrachunkowe).Assembly);
			menu.Inicjuj();
			// Single throws unless the menu lists exactly one item for this controller method.
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPOkresyObrachunkowe) && p.Metoda.Name == metoda);
			// Both timers tick only while the message loop runs inside Wywolaj. zegar looks for
			// the window every 300 ms. komunikaty closes message boxes every 200 ms, matching them
			// by type name.
			Timer zegar = new Timer { Interval = 300 }, komunikaty = new Timer { Interval = 200 };
			// After 100 ticks without a visible window of type T, about 30 seconds, the timer
			// gives up and closes any such windows so Wywolaj can return.
			int tykniecia = 0;
			// ToArray takes a copy first, because closing a form changes Application.OpenForms
			// while it is being enumerated.
			komunikaty.Tick += (s, e) => { foreach (Form k in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray()) k.Close(); };
			zegar.Tick += (s, e) =>
			{
				T okno = Application.OpenForms.OfType<T>().FirstOrDefault();
				// The timer is stopped before the callback, so the callback runs only once. The
				// finally block closes the window even when the callback throws.
				if (okno != null && okno.Visible) { zegar.Stop(); try { przyOknie(okno); } finally { okno.Close(); } }
				else if (++tykniecia > 100) { zegar.Stop(); foreach (T o in Application.OpenForms.OfType<T>().ToArray()) o.Close(); }
			};
			zegar.Start();
			komunikaty.Start();
			// The timers must already be running, since every check on the window happens in their
			// ticks while this call is in progress. Both are disposed whatever the call does.
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); komunikaty.Dispose(); }
		}

		[Fact]
		public void OtwarcieOkresuTworzyMiesiaceSprawozdawcze()
		{
			// The remainder gives a year in 1700–1799, so XOkresy has no earlier period to copy
			// tables from. Example: okres 21437 gives 1737.
			int rok = 1700 + okres % 100;
			baza.PolBezW("insert into XOkresy (OkresO, DataOd, DataDo, Opis) values (@0, @1, @2, 'ROK TESTOWY NKP')",
				okres, DbType.Int32, 4, new DateTime(rok, 1, 1), DbType.DateTime, 8, new DateTime(rok, 12, 31), DbType.DateTime, 8);
			Uruchom<FrmKPXOkresyModuly>("OkresyObrachunkoweNKP", okno =>
			{
				DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
				// Finds the grid row bound to the test period by reading the data row behind it.
				// Single throws if that period is not listed exactly once.
				DataGridViewRow wiersz = siatka.Rows.Cast<DataGridViewRow>().Single(r => ((DSXOkresyModulyMod.XOkresyModulyRow)((DataRowView)r.DataBoundItem).Row).XOOkresO == okres);
				// Making a cell of the row current selects the period that the button acts on.
				siatka.CurrentCell = wiersz.Cells[0];
				okno.Controls.OfType<Button>().Single(b => b.Text == "Otwórz okres").PerformClick();
			});
			DataTable mod = baza.PolDajDT_DA("select Status, Rok, Mies from XOkresyModuly where SymbolModulu='NKP' AND OkresO=@0", okres, DbType.Int32, 4);
			Assert.Equal(1, mod.Rows.Count);
			Assert.Equal("O", mod.Rows[0][0]);
			// Ordering by Rok, Mies puts month 0 first. The asserts expect 13 rows: 0, then 1 to
			// 12.
			DataTable mies = baza.PolDajDT_DA("select Rok, Mies, Status from KPOkresySprawozdawcze where OkresO=@0 order by Rok, Mies", okres, DbType.Int32, 4);
			Assert.Equal(13, mies.Rows.Count);
			Assert.Equal(0, Convert.ToInt32(mies.Rows[0]["Mies"]));
			Assert.Equal(Enumerable.Range(1, 12), mies.Rows.Cast<DataRow>().Skip(1).Select(r => Convert.ToInt32(r["Mies"])));
			// Opening the same period again, through the controller directly, must throw
			// ArgumentException.
			Assert.Throws<ArgumentException>(() => new CntrlKPOkresyObrachunkowe(Prawa()).OtworzOkresNKP(okres, null));
		}

		[Fact]
		public void OtwarcieOkresuKopiujeZakladyIStanowiskaKosztowPoprzedniego()
		{
			// Okres z poprzednim okresem firmy (dwa kolejne lata 15xx; zakład i stanowisko kosztów pierwszego): "Otwórz okres"
			// kopiuje słowniki poprzedniego; okno kopiowania pokazuje przy tabeli "Zakończono" i liczbę wierszy (kopie zakładów,
			// stanowisk kosztów i struktur kończyły się "Błąd": ich zapytanie zwraca liczbę wierszy przez @@ROWCOUNT).
			int rok = 1500 + okres % 100 * 2;
			// Inserts two consecutive years, okres in rok and okres + 1 in rok + 1. The earlier
			// one is the predecessor of the period opened below. Example: okres 21437 gives 1574
			// and 1575.
			for (int i = 0; i < 2; i++)
				baza.PolBezW("insert into XOkresy (OkresO, DataOd, DataDo, Opis) values (@0, @1, @2, 'ROK TESTOWY KOPII')",
					okres + i, DbType.Int32, 4, new DateTime(rok + i, 1, 1), DbType.DateTime, 8, new DateTime(rok + i, 12, 31), DbType.DateTime, 8);
			// One plant and one cost position that refers to it by SyZak ZK13, both in the earlier
			// period. These are the rows expected to be copied.
			baza.PolBezW("insert into XZaklady (OkresO, SySlow, SyZak, NaZak) values (@0, 'XSZ', 'ZK13', 'ZAKLAD KOPII')", okres, DbType.Int32, 4);
			baza.PolBezW("insert into XStanKosz (OkresO, SySlow, SyZak, SyStan, NaStan) values (@0, 'XSK', 'ZK13', 'SK13', 'STANOWISKO KOPII')", okres, DbType.Int32, 4);
			// Stays null unless the copy window reaches its finished state. The assert after the
			// run checks that it did.
			System.Collections.Generic.Dictionary<string, string> kopie = null;
			// A separate timer reads the copy window, which opens during the button click inside
			// the menu call.
			Timer kopiowanie = new Timer { Interval = 200 };
			kopiowanie.Tick += (s, e) =>
			{
				Form kop = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "FrmKPXOkresyModulyKopiowanieTabel");
				// Waits until the label reports completion, so the grid holds final results. The
				// dictionary maps the first column to the second and third columns joined by a
				// space.
				if (kop == null || kop.Controls.OfType<Label>().Single().Text != "Kopiowanie zakończone") return;
				kopie = kop.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>()
					.ToDictionary(r => r.Cells[0].FormattedValue.ToString(), r => r.Cells[1].FormattedValue + " " + r.Cells[2].FormattedValue);
				kop.Close();
			};
			kopiowanie.Start();
			try
			{
				Uruchom<FrmKPXOkresyModuly>("OkresyObrachunkoweNKP", okno =>
				{
					DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
					// Selects the later period, okres + 1, so opening it copies from okres.
					siatka.CurrentCell = siatka.Rows.Cast<DataGridViewRow>().Single(r => ((DSXOkresyModulyMod.XOkresyModulyRow)((DataRowView)r.DataBoundItem).Row).XOOkresO == okres + 1).Cells[0];
					okno.Controls.OfType<Button>().Single(b => b.Text == "Otwórz okres").PerformClick();
				});
			}
			finally { kopiowanie.Dispose(); }
			Assert.NotNull(kopie);
			Assert.Equal("Zakończono Skopiowano 1 rekordów", kopie["Zakłady (XZaklady)"]);
			Assert.Equal("Zakończono Skopiowano 1 rekordów", kopie["Stanowiska kosztów (XStanKosz)"]);
			// No structure rows were inserted, so zero copied rows are expected.
			Assert.Equal("Zakończono Skopiowano 0 rekordów", kopie["Struktury organizacyjne (XSOWykaz, XSOModel, XSODef, XSOUser)"]);
			Assert.Equal("ZAKLAD KOPII", baza.PolDajStr("select NaZak from XZaklady where OkresO=@0", okres + 1, DbType.Int32, 4));
		}

		[Fact]
		public void OkresySprawozdawczePokazujaMiesiaceOkresuFirmy()
		{
			// Initialising the menu comes before reading CntrlXOkresy.okresFirmy; the test relies
			// on the current company period being set by then.
			new MenuProgramu(baza, Prawa(), typeof(CntrlKPOkresyObrachunkowe).Assembly).Inicjuj();
			int okresFirmy = CntrlXOkresy.okresFirmy.okresO;
			// Adds its own closed month 1999/7 only when the current period has no reporting
			// months, and then also removes only that row.
			bool dopisano = baza.PolDajInt("select count(*) from KPOkresySprawozdawcze where OkresO=@0", okresFirmy, DbType.Int32, 4) == 0;
			if (dopisano)
				baza.PolBezW("insert into KPOkresySprawozdawcze (OkresO, Rok, Mies, SymbolModulu, Status, DataOtw) values (@0, 1999, 7, 'NKP', 'Z', '1999-07-01')", okresFirmy, DbType.Int32, 4);
			try
			{
				string[] miesiace = null;
				Uruchom<FrmKPOkresySprawozdawcze>("OkresySprawozdawczeNKP", okno =>
				{
					DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
					// Each grid row becomes "Rok/Mies StatusOpis", for example "1999/7 Miesiąc
					// zamknięty" for status Z.
					miesiace = siatka.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Rok"].Value + "/" + r.Cells["Mies"].Value + " " + r.Cells["StatusOpis"].Value).ToArray();
				});
				DataTable dt = baza.PolDajDT_DA("select Rok, Mies, Status from KPOkresySprawozdawcze where OkresO=@0", okresFirmy, DbType.Int32, 4);
				// The grid must show as many months as the table holds for the period.
				Assert.Equal(dt.Rows.Count, miesiace.Length);
				if (dopisano) Assert.Contains("1999/7 Miesiąc zamknięty", miesiace);
			}
			finally
			{
				if (dopisano) baza.PolBezW("delete from KPOkresySprawozdawcze where OkresO=@0 AND Rok=1999 AND Mies=7", okresFirmy, DbType.Int32, 4);
			}
		}
		[Fact]
		public void OdmowaZamknieciaOkresuPokazujeKomunikatRaz()
		{
			// "Zamknij okres" bieżącego okresu firmy z niezamkniętym miesiącem (własny 1999/8): okno odmawia, a komunikat
			// podaje powód raz (okno przekazywało tekst wyjątku i sam wyjątek, więc szablon błędu powtarzał go).
			MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(CntrlKPOkresyObrachunkowe).Assembly);
			menu.Inicjuj();
			int okresFirmy = CntrlXOkresy.okresFirmy.okresO;
			// A module row for the current period is added only if none exists, and deleted
			// afterwards only in that case.
			bool dopisanoModul = baza.PolDajInt("select count(*) from XOkresyModuly where SymbolModulu='NKP' AND OkresO=@0", okresFirmy, DbType.Int32, 4) == 0;
			if (dopisanoModul)
				baza.PolBezW("insert into XOkresyModuly (SymbolModulu, OkresO, Rok, Mies, Status, DataOtw, Oper, DataCzas) values ('NKP', @0, 1999, 8, 'O', '1999-08-01', 'TESTER', '1999-08-01')", okresFirmy, DbType.Int32, 4);
			// An open month 1999/8 ensures at least one unclosed month, whatever rows already
			// exist.
			baza.PolBezW("insert into KPOkresySprawozdawcze (OkresO, Rok, Mies, SymbolModulu, Status) values (@0, 1999, 8, 'NKP', 'O')", okresFirmy, DbType.Int32, 4);
			System.Collections.Generic.List<string> komunikaty = new System.Collections.Generic.List<string>();
			// Uses its own timer instead of Uruchom, because message texts must be collected by
			// Ekran.ZamykajKomunikaty rather than just closed.
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				FrmKPXOkresyModuly okno = Application.OpenForms.OfType<FrmKPXOkresyModuly>().FirstOrDefault(f => f.Visible);
				if (okno == null) { if (++tykniecia > 100) zegar.Stop(); return; }
				// Stopped first so that the click and close happen only once.
				zegar.Stop();
				DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
				siatka.CurrentCell = siatka.Rows.Cast<DataGridViewRow>().Single(r => ((DSXOkresyModulyMod.XOkresyModulyRow)((DataRowView)r.DataBoundItem).Row).XOOkresO == okresFirmy).Cells[0];
				okno.Controls.OfType<Button>().Single(b => b.Text == "Zamknij okres").PerformClick();
				okno.Close();
			};
			try
			{
				using (Ekran.ZamykajKomunikaty(komunikaty))
				{
					zegar.Start();
					try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPOkresyObrachunkowe) && p.Metoda.Name == "OkresyObrachunkoweNKP"), null); }
					finally { zegar.Dispose(); }
				}
				string komunikat = komunikaty.Single(k => k.StartsWith("Zamknięcie okresu"));
				// Counts occurrences of the reason through Split: n occurrences give n + 1 parts.
				// A reason shown twice would give 3 parts, and so a count of 2.
				Assert.Equal(1, komunikat.Split(new[] { "nie wszystkie miesiące sprawozdawcze okresu są zamknięte" }, StringSplitOptions.None).Length - 1);
				// A refused close leaves the module period open.
				Assert.Equal("O", baza.PolDajStr("select Status from XOkresyModuly where SymbolModulu='NKP' AND OkresO=@0", okresFirmy, DbType.Int32, 4));
			}
			finally
			{
				baza.PolBezW("delete from KPOkresySprawozdawcze where OkresO=@0 AND Rok=1999 AND Mies=8", okresFirmy, DbType.Int32, 4);
				if (dopisanoModul) baza.PolBezW("delete from XOkresyModuly where SymbolModulu='NKP' AND OkresO=@0", okresFirmy, DbType.Int32, 4);
			}
		}

			[Fact]
		public void MiesiacObrachunkowyToPierwszyOtwartyAWZamknietymOkresieOstatni()
		{
			new MenuProgramu(baza, Prawa(), typeof(CntrlKPOkresyObrachunkowe).Assembly).Inicjuj();
			int okresFirmy = CntrlXOkresy.okresFirmy.okresO;
			// tylkoWlasne is true when the period had no reporting months before this test. Then
			// only the three inserted months exist.
			bool dopisanoModul = baza.PolDajInt("select count(*) from XOkresyModuly where SymbolModulu='NKP' AND OkresO=@0", okresFirmy, DbType.Int32, 4) == 0;
			bool tylkoWlasne = baza.PolDajInt("select count(*) from KPOkresySprawozdawcze where OkresO=@0", okresFirmy, DbType.Int32, 4) == 0;
			if (dopisanoModul)
				baza.PolBezW("insert into XOkresyModuly (SymbolModulu, OkresO, Rok, Mies, Status, DataOtw, Oper, DataCzas) values ('NKP', @0, 1999, 7, 'O', '1999-07-01', 'TESTER', '1999-07-01')", okresFirmy, DbType.Int32, 4);
			// Month 7 is closed and months 8 and 9 are open. The first open month is therefore
			// 1999/8.
			baza.PolBezW("insert into KPOkresySprawozdawcze (OkresO, Rok, Mies, SymbolModulu, Status) values (@0, 1999, 7, 'NKP', 'Z'), (@0, 1999, 8, 'NKP', 'O'), (@0, 1999, 9, 'NKP', 'O')", okresFirmy, DbType.Int32, 4);
			try
			{
				CntrlKPOkresyObrachunkowe cntrl = new CntrlKPOkresyObrachunkowe(Prawa());
				var m = cntrl.DajMiesiacObrachunkowyKP();
				Assert.Equal(new[] { 1999, 8 }, new[] { m.rok.Value, m.mies.Value });
				// The closed-period case is checked only when the module row and all months are
				// the test's own; otherwise existing months could decide the result.
				if (dopisanoModul && tylkoWlasne)
				{
					// With the module period closed, the last month, 1999/9, is expected.
					baza.PolBezW("update XOkresyModuly set Status='Z' where SymbolModulu='NKP' AND OkresO=@0", okresFirmy, DbType.Int32, 4);
					m = cntrl.DajMiesiacObrachunkowyKP();
					Assert.Equal(new[] { 1999, 9 }, new[] { m.rok.Value, m.mies.Value });
				}
			}
			finally
			{
				// Removes the three inserted months. The module row is removed only if this test
				// added it.
				baza.PolBezW("delete from KPOkresySprawozdawcze where OkresO=@0 AND Rok=1999 AND Mies in (7, 8, 9)", okresFirmy, DbType.Int32, 4);
				if (dopisanoModul) baza.PolBezW("delete from XOkresyModuly where SymbolModulu='NKP' AND OkresO=@0", okresFirmy, DbType.Int32, 4);
			}
		}
	}
}
