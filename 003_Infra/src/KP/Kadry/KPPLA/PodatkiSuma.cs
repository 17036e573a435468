/*
 * Holds twelve settable decimal totals, each starting at zero. Nothing shown fills or reads them.
 * SKUP and SUlga are separate from SKwotaKUP and SKwotaUlgi, so callers must set each one
 * themselves.
 */
namespace Infra.KP.Kadry.KPPLA
{
    public class PodatkiSuma
    {
        public decimal SKwotaPrzych { get; set; }
        public decimal SKwotaKUP { get; set; }
        public decimal SOdliczZUS { get; set; }
        public decimal SOdliczInnePrzych { get; set; }
        public decimal SDoPodatku { get; set; }
        public decimal SKwotaUlgi { get; set; }
        public decimal SOdliczNFZ { get; set; }
        public decimal SOdliczInnePodat { get; set; }
        public decimal SPodatek { get; set; }
        public decimal SPodatekZaniechany { get; set; }
        public decimal SKUP { get; set; }
        public decimal SUlga { get; set; }

    }
}
