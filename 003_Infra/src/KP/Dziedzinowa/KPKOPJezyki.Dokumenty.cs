// Część klasy KPKOPJezyki: zapytania znaczników wzorców dokumentów pracownika (CntrlKPDOKPRAC).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKOPJezyki
    {
        /// <summary>Języki osoby (znacznik KPKJEZYKI): Nazwa (symbol języka), Stopien (nazwa stopnia znajomości ze słownika 106).</summary>
        public static DataTable DajKPKJEZYKI(int nrewid)
        {
            string cmd = @"SELECT t.SyJezyka as Nazwa, COALESCE(t1.Nazwa, t.StopZnajom) as Stopien FROM KPKOPJezyki as t LEFT OUTER JOIN KPSlRozne AS t1 ON t1.SymbSlow = '106' AND t.StopZnajom = t1.Kod WHERE (t.NrEwid = @0) ORDER BY t.SyJezyka";
            return baza.PolDajDT_DA(cmd, nrewid, DbType.Int32, 4);
        }
    }
}
