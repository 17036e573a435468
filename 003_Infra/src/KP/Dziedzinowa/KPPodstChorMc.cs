// Klasa dziedzinowa tabeli KPPodstChorMc (miesięczna podstawa zasiłku chorobowego). Brakowała w częściach; pola z przypisań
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
    /// <summary>Miesięczna podstawa zasiłku chorobowego (tabela KPPodstChorMc); klucz: NrEwid, KodZasilku, TypUmowy, PodstDodat, RokNal, McNal.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPPodstChorMc
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        /// <summary>
        /// Every query and write in this class goes through the static baza, which stays null until
        /// this is called. The setting is shared by all instances and by the other partial part of
        /// the class.
        /// </summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>
        /// Stores the permissions object in the static upr field, shared by the whole class.
        /// </summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPPodstChorMc w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, KodZasilku, TypUmowy, PodstDodat, RokNal, McNal, DataCiaglosciUmowy, DniNomin, DniAbsenc, Zalicz, SrProcZUS, PodstawaBrutto, PodstawaDoUzup, PodstawaUzupBrutto, PodstawaNetto, PodstawaKwartMcNetto, PodstawaRoczMcNetto, SkladkiZUSMcOgolem, PodstawaZUSMcOgolem, InneWyplatyMcBrutto, ObliczenieUzytkownika, Oper, DataCzas";

        /// <summary>
        /// The first six fields, nrEwid through mcNal, form the row key. Modyfikuj and Usun match
        /// on them, so they must hold an existing row's values before those calls. Changing any of
        /// them points the update or delete at another row; it does not rename the current one.
        /// </summary>
        public int? nrEwid = null;
        /// <summary>
        /// Defaults to an empty string rather than null, so P sends a string parameter of size 1
        /// (Math.Max(1, 0)) when it is unset.
        /// </summary>
        public string kodZasilku = "";
        public char? typUmowy = null;
        public char? podstDodat = null;
        public int? rokNal = null;
        public int? mcNal = null;
        /// <summary>
        /// The remaining fields are nullable so a database NULL survives a read. DajObiekt maps
        /// DBNull to null, and P passes null on as the value with size 8.
        /// </summary>
        public DateTime? dataCiaglosciUmowy = null;
        public int? dniNomin = null;
        public int? dniAbsenc = null;
        public char? zalicz = null;
        public decimal? srProcZUS = null;
        public decimal? podstawaBrutto = null;
        public decimal? podstawaDoUzup = null;
        public decimal? podstawaUzupBrutto = null;
        public decimal? podstawaNetto = null;
        public decimal? podstawaKwartMcNetto = null;
        public decimal? podstawaRoczMcNetto = null;
        public decimal? skladkiZUSMcOgolem = null;
        public decimal? podstawaZUSMcOgolem = null;
        public decimal? inneWyplatyMcBrutto = null;
        public bool? obliczenieUzytkownika = null;
        public string oper = "";
        public DateTime? dataCzas = null;

        /// <summary>
        /// Leaves every field at its declared default, so Dopisz on a fresh object sends null
        /// values, except kodZasilku and oper, which go as empty strings.
        /// </summary>
        public KPPodstChorMc() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        /// <summary>
        /// Takes the first character of a column value. An empty string yields a space, and
        /// Convert.ToString gives an empty string for DBNull. For example, "T" gives 'T' and NULL
        /// gives ' '.
        /// </summary>
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int? nrEwid, string kodZasilku, char? typUmowy, char? podstDodat, int? rokNal, int? mcNal)
        {
            // Counts the matching rows and reports true for any count above zero. The parameters
            // follow the same order as Klucz, so @0 to @5 line up with the six key columns.
            return baza.PolDajInt("select count(*) from KPPodstChorMc where NrEwid=@0 AND KodZasilku=@1 AND TypUmowy=@2 AND PodstDodat=@3 AND RokNal=@4 AND McNal=@5", Razem(P(nrEwid, DbType.Int32), P(kodZasilku, DbType.AnsiString), P(typUmowy, DbType.AnsiStringFixedLength), P(podstDodat, DbType.AnsiStringFixedLength), P(rokNal, DbType.Int32), P(mcNal, DbType.Int32))) > 0;
        }


        private static object[] Klucz(int? nrEwid, string kodZasilku, char? typUmowy, char? podstDodat, int? rokNal, int? mcNal)
        {
            return Razem(P(nrEwid, DbType.Int32), P(kodZasilku, DbType.AnsiString), P(typUmowy, DbType.AnsiStringFixedLength), P(podstDodat, DbType.AnsiStringFixedLength), P(rokNal, DbType.Int32), P(mcNal, DbType.Int32));
        }

        /// <summary>Wiersz o podanym kluczu (null, gdy go nie ma) - algorytm 8 (CntrlKPAlgorytmy).</summary>
        public static KPPodstChorMc DajObiekt(int? nrEwid, string kodZasilku, char? typUmowy, char? podstDodat, int? rokNal, int? mcNal)
        {
            // Selects the columns in Kolumny order, which is also the insert list in Dopisz.
            // Adding a column means extending Kolumny, the mapping below, and both write
            // statements together.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPPodstChorMc where NrEwid=@0 AND KodZasilku=@1 AND TypUmowy=@2 AND PodstDodat=@3 AND RokNal=@4 AND McNal=@5", Klucz(nrEwid, kodZasilku, typUmowy, podstDodat, rokNal, mcNal));
            // No matching row gives null, which DajSrProcZUS passes on to its caller.
            if (dt.Rows.Count == 0) return null;
            // Only the first row is read; the filter is the full row key.
            DataRow r = dt.Rows[0];
            KPPodstChorMc o = new KPPodstChorMc();
            // The key columns are converted without a DBNull check. Convert.ToInt32 throws on
            // DBNull for NrEwid, while TypUmowy and PodstDodat fall back to ' ' through Znak.
            o.nrEwid = Convert.ToInt32(r["NrEwid"]); o.kodZasilku = Convert.ToString(r["KodZasilku"]); o.typUmowy = Znak(r["TypUmowy"]); o.podstDodat = Znak(r["PodstDodat"]);
            o.rokNal = Convert.ToInt32(r["RokNal"]); o.mcNal = Convert.ToInt32(r["McNal"]);
            o.dataCiaglosciUmowy = r["DataCiaglosciUmowy"] is DBNull ? (DateTime?)null : Convert.ToDateTime(r["DataCiaglosciUmowy"]);
            o.dniNomin = r["DniNomin"] is DBNull ? (int?)null : Convert.ToInt32(r["DniNomin"]);
            o.dniAbsenc = r["DniAbsenc"] is DBNull ? (int?)null : Convert.ToInt32(r["DniAbsenc"]);
            // Zalicz is checked for DBNull first so that a NULL stays null; without the check,
            // Znak would turn it into ' '.
            o.zalicz = r["Zalicz"] is DBNull ? (char?)null : Znak(r["Zalicz"]);
            // Each decimal column goes through Dec, so a NULL becomes null rather than 0.
            o.srProcZUS = Dec(r["SrProcZUS"]); o.podstawaBrutto = Dec(r["PodstawaBrutto"]); o.podstawaDoUzup = Dec(r["PodstawaDoUzup"]);
            o.podstawaUzupBrutto = Dec(r["PodstawaUzupBrutto"]); o.podstawaNetto = Dec(r["PodstawaNetto"]); o.podstawaKwartMcNetto = Dec(r["PodstawaKwartMcNetto"]);
            o.podstawaRoczMcNetto = Dec(r["PodstawaRoczMcNetto"]); o.skladkiZUSMcOgolem = Dec(r["SkladkiZUSMcOgolem"]); o.podstawaZUSMcOgolem = Dec(r["PodstawaZUSMcOgolem"]);
            o.inneWyplatyMcBrutto = Dec(r["InneWyplatyMcBrutto"]);
            // A NULL flag stays null, so "not set" stays distinct from false.
            o.obliczenieUzytkownika = r["ObliczenieUzytkownika"] is DBNull ? (bool?)null : Convert.ToBoolean(r["ObliczenieUzytkownika"]);
            // Oper has no DBNull check; Convert.ToString turns a NULL into an empty string, which
            // matches the field's default.
            o.oper = Convert.ToString(r["Oper"]);
            o.dataCzas = r["DataCzas"] is DBNull ? (DateTime?)null : Convert.ToDateTime(r["DataCzas"]);
            return o;
        }

        /// <summary>
        /// Converts DBNull to null for the decimal columns; any other value goes through
        /// Convert.ToDecimal. For example, 12.50 stays 12.50 and DBNull becomes null.
        /// </summary>
        private static decimal? Dec(object w) { return w is DBNull ? (decimal?)null : Convert.ToDecimal(w); }

        /// <summary>Średni procent składek ZUS zapisany dla miesiąca (null, gdy miesiąca nie ma).</summary>
        public static decimal? DajSrProcZUS(int? nrEwid, string kodZasilku, char? typUmowy, char? podstDodat, Infra.Typy.RokMiesiac rm)
        {
            // Looks up the month by the full key, using rm's Rok and Miesiac as RokNal and McNal.
            KPPodstChorMc o = DajObiekt(nrEwid, kodZasilku, typUmowy, podstDodat, rm.Rok, rm.Miesiac);
            // Null covers both a missing row and a stored NULL percentage, so the result alone
            // does not tell the caller which case occurred.
            return o == null ? null : o.srProcZUS;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            // Sends all 23 columns in Kolumny order as @0 to @22, with each triple built by P in
            // that same order. The method returns true whatever the statement affected.
            baza.PolBezW("insert into KPPodstChorMc (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22)",
                Razem(P(nrEwid, DbType.Int32), P(kodZasilku, DbType.AnsiString), P(typUmowy, DbType.AnsiStringFixedLength), P(podstDodat, DbType.AnsiStringFixedLength), P(rokNal, DbType.Int32), P(mcNal, DbType.Int32), P(dataCiaglosciUmowy, DbType.DateTime), P(dniNomin, DbType.Int32), P(dniAbsenc, DbType.Int32), P(zalicz, DbType.AnsiStringFixedLength), P(srProcZUS, DbType.Decimal), P(podstawaBrutto, DbType.Decimal), P(podstawaDoUzup, DbType.Decimal), P(podstawaUzupBrutto, DbType.Decimal), P(podstawaNetto, DbType.Decimal), P(podstawaKwartMcNetto, DbType.Decimal), P(podstawaRoczMcNetto, DbType.Decimal), P(skladkiZUSMcOgolem, DbType.Decimal), P(podstawaZUSMcOgolem, DbType.Decimal), P(inneWyplatyMcBrutto, DbType.Decimal), P(obliczenieUzytkownika, DbType.Boolean), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }

        /// <summary>Zapisuje zmienione wartości wiersza (po kluczu).</summary>
        public bool Modyfikuj()
        {
            // Updates only the 17 non-key columns. The Klucz triples fill @0 to @5 and the rest
            // fill @6 to @22, so the placeholder numbers must stay aligned with the argument
            // order. A key that matches no row changes nothing, and the method still returns true.
            baza.PolBezW("update KPPodstChorMc set DataCiaglosciUmowy=@6, DniNomin=@7, DniAbsenc=@8, Zalicz=@9, SrProcZUS=@10, PodstawaBrutto=@11, PodstawaDoUzup=@12, PodstawaUzupBrutto=@13, PodstawaNetto=@14, PodstawaKwartMcNetto=@15, PodstawaRoczMcNetto=@16, SkladkiZUSMcOgolem=@17, PodstawaZUSMcOgolem=@18, InneWyplatyMcBrutto=@19, ObliczenieUzytkownika=@20, Oper=@21, DataCzas=@22 where NrEwid=@0 AND KodZasilku=@1 AND TypUmowy=@2 AND PodstDodat=@3 AND RokNal=@4 AND McNal=@5",
                Razem(Klucz(nrEwid, kodZasilku, typUmowy, podstDodat, rokNal, mcNal), P(dataCiaglosciUmowy, DbType.DateTime), P(dniNomin, DbType.Int32), P(dniAbsenc, DbType.Int32), P(zalicz, DbType.AnsiStringFixedLength), P(srProcZUS, DbType.Decimal), P(podstawaBrutto, DbType.Decimal), P(podstawaDoUzup, DbType.Decimal), P(podstawaUzupBrutto, DbType.Decimal), P(podstawaNetto, DbType.Decimal), P(podstawaKwartMcNetto, DbType.Decimal), P(podstawaRoczMcNetto, DbType.Decimal), P(skladkiZUSMcOgolem, DbType.Decimal), P(podstawaZUSMcOgolem, DbType.Decimal), P(inneWyplatyMcBrutto, DbType.Decimal), P(obliczenieUzytkownika, DbType.Boolean), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }
    }
}
