// Część klasy KPKOPKary: zapytania znaczników wzorców dokumentów pracownika (CntrlKPDOKPRAC).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKOPKary
    {
        /// <summary>Kary osoby (znacznik KPKKARY) z nazwą ze słownika 10G.</summary>
        public static DataTable DajKPKKARY(int nrewid)
        {
            string cmd = @"SELECT t.KodKary, t1.Nazwa as KodKaryNazwa, t.DataKary, t.RodzajKary, COALESCE(t.Kwota, 0) as Kwota, t.Uzasadnienie FROM KPKOPKary as t LEFT OUTER JOIN KPSlRozne AS t1 ON t1.SymbSlow = '10G' AND t.KodKary = t1.Kod WHERE (t.NrEwid = @0) ORDER BY t.DataKary";
            return baza.PolDajDT_DA(cmd, nrewid, DbType.Int32, 4);
        }
    }
}
