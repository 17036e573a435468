/*
 * Holds one row of report print data: the person or criterion it belongs to, a label and its
 * values, and flags marking summary rows.
 */
namespace Infra.KP.RaportyPlacowe
{
    public class WierszWydrukuDane
    {
        /// <summary>
        /// wykorzystywane tylko w wersji 1
        /// </summary>
        public int? Lp { get; set; }
        public int NrEwid { get; set; }
        public string Kryterium { get; set; }
        public string NazwaKryterium { get; set; }
        public string PoziomPracSkl { get; set; }
        public string NazwiskoImie { get; set; }
        public string NazwaWartosci { get; set; }
        /// <summary>
        /// Untyped values, one per column; their types depend on what fills the row.
        /// </summary>
        public object[] Wartosci { get; set; } 
        public bool WierszZbiorczy { get; set; } 
        public bool SumaDlaKolumny { get; set; }
    }
}
