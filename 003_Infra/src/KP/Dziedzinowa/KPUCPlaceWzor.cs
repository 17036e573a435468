// Klasa dziedzinowa tabeli KPUCPlaceWzor (wzór płac umowy cywilnoprawnej: składniki płacy umowy od daty
// zmiany, z wartością, tabelą procentową, kategorią limitu, walutą i datą ważności). Brakowała w częściach;
// pola z konstruktora wołanego z 20 wartościami (CntrlKPZATR_UC_UMOWA), metody z wywołań umów
// cywilnoprawnych (CntrlKPZATR_UC_UMOWA, KP_UC_RACH_SUMY, CntrlKPDOKPRAC).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Składnik wzoru płac umowy cywilnoprawnej (tabela KPUCPlaceWzor); klucz: NrEwid, TypUmowy, NrUmowy, DataZmiany, KodSkladn.</summary>
    [InitDb]
    [InitUpr]
    public class KPUCPlaceWzor
    {
        private static DostepBd baza = null;
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        internal const string Kolumny = "NrEwid, TypUmowy, NrUmowy, DataZmiany, KodSkladn, KodKluczaWzor, KodSklPodstawy, KwotaBazowa, ProcPodstawy, Ilosc, Wartosc, "
            + "NrTabeliProc, Metoda, KodSklProgIlosc, DataWazn, Kateg, Waluta, JMiary, Oper, DataCzas";

        public int nrEwid;
        public char typUmowy;
        public string nrUmowy = "";
        public DateTime dataZmiany;
        public string kodSkladn = "";
        public string kodKluczaWzor = "";
        public string kodSklPodstawy = null;
        public decimal? kwotaBazowa = null;
        public decimal? procPodstawy = null;
        public decimal? ilosc = null;
        public decimal? wartosc = null;
        public int? nrTabeliProc = null;
        public char? metoda = null;
        public string kodSklProgIlosc = null;
        public DateTime? dataWazn = null;
        public string kateg = "";
        public string waluta = "";
        public string jMiary = "";
        public string oper = "";
        public DateTime? dataCzas = null;

        public KPUCPlaceWzor() { }

        public KPUCPlaceWzor(int nrEwid, char typUmowy, string nrUmowy, DateTime dataZmiany, string kodSkladn, string kodKluczaWzor, string kodSklPodstawy,
            decimal? kwotaBazowa, decimal? procPodstawy, decimal? ilosc, decimal? wartosc, int? nrTabeliProc, char? metoda, string kodSklProgIlosc,
            DateTime? dataWazn, string kateg, string waluta, string jMiary, string oper, DateTime? dataCzas)
        {
            this.nrEwid = nrEwid; this.typUmowy = typUmowy; this.nrUmowy = nrUmowy; this.dataZmiany = dataZmiany; this.kodSkladn = kodSkladn;
            this.kodKluczaWzor = kodKluczaWzor; this.kodSklPodstawy = kodSklPodstawy; this.kwotaBazowa = kwotaBazowa; this.procPodstawy = procPodstawy;
            this.ilosc = ilosc; this.wartosc = wartosc; this.nrTabeliProc = nrTabeliProc; this.metoda = metoda; this.kodSklProgIlosc = kodSklProgIlosc;
            this.dataWazn = dataWazn; this.kateg = kateg; this.waluta = waluta; this.jMiary = jMiary; this.oper = oper; this.dataCzas = dataCzas;
        }

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst, brak wartości jako DBNull.</summary>
        private static object[] P(object w, DbType t)
        {
            // A char is turned into its one-character string before the type test below, so a
            // contract type such as 'U' is sent as the text "U" with size 1 rather than as a boxed
            // char.
            if (w is char) w = w.ToString();
            // The size is the string length, with a floor of 1 so an empty code still gets a valid
            // size; any non-string value, including null, gets 8. A null nullable field boxes to
            // null and is sent as DBNull.Value.
            return new object[] { w ?? DBNull.Value, t, w is string ? Math.Max(1, ((string)w).Length) : 8 };
        }

        private const string WarunekUmowy = "NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2";
        private static object[] Umowa(int nrEwid, char typUmowy, string nrUmowy)
        {
            // The three triples keep this order (person number, contract type, contract number)
            // because they are bound to @0, @1 and @2 of WarunekUmowy.
            return Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString));
        }

        private object[] Wartosci()
        {
            // Oper is taken from the login of the set permissions when they exist, and only
            // otherwise from the field; DataCzas is always the current time, so the stored
            // dataCzas value is never written.
            return Razem(Umowa(nrEwid, typUmowy, nrUmowy), P(dataZmiany, DbType.DateTime), P(kodSkladn, DbType.AnsiString), P(kodKluczaWzor, DbType.AnsiString),
                P(kodSklPodstawy, DbType.AnsiString), P(kwotaBazowa, DbType.Decimal), P(procPodstawy, DbType.Decimal), P(ilosc, DbType.Decimal), P(wartosc, DbType.Decimal),
                P(nrTabeliProc, DbType.Int32), P(metoda, DbType.AnsiStringFixedLength), P(kodSklProgIlosc, DbType.AnsiString), P(dataWazn, DbType.DateTime),
                P(kateg, DbType.AnsiString), P(waluta, DbType.AnsiString), P(jMiary, DbType.AnsiString), P(upr != null ? upr.Login : oper, DbType.AnsiString), P(DateTime.Now, DbType.DateTime));
        }

        /// <summary>
        /// Each helper returns null for a database NULL; the constructor call then turns nulls into
        /// defaults: NrEwid 0, TypUmowy '\0', DataZmiany DateTime.MinValue, and "" for the text
        /// fields given ?? "".
        /// </summary>
        public static KPUCPlaceWzor DataRow2KPUCPlaceWzor(DataRow dr)
        {
            Func<string, string> t = k => dr.IsNull(k) ? null : Convert.ToString(dr[k]);
            Func<string, decimal?> d = k => dr.IsNull(k) ? (decimal?)null : Convert.ToDecimal(dr[k]);
            Func<string, int?> i = k => dr.IsNull(k) ? (int?)null : Convert.ToInt32(dr[k]);
            Func<string, DateTime?> dt = k => dr.IsNull(k) ? (DateTime?)null : Convert.ToDateTime(dr[k]);
            // Only the first character of the column text is kept, so a padded value "U  " gives
            // 'U'; an empty or NULL column gives null.
            Func<string, char?> z = k => string.IsNullOrEmpty(t(k)) ? (char?)null : t(k)[0];
            return new KPUCPlaceWzor(i("NrEwid") ?? 0, z("TypUmowy") ?? '\0', t("NrUmowy"), dt("DataZmiany") ?? DateTime.MinValue, t("KodSkladn"), t("KodKluczaWzor") ?? "",
                t("KodSklPodstawy"), d("KwotaBazowa"), d("ProcPodstawy"), d("Ilosc"), d("Wartosc"), i("NrTabeliProc"), z("Metoda"), t("KodSklProgIlosc"), dt("DataWazn"),
                t("Kateg") ?? "", t("Waluta") ?? "", t("JMiary") ?? "", t("Oper") ?? "", dt("DataCzas"));
        }

        private const string Klucz = WarunekUmowy + " AND DataZmiany=@3 AND KodSkladn=@4";

        /// <summary>Czy wzór umowy ma składnik o kodzie od daty zmiany.</summary>
        public static bool CzyIstnieje(int nrEwid, char typUmowy, string nrUmowy, DateTime dataZmiany, string kodSkladn)
        {
            // Counts rows with the full key; any count above zero is reported as existing.
            return baza.PolDajInt("select count(*) from KPUCPlaceWzor where " + Klucz,
                Razem(Umowa(nrEwid, typUmowy, nrUmowy), P(dataZmiany, DbType.DateTime), P(kodSkladn, DbType.AnsiString))) > 0;
        }

        /// <summary>Składnik wzoru umowy o kodzie od daty zmiany; null, gdy go nie ma.</summary>
        public static KPUCPlaceWzor DajObiekt(int nrEwid, char typUmowy, string nrUmowy, DateTime dataZmiany, string kodSkladn)
        {
            // Looks up by the full key, so at most the first returned row is used; no row gives
            // null.
            DataTable tab = baza.PolDajDT_DA("select " + Kolumny + " from KPUCPlaceWzor where " + Klucz,
                Razem(Umowa(nrEwid, typUmowy, nrUmowy), P(dataZmiany, DbType.DateTime), P(kodSkladn, DbType.AnsiString)));
            return tab.Rows.Count > 0 ? DataRow2KPUCPlaceWzor(tab.Rows[0]) : null;
        }

        /// <summary>Wzór umowy obowiązujący w dniu dataZmiany (składniki od dat nie późniejszych) do tabeli KPUCPlaceWzor zbioru danych okna umowy.</summary>
        public static void DajWszystkoFrmKPZATR_UC_UMOWA(DataSet ds, int nrEwid, char typUmowy, string nrUmowy, DateTime dataZmiany)
        {
            // Loads every version dated on or before the given day, sorted by code and then date,
            // so for each code the last row in order is the one in force. Example: rows for one
            // code from day 10 and day 20, asked for day 15, give only the day 10 row.
            baza.PolDajDS_DA("select " + Kolumny + " from KPUCPlaceWzor where " + WarunekUmowy + " AND DataZmiany<=@3 order by KodSkladn, DataZmiany", "KPUCPlaceWzor", ds,
                Razem(Umowa(nrEwid, typUmowy, nrUmowy), P(dataZmiany, DbType.DateTime)));
        }

        /// <summary>Wszystkie składniki wzoru umowy (każda data zmiany) do tabeli KPUCPlaceWzor zbioru danych.</summary>
        public static void DajWszystkoNrEwidTypUmowyNrUmowy(DataSet ds, int nrEwid, char typUmowy, string nrUmowy)
        {
            // Unlike the method above, there is no date limit, so each code appears once for every
            // date of change it has.
            baza.PolDajDS_DA("select " + Kolumny + " from KPUCPlaceWzor where " + WarunekUmowy + " order by KodSkladn, DataZmiany", "KPUCPlaceWzor", ds, Umowa(nrEwid, typUmowy, nrUmowy));
        }

        /// <summary>Kody składników wzoru umowy (każdy raz) do tabeli KodySkladnikow zbioru danych.</summary>
        public static void DajKodSklNrEwidTypUmowyNrUmowy(DataSet ds, int nrEwid, char typUmowy, string nrUmowy)
        {
            // Fills a separate table named KodySkladnikow, so it can sit in the same DataSet as
            // the KPUCPlaceWzor table.
            baza.PolDajDS_DA("select distinct KodSkladn from KPUCPlaceWzor where " + WarunekUmowy + " order by KodSkladn", "KodySkladnikow", ds, Umowa(nrEwid, typUmowy, nrUmowy));
        }

        /// <summary>
        /// Czy wzór umowy ma w dniu data (od daty zmiany, przed końcem ważności) składniki składek emerytalnej
        /// lub rentowej (typ składnika płacy OE, OR).
        /// </summary>
        public static bool CzySaWierszeOEORDlaUmowy(int nrEwid, char typUmowy, string nrUmowy, DateTime data)
        {
            // A row counts when its date of change is on or before the given day and its validity
            // date is either NULL (no end) or not earlier than that day. The join to XSlSkPl
            // leaves out codes missing from that dictionary.
            return baza.PolDajInt("select count(*) from KPUCPlaceWzor w join XSlSkPl s on s.KodSkl=w.KodSkladn where w.NrEwid=@0 AND w.TypUmowy=@1 AND w.NrUmowy=@2"
                + " AND w.DataZmiany<=@3 AND (w.DataWazn is null OR w.DataWazn>=@3) AND s.TypSkPl in ('OE', 'OR')",
                Razem(Umowa(nrEwid, typUmowy, nrUmowy), P(data, DbType.DateTime))) > 0;
        }

        /// <summary>Usuwa ze wzoru umowy składniki rodzaju przychodu: procent kosztów, procent podatku, koszty i pakiet składników przychodu.</summary>
        public static void UsunSkladnikiRodzPrzy(int nrEwid, char typUmowy, string nrUmowy, Infra.KP.Slowniki.KPSlRodzPrzy rodzPrzy)
        {
            // With no income kind there is nothing to match, so nothing is deleted.
            if (rodzPrzy == null) return;
            // Removes rows whose code is one of the three codes of the income kind, or any code
            // that XSlSkPl ties to its income code. A null code is sent as "", so it matches only
            // rows with an empty code.
            baza.PolBezW("delete from KPUCPlaceWzor where " + WarunekUmowy + " AND (KodSkladn in (@3, @4, @5) OR KodSkladn in (select KodSkl from XSlSkPl where KodPrzych=@6))",
                Razem(Umowa(nrEwid, typUmowy, nrUmowy), P(rodzPrzy.sklProcKUP ?? "", DbType.AnsiString), P(rodzPrzy.sklProcPodatku ?? "", DbType.AnsiString),
                    P(rodzPrzy.kodSklKUP ?? "", DbType.AnsiString), P(rodzPrzy.kodPrzych ?? "", DbType.AnsiString)));
        }

        /// <summary>Najpóźniejsza data zmiany wzoru umowy (od niej obowiązuje bieżąca rata); brak wzoru - DateTime.MinValue.</summary>
        public static DateTime DajMaxDataRaty(int nrEwid, char typUmowy, string nrUmowy)
        {
            // max over no rows still gives one row holding NULL, which is why the next line tests
            // IsNull as well as the row count.
            DataTable tab = baza.PolDajDT_DA("select max(DataZmiany) from KPUCPlaceWzor where " + WarunekUmowy, Umowa(nrEwid, typUmowy, nrUmowy));
            // Returns DateTime.MinValue when the contract has no pattern rows.
            return tab.Rows.Count > 0 && !tab.Rows[0].IsNull(0) ? Convert.ToDateTime(tab.Rows[0][0]) : DateTime.MinValue;
        }

        /// <summary>Rata umowy od daty zmiany: suma wartości składników wypłaty (typ W) wzoru z tej daty.</summary>
        public static decimal DajWartoscRaty(int nrEwid, char typUmowy, string nrUmowy, DateTime dataZmiany)
        {
            // Only rows from exactly this date of change, and only components of type W, are
            // summed; NULL values are skipped by sum. Example: W rows of 1000 and 200 plus an OE
            // row give 1200.
            DataTable tab = baza.PolDajDT_DA("select sum(w.Wartosc) from KPUCPlaceWzor w join XSlSkPl s on s.KodSkl=w.KodSkladn where w.NrEwid=@0 AND w.TypUmowy=@1 AND w.NrUmowy=@2"
                + " AND w.DataZmiany=@3 AND s.TypSkPl='W'", Razem(Umowa(nrEwid, typUmowy, nrUmowy), P(dataZmiany, DbType.DateTime)));
            // sum over no matching rows gives NULL, which becomes 0 here.
            return tab.Rows.Count > 0 && !tab.Rows[0].IsNull(0) ? Convert.ToDecimal(tab.Rows[0][0]) : 0m;
        }

        /// <summary>Symbol waluty wzoru umowy (pierwszy niepusty wg kodów składników); pusty, gdy wzór go nie ma.</summary>
        public static string DajSymbolWalutyRachunku(int nrEwid, char typUmowy, string nrUmowy)
        {
            // Rows with a NULL or empty currency are filtered out. After sorting by code and then
            // by newest date first, the first row gives the currency of the lowest code in its
            // latest version.
            DataTable tab = baza.PolDajDT_DA("select Waluta from KPUCPlaceWzor where " + WarunekUmowy + " AND coalesce(Waluta, '')<>'' order by KodSkladn, DataZmiany desc",
                Umowa(nrEwid, typUmowy, nrUmowy));
            // The symbol is trimmed; "" means no row carried a currency.
            return tab.Rows.Count > 0 ? Convert.ToString(tab.Rows[0][0]).Trim() : "";
        }

        public bool Dopisz()
        {
            // The 20 placeholders follow the Kolumny order and are bound by Wartosci. The method
            // returns true whenever PolBezW returns, since nothing here checks the result.
            baza.PolBezW("insert into KPUCPlaceWzor (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19)", Wartosci());
            return true;
        }

        public bool Modyfikuj()
        {
            // Only @5 to @19 are set, and the row is found by Klucz (@0 to @4). So the key fields,
            // including the date of change and the code, cannot be changed here; a different key
            // needs a new row through Dopisz.
            baza.PolBezW("update KPUCPlaceWzor set KodKluczaWzor=@5, KodSklPodstawy=@6, KwotaBazowa=@7, ProcPodstawy=@8, Ilosc=@9, Wartosc=@10, NrTabeliProc=@11, Metoda=@12,"
                + " KodSklProgIlosc=@13, DataWazn=@14, Kateg=@15, Waluta=@16, JMiary=@17, Oper=@18, DataCzas=@19 where " + Klucz, Wartosci());
            return true;
        }
    }
}
