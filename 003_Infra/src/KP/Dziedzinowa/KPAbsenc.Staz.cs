// KPAbsenc: absences that count against a seniority (the work card's seniority recount in
// KPEKP_ABSENC.LadujStazAbsencje fills its DataSet's KPAbsenc table with them).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPAbsenc
    {
        /// <summary>Not cancelled absences of the person with the code, of the contract type, overlapping dataOd-dataDo.</summary>
        public static DataSet DajWszystkoNrEwidKodSklTypUmowyDataOdDataDoAnulowanieFalse(int nrEwid, string kodSkl, char typUmowy, DateTime dataOd, DateTime dataDo, DataSet ds)
        {
            if (ds.Tables.Contains("KPAbsenc")) ds.Tables["KPAbsenc"].Clear();
            baza.PolDajDS_DA("select " + Kolumny + " from KPAbsenc where NrEwid=@0 AND KodAbsencji=@1 AND TypUmowy=@2 AND DataOd<=@4 AND DataDo>=@3"
                + " AND (Anulowanie is null OR Anulowanie=0) order by DataOd, NrAbsencji", "KPAbsenc", ds,
                nrEwid, DbType.Int32, 4, kodSkl ?? "", DbType.AnsiString, Math.Max(1, (kodSkl ?? "").Length),
                typUmowy.ToString(), DbType.StringFixedLength, 1, dataOd.Date, DbType.DateTime, 8, dataDo.Date, DbType.DateTime, 8);
            return ds;
        }
    }
}
