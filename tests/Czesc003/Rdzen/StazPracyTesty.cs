// Reguła wyliczania stażu pracy w oknie zatrudnienia (CtrlKPZATR_STAZ.KPDodajUP): do stażu danego rodzaju liczą się dni
// zakończonych umów, których staż tego rodzaju zaliczono (KPUPStaz, 'T'), bez okresów absencji odliczanych od stażu
// (KPAbsencStaz, 'T'); umowa niezaliczona i absencja nieodliczana nie zmieniają wyniku. Łączenie okresów (KPDodajPrzedzialy)
// pomija okres zaczęty po dacie bazowej. Stawka za staż (KPSkladniki_Daj_Staz, tryb '3') przy ciągłości od 29 lutego
// w lutym roku nieprzestępnego. Wiersze własne testu: osoba 9402, rodzaj stażu 94.
using System;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPZATR;
using Infra.Start;
using Infra.Typy;
using Infra.XInfra.XKPSlowniki;
using System.Data;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class StazPracyTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly Uprawnienia upr;

		public StazPracyTesty()
		{
			Dispose();
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, DataUmowyDo, DataZakoncz) values"
				+ " ('1', 9402, 'T9S/1', 'P', '', '2020-01-01', '2020-12-31', '2020-12-31'), ('1', 9402, 'T9S/2', 'P', '', '2021-01-01', '2021-06-30', '2021-06-30')");
			baza.PolBezW("insert into KPUPStaz (NrEwid, TypUmowy, NrUmowy, RodzStazu, Zalicz) values (9402, '1', 'T9S/1', 1, 'T'), (9402, '1', 'T9S/2', 1, 'N')");
			baza.PolBezW("insert into KPAbsencStaz (RodzStazu, NrEwid, PodstDodat, KodAbsencji, OdlOkrOd, OdlOkrDo, Odlicz, TypUmowy, NrUmowy) values"
				+ " (1, 9402, 'P', 'T9A', '2020-03-01', '2020-03-10', 'T', '1', 'T9S/1'), (1, 9402, 'P', 'T9A', '2020-05-01', '2020-05-31', 'N', '1', 'T9S/1')");
			DataTable t = new DataTable();
			t.Columns.Add("Permission"); t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			upr = new Uprawnienia(t, "Kadrowa", "T9STAZ", "INFRA", null);
			upr.SetBaza(baza);
			new MenuProgramu(baza, upr, typeof(CtrlKPZATR_STAZ).Assembly).Inicjuj();
		}

		public void Dispose()
		{
			baza.PolBezW("delete from KPStazTWymiary where RodzStazu=94");
			baza.PolBezW("delete from KPAbsencStaz where NrEwid=9402");
			baza.PolBezW("delete from KPUPStaz where NrEwid=9402");
			baza.PolBezW("delete from KPKUPiC where NrEwid=9402");
		}

		[Fact]
		public void StazUmowZaliczonychBezAbsencjiOdliczonych()
		{
			CtrlKPZATR_STAZ staz = new CtrlKPZATR_STAZ(CtrlKPZATR.DajUchwyt(upr));
			PrzedzialCzasu[] przedzialy;
			int dniZatrudnienia, dniPracy;
			Assert.True(staz.KPDodajUP(9402, '1', 1, 'P', new DateTime(2022, 1, 1), out przedzialy, out dniZatrudnienia, out dniPracy));
			Assert.Equal(366, dniZatrudnienia);
			Assert.Equal(356, dniPracy);
		}

		[Fact]
		public void LaczenieOkresowPomijaOkresPoDacieBazowej()
		{
			// Data bazowa 1.01.2021: rok 2020 liczy się 366 dniami, okres z marca 2021 wcale.
			CtrlKPZATR_STAZ staz = new CtrlKPZATR_STAZ(CtrlKPZATR.DajUchwyt(upr));
			PrzedzialCzasu[] wynik;
			int dni;
			Assert.True(staz.KPDodajPrzedzialy(new DateTime(2021, 1, 1), new[] { new PrzedzialCzasu(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31)) },
				new[] { new PrzedzialCzasu(new DateTime(2021, 3, 1), new DateTime(2021, 3, 31)) }, out wynik, out dni));
			Assert.Equal(1, wynik.Length);
			Assert.Equal(366, dni);
		}

		[Fact]
		public void StawkaStazuPrzyCiaglosciOd29LutegoWLutymRokuNieprzestepnego()
		{
			// Ciągłość od 29.02.2000, zmiana 10.02.2023: rocznica 28.02, więc stawka ze stażu do końca stycznia (22 lata 11 mies.).
			baza.PolBezW("insert into KPUPStaz (NrEwid, TypUmowy, NrUmowy, RodzStazu, Zalicz, DataCiagl, NrTablicySt) values (9402, '1', 'T9S/1', 94, 'T', '2000-02-29', 1)");
			baza.PolBezW("insert into KPStazTWymiary (RodzStazu, NrTablicySt, DataZmiany, StazMin, StazMax, Wymiar) values (94, 1, '2000-01-01', 0, 23, 10), (94, 1, '2000-01-01', 23, 99, 20)");
			KPStazNaglowki nag = new KPStazNaglowki { rodzStazu = 94, dzienObliczWymiaruPlace = '3' };
			decimal wymiar;
			CtrlKPZATR_STAZ.KPSkladniki_Daj_Staz(false, nag, 9402, '1', "T9S/1", new DateTime(2023, 2, 10), out wymiar);
			Assert.Equal(10M, wymiar);
		}
	}
}
