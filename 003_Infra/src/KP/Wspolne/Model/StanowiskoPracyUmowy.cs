/*
 * Simplified contract data that ties a contract's type, person number and contract number to its
 * plant, org unit and work position.
 */
namespace Infra.KP.Wspolne.Model
{
    /// <summary>
    /// Stanowisko umów - uproszczone dane umowy
    /// </summary>
    public class StanowiskoPracyUmowy
    {
        public char TypUmowy { get; set; }
        public int NrEwid { get; set; }
        public string NrUmowy { get; set; }
        public string Zaklad { get; set; }
        public string Komorka { get; set; }
        public string StanowiskoPracy { get; set; }
    }
}
