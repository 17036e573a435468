// Klasa dziedzinowa tabeli KPStZatrSoS: przypisanie umowy stanu miesiąca (od DataZmiany) do elementu
// słownika modelu struktury (procedura KPGenStanSOMc). Brakowała w częściach; metody z wywołań.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;

namespace Infra.KP.Statystyki.Dziedzinowa
{
    /// <summary>
    /// KPStZatrSoS reads the structure-model assignments of monthly state rows for one contract
    /// period, turns rows into objects and deletes a month's assignments. It uses the static baza
    /// set by SetBaza.
    /// </summary>
    [InitDb]
    public class KPStZatrSoS
    {
        private static DostepBd baza = null;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>
        /// The key columns come first, then the assigned element (SySlowElem, KodElem) and its
        /// presentation data.
        /// </summary>
        private const string Kolumny = "SySlow, LpNaliczenia, NrDef, NrEwid, TypUmowy, NrUmowy, DataZmiany, SySlowElem, KodElem, LpPrez, AdresPop";

        public string sySlow, nrUmowy, sySlowElem, kodElem, adresPop;
        public int? lpNaliczenia, nrDef, nrEwid, lpPrez;
        public char? typUmowy;
        public DateTime? dataZmiany;

        public static DataTable DajObiektySySlowLpNaliczeniaNrEwidNrUmowyTypUmowyDataZmiany(string sySlow, int? lpNaliczenia, int nrEwid, string nrUmowy, char? typUmowy, DateTime? dataZmiany)
        {
            // Null arguments are sent as fixed values: lpNaliczenia as 0, typUmowy as ' ' and
            // dataZmiany as DateTime.MinValue, so the query still runs and matches rows that hold
            // those values. NrDef is not filtered, so one row per structure model can come back.
            return baza.PolDajDT_DA("select " + Kolumny + " from KPStZatrSoS where SySlow=@0 AND LpNaliczenia=@1 AND NrEwid=@2 AND NrUmowy=@3 AND TypUmowy=@4 AND DataZmiany=@5",
                sySlow, DbType.AnsiString, 20, lpNaliczenia ?? 0, DbType.Int32, 4, nrEwid, DbType.Int32, 4, nrUmowy, DbType.AnsiString, 20,
                (typUmowy ?? ' ').ToString(), DbType.AnsiStringFixedLength, 1, dataZmiany ?? DateTime.MinValue, DbType.DateTime, 8);
        }

        public static KPStZatrSoS DataRow2KPStZatrSoS(DataRow r)
        {
            // DBNull maps to null for the int fields; text columns use 'as string' for the same
            // effect.
            Func<string, int?> i = k => r[k] == DBNull.Value ? (int?)null : Convert.ToInt32(r[k]);
            return new KPStZatrSoS {
                sySlow = r["SySlow"] as string, lpNaliczenia = i("LpNaliczenia"), nrDef = i("NrDef"), nrEwid = i("NrEwid"),
                typUmowy = r["TypUmowy"] == DBNull.Value ? (char?)null : Convert.ToString(r["TypUmowy"])[0], nrUmowy = r["NrUmowy"] as string,
                dataZmiany = r["DataZmiany"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(r["DataZmiany"]),
                sySlowElem = r["SySlowElem"] as string, kodElem = r["KodElem"] as string, lpPrez = i("LpPrez"), adresPop = r["AdresPop"] as string
            };
        }

        public static void UsunNaliczenia(string sySlow, int lpNaliczenia)
        {
            // Removes the assignments of every NrDef for the month.
            baza.PolBezW("delete from KPStZatrSoS where SySlow=@0 AND LpNaliczenia=@1", sySlow, DbType.AnsiString, 20, lpNaliczenia, DbType.Int32, 4);
        }
    }
}
