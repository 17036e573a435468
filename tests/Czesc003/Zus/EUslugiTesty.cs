// Testy zadań e-usług (Infra.KP.Import.EInfra.Widok.CntrlMenu) na zastępcy serwera e-usługi
// (stubs/EUslugi, pliki w folderze INFRA_USLUGI ustawionym przez test): pobieranie wniosków
// urlopowych z menu programu odrzuca wnioski błędne (nieznany pracownik, koniec przed początkiem) z
// przyczyną w odpowiedzi dla pracownika i zdejmuje je z serwera; okno akceptacji pokazuje wniosek
// pobrany, czekający na akceptację. Wiersze własne testu: wniosek 'T9W...', osoba 900902, absencja
// (1, 900902, 1). Baza: 000_Infra/baza.sh; okna potrzebują ekranu (Xvfb).
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Import.EInfra.Widok;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Each test instance points INFRA_USLUGI at its own temporary folder and builds a menu with EU
	/// and HR rights. The EUslugi subfolder stands in for the e-service server. Tests write request
	/// lines to Wnioski.txt, run a menu task through Uruchom, and then check Odpowiedzi.txt and the
	/// KPEUslugiWnioski table. Uruchom drives the task's modal windows from a timer: it passes each
	/// window to a callback, then closes it. Usun removes the tests' own rows both after the menu
	/// is initialised and in Dispose.
	/// </summary>
	[Collection("Czesc003")]
	public class EUslugiTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly MenuProgramu menu;
		/// <summary>
		/// A new Guid per instance keeps the request and response files of each test apart from
		/// every other run.
		/// </summary>
		readonly string katalog = Path.Combine(Path.GetTempPath(), "eusl_" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Captured when the instance is created, so Dispose can put the variable back; restoring a
		/// null value removes the variable.
		/// </summary>
		readonly string bylo = Environment.GetEnvironmentVariable("INFRA_USLUGI");

		public EUslugiTesty()
		{
			// Set before the menu is built and initialised, so the tasks see the test folder from
			// the start.
			Environment.SetEnvironmentVariable("INFRA_USLUGI", katalog);
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("EU", "T");
			prawa.Rows.Add("HR", "T");
			Uprawnienia upr = new Uprawnienia(prawa, "Operator", "TEST", "INFRA", null);
			upr.SetBaza(baza);
			menu = new MenuProgramu(baza, upr, typeof(CntrlMenu).Assembly);
			menu.Inicjuj();
			Usun();
		}

		void Usun()
		{
			baza.PolBezW("delete from KPEUslugiWnioski where IdWniosku like 'T9W%'");
			baza.PolBezW("delete from KPAbsenc where NrEwid=900902");
			baza.PolBezW("delete from XKOP where SySlow='XKP' and NrEwid=900902");
			// Person 900903 gets a contract, work history, card and absence in the last test, so
			// the same four tables are cleared for that number.
			foreach (string t in new[] { "KPAbsenc", "KPKUPiC", "KPKHP", "XKOP" })
				baza.PolBezW("delete from " + t + " where NrEwid=900903");
			baza.PolBezW("delete from XSlSkPl where KodSkl='T9UW'");
			baza.PolBezW("delete from xslskplabs where KodSkl='T9UW'");
		}

		public void Dispose()
		{
			Usun();
			Environment.SetEnvironmentVariable("INFRA_USLUGI", bylo);
			if (Directory.Exists(katalog)) Directory.Delete(katalog, true);
		}

		/// <summary>Uruchamia pozycję menu; zegar zamyka jej okna (akceptacja wniosków, komunikaty), wcześniej podając je funkcji.</summary>
		void Uruchom(string opis, Action<Form> przyOknie)
		{
			// Entries are looked up by their exact description; Single throws unless exactly one
			// CntrlMenu entry has it.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlMenu) && p.Opis == opis);
			int tykniecia = 0;
			var zamkniete = new System.Collections.Generic.HashSet<Form>();
			var widziane = new System.Collections.Generic.HashSet<Form>();
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				// Only visible modal windows are taken: the acceptance form, or any type whose
				// name contains "MessageBox". widziane.Add returns false only for a window already
				// seen, so a window is handled no earlier than the second tick that finds it, at
				// least one interval after it first appeared. Windows already closed are skipped,
				// and the list is copied to an array because closing changes OpenForms.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && (f is FrmAkceptacjaWnioskowUrlop || f.GetType().Name.Contains("MessageBox")) && !zamkniete.Contains(f) && !widziane.Add(f)).ToArray())
				{
					przyOknie(f);
					zamkniete.Add(f);
					f.Close();
				}
				// After 60 ticks (about 18 seconds) the timer stops without closing anything.
				if (++tykniecia > 60) zegar.Stop();
			};
			zegar.Start();
			// The timer is disposed even if Wywolaj throws, so it cannot keep ticking into the
			// next test.
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }
		}

		[Fact]
		public void PobieranieOdrzucaBledneWnioskiZPrzyczyna()
		{
			string serwer = Path.Combine(katalog, "EUslugi");
			Directory.CreateDirectory(serwer);
			// Two requests that must be rejected: an unknown person number 999999, and an end date
			// that comes before the start date. The fields are separated by semicolons.
			File.WriteAllLines(Path.Combine(serwer, "Wnioski.txt"), new[] {
				"T9W1;999999;UW;2026-03-02;2026-03-06;2026-02-20",
				"T9W2;900902;UW;2026-03-06;2026-03-02;2026-02-20" });

			Uruchom("Pobieranie wniosków urlopowych z serwera e-usługi", f => { });

			// After the pull the request file is empty, each request gets one "id;O;reason"
			// response line, and no rejected request is stored in the table.
			Assert.Empty(File.ReadAllLines(Path.Combine(serwer, "Wnioski.txt")));
			Assert.Equal(new[] { "T9W1;O;Nieznany pracownik (nr ewid. 999999)", "T9W2;O;Data końca urlopu wcześniejsza niż data początku" },
				File.ReadAllLines(Path.Combine(serwer, "Odpowiedzi.txt")));
			Assert.Equal(0, baza.PolDajInt("select count(*) from KPEUslugiWnioski where IdWniosku like 'T9W%'"));
		}

		[Fact]
		public void OknoAkceptacjiPokazujeWnioskiCzekajace()
		{
			// Sets up a pending request: a person card, an absence with WniosekAkceptacja 0 and a
			// KPEUslugiWnioski row with status 'P' pointing at that absence.
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', 900902, 'WNIOSKOWA', 'EWA')");
			baza.PolBezW("insert into KPAbsenc (TypUmowy, NrEwid, NrAbsencji, NrUmowy, KodAbsencji, DataOd, DataDo, SyDokumentu, WniosekAkceptacja, Oper, DataCzas) values ('1', 900902, 1, '1', 'UW', @0, @1, 'WU-e', 0, 'TEST', @0)",
				new DateTime(2026, 3, 2), DbType.DateTime, 8, new DateTime(2026, 3, 6), DbType.DateTime, 8);
			baza.PolBezW("insert into KPEUslugiWnioski (IdWniosku, TypUmowy, NrEwid, NrAbsencji, Status) values ('T9W3', '1', 900902, 1, 'P')");

			string wiersze = null;
			string[] naglowki = null;
			Uruchom("Akceptacja lub odrzucenie wniosków urlopowych pobranych z serwera e-usługi", f =>
			{
				DataGridView siatka = f.Controls.OfType<DataGridView>().FirstOrDefault();
				if (siatka != null)
				{
					// Only rows with a T9W identifier are kept, because other pending requests may
					// exist in the shared database; with one row, the result contains no ";".
					wiersze = string.Join(";", ((DataTable)siatka.DataSource).Rows.Cast<DataRow>().Where(r => r["IdWniosku"].ToString().StartsWith("T9W"))
						.Select(r => r["IdWniosku"] + " " + r["Nazwisko"] + " " + r["KodAbsencji"]));
					// Only the first three column headers are compared.
					naglowki = siatka.Columns.Cast<DataGridViewColumn>().Take(3).Select(c => c.HeaderText).ToArray();
				}
			});
			Assert.Equal("T9W3 WNIOSKOWA UW", wiersze);
			// Nagłówki siatki to opisy, a nie nazwy pól.
			Assert.Equal(new[] { "Nr wniosku", "Typ umowy", "Nr ewid." }, naglowki);
		}

		[Fact]
		public void WniosekPoprawnyPobranyIZaakceptowanyAlboOdrzucony()
		{
			// Osoba 900903 z umową o pracę od 1.01.2026 (jak ją zapisuje okno nowej umowy: historia U, etat, bez kalendarza),
			// kod urlopu T9UW w słowniku absencji; dwa poprawne wnioski: pierwszy akceptowany, drugi odrzucony w oknie akceptacji.
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1, Status) values ('XKP', 900903, 'WNIOSKOWY', 'JAN', 'P')");
			// The contract, history and payroll dictionary rows together make 900903 a valid
			// employee for the T9UW leave code.
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, PierwszaPraca, StatusZatrudn, SkOkWyp, DzienWypl, IloscRatUC, IlMcyPowt, Oper, DataCzas) "
				+ "values ('1', 900903, '1', 'P', 'UP', '2026-01-01', 0, 'P', 0, 0, 0, 0, 'TEST', '2026-01-01')");
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, KodUmowy, DataUmowy, Kalendarz, Etat, Oper, DataCzas) values (900903, '1', '1', '2026-01-01', 'U', 'UP', '2026-01-01', 0, '001/001', 'TEST', '2026-01-01')");
			baza.PolBezW("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, TypSkPl) values ('T9UW', 'A', 'Urlop testowy', 'W')");
			baza.PolBezW("insert into xslskplabs (KodSkl) values ('T9UW')");
			string serwer = Path.Combine(katalog, "EUslugi");
			Directory.CreateDirectory(serwer);
			// Two correct requests for 900903: 2-6 March and 7-8 April 2026.
			File.WriteAllLines(Path.Combine(serwer, "Wnioski.txt"), new[] { "T9W4;900903;T9UW;2026-03-02;2026-03-06;2026-02-20", "T9W5;900903;T9UW;2026-04-07;2026-04-08;2026-02-20" });

			string tytul = null;
			// The only modal window expected during the pull is a message box titled "Import
			// wniosków o urlop"; the callback records its title.
			Uruchom("Pobieranie wniosków urlopowych z serwera e-usługi", f => tytul = f.Text);
			Assert.Equal("Import wniosków o urlop", tytul);
			// If a response file was written, its content becomes the failure message, which shows
			// why a request was rejected.
			Assert.False(File.Exists(Path.Combine(serwer, "Odpowiedzi.txt")), File.Exists(Path.Combine(serwer, "Odpowiedzi.txt")) ? File.ReadAllText(Path.Combine(serwer, "Odpowiedzi.txt")) : "");
			// Both requests are stored with status 'P', waiting for acceptance.
			Assert.Equal(2, baza.PolDajInt("select count(*) from KPEUslugiWnioski where IdWniosku in ('T9W4', 'T9W5') and Status='P'"));

			string[] bledy = new string[0];
			Uruchom("Akceptacja lub odrzucenie wniosków urlopowych pobranych z serwera e-usługi", f =>
			{
				// Any modal window other than the acceptance form is recorded as its title plus
				// the texts of its controls; the test then requires this list to be empty.
				if (!(f is FrmAkceptacjaWnioskowUrlop)) { bledy = bledy.Concat(new[] { f.Text + ": " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)) }).ToArray(); return; }
				DataGridView siatka = f.Controls.OfType<DataGridView>().Single();
				foreach (string id in new[] { "T9W4", "T9W5" })
				{
					// Selects a grid row by its bound IdWniosku. T9W5 gets the reason "Brak
					// zastępstwa" and T9W4 an empty reason, and the matching button is found by
					// its text, including the "&" mnemonic.
					siatka.CurrentCell = siatka.Rows.Cast<DataGridViewRow>().Single(r => ((DataRowView)r.DataBoundItem)["IdWniosku"].ToString() == id).Cells[0];
					f.Controls.OfType<TextBox>().Single().Text = id == "T9W5" ? "Brak zastępstwa" : "";
					f.Controls.OfType<Button>().Single(b => b.Text == (id == "T9W4" ? "&Akceptuj" : "&Odrzuć")).PerformClick();
				}
			});
			Assert.Empty(bledy);
			// The accepted request's response has an empty third field ("T9W4;A;"); the rejected
			// one carries the typed reason. The table statuses, ordered by id, become A and O.
			Assert.Equal(new[] { "T9W4;A;", "T9W5;O;Brak zastępstwa" }, File.ReadAllLines(Path.Combine(serwer, "Odpowiedzi.txt")));
			Assert.Equal("A O", string.Join(" ", baza.PolDajDT_DA("select Status from KPEUslugiWnioski where IdWniosku in ('T9W4', 'T9W5') order by IdWniosku").Rows.Cast<DataRow>().Select(r => r[0])));
		}
	}
}
