namespace Infra.XInfra
{
    partial class FrmXParGlob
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmXParGlob));
            this.tlsToolStrip = new System.Windows.Forms.ToolStrip();
            this.tbtExpand = new System.Windows.Forms.ToolStripButton();
            this.tbtCollapse = new System.Windows.Forms.ToolStripButton();
            this.tltTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.dgMain = new Infra.Formy.InfraFlexGrid();
            this.dsParametry = new Infra.XInfra.DSXParGlob();
            this.ifeExtender = new Infra.Formy.InfraFormExtender(this.components);
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.edtFolder = new System.Windows.Forms.TextBox();
            this.cmbEdytorGrida = new System.Windows.Forms.ComboBox();
            this.bdsEdytorGrida = new System.Windows.Forms.BindingSource(this.components);
            this.pskEdytorGrida = new Infra.Formy.ProstySlownikKontrolka();
            this.edtTekst = new Infra.Formy.InfraTextBox();
            this.edtLiczba = new Infra.Formy.InfraTextBox();
            this.edtColor = new System.Windows.Forms.TextBox();
            this.edtHaslo = new System.Windows.Forms.TextBox();
            this.dlgColor = new System.Windows.Forms.ColorDialog();
            this.dlgFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.walForma = new Infra.Formy.WalidacjaFormy(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblKomentarz = new System.Windows.Forms.Label();
            this.tlsToolStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsParametry)).BeginInit();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bdsEdytorGrida)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtTekst)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLiczba)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlsToolStrip
            // 
            this.tlsToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.tlsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtExpand,
            this.tbtCollapse});
            this.tlsToolStrip.Location = new System.Drawing.Point(3, 0);
            this.tlsToolStrip.Name = "tlsToolStrip";
            this.tlsToolStrip.Size = new System.Drawing.Size(58, 25);
            this.tlsToolStrip.TabIndex = 0;
            // 
            // tbtExpand
            // 
            this.tbtExpand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtExpand.Image = ((System.Drawing.Image)(resources.GetObject("tbtExpand.Image")));
            this.tbtExpand.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtExpand.Name = "tbtExpand";
            this.tbtExpand.Size = new System.Drawing.Size(23, 22);
            this.tbtExpand.Text = "tbtExpand";
            this.tbtExpand.ToolTipText = "Rozwiń wszystkie wiersze";
            this.tbtExpand.Click += new System.EventHandler(this.tbtExpand_Click);
            // 
            // tbtCollapse
            // 
            this.tbtCollapse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtCollapse.Image = ((System.Drawing.Image)(resources.GetObject("tbtCollapse.Image")));
            this.tbtCollapse.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtCollapse.Name = "tbtCollapse";
            this.tbtCollapse.Size = new System.Drawing.Size(23, 22);
            this.tbtCollapse.Text = "tbtCollapse";
            this.tbtCollapse.ToolTipText = "Zwiń wszystkie wiersze";
            this.tbtCollapse.Click += new System.EventHandler(this.tbtCollapse_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnAnuluj);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 434);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(652, 37);
            this.panel1.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(489, 7);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Location = new System.Drawing.Point(570, 7);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 2;
            this.btnAnuluj.Text = "&Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
            // 
            // dgMain
            // 
            this.dgMain._EdycjaPoWejsciu = true;
            this.dgMain.AllowEditing = true;
            this.dgMain.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Nodes;
            this.dgMain.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Both;
            this.dgMain.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.dgMain.AutoSearchDelay = 5D;
            this.dgMain.ColumnInfo = resources.GetString("dgMain.ColumnInfo");
            this.dgMain.DataSource = this.dsParametry.XParGlob;
            this.dgMain.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.dgMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.dgMain.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.dgMain.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.dgMain.Location = new System.Drawing.Point(3, 32);
            this.dgMain.Name = "dgMain";
            this.dgMain.OriginalFilter = "";
            this.dgMain.Rows.Count = 2;
            this.dgMain.Rows.DefaultSize = 17;
            this.dgMain.Rows.Fixed = 2;
            this.dgMain.ShowSort = false;
            this.dgMain.Size = new System.Drawing.Size(646, 374);
            this.dgMain.StyleInfo = resources.GetString("dgMain.StyleInfo");
            this.dgMain.TabIndex = 0;
            this.dgMain.Tree.Column = 3;
            this.dgMain.Tree.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.dgMain.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.Lines | C1.Win.C1FlexGrid.TreeStyleFlags.Symbols | C1.Win.C1FlexGrid.TreeStyleFlags.Leaf;
            this.dgMain.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.dgMain_StartEdit);
            this.dgMain.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.dgMain_AfterEdit);
            this.dgMain.SetupEditor += new C1.Win.C1FlexGrid.RowColEventHandler(this.dgMain_SetupEditor);
            this.dgMain.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.dgMain_OwnerDrawCell);
            // 
            // dsParametry
            // 
            this.dsParametry.DataSetName = "DSXParGlob";
            this.dsParametry.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // ifeExtender
            // 
            this.ifeExtender.Location = new System.Drawing.Point(317, 181);
            this.ifeExtender.Name = "ifeExtender";
            this.ifeExtender.Size = new System.Drawing.Size(446, 16);
            this.ifeExtender.SupressKeyEvents = false;
            this.ifeExtender.TabIndex = 0;
            this.ifeExtender.TabStop = false;
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.tableLayoutPanel1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.edtFolder);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.cmbEdytorGrida);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.pskEdytorGrida);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.edtTekst);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.edtLiczba);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.edtColor);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.ifeExtender);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.edtHaslo);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(652, 409);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(652, 434);
            this.toolStripContainer1.TabIndex = 3;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.tlsToolStrip);
            // 
            // edtFolder
            // 
            this.edtFolder.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.edtFolder.Location = new System.Drawing.Point(245, 144);
            this.edtFolder.Name = "edtFolder";
            this.edtFolder.Size = new System.Drawing.Size(100, 13);
            this.edtFolder.TabIndex = 15;
            this.edtFolder.TabStop = false;
            this.edtFolder.Visible = false;
            this.edtFolder.Enter += new System.EventHandler(this.edtFolder_Enter);
            // 
            // cmbEdytorGrida
            // 
            this.cmbEdytorGrida.DataSource = this.bdsEdytorGrida;
            this.cmbEdytorGrida.DisplayMember = "Opis";
            this.cmbEdytorGrida.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEdytorGrida.Location = new System.Drawing.Point(205, 291);
            this.cmbEdytorGrida.Name = "cmbEdytorGrida";
            this.cmbEdytorGrida.Size = new System.Drawing.Size(155, 21);
            this.cmbEdytorGrida.TabIndex = 13;
            this.cmbEdytorGrida.ValueMember = "Kod";
            this.cmbEdytorGrida.Visible = false;
            // 
            // bdsEdytorGrida
            // 
            this.bdsEdytorGrida.DataSource = typeof(Infra.Typy.KodOpis);
            // 
            // pskEdytorGrida
            // 
            this.pskEdytorGrida._MaskaInfra = false;
            this.pskEdytorGrida.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.pskEdytorGrida.CzlonPo = "";
            this.pskEdytorGrida.CzlonPrzed = "";
            this.pskEdytorGrida.EditMask = null;
            this.pskEdytorGrida.EditorBackColor = System.Drawing.SystemColors.Window;
            this.pskEdytorGrida.KlasaDziedzinowa = null;
            this.pskEdytorGrida.Location = new System.Drawing.Point(152, 227);
            this.pskEdytorGrida.MaxLength = 32767;
            this.pskEdytorGrida.Name = "pskEdytorGrida";
            this.pskEdytorGrida.NullText = null;
            this.pskEdytorGrida.PlikDLL = null;
            this.pskEdytorGrida.Size = new System.Drawing.Size(118, 20);
            this.pskEdytorGrida.StosunekDlugosci = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.pskEdytorGrida.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskEdytorGrida.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskEdytorGrida.TabIndex = 14;
            this.pskEdytorGrida.Visible = false;
            this.pskEdytorGrida.Wartosc = null;
            this.pskEdytorGrida.OnSzukajClick += new Infra.Formy.Szukaj(this.pskEdytorGrida_OnSzukajClick);
            // 
            // edtTekst
            // 
            this.edtTekst._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.edtTekst._NazwaPola = "";
            this.edtTekst._PoleWymagane = false;
            this.edtTekst._PowiekszajPierwszaLitere = false;
            this.edtTekst._WyswietlajBledy = false;
            this.edtTekst.EditMask = null;
            this.edtTekst.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.edtTekst.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.edtTekst.ErrorInfo.ShowErrorMessage = false;
            this.edtTekst.Location = new System.Drawing.Point(329, 240);
            this.edtTekst.MaxLength = 512;
            this.edtTekst.Name = "edtTekst";
            this.edtTekst.NullText = null;
            this.edtTekst.Size = new System.Drawing.Size(163, 20);
            this.edtTekst.TabIndex = 7;
            this.edtTekst.Tag = null;
            this.edtTekst.Value = "";
            this.edtTekst.Visible = false;
            // 
            // edtLiczba
            // 
            this.edtLiczba._AktualizujWartosc = false;
            this.edtLiczba._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.edtLiczba._NazwaPola = "";
            this.edtLiczba._PoleWymagane = false;
            this.edtLiczba._PowiekszajPierwszaLitere = false;
            this.edtLiczba._WyswietlajBledy = false;
            this.edtLiczba.EditMask = null;
            this.edtLiczba.EmptyAsNull = true;
            this.edtLiczba.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.edtLiczba.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.edtLiczba.ErrorInfo.ShowErrorMessage = false;
            this.edtLiczba.Location = new System.Drawing.Point(330, 201);
            this.edtLiczba.Name = "edtLiczba";
            this.edtLiczba.NullText = "edtLiczba";
            this.edtLiczba.Size = new System.Drawing.Size(162, 20);
            this.edtLiczba.TabIndex = 6;
            this.edtLiczba.Tag = null;
            this.edtLiczba.TextDetached = false;
            this.edtLiczba.Value = "edtLiczba";
            this.edtLiczba.Visible = false;
            // 
            // edtColor
            // 
            this.edtColor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.edtColor.Location = new System.Drawing.Point(245, 106);
            this.edtColor.Name = "edtColor";
            this.edtColor.Size = new System.Drawing.Size(100, 13);
            this.edtColor.TabIndex = 5;
            this.edtColor.TabStop = false;
            this.edtColor.Visible = false;
            this.edtColor.Enter += new System.EventHandler(this.edtColor_Enter);
            // 
            // edtHaslo
            // 
            this.edtHaslo.Location = new System.Drawing.Point(305, 118);
            this.edtHaslo.Name = "edtHaslo";
            this.edtHaslo.Size = new System.Drawing.Size(100, 20);
            this.edtHaslo.TabIndex = 17;
            this.edtHaslo.UseSystemPasswordChar = true;
            // 
            // walForma
            // 
            this.walForma.Forma = null;
            this.walForma._CustomValidation += new Infra.Formy.ValidateControl(this.walForma__CustomValidation);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.dgMain, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblKomentarz, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(652, 409);
            this.tableLayoutPanel1.TabIndex = 18;
            // 
            // lblKomentarz
            // 
            this.lblKomentarz.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblKomentarz.AutoSize = true;
            this.lblKomentarz.Location = new System.Drawing.Point(8, 8);
            this.lblKomentarz.Margin = new System.Windows.Forms.Padding(8);
            this.lblKomentarz.Name = "lblKomentarz";
            this.lblKomentarz.Size = new System.Drawing.Size(636, 13);
            this.lblKomentarz.TabIndex = 1;
            this.lblKomentarz.Text = "Parametry systemu";
            this.lblKomentarz.Visible = false;
            // 
            // FrmXParGlob
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnuluj;
            this.ClientSize = new System.Drawing.Size(652, 471);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.panel1);
            this.Name = "FrmXParGlob";
            this.Text = "Parametry aplikacji INFRA";
            this.Load += new System.EventHandler(this.FrmXWydrukiPar_Load);
            this.tlsToolStrip.ResumeLayout(false);
            this.tlsToolStrip.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsParametry)).EndInit();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bdsEdytorGrida)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtTekst)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLiczba)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolStrip tlsToolStrip;
        private System.Windows.Forms.ToolStripButton tbtExpand;
        private System.Windows.Forms.ToolStripButton tbtCollapse;
        private System.Windows.Forms.ToolTip tltTip;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAnuluj;
        private Infra.Formy.InfraFlexGrid dgMain;
        private Infra.Formy.InfraFormExtender ifeExtender;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private DSXParGlob dsParametry;
        private System.Windows.Forms.ColorDialog dlgColor;
        private System.Windows.Forms.TextBox edtColor;
        private Infra.Formy.InfraTextBox edtLiczba;
        private Infra.Formy.InfraTextBox edtTekst;
        private System.Windows.Forms.ComboBox cmbEdytorGrida;
        private Infra.Formy.ProstySlownikKontrolka pskEdytorGrida;
        private System.Windows.Forms.BindingSource bdsEdytorGrida;
        private System.Windows.Forms.FolderBrowserDialog dlgFolder;
        private System.Windows.Forms.TextBox edtFolder;
        private Infra.Formy.WalidacjaFormy walForma;
        private System.Windows.Forms.TextBox edtHaslo;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblKomentarz;
    }
}
