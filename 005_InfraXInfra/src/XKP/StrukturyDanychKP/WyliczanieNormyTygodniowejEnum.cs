// Missing from the part: how the weekly working-time norm is worked out (KP parameter GFMetodaNT,
// ParametryKP.GFMetodaNT); the callers name the two 40-hour methods in two forms each.
namespace Infra.XInfra.XKP.StrukturyDanychKP
{
    /// <summary>Metoda wyliczania normy tygodniowej czasu pracy.</summary>
    public enum WyliczanieNormyTygodniowejEnum
    {
        /// <summary>z kalendarza (norma okresu z kalendarza pracy)</summary>
        FCalend = 0,
        /// <summary>wg normy 40 godzin na tydzień</summary>
        Metoda40,
        Wg40GodzWTygodniu = Metoda40,
        /// <summary>40 godzin na tydzień z uwzględnieniem świąt</summary>
        Metoda40ZSwietami,
        Wg40GodzWTygodniuZUwzglEtatu = Metoda40ZSwietami
    }
}
