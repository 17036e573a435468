// Okno obsługi tablicy domyślnych powiązań karty pracy z listą płac (CntrlMenu.PokazSlownik):
// brakowało go w częściach. Siatka wierszy tablicy KPTPowEKPLp do edycji (dopisanie, zmiana,
// usunięcie wiersza), "Zapisz" zapisuje zmiany przez CntrlKPTPowEKPLp.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Slowniki.KPTPowEKPLp.Logika;
using Infra.Standardy;

namespace Infra.KP.Slowniki.KPTPowEKPLp.Widok
{
    /// <summary>
    /// Tablica domyślnych powiązań rodzajów godzin karty pracy ze składnikami listy płac.
    /// </summary>
    public class FrmKPTPowEKPLp : Form
    {
        private readonly Uprawnienia upr;
        private readonly CntrlKPTPowEKPLp cntrl;
        /// <summary>
        /// Stays null until Load reads the table; the Zapisz button checks for that, so a failed
        /// read leaves the window with nothing to save.
        /// </summary>
        private DataTable tablica;

        private InfraFlexGrid grid;
        private Button buttonUsun;
        private Button buttonZapisz;
        private Button buttonAnuluj;

        public FrmKPTPowEKPLp(Uprawnienia upr)
        {
            this.upr = upr;
            this.cntrl = new CntrlKPTPowEKPLp(upr);
            InitializeComponent();
        }

        /// <summary>Wiersze tablicy pokazane w oknie (ze zmianami jeszcze niezapisanymi).</summary>
        public DataTable Tablica { get { return tablica; } }

        private void InitializeComponent()
        {
            this.grid = new InfraFlexGrid();
            this.buttonUsun = new Button();
            this.buttonZapisz = new Button();
            this.buttonAnuluj = new Button();
            this.SuspendLayout();
            this.grid.Location = new Point(8, 8);
            this.grid.Size = new Size(620, 300);
            this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grid.AllowEditing = true;
            this.grid.AllowAddNew = true;
            this.grid.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.buttonUsun.Text = "Usuń wiersz";
            this.buttonUsun.Location = new Point(8, 316);
            this.buttonUsun.Size = new Size(100, 26);
            this.buttonUsun.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonUsun.Click += new EventHandler(this.buttonUsun_Click);
            this.buttonZapisz.Text = "Zapisz";
            this.buttonZapisz.Image = Infra.KP.Properties.Resources.button_OK;
            this.buttonZapisz.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonZapisz.Location = new Point(452, 316);
            this.buttonZapisz.Size = new Size(85, 26);
            this.buttonZapisz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonZapisz.Click += new EventHandler(this.buttonZapisz_Click);
            this.buttonAnuluj.Text = "Anuluj";
            this.buttonAnuluj.Image = Infra.KP.Properties.Resources.button_Anuluj;
            this.buttonAnuluj.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonAnuluj.Location = new Point(543, 316);
            this.buttonAnuluj.Size = new Size(85, 26);
            this.buttonAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonAnuluj.DialogResult = DialogResult.Cancel;
            this.ClientSize = new Size(636, 350);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.buttonUsun);
            this.Controls.Add(this.buttonZapisz);
            this.Controls.Add(this.buttonAnuluj);
            this.CancelButton = this.buttonAnuluj;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Tablica domyślnych powiązań karty pracy z listą płac";
            this.Load += new EventHandler(this.FrmKPTPowEKPLp_Load);
            this.ResumeLayout(false);
        }

        private void FrmKPTPowEKPLp_Load(object sender, EventArgs e)
        {
            try
            {
                // The returned table is keyed on RodzajGodzin, and its Oper and DataCzas columns
                // are read-only because the save fills them from the login and the server clock.
                tablica = cntrl.DajTablice();
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Nie udało się odczytać tablicy powiązań.", ex);
                return;
            }
            // Pairs of column name and caption, which is why the loop steps by two; names missing
            // from the table are skipped.
            string[] podpisy = { "RodzajGodzin", "Rodzaj godzin", "KodGodz2ZM", "Składnik 2. zmiany", "KodGodz3Zm", "Składnik 3. zmiany", "KodGodzSIN", "Składnik święta",
                "KodGodzWolne", "Składnik za wolne", "Oper", "Operator", "DataCzas", "Data zmiany" };
            for (int i = 0; i < podpisy.Length; i += 2)
                if (tablica.Columns.Contains(podpisy[i])) tablica.Columns[podpisy[i]].Caption = podpisy[i + 1];
            grid.DataSource = tablica;
            grid.AutoSizeCols();
        }

        private void buttonUsun_Click(object sender, EventArgs e)
        {
            // Delete only marks the row, and ZapiszTablice later deletes it in the database by its
            // original RodzajGodzin.
            DataRow wiersz = grid._BiezacyRekord;
            if (wiersz == null)
            {
                OknaDialogowe.AsteriskSzablon("Nie wskazano wiersza.");
                return;
            }
            wiersz.Delete();
        }

        /// <summary>Zapisuje zmiany tablicy; po błędzie okno zostaje otwarte ze zmianami.</summary>
        public bool Zapisz()
        {
            try
            {
                // On an exception, AcceptChanges in ZapiszTablice is never reached, so the row
                // states stay as they were and the user can correct the data and save again.
                cntrl.ZapiszTablice(tablica);
                return true;
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Nie udało się zapisać tablicy powiązań.", ex);
                return false;
            }
        }

        private void buttonZapisz_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal window only after a successful save; Anuluj
            // closes it without saving.
            if (tablica != null && Zapisz())
                DialogResult = DialogResult.OK;
        }
    }
}
