/*
 * Opens the algorithm dictionary form, either just for browsing or to let the user pick a record,
 * and fills a dataset with every algorithm row. Both form paths hand the form the stored
 * permissions and this controller, set Tryb to 2 and show it modally. Only Szukaj reads a
 * selection back.
 */
using Infra.Formy;
namespace Infra.KP.Slowniki
{
    using System.Windows.Forms;
    using Infra.Bezpieczenstwo;

    [InfraExecutable("Infra", "Słownik algorytmów")]
    public class CntrlKPSlAlgorytm
    {
        /// <summary>
        /// Passed to each form this controller opens.
        /// </summary>
        private Uprawnienia upr = null;

        public CntrlKPSlAlgorytm(Uprawnienia upr)
        {
            this.upr = upr;
        }

        public static CntrlKPSlAlgorytm DajUchwyt(Uprawnienia upr)
        {
            return new CntrlKPSlAlgorytm(upr);
        }

        [InfraExecutable("NKP", "Słownik algorytmów")]
        [InfraPerm("KP", "SLOWNIKI", "ALGORYTMY")]
        public void PokazSlownik()
        {
            // Modal browsing window; the using block disposes the form after it closes.
            using (FrmKPSlAlgorytm frm = new FrmKPSlAlgorytm(upr,this))
            {
                frm.Tryb = 2;
                frm.ShowDialog();
            }
        }

        public KPSlAlgorytm Szukaj(KPSlAlgorytm wybranyObiekt, IWin32Window oknoRodzica)
        {
            KPSlAlgorytm result = null;
            using (FrmKPSlAlgorytm frm = new FrmKPSlAlgorytm(upr,this))
            {
                frm.Tryb = 2;
                // The same property is read back below as the result.
                frm.WybranyObiekt = wybranyObiekt;
                DialogResult dr = frm.ShowDialog(oknoRodzica);
                if (dr == DialogResult.OK)
                {
                    result = frm.WybranyObiekt;
                }
                // Null unless the dialog closed with OK.
                return result;
            }
        }

        public void DajKPSlAlgorytmy(DSKPSlAlgorytm ds)        {
            // Cleared first so the table holds only freshly loaded rows.
            ds.KPSlAlgorytm.Clear();
            KPSlAlgorytm.DajWszystko(ds);                                    
        }
    }
}
