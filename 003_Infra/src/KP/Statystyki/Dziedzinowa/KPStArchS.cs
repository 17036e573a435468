// Klasa dziedzinowa tabeli KPStArchS: naliczenie statystyk zatrudnienia za miesiąc (LpNaliczenia =
// rok*100+miesiąc; wiersze w KPStZatrS). Brakowała w częściach; metody z wywołań CntrlKPStatystyki.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;
using Infra.KP.Statystyki.DataSety;

namespace Infra.KP.Statystyki.Dziedzinowa
{
    /// <summary>
    /// KPStArchS keeps one header row per SySlow and LpNaliczenia for a monthly computation. It
    /// shares the static baza pattern of KPStArchD: SetBaza first, then any call.
    /// </summary>
    [InitDb]
    public class KPStArchS
    {
        private static DostepBd baza = null;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        internal const string Kolumny = "SySlow, LpNaliczenia, Rok, Miesiac, OkresO, Oper, DataCzas";

        public string sySlow;
        public int lpNaliczenia;
        public int? rok, miesiac, okresO;
        public string oper;
        public DateTime? dataCzas;

        public static bool CzyIstnieje(string sySlow, int lpNaliczenia)
        {
            // LpNaliczenia is the whole key within a SySlow; Rok and Miesiac are not queried.
            return baza.PolDajInt("select count(*) from KPStArchS where SySlow=@0 AND LpNaliczenia=@1",
                sySlow, DbType.AnsiString, 20, lpNaliczenia, DbType.Int32, 4) > 0;
        }

        /// <summary>Aktualne: naliczone w okresie okresO i bez zmian umów i warunków zatrudnienia po nim.</summary>
        public static bool CzyStatystykaAktualna(string sySlow, int rok, int miesiac, int okresO)
        {
            // The key is built as rok*100+miesiac. For example, miesiac 3 of year R gives R*100+3,
            // so keys sort by month within a year and by year across years.
            KPStArchS rec = DajObiekt(sySlow, rok * 100 + miesiac);
            // okresO is int?, so a header with a null OkresO never equals the given okresO and the
            // result is false. A header from another OkresO is also treated as stale, even when
            // nothing changed after it.
            return rec != null && rec.okresO == okresO && CzyBezZmianPo(rec.dataCzas);
        }

        /// <summary>Czy po chwili naliczenia nie zapisano umowy, zmiany warunków zatrudnienia ani danych osoby.</summary>
        internal static bool CzyBezZmianPo(DateTime? dataCzas)
        {
            // Without a computation time, later changes cannot be ruled out, so a null DataCzas
            // counts as stale.
            if (dataCzas == null) return false;
            // The three counts are added together, so a single row newer than dataCzas in any one
            // of KPKUPiC, KPKHP or XKOP makes the sum nonzero and the result false. All three
            // subqueries share the one @0 parameter.
            return baza.PolDajInt("select (select count(*) from KPKUPiC where DataCzas > @0) + (select count(*) from KPKHP where DataCzas > @0)"
                + " + (select count(*) from XKOP where DataCzas > @0)", dataCzas.Value, DbType.DateTime, 8) == 0;
        }

        public static KPStArchS DajObiekt(string sySlow, int lpNaliczenia)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPStArchS where SySlow=@0 AND LpNaliczenia=@1",
                sySlow, DbType.AnsiString, 20, lpNaliczenia, DbType.Int32, 4);
            if (dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            // The helper maps DBNull to null for the nullable int fields Rok, Miesiac and OkresO.
            Func<string, int?> i = k => r[k] == DBNull.Value ? (int?)null : Convert.ToInt32(r[k]);
            return new KPStArchS {
                sySlow = r["SySlow"].ToString(), lpNaliczenia = Convert.ToInt32(r["LpNaliczenia"]), rok = i("Rok"), miesiac = i("Miesiac"),
                okresO = i("OkresO"), oper = r["Oper"] as string, dataCzas = r["DataCzas"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(r["DataCzas"])
            };
        }

        public static DSKPStArchS DajWszystkoOkresO(DSKPStArchS ds, int okresO)
        {
            // Ordering by LpNaliczenia lists the months in order, because of how the key is built.
            baza.PolDajDS_DA("select " + Kolumny + " from KPStArchS where OkresO=@0 order by LpNaliczenia", "KPStArchS", ds, okresO, DbType.Int32, 4);
            return ds;
        }

        public bool Usun()
        {
            // Deletes only the header; the month's rows in KPStZatrS and KPStZatrSoS are deleted
            // by their own UsunNaliczenia.
            baza.PolBezW("delete from KPStArchS where SySlow=@0 AND LpNaliczenia=@1", sySlow, DbType.AnsiString, 20, lpNaliczenia, DbType.Int32, 4);
            return true;
        }
    }
}
