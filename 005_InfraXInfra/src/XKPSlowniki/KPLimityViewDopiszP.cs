/*
 * A modal dialog for adding or modifying one monthly or yearly threshold record: its change date,
 * rate, minimum and maximum. The caller invokes OtworzMiesieczneDoEdycji or OtworzRoczneDoEdycji.
 * Each one stores the record, combines the mode flags in trybPracy, clears the other record, fills
 * the controls and shows the dialog. On OK, the validators bound to the rate and maximum fields
 * run. The maximum validator also leaves the parsed minimum and maximum in fields, which the OK
 * handler then copies into the record. The record is saved through the owning control taken from
 * the KPLimityView given to the constructor, and on success it is stored in that control's
 * in-memory dataset before the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1Input;

using Infra.XInfra.XKP;
using Infra.Standardy;
using Infra.Formy;
using Infra.XInfra.XKP.StrukturyDanychKP;


namespace Infra.XInfra.XKPSlowniki
{
  /// <summary>
  /// Opis formularza
  /// </summary>
  public class KPLimityViewDopiszP : System.Windows.Forms.Form
  {
    #region .NET designer variables
    private System.Windows.Forms.Label labelDataZmiany;
    private System.Windows.Forms.BindingSource bindingSource;
    /// <summary>
    /// A required date field with EmptyAsNull set, so a cleared date reads as ValueIsDbNull; in
    /// that case the rate validator skips its uniqueness check.
    /// </summary>
    private Infra.Formy.InfraDateEdit datazmianyDateEdit;
    private System.Windows.Forms.Panel panelButtons;
    private System.Windows.Forms.Button buttonAnuluj;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.GroupBox groupOpis;
    private Infra.Formy.InfraFormExtender infraFormExtender;
    private System.Windows.Forms.Label labelStopa;
    private System.Windows.Forms.GroupBox groupSeparator;
    private System.Windows.Forms.Label labelMinimum;
    private System.Windows.Forms.Label labelMaksimum;
    /// <summary>
    /// walMaksimum is bound to this field, but its custom handler reads both this field and
    /// minimumNumeric.
    /// </summary>
    private C1.Win.C1Input.C1NumericEdit maksimumNumeric;
    private C1.Win.C1Input.C1NumericEdit minimumNumeric;
    private System.Windows.Forms.GroupBox groupDataZmiany;
    private C1.Win.C1Input.C1NumericEdit stopaNumeric;
    /// <summary>
    /// Bound to stopaNumeric in InitializeComponent, where both its required and custom handlers
    /// are attached.
    /// </summary>
    private Infra.Formy.KomponentDoWalidacji walStopa;
    private Infra.Formy.KomponentDoWalidacji walMaksimum;
    private System.ComponentModel.IContainer components = null;
    #endregion

    #region Pola robocze i enumy

    /// <summary>referencja do kontrolki przekazana w konstruktorze - skąd są dane</summary>
    private CtrlKPLimity refCtrl = null;


    /// <summary>referencja do rekordu progu miesięcznego do dodania/edycji</summary>
    private KPLimityMc kplimitymc = null;


    /// <summary>referencja do rekordu progu rocznego do dodania/edycji</summary>
    private KPLimityRok kplimityrok = null;


    /// <summary>możliwe tryby działania dla okna edycji</summary>
    private enum TrybPracyLimityDopiszModyfikujEnum
    {
      /// <summary> dopisuje próg - inicjowanie okna</summary>
      Dopisz = 0x0001,

      /// <summary>edytuje próg - inicjowanie okna</summary>
      Modyfikuj = 0x0002,

      /// <summary>i dopisuję i modyfikuję próg miesięczny</summary>
      Miesieczny = 0x0004,

      /// <summary>i dopisuję i modyfikuję próg roczny</summary>
      Roczny = 0x0008
    }


    /// <summary>zapamiętanie nazwy obiektu edycji; uzupełniana na ekranie i w komunikatach</summary>
    string obiektedycji_Nazwa = "OPIS PROGU";


    /// <summary>rejestracja trybu pracy okna</summary>
    TrybPracyLimityDopiszModyfikujEnum trybPracy = TrybPracyLimityDopiszModyfikujEnum.Dopisz | TrybPracyLimityDopiszModyfikujEnum.Miesieczny;


    /// <summary>Wewnętrzny tryb dopisywania</summary>
    bool trybDOPISZ = false;


    /// <summary>wielkości minimum, maksimum z okna</summary>
    decimal minimumParsed = 0, maksimumParsed = 0;

    /// <summary>hidden wywalone</summary>
    private KPLimityViewDopiszP() { }


    /// <summary>parametryczny konstruktor; wewnętrzne referencje przypisuje</summary>
    /// <param name="refoknoSl">widok zajmujący się d-czkami limitów</param>
    public KPLimityViewDopiszP(KPLimityView refoknoSl)
    {
      // constructor
      InitializeComponent();

      // Only the owning control is kept from the view; it supplies the dataset for the uniqueness
      // check and the save calls.
      this.refCtrl = refoknoSl.RefCtrlKPLimity;

      // error provider dla combo'x
      stopaNumeric.ErrorInfo.ErrorProvider = maksimumNumeric.ErrorInfo.ErrorProvider =
        new ErrorProvider();
      stopaNumeric.ErrorInfo.ShowErrorMessage = maksimumNumeric.ErrorInfo.ShowErrorMessage = false;

      // validacja komponentów
      stopaNumeric.FormatType = FormatTypeEnum.CustomFormat;
        stopaNumeric.DisplayFormat.FormatType = FormatTypeEnum.CustomFormat;
        stopaNumeric.EditFormat.FormatType = FormatTypeEnum.CustomFormat;
        // The rate takes at most six characters with up to two decimals, for example 12.5 or
        // 100.25.
        stopaNumeric.DisplayFormat.CustomFormat = stopaNumeric.EditFormat.CustomFormat =  "##0.##"; stopaNumeric.MaxLength = 6;


      // Enter also reaches buttonOK_Click because it is the AcceptButton, and Escape reaches
      // buttonAnuluj_Click because it is the CancelButton.
      buttonOK.Click += new EventHandler(buttonOK_Click);
      buttonAnuluj.Click += new EventHandler(buttonAnuluj_Click);

      infraFormExtender.ExtendForm();
    }

    #endregion

    #region Walidacja i lock-clear
    /// <summary>walidacja custom</summary>
    private void walStopa__CustomValidation(object sender, CustomValidationEventArgs e)
    {
      // An empty rate is left to walStopa__WymaganeValidation, which flags it; this handler checks
      // only a typed value.
      if (stopaNumeric.Text.Length > 0)
      {
        decimal stopaParsed = 0;
        try
        {
          // Text that decimal.Parse cannot read under the current culture becomes a critical error
          // with message XKP008.
          stopaParsed = decimal.Parse(stopaNumeric.Text);
        }
        catch
        {
          e.CriticalError = true;
          e.ErrorMessage = KomunikatyXINFRA.XKP.XKP008(obiektedycji_Nazwa + " - wartość stopy");
          return;
        }

        bool czySprawdzacStope = true;
        // Uniqueness is checked only when a date is set; with an empty date the rate passes this
        // step.
        if (!datazmianyDateEdit.ValueIsDbNull)
        {
          // Modes below Roczny (8) are monthly: Dopisz|Miesieczny is 5 and Modyfikuj|Miesieczny is
          // 6, while the yearly modes are 9 and 10. The record read here is non-null because the
          // Otworz methods refuse a null record.
          if ((int) trybPracy < (int)TrybPracyLimityDopiszModyfikujEnum.Roczny)
            czySprawdzacStope = refCtrl.KPSlLimityDataSet.KPLimityMc.UnikalnaStopa(kplimitymc.nrTablicyKP, datazmianyDateEdit.Value, kplimitymc.lp, stopaParsed);
          else
            czySprawdzacStope = refCtrl.KPSlLimityDataSet.KPLimityRok.UnikalnaStopa(kplimityrok.nrTablicyKP, datazmianyDateEdit.Value, kplimityrok.lp, stopaParsed);
        }

        // A false result from UnikalnaStopa marks the rate as a critical error, and the message
        // names the date from which the threshold table applies.
        if (!czySprawdzacStope)
        {
          e.CriticalError = true;
          e.ErrorMessage = KomunikatyXINFRA.XKP.XKP031(" STOPY w opisie tablicy progów obowiązującej od " + datazmianyDateEdit.Value.ToShortDateString());
        }
        else
        {
        }
 
      }
    }

    /// <summary>walidacja wymagane</summary>
    private void walStopa__WymaganeValidation(object sender, CustomValidationEventArgs e)
    {
      // A DB-null value and empty text both count as missing.
      if (stopaNumeric.ValueIsDbNull  || stopaNumeric.Text.Length < 1)
      {
        e.CriticalError = true;
      }
    }


    /// <summary>walidacja custom</summary>
    private void walMaksimum__CustomValidation(object sender, CustomValidationEventArgs e)
    {
      // Stores the parsed bounds in minimumParsed and maksimumParsed, which buttonOK_Click writes
      // into the record, so saving relies on this validator having run first.
      try
      {
        // A Value whose string form does not parse, such as an empty string, throws here, and the
        // catch reports the range values as invalid.
        minimumParsed = decimal.Parse(((C1NumericEdit)minimumNumeric).Value.ToString());
        maksimumParsed = decimal.Parse(((C1NumericEdit)maksimumNumeric).Value.ToString());
      } 
      catch
      {
        e.CriticalError = true;
        e.ErrorMessage = KomunikatyXINFRA.XKP.XKP008("WARTOŚCI MINIMALNA, MAKSYMALNA PRZEDZIAŁU");
        return;
      }

      // Equal bounds pass: minimum 100 with maximum 50 fails with XKP022, while 100 with 100
      // passes.
      if (maksimumParsed < minimumParsed)
      {
        e.CriticalError = true;
        e.ErrorMessage = KomunikatyXINFRA.XKP.XKP022(" od-do");
      }
    }

    /// <summary>walidacja wymagane</summary>
    private void walMaksimum__WymaganeValidation(object sender, CustomValidationEventArgs e)
    {
    }

    #endregion

    #region OTWIERANIE - inicjalizacja kontrolek
    /// <summary>
    /// Inicjowanie kontrolek okna dialogowego na żądanie danych
    /// </summary>
    private void InicjowanieKontrolek()
    {
      string subext = "";
      // Modes are split at the Roczny value: below 8 is monthly and 8 or more is yearly, so at
      // most one branch below fills the controls.
      bool trybmc = ((int)trybPracy < (int)TrybPracyLimityDopiszModyfikujEnum.Roczny),
        trybrok = ((int)trybPracy >= (int)TrybPracyLimityDopiszModyfikujEnum.Roczny);
      // Reset first, so a mode whose record is missing falls through to the modify caption and a
      // read-only rate.
      trybDOPISZ = false;

      SuspendLayout();
      if (trybmc)
      {
        if (kplimitymc != null)
        {
          // --- tablica miesięczna

          subext = " miesięcznego";
          // A record with no change date defaults to today; this writes into the caller's record
          // even if the dialog is cancelled later.
          if (kplimitymc.dataZmiany == DateTime.MinValue)
          {
            kplimitymc.dataZmiany = DateTime.Today;
          }
          // Adding is true only for the exact combination Dopisz|Miesieczny (5);
          // Modyfikuj|Miesieczny (6) leaves it false.
          trybDOPISZ = (trybPracy == (TrybPracyLimityDopiszModyfikujEnum.Dopisz | TrybPracyLimityDopiszModyfikujEnum.Miesieczny));
          datazmianyDateEdit.Value = kplimitymc.dataZmiany;

          // Any failure while filling the numeric fields is swallowed, and the fields not yet set
          // keep their previous values.
          try
          {
            stopaNumeric.Value = kplimitymc.stopa;
            minimumNumeric.Value = kplimitymc.minMc;
            maksimumNumeric.Value = kplimitymc.maxMc;
          }
          catch
          { }
        }
      }

      if (trybrok)
      {
        if (kplimityrok != null)
        {
          // --- tablica roczna

          subext = " rocznego";
          if (kplimityrok.dataZmiany == DateTime.MinValue)
          {
            kplimityrok.dataZmiany = DateTime.Today;
          }
          // Adding only for Dopisz|Roczny (9); the value 10 means modifying.
          trybDOPISZ = (trybPracy == (TrybPracyLimityDopiszModyfikujEnum.Dopisz | TrybPracyLimityDopiszModyfikujEnum.Roczny));
          datazmianyDateEdit.Value = kplimityrok.dataZmiany;

          try
          {
            stopaNumeric.Value = kplimityrok.stopa;
            minimumNumeric.Value = kplimityrok.minRok;
            maksimumNumeric.Value = kplimityrok.maxRok;

          }
          catch
          { }
        }
      }

      // The rate can be edited only when adding; when modifying it stays enabled but read-only.
      if (trybDOPISZ)
      {
        // Caption example: adding a monthly threshold gives "Dopisywanie progu miesięcznego".
        subext = "Dopisywanie progu" + subext;
        stopaNumeric.Enabled = true;
        stopaNumeric.ReadOnly = false;
      }
      else
      {
        subext = "Modyfikacja progu" + subext;
        stopaNumeric.Enabled = true;
        stopaNumeric.ReadOnly = true;
      }

      // Clears error marks left on the two validated fields by an earlier validation.
      stopaNumeric.ErrorInfo.ErrorProvider.Clear();
      maksimumNumeric.ErrorInfo.ErrorProvider.Clear();

      groupOpis.Select();
      Text = subext;
      ResumeLayout();
    }


    /// <summary>
    /// Otwieranie klasy do edycji danych (pobranie od własciciela)
    /// </summary>
    /// <param name="kplimitymc">obiekt limitu jaki będzie otwarty w edycji</param>
    /// <param name="trybpracy">tryb pracy czy dopiszymy czy modyfikujemy</param>
    /// <param name="oknoRodzica">referencja do obiektu będącego rodzicem dla okna MessageBox</param>
    /// <returns>nowy dokument</returns>
    public KPLimityMc OtworzMiesieczneDoEdycji(KPLimityMc kplimitymc, TrybPracyDopiszModyfikujEnum trybpracy, IWin32Window oknoRodzica)
    {
      // This name is used in the messages and validation errors for this opening of the dialog.
      obiektedycji_Nazwa = "DEFINICJA PROGU MIESIĘCZNEGO";

      // A null record shows XKP003 and returns null without opening the dialog.
      if (kplimitymc == null)
      {
        OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP003(obiektedycji_Nazwa));
        return null;
      }

      // Maps the shared add/modify enum onto the local flags: Dopisz gives Miesieczny|Dopisz (5),
      // and any other value gives Miesieczny|Modyfikuj (6).
      trybPracy = (TrybPracyLimityDopiszModyfikujEnum)((int)(TrybPracyLimityDopiszModyfikujEnum.Miesieczny |
        ((int)trybpracy == (int)TrybPracyDopiszModyfikujEnum.Dopisz ? TrybPracyLimityDopiszModyfikujEnum.Dopisz : TrybPracyLimityDopiszModyfikujEnum.Modyfikuj)));

      this.kplimitymc = kplimitymc;
      // Only one record is held at a time, so a yearly record from an earlier call cannot be
      // validated or saved now.
      kplimityrok = null;
      InicjowanieKontrolek();
      ShowDialog(oknoRodzica);
      // Returns the object that was passed in, edited in place on a successful save; after a
      // cancel it is still returned, unchanged except for a change date that may have been
      // defaulted.
      return this.kplimitymc;
    }


    /// <summary>
    /// Otwieranie klasy do edycji danych (pobranie od własciciela)
    /// </summary>
    /// <param name="kplimityrok">obiekt limitu jaki będzie otwarty w edycji</param>
    /// <param name="trybpracy">tryb pracy czy dopiszymy czy modyfikujemy</param>
    /// <param name="oknoRodzica">referencja do obiektu będącego rodzicem dla okna MessageBox</param>
    /// <returns>nowy dokument</returns>
    public KPLimityRok OtworzRoczneDoEdycji(KPLimityRok kplimityrok, TrybPracyDopiszModyfikujEnum trybpracy, IWin32Window oknoRodzica)
    {
      obiektedycji_Nazwa = "DEFINICJA PROGU ROCZNEGO";

      if (kplimityrok == null)
      {
        OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP003(obiektedycji_Nazwa));
        return null;
      }

      // Dopisz gives Roczny|Dopisz (9), and any other value gives Roczny|Modyfikuj (10).
      trybPracy = (TrybPracyLimityDopiszModyfikujEnum)((int)(TrybPracyLimityDopiszModyfikujEnum.Roczny |
        ((int)trybpracy == (int)TrybPracyDopiszModyfikujEnum.Dopisz ? TrybPracyLimityDopiszModyfikujEnum.Dopisz : TrybPracyLimityDopiszModyfikujEnum.Modyfikuj)));

      this.kplimityrok = kplimityrok;
      kplimitymc = null;
      InicjowanieKontrolek();
      ShowDialog(oknoRodzica);
      // Returns the same reference that was passed in, as in the monthly case.
      return this.kplimityrok;
    }

    #endregion

    #region EVENTY

    /// <summary>
    /// zatwierdzenie danych przyciskiem OK - walidacja i zapis progu
    /// </summary>
    private void buttonOK_Click(object sender, EventArgs e)
    {
      // przeprowadzenie walidacji komponentów na formatkach wprowadzania atrybutów
      // z tego miejsca m.in. uaktywnią się wszystkie podpowiedzi walidacji pól

      bool czyWalidacjaOK = Infra.Formy.InfraFormExtender.Validate(this);
      // If any validator fails, the method stops here and the dialog stays open.
      if (!czyWalidacjaOK) return;


      string txtkomunikat = "";
      // Set only when the record for the current mode exists; if it stays null, the XKP003 message
      // is shown instead of a save.
      KPLimityBase obiektedycji = null;
      if ((int)trybPracy < (int)TrybPracyLimityDopiszModyfikujEnum.Roczny)
      {
        // ---- miesięczne limity -------
        txtkomunikat = "DEFINICJA PROGU MIESIĘCZNEGO";
        if (kplimitymc != null)
        {
          obiektedycji = kplimitymc;
          // Marks the record as a range and stamps the edit time; the rate is parsed again from
          // text that the rate validator has already accepted.
          kplimitymc.czyPrzedzial = true;
          kplimitymc.dataCzas = DateTime.Now;
          kplimitymc.dataZmiany = datazmianyDateEdit.Value;
          kplimitymc.stopa = decimal.Parse(stopaNumeric.Text);
          // The bounds come from the fields filled by walMaksimum__CustomValidation, not straight
          // from the controls.
          kplimitymc.maxMc = maksimumParsed;
          kplimitymc.minMc = minimumParsed;
        }
      }
      else if ((int)trybPracy >= (int)TrybPracyLimityDopiszModyfikujEnum.Roczny)
      {
        // ---- roczne limity -------
        txtkomunikat = "DEFINICJA PROGU ROCZNEGO";
        if (kplimityrok != null)
        {
          obiektedycji = kplimityrok;
          kplimityrok.czyPrzedzial = true;
          kplimityrok.dataCzas = DateTime.Now;
          kplimityrok.dataZmiany = datazmianyDateEdit.Value;
          kplimityrok.stopa = decimal.Parse(stopaNumeric.Text);
          // The yearly maximum is capped at 99999999, so for example 123456789 is saved as
          // 99999999; the monthly branch has no such cap.
          if (maksimumParsed > (decimal) 99999999)
            maksimumParsed =  (decimal) 99999999;
          kplimityrok.maxRok = maksimumParsed;
          kplimityrok.minRok = minimumParsed;
        }
      }


      // zapis danych do bazy
      if (obiektedycji == null)
      {
        // awarya - komunikat otrzymujemy kiedy tryb nie otrzymał poprawnie wartości
        OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP003(txtkomunikat));
      }
      else
      {
        // Saves through the owning control; on failure XKP020 is shown and the dialog stays open
        // for another try.
        if (refCtrl.ZapisanieDanychDoBazy_TablicaProgres(obiektedycji))
        {
          // udany update, insert w bazie danych

          // zapisanie danych w zbiorach roboczych w pamięci
          if ((int)trybPracy < (int)TrybPracyLimityDopiszModyfikujEnum.Roczny)
            refCtrl.ZapamietanieDanychDataSet(kplimitymc);
          else if ((int)trybPracy >= (int)TrybPracyLimityDopiszModyfikujEnum.Roczny)
            refCtrl.ZapamietanieDanychDataSet(kplimityrok);

          // Closes only after both the database write and the in-memory dataset update.
          Close();
        }
        else
        {
          OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP020(obiektedycji_Nazwa));
        }
      }
    }

    /// <summary>
    /// wyjście z okna poprzez przycisk Anuluj, klawisz Escape, zamknięcie okna przyciskiem X
    /// </summary>
    private void buttonAnuluj_Click(object sender, EventArgs e)
    {
      // Clears the error marks before closing; this button also carries DialogResult Cancel from
      // the designer.
      stopaNumeric.ErrorInfo.ErrorProvider.Clear();
      maksimumNumeric.ErrorInfo.ErrorProvider.Clear();
      Close();
    }

    #endregion EVENTY

    #region .NET designer
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The designer container holds the binding source, the form extender and both validators.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KPLimityViewDopiszP));
      this.labelDataZmiany = new System.Windows.Forms.Label();
      this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.datazmianyDateEdit = new Infra.Formy.InfraDateEdit();
      this.panelButtons = new System.Windows.Forms.Panel();
      this.buttonAnuluj = new System.Windows.Forms.Button();
      this.buttonOK = new System.Windows.Forms.Button();
      this.infraFormExtender = new Infra.Formy.InfraFormExtender(this.components);
      this.groupOpis = new System.Windows.Forms.GroupBox();
      this.stopaNumeric = new C1.Win.C1Input.C1NumericEdit();
      this.maksimumNumeric = new C1.Win.C1Input.C1NumericEdit();
      this.minimumNumeric = new C1.Win.C1Input.C1NumericEdit();
      this.labelMaksimum = new System.Windows.Forms.Label();
      this.labelMinimum = new System.Windows.Forms.Label();
      this.groupSeparator = new System.Windows.Forms.GroupBox();
      this.labelStopa = new System.Windows.Forms.Label();
      this.groupDataZmiany = new System.Windows.Forms.GroupBox();
      this.walStopa = new Infra.Formy.KomponentDoWalidacji(this.components);
      this.walMaksimum = new Infra.Formy.KomponentDoWalidacji(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.datazmianyDateEdit)).BeginInit();
      this.panelButtons.SuspendLayout();
      this.groupOpis.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.stopaNumeric)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.maksimumNumeric)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.minimumNumeric)).BeginInit();
      this.groupDataZmiany.SuspendLayout();
      this.SuspendLayout();
      // 
      // labelDataZmiany
      // 
      this.labelDataZmiany.AutoSize = true;
      this.labelDataZmiany.Location = new System.Drawing.Point(24, 20);
      this.labelDataZmiany.Name = "labelDataZmiany";
      this.labelDataZmiany.Size = new System.Drawing.Size(65, 13);
      this.labelDataZmiany.TabIndex = 2;
      this.labelDataZmiany.Text = "Data zmiany";
      // 
      // datazmianyDateEdit
      // 
      this.datazmianyDateEdit._NazwaPola = "";
      this.datazmianyDateEdit._Wymagane = true;
      this.datazmianyDateEdit.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage")));
      this.datazmianyDateEdit.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage")));
      this.datazmianyDateEdit.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
      this.datazmianyDateEdit.EmptyAsNull = true;
      this.datazmianyDateEdit.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
      this.datazmianyDateEdit.Location = new System.Drawing.Point(95, 17);
      this.datazmianyDateEdit.Name = "datazmianyDateEdit";
      this.datazmianyDateEdit.Size = new System.Drawing.Size(110, 20);
      this.datazmianyDateEdit.TabIndex = 3;
      this.datazmianyDateEdit.Tag = null;
      this.datazmianyDateEdit.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
      // 
      // panelButtons
      // 
      this.panelButtons.Controls.Add(this.buttonAnuluj);
      this.panelButtons.Controls.Add(this.buttonOK);
      this.panelButtons.Controls.Add(this.infraFormExtender);
      this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panelButtons.Location = new System.Drawing.Point(0, 186);
      this.panelButtons.Name = "panelButtons";
      this.panelButtons.Size = new System.Drawing.Size(268, 38);
      this.panelButtons.TabIndex = 8;
      // 
      // buttonAnuluj
      // 
      this.buttonAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonAnuluj.Location = new System.Drawing.Point(181, 7);
      this.buttonAnuluj.Name = "buttonAnuluj";
      this.buttonAnuluj.Size = new System.Drawing.Size(75, 23);
      this.buttonAnuluj.TabIndex = 16;
      this.buttonAnuluj.Text = "&Anuluj";
      this.buttonAnuluj.UseVisualStyleBackColor = true;
      // 
      // buttonOK
      // 
      this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonOK.Location = new System.Drawing.Point(100, 7);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(75, 23);
      this.buttonOK.TabIndex = 15;
      this.buttonOK.Text = "&OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      // 
      // infraFormExtender
      // 
      this.infraFormExtender.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.infraFormExtender.Location = new System.Drawing.Point(5, 14);
      this.infraFormExtender.Name = "infraFormExtender";
      this.infraFormExtender.Size = new System.Drawing.Size(446, 16);
      this.infraFormExtender.SupressKeyEvents = false;
      this.infraFormExtender.TabIndex = 7;
      this.infraFormExtender.TabStop = false;
      // 
      // groupOpis
      // 
      this.groupOpis.Controls.Add(this.stopaNumeric);
      this.groupOpis.Controls.Add(this.maksimumNumeric);
      this.groupOpis.Controls.Add(this.minimumNumeric);
      this.groupOpis.Controls.Add(this.labelMaksimum);
      this.groupOpis.Controls.Add(this.labelMinimum);
      this.groupOpis.Controls.Add(this.groupSeparator);
      this.groupOpis.Controls.Add(this.labelStopa);
      this.groupOpis.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupOpis.Location = new System.Drawing.Point(0, 52);
      this.groupOpis.Name = "groupOpis";
      this.groupOpis.Size = new System.Drawing.Size(268, 134);
      this.groupOpis.TabIndex = 7;
      this.groupOpis.TabStop = false;
      this.groupOpis.Text = "Próg dla wskazanej daty";
      // 
      // stopaNumeric
      // 
      this.stopaNumeric.Location = new System.Drawing.Point(95, 30);
      this.stopaNumeric.MaxLength = 6;
      this.stopaNumeric.Name = "stopaNumeric";
      this.stopaNumeric.Size = new System.Drawing.Size(110, 20);
      this.stopaNumeric.TabIndex = 5;
      this.stopaNumeric.Tag = null;
      this.stopaNumeric.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
      // 
      // maksimumNumeric
      // 
      this.maksimumNumeric.Location = new System.Drawing.Point(95, 93);
      this.maksimumNumeric.MaxLength = 7;
      this.maksimumNumeric.Name = "maksimumNumeric";
      this.maksimumNumeric.Size = new System.Drawing.Size(110, 20);
      this.maksimumNumeric.TabIndex = 11;
      this.maksimumNumeric.Tag = null;
      this.maksimumNumeric.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
      // 
      // minimumNumeric
      // 
      this.minimumNumeric.Location = new System.Drawing.Point(95, 69);
      this.minimumNumeric.MaxLength = 7;
      this.minimumNumeric.Name = "minimumNumeric";
      this.minimumNumeric.Size = new System.Drawing.Size(110, 20);
      this.minimumNumeric.TabIndex = 10;
      this.minimumNumeric.Tag = null;
      this.minimumNumeric.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
      // 
      // labelMaksimum
      // 
      this.labelMaksimum.AutoSize = true;
      this.labelMaksimum.Location = new System.Drawing.Point(33, 96);
      this.labelMaksimum.Name = "labelMaksimum";
      this.labelMaksimum.Size = new System.Drawing.Size(56, 13);
      this.labelMaksimum.TabIndex = 9;
      this.labelMaksimum.Text = "maksimum";
      // 
      // labelMinimum
      // 
      this.labelMinimum.AutoSize = true;
      this.labelMinimum.Location = new System.Drawing.Point(42, 72);
      this.labelMinimum.Name = "labelMinimum";
      this.labelMinimum.Size = new System.Drawing.Size(47, 13);
      this.labelMinimum.TabIndex = 8;
      this.labelMinimum.Text = "minimum";
      // 
      // groupSeparator
      // 
      this.groupSeparator.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupSeparator.Location = new System.Drawing.Point(17, 53);
      this.groupSeparator.Name = "groupSeparator";
      this.groupSeparator.Size = new System.Drawing.Size(188, 9);
      this.groupSeparator.TabIndex = 7;
      this.groupSeparator.TabStop = false;
      // 
      // labelStopa
      // 
      this.labelStopa.AutoSize = true;
      this.labelStopa.Location = new System.Drawing.Point(56, 33);
      this.labelStopa.Name = "labelStopa";
      this.labelStopa.Size = new System.Drawing.Size(33, 13);
      this.labelStopa.TabIndex = 4;
      this.labelStopa.Text = "stopa";
      // 
      // groupDataZmiany
      // 
      this.groupDataZmiany.Controls.Add(this.datazmianyDateEdit);
      this.groupDataZmiany.Controls.Add(this.labelDataZmiany);
      this.groupDataZmiany.Dock = System.Windows.Forms.DockStyle.Top;
      this.groupDataZmiany.Location = new System.Drawing.Point(0, 0);
      this.groupDataZmiany.Name = "groupDataZmiany";
      this.groupDataZmiany.Size = new System.Drawing.Size(268, 52);
      this.groupDataZmiany.TabIndex = 0;
      this.groupDataZmiany.TabStop = false;
      // 
      // walStopa
      // 
      this.walStopa._Kontrolka = this.stopaNumeric;
      this.walStopa._NazwaKontrolki = "stopa";
      this.walStopa._WymaganeValidation += new Infra.Formy.ValidateControl(this.walStopa__WymaganeValidation);
      this.walStopa._CustomValidation += new Infra.Formy.ValidateControl(this.walStopa__CustomValidation);
      // 
      // walMaksimum
      // 
      this.walMaksimum._Kontrolka = this.maksimumNumeric;
      this.walMaksimum._NazwaKontrolki = "maksimum";
      this.walMaksimum._WymaganeValidation += new Infra.Formy.ValidateControl(this.walMaksimum__WymaganeValidation);
      this.walMaksimum._CustomValidation += new Infra.Formy.ValidateControl(this.walMaksimum__CustomValidation);
      // 
      // KPLimityViewDopiszP
      // 
      this.AcceptButton = this.buttonOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonAnuluj;
      this.ClientSize = new System.Drawing.Size(268, 224);
      this.Controls.Add(this.groupOpis);
      this.Controls.Add(this.panelButtons);
      this.Controls.Add(this.groupDataZmiany);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "KPLimityViewDopiszP";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "KPLimityViewDopiszP";
      // After Text: Mono, keeping the window's size when Text brings the caption back, takes its height from the client.
      this.ControlBox = false;
      ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.datazmianyDateEdit)).EndInit();
      this.panelButtons.ResumeLayout(false);
      this.groupOpis.ResumeLayout(false);
      this.groupOpis.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.stopaNumeric)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.maksimumNumeric)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.minimumNumeric)).EndInit();
      this.groupDataZmiany.ResumeLayout(false);
      this.groupDataZmiany.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    #endregion
  }
}
