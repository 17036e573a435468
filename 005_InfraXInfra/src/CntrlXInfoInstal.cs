/*
 * Opens a form over the installation-info dictionary, for browsing or for choosing one record. The
 * caller's permissions and the table name are kept here and handed on: each form gets this
 * controller and reloads its data through GetData, which reads only the records for that table.
 */
namespace Infra.XInfra
{
    using System;
    using Infra.Bezpieczenstwo;
    using System.Windows.Forms;

    public class CntrlXInfoInstal
    {
        Uprawnienia upr = null;
        String sySlow = "", syKlucz = "", tablica = "";
        public CntrlXInfoInstal(Uprawnienia upr, String sySlow, String syKlucz, String tablica)
        {
            this.upr = upr;
            this.sySlow = sySlow;
            this.syKlucz = syKlucz;
            this.tablica = tablica;
        }
        /// <summary>
        /// A fresh form is built on every call; modal blocks until it closes, otherwise it stays
        /// open beside the parent.
        /// </summary>
        public void PokazSlownik(bool modal, IWin32Window oknoRodzica)
        {
            FrmXInfoInstal frm = new FrmXInfoInstal(upr, this);
            frm.Przegladanie();
            if (modal) frm.ShowDialog(oknoRodzica);
            else frm.Show(oknoRodzica);
        }
        /// <summary>
        /// Clears the table first so that repeated refreshes replace rows rather than append them.
        /// </summary>
        internal void GetData(DSXInfoInstal ds)
        {
            ds.XInfoInstal.Clear();
            XInfoInstal.DajWszystkoTablica(ds, tablica);
        }

        public XInfoInstal Szukaj(IWin32Window oknoRodzica)
        {
            FrmXInfoInstal frm = new FrmXInfoInstal(upr, this);
            return frm.Szukaj(oknoRodzica);
        }
    }
}
