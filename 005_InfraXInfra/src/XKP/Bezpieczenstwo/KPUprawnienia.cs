/*
 * Static permission checks under KP/CZASPRACY/KALEN, one for each last segment NOWY, ZMIANA or
 * USUN; a null permission object yields false, otherwise CzyUprawniony decides.
 */
using Infra.Bezpieczenstwo;

namespace Infra.XInfra.XKP.Bezpieczenstwo
{
    public static class KPUprawnienia
    {
        //KP/CZASPRACY/KALEN/NOWY lub ZMIANA
        public static bool CZASPRACY_KALEN_NOWY(Uprawnienia uprawnoper)
        { if (uprawnoper == null) return false; else return uprawnoper.CzyUprawniony("KP", "CZASPRACY", "KALEN", "NOWY"); }
        public static bool CZASPRACY_KALEN_ZMIANA(Uprawnienia uprawnoper)
        { if (uprawnoper == null) return false; else return uprawnoper.CzyUprawniony("KP", "CZASPRACY", "KALEN", "ZMIANA"); }
        /// <summary>
        /// A null argument counts as no permission instead of throwing.
        /// </summary>
        public static bool CZASPRACY_KALEN_USUN(Uprawnienia uprawnoper)
        { if (uprawnoper == null) return false; else return uprawnoper.CzyUprawniony("KP", "CZASPRACY", "KALEN", "USUN"); }

    }
}
