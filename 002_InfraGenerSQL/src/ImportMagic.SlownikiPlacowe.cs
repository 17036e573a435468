/*
 * Imports payroll dictionaries from tables loaded into ds_TabeleMagic into the KP and X*
 * dictionary objects, with one method per source table. Each Gen method binds its classes to baza
 * (and to upr where needed) and walks its DataTable row by row. For each row it reports a
 * percentage through backgroundWorkerZapiszKP, builds an object from numbered columns read via
 * WierszTabeli, and writes it with Dopisz. In most steps a record that already exists is written
 * again only when checkBoxDouble is checked. Per-row exceptions are logged to plikLog and the loop
 * continues; an exception outside a row shows a message box and returns false. GenSLSKPL calls
 * GenOPISKL for each component and reads back the 'A' type entries that GenSLTYABS writes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using OfficeOpenXml;

using Infra;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using Infra.GarmeTor;
using Infra.XInfra.XKPSlowniki;

using System.Data.SqlClient;
using System.Data.OleDb;

namespace Infra.GenerSQL
{
    public partial class ImportMagic : Form
    {
        /// <summary>
        /// Converts each SLSKPL row into an XSlSkPl pay component. Rounding settings come from
        /// SKPLZ and the limit table link from SLTYABS, and the component's key descriptions are
        /// then copied through GenOPISKL. ok carries the result of the most recent write, or false
        /// when GenOPISKL fails or an error escapes the row loop.
        /// </summary>
        public bool GenSLSKPL()
        {
            bool ok = true;
            string komunikatError = "";
            string nazwaSlowTab = "SLSKPL";
            string kodSkladnikaOld = "";
            progressBarValue = 0;
            // Binds the three classes used in the loop to the current baza before any lookup or
            // write on them.
            XSlSkPl.SetBaza(baza);
            KPOpisKlZal.SetBaza(baza);
            KPSlTypSkPl.SetBaza(baza);

            try
            {
                // Both source tables are looked up by name. A missing table yields null, and its
                // first use throws into the outer catch.
                System.Data.DataTable tabelaWypl = ds_TabeleMagic.Tables[nazwaSlowTab];
                System.Data.DataTable tabelaWyplZapis = ds_TabeleMagic.Tables["SKPLZ"];

                int maxRecords = tabelaWypl.Rows.Count;
                foreach (System.Data.DataRow dr in tabelaWypl.Rows)
                {
                    // reportProgress
                    progressBarValue++;
                    // Progress in percent: row 3 of 12 gives (3/12)*100 = 25. An empty table skips
                    // the loop, so the division by maxRecords never runs with zero.
                    backgroundWorkerZapiszKP.ReportProgress((int)(((double)progressBarValue / (double)maxRecords) * 100), null);

                    WierszTabeli dWypl = new WierszTabeli(dr);
                    // komunikatError keeps the source line number from column 0 so that every log
                    // entry for this row can point to it.
                    komunikatError = nazwaSlowTab + " -linia " + dWypl.ColS(0) + " ";
                    XSlSkPl o = new XSlSkPl();
                    kodSkladnikaOld = "";
                    // Daj_KodSkladnika maps the source code in column 1 to the stored code. Its
                    // first character becomes the dictionary symbol that selects the branches
                    // below. An empty code makes kodSkl[0] throw, which the outer catch turns into
                    // a stop of the whole import.
                    o.kodSkl = Daj_KodSkladnika(dWypl.ColS(1), out kodSkladnikaOld, dWypl);
                    o.sySlowSkPl = o.kodSkl[0];
                    o.nazwaSkr = dWypl.ColS(2);
                    o.nazwaDoPaska = dWypl.ColS(3);
                    o.rodzajMiaryEw = dWypl.ColC(4);
                    // 'A' components take their type from column 15; all others take it from
                    // column 5.
                    o.typSkPl = o.sySlowSkPl == 'A' ? dWypl.ColS(15) : dWypl.ColS(5);

                    if (o.sySlowSkPl == 'A')
                    {
                        // For 'A', types starting with C are kept. Other values are kept only if
                        // they occur as a substring of the pipe-separated list, so "W" stays and
                        // "X" becomes "U".
                        if (!(o.typSkPl.StartsWith("C")))
                        {
                            if (!"B|O|N|P|S|U|W|Y".Contains(o.typSkPl)) o.typSkPl = "U";
                        }
                    }

                    if (o.sySlowSkPl == 'P')
                    {
                        // Loan components need a type of at least two characters; "P" or ""
                        // becomes "P0".
                        if (o.typSkPl.Length < 2) o.typSkPl = "P0";
                    }

                    // sprawdzenie spóji slownikowej KPSlTypSkPl'
                    if (o.sySlowSkPl == 'P')
                    {
                        // Creates a missing P type on the fly with a generated name such as
                        // "Pożyczka P3", so the component written below has a matching type entry.
                        if(!KPSlTypSkPl.CzyIstnieje(o.sySlowSkPl,o.typSkPl))
                        {
                            KPSlTypSkPl slTypSkPl = new KPSlTypSkPl(o.sySlowSkPl, o.typSkPl, "Pożyczka " + o.typSkPl, false, 0, oper, DateTime.Now);
                            slTypSkPl.Dopisz();
                        }
                    }

                    // Because && binds tighter than ||, this reads as (S with a type outside O, S,
                    // U, Z) or (empty type). An S type "X" becomes "Z", and an empty type becomes
                    // "Z" for any symbol, before the Z and D overrides below.
                    if (o.sySlowSkPl == 'S' && !("O|S|U|Z|".Contains(o.typSkPl + "|")) || o.typSkPl == "")
                        {
                        o.typSkPl = "Z";
                    }
                    // Z and D replace whatever type was set above: Z always gets C1 and D always
                    // gets D.
                    if (o.sySlowSkPl == 'Z')
                    {
                        o.typSkPl = "C1";
                    }
                    if (o.sySlowSkPl == 'D')
                    {
                        o.typSkPl = "D";
                    }


                    o.kod1 = dWypl.ColC(14);
                    o.drukAngaz = dWypl.ColB(7);
                    o.wylacznoscKadr = dWypl.ColB(10);
                    o.pisacSlownie = dWypl.ColB(8);
                    o.syWaluty = dWypl.ColS(6);
                    o.kolejnoscOblicz = dWypl.ColI(11);
                    // Imported components always get a deduction order of 0.
                    o.kolejnoscPotrac = 0;
                    o.kolumnaPaska = dWypl.ColC(12);
                    o.sposKorektyTerU = dWypl.ColC(22);
                    // Cycle flag: column 24 takes priority as K, then column 25 as R, otherwise M.
                    o.cykl = dWypl.ColB(24) ? 'K' : dWypl.ColB(25) ? 'R' : 'M';
                    o.zaliczacSwieta = dWypl.ColB(18);
                    o.zawieszaUmowe = dWypl.ColB(19);
                    o.obnizaWymCzP = dWypl.ColB(20);
                    try
                    {
                        // Looks up the SKPLZ row whose second column matches the source code.
                        // Single quotes are doubled because the filter is a DataTable expression
                        // string.
                        System.Data.DataRow[] liniaZapis = tabelaWyplZapis.Select(tabelaWyplZapis.Columns[1].Caption + " = '" + dWypl.ColS(1).Replace("'", "''") + "'");
                        if (liniaZapis.Length != 0)
                        {
                            WierszTabeli dWyplZapis = new WierszTabeli(liniaZapis[0]);
                            // SKPLZ values 0, 1 and -1 map to rounding '0', '+', '-' and to
                            // precision 1, 0.1, 0.01. Any other value leaves the field as the new
                            // object set it.
                            switch (dWyplZapis.ColS(2))
                            {
                                case "0": o.metodaZaokr = '0'; break;
                                case "1": o.metodaZaokr = '+'; break;
                                case "-1": o.metodaZaokr = '-'; break;
                            }
                            switch (dWyplZapis.ColS(3))
                            {
                                case "0": o.dokladnosc = 1.0M; break;
                                case "1": o.dokladnosc = 0.1M; break;
                                case "-1": o.dokladnosc = 0.01M; break;
                            }
                        }
                        else
                        {
                            // With no SKPLZ row, the component gets no rounding direction and a
                            // precision of 0.01.
                            o.metodaZaokr = '0';
                            o.dokladnosc = 0.01M;
                        }
                    }
                    catch (Exception zap)
                    {
                        // A failed SKPLZ lookup is only logged; the component is still written
                        // without these settings.
                        plikLog.WriteLine(DoBledu(nazwaSlowTab + " / SKPLZ - " + komunikatError));
                        plikLog.WriteLine(zap.Message);
                    }
                    // For absence types (C...) with a positive value in column 16, the limit table
                    // number is copied only if two conditions hold. The SLTYABS row for the same
                    // type must hold that same value in column 3, and GenSLTYABS must already have
                    // created the 'A' type entry. Otherwise nrTablicyKP is left as constructed.
                    if (dWypl.ColS(15).StartsWith("C") && dWypl.ColI(16) > 0)
                    {
                        WierszTabeli[] wStop = ZwrocWierszeZTabeli("SLTYABS", 1, 0, dWypl.ColS(15), "", false);
                        if (wStop != null && wStop.Length > 0)
                        {
                            if (wStop[0].ColI(3) == dWypl.ColI(16))
                            {
                                KPSlTypSkPl slabs = KPSlTypSkPl.DajObiekt('A', dWypl.ColS(15));
                                if ((slabs) != null) o.nrTablicyKP = slabs.nrTablicyKP;
                            }
                        }

                    }
                    // ZUS codes are read with a length argument of 3. The income code is set only
                    // when column 13 is non-empty.
                    o.kodZusP = dWypl.ColS(21, 3);
                    o.kodZusPKorekta = dWypl.ColS(33, 3);
                    o.kodZusP3 = dWypl.ColS(34, 3);
                    if (dWypl.ColS(13).Length > 0) o.kodPrzych = dWypl.ColS(13);
                    o.oper = oper;
                    o.dataCzas = DateTime.Now;
                    string sRet = "";
                    try
                    {
                        // An existing component is written again only when checkBoxDouble is
                        // checked. ok is reset to true so that a skipped row does not carry an
                        // earlier failure forward.
                        if (XSlSkPl.CzyIstnieje(o.kodSkl))
                        {
                            ok = true;
                            if(checkBoxDouble.Checked ) ok = o.Dopisz();
                        }
                        else
                        {
                            // sRet records a missing type entry, but it reaches the log only if
                            // Dopisz then throws.
                            if(!KPSlTypSkPl.CzyIstnieje(o.sySlowSkPl,o.typSkPl)) sRet =  "BRAK w KPSlTypSkPl !!!!! - syslow: " + o.sySlowSkPl + " typSkpl: " + o.typSkPl; 
                            ok = o.Dopisz();
                        }
                        // Description links are copied for every row, including rows whose
                        // component already existed. A false from GenOPISKL ends the whole import
                        // at once.
                        if (!(GenOPISKL(dWypl.ColS(1), o.kodSkl))) return false;
                    }
                    catch (Exception zap)
                    {
                        plikLog.WriteLine(DoBledu(nazwaSlowTab + " / XSlSkPl - Dopisz"));
                        plikLog.WriteLine(nazwaSlowTab + " - " + komunikatError + " ");
                        // A duplicate-key SQL message is reworded to Polish before logging. The
                        // row is abandoned and the loop goes on.
                        string momento = zap.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(momento);
                        if (sRet != "") plikLog.WriteLine(sRet);
                    }
                }
            }
            catch (Exception blad)
            {
                plikLog.WriteLine(DoBledu(nazwaSlowTab + " / XSlSkPl - " + komunikatError));
                plikLog.WriteLine(blad.Message);
                // Any exception outside the per-row catches, such as a missing table or an empty
                // component code, stops the import with a message box.
                System.Windows.Forms.MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - " + nazwaSlowTab, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                return false;
            }
            return ok;
        }

        /// <summary>
        /// Copies SLKLZAL rows into KPSlKlZal keys. Column 1 is the key code and column 2 the short
        /// name, and every key is written as not private.
        /// </summary>
        public bool GenSLKLZAL()
        {
            bool ok = true;
            string komunikatError = "";
            string nazwaSlowTab = "SLKLZAL";
            progressBarValue = 0;
            KPSlKlZal.SetBaza(baza);
            try
            {
                System.Data.DataTable tabWyplKlZalezne = ds_TabeleMagic.Tables[nazwaSlowTab];
                int maxRecords = tabWyplKlZalezne.Rows.Count;
                foreach (System.Data.DataRow dr in tabWyplKlZalezne.Rows)
                {
                    // reportProgress
                    progressBarValue++;
                    backgroundWorkerZapiszKP.ReportProgress((int)(((double)progressBarValue / (double)maxRecords) * 100), null);

                    WierszTabeli dWyplKlZalezne = new WierszTabeli(dr);
                    komunikatError = nazwaSlowTab + " -linia " + dWyplKlZalezne.ColS(0) + " ";
                    KPSlKlZal klucz = new KPSlKlZal();
                    klucz.kodKlucza = dWyplKlZalezne.ColS(1);
                    klucz.nazwaSkr = dWyplKlZalezne.ColS(2);
                    klucz.prywatny = false;
                    klucz.oper = oper;
                    klucz.dataCzas = DateTime.Now;
                    try
                    {
                        // Follows the same rule as the other steps: an existing key is rewritten
                        // only with checkBoxDouble checked.
                        if (KPSlKlZal.CzyIstnieje(klucz.kodKlucza) )
                        {
                            ok = true;
                            if (checkBoxDouble.Checked) ok = klucz.Dopisz();
                        }
                        else ok = klucz.Dopisz();
                    }
                    catch (Exception zap)
                    {
                        plikLog.WriteLine(DoBledu(nazwaSlowTab + " / KPSlKlZal - Dopisz"));
                        plikLog.WriteLine(nazwaSlowTab + " - " + komunikatError + " ");
                        string momento = zap.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(momento);
                    }
                }
            }
            catch (Exception blad)
            {
                plikLog.WriteLine(DoBledu(nazwaSlowTab + " / KPSlKlZal - " + komunikatError));
                plikLog.WriteLine(blad.Message);
                System.Windows.Forms.MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - " + nazwaSlowTab, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                return false;
            }
            return ok;
        }

        /// <summary>
        /// Turns each absence type in SLTYABS (code in column 1 starting with C) into up to three
        /// records. These are a limit header in KPLimityNaglowki, an 'A' type in KPSlTypSkPl linked
        /// to it, and a yearly limit in KPLimityRok built from column 3. nazwaSlowTab names the
        /// current stage for the error log, while nazwaSlowTab1 stays the source table.
        /// </summary>
        public bool GenSLTYABS()
        {
            bool ok = true;
            string komunikatError = "";
            string nazwaSlowTab = "";
            string nazwaSlowTab1 = "SLTYABS";
            // liczyc decides whether the type and limit steps run for the current row; the header
            // step sets it.
            bool liczyc = true;

            progressBarValue = 0;
            KPSlTypSkPl.SetBaza(baza);
            KPLimityNaglowki.SetBaza(baza);
            KPLimityNaglowki.SetUprawnienia(upr);
            KPLimityRok.SetBaza(baza);
            try
            {
                System.Data.DataTable tabelaLimity = ds_TabeleMagic.Tables[nazwaSlowTab1];
                int maxRecords = tabelaLimity.Rows.Count;
                foreach (System.Data.DataRow dr in tabelaLimity.Rows)
                {
                    // reportProgress
                    progressBarValue++;
                    backgroundWorkerZapiszKP.ReportProgress((int)(((double)progressBarValue / (double)maxRecords) * 100), null);

                    WierszTabeli dLimity = new WierszTabeli(dr);
                    komunikatError = nazwaSlowTab1 + " -linia " + dLimity.ColS(0) + " ";
                    // Rows whose code does not start with C are skipped entirely.
                    if (!(dLimity.ColS(1).StartsWith("C")))
                    {
                        continue;
                    }
                    KPSlTypSkPl stop = new KPSlTypSkPl();
                    KPLimityNaglowki lnAbs = new KPLimityNaglowki();
                    KPLimityRok lrAbs = new KPLimityRok();
                    
                    // ABS
                    nazwaSlowTab = "KPLimityNaglowki";
                    // Header numbers start at 200: a next number of 57 is raised to 200, while 215
                    // is kept.
                    lnAbs.nrTablicyKP = KPLimityNaglowki.KolejnyNrTablicyKP();
                    if(lnAbs.nrTablicyKP < 200 ) lnAbs.nrTablicyKP = 200;
                    // The name is padded and cut to 35 characters, then trimmed, which also drops
                    // the leading space: type C1 named Urlop gives "Limit C1: Urlop". This name is
                    // also the key that CzyIstnieje checks.
                    lnAbs.nazwaSkr = (" Limit " + dLimity.ColS(1) + ": " + dLimity.ColS(2)).PadRight(35).Substring(0,35).Trim();
                    lnAbs.kalendarzowo = true;
                    lnAbs.razyEtat = false;
                    lnAbs.czyKategorie = false;
                    lnAbs.czyProgresja = false;
                    lnAbs.opis255 = lnAbs.nazwaSkr;
                    lnAbs.nazwaKryteriumProgresji = "";
                    lnAbs.typWielkościWyniku = 'P';
                    lnAbs.nazwaWielkościWyniku ="stopa?";
                    lnAbs.sposobObliczaniaStpyProgresji = '0';
                    lnAbs.oper = oper;
                    lnAbs.dataCzas = DateTime.Now;
                    try
                    {
                        // If a header with this name exists, nothing is written. The rest of the
                        // row then runs only when checkBoxDouble is checked.
                        if (KPLimityNaglowki.CzyIstnieje(lnAbs.nazwaSkr))
                        {
                            ok = true;
                            liczyc = checkBoxDouble.Checked;
                        }
                        else
                        {
                            // A zero limit writes no header and sets nrTablicyKP to 0. The type
                            // below then gets no table link and the yearly limit step is skipped.
                            if (dLimity.ColN(3) != 0) // jak nie to w datach limitu...
                            {
                                ok = lnAbs.Dopisz();
                            }
                            else lnAbs.nrTablicyKP = 0;
                            liczyc = true;
                        }
                    }
                    catch (Exception zap)
                    {
                        plikLog.WriteLine(DoBledu(nazwaSlowTab1 + " / " + nazwaSlowTab + " - Dopisz  )"));
                        plikLog.WriteLine(komunikatError + " ");
                        string momento = zap.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(momento);
                    }
                    if (!liczyc)
                    {
                        continue;
                    }
                    nazwaSlowTab = "KPSlTypSkPl";
                    stop.sySlowSkPl = 'A';
                    stop.typSkPl = dLimity.ColS(1);
                    stop.nazwaSkr = dLimity.ColS(2);
                    stop.zaliczacSwieta = true;
                    // Only a positive header number is copied to the type; GenSLSKPL later reads
                    // it back through DajObiekt('A', ...).
                    if (lnAbs.nrTablicyKP > 0) stop.nrTablicyKP = (int)lnAbs.nrTablicyKP;
                    stop.oper = oper;
                    stop.dataCzas = DateTime.Now;
                    try
                    {
                        if (KPSlTypSkPl.CzyIstnieje(stop.sySlowSkPl, stop.typSkPl) )
                        {
                            ok = true;
                            if(checkBoxDouble.Checked) ok = stop.Dopisz();
                        }
                        else ok = stop.Dopisz();
                    }
                    catch (Exception zap)
                    {
                        plikLog.WriteLine(DoBledu(nazwaSlowTab1 + " / " + nazwaSlowTab + " - Dopisz  )"));
                        plikLog.WriteLine(komunikatError + " ");
                        string momento = zap.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(momento);
                    }
                    // With a zero limit, the row ends here without a KPLimityRok record.
                    if (dLimity.ColN(3) == 0)
                    {
                        continue;
                    }
                    // Limity
                    nazwaSlowTab = "KPLimityRok";
                    lrAbs.nrTablicyKP = (int)lnAbs.nrTablicyKP;
                    // The limit takes effect on December 31 of the year before the current one,
                    // built as a year-12-31 string and then parsed.
                    lrAbs.dataZmiany = DateTime.Parse((DateTime.Today.Year - 1).ToString() + "-12-31");
                    lrAbs.lp = lrAbs.KolejnyLP();
                    lrAbs.czyPrzedzial = false;
                    lrAbs.kateg = "";
                    lrAbs.stopa = 0;
                    // The same value goes to minRok and maxRok, so the yearly limit is a single
                    // amount rather than a range.
                    lrAbs.minRok = dLimity.ColN(3);
                    lrAbs.maxRok = dLimity.ColN(3);
                    lrAbs.oper = oper;
                    lrAbs.dataCzas = DateTime.Now;
                    try
                    {
                        // Existence is checked on table number, change date and the lp just
                        // obtained from KolejnyLP.
                        if (KPLimityRok.CzyIstnieje(lrAbs.nrTablicyKP, lrAbs.dataZmiany, lrAbs.lp) )
                        {
                            ok = true;
                            if (checkBoxDouble.Checked) ok = lrAbs.DopiszLimit();
                        }
                        else ok = lrAbs.DopiszLimit();
                    }
                 catch (Exception zap)
                    {
                        plikLog.WriteLine(DoBledu(nazwaSlowTab1 + " / " + nazwaSlowTab + " - Dopisz  )"));
                        plikLog.WriteLine(komunikatError + " ");
                        string momento = zap.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(momento);
                    }
                }
            }
            catch (Exception blad)
            {
                plikLog.WriteLine(DoBledu(nazwaSlowTab1 + " / " + nazwaSlowTab + " - " + komunikatError));
                plikLog.WriteLine(blad.Message);
                System.Windows.Forms.MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - " + nazwaSlowTab1, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                return false;
            }
            return ok;
        }

        /// <summary>
        /// Copies the key descriptions attached to a source component code in OPISKL to KPOpisKlZal
        /// under the new component code. Column 1 of each matching row is the key code. ok holds
        /// the most recent write's result. False is also returned after an error outside the
        /// per-row catch, which shows a message box.
        /// </summary>
        public bool GenOPISKL(string kodSkladnikaOld, string kodSkladnikaNew)
        {
            bool ok = true;
            string komunikatError = "";
            string nazwaSlowTab = "OPISKL";

            try
            {
                // Rows are selected through ZwrocWierszeZTabeli by the old code. A null result
                // means there are no descriptions and leaves ok true.
                WierszTabeli[] wOPIS = ZwrocWierszeZTabeli(nazwaSlowTab, 2, 0, kodSkladnikaOld, "", false);
                if (wOPIS != null)
                {
                    foreach (WierszTabeli dOpis in wOPIS)
                    {
                        komunikatError = nazwaSlowTab + " -linia " + dOpis.ColS(0) + " ";
                        KPOpisKlZal opKlucza = new KPOpisKlZal();
                        opKlucza.kodKlucza = dOpis.ColS(1);
                        opKlucza.kodSkl = kodSkladnikaNew;
                        opKlucza.oper = oper;
                        opKlucza.dataCzas = DateTime.Now;

                        try
                        {
                            if (KPOpisKlZal.CzyIstnieje(opKlucza.kodKlucza, opKlucza.kodSkl))
                            {
                                ok = true;
                                // An existing link is written again only with checkBoxDouble
                                // checked.
                                if (checkBoxDouble.Checked) ok = opKlucza.Dopisz();
                            }
                            else ok = opKlucza.Dopisz();
                        }
                        catch (Exception zap)
                        {
                            plikLog.WriteLine(DoBledu(nazwaSlowTab + " / KPOpisKlZal - Dopisz - (Sterujący plik - SLSKPL )"));
                            // The log text marks a key missing from KPSlKlZal as ignorable; those
                            // keys come from GenSLKLZAL.
                            plikLog.WriteLine("Jeśli to brak w KPSLKLZAL -nie przejmować się - był błąd w Magic :)  " + komunikatError + " ");
                            string momento = zap.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                            plikLog.WriteLine(momento);
                        }
                    }
                }
            }
            catch (Exception blad)
            {
                plikLog.WriteLine(DoBledu(nazwaSlowTab + " / KPOpisKlZal - " + komunikatError));
                plikLog.WriteLine(blad.Message);
                System.Windows.Forms.MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - " + nazwaSlowTab, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                return false;
            }
            return ok;
        }

        /// <summary>
        /// Builds the organisational structure in three stages. First come fixed control records:
        /// list 1, operator NKP, and model segments XSZ, SPI, XSK, XSS. Then the SPI dictionary is
        /// built from SLPION, and then the structure tree from STRUKORG. Everything is written in
        /// period 0 and then copied to the current period xokresBiezacyKP.okresO.
        /// </summary>
        public bool GenXSO()
        {
            bool ok = true;
            string komunikatError = "";
            string nazwaSlowTab = "SLPION";

            XNagObEw.SetBaza(baza);
            XNagObEw.SetUprawnienia(upr);
            XSOModel.SetBaza(baza);
            XSODef.SetBaza(baza);
            XSOUser.SetBaza(baza);
            XSOWykaz.SetBaza(baza);
            XSlowSO.SetBaza(baza);
            XSOModel.SetUprawnienia(upr);
            XSODef.SetUprawnienia(upr);
            XSOUser.SetUprawnienia(upr);
            XSOWykaz.SetUprawnienia(upr);
            XSlowSO.SetUprawnienia(upr);

            // The XSZ header supplies the symbol type and length used to convert plant codes
            // below. It is read before the try block, so a failure here is not caught in this
            // method.
            XNagObEw xStrukOrg = XNagObEw.DajXNagObEw("XSZ");

            progressBarValue = 0;
            try
            {
                // *** sterujące
                // wykazy - oddziały
                XSOWykaz wartość = new XSOWykaz(1, 0, "NKP", "Struktura organizacyjna przejęta", "S", oper, DateTime.Now);
                // Control rows are added only when absent. Period 0 is copied to the current
                // period only when that period has no row yet.
                if (!XSOWykaz.CzyIstnieje(1, 0)) wartość.Dopisz();
                if (!XSOWykaz.CzyIstnieje(1, (int)xokresBiezacyKP.okresO)) XSOWykaz.KopiujTabeleDoNowegoOkresu(upr, xokresBiezacyKP.okresO, 0);

                // Operatorzy
                XSOUser nSOUser = new XSOUser(0, 1, '0', "NKP", oper, DateTime.Now);
                if (!XSOUser.CzyIstnieje(0, "NKP", '0')) nSOUser.Dopisz();

                if (!XSOUser.CzyIstnieje((int)xokresBiezacyKP.okresO, "NKP", '0')) XSOUser.KopiujTabeleDoNowegoOkresu(upr, xokresBiezacyKP.okresO, 0);

                XSOModel wys;
                // Model 1 in period 0 gets five segments: 0 is an empty root, 1 XSZ, 2 SPI (type
                // S), 3 XSK, 4 XSS. The STRUKORG loop nests elements in this order.
                wys = new XSOModel(1, 0, 0, 'X', "", 0, 0, 0, oper, DateTime.Now);
                if (!XSOModel.CzyIstnieje(1, 0, (int)wys.nrSegm)) wys.Dopisz();
                wys = new XSOModel(1, 0, 1, 'X', "XSZ", 0, 0, 0, oper, DateTime.Now);
                if (!XSOModel.CzyIstnieje(1, 0, (int)wys.nrSegm)) wys.Dopisz();
                wys = new XSOModel(1, 0, 2, 'S', "SPI", 0, 0, 0, oper, DateTime.Now);
                if (!XSOModel.CzyIstnieje(1, 0, (int)wys.nrSegm)) wys.Dopisz();
                wys = new XSOModel(1, 0, 3, 'X', "XSK", 0, 0, 0, oper, DateTime.Now);
                if (!XSOModel.CzyIstnieje(1, 0, (int)wys.nrSegm)) wys.Dopisz();
                wys = new XSOModel(1, 0, 4, 'X', "XSS", 0, 0, 0, oper, DateTime.Now);
                if (!XSOModel.CzyIstnieje(1, 0, (int)wys.nrSegm)) wys.Dopisz();
                // Any exception from copying the model to the current period is swallowed, and the
                // import continues.
                try { XSOModel.KopiujTabeleDoNowegoOkresu(upr, xokresBiezacyKP.okresO, 0, new short[0]); }
                catch { }
                // słownik Stanowiska jako kategorie SPI

                System.Data.DataTable tabelaSO = ds_TabeleMagic.Tables[nazwaSlowTab];
                int maxRecords = tabelaSO.Rows.Count;
                foreach (System.Data.DataRow dr in tabelaSO.Rows)
                {
                    // reportProgress
                    progressBarValue++;
                    backgroundWorkerZapiszKP.ReportProgress((int)(((double)progressBarValue / (double)maxRecords) * 100), null);

                    WierszTabeli ds = new WierszTabeli(dr);
                    komunikatError = nazwaSlowTab + " -linia" + ds.ColS(0) + " ";
                    // Each SLPION row becomes a virtual SPI entry in period 0. Column 1 is the
                    // code; column 2 gives both the description and the short name, the latter
                    // read with a length argument of 35.
                    XSlowSO slownik = new XSlowSO();
                    slownik.sySlow = "SPI";
                    slownik.okresO = 0;
                    slownik.kod = ds.ColS(1);
                    slownik.nazwaSkr = ds.ColS(2, 35);
                    slownik.opis = ds.ColS(2);
                    slownik.wirtualny = true;
                    slownik.oper = oper;
                    slownik.dataCzas = DateTime.Now;
                    try
                    {
                        if (XSlowSO.CzyIstnieje(slownik.sySlow, (int)slownik.okresO, slownik.kod))
                        {
                            ok = true;
                            if(checkBoxDouble.Checked) ok = slownik.Dopisz();
                        }
                        else ok = slownik.Dopisz();
                    }
                    catch (Exception zap)
                    {
                        plikLog.WriteLine(DoBledu(nazwaSlowTab + " / XSlowSO - Dopisz"));
                        plikLog.WriteLine(nazwaSlowTab + " - " + komunikatError + " ");
                        string momento = zap.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(momento);
                    }
                }
                // a teraz pakujemy strukturę organizacyjną
                nazwaSlowTab = "STRUKORG";
                // The second table restarts progress at zero and is counted on its own.
                tabelaSO = ds_TabeleMagic.Tables[nazwaSlowTab];
                progressBarValue = 0;
                maxRecords = tabelaSO.Rows.Count;
                foreach (System.Data.DataRow dr in tabelaSO.Rows)
                {
                    // reportProgress
                    progressBarValue++;
                    backgroundWorkerZapiszKP.ReportProgress((int)(((double)progressBarValue / (double)maxRecords) * 100), null);

                    WierszTabeli ds = new WierszTabeli(dr);
                    komunikatError = nazwaSlowTab + " -linia" + ds.ColS(0) + " ";
                    // Konwersja_Zaklad gets the used symbol length when the XSZ symbol type is N;
                    // otherwise it gets 0.
                    string kodz = Konwersja_Zaklad(ds.ColS(1), xStrukOrg.typSymb == 'N' ? xStrukOrg.dlSymbUzyt : 0);
                    string kom = ds.ColS(2);
                    string fil = ds.ColS(3);
                    string szkola = ds.ColS(4);

                    XSODef obiekt = new XSODef();
                    obiekt.nrDef = 1;
                    obiekt.okresO = 0;
                    obiekt.lpPoz = ds.ColI(16);
                    // Depth comes from the first empty field among kom, fil and szkola. kodz alone
                    // is a segment-1 XSZ element with no parent, and kodz with kom is an SPI
                    // element under XSZ kodz. Adding fil gives an XSK element under SPI kom, and
                    // adding szkola gives an XSS element under XSK fil.
                    obiekt.nrSegmPop = kom == "" ? 0 : fil == "" ? 1 : szkola == "" ? 2 : 3;
                    obiekt.sySlowPop = kom == "" ? "" : fil == "" ? "XSZ" : szkola == "" ? "SPI" : "XSK";
                    obiekt.sySlowSegm = kom == "" ? "XSZ" : fil == "" ? "SPI" : szkola == "" ? "XSK" : "XSS";
                    obiekt.kodElem = kom == "" ? kodz : fil == "" ? kom : szkola == "" ? fil : szkola;
                    obiekt.kodPop = kom == "" ? "" : fil == "" ? kodz : szkola == "" ? kom : fil;
                    // adresPop concatenates each ancestor's symbol and code, padded to fixed
                    // widths. kodz "01" with kom "A" gives "XSZ01 " followed by four spaces; a
                    // deeper level appends "SPI" and kom padded to 7.
                    obiekt.adresPop = obiekt.nrSegmPop == 0 ? "" : obiekt.nrSegmPop == 1 ? "XSZ" + kodz.PadRight(3) + "    " : obiekt.nrSegmPop == 2 ? "XSZ" + kodz.PadRight(3) + "    SPI" + kom.PadRight(7) : obiekt.nrSegmPop == 3 ? "XSZ" + kodz.PadRight(3) + "    SPI" + kom.PadRight(7) + "XSK" + fil.PadRight(7) : "";
                    obiekt.nrSegmPop = kom == "" ? 0 : fil == "" ? 1 : szkola == "" ? 2 : 3;
                    // lpPoz and lpPrez both come from column 16, which together with period and
                    // definition is the key CzyIstnieje checks.
                    obiekt.lpPrez = ds.ColI(16);
                    obiekt.iloscEtatow = ds.ColN(7);
                    obiekt.oper = oper;
                    obiekt.dataCzas = DateTime.Now;
                    try
                    {
                        if (XSODef.CzyIstnieje((int)obiekt.okresO, (int)obiekt.nrDef, (int)obiekt.lpPoz))
                        {
                            ok = true;
                            // An existing element is written again only with checkBoxDouble
                            // checked.
                            if(checkBoxDouble.Checked)ok = obiekt.Dopisz();
                        }
                        else ok = obiekt.Dopisz();
                    }
                    catch (Exception zap)
                    {
                        plikLog.WriteLine(DoBledu(nazwaSlowTab + " / XSODef - Dopisz"));
                        plikLog.WriteLine(nazwaSlowTab + " - " + komunikatError + " ");
                        string momento = zap.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(momento);
                    }


                }
                // After all elements are written, definition 1 is copied to the current period;
                // any exception from the copy is swallowed.
                try { XSODef.KopiujTabeleDoNowegoOkresu(upr, xokresBiezacyKP.okresO, 0, new short[0]); }
                catch { }

            }
            catch (Exception blad)
            {
                plikLog.WriteLine(DoBledu(nazwaSlowTab + " / XSO...... - " + komunikatError));
                plikLog.WriteLine(blad.Message);
                System.Windows.Forms.MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - " + nazwaSlowTab, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                return false;
            }
            return ok;
        }
    }
}
