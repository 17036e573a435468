/*
 * Copies one employee's records from imported source tables into KP database objects, and loads
 * several code dictionaries from tables held in ds_TabeleMagic. Each of the three employee methods
 * takes the employee's source row and its XKOP object. It fetches the matching rows of one source
 * table, builds one KP record per row, skips rows whose target already exists, and inserts the
 * rest with Dopisz. The dictionary methods walk whole DataTables and report percentage progress
 * through backgroundWorkerZapiszKP, after first binding the static KP classes to the shared baza
 * and upr. Where a record's insert throws, the employee methods, GenSLUMOWA and GenSLROZUM log the
 * error to plikLog and go on. Most other exceptions end the method with a message box and false.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.Wspolne.Model;
using Infra.Typy;

using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;

using Infra.KP.Slowniki;

namespace Infra.GenerSQL
{
    public partial class ImportMagic : Form
    {
        /// <summary>
        /// Builds one KPPodstChorMc record per matching KACHOR row. Returns false if any insert
        /// reports false or if an exception escapes the per-row insert; a row whose insert throws
        /// is only logged.
        /// </summary>
        public Boolean GenerKPPodstChorMc(WierszTabeli rowKop, XKOP xkop)
        {
            Boolean retBool = true;
            String pom1 = "";
            String pom3 = "";
            String NazwaT = "KACHOR";
            String pom2 = "KPPodstChorMc";
            String pomKodSkladnika;
            Decimal liczbaKwotowa;
            liczbaKwotowa = 0;

            pom1 = "";
            pom3 = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

            try
            {
                // Rows are fetched by rowKop's columns 1 and 60; a null result means there is
                // nothing to import and counts as success.
                WierszTabeli[] rows = ZwrocWierszeZTabeli(NazwaT, 1, 2, rowKop.ColS(1), rowKop.ColS(60));
                if (rows == null) return retBool;

                foreach (WierszTabeli row in rows)
                {
                    // pom1 and pom2 only carry context for the log lines written in the catch
                    // blocks.
                    pom1 = NazwaT + " -linia " + row.ColS(0);

                    KPPodstChorMc vv = new KPPodstChorMc();
                    vv.nrEwid = xkop.nrEwid;
                    vv.kodZasilku = Daj_KodSkladnika(row.ColS(5), out pomKodSkladnika);
                    vv.typUmowy = '1';
                    vv.podstDodat = row.ColB(18) ? 'D' : 'P';
                    // Column 6 holds year and month as text: the first four characters are the
                    // year and everything from index 5 on is the month. Text that does not parse
                    // throws to the outer catch and ends the whole method with false.
                    vv.rokNal = Int32.Parse(row.ColS(6).Substring(0, 4));
                    // Rows whose year is below 1900 are skipped before any lookup.
                    if (vv.rokNal.Value < 1900)
                    {
                        continue;
                    }
                    vv.mcNal = Int32.Parse(row.ColS(6).Substring(5));
                    // Skips a month already stored for the same employee, benefit code, contract
                    // type '1' and P/D flag, so a repeated run does not insert it twice.
                    if (KPPodstChorMc.CzyIstnieje(vv.nrEwid.Value, vv.kodZasilku, '1', vv.podstDodat.Value, vv.rokNal, vv.mcNal)) { continue; }

                    // dataOd to dataDo spans the whole calendar month: the first day, then one
                    // month later minus one day, so month 2 of a non-leap year ends on day 28.
                    DateTime dataOd = new DateTime(vv.rokNal.Value, vv.mcNal.Value, 1);
                    DateTime dataDo = dataOd.AddMonths(1).AddDays(-1);
                    // The default contract of the basic or additional kind, matching the P/D flag
                    // and valid within that month, is required; with none, the row is skipped.
                    KrotkieDaneUmowy umDane = KPKUPiC.DajDomyslnaUmowe(vv.nrEwid.Value, TypUmowyEnum.Umowa_umowa,
                       vv.podstDodat.Value == 'P' ? TypUmowyOPraceEnum.Podstawowe : TypUmowyOPraceEnum.Dodatkowe,
                        new PrzedzialCzasu(dataOd, dataDo));
                    if (umDane == null)
                    {
                        continue;
                    }

                    // From that contract, the first contract in its continuous chain is looked up,
                    // and that contract's start date is stored as dataCiaglosciUmowy.
                    UmowaIdentyfikator umIdentyOd = new UmowaIdentyfikator(vv.nrEwid.Value, '1', umDane.NrUmowy);
                    UmowaIdentyfikator umIdentyDo = KPKUPiC.DajPierwszaUmoweWCiaglosci(umIdentyOd);
                    umDane = KPKUPiC.DajKrotkieDaneUmowy(umIdentyDo);
                    vv.dataCiaglosciUmowy = umDane.DataUmowyOd;

                    vv.dniNomin = row.ColI(13);
                    vv.dniAbsenc = row.ColI(14);
                    vv.zalicz = row.ColB(16) ? 'T' : 'N';
                    vv.srProcZUS = row.ColN(12);
                    vv.podstawaBrutto = row.ColN(7);
                    vv.podstawaDoUzup = row.ColN(8);
                    vv.podstawaUzupBrutto = row.ColN(9);
                    liczbaKwotowa = row.ColN(9);
                    // Net value removes the column 12 percentage from the amount, so 1000 with
                    // 13.71 gives 1000 - 137.1 = 862.9; columns 10 and 11 go through the same
                    // formula.
                    vv.podstawaNetto = liczbaKwotowa - row.ColN(12) * liczbaKwotowa / 100; // wartość netto składki ZUS
                    vv.podstawaKwartMcNetto = row.ColN(10) - row.ColN(12) * row.ColN(10) / 100; // wartość netto składki ZUS
                    vv.podstawaRoczMcNetto = row.ColN(11) - row.ColN(12) * row.ColN(11) / 100; // wartość netto składki ZUS
                    // The contribution total is the gross amount minus its net value, 137.1 in the
                    // example above, and the gross amount itself becomes the ZUS base.
                    vv.skladkiZUSMcOgolem = liczbaKwotowa - vv.podstawaNetto;
                    vv.podstawaZUSMcOgolem = liczbaKwotowa;
                    // liczbaKwotowa is reset so inneWyplatyMcBrutto is always stored as zero.
                    liczbaKwotowa = 0;
                    vv.inneWyplatyMcBrutto = liczbaKwotowa;
                    // Column 16 drives both zalicz ('T' or 'N') and obliczenieUzytkownika.
                    vv.obliczenieUzytkownika = row.ColB(16);
                    vv.oper = oper;
                    vv.dataCzas = DateTime.Now;

                    pom2 = vv.ToString();

                    try
                    {
                        // A false result from any row's insert makes the method report false.
                        if (!vv.Dopisz()) retBool = false;
                    }
                    catch (Exception excp)
                    {
                        plikLog.WriteLine(DoBledu(NazwaT + " / " + pom2 + " - Dopisz"));
                        plikLog.WriteLine(NazwaT + " - " + pom1 + " ");
                        // Duplicate-key messages from the database are reworded in Polish before
                        // logging; the loop then carries on with the next row.
                        String komunikat = excp.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(komunikat);
                    }

                }

            }
            catch (Exception excp1)
            {
                // Any exception outside the per-row insert stops the remaining rows, is logged
                // with the last row's context, shows a message box and returns false.
                plikLog.WriteLine(DoBledu(NazwaT + " / " + pom2 + " - " + pom1));
                plikLog.WriteLine(excp1.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - " + NazwaT, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return retBool;
        }

        /// <summary>
        /// Builds one KPPodstUrlop record per matching KAPU row. Returns false if any insert
        /// reports false; a row whose insert throws is only logged.
        /// </summary>
        public Boolean GenerKPPodstUrlop(WierszTabeli rowKop, XKOP xkop)
        {
            Boolean retBool = true;
            String pom1 = "";
            String pom3 = "";
            String NazwaT = "KAPU";
            String pom2 = "KPPodstUrlop";
            String pomKodSkladnika;

            pom1 = "";
            pom3 = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

            try
            {
                WierszTabeli[] rows = ZwrocWierszeZTabeli(NazwaT, 1, 2, rowKop.ColS(1), rowKop.ColS(60));
                if (rows == null) return retBool;

                foreach (WierszTabeli row in rows)
                {
                    pom1 = NazwaT + " -linia " + row.ColS(0);

                    KPPodstUrlop vv = new KPPodstUrlop();
                    vv.nrEwid = xkop.nrEwid;
                    // The code from column 4 is mapped through Daj_KodSkladnika and must exist in
                    // XSlSkPl, otherwise the row is skipped.
                    vv.kodUrlopu = Daj_KodSkladnika(row.ColS(4), out pomKodSkladnika);
                    if (!XSlSkPl.CzyIstnieje(vv.kodUrlopu))
                    {
                        continue;
                    }
                    vv.typUmowy = '1';
                    vv.rokPodstawy = row.ColI(5);
                    vv.miesPodstawy = row.ColI(6);
                    // The contract number comes from column 3, with contract type '1'. An unknown
                    // contract skips the row; a known one supplies the P/D flag that is part of
                    // the existence key.
                    UmowaIdentyfikator umIdenty = new UmowaIdentyfikator(vv.nrEwid.Value, '1', row.ColS(3));
                    KrotkieDaneUmowy umDane = KPKUPiC.DajKrotkieDaneUmowy(umIdenty);
                    if (umDane == null)
                    {
                        continue;
                    }
                    vv.podstDodat = umDane.PodstDodat;
                    // Existence is checked per employee, code, P/D flag, and the base's year and
                    // month.
                    if (KPPodstUrlop.CzyIstnieje(vv.nrEwid.Value, vv.kodUrlopu, vv.podstDodat.Value, vv.rokPodstawy, vv.miesPodstawy)) { continue; }

                    vv.placaZasadnicza = row.ColN(7);
                    vv.etat = row.ColS(8);
                    vv.podsZmiennaWypl = row.ColN(9);
                    // Both Obr amounts are stored as zero, since no source column feeds them.
                    vv.podsZmiennaObr = 0;
                    vv.podsZasadnWypl = row.ColN(10);
                    vv.podsZasadnObr = 0;
                    vv.czasPracy = row.ColN(11);
                    vv.sysWynagr = row.ColS(15);
                    vv.oper = oper;
                    vv.dataCzas = DateTime.Now;

                    pom2 = vv.ToString();

                    try
                    {
                        if (!vv.Dopisz()) retBool = false;
                    }
                    catch (Exception excp)
                    {
                        plikLog.WriteLine(DoBledu(NazwaT + " / " + pom2 + " - Dopisz"));
                        plikLog.WriteLine(NazwaT + " - " + pom1 + " ");
                        String komunikat = excp.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(komunikat);
                    }

                }

            }
            catch (Exception excp1)
            {
                plikLog.WriteLine(DoBledu(NazwaT + " / " + pom2 + " - " + pom1));
                plikLog.WriteLine(excp1.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - " + NazwaT, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return retBool;
        }

        /// <summary>
        /// Imports earlier employment periods from PPRACOD as KPObcyPrac records. For each record
        /// the write step accepts, it adds seniority entries for every kind flagged in column 6.
        /// retBool is reassigned on every write attempt, so the result follows the last row that
        /// reached that step.
        /// </summary>
        public Boolean GenerKPObcyPrac(WierszTabeli rowKop, XKOP xkop)
        {
            Boolean retBool = true;
            String pom1 = "";
            String pom3 = "";
            String NazwaT = "PPRACOD";
            String pom2 = "KPObcyPrac";
            int stazMax = 0;
            int nrRek;

            nrRek = 0;

            pom1 = "";
            pom3 = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

            try
            {
                WierszTabeli[] rows = ZwrocWierszeZTabeli(NazwaT, 1, 8, rowKop.ColS(1), rowKop.ColS(60));
                if (rows == null) return retBool;
                // stazMax caps how many flag positions of column 6 are examined.
                stazMax = KPStazNaglowki.DajMaxRodzaj();

                foreach (WierszTabeli row in rows)
                {
                    pom1 = NazwaT + " -linia " + row.ColS(0);

                    KPObcyPrac vv = new KPObcyPrac();
                    vv.nrEwid = xkop.nrEwid;
                    // lpZapisu is the employee's next record number, taken before this row is
                    // written.
                    vv.lpZapisu = KPObcyPrac.DajKolejnyLpZapisu(xkop.nrEwid);
                    vv.dzZatrOd = row.ColDD(3);
                    vv.dzZatrDo = row.ColDD(4);
                    vv.nZaklad = row.ColS(2);
                    vv.kodZwoln = row.ColS(7, 7);
                    vv.lLMMDD = row.ColS(5);
                    vv.stPracy = "";
                    vv.etat = "";
                    vv.kodZawodu = "";
                    vv.syKraj = "PL";

                    // nrRek counts this run's rows from 1, so the n-th source row is compared with
                    // the employee's record number n. An equal start date means the row is already
                    // present, and it is skipped.
                    KPObcyPrac kpOP = KPObcyPrac.DajObiekt(vv.nrEwid.Value, ++nrRek);
                    if (kpOP != null && kpOP.dzZatrOd != null && kpOP.dzZatrOd == vv.dzZatrOd)
                    {
                        continue;
                    }

                    vv.oper = oper;
                    vv.dataCzas = DateTime.Now;

                    pom2 = vv.ToString();

                    bool zapisOk = false;
                    try
                    {
                        // When a record with this number already exists, it is written again only
                        // if checkBoxDouble is ticked; otherwise the row counts as success without
                        // a write.
                        if (KPObcyPrac.CzyIstnieje(vv.nrEwid.Value, vv.lpZapisu))
                        {
                            retBool = true;
                            if (checkBoxDouble.Checked) retBool = vv.Dopisz();
                        }
                        else retBool = vv.Dopisz();
                        // zapisOk is also true when an existing record was left unwritten, so its
                        // seniority flags are still processed. It stays false only when Dopisz
                        // threw or returned false.
                        zapisOk = retBool;
                    }
                    catch (Exception excp)
                    {
                        plikLog.WriteLine(DoBledu(NazwaT + " / " + pom2 + " - Dopisz"));
                        plikLog.WriteLine(NazwaT + " - " + pom1 + " ");
                        String komunikat = excp.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(komunikat);
                    }

                    char[] pomStaz = row.ColS(6).ToCharArray();
                    // Without any 'T', or after a failed insert above, no seniority records are
                    // created.
                    if (!zapisOk || !row.ColS(6).Contains("T"))
                    {
                        continue;
                    }
                    // Position i of column 6 (counting from 1) stands for seniority kind i. With
                    // "TNT" and stazMax 3, kinds 1 and 3 are created; a string shorter than
                    // stazMax ends the loop early.
                    for (int i = 1; i <= stazMax; i++)
                    {
                        if (pomStaz.Length < i)
                        {
                            break;
                        }
                        if (pomStaz[i - 1] == 'T')
                        {
                            // Each seniority entry reuses the employment record's number, period
                            // and lLMMDD value, with pom1 passed along for logging.
                            GenerKPObcyPracStaz(vv.nrEwid.Value, vv.lpZapisu.Value, i,
                                vv.dzZatrOd.Value, vv.dzZatrDo.Value, vv.lLMMDD, pom1);
                        }
                    }

                }

            }
            catch (Exception excp1)
            {
                plikLog.WriteLine(DoBledu(NazwaT + " / " + pom2 + " - " + pom1));
                plikLog.WriteLine(excp1.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - " + NazwaT, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return retBool;

        }
        /// <summary>
        /// Inserts one KPObcyPracStaz entry for a flagged kind unless an entry with the same key
        /// exists. Its Dopisz result is not passed back, and exceptions are logged without reaching
        /// the caller.
        /// </summary>
        private void GenerKPObcyPracStaz(
            int pNrEwid, int pLpZapisu, int pRodzStaz, DateTime pDzOd, DateTime pDzDo, String pLLMMDD,
            String pom1)
        {
            String NazwaT = "PPRACOD";
            // Kinds below 5 are stored as given, and from 5 on one is added: 4 stays 4, 5 becomes
            // 6, 6 becomes 7, so this method never stores kind 5. 'P' is the fixed P/D flag.
            KPObcyPracStaz vv = new KPObcyPracStaz(pNrEwid, pLpZapisu,
                pRodzStaz < 5 ? pRodzStaz : pRodzStaz + 1,
                'P', pDzOd, pDzDo, 'T', pLLMMDD, oper, DateTime.Now);

            String pom2 = vv.ToString();

            try
            {
                // The key checked is employee, record number, stored kind, P/D flag and period
                // start; an existing entry is left untouched.
                if (KPObcyPracStaz.CzyIstnieje(vv.nrEwid.Value, vv.lpZapisu.Value, vv.rodzStazu.Value, vv.podstDodat.Value, vv.zaOkrOd.Value))
                {
                }
                else vv.Dopisz();
            }
            catch (Exception excp)
            {
                plikLog.WriteLine(DoBledu(NazwaT + " / " + pom2 + " - Dopisz"));
                plikLog.WriteLine(NazwaT + " - " + pom1 + " ");
                String komunikat = excp.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                plikLog.WriteLine(komunikat);
            }
        }
        #region slowniki
        /// <summary>
        /// Loads SLROZNED detail rows into KPSlRozne, grouped under each SLROZNEN header row whose
        /// code maps to a known dictionary symbol. Only a No answer to the error prompt or an
        /// exception makes it return false.
        /// </summary>
        public Boolean GenSLROZNEN()
        {
            Boolean retBool = true;
            String nazwaP;
            String pom1 = "";
            String pom3 = "";

            // Both static classes must be bound to the current baza and upr before any lookup or
            // insert below.
            KPSlowniki.SetBaza(baza); KPSlowniki.SetUprawnienia(upr);
            KPSlRozne.SetBaza(baza); KPSlRozne.SetUprawnienia(upr);

            progressBarValue = 0;
            try
            {
                DataTable dtN = ds_TabeleMagic.Tables["SLROZNEN"];
                DataTable dtD = ds_TabeleMagic.Tables["SLROZNED"];
                int CountW = dtN.Rows.Count;

                foreach (DataRow row in dtN.Rows)
                {
                    progressBarValue++;
                    // Progress is rows done over total rows as a percentage, so 3 of 12 reports
                    // 25; with an empty table the loop never runs, so CountW zero is never divided
                    // by.
                    backgroundWorkerZapiszKP.ReportProgress((int)(((double)progressBarValue / (double)CountW) * 100));

                    WierszTabeli wtN = new WierszTabeli(row);
                    // An empty symbol means the header code has no mapping, and its detail rows
                    // are not loaded.
                    String symbSlow = DajSySlowKPRozne(wtN.ColS(1));
                    if (symbSlow == "") continue;
                    if (!KPSlowniki.CzyIstnieje(symbSlow))
                    {
                        MessageBox.Show("NIEMOZLIWE - NIE WIEM, DLACZEGO TU JESTEM");
                        continue;
                    }
                    // kolKod numbers uncoded detail rows from 1 within each header and restarts
                    // for the next header.
                    int kolKod = 0;
                    nazwaP = dtD.Columns[1].Caption;
                    // The filter compares the detail table's second column to the header code.
                    // Apostrophes are doubled so a value like O'B becomes 'O''B' inside the
                    // DataTable.Select expression.
                    pom1 = nazwaP + " = '" + wtN.ColS(1).Replace("'", "''") + "'";

                    foreach (DataRow rowD in dtD.Select(pom1))
                    {
                        WierszTabeli wtD = new WierszTabeli(rowD);

                        KPSlRozne vv = new KPSlRozne();
                        vv.symbSlow = symbSlow;
                        pom3 = wtD.ColS(2);
                        // An empty code takes the next kolKod, so two uncoded details under one
                        // header get codes "1" and "2".
                        vv.kod = pom3 == "" ? (++kolKod).ToString().Trim() : pom3;
                        pom3 = wtD.ColS(3);
                        // Names are cut to at most 50 characters.
                        vv.nazwa = pom3.Substring(0, pom3.Length > 50 ? 50 : pom3.Length);
                        vv.kodGUS = "";
                        vv.kodZus = "";

                        if (!GenkPSlRozne(vv))
                        {
                            // The prompt defaults to No. Answering No stops the import with false;
                            // Yes goes on with the next row.
                            if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPSlRozne", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;
                        }
                    }
                }
            }
            catch (Exception excp1)
            {
                plikLog.WriteLine(DoBledu("SLROZNED"));
                plikLog.WriteLine(excp1.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - SLROZNED", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return retBool;
        }
        /// <summary>
        /// Loads SLZAWOD rows into KPSlRozne dictionary "103", taking code, name (cut to 50
        /// characters) and GUS code from columns 1 to 3.
        /// </summary>
        public Boolean GenSLZAWOD()
        {
            Boolean retBool = true;

            KPSlRozne.SetBaza(baza); KPSlRozne.SetUprawnienia(upr);

            progressBarValue = 0;
            try
            {
                DataTable dtN = ds_TabeleMagic.Tables["SLZAWOD"];
                int CountW = dtN.Rows.Count;

                foreach (DataRow row in dtN.Rows)
                {
                    progressBarValue++;
                    backgroundWorkerZapiszKP.ReportProgress((int)(((double)progressBarValue / (double)CountW) * 100));

                    WierszTabeli wtN = new WierszTabeli(row);
                    KPSlRozne vv = new KPSlRozne();
                    vv.symbSlow = "103";
                    vv.kod = wtN.ColS(1);
                    String pom3 = wtN.ColS(2);
                    vv.nazwa = pom3.Substring(0, pom3.Length > 50 ? 50 : pom3.Length);
                    vv.kodGUS = wtN.ColS(3);
                    vv.kodZus = "";

                    if (!GenkPSlRozne(vv))
                    {
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPSlRozne", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;
                    }
                }
            }
            catch (Exception excp1)
            {
                plikLog.WriteLine(DoBledu("SLZAWOD"));
                plikLog.WriteLine(excp1.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - SLZAWOD", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return retBool;
        }
        /// <summary>
        /// Loads SLWYKSZT into dictionary "104"; the code from column 1 is stored both as kod and
        /// as kodZus.
        /// </summary>
        public Boolean GenSLWYKSZT()
        {
            Boolean retBool = true;

            KPSlRozne.SetBaza(baza); KPSlRozne.SetUprawnienia(upr);

            progressBarValue = 0;
            try
            {
                DataTable dtN = ds_TabeleMagic.Tables["SLWYKSZT"];
                int CountW = dtN.Rows.Count;

                foreach (DataRow row in dtN.Rows)
                {
                    progressBarValue++;
                    backgroundWorkerZapiszKP.ReportProgress((int)(((double)progressBarValue / (double)CountW) * 100));

                    WierszTabeli wtN = new WierszTabeli(row);
                    KPSlRozne vv = new KPSlRozne();
                    vv.symbSlow = "104";
                    vv.kod = wtN.ColS(1);
                    String pom3 = wtN.ColS(2);
                    vv.nazwa = pom3.Substring(0, pom3.Length > 50 ? 50 : pom3.Length);
                    vv.kodGUS = "";
                    vv.kodZus = wtN.ColS(1);

                    if (!GenkPSlRozne(vv))
                    {
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPSlRozne", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;
                    }
                }
            }
            catch (Exception excp1)
            {
                plikLog.WriteLine(DoBledu("SLWYKSZT"));
                plikLog.WriteLine(excp1.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - SLWYKSZT", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return retBool;
        }
        /// <summary>
        /// Loads SLKASCH into dictionary "105" in the same way as GenSLWYKSZT, with column 1 as
        /// both kod and kodZus.
        /// </summary>
        public Boolean GenSLKASCH()
        {
            Boolean retBool = true;

            KPSlRozne.SetBaza(baza); KPSlRozne.SetUprawnienia(upr);

            progressBarValue = 0;
            try
            {
                DataTable dtN = ds_TabeleMagic.Tables["SLKASCH"];
                int CountW = dtN.Rows.Count;

                foreach (DataRow row in dtN.Rows)
                {
                    progressBarValue++;
                    backgroundWorkerZapiszKP.ReportProgress((int)(((double)progressBarValue / (double)CountW) * 100));

                    WierszTabeli wtN = new WierszTabeli(row);
                    KPSlRozne vv = new KPSlRozne();
                    vv.symbSlow = "105";
                    vv.kod = wtN.ColS(1);
                    String pom3 = wtN.ColS(2);
                    vv.nazwa = pom3.Substring(0, pom3.Length > 50 ? 50 : pom3.Length);
                    vv.kodGUS = "";
                    vv.kodZus = wtN.ColS(1);

                    if (!GenkPSlRozne(vv))
                    {
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPSlRozne", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;
                    }
                }
            }
            catch (Exception excp1)
            {
                plikLog.WriteLine(DoBledu("SLKASCH"));
                plikLog.WriteLine(excp1.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - SLKASCH", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return retBool;
        }
        /// <summary>
        /// Loads contract types from SLUMOWA into KPSlUmowy. retBool takes each write's outcome, so
        /// the return value follows the last row that reached the write.
        /// </summary>
        public Boolean GenSLUMOWA()
        {
            Boolean retBool = true;
            String nazwaP;

            KPSlUmowy.SetBaza(baza);
            nazwaP = "SLUMOWA";

            progressBarValue = 0;
            try
            {
                DataTable dtN = ds_TabeleMagic.Tables[nazwaP];
                int CountW = dtN.Rows.Count;

                foreach (DataRow row in dtN.Rows)
                {
                    progressBarValue++;
                    backgroundWorkerZapiszKP.ReportProgress((int)(((double)progressBarValue / (double)CountW) * 100));

                    WierszTabeli wtN = new WierszTabeli(row);
                    KPSlUmowy vv = new KPSlUmowy();

                    // A space is appended before the first character is taken, so an empty column
                    // 3 gives ' ' instead of throwing.
                    vv.typUmowy = (wtN.ColS(3) + " ")[0];
                    vv.kod = wtN.ColS(1);
                    vv.nazwa = wtN.ColS(2);
                    vv.limitIlosc = 0;
                    vv.maxPrzerwaMce = 0;
                    vv.maxPrzerwaDni = 0;
                    // Only contract type '1' gets employment status "P"; every other type gets a
                    // single space.
                    vv.statusZatrud = (vv.typUmowy == '1' ? "P" : " ");
                    vv.sposNumeracji = ' ';
                    vv.oper = oper;
                    vv.dataCzas = DateTime.Now;

                    try
                    {
                        // An existing (type, code) pair is rewritten only when checkBoxDouble is
                        // ticked; otherwise it counts as success.
                        if (KPSlUmowy.CzyIstnieje(vv.typUmowy, vv.kod))
                        {
                            retBool = true;
                            if (checkBoxDouble.Checked) retBool = vv.Dopisz();
                        }
                        else retBool = vv.Dopisz();
                    }
                    catch (Exception excp)
                    {
                        plikLog.WriteLine(DoBledu(nazwaP + " / kpSlUmowy - Dopisz"));
                        plikLog.WriteLine("kpSlUmowy - " + vv.kod.ToString() + " " + vv.nazwa);
                        String komunikat = excp.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(komunikat);
                    }

                }
            }
            catch (Exception excp1)
            {
                plikLog.WriteLine(DoBledu("SLUMOWA"));
                plikLog.WriteLine(excp1.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - SLUMOWA", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return retBool;
        }
        /// <summary>
        /// Loads SLROZUM rows into KPSlZUmowy entries for contract type '1'. Every entry gets one
        /// fixed law-change date, which is also part of the existence key.
        /// </summary>
        public Boolean GenSLROZUM()
        {
            Boolean retBool = true;
            String nazwaP;

            KPSlZUmowy.SetBaza(baza);
            nazwaP = "SLROZUM";

            progressBarValue = 0;
            try
            {
                DataTable dtN = ds_TabeleMagic.Tables[nazwaP];
                int CountW = dtN.Rows.Count;

                foreach (DataRow row in dtN.Rows)
                {
                    progressBarValue++;
                    backgroundWorkerZapiszKP.ReportProgress((int)(((double)progressBarValue / (double)CountW) * 100));

                    WierszTabeli wtN = new WierszTabeli(row);
                    KPSlZUmowy vv = new KPSlZUmowy();
                    // The same fixed date is parsed for every row and stored in dataZmUstawy.
                    DateTime podstUst = DateTime.Parse("1974-06-26");
                    vv.typUmowy = '1';
                    vv.kod = wtN.ColS(1);
                    vv.nazwa = wtN.ColS(2);
                    vv.dataZmUstawy = podstUst;
                    // The legal basis joins columns 3 and 4 with one space.
                    vv.podstPrawna = wtN.ColS(3) + " " + wtN.ColS(4);
                    vv.trybZakoncz = 'R';
                    vv.oper = oper;
                    vv.dataCzas = DateTime.Now;

                    try
                    {
                        // As in GenSLUMOWA, existing entries are rewritten only with
                        // checkBoxDouble ticked, and retBool follows the last row that reached the
                        // write.
                        if (KPSlZUmowy.CzyIstnieje(vv.typUmowy, vv.kod, vv.dataZmUstawy))
                        {
                            retBool = true;
                            if (checkBoxDouble.Checked) retBool = vv.Dopisz();
                        }
                        else retBool = vv.Dopisz();
                    }
                    catch (Exception excp)
                    {
                        plikLog.WriteLine(DoBledu(nazwaP + " / kpSlZUmowy - Dopisz"));
                        plikLog.WriteLine("kpSlZUmowy - " + vv.kod.ToString() + " " + vv.nazwa);
                        String komunikat = excp.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(komunikat);
                    }

                }
            }
            catch (Exception excp1)
            {
                plikLog.WriteLine(DoBledu("SLROZUM"));
                plikLog.WriteLine(excp1.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - SLROZUM", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return retBool;
        }
        #endregion
    }
}
