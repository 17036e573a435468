// KPZasChor: the last day of an absence already settled as sickness benefit, which the work card
// (CtrlKPEKP_ABSENC, KPEKP_ABSENC, KPEKP_ABSENC_DopiszA) checks before an absence is changed.
using System;
using System.Data;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPZasChor
    {
        /// <summary>Latest OkrZasDo of the benefits of the absence; none - null.</summary>
        public static DateTime? DajOstatniaDateRozliczonaDlaNrAbsencji(char typUmowy, int nrEwid, int nrAbsencji)
        {
            DataTable dt = baza.PolDajDT_DA("select max(OkrZasDo) from KPZasChor where TypUmowy=@0 AND NrEwid=@1 AND NrAbsencji=@2", Razem(P(typUmowy, DbType.AnsiStringFixedLength), P(nrEwid, DbType.Int32), P(nrAbsencji, DbType.Int32)));
            if (dt.Rows.Count == 0 || dt.Rows[0].IsNull(0)) return null;
            return Convert.ToDateTime(dt.Rows[0][0]);
        }
    }
}
