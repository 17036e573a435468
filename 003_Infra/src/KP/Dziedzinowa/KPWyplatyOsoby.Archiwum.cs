// Część klasy KPWyplatyOsoby dla przeniesienia osoby do archiwum (CtrlKPEWOS.KPEWOS_DO_ARCHIWUM): ostatnia wypłata
// osoby. Brakowało w częściach; treść z wywołania.
using System.Data;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPWyplatyOsoby
    {
        /// <summary>Ostatnia (wg roku i miesiąca obrachunkowego) wypłata osoby na liście płac; brak - null.</summary>
        public static KPWyplatyOsoby DajOstatniaWyplate(int nrEwid)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPWyplatyOsoby where NrEwid=@0 order by RokObrach desc, McObrach desc, NrListy desc", Razem(Liczba(nrEwid)));
            return dt.Rows.Count == 0 ? null : DataRow2KPWyplatyOsoby(dt.Rows[0]);
        }
    }
}
