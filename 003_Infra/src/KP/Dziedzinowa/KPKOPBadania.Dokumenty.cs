// Część klasy KPKOPBadania: zapytania znaczników wzorców dokumentów pracownika (CntrlKPDOKPRAC).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKOPBadania
    {
        /// <summary>Badania osoby (znacznik KPKBAD) z nazwami badania i następnego badania (słownik 20C).</summary>
        public static DataTable DajKPKBAD(int nrewid)
        {
            string cmd = @"SELECT t.KodBadania, t1.Nazwa as KodBadaniaNazwa, t.DataBadania, t.WynikBadania, t.KodNastBad, t2.Nazwa as KodNastBadNazwa, t.DataNastBad FROM KPKOPBadania as t LEFT OUTER JOIN KPSlRozne AS t1 ON t1.SymbSlow = '20C' AND t.KodBadania = t1.Kod LEFT OUTER JOIN KPSlRozne AS t2 ON t2.SymbSlow = '20C' AND t.KodNastBad = t2.Kod WHERE (t.NrEwid = @0) ORDER BY t.DataBadania";
            return baza.PolDajDT_DA(cmd, nrewid, DbType.Int32, 4);
        }
    }
}
