using Infra.Standardy;
using Infra.XInfra.XKP.Ogolne;
using System.Data;

using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using SalaryComponent = Infra.XInfra.XSlSkPl;

namespace Infra.XInfra
{
  /// <summary>
  /// Supplies both lists of a manage-list window: all seniority types as the source, and those
  /// reduced by absence for one salary component as the target.
  /// </summary>
  public class SlKPStazListDataProvider : IManageListDataProvider
  {
    /// <summary>
    /// Odliczenie absencji od stażu pracy
    /// </summary>
    public string NaglowekOkna
    {
      get { return "Odliczenie absencji od stażu pracy"; }
    }

    /// <summary>
    /// Naglówek prostego słownika: Wartosc
    /// </summary>
    private IKlasaDziedzinowa mlcfNaglowekProstySlownik_Wartosc = null;
    public IKlasaDziedzinowa NaglowekProstySlownik_Wartosc
    {
      get { return mlcfNaglowekProstySlownik_Wartosc; }
      set { mlcfNaglowekProstySlownik_Wartosc = value; }
    }

    /// <summary>
    /// Naglówek prostego słownika: Typ dancyh
    /// </summary>
    TypDanychProstySlownikEnum mlfcNaglowekProstySlownik_TypDanych = TypDanychProstySlownikEnum.Pusty;
    public TypDanychProstySlownikEnum NaglowekProstySlownik_TypDanych
    {
      get { return mlfcNaglowekProstySlownik_TypDanych; }
      set { mlfcNaglowekProstySlownik_TypDanych = value; }
    }

    /// <summary>
    /// Naglówek prostego słownika: wartość w południowym oknie edycyjnym
    /// </summary>
    private string mlcfNaglowekProstySlownik_Text = "";
    public string NaglowekProstySlownik_Text
    {
      get { return mlcfNaglowekProstySlownik_Text; }
      set { mlcfNaglowekProstySlownik_Text = value; }
    }

    /// <summary>
    /// Naglówek prostego słownika: Tkst tylko do odczytu: true/false
    /// </summary>
    private bool mlcfNaglowekProstySlownik_ReadOnly = true;
    public bool NaglowekProstySlownik_ReadOnly
    {
      get { return mlcfNaglowekProstySlownik_ReadOnly; }
      set { mlcfNaglowekProstySlownik_ReadOnly = value; }
    }

    /// <summary>
    /// Czy panel nagłowka jest widzialny?
    /// </summary>
    private bool mlcfPanelNaglProstySlownik_Visible = false;
    public bool PanelNaglProstySlownik_Visible
    {
      get { return mlcfPanelNaglProstySlownik_Visible; }
      set { mlcfPanelNaglProstySlownik_Visible = value; }
    }

    /// <summary>
    /// Tekst w panelu OPIS
    /// </summary>
    private string mlcfTrescPanelOpis = "";
    public string TrescPanelOpis
    {
      get { return mlcfTrescPanelOpis; }
      set { mlcfTrescPanelOpis = value; }
    }

    /// <summary>
    /// Czy panel OPIS jest widzialny?
    /// </summary>
    private bool mlcfPanelOpis_Visible = false;
    public bool PanelOpis_Visible
    {
      get { return mlcfPanelOpis_Visible; }
      set { mlcfPanelOpis_Visible = value; }
    }

    /// <summary>
    /// Naglowek ListBox Source
    /// </summary>
    public string OpisGroupBoxSource
    {
      get { return "Dostępne rodzaje stażu "; }
    }

    /// <summary>
    /// Nagłówek ListBox Target
    /// </summary>
    public string OpisGroupBoxTarget
    {
      get { return "Staże obniżane przez absencję"; }
    }

    /// <summary>
    /// Tabela z źródłowymi danymi do list contentu
    /// </summary>
    System.Data.DataTable mlcfListContentSourceTable = null;
    public System.Data.DataTable ListContentSourceTable
    {
      get { return mlcfListContentSourceTable; }
    }

    /// <summary>
    /// symbol:
    /// </summary>
    string mlcfSourceTableSymbolColumnName = "RodzStazu";
    public string SourceTableSymbolColumnName
    {
      get { return mlcfSourceTableSymbolColumnName; }
    }

    /// <summary>
    /// opis:
    /// </summary>
    string mlcfSourceTableOpisColumnName = "NazwaSkr";
    public string SourceTableOpisColumnName
    {
      get { return mlcfSourceTableOpisColumnName; }
    }

    /// <summary>
    /// Tabela z targetowymi danymi do list contentu
    /// </summary>
    System.Data.DataTable mlcfListContentTargetTable = null;
    public System.Data.DataTable ListContentTargetTable
    {
      get { return mlcfListContentTargetTable; }
    }

    /// <summary>
    /// symbol:
    /// </summary>
    string mlcfTargetTableSymbolColumnName = "RodzStazu";
    public string TargetTableSymbolColumnName
    {
      get { return mlcfTargetTableSymbolColumnName; }
    }

    /// <summary>
    /// This and the other column-name defaults are replaced from the typed dataset in ReloadData.
    /// </summary>
    string mlcfTargetTableOpisColumnName = "_Nazwa";
    public string TargetTableOpisColumnName
    {
      get { return mlcfTargetTableOpisColumnName; }
    }

    /// <summary>
    /// procedura zapisu danych na bazie danych z głównego okna FrmManageListCont
    /// </summary>
    public ZapisListContentTableHandler
      ZapisListContentTargetTable
    {
      // A new delegate is created on each read, always bound to this instance.
      get { return new ZapisListContentTableHandler(ZapisKPStazKluczOdlicz); }
    }

    /// <summary>
    /// Referencja do klasy danych składnika płacowego
    /// </summary>
    SalaryComponent refXSlSkPl = null;

    /// <summary>
    /// Referencja do klasy kontrolnej składnika płacowego
    /// </summary>
    CtrlXSlSkPl refCtrlXSlSkPl = null;

    /// <summary>
    /// Konstruktor
    /// </summary>
    public SlKPStazListDataProvider()
    {
      // Empty until ReloadData runs. ReloadData must also run before saving, since the component
      // references stay null until then.
      mlcfListContentSourceTable = new DataTable();
      mlcfListContentTargetTable = new DataTable();
    }



    //=================================================================================
    /// <summary>
    /// przekazanie do wskazanej kontrolki danych, Metoda do wypełnienia ListContent Obydwu stron!
    /// </summary>
    /// <param name="ctrl"></param>
    public void ReloadData(CtrlXSlSkPl ctrl, SalaryComponent kpsl)
    {
      refXSlSkPl = kpsl;
      refCtrlXSlSkPl = ctrl;

      mlcfSourceTableSymbolColumnName = ctrl.SKLPLDataSet.KPStazNaglowki.RodzStazuColumn.ColumnName;
      mlcfSourceTableOpisColumnName = ctrl.SKLPLDataSet.KPStazNaglowki.NazwaSkrColumn.ColumnName;
      // Copies only the symbol and description columns in the view's current order. Edits to the
      // copy never reach the dataset.
      mlcfListContentSourceTable = ctrl.SKLPLDataSet.KPStazNaglowki.DefaultView.ToTable(
        "SOURCE"
        , false
        , new string[] { mlcfSourceTableSymbolColumnName, mlcfSourceTableOpisColumnName });


      mlcfTargetTableSymbolColumnName = ctrl.SKLPLDataSet.KPStazKluczOdlicz.RodzStazuColumn.ColumnName;
      mlcfTargetTableOpisColumnName = ctrl.SKLPLDataSet.KPStazKluczOdlicz._NazwaColumn.ColumnName;
      DataView dw = new DataView((DataTable)ctrl.SKLPLDataSet.KPStazKluczOdlicz);
      // Limits the target list to rows of this component's kodSkl. For example, kodSkl X gives a
      // filter of the form column='X'.
      dw.RowFilter = ctrl.SKLPLDataSet.KPStazKluczOdlicz.KodSklColumn.ColumnName + "='" + kpsl.kodSkl + "'";
      mlcfListContentTargetTable = dw.ToTable(
        "TARGET"
        , false
        , new string[] { mlcfTargetTableSymbolColumnName, mlcfTargetTableOpisColumnName });

    }

    /// <summary>
    /// Procedura zapisu danych do bazy danych dla KPStazKluczOdlicz
    /// </summary>
    /// <param name="dataset"></param>
    /// <returns></returns>
    private bool ZapisKPStazKluczOdlicz(IListContentDataSet dataset, ref string komunikat)
    {
      //dane przesłane do zapisu na bazie danych
      bool wynik = refCtrlXSlSkPl.RefCtrlKPSlStaz.ZapisanieDanychDoBazy_KPStazKluczOdlicz(refXSlSkPl.kodSkl, this, ref komunikat);
      // Reloading refreshes the dataset from the database after a successful save. If the reload
      // fails, only a message is shown, and the method still returns true because the save itself
      // succeeded.
      if (wynik)
      {
        // dane zapisano na bazie danych, przeładuj dane z bazy danych
        if (!refCtrlXSlSkPl.WczytanieDanychDataSet_KPStazKluczOdlicz(refXSlSkPl.kodSkl))
          OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKPSERWIS.XKPSERWIS005);
      }

      return wynik;
    }

  }
}
