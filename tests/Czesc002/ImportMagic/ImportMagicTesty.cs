// Test of GenerSQL's Magic import (button importMagic on the tab shown with the argument INFRA, window
// ImportMagic): the window lists the TXT files of a folder, reads them by the layout EXStruktury.XML
// beside the program and its FK save writes the accounting registers (GenREJESTR -> FKRejestry in period
// 1). The test makes its own folder with REJESTR.txt (two registers with random symbols), the layout
// file and a company period (number 700-799, dates in the 22nd century), and removes them at the end;
// it gives the import operator in OperPobrania, picks the period in FrmXOkresy and answers Yes. The KP
// save (zapiszSQL_KP) writes the pay systems of SLSYSTPL.txt to KPSlSysPl, the holidays of SWIETA.txt to XSwieta and the pay
// components of SLSKPL.txt with their rounding from SKPLZ.txt to XSlSkPl. The VAT read (btnVAT) lists and
// reads the folder at once; the absences check (btnAga) writes to BrakiZAS.XML the sickness absences of
// ABSENCJE that have no absence or benefit row; the VAT save (btnVAT2) first builds the analytics
// conversion from WYKANAL in the WykAnal window (a double click in its grid edits, only OK accepts it) and keeps it
// as KONWRDANALSYSLOW.XML (it is enabled once a DEKVAT file with rows has been read), then writes the purchase
// registers RVATTZ* with their headers as accounting documents (FKDokNag, FKDokVat, FKDokPoz) in the chosen period.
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
		readonly string rej1, rej2, kodSys, folder, struktura, anal, kodSkl;
		readonly int okresO, nrEwid;
		readonly DateTime start = DateTime.Now.AddSeconds(-1);
		readonly bool bylaStruktura;

		public ImportMagicTesty()
		{
			rej1 = "Q" + los.Next(100, 999);
			rej2 = "W" + los.Next(100, 999);
			kodSys = "Z" + los.Next(10, 99);
			okresO = 700 + los.Next(100);
			nrEwid = los.Next(800000, 899999);
			anal = "Q" + los.Next(10, 99);
			kodSkl = "Y" + los.Next(100, 999);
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
			// ABSENCJE: 1 person (6), 2 and 3 dates (10), 4 code (3), 13 contract (10), 14 Operator10 (1); WYKANAL:
			// 1 symbol (3), 2 name (20), 4 kind (1).
			for (int i = 1; i <= 14; i++)
				s.Rows.Add(55 + i, "ABSENCJE", i, i == 14 ? "Operator10" : "POLE" + i, i == 1 ? 6 : i <= 3 ? 10 : i == 4 ? 3 : i == 13 ? 10 : 1, "String");
			for (int i = 1; i <= 4; i++)
				s.Rows.Add(69 + i, "WYKANAL", i, "POLE" + i, i == 1 ? 3 : i == 2 ? 20 : 1, "String");
			// VAT files: every field 10 characters; the headers RVAT* (layout RVAT, 30 fields), items RVATT* (RTVAT, 10), DEKVAT (21).
			int lp = 74;
			foreach (KeyValuePair<string, int> v in new Dictionary<string, int> { { "RVAT", 30 }, { "RTVAT", 10 }, { "DEKVAT", 21 } })
				for (int i = 1; i <= v.Value; i++)
					s.Rows.Add(lp++, v.Key, i, "POLE" + i, 10, "String");
			// SWIETA: 1 date of the holiday (10).
			s.Rows.Add(lp++, "SWIETA", 1, "POLE1", 10, "String");
			// SLSKPL (pay components, 34 fields) and SKPLZ (their rounding: 1 code, 2 method, 3 precision): every field 10 characters.
			for (int i = 1; i <= 34; i++)
				s.Rows.Add(lp++, "SLSKPL", i, "POLE" + i, 10, "String");
			for (int i = 1; i <= 3; i++)
				s.Rows.Add(lp++, "SKPLZ", i, "POLE" + i, 10, "String");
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
			baza.PolBezW("delete from XSwieta where DataDD=@0", Swieto, DbType.DateTime, 8);
			baza.PolBezW("delete from XSlSkPl where KodSkl=@0", "S" + kodSkl, DbType.AnsiString, kodSkl.Length + 1);
			baza.PolBezW("delete from FKZrodloDanych where Oper='TESTMAGIC'");
			baza.PolBezW("delete from XSlowOperator where Operator='TESTMAGIC'");
			baza.PolBezW("delete from XOkresy where OkresO=@0", okresO, DbType.Int32, 4);
			foreach (string t in new[] { "FKDokPoz", "FKDokVat", "FKDokKontrahenci", "FKDokNag", "FKDokumenty" })
				baza.PolBezW("delete from " + t + " where OkresO=@0", okresO, DbType.Int32, 4);
			baza.PolBezW("delete from KPKUPiC where NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from KPZasChor where NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from KPAlgorytmy where KodSkladn=@0", "Z" + kodSkl, DbType.AnsiString, kodSkl.Length + 1);
			baza.PolBezW("delete from XSlSkPl where KodSkl=@0", "Z" + kodSkl, DbType.AnsiString, kodSkl.Length + 1);
			baza.PolBezW("delete from XNagObEw where SySlow=@0", "K" + anal, DbType.AnsiString, 4);
			File.Delete("BrakiZAS.XML");
			if (bylaStruktura)
				File.Copy(struktura + ".kopia", struktura, true);
			File.Delete(bylaStruktura ? struktura + ".kopia" : struktura);
			Directory.Delete(folder, true);
			foreach (string log in Directory.GetFiles(Directory.GetCurrentDirectory(), "IMPORT_*.LOG").Where(p => File.GetLastWriteTime(p) >= start))
				File.Delete(log);
		}

		static Control K(Form f, string nazwa) { return f.Controls.Find(nazwa, true).Single(); }

		// The VAT save opens its log in the program associated with .LOG before it hides its progress bar; with
		// none here (Mono), the end of the save is told by its workers.
		static bool Pracuje(Form f)
		{
			return f.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Select(p => p.GetValue(f)).OfType<System.ComponentModel.BackgroundWorker>().Any(w => w.IsBusy);
		}

		/// <summary>Co test robi w oknie konwersji analityk (WykAnal), zanim naciśnie w nim OK.</summary>
		Action<WykAnal> przyKonwersji;

		/// <summary>Otwiera import przyciskiem okna GenerSQL, wczytuje pliki folderu i zapisuje je przyciskiem zapisu.</summary>
		void Importuj(string zapisz) { Importuj("wykazPlikow", 1, zapisz); }

		/// <summary>Otwiera import, pierwszym przyciskiem wykazuje (btnVAT także wczytuje) pliki folderu, czeka na
		/// wczytanie podanej ich liczby i naciska kolejne przyciski.</summary>
		void Importuj(string pierwszy, int pliki, params string[] przyciski)
		{
			int krok = 0;
			Exception blad = null;
			using (OknoGenerSQL gs = new OknoGenerSQL())
				gs.Klik("importMagic", f =>
				{
					if (f is OperPobrania) { K(f, "txtOperator").Text = "TESTMAGIC"; ((Button)K(f, "btnOK")).PerformClick(); return true; }
					if (f is WykAnal) { przyKonwersji?.Invoke((WykAnal)f); ((Button)K(f, "buttonOK")).PerformClick(); return true; }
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
							case 0: K(f, "folderPlikow").Text = folder; krok = pierwszy == "btnVAT" ? 3 : 1; ((Button)K(f, pierwszy)).PerformClick(); break;
							case 1: if (t == null) return; krok = 2; ((Button)K(f, "wczytaj")).PerformClick(); krok = 3; break;
							case 3: if (t == null || t.Select("Wczytana = true").Length < pliki || K(f, "progressBar").Visible) return; krok = 4;
								try { foreach (string p in przyciski) ((Button)K(f, p)).PerformClick(); }
								catch (Exception e) { blad = e; }
								krok = 5; break;
							case 5: if (K(f, "progressBar").Visible && Pracuje(f)) return; zegar.Stop(); zegar.Dispose(); krok = 6; f.Close(); break;
						}
					};
					zegar.Start();
					return true;
				});
			Assert.Null(blad);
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

		[Fact]
		public void ZapisKPSkladnikaZaokraglanegoWDol()
		{
			// A general component (type S) whose SKPLZ row gives method -1 (down) and precision -1 (0.01) is stored
			// with rounding '-'; its yes/no fields are all N.
			Dictionary<int, string> pola = new Dictionary<int, string> { { 1, kodSkl }, { 2, "Premia tst" }, { 3, "Premia" }, { 4, "W" },
				{ 5, "S" }, { 6, "PLN" }, { 11, "1" }, { 12, "1" }, { 14, "1" }, { 22, "N" } };
			foreach (int b in new[] { 7, 8, 10, 18, 19, 20, 24, 25 })
				pola.Add(b, "N");
			File.WriteAllLines(Path.Combine(folder, "SLSKPL.txt"), new[] { Pola(34, pola) });
			File.WriteAllLines(Path.Combine(folder, "SKPLZ.txt"), new[] { Pola(3, new Dictionary<int, string> { { 1, kodSkl }, { 2, "-1" }, { 3, "-1" } }) });
			Importuj("wykazPlikow", 2, "zapiszSQL_KP");

			DataTable t = baza.PolDajDT_DA("select MetodaZaokr, Dokladnosc from XSlSkPl where KodSkl=@0", "S" + kodSkl, DbType.AnsiString, kodSkl.Length + 1);
			Assert.Equal("-|0.0100", string.Join("|", t.Rows.Cast<DataRow>().Single().ItemArray.Select(v => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture))));
		}

		/// <summary>A Saturday that is the first day of its month.</summary>
		static readonly DateTime Swieto = new DateTime(2102, 4, 1);

		[Fact]
		public void ZapisKPSwietoWSoboteObnizaWymiar()
		{
			// A holiday on a Saturday lowers the working-time norm, also on the first day of a month.
			File.WriteAllLines(Path.Combine(folder, "SWIETA.txt"), new[] { Swieto.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture) });
			Importuj("zapiszSQL_KP");

			DataTable t = baza.PolDajDT_DA("select ObnizaWymCZP from XSwieta where DataDD=@0", Swieto, DbType.DateTime, 8);
			Assert.True(Convert.ToBoolean(t.Rows.Cast<DataRow>().Single()[0]));
		}

		static string Absencja(int nr, string od, string kod, string umowa)
		{
			return string.Join(";", Enumerable.Range(1, 14).Select(i => i == 1 ? nr.ToString().PadRight(6) : i == 2 ? od : i == 3 ? od : i == 4 ? kod.PadRight(3)
				: i == 8 ? "0" : i == 13 ? umowa.PadRight(10) : " "));
		}

		[Fact]
		public void BrakiZasilkowZAbsencjiDoPliku()
		{
			baza.PolBezW("insert into KPKUPiC(TypUmowy, NrEwid, NrUmowy, PodstDodat) values ('1', @0, 'U1', 'D')", nrEwid, DbType.Int32, 4);
			// A sickness absence of 2020 without its rows is missing; a leave and a sickness of 2016 are not looked at.
			File.WriteAllLines(Path.Combine(folder, "ABSENCJE.txt"), new[] { Absencja(nrEwid, "03/02/2020", "C1", "U1"),
				Absencja(nrEwid, "10/03/2020", "U", "U1"), Absencja(nrEwid, "04/05/2016", "C1", "U1") });
			Importuj("wykazPlikow", 1, "btnAga");

			DataSet braki = new DataSet();
			braki.ReadXml("BrakiZAS.XML");
			DataRow b = braki.Tables["BRAKI_SQL"].Rows.Cast<DataRow>().Single();
			Assert.Equal(nrEwid + "|C1|D", b["POLE1"] + "|" + b["POLE4"] + "|" + b["PodstDodat"]);
			Assert.Equal(new DateTime(2020, 2, 3), DateTime.Parse(b["POLE2"].ToString()));
		}

		static string Pola(int ile, Dictionary<int, string> pola)
		{
			return string.Join(";", Enumerable.Range(1, ile).Select(i => (pola.ContainsKey(i) ? pola[i] : "").PadRight(10)));
		}

		/// <summary>Pliki Magic zapisu VAT: analityka (WYKANAL), rejestr, faktura zakupu z pozycją i jej zapis VAT.</summary>
		void PlikiVAT()
		{
			baza.PolBezW("insert into XNagObEw values (@0, 'A', 'A', 0, 'Analityka testowa', '', '', 'A', 3, 3, 0, '', '', '', 0, 0, '', 'NFK', 0, '', now(), '', 'TESTMAGIC', now(), 'A', 0)", "K" + anal, DbType.AnsiString, 4);
			File.WriteAllLines(Path.Combine(folder, "WYKANAL.txt"), new[] { anal.PadRight(3) + ";" + "Analityka testowa".PadRight(20) + "; ;K" });
			File.WriteAllLines(Path.Combine(folder, "REJESTR.txt"), new[] { Linia(rej1, "Zakup testowy", "Z") });
			// One purchase invoice of register rej1 (March 2020) from the contractor 123 of the analytics, with one
			// item 100 + 23 VAT wholly without deduction, and its VAT record.
			File.WriteAllLines(Path.Combine(folder, "RVATZ01.txt"), new[] { Pola(30, new Dictionary<int, string> { { 1, rej1 }, { 3, "D1" }, { 4, "F1" },
				{ 5, "2020" }, { 6, "3" }, { 7, "15/03/2020" }, { 8, "10/03/2020" }, { 10, "24/03/2020" }, { 13, anal }, { 14, "123" }, { 15, "Dostawca" },
				{ 16, "PL" }, { 18, "FV/1/2020" }, { 26, "3" }, { 27, "2020" }, { 30, "Zakup testowy" } }) });
			File.WriteAllLines(Path.Combine(folder, "RVATTZ01.txt"), new[] { Pola(10, new Dictionary<int, string> { { 1, rej1 }, { 2, "D1" }, { 3, "F1" },
				{ 4, "2020" }, { 5, "3" }, { 6, "23" }, { 7, "100" }, { 8, "23" }, { 9, "0" } }) });
			File.WriteAllLines(Path.Combine(folder, "DEKVAT.txt"), new[] { Pola(21, new Dictionary<int, string> { { 1, "D1" }, { 3, "10/03/2020" },
				{ 4, "12/03/2020" }, { 5, "3" }, { 6, "2020" }, { 7, rej1 }, { 8, rej1 }, { 21, "P1" } }) });
		}

		[Fact]
		public void ZapisVATDopisujeDokumentZakupuPoKonwersjiAnalityk()
		{
			PlikiVAT();
			Importuj("btnVAT", 5, "btnVAT2");

			// The conversion: kind K is a contractor analytics (W) in the dictionary K plus the symbol.
			DataSet knw = new DataSet();
			knw.ReadXml(Path.Combine(folder, "KONWRDANALSYSLOW.XML"));
			DataRow k = knw.Tables["KONWRDANALSYSLOW"].Rows.Cast<DataRow>().Single();
			Assert.Equal(anal + "|Analityka testowa|W|K" + anal, k["Symbol"] + "|" + k["Nazwa"] + "|" + k["TypKth"] + "|" + k["SySlowObNag"]);
			// The document: contractor in the converted dictionary, settled as a purchase (Z), 14 days to pay.
			Func<string, string> wiersz = sql => string.Join("|", baza.PolDajDT_DA(sql + " where OkresO=@0 AND Rok=2020 AND Mies=3 AND DowodNr='D1' AND DokLp=1",
				okresO, DbType.Int32, 4).Rows.Cast<DataRow>().Single().ItemArray.Select(v => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)));
			Assert.Equal("POBR|FV/1/2020|K" + anal + "|0000123|Z|14|P1", wiersz("select SyDokumentu, DokNr, SySlow, Analityka, RozrachTran, DokIloscDniZapl, NrPary from FKDokNag"));
			Assert.Equal("2020|3|" + rej1 + "|True", wiersz("select RokVatNaliczony, MiesiacVatNaliczony, SyRejestru, ObrotKrajowy from FKDokVat"));
			Assert.Equal("123.00|10Z(P)|100|123.00", wiersz("select KwotaPozBrutto, PozEwVat, ProcentR, KwotaPozBruttoR from FKDokPoz"));
		}

		[Fact]
		public void DwuklikKomorkiKonwersjiAnalitykNieZatwierdzaOkna()
		{
			// Dwuklik w komórkę okna konwersji (kursor nad nią) zaczyna jej edycję; okno zatwierdza dopiero OK, po sprawdzeniu słowników.
			PlikiVAT();
			DialogResult poDwukliku = DialogResult.Abort;
			przyKonwersji = f =>
			{
				OknoGenerSQL.Dwuklik((C1.Win.C1FlexGrid.C1FlexGrid)K(f, "infraFlexGridWykanal"));
				poDwukliku = f.DialogResult;
			};
			Importuj("btnVAT", 5, "btnVAT2");
			Assert.Equal(DialogResult.None, poDwukliku);
		}

		[Fact]
		public void ZasilekChorobowyWczytanyPonownieNieJestDopisywanyDrugiRaz()
		{
			// Zasiłek z KAZAS (umowa U1, składnik Z + kod, numer zasiłku Magic 1) wczytany drugi raz dla tej samej osoby
			// już jest (ta sama absencja i numer Magic): zostaje jeden wiersz KPZasChor.
			Infra.KP.Dziedzinowa.KPKUPiC.SetBaza(baza);
			Infra.KP.Dziedzinowa.KPZasChor.SetBaza(baza);
			Infra.KP.Dziedzinowa.KPAbsenc.SetBaza(baza);
			Infra.KP.Slowniki.KPAlgorytmy.SetBaza(baza);
			XSlSkPl.SetBaza(baza);
			baza.PolBezW("insert into KPKUPiC(TypUmowy, NrEwid, NrUmowy, PodstDodat) values ('1', @0, 'U1', 'D')", nrEwid, DbType.Int32, 4);
			baza.PolBezW("insert into XSlSkPl(KodSkl) values (@0)", "Z" + kodSkl, DbType.AnsiString, kodSkl.Length + 1);
			baza.PolBezW("insert into KPAlgorytmy(IdAlgorytmu, KodSkladn, KodSklPodstawy, SysWynagr) values (@0, @1, 'P01', '')",
				los.Next(900000000, 999999999), DbType.Int32, 4, "Z" + kodSkl, DbType.AnsiString, kodSkl.Length + 1);
			ImportMagic im = new ImportMagic(baza);
			DataTable kazas = new DataTable("KAZAS");
			kazas.Columns.Add("NrLiniiTXT");
			for (int i = 1; i <= 26; i++)
				kazas.Columns.Add("POLE" + i);
			Dictionary<int, string> pola = new Dictionary<int, string> { { 1, nrEwid.ToString() }, { 2, "A" }, { 3, "2020" }, { 4, "3" }, { 5, "1" },
				{ 6, "U1" }, { 8, "02/03/2020" }, { 9, "06/03/2020" }, { 10, "1" }, { 11, kodSkl }, { 12, "80" }, { 18, "0" }, { 19, "100" },
				{ 21, "1" }, { 22, "12" }, { 23, "50" }, { 26, "1" } };
			kazas.Rows.Add(Enumerable.Range(0, 27).Select(i => i == 0 ? "1" : pola.ContainsKey(i) ? pola[i] : "").ToArray<object>());
			((DataSet)typeof(ImportMagic).GetField("ds_TabeleMagic", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(im)).Tables.Add(kazas);
			DataTable kop = new DataTable();
			for (int i = 0; i <= 60; i++)
				kop.Columns.Add("POLE" + i);
			DataRow osoba = kop.Rows.Add(Enumerable.Range(0, 61).Select(i => i == 1 ? nrEwid.ToString() : i == 60 ? "A" : "").ToArray<object>());
			Infra.XInfra.XKP.XKOP xkop = new Infra.XInfra.XKP.XKOP { nrEwid = nrEwid, nazwisko = "Testowy", imie1 = "Jan" };

			Assert.True(im.GenerKPZasChor(new ImportMagic.WierszTabeli(osoba), xkop));
			Assert.True(im.GenerKPZasChor(new ImportMagic.WierszTabeli(osoba), xkop));
			Assert.Equal("1 250.00", string.Join(";", baza.PolDajDT_DA("select NrZasilkuMagic, KwotaZasilku from KPZasChor where NrEwid=@0", nrEwid, DbType.Int32, 4)
				.Rows.Cast<DataRow>().Select(r => r[0] + " " + Convert.ToDecimal(r[1]).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture))));
		}

		[Fact]
		public void NowyKrajStrefyEuroMaSwojaNazweZDanychMagic()
		{
			// Kraj kontrahenta spoza XPanstwa dopisuje się z nazwami z tabeli krajów Magic (BWPANSTW), waluta euro.
			XPanstwa.SetBaza(baza);
			string[] kraje = { "AT", "ES", "IT" }, nazwy = { "Austria", "Hiszpania", "Włochy" };
			string[] nowe = kraje.Where(k => !XPanstwa.CzyIstnieje(k)).ToArray();
			try
			{
				ImportMagic im = new ImportMagic(baza);
				DataTable bw = new DataTable("BWPANSTW");
				foreach (string c in new[] { "NrLiniiTXT", "POLE1", "POLE2", "POLE3", "POLE4", "POLE5" })
					bw.Columns.Add(c);
				for (int i = 0; i < kraje.Length; i++)
					bw.Rows.Add(i + 1, kraje[i], nazwy[i], nazwy[i], "EUR", "T");
				((DataSet)typeof(ImportMagic).GetField("ds_TabeleMagic", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(im)).Tables.Add(bw);
				foreach (string k in nowe)
					typeof(ImportMagic).GetMethod("DajKraj", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(im, new object[] { k });
				foreach (string k in nowe)
					Assert.Equal(nazwy[Array.IndexOf(kraje, k)] + " EUR", baza.PolDajStr("select concat(NaPl, ' ', SyWaluty) from XPanstwa where SyKraj=@0", k, DbType.AnsiString, 3));
			}
			finally
			{
				foreach (string k in nowe)
					baza.PolBezW("delete from XPanstwa where SyKraj=@0", k, DbType.AnsiString, 3);
			}
		}
	}
}
