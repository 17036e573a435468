// Część okna bazowego OknoEdycjaDanychXKOPUmowa: człony, których używają okna aneksu i angażu (KPZATR_ANEKS_DATA,
// KPZATR_ANGAZ_DATA): uprawnienia operatora ustawiane przez okno pochodne i numer ewidencyjny osoby okna.
using C1.Win.C1Input;
using Infra.Bezpieczenstwo;

namespace Infra.KP.Bazowe
{
    public partial class OknoEdycjaDanychXKOPUmowa
    {
        /// <summary>Uprawnienia operatora (okna pochodne ustawiają je z kontekstu kontrolera).</summary>
        protected Uprawnienia uprawnienia;

        private readonly C1TextBox nrewid = new C1TextBox { Name = "nrewidText", ReadOnly = true };

        /// <summary>Numer ewidencyjny osoby kontrolera okna (pusty, gdy brak osoby).</summary>
        protected C1TextBox nrewidText
        {
            get
            {
                nrewid.Value = ReferencjaCtrl == null || ReferencjaCtrl.ReferencjaXKOP == null ? "" : ReferencjaCtrl.ReferencjaXKOP.nrEwid.ToString();
                return nrewid;
            }
        }
    }
}
