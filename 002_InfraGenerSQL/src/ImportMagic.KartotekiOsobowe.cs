/*
 * Imports employee personnel records from the "KOP" table of ds_TabeleMagic into the database, one
 * employee per row. GenKOP first binds every record class it touches to the shared baza and upr,
 * and creates a few dictionary entries if they are missing. It then builds an XKOP main record for
 * each row and passes it to a fixed chain of Gener… methods that write the dependent records for
 * that employee. Progress goes through backgroundWorkerZapiszKP. Failed steps ask the user whether
 * to continue, an exception is logged to plikLog, and either of these can end the import with
 * false.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.NFK;
using Infra.Standardy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra.XKPSlowniki;

namespace Infra.GenerSQL
{
    public partial class ImportMagic: Form
    {
        /// <summary>
        /// Returns true when every row has been processed or wymusZamkniecie is set. Returns false
        /// when the user answers No to any error prompt or an exception reaches the catch block.
        /// </summary>
        public bool GenKOP()
        {
    	        // Parametry ogólne
            KlasaDziedzinowa.SetBaza(baza);
            // These static setters configure each record class with the connection (baza) and
            // permissions (upr) before any record is built. The Gener… methods called later in the
            // loop use these classes, so this block has to run before the loop.
            XKOP.SetUprawnienia(upr);

            // Kartoteka pracownika
            XSlMiast.SetBaza(baza);
            XSlMedia.SetUprawnienia(upr);
            XPanstwa.SetBaza(baza);
            XPanstwa.SetUprawnienia(upr);
            XJezyki.SetBaza(baza);
            XJezyki.SetUprawnienia(upr);
            XSlUS.SetBaza(baza);
            XSlUS.SetUprawnienia(upr);
            XSlMedia.SetBaza(baza);
            XSlMedia.SetUprawnienia(upr);
            XMediaKategorie.SetBaza(baza);
            XMediaKategorie.SetUprawnienia(upr);
            XSlBank.SetBaza(baza);
            XSlBank.SetUprawnienia(upr);
            KPKOPWykszt.SetBaza(baza);
            KPKOPWykszt.SetUprawnienia(upr);
            KPSlRozne.SetBaza(baza);
            KPSlRozne.SetUprawnienia(upr);
            XKOPDokId.SetBaza(baza);
            XKOPDokId.SetUprawnienia(upr);
            KPKOPJezyki.SetBaza(baza);
            KPKOPJezyki.SetUprawnienia(upr);
            KPKOPKursy.SetBaza(baza);
            KPKOPKursy.SetUprawnienia(upr);
            KPKOPInwal.SetBaza(baza);
            KPKOPInwal.SetUprawnienia(upr);
            KPKUPiC.SetBaza(baza);
            KPKUPiC.SetUprawnienia(upr);
            KPKOPKursBHP.SetBaza(baza);
            KPKOPKursBHP.SetUprawnienia(upr);
            KPKOPKary.SetBaza(baza);
            KPKOPKary.SetUprawnienia(upr);
            KPKOPNagrody.SetBaza(baza);
            KPKOPNagrody.SetUprawnienia(upr);
            KPKOPBadania.SetBaza(baza);
            KPKOPBadania.SetUprawnienia(upr);

            // Historia płacowa
            KPKHP.SetBaza(baza);

            // Słowniki generowane
            KPSlKalen.SetBaza(baza);
            // A few classes here and below receive only the database and no permissions object:
            // KPKHP, KPSlKalen, KPSlMWyp, KPStazNaglowki, XSwieta, XSlSkPl and KPLimityAbsPrac.
            KPSlMWyp.SetBaza(baza);

            // Media
            XMedia.SetBaza(baza);
            XMedia.SetUprawnienia(upr);

            // Urlopy okolicznościowe
            KPKUPlace.SetBaza(baza);
            KPKUPlace.SetUprawnienia(upr);

            // Pola wyplat osob
            KPWyplatyOsoby.SetBaza(baza);
            KPWyplatyOsoby.SetUprawnienia(upr);

            // Urlopy na własne żądanie
            KPKUPiCUZUS.SetBaza(baza);
            KPKUPiCUZUS.SetUprawnienia(upr);

            // Składniki płacowe pracownika
            KPWyplatySkladniki.SetBaza(baza);
            KPWyplatySkladniki.SetUprawnienia(upr);

            // Indeksy kosztów
            XIndeksKosztow.SetBaza(baza);
            XIndeksKosztow.SetUprawnienia(upr);

            // Zwolnienia od pracy
            KPAbsenc.SetBaza(baza);
            KPAbsenc.SetUprawnienia(upr);

            // Limity urlopowe
            XNagObEw.SetUprawnienia(upr);
            XNagObEw.SetBaza(baza);
            KPLimityAbsPrac.SetBaza(baza);
            // The header with key "XSZ" is fetched once, right after XNagObEw is configured on the
            // lines above. The same object is then passed to GenerKPKHP for every employee.
            XNagObEw nagl = XNagObEw.DajXNagObEw("XSZ"); // generuj zawsze przed limitem urlopowym!!!


            // Stałe składniki płacowe
            XSlSkPl.SetBaza(baza);
            KPStaleSkladniki.SetBaza(baza);
            KPStaleSkladniki.SetUprawnienia(upr);

            // Zasiłki chorobowe
            KPZasChor.SetBaza(baza);
            KPZasChor.SetUprawnienia(upr);

            // Podstawa zasiłków chorobowych
            KPPodstChorMc.SetBaza(baza);
            KPPodstChorMc.SetUprawnienia(upr);

            // Podstawa zasiłków za urlop
            KPPodstUrlop.SetBaza(baza);
            KPPodstUrlop.SetUprawnienia(upr);

            // Okresy pracy na obczyźnie
            KPObcyPrac.SetBaza(baza);
            KPObcyPrac.SetUprawnienia(upr);

            // Okresy stażu pracownika
            KPObcyPracStaz.SetBaza(baza);
            KPObcyPracStaz.SetUprawnienia(upr);
            KPStazNaglowki.SetBaza(baza);

            // Święta
            XSwieta.SetBaza(baza);

            //Rozwiązanie stosunku pracy
            KPSlTytUZUS.SetBaza(baza);
            KPSlTytUZUS.SetUprawnienia(upr);

            // Harmonogram pracy
            KPHarmCzP.SetBaza(baza);
            KPHarmCzP.SetUprawnienia(upr);

            // Parametry finansowo - księgowe
            FKParGlob.SetBaza(baza);
            FKParGlob.SetUprawnienia(upr);

            // Tabelka pracowników
            XTPKOpis.SetBaza(baza);
            XTPKOpis.SetUprawnienia(upr);

            // Województwa
            XSlWoj.SetBaza(baza);
            XSlWoj.SetUprawnienia(upr);

            // Gminy
            XSlGmin.SetBaza(baza);
            XSlGmin.SetUprawnienia(upr);

            // Rodzina pracownika
            XKOPRodzina.SetBaza(baza);
            XKOPRodzina.SetUprawnienia(upr);

            // Wybrane algorytmy księgujące
            KPAlgorytmy.SetBaza(baza);
            KPAlgorytmy.SetUprawnienia(upr);

            // Nothing below assigns retTemp, so reaching the end of the method returns true.
            bool retTemp = true;
            // numer and imie are declared outside the try so the catch block can log which
            // employee was being processed when an exception occurred.
            string numer = "";
            string imie = "";
            // The "KOP" table is the source of every employee row, and its column 1 is the
            // evidence number.
            DataTable dtp = ds_TabeleMagic.Tables["KOP"];
            DataTable dtUS = ds_TabeleMagic.Tables["SLUSKARB"];

            // The tax-office table is optional. The default button is No, so pressing Enter
            // aborts; answering Yes runs the import with dtUS null, and the tax-office lookup
            // below is then skipped for every row.
            if (dtUS == null)
                if (MessageBox.Show("Brak pliku z wykazem urzędów skarbowych. Kontynuować ?", "Błąd - XKop", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

            // Until the loop starts, numer holds the column name rather than a value, so the
            // Compute expressions below can refer to that column.
            numer = dtp.Columns[1].Caption;

            // petla is the row count and serves as the divisor for the progress percentage.
            int petla = dtp.Rows.Count;
            // Sets the company period to the current KP period before any records are written.
            CntrlXOkresy.okresFirmy = xokresBiezacyKP;
            progressBarValue = 0;


            try
            {
                //Znajdź maksymalny nr ewidencyjny
                string column = "Max(" + numer + ")";
                // Rows numbered '0000000' are left out of the maximum. For example, with values
                // 0000012, 0000007 and 0000000, maks becomes 12. If no row passes the filter,
                // Compute yields DBNull, its string is empty, and int.Parse throws into the catch
                // block, which stops the import.
                string strExpr = numer + "<>'0000000'";
                string _maks = dtp.Compute(column, strExpr).ToString();
                int maks = int.Parse(_maks);

                // Each of these dictionary entries is added only when missing, so running the
                // import again does not add duplicates.
                if (!KPSlRozne.CzyIstnieje("112", "DO"))
                    DopiszKPSlRozne("112", "DO", "Dowód osobisty");
                if (!KPSlRozne.CzyIstnieje("112", "PASS"))
                    DopiszKPSlRozne("112", "PASS", "Paszport");
                // The "KADRY" media entry is stamped with oper and the current time.
                if (!XSlMedia.CzyIstnieje("KADRY"))
                {
                    XSlMedia m = new XSlMedia("KADRY", "Kontakty działu kadr", oper, DateTime.Now);
                    m.Dopisz();
                }

                if (!XMediaKategorie.CzyIstnieje("Dom"))
                {
                    Infra.XInfra.XMediaKategorie m = new XMediaKategorie("Dom", "Telefon domowy", oper, DateTime.Now);
                    m.Dopisz();
                }

                foreach (System.Data.DataRow dr in dtp.Rows)
                {
                    // For example, with petla = 200, the 50th row reports 50 / 200 * 100 = 25
                    // percent. The divisions are done in double and then cast to int.
                    progressBarValue++;
                    backgroundWorkerZapiszKP.ReportProgress((int)((double)progressBarValue / (double)petla * 100));
                    // WierszTabeli wraps the row, and ColS(n) reads column n by index as a string.
                    WierszTabeli wt = new WierszTabeli(dr);
                    // numer and imie are refreshed on each row so that an exception is logged with
                    // the current employee's number and name.
                    numer = wt.ColS(1);
                    imie = wt.ColS(2) + " " + wt.ColS(3);
                    XKOP xkop = new XKOP();
                    KPKOP kpkop = new KPKOP();

                    // The number is derived from columns 1 and 60 and from maks. A result of 0
                    // counts as a failure in the check below.
                    xkop.nrEwid = DajNrEwid(wt.ColS(1), wt.ColS(60), maks);

                    #region Jeżeli jest U.S. wg kodu z plików to przepisz U.S. na właściwy.
                    // Column 37 holds a code that is matched against column 1 of SLUSKARB. When
                    // the code is empty, or no row matches, nrUS is left at its default.
                    if (wt.ColS(37) != "")
                    {
                        if (dtUS != null)
                        {
                            // Single quotes are doubled so the Select filter stays valid. For
                            // example, a code O'K becomes 'O''K' inside the expression.
                            System.Data.DataRow[] t1 = dtUS.Select(dtUS.Columns[1].Caption + " ='" + wt.ColS(37).Replace("'", "''") + "'");
                            // If several tax-office rows match, only the first one is used.
                            if (t1.Length != 0)
                            {
                                // nrUS is overwritten only when DajNrUs returns a non-empty value
                                // for the matched row.
                                if (DajNrUs(new WierszTabeli(t1[0])) != "")
                                    xkop.nrUS = DajNrUs(new WierszTabeli(t1[0]));
                            }
                        }
                    }
                    #endregion

                    // Answering Yes after a failed main record skips all the dependent steps
                    // below for this employee and moves on to the next row.
                    if (xkop.nrEwid == 0 || !GenerXKop(ref xkop, wt))
                    {
                        // Answering No ends the whole import with false.
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - XKop", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;
                        // Answering Yes while a close is requested returns true immediately,
                        // leaving the remaining rows unimported.
                        if (wymusZamkniecie) return true;
                        continue;
                    }

                    // From this point on, a failed step only asks the user. Answering Yes carries
                    // on with the next step for the same employee, so an employee can be imported
                    // with some dependent records missing. Every step receives the xkop built
                    // above.
                    if (!GenerKPKop(wt, xkop, kpkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPKop", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerKPKopWykszt(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPKopWykszt", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerKPKopJezyki(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPKopJezyki", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    // The bank step is called with false and an empty string as its extra
                    // arguments.
                    if (!GenerXKopBank(wt, xkop, false, ""))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - XKopBank", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerXKopRodzina(wt, xkop))
    	                if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - XKopBank", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerXKopDokId(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - XKopDokID", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerKPKopKursy(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPKopKursy", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerKPKopInwal(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPKopInwal", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    // The media step runs only when column 34 contains something besides slashes.
                    // For example, "//" is skipped while "12/345" is imported.
                    if ((wt.ColS(34)).Replace("/", "") != "")
                        if (!GenerXMedia_Kop(wt, xkop))
                            if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPKopInwal", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerKPKupic(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPKupic", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerKPKOPKursBHP(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPKopKursBHP", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerKPKOPKary(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPKopKary", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerKPKOPBadania(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPKopBadania", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerKPKOPNagrody(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPKopNagrody", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    // Salary history is the only step that receives the shared header nagl.
                    if (!GenerKPKHP(wt, xkop, nagl))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPKHP", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerKPKUPlace(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPKUPlace", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    // The result of the absence step is ignored. A failure here produces no
                    // prompt, and the row carries on with the limits step.
                    if (!GenerKPAbsenc(wt, xkop))
                    { }

                    if (!GenerKPLimityAbsPrac(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPLimityAbsPrac", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerKPWyplatyOsoby(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPWyplatyOsoby", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerKPKUPiCUZUS(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPKUPiCUZUS", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerKPStaleSkladniki(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPStaleSkladniki", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerKPZasChor(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPZasChor", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerKPPodstChorMc(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPPodstChorMc", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerKPPodstUrlop(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPPodstUrlop", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    if (!GenerKPObcyPrac(wt, xkop))
                        if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - KPObcyPrac", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;

                    // The close request is checked after each complete employee and returns true
                    // without processing the remaining rows.
                    if (wymusZamkniecie) return true;
                } //koniec ForEach
            }

            catch (Exception ex)
            {
                // This handler catches exceptions from the maximum computation, the dictionary
                // setup and the row loop alike. If the failure happened before the first row,
                // numer still holds the column name and imie is empty.
                plikLog.WriteLine(DoBledu("KOP"));
                plikLog.WriteLine(numer + " " + imie);
                plikLog.WriteLine(ex.Message);
                // After logging, the user is told the import stops, and the method returns false.
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - KOP", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            // Reached only when every row has been processed without a No answer or an exception.
            return retTemp;

        }
    }
}
