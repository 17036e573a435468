// KPAbsenc: absences of a person in a period for the work card's absence printout
// (CtrlKPEKP_ABSENC.KP_EKP_Absencje_DrukDajDane, KPEKP_Absencje_Druk).
using System;
using System.Data;
using Infra.KP.Kadry.KPEKP_ABSENC.Model;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPAbsenc
    {
        /// <summary>
        /// Absences of the person overlapping dataOd-dataDo with the short name of their pay component (table "KPAbsenc")
        /// and the person of the register sySlow (table "XKOP") into ds.
        /// </summary>
        public static KPEKP_Absencje_Druk DajDaneDoWydrukuKPEKP_Absencje_Druk(string sySlow, int nrEwid, DateTime dataOd, DateTime dataDo, KPEKP_Absencje_Druk ds)
        {
            ds.KPAbsenc.Clear();
            ds.XKOP.Clear();
            baza.PolDajDS_DA("select a.TypUmowy, a.NrEwid, a.NrAbsencji, a.NrUmowy, a.KodAbsencji, s.NazwaSkr as NazwaAbsencji, a.DataOd, a.DataDo, a.Godzinowa,"
                + " a.DniKalend, a.DniRobocze, a.GodzRobocze, a.TrybUdzielenia, a.Anulowanie, a.Opis10"
                + " from KPAbsenc a left outer join XSlSkPl s on s.KodSkl=a.KodAbsencji"
                + " where a.NrEwid=@0 AND a.DataOd<=@2 AND a.DataDo>=@1 order by a.DataOd, a.NrAbsencji", "KPAbsenc", ds,
                nrEwid, DbType.Int32, 4, dataOd.Date, DbType.DateTime, 8, dataDo.Date, DbType.DateTime, 8);
            baza.PolDajDS_DA("select NrEwid, SySlow, Nazwisko, Imie1 from XKOP where SySlow=@0 AND NrEwid=@1", "XKOP", ds,
                sySlow ?? "", DbType.AnsiString, Math.Max(1, (sySlow ?? "").Length), nrEwid, DbType.Int32, 4);
            return ds;
        }
    }
}
