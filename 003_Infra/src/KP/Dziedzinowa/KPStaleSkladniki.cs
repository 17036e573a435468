// Klasa dziedzinowa tabeli KPStaleSkladniki (stały składnik płacy umowy). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL ImportMagic), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Stały składnik płacy umowy (tabela KPStaleSkladniki); klucz: NrEwid, TypUmowy, NrUmowy, KodSkladnika, Identyfikator.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPStaleSkladniki
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        /// <summary>
        /// Every static query in the class reads this connection, so it must be set before any of
        /// them is called; otherwise they fail on a null reference.
        /// </summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>
        /// Only Modyfikuj reads upr. It takes the operator login from it, and writes a single space
        /// when no permissions object has been set.
        /// </summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPStaleSkladniki w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, TypUmowy, NrUmowy, KodSkladnika, Identyfikator, OdDnia, DoDnia, Wartosc, SyWaluty, IndeksK, Kategor, CzyWartoscWgTabeli, Oper, DataCzas";

        /// <summary>
        /// The first five fields (nrEwid, typUmowy, nrUmowy, kodSkladnika, identyfikator) form the
        /// WHERE key used by Usun and Modyfikuj, and Modyfikuj never changes them.
        /// </summary>
        public int? nrEwid = null;
        public char? typUmowy = null;
        public string nrUmowy = "";
        public string kodSkladnika = "";
        /// <summary>
        /// Stays null until it is read from a row or set by the constructor, which falls back to
        /// DajNumerKolejny.
        /// </summary>
        public int? identyfikator = null;
        /// <summary>
        /// A null bound is open-ended in the date filters, so null odDnia or doDnia means valid
        /// since always or until always.
        /// </summary>
        public DateTime? odDnia = null;
        public DateTime? doDnia = null;
        public decimal? wartosc = null;
        public string syWaluty = "";
        /// <summary>
        /// In CzyIstniejeSkladnikDlaUmowy a null IndeksK in the table is compared as 0.
        /// </summary>
        public int? indeksK = null;
        public string kategor = "";
        public bool? czyWartoscWgTabeli = null;
        public string oper = "";
        public DateTime? dataCzas = null;

        /// <summary>
        /// Leaves every field at its default; DataRow2KPStaleSkladniki fills the fields in
        /// afterwards.
        /// </summary>
        public KPStaleSkladniki() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        /// <summary>
        /// Takes the first character of the value's text, or a space when the text is empty
        /// (Convert.ToString gives "" for DBNull). For example, "1" gives '1'.
        /// </summary>
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Czy umowa ma składnik o kodzie na indeksie kosztów indeksK.</summary>
        public static bool CzyIstniejeSkladnikDlaUmowy(UmowaIdentyfikator umowa, string kodSkladnika, int indeksK)
        {
            // The coalesce lets indeksK 0 also match rows whose IndeksK is null. Any count above
            // zero means true.
            return baza.PolDajInt("select count(*) from KPStaleSkladniki where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND KodSkladnika=@3 AND coalesce(IndeksK, 0)=@4",
                Razem(P(umowa.NrEwid, DbType.Int32), P(umowa.TypUmowyKod, DbType.AnsiStringFixedLength), P(umowa.NrUmowy, DbType.AnsiString), P(kodSkladnika, DbType.AnsiString), P(indeksK, DbType.Int32))) > 0;
        }

        /// <summary>Następny identyfikator składnika (największy + 1).</summary>
        public int DajNumerKolejny()
        {
            // Takes the maximum over the whole table, not per contract. With a maximum of 41 it
            // returns 42; with an empty table coalesce gives 0, so the result is 1.
            return baza.PolDajInt("select coalesce(max(Identyfikator), 0) + 1 from KPStaleSkladniki");
        }

        /// <summary>Wiersze stałych składników umów osoby o numerze nrUmowy (wszystkich typów), wg kodów i dat.</summary>
        public static DataTable DajWiersze(int nrEwid, string nrUmowy)
        {
            // There is no TypUmowy filter, so contracts of different types that share nrUmowy are
            // mixed. They are sorted by type first.
            return baza.PolDajDT_DA("select " + Kolumny + " from KPStaleSkladniki where NrEwid=@0 AND NrUmowy=@1 order by TypUmowy, KodSkladnika, OdDnia",
                Razem(P(nrEwid, DbType.Int32), P(nrUmowy, DbType.AnsiString)));
        }

        /// <summary>Składnik o kodzie umowy ważny na dzień naDzien (o najpóźniejszej dacie od); null, gdy go nie ma.</summary>
        public static KPStaleSkladniki DajSkladnikDlaNrEwidTypUmowyNrUmowyData(int? nrEwid, char? typUmowy, string nrUmowy, string kodSkladnika, DateTime naDzien)
        {
            // Both bounds are inclusive and a null bound is open. Descending OdDnia puts the
            // latest start first; on SQL Server, NULLs sort last in descending order, so an
            // undated row wins only when no dated row matches.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPStaleSkladniki where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND KodSkladnika=@3 " +
                "AND (OdDnia is null OR OdDnia<=@4) AND (DoDnia is null OR DoDnia>=@4) order by OdDnia desc",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(kodSkladnika, DbType.AnsiString), P(naDzien.Date, DbType.DateTime)));
            // Only the first row is used, and null is returned when no component is valid on that
            // day.
            return dt.Rows.Count > 0 ? DataRow2KPStaleSkladniki(dt.Rows[0]) : null;
        }

        /// <summary>Składnik o kodzie umowy (ostatni wg daty od); null, gdy umowa go nie ma.</summary>
        public static KPStaleSkladniki DajSkladnikDlaNrEwidTypUmowyNrUmowyKodSkladnika(int? nrEwid, char? typUmowy, string nrUmowy, string kodSkladnika)
        {
            // Same as the previous lookup, but without any date filter, so an expired component
            // can also be returned.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPStaleSkladniki where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND KodSkladnika=@3 order by OdDnia desc",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(kodSkladnika, DbType.AnsiString)));
            return dt.Rows.Count > 0 ? DataRow2KPStaleSkladniki(dt.Rows[0]) : null;
        }

        /// <summary>
        /// Składniki o kodzie kodSkladnika (ze słownika składników sySlowSkPl, indeks K indeksK) umów typu
        /// typUmowy i rodzaju podstDodat ważnych na dzień naDzien, same ważne na ten dzień.
        /// </summary>
        public static KPStaleSkladniki[] DajSkladnikiDlaTypuUmowyWaznychUmow(char typUmowy, DateTime naDzien, char sySlowSkPl, int indeksK, string kodSkladnika, char podstDodat)
        {
            // Both the contract (DataUmowyOd to DataZakoncz) and the component (OdDnia to DoDnia)
            // must be valid on naDzien. The exists clause keeps only codes that appear in
            // dictionary sySlowSkPl.
            DataTable dt = baza.PolDajDT_DA("select s.NrEwid, s.TypUmowy, s.NrUmowy, s.KodSkladnika, s.Identyfikator, s.OdDnia, s.DoDnia, s.Wartosc, s.SyWaluty, s.IndeksK, s.Kategor, s.CzyWartoscWgTabeli, s.Oper, s.DataCzas " +
                "from KPStaleSkladniki s join KPKUPiC u on u.TypUmowy=s.TypUmowy AND u.NrEwid=s.NrEwid AND u.NrUmowy=s.NrUmowy " +
                "where s.TypUmowy=@0 AND u.PodstDodat=@1 AND s.KodSkladnika=@2 AND s.IndeksK=@3 " +
                "AND u.DataUmowyOd<=@4 AND (u.DataZakoncz is null OR u.DataZakoncz>=@4) AND (s.OdDnia is null OR s.OdDnia<=@4) AND (s.DoDnia is null OR s.DoDnia>=@4) " +
                "AND exists (select 1 from XSlSkPl k where k.KodSkl=s.KodSkladnika AND k.SySlowSkPl=@5) order by s.NrEwid, s.NrUmowy",
                Razem(P(typUmowy, DbType.AnsiStringFixedLength), P(podstDodat, DbType.AnsiStringFixedLength), P(kodSkladnika, DbType.AnsiString), P(indeksK, DbType.Int32), P(naDzien.Date, DbType.DateTime), P(sySlowSkPl, DbType.AnsiStringFixedLength)));
            // Each joined row has the same columns as Kolumny, so the shared mapper can be used.
            List<KPStaleSkladniki> lista = new List<KPStaleSkladniki>();
            foreach (DataRow dr in dt.Rows) lista.Add(DataRow2KPStaleSkladniki(dr));
            // Returns an empty array, not null, when nothing matches.
            return lista.ToArray();
        }

        /// <summary>Obiekt z wiersza zapytania o kolumnach Kolumny.</summary>
        public static KPStaleSkladniki DataRow2KPStaleSkladniki(DataRow dr)
        {
            KPStaleSkladniki s = new KPStaleSkladniki();
            // NrEwid, TypUmowy, NrUmowy, KodSkladnika and Identyfikator are read without null
            // checks, because they form the key.
            s.nrEwid = Convert.ToInt32(dr["NrEwid"]);
            s.typUmowy = Znak(dr["TypUmowy"]);
            s.nrUmowy = Convert.ToString(dr["NrUmowy"]);
            s.kodSkladnika = Convert.ToString(dr["KodSkladnika"]);
            s.identyfikator = Convert.ToInt32(dr["Identyfikator"]);
            // The nullable fields stay null when their column is null; the text fields below fall
            // back to "" instead.
            if (!dr.IsNull("OdDnia")) s.odDnia = Convert.ToDateTime(dr["OdDnia"]);
            if (!dr.IsNull("DoDnia")) s.doDnia = Convert.ToDateTime(dr["DoDnia"]);
            if (!dr.IsNull("Wartosc")) s.wartosc = Convert.ToDecimal(dr["Wartosc"]);
            s.syWaluty = dr.IsNull("SyWaluty") ? "" : Convert.ToString(dr["SyWaluty"]);
            if (!dr.IsNull("IndeksK")) s.indeksK = Convert.ToInt32(dr["IndeksK"]);
            s.kategor = dr.IsNull("Kategor") ? "" : Convert.ToString(dr["Kategor"]);
            if (!dr.IsNull("CzyWartoscWgTabeli")) s.czyWartoscWgTabeli = Convert.ToBoolean(dr["CzyWartoscWgTabeli"]);
            s.oper = dr.IsNull("Oper") ? "" : Convert.ToString(dr["Oper"]);
            if (!dr.IsNull("DataCzas")) s.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return s;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            // The parameter order @0 to @13 follows the order of Kolumny. Null dataCzas and
            // identyfikator are passed as they are.
            baza.PolBezW("insert into KPStaleSkladniki (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13)",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(kodSkladnika, DbType.AnsiString), P(identyfikator, DbType.Int32), P(odDnia, DbType.DateTime), P(doDnia, DbType.DateTime), P(wartosc, DbType.Decimal), P(syWaluty, DbType.AnsiString), P(indeksK, DbType.Int32), P(kategor, DbType.AnsiString), P(czyWartoscWgTabeli, DbType.Boolean), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            // Returns true without checking the number of affected rows.
            return true;
        }

        /// <summary>Zapisuje wartość, daty, walutę, indeks, kategorię i znacznik tabeli wiersza o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            // DataCzas comes from the server clock through GetDate(), and Oper comes from
            // upr.Login rather than the oper field. The dataCzas field is ignored here.
            baza.PolBezW("update KPStaleSkladniki set OdDnia=@5, DoDnia=@6, Wartosc=@7, SyWaluty=@8, IndeksK=@9, Kategor=@10, CzyWartoscWgTabeli=@11, Oper=@12, DataCzas=GetDate() " +
                "where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND KodSkladnika=@3 AND Identyfikator=@4",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(kodSkladnika, DbType.AnsiString), P(identyfikator, DbType.Int32), P(odDnia, DbType.DateTime), P(doDnia, DbType.DateTime), P(wartosc, DbType.Decimal), P(syWaluty, DbType.AnsiString), P(indeksK, DbType.Int32), P(kategor, DbType.AnsiString), P(czyWartoscWgTabeli, DbType.Boolean), P(upr == null ? " " : upr.Login, DbType.AnsiString)));
            // Returns true even when no row matched the key.
            return true;
        }
    }
}
