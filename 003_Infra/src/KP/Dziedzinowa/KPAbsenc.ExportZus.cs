// Zapytania KPAbsenc, których woła tylko eksport ZUS (Infra.KP.ExportZUS.CntrlExpZus): nieanulowane absencje, których
// składnik (XSlSkPl o kodzie absencji) ma kod świadczenia ZUS poniżej 200 (przerwy w opłacaniu składek z powodu
// niezdolności do pracy), do tabeli KPAbsenc zbioru DSExportZus.
using System;
using System.Data;
using Infra.KP.ExportZUS;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPAbsenc
    {
        private static void AbsencjeZusPdo200(DSExportZus ds, DateTime od, DateTime @do)
        {
            baza.PolDajDS_DA("select a.TypUmowy, a.NrEwid, a.NrAbsencji, a.NrUmowy, a.KodAbsencji, a.DataOd, a.DataDo, a.DCiagAbsencji from KPAbsenc a"
                + " join XSlSkPl s on s.KodSkl=a.KodAbsencji where (a.Anulowanie is null OR a.Anulowanie=0) AND s.KodZusP is not null AND s.KodZusP<>''"
                + " AND s.KodZusP<'200' AND a.DataOd<=@1 AND a.DataDo>=@0 order by a.NrEwid, a.DataOd", "KPAbsenc", ds,
                od.Date, DbType.DateTime, 8, @do.Date, DbType.DateTime, 8);
        }

        /// <summary>Raport RSA: absencje przecinające miesiąc.</summary>
        public static void DajAbsencje_ZusPdo200_ExportZusRaport41(DSExportZus ds, int rok, int mc)
        {
            DateTime od = new DateTime(rok, mc, 1);
            AbsencjeZusPdo200(ds, od, od.AddMonths(1).AddDays(-1));
        }

        /// <summary>Zestawienie RSA: absencje przecinające okres od-do.</summary>
        public static void DajAbsencje_ZusPdo200_ExportZusDrukRSA21(DSExportZus ds, DateTime od, DateTime @do)
        {
            AbsencjeZusPdo200(ds, od, @do);
        }
    }
}
