/*
 * Opens and runs the wage-component-type dictionary window (full-handling mode or lookup mode) and
 * saves, deletes and looks up its records, but owns no data itself. It reaches the data set and
 * the limits controller through the parent `CtrlXSlSkPl`. Instances come only from
 * `Init4CtrlXSlSkPl`, and `DajUchwyt` hands back the instance the parent holds. Each entry point
 * sets the mode and mask, creates the `SlTypSkPl` form once, loads data on that first creation,
 * and then shows the form or runs its search. Saving and deleting go through the static `baza`, so
 * `SetBaza` must be called before either.
 */
namespace Infra.XInfra.XKPSlowniki {
  using System;
  using Infra.Formy;
  using Infra.Bezpieczenstwo;
  using Infra.XInfra.XKP.StrukturyDanychKP;
  using Infra.Standardy;
  using Infra.Bazy;
  using System.Data;
  using System.Windows.Forms;

  [InitDb()]
  public class CtrlKPSlTypSkPl: WywolaniePozycjiInfraMenu<IObslugaWOkresieWywolaniaInfraMenu> {
    enum TrybWspolpracyEnum { Indywidualny, PolaczenieXSlSkPl }
    #region Pola i stale

    /// <summary>
    /// Shared by every instance. `ZapisanieDanychDoBazy` and `UsuniecieZapisu` dereference it with
    /// no check, so it must be set through `SetBaza` first.
    /// </summary>
    private static DostepBd baza = null;

    /// <summary>
    /// Odpowiada za referencje do kontrolera nadrzednego od slownikow
    /// </summary>
    private CtrlXSlSkPl refCtrlXSlSkPL = null;

    #endregion Pola i stale

    #region Właściwości

    public static void SetBaza(DostepBd baza1) {
      baza = baza1;
    }

    /// <summary>
    /// Delegates to the parent, so it only works after `Init4CtrlXSlSkPl` has stored
    /// `refCtrlXSlSkPL`.
    /// </summary>
    public KPSKLPLDataSet SKLPLDataSet {
      get {
        return refCtrlXSlSkPL.SKLPLDataSet;
      }
    }
    /// <summary>
    /// Set only by the two lookup entry points, from the `TypSkladnikaPlacy` passed in; the
    /// full-handling call leaves it as it was.
    /// </summary>
    private string symbolSlSkPl = "";
    public virtual string SymbolSlSkPl {
      get {
        return symbolSlSkPl;
      }
    }

    /// <summary>
    /// Lookup calls copy `MaskaTypu` here, and the full-handling call resets it to "", so a mask
    /// left by an earlier lookup does not carry over.
    /// </summary>
    private string maskaTypSkPl = "";
    public string MaskaTypSkPl {
      get {
        return maskaTypSkPl;
      }
    }

    private TrybPracySlownikaEnum trybPracySlownika = TrybPracySlownikaEnum.PelnaObsluga;
    public TrybPracySlownikaEnum TrybPracySlownika {
      get {
        return trybPracySlownika;
      }
    }

    public CtrlKPLimity RefCtrlKPLimity {
      get {
        return this.refCtrlXSlSkPL.RefCtrlKPLimity;
      }
    }

    #endregion Właściwości

    #region Konstruktory

    /// <summary>
    /// Inicjuje obiekt CtrlKPSlTypSkPl...
    /// </summary>
    /// <param name="par_uprawnienia">Uprawnienia</param>
    private CtrlKPSlTypSkPl(Uprawnienia par_uprawnienia)
      : base(par_uprawnienia) {
    }

    /// <summary>
    /// Resolves through the parent's handle and returns null when the parent cannot be obtained for
    /// these permissions.
    /// </summary>
    public static CtrlKPSlTypSkPl DajUchwyt(Uprawnienia par_uprawnienia) {
      CtrlXSlSkPl ctrlXSlSkPl = CtrlXSlSkPl.DajUchwyt(par_uprawnienia);
      if (ctrlXSlSkPl == null)
        return null;
      return ctrlXSlSkPl.RefCtrlKPSlTypSkPl;
    }

    #endregion Konstruktory

    #region Metody

    /// <summary>
    /// The parent reference is stored before `InicjowanieObiektow`, because that check reads
    /// `RefCtrlKPLimity` through the parent. The factory returns null when the parent has no limits
    /// controller.
    /// </summary>
    internal static CtrlKPSlTypSkPl Init4CtrlXSlSkPl(
          Uprawnienia par_uprawnienia, CtrlXSlSkPl ctrlxslskpl) {
      CtrlKPSlTypSkPl ctrl = new CtrlKPSlTypSkPl(par_uprawnienia);
      ctrl.refCtrlXSlSkPL = ctrlxslskpl;
      if (ctrl.InicjowanieObiektow())
        return ctrl;
      else
        return null;
    }

    internal bool InicjowanieObiektow() {
      bool ret = true;
      if (ret && this.RefCtrlKPLimity == null)
        ret = false;
      return ret;
    }

    [InfraExecutable("NKP", "Słownik typów składników płac z pełną obsługą"),
    InfraPerm("KP", "SLOWNIKI", "SKLPLACE")]
    public void WywolanieSlTypSkPlPelnaObsluga() {
      this.trybPracySlownika = TrybPracySlownikaEnum.PelnaObsluga;
      this.maskaTypSkPl = "";
      // The form is built once and kept, so data is loaded only on this first pass; later calls
      // reuse the form with its current data.
      if (this.ObslugaWywolaniaInfraMenu == null) {
        this.ObslugaWywolaniaInfraMenu = SlTypSkPl.InitSlTypSkPl(this);
        this.WczytanieDanychKPSKLPLDataSet();
      }
      // An already visible form is brought forward instead of being opened a second time.
      if (this.ObslugaWywolaniaInfraMenu.Visible) {
        this.ObslugaWywolaniaInfraMenu.Activate();
      }
      else {
        this.ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(0, null);
      }
    }

    /// <summary>
    /// Returns whatever record `Szukaj` yields for the given accounting period, after the symbol
    /// and mask from `typskpl` have been set for the form to use.
    /// </summary>
    public KPSlTypSkPl WywolanieSlTypSkPlPomoc(int okres_obrachunkowy,
      TypSkladnikaPlacy typskpl, IWin32Window oknoRodzica) {
      this.trybPracySlownika = TrybPracySlownikaEnum.Pomoc;
      this.symbolSlSkPl = typskpl.SymbolSlSkPl;
      this.maskaTypSkPl = typskpl.MaskaTypu;
      // The cast is taken first. If the form already exists it is reused as is; otherwise the new
      // form is assigned to both the property and the local variable.
      SlTypSkPl sltypskpl = this.ObslugaWywolaniaInfraMenu as SlTypSkPl;
      if (this.ObslugaWywolaniaInfraMenu == null) {
        this.ObslugaWywolaniaInfraMenu = sltypskpl = SlTypSkPl.InitSlTypSkPl(this);
        this.WczytanieDanychKPSKLPLDataSet();
      }
      return sltypskpl.Szukaj(okres_obrachunkowy, oknoRodzica);
    }

    /// <summary>
    /// Identical to `WywolanieSlTypSkPlPomoc` apart from the mode, which is
    /// `PelnaObslugaBezWyboru`.
    /// </summary>
    public KPSlTypSkPl WywolanieSlTypSkPlPomocZPelnaObsluga(
      int okres_obrachunkowy, TypSkladnikaPlacy typskpl, IWin32Window oknoRodzica) {
      this.trybPracySlownika = TrybPracySlownikaEnum.PelnaObslugaBezWyboru;
      this.symbolSlSkPl = typskpl.SymbolSlSkPl;
      this.maskaTypSkPl = typskpl.MaskaTypu;
      SlTypSkPl sltypskpl = this.ObslugaWywolaniaInfraMenu as SlTypSkPl;
      if (this.ObslugaWywolaniaInfraMenu == null) {
        this.ObslugaWywolaniaInfraMenu = sltypskpl = SlTypSkPl.InitSlTypSkPl(this);
        this.WczytanieDanychKPSKLPLDataSet();
      }
      return sltypskpl.Szukaj(okres_obrachunkowy, oknoRodzica);
    }

    /// <summary>
    /// Reloading is delegated to the parent. When the data set is null, nothing is loaded.
    /// </summary>
    public void WczytanieDanychKPSKLPLDataSet() {
      if (this.SKLPLDataSet == null)
        return;
      if (this.refCtrlXSlSkPL != null)
        this.refCtrlXSlSkPL.WczytanieDanychKPSKLPLDataSet();
    }

    /// <summary>
    /// Touches only the in-memory table, not the database.
    /// </summary>
    public void ZapamietanieDanychDataSet(KPSlTypSkPl kpsl) {
      this.SKLPLDataSet.KPSlTypSkPl.AktualizujRekord(kpsl);
    }

    /// <summary>
    /// Stamps the current time and, when known, the operator login. It then updates if the
    /// (`sySlowSkPl`, `typSkPl`) pair exists and inserts otherwise, all in one transaction. Any
    /// exception rolls back, closes the connection and returns false. The data set is not updated
    /// here.
    /// </summary>
    public bool ZapisanieDanychDoBazy(KPSlTypSkPl kpsl) {
      baza.OtworzPolaczenie();
      baza.OtworzTransakcje();
      try {
        kpsl.dataCzas = DateTime.Now;
        if (this.UprawnieniaOperatora != null)
          kpsl.oper = this.UprawnieniaOperatora.Login;
        if (KPSlTypSkPl.CzyIstnieje(
              kpsl.sySlowSkPl
              , kpsl.typSkPl))
          kpsl.Modyfikuj();
        else
          kpsl.Dopisz();
      }
      catch (Exception) {
        baza.ZamknijTransakcje(false);
        baza.ZamknijPolaczenie();
        return false;
      }
      baza.ZamknijTransakcje(true);
      baza.ZamknijPolaczenie();
      return true;
    }

    /// <summary>
    /// The row is dropped from the data set only when `Usun` reports true. A false result from
    /// `Usun` still commits and returns true.
    /// </summary>
    public bool UsuniecieZapisu(KPSlTypSkPl kpsl, Form oknowywolujace) {
      baza.OtworzPolaczenie();
      baza.OtworzTransakcje();
      try {
        if (kpsl.Usun())
          this.SKLPLDataSet.KPSlTypSkPl.UsunZapisSlownika(
            kpsl.sySlowSkPl.ToString()
            , kpsl.typSkPl
            );
      }
      catch (Exception) {
        baza.ZamknijTransakcje(false);
        baza.ZamknijPolaczenie();
        return false;
      }
      baza.ZamknijTransakcje(true);
      baza.ZamknijPolaczenie();
      return true;
    }

    public bool PowiazaniaObiektuKPSlTypSkPl(KPSlTypSkPl kpsltypskpl) {
      return KPSlTypSkPl.PowiazaniaTypSkPl(
            kpsltypskpl.sySlowSkPl
            , kpsltypskpl.typSkPl
            );
    }

    /// <summary>
    /// Searches the loaded data set only, by the same key pair used in the database, and returns
    /// null when no row matches.
    /// </summary>
    public KPSlTypSkPl WyszukajTypSkladnika(string syslow, string typskpl) {
      DataRow dr = this.SKLPLDataSet.KPSlTypSkPl.FindBySySlowSkPlTypSkPl(syslow, typskpl);
      if (dr == null)
        return null;
      else
        return KPSlTypSkPl.DataRow2KPSlTypSkPl(dr);
    }
    #endregion Metody
  }
}
