// Test of GenerSQL's Magic import (button importMagic on the tab shown with the argument INFRA, window
// ImportMagic): the window lists the TXT files of a folder, reads them by the layout EXStruktury.XML
// beside the program and its FK save writes the accounting registers (GenREJESTR -> FKRejestry in period
// 1). The test makes its own folder with REJESTR.txt (two registers with random symbols), the layout
// file and a company period (number 700-799, dates in the 22nd century), and removes them at the end;
// it gives the import operator in OperPobrania, picks the period in FrmXOkresy and answers Yes. The KP
// save (zapiszSQL_KP) writes the pay systems of SLSYSTPL.txt to KPSlSysPl.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.GenerSQL;
using Infra.NFK;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	public class ImportMagicTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly Random los = new Random();
		readonly string rej1, rej2, kodSys, folder, struktura;
		readonly int okresO;
		readonly DateTime start = DateTime.Now.AddSeconds(-1);
		readonly bool bylaStruktura;

		public ImportMagicTesty()
		{
			rej1 = "Q" + los.Next(100, 999);
			rej2 = "W" + los.Next(100, 999);
			kodSys = "Z" + los.Next(10, 99);
			okresO = 700 + los.Next(100);
			folder = Path.Combine(Path.GetTempPath(), "magic" + los.Next(1000000));
			Directory.CreateDirectory(folder);
			// Layout of REJESTR: field 1 symbol (5 characters), 2 name (20), 3 journal kind (1), 4 posting A
			// (T/N), 48 VAT register (T/N), 52 currency (3); the others 1 character, fields split by one character.
			DataTable s = new DataTable("Struktury");
			s.Columns.Add("Lp", typeof(int)); s.Columns.Add("Nazwa"); s.Columns.Add("NrPola", typeof(int));
			s.Columns.Add("NazwaPola"); s.Columns.Add("DlugoscMagic", typeof(int)); s.Columns.Add("TypSql");
			for (int i = 1; i <= 52; i++)
				s.Rows.Add(i, "REJESTR", i, "POLE" + i, i == 1 ? 5 : i == 2 ? 20 : i == 52 ? 3 : 1, i == 4 || i == 48 ? "Boolean" : "String");
			// SLSYSTPL: 1 code (3), 2 name (35), 3 rules (7).
			for (int i = 1; i <= 3; i++)
				s.Rows.Add(52 + i, "SLSYSTPL", i, "POLE" + i, i == 1 ? 3 : i == 2 ? 35 : 7, "String");
			struktura = Path.Combine(Application.StartupPath, "EXStruktury.XML");
			bylaStruktura = File.Exists(struktura);
			if (bylaStruktura)
				File.Copy(struktura, struktura + ".kopia", true);
			s.WriteXml(struktura, XmlWriteMode.WriteSchema);

			XOkresy.SetBaza(baza);
			baza.PolBezW("delete from XOkresy where OkresO=@0", okresO, DbType.Int32, 4);
			int rok = 2100 + okresO - 700;
			new XOkresy(okresO, new DateTime(rok, 1, 1), new DateTime(rok, 12, 31), "Test importu Magic", "TESTER", DateTime.Now, "TESTER", DateTime.Now).Dodaj();
			baza.PolBezW("delete from XSlowOperator where SySlow='NFK' AND Tabela='POBRANIE'");
		}

		static string Linia(string symbol, string nazwa, string dziennik)
		{
			List<string> pola = new List<string>();
			for (int i = 1; i <= 52; i++)
				pola.Add(i == 1 ? symbol.PadRight(5) : i == 2 ? nazwa.PadRight(20) : i == 3 ? dziennik : i == 4 ? "T" : i == 48 ? "N" : i == 52 ? "   " : " ");
			return string.Join(";", pola);
		}

		public void Dispose()
		{
			baza.PolBezW("delete from FKRejestry where OkresO=1 AND SyRejestru in (@0, @1)", rej1, DbType.AnsiString, rej1.Length, rej2, DbType.AnsiString, rej2.Length);
			baza.PolBezW("delete from KPSlSysPl where SySlow='XSW' AND Kod=@0", kodSys, DbType.AnsiString, kodSys.Length);
			baza.PolBezW("delete from FKZrodloDanych where Oper='TESTMAGIC'");
			baza.PolBezW("delete from XSlowOperator where Operator='TESTMAGIC'");
			baza.PolBezW("delete from XOkresy where OkresO=@0", okresO, DbType.Int32, 4);
			if (bylaStruktura)
				File.Copy(struktura + ".kopia", struktura, true);
			File.Delete(bylaStruktura ? struktura + ".kopia" : struktura);
			Directory.Delete(folder, true);
			foreach (string log in Directory.GetFiles(Directory.GetCurrentDirectory(), "IMPORT_*.LOG").Where(p => File.GetLastWriteTime(p) >= start))
				File.Delete(log);
		}

		static Control K(Form f, string nazwa) { return f.Controls.Find(nazwa, true).Single(); }

		/// <summary>Otwiera import przyciskiem okna GenerSQL, wczytuje pliki folderu i zapisuje je przyciskiem zapisu.</summary>
		void Importuj(string zapisz)
		{
			int krok = 0;
			using (OknoGenerSQL gs = new OknoGenerSQL())
				gs.Klik("importMagic", f =>
				{
					if (f is OperPobrania) { K(f, "txtOperator").Text = "TESTMAGIC"; ((Button)K(f, "btnOK")).PerformClick(); return true; }
					if (f is FrmXOkresy) { K(f, "txtOkres").Text = okresO.ToString(); ((Button)K(f, "btnOk")).PerformClick(); return true; }
					if (!(f is ImportMagic)) return OknoGenerSQL.Nacisnij(f, "Yes", "OK");
					// The import's steps wait for its lists and its background save, so they go by a timer.
					DataGridView wykaz = (DataGridView)K(f, "dataGridViewWykaz");
					Timer zegar = new Timer { Interval = 200 };
					zegar.Tick += delegate
					{
						DataTable t = wykaz.DataSource as DataTable;
						switch (krok)
						{
							case 0: K(f, "folderPlikow").Text = folder; ((Button)K(f, "wykazPlikow")).PerformClick(); krok = 1; break;
							case 1: if (t == null) return; krok = 2; ((Button)K(f, "wczytaj")).PerformClick(); krok = 3; break;
							case 3: if (t.Select("Wczytana = true").Length == 0) return; krok = 4; ((Button)K(f, zapisz)).PerformClick(); krok = 5; break;
							case 5: if (K(f, "progressBar").Visible) return; zegar.Stop(); zegar.Dispose(); krok = 6; f.Close(); break;
						}
					};
					zegar.Start();
					return true;
				});
			Assert.Equal(6, krok);
		}

		[Fact]
		public void PrzyciskImportuWczytujeRejestryIZapisujeJeDoFK()
		{
			File.WriteAllLines(Path.Combine(folder, "REJESTR.txt"), new[] { Linia(rej1, "Sprzedaz testowa", "S"), Linia(rej2, "Bank testowy", "B") });
			Importuj("zapiszSQL_FK");

			FKRejestry.SetBaza(baza);
			FKRejestry sprzedaz = FKRejestry.DajObiekt(1, rej1);
			FKRejestry bank = FKRejestry.DajObiekt(1, rej2);
			// Journal S: sales VAT register (SK), its own VAT register; journal B: bank register (BA), always
			// posted in mode B.
			Assert.Equal("Sprzedaz testowa", sprzedaz.nzRejestru);
			Assert.Equal("SK", sprzedaz.rdRejestru);
			Assert.Equal(rej1, sprzedaz.syRejestruVat);
			Assert.Equal('A', sprzedaz.jakKsDokument);
			Assert.Equal("BA", bank.rdRejestru);
			Assert.Equal('B', bank.jakKsDokument);
			Assert.Equal("TESTMAGIC", bank.oper);
		}

		[Fact]
		public void ZapisKPDopisujeSystemyPlac()
		{
			File.WriteAllLines(Path.Combine(folder, "SLSYSTPL.txt"), new[] { kodSys + ";" + "System testowy".PadRight(35) + ";" + "ABC".PadRight(7) });
			Importuj("zapiszSQL_KP");

			DataTable t = baza.PolDajDT_DA("select NazwaSkr, KodZasad, RodzajStawki from KPSlSysPl where SySlow='XSW' AND Kod=@0", kodSys, DbType.AnsiString, kodSys.Length);
			Assert.Equal("System testowy|SABC|M", string.Join("|", t.Rows[0].ItemArray.Select(v => v.ToString().Trim())));
		}
	}
}
