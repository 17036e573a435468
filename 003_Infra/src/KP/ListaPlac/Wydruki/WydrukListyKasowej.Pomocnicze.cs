/*
 * Builds one cash-list row per person by adding pay-slip component rows into buckets. The bucket
 * is chosen by the row's sector, or by its code when the sector is not 2–4. DoWyplaty is computed
 * from the buckets each time it is read.
 */
using System;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.ListaPlac.Wydruki
{
    public class WierszListaKasowa
    {
        public int Lp { get; set; }
        public string NazwiskoImiona { get; set; }

        /// <summary>
        /// Wyliczane - nie nalezy wypelniac
        /// </summary>
        public decimal DoWyplaty { get { return Brutto + Dodatki - Potracenia - ROR; } }

        public decimal Brutto { get; set; }
        public decimal Potracenia { get; set; }
        public decimal Dodatki { get; set; }
        public decimal ROR { get; set; }
        public decimal Gotowka { get; set; }
        public bool CzyOswiadczenie { get; set; }

        /// <summary>
        /// Only WartoscWalutyLP is added. Sector is tested before code, so an X3P or X2G row in
        /// sector 2–4 counts as gross, deduction or addition, not as transfer or cash. A row
        /// matching no branch is ignored. Cash is tracked separately and is not part of DoWyplaty.
        /// Example: gross 5000, additions 100, deductions 1200 and X3P 3000 give DoWyplaty = 5000 +
        /// 100 − 1200 − 3000 = 900.
        /// </summary>
        public void DodajSkladnik(DSWydrukListyPlac.SkladnikiDoPaskaRow skladnik)
        {
            if (skladnik.Sektor == 2)
            {
                Brutto += skladnik.WartoscWalutyLP;
            }
            else if (skladnik.Sektor == 3)
            {
                Potracenia += skladnik.WartoscWalutyLP;
            }
            else if (skladnik.Sektor == 4)
            {
                Dodatki += skladnik.WartoscWalutyLP;
            }
            else if (String.Equals(skladnik.KodSkPl, "X3P", StringComparison.CurrentCultureIgnoreCase))
            {
                ROR += skladnik.WartoscWalutyLP;
            }
            else if (String.Equals(skladnik.KodSkPl, "X2G", StringComparison.CurrentCultureIgnoreCase))
            {
                Gotowka += skladnik.WartoscWalutyLP;
            }

        }
    }
}
