/*
 * Collects one break entry for an insured period and returns it as a new KPKUPiCUZUS object. A
 * caller builds the form with permissions and a control, then calls Dopisz, Modyfikuj or Pokaz.
 * Each of these copies the record's keys and period bounds into fields, fills the controls, clears
 * the initialisation flag and shows the form modally. On Ok, btnOk_Click builds the result only
 * when InfraFormExtender.Validate passes; the two date validators check against the stored bounds.
 */
using System;
using System.Windows.Forms;

using Infra.KP.Dziedzinowa;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using KP = Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP;
namespace Infra.KP.Kadry.KPZATR
{
  public partial class FrmKPZUS_Przerwa_Dopisz : Form
  {
    CtrlKPZUS_OKUB cntrlKpzusOkub;
    /// <summary>
    /// Stays null unless Ok passed validation, so after Cancel the KPKUPiCUZUS property returns
    /// null.
    /// </summary>
    private KPKUPiCUZUS wynik = null;
    public KPKUPiCUZUS KPKUPiCUZUS
    {
      get { return wynik; } // rezultat z formy
    }

    /// <summary>
    /// Supplies the Login stamped on the built result.
    /// </summary>
    private Uprawnienia upr = null; // OBIEKT reprezentujcy uprawnienia
    private int nrEwid = 0;
    private char typUmowy = '\0';
    private string nrUmowy = null;
    /// <summary>
    /// Lower and upper bounds for both dates; set by whichever show method was called.
    /// </summary>
    private DateTime validDataOd;
    private DateTime validDataDo;
    /// <summary>
    /// While true, both validators return without checking; it is cleared only after the show
    /// methods have filled every control.
    /// </summary>
    private bool inicjowanieKontrolek = true;

    /// <summary>
    /// Reached only through the public constructor's this() chain, so controls always exist before
    /// fields are set.
    /// </summary>
    private FrmKPZUS_Przerwa_Dopisz()
    {
      InitializeComponent();
    }

    public FrmKPZUS_Przerwa_Dopisz(Uprawnienia upr, CtrlKPZUS_OKUB cntrl) : this()
    {
      this.upr = upr;
      this.cntrlKpzusOkub = cntrl;
      this.inicjowanieKontrolek = true;
    }

    /// <summary>
    /// Dopisz wpis w tabeli KPKUPiCUZUS
    /// </summary>
    /// <param name="wybranyOkres"></param>
    /// <param name="oknoRodzica"></param>
    /// <returns></returns>
    public DialogResult Dopisz(KPKUPiCUZUS wybranyOkres, IWin32Window oknoRodzica)
    {
      nrEwid = wybranyOkres.nrEwid.Value;
      typUmowy = wybranyOkres.typUmowy.Value;
      nrUmowy = wybranyOkres.nrUmowy;
      // Both validators use these parent period bounds; nrEwid, typUmowy and okresOd must have
      // values (a period without an end bounds the break only from below).
      this.validDataOd = wybranyOkres.okresOd.Value;
      this.validDataDo = wybranyOkres.okresDo ?? DateTime.MaxValue;
      this.pskTytulUbezpieczenia.Text = wybranyOkres.kodUbZUS;
      ideDataPrzerwyOd.Value = wybranyOkres.okresOd.Value;
      // When the parent period has no end, the end control gets DateTime.MinValue; btnOk_Click
      // maps any year below 1900 to DataMinimalna and then to a null okresDo.
      ideDataPrzerwyDo.Value = wybranyOkres.okresDo ?? DateTime.MinValue;
      txtBoxKodZusPrzerwy.Text = wybranyOkres.kodZUSPrzerwy;
      // New entries start with a fixed default description rather than the parent's.
      txtBoxOpisPrzyczyny.Text = "Inne świadczenia i przerwy";
      this.inicjowanieKontrolek = false;

      // Blocks until Close or Cancel; DialogResult is OK only when btnOk_Click succeeded, while
      // btnAnuluj yields Cancel.
      this.ShowDialog(oknoRodzica);
      return this.DialogResult;
    }
    /// <summary>
    /// Modyfikuj wpis w tabeli KPKUPiCUZUS
    /// </summary>
    /// <param name="wybranaPrzerwa"></param>
    /// <param name="oknoRodzica"></param>
    /// <returns></returns>
    public DialogResult Modyfikuj(KPKUPiCUZUS wybranaPrzerwa, IWin32Window oknoRodzica)
    {
      nrEwid = wybranaPrzerwa.nrEwid.Value;
      typUmowy = wybranaPrzerwa.typUmowy.Value;
      nrUmowy = wybranaPrzerwa.nrUmowy;
      // The bounds here are the edited break's own dates, so an edit can only move dates within
      // its original range; okresDo must have a value or Value throws.
      this.validDataOd = wybranaPrzerwa.okresOd.Value;
      this.validDataDo = wybranaPrzerwa.okresDo.Value;
      this.pskTytulUbezpieczenia.Text = wybranaPrzerwa.kodUbZUS;
      ideDataPrzerwyOd.Value = wybranaPrzerwa.okresOd.Value;
      ideDataPrzerwyDo.Value = wybranaPrzerwa.okresDo.Value;
      txtBoxKodZusPrzerwy.Text = wybranaPrzerwa.kodZUSPrzerwy;
      txtBoxOpisPrzyczyny.Text = wybranaPrzerwa.opisPrzyczynyUbDod;
      this.inicjowanieKontrolek = false;

      this.ShowDialog(oknoRodzica);
      return this.DialogResult;
    }

    public DialogResult Pokaz(KPKUPiCUZUS wybranaPrzerwa, IWin32Window oknoRodzica)
    {
      nrEwid = wybranaPrzerwa.nrEwid.Value;
      typUmowy = wybranaPrzerwa.typUmowy.Value;
      nrUmowy = wybranaPrzerwa.nrUmowy;
      this.validDataOd = wybranaPrzerwa.okresOd.Value;
      this.validDataDo = wybranaPrzerwa.okresDo.Value;
      this.pskTytulUbezpieczenia.Text = wybranaPrzerwa.kodUbZUS;
      ideDataPrzerwyOd.Value = wybranaPrzerwa.okresOd.Value;
      ideDataPrzerwyDo.Value = wybranaPrzerwa.okresDo.Value;
      txtBoxKodZusPrzerwy.Text = wybranaPrzerwa.kodZUSPrzerwy;
      txtBoxOpisPrzyczyny.Text = wybranaPrzerwa.opisPrzyczynyUbDod;
      this.inicjowanieKontrolek = false;
      // All inputs are disabled, but Ok still validates and builds a result.
      this.pskTytulUbezpieczenia.Enabled = false;
      this.ideDataPrzerwyOd.Enabled = false;
      this.ideDataPrzerwyDo.Enabled = false;
      this.txtBoxKodZusPrzerwy.Enabled = false;
      this.txtBoxOpisPrzyczyny.Enabled = false;
      this.ShowDialog(oknoRodzica);
      return this.DialogResult;
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
      if (InfraFormExtender.Validate(this))
      {
        // Fixed codes are passed for the remaining columns; a date with a year below 1900, such as
        // an empty end held as MinValue, is replaced by XKPConst.DataMinimalna.
        wynik = new KPKUPiCUZUS(typUmowy,
             nrEwid,
             nrUmowy,
             this.pskTytulUbezpieczenia.Text,
             ideDataPrzerwyOd.Value.Date.Year < 1900 ? XKPConst.DataMinimalna : ideDataPrzerwyOd.Value.Date,
             ideDataPrzerwyDo.Value.Date.Year < 1900 ? XKPConst.DataMinimalna : ideDataPrzerwyDo.Value.Date,
             'P', // UPIUBEZPIECZENIA
             "", // UpirindNrOkresu   
             'D', // USPODRODZAJUBEZPIECZENIA
             '1', // USPODKODPLATNIKAZUS
             XKPConst.DataMinimalna,
             XKPConst.DataMinimalna,
             txtBoxKodZusPrzerwy.Text,
             "", // KodOpiekiZnarodz
             txtBoxOpisPrzyczyny.Text,
             upr.Login, // Login
             DateTime.Now // DataDML
           );
        // Turns the sentinel back into null, so a break without an end is stored as open; the two
        // document dates, passed as DataMinimalna above, are cleared the same way.
        if (wynik.okresDo == XKPConst.DataMinimalna)
          wynik.okresDo = null;
        if (wynik.dataDokZglosz == XKPConst.DataMinimalna)
          wynik.dataDokZglosz = null;
        if (wynik.dataDokWyrej == XKPConst.DataMinimalna)
          wynik.dataDokWyrej = null;
        DialogResult = System.Windows.Forms.DialogResult.OK;        
        this.Close();        
      }
    }
    /// <summary>
    /// Checks run in order and only the first failure is reported. CompareTo lets equal dates pass:
    /// with bounds 2020-01-01..2020-12-31 and a start of 2020-01-01, no error is raised, but
    /// 2019-12-31 gets the "later than" message.
    /// </summary>
    private void ideDataPrzerwyOd__CustomValidation(object sender, Infra.Formy.CustomValidationEventArgs e)
    {
      if (inicjowanieKontrolek)
        return;
      DateTime wartoscSprawdzana = ideDataPrzerwyOd.Value;
      if (wartoscSprawdzana.CompareTo(validDataOd) < 0)
      {
        e.CriticalError = true;
        e.ErrorMessage = "Data musi być późniejsza niż " + validDataOd.ToShortDateString();
      }
      else if (wartoscSprawdzana.CompareTo(validDataDo) > 0)
      {
        e.CriticalError = true;
        e.ErrorMessage = "Data musi być wcześniejsza niż " + validDataDo.ToShortDateString();
      }
      else if (wartoscSprawdzana.CompareTo(ideDataPrzerwyDo.Value) > 0)
      {
        e.CriticalError = true;
        e.ErrorMessage = "Data musi być wcześniejsza lub równa dacie zakończenia";
      }
    }
    /// <summary>
    /// Mirror of the start validator; the last check requires the end to be on or after the start
    /// control's current value.
    /// </summary>
    private void ideDataPrzerwyDo__CustomValidation(object sender, Infra.Formy.CustomValidationEventArgs e)
    {
      if (inicjowanieKontrolek)
        return;
      DateTime wartoscSprawdzana = ideDataPrzerwyDo.Value;
      if (wartoscSprawdzana.CompareTo(validDataOd) < 0)
      {
        e.CriticalError = true;
        e.ErrorMessage = "Data musi być późniejsza niż " + validDataOd.ToShortDateString();
      }
      else if (wartoscSprawdzana.CompareTo(validDataDo) > 0)
      {
        e.CriticalError = true;
        e.ErrorMessage = "Data musi być wcześniejsza niż " + validDataDo.ToShortDateString();
      }
      else if (wartoscSprawdzana.CompareTo(ideDataPrzerwyOd.Value) < 0)
      {
        e.CriticalError = true;
        e.ErrorMessage = "Data musi być późniejsza lub równa dacie rozpoczęcia";
      }
    }
  }
}
