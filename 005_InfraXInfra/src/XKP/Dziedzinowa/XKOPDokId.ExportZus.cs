// Członkowie XKOPDokId, których wołają eksport ZUS (CntrlExpZus.DajDokument) i eksport PIT (export_pit_w_klasa): wszystkie
// dokumenty tożsamości osoby i odczyt wiersza; syKraj - kraj wydania dokumentu (kolumna SyKraj).
using System;
using System.Data;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra.XKP.Dziedzinowa
{
    public partial class XKOPDokId
    {
        /// <summary>Kraj wydania dokumentu.</summary>
        public string syKraj = "";

        /// <summary>Dokumenty tożsamości osoby (wszystkie kolumny tabeli).</summary>
        public static DataTable DajWszystkoNrEwid(int nrEwid, string sySlow)
        {
            return baza.PolDajDT_DA("select " + Kolumny + ", SyKraj from XKOPDokId where NrEwid=@0 AND SySlow=@1",
                Razem(P(nrEwid, DbType.Int32), P(sySlow, DbType.AnsiString)));
        }

        public static XKOPDokId DataRow2XKOPDokId(DataRow r)
        {
            Func<string, string> t = k => r.IsNull(k) ? "" : Convert.ToString(r[k]).Trim();
            return new XKOPDokId { sySlow = t("SySlow"), nrEwid = Convert.ToInt32(r["NrEwid"]), typDokum = t("TypDokum"), nrDokum = t("NrDokum"),
                dataWyd = r.IsNull("DataWyd") ? (DateTime?)null : Convert.ToDateTime(r["DataWyd"]), organWyd = t("OrganWyd"), miejsceWyd = t("MiejsceWyd"),
                doUrzSkarbowego = !r.IsNull("DoUrzSkarbowego") && Convert.ToBoolean(r["DoUrzSkarbowego"]), oper = t("Oper"),
                dataCzas = r.IsNull("DataCzas") ? new DateTime(1900, 1, 1) : Convert.ToDateTime(r["DataCzas"]), syKraj = t("SyKraj") };
        }
    }
}
