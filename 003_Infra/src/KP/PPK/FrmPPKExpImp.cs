/*
 * Lets the user pick a PPK export, either participant registration or contributions and their
 * corrections for a chosen month and year, and a folder for the XML file, then hands the work to
 * the CntrlExportImport passed in. The folder is remembered per user: on showing, it is read from
 * the KP_PPKEXPORT_FOLDER parameter keyed by the upper-cased login, and an OK that passes the
 * folder checks writes it back before the export runs. Progress text goes to lblWiatrak, which the
 * controller receives together with the form. The month and year inputs are visible only while the
 * contributions option is selected.
 */
using Infra.KP.Dziedzinowa;
using System;
using System.IO;
using System.Windows.Forms;

namespace Infra.KP.PPK
{
    public partial class FrmPPKExpImp : Form
    {
        /// <summary>
        /// Its Login, upper-cased, is the operator key under which the folder parameter is read and
        /// written.
        /// </summary>
        private Infra.Bezpieczenstwo.Uprawnienia upr = null;
        /// <summary>
        /// Performs the export once OK passes validation.
        /// </summary>
        private CntrlExportImport cntrl = null;

        internal FrmPPKExpImp(Infra.Bezpieczenstwo.Uprawnienia pUpr, CntrlExportImport pCntrl)
        {
            InitializeComponent();
            cntrl = pCntrl;
            upr = pUpr;
            this.infraFormExtender.ExtendForm();
        }

        private void FrmPPKExpImp_Shown(object sender, EventArgs e)
        {
            lblWiatrak.Text = "";
            try
            {
                // Only an empty field is filled, so a folder already typed in is kept; any
                // exception while reading the parameter leaves the field empty.
                if (String.IsNullOrWhiteSpace(tbxFolder.Text))
                {
                    var objPar = KPParOper.DajObiekt(0, "KP_PPKEXPORT_FOLDER", upr.Login.ToUpper());
                    if (objPar != null)
                    {
                        tbxFolder.Text = objPar.tekstParam;
                        tbxFolder.Refresh();
                    }
                }
            }
            catch (Exception)
            {
                tbxFolder.Text = "";
            }
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrWhiteSpace(tbxFolder.Text))
            {
                MessageBox.Show("Podaj folder w którym umieścić wygenerowany plik XML", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The checks run in order: empty text, then a folder that does not exist. Either one
            // stops before anything is saved or exported.
            DirectoryInfo folder = new DirectoryInfo(tbxFolder.Text);
            if (!folder.Exists)
            {
                MessageBox.Show("Nie ma takiego folderu.", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The folder is saved before the option is checked, so it is kept even if the
            // month/year check later fails. A missing parameter row is first inserted with empty
            // text and then updated. Any exception here is swallowed, so the export still goes
            // ahead.
            try
            {
                var objPar = KPParOper.DajObiekt(0, "KP_PPKEXPORT_FOLDER", upr.Login.ToUpper());
                if (objPar == null)
                {
                    objPar = new KPParOper()
                    {
                        dataCzas = DateTime.Now,
                        okresO = 0,
                        oper = upr.Login.ToUpper(),
                        operatr = upr.Login.ToUpper(),
                        syParam = "KP_PPKEXPORT_FOLDER",
                        tekstParam = "",
                    };
                    objPar.Dopisz();
                }
                objPar.tekstParam = tbxFolder.Text;
                objPar.Modyfikuj();
            }
            catch
            {
            }
            // At most one branch runs. The form closes only after the controller call returns, and
            // stays open when no option is chosen or the month/year check fails.
            if (rbnRejestracja.Checked) cntrl.Rejestracja(lblWiatrak, tbxFolder.Text, this);
            else if (rbnSkladki.Checked)
            {
                if (!KontrolaSkladek()) return;
                cntrl.SkladkiKorekty(lblWiatrak, tbxFolder.Text, (int)tbnMiesSkladki.Value, (int)tbnRokSkladki.Value, this);
            }
            else
            {
                MessageBox.Show("Wybierz opcję eksportu!", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Close();
        }

        /// <summary>
        /// Returns false and focuses the field at fault when the month is outside 1–12, the year is
        /// outside 2020–2050, or a Value cannot be cast to int. For example, 3/2019 passes the
        /// month and fails the year, focusing tbnRokSkladki.
        /// </summary>
        private bool KontrolaSkladek()
        {
            try
            {
                int mies = (int)tbnMiesSkladki.Value;
                if (mies < 1 || mies > 12)
                {
                    MessageBox.Show("Błędny miesiąc.", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    tbnMiesSkladki.Focus();
                    return false;
                }
            }
            catch
            {
                MessageBox.Show("Błędny miesiąc.", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tbnMiesSkladki.Focus();
                return false;
            }
            try
            {
                int rok = (int)tbnRokSkladki.Value;
                if (rok < 2020 || rok > 2050)
                {
                    MessageBox.Show("Błędny rok.", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    tbnRokSkladki.Focus();
                    return false;
                }
            }
            catch
            {
                MessageBox.Show("Błędny rok.", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tbnRokSkladki.Focus();
                return false;
            }
            return true;
        }

        private void btnFolderHelp_Click(object sender, EventArgs e)
        {
            // The current text sets the dialog's starting folder.
            folderDialog.SelectedPath = tbxFolder.Text;
            if (folderDialog.ShowDialog() == DialogResult.Abort) return;
            tbxFolder.Text = folderDialog.SelectedPath;
        }

        /// <summary>
        /// Each time contributions is selected, month and year are reset to today's date, so edits
        /// are lost if the option is switched off and on again.
        /// </summary>
        private void rbnSkladki_CheckedChanged(object sender, EventArgs e)
        {
            if (rbnSkladki.Checked)
            {
                lblSkladki.Visible = true;
                tbnMiesSkladki.Value = DateTime.Today.Month;
                tbnMiesSkladki.Visible = true;
                tbnRokSkladki.Value = DateTime.Today.Year;
                tbnRokSkladki.Visible = true;
            }
            else
            {
                lblSkladki.Visible = false;
                tbnMiesSkladki.Visible = false;
                tbnRokSkladki.Visible = false;
            }
        }

        private void tbnMiesSkladki_Enter(object sender, EventArgs e)
        {
            tbnMiesSkladki.SelectAll();
        }

        /// <summary>
        /// A click also selects the whole value, the same as entering the field.
        /// </summary>
        private void tbnMiesSkladki_MouseUp(object sender, MouseEventArgs e)
        {
            tbnMiesSkladki_Enter(null, null);
        }

        private void tbnRokSkladki_Enter(object sender, EventArgs e)
        {
            tbnRokSkladki.SelectAll();
        }

        /// <summary>
        /// A click also selects the whole value, the same as entering the field.
        /// </summary>
        private void tbnRokSkladki_MouseUp(object sender, MouseEventArgs e)
        {
            tbnRokSkladki_Enter(null, null);
        }
    }
}
