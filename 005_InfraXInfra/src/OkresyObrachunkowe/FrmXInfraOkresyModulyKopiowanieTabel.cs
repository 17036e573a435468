/*
 * Shows a modal window that copies a set of tables into a new accounting period on a background
 * worker and reports each table's outcome in a bound grid. KopiujTabele fills listaTabel from
 * three arrays, binds it and opens the dialog. Load then starts the worker, whose DoWork walks the
 * same list, calls each table's copy routine and updates the row objects. ProgressChanged moves
 * the bar and repaints the grid on the UI thread. The button first cancels the worker; once
 * RunWorkerCompleted has relabelled it, a click closes the window, and rows carrying an error text
 * show a link-styled description that opens that text on click.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Infra.Standardy;
using Infra.XInfra.OkresyObrachunkowe.KlasyUlotne;

namespace Infra.XInfra.OkresyObrachunkowe
{
    internal partial class FrmXInfraOkresyModulyKopiowanieTabel : Form
    {
        /// <summary>
        /// Each status string also serves as a key of the Status column's image map built in the
        /// constructor, so a new status needs its own entry there to get an image.
        /// </summary>
        private const string StatusOczekuje = "Oczekuję";
        private const string StatusZakonczono = "Zakonczono";
        private const string StatusBlad = "Błąd";
        private const string StatusKopiowanie = "Kopiowanie";
        private const string StatusAnulowano = "Anulowano";

        /// <summary>
        /// Names of the two grid styles registered in the constructor and picked in
        /// flexGrid_OwnerDrawCell.
        /// </summary>
        private const string StylHiperlacze = "Hiperlacze";
        private const string StylHiperlaczeAktywne = "HiperlaczeAktywne";

        /// <summary>
        /// Shared by the UI thread and the worker; its order is the grid's row order, so a grid
        /// row's DataIndex indexes this list directly.
        /// </summary>
        private List<StatusKopiowaniaTabeli> listaTabel = new List<StatusKopiowaniaTabeli>();
        /// <summary>
        /// Denominator of the progress percentage: the waiting tables plus the failed ones that are
        /// retried; tables already finished are skipped and not counted.
        /// </summary>
        private int liczbaTabelDoSkopiowania = 0;

        /// <summary>
        /// Starts true and is cleared by any table error or by cancellation; KopiujTabele returns
        /// it once the dialog has closed.
        /// </summary>
        private bool skopiowanoWszystkieTabele = true;

        private CntrlOkresyObrachunkowe cntrl;
        private int okresO;
        private int popOkres;

        public FrmXInfraOkresyModulyKopiowanieTabel(CntrlOkresyObrachunkowe cntrl)
        {
            InitializeComponent();
            this.cntrl = cntrl;

            // Maps each status string to the image the Status column shows for it.
            Dictionary<string, object> mapaObrazkow = new Dictionary<string, object>();
            mapaObrazkow.Add(StatusOczekuje, Properties.Resources.Progress);
            mapaObrazkow.Add(StatusKopiowanie, Properties.Resources.gear_2);
            mapaObrazkow.Add(StatusZakonczono, Properties.Resources.OK);
            mapaObrazkow.Add(StatusBlad, Properties.Resources.Critical);
            mapaObrazkow.Add(StatusAnulowano, Properties.Resources.Alert);
            flexGrid.Cols["Status"].ImageMap = mapaObrazkow;

            // The LinkLabel is used only to read the default link colours for the two underlined
            // styles.
            LinkLabel ll = new LinkLabel();
            CellStyle csH = flexGrid.Styles.Add(StylHiperlacze);
            csH.Font = new Font(flexGrid.Font, FontStyle.Underline);
            csH.ForeColor = ll.LinkColor;
            csH = flexGrid.Styles.Add(StylHiperlaczeAktywne);
            csH.Font = new Font(flexGrid.Font, FontStyle.Underline);
            csH.ForeColor = ll.ActiveLinkColor;
        }

        private void FrmKPXOkresyModulyKopiowanieTabel_Load(object sender, EventArgs e)
        {
            // Starting here, not in KopiujTabele, means copying begins only once the dialog is
            // shown, after listaTabel has been filled and bound.
            bgwKopiowanie.RunWorkerAsync();
        }

        /// <summary>
        /// Kopiowanie tabel do nowego okresu obrachunkowego
        /// </summary>
        /// <returns>Zwraca true jeżeli tabele zostały skopiowane poprawnie</returns>
        internal bool KopiujTabele(XInfraTabelaDoKopiowania[] doSkopiowania, XInfraTabelaDoKopiowania[] zakonczone, XInfraTabelaDoKopiowania[] bledne, int okresO, int popOkres, IWin32Window oknoRodzica)
        {
            // The worker reads these fields and listaTabel, so they must be set before ShowDialog
            // below, which also blocks this call until the window closes.
            this.okresO = okresO;
            this.popOkres = popOkres;
            // Example: 5 waiting and 2 failed tables give 7; finished tables are never copied
            // again, so they are left out.
            liczbaTabelDoSkopiowania = doSkopiowania.Length + bledne.Length;

            foreach (XInfraTabelaDoKopiowania tabela in doSkopiowania)
            {
                listaTabel.Add(new StatusKopiowaniaTabeli(tabela, StatusOczekuje));
            }

            foreach (XInfraTabelaDoKopiowania tabela in zakonczone)
            {
                listaTabel.Add(new StatusKopiowaniaTabeli(tabela, StatusZakonczono));
            }

            foreach (XInfraTabelaDoKopiowania tabela in bledne)
            {
                listaTabel.Add(new StatusKopiowaniaTabeli(tabela, StatusBlad));
            }

            bds.DataSource = listaTabel;
            bds.ResetBindings(false);
            // Returns only after the user closes the window, so the result reflects every error
            // and any cancellation.
            this.ShowDialog(oknoRodzica);
            return skopiowanoWszystkieTabele;
        }

        private void bgwKopiowanie_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and changes the shared row objects in place; the grid
            // shows these changes only when ProgressChanged refreshes it.
            IEnumerator<StatusKopiowaniaTabeli> tabele = (IEnumerator<StatusKopiowaniaTabeli>)listaTabel.GetEnumerator();
            int skopiowano = 0;
            // Cancellation is checked only between tables, so a table whose copy has started
            // always runs to its end.
            while (tabele.MoveNext() && !bgwKopiowanie.CancellationPending)
            {
                StatusKopiowaniaTabeli tabela = tabele.Current;

                // Only rows from the zakonczone array are skipped; rows from bledne are copied
                // again.
                if (tabela.Status == StatusZakonczono)
                {
                    continue;
                }

                tabela.Status = StatusKopiowanie;
                // Reached only for a waiting or failed row, so the denominator is at least 1 here.
                // Example: 7 to copy with 3 done gives 300 / 7 = 42 percent.
                bgwKopiowanie.ReportProgress(skopiowano * 100 / liczbaTabelDoSkopiowania);

                string wyjatek = "";
                // An empty wyjatek means success; a non-empty one overrides the status and
                // description set just below.
                int liczbaRekordow = tabela.Tabela.KopiujTabele(popOkres, okresO, out wyjatek);

                tabela.Status = StatusZakonczono;

                // -999 is the marker KopiujTabele returns for the installation-data entry, which
                // copies no records.
                if (liczbaRekordow == -999)
                {
                    tabela.Opis = "Utworzono dane instalacyjne";
                }
                else
                {
                    tabela.Opis = String.Format("Skopiowano {0} rekordów", liczbaRekordow);
                }

                // A partial failure counts as an error even if some records were written; the
                // record count is replaced by the error description.
                if (wyjatek != "")
                {
                    skopiowanoWszystkieTabele = false;
                    tabela.Status = StatusBlad;
                    tabela.Wyjatek = wyjatek;
                    tabela.Opis = "Błąd kopiowania";
                }

                ++skopiowano;
                bgwKopiowanie.ReportProgress(skopiowano * 100 / liczbaTabelDoSkopiowania);
            }

            // Lets RunWorkerCompleted tell a requested stop from a normal end of the list.
            e.Cancel = bgwKopiowanie.CancellationPending;
        }

        private void bgwKopiowanie_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread; the refresh repaints the statuses and descriptions the worker
            // has changed.
            pbPostep.Value = e.ProgressPercentage;
            flexGrid.Refresh();
        }

        private void bgwKopiowanie_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Only rows still waiting become cancelled; the row being copied when cancellation was
            // requested had already finished.
            if (e.Cancelled)
            {
                skopiowanoWszystkieTabele = false;
                lblStatus.Text = "Anulowano kopiowanie";
                foreach (StatusKopiowaniaTabeli tabela in listaTabel)
                {
                    if (tabela.Status == StatusOczekuje)
                    {
                        tabela.Status = StatusAnulowano;
                    }
                }
                flexGrid.Refresh();
            }
            else
            {
                lblStatus.Text = "Kopiowanie zakończone";
            }

            // The worker is no longer busy, so the next click takes the Close branch.
            btnAnuluj.Text = "&Zamknij";
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            // The designer sets DialogResult.None on this button, so a click while copying only
            // requests cancellation instead of closing the modal dialog.
            if (bgwKopiowanie.IsBusy)
            {
                lblStatus.Text = "Trwa anulowanie...";
                bgwKopiowanie.CancelAsync();
            }
            else
            {
                Close();
            }
        }

        private void flexGrid_MouseMove(object sender, MouseEventArgs e)
        {
            // Shows the hand cursor only over the drawn text of a description that carries an
            // error. Example: cell left at 200, text 80 px wide, mouse at 270 gives 70 <= 80, so
            // the hand is shown.
            HitTestInfo hti = flexGrid.HitTest(e.X, e.Y);
            bool wSrodku = false;
            if (hti.Type == HitTestTypeEnum.Cell)
            {
                // DataIndex is negative for rows not bound to data, such as the header.
                int dataIdx = flexGrid.Rows[hti.Row].DataIndex;
                bool wlasciwaKolumna = flexGrid.Cols["Opis"].Index == hti.Column;
                if (dataIdx >= 0 && wlasciwaKolumna)
                {
                    StatusKopiowaniaTabeli tabela = listaTabel[dataIdx];
                    if (tabela.Wyjatek != null)
                    {
                        using (Graphics g = flexGrid.CreateGraphics())
                        {
                            Rectangle r = flexGrid.GetCellRect(hti.Row, hti.Column, false);
                            int x = (int)g.MeasureString(tabela.Opis, flexGrid.Font).Width;
                            wSrodku = e.X - r.Left <= x;
                        }
                    }
                }
            }

            Cursor = wSrodku ? Cursors.Hand : Cursors.Default;
        }

        private void flexGrid_MouseClick(object sender, MouseEventArgs e)
        {
            // The hand cursor set in MouseMove is the only gate, so the column and error checks
            // are not repeated here.
            if (Cursor == Cursors.Hand)
            {
                HitTestInfo hti = flexGrid.HitTest(e.X, e.Y);
                if (hti.Type == HitTestTypeEnum.Cell)
                {
                    int dataIdx = flexGrid.Rows[hti.Row].DataIndex;
                    if (dataIdx >= 0)
                    {
                        StatusKopiowaniaTabeli tabela = listaTabel[dataIdx];
                        OknaDialogowe.ErrorSzablon("Błąd kopiowania tabeli", StatusBlad, tabela.Wyjatek, this, new Exception(""));
                    }
                }
            }
        }

        private void flexGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // The active style depends on the form's cursor and the current button state, not on
            // the cell under the mouse, so every error description takes it while the button is
            // held over a link.
            int dataIdx = flexGrid.Rows[e.Row].DataIndex;
            bool wlasciwaKolumna = flexGrid.Cols["Opis"].Index == e.Col;
            if (dataIdx >= 0 && wlasciwaKolumna)
            {
                StatusKopiowaniaTabeli tabela = listaTabel[dataIdx];
                if (tabela.Wyjatek != null)
                {
                    if (Cursor == Cursors.Hand && Control.MouseButtons == MouseButtons.Left)
                    {
                        e.Style = flexGrid.Styles[StylHiperlaczeAktywne];
                    }
                    else
                    {
                        e.Style = flexGrid.Styles[StylHiperlacze];
                    }
                }
            }
        }
    }
}
