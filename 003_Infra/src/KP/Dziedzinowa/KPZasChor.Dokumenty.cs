// Część klasy KPZasChor: okresy zasiłków osoby do znaczników wzorców dokumentów pracownika (CntrlKPDOKPRAC).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPZasChor
    {
        /// <summary>Okresy zasiłków (OkrZasOd, OkrZasDo) osoby i rodzaju umowy nachodzące na okres, wg początku (znacznik KPUOCHNIEP).</summary>
        public static DataTable DajOkresy_KPUOCHNIEP(int nrEwid, char podstDodat, DateTime dataOd, DateTime dataDo)
        {
            return baza.PolDajDT_DA("select OkrZasOd, OkrZasDo from KPZasChor where NrEwid=@0 AND PodstDodat=@1 AND OkrZasOd<=@3 AND OkrZasDo>=@2 order by OkrZasOd",
                nrEwid, DbType.Int32, 4, podstDodat.ToString(), DbType.AnsiStringFixedLength, 1, dataOd, DbType.DateTime, 8, dataDo, DbType.DateTime, 8);
        }
    }
}
