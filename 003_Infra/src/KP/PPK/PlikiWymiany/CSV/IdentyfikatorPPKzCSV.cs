/*
 * Holds one row of a PPK identifier CSV file, each column kept as raw text in a property of the
 * same name that stays null until set; nothing is parsed or checked here.
 */
namespace Infra.KP.PPK.PlikiWymiany.CSV
{
    public class IdentyfikatorPPKzCSV
    {
        public string LP { get; set; } = null; //	LP
        public string NR_PESEL { get; set; } = null; //	NR_PESEL
        public string DOK_TOZSAMOSCI_RODZAJ { get; set; } = null; //	DOK_TOZSAMOSCI_RODZAJ
        public string DOK_TOZSAMOSCI_SERIA_NUMER { get; set; } = null; //	DOK_TOZSAMOSCI_SERIA_NUMER
        public string UCZESTNIK_IDENTYFIKATOR_INFORMATYCZNY { get; set; } = null; //	UCZESTNIK_IDENTYFIKATOR_INFORMATYCZNY
        public string NAZWISKO { get; set; } = null; //	NAZWISKO
        public string IMIE { get; set; } = null; //	IMIE
        public string ID_EPPK_UCZESTNIKA { get; set; } = null; //	ID_EPPK_UCZESTNIKA
        public string PZIF_RACH_PPK { get; set; } = null; //	PZIF_RACH_PPK
    }
}
