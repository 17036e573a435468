using System;

using Infra.Narzedzia;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.Wspolne
{
    /// <summary>
    /// Uzupe³nienie biblioteki statycznej Math
    /// </summary>
    public static class MathX
    {
        /// <summary>
        /// Zwraca minimalna z dwoch wartoœci czasu bez konwersji do innych jednostek.
        /// </summary>
        /// <param name="w1">Pierwsza wartoœæ czasu.</param>
        /// <param name="w2">Druga wartoœæ czasu.</param>
        /// <returns>Minimalna wartoœc z dwoch wartoœci czasu bez konwersji.</returns>
        public static WymiarCzasuHMS Min(WymiarCzasuHMS w1, WymiarCzasuHMS w2)
        {
            // On equal values the first argument is returned.
            return w1 <= w2 ? w1 : w2;
        }

        /// <summary>
        /// Zwraca maksymaln¹ z dwoch wartoœci czasu bez konwersji do innych jednostek.
        /// </summary>
        /// <param name="w1">Pierwsza wartoœæ czasu.</param>
        /// <param name="w2">Druga wartoœæ czasu.</param>
        /// <returns>Maksymalna wartoœc z dwoch wartoœci czasu bez konwersji.</returns>
        public static WymiarCzasuHMS Max(WymiarCzasuHMS w1, WymiarCzasuHMS w2)
        {
            // On equal values the first argument is returned.
            return w1 >= w2 ? w1 : w2;
        }

        /// <summary>
        /// Zwraca wartoœc bezwzglêdn¹ (modu³) wartoœci czasu.
        /// </summary>
        /// <param name="w">Wartoœæ czasu.</param>
        /// <returns>Wartoœæ bezwzglêdna (modu³) wartoœci czasu.</returns>
        public static WymiarCzasuHMS Abs(WymiarCzasuHMS w)
        {
            // Goes through the decimal hours.minutes form, for example -1.30 becomes 1.30, so the
            // sign is dropped and the magnitude kept.
            return WymiarCzasuHMS.FromDecimalHM(Math.Abs(w.DecimalHM));
        }
    }
}
