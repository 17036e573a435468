// Wybór umów z tabeli umów zbioru danych okna (KPKUPiC zbioru zatrudnienia KPZATRDataSet lub karty pracy
// KPEKPDataSet): umowa o pracę ważna w dniu, pierwsza i ostatnia umowa w okresie (CtrlKPZATR, CtrlKPEKP, CtrlKPZUS_OKUB),
// opis umowy do legend wydruków. Brakował w częściach; napisany z wywołań, na wzór KPAbsencInfraTable.
using System;
using System.Data;
using System.Globalization;
using Infra.KP.Slowniki;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Tabela umów zbioru danych okna (kolumny jak tabela KPKUPiC), z której wybiera KPKUPiCInfraTable.</summary>
    public interface IKPKUPiCInfraTable
    {
        DataRow[] Select(string filterExpression, string sort);
    }

    public static class KPKUPiCInfraTable
    {
        private static string L(string w) { return (w ?? "").Replace("'", "''"); }
        private static string D(DateTime d) { return "#" + d.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + "#"; }

        /// <summary>
        /// Warunek umowy trwającej jeszcze w dniu: jej faktyczny koniec (jak KPKUPiC.DataKoncaUmowy: data zakończenia, bez niej
        /// data "do" umowy, bez obu - umowa otwarta) nie jest wcześniejszy niż ten dzień.
        /// </summary>
        public static string WarunekNiezakonczonej(DateTime dzien)
        {
            return "IIF(DataZakoncz IS NULL OR DataZakoncz<=#01/01/1901#, IIF(DataUmowyDo IS NULL OR DataUmowyDo<=#01/01/1901#, #12/31/9998#, DataUmowyDo), DataZakoncz)>=" + D(dzien);
        }

        /// <summary>Warunek umowy osoby danego typu i rodzaju (pusty rodzaj - każdy), trwającej choć jeden dzień okresu [dataOd, dataDo].</summary>
        private static string WarunekOkresu(int nrEwid, string typUmowy, string podstDodat, DateTime dataOd, DateTime dataDo)
        {
            string f = "NrEwid=" + nrEwid + " AND TypUmowy='" + L(typUmowy) + "' AND DataUmowyOd<=" + D(dataDo) + " AND " + WarunekNiezakonczonej(dataOd);
            if (!string.IsNullOrEmpty(podstDodat)) f += " AND PodstDodat='" + L(podstDodat) + "'";
            return f;
        }

        /// <summary>Umowy o pracę osoby danego rodzaju ważne w dniu, od najpóźniej rozpoczętej.</summary>
        public static DataRow[] WybierzWaznaUmowaOPraceOsoby(int nrEwid, string podstDodat, DateTime dzien, IKPKUPiCInfraTable dt)
        {
            return dt.Select(WarunekOkresu(nrEwid, "1", podstDodat, dzien, dzien), "DataUmowyOd DESC");
        }

        /// <summary>Najwcześniej rozpoczęta umowa osoby trwająca w okresie; brak - null.</summary>
        public static DataRow WybierzPierwszaUmowaOkres(int nrEwid, string typUmowy, string podstDodat, DateTime dataOd, DateTime dataDo, IKPKUPiCInfraTable dt)
        {
            DataRow[] w = dt.Select(WarunekOkresu(nrEwid, typUmowy, podstDodat, dataOd, dataDo), "DataUmowyOd ASC");
            return w.Length > 0 ? w[0] : null;
        }

        /// <summary>Najpóźniej rozpoczęta umowa osoby trwająca w okresie; brak - null.</summary>
        public static DataRow WybierzOstatniaUmowaOkres(int nrEwid, string typUmowy, string podstDodat, DateTime dataOd, DateTime dataDo, IKPKUPiCInfraTable dt)
        {
            DataRow[] w = dt.Select(WarunekOkresu(nrEwid, typUmowy, podstDodat, dataOd, dataDo), "DataUmowyOd DESC");
            return w.Length > 0 ? w[0] : null;
        }

        /// <summary>Opis umowy do legendy wydruku: nazwa rodzaju umowy i okres (np. "Umowa o pracę od 01.02.2020 do 31.12.2020").</summary>
        public static string OpisUmowy(string typUmowy, int nrEwid, string nrUmowy)
        {
            if (string.IsNullOrEmpty(typUmowy)) return "";
            KPKUPiC u = KPKUPiC.DajObiekt(typUmowy[0], nrEwid, nrUmowy);
            if (u == null) return "";
            DateTime koniec = u.dataZakoncz.Year > 1900 ? u.dataZakoncz : u.dataUmowyDo;
            return (KPSlUmowy.DajNazwe(u.typUmowy, u.kodUmowy) + " od " + u.dataUmowyOd.ToShortDateString()
                + (koniec.Year > 1900 ? " do " + koniec.ToShortDateString() : "")).Trim();
        }
    }
}
