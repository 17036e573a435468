// Missing form of GenerSQL (its caller is GenerSQLMain.dajHasloPracownik_Click): the password an
// employee (record number, e-mail) has for the client's web site, asked of the site's service
// through DaneInfraWWW.KPDajHaslo (001), as ZalozKontrahenta does for contractors.
using System;
using System.Windows.Forms;
using DaneInstallWS;

namespace Infra.GenerSQL
{
	/// <summary>
	/// Hasło pracownika do strony klienta.
	/// </summary>
	public class DajHasloPracownika : Form
	{
		private Label labelNrEwid;
		private TextBox nrEwid;
		private Label labelEMail;
		private TextBox eMail;
		private Button wykonaj;
		private Label hasloLabel;

		public DajHasloPracownika()
		{
			InitializeComponent();
		}

		private void wykonaj_Click(object sender, EventArgs e)
		{
			// Cleared first, so an unparsable number, or a call to KPDajHaslo that throws, does
			// not leave a password from an earlier query on screen.
			hasloLabel.Text = "";
			int nr;
			// Spaces around the number are dropped before parsing, so text such as "12a" or an
			// empty box stops here. The e-mail is not checked and may be empty.
			if (!int.TryParse(nrEwid.Text.Trim(), out nr))
			{
				MessageBox.Show("Podaj numer ewidencyjny", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			hasloLabel.Text = DaneInfraWWW.KPDajHaslo(nr, eMail.Text.Trim());
		}

		private void InitializeComponent()
		{
			this.labelNrEwid = new System.Windows.Forms.Label();
			this.nrEwid = new System.Windows.Forms.TextBox();
			this.labelEMail = new System.Windows.Forms.Label();
			this.eMail = new System.Windows.Forms.TextBox();
			this.wykonaj = new System.Windows.Forms.Button();
			this.hasloLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// labelNrEwid
			//
			this.labelNrEwid.AutoSize = true;
			this.labelNrEwid.Location = new System.Drawing.Point(12, 15);
			this.labelNrEwid.Name = "labelNrEwid";
			this.labelNrEwid.Text = "Nr ewidencyjny";
			//
			// nrEwid
			//
			this.nrEwid.Location = new System.Drawing.Point(110, 12);
			this.nrEwid.Name = "nrEwid";
			this.nrEwid.Size = new System.Drawing.Size(100, 20);
			//
			// labelEMail
			//
			this.labelEMail.AutoSize = true;
			this.labelEMail.Location = new System.Drawing.Point(12, 41);
			this.labelEMail.Name = "labelEMail";
			this.labelEMail.Text = "E-mail";
			//
			// eMail
			//
			this.eMail.Location = new System.Drawing.Point(110, 38);
			this.eMail.Name = "eMail";
			this.eMail.Size = new System.Drawing.Size(200, 20);
			//
			// wykonaj
			//
			this.wykonaj.Location = new System.Drawing.Point(110, 66);
			this.wykonaj.Name = "wykonaj";
			this.wykonaj.Size = new System.Drawing.Size(100, 25);
			this.wykonaj.Text = "Daj hasło";
			this.wykonaj.Click += new System.EventHandler(this.wykonaj_Click);
			//
			// hasloLabel
			//
			this.hasloLabel.AutoSize = true;
			this.hasloLabel.Location = new System.Drawing.Point(12, 102);
			this.hasloLabel.Name = "hasloLabel";
			//
			// DajHasloPracownika
			//
			this.AcceptButton = this.wykonaj;
			this.ClientSize = new System.Drawing.Size(324, 130);
			this.Controls.Add(this.labelNrEwid);
			this.Controls.Add(this.nrEwid);
			this.Controls.Add(this.labelEMail);
			this.Controls.Add(this.eMail);
			this.Controls.Add(this.wykonaj);
			this.Controls.Add(this.hasloLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "DajHasloPracownika";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Hasło pracownika";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
