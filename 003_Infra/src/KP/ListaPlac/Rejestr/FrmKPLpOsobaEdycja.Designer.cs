namespace Infra.KP.ListaPlac.Rejestr
{
    partial class FrmKPLpOsobaEdycja
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmKPLpOsobaEdycja));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtKomorka = new System.Windows.Forms.TextBox();
            this.txtStanowisko = new System.Windows.Forms.TextBox();
            this.txtEtat = new System.Windows.Forms.TextBox();
            this.ucWarunkiUmowyPanel1 = new Infra.KP.Komponent.UCWarunkiUmowyPanel();
            this.pnlSkladniki = new System.Windows.Forms.Panel();
            this.dg = new Infra.Formy.InfraFlexGrid();
            this.bds = new System.Windows.Forms.BindingSource(this.components);
            this.ds = new Infra.KP.ListaPlac.Rejestr.DSKPLpOsobaEdycja();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblRazemOpis = new System.Windows.Forms.Label();
            this.txtRazemDodatki = new Infra.Formy.InfraTextBox();
            this.txtRazemBrutto = new Infra.Formy.InfraTextBox();
            this.txtRazemPotracenia = new Infra.Formy.InfraTextBox();
            this.txtGotowka = new Infra.Formy.InfraTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtDoWyplaty = new Infra.Formy.InfraTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.dgPrzelewy = new Infra.Formy.InfraFlexGrid();
            this.bdsPrzelewy = new System.Windows.Forms.BindingSource(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlPrzyciski = new System.Windows.Forms.FlowLayoutPanel();
            this.btnDrukuj = new System.Windows.Forms.Button();
            this.btnPrzeniesK = new Infra.Formy.DropDownButton();
            this.btnOblicz = new Infra.Formy.DropDownButton();
            this.btnWyczysc = new System.Windows.Forms.Button();
            this.btnUsun = new System.Windows.Forms.Button();
            this.btnZmien = new System.Windows.Forms.Button();
            this.btnNowy = new System.Windows.Forms.Button();
            this.btnGeneruj = new System.Windows.Forms.Button();
            this.btnZmienWeWszystkich = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbWaluta = new System.Windows.Forms.ComboBox();
            this.bdsWaluty = new System.Windows.Forms.BindingSource(this.components);
            this.tblSkladniki = new System.Windows.Forms.TableLayoutPanel();
            this.lblKomunikat = new System.Windows.Forms.Label();
            this.umowaZakonczonaLabel = new System.Windows.Forms.Label();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.panelFormularz.SuspendLayout();
            this.panelNazwiskoImiona.SuspendLayout();
            this.groupNazwiskoImiona.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bdsWybraneOsoby)).BeginInit();
            this.pnlSkladniki.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel5.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRazemDodatki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRazemBrutto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRazemPotracenia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGotowka)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDoWyplaty)).BeginInit();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgPrzelewy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsPrzelewy)).BeginInit();
            this.panel2.SuspendLayout();
            this.pnlPrzyciski.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bdsWaluty)).BeginInit();
            this.tblSkladniki.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer
            // 
            this.toolStripContainer.BottomToolStripPanelVisible = true;
            this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(945, 568);
            this.toolStripContainer.Size = new System.Drawing.Size(945, 640);
            this.toolStripContainer.TopToolStripPanelVisible = true;
            // 
            // panelFormularz
            // 
            this.panelFormularz.Controls.Add(this.tblSkladniki);
            this.panelFormularz.Controls.Add(this.panel2);
            this.panelFormularz.Controls.Add(this.tableLayoutPanel2);
            this.panelFormularz.Size = new System.Drawing.Size(945, 468);
            // 
            // panelNazwiskoImiona
            // 
            this.panelNazwiskoImiona.Size = new System.Drawing.Size(945, 100);
            // 
            // groupNazwiskoImiona
            // 
            this.groupNazwiskoImiona.Controls.Add(this.umowaZakonczonaLabel);
            this.groupNazwiskoImiona.Controls.Add(this.label1);
            this.groupNazwiskoImiona.Controls.Add(this.label2);
            this.groupNazwiskoImiona.Controls.Add(this.label3);
            this.groupNazwiskoImiona.Controls.Add(this.txtStanowisko);
            this.groupNazwiskoImiona.Controls.Add(this.txtEtat);
            this.groupNazwiskoImiona.Controls.Add(this.txtKomorka);
            this.groupNazwiskoImiona.Size = new System.Drawing.Size(945, 100);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.txtKomorka, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.txtEtat, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.txtStanowisko, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.label3, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.label2, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.label1, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.umowaZakonczonaLabel, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.infraFormExtender, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.labelNazwisko, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.labelImiona, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.labelNrEwid, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.txtNrEwid, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.txtNazwisko, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.txtImie1, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.txtImie2, 0);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(542, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Komórka:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(542, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Stanowisko:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(542, 74);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Etat:";
            // 
            // txtKomorka
            // 
            this.txtKomorka.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKomorka.Location = new System.Drawing.Point(613, 21);
            this.txtKomorka.Name = "txtKomorka";
            this.txtKomorka.ReadOnly = true;
            this.txtKomorka.Size = new System.Drawing.Size(320, 20);
            this.txtKomorka.TabIndex = 11;
            this.txtKomorka.TabStop = false;
            // 
            // txtStanowisko
            // 
            this.txtStanowisko.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStanowisko.Location = new System.Drawing.Point(613, 45);
            this.txtStanowisko.Name = "txtStanowisko";
            this.txtStanowisko.ReadOnly = true;
            this.txtStanowisko.Size = new System.Drawing.Size(320, 20);
            this.txtStanowisko.TabIndex = 12;
            this.txtStanowisko.TabStop = false;
            // 
            // txtEtat
            // 
            this.txtEtat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEtat.Location = new System.Drawing.Point(613, 71);
            this.txtEtat.Name = "txtEtat";
            this.txtEtat.ReadOnly = true;
            this.txtEtat.Size = new System.Drawing.Size(320, 20);
            this.txtEtat.TabIndex = 13;
            this.txtEtat.TabStop = false;
            // 
            // ucWarunkiUmowyPanel1
            // 
            this.ucWarunkiUmowyPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ucWarunkiUmowyPanel1.HelpMoznaZmienicUmowe = false;
            this.ucWarunkiUmowyPanel1.Location = new System.Drawing.Point(3, 3);
            this.ucWarunkiUmowyPanel1.Name = "ucWarunkiUmowyPanel1";
            this.ucWarunkiUmowyPanel1.Size = new System.Drawing.Size(685, 26);
            this.ucWarunkiUmowyPanel1.TabIndex = 0;
            this.ucWarunkiUmowyPanel1.Uprawnienia = null;
            this.ucWarunkiUmowyPanel1.WybranaOsoba = null;
            this.ucWarunkiUmowyPanel1.WybranaUmowa = null;
            this.ucWarunkiUmowyPanel1.WybranaUmowaId = null;
            // 
            // pnlSkladniki
            // 
            this.pnlSkladniki.Controls.Add(this.dg);
            this.pnlSkladniki.Controls.Add(this.panel3);
            this.pnlSkladniki.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSkladniki.Location = new System.Drawing.Point(3, 3);
            this.pnlSkladniki.Name = "pnlSkladniki";
            this.pnlSkladniki.Size = new System.Drawing.Size(939, 385);
            this.pnlSkladniki.TabIndex = 1;
            // 
            // dg
            // 
            this.dg.AutoSearchDelay = 5D;
            this.dg.ColumnInfo = resources.GetString("dg.ColumnInfo");
            this.dg.DataSource = this.bds;
            this.dg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.dg.FiltrIgnorujKolumne = null;
            this.dg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.dg.Location = new System.Drawing.Point(0, 0);
            this.dg.Name = "dg";
            this.dg.OriginalFilter = "";
            this.dg.Rows.Count = 2;
            this.dg.Rows.DefaultSize = 17;
            this.dg.Rows.Fixed = 2;
            this.dg.Size = new System.Drawing.Size(939, 248);
            this.dg.StyleInfo = resources.GetString("dg.StyleInfo");
            this.dg.TabIndex = 1;
            this.dg.AfterSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.dg_AfterSort);
            this.dg.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.dg_OwnerDrawCell);
            // 
            // bds
            // 
            this.bds.DataMember = "KPWyplatySkladniki";
            this.bds.DataSource = this.ds;
            this.bds.Filter = "";
            this.bds.CurrentChanged += new System.EventHandler(this.bds_CurrentChanged);
            this.bds.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.bds_ListChanged);
            // 
            // ds
            // 
            this.ds.DataSetName = "DSKPLpOsobaEdycja";
            this.ds.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Controls.Add(this.txtGotowka);
            this.panel3.Controls.Add(this.label9);
            this.panel3.Controls.Add(this.txtDoWyplaty);
            this.panel3.Controls.Add(this.label8);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 248);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(939, 137);
            this.panel3.TabIndex = 0;
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.tableLayoutPanel1);
            this.panel5.Location = new System.Drawing.Point(7, 4);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(517, 30);
            this.panel5.TabIndex = 14;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Controls.Add(this.label5, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label6, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.label7, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblRazemOpis, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtRazemDodatki, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtRazemBrutto, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtRazemPotracenia, 4, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(515, 28);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(54, 7);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(38, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Brutto:";
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(198, 7);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(61, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Potrącenia:";
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(365, 7);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Dodatki:";
            // 
            // lblRazemOpis
            // 
            this.lblRazemOpis.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblRazemOpis.AutoSize = true;
            this.lblRazemOpis.Location = new System.Drawing.Point(3, 7);
            this.lblRazemOpis.Name = "lblRazemOpis";
            this.lblRazemOpis.Size = new System.Drawing.Size(45, 13);
            this.lblRazemOpis.TabIndex = 1;
            this.lblRazemOpis.Text = "RAZEM";
            // 
            // txtRazemDodatki
            // 
            this.txtRazemDodatki._AktualizujWartosc = false;
            this.txtRazemDodatki._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtRazemDodatki._NazwaPola = "";
            this.txtRazemDodatki._PoleWymagane = true;
            this.txtRazemDodatki._PowiekszajPierwszaLitere = false;
            this.txtRazemDodatki.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRazemDodatki.CustomFormat = "0.00";
            this.txtRazemDodatki.DataType = typeof(decimal);
            this.txtRazemDodatki.EditMask = null;
            this.txtRazemDodatki.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtRazemDodatki.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtRazemDodatki.ErrorInfo.ShowErrorMessage = false;
            this.txtRazemDodatki.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtRazemDodatki.Location = new System.Drawing.Point(415, 6);
            this.txtRazemDodatki.Name = "txtRazemDodatki";
            this.txtRazemDodatki.NullText = null;
            this.txtRazemDodatki.ReadOnly = true;
            this.txtRazemDodatki.Size = new System.Drawing.Size(100, 20);
            this.txtRazemDodatki.TabIndex = 9;
            this.txtRazemDodatki.TabStop = false;
            this.txtRazemDodatki.Tag = null;
            this.txtRazemDodatki.TextDetached = false;
            // 
            // txtRazemBrutto
            // 
            this.txtRazemBrutto._AktualizujWartosc = false;
            this.txtRazemBrutto._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtRazemBrutto._NazwaPola = "";
            this.txtRazemBrutto._PoleWymagane = true;
            this.txtRazemBrutto._PowiekszajPierwszaLitere = false;
            this.txtRazemBrutto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRazemBrutto.CustomFormat = "0.00";
            this.txtRazemBrutto.DataType = typeof(decimal);
            this.txtRazemBrutto.EditMask = null;
            this.txtRazemBrutto.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtRazemBrutto.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtRazemBrutto.ErrorInfo.ShowErrorMessage = false;
            this.txtRazemBrutto.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtRazemBrutto.Location = new System.Drawing.Point(95, 6);
            this.txtRazemBrutto.Name = "txtRazemBrutto";
            this.txtRazemBrutto.NullText = null;
            this.txtRazemBrutto.ReadOnly = true;
            this.txtRazemBrutto.Size = new System.Drawing.Size(100, 20);
            this.txtRazemBrutto.TabIndex = 7;
            this.txtRazemBrutto.TabStop = false;
            this.txtRazemBrutto.Tag = null;
            this.txtRazemBrutto.TextDetached = false;
            // 
            // txtRazemPotracenia
            // 
            this.txtRazemPotracenia._AktualizujWartosc = false;
            this.txtRazemPotracenia._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtRazemPotracenia._NazwaPola = "";
            this.txtRazemPotracenia._PoleWymagane = true;
            this.txtRazemPotracenia._PowiekszajPierwszaLitere = false;
            this.txtRazemPotracenia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRazemPotracenia.CustomFormat = "0.00";
            this.txtRazemPotracenia.DataType = typeof(decimal);
            this.txtRazemPotracenia.EditMask = null;
            this.txtRazemPotracenia.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtRazemPotracenia.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtRazemPotracenia.ErrorInfo.ShowErrorMessage = false;
            this.txtRazemPotracenia.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtRazemPotracenia.Location = new System.Drawing.Point(262, 6);
            this.txtRazemPotracenia.Name = "txtRazemPotracenia";
            this.txtRazemPotracenia.NullText = null;
            this.txtRazemPotracenia.ReadOnly = true;
            this.txtRazemPotracenia.Size = new System.Drawing.Size(100, 20);
            this.txtRazemPotracenia.TabIndex = 8;
            this.txtRazemPotracenia.TabStop = false;
            this.txtRazemPotracenia.Tag = null;
            this.txtRazemPotracenia.TextDetached = false;
            // 
            // txtGotowka
            // 
            this.txtGotowka._AktualizujWartosc = false;
            this.txtGotowka._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtGotowka._NazwaPola = "";
            this.txtGotowka._PoleWymagane = true;
            this.txtGotowka._PowiekszajPierwszaLitere = false;
            this.txtGotowka.CustomFormat = "0.00";
            this.txtGotowka.DataType = typeof(decimal);
            this.txtGotowka.EditMask = null;
            this.txtGotowka.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtGotowka.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtGotowka.ErrorInfo.ShowErrorMessage = false;
            this.txtGotowka.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtGotowka.Location = new System.Drawing.Point(769, 9);
            this.txtGotowka.Name = "txtGotowka";
            this.txtGotowka.NullText = null;
            this.txtGotowka.ReadOnly = true;
            this.txtGotowka.Size = new System.Drawing.Size(103, 20);
            this.txtGotowka.TabIndex = 13;
            this.txtGotowka.TabStop = false;
            this.txtGotowka.Tag = null;
            this.txtGotowka.TextDetached = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(710, 12);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 13);
            this.label9.TabIndex = 12;
            this.label9.Text = "Gotówka:";
            // 
            // txtDoWyplaty
            // 
            this.txtDoWyplaty._AktualizujWartosc = false;
            this.txtDoWyplaty._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtDoWyplaty._NazwaPola = "";
            this.txtDoWyplaty._PoleWymagane = true;
            this.txtDoWyplaty._PowiekszajPierwszaLitere = false;
            this.txtDoWyplaty.CustomFormat = "0.00";
            this.txtDoWyplaty.DataType = typeof(decimal);
            this.txtDoWyplaty.EditMask = null;
            this.txtDoWyplaty.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtDoWyplaty.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtDoWyplaty.ErrorInfo.ShowErrorMessage = false;
            this.txtDoWyplaty.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtDoWyplaty.Location = new System.Drawing.Point(601, 9);
            this.txtDoWyplaty.Name = "txtDoWyplaty";
            this.txtDoWyplaty.NullText = null;
            this.txtDoWyplaty.ReadOnly = true;
            this.txtDoWyplaty.Size = new System.Drawing.Size(103, 20);
            this.txtDoWyplaty.TabIndex = 11;
            this.txtDoWyplaty.TabStop = false;
            this.txtDoWyplaty.Tag = null;
            this.txtDoWyplaty.TextDetached = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(530, 12);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 13);
            this.label8.TabIndex = 10;
            this.label8.Text = "Do wypłaty:";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.dgPrzelewy);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(0, 38);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(939, 99);
            this.panel4.TabIndex = 0;
            // 
            // dgPrzelewy
            // 
            this.dgPrzelewy.AutoSearchDelay = 5D;
            this.dgPrzelewy.ColumnInfo = resources.GetString("dgPrzelewy.ColumnInfo");
            this.dgPrzelewy.DataSource = this.bdsPrzelewy;
            this.dgPrzelewy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgPrzelewy.FiltrIgnorujKolumne = null;
            this.dgPrzelewy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.dgPrzelewy.Location = new System.Drawing.Point(0, 0);
            this.dgPrzelewy.Name = "dgPrzelewy";
            this.dgPrzelewy.OriginalFilter = "";
            this.dgPrzelewy.Rows.Count = 2;
            this.dgPrzelewy.Rows.DefaultSize = 17;
            this.dgPrzelewy.Rows.Fixed = 2;
            this.dgPrzelewy.Size = new System.Drawing.Size(939, 99);
            this.dgPrzelewy.StyleInfo = resources.GetString("dgPrzelewy.StyleInfo");
            this.dgPrzelewy.TabIndex = 0;
            // 
            // bdsPrzelewy
            // 
            this.bdsPrzelewy.DataMember = "KPWyplatyPrzelewy";
            this.bdsPrzelewy.DataSource = this.ds;
            this.bdsPrzelewy.Filter = "";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pnlPrzyciski);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 436);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(945, 32);
            this.panel2.TabIndex = 2;
            // 
            // pnlPrzyciski
            // 
            this.pnlPrzyciski.Controls.Add(this.btnDrukuj);
            this.pnlPrzyciski.Controls.Add(this.btnPrzeniesK);
            this.pnlPrzyciski.Controls.Add(this.btnOblicz);
            this.pnlPrzyciski.Controls.Add(this.btnWyczysc);
            this.pnlPrzyciski.Controls.Add(this.btnUsun);
            this.pnlPrzyciski.Controls.Add(this.btnZmien);
            this.pnlPrzyciski.Controls.Add(this.btnNowy);
            this.pnlPrzyciski.Controls.Add(this.btnGeneruj);
            this.pnlPrzyciski.Controls.Add(this.btnZmienWeWszystkich);
            this.pnlPrzyciski.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPrzyciski.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlPrzyciski.Location = new System.Drawing.Point(0, 0);
            this.pnlPrzyciski.Name = "pnlPrzyciski";
            this.pnlPrzyciski.Size = new System.Drawing.Size(945, 32);
            this.pnlPrzyciski.TabIndex = 0;
            // 
            // btnDrukuj
            // 
            this.btnDrukuj.Image = global::Infra.KP.Properties.Resources.Drukowanie;
            this.btnDrukuj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDrukuj.Location = new System.Drawing.Point(867, 3);
            this.btnDrukuj.Name = "btnDrukuj";
            this.btnDrukuj.Size = new System.Drawing.Size(75, 23);
            this.btnDrukuj.TabIndex = 6;
            this.btnDrukuj.Text = "&Drukuj";
            this.btnDrukuj.UseVisualStyleBackColor = true;
            this.btnDrukuj.Click += new System.EventHandler(this.btnDrukuj_Click);
            // 
            // btnPrzeniesK
            // 
            this.btnPrzeniesK.ButtonText = "&Przenieś";
            this.btnPrzeniesK.Commands = new string[] {
        "Przenieś wszystkie skł&adniki",
        "Przenieś &bieżący składnik"};
            this.btnPrzeniesK.Enabled = false;
            this.btnPrzeniesK.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPrzeniesK.Location = new System.Drawing.Point(786, 3);
            this.btnPrzeniesK.Name = "btnPrzeniesK";
            this.btnPrzeniesK.Size = new System.Drawing.Size(75, 23);
            this.btnPrzeniesK.TabIndex = 8;
            this.btnPrzeniesK.Text = "&Przenieś";
            this.btnPrzeniesK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPrzeniesK.UseVisualStyleBackColor = true;
            this.btnPrzeniesK.ZawszeRozwijajMenu = true;
            this.btnPrzeniesK.CommandClick += new Infra.Formy.DropDownButton.DropDownClick(this.btnPrzeniesK_CommandClick);
            // 
            // btnOblicz
            // 
            this.btnOblicz.ButtonText = "&Oblicz";
            this.btnOblicz.Commands = new string[] {
        "Oblicz &wypłatę",
        "Oblicz &przelewy"};
            this.btnOblicz.Image = global::Infra.KP.Properties.Resources.generuj;
            this.btnOblicz.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOblicz.Location = new System.Drawing.Point(705, 3);
            this.btnOblicz.Name = "btnOblicz";
            this.btnOblicz.Size = new System.Drawing.Size(75, 23);
            this.btnOblicz.TabIndex = 4;
            this.btnOblicz.Text = "&Oblicz";
            this.btnOblicz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOblicz.UseVisualStyleBackColor = true;
            this.btnOblicz.ZawszeRozwijajMenu = true;
            this.btnOblicz.CommandClick += new Infra.Formy.DropDownButton.DropDownClick(this.btnOblicz_CommandClick);
            // 
            // btnWyczysc
            // 
            this.btnWyczysc.Enabled = false;
            this.btnWyczysc.Location = new System.Drawing.Point(624, 3);
            this.btnWyczysc.Name = "btnWyczysc";
            this.btnWyczysc.Size = new System.Drawing.Size(75, 23);
            this.btnWyczysc.TabIndex = 3;
            this.btnWyczysc.Text = "&Wyczyść";
            this.btnWyczysc.UseVisualStyleBackColor = true;
            this.btnWyczysc.Click += new System.EventHandler(this.btnWyczysc_Click);
            // 
            // btnUsun
            // 
            this.btnUsun.Enabled = false;
            this.btnUsun.Image = global::Infra.KP.Properties.Resources.Usuwanie;
            this.btnUsun.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnUsun.Location = new System.Drawing.Point(543, 3);
            this.btnUsun.Name = "btnUsun";
            this.btnUsun.Size = new System.Drawing.Size(75, 23);
            this.btnUsun.TabIndex = 2;
            this.btnUsun.Text = "&Usuń";
            this.btnUsun.UseVisualStyleBackColor = true;
            this.btnUsun.Click += new System.EventHandler(this.btnUsun_Click);
            // 
            // btnZmien
            // 
            this.btnZmien.Enabled = false;
            this.btnZmien.Image = global::Infra.KP.Properties.Resources.Modyfikacja;
            this.btnZmien.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnZmien.Location = new System.Drawing.Point(462, 3);
            this.btnZmien.Name = "btnZmien";
            this.btnZmien.Size = new System.Drawing.Size(75, 23);
            this.btnZmien.TabIndex = 1;
            this.btnZmien.Text = "&Zmień";
            this.btnZmien.UseVisualStyleBackColor = true;
            this.btnZmien.Click += new System.EventHandler(this.btnZmien_Click);
            // 
            // btnNowy
            // 
            this.btnNowy.Image = global::Infra.KP.Properties.Resources.Dopisywanie;
            this.btnNowy.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnNowy.Location = new System.Drawing.Point(381, 3);
            this.btnNowy.Name = "btnNowy";
            this.btnNowy.Size = new System.Drawing.Size(75, 23);
            this.btnNowy.TabIndex = 0;
            this.btnNowy.Text = "&Nowy";
            this.btnNowy.UseVisualStyleBackColor = true;
            this.btnNowy.Click += new System.EventHandler(this.btnNowy_Click);
            // 
            // btnGeneruj
            // 
            this.btnGeneruj.Image = global::Infra.KP.Properties.Resources.generuj;
            this.btnGeneruj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnGeneruj.Location = new System.Drawing.Point(300, 3);
            this.btnGeneruj.Name = "btnGeneruj";
            this.btnGeneruj.Size = new System.Drawing.Size(75, 23);
            this.btnGeneruj.TabIndex = 7;
            this.btnGeneruj.Text = "&Generuj";
            this.btnGeneruj.UseVisualStyleBackColor = true;
            this.btnGeneruj.Click += new System.EventHandler(this.btnGeneruj_Click);
            // 
            // btnZmienWeWszystkich
            // 
            this.btnZmienWeWszystkich.Image = global::Infra.KP.Properties.Resources.generuj;
            this.btnZmienWeWszystkich.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnZmienWeWszystkich.Location = new System.Drawing.Point(44, 3);
            this.btnZmienWeWszystkich.Name = "btnZmienWeWszystkich";
            this.btnZmienWeWszystkich.Size = new System.Drawing.Size(250, 23);
            this.btnZmienWeWszystkich.TabIndex = 9;
            this.btnZmienWeWszystkich.Text = "Z&amień konto we wszystkich składnikach";
            this.btnZmienWeWszystkich.UseVisualStyleBackColor = true;
            this.btnZmienWeWszystkich.Click += new System.EventHandler(this.btnZmienWeWszystkich_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel2.Controls.Add(this.ucWarunkiUmowyPanel1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label4, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.cmbWaluta, 2, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(945, 32);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(694, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(98, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Waluta prezentacji:";
            // 
            // cmbWaluta
            // 
            this.cmbWaluta.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbWaluta.DataSource = this.bdsWaluty;
            this.cmbWaluta.DisplayMember = "Opis";
            this.cmbWaluta.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWaluta.FormattingEnabled = true;
            this.cmbWaluta.Location = new System.Drawing.Point(798, 5);
            this.cmbWaluta.Name = "cmbWaluta";
            this.cmbWaluta.Size = new System.Drawing.Size(144, 21);
            this.cmbWaluta.TabIndex = 2;
            this.cmbWaluta.ValueMember = "Kod";
            // 
            // bdsWaluty
            // 
            this.bdsWaluty.DataSource = typeof(Infra.Typy.KodOpis);
            this.bdsWaluty.CurrentChanged += new System.EventHandler(this.bdsWaluty_CurrentChanged);
            // 
            // tblSkladniki
            // 
            this.tblSkladniki.ColumnCount = 1;
            this.tblSkladniki.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblSkladniki.Controls.Add(this.pnlSkladniki, 0, 0);
            this.tblSkladniki.Controls.Add(this.lblKomunikat, 0, 1);
            this.tblSkladniki.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblSkladniki.Location = new System.Drawing.Point(0, 32);
            this.tblSkladniki.Margin = new System.Windows.Forms.Padding(0);
            this.tblSkladniki.Name = "tblSkladniki";
            this.tblSkladniki.RowCount = 2;
            this.tblSkladniki.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblSkladniki.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblSkladniki.Size = new System.Drawing.Size(945, 404);
            this.tblSkladniki.TabIndex = 4;
            // 
            // lblKomunikat
            // 
            this.lblKomunikat.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblKomunikat.AutoSize = true;
            this.lblKomunikat.Location = new System.Drawing.Point(387, 391);
            this.lblKomunikat.Name = "lblKomunikat";
            this.lblKomunikat.Size = new System.Drawing.Size(171, 13);
            this.lblKomunikat.TabIndex = 2;
            this.lblKomunikat.Text = "Osoba nie występuje na liście płac";
            this.lblKomunikat.Visible = false;
            // 
            // umowaZakonczonaLabel
            // 
            this.umowaZakonczonaLabel.AutoSize = true;
            this.umowaZakonczonaLabel.BackColor = System.Drawing.Color.Coral;
            this.umowaZakonczonaLabel.Location = new System.Drawing.Point(228, 20);
            this.umowaZakonczonaLabel.Name = "umowaZakonczonaLabel";
            this.umowaZakonczonaLabel.Size = new System.Drawing.Size(196, 13);
            this.umowaZakonczonaLabel.TabIndex = 14;
            this.umowaZakonczonaLabel.Text = "Umowa nieaktualna w miesiącu wypłaty";
            this.umowaZakonczonaLabel.Visible = false;
            // 
            // FrmKPLpOsobaEdycja
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(945, 664);
            this.Name = "FrmKPLpOsobaEdycja";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Aktualizacja listy płac pracownika";
            this.Load += new System.EventHandler(this.FrmKPLpOsobaEdycja_Load);
            this.Shown += new System.EventHandler(this.FrmKPLpOsobaEdycja_Shown);
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.panelFormularz.ResumeLayout(false);
            this.panelFormularz.PerformLayout();
            this.panelNazwiskoImiona.ResumeLayout(false);
            this.groupNazwiskoImiona.ResumeLayout(false);
            this.groupNazwiskoImiona.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bdsWybraneOsoby)).EndInit();
            this.pnlSkladniki.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRazemDodatki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRazemBrutto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRazemPotracenia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGotowka)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDoWyplaty)).EndInit();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgPrzelewy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsPrzelewy)).EndInit();
            this.panel2.ResumeLayout(false);
            this.pnlPrzyciski.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bdsWaluty)).EndInit();
            this.tblSkladniki.ResumeLayout(false);
            this.tblSkladniki.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtStanowisko;
        private System.Windows.Forms.TextBox txtEtat;
        private System.Windows.Forms.TextBox txtKomorka;
        private Infra.KP.Komponent.UCWarunkiUmowyPanel ucWarunkiUmowyPanel1;
        private System.Windows.Forms.Panel pnlSkladniki;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private Infra.Formy.InfraFlexGrid dg;
        private System.Windows.Forms.BindingSource bds;
        private DSKPLpOsobaEdycja ds;
        private System.Windows.Forms.Panel panel4;
        private Infra.Formy.InfraFlexGrid dgPrzelewy;
        private System.Windows.Forms.BindingSource bdsPrzelewy;
        private System.Windows.Forms.FlowLayoutPanel pnlPrzyciski;
        private System.Windows.Forms.Button btnWyczysc;
        private System.Windows.Forms.Button btnUsun;
        private System.Windows.Forms.Button btnZmien;
        private System.Windows.Forms.Button btnNowy;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblRazemOpis;
        private Infra.Formy.InfraTextBox txtRazemBrutto;
        private Infra.Formy.InfraTextBox txtRazemPotracenia;
        private Infra.Formy.InfraTextBox txtGotowka;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private Infra.Formy.InfraTextBox txtDoWyplaty;
        private Infra.Formy.InfraTextBox txtRazemDodatki;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbWaluta;
        private System.Windows.Forms.BindingSource bdsWaluty;
        private Infra.Formy.DropDownButton btnOblicz;
        private System.Windows.Forms.TableLayoutPanel tblSkladniki;
        private System.Windows.Forms.Label lblKomunikat;
        private System.Windows.Forms.Button btnDrukuj;
        private System.Windows.Forms.Button btnGeneruj;
        private System.Windows.Forms.Label umowaZakonczonaLabel;
        private Infra.Formy.DropDownButton btnPrzeniesK;
        private System.Windows.Forms.Button btnZmienWeWszystkich;
    }
}
