// Klasa dziedzinowa tabeli KPCzPOdbiorWolnego (odbiór czasu wolnego za godziny nadliczbowe: zapis
// ewidencji czasu pracy umowy powiązany z absencją udzieloną jako wolne w dniu odbioru), w układzie
// pozostałych klas dziedzinowych KP. Brakowała w częściach; pola z konstruktora wołanego
// w CntrlHarmonogramy.OdbiorWolnego (KPCzPAbsSkojarz) i z odczytów (OdwolajWolne). Nazw czterech pól po
// DecyzjaPracodawcy (przekazywane false, null, 0, 0) kod nie podaje: nazwano je wg rozliczenia odbioru.
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>
    /// Odbiór wolnego (tabela KPCzPOdbiorWolnego); klucz: NrEwid, LpPoz (kolejny numer w osobie).
    /// </summary>
    public class KPCzPOdbiorWolnego
    {
        /// <summary>Kolumny tabeli KPCzPOdbiorWolnego w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, LpPoz, TypZapisu, TypUmowy, NrUmowy, LpZapisu, NrUmowyAbs, NrAbsencji, DataOdbioru, GodzWybrane, DecyzjaPracodawcy, Rozliczone, DataRozliczenia, GodzRozliczone, GodzPozostale, Oper, DataCzas";

        public int? nrEwid = null;
        public int? lpPoz = null;
        public char? typZapisu = null;
        public char? typUmowy = null;
        public string nrUmowy = null;
        public int? lpZapisu = null;
        public string nrUmowyAbs = null;
        public int? nrAbsencji = null;
        public DateTime? dataOdbioru = null;
        public decimal? godzWybrane = null;
        public bool? decyzjaPracodawcy = null;
        public bool? rozliczone = null;
        public DateTime? dataRozliczenia = null;
        public decimal? godzRozliczone = null;
        public decimal? godzPozostale = null;
        public string oper = null;
        public DateTime? dataCzas = null;

        public KPCzPOdbiorWolnego() { }

        public KPCzPOdbiorWolnego(int? nrEwid, int? lpPoz, char? typZapisu, char? typUmowy, string nrUmowy, int? lpZapisu, string nrUmowyAbs, int? nrAbsencji,
            DateTime? dataOdbioru, decimal? godzWybrane, bool? decyzjaPracodawcy, bool? rozliczone, DateTime? dataRozliczenia, decimal? godzRozliczone,
            decimal? godzPozostale, string oper, DateTime? dataCzas)
        {
            this.nrEwid = nrEwid;
            this.lpPoz = lpPoz;
            this.typZapisu = typZapisu;
            this.typUmowy = typUmowy;
            this.nrUmowy = nrUmowy;
            this.lpZapisu = lpZapisu;
            this.nrUmowyAbs = nrUmowyAbs;
            this.nrAbsencji = nrAbsencji;
            this.dataOdbioru = dataOdbioru;
            this.godzWybrane = godzWybrane;
            this.decyzjaPracodawcy = decyzjaPracodawcy;
            this.rozliczone = rozliczone;
            this.dataRozliczenia = dataRozliczenia;
            this.godzRozliczone = godzRozliczone;
            this.godzPozostale = godzPozostale;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        private static char? ZnakZ(DataRow dr, string k) { string s = dr.IsNull(k) ? "" : Convert.ToString(dr[k]); return s.Length == 0 ? (char?)null : s[0]; }
        private static int? LiczbaZ(DataRow dr, string k) { return dr.IsNull(k) ? (int?)null : Convert.ToInt32(dr[k]); }
        private static decimal? KwotaZ(DataRow dr, string k) { return dr.IsNull(k) ? (decimal?)null : Convert.ToDecimal(dr[k]); }
        private static DateTime? DataZ(DataRow dr, string k) { return dr.IsNull(k) ? (DateTime?)null : Convert.ToDateTime(dr[k]); }
        private static string NapisZ(DataRow dr, string k) { return dr.IsNull(k) ? null : Convert.ToString(dr[k]).Trim(); }
        private static bool? LogicznaZ(DataRow dr, string k) { return dr.IsNull(k) ? (bool?)null : Convert.ToBoolean(dr[k]); }

        /// <summary>Obiekt z wiersza tabeli KPCzPOdbiorWolnego.</summary>
        public static KPCzPOdbiorWolnego DataRow2KPCzPOdbiorWolnego(DataRow dr)
        {
            return new KPCzPOdbiorWolnego(LiczbaZ(dr, "NrEwid"), LiczbaZ(dr, "LpPoz"), ZnakZ(dr, "TypZapisu"), ZnakZ(dr, "TypUmowy"), NapisZ(dr, "NrUmowy"),
                LiczbaZ(dr, "LpZapisu"), NapisZ(dr, "NrUmowyAbs"), LiczbaZ(dr, "NrAbsencji"), DataZ(dr, "DataOdbioru"), KwotaZ(dr, "GodzWybrane"),
                LogicznaZ(dr, "DecyzjaPracodawcy"), LogicznaZ(dr, "Rozliczone"), DataZ(dr, "DataRozliczenia"), KwotaZ(dr, "GodzRozliczone"),
                KwotaZ(dr, "GodzPozostale"), NapisZ(dr, "Oper"), DataZ(dr, "DataCzas"));
        }
    }
}
