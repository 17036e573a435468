/*
 * Lists employees in a grid and lets the user tick rows, then runs either of two bulk actions for
 * the ticked numbers through CntrlKooperacja. The grid is bound through bds to
 * ds.ZarzadzanieKontami, extended at construction with an in-memory Wybor checkbox column.
 * OdswiezDane reloads the table when the form is first shown and again after each action. Each
 * action collects NrEwid values from the ticked rows, asks for confirmation, runs the controller
 * call inside a RaportPostepuDialog, and then shows the returned records in RptZarzadzanieKontami.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kooperacja.EInfra.Logika;
using Infra.KP.Kooperacja.EInfra.Model;
using Infra.Standardy;

namespace Infra.KP.Kooperacja.EInfra.Widok
{
    public partial class FrmZarzadzanieKontami : Form
    {
        /// <summary>
        /// Name of the checkbox column that exists only on the client; every selection query and
        /// toggle goes through it.
        /// </summary>
        private const string KolumnaWybor = "Wybor";
        /// <summary>
        /// Permissions passed to every CntrlKooperacja created by this form.
        /// </summary>
        private Uprawnienia upr;

        /// <summary>
        /// Konstruktor okna.
        /// </summary>
        public FrmZarzadzanieKontami(Uprawnienia upr)
        {
            InitializeComponent();
            this.infraFormExtender1.ExtendForm();
            this.upr = upr;

            // Wybor is added at runtime because the fetched table does not have it. A default of
            // false and no DBNull let the (bool) casts in the key handler and action queries
            // always succeed, including on rows that arrive through Merge.
            DataColumn colWybor = new DataColumn(KolumnaWybor, typeof(bool));
            colWybor.DefaultValue = false;
            colWybor.AllowDBNull = false;
            ds.ZarzadzanieKontami.Columns.Add(colWybor);

            // Rows are sorted by ExprCzyMaKonto first, then by surname and given names. Ascending
            // bool sorting puts false before true, so people without the flag are listed first.
            bds.Sort = String.Join(",", new string[]
            { ds.ZarzadzanieKontami.ExprCzyMaKontoColumn.ColumnName,
              ds.ZarzadzanieKontami.ExprNazwiskoColumn.ColumnName,
              ds.ZarzadzanieKontami.ExprImionaColumn.ColumnName,
            }
                       );
        }


        /// <summary>
        /// Fetches the table inside a non-cancellable marquee dialog and replaces the form's rows
        /// with the result. Because the merged rows take Wybor's default, every refresh clears all
        /// ticks.
        /// </summary>
        private void OdswiezDane()
        {

            RaportPostepuDialog dlg = null;
            
                dlg = new RaportPostepuDialog();
                dlg.InformacjaFormat = "Pobieranie danych, proszę czekać...";
                dlg.Text = "Pobieranie danych o kontach pracowników";
                dlg.InformacjaPoczatkowa = "Pobieranie danych, proszę czekać...";
                dlg.MoznaAnulowac = false;
                dlg.StylPaskaPostepu = ProgressBarStyle.Marquee;
                // The lambda fills its own table and returns it as the dialog's Wynik. ds is only
                // touched after ShowDialog returns.
                dlg.Logika = (Standardy.IRaportPostepu reporter) =>
                {
                    CntrlKooperacja ctrl = new CntrlKooperacja(upr);

                    DSKooperacja.ZarzadzanieKontamiDataTable dta = new DSKooperacja.ZarzadzanieKontamiDataTable();

                    ctrl.DajDaneOKontachPracownikow(dta);

                    return dta;
                };



                UseWaitCursor = true;

                DialogResult res = dlg.ShowDialog(this);

                // The table is cleared in both branches, so after a failed fetch the grid is left
                // empty rather than showing stale rows.
                ds.ZarzadzanieKontami.Clear();

                // The error box is shown only when the dialog aborted with a stored exception.
                // Every other outcome reads Wynik as the fetched table.
                if (res == DialogResult.Abort && dlg.Blad != null)
                {
                    Infra.Standardy.OknaDialogowe.ErrorSzablon("Wystąpił błąd podczas pobierania danych o kontach pracowników.", "Błąd", dlg.Blad);
                    
                }
                else
                {
                    DSKooperacja.ZarzadzanieKontamiDataTable dta = (DSKooperacja.ZarzadzanieKontamiDataTable)dlg.Wynik;
                    ds.ZarzadzanieKontami.Merge(dta);
                }

                UseWaitCursor = false;
        }

        private void FrmZarzadzanieKontami_Shown(object sender, EventArgs e)
        {
            OdswiezDane();
        }

        /// <summary>
        /// Space toggles Wybor on all selected rows as one group. If every selected row is already
        /// ticked they are all unticked; otherwise they are all ticked. Example: with 3 rows
        /// selected and 2 ticked, the flag ends false and all 3 become ticked; a second press
        /// unticks them all.
        /// </summary>
        private void dgMain_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ' ')
            {
                List<int> noweSelected = new List<int>();
                bool zaznaczajWszystko = true;
                // Starts at Rows.Fixed to skip the two header rows.
                for (int i = dgMain.Rows.Fixed; i < dgMain.Rows.Count; i++)
                {
                    if (dgMain.Rows[i].Selected)
                    {
                        noweSelected.Add(i);
                        zaznaczajWszystko = zaznaczajWszystko && (bool)dgMain[i, KolumnaWybor];
                    }
                }
                foreach (int i in noweSelected)
                {
                    dgMain[i, KolumnaWybor] = !zaznaczajWszystko;
                }
                // Marking the key handled stops the grid's own handling of the space, even when no
                // row is selected.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Data rows whose ExprCzyMaKonto is false are drawn in the grid's Frozen style. Selected
        /// rows are skipped so they keep the selection highlight.
        /// </summary>
        private void dgMain_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {

            if (e.Row >= dgMain.Rows.Fixed && e.Row < dgMain.Rows.Count)
            {
                Row row = dgMain.Rows[e.Row];
                if (!row.Selected)
                {
                    if (!(bool)row[ds.ZarzadzanieKontami.ExprCzyMaKontoColumn.ColumnName])
                    {
                        e.Style = dgMain.Styles[CellStyleEnum.Frozen];
                    }
                }
            }
        }

        /// <summary>
        /// Ticks every row of the table, then selects every data row so that a following space
        /// press unticks them all.
        /// </summary>
        private void btnZaznaczWszystko_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            foreach (DSKooperacja.ZarzadzanieKontamiRow row in ds.ZarzadzanieKontami)
            {
                row[KolumnaWybor] = true;
            }
            dgMain.Select(dgMain.Rows.Fixed, dgMain.Cols.Fixed, dgMain.Rows.Count-1, dgMain.Cols.Count-1);
        }

        private void btnRaport_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Creates accounts only for rows that are ticked and have ExprCzyMaKonto false. Rows are
        /// read from the grid, and Skip(Rows.Fixed) drops the header rows.
        /// </summary>
        private void btnUtworzKonto_Click(object sender, EventArgs e)
        {
            KPEUslugiRaport[] raporty;

            int[] numery = (from Row row in dgMain.Rows.Cast<Row>().Skip(dgMain.Rows.Fixed)
                            where (bool)row[KolumnaWybor] == true && (bool)row[ds.ZarzadzanieKontami.ExprCzyMaKontoColumn.ColumnName] == false
                            select (int)row[ds.ZarzadzanieKontami.NrEwidColumn.ColumnName]).ToArray();


            if (numery.Length == 0)
            {
                MessageBox.Show("Nie wybrano żadnej osoby, lub wszystkie wybrane osoby mają już założone konta.");
                return;
            }

            
            DialogResult dres = Infra.Standardy.OknaDialogowe.QuestionSzablon("Założyć konta dla wybranych osób?",
                                                                              "Zakładanie kont na serwerze e-usług");

            // Only an explicit No cancels; any other answer goes ahead.
            if (dres == DialogResult.No)
                return;


            // Pre-set to an empty array so that if the controller call fails before assigning, the
            // Length check below shows the "nothing done" message.
            raporty= new KPEUslugiRaport[0];

            /* RaportPostepuDialog */
            RaportPostepuDialog dlg = null;

            dlg = new RaportPostepuDialog();
            dlg.InformacjaFormat = "{0} (wykonano kroków: {1} z {2})";
            dlg.Text = "Zakładanie kont na serwerze e-usługi";
            dlg.InformacjaPoczatkowa = "Zakładanie kont, proszę czekać...";
            // The result comes back through the captured raporty variable, so the lambda returns
            // null.
            dlg.Logika = (Standardy.IRaportPostepu reporter) =>
            {
                CntrlKooperacja ctrl = new CntrlKooperacja(upr);

                raporty = ctrl.UtworzKonto(numery, reporter);

                return null;
            };



            dlg.ShowDialog(this);

            // The refresh runs before the error and report are shown, so the grid shows the
            // reloaded data and all ticks are cleared even after a failure.
            OdswiezDane();

            if (dlg.DialogResult == DialogResult.Abort)
            {
                Infra.Standardy.OknaDialogowe.ErrorSzablon("Wystąpił błąd podczas zakładania kont.", "Błąd", dlg.Blad);
            }


            if(raporty.Length == 0)
            {
                MessageBox.Show(this, "Żadne konto nie zostało założone. Upewnij się, czy wybrano chociaż jednego pracownika który nie ma jeszcze konta.",
                                "Zakładanie konta");
            }
            else
            {
                // Passing true makes the report show its Info subreport.
                RptZarzadzanieKontami rpt = new RptZarzadzanieKontami();
                rpt.PokazRaport(raporty,true,this);
            }
        }

        /// <summary>
        /// Mirror of btnUtworzKonto_Click, restricted to ticked rows whose ExprCzyMaKonto is true.
        /// </summary>
        private void btnSkasujKonto_Click(object sender, EventArgs e)
        {
            KPEUslugiRaport[] raporty;

            int[] numery = (from Row row in dgMain.Rows.Cast<Row>().Skip(dgMain.Rows.Fixed)
                            where (bool)row[KolumnaWybor] == true && (bool)row[ds.ZarzadzanieKontami.ExprCzyMaKontoColumn.ColumnName] == true
                            select (int)row[ds.ZarzadzanieKontami.NrEwidColumn.ColumnName]).ToArray();


            if (numery.Length == 0)
            {
                MessageBox.Show("Nie wybrano żadnej osoby, lub wszystkie wybrane osoby nie mają jeszce założonego konta.");
                return;
            }

            DialogResult dres = Infra.Standardy.OknaDialogowe.QuestionSzablon("Skasować konta dla wybranych osób?",
                                                                              "Kasowanie kont na serwerze e-usług");

            if (dres == DialogResult.No)
                return;

            raporty = new KPEUslugiRaport[0];

            /* RaportPostepuDialog */
            RaportPostepuDialog dlg = null;

            dlg = new RaportPostepuDialog();
            dlg.InformacjaFormat = "{0} (wykonano kroków: {1} z {2})";
            dlg.Text = "Kasowanie kont na serwerze e-usługi";
            dlg.InformacjaPoczatkowa = "Kasowanie kont, proszę czekać...";
            dlg.Logika = (Standardy.IRaportPostepu reporter) =>
            {
                CntrlKooperacja ctrl = new CntrlKooperacja(upr);

                raporty = ctrl.SkasujKonto(numery, reporter);

                return null;
            };



            dlg.ShowDialog(this);

            OdswiezDane();

            if (dlg.DialogResult == DialogResult.Abort)
            {
                Infra.Standardy.OknaDialogowe.ErrorSzablon("Wystąpił błąd podczas kasowania kont.", "Błąd", dlg.Blad);
            }
            

            if (raporty.Length == 0)
            {
                MessageBox.Show(this, "Żadne konto nie zostało skasowane. Upewnij się, czy wybrano chociaż jednego pracownika który ma już konta.",
                                "Kasowanie konta");
            }
            else
            {
                RptZarzadzanieKontami rpt = new RptZarzadzanieKontami();
                // Passing false hides the report's Info field.
                rpt.PokazRaport(raporty, false,this);
            }

        }


     
    }
}
