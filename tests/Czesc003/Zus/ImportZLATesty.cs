// Testy zadań e-ZLA (Infra.KP.ImportZUS.CntrlImportZUS): "Import zwolnień lekarskich z ZUS" z menu
// programu czyta pliki CSV z folderu parametru DIR_eZLA, przypisuje zwolnienie osobie po PESEL i jej
// umowie o pracę, a osobie nieznanej daje błąd 1; wiersze zapisane w bazie odczytuje się z powrotem,
// plik dostaje końcówkę _OK. "Dysponowanie zwolnień" pokazuje niezarejestrowane zwolnienia, a Zarejestruj
// zapisuje absencję zakwalifikowanego zwolnienia i mówi o tym całym tekstem powiadomienia. Wiersze
// własne testu: serie 'T9...', osoba 900901 (XKOP, KPKUPiC); parametr DIR_eZLA przywracany na końcu.
// Baza: 000_Infra/baza.sh; okna potrzebują ekranu (Xvfb).
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.ImportZUS;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Drives the e-ZLA import and disposition menu items through the real program menu against a
	/// test database, then checks the stored rows, the renamed input file and what the windows
	/// showed. Each test writes a CSV into a private temporary folder, which the constructor sets
	/// as the DIR_eZLA parameter. It then runs a menu item through Uruchom, whose timer inspects
	/// and closes the modal windows the item opens. Results are read back with KPImportZLA and
	/// KPImportZLAUmowy, or taken from values captured in the window callback. Usun runs in both
	/// the constructor and Dispose, so rows left by an earlier run are removed before the inserts;
	/// Dispose also puts back the saved DIR_eZLA value.
	/// </summary>
	[Collection("Czesc003")]
	public class ImportZLATesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly MenuProgramu menu;
		/// <summary>
		/// xUnit creates a new instance for each test, so the GUID gives every test its own empty
		/// folder, which Dispose deletes with everything in it.
		/// </summary>
		readonly string katalog = Path.Combine(Path.GetTempPath(), "ezla_" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Holds the TekstParam that was there before the test, or null when there was no row;
		/// Dispose re-inserts it only when it is not null.
		/// </summary>
		readonly object bylo;
		/// <summary>
		/// "T9" followed by four digits in 1000–9999, for example T94821, so the like 'T9%' filters
		/// in Usun catch this run's series and any left over from earlier runs.
		/// </summary>
		readonly string seria = "T9" + new Random().Next(1000, 9999);
		const int NrEwid = 900901;
		const string Pesel = "81020354321";

		public ImportZLATesty()
		{
			Directory.CreateDirectory(katalog);
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			Uprawnienia upr = new Uprawnienia(prawa, "Operator", "TEST", "INFRA", null);
			upr.SetBaza(baza);
			// Built from the assembly of CntrlImportZUS, so DajPozycje lists the e-ZLA items that
			// Uruchom picks by Klasa and Opis.
			menu = new MenuProgramu(baza, upr, typeof(CntrlImportZUS).Assembly);
			menu.Inicjuj();
			// Cleaning before the inserts keeps rows from an interrupted run from clashing with
			// the person, contract and parameter rows added below.
			Usun();
			DataTable dt = baza.PolDajDT_DA("select TekstParam from KPParGlob where OkresO=0 and SyParam='DIR_eZLA'");
			bylo = dt.Rows.Count > 0 ? dt.Rows[0][0] : null;
			// The old row is deleted and a new one inserted, so exactly one DIR_eZLA row for
			// period 0 points at this test's folder.
			baza.PolBezW("delete from KPParGlob where OkresO=0 and SyParam='DIR_eZLA'");
			baza.PolBezW("insert into KPParGlob (OkresO, SyParam, Typ, TekstParam, Status, Aktywna) values (0, 'DIR_eZLA', 'C', @0, '1', 1)", katalog, DbType.AnsiString, katalog.Length);
			// PESEL matches the file rows the tests expect to be assigned, so the import can find
			// this person with SySlow 'XKP'.
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1, PESEL, DataUrodz) values ('XKP', @0, 'NOWAK', 'ANNA', @1, @2)",
				NrEwid, DbType.Int32, 4, Pesel, DbType.AnsiString, 11, new DateTime(1981, 2, 3), DbType.DateTime, 8);
			// Contract type '1', number '1', starting well before the sick-leave periods in the
			// files, so the import can link each recognised leave to it.
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, DataUmowyOd, Oper, DataCzas) values ('1', @0, '1', 'P', @1, 'TEST', @1)",
				NrEwid, DbType.Int32, 4, new DateTime(2020, 1, 1), DbType.DateTime, 8);
		}

		/// <summary>
		/// Removes every row any test here may write: the contract links before their KPImportZLA
		/// parents, then the person, contract, contract history, absences, calendar 9901 and
		/// component T9Z used by the registration test.
		/// </summary>
		void Usun()
		{
			baza.PolBezW("delete from KPImportZLAUmowy where Seria like 'T9%'");
			baza.PolBezW("delete from KPImportZLA where Seria like 'T9%'");
			baza.PolBezW("delete from XKOP where SySlow='XKP' and NrEwid=@0", NrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from KPKUPiC where NrEwid=@0", NrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from KPKHP where NrEwid=@0", NrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from KPAbsenc where NrEwid=@0", NrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from KPKalenDaty where NrKal=9901");
			baza.PolBezW("delete from XSlSkPl where KodSkl='T9Z'");
		}

		/// <summary>
		/// Order matters: test rows first, then the parameter is replaced by the saved value, and
		/// the folder is removed last.
		/// </summary>
		public void Dispose()
		{
			Usun();
			baza.PolBezW("delete from KPParGlob where OkresO=0 and SyParam='DIR_eZLA'");
			// Math.Max(1, …) on the next line keeps the declared parameter size at least one even
			// when the saved text has no characters.
			if (bylo != null)
				baza.PolBezW("insert into KPParGlob (OkresO, SyParam, Typ, TekstParam, Status, Aktywna) values (0, 'DIR_eZLA', 'C', @0, '1', 1)", bylo.ToString(), DbType.AnsiString, Math.Max(1, bylo.ToString().Length));
			// The recursive delete also removes the renamed ezla.csv_OK file left by the import.
			Directory.Delete(katalog, true);
		}

		/// <summary>Wiersz pliku: pola 0-33 w kolejności kolumn KPImportZLA i pole końcowe (nieczytane).</summary>
		static string Wiersz(string seria, string numer, string pesel, string imie, string nazwisko, string od, string @do)
		{
			// 35 empty fields, indexes 0–34. Only the ones set below get values, and index 34
			// stays as the trailing field.
			string[] p = Enumerable.Repeat("", 35).ToArray();
			// Index 7 holds the birth date; the test for an unknown person blanks exactly this
			// field.
			p[0] = seria; p[1] = numer; p[2] = pesel; p[3] = imie; p[4] = nazwisko; p[5] = "A"; p[6] = "1"; p[7] = "1981-02-03";
			p[13] = od; p[14] = od; p[15] = @do; p[17] = "1234567"; p[18] = "LEKARZ"; p[19] = "JAN"; p[30] = "5";
			// Fields are joined with plain commas and no quoting, so no value passed in may
			// contain a comma.
			return string.Join(",", p);
		}

		/// <summary>Uruchamia pozycję menu; zegar zamyka jej okna (komunikaty) i zbiera je przed zamknięciem.</summary>
		void Uruchom(string opis, Action<Form> przyOknie)
		{
			// Single throws when no menu item, or more than one, has this class and description.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlImportZUS) && p.Opis == opis);
			int tykniecia = 0;
			var zamkniete = new System.Collections.Generic.HashSet<Form>();
			var widziane = new System.Collections.Generic.HashSet<Form>();
			// A Windows Forms timer ticks on the UI thread, inside the modal loop of the window
			// the menu item opens, so the callback can reach the windows while Wywolaj blocks.
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				// A window is handled only on the second tick that sees it. On the first tick
				// widziane.Add returns true, so the filter rejects it; on the next tick Add
				// returns false, which gives the window at least one 300 ms interval to load.
				// zamkniete stops a window from being handled twice, and ToArray copies the list
				// before Close changes OpenForms.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && Wlasne(f) && !zamkniete.Contains(f) && !widziane.Add(f)).ToArray())
				{
					// The callback runs before Close, while the window's controls and data still
					// exist.
					przyOknie(f);
					zamkniete.Add(f);
					f.Close();
				}
				// Stops after 41 ticks, about 12 seconds; any window still open after that is left
				// for the menu item to finish with.
				if (++tykniecia > 40) zegar.Stop();
			};
			zegar.Start();
			// Wywolaj returns only after its windows close; finally disposes the timer even when
			// the item throws.
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }
		}

		/// <summary>Okna zadań e-ZLA i ich komunikaty (nie okna testów innych części).</summary>
		static bool Wlasne(Form f)
		{
			// Message boxes are recognised by type name.
			return f is Infra.Formy.FrmFolder || f is FrmEZLA_Dysponowanie || f is FrmEZLA_Kwalifikowanie || f.GetType().Name.Contains("MessageBox");
		}

		[Fact]
		public void ImportPrzypisujeZwolnieniaOsobieIUmowieZPliku()
		{
			string plik = Path.Combine(katalog, "ezla.csv");
			// A header line, then one row whose PESEL matches the test person and one with a PESEL
			// unknown to the database.
			File.WriteAllLines(plik, new[] { "SERIA,NUMER,PESEL",
				Wiersz(seria, "0001", Pesel, "ANNA", "NOWAK", "2026-03-02", "2026-03-06"),
				Wiersz(seria, "0002", "99999999999", "JAN", "NIEZNANY", "2026-03-02", "2026-03-03") });

			// The callback does nothing; the timer only closes the import's windows and messages.
			Uruchom("e-ZLA - Import zwolnień lekarskich z ZUS", f => { });

			KPImportZLA zla = KPImportZLA.DajObiekt(seria, "0001", Pesel);
			Assert.Equal(NrEwid, zla.nrEwid);
			Assert.Equal(new DateTime(2026, 3, 6), zla.doDnia);
			// The file covers five days, and the stored count must be 5.
			Assert.Equal(5, zla.liczbaDni);
			Assert.False(zla.zarejestrowany);
			KPImportZLAUmowy umowa = KPImportZLAUmowy.DajObiekt(seria, "0001", Pesel, "1");
			Assert.Equal('1', umowa.typUmowy);
			Assert.True(umowa.zakonczona);

			// The unknown person gets no NrEwid, error number 1 and no contract row.
			KPImportZLA obcy = KPImportZLA.DajObiekt(seria, "0002", "99999999999");
			Assert.Null(obcy.nrEwid);
			Assert.Equal(1, obcy.nrBledu);
			Assert.False(KPImportZLAUmowy.CzyIstnieje(seria, "0002", "99999999999", "1"));
			// After a successful import the file exists only under its _OK name.
			Assert.True(File.Exists(plik + "_OK"));
			Assert.False(File.Exists(plik));

			// Values are captured inside the callback and checked after Uruchom returns, so the
			// assertions run on the test's own call path.
			string wiersze = null;
			string[] naglowki = null, siatka = null, umowy = null;
			bool dwieLinie = false, drugaLinia = false;
			Uruchom("e-ZLA - Dysponowanie zwolnień lekarskich z ZUS", f =>
			{
				// The callback also receives message boxes; only the disposition window is
				// inspected.
				if (f is FrmEZLA_Dysponowanie)
				{
					// Co widać w górnej siatce: nagłówki nad swoimi wartościami.
					Control dgMain = f.Controls.Find("dgMain", true).Single();
					naglowki = Ekran.Naglowki(dgMain).Take(3).ToArray();
					siatka = Ekran.Wiersze(dgMain);
					// Dolna siatka: umowy wskazanego zwolnienia (relacja), nie same zwolnienia.
					umowy = Ekran.Naglowki(f.Controls.Find("dgUmowy", true).Single()).ToArray();
					// Komórki "nazwisko / imię" itd. mają dwie linie: siatka je zawija, a wiersz (z wysokością wg treści) mieści obie.
					C1.Win.C1FlexGrid.C1FlexGrid c1 = (C1.Win.C1FlexGrid.C1FlexGrid)dgMain;
					// Także po ponownym wczytaniu okna (jak po kwalifikacji czy rejestracji nieobecności).
					f.GetType().GetMethod("UstawDane", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(f, null);
					// After UstawDane reloads the window, DoEvents lets the grid finish layout
					// before row heights are measured.
					Application.DoEvents();
					// Each non-frozen row must be at least two font lines plus 4 pixels tall; with
					// a 13-pixel font that is 30 pixels. Frozen rows are skipped.
					dwieLinie = c1.Styles.Normal.WordWrap && Ekran.Siatka(dgMain).Rows.Cast<DataGridViewRow>().Where(w => !w.Frozen).All(w => w.Height >= 2 * dgMain.Font.Height + 4);
					// Druga linia (imię) narysowana: dół komórki "Nazwisko / Imię" zwolnienia 0001 nie jest samym tłem.
					DataGridView dgv = Ekran.Siatka(dgMain);
					// The grid is drawn into a bitmap of its own size, so cell rectangles map
					// directly onto pixels.
					using (Bitmap b = new Bitmap(dgv.Width, dgv.Height))
					{
						dgv.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
						int kol = dgv.Columns.Cast<DataGridViewColumn>().First(k => k.Visible).Index;
						// Finds the row of the first file record by the surname at the start of
						// the first visible column.
						DataGridViewRow nowak = dgv.Rows.Cast<DataGridViewRow>().First(w => Convert.ToString(w.Cells[kol].FormattedValue).StartsWith("NOWAK"));
						Rectangle r = dgv.GetCellDisplayRectangle(kol, nowak.Index, true);
						// The colour near the cell's top-left corner is taken as the background.
						Color tlo = b.GetPixel(r.Left + 2, r.Top + 2);
						// Scans a 5-pixel band starting 8 pixels above the cell bottom, across the
						// cell minus 2 pixels on each side; any pixel differing from the
						// background means a second line was drawn.
						drugaLinia = Enumerable.Range(r.Left + 2, r.Width - 4).Any(x => Enumerable.Range(r.Bottom - 8, 5).Any(y => b.GetPixel(x, y) != tlo));
					}
					// Reads the window's private DataSet and keeps only this run's series.
					// Newlines in CustNazwiskoImie become spaces so each record compares as one
					// line.
					DataSet ds = (DataSet)f.GetType().GetField("ds", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f);
					wiersze = string.Join(";", ds.Tables["KPImportZLA"].Rows.Cast<DataRow>().Where(r => ((string)r["Seria"]) == seria)
						.Select(r => r["Numer"] + " " + r["CustNazwiskoImie"].ToString().Replace(Environment.NewLine, " ")));
				}
			});
			// Both imported records are listed, including the one without an assigned person.
			Assert.Equal("0001 NOWAK ANNA;0002 NIEZNANY JAN", wiersze);
			Assert.Equal(new[] { "Nazwisko\nImię", "PESEL\nWiek", "Okres zw. od\ndo" }, naglowki.Select(n => n.Replace("\r", "")));
			// Row text joins cells with '|', and two-line cells keep their NewLine inside.
			Assert.Contains(siatka, w => w.StartsWith("NOWAK" + Environment.NewLine + "ANNA|" + Pesel + Environment.NewLine));
			Assert.True(dwieLinie);
			Assert.True(drugaLinia);
			Assert.Equal(new[] { "Umowa", "Typ" }, umowy.Take(2));
			// The lower grid's header list must not include AllowNew.
			Assert.DoesNotContain("AllowNew", umowy);
		}

		[Fact]
		public void ImportZwolnieniaBezDatyUrodzeniaZInnymPeselemDajeBladOsoby()
		{
			// Imię i nazwisko osoby kartoteki, inny PESEL, pusta data urodzenia: osoba nierozpoznana (błąd 1), import idzie dalej.
			string[] p = Wiersz(seria, "0004", "81020300000", "ANNA", "NOWAK", "2026-03-02", "2026-03-06").Split(',');
			// Blanks the birth date while the PESEL differs from the stored person's.
			p[7] = "";
			File.WriteAllLines(Path.Combine(katalog, "ezla.csv"), new[] { "SERIA,NUMER,PESEL", string.Join(",", p) });
			string komunikat = null;
			// Keeps the first text found in a private msgbox_text field; ?. leaves null for
			// windows without that field. The text becomes the failure message at the next check.
			Uruchom("e-ZLA - Import zwolnień lekarskich z ZUS", f => komunikat = komunikat ?? f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f) as string);
			KPImportZLA zla = KPImportZLA.DajObiekt(seria, "0004", "81020300000");
			Assert.True(zla != null, komunikat);
			Assert.Null(zla.nrEwid);
			Assert.Equal(1, zla.nrBledu);
		}

		[Fact]
		public void RejestracjaPokazujeCalyKomunikatOZapisanejAbsencji()
		{
			// Zwolnienie zakwalifikowane (kod absencji umowy, jak zapisuje okno kwalifikacji), umowa z kalendarzem pracy.
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Kalendarz, Etat) values (@0, '1', '1', '2020-01-01', 'U', 9901, '001/001')", NrEwid, DbType.Int32, 4);
			// Five working days of 8 hours, one for each day of the leave in the file.
			baza.PolBezW("insert into KPKalenDaty (NrKal, DataDD, RodzajDnia, GodzNom) values (9901, '2026-03-02', 'R', 8), (9901, '2026-03-03', 'R', 8), (9901, '2026-03-04', 'R', 8), (9901, '2026-03-05', 'R', 8), (9901, '2026-03-06', 'R', 8)");
			// Component T9Z, the code the absence is registered under.
			baza.PolBezW("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, TypSkPl) values ('T9Z', 'A', 'Zwolnienie testu', 'W')");
			File.WriteAllLines(Path.Combine(katalog, "ezla.csv"), new[] { "SERIA,NUMER,PESEL", Wiersz(seria, "0003", Pesel, "ANNA", "NOWAK", "2026-03-02", "2026-03-06") });
			Uruchom("e-ZLA - Import zwolnień lekarskich z ZUS", f => { });
			// Setting KodAbsencjiLimit after the import makes the leave qualified, as the
			// qualification window would.
			baza.PolBezW("update KPImportZLAUmowy set KodAbsencjiLimit='T9Z' where Seria=@0", seria, DbType.AnsiString, seria.Length);

			// Zarejestruj: powiadomienie o zapisie pokazuje cały tekst (zawinięty w oknie powiadomienia), z datą końca.
			string tekst = null;
			bool miesciSie = false;
			Uruchom("e-ZLA - Dysponowanie zwolnień lekarskich z ZUS", f =>
			{
				// Message boxes opened during registration are only closed.
				if (!(f is FrmEZLA_Dysponowanie)) return;
				Infra.Formy.InfraFlexGrid g = (Infra.Formy.InfraFlexGrid)f.Controls.Find("dgMain", true).Single(), u = (Infra.Formy.InfraFlexGrid)f.Controls.Find("dgUmowy", true).Single();
				// The predicate moves g.Row to each data row in turn, starting below the fixed
				// rows, until _BiezacyRekord has this run's series; that index is then assigned
				// again.
				g.Row = Enumerable.Range(g.Rows.Fixed, g.Rows.Count - g.Rows.Fixed).First(r => { g.Row = r; return g._BiezacyRekord["Seria"].ToString() == seria; });
				// Selects the first data row of the contracts grid before Zarejestruj is clicked.
				u.Row = u.Rows.Fixed;
				((Button)f.Controls.Find("btnZarejestruj", true).Single()).PerformClick();
				// The notification is looked up by type name right after the click; if none
				// appears, tekst stays null and the final check fails.
				Form toast = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.GetType().Name == "OknoPowiadomienia");
				if (toast == null) return;
				Label l = toast.Controls.OfType<Label>().First(k => k.Text.StartsWith("Zapisano"));
				tekst = l.Text;
				// The label must lie inside the notification's client area, and its text wrapped
				// at the label's width must fit the label's height.
				miesciSie = toast.ClientRectangle.Contains(l.Bounds) && TextRenderer.MeasureText(l.Text, l.Font, new Size(l.Width, 0), TextFormatFlags.WordBreak).Height <= l.Height;
				// Disposing the notification keeps it from outliving the test.
				toast.Dispose();
			});
			// The whole text must appear, including the end date in dd.MM.yyyy form.
			Assert.Equal("Zapisano absencję T9Z w okresie od 02.03.2026 do 06.03.2026", tekst);
			Assert.True(miesciSie);
		}
	}
}
