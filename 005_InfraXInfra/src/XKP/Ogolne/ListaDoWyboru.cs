// Missing from the part: the contract of the two-list choice of dictionary symbols (symbols
// available - symbols chosen), as the data providers of the salary components dictionaries
// (SlSkPlListDataProvider, SlKPStazListDataProvider) implement it and CtrlKPKlZal / CtrlKPSlStaz
// read the chosen list from it; only the members that the callers use.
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

    /// <summary>Dostawca danych okna wyboru: tabela symboli wybranych i nazwa jej kolumny symbolu.</summary>
    public interface IManageListDataProvider
    {
        DataTable ListContentTargetTable { get; }
        string TargetTableSymbolColumnName { get; }
    }
}
