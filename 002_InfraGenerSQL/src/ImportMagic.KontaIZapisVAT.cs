/*
 * Runs the VAT part of an import form and holds the helpers it shares with the bookkeeping import:
 * checking and creating accounts, adding missing document-kind entries, and matching rows in the
 * RDEKRETY table. btnVAT2_Click makes sure a conversion table exists, asks for a period and stores
 * it in the shared field xokres, disables the controls and starts backgroundWorkerZapiszVAT.
 * DoWork creates the shared log writer plikLog, then passes each qualifying RVATTZ table and then
 * each RVATTS table to Dopisz_Dokument. RunWorkerCompleted closes that log, opens it and
 * re-enables the controls. Both SprawdzDopiszKonta overloads also write into plikLog.
 */
using Infra.Bazy;
using Infra.NFK;
using Infra.XInfra;
using Infra.XInfra.KontrolkaKonto;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Infra.GenerSQL
{
    public partial class ImportMagic : Form
    {
        /// <param name="orgMc">miesiąc od 1-do 12</param>
        Nullable<int> DajMiesiac(int orgMc, int ileMcPlus)
        {
            // A zero month comes back unchanged. Otherwise at most one year wraps: 11 plus 3 gives
            // 14, minus 12 is 2. A sum of 25 or more stays above 12 after one subtraction, and a
            // negative shift is not wrapped.
            if (orgMc == 0) return orgMc;
            if (ileMcPlus == 0) return orgMc;
            int ret = orgMc + ileMcPlus;
            if (ret > 12) ret -= 12;
            return ret;
        }

        /// <summary>
        /// For every RODZDOK row whose code in column 1 is not yet defined for the period, adds a
        /// transaction-kind entry. Codes that already exist are left untouched, so running this
        /// again adds nothing twice.
        /// </summary>
        void SprawdzRodzDok(int okres)
        {
            string tabRodzDok = "RODZDOK";
            DataTable tbRdnf = ds_TabeleMagic.Tables[tabRodzDok];
            if (tbRdnf == null) return;
            if (tbRdnf.Rows.Count == 0) return;
            foreach (DataRow row_ in tbRdnf.Rows)
            {
                WierszTabeli wierszRdnf = new WierszTabeli(row_);
                if (!Infra.NFK.FKRozrachTran.CzyIstnieje(okres, wierszRdnf.ColS(1)))
                {
                    // A blank column 4 falls back to the kind letter 'R'. operPobrania and the
                    // current time fill both the created and modified fields.
                    FKRozrachTran pozRozTranZ = new FKRozrachTran(okres, wierszRdnf.ColS(1),
                        wierszRdnf.ColS(2), wierszRdnf.ColS(4).Trim().Length > 0 ? wierszRdnf.ColC(4) : 'R',
                        wierszRdnf.ColB(3), wierszRdnf.ColI(5), false, operPobrania, DateTime.Now, operPobrania, DateTime.Now);
                    pozRozTranZ.Dopisz();
                }
            }
        }

        /// <summary>Pobiera zapisy rdekrety dotyczące sprzedaży i generuje dekrety</summary>
        public bool GenRDekrety()
        {
            // Shared with another generator, which is called with true so it works on the sales
            // entries.
            return GenDekretyRdekrety(true);
        }

        /// <summary>
        /// Matches columns 1, 2, 5 and 6 of the given row, month in column 27 and year in column
        /// 28. Returns null if the table is missing or empty, or if no candidate matches.
        /// </summary>
        WierszTabeli ZwrocWierszRdekrety(WierszTabeli row, int miesiac, int rok)
        {
            string nazTab = "RDEKRETY";
            DataTable tab_dzien = ds_TabeleMagic.Tables[nazTab];
            if (tab_dzien == null) return null;
            if (tab_dzien.Rows.Count == 0) return null;
            string sMiesiac = miesiac.ToString();
            string sRok = rok.ToString();

            WierszTabeli[] wiersze_ = ZwrocWierszeZTabeli6(nazTab, 1, 2, 27, 28, 5, 6,
                row.ColS(1), row.ColS(2), sMiesiac, sRok, row.ColS(5), row.ColS(6),
                false, 7, row.ColS(7) );

            if ((wiersze_ != null) && (wiersze_.Length > 0))
            {
                // teraz porównuję reszt element
                for (int i = 0; i < wiersze_.Length; i++)
                {
                    // The first pass needs column 4 and both amounts in columns 11 and 12 to
                    // match. The second pass drops column 4, so a row that differs only there is
                    // still found. In both passes the earliest matching candidate wins.
                    if (row.ColS(4) == wiersze_[i].ColS(4))
                        if ( (row.ColN(11) == wiersze_[i].ColN(11)) && (row.ColN(12) == wiersze_[i].ColN(12)) )
                        return wiersze_[i];
                }

                // na selektywnoPR nic --> rzucam NETTO / BRUTTO
                for (int i = 0; i < wiersze_.Length; i++)
                {
                    if ((row.ColN(11) == wiersze_[i].ColN(11)) && (row.ColN(12) == wiersze_[i].ColN(12)))
                        return wiersze_[i];
                }
            }

            return null;
        }

        
        /// <summary>
        /// Sorting puts sub-accounts after their parent, so once a parent prefix is stored in
        /// mcHasz, the following accounts with that prefix are skipped without another attempt.
        /// Returns false if any account was logged as bad or threw.
        /// </summary>
        bool SprawdzDopiszKonta(int okres)
        {
            bool joestBud = false;
            KontrolkaKonto tmpKg = new KontrolkaKonto();
            // The count is one more than the list, so the bar stops short of 100: three accounts
            // report 25, 50 and 75.
            int wszystko = lstKonta.Count + 1;
            int ileZrobiono = 0;

            lstKonta.Sort();

            string mcHasz = "X";
            string sTmp = "";

            foreach(string kontoAnal in lstKonta)
            {
                ileZrobiono++;
                backgroundWorkerZapiszFK.ReportProgress((int)(((double)ileZrobiono / (double)wszystko) * 100), null);

                if ((kontoAnal.StartsWith(mcHasz)))
                    continue;

                try
                {
                    // Accounts that already exist for the period are skipped. Others go through
                    // KontrolkaKonto.ZapiszKonta, and the account counts as failed if the control
                    // altered its number or it still does not exist afterwards.
                    if (!XTPKOpis.CzyIstnieje(okres, kontoAnal))
                    {
                        sTmp = kontoAnal;
                        tmpKg.Konto = kontoAnal;
                        tmpKg.ZapiszKonta(false);

                        if ( (tmpKg.Konto != kontoAnal) || (!XTPKOpis.CzyIstnieje(okres, kontoAnal)) )
                        {
                            // "201-1-05" gives the prefix "201-1". An account with no '-' makes
                            // Substring throw here, and the catch below logs it.
                            mcHasz = kontoAnal.Substring(0, kontoAnal.LastIndexOf("-"));
                            if (XTPKOpis.CzyIstnieje(okres, mcHasz))
                            {
                                // The parent exists, so the fault lies with this account only.
                                // Clearing the prefix lets its siblings still be tried.
                                mcHasz = "X"; // blokuję pod względedem braku kont o nowej sytuacji
                            }
                            else
                            {
                                // The parent is missing too, so the log names the parent instead
                                // of the sub-account.
                                sTmp = mcHasz;
                            }

                            // opisuję błędy
                            joestBud = true;
                            string sInfo = "BRAK konta";
                            if (XTPKOpis.CzyIstnieje(okres, kontoAnal))
                                sInfo = "Konto istnieje";
                            plikLog.WriteLine(sTmp + " Błędna definicja konta, " + sInfo);
                        }
                    }
                }
                catch (Exception)
                {
                    // An exception marks the run as failed but does not stop it; the next account
                    // is still checked.
                    joestBud = true;
                    plikLog.WriteLine(kontoAnal + " Błąd w sprawdzeniu konta, ");
                }

            }

            return (!joestBud);
        }

        /// <summary>
        /// Single-account variant. It logs only when the control changed the number. An exception
        /// sets the failure flag without writing a log line.
        /// </summary>
        bool SprawdzDopiszKonta(int okres, string konto)
        {
            bool joestBud = false;
            KontrolkaKonto tmpKg = new KontrolkaKonto();
            try  // z jakichś względów jak mam konto 4 elementowe to wywala wyjątek
            {
                if (!XTPKOpis.CzyIstnieje(okres, konto))
                {
                    tmpKg.Konto = konto;
                    tmpKg.ZapiszKonta(false);

                    if (tmpKg.Konto != konto)
                    {
                        // opisuję błedy
                        joestBud = true;
                        string sInfo = "BRAK konta";
                        if (XTPKOpis.CzyIstnieje(xokres.okresO, konto))
                            sInfo = "Konto istnieje";
                        plikLog.WriteLine(konto + " Błędna definicja konta, " + sInfo);
                    }
                }
            }
            catch
            { 
                joestBud = true;
            }

            return (!joestBud);
        }

        /// <summary>
        /// Kliknięcie w przycisk wczytania Dostawa
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVAT_Click(object sender, EventArgs e)
        {
            // Runs the file-list and load handlers in turn with a null sender.
            WykazPlikow_Click(null, e);
            Wczytaj_Click(null, e);

        }

        /// <summary>
        /// Kliknięcie w przycisk wczytania VAT Sprzedaż
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVAT2_Click(object sender, EventArgs e)
        {
            // The conversion table is either found or fetched. If neither works, the import stops
            // before a period is chosen.
            if (!CzyIstniejeTabKonwersjiRdAnal())
                if (!DajTabeleKonwersjiRdAnalSySlow())
                {
                    MessageBox.Show("Nie mogę kontynuować");
                    return;
                }

            PrzypiszBazeiUprawnienia();

            // Cleared so the loop always asks for a period, even if one was chosen before.
            xokres = null;
            // Keeps asking until a period is confirmed or the picker is dismissed. No picks a new
            // period; Cancel closes the database connection and forces the form to close without
            // importing.
            while (xokres == null)
            {
                xokres = cntrlXOKRES.Szukaj(null, "OKRES POBIERANIA VAT");
                if (xokres == null)
                    return;
                if (xokres != null)
                {
                    DialogResult rsNowyOkres = MessageBox.Show(String.Format("Wybrano jako okres VAT: {0}  - czy na pewno kontynuować?", xokres.okresO),
                        "Potwierdź", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (rsNowyOkres == DialogResult.No)
                        xokres = null;
                    else if (rsNowyOkres == DialogResult.Cancel)
                    {
                        wymusZamkniecie = true;
                        baza.ZamknijPolaczenie();
                        return;
                    }
                }

            }

            // The controls stay locked while the worker runs. RunWorkerCompleted re-enables btnVAT
            // but not btnVAT2, so this import can be started only once per form.
            progressBar.Visible = true;
            labelPlik.Visible = true;
            panelKlawisze.Enabled = false;
            dajFolder.Enabled = false;

            btnVAT.Enabled = false;
            btnVAT2.Enabled = false;
            backgroundWorkerZapiszVAT.RunWorkerAsync();
        }

        private void backgroundWorkerZapiszVAT_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread. A null UserState only moves the bar and leaves the file label
            // as it was.
            progressBar.Value = e.ProgressPercentage;
            if (e.UserState != null)
            {
                string s = (string)e.UserState;
                labelPlik.Text = s;
            }
        }

        private void backgroundWorkerZapiszVAT_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs whether the work finished, was cancelled or threw. The log is opened with the
            // shell's default program for its extension.
            plikLog.Close();
            System.Diagnostics.Process.Start(nazwaPlikuLog);

            progressBar.Visible = false;
            labelPlik.Visible = false;
            
            btnVAT.Enabled = true;
            panelKlawisze.Enabled = true;
            dajFolder.Enabled = true;
        }

        private void backgroundWorkerZapiszVAT_DoWork(object sender, DoWorkEventArgs e)
        {
            // The period is read once, so the rest of the run uses the value confirmed in the
            // dialog.
            int okres = xokres.okresO;

            // The log goes in the current working directory. Hour and minute are not zero-padded,
            // so 9:07 gives "_9_7".
            nazwaPlikuLog = Directory.GetCurrentDirectory();
            if (!nazwaPlikuLog.EndsWith("\\"))
                nazwaPlikuLog += "\\";
            // The name holds the date, hour and minute, and the file is opened with overwrite, so
            // two imports in the same minute share one log.
            nazwaPlikuLog = nazwaPlikuLog + "IMPORT_" + DateTime.Now.ToString("yyyyMMdd") + "_" + DateTime.Now.Hour.ToString() + "_"  + DateTime.Now.Minute.ToString() + ".LOG";
            // Encoding.Default writes in the system's ANSI code page, not UTF-8.
            plikLog = new StreamWriter(nazwaPlikuLog, false, Encoding.Default);
            plikLog.WriteLine("Import danych przeprowadzony: " + DateTime.Now.ToString());
            plikLog.WriteLine();
            plikLog.WriteLine();

            

            // A file qualifies only if it is marked, loaded and not yet generated. The ".TXT" is
            // stripped from Nazwa to get the name of the DataSet table holding its rows.
            var files = from r in ds_TabeleMagic.Tables["WykazTabel"].AsEnumerable()
                        where (Boolean)r["Zaznacz"] == true && (Boolean)r["Wczytana"] == true && 
                        (Boolean)r["Wygenerowana"] == false && r["Nazwa"].ToString().StartsWith("RVATTZ")
                        select r["Nazwa"].ToString().Replace(".TXT", "");
            List<string> files2 = files.ToList<string>();

            var files3 = from r in ds_TabeleMagic.Tables["WykazTabel"].AsEnumerable()
                        where (Boolean)r["Zaznacz"] == true && (Boolean)r["Wczytana"] == true && 
                        (Boolean)r["Wygenerowana"] == false && r["Nazwa"].ToString().StartsWith("RVATTS")
                        select r["Nazwa"].ToString().Replace(".TXT", "");
            List<string> files32 = files3.ToList<string>();


            // Purchase tables (RVATTZ) go without settlements and sales tables (RVATTS) with them.
            // Cancellation is checked only between tables, never inside Dopisz_Dokument.
            foreach (string ss in files2)
            {
                if (backgroundWorkerZapiszVAT.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                backgroundWorkerZapiszVAT.ReportProgress(0, "Plik: " + ss);
                DataTable dtTmp = ds_TabeleMagic.Tables[ss];
                string sRodzDok = dtTmp.TableName.Substring(dtTmp.TableName.Length - 2);
                bool iCzyRozrach = false;
                Dopisz_Dokument(okres, dtTmp.TableName, iCzyRozrach);
                // Each table resets the bar to 0 with its name and then jumps it to 100, so the
                // bar shows progress per file, not overall.
                backgroundWorkerZapiszVAT.ReportProgress(100, null);
            }

            foreach (string ss in files32)
            {
                if (backgroundWorkerZapiszVAT.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                backgroundWorkerZapiszVAT.ReportProgress(0, "Plik: " + ss);
                DataTable dtTmp = ds_TabeleMagic.Tables[ss];
                string sRodzDok = dtTmp.TableName.Substring(dtTmp.TableName.Length - 2);
                bool iCzyRozrach = true;
                Dopisz_Dokument(okres, dtTmp.TableName, iCzyRozrach);
                backgroundWorkerZapiszVAT.ReportProgress(100, null);
            }

        }
    }
}
