// Test reguły kontrolera absencji części 003 (CntrlAbsencje.KPKalCzasRob, na której opierają się limity,
// rejestracja absencji i ewidencja czasu pracy): dzień z harmonogramem liczy godziny harmonogramu,
// dzień bez niego godziny kalendarza umowy przeliczone na etat, a dzień bez kalendarza psuje wyliczenie.
// Wiersze własne testu: osoba 900701, kalendarz 9701. Baza: 000_Infra/baza.sh.
using System;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP.DostepDoDanych;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class AbsencjeTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		void Usun()
		{
			baza.PolBezW("delete from KPKHP where NrEwid=900701");
			baza.PolBezW("delete from KPHarmCzP where NrEwid=900701");
			baza.PolBezW("delete from KPKalenDaty where NrKal=9701");
		}

		public AbsencjeTesty()
		{
			Usun();
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Kalendarz, Etat) values (900701, '1', 'T701', '2024-01-01', 'U', 9701, '001/002')");
			baza.PolBezW("insert into KPKalenDaty (NrKal, DataDD, RodzajDnia, GodzNom) values (9701, '2024-03-04', 'R', 8.00), (9701, '2024-03-05', 'R', 8.00), (9701, '2024-03-09', 'W', 0)");
			baza.PolBezW("insert into KPHarmCzP (TypUmowy, NrEwid, NrUmowy, DataDD, GodzNomin) values ('1', 900701, 'T701', '2024-03-05', 6.30)");
		}

		public void Dispose() { Usun(); }

		[Fact]
		public void HarmonogramPrzedKalendarzemKalendarzWgEtatuBrakKalendarzaPsujeWyliczenie()
		{
			CntrlAbsencje abs = new CntrlAbsencje(new Uprawnienia(new System.Data.DataTable(), "Płacowa", "PLACE", "INFRA", null), new DaneAbsencje(baza));
			DniGodzRobocze wynik;
			// 4 marca z kalendarza: 8:00 na pół etatu = 4:00; 5 marca z harmonogramu: 6:30 bez przeliczenia; 9 marca wolny.
			Assert.True(abs.KPKalCzasRob(new DateTime(2024, 3, 4), new DateTime(2024, 3, 5), 900701, "1", "T701", out wynik));
			Assert.Equal(2, wynik.DniRobocze);
			Assert.Equal(10.30m, wynik.GodzinyRobocze.InfraSqlHM);
			Assert.True(abs.KPKalCzasRob(new DateTime(2024, 3, 9), new DateTime(2024, 3, 9), 900701, "1", "T701", out wynik));
			Assert.Equal(0, wynik.DniRobocze);
			// 6 marca kalendarz 9701 nie ma dnia: wyliczenie się nie udaje.
			Assert.False(abs.KPKalCzasRob(new DateTime(2024, 3, 4), new DateTime(2024, 3, 6), 900701, "1", "T701", out wynik));
		}
	}
}
