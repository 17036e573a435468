namespace Infra.KP.Statystyki
{
    partial class FrmWarunkiPrezentacji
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
            C1.Win.C1List.Style style1 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style2 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style3 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style4 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style5 = new C1.Win.C1List.Style();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWarunkiPrezentacji));
            C1.Win.C1List.Style style6 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style7 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style8 = new C1.Win.C1List.Style();
            this.lblStanNaDzienMiesiac = new System.Windows.Forms.Label();
            this.txtDzienMiesiac = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbJednostkaSumowania = new Infra.Formy.InfraCombo();
            this.bdsJednostkaSumowania = new System.Windows.Forms.BindingSource(this.components);
            this.dsKluczWartoscJednostkaSumowania = new Infra.KP.Statystyki.DataSety.DSKluczWartosc();
            this.cmdStatusZatrudnionych = new Infra.Formy.InfraCombo();
            this.bdsStatusZatrudnionych = new System.Windows.Forms.BindingSource(this.components);
            this.dSKluczWartoscStatusZatrudn = new Infra.KP.Statystyki.DataSety.DSKluczWartosc();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbModelStrukturyOrg = new Infra.Formy.InfraC1Combo();
            this.bdsXSOUser = new System.Windows.Forms.BindingSource(this.components);
            this.dsXSOUserMod = new Infra.XInfra.DSXSOUserMod();
            this.cmdKryteriumDodatkowe = new Infra.Formy.InfraCombo();
            this.bdsKryteriumDodatkowe = new System.Windows.Forms.BindingSource(this.components);
            this.dsKluczWartoscKryteriumDodatkowe = new Infra.KP.Statystyki.DataSety.DSKluczWartosc();
            this.cmbKryteriaPodstawowe = new Infra.Formy.InfraCombo();
            this.bdsKryteriumPodstawowe = new System.Windows.Forms.BindingSource(this.components);
            this.dsKluczWartoscKryteriumPodstawowe = new Infra.KP.Statystyki.DataSety.DSKluczWartosc();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.grpPrzedzialyWieku = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgPrzedzialyWieku = new System.Windows.Forms.DataGridView();
            this.lpDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.odDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.doDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bdsPrzedzialWieku = new System.Windows.Forms.BindingSource(this.components);
            this.dsPrzedzialWieku = new Infra.KP.Statystyki.DataSety.DSPrzedzialWieku();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btnDodajPrzedzial = new System.Windows.Forms.Button();
            this.btnUsunPrzedzial = new System.Windows.Forms.Button();
            this.txtPrzedzialDo = new System.Windows.Forms.TextBox();
            this.txtPrzedzialOd = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chkTylkoKody = new System.Windows.Forms.CheckBox();
            this.btnWykres = new System.Windows.Forms.Button();
            this.btnExcel = new System.Windows.Forms.Button();
            this.btnWydruk = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.btnPrzywrocPoprzednie = new System.Windows.Forms.Button();
            this.ifeExtend = new Infra.Formy.InfraFormExtender(this.components);
            this.dlgPlikWynikowyExcel = new System.Windows.Forms.SaveFileDialog();
            this.dsStatystykiPrezentacja = new Infra.KP.Statystyki.DataSety.DSStatystykiPrezentacja();
            this.rptWydruk = new C1.Win.C1Report.C1Report();
            this.rptNaglowek = new C1.Win.C1Report.C1Report();
            this.rptTabelaNumerow = new C1.Win.C1Report.C1Report();
            this.rptRaportWyboru = new C1.Win.C1Report.C1Report();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bdsJednostkaSumowania)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsKluczWartoscJednostkaSumowania)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsStatusZatrudnionych)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dSKluczWartoscStatusZatrudn)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbModelStrukturyOrg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsXSOUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsXSOUserMod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsKryteriumDodatkowe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsKluczWartoscKryteriumDodatkowe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsKryteriumPodstawowe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsKluczWartoscKryteriumPodstawowe)).BeginInit();
            this.grpPrzedzialyWieku.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgPrzedzialyWieku)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsPrzedzialWieku)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPrzedzialWieku)).BeginInit();
            this.panel2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsStatystykiPrezentacja)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptWydruk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNaglowek)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaNumerow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptRaportWyboru)).BeginInit();
            this.SuspendLayout();
            // 
            // lblStanNaDzienMiesiac
            // 
            this.lblStanNaDzienMiesiac.AutoSize = true;
            this.lblStanNaDzienMiesiac.Location = new System.Drawing.Point(12, 16);
            this.lblStanNaDzienMiesiac.Name = "lblStanNaDzienMiesiac";
            this.lblStanNaDzienMiesiac.Size = new System.Drawing.Size(121, 13);
            this.lblStanNaDzienMiesiac.TabIndex = 0;
            this.lblStanNaDzienMiesiac.Text = "Stan na dzień / miesiąc:";
            // 
            // txtDzienMiesiac
            // 
            this.txtDzienMiesiac.Location = new System.Drawing.Point(147, 13);
            this.txtDzienMiesiac.Name = "txtDzienMiesiac";
            this.txtDzienMiesiac.ReadOnly = true;
            this.txtDzienMiesiac.Size = new System.Drawing.Size(278, 20);
            this.txtDzienMiesiac.TabIndex = 1;
            this.txtDzienMiesiac.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbJednostkaSumowania);
            this.groupBox1.Controls.Add(this.cmdStatusZatrudnionych);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(15, 39);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(419, 88);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Parametry prezentacji";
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
            this.cmbJednostkaSumowania.Location = new System.Drawing.Point(132, 52);
            this.cmbJednostkaSumowania.Name = "cmbJednostkaSumowania";
            this.cmbJednostkaSumowania.NullText = null;
            this.cmbJednostkaSumowania.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbJednostkaSumowania.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbJednostkaSumowania.Size = new System.Drawing.Size(263, 21);
            this.cmbJednostkaSumowania.TabIndex = 3;
            this.cmbJednostkaSumowania.ValueMember = "Wartosc";
            this.cmbJednostkaSumowania.ReadOnlyChanged += new System.EventHandler(this.infraCombo_ReadOnlyChanged);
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
            this.cmdStatusZatrudnionych.Location = new System.Drawing.Point(133, 20);
            this.cmdStatusZatrudnionych.Name = "cmdStatusZatrudnionych";
            this.cmdStatusZatrudnionych.NullText = null;
            this.cmdStatusZatrudnionych.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmdStatusZatrudnionych.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.cmdStatusZatrudnionych.Size = new System.Drawing.Size(262, 21);
            this.cmdStatusZatrudnionych.TabIndex = 1;
            this.cmdStatusZatrudnionych.ValueMember = "Wartosc";
            this.cmdStatusZatrudnionych.ReadOnlyChanged += new System.EventHandler(this.infraCombo_ReadOnlyChanged);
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
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmbModelStrukturyOrg);
            this.groupBox2.Controls.Add(this.cmdKryteriumDodatkowe);
            this.groupBox2.Controls.Add(this.cmbKryteriaPodstawowe);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(15, 133);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(419, 100);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Kryteria sumowania";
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
            this.cmbModelStrukturyOrg.ComboStyle = C1.Win.C1List.ComboStyleEnum.DropdownList;
            this.cmbModelStrukturyOrg.ContentHeight = 15;
            this.cmbModelStrukturyOrg.DataSource = this.bdsXSOUser;
            this.cmbModelStrukturyOrg.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.cmbModelStrukturyOrg.DisplayMember = "NzDefSO";
            this.cmbModelStrukturyOrg.DropDownWidth = 400;
            this.cmbModelStrukturyOrg.EditorBackColor = System.Drawing.SystemColors.Window;
            this.cmbModelStrukturyOrg.EditorFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            this.cmbModelStrukturyOrg.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbModelStrukturyOrg.EditorHeight = 15;
            this.cmbModelStrukturyOrg.EvenRowStyle = style2;
            this.cmbModelStrukturyOrg.ExtendRightColumn = true;
            this.cmbModelStrukturyOrg.FooterStyle = style3;
            this.cmbModelStrukturyOrg.HeadingStyle = style4;
            this.cmbModelStrukturyOrg.HighLightRowStyle = style5;
            this.cmbModelStrukturyOrg.Images.Add((System.Drawing.Image)resources.GetObject("cmbModelStrukturyOrg.Images"));
            this.cmbModelStrukturyOrg.ItemHeight = 15;
            this.cmbModelStrukturyOrg.KolumnaOpisu = null;
            this.cmbModelStrukturyOrg.KontrolkaOpisu = null;
            this.cmbModelStrukturyOrg.LimitToList = true;
            this.cmbModelStrukturyOrg.Location = new System.Drawing.Point(133, 43);
            this.cmbModelStrukturyOrg.MatchEntryTimeout = 2000;
            this.cmbModelStrukturyOrg.MaxDropDownItems = 5;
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
            this.cmbModelStrukturyOrg.Size = new System.Drawing.Size(262, 21);
            this.cmbModelStrukturyOrg.Style = style8;
            this.cmbModelStrukturyOrg.TabIndex = 3;
            this.cmbModelStrukturyOrg.ValueMember = "NrDef";
            this.cmbModelStrukturyOrg.BtnSzukajClick += new System.EventHandler(this.cmbModelStrukturyOrg_BtnSzukajClick);
            this.cmbModelStrukturyOrg._CustomValidation += new Infra.Formy.ValidateControl(this.cmbModelStrukturyOrg__CustomValidation);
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
            // cmdKryteriumDodatkowe
            // 
            this.cmdKryteriumDodatkowe._NazwaPola = "";
            this.cmdKryteriumDodatkowe._PierwszaWartosc = -1;
            this.cmdKryteriumDodatkowe._Wymagane = false;
            this.cmdKryteriumDodatkowe.DataSource = this.bdsKryteriumDodatkowe;
            this.cmdKryteriumDodatkowe.DisplayMember = "Klucz";
            this.cmdKryteriumDodatkowe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmdKryteriumDodatkowe.FormattingEnabled = true;
            this.cmdKryteriumDodatkowe.Location = new System.Drawing.Point(132, 70);
            this.cmdKryteriumDodatkowe.Name = "cmdKryteriumDodatkowe";
            this.cmdKryteriumDodatkowe.NullText = null;
            this.cmdKryteriumDodatkowe.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmdKryteriumDodatkowe.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.cmdKryteriumDodatkowe.Size = new System.Drawing.Size(263, 21);
            this.cmdKryteriumDodatkowe.TabIndex = 5;
            this.cmdKryteriumDodatkowe.ValueMember = "Wartosc";
            this.cmdKryteriumDodatkowe.ReadOnlyChanged += new System.EventHandler(this.infraCombo_ReadOnlyChanged);
            // 
            // bdsKryteriumDodatkowe
            // 
            this.bdsKryteriumDodatkowe.DataMember = "KluczWartosc";
            this.bdsKryteriumDodatkowe.DataSource = this.dsKluczWartoscKryteriumDodatkowe;
            this.bdsKryteriumDodatkowe.CurrentChanged += new System.EventHandler(this.bdsKryteriumDodatkowe_CurrentChanged);
            // 
            // dsKluczWartoscKryteriumDodatkowe
            // 
            this.dsKluczWartoscKryteriumDodatkowe.DataSetName = "DSKluczWartosc";
            this.dsKluczWartoscKryteriumDodatkowe.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // cmbKryteriaPodstawowe
            // 
            this.cmbKryteriaPodstawowe._NazwaPola = "";
            this.cmbKryteriaPodstawowe._PierwszaWartosc = -1;
            this.cmbKryteriaPodstawowe._Wymagane = true;
            this.cmbKryteriaPodstawowe.DataSource = this.bdsKryteriumPodstawowe;
            this.cmbKryteriaPodstawowe.DisplayMember = "Klucz";
            this.cmbKryteriaPodstawowe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbKryteriaPodstawowe.FormattingEnabled = true;
            this.cmbKryteriaPodstawowe.Location = new System.Drawing.Point(133, 16);
            this.cmbKryteriaPodstawowe.Name = "cmbKryteriaPodstawowe";
            this.cmbKryteriaPodstawowe.NullText = null;
            this.cmbKryteriaPodstawowe.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbKryteriaPodstawowe.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbKryteriaPodstawowe.Size = new System.Drawing.Size(263, 21);
            this.cmbKryteriaPodstawowe.TabIndex = 1;
            this.cmbKryteriaPodstawowe.ValueMember = "Wartosc";
            this.cmbKryteriaPodstawowe.ReadOnlyChanged += new System.EventHandler(this.infraCombo_ReadOnlyChanged);
            // 
            // bdsKryteriumPodstawowe
            // 
            this.bdsKryteriumPodstawowe.DataMember = "KluczWartosc";
            this.bdsKryteriumPodstawowe.DataSource = this.dsKluczWartoscKryteriumPodstawowe;
            this.bdsKryteriumPodstawowe.CurrentChanged += new System.EventHandler(this.bdsKryteriumPodstawowe_CurrentChanged);
            // 
            // dsKluczWartoscKryteriumPodstawowe
            // 
            this.dsKluczWartoscKryteriumPodstawowe.DataSetName = "DSKluczWartosc";
            this.dsKluczWartoscKryteriumPodstawowe.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 73);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Dodatkowe:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 46);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Model struktury org:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Podstawowe:";
            // 
            // grpPrzedzialyWieku
            // 
            this.grpPrzedzialyWieku.Controls.Add(this.panel1);
            this.grpPrzedzialyWieku.Controls.Add(this.panel2);
            this.grpPrzedzialyWieku.Enabled = false;
            this.grpPrzedzialyWieku.Location = new System.Drawing.Point(12, 239);
            this.grpPrzedzialyWieku.Name = "grpPrzedzialyWieku";
            this.grpPrzedzialyWieku.Padding = new System.Windows.Forms.Padding(3, 5, 3, 1);
            this.grpPrzedzialyWieku.Size = new System.Drawing.Size(265, 188);
            this.grpPrzedzialyWieku.TabIndex = 4;
            this.grpPrzedzialyWieku.TabStop = false;
            this.grpPrzedzialyWieku.Text = "Przedziały wieku w latach";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgPrzedzialyWieku);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 18);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.panel1.Size = new System.Drawing.Size(259, 136);
            this.panel1.TabIndex = 0;
            // 
            // dgPrzedzialyWieku
            // 
            this.dgPrzedzialyWieku.AllowUserToAddRows = false;
            this.dgPrzedzialyWieku.AllowUserToDeleteRows = false;
            this.dgPrzedzialyWieku.AutoGenerateColumns = false;
            this.dgPrzedzialyWieku.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgPrzedzialyWieku.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgPrzedzialyWieku.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.lpDataGridViewTextBoxColumn,
            this.odDataGridViewTextBoxColumn,
            this.doDataGridViewTextBoxColumn});
            this.dgPrzedzialyWieku.DataSource = this.bdsPrzedzialWieku;
            this.dgPrzedzialyWieku.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgPrzedzialyWieku.Location = new System.Drawing.Point(6, 0);
            this.dgPrzedzialyWieku.MultiSelect = false;
            this.dgPrzedzialyWieku.Name = "dgPrzedzialyWieku";
            this.dgPrzedzialyWieku.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgPrzedzialyWieku.Size = new System.Drawing.Size(247, 136);
            this.dgPrzedzialyWieku.TabIndex = 0;
            // 
            // lpDataGridViewTextBoxColumn
            // 
            this.lpDataGridViewTextBoxColumn.DataPropertyName = "Lp";
            this.lpDataGridViewTextBoxColumn.HeaderText = "Lp";
            this.lpDataGridViewTextBoxColumn.Name = "lpDataGridViewTextBoxColumn";
            this.lpDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // odDataGridViewTextBoxColumn
            // 
            this.odDataGridViewTextBoxColumn.DataPropertyName = "Od";
            this.odDataGridViewTextBoxColumn.HeaderText = "Od";
            this.odDataGridViewTextBoxColumn.Name = "odDataGridViewTextBoxColumn";
            this.odDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // doDataGridViewTextBoxColumn
            // 
            this.doDataGridViewTextBoxColumn.DataPropertyName = "Do";
            this.doDataGridViewTextBoxColumn.HeaderText = "Do";
            this.doDataGridViewTextBoxColumn.Name = "doDataGridViewTextBoxColumn";
            this.doDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // bdsPrzedzialWieku
            // 
            this.bdsPrzedzialWieku.DataMember = "PrzedzialyWieku";
            this.bdsPrzedzialWieku.DataSource = this.dsPrzedzialWieku;
            this.bdsPrzedzialWieku.CurrentChanged += new System.EventHandler(this.bdsPrzedzialWieku_CurrentChanged);
            // 
            // dsPrzedzialWieku
            // 
            this.dsPrzedzialWieku.DataSetName = "DSPrzedzialWieku";
            this.dsPrzedzialWieku.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.btnDodajPrzedzial);
            this.panel2.Controls.Add(this.btnUsunPrzedzial);
            this.panel2.Controls.Add(this.txtPrzedzialDo);
            this.panel2.Controls.Add(this.txtPrzedzialOd);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(3, 154);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(259, 33);
            this.panel2.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(24, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Od:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(77, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(22, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "do:";
            // 
            // btnDodajPrzedzial
            // 
            this.btnDodajPrzedzial.Location = new System.Drawing.Point(147, 5);
            this.btnDodajPrzedzial.Name = "btnDodajPrzedzial";
            this.btnDodajPrzedzial.Size = new System.Drawing.Size(51, 23);
            this.btnDodajPrzedzial.TabIndex = 4;
            this.btnDodajPrzedzial.Text = "Dodaj";
            this.btnDodajPrzedzial.UseVisualStyleBackColor = true;
            this.btnDodajPrzedzial.Click += new System.EventHandler(this.btnDodajPrzedzial_Click);
            // 
            // btnUsunPrzedzial
            // 
            this.btnUsunPrzedzial.Location = new System.Drawing.Point(203, 5);
            this.btnUsunPrzedzial.Name = "btnUsunPrzedzial";
            this.btnUsunPrzedzial.Size = new System.Drawing.Size(51, 23);
            this.btnUsunPrzedzial.TabIndex = 5;
            this.btnUsunPrzedzial.Text = "Usuń";
            this.btnUsunPrzedzial.UseVisualStyleBackColor = true;
            this.btnUsunPrzedzial.Click += new System.EventHandler(this.btnUsunPrzedzial_Click);
            // 
            // txtPrzedzialDo
            // 
            this.txtPrzedzialDo.Location = new System.Drawing.Point(107, 7);
            this.txtPrzedzialDo.Name = "txtPrzedzialDo";
            this.txtPrzedzialDo.Size = new System.Drawing.Size(35, 20);
            this.txtPrzedzialDo.TabIndex = 3;
            this.txtPrzedzialDo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.przedzialTextBox_KeyPress);
            // 
            // txtPrzedzialOd
            // 
            this.txtPrzedzialOd.Location = new System.Drawing.Point(36, 7);
            this.txtPrzedzialOd.Name = "txtPrzedzialOd";
            this.txtPrzedzialOd.Size = new System.Drawing.Size(35, 20);
            this.txtPrzedzialOd.TabIndex = 1;
            this.txtPrzedzialOd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.przedzialTextBox_KeyPress);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.chkTylkoKody);
            this.groupBox4.Controls.Add(this.btnWykres);
            this.groupBox4.Controls.Add(this.btnExcel);
            this.groupBox4.Controls.Add(this.btnWydruk);
            this.groupBox4.Location = new System.Drawing.Point(283, 239);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(151, 132);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Prezentacja";
            // 
            // chkTylkoKody
            // 
            this.chkTylkoKody.AutoSize = true;
            this.chkTylkoKody.Location = new System.Drawing.Point(9, 19);
            this.chkTylkoKody.Name = "chkTylkoKody";
            this.chkTylkoKody.Size = new System.Drawing.Size(78, 17);
            this.chkTylkoKody.TabIndex = 0;
            this.chkTylkoKody.Text = "&Tylko kody";
            this.chkTylkoKody.UseVisualStyleBackColor = true;
            // 
            // btnWykres
            // 
            this.btnWykres.Image = global::Infra.KP.Properties.Resources.wykres;
            this.btnWykres.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnWykres.Location = new System.Drawing.Point(9, 98);
            this.btnWykres.Name = "btnWykres";
            this.btnWykres.Size = new System.Drawing.Size(133, 23);
            this.btnWykres.TabIndex = 3;
            this.btnWykres.Text = "W&ykres";
            this.btnWykres.UseVisualStyleBackColor = true;
            this.btnWykres.Click += new System.EventHandler(this.btnWykres_Click);
            // 
            // btnExcel
            // 
            this.btnExcel.Image = global::Infra.KP.Properties.Resources.excel;
            this.btnExcel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExcel.Location = new System.Drawing.Point(9, 69);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(133, 23);
            this.btnExcel.TabIndex = 2;
            this.btnExcel.Text = "&Excel";
            this.btnExcel.UseVisualStyleBackColor = true;
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // btnWydruk
            // 
            this.btnWydruk.Image = global::Infra.KP.Properties.Resources.Drukowanie;
            this.btnWydruk.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnWydruk.Location = new System.Drawing.Point(9, 40);
            this.btnWydruk.Name = "btnWydruk";
            this.btnWydruk.Size = new System.Drawing.Size(133, 23);
            this.btnWydruk.TabIndex = 1;
            this.btnWydruk.Text = "&Wydruk";
            this.btnWydruk.UseVisualStyleBackColor = true;
            this.btnWydruk.Click += new System.EventHandler(this.btnWydruk_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.btnPrzywrocPoprzednie);
            this.groupBox5.Location = new System.Drawing.Point(283, 377);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(151, 50);
            this.groupBox5.TabIndex = 6;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Zestaw warunków";
            // 
            // btnPrzywrocPoprzednie
            // 
            this.btnPrzywrocPoprzednie.Location = new System.Drawing.Point(9, 19);
            this.btnPrzywrocPoprzednie.Name = "btnPrzywrocPoprzednie";
            this.btnPrzywrocPoprzednie.Size = new System.Drawing.Size(133, 23);
            this.btnPrzywrocPoprzednie.TabIndex = 0;
            this.btnPrzywrocPoprzednie.Text = "&Przywróć poprzedni";
            this.btnPrzywrocPoprzednie.UseVisualStyleBackColor = true;
            this.btnPrzywrocPoprzednie.Click += new System.EventHandler(this.btnPrzywrocPoprzednie_Click);
            // 
            // ifeExtend
            // 
            this.ifeExtend.Location = new System.Drawing.Point(15, 412);
            this.ifeExtend.Name = "ifeExtend";
            this.ifeExtend.Size = new System.Drawing.Size(446, 16);
            this.ifeExtend.SupressKeyEvents = false;
            this.ifeExtend.TabIndex = 7;
            this.ifeExtend.TabStop = false;
            // 
            // dlgPlikWynikowyExcel
            // 
            this.dlgPlikWynikowyExcel.DefaultExt = "xls";
            this.dlgPlikWynikowyExcel.FileName = "Statystyki.xls";
            this.dlgPlikWynikowyExcel.Filter = "Pliki Excel'a 97-2003 (*.xls)|*.xls|Wszystkie pliki|*.*";
            this.dlgPlikWynikowyExcel.Title = "Zapisywanie statystyk - Excel";
            // 
            // dsStatystykiPrezentacja
            // 
            this.dsStatystykiPrezentacja.DataSetName = "DSStatystykiPrezentacja";
            this.dsStatystykiPrezentacja.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // rptWydruk
            // 
            this.rptWydruk.DataSource.DataObject = this.dsStatystykiPrezentacja;
            this.rptWydruk.ReportDefinition = resources.GetString("rptWydruk.ReportDefinition");
            this.rptWydruk.ReportName = "KluczePodst Report";
            // 
            // rptNaglowek
            // 
            this.rptNaglowek.ReportDefinition = resources.GetString("rptNaglowek.ReportDefinition");
            this.rptNaglowek.ReportName = "New Report";
            // 
            // rptTabelaNumerow
            // 
            this.rptTabelaNumerow.ReportDefinition = resources.GetString("rptTabelaNumerow.ReportDefinition");
            this.rptTabelaNumerow.ReportName = "New Report";
            // 
            // rptRaportWyboru
            // 
            this.rptRaportWyboru.ReportDefinition = resources.GetString("rptRaportWyboru.ReportDefinition");
            this.rptRaportWyboru.ReportName = "New Report";
            // 
            // FrmWarunkiPrezentacji
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(449, 441);
            this.Controls.Add(this.grpPrzedzialyWieku);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtDzienMiesiac);
            this.Controls.Add(this.lblStanNaDzienMiesiac);
            this.Controls.Add(this.ifeExtend);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmWarunkiPrezentacji";
            this.Text = "Statystyka - warunki prezentacji - ";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bdsJednostkaSumowania)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsKluczWartoscJednostkaSumowania)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsStatusZatrudnionych)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dSKluczWartoscStatusZatrudn)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbModelStrukturyOrg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsXSOUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsXSOUserMod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsKryteriumDodatkowe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsKluczWartoscKryteriumDodatkowe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsKryteriumPodstawowe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsKluczWartoscKryteriumPodstawowe)).EndInit();
            this.grpPrzedzialyWieku.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgPrzedzialyWieku)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsPrzedzialWieku)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPrzedzialWieku)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsStatystykiPrezentacja)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptWydruk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNaglowek)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaNumerow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptRaportWyboru)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblStanNaDzienMiesiac;
        private System.Windows.Forms.TextBox txtDzienMiesiac;
        private System.Windows.Forms.GroupBox groupBox1;
        private Infra.Formy.InfraCombo cmdStatusZatrudnionych;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private Infra.Formy.InfraCombo cmbJednostkaSumowania;
        private System.Windows.Forms.GroupBox groupBox2;
        private Infra.Formy.InfraCombo cmdKryteriumDodatkowe;
        private Infra.Formy.InfraCombo cmbKryteriaPodstawowe;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox grpPrzedzialyWieku;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnWykres;
        private System.Windows.Forms.Button btnExcel;
        private System.Windows.Forms.Button btnWydruk;
        private System.Windows.Forms.DataGridView dgPrzedzialyWieku;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button btnPrzywrocPoprzednie;
        private System.Windows.Forms.Button btnDodajPrzedzial;
        private System.Windows.Forms.Button btnUsunPrzedzial;
        private System.Windows.Forms.TextBox txtPrzedzialOd;
        private System.Windows.Forms.TextBox txtPrzedzialDo;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private Infra.Formy.InfraFormExtender ifeExtend;
        private System.Windows.Forms.BindingSource bdsStatusZatrudnionych;
        private System.Windows.Forms.BindingSource bdsJednostkaSumowania;
        private Infra.KP.Statystyki.DataSety.DSKluczWartosc dsKluczWartoscJednostkaSumowania;
        private Infra.KP.Statystyki.DataSety.DSKluczWartosc dSKluczWartoscStatusZatrudn;
        private Infra.KP.Statystyki.DataSety.DSKluczWartosc dsKluczWartoscKryteriumPodstawowe;
        private Infra.KP.Statystyki.DataSety.DSKluczWartosc dsKluczWartoscKryteriumDodatkowe;
        private System.Windows.Forms.BindingSource bdsKryteriumPodstawowe;
        private System.Windows.Forms.BindingSource bdsKryteriumDodatkowe;
        private System.Windows.Forms.BindingSource bdsPrzedzialWieku;
        private Infra.KP.Statystyki.DataSety.DSPrzedzialWieku dsPrzedzialWieku;
        private Infra.Formy.InfraC1Combo cmbModelStrukturyOrg;
        private System.Windows.Forms.BindingSource bdsXSOUser;
        private Infra.XInfra.DSXSOUserMod dsXSOUserMod;
        private System.Windows.Forms.SaveFileDialog dlgPlikWynikowyExcel;
        private Infra.KP.Statystyki.DataSety.DSStatystykiPrezentacja dsStatystykiPrezentacja;
        private C1.Win.C1Report.C1Report rptWydruk;
        private System.Windows.Forms.CheckBox chkTylkoKody;
        private System.Windows.Forms.DataGridViewTextBoxColumn lpDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn odDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn doDataGridViewTextBoxColumn;
        private C1.Win.C1Report.C1Report rptNaglowek;
        private C1.Win.C1Report.C1Report rptTabelaNumerow;
        private C1.Win.C1Report.C1Report rptRaportWyboru;
    }
}
