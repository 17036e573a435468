namespace Infra.GenerSQL
{
	partial class ImportGrupowyTXT
	{
		private System.ComponentModel.IContainer components = null;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportGrupowyTXT));
			this.panel1 = new System.Windows.Forms.Panel();
			this.wykonaj = new System.Windows.Forms.Button();
			this.przerwij = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.folderPlikow = new System.Windows.Forms.TextBox();
			this.dajFolder = new System.Windows.Forms.Button();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.labelPlik = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.wykonaj);
			this.panel1.Controls.Add(this.przerwij);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 290);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(707, 58);
			this.panel1.TabIndex = 0;
			// 
			// wykonaj
			// 
			this.wykonaj.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.wykonaj.Location = new System.Drawing.Point(537, 21);
			this.wykonaj.Name = "wykonaj";
			this.wykonaj.Size = new System.Drawing.Size(75, 23);
			this.wykonaj.TabIndex = 0;
			this.wykonaj.Text = "&Wykonaj";
			this.wykonaj.UseVisualStyleBackColor = true;
			this.wykonaj.Click += new System.EventHandler(this.wczytaj_Click);
			// 
			// przerwij
			// 
			this.przerwij.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.przerwij.Location = new System.Drawing.Point(618, 21);
			this.przerwij.Name = "przerwij";
			this.przerwij.Size = new System.Drawing.Size(75, 23);
			this.przerwij.TabIndex = 3;
			this.przerwij.Text = "&Przerwij";
			this.przerwij.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(682, 169);
			this.label1.TabIndex = 1;
			this.label1.Text = resources.GetString("label1.Text");
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 209);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(151, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Folder z importowanymi plikami";
			// 
			// folderPlikow
			// 
			this.folderPlikow.Location = new System.Drawing.Point(213, 202);
			this.folderPlikow.Name = "folderPlikow";
			this.folderPlikow.Size = new System.Drawing.Size(448, 20);
			this.folderPlikow.TabIndex = 3;
			// 
			// dajFolder
			// 
			this.dajFolder.Location = new System.Drawing.Point(667, 199);
			this.dajFolder.Name = "dajFolder";
			this.dajFolder.Size = new System.Drawing.Size(28, 23);
			this.dajFolder.TabIndex = 4;
			this.dajFolder.Text = "...";
			this.dajFolder.UseVisualStyleBackColor = true;
			this.dajFolder.Click += new System.EventHandler(this.dajFolder_Click);
			// 
			// folderBrowserDialog
			// 
			this.folderBrowserDialog.ShowNewFolderButton = false;
			// 
			// labelPlik
			// 
			this.labelPlik.AutoSize = true;
			this.labelPlik.Location = new System.Drawing.Point(19, 243);
			this.labelPlik.Name = "labelPlik";
			this.labelPlik.Size = new System.Drawing.Size(84, 13);
			this.labelPlik.TabIndex = 5;
			this.labelPlik.Text = "Plik: _________";
			this.labelPlik.Visible = false;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(213, 232);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(448, 23);
			this.progressBar.TabIndex = 6;
			this.progressBar.Visible = false;
			// 
			// ImportGrupowyTXT
			// 
			this.AcceptButton = this.wykonaj;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.przerwij;
			this.ClientSize = new System.Drawing.Size(707, 348);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.labelPlik);
			this.Controls.Add(this.dajFolder);
			this.Controls.Add(this.folderPlikow);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "ImportGrupowyTXT";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Import grupowy";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button przerwij;
		private System.Windows.Forms.Button wykonaj;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox folderPlikow;
		private System.Windows.Forms.Button dajFolder;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.Label labelPlik;
		private System.Windows.Forms.ProgressBar progressBar;
	}
}
