// Test zadań PFRON części 003 (Infra.KP.PFRON.CntrlPfron) ze startu programu (MenuProgramu): "Średni stan zatrudnienia
// osób niepełnosprawnych w miesiącu" - okno warunków z wpisanym miesiącem, OK, podgląd wydruku z wierszem stopnia
// niepełnosprawności wpisanej osoby (osoba 900985, stopień T9985) i wyliczeniami PFRON; "PFRON Ekport dokumentów InfDP
// i WnD" - okno eksportu z wpisanymi kluczami, Eksportuj: osoba z umiarkowanym stopniem niepełnosprawności, pełnym etatem
// i wypłatą z listy płac miesiąca dostaje plik XML z kosztami płacy (brutto + składki z kluczy) i dofinansowaniem 1200 zł,
// w wersji 9 i 8 formularza. Oraz reguły eksportu (InfDP_9.CntrlFormularz.Eksportuj): bez kluczy brutto i składek, albo
// bez numeru PFRON w parametrach modułu (SOD_NrPFRON), eksport nie rusza. Wiersze własne: osoby 900984-900985, lista 9984,
// klucze T9984*. Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.PFRON;
using Infra.KP.PFRON.EksportSodir;
using Infra.Start;
using Infra.Typy;
using Infra.Xml;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Drives the PFRON actions of CntrlPfron the way the running program does. MenuProgramu lists
	/// and opens them, and WinForms timers poll Application.OpenForms to fill in and confirm the
	/// windows while the opening call is still running. The preview text and the exported XML files
	/// are then checked. All tests share the baza field. Each test inserts rows under fixed keys
	/// and removes them through UsunStan or Usun in a finally block, and a PFRON number it had to
	/// add is restored there too. Inicjuj is called on the menu before any window is opened.
	/// </summary>
	[Collection("Czesc003")]
	public class PfronTesty
	{
		/// <summary>
		/// Single database access shared by the permissions object and every insert, delete and
		/// query in the tests.
		/// </summary>
		readonly DostepBd baza = Baza.Dostep();

		/// <summary>
		/// Builds a one-row permission table (HR granted with "T") and binds it to the database,
		/// which is what MenuProgramu needs to offer the PFRON positions.
		/// </summary>
		Uprawnienia Prawa()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("HR", "T");
			Uprawnienia u = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		[Fact]
		public void MenuOtwieraOknaPfron()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(CntrlPfron).Assembly);
			// Keys the CntrlPfron positions by method name, so ToDictionary would throw if two
			// positions used the same method.
			var pozycje = menu.DajPozycje().Where(p => p.Klasa == typeof(CntrlPfron)).ToDictionary(p => p.Metoda.Name);
			Assert.Equal("PFRON Ekport dokumentów InfDP i WnD", pozycje["PokazEksportDokumentowInfDPWnD"].Opis);
			// Initialised after the positions are read and before Wywolaj opens any window.
			menu.Inicjuj();
			// Średni stan z menu: okno warunków (wpisany miesiąc, OK) -> wydruk; własny okres firmy w losowym roku
			// (przeliczenie statystyki miesiąca go wymaga), osoba 900985 na pół etatu z własnym stopniem niepełnosprawności.
			int rok = 2500 + new Random().Next(200);
			// March of the random year; its first day drives the inserts and the window field, and
			// its statistics key is rok*100+3.
			RokMiesiac mc = new RokMiesiac(rok, 3);
			// Parameter triple for @0: the value, its DbType and its size, in the form PolBezW
			// takes each @n.
			object[] dni = { mc.PoczatekMiesiaca, DbType.DateTime, 8 };
			// Adds a business period spanning the whole random year; it is deleted again by OkresO
			// in the finally block.
			new Infra.XInfra.XOkresy(rok, new DateTime(rok, 1, 1), new DateTime(rok, 12, 31), "ROK TESTOWY", "TESTER", DateTime.Now, "TESTER", DateTime.Now).Dodaj();
			// Clears person 900985, its dictionary entry and the month statistics first, so the
			// inserts below do not meet rows with the same keys.
			UsunStan(rok);
			// Dictionary 210 entry whose name "Stopień testowy" is the row label the preview
			// regexes look for.
			baza.PolBezW("insert into KPSlRozne (SymbSlow, Kod, Nazwa, Domyslny) values ('210', 'T9985', 'Stopień testowy', 0)");
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1, Plec, DataUrodz) values ('XKP', 900985, 'Pfronowa', 'Ewa', 'K', '1970-01-01')");
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, DataUmowyOd) values ('1', 900985, 'R1', 'P', @0)", dni);
			// Etat '001/002' is the half-time share that appears as 0,5 in the preview, for
			// example 1/2 = 0,5000 in the Etaty column.
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Etat) values (900985, '1', 'R1', @0, 'U', '001/002')", dni);
			// Disability granted on the first day of the month, so the person counts for the whole
			// month.
			baza.PolBezW("insert into KPKOPInwal (NrEwid, DataPrzyznania, StopNiepelnospr, CzyPsychiczne) values (900985, @0, 'T9985', 0)", dni);
			// Polls every 200 ms on the UI thread until the conditions window is visible.
			Timer warunki = new Timer { Interval = 200 };
			string pole = null;
			warunki.Tick += delegate
			{
				FrmSredniStanZatrOsNiepWarunki okno = Application.OpenForms.OfType<FrmSredniStanZatrOsNiepWarunki>().FirstOrDefault(f => f.Visible);
				// Ticks before the window appears do nothing.
				if (okno == null) return;
				// Stopped before clicking, so the window is filled and confirmed only once.
				warunki.Stop();
				Infra.Formy.InfraDateEdit rokMc = okno.Controls.Find("ideRokMesiac", true).OfType<Infra.Formy.InfraDateEdit>().Single();
				rokMc.Value = mc.PoczatekMiesiaca;
				// Read after setting Value, to check how the window formats the month.
				pole = rokMc.Text;
				okno.Controls.Find("btnOK", true).OfType<Button>().Single().PerformClick();
			};
			string podglad;
			warunki.Start();
			// The preview text returned here is what the asserts below search.
			try { podglad = ListaPlacObliczeniaTesty.Podglad(() => menu.Wywolaj(pozycje["PokazWydrukSredniStanZatrudnieniaOsobNiep"], null)); }
			finally
			{
				// Cleanup runs even when the preview call throws, so the random-year rows do not
				// stay in the database.
				warunki.Dispose();
				UsunStan(rok);
				baza.PolBezW("delete from XOkresy where OkresO=@0", rok, DbType.Int32, 4);
			}
			// Pole "Rok / miesiąc" w formacie okna (MM-yyyy), nie data z godziną.
			Assert.Equal(string.Format("03-{0:0000}", rok), pole);
			Assert.Contains(string.Format("Stan na miesiąc / rok: 03/{0:0000}", rok), podglad);
			// Wiersz stopnia niepełnosprawności osoby (pół etatu, jedna osoba przez cały miesiąc) i rzeczywiste etaty PFRON.
			Assert.Matches(@"Stopień testowy\s+0[.,]50*\s+1[.,]0", podglad);
			Assert.Matches(@"Rzeczywista ilość etatów osób niepełnosprawnych\s+0[.,]5", podglad);
			// Etaty pod swoim nagłówkiem, z czterema miejscami po przecinku (jak wiersz świadczeń w kodzie raportu).
			string[] linie = podglad.Split('\n');
			string naglowek = linie.First(l => l.Contains("Stopień niepełnosprawności")), wiersz = linie.First(l => l.Contains("Stopień testowy"));
			// Column alignment check: the start of "0,5000 " in the person row must sit at the
			// same character index as "Etaty" in the header line.
			Assert.Equal(naglowek.IndexOf("Etaty"), wiersz.IndexOf("0,5000 "));
		}

		/// <summary>
		/// Deletes the person-related tables before the XKOP person row, then the dictionary entry,
		/// then the three statistics tables keyed by LpNaliczenia, for example 253703 for rok 2537.
		/// </summary>
		void UsunStan(int rok)
		{
			foreach (string t in new[] { "KPKOPInwal", "KPKHP", "KPKUPiC", "XKOP" })
				baza.PolBezW("delete from " + t + " where NrEwid=900985");
			baza.PolBezW("delete from KPSlRozne where SymbSlow='210' AND Kod='T9985'");
			foreach (string t in new[] { "KPStArchS", "KPStZatrS", "KPStZatrSOs" })
				baza.PolBezW("delete from " + t + " where LpNaliczenia=@0", rok * 100 + 3, DbType.Int32, 4);
		}

		/// <summary>
		/// Same removal for the export test: payroll components, persons and person tables for
		/// 900984, register list 9984, the person rows and the T9984B/T9984S key descriptions.
		/// </summary>
		void Usun()
		{
			foreach (string t in new[] { "KPWyplatySkladniki", "KPWyplatyOsoby", "KPKOPInwal", "KPKHP", "KPKUPiC" })
				baza.PolBezW("delete from " + t + " where NrEwid=900984");
			baza.PolBezW("delete from KPWyplatyRejestr where NrListy=9984 AND RejestrLP='P'");
			baza.PolBezW("delete from KPKOP where SySlow='XKP' AND NrEwid=900984");
			baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid=900984");
			baza.PolBezW("delete from KPOpisKlZal where KodKlucza in ('T9984B', 'T9984S')");
		}

		[Fact]
		public void EksportDajeFormularzOsobyNiepelnosprawnej()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(CntrlPfron).Assembly);
			// Single fails the test unless exactly one export position exists.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlPfron) && p.Metoda.Name == "PokazEksportDokumentowInfDPWnD");
			menu.Inicjuj();
			Usun();
			// numer is true when the module has no PFRON number; only then does the test add one
			// and undo it in finally.
			bool numer = string.IsNullOrWhiteSpace(Infra.XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc("SOD_NrPFRON"));
			// wiersz tells whether the parameter row exists, which chooses between update and
			// insert here and between blanking and delete when restoring.
			bool wiersz = baza.PolDajInt("select count(*) from KPParGlob where OkresO=0 AND SyParam='SOD_NrPFRON'") > 0;
			if (numer)
				baza.PolBezW(wiersz ? "update KPParGlob set TekstParam='99840000' where OkresO=0 AND SyParam='SOD_NrPFRON'"
					: "insert into KPParGlob (OkresO, SyParam, Typ, NaParam, TekstParam, Status, Aktywna) values (0, 'SOD_NrPFRON', 'S', 'Numer PFRON', '99840000', '1', 1)");
			try
			{
				int okres = Infra.XInfra.CntrlXOkresy.okresFirmy.okresO;
				// The export month is the first month of the firm's current period.
				RokMiesiac mc = new RokMiesiac(Infra.XInfra.CntrlXOkresy.okresFirmy.dataOd);
				// Triples for @0 period, @1 year, @2 month and @3 month end, which is also the
				// list's payout date.
				object[] om = { okres, DbType.Int32, 4, mc.Rok, DbType.Int32, 4, mc.Miesiac, DbType.Int32, 4, mc.KoniecMiesiaca, DbType.DateTime, 8 };
				// PESEL 70010199847 becomes the suffix of the exported file name that the asserts
				// look for.
				baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1, Imie2, PESEL, NIP) values ('XKP', 900984, 'Pfronowa', 'Ewa', '', '70010199847', '')");
				baza.PolBezW("insert into KPKOP (SySlow, NrEwid, EmRen) values ('XKP', 900984, ' ')");
				baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', 900984, 'R1', 'P', 'NO', '2000-01-01')");
				// Etat '001/001' is the full time expected as normUmiarkowany 1,000 in the XML.
				baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Etat) values (900984, '1', 'R1', '2000-01-01', 'U', '001/001')");
				baza.PolBezW("insert into KPKOPInwal (NrEwid, DataPrzyznania, StopNiepelnospr, CzyPsychiczne) values (900984, '2000-01-01', '2', 0)");
				// Key T9984B selects component T9984 (gross) and key T9984S selects T9984Z
				// (contributions); the window receives these two key codes.
				baza.PolBezW("insert into KPOpisKlZal (KodKlucza, KodSkl) values ('T9984B', 'T9984'), ('T9984S', 'T9984Z')");
				baza.PolBezW("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, DataWyplaty) values (@0, 'P', @1, @2, 9984, @3)", om);
				baza.PolBezW("insert into KPWyplatyOsoby (OkresO, RejestrLP, RokObrach, McObrach, NrListy, NrEwid, NrUmowyWyplaty, TypUmowy, PodsDodat) values (@0, 'P', @1, @2, 9984, 900984, 'R1', '1', 'P')", om);
				// Gross 3000 plus contributions 500 gives the kosztyPlacy of 3500,00 expected in
				// both versions.
				baza.PolBezW("insert into KPWyplatySkladniki (OkresO, RejestrLP, RokObrach, McObrach, NrListy, IdPozycjiLP, NrEwid, NrUmowyWyplaty, TypUmowy, KodSkPl, WartoscLP, WartoscBilansowa) values "
					+ "(@0, 'P', @1, @2, 9984, 998401, 900984, 'R1', '1', 'T9984', 3000, 3000), (@0, 'P', @1, @2, 9984, 998402, 900984, 'R1', '1', 'T9984Z', 500, 500)", om);

				// Z menu: okno eksportu z wpisanym miesiącem, kluczami, dniem stanu (dzień wypłaty listy, ostatni miesiąca) i folderem; Eksportuj w wersji 9, potem 8;
				// komunikat o zapisie zamyka drugi zegar. Pliki XML czytane z folderów.
				string folder = Path.Combine(Path.GetTempPath(), "pfron_" + Guid.NewGuid().ToString("N"));
				Timer komunikaty = new Timer { Interval = 100 };
				// Closes any visible form whose type name contains "MessageBox", so the save
				// confirmation after each Eksportuj does not block the loop.
				komunikaty.Tick += delegate { foreach (Form k in Application.OpenForms.Cast<Form>().Where(x => x.Visible && x.GetType().Name.Contains("MessageBox")).ToArray()) k.Close(); };
				Timer zegar = new Timer { Interval = 200 };
				zegar.Tick += delegate
				{
					FrmInfDPiWND okno = Application.OpenForms.OfType<FrmInfDPiWND>().FirstOrDefault(x => x.Visible);
					if (okno == null) return;
					zegar.Stop();
					// The indexes below depend on the order of the window's Controls collection:
					// dates 0 and 1 are from/to, and text boxes 0, 1 and 2 are the gross key, the
					// contribution key and the folder.
					DateTimePicker[] daty = okno.Controls.OfType<DateTimePicker>().ToArray();
					TextBox[] pola = okno.Controls.OfType<TextBox>().ToArray();
					daty[0].Value = mc.PoczatekMiesiaca;
					daty[1].Value = mc.KoniecMiesiaca;
					pola[0].Text = "T9984B";
					pola[1].Text = "T9984S";
					foreach (string wersja in new[] { "9", "8" })
					{
						// Picks the form version by the radio button whose text ends with "9" or
						// "8", and each version writes into its own subfolder.
						okno.Controls.OfType<RadioButton>().Single(r => r.Text.EndsWith(wersja)).Checked = true;
						pola[2].Text = Path.Combine(folder, wersja);
						okno.Controls.OfType<Button>().Single(x => x.Text == "Eksportuj").PerformClick();
					}
					// Closing the window lets the Wywolaj call return, so the files can be read.
					okno.Close();
				};
				komunikaty.Start();
				zegar.Start();
				try { menu.Wywolaj(pozycja, null); } finally { zegar.Dispose(); komunikaty.Dispose(); }

				// Single fails if version 9 wrote no file or more than one file for this PESEL.
				string xml = File.ReadAllText(Directory.GetFiles(Path.Combine(folder, "9"), "*_70010199847.xml").Single());
				Assert.Contains("<normUmiarkowany>1,000</normUmiarkowany>", xml);
				Assert.Contains("<kosztyPlacy>3500,00</kosztyPlacy>", xml);
				Assert.Contains("<kwDofWyplata>1200,00</kwDofWyplata>", xml);
				string xml8 = File.ReadAllText(Directory.GetFiles(Path.Combine(folder, "8"), "*_70010199847.xml").Single());
				Assert.Contains("<wersjaTypu>8</wersjaTypu>", xml8);
				Assert.Contains("<kosztyPlacy>3500,00</kosztyPlacy>", xml8);
				// Reached only when every assert passes; otherwise the temporary folder remains.
				Directory.Delete(folder, true);
			}
			finally
			{
				Usun();
				// Restores the parameter only if this test changed it.
				if (numer)
					baza.PolBezW(wiersz ? "update KPParGlob set TekstParam='' where OkresO=0 AND SyParam='SOD_NrPFRON'" : "delete from KPParGlob where OkresO=0 AND SyParam='SOD_NrPFRON'");
			}
		}

		[Fact]
		public void EksportWymagaKluczyINumeruPfron()
		{
			// Initialises the program classes; the controller is then used directly, without a
			// window.
			new MenuProgramu(baza, Prawa(), typeof(CntrlPfron).Assembly).Inicjuj();
			var formularz = new Infra.KP.PFRON.EksportSodir.InfDP_9.CntrlFormularz(Prawa());
			RokMiesiac mc = new RokMiesiac(2001, 1);
			// An empty gross key or a null contribution key must be rejected with
			// ArgumentNullException before anything else.
			Assert.Throws<ArgumentNullException>(() => formularz.Eksportuj(mc, "", "SKL", false, new DateTime(2001, 1, 31), false));
			Assert.Throws<ArgumentNullException>(() => formularz.Eksportuj(mc, "BRU", null, false, new DateTime(2001, 1, 31), false));
			// The check for a missing PFRON number can run only on a database where the parameter
			// is empty.
			if (string.IsNullOrWhiteSpace(Infra.XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc("SOD_NrPFRON")))
			{
				var e = Assert.Throws<InvalidOperationException>(() => formularz.Eksportuj(mc, "BRU", "SKL", false, new DateTime(2001, 1, 31), false));
				Assert.Contains("SOD_NrPFRON", e.Message);
			}
		}
	}
}
