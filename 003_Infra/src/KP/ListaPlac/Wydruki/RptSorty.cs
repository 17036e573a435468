/*
 * Prints a cash-denomination breakdown for one payroll list. The constructor only stores the
 * permissions, the controller and the payroll register record. PokazRaport asks the controller for
 * the dataset, binds its detail table to the designer report and its totals table to the report's
 * "Sumy" subreport, fills the subreport header and hands the report to FrmWydruk. While the report
 * renders, repDetale_StartSection rebuilds the group header text from the register record and from
 * the dataset that PokazRaport kept in a field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Infra;
using Infra.Narzedzia;
using Infra.Bezpieczenstwo;
using Wydruki;
using Wydruki.Prezentacja;
using Infra.XInfra;
using Infra.Formy;
using Infra.Standardy;
using Infra.Obliczenia;
using C1.Win.C1Report;

namespace Infra.KP.ListaPlac.Wydruki
{
    public partial class RptSorty : Form
    {
        Uprawnienia upr;

        private CntrlListaPlac cntrl;
        Infra.KP.Dziedzinowa.KPWyplatyRejestr kpwyprej;

        /// <summary>
        /// Kept after PokazRaport so that the section handler can read the currency from the totals
        /// table during rendering.
        /// </summary>
        private DSSortyPieniezne ds;

        /// <summary>
        /// Assigned the designer's repDetale in PokazRaport; the field properties below read
        /// through it, so they work only after that assignment.
        /// </summary>
        private C1.Win.C1Report.C1Report rptDetale;


        public RptSorty(Uprawnienia up, CntrlListaPlac c, Infra.KP.Dziedzinowa.KPWyplatyRejestr rej)
        {
            InitializeComponent();
            upr = up;
            cntrl = c;
            kpwyprej = rej;
        }

        public void PokazRaport(IWin32Window oknoRodzica) 
        {
            // Wywołaj procedurę, aby otrzymać dane do raportu
            ds = cntrl.KPLP_DRUK_SORTY_PIENIEZNE(kpwyprej.okresO.Value, kpwyprej.rejestrLP.Value, kpwyprej.rokObrach.Value, kpwyprej.mcObrach.Value, kpwyprej.nrListy.Value, oknoRodzica);
            // A null result ends the method without any message, while an empty detail table shows
            // a warning and stops.
            if (ds == null)
                return;
            if (ds.ROBSorty_2.Count == 0)
            { Infra.Standardy.OknaDialogowe.WarningSzablon("Brak danych spełniających warunki"); return; }
            BindingSource bsDetale = new BindingSource(ds, ds.ROBSorty_2.TableName);
            // Groups rows by payment place and, within each place, lists the highest denomination
            // first.
            bsDetale.Sort = "MiejsceWyplaty ASC, Nominal DESC";
            //objętośc kasetki       
            BindingSource bsSumy = new BindingSource(ds, ds.ROBSorty.TableName);
            bsSumy.Sort = "Nominal DESC";
            // Rows with a zero or negative count are filtered out, so only denominations actually
            // paid out appear in the totals subreport.
            bsSumy.Filter = "Ilosc>0";

            // W przypadku przewidywania zmiany zawartości wierszy Podraportu, można zrobić procedurę,
            // która wygeneruje dynamicznie wersję podraportu dopasowaną do danych źródłowych i ewentualnych
            // elementów dodatkowych (np. sum grupy). W tym wypadku żadna z powyższych okoliczności nie występuje i
            // raport główny jest aktualny.  
            C1.Win.C1Report.C1Report rptRaportWyboru = null;


            this.rptDetale = this.repDetale;

            this.rptDetale.DataSource.RecordSource = null;
            this.rptDetale.DataSource.Recordset = bsDetale;


            this.PolePodraportSumy.Subreport.DataSource.RecordSource = null;
            this.PolePodraportSumy.Subreport.DataSource.Recordset = bsSumy;
            this.PoleNaglowekSumy.Text = "Zestawienie nominałów z wypłat gotówkowych "+System.Environment.NewLine+
                              "Lista płac: " + kpwyprej.rejestrLP.Value.ToString();
            // Month is padded to two digits and list number to four, so month 3 and list 12 give
            // ".../03/0012".
            this.PoleNaglowekSumy.Text += "/" + kpwyprej.rokObrach.Value.ToString() + "/" + kpwyprej.mcObrach.Value.ToString().PadLeft(2, '0') + "/" + kpwyprej.nrListy.Value.ToString().PadLeft(4, '0') + System.Environment.NewLine;
            // The currency is taken from the first row of the totals table, so at least one such
            // row must exist.
            this.PoleNaglowekSumy.Text+="Wszystkie miejsca wypłaty     Waluta: " + ds.ROBSorty[0]["SyWaluty"].ToString() ;
            

            // No selection report is passed here (rptRaportWyboru is null), only the detail report
            // with its binding source and an empty dictionary.
            FrmWydruk fw = new FrmWydruk(oknoRodzica, upr, "NKP", //Wydruk można wysłać do Dokumentów Księgowych
                                        "KP-LP-" + kpwyprej.rejestrLP.Value.ToString(),
                                        null, null, rptRaportWyboru, null,
                                        rptDetale, null,
                                        bsDetale, new Dictionary<String, String>());
            // If FrmWydruk comes back cancelled, the method returns before PokazSlownik is called.
            if (fw.Anuluj)
            {
                return;
            };
            fw.PokazSlownik();

        }

        private Field PolePodraportSumy
        {
            get
            {
                return this.rptDetale.Fields["Sumy"];
            }
        }

        private Field PoleNaglowekSumy
        {
            get
            {
                return this.PolePodraportSumy.Subreport.Fields["NaglPodsum"];
            }
        }
        private Field PoleNaglMWyp
        {
            get
            {
                return this.rptDetale.Fields["NaglMWyp"];
            }
        }
        private Field robMcWyp
        {
            get
            {
                return this.rptDetale.Fields["McWyp"];
            }
        }

        private void repDetale_StartSection(object sender, ReportEventArgs e)
        {

            // Runs at each first-level group header, so each group gets a header naming its own
            // payment place from the current McWyp value; a null value leaves the place name
            // blank.
            if (e.Section == SectionTypeEnum.GroupHeader1)
            {
                this.PoleNaglMWyp.Text = "Zestawienie nominałów z wypłat gotówkowych "+System.Environment.NewLine +"Lista płac: " + kpwyprej.rejestrLP.Value.ToString();
                this.PoleNaglMWyp.Text += "/" + kpwyprej.rokObrach.Value.ToString() + "/" + kpwyprej.mcObrach.Value.ToString().PadLeft(2, '0') + "/" + kpwyprej.nrListy.Value.ToString().PadLeft(4, '0') + System.Environment.NewLine;
                this.PoleNaglMWyp.Text += "Miejsce wypłaty: " + this.robMcWyp.Value?.ToString() + " Waluta: " + ds.ROBSorty[0]["SyWaluty"].ToString() ;
            }        
        }

    }
}
