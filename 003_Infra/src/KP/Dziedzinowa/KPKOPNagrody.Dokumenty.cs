// Część klasy KPKOPNagrody: zapytania znaczników wzorców dokumentów pracownika (CntrlKPDOKPRAC).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKOPNagrody
    {
        /// <summary>Nagrody osoby (znacznik KPKNAGR) z nazwą ze słownika 10A.</summary>
        public static DataTable DajKPKNAGR(int nrewid)
        {
            string cmd = @"SELECT t.KodNagrody, t1.Nazwa as KodNagrodyNazwa, t.DataNagrody, t.RodzajNagrody, COALESCE(t.Kwota, 0) as Kwota, t.Uzasadnienie FROM KPKOPNagrody as t LEFT OUTER JOIN KPSlRozne AS t1 ON t1.SymbSlow = '10A' AND t.KodNagrody = t1.Kod WHERE (t.NrEwid = @0) ORDER BY t.DataNagrody";
            return baza.PolDajDT_DA(cmd, nrewid, DbType.Int32, 4);
        }
    }
}
