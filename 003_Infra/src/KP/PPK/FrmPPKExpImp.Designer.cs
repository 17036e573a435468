namespace Infra.KP.PPK
{
    partial class FrmPPKExpImp
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzany zasób powinien zostać zlikwidowany; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy systemu Windows

        /// <summary>
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.infraFormExtender = new Infra.Formy.InfraFormExtender(this.components);
            this.rbnRejestracja = new System.Windows.Forms.RadioButton();
            this.lblWiatrak = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxFolder = new System.Windows.Forms.TextBox();
            this.btnFolderHelp = new System.Windows.Forms.Button();
            this.folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.rbnSkladki = new System.Windows.Forms.RadioButton();
            this.lblSkladki = new System.Windows.Forms.Label();
            this.tbnMiesSkladki = new Infra.Formy.InfraNumericEdit();
            this.tbnRokSkladki = new Infra.Formy.InfraNumericEdit();
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbnMiesSkladki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbnRokSkladki)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Controls.Add(this.btnAnuluj);
            this.pnlButtons.Controls.Add(this.infraFormExtender);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 186);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(470, 48);
            this.pnlButtons.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Image = global::Infra.KP.Properties.Resources.button_OK;
            this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOK.Location = new System.Drawing.Point(300, 12);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "&O.K.";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Image = global::Infra.KP.Properties.Resources.button_Anuluj;
            this.btnAnuluj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAnuluj.Location = new System.Drawing.Point(381, 11);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 3;
            this.btnAnuluj.Text = "&Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
            // 
            // infraFormExtender
            // 
            this.infraFormExtender.Location = new System.Drawing.Point(12, 12);
            this.infraFormExtender.Name = "infraFormExtender";
            this.infraFormExtender.Size = new System.Drawing.Size(446, 16);
            this.infraFormExtender.SupressKeyEvents = false;
            this.infraFormExtender.TabIndex = 2;
            this.infraFormExtender.TabStop = false;
            // 
            // rbnRejestracja
            // 
            this.rbnRejestracja.AutoSize = true;
            this.rbnRejestracja.Location = new System.Drawing.Point(14, 13);
            this.rbnRejestracja.Name = "rbnRejestracja";
            this.rbnRejestracja.Size = new System.Drawing.Size(164, 17);
            this.rbnRejestracja.TabIndex = 3;
            this.rbnRejestracja.TabStop = true;
            this.rbnRejestracja.Text = "Rejestracja uczestników PPK";
            this.rbnRejestracja.UseVisualStyleBackColor = true;
            // 
            // lblWiatrak
            // 
            this.lblWiatrak.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWiatrak.AutoSize = true;
            this.lblWiatrak.Location = new System.Drawing.Point(259, 169);
            this.lblWiatrak.Name = "lblWiatrak";
            this.lblWiatrak.Size = new System.Drawing.Size(54, 13);
            this.lblWiatrak.TabIndex = 4;
            this.lblWiatrak.Text = "lblWiatrak";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 119);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(164, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Folder w którym zapisać plik XML";
            // 
            // tbxFolder
            // 
            this.tbxFolder.Location = new System.Drawing.Point(36, 139);
            this.tbxFolder.Name = "tbxFolder";
            this.tbxFolder.Size = new System.Drawing.Size(394, 20);
            this.tbxFolder.TabIndex = 6;
            // 
            // btnFolderHelp
            // 
            this.btnFolderHelp.Location = new System.Drawing.Point(436, 137);
            this.btnFolderHelp.Name = "btnFolderHelp";
            this.btnFolderHelp.Size = new System.Drawing.Size(25, 23);
            this.btnFolderHelp.TabIndex = 7;
            this.btnFolderHelp.Text = "...";
            this.btnFolderHelp.UseVisualStyleBackColor = true;
            this.btnFolderHelp.Click += new System.EventHandler(this.btnFolderHelp_Click);
            // 
            // folderDialog
            // 
            this.folderDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // rbnSkladki
            // 
            this.rbnSkladki.AutoSize = true;
            this.rbnSkladki.Location = new System.Drawing.Point(14, 36);
            this.rbnSkladki.Name = "rbnSkladki";
            this.rbnSkladki.Size = new System.Drawing.Size(171, 17);
            this.rbnSkladki.TabIndex = 8;
            this.rbnSkladki.TabStop = true;
            this.rbnSkladki.Text = "Składki i korekty składek PPK";
            this.rbnSkladki.UseVisualStyleBackColor = true;
            this.rbnSkladki.CheckedChanged += new System.EventHandler(this.rbnSkladki_CheckedChanged);
            // 
            // lblSkladki
            // 
            this.lblSkladki.AutoSize = true;
            this.lblSkladki.Location = new System.Drawing.Point(224, 36);
            this.lblSkladki.Name = "lblSkladki";
            this.lblSkladki.Size = new System.Drawing.Size(84, 13);
            this.lblSkladki.TabIndex = 9;
            this.lblSkladki.Text = "Za miesiąc / rok";
            this.lblSkladki.Visible = false;
            // 
            // tbnMiesSkladki
            // 
            this.tbnMiesSkladki._CyfrPoPrzecinku = 0;
            this.tbnMiesSkladki._CyfrPrzedPrzecinkiem = 2;
            this.tbnMiesSkladki._Wymagane = false;
            this.tbnMiesSkladki.DataType = typeof(int);
            this.tbnMiesSkladki.DisplayFormat.CustomFormat = "n0";
            this.tbnMiesSkladki.DisplayFormat.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.tbnMiesSkladki.DisplayFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)(((C1.Win.C1Input.FormatInfoInheritFlags.TrimStart 
            | C1.Win.C1Input.FormatInfoInheritFlags.DateFormat) 
            | C1.Win.C1Input.FormatInfoInheritFlags.EoFormat)));
            this.tbnMiesSkladki.EditFormat.CustomFormat = "n0";
            this.tbnMiesSkladki.EditFormat.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.tbnMiesSkladki.EditFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)(((C1.Win.C1Input.FormatInfoInheritFlags.TrimStart 
            | C1.Win.C1Input.FormatInfoInheritFlags.DateFormat) 
            | C1.Win.C1Input.FormatInfoInheritFlags.EoFormat)));
            this.tbnMiesSkladki.EditFormat.NullText = "0";
            this.tbnMiesSkladki.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.tbnMiesSkladki.Location = new System.Drawing.Point(315, 33);
            this.tbnMiesSkladki.MaksymalnaWartosc = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.tbnMiesSkladki.MaxLength = 2;
            this.tbnMiesSkladki.MinimalnaWartosc = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tbnMiesSkladki.Name = "tbnMiesSkladki";
            this.tbnMiesSkladki.NumericInputKeys = C1.Win.C1Input.NumericInputKeyFlags.None;
            this.tbnMiesSkladki.OgraniczWartoscDoMinimalnejIMaksymalnej = true;
            this.tbnMiesSkladki.Size = new System.Drawing.Size(32, 20);
            this.tbnMiesSkladki.TabIndex = 10;
            this.tbnMiesSkladki.Tag = null;
            this.tbnMiesSkladki.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbnMiesSkladki.Value = 1;
            this.tbnMiesSkladki.Visible = false;
            this.tbnMiesSkladki.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            this.tbnMiesSkladki.Enter += new System.EventHandler(this.tbnMiesSkladki_Enter);
            this.tbnMiesSkladki.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbnMiesSkladki_MouseUp);
            // 
            // tbnRokSkladki
            // 
            this.tbnRokSkladki._CyfrPoPrzecinku = 0;
            this.tbnRokSkladki._CyfrPrzedPrzecinkiem = 2;
            this.tbnRokSkladki._Wymagane = false;
            this.tbnRokSkladki.CustomFormat = "0000";
            this.tbnRokSkladki.DataType = typeof(int);
            this.tbnRokSkladki.DisplayFormat.CustomFormat = "0000";
            this.tbnRokSkladki.DisplayFormat.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.tbnRokSkladki.DisplayFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)(((C1.Win.C1Input.FormatInfoInheritFlags.TrimStart 
            | C1.Win.C1Input.FormatInfoInheritFlags.DateFormat) 
            | C1.Win.C1Input.FormatInfoInheritFlags.EoFormat)));
            this.tbnRokSkladki.EditFormat.CustomFormat = "0000";
            this.tbnRokSkladki.EditFormat.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.tbnRokSkladki.EditFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)(((C1.Win.C1Input.FormatInfoInheritFlags.TrimStart 
            | C1.Win.C1Input.FormatInfoInheritFlags.DateFormat) 
            | C1.Win.C1Input.FormatInfoInheritFlags.EoFormat)));
            this.tbnRokSkladki.EditFormat.NullText = "0";
            this.tbnRokSkladki.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.tbnRokSkladki.Location = new System.Drawing.Point(353, 33);
            this.tbnRokSkladki.MaksymalnaWartosc = new decimal(new int[] {
            2050,
            0,
            0,
            0});
            this.tbnRokSkladki.MaxLength = 4;
            this.tbnRokSkladki.MinimalnaWartosc = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tbnRokSkladki.Name = "tbnRokSkladki";
            this.tbnRokSkladki.NumericInputKeys = C1.Win.C1Input.NumericInputKeyFlags.None;
            this.tbnRokSkladki.OgraniczWartoscDoMinimalnejIMaksymalnej = true;
            this.tbnRokSkladki.Size = new System.Drawing.Size(45, 20);
            this.tbnRokSkladki.TabIndex = 11;
            this.tbnRokSkladki.Tag = null;
            this.tbnRokSkladki.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbnRokSkladki.Value = 1;
            this.tbnRokSkladki.Visible = false;
            this.tbnRokSkladki.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            this.tbnRokSkladki.Enter += new System.EventHandler(this.tbnRokSkladki_Enter);
            this.tbnRokSkladki.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbnRokSkladki_MouseUp);
            // 
            // FrmPPKExpImp
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnuluj;
            this.ClientSize = new System.Drawing.Size(470, 234);
            this.Controls.Add(this.tbnRokSkladki);
            this.Controls.Add(this.tbnMiesSkladki);
            this.Controls.Add(this.lblSkladki);
            this.Controls.Add(this.rbnSkladki);
            this.Controls.Add(this.btnFolderHelp);
            this.Controls.Add(this.tbxFolder);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblWiatrak);
            this.Controls.Add(this.rbnRejestracja);
            this.Controls.Add(this.pnlButtons);
            this.Name = "FrmPPKExpImp";
            this.ShowIcon = false;
            this.Text = "PPK Export/Import dokumentów";
            this.Shown += new System.EventHandler(this.FrmPPKExpImp_Shown);
            this.pnlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbnMiesSkladki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbnRokSkladki)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Panel pnlButtons;
        private Formy.InfraFormExtender infraFormExtender;
        private System.Windows.Forms.Button btnAnuluj;
        private System.Windows.Forms.RadioButton rbnRejestracja;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblWiatrak;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbxFolder;
        private System.Windows.Forms.Button btnFolderHelp;
        private System.Windows.Forms.FolderBrowserDialog folderDialog;
        private System.Windows.Forms.RadioButton rbnSkladki;
        private System.Windows.Forms.Label lblSkladki;
        private Formy.InfraNumericEdit tbnMiesSkladki;
        private Formy.InfraNumericEdit tbnRokSkladki;
    }
}
