namespace Infra.KP.Kadry.KPZATR
{
    partial class FrmKPZUS_OKUB_Dopisz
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            C1.Win.C1List.Style style1 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style2 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style3 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style4 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style5 = new C1.Win.C1List.Style();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmKPZUS_OKUB_Dopisz));
            C1.Win.C1List.Style style6 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style7 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style8 = new C1.Win.C1List.Style();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtKodAbsencjiOpis = new System.Windows.Forms.TextBox();
            this.cmbKodAbsencji = new Infra.Formy.InfraC1Combo();
            this.bdsKodAbsencji = new System.Windows.Forms.BindingSource(this.components);
            this.labelKodAbsencji = new System.Windows.Forms.Label();
            this.infraFlexGridRob = new Infra.Formy.InfraFlexGrid();
            this.ideDataDokWyrejestrowania = new Infra.Formy.InfraDateEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.ideDataDokZgloszenia = new Infra.Formy.InfraDateEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.ideDataUbezpieczeniaDo = new Infra.Formy.InfraDateEdit();
            this.label7 = new System.Windows.Forms.Label();
            this.pskKodNFZ = new Infra.Formy.ProstySlownikKontrolka();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbStatusUbezp = new Infra.Formy.InfraCombo();
            this.ideDataUbezpieczeniaOd = new Infra.Formy.InfraDateEdit();
            this.pskTytulUbezpieczenia = new Infra.Formy.ProstySlownikKontrolka();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.infraFormExtender1 = new Infra.Formy.InfraFormExtender(this.components);
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbKodAbsencji)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsKodAbsencji)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.infraFlexGridRob)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ideDataDokWyrejestrowania)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ideDataDokZgloszenia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ideDataUbezpieczeniaDo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ideDataUbezpieczeniaOd)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(8);
            this.panel1.Size = new System.Drawing.Size(635, 401);
            this.panel1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtKodAbsencjiOpis);
            this.groupBox1.Controls.Add(this.cmbKodAbsencji);
            this.groupBox1.Controls.Add(this.labelKodAbsencji);
            this.groupBox1.Controls.Add(this.infraFlexGridRob);
            this.groupBox1.Controls.Add(this.ideDataDokWyrejestrowania);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.ideDataDokZgloszenia);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.ideDataUbezpieczeniaDo);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.pskKodNFZ);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.cmbStatusUbezp);
            this.groupBox1.Controls.Add(this.ideDataUbezpieczeniaOd);
            this.groupBox1.Controls.Add(this.pskTytulUbezpieczenia);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(619, 385);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Ubezpieczenie z tytułu umowy";
            // 
            // txtKodAbsencjiOpis
            // 
            this.txtKodAbsencjiOpis.AcceptsTab = true;
            this.txtKodAbsencjiOpis.CausesValidation = false;
            this.txtKodAbsencjiOpis.Location = new System.Drawing.Point(299, 75);
            this.txtKodAbsencjiOpis.Name = "txtKodAbsencjiOpis";
            this.txtKodAbsencjiOpis.Size = new System.Drawing.Size(205, 20);
            this.txtKodAbsencjiOpis.TabIndex = 4;
            // 
            // cmbKodAbsencji
            // 
            this.cmbKodAbsencji._KontrolkaOpisEdytowalna = true;
            this.cmbKodAbsencji._NazwaPola = "Kod absencji";
            this.cmbKodAbsencji._PierwszaWartosc = -1;
            this.cmbKodAbsencji._Wymagane = false;
            this.cmbKodAbsencji.AddItemSeparator = ';';
            this.cmbKodAbsencji.BtnSzukajVisible = true;
            this.cmbKodAbsencji.Caption = "";
            this.cmbKodAbsencji.CaptionHeight = 17;
            this.cmbKodAbsencji.CaptionStyle = style1;
            this.cmbKodAbsencji.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.cmbKodAbsencji.ColumnCaptionHeight = 17;
            this.cmbKodAbsencji.ColumnFooterHeight = 17;
            this.cmbKodAbsencji.ContentHeight = 15;
            this.cmbKodAbsencji.DataSource = this.bdsKodAbsencji;
            this.cmbKodAbsencji.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.cmbKodAbsencji.DisplayMember = "Symbol";
            this.cmbKodAbsencji.EditorBackColor = System.Drawing.SystemColors.Window;
            this.cmbKodAbsencji.EditorFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmbKodAbsencji.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbKodAbsencji.EditorHeight = 15;
            this.cmbKodAbsencji.EvenRowStyle = style2;
            this.cmbKodAbsencji.FooterStyle = style3;
            this.cmbKodAbsencji.HeadingStyle = style4;
            this.cmbKodAbsencji.HighLightRowStyle = style5;
            this.cmbKodAbsencji.Images.Add(((System.Drawing.Image)(resources.GetObject("cmbKodAbsencji.Images"))));
            this.cmbKodAbsencji.ItemHeight = 15;
            this.cmbKodAbsencji.KolumnaOpisu = "Opis";
            this.cmbKodAbsencji.KontrolkaOpisu = this.txtKodAbsencjiOpis;
            this.cmbKodAbsencji.Location = new System.Drawing.Point(155, 73);
            this.cmbKodAbsencji.MatchEntryTimeout = ((long)(2000));
            this.cmbKodAbsencji.MaxDropDownItems = ((short)(20));
            this.cmbKodAbsencji.MaxLength = 32767;
            this.cmbKodAbsencji.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.cmbKodAbsencji.Name = "cmbKodAbsencji";
            this.cmbKodAbsencji.NullText = null;
            this.cmbKodAbsencji.OddRowStyle = style6;
            this.cmbKodAbsencji.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbKodAbsencji.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbKodAbsencji.RowDivider.Color = System.Drawing.Color.DarkGray;
            this.cmbKodAbsencji.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.cmbKodAbsencji.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.cmbKodAbsencji.SelectedStyle = style7;
            this.cmbKodAbsencji.Size = new System.Drawing.Size(130, 21);
            this.cmbKodAbsencji.Style = style8;
            this.cmbKodAbsencji.TabIndex = 3;
            this.cmbKodAbsencji.ValueMember = "Symbol";
            this.cmbKodAbsencji.BtnSzukajClick += new System.EventHandler(this.cmbKodAbsencji_BtnSzukajClick);
            this.cmbKodAbsencji._CustomValidation += new Infra.Formy.ValidateControl(this.cmbKodAbsencji__CustomValidation);
            this.cmbKodAbsencji.PropBag = resources.GetString("cmbKodAbsencji.PropBag");
            // 
            // bdsKodAbsencji
            // 
            this.bdsKodAbsencji.DataSource = typeof(Infra.XInfra.XKP.StrukturyDanychKP.SymbolOpis);
            // 
            // labelKodAbsencji
            // 
            this.labelKodAbsencji.AutoSize = true;
            this.labelKodAbsencji.Location = new System.Drawing.Point(21, 78);
            this.labelKodAbsencji.Name = "labelKodAbsencji";
            this.labelKodAbsencji.Size = new System.Drawing.Size(68, 13);
            this.labelKodAbsencji.TabIndex = 19;
            this.labelKodAbsencji.Text = "Kod absencji";
            // 
            // infraFlexGridRob
            // 
            this.infraFlexGridRob._PozwalajNaNiezaznaczoneWiersze = true;
            this.infraFlexGridRob.AllowEditing = true;
            this.infraFlexGridRob.AutoSearchDelay = 5D;
            this.infraFlexGridRob.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.infraFlexGridRob.ColumnInfo = resources.GetString("infraFlexGridRob.ColumnInfo");
            this.infraFlexGridRob.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.infraFlexGridRob.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.infraFlexGridRob.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.infraFlexGridRob.Location = new System.Drawing.Point(21, 198);
            this.infraFlexGridRob.Name = "infraFlexGridRob";
            this.infraFlexGridRob.OriginalFilter = "";
            this.infraFlexGridRob.Rows.Count = 2;
            this.infraFlexGridRob.Rows.DefaultSize = 17;
            this.infraFlexGridRob.Rows.Fixed = 2;
            this.infraFlexGridRob.ShowThemedHeaders = C1.Win.C1FlexGrid.ShowThemedHeadersEnum.Columns;
            this.infraFlexGridRob.Size = new System.Drawing.Size(580, 172);
            this.infraFlexGridRob.StyleInfo = resources.GetString("infraFlexGridRob.StyleInfo");
            this.infraFlexGridRob.TabIndex = 17;
            this.infraFlexGridRob.Visible = false;
            this.infraFlexGridRob.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.infraFlexGridRob_BeforeEdit);
            this.infraFlexGridRob.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.infraFlexGridRob_AfterEdit);
            // 
            // ideDataDokWyrejestrowania
            // 
            this.ideDataDokWyrejestrowania._NazwaPola = "Data dokumentu wyrejestrowania";
            this.ideDataDokWyrejestrowania._Wymagane = false;
            this.ideDataDokWyrejestrowania.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage")));
            this.ideDataDokWyrejestrowania.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage")));
            this.ideDataDokWyrejestrowania.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            this.ideDataDokWyrejestrowania.EmptyAsNull = true;
            this.ideDataDokWyrejestrowania.Enabled = false;
            this.ideDataDokWyrejestrowania.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
            this.ideDataDokWyrejestrowania.Location = new System.Drawing.Point(152, 175);
            this.ideDataDokWyrejestrowania.Name = "ideDataDokWyrejestrowania";
            this.ideDataDokWyrejestrowania.Size = new System.Drawing.Size(147, 20);
            this.ideDataDokWyrejestrowania.TabIndex = 9;
            this.ideDataDokWyrejestrowania.Tag = null;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 178);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(132, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "Data dok. wyrejestrowania";
            // 
            // ideDataDokZgloszenia
            // 
            this.ideDataDokZgloszenia._NazwaPola = "Data dokumentu zgłoszenia";
            this.ideDataDokZgloszenia._Wymagane = false;
            this.ideDataDokZgloszenia.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage1")));
            this.ideDataDokZgloszenia.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage1")));
            this.ideDataDokZgloszenia.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            this.ideDataDokZgloszenia.EmptyAsNull = true;
            this.ideDataDokZgloszenia.Enabled = false;
            this.ideDataDokZgloszenia.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
            this.ideDataDokZgloszenia.Location = new System.Drawing.Point(152, 150);
            this.ideDataDokZgloszenia.Name = "ideDataDokZgloszenia";
            this.ideDataDokZgloszenia.Size = new System.Drawing.Size(147, 20);
            this.ideDataDokZgloszenia.TabIndex = 8;
            this.ideDataDokZgloszenia.Tag = null;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 151);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(108, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Data dok. zgłoszenia";
            // 
            // ideDataUbezpieczeniaDo
            // 
            this.ideDataUbezpieczeniaDo._NazwaPola = "Okres ubezpieczenia do";
            this.ideDataUbezpieczeniaDo._Wymagane = false;
            this.ideDataUbezpieczeniaDo._WyrozniajBledyKolorem = true;
            this.ideDataUbezpieczeniaDo.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage2")));
            this.ideDataUbezpieczeniaDo.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage2")));
            this.ideDataUbezpieczeniaDo.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            this.ideDataUbezpieczeniaDo.EmptyAsNull = true;
            this.ideDataUbezpieczeniaDo.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
            this.ideDataUbezpieczeniaDo.Location = new System.Drawing.Point(328, 98);
            this.ideDataUbezpieczeniaDo.Name = "ideDataUbezpieczeniaDo";
            this.ideDataUbezpieczeniaDo.Size = new System.Drawing.Size(147, 20);
            this.ideDataUbezpieczeniaDo.TabIndex = 6;
            this.ideDataUbezpieczeniaDo.Tag = null;
            this.ideDataUbezpieczeniaDo._CustomValidation += new Infra.Formy.ValidateControl(this.ideDataUbezpieczeniaDo__CustomValidation);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(305, 101);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(19, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "do";
            // 
            // pskKodNFZ
            // 
            this.pskKodNFZ._MaskaInfra = false;
            this.pskKodNFZ._NazwaPola = "Kod NFZ";
            this.pskKodNFZ.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.pskKodNFZ.CzlonPo = "";
            this.pskKodNFZ.CzlonPrzed = "";
            this.pskKodNFZ.EditMask = null;
            this.pskKodNFZ.KlasaDziedzinowa = "Infra.KP.Dziedzinowa.KPSlRozne";
            this.pskKodNFZ.Location = new System.Drawing.Point(155, 49);
            this.pskKodNFZ.MaxLength = 7;
            this.pskKodNFZ.Name = "pskKodNFZ";
            this.pskKodNFZ.NullText = null;
            this.pskKodNFZ.PlikDLL = "kpnet.dll";
            this.pskKodNFZ.Size = new System.Drawing.Size(352, 20);
            this.pskKodNFZ.StosunekDlugosci = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.pskKodNFZ.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskKodNFZ.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskKodNFZ.TabIndex = 2;
            this.pskKodNFZ.Wartosc = null;
            this.pskKodNFZ.OnSzukajClick += new Infra.Formy.Szukaj(this.pskKodNFZ_OnSzukajClick);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(21, 54);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(50, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Kod NFZ";
            // 
            // cmbStatusUbezp
            // 
            this.cmbStatusUbezp._NazwaPola = "Status ubezpieczonego";
            this.cmbStatusUbezp._PierwszaWartosc = 1;
            this.cmbStatusUbezp._Wymagane = true;
            this.cmbStatusUbezp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStatusUbezp.Enabled = false;
            this.cmbStatusUbezp.FormattingEnabled = true;
            this.cmbStatusUbezp.Location = new System.Drawing.Point(152, 124);
            this.cmbStatusUbezp.Name = "cmbStatusUbezp";
            this.cmbStatusUbezp.NullText = null;
            this.cmbStatusUbezp.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbStatusUbezp.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbStatusUbezp.Size = new System.Drawing.Size(147, 21);
            this.cmbStatusUbezp.TabIndex = 7;
            this.cmbStatusUbezp.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cmbStatusUbezp_Format);
            // 
            // ideDataUbezpieczeniaOd
            // 
            this.ideDataUbezpieczeniaOd._NazwaPola = "Okres ubezpieczenia od";
            this.ideDataUbezpieczeniaOd._Wymagane = true;
            this.ideDataUbezpieczeniaOd.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage3")));
            this.ideDataUbezpieczeniaOd.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage3")));
            this.ideDataUbezpieczeniaOd.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            this.ideDataUbezpieczeniaOd.EmptyAsNull = true;
            this.ideDataUbezpieczeniaOd.Enabled = false;
            this.ideDataUbezpieczeniaOd.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
            this.ideDataUbezpieczeniaOd.Location = new System.Drawing.Point(155, 98);
            this.ideDataUbezpieczeniaOd.Name = "ideDataUbezpieczeniaOd";
            this.ideDataUbezpieczeniaOd.Size = new System.Drawing.Size(147, 20);
            this.ideDataUbezpieczeniaOd.TabIndex = 5;
            this.ideDataUbezpieczeniaOd.Tag = null;
            this.ideDataUbezpieczeniaOd.VisibleButtons = ((C1.Win.C1Input.DropDownControlButtonFlags)((C1.Win.C1Input.DropDownControlButtonFlags.UpDown | C1.Win.C1Input.DropDownControlButtonFlags.DropDown) | C1.Win.C1Input.DropDownControlButtonFlags.Modal));
            this.ideDataUbezpieczeniaOd._CustomValidation += new Infra.Formy.ValidateControl(this.ideDataUbezpieczeniaOd__CustomValidation);
            this.ideDataUbezpieczeniaOd.ModalButtonClick += new System.EventHandler(this.ideDataUbezpieczeniaOd_ModalButtonClick);
            // 
            // pskTytulUbezpieczenia
            // 
            this.pskTytulUbezpieczenia._MaskaInfra = false;
            this.pskTytulUbezpieczenia._NazwaPola = "Tytuł ubezpieczenia";
            this.pskTytulUbezpieczenia.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.pskTytulUbezpieczenia.CzlonPo = "";
            this.pskTytulUbezpieczenia.CzlonPrzed = "";
            this.pskTytulUbezpieczenia.EditMask = null;
            this.pskTytulUbezpieczenia.KlasaDziedzinowa = "Infra.KP.Slowniki.KPSlTytUZUS";
            this.pskTytulUbezpieczenia.Location = new System.Drawing.Point(155, 27);
            this.pskTytulUbezpieczenia.MaxLength = 7;
            this.pskTytulUbezpieczenia.Name = "pskTytulUbezpieczenia";
            this.pskTytulUbezpieczenia.NullText = null;
            this.pskTytulUbezpieczenia.PlikDLL = "kpnet.dll";
            this.pskTytulUbezpieczenia.Size = new System.Drawing.Size(352, 20);
            this.pskTytulUbezpieczenia.StosunekDlugosci = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.pskTytulUbezpieczenia.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskTytulUbezpieczenia.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskTytulUbezpieczenia.TabIndex = 1;
            this.pskTytulUbezpieczenia.Wartosc = null;
            this.pskTytulUbezpieczenia.OnSzukajClick += new Infra.Formy.Szukaj(this.pskTytulUbezpieczenia_OnSzukajClick);
            this.pskTytulUbezpieczenia._CustomValidation += new Infra.Formy.ValidateControl(this.pskTytulUbezpieczenia__CustomValidation);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 127);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Status ubezpieczonego";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 101);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(121, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Okres ubezpieczenia od";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Tytuł ubezpieczenia";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnAnuluj);
            this.panel2.Controls.Add(this.btnOk);
            this.panel2.Controls.Add(this.infraFormExtender1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 401);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(635, 35);
            this.panel2.TabIndex = 1;
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Image = global::Infra.KP.Properties.Resources.button_Anuluj;
            this.btnAnuluj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAnuluj.Location = new System.Drawing.Point(552, 6);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 12;
            this.btnAnuluj.Text = "&Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Image = global::Infra.KP.Properties.Resources.button_OK;
            this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOk.Location = new System.Drawing.Point(471, 6);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 11;
            this.btnOk.Text = "&Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // infraFormExtender1
            // 
            this.infraFormExtender1.Location = new System.Drawing.Point(12, 13);
            this.infraFormExtender1.Name = "infraFormExtender1";
            this.infraFormExtender1.Size = new System.Drawing.Size(446, 16);
            this.infraFormExtender1.SupressKeyEvents = false;
            this.infraFormExtender1.TabIndex = 2;
            this.infraFormExtender1.TabStop = false;
            // 
            // FrmKPZUS_OKUB_Dopisz
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnuluj;
            this.ClientSize = new System.Drawing.Size(635, 436);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmKPZUS_OKUB_Dopisz";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ZUS ubezpieczenie ";
            this.Load += new System.EventHandler(this.FrmKPZUS_OKUB_Dopisz_Load);
            this.Shown += new System.EventHandler(this.FrmKPZUS_OKUB_Dopisz_Shown);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbKodAbsencji)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsKodAbsencji)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.infraFlexGridRob)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ideDataDokWyrejestrowania)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ideDataDokZgloszenia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ideDataUbezpieczeniaDo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ideDataUbezpieczeniaOd)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnAnuluj;
        private System.Windows.Forms.Button btnOk;
        private Infra.Formy.InfraFormExtender infraFormExtender1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private Infra.Formy.ProstySlownikKontrolka pskTytulUbezpieczenia;
        private Infra.Formy.InfraDateEdit ideDataUbezpieczeniaOd;
        private Infra.Formy.InfraCombo cmbStatusUbezp;
        private Infra.Formy.ProstySlownikKontrolka pskKodNFZ;
        private System.Windows.Forms.Label label6;
        private Infra.Formy.InfraDateEdit ideDataUbezpieczeniaDo;
        private System.Windows.Forms.Label label7;
        private Infra.Formy.InfraDateEdit ideDataDokWyrejestrowania;
        private System.Windows.Forms.Label label5;
        private Infra.Formy.InfraDateEdit ideDataDokZgloszenia;
        private System.Windows.Forms.Label label4;
        private Infra.Formy.InfraFlexGrid infraFlexGridRob;
        private System.Windows.Forms.Label labelKodAbsencji;
        private Infra.Formy.InfraC1Combo cmbKodAbsencji;
        private System.Windows.Forms.TextBox txtKodAbsencjiOpis;
        private System.Windows.Forms.BindingSource bdsKodAbsencji;
    }
}
