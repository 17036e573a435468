// Test of GenerSQL's tab "Obca baza" (002): GenerSQL opened through its UDL file on a foreign database
// (infra_obca, the second database of the stand-in's server, 000_Infra/baza.sh) creates the table INFRALog
// there, puts triggers writing to it on every table of that database, removes them, and drops INFRALog.
// Its backup (Kopia bazy), with a time column as the Dormenex table UMOWY has and with a table's trigger, is restored
// from its file.
// The check of invoice positions against the warehouse documents (btnFAWZ, FrmFaPozWZ) reads the
// warehouse database named by the parameter EMATSQL (FAParGlob), here the foreign database with its table
// TRAN. The import of persons from DBF tables (btnDobroFiz) reads the tables PESEL and KOP of the database
// whose name it makes of GenerSQL's own (infraSQL_Belrevel -> DBF_Belrevel_KPFiz); under another name, as
// here, GenerSQL's own database. The import of contracts of mandate (btnDobroUmys) runs with GenerSQL on
// infraSQL_Belrevel and reads ZLECENIE and PESEL of DBF_Belrevel_KPUmZl (the databases of 000_Infra/baza.sh):
// persons first, contracts when pressed again. The test's tables and rows are removed at the end, the parameter put back.
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infra.Bazy;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// xUnit builds a new instance for each test method and disposes it afterwards, so every test
	/// gets its own fresh table in the foreign database, and Dispose runs even when a test fails.
	/// </summary>
	public class ObcaBazaGenerSQLTesty : IDisposable
	{
		const string Obca = "Provider=SQLOLEDB.1;Data Source=127.0.0.1,3307;Initial Catalog=infra_obca;User ID=infra;Password=infra";
		readonly DostepBd obca = FabrykaDostepu.DajDostepBd(Obca);
		/// <summary>
		/// A random five-digit suffix (10000–99999) keeps the table names of separate tests apart;
		/// Ile passes this same name as its parameter.
		/// </summary>
		readonly string tabela = "P002_O" + new Random().Next(10000, 99999);

		public ObcaBazaGenerSQLTesty()
		{
			obca.PolBezW("create table " + tabela + " (Id int not null primary key, Nazwa varchar(20) null)");
		}

		public void Dispose()
		{
			// INFRALog is dropped here too, so a test that fails between creating and removing it
			// leaves nothing behind for the next one.
			obca.PolBezW("drop table if exists " + tabela);
			obca.PolBezW("drop table if exists INFRALog");
		}

		int Ile(string sql)
		{
			return obca.PolDajInt(sql, tabela, DbType.AnsiString, tabela.Length);
		}

		[Fact]
		public void DziennikINFRALogIWyzwalaczeObcejBazy()
		{
			using (OknoGenerSQL gs = new OknoGenerSQL(Obca))
			{
				// Each list item ends in ". " followed by a table name, so a case-insensitive
				// match on that suffix shows GenerSQL read the foreign database's tables,
				// including the one the constructor made.
				Assert.Contains(gs.Lista("tabeleCheck"), w => w.EndsWith(". " + tabela, StringComparison.OrdinalIgnoreCase));
				// The log table has to exist before the triggers are generated, because the
				// triggers write into it.
				gs.Klik("obcaBazaZalozPlikINFRA");
				gs.Klik("obcaBazaGenerujTriggery");
				obca.PolBezW("insert into " + tabela + " (Id, Nazwa) values (7, 'a')");
				obca.PolBezW("update " + tabela + " set Nazwa='b' where Id=7");
				// Each statement logs one row with the table name, the key as the text '7' and its
				// action: the insert and the update give a count of 2.
				Assert.Equal(2, Ile("select count(*) from INFRALog where Tabela=@0 and Klucze='7' and Akcja in ('INSERT', 'UPDATE')"));

				gs.Klik("obcaBazaUsunTriggery");
				Assert.Equal(0, Ile("select count(*) from information_schema.triggers where trigger_schema=database() and event_object_table=@0"));
				gs.Klik("obcaBazaUsunPlikINFRA");
				Assert.Equal(0, obca.PolDajInt("select count(*) from information_schema.tables where table_schema=database() and table_name='INFRALog'"));
			}
		}

		/// <summary>Kopia bazy (FrmBackup) i Odtwórz bazę z kopii na obcej bazie, po kopii tabela testu opróżniona.</summary>
		void KopiaIOdtworzenie()
		{
			// The backup goes to a new folder in the temp directory, named after the test table;
			// the finally block deletes the folder with its contents whatever happens.
			string katalog = Path.Combine(Path.GetTempPath(), "p002_kopia" + tabela), plik = Path.Combine(katalog, "obca.bak");
			Directory.CreateDirectory(katalog);
			try
			{
				using (OknoGenerSQL gs = new OknoGenerSQL(Obca))
					gs.Klik("btnBackup", f =>
					{
						// Any window other than the backup form is closed without handling by
						// returning false; the backup form gets the file path, runs, and is then
						// closed too.
						if (f.Name != "FrmBackup")
							return false;
						OknoGenerSQL.Wszystkie(f).OfType<TextBox>().Single(t => t.Name == "tbxPlik").Text = plik;
						OknoGenerSQL.Nacisnij(f, "Wykonaj");
						return false;
					});
				// The table is emptied after the backup, so the callers' assertions can only pass
				// if the restore brought the rows back.
				obca.PolBezW("delete from " + tabela);
				using (OknoGenerSQL gs = new OknoGenerSQL(Obca))
					gs.Klik("btnRestore", f =>
					{
						// On windows other than the file dialog, OK is pressed; if that button
						// exists the callback returns true and the helper does not close the
						// window, otherwise the helper closes it.
						if (f.GetType().Name != "DialogForm")
							return OknoGenerSQL.Nacisnij(f, "OK");
						// Only controls of exactly the ComboBox type count, not subclasses; the
						// second of them is used as the dialog's file name field.
						ComboBox nazwa = OknoGenerSQL.Wszystkie(f).OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1);
						// Typing the folder and pressing Open moves the dialog into it; the bare
						// file name then picks the backup. Returning true keeps the helper from
						// closing the dialog.
						nazwa.Text = katalog;
						OknoGenerSQL.Nacisnij(f, "Open");
						nazwa.Text = "obca.bak";
						OknoGenerSQL.Nacisnij(f, "Open");
						return true;
					});
			}
			finally { Directory.Delete(katalog, true); }
		}

		[Fact]
		public void KopiaObcejBazyOdtwarzaGodzine()
		{
			// Kolumna time jak UMOWY.POCZPRACY.
			obca.PolBezW("alter table " + tabela + " add Godz time null");
			obca.PolBezW("insert into " + tabela + " (Id, Nazwa, Godz) values (1, 'kopia', '07:30')");
			// The inserted 07:30 must come back from the restore as 07:30:00 after the name.
			KopiaIOdtworzenie();
			Assert.Equal("kopia 07:30:00", obca.PolDajStr("select concat(Nazwa, ' ', Godz) from " + tabela));
		}

		[Fact]
		public void KopiaObcejBazyOdtwarzaWyzwalaczeTabeli()
		{
			// Wyzwalacz tabeli (jak dziennik zmian GenerSQL albo wyzwalacze usuwania schematu) wraca z kopią.
			obca.PolBezW("create trigger " + tabela + "_T before insert on " + tabela + " for each row set NEW.Nazwa = upper(NEW.Nazwa)");
			KopiaIOdtworzenie();
			// The lowercase name inserted after the restore comes back in capitals only if the
			// before-insert trigger was restored with the table.
			obca.PolBezW("insert into " + tabela + " (Id, Nazwa) values (2, 'po kopii')");
			Assert.Equal("PO KOPII", obca.PolDajStr("select Nazwa from " + tabela + " where Id=2"));
		}

		[Fact]
		public void UsuniecieTriggerowWPelnejBazieKonczySieWMinute()
		{
			// With no connection string the helper opens GenerSQL on the test database, so the
			// trigger removal runs over a full database.
			using (OknoGenerSQL gs = new OknoGenerSQL())
			{
				DateTime start = DateTime.Now;
				gs.Klik("obcaBazaUsunTriggery");
				Assert.True(DateTime.Now - start < TimeSpan.FromSeconds(60), (DateTime.Now - start).ToString());
			}
		}

		[Fact]
		public void PozycjeFakturZgodneZDokumentamiWZBazyMagazynowej()
		{
			DostepBd baza = Baza.Dostep();
			// The year falls between 2200 and 2899 and also serves as the invoice number, which
			// keeps the test's invoice and warehouse rows away from real data.
			int rok = 2200 + new Random().Next(700), nr = rok;
			// The previous EMATSQL value, or null when there was none, is kept so the finally
			// block can write it back.
			object byl = baza.PolDajDT_DA("select WartoscParam from FAParGlob where SyParam='EMATSQL'").Rows.Cast<DataRow>().Select(r => r[0]).FirstOrDefault();
			// Deleting before inserting leaves exactly one EMATSQL row, and it points the check at
			// the foreign database.
			baza.PolBezW("delete from FAParGlob where SyParam='EMATSQL'");
			baza.PolBezW("insert into FAParGlob (SyParam, WartoscParam) values ('EMATSQL', @0)", Obca, DbType.AnsiString, Obca.Length);
			obca.PolBezW("create table if not exists [tran] (SyZak int, SyMag int, SyDok varchar(3), NrDok bigint, SyMat varchar(20), WyrCen int, Mies int, Rok int, Ilo decimal(15,3))");
			List<string> komunikaty = new List<string>();
			try
			{
				// Each row holds document, material, invoice quantity and warehouse quantity. M1
				// matches at 5 and 5. M2 has 3 on the invoice against 2 in the warehouse, so it
				// must be reported.
				foreach (object[] p in new[] { new object[] { "WZ 00012", "M1", 5m, 5m }, new object[] { "WZ 00013", "M2", 3m, 2m } })
				{
					baza.PolBezW("insert into FAFaktPoz (RejestrFaktur, NrFaktury, KodCennika, KodPozycjiCennikowej, SyZak, SyMag, SyMat, WyrCen, Ilosc, RokSprzedazy, MiesiacSprzedazy) values ('P002', @0, 'EMAT', @1, 1, 2, @2, 0, @3, @0, 5)",
						nr, DbType.Int32, 4, p[0], DbType.AnsiString, 8, p[1], DbType.AnsiString, 2, p[2], DbType.Decimal, 5);
					// The document number is parsed from the text after its first three
					// characters, so "WZ 00013" gives 13, the number the expected message shows.
					obca.PolBezW("insert into [tran] (SyZak, SyMag, SyDok, NrDok, SyMat, WyrCen, Mies, Rok, Ilo) values (1, 2, 'WZ', @0, @1, 0, 5, @2, @3)",
						int.Parse(((string)p[0]).Substring(3)), DbType.Int64, 8, p[1], DbType.AnsiString, 2, rok, DbType.Int32, 4, p[3], DbType.Decimal, 5);
				}
				using (OknoGenerSQL gs = new OknoGenerSQL())
					gs.Klik("btnFAWZ", f =>
					{
						// Message boxes are recorded from their private text field and then
						// closed; any other window is treated as the check form.
						if (f.GetType().Name == "MessageBoxForm")
						{
							komunikaty.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
							return false;
						}
						// Month 5 and the random year match the rows inserted above, so only the
						// test's positions are checked.
						OknoGenerSQL.Wszystkie(f).Single(c => c.Name == "tbxMies").Text = "5";
						OknoGenerSQL.Wszystkie(f).Single(c => c.Name == "tbxRok").Text = rok.ToString();
						OknoGenerSQL.Nacisnij(f, "Wykonaj sprawdzenie");
						return false;
					});
			}
			finally
			{
				// Cleanup runs before the assertions, so a failing assertion cannot leave the
				// parameter pointing at the foreign database.
				baza.PolBezW("delete from FAFaktPoz where RejestrFaktur='P002' and NrFaktury=@0", nr, DbType.Int32, 4);
				baza.PolBezW("delete from FAParGlob where SyParam='EMATSQL'");
				if (byl != null)
					baza.PolBezW("insert into FAParGlob (SyParam, WartoscParam) values ('EMATSQL', @0)", byl, DbType.AnsiString, byl.ToString().Length + 1);
				obca.PolBezW("drop table if exists [tran]");
			}
			// Exactly two messages are expected: the mismatch for document 13 and material M2,
			// then the closing message. The matching M1 row adds none.
			Assert.Equal(2, komunikaty.Count);
			Assert.StartsWith("Błędna ilość dla Zak=1 Mag=2 Dok=WZ 13 SyMat=M2 0 ilość TRAN=2", komunikaty[0]);
			Assert.Equal("Funkcja zakończona", komunikaty[1]);
		}

		[Fact]
		public void PobranieZDBFOsobyIJejUmowy()
		{
			DostepBd baza = Baza.Dostep();
			int los = new Random().Next(10000, 99999);
			// The six-character date prefix and the five random digits make an 11-character PESEL,
			// for example 850101 and 12345 give 85010112345. The place name is unique, so its
			// dictionary rows can be found at cleanup.
			string pesel = "850101" + los, miejsce = "P002D" + los;
			// The source tables are created in the test database itself, the one GenerSQL is
			// opened on below.
			baza.PolBezW("create table PESEL (PESEL varchar(11), NAZWISKO varchar(40), IMIE1 varchar(20), IMIE2 varchar(20), DATAUR varchar(10), MAMA varchar(20), TATA varchar(20), MCEUR varchar(30), "
				+ "WOJ varchar(30), POWIAT varchar(30), GMINA varchar(30), MIEJSCE varchar(30), POCZTA varchar(30), KOD varchar(6), ULICA varchar(30), NUMER varchar(10), MIESZ varchar(10), NIP varchar(13), NRURZAD varchar(10), NREW varchar(10))");
			baza.PolBezW("create table KOP (PESEL varchar(11), DataZa datetime, DataZw datetime, Dzial varchar(20), Etat varchar(6), KODKCH varchar(3), KODUB varchar(6), ZASADNICZA varchar(12), FUNKCYJNY varchar(12), PREMIA varchar(12))");
			List<string> komunikaty = new List<string>();
			try
			{
				baza.PolBezW("insert into PESEL values (@0, 'TESTOWY', 'JAN', '', '1985-01-01', 'ANNA', 'PIOTR', 'OPOLE', 'OPOLE', 'opolski', 'opole', @1, @1, '45-001', 'DŁUGA', '1', '2', '', '', '7')",
					pesel, DbType.AnsiString, 11, miejsce, DbType.AnsiString, miejsce.Length);
				// DataZw is null, so the employment has no end date.
				baza.PolBezW("insert into KOP values (@0, '2019-01-01', null, 'K1', '001001', '08', '011000', '4000', '', '')", pesel, DbType.AnsiString, 11);
				using (OknoGenerSQL gs = new OknoGenerSQL())
					gs.Klik("btnDobroFiz", f =>
					{
						// Every window is read as a message box. On any other form GetField yields
						// null, the call throws, and the helper rethrows that error after the
						// click.
						komunikaty.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
						return false;
					});
				// FirstOrDefault gives 0 when the person was not imported, and the recorded
				// messages then become the failure text.
				int nrEwid = baza.PolDajDT_DA("select NrEwid from XKOP where SySlow='XKP' and PESEL=@0", pesel, DbType.AnsiString, 11).Rows.Cast<DataRow>().Select(r => (int)r[0]).FirstOrDefault();
				Assert.True(nrEwid > 0, string.Join(Environment.NewLine, komunikaty));
				// The contract of type 1 gets number 0000000001 and starts on the KOP row's
				// DataZa.
				Assert.Equal("0000000001 2019-01-01", baza.PolDajStr("select concat(NrUmowy, ' ', date(DataUmowyOd)) from KPKUPiC where NrEwid=@0 and TypUmowy='1'", nrEwid, DbType.Int32, 4));
				// umowa bez daty zwolnienia: bez wpisu zakończenia, ale z ubezpieczeniem i składnikiem płacy
				Assert.Equal("08 S110 4000.00", baza.PolDajStr("select concat(z.KodNFZ, ' ', p.KodSkladn, ' ', p.Wartosc) from KPKUPiCUZUS z join KPKUPlace p on p.NrEwid=z.NrEwid where z.NrEwid=@0", nrEwid, DbType.Int32, 4));
				Assert.Equal("Pobranie wykonane", komunikaty.Last());
			}
			finally
			{
				// Imported rows are found by PESEL through XKOP and removed by record number from
				// each table the import fills.
				foreach (DataRow r in baza.PolDajDT_DA("select NrEwid from XKOP where SySlow='XKP' and PESEL=@0", pesel, DbType.AnsiString, 11).Rows)
					foreach (string t in new[] { "XKOP", "KPKOP", "KPKUPiC", "KPKHP", "KPKUPiCUZUS", "KPKUPlace" })
						baza.PolBezW("delete from " + t + " where NrEwid=@0", r[0], DbType.Int32, 4);
				// City dictionary rows are matched by the unique place name or by a key containing
				// the random number. The pattern is 7 characters long, within the declared 12.
				baza.PolBezW("delete from XSlMiast where NMiasta=@0 or NazwaKlucz like @1", miejsce, DbType.AnsiString, miejsce.Length, "%" + los + "%", DbType.AnsiString, 12);
				baza.PolBezW("drop table if exists PESEL");
				baza.PolBezW("drop table if exists KOP");
			}
		}

		[Fact]
		public void PobranieZDBFUmowZlecenia()
		{
			// Bazy klienta, na których przycisk działa (000_Infra/baza.sh): GenerSQL na infraSQL_Belrevel, tabele DBF w DBF_Belrevel_KPUmZl.
			const string Belrevel = "Provider=SQLOLEDB.1;Data Source=127.0.0.1,3307;Initial Catalog=infraSQL_Belrevel;User ID=infra;Password=infra";
			// The DBF database's connection differs from GenerSQL's only in its catalog name.
			DostepBd baza = FabrykaDostepu.DajDostepBd(Belrevel), dbf = FabrykaDostepu.DajDostepBd(Belrevel.Replace("infraSQL_Belrevel", "DBF_Belrevel_KPUmZl"));
			int los = new Random().Next(10000, 99999);
			string pesel = "860202" + los, miejsce = "P002U" + los;
			List<string> komunikaty = new List<string>();
			try
			{
				// The rows are inserted by position into the DBF database's existing tables, and
				// the finally block removes them again.
				dbf.PolBezW("insert into PESEL values (@0, 'ZLECENIOBIORCA', 'EWA', '', '1986-02-02', 'OPOLE', 'opolski', 'opole', @1, @1, '45-002', 'KRÓTKA', '3', '', '', '', '')",
					pesel, DbType.AnsiString, 11, miejsce, DbType.AnsiString, miejsce.Length);
				// Of these amounts, 1000 should come back as Przychod, and 144 and 800 set the tax
				// rate checked below.
				dbf.PolBezW("insert into ZLECENIE values (2019, @0, 'Z', '2019-03-01', '2019-03-31', '2019-03-31', 'Sprzątanie', '', '', '041100', 1000, 200, 800, 144, 0, 0, 0, 0, 0)",
					pesel, DbType.AnsiString, 11);
				// The button is clicked twice: the first run imports the person, the second the
				// contract.
				using (OknoGenerSQL gs = new OknoGenerSQL(Belrevel))
					for (int i = 0; i < 2; i++)
						gs.Klik("btnDobroUmys", f =>
						{
							komunikaty.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
							return false;
						});
				// The request to run again must appear among the messages, and the last message
				// reports one person in total, found in XKOP.
				Assert.Contains("Uruchom jeszcze raz aż będzie ok", komunikaty);
				Assert.Equal("Ogółem=1 w XKOP=1", komunikaty.Last());
				Assert.Equal("2019Z00001 2 01 2019-03-01 1000.00", baza.PolDajStr("select concat(u.NrUmowy, ' ', u.TypUmowy, ' ', u.KodUmowy, ' ', date(u.DataUmowyOd), ' ', p.Przychod) "
					+ "from XKOP o join KPKUPiC u on u.NrEwid=o.NrEwid join KPPodatki p on p.NrEwid=o.NrEwid where o.SySlow='XKP' and o.PESEL=@0", pesel, DbType.AnsiString, 11));
				// stopa podatku w procentach: 144 z dochodu 800
				Assert.Equal("18.00", baza.PolDajStr("select cast(p.StopaPodatku as char) from XKOP o join KPPodatki p on p.NrEwid=o.NrEwid where o.SySlow='XKP' and o.PESEL=@0",
					pesel, DbType.AnsiString, 11));
			}
			finally
			{
				// This cleanup also covers the contract data and tax rows that this import fills.
				foreach (DataRow r in baza.PolDajDT_DA("select NrEwid from XKOP where SySlow='XKP' and PESEL=@0", pesel, DbType.AnsiString, 11).Rows)
					foreach (string t in new[] { "XKOP", "KPKOP", "KPKUPiC", "KPKUPiCDaneUmowy", "KPKHP", "KPKUPiCUZUS", "KPPodatki" })
						baza.PolBezW("delete from " + t + " where NrEwid=@0", r[0], DbType.Int32, 4);
				baza.PolBezW("delete from XSlMiast where NMiasta=@0 or NazwaKlucz like @1", miejsce, DbType.AnsiString, miejsce.Length, "%" + los + "%", DbType.AnsiString, 12);
				dbf.PolBezW("delete from ZLECENIE where PESEL=@0", pesel, DbType.AnsiString, 11);
				dbf.PolBezW("delete from PESEL where PESEL=@0", pesel, DbType.AnsiString, 11);
			}
		}
	}
}
