// Część klasy KPKUPiC dla wykazu składników stałych (CntrlKPPla.KPPLA_STALE_DRUK): umowy o pracę grupy ważne na dzień.
// Brakowało w częściach; treść z wywołania.
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKUPiC
    {
        /// <summary>Umowy o pracę grupy podstDodat ('P' / 'D') trwające w dniu dzien do tabeli "KPKUPiC" (wg osób).</summary>
        public static void DajWszystko_DSPlaStale(char podstDodat, DateTime dzien, DataSet ds)
        {
            baza.PolDajDS_DA("select NrEwid, TypUmowy, NrUmowy, PodstDodat, DataUmowyOd, DataZakoncz from KPKUPiC where TypUmowy='1' AND PodstDodat=@0 AND DataUmowyOd<=@1 "
                + "AND (DataZakoncz is null OR DataZakoncz>=@1) order by NrEwid, NrUmowy", "KPKUPiC", ds,
                podstDodat.ToString(), DbType.AnsiStringFixedLength, 1, dzien.Date, DbType.DateTime, 8);
        }
    }
}
