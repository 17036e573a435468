// Część klasy KPObcyPrac: zatrudnienie u poprzednich pracodawców zaliczane do stażu (wyliczanie stażu, CtrlKPZATR_STAZ.KPDodajOP).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPObcyPrac
    {
        /// <summary>
        /// Zatrudnienie osoby u poprzednich pracodawców zaczęte do dataOd, którego okres zaliczono ('T', KPObcyPracStaz)
        /// do rodzaju stażu, do tabeli "KPObcyPrac" zbioru (wg początku zatrudnienia).
        /// </summary>
        public static DataSet DajWszystkoNrEwidDataOdRodzStazuKPObcyPracZaliczTrue(int nrEwid, DateTime dataOd, int rodzStazu, DataSet ds)
        {
            baza.PolDajDS_DA("select o." + Kolumny.Replace(", ", ", o.") + " from KPObcyPrac o where o.NrEwid=@0 AND o.DzZatrOd<=@1"
                + " AND exists (select * from KPObcyPracStaz s where s.NrEwid=o.NrEwid AND s.LpZapisu=o.LpZapisu AND s.RodzStazu=@2 AND s.CzyZalicz='T') order by o.DzZatrOd",
                "KPObcyPrac", ds, nrEwid, DbType.Int32, 4, dataOd, DbType.DateTime, 8, rodzStazu, DbType.Int32, 4);
            return ds;
        }
    }
}
