// Test danych raportu ruchu zatrudnienia (Infra.KP.RaportyZatrudnienia.DostepDoDanych): umowy
// miesiąca ze zmianami warunków i wskazaniem umowy poprzedniej i następnej, na których
// CntrlRaportyZatrudnienia rozróżnia przyjęcia i odejścia (A, D) od przedłużeń (E, F).
// Wiersze własne testu: osoba 900961, lipiec 1990; usuwane na końcu. Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.KP.RaportyZatrudnienia.DostepDoDanych;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class RaportyZatrudnieniaDaneTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		public RaportyZatrudnieniaDaneTesty()
		{
			Usun();
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1, Plec) values ('XKP', 900961, 'TEST', 'JAN', 'M')");
			// Umowa 1 do 14 lipca, umowa 2 od 15 lipca (przedłużenie); obie z warunkami w komórce K1 na pełen etat.
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, DataZakoncz, KodZakoncz) values ('1', 900961, '1', 'P', 'U1', '1990-01-01', '1990-07-14', 'Z1')");
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', 900961, '2', 'P', 'U1', '1990-07-15')");
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Komorka, Etat) values (900961, '1', '1', '1990-01-01', 'U', 'K1', '001/001'),"
				+ " (900961, '1', '1', '1990-07-14', 'Z', 'K1', '001/001'), (900961, '1', '2', '1990-07-15', 'U', 'K1', '001/001')");
		}

		void Usun()
		{
			foreach (string t in new[] { "XKOP", "KPKUPiC", "KPKHP" })
				baza.PolBezW("delete from " + t + " where NrEwid=900961");
		}

		public void Dispose()
		{
			Usun();
		}

		[Fact]
		public void UmowyMiesiacaZnajaPoprzedniaINastepna()
		{
			RaportyZatrudnieniaDane dane = new RaportyZatrudnieniaDane(baza);
			DSRuchZatrMies ds = dane.DajDSRuchZatrMies(1990, 7, TypUmowyEnum.UmowaOPrace, "XKP");
			var wiersze = ds.KPKUPiC.Where(r => r.NrEwid == 900961).ToList();
			Assert.Equal(3, wiersze.Count);
			var koniec = wiersze.Single(r => r.NrUmowy == "1" && r.KHPTypZmiany == "Z");
			Assert.True(koniec.IstniejeNastepnaPrzedluzona);
			Assert.False(koniec.IstniejePoprzedniaZakonczona);
			var nowa = wiersze.Single(r => r.NrUmowy == "2");
			Assert.True(nowa.IstniejePoprzedniaZakonczona);
			Assert.Equal('M', nowa.XKOPPlec);
			Assert.Equal("K1", dane.DajKomorkeEtatDlaBCDlubF("1", 900961, "1", new DateTime(1990, 7, 15)).KomorkaEtat[0].KPKHPKomorka);
			Assert.Empty(dane.DajDSRuchZatrMies(1990, 7, TypUmowyEnum.UmowaCywilnoprawna, "XKP").KPKUPiC.Where(r => r.NrEwid == 900961));
		}
	}
}
