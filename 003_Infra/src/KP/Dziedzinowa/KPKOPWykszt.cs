// Klasa dziedzinowa tabeli KPKOPWykszt (wykształcenie pracownika (szkoła główna G albo równoległa R)). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL ImportMagic), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Wykształcenie pracownika (szkoła główna G albo równoległa R) (tabela KPKOPWykszt); klucz: NrEwid, GlowneRownol, DataUkonczenia.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPKOPWykszt
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        /// <summary>
        /// Must run before any query in this class, including those in the other parts, since baza
        /// stays null until then.
        /// </summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKOPWykszt w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, GlowneRownol, DataUkonczenia, DataRozpoczecia, NazwaSzkoly, TytulNaukowy, NtSwiadectwa, KodWykszt, UkonczoneWTerminie, TrybNauki, TypSzkoly, LataStazUrlop, KodZawoduWyucz, KodSpecjalizacji, CzyZawodWykonywany, Oper, DataCzas";

        public int nrEwid = 0;
        /// <summary>
        /// Part of the key together with nrEwid and dataUkonczenia; DajDaneWyksztalcenia prefers
        /// rows holding 'G'.
        /// </summary>
        public char? glowneRownol = ' ';
        /// <summary>
        /// Nullable because DataRow2KPKOPWykszt maps a null DataUkonczenia to null, while
        /// dataRozpoczecia falls back to 1900-01-01 instead.
        /// </summary>
        public DateTime? dataUkonczenia = new DateTime(1900, 1, 1);
        public DateTime dataRozpoczecia = new DateTime(1900, 1, 1);
        public string nazwaSzkoly = "";
        public string tytulNaukowy = "";
        public string ntSwiadectwa = "";
        public string kodWykszt = "";
        public bool ukonczoneWTerminie = false;
        public char trybNauki = ' ';
        public string typSzkoly = "";
        /// <summary>
        /// DajObiektPrzedDataMaxLataDoUrlopu sorts by this value descending to pick the entry with
        /// the most years; DataRow2KPKOPWykszt turns a null into 0.
        /// </summary>
        public int? lataStazUrlop = 0;
        public string kodZawoduWyucz = "";
        public string kodSpecjalizacji = "";
        public bool czyZawodWykonywany = false;
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public KPKOPWykszt() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        /// <summary>
        /// Reverses the char handling of P: returns the first character of the value's text, or a
        /// space when the text is empty.
        /// </summary>
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int nrEwid, char? glowneRownol, DateTime? dataUkonczenia)
        {
            // Counts rows matching the three key columns; a char? 'G' is sent as the one-letter
            // string "G", so the match is on text. One or more rows give true.
            return baza.PolDajInt("select count(*) from KPKOPWykszt where NrEwid=@0 AND GlowneRownol=@1 AND DataUkonczenia=@2", Razem(P(nrEwid, DbType.Int32), P(glowneRownol, DbType.AnsiStringFixedLength), P(dataUkonczenia, DbType.DateTime))) > 0;
        }

        /// <summary>Czy kod słownika różnych (KPSlRozne) jest użyty w tabeli KPKOPWykszt.</summary>
        public static bool CzyIstniejeKodZawodu(string kod)
        {
            // Counts rows of every person, so a KodZawoduWyucz value referenced by anyone makes
            // this true, and zero rows give false.
            return baza.PolDajInt("select count(*) from KPKOPWykszt where KodZawoduWyucz=@0", P(kod, DbType.AnsiString)) > 0;
        }

        /// <summary>Czy kod słownika różnych (KPSlRozne) jest użyty w tabeli KPKOPWykszt.</summary>
        public static bool CzyIstniejeKodWykszt(string kod)
        {
            // Works the same way as CzyIstniejeKodZawodu but checks KodWykszt.
            return baza.PolDajInt("select count(*) from KPKOPWykszt where KodWykszt=@0", P(kod, DbType.AnsiString)) > 0;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            // Seventeen parameters are bound to @0..@16 in Kolumny order. Booleans go as
            // DbType.Boolean with size 8 and chars as one-letter strings. The result is always
            // true, because no row count is read.
            baza.PolBezW("insert into KPKOPWykszt (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16)",
                Razem(P(nrEwid, DbType.Int32), P(glowneRownol, DbType.AnsiStringFixedLength), P(dataUkonczenia, DbType.DateTime), P(dataRozpoczecia, DbType.DateTime), P(nazwaSzkoly, DbType.AnsiString), P(tytulNaukowy, DbType.AnsiString), P(ntSwiadectwa, DbType.AnsiString), P(kodWykszt, DbType.AnsiString), P(ukonczoneWTerminie, DbType.Boolean), P(trybNauki, DbType.AnsiStringFixedLength), P(typSzkoly, DbType.AnsiString), P(lataStazUrlop, DbType.Int32), P(kodZawoduWyucz, DbType.AnsiString), P(kodSpecjalizacji, DbType.AnsiString), P(czyZawodWykonywany, DbType.Boolean), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }

        #region Kartoteka osobowa (XKOPEWOS)

        /// <summary>Wiersze osoby do tabeli KPKOPWykszt zbioru kartoteki osobowej.</summary>
        public static Infra.XInfra.XKP.XKOPEWOS.XKOPEWOSDataSet DajWszystkoXKOPEWOSDataSet(Infra.XInfra.XKP.XKOPEWOS.XKOPEWOSDataSet ds, int nrEwid)
        {
            // Fills the data set table named after ds.KPKOPWykszt with one person's rows, using
            // the columns in Kolumny, and returns the same data set it was given.
            baza.PolDajDS_DA("select " + Kolumny + " from KPKOPWykszt where NrEwid=@0", ds.KPKOPWykszt.TableName, ds, P(nrEwid, DbType.Int32));
            return ds;
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli KPKOPWykszt).</summary>
        public static KPKOPWykszt DataRow2KPKOPWykszt(DataRow dr)
        {
            // A null row yields a null object. Each column below is checked for DBNull and
            // replaced by the field's default or by null.
            if (dr == null) return null;
            KPKOPWykszt o = new KPKOPWykszt();
            o.nrEwid = dr.IsNull("NrEwid") ? 0 : Convert.ToInt32(dr["NrEwid"]);
            // Appending a space keeps the indexing safe: "" becomes " " and yields ' ', while "G"
            // yields 'G'. Only a database null gives a null char?.
            o.glowneRownol = dr.IsNull("GlowneRownol") ? (char?)null : (dr["GlowneRownol"].ToString() + " ")[0];
            o.dataUkonczenia = dr.IsNull("DataUkonczenia") ? (DateTime?)null : Convert.ToDateTime(dr["DataUkonczenia"]);
            // Unlike dataUkonczenia, a null start date becomes 1900-01-01, the same value as the
            // field default.
            o.dataRozpoczecia = dr.IsNull("DataRozpoczecia") ? new DateTime(1900, 1, 1) : Convert.ToDateTime(dr["DataRozpoczecia"]);
            o.nazwaSzkoly = dr.IsNull("NazwaSzkoly") ? "" : dr["NazwaSzkoly"].ToString();
            o.tytulNaukowy = dr.IsNull("TytulNaukowy") ? "" : dr["TytulNaukowy"].ToString();
            o.ntSwiadectwa = dr.IsNull("NtSwiadectwa") ? "" : dr["NtSwiadectwa"].ToString();
            o.kodWykszt = dr.IsNull("KodWykszt") ? "" : dr["KodWykszt"].ToString();
            o.ukonczoneWTerminie = dr.IsNull("UkonczoneWTerminie") ? false : Convert.ToBoolean(dr["UkonczoneWTerminie"]);
            // Uses the same space padding as GlowneRownol, but a null column gives ' ' because
            // trybNauki is not nullable.
            o.trybNauki = dr.IsNull("TrybNauki") ? ' ' : (dr["TrybNauki"].ToString() + " ")[0];
            o.typSzkoly = dr.IsNull("TypSzkoly") ? "" : dr["TypSzkoly"].ToString();
            o.lataStazUrlop = dr.IsNull("LataStazUrlop") ? 0 : Convert.ToInt32(dr["LataStazUrlop"]);
            o.kodZawoduWyucz = dr.IsNull("KodZawoduWyucz") ? "" : dr["KodZawoduWyucz"].ToString();
            o.kodSpecjalizacji = dr.IsNull("KodSpecjalizacji") ? "" : dr["KodSpecjalizacji"].ToString();
            o.czyZawodWykonywany = dr.IsNull("CzyZawodWykonywany") ? false : Convert.ToBoolean(dr["CzyZawodWykonywany"]);
            o.oper = dr.IsNull("Oper") ? "" : dr["Oper"].ToString();
            o.dataCzas = dr.IsNull("DataCzas") ? new DateTime(1900, 1, 1) : Convert.ToDateTime(dr["DataCzas"]);
            return o;
        }

        /// <summary>Zapisuje zmiany wiersza o wartościach klucza sprzed zmiany (klucz też może się zmienić).</summary>
        public bool Modyfikuj(char glowneRownolPocz, DateTime dataUkonczeniaPocz)
        {
            // The WHERE clause uses the current nrEwid with the old GlowneRownol and
            // DataUkonczenia. SET and WHERE get the same nrEwid, so NrEwid never changes, while
            // the other two key columns can. For example, a row (5, 'G', 2010-06-30) corrected to
            // (5, 'R', 2011-06-30) is found through glowneRownolPocz 'G' and dataUkonczeniaPocz
            // 2010-06-30. Parameters @17..@19 follow the 17 SET values.
            baza.PolBezW("update KPKOPWykszt set NrEwid=@0, GlowneRownol=@1, DataUkonczenia=@2, DataRozpoczecia=@3, NazwaSzkoly=@4, TytulNaukowy=@5, NtSwiadectwa=@6, KodWykszt=@7, UkonczoneWTerminie=@8, TrybNauki=@9, TypSzkoly=@10, LataStazUrlop=@11, KodZawoduWyucz=@12, KodSpecjalizacji=@13, CzyZawodWykonywany=@14, Oper=@15, DataCzas=@16 where NrEwid=@17 AND GlowneRownol=@18 AND DataUkonczenia=@19",
                Razem(P(nrEwid, DbType.Int32), P(glowneRownol, DbType.AnsiStringFixedLength), P(dataUkonczenia, DbType.DateTime), P(dataRozpoczecia, DbType.DateTime), P(nazwaSzkoly, DbType.AnsiString), P(tytulNaukowy, DbType.AnsiString), P(ntSwiadectwa, DbType.AnsiString), P(kodWykszt, DbType.AnsiString), P(ukonczoneWTerminie, DbType.Boolean), P(trybNauki, DbType.AnsiStringFixedLength), P(typSzkoly, DbType.AnsiString), P(lataStazUrlop, DbType.Int32), P(kodZawoduWyucz, DbType.AnsiString), P(kodSpecjalizacji, DbType.AnsiString), P(czyZawodWykonywany, DbType.Boolean), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime), P(nrEwid, DbType.Int32), P(glowneRownolPocz, DbType.AnsiStringFixedLength), P(dataUkonczeniaPocz, DbType.DateTime)));
            return true;
        }

        /// <summary>Usuwa wiersz o kluczu obiektu.</summary>
        public bool Usun()
        {
            // Deletes by the object's current key fields, so they must still hold the stored
            // values; if they were edited without Modyfikuj, the delete targets the new key.
            baza.PolBezW("delete from KPKOPWykszt where NrEwid=@0 AND GlowneRownol=@1 AND DataUkonczenia=@2", Razem(P(nrEwid, DbType.Int32), P(glowneRownol, DbType.AnsiStringFixedLength), P(dataUkonczenia, DbType.DateTime)));
            return true;
        }

        #endregion

        /// <summary>
        /// Dane wykształcenia osoby do jej danych kadrowych: kod wykształcenia, tytuł naukowy i zawód wyuczony ze
        /// szkoły głównej ('G') ukończonej najpóźniej, a bez niej - z ostatniej ukończonej; bez wykształcenia - puste.
        /// </summary>
        public static void DajDaneWyksztalcenia(int nrEwid, out string kodWykszt, out string tytulNaukowy, out string kodZawoduWyucz)
        {
            // The case expression sorts 'G' rows before all others, and within each group the
            // latest DataUkonczenia comes first; only the first row is used. For example, G
            // finished 2010 and R finished 2015 give the 2010 G row, while R rows alone from 2012
            // and 2015 give the 2015 row.
            DataTable dt = baza.PolDajDT_DA("select KodWykszt, TytulNaukowy, KodZawoduWyucz from KPKOPWykszt where NrEwid=@0 order by case when GlowneRownol='G' then 0 else 1 end, DataUkonczenia desc",
                P(nrEwid, DbType.Int32));
            // The out parameters are cleared first, so an empty result still returns three empty
            // strings.
            kodWykszt = tytulNaukowy = kodZawoduWyucz = "";
            if (dt.Rows.Count == 0) return;
            DataRow r = dt.Rows[0];
            // Convert.ToString turns a database null into "", and Trim removes surrounding spaces,
            // so no output is ever null.
            kodWykszt = Convert.ToString(r["KodWykszt"]).Trim();
            tytulNaukowy = Convert.ToString(r["TytulNaukowy"]).Trim();
            kodZawoduWyucz = Convert.ToString(r["KodZawoduWyucz"]).Trim();
        }
    }
}
