namespace Infra.KP.Kadry.KPEKP_ABSENC
{
partial class FrmWyborOsobAbs
{
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.btnOK = new System.Windows.Forms.Button();
		this.panel1 = new System.Windows.Forms.Panel();
		this.cklOsoby = new System.Windows.Forms.CheckedListBox();
		this.btnZaznacz = new System.Windows.Forms.Button();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// btnOK
		// 
		this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.btnOK.Image = global::Infra.KP.Properties.Resources.button_OK;
		this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.btnOK.Location = new System.Drawing.Point(315, 3);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new System.Drawing.Size(75, 23);
		this.btnOK.TabIndex = 1;
		this.btnOK.Text = "OK";
		this.btnOK.UseVisualStyleBackColor = true;
		this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
		// 
		// panel1
		// 
		this.panel1.Controls.Add(this.btnOK);
		this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.panel1.Location = new System.Drawing.Point(0, 233);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(393, 31);
		this.panel1.TabIndex = 3;
		// 
		// cklOsoby
		// 
		this.cklOsoby.CheckOnClick = true;
		this.cklOsoby.Dock = System.Windows.Forms.DockStyle.Fill;
		this.cklOsoby.FormattingEnabled = true;
		this.cklOsoby.Location = new System.Drawing.Point(0, 0);
		this.cklOsoby.Name = "cklOsoby";
		this.cklOsoby.Size = new System.Drawing.Size(393, 210);
		this.cklOsoby.TabIndex = 4;
		// 
		// btnZaznacz
		// 
		this.btnZaznacz.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.btnZaznacz.Location = new System.Drawing.Point(0, 210);
		this.btnZaznacz.Name = "btnZaznacz";
		this.btnZaznacz.Size = new System.Drawing.Size(393, 23);
		this.btnZaznacz.TabIndex = 5;
		this.btnZaznacz.Text = "&Zaznacz/Odznacz wszystkie";
		this.btnZaznacz.UseVisualStyleBackColor = true;
		this.btnZaznacz.Click += new System.EventHandler(this.btnZaznacz_Click);
		// 
		// FrmWyborOsobAbs
		// 
		this.AcceptButton = this.btnOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(393, 264);
		this.Controls.Add(this.cklOsoby);
		this.Controls.Add(this.btnZaznacz);
		this.Controls.Add(this.panel1);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "FrmWyborOsobAbs";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Wybór osób";
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	#endregion
	private System.Windows.Forms.Button btnOK;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.CheckedListBox cklOsoby;
	private System.Windows.Forms.Button btnZaznacz;
}
}
