/*
 * Reads fixed-width text exports into a DataSet and then runs per-file generator methods against
 * the database on a background worker. backgroundWorkerZapisz_DoWork takes the checked, loaded and
 * not yet generated entries of WykazTabel in priority order. When LPLROK is selected it first
 * makes sure period 0, the current-year period and the SPI dictionary header exist. It then calls
 * a public method named after each file by reflection, and afterwards logs missing payroll lists
 * and absences with a wrong contract number. The completion and progress handlers update the form
 * and close the log and output files. DaneZPlikuTXT builds a table from the Struktury definitions
 * and cuts each text line into fields by their lengths.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using Infra.Konwersje;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using Infra.Testy;
using Infra.KP;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Kadry.KPEKP.DostepDoDanych;
using Infra.KP.Kadry.KPZATR.DostepDoDanych;
using Infra.KP.Kadry.KPEKP.Model;
namespace Infra.GenerSQL
{
    public partial class ImportMagic : Form
    {


        #region Zapisz


        /// <summary>
        /// Runs on the worker thread and opens the database connection itself. Every exit path
        /// closes the connection: both early returns, the forced stop and the catch that rethrows.
        /// </summary>
        private void backgroundWorkerZapisz_DoWork(object sender, DoWorkEventArgs e)
        {
            // The LPLROK and WYPLUM row arrays only act as flags that these files are checked and
            // loaded; only their length is read.
            DataRow[] rowsLPLROK = ds_TabeleMagic.Tables["WykazTabel"].Select("Nazwa = 'LPLROK.TXT' and Zaznacz = true and wczytana = true");
            DataRow[] rowsWYPLUM = ds_TabeleMagic.Tables["WykazTabel"].Select("Nazwa = 'WYPLUM.TXT' and Zaznacz = true and wczytana = true");
            // Rows already marked Wygenerowana are excluded and the rest are sorted by Priorytet
            // ascending, so a repeated run continues with the files not yet done.
            DataRow[] rowsLiniowo = ds_TabeleMagic.Tables["WykazTabel"].Select("Zaznacz = true and wczytana = true and wygenerowana = false", "Priorytet");
            String nazwaTabeli = "";
            String nazwaProcedury="";
            String doplisz = "";
            baza.OtworzPolaczenie();
            // The KPWYPLSKL output file is opened only when WYPLUM is loaded and the checkbox asks
            // for it.
            if (rowsWYPLUM.Length > 0 && checkBoxWyplSklDoPliku.Checked)
            {
                // doplisz starts as "Nie"; if the file does not exist no question is asked,
                // dlgResult stays None and the writer truncates or creates the file.
                doplisz = "Nie";
                System.Windows.Forms.DialogResult dlgResult = System.Windows.Forms.DialogResult.None;
                if (File.Exists(nazwaPlikuKPWyplSkl))
                    dlgResult = MessageBox.Show("Dopisywać do istniejacego KPWYPLSKL ?", "UWAGA", System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                // Cancel abandons the whole save before any generator runs.
                if (dlgResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    baza.ZamknijPolaczenie();
                    return;
                }
                if (dlgResult == System.Windows.Forms.DialogResult.Yes)
                    doplisz = "Tak";
                // Append mode is used only after a Yes answer; the writer uses the system ANSI
                // code page and is closed in backgroundWorkerZapisz_RunWorkerCompleted.
                plikKPWyplSkl = new System.IO.StreamWriter(nazwaPlikuKPWyplSkl, (doplisz == "Tak" ? true : false), System.Text.Encoding.Default);
            }
            // okresy
            if (rowsLPLROK.Length > 0)
            {
                // The dialog is prefilled with the current year and start month; only an OK result
                // copies the edited values back into vRokBiezacy and vMcStart.
                FrmImportRokBiezacy frmRb = new FrmImportRokBiezacy();
                frmRb.RokBiezacy = vRokBiezacy;
                frmRb.McStart = vMcStart;
                if (frmRb.PobierzRok() == System.Windows.Forms.DialogResult.OK)
                {
                    vRokBiezacy = frmRb.RokBiezacy;
                    vMcStart = frmRb.McStart;
                    xokres = XOkresy.DajXOkres(0);
                    // mojdeb is the last day before the current-year period. By default it comes
                    // from EoY of the previous year. With a later start month it is the day before
                    // that month: year 2020 and month 4 give 2020-03-31.
                    DateTime mojdeb = EoY(vRokBiezacy - 1);
                    if (vMcStart > 1)
                    {
                        DateTime dt = new DateTime(vRokBiezacy, vMcStart, 1);
                        dt = dt.AddDays(-1);
                        mojdeb = dt.Date;
                    }
                    // When period 0 is missing it is created to cover 15 years up to mojdeb, for
                    // example 2005-03-31 to 2020-03-31. Cost index 0 is also created if absent.
                    // zalozonoOkres0 tells the code after the loop to move the start date.
                    if (xokres == null)
                    {
                        KPKUPiC.SetBaza(baza);
                        xokres = new XOkresy(0, mojdeb.AddYears(-15), mojdeb, "Okres historyczny dla modułu KP", oper,
                        DateTime.Now, oper, DateTime.Now);
                        xokres.Dodaj();
                        XIndeksKosztow.SetBaza(baza);
                        XIndeksKosztow.SetUprawnienia(upr);
                        XIndeksKosztow xik = XIndeksKosztow.DajObiekt(0);
                        if (xik == null)
                        {
                            xik = new XIndeksKosztow(0, 0, null, null, "", null, oper, DateTime.Now);
                            xik.Dopisz();
                        }
                        zalozonoOkres0 = true;
                    }
                    // bdeb is the first day of the current-year period. If no period contains it,
                    // a new one is numbered by DajNastepnyNumer and spans bdeb to mojdeb plus one
                    // year, for example 2020-04-01 to 2021-03-31.
                    DateTime bdeb = mojdeb.AddDays(1);
                    xokresBiezacyKP = XOkresy.DajOkresDlaDaty(bdeb, false);
                    if (xokresBiezacyKP == null)
                    {
                        xokresBiezacyKP = new XOkresy();
                        xokresBiezacyKP.okresO = XOkresy.DajNastepnyNumer();
                        xokresBiezacyKP.dataOd = bdeb;
                        xokresBiezacyKP.dataDo = mojdeb.AddYears(1);
                        xokresBiezacyKP.operOtw = "POBRANIE3";
                        xokresBiezacyKP.opis = "ROK " + vRokBiezacy.ToString();
                        xokresBiezacyKP.oper = oper;
                        xokresBiezacyKP.dataCzas = DateTime.Now;
                        xokresBiezacyKP.Dodaj();
                    }
                    XNagObEw.SetBaza(baza);
                    XNagObEw.SetUprawnienia(upr);
                    CntrlXNagObEw cntrlXNagObEw = new CntrlXNagObEw(upr);
                    // The SPI dictionary header is looked up by symbol and inserted with fixed
                    // attributes only when it does not exist, so repeated runs do not duplicate
                    // it.
                    XNagObEw nagObEwSPI = XNagObEw.DajXNagObEw("SPI");
                    if (nagObEwSPI == null)
                    {
                        nagObEwSPI = new XNagObEw();
                        nagObEwSPI.sySlow = "SPI";
                        nagObEwSPI.kategoria = 'S';
                        nagObEwSPI.cechaKat = '\0';
                        nagObEwSPI.lpPrezentacji = 30;
                        nagObEwSPI.nzSlow = "Piony organizacyjne";
                        nagObEwSPI.klasaDanych = "P";
                        nagObEwSPI.nzKlasyDanych = "";
                        nagObEwSPI.typSymb = 'A';
                        nagObEwSPI.dlSymbInst = 7;
                        nagObEwSPI.dlSymbUzyt = 7;
                        nagObEwSPI.czySymbWgStrukt = true;
                        nagObEwSPI.konstrukcjaWykazu = 'W';
                        nagObEwSPI.opis = "Dla kadr";
                        nagObEwSPI.ZakresOd = "";
                        nagObEwSPI.ZakresDo = "";
                        nagObEwSPI.podzOkresy = false;
                        nagObEwSPI.nrAuto = false;
                        nagObEwSPI.tabela = "XSLOWSO";
                        nagObEwSPI.symbolModulu = "NKP";
                        nagObEwSPI.akceptacja = false;
                        nagObEwSPI.udostepnioneFK = false;
                        nagObEwSPI.obraz = "CCCCCC";
                        nagObEwSPI.operA = oper;
                        nagObEwSPI.oper = oper;
                        nagObEwSPI.dataCzasA = DateTime.Now.Date;
                        nagObEwSPI.dataCzas = DateTime.Now.Date;
                        nagObEwSPI.Dodaj();
                    }
                }
                else
                {
                    // Declining the year dialog abandons the save, because LPLROK needs the period
                    // set up above.
                    baza.ZamknijPolaczenie();
                    return;
                }
            }
            foreach (DataRow rowPlik in rowsLiniowo)
            {
                nazwaTabeli = rowPlik["Nazwa"].ToString();
                // Progress is reported with the original file name;
                // backgroundWorkerZapisz_ProgressChanged puts it in labelPlik.
                backgroundWorkerZapiszKP.ReportProgress(0, "Plik: " + nazwaTabeli);
                // The name is upper-cased and .TXT is removed before mapping it to a generator
                // method name. For example, "slpion.txt" becomes SLPION, which maps to GenXSO.
                // Names not listed map to an empty string, are skipped, and still pass through the
                // forced-stop check.
                nazwaTabeli = nazwaTabeli.ToUpper().Replace(".TXT", "");
                switch (nazwaTabeli)
                {
                    case "SLANAL":
                        nazwaProcedury = "GenSLANAL";
                        break;
                    case "SLROZNEN":
                        nazwaProcedury = "GenSLROZNEN";
                        break;
                    case "SLZAWOD":
                        nazwaProcedury = "GenSLZAWOD";
                        break;
                    case "SLWYKSZT":
                        nazwaProcedury = "GenSLWYKSZT";
                        break;
                    case "SLKASCH":
                        nazwaProcedury = "GenSLKASCH";
                        break;
                    case "SLUMOWA":
                        nazwaProcedury = "GenSLUMOWA";
                        break;
                    case "SLROZUM":
                        nazwaProcedury = "GenSLROZUM";
                        break;
                    case "SWIETA":
                        nazwaProcedury = "GenXSwieta";
                        break;
                    case "SZAKL":
                        nazwaProcedury = "GenSZAKL";
                        break;
                    case "SLKORG":
                        nazwaProcedury = "GenSLKORG";
                        break;
                    case "SLSTANPR":
                        nazwaProcedury = "GenSLSTANPR";
                        break;
                    case "SLMIWYP":
                        nazwaProcedury = "GenSLMIWYP";
                        break;
                    case "SLSYSTPL":
                        nazwaProcedury = "GenSLSYSTPL";
                        break;
                    case "SLKALEND":
                        nazwaProcedury = "GenSLKALEND";
                        break;
                    case "SLSKPL":
                        nazwaProcedury = "GenSLSKPL";
                        break;
                    case "SLKLZAL":
                        nazwaProcedury = "GenSLKLZAL";
                        break;
                    case "SLTYABS":
                        nazwaProcedury = "GenSLTYABS";
                        break;
                    case "NORMYCZ":
                        nazwaProcedury = "GenNORMYCZ";
                        break;
                    case "KOP":
                        nazwaProcedury = "GenKOP";
                        break;
                    case "SLZDARZ":
                        nazwaProcedury = "GenSLZDARZEN";
                        break;
                    case "SLPION":
                        nazwaProcedury = "GenXSO";
                        break;
                    case "LPLROK":
                        nazwaProcedury = "GenKPWYPLREJ";
                        break;
                    case "SLUSKARB":
                        nazwaProcedury = "GenXSlUS";
                        break;
                    case "RODZPRZY":
                        nazwaProcedury = "GenRODZPRZY";
                        break;
                    case "SLUBZUS":
                        nazwaProcedury = "GenSLUBZUS";
                        break;
                    case "KPFIRMA":
                        nazwaProcedury = "GenXFIRMACECHY";
                        break;
                    case "RSTAZU":
                        nazwaProcedury = "GenKPStazNaglowki";
                        break;
                    default:
                        nazwaProcedury = "";
                        break;
                        }
                if (nazwaProcedury != "")
                {
                    if (xokres == null)
                    {
                        // Only SLANAL and SLZDARZEN get a fallback period from cntrlXOKRES.Szukaj
                        // when none was set up by the LPLROK block.
                        if (nazwaProcedury == "GenSLANAL" || nazwaProcedury == "GenSLZDARZEN")
                            xokres = cntrlXOKRES.Szukaj(null, "");
                    }
                    try
                    {
                    // GetMethod with only a name finds public members, so each generator must be a
                    // public parameterless method of this form returning bool. It is invoked with
                    // no arguments and the result is cast to bool.
                    MethodInfo theMethod = this.GetType().GetMethod(nazwaProcedury);
                    plikLog.WriteLine(nazwaProcedury);
                    if ((bool)theMethod.Invoke(this, null))
                    {
                        // The row is marked on the form's thread through Invoke; a false result
                        // leaves it unmarked, so the file is picked up again on the next run.
                        this.Invoke((System.Windows.Forms.MethodInvoker)delegate { rowPlik["Wygenerowana"] = true; });
                    }
                    }
                    catch
                    {
                        // The connection is closed before rethrowing, so the worker ends with the
                        // exception in e.Error and the completion handler reports it.
                        baza.ZamknijPolaczenie();
                        throw;
                    }
                }
                // The flag is checked after each file, so a stop takes effect only between
                // generators.
                if (wymusZamkniecie)
                {
                    baza.ZamknijPolaczenie();
                    return;
                }
            }
// dla założonego okresu historycznego ustaw początek na rok najstarszej daty
            if (zalozonoOkres0)
            {
                // Period 0 created in this run gets its start moved to BoY of the year of the
                // earliest date from KPKUPiC. It is saved only when that year is after 1900.
                xokres = XOkresy.DajXOkres(0);
                xokres.dataOd = BoY(KPKUPiC.DajPierwszaDate().Year);
                if (xokres.dataOd.Year > 1900)
                    xokres.Modyfikuj();
            }
// zapisanie listy brakujacych list płac
            DataTable dtBrakLP = ds_TabeleMagic.Tables["BRAKLP"];
            // Each BRAKLP row holds year, month and list number in its first three columns and is
            // logged as one line, for example "Rok 2019 Mc 5 Lista 3".
            if (dtBrakLP.Rows.Count > 0)
            {
                plikLog.WriteLine("Brak w LPLROK");
                foreach (DataRow brakLP in dtBrakLP.Rows)
                {
                    string st = "Rok " + brakLP[0].ToString();
                    st = st + " Mc " + brakLP[1].ToString();
                    st = st + " Lista " + brakLP[2].ToString();
                    plikLog.WriteLine(st);
                }
            }
// test poprawne ustawienie pola nr umowy w absencjach
            DataRow[] rowsZATRUD = ds_TabeleMagic.Tables["WykazTabel"].Select("Nazwa = 'ABSENCJE.TXT' and Zaznacz = true and wczytana = true");
            // The absence check runs only when ABSENCJE.TXT was checked and loaded. Its
            // data-access and controller factories are registered under the "IMPORT" source, all
            // sharing the open connection.
            if (rowsZATRUD.Length > 0)
            {
                Infra.Testy.ZrodlaObiektow.TworzaceZrodloObiektow zrodlo = new Infra.Testy.ZrodlaObiektow.TworzaceZrodloObiektow();
                zrodlo.RejestrujTyp<Infra.XInfra.Wspolne.ITransakcjaBD>(() => new Infra.XInfra.Wspolne.TransakcjaBDDostepBd(baza));
                zrodlo.RejestrujTyp<Infra.KP.Kadry.KPEKP.DostepDoDanych.IDaneHarmonogramy>(() => new Infra.KP.Kadry.KPEKP.DostepDoDanych.DaneHarmonogramy(baza));
                zrodlo.RejestrujTyp<Infra.KP.Kadry.KPEKP.DostepDoDanych.IDaneAbsencje>(() => new Infra.KP.Kadry.KPEKP.DostepDoDanych.DaneAbsencje(baza));
                zrodlo.RejestrujTyp<Infra.KP.Kadry.KPZATR.DostepDoDanych.IDaneZatrudnienie>(() => new Infra.KP.Kadry.KPZATR.DostepDoDanych.DaneZatrudnienie(baza));
                // The controller factories resolve their data dependencies from the same source at
                // creation time. For this reason the data-access types are registered before them.
                zrodlo.RejestrujTyp<Infra.KP.Kadry.KPEKP.Logika.ICntrlHarmonogramy>(() => new Infra.KP.Kadry.KPEKP.Logika.CntrlHarmonogramy(upr,
                    zrodlo.Pobierz<Infra.KP.Kadry.KPEKP.DostepDoDanych.IDaneHarmonogramy>()));
                zrodlo.RejestrujTyp<Infra.KP.Kadry.KPEKP.Logika.ICntrlAbsencje>(() => new Infra.KP.Kadry.KPEKP.Logika.CntrlAbsencje(upr,
                    zrodlo.Pobierz<Infra.KP.Kadry.KPEKP.DostepDoDanych.IDaneAbsencje>()));
                IoC.DodajZrodloObiektow("IMPORT", zrodlo);
                Infra.KP.Kadry.KPEKP.Logika.CntrlAbsencje cntrlAbs =
                    new Infra.KP.Kadry.KPEKP.Logika.CntrlAbsencje(upr,
                    new Infra.KP.Kadry.KPEKP.DostepDoDanych.DaneAbsencje(baza));
                // The repair query is called with both arguments null. Each returned KPAbsenc row
                // is written to the log.
                Infra.KP.Kadry.KPEKP.Model.DSAbsencjeZlyNrUmowyWgDaty dsPoprawAbs = cntrlAbs.NaprawczaAbsencjePoprawNrUmowyWgDatyAbsencji(null, null);
                if (dsPoprawAbs.KPAbsenc.Count > 0)
                {
                    plikLog.WriteLine("Absencje, które wymagają poprawy :");
                    string s = "";
                    // A header line of all column names is written first, each followed by four
                    // spaces.
                    for (int i=0; i < dsPoprawAbs.KPAbsenc.Columns.Count; i++)
                    {
                        s = s + dsPoprawAbs.KPAbsenc.Columns[i].ColumnName;
                        s = s + "    ";
                    }
                    plikLog.WriteLine(s);
                    foreach (DSAbsencjeZlyNrUmowyWgDaty.KPAbsencRow ar in dsPoprawAbs.KPAbsenc)
                    {
                        s = "";
                        // Each field is padded on the left to a fixed width so the log reads as
                        // columns. Null optional dates and numbers are replaced by blanks of the
                        // same width so later columns stay aligned.
                        s = s + ar.TypUmowy.PadLeft(8)
                            + ar.NrEwid.ToString().PadLeft(10)
                            + ar.NrAbsencji.ToString().PadLeft(14) 
                            + ar.NrUmowy.PadLeft(11)
                            + ar.KodAbsencji.PadLeft(15)
                            + " ";
                        s = s + ar.DataOd.Date.ToShortDateString() + " "
                            + ar.DataDo.Date.ToShortDateString() + " ";
                        s = s + (ar.IsTypAbsencjiNull() ? "           " : ar.TypAbsencji.PadLeft(11)) + "      " + ar.DataUmowyOd.Date.ToShortDateString()
                            + "     " + (ar.IsDataUmowyDoNull() ? "          " : ar.DataUmowyDo.Date.ToShortDateString())
                            + "     ";
                        s = s + (ar.IsDataZakonczNull() ? "          " : ar.DataZakoncz.Date.ToShortDateString()) +
                            " ";
                        s = s + (ar.IsNrUmowyWinienBycPoczAbsNull() ? "" : ar.NrUmowyWinienBycPoczAbs).PadLeft(26)
                              + (ar.IsNrUmowyWinienBycKoniecAbsNull() ? "" : ar.NrUmowyWinienBycKoniecAbs).PadLeft(28);
                        plikLog.WriteLine(s);
                    }
                }
            }
// zakończenie i zamknięcie
                baza.ZamknijPolaczenie();
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends, whether it finished, returned early or threw.
        /// The log is closed and opened with the default program for its file type even after an
        /// error, and the form's controls are re-enabled.
        /// </summary>
        private void backgroundWorkerZapisz_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                System.Windows.Forms.MessageBox.Show("Wystąpił błąd: " + e.Error.Message.ToString(),
                  "Błąd(DANYCH) - tabela: ", System.Windows.Forms.MessageBoxButtons.OK,
                  System.Windows.Forms.MessageBoxIcon.Hand);
            }
            labelPlik.Text = "";
            progressBar.Visible = false;
            plikLog.Close();
            if (plikKPWyplSkl != null)
                plikKPWyplSkl.Close();
            System.Diagnostics.Process.Start(nazwaPlikuLog);
            dajFolder.Enabled = true;
            labelPlik.Visible = false;
            panelKlawisze.Enabled = true;
        }

        /// <summary>
        /// ProgressPercentage is assigned directly to the progress bar, so reporters must stay
        /// within its range. A non-null UserState is expected to be a string and becomes the label
        /// text.
        /// </summary>
        private void backgroundWorkerZapisz_ProgressChanged(object sender,
            ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
            if (e.UserState != null)
            {
                String lb = (String)e.UserState;
                labelPlik.Text = lb;
            }
        }

        #endregion
        #region Wczytaj
        #endregion
        #region Funkcje 
        private void DajFolder_Click(object sender, EventArgs e)
        {
            // The dialog starts at the folder already typed in folderPlikow, which changes only
            // when the user confirms with OK.
            folderBrowserDialog.SelectedPath = folderPlikow.Text;
            bool result = folderBrowserDialog.ShowDialog()
            == System.Windows.Forms.DialogResult.OK;
            if (result)
            {
                folderPlikow.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void LabelPlik_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds a table named after the file from its Struktury rows, fills it from the text file
        /// and adds it to ds_TabeleMagic. It returns true on success. On a structure or data error
        /// it shows a message and rethrows, so it never returns false.
        /// </summary>
        private Boolean DaneZPlikuTXT(String plikTXT, String pelnyPlik)
        {
            String nazwaTabeli = plikTXT.ToUpper().Replace(".TXT", "");
            DataTable dt = new DataTable(nazwaTabeli);
            DataRow[] rowsStruktury = ds_TabeleMagic.Tables["Struktury"].Select("Nazwa = '" + nazwaTabeli + "'");
            // Every file starting with RVAT uses the RVAT structure, except names starting with
            // RVATT, which use RTVAT. The second test is needed because RVATT also starts with
            // RVAT: RVATT01 maps to RTVAT, while RVAT01 maps to RVAT.
            if (nazwaTabeli.StartsWith("RVAT"))
            {
                String pomNazwa = "RVAT";
                if (nazwaTabeli.StartsWith("RVATT"))
                    pomNazwa = "RTVAT";
                String st = "Nazwa = '" + pomNazwa + "'";
                rowsStruktury = ds_TabeleMagic.Tables["Struktury"].Select(st);
            }
            // Column 0 always holds the source line number as a string. The field columns follow
            // it in Struktury order, which the primary keys below depend on.
            DataColumn dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.ColumnName = "NrLiniiTXT";
            dataColumn.Caption = "NrLiniiTXT";
            dataColumn.AllowDBNull = true;
            dt.Columns.Add(dataColumn);
            String did="";
            try
            {
                // The column name is the field name with dots removed. The type comes from
                // "System." plus the stored type name, for example Decimal gives System.Decimal.
                foreach (DataRow row in rowsStruktury)
                {
                    did = did = nazwaTabeli + " - " + row[3].ToString();
                    dataColumn = new DataColumn();
                    dataColumn.DataType = System.Type.GetType("System." + row[5].ToString());
                    dataColumn.ColumnName = row[3].ToString().Replace(".", "");
                    dataColumn.Caption = row[3].ToString().Replace(".", "");
                    dataColumn.AllowDBNull = true;
                    dt.Columns.Add(dataColumn);
                }
                did = nazwaTabeli;
                // A table of the same name is removed first, because the DataSet does not accept
                // two tables with one name when the file is read again.
                if (ds_TabeleMagic.Tables.IndexOf(dt.TableName) > 0) 
                    ds_TabeleMagic.Tables.Remove(dt.TableName);
                // WYPLUM and DEKRETY get composite keys built from column positions, each
                // including column 0. A duplicate key makes Rows.Add throw, which is reported with
                // the line number below.
                if (nazwaTabeli == "WYPLUM")
                    dt.PrimaryKey = new DataColumn[] {dt.Columns[1],dt.Columns[2],
                    dt.Columns[4],dt.Columns[5],dt.Columns[14],dt.Columns[0]};
                if (nazwaTabeli == "DEKRETY")
                    dt.PrimaryKey = new DataColumn[]{dt.Columns[27],dt.Columns[1],
                dt.Columns[2],dt.Columns[4],
                dt.Columns[5],dt.Columns[6],
                dt.Columns[7]};

                ds_TabeleMagic.Tables.Add(dt);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Wystąpił błąd: " + ex.ToString(),
                  "Błąd(STRUKTURY) - tabela: " + did, System.Windows.Forms.MessageBoxButtons.OK,
                  System.Windows.Forms.MessageBoxIcon.Hand);
                throw;
            }

            // The file is read in the system ANSI code page, and each line is then converted from
            // Mazovia to Windows characters by Mazowia.MazToWin.
            FileStream fs = new FileStream(pelnyPlik, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs, System.Text.Encoding.Default);
            DataRow row1;
            string nextelement, pomStr1, pomStr2;
            Boolean there_is_next, wzlot;
            Decimal pomDecimal;
            int len, plen, nr, li;

            wzlot = false;
            nr = 0;
            // Progress compares characters read, excluding line breaks, with the file size in
            // bytes, so it is approximate. For example, 250 characters of a 1000-byte file report
            // 25.
            plen = (int)fs.Length;
            li = 0;
            backgroundWorkerWczytaj.ReportProgress(0, null);
            try
            {
              while ((nextelement = sr.ReadLine()) != null)
                {
                nr++;
                nextelement = Mazowia.MazToWin(nextelement);
                li = li + nextelement.Length;
                backgroundWorkerWczytaj.ReportProgress((int)((double)li / (double)plen * 100),null);
                // For WYPLUM, only lines containing "2019 " or "2020 " are kept; the other lines
                // are still counted in nr.
                if (plikTXT == "WYPLUM" && !nextelement.Contains("2019 ") && !nextelement.Contains("2020 "))
                    continue;
                row1 = dt.NewRow();
                // nr counts every line, including skipped ones, so NrLiniiTXT matches the line
                // number in the file.
                row1[0] = nr.ToString();
                // Fields are taken left to right: len characters are cut from the front, then
                // removed together with one separator character. For example, "ABC DE" with length
                // 3 gives "ABC" and leaves "DE". When the rest is not longer than len, it is taken
                // whole and the later columns stay null.
                foreach (DataRow rowStrukt in rowsStruktury)
                {
                    len = int.Parse(rowStrukt["DlugoscMagic"].ToString());
                    there_is_next = (len < nextelement.Length);
                    pomStr1 = nextelement.Substring(0, (there_is_next) ? len : nextelement.Length);
                    pomStr2 = rowStrukt["NazwaPola"].ToString().Replace(".", ""); ;
                    switch (rowStrukt["TypSql"].ToString())
                    {
                        case "String":
                            row1[pomStr2] = pomStr1.Trim();
                            break;
                        case "Boolean":
                            // An "F" is appended before trimming, so a blank field reads as false;
                            // only a first non-space character T gives true.
                            row1[pomStr2] = (pomStr1 + "F").Trim().Substring(0, 1) == "T";
                            break;
                        case "Decimal":
                            pomDecimal = default(decimal);
                            // Dots are removed before parsing, so "1.234" becomes 1234. A value
                            // that does not parse is stored as 0, and after the message the line
                            // is still added.
                            wzlot = decimal.TryParse(pomStr1.Trim().Replace(".", ""), out pomDecimal);
                            row1[pomStr2] = pomDecimal;
                            if (!wzlot)
                                System.Windows.Forms.MessageBox.Show("Wystąpił błąd: " + pomStr2
                                     + " Wartość: " + pomStr1,
                                  "Błąd(DANYCH) - tabela: " + nazwaTabeli + " Linia " + nr.ToString(),
                                  System.Windows.Forms.MessageBoxButtons.OK,
                                  System.Windows.Forms.MessageBoxIcon.Hand);
                            break;
                    }
                    if (!there_is_next)
                    {
                        break;
                    }
                    else
                        nextelement = nextelement.Remove(0, pomStr1.Length + 1);
                }
                dt.Rows.Add(row1);
                    }
            }
            catch (Exception ex)
            {
                // The message shows the table and line number. Both streams are closed before the
                // exception is passed on to the caller.
                System.Windows.Forms.MessageBox.Show("Wystąpił błąd: " + ex.ToString(),
                  "Błąd(DANYCH) - tabela: " + nazwaTabeli + " Linia " + nr.ToString(),
                  System.Windows.Forms.MessageBoxButtons.OK,
                  System.Windows.Forms.MessageBoxIcon.Hand);
                sr.Close();
                fs.Close();
                throw ex;
            }
            sr.Close();
            fs.Close();
            // When the checkbox is on, the table is dumped to ROB_<table>.XML in the current
            // working directory.
            if (checkBoxToXml.Checked)
                dt.WriteXml("ROB_" + dt.TableName + ".XML");
            backgroundWorkerWczytaj.ReportProgress(100, null);
            return true;
        }

        #endregion
    }
}
