namespace Infra.KP.Kadry.KPZATR
{
  partial class FrmKPZUS_Przerwa_Dopisz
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

    #region Kod generowany przez Projektanta formularzy systemu Windows

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmKPZUS_Przerwa_Dopisz));
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.txtBoxOpisPrzyczyny = new Infra.Formy.InfraTextBox();
      this.txtBoxKodZusPrzerwy = new Infra.Formy.InfraTextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.ideDataPrzerwyDo = new Infra.Formy.InfraDateEdit();
      this.label7 = new System.Windows.Forms.Label();
      this.ideDataPrzerwyOd = new Infra.Formy.InfraDateEdit();
      this.pskTytulUbezpieczenia = new Infra.Formy.ProstySlownikKontrolka();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.infraFormExtender1 = new Infra.Formy.InfraFormExtender(this.components);
      this.btnOk = new System.Windows.Forms.Button();
      this.btnAnuluj = new System.Windows.Forms.Button();
      this.panel2 = new System.Windows.Forms.Panel();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtBoxOpisPrzyczyny)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtBoxKodZusPrzerwy)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ideDataPrzerwyDo)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ideDataPrzerwyOd)).BeginInit();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.txtBoxOpisPrzyczyny);
      this.groupBox1.Controls.Add(this.txtBoxKodZusPrzerwy);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.ideDataPrzerwyDo);
      this.groupBox1.Controls.Add(this.label7);
      this.groupBox1.Controls.Add(this.ideDataPrzerwyOd);
      this.groupBox1.Controls.Add(this.pskTytulUbezpieczenia);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
      this.groupBox1.Location = new System.Drawing.Point(8, 8);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(573, 131);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Ubezpieczenie dodatkowe";
      // 
      // txtBoxOpisPrzyczyny
      // 
      this.txtBoxOpisPrzyczyny._ErrorText = "";
      this.txtBoxOpisPrzyczyny._NazwaPola = "Opis Przyczyny";
      this.txtBoxOpisPrzyczyny._PoleWymagane = false;
      this.txtBoxOpisPrzyczyny._PowiekszajPierwszaLitere = true;
      this.txtBoxOpisPrzyczyny.EditMask = null;
      this.txtBoxOpisPrzyczyny.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
      this.txtBoxOpisPrzyczyny.ErrorInfo.ErrorMessageCaption = "Błąd maski";
      this.txtBoxOpisPrzyczyny.ErrorInfo.ShowErrorMessage = false;
      this.txtBoxOpisPrzyczyny.Location = new System.Drawing.Point(304, 81);
      this.txtBoxOpisPrzyczyny.Name = "txtBoxOpisPrzyczyny";
      this.txtBoxOpisPrzyczyny.NullText = null;
      this.txtBoxOpisPrzyczyny.Size = new System.Drawing.Size(263, 20);
      this.txtBoxOpisPrzyczyny.TabIndex = 15;
      this.txtBoxOpisPrzyczyny.Tag = null;
      this.txtBoxOpisPrzyczyny.Value = "";
      // 
      // txtBoxKodZusPrzerwy
      // 
      this.txtBoxKodZusPrzerwy._ErrorText = "To pole nie może być puste";
      this.txtBoxKodZusPrzerwy._NazwaPola = "Kod ZUS przerwy";
      this.txtBoxKodZusPrzerwy._PoleWymagane = true;
      this.txtBoxKodZusPrzerwy._PowiekszajPierwszaLitere = false;
      this.txtBoxKodZusPrzerwy.EditMask = null;
      this.txtBoxKodZusPrzerwy.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
      this.txtBoxKodZusPrzerwy.ErrorInfo.ErrorMessageCaption = "Błąd maski";
      this.txtBoxKodZusPrzerwy.ErrorInfo.ShowErrorMessage = false;
      this.txtBoxKodZusPrzerwy.Location = new System.Drawing.Point(155, 81);
      this.txtBoxKodZusPrzerwy.Name = "txtBoxKodZusPrzerwy";
      this.txtBoxKodZusPrzerwy.NullText = null;
      this.txtBoxKodZusPrzerwy.Size = new System.Drawing.Size(106, 20);
      this.txtBoxKodZusPrzerwy.TabIndex = 14;
      this.txtBoxKodZusPrzerwy.Tag = null;
      this.txtBoxKodZusPrzerwy.Value = "";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(18, 84);
      this.label3.MaximumSize = new System.Drawing.Size(100, 0);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(90, 26);
      this.label3.TabIndex = 13;
      this.label3.Text = "Kod świadczenia przerwy";
      // 
      // ideDataPrzerwyDo
      // 
      this.ideDataPrzerwyDo._NazwaPola = "Okres przerwy do";
      this.ideDataPrzerwyDo._Wymagane = false;
      this.ideDataPrzerwyDo.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage")));
      this.ideDataPrzerwyDo.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage")));
      this.ideDataPrzerwyDo.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
      this.ideDataPrzerwyDo.EmptyAsNull = true;
      this.ideDataPrzerwyDo.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
      this.ideDataPrzerwyDo.Location = new System.Drawing.Point(305, 54);
      this.ideDataPrzerwyDo.Name = "ideDataPrzerwyDo";
      this.ideDataPrzerwyDo.Size = new System.Drawing.Size(177, 20);
      this.ideDataPrzerwyDo.TabIndex = 6;
      this.ideDataPrzerwyDo.Tag = null;
      this.ideDataPrzerwyDo._CustomValidation += new Infra.Formy.ValidateControl(this.ideDataPrzerwyDo__CustomValidation);
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(282, 57);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(19, 13);
      this.label7.TabIndex = 12;
      this.label7.Text = "do";
      // 
      // ideDataPrzerwyOd
      // 
      this.ideDataPrzerwyOd._NazwaPola = "Okres przerwy od";
      this.ideDataPrzerwyOd._Wymagane = true;
      this.ideDataPrzerwyOd.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage1")));
      this.ideDataPrzerwyOd.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage1")));
      this.ideDataPrzerwyOd.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
      this.ideDataPrzerwyOd.EmptyAsNull = true;
      this.ideDataPrzerwyOd.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
      this.ideDataPrzerwyOd.Location = new System.Drawing.Point(155, 54);
      this.ideDataPrzerwyOd.Name = "ideDataPrzerwyOd";
      this.ideDataPrzerwyOd.Size = new System.Drawing.Size(129, 20);
      this.ideDataPrzerwyOd.TabIndex = 5;
      this.ideDataPrzerwyOd.Tag = null;
      this.ideDataPrzerwyOd._CustomValidation += new Infra.Formy.ValidateControl(this.ideDataPrzerwyOd__CustomValidation);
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
      this.pskTytulUbezpieczenia.Size = new System.Drawing.Size(412, 20);
      this.pskTytulUbezpieczenia.StronaBledow = Infra.Formy.StronaWyswietlania.Puste;
      this.pskTytulUbezpieczenia.StronaOpisu = Infra.Formy.StronaWyswietlania.Puste;
      this.pskTytulUbezpieczenia.TabIndex = 1;
      this.pskTytulUbezpieczenia.Wartosc = null;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(18, 57);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(89, 13);
      this.label2.TabIndex = 2;
      this.label2.Text = "Okres przerwy od";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(20, 30);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(103, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Tytuł ubezpieczenia";
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.groupBox1);
      this.panel1.Controls.Add(this.infraFormExtender1);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Padding = new System.Windows.Forms.Padding(8);
      this.panel1.Size = new System.Drawing.Size(589, 180);
      this.panel1.TabIndex = 2;
      // 
      // infraFormExtender1
      // 
      this.infraFormExtender1.Location = new System.Drawing.Point(12, 152);
      this.infraFormExtender1.Name = "infraFormExtender1";
      this.infraFormExtender1.Size = new System.Drawing.Size(91, 17);
      this.infraFormExtender1.SupressKeyEvents = false;
      this.infraFormExtender1.TabIndex = 13;
      this.infraFormExtender1.TabStop = false;
      // 
      // btnOk
      // 
      this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOk.Image = global::Infra.KP.Properties.Resources.button_OK;
      this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnOk.Location = new System.Drawing.Point(425, 6);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(75, 23);
      this.btnOk.TabIndex = 11;
      this.btnOk.Text = "&Ok";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // btnAnuluj
      // 
      this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnAnuluj.Image = global::Infra.KP.Properties.Resources.button_Anuluj;
      this.btnAnuluj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnAnuluj.Location = new System.Drawing.Point(506, 6);
      this.btnAnuluj.Name = "btnAnuluj";
      this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
      this.btnAnuluj.TabIndex = 12;
      this.btnAnuluj.Text = "&Anuluj";
      this.btnAnuluj.UseVisualStyleBackColor = true;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.btnAnuluj);
      this.panel2.Controls.Add(this.btnOk);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel2.Location = new System.Drawing.Point(0, 145);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(589, 35);
      this.panel2.TabIndex = 3;
      // 
      // FrmKPZUS_Przerwa_Dopisz
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(589, 180);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.panel1);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FrmKPZUS_Przerwa_Dopisz";
      this.Text = "ZUS ubezpieczenie dodatkowe - przerwa Dopisywanie";
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtBoxOpisPrzyczyny)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtBoxKodZusPrzerwy)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ideDataPrzerwyDo)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ideDataPrzerwyOd)).EndInit();
      this.panel1.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Label label1;
    private Infra.Formy.ProstySlownikKontrolka pskTytulUbezpieczenia;
    private System.Windows.Forms.Label label2;
    private Infra.Formy.InfraDateEdit ideDataPrzerwyDo;
    private System.Windows.Forms.Label label7;
    private Infra.Formy.InfraDateEdit ideDataPrzerwyOd;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Button btnAnuluj;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Label label3;
    private Infra.Formy.InfraTextBox txtBoxKodZusPrzerwy;
    private Infra.Formy.InfraTextBox txtBoxOpisPrzyczyny;
    private Infra.Formy.InfraFormExtender infraFormExtender1;
  }
}
