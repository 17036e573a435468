// Tests of GenerSQL's tools (002), each through its button on the main window: the change of analytic
// account numbers (btnFKUtilAnal, FrmFKUtilAnal); new fixed assets from an Excel workbook (btnNowaZExcela,
// FrmAmorPobierzExcel: its description inside the window; twice, the second run skips them); the restore
// of a backup file (btnRestore; the file holds only the test's own table and a view of it, as the backup
// writes a view); the install data of the DaneInstalacyjne folder beside the program (dane, wszyskieOkresy:
// the data shipped with it, and the test's own); the change-log printouts (drukujLog, drukujLogPracowniczy:
// LogRaport); the document
// templates saved to files and read back (btnZapiszBackup, btnWczytajBackup); the drop of the checked
// tables (btnUsunTabele; only the test's own table is checked) and their export to Excel (btnDoXLS,
// ExportDoXLS: its fields right of their labels), the table having a change log (listed "name - Log"); and the text-file lists: checked
// tables (btnLista), column types of the database
// (dajTypy), structure of checked views (tab "widoki", btnStrukturaWidokow), definitions of checked
// procedures (tab "procedury": the list as SQL Server gives it, all ticked by btnUstaw, btnDefProc), tables
// holding the columns chosen in WczytajKolumny (button2),
// columns of the database and columns of one name defined differently (dajPola, sprPola), columns of size 30
// (button6, file in c:\temp); the browse of a checked view (button5); the ticks of the table lists
// (btnUstaw, button1, ustawEI, wyczyscEI, zmienEI), the function test (button3) and the exit (btnExit);
// contractors' towns taken from SlAnalSPO (button7, report in c:\temp).
// The test's rows, tables, files and folder are removed at the end.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using OfficeOpenXml;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Every test gets a fresh instance (xUnit creates one per test and disposes it afterwards), so
	/// the names below are rebuilt each time. Because they all hang on the shared suffix, a test
	/// can drop or delete its own objects without touching real data. Setup and checks go straight
	/// to the database through baza, and the window under test is driven through OknoGenerSQL.
	/// </summary>
	public class NarzedziaGenerSQLTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		/// <summary>
		/// Static, so it is drawn once per process and every test in the run shares the same
		/// five-digit suffix. For example, los = 12345 gives tabela "P002_T12345" and dowod
		/// "P002/12345".
		/// </summary>
		static readonly int los = new Random().Next(10000, 99999);
		readonly string tabela = "P002_T" + los, dowod = "P002/" + los;
		/// <summary>
		/// Always falls in 800..899, because los % 100 is 0..99; los = 12345 gives period 845. It
		/// is a short because it is bound as Int16 with size 2.
		/// </summary>
		readonly short okresO = (short)(800 + los % 100);
		/// <summary>
		/// Scratch folder for backup files, workbooks and text lists. It is created in the
		/// constructor and deleted recursively in Dispose.
		/// </summary>
		readonly string katalog = Path.Combine(Path.GetTempPath(), "p002_" + los);
		/// <summary>
		/// Install-data folder beside the running program. The tests add their own xml file there,
		/// which is why Dispose must clean it up.
		/// </summary>
		readonly string daneInst = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DaneInstalacyjne");

		public NarzedziaGenerSQLTesty()
		{
			Directory.CreateDirectory(katalog);
		}

		/// <summary>
		/// Runs after every test whether it passed or not, so every statement here is written to
		/// succeed when its object never existed: row deletes simply match nothing, and drops use
		/// "if exists".
		/// </summary>
		public void Dispose()
		{
			baza.PolBezW("delete from FKDekrety where DowodNr=@0", dowod, DbType.AnsiString, dowod.Length);
			baza.PolBezW("delete from FKRDekretyRozliczenia where DowodNr=@0", dowod, DbType.AnsiString, dowod.Length);
			baza.PolBezW("delete from Wzorce where Kategoria=@0", tabela, DbType.AnsiString, tabela.Length);
			// The view, procedure and log table go before the base table, so the view's source
			// table still exists when the view is dropped.
			baza.PolBezW("drop view if exists " + tabela + "_V");
			baza.PolBezW("drop procedure if exists " + tabela + "_P");
			baza.PolBezW("drop table if exists " + tabela + "_LOG");
			baza.PolBezW("drop table if exists " + tabela);
			// Recursive, so files left by a test (backups, workbooks, lists) go with the folder.
			Directory.Delete(katalog, true);
			// Only the test's own xml is deleted, so the install data shipped with the program
			// stays.
			string plik = Path.Combine(daneInst, tabela + ".xml");
			if (File.Exists(plik))
				File.Delete(plik);
			// The folder is removed only when nothing else is left in it, i.e. when this test
			// created it and nothing was shipped there.
			if (Directory.Exists(daneInst) && !Directory.EnumerateFileSystemEntries(daneInst).Any())
				Directory.Delete(daneInst);
		}

		/// <summary>
		/// Fills a field by control name. Single throws if no control, or more than one, carries
		/// that name, so a renamed field fails loudly instead of being skipped.
		/// </summary>
		static void Wpisz(Form f, string pole, string tekst)
		{
			OknoGenerSQL.Wszystkie(f).Single(c => c.Name == pole).Text = tekst;
		}

		/// <summary>
		/// Inserts one posting of document dowod in period okresO, year 2026, month mies, with
		/// posting number nr, debit account 201-01 and credit account 202-01.
		/// </summary>
		void Dekret(int mies, int nr)
		{
			baza.PolBezW("insert into FKDekrety (OkresO, Rok, Mies, DowodNr, NrPozycjiKs, NrDekretu, KontoWN, KontoMA) values (@0, 2026, @1, @2, 1, @3, '201-01', '202-01')",
				okresO, DbType.Int16, 2, mies, DbType.Int32, 4, dowod, DbType.AnsiString, dowod.Length, nr, DbType.Int32, 4);
		}

		[Fact]
		public void ZmianaAnalitykPrzepisujeKontaWOkresieIMiesiacach()
		{
			// Month 3 lies inside the 1..4 range set below and month 5 lies outside it, so only
			// the first posting should change.
			Dekret(3, 1);
			Dekret(5, 2);
			// Settlement row tied to posting 1 in month 3. Its last-used account 201-01 is
			// expected to follow the change as well.
			baza.PolBezW("insert into FKRDekretyRozliczenia (OkresO, Rok, Mies, DowodNr, NrPozycjiKs, NrDekretu, ZStrony, NrPozycjiRozr, OstatnieKonto) values (@0, 2026, 3, @1, 1, 1, 'WN', 1, '201-01')",
				okresO, DbType.Int16, 2, dowod, DbType.AnsiString, dowod.Length);

			using (OknoGenerSQL gs = new OknoGenerSQL())
				gs.Klik("btnFKUtilAnal", f =>
				{
					// Every other window that appears (messages) is closed with OK. Only the tool
					// form gets its fields filled.
					if (f.Name != "FrmFKUtilAnal")
						return OknoGenerSQL.Nacisnij(f, "OK");
					Wpisz(f, "tbxOkresO", okresO.ToString());
					Wpisz(f, "tbxMcOd", "1");
					Wpisz(f, "tbxMcDo", "4");
					// Synthetic account "201-" plus old analytic "01" selects 201-01; the new
					// analytic "05" turns it into 201-05. The credit side 202-01 has another
					// synthetic, so it stays.
					Wpisz(f, "tbxSynt", "201-");
					Wpisz(f, "tbxAnalOld", "01");
					Wpisz(f, "tbxAnalNew", "05");
					OknoGenerSQL.Nacisnij(f, "Wykonaj zmianę");
					return false;
				});

			DataTable dekrety = baza.PolDajDT_DA("select Mies, KontoWN, KontoMA from FKDekrety where DowodNr=@0 order by Mies", dowod, DbType.AnsiString, dowod.Length);
			// Traced: month 3 becomes 201-05 / 202-01, while month 5 (outside 1..4) keeps 201-01 /
			// 202-01.
			Assert.Equal("3 201-05 202-01;5 201-01 202-01", string.Join(";", dekrety.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2])));
			Assert.Equal("201-05", baza.PolDajStr("select OstatnieKonto from FKRDekretyRozliczenia where DowodNr=@0", dowod, DbType.AnsiString, dowod.Length));
		}

		[Fact]
		public void OdtworzenieWykonujePoleceniaPlikuKopii()
		{
			// The backup holds a leading comment line, a drop, a create, one insert and a view
			// written with double-quoted names, which is the form the backup writes views in.
			File.WriteAllLines(Path.Combine(katalog, "kopia.bak"), new[] {
				"-- Kopia testowa",
				"drop table if exists " + tabela + ";",
				"create table " + tabela + " (Id int not null primary key, Nazwa varchar(20) null);",
				"insert into " + tabela + " (Id, Nazwa) values (7, 'odtworzony');",
				"CREATE VIEW \"" + tabela + "_V\" AS select \"Nazwa\" AS \"Nazwa\" from \"" + tabela + "\";" });

			using (OknoGenerSQL gs = new OknoGenerSQL())
				gs.Klik("btnRestore", f =>
				{
					// The file picker is matched by its type name. Any other window is answered
					// with OK.
					if (f.GetType().Name != "DialogForm")
						return OknoGenerSQL.Nacisnij(f, "OK");
					// Okno wyboru pliku (Mono): najpierw katalog, potem nazwa pliku w nim.
					ComboBox nazwa = OknoGenerSQL.Wszystkie(f).OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1);
					nazwa.Text = katalog;
					OknoGenerSQL.Nacisnij(f, "Open");
					nazwa.Text = "kopia.bak";
					OknoGenerSQL.Nacisnij(f, "Open");
					return true;
				});

			// Reading through the view proves both that the table with its row was restored and
			// that the quoted view statement ran.
			Assert.Equal("odtworzony", baza.PolDajStr("select Nazwa from " + tabela + "_V"));
		}

		/// <summary>
		/// Writes an install-data file for the test table. Each row's values must follow the
		/// table's column order, and DataRowCollection.Add throws if there are more values than
		/// columns.
		/// </summary>
		void PlikDanychInstalacyjnych(params object[][] wiersze)
		{
			// "where 1=0" returns no rows, only the column schema, so the rows added below take
			// the database's column types.
			DataTable t = baza.PolDajDT_DA("select * from " + tabela + " where 1=0");
			// The DataTable is named after the database table so its xml elements carry that
			// table's name.
			t.TableName = tabela;
			foreach (object[] w in wiersze)
				t.Rows.Add(w);
			DataSet ds = new DataSet("DaneInstalacyjne");
			ds.Tables.Add(t);
			Directory.CreateDirectory(daneInst);
			ds.WriteXml(Path.Combine(daneInst, tabela + ".xml"));
		}

		[Fact]
		public void DaneInstalacyjneDopisujaTylkoBrakujaceWiersze()
		{
			// Row A already exists with a changed name, while the file brings A "pierwsza" and B
			// "druga". Only B is missing.
			baza.PolBezW("create table " + tabela + " (Kod varchar(10) not null primary key, Nazwa varchar(30) null)");
			baza.PolBezW("insert into " + tabela + " (Kod, Nazwa) values ('A', 'zmieniona')");
			PlikDanychInstalacyjnych(new object[] { "A", "pierwsza" }, new object[] { "B", "druga" });

			using (OknoGenerSQL gs = new OknoGenerSQL())
				gs.Klik("dane", f => OknoGenerSQL.Nacisnij(f, "OK"));

			DataTable t = baza.PolDajDT_DA("select Kod, Nazwa from " + tabela + " order by Kod");
			// The expected result is that A keeps "zmieniona" and B is added: existing keys are
			// not overwritten.
			Assert.Equal("A zmieniona;B druga", string.Join(";", t.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1])));
		}

		[Fact]
		public void DaneInstalacyjneWszystkichOkresowTrafiajaDoKazdegoOkresu()
		{
			// OkresO is part of the key, so the file's single row (period 1) can exist once per
			// period.
			baza.PolBezW("create table " + tabela + " (OkresO int not null, Kod varchar(10) not null, primary key (OkresO, Kod))");
			PlikDanychInstalacyjnych(new object[] { 1, "X" });

			using (OknoGenerSQL gs = new OknoGenerSQL())
				gs.Klik("wszyskieOkresy", f => OknoGenerSQL.Nacisnij(f, "OK"));

			string okresy = string.Join(";", baza.PolDajDT_DA("select OkresO from XOkresy order by OkresO").Rows.Cast<DataRow>().Select(r => r[0]));
			string wiersze = string.Join(";", baza.PolDajDT_DA("select OkresO from " + tabela + " where Kod='X' order by OkresO").Rows.Cast<DataRow>().Select(r => r[0]));
			// Without this guard, an empty XOkresy would make both lists "" and the test would
			// pass without checking anything.
			Assert.NotEqual("", okresy);
			// The test row Kod 'X' must now exist in exactly the periods listed in XOkresy, in the
			// same order.
			Assert.Equal(okresy, wiersze);
		}

		[Fact]
		public void DaneInstalacyjneProgramuRazWKazdymOkresie()
		{
			// Dane dostarczane z programem (001_DaneInstallWS/DaneInstalacyjne, obok GenerSQL.exe); ponownie nic nie dopisują.
			Func<string> parametr = () => string.Join(";", baza.PolDajDT_DA("select OkresO, TekstParam from KPParGlob where SyParam='GFNUMERUC' order by OkresO")
				.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]));
			// Builds the expected tail with ";<period> 0" for each period other than 0. For
			// example, periods 0, 3 and 5 give ";3 0;5 0", so the full expectation becomes "0 0;3
			// 0;5 0".
			string okresy = string.Join("", baza.PolDajDT_DA("select OkresO from XOkresy where OkresO<>0 order by OkresO").Rows.Cast<DataRow>().Select(r => ";" + r[0] + " 0"));
			// Clearing the parameter first makes the counts below start from no rows. The finally
			// block clears it again.
			baza.PolBezW("delete from KPParGlob where SyParam='GFNUMERUC'");
			try
			{
				using (OknoGenerSQL gs = new OknoGenerSQL())
				{
					// Clicked twice: the second run must add nothing, so period 0 must hold
					// exactly one row.
					gs.Klik("dane");
					gs.Klik("dane");
					Assert.Equal("0 0", parametr());
					// Run twice as well. After this every other period has the parameter once too,
					// and period 0 still has it once.
					gs.Klik("wszyskieOkresy");
					gs.Klik("wszyskieOkresy");
					Assert.Equal("0 0" + okresy, parametr());
				}
			}
			finally { baza.PolBezW("delete from KPParGlob where SyParam='GFNUMERUC'"); }
		}

		[Fact]
		public void NoweSrodkiZArkuszaExcelRazWMiesiacu()
		{
			string plik = Path.Combine(katalog, "srodki.xlsx"), inw = "P002I" + los;
			// A year from 2300 to 2399 tied to the suffix, so the query below only sees this run's
			// rows.
			int rok = 2300 + los % 100;
			// Header names for row 1. Each row in srodki has the same 27 values in this order,
			// since cell (w, k) is taken from srodki[w][k].
			string[] kolumny = { "KRST", "NrInw", "Nazwa", "NrFabr", "DzEkspl", "DzPrzych", "MetodaBil", "MetodaPod", "MiesProd", "RokProd", "OdpisBil", "OdpisPod", "StopaBil",
				"StopaPod", "SyDost", "SyGoWy", "SyGrWNP", "SyRodzDz", "SyRoMaj", "SyStan", "SyZak", "AmBilBORR", "AmPodBORR", "UmBORR", "WPBORR", "WspSkupNskup", "Konto" };
			object[][] srodki = {
				new object[] { 491, inw + "A", "Komputer biurowy", "F-1", new DateTime(2026, 3, 1), new DateTime(2026, 2, 20), "L", "L", 1, 2026, 0, 0, 30, 30, 7, "G1", "", "R1", "M1", 1, 1, 150.5, 150.5, 0, 3000, 100, "501-01" },
				new object[] { 0, inw + "B", "Program księgowy", "", new DateTime(2026, 4, 1), new DateTime(2026, 4, 1), "L", "L", 4, 2026, 0, 0, 50, 50, 7, "G2", "WNP1", "R2", "M2", 1, 1, 0, 0, 0, 1200, 100, "502-02" } };
			using (ExcelPackage xls = new ExcelPackage(new FileInfo(plik)))
			{
				// The sheet carries the name of the target table.
				ExcelWorksheet arkusz = xls.Workbook.Worksheets.Add("AMNKaSTra");
				for (int k = 0; k < kolumny.Length; k++)
				{
					arkusz.Cells[1, k + 1].Value = kolumny[k];
					for (int w = 0; w < srodki.Length; w++)
						arkusz.Cells[w + 2, k + 1].Value = srodki[w][k];
				}
				// E and F are DzEkspl and DzPrzych, columns 5 and 6. E2:F3 covers both data rows,
				// so the dates are stored with a date format.
				arkusz.Cells["E2:F3"].Style.Numberformat.Format = "yyyy-mm-dd";
				xls.Save();
			}
			string wzor = inw + "%";
			try
			{
				using (OknoGenerSQL gs = new OknoGenerSQL())
					for (int i = 0; i < 2; i++)
						gs.Klik("btnNowaZExcela", f =>
						{
							if (f.Name != "FrmAmorPobierzExcel")
								return OknoGenerSQL.Nacisnij(f, "OK");
							// The description label must pass Ekran.WOknie. Otherwise the test
							// fails with the message given.
							Assert.True(Ekran.WOknie(OknoGenerSQL.Wszystkie(f).Single(c => c.Name == "label2")), "opis poza oknem");
							Wpisz(f, "tbxPlikNazwa", plik);
							Wpisz(f, "tbxMies", "12");
							Wpisz(f, "tbxRok", rok.ToString());
							OknoGenerSQL.Nacisnij(f, "Wykonaj");
							return true;
						});
				// Ordered by NrInw descending, so B comes before A. A's empty SyGrWNP leaves two
				// spaces, and WPBrutto shows the sheet's WPBORR (1200, 3000) with two decimals.
				Assert.Equal("0 " + inw + "B Program księgowy 20260401 WNP1 1200.00;491 " + inw + "A Komputer biurowy 20260301  3000.00",
					string.Join(";", baza.PolDajDT_DA("select KRST, NrInw, Nazwa, DzEkspl, SyGrWNP, cast(WPBrutto as char) from AMNKaSTra where Rok=@0 and Miesiac=12 and NrInw like @1 order by NrInw desc",
						rok, DbType.Int32, 4, wzor, DbType.AnsiString, wzor.Length).Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray))));
				// Each asset gets two account rows, month 12 of rok and month 1 of the next year,
				// both with the sheet's Konto. For example, rok 2345 gives "2345 12 502-02;2346 1
				// 502-02;2345 12 501-01;2346 1 501-01".
				Assert.Equal(string.Format("{0} 12 502-02;{1} 1 502-02;{0} 12 501-01;{1} 1 501-01", rok, rok + 1),
					string.Join(";", baza.PolDajDT_DA("select Rok, Mies, MPKSKUP from AMDefKont where NrInw like @0 order by NrInw desc, Rok",
						wzor, DbType.AnsiString, wzor.Length).Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray))));
			}
			finally
			{
				// Cleanup runs in finally, matched on the inventory prefix, so rows from a failed
				// run go too.
				baza.PolBezW("delete from AMNKaSTra where NrInw like @0", wzor, DbType.AnsiString, wzor.Length);
				baza.PolBezW("delete from AMDefKont where NrInw like @0", wzor, DbType.AnsiString, wzor.Length);
			}
		}

		[Fact]
		public void LogZmianPokazujeKluczZmienionegoWiersza()
		{
			baza.PolBezW("create table " + tabela + " (Id int not null primary key, Nazwa varchar(20) null)");
			baza.PolBezW("insert into " + tabela + " (Id, Nazwa) values (7, 'przed')");
			DataTable raport = null;
			using (OknoGenerSQL gs = new OknoGenerSQL())
			{
				gs.Zaznacz(tabela);
				// Run on the checked table before the delete. The report below depends on it,
				// since the delete must appear there as a logged change.
				gs.Klik("generuj");
				baza.PolBezW("delete from " + tabela + " where Id=7");
				gs.Klik("drukujLog", f =>
				{
					// Only the report form is read. Other windows get false back.
					if (f.Name == "LogRaport")
						raport = ((Infra.GenerSQL.LogRaport)f).Raport;
					return false;
				});
			}

			// Names are compared ignoring case, because the report may spell the table
			// differently. Single fails if the table appears in none or in several rows.
			DataRow w = raport.Rows.Cast<DataRow>().Single(r => string.Equals((string)r["Tabela"], tabela, StringComparison.OrdinalIgnoreCase));
			Assert.Equal("DELETE", w["Akcja"]);
			// The key is reported as text: "7", the primary key of the deleted row.
			Assert.Equal("7", w["Klucz"]);
		}

		[Fact]
		public void LogPracownikowPokazujeZmianyWierszyPracownika()
		{
			// The key column is NrEwid, the column this employee log reports separately.
			baza.PolBezW("create table " + tabela + " (NrEwid int not null primary key, Nazwa varchar(20) null)");
			baza.PolBezW("insert into " + tabela + " (NrEwid, Nazwa) values (901, 'przed')");
			DataTable raport = null;
			using (OknoGenerSQL gs = new OknoGenerSQL())
			{
				gs.Zaznacz(tabela);
				gs.Klik("generuj");
				baza.PolBezW("update " + tabela + " set Nazwa='po' where NrEwid=901");
				gs.Klik("drukujLogPracowniczy", f =>
				{
					if (f.Name == "LogRaport")
						raport = ((Infra.GenerSQL.LogRaport)f).Raport;
					return false;
				});
			}

			DataRow w = raport.Rows.Cast<DataRow>().Single(r => string.Equals((string)r["Tabela"], tabela, StringComparison.OrdinalIgnoreCase));
			Assert.Equal("UPDATE", w["Akcja"]);
			// NrEwid comes back as the integer 901, and Dane holds the row's old value "przed" in
			// name=value; form.
			Assert.Equal(901, w["NrEwid"]);
			Assert.Contains("Nazwa=przed;", (string)w["Dane"]);
		}

		[Fact]
		public void WzorceZapisaneDoPlikowWracajaZPlikow()
		{
			// Template row in the test's own category with a three-byte document. Dispose deletes
			// it by Kategoria.
			baza.PolBezW("insert into Wzorce (Kategoria, Typ, Symbol, Dokument) values (@0, 'UMOWA', 'U1', @1)",
				tabela, DbType.AnsiString, tabela.Length, new byte[] { 1, 2, 3 }, DbType.Binary, 3);
			// Expected name of the saved file: category, type and symbol joined by "_-_", with a
			// .doc extension.
			string plik = Path.Combine(katalog, tabela + "_-_UMOWA_-_U1.doc");
			using (OknoGenerSQL gs = new OknoGenerSQL())
			{
				// The folder is preset on the dialog object, so answering the dialog with OK uses
				// the scratch folder.
				gs.Pole<FolderBrowserDialog>("folderDialog").SelectedPath = katalog;
				gs.Klik("btnZapiszBackup", f => OknoGenerSQL.Nacisnij(f, "OK"));
				Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(plik));

				// The file is overwritten with other bytes before loading, so the final check
				// proves the database took the file's content.
				File.WriteAllBytes(plik, new byte[] { 9, 8 });
				gs.Klik("btnWczytajBackup", f => OknoGenerSQL.Nacisnij(f, "OK"));
			}
			Assert.Equal(new byte[] { 9, 8 }, (byte[])baza.PolDajDT_DA("select Dokument from Wzorce where Kategoria=@0", tabela, DbType.AnsiString, tabela.Length).Rows[0][0]);
		}

		[Fact]
		public void UsuniecieZaznaczonejTabeli()
		{
			baza.PolBezW("create table " + tabela + " (Id int not null primary key)");
			// The _LOG table makes the test table appear as a single entry ending "name - Log"
			// rather than as two entries.
			baza.PolBezW("create table " + tabela + "_LOG (Id int null)");
			using (OknoGenerSQL gs = new OknoGenerSQL())
			{
				gs.Zaznacz(tabela);
				Assert.EndsWith(tabela + " - Log", gs.Pole<CheckedListBox>("tabeleCheck").CheckedItems.Cast<object>().Single().ToString(), StringComparison.OrdinalIgnoreCase);
				Assert.Empty(gs.Pole<CheckedListBox>("tabeleTechniczne").CheckedItems.Cast<object>());
				// The delete asks for confirmation, which is answered Yes.
				gs.Klik("btnUsunTabele", f => OknoGenerSQL.Nacisnij(f, "Yes"));
				// List entries end with ". name". After the delete no entry may end with the test
				// table's name.
				Assert.DoesNotContain(gs.Lista("tabeleCheck"), w => w.EndsWith(". " + tabela, StringComparison.OrdinalIgnoreCase));
			}
			// Checked in the database itself: no table of that name may remain in the current
			// schema.
			Assert.Equal(0, baza.PolDajInt("select count(*) from information_schema.tables where table_schema=database() and table_name=@0",
				tabela, DbType.AnsiString, tabela.Length));
		}

		[Fact]
		public void EksportZaznaczonejTabeliDoSkoroszytu()
		{
			baza.PolBezW("create table " + tabela + " (Id int not null primary key, Nazwa varchar(20) null)");
			baza.PolBezW("insert into " + tabela + " (Id, Nazwa) values (1, 'pierwszy')");
			baza.PolBezW("create table " + tabela + "_LOG (Id int null)");
			using (OknoGenerSQL gs = new OknoGenerSQL())
			{
				gs.Zaznacz(tabela);
				gs.Klik("btnDoXLS", f =>
				{
					if (f.Name != "ExportDoXLS")
						return OknoGenerSQL.Nacisnij(f, "OK");
					Wpisz(f, "tbxFolderPlikow", katalog);
					// The one-by-one option is chosen. The test then expects exactly one workbook
					// in the folder, and Single throws otherwise.
					OknoGenerSQL.Wszystkie(f).OfType<RadioButton>().Single(r => r.Name == "rbnPojedynczo").Checked = true;
					OknoGenerSQL.Nacisnij(f, "Wykonaj");
					return true;
				});
			}
			string plik = Directory.GetFiles(katalog, "*.xlsx").Single();
			using (ExcelPackage p = new ExcelPackage(new FileInfo(plik)))
			{
				ExcelWorksheet ws = p.Workbook.Worksheets.Single();
				// Column 2 holds Nazwa, the table's second column, with its header in row 1 and
				// the first row's value in row 2.
				Assert.Equal("Nazwa", ws.Cells[1, 2].Text);
				Assert.Equal("pierwszy", ws.Cells[2, 2].Text);
			}
		}

		[Fact]
		public void EksportDoXLSPokazujeEtykietyObokPol()
		{
			baza.PolBezW("create table " + tabela + " (Id int not null primary key)");
			List<string> zachodzace = new List<string>();
			using (OknoGenerSQL gs = new OknoGenerSQL())
			{
				gs.Zaznacz(tabela);
				gs.Klik("btnDoXLS", f =>
				{
					if (f.Name != "ExportDoXLS")
						return OknoGenerSQL.Nacisnij(f, "OK");
					OknoGenerSQL.Wszystkie(f).OfType<RadioButton>().Single(r => r.Name == "rbnGrupowo").Checked = true;
					// Lets the form handle the option change and lay itself out before the control
					// bounds are read.
					Application.DoEvents();
					foreach (string[] p in new[] { new[] { "label2", "tbxFolderPlikow" }, new[] { "lblNazwa", "tbxNazwa" }, new[] { "label4", "tbxMaxRow" } })
					{
						Control etykieta = OknoGenerSQL.Wszystkie(f).Single(c => c.Name == p[0]), pole = OknoGenerSQL.Wszystkie(f).Single(c => c.Name == p[1]);
						// A label overlaps when its right edge passes the left edge of its field.
						// Every overlapping label is collected so the assertion lists them all at
						// once.
						if (etykieta.Right > pole.Left)
							zachodzace.Add(p[0]);
					}
					return false;
				});
			}
			Assert.Empty(zachodzace);
		}

		/// <summary>Naciska przycisk listy do pliku tekstowego; Mono nie otwiera pliku programem skojarzonym (Win32Exception).</summary>
		string[] Wykaz(OknoGenerSQL gs, string przycisk)
		{
			// Every list goes to the same file. Each call replaces it, and the result is read back
			// at the end.
			string plik = Path.Combine(katalog, "wykaz.txt");
			// The dialog object gets the file name in advance, and answering it with Open accepts
			// that name.
			gs.Pole<OpenFileDialog>("openFileDialog").FileName = plik;
			Exception blad = Record.Exception(() => gs.Klik(przycisk, f => OknoGenerSQL.Nacisnij(f, "Open")));
			// Any error other than the one named in the summary fails the test, with the full
			// exception as the message.
			Assert.True(blad == null || blad is System.ComponentModel.Win32Exception, blad == null ? "" : blad.ToString());
			// Trailing spaces are trimmed, so assertions can use EndsWith and Equals on padded
			// lines.
			return File.ReadAllLines(plik).Select(w => w.TrimEnd()).ToArray();
		}

		[Fact]
		public void ListaZaznaczonychTabel()
		{
			baza.PolBezW("create table " + tabela + " (Id int not null primary key)");
			using (OknoGenerSQL gs = new OknoGenerSQL())
			{
				gs.Zaznacz(tabela);
				// Cuts the first five characters of the list entry and trims the rest to get the
				// table's name. The file must show it numbered 1, because only this table is
				// checked.
				Assert.Contains("    1 " + gs.Lista("tabeleCheck").Single(w => w.EndsWith(". " + tabela, StringComparison.OrdinalIgnoreCase)).Substring(5).Trim(),
					Wykaz(gs, "btnLista"));
			}
		}

		[Fact]
		public void ListaTypowKolumnCalejBazyPoLiscieTabel()
		{
			baza.PolBezW("create table " + tabela + " (Id int not null primary key)");
			using (OknoGenerSQL gs = new OknoGenerSQL())
			{
				gs.Zaznacz(tabela);
				// The table list is produced first, and the types list of the whole database is
				// checked after it.
				Wykaz(gs, "btnLista");
				string[] wykaz = Wykaz(gs, "dajTypy");
				Assert.StartsWith("Lista typów używanych w całej bazie", wykaz[0]);
				// At least one line must start with the count 1 in the padded layout, and one must
				// end with the type varchar, the type of the test's column.
				Assert.Contains(wykaz, w => w.StartsWith("        1    "));
				Assert.Contains(wykaz, w => w.EndsWith(" varchar"));
			}
		}

		/// <summary>Przechodzi na zakładkę i zaznacza na liście tylko pozycję o podanej nazwie.</summary>
		static void ZaznaczNaZakladce(OknoGenerSQL gs, string zakladka, string nazwa)
		{
			// Switching tabs reloads tabeleCheck with that tab's objects. DoEvents lets the switch
			// finish before the list is searched.
			TabControl tc = gs.Pole<TabControl>("tabControl");
			tc.SelectedTab = tc.TabPages.Cast<TabPage>().Single(t => t.Name == zakladka);
			Application.DoEvents();
			CheckedListBox lista = gs.Pole<CheckedListBox>("tabeleCheck");
			// Names are compared trimmed and ignoring case. FindIndex returns -1 when the name is
			// missing, and SetItemChecked then throws, failing the test.
			lista.SetItemChecked(gs.Lista("tabeleCheck").FindIndex(w => w.Trim().Equals(nazwa, StringComparison.OrdinalIgnoreCase)), true);
		}

		[Fact]
		public void StrukturaZaznaczonegoWidoku()
		{
			baza.PolBezW("create view " + tabela + "_V as (select 1 as Jeden, 'x' as Znak)");
			using (OknoGenerSQL gs = new OknoGenerSQL())
			{
				ZaznaczNaZakladce(gs, "widoki", tabela + "_V");
				string[] wykaz = Wykaz(gs, "btnStrukturaWidokow");
				// Compared in lower case, since the output may spell the view name differently.
				Assert.StartsWith("definicja tabeli " + tabela.ToLower() + "_v", wykaz[0].ToLower());
				Assert.Contains(wykaz, w => w.StartsWith("   1.  Jeden "));
				Assert.Contains(wykaz, w => w.StartsWith("   2.  Znak "));
			}
		}

		[Fact]
		public void DefinicjeProcedurZaznaczonychBezDt()
		{
			// Lista jak na SQL Server: procedury bazy (także schematu programu), bez funkcji zastępujących wbudowane.
			baza.PolBezW("create procedure " + tabela + "_P() (select 42 as Odpowiedz)");
			using (OknoGenerSQL gs = new OknoGenerSQL())
			{
				ZaznaczNaZakladce(gs, "procedury", tabela + "_P");
				// GetDate must not be listed among the procedures.
				Assert.DoesNotContain(gs.Lista("tabeleCheck"), w => w.Equals("GetDate", StringComparison.OrdinalIgnoreCase));
				gs.Klik("btnUstaw");
				// btnUstaw must tick every entry on the procedures tab.
				Assert.Equal(gs.Lista("tabeleCheck").Count, gs.Pole<CheckedListBox>("tabeleCheck").CheckedItems.Count);
				string[] wykaz = Wykaz(gs, "btnDefProc");
				Assert.Contains(wykaz, w => w.Contains("select 42 as Odpowiedz"));
				// The definitions of all ticked procedures must include this test's body and the
				// procedure XKOPBankPriorytetNumer.
				Assert.Contains(wykaz, w => w.Contains(" PROCEDURE ") && w.Contains("XKOPBankPriorytetNumer"));
			}
		}

		[Fact]
		public void TabeleZWybranaKolumna()
		{
			string kolumna = "P002K" + los;
			baza.PolBezW("create table " + tabela + " (Id int not null primary key, " + kolumna + " varchar(12) null)");
			string[] wykaz;
			using (OknoGenerSQL gs = new OknoGenerSQL())
			{
				string plik = Path.Combine(katalog, "wykaz.txt");
				gs.Pole<OpenFileDialog>("openFileDialog").FileName = plik;
				Exception blad = Record.Exception(() => gs.Klik("button2", f =>
				{
					// Other windows here are the file dialog, answered with Open to accept the
					// preset name.
					if (f.Name != "WczytajKolumny")
						return OknoGenerSQL.Nacisnij(f, "Open");
					CheckedListBox kolumny = OknoGenerSQL.Wszystkie(f).OfType<CheckedListBox>().Single();
					// The column is picked by name ignoring case. If it is missing, FindIndex
					// gives -1 and SetItemChecked throws.
					kolumny.SetItemChecked(kolumny.Items.Cast<object>().ToList().FindIndex(k => k.ToString().Equals(kolumna, StringComparison.OrdinalIgnoreCase)), true);
					OknoGenerSQL.Nacisnij(f, "OK");
					return true;
				}));
				Assert.True(blad == null || blad is System.ComponentModel.Win32Exception, blad == null ? "" : blad.ToString());
				wykaz = File.ReadAllLines(plik).Select(w => w.TrimEnd()).ToArray();
			}
			int i = Array.FindIndex(wykaz, w => w.Equals(kolumna, StringComparison.OrdinalIgnoreCase));
			// Index 0 is excluded, so the column's line must follow at least one line above it.
			Assert.True(i > 0, string.Join(Environment.NewLine, wykaz));
			// The line after the column name must name the test table, indented five spaces,
			// together with its type.
			Assert.StartsWith("     " + tabela.ToLower() + " ", wykaz[i + 1].ToLower());
			Assert.Contains("varchar", wykaz[i + 1]);
		}

		[Fact]
		public void PrzegladZaznaczonegoWidoku()
		{
			baza.PolBezW("create view " + tabela + "_V as (select 7 as Jeden, 'x' as Znak)");
			string wiersze = null;
			using (OknoGenerSQL gs = new OknoGenerSQL())
			{
				ZaznaczNaZakladce(gs, "widoki", tabela + "_V");
				gs.Klik("button5", f =>
				{
					C1.Win.C1FlexGrid.C1FlexGrid siatka = (C1.Win.C1FlexGrid.C1FlexGrid)OknoGenerSQL.Wszystkie(f).Single(c => c.Name == "grid");
					// Reads the first non-fixed row across all non-fixed columns. The view gives 7
					// and 'x', so the result is "7 x".
					wiersze = string.Join(" ", Enumerable.Range(siatka.Cols.Fixed, siatka.Cols.Count - siatka.Cols.Fixed).Select(c => Convert.ToString(siatka[siatka.Rows.Fixed, c])));
					return false;
				});
			}
			Assert.Equal("7 x", wiersze);
		}

		[Fact]
		public void PolaBazyIRozneDefinicjeJednejKolumny()
		{
			string kolumna = "P002K" + los;
			baza.PolBezW("create table " + tabela + " (Id int not null primary key, " + kolumna + " varchar(12) null)");
			// A second table has the same column name but type int instead of varchar(12), which
			// makes it a column of one name defined differently.
			baza.PolBezW("create table " + tabela + "_P (Id int not null primary key, " + kolumna + " int null)");
			try
			{
				using (OknoGenerSQL gs = new OknoGenerSQL())
				{
					Assert.Contains(Wykaz(gs, "dajPola"), w => w.Contains(".  " + kolumna + " "));
					gs.Zaznacz(tabela);
					gs.Klik("generuj");
					string[] historia = Wykaz(gs, "sprPola");
					// Looks for the line that names the test table and the column followed by a
					// colon.
					int i = Array.FindIndex(historia, w => w.StartsWith(tabela + " ", StringComparison.OrdinalIgnoreCase) && w.Contains(kolumna + ":"));
					Assert.True(i >= 0, string.Join(Environment.NewLine, historia));
					// The line after it must name the other table, the _P one with the differing
					// definition.
					Assert.StartsWith((tabela + "_P ").ToLower(), historia[i + 1].ToLower());
				}
			}
			finally { baza.PolBezW("drop table if exists " + tabela + "_P"); }
		}

		[Fact]
		public void KolumnyORozmiarze30DoPliku()
		{
			baza.PolBezW("create table " + tabela + " (Id int not null primary key, Konto30 varchar(30) null)");
			// Folder c:\temp, który przycisk zakłada jako istniejący (pod Mono: c:/temp w katalogu bieżącym).
			bool byl = Directory.Exists("c:");
			Directory.CreateDirectory("c:/temp");
			try
			{
				using (OknoGenerSQL gs = new OknoGenerSQL())
					gs.Klik("button6");
				// Expected line: the table name padded to 30 characters, then " - Konto30".
				Assert.Contains(File.ReadAllLines("c:/temp/Pliki30Na50.txt"), w => w.Equals(tabela.PadRight(30) + " - Konto30", StringComparison.OrdinalIgnoreCase));
			}
			finally
			{
				if (!byl) Directory.Delete("c:", true);
			}
		}

		[Fact]
		public void ZaznaczeniaListTabelIKoniec()
		{
			baza.PolBezW("create table " + tabela + " (Id int not null primary key)");
			// The dt_ table tells the two selection buttons apart.
			baza.PolBezW("create table dt_" + tabela + " (Id int not null primary key)");
			try
			{
				using (OknoGenerSQL gs = new OknoGenerSQL())
				{
					CheckedListBox lista = gs.Pole<CheckedListBox>("tabeleCheck"), techniczne = gs.Pole<CheckedListBox>("tabeleTechniczne");
					// Finds an entry by its name after the first five characters and reads its
					// tick.
					Func<string, bool> zazn = t => lista.GetItemChecked(gs.Lista("tabeleCheck").FindIndex(w => w.Substring(5).Equals(t, StringComparison.OrdinalIgnoreCase)));
					gs.Klik("btnUstaw");
					// btnUstaw must tick the test table but leave the dt_ table unticked.
					Assert.True(zazn(tabela) && !zazn("dt_" + tabela));
					gs.Klik("button1");
					// button1 does the opposite.
					Assert.True(!zazn(tabela) && zazn("dt_" + tabela));
					gs.Klik("ustawEI");
					// Counted over both lists: ustawEI ticks all, wyczyscEI clears all, and
					// zmienEI, starting from none, ticks all again.
					Assert.Equal(lista.Items.Count + techniczne.Items.Count, lista.CheckedItems.Count + techniczne.CheckedItems.Count);
					gs.Klik("wyczyscEI");
					Assert.Equal(0, lista.CheckedItems.Count + techniczne.CheckedItems.Count);
					gs.Klik("zmienEI");
					Assert.Equal(lista.Items.Count + techniczne.Items.Count, lista.CheckedItems.Count + techniczne.CheckedItems.Count);
					// The function test only has to run without throwing.
					gs.Klik("button3");
					gs.Klik("btnExit");
					// After exit the main window is either disposed or hidden.
					Assert.True(gs.Okno.IsDisposed || !gs.Okno.Visible);
				}
			}
			finally { baza.PolBezW("drop table if exists dt_" + tabela); }
		}

		[Fact]
		public void KontrahentDostajeMiejscowoscIPocztezSlAnalSPO()
		{
			string kth = "P" + los, miasto = "P002M" + los, poczta = "P002P" + los;
			baza.PolBezW("insert into XSlKth (SySlow, SyKth) values ('KD', @0)", kth, DbType.AnsiString, kth.Length);
			// The contractor's address row gives a town and a separate post town, both unique to
			// the run.
			baza.PolBezW("insert into SlAnalSPO (RdAnalityk, Anal, Miasto, Poczta, KodPocztowy) values ('D', @0, @1, @2, '00-950')",
				kth, DbType.AnsiString, kth.Length, miasto, DbType.AnsiString, miasto.Length, poczta, DbType.AnsiString, poczta.Length);
			bool byl = Directory.Exists("c:");
			Directory.CreateDirectory("c:/temp");
			try
			{
				using (OknoGenerSQL gs = new OknoGenerSQL())
					gs.Klik("button7", f => OknoGenerSQL.Nacisnij(f, "OK"));
				// Both names must now exist in XSlMiast, and the contractor must point to their
				// numbers: town first, then post town.
				Assert.Equal(baza.PolDajInt("select NrMiasta from XSlMiast where NMiasta=@0", miasto, DbType.AnsiString, miasto.Length) + " " +
					baza.PolDajInt("select NrMiasta from XSlMiast where NMiasta=@0", poczta, DbType.AnsiString, poczta.Length),
					baza.PolDajStr("select concat(IdMiejscowosc, ' ', IdPocztaMiejsc) from XSlKth where SySlow='KD' and SyKth=@0", kth, DbType.AnsiString, kth.Length));
				// The report line for the contractor starts with " KD <code>|" and names the town.
				Assert.Contains(File.ReadAllLines("c:/temp/RaportSPO.txt"), w => w.StartsWith(" KD " + kth + "|") && w.Contains(miasto));
			}
			finally
			{
				if (!byl) Directory.Delete("c:", true);
				baza.PolBezW("delete from SlAnalSPO where Anal=@0", kth, DbType.AnsiString, kth.Length);
				baza.PolBezW("delete from XSlKth where SySlow='KD' and SyKth=@0", kth, DbType.AnsiString, kth.Length);
				// Removes the town rows that button7 added for the two names.
				baza.PolBezW("delete from XSlMiast where NMiasta in (@0, @1)", miasto, DbType.AnsiString, miasto.Length, poczta, DbType.AnsiString, poczta.Length);
			}
		}

		[Fact]
		public void LogPracownikowPokazujePodpisaneKolumny()
		{
			baza.PolBezW("create table " + tabela + " (NrEwid int not null primary key, Nazwa varchar(20) null)");
			baza.PolBezW("insert into " + tabela + " (NrEwid, Nazwa) values (901, 'przed')");
			string[] naglowki = null;
			using (OknoGenerSQL gs = new OknoGenerSQL())
			{
				gs.Zaznacz(tabela);
				gs.Klik("generuj");
				baza.PolBezW("update " + tabela + " set Nazwa='po' where NrEwid=901");
				gs.Klik("drukujLogPracowniczy", f =>
				{
					if (f.Name == "LogRaport")
						naglowki = Ekran.Naglowki(f.Controls.Find("siatka", true).Single());
					return false;
				});
			}

			// Seven headers are expected in this order, with NrEwid shown as "Nr ewid.".
			Assert.Equal(new[] { "Tabela", "Akcja", "Operator", "Data zmiany", "Nr ewid.", "Klucz", "Dane" }, naglowki);
		}
	}
}
