// Klasa dziedzinowa tabeli KPStZatrS: umowa w stanie zatrudnienia miesiąca od DataZmiany, z liczbą
// dni umowy w miesiącu (procedura KPGenStanZatrMc). Brakowała w częściach; metody z wywołań
// CntrlKPStatystyki, FrmWarunkiPrezentacjiImienne, PFRON i KPZATR.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Infra.Bazy;
using Infra.Formy;
using Infra.KP.Statystyki.DataSety;

namespace Infra.KP.Statystyki.Dziedzinowa
{
    /// <summary>
    /// KPStZatrS reads the monthly state rows, one per contract and DataZmiany within a month, for
    /// summing, per-person views and average headcounts. It also turns a row into an object,
    /// deletes a month's rows and moves PodstDodat changes into them. Queries go through the static
    /// baza, set by SetBaza.
    /// </summary>
    [InitDb]
    public class KPStZatrS
    {
        private static DostepBd baza = null;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>
        /// IFNULL turns a null DniEtatoChoroby into 0, so DataRow2KPStZatrS never sees DBNull there
        /// for rows read with this list.
        /// </summary>
        private const string Kolumny = "SySlow, LpNaliczenia, NrEwid, TypUmowy, NrUmowy, DataZmiany, PodstDodat, StatusZatr, Plec, Wiek, EmRen, KodUmowy,"
            + " StatusUmowy, KodZwoln, KodZawiesz, KodInwal, KodWykszt, KodWyksztGUS, KodZawodu, KodZawoduGUS, Zaklad, Komorka, StanowPr, RodzStanPr,"
            + " SysWynagr, MiejsceWyplaty, Etat, DniEtatoPrac, IFNULL(DniEtatoChoroby,0) DniEtatoChoroby";

        public string sySlow, nrUmowy, plec, emRen, kodUmowy, statusUmowy, kodZwoln, kodZawiesz, kodInwal, kodWykszt, kodWyksztGUS, kodZawodu,
            kodZawoduGUS, zaklad, komorka, stanowPr, rodzStanPr, sysWynagr, miejsceWyplaty, etat;
        public int? lpNaliczenia, nrEwid, wiek;
        public char? typUmowy, podstDodat, statusZatr;
        public DateTime? dataZmiany;
        public decimal? dniEtatoPrac, dniEtatoChoroby;

        /// <summary>
        /// A shared select prefix for both summing queries. It ends with ", " so each caller
        /// appends its own structure columns and FROM clause. Etat defaults to '000/001' and
        /// DniEtatoPrac to 0 when null.
        /// </summary>
        private const string ZSumowania = "select z.SySlow, z.LpNaliczenia, z.NrEwid, z.NrUmowy, z.DataZmiany, " + KPStZatrD.KolumnyAtrybutow
            + ", IFNULL(z.Etat,'000/001') Etat, IFNULL(z.DniEtatoPrac,0) DniEtatoPrac, ";

        public static void DajWszystkoDoSumowaniaBezSO(DSDaneSumowanieMiesieczne ds, int lpNaliczenia, string sySlow, string status, bool uwzglednijUmowyCywilnoprawne)
        {
            // The constant structure columns match the joined variant's layout. The rows are
            // ordered by person, contract and DataZmiany, so the changes of one contract come one
            // after another in time order. The status is always passed as @2.
            baza.PolDajDS_DA(ZSumowania + "0 LpPrez, '' AdresPop, '' SySlowElem, '' KodElem from KPStZatrS z where z.SySlow=@0 AND z.LpNaliczenia=@1"
                + KPStZatrD.Warunki(status, uwzglednijUmowyCywilnoprawne, 2) + " order by z.NrEwid, z.TypUmowy, z.NrUmowy, z.DataZmiany", "KPStZatrS", ds,
                sySlow, DbType.AnsiString, 20, lpNaliczenia, DbType.Int32, 4, status ?? "", DbType.AnsiString, 1);
        }

        public static void DajWszystkoDoSumowania(DSDaneSumowanieMiesieczne ds, int lpNaliczenia, string sySlow, string status, int nrDef, bool uwzglednijUmowyCywilnoprawne)
        {
            // The join also matches DataZmiany, so each state period is paired with its own
            // assignment for nrDef. Being an inner join, it drops rows without one. nrDef is @3,
            // after the always-passed status.
            baza.PolDajDS_DA(ZSumowania + "IFNULL(so.LpPrez,0) LpPrez, IFNULL(so.AdresPop,'') AdresPop, so.SySlowElem, IFNULL(so.KodElem,'') KodElem"
                + " from KPStZatrS z join KPStZatrSoS so on so.SySlow=z.SySlow AND so.LpNaliczenia=z.LpNaliczenia AND so.NrEwid=z.NrEwid AND so.TypUmowy=z.TypUmowy"
                + " AND so.NrUmowy=z.NrUmowy AND so.DataZmiany=z.DataZmiany AND so.NrDef=@3 where z.SySlow=@0 AND z.LpNaliczenia=@1"
                + KPStZatrD.Warunki(status, uwzglednijUmowyCywilnoprawne, 2), "KPStZatrS", ds,
                sySlow, DbType.AnsiString, 20, lpNaliczenia, DbType.Int32, 4, status ?? "", DbType.AnsiString, 1, nrDef, DbType.Int32, 4);
        }

        /// <summary>Wiersze umów osoby danego typu i rodzaju (podstawowa/dodatkowa) w miesiącu; tabela "KPStZatrS" w ds.</summary>
        public static DataSet DajWszystkoLpNaliczeniaNrEwid(string sySlow, int lpNaliczenia, int nrEwid, char typUmowy, char podstDodat, DataSet ds)
        {
            // The rows are ordered by DataZmiany, giving one contract's changes in the month in
            // time order. The result is whatever PolDajDS_DA returns for ds.
            return baza.PolDajDS_DA("select " + Kolumny + " from KPStZatrS where SySlow=@0 AND LpNaliczenia=@1 AND NrEwid=@2 AND TypUmowy=@3 AND PodstDodat=@4 order by DataZmiany",
                "KPStZatrS", ds, sySlow, DbType.AnsiString, 20, lpNaliczenia, DbType.Int32, 4, nrEwid, DbType.Int32, 4,
                typUmowy.ToString(), DbType.AnsiStringFixedLength, 1, podstDodat.ToString(), DbType.AnsiStringFixedLength, 1);
        }

        /// <summary>Wiersze miesiąca o statusie zatrudnienia (pusty - każdy), w kolejności osoby, umowy i daty zmiany.</summary>
        public static DataSet DajWszystkoSySlowLpNaliczStatusZatr(DataSet ds, int lpNaliczenia, string sySlow, string statusZatr)
        {
            // Passing true to Warunki means no TypUmowy filter, so civil-law contracts are
            // included and only the status can narrow the rows.
            return baza.PolDajDS_DA("select " + Kolumny + " from KPStZatrS z where z.SySlow=@0 AND z.LpNaliczenia=@1" + KPStZatrD.Warunki(statusZatr, true, 2)
                + " order by z.NrEwid, z.PodstDodat, z.TypUmowy, z.NrUmowy, z.DataZmiany", "KPStZatrS", ds,
                sySlow, DbType.AnsiString, 20, lpNaliczenia, DbType.Int32, 4, statusZatr ?? "", DbType.AnsiString, 1);
        }

        /// <summary>
        /// Średnia liczba osób w każdym naliczonym miesiącu od lpOd do lpDo: dni umów danego typu i rodzaju
        /// w miesiącu podzielone przez liczbę dni miesiąca (Item1 - LpNaliczenia, Item2 - średnia).
        /// </summary>
        public static List<Tuple<int, decimal>> DajLiczbeOsobDlaPrzedzialuLpNaliczenia(string sySlow, int lpOd, int lpDo, char typUmowy, char podstDodat, bool uwzglednijZawieszonych)
        {
            // DniEtatoPrac is summed per month, with nulls as 0. A month with no matching rows has
            // no group, so it is absent from the list rather than given as 0.
            DataTable dt = baza.PolDajDT_DA("select LpNaliczenia, SUM(IFNULL(DniEtatoPrac,0)) Dni from KPStZatrS where SySlow=@0 AND LpNaliczenia between @1 AND @2"
                + " AND TypUmowy=@3 AND PodstDodat=@4" + (uwzglednijZawieszonych ? "" : " AND IFNULL(StatusUmowy,'')<>'Z'") + " group by LpNaliczenia order by LpNaliczenia",
                sySlow, DbType.AnsiString, 20, lpOd, DbType.Int32, 4, lpDo, DbType.Int32, 4,
                typUmowy.ToString(), DbType.AnsiStringFixedLength, 1, podstDodat.ToString(), DbType.AnsiStringFixedLength, 1);
            List<Tuple<int, decimal>> wynik = new List<Tuple<int, decimal>>();
            foreach (DataRow r in dt.Rows)
            {
                int lp = Convert.ToInt32(r["LpNaliczenia"]);
                // The year is lp/100 and the month lp%100. For example, a February of a leap year
                // gives 29 days. An lp whose last two digits are not 1 to 12 makes GetDaysInMonth
                // throw ArgumentOutOfRangeException.
                int dniMiesiaca = CultureInfo.InvariantCulture.Calendar.GetDaysInMonth(lp / 100, lp % 100);
                // Decimal division keeps fractions. For example, 58 summed days in a 29-day month
                // gives 2, and 45 days in a 30-day month gives 1.5.
                wynik.Add(Tuple.Create(lp, Convert.ToDecimal(r["Dni"]) / dniMiesiaca));
            }
            return wynik;
        }

        /// <summary>
        /// The row must have every column read below, as the Kolumny list supplies. A missing
        /// column makes the indexer throw.
        /// </summary>
        public static KPStZatrS DataRow2KPStZatrS(DataRow r)
        {
            Func<string, string> s = k => r[k] == DBNull.Value ? null : Convert.ToString(r[k]);
            Func<string, int?> i = k => r[k] == DBNull.Value ? (int?)null : Convert.ToInt32(r[k]);
            // Takes the first character of the text. For example, "P" gives 'P', while DBNull or
            // an empty string gives null.
            Func<string, char?> c = k => string.IsNullOrEmpty(s(k)) ? (char?)null : s(k)[0];
            return new KPStZatrS {
                sySlow = s("SySlow"), lpNaliczenia = i("LpNaliczenia"), nrEwid = i("NrEwid"), typUmowy = c("TypUmowy"), nrUmowy = s("NrUmowy"),
                dataZmiany = r["DataZmiany"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(r["DataZmiany"]), podstDodat = c("PodstDodat"),
                statusZatr = c("StatusZatr"), plec = s("Plec"), wiek = i("Wiek"), emRen = s("EmRen"), kodUmowy = s("KodUmowy"), statusUmowy = s("StatusUmowy"),
                kodZwoln = s("KodZwoln"), kodZawiesz = s("KodZawiesz"), kodInwal = s("KodInwal"), kodWykszt = s("KodWykszt"), kodWyksztGUS = s("KodWyksztGUS"),
                kodZawodu = s("KodZawodu"), kodZawoduGUS = s("KodZawoduGUS"), zaklad = s("Zaklad"), komorka = s("Komorka"), stanowPr = s("StanowPr"),
                rodzStanPr = s("RodzStanPr"), sysWynagr = s("SysWynagr"), miejsceWyplaty = s("MiejsceWyplaty"), etat = s("Etat"),
                dniEtatoPrac = r["DniEtatoPrac"] == DBNull.Value ? (decimal?)null : Convert.ToDecimal(r["DniEtatoPrac"]),
                dniEtatoChoroby = r["DniEtatoChoroby"] == DBNull.Value ? (decimal?)null : Convert.ToDecimal(r["DniEtatoChoroby"])
            };
        }

        public static void UsunNaliczenia(string sySlow, int lpNaliczenia)
        {
            // Deletes all rows of the month. Its header and structure assignments are deleted by
            // KPStArchS and KPStZatrSoS.
            baza.PolBezW("delete from KPStZatrS where SySlow=@0 AND LpNaliczenia=@1", sySlow, DbType.AnsiString, 20, lpNaliczenia, DbType.Int32, 4);
        }

        /// <summary>Przenosi zmianę umowy podstawowej/dodatkowej do naliczonych stanów miesięcy.</summary>
        public static void ZmienPodstDodat(int nrEwid, char typUmowy, string nrUmowy, char podstDodat)
        {
            // Not limited to one SySlow or month, so every stored month holding this contract is
            // updated.
            baza.PolBezW("update KPStZatrS set PodstDodat=@3 where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2", nrEwid, DbType.Int32, 4,
                typUmowy.ToString(), DbType.AnsiStringFixedLength, 1, nrUmowy, DbType.AnsiString, 20, podstDodat.ToString(), DbType.AnsiStringFixedLength, 1);
        }
    }
}
