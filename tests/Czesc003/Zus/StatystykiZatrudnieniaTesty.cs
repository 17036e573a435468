// Testy naliczeń statystyk zatrudnienia (Infra.KP.Statystyki.Dziedzinowa): stan dnia i stan miesiąca
// z umów (KPKUPiC) i warunków zatrudnienia (KPKHP), na których stoją statystyki, PFRON i harmonogramy;
// sumy dnia kontrolera (CntrlKPStatystyki) i eksport stanu dnia do Excela (PrezentacjaExcel), czytany z pliku.
// Wiersze własne testu: osoby 900951-900953, czerwiec 1990; usuwane na końcu. Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Statystyki;
using Infra.KP.Statystyki.KlasyUlotne;
using Infra.KP.Statystyki.DataSety;
using Infra.KP.Statystyki.Dziedzinowa;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// xUnit runs the tests of one collection one at a time. These tests share person numbers
	/// 900951-900953 and the June 1990 archive rows, so they never overlap with the other
	/// "Czesc003" tests.
	/// </summary>
	[Collection("Czesc003")]
	public class StatystykiZatrudnieniaTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly Uprawnienia upr;
		/// <summary>
		/// Day whose state the tests check. 900951 starts a day later and 900952's suspension from
		/// 10 June covers it, so on this day only 900952 and 900953 have contracts in force.
		/// </summary>
		static readonly DateTime Dzien = new DateTime(1990, 6, 15);

		/// <summary>
		/// Runs before every test, because xUnit builds a new instance per test. The permission
		/// table gets the expected columns but no rows. The statistics classes get the database
		/// through static SetBaza before any of their static reads. Usun clears rows left by an
		/// interrupted run before the three contracts are inserted again.
		/// </summary>
		public StatystykiZatrudnieniaTesty()
		{
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			upr = new Uprawnienia(prawa, "Operator", "TEST", "INFRA", null);
			upr.SetBaza(baza);
			KPStZatrD.SetBaza(baza);
			KPStZatrS.SetBaza(baza);
			KPStArchD.SetBaza(baza);
			KPStArchS.SetBaza(baza);
			Usun();
			// 900951: umowa o pracę na pół etatu od 16 czerwca; 900952: umowa o pracę zawieszona w dniu;
			// 900953: umowa cywilnoprawna.
			Umowa(900951, '1', new DateTime(1990, 6, 16), null, null);
			// The suspension starts five days before Dzien, so this contract is suspended on the
			// day checked.
			Umowa(900952, '1', new DateTime(1990, 6, 1), "Z1", new DateTime(1990, 6, 10));
			Umowa(900953, 'C', new DateTime(1990, 6, 1), null, null);
		}

		/// <summary>
		/// Inserts one person, one contract ending 30 June and one condition row dated at the
		/// contract start. Birth on 1 Jan 1960 gives age 30 on 15 June 1990, and etat '001/002'
		/// gives 0.5; both values are asserted later. Null suspension values are bound as DBNull,
		/// and the (object) cast lets ?? combine them. Each parameter is a value, DbType and size
		/// triple.
		/// </summary>
		void Umowa(int nrEwid, char typ, DateTime od, string kodZawiesz, DateTime? zawieszOd)
		{
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Plec, DataUrodz) values ('XKP', @0, 'TEST', 'K', @1)",
				nrEwid, DbType.Int32, 4, new DateTime(1960, 1, 1), DbType.DateTime, 8);
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, DataUmowyOd, DataUmowyDo) values (@0, @1, '1', 'P', @2, @3)",
				typ.ToString(), DbType.AnsiStringFixedLength, 1, nrEwid, DbType.Int32, 4, od, DbType.DateTime, 8, new DateTime(1990, 6, 30), DbType.DateTime, 8);
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Etat, KodZawiesz, DZawieszOd) values (@0, @1, '1', @2, 'U', '001/002', @3, @4)",
				nrEwid, DbType.Int32, 4, typ.ToString(), DbType.AnsiStringFixedLength, 1, od, DbType.DateTime, 8,
				(object)kodZawiesz ?? DBNull.Value, DbType.AnsiString, 10, (object)zawieszOd ?? DBNull.Value, DbType.DateTime, 8);
		}

		/// <summary>
		/// Person, contract and statistics rows are deleted by the number range. The two archive
		/// tables are keyed by day and by LpNaliczenia, so only the archive rows for Dzien and
		/// calculation 199006 are removed.
		/// </summary>
		void Usun()
		{
			foreach (string t in new[] { "XKOP", "KPKUPiC", "KPKHP", "KPStZatrD", "KPStZatrS" })
				baza.PolBezW("delete from " + t + " where NrEwid between 900951 and 900953");
			baza.PolBezW("delete from KPStArchD where DataStanu=@0", Dzien, DbType.DateTime, 8);
			baza.PolBezW("delete from KPStArchS where LpNaliczenia=199006");
		}

		/// <summary>
		/// Runs after every test, so the rows a test generated are gone before the next constructor
		/// inserts its own.
		/// </summary>
		public void Dispose()
		{
			Usun();
		}

		[Fact]
		public void StanDniaLiczyUmowyOPraceBezZawieszonych()
		{
			// The state for 20 June is generated first, then the one for 15 June; the archive
			// checks below are made on 15 June after both runs.
			KPStatytykiProcedurySkladowane.KPGenStanZatrData(baza, upr, new DateTime(1990, 6, 20));
			KPStatytykiProcedurySkladowane.KPGenStanZatrData(baza, upr, Dzien);
			Assert.True(KPStArchD.CzyIstnieje("XKP", Dzien));
			Assert.True(KPStArchD.CzyStatystykaAktualna("XKP", Dzien));
			// W dniu 15: 900952 (zawieszona) i 900953 (cywilnoprawna); 900951 zaczyna 16.
			Assert.Equal(0, KPStZatrD.DajLiczbeOsob(Dzien, "P", false));
			// The two counts differ only in the last flag: false gives 0 and true gives 1.
			Assert.Equal(1, KPStZatrD.DajLiczbeOsob(Dzien, "P", true));
			DSDaneSumowanieDzienne ds = new DSDaneSumowanieDzienne();
			KPStZatrD.DajWszystkoDoSumowaniaBezSO(ds, Dzien, "XKP", "", true);
			// Two rows, for 900952 and 900953. The first has etat 0.5 and age 30, which come from
			// the values Umowa inserts.
			Assert.Equal(2, ds.KPStZatrD.Rows.Count);
			Assert.Equal(0.5m, ds.KPStZatrD[0].EtatDec);
			Assert.Equal(30, ds.KPStZatrD[0].Wiek);
			// Usun removes only the archive row for Dzien, so the rows generated above for 20 June
			// are deleted here.
			baza.PolBezW("delete from KPStZatrD where DataStanu=@0", new DateTime(1990, 6, 20), DbType.DateTime, 8);
			baza.PolBezW("delete from KPStArchD where DataStanu=@0", new DateTime(1990, 6, 20), DbType.DateTime, 8);
		}

		[Fact]
		public void StanMiesiacaSredniaZDniUmowy()
		{
			// 199006 is also the calculation number Usun deletes from KPStArchS.
			KPStatytykiProcedurySkladowane.KPGenStanZatrMc(baza, upr, 199006, 1990, 6);
			// Zawieszona w miesiącu nie wchodzi; 900951 pracuje 15 z 30 dni.
			var liczby = KPStZatrS.DajLiczbeOsobDlaPrzedzialuLpNaliczenia("XKP", 199006, 199006, '1', 'P', false);
			Assert.Single(liczby);
			// 0.5 is 900951's 15 days (16 to 30 June inclusive) divided by the 30 days of June.
			Assert.Equal(0.5m, liczby[0].Item2);
			DSDaneSumowanieMiesieczne ds = new DSDaneSumowanieMiesieczne();
			KPStZatrS.DajWszystkoDoSumowaniaBezSO(ds, 199006, "XKP", null, false);
			// Two monthly rows. The first starts at 900951's contract start and counts its 15
			// days, 16 to 30 June.
			Assert.Equal(2, ds.KPStZatrS.Rows.Count);
			Assert.Equal(new DateTime(1990, 6, 16), ds.KPStZatrS[0].DataZmiany);
			Assert.Equal(15m, ds.KPStZatrS[0].DniEtatoPrac);
		}

		[Fact]
		public void SumyDniaBezKryteriumTypuUmowyPomijajaCywilnoprawne()
		{
			KPStatytykiProcedurySkladowane.KPGenStanZatrData(baza, upr, Dzien);
			// W dniu: umowa o pracę 900952 i cywilnoprawna 900953; ta druga wchodzi tylko wg typu umowy (eksport niżej).
			var razem = new CntrlKPStatystyki(upr).SumujStatystykiDzienne(Dzien, CntrlKPStatystyki.KryteriumPusteKod, CntrlKPStatystyki.KryteriumPusteKod, "", null);
			// The result is nested under two keys. With both criteria empty, Single requires
			// exactly one sum overall and throws otherwise.
			StatystykiSuma suma = razem.Values.SelectMany(d => d.Values).Single();
			// One person, 900952, with etat 0.5 from '001/002'.
			Assert.Equal(1m, suma.IloscOKNZ);
			Assert.Equal(0.5m, suma.IloscEKNZ);
		}

		[Fact]
		public void EksportDniaDoExcelaMaSumyWgTypuUmowy()
		{
			KPStatytykiProcedurySkladowane.KPGenStanZatrData(baza, upr, Dzien);
			// Written to the temp folder; the file name contains a test person number.
			string plik = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "statystyki_900951.xlsx");
			DanePrezentacji dane = new DanePrezentacji { Naglowek = "Statystyki", StanNaOpis = "Stan na dzień", StanNaWartosc = Dzien.ToShortDateString(),
				KryteriumPodstawoweNazwa = "Typ umowy", StatusZatrudnionych = "Wszyscy", JednostkaSumowania = "O" };
			// Kryterium2Kod groups by the criterion headed "Typ umowy". PrezentacjaExcel writes
			// the result to plik, which is then opened with EPPlus.
			new CntrlKPStatystyki(upr).PokazStatystykiDzienne(Dzien, CntrlKPStatystyki.Kryterium2Kod, CntrlKPStatystyki.KryteriumPusteKod, "",
				new DSPrzedzialWieku(), -1, new Infra.KP.Statystyki.Prezentacja.PrezentacjaExcel(dane, plik), null);
			using (var pakiet = new OfficeOpenXml.ExcelPackage(new System.IO.FileInfo(plik)))
			{
				// Arkusz statystyk: kolumna kryterium i liczby osób; obie osoby dnia to kobiety na pół etatu.
				var arkusz = pakiet.Workbook.Worksheets.Single(a => Convert.ToString(a.Cells[1, 1].Value) == "Typ umowy");
				// Single throws unless exactly one of the first ten header cells carries this
				// caption.
				int kolumna = Enumerable.Range(1, 10).Single(k => Convert.ToString(arkusz.Cells[1, k].Value) == "Niepełnozatrudnieni - kobiety");
				// Rows 2 to the last used row: Range(2, End.Row - 1) yields End.Row - 1 numbers,
				// e.g. 2, 3, 4 when the last row is 4.
				var liczby = Enumerable.Range(2, arkusz.Dimension.End.Row - 1).Select(w => Convert.ToDecimal(arkusz.Cells[w, kolumna].Value)).ToArray();
				// One row per contract type with 1 each, then a last row with 2, their sum.
				Assert.Equal(new[] { 1m, 1m, 2m }, liczby);
			}
			System.IO.File.Delete(plik);
		}
	}
}
