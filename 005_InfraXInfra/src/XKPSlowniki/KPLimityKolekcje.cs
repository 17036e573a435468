// Kolekcje progów tablicy limitów pokazywane w macierzy KPLimityView (KPLimityMcCollection - progi
// miesięczne, KPLimityRokCollection - roczne) i KPLimityRoznice, opis zmian progu względem jego
// poprzedniej wersji. Brakowały w części; członkowie z wywołań KPLimityView_CollectionHelper.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;

namespace Infra.XInfra.XKPSlowniki
{
  /// <summary>
  /// Progi jednej tablicy jako lista siatki: dla powiązania daje widok wierszy (DataView) z kolumną
  /// "indeks" - pozycją progu w kolekcji - po której okno wraca z zaznaczonych wierszy do obiektów.
  /// </summary>
  public abstract class KPLimityKolekcja<T> : Collection<T>, IListSource where T : KPLimityBase
  {
    private DataView widok;

    /// <summary>Ostatnio dodany próg (null w pustej kolekcji).</summary>
    public T obiektLast { get { return Count > 0 ? this[Count - 1] : null; } }

    public void dodajElement(T obiekt) { Add(obiekt); }

    protected override void InsertItem(int index, T item) { base.InsertItem(index, item); widok = null; }
    protected override void SetItem(int index, T item) { base.SetItem(index, item); widok = null; }
    protected override void RemoveItem(int index) { base.RemoveItem(index); widok = null; }
    protected override void ClearItems() { base.ClearItems(); widok = null; }

    /// <summary>Nazwy kolumn granic (MinMc/MaxMc albo MinRok/MaxRok).</summary>
    protected abstract string KolumnaMin { get; }
    protected abstract string KolumnaMax { get; }
    protected abstract decimal Min(T obiekt);
    protected abstract decimal Max(T obiekt);
    protected abstract string Pozostale(T obiekt);

    bool IListSource.ContainsListCollection { get { return false; } }

    IList IListSource.GetList()
    {
      if (widok != null) return widok;
      DataTable t = new DataTable(typeof(T).Name);
      t.Columns.Add("indeks", typeof(int));
      t.Columns.Add("NrTablicyKP", typeof(int));
      t.Columns.Add("DataZmiany", typeof(DateTime));
      t.Columns.Add("Lp", typeof(int));
      t.Columns.Add("Stopa", typeof(decimal));
      t.Columns.Add(KolumnaMin, typeof(decimal));
      t.Columns.Add(KolumnaMax, typeof(decimal));
      t.Columns.Add("PozostaleLimity", typeof(string));
      for (int i = 0; i < Count; i++)
      {
        T o = this[i];
        t.Rows.Add(i, o.nrTablicyKP, o.dataZmiany, o.lp, o.stopa, Min(o), Max(o), Pozostale(o));
      }
      t.AcceptChanges();
      widok = t.DefaultView;
      return widok;
    }
  }

  /// <summary>Progi miesięczne tablicy.</summary>
  public class KPLimityMcCollection : KPLimityKolekcja<KPLimityMc>
  {
    protected override string KolumnaMin { get { return "MinMc"; } }
    protected override string KolumnaMax { get { return "MaxMc"; } }
    protected override decimal Min(KPLimityMc o) { return o.minMc; }
    protected override decimal Max(KPLimityMc o) { return o.maxMc; }
    protected override string Pozostale(KPLimityMc o) { return o.pozostaleLimity; }
  }

  /// <summary>Progi roczne tablicy.</summary>
  public class KPLimityRokCollection : KPLimityKolekcja<KPLimityRok>
  {
    protected override string KolumnaMin { get { return "MinRok"; } }
    protected override string KolumnaMax { get { return "MaxRok"; } }
    protected override decimal Min(KPLimityRok o) { return o.minRok; }
    protected override decimal Max(KPLimityRok o) { return o.maxRok; }
    protected override string Pozostale(KPLimityRok o) { return o.pozostaleLimity; }
  }

  /// <summary>
  /// Zmiany progu względem jego poprzedniej wersji: progu o tym samym numerze tablicy i Lp z ostatniej
  /// wcześniejszej daty zmiany tej tablicy (stopa, granica dolna, granica górna). Jeden obiekt służy
  /// całemu budowaniu kolekcji: wersje progów tabeli porządkuje raz.
  /// </summary>
  public class KPLimityRoznice
  {
    private readonly Dictionary<DataTable, Dictionary<string, List<DataRow>>> wersje = new Dictionary<DataTable, Dictionary<string, List<DataRow>>>();

    private static string Klucz(DataRow r) { return Convert.ToString(r["NrTablicyKP"]) + "|" + Convert.ToString(r["Lp"]); }

    private static decimal Liczba(DataRow r, string kolumna) { return r.IsNull(kolumna) ? 0M : Convert.ToDecimal(r[kolumna]); }

    /// <summary>Opis zmian wiersza progu (kolumny granic kolumnaMin, kolumnaMax); bez poprzedniej wersji albo bez zmian - "".</summary>
    public string Opis(DataRow wiersz, string kolumnaMin, string kolumnaMax)
    {
      Dictionary<string, List<DataRow>> progi;
      if (!wersje.TryGetValue(wiersz.Table, out progi))
      {
        progi = wiersz.Table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted && r.RowState != DataRowState.Detached)
          .GroupBy(Klucz).ToDictionary(g => g.Key, g => g.OrderBy(r => (DateTime)r["DataZmiany"]).ToList());
        wersje[wiersz.Table] = progi;
      }
      List<DataRow> lista;
      if (!progi.TryGetValue(Klucz(wiersz), out lista)) return "";
      DateTime data = (DateTime)wiersz["DataZmiany"];
      DataRow poprz = lista.LastOrDefault(r => (DateTime)r["DataZmiany"] < data);
      if (poprz == null) return "";

      List<string> zmiany = new List<string>();
      foreach (string[] k in new[] { new[] { "Stopa", "stopa" }, new[] { kolumnaMin, "min" }, new[] { kolumnaMax, "max" } })
      {
        decimal bylo = Liczba(poprz, k[0]), jest = Liczba(wiersz, k[0]);
        if (bylo != jest) zmiany.Add(k[1] + " " + bylo.ToString("0.00", CultureInfo.CurrentCulture) + " -> " + jest.ToString("0.00", CultureInfo.CurrentCulture));
      }
      if (zmiany.Count == 0) return "";
      return "od " + ((DateTime)poprz["DataZmiany"]).ToShortDateString() + ": " + string.Join(", ", zmiany.ToArray());
    }
  }

  public partial class KPLimityMc
  {
    /// <summary>Zmiany progu względem jego poprzedniej wersji (KPLimityRoznice), pokazywane w macierzy.</summary>
    public string pozostaleLimity = "";

    /// <summary>Próg z wiersza zbioru danych tablic limitów, ze zmianami względem poprzedniej wersji.</summary>
    public KPLimityMc(KPSKLPLDataSet.KPLimityMcRow wiersz, KPLimityRoznice roznice)
    {
      KPLimityMc l = DataRow2KPLimityMc(wiersz);
      nrTablicyKP = l.nrTablicyKP; dataZmiany = l.dataZmiany; lp = l.lp; czyPrzedzial = l.czyPrzedzial; kateg = l.kateg;
      stopa = l.stopa; minMc = l.minMc; maxMc = l.maxMc; oper = l.oper; dataCzas = l.dataCzas;
      pozostaleLimity = roznice.Opis(wiersz, "MinMc", "MaxMc");
    }
  }
}
