// Część klasy KPObcyPrac: zapytania znaczników wzorców dokumentów pracownika (CntrlKPDOKPRAC).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPObcyPrac
    {
        /// <summary>Zatrudnienie osoby u poprzednich pracodawców (znacznik KPKPPRAC) z nazwą trybu zwolnienia (KPSlZUmowy) i zawodu (słownik 103).</summary>
        public static DataTable DajKPKPPRAC(int nrewid)
        {
            string cmd = @"SELECT t.DzZatrOd, t.DzZatrDo, t.NZaklad, t.KodZwoln, (SELECT MAX(z.Nazwa) FROM KPSlZUmowy AS z WHERE z.Kod = t.KodZwoln) as KodZwolnNazwa, t.StPracy, t.Etat, t.KodZawodu, t1.Nazwa as KodZawoduNazwa, t.LLMMDD FROM KPObcyPrac as t LEFT OUTER JOIN KPSlRozne AS t1 ON t1.SymbSlow = '103' AND t.KodZawodu = t1.Kod WHERE (t.NrEwid = @0) ORDER BY t.DzZatrOd";
            return baza.PolDajDT_DA(cmd, nrewid, DbType.Int32, 4);
        }
    }
}
