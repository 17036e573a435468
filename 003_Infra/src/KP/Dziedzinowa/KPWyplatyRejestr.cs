// Klasa dziedzinowa tabeli KPWyplatyRejestr (lista płac w rejestrze list płac okresu (rejestr, rok i miesiąc obrachunkowy, numer listy), z datami i operatorami etapów). Brakowała w częściach; pola z przypisań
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
    /// <summary>Lista płac w rejestrze list płac okresu (rejestr, rok i miesiąc obrachunkowy, numer listy), z datami i operatorami etapów (tabela KPWyplatyRejestr); klucz: OkresO, RejestrLP, RokObrach, McObrach, NrListy.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPWyplatyRejestr
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        /// <summary>
        /// Stores the connection in a static field shared by every query and by the instance
        /// methods. SetBaza must therefore run before any of them, since each one calls baza
        /// directly.
        /// </summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>
        /// Stores the operator's permissions in a static field for the whole class; later calls
        /// replace the earlier value.
        /// </summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPWyplatyRejestr w kolejności zapytań.</summary>
        internal const string Kolumny = "OkresO, RejestrLP, RokObrach, McObrach, NrListy, TytulListy, Opis, Etap, DataWyplaty, Wzorzec, SyWaluty, DataZamkniecia, OperZamyka, DataOtwarcia, OperOtwiera, DataObliczenia, OperOblicza, DataZatwierdzenia, OperZatwierdza, Oper, DataCzas, DataPrzekazFK, OperPrzekazFK";

        /// <summary>
        /// The five nullable fields from okresO to nrListy form the row key that CzyIstnieje,
        /// DajObiekt, Modyfikuj and Usun match on. When a key field is null, the value passed for
        /// that key part is null.
        /// </summary>
        public int? okresO = null;
        public char? rejestrLP = null;
        public int? rokObrach = null;
        public int? mcObrach = null;
        public int? nrListy = null;
        /// <summary>
        /// Text fields default to "" rather than null, and DataRow2KPWyplatyRejestr keeps that ""
        /// when the column is missing or NULL. Callers therefore cannot tell an empty value from a
        /// NULL one.
        /// </summary>
        public string tytulListy = "";
        public string opis = "";
        /// <summary>
        /// Etap is held as text even though it is read and written as a number. Dopisz and
        /// Modyfikuj run int.Parse on it, so it must be empty, null or digits only.
        /// </summary>
        public string etap = null;
        /// <summary>Data i operator przekazania listy do księgowości (FK); nieprzekazana - null / pusty.</summary>
        public DateTime? dataPrzekazFK = null;
        public string operPrzekazFK = "";
        public DateTime? dataWyplaty = null;
        public string wzorzec = "";
        public string syWaluty = "";
        public DateTime? dataZamkniecia = null;
        public string operZamyka = "";
        public DateTime? dataOtwarcia = null;
        public string operOtwiera = "";
        public DateTime? dataObliczenia = null;
        public string operOblicza = "";
        public DateTime? dataZatwierdzenia = null;
        public string operZatwierdza = "";
        public string oper = "";
        public DateTime? dataCzas = null;

        /// <summary>
        /// Creates an object with every field at its default; DataRow2KPWyplatyRejestr fills it
        /// column by column.
        /// </summary>
        public KPWyplatyRejestr() { }

        /// <summary>
        /// Takes no arguments for dataPrzekazFK or operPrzekazFK, so objects built here keep null
        /// and "" for them. Dopisz then writes those defaults.
        /// </summary>
        public KPWyplatyRejestr(int? okresO, char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy, string tytulListy, string opis, int? etap, DateTime? dataWyplaty, string wzorzec, string syWaluty, DateTime? dataZamkniecia, string operZamyka, DateTime? dataOtwarcia, string operOtwiera, DateTime? dataObliczenia, string operOblicza, DateTime? dataZatwierdzenia, string operZatwierdza, string oper, DateTime? dataCzas)
        {
            this.okresO = okresO;
            this.rejestrLP = rejestrLP;
            this.rokObrach = rokObrach;
            this.mcObrach = mcObrach;
            this.nrListy = nrListy;
            this.tytulListy = tytulListy;
            this.opis = opis;
            // Converts the numeric stage to its decimal text, for example 3 becomes "3". A null
            // stage stays null, which Dopisz later writes back as NULL.
            this.etap = etap == null ? null : etap.Value.ToString();
            this.dataWyplaty = dataWyplaty;
            this.wzorzec = wzorzec;
            this.syWaluty = syWaluty;
            this.dataZamkniecia = dataZamkniecia;
            this.operZamyka = operZamyka;
            this.dataOtwarcia = dataOtwarcia;
            this.operOtwiera = operOtwiera;
            this.dataObliczenia = dataObliczenia;
            this.operOblicza = operOblicza;
            this.dataZatwierdzenia = dataZatwierdzenia;
            this.operZatwierdza = operZatwierdza;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        /// <summary>
        /// Takes the first character of the value's text form, for example "AB" gives 'A'. An empty
        /// string gives a space, so the result is never the null character.
        /// </summary>
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int? okresO, char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy)
        {
            // The SQL placeholders @0 to @4 follow the order of the P triples passed to Razem. The
            // row exists when the count is above zero.
            return baza.PolDajInt("select count(*) from KPWyplatyRejestr where OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy=@4", Razem(P(okresO, DbType.Int32), P(rejestrLP, DbType.AnsiStringFixedLength), P(rokObrach, DbType.Int32), P(mcObrach, DbType.Int32), P(nrListy, DbType.Int32))) > 0;
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static KPWyplatyRejestr DajObiekt(int? okresO, char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy)
        {
            // Selects every column in Kolumny order, so the converted object has all its fields
            // filled.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPWyplatyRejestr where OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy=@4", Razem(P(okresO, DbType.Int32), P(rejestrLP, DbType.AnsiStringFixedLength), P(rokObrach, DbType.Int32), P(mcObrach, DbType.Int32), P(nrListy, DbType.Int32)));
            // Only the first row is used. The key condition is expected to match at most one row,
            // and an empty result returns null.
            return dt.Rows.Count == 0 ? null : DataRow2KPWyplatyRejestr(dt.Rows[0]);
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli KPWyplatyRejestr).</summary>
        public static KPWyplatyRejestr DataRow2KPWyplatyRejestr(DataRow dr)
        {
            KPWyplatyRejestr o = new KPWyplatyRejestr();
            // Each column is checked before it is read, so the same converter accepts narrower
            // results such as the seven columns of DopiszListy. It also accepts wider ones, such
            // as the extra counts of DajWszystkoOkresRejestrRokMcMod, which it ignores. Any column
            // that is absent leaves its field at the default.
            DataColumnCollection c = dr.Table.Columns;
            if (c.Contains("OkresO") && !dr.IsNull("OkresO")) o.okresO = Convert.ToInt32(dr["OkresO"]);
            // RejestrLP is stored as text, and Znak keeps only its first character.
            if (c.Contains("RejestrLP") && !dr.IsNull("RejestrLP")) o.rejestrLP = Znak(dr["RejestrLP"]);
            if (c.Contains("RokObrach") && !dr.IsNull("RokObrach")) o.rokObrach = Convert.ToInt32(dr["RokObrach"]);
            if (c.Contains("McObrach") && !dr.IsNull("McObrach")) o.mcObrach = Convert.ToInt32(dr["McObrach"]);
            if (c.Contains("NrListy") && !dr.IsNull("NrListy")) o.nrListy = Convert.ToInt32(dr["NrListy"]);
            // Surrounding spaces are trimmed from each text column, so values padded to a fixed
            // width come back without the padding.
            if (c.Contains("TytulListy") && !dr.IsNull("TytulListy")) o.tytulListy = Convert.ToString(dr["TytulListy"]).Trim();
            if (c.Contains("Opis") && !dr.IsNull("Opis")) o.opis = Convert.ToString(dr["Opis"]).Trim();
            if (c.Contains("Etap") && !dr.IsNull("Etap")) o.etap = Convert.ToString(dr["Etap"]).Trim();
            if (c.Contains("DataWyplaty") && !dr.IsNull("DataWyplaty")) o.dataWyplaty = Convert.ToDateTime(dr["DataWyplaty"]);
            if (c.Contains("Wzorzec") && !dr.IsNull("Wzorzec")) o.wzorzec = Convert.ToString(dr["Wzorzec"]).Trim();
            if (c.Contains("SyWaluty") && !dr.IsNull("SyWaluty")) o.syWaluty = Convert.ToString(dr["SyWaluty"]).Trim();
            if (c.Contains("DataZamkniecia") && !dr.IsNull("DataZamkniecia")) o.dataZamkniecia = Convert.ToDateTime(dr["DataZamkniecia"]);
            if (c.Contains("OperZamyka") && !dr.IsNull("OperZamyka")) o.operZamyka = Convert.ToString(dr["OperZamyka"]).Trim();
            if (c.Contains("DataOtwarcia") && !dr.IsNull("DataOtwarcia")) o.dataOtwarcia = Convert.ToDateTime(dr["DataOtwarcia"]);
            if (c.Contains("OperOtwiera") && !dr.IsNull("OperOtwiera")) o.operOtwiera = Convert.ToString(dr["OperOtwiera"]).Trim();
            if (c.Contains("DataObliczenia") && !dr.IsNull("DataObliczenia")) o.dataObliczenia = Convert.ToDateTime(dr["DataObliczenia"]);
            if (c.Contains("OperOblicza") && !dr.IsNull("OperOblicza")) o.operOblicza = Convert.ToString(dr["OperOblicza"]).Trim();
            if (c.Contains("DataZatwierdzenia") && !dr.IsNull("DataZatwierdzenia")) o.dataZatwierdzenia = Convert.ToDateTime(dr["DataZatwierdzenia"]);
            if (c.Contains("OperZatwierdza") && !dr.IsNull("OperZatwierdza")) o.operZatwierdza = Convert.ToString(dr["OperZatwierdza"]).Trim();
            if (c.Contains("Oper") && !dr.IsNull("Oper")) o.oper = Convert.ToString(dr["Oper"]).Trim();
            if (c.Contains("DataCzas") && !dr.IsNull("DataCzas")) o.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            if (c.Contains("DataPrzekazFK") && !dr.IsNull("DataPrzekazFK")) o.dataPrzekazFK = Convert.ToDateTime(dr["DataPrzekazFK"]);
            if (c.Contains("OperPrzekazFK") && !dr.IsNull("OperPrzekazFK")) o.operPrzekazFK = Convert.ToString(dr["OperPrzekazFK"]).Trim();
            return o;
        }

        /// <summary>Warunek miesiąca (rok*100+miesiąc; miesiąc -1 - cały rok) na kolumnach rok/miesiąc.</summary>
        private static string WarunekMiesiecy(string rok, string mies, int nrOd, int nrDo)
        {
            // Joins year and month into one number so a month range needs only two comparisons.
            // For example, ("RokObrach", "McObrach", 1, 2) gives "(RokObrach*100+McObrach)>=@1 AND
            // (RokObrach*100+McObrach)<=@2". nrOd and nrDo choose which positional parameters hold
            // the bounds.
            return "(" + rok + "*100+" + mies + ")>=@" + nrOd + " AND (" + rok + "*100+" + mies + ")<=@" + nrDo;
        }

        /// <summary>
        /// Lower bound as Rok*100+month. A month of 3 in year Y gives Y*100+3, and -1 (the whole
        /// year) gives Y*100+1, which is January.
        /// </summary>
        private static int Od(Infra.Typy.RokMiesiac rm) { return rm.Rok * 100 + (rm.Miesiac == -1 ? 1 : rm.Miesiac); }
        /// <summary>
        /// Upper bound that pairs with Od. A month of -1 gives Y*100+12, so Od to Do covers all
        /// twelve months of the year.
        /// </summary>
        private static int Do(Infra.Typy.RokMiesiac rm) { return rm.Rok * 100 + (rm.Miesiac == -1 ? 12 : rm.Miesiac); }

        /// <summary>Wypełnia tabelę (także typowaną, w zbiorze danych) wynikiem zapytania.</summary>
        private static void Wypelnij(string warunek, DataTable dt, object[] parametry)
        {
            // Every list query routed through here skips list number 0 and comes back sorted by
            // register, accounting year, month and list number.
            string sql = "select " + Kolumny + " from KPWyplatyRejestr where NrListy<>0 AND " + warunek + " order by RejestrLP, RokObrach, McObrach, NrListy";
            // The table is cleared first, so each call replaces the earlier rows instead of adding
            // to them, unlike DopiszListy.
            dt.Clear();
            // A table inside a DataSet, such as a typed one, is filled through the DataSet under
            // its own name. A standalone table instead gets the result merged into it.
            // DataTable.Merge adds any missing columns by default, so an empty table with no
            // columns still ends up with the full schema.
            if (dt.DataSet != null)
                baza.PolDajDS_DA(sql, dt.TableName, dt.DataSet, parametry);
            else
                dt.Merge(baza.PolDajDT_DA(sql, parametry));
        }

        /// <summary>Listy rejestru (null - wszystkich rejestrów) z miesięcy obrachunku od-do.</summary>
        public static void DajListyPlacDlaRejestruMcyObrachBezListy0(char? rejestrLP, Infra.Typy.RokMiesiac od, Infra.Typy.RokMiesiac @do, DataTable dt)
        {
            // A null rejestrLP makes the "@0 IS NULL" branch true, so lists of every register
            // match. The range runs from the first month of od to the last month of @do, so a
            // month of -1 at either end widens that end to the whole year.
            Wypelnij("(@0 IS NULL OR RejestrLP=@0) AND " + WarunekMiesiecy("RokObrach", "McObrach", 1, 2), dt,
                Razem(P(rejestrLP, DbType.AnsiStringFixedLength), P(Od(od), DbType.Int32), P(Do(@do), DbType.Int32)));
        }

        /// <summary>Listy rejestru w walucie z miesiąca obrachunku.</summary>
        public static void DajListyPlacDlaRejestruWalutyMcaObrachBezListy0(char rejestrLP, Infra.Typy.RokMiesiac rm, string syWaluty, DataTable dt)
        {
            // The currency is bound as @3 even though it appears first in the text. It is the
            // fourth triple passed to Razem, which keeps its position in line with its number.
            Wypelnij("RejestrLP=@0 AND SyWaluty=@3 AND " + WarunekMiesiecy("RokObrach", "McObrach", 1, 2), dt,
                Razem(P(rejestrLP, DbType.AnsiStringFixedLength), P(Od(rm), DbType.Int32), P(Do(rm), DbType.Int32), P(syWaluty, DbType.AnsiString)));
        }

        /// <summary>Listy rejestru z datą wypłaty w miesiącu.</summary>
        public static void DajListyPlacDlaRejestruMcaWyplatyBezListy0(char rejestrLP, Infra.Typy.RokMiesiac rm, DataTable dt)
        {
            // Year and month are taken from DataWyplaty. A list with a NULL payment date makes the
            // comparison unknown, so that list is never returned.
            Wypelnij("RejestrLP=@0 AND " + WarunekMiesiecy("Year(DataWyplaty)", "Month(DataWyplaty)", 1, 2), dt,
                Razem(P(rejestrLP, DbType.AnsiStringFixedLength), P(Od(rm), DbType.Int32), P(Do(rm), DbType.Int32)));
        }

        /// <summary>Listy rejestru w walucie z datą wypłaty w miesiącu.</summary>
        public static void DajListyPlacDlaRejestruWalutyMcaWyplatyBezListy0(char rejestrLP, Infra.Typy.RokMiesiac rm, string syWaluty, DataTable dt)
        {
            Wypelnij("RejestrLP=@0 AND SyWaluty=@3 AND " + WarunekMiesiecy("Year(DataWyplaty)", "Month(DataWyplaty)", 1, 2), dt,
                Razem(P(rejestrLP, DbType.AnsiStringFixedLength), P(Od(rm), DbType.Int32), P(Do(rm), DbType.Int32), P(syWaluty, DbType.AnsiString)));
        }

        /// <summary>Listy rejestru (null - wszystkich rejestrów) z miesiąca obrachunku.</summary>
        public static void DajListyPlacDlaRejestruMcaObrachBezListy0(char? rejestrLP, Infra.Typy.RokMiesiac rm, DataTable dt)
        {
            // Handles one month by passing the same value as both ends of the range. With a month
            // of -1 it covers the whole year.
            DajListyPlacDlaRejestruMcyObrachBezListy0(rejestrLP, rm, rm, dt);
        }

        /// <summary>Listy rejestru z datą wypłaty.</summary>
        public static void DajListyPlacDlaRejestruDatyWyplatyBezListy0(char rejestrLP, DateTime dataWyplaty, DataTable dt)
        {
            // The time part is dropped from the argument and the match is exact. Only rows whose
            // stored DataWyplaty equals that midnight value are returned.
            Wypelnij("RejestrLP=@0 AND DataWyplaty=@1", dt, Razem(P(rejestrLP, DbType.AnsiStringFixedLength), P(dataWyplaty.Date, DbType.DateTime)));
        }

        /// <summary>Listy rejestru w walucie z datą wypłaty.</summary>
        public static void DajListyPlacDlaRejestruWalutyDatyWyplatyBezListy0(char rejestrLP, DateTime dataWyplaty, string syWaluty, DataTable dt)
        {
            // Works like the single-date query, with the currency bound as @2 to narrow the lists
            // further.
            Wypelnij("RejestrLP=@0 AND DataWyplaty=@1 AND SyWaluty=@2", dt, Razem(P(rejestrLP, DbType.AnsiStringFixedLength), P(dataWyplaty.Date, DbType.DateTime), P(syWaluty, DbType.AnsiString)));
        }

        /// <summary>Listy rejestru (null - wszystkich) z datą wypłaty w przedziale.</summary>
        public static void DajListyPlacDlaRejestruDatWyplatyBezListy0(char? rejestrLP, DateTime dataWyplatyOd, DateTime dataWyplatyDo, DataTable dt)
        {
            // Both ends are cut to midnight and both comparisons are inclusive. A null rejestrLP
            // means every register.
            Wypelnij("(@0 IS NULL OR RejestrLP=@0) AND DataWyplaty>=@1 AND DataWyplaty<=@2", dt,
                Razem(P(rejestrLP, DbType.AnsiStringFixedLength), P(dataWyplatyOd.Date, DbType.DateTime), P(dataWyplatyDo.Date, DbType.DateTime)));
        }

        /// <summary>Listy rejestru (null - wszystkich) z datą wypłaty w przedziale, jako nowa tabela.</summary>
        public static DataTable DajListyPlacDlaRejestruDatWyplatyBezListy0(char? rejestrLP, DateTime dataWyplatyOd, DateTime dataWyplatyDo)
        {
            // This table belongs to no DataSet, so Wypelnij takes the Merge path and builds the
            // columns from the query result.
            DataTable dt = new DataTable("KPWyplatyRejestr");
            DajListyPlacDlaRejestruDatWyplatyBezListy0(rejestrLP, dataWyplatyOd, dataWyplatyDo, dt);
            return dt;
        }

        /// <summary>Listy rejestru (null - wszystkich), na których są składniki należne za miesiące od-do (do null - bez końca).</summary>
        public static void DajListyPlacDlaRejestruMcyNaleznychBezListy0(char? rejestrLP, Infra.Typy.RokMiesiac od, Infra.Typy.RokMiesiac? @do, DataTable dt)
        {
            // A list is kept when at least one of its components in KPWyplatySkladniki carries the
            // same full key and falls inside the due-month range. When @do is null, the upper
            // bound becomes 999912 (year 9999, month 12), which is above any realistic
            // year*100+month value, so the range has no end.
            Wypelnij("(@0 IS NULL OR RejestrLP=@0) AND exists (select 1 from KPWyplatySkladniki s where s.OkresO=KPWyplatyRejestr.OkresO AND s.RejestrLP=KPWyplatyRejestr.RejestrLP"
                + " AND s.RokObrach=KPWyplatyRejestr.RokObrach AND s.McObrach=KPWyplatyRejestr.McObrach AND s.NrListy=KPWyplatyRejestr.NrListy AND "
                + WarunekMiesiecy("s.RokNalezny", "s.McNalezny", 1, 2) + ")", dt,
                Razem(P(rejestrLP, DbType.AnsiStringFixedLength), P(Od(od), DbType.Int32), P(@do.HasValue ? Do(@do.Value) : 999912, DbType.Int32)));
        }

        /// <summary>Różne daty wypłaty list rejestru z miesiąca obrachunku okresu.</summary>
        public static DateTime[] DajDatyWyplatyDlaRejestruIMcaBezListy0(int okresO, char rejestrLP, Infra.Typy.RokMiesiac rm)
        {
            // Builds the result from a distinct, ascending, non-null list of payment dates.
            List<DateTime> l = new List<DateTime>();
            // The month is compared exactly as given. Unlike Od and Do, a month of -1 is not
            // widened to the whole year, so it matches no lists.
            foreach (DataRow r in baza.PolDajDT_DA("select distinct DataWyplaty from KPWyplatyRejestr where OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy<>0 AND DataWyplaty IS NOT NULL order by DataWyplaty",
                Razem(P(okresO, DbType.Int32), P(rejestrLP, DbType.AnsiStringFixedLength), P(rm.Rok, DbType.Int32), P(rm.Miesiac, DbType.Int32))).Rows)
                l.Add(Convert.ToDateTime(r[0]));
            return l.ToArray();
        }

        /// <summary>
        /// Shared by the three DajWaluty methods. It takes their condition and parameters and
        /// returns sorted distinct currency codes from lists other than list 0, leaving out NULL
        /// codes.
        /// </summary>
        private static string[] Waluty(string warunek, object[] parametry)
        {
            List<string> l = new List<string>();
            foreach (DataRow r in baza.PolDajDT_DA("select distinct SyWaluty from KPWyplatyRejestr where NrListy<>0 AND SyWaluty IS NOT NULL AND " + warunek + " order by SyWaluty", parametry).Rows)
                l.Add(Convert.ToString(r[0]).Trim());
            return l.ToArray();
        }

        /// <summary>Różne waluty list rejestru z datą wypłaty.</summary>
        public static string[] DajWalutyListPlacDlaRejestruIDatyWyplatyBezListy0(char rejestrLP, DateTime dataWyplaty)
        {
            // The date is cut to midnight and matched exactly, as in
            // DajListyPlacDlaRejestruDatyWyplatyBezListy0.
            return Waluty("RejestrLP=@0 AND DataWyplaty=@1", Razem(P(rejestrLP, DbType.AnsiStringFixedLength), P(dataWyplaty.Date, DbType.DateTime)));
        }

        /// <summary>Różne waluty list rejestru z miesiąca obrachunku.</summary>
        public static string[] DajWalutyListPlacDlaRejestruIMcaObrachBezListy0(char rejestrLP, Infra.Typy.RokMiesiac rm)
        {
            // Uses the accounting month. A month of -1 covers the whole year through Od and Do.
            return Waluty("RejestrLP=@0 AND " + WarunekMiesiecy("RokObrach", "McObrach", 1, 2), Razem(P(rejestrLP, DbType.AnsiStringFixedLength), P(Od(rm), DbType.Int32), P(Do(rm), DbType.Int32)));
        }

        /// <summary>Różne waluty list rejestru z datą wypłaty w miesiącu.</summary>
        public static string[] DajWalutyListPlacDlaRejestruIMcaWyplatyBezListy0(char rejestrLP, Infra.Typy.RokMiesiac rm)
        {
            // Uses the month of the payment date, so lists with a NULL DataWyplaty never
            // contribute a currency.
            return Waluty("RejestrLP=@0 AND " + WarunekMiesiecy("Year(DataWyplaty)", "Month(DataWyplaty)", 1, 2), Razem(P(rejestrLP, DbType.AnsiStringFixedLength), P(Od(rm), DbType.Int32), P(Do(rm), DbType.Int32)));
        }

        /// <summary>Dowolna (pierwsza) otwarta lista płac miesiąca obrachunku okresu; brak - null.</summary>
        public static KPWyplatyRejestr DajDowolnyRejestrOtwartejListyPlac(int okresO, int rok, int mies)
        {
            // A list counts as open while DataZamkniecia is NULL. With the sort by RejestrLP then
            // NrListy, the first row is the open list with the lowest register and lowest number.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPWyplatyRejestr where OkresO=@0 AND RokObrach=@1 AND McObrach=@2 AND NrListy<>0 AND DataZamkniecia IS NULL order by RejestrLP, NrListy",
                Razem(P(okresO, DbType.Int32), P(rok, DbType.Int32), P(mies, DbType.Int32)));
            // Only the first row is converted; when no list is open the method returns null.
            return dt.Rows.Count == 0 ? null : DataRow2KPWyplatyRejestr(dt.Rows[0]);
        }

        /// <summary>Listy rejestru z miesiąca obrachunku okresu do tabeli KPWyplatyRejestr zbioru danych, z liczbą
        /// przelewów dopuszczonych do HB (KPWyplatyPrzelewyIleDostepnyDoHB) i najwyższym etapem składników
        /// (KPWyplatySkladnikiMaxEtap, tekst).</summary>
        public static void DajWszystkoOkresRejestrRokMcMod(int okresO, char rejestrLP, Infra.Typy.RokMiesiac rm, DataSet ds)
        {
            // Adds the "r." alias to every column of Kolumny. The literal "r." covers the first
            // name and Replace covers the rest, for example "OkresO, RejestrLP" becomes "r.OkresO,
            // r.RejestrLP". Two correlated subqueries on the full key add a count of HB-enabled
            // transfers and the highest component stage. There is no NrListy<>0 filter here, so
            // list 0 is included.
            baza.PolDajDS_DA("select r." + Kolumny.Replace(", ", ", r.") +
                ", (select count(*) from KPWyplatyPrzelewy p where p.OkresO=r.OkresO AND p.RejestrLP=r.RejestrLP AND p.RokObrach=r.RokObrach AND p.McObrach=r.McObrach AND p.NrListy=r.NrListy AND p.DostepnyDlaHB=1) KPWyplatyPrzelewyIleDostepnyDoHB" +
                ", (select max(s.PochodzenieEtap + 0) from KPWyplatySkladniki s where s.OkresO=r.OkresO AND s.RejestrLP=r.RejestrLP AND s.RokObrach=r.RokObrach AND s.McObrach=r.McObrach AND s.NrListy=r.NrListy) KPWyplatySkladnikiMaxEtap" +
                " from KPWyplatyRejestr r where r.OkresO=@0 AND r.RejestrLP=@1 AND r.RokObrach=@2 AND r.McObrach=@3 order by r.NrListy",
                "KPWyplatyRejestr", ds, Razem(P(okresO, DbType.Int32), P(rejestrLP, DbType.AnsiStringFixedLength), P(rm.Rok, DbType.Int32), P(rm.Miesiac, DbType.Int32)));
        }

        /// <summary>Kolejny numer listy rejestru w miesiącu obrachunku (największy + 1; brak list - 1).</summary>
        public static int DajKolejnyNrListy(char rejestrLP, Infra.Typy.RokMiesiac rm)
        {
            // Not limited to one OkresO, and list 0 counts toward the maximum. With lists 1, 2 and
            // 5 the result is 6. With only list 0, or with no lists at all, it is 1.
            return baza.PolDajInt("select coalesce(max(NrListy), 0) + 1 from KPWyplatyRejestr where RejestrLP=@0 AND RokObrach=@1 AND McObrach=@2",
                Razem(P(rejestrLP, DbType.AnsiStringFixedLength), P(rm.Rok, DbType.Int32), P(rm.Miesiac, DbType.Int32)));
        }

        /// <summary>Czy jest lista rejestru o numerze w miesiącu obrachunku (w dowolnym okresie).</summary>
        public static bool CzyIstniejeBezOkresu(char rejestrLP, int rokObrach, int mcObrach, int nrListy)
        {
            // Ignores OkresO, so a number used in any period counts as taken.
            return baza.PolDajInt("select count(*) from KPWyplatyRejestr where RejestrLP=@0 AND RokObrach=@1 AND McObrach=@2 AND NrListy=@3",
                Razem(P(rejestrLP, DbType.AnsiStringFixedLength), P(rokObrach, DbType.Int32), P(mcObrach, DbType.Int32), P(nrListy, DbType.Int32))) > 0;
        }

        /// <summary>Waluta listy; brak listy - null.</summary>
        public static string DajSyWaluty(int okresO, char rejestrLP, Infra.Typy.RokMiesiac rm, int nrListy)
        {
            // Reuses the full-key lookup with the month parts of rm taken as they are.
            KPWyplatyRejestr r = DajObiekt(okresO, rejestrLP, rm.Rok, rm.Miesiac, nrListy);
            // A list whose SyWaluty column is NULL returns "" here, not null. The converter keeps
            // the default in that case, so null means only that the list is missing.
            return r == null ? null : r.syWaluty;
        }

        /// <summary>Czy lista jest zamknięta (ma datę zamknięcia); brak listy - nie.</summary>
        public static bool DajCzyListaZamknieta(int okresO, char rejestrLP, Infra.Typy.RokMiesiac rm, int nrListy)
        {
            // Same key lookup as DajSyWaluty, so a month of -1 finds no list.
            KPWyplatyRejestr r = DajObiekt(okresO, rejestrLP, rm.Rok, rm.Miesiac, nrListy);
            // A list is closed only when it has a closing date. A missing list counts as not
            // closed.
            return r != null && r.dataZamkniecia.HasValue;
        }

        /// <summary>Lista rejestru o numerze w miesiącu obrachunku (w dowolnym okresie, najnowszy okres); brak - null.</summary>
        public static KPWyplatyRejestr DajObiektBezOkresu(char rejestrLP, int rokObrach, int mcObrach, int nrListy)
        {
            // Without OkresO several rows can match. Sorting by OkresO in descending order makes
            // the first row the one from the highest period.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPWyplatyRejestr where RejestrLP=@0 AND RokObrach=@1 AND McObrach=@2 AND NrListy=@3 order by OkresO desc",
                Razem(P(rejestrLP, DbType.AnsiStringFixedLength), P(rokObrach, DbType.Int32), P(mcObrach, DbType.Int32), P(nrListy, DbType.Int32)));
            // Only that highest-period row is converted; an empty result gives null.
            return dt.Rows.Count == 0 ? null : DataRow2KPWyplatyRejestr(dt.Rows[0]);
        }

        /// <summary>Etap listy = najwyższy etap osób listy (KPWyplatyOsoby.Etap; brak osób - 0).</summary>
        public static void AktualizujEtapRejestru(int okresO, char rejestrLP, Infra.Typy.RokMiesiac rm, int nrListy)
        {
            // The five key triples are built once and shared by the reading query and the update,
            // so both address the same list.
            object[] klucz = Razem(P(okresO, DbType.Int32), P(rejestrLP, DbType.AnsiStringFixedLength), P(rm.Rok, DbType.Int32), P(rm.Miesiac, DbType.Int32), P(nrListy, DbType.Int32));
            // Etap+0 makes the column numeric for max. When the list has no rows in
            // KPWyplatyOsoby, coalesce turns the NULL maximum into 0.
            int etap = baza.PolDajInt("select coalesce(max(Etap + 0), 0) from KPWyplatyOsoby where OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy=@4", klucz);
            // Razem adds the new stage after the five key values, which places it at @5 as the SET
            // clause expects.
            baza.PolBezW("update KPWyplatyRejestr set Etap=@5 where OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy=@4", Razem(klucz, P(etap, DbType.Int32)));
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            // The 23 placeholders follow the order of Kolumny, which ends with DataPrzekazFK and
            // OperPrzekazFK, matching the last two triples. Etap text becomes an integer, and an
            // empty or null value becomes NULL.
            baza.PolBezW("insert into KPWyplatyRejestr (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22)",
                Razem(P(okresO, DbType.Int32), P(rejestrLP, DbType.AnsiStringFixedLength), P(rokObrach, DbType.Int32), P(mcObrach, DbType.Int32), P(nrListy, DbType.Int32), P(tytulListy, DbType.AnsiString), P(opis, DbType.AnsiString), P(string.IsNullOrEmpty(etap) ? (object)null : int.Parse(etap), DbType.Int32), P(dataWyplaty, DbType.DateTime), P(wzorzec, DbType.AnsiString), P(syWaluty, DbType.AnsiString), P(dataZamkniecia, DbType.DateTime), P(operZamyka, DbType.AnsiString), P(dataOtwarcia, DbType.DateTime), P(operOtwiera, DbType.AnsiString), P(dataObliczenia, DbType.DateTime), P(operOblicza, DbType.AnsiString), P(dataZatwierdzenia, DbType.DateTime), P(operZatwierdza, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime), P(dataPrzekazFK, DbType.DateTime), P(operPrzekazFK, DbType.AnsiString)));
            // Returns true in every case without checking how many rows were written.
            return true;
        }

        /// <summary>Zapisuje pola wiersza o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            // The key is used only in the WHERE clause, so the key fields cannot be changed here.
            // If a key field on the object is changed, the update targets a different row, or
            // none. Every other column, including a NULL stage, is overwritten from the object.
            baza.PolBezW("update KPWyplatyRejestr set TytulListy=@5, Opis=@6, Etap=@7, DataWyplaty=@8, Wzorzec=@9, SyWaluty=@10, DataZamkniecia=@11, OperZamyka=@12, DataOtwarcia=@13, OperOtwiera=@14, DataObliczenia=@15, OperOblicza=@16, DataZatwierdzenia=@17, OperZatwierdza=@18, Oper=@19, DataCzas=@20, DataPrzekazFK=@21, OperPrzekazFK=@22 where OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy=@4",
                Razem(P(okresO, DbType.Int32), P(rejestrLP, DbType.AnsiStringFixedLength), P(rokObrach, DbType.Int32), P(mcObrach, DbType.Int32), P(nrListy, DbType.Int32), P(tytulListy, DbType.AnsiString), P(opis, DbType.AnsiString), P(string.IsNullOrEmpty(etap) ? (object)null : int.Parse(etap), DbType.Int32), P(dataWyplaty, DbType.DateTime), P(wzorzec, DbType.AnsiString), P(syWaluty, DbType.AnsiString), P(dataZamkniecia, DbType.DateTime), P(operZamyka, DbType.AnsiString), P(dataOtwarcia, DbType.DateTime), P(operOtwiera, DbType.AnsiString), P(dataObliczenia, DbType.DateTime), P(operOblicza, DbType.AnsiString), P(dataZatwierdzenia, DbType.DateTime), P(operZatwierdza, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime), P(dataPrzekazFK, DbType.DateTime), P(operPrzekazFK, DbType.AnsiString)));
            // Returns true whether or not any row matched the key.
            return true;
        }

        /// <summary>Usuwa wiersz o kluczu obiektu.</summary>
        public void Usun()
        {
            // Deletes by the object's five key fields, so they must hold the key of the loaded
            // row.
            baza.PolBezW("delete from KPWyplatyRejestr where OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy=@4",
                Razem(P(okresO, DbType.Int32), P(rejestrLP, DbType.AnsiStringFixedLength), P(rokObrach, DbType.Int32), P(mcObrach, DbType.Int32), P(nrListy, DbType.Int32)));
        }
    }
}
