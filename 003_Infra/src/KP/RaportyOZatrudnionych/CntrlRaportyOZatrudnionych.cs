// Kontroler raportów o zatrudnionych (brakował w części): wykaz definicji raportów symbolu, z którego korzysta
// CntrlRaportyPlacowe (raporty płacowe R4). Raporty prywatne widzi tylko ich autor.
using System.Linq;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.RaportyOZatrudnionych
{
    public class CntrlRaportyOZatrudnionych
    {
        private readonly Uprawnienia upr;

        public CntrlRaportyOZatrudnionych(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>Definicje raportów symbolu syRaportu do tabeli KPRaportyTytuly zbioru (bez cudzych prywatnych).</summary>
        public void DajDaneWykaz(DSRaportyWykaz ds, string syRaportu)
        {
            ds.KPRaportyTytuly.Clear();
            KPRaportyTytuly.DajWszystkoDlaSyRaportu(syRaportu, ds);
            foreach (var w in ds.KPRaportyTytuly.Where(r => !r.IsPrywatnyNull() && r.Prywatny && (r.IsOperNull() || r.Oper != upr?.Login)).ToArray())
                ds.KPRaportyTytuly.RemoveKPRaportyTytulyRow(w);
            ds.KPRaportyTytuly.AcceptChanges();
        }
    }
}
