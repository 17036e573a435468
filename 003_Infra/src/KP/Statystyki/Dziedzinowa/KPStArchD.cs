// Klasa dziedzinowa tabeli KPStArchD: naliczenie statystyk zatrudnienia na dzień (nagłówek; wiersze
// w KPStZatrD). Brakowała w częściach; metody z wywołań CntrlKPStatystyki.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;
using Infra.KP.Statystyki.DataSety;

namespace Infra.KP.Statystyki.Dziedzinowa
{
    /// <summary>
    /// KPStArchD keeps one header row per SySlow and day, keyed by SySlow plus DataStanu. All
    /// members are static except Usun, and all of them go through the shared baza. SetBaza must run
    /// before any query, because baza starts as null and a call on it would throw
    /// NullReferenceException.
    /// </summary>
    [InitDb]
    public class KPStArchD
    {
        private static DostepBd baza = null;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>
        /// The one column list used by DajObiekt and both dataset loaders, so every query returns
        /// the same columns. DajObiekt reads the columns by name, not by position.
        /// </summary>
        internal const string Kolumny = "SySlow, DataStanu, OkresO, Oper, DataCzas";

        public string sySlow;
        public DateTime dataStanu;
        public int? okresO;
        public string oper;
        public DateTime? dataCzas;

        public static bool CzyIstnieje(string sySlow, DateTime dataStanu)
        {
            // The key is the day alone. .Date drops any time part, so a DataStanu of 14:30 matches
            // the header saved for that day.
            return baza.PolDajInt("select count(*) from KPStArchD where SySlow=@0 AND DataStanu=@1",
                sySlow, DbType.AnsiString, 20, dataStanu.Date, DbType.DateTime, 8) > 0;
        }

        /// <summary>Naliczenie jest aktualne, gdy po nim nie zmieniono umów ani warunków zatrudnienia.</summary>
        public static bool CzyStatystykaAktualna(string sySlow, DateTime dataStanu)
        {
            // The header is read first because its DataCzas is the moment the statistics were
            // computed. No header, or a null DataCzas (CzyBezZmianPo returns false for it), gives
            // false. Unlike the monthly check, OkresO is not compared here.
            KPStArchD rec = DajObiekt(sySlow, dataStanu);
            return rec != null && KPStArchS.CzyBezZmianPo(rec.dataCzas);
        }

        public static KPStArchD DajObiekt(string sySlow, DateTime dataStanu)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPStArchD where SySlow=@0 AND DataStanu=@1",
                sySlow, DbType.AnsiString, 20, dataStanu.Date, DbType.DateTime, 8);
            // No header for the key gives null, which CzyStatystykaAktualna treats as not
            // computed.
            if (dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            // Nullable columns become null on DBNull. Oper uses 'as string', so a DBNull there
            // also gives null rather than an exception.
            return new KPStArchD {
                sySlow = r["SySlow"].ToString(), dataStanu = Convert.ToDateTime(r["DataStanu"]),
                okresO = r["OkresO"] == DBNull.Value ? (int?)null : Convert.ToInt32(r["OkresO"]),
                oper = r["Oper"] as string, dataCzas = r["DataCzas"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(r["DataCzas"])
            };
        }

        public static DSKPStArchD DajWszystkoOkresO(DSKPStArchD ds, int okresO)
        {
            // Rows come ordered by day, so the selection grid lists the headers of a period in
            // order.
            baza.PolDajDS_DA("select " + Kolumny + " from KPStArchD where OkresO=@0 order by DataStanu", "KPStArchD", ds, okresO, DbType.Int32, 4);
            return ds;
        }

        public static DSKPStArchD DajWszystkoZPrzedzialu(DSKPStArchD ds, DateTime dataOd, DateTime dataDo)
        {
            // The range includes both ends (between), and both bounds are cut to the day, so times
            // on dataOd and dataDo do not narrow it.
            baza.PolDajDS_DA("select " + Kolumny + " from KPStArchD where DataStanu between @0 AND @1 order by DataStanu", "KPStArchD", ds,
                dataOd.Date, DbType.DateTime, 8, dataDo.Date, DbType.DateTime, 8);
            return ds;
        }

        public bool Usun()
        {
            // Only the header is deleted. The day's rows are removed separately by
            // KPStZatrD.UsunNaliczenia and KPStZatrSoD.UsunNaliczenia. The result is true whatever
            // number of rows matched.
            baza.PolBezW("delete from KPStArchD where SySlow=@0 AND DataStanu=@1", sySlow, DbType.AnsiString, 20, dataStanu, DbType.DateTime, 8);
            return true;
        }
    }
}
