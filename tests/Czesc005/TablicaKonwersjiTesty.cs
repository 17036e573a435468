// Test zadania "Tablica konwersji obiekty - konto" (CntrlTabKonwObKonto.PokazSlownik): start programu
// (MenuProgramu) uruchamia zadanie, okno FrmTabKonwObKonto pokazuje tablice konwersji okresu z nazwą słownika
// i rodzajem konwersji (XTabKonwWyk z XNagObEw), a pod nimi symbole wybranej tablicy z kontem
// (XTabKonwSymbole); "Aktualizacja" bierze symbole ze słownika (komórki KPSlKOrg) i usuwa te, których w nim nie
// ma. Test używa własnego okresu i usuwa swoje wiersze na końcu. Okno potrzebuje ekranu
// (DISPLAY, Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.GarmeTor;
using Infra.Start;
using Infra.XInfra;
using Infra.XInfra.TabKonwObKonto;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Putting the tests in the xUnit collection "Okna" stops them from running in parallel with
	/// each other. They share the static user period and Application.OpenForms.
	/// </summary>
	[Collection("Okna")]
	public class TablicaKonwersjiTesty : IDisposable
	{
		/// <summary>
		/// Every row the tests write uses this OkresO. Usun deletes by it and by OkresTestu + 1, so
		/// neither period may hold data that has to survive.
		/// </summary>
		const int OkresTestu = 9735;
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		/// <summary>
		/// Field initializers run before the constructor body. So this captures the company period
		/// before UstawOkres replaces it, and Dispose can put it back.
		/// </summary>
		readonly XOkresy poprzedni = CntrlXOkresy.okresFirmy;

		/// <summary>
		/// xUnit builds a new instance for each test. So every test starts from freshly written
		/// rows: table TKO1 with the single symbol K1.
		/// </summary>
		public TablicaKonwersjiTesty()
		{
			baza = Baza.Dostep();
			// Builds the permission table that Uprawnienia reads, with a Permission and a Given
			// column and one row.
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			upr.SetBaza(baza);
			// The static SetBaza and SetUprawnienia calls must come before the Dopisz calls below,
			// which write through these classes.
			XTabKonwWyk.SetBaza(baza);
			XTabKonwWyk.SetUprawnienia(upr);
			XTabKonwSymbole.SetBaza(baza);
			XTabKonwSymbole.SetUprawnienia(upr);
			UstawOkres();
			// Clears rows left behind by an earlier run that stopped before Dispose. Without this,
			// the Dopisz calls could meet existing keys.
			Usun();
			// The XSK header is added only when missing, and Usun never deletes it. An existing
			// row may carry another name, which is why the first test reads the expected name from
			// the database.
			if (baza.PolDajInt("select count(*) from XNagObEw where SySlow='XSK'") == 0)
				baza.PolBezW("insert into XNagObEw (SySlow, NzSlow) values ('XSK', 'Komórki organizacyjne')");
			// Table TKO1 for dictionary XSK, with kind 'K' and OkresTestu as its target period.
			new XTabKonwWyk(OkresTestu, "TKO1", "XSK", "Konwersja testowa", 'K', OkresTestu, "", "", "TESTER", DateTime.Now, "TESTER", DateTime.Now).Dopisz();
			// Symbol K1 gets account 402-01 and account name "Koszty działu". The first test
			// expects exactly "K1/402-01/Koszty działu".
			new XTabKonwSymbole(OkresTestu, "TKO1", "K1", "Dział", OkresTestu, "402-01", "", "Koszty działu", "TESTER", DateTime.Now, "TESTER", DateTime.Now).Dopisz();
		}

		/// <summary>
		/// Every test calls this again after menu.Inicjuj, right before the window opens. That way
		/// the period in force when the window reads its data is the test period.
		/// </summary>
		static void UstawOkres()
		{
			XOkresy okres = new XOkresy();
			okres.okresO = OkresTestu;
			CntrlXOkresy.UstawOkresUzytkownika(okres);
		}

		/// <summary>
		/// Deletes symbols before their tables. It also removes both test periods, the account
		/// descriptions of OkresTestu + 1, and the dictionary entries TKO9, TKO8 and TKO7 that
		/// individual tests insert.
		/// </summary>
		void Usun()
		{
			// PolBezW parameters come in triples of value, DbType and size, matched to @0, @1 and
			// so on in order.
			baza.PolBezW("delete from XTabKonwSymbole where OkresO=@0", OkresTestu, DbType.Int16, 2);
			baza.PolBezW("delete from XTabKonwWyk where OkresO=@0", OkresTestu, DbType.Int16, 2);
			baza.PolBezW("delete from XOkresy where OkresO in (@0, @1)", OkresTestu, DbType.Int16, 2, OkresTestu + 1, DbType.Int16, 2);
			baza.PolBezW("delete from XTPKOpis where OkresO=@0", OkresTestu + 1, DbType.Int16, 2);
			baza.PolBezW("delete from KPSlKOrg where SySlow='XSK' and Kod='TKO9'");
			baza.PolBezW("delete from KPSlSysPl where SySlow='XSW' and Kod='TKO8'");
			baza.PolBezW("delete from KPSlStPr where SySlow='XSS' and Kod='TKO7'");
		}

		/// <summary>
		/// xUnit calls this after each test. It removes the test rows and restores the period
		/// captured in poprzedni.
		/// </summary>
		public void Dispose()
		{
			Usun();
			CntrlXOkresy.UstawOkresUzytkownika(poprzedni);
		}

		[Fact]
		public void ZadanieZMenuPokazujeTabliceISymboleZKontem()
		{
			// The menu is built from the assembly holding CntrlTabKonwObKonto. Inicjuj must run
			// before DajPozycje.
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlTabKonwObKonto).Assembly);
			menu.Inicjuj();
			UstawOkres();
			// Single throws unless exactly one menu item points at CntrlTabKonwObKonto.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlTabKonwObKonto));
			List<string> tablice = new List<string>();
			List<string> symbole = new List<string>();
			// This Windows Forms timer ticks on the UI thread. The test relies on Wywolaj pumping
			// messages until the window closes, so the tick handler can inspect and close the
			// window before Wywolaj returns.
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmTabKonwObKonto okno = Application.OpenForms.OfType<FrmTabKonwObKonto>().FirstOrDefault();
				// Ticks before the window exists return here, so the handler polls every 200 ms.
				if (okno == null) return;
				// Stopping first means no later tick reads the window again while it is closing.
				zegar.Stop();
				// The window holds two grids. The symbol grid is named dgSymbole, and the tables
				// grid is the only other one, so each Single fails if the layout changes.
				DataGridView[] siatki = okno.Controls.OfType<DataGridView>().ToArray();
				foreach (DataGridViewRow r in siatki.Single(s => s.Name != "dgSymbole").Rows)
					tablice.Add(r.Cells["SyTabKonw"].Value + "/" + r.Cells["NzSlow"].Value + "/" + r.Cells["RodzKonw"].Value);
				foreach (DataGridViewRow r in siatki.Single(s => s.Name == "dgSymbole").Rows)
					symbole.Add(r.Cells["SymbolSySlow"].Value + "/" + r.Cells["Konto"].Value + "/" + r.Cells["NzAnalitykiKonta"].Value);
				// Closing the window lets Wywolaj return so the asserts can run.
				okno.Close();
			};
			zegar.Start();
			// The finally disposes the timer even when Wywolaj throws, so no stray ticks reach
			// later tests.
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }

			// For kind 'K' the grid is expected to show the text "Słownik XSK - konta".
			Assert.Equal(new[] { "TKO1/" + baza.PolDajStr("select NzSlow from XNagObEw where SySlow='XSK'") + "/Słownik XSK - konta" }, tablice.ToArray());
			Assert.Equal(new[] { "K1/402-01/Koszty działu" }, symbole.ToArray());
		}

		[Fact]
		public void UsuniecieTablicyPytaJedenRaz()
		{
			// Usuń: pyta kontroler (z ostrzeżeniem o symbolach konwersji), okno nie pyta drugi raz; symbole odchodzą z tablicą.
			string[] pytania = UsunWOknie();

			// A second question, or an error box, would add another title here. Exactly one box
			// titled "Uwaga" means the window did not ask again.
			Assert.Equal(new[] { "Uwaga" }, pytania);
			// Count 0 after the window's delete shows the table row was removed.
			Assert.Equal(0, baza.PolDajInt("select count(*) from XTabKonwWyk where OkresO=@0", OkresTestu, DbType.Int16, 2));
			// "całą definicję": symbole tablicy odchodzą z nią (tablica dopisana znów pod tą nazwą ich nie pokazuje).
			Assert.Equal(0, baza.PolDajInt("select count(*) from XTabKonwSymbole where OkresO=@0", OkresTestu, DbType.Int16, 2));
		}

		[Fact]
		public void NieudaneUsuniecieTablicyPokazujeBlad()
		{
			// Wiersz tablicy trzyma w tej chwili transakcja innego użytkownika: usunięcie się nie udaje, okno mówi o tym
			// ("Usuwanie"), a tablica zostaje.
			DostepBd inny = Baza.Dostep();
			// A second connection opens a transaction and updates the TKO1 row. It holds the row
			// lock until ZamknijTransakcje in the finally.
			inny.OtworzTransakcje();
			inny.PolBezW("update XTabKonwWyk set NzTabKonw='Zmieniana' where OkresO=@0 and SyTabKonw='TKO1'", OkresTestu, DbType.Int16, 2);
			// Opens the connection so that the next session setting stays in force. The test
			// relies on the window's delete using this same open connection.
			baza.OtworzPolaczenie();
			// This is a MySQL session variable, in seconds. With it the blocked delete gives up
			// after about one second instead of waiting out the server default.
			baza.PolBezW("set innodb_lock_wait_timeout=1");
			// Declared outside the try because it is assigned inside it and used after the
			// finally.
			string[] pytania;
			try { pytania = UsunWOknie(); }
			finally { baza.ZamknijPolaczenie(); inny.ZamknijTransakcje(false); }

			// "Uwaga" is the confirmation question, and "Usuwanie" is the box reporting the failed
			// delete.
			Assert.Equal(new[] { "Uwaga", "Usuwanie" }, pytania);
			// The table row is still there, showing the failed delete did not remove it.
			Assert.Equal(1, baza.PolDajInt("select count(*) from XTabKonwWyk where OkresO=@0", OkresTestu, DbType.Int16, 2));
		}

		// Okno tablic z menu: Usuń na pierwszej tablicy (Tak na każde pytanie), potem zamknięcie; zwraca tytuły pytań.
		string[] UsunWOknie()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlTabKonwObKonto).Assembly);
			menu.Inicjuj();
			UstawOkres();
			List<string> pytania = new List<string>();
			// Guards against a second click. Ticks keep arriving while the question boxes are open
			// and the window stays visible.
			bool klik = false;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				// Message boxes are recognised by the type name MessageBoxForm, not by a public
				// type. Every visible one is recorded and answered, so each question shows up in
				// the returned titles.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToArray())
				{
					pytania.Add(f.Text);
					// Setting DialogResult on a modal form closes it with that result, here Yes.
					f.DialogResult = DialogResult.Yes;
				}
				// Only a visible window counts, so an instance that is already closing is skipped.
				FrmTabKonwObKonto okno = Application.OpenForms.OfType<FrmTabKonwObKonto>().FirstOrDefault(f => f.Visible);
				if (okno == null || klik) return;
				klik = true;
				// The Usuń button sits two levels deep: InfraForm4Buttons, then its child
				// containers, then the buttons. Its text includes the '&' mnemonic marker.
				Button usun = okno.Controls.OfType<InfraForm4Buttons>().Single().Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Button>()).Single(b => b.Text == "&Usuń");
				// The click is posted with BeginInvoke, so it runs after this tick returns. The
				// window is closed as soon as PerformClick comes back, after the questions have
				// been answered.
				okno.BeginInvoke(new Action(() => { usun.PerformClick(); okno.Close(); }));
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlTabKonwObKonto)), null); }
			finally { zegar.Dispose(); }
			// The order of titles follows the order in which the boxes appeared.
			return pytania.ToArray();
		}

		[Fact]
		public void AktualizacjaZOknaBierzeSymboleZeSlownika()
		{
			// TKO9 exists only in the dictionary, with short name "Kom. próbna". After
			// Aktualizacja the symbol grid is expected to show "TKO9/Kom. próbna".
			baza.PolBezW("insert into KPSlKOrg (SySlow, Kod, Nazwa, NazwaSkr) values ('XSK', 'TKO9', 'Komórka próbna', 'Kom. próbna')");
			// Gives OkresTestu a period row (year 1735). The combo of periods in the "Ustalenie
			// konwersji" window reads its entries from this table.
			baza.PolBezW("insert into XOkresy (OkresO, DataOd, DataDo, Opis) values (@0, @1, @2, 'ROK TESTOWY')",
				OkresTestu, DbType.Int32, 4, new DateTime(1735, 1, 1), DbType.DateTime, 8, new DateTime(1735, 12, 31), DbType.DateTime, 8);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlTabKonwObKonto).Assembly);
			menu.Inicjuj();
			UstawOkres();
			List<string> symbole = new List<string>();
			List<string> komunikaty = new List<string>();
			string[] przyciski = null;
			// krok counts ticks while the window is visible. Tick 1 sees krok 0, returns through
			// krok++ < 1 and leaves krok at 1. Tick 2 turns it into 2 and clicks Aktualizacja.
			// Tick 3 turns it into 3, reads the grid and opens the dialog. Later ticks wait for
			// the dialog.
			int krok = 0;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				// Every message box is recorded and closed. The test expects none, so any error
				// raised by Aktualizacja fails the assertion at the end.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray()) { komunikaty.Add(f.Text); f.Close(); }
				FrmTabKonwObKonto okno = Application.OpenForms.OfType<FrmTabKonwObKonto>().FirstOrDefault(f => f.Visible);
				if (okno == null || krok++ < 1) return;
				// The Aktualizacja and Ustal powiązanie buttons sit in a FlowLayoutPanel, not in
				// InfraForm4Buttons.
				if (krok == 2) { okno.BeginInvoke(new Action(okno.Controls.OfType<FlowLayoutPanel>().SelectMany(p => p.Controls.OfType<Button>()).Single(b => b.Text == "&Aktualizacja").PerformClick)); return; }
				if (krok == 3)
				{
					// The grid is read one tick after the posted Aktualizacja click, so it already
					// shows the refreshed symbols.
					foreach (DataGridViewRow r in okno.Controls.OfType<DataGridView>().Single(s => s.Name == "dgSymbole").Rows)
						symbole.Add(r.Cells["SymbolSySlow"].Value + "/" + r.Cells["NzSymbolSySlow"].Value);
					okno.BeginInvoke(new Action(okno.Controls.OfType<FlowLayoutPanel>().SelectMany(p => p.Controls.OfType<Button>()).Single(b => b.Text == "Ustal &powiązanie").PerformClick));
					return;
				}
				// Okno "Ustalenie konwersji" symbolu: OK i Anuluj leżą w oknie.
				Form powiazanie = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Name == "FrmTabKonwObKontoUstalPowiazanie");
				// Keeps polling until the dialog is visible.
				if (powiazanie == null) return;
				zegar.Stop();
				// Builds "name:result" entries for btnOK and btnAnuluj plus the text of cmbOkres.
				// They are compared as one array at the end.
				przyciski = new[] { "btnOK", "btnAnuluj" }.Select(n => n + ":" + Ekran.WOknie(powiazanie.Controls.Find(n, true)[0])).ToArray()
					.Concat(new[] { "okres:" + powiazanie.Controls.Find("cmbOkres", true)[0].Text }).ToArray();
				// Closing the dialog first, then posting the window's Close, lets Wywolaj return.
				powiazanie.Close();
				okno.BeginInvoke(new Action(okno.Close));
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlTabKonwObKonto)), null); }
			finally { zegar.Dispose(); }

			Assert.Empty(komunikaty);
			Assert.Contains("TKO9/Kom. próbna", symbole);
			// K1 was written in the constructor but has no KPSlKOrg entry. It is expected to be
			// gone after Aktualizacja.
			Assert.DoesNotContain("K1/Dział", symbole);
			// Okres docelowy tablicy (int) wybrany na liście okresów (OkresO short).
			Assert.Equal(new[] { "btnOK:True", "btnAnuluj:True", "okres:" + OkresTestu }, przyciski);
		}

		[Fact]
		public void AktualizacjaSymboluBezOkresuDocelowegoBierzeNazweZeSlownika()
		{
			// Symbol zapisany bez okresu docelowego: "Aktualizacja" odświeża jego nazwę ze słownika zamiast się wycofać.
			baza.PolBezW("insert into KPSlKOrg (SySlow, Kod, Nazwa, NazwaSkr) values ('XSK', 'TKO9', 'Komórka próbna', 'Kom. próbna')");
			// Symbol TKO9 is written with a null target period and a null account, under the old
			// name "Stara nazwa".
			new XTabKonwSymbole(OkresTestu, "TKO1", "TKO9", "Stara nazwa", null, null, "", "", "TESTER", DateTime.Now, "TESTER", DateTime.Now).Dopisz();
			// The menu is built and initialized only to keep the same setup order as the other
			// tests. No menu item is called; Aktualizacja runs directly on the controller.
			new MenuProgramu(baza, upr, typeof(CntrlTabKonwObKonto).Assembly).Inicjuj();
			UstawOkres();
			List<string> komunikaty = new List<string>();
			// Message boxes raised inside this using block are collected and closed instead of
			// waiting for a user.
			using (Ekran.ZamykajKomunikaty(komunikaty))
				CntrlTabKonwObKonto.DajUchwyt(upr).Aktualizacja(XTabKonwWyk.DajObiekt(OkresTestu, "TKO1"));

			Assert.Empty(komunikaty);
			// The stored name must now equal the dictionary's short name.
			Assert.Equal("Kom. próbna", baza.PolDajStr("select NzSymbolSySlow from XTabKonwSymbole where OkresO=@0 and SyTabKonw='TKO1' and SymbolSySlow='TKO9'", OkresTestu, DbType.Int16, 2));
		}

		[Fact]
		public void DopisanieRodzajuABezSlownikaAnalitykiOdmowione()
		{
			// Rodzaj A (analityka słownika SySlowAnal) bez słownika analityki: "Aktualizacja" kończyła się wtedy
			// "Object reference not set"; okno dopisania odmawia takiej tablicy.
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlTabKonwObKonto).Assembly);
			menu.Inicjuj();
			UstawOkres();
			List<string> komunikaty = new List<string>();
			int krok = 0;
			// The 300 ms interval leaves time for the add dialog to open between steps.
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				FrmTabKonwObKonto okno = Application.OpenForms.OfType<FrmTabKonwObKonto>().FirstOrDefault(f => f.Visible);
				FrmTabKonwObKontoDM dm = Application.OpenForms.OfType<FrmTabKonwObKontoDM>().FirstOrDefault(f => f.Visible);
				// Does nothing while a message box is visible. Such boxes are forms nested in
				// MessageBox, and ZamykajKomunikaty closes and records them.
				if (okno == null || Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.GetType().DeclaringType == typeof(MessageBox))) return;
				// krok 0 posts a click on Dopisz. krok becomes 1 right away, so later ticks wait
				// for the dialog instead of clicking again.
				if (krok == 0 && dm == null) { krok = 1; okno.BeginInvoke(new Action(okno.Controls.OfType<InfraForm4Buttons>().Single().Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Button>()).Single(b => b.Text == "&Dopisz").PerformClick)); }
				else if (krok == 1 && dm != null)
				{
					krok = 2;
					TextBox[] pola = dm.Controls.OfType<TextBox>().ToArray();
					// The fields are picked by their position in Controls. Only the first and
					// third are filled, and the other fields keep their defaults.
					pola[0].Text = "TKO2"; pola[2].Text = "XSK";
					dm.BeginInvoke(new Action(dm.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick));
				}
				else if (krok == 2) { zegar.Stop(); if (dm != null) dm.Close(); okno.BeginInvoke(new Action(okno.Close)); }
			};
			zegar.Start();
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlTabKonwObKonto)), null); }
				finally { zegar.Dispose(); }

			// Exactly one box, with this text, must have appeared.
			Assert.Equal(new[] { "Błąd: Podaj symbol tablicy i słownik obiektów (dla A, B także słownik analityki)." }, komunikaty.ToArray());
			// No TKO2 row may have been written.
			Assert.Equal(0, baza.PolDajInt("select count(*) from XTabKonwWyk where OkresO=@0 and SyTabKonw='TKO2'", OkresTestu, DbType.Int16, 2));
		}

		[Theory]
		[InlineData("XSW", "SlSysPl", "TKO8", "System próbny", "Kod|Nazwa skrócona|Kod zasad|Termin wypłaty|Rodzaj")]
		[InlineData("XSS", "SlStPr", "TKO7", "Stan. próbne", "Kod|Nazwa|Nazwa skrócona|Waga|Rodzaj")]
		[InlineData("XSK", "SlKOrg", "TKO9", "Kom. próbna", "Kod|Nazwa|Nazwa skrócona|Lokalizacja")]
		public void AnalitykaWybranaZeSlownikaZostajePoAktualizacji(string sySlowAnal, string nazwaSlownika, string kod, string nazwa, string naglowki)
		{
			// Rodzaj A ze słownikiem analityki (systemy płacy, stanowiska, komórki): "..." w "Ustalenie konwersji" otwiera
			// słownik z nagłówkami kolumn, wybrana pozycja staje w polu Analityka, OK zapisuje ją przy symbolu, a
			// "Aktualizacja" zostawia nazwę analityki.
			baza.PolBezW("insert into KPSlKOrg (SySlow, Kod, Nazwa, NazwaSkr) values ('XSK', 'TKO9', 'Komórka próbna', 'Kom. próbna')");
			// All three dictionary entries are inserted in every case. Each case then finds its
			// own entry and code.
			baza.PolBezW("insert into KPSlSysPl (SySlow, Kod, NazwaSkr) values ('XSW', 'TKO8', 'System próbny')");
			baza.PolBezW("insert into KPSlStPr (SySlow, Kod, Nazwa, NazwaSkr) values ('XSS', 'TKO7', 'Stanowisko próbne', 'Stan. próbne')");
			baza.PolBezW("insert into XOkresy (OkresO, DataOd, DataDo, Opis) values (@0, @1, @2, 'ROK TESTOWY')",
				OkresTestu, DbType.Int32, 4, new DateTime(1735, 1, 1), DbType.DateTime, 8, new DateTime(1735, 12, 31), DbType.DateTime, 8);
			// Table TKO3 has kind 'A' and uses the case's dictionary as its analytic dictionary.
			new XTabKonwWyk(OkresTestu, "TKO3", "XSK", "Analityka", 'A', OkresTestu, sySlowAnal, "", "TESTER", DateTime.Now, "TESTER", DateTime.Now).Dopisz();
			// Symbol TKO9 starts with a null analytic field, so the value seen later must come
			// from the selection in the dictionary window.
			new XTabKonwSymbole(OkresTestu, "TKO3", "TKO9", "Kom. próbna", OkresTestu, null, "", "", "TESTER", DateTime.Now, "TESTER", DateTime.Now).Dopisz();
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlTabKonwObKonto).Assembly);
			menu.Inicjuj();
			UstawOkres();
			List<string> komunikaty = new List<string>(), symbole = new List<string>();
			string[] widziane = null;
			Form powiazanie = null;
			int krok = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				FrmTabKonwObKonto okno = Application.OpenForms.OfType<FrmTabKonwObKonto>().FirstOrDefault(f => f.Visible);
				// The dictionary window is found by the type name given in the case.
				Form slownik = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == nazwaSlownika);
				// Returns a button's PerformClick as an Action for BeginInvoke. It reads okno when
				// called, so it is used only in branches reached after the null check on okno.
				Func<string, Action> przycisk = t => okno.Controls.OfType<FlowLayoutPanel>().SelectMany(p => p.Controls.OfType<Button>()).Single(b => b.Text == t).PerformClick;
				// The dictionary branch comes first because that window opens on top of the dialog
				// while both stay open.
				if (slownik != null)
				{
					DataGridView siatka = slownik.Controls.OfType<DataGridView>().Single();
					// The column headers are kept and compared with the case's list after the
					// window closes.
					widziane = Ekran.Naglowki(siatka);
					// Selects the row whose bound Kod equals the case's code. CurrentCell must be
					// a visible cell, hence the first visible cell of that row.
					siatka.CurrentCell = siatka.Rows.Cast<DataGridViewRow>().Single(r => ((DataRowView)r.DataBoundItem)["Kod"].ToString() == kod).Cells.Cast<DataGridViewCell>().First(c => c.Visible);
					slownik.BeginInvoke(new Action(slownik.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick));
				}
				else if (okno == null) return;
				else if (krok == 0)
				{
					// TKO3 is not the first table row, so it is selected before Ustal powiązanie
					// opens the dialog for it.
					krok = 1;
					DataGridView tablice = okno.Controls.OfType<DataGridView>().Single(g => g.Name != "dgSymbole");
					tablice.CurrentCell = tablice.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["SyTabKonw"].Value.ToString() == "TKO3").Cells["SyTabKonw"];
					okno.BeginInvoke(przycisk("Ustal &powiązanie"));
				}
				else if (powiazanie == null && (powiazanie = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Name == "FrmTabKonwObKontoUstalPowiazanie")) != null)
					powiazanie.BeginInvoke(new Action(powiazanie.Controls.Find("pskAnalityka", true)[0].Controls.OfType<Button>().Single().PerformClick));
				else if (krok == 1 && powiazanie != null && powiazanie.Controls.Find("pskAnalityka", true)[0].Text != "")
				{
					krok = 2;
					powiazanie.BeginInvoke(new Action(((Button)powiazanie.Controls.Find("btnOK", true)[0]).PerformClick));
				}
				else if (krok == 2 && powiazanie.Visible) { komunikaty.Add("OK odmówione"); powiazanie.DialogResult = DialogResult.Cancel; }
				else if (krok == 2) { krok = 3; okno.BeginInvoke(przycisk("&Aktualizacja")); }
				else if (krok == 3)
				{
					zegar.Stop();
					foreach (DataGridViewRow r in okno.Controls.OfType<DataGridView>().Single(s => s.Name == "dgSymbole").Rows)
						symbole.Add(r.Cells["SymbolSySlow"].Value + "/" + r.Cells["Analityka"].Value + "/" + r.Cells["NzAnalitykiKonta"].Value);
					okno.BeginInvoke(new Action(okno.Close));
				}
			};
			zegar.Start();
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlTabKonwObKonto)), null); }
				finally { zegar.Dispose(); }

			Assert.Empty(komunikaty);
			Assert.Contains("TKO9/" + kod + "/" + nazwa, symbole);
			if (naglowki != null) Assert.Equal(naglowki.Split('|'), widziane);
		}

		[Fact]
		public void PowiazanieZKontemInnegoOkresuZapisujeWpisaneKonto()
		{
			// Rodzaj K, okres docelowy inny niż okres firmy: konto wpisane w polu tekstowym (lista kont jest wtedy ukryta)
			// zostaje zapisane przy symbolu z nazwą konta z okresu docelowego.
			foreach (int okres in new[] { OkresTestu, OkresTestu + 1 })
				baza.PolBezW("insert into XOkresy (OkresO, DataOd, DataDo, Opis) values (@0, @1, @2, 'ROK TESTOWY')", okres, DbType.Int32, 4,
					new DateTime(okres - 8000, 1, 1), DbType.DateTime, 8, new DateTime(okres - 8000, 12, 31), DbType.DateTime, 8);
			// Account 403-01 is described only in period OkresTestu + 1. So the saved name "Koszty
			// roku docelowego" can only come from the target period.
			baza.PolBezW("insert into XTPKOpis (OkresO, Konto, Poziom, KontoParent, NzKonta) values (@0, '403-01', 1, '403', 'Koszty roku docelowego')", OkresTestu + 1, DbType.Int16, 2);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlTabKonwObKonto).Assembly);
			menu.Inicjuj();
			UstawOkres();
			List<string> komunikaty = new List<string>();
			Form powiazanie = null;
			int krok = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				FrmTabKonwObKonto okno = Application.OpenForms.OfType<FrmTabKonwObKonto>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				if (krok == 0)
				{
					krok = 1;
					// No row is selected first, so the dialog opens for the current row of the
					// tables grid. The test checks TKO1/K1.
					okno.BeginInvoke(new Action(okno.Controls.OfType<FlowLayoutPanel>().SelectMany(p => p.Controls.OfType<Button>()).Single(b => b.Text == "Ustal &powiązanie").PerformClick));
				}
				else if (krok == 1 && (powiazanie = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Name == "FrmTabKonwObKontoUstalPowiazanie")) != null)
				{
					krok = 2;
					((InfraC1Combo)powiazanie.Controls.Find("cmbOkres", true)[0]).SelectedValue = OkresTestu + 1;
					// The account is typed into the text field rather than picked from a list.
					powiazanie.Controls.Find("txtKonto", true)[0].Text = "403-01";
					Button ok = (Button)powiazanie.Controls.Find("btnOK", true)[0];
					// An exception from OK is caught inside the posted action and recorded by type
					// name. It then fails Assert.Empty instead of escaping the message loop.
					powiazanie.BeginInvoke(new Action(() => { try { ok.PerformClick(); } catch (Exception ex) { komunikaty.Add(ex.GetType().Name); } }));
				}
				else if (krok == 2 && powiazanie.Visible) { komunikaty.Add("OK odmówione"); powiazanie.DialogResult = DialogResult.Cancel; }
				else if (krok == 2)
				{
					zegar.Stop();
					// The dialog has closed after OK, so the window is closed and Wywolaj returns.
					okno.BeginInvoke(new Action(okno.Close));
				}
			};
			zegar.Start();
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlTabKonwObKonto)), null); }
				finally { zegar.Dispose(); }

			Assert.Empty(komunikaty);
			DataTable symbol = baza.PolDajDT_DA("select Konto, NzAnalitykiKonta, OkresODocelowy from XTabKonwSymbole where OkresO=@0 and SyTabKonw='TKO1' and SymbolSySlow='K1'", OkresTestu, DbType.Int16, 2);
			// The stored account, its name from period OkresTestu + 1, and the target period must
			// all match.
			Assert.Equal("403-01/Koszty roku docelowego/" + (OkresTestu + 1), symbol.Rows[0]["Konto"] + "/" + symbol.Rows[0]["NzAnalitykiKonta"] + "/" + symbol.Rows[0]["OkresODocelowy"]);
		}
	}
}
