/*
 * A dialog for adding or editing one legal form: its symbol, name, order number and legal-person
 * flag. The caller first calls UstawDodawanie or UstawModyfikacje, which set the mode, and then
 * calls ShowDialog with a parent window. OK validates the required fields, builds an XFormyPrawne
 * stamped with the user's login and the current time, and hands it to the controller's add or
 * modify method. If that throws, a failure message is shown and the dialog stays open. ShowDialog
 * returns the built object, or null after Cancel.
 */
using System;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using System.Drawing;
using System.Windows.Forms;

namespace Infra.XInfra
{
	/// <summary>
	/// Formularz dodawania i modyfikacji formy prawnej.
	/// </summary>
	internal class FrmXFormyPrawneDM : Form
	{
		private Label label1;
		private GroupBox groupBox1;
		private Panel panel1;
		private Button btnOk;
		private Button btnAnuluj;
		private Label label2;
		private Label label3;
		private NumbersTextBox txtNrKol;
		private RequiredTextBox txtNazwa;
		private System.ComponentModel.IContainer components;
		private RequiredTextBox txtSyFormyPraw;
		private InfraFormExtender infraFormExtender1;

		private Uprawnienia upr=null;
		private CntrlXFormyPrawne cntrl = null;
		bool modyfikacja = false;
		XFormyPrawne xFormyPrawne = null;
        private CheckBox chkOsobaPrawna;
        private Label label4;
		
		public FrmXFormyPrawneDM(Uprawnienia upr, CntrlXFormyPrawne cntrl)
		{
			InitializeComponent();
			this.upr=upr;
			this.cntrl=cntrl;
			this.infraFormExtender1.ExtendForm();
		}
	
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkOsobaPrawna = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.infraFormExtender1 = new Infra.Formy.InfraFormExtender(this.components);
			this.txtNazwa = new Infra.Formy.RequiredTextBox();
			this.txtSyFormyPraw = new Infra.Formy.RequiredTextBox();
			this.txtNrKol = new Infra.Formy.NumbersTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnAnuluj = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 24);
			this.label1.TabIndex = 1;
			this.label1.Text = "Symbol formy prawnej";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkOsobaPrawna);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.infraFormExtender1);
			this.groupBox1.Controls.Add(this.txtNazwa);
			this.groupBox1.Controls.Add(this.txtSyFormyPraw);
			this.groupBox1.Controls.Add(this.txtNrKol);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(388, 144);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Dane formy prawnej";
			// 
			// chkOsobaPrawna
			// 
			this.chkOsobaPrawna.AutoSize = true;
			this.chkOsobaPrawna.Location = new System.Drawing.Point(144, 46);
			this.chkOsobaPrawna.Name = "chkOsobaPrawna";
			this.chkOsobaPrawna.Size = new System.Drawing.Size(15, 14);
			this.chkOsobaPrawna.TabIndex = 2;
			this.chkOsobaPrawna.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 46);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(136, 24);
			this.label4.TabIndex = 6;
			this.label4.Text = "Osoba prawna";
			// 
			// infraFormExtender1
			// 
			this.infraFormExtender1.Location = new System.Drawing.Point(0, 118);
			this.infraFormExtender1.Name = "infraFormExtender1";
			this.infraFormExtender1.Size = new System.Drawing.Size(446, 16);
			this.infraFormExtender1.SupressKeyEvents = false;
			this.infraFormExtender1.TabIndex = 5;
			this.infraFormExtender1.TabStop = false;
			this.infraFormExtender1.Visible = false;
			// 
			// txtNazwa
			// 
			this.txtNazwa._NazwaPola = "Nazwa";
			this.txtNazwa.Location = new System.Drawing.Point(144, 67);
			this.txtNazwa.MaxLength = 50;
			this.txtNazwa.Name = "txtNazwa";
			this.txtNazwa.Size = new System.Drawing.Size(216, 20);
			this.txtNazwa.TabIndex = 3;
			// 
			// txtSyFormyPraw
			// 
			this.txtSyFormyPraw._NazwaPola = "Symbol formy prawnej";
			this.txtSyFormyPraw.Location = new System.Drawing.Point(144, 20);
			this.txtSyFormyPraw.MaxLength = 10;
			this.txtSyFormyPraw.Name = "txtSyFormyPraw";
			this.txtSyFormyPraw.Size = new System.Drawing.Size(216, 20);
			this.txtSyFormyPraw.TabIndex = 1;
			// 
			// txtNrKol
			// 
			this.txtNrKol._NazwaPola = "Numer kolejny";
			this.txtNrKol.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtNrKol.FieldReference = "";
			this.txtNrKol.Location = new System.Drawing.Point(144, 89);
			this.txtNrKol.Name = "txtNrKol";
			this.txtNrKol.Required = true;
			this.txtNrKol.Size = new System.Drawing.Size(216, 20);
			this.txtNrKol.TabIndex = 4;
			this.txtNrKol.Text = "1";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 71);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(136, 24);
			this.label3.TabIndex = 4;
			this.label3.Text = "Nazwa";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 93);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Numer kolejny";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnAnuluj);
			this.panel1.Controls.Add(this.btnOk);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 144);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(388, 28);
			this.panel1.TabIndex = 5;
			// 
			// btnAnuluj
			// 
			this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnAnuluj.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAnuluj.Location = new System.Drawing.Point(312, 4);
			this.btnAnuluj.Name = "btnAnuluj";
			this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
			this.btnAnuluj.TabIndex = 5;
			this.btnAnuluj.Text = "&Anuluj";
			this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point(228, 4);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "&Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// FrmXFormyPrawneDM
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnAnuluj;
			this.ClientSize = new System.Drawing.Size(388, 172);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MinimumSize = new System.Drawing.Size(390, 174);
			this.Name = "FrmXFormyPrawneDM";
			this.ShowInTaskbar = false;
			this.Text = "Formy prawne ";
			// After Text: Mono, keeping the window's size when Text brings the caption back, takes its height from the client.
			this.ControlBox = false;
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	
		private void FrmXFormyPrawneDM_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			
		}

		private void btnAnuluj_Click(object sender, System.EventArgs e)
		{
			// Cancel, and Escape through CancelButton, clear the result, so ShowDialog returns
			// null even after an earlier OK attempt failed.
			xFormyPrawne = null;
			this.Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!InfraFormExtender.Validate(this))
					return;

				// A non-numeric order number makes int.Parse throw, so it ends in the failure
				// message below rather than in a save.
				xFormyPrawne = new XFormyPrawne(this.txtSyFormyPraw.Text, int.Parse(this.txtNrKol.Text), this.txtNazwa.Text, this.chkOsobaPrawna.Checked, this.upr.Login, DateTime.Now);

				if (this.modyfikacja)
					this.cntrl.ModyfikujXFormyPrawne(xFormyPrawne);
				else
					this.cntrl.DodajXFormyPrawne(xFormyPrawne);

			}
			catch 
			{ 
				if (this.modyfikacja)
					OknaDialogowe.ModyfikacjaNiePowiodlaSie(this);
				else
					OknaDialogowe.DodawanieNiePowiodloSie(this);
				return;
			}
				// The dialog closes only on a successful save; validation failures and exceptions
				// return earlier and leave it open.
				this.Close();
		}
		
		internal void UstawDodawanie()
		{
			this.Text = this.Text + "- dodawanie";
			this.modyfikacja = false;
            // Replaces the designer's default of "1" with the number the controller supplies.
            this.txtNrKol.Text = this.cntrl.DajMaxNrKol().ToString();
		}

		internal void UstawModyfikacje(XFormyPrawne xFormyPrawne)
		{
			this.txtSyFormyPraw.Text = xFormyPrawne.syFormyPraw;
			this.txtNrKol.Text = xFormyPrawne.nrKol.ToString();
			this.txtNazwa.Text = xFormyPrawne.nazwa;
            this.chkOsobaPrawna.Checked = xFormyPrawne.osobaPrawna;
			this.Text = this.Text + "- modyfikacja";
			// The symbol is the WHERE key of the update, so it cannot change while modifying.
			this.txtSyFormyPraw.ReadOnly = true;
			this.txtNazwa.Select();
			modyfikacja = true;
		}

		/// <summary>
		/// Wyświetla okno modalnie
		/// </summary>
		/// <param name="oknoRodzica">Okno rodzica tworzonego okna</param>
		/// <returns>Obiekt XFormyPrawne</returns>
		public XFormyPrawne ShowDialog(IWin32Window oknoRodzica)
		{
			// The DialogResult is ignored; the field set by the buttons decides what the caller
			// gets.
			base.ShowDialog(oknoRodzica);
			return xFormyPrawne;
		}

	}
}
