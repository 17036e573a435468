// Zapytania KPWyplatyRejestr, których woła tylko eksport ZUS (Infra.KP.ExportZUS.CntrlExpZus): listy płac (bez list 0)
// dopisywane do tabeli KPWyplatyRejestr zbioru DSExportZus (kolejne wywołania dokładają listy innych rejestrów).
using System;
using System.Data;
using Infra.KP.ExportZUS;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPWyplatyRejestr
    {
        private static void DopiszListy(string warunek, DataTable dt, object[] parametry)
        {
            baza.PolDajDS_DA("select OkresO, RejestrLP, RokObrach, McObrach, NrListy, TytulListy, DataWyplaty from KPWyplatyRejestr where NrListy<>0 AND "
                + warunek + " order by RejestrLP, RokObrach, McObrach, NrListy", dt.TableName, dt.DataSet, parametry);
        }

        /// <summary>Raport RCA: listy rejestru z datą wypłaty w miesiącu, dopisane do tabeli.</summary>
        public static void DajListyPlacDlaRejestruMcaWyplatyBezListy0RCA(char rejestrLP, Infra.Typy.RokMiesiac rm, DSExportZus.KPWyplatyRejestrDataTable dt)
        {
            DopiszListy("RejestrLP=@0 AND " + WarunekMiesiecy("Year(DataWyplaty)", "Month(DataWyplaty)", 1, 2), dt,
                Razem(P(rejestrLP, DbType.AnsiStringFixedLength), P(Od(rm), DbType.Int32), P(Do(rm), DbType.Int32)));
        }

        /// <summary>Raport RCA: listy rejestru z miesiąca obrachunku, dopisane do tabeli.</summary>
        public static void DajListyPlacDlaRejestruMcaWyplatyBezListy0RCA_McObrach(char rejestrLP, Infra.Typy.RokMiesiac rm, DSExportZus.KPWyplatyRejestrDataTable dt)
        {
            DopiszListy("RejestrLP=@0 AND " + WarunekMiesiecy("RokObrach", "McObrach", 1, 2), dt,
                Razem(P(rejestrLP, DbType.AnsiStringFixedLength), P(Od(rm), DbType.Int32), P(Do(rm), DbType.Int32)));
        }

        /// <summary>Raport RSA: listy wszystkich rejestrów z datą wypłaty w miesiącu.</summary>
        public static void DajWyplatyZaRokMiesiac_ExportZusRaportRSA2(DSExportZus ds, int rok, int mc)
        {
            DopiszListy("Year(DataWyplaty)=@0 AND Month(DataWyplaty)=@1", ds.KPWyplatyRejestr, Razem(P(rok, DbType.Int32), P(mc, DbType.Int32)));
        }

        /// <summary>Zestawienie RSA: listy wszystkich rejestrów z datą wypłaty w okresie od-do.</summary>
        public static void DajWyplatyZaOkres_ExportZusDrukRSA3(DSExportZus ds, DateTime od, DateTime @do)
        {
            DopiszListy("DataWyplaty>=@0 AND DataWyplaty<@1", ds.KPWyplatyRejestr, Razem(P(od.Date, DbType.DateTime), P(@do.Date.AddDays(1), DbType.DateTime)));
        }
    }
}
