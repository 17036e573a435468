// Test warstwy danych zatrudnienia części 003 (DaneZatrudnienie przez CntrlZatrudnienie, tak jak go
// wołają CntrlPPK i CntrlAbsencje): umowa następna w ciągu, wymiary etatu w okresie z historii
// pracy KPKHP i umowy opłacające składkę emerytalną wg zasad KPSlSklZUS. Wiersze własne testu:
// osoby 900311-900312, tytuł ubezpieczenia '9T01'. Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPZATR.DostepDoDanych;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.Testy.ZrodlaObiektow;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class ZatrudnienieTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		void Usun()
		{
			baza.PolBezW("delete from KPKUPiC where NrEwid between 900311 and 900312");
			baza.PolBezW("delete from KPKHP where NrEwid between 900311 and 900312");
			baza.PolBezW("delete from KPKUPiCUZUS where NrEwid between 900311 and 900312");
			baza.PolBezW("delete from KPSlSklZUS where KodUbZUS='9T01'");
		}

		void Umowa(int nrEwid, string nrUmowy, string od, string @do)
		{
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, DataUmowyDo) values ('1', @0, @1, 'P', 'UP', @2, @3)",
				nrEwid, System.Data.DbType.Int32, 4, nrUmowy, System.Data.DbType.AnsiString, 20,
				DateTime.Parse(od), System.Data.DbType.DateTime, 8, DateTime.Parse(@do), System.Data.DbType.DateTime, 8);
		}

		void Historia(int nrEwid, string nrUmowy, string data, char typZmiany, string etat)
		{
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Etat) values (@0, '1', @1, @2, @3, @4)",
				nrEwid, System.Data.DbType.Int32, 4, nrUmowy, System.Data.DbType.AnsiString, 20,
				DateTime.Parse(data), System.Data.DbType.DateTime, 8, typZmiany.ToString(), System.Data.DbType.AnsiString, 1,
				etat, System.Data.DbType.AnsiString, 10);
		}

		public ZatrudnienieTesty()
		{
			Usun();
			KPKUPiC.SetBaza(baza);
			KPKHP.SetBaza(baza);
			TworzaceZrodloObiektow zrodlo = new TworzaceZrodloObiektow();
			zrodlo.RejestrujTyp<IDaneZatrudnienie>(() => new DaneZatrudnienie(baza));
			IoC.DodajZrodloObiektow("Test003Zatr", zrodlo);

			// Osoba 900311: dwie umowy o pracę jedna po drugiej; etat 1/2, od 1 marca 2024 aneks na 1/1.
			Umowa(900311, "T/1", "2024-01-01", "2024-06-30");
			Umowa(900311, "T/2", "2024-07-01", "2024-12-31");
			Historia(900311, "T/1", "2024-01-01", 'U', "001/002");
			Historia(900311, "T/1", "2024-03-01", 'A', "001/001");
			Historia(900311, "T/2", "2024-07-01", 'U', "001/001");
			// Osoba 900312: umowa z tytułem '9T01', dla którego składki emerytalnej nie opłaca nikt.
			Umowa(900312, "T/3", "2024-01-01", "2024-12-31");
			baza.PolBezW("insert into KPKUPiCUZUS (TypUmowy, NrEwid, NrUmowy, KodUbZUS, OkresOd, StatusUb) values ('1', 900311, 'T/2', '9T01', '2024-07-01', '0')");
			baza.PolBezW("insert into KPKUPiCUZUS (TypUmowy, NrEwid, NrUmowy, KodUbZUS, OkresOd, StatusUb) values ('1', 900312, 'T/3', '9T01', '2024-01-01', '1')");
			baza.PolBezW("insert into KPSlSklZUS (KodUbZUS, StatusUb, TypSkladki, DataZmiany, ObowPlatnik, ObowUbezp) values ('9T01', '0', 'OE', '2000-01-01', 'O', 'O')");
			baza.PolBezW("insert into KPSlSklZUS (KodUbZUS, StatusUb, TypSkladki, DataZmiany, ObowPlatnik, ObowUbezp) values ('9T01', '1', 'OE', '2000-01-01', 'O', 'O')");
			// Od 2020 r. dla statusu '1' składka emerytalna przestaje być opłacana: liczy się ostatnia zmiana.
			baza.PolBezW("insert into KPSlSklZUS (KodUbZUS, StatusUb, TypSkladki, DataZmiany, ObowPlatnik, ObowUbezp) values ('9T01', '1', 'OE', '2020-01-01', 'N', 'N')");
		}

		public void Dispose()
		{
			IoC.UsunZrodloObiektow("Test003Zatr");
			Usun();
		}

		[Fact]
		public void UmowaNastepnaIWymiaryEtatuZHistoriiPracy()
		{
			CntrlZatrudnienie cntrl = new CntrlZatrudnienie(null);
			UmowaIdentyfikator pierwsza = new UmowaIdentyfikator(900311, TypUmowyEnum.UmowaOPrace, "T/1");
			Assert.Equal("T/2", cntrl.DajNastepnaUmowe(pierwsza).NrUmowy);
			Assert.Null(cntrl.DajNastepnaUmowe(new UmowaIdentyfikator(900311, TypUmowyEnum.UmowaOPrace, "T/2")));
			Assert.Equal("T/1", cntrl.DajPierwszaUmoweWCiaglosci(new UmowaIdentyfikator(900311, TypUmowyEnum.UmowaOPrace, "T/2")).NrUmowy);

			// Luty - kwiecień: 1/2 do końca lutego, potem 1/1 (zmiany obu umów w jednym ciągu).
			var wymiary = cntrl.DajWymiaryEtatuWOkresie(900311, '1', 'P', new PrzedzialCzasu(new DateTime(2024, 2, 1), new DateTime(2024, 4, 30)));
			Assert.Equal(2, wymiary.Length);
			Assert.Equal(0.5m, wymiary[0].WymiarEtatu.DecimalEtat);
			Assert.Equal(new DateTime(2024, 2, 1), wymiary[0].Okres.DataOd);
			Assert.Equal(new DateTime(2024, 2, 29), wymiary[0].Okres.DataDo);
			Assert.Equal(1m, wymiary[1].WymiarEtatu.DecimalEtat);
			Assert.Equal(new DateTime(2024, 4, 30), wymiary[1].Okres.DataDo);

			var zmiany = KPKHP.DajZmianyWarunkowZatrudnienia(900311, '1', 'P', null);
			Assert.Equal(new DateTime?[] { new DateTime(2024, 3, 1), new DateTime(2024, 7, 1), null }, zmiany.Select(z => z.DataZmianyNast).ToArray());
		}

		[Fact]
		public void KopiowanyWpisPoprzedniejUmowyJestSprzedJejPoczatku()
		{
			// "Kopiuj z poprzedniej umowy" dla umowy T/2: ostatni zapis U/A przed jej początkiem - aneks umowy T/1, nie własny zapis T/2.
			KPKHP poprzedni = KPKHP.DajObiektOstatniPrzedDataDla_PodstDodat_NrEwid_TylkoUA(900311, 'P', new DateTime(2024, 7, 1));
			Assert.Equal("T/1 2024-03-01", poprzedni.nrUmowy + " " + poprzedni.dataZmiany.ToString("yyyy-MM-dd"));
		}

		[Fact]
		public void UmowyOplacajaceSkladkiEmerytalneWgOstatniejZmianyZasad()
		{
			CntrlZatrudnienie cntrl = new CntrlZatrudnienie(null);
			var lipiec = cntrl.DajUmowyOplacajaceSkladkiEmerytalne(new PrzedzialCzasu(new DateTime(2024, 7, 15), new DateTime(2024, 7, 15)))
				.Where(u => u.NrEwid >= 900311 && u.NrEwid <= 900312).ToArray();
			Assert.Equal(new[] { "900311/1/T/2" }, lipiec.Select(u => u.ToString()).ToArray());
			// W lutym umowa T/2 jeszcze nie obowiązuje, a T/3 ma tytuł bez składki emerytalnej.
			Assert.DoesNotContain(cntrl.DajUmowyOplacajaceSkladkiEmerytalne(new PrzedzialCzasu(new DateTime(2024, 2, 1), new DateTime(2024, 2, 29))),
				u => u.NrEwid >= 900311 && u.NrEwid <= 900312);
		}
			[Fact]
		public void ZawieszenieUmowyPrzedluzaSieICofaWHistoriiPracy()
		{
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			CntrlZatrudnienie cntrl = new CntrlZatrudnienie(new Infra.Bezpieczenstwo.Uprawnienia(prawa, "Kadrowa", "KADRY", "INFRA", null));
			UmowaIdentyfikator umowa = new UmowaIdentyfikator(900312, TypUmowyEnum.UmowaOPrace, "T/3");

			cntrl.KPZawieszenieUmowy(umowa, new DateTime(2024, 4, 1, 10, 0, 0), new DateTime(2024, 4, 10), "UB");
			// Ten sam kod w tym samym dniu: przesuwa się tylko koniec zawieszenia.
			cntrl.KPZawieszenieUmowy(umowa, new DateTime(2024, 4, 1), new DateTime(2024, 4, 20), "UB");
			KPKHP zapis = KPKHP.DajObiekt(900312, '1', "T/3", new DateTime(2024, 4, 1));
			Assert.Equal(new DateTime(2024, 4, 20), zapis.dZawieszDo);
			Assert.Equal(new DateTime(2024, 4, 1), zapis.dZawieszOd);
			// Inny kod zawieszenia w tym dniu jest odrzucany.
			Assert.Throws<ArgumentException>(() => cntrl.KPZawieszenieUmowy(umowa, new DateTime(2024, 4, 1), new DateTime(2024, 4, 5), "BZ"));

			cntrl.KPCofnijZawieszenieUmowy(umowa, new DateTime(2024, 4, 1));
			Assert.Null(KPKHP.DajObiekt(900312, '1', "T/3", new DateTime(2024, 4, 1)));
		}
	}
}
