// Część klasy KPKOPKursBHP: wszystkie zapisy do zbioru raportu błędów kadrowych (CntrlKPKUPICKontrola.OdswiezDS).
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKOPKursBHP
    {
        /// <summary>Wszystkie zapisy tabeli do tabeli "KPKOPKursBHP" zbioru danych.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPKOPKursBHP", "KPKOPKursBHP", ds);
            return ds;
        }
    }
}
