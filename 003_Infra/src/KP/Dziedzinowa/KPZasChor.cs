// Klasa dziedzinowa tabeli KPZasChor (zasiłek chorobowy (zasiłek z ubezpieczenia chorobowego) pracownika za okres absencji). Brakowała w częściach; pola z przypisań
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
    /// <summary>Zasiłek chorobowy (zasiłek z ubezpieczenia chorobowego) pracownika za okres absencji (tabela KPZasChor); klucz: TypUmowy, NrEwid, NrZasilku.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPZasChor
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        /// <summary>
        /// Static and shared by all instances. Every query dereferences it, so it must be set
        /// before the first call.
        /// </summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPZasChor w kolejności zapytań.</summary>
        internal const string Kolumny = "TypUmowy, NrEwid, NrZasilku, NrUmowy, PodstDodat, OkrZasOd, OkrZasDo, NrAbsencji, KodZasilku, DniKalend, CzyKorekta, DniKorekty, PodstawaNetto, LMcyDoPodstawy, LMcyZaliczonych, RokMc1Podstawy, ProcZasilku, WyrownanieDoMin, StawkaDz, WskWaloryzacji, StawkaDzZwalor, KwotaZasilku, InneWyplatyNetto, RokMcLPAbs, NrListyAbs, RokMcLPZas, NrListyZas, NrZasilkuMagic, Oper, DataCzas";

        /// <summary>
        /// Value fields are nullable so that DataRow2KPZasChor can leave them null when a column is
        /// null or absent. Text fields start as empty strings for the same reason.
        /// </summary>
        public char? typUmowy = null;
        public int? nrEwid = null;
        /// <summary>
        /// Together with typUmowy and nrEwid, forms the key used by DajObiekt, Usun and Modyfikuj.
        /// </summary>
        public int? nrZasilku = null;
        public string nrUmowy = "";
        public char? podstDodat = null;
        /// <summary>
        /// OkrZasOd and OkrZasDo bound the benefit period. The overlap queries here treat both ends
        /// as inclusive.
        /// </summary>
        public DateTime? okrZasOd = null;
        public DateTime? okrZasDo = null;
        public int? nrAbsencji = null;
        public string kodZasilku = "";
        public int? dniKalend = null;
        public bool? czyKorekta = null;
        public int? dniKorekty = null;
        public decimal? podstawaNetto = null;
        public int? lMcyDoPodstawy = null;
        public int? lMcyZaliczonych = null;
        public string rokMc1Podstawy = "";
        public int? procZasilku = null;
        public decimal? wyrownanieDoMin = null;
        public decimal? stawkaDz = null;
        public decimal? wskWaloryzacji = null;
        public decimal? stawkaDzZwalor = null;
        public decimal? kwotaZasilku = null;
        public decimal? inneWyplatyNetto = null;
        public string rokMcLPAbs = "";
        public int? nrListyAbs = null;
        public string rokMcLPZas = "";
        public int? nrListyZas = null;
        /// <summary>
        /// Matched together with the absence by CzyIstniejeDlaNrZasilkuMagic and
        /// DajNrZasilkuDlaNrZasilkuMagic.
        /// </summary>
        public int? nrZasilkuMagic = null;
        public string oper = "";
        public DateTime? dataCzas = null;

        /// <summary>
        /// Leaves every field at its declared default; DataRow2KPZasChor starts from this and fills
        /// in only what the row supplies.
        /// </summary>
        public KPZasChor() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        /// <summary>
        /// Returns the first character of the converted value, or a space for an empty string.
        /// DataRow2KPZasChor calls it only after its null check.
        /// </summary>
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static KPZasChor DajObiekt(char? typUmowy, int? nrEwid, int? nrZasilku)
        {
            // Returns the first row for the three-part key, or null when there is none.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPZasChor where TypUmowy=@0 AND NrEwid=@1 AND NrZasilku=@2", Razem(P(typUmowy, DbType.AnsiStringFixedLength), P(nrEwid, DbType.Int32), P(nrZasilku, DbType.Int32)));
            return dt.Rows.Count == 0 ? null : DataRow2KPZasChor(dt.Rows[0]);
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli KPZasChor).</summary>
        public static KPZasChor DataRow2KPZasChor(DataRow dr)
        {
            KPZasChor o = new KPZasChor();
            // Each column is looked up by name and used only if present. So the method accepts
            // tables with a subset of Kolumny, or with extra columns such as
            // KPWyplatyRejestrDataWyplaty, which it ignores.
            DataColumnCollection c = dr.Table.Columns;
            if (c.Contains("TypUmowy") && !dr.IsNull("TypUmowy")) o.typUmowy = Znak(dr["TypUmowy"]);
            if (c.Contains("NrEwid") && !dr.IsNull("NrEwid")) o.nrEwid = Convert.ToInt32(dr["NrEwid"]);
            if (c.Contains("NrZasilku") && !dr.IsNull("NrZasilku")) o.nrZasilku = Convert.ToInt32(dr["NrZasilku"]);
            // Text columns are trimmed, so fixed-width padding in NrUmowy and the other codes does
            // not reach the fields.
            if (c.Contains("NrUmowy") && !dr.IsNull("NrUmowy")) o.nrUmowy = Convert.ToString(dr["NrUmowy"]).Trim();
            if (c.Contains("PodstDodat") && !dr.IsNull("PodstDodat")) o.podstDodat = Znak(dr["PodstDodat"]);
            if (c.Contains("OkrZasOd") && !dr.IsNull("OkrZasOd")) o.okrZasOd = Convert.ToDateTime(dr["OkrZasOd"]);
            if (c.Contains("OkrZasDo") && !dr.IsNull("OkrZasDo")) o.okrZasDo = Convert.ToDateTime(dr["OkrZasDo"]);
            if (c.Contains("NrAbsencji") && !dr.IsNull("NrAbsencji")) o.nrAbsencji = Convert.ToInt32(dr["NrAbsencji"]);
            if (c.Contains("KodZasilku") && !dr.IsNull("KodZasilku")) o.kodZasilku = Convert.ToString(dr["KodZasilku"]).Trim();
            if (c.Contains("DniKalend") && !dr.IsNull("DniKalend")) o.dniKalend = Convert.ToInt32(dr["DniKalend"]);
            // Convert.ToBoolean accepts a bool, a number (non-zero is true) or the strings True
            // and False. Any other text makes it throw.
            if (c.Contains("CzyKorekta") && !dr.IsNull("CzyKorekta")) o.czyKorekta = Convert.ToBoolean(dr["CzyKorekta"]);
            if (c.Contains("DniKorekty") && !dr.IsNull("DniKorekty")) o.dniKorekty = Convert.ToInt32(dr["DniKorekty"]);
            if (c.Contains("PodstawaNetto") && !dr.IsNull("PodstawaNetto")) o.podstawaNetto = Convert.ToDecimal(dr["PodstawaNetto"]);
            if (c.Contains("LMcyDoPodstawy") && !dr.IsNull("LMcyDoPodstawy")) o.lMcyDoPodstawy = Convert.ToInt32(dr["LMcyDoPodstawy"]);
            if (c.Contains("LMcyZaliczonych") && !dr.IsNull("LMcyZaliczonych")) o.lMcyZaliczonych = Convert.ToInt32(dr["LMcyZaliczonych"]);
            if (c.Contains("RokMc1Podstawy") && !dr.IsNull("RokMc1Podstawy")) o.rokMc1Podstawy = Convert.ToString(dr["RokMc1Podstawy"]).Trim();
            if (c.Contains("ProcZasilku") && !dr.IsNull("ProcZasilku")) o.procZasilku = Convert.ToInt32(dr["ProcZasilku"]);
            if (c.Contains("WyrownanieDoMin") && !dr.IsNull("WyrownanieDoMin")) o.wyrownanieDoMin = Convert.ToDecimal(dr["WyrownanieDoMin"]);
            if (c.Contains("StawkaDz") && !dr.IsNull("StawkaDz")) o.stawkaDz = Convert.ToDecimal(dr["StawkaDz"]);
            if (c.Contains("WskWaloryzacji") && !dr.IsNull("WskWaloryzacji")) o.wskWaloryzacji = Convert.ToDecimal(dr["WskWaloryzacji"]);
            if (c.Contains("StawkaDzZwalor") && !dr.IsNull("StawkaDzZwalor")) o.stawkaDzZwalor = Convert.ToDecimal(dr["StawkaDzZwalor"]);
            if (c.Contains("KwotaZasilku") && !dr.IsNull("KwotaZasilku")) o.kwotaZasilku = Convert.ToDecimal(dr["KwotaZasilku"]);
            if (c.Contains("InneWyplatyNetto") && !dr.IsNull("InneWyplatyNetto")) o.inneWyplatyNetto = Convert.ToDecimal(dr["InneWyplatyNetto"]);
            if (c.Contains("RokMcLPAbs") && !dr.IsNull("RokMcLPAbs")) o.rokMcLPAbs = Convert.ToString(dr["RokMcLPAbs"]).Trim();
            if (c.Contains("NrListyAbs") && !dr.IsNull("NrListyAbs")) o.nrListyAbs = Convert.ToInt32(dr["NrListyAbs"]);
            if (c.Contains("RokMcLPZas") && !dr.IsNull("RokMcLPZas")) o.rokMcLPZas = Convert.ToString(dr["RokMcLPZas"]).Trim();
            if (c.Contains("NrListyZas") && !dr.IsNull("NrListyZas")) o.nrListyZas = Convert.ToInt32(dr["NrListyZas"]);
            if (c.Contains("NrZasilkuMagic") && !dr.IsNull("NrZasilkuMagic")) o.nrZasilkuMagic = Convert.ToInt32(dr["NrZasilkuMagic"]);
            if (c.Contains("Oper") && !dr.IsNull("Oper")) o.oper = Convert.ToString(dr["Oper"]).Trim();
            if (c.Contains("DataCzas") && !dr.IsNull("DataCzas")) o.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return o;
        }

        /// <summary>Wszystkie zasiłki do tabeli "KPZasChor" zbioru danych.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            // Fills the KPZasChor table of ds sorted by person and number, then returns that same
            // DataSet.
            baza.PolDajDS_DA("select " + Kolumny + " from KPZasChor order by NrEwid, NrZasilku", "KPZasChor", ds);
            return ds;
        }

        /// <summary>Następny numer zasiłku pracownika w typie umowy (największy + 1).</summary>
        public static int DajNastepnyNrZasilku(TypUmowyEnum typUmowy, int nrEwid)
        {
            // Numbering runs per agreement type and person. With no rows, coalesce gives 0 + 1 =
            // 1; with numbers 1, 2 and 7 stored, the result is 8.
            return baza.PolDajInt("select coalesce(max(NrZasilku), 0) + 1 from KPZasChor where TypUmowy=@0 AND NrEwid=@1", Razem(P(KPEnumRozszerzenia.DajKod(typUmowy), DbType.AnsiStringFixedLength), P(nrEwid, DbType.Int32)));
        }

        /// <summary>Czy absencja ma już zasiłek o numerze z systemu źródłowego.</summary>
        public static bool CzyIstniejeDlaNrZasilkuMagic(char typUmowy, int nrEwid, int nrAbsencji, int nrZasilkuMagic)
        {
            // True when at least one row matches all four values.
            return baza.PolDajInt("select count(*) from KPZasChor where TypUmowy=@0 AND NrEwid=@1 AND NrAbsencji=@2 AND NrZasilkuMagic=@3", Razem(P(typUmowy, DbType.AnsiStringFixedLength), P(nrEwid, DbType.Int32), P(nrAbsencji, DbType.Int32), P(nrZasilkuMagic, DbType.Int32))) > 0;
        }

        /// <summary>Numer zasiłku absencji o numerze z systemu źródłowego; brak - null.</summary>
        public static int? DajNrZasilkuDlaNrZasilkuMagic(char typUmowy, int nrEwid, int nrAbsencji, int nrZasilkuMagic)
        {
            // Several rows can match, and sorting by NrZasilku makes the lowest number the one
            // returned.
            DataTable dt = baza.PolDajDT_DA("select NrZasilku from KPZasChor where TypUmowy=@0 AND NrEwid=@1 AND NrAbsencji=@2 AND NrZasilkuMagic=@3 order by NrZasilku", Razem(P(typUmowy, DbType.AnsiStringFixedLength), P(nrEwid, DbType.Int32), P(nrAbsencji, DbType.Int32), P(nrZasilkuMagic, DbType.Int32)));
            return dt.Rows.Count == 0 ? (int?)null : Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>Numer (pierwszego) zasiłku absencji; brak - 0.</summary>
        public static int DajNrZasilkuDlaAbsencji(char typUmowy, int nrEwid, int nrAbsencji)
        {
            // Returns the lowest benefit number of the absence, or 0 rather than null when there
            // is none. CzyIstniejeDlaAbsencji tests this value with > 0.
            DataTable dt = baza.PolDajDT_DA("select NrZasilku from KPZasChor where TypUmowy=@0 AND NrEwid=@1 AND NrAbsencji=@2 order by NrZasilku", Razem(P(typUmowy, DbType.AnsiStringFixedLength), P(nrEwid, DbType.Int32), P(nrAbsencji, DbType.Int32)));
            return dt.Rows.Count == 0 ? 0 : Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>Zasiłki pracownika zachodzące na okres od-do.</summary>
        public static DataTable DajWierszeWOkresie(int nrEwid, DateTime dataOd, DateTime dataDo)
        {
            // This is an overlap test with inclusive ends. A benefit from day 10 to day 20 matches
            // a range from day 15 to day 25, because 10 <= 25 and 20 >= 15; it also matches a
            // range starting on day 20. Rows with a null start or end never match, and dataOd and
            // dataDo keep their time parts.
            return baza.PolDajDT_DA("select " + Kolumny + " from KPZasChor where NrEwid=@0 AND OkrZasOd<=@2 AND OkrZasDo>=@1 order by OkrZasOd", Razem(P(nrEwid, DbType.Int32), P(dataOd, DbType.DateTime), P(dataDo, DbType.DateTime)));
        }

        /// <summary>Zapisuje pola zasiłku o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            // Modification is a replace: the row with the object's key is deleted, then Dopisz
            // inserts every field again. Fields left null or empty on the object are stored that
            // way instead of keeping the old values.
            baza.PolBezW("delete from KPZasChor where TypUmowy=@0 AND NrEwid=@1 AND NrZasilku=@2", Razem(P(typUmowy, DbType.AnsiStringFixedLength), P(nrEwid, DbType.Int32), P(nrZasilku, DbType.Int32)));
            return Dopisz();
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            // The thirty P calls must stay in Kolumny order to line up with @0–@29. Nullable
            // values box to their underlying type or to null, so a filled char? becomes a
            // one-character string through P and a null value gets size 8. Oper and DataCzas are
            // written as the object holds them.
            baza.PolBezW("insert into KPZasChor (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25, @26, @27, @28, @29)",
                Razem(P(typUmowy, DbType.AnsiStringFixedLength), P(nrEwid, DbType.Int32), P(nrZasilku, DbType.Int32), P(nrUmowy, DbType.AnsiString), P(podstDodat, DbType.AnsiStringFixedLength), P(okrZasOd, DbType.DateTime), P(okrZasDo, DbType.DateTime), P(nrAbsencji, DbType.Int32), P(kodZasilku, DbType.AnsiString), P(dniKalend, DbType.Int32), P(czyKorekta, DbType.Boolean), P(dniKorekty, DbType.Int32), P(podstawaNetto, DbType.Decimal), P(lMcyDoPodstawy, DbType.Int32), P(lMcyZaliczonych, DbType.Int32), P(rokMc1Podstawy, DbType.AnsiString), P(procZasilku, DbType.Int32), P(wyrownanieDoMin, DbType.Decimal), P(stawkaDz, DbType.Decimal), P(wskWaloryzacji, DbType.Decimal), P(stawkaDzZwalor, DbType.Decimal), P(kwotaZasilku, DbType.Decimal), P(inneWyplatyNetto, DbType.Decimal), P(rokMcLPAbs, DbType.AnsiString), P(nrListyAbs, DbType.Int32), P(rokMcLPZas, DbType.AnsiString), P(nrListyZas, DbType.Int32), P(nrZasilkuMagic, DbType.Int32), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            // Returns true without checking the result of PolBezW.
            return true;
        }
    }
}
