// Część klasy KPKOPKursy: zapytania znaczników wzorców dokumentów pracownika (CntrlKPDOKPRAC).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKOPKursy
    {
        /// <summary>Kursy osoby (znacznik KPKKURSY) z nazwami kursu, specjalizacji i następnego kursu (słowniki 308, 309).</summary>
        public static DataTable DajKPKKURSY(int nrewid)
        {
            string cmd = @"SELECT t.KodKursu, t1.Nazwa as KodKursuNazwa, t.DataRozpoczecia, t.DataUkonczenia, t.DataWaznosci, t.NrDokumentu, t.KodSpecjalizacji, t2.Nazwa as KodSpecjalizacjiNazwa, t.KodNastKursu, t3.Nazwa as KodNastKursuNazwa, t.NazwaPodmiotu FROM KPKOPKursy as t LEFT OUTER JOIN KPSlRozne AS t1 ON t1.SymbSlow = '308' AND t.KodKursu = t1.Kod LEFT OUTER JOIN KPSlRozne AS t2 ON t2.SymbSlow = '309' AND t.KodSpecjalizacji = t2.Kod LEFT OUTER JOIN KPSlRozne AS t3 ON t3.SymbSlow = '308' AND t.KodNastKursu = t3.Kod WHERE (t.NrEwid = @0) ORDER BY t.DataRozpoczecia";
            return baza.PolDajDT_DA(cmd, nrewid, DbType.Int32, 4);
        }
    }
}
