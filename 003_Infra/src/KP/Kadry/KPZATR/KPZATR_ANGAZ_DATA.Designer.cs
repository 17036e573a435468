namespace Infra.KP.Kadry.KPZATR
{
    partial class KPZATR_ANGAZ_DATA : global::Infra.KP.Bazowe.OknoEdycjaDanychXKOPUmowa
    {
        private System.Windows.Forms.Button buttonUsun;
        private System.Windows.Forms.Button buttonDopisz;
        private System.Windows.Forms.Button buttonZmien;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.BindingSource bindsourceWarWynagr;
        private global::Infra.Formy.InfraDateEdit datazmianyDate;
        private System.Windows.Forms.BindingSource bindsourceKPKUPiC;
        private System.Windows.Forms.Label labelDataZmiany;
        private global::Infra.Formy.ProstySlownikKontrolka miejscewyplatyProstySlownik;
        private System.Windows.Forms.Label labelMiejsceWyplaty;
        private global::Infra.Formy.ProstySlownikKontrolka systemplacyProstySlownik;
        private System.Windows.Forms.Label labelSystemPlacy;
        private global::Infra.Formy.InfraFlexGrid gridWarWynagr;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KPZATR_ANGAZ_DATA));
            this.buttonUsun = new System.Windows.Forms.Button();
            this.buttonZmien = new System.Windows.Forms.Button();
            this.buttonDopisz = new System.Windows.Forms.Button();
            this.bindsourceWarWynagr = new System.Windows.Forms.BindingSource(this.components);
            this.datasetKPZATRUPANEKS = new Infra.KP.Kadry.KPZATR.KPZATRUPANEKSDataSet();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.bindsourceKPKUPiC = new System.Windows.Forms.BindingSource(this.components);
            this.labelDataZmiany = new System.Windows.Forms.Label();
            this.datazmianyDate = new global::Infra.Formy.InfraDateEdit();
            this.miejscewyplatyProstySlownik = new global::Infra.Formy.ProstySlownikKontrolka();
            this.labelMiejsceWyplaty = new System.Windows.Forms.Label();
            this.systemplacyProstySlownik = new global::Infra.Formy.ProstySlownikKontrolka();
            this.labelSystemPlacy = new System.Windows.Forms.Label();
            this.gridWarWynagr = new global::Infra.Formy.InfraFlexGrid();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupDaneDoEdycji.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imionanazwiskoText)).BeginInit();
            this.panelPrzyciski.SuspendLayout();
            this.groupWybranaOsoba.SuspendLayout();
            this.panelMid.SuspendLayout();
            this.groupUmowa.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.symbolnazwaumowyText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sposobzakonczText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okreswaznosciodDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okreswaznoscidoDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datazakonczDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindsourceWarWynagr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datasetKPZATRUPANEKS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindsourceKPKUPiC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datazmianyDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridWarWynagr)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupDaneDoEdycji
            // 
            this.groupDaneDoEdycji.BackColor = System.Drawing.SystemColors.Control;
            this.groupDaneDoEdycji.Controls.Add(this.panel1);
            this.groupDaneDoEdycji.Controls.Add(this.miejscewyplatyProstySlownik);
            this.groupDaneDoEdycji.Controls.Add(this.labelMiejsceWyplaty);
            this.groupDaneDoEdycji.Controls.Add(this.systemplacyProstySlownik);
            this.groupDaneDoEdycji.Controls.Add(this.labelSystemPlacy);
            this.groupDaneDoEdycji.Controls.Add(this.datazmianyDate);
            this.groupDaneDoEdycji.Controls.Add(this.labelDataZmiany);
            this.groupDaneDoEdycji.Size = new System.Drawing.Size(756, 291);
            this.groupDaneDoEdycji.Text = "Warunki wynagrodzenia na dzień";
            // 
            // imionanazwiskoText
            // 
            this.imionanazwiskoText.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.imionanazwiskoText.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.imionanazwiskoText.ErrorInfo.ShowErrorMessage = false;
            this.imionanazwiskoText.Size = new System.Drawing.Size(434, 20);
            // 
            // panelPrzyciski
            // 
            this.panelPrzyciski.Location = new System.Drawing.Point(0, 477);
            this.panelPrzyciski.Size = new System.Drawing.Size(772, 37);
            // 
            // buttonAnuluj
            // 
            this.buttonAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAnuluj.Location = new System.Drawing.Point(685, 7);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(599, 7);
            // 
            // groupWybranaOsoba
            // 
            this.groupWybranaOsoba.Size = new System.Drawing.Size(756, 53);
            // 
            // panelMid
            // 
            this.panelMid.Size = new System.Drawing.Size(756, 291);
            // 
            // groupUmowa
            // 
            this.groupUmowa.Size = new System.Drawing.Size(756, 109);
            // 
            // symbolnazwaumowyText
            // 
            this.symbolnazwaumowyText.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.symbolnazwaumowyText.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.symbolnazwaumowyText.ErrorInfo.ShowErrorMessage = false;
            this.symbolnazwaumowyText.Size = new System.Drawing.Size(590, 20);
            // 
            // sposobzakonczText
            // 
            this.sposobzakonczText.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.sposobzakonczText.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.sposobzakonczText.ErrorInfo.ShowErrorMessage = false;
            this.sposobzakonczText.Size = new System.Drawing.Size(473, 20);
            // 
            // okreswaznosciodDate
            // 
            this.okreswaznosciodDate.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage1")));
            this.okreswaznosciodDate.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage1")));
            this.okreswaznosciodDate.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            // 
            // okreswaznoscidoDate
            // 
            this.okreswaznoscidoDate.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage2")));
            this.okreswaznoscidoDate.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage2")));
            this.okreswaznoscidoDate.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            // 
            // datazakonczDate
            // 
            this.datazakonczDate.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage3")));
            this.datazakonczDate.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage3")));
            this.datazakonczDate.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            // 
            // buttonUsun
            // 
            this.buttonUsun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUsun.Image = global::Infra.KP.Properties.Resources.Usuwanie;
            this.buttonUsun.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonUsun.Location = new System.Drawing.Point(667, 5);
            this.buttonUsun.Name = "buttonUsun";
            this.buttonUsun.Size = new System.Drawing.Size(75, 23);
            this.buttonUsun.TabIndex = 2;
            this.buttonUsun.Text = "&Usuń";
            this.buttonUsun.UseVisualStyleBackColor = true;
            this.buttonUsun.Click += new System.EventHandler(this.buttonUsun_Click);
            // 
            // buttonZmien
            // 
            this.buttonZmien.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonZmien.Image = global::Infra.KP.Properties.Resources.Modyfikacja;
            this.buttonZmien.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonZmien.Location = new System.Drawing.Point(586, 5);
            this.buttonZmien.Name = "buttonZmien";
            this.buttonZmien.Size = new System.Drawing.Size(75, 23);
            this.buttonZmien.TabIndex = 1;
            this.buttonZmien.Text = "&Zmień";
            this.buttonZmien.UseVisualStyleBackColor = true;
            this.buttonZmien.Click += new System.EventHandler(this.buttonZmien_Click);
            // 
            // buttonDopisz
            // 
            this.buttonDopisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDopisz.Image = global::Infra.KP.Properties.Resources.Dopisywanie;
            this.buttonDopisz.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDopisz.Location = new System.Drawing.Point(505, 5);
            this.buttonDopisz.Name = "buttonDopisz";
            this.buttonDopisz.Size = new System.Drawing.Size(75, 23);
            this.buttonDopisz.TabIndex = 0;
            this.buttonDopisz.Text = "&Dopisz";
            this.buttonDopisz.UseVisualStyleBackColor = true;
            this.buttonDopisz.Click += new System.EventHandler(this.buttonDopisz_Click);
            // 
            // bindsourceWarWynagr
            // 
            this.bindsourceWarWynagr.DataMember = "ROBKPKUPlace";
            this.bindsourceWarWynagr.DataSource = this.datasetKPZATRUPANEKS;
            this.bindsourceWarWynagr.Filter = "";
            // 
            // datasetKPZATRUPANEKS
            // 
            this.datasetKPZATRUPANEKS.DataSetName = "KPZATRUPANEKSDataSet";
            this.datasetKPZATRUPANEKS.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(2, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Miejsce pracy";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(86, 4);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(580, 20);
            this.textBox2.TabIndex = 1;
            // 
            // labelDataZmiany
            // 
            this.labelDataZmiany.AutoSize = true;
            this.labelDataZmiany.Location = new System.Drawing.Point(9, 25);
            this.labelDataZmiany.Name = "labelDataZmiany";
            this.labelDataZmiany.Size = new System.Drawing.Size(68, 13);
            this.labelDataZmiany.TabIndex = 0;
            this.labelDataZmiany.Text = "Data zmiany:";
            // 
            // datazmianyDate
            // 
            this.datazmianyDate._NazwaPola = "";
            this.datazmianyDate._Wymagane = true;
            this.datazmianyDate.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage")));
            this.datazmianyDate.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage")));
            this.datazmianyDate.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            this.datazmianyDate.EmptyAsNull = true;
            this.datazmianyDate.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
            this.datazmianyDate.Location = new System.Drawing.Point(148, 22);
            this.datazmianyDate.Name = "datazmianyDate";
            this.datazmianyDate.Size = new System.Drawing.Size(120, 20);
            this.datazmianyDate.TabIndex = 1;
            this.datazmianyDate.Tag = null;
            this.datazmianyDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // miejscewyplatyProstySlownik
            // 
            this.miejscewyplatyProstySlownik._MaskaInfra = false;
            this.miejscewyplatyProstySlownik._NazwaPola = "Miejsce wypłaty";
            this.miejscewyplatyProstySlownik.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.miejscewyplatyProstySlownik.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.miejscewyplatyProstySlownik.CzlonPo = "";
            this.miejscewyplatyProstySlownik.CzlonPrzed = "";
            this.miejscewyplatyProstySlownik.EditMask = null;
            this.miejscewyplatyProstySlownik.KlasaDziedzinowa = "Infra.KP.Slowniki.KPSlMWyp";
            this.miejscewyplatyProstySlownik.Location = new System.Drawing.Point(148, 75);
            this.miejscewyplatyProstySlownik.MaxLength = 2;
            this.miejscewyplatyProstySlownik.Name = "miejscewyplatyProstySlownik";
            this.miejscewyplatyProstySlownik.NullText = null;
            this.miejscewyplatyProstySlownik.PlikDLL = "kpnet.dll";
            this.miejscewyplatyProstySlownik.Size = new System.Drawing.Size(590, 20);
            this.miejscewyplatyProstySlownik.StosunekDlugosci = (new decimal(new int[] {
            3,
            0,
            0,
            0}));
            this.miejscewyplatyProstySlownik.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
            this.miejscewyplatyProstySlownik.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.miejscewyplatyProstySlownik.TabIndex = 5;
            this.miejscewyplatyProstySlownik.Wartosc = null;
            this.miejscewyplatyProstySlownik.Wymagane = false;
            // 
            // labelMiejsceWyplaty
            // 
            this.labelMiejsceWyplaty.AutoSize = true;
            this.labelMiejsceWyplaty.Location = new System.Drawing.Point(9, 78);
            this.labelMiejsceWyplaty.Name = "labelMiejsceWyplaty";
            this.labelMiejsceWyplaty.Size = new System.Drawing.Size(86, 13);
            this.labelMiejsceWyplaty.TabIndex = 4;
            this.labelMiejsceWyplaty.Text = "Miejsce wypłaty:";
            // 
            // systemplacyProstySlownik
            // 
            this.systemplacyProstySlownik._MaskaInfra = false;
            this.systemplacyProstySlownik._NazwaPola = "System płacy";
            this.systemplacyProstySlownik.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.systemplacyProstySlownik.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.systemplacyProstySlownik.CzlonPo = "";
            this.systemplacyProstySlownik.CzlonPrzed = "";
            this.systemplacyProstySlownik.EditMask = null;
            this.systemplacyProstySlownik.KlasaDziedzinowa = "Infra.KP.Slowniki.KPSlSysPl";
            this.systemplacyProstySlownik.Location = new System.Drawing.Point(148, 49);
            this.systemplacyProstySlownik.MaxLength = 7;
            this.systemplacyProstySlownik.Name = "systemplacyProstySlownik";
            this.systemplacyProstySlownik.NullText = null;
            this.systemplacyProstySlownik.PlikDLL = "kpnet.dll";
            this.systemplacyProstySlownik.Size = new System.Drawing.Size(590, 20);
            this.systemplacyProstySlownik.StosunekDlugosci = (new decimal(new int[] {
            3,
            0,
            0,
            0}));
            this.systemplacyProstySlownik.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
            this.systemplacyProstySlownik.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.systemplacyProstySlownik.TabIndex = 3;
            this.systemplacyProstySlownik.Wartosc = null;
            this.systemplacyProstySlownik.Wymagane = false;
            // 
            // labelSystemPlacy
            // 
            this.labelSystemPlacy.AutoSize = true;
            this.labelSystemPlacy.Location = new System.Drawing.Point(9, 52);
            this.labelSystemPlacy.Name = "labelSystemPlacy";
            this.labelSystemPlacy.Size = new System.Drawing.Size(74, 13);
            this.labelSystemPlacy.TabIndex = 2;
            this.labelSystemPlacy.Text = "System płacy:";
            // 
            // gridWarWynagr
            // 
            this.gridWarWynagr.AutoSearchDelay = 5D;
            this.gridWarWynagr.ColumnInfo = resources.GetString("gridWarWynagr.ColumnInfo");
            this.gridWarWynagr.DataSource = this.bindsourceWarWynagr;
            this.gridWarWynagr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridWarWynagr.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.gridWarWynagr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gridWarWynagr.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.gridWarWynagr.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.gridWarWynagr.Location = new System.Drawing.Point(0, 0);
            this.gridWarWynagr.Name = "gridWarWynagr";
            this.gridWarWynagr.OriginalFilter = "";
            this.gridWarWynagr.Rows.Count = 2;
            this.gridWarWynagr.Rows.DefaultSize = 17;
            this.gridWarWynagr.Rows.Fixed = 2;
            this.gridWarWynagr.Size = new System.Drawing.Size(748, 143);
            this.gridWarWynagr.StyleInfo = resources.GetString("gridWarWynagr.StyleInfo");
            this.gridWarWynagr.TabIndex = 0;
            this.gridWarWynagr.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.gridWarWynagr_OwnerDrawCell);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonUsun);
            this.panel2.Controls.Add(this.buttonDopisz);
            this.panel2.Controls.Add(this.buttonZmien);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 143);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(748, 33);
            this.panel2.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.gridWarWynagr);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new System.Drawing.Point(4, 109);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(748, 176);
            this.panel1.TabIndex = 7;
            // 
            // KPZATR_ANGAZ_DATA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(772, 514);
            this.Name = "KPZATR_ANGAZ_DATA";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Angaż: warunki wynagrodzenia na dzień";
            // After Text: Mono, keeping the window's size when Text brings the caption back, takes its height from the client.
            this.ControlBox = false;
            this.groupDaneDoEdycji.ResumeLayout(false);
            this.groupDaneDoEdycji.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imionanazwiskoText)).EndInit();
            this.panelPrzyciski.ResumeLayout(false);
            this.groupWybranaOsoba.ResumeLayout(false);
            this.groupWybranaOsoba.PerformLayout();
            this.panelMid.ResumeLayout(false);
            this.groupUmowa.ResumeLayout(false);
            this.groupUmowa.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.symbolnazwaumowyText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sposobzakonczText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okreswaznosciodDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okreswaznoscidoDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datazakonczDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindsourceWarWynagr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datasetKPZATRUPANEKS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindsourceKPKUPiC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datazmianyDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridWarWynagr)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
