// Część klasy KPWyplatySkladniki: składniki zasiłków chorobowych roku do jednorazowej naprawy dni i godzin roboczych absencji
// (CntrlNaprawczaKPWyplatySkladnikiDniGodzRoboczeChor).
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPWyplatySkladniki
    {
        /// <summary>Pozycje list płac roku obrachunkowego z zasiłkiem (NrZasilku) za okres absencji, do tabeli "KPWyplatySkladniki" zbioru.</summary>
        public static DataSet DajDaneProceduraNaprawczaDniGodzRoboczeAbsencjiChor(int rok, DataSet ds)
        {
            baza.PolDajDS_DA("select * from KPWyplatySkladniki where RokObrach=@0 AND NrZasilku>0 AND OkresAbsOd is not null AND OkresAbsDo is not null", "KPWyplatySkladniki", ds,
                rok, DbType.Int16, 2);
            return ds;
        }
    }
}
