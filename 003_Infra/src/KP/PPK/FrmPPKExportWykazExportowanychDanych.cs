/*
 * Shows the rows about to be sent under a title given by the caller, and stores the user's choice
 * in the controller's akceptacja flag: Wyślij sets it true, Nie wysyłaj sets it false, and closing
 * the form any other way leaves it unchanged.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Infra.KP.PPK
{
    public partial class FrmPPKExportWykazExportowanychDanych : Form
    {
        private CntrlExportImport cntrl = null;
        private Infra.Bezpieczenstwo.Uprawnienia upr = null;
        DataTable dt;

        public FrmPPKExportWykazExportowanychDanych(Infra.Bezpieczenstwo.Uprawnienia pUpr, CntrlExportImport pCntrl, DataTable pDT, string pLabel)
        {
            InitializeComponent();
            cntrl = pCntrl;
            upr = pUpr;
            dt = pDT;
            this.Text = pLabel;
            this.infraFormExtender.ExtendForm();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            cntrl.akceptacja = true;
            Close();
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            cntrl.akceptacja = false;
            Close();
        }

        private void FrmPPKExportWykazExportowanychDanych_Shown(object sender, EventArgs e)
        {
            dgMain.DataSource = dt;
            dgMain.Cols[1].Width = 70;
            dgMain.Cols[2].Width = 70;
            dgMain.Cols[3].Width = 200;
        }
    }
}
