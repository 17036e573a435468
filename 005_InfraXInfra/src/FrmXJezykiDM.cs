/*
 * A modal dialog for adding or editing one language entry, a symbol and a name. Dodaj or Modyfikuj
 * prepares the caption and fields, then blocks in ShowDialog. btnOk_Click validates the form,
 * builds an XJezyki and saves it through cntrl's IntModyfikuj or IntDodaj. The caller gets back
 * the saved entity, or null if the dialog was cancelled.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Infra.Formy;
using Infra.Standardy;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
    public partial class FrmXJezykiDM : Form
    {
        Uprawnienia upr = null;
        CntrlXJezyki cntrl = null;
        XJezyki xJezyki = null;

        /// <summary>
        /// Set only by Modyfikuj; btnOk_Click uses it to choose IntModyfikuj over IntDodaj.
        /// </summary>
        bool modyfikacja = false;

        internal FrmXJezykiDM(Uprawnienia upr, CntrlXJezyki cntrl)
        {
            InitializeComponent();
            this.upr = upr;
            this.cntrl = cntrl;
            ifeExtender.ExtendForm();
        }

        internal XJezyki Dodaj(IWin32Window oknoRodzica)
        {
            this.Text = this.Text + "dodawanie";
            txtSymbol.Select();
            this.ShowDialog(oknoRodzica);
            return xJezyki;
        }

        internal XJezyki Modyfikuj(XJezyki ent, IWin32Window oknoRodzica)
        {
            this.Text = this.Text + "modyfikacja";
            modyfikacja = true;
            // The symbol is locked while editing, so the rebuilt entity keeps ent's symbol.
            txtSymbol.Enabled = false;
            txtSymbol.Text = ent.syJezyka;
            txtNazwa.Text = ent.nazwa;
            txtNazwa.Select();
            this.ShowDialog(oknoRodzica);
            return xJezyki;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!InfraFormExtender.Validate(this))
                return;
            // A new entity is built on each click. If the save fails it is reset to null and the
            // dialog stays open for another try.
            xJezyki = new XJezyki(txtSymbol.Text, txtNazwa.Text, upr.Login, DateTime.Now);
            if (modyfikacja)
                try
                {
                    cntrl.IntModyfikuj(xJezyki);
                }
                catch (Exception exc)
                {
                    OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
                    xJezyki = null;
                    return;
                }
            else
                try
                {
                    cntrl.IntDodaj(xJezyki);
                }
                catch (Exception exc)
                {
                    OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
                    xJezyki = null;
                    return;
                }

            this.Close();
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
