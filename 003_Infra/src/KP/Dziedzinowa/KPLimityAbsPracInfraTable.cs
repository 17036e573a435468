// Zapisy limitów absencji osoby w tabeli limitów zbioru danych okna (KPLimityAbsPrac zbioru KPZATRLIMITYABSDataSet):
// usunięcie zapisu i wybór limitów umów osoby danego typu i rodzaju przyznanych do dnia (CtrlKPZATR_LIMITYABS: limit
// narastająco). Brakował w częściach; na wzór KPAbsencInfraTable.
using System;
using System.Data;
using System.Globalization;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Wiersz zapisu limitu absencji (akcja, przyznane dni i godziny).</summary>
    public interface IKPLimityAbsPracRow
    {
        string Akcja3 { get; }
        decimal LimitDni { get; }
        decimal LimitGodz { get; }
    }

    public static class KPLimityAbsPracInfraTable
    {
        private static string L(string w) { return (w ?? "").Replace("'", "''"); }

        /// <summary>Usuwa z tabeli zbioru zapis limitu o kluczu obiektu (zmiany zatwierdzone - tabela jest tylko podręczna).</summary>
        public static void UsunZapis(KPLimityAbsPrac limit, DataTable tabela)
        {
            foreach (DataRow r in tabela.Select("NrEwid=" + limit.nrEwid + " AND Rok=" + limit.rok + " AND TypUmowy='" + limit.typUmowy + "' AND PodstDodat='" + limit.podstDodat
                + "' AND KodSkl='" + L(limit.kodSkl) + "' AND DataUprawn=#" + limit.dataUprawn.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + "# AND LpZapisu=" + limit.lpZapisu))
                r.Delete();
            tabela.AcceptChanges();
        }

        /// <summary>Zapisy limitów osoby danego typu umowy i rodzaju (podstawowe/dodatkowe) przyznane najpóźniej w dniu, wg daty przyznania.</summary>
        public static DataRow[] WybierzLimityDataUprawn(int nrEwid, string typUmowy, string podstDodat, DateTime dzien, DataTable tabela)
        {
            return tabela.Select("NrEwid=" + nrEwid + " AND TypUmowy='" + L(typUmowy) + "' AND PodstDodat='" + L(podstDodat) + "' AND DataUprawn<=#"
                + dzien.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + "#", "DataUprawn, LpZapisu");
        }
    }
}
