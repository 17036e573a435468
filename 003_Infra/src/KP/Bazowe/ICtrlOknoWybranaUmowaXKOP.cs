// Kontroler okna umowy wybranej osoby (brakował w częściach): okno wybranej osoby z jej kartoteką XKOP
// i umową KPKUPiC; członkowie z wywołań okien umów (KPZATR_ANEKS_DATA, KPZATR_UP_ANEKS, KPZATR_ANGAZ_DATA).
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP;

namespace Infra.KP.Bazowe
{
    public interface ICtrlOknoWybranaUmowaXKOP : ICtrlOknoWybranaOsobaXKOP
    {
        XKOP ReferencjaXKOP { get; }
        KPKUPiC ReferencjaKPKUPiC { get; }
    }
}
