// Klasa dziedzinowa tabeli KPKUPlace (składnik płacy umowy od daty zmiany). Brakowała w częściach; pola z przypisań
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
    /// <summary>Składnik płacy umowy od daty zmiany (tabela KPKUPlace); klucz: NrEwid, TypUmowy, NrUmowy, DataZmiany, KodSkladn.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPKUPlace
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        /// <summary>
        /// Every method here uses the static baza field, which starts as null, so this must be
        /// called before any query or Dopisz.
        /// </summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKUPlace w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, TypUmowy, NrUmowy, DataZmiany, KodSkladn, KodSklPodstawy, KwotaBazowa, ProcPodstawy, DataWazn, Kateg, Waluta, Wartosc, Oper, DataCzas";

        /// <summary>
        /// The fields follow the Kolumny order. Text fields start as empty strings and numbers and
        /// dates as null, and Dopisz writes whatever values they hold at that moment.
        /// </summary>
        public int? nrEwid = null;
        public char? typUmowy = null;
        public string nrUmowy = "";
        public DateTime? dataZmiany = null;
        public string kodSkladn = "";
        public string kodSklPodstawy = "";
        public decimal? kwotaBazowa = null;
        public decimal? procPodstawy = null;
        public DateTime? dataWazn = null;
        public string kateg = "";
        public string waluta = "";
        public decimal? wartosc = null;
        public string oper = "";
        public DateTime? dataCzas = null;

        public KPKUPlace() { }

        /// <summary>
        /// Sets only the five key parts; the other fields keep their defaults until assigned, as
        /// DataRow2KPKUPlace does.
        /// </summary>
        public KPKUPlace(int? nrEwid, char? typUmowy, string nrUmowy, DateTime? dataZmiany, string kodSkladn)
        {
            this.nrEwid = nrEwid; this.typUmowy = typUmowy; this.nrUmowy = nrUmowy; this.dataZmiany = dataZmiany; this.kodSkladn = kodSkladn;
        }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        /// <summary>
        /// Returns the first character of the value's text, or a space when that text is empty; a
        /// DBNull TypUmowy becomes "" through Convert.ToString and therefore gives ' '.
        /// </summary>
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int? nrEwid, char? typUmowy, string nrUmowy, DateTime? dataZmiany, string kodSkladn)
        {
            // P turns a char into a one-character string and sizes text by its length (at least
            // 1), other values by 8. For example, P('X', AnsiStringFixedLength) gives ("X",
            // AnsiStringFixedLength, 1), and P(nrEwid, Int32) gives (nrEwid, Int32, 8). A null
            // string fails the is string check, so it also gets size 8.
            return baza.PolDajInt("select count(*) from KPKUPlace where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataZmiany=@3 AND KodSkladn=@4", Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataZmiany, DbType.DateTime), P(kodSkladn, DbType.AnsiString))) > 0;
        }

        /// <summary>Wiersze składników umowy zmienionych do daty doDaty (włącznie, gdy wlacznie), wg dat zmian i kodów.</summary>
        public static DataTable DajWierszeNrEwidTypUmowyNrUmowyDoDaty(int nrEwid, char typUmowy, string nrUmowy, DateTime doDaty, bool wlacznie)
        {
            // wlacznie chooses <= or <, so with false a change dated exactly doDaty is left out.
            // doDaty is sent with its time part, unlike the .Date values used in the other parts
            // of the class.
            return baza.PolDajDT_DA("select " + Kolumny + " from KPKUPlace where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataZmiany" + (wlacznie ? "<=" : "<") + "@3 order by DataZmiany, KodSkladn",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(doDaty, DbType.DateTime)));
        }

        /// <summary>Czy składnik umowy ma zmianę z datą dataZmiany.</summary>
        public static bool CzyIstniejeDataZmianyDlaSkladnika(int nrEwid, char typUmowy, string nrUmowy, string kodSkladn, DateTime dataZmiany)
        {
            // Runs the same full-key check as CzyIstnieje, with the arguments reordered.
            return CzyIstnieje(nrEwid, typUmowy, nrUmowy, dataZmiany, kodSkladn);
        }

        /// <summary>Składnik umowy w brzmieniu z ostatniej zmiany do daty data (włącznie); null, gdy go nie ma.</summary>
        public static KPKUPlace DajObiektPrzedData(int nrEwid, char typUmowy, string nrUmowy, DateTime data, string kodSkladn)
        {
            // Descending order puts the latest change on or before data first. For example, with
            // changes on days 1 and 20, data on day 15 returns the day 1 row, and a date before
            // every change returns null.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPKUPlace where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataZmiany<=@3 AND KodSkladn=@4 order by DataZmiany desc",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(data, DbType.DateTime), P(kodSkladn, DbType.AnsiString)));
            return dt.Rows.Count > 0 ? DataRow2KPKUPlace(dt.Rows[0]) : null;
        }

        /// <summary>Obiekt z wiersza o kolumnach tabeli KPKUPlace.</summary>
        public static KPKUPlace DataRow2KPKUPlace(DataRow dr)
        {
            // Columns are read directly, so the row must contain every Kolumny column and a
            // non-null NrEwid. KodSkladn is trimmed, so padded codes come back without trailing
            // spaces.
            KPKUPlace k = new KPKUPlace(Convert.ToInt32(dr["NrEwid"]), Znak(dr["TypUmowy"]), Convert.ToString(dr["NrUmowy"]),
                dr.IsNull("DataZmiany") ? (DateTime?)null : Convert.ToDateTime(dr["DataZmiany"]), Convert.ToString(dr["KodSkladn"]).Trim());
            // Null text columns become empty strings, and null numbers or dates stay null,
            // matching the field defaults.
            k.kodSklPodstawy = dr.IsNull("KodSklPodstawy") ? "" : Convert.ToString(dr["KodSklPodstawy"]);
            if (!dr.IsNull("KwotaBazowa")) k.kwotaBazowa = Convert.ToDecimal(dr["KwotaBazowa"]);
            if (!dr.IsNull("ProcPodstawy")) k.procPodstawy = Convert.ToDecimal(dr["ProcPodstawy"]);
            if (!dr.IsNull("DataWazn")) k.dataWazn = Convert.ToDateTime(dr["DataWazn"]);
            k.kateg = dr.IsNull("Kateg") ? "" : Convert.ToString(dr["Kateg"]);
            k.waluta = dr.IsNull("Waluta") ? "" : Convert.ToString(dr["Waluta"]);
            if (!dr.IsNull("Wartosc")) k.wartosc = Convert.ToDecimal(dr["Wartosc"]);
            k.oper = dr.IsNull("Oper") ? "" : Convert.ToString(dr["Oper"]);
            if (!dr.IsNull("DataCzas")) k.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return k;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            // All fourteen columns come from the fields, including oper and dataCzas, which the
            // caller must set. The P triples must follow the Kolumny order so they line up with
            // @0-@13.
            baza.PolBezW("insert into KPKUPlace (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13)",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataZmiany, DbType.DateTime), P(kodSkladn, DbType.AnsiString), P(kodSklPodstawy, DbType.AnsiString), P(kwotaBazowa, DbType.Decimal), P(procPodstawy, DbType.Decimal), P(dataWazn, DbType.DateTime), P(kateg, DbType.AnsiString), P(waluta, DbType.AnsiString), P(wartosc, DbType.Decimal), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            // Returns true whenever the statement returns.
            return true;
        }
    }
}
