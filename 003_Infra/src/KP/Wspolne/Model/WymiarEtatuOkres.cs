/*
 * Pairs a WymiarEtatu with the period of time it applies to.
 */
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Wspolne.Model
{
    public class WymiarEtatuOkres
    {
        public WymiarEtatu WymiarEtatu { get; set; }
        public PrzedzialCzasu Okres { get; set; }
    }
}
