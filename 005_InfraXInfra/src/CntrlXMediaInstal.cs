/*
 * Builds FrmXMediaInstal forms with the permissions object given to the constructor, either to
 * show the dictionary or to search for one XMediaInstal, and refills the form's dataset on
 * request.
 */
using System.Windows.Forms;
using Infra.Narzedzia;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra {
    public class CntrlXMediaInstal {
        public const string GrMediaEMail = "40EMAIL";
        public const string GrMediaTelStacj = "10TelStacj";
        public const string GrMediaTelKom = "30TelKom";
        public const string GrMediaFax = "20Fax";
        private Uprawnienia upr = null;
        public CntrlXMediaInstal(Uprawnienia upr) {
            this.upr = upr;
        }
        /// <summary>
        /// Prezentacja runs before the form is shown. When modal is true, ShowDialog blocks until
        /// the form closes; otherwise Show returns at once.
        /// </summary>
        public void PokazSlownik(bool modal, IWin32Window oknoRodzica) {
            FrmXMediaInstal ss = new FrmXMediaInstal(upr, this);
            ss.Prezentacja();
            if (modal) {
                ss.ShowDialog(oknoRodzica);
            } else {
                ss.Show(oknoRodzica);
            }
        }
        /// <summary>
        /// Each call builds a new form and returns whatever its Szukaj yields.
        /// </summary>
        public XMediaInstal Search(IWin32Window oknoRodzica) {
            FrmXMediaInstal ss = new FrmXMediaInstal(upr, this);
            return ss.Szukaj(oknoRodzica);
        }
        /// <summary>
        /// Clearing the table first keeps rows from an earlier call from mixing with those
        /// DajWszystko adds.
        /// </summary>
        internal void GetData(DSXMediaInstal ds) {
            ds.XMediaInstal.Clear();
            XMediaInstal.DajWszystko(ds);
        }
    }
}
