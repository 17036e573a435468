namespace Infra.GenerSQL
{
    partial class FrmAmorPobierzExcel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAmorPobierzExcel));
            this.label1 = new System.Windows.Forms.Label();
            this.tbxPlikNazwa = new System.Windows.Forms.TextBox();
            this.btnSzukaj = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.label2 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.tbxMies = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbxRok = new System.Windows.Forms.TextBox();
            this.lblLicznik = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(61, 203);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(187, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Podaj plik excel z danymi do pobrania:";
            // 
            // tbxPlikNazwa
            // 
            this.tbxPlikNazwa.Location = new System.Drawing.Point(254, 200);
            this.tbxPlikNazwa.Name = "tbxPlikNazwa";
            this.tbxPlikNazwa.Size = new System.Drawing.Size(435, 20);
            this.tbxPlikNazwa.TabIndex = 1;
            // 
            // btnSzukaj
            // 
            this.btnSzukaj.Location = new System.Drawing.Point(695, 199);
            this.btnSzukaj.Name = "btnSzukaj";
            this.btnSzukaj.Size = new System.Drawing.Size(27, 23);
            this.btnSzukaj.TabIndex = 2;
            this.btnSzukaj.Text = "...";
            this.btnSzukaj.UseVisualStyleBackColor = true;
            this.btnSzukaj.Click += new System.EventHandler(this.btnSzukaj_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new System.Drawing.Point(12, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(756, 162);
            this.label2.TabIndex = 3;
            this.label2.Text = resources.GetString("label2.Text");
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(710, 298);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "Wykonaj";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tbxMies
            // 
            this.tbxMies.Location = new System.Drawing.Point(254, 237);
            this.tbxMies.Name = "tbxMies";
            this.tbxMies.Size = new System.Drawing.Size(42, 20);
            this.tbxMies.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(61, 240);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(170, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Miesiąc i rok wczytywania danych:";
            // 
            // tbxRok
            // 
            this.tbxRok.Location = new System.Drawing.Point(317, 237);
            this.tbxRok.Name = "tbxRok";
            this.tbxRok.Size = new System.Drawing.Size(42, 20);
            this.tbxRok.TabIndex = 7;
            // 
            // lblLicznik
            // 
            this.lblLicznik.AutoSize = true;
            this.lblLicznik.Location = new System.Drawing.Point(427, 298);
            this.lblLicznik.Name = "lblLicznik";
            this.lblLicznik.Size = new System.Drawing.Size(40, 13);
            this.lblLicznik.TabIndex = 8;
            this.lblLicznik.Text = "Licznik";
            // 
            // FrmAmorPobierzExcel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(797, 333);
            this.Controls.Add(this.lblLicznik);
            this.Controls.Add(this.tbxRok);
            this.Controls.Add(this.tbxMies);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnSzukaj);
            this.Controls.Add(this.tbxPlikNazwa);
            this.Controls.Add(this.label1);
            this.Name = "FrmAmorPobierzExcel";
            this.Text = "Pobranie danych z arkusza Excel";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbxPlikNazwa;
        private System.Windows.Forms.Button btnSzukaj;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox tbxMies;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbxRok;
        private System.Windows.Forms.Label lblLicznik;
    }
}
