// Missing from the part: the contract of the two-list choice of dictionary symbols (symbols
// available - symbols chosen), as the data providers of the salary components dictionaries
// (SlSkPlListDataProvider, SlKPStazListDataProvider) implement it and CtrlKPKlZal / CtrlKPSlStaz
// read the chosen list from it; only the members that the callers and the window FrmManageListCont use.
using System;
using System.Data;

namespace Infra.XInfra.XKP.Ogolne
{
    /// <summary>Rodzaj danych prostego słownika nagłówka okna wyboru.</summary>
    public enum TypDanychProstySlownikEnum
    {
        Pusty = 0
    }

    /// <summary>Zbiór danych okna wyboru przekazywany przy zapisie listy wybranych.</summary>
    public interface IListContentDataSet
    {
    }

    /// <summary>Zapis listy wybranych symboli; false i komunikat - zapis się nie udał.</summary>
    public delegate bool ZapisListContentTableHandler(IListContentDataSet dataset, ref string komunikat);

    /// <summary>Dostawca danych okna wyboru (FrmManageListCont): nagłówki, tabele symboli dostępnych i wybranych z nazwami ich kolumn, zapis wybranych.</summary>
    public interface IManageListDataProvider
    {
        string NaglowekOkna { get; }
        string OpisGroupBoxSource { get; }
        string OpisGroupBoxTarget { get; }
        DataTable ListContentSourceTable { get; }
        string SourceTableSymbolColumnName { get; }
        string SourceTableOpisColumnName { get; }
        DataTable ListContentTargetTable { get; }
        string TargetTableSymbolColumnName { get; }
        string TargetTableOpisColumnName { get; }
        ZapisListContentTableHandler ZapisListContentTargetTable { get; }
    }
}
