/*
 * Collects up to three name/value pairs typed by the user. When OK is pressed, each row whose name
 * box is filled is appended to the public ParamNames list, upper-cased, and its value to
 * ParamValues. The two lists therefore stay aligned by index for the caller to read after the form
 * closes. Closing the window any other way leaves both lists empty.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infra.GenerSQL
{
	/// <summary>
	/// Summary description for OpcjeExportu.
	/// </summary>
	public class OpcjeExportu : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbxP1;
		private System.Windows.Forms.TextBox tbxW1;
		private System.Windows.Forms.TextBox tbxW2;
		private System.Windows.Forms.TextBox tbxP2;
		private System.Windows.Forms.TextBox tbxW3;
		private System.Windows.Forms.TextBox tbxP3;
		private System.Windows.Forms.Button btnOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public System.Collections.ArrayList ParamNames = new System.Collections.ArrayList();
		public System.Collections.ArrayList ParamValues = new System.Collections.ArrayList();

		public OpcjeExportu()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Keeps both lists empty at the start, so they hold only what this dialog adds.
			ParamNames.Clear();
			ParamValues.Clear();

		}

		/// <summary>
		/// A row counts only when its name box has text, and its value may be empty. Skipped rows
		/// leave no gaps: with P1 empty and P2 "abc", index 0 holds "ABC" and W2's text.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (tbxP1.Text.Length > 0)
			{
				ParamNames.Add(tbxP1.Text.ToUpper());
				ParamValues.Add(tbxW1.Text);
			}

			if (tbxP2.Text.Length > 0)
			{
				ParamNames.Add(tbxP2.Text.ToUpper());
				ParamValues.Add(tbxW2.Text);
			}

			if (tbxP3.Text.Length > 0)
			{
				ParamNames.Add(tbxP3.Text.ToUpper());
				ParamValues.Add(tbxW3.Text);
			}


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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpcjeExportu));
            this.label1 = new System.Windows.Forms.Label();
            this.tbxP1 = new System.Windows.Forms.TextBox();
            this.tbxW1 = new System.Windows.Forms.TextBox();
            this.tbxW2 = new System.Windows.Forms.TextBox();
            this.tbxP2 = new System.Windows.Forms.TextBox();
            this.tbxW3 = new System.Windows.Forms.TextBox();
            this.tbxP3 = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(30, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(408, 104);
            this.label1.TabIndex = 0;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // tbxP1
            // 
            this.tbxP1.Location = new System.Drawing.Point(33, 130);
            this.tbxP1.Name = "tbxP1";
            this.tbxP1.Size = new System.Drawing.Size(100, 20);
            this.tbxP1.TabIndex = 1;
            // 
            // tbxW1
            // 
            this.tbxW1.Location = new System.Drawing.Point(139, 130);
            this.tbxW1.Name = "tbxW1";
            this.tbxW1.Size = new System.Drawing.Size(362, 20);
            this.tbxW1.TabIndex = 2;
            // 
            // tbxW2
            // 
            this.tbxW2.Location = new System.Drawing.Point(139, 156);
            this.tbxW2.Name = "tbxW2";
            this.tbxW2.Size = new System.Drawing.Size(362, 20);
            this.tbxW2.TabIndex = 4;
            // 
            // tbxP2
            // 
            this.tbxP2.Location = new System.Drawing.Point(33, 156);
            this.tbxP2.Name = "tbxP2";
            this.tbxP2.Size = new System.Drawing.Size(100, 20);
            this.tbxP2.TabIndex = 3;
            // 
            // tbxW3
            // 
            this.tbxW3.Location = new System.Drawing.Point(139, 182);
            this.tbxW3.Name = "tbxW3";
            this.tbxW3.Size = new System.Drawing.Size(362, 20);
            this.tbxW3.TabIndex = 6;
            // 
            // tbxP3
            // 
            this.tbxP3.Location = new System.Drawing.Point(33, 182);
            this.tbxP3.Name = "tbxP3";
            this.tbxP3.Size = new System.Drawing.Size(100, 20);
            this.tbxP3.TabIndex = 5;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(307, 223);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(112, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "O.K.";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // OpcjeExportu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(513, 261);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tbxW3);
            this.Controls.Add(this.tbxP3);
            this.Controls.Add(this.tbxW2);
            this.Controls.Add(this.tbxP2);
            this.Controls.Add(this.tbxW1);
            this.Controls.Add(this.tbxP1);
            this.Controls.Add(this.label1);
            this.Name = "OpcjeExportu";
            this.Text = "OpcjeExportu";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
