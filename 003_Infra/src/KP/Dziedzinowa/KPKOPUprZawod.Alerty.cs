// Część klasy KPKOPUprZawod: wszystkie zapisy z datą ważności uprawnienia do zbioru raportu błędów kadrowych (CntrlKPKUPICKontrola.OdswiezDS).
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKOPUprZawod
    {
        /// <summary>Wszystkie zapisy tabeli do tabeli "KPKOPUprZawod" zbioru danych.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + ", DataWaznosci from KPKOPUprZawod", "KPKOPUprZawod", ds);
            return ds;
        }
    }
}
