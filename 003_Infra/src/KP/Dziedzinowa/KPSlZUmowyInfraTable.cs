// Wybór ze słownika sposobów zakończenia umów w zbiorze danych okna (tabela KPSlZUmowy, kolumny jak w bazie): wpis
// obowiązujący w dniu (panel warunków umowy WarunkiUmowyPanel). Brakował w częściach; na wzór KPAbsencInfraTable.
using System;
using System.Data;
using System.Globalization;

namespace Infra.KP.Dziedzinowa
{
    public static class KPSlZUmowyInfraTable
    {
        /// <summary>Wpis sposobu zakończenia umowy typu typUmowy o kodzie, z najpóźniejszą zmianą ustawy nie późniejszą niż dzień; brak - null.</summary>
        public static DataRow OpisSymboluWgDaty(char typUmowy, string kod, DateTime dzien, DataTable tabela)
        {
            DataRow[] w = tabela.Select("TypUmowy='" + typUmowy.ToString().Replace("'", "''") + "' AND Kod='" + (kod ?? "").Replace("'", "''")
                + "' AND DataZmUstawy<=#" + dzien.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + "#", "DataZmUstawy DESC");
            return w.Length > 0 ? w[0] : null;
        }
    }
}
