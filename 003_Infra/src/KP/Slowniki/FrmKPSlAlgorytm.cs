// Okno słownika algorytmów KP (CntrlKPSlAlgorytm.PokazSlownik i Szukaj): brakowało go w częściach.
// Pokazuje algorytmy (numer, opis, parametry); OK (albo dwuklik) wybiera bieżący algorytm.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// Słownik algorytmów: przegląd i wybór algorytmu.
    /// </summary>
    public class FrmKPSlAlgorytm : Form
    {
        private readonly Uprawnienia upr;
        private readonly CntrlKPSlAlgorytm cntrl;
        private readonly DSKPSlAlgorytm ds = new DSKPSlAlgorytm();

        private InfraFlexGrid grid;
        private Button buttonOK;
        private Button buttonAnuluj;

        /// <summary>
        /// Controls are built first, and the data is read later in the Load handler.
        /// </summary>
        public FrmKPSlAlgorytm(Uprawnienia upr, CntrlKPSlAlgorytm cntrl)
        {
            this.upr = upr;
            this.cntrl = cntrl;
            InitializeComponent();
        }

        /// <summary>Tryb pracy okna nadany przez kontroler (2 - przegląd i wybór).</summary>
        public int Tryb { get; set; }

        /// <summary>Algorytm wskazany przy otwarciu; po OK - wybrany.</summary>
        public KPSlAlgorytm WybranyObiekt { get; set; }

        /// <summary>
        /// A double click on the grid runs the same handler as OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.grid = new InfraFlexGrid();
            this.buttonOK = new Button();
            this.buttonAnuluj = new Button();
            this.SuspendLayout();
            this.grid.Location = new Point(8, 8);
            this.grid.Size = new Size(620, 360);
            this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grid.AllowEditing = false;
            this.grid.DoubleClick += new EventHandler(this.buttonOK_Click);
            this.buttonOK.Text = "OK";
            this.buttonOK.Image = Infra.KP.Properties.Resources.button_OK;
            this.buttonOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new Point(452, 376);
            this.buttonOK.Size = new Size(85, 26);
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonAnuluj.Text = "Anuluj";
            this.buttonAnuluj.Image = Infra.KP.Properties.Resources.button_Anuluj;
            this.buttonAnuluj.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonAnuluj.Location = new Point(543, 376);
            this.buttonAnuluj.Size = new Size(85, 26);
            this.buttonAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonAnuluj.DialogResult = DialogResult.Cancel;
            this.ClientSize = new Size(636, 410);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonAnuluj);
            this.CancelButton = this.buttonAnuluj;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Słownik algorytmów";
            this.Load += new EventHandler(this.FrmKPSlAlgorytm_Load);
            this.ResumeLayout(false);
        }

        private void FrmKPSlAlgorytm_Load(object sender, EventArgs e)
        {
            try
            {
                cntrl.DajKPSlAlgorytmy(ds);
            }
            catch (Exception ex)
            {
                // A read failure is reported, but the code goes on and binds the grid to whatever
                // the data set holds.
                OknaDialogowe.ErrorSzablon("Nie udało się odczytać słownika algorytmów.", ex);
            }
            grid.DataSource = ds.KPSlAlgorytm;
            grid.Cols["NrAlgorytmu"].Caption = "Nr algorytmu";
            // Columns named Par with at least three more characters get a caption built from the
            // fourth character and the text after the fifth, so a column Par1_Typ would read
            // "Parametr 1 - typ".
            foreach (C1.Win.C1FlexGrid.Column k in grid.Cols)
                if (k.Name != null && k.Name.StartsWith("Par") && k.Name.Length > 5)
                    k.Caption = "Parametr " + k.Name[3] + " - " + k.Name.Substring(5).ToLower();
            grid.Cols["Oper"].Caption = "Operator";
            grid.Cols["DataCzas"].Caption = "Data zapisu";
            grid.AutoSizeCols();
            // The row with the number of the algorithm passed in is made current, so the window
            // opens on it.
            if (WybranyObiekt != null && WybranyObiekt.nrAlgorytmu.HasValue)
                grid._UstawNaWierszu("NrAlgorytmu", WybranyObiekt.nrAlgorytmu.Value.ToString());
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DataRow wiersz = grid._BiezacyRekord;
            // With no current row, a notice is shown and the window stays open.
            if (wiersz == null)
            {
                OknaDialogowe.AsteriskSzablon("Nie wskazano algorytmu.");
                return;
            }
            WybranyObiekt = KPSlAlgorytm.DataRow2KPSlAlgorytm(wiersz);
            // Setting DialogResult closes a window opened with ShowDialog, and the caller then
            // reads WybranyObiekt.
            DialogResult = DialogResult.OK;
        }
    }
}
