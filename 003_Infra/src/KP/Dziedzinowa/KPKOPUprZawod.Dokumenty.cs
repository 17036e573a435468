// Część klasy KPKOPUprZawod: zapytania znaczników wzorców dokumentów pracownika (CntrlKPDOKPRAC).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKOPUprZawod
    {
        /// <summary>Uprawnienia zawodowe osoby (znacznik KPKUPRZAW) z nazwą ze słownika 307.</summary>
        public static DataTable DajKPKUPRZAWOD(int nrewid)
        {
            string cmd = @"SELECT t.KodUprZawod, t1.Nazwa as KodUprZawodNazwa, t.DataNabycia, NULL as DataWaznosci, t.NrDokumentu, t.DataDokum, t.NazwaPodmiotu FROM KPKOPUprZawod as t LEFT OUTER JOIN KPSlRozne AS t1 ON t1.SymbSlow = '307' AND t.KodUprZawod = t1.Kod WHERE (t.NrEwid = @0) ORDER BY t.DataNabycia";
            return baza.PolDajDT_DA(cmd, nrewid, DbType.Int32, 4);
        }
    }
}
