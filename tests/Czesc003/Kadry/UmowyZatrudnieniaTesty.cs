// Reguły, na których stoi okno zatrudnienia (CtrlKPZATR i jego zakładki) i umowy cywilnoprawne części 003:
// wybór umowy ważnej w dniu i pierwszej/ostatniej w okresie z tabeli umów zbioru KPZATRDataSet (faktyczny koniec umowy:
// data zakończenia, bez niej data "do", bez obu - umowa otwarta), limity absencji przyznane do dnia i sąsiednie wg daty
// przyznania (KPZATRLIMITYABSDataSet, limit narastająco okna limitów), wpis historii umowy w dniu wg maski typów zmian,
// oraz wzór płac umowy cywilnoprawnej (KPUCPlaceWzor: rata z składników wypłaty, najpóźniejsza zmiana wzoru, składki
// emerytalno-rentowe w dniu z końcem ważności), brutto umowy (rachunki wystawione do dnia i pozostałe raty po racie
// z najpóźniejszej zmiany wzoru, KP_UC_RACH_SUMY.KP_UC_BRUTTO_SUMA), domyślny początek i kolejny numer nowej umowy
// cywilnoprawnej (CntrlUC). Wiersze własne testu: losowy numer ewidencyjny i kody składników.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPUC.Logika;
using Infra.KP.Kadry.KPZATR_UC_UMOWA;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPZATR;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Most tests work on in-memory datasets; the tests that use the database pick random numbers
	/// and clean up in finally.
	/// </summary>
	[Collection("Czesc003")]
	public class UmowyZatrudnieniaTesty
	{
		/// <summary>
		/// Adds a type "1" contract row to the in-memory table; a null "do" or end date leaves that
		/// column null, which makes the contract open-ended on that side.
		/// </summary>
		static void Umowa(KPZATRDataSet ds, int nrEwid, string nr, string podstDodat, string od, string @do, string zakoncz)
		{
			KPZATRDataSet.KPKUPiCRow r = ds.KPKUPiC.NewKPKUPiCRow();
			r.TypUmowy = "1"; r.NrEwid = nrEwid; r.NrUmowy = nr; r.PodstDodat = podstDodat; r.DataUmowyOd = DateTime.Parse(od);
			if (@do != null) r.DataUmowyDo = DateTime.Parse(@do);
			if (zakoncz != null) r.DataZakoncz = DateTime.Parse(zakoncz);
			ds.KPKUPiC.AddKPKUPiCRow(r);
		}

		[Fact]
		public void UmowaWaznaWDniuIPierwszaOstatniaWOkresieWgFaktycznegoKonca()
		{
			KPZATRDataSet ds = new KPZATRDataSet();
			// A: rozwiązana 30.06.2021 przed końcem terminu; B: otwarta od 1.07.2021; C: dodatkowa na czas określony do 31.12.2021.
			Umowa(ds, 7, "A", "P", "2020-01-01", "2022-12-31", "2021-06-30");
			Umowa(ds, 7, "B", "P", "2021-07-01", null, null);
			Umowa(ds, 7, "C", "D", "2021-01-01", "2021-12-31", null);
			Umowa(ds, 8, "X", "P", "2019-01-01", null, null);

			// nr joins the contract numbers of the rows in their returned order (empty for no
			// rows); jeden gives null when no row is returned.
			Func<DataRow[], string> nr = w => string.Join(",", Array.ConvertAll(w, r => (string)r["NrUmowy"]));
			Func<DataRow, string> jeden = r => r == null ? null : (string)r["NrUmowy"];
			// Umowa o pracę ważna w dniu (tak wybiera CtrlKPZATR.FindBiezacaUmowaNaDzien).
			Assert.Equal("A", nr(KPKUPiCInfraTable.WybierzWaznaUmowaOPraceOsoby(7, "P", new DateTime(2021, 6, 30), ds.KPKUPiC)));
			Assert.Equal("B", nr(KPKUPiCInfraTable.WybierzWaznaUmowaOPraceOsoby(7, "P", new DateTime(2021, 7, 1), ds.KPKUPiC)));
			Assert.Equal("C", nr(KPKUPiCInfraTable.WybierzWaznaUmowaOPraceOsoby(7, "D", new DateTime(2021, 12, 31), ds.KPKUPiC)));
			Assert.Equal("", nr(KPKUPiCInfraTable.WybierzWaznaUmowaOPraceOsoby(7, "D", new DateTime(2022, 1, 1), ds.KPKUPiC)));
			Assert.Equal("", nr(KPKUPiCInfraTable.WybierzWaznaUmowaOPraceOsoby(7, "P", new DateTime(2019, 12, 31), ds.KPKUPiC)));
			// Pierwsza i ostatnia umowa w okresie (CtrlKPZATR.FindPierwszaUmowaOkres / FindOstatniaUmowaOkres).
			Assert.Equal("A", jeden(KPKUPiCInfraTable.WybierzPierwszaUmowaOkres(7, "1", "P", new DateTime(2021, 1, 1), new DateTime(2021, 12, 31), ds.KPKUPiC)));
			Assert.Equal("B", jeden(KPKUPiCInfraTable.WybierzOstatniaUmowaOkres(7, "1", "P", new DateTime(2021, 1, 1), new DateTime(2021, 12, 31), ds.KPKUPiC)));
			Assert.Equal("A", jeden(KPKUPiCInfraTable.WybierzOstatniaUmowaOkres(7, "1", "P", DateTime.MinValue, new DateTime(2021, 6, 1), ds.KPKUPiC)));
			Assert.Null(jeden(KPKUPiCInfraTable.WybierzOstatniaUmowaOkres(7, "1", "D", new DateTime(2022, 1, 1), new DateTime(2022, 12, 31), ds.KPKUPiC)));
			// Umowy osoby w zbiorze: ważne w dniu i zawarte do dnia, od najpóźniej rozpoczętej.
			Assert.Equal("C,A", nr(ds.KPKUPiC.WybierzWazneUmowyOsoby(7, new DateTime(2021, 6, 30))));
			Assert.Equal("B,A", nr(ds.KPKUPiC.WybierzUmowyOsoby(7, "1", "P", new DateTime(2021, 12, 31))));
		}

		[Fact]
		public void WpisHistoriiUmowyWDniuWgMaskiTypowZmian()
		{
			KPZATRDataSet ds = new KPZATRDataSet();
			// Four history rows of contract A, of types U, A, P and Z.
			foreach (var w in new[] { Tuple.Create("2021-01-01", "U"), Tuple.Create("2021-03-01", "A"), Tuple.Create("2021-04-01", "P"), Tuple.Create("2021-06-30", "Z") })
			{
				KPZATRDataSet.KPKHPRow r = ds.KPKHP.NewKPKHPRow();
				r.NrEwid = 7; r.TypUmowy = "1"; r.NrUmowy = "A"; r.DataZmiany = DateTime.Parse(w.Item1); r.TypZmiany = w.Item2;
				ds.KPKHP.AddKPKHPRow(r);
			}
			KPKUPiC umowa = new KPKUPiC('1', 7, "A");
			// With the mask "AU" only types A and U count: on 2021-07-01 the latest matching row
			// is A of 2021-03-01, because P and Z are skipped; on 2021-02-28 it is U; before the
			// first row there is none.
			DataRow wpis = (DataRow)ds.KPKHP.WyszukajZapisDataZmiany(umowa, "AU", new DateTime(2021, 7, 1));
			Assert.Equal(new DateTime(2021, 3, 1), (DateTime)wpis["DataZmiany"]);
			Assert.Equal("U", ((DataRow)ds.KPKHP.WyszukajZapisDataZmiany(umowa, "AU", new DateTime(2021, 2, 28)))["TypZmiany"]);
			Assert.Null(ds.KPKHP.WyszukajZapisDataZmiany(umowa, "AU", new DateTime(2020, 12, 31)));
			// Removes every history row of the contract, leaving the table empty.
			ds.KPKHP.UsunZapisyUmowy(7, "1", "A");
			Assert.Equal(0, ds.KPKHP.Rows.Count);
		}

		[Fact]
		public void LimityAbsencjiDoDniaIPoprzedniNastepnyWgDatyPrzyznania()
		{
			KPZATRLIMITYABSDataSet ds = new KPZATRLIMITYABSDataSet();
			int lp = 0;
			// Rows: basic 2024-01-01 BO 5 and PR 26, basic 2024-07-01 PR 2, additional 2024-02-01
			// PR 10; LpZapisu is numbered 1-4 so each row is distinct.
			foreach (var l in new[] { Tuple.Create("P", "2024-01-01", "BO", 5m), Tuple.Create("P", "2024-01-01", "PR", 26m), Tuple.Create("P", "2024-07-01", "PR", 2m), Tuple.Create("D", "2024-02-01", "PR", 10m) })
			{
				KPZATRLIMITYABSDataSet.KPLimityAbsPracRow r = ds.KPLimityAbsPrac.NewKPLimityAbsPracRow();
				r.NrEwid = 7; r.Rok = 2024; r.TypUmowy = "1"; r.PodstDodat = l.Item1; r.KodSkl = "UW"; r.DataUprawn = DateTime.Parse(l.Item2);
				r.LpZapisu = ++lp; r.Akcja3 = l.Item3; r.LimitDni = l.Item4; r.LimitGodz = 0;
				ds.KPLimityAbsPrac.AddKPLimityAbsPracRow(r);
			}
			// Limit narastająco do 30.06 umów podstawowych: BO 5 i przyznane 26, bez dodatkowej i bez przyznania z 1.07.
			DataRow[] doDnia = KPLimityAbsPracInfraTable.WybierzLimityDataUprawn(7, "1", "P", new DateTime(2024, 6, 30), ds.KPLimityAbsPrac);
			Assert.Equal(new[] { 5m, 26m }, Array.ConvertAll(doDnia, r => ((IKPLimityAbsPracRow)r).LimitDni));
			// The next basic grant after 2024-01-01 is the 2-day one of 2024-07-01; the previous
			// one before 2024-07-01 is expected to be the granted 26, not BO; nothing precedes the
			// first date, and the only additional row has no successor.
			Assert.Equal(2m, ((DataRow)ds.KPLimityAbsPrac.FindNastepnDataUprawn(7, "1", "P", "UW", new DateTime(2024, 1, 1)))["LimitDni"]);
			Assert.Equal(26m, ((DataRow)ds.KPLimityAbsPrac.FindPoprzedDataUprawn(7, "1", "P", "UW", new DateTime(2024, 7, 1)))["LimitDni"]);
			Assert.Null(ds.KPLimityAbsPrac.FindPoprzedDataUprawn(7, "1", "P", "UW", new DateTime(2024, 1, 1)));
			Assert.Null(ds.KPLimityAbsPrac.FindNastepnDataUprawn(7, "1", "D", "UW", new DateTime(2024, 2, 1)));
		}

		[Fact]
		public void WzorPlacUmowyCywilnoprawnejRataZmianaISkladkiEmerytalnoRentowe()
		{
			DostepBd baza = Baza.Dostep();
			KPUCPlaceWzor.SetBaza(baza);
			// A random number in 910000-919999 keeps runs apart; for 912345 the code is "T2345"
			// and the components "T2345W", "T2345V" and "T2345E".
			int nrEwid = new Random().Next(910000, 919999);
			string kod = "T" + nrEwid.ToString().Substring(2);
			string kodW = kod + "W", kodW2 = kod + "V", kodOE = kod + "E";
			// Cleanup runs before the inserts, for leftovers, and in finally.
			Action usun = () =>
			{
				baza.PolBezW("delete from KPUCPlaceWzor where NrEwid=@0", nrEwid, DbType.Int32, 4);
				baza.PolBezW("delete from XSlSkPl where KodSkl in (@0, @1, @2)", kodW, DbType.AnsiString, 10, kodW2, DbType.AnsiString, 10, kodOE, DbType.AnsiString, 10);
			};
			usun();
			try
			{
				// Two components of type W and one of type OE.
				baza.PolBezW("insert into XSlSkPl (KodSkl, TypSkPl) values (@0, 'W'), (@1, 'W'), (@2, 'OE')", kodW, DbType.AnsiString, 10, kodW2, DbType.AnsiString, 10, kodOE, DbType.AnsiString, 10);
				DateTime od = new DateTime(2024, 1, 1), zmiana = new DateTime(2024, 4, 1);
				new KPUCPlaceWzor(nrEwid, '2', "UZ/1", od, kodW, "", null, 0, 0, 0, 1000m, 0, '\0', null, null, "", "", "", "test", DateTime.Now).Dopisz();
				new KPUCPlaceWzor(nrEwid, '2', "UZ/1", zmiana, kodW, "", null, 0, 0, 0, 1200m, 0, '\0', null, null, "", "", "", "test", DateTime.Now).Dopisz();
				new KPUCPlaceWzor(nrEwid, '2', "UZ/1", zmiana, kodW2, "", null, 0, 0, 0, 300m, 0, '\0', null, null, "", "PLN", "", "test", DateTime.Now).Dopisz();
				// Składka emerytalna od 1.01 ważna do 31.03.
				new KPUCPlaceWzor(nrEwid, '2', "UZ/1", od, kodOE, "", null, 0, 0, 0, 9.76m, 0, '\0', null, new DateTime(2024, 3, 31), "", "", "", "test", DateTime.Now).Dopisz();

				// The latest change date is 2024-04-01; the instalment on that date adds both W
				// rows, 1200 + 300 = 1500, and on 2024-01-01 it is 1000, without the 9.76 OE row.
				Assert.Equal(zmiana, KPUCPlaceWzor.DajMaxDataRaty(nrEwid, '2', "UZ/1"));
				Assert.Equal(1500m, KPUCPlaceWzor.DajWartoscRaty(nrEwid, '2', "UZ/1", zmiana));
				Assert.Equal(1000m, KPUCPlaceWzor.DajWartoscRaty(nrEwid, '2', "UZ/1", od));
				// The OE row counts from 2024-01-01 through its end date of 2024-03-31 inclusive,
				// and not on either side.
				Assert.True(KPUCPlaceWzor.CzySaWierszeOEORDlaUmowy(nrEwid, '2', "UZ/1", new DateTime(2024, 3, 31)));
				Assert.False(KPUCPlaceWzor.CzySaWierszeOEORDlaUmowy(nrEwid, '2', "UZ/1", new DateTime(2024, 4, 1)));
				Assert.False(KPUCPlaceWzor.CzySaWierszeOEORDlaUmowy(nrEwid, '2', "UZ/1", new DateTime(2023, 12, 31)));
				// The currency comes from the row that sets "PLN".
				Assert.Equal("PLN", KPUCPlaceWzor.DajSymbolWalutyRachunku(nrEwid, '2', "UZ/1"));

				KPUCPlaceWzor w = KPUCPlaceWzor.DajObiekt(nrEwid, '2', "UZ/1", zmiana, kodW);
				w.wartosc = 1250m;
				w.Modyfikuj();
				// After the update the instalment is 1250 + 300 = 1550.
				Assert.Equal(1550m, KPUCPlaceWzor.DajWartoscRaty(nrEwid, '2', "UZ/1", zmiana));
				Assert.True(KPUCPlaceWzor.CzyIstnieje(nrEwid, '2', "UZ/1", od, kodOE));
				// A contract with no pattern rows gives DateTime.MinValue.
				Assert.Equal(DateTime.MinValue, KPUCPlaceWzor.DajMaxDataRaty(nrEwid, '2', "UZ/2"));
			}
			finally { usun(); }
		}
			[Fact]
		public void NowaUmowaCywilnoprawnaPoczatekPoOstatniejINumerKolejnyWRoku()
		{
			DostepBd baza = Baza.Dostep();
			// An empty permission table; the program menu is initialised with it before CntrlUC is
			// created.
			Uprawnienia upr = new Uprawnienia(new DataTable(), "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			new Infra.Start.MenuProgramu(baza, upr, typeof(KPUCPlaceWzor).Assembly).Inicjuj();
			// A random number in 930000-939999, with a person-register symbol built from its
			// digits, e.g. 931234 gives "T1234".
			int nrEwid = new Random().Next(930000, 939999);
			string sySlow = "T" + nrEwid.ToString().Substring(2);
			Action usun = () =>
			{
				baza.PolBezW("delete from KPKUPiC where NrEwid=@0", nrEwid, DbType.Int32, 4);
				baza.PolBezW("delete from XKOP where NrEwid=@0", nrEwid, DbType.Int32, 4);
			};
			usun();
			try
			{
				baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko) values (@0, @1, 'Testowa')", sySlow, DbType.AnsiString, sySlow.Length, nrEwid, DbType.Int32, 4);
				// An existing UZ contract from 2099-01-01 to 2099-03-31, numbered 2099000041.
				new KPKUPiC('2', nrEwid, "2099000041", 'P', "UZ", new DateTime(2099, 1, 1), new DateTime(2099, 3, 31), new DateTime(2099, 3, 31), null, null, false,
					null, "O", null, null, false, null, 10, 1, 1, null, "test", DateTime.Now).Dopisz();
				CntrlUC uc = new CntrlUC(upr);
				// Następna umowa zlecenia zaczyna się dzień po zakończeniu ostatniej, bez takiej umowy - dziś.
				Assert.Equal(new DateTime(2099, 4, 1), uc.daj_data_roz(nrEwid, "UZ"));
				Assert.Equal(DateTime.Now.Date, uc.daj_data_roz(nrEwid, "UD"));
				// Numer kolejny w roku rozpoczęcia (w rejestrze osoby): po 2099000041 - 2099000042; w roku bez umów - pierwszy.
				Assert.Equal("2099000042", uc.Daj_Kol_NrUm(sySlow, new DateTime(2099, 5, 1), nrEwid, "U"));
				Assert.Equal("2098000001", uc.Daj_Kol_NrUm(sySlow, new DateTime(2098, 5, 1), nrEwid, "U"));
			}
			finally { usun(); }
		}

		[Fact]
		public void BruttoUmowyCywilnoprawnejRachunkiDoDniaIPozostaleRaty()
		{
			DostepBd baza = Baza.Dostep();
			Uprawnienia upr = new Uprawnienia(new DataTable(), "Płacowa", "PLACE", "INFRA", null);
			upr.SetBaza(baza);
			new Infra.Start.MenuProgramu(baza, upr, typeof(KPUCPlaceWzor).Assembly).Inicjuj();
			// A random number in 920000-929999; the component code is "T" + its last four digits +
			// "B".
			int nrEwid = new Random().Next(920000, 929999);
			string kodW = "T" + nrEwid.ToString().Substring(2) + "B";
			Action usun = () =>
			{
				foreach (string t in new[] { "KPUCPlaceWzor", "KPUCRachunki", "KPUCRachSkl", "KPKUPiC" })
					baza.PolBezW("delete from " + t + " where NrEwid=@0", nrEwid, DbType.Int32, 4);
				baza.PolBezW("delete from XSlSkPl where KodSkl=@0", kodW, DbType.AnsiString, 10);
			};
			usun();
			try
			{
				baza.PolBezW("insert into XSlSkPl (KodSkl, TypSkPl) values (@0, 'W')", kodW, DbType.AnsiString, 10);
				// Umowa zlecenie na 4 raty do 30.06; rachunki 31.01 i 29.02 po 1000, trzeci 31.03 po dniu obliczenia.
				KPKUPiC umowa = new KPKUPiC('2', nrEwid, "UZ/T", 'P', "UZ", new DateTime(2024, 1, 1), new DateTime(2024, 6, 30), DateTime.MinValue, null, null, false,
					null, "O", null, null, false, null, 28, 4, 1, null, "test", DateTime.Now);
				umowa.Dopisz();
				int nr = 0;
				// Three bills of 1000, dated 2024-01-31, 02-29 and 03-31, each with one line.
				foreach (DateTime d in new[] { new DateTime(2024, 1, 31), new DateTime(2024, 2, 29), new DateTime(2024, 3, 31) })
				{
					nr++;
					new KPUCRachunki(nrEwid, '2', "UZ/T", d, nr, "UZ/T/" + nr, false, 'G', "", "test", DateTime.Now).Dopisz();
					new KPUCRachSkl(nrEwid, '2', "UZ/T", d, nr, d, kodW, "", "", null, 0, 0, 0, 1000m, 0, null, null, null, "", "", "10", null, 0, "test", DateTime.Now).Dopisz();
				}
				// Wzór: 1000 od 1.01, od 1.03 rata 1200.
				new KPUCPlaceWzor(nrEwid, '2', "UZ/T", new DateTime(2024, 1, 1), kodW, "", null, 0, 0, 0, 1000m, 0, '\0', null, null, "", "", "", "test", DateTime.Now).Dopisz();
				new KPUCPlaceWzor(nrEwid, '2', "UZ/T", new DateTime(2024, 3, 1), kodW, "", null, 0, 0, 0, 1200m, 0, '\0', null, null, "", "", "", "test", DateTime.Now).Dopisz();

				// The sum object for bill 1 of 2024-01-31 holds its 1000.
				Assert.Equal(1000m, new KP_UC_RACH_SUMY(upr, umowa, 1, new DateTime(2024, 1, 31)).brutto);
				// Do 29.02 wystawiono 2 rachunki (2000), pozostałe 2 raty po 1200.
				Assert.Equal(4400m, KP_UC_RACH_SUMY.KP_UC_BRUTTO_SUMA(umowa, new DateTime(2024, 2, 29), upr));
				// On 2024-03-31 three bills give 3000, and the one remaining instalment at the
				// latest rate adds 1200, for 4200.
				Assert.Equal(3000m + 1200m, KP_UC_RACH_SUMY.KP_UC_BRUTTO_SUMA(umowa, new DateTime(2024, 3, 31), upr));
				// Umowa bez daty "do": brutto to sama rata.
				umowa.dataUmowyDo = DateTime.MinValue;
				Assert.Equal(1200m, KP_UC_RACH_SUMY.KP_UC_BRUTTO_SUMA(umowa, new DateTime(2024, 2, 29), upr));
			}
			finally { usun(); }
		}
	}
}
