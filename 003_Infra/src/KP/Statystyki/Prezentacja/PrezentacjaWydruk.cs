// Statystyka na wydruku (brakowało w części; tworzy ją FrmWarunkiPrezentacji z raportami okna):
// raport wierszy statystyki (rptWydruk) z nagłówkiem warunków; podgląd wydruku.
using System.Windows.Forms;
using C1.Win.C1Report;
using Infra.Bezpieczenstwo;
using Infra.KP.Statystyki.DataSety;
using Infra.KP.Statystyki.KlasyUlotne;

namespace Infra.KP.Statystyki.Prezentacja
{
    /// <summary>
    /// Prints the statistics through the rptWydruk report and shows them in a C1 print preview. The
    /// header texts come from DanePrezentacji, and the report's rows come from the statistics data
    /// set passed to Pokaz.
    /// </summary>
    internal class PrezentacjaWydruk : IStatystykiPrezentacja
    {
        private readonly CntrlKPStatystyki cntrl;
        private readonly Uprawnienia upr;
        private readonly DanePrezentacji dane;
        private readonly C1Report rptWydruk, rptNaglowek, rptTabelaNumerow, rptRaportWyboru;

        public PrezentacjaWydruk(CntrlKPStatystyki cntrl, Uprawnienia upr, DanePrezentacji dane, C1Report rptWydruk, C1Report rptNaglowek,
            C1Report rptTabelaNumerow, C1Report rptRaportWyboru)
        {
            this.cntrl = cntrl;
            this.upr = upr;
            this.dane = dane;
            this.rptWydruk = rptWydruk;
            this.rptNaglowek = rptNaglowek;
            this.rptTabelaNumerow = rptTabelaNumerow;
            this.rptRaportWyboru = rptRaportWyboru;
        }

        /// <summary>
        /// Binds the report to the data first, then fills the header fields, and only then opens
        /// the preview, so the document shown already holds every value set here.
        /// </summary>
        public void Pokaz(DSStatystykiPrezentacja statystyki, IWin32Window oknoRodzica)
        {
            rptWydruk.DataSource.DataObject = statystyki;
            // The rows come from the StatystykiSuma default view, not from the raw table, so any
            // sort or filter set on that view decides which rows are printed and in what order.
            rptWydruk.DataSource.Recordset = statystyki.StatystykiSuma.DefaultView;
            Pole("Naglowek", dane.Naglowek);
            Pole("StanNaOpis", dane.StanNaOpis);
            Pole("StanNaWartosc", dane.StanNaWartosc);
            Pole("KryteriumPodstawowe", dane.KryteriumPodstawoweNazwa);
            Pole("KryteriumDodatkowe", dane.KryteriumDodatkoweNazwa);
            Pole("StatusZatrudnionych", dane.StatusZatrudnionych);
            // Kolumna kryterium dodatkowego (jak w arkuszu Excela) tylko przy wybranym kryterium.
            Pole("tKluczDod", dane.KryteriumDodatkoweNazwa);
            // With no additional criterion (null or empty name), the tKluczDod caption is blank
            // and the fKluczDod column is hidden; with a name such as "Płeć", both are shown.
            rptWydruk.Fields["fKluczDod"].Visible = !string.IsNullOrEmpty(dane.KryteriumDodatkoweNazwa);
            // A new preview dialog is made on every call. ShowDialog blocks until the user closes
            // it, with oknoRodzica as the owner.
            C1.Win.C1Preview.C1PrintPreviewDialog podglad = new C1.Win.C1Preview.C1PrintPreviewDialog();
            podglad.Document = rptWydruk.Document;
            podglad.ShowDialog(oknoRodzica);
        }

        /// <summary>
        /// Sets a named report field's text. A name that the report layout lacks, where the indexer
        /// gives null, is skipped quietly, so the layout may leave out any header field.
        /// </summary>
        private void Pole(string nazwa, string wartosc)
        {
            if (rptWydruk.Fields[nazwa] != null)
                rptWydruk.Fields[nazwa].Text = wartosc;
        }
    }
}
