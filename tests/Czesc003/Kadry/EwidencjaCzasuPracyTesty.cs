// Test reguły kontrolera harmonogramów części 003 (CntrlHarmonogramy.KPEKP_CZEWID_Generuj, na której stoją
// otwarcie karty pracy, rejestracja absencji i roczna karta pracy), przez IoC, jak je łączy start programu:
// dzień bez harmonogramu dostaje godziny kalendarza umowy wg etatu od godziny 1. zmiany, dzień z harmonogramem
// jego godziny i zmianę z godzinami nocnymi wg pory nocnej kalendarza, dzień całodniowej absencji wpis bez czasu
// pracy z numerem absencji, a ponowne wygenerowanie nie dubluje wpisów. Wiersze własne testu: osoba 900703, kalendarz 9703. Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Konfiguracja;
using Infra.Start;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class EwidencjaCzasuPracyTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		void Usun()
		{
			foreach (string t in new[] { "KPKHP", "KPHarmCzP", "KPAbsenc", "KPCzPEwid" })
				baza.PolBezW("delete from " + t + " where NrEwid=900703");
			baza.PolBezW("delete from KPKalenDaty where NrKal=9703");
			baza.PolBezW("delete from KPKalenNorOkres where NrKal=9703");
		}

		public EwidencjaCzasuPracyTesty()
		{
			Usun();
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Kalendarz, Etat) values (900703, '1', 'T703', '2024-01-01', 'U', 9703, '001/002')");
			baza.PolBezW("insert into KPKalenDaty (NrKal, DataDD, RodzajDnia, GodzNom) values (9703, '2024-03-04', 'R', 8.00), (9703, '2024-03-05', 'R', 8.00), (9703, '2024-03-06', 'R', 8.00)");
			baza.PolBezW("insert into KPKalenNorOkres (NrKal, Rok, OkresNormy, OkresNOd, OkresNDo, IlGodzPrzerw, GRoz1Zm, GrozNoc) values (9703, 2024, 1, '2024-01-01', '2024-12-31', 0, '1900-01-01 07:00', '1900-01-01 22:00')");
			baza.PolBezW("insert into KPHarmCzP (TypUmowy, NrEwid, NrUmowy, DataDD, NrKal, GodzNomin, PlanRozpPracy, PlanNrZmiany, PlanGodzPrzerwy) values ('1', 900703, 'T703', '2024-03-05', 9703, 6.30, '2024-03-05 20:00', '2', 0)");
			baza.PolBezW("insert into KPAbsenc (TypUmowy, NrEwid, NrAbsencji, NrUmowy, KodAbsencji, DataOd, DataDo, Godzinowa, Anulowanie) values ('1', 900703, 1, 'T703', 'UW', '2024-03-06', '2024-03-06', 0, 0)");
		}

		public void Dispose() { Usun(); }

		[Fact]
		public void GenerujeWpisyZKalendarzaHarmonogramuIAbsencjiBezPowtorzen()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia u = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			u.SetBaza(baza);
			new MenuProgramu(baza, u, typeof(RejestracjaInstancjiIoC).Assembly).Inicjuj();
			ICntrlHarmonogramy harm = IoC.DajObiekt<ICntrlHarmonogramy>();
			UmowaIdentyfikator umowa = new UmowaIdentyfikator(900703, TypUmowyEnum.UmowaOPrace, "T703");

			harm.KPEKP_CZEWID_Generuj(umowa, new DateTime(2024, 3, 4), new DateTime(2024, 3, 6), null, null);
			harm.KPEKP_CZEWID_Generuj(umowa, new DateTime(2024, 3, 4), new DateTime(2024, 3, 6), null, null);

			DataTable w = baza.PolDajDT_DA("select DataDD, CzasPracy, GodzRozpPracy, GodzZakPracy, DataZakPracy, NrZmiany, GodzNocne, NrAbsencji from KPCzPEwid where NrEwid=900703 order by DataDD");
			Assert.Equal(3, w.Rows.Count);
			// 4 marca: kalendarz 8:00 na pół etatu od 7:00 do 11:00, zmiana 1, bez godzin nocnych.
			Assert.Equal(new DateTime(2024, 3, 4), Convert.ToDateTime(w.Rows[0]["DataDD"]));
			Assert.Equal(4.00m, Convert.ToDecimal(w.Rows[0]["CzasPracy"]));
			Assert.Equal(7.00m, Convert.ToDecimal(w.Rows[0]["GodzRozpPracy"]));
			Assert.Equal(11.00m, Convert.ToDecimal(w.Rows[0]["GodzZakPracy"]));
			Assert.Equal("1", Convert.ToString(w.Rows[0]["NrZmiany"]));
			Assert.Equal(0m, Convert.ToDecimal(w.Rows[0]["GodzNocne"]));
			// 5 marca: harmonogram 6:30 od 20:00 do 2:30 następnego dnia, zmiana 2, w porze nocnej 22:00-6:00 4:30.
			Assert.Equal(6.30m, Convert.ToDecimal(w.Rows[1]["CzasPracy"]));
			Assert.Equal(2.30m, Convert.ToDecimal(w.Rows[1]["GodzZakPracy"]));
			Assert.Equal(new DateTime(2024, 3, 6), Convert.ToDateTime(w.Rows[1]["DataZakPracy"]));
			Assert.Equal("2", Convert.ToString(w.Rows[1]["NrZmiany"]));
			Assert.Equal(4.30m, Convert.ToDecimal(w.Rows[1]["GodzNocne"]));
			// 6 marca (urlop): bez czasu pracy, koniec = początek 1. zmiany, z numerem absencji.
			Assert.Equal(0m, Convert.ToDecimal(w.Rows[2]["CzasPracy"]));
			Assert.Equal(7.00m, Convert.ToDecimal(w.Rows[2]["GodzZakPracy"]));
			Assert.Equal(1, Convert.ToInt32(w.Rows[2]["NrAbsencji"]));
		}
	}
}
