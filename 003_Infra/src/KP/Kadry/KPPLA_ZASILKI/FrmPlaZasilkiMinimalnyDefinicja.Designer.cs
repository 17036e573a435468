namespace Infra.KP.Kadry.KPPLA_ZASILKI
{
    partial class FrmPlaZasilkiMinimalnyDefinicja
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPlaZasilkiMinimalnyDefinicja));
            C1.Win.C1List.Style style1 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style2 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style3 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style4 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style5 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style6 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style7 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style8 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style9 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style10 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style11 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style12 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style13 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style14 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style15 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style16 = new C1.Win.C1List.Style();
            this.panel1 = new System.Windows.Forms.Panel();
            this.flexG = new Infra.Formy.InfraFlexGrid();
            this.ds = new Infra.KP.Kadry.KPPLA_ZASILKI.DSZasilekMinimalny();
            this.btnUsun = new System.Windows.Forms.Button();
            this.btnDopisz = new System.Windows.Forms.Button();
            this.grBoxEd = new System.Windows.Forms.GroupBox();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.txtKodZasilku = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.cmbKodZasilku = new Infra.Formy.InfraC1Combo();
            this.bsSkladniki = new System.Windows.Forms.BindingSource(this.components);
            this.cmbKodSkladnikaWyrownania = new Infra.Formy.InfraC1Combo();
            this.label2 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.txtSkladnikWyrownania = new System.Windows.Forms.TextBox();
            this.bsPowiazania = new System.Windows.Forms.BindingSource(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnZamknij = new System.Windows.Forms.Button();
            this.infraFormExtender1 = new Infra.Formy.InfraFormExtender(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).BeginInit();
            this.grBoxEd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbKodZasilku)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSkladniki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbKodSkladnikaWyrownania)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsPowiazania)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.flexG);
            this.panel1.Controls.Add(this.btnUsun);
            this.panel1.Controls.Add(this.btnDopisz);
            this.panel1.Controls.Add(this.grBoxEd);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(8);
            this.panel1.Size = new System.Drawing.Size(609, 246);
            this.panel1.TabIndex = 0;
            // 
            // flexG
            // 
            this.flexG.AutoSearchDelay = ((double)(5D));
            this.flexG.ColumnInfo = resources.GetString("flexG.ColumnInfo");
            this.flexG.DataMember = "XSlSkPlPowiazania";
            this.flexG.DataSource = this.ds;
            this.flexG.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.flexG.Location = new System.Drawing.Point(12, 0);
            this.flexG.Name = "flexG";
            this.flexG.OriginalFilter = "";
            this.flexG.Rows.Count = 2;
            this.flexG.Rows.DefaultSize = 17;
            this.flexG.Rows.Fixed = 2;
            this.flexG.Size = new System.Drawing.Size(589, 98);
            this.flexG.StyleInfo = resources.GetString("flexG.StyleInfo");
            this.flexG.TabIndex = 4;
            this.flexG.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flexG_AfterRowColChange);
            // 
            // ds
            // 
            this.ds.DataSetName = "DSZasilekMinimalny";
            this.ds.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // btnUsun
            // 
            this.btnUsun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUsun.Image = global::Infra.KP.Properties.Resources.Usuwanie;
            this.btnUsun.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnUsun.Location = new System.Drawing.Point(507, 104);
            this.btnUsun.Name = "btnUsun";
            this.btnUsun.Size = new System.Drawing.Size(75, 23);
            this.btnUsun.TabIndex = 3;
            this.btnUsun.Text = "&Usuń";
            this.btnUsun.UseVisualStyleBackColor = true;
            this.btnUsun.Click += new System.EventHandler(this.btnUsun_Click);
            // 
            // btnDopisz
            // 
            this.btnDopisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDopisz.Image = global::Infra.KP.Properties.Resources.Add;
            this.btnDopisz.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDopisz.Location = new System.Drawing.Point(426, 104);
            this.btnDopisz.Name = "btnDopisz";
            this.btnDopisz.Size = new System.Drawing.Size(75, 23);
            this.btnDopisz.TabIndex = 2;
            this.btnDopisz.Text = "&Dopisz";
            this.btnDopisz.UseVisualStyleBackColor = true;
            this.btnDopisz.Click += new System.EventHandler(this.btnDopisz_Click);
            // 
            // grBoxEd
            // 
            this.grBoxEd.Controls.Add(this.btnAnuluj);
            this.grBoxEd.Controls.Add(this.txtKodZasilku);
            this.grBoxEd.Controls.Add(this.btnOK);
            this.grBoxEd.Controls.Add(this.cmbKodZasilku);
            this.grBoxEd.Controls.Add(this.cmbKodSkladnikaWyrownania);
            this.grBoxEd.Controls.Add(this.label2);
            this.grBoxEd.Controls.Add(this.label11);
            this.grBoxEd.Controls.Add(this.txtSkladnikWyrownania);
            this.grBoxEd.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grBoxEd.Enabled = false;
            this.grBoxEd.Location = new System.Drawing.Point(8, 131);
            this.grBoxEd.Name = "grBoxEd";
            this.grBoxEd.Size = new System.Drawing.Size(593, 107);
            this.grBoxEd.TabIndex = 0;
            this.grBoxEd.TabStop = false;
            this.grBoxEd.Text = "Dane ";
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnuluj.Image = global::Infra.KP.Properties.Resources.button_Anuluj;
            this.btnAnuluj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAnuluj.Location = new System.Drawing.Point(499, 78);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 1;
            this.btnAnuluj.Text = "&Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
            // 
            // txtKodZasilku
            // 
            this.txtKodZasilku.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtKodZasilku.Location = new System.Drawing.Point(364, 10);
            this.txtKodZasilku.Name = "txtKodZasilku";
            this.txtKodZasilku.ReadOnly = true;
            this.txtKodZasilku.Size = new System.Drawing.Size(200, 20);
            this.txtKodZasilku.TabIndex = 25;
            this.txtKodZasilku.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Image = global::Infra.KP.Properties.Resources.button_OK;
            this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOK.Location = new System.Drawing.Point(418, 78);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // cmbKodZasilku
            // 
            this.cmbKodZasilku._NazwaPola = "Kod zasiłku wypłaconego";
            this.cmbKodZasilku._PierwszaWartosc = -1;
            this.cmbKodZasilku._Wymagane = true;
            this.cmbKodZasilku.AddItemSeparator = ';';
            this.cmbKodZasilku.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmbKodZasilku.AutoCompletion = true;
            this.cmbKodZasilku.AutoDropDown = true;
            this.cmbKodZasilku.BtnSzukajVisible = true;
            this.cmbKodZasilku.Caption = "";
            this.cmbKodZasilku.CaptionHeight = 17;
            this.cmbKodZasilku.CaptionStyle = style1;
            this.cmbKodZasilku.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cmbKodZasilku.ColumnCaptionHeight = 17;
            this.cmbKodZasilku.ColumnFooterHeight = 17;
            this.cmbKodZasilku.ColumnWidth = 100;
            this.cmbKodZasilku.ContentHeight = 15;
            this.cmbKodZasilku.DataSource = this.bsSkladniki;
            this.cmbKodZasilku.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.cmbKodZasilku.DisplayMember = "KodSkl";
            this.cmbKodZasilku.DropDownWidth = 400;
            this.cmbKodZasilku.EditorBackColor = System.Drawing.SystemColors.Window;
            this.cmbKodZasilku.EditorFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmbKodZasilku.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbKodZasilku.EditorHeight = 15;
            this.cmbKodZasilku.EvenRowStyle = style2;
            this.cmbKodZasilku.ExtendRightColumn = true;
            this.cmbKodZasilku.FooterStyle = style3;
            this.cmbKodZasilku.HeadingStyle = style4;
            this.cmbKodZasilku.HighLightRowStyle = style5;
            this.cmbKodZasilku.Images.Add(((System.Drawing.Image)(resources.GetObject("cmbKodZasilku.Images"))));
            this.cmbKodZasilku.ItemHeight = 15;
            this.cmbKodZasilku.KolumnaOpisu = "NazwaSkr";
            this.cmbKodZasilku.KontrolkaOpisu = null;
            this.cmbKodZasilku.LimitToList = true;
            this.cmbKodZasilku.Location = new System.Drawing.Point(228, 12);
            this.cmbKodZasilku.MatchEntryTimeout = ((long)(2000));
            this.cmbKodZasilku.MaxDropDownItems = ((short)(15));
            this.cmbKodZasilku.MaxLength = 32767;
            this.cmbKodZasilku.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.cmbKodZasilku.Name = "cmbKodZasilku";
            this.cmbKodZasilku.NullText = null;
            this.cmbKodZasilku.OddRowStyle = style6;
            this.cmbKodZasilku.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbKodZasilku.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbKodZasilku.RowDivider.Color = System.Drawing.Color.DarkGray;
            this.cmbKodZasilku.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.cmbKodZasilku.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.cmbKodZasilku.SelectedStyle = style7;
            this.cmbKodZasilku.Size = new System.Drawing.Size(125, 21);
            this.cmbKodZasilku.Style = style8;
            this.cmbKodZasilku.SuperBack = true;
            this.cmbKodZasilku.TabIndex = 2;
            this.cmbKodZasilku.ValueMember = "KodSkl";
            this.cmbKodZasilku.BtnSzukajClick += new System.EventHandler(this.cmbKodZasilku_OnSzukajClick);
            this.cmbKodZasilku._CustomValidation += new Infra.Formy.ValidateControl(this.cmbKodZasilku__CustomValidation);
            this.cmbKodZasilku.PropBag = resources.GetString("cmbKodZasilku.PropBag");
            // 
            // bsSkladniki
            // 
            this.bsSkladniki.DataMember = "XSlSkPl";
            this.bsSkladniki.DataSource = this.ds;
            // 
            // cmbKodSkladnikaWyrownania
            // 
            this.cmbKodSkladnikaWyrownania._NazwaPola = "Kod składnika wyrównania";
            this.cmbKodSkladnikaWyrownania._PierwszaWartosc = -1;
            this.cmbKodSkladnikaWyrownania._Wymagane = true;
            this.cmbKodSkladnikaWyrownania.AddItemSeparator = ';';
            this.cmbKodSkladnikaWyrownania.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmbKodSkladnikaWyrownania.AutoCompletion = true;
            this.cmbKodSkladnikaWyrownania.AutoDropDown = true;
            this.cmbKodSkladnikaWyrownania.BtnSzukajVisible = true;
            this.cmbKodSkladnikaWyrownania.Caption = "";
            this.cmbKodSkladnikaWyrownania.CaptionHeight = 17;
            this.cmbKodSkladnikaWyrownania.CaptionStyle = style9;
            this.cmbKodSkladnikaWyrownania.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cmbKodSkladnikaWyrownania.ColumnCaptionHeight = 17;
            this.cmbKodSkladnikaWyrownania.ColumnFooterHeight = 17;
            this.cmbKodSkladnikaWyrownania.ColumnWidth = 100;
            this.cmbKodSkladnikaWyrownania.ContentHeight = 15;
            this.cmbKodSkladnikaWyrownania.DataMember = "XSlSkPl";
            this.cmbKodSkladnikaWyrownania.DataSource = this.ds;
            this.cmbKodSkladnikaWyrownania.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.cmbKodSkladnikaWyrownania.DisplayMember = "KodSkl";
            this.cmbKodSkladnikaWyrownania.DropDownWidth = 400;
            this.cmbKodSkladnikaWyrownania.EditorBackColor = System.Drawing.SystemColors.Window;
            this.cmbKodSkladnikaWyrownania.EditorFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmbKodSkladnikaWyrownania.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbKodSkladnikaWyrownania.EditorHeight = 15;
            this.cmbKodSkladnikaWyrownania.EvenRowStyle = style10;
            this.cmbKodSkladnikaWyrownania.ExtendRightColumn = true;
            this.cmbKodSkladnikaWyrownania.FooterStyle = style11;
            this.cmbKodSkladnikaWyrownania.HeadingStyle = style12;
            this.cmbKodSkladnikaWyrownania.HighLightRowStyle = style13;
            this.cmbKodSkladnikaWyrownania.Images.Add(((System.Drawing.Image)(resources.GetObject("cmbKodSkladnikaWyrownania.Images"))));
            this.cmbKodSkladnikaWyrownania.ItemHeight = 15;
            this.cmbKodSkladnikaWyrownania.KolumnaOpisu = "NazwaSkr";
            this.cmbKodSkladnikaWyrownania.KontrolkaOpisu = null;
            this.cmbKodSkladnikaWyrownania.LimitToList = true;
            this.cmbKodSkladnikaWyrownania.Location = new System.Drawing.Point(228, 39);
            this.cmbKodSkladnikaWyrownania.MatchEntryTimeout = ((long)(2000));
            this.cmbKodSkladnikaWyrownania.MaxDropDownItems = ((short)(5));
            this.cmbKodSkladnikaWyrownania.MaxLength = 32767;
            this.cmbKodSkladnikaWyrownania.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.cmbKodSkladnikaWyrownania.Name = "cmbKodSkladnikaWyrownania";
            this.cmbKodSkladnikaWyrownania.NullText = null;
            this.cmbKodSkladnikaWyrownania.OddRowStyle = style14;
            this.cmbKodSkladnikaWyrownania.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbKodSkladnikaWyrownania.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbKodSkladnikaWyrownania.RowDivider.Color = System.Drawing.Color.DarkGray;
            this.cmbKodSkladnikaWyrownania.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.cmbKodSkladnikaWyrownania.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.cmbKodSkladnikaWyrownania.SelectedStyle = style15;
            this.cmbKodSkladnikaWyrownania.Size = new System.Drawing.Size(125, 21);
            this.cmbKodSkladnikaWyrownania.Style = style16;
            this.cmbKodSkladnikaWyrownania.SuperBack = true;
            this.cmbKodSkladnikaWyrownania.TabIndex = 3;
            this.cmbKodSkladnikaWyrownania.ValueMember = "KodSkl";
            this.cmbKodSkladnikaWyrownania.BtnSzukajClick += new System.EventHandler(this.cmbKodSkladnikaWyrownania_BtnSzukajClick);
            this.cmbKodSkladnikaWyrownania._CustomValidation += new Infra.Formy.ValidateControl(this.cmbKodSkladnikaWyrownania__CustomValidation);
            this.cmbKodSkladnikaWyrownania.PropBag = resources.GetString("cmbKodSkladnikaWyrownania.PropBag");
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(208, 13);
            this.label2.TabIndex = 23;
            this.label2.Text = "Kod zasiłku wypłaconego do wyrównania:";
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(14, 42);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(204, 13);
            this.label11.TabIndex = 4;
            this.label11.Text = "Kod składnika wyrównania do wyliczenia:";
            // 
            // txtSkladnikWyrownania
            // 
            this.txtSkladnikWyrownania.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtSkladnikWyrownania.Location = new System.Drawing.Point(364, 39);
            this.txtSkladnikWyrownania.Name = "txtSkladnikWyrownania";
            this.txtSkladnikWyrownania.ReadOnly = true;
            this.txtSkladnikWyrownania.Size = new System.Drawing.Size(200, 20);
            this.txtSkladnikWyrownania.TabIndex = 18;
            this.txtSkladnikWyrownania.TabStop = false;
            // 
            // bsPowiazania
            // 
            this.bsPowiazania.AllowNew = false;
            this.bsPowiazania.DataMember = "XSlSkPlPowiazania";
            this.bsPowiazania.DataSource = this.ds;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnZamknij);
            this.panel2.Controls.Add(this.infraFormExtender1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 246);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(609, 37);
            this.panel2.TabIndex = 1;
            // 
            // btnZamknij
            // 
            this.btnZamknij.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZamknij.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnZamknij.Image = global::Infra.KP.Properties.Resources.button_OK;
            this.btnZamknij.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnZamknij.Location = new System.Drawing.Point(507, 6);
            this.btnZamknij.Name = "btnZamknij";
            this.btnZamknij.Size = new System.Drawing.Size(75, 23);
            this.btnZamknij.TabIndex = 3;
            this.btnZamknij.Text = "&Zamknij";
            this.btnZamknij.UseVisualStyleBackColor = true;
            this.btnZamknij.Click += new System.EventHandler(this.btnZamknij_Click);
            // 
            // infraFormExtender1
            // 
            this.infraFormExtender1.Location = new System.Drawing.Point(12, 9);
            this.infraFormExtender1.Name = "infraFormExtender1";
            this.infraFormExtender1.Size = new System.Drawing.Size(446, 16);
            this.infraFormExtender1.SupressKeyEvents = false;
            this.infraFormExtender1.TabIndex = 2;
            this.infraFormExtender1.TabStop = false;
            // 
            // FrmPlaZasilkiMinimalnyDefinicja
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnZamknij;
            this.ClientSize = new System.Drawing.Size(609, 283);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPlaZasilkiMinimalnyDefinicja";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Definiowanie powiązań składników";
            this.Load += new System.EventHandler(this.FrmPlaZasilkiMinimalnyDefinicja_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).EndInit();
            this.grBoxEd.ResumeLayout(false);
            this.grBoxEd.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbKodZasilku)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSkladniki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbKodSkladnikaWyrownania)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsPowiazania)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnAnuluj;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox grBoxEd;
        private System.Windows.Forms.TextBox txtSkladnikWyrownania;
        private Infra.Formy.InfraFormExtender infraFormExtender1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.BindingSource bsPowiazania;
        private System.Windows.Forms.BindingSource bsSkladniki;
        private Infra.Formy.InfraC1Combo cmbKodSkladnikaWyrownania;
        /// <summary>
        /// Dataset
        /// </summary>
        internal DSZasilekMinimalny ds;
        private System.Windows.Forms.TextBox txtKodZasilku;
        private Infra.Formy.InfraC1Combo cmbKodZasilku;
        private System.Windows.Forms.Button btnZamknij;
        private Infra.Formy.InfraFlexGrid flexG;
        private System.Windows.Forms.Button btnUsun;
        private System.Windows.Forms.Button btnDopisz;

    }
}
