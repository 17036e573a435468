// Klasa dziedzinowa tabeli KPHarmCzP (harmonogram czasu pracy: dzień umowy z normą godzin, planem
// rozpoczęcia pracy i zmiany, absencją i znacznikiem zamknięcia), w układzie pozostałych klas
// dziedzinowych KP. Brakowała w częściach; pola z konstruktora wołanego w CntrlHarmonogramy
// i z ImportMagic, metody z wywołań (ImportMagic, CtrlKPZATR_UP, DaneHarmonogramy).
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
    /// Dzień harmonogramu czasu pracy umowy (tabela KPHarmCzP); klucz: TypUmowy, NrEwid, NrUmowy, DataDD.
    /// </summary>
    [InitDb, InitUpr]
    public class KPHarmCzP
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Ustawia obiekt uprawnień na rzecz klasy.</summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPHarmCzP w kolejności zapytań.</summary>
        internal const string Kolumny = "TypUmowy, NrEwid, NrUmowy, DataDD, OkresR, NrKal, GodzNomin, RodzajDnia, PlanRozpPracy, PlanNrZmiany, NrAbsencji, GodzAbs, TypZapisu, PlanGodzPrzerwy, Zamkniety, Oper, DataCzas";

        /// <summary>
        /// Fields follow the Kolumny order; the first four (TypUmowy, NrEwid, NrUmowy, DataDD) form
        /// the key that Modyfikuj and CzyIstnieje match on.
        /// </summary>
        public char? typUmowy = null;
        public int? nrEwid = null;
        public string nrUmowy = null;
        public DateTime? dataDD = null;
        public int? okresR = null;
        public int? nrKal = null;
        public decimal? godzNomin = null;
        public string rodzajDnia = null;
        public DateTime? planRozpPracy = null;
        public char? planNrZmiany = null;
        public int? nrAbsencji = null;
        public decimal? godzAbs = null;
        public char? typZapisu = null;
        public decimal? planGodzPrzerwy = null;
        public bool? zamkniety = null;
        public string oper = null;
        public DateTime? dataCzas = null;

        public KPHarmCzP() { }

        /// <summary>
        /// Positional parameters in Kolumny order; DataRow2KPHarmCzP passes all 17 values by
        /// position, so reordering one side silently shifts values into the wrong fields.
        /// </summary>
        public KPHarmCzP(char? typUmowy, int? nrEwid, string nrUmowy, DateTime? dataDD, int? okresR, int? nrKal, decimal? godzNomin, string rodzajDnia, DateTime? planRozpPracy, char? planNrZmiany, int? nrAbsencji, decimal? godzAbs, char? typZapisu, decimal? planGodzPrzerwy, bool? zamkniety, string oper, DateTime? dataCzas)
        {
            this.typUmowy = typUmowy;
            this.nrEwid = nrEwid;
            this.nrUmowy = nrUmowy;
            this.dataDD = dataDD;
            this.okresR = okresR;
            this.nrKal = nrKal;
            this.godzNomin = godzNomin;
            this.rodzajDnia = rodzajDnia;
            this.planRozpPracy = planRozpPracy;
            this.planNrZmiany = planNrZmiany;
            this.nrAbsencji = nrAbsencji;
            this.godzAbs = godzAbs;
            this.typZapisu = typZapisu;
            this.planGodzPrzerwy = planGodzPrzerwy;
            this.zamkniety = zamkniety;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        private static object[] P(params object[] p) { return p; }
        /// <summary>
        /// Maps null to DBNull.Value, so a null field in Dopisz or Modyfikuj is written as SQL NULL
        /// rather than a default.
        /// </summary>
        private static object Nul(object o) { return o ?? DBNull.Value; }
        /// <summary>
        /// Unlike the string helper in KPCzPEwid, null is sent as DBNull, but the size is still
        /// computed from "", so it stays 1.
        /// </summary>
        private static object[] Tekst(string s) { return P(Nul(s), DbType.AnsiString, Math.Max(1, (s ?? "").Length)); }
        /// <summary>
        /// A null char also becomes DBNull; a value is sent as its one-character string.
        /// </summary>
        private static object[] Znak(char? c) { return P(c.HasValue ? (object)c.Value.ToString() : DBNull.Value, DbType.StringFixedLength, 1); }
        private static object[] Liczba(int? i) { return P(Nul(i), DbType.Int32, 4); }
        /// <summary>
        /// Decimals are sent with size 9 for every amount and hour field.
        /// </summary>
        private static object[] Kwota(decimal? d) { return P(Nul(d), DbType.Decimal, 9); }
        private static object[] Data(DateTime? d) { return P(Nul(d), DbType.DateTime, 8); }
        private static object[] Logiczna(bool? b) { return P(Nul(b), DbType.Boolean, 1); }

        /// <summary>
        /// NULL or an empty stored value gives null; otherwise the first character is kept, so "AB"
        /// reads as 'A'.
        /// </summary>
        private static char? ZnakZ(DataRow dr, string k) { string s = dr.IsNull(k) ? "" : Convert.ToString(dr[k]); return s.Length == 0 ? (char?)null : s[0]; }
        private static int? LiczbaZ(DataRow dr, string k) { return dr.IsNull(k) ? (int?)null : Convert.ToInt32(dr[k]); }
        private static decimal? KwotaZ(DataRow dr, string k) { return dr.IsNull(k) ? (decimal?)null : Convert.ToDecimal(dr[k]); }
        private static DateTime? DataZ(DataRow dr, string k) { return dr.IsNull(k) ? (DateTime?)null : Convert.ToDateTime(dr[k]); }
        /// <summary>
        /// Strings are trimmed on read, so a padded value loses its surrounding whitespace.
        /// </summary>
        private static string NapisZ(DataRow dr, string k) { return dr.IsNull(k) ? null : Convert.ToString(dr[k]).Trim(); }

        /// <summary>Obiekt z wiersza tabeli KPHarmCzP.</summary>
        public static KPHarmCzP DataRow2KPHarmCzP(DataRow dr)
        {
            // Zamkniety is converted inline to bool?; every other column goes through the reader
            // helpers in the constructor's parameter order.
            return new KPHarmCzP(ZnakZ(dr, "TypUmowy"), LiczbaZ(dr, "NrEwid"), NapisZ(dr, "NrUmowy"), DataZ(dr, "DataDD"), LiczbaZ(dr, "OkresR"),
                LiczbaZ(dr, "NrKal"), KwotaZ(dr, "GodzNomin"), NapisZ(dr, "RodzajDnia"), DataZ(dr, "PlanRozpPracy"), ZnakZ(dr, "PlanNrZmiany"),
                LiczbaZ(dr, "NrAbsencji"), KwotaZ(dr, "GodzAbs"), ZnakZ(dr, "TypZapisu"), KwotaZ(dr, "PlanGodzPrzerwy"),
                dr.IsNull("Zamkniety") ? (bool?)null : Convert.ToBoolean(dr["Zamkniety"]), NapisZ(dr, "Oper"), DataZ(dr, "DataCzas"));
        }

        /// <summary>Czy dzień harmonogramu umowy jest zapisany.</summary>
        public static bool CzyIstnieje(char typUmowy, int nrEwid, string nrUmowy, DateTime dataDD)
        {
            // Only the date part of dataDD is sent, so the check matches rows stored at midnight
            // of that day; the result is true for one or more matching rows.
            return baza.PolDajInt("select count(*) from KPHarmCzP where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2 AND DataDD=@3",
                Razem(Znak(typUmowy), Liczba(nrEwid), Tekst(nrUmowy), Data(dataDD.Date))) > 0;
        }

        /// <summary>Dopisuje dzień; Oper - login operatora (bez uprawnień - podany w obiekcie).</summary>
        public bool Dopisz()
        {
            // The seventeen parameters must stay in Kolumny order to line up with @0 to @16; Oper
            // takes upr.Login when upr is set and falls back to the oper field, and DataCzas keeps
            // the object's value or uses the local DateTime.Now. DataDD is written as given,
            // without the .Date cut that CzyIstnieje applies.
            baza.PolBezW("insert into KPHarmCzP (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16)",
                Razem(Znak(typUmowy), Liczba(nrEwid), Tekst(nrUmowy), Data(dataDD), Liczba(okresR), Liczba(nrKal), Kwota(godzNomin), Tekst(rodzajDnia),
                    Data(planRozpPracy), Znak(planNrZmiany), Liczba(nrAbsencji), Kwota(godzAbs), Znak(typZapisu), Kwota(planGodzPrzerwy),
                    Logiczna(zamkniety), Tekst(upr != null ? upr.Login : oper), Data(dataCzas ?? DateTime.Now)));
            // Returns true in every case; the value reports nothing about the insert.
            return true;
        }

        /// <summary>Zapisuje zmienione pola dnia (klucz bez zmian).</summary>
        public bool Modyfikuj()
        {
            // The parameter list is the same as in Dopisz, so @0 to @3 serve only the key in the
            // where clause and the key fields cannot be changed here; DataCzas is always set to
            // the local now, ignoring the field, and a key with no row updates nothing while still
            // returning true.
            baza.PolBezW("update KPHarmCzP set OkresR=@4, NrKal=@5, GodzNomin=@6, RodzajDnia=@7, PlanRozpPracy=@8, PlanNrZmiany=@9, NrAbsencji=@10, GodzAbs=@11, TypZapisu=@12, PlanGodzPrzerwy=@13, Zamkniety=@14, Oper=@15, DataCzas=@16 where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2 AND DataDD=@3",
                Razem(Znak(typUmowy), Liczba(nrEwid), Tekst(nrUmowy), Data(dataDD), Liczba(okresR), Liczba(nrKal), Kwota(godzNomin), Tekst(rodzajDnia),
                    Data(planRozpPracy), Znak(planNrZmiany), Liczba(nrAbsencji), Kwota(godzAbs), Znak(typZapisu), Kwota(planGodzPrzerwy),
                    Logiczna(zamkniety), Tekst(upr != null ? upr.Login : oper), Data(DateTime.Now)));
            return true;
        }

        /// <summary>Usuwa dni harmonogramu umowy przed początkiem i po końcu okresu umowy.</summary>
        public static void UsunWpisyNieWOkresie(int nrEwid, char typUmowy, string nrUmowy, DateTime dataOd, DateTime dataDo)
        {
            // Keeps the inclusive range from dataOd to dataDo, both cut to midnight, and deletes
            // every day of the contract strictly before or after it; with dataOd the 1st and
            // dataDo the 30th of a month, days 1 to 30 of that month stay.
            baza.PolBezW("delete from KPHarmCzP where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND (DataDD<@3 OR DataDD>@4)",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Data(dataOd.Date), Data(dataDo.Date)));
        }
    }
}
