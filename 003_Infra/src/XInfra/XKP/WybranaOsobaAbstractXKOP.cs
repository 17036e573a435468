/*
 * Keeps the currently chosen person as cached fields, along with that person's position in a
 * collection that subclasses manage, and raises ZmianaOsoby when the choice changes. Setting
 * NrEwid looks the person up through XKOP.DajObiekt using the stored symbol, while setting
 * ObiektXKOP copies the fields from the given object. Both setters recompute index before
 * notifying, so handlers see the new position.
 */
using System;
using System.Data;

namespace Infra.XInfra.XKP {
  public abstract class WybranaOsobaAbstractXKOP : IWybranaOsobaXKOP {
    /// <summary>
    /// Starts at -1 before any person is chosen; afterwards only WyszukajNrEwidIndex sets it.
    /// </summary>
    protected int index = -1;
    protected string sort = "";
    protected string symbolXNagObEw = XKOP.DefaultSymbolXNagObEw;
    protected int nrewid = 0;
    protected string nazwisko = "";
    protected string imie1 = "";
    protected string imie2 = "";

    public abstract int LiczbaWybranychOsob { get; }
    public abstract void InicjowanieKolekcjiWybranychOsob(DataTable wybraneosobyDataTable);
    public event EventHandler ZmianaOsoby;
    protected abstract int WyszukajNrEwidIndex { get; }
    public abstract WybranaOsobaAbstractXKOP WyborOsobyIndeks(int indeks, bool x);

    public string Sort {
      get { return sort; }
    }
    public string SymbolXNagObEw {
      get { return symbolXNagObEw; }
    }
    public int NrEwid {
      get { return nrewid; }
      set {
        // Assigning the current number skips both the lookup and the event; nrewid then takes the
        // looked-up object's number.
        if (nrewid != value) {
          XKOP obiektXKOP = XKOP.DajObiekt(symbolXNagObEw, value);
          symbolXNagObEw = obiektXKOP.sySlow;
          nrewid = obiektXKOP.nrEwid;
          nazwisko = obiektXKOP.nazwisko;
          imie1 = obiektXKOP.imie1;
          imie2 = obiektXKOP.imie2;
          index = WyszukajNrEwidIndex;
          OnZmianaOsoby();
        }
      }
    }
    public string Nazwisko {
      get { return nazwisko; }
    }
    public string Imie1 {
      get { return imie1; }
    }
    public string Imie2 {
      get { return imie2; }
    }
    public XKOP ObiektXKOP {
      // Looked up on every read instead of being built from the cached fields.
      get { return XKOP.DajObiekt(symbolXNagObEw, nrewid); }
      set {
        // An object equal in all five fields raises no event.
        if (nrewid != value.nrEwid || symbolXNagObEw != value.sySlow
          || nazwisko != value.nazwisko || imie1 != value.imie1 || imie2 != value.imie2) {
          symbolXNagObEw = value.sySlow;
          nrewid = value.nrEwid;
          nazwisko = value.nazwisko;
          imie1 = value.imie1;
          imie2 = value.imie2;
          index = WyszukajNrEwidIndex;
          OnZmianaOsoby();
        }
      }
    }

    protected virtual void OnZmianaOsoby() {
      if (ZmianaOsoby != null)
        ZmianaOsoby(this, EventArgs.Empty);
    }
  }
}
