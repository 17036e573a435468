// Dane do sumowania dla punktu pomiaru bez wierszy statystyki (CntrlKPStatystyki.SumujStatystykiPunktowe):
// zna tylko datę pomiaru, pozostałe cechy są puste. Brakowało w częściach.
using System;
using Infra.XInfra.XKP;

namespace Infra.KP.Statystyki.KlasyUlotne
{
    /// <summary>
    /// Implements IDaneDoSumowania for a measurement point that has no statistic rows. Only
    /// DataStanu carries a value, the date given to the constructor. LpPrez and Wiek always return
    /// 0, and every string feature returns an empty string, never null.
    /// </summary>
    internal class StanyPunktoweOpisKluczHelper : IDaneDoSumowania
    {
        /// <summary>
        /// Set once in the constructor and never changed, so each instance stands for exactly one
        /// measurement date.
        /// </summary>
        private readonly DateTime dataStanu;

        public StanyPunktoweOpisKluczHelper(DateTime dataStanu) { this.dataStanu = dataStanu; }

        public DateTime DataStanu { get { return dataStanu; } }
        /// <summary>
        /// The numeric features are fixed at zero, so all instances agree on them whatever their
        /// date.
        /// </summary>
        public int LpPrez { get { return 0; } }
        public int Wiek { get { return 0; } }
        /// <summary>
        /// From here to the end, every text feature is the empty string rather than null, so
        /// callers can compare or trim them without a null check.
        /// </summary>
        public string Plec { get { return ""; } }
        public string EmRen { get { return ""; } }
        public string TypUmowy { get { return ""; } }
        public string KodUmowy { get { return ""; } }
        public string StatusUmowy { get { return ""; } }
        public string KodZwoln { get { return ""; } }
        public string KodZawiesz { get { return ""; } }
        public string KodInwal { get { return ""; } }
        public string KodWykszt { get { return ""; } }
        public string KodWyksztGUS { get { return ""; } }
        public string KodZawodu { get { return ""; } }
        public string KodZawoduGUS { get { return ""; } }
        public string Zaklad { get { return ""; } }
        public string Komorka { get { return ""; } }
        public string StanowPr { get { return ""; } }
        public string RodzStanPr { get { return ""; } }
        public string SysWynagr { get { return ""; } }
        public string MiejsceWyplaty { get { return ""; } }
        public string SySlowElem { get { return ""; } }
        public string KodElem { get { return ""; } }
    }
}
