using Infra.XInfra.XKP;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using System.Windows.Forms;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    /// <summary>
    /// Kontroler do widoku planowania urlopów
    /// Obsługa jednej kolekcji funkcji
    /// </summary>
    public class CntrlFrmPlanUrlopow : CtrlOknoWybranaOsobaXKOP
    {
        /// <summary>
        /// Id funkcji będących składowymi kolekcji
        /// </summary>
        public const string idElementKolekcji = "KPEKP_PLANUR";
        /// <summary>
        /// Opis funkcji będących składowymi kolekcji
        /// </summary>
        public const string opismenuElementKolekcji = "Planowanie urlopu";

        /// <summary>
        /// Obiekt uprawnień
        /// </summary>
        private Uprawnienia upr = null;

        /// <summary>
        /// Formularz widoku
        /// </summary>
        FrmPlanUrlopow widok = null;

        /// <summary>
        /// The permissions object is passed on to every form this controller creates.
        /// </summary>
        public CntrlFrmPlanUrlopow(ICtrlKontekstowaXKOP kontekst, Uprawnienia upr)
            : base(kontekst)
        {
            this.upr = upr;
        }

        #region ICntrlFrmWyborOsoby

        public override string IDElementKolekcji
        {
            get { return idElementKolekcji; }
        }

        public override string OPISMENUElementKolekcji
        {
            get { return opismenuElementKolekcji; }
        }

        /// <summary>
        /// Po zmianie wybranej osoby okno wczytuje jej plany urlopów.
        /// </summary>
        public override bool WczytanieDanychWybranejOsobyDataSet()
        {
            if (widok != null) widok.WczytajPlany();
            return true;
        }

        public override void OtwarcieOknaDoEdycji(System.Windows.Forms.Form oknowywolania)
        {
            // A new form is built when none exists or the previous one is being disposed or cannot
            // take focus; otherwise the open one is reused.
            if (widok == null || widok.Disposing || widok.CanFocus == false)
            {
                widok = new FrmPlanUrlopow(this, upr);
            }

            widok.OtworzOknoDoEdycji(oknowywolania);
        }

        #endregion

    }
}
