/*
 * Turns the rows of the REJESTR and GRUNTY tables held in ds_TabeleMagic into FKRejestry,
 * FKGruntyRejestr and FKGruntyOplaty objects. GenDekrety only forwards to GenDekretyRdekrety.
 * GenREJESTR and GenGRUNTY first give baza and upr to the types they use, then walk their table
 * row by row. For each row they report percent progress through backgroundWorkerZapiszFK and call
 * Dopisz only when CzyIstnieje finds no match. Errors go to plikLog together with the row context
 * kept in doBledu2_1 and doBledu2_2. Each of the two returns a flag that stays true only when no
 * Dopisz returned false and nothing threw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;

using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.XInfra;
using Infra.Narzedzia;
using Infra.NFK;

namespace Infra.GenerSQL
{
    public partial class ImportMagic : Form
    {
        /// <summary>
        /// Builds one FKRejestry per REJESTR row with fixed defaults, then rewrites type, VAT and
        /// currency fields from the journal kind in column 3. Rows whose period 1 and symbol
        /// already exist are skipped and left unchanged.
        /// </summary>
        public Boolean GenREJESTR()
        {
            // Starts true and only ever goes down: each Dopisz result is ANDed in, and any caught
            // exception sets it false, so one bad row makes the whole call return false while
            // later rows are still processed.
            Boolean czyjestok = true;

            // Hold the identifying columns of the row being processed, so both catch blocks can
            // name the last row that was started.
            string doBledu2_1, doBledu2_2;
            string nazwa = "REJESTR";
            doBledu2_1 = "";
            doBledu2_2 = "";


            // The three types get the shared baza and upr before the loop, ahead of the first
            // CzyIstnieje or Dopisz call.
            FKRejestry.SetBaza(baza);
            FKRejestry.SetUprawnienia(upr);

            FKRejestryDokumenty.SetBaza(baza);
            FKRejestryDokumenty.SetUprawnienia(upr);

            FKRejestryRodzaje.SetBaza(baza);
            FKRejestryRodzaje.SetUprawnienia(upr);

            // The table must exist under this name: its row count is read before the try, so a
            // missing table is not caught or logged by this method.
            DataTable dtz = ds_TabeleMagic.Tables[nazwa];

            progressBarValue = 0;
            int liczbaWierszow = dtz.Rows.Count;
            try
            {
                foreach (DataRow drz in dtz.Rows)
                {
                    progressBarValue++;
                    // Progress counts rows started, e.g. row 3 of 8 gives 3 / 8 * 100 = 37.5,
                    // which the cast truncates to 37; an empty table never enters the loop, so the
                    // division by zero never runs.
                    backgroundWorkerZapiszFK.ReportProgress((int)((double)progressBarValue
                                            / (double)liczbaWierszow * 100), null);

                    WierszTabeli wiersz = new WierszTabeli(drz);

                    doBledu2_1 = wiersz.ColS(0) + "   FKRejestr";
                    doBledu2_2 = wiersz.ColS(1) + " " + wiersz.ColS(2);

                    FKRejestry rejestr = new FKRejestry();

                    // Every register is written for period 1 with kind "PK" and no VAT; the checks
                    // below only overwrite these values for particular journal kinds.
                    rejestr.okresO = 1;
                    rejestr.rdRejestru = "PK";

                    rejestr.syRejestru = wiersz.ColS(1);
                    rejestr.nzRejestru = wiersz.ColS(2);
                    rejestr.rdDziennika = wiersz.ColC(3);
                    rejestr.sySlow = null;

                    rejestr.jakWaluta = 'A';
                    // An empty column 52 falls back to "PLN"; any other value is used as the
                    // currency symbol unchanged.
                    rejestr.syWaluty = string.IsNullOrEmpty(wiersz.ColS(52)) ? "PLN" : wiersz.ColS(52);

                    rejestr.grupaDok = "DOW";

                    rejestr.czyRejWgObiektow = false;
                    rejestr.czyZakupOpiNie = false;
                    rejestr.czySumaZbVat = false;

                    // Column 4 true gives 'A', otherwise 'B'; the B/K and "BO" cases below force
                    // 'B' regardless.
                    rejestr.jakKsDokument = wiersz.ColB(4) ? 'A' : 'B';
                    rejestr.jakNumeracja = 'R';
                    rejestr.jakOkresNum = 'M';
                    rejestr.stalaNum = "";

                    rejestr.czyDokVat = wiersz.ColB(48);
                    rejestr.jakieDokVat = '0';
                    rejestr.komentarz512 = "";

                    rejestr.dataCzas = DateTime.Now;
                    rejestr.oper = operPobrania;

                    // S, Z, W and Y become VAT registers whose VAT symbol and VAT kind come from
                    // the journal kind, with the register kind built from that kind plus "K". W
                    // and Y are then overwritten by the next two blocks.
                    if (rejestr.rdDziennika == ((int)'S') 
                        || rejestr.rdDziennika == ((int)'Z') 
                        || rejestr.rdDziennika == ((int)'W')
                        || rejestr.rdDziennika == ((int)'Y'))
                    {
                        rejestr.czyDokVat = true;
                        rejestr.syRejestruVat = rejestr.syRejestru;
                        rejestr.jakieDokVat = rejestr.rdDziennika;
                        rejestr.rdRejestru = rejestr.rdDziennika + "K";
                    }

                    // Runs after the block above, so for 'W' the earlier VAT kind 'W' becomes 'S',
                    // the register kind becomes "SK" and the currency is switched to EUR with
                    // jakWaluta 'B'.
                    if (rejestr.rdDziennika == ((int)'W'))
                    {
                        rejestr.czyDokVat = true;
                        rejestr.syRejestruVat = rejestr.syRejestru;
                        rejestr.jakieDokVat = 'S';
                        rejestr.rdRejestru = "SK";
                        rejestr.jakWaluta = 'B';
                        rejestr.syWaluty = "EUR";
                    }

                    if (rejestr.rdDziennika == ((int)'Y'))
                    {
                        rejestr.czyDokVat = true;
                        rejestr.syRejestruVat = rejestr.syRejestru;
                        rejestr.jakieDokVat = 'Z';
                        rejestr.rdRejestru = "ZK";
                        rejestr.jakWaluta = 'B';
                        rejestr.syWaluty = "EUR";
                    }

                    // This block and the five after it share one pattern: VAT on, VAT symbol equal
                    // to the register symbol, currency EUR with jakWaluta 'B', and a fixed
                    // register kind and VAT kind 'S' or 'Z' per journal letter.
                    if (rejestr.rdDziennika == ((int)'E'))
                    {
                        rejestr.czyDokVat = true;
                        rejestr.syRejestruVat = rejestr.syRejestru;
                        rejestr.jakieDokVat = 'S';
                        rejestr.rdRejestru = "ET";
                        rejestr.jakWaluta = 'B';
                        rejestr.syWaluty = "EUR";
                    }

                    if (rejestr.rdDziennika == ((int)'X') || rejestr.rdDziennika == ((int)'U'))
                    {
                        rejestr.czyDokVat = true;
                        rejestr.syRejestruVat = rejestr.syRejestru;
                        rejestr.jakieDokVat = 'Z';
                        rejestr.rdRejestru = "IT";
                        rejestr.jakWaluta = 'B';
                        rejestr.syWaluty = "EUR";
                    }

                    if (rejestr.rdDziennika == ((int)'O'))
                    {
                        rejestr.czyDokVat = true;
                        rejestr.syRejestruVat = rejestr.syRejestru;
                        rejestr.jakieDokVat = 'Z';
                        rejestr.rdRejestru = "NU";
                        rejestr.jakWaluta = 'B';
                        rejestr.syWaluty = "EUR";
                    }

                    if (rejestr.rdDziennika == ((int)'P'))
                    {
                        rejestr.czyDokVat = true;
                        rejestr.syRejestruVat = rejestr.syRejestru;
                        rejestr.jakieDokVat = 'S';
                        rejestr.rdRejestru = "SU";
                        rejestr.jakWaluta = 'B';
                        rejestr.syWaluty = "EUR";
                    }

                    if (rejestr.rdDziennika == ((int)'N') || rejestr.rdDziennika == ((int)'M'))
                    {
                        rejestr.czyDokVat = true;
                        rejestr.syRejestruVat = rejestr.syRejestru;
                        rejestr.jakieDokVat = 'Z';
                        rejestr.rdRejestru = "WN";
                        rejestr.jakWaluta = 'B';
                        rejestr.syWaluty = "EUR";
                    }

                    if (rejestr.rdDziennika == ((int)'D') || rejestr.rdDziennika == ((int)'T'))
                    {
                        rejestr.czyDokVat = true;
                        rejestr.syRejestruVat = rejestr.syRejestru;
                        rejestr.jakieDokVat = 'S';
                        rejestr.rdRejestru = "WD";
                        rejestr.jakWaluta = 'B';
                        rejestr.syWaluty = "EUR";
                    }

                    // Journals B and K get the kind formed from the letter plus "A" and always use
                    // jakKsDokument 'B', whatever column 4 said.
                    if (rejestr.rdDziennika == ((int)'B') || rejestr.rdDziennika == ((int)'K'))
                    {
                        rejestr.rdRejestru = rejestr.rdDziennika + "A";
                        rejestr.jakKsDokument = 'B';
                    }

                    // Checked last, so symbol "BO" wins over any kind set above; e.g. a 'K'
                    // journal named "BO" first gets the kind from 'K' plus "A", then "BO".
                    if (rejestr.syRejestru == "BO")
                    {
                        rejestr.rdRejestru = "BO";
                        rejestr.jakKsDokument = 'B';
                    }

                    try
                    {
                        // The lookup key is period 1 plus symbol, so a second row with the same
                        // symbol is ignored rather than written again.
                        if (!FKRejestry.CzyIstnieje((int)rejestr.okresO, rejestr.syRejestru))
                            czyjestok &= rejestr.Dopisz();
                    }
                    catch (Exception eq)
                    {
                        // Catching per row lets the loop carry on with the next register after
                        // logging this one.
                        plikLog.WriteLine(DoBledu(nazwa + " - Dopisz"));
                        plikLog.WriteLine(nazwa + " - linia " + doBledu2_1 + " " + doBledu2_2);
                        plikLog.WriteLine(eq.Message);
                        czyjestok = false;
                    }

                }
            }
            catch (Exception w)
            {
                // Reached only by an exception outside the per-row try, which ends the loop;
                // doBledu2_1 and doBledu2_2 then still describe the last row started.
                plikLog.WriteLine(DoBledu(nazwa + " / FKRejestry FKGruntyOplaty"));
                plikLog.WriteLine(nazwa + " - linia " + doBledu2_1 + " " + doBledu2_2);
                plikLog.WriteLine(w.Message);
                czyjestok = false;
            }
            return czyjestok;
        }

        /// <summary>
        /// For each GRUNTY row with a non-zero amount in column 10, writes a decision record and a
        /// matching fee record under the parameter symbol 10SySlow. Both are created if missing and
        /// passed to Modyfikuj either way.
        /// </summary>
        public Boolean GenGRUNTY()
        {
            Boolean czyjestok = true;


            string doBledu2_1, doBledu2_2;
            string nazwa = "GRUNTY";
            doBledu2_1 = "";
            doBledu2_2 = "";


            FKGruntyRejestr.SetBaza(baza);
            FKGruntyRejestr.SetUprawnienia(upr);

            FKGruntyOplaty.SetBaza(baza);
            FKGruntyOplaty.SetUprawnienia(upr);

            FKParGrunty.SetBaza(baza);
            FKParGrunty.SetUprawnienia(upr);


            DataTable dtz = ds_TabeleMagic.Tables[nazwa];
            DataTable dtzSys = ds_TabeleMagic.Tables["KONWRDANALSYSLOW"];
            progressBarValue = 0;
            int liczbaWierszow = dtz.Rows.Count;

            try
            {
                // Without the 10SySlow parameter for the current period no row is processed; the
                // user is shown a message and the method returns false before the loop.
                if (!FKParGrunty.CzyIstnieje(xokres.okresO, "10SySlow"))
                {
                    MessageBox.Show("Grunty - brak parametrów (10SySlow). Przerywam");
                    return false;
                }
                string slow10 = FKParGrunty.DajObiekt(xokres.okresO, "10SySlow").tekstParam;

                // Collects every decision number used in this call, across all contractors, so
                // that later duplicates get a suffix and each number stays distinct within the
                // run.
                List<string> drzewoNrDec = new List<string>();

                bool wyp = false;

                foreach (DataRow drz in dtz.Rows)
                {
                    progressBarValue++;
                    backgroundWorkerZapiszFK.ReportProgress((int)((double)progressBarValue
                                            / (double)liczbaWierszow * 100), null);

                    WierszTabeli wiersz = new WierszTabeli(drz);

                    // Rows with zero in column 10 are skipped after the progress step, so they
                    // still count toward the percentage; column 10 is the amount later written to
                    // kwotaOplaty.
                    if (wiersz.ColN(10) == 0.00m)
                        continue;

                    doBledu2_1 = wiersz.ColS(0) + "   FKGruntyRejestr";
                    doBledu2_2 = wiersz.ColS(1) + " " + wiersz.ColS(2);

                    FKGruntyRejestr gr = new FKGruntyRejestr();

                    gr.sySlow = slow10;
                    gr.syKth = wiersz.ColSZ(2, 7);

                    // Column 5 is the decision number when non-empty; otherwise column 3 is used.
                    string nrDec = wiersz.ColS(5) == "" ? wiersz.ColS(3) : wiersz.ColS(5);
                    string oznacz = ".";

                    // Appends '.' until the number is unused. Once it grows past 20 characters,
                    // the dots are stripped, the result is trimmed and ',' becomes the marker,
                    // then likewise ';'. E.g. "ABC" plus 18 dots (length 21) becomes "ABC,".
                    while (true)
                    {
                        String nrDec2 = drzewoNrDec.FirstOrDefault(kk => kk == nrDec);
                        if (nrDec2 == null)
                        {
                            drzewoNrDec.Add(nrDec);
                            break;
                        }
                        nrDec = nrDec + oznacz;
                        if (nrDec.Length > 20 && oznacz == ".")
                        {
                            nrDec = nrDec.Replace(oznacz, "").Trim() + ",";
                            oznacz = ",";
                        }
                        if (nrDec.Length > 20 && oznacz == ",")
                        {
                            nrDec = nrDec.Replace(oznacz, "").Trim() + ";";
                            oznacz = ";";
                        }

                    }
                    gr.numerDecyzji = nrDec;
                    gr.lpRejestru = wiersz.ColI(3);
                    gr.dataDecyzji = wiersz.ColDDNull(4);

                    wyp = wiersz.ColB(17);

                    // status decyzji hardcodowany
                    gr.statusDecyzji = "AA";
                    // Column 17 true marks the decision "AP"; every other row keeps "AA".
                    if (wyp)
                        gr.statusDecyzji = "AP";


                    gr.symbolKlasyfikacji = wiersz.ColS(33);

                    gr.operZaloz = wiersz.ColS(15);
                    gr.dataCzasZaloz = wiersz.ColDDNull(16);
                    gr.dataCzas = DateTime.Now;
                    gr.oper = operPobrania;

                    if (!gr.dataDecyzji.HasValue)
                        gr.dataDecyzji = gr.dataCzasZaloz;

                    try
                    {
                        // Modyfikuj runs whether or not Dopisz ran, so rows that already exist are
                        // still passed through it with the values built here.
                        if (!FKGruntyRejestr.CzyIstnieje(gr.sySlow, gr.syKth, gr.numerDecyzji))
                            czyjestok &= gr.Dopisz();

                        gr.Modyfikuj();
                    }
                    catch (Exception eq)
                    {
                        plikLog.WriteLine(DoBledu(nazwa + " - Dopisz"));
                        plikLog.WriteLine(nazwa + " - linia " + doBledu2_1 + " " + doBledu2_2);
                        plikLog.WriteLine(eq.Message);
                        czyjestok = false;
                    }

                    doBledu2_1 = wiersz.ColS(0) + "   FKGruntyOplaty";
                    doBledu2_2 = wiersz.ColS(1) + " " + wiersz.ColS(2);

                    FKGruntyOplaty go = new FKGruntyOplaty();

                    go.sySlow = slow10;
                    go.syKth = wiersz.ColSZ(2, 7);
                    // Uses the possibly suffixed number from the decision record, so each fee
                    // refers to the decision number stored for this row.
                    go.numerDecyzji = gr.numerDecyzji;
                    go.rokOplatyOd = 2015;
                    go.kwotaOplaty = wiersz.ColN(10);
                    go.kwotaNetto = wiersz.ColN(9);
                    go.kwotaVat = wiersz.ColN(11);

                    // Column 8 equal to -2 is mapped to "NO-S" with percentage -1; any other value
                    // is copied as both text and integer, e.g. 23 gives "23" and 23.
                    go.pozVat = wiersz.ColI(8) == -2 ? "NO-S" : wiersz.ColS(8);
                    go.procVat = wiersz.ColI(8) == -2 ? -1 : wiersz.ColI(8);

                    DateTime? dt7 = wiersz.ColDDNull(7);
                    // A missing due date, or one dated before 2014, is replaced by the fixed date
                    // coded here.
                    if (dt7 == null || dt7.Value.Year < 2014)
                        dt7 = new DateTime(2015, 3, 31);

                    go.terminZaplaty = dt7;

                    go.operZaloz = wiersz.ColS(15);
                    go.dataCzasZaloz = wiersz.ColDDNull(16);
                    go.dataCzas = DateTime.Now;
                    go.oper = operPobrania;
                    try
                    {
                        // The fee key adds the fixed year to the decision key, so each decision
                        // gets at most one fee row for that year.
                        if (!FKGruntyOplaty.CzyIstnieje(go.sySlow, go.syKth, go.numerDecyzji, (int)go.rokOplatyOd))
                            czyjestok &= go.Dopisz();

                        go.Modyfikuj();
                    }
                    catch (Exception eq)
                    {
                        plikLog.WriteLine(DoBledu(nazwa + " - Dopisz"));
                        plikLog.WriteLine(nazwa + " - linia " + doBledu2_1 + " " + doBledu2_2);
                        plikLog.WriteLine(eq.Message);
                        czyjestok = false;
                    }

                }
            }
            catch (Exception w)
            {
                // Only exceptions thrown outside the two per-row try blocks end up here, and they
                // end the loop for all remaining rows.
                plikLog.WriteLine(DoBledu(nazwa + " / FKGruntyRejestr FKGruntyOplaty"));
                plikLog.WriteLine(nazwa + " - linia " + doBledu2_1 + " " + doBledu2_2);
                plikLog.WriteLine(w.Message);
                czyjestok = false;
            }

            return czyjestok;
        }

        /// <summary>
        /// Calls GenDekretyRdekrety with false and returns its result unchanged.
        /// </summary>
        public Boolean GenDekrety()
        {
            return GenDekretyRdekrety(false);
        }

    }
}
