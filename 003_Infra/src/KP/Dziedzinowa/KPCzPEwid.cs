// Klasa dziedzinowa tabeli KPCzPEwid (ewidencja czasu pracy: zapis dnia umowy z rodzajem godzin,
// godzinami rozpoczęcia i zakończenia, czasem pracy, nocnymi i świątecznymi), w układzie pozostałych
// klas dziedzinowych KP. Brakowała w częściach; pola z konstruktora wołanego w CntrlHarmonogramy.OdbiorWolnego,
// metody z wywołań (CntrlRocznaKartaPracy, CtrlKPZATR_UP, DaneHarmonogramy).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>
    /// Zapis ewidencji czasu pracy umowy (tabela KPCzPEwid); klucz: NrEwid, TypUmowy, NrUmowy, LpZapisu.
    /// </summary>
    [InitDb, InitUpr]
    public class KPCzPEwid
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Ustawia obiekt uprawnień na rzecz klasy.</summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPCzPEwid w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, TypUmowy, NrUmowy, LpZapisu, TypZapisu, RodzajGodzin, DataDD, NrKal, RodzajDnia, CzasPracy, DataRozpPracy, DataZakPracy, NrZmiany, GodzRozpPracy, GodzZakPracy, KodSklGodzin, LiczycDodZmianowy, GodzNocne, GodzSwiatNiedz, PrzelicznikCzasuWolnego, NrAbsencji, SyDokumentu, NrDokumentu, GNPozaLimitem, RokMcListyPlac, NrListyPlac, DataGenerLP, Oper, DataCzas";

        /// <summary>
        /// Every field is nullable and starts as null, so an object built by DataRow2KPCzPEwid
        /// carries null exactly where the row held NULL; the fields follow the column order of
        /// Kolumny.
        /// </summary>
        public int? nrEwid = null;
        public char? typUmowy = null;
        public string nrUmowy = null;
        public int? lpZapisu = null;
        public char? typZapisu = null;
        public char? rodzajGodzin = null;
        public DateTime? dataDD = null;
        public int? nrKal = null;
        public string rodzajDnia = null;
        /// <summary>
        /// Decimal fields such as this one are read through KwotaZ, so fractional values survive
        /// the conversion from the row.
        /// </summary>
        public decimal? czasPracy = null;
        public DateTime? dataRozpPracy = null;
        public DateTime? dataZakPracy = null;
        public char? nrZmiany = null;
        public decimal? godzRozpPracy = null;
        public decimal? godzZakPracy = null;
        public string kodSklGodzin = null;
        public bool? liczycDodZmianowy = null;
        public decimal? godzNocne = null;
        public decimal? godzSwiatNiedz = null;
        public decimal? przelicznikCzasuWolnego = null;
        public int? nrAbsencji = null;
        public string syDokumentu = null;
        public string nrDokumentu = null;
        public decimal? gNPozaLimitem = null;
        public int? rokMcListyPlac = null;
        public int? nrListyPlac = null;
        public DateTime? dataGenerLP = null;
        public string oper = null;
        public DateTime? dataCzas = null;

        public KPCzPEwid() { }

        /// <summary>
        /// Parameters are positional and follow Kolumny; DataRow2KPCzPEwid passes all 29 values in
        /// that order, so a new column needs a field, a parameter here, a Kolumny entry and a
        /// mapper argument, all added at the same position.
        /// </summary>
        public KPCzPEwid(int? nrEwid, char? typUmowy, string nrUmowy, int? lpZapisu, char? typZapisu, char? rodzajGodzin, DateTime? dataDD, int? nrKal, string rodzajDnia,
            decimal? czasPracy, DateTime? dataRozpPracy, DateTime? dataZakPracy, char? nrZmiany, decimal? godzRozpPracy, decimal? godzZakPracy,
            string kodSklGodzin, bool? liczycDodZmianowy, decimal? godzNocne, decimal? godzSwiatNiedz, decimal? przelicznikCzasuWolnego,
            int? nrAbsencji, string syDokumentu, string nrDokumentu, decimal? gNPozaLimitem, int? rokMcListyPlac, int? nrListyPlac, DateTime? dataGenerLP, string oper, DateTime? dataCzas)
        {
            this.nrEwid = nrEwid;
            this.typUmowy = typUmowy;
            this.nrUmowy = nrUmowy;
            this.lpZapisu = lpZapisu;
            this.typZapisu = typZapisu;
            this.rodzajGodzin = rodzajGodzin;
            this.dataDD = dataDD;
            this.nrKal = nrKal;
            this.rodzajDnia = rodzajDnia;
            this.czasPracy = czasPracy;
            this.dataRozpPracy = dataRozpPracy;
            this.dataZakPracy = dataZakPracy;
            this.nrZmiany = nrZmiany;
            this.godzRozpPracy = godzRozpPracy;
            this.godzZakPracy = godzZakPracy;
            this.kodSklGodzin = kodSklGodzin;
            this.liczycDodZmianowy = liczycDodZmianowy;
            this.godzNocne = godzNocne;
            this.godzSwiatNiedz = godzSwiatNiedz;
            this.przelicznikCzasuWolnego = przelicznikCzasuWolnego;
            this.nrAbsencji = nrAbsencji;
            this.syDokumentu = syDokumentu;
            this.nrDokumentu = nrDokumentu;
            this.gNPozaLimitem = gNPozaLimitem;
            this.rokMcListyPlac = rokMcListyPlac;
            this.nrListyPlac = nrListyPlac;
            this.dataGenerLP = dataGenerLP;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        private static object[] P(params object[] p) { return p; }
        /// <summary>
        /// Null becomes an empty string, never DBNull, and the size is kept at least 1: null or ""
        /// is sent as "" with size 1, "ABC" with size 3.
        /// </summary>
        private static object[] Tekst(string s) { return P(s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length)); }
        /// <summary>
        /// The char is sent as a one-character fixed-length string, e.g. 'U' as "U" with size 1.
        /// </summary>
        private static object[] Znak(char c) { return P(c.ToString(), DbType.StringFixedLength, 1); }
        /// <summary>
        /// Int32 with size 4, used here for NrEwid.
        /// </summary>
        private static object[] Liczba(int i) { return P(i, DbType.Int32, 4); }
        /// <summary>
        /// Size 8 for DateTime; the callers pass .Date, so the time of day never reaches the
        /// filter.
        /// </summary>
        private static object[] Data(DateTime d) { return P(d, DbType.DateTime, 8); }

        /// <summary>
        /// NULL and an empty value both give null; otherwise only the first character is kept, so a
        /// stored "AB" is read as 'A'.
        /// </summary>
        private static char? ZnakZ(DataRow dr, string k) { string s = dr.IsNull(k) ? "" : Convert.ToString(dr[k]); return s.Length == 0 ? (char?)null : s[0]; }
        /// <summary>
        /// The int, decimal and date readers return null for NULL and otherwise rely on Convert,
        /// which throws when the stored value cannot be converted.
        /// </summary>
        private static int? LiczbaZ(DataRow dr, string k) { return dr.IsNull(k) ? (int?)null : Convert.ToInt32(dr[k]); }
        private static decimal? KwotaZ(DataRow dr, string k) { return dr.IsNull(k) ? (decimal?)null : Convert.ToDecimal(dr[k]); }
        private static DateTime? DataZ(DataRow dr, string k) { return dr.IsNull(k) ? (DateTime?)null : Convert.ToDateTime(dr[k]); }
        /// <summary>
        /// Strings are trimmed, so a padded value such as "U1  " comes back as "U1", while NULL
        /// stays null rather than becoming empty.
        /// </summary>
        private static string NapisZ(DataRow dr, string k) { return dr.IsNull(k) ? null : Convert.ToString(dr[k]).Trim(); }

        /// <summary>Obiekt z wiersza tabeli KPCzPEwid.</summary>
        public static KPCzPEwid DataRow2KPCzPEwid(DataRow dr)
        {
            // Argument order must match the constructor; LiczycDodZmianowy is converted inline
            // because this class has no bool reader helper.
            return new KPCzPEwid(LiczbaZ(dr, "NrEwid"), ZnakZ(dr, "TypUmowy"), NapisZ(dr, "NrUmowy"), LiczbaZ(dr, "LpZapisu"), ZnakZ(dr, "TypZapisu"),
                ZnakZ(dr, "RodzajGodzin"), DataZ(dr, "DataDD"), LiczbaZ(dr, "NrKal"), NapisZ(dr, "RodzajDnia"), KwotaZ(dr, "CzasPracy"),
                DataZ(dr, "DataRozpPracy"), DataZ(dr, "DataZakPracy"), ZnakZ(dr, "NrZmiany"), KwotaZ(dr, "GodzRozpPracy"), KwotaZ(dr, "GodzZakPracy"),
                NapisZ(dr, "KodSklGodzin"), dr.IsNull("LiczycDodZmianowy") ? (bool?)null : Convert.ToBoolean(dr["LiczycDodZmianowy"]),
                KwotaZ(dr, "GodzNocne"), KwotaZ(dr, "GodzSwiatNiedz"), KwotaZ(dr, "PrzelicznikCzasuWolnego"), LiczbaZ(dr, "NrAbsencji"),
                NapisZ(dr, "SyDokumentu"), NapisZ(dr, "NrDokumentu"), KwotaZ(dr, "GNPozaLimitem"), LiczbaZ(dr, "RokMcListyPlac"),
                LiczbaZ(dr, "NrListyPlac"), DataZ(dr, "DataGenerLP"), NapisZ(dr, "Oper"), DataZ(dr, "DataCzas"));
        }

        /// <summary>Zapisy umowy z dniami od-do, wg dnia i Lp.</summary>
        public static DataTable DajWierszeNrEwidTypUmowyNrUmowyDataOdDo(int nrEwid, char typUmowy, string nrUmowy, DateTime dataOd, DateTime dataDo)
        {
            // Both bounds are cut to midnight and compared inclusively, so dataOd and dataDo on
            // the same day return just that day; several records of one day come back ordered by
            // LpZapisu.
            return baza.PolDajDT_DA("select " + Kolumny + " from KPCzPEwid where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataDD>=@3 AND DataDD<=@4 order by DataDD, LpZapisu",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Data(dataOd.Date), Data(dataDo.Date)));
        }

        /// <summary>Zapisy osoby (wszystkich umów danego typu) z dniami od-do, wg dnia i Lp.</summary>
        public static DataTable DajWierszeNrEwidTypUmowyDataOdDo(int nrEwid, char typUmowy, DateTime dataOd, DateTime dataDo)
        {
            // Unlike the query above there is no NrUmowy condition, so records of every contract
            // of this type for the person are merged into one table, sorted by day and then by
            // LpZapisu across contracts.
            return baza.PolDajDT_DA("select " + Kolumny + " from KPCzPEwid where NrEwid=@0 AND TypUmowy=@1 AND DataDD>=@2 AND DataDD<=@3 order by DataDD, LpZapisu",
                Razem(Liczba(nrEwid), Znak(typUmowy), Data(dataOd.Date), Data(dataDo.Date)));
        }

        /// <summary>Usuwa zapisy umowy z dniami po dacie.</summary>
        public static void UsunWpisyPoDacie(int nrEwid, char typUmowy, string nrUmowy, DateTime data)
        {
            // The comparison is strict, so records on the given day itself stay and only later
            // days are deleted; the time of data is dropped first, so any hour on that day gives
            // the same cut.
            baza.PolBezW("delete from KPCzPEwid where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataDD>@3",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Data(data.Date)));
        }
    }
}
