// Tests of GenerSQL (002): the program starts from its Main on the database its UDL file names, and
// the main window's buttons do their work on the database stand-in (window: OknoGenerSQL). The
// test's table ("P010_T...") and its log table are dropped at the end.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.GenerSQL;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test gets its own freshly created table
	/// with two rows and its own main window, and Dispose drops what that test added. Several tests
	/// compare results with "1 pierwszy;2 drugi", which are the rows inserted in the constructor.
	/// </summary>
	public class GenerSQLTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		/// <summary>
		/// The suffix is drawn from 10000 to 99999, giving names such as P010_T12345. Tests derive
		/// further names from it (_LOG, _A, _B), and the log-table lookup sizes its parameter as
		/// tabela.Length + 4 to fit the "_LOG" suffix.
		/// </summary>
		readonly string tabela = "P010_T" + new Random().Next(10000, 99999);
		/// <summary>
		/// The window is assigned only after the table exists, so the table lists that the tests
		/// read from it can already include this test's table.
		/// </summary>
		readonly OknoGenerSQL gs;

		public GenerSQLTesty()
		{
			baza.PolBezW("create table " + tabela + " (Id int not null primary key, Nazwa varchar(20) null)");
			baza.PolBezW("insert into " + tabela + " (Id, Nazwa) values (1, 'pierwszy'), (2, 'drugi')");
			gs = new OknoGenerSQL();
		}

		public void Dispose()
		{
			// The window is disposed before the tables are dropped. _B is listed before _A because
			// _B's foreign key references _A. "if exists" is needed because only some tests create
			// these tables, and the log test may stop before it removes _LOG itself.
			gs.Dispose();
			baza.PolBezW("drop table if exists " + tabela + "_B, " + tabela + "_A");
			baza.PolBezW("drop table if exists " + tabela + "_LOG");
			baza.PolBezW("drop table if exists " + tabela);
		}

		[Fact]
		public void ProgramStartujeZPlikiemUDL()
		{
			// Starts GenerSQL's own assembly from the test's base directory under mono, with the
			// UDL file as its only argument.
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(typeof(GenerSQLMain).Assembly.Location));
			string udl = Path.Combine(gs.Katalog, "GenerSQL.udl");
			File.WriteAllLines(udl, OknoGenerSQL.Udl);
			using (Process p = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" \"" + udl + "\"")
				{ UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true }))
			{
				// The test passes only while the program is still running after 8 seconds. An exit
				// within that time counts as a failed start, and its standard output and error
				// become the assertion message. A process still running is killed before the
				// assertion.
				bool skonczyl = p.WaitForExit(8000);
				if (!skonczyl) p.Kill();
				Assert.False(skonczyl, p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd());
			}
		}

		[Fact]
		public void OknoPokazujeTabeleBazyIWersje()
		{
			Assert.True(GenerSQLMain.uruchom);
			Assert.Contains("Baza InfraSQL: 1.0", gs.Okno.Text);
			// Entries of the checked list end in ". " followed by the table name, compared without
			// regard to case.
			Assert.Contains(gs.Lista("tabeleCheck"), w => w.EndsWith(". " + tabela, StringComparison.OrdinalIgnoreCase));
			Assert.Contains(gs.Lista("tabeleTechniczne"), w => w.EndsWith(". WersjaBazy", StringComparison.OrdinalIgnoreCase));
		}

		[Fact]
		public void PodpisyZakladekMieszczaSieWOknie()
		{
			TabControl zakladki = gs.Pole<TabControl>("tabControl");
			// Each tab header's rectangle must end within the control's width; the failing tab's
			// caption is the assertion message.
			Assert.All(Enumerable.Range(0, zakladki.TabCount), i => Assert.True(zakladki.GetTabRect(i).Right <= zakladki.Width, zakladki.TabPages[i].Text));
		}

		[Fact]
		public void ListyNiePokazujaObiektowZastepcySerwera()
		{
			Assert.DoesNotContain(gs.Lista("tabeleCheck"), w => w.EndsWith(". configurations", StringComparison.OrdinalIgnoreCase));
			TabControl zakladki = gs.Pole<TabControl>("tabControl");
			zakladki.SelectedTab = zakladki.TabPages["widoki"];
			Assert.DoesNotContain(gs.Lista("tabeleCheck"), w => w.Trim().Equals("sysobjects", StringComparison.OrdinalIgnoreCase));
		}

		[Fact]
		public void GenerowanieIUsuniecieDziennikaZmianTabeli()
		{
			gs.Zaznacz(tabela);
			gs.Klik("generuj");

			// After generuj, the table's entry gains the suffix " - Log". An update then writes
			// one log row holding the old value, so the log shows "pierwszy" and not "zmieniony".
			Assert.Contains(gs.Lista("tabeleCheck"), w => w.EndsWith(". " + tabela + " - Log", StringComparison.OrdinalIgnoreCase));
			baza.PolBezW("update " + tabela + " set Nazwa='zmieniony' where Id=1");
			DataTable log = baza.PolDajDT_DA("select Id, Nazwa, LogAkcja from " + tabela + "_LOG");
			Assert.Equal("1 pierwszy UPDATE", string.Join(";", log.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2])));

			gs.Zaznacz(tabela);
			gs.Klik("usun");
			Assert.Contains(gs.Lista("tabeleCheck"), w => w.EndsWith(". " + tabela, StringComparison.OrdinalIgnoreCase));
			// After usun, the plain entry returns and information_schema no longer knows the _LOG
			// table. For example, P010_T12345 (11 characters) gives P010_T12345_LOG, so the
			// parameter size is 15.
			Assert.Equal(0, baza.PolDajInt("select count(*) from information_schema.tables where table_schema=database() and table_name=@0",
				tabela + "_LOG", DbType.AnsiString, tabela.Length + 4));
		}

		[Fact]
		public void EksportIImportTabeli()
		{
			string folder = Path.Combine(gs.Katalog, "eksport");
			Directory.CreateDirectory(folder);
			baza.PolBezW("alter table " + tabela + " add Data datetime not null default '2026-01-05 08:30:15'");
			// The folder is set on the dialog field directly, and the callback answers each window
			// that appears with OK or O.K.
			gs.Pole<FolderBrowserDialog>("folderDialog").SelectedPath = folder;
			gs.Zaznacz(tabela);
			gs.Klik("export", f => OknoGenerSQL.Nacisnij(f, "OK", "O.K."));
			string plik = Directory.GetFiles(folder).Single();
			string data = ",CONVERT(DATETIME, '2026-01-05 08:30:15', 120)";
			// Expected file: a header of bracketed column names, then one line per row, with text
			// in single quotes and datetimes written as CONVERT(..., 120).
			Assert.Equal(new[] { "[Id],[Nazwa],[Data]", "1,'pierwszy'" + data, "2,'drugi'" + data }, File.ReadAllLines(plik));

			baza.PolBezW("update " + tabela + " set Nazwa='zmieniony' where Id=1");
			baza.PolBezW("delete from " + tabela + " where Id=2");
			gs.Zaznacz(tabela);
			// Bez czyszczenia tabeli i bez wymiany wartości: wiersz o istniejącym kluczu zostaje, brakujący wraca.
			gs.Klik("import", f => OknoGenerSQL.Nacisnij(f, "No", "OK"));
			// With both questions answered No, row 1 keeps its local change and the deleted row 2
			// comes back. The import leaves the file under the name plus ".wczytano".
			Assert.Equal("1 zmieniony;2 drugi", string.Join(";", baza.PolDajDT_DA("select Id, Nazwa from " + tabela + " order by Id")
				.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1])));
			Assert.True(File.Exists(plik + ".wczytano"));

			// Z wymianą wartości: wiersz o istniejącym kluczu bierze wartości zmienione w pliku (tekst z przecinkiem, data), brakujący wraca; godzina zostaje.
			File.WriteAllText(plik, File.ReadAllText(plik + ".wczytano").Replace("'pierwszy'" + data, "'pierwszy, nowy'" + data.Replace("01-05", "03-05")));
			// The marked file is removed so that only the rewritten export file is present for the
			// second import.
			File.Delete(plik + ".wczytano");
			baza.PolBezW("delete from " + tabela + " where Id=2");
			gs.Zaznacz(tabela);
			int okno = 0;
			// The counter answers Yes only to the second window and No to every other, for example
			// No, Yes, then OK for the last message.
			gs.Klik("import", f => OknoGenerSQL.Nacisnij(f, ++okno == 2 ? "Yes" : "No", "OK"));
			// Row 1 takes the edited text containing a comma and the date moved from 01-05 to
			// 03-05; its time 08:30:15 stays unchanged.
			Assert.Equal("1 pierwszy, nowy 2026-03-05 08:30:15;2 drugi 2026-01-05 08:30:15", string.Join(";", baza.PolDajDT_DA("select Id, Nazwa, date_format(Data, '%Y-%m-%d %H:%i:%s') from " + tabela + " order by Id")
				.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2])));
		}

		/// <summary>Eksportuje tabelę testu do pliku, usuwa jej wiersze i wczytuje plik z powrotem (bez pytań o czyszczenie i wymianę).</summary>
		void EksportUsuniecieIImport()
		{
			string folder = Path.Combine(gs.Katalog, "eksport");
			Directory.CreateDirectory(folder);
			gs.Pole<FolderBrowserDialog>("folderDialog").SelectedPath = folder;
			gs.Zaznacz(tabela);
			gs.Klik("export", f => OknoGenerSQL.Nacisnij(f, "OK", "O.K."));
			// All rows are deleted, so every row seen afterwards must come back from the file.
			baza.PolBezW("delete from " + tabela);
			gs.Zaznacz(tabela);
			gs.Klik("import", f => OknoGenerSQL.Nacisnij(f, "No", "OK"));
		}

		[Fact]
		public void EksportIImportKolumnTinyintIDate()
		{
			// Kolumny typów tinyint i date przechodzą przez plik eksportu ze swoimi wartościami.
			baza.PolBezW("alter table " + tabela + " add Maly tinyint null, add Dzien date null");
			baza.PolBezW("update " + tabela + " set Maly = 7, Dzien = '2026-02-03'");
			EksportUsuniecieIImport();
			// Both rows are expected to come back with tinyint 7 and date 2026-02-03.
			Assert.Equal("1 pierwszy 7 2026-02-03;2 drugi 7 2026-02-03", string.Join(";", baza.PolDajDT_DA("select Id, Nazwa, Maly, date_format(Dzien, '%Y-%m-%d') from " + tabela + " order by Id")
				.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2] + " " + r[3])));
		}

		[Fact]
		public void EksportIImportTekstuZCudzyslowem()
		{
			// Cudzysłów w tekście wraca z pliku eksportu bez zmian.
			baza.PolBezW("update " + tabela + " set Nazwa = 'rura 2\" \"A\"' where Id = 1");
			EksportUsuniecieIImport();
			Assert.Equal("rura 2\" \"A\"", baza.PolDajStr("select Nazwa from " + tabela + " where Id = 1"));
		}

		[Fact]
		public void AnulowanieWyboruPlikuRaportuNiePiszeRaportu()
		{
			// Cancel w oknie wyboru pliku kończy raport: plik poprzedniego raportu zostaje, jak był.
			string plik = Path.Combine(gs.Katalog, "poprzedni.txt");
			// Each button is checked on its own: before every click the file is rewritten and set
			// as the dialog's file name, and the dialog is cancelled.
			foreach (string przycisk in new[] { "sprPola", "dajPola", "btnLista", "dajTypy" })
			{
				File.WriteAllText(plik, "poprzedni raport");
				gs.Pole<OpenFileDialog>("openFileDialog").FileName = plik;
				gs.Zaznacz(tabela);
				Exception blad = Record.Exception(() => gs.Klik(przycisk, f => OknoGenerSQL.Nacisnij(f, "Cancel")));
				Assert.True(blad == null, przycisk + ": " + blad);
				// The button name is put before both the expected and the actual text, so a
				// failure shows which button wrote the report.
				Assert.Equal(przycisk + ": poprzedni raport", przycisk + ": " + File.ReadAllText(plik));
			}
		}

		[Fact]
		public void KodZapisuTabeliOdwolujeSieDoArgumentowJejKolumn()
		{
			// Wygenerowana metoda podaje poleceniu po jednym argumencie na kolumnę (@0 Id, @1 Nazwa, @2 DataCzas):
			// klucz i każda kolumna w każdej części polecenia biorą argument swojej kolumny.
			baza.PolBezW("alter table " + tabela + " add DataCzas datetime null");
			string kod;
			using (WykonajKomendeSQL okno = new WykonajKomendeSQL(baza, tabela))
			{
				okno.Controls.Find("textBox", true).Single().Text = tabela;
				// The private handler is called through reflection with a null sender. The
				// generated code is then read from the same text box that held the table name.
				typeof(WykonajKomendeSQL).GetMethod("generuj_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(okno, new object[] { null, EventArgs.Empty });
				kod = okno.Controls.Find("textBox", true).Single().Text;
			}
			Assert.Contains("where Id=@0)", kod);
			Assert.Contains("values (@0, @1, @2)", kod);
			Assert.Contains("where Id=@0 and Nazwa=@1 and DataCzas=@2)", kod);
			// The update part sets every column from its own argument and keys on @0 again. "\n
			// " is the line break and indent inside the generated text.
			Assert.Contains("set Id=@0, Nazwa=@1, DataCzas=@2\n      where Id=@0\"", kod);
		}

		[Fact]
		public void PrzegladTabeli()
		{
			string wiersze = null;
			gs.Zaznacz(tabela);
			gs.Klik("bBrowse", f =>
			{
				C1.Win.C1FlexGrid.C1FlexGrid siatka = (C1.Win.C1FlexGrid.C1FlexGrid)OknoGenerSQL.Wszystkie(f).Single(c => c.Name == "grid");
				// Rows and columns start after the fixed header ones. Cells are joined with spaces
				// and rows with ";".
				wiersze = string.Join(";", Enumerable.Range(siatka.Rows.Fixed, siatka.Rows.Count - siatka.Rows.Fixed)
					.Select(r => string.Join(" ", Enumerable.Range(siatka.Cols.Fixed, siatka.Cols.Count - siatka.Cols.Fixed).Select(c => Convert.ToString(siatka[r, c])))));
				return false;
			});
			Assert.Equal("1 pierwszy;2 drugi", wiersze);
		}

		[Fact]
		public void NowyWierszTabeliOKluczuZDwochKolumnWpisanyKomorkamiIZapisany()
		{
			// Klucz (Id, Nr): nowy wiersz wpisany komórka po komórce z Tab nie daje komunikatu (był po każdej komórce, gdy
			// kolumna klucza była jeszcze pusta); "Zapisz zmiany" go zapisuje. Wiersz z pustym Nr opuszczony (wyjście z siatki,
			// Tab za ostatnią kolumnę) - komunikat, a pozostałe wiersze zostają (znikał ostatni).
			baza.PolBezW("alter table " + tabela + " add Nr int not null default 0, drop primary key, add primary key (Id, Nr)");
			List<string> komunikaty = new List<string>(), poWpisaniu = null, poOpuszczeniu = null;
			string[] wiersze = null, wierszePo = null;
			gs.Zaznacz(tabela);
			// Message texts raised while the block is active are collected in komunikaty, which
			// the later snapshots copy.
			using (Ekran.ZamykajKomunikaty(komunikaty))
				gs.Klik("bBrowse", f =>
				{
					// Only the Browse window is driven; every other window returns true at once.
					if (!(f is Browse)) return true;
					DataGridView dgv = Ekran.Siatka(OknoGenerSQL.Wszystkie(f).Single(c => c.Name == "grid"));
					// Pumps the message loop for about one second in 50 ms steps, so events queued
					// by the grid run before the next step.
					Action czekaj = () => { for (DateTime k = DateTime.Now.AddSeconds(1); DateTime.Now < k; System.Threading.Thread.Sleep(50)) Application.DoEvents(); };
					Action<string> wpisz = tekst =>
					{
						dgv.BeginEdit(true);
						dgv.EditingControl.Text = tekst;
						// ProcessDialogKey is protected, so Tab is sent through reflection. This
						// commits the edited cell and moves to the next one, as a key press would.
						typeof(DataGridView).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dgv, new object[] { Keys.Tab });
						czekaj();
					};
					dgv.Focus();
					// The last row is the grid's new-row line. The three inputs fill Id, Nazwa and
					// Nr in that order.
					dgv.CurrentCell = dgv.Rows[dgv.RowCount - 1].Cells[0];
					wpisz("3"); wpisz("trzeci"); wpisz("5");
					// Tab z ostatniej kolumny stawia kursor w linii nowego wiersza; klik w pierwszy wiersz - bez komunikatu.
					dgv.CurrentCell = dgv.Rows[0].Cells[0];
					czekaj();
					poWpisaniu = komunikaty.ToList();
					wiersze = Ekran.Wiersze(dgv);
					Button zapisz = (Button)OknoGenerSQL.Wszystkie(f).Single(c => c.Name == "bZapisz");
					zapisz.Focus();
					zapisz.PerformClick();
					dgv.Focus();
					dgv.CurrentCell = dgv.Rows[dgv.RowCount - 1].Cells[0];
					wpisz("4");
					// Moving focus to textWhere leaves the grid while the new row with Id 4 still
					// has an empty Nr, which should raise the first message about 'Nr'.
					OknoGenerSQL.Wszystkie(f).Single(c => c.Name == "textWhere").Focus();
					czekaj();
					dgv.Focus();
					dgv.CurrentCell = dgv.Rows[dgv.RowCount - 1].Cells[0];
					// Tabbing past the last column with empty Nazwa and Nr should raise the second
					// message. Both are counted below, while rows 1 to 3 must stay in the grid.
					wpisz("4"); wpisz(""); wpisz("");
					poOpuszczeniu = komunikaty.ToList();
					wierszePo = Ekran.Wiersze(dgv);
					return false;
				});
			Assert.Empty(poWpisaniu);
			Assert.Equal("3|trzeci|5", wiersze.Last());
			Assert.Equal("3 trzeci 5", string.Join(";", baza.PolDajDT_DA("select Id, Nazwa, Nr from " + tabela + " where Id=3").Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2])));
			Assert.Equal(2, poOpuszczeniu.Count(k => k.Contains("'Nr'")));
			Assert.Equal(new[] { "1|pierwszy|0", "2|drugi|0", "3|trzeci|5" }, wierszePo);
		}

		[Fact]
		public void DwuklikKomorkiPrzegladuNieZamykaOkna()
		{
			// Dwuklik w komórkę danych (kursor nad nią) zaczyna jej edycję, okno przeglądu zostaje.
			DialogResult poDwukliku = DialogResult.Abort;
			gs.Zaznacz(tabela);
			gs.Klik("bBrowse", f =>
			{
				OknoGenerSQL.Dwuklik((C1.Win.C1FlexGrid.C1FlexGrid)OknoGenerSQL.Wszystkie(f).Single(c => c.Name == "grid"));
				poDwukliku = f.DialogResult;
				return false;
			});
			Assert.Equal(DialogResult.None, poDwukliku);
		}

		[Fact]
		public void StrukturaTabeliDoPliku()
		{
			// Plik raportu wybiera się w oknie otwierania pliku (musi istnieć); na końcu program otwiera go
			// programem skojarzonym, czego Mono nie umie (Win32Exception) - raport jest już zapisany.
			string plik = Path.Combine(gs.Katalog, "struktura.txt");
			File.WriteAllText(plik, "");
			gs.Pole<OpenFileDialog>("openFileDialog").FileName = plik;
			gs.Zaznacz(tabela);
			Exception blad = Record.Exception(() => gs.Klik("btnStruktura", f => OknoGenerSQL.Nacisnij(f, "Yes", "Open")));
			// Only a Win32Exception is tolerated, because the report is written before the program
			// tries to open it.
			Assert.True(blad == null || blad is System.ComponentModel.Win32Exception, blad == null ? "" : blad.ToString());

			string[] raport = File.ReadAllLines(plik);
			Assert.StartsWith("definicja tabeli " + tabela.ToLower(), raport[0].ToLower());
			Assert.Contains(raport, w => w.StartsWith("   1.  Id ") && w.Contains(" int"));
			Assert.Contains(raport, w => w.StartsWith("   2.  Nazwa ") && w.Contains(" 20 ") && w.Contains("NULL"));
		}

		[Fact]
		public void StrukturaTabelZKluczemObcymKrotszymNizKluczGlowny()
		{
			// Klucz obcy _B wskazuje jedną kolumną klucz unikalny _A, której klucz główny ma dwie kolumny:
			// raport obu tabel kończy parę kolumn na końcu klucza obcego.
			baza.PolBezW("create table " + tabela + "_A (Id int not null, Nr int not null, primary key (Id, Nr), unique (Id))");
			baza.PolBezW("create table " + tabela + "_B (Id int not null primary key, IdA int null, foreign key (IdA) references " + tabela + "_A (Id))");
			string plik = Path.Combine(gs.Katalog, "struktura.txt");
			File.WriteAllText(plik, "");
			// A separate window is opened because gs was built before _A and _B existed.
			using (OknoGenerSQL okno = new OknoGenerSQL())
				foreach (string t in new[] { tabela + "_B", tabela + "_A" })
				{
					okno.Pole<OpenFileDialog>("openFileDialog").FileName = plik;
					okno.Zaznacz(t);
					Exception blad = Record.Exception(() => okno.Klik("btnStruktura", f => OknoGenerSQL.Nacisnij(f, "Yes", "Open")));
					Assert.True(blad == null || blad is System.ComponentModel.Win32Exception, blad == null ? "" : blad.ToString());
					Assert.Contains("     IdA             -> Id", File.ReadAllLines(plik));
				}
		}

		[Fact]
		public void KopiaBazyDoPliku()
		{
			string plik = Path.Combine(gs.Katalog, "kopia.bak");
			gs.Klik("btnBackup", f =>
			{
				// Windows other than FrmBackup are passed over. The backup file must then mention
				// the test's table and its text 'pierwszy'.
				if (f.Name != "FrmBackup")
					return false;
				OknoGenerSQL.Wszystkie(f).OfType<TextBox>().Single(t => t.Name == "tbxPlik").Text = plik;
				OknoGenerSQL.Nacisnij(f, "Wykonaj");
				return false;
			});
			string kopia = File.ReadAllText(plik);
			Assert.Contains(tabela, kopia, StringComparison.OrdinalIgnoreCase);
			Assert.Contains("'pierwszy'", kopia);
		}

		[Fact]
		public void OpcjeSerweraWlaczaneIWylaczane()
		{
			string[] poWlaczeniu = null, poWylaczeniu = null;
			// Reads the options grid's DataTable as "name=value" pairs, sorted, so they can be
			// compared with a fixed array.
			Func<Form, string[]> opcje = f => ((DataTable)OknoGenerSQL.Wszystkie(f).OfType<DataGridView>().Single(g => g.Name == "grid").DataSource)
				.Rows.Cast<DataRow>().Select(r => r["name"] + "=" + r["value"]).OrderBy(o => o).ToArray();
			try
			{
				gs.Klik("wlaczNetwSQL");
				Assert.Equal("1", baza.PolDajStr("select value from sys.configurations where name = 'clr enabled'"));
				gs.Klik("btnBackup", f =>
				{
					if (f.Name != "FrmBackup")
						return false;
					OknoGenerSQL.Wszystkie(f).OfType<Button>().Single(b => b.Name == "btnWlaczOpcje").PerformClick();
					poWlaczeniu = opcje(f);
					OknoGenerSQL.Wszystkie(f).OfType<Button>().Single(b => b.Name == "btnWylaczOpcje").PerformClick();
					poWylaczeniu = opcje(f);
					return false;
				});
			}
			finally { baza.PolBezW("update configurations set value = 0"); }
			Assert.Equal(new[] { "show advanced options=1", "xp_cmdshell=1" }, poWlaczeniu);
			Assert.Equal(new[] { "show advanced options=0", "xp_cmdshell=0" }, poWylaczeniu);
		}
	}
}
