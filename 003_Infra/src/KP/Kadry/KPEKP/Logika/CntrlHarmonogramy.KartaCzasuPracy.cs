// Część kontrolera harmonogramów, której brakowało w częściach: dane widoku karty (ewidencji) czasu pracy umowy
// za miesiąc (UCEwidencjaCzasuPracy): zapisy ewidencji miesiąca, czy karta miesiąca jest otwarta (bilans miesiąca
// niezamknięty), czy harmonogram miesiąca jest zamknięty, normy kalendarzy bez godziny rozpoczęcia 1. zmiany
// lub pory nocnej i nazwa kalendarza.
using System;
using Infra.KP.Kadry.KPEKP.DostepDoDanych;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.Testy;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;

namespace Infra.KP.Kadry.KPEKP.Logika
{
    public partial class CntrlHarmonogramy
    {
        /// <summary>Zapisy ewidencji czasu pracy umowy w miesiącu, wg dni i zapisów; wpis dnia całodniowej absencji (z jej
        /// numerem) ma czas absencji (CustSumaGodzAbs) równy godzinom roboczym dnia.</summary>
        public void DajDaneEwidencjaCzasuPracy(DSHarmonogramy.KPCzPEwidDataTable dt, UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac)
        {
            IoC.DajObiekt<IDaneHarmonogramy>().DajEwidencjeCzasuPracyWMiesiacu(dt, umowaId, rokMiesiac);
            DniGodzRobocze dniowka;
            foreach (DSHarmonogramy.KPCzPEwidRow w in dt)
                if (!w.IsNrAbsencjiNull() && IoC.DajObiekt<ICntrlAbsencje>().KPKalCzasRob(w.DataDD, w.DataDD, umowaId, out dniowka))
                    w.CustSumaGodzAbs = dniowka.GodzinyRobocze.InfraSqlHM;
            dt.AcceptChanges();
        }

        /// <summary>Karta pracy miesiąca jest otwarta, dopóki bilans czasu pracy umowy za ten miesiąc nie jest zamknięty.</summary>
        public bool CzyEwidencjaCzasuPracyOtwartaWMiesiacu(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac)
        {
            return !IoC.DajObiekt<IDaneHarmonogramy>().CzyZamknietyBilansEwidencjiWMiesiacu(umowaId, rokMiesiac);
        }

        /// <summary>Okresy norm kalendarzy nachodzące na okres, którym brak godziny rozpoczęcia 1. zmiany lub pory nocnej.</summary>
        public KPKanelNorOkresIdentyfikator[] DajNormyKalendarzaBezGRoz1ZmGRozNoc(DateTime dataOd, DateTime dataDo)
        {
            return KPKalenNorOkres.DajNormyKalendarzaBezGRoz1ZmGRozNoc(dataOd, dataDo);
        }

        /// <summary>Nazwa skrócona kalendarza (pusta, gdy kalendarza nie ma).</summary>
        public string DajNazweKalendarza(short nrKal)
        {
            KPSlKalen kal = KPSlKalen.DajObiekt(nrKal);
            return kal == null ? "" : (kal.nazwaSkr ?? "").Trim();
        }

        /// <summary>Harmonogram umowy jest zamknięty w okresie, gdy nie ma w nim dnia niezamkniętego.</summary>
        public bool CzyHarmonogramZamknietyWMiesiacu(UmowaIdentyfikator umowaId, DateTime dataOd, DateTime dataDo)
        {
            return !IoC.DajObiekt<IDaneHarmonogramy>().CzyHarmonogramOtwartyWOkresie(umowaId, dataOd, dataDo);
        }
    }
}
