// Testy zadań absencji części 003 (CntrlMenu w KPEKP_ABSENC): "Eksport absencji do pliku" pyta o miesiąc i
// folder, a plik abs_fepa_RRRR_MM.csv zawiera absencje osoby przecinające ten miesiąc; "Zestawienie absencji
// za okres" otwiera okno, które czyta absencje okresu przez kontroler absencji z IoC startu i drukuje je; "Zestawienie
// stanu absencji z limitem" wylicza limit osoby z jej limitów rocznych (numer osoby większy niż 32767) i drukuje
// go w podglądzie wydruku (limit bieżący, na żądanie, wykorzystany i pozostały w dniach).
// Wiersze własne testu: osoby 900702 i 932704, komórka K704, składnik T9W. Okna potrzebują ekranu (DISPLAY, Xvfb).
// Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// The shared collection runs these tests one after another. They rely on fixed person numbers
	/// 900702, 932704 and 932705, on cell K704 and on component T9W, so two tests running at once
	/// would delete each other's rows.
	/// </summary>
	[Collection("Czesc003")]
	public class ZadaniaAbsencjiTesty : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance for each [Fact], so the constructor and Dispose run around
		/// every single test.
		/// </summary>
		readonly DostepBd baza = Baza.Dostep();
		/// <summary>
		/// The folder name contains a new GUID, so each test instance writes its export into an
		/// empty folder of its own. Dispose deletes it recursively, with the file inside.
		/// </summary>
		readonly string folder = Path.Combine(Path.GetTempPath(), "fepa_" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// Deletes every row the tests add, found by the fixed keys. The constructor calls it
		/// first, so that rows left by an interrupted run do not break the inserts that follow.
		/// </summary>
		void Usun()
		{
			baza.PolBezW("delete from KPAbsenc where NrEwid=900702");
			baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid in (900702, 932704, 932705)");
			// The table name is joined into the SQL from this fixed list. All three tables keep
			// the tests' rows under NrEwid.
			foreach (string t in new[] { "KPKUPiC", "KPKHP", "KPLimityAbsPrac" })
				baza.PolBezW("delete from " + t + " where NrEwid in (900702, 932704, 932705)");
			baza.PolBezW("delete from KPSlKOrg where SySlow='XSK' AND Kod='K704'");
			baza.PolBezW("delete from XSlSkPl where KodSkl='T9W'");
		}

		public ZadaniaAbsencjiTesty()
		{
			Usun();
			Directory.CreateDirectory(folder);
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', 900702, 'Urlopowa', 'Anna')");
			// Absence 1 runs from late May into early June and absence 2 lies wholly in July. A
			// June query must therefore return only number 1, and a May–July period returns both.
			baza.PolBezW("insert into KPAbsenc (TypUmowy, NrEwid, NrAbsencji, NrUmowy, KodAbsencji, DataOd, DataDo, Godzinowa, GodzRozpocz, GodzZakoncz, Anulowanie, TrybUdzielenia)"
				+ " values ('1', 900702, 1, 'T702', 'UW', '2031-05-28', '2031-06-03', 0, '2031-05-28 00:00', '2031-06-03 00:00', 0, 'W'),"
				+ " ('1', 900702, 2, 'T702', 'UW', '2031-07-01', '2031-07-02', 0, '2031-07-01 00:00', '2031-07-02 00:00', 0, 'W')");
			// Umowa T702 rozwiązana z końcem czerwca (zapis 'Z' bez komórki): komórka z zawarcia umowy lub aneksu.
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Komorka) values (900702, '1', 'T702', '2031-05-01', 'U', 'K704'),"
				+ " (900702, '1', 'T702', '2031-06-30', 'Z', NULL)");
			// Osoba 932704 z limitem urlopu 'T9W' w bieżącym roku: 26 dni, w tym 4 na żądanie.
			string rok = DateTime.Today.Year.ToString();
			// 932704 is above 32767, the largest Int16, so the person number cannot be carried as
			// a short anywhere on the limit path.
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', 932704, 'Limitowa', 'Ola')");
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', 932704, 'T704', 'P', 'NO', '" + rok + "-01-01')");
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Komorka, Etat) values (932704, '1', 'T704', '" + rok + "-01-01', 'U', 'K704', '001/001')");
			baza.PolBezW("insert into KPSlKOrg (SySlow, Kod, Nazwa, NazwaSkr) values ('XSK', 'K704', 'Komórka testowa', 'K704')");
			// Osoba 932705 z umową bez komórki w historii (okno nowej umowy nie wymaga komórki): nie psuje zestawienia.
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', 932705, 'T705', 'P', 'UP', '" + rok + "-01-01')");
			// The Komorka column is left out of this insert, so the history row of 932705 has no
			// cell. The limit report must still list the other people.
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Etat) values (932705, '1', 'T705', '" + rok + "-01-01', 'U', '001/001')");
			baza.PolBezW("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, TypSkPl) values ('T9W', 'A', 'Urlop testowy', 'W')");
			// The limit is 26 days at a daily norm of 8.00 hours, which gives 26 × 8 = 208.00
			// hours. That is why the hours print further on shows 208.00 where the days print
			// shows 26.00.
			baza.PolBezW("insert into KPLimityAbsPrac (NrEwid, Rok, TypUmowy, PodstDodat, KodSkl, DataUprawn, LpZapisu, NrUmowy, Akcja3, LimitDni, LimitGodz, LimitNaZadanie, NormaDob)"
				+ " values (932704, " + rok + ", '1', 'P', 'T9W', '" + rok + "-01-01', 1, 'T704', 'NA', 26, 208.00, 4, 8.00)");
		}

		public void Dispose() { Usun(); Directory.Delete(folder, true); }

		/// <summary>
		/// Builds a rights object with the single module "HR" granted, for operator "PLACE". Each
		/// test hands it to its own MenuProgramu.
		/// </summary>
		Uprawnienia Prawa()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("HR", "T");
			Uprawnienia u = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		[Fact]
		public void EksportZapisujeAbsencjeMiesiacaDoPliku()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(Infra.KP.Kadry.KPEKP_ABSENC.CntrlMenu).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(Infra.KP.Kadry.KPEKP_ABSENC.CntrlMenu) && p.Metoda.Name == "FEPA_EksportAbcencji");
			Assert.Equal("Eksport absencji do pliku", poz.Opis);

			// The timer runs its Tick on the UI thread while Wywolaj blocks in modal dialogs. Each
			// tick answers whichever dialog is open: first the month form, then the folder form.
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				FrmWyborDaty daty = Application.OpenForms.OfType<FrmWyborDaty>().FirstOrDefault();
				if (daty != null)
				{
					// Month 6 of 2031 is chosen here, which gives the file name
					// abs_fepa_2031_06.csv read below.
					daty.Controls.OfType<InfraDateEdit>().Single().Value = new DateTime(2031, 6, 1);
					daty.DialogResult = DialogResult.OK;
					return;
				}
				FrmFolder okno = Application.OpenForms.OfType<FrmFolder>().FirstOrDefault();
				if (okno != null)
				{
					okno.Controls.OfType<TextBox>().First().Text = folder;
					okno.DialogResult = DialogResult.OK;
					return;
				}
				// If neither dialog appears for 30 ticks (about 9 s at 300 ms), every open form is
				// closed so that Wywolaj returns instead of hanging. ToArray copies the list
				// first, because closing a form removes it from OpenForms.
				if (++tykniecia > 30) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }

			// Two lines are expected: the header and the single June absence; the July one is left
			// out. Replace strips the padding spaces before the prefix check.
			string[] linie = File.ReadAllLines(Path.Combine(folder, "abs_fepa_2031_06.csv"));
			Assert.Equal(2, linie.Length);
			Assert.StartsWith("EWID;900702;UW;Urlopowa;Anna;", linie[1].Replace(" ", ""));
		}
			[Fact]
		public void ZestawienieAbsencjiCzytaAbsencjeOkresu()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(Infra.KP.Kadry.KPEKP_ABSENC.CntrlMenu).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(Infra.KP.Kadry.KPEKP_ABSENC.CntrlMenu) && p.Metoda.Name == "HR_WYDRUKI_ABSENCJE");
			Assert.Equal("Zestawienie absencji za okres", poz.Opis);

			// The results are only collected inside the handler. The asserts run after Wywolaj
			// returns, outside the message loop.
			int[] absencje = null;
			string[] osoby = null;
			string podglad = null;
			string[] naglowki = null;
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				var okno = Application.OpenForms.OfType<Infra.KP.Kadry.KPEKP_ABSENC.FrmWydrukAbsencji>().FirstOrDefault();
				if (okno == null)
				{
					if (++tykniecia > 30) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
					return;
				}
				// The timer is stopped before any work, because Pokaz opens a nested dialog and
				// pumps messages, which would enter this handler again.
				zegar.Stop();
				// Okres z dwiema absencjami osoby: okno wyboru osób pokazuje ją raz.
				okno.Okres = new Infra.Typy.PrzedzialCzasu(new DateTime(2031, 5, 1), new DateTime(2031, 7, 31));
				// A second timer catches the person selection dialog that Pokaz(true) opens. It
				// keeps only the entries of 900702 and closes the dialog. The assert expects one
				// entry, although the person has two absences in May–July.
				Timer wybor = new Timer { Interval = 200 };
				wybor.Tick += (s2, e2) =>
				{
					Form w = Application.OpenForms.OfType<Infra.KP.Kadry.KPEKP_ABSENC.FrmWyborOsobAbs>().FirstOrDefault(f => f.Visible);
					if (w == null) return;
					wybor.Stop();
					osoby = ((CheckedListBox)w.Controls.Find("cklOsoby", true).Single()).Items.Cast<string>().Where(t => t.StartsWith("900702")).ToArray();
					w.Close();
				};
				wybor.Start();
				okno.Pokaz(true);
				// The second Pokaz(false) call runs only after this timer is disposed, so nothing
				// is left to close the selection dialog.
				wybor.Dispose();
				// Narrowed to June, where person 900702 has only absence 1.
				okno.Okres = new Infra.Typy.PrzedzialCzasu(new DateTime(2031, 6, 1), new DateTime(2031, 6, 30));
				okno.Pokaz(false);
				absencje = okno.Dane.ROBAbsencje.Where(r => r.NrEwid == 900702).Select(r => r.NrAbsencji).ToArray();
				naglowki = Ekran.Naglowki(okno.Controls.OfType<Infra.Formy.InfraFlexGrid>().Single());
				// Podglad returns the text of the print preview that opens when Drukuj is clicked.
				podglad = ListaPlacObliczeniaTesty.Podglad(() => okno.Controls.OfType<Button>().Single(b => b.Text == "Drukuj").PerformClick());
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Assert.Equal(new[] { "900702 - Urlopowa Anna" }, osoby);
			Assert.Equal(new[] { 1 }, absencje);
			Assert.Equal(new[] { "Nr ewid.", "Nazwisko i imiona", "Komórka", "Absencja", "Od dnia", "Do dnia", "Dni kalend.", "Dni robocze", "Godziny rob.", "Tryb" }, naglowki);
			Assert.Contains("Okres: 2031-06-01 - 2031-06-30, 1 - umowy o pracę", podglad);
			// The absence is cut to the period: it starts on the first day of the period and ends
			// on the third, which is 3 calendar days. The cell K704 comes from the 'U' history
			// record.
			Assert.Matches(@"900702\s+Urlopowa Anna\s+K704\s+UW\s+2031-06-01\s+2031-06-03\s+3\s", podglad);
		}
			[Fact]
		public void StanAbsencjiZLimitemPokazujeLimitOsoby()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(Infra.KP.Kadry.KPEKP_ABSENC.CntrlMenu).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(Infra.KP.Kadry.KPEKP_ABSENC.CntrlMenu) && p.Metoda.Name == "HR_WYDRUKI_ABSLIM");

			decimal[] stan = null;
			string podglad = null, godziny = null;
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				var okno = Application.OpenForms.OfType<Infra.KP.Kadry.KPEKP_ABSENC.FrmWydrukAbsencjiLimit>().FirstOrDefault();
				if (okno == null)
				{
					if (++tykniecia > 30) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
					return;
				}
				zegar.Stop();
				// Picks the combo box whose items include an entry starting with "T9W". The other
				// combo boxes of the window do not match this test.
				ComboBox absencje = okno.Controls.OfType<ComboBox>().Single(c => c.Items.OfType<string>().Any(i => i.StartsWith("T9W")));
				absencje.SelectedItem = absencje.Items.OfType<string>().First(i => i.StartsWith("T9W"));
				podglad = ListaPlacObliczeniaTesty.Podglad(() => okno.Controls.OfType<Button>().Single(b => b.Text == "Drukuj").PerformClick());
				// W godzinach: wyrażenia kodu wydruku (godziny i minuty) wyliczone, nie wypisane jako tekst.
				okno.Controls.OfType<CheckBox>().Single(c => c.Text == "Rozliczenie w dniach").Checked = false;
				godziny = ListaPlacObliczeniaTesty.Podglad(() => okno.Controls.OfType<Button>().Single(b => b.Text == "Drukuj").PerformClick());
				// The window's rows are cast to the typed limit row so that the computed fields of
				// person 932704 can be read directly.
				var w = okno.Wiersze.OfType<DataRowView>().Select(r => (Infra.KP.Kadry.KPEKP_ABSENC.Model.DSRobAbsencje.ROBAbsencjeLimitRow)r.Row).Single(r => r.NrEwid == 932704);
				stan = new[] { w.LimitBiezacyDni, w.LimitDniTel, w.LimitPozostDni };
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			// Current limit 26, on-demand 4, remaining 26. No absence uses T9W, so nothing is
			// subtracted from the limit.
			Assert.Equal(new[] { 26m, 4m, 26m }, stan);
			Assert.Contains(podglad.Split('\n'), l => l.Trim() == "Absencja: T9W - Urlop testowy"); // każdy warunek w swoim wierszu
			// The optional (\S+\s+)? group allows one token before the numbers. [.,] accepts
			// either decimal separator, so the test does not depend on the culture.
			Assert.Matches(@"932704\s+Limitowa Ola\s+(\S+\s+)?0[.,]00\s+26[.,]00\s+4[.,]00\s+0[.,]00\s+26[.,]00\s+0[.,]00", podglad);
			// The hours print has the same layout, with 208.00 in the fifth value where the days
			// print has 26.00.
			Assert.Matches(@"932704\s+Limitowa Ola\s+(\S+\s+)?0[.,]00\s+26[.,]00\s+4[.,]00\s+0[.,]00\s+208[.,]00\s+0[.,]00", godziny);
		}
	}
}
