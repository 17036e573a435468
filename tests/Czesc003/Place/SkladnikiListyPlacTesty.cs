// Testy reguł składników list płac (Infra.KP.Dziedzinowa.KPWyplatySkladniki), na których stoją obliczenia
// list płac (sumy SS_*, SK_* algorytmów) i cofanie etapów: zakresy sumowania (lista, miesiąc obrachunku,
// miesiąc kalendarzowy daty wypłaty), wartość wg miary ewidencyjnej i waluty sumowania, składniki klucza
// "0000003" z minusem, usuwanie składników etapu. Wiersze własne testu: osoba 900971, składniki TZ*,
// klucz TZK, lipiec 1990; usuwane na końcu. Oraz wybór osób na listę wg umów: umowy ważne w miesiącu, grupa
// umów rejestru, komórka z warunków zatrudnienia. Przeniesienie składnika na listę bez tej osoby przelicza
// etap osoby i rejestru listy docelowej; kopiowanie składnika z listy na listę bierze tylko wiersze listy źródłowej.
// Baza: 000_Infra/baza.sh.
using System;
using System.Linq;
using Infra.Bazy;
using Infra.KP.Dziedzinowa;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.XKPSlowniki;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Shares the "Czesc003" collection, so it never runs in parallel with the other classes that
	/// use the same database.
	/// </summary>
	[Collection("Czesc003")]
	public class SkladnikiListyPlacTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		/// <summary>
		/// July 1990 is the month of obrach for every list this class writes.
		/// </summary>
		readonly RokMiesiac lipiec = new RokMiesiac(1990, 7);

		/// <summary>
		/// The static domain classes get the test's connection before any call; Usun clears
		/// leftovers of an earlier run before the rows below are written.
		/// </summary>
		public SkladnikiListyPlacTesty()
		{
			KPWyplatySkladniki.SetBaza(baza);
			XSlSkPl.SetBaza(baza);
			KPOpisKlZal.SetBaza(baza);
			// Bazy klas dziedzinowych jak po starcie programu (lista, osoby, umowy), także gdy klasa testów biegnie sama.
			Infra.Bezpieczenstwo.Uprawnienia prawa = new Infra.Bezpieczenstwo.Uprawnienia(new System.Data.DataTable(), "Płacowa", "PLACE", "INFRA", null);
			prawa.SetBaza(baza);
			new Infra.Start.MenuProgramu(baza, prawa, typeof(KPWyplatySkladniki).Assembly).Inicjuj();
			Usun();
			// TZS1 has measure K, TZW1 and TZW2 have measure W; key TZK holds all three, key
			// "0000003" holds only TZW2.
			baza.PolBezW("insert into XSlSkPl (KodSkl, RodzajMiaryEw) values ('TZS1', 'K'), ('TZW1', 'W'), ('TZW2', 'W')");
			baza.PolBezW("insert into KPOpisKlZal (KodKlucza, KodSkl) values ('TZK', 'TZS1'), ('TZK', 'TZW1'), ('TZK', 'TZW2'), ('0000003', 'TZW2')");
			// Lista 1 wypłacona w sierpniu, lista 2 w lipcu; obie z lipca obrachunkowego.
			baza.PolBezW("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, DataWyplaty) values (1, 'P', 1990, 7, 1, '1990-08-05'), (1, 'P', 1990, 7, 2, '1990-07-28')");
			// Rows as (list, position, code, WartoscLP, WartoscBilansowa, WartoscWalutyLP, stage):
			// list 1 has TZS1 100, TZW1 10/40/10 and TZW2 0/5/2, the last two at stage 21; list 2
			// has TZS1 50.
			Skladnik(1, 1, "TZS1", 100, 0, 0, "10");
			Skladnik(1, 2, "TZW1", 10, 40, 10, "21");
			Skladnik(1, 3, "TZW2", 0, 5, 2, "21");
			Skladnik(2, 1, "TZS1", 50, 0, 0, "10");
		}

		/// <summary>
		/// Inserts one component row with OkresO 1, register P, July 1990, person 900971, contract
		/// U1 and type '1'; poz becomes IdPozycjiLP.
		/// </summary>
		void Skladnik(int lista, int poz, string kod, decimal lp, decimal bil, decimal wal, string etap)
		{
			baza.PolBezW("insert into KPWyplatySkladniki (OkresO, RejestrLP, RokObrach, McObrach, NrListy, IdPozycjiLP, NrEwid, NrUmowyWyplaty, TypUmowy, KodSkPl, WartoscLP, WartoscBilansowa, WartoscWalutyLP, PochodzenieEtap)"
				+ " values (1, 'P', 1990, 7, @0, @1, 900971, 'U1', '1', @2, @3, @4, @5, @6)",
				lista, System.Data.DbType.Int32, 4, poz, System.Data.DbType.Int32, 4, kod, System.Data.DbType.AnsiString, kod.Length,
				lp, System.Data.DbType.Decimal, 8, bil, System.Data.DbType.Decimal, 8, wal, System.Data.DbType.Decimal, 8, etap, System.Data.DbType.AnsiString, etap.Length);
		}

		/// <summary>
		/// KPWyplatyRejestr rows go for every July 1990 list of register P, so list 3 written by
		/// the copy test is removed as well.
		/// </summary>
		void Usun()
		{
			baza.PolBezW("delete from KPWyplatySkladniki where NrEwid=900971");
			baza.PolBezW("delete from KPWyplatyOsoby where NrEwid=900971");
			baza.PolBezW("delete from KPWyplatyRejestr where OkresO=1 AND RejestrLP='P' AND RokObrach=1990 AND McObrach=7");
			baza.PolBezW("delete from KPOpisKlZal where KodSkl like 'TZ%'");
			baza.PolBezW("delete from XSlSkPl where KodSkl like 'TZ%'");
			foreach (string t in new[] { "KPKHP", "KPKUPiC" })
				baza.PolBezW("delete from " + t + " where NrEwid between 900971 and 900973");
			baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid between 900971 and 900973");
		}

		public void Dispose() { Usun(); }

		[Fact]
		public void SumyWgZakresuMiaryIKlucza()
		{
			// TZS1 on list 1 with 'B' gives 100 although its WartoscBilansowa is 0, so measure K
			// sums WartoscLP.
			Assert.Equal(100m, KPWyplatySkladniki.SumujSkladnikZJednejListy_SS_LP(900971, 'P', lipiec, 1, "TZS1", 'B'));
			// The last argument changes the month-of-obrach sum: 1 gives only list 2's 50, while 9
			// gives both lists, 100 + 50 = 150.
			Assert.Equal(50m, KPWyplatySkladniki.SumujSkladnikZMcaObrach_SS_MO(900971, 'P', lipiec, "TZS1", 'B', 1));
			Assert.Equal(150m, KPWyplatySkladniki.SumujSkladnikZMcaObrach_SS_MO(900971, 'P', lipiec, "TZS1", 'B', 9));
			// August as the calendar month catches only list 1, paid on 1990-08-05, although it
			// belongs to July of obrach.
			Assert.Equal(100m, KPWyplatySkladniki.SumujSkladnikZMcaKal_SS_MK(900971, 'P', new RokMiesiac(1990, 8), "TZS1", 'B', null));
			// For measure W, 'B' takes WartoscBilansowa (40) and 'L' takes WartoscWalutyLP (10).
			Assert.Equal(40m, KPWyplatySkladniki.SumujSkladnikZJednejListy_SS_LP(900971, 'P', lipiec, 1, "TZW1", 'B'));
			Assert.Equal(10m, KPWyplatySkladniki.SumujSkladnikZJednejListy_SS_LP(900971, 'P', lipiec, 1, "TZW1", 'L'));
			// Klucz: TZS1 wg WartoscLP, TZW1 i TZW2 walutowe; TZW2 jest w kluczu "0000003", więc z minusem.
			Assert.Equal(135m, KPWyplatySkladniki.SumujSkladnikNalDoKluczaListy_SK_LP(900971, 'P', lipiec, 1, "TZK", 'B', ""));
			// With 'B' the key gives 100 + 40 − 5 = 135; with 'L' it gives 100 + 10 − 2 = 108,
			// while WartoscLP would have subtracted 0 and given 110.
			Assert.Equal(108m, KPWyplatySkladniki.SumujSkladnikNalDoKluczaListy_SK_LP(900971, 'P', lipiec, 1, "TZK", 'L', "U1"));
			// Over the whole year both July lists count: 135 + 50 = 185.
			Assert.Equal(185m, KPWyplatySkladniki.SumujSkladnikNalDoKluczaZRokuObrach_SK_MO(900971, 'P', 1990, "TZK", 'B'));
		}

		[Fact]
		public void WyborOsobWgUmowWaznychWMiesiacu()
		{
			KPWyplatyOsoby.SetBaza(baza);
			// 900971 has an open type-1 contract from January, 900972 a type-2 contract from 10
			// July, and 900973 a contract that ended on 30 June.
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', 900971, 'Lipcowa', 'Ala'), ('XKP', 900972, 'Zlecona', 'Ola'), ('XKP', 900973, 'Dawna', 'Ela')");
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, DataUmowyOd) values ('1', 900971, 'U1', 'P', '1990-01-01'), ('2', 900972, 'C1', 'P', '1990-07-10')");
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, DataUmowyOd, DataZakoncz) values ('1', 900973, 'U3', 'P', '1990-01-01', '1990-06-30')");
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Komorka, Etat) values (900971, '1', 'U1', '1990-01-01', 'U', 'K1', '001/001'), (900971, '1', 'U1', '1990-08-01', 'A', 'K2', '001/001')");

			Infra.KP.ListaPlac.Rejestr.DSKPLpWyborOsob ds = new Infra.KP.ListaPlac.Rejestr.DSKPLpWyborOsob();
			KPWyplatyOsoby.DajOsobyDoWyboruDoListyPlacWgKupic('P', lipiec, null, null, null, null, null, 1, 1, ds.WyborOsob);
			var osoby = ds.WyborOsob.Where(r => r.NrEwid >= 900971 && r.NrEwid <= 900973).ToList();
			// Only 900971 comes back for register P, with unit K1 from its history, because the
			// change to K2 is dated 1 August.
			Assert.Single(osoby);
			Assert.Equal("U1/K1/Lipcowa Ala", osoby[0].NrUmowy + "/" + osoby[0].Komorka + "/" + osoby[0].NazwiskoImie);
			KPWyplatyOsoby.DajOsobyDoWyboruDoListyPlacWgKupic('C', lipiec, null, null, null, null, null, 1, 1, ds.WyborOsob);
			// The same table is filled again for register C and must then hold 900972 alone, so
			// the row from the first call must not remain.
			Assert.Equal(new[] { 900972 }, ds.WyborOsob.Where(r => r.NrEwid >= 900971 && r.NrEwid <= 900973).Select(r => r.NrEwid).ToArray());
		}

		[Fact]
		public void CofniecieEtapuUsuwaTylkoJegoSkladniki()
		{
			Assert.Equal("21", KPWyplatySkladniki.DajMaksymalnyEtapDlaRejestruOsoby(1, 'P', lipiec, 1, 900971, "U1"));
			// Withdrawing removes the stage-21 rows TZW1 and TZW2, which leaves 10 as the
			// register's highest stage.
			KPWyplatySkladniki.WycofajEtapListyPlac2x(1, 'P', lipiec, 1, 900971, "U1");
			Assert.Equal("10", KPWyplatySkladniki.DajMaksymalnyEtapDlaRejestru(1, 'P', lipiec, 1, null));
			Assert.Null(KPWyplatySkladniki.DajObiektyDlaSkladnika(1, 'P', lipiec, 1, 900971, "TZW1"));
			// The stage-10 TZS1 rows stay, both on list 1 (value 100) and on list 2.
			Assert.True(KPWyplatySkladniki.CzyIstnieje(1, 'P', 1990, 7, 1, 900971, "U1", "TZS1"));
			Assert.Equal(100m, KPWyplatySkladniki.DajObiektDlaSkladnika(1, 'P', lipiec, 1, 900971, "TZS1", "").wartoscLP);
			Assert.True(KPWyplatySkladniki.CzyIstnieje(1, 'P', 1990, 7, 2, 900971, "U1", "TZS1"));
		}

		[Fact]
		public void PrzeniesienieSkladnikaNaListeBezOsobyPrzeliczaEtapListyDocelowej()
		{
			KPWyplatyOsoby.SetBaza(baza);
			// The person's row on list 1 at stage 21 is the source; list 2 has no row for this
			// person.
			baza.PolBezW("insert into KPWyplatyOsoby (OkresO, RejestrLP, RokObrach, McObrach, NrListy, NrEwid, NrUmowyWyplaty, TypUmowy, PodsDodat, Etap) values (1, 'P', 1990, 7, 1, 900971, 'U1', '1', 'P', '21')");
			System.Data.DataTable t = new System.Data.DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			// The permission table has no rows, so no module is granted; the controller method is
			// called directly.
			Infra.Bezpieczenstwo.Uprawnienia upr = new Infra.Bezpieczenstwo.Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			upr.SetBaza(baza);
			KPWyplatyOsoby zrodlo = KPWyplatyOsoby.DajObiektBezTypuUmowy(1, 'P', 1990, 7, 1, 900971, "U1");
			// Składnik etapu 10 idzie na listę 2, na której osoba (etap 21 na liście 1) nie ma jeszcze wiersza.
			new Infra.KP.ListaPlac.CntrlListaPlac(upr).KPWyplatyPrzeniesSkladniki(zrodlo, 2, KPWyplatySkladniki.DajObiektDlaSkladnika(1, 'P', lipiec, 1, 900971, "TZS1", ""));
			// After the move, the person row created on list 2 and list 2's register entry both
			// carry stage 10, the stage of the moved component, while list 1 stays at 21.
			Assert.Equal("10", KPWyplatyOsoby.DajObiektBezTypuUmowy(1, 'P', 1990, 7, 2, 900971, "U1").etap);
			Assert.Equal(10, baza.PolDajInt("select Etap from KPWyplatyRejestr where OkresO=1 AND RejestrLP='P' AND RokObrach=1990 AND McObrach=7 AND NrListy=2"));
			Assert.Equal("21", KPWyplatyOsoby.DajObiektBezTypuUmowy(1, 'P', 1990, 7, 1, 900971, "U1").etap);
		}

		[Fact]
		public void KopiowanieSkladnikaBierzeWierszeTylkoZListyZrodlowej()
		{
			// Lista 3 lipca z osobą; składnik TZS1 jest na liście 1 (100) i 2 (50), kopiowany z listy 2.
			baza.PolBezW("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, DataWyplaty) values (1, 'P', 1990, 7, 3, '1990-07-30')");
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, DataUmowyOd) values ('1', 900971, 'U1', 'P', '1990-01-01')");
			baza.PolBezW("insert into KPWyplatyOsoby (OkresO, RejestrLP, RokObrach, McObrach, NrListy, NrEwid, NrUmowyWyplaty, TypUmowy, PodsDodat, Etap) values (1, 'P', 1990, 7, 3, 900971, 'U1', '1', 'P', '10')");
			// Sets the remaining component columns to fixed values on every row of person 900971
			// before the copy.
			baza.PolBezW("update KPWyplatySkladniki set PodstDodat='P', NrUmowy='U1', OpisPzycji='Wg umowy', KursDoWalutyBilansowej=1, KursDoWalutyLP=1, SymbDokPlac='', NrDokumZrodlo='',"
				+ " KolejnoscObliczania=1, KolejnoscPotracania=0, IloscDniPracy=0, DniRobAbsencji=0, GodzRobAbsencji=0, IndeksK=0 where NrEwid=900971");
			System.Data.DataTable t = new System.Data.DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			Infra.Bezpieczenstwo.Uprawnienia upr = new Infra.Bezpieczenstwo.Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			upr.SetBaza(baza);
			// Target list 3 is passed first and source list 2 second; the result of 50, not 150,
			// shows that list 1's 100 is not copied along.
			new Infra.KP.ListaPlac.CntrlListaPlac(upr).KopiujSkladnikZListyDoListy(KPWyplatyRejestr.DajObiekt(1, 'P', 1990, 7, 3), KPWyplatyRejestr.DajObiekt(1, 'P', 1990, 7, 2), "TZS1", false);
			Assert.Equal(50m, KPWyplatySkladniki.SumujSkladnikZJednejListy_SS_LP(900971, 'P', lipiec, 3, "TZS1", 'B'));
		}
	}
}
