// Warunki początkowe okna limitów absencji (grupa umów, rok, symbol absencji), które podaje okno warunków
// WARPOCZ_GRUMROKSLSKPL i przechowuje CtrlKPZATR_LIMITYABS.WartosciPoczOknaEdycjiLimitow. Brakował w częściach;
// człony z implementacji.
namespace Infra.KP.Kadry.KPZATR
{
    public interface IWARPOCZ_GRUMROKSLSKPL
    {
        bool ObiektPrawidlowoWypelniony { get; set; }
        char SymbolTypUmowy { get; }
        char SymbolGrupaUmow { get; set; }
        int Rok { get; set; }
        string SymbolAbsencji { get; set; }
    }
}
