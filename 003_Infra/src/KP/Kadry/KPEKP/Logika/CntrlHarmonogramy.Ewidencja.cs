// Część kontrolera harmonogramów, której brakowało w częściach: tworzenie i odświeżanie ewidencji
// czasu pracy (KPCzPEwid) z harmonogramu lub kalendarza, godziny nocne i niedzielno-świąteczne
// okresu pracy, pory nocne dnia (wg godziny rozpoczęcia pory nocnej w normie kalendarza) i składniki
// płac wg typu. Metody z wywołań w CntrlHarmonogramy.EwidencjaZamkniecie/.OdbiorWolnego/.WydrukEwidencji/.WydrukGodzinPracy, CntrlAbsencje i CntrlRocznaKartaPracy.
using System;
using System.Collections.Generic;
using System.Linq;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.DostepDoDanych;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.Standardy;
using Infra.Testy;
using Infra.Typy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.Wspolne;
using Infra.XInfra.XKPSlowniki;

namespace Infra.KP.Kadry.KPEKP.Logika
{
    public partial class CntrlHarmonogramy : ICntrlHarmonogramy
    {
        /// <summary>Długość pory nocnej liczonej od godziny jej rozpoczęcia w normie kalendarza.</summary>
        private static readonly TimeSpan DlugoscPoryNocnej = TimeSpan.FromHours(8);

        /// <summary>
        /// Tworzy wpisy godzin podstawowych ewidencji czasu pracy z harmonogramu (lub kalendarza) dla dni
        /// okresu, które ich jeszcze nie mają. Dni wolne i dni bez kalendarza pomija; dzień całodniowej
        /// absencji dostaje wpis bez czasu pracy (koniec = początek) z numerem absencji, jak go czytają
        /// karta (czas absencji dnia), jej wydruk i roczna karta pracy (godziny nominalne dnia bez pracy).
        /// </summary>
        /// <param name="harmonogram">Wiersze harmonogramu (null: czytane z bazy przy wyliczaniu dnia).</param>
        public void KPEKP_CZEWID_Generuj(UmowaIdentyfikator umowaId, DateTime dataOd, DateTime dataDo, KPHarmCzP[] harmonogram, IRaportPostepu reporter)
        {
            IDaneHarmonogramy d = IoC.DajObiekt<IDaneHarmonogramy>();
            ICntrlAbsencje cntrlAbs = IoC.DajObiekt<ICntrlAbsencje>();
            string kodPodstawowe = RodzajGodzinPracyEnum.GodzinyPodstawowe.DajKod();
            KPCzPEwid[] istniejace = d.DajEwidencjeCzasuPracy(umowaId, dataOd.Date, dataDo.Date);
            KPAbsenc[] absencje = cntrlAbs.DajAbsencjeWOkresie(umowaId, dataOd.Date, dataDo.Date, true);
            int dni = (int)(dataDo.Date - dataOd.Date).TotalDays + 1;
            Pomocnicze.RaportPoczatekPracy(reporter, dni);
            for (DateTime dzien = dataOd.Date; dzien <= dataDo.Date; dzien = dzien.AddDays(1))
            {
                Pomocnicze.SprawdzAnuluj(reporter);
                if (istniejace.Any(e => e.dataDD == dzien && e.rodzajGodzin.HasValue && e.rodzajGodzin.Value.ToString() == kodPodstawowe))
                    continue;
                KPAbsenc absencja = absencje.FirstOrDefault(a => a.godzinowa != true && a.dataOd.Value.Date <= dzien && a.dataDo.Value.Date >= dzien);
                DniGodzRobocze dniowka;
                if (!cntrlAbs.KPKalCzasRob(dzien, dzien, umowaId, out dniowka) || dniowka.GodzinyRobocze.DecimalHM <= 0)
                    continue;
                DSAbsencje.KPKHPRow kal = cntrlAbs.KPJakiKalPrac(umowaId, dzien);
                if (kal == null || kal.IsKalendarzNull())
                    continue;
                KPKalenNorOkres norma = d.DajKPKalenNorOkresNaDzien(kal.Kalendarz, dzien);
                if (norma == null)
                    continue;
                char nrZmiany;
                PrzedzialCzasu czasPracy;
                DajGodzineRozpIZakPracyZHarmLubKal(dzien, umowaId, dniowka, norma, out nrZmiany, out czasPracy);
                if (absencja != null)
                    czasPracy = new PrzedzialCzasu(czasPracy.DataOd.Value, czasPracy.DataOd.Value);
                KPCzPEwid wpis = new KPCzPEwid(umowaId.NrEwid, umowaId.TypUmowy.DajKod()[0], umowaId.NrUmowy, null, null, kodPodstawowe[0], dzien, kal.Kalendarz,
                    UstalRodzajDniaDlaHarmonogramow(dniowka.GodzinyRobocze.InfraSqlHM, dzien), absencja != null ? 0m : dniowka.GodzinyRobocze.InfraSqlHM,
                    czasPracy.DataOd.Value.Date, czasPracy.DataDo.Value.Date, nrZmiany,
                    new WymiarCzasuHMS(czasPracy.DataOd.Value).InfraSqlHM, new WymiarCzasuHMS(czasPracy.DataDo.Value).InfraSqlHM,
                    null, false, WyliczGodzinyNocne(umowaId, czasPracy).InfraSqlHM, WyliczGodzinySwiatINiedziel((short)kal.Kalendarz, czasPracy).InfraSqlHM,
                    null, absencja == null ? null : absencja.nrAbsencji, null, null, null, null, null, null, upr.Login, DateTime.Now);
                d.DopiszEwidencjeCzasuPracy(wpis);
                Pomocnicze.RaportujPostepu(reporter);
            }
        }

        /// <summary>
        /// Odświeża ewidencję czasu pracy w okresie: usuwa wpisy godzin podstawowych niezwiązane z odbiorem
        /// wolnego i tworzy je na nowo z harmonogramu (np. po zmianie harmonogramu lub absencji).
        /// </summary>
        public void KPEKP_CZEWID_Aktualizuj(UmowaIdentyfikator umowaId, DateTime dataOd, DateTime dataDo, KPHarmCzP[] harmonogram, IRaportPostepu reporter)
        {
            IDaneHarmonogramy d = IoC.DajObiekt<IDaneHarmonogramy>();
            string kodPodstawowe = RodzajGodzinPracyEnum.GodzinyPodstawowe.DajKod();
            foreach (KPCzPEwid e in d.DajEwidencjeCzasuPracy(umowaId, dataOd.Date, dataDo.Date))
            {
                if (e.rodzajGodzin.HasValue && e.rodzajGodzin.Value.ToString() == kodPodstawowe
                    && !d.CzyEwidencjaCzasuPracyPowiazanaWOdbiorzeWolnego(umowaId, e.lpZapisu.Value))
                    d.UsunEwidencjeCzasuPracy(umowaId, e.lpZapisu.Value);
            }
            KPEKP_CZEWID_Generuj(umowaId, dataOd, dataDo, harmonogram, reporter);
        }

        /// <summary>
        /// Dopisuje wpis ewidencji czasu pracy (kolejny numer zapisu umowy), po tych samych sprawdzeniach co zmiana wpisu.
        /// </summary>
        public void DopiszEwidencjeCzasuPracy(KPCzPEwid kpCzPEwid)
        {
            UmowaIdentyfikator umowaId = new UmowaIdentyfikator(kpCzPEwid.nrEwid.Value, KPEnumParser.DajTypUmowy(kpCzPEwid.typUmowy.Value.ToString()), kpCzPEwid.nrUmowy);
            PrzedzialCzasu okresPracy = new PrzedzialCzasu(kpCzPEwid.dataRozpPracy.Value.Add(WymiarCzasuHMS.FromInfraSqlHM(kpCzPEwid.godzRozpPracy.Value)),
                kpCzPEwid.dataZakPracy.Value.Add(WymiarCzasuHMS.FromInfraSqlHM(kpCzPEwid.godzZakPracy.Value)));
            PrzedzialCzasu kolizja = DajOkresNakladajasySieEwidencjiCzasuPracy(umowaId, okresPracy, null);
            if (kolizja != null)
                throw new ArgumentException("Okres pracy nakłada się na inny wpis ewidencji czasu pracy: " + kolizja.DataOd + " - " + kolizja.DataDo + ".");
            kpCzPEwid.oper = upr.Login;
            IoC.DajObiekt<IDaneHarmonogramy>().DopiszEwidencjeCzasuPracy(kpCzPEwid);
        }

        /// <summary>
        /// Godziny nocne okresu pracy: części okresu, które wypadają w porach nocnych dni okresu
        /// (wg kalendarza umowy na każdy dzień).
        /// </summary>
        public WymiarCzasuHMS WyliczGodzinyNocne(UmowaIdentyfikator umowaId, PrzedzialCzasu okresPracy)
        {
            IDaneHarmonogramy d = IoC.DajObiekt<IDaneHarmonogramy>();
            ICntrlAbsencje cntrlAbs = IoC.DajObiekt<ICntrlAbsencje>();
            Func<DateTime, KPKalenNorOkres> norma = dzien =>
            {
                DSAbsencje.KPKHPRow kal = cntrlAbs.KPJakiKalPrac(umowaId, dzien);
                return kal == null || kal.IsKalendarzNull() ? null : d.DajKPKalenNorOkresNaDzien(kal.Kalendarz, dzien);
            };
            TimeSpan suma = TimeSpan.Zero;
            for (DateTime dzien = okresPracy.DataOd.Value.Date; dzien <= okresPracy.DataDo.Value.Date; dzien = dzien.AddDays(1))
            {
                foreach (PrzedzialCzasu noc in DajPoryNocneDnia(norma(dzien), norma(dzien.AddDays(-1)), dzien))
                {
                    PrzedzialCzasu czesc = okresPracy.CzescWspolna(noc);
                    if (czesc != null)
                        suma += czesc.WyliczDlugosc();
                }
            }
            return new WymiarCzasuHMS(suma);
        }

        /// <summary>
        /// Godziny okresu pracy przypadające w niedziele i święta; doba niedzieli lub święta liczy się od
        /// godziny rozpoczęcia pierwszej zmiany w kalendarzu (bez niej od północy).
        /// </summary>
        public WymiarCzasuHMS WyliczGodzinySwiatINiedziel(short nrKal, PrzedzialCzasu okresPracy)
        {
            IDaneHarmonogramy d = IoC.DajObiekt<IDaneHarmonogramy>();
            TimeSpan suma = TimeSpan.Zero;
            for (DateTime dzien = okresPracy.DataOd.Value.Date.AddDays(-1); dzien <= okresPracy.DataDo.Value.Date; dzien = dzien.AddDays(1))
            {
                if (dzien.DayOfWeek != DayOfWeek.Sunday && d.DajSwietoDlaDaty(dzien) == null)
                    continue;
                KPKalenNorOkres norma = d.DajKPKalenNorOkresNaDzien(nrKal, dzien);
                TimeSpan poczatekDoby = norma != null && norma.gRoz1Zm > XKPConst.DataZerowa ? norma.gRoz1Zm.TimeOfDay : TimeSpan.Zero;
                PrzedzialCzasu czesc = okresPracy.CzescWspolna(new PrzedzialCzasu(dzien.Add(poczatekDoby), TimeSpan.FromDays(1)));
                if (czesc != null)
                    suma += czesc.WyliczDlugosc();
            }
            return new WymiarCzasuHMS(suma);
        }

        /// <summary>
        /// Pory nocne przypadające w danym dniu: koniec pory nocnej rozpoczętej dnia poprzedniego i początek
        /// pory nocnej tego dnia, każda przycięta do doby dnia. Norma bez godziny rozpoczęcia pory nocnej
        /// (lub jej brak) nie daje pory.
        /// </summary>
        private IEnumerable<PrzedzialCzasu> DajPoryNocneDnia(KPKalenNorOkres normaDnia, KPKalenNorOkres normaDniaPoprzedniego, DateTime dzien)
        {
            PrzedzialCzasu doba = new PrzedzialCzasu(dzien.Date, TimeSpan.FromDays(1));
            List<PrzedzialCzasu> pory = new List<PrzedzialCzasu>();
            if (normaDniaPoprzedniego != null && normaDniaPoprzedniego.grozNoc > XKPConst.DataZerowa)
            {
                PrzedzialCzasu czesc = doba.CzescWspolna(new PrzedzialCzasu(dzien.Date.AddDays(-1).Add(normaDniaPoprzedniego.grozNoc.TimeOfDay), DlugoscPoryNocnej));
                if (czesc != null)
                    pory.Add(czesc);
            }
            if (normaDnia != null && normaDnia.grozNoc > XKPConst.DataZerowa)
            {
                PrzedzialCzasu czesc = doba.CzescWspolna(new PrzedzialCzasu(dzien.Date.Add(normaDnia.grozNoc.TimeOfDay), DlugoscPoryNocnej));
                if (czesc != null)
                    pory.Add(czesc);
            }
            return pory;
        }

        /// <summary>Składniki płac danego typu (symbol, opis).</summary>
        public SymbolOpis[] DajSkladnikiPlac(TypSkladnikaPlacy typSkladnika)
        {
            return IoC.DajObiekt<IDaneHarmonogramy>().DajSkladnikiPlac(typSkladnika);
        }
    }
}
