namespace Infra.XInfra.TabKonwObKonto
{
    partial class FrmTabKonwObKontoUstalPowiazanie
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            C1.Win.C1List.Style style1 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style2 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style3 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style4 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style5 = new C1.Win.C1List.Style();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmTabKonwObKontoUstalPowiazanie));
            C1.Win.C1List.Style style6 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style7 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style8 = new C1.Win.C1List.Style();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblSySlow = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtKonto = new Infra.Formy.InfraTextBox();
            this.txtKontoInfo = new System.Windows.Forms.TextBox();
            this.cmbOkres = new Infra.Formy.InfraC1Combo();
            this.bds = new System.Windows.Forms.BindingSource(this.components);
            this.ds = new DSUstalPowiazanie();
            this.label1 = new System.Windows.Forms.Label();
            this.pskKonto = new Infra.XInfra.KontrolkaKonto.KontrolkaKonto();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pskAnalityka = new Infra.Formy.ProstySlownikKontrolka();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.infraFormExtender1 = new Infra.Formy.InfraFormExtender(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtKonto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbOkres)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblSySlow);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(704, 39);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Konwersja symboli";
            // 
            // lblSySlow
            // 
            this.lblSySlow.AutoSize = true;
            this.lblSySlow.Location = new System.Drawing.Point(6, 16);
            this.lblSySlow.Name = "lblSySlow";
            this.lblSySlow.Size = new System.Drawing.Size(84, 13);
            this.lblSySlow.TabIndex = 0;
            this.lblSySlow.Text = "SySlow: NzSlow";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtKonto);
            this.groupBox2.Controls.Add(this.txtKontoInfo);
            this.groupBox2.Controls.Add(this.cmbOkres);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.pskKonto);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.pskAnalityka);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 39);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(704, 110);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Konwersja na";
            // 
            // txtKonto
            // 
            this.txtKonto._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtKonto._NazwaPola = "Konto";
            this.txtKonto._PoleWymagane = false;
            this.txtKonto._PowiekszajPierwszaLitere = false;
            this.txtKonto.EditMask = null;
            this.txtKonto.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtKonto.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtKonto.ErrorInfo.ShowErrorMessage = false;
            this.txtKonto.Location = new System.Drawing.Point(100, 68);
            this.txtKonto.Name = "txtKonto";
            this.txtKonto.NullText = null;
            this.txtKonto.Size = new System.Drawing.Size(314, 20);
            this.txtKonto.TabIndex = 8;
            this.txtKonto.Tag = null;
            this.txtKonto.Value = "";
            this.txtKonto.Visible = false;
            this.txtKonto.TextChanged += new System.EventHandler(this.txtKonto_TextChanged);
            // 
            // txtKontoInfo
            // 
            this.txtKontoInfo.Location = new System.Drawing.Point(439, 68);
            this.txtKontoInfo.Name = "txtKontoInfo";
            this.txtKontoInfo.ReadOnly = true;
            this.txtKontoInfo.Size = new System.Drawing.Size(259, 20);
            this.txtKontoInfo.TabIndex = 7;
            this.txtKontoInfo.TabStop = false;
            this.txtKontoInfo.Visible = false;
            // 
            // cmbOkres
            // 
            this.cmbOkres._NazwaPola = "Okres docelowy";
            this.cmbOkres._PierwszaWartosc = -1;
            this.cmbOkres._Wymagane = true;
            this.cmbOkres.AddItemSeparator = ';';
            this.cmbOkres.Caption = "";
            this.cmbOkres.CaptionHeight = 17;
            this.cmbOkres.CaptionStyle = style1;
            this.cmbOkres.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cmbOkres.ColumnCaptionHeight = 17;
            this.cmbOkres.ColumnFooterHeight = 17;
            this.cmbOkres.ComboStyle = C1.Win.C1List.ComboStyleEnum.DropdownList;
            this.cmbOkres.ContentHeight = 15;
            this.cmbOkres.DataSource = this.bds;
            this.cmbOkres.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.cmbOkres.DisplayMember = "OkresO";
            this.cmbOkres.EditorBackColor = System.Drawing.SystemColors.Window;
            this.cmbOkres.EditorFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmbOkres.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbOkres.EditorHeight = 15;
            this.cmbOkres.EvenRowStyle = style2;
            this.cmbOkres.ExtendRightColumn = true;
            this.cmbOkres.FooterStyle = style3;
            this.cmbOkres.HeadingStyle = style4;
            this.cmbOkres.HighLightRowStyle = style5;
            this.cmbOkres.Images.Add(((System.Drawing.Image)(resources.GetObject("cmbOkres.Images"))));
            this.cmbOkres.ItemHeight = 15;
            this.cmbOkres.KolumnaOpisu = null;
            this.cmbOkres.KontrolkaOpisu = null;
            this.cmbOkres.Location = new System.Drawing.Point(100, 16);
            this.cmbOkres.MatchEntryTimeout = ((long)(2000));
            this.cmbOkres.MaxDropDownItems = ((short)(5));
            this.cmbOkres.MaxLength = 32767;
            this.cmbOkres.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.cmbOkres.Name = "cmbOkres";
            this.cmbOkres.NullText = null;
            this.cmbOkres.OddRowStyle = style6;
            this.cmbOkres.ReadOnly = true;
            this.cmbOkres.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbOkres.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbOkres.RowDivider.Color = System.Drawing.Color.DarkGray;
            this.cmbOkres.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.cmbOkres.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.cmbOkres.SelectedStyle = style7;
            this.cmbOkres.Size = new System.Drawing.Size(289, 21);
            this.cmbOkres.Style = style8;
            this.cmbOkres.TabIndex = 1;
            this.cmbOkres.ValueMember = "OkresO";
            this.cmbOkres.SelectedValueChanged += new System.EventHandler(this.cmbOkres_SelectedValueChanged);
            this.cmbOkres.PropBag = resources.GetString("cmbOkres.PropBag");
            // 
            // bds
            // 
            this.bds.DataMember = "XOkresy";
            this.bds.DataSource = this.ds;
            // 
            // ds
            // 
            this.ds.DataSetName = "DSUstalPowiazanie";
            this.ds.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Okres docelowy";
            // 
            // pskKonto
            // 
            this.pskKonto.AnalitykaKoncowa = "";
            this.pskKonto.AnalitykaKoncowaSymbol = null;
            this.pskKonto.EditorBackColor = System.Drawing.SystemColors.Window;
            this.pskKonto.Konto = "";
            this.pskKonto.KontrolkaAnalitykaKoncowa = null;
            this.pskKonto.KontrolkaSyntetyka = null;
            this.pskKonto.Ksiegowalny = true;
            this.pskKonto.Location = new System.Drawing.Point(100, 68);
            this.pskKonto.MinimumSize = new System.Drawing.Size(476, 20);
            this.pskKonto.Name = "pskKonto";
            this.pskKonto.NazwaPola = "Konto";
            this.pskKonto.Size = new System.Drawing.Size(598, 20);
            this.pskKonto.Status = ">=0";
            this.pskKonto.Syntetyka = "";
            this.pskKonto.SyntetykaSymbol = null;
            this.pskKonto.TabIndex = 5;
            this.pskKonto.TablicaKonwersji = "";
            this.pskKonto.Uprawnienia = null;
            this.pskKonto.Wymagane = true;
            this.pskKonto.WyswietlajNazwe = true;
            this.pskKonto.ZdarzenieTextChanged = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Analityka";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 72);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Konto";
            // 
            // pskAnalityka
            // 
            this.pskAnalityka._MaskaInfra = false;
            this.pskAnalityka._NazwaPola = "Analityka";
            this.pskAnalityka.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.pskAnalityka.CzlonPo = "";
            this.pskAnalityka.CzlonPrzed = "";
            this.pskAnalityka.EditMask = null;
            this.pskAnalityka.EditorBackColor = System.Drawing.SystemColors.Window;
            this.pskAnalityka.KlasaDziedzinowa = null;
            this.pskAnalityka.Location = new System.Drawing.Point(100, 42);
            this.pskAnalityka.MaxLength = 32767;
            this.pskAnalityka.Name = "pskAnalityka";
            this.pskAnalityka.NullText = null;
            this.pskAnalityka.PlikDLL = null;
            this.pskAnalityka.Size = new System.Drawing.Size(598, 20);
            this.pskAnalityka.StosunekDlugosci = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.pskAnalityka.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskAnalityka.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskAnalityka.TabIndex = 3;
            this.pskAnalityka.Wartosc = null;
            this.pskAnalityka.OnSzukajClick += new Infra.Formy.Szukaj(this.pskAnalityka_OnSzukajClick);
            // 
            // btnOK
            // 
            this.btnOK.Image = global::Infra.XInfra.Properties.Resources.button_OK;
            this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOK.Location = new System.Drawing.Point(542, 155);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Image = global::Infra.XInfra.Properties.Resources.button_Anuluj;
            this.btnAnuluj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAnuluj.Location = new System.Drawing.Point(623, 155);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 4;
            this.btnAnuluj.Text = "&Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
            // 
            // infraFormExtender1
            // 
            this.infraFormExtender1.Location = new System.Drawing.Point(24, 162);
            this.infraFormExtender1.Name = "infraFormExtender1";
            this.infraFormExtender1.Size = new System.Drawing.Size(446, 16);
            this.infraFormExtender1.SupressKeyEvents = false;
            this.infraFormExtender1.TabIndex = 2;
            this.infraFormExtender1.TabStop = false;
            // 
            // FrmTabKonwObKontoUstalPowiazanie
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnuluj;
            this.ClientSize = new System.Drawing.Size(704, 184);
            this.Controls.Add(this.infraFormExtender1);
            this.Controls.Add(this.btnAnuluj);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmTabKonwObKontoUstalPowiazanie";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Ustalenie konwersji";
            // After Text: Mono, keeping the window's size when Text brings the caption back, takes its height from the client.
            this.ControlBox = false;
            this.Load += new System.EventHandler(this.FrmTabKonwObKontoUstalPowiazanie_Load);
            this.Shown += new System.EventHandler(this.FrmTabKonwObKontoUstalPowiazanie_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtKonto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbOkres)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAnuluj;
        private System.Windows.Forms.Label lblSySlow;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private Infra.Formy.ProstySlownikKontrolka pskAnalityka;
        private Infra.XInfra.KontrolkaKonto.KontrolkaKonto pskKonto;
        private Infra.Formy.InfraFormExtender infraFormExtender1;
        private Infra.Formy.InfraC1Combo cmbOkres;
        private System.Windows.Forms.Label label1;
        private DSUstalPowiazanie ds;
        private System.Windows.Forms.BindingSource bds;
        private Infra.Formy.InfraTextBox txtKonto;
        private System.Windows.Forms.TextBox txtKontoInfo;
    }
}
