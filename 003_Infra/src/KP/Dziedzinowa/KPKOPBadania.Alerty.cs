// Część klasy KPKOPBadania: wszystkie zapisy do zbioru raportu błędów kadrowych (CntrlKPKUPICKontrola.OdswiezDS).
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKOPBadania
    {
        /// <summary>Wszystkie zapisy tabeli do tabeli "KPKOPBadania" zbioru danych.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPKOPBadania", "KPKOPBadania", ds);
            return ds;
        }
    }
}
