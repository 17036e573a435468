/*
 * Modal add/edit dialog for one `KPSlKlZal` record. `OtworzDoEdycji` copies the record into the
 * controls and shows the dialog. OK validates, writes the fields back, and saves through
 * `CtrlKPKlZal`. Only after a successful save is the data set updated and the dialog closed. The
 * limit-table field can open the limits controller's lookup to pick a `KPLimityNaglowki`. In every
 * case except a null input, the caller gets back the same object it passed in.
 */
namespace Infra.XInfra.XKPSlowniki {
  using System.Windows.Forms;
  using Infra.Formy;
  using System;
  using Infra.XInfra.XKP.StrukturyDanychKP;
  using Infra.Standardy;
  using static Infra.XInfra.XKP.KomunikatyXINFRA;

  public class SlKlZalDopisz : Form {
    private BindingSource bindingSource;
    private Panel panelButtons;
    private Button buttonAnuluj;
    private Button buttonOK;
    private InfraFormExtender infraFormExtender;
    private GroupBox groupOpis;
    private Infra.Formy.ProstySlownikKontrolka nrtabelikpProstySlownik;
    private Label labelNrTabeliKP;
    private Label labelSymbol;
    private CheckBox prrywatnyCheckBox;
    private InfraTextBox nazwaTextBox;
    private Label labelNazwa;
    private ValidCharactersTextBox symbolTextBox;

    /// <summary>
    /// Taken from the parent dictionary window. It supplies the data set for the duplicate check,
    /// the limits lookup, and saving.
    /// </summary>
    private CtrlKPKlZal refCtrl = null;
    private KPSlKlZal kpsl = null;
    private string obiektedycji_Nazwa = "SŁOWNIK KLUCZY ZALICZENIA";
    /// <summary>
    /// Decides whether the symbol must be unique and whether it stays editable.
    /// </summary>
    private TrybPracyDopiszModyfikujEnum trybPracy = TrybPracyDopiszModyfikujEnum.Dopisz;

    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Builds no controls; only the `SlKlZal` constructor produces a usable dialog.
    /// </summary>
    public SlKlZalDopisz()
    {
    }

    /// <summary>
    /// Handlers are wired after `InitializeComponent` creates the controls. The valid-character set
    /// overrides the empty one set there. `ExtendForm` runs last, after the symbol box has been
    /// registered.
    /// </summary>
    public SlKlZalDopisz(SlKlZal refoknoSl) {
      this.InitializeComponent();
      this.symbolTextBox.ValidText = Infra.XInfra.XKP.Pomocnicze.InfraControlsAutomation.SymbolValidText;
      this.symbolTextBox.Validating +=
        new System.ComponentModel.CancelEventHandler(this.symbolTextBox_Validating);
      this.symbolTextBox._CustomValidation +=
        new Infra.Formy.ValidateControl(this.symbolTextBox__CustomValidation);
      this.refCtrl = refoknoSl.RefCtrl;
      InfraFormExtender.DodajDoListy(
        this.symbolTextBox
        , this
        );
      this.nrtabelikpProstySlownik.OnSzukajClick +=
        new Infra.Formy.Szukaj(this.nrtabelikpProstySlownik_OnSzukajClick);
      this.nrtabelikpProstySlownik._CustomValidation +=
        new Infra.Formy.ValidateControl(this.nrtabelikpProstySlownik__CustomValidation);
      this.infraFormExtender.ExtendForm();
    }

    /// <summary>
    /// The duplicate check runs only when adding; when modifying, the symbol is read-only, so it
    /// cannot collide. A match blocks saving because the error is critical.
    /// </summary>
    private void symbolTextBox__CustomValidation(object sender,
                              Infra.Formy.CustomValidationEventArgs e) {
      if (this.trybPracy == TrybPracyDopiszModyfikujEnum.Dopisz
          && this.refCtrl.KPSklPlDataSet.KPSlKlZal.FindByKodKlucza(this.symbolTextBox.Text) != null) {
        e.ErrorMessage = "Symbol występuje w słowniku.";
        e.CriticalError = true;
      }
    }

    /// <summary>
    /// The `else` belongs to the inner `if`. With no selected value, a required field fails as
    /// empty. An optional field fails only when text was typed that did not resolve; for example
    /// "12" with no matching header fails, while an empty box passes.
    /// </summary>
    private void nrtabelikpProstySlownik__CustomValidation(object sender,
      Infra.Formy.CustomValidationEventArgs e) {
      if (this.nrtabelikpProstySlownik.Wartosc == null)
        if (this.nrtabelikpProstySlownik.Wymagane) {
          e.CriticalError = true;
          e.ErrorMessage = "Niedozwolony pusty symbol tabeli limitów.";
        }
        else {
          if (this.nrtabelikpProstySlownik.Text.Length > 0) {
            e.CriticalError = true;
            e.ErrorMessage = "Nieprawidłowy symbol tabeli limitów";
          }
        }
    }

    /// <summary>
    /// Symbols are stored upper case.
    /// </summary>
    private void symbolTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
      this.symbolTextBox.Text = this.symbolTextBox.Text.ToUpper();
    }

    /// <summary>
    /// Non-numeric text opens the lookup with no preset. The lookup's result, possibly null,
    /// replaces the field value.
    /// </summary>
    private void nrtabelikpProstySlownik_OnSzukajClick(object sender, EventArgs args) {
      KPLimityNaglowki limityNaglowkiObiektPomoc = null;
      int numerTablicyLimituPomoc;
      if (Int32.TryParse(
            this.nrtabelikpProstySlownik.Text
            , out numerTablicyLimituPomoc)) {
        limityNaglowkiObiektPomoc = KPLimityNaglowki.DajObiekt(numerTablicyLimituPomoc);
      }
      KPLimityNaglowki limityNaglowkiObiektWybrany =
        this.refCtrl.RefCtrlXSlSkPl.RefCtrlKPLimity.WywolanieSlLimityNaglowkiPomocZPelnaObsluga(
          limityNaglowkiObiektPomoc
          , this);
      this.nrtabelikpProstySlownik.Wartosc = limityNaglowkiObiektWybrany;
    }

    /// <summary>
    /// Reads `this.kpsl` for the table number, so `OtworzDoEdycji` must assign it before calling
    /// this. A table number of 0 is shown as an empty field.
    /// </summary>
    private void InicjowanieKontrolek(KPSlKlZal kpsl) {
      this.SuspendLayout();
      this.symbolTextBox.ReadOnly = false;
      this.Text = "Słownik kluczy zaliczenia - Dopisz/Zmień";
      this.symbolTextBox.Text = kpsl.kodKlucza;
      this.nazwaTextBox.Text = kpsl.nazwaSkr;
      this.prrywatnyCheckBox.Checked = kpsl.prywatny;
      if (this.kpsl.nrTablicyKP == 0)
        this.nrtabelikpProstySlownik.Text = "";
      else
        this.nrtabelikpProstySlownik.Text = kpsl.nrTablicyKP.ToString();

      if (this.trybPracy == TrybPracyDopiszModyfikujEnum.Dopisz)
        this.symbolTextBox.Select();
      else {
        this.symbolTextBox.ReadOnly = true;
        this.nazwaTextBox.Select();
      }
      this.ResumeLayout();
    }

    /// <summary>
    /// A null record shows a message and returns null without opening the dialog.
    /// </summary>
    public KPSlKlZal OtworzDoEdycji(KPSlKlZal kpslskzal,
                           TrybPracyDopiszModyfikujEnum trybpracy,
                           System.Windows.Forms.IWin32Window oknoRodzica) {
      if (kpslskzal == null) {
        OknaDialogowe.AsteriskSzablon(
          XKP.XKP003(this.obiektedycji_Nazwa));
        return null;
      }
      this.trybPracy = trybpracy;
      this.kpsl = kpslskzal;
      this.InicjowanieKontrolek(kpsl);
      this.ShowDialog(oknoRodzica);
      return this.kpsl;
    }

    /// <summary>
    /// Any exception while copying fields back (for example a header whose `nrTablicyKP` has no
    /// value) shows a message and keeps the dialog open. A failed save also keeps it open with the
    /// edited values.
    /// </summary>
    private void buttonOK_Click(object sender, EventArgs e) {
      if (!InfraFormExtender.Validate(this))
        return;
      try {
        this.kpsl.kodKlucza = this.symbolTextBox.Text;
        this.kpsl.nazwaSkr = this.nazwaTextBox.Text;
        KPLimityNaglowki limityNaglowkiObiekt =
          this.nrtabelikpProstySlownik.Wartosc as KPLimityNaglowki;
        // No selected header is stored as 0, matching the empty display in `InicjowanieKontrolek`.
        if (limityNaglowkiObiekt == null)
          this.kpsl.nrTablicyKP = 0;
        else
          this.kpsl.nrTablicyKP = limityNaglowkiObiekt.nrTablicyKP.Value;
        this.kpsl.prywatny = this.prrywatnyCheckBox.Checked;
      }
      catch {
        OknaDialogowe.AsteriskSzablon(
          XKP.XKP008(this.obiektedycji_Nazwa)
          );
        return;
      }
      if (this.refCtrl.ZapisanieDanychDoBazy(this.kpsl)) {
        this.refCtrl.ZapamietanieDanychDataSet(this.kpsl);
        this.Close();
      }
      else {
        OknaDialogowe.AsteriskSzablon(
          XKP.XKP020(this.obiektedycji_Nazwa)
        );
      }
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (this.components != null)) {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Field lengths are limited to 7 for the symbol, 35 for the name and 3 for the table number.
    /// Anuluj is the cancel button with a Cancel result, so Esc closes without saving. OK has no
    /// dialog result, so it closes only through `Close` after a successful save.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.panelButtons = new System.Windows.Forms.Panel();
      this.buttonAnuluj = new System.Windows.Forms.Button();
      this.buttonOK = new System.Windows.Forms.Button();
      this.infraFormExtender = new Infra.Formy.InfraFormExtender(this.components);
      this.groupOpis = new System.Windows.Forms.GroupBox();
      this.symbolTextBox = new Infra.Formy.ValidCharactersTextBox();
      this.nrtabelikpProstySlownik = new Infra.Formy.ProstySlownikKontrolka();
      this.labelNrTabeliKP = new System.Windows.Forms.Label();
      this.labelSymbol = new System.Windows.Forms.Label();
      this.prrywatnyCheckBox = new System.Windows.Forms.CheckBox();
      this.nazwaTextBox = new Infra.Formy.InfraTextBox();
      this.labelNazwa = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
      this.panelButtons.SuspendLayout();
      this.groupOpis.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nazwaTextBox)).BeginInit();
      this.SuspendLayout();
      this.panelButtons.Controls.Add(this.buttonAnuluj);
      this.panelButtons.Controls.Add(this.buttonOK);
      this.panelButtons.Controls.Add(this.infraFormExtender);
      this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panelButtons.Location = new System.Drawing.Point(0, 158);
      this.panelButtons.Name = "panelButtons";
      this.panelButtons.Size = new System.Drawing.Size(576, 40);
      this.panelButtons.TabIndex = 1;
      this.buttonAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom |
                                       System.Windows.Forms.AnchorStyles.Right)));
      this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonAnuluj.Location = new System.Drawing.Point(493, 9);
      this.buttonAnuluj.Name = "buttonAnuluj";
      this.buttonAnuluj.Size = new System.Drawing.Size(75, 23);
      this.buttonAnuluj.TabIndex = 7;
      this.buttonAnuluj.Text = "&Anuluj";
      this.buttonAnuluj.UseVisualStyleBackColor = true;
      //
      // buttonOK
      //
      this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom |
                                   System.Windows.Forms.AnchorStyles.Right)));
      this.buttonOK.Location = new System.Drawing.Point(412, 9);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(75, 23);
      this.buttonOK.TabIndex = 6;
      this.buttonOK.Text = "&OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

      this.infraFormExtender.Anchor = ((System.Windows.Forms.AnchorStyles)(
      (System.Windows.Forms.AnchorStyles.Bottom
       | System.Windows.Forms.AnchorStyles.Left)));
      this.infraFormExtender.Location = new System.Drawing.Point(0, 16);
      this.infraFormExtender.Name = "infraFormExtender";
      this.infraFormExtender.Size = new System.Drawing.Size(446, 16);
      this.infraFormExtender.SupressKeyEvents = false;
      this.infraFormExtender.TabIndex = 8;
      this.infraFormExtender.TabStop = false;
      //
      // groupOpis
      //
      this.groupOpis.Controls.Add(this.symbolTextBox);
      this.groupOpis.Controls.Add(this.nrtabelikpProstySlownik);
      this.groupOpis.Controls.Add(this.labelNrTabeliKP);
      this.groupOpis.Controls.Add(this.labelSymbol);
      this.groupOpis.Controls.Add(this.prrywatnyCheckBox);
      this.groupOpis.Controls.Add(this.nazwaTextBox);
      this.groupOpis.Controls.Add(this.labelNazwa);
      this.groupOpis.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupOpis.Location = new System.Drawing.Point(0, 5);
      this.groupOpis.Name = "groupOpis";
      this.groupOpis.Size = new System.Drawing.Size(576, 153);
      this.groupOpis.TabIndex = 0;
      this.groupOpis.TabStop = false;
      this.groupOpis.Text = "Opis klucza zaliczenia";
      //
      // symbolTextBox
      //
      this.symbolTextBox._NazwaPola = "symbol klucza";
      this.symbolTextBox.FieldReference = "";
      this.symbolTextBox.Location = new System.Drawing.Point(117, 27);
      this.symbolTextBox.MaxLength = 7;
      this.symbolTextBox.Name = "symbolTextBox";
      this.symbolTextBox.Required = true;
      this.symbolTextBox.Size = new System.Drawing.Size(80, 20);
      this.symbolTextBox.TabIndex = 2;
      this.symbolTextBox.ValidText = "";
      //
      // nrtabelikpProstySlownik
      //
      this.nrtabelikpProstySlownik._MaskaInfra = false;
      this.nrtabelikpProstySlownik._NazwaPola = "nr tabeli limitów";
      this.nrtabelikpProstySlownik.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this.nrtabelikpProstySlownik.CzlonPo = "";
      this.nrtabelikpProstySlownik.CzlonPrzed = "";
      this.nrtabelikpProstySlownik.EditMask = null;
      this.nrtabelikpProstySlownik.KlasaDziedzinowa = "Infra.XInfra.XKPSlowniki.KPLimityNaglowki";
      this.nrtabelikpProstySlownik.Location = new System.Drawing.Point(117, 106);
      this.nrtabelikpProstySlownik.MaxLength = 3;
      this.nrtabelikpProstySlownik.Name = "nrtabelikpProstySlownik";
      this.nrtabelikpProstySlownik.NullText = null;
      this.nrtabelikpProstySlownik.PlikDLL = "xinfra.dll";
      this.nrtabelikpProstySlownik.Size = new System.Drawing.Size(431, 20);
      this.nrtabelikpProstySlownik.StosunekDlugosci = ((decimal)(3m));
      this.nrtabelikpProstySlownik.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
      this.nrtabelikpProstySlownik.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
      this.nrtabelikpProstySlownik.TabIndex = 7;
      this.nrtabelikpProstySlownik.Wartosc = null;
      this.nrtabelikpProstySlownik.Wymagane = false;
      //
      // labelNrTabeliKP
      //
      this.labelNrTabeliKP.AutoSize = true;
      this.labelNrTabeliKP.Location = new System.Drawing.Point(31, 110);
      this.labelNrTabeliKP.Name = "labelNrTabeliKP";
      this.labelNrTabeliKP.Size = new System.Drawing.Size(80, 13);
      this.labelNrTabeliKP.TabIndex = 6;
      this.labelNrTabeliKP.Text = "Nr tabeli limitów";
      //
      // labelSymbol
      //
      this.labelSymbol.AutoSize = true;
      this.labelSymbol.Location = new System.Drawing.Point(31, 31);
      this.labelSymbol.Name = "labelSymbol";
      this.labelSymbol.Size = new System.Drawing.Size(44, 13);
      this.labelSymbol.TabIndex = 1;
      this.labelSymbol.Text = "Symbol ";
      //
      // prrywatnyCheckBox
      //
      this.prrywatnyCheckBox.AutoSize = true;
      this.prrywatnyCheckBox.Location = new System.Drawing.Point(29, 82);
      this.prrywatnyCheckBox.Name = "prrywatnyCheckBox";
      this.prrywatnyCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
      this.prrywatnyCheckBox.Size = new System.Drawing.Size(146, 17);
      this.prrywatnyCheckBox.TabIndex = 5;
      this.prrywatnyCheckBox.Text = "Prywatny klucz zaliczenia";
      this.prrywatnyCheckBox.UseVisualStyleBackColor = true;
      //
      // nazwaTextBox
      //
      this.nazwaTextBox._ErrorText = "";
      this.nazwaTextBox._NazwaPola = "nazwa klucza zaliczenia";
      this.nazwaTextBox._PoleWymagane = true;
      this.nazwaTextBox._PowiekszajPierwszaLitere = false;
      this.nazwaTextBox.EditMask = null;
      this.nazwaTextBox.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
      this.nazwaTextBox.ErrorInfo.ErrorMessageCaption = "Błąd maski";
      this.nazwaTextBox.ErrorInfo.ShowErrorMessage = false;
      this.nazwaTextBox.Location = new System.Drawing.Point(117, 52);
      this.nazwaTextBox.MaxLength = 35;
      this.nazwaTextBox.Name = "nazwaTextBox";
      this.nazwaTextBox.NullText = null;
      this.nazwaTextBox.Size = new System.Drawing.Size(431, 20);
      this.nazwaTextBox.TabIndex = 4;
      this.nazwaTextBox.Tag = null;
      this.nazwaTextBox.TextDetached = true;
      this.nazwaTextBox.Value = "";
      //
      // labelNazwa
      //
      this.labelNazwa.AutoSize = true;
      this.labelNazwa.Location = new System.Drawing.Point(31, 56);
      this.labelNazwa.Name = "labelNazwa";
      this.labelNazwa.Size = new System.Drawing.Size(74, 13);
      this.labelNazwa.TabIndex = 3;
      this.labelNazwa.Text = "Nazwa klucza";
      //
      // SlKlZalDopisz
      //
      this.AcceptButton = this.buttonOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonAnuluj;
      this.ClientSize = new System.Drawing.Size(576, 198);
      this.Controls.Add(this.groupOpis);
      this.Controls.Add(this.panelButtons);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SlKlZalDopisz";
      this.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
      this.Text = "SlKlZalDopisz";
      // After Text: Mono, keeping the window's size when Text brings the caption back, takes its height from the client.
      this.ControlBox = false;
      ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
      this.panelButtons.ResumeLayout(false);
      this.groupOpis.ResumeLayout(false);
      this.groupOpis.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nazwaTextBox)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
