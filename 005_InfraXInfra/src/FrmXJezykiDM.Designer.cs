namespace Infra.XInfra
{
    partial class FrmXJezykiDM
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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtNazwa = new Infra.Formy.InfraTextBox();
            this.ifeExtender = new Infra.Formy.InfraFormExtender(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtSymbol = new Infra.Formy.InfraTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtNazwa)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSymbol)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Symbol";
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Location = new System.Drawing.Point(420, 82);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 9;
            this.btnAnuluj.Text = "&Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(339, 82);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Nazwa";
            // 
            // txtNazwa
            // 
            this.txtNazwa._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtNazwa._NazwaPola = "Nazwa";
            this.txtNazwa._PoleWymagane = true;
            this.txtNazwa._PowiekszajPierwszaLitere = true;
            this.txtNazwa.EditMask = null;
            this.txtNazwa.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtNazwa.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtNazwa.ErrorInfo.ShowErrorMessage = false;
            this.txtNazwa.Location = new System.Drawing.Point(101, 50);
            this.txtNazwa.MaxLength = 50;
            this.txtNazwa.Name = "txtNazwa";
            this.txtNazwa.NullText = null;
            this.txtNazwa.Size = new System.Drawing.Size(373, 20);
            this.txtNazwa.TabIndex = 1;
            this.txtNazwa.Tag = null;
            this.txtNazwa.Value = "";
            // 
            // ifeExtender
            // 
            this.ifeExtender.Location = new System.Drawing.Point(-18, 124);
            this.ifeExtender.Name = "ifeExtender";
            this.ifeExtender.Size = new System.Drawing.Size(446, 16);
            this.ifeExtender.SupressKeyEvents = false;
            this.ifeExtender.TabIndex = 7;
            this.ifeExtender.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtSymbol);
            this.groupBox1.Controls.Add(this.txtNazwa);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(497, 80);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Dane języka";
            // 
            // txtSymbol
            // 
            this.txtSymbol._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtSymbol._NazwaPola = "Symbol";
            this.txtSymbol._PoleWymagane = true;
            this.txtSymbol._PowiekszajPierwszaLitere = false;
            this.txtSymbol.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtSymbol.EditMask = "LL";
            this.txtSymbol.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtSymbol.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtSymbol.ErrorInfo.ShowErrorMessage = false;
            this.txtSymbol.Location = new System.Drawing.Point(101, 24);
            this.txtSymbol.MaxLength = 2;
            this.txtSymbol.Name = "txtSymbol";
            this.txtSymbol.NullText = "__";
            this.txtSymbol.Size = new System.Drawing.Size(100, 20);
            this.txtSymbol.TabIndex = 0;
            this.txtSymbol.Tag = null;
            this.txtSymbol.Text = "__";
            this.txtSymbol.Value = "__";
            // 
            // FrmXJezykiDM
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnuluj;
            this.ClientSize = new System.Drawing.Size(497, 108);
            this.Controls.Add(this.btnAnuluj);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.ifeExtender);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FrmXJezykiDM";
            this.ShowInTaskbar = false;
            this.Text = "Słownik języków - ";
            // After Text: Mono, keeping the window's size when Text brings the caption back, takes its height from the client.
            this.ControlBox = false;
            ((System.ComponentModel.ISupportInitialize)(this.txtNazwa)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSymbol)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnAnuluj;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label label3;
        private Infra.Formy.InfraTextBox txtNazwa;
        private Infra.Formy.InfraFormExtender ifeExtender;
        private System.Windows.Forms.GroupBox groupBox1;
        private Infra.Formy.InfraTextBox txtSymbol;
    }
}
