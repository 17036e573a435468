namespace Infra.XInfra {
    partial class FrmXSlMiastDM {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny być zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta Windows Form

        /// <summary>
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Infra.XInfra.FrmXSlMiastDM));
            this.btnPowiatSzukaj = new System.Windows.Forms.Button();
            this.btnWojewodztwoSzukaj = new System.Windows.Forms.Button();
            this.cmbPow = new Infra.Formy.InfraCombo();
            this.bdsPow = new System.Windows.Forms.BindingSource(this.components);
            this.ds = new Infra.XInfra.DSXSlMiastModyfikacja();
            this.bdsWoj = new System.Windows.Forms.BindingSource(this.components);
            this.cmbWoj = new Infra.Formy.InfraCombo();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblKod = new System.Windows.Forms.Label();
            this.btnGminaSzukaj = new System.Windows.Forms.Button();
            this.cmbGmina = new Infra.Formy.InfraCombo();
            this.bdsGmi = new System.Windows.Forms.BindingSource(this.components);
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnKrajSzukaj = new System.Windows.Forms.Button();
            this.cmbKraj = new Infra.Formy.InfraCombo();
            this.label3 = new System.Windows.Forms.Label();
            this.dgMain = new Infra.Formy.InfraFlexGrid();
            this.bdsGrid = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.ifeExtend = new Infra.Formy.InfraFormExtender(this.components);
            this.cmbMiastoWies = new System.Windows.Forms.ComboBox();
            this.txtKodPocztowy = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtNazwa = new Infra.Formy.InfraTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.filterCheckBox1 = new Infra.Formy.FilterCheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnAnuluj = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.bdsPow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsWoj)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bdsGmi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsGrid)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNazwa)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnPowiatSzukaj
            // 
            this.btnPowiatSzukaj.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPowiatSzukaj.Location = new System.Drawing.Point(322, 100);
            this.btnPowiatSzukaj.Name = "btnPowiatSzukaj";
            this.btnPowiatSzukaj.Size = new System.Drawing.Size(24, 19);
            this.btnPowiatSzukaj.TabIndex = 6;
            this.btnPowiatSzukaj.TabStop = false;
            this.btnPowiatSzukaj.Text = "F5";
            this.btnPowiatSzukaj.Click += new System.EventHandler(this.btnPowiatSzukaj_Click);
            // 
            // btnWojewodztwoSzukaj
            // 
            this.btnWojewodztwoSzukaj.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnWojewodztwoSzukaj.Location = new System.Drawing.Point(322, 37);
            this.btnWojewodztwoSzukaj.Name = "btnWojewodztwoSzukaj";
            this.btnWojewodztwoSzukaj.Size = new System.Drawing.Size(24, 19);
            this.btnWojewodztwoSzukaj.TabIndex = 3;
            this.btnWojewodztwoSzukaj.TabStop = false;
            this.btnWojewodztwoSzukaj.Text = "F5";
            this.btnWojewodztwoSzukaj.Click += new System.EventHandler(this.btnWojewodztwoSzukaj_Click);
            // 
            // cmbPow
            // 
            this.cmbPow._NazwaPola = "Powiat";
            this.cmbPow._PierwszaWartosc = -1;
            this.cmbPow._Wymagane = true;
            this.cmbPow.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbPow.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbPow.DataSource = this.bdsPow;
            this.cmbPow.DisplayMember = "NPowiat";
            this.cmbPow.FormattingEnabled = true;
            this.cmbPow.Location = new System.Drawing.Point(101, 99);
            this.cmbPow.Name = "cmbPow";
            this.cmbPow.NullText = null;
            this.cmbPow.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbPow.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbPow.Size = new System.Drawing.Size(262, 21);
            this.cmbPow.TabIndex = 5;
            this.cmbPow.ValueMember = "LpPow";
            this.cmbPow._CustomValidation += new Infra.Formy.ValidateControl(this.cmbPow__CustomValidation);
            this.cmbPow.TextChanged += new System.EventHandler(this.cmbPow_TextChanged);
            this.cmbPow.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbPow_KeyDown);
            this.cmbPow.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cmbPow_KeyUp);
            // 
            // bdsPow
            // 
            this.bdsPow.DataMember = "XSlPow";
            this.bdsPow.DataSource = this.ds;
            // 
            // ds
            // 
            this.ds.DataSetName = "DSXSlMiastModyfikacja";
            this.ds.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // bdsWoj
            // 
            this.bdsWoj.DataMember = "XSlWoj";
            this.bdsWoj.DataSource = this.ds;
            // 
            // cmbWoj
            // 
            this.cmbWoj._NazwaPola = "Województwo";
            this.cmbWoj._PierwszaWartosc = -1;
            this.cmbWoj._Wymagane = true;
            this.cmbWoj.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbWoj.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbWoj.DataSource = this.bdsWoj;
            this.cmbWoj.DisplayMember = "NWojew";
            this.cmbWoj.FormattingEnabled = true;
            this.cmbWoj.Location = new System.Drawing.Point(101, 36);
            this.cmbWoj.Name = "cmbWoj";
            this.cmbWoj.NullText = null;
            this.cmbWoj.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbWoj.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbWoj.Size = new System.Drawing.Size(262, 21);
            this.cmbWoj.TabIndex = 2;
            this.cmbWoj.ValueMember = "SyWoj";
            this.cmbWoj._CustomValidation += new Infra.Formy.ValidateControl(this.cmbWoj__CustomValidation);
            this.cmbWoj.TextChanged += new System.EventHandler(this.cmbWoj_TextChanged);
            this.cmbWoj.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbWoj_KeyDown);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblKod);
            this.groupBox2.Controls.Add(this.btnGminaSzukaj);
            this.groupBox2.Controls.Add(this.cmbGmina);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.btnPowiatSzukaj);
            this.groupBox2.Controls.Add(this.btnWojewodztwoSzukaj);
            this.groupBox2.Controls.Add(this.cmbPow);
            this.groupBox2.Controls.Add(this.cmbWoj);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new System.Drawing.Point(12, 183);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(388, 196);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Przynależność administracyjna";
            // 
            // lblKod
            // 
            this.lblKod.Location = new System.Drawing.Point(98, 15);
            this.lblKod.Name = "lblKod";
            this.lblKod.Size = new System.Drawing.Size(265, 18);
            this.lblKod.TabIndex = 0;
            this.lblKod.Text = "Kod miejscowości: ";
            this.lblKod.Visible = false;
            // 
            // btnGminaSzukaj
            // 
            this.btnGminaSzukaj.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnGminaSzukaj.Location = new System.Drawing.Point(322, 158);
            this.btnGminaSzukaj.Name = "btnGminaSzukaj";
            this.btnGminaSzukaj.Size = new System.Drawing.Size(24, 19);
            this.btnGminaSzukaj.TabIndex = 9;
            this.btnGminaSzukaj.TabStop = false;
            this.btnGminaSzukaj.Text = "F5";
            this.btnGminaSzukaj.Click += new System.EventHandler(this.btnGminaSzukaj_Click);
            // 
            // cmbGmina
            // 
            this.cmbGmina._NazwaPola = "Gmina";
            this.cmbGmina._PierwszaWartosc = -1;
            this.cmbGmina._Wymagane = true;
            this.cmbGmina.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbGmina.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbGmina.DataSource = this.bdsGmi;
            this.cmbGmina.DisplayMember = "NGmina";
            this.cmbGmina.FormattingEnabled = true;
            this.cmbGmina.Location = new System.Drawing.Point(101, 157);
            this.cmbGmina.Name = "cmbGmina";
            this.cmbGmina.NullText = null;
            this.cmbGmina.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbGmina.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbGmina.Size = new System.Drawing.Size(262, 21);
            this.cmbGmina.TabIndex = 8;
            this.cmbGmina.ValueMember = "LpGmina";
            this.cmbGmina._CustomValidation += new Infra.Formy.ValidateControl(this.cmbGmina__CustomValidation);
            this.cmbGmina.TextChanged += new System.EventHandler(this.cmbGmina_TextChanged);
            this.cmbGmina.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbGmina_KeyDown);
            // 
            // bdsGmi
            // 
            this.bdsGmi.DataMember = "XSlGmin";
            this.bdsGmi.DataSource = this.ds;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 160);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Gmina";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Województwo";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 102);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(39, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Powiat";
            // 
            // btnKrajSzukaj
            // 
            this.btnKrajSzukaj.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnKrajSzukaj.Location = new System.Drawing.Point(322, 26);
            this.btnKrajSzukaj.Name = "btnKrajSzukaj";
            this.btnKrajSzukaj.Size = new System.Drawing.Size(24, 19);
            this.btnKrajSzukaj.TabIndex = 2;
            this.btnKrajSzukaj.TabStop = false;
            this.btnKrajSzukaj.Text = "F5";
            this.btnKrajSzukaj.Click += new System.EventHandler(this.btnKrajSzukaj_Click);
            // 
            // cmbKraj
            // 
            this.cmbKraj._NazwaPola = "Kraj";
            this.cmbKraj._PierwszaWartosc = -1;
            this.cmbKraj._Wymagane = true;
            this.cmbKraj.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbKraj.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbKraj.DataSource = this.ds;
            this.cmbKraj.DisplayMember = "XPanstwa.NaPL";
            this.cmbKraj.FormattingEnabled = true;
            this.cmbKraj.Location = new System.Drawing.Point(101, 25);
            this.cmbKraj.Name = "cmbKraj";
            this.cmbKraj.NullText = null;
            this.cmbKraj.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbKraj.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbKraj.Size = new System.Drawing.Size(262, 21);
            this.cmbKraj.TabIndex = 1;
            this.cmbKraj.ValueMember = "XPanstwa.SyKraj";
            this.cmbKraj.SelectedValueChanged += new System.EventHandler(this.cmbKraj_SelectedValueChanged);
            this.cmbKraj.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbKraj_KeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(25, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Kraj";
            // 
            // dgMain
            // 
            this.dgMain.AutoSearchDelay = 5;
            this.dgMain.ColumnInfo = resources.GetString("dgMain.ColumnInfo");
            this.dgMain.DataSource = this.bdsGrid;
            this.dgMain.Dock = System.Windows.Forms.DockStyle.Right;
            this.dgMain.DoubleClickAkceptujeOkno = false;
            this.dgMain.FiltrIgnorujKolumne = null;
            this.dgMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.dgMain.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.dgMain.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.dgMain.Location = new System.Drawing.Point(409, 0);
            this.dgMain.Name = "dgMain";
            this.dgMain.OriginalFilter = "";
            this.dgMain.Rows.Count = 2;
            this.dgMain.Rows.DefaultSize = 17;
            this.dgMain.Rows.Fixed = 2;
            this.dgMain.Size = new System.Drawing.Size(318, 385);
            this.dgMain.StyleInfo = resources.GetString("dgMain.StyleInfo");
            this.dgMain.TabIndex = 2;
            this.dgMain.DoubleClick += new System.EventHandler(this.dgMain_DoubleClick);
            // 
            // bdsGrid
            // 
            this.bdsGrid.DataMember = "GminyGrid";
            this.bdsGrid.DataSource = this.ds;
            this.bdsGrid.Filter = "";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.ifeExtend);
            this.groupBox1.Controls.Add(this.cmbMiastoWies);
            this.groupBox1.Controls.Add(this.txtKodPocztowy);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.btnKrajSzukaj);
            this.groupBox1.Controls.Add(this.txtNazwa);
            this.groupBox1.Controls.Add(this.cmbKraj);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(388, 165);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Miejscowość";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(207, 57);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(158, 26);
            this.label8.TabIndex = 5;
            this.label8.Text = "Wpisz kod pocztowy by pobrać \r\ninformacje o miejscowości\r\n";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(21, 64);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(74, 13);
            this.label7.TabIndex = 3;
            this.label7.Text = "Kod pocztowy";
            // 
            // ifeExtend
            // 
            this.ifeExtend.Location = new System.Drawing.Point(77, 382);
            this.ifeExtend.Name = "ifeExtend";
            this.ifeExtend.Size = new System.Drawing.Size(446, 16);
            this.ifeExtend.SupressKeyEvents = false;
            this.ifeExtend.TabIndex = 10;
            this.ifeExtend.TabStop = false;
            // 
            // cmbMiastoWies
            // 
            this.cmbMiastoWies.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMiastoWies.FormattingEnabled = true;
            this.cmbMiastoWies.Items.AddRange(new object[] {
            "Miasto",
            "Wieś"});
            this.cmbMiastoWies.Location = new System.Drawing.Point(101, 128);
            this.cmbMiastoWies.Name = "cmbMiastoWies";
            this.cmbMiastoWies.Size = new System.Drawing.Size(112, 21);
            this.cmbMiastoWies.TabIndex = 9;
            // 
            // txtKodPocztowy
            // 
            this.txtKodPocztowy.Location = new System.Drawing.Point(101, 61);
            this.txtKodPocztowy.MaxLength = 6;
            this.txtKodPocztowy.Name = "txtKodPocztowy";
            this.txtKodPocztowy.Size = new System.Drawing.Size(100, 20);
            this.txtKodPocztowy.TabIndex = 4;
            this.txtKodPocztowy.TextChanged += new System.EventHandler(this.txtKodPocztowy_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(18, 131);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "Miasto/wieś";
            // 
            // txtNazwa
            // 
            this.txtNazwa._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtNazwa._NazwaPola = "Nazwa";
            this.txtNazwa._PoleWymagane = true;
            this.txtNazwa._PowiekszajPierwszaLitere = true;
            this.txtNazwa.EditMask = null;
            // 
            // txtNazwa.ErrorInfo
            // 
            this.txtNazwa.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtNazwa.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtNazwa.ErrorInfo.ShowErrorMessage = false;
            this.txtNazwa.Location = new System.Drawing.Point(101, 94);
            this.txtNazwa.MaxLength = 50;
            this.txtNazwa.Name = "txtNazwa";
            this.txtNazwa.NullText = null;
            this.txtNazwa.Size = new System.Drawing.Size(262, 20);
            this.txtNazwa.TabIndex = 7;
            this.txtNazwa.Tag = null;
            this.txtNazwa.Value = "";
            this.txtNazwa._CustomValidation += new Infra.Formy.ValidateControl(this.txtNazwa__CustomValidation);
            this.txtNazwa.TextChanged += new System.EventHandler(this.txtNazwa_TextChanged);
            this.txtNazwa.Leave += new System.EventHandler(this.txtNazwa_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 97);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Nazwa";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // filterCheckBox1
            // 
            this.filterCheckBox1.AutoSize = true;
            this.filterCheckBox1.Grid = this.dgMain;
            this.filterCheckBox1.Location = new System.Drawing.Point(3, 8);
            this.filterCheckBox1.Name = "filterCheckBox1";
            this.filterCheckBox1.Size = new System.Drawing.Size(42, 17);
            this.filterCheckBox1.TabIndex = 0;
            this.filterCheckBox1.TabStop = false;
            this.filterCheckBox1.Text = "Filtr";
            this.filterCheckBox1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.filterCheckBox1);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnAnuluj);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 385);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(727, 31);
            this.panel1.TabIndex = 3;
            // 
            // btnOk
            // 
            this.btnOk.Image = global::Infra.XInfra.Properties.Resources.button_OK;
            this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOk.Location = new System.Drawing.Point(565, 4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Image = global::Infra.XInfra.Properties.Resources.button_Anuluj;
            this.btnAnuluj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAnuluj.Location = new System.Drawing.Point(646, 4);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 2;
            this.btnAnuluj.Text = "&Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
            // 
            // FrmXSlMiastDM
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnuluj;
            this.ClientSize = new System.Drawing.Size(727, 416);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.dgMain);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FrmXSlMiastDM";
            this.ShowInTaskbar = false;
            this.Text = "Słownik miejscowości - ";
            // After Text: Mono, keeping the window's size when Text brings the caption back, takes its height from the client.
            this.ControlBox = false;
            this.Shown += new System.EventHandler(this.FrmXSlMiastDM_Shown);
            this.VisibleChanged += new System.EventHandler(this.FrmXSlMiastDM_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.bdsPow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsWoj)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bdsGmi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsGrid)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNazwa)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnPowiatSzukaj;
        private System.Windows.Forms.Button btnWojewodztwoSzukaj;
        private Formy.InfraCombo cmbPow;
        private Formy.InfraCombo cmbWoj;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private Formy.InfraFlexGrid dgMain;
        private System.Windows.Forms.GroupBox groupBox1;
        private Formy.InfraTextBox txtNazwa;
        private System.Windows.Forms.Label label1;
        private Formy.InfraFormExtender ifeExtend;
        private Bezpieczenstwo.Uprawnienia upr = null;
        private CntrlXSlMiast cntrl = null;
        private XSlMiast xSlMiast = null;
        private XSlMiast modyfikowany = null;
        private bool modyfikacja = false;
        private bool zmiana = false;
        private string filterWoj = "";
        private string filterPow = "";
        private Formy.FilterCheckBox filterCheckBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnAnuluj;
        private bool zapis=true;
        private System.Windows.Forms.Button btnGminaSzukaj;
        private Formy.InfraCombo cmbGmina;
        private System.Windows.Forms.Label label5;
        private bool modyfikacjaPodzialuAdm = false;
        private DSXSlMiastModyfikacja ds;
        private System.Windows.Forms.Button btnKrajSzukaj;
        private Formy.InfraCombo cmbKraj;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.BindingSource bdsGmi;
        private System.Windows.Forms.BindingSource bdsPow;
        private System.Windows.Forms.BindingSource bdsWoj;
        private System.Windows.Forms.BindingSource bdsGrid;
        private System.Windows.Forms.ComboBox cmbMiastoWies;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblKod;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtKodPocztowy;
    }
}
