namespace Infra.KP.Kadry.KPZATR_UC_UMOWA
{
    partial class FrmKPZATR_UC_UMOWA
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblUmowa;
        private System.Windows.Forms.Label lblDataZmiany;
        private System.Windows.Forms.DateTimePicker dtpDataZmiany;
        private System.Windows.Forms.DataGridView dgvWzor;
        private System.Windows.Forms.DataGridView dgvRachunki;
        private System.Windows.Forms.DataGridView dgvSkladniki;
        private System.Windows.Forms.FlowLayoutPanel pnlPrzyciski;
        private System.Windows.Forms.TableLayoutPanel pnlGlowny;
        private System.Windows.Forms.Button btnSkladkiZUS;
        private System.Windows.Forms.Button btnNowaRata;
        private System.Windows.Forms.Button btnNumer;
        private System.Windows.Forms.Button btnSkladniki;
        private System.Windows.Forms.Button btnWylicz;
        private System.Windows.Forms.Button btnWycofaj;
        private System.Windows.Forms.Button btnZamknij;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblUmowa = new System.Windows.Forms.Label();
            this.lblDataZmiany = new System.Windows.Forms.Label();
            this.dtpDataZmiany = new System.Windows.Forms.DateTimePicker();
            this.dgvWzor = new System.Windows.Forms.DataGridView();
            this.dgvRachunki = new System.Windows.Forms.DataGridView();
            this.dgvSkladniki = new System.Windows.Forms.DataGridView();
            this.pnlPrzyciski = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlGlowny = new System.Windows.Forms.TableLayoutPanel();
            this.btnSkladkiZUS = new System.Windows.Forms.Button();
            this.btnNowaRata = new System.Windows.Forms.Button();
            this.btnNumer = new System.Windows.Forms.Button();
            this.btnSkladniki = new System.Windows.Forms.Button();
            this.btnWylicz = new System.Windows.Forms.Button();
            this.btnWycofaj = new System.Windows.Forms.Button();
            this.btnZamknij = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblUmowa.AutoSize = true;
            this.lblUmowa.Name = "lblUmowa";
            this.lblDataZmiany.AutoSize = true;
            this.lblDataZmiany.Text = "Wzór płac na dzień:";
            this.dtpDataZmiany.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDataZmiany.Name = "dtpDataZmiany";
            foreach (System.Windows.Forms.DataGridView g in new System.Windows.Forms.DataGridView[] { this.dgvWzor, this.dgvRachunki, this.dgvSkladniki })
            {
                g.Dock = System.Windows.Forms.DockStyle.Fill;
                g.ReadOnly = true;
                g.AllowUserToAddRows = false;
                g.AllowUserToDeleteRows = false;
                g.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
                g.MultiSelect = false;
            }
            this.dgvWzor.Name = "dgvWzor";
            this.dgvRachunki.Name = "dgvRachunki";
            this.dgvSkladniki.Name = "dgvSkladniki";
            this.pnlPrzyciski.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPrzyciski.AutoSize = true;
            this.btnSkladkiZUS.Text = "Składki ZUS do wzoru";
            this.btnSkladkiZUS.Width = 130;
            this.pnlPrzyciski.Controls.Add(this.btnSkladkiZUS);
            this.btnSkladkiZUS.Click += new System.EventHandler(this.btnSkladkiZUS_Click);
            this.btnNowaRata.Text = "Nowa rata";
            this.btnNowaRata.Width = 130;
            this.pnlPrzyciski.Controls.Add(this.btnNowaRata);
            this.btnNowaRata.Click += new System.EventHandler(this.btnNowaRata_Click);
            this.btnNumer.Text = "Numer rachunku";
            this.btnNumer.Width = 130;
            this.pnlPrzyciski.Controls.Add(this.btnNumer);
            this.btnNumer.Click += new System.EventHandler(this.btnNumer_Click);
            this.btnSkladniki.Text = "Składniki rachunku";
            this.btnSkladniki.Width = 130;
            this.pnlPrzyciski.Controls.Add(this.btnSkladniki);
            this.btnSkladniki.Click += new System.EventHandler(this.btnSkladniki_Click);
            this.btnWylicz.Text = "Wylicz";
            this.btnWylicz.Width = 130;
            this.pnlPrzyciski.Controls.Add(this.btnWylicz);
            this.btnWylicz.Click += new System.EventHandler(this.btnWylicz_Click);
            this.btnWycofaj.Text = "Wycofaj rachunek";
            this.btnWycofaj.Width = 130;
            this.pnlPrzyciski.Controls.Add(this.btnWycofaj);
            this.btnWycofaj.Click += new System.EventHandler(this.btnWycofaj_Click);
            this.btnZamknij.Text = "Zamknij";
            this.btnZamknij.Width = 130;
            this.pnlPrzyciski.Controls.Add(this.btnZamknij);
            this.btnZamknij.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.pnlGlowny.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGlowny.ColumnCount = 2;
            this.pnlGlowny.RowCount = 6;
            this.pnlGlowny.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlGlowny.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlGlowny.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlGlowny.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlGlowny.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.pnlGlowny.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.pnlGlowny.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.pnlGlowny.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlGlowny.Controls.Add(this.lblUmowa, 0, 0);
            this.pnlGlowny.SetColumnSpan(this.lblUmowa, 2);
            this.pnlGlowny.Controls.Add(this.lblDataZmiany, 0, 1);
            this.pnlGlowny.Controls.Add(this.dtpDataZmiany, 1, 1);
            this.pnlGlowny.Controls.Add(this.dgvWzor, 0, 2);
            this.pnlGlowny.SetColumnSpan(this.dgvWzor, 2);
            this.pnlGlowny.Controls.Add(this.dgvRachunki, 0, 3);
            this.pnlGlowny.SetColumnSpan(this.dgvRachunki, 2);
            this.pnlGlowny.Controls.Add(this.dgvSkladniki, 0, 4);
            this.pnlGlowny.SetColumnSpan(this.dgvSkladniki, 2);
            this.pnlGlowny.Controls.Add(this.pnlPrzyciski, 0, 5);
            this.pnlGlowny.SetColumnSpan(this.pnlPrzyciski, 2);
            this.CancelButton = this.btnZamknij;
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Controls.Add(this.pnlGlowny);
            this.Name = "FrmKPZATR_UC_UMOWA";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Umowa cywilnoprawna - wzór płac i rachunki";
            this.ResumeLayout(false);
        }
    }
}
