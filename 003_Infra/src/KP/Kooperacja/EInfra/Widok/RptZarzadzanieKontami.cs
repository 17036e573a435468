/*
 * Serves only as a host for a C1Report that shows results of account actions. PokazRaport turns
 * the action records into RaportZarzadzaniaKontami rows through DajDaneDoRaportu, binds them as
 * the main recordset, and either binds a second copy to the Info subreport or hides Info. It then
 * shows a print preview modally over the given parent window.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.KP.Dziedzinowa;
using Infra.Testy;
using Infra.KP.Kooperacja.EInfra.Model;

namespace Infra.KP.Kooperacja.EInfra.Widok
{
    public partial class RptZarzadzanieKontami : Form
    {
        public RptZarzadzanieKontami()
        {
            InitializeComponent();
        }

        public void PokazRaport(KPEUslugiRaport[] raporty, bool pZakladanie,IWin32Window oknoRodzica)
        {
            BindingSource bds = new BindingSource();
            RaportZarzadzaniaKontami[] dane = DajDaneDoRaportu(raporty);
            bds.DataSource = dane;
            rptRaport.DataSource.Recordset = bds;

            if (pZakladanie)
            {
                BindingSource bds2 = new BindingSource();
                // A separate array and BindingSource give the subreport its own current position,
                // apart from the main recordset.
                RaportZarzadzaniaKontami[] dane2 = DajDaneDoRaportu(raporty);
                bds2.DataSource = dane2;
                rptRaport.Fields["Info"].Subreport.DataSource.Recordset = bds2;
            }
            else
                rptRaport.Fields["Info"].Visible = false;


            // The using block disposes the preview dialog once it is closed.
            using (C1.Win.C1Preview.C1PrintPreviewDialog preview = new C1.Win.C1Preview.C1PrintPreviewDialog())
            {
                preview.Document = rptRaport.Document;
                preview.ShowDialog(oknoRodzica);
            }
            
        }

        /// <summary>
        /// Looks up names for all action numbers in one batch call, then matches each action by the
        /// key (SymbolXNagObEw, nrEwid). The output has the same length and order as the input, and
        /// nrEwid, akcja1 and dataAkcji must have values.
        /// </summary>
        private RaportZarzadzaniaKontami[] DajDaneDoRaportu(KPEUslugiRaport[] raportyDzialan)
        {
            Wspolne.Logika.ICntrlKPWspolne ctrlKPWsp = IoC.DajObiekt<Wspolne.Logika.ICntrlKPWspolne>();


            RaportZarzadzaniaKontami[] dane = new RaportZarzadzaniaKontami[raportyDzialan.Length];

            int[] nrEwidy = raportyDzialan.Select(r => r.nrEwid.Value).ToArray();
            XInfra.XKP.DSXKOPNazwiskoImiona nazwiskaPodrzacychInst =
                ctrlKPWsp.DajNazwiskoImionaOsob(XInfra.XKP.XKPConst.SymbolXNagObEw, nrEwidy);



            
            for (int i = 0; i < raportyDzialan.Length; i++)
            {
                KPEUslugiRaport dzialanie = raportyDzialan[i];
                XInfra.XKP.DSXKOPNazwiskoImiona.XKOPRow nazwiskoRow = nazwiskaPodrzacychInst.XKOP.FindBySySlowNrEwid(
                    XInfra.XKP.XKPConst.SymbolXNagObEw, dzialanie.nrEwid.Value);

                dane[i] = new RaportZarzadzaniaKontami()
                {
                    NrEwid = dzialanie.nrEwid.Value,
		            Akcja = XInfra.XKP.KPEnumParser.DajEUslugiRaportAkcjaEnum(dzialanie.akcja1.Value.ToString()),
		            DataAkcji = dzialanie.dataAkcji.Value,
		            HasloStartowe = dzialanie.hasloStartowe,
		            Nazwisko = nazwiskoRow.Nazwisko,
		            Imiona = (nazwiskoRow.Imie1 + " " + nazwiskoRow.Imie2).Trim(),
                    URL= dzialanie.url
                };

            }
            

            return dane;

            

        }

        /// <summary>
        /// When the section reported as Footer starts, the page header and footer are hidden for
        /// the rest of the output.
        /// </summary>
        private void rptRaport_StartSection(object sender, C1.Win.C1Report.ReportEventArgs e)
        {
            if (e.Section.ToString() == "Footer")
            {
                rptRaport.Sections.PageHeader.Visible = false;
                rptRaport.Sections.PageFooter.Visible = false;
            }
        }
    }
}
