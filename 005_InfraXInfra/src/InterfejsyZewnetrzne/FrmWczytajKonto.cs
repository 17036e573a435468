/*
 * Shows a modal dialog in which the user enters an account through the KontrolkaKonto control. The
 * account is accepted only when XTPKOpis.CzyOstatnieKonto confirms it for the current period. The
 * constructor stores the title and the starting account, and the Load handler applies them. The
 * Shown handler can bring the window to the front and then focuses the account control. After
 * ShowDialog returns OK, the caller reads KontoWczytane. Cancelling clears that value to an empty
 * string.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using Infra.Standardy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.XInfra.KontrolkaKonto;
using System.Runtime.InteropServices;
using System.Runtime;


namespace Infra.XInfra.InterfejsyZewnetrzne
{
    public partial class FrmWczytajKonto : Form
    {
        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr SetFocus(HandleRef hWnd);

        /// <summary>
        /// Gives keyboard focus to this form through the user32 SetFocus function. Reading Handle
        /// creates the window handle if it does not exist yet.
        /// </summary>
        public void StealFocus()
        {
            Process[] processList = Process.GetProcesses();

            foreach (Process p in processList)
            {
                String name = p.ProcessName;
                String tytul = p.MainWindowTitle;

            }
            SetFocus(new HandleRef(this, this.Handle));
        }

        public string KontoWczytane
        {
            get { return kntKonto.Konto; }
            set { kntKonto.Konto = value; }
        }
        public bool WymusOknoNaWierzch
        {
            get { return wymusOknoNaWierzch; }
            set { wymusOknoNaWierzch = value; }
        }
        private Uprawnienia upr = null;
        private String tytul = "";
        private String konto = "";
        private bool wymusOknoNaWierzch = false;
        public FrmWczytajKonto(Uprawnienia upr, String tytul, String konto)
        {
            InitializeComponent();

            this.upr = upr;
            this.tytul = tytul;
            this.konto = konto;

            kntKonto.Uprawnienia = upr;
            // bool.Parse throws when Arg3 is null or is neither true nor false, so the dialog
            // cannot be built without a valid Arg3.
            kntKonto.TylkoPelneNumeryKont = bool.Parse(CntrlXOkresyRefleksja.poZalogowaniuUruchomArg3);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // ZapiszKonta runs after validation but before the last-account check. It therefore
            // runs even when the account is then rejected and the dialog stays open.
            if (!InfraFormExtender.Validate(this))
                return;
            kntKonto.ZapiszKonta();
            if (XTPKOpis.CzyOstatnieKonto(kntKonto.Konto, CntrlXOkresy.okresFirmy.okresO) == false)
            {
                OknaDialogowe.AsteriskSzablon("Konto nie jest ostatnim kontem w hierarchi. Proszę uzupełnić konto", "Błędne konto", this);
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            kntKonto.Konto = "";
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void FrmWczytajKonto_Load(object sender, EventArgs e)
        {
            this.KontoWczytane = konto;

            this.Text = this.tytul;

            infraFormExtender1.ExtendForm();
        }

        private void FrmWczytajKonto_Shown(object sender, EventArgs e)
        {
            if (this.WymusOknoNaWierzch)
            {
                WinAPI.ShowWindow(this.Handle, WinAPI.WindowShowStyle.ShowNormal);
                bool tm = this.TopMost;
                // Setting TopMost to true and then back to its earlier value raises the window
                // above other windows while keeping its original TopMost setting.
                this.TopMost = true;
                this.TopMost = tm;
            }

            kntKonto.GetFocus();

        }

    }


}
