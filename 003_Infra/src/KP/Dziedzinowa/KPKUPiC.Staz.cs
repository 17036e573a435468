// Część klasy KPKUPiC: zakończone umowy zaliczane do stażu (wyliczanie stażu, CtrlKPZATR_STAZ.KPDodajUP).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKUPiC
    {
        /// <summary>
        /// Zakończone umowy osoby danego typu, podstawowe albo dodatkowe (podstDodat), zawarte do dataOd, których staż danego
        /// rodzaju zaliczono ('T', KPUPStaz), do tabeli "KPKUPiC" zbioru (wg daty zawarcia).
        /// </summary>
        public static DataSet DajWszystko_PodstDodat_DataUmowyOd_DataZakonczNotNull_KpKupisStazZaliczTrue_TypUmowy_NrEwid(char podstDodat, int nrEwid, char typUmowy, DateTime dataOd, int rodzStazu, DataSet ds)
        {
            baza.PolDajDS_DA("select k." + Kolumny.Replace(", ", ", k.") + " from KPKUPiC k where k.PodstDodat=@0 AND k.NrEwid=@1 AND k.TypUmowy=@2 AND k.DataUmowyOd<=@3 AND k.DataZakoncz is not null"
                + " AND exists (select * from KPUPStaz s where s.NrEwid=k.NrEwid AND s.TypUmowy=k.TypUmowy AND s.NrUmowy=k.NrUmowy AND s.RodzStazu=@4 AND s.Zalicz='T') order by k.DataUmowyOd",
                "KPKUPiC", ds, podstDodat.ToString(), DbType.StringFixedLength, 1, nrEwid, DbType.Int32, 4, typUmowy.ToString(), DbType.StringFixedLength, 1,
                dataOd, DbType.DateTime, 8, rodzStazu, DbType.Int32, 4);
            return ds;
        }
    }
}
