// Część klasy KPKOPKursBHP: zapytania znaczników wzorców dokumentów pracownika (CntrlKPDOKPRAC).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKOPKursBHP
    {
        /// <summary>Szkolenia BHP osoby (znacznik KPKBHP) z nazwami kursu i następnego kursu (słownik 20E).</summary>
        public static DataTable DajKPKBHP(int nrewid)
        {
            string cmd = @"SELECT t.KodKursu, t1.Nazwa as KodKursuNazwa, t.DataKursu, t.DataNastKursu, t.KodNastKursu, t2.Nazwa as KodNastKursuNazwa, t.NrSwiadectwa, t.NazwaPodmiotu FROM KPKOPKursBHP as t LEFT OUTER JOIN KPSlRozne AS t1 ON t1.SymbSlow = '20E' AND t.KodKursu = t1.Kod LEFT OUTER JOIN KPSlRozne AS t2 ON t2.SymbSlow = '20E' AND t.KodNastKursu = t2.Kod WHERE (t.NrEwid = @0) ORDER BY t.DataKursu";
            return baza.PolDajDT_DA(cmd, nrewid, DbType.Int32, 4);
        }
    }
}
