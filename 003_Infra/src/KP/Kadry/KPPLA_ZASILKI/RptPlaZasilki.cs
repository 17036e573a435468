// Wydruk wykazu zasiłków do przekazania do ZUS (CntrlKPPla.WydrukZbiorowyKPPlaZasilki; definicji raportu brakowało
// w częściach): zasiłki roku wg wariantu (CntrlKPPla.DajDaneKPPlaZasilkiWydruk) w oknie wydruku.
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPPLA;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Wydruki.Prezentacja;

namespace Infra.KP.Kadry.KPPLA_ZASILKI
{
    public class RptPlaZasilki
    {
        private readonly Uprawnienia upr;
        private readonly CntrlKPPla cntrl;

        public RptPlaZasilki(Uprawnienia upr, CntrlKPPla cntrl)
        {
            this.upr = upr;
            this.cntrl = cntrl;
        }

        /// <summary>Okno wydruku ostatniego wykazu.</summary>
        public FrmWydruk Wydruk { get; private set; }

        /// <summary>
        /// Fills a fresh dataset through the controller with the year, variant and the nullable
        /// filters passed unchanged. It then sorts the rows, builds a column report over them and
        /// shows it.
        /// </summary>
        public void PokazWydruk(int rok, char wariant, int? nrEwid, TypUmowyEnum? typUmowy, TypUmowyOPraceEnum? grupaUmow, IWin32Window oknoRodzica)
        {
            DSPlaZasilkiWydruk ds = new DSPlaZasilkiWydruk();
            // The controller fills ds in place; the report binds to that same instance below.
            cntrl.DajDaneKPPlaZasilkiWydruk(rok, wariant, nrEwid, typUmowy, grupaUmow, ds);
            // Rows are ordered by contract type, then PodstDodat, then person number, then
            // allowance start date.
            BindingSource bs = new BindingSource(ds, ds.KPZasChor.TableName) { Sort = "TypUmowy, PodstDodat, NrEwid, OkrZasOd" };
            // Columns are given as pairs of data column name and caption. Each call replaces
            // Wydruk, so the property always holds the latest report.
            Wydruk = RaportKolumnowyKPPLA.Utworz(oknoRodzica, upr, "KPPLA_ZASILKI_DRUK", new[] { "{180} : " + rok }, new string[,] {
                { "CustTypRodzajUmowyOpis", "Umowy" }, { "NrEwid", "Nr ewid." }, { "KodZasilku", "Zasiłek" }, { "CustoOkresAbsencjiOdDo", "Okres" },
                { "DniKalend", "Dni" }, { "StawkaDzZwalor", "Stawka" }, { "KwotaZasilku", "Kwota" }, { "CustNrListyZasDataWyplaty", "Wypłata / lista" } }, bs);
            // The report window is shown over the caller's window.
            Wydruk.PokazSlownik(oknoRodzica);
        }
    }
}
