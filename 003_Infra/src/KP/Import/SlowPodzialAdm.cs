/*
 * Form for importing administrative-division dictionaries from text files in a folder chosen by
 * the user. Each checkbox enables one import, for voivodeships, counties or municipalities. The OK
 * button runs the checked imports in that fixed order. A file path is made by joining the folder
 * text with a fixed file name.
 */
using System;
using System.Windows.Forms;

using Infra;
using Infra.Narzedzia;
using Infra.Formy;
using Infra.Standardy;
using C1.Win.C1TrueDBGrid;
using C1.Win.C1List;
using C1.Win.C1Input;
using C1.C1Excel;

namespace Infra.KP.Import
{
	public class SlowPodzialAdm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox checkImportWojew;
		private System.Windows.Forms.CheckBox checkImportPowiaty;
		private System.Windows.Forms.CheckBox checkImportGminy;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textSciezka;
		private System.Windows.Forms.Button btnWyborKatalogu;
		private System.Windows.Forms.FolderBrowserDialog folderWyborKatalogu;
		private Infra.Formy.SlButton btnAnuluj;
		private Infra.Formy.SlButton btnOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SlowPodzialAdm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer's components are disposed only on an explicit dispose, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SlowPodzialAdm));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.textSciezka = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.checkImportGminy = new System.Windows.Forms.CheckBox();
			this.checkImportPowiaty = new System.Windows.Forms.CheckBox();
			this.checkImportWojew = new System.Windows.Forms.CheckBox();
			this.btnWyborKatalogu = new System.Windows.Forms.Button();
			this.folderWyborKatalogu = new System.Windows.Forms.FolderBrowserDialog();
			this.btnAnuluj = new Infra.Formy.SlButton();
			this.btnOK = new Infra.Formy.SlButton();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.textSciezka);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.checkImportGminy);
			this.groupBox1.Controls.Add(this.checkImportPowiaty);
			this.groupBox1.Controls.Add(this.checkImportWojew);
			this.groupBox1.Controls.Add(this.btnWyborKatalogu);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(360, 168);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// textSciezka
			// 
			this.textSciezka.Location = new System.Drawing.Point(16, 128);
			this.textSciezka.Name = "textSciezka";
			this.textSciezka.Size = new System.Drawing.Size(304, 20);
			this.textSciezka.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 104);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(320, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Ścieżka dostępu do importowanych plików";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// checkImportGminy
			// 
			this.checkImportGminy.Location = new System.Drawing.Point(16, 72);
			this.checkImportGminy.Name = "checkImportGminy";
			this.checkImportGminy.Size = new System.Drawing.Size(320, 24);
			this.checkImportGminy.TabIndex = 2;
			this.checkImportGminy.Text = "import danych do słownika gmin z pliku gminy.txt";
			this.checkImportGminy.CheckedChanged += new System.EventHandler(this.checkImportData_CheckedChanged);
			// 
			// checkImportPowiaty
			// 
			this.checkImportPowiaty.Location = new System.Drawing.Point(16, 48);
			this.checkImportPowiaty.Name = "checkImportPowiaty";
			this.checkImportPowiaty.Size = new System.Drawing.Size(320, 24);
			this.checkImportPowiaty.TabIndex = 1;
			this.checkImportPowiaty.Text = "import danych do słownika powiatów z pliku powiaty.txt";
			this.checkImportPowiaty.CheckedChanged += new System.EventHandler(this.checkImportData_CheckedChanged);
			// 
			// checkImportWojew
			// 
			this.checkImportWojew.Location = new System.Drawing.Point(16, 24);
			this.checkImportWojew.Name = "checkImportWojew";
			this.checkImportWojew.Size = new System.Drawing.Size(320, 24);
			this.checkImportWojew.TabIndex = 0;
			this.checkImportWojew.Text = "import danych do słownika województw z pliku wojew.txt";
			this.checkImportWojew.CheckedChanged += new System.EventHandler(this.checkImportData_CheckedChanged);
			// 
			// btnWyborKatalogu
			// 
			this.btnWyborKatalogu.Image = ((System.Drawing.Image)(resources.GetObject("btnWyborKatalogu.Image")));
			this.btnWyborKatalogu.Location = new System.Drawing.Point(320, 128);
			this.btnWyborKatalogu.Name = "btnWyborKatalogu";
			this.btnWyborKatalogu.Size = new System.Drawing.Size(24, 20);
			this.btnWyborKatalogu.TabIndex = 30;
			this.btnWyborKatalogu.Click += new System.EventHandler(this.btnWyborKatalogu_Click);
			// 
			// btnAnuluj
			// 
			this.btnAnuluj.BackColor = System.Drawing.SystemColors.Control;
			this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnAnuluj.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.btnAnuluj.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnAnuluj.Image = global::Infra.KP.Properties.Resources.button_Anuluj;
			this.btnAnuluj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnAnuluj.Location = new System.Drawing.Point(272, 176);
			this.btnAnuluj.Name = "btnAnuluj";
			this.btnAnuluj.RodzajKlawisza = Infra.Formy.Rodzaj.PrzyciskSzczegolny;
			this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
			this.btnAnuluj.TabIndex = 1;
			this.btnAnuluj.Text = "&Anuluj";
			this.btnAnuluj.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.SystemColors.Control;
			this.btnOK.Enabled = false;
			this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.btnOK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnOK.Image = global::Infra.KP.Properties.Resources.button_OK;
			this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnOK.Location = new System.Drawing.Point(184, 176);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// SlowPodzialAdm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnAnuluj;
			this.ClientSize = new System.Drawing.Size(360, 221);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnAnuluj);
			this.Controls.Add(this.groupBox1);
			this.Name = "SlowPodzialAdm";
			this.Text = "Import danych słowników podziału administracyjnego";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void btnWyborKatalogu_Click(object sender, System.EventArgs e)
		{
			// The dialog opens at the typed folder, and its SelectedPath is copied back
			// afterwards.
			folderWyborKatalogu.SelectedPath = textSciezka.Text;
			folderWyborKatalogu.ShowDialog(this);
			textSciezka.Text = folderWyborKatalogu.SelectedPath;

			// The trailing backslash lets file names be appended directly, e.g. "C:\dane" becomes
			// "C:\dane\" and then "C:\dane\wojew.txt".
			if (!textSciezka.Text.EndsWith("\\")) textSciezka.Text += "\\";
		}

		private void btnOK_Click(object sender, System.EventArgs eargs)
		{
			try
			{
				// An unchecked box passes straight on, while a checked one runs its import, and a
				// false result ends the chain with no message. Only when every step passes does
				// the form report success and close. An exception from any import is shown, and
				// the form stays open.
				if (!checkImportWojew.Checked || ImportWojewodztwa())
                    if (!checkImportPowiaty.Checked || ImportPowiaty())
                        if (!checkImportGminy.Checked || ImportGminy())
                        {
                            MessageBox.Show("Wczytywanie danych zakończyło się prawidłowo.");
                            Close();
						}
			}
			catch(Exception ex)
			{
				MessageBox.Show("Wystąpił błąd podczas importu danych: \n" + ex.Message);
			}
		}

		private bool ImportWojewodztwa()
		{
			string bufor = "";
			string sciezka = textSciezka.Text + "wojew.txt";
			bool logHasItems = false;

			return logHasItems;
		}

        private bool ImportPowiaty()
        {
            string bufor = "";

            bool logHasItems = true;
            return logHasItems;
        }

        private bool ImportGminy()
        {
            string bufor = "";

            bool logHasItems = true;
            return logHasItems;
        }

        private void checkImportData_CheckedChanged(object sender, System.EventArgs e)
		{
		}
	}
}
