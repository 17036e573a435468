// Część klasy KPLimityAbsPrac: ekwiwalent za urlop umowy do znaczników wzorców dokumentów pracownika (CntrlKPDOKPRAC).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPLimityAbsPrac
    {
        /// <summary>Dni i godziny ekwiwalentu (zapisy z akcją WE) umowy wg składnika (KodSkl, LimitDni, LimitGodz); bez umowy - null.</summary>
        public static DataTable Daj_KPU_EKU(KPKUPiC umowa)
        {
            if (umowa == null) return null;
            return baza.PolDajDT_DA("select KodSkl, sum(LimitDni) as LimitDni, sum(LimitGodz) as LimitGodz from KPLimityAbsPrac where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND Akcja3='WE' group by KodSkl",
                umowa.nrEwid, DbType.Int32, 4, umowa.typUmowy.ToString(), DbType.AnsiStringFixedLength, 1, umowa.nrUmowy ?? "", DbType.AnsiString, Math.Max(1, (umowa.nrUmowy ?? "").Length));
        }
    }
}
