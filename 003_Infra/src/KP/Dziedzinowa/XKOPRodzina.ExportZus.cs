// Zapytania XKOPRodzina, których woła tylko eksport ZUS (Infra.KP.ExportZUS.CntrlExpZus): członek rodziny (ZCNA) i listy
// członków rodziny zgłaszanych do ubezpieczenia zdrowotnego / wyrejestrowywanych (tabela RetListaOsob zbioru DSExportZus).
using System;
using System.Data;
using Infra.KP.ExportZUS;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    public partial class XKOPRodzina
    {
        /// <summary>Członek rodziny osoby; brak - null.</summary>
        public static XKOPRodzina DajObiekt(string sySlow, int nrEwid, int lpCzR)
        {
            // Reads by the full key (SySlow, NrEwid, LpCzR). The three parameter triples are
            // joined in order, so they bind to @0, @1 and @2; the key must therefore be passed in
            // the same order as in the where clause.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XKOPRodzina where SySlow=@0 AND NrEwid=@1 AND LpCzR=@2",
                Razem(P(sySlow, DbType.AnsiString), P(nrEwid, DbType.Int32), P(lpCzR, DbType.Int32)));
            // If no row matches, the result is null. If rows exist, only the first one is read.
            if (dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            // Three helpers handle nulls. t turns NULL into "" and trims text. d turns NULL into a
            // null date. z turns NULL into a null char and otherwise takes the first character
            // through Znak. Unlike DataRow2XKOPRodzina, text here is trimmed.
            Func<string, string> t = k => r.IsNull(k) ? "" : Convert.ToString(r[k]).Trim();
            Func<string, DateTime?> d = k => r.IsNull(k) ? (DateTime?)null : Convert.ToDateTime(r[k]);
            Func<string, char?> z = k => r.IsNull(k) ? (char?)null : Znak(r[k]);
            // Two fields differ from DataRow2XKOPRodzina: a NULL InnyAdresZam becomes false here
            // rather than null, and a NULL DataCzas becomes 1900-01-01.
            return new XKOPRodzina { sySlow = t("SySlow"), nrEwid = Convert.ToInt32(r["NrEwid"]), lpCzR = Convert.ToInt32(r["LpCzR"]), kodPokrew = t("KodPokrew"),
                nazwisko = t("Nazwisko"), imie1 = t("Imie1"), imie2 = t("Imie2"), pesel = t("Pesel"), nIP = t("NIP"), dataUrodz = d("DataUrodz"),
                innyAdresZam = !r.IsNull("InnyAdresZam") && Convert.ToBoolean(r["InnyAdresZam"]), czyUtrzymOsUbezp = z("CzyUtrzymOsUbezp"),
                czyWspGospDom = z("CzyWspGospDom"), typDokum = t("TypDokum"), nrDokum = t("NrDokum"), adStKod = t("AdStKod"), adStUlica = t("AdStUlica"),
                adStNrDomu = t("AdStNrDomu"), adStNrMiesz = t("AdStNrMiesz"), kodStNiepelnospr = z("KodStNiepelnospr"),
                czyUbezpZUS = !r.IsNull("CzyUbezpZUS") && Convert.ToBoolean(r["CzyUbezpZUS"]),
                adStNrMiasta = r.IsNull("AdStNrMiasta") ? (int?)null : Convert.ToInt32(r["AdStNrMiasta"]),
                adStNrPoczta = r.IsNull("AdStNrPoczta") ? (int?)null : Convert.ToInt32(r["AdStNrPoczta"]),
                dataOdNiepelnospr = d("DataOdNiepelnospr"), dataDoNiepelnospr = d("DataDoNiepelnospr"), dataOdZUS = d("DataOdZUS"), dataDoZUS = d("DataDoZUS"),
                dataDokZglosz = d("DataDokZglosz"), dataDokWyrej = d("DataDokWyrej"), oper = t("Oper"), dataCzas = d("DataCzas") ?? new DateTime(1900, 1, 1) };
        }

        /// <summary>Członkowie rodziny ubezpieczeni w ZUS (osoby 'XKP') o dacie spełniającej warunek, do listy osób.</summary>
        private static DSExportZus ListaCzlonkow(DSExportZus ds, string warunek, DateTime od, DateTime @do)
        {
            // A null set is replaced by a new DSExportZus. RetListaOsob is then emptied, so rows
            // from an earlier ZCNA call never mix with this result.
            if (ds == null) ds = new DSExportZus();
            ds.RetListaOsob.Clear();
            // The select names its columns to match RetListaOsob. TypUmowy, NrUmowy and KodUbZUS
            // are empty, Zaznaczenie is 0, and DataOdZUS and DataDoZUS fill OkresOd and OkresDo.
            // The condition text uses @0 and @1, which receive od.Date and @do.Date, so the time
            // of day of the arguments is dropped.
            baza.PolDajDS_DA("select r.NrEwid, '' TypUmowy, '' NrUmowy, '' KodUbZUS, r.DataOdZUS OkresOd, r.DataDoZUS OkresDo, r.LpCzR,"
                + " r.Nazwisko, r.Imie1, 0 Zaznaczenie from XKOPRodzina r where r.SySlow='XKP' AND r.CzyUbezpZUS=1 AND " + warunek
                + " order by r.NrEwid, r.LpCzR", "RetListaOsob", ds, Razem(P(od.Date, DbType.DateTime), P(@do.Date, DbType.DateTime)));
            // Returns the set that was passed in, or the new one, with RetListaOsob refilled.
            return ds;
        }

        /// <summary>ZCNA - zgłoszenie: członkowie rodziny objęci ubezpieczeniem od dnia z okresu od-do.</summary>
        public static DSExportZus DajRodzineDoZarejestrowania_ExportZus121(DSExportZus ds, DateTime od, DateTime @do)
        {
            // Registration picks members whose insurance start date lies between od and do, both
            // ends included.
            return ListaCzlonkow(ds, "r.DataOdZUS>=@0 AND r.DataOdZUS<=@1", od, @do);
        }

        /// <summary>ZCNA - wyrejestrowanie: członkowie rodziny, których ubezpieczenie kończy się w okresie od-do.</summary>
        public static DSExportZus DajRodzineDoWyrejestrowania_ExportZus122(DSExportZus ds, DateTime od, DateTime @do)
        {
            // Deregistration uses the same bounds on the insurance end date.
            return ListaCzlonkow(ds, "r.DataDoZUS>=@0 AND r.DataDoZUS<=@1", od, @do);
        }
    }
}
