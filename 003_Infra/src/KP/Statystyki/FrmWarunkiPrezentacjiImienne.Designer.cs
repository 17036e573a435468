namespace Infra.KP.Statystyki {
    partial class FrmWarunkiPrezentacjiImienne {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            C1.Win.C1List.Style style1 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style2 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style3 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style4 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style5 = new C1.Win.C1List.Style();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWarunkiPrezentacjiImienne));
            C1.Win.C1List.Style style6 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style7 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style8 = new C1.Win.C1List.Style();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbNumerSegmentu = new System.Windows.Forms.ComboBox();
            this.bdsSegmenty = new System.Windows.Forms.BindingSource(this.components);
            this.dsWarunki = new Infra.KP.ListaPlac.Wydruki.DSWarunkiWydrukuListyPlac();
            this.cbCzyKorektaOChorobowe = new System.Windows.Forms.CheckBox();
            this.cbCzyDniRobocze = new System.Windows.Forms.CheckBox();
            this.cmbModelStrukturyOrg = new Infra.Formy.InfraC1Combo();
            this.bdsXSOUser = new System.Windows.Forms.BindingSource(this.components);
            this.dsXSOUserMod = new Infra.XInfra.DSXSOUserMod();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbJednostkaSumowania = new Infra.Formy.InfraCombo();
            this.bdsJednostkaSumowania = new System.Windows.Forms.BindingSource(this.components);
            this.dsKluczWartoscJednostkaSumowania = new Infra.KP.Statystyki.DataSety.DSKluczWartosc();
            this.cmdStatusZatrudnionych = new Infra.Formy.InfraCombo();
            this.bdsStatusZatrudnionych = new System.Windows.Forms.BindingSource(this.components);
            this.dSKluczWartoscStatusZatrudn = new Infra.KP.Statystyki.DataSety.DSKluczWartosc();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDzienMiesiac = new System.Windows.Forms.TextBox();
            this.lblStanNaDzienMiesiac = new System.Windows.Forms.Label();
            this.ifeExtend = new Infra.Formy.InfraFormExtender(this.components);
            this.btnExcel = new System.Windows.Forms.Button();
            this.btnWydruk = new System.Windows.Forms.Button();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.dsROBOsoby = new Infra.KP.Statystyki.DataSety.DSROBOsoby();
            this.bdsROBOsoby = new System.Windows.Forms.BindingSource(this.components);
            this.rptNaglowek = new C1.Win.C1Report.C1Report();
            this.rptDetale = new C1.Win.C1Report.C1Report();
            this.rptTabelaNazwy = new C1.Win.C1Report.C1Report();
            this.rptTabelaNumery = new C1.Win.C1Report.C1Report();
            this.dlgPlikWynikowyExcel = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bdsSegmenty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsWarunki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbModelStrukturyOrg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsXSOUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsXSOUserMod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsJednostkaSumowania)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsKluczWartoscJednostkaSumowania)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsStatusZatrudnionych)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dSKluczWartoscStatusZatrudn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsROBOsoby)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsROBOsoby)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNaglowek)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptDetale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaNazwy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaNumery)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cmbNumerSegmentu);
            this.groupBox1.Controls.Add(this.cbCzyKorektaOChorobowe);
            this.groupBox1.Controls.Add(this.cbCzyDniRobocze);
            this.groupBox1.Controls.Add(this.cmbModelStrukturyOrg);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.cmbJednostkaSumowania);
            this.groupBox1.Controls.Add(this.cmdStatusZatrudnionych);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(18, 38);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(511, 185);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Parametry prezentacji";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 159);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(191, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Wyszczególnij podział do segmentu nr:";
            // 
            // cmbNumerSegmentu
            // 
            this.cmbNumerSegmentu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbNumerSegmentu.DataSource = this.bdsSegmenty;
            this.cmbNumerSegmentu.DisplayMember = "ExprOpisSegmentu";
            this.cmbNumerSegmentu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNumerSegmentu.FormattingEnabled = true;
            this.cmbNumerSegmentu.Location = new System.Drawing.Point(213, 156);
            this.cmbNumerSegmentu.Margin = new System.Windows.Forms.Padding(3, 3, 25, 3);
            this.cmbNumerSegmentu.Name = "cmbNumerSegmentu";
            this.cmbNumerSegmentu.Size = new System.Drawing.Size(281, 21);
            this.cmbNumerSegmentu.TabIndex = 14;
            this.cmbNumerSegmentu.ValueMember = "NrSegm";
            // 
            // bdsSegmenty
            // 
            this.bdsSegmenty.DataMember = "XSOModel";
            this.bdsSegmenty.DataSource = this.dsWarunki;
            // 
            // dsWarunki
            // 
            this.dsWarunki.DataSetName = "DSWarunkiWydrukuListyPlac";
            this.dsWarunki.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // cbCzyKorektaOChorobowe
            // 
            this.cbCzyKorektaOChorobowe.AutoSize = true;
            this.cbCzyKorektaOChorobowe.Location = new System.Drawing.Point(213, 131);
            this.cbCzyKorektaOChorobowe.Name = "cbCzyKorektaOChorobowe";
            this.cbCzyKorektaOChorobowe.Size = new System.Drawing.Size(281, 17);
            this.cbCzyKorektaOChorobowe.TabIndex = 7;
            this.cbCzyKorektaOChorobowe.Text = "Korygować etat o absencje chor. ZUS (1/30 za dzień)";
            this.cbCzyKorektaOChorobowe.UseVisualStyleBackColor = true;
            // 
            // cbCzyDniRobocze
            // 
            this.cbCzyDniRobocze.AutoSize = true;
            this.cbCzyDniRobocze.Location = new System.Drawing.Point(213, 107);
            this.cbCzyDniRobocze.Name = "cbCzyDniRobocze";
            this.cbCzyDniRobocze.Size = new System.Drawing.Size(213, 17);
            this.cbCzyDniRobocze.TabIndex = 6;
            this.cbCzyDniRobocze.Text = "Wyliczać etat w proporcji dni roboczych";
            this.cbCzyDniRobocze.UseVisualStyleBackColor = true;
            // 
            // cmbModelStrukturyOrg
            // 
            this.cmbModelStrukturyOrg._NazwaPola = "Model struktury org.";
            this.cmbModelStrukturyOrg._PierwszaWartosc = -1;
            this.cmbModelStrukturyOrg._Wymagane = false;
            this.cmbModelStrukturyOrg.AddItemSeparator = ';';
            this.cmbModelStrukturyOrg.BtnSzukajVisible = true;
            this.cmbModelStrukturyOrg.Caption = "";
            this.cmbModelStrukturyOrg.CaptionHeight = 17;
            this.cmbModelStrukturyOrg.CaptionStyle = style1;
            this.cmbModelStrukturyOrg.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cmbModelStrukturyOrg.ColumnCaptionHeight = 17;
            this.cmbModelStrukturyOrg.ColumnFooterHeight = 17;
            this.cmbModelStrukturyOrg.ColumnWidth = 100;
            this.cmbModelStrukturyOrg.ComboStyle = C1.Win.C1List.ComboStyleEnum.DropdownList;
            this.cmbModelStrukturyOrg.ContentHeight = 15;
            this.cmbModelStrukturyOrg.DataSource = this.bdsXSOUser;
            this.cmbModelStrukturyOrg.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.cmbModelStrukturyOrg.DisplayMember = "NzDefSO";
            this.cmbModelStrukturyOrg.DropDownWidth = 400;
            this.cmbModelStrukturyOrg.EditorBackColor = System.Drawing.SystemColors.Window;
            this.cmbModelStrukturyOrg.EditorFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmbModelStrukturyOrg.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbModelStrukturyOrg.EditorHeight = 15;
            this.cmbModelStrukturyOrg.EvenRowStyle = style2;
            this.cmbModelStrukturyOrg.ExtendRightColumn = true;
            this.cmbModelStrukturyOrg.FooterStyle = style3;
            this.cmbModelStrukturyOrg.HeadingStyle = style4;
            this.cmbModelStrukturyOrg.HighLightRowStyle = style5;
            this.cmbModelStrukturyOrg.Images.Add(((System.Drawing.Image)(resources.GetObject("cmbModelStrukturyOrg.Images"))));
            this.cmbModelStrukturyOrg.ItemHeight = 15;
            this.cmbModelStrukturyOrg.KolumnaOpisu = null;
            this.cmbModelStrukturyOrg.KontrolkaOpisu = null;
            this.cmbModelStrukturyOrg.LimitToList = true;
            this.cmbModelStrukturyOrg.Location = new System.Drawing.Point(214, 79);
            this.cmbModelStrukturyOrg.MatchEntryTimeout = ((long)(2000));
            this.cmbModelStrukturyOrg.MaxDropDownItems = ((short)(5));
            this.cmbModelStrukturyOrg.MaxLength = 32767;
            this.cmbModelStrukturyOrg.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.cmbModelStrukturyOrg.Name = "cmbModelStrukturyOrg";
            this.cmbModelStrukturyOrg.NullText = null;
            this.cmbModelStrukturyOrg.OddRowStyle = style6;
            this.cmbModelStrukturyOrg.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbModelStrukturyOrg.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbModelStrukturyOrg.RowDivider.Color = System.Drawing.Color.DarkGray;
            this.cmbModelStrukturyOrg.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.cmbModelStrukturyOrg.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.cmbModelStrukturyOrg.SelectedStyle = style7;
            this.cmbModelStrukturyOrg.Size = new System.Drawing.Size(280, 21);
            this.cmbModelStrukturyOrg.Style = style8;
            this.cmbModelStrukturyOrg.TabIndex = 5;
            this.cmbModelStrukturyOrg.ValueMember = "NrDef";
            this.cmbModelStrukturyOrg.BtnSzukajClick += new System.EventHandler(this.cmbModelStrukturyOrg_BtnSzukajClick);
            this.cmbModelStrukturyOrg.TextChanged += new System.EventHandler(this.cmbModelStrukturyOrg_TextChanged);
            this.cmbModelStrukturyOrg.PropBag = resources.GetString("cmbModelStrukturyOrg.PropBag");
            // 
            // bdsXSOUser
            // 
            this.bdsXSOUser.DataMember = "XSOUser";
            this.bdsXSOUser.DataSource = this.dsXSOUserMod;
            // 
            // dsXSOUserMod
            // 
            this.dsXSOUserMod.DataSetName = "DSXSOUserMod";
            this.dsXSOUserMod.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 82);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Model struktury org:";
            // 
            // cmbJednostkaSumowania
            // 
            this.cmbJednostkaSumowania._NazwaPola = "";
            this.cmbJednostkaSumowania._PierwszaWartosc = -1;
            this.cmbJednostkaSumowania._Wymagane = true;
            this.cmbJednostkaSumowania.DataSource = this.bdsJednostkaSumowania;
            this.cmbJednostkaSumowania.DisplayMember = "Klucz";
            this.cmbJednostkaSumowania.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJednostkaSumowania.FormattingEnabled = true;
            this.cmbJednostkaSumowania.Location = new System.Drawing.Point(213, 52);
            this.cmbJednostkaSumowania.Name = "cmbJednostkaSumowania";
            this.cmbJednostkaSumowania.NullText = null;
            this.cmbJednostkaSumowania.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbJednostkaSumowania.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbJednostkaSumowania.Size = new System.Drawing.Size(281, 21);
            this.cmbJednostkaSumowania.TabIndex = 3;
            this.cmbJednostkaSumowania.ValueMember = "Wartosc";
            // 
            // bdsJednostkaSumowania
            // 
            this.bdsJednostkaSumowania.DataMember = "KluczWartosc";
            this.bdsJednostkaSumowania.DataSource = this.dsKluczWartoscJednostkaSumowania;
            // 
            // dsKluczWartoscJednostkaSumowania
            // 
            this.dsKluczWartoscJednostkaSumowania.DataSetName = "DSKluczWartosc";
            this.dsKluczWartoscJednostkaSumowania.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // cmdStatusZatrudnionych
            // 
            this.cmdStatusZatrudnionych._NazwaPola = "";
            this.cmdStatusZatrudnionych._PierwszaWartosc = -1;
            this.cmdStatusZatrudnionych._Wymagane = true;
            this.cmdStatusZatrudnionych.DataSource = this.bdsStatusZatrudnionych;
            this.cmdStatusZatrudnionych.DisplayMember = "Klucz";
            this.cmdStatusZatrudnionych.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmdStatusZatrudnionych.FormattingEnabled = true;
            this.cmdStatusZatrudnionych.Location = new System.Drawing.Point(214, 20);
            this.cmdStatusZatrudnionych.Name = "cmdStatusZatrudnionych";
            this.cmdStatusZatrudnionych.NullText = null;
            this.cmdStatusZatrudnionych.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmdStatusZatrudnionych.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.cmdStatusZatrudnionych.Size = new System.Drawing.Size(280, 21);
            this.cmdStatusZatrudnionych.TabIndex = 1;
            this.cmdStatusZatrudnionych.ValueMember = "Wartosc";
            // 
            // bdsStatusZatrudnionych
            // 
            this.bdsStatusZatrudnionych.DataMember = "KluczWartosc";
            this.bdsStatusZatrudnionych.DataSource = this.dSKluczWartoscStatusZatrudn;
            // 
            // dSKluczWartoscStatusZatrudn
            // 
            this.dSKluczWartoscStatusZatrudn.DataSetName = "DSKluczWartosc";
            this.dSKluczWartoscStatusZatrudn.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(115, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Jednostka sumowania:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(109, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Status zatrudnionych:";
            // 
            // txtDzienMiesiac
            // 
            this.txtDzienMiesiac.Location = new System.Drawing.Point(221, 12);
            this.txtDzienMiesiac.Name = "txtDzienMiesiac";
            this.txtDzienMiesiac.ReadOnly = true;
            this.txtDzienMiesiac.Size = new System.Drawing.Size(308, 20);
            this.txtDzienMiesiac.TabIndex = 4;
            this.txtDzienMiesiac.TabStop = false;
            // 
            // lblStanNaDzienMiesiac
            // 
            this.lblStanNaDzienMiesiac.AutoSize = true;
            this.lblStanNaDzienMiesiac.Location = new System.Drawing.Point(15, 15);
            this.lblStanNaDzienMiesiac.Name = "lblStanNaDzienMiesiac";
            this.lblStanNaDzienMiesiac.Size = new System.Drawing.Size(130, 13);
            this.lblStanNaDzienMiesiac.TabIndex = 3;
            this.lblStanNaDzienMiesiac.Text = "Mies/rok sprawozdawczy:";
            // 
            // ifeExtend
            // 
            this.ifeExtend.Location = new System.Drawing.Point(12, 249);
            this.ifeExtend.Name = "ifeExtend";
            this.ifeExtend.Size = new System.Drawing.Size(446, 16);
            this.ifeExtend.SupressKeyEvents = false;
            this.ifeExtend.TabIndex = 8;
            this.ifeExtend.TabStop = false;
            // 
            // btnExcel
            // 
            this.btnExcel.Image = global::Infra.KP.Properties.Resources.excel;
            this.btnExcel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExcel.Location = new System.Drawing.Point(324, 242);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(99, 23);
            this.btnExcel.TabIndex = 10;
            this.btnExcel.Text = "&Excel";
            this.btnExcel.UseVisualStyleBackColor = true;
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // btnWydruk
            // 
            this.btnWydruk.Image = global::Infra.KP.Properties.Resources.Drukowanie;
            this.btnWydruk.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnWydruk.Location = new System.Drawing.Point(219, 242);
            this.btnWydruk.Name = "btnWydruk";
            this.btnWydruk.Size = new System.Drawing.Size(99, 23);
            this.btnWydruk.TabIndex = 9;
            this.btnWydruk.Text = "&Wydruk";
            this.btnWydruk.UseVisualStyleBackColor = true;
            this.btnWydruk.Click += new System.EventHandler(this.btnWydruk_Click);
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Image = global::Infra.KP.Properties.Resources.button_Anuluj;
            this.btnAnuluj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAnuluj.Location = new System.Drawing.Point(429, 242);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(99, 23);
            this.btnAnuluj.TabIndex = 11;
            this.btnAnuluj.Text = "&Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
            // 
            // dsROBOsoby
            // 
            this.dsROBOsoby.DataSetName = "DSROBOsoby";
            this.dsROBOsoby.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // bdsROBOsoby
            // 
            this.bdsROBOsoby.DataMember = "ROBOsoby";
            this.bdsROBOsoby.DataSource = this.dsROBOsoby;
            // 
            // rptNaglowek
            // 
            this.rptNaglowek.ReportDefinition = resources.GetString("rptNaglowek.ReportDefinition");
            this.rptNaglowek.ReportName = "New Report";
            // 
            // rptDetale
            // 
            this.rptDetale.DataSource.DataObject = this.dsROBOsoby;
            this.rptDetale.ReportDefinition = resources.GetString("rptDetale.ReportDefinition");
            this.rptDetale.ReportName = "ROBOsoby Report";
            // 
            // rptTabelaNazwy
            // 
            this.rptTabelaNazwy.ReportDefinition = resources.GetString("rptTabelaNazwy.ReportDefinition");
            this.rptTabelaNazwy.ReportName = "New Report";
            // 
            // rptTabelaNumery
            // 
            this.rptTabelaNumery.ReportDefinition = resources.GetString("rptTabelaNumery.ReportDefinition");
            this.rptTabelaNumery.ReportName = "New Report";
            // 
            // dlgPlikWynikowyExcel
            // 
            this.dlgPlikWynikowyExcel.DefaultExt = "xls";
            this.dlgPlikWynikowyExcel.FileName = "Statystyki.xls";
            this.dlgPlikWynikowyExcel.Filter = "Pliki Excel'a 97-2003 (*.xls)|*.xls|Wszystkie pliki|*.*";
            this.dlgPlikWynikowyExcel.Title = "Zapisywanie statystyk - Excel";
            // 
            // FrmWarunkiPrezentacjiImienne
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnuluj;
            this.ClientSize = new System.Drawing.Size(552, 282);
            this.Controls.Add(this.btnAnuluj);
            this.Controls.Add(this.btnExcel);
            this.Controls.Add(this.btnWydruk);
            this.Controls.Add(this.ifeExtend);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtDzienMiesiac);
            this.Controls.Add(this.lblStanNaDzienMiesiac);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmWarunkiPrezentacjiImienne";
            this.Text = "Statystyka miesięczna - imienna";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bdsSegmenty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsWarunki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbModelStrukturyOrg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsXSOUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsXSOUserMod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsJednostkaSumowania)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsKluczWartoscJednostkaSumowania)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsStatusZatrudnionych)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dSKluczWartoscStatusZatrudn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsROBOsoby)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsROBOsoby)).EndInit();
            // Po EndInit: w trakcie inicjowania BindingSource pod Mono nie ma jeszcze listy do sortowania.
            this.bdsROBOsoby.Sort = "Kod,AdresPoprzednika,Nazwisko,NrEwid";
            ((System.ComponentModel.ISupportInitialize)(this.rptNaglowek)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptDetale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaNazwy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaNumery)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private Infra.Formy.InfraCombo cmbJednostkaSumowania;
        private Infra.Formy.InfraCombo cmdStatusZatrudnionych;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtDzienMiesiac;
        private System.Windows.Forms.Label lblStanNaDzienMiesiac;
        private Infra.KP.Statystyki.DataSety.DSKluczWartosc dsKluczWartoscJednostkaSumowania;
        private Infra.KP.Statystyki.DataSety.DSKluczWartosc dSKluczWartoscStatusZatrudn;
        private System.Windows.Forms.BindingSource bdsStatusZatrudnionych;
        private Infra.Formy.InfraFormExtender ifeExtend;
        private System.Windows.Forms.BindingSource bdsJednostkaSumowania;
        private Infra.Formy.InfraC1Combo cmbModelStrukturyOrg;
        private System.Windows.Forms.Label label4;
        private Infra.XInfra.DSXSOUserMod dsXSOUserMod;
        private System.Windows.Forms.BindingSource bdsXSOUser;
        private System.Windows.Forms.CheckBox cbCzyKorektaOChorobowe;
        private System.Windows.Forms.CheckBox cbCzyDniRobocze;
        private Infra.KP.ListaPlac.Wydruki.DSWarunkiWydrukuListyPlac dsWarunki;
        private System.Windows.Forms.BindingSource bdsSegmenty;
        private System.Windows.Forms.ComboBox cmbNumerSegmentu;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnExcel;
        private System.Windows.Forms.Button btnWydruk;
        private System.Windows.Forms.Button btnAnuluj;
        private Infra.KP.Statystyki.DataSety.DSROBOsoby dsROBOsoby;
        private System.Windows.Forms.BindingSource bdsROBOsoby;
        private C1.Win.C1Report.C1Report rptNaglowek;
        private C1.Win.C1Report.C1Report rptDetale;
        private C1.Win.C1Report.C1Report rptTabelaNazwy;
        private C1.Win.C1Report.C1Report rptTabelaNumery;
        private System.Windows.Forms.SaveFileDialog dlgPlikWynikowyExcel;
    }
}
