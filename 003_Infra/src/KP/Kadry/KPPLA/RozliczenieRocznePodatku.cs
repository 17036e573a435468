/*
 * Plain data holder with six decimal properties and one string, UlgaKategoria, with no validation
 * or derived values.
 */
namespace Infra.KP.Kadry.KPPLA
{
    public class RozliczenieRocznePodatku
    {
        public decimal Dochod { get; set; }
        public decimal OdliczOdPrzych { get; set; }
        public decimal Ulga { get; set; }
        public string UlgaKategoria { get; set; }
        public decimal OdliczOdPodatku { get; set; }
        public decimal Podatek { get; set; }
        public decimal Stopa	{ get; set; }
    }
}
