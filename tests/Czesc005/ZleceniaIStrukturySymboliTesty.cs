// Testy zadań "Słownik zleceń" (CntrlXSZlec.PokazSlownik), "Wykonawcy zleceń produkcyjnych"
// (CntrlXSZlecWyk.PokazSlownik) i "Definicja struktur symobli" (CntrlXStruSymb.PokazSlownik): start programu
// (MenuProgramu) uruchamia zadanie, okno pokazuje zlecenia z nazwą zleceniodawcy, wykonawców z nazwą
// stanowiska i zlecenia, struktury symboli z członami; oraz reguły, na których stoją: zlecenie można zamknąć,
// gdy ma wykonawców i wszyscy są zamknięci, a struktura symbolu jest poprawna, gdy człony z rozdzielnikami
// wypełniają długość symbolu. Test używa własnego okresu i usuwa swoje wiersze na końcu. Okna potrzebują
// ekranu (DISPLAY, Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// xUnit runs the classes of one collection one after another, so these window tests never
	/// share Application.OpenForms or timers with other "Okna" tests running at the same time.
	/// </summary>
	[Collection("Okna")]
	public class ZleceniaIStrukturySymboliTesty : IDisposable
	{
		/// <summary>
		/// Period number under which every row of this class is written and deleted; Sql binds it
		/// as an Int16 parameter, so it must stay within 32767.
		/// </summary>
		const int OkresTestu = 9736;
		/// <summary>
		/// Tables that Usun clears by OkresO before and after each test.
		/// </summary>
		static readonly string[] Tabele = { "XSZlec", "XSZlecWyk", "XStanKosz", "XStruSymb", "XStruSymbCzl" };
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		/// <summary>
		/// Field initializers run before the constructor body, so this keeps the period in force
		/// before UstawOkres switches to OkresTestu; Dispose puts it back.
		/// </summary>
		readonly XOkresy poprzedni = CntrlXOkresy.okresFirmy;

		public ZleceniaIStrukturySymboliTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			upr.SetBaza(baza);
			foreach (Type t in new[] { typeof(XSZlec), typeof(XSZlecWyk), typeof(XStanKosz), typeof(XStruSymb), typeof(XStruSymbCzl) })
			{
				// Each entity type gets this test's connection and rights through its static
				// SetBaza and SetUprawnienia, called by reflection; a type lacking either method
				// fails here with a null reference.
				t.GetMethod("SetBaza").Invoke(null, new object[] { baza });
				t.GetMethod("SetUprawnienia").Invoke(null, new object[] { upr });
			}
			UstawOkres();
			// Deleting first removes rows that a run stopped before Dispose may have left under
			// OkresTestu, so the inserts below do not meet existing keys.
			Usun();
			// Station TS1 must exist before TZ1 refers to it: its name "Stanowisko testowe" is
			// what the order list shows as the client name of TZ1.
			Sql("insert into XStanKosz (OkresO, SySlow, SyStan, NaStan, Aktywna) values (@0, 'XST', 'TS1', 'Stanowisko testowe', 1)");
			new XSZlec { okresO = OkresTestu, syZlec = "TZ1", sySlow = "XZL", naZlec = "Zlecenie testowe", syStan = "TS1", IsDonor = false, OpenedDay = new DateTime(2026, 2, 1) }.Dopisz();
			// TZ2 has no station and no executor; its due date 2026-02-20 is what the edit window
			// must show as "20.02.2026".
			new XSZlec { okresO = OkresTestu, syZlec = "TZ2", sySlow = "XZL", naZlec = "Bez wykonawców", IsDonor = false, OpenedDay = new DateTime(2026, 2, 1), dzTerminWyk = new DateTime(2026, 2, 20) }.Dopisz();
			// The only executor, of TZ1, has no closing date, so TZ1 cannot be closed until
			// ZamkniecieZleceniaIPoprawnoscStruktury sets DzZam.
			new XSZlecWyk { okresO = OkresTestu, syStan = "TS1", syZlec = "TZ1", OpenedDay = new DateTime(2026, 2, 2) }.Dopisz();
			// Structure of XSZlec.SyZlec: length 9 in 2 members; the members below give 4
			// characters, the '/' separator and 4 more, 4 + 1 + 4 = 9, which CzyDanePoprawne
			// accepts.
			new XStruSymb(OkresTestu, CntrlXStruSymb.TablicaXSZlec, "SyZlec", "Symbol zlecenia", 9, 2, "rok i numer", "TESTER", DateTime.Now).Dopisz();
			new XStruSymbCzl { okresO = OkresTestu, tablica = "XSZlec", kolumna = "SyZlec", nrCzl = 1, dlCzl = 4, funkcja = "ROK", znakRozdz = '/', obrazCzl = 'N', defKontr = false }.Dopisz();
			new XStruSymbCzl { okresO = OkresTestu, tablica = "XSZlec", kolumna = "SyZlec", nrCzl = 2, dlCzl = 4, funkcja = "MANUAL", znakRozdz = ' ', obrazCzl = 'N', defKontr = false }.Dopisz();
		}

		void Sql(string sql) { baza.PolBezW(sql, OkresTestu, DbType.Int16, 2); }

		static void UstawOkres()
		{
			XOkresy okres = new XOkresy();
			okres.okresO = OkresTestu;
			CntrlXOkresy.UstawOkresUzytkownika(okres);
		}

		void Usun()
		{
			foreach (string t in Tabele) Sql("delete from " + t + " where OkresO=@0");
			baza.PolBezW("delete from XSlKth where SySlow=@0", "TZK", DbType.AnsiString, 3);
			baza.PolBezW("delete from XNagObEw where SySlow=@0", "TZK", DbType.String, 3);
		}

		public void Dispose()
		{
			// xUnit calls Dispose after each test, failed or not, so neither the rows nor the
			// changed user period outlive the test.
			Usun();
			CntrlXOkresy.UstawOkresUzytkownika(poprzedni);
		}

		List<string> Uruchom<T>(Type klasa, string nazwaSiatki, params string[] kolumny) where T : Form
		{
			return Uruchom<T>(klasa, nazwaSiatki, null, kolumny);
		}

		/// <summary>Jak wyżej; akcja (np. kliknięcie przycisku) działa w oknie przed odczytem siatki.</summary>
		List<string> Uruchom<T>(Type klasa, string nazwaSiatki, Action<T> akcja, params string[] kolumny) where T : Form
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, klasa.Assembly);
			menu.Inicjuj();
			// Set again after Inicjuj so the task reads OkresTestu rows whatever period start-up
			// chose.
			UstawOkres();
			// Single throws unless exactly one menu item points at klasa.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == klasa);
			List<string> wiersze = new List<string>();
			// Wywolaj does not return while the window is open, so the reading runs from a timer
			// whose ticks arrive through the window's message loop every 200 ms until the window
			// exists.
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				T okno = Application.OpenForms.OfType<T>().FirstOrDefault();
				if (okno == null) return;
				// Stopped at once so the action and the read run on one tick only, even when the
				// action opens further modal windows that keep the loop turning.
				zegar.Stop();
				if (akcja != null) akcja(okno);
				// With no name the first grid not called dgCzlony is read; a name picks that grid
				// exactly; First throws if none matches.
				DataGridView siatka = okno.Controls.OfType<DataGridView>().First(s => nazwaSiatki == null ? s.Name != "dgCzlony" : s.Name == nazwaSiatki);
				foreach (DataGridViewRow r in siatka.Rows)
					wiersze.Add(string.Join("/", kolumny.Select(k => Convert.ToString(r.Cells[k].Value))));
				// Closing the window lets Wywolaj return; the finally disposes the timer even if
				// the task throws.
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }
			return wiersze;
		}

		[Fact]
		public void ZadanieZMenuPokazujeZleceniaZeZleceniodawca()
		{
			// Sorted because grid order is not part of the check; TZ2 ends with an empty client
			// name since it has no station.
			Assert.Equal(new[] { "TZ1/Zlecenie testowe/Stanowisko testowe", "TZ2/Bez wykonawców/" },
				Uruchom<FrmXSZlec>(typeof(CntrlXSZlec), null, "SyZlec", "NaZlec", "NazwaZleceniodawcy").OrderBy(w => w).ToArray());
		}

		[Fact]
		public void ZmianaZleceniaPokazujeTerminAKontrahentWpisanyJestZleceniodawca()
		{
			// Zmień zlecenie TZ2, w oknie wpisany symbol kontrahenta: lista pokazuje nazwę kontrahenta z jego słownika (kategorii K).
			// Okno zmiany pokazuje termin wykonania jako datę (długa data w wąskim polu była ucięta do "piątek , 20").
			// Zmiana zlecenia czyta NFK.dll pod BaseDirectory; domena testów pod Mono ma bazę bez końcowego '/'.
			AppDomainSetup folder = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
			if (!folder.ApplicationBase.EndsWith("/")) folder.ApplicationBase += "/";
			new MenuProgramu(baza, upr, typeof(CntrlXSZlec).Assembly).Inicjuj();
			// Dictionary TZK of category 'K' with its rows in XSlKth; Usun deletes both the header
			// and its rows by SySlow "TZK".
			new XNagObEw("TZK", 'K', 'N', 99, "Kontrahenci zleceń", "", "", 'A', 20, 20, false, "", "", "", false, false, "XSlKth", "", false, "TESTER", DateTime.Now, "", "TESTER", DateTime.Now, 'D', false).Dodaj();
			new XSlKth { sySlow = "TZK", syKth = "TZK1", naSkrKth = "Kontrahent zlecenia", syKraj = "PL", oper = "TESTER" }.Dopisz();
			string termin = null;
			Timer zegarDM = new Timer { Interval = 200 };
			zegarDM.Tick += delegate
			{
				FrmXSZlecDM dm = Application.OpenForms.OfType<FrmXSZlecDM>().FirstOrDefault();
				// The edit window is handled once: the check waits until it is shown, and Tag
				// marks it as done for later ticks.
				if (dm == null || !dm.Visible || dm.Tag != null) return;
				dm.Tag = "OK";
				// The due date is read before anything is typed, as the window first shows it.
				termin = dm.Controls.OfType<DateTimePicker>().First().Text;
				((TextBox)typeof(FrmXSZlecDM).GetField("txtSyKth", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dm)).Text = "TZK1";
				// The OK click is posted instead of made inside the tick, so the tick returns
				// before the dialog closes and the list refreshes.
				dm.BeginInvoke(new Action(dm.AcceptButton.PerformClick));
			};
			zegarDM.Start();
			Func<Control, IEnumerable<Control>> w = null;
			// Recursive walk over all nested controls, since the action buttons sit inside
			// containers and not directly in the window's Controls.
			w = c => c.Controls.Cast<Control>().SelectMany(d => new[] { d }.Concat(w(d)));
			List<string> wiersze;
			try
			{
				wiersze = Uruchom<FrmXSZlec>(typeof(CntrlXSZlec), null, okno =>
				{
					DataGridView s = okno.Controls.OfType<DataGridView>().First();
					// TZ2 becomes the current row so that Zmień opens it; the click then waits in
					// the modal edit window that zegarDM fills and confirms.
					s.CurrentCell = s.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells["SyZlec"].Value) == "TZ2").Cells["SyZlec"];
					w(okno).OfType<Button>().First(b => b.Text == "&Zmień").PerformClick();
				}, "SyZlec", "NazwaZleceniodawcy");
			}
			finally { zegarDM.Dispose(); }
			// After the edit the list row of TZ2 carries the contractor's short name from
			// dictionary TZK.
			Assert.Contains("TZ2/Kontrahent zlecenia", wiersze);
			Assert.Equal("20.02.2026", termin);
		}

		[Fact]
		public void PrzyciskSymboluWDopisaniuZleceniaOtwieraBudoweSymbolu()
		{
			// "..." przy symbolu czyta rok struktury z parametrów modułu NEM przez Emat.dll pod BaseDirectory (baza bez '/' pod Mono).
			AppDomainSetup folder = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
			if (!folder.ApplicationBase.EndsWith("/")) folder.ApplicationBase += "/";
			List<string> widziane = new List<string>(), komunikaty = new List<string>();
			Timer zegarDM = new Timer { Interval = 200 };
			zegarDM.Tick += delegate
			{
				FrmXProcSymb budowa = Application.OpenForms.OfType<FrmXProcSymb>().FirstOrDefault(f => f.Visible);
				// The symbol-building window only records its caption and is closed, which hands
				// control back to the "..." click.
				if (budowa != null) { widziane.Add(budowa.Text); budowa.Close(); return; }
				FrmXSZlecDM dm = Application.OpenForms.OfType<FrmXSZlecDM>().FirstOrDefault();
				if (dm == null || !dm.Visible || dm.Tag != null) return;
				// Tag marks the add window as handled so the "..." click is made once.
				dm.Tag = "...";
				dm.BeginInvoke(new Action(() =>
				{
					try { dm.Controls.OfType<Button>().First(b => b.Text == "...").PerformClick(); }
					catch (Exception e) { widziane.Add(e.Message); }
					dm.Close();
				}));
			};
			zegarDM.Start();
			Func<Control, IEnumerable<Control>> w = null;
			w = c => c.Controls.Cast<Control>().SelectMany(d => new[] { d }.Concat(w(d)));
			// Any message box shown on the way is closed, so no modal box hangs the test.
			using (Ekran.ZamykajKomunikaty(komunikaty))
			try { Uruchom<FrmXSZlec>(typeof(CntrlXSZlec), null, okno => w(okno).OfType<Button>().First(b => b.Text == "&Dopisz").PerformClick(), "SyZlec"); }
			finally { zegarDM.Dispose(); }
			// Exactly one symbol-building window, with this caption, and no exception text.
			Assert.Equal(new[] { "Symbol wg struktury XSZlec.SyZlec" }, widziane);
		}

		[Fact]
		public void ZadanieZMenuPokazujeWykonawcowZlecen()
		{
			// Only TZ1 has an executor, so the list has one row; its station name comes from
			// XStanKosz.
			Assert.Equal(new[] { "TZ1/Zlecenie testowe/TS1/Stanowisko testowe" },
				Uruchom<FrmXSZlecWyk>(typeof(CntrlXSZlecWyk), null, "SyZlec", "NaZlec", "SyStan", "NaStan").ToArray());
		}

		[Fact]
		public void ZadanieZMenuPokazujeCzlonyStrukturySymbolu()
		{
			// dgCzlony holds the members of the shown structure; the only structure in OkresTestu
			// has the two members written in the constructor.
			Assert.Equal(new[] { "1/4/ROK", "2/4/MANUAL" }, Uruchom<FrmXStruSymb>(typeof(CntrlXStruSymb), "dgCzlony", "NrCzl", "DlCzl", "Funkcja").ToArray());
		}

		[Fact]
		public void ZamkniecieZleceniaIPoprawnoscStruktury()
		{
			CntrlXSZlec zlecenia = CntrlXSZlec.DajUchwyt(upr);
			// TZ1 has an executor, but it is still open.
			Assert.False(zlecenia.CzyMoznaZamknacZlecenie(XSZlec.DajObiekt(OkresTestu, "TZ1")));
			// TZ2 has no executors at all, which also blocks closing.
			Assert.False(zlecenia.CzyMoznaZamknacZlecenie(XSZlec.DajObiekt(OkresTestu, "TZ2")));
			// Gives every executor in OkresTestu a closing date; with its only executor closed,
			// TZ1 may now be closed.
			Sql("update XSZlecWyk set DzZam='2026-03-01' where OkresO=@0");
			Assert.True(zlecenia.CzyMoznaZamknacZlecenie(XSZlec.DajObiekt(OkresTestu, "TZ1")));

			CntrlXStruSymb struktury = CntrlXStruSymb.DajUchwyt(upr);
			DSXStruSymbCzl czlony = new DSXStruSymbCzl();
			// Fills czlony with the members of the XSZlec.SyZlec structure read back from the
			// database.
			struktury.DajCzlonyDlaSymbolu(XStruSymb.DajObiekt(OkresTestu, "XSZlec", "SyZlec"), czlony);
			// The members fill 4 + 1 + 4 = 9 characters in 2 members, so (9, 2) passes, while a
			// length of 10 or a count of 3 no longer matches them.
			Assert.True(struktury.CzyDanePoprawne(9, 2, czlony));
			Assert.False(struktury.CzyDanePoprawne(10, 2, czlony));
			Assert.False(struktury.CzyDanePoprawne(9, 3, czlony));
		}
	}
}
