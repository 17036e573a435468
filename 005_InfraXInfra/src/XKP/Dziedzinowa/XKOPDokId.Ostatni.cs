// Member of XKOPDokId that the payroll part calls (PPK export files PlikiWymiany/Wspolne/Dane, PFRON export
// InfDP_8|9 CntrlFormularz): the person's latest identity document of a type.
using System;
using System.Data;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra.XKP.Dziedzinowa
{
    public partial class XKOPDokId
    {
        /// <summary>Ostatni (najpóźniej wydany) dokument osoby danego typu; brak - null.</summary>
        public static XKOPDokId DajObiektOstatni(int nrEwid, string sySlow, string typDokum)
        {
            DataTable t = baza.PolDajDT_DA("select " + Kolumny + " from XKOPDokId where NrEwid=@0 AND SySlow=@1 AND TypDokum=@2 order by DataWyd desc, DataCzas desc",
                Razem(P(nrEwid, DbType.Int32), P(sySlow, DbType.AnsiString), P(typDokum, DbType.AnsiString)));
            if (t.Rows.Count == 0) return null;
            DataRow r = t.Rows[0];
            return new XKOPDokId
            {
                sySlow = Convert.ToString(r["SySlow"]), nrEwid = Convert.ToInt32(r["NrEwid"]), typDokum = Convert.ToString(r["TypDokum"]), nrDokum = Convert.ToString(r["NrDokum"]),
                dataWyd = r.IsNull("DataWyd") ? (DateTime?)null : Convert.ToDateTime(r["DataWyd"]),
                organWyd = r.IsNull("OrganWyd") ? "" : Convert.ToString(r["OrganWyd"]), miejsceWyd = r.IsNull("MiejsceWyd") ? "" : Convert.ToString(r["MiejsceWyd"]),
                doUrzSkarbowego = !r.IsNull("DoUrzSkarbowego") && Convert.ToBoolean(r["DoUrzSkarbowego"]),
                oper = r.IsNull("Oper") ? "" : Convert.ToString(r["Oper"]), dataCzas = r.IsNull("DataCzas") ? new DateTime(1900, 1, 1) : Convert.ToDateTime(r["DataCzas"]),
            };
        }
    }
}
