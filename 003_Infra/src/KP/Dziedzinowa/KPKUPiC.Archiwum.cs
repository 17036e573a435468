// Część klasy KPKUPiC dla zbiorowego przeniesienia osób do archiwum (CtrlKPEWOS.KPEWOS_AKCJE_ZBIOROWE_DO_ARCHIWUM):
// osoby spoza archiwum, których wszystkie umowy zakończyły się do daty. Brakowało w częściach; treść z wywołania.
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKUPiC
    {
        /// <summary>
        /// Numery osób rejestru sySlow (status nie zaczyna się od "A"), które mają umowę, a każda ich umowa zakończyła się
        /// najpóźniej w dniu maxDataZwolnienia; tylkoUmowyOPrace - liczą się tylko umowy o pracę (typ '1').
        /// </summary>
        public static DataTable DajZwolnionychNieArchiwum(string sySlow, DateTime maxDataZwolnienia, bool tylkoUmowyOPrace)
        {
            const string umowy = "from KPKUPiC u where u.NrEwid=x.NrEwid AND (@2=0 OR u.TypUmowy='1')";
            return baza.PolDajDT_DA("select x.NrEwid from XKOP x where x.SySlow=@0 AND coalesce(x.Status, '') not like 'A%' "
                + "AND exists (select 1 " + umowy + ") AND not exists (select 1 " + umowy + " AND (u.DataZakoncz is null OR u.DataZakoncz>@1)) order by x.NrEwid",
                sySlow ?? "", DbType.AnsiString, Math.Max(1, (sySlow ?? "").Length), maxDataZwolnienia.Date, DbType.DateTime, 8, tylkoUmowyOPrace ? 1 : 0, DbType.Int32, 4);
        }
    }
}
