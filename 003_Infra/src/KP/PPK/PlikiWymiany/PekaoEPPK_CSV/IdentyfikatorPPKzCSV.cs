using CsvHelper.Configuration;

namespace Infra.KP.PPK.PlikiWymiany.PekaoEPPK_CSV
{
    /// <summary>
    /// One row of a provider CSV identifying a participant and their plan account.
    /// </summary>
    public class IdentyfikatorPPKzCSV
    {
        public string LP { get; set; }
        /// <summary>
        /// Tu ma być Nr Pesel
        /// </summary>
        public string NR_PESEL { get; set; }
        public string DOK_TOZSAMOSCI_RODZAJ { get; set; }
        public string DOK_TOZSAMOSCI_SERIA_NUMER { get; set; }
        /// <summary>
        /// Obowiązkowy identyf informatyczny uczestnika w systemie KP.
        /// </summary>
        public string UCZESTNIK_IDENTYFIKATOR_INFORMATYCZNY { get; set; }
        public string NAZWISKO { get; set; }
        public string IMIE { get; set; }
        public string ID_EPPK_UCZESTNIKA { get; set; }
        public string PZIF_RACH_PPK { get; set; }
    }
}
