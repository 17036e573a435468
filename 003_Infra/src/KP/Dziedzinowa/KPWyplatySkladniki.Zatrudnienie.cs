// Część klasy KPWyplatySkladniki: przepisanie znacznika umowy podstawowej/dodatkowej na składniki wypłat umowy,
// gdy okno zatrudnienia (CtrlKPZATR_UP) zmienia ten znacznik umowy.
using System.Data;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPWyplatySkladniki
    {
        /// <summary>Wpisuje znacznik podstawowa/dodatkowa (podstDodat) składnikom wypłat umowy osoby.</summary>
        public static void ZmienPodstDodat(int nrEwid, char typUmowy, string nrUmowy, char podstDodat)
        {
            baza.PolBezW("update KPWyplatySkladniki set PodstDodat=@0 where NrEwid=@1 AND TypUmowy=@2 AND NrUmowy=@3",
                Razem(P(podstDodat, DbType.AnsiStringFixedLength), P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString)));
        }
    }
}
