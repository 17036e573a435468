namespace Infra.KP.Kadry.KP_FK_Obiekty_Dekretacji
{
    partial class FrmKP_FK_Obiekty_DekretacjiKPDM
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy Windows

        /// <summary>
        /// Wymagana metoda obsługi projektanta — nie należy modyfikować
        /// zawartość tej metody z edytorem kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.infraFormExtender1 = new Infra.Formy.InfraFormExtender(this.components);
            this.lblKod = new System.Windows.Forms.Label();
            this.chkSumSkl = new System.Windows.Forms.CheckBox();
            this.chkSumOsoby = new System.Windows.Forms.CheckBox();
            this.grbKonta = new System.Windows.Forms.GroupBox();
            this.txtWzor = new Infra.Formy.InfraTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtKontoMA = new System.Windows.Forms.TextBox();
            this.kntKontoMA = new Infra.XInfra.KontrolkaKonto.KontrolkaKonto();
            this.label3 = new System.Windows.Forms.Label();
            this.txtKontoWN = new System.Windows.Forms.TextBox();
            this.kntKontoWN = new Infra.XInfra.KontrolkaKonto.KontrolkaKonto();
            this.label2 = new System.Windows.Forms.Label();
            this.chkRozdzielnik = new System.Windows.Forms.CheckBox();
            this.pskKodZal = new Infra.Formy.ProstySlownikKontrolka();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pskStawkaVAT = new Infra.Formy.ProstySlownikKontrolka();
            this.lblStawkaVAT = new System.Windows.Forms.Label();
            this.pskSyRej = new Infra.Formy.ProstySlownikKontrolka();
            this.lblSyRej = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.grbKonta.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtWzor)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnAnuluj);
            this.panel1.Controls.Add(this.infraFormExtender1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 330);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(694, 29);
            this.panel1.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.Image = global::Infra.KP.Properties.Resources.button_OK;
            this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOK.Location = new System.Drawing.Point(536, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAnuluj.Image = global::Infra.KP.Properties.Resources.button_Anuluj;
            this.btnAnuluj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAnuluj.Location = new System.Drawing.Point(617, 3);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 0;
            this.btnAnuluj.Text = "&Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
            // 
            // infraFormExtender1
            // 
            this.infraFormExtender1.Location = new System.Drawing.Point(0, 10);
            this.infraFormExtender1.Name = "infraFormExtender1";
            this.infraFormExtender1.Size = new System.Drawing.Size(446, 16);
            this.infraFormExtender1.SupressKeyEvents = false;
            this.infraFormExtender1.TabIndex = 0;
            this.infraFormExtender1.TabStop = false;
            // 
            // lblKod
            // 
            this.lblKod.AutoSize = true;
            this.lblKod.Location = new System.Drawing.Point(7, 12);
            this.lblKod.Name = "lblKod";
            this.lblKod.Size = new System.Drawing.Size(82, 13);
            this.lblKod.TabIndex = 2;
            this.lblKod.Text = "Klucz zaliczania";
            // 
            // chkSumSkl
            // 
            this.chkSumSkl.AutoSize = true;
            this.chkSumSkl.Location = new System.Drawing.Point(108, 63);
            this.chkSumSkl.Name = "chkSumSkl";
            this.chkSumSkl.Size = new System.Drawing.Size(137, 17);
            this.chkSumSkl.TabIndex = 4;
            this.chkSumSkl.Text = "Czy sumować składniki";
            this.chkSumSkl.UseVisualStyleBackColor = true;
            this.chkSumSkl.CheckedChanged += new System.EventHandler(this.chkSumSkl_CheckedChanged);
            // 
            // chkSumOsoby
            // 
            this.chkSumOsoby.AutoSize = true;
            this.chkSumOsoby.Location = new System.Drawing.Point(108, 87);
            this.chkSumOsoby.Name = "chkSumOsoby";
            this.chkSumOsoby.Size = new System.Drawing.Size(122, 17);
            this.chkSumOsoby.TabIndex = 5;
            this.chkSumOsoby.Text = "Czy sumować osoby";
            this.chkSumOsoby.UseVisualStyleBackColor = true;
            this.chkSumOsoby.CheckedChanged += new System.EventHandler(this.chkSumOsoby_CheckedChanged);
            // 
            // grbKonta
            // 
            this.grbKonta.Controls.Add(this.txtWzor);
            this.grbKonta.Controls.Add(this.label1);
            this.grbKonta.Controls.Add(this.txtKontoMA);
            this.grbKonta.Controls.Add(this.kntKontoMA);
            this.grbKonta.Controls.Add(this.label3);
            this.grbKonta.Controls.Add(this.txtKontoWN);
            this.grbKonta.Controls.Add(this.kntKontoWN);
            this.grbKonta.Controls.Add(this.label2);
            this.grbKonta.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbKonta.Location = new System.Drawing.Point(0, 119);
            this.grbKonta.Name = "grbKonta";
            this.grbKonta.Size = new System.Drawing.Size(694, 141);
            this.grbKonta.TabIndex = 6;
            this.grbKonta.TabStop = false;
            this.grbKonta.Text = "Konta";
            // 
            // txtWzor
            // 
            this.txtWzor._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtWzor._NazwaPola = "Wzór konta WN";
            this.txtWzor._PoleWymagane = false;
            this.txtWzor._PowiekszajPierwszaLitere = false;
            this.txtWzor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtWzor.EditMask = null;
            this.txtWzor.Enabled = false;
            this.txtWzor.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtWzor.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtWzor.ErrorInfo.ShowErrorMessage = false;
            this.txtWzor.Location = new System.Drawing.Point(108, 64);
            this.txtWzor.MaxLength = 40;
            this.txtWzor.Name = "txtWzor";
            this.txtWzor.NullText = null;
            this.txtWzor.Size = new System.Drawing.Size(293, 20);
            this.txtWzor.TabIndex = 7;
            this.txtWzor.Tag = null;
            this.txtWzor.Value = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Wzór konta WN";
            // 
            // txtKontoMA
            // 
            this.txtKontoMA.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtKontoMA.Location = new System.Drawing.Point(108, 115);
            this.txtKontoMA.MaxLength = 50;
            this.txtKontoMA.Name = "txtKontoMA";
            this.txtKontoMA.Size = new System.Drawing.Size(293, 20);
            this.txtKontoMA.TabIndex = 5;
            // 
            // kntKontoMA
            // 
            this.kntKontoMA.AnalitykaKoncowa = "";
            this.kntKontoMA.AnalitykaKoncowaSymbol = null;
            this.kntKontoMA.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.kntKontoMA.EditorBackColor = System.Drawing.SystemColors.Window;
            this.kntKontoMA.Konto = "";
            this.kntKontoMA.KontrolkaAnalitykaKoncowa = null;
            this.kntKontoMA.KontrolkaSyntetyka = null;
            this.kntKontoMA.Ksiegowalny = false;
            this.kntKontoMA.Location = new System.Drawing.Point(108, 89);
            this.kntKontoMA.MinimumSize = new System.Drawing.Size(0, 20);
            this.kntKontoMA.Name = "kntKontoMA";
            this.kntKontoMA.NazwaPola = "Konto MA";
            this.kntKontoMA.Size = new System.Drawing.Size(564, 20);
            this.kntKontoMA.Status = "";
            this.kntKontoMA.Syntetyka = "";
            this.kntKontoMA.SyntetykaSymbol = null;
            this.kntKontoMA.TabIndex = 4;
            this.kntKontoMA.TablicaKonwersji = "";
            this.kntKontoMA.Uprawnienia = null;
            this.kntKontoMA.Wymagane = false;
            this.kntKontoMA.WyswietlajNazwe = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Konto MA";
            // 
            // txtKontoWN
            // 
            this.txtKontoWN.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtKontoWN.Location = new System.Drawing.Point(108, 39);
            this.txtKontoWN.MaxLength = 50;
            this.txtKontoWN.Name = "txtKontoWN";
            this.txtKontoWN.Size = new System.Drawing.Size(293, 20);
            this.txtKontoWN.TabIndex = 2;
            // 
            // kntKontoWN
            // 
            this.kntKontoWN.AnalitykaKoncowa = "";
            this.kntKontoWN.AnalitykaKoncowaSymbol = null;
            this.kntKontoWN.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.kntKontoWN.EditorBackColor = System.Drawing.SystemColors.Window;
            this.kntKontoWN.Konto = "";
            this.kntKontoWN.KontrolkaAnalitykaKoncowa = null;
            this.kntKontoWN.KontrolkaSyntetyka = null;
            this.kntKontoWN.Ksiegowalny = false;
            this.kntKontoWN.Location = new System.Drawing.Point(108, 13);
            this.kntKontoWN.MinimumSize = new System.Drawing.Size(0, 20);
            this.kntKontoWN.Name = "kntKontoWN";
            this.kntKontoWN.NazwaPola = "Konto WN";
            this.kntKontoWN.Size = new System.Drawing.Size(564, 20);
            this.kntKontoWN.Status = "";
            this.kntKontoWN.Syntetyka = "";
            this.kntKontoWN.SyntetykaSymbol = null;
            this.kntKontoWN.TabIndex = 1;
            this.kntKontoWN.TablicaKonwersji = "";
            this.kntKontoWN.Uprawnienia = null;
            this.kntKontoWN.Wymagane = false;
            this.kntKontoWN.WyswietlajNazwe = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Konto WN";
            // 
            // chkRozdzielnik
            // 
            this.chkRozdzielnik.AutoSize = true;
            this.chkRozdzielnik.Location = new System.Drawing.Point(108, 40);
            this.chkRozdzielnik.Name = "chkRozdzielnik";
            this.chkRozdzielnik.Size = new System.Drawing.Size(164, 17);
            this.chkRozdzielnik.TabIndex = 7;
            this.chkRozdzielnik.Text = "Dotyczy rozdzielnika kosztów";
            this.chkRozdzielnik.UseVisualStyleBackColor = true;
            this.chkRozdzielnik.CheckedChanged += new System.EventHandler(this.chkRozdzielnik_CheckedChanged);
            // 
            // pskKodZal
            // 
            this.pskKodZal._MaskaInfra = false;
            this.pskKodZal._NazwaPola = "Kod zaliczania";
            this.pskKodZal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pskKodZal.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.pskKodZal.CzlonPo = "";
            this.pskKodZal.CzlonPrzed = "";
            this.pskKodZal.EditMask = null;
            this.pskKodZal.EditorBackColor = System.Drawing.SystemColors.Window;
            this.pskKodZal.KlasaDziedzinowa = "Infra.XInfra.XKPSlowniki.KPSlKlZal";
            this.pskKodZal.Location = new System.Drawing.Point(108, 9);
            this.pskKodZal.MaxLength = 7;
            this.pskKodZal.Name = "pskKodZal";
            this.pskKodZal.NullText = null;
            this.pskKodZal.PlikDLL = "xinfra.dll";
            this.pskKodZal.Size = new System.Drawing.Size(564, 20);
            this.pskKodZal.StosunekDlugosci = new decimal(new int[] {2, 0, 0, 0});
            this.pskKodZal.StronaBledow = Infra.Formy.StronaWyswietlania.Prawo;
            this.pskKodZal.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawo;
            this.pskKodZal.TabIndex = 3;
            this.pskKodZal.Wartosc = null;
            this.pskKodZal.OnSzukajClick += new Infra.Formy.Szukaj(this.pskKodZal_OnSzukajClick);
            this.pskKodZal._CustomValidation += new Infra.Formy.ValidateControl(this.pskKodZal__CustomValidation);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pskKodZal);
            this.panel2.Controls.Add(this.chkRozdzielnik);
            this.panel2.Controls.Add(this.lblKod);
            this.panel2.Controls.Add(this.chkSumSkl);
            this.panel2.Controls.Add(this.chkSumOsoby);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(694, 119);
            this.panel2.TabIndex = 8;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.pskStawkaVAT);
            this.panel3.Controls.Add(this.lblStawkaVAT);
            this.panel3.Controls.Add(this.pskSyRej);
            this.panel3.Controls.Add(this.lblSyRej);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 260);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(694, 70);
            this.panel3.TabIndex = 9;
            // 
            // pskStawkaVAT
            // 
            this.pskStawkaVAT._MaskaInfra = false;
            this.pskStawkaVAT._NazwaPola = "Stawka VAT";
            this.pskStawkaVAT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pskStawkaVAT.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.pskStawkaVAT.CzlonPo = "";
            this.pskStawkaVAT.CzlonPrzed = "";
            this.pskStawkaVAT.EditMask = null;
            this.pskStawkaVAT.EditorBackColor = System.Drawing.SystemColors.Window;
            this.pskStawkaVAT.KlasaDziedzinowa = "Infra.XInfra.XTabVat";
            this.pskStawkaVAT.Location = new System.Drawing.Point(108, 37);
            this.pskStawkaVAT.MaxLength = 5;
            this.pskStawkaVAT.Name = "pskStawkaVAT";
            this.pskStawkaVAT.NullText = null;
            this.pskStawkaVAT.PlikDLL = "XInfra.dll";
            this.pskStawkaVAT.Size = new System.Drawing.Size(565, 20);
            this.pskStawkaVAT.StosunekDlugosci = new decimal(new int[] {2, 0, 0, 0});
            this.pskStawkaVAT.StronaBledow = Infra.Formy.StronaWyswietlania.Prawo;
            this.pskStawkaVAT.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawo;
            this.pskStawkaVAT.TabIndex = 3;
            this.pskStawkaVAT.Visible = false;
            this.pskStawkaVAT.Wartosc = null;
            this.pskStawkaVAT.OnSzukajClick += new Infra.Formy.Szukaj(this.pskStawkaVAT_OnSzukajClick);
            // 
            // lblStawkaVAT
            // 
            this.lblStawkaVAT.AutoSize = true;
            this.lblStawkaVAT.Location = new System.Drawing.Point(6, 40);
            this.lblStawkaVAT.Name = "lblStawkaVAT";
            this.lblStawkaVAT.Size = new System.Drawing.Size(67, 13);
            this.lblStawkaVAT.TabIndex = 2;
            this.lblStawkaVAT.Text = "Stawka VAT";
            this.lblStawkaVAT.Visible = false;
            // 
            // pskSyRej
            // 
            this.pskSyRej._MaskaInfra = false;
            this.pskSyRej.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pskSyRej.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.pskSyRej.CzlonPo = "";
            this.pskSyRej.CzlonPrzed = "";
            this.pskSyRej.EditMask = null;
            this.pskSyRej.EditorBackColor = System.Drawing.SystemColors.Window;
            this.pskSyRej.KlasaDziedzinowa = null;
            this.pskSyRej.Location = new System.Drawing.Point(108, 9);
            this.pskSyRej.MaxLength = 6;
            this.pskSyRej.Name = "pskSyRej";
            this.pskSyRej.NullText = null;
            this.pskSyRej.PlikDLL = null;
            this.pskSyRej.Size = new System.Drawing.Size(565, 20);
            this.pskSyRej.StosunekDlugosci = new decimal(new int[] {2, 0, 0, 0});
            this.pskSyRej.StronaBledow = Infra.Formy.StronaWyswietlania.Prawo;
            this.pskSyRej.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawo;
            this.pskSyRej.TabIndex = 1;
            this.pskSyRej.Visible = false;
            this.pskSyRej.Wartosc = null;
            this.pskSyRej.OnSzukajClick += new Infra.Formy.Szukaj(this.pskExtra_OnSzukajClick);
            // 
            // lblSyRej
            // 
            this.lblSyRej.AutoSize = true;
            this.lblSyRej.Location = new System.Drawing.Point(7, 12);
            this.lblSyRej.Name = "lblSyRej";
            this.lblSyRej.Size = new System.Drawing.Size(94, 13);
            this.lblSyRej.TabIndex = 0;
            this.lblSyRej.Text = "Symbol rejestru FK";
            this.lblSyRej.Visible = false;
            // 
            // FrmKP_FK_Obiekty_DekretacjiKPDM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 359);
            this.Controls.Add(this.grbKonta);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FrmKP_FK_Obiekty_DekretacjiKPDM";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Obiekty dekretacji z list płac - ";
            // After Text: Mono, keeping the window's size when Text brings the caption back, takes its height from the client.
            this.ControlBox = false;
            this.Load += new System.EventHandler(this.FrmKP_FK_Obiekty_DekretacjiDM_Load);
            this.panel1.ResumeLayout(false);
            this.grbKonta.ResumeLayout(false);
            this.grbKonta.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtWzor)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAnuluj;
        private Infra.Formy.InfraFormExtender infraFormExtender1;
        private System.Windows.Forms.Label lblKod;
        private Infra.Formy.ProstySlownikKontrolka pskKodZal;
        private System.Windows.Forms.CheckBox chkSumSkl;
        private System.Windows.Forms.CheckBox chkSumOsoby;
        private System.Windows.Forms.GroupBox grbKonta;
        private System.Windows.Forms.TextBox txtKontoMA;
        private Infra.XInfra.KontrolkaKonto.KontrolkaKonto kntKontoMA;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtKontoWN;
        private Infra.XInfra.KontrolkaKonto.KontrolkaKonto kntKontoWN;
        private System.Windows.Forms.Label label2;
        private Infra.Formy.InfraTextBox txtWzor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkRozdzielnik;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private Infra.Formy.ProstySlownikKontrolka pskSyRej;
        private System.Windows.Forms.Label lblSyRej;
        private Infra.Formy.ProstySlownikKontrolka pskStawkaVAT;
        private System.Windows.Forms.Label lblStawkaVAT;
    }
}
