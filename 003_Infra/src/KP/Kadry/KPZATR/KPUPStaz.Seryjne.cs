// Staże umowy dla seryjnego wydruku dokumentów o stażu pracy (CntrlPrzetwarzanieSeryjne.DajNoweDokumentyDoDrukuStaz).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPUPStaz
    {
        /// <summary>Staże umowy wszystkich rodzajów.</summary>
        public static KPUPStaz[] DajStazeDlaUmowy(int nrEwid, char typUmowy, string nrUmowy)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPUPStaz where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 order by RodzStazu",
                nrEwid, DbType.Int32, 4, typUmowy.ToString(), DbType.StringFixedLength, 1, nrUmowy ?? "", DbType.AnsiString, Math.Max(1, (nrUmowy ?? "").Length));
            return Lista(dt).ToArray();
        }
    }
}
