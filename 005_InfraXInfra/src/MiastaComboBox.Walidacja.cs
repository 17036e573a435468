/*
 * Hooks the city combo into the form-level validation list and lets the user add a city found
 * online. RejestrujKontrolke and WyrejestrujKontrolke add or remove this control through
 * InfraFormExtender outside design mode. The button1 handler passes the typed name to
 * FrmMiastaZInternetu, then reloads the list and selects the returned city.
 */
using System;
using System.Windows.Forms;

namespace Infra.XInfra
{
    partial class MiastaComboBox : System.Windows.Forms.UserControl, Infra.Formy.IKontrolkaDoWalidacji, IDisposable
    {
        public void RejestrujKontrolke()
        {
            if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime &&
                !DesignMode)
            {
                // Any exception thrown by registration is swallowed, so it never stops the caller.
                try
                {
                    Infra.Formy.InfraFormExtender.DodajDoListy(this, FindForm());
                }
                catch { }
            }
        }

        public void WyrejestrujKontrolke()
        {
            if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime &&
                !DesignMode)
            {
                try
                {
                    Infra.Formy.InfraFormExtender.UsunZListy(this, FindForm());
                }
                catch { }
            }
        }

        /// <summary>
        /// Because the class declares IDisposable again, only a call through an IDisposable
        /// reference reaches this method; it unregisters the control.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime ||
                DesignMode) return;
            WyrejestrujKontrolke();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            XSlMiast m = null;
            
            string nazwa = "";
            // With no selection, or the whole text selected, the whole text is the name; otherwise
            // only the part before the selection counts, e.g. text "Kraków" with "ków" selected
            // (start 3) gives "Kra".
            if ((txtText as C1.Win.C1List.C1Combo).SelectionLength == 0 || (txtText as C1.Win.C1List.C1Combo).SelectionLength == txtText.Text.Length)
                nazwa = txtText.Text;
            else
                nazwa = txtText.Text.Substring(0, (txtText as C1.Win.C1List.C1Combo).SelectionStart);
            if (nazwa.Length < 3)
                Infra.Automaty.InfraToastNotifier.Informacja("Proszę wpisać przynajmniej 3 znaki nazwy miejscowości","");
            else
            {
                // DaneWprowadzoneMiasto is read only when the dialog closes with OK, and the form
                // is disposed either way.
                using (var frm = new Infra.XInfra.FrmMiastaZInternetu(upr, new Infra.XInfra.CntrlXSlMiast(upr), nazwa, "", null))
                    if (frm.ShowDialog(FindForm()) == DialogResult.OK)
                        m = frm.DaneWprowadzoneMiasto;

                if (m != null)
                {
                    // The list is reloaded first, so the added city is in ds before its row is
                    // looked up.
                    GetData();
                    _ClearErrors();
                    bds.Position = ds.XSlMiast.Rows.IndexOf(ds.XSlMiast.FindByNrMiasta(short.Parse(m.nrMiasta.ToString())));
                    SelectedValue = m.nrMiasta;
                    txtText.Select();
                }
                else
                    txtText.Select();
            }
        }
    }

}
