// Klasa dziedzinowa tabeli KPWyplatyPrzelewy (przelewy wypłat osób z list płac, z dopuszczeniem i przekazaniem
// do home bankingu). Brakowała w częściach; pola z konstruktora wołanego z 24 wartościami (CntrlListaPlac.PrzelewyWyliczenieIEksport.cs)
// i odczytów (bank, klasyfBudzet), metody z wywołań list płac.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Typy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Przelew wypłaty osoby z listy płac (tabela KPWyplatyPrzelewy); klucz: OkresO, RejestrLP, RokObrach,
    /// McObrach, NrListy, NrEwid, Rachunek, NrUmowyWyplaty.</summary>
    [InitDb]
    [InitUpr]
    public class KPWyplatyPrzelewy
    {
        /// <summary>
        /// Shared connection used by every query and write here; it is null until SetBaza is
        /// called, so SetBaza must run before any other static or instance database method.
        /// </summary>
        private static DostepBd baza = null;
        /// <summary>
        /// Read only in Wartosci: when set, its Login replaces the object's oper on every insert or
        /// update.
        /// </summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        internal const string Kolumny = "OkresO, RejestrLP, RokObrach, McObrach, NrListy, NrEwid, Rachunek, NrUmowyWyplaty, NrBanku, SyWaluty, Kwota, NazwaRachunku, TytulPrzelewu, DataPrzelewu, KodSkladnika, KodKB, TypUmowy, BankPlatnika, RachunekPlatnika, PrzekazanyDoHB, DostepnyDlaHB, NrWysylki, Oper, DataCzas";

        public int? okresO = null;
        public char? rejestrLP = null;
        public int? rokObrach = null;
        public int? mcObrach = null;
        public int? nrListy = null;
        public int? nrEwid = null;
        /// <summary>
        /// Key column together with nrEwid and nrUmowyWyplaty; the empty-string default is sent as
        /// an empty value, not as NULL.
        /// </summary>
        public string rachunek = "";
        /// <summary>Numer banku odbiorcy (NrBanku).</summary>
        public string bank = "";
        public string syWaluty = "";
        public decimal? kwota = null;
        public string nazwaRachunku = "";
        public string tytulPrzelewu = "";
        public DateTime? dataPrzelewu = null;
        public string kodSkladnika = "";
        /// <summary>Klasyfikacja budżetowa (KodKB).</summary>
        public string klasyfBudzet = "";
        public string nrUmowyWyplaty = "";
        public char? typUmowy = null;
        public string bankPlatnika = "";
        public string rachunekPlatnika = "";
        /// <summary>
        /// Null, false and true are distinct here, but the delete queries treat null the same as
        /// false through coalesce(PrzekazanyDoHB, 0).
        /// </summary>
        public bool? przekazanyDoHB = null;
        public bool? dostepnyDlaHB = null;
        /// <summary>
        /// Groups transfers into one send batch; UstawDopuszczonyIPrzekazyDoHB selects rows by this
        /// number within okresO.
        /// </summary>
        public int? nrWysylki = null;
        /// <summary>
        /// Ignored on write whenever upr is set, because Wartosci sends upr.Login instead.
        /// </summary>
        public string oper = "";
        /// <summary>
        /// Never sent by Dopisz or Modyfikuj; the server sets DataCzas with GetDate(), so this
        /// value comes only from DataRow2KPWyplatyPrzelewy.
        /// </summary>
        public DateTime? dataCzas = null;

        public KPWyplatyPrzelewy() { }

        /// <summary>
        /// Stores all 24 values in column order without checks; oper and dataCzas set here are not
        /// what gets written (see Wartosci and Dopisz).
        /// </summary>
        public KPWyplatyPrzelewy(int? okresO, char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy, int? nrEwid, string rachunek, string bank, string syWaluty, decimal? kwota, string nazwaRachunku, string tytulPrzelewu, DateTime? dataPrzelewu, string kodSkladnika, string klasyfBudzet, string nrUmowyWyplaty, char? typUmowy, string bankPlatnika, string rachunekPlatnika, bool? przekazanyDoHB, bool? dostepnyDlaHB, int? nrWysylki, string oper, DateTime? dataCzas)
        {
            this.okresO = okresO; this.rejestrLP = rejestrLP; this.rokObrach = rokObrach; this.mcObrach = mcObrach; this.nrListy = nrListy; this.nrEwid = nrEwid;
            this.rachunek = rachunek; this.bank = bank; this.syWaluty = syWaluty; this.kwota = kwota; this.nazwaRachunku = nazwaRachunku; this.tytulPrzelewu = tytulPrzelewu;
            this.dataPrzelewu = dataPrzelewu; this.kodSkladnika = kodSkladnika; this.klasyfBudzet = klasyfBudzet; this.nrUmowyWyplaty = nrUmowyWyplaty; this.typUmowy = typUmowy;
            this.bankPlatnika = bankPlatnika; this.rachunekPlatnika = rachunekPlatnika; this.przekazanyDoHB = przekazanyDoHB; this.dostepnyDlaHB = dostepnyDlaHB;
            this.nrWysylki = nrWysylki; this.oper = oper; this.dataCzas = dataCzas;
        }

        /// <summary>
        /// Builds one parameter triple of value, DbType and size. A char becomes a one-letter
        /// string, null becomes DBNull with size 1, and a string gets its length but at least 1, so
        /// "ABC" gives 3 and "" gives 1. Every other type gets size 8.
        /// </summary>
        private static object[] P(object w, DbType t)
        {
            if (w is char) w = w.ToString();
            if (w == null) return new object[] { DBNull.Value, t, 1 };
            return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 };
        }


        private const string WarunekListy = "OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy=@4";
        private const string WarunekKlucza = WarunekListy + " AND NrEwid=@5 AND Rachunek=@6 AND NrUmowyWyplaty=@7";

        private static object[] Lista(int? okresO, char? rejestrLP, int? rok, int? mc, int? nrListy)
        {
            // The order of the triples must match the @0..@4 placeholders in WarunekListy.
            return Razem(P(okresO, DbType.Int32), P(rejestrLP, DbType.AnsiStringFixedLength), P(rok, DbType.Int32), P(mc, DbType.Int32), P(nrListy, DbType.Int32));
        }

        private static object[] Klucz(int? okresO, char? rejestrLP, int? rok, int? mc, int? nrListy, int? nrEwid, string rachunek, string nrUmowyWyplaty)
        {
            // Extends the list triples with the three remaining key triples, so the result lines
            // up with @0..@7 of WarunekKlucza.
            return Razem(Lista(okresO, rejestrLP, rok, mc, nrListy), P(nrEwid, DbType.Int32), P(rachunek, DbType.AnsiString), P(nrUmowyWyplaty, DbType.AnsiString));
        }

        private object[] Wartosci()
        {
            // Key triples take @0..@7, NrBanku is @8 and so on up to Oper at @22, matching both
            // the Kolumny order and the numbers used in Modyfikuj.
            return Razem(Klucz(okresO, rejestrLP, rokObrach, mcObrach, nrListy, nrEwid, rachunek, nrUmowyWyplaty),
                P(bank, DbType.AnsiString), P(syWaluty, DbType.AnsiString), P(kwota, DbType.Decimal), P(nazwaRachunku, DbType.AnsiString), P(tytulPrzelewu, DbType.AnsiString),
                P(dataPrzelewu, DbType.DateTime), P(kodSkladnika, DbType.AnsiString), P(klasyfBudzet, DbType.AnsiString), P(typUmowy, DbType.AnsiStringFixedLength),
                P(bankPlatnika, DbType.AnsiString), P(rachunekPlatnika, DbType.AnsiString), P(przekazanyDoHB, DbType.Boolean), P(dostepnyDlaHB, DbType.Boolean),
                P(nrWysylki, DbType.Int32), P(upr != null ? upr.Login : oper, DbType.AnsiString));
        }

        public static bool CzyIstnieje(int? okresO, char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy, int? nrEwid, string rachunek, string nrUmowyWyplaty)
        {
            // True when at least one row has the eight key values; all eight are bound, so a null
            // key part becomes DBNull and the equality never matches.
            return baza.PolDajInt("select count(*) from KPWyplatyPrzelewy where " + WarunekKlucza, Klucz(okresO, rejestrLP, rokObrach, mcObrach, nrListy, nrEwid, rachunek, nrUmowyWyplaty)) > 0;
        }

        /// <summary>Przelew o kluczu; brak - null.</summary>
        public static KPWyplatyPrzelewy DajObiekt(int? okresO, char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy, int? nrEwid, string rachunek, string nrUmowyWyplaty)
        {
            // Reads all columns by the full key and converts only the first row.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPWyplatyPrzelewy where " + WarunekKlucza, Klucz(okresO, rejestrLP, rokObrach, mcObrach, nrListy, nrEwid, rachunek, nrUmowyWyplaty));
            return dt.Rows.Count == 0 ? null : DataRow2KPWyplatyPrzelewy(dt.Rows[0]);
        }

        /// <summary>
        /// Inserts the current field values as a new row; the result is always true and says
        /// nothing about how many rows were affected.
        /// </summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPWyplatyPrzelewy (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, GetDate())", Wartosci());
            return true;
        }

        public bool Modyfikuj()
        {
            // Key columns appear only in the where clause, so this rewrites the row matching the
            // object's current key. To change a key part, use Usun with the old key and then
            // Dopisz.
            baza.PolBezW("update KPWyplatyPrzelewy set NrBanku=@8, SyWaluty=@9, Kwota=@10, NazwaRachunku=@11, TytulPrzelewu=@12, DataPrzelewu=@13, KodSkladnika=@14, KodKB=@15, TypUmowy=@16, BankPlatnika=@17, RachunekPlatnika=@18, PrzekazanyDoHB=@19, DostepnyDlaHB=@20, NrWysylki=@21, Oper=@22, DataCzas=GetDate() where " + WarunekKlucza, Wartosci());
            return true;
        }

        public bool Usun()
        {
            // Deletes by the object's own key fields; the other fields are not used.
            baza.PolBezW("delete from KPWyplatyPrzelewy where " + WarunekKlucza, Klucz(okresO, rejestrLP, rokObrach, mcObrach, nrListy, nrEwid, rachunek, nrUmowyWyplaty));
            return true;
        }

        /// <summary>
        /// Works with partial selects: a column that is absent or NULL leaves the field at its
        /// default, and text is trimmed, so "  12 " becomes "12".
        /// </summary>
        public static KPWyplatyPrzelewy DataRow2KPWyplatyPrzelewy(DataRow dr)
        {
            KPWyplatyPrzelewy o = new KPWyplatyPrzelewy();
            DataColumnCollection c = dr.Table.Columns;
            // Tests that the column exists before testing it for NULL, so a column missing from
            // the select is skipped and never indexed.
            Func<string, bool> jest = k => c.Contains(k) && !dr.IsNull(k);
            Func<string, string> tekst = k => jest(k) ? Convert.ToString(dr[k]).Trim() : "";
            if (jest("OkresO")) o.okresO = Convert.ToInt32(dr["OkresO"]);
            // Keeps only the first character of the trimmed text; blank text leaves rejestrLP
            // null.
            if (jest("RejestrLP") && tekst("RejestrLP").Length > 0) o.rejestrLP = tekst("RejestrLP")[0];
            if (jest("RokObrach")) o.rokObrach = Convert.ToInt32(dr["RokObrach"]);
            if (jest("McObrach")) o.mcObrach = Convert.ToInt32(dr["McObrach"]);
            if (jest("NrListy")) o.nrListy = Convert.ToInt32(dr["NrListy"]);
            if (jest("NrEwid")) o.nrEwid = Convert.ToInt32(dr["NrEwid"]);
            o.rachunek = tekst("Rachunek");
            o.nrUmowyWyplaty = tekst("NrUmowyWyplaty");
            o.bank = tekst("NrBanku");
            o.syWaluty = tekst("SyWaluty");
            if (jest("Kwota")) o.kwota = Convert.ToDecimal(dr["Kwota"]);
            o.nazwaRachunku = tekst("NazwaRachunku");
            o.tytulPrzelewu = tekst("TytulPrzelewu");
            if (jest("DataPrzelewu")) o.dataPrzelewu = Convert.ToDateTime(dr["DataPrzelewu"]);
            o.kodSkladnika = tekst("KodSkladnika");
            o.klasyfBudzet = tekst("KodKB");
            // Does not need jest, because tekst already returns "" for an absent or NULL column,
            // which leaves typUmowy null.
            if (tekst("TypUmowy").Length > 0) o.typUmowy = tekst("TypUmowy")[0];
            o.bankPlatnika = tekst("BankPlatnika");
            o.rachunekPlatnika = tekst("RachunekPlatnika");
            if (jest("PrzekazanyDoHB")) o.przekazanyDoHB = Convert.ToBoolean(dr["PrzekazanyDoHB"]);
            if (jest("DostepnyDlaHB")) o.dostepnyDlaHB = Convert.ToBoolean(dr["DostepnyDlaHB"]);
            if (jest("NrWysylki")) o.nrWysylki = Convert.ToInt32(dr["NrWysylki"]);
            o.oper = tekst("Oper");
            if (jest("DataCzas")) o.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return o;
        }

        /// <summary>Liczby przelewów listy: wszystkich, dopuszczonych do HB i już przekazanych do HB (zrealizowanych; wycofanie etapu listy nie jest wtedy możliwe).</summary>
        public static void DajInformacjeOPrzelewachDlaListy(int okresO, char rejestrLP, RokMiesiac rm, int nrListy, out int ilosc, out int iloscDopuszczonychDoHB, out int iloscPrzekazanychDoHB)
        {
            // An aggregate without group by always returns exactly one row, so Rows[0] exists even
            // for an empty list. coalesce gives 0 instead of NULL there, and NULL flags count as
            // 0. Example: three rows with DostepnyDlaHB 1, 1, NULL and PrzekazanyDoHB 1, 0, 0 give
            // 3, 2 and 1.
            DataTable dt = baza.PolDajDT_DA("select count(*), coalesce(sum(case when DostepnyDlaHB=1 then 1 else 0 end), 0), coalesce(sum(case when PrzekazanyDoHB=1 then 1 else 0 end), 0) from KPWyplatyPrzelewy where " + WarunekListy,
                Lista(okresO, rejestrLP, rm.Rok, rm.Miesiac, nrListy));
            ilosc = Convert.ToInt32(dt.Rows[0][0]);
            iloscDopuszczonychDoHB = Convert.ToInt32(dt.Rows[0][1]);
            iloscPrzekazanychDoHB = Convert.ToInt32(dt.Rows[0][2]);
        }

        /// <summary>Przelewy listy do tabeli KPWyplatyPrzelewy zbioru danych (wg osoby).</summary>
        public static void DajPrzelewyDlaListyPlac(int okresO, char rejestrLP, RokMiesiac rm, int nrListy, DataSet ds)
        {
            // Clears the earlier contents first, so rows of a previously loaded list do not stay
            // beside the new ones.
            if (ds.Tables.Contains("KPWyplatyPrzelewy")) ds.Tables["KPWyplatyPrzelewy"].Clear();
            baza.PolDajDS_DA("select " + Kolumny + " from KPWyplatyPrzelewy where " + WarunekListy + " order by NrEwid, NrUmowyWyplaty, Rachunek", "KPWyplatyPrzelewy", ds, Lista(okresO, rejestrLP, rm.Rok, rm.Miesiac, nrListy));
        }

        /// <summary>Sumy kwot przelewów listy wg rachunku płatnika do tabeli SumyPrzelewow zbioru danych.</summary>
        public static void DajSumeKwotPrzelewowDlaListyPlacRachunekPlatnika(int okresO, char rejestrLP, RokMiesiac rm, int nrListy, DataSet ds)
        {
            if (ds.Tables.Contains("SumyPrzelewow")) ds.Tables["SumyPrzelewow"].Clear();
            // One row per payer account; Kwota is the sum over that account, so two transfers of
            // 100 and 50 from one account give a single row with 150.
            baza.PolDajDS_DA("select RachunekPlatnika, sum(Kwota) Kwota from KPWyplatyPrzelewy where " + WarunekListy + " group by RachunekPlatnika", "SumyPrzelewow", ds, Lista(okresO, rejestrLP, rm.Rok, rm.Miesiac, nrListy));
        }

        private const string WarunekOsoby = WarunekListy + " AND NrEwid=@5 AND NrUmowyWyplaty=@6 AND TypUmowy=@7";

        /// <summary>Suma kwot przelewów osoby z umowy wypłaty na liście (kod składnika pusty - wszystkich).</summary>
        public static decimal DajSumeKwotPrzelewowDlaListyPlacOsobySkladnik(int okresO, char rejestrLP, int nrEwid, RokMiesiac rm, int nrListy, string nrUmowyWyplaty, char typUmowy, string kodSkladnika)
        {
            // The component code is always bound as @8, but it is referenced only when it is not
            // empty, so an empty code sums every component. coalesce returns 0 when nothing
            // matches.
            DataTable dt = baza.PolDajDT_DA("select coalesce(sum(Kwota), 0) from KPWyplatyPrzelewy where " + WarunekOsoby + (string.IsNullOrEmpty(kodSkladnika) ? "" : " AND KodSkladnika=@8"),
                Razem(Lista(okresO, rejestrLP, rm.Rok, rm.Miesiac, nrListy), P(nrEwid, DbType.Int32), P(nrUmowyWyplaty, DbType.AnsiString), P(typUmowy, DbType.AnsiStringFixedLength), P(kodSkladnika, DbType.AnsiString)));
            return Convert.ToDecimal(dt.Rows[0][0]);
        }

        /// <summary>Przelewy osoby z umowy wypłaty na liście do tabeli (także typowanej).</summary>
        public static void DajPrzelewyDlaListyPlacOsobySkrot(int okresO, char rejestrLP, int nrEwid, RokMiesiac rm, int nrListy, string nrUmowyWyplaty, char typUmowy, DataTable dt)
        {
            string sql = "select " + Kolumny + " from KPWyplatyPrzelewy where " + WarunekOsoby + " order by Rachunek";
            object[] par = Razem(Lista(okresO, rejestrLP, rm.Rok, rm.Miesiac, nrListy), P(nrEwid, DbType.Int32), P(nrUmowyWyplaty, DbType.AnsiString), P(typUmowy, DbType.AnsiStringFixedLength));
            // A table that belongs to a DataSet is filled through that set by its name, so a typed
            // table receives the rows directly. A free-standing table has a fresh result merged
            // into it instead. In both cases existing rows are not cleared first.
            if (dt.DataSet != null) baza.PolDajDS_DA(sql, dt.TableName, dt.DataSet, par);
            else dt.Merge(baza.PolDajDT_DA(sql, par));
        }

        /// <summary>Przelewy osoby z umowy wypłaty na liście do tabeli KPWyplatyPrzelewy zbioru danych.</summary>
        public static void DajPrzelewyDlaListyPlacOsobyPelna(int okresO, char rejestrLP, int nrEwid, RokMiesiac rm, int nrListy, string nrUmowyWyplaty, char typUmowy, DataSet ds)
        {
            // Unlike DajPrzelewyDlaListyPlac, this does not clear the target table, so calls for
            // several people accumulate their rows in it.
            baza.PolDajDS_DA("select " + Kolumny + " from KPWyplatyPrzelewy where " + WarunekOsoby + " order by Rachunek", "KPWyplatyPrzelewy", ds,
                Razem(Lista(okresO, rejestrLP, rm.Rok, rm.Miesiac, nrListy), P(nrEwid, DbType.Int32), P(nrUmowyWyplaty, DbType.AnsiString), P(typUmowy, DbType.AnsiStringFixedLength)));
        }

        /// <summary>Usuwa przelewy osoby z umowy wypłaty na liście, których nie przekazano do HB.</summary>
        public static void UsunPrzelewyDlaListyOsobyINieHB(int okresO, char rejestrLP, RokMiesiac rm, int nrListy, int nrEwid, string nrUmowyWyplaty)
        {
            // coalesce makes NULL count as not transferred, so only rows with PrzekazanyDoHB=1
            // survive. Contract type is not part of this condition.
            baza.PolBezW("delete from KPWyplatyPrzelewy where " + WarunekListy + " AND NrEwid=@5 AND NrUmowyWyplaty=@6 AND coalesce(PrzekazanyDoHB, 0)=0",
                Razem(Lista(okresO, rejestrLP, rm.Rok, rm.Miesiac, nrListy), P(nrEwid, DbType.Int32), P(nrUmowyWyplaty, DbType.AnsiString)));
        }

        /// <summary>Usuwa przelewy osoby na liście bez kodu składnika, których nie przekazano do HB (umowa null - każda).</summary>
        public static void UsunPrzelewyDlaListyOsobyBezKoduSkladnikaINieHB(int okresO, char rejestrLP, RokMiesiac rm, int nrListy, int nrEwid, string nrUmowyWyplaty)
        {
            // A null contract number binds as DBNull, so @6 IS NULL holds and every contract of
            // the person qualifies. A component code that is NULL or empty counts as no code.
            baza.PolBezW("delete from KPWyplatyPrzelewy where " + WarunekListy + " AND NrEwid=@5 AND (@6 IS NULL OR NrUmowyWyplaty=@6) AND coalesce(KodSkladnika, '')='' AND coalesce(PrzekazanyDoHB, 0)=0",
                Razem(Lista(okresO, rejestrLP, rm.Rok, rm.Miesiac, nrListy), P(nrEwid, DbType.Int32), P(nrUmowyWyplaty, DbType.AnsiString)));
        }

        /// <summary>Ustawia dopuszczenie do HB przelewom osoby z umowy wypłaty na liście.</summary>
        public static void UstawDopuszonyDoHBDlaOsoby(int okresO, char rejestrLP, RokMiesiac rm, int nrListy, int nrEwid, string nrUmowyWyplaty, bool dopuszczony)
        {
            // The flag is bound last as @7 although it comes first in the text. Only DostepnyDlaHB
            // changes, and rows already transferred are updated too.
            baza.PolBezW("update KPWyplatyPrzelewy set DostepnyDlaHB=@7 where " + WarunekListy + " AND NrEwid=@5 AND NrUmowyWyplaty=@6",
                Razem(Lista(okresO, rejestrLP, rm.Rok, rm.Miesiac, nrListy), P(nrEwid, DbType.Int32), P(nrUmowyWyplaty, DbType.AnsiString), P(dopuszczony, DbType.Boolean)));
        }

        /// <summary>Ustawia dopuszczenie i przekazanie do HB przelewom wysyłki o numerze w okresie.</summary>
        public static void UstawDopuszczonyIPrzekazyDoHB(int okresO, int nrWysylki, bool wartosc)
        {
            // Sets both flags to the same value for every row with this batch number in the
            // period, across all lists and people.
            baza.PolBezW("update KPWyplatyPrzelewy set DostepnyDlaHB=@2, PrzekazanyDoHB=@2 where OkresO=@0 AND NrWysylki=@1",
                Razem(P(okresO, DbType.Int32), P(nrWysylki, DbType.Int32), P(wartosc, DbType.Boolean)));
        }
    }
}
