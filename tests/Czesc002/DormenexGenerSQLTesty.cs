// Test of the Dormenex import (002): GenerSQL's Magic import window (button importMagic), its button
// "Pobranie DORMENEX" opens FrmDormenexPobierz; its "Wczytaj" reads the 11 tables of the foreign HR system
// through SqlClient from the server named by INFRA_DORMENEX, here the TDS stand-in stubs/SerwerTds over the
// second database infra_obca (tables in 000_Infra/sql/080_obca_veritum.sql), and its save writes the persons
// listed in e:\danefirm\dormenex\newnumeryosoby.txt (under Mono: e:/danefirm/dormenex/ in the current folder)
// into our database. The test types one person with a contract and its change (random number), reads back
// the person and the contract, and removes its rows, the list file and the setting at the end.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.GenerSQL;
using Infra.GenerSQL.Indywidualne_pobrania;
using Stubs.SerwerTds;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	public class DormenexGenerSQLTesty : IDisposable
	{
		const string Obca = "Provider=SQLOLEDB.1;Data Source=127.0.0.1,3307;Initial Catalog=infra_obca;User ID=infra;Password=infra";
		static readonly string[] Zrodlowe = { "OSOBY", "UMOWY", "UMOWYZMIANY" };
		static readonly string[] Nasze = { "XKOP", "KPKOP", "XKOPDokId", "KPKUPiC", "KPKUPiCUZUS", "KPKHP" };
		readonly DostepBd baza = Baza.Dostep();
		readonly DostepBd obca = FabrykaDostepu.DajDostepBd(Obca);
		readonly SerwerTds serwer = new SerwerTds("Server=127.0.0.1;Port=3307;Database=infra_obca;User ID=infra;Password=infra");
		readonly int nr = 8600000 + new Random().Next(100000);
		readonly string folder = Path.Combine(Directory.GetCurrentDirectory(), "e:", "danefirm", "dormenex");
		readonly bool bylFolder;
		// Okno importu Magic czyta EXStruktury.XML z folderu programu (tu: hosta testów): test daje mu plik dostarczany obok GenerSQL.exe.
		readonly string struktura = Path.Combine(Application.StartupPath, "EXStruktury.XML");
		readonly bool bylaStruktura;

		public DormenexGenerSQLTesty()
		{
			Environment.SetEnvironmentVariable("INFRA_DORMENEX", "127.0.0.1," + serwer.Port);
			bylFolder = Directory.Exists(folder);
			bylaStruktura = File.Exists(struktura);
			if (bylaStruktura)
				File.Copy(struktura, struktura + ".dormenex", true);
			File.Copy(Path.Combine(Path.GetDirectoryName(new Uri(typeof(GenerSQLMain).Assembly.CodeBase).LocalPath), "EXStruktury.XML"), struktura, true);
			Directory.CreateDirectory(folder);
			File.WriteAllLines(Path.Combine(folder, "newnumeryosoby.txt"), new[] { nr.ToString() });
			string os = nr.ToString();
			obca.PolBezW("insert into OSOBY (OSOBA, NAZWISKO, IMIE1, NAZWISKOIMIONA, PESEL, PLEC, OBYWATELSTWO, RODZAJSWIADZUS, WPROWADZIL, DATAWPROW)"
				+ " values (@0, 'Dormenex', 'Anna', 'Dormenex Anna', '90010112345', 'K', 'POLSKIE', 'N', 'TEST', '2018-01-01')", os, DbType.AnsiString, os.Length);
			obca.PolBezW("insert into UMOWY (OSOBA, UMOWA, RODZAJUMOWY, UMOWAPOCZ, UMOWAKON, POCZPRACY, FORMAZATRUDN, TYTULUBEZP)"
				+ " values (@0, 'PRA1', 'PRA', '2018-01-01', '2018-12-31', '08:00', '01', '0110')", os, DbType.AnsiString, os.Length);
			obca.PolBezW("insert into UMOWYZMIANY (OSOBA, UMOWA, DATAZMIANY, SYSTEMWYN, WYMZATR, LISTAPLAC) values (@0, 'PRA1', '2018-01-01', 'R', 0.5, 'L01')",
				os, DbType.AnsiString, os.Length);
		}

		public void Dispose()
		{
			foreach (string t in Zrodlowe)
				obca.PolBezW("delete from " + t + " where OSOBA=@0", nr.ToString(), DbType.AnsiString, nr.ToString().Length);
			foreach (string t in Nasze)
				baza.PolBezW("delete from " + t + " where NrEwid=@0", nr, DbType.Int32, 4);
			serwer.Dispose();
			Environment.SetEnvironmentVariable("INFRA_DORMENEX", null);
			File.Delete(struktura);
			if (bylaStruktura)
				File.Move(struktura + ".dormenex", struktura);
			File.Delete(Path.Combine(folder, "newnumeryosoby.txt"));
			if (!bylFolder)
				Directory.Delete(Path.Combine(Directory.GetCurrentDirectory(), "e:"), true);
		}

		[Fact]
		public void PobranieDormenexZapisujeOsobeIUmowe()
		{
			bool wczytane = false;
			using (OknoGenerSQL gs = new OknoGenerSQL())
				gs.Klik("importMagic", f =>
				{
					if (f is ImportMagic) { ((Button)f.Controls.Find("button1", true).Single()).PerformClick(); return false; }
					if (!(f is FrmDormenexPobierz)) return OknoGenerSQL.Nacisnij(f, "OK", "Yes");
					((Button)f.Controls.Find("button1", true).Single()).PerformClick();
					DataGridView siatka = (DataGridView)f.Controls.Find("dataGridView1", true).Single();
					wczytane = ((DataSet)siatka.DataSource).Tables["OSOBY"].Select("OSOBA='" + nr + "'").Length == 1;
					((Button)f.Controls.Find("button2", true).Single()).PerformClick();
					return true;
				});

			Assert.True(wczytane);
			DataTable os = baza.PolDajDT_DA("select Nazwisko, Imie1, NazwaSkr, PESEL, Plec from XKOP where SySlow='XKP' AND NrEwid=@0", nr, DbType.Int32, 4);
			Assert.Equal("Dormenex|Anna|Dormenex Anna|90010112345|K", string.Join("|", os.Rows[0].ItemArray.Select(v => v.ToString().Trim())));
			DataTable um = baza.PolDajDT_DA("select TypUmowy, NrUmowy, KodUmowy, PodstDodat, StatusZatrudn, DataUmowyOd from KPKUPiC where NrEwid=@0", nr, DbType.Int32, 4);
			Assert.Equal("1|1|01|P|P|2018-01-01", string.Join("|", um.Rows[0].ItemArray.Select(v => v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd") : v.ToString().Trim())));
			// The contract's change gives its history entry: half-time (decimal WYMZATR), calendar 3 for work from 8:00
			// (time POCZPRACY).
			Assert.Equal(1, baza.PolDajInt("select count(*) from KPKHP where NrEwid=@0 AND TypZmiany='U' AND SysWynagr='R1' AND MiejsceWypl='01' AND Etat='001/002' AND Kalendarz=3",
				nr, DbType.Int32, 4));
		}
	}
}
