// Limit absencji przysługujący narastająco do dnia (suma limitów osoby w umowie: dni i godziny), wynik
// CtrlKPZATR_LIMITYABS.Oblicz_KP_LIMIT_NARAST. Brakował w częściach; pola z wywołań.
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPZATR
{
    public class KPLimitNarastajaco
    {
        /// <summary>Przysługujące dni.</summary>
        public decimal LimitPrzyslDni;
        /// <summary>Przysługujące godziny (godziny.minuty).</summary>
        public WymiarCzasuHMS LimitPrzyslGodziny = new WymiarCzasuHMS();
    }
}
