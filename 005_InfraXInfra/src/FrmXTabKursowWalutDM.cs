/*
 * Edits one bank's currency-rate table for a chosen date. Choosing a rate date reloads the dataset
 * through the controller and adds a zero-rate row for every listed currency that has none. The
 * user types rates in the grid, or fetches average rates in a background worker. OK checks the
 * rows and saves them through the controller. The wait flag is set while the worker runs, and
 * during that time Cancel, OK and the download button only show a "please wait" notice.
 */
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Xml.Serialization;
using Infra.Standardy;
using Infra.Formy;

namespace Infra.XInfra
{
    public partial class FrmXTabKursowWalutDM : Form
    {

        /// <summary>
        /// Cell value captured in dg_BeforeEdit, written back by dg_AfterEdit when the new entry is
        /// out of range.
        /// </summary>
        private decimal kurs;
        /// <summary>
        /// Supplies the login stamped into the audit columns of every row that SetData adds.
        /// </summary>
        private Bezpieczenstwo.Uprawnienia upr = null;
        private CntrlXTabKursowWalut cntrl = null;
        /// <summary>
        /// Descriptor of the edited table. rodzTab picks the layout: '1' is buy/sell, '2' is
        /// average, and any other value is treated as a customs-style table with a validity end
        /// date.
        /// </summary>
        private XTabKursowBanki ent = null;
        /// <summary>
        /// True from btnInternet_Click until bgw_DoWork finishes. Every exit path of the worker
        /// clears it.
        /// </summary>
        private bool wait = false;

        public FrmXTabKursowWalutDM(Bezpieczenstwo.Uprawnienia upr, CntrlXTabKursowWalut cntrl, XTabKursowBanki ent)
        {
            InitializeComponent();
            this.upr = upr;
            this.cntrl = cntrl;
            this.ent = ent;

            // The group caption is built from the table code and the bank name.
            grbBox.Text = "Aktualizacja tabeli kursów " + ent.tKursuBank + " " + ent.bankNazwa;

            // Without an access code the table cannot be downloaded, so the download button is
            // disabled.
            if (ent.kodDostepu == "")
            {
                btnInternet.Enabled = false;
            }

            if (ent.rodzTab == '1')
            {
                dg.Cols["KursSredni"].Visible = false;
                dg.Cols["KursKupno"].Visible = true;
                dg.Cols["KursSprzedaz"].Visible = true;
                lblDataDo.Visible = false;
                dtpDataDo.Visible = false;
            }
            else
            {
                dg.Cols["KursSredni"].Visible = true;
                dg.Cols["KursKupno"].Visible = false;
                dg.Cols["KursSprzedaz"].Visible = false;
                if (ent.rodzTab == '2')
                {
                    dg.Cols["KursSredni"].Caption = "Kurs średni";
                    lblDataDo.Visible = false;
                    dtpDataDo.Visible = false;
                }
                else
                {
                    dg.Cols["KursSredni"].Caption = "Kurs celny";
                    lblDataDo.Visible = true;
                    dtpDataDo.Visible = true;
                }
            }
            // Columns are switched before ExtendForm so it sees the final layout. Assigning
            // today's date then goes through the ValueChanged handler wired in
            // InitializeComponent, which loads the table for today.
            infraFormExtender1.ExtendForm();
            dtpDataKursu.Value = DateTime.Today;

            txtNumerTabeli.Select();
        }

        /// <summary>
        /// Reloads the dataset for the current rate date and makes sure each currency in
        /// XWykazWalut has a row, then writes the table number back to the text box. When no row
        /// exists yet, every currency gets a new row with zero rates, status "U" and the user's
        /// login. When some rows exist, only the missing currencies are added, and the table number
        /// comes from the stored rows; if several rows are found, the last one read wins.
        /// </summary>
        private void SetData()
        {
            string nrTabeli = txtNumerTabeli.Text;
            // The minimum SqlDateTime value stands for "no date chosen". In that case nothing is
            // reloaded and the typed table number is kept.
            if (dtpDataKursu.Value != new DateTime(1753, 1, 1))
            {
                // The reload rebinds the grid, so the cursor row is saved first. If the new data
                // has fewer rows, the catch moves the cursor to the last row.
                int row = dg.Row;
                cntrl.GetDataDM(ds, ent.tKursuBank, dtpDataKursu.Value);
                try
                {
                    dg.Row = row;
                }
                catch
                {
                    dg.Row = dg.Rows.Count - 1;
                }
                if (ds.XTabKursowWalut.Rows.Count == 0)
                {
                    foreach (DSXTabKursowWalutDM.XWykazWalutRow dr in ds.XWykazWalut.Rows)
                    {
                        // Customs-style tables take their end date from dtpDataDo, which the
                        // rate-date handler has already set to month end.
                        if (ent.rodzTab == '3')
                        {
                            ds.XTabKursowWalut.AddXTabKursowWalutRow(
                                (short)ent.okresO.Value,
                                ent.tKursuBank,
                                dr.SyWaluty,
                                dr.NaWaluty,
                                (int)dr.JePrzelicz,
                                dtpDataKursu.Value,
                                dtpDataDo.Value,
                                txtNumerTabeli.Text,
                                decimal.Zero,
                                decimal.Zero,
                                decimal.Zero,
                                "U",
                                upr.Login,
                                DateTime.Now,
                                upr.Login,
                                DateTime.Now);
                        }
                        else
                        {
                            // The add method needs a value for DataObDo, so DateTime.Now is passed
                            // and then cleared to null. Buy/sell and average rates carry no end
                            // date.
                            DSXTabKursowWalutDM.XTabKursowWalutRow dr2 = ds.XTabKursowWalut.AddXTabKursowWalutRow(
                                (short)ent.okresO.Value,
                                ent.tKursuBank,
                                dr.SyWaluty,
                                dr.NaWaluty,
                                (int)dr.JePrzelicz,
                                dtpDataKursu.Value,
                                DateTime.Now,
                                txtNumerTabeli.Text,
                                decimal.Zero,
                                decimal.Zero,
                                decimal.Zero,
                                "U",
                                upr.Login,
                                DateTime.Now,
                                upr.Login,
                                DateTime.Now);
                            dr2.SetDataObDoNull();
                        }
                    }
                }
                else
                {
                    foreach (DSXTabKursowWalutDM.XWykazWalutRow dr in ds.XWykazWalut.Rows)
                    {
                        // Finding a stored row means this currency already exists, so only its
                        // table number is read.
                        if (ds.XTabKursowWalut.FindByOkresOTKursuBankSyWalutyDataObOd((short)CntrlXOkresy.okresFirmy.okresO, ent.tKursuBank, dr.SyWaluty, dtpDataKursu.Value) == null)
                        {
                            if (ent.rodzTab == '3')
                            {
                                ds.XTabKursowWalut.AddXTabKursowWalutRow(
                                    (short)ent.okresO.Value,
                                    ent.tKursuBank,
                                    dr.SyWaluty,
                                    dr.NaWaluty,
                                    (int)dr.JePrzelicz,
                                    dtpDataKursu.Value,
                                    dtpDataDo.Value,
                                    txtNumerTabeli.Text,
                                    decimal.Zero,
                                    decimal.Zero,
                                    decimal.Zero,
                                    "U",
                                    upr.Login,
                                    DateTime.Now,
                                    upr.Login,
                                    DateTime.Now);
                            }
                            else
                            {
                                DSXTabKursowWalutDM.XTabKursowWalutRow dr2 = ds.XTabKursowWalut.AddXTabKursowWalutRow(
                                    (short)ent.okresO.Value,
                                    ent.tKursuBank,
                                    dr.SyWaluty,
                                    dr.NaWaluty,
                                    (int)dr.JePrzelicz,
                                    dtpDataKursu.Value,
                                    DateTime.Now,
                                    txtNumerTabeli.Text,
                                    decimal.Zero,
                                    decimal.Zero,
                                    decimal.Zero,
                                    "U",
                                    upr.Login,
                                    DateTime.Now,
                                    upr.Login,
                                    DateTime.Now);
                                dr2.SetDataObDoNull();
                            }
                        }
                        else
                        {
                            nrTabeli = ds.XTabKursowWalut.FindByOkresOTKursuBankSyWalutyDataObOd((short)CntrlXOkresy.okresFirmy.okresO, ent.tKursuBank, dr.SyWaluty, dtpDataKursu.Value).NrTabeli;
                        }
                    }
                }
            }
            // Assigning the text fires txtNumerTabeli_TextChanged, which copies the number into
            // every row.
            txtNumerTabeli.Text = nrTabeli;
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            if (wait)
            {
                Wait();
            }
            else
                this.Close();
        }

        /// <summary>
        /// For customs-style tables, the end date is set to the last day of the rate month before
        /// SetData runs, so the rows it adds pick up that end date. For example, any day in March
        /// gives the first of March, plus one month, minus one day: March 31.
        /// </summary>
        private void dtpDataKursu_ValueChanged(object sender, EventArgs e)
        {
            if (dtpDataKursu.Value != new DateTime(1753, 1, 1))
            {
                if (ent.rodzTab == '3')
                {
                    dtpDataDo.Value = new DateTime(dtpDataKursu.Value.Year, dtpDataKursu.Value.Month, 1).AddMonths(1).AddDays(-1);
                }
            }
            SetData();
            // Focus goes to the first rate column that is visible: buy for buy/sell tables,
            // otherwise the average or customs column.
            if (dg.Cols["KursKupno"].Visible )
            {
                dg.Col = dg.Cols["KursKupno"].Index;
            }
            else
            {
                dg.Col = dg.Cols["KursSredni"].Index;
            }
        }

        /// <summary>
        /// Starts the download only once. A second click while the worker runs just shows the wait
        /// notice.
        /// </summary>
        private void btnInternet_Click(object sender, EventArgs e)
        {
            if (wait)
            {
                Wait();
            }
            else
            {
                wait = true;
                bgw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Saves the table, unless a download is still running.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (wait)
            {
                Wait();
            }
            else
            {
                bool kontrola = true;
                // Buy/sell tables need both rates filled or both left at zero in every row. For
                // example, buy 4.30 with sell 0 blocks the save, while a row with both at zero
                // passes.
                foreach (DSXTabKursowWalutDM.XTabKursowWalutRow row in ds.XTabKursowWalut.Rows)
                {
                    if (ent.rodzTab == '1')
                    {
                        if ((row.KursKupno != decimal.Zero && row.KursSprzedaz == decimal.Zero) || (row.KursKupno == decimal.Zero && row.KursSprzedaz != decimal.Zero))
                        {
                            kontrola = false;
                        }
                    }
                }
                if (!kontrola)
                {
                    OknaDialogowe.ErrorSzablon("Jeżeli wypełniony kurs kupna, wymagane wypełnienie kursu sprzedaży. Jeżeli wypełniony kurs sprzedaży, wymagane wypełnienie kursu kupna");
                }
                else
                {
                    // If saving throws, the form stays open with its data, so the user can retry.
                    try
                    {
                        cntrl.ZapiszKursy(ds, ent);
                        this.Close();
                    }
                    catch (Exception ex)
                    {
                        OknaDialogowe.DodawanieNiePowiodloSie(this, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. Progress codes 1–7 are shown as status text by
        /// bgw_ProgressChanged. The service Test call decides availability, and any exception
        /// during Test counts as "unavailable". Each early return clears wait itself because it
        /// skips the final assignment.
        /// </summary>
        private void bgw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            WalutownikWS.WalutownikWSClient sw = null;
            try
            {
                sw = new WalutownikWS.WalutownikWSClient();
                bgw.ReportProgress(1);
                bool test;
                try
                {
                    test = sw.Test();
                }
                catch
                {
                    test = false;
                }
                if (!test)
                {
                    bgw.ReportProgress(2);
                    wait = false;
                    return;
                }
                bgw.ReportProgress(3);
                // The service serves the average rates (table kind '2') alone.
                if (ent.rodzTab != '2')
                {
                    bgw.ReportProgress(4);
                    wait = false;
                    return;
                }
                foreach (DSXTabKursowWalutDM.XTabKursowWalutRow row in ds.XTabKursowWalut.Rows)
                {
                    bgw.ReportProgress(5, row.SyWaluty);
                    // The day's average rate goes into the row on the window's thread; OK saves it as a typed one.
                    Infra.Internet.SredniKursWaluty kurs = Infra.Internet.SrednieKursyWalut.DajKursWaluty(row.DataObOd, row.SyWaluty);
                    if (kurs != null) Invoke(new Action(() => row.KursSredni = kurs.Kurs));
                }
                bgw.ReportProgress(6);
            }
            catch
            {
                bgw.ReportProgress(7);
            }
            finally
            {
                // Close can throw on a faulted channel; Abort then releases it.
                if (sw != null)
                {
                    try
                    {
                        sw.Close();
                    }
                    catch
                    {
                        sw.Abort();
                    }
                }
            }
            wait = false;

        }

        /// <summary>
        /// Runs on the UI thread and turns the worker's codes into status text. Codes 2 and 4 also
        /// show a notice. Code 5 carries the currency symbol in UserState.
        /// </summary>
        private void bgw_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            switch (e.ProgressPercentage)
            {
                case 1:
                    lblInternet.Text = "Sprawdzam dostępność serwisu internetowego";
                    break;
                case 2:
                    lblInternet.Text = "Bezczynny - serwis internetowy chwilowo niedostępny. Proszę spróbować poźniej.";
                    OknaDialogowe.AsteriskSzablon("Serwis internetowy chwilowo niedostępny. Proszę spróbować poźniej");
                    break;
                case 3:
                    lblInternet.Text = "Sprawdzam, czy dostępne są kursy walut dla wybranego banku";
                    break;
                case 4:
                    lblInternet.Text = "Bezczynny - Dla wybranego banku nie są jeszcze gromadzone dane o kursach walut.";
                    OknaDialogowe.AsteriskSzablon("Dla wybranego banku nie są jeszcze gromadzone dane o kursach walut.");
                    break;
                case 5:
                    lblInternet.Text = "Sprawdzam kursy dla waluty " + e.UserState.ToString() + ".";
                    break;
                case 6:
                    lblInternet.Text = "Bezczynny - Pobieranie zakończone";
                    break;
                case 7:
                    lblInternet.Text = "Bezczynny - Wystąpiły błędy";
                    break;
            }
        }

        /// <summary>
        /// int.Parse accepts only digits, so text such as "12/A" leaves nr at 0 and every row gets
        /// "0". A number such as "007" is stored as "7".
        /// </summary>
        private void txtNumerTabeli_TextChanged(object sender, EventArgs e)
        {
            int nr = 0;
            try
            {
                nr = int.Parse(txtNumerTabeli.Text);
            }
            catch { }
            foreach (DSXTabKursowWalutDM.XTabKursowWalutRow row in ds.XTabKursowWalut.Rows)
            {
                row.NrTabeli = nr.ToString();
            }
        }

        /// <summary>
        /// Input below 0 or at 100 and above is replaced with the value saved before the edit,
        /// formatted as currency with 4 decimals. The rest sets what Enter and Tab do next: buy
        /// moves across to sell; sell moves down and returns to the buy column; average moves down.
        /// On the last row both keys leave the grid. Text that is not a number ends in the empty
        /// catch.
        /// </summary>
        private void dg_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                if (decimal.Parse(dg[e.Row, e.Col].ToString()) < decimal.Zero || decimal.Parse(dg[e.Row, e.Col].ToString()) >= 100)
                {
                    dg[e.Row, e.Col] = kurs.ToString("C4");
                }
                if (dg.Cols[e.Col].Name == "KursSprzedaz")
                {
                    if (dg.Row < dg.Rows.Count - 1)
                    {
                        dg.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveDown;
                        dg.KeyActionTab = dg.KeyActionEnter;
                        dg.Col = dg.Cols["KursKupno"].Index;
                    }
                    else
                    {
                        dg.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
                        dg.KeyActionTab = dg.KeyActionEnter;
                    }

                }
                if (dg.Cols[e.Col].Name == "KursKupno")
                {
                    dg.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
                    dg.KeyActionTab = dg.KeyActionEnter;
                }
                if (dg.Cols[e.Col].Name == "KursSredni")
                {
                    if (dg.Row < dg.Rows.Count - 1)
                    {
                        dg.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveDown;
                        dg.KeyActionTab = dg.KeyActionEnter;
                    }
                    else
                    {
                        dg.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
                        dg.KeyActionTab = dg.KeyActionEnter;
                    }

                }
            }
            catch
            {
            }
        }

        private void dg_LeaveEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {

        }

        /// <summary>
        /// Keeps the value from before the edit for dg_AfterEdit. If the cell is not a number, the
        /// previous kurs is kept.
        /// </summary>
        private void dg_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                kurs = decimal.Parse(dg[e.Row, e.Col].ToString());
            }
            catch { }
        }

        /// <summary>
        /// Shown by every button while wait is true, instead of their normal action.
        /// </summary>
        private void Wait()
        {
            OknaDialogowe.AsteriskSzablon("Trwa pobieranie kursów walut z internetu. Proszę czekać", "Uwaga!", this);
        }

        /// <summary>
        /// While the grid has focus, the form extender's key handling is switched off so Enter and
        /// Tab reach the grid. dg_Leave switches it back on. Editing starts at once in an editable
        /// cell.
        /// </summary>
        private void dg_Enter(object sender, EventArgs e)
        {
            infraFormExtender1.SupressKeyEvents = true;
            try
            {
                if (dg.Cols[dg.Col].AllowEditing)
                {
                    dg.StartEditing();
                }
            }
            catch
            {
            }
        }

        private void dg_Leave(object sender, EventArgs e)
        {
            infraFormExtender1.SupressKeyEvents = false;
        }

        private void dg_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {

        }

        /// <summary>
        /// Only customs-style tables show the end date, so only they copy a changed end date into
        /// every row.
        /// </summary>
        private void dtpDataDo_ValueChanged(object sender, EventArgs e)
        {
            if (dtpDataDo.Visible)
            {
                foreach (DSXTabKursowWalutDM.XTabKursowWalutRow row in ds.XTabKursowWalut.Rows)
                {
                    row.DataObDo = dtpDataDo.Value;
                }
            }
        }

        /// <summary>
        /// Editing starts on moving into any editable cell, so the user can type rates without
        /// pressing a key first. Errors are ignored.
        /// </summary>
        private void dg_AfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            try
            {
                if (dg.Cols[e.NewRange.c1].AllowEditing)
                {
                    dg.StartEditing();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The text box was selected in the constructor, before the window existed, so focus is set
        /// again once it is shown.
        /// </summary>
        private void FrmXTabKursowWalutDM_Shown(object sender, EventArgs e)
        {
            txtNumerTabeli.Select();
        }

        private void FrmXTabKursowWalutDM_Load(object sender, EventArgs e)
        {

        }
    }
}
