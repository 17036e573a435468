// Lista osób do akcji PPK (brakowała w części; otwiera ją FrmUczestnicyPPK przy dopisywaniu
// uczestników): tytuł i opis zasad od wywołującego, osoby z tabeli PracDoAkcjiZbiorczej z kolumną
// wyboru CustWybor. W trybie PojedynczyWybor zaznaczenie jednej osoby zdejmuje pozostałe; OK wymaga
// co najmniej jednej zaznaczonej osoby.
using System;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.KP.PPK
{
    /// <summary>
    /// Modal dialog over a PracDoAkcjiZbiorczej table: ticks in the checkbox column are written
    /// straight into each row's CustWybor, and the caller reads the choice back from
    /// DaneWprowadzoneOsoby after an OK result.
    /// </summary>
    public class FrmListaOsobDoAkcjiPPK : Form
    {
        private readonly Uprawnienia upr;
        private readonly CntrlPPK cntrl;
        private readonly Label lblTytul = new Label { Dock = DockStyle.Top, Height = 24, Font = new System.Drawing.Font(Control.DefaultFont, System.Drawing.FontStyle.Bold) };
        private readonly TextBox tbxOpis = new TextBox { Dock = DockStyle.Top, Height = 80, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly DataGridView dgOsoby = new DataGridView { Name = "dgOsoby", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoGenerateColumns = false };
        /// <summary>
        /// Stays null until DaneWprowadzoneOsoby is set, so btnOK_Click checks for null.
        /// </summary>
        private DSPPK.PracDoAkcjiZbiorczejDataTable osoby;

        public string DaneWprowadzoneTytul { get { return lblTytul.Text; } set { lblTytul.Text = value; } }
        public string DaneWprowadzoneOpis { get { return tbxOpis.Text; } set { tbxOpis.Text = value; } }
        /// <summary>Osoby do wyboru; wybrane mają CustWybor = true.</summary>
        public DSPPK.PracDoAkcjiZbiorczejDataTable DaneWprowadzoneOsoby
        {
            get { return osoby; }
            // The grid edits this same table, so the caller sees every tick without any copying
            // back.
            set { osoby = value; dgOsoby.DataSource = value; }
        }
        /// <summary>Czy można wybrać tylko jedną osobę.</summary>
        public bool PojedynczyWybor { get; set; }

        public FrmListaOsobDoAkcjiPPK(Uprawnienia upr, CntrlPPK cntrl)
        {
            this.upr = upr;
            this.cntrl = cntrl;
            Text = "Osoby do PPK";
            Width = 760;
            Height = 520;
            StartPosition = FormStartPosition.CenterParent;
            // AutoGenerateColumns is off, so this checkbox is column 0, which
            // dgOsoby_CellValueChanged checks for.
            dgOsoby.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "CustWybor", HeaderText = "Wybór", Width = 50 });
            foreach (var k in new[] { new[] { "NrEwid", "Nr ewid." }, new[] { "NazwiskoImie", "Nazwisko i imię" }, new[] { "Wiek", "Wiek" },
                new[] { "StazDoPPKOpis", "Staż" }, new[] { "StatusPPK", "Status PPK" }, new[] { "CustGrupaPrac", "Grupa" } })
                dgOsoby.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = k[0], HeaderText = k[1], ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells });
            // A checkbox edit stays pending until the cell is left; committing it on the dirty
            // event makes CellValueChanged fire on the click itself, so other ticks clear at once.
            dgOsoby.CurrentCellDirtyStateChanged += (s, e) => { if (dgOsoby.IsCurrentCellDirty) dgOsoby.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            dgOsoby.CellValueChanged += dgOsoby_CellValueChanged;
            FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button anuluj = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel };
            // OK gets no DialogResult of its own; btnOK_Click sets it only after the check passes,
            // so the form stays open when nobody is ticked.
            Button ok = new Button { Name = "btnOK", Text = "OK" };
            ok.Click += btnOK_Click;
            przyciski.Controls.Add(anuluj);
            przyciski.Controls.Add(ok);
            // Docking is laid out from the last added control backwards: buttons at the bottom,
            // then title, then description, and the grid fills what is left.
            Controls.Add(dgOsoby);
            Controls.Add(tbxOpis);
            Controls.Add(lblTytul);
            Controls.Add(przyciski);
            CancelButton = anuluj;
        }

        private void dgOsoby_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the header row.
            if (!PojedynczyWybor || e.RowIndex < 0 || e.ColumnIndex != 0)
                return;
            var w = (DSPPK.PracDoAkcjiZbiorczejRow)((System.Data.DataRowView)dgOsoby.Rows[e.RowIndex].DataBoundItem).Row;
            // Only ticking a row clears the others; unticking leaves them as they are.
            if (w.CustWybor)
                foreach (var inny in osoby.Where(o => o != w && o.CustWybor))
                    inny.CustWybor = false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits any unfinished cell edit so the last tick is counted.
            dgOsoby.EndEdit();
            if (osoby == null || !osoby.Any(o => o.CustWybor))
            {
                MessageBox.Show(this, "Proszę zaznaczyć osoby.", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }
    }
}
