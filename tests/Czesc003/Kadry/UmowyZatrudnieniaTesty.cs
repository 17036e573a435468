// Reguły, na których stoi okno zatrudnienia (CtrlKPZATR i jego zakładki) i umowy cywilnoprawne części 003:
// wybór umowy ważnej w dniu i pierwszej/ostatniej w okresie z tabeli umów zbioru KPZATRDataSet (faktyczny koniec umowy:
// data zakończenia, bez niej data "do", bez obu - umowa otwarta), wpis historii umowy w dniu wg maski typów zmian,
// oraz wzór płac umowy cywilnoprawnej (KPUCPlaceWzor: rata z składników wypłaty, najpóźniejsza zmiana wzoru, składki
// emerytalno-rentowe w dniu z końcem ważności). Wiersze własne testu: losowy numer ewidencyjny i kody składników.
using System;
using System.Data;
using Infra.Bazy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPZATR;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class UmowyZatrudnieniaTesty
	{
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
			foreach (var w in new[] { Tuple.Create("2021-01-01", "U"), Tuple.Create("2021-03-01", "A"), Tuple.Create("2021-04-01", "P"), Tuple.Create("2021-06-30", "Z") })
			{
				KPZATRDataSet.KPKHPRow r = ds.KPKHP.NewKPKHPRow();
				r.NrEwid = 7; r.TypUmowy = "1"; r.NrUmowy = "A"; r.DataZmiany = DateTime.Parse(w.Item1); r.TypZmiany = w.Item2;
				ds.KPKHP.AddKPKHPRow(r);
			}
			KPKUPiC umowa = new KPKUPiC('1', 7, "A");
			DataRow wpis = (DataRow)ds.KPKHP.WyszukajZapisDataZmiany(umowa, "AU", new DateTime(2021, 7, 1));
			Assert.Equal(new DateTime(2021, 3, 1), (DateTime)wpis["DataZmiany"]);
			Assert.Equal("U", ((DataRow)ds.KPKHP.WyszukajZapisDataZmiany(umowa, "AU", new DateTime(2021, 2, 28)))["TypZmiany"]);
			Assert.Null(ds.KPKHP.WyszukajZapisDataZmiany(umowa, "AU", new DateTime(2020, 12, 31)));
			ds.KPKHP.UsunZapisyUmowy(7, "1", "A");
			Assert.Equal(0, ds.KPKHP.Rows.Count);
		}

		[Fact]
		public void WzorPlacUmowyCywilnoprawnejRataZmianaISkladkiEmerytalnoRentowe()
		{
			DostepBd baza = Baza.Dostep();
			KPUCPlaceWzor.SetBaza(baza);
			int nrEwid = new Random().Next(910000, 919999);
			string kod = "T" + nrEwid.ToString().Substring(2);
			string kodW = kod + "W", kodW2 = kod + "V", kodOE = kod + "E";
			Action usun = () =>
			{
				baza.PolBezW("delete from KPUCPlaceWzor where NrEwid=@0", nrEwid, DbType.Int32, 4);
				baza.PolBezW("delete from XSlSkPl where KodSkl in (@0, @1, @2)", kodW, DbType.AnsiString, 10, kodW2, DbType.AnsiString, 10, kodOE, DbType.AnsiString, 10);
			};
			usun();
			try
			{
				baza.PolBezW("insert into XSlSkPl (KodSkl, TypSkPl) values (@0, 'W'), (@1, 'W'), (@2, 'OE')", kodW, DbType.AnsiString, 10, kodW2, DbType.AnsiString, 10, kodOE, DbType.AnsiString, 10);
				DateTime od = new DateTime(2024, 1, 1), zmiana = new DateTime(2024, 4, 1);
				new KPUCPlaceWzor(nrEwid, '2', "UZ/1", od, kodW, "", null, 0, 0, 0, 1000m, 0, '\0', null, null, "", "", "", "test", DateTime.Now).Dopisz();
				new KPUCPlaceWzor(nrEwid, '2', "UZ/1", zmiana, kodW, "", null, 0, 0, 0, 1200m, 0, '\0', null, null, "", "", "", "test", DateTime.Now).Dopisz();
				new KPUCPlaceWzor(nrEwid, '2', "UZ/1", zmiana, kodW2, "", null, 0, 0, 0, 300m, 0, '\0', null, null, "", "PLN", "", "test", DateTime.Now).Dopisz();
				// Składka emerytalna od 1.01 ważna do 31.03.
				new KPUCPlaceWzor(nrEwid, '2', "UZ/1", od, kodOE, "", null, 0, 0, 0, 9.76m, 0, '\0', null, new DateTime(2024, 3, 31), "", "", "", "test", DateTime.Now).Dopisz();

				Assert.Equal(zmiana, KPUCPlaceWzor.DajMaxDataRaty(nrEwid, '2', "UZ/1"));
				Assert.Equal(1500m, KPUCPlaceWzor.DajWartoscRaty(nrEwid, '2', "UZ/1", zmiana));
				Assert.Equal(1000m, KPUCPlaceWzor.DajWartoscRaty(nrEwid, '2', "UZ/1", od));
				Assert.True(KPUCPlaceWzor.CzySaWierszeOEORDlaUmowy(nrEwid, '2', "UZ/1", new DateTime(2024, 3, 31)));
				Assert.False(KPUCPlaceWzor.CzySaWierszeOEORDlaUmowy(nrEwid, '2', "UZ/1", new DateTime(2024, 4, 1)));
				Assert.False(KPUCPlaceWzor.CzySaWierszeOEORDlaUmowy(nrEwid, '2', "UZ/1", new DateTime(2023, 12, 31)));
				Assert.Equal("PLN", KPUCPlaceWzor.DajSymbolWalutyRachunku(nrEwid, '2', "UZ/1"));

				KPUCPlaceWzor w = KPUCPlaceWzor.DajObiekt(nrEwid, '2', "UZ/1", zmiana, kodW);
				w.wartosc = 1250m;
				w.Modyfikuj();
				Assert.Equal(1550m, KPUCPlaceWzor.DajWartoscRaty(nrEwid, '2', "UZ/1", zmiana));
				Assert.True(KPUCPlaceWzor.CzyIstnieje(nrEwid, '2', "UZ/1", od, kodOE));
				Assert.Equal(DateTime.MinValue, KPUCPlaceWzor.DajMaxDataRaty(nrEwid, '2', "UZ/2"));
			}
			finally { usun(); }
		}
	}
}
