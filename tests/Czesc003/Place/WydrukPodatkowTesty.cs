// Test okna wydruku podatków za okres części 003 (FrmKPPLA_Podatki_DRUK_01_Wydruk): zaliczki imiennie za marzec
// jednego rodzaju przychodu - zapisy podatkowe osoby testu w wierszach wydruku z numerem kolejnym w grupie okresu
// i rodzaju przychodu, warunki w opisie. Nic w częściach nie otwiera okna (brak okna jego warunków), więc test woła
// je wprost po starcie klas programu (MenuProgramu), jak jego wywołujący: TworzWydruk, potem PokazWydruk. Dane z losowymi kluczami, usuwane na końcu.
using System;
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPPLA_PODATKI;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class WydrukPodatkowTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		static readonly int los = new Random().Next(100, 999);
		readonly int nrEwid = 975000 + los;
		readonly string kod = "TP" + los;

		public WydrukPodatkowTesty()
		{
			Dispose();
			baza.PolBezW("insert into KPSlRodzPrzy (KodPrzych, Nazwa, RejestrLP, TypKUP, TypPodatku, SklProcKUP, SklProcPodatku, KodSklKUP, KodSklPodatku, NrTablicyKPPodR, Oper, DataCzas)"
				+ " values (@0, 'Przychód testu', 'P', 'P', 'Z', '', '', '', '', 1, 'test', '2011-01-01')", kod, DbType.AnsiString, kod.Length);
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', @0, 'Podatkowa', 'Osoba')", nrEwid, DbType.Int32, 4);
			baza.PolBezW("insert into KPPodatki (NrEwid, LpZapisu, RejestrLP, RokObrach, McObrach, NrListy, DataPrzychodu, KodPrzych, TypPodatku, TypZapisu, Przychod, KosztyUzyskania, SkladkiZUS, PodatekPobrany)"
				+ " values (@0, 1, 'P', 2011, 3, 5, '2011-03-10', @1, 'Z', 'L', 4000, 250, 548.4, 321), (@0, 2, 'P', 2011, 4, 6, '2011-04-10', @1, 'Z', 'L', 4100, 250, 562.1, 333)",
				nrEwid, DbType.Int32, 4, kod, DbType.AnsiString, kod.Length);
		}

		public void Dispose()
		{
			baza.PolBezW("delete from KPPodatki where NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from KPSlRodzPrzy where KodPrzych=@0", kod, DbType.AnsiString, kod.Length);
		}

		[Fact]
		public void ZaliczkiImienneZaMiesiac()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			upr.SetBaza(baza);
			new MenuProgramu(baza, upr, typeof(FrmKPPLA_Podatki_DRUK_01_Wydruk).Assembly).Inicjuj();
			using (FrmKPPLA_Podatki_DRUK_01_Wydruk okno = new FrmKPPLA_Podatki_DRUK_01_Wydruk())
			{
				Assert.True(okno.TworzWydruk('Z', 1, kod, new DateTime(2011, 3, 1), new DateTime(2011, 3, 31), "", upr));
				string podglad = ListaPlacObliczeniaTesty.Podglad(() => okno.PokazWydruk());
				Assert.Contains("Typ podatku: Zaliczka", podglad);
				Assert.Contains("Rodzaj przychodu: " + kod + " Przychód testu", podglad);
				Assert.Matches(@"1\s+Podatkowa Osoba\s+5\s+[^\t]+\s+4000[.,]00\s+250[.,]00\s+548[.,]40", podglad);
				Assert.DoesNotContain("4100", podglad);
			}
		}
	}
}
