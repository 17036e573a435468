namespace GenerSQL
{
    partial class FrmPrzenumerujPracownikow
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPrzenumerujPracownikow));
            this.label1 = new System.Windows.Forms.Label();
            this.rbnPojedynczy = new System.Windows.Forms.RadioButton();
            this.rbnLista = new System.Windows.Forms.RadioButton();
            this.panelDane = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxNowy = new System.Windows.Forms.TextBox();
            this.tbxStary = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnWykonaj = new System.Windows.Forms.Button();
            this.lblTabela = new System.Windows.Forms.Label();
            this.panelDane.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(724, 143);
            this.label1.TabIndex = 0;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // rbnPojedynczy
            // 
            this.rbnPojedynczy.AutoSize = true;
            this.rbnPojedynczy.Location = new System.Drawing.Point(83, 179);
            this.rbnPojedynczy.Name = "rbnPojedynczy";
            this.rbnPojedynczy.Size = new System.Drawing.Size(236, 17);
            this.rbnPojedynczy.TabIndex = 1;
            this.rbnPojedynczy.TabStop = true;
            this.rbnPojedynczy.Text = "Przenumerowanie pojedynczego pracownika";
            this.rbnPojedynczy.UseVisualStyleBackColor = true;
            this.rbnPojedynczy.CheckedChanged += new System.EventHandler(this.rbnPojedynczy_CheckedChanged);
            // 
            // rbnLista
            // 
            this.rbnLista.AutoSize = true;
            this.rbnLista.Location = new System.Drawing.Point(83, 203);
            this.rbnLista.Name = "rbnLista";
            this.rbnLista.Size = new System.Drawing.Size(235, 17);
            this.rbnLista.TabIndex = 2;
            this.rbnLista.TabStop = true;
            this.rbnLista.Text = "Przenumerowanie wg listy w pliku tekstowym";
            this.rbnLista.UseVisualStyleBackColor = true;
            this.rbnLista.CheckedChanged += new System.EventHandler(this.rbnPojedynczy_CheckedChanged);
            // 
            // panelDane
            // 
            this.panelDane.Controls.Add(this.label3);
            this.panelDane.Controls.Add(this.label2);
            this.panelDane.Controls.Add(this.tbxNowy);
            this.panelDane.Controls.Add(this.tbxStary);
            this.panelDane.Location = new System.Drawing.Point(83, 250);
            this.panelDane.Name = "panelDane";
            this.panelDane.Size = new System.Drawing.Size(342, 79);
            this.panelDane.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(45, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(124, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Nowy numer pracownika";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(45, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(121, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Stary numer pracownika";
            // 
            // tbxNowy
            // 
            this.tbxNowy.Location = new System.Drawing.Point(182, 42);
            this.tbxNowy.Name = "tbxNowy";
            this.tbxNowy.Size = new System.Drawing.Size(120, 20);
            this.tbxNowy.TabIndex = 5;
            // 
            // tbxStary
            // 
            this.tbxStary.Location = new System.Drawing.Point(182, 16);
            this.tbxStary.Name = "tbxStary";
            this.tbxStary.Size = new System.Drawing.Size(120, 20);
            this.tbxStary.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnWykonaj);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 350);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(755, 63);
            this.panel1.TabIndex = 10;
            // 
            // btnWykonaj
            // 
            this.btnWykonaj.Location = new System.Drawing.Point(584, 22);
            this.btnWykonaj.Name = "btnWykonaj";
            this.btnWykonaj.Size = new System.Drawing.Size(129, 23);
            this.btnWykonaj.TabIndex = 12;
            this.btnWykonaj.Text = "Wykonaj";
            this.btnWykonaj.UseVisualStyleBackColor = true;
            this.btnWykonaj.Click += new System.EventHandler(this.btnWykonaj_Click);
            // 
            // lblTabela
            // 
            this.lblTabela.AutoSize = true;
            this.lblTabela.Location = new System.Drawing.Point(482, 315);
            this.lblTabela.Name = "lblTabela";
            this.lblTabela.Size = new System.Drawing.Size(50, 13);
            this.lblTabela.TabIndex = 11;
            this.lblTabela.Text = "lblTabela";
            // 
            // FrmPrzenumerujPracownikow
            // 
            this.AcceptButton = this.btnWykonaj;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(755, 413);
            this.Controls.Add(this.lblTabela);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelDane);
            this.Controls.Add(this.rbnLista);
            this.Controls.Add(this.rbnPojedynczy);
            this.Controls.Add(this.label1);
            this.Name = "FrmPrzenumerujPracownikow";
            this.Text = "Przenumerowanie pracowników";
            this.Shown += new System.EventHandler(this.FrmPrzenumerujPracownikow_Shown);
            this.panelDane.ResumeLayout(false);
            this.panelDane.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbnPojedynczy;
        private System.Windows.Forms.RadioButton rbnLista;
        private System.Windows.Forms.Panel panelDane;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbxNowy;
        private System.Windows.Forms.TextBox tbxStary;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnWykonaj;
        private System.Windows.Forms.Label lblTabela;
    }
}
