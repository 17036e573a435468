/*
 * Provides a backup window for one database, working entirely through the AnalizaBazySql object
 * passed to the constructor. Its queries and commands go through that object's baza member:
 * PolDajDT_DA returns tables for the grids, and PolBezW runs statements that return nothing. The
 * option buttons read, enable and disable the server's 'show advanced options' and 'xp_cmdshell'
 * settings and show the result in grid. With xp_cmdshell enabled, the folder button lists the
 * server's shares in grid1, and the run button starts BackupDataBase with the file path typed or
 * picked into tbxPlik.
 */
namespace Infra.GenerSQL
{
    using Infra.Narzedzia;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class FrmBackup : Form
    {
        /// <summary>
        /// Set once by the constructor; every handler reaches the database only through it.
        /// </summary>
        private AnalizaBazySql analBazy;
        private Button btnOdczytaj;
        private Button btnPlik;
        private Button btnPobierzOpcje;
        private Button btnWykonaj;
        private Button btnWlaczOpcje;
        private Button btnWylaczOpcje;
        private CheckBox cbxSerwerToLocal;
        private IContainer components = null;
        private DataGridView grid;
        private DataGridView grid1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private TextBox tbxFolderSrwer;
        private TextBox tbxPlik;

        public FrmBackup(AnalizaBazySql pAnalBazy)
        {
            this.InitializeComponent();
            this.analBazy = pAnalBazy;
        }

        private void btnOdczytaj_Click(object sender, EventArgs e)
        {
            DataTable dataSource = new DataTable();
            try
            {
                // Runs 'net share' on the server through xp_cmdshell, so it only works once the
                // options are enabled; any failure, including a disabled xp_cmdshell, lands in the
                // message box below.
                dataSource = this.analBazy.baza.PolDajDT_DA("XP_CMDSHELL 'net share'");
                this.grid1.DataSource = dataSource;
                this.grid1.Columns[0].Width = 600;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Błąd wykonania", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void btnPlik_Click(object sender, EventArgs e)
        {
            // CheckFileExists is false so a backup file that does not exist yet can be named.
            OpenFileDialog dialog = new OpenFileDialog
            {
                InitialDirectory = "c:\\",
                Filter = "backup files (*.bak)|*.bak",
                FilterIndex = 1,
                RestoreDirectory = true,
                AddExtension = true,
                CheckFileExists = false
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.tbxPlik.Text = dialog.FileName;
            }
        }

        private void btnPobierzOpcje_Click(object sender, EventArgs e)
        {
            DataTable dataSource = new DataTable();
            try
            {
                dataSource = this.analBazy.baza.PolDajDT_DA("select name, value from sys.configurations where name = 'show advanced options' or name = 'xp_cmdshell'");
                this.grid.DataSource = dataSource;
                this.grid.Columns[0].Width = 150;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Błąd wykonania", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Sets 'show advanced options' first and applies it with Reconfigure, because xp_cmdshell
        /// is an advanced option and cannot be changed until those options are shown.
        /// </summary>
        private void btnWlaczOpcje_Click(object sender, EventArgs e)
        {
            try
            {
                this.analBazy.baza.PolBezW("EXEC sp_configure 'show advanced options', 1");
                this.analBazy.baza.PolBezW("Reconfigure");
                this.analBazy.baza.PolBezW("EXEC sp_configure 'xp_cmdshell', 1");
                this.analBazy.baza.PolBezW("Reconfigure");
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Błąd wykonania", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // Sits outside the try block, so the grid is refreshed even when enabling failed,
            // showing the values actually in force.
            this.btnPobierzOpcje_Click(null, null);
        }

        /// <summary>
        /// Has no try/catch: an exception from BackupDataBase leaves this handler before the
        /// "Wykonano" message, and tbxFolderSrwer is not read here.
        /// </summary>
        private void btnWykonaj_Click(object sender, EventArgs e)
        {
            if (!this.cbxSerwerToLocal.Checked)
            {
                // The checkbox only switches the fourth argument: true when unchecked, false when
                // checked.
                this.analBazy.BackupDataBase(this.analBazy.DajNazweBazy(), this.tbxPlik.Text, true, true);
            }
            else
            {
                this.analBazy.BackupDataBase(this.analBazy.DajNazweBazy(), this.tbxPlik.Text, true, false);
            }
            MessageBox.Show("Wykonano", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Runs in the reverse order of enabling: xp_cmdshell is turned off while advanced options
        /// are still shown, and only then are they hidden.
        /// </summary>
        private void btnWylaczOpcje_Click(object sender, EventArgs e)
        {
            try
            {
                this.analBazy.baza.PolBezW("EXEC sp_configure 'xp_cmdshell', 0");
                this.analBazy.baza.PolBezW("Reconfigure");
                this.analBazy.baza.PolBezW("EXEC sp_configure 'show advanced options', 0");
                this.analBazy.baza.PolBezW("Reconfigure");
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Błąd wykonania", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            this.btnPobierzOpcje_Click(null, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FrmBackup));
            this.panel1 = new Panel();
            this.btnWykonaj = new Button();
            this.btnPlik = new Button();
            this.tbxPlik = new TextBox();
            this.label3 = new Label();
            this.btnWylaczOpcje = new Button();
            this.btnOdczytaj = new Button();
            this.btnWlaczOpcje = new Button();
            this.btnPobierzOpcje = new Button();
            this.label2 = new Label();
            this.label1 = new Label();
            this.grid = new DataGridView();
            this.panel2 = new Panel();
            this.panel3 = new Panel();
            this.grid1 = new DataGridView();
            this.cbxSerwerToLocal = new CheckBox();
            this.tbxFolderSrwer = new TextBox();
            this.label4 = new Label();
            this.panel1.SuspendLayout();
            ((ISupportInitialize) this.grid).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((ISupportInitialize) this.grid1).BeginInit();
            base.SuspendLayout();
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.tbxFolderSrwer);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.cbxSerwerToLocal);
            this.panel1.Controls.Add(this.btnWykonaj);
            this.panel1.Controls.Add(this.btnPlik);
            this.panel1.Controls.Add(this.tbxPlik);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.btnWylaczOpcje);
            this.panel1.Controls.Add(this.btnOdczytaj);
            this.panel1.Controls.Add(this.btnWlaczOpcje);
            this.panel1.Controls.Add(this.btnPobierzOpcje);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x403, 0xdd);
            this.panel1.TabIndex = 0;
            this.btnWykonaj.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0xee);
            this.btnWykonaj.Location = new Point(0x38a, 0xb0);
            this.btnWykonaj.Name = "btnWykonaj";
            this.btnWykonaj.Size = new Size(0x6c, 40);
            this.btnWykonaj.TabIndex = 9;
            this.btnWykonaj.Text = "Wykonaj";
            this.btnWykonaj.UseVisualStyleBackColor = true;
            this.btnWykonaj.Click += new EventHandler(this.btnWykonaj_Click);
            this.btnPlik.Location = new Point(0x24d, 0x89);
            this.btnPlik.Name = "btnPlik";
            this.btnPlik.Size = new Size(0xa1, 0x17);
            this.btnPlik.TabIndex = 8;
            this.btnPlik.Text = "... (Na dysku lokalnym!)";
            this.btnPlik.UseVisualStyleBackColor = true;
            this.btnPlik.Click += new EventHandler(this.btnPlik_Click);
            this.tbxPlik.Location = new Point(0xb2, 0x8b);
            this.tbxPlik.Name = "tbxPlik";
            this.tbxPlik.Size = new Size(0x191, 20);
            this.tbxPlik.TabIndex = 7;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(9, 0x8e);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0xa3, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Plik backup-u (rozszerzenie .bak)";
            this.btnWylaczOpcje.Location = new Point(0x24d, 0x63);
            this.btnWylaczOpcje.Name = "btnWylaczOpcje";
            this.btnWylaczOpcje.Size = new Size(0xa1, 0x17);
            this.btnWylaczOpcje.TabIndex = 5;
            this.btnWylaczOpcje.Text = "Wyłącz opcje";
            this.btnWylaczOpcje.UseVisualStyleBackColor = true;
            this.btnWylaczOpcje.Click += new EventHandler(this.btnWylaczOpcje_Click);
            this.btnOdczytaj.Location = new Point(0x24d, 70);
            this.btnOdczytaj.Name = "btnOdczytaj";
            this.btnOdczytaj.Size = new Size(0xa1, 0x17);
            this.btnOdczytaj.TabIndex = 4;
            this.btnOdczytaj.Text = "Odczytaj adresy folderów";
            this.btnOdczytaj.UseVisualStyleBackColor = true;
            this.btnOdczytaj.Click += new EventHandler(this.btnOdczytaj_Click);
            this.btnWlaczOpcje.Location = new Point(0x24d, 0x29);
            this.btnWlaczOpcje.Name = "btnWlaczOpcje";
            this.btnWlaczOpcje.Size = new Size(0xa1, 0x17);
            this.btnWlaczOpcje.TabIndex = 3;
            this.btnWlaczOpcje.Text = "Włącz opcje";
            this.btnWlaczOpcje.UseVisualStyleBackColor = true;
            this.btnWlaczOpcje.Click += new EventHandler(this.btnWlaczOpcje_Click);
            this.btnPobierzOpcje.Location = new Point(0x24d, 11);
            this.btnPobierzOpcje.Name = "btnPobierzOpcje";
            this.btnPobierzOpcje.Size = new Size(0xa1, 0x17);
            this.btnPobierzOpcje.TabIndex = 2;
            this.btnPobierzOpcje.Text = "Odczytaj opcje";
            this.btnPobierzOpcje.UseVisualStyleBackColor = true;
            this.btnPobierzOpcje.Click += new EventHandler(this.btnPobierzOpcje_Click);
            this.label2.Location = new Point(11, 0x1f);
            this.label2.Name = "label2";
            this.label2.Size = new Size(610, 0x61);
            this.label2.TabIndex = 1;
            this.label2.Text = manager.GetString("label2.Text");
            this.label1.AutoSize = true;
            this.label1.Location = new Point(11, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0xe7, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Dla bazy lokalnej wystarczy podać nazwę pliku.";
            this.grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Dock = DockStyle.Fill;
            this.grid.Location = new Point(0, 0);
            this.grid.Name = "grid";
            this.grid.Size = new Size(0x157, 0x89);
            this.grid.TabIndex = 2;
            this.panel2.Controls.Add(this.grid);
            this.panel2.Location = new Point(12, 0xe3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x157, 0x89);
            this.panel2.TabIndex = 3;
            this.panel3.Controls.Add(this.grid1);
            this.panel3.Location = new Point(0x16a, 0xe3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(660, 250);
            this.panel3.TabIndex = 4;
            this.grid1.AllowUserToAddRows = false;
            this.grid1.AllowUserToDeleteRows = false;
            this.grid1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid1.Dock = DockStyle.Fill;
            this.grid1.Location = new Point(0, 0);
            this.grid1.Name = "grid1";
            this.grid1.ReadOnly = true;
            this.grid1.Size = new Size(660, 250);
            this.grid1.TabIndex = 3;
            this.cbxSerwerToLocal.Location = new Point(0x2f0, 130);
            this.cbxSerwerToLocal.Name = "cbxSerwerToLocal";
            this.cbxSerwerToLocal.Size = new Size(0x106, 0x27);
            this.cbxSerwerToLocal.TabIndex = 10;
            this.cbxSerwerToLocal.Text = "Baza jest na serwerze. Wykonaj backup i przenieś do lokalizacji na dysku lokalnym";
            this.cbxSerwerToLocal.UseVisualStyleBackColor = true;
            this.tbxFolderSrwer.Enabled = false;
            this.tbxFolderSrwer.Location = new Point(0xb2, 0xa5);
            this.tbxFolderSrwer.Name = "tbxFolderSrwer";
            this.tbxFolderSrwer.Size = new Size(0x191, 20);
            this.tbxFolderSrwer.TabIndex = 12;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(9, 0xa8);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0xa8, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Folder na serwerze - udostępniony";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x403, 0x1e4);
            base.Controls.Add(this.panel3);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.panel1);
            base.Name = "FrmBackup";
            this.Text = "Backup";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize) this.grid).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((ISupportInitialize) this.grid1).EndInit();
            base.ResumeLayout(false);
        }
    }
}
