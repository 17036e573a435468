// Klasa dziedzinowa tabeli KPStZatrD: umowa w stanie zatrudnienia na dzień (naliczana procedurą
// KPGenStanZatrData). Brakowała w częściach; metody z wywołań CntrlKPStatystyki, PFRON i KPZATR.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;
using Infra.KP.Statystyki.DataSety;

namespace Infra.KP.Statystyki.Dziedzinowa
{
    /// <summary>
    /// KPStZatrD reads and changes the per-contract rows of a day's employment state: it loads them
    /// for summing, counts persons, deletes them and moves PodstDodat changes into them. All access
    /// goes through the static baza, which SetBaza must set first.
    /// </summary>
    [InitDb]
    public class KPStZatrD
    {
        private static DostepBd baza = null;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Kolumny wiersza do sumowania (DSDaneSumowanieDzienne.KPStZatrD); teksty bez NULL.</summary>
        internal const string KolumnyAtrybutow = "z.PodstDodat, z.StatusZatr, IFNULL(z.Plec,'') Plec, IFNULL(z.Wiek,0) Wiek, IFNULL(z.EmRen,'') EmRen, z.TypUmowy,"
            + " IFNULL(z.KodUmowy,'') KodUmowy, IFNULL(z.StatusUmowy,'') StatusUmowy, IFNULL(z.KodZwoln,'') KodZwoln, IFNULL(z.KodZawiesz,'') KodZawiesz,"
            + " IFNULL(z.KodInwal,'') KodInwal, IFNULL(z.KodWykszt,'') KodWykszt, IFNULL(z.KodWyksztGUS,'') KodWyksztGUS, IFNULL(z.KodZawodu,'') KodZawodu,"
            + " IFNULL(z.KodZawoduGUS,'') KodZawoduGUS, IFNULL(z.Zaklad,'') Zaklad, IFNULL(z.Komorka,'') Komorka, IFNULL(z.StanowPr,'') StanowPr,"
            + " IFNULL(z.RodzStanPr,'') RodzStanPr, IFNULL(z.SysWynagr,'') SysWynagr, IFNULL(z.MiejsceWyplaty,'') MiejsceWyplaty";

        /// <summary>Warunek statusu zatrudnienia (pusty - każdy) i umów cywilnoprawnych (bez nich - tylko umowy o pracę).</summary>
        internal static string Warunki(string status, bool uwzglednijUmowyCywilnoprawne, int nrParStatusu)
        {
            // nrParStatusu must equal the position of the status value in the caller's parameter
            // list. For example, status "A", true and 2 give " AND z.StatusZatr=@2"; status null,
            // false and 2 give only " AND z.TypUmowy='1'".
            return (string.IsNullOrEmpty(status) ? "" : " AND z.StatusZatr=@" + nrParStatusu) + (uwzglednijUmowyCywilnoprawne ? "" : " AND z.TypUmowy='1'");
        }

        public static void DajWszystkoDoSumowaniaBezSO(DSDaneSumowanieDzienne ds, DateTime dataStanu, string sySlow, string status, bool uwzglednijUmowyCywilnoprawne)
        {
            // The constant LpPrez, AdresPop, SySlowElem and KodElem columns give the rows the same
            // layout as the joined variant, so both can fill the same dataset table. The status is
            // always sent as @2 (an empty string when null), even when Warunki leaves it out of
            // the text.
            baza.PolDajDS_DA("select z.SySlow, z.DataStanu, z.NrEwid, z.NrUmowy, " + KolumnyAtrybutow + ", z.Etat, IFNULL(z.EtatDec,0) EtatDec,"
                + " 0 LpPrez, '' AdresPop, '' SySlowElem, '' KodElem from KPStZatrD z where z.SySlow=@0 AND z.DataStanu=@1"
                + Warunki(status, uwzglednijUmowyCywilnoprawne, 2), "KPStZatrD", ds,
                sySlow, DbType.AnsiString, 20, dataStanu.Date, DbType.DateTime, 8, status ?? "", DbType.AnsiString, 1);
        }

        public static void DajWszystkoDoSumowania(DSDaneSumowanieDzienne ds, DateTime dataStanu, string sySlow, string status, int nrDef, bool uwzglednijUmowyCywilnoprawne)
        {
            // The inner join keeps only contracts assigned to structure model nrDef; contracts
            // without a KPStZatrSoD row for it are dropped. nrDef is @3, so the status value must
            // still be passed third even when no status filter is used, or the numbering would
            // shift.
            baza.PolDajDS_DA("select z.SySlow, z.DataStanu, z.NrEwid, z.NrUmowy, " + KolumnyAtrybutow + ", z.Etat, IFNULL(z.EtatDec,0) EtatDec,"
                + " IFNULL(so.LpPrez,0) LpPrez, IFNULL(so.AdresPop,'') AdresPop, so.SySlowElem, IFNULL(so.KodElem,'') KodElem"
                + " from KPStZatrD z join KPStZatrSoD so on so.SySlow=z.SySlow AND so.DataStanu=z.DataStanu AND so.NrEwid=z.NrEwid"
                + " AND so.TypUmowy=z.TypUmowy AND so.NrUmowy=z.NrUmowy AND so.NrDef=@3 where z.SySlow=@0 AND z.DataStanu=@1"
                + Warunki(status, uwzglednijUmowyCywilnoprawne, 2), "KPStZatrD", ds,
                sySlow, DbType.AnsiString, 20, dataStanu.Date, DbType.DateTime, 8, status ?? "", DbType.AnsiString, 1, nrDef, DbType.Int32, 4);
        }

        /// <summary>Liczba osób (umowy o pracę, podstawowe) w stanie dnia; bez zawieszonych, gdy nie uwzględnia się ich.</summary>
        public static int DajLiczbeOsob(DateTime dataStanu, bool uwzglednijZawieszonych)
        {
            // A null status makes the other overload add no StatusZatr condition.
            return DajLiczbeOsob(dataStanu, null, uwzglednijZawieszonych);
        }

        public static int DajLiczbeOsob(DateTime dataStanu, string statusZatrudnienia, bool uwzglednijZawieszonych)
        {
            // count(distinct NrEwid) counts a person once even with several matching rows. SySlow
            // is the fixed value written in the query, not a parameter. IFNULL keeps rows with a
            // NULL StatusUmowy when suspended ones are excluded, and @1 is always passed, though
            // it is used only when a status is given.
            return baza.PolDajInt("select count(distinct z.NrEwid) from KPStZatrD z where z.SySlow='XKP' AND z.DataStanu=@0 AND z.TypUmowy='1' AND z.PodstDodat='P'"
                + (uwzglednijZawieszonych ? "" : " AND IFNULL(z.StatusUmowy,'')<>'Z'") + (string.IsNullOrEmpty(statusZatrudnienia) ? "" : " AND z.StatusZatr=@1"),
                dataStanu.Date, DbType.DateTime, 8, statusZatrudnienia ?? "", DbType.AnsiString, 1);
        }

        public static void UsunNaliczenia(string sySlow, DateTime dataStanu)
        {
            // Removes the rows only. The header (KPStArchD) and structure assignments
            // (KPStZatrSoD) are removed by their own classes.
            baza.PolBezW("delete from KPStZatrD where SySlow=@0 AND DataStanu=@1", sySlow, DbType.AnsiString, 20, dataStanu.Date, DbType.DateTime, 8);
        }

        /// <summary>Przenosi zmianę umowy podstawowej/dodatkowej do naliczonych stanów dni.</summary>
        public static void ZmienPodstDodat(int nrEwid, char typUmowy, string nrUmowy, char podstDodat)
        {
            // No SySlow or DataStanu condition, so every stored day holding this contract gets the
            // new PodstDodat.
            baza.PolBezW("update KPStZatrD set PodstDodat=@3 where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2", nrEwid, DbType.Int32, 4,
                typUmowy.ToString(), DbType.AnsiStringFixedLength, 1, nrUmowy, DbType.AnsiString, 20, podstDodat.ToString(), DbType.AnsiStringFixedLength, 1);
        }
    }
}
