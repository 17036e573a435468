namespace Infra.XInfra
{
    partial class FrmXWzoryMaileDM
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
            this.txtTemat = new Infra.Formy.InfraTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtKomentarz = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnHTML = new System.Windows.Forms.Button();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.ifeExtender = new Infra.Formy.InfraFormExtender(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.txtTemat)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtTemat
            // 
            this.txtTemat._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtTemat._NazwaPola = "Temat";
            this.txtTemat._PoleWymagane = true;
            this.txtTemat._PowiekszajPierwszaLitere = true;
            this.txtTemat.EditMask = null;
            this.txtTemat.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtTemat.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtTemat.ErrorInfo.ShowErrorMessage = false;
            this.txtTemat.Location = new System.Drawing.Point(68, 51);
            this.txtTemat.MaxLength = 128;
            this.txtTemat.Name = "txtTemat";
            this.txtTemat.NullText = null;
            this.txtTemat.Size = new System.Drawing.Size(852, 20);
            this.txtTemat.TabIndex = 108;
            this.txtTemat.Tag = null;
            this.txtTemat.Value = "";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(17, 54);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(37, 13);
            this.label7.TabIndex = 111;
            this.label7.Text = "Temat";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(17, 74);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(34, 13);
            this.label6.TabIndex = 110;
            this.label6.Text = "Treść";
            // 
            // txtKomentarz
            // 
            this.txtKomentarz.Location = new System.Drawing.Point(68, 78);
            this.txtKomentarz.MaxLength = 2000;
            this.txtKomentarz.Multiline = true;
            this.txtKomentarz.Name = "txtKomentarz";
            this.txtKomentarz.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtKomentarz.Size = new System.Drawing.Size(852, 183);
            this.txtKomentarz.TabIndex = 109;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.btnHTML);
            this.panel1.Controls.Add(this.btnAnuluj);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.ifeExtender);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 300);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(991, 51);
            this.panel1.TabIndex = 112;
            // 
            // btnHTML
            // 
            this.btnHTML.Location = new System.Drawing.Point(66, 14);
            this.btnHTML.Name = "btnHTML";
            this.btnHTML.Size = new System.Drawing.Size(108, 23);
            this.btnHTML.TabIndex = 26;
            this.btnHTML.Text = "Edycja HTML";
            this.btnHTML.UseVisualStyleBackColor = true;
            this.btnHTML.Visible = false;
            this.btnHTML.Click += new System.EventHandler(this.btnHTML_Click);
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Location = new System.Drawing.Point(902, 14);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 4;
            this.btnAnuluj.Text = "&Powrót";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(821, 14);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ifeExtender
            // 
            this.ifeExtender.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ifeExtender.Location = new System.Drawing.Point(10, 19);
            this.ifeExtender.Name = "ifeExtender";
            this.ifeExtender.Size = new System.Drawing.Size(446, 18);
            this.ifeExtender.SupressKeyEvents = false;
            this.ifeExtender.TabIndex = 24;
            this.ifeExtender.TabStop = false;
            // 
            // FrmXWzoryMaileDM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(991, 351);
            this.Controls.Add(this.txtTemat);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtKomentarz);
            this.Controls.Add(this.panel1);
            this.Name = "FrmXWzoryMaileDM";
            this.Text = "Wzorce eMail-i";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmXWzoryMaileDM_FormClosing);
            this.Shown += new System.EventHandler(this.FrmXWzoryMaileDM_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.txtTemat)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Infra.Formy.InfraTextBox txtTemat;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtKomentarz;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnAnuluj;
        private System.Windows.Forms.Button btnOk;
        private Infra.Formy.InfraFormExtender ifeExtender;
        private System.Windows.Forms.Button btnHTML;

    }
}
