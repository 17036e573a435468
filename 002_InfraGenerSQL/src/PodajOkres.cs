/*
 * Asks the user for a whole-number period. OK keeps the dialog open until the text parses as an
 * int, then stores it in the public okres field and closes. A caller can read okres after the
 * dialog returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infra.GenerSQL
{
	/// <summary>
	/// Summary description for PodajOkres.
	/// </summary>
	public class PodajOkres : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtOkres;
		private System.Windows.Forms.Button btnOK;
		/// <summary>
		/// Stays 0 if the form is closed without a valid OK.
		/// </summary>
		public int okres = 0;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PodajOkres()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			int parsed;
			// Empty, non-numeric or out-of-range text leaves okres unchanged and returns focus to
			// the box.
			if (!int.TryParse(txtOkres.Text, out parsed))
			{
				txtOkres.Focus();
				return;
			}
			okres = parsed;
			Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.label1 = new System.Windows.Forms.Label();
			this.txtOkres = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(143, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Wprowadzić dane do okresu";
			// 
			// txtOkres
			// 
			this.txtOkres.Location = new System.Drawing.Point(162, 10);
			this.txtOkres.Name = "txtOkres";
			this.txtOkres.Size = new System.Drawing.Size(64, 20);
			this.txtOkres.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(229, 56);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// PodajOkres
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(337, 96);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtOkres);
			this.Controls.Add(this.label1);
			this.Name = "PodajOkres";
			this.Text = "PodajOkres";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
