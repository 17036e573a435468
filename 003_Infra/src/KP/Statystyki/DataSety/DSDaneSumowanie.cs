// Wiersze stanów dnia i miesiąca jako dane do sumowania statystyk (IDaneDoSumowania, CntrlKPStatystyki).
using System;
using Infra.XInfra.XKP;

namespace Infra.KP.Statystyki.DataSety
{
    public partial class DSDaneSumowanieDzienne
    {
        public partial class KPStZatrDRow : IDaneDoSumowania { }
    }

    public partial class DSDaneSumowanieMiesieczne
    {
        /// <summary>Stan miesiąca mierzy się od daty zmiany wiersza.</summary>
        public partial class KPStZatrSRow : IDaneDoSumowania
        {
            DateTime IDaneDoSumowania.DataStanu { get { return DataZmiany; } }
        }
    }
}
