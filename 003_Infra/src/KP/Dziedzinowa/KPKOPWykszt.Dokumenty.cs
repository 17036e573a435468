// Część klasy KPKOPWykszt: zapytania znaczników wzorców dokumentów pracownika (CntrlKPDOKPRAC).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKOPWykszt
    {
        /// <summary>Wykształcenie i zawody wyuczone osoby (znaczniki KPKWYKSZT, KPKZAWODY) z nazwami ze słowników 104, 103 i 309.</summary>
        public static DataTable DajKPK_WYKSZT_ZAWODY(int nrewid)
        {
            string cmd = @"SELECT t.GlowneRownol, t.KodWykszt, t1.Nazwa as KodWyksztNazwa, t.DataRozpoczecia, t.DataUkonczenia, t.NazwaSzkoly, t.NtSwiadectwa as NrSwiadectwa, t.TytulNaukowy, t.LataStazUrlop, t.KodZawoduWyucz, t2.Nazwa as KodZawoduNazwa, t.KodSpecjalizacji, t3.Nazwa as KodSpecjalizacjiNazwa, t.CzyZawodWykonywany FROM KPKOPWykszt as t LEFT OUTER JOIN KPSlRozne AS t1 ON t1.SymbSlow = '104' AND t.KodWykszt = t1.Kod LEFT OUTER JOIN KPSlRozne AS t2 ON t2.SymbSlow = '103' AND t.KodZawoduWyucz = t2.Kod LEFT OUTER JOIN KPSlRozne AS t3 ON t3.SymbSlow = '309' AND t.KodSpecjalizacji = t3.Kod WHERE (t.NrEwid = @0) ORDER BY t.DataUkonczenia";
            return baza.PolDajDT_DA(cmd, nrewid, DbType.Int32, 4);
        }

        /// <summary>Wpis wykształcenia (główne/równoległe) ukończony przed datą, o największej liczbie lat zaliczanych do urlopu; null gdy brak.</summary>
        public static KPKOPWykszt DajObiektPrzedDataMaxLataDoUrlopu(int nrEwid, char glowneRownol, DateTime data)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPKOPWykszt where NrEwid=@0 AND GlowneRownol=@1 AND DataUkonczenia<=@2 order by LataStazUrlop desc",
                nrEwid, DbType.Int32, 4, glowneRownol.ToString(), DbType.AnsiStringFixedLength, 1, data, DbType.DateTime, 8);
            return dt.Rows.Count > 0 ? DataRow2KPKOPWykszt(dt.Rows[0]) : null;
        }
    }
}
