// Wiersz umowy tabeli umów zbioru danych okna (KPZATRDataSet.KPKUPiCRow), jak go zwraca wyszukanie umowy po kluczu
// (panel warunków umowy WarunkiUmowyPanel). Brakował w częściach.
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public interface IKPKUPiCRow
    {
        /// <summary>Wiersz jako DataRow tabeli.</summary>
        DataRow RefDataRow { get; }
    }
}
