/*
 * Imports tables held in ds_TabeleMagic into the target objects: contact media (XMedia),
 * dictionary entries (XSlAnal), personnel records (XKOP), contractor groups (XGrKthNag, XGrSyKth)
 * and the chart of accounts (XTPKOpis, FKTPKDefinicjaKonta). Most methods first make sure the
 * conversion table KONWRDANALSYSLOW is loaded, which maps a source code in column 1 to a target
 * symbol in column 6. They then point the target classes at baza and upr, wrap each source row in
 * WierszTabeli, check CzyIstnieje before calling Dopisz, log failures to plikLog through DoBledu,
 * and return false when anything failed. GenTPK writes through ZapisXTPKOpis and
 * ZapisFKTPKDefinicjaKonta. Those two helpers read the shared xokres, oper and operPobrania
 * fields, and GenTPK may replace xokres first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Security.Cryptography;
using Infra.Bazy;
using Infra.XInfra;

using Infra.GenerSQL;

namespace Infra.GenerSQL
{
    public partial class ImportMagic : Form
    {
        /// <summary>
        /// Reads each KONTAKT row and writes up to four XMedia records for it: column 5 under
        /// idMedia "10", column 6 under "11", column 9 under "12" and column 10 under "13". The
        /// result is false if any row had no conversion entry, any Dopisz threw, or the loop itself
        /// threw.
        /// </summary>
        public bool GenerXMedia_kontakt()
        {
            bool OK = true;
            string pom = "";
            string pom2 = "";
            string nazTab = "KONTAKT";


            // If the conversion table is neither present nor loadable, the method returns false
            // before anything is written.
            if (!CzyIstniejeTabKonwersjiRdAnal())
                if (!DajTabeleKonwersjiRdAnalSySlow())
                    return false;

            // The static database and permission settings must be in place before the CzyIstnieje
            // and Dopisz calls in the loop.
            Infra.XInfra.XMedia.SetBaza(baza);
            Infra.XInfra.XMedia.SetUprawnienia(upr);



            // Both tables are looked up by name. If one is missing, the first access inside the
            // try throws, and the outer catch logs it and returns false.
            System.Data.DataTable tabKonw = ds_TabeleMagic.Tables["KONWRDANALSYSLOW"];
            System.Data.DataTable tabZrodlo = ds_TabeleMagic.Tables[nazTab];

            try
            {
                foreach (System.Data.DataRow row in tabZrodlo.Rows)
                {
                    ImportMagic.WierszTabeli row1 = new ImportMagic.WierszTabeli(row);

                    // One object serves all media of a row. Only the fields set in each media
                    // block change, so the person fields set below are shared by all four records.
                    Infra.XInfra.XMedia ob = new Infra.XInfra.XMedia();

                    // A code in column 1 with no conversion entry is logged and that row is
                    // skipped. The remaining contacts are still imported.
                    string symbol = tabKonw.AsEnumerable()
                        .Where(w => w[1].ToString() == row1.ColS(1))
                        .Select(rw => rw[6].ToString()).FirstOrDefault();
                    // FirstOrDefault gives null only when no conversion row matches. A matching
                    // row whose column 6 is DBNull yields an empty string, not null, so that row
                    // is not skipped.
                    if (symbol == null)
                    {
                        plikLog.WriteLine(DoBledu(nazTab + " / xMedia - " + row1.ColS(1)));
                        OK = false;
                        continue;
                    }

                    ob.sySlow = symbol;
                    // syKlucz and syKth receive the same value. Only syKlucz takes part in the
                    // existence check.
                    ob.syKlucz = row1.ColSZ(2, 7);
                    ob.syKth = row1.ColSZ(2, 7);
                    ob.nazwisko = row1.ColS(3);
                    ob.imie = row1.ColS(4);
                    ob.kategoriaM = "Praca";
                    ob.stanowisko = "";
                    ob.poufny = false;
                    ob.opis = "";
                    ob.oper = operPobrania;
                    ob.operPoufny = "";
                    // The timestamp is taken once per row, so every media record of that row
                    // carries the same dataCzas.
                    ob.dataCzas = DateTime.Now;

                    // Trim makes a column holding only spaces count as empty, so no record is
                    // written for it.
                    if (!string.IsNullOrEmpty(row1.ColS(5).Trim()))
                    {
                        ob.grMedia = "10TelStacj";
                        ob.naMedia = "Telefon";
                        ob.syMedia = "SLUZBOWY";
                        ob.idMedia = "10";
                        ob.zawartosc = row1.ColS(5);
                        // The existence key is (sySlow, syKlucz, idMedia). An existing record is
                        // left unchanged, is not updated and does not clear OK.
                        if (!XMedia.CzyIstnieje(ob.sySlow, ob.syKlucz, ob.idMedia))
                        {
                            try
                            {
                                ob.Dopisz();
                            }
                            catch (Exception ex1)
                            {
                                // A failed insert is logged and clears OK, but the remaining media
                                // and rows are still processed.
                                plikLog.WriteLine(DoBledu("XMEDIA - Dopisz"));
                                plikLog.WriteLine(ex1.Message);
                                OK = false;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(row1.ColS(6).Trim()))
                    {
                        ob.grMedia = "10TelStacj";
                        ob.naMedia = "Telefon";
                        ob.syMedia = "SLUZBOWY";
                        ob.idMedia = "11";
                        ob.zawartosc = row1.ColS(6);
                        if (!XMedia.CzyIstnieje(ob.sySlow, ob.syKlucz, ob.idMedia))
                        {
                            try
                            {
                                ob.Dopisz();
                            }
                            catch (Exception ex1)
                            {
                                plikLog.WriteLine(DoBledu("XMEDIA - Dopisz"));
                                plikLog.WriteLine(ex1.Message);
                                OK = false;
                            }
                        }
                    }
                    // Columns 9 and 10 use a different group and naMedia from the phone columns
                    // above. They are otherwise handled the same way.
                    if (!string.IsNullOrEmpty(row1.ColS(9).Trim()))
                    {
                        ob.grMedia = "40EMAIL";
                        ob.naMedia = "Inny";
                        ob.syMedia = "SLUZBOWY";
                        ob.idMedia = "12";
                        ob.zawartosc = row1.ColS(9);
                        if (!XMedia.CzyIstnieje(ob.sySlow, ob.syKlucz, ob.idMedia))
                        {
                            try
                            {
                                ob.Dopisz();
                            }
                            catch (Exception ex1)
                            {
                                plikLog.WriteLine(DoBledu("XMEDIA - Dopisz"));
                                plikLog.WriteLine(ex1.Message);
                                OK = false;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(row1.ColS(10).Trim()))
                    {
                        ob.grMedia = "40EMAIL";
                        ob.naMedia = "Inny";
                        ob.syMedia = "SLUZBOWY";
                        ob.idMedia = "13";
                        ob.zawartosc = row1.ColS(10);
                        if (!XMedia.CzyIstnieje(ob.sySlow, ob.syKlucz, ob.idMedia))
                        {
                            try
                            {
                                ob.Dopisz();
                            }
                            catch (Exception ex1)
                            {
                                plikLog.WriteLine(DoBledu("XMEDIA - Dopisz"));
                                plikLog.WriteLine(ex1.Message);
                                OK = false;
                            }
                        }
                    }


                }
            }
            catch (System.Exception ex)
            {
                // Reached only for exceptions outside the inner try blocks. Processing stops for
                // the remaining rows, and records already written stay in place.
                OK = false;
                plikLog.WriteLine(DoBledu("Kontakt / xMedia"));
                plikLog.WriteLine(ex.Message);
            }
            return OK;
        }

        /// <summary>
        /// For each GRZDARZ group row, finds the target dictionary symbol from the conversion row
        /// whose column 1 equals the group code and whose column 3 is "Zdarzenia". It then requires
        /// a XNagObEw definition for that symbol and imports the group's SLZDARZ rows as XSlAnal
        /// entries in the current period xokres.okresO.
        /// </summary>
        public bool GenSLZDARZEN()
        {
            string NazwaTabeli = "SLZDARZ";

            if (!CzyIstniejeTabKonwersjiRdAnal())
                if (!DajTabeleKonwersjiRdAnalSySlow())
                    return false;

            Infra.XInfra.XNagObEw.SetBaza(baza);
            Infra.XInfra.XNagObEw.SetUprawnienia(upr);

            Infra.XInfra.XSlAnal.SetBaza(baza);
            Infra.XInfra.XSlAnal.SetUprawnienia(upr);

            Infra.XInfra.CntrlXNagObEw cntrlSlownikiDef = new Infra.XInfra.CntrlXNagObEw(upr);
            Infra.XInfra.XNagObEw rowDef = null;
            bool OK = true;
            // progressBarValue is a shared field reported through backgroundWorkerZapiszFK as
            // progressBarValue / licz1 * 100, where licz1 counts all SLZDARZ rows. Example: 50
            // rows done out of 200 gives 25. Rows that belong to no group are never counted, so
            // the last report can stay below 100.
            progressBarValue = 0;
            string pom0 = "";
            string pomS = "";

            System.Data.DataTable tabZdarz = ds_TabeleMagic.Tables[NazwaTabeli];
            System.Data.DataTable tabGrZdarz = ds_TabeleMagic.Tables["GRZDARZ"];
            System.Data.DataTable tabKonw = ds_TabeleMagic.Tables["KONWRDANALSYSLOW"];

            int licz1 = tabZdarz.Rows.Count;

            try
            {
                bool pokJednoz = true;
                foreach (System.Data.DataRow row in tabGrZdarz.Rows)
                {
                    ImportMagic.WierszTabeli row1 = new ImportMagic.WierszTabeli(row);

                    string dl = row[1].ToString();
                    // The single & evaluates both conditions. ToArray()[0] throws
                    // IndexOutOfRangeException when nothing matches, and the outer catch then ends
                    // the import for all remaining groups.
                    string sySl = tabKonw.AsEnumerable()
                            .Where(rw => rw[1].ToString() == dl & rw[3].ToString() == "Zdarzenia")
                            .Select(rw => rw[6].ToString()).ToArray()[0];

                    // A missing definition shows a message box, logs the problem and clears
                    // pokJednoz. Only this group's entries are skipped, and the loop moves on to
                    // the next group.
                    rowDef = cntrlSlownikiDef.DajXNagObEw(sySl);

                    if (rowDef == null)
                    {
                        MessageBox.Show("Brak definicji słownika - " + sySl + " w tabeli XNAGOBEW -nie można kontynuować", "Błąd - brak definicji - GRZDARZ -" + row1.ColS(1), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        plikLog.WriteLine(DoBledu(NazwaTabeli + " - Dopisz"));
                        plikLog.WriteLine("Brak definicji słownika - " + sySl + " w tabeli XNAGOBEW -nie można kontynuować");
                        pokJednoz = false;
                    }
                    else
                    {

                        ImportMagic.WierszTabeli[] tabZdarzDoImport1 = ZwrocWierszeZTabeli(NazwaTabeli, 1, 0, row1.ColS(1), "", false);

                        foreach (ImportMagic.WierszTabeli rw in tabZdarzDoImport1)
                        {
                            progressBarValue++;
                            backgroundWorkerZapiszFK.ReportProgress((int)(progressBarValue / (double)licz1 * 100), null);
                            pom0 = rw.ColS(1) + " " + rw.ColS(2);
                            pomS = rw.ColS(3);

                            // The definition is read again for each entry. Its dlSymbUzyt sets the
                            // width passed to ColSZ for the entry symbol, and a null result here
                            // throws into the outer catch.
                            rowDef = Infra.XInfra.XNagObEw.DajXNagObEw(sySl);
                            // The short name is the text cut to at most 35 characters. "ABC" is
                            // padded to 35 and trimmed back to "ABC", while a 50-character text
                            // keeps its first 35. The full text is passed as the next argument.
                            // The note appends ToShortDateString, whose format follows the current
                            // culture.
                            Infra.XInfra.XSlAnal ob = new Infra.XInfra.XSlAnal(xokres.okresO, sySl, rw.ColSZ(2, rowDef.dlSymbUzyt), rw.ColS(3).PadRight(35).Substring(0, 35).Trim(), rw.ColS(3), 0, "",'R',
                                "Dane zaimportowane z FK MAGIC słownik dodatkowych urządzeń Sl Zdarzeń->Symb.GRZ. Data importu" + DateTime.Now.ToShortDateString(), false, operPobrania, DateTime.Now, operPobrania, DateTime.Now);

                            try
                            {

                                // An existing entry is written again only when checkBoxDouble is
                                // checked, and the result of that Dopisz is ignored. For a new
                                // entry, Dopisz comes first in "ob.Dopisz() && OK", so it still
                                // runs after OK has become false.
                                if (XSlAnal.CzyIstnieje(ob.okresO, ob.sySlow, ob.syAnal))
                                {
                                    if (checkBoxDouble.Checked) ob.Dopisz();
                                }
                                else OK = ob.Dopisz() && OK;
                            }
                            catch (Exception ex1)
                            {
                                // A failing entry is logged with its code and text, and the loop
                                // continues with the next entry.
                                plikLog.WriteLine(DoBledu(NazwaTabeli + " - Dopisz"));
                                plikLog.WriteLine("XSLANAL - " + pom0 + " " + pomS);
                                plikLog.WriteLine(ex1.Message);
                                OK = false;
                            }
                        }

                    }
                }
                // Missing dictionary definitions make the result false even when every insert
                // succeeded.
                OK = OK & pokJednoz;
            }
            catch (System.Exception ex)
            {
                plikLog.WriteLine(DoBledu("SlZDARZ / XSlanal"));
                plikLog.WriteLine(ex.Message);
                OK = false;
            }
            return OK;
        }

        /// <summary>
        /// Builds an XKOP person record from a source row under the given symbol. If (sySlow,
        /// nrEwid) already exists, it returns true at once and neither updates the record nor
        /// touches the bank account. Otherwise it inserts the record and then passes the normalized
        /// account number from column 13 to GenerXKopBank.
        /// </summary>
        public bool GenerXKopFK(Infra.GenerSQL.ImportMagic.WierszTabeli rowSlanal, string symbol)
        {
            Infra.XInfra.XKP.XKOP ob = new Infra.XInfra.XKP.XKOP();
            bool OK = true;
            string komunikat, komunikat1;
            try
            {
                ob.sySlow = symbol;
                // nrEwid is ColI(2) and nrAkt (set further down) is ColS(2), so both come from the
                // same source column.
                ob.nrEwid = rowSlanal.ColI(2);
                ob.status = "P";
                ob.nazwisko = rowSlanal.ColS(26);
                ob.imie1 = rowSlanal.ColS(27);
                ob.imie2 = "";
                ob.nazwaSkr = rowSlanal.ColS(3);
                // The existence check runs after the name fields are filled but before the address
                // and consent fields, which are only set for a new record.
                if (Infra.XInfra.XKP.XKOP.CzyIstnieje(ob.sySlow, ob.nrEwid))
                    return OK;

                // The value is "K" when the upper-cased, trimmed first name ends with "A",
                // otherwise "M". "anna " gives "ANNA" and so "K"; "Jan" and an empty name give
                // "M".
                ob.plec = (ob.imie1.ToUpper().Trim().EndsWith("A")) ? "K" : "M";
                ob.adStKraj = "PL";
                // Both address fields go through DajMiasto with postcode column 8 and
                // dsKonwersjaMiast. The first passes column 7 and the second column 9.
                ob.adStNrMiasta = DajMiasto(rowSlanal.ColS(7), rowSlanal.ColS(8), "PL", 0, dsKonwersjaMiast);
                ob.adStNrPoczta = DajMiasto(rowSlanal.ColS(9), rowSlanal.ColS(8), "PL", 0, dsKonwersjaMiast);
                ob.adStKod = rowSlanal.ColS(8);
                ob.adStUlica = rowSlanal.ColS(10);

                ob.nrAkt = rowSlanal.ColS(2);
                DateTime pom = new DateTime();
                pom = DateTime.Now;
                ob.dataZaloz = pom;
                ob.operZaloz = operPobrania;
                ob.zgodaNaPrzetw = '1';
                ob.zrodloInfor = "Od osoby, której dotyczą";
                ob.oper = operPobrania;
                ob.dataCzas = DateTime.Now;


                komunikat = ob.nazwisko + " " + ob.imie1 + " " + rowSlanal.ColS(1) + " / ";

                try
                {
                    // OK is still true here, so Dopisz always runs and its result becomes the
                    // return value unless something fails later.
                    OK = OK && ob.Dopisz();
                }
                catch (Exception ex1)
                {
                    plikLog.WriteLine(DoBledu("KOP - Dopisz"));
                    plikLog.WriteLine("XKOP -  " + komunikat);
                    // The duplicate-key text is replaced in the logged message. Other messages are
                    // logged as they are.
                    komunikat1 = ex1.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                    plikLog.WriteLine("UWAGA - ponieważ nie dopisano do XKOP, żadne dane tej osoby nie będą zapisane poprawnie!!!! ");
                    plikLog.WriteLine(komunikat1);
                    OK = false;
                }

                // Spaces, hyphens, slashes and every "PL" are removed in that order. "PL
                // 12-3456/78" becomes "PL12-3456/78", then "PL123456/78", then "PL12345678", and
                // finally "12345678".
                string pomKonto = rowSlanal.ColS(13).Replace(" ", "").Replace("-", "").Replace("/", "").Replace("PL", "");
                try
                {
                    // The bank account is attempted even when the XKOP insert failed. Any
                    // exception from GenerXKopBank is discarded and does not change OK.
                    GenerXKopBank(rowSlanal, ob, true, pomKonto);
                }
                catch (Exception)
                {
                }

            }
            catch (System.Exception ex)
            {
                // An exception while filling or checking the record lands here and makes the
                // result false.
                plikLog.WriteLine(DoBledu("KOP / XKOP"));
                plikLog.WriteLine(ex.Message);
                OK = false;
            }
            return OK;
        }

        /// <summary>
        /// Ensures a header group with key ("GRUPA", "GRUPA") exists and adds one XGrKthNag per
        /// SLGRPOKO row, with column 1 as code and column 2 as name. It then adds one XGrSyKth per
        /// SLPODZKO row, linking group column 1 to the converted symbol and ColSZ(3,7). Objects
        /// already returned by DajObiekt are kept unchanged.
        /// </summary>
        public bool GenGRKth()
        {
            bool OK = true;
            string pom0 = "";
            string nazTab = "SLGRPOKO";
            Infra.XInfra.XGrKthNag tabGr;

            if (!CzyIstniejeTabKonwersjiRdAnal())
                if (!DajTabeleKonwersjiRdAnalSySlow())
                    return false;

            PrzypiszBazeiUprawnienia();

            System.Data.DataTable tabKonw = ds_TabeleMagic.Tables["KONWRDANALSYSLOW"];

            tabGr = XGrKthNag.DajObiekt("GRUPA", "GRUPA");
            // If the header cannot be written, the failure is logged and OK is cleared, but the
            // group rows are still processed.
            if (tabGr == null)
            {
                tabGr = new XGrKthNag("GRUPA", "GRUPA", "GRUPA KONTRAHENTÓW", "", false, "0",
                    true, DateTime.Now, oper, oper, DateTime.Now);
                try
                {
                    tabGr.Dopisz();
                }
                catch (System.Exception ex)
                {
                    plikLog.WriteLine(DoBledu(nazTab + " - Dopisz"));
                    plikLog.WriteLine("XGRKTHNAG - " + pom0);
                    plikLog.WriteLine(ex.Message);
                    OK = false;
                }
            }

            try
            {
                System.Data.DataTable tabZrodlo = ds_TabeleMagic.Tables[nazTab];
                foreach (System.Data.DataRow row in tabZrodlo.Rows)
                {
                    ImportMagic.WierszTabeli row1 = new ImportMagic.WierszTabeli(row);

                    Infra.XInfra.XGrKthNag xgrkth = Infra.XInfra.XGrKthNag.DajObiekt("GRUPA", row1.ColS(1));
                    if (xgrkth == null)
                    {
                        xgrkth = new XGrKthNag("GRUPA", row1.ColS(1), row1.ColS(2), "", false, "0", false, DateTime.Now, oper, oper, DateTime.Now);
                        // This Dopisz is not wrapped in its own try. An exception skips the
                        // remaining groups and the whole SLPODZKO pass through the outer catch.
                        xgrkth.Dopisz();
                    }
                }


                // nazTab is reassigned so that the catch below logs the table that was being
                // processed when the failure happened.
                nazTab = "SLPODZKO";
                tabZrodlo = ds_TabeleMagic.Tables[nazTab];
                foreach (System.Data.DataRow row in tabZrodlo.Rows)
                {
                    ImportMagic.WierszTabeli row1 = new ImportMagic.WierszTabeli(row);

                    // Unlike GenSLZDARZEN, the match uses column 1 only and takes the first hit.
                    // No match makes [0] throw, which ends the loop.
                    string symbol = tabKonw.AsEnumerable()
                        .Where(rw => rw[1].ToString() == row1.ColS(2))
                        .Select(rw => rw[6].ToString()).ToArray()[0];

                    Infra.XInfra.XGrSyKth xgrSyKth = Infra.XInfra.XGrSyKth.DajObiekt("GRUPA", row1.ColS(1), symbol, row1.ColSZ(3, 7));
                    if (xgrSyKth == null)
                    {
                        xgrSyKth = new XGrSyKth("GRUPA", row1.ColS(1), symbol, row1.ColSZ(3, 7), oper, DateTime.Now);
                        xgrSyKth.Dopisz();
                    }
                }
            }
            catch (System.Exception ex)
            {
                plikLog.WriteLine(DoBledu(nazTab + " - Dopisz"));
                plikLog.WriteLine("XGRKTHNAG - " + pom0);
                plikLog.WriteLine(ex.Message);
                OK = false;
            }


            return OK;
        }

        /// <summary>
        /// Asks the user for the period, an account range and a maximum level. It builds the two
        /// pattern maps, takes the TPK rows selected by ZwrocWierszeZTabeli, keeps those whose
        /// column 1 lies in the range, and writes XTPKOpis and FKTPKDefinicjaKonta records for each
        /// of the account's rows down to the chosen level.
        /// </summary>
        public bool GenTPK()
        {
            bool OK = true;
            string pom = "";
            string nazTabKonw = "TPK";
            // These defaults never reach the loop: OK in the dialog overwrites them and cancel
            // returns false.
            int pozM = 1;
            string z = "000";
            string d = "999";

            if (!CzyIstniejeTabKonwersjiRdAnal())
                if (!DajTabeleKonwersjiRdAnalSySlow())
                    return false;

            WyborDlaTPK win = new WyborDlaTPK();
            if (win.Pokaz(xokres, cntrlXOKRES) == DialogResult.OK)
            {
                // xokres is a shared field. Replacing it changes the period used by ZapisXTPKOpis
                // and ZapisFKTPKDefinicjaKonta, and by any later call of GenSLZDARZEN.
                xokres = win.Okres;
                z = win.KontoOd;
                d = win.KontoDo;
                pozM = win.Poziom;
            }
            else
                return false;

            System.Data.DataTable tabZrodlo = ds_TabeleMagic.Tables[nazTabKonw];

            //Inicjalizacja tabel.
            Infra.XInfra.XTPKOpis.SetBaza(baza);
            Infra.XInfra.XTPKOpis.SetUprawnienia(upr);
            Infra.NFK.FKTPKDefinicjaKonta.SetBaza(baza);
            Infra.NFK.FKTPKDefinicjaKonta.SetUprawnienia(upr);


            // Conversion entries whose column 3 starts with "A" are analytic patterns, keyed by
            // source code. All others are settlement patterns. A repeated code keeps its first
            // entry.
            Dictionary<string, Infra.XInfra.XNagObEw> SyRozrachL = new Dictionary<string, Infra.XInfra.XNagObEw>();
            Dictionary<string, Infra.XInfra.XNagObEw> SyRozrachP = new Dictionary<string, Infra.XInfra.XNagObEw>();


            //Zwiazek kategorii z analitykami w FK//WSTĘPNE ZAŁADOWNAIE DO SŁOWNIKÓW POMOCNICZYCH
            foreach (System.Data.DataRow row in ds_TabeleMagic.Tables["KONWRDANALSYSLOW"].Rows)
            {
                ImportMagic.WierszTabeli row1 = new ImportMagic.WierszTabeli(row);
                // The column is read by name. A null header is stored in the map as it is, and
                // TryGetValue later returns it as null, which the callers treat as a missing
                // pattern.
                Infra.XInfra.XNagObEw xNag = Infra.XInfra.XNagObEw.DajXNagObEw(row1.ColS("SySlowObNag"));
                if (row1.ColS(3).StartsWith("A"))
                {
                    if (!SyRozrachL.ContainsKey(row1.ColS(1)))
                        SyRozrachL.Add(row1.ColS(1), xNag);
                }
                else  //"R"
                {
                    if (!SyRozrachP.ContainsKey(row1.ColS(1)))
                        SyRozrachP.Add(row1.ColS(1), xNag);
                }
            }

            // Replaced below by the number of selected rows once the selection is known.
            int licz1 = tabZrodlo.Rows.Count;
            progressBarValue = 0;

            try
            {
                ImportMagic.WierszTabeli[] tabZrodloDoImport4 = ZwrocWierszeZTabeli(nazTabKonw, 4, 14, "1", "FALSE", false);

                // A null selection writes nothing, and the method returns true.
                if (tabZrodloDoImport4 != null)
                {
                    licz1 = tabZrodloDoImport4.Count();

                    foreach (ImportMagic.WierszTabeli rw in tabZrodloDoImport4)
                    {
                        progressBarValue++;
                        // Progress is reported before the range filter, so skipped accounts also
                        // advance the bar.
                        backgroundWorkerZapiszFK.ReportProgress((int)(progressBarValue / (double)licz1 * 100), null);

                        // With z = "100" and d = "199", account 150 is processed and 200 is
                        // skipped. Non-numeric dialog input makes int.Parse throw, and the catch
                        // at the end then returns false.
                        if ((rw.ColN(1) < int.Parse(z)) || (rw.ColN(1) > int.Parse(d)))
                        {
                            continue;
                        }
                        ImportMagic.WierszTabeli[] tabZdarzDoImport3 = ZwrocWierszeZTabeliSort(nazTabKonw, 1, 0, rw.ColS(1), "", 4, 2, 3);

                        foreach (ImportMagic.WierszTabeli row in tabZdarzDoImport3)
                        {
                            pom = nazTabKonw + " -linia w TPK.TXT" + row.ColS(0) + " ";

                            // ColI(4) is compared with the chosen level. With pozM = 2, only level
                            // 1 and level 2 rows are written.
                            if (row.ColI(4) <= pozM)
                            {
                                Infra.XInfra.XTPKOpis xTPKOpis = new Infra.XInfra.XTPKOpis();
                                Infra.NFK.FKTPKDefinicjaKonta fKTPKDefinicjaKonta = new Infra.NFK.FKTPKDefinicjaKonta();
                                // A level 1 row becomes a poziom 0 account whose kontoParent
                                // equals its own konto.
                                if (row.ColI(4) == 1)
                                {
                                    xTPKOpis.poziom = 0;
                                    xTPKOpis.konto = row.ColSZ(1, 3);
                                    xTPKOpis.kontoParent = row.ColSZ(1, 3);
                                    xTPKOpis.statusDopisaniaInt = 0;
                                    xTPKOpis.ksiegowalny = false;
                                    OK &= ZapisXTPKOpis(xTPKOpis, row, pom);
                                }
                                else if (row.ColI(4) == 2 && row.ColI(2) == 0)
                                {
                                    xTPKOpis.poziom = 1;
                                    // If ColSZ(1,3) gives "201" and ColSZ(2,4) gives "0001", konto
                                    // is "201-0001" with parent "201".
                                    xTPKOpis.konto = row.ColSZ(1, 3) + "-" + row.ColSZ(2, 4);
                                    xTPKOpis.kontoParent = row.ColSZ(1, 3);
                                    xTPKOpis.statusDopisaniaInt = 0;
                                    xTPKOpis.ksiegowalny = false;
                                    OK &= ZapisXTPKOpis(xTPKOpis, row, pom);

                                    // The parent gets a poziom 0 definition.
                                    // ZapisFKTPKDefinicjaKonta skips a konto already defined in
                                    // the period, so only the first level 2 row under a parent
                                    // stores it.
                                    fKTPKDefinicjaKonta.konto = xTPKOpis.kontoParent;
                                    fKTPKDefinicjaKonta.poziom = 0;
                                    fKTPKDefinicjaKonta.rodzDefAnal = 'W';
                                    fKTPKDefinicjaKonta.typSymb = 'N';
                                    fKTPKDefinicjaKonta.dlSymb = 4;
                                    fKTPKDefinicjaKonta.obraz = "9999";
                                    OK &= ZapisFKTPKDefinicjaKonta(fKTPKDefinicjaKonta, row, pom);
                                }
                                else if (row.ColI(4) == 2 && row.ColI(2) != 0)//WN MA
                                {
                                    // This branch writes the same records as the branch for a zero
                                    // column 2.
                                    xTPKOpis.poziom = 1;
                                    xTPKOpis.konto = row.ColSZ(1, 3) + "-" + row.ColSZ(2, 4);
                                    xTPKOpis.kontoParent = row.ColSZ(1, 3);
                                    xTPKOpis.statusDopisaniaInt = 0;
                                    xTPKOpis.ksiegowalny = false;
                                    OK &= ZapisXTPKOpis(xTPKOpis, row, pom);

                                    fKTPKDefinicjaKonta.konto = xTPKOpis.kontoParent;
                                    fKTPKDefinicjaKonta.poziom = 0;
                                    fKTPKDefinicjaKonta.rodzDefAnal = 'W';
                                    fKTPKDefinicjaKonta.typSymb = 'N';
                                    fKTPKDefinicjaKonta.dlSymb = 4;
                                    fKTPKDefinicjaKonta.obraz = "9999";
                                    OK &= ZapisFKTPKDefinicjaKonta(fKTPKDefinicjaKonta, row, pom);
                                }
                                else if (row.ColI(4) == 3)
                                {
                                    ImportMagic.WierszTabeli[] rowsKTZDARZ;
                                    bool pokazRozrach = false;
                                    string sympoziom3 = "";

                                    // Up to three KTZDARZ lookups run, and the first non-null
                                    // result wins. The first passes account, sub-account,
                                    // "0000000" and "3"; the second passes account, sub-account
                                    // and "2"; the third passes account and "1". Column 5 of the
                                    // first returned row gives the settlement code for level 3.
                                    rowsKTZDARZ = ZwrocWierszeZTabeli5("KTZDARZ", 1, 2, 3, 4, 0, row.ColS(1), row.ColS(2), "0000000", "3", "", false);
                                    // When a settlement code is found, the level 2 account is
                                    // written as not postable and a postable level 3 account is
                                    // added beneath it.
                                    pokazRozrach = rowsKTZDARZ != null;
                                    if (pokazRozrach)
                                    {
                                        sympoziom3 = rowsKTZDARZ[0].ColS(5);
                                    }
                                    else
                                    {
                                        rowsKTZDARZ = ZwrocWierszeZTabeli("KTZDARZ", 1, 2, 4, row.ColS(1), row.ColS(2), "2", false);
                                        pokazRozrach = rowsKTZDARZ != null;

                                        if (pokazRozrach)
                                        {
                                            sympoziom3 = rowsKTZDARZ[0].ColS(5);
                                        }
                                        else
                                        {
                                            rowsKTZDARZ = ZwrocWierszeZTabeli("KTZDARZ", 1, 4, row.ColS(1), "1", false);
                                            pokazRozrach = rowsKTZDARZ != null;
                                            if (pokazRozrach)
                                            {
                                                sympoziom3 = rowsKTZDARZ[0].ColS(5);
                                            }
                                        }
                                    }

                                    // Analytic accounts take their third segment from the pattern
                                    // in SyRozrachL keyed by column 10. Without a pattern, only a
                                    // log line is written, and this row gets no level 2 or level 3
                                    // account.
                                    if (row.ColB(9))//jest analityka
                                    {
                                        Infra.XInfra.XNagObEw tabdef = null;

                                        xTPKOpis.poziom = 2;
                                        string sysymbol = "";
                                        {
                                            //Pobranie wzorca analityki z rozrachunków
                                            SyRozrachL.TryGetValue(row.ColS(10), out tabdef);
                                            if (tabdef == null)
                                            {
                                                plikLog.WriteLine(row.ColS(10) + " Brak w slowniku XNagObEw " + pom);
                                            }
                                            else
                                            {
                                                sysymbol = tabdef.sySlow;

                                                xTPKOpis.sySlow = sysymbol;
                                                // With a pattern symbol "S1", konto becomes
                                                // "201-0001-S1" under parent "201-0001".
                                                xTPKOpis.konto = row.ColSZ(1, 3) + "-" + row.ColSZ(2, 4) + "-" + sysymbol;
                                                xTPKOpis.kontoParent = row.ColSZ(1, 3) + "-" + row.ColSZ(2, 4);
                                                xTPKOpis.statusDopisaniaInt = -1;
                                                // ksiegowalny must be set before ZapisXTPKOpis,
                                                // because that helper sets kartotekaRozr to 'G' only
                                                // for an account that is both settlement-type and
                                                // postable.
                                                xTPKOpis.ksiegowalny = !pokazRozrach;
                                                OK &= ZapisXTPKOpis(xTPKOpis, row, pom);

                                                fKTPKDefinicjaKonta.konto = xTPKOpis.kontoParent;
                                                fKTPKDefinicjaKonta.poziom = 1;
                                                fKTPKDefinicjaKonta.rodzDefAnal = 'L';
                                                fKTPKDefinicjaKonta.sySlow = sysymbol;
                                                // The symbol type, length and picture of the
                                                // definition are copied from the dictionary header.
                                                fKTPKDefinicjaKonta.typSymb = tabdef.typSymb;
                                                fKTPKDefinicjaKonta.dlSymb = tabdef.dlSymbUzyt;
                                                fKTPKDefinicjaKonta.obraz = tabdef.obraz;
                                                OK &= ZapisFKTPKDefinicjaKonta(fKTPKDefinicjaKonta, row, pom);
                                               
                                                if (pokazRozrach)
                                                {
                                                    // A fresh object ensures no level 2 values carry
                                                    // over into the level 3 record.
                                                    xTPKOpis = new Infra.XInfra.XTPKOpis();
                                                    xTPKOpis.poziom = 3;
                                                    string symbol3 = "";                                                   
                                                    // With no settlement pattern, continue moves to the
                                                    // next row of the account. The level 2 records
                                                    // already written stay in place.
                                                    SyRozrachP.TryGetValue(sympoziom3, out tabdef);
                                                    if (tabdef == null)
                                                        continue;
                                                    symbol3 = tabdef.sySlow;
                                                    xTPKOpis.sySlow = symbol3;
                                                    xTPKOpis.konto = row.ColSZ(1, 3) + "-" + row.ColSZ(2, 4) + "-" + sysymbol + "-" + symbol3;
                                                    xTPKOpis.kontoParent = row.ColSZ(1, 3) + "-" + row.ColSZ(2, 4) + "-" + sysymbol;
                                                    xTPKOpis.statusDopisaniaInt = -1;
                                                    xTPKOpis.ksiegowalny = true;
                                                    OK &= ZapisXTPKOpis(xTPKOpis, row, pom + " poziom3");


                                                    // A new definition object so the level 2 definition
                                                    // written just above is not reused.
                                                    fKTPKDefinicjaKonta = new Infra.NFK.FKTPKDefinicjaKonta();
                                                    fKTPKDefinicjaKonta.konto = xTPKOpis.kontoParent;
                                                    fKTPKDefinicjaKonta.poziom = 2;
                                                    fKTPKDefinicjaKonta.rodzDefAnal = 'L';
                                                    fKTPKDefinicjaKonta.sySlow = symbol3;
                                                    fKTPKDefinicjaKonta.typSymb = tabdef.typSymb;
                                                    fKTPKDefinicjaKonta.dlSymb = tabdef.dlSymbUzyt;
                                                    fKTPKDefinicjaKonta.obraz = tabdef.obraz;
                                                    OK &= ZapisFKTPKDefinicjaKonta(fKTPKDefinicjaKonta, row, pom + " poziom3");
                                                }
                                            }
                                        }
                                    }
                                    else if (!row.ColB(9))//brak analityki
                                    {
                                        Infra.XInfra.XNagObEw tabdef = null;
                                        xTPKOpis.poziom = 2;
                                        // Non-analytic accounts use ColSZ(3,7) as the third
                                        // segment. Their definition is a fixed numeric one with
                                        // length 7 and picture "9999999".
                                        xTPKOpis.konto = row.ColSZ(1, 3) + "-" + row.ColSZ(2, 4) + "-" + row.ColSZ(3, 7);
                                        xTPKOpis.kontoParent = row.ColSZ(1, 3) + "-" + row.ColSZ(2, 4);
                                        xTPKOpis.statusDopisaniaInt = 0;
                                        xTPKOpis.ksiegowalny = !pokazRozrach;
                                        OK &= ZapisXTPKOpis(xTPKOpis, row, pom);

                                        fKTPKDefinicjaKonta.konto = xTPKOpis.kontoParent;
                                        fKTPKDefinicjaKonta.poziom = 1;
                                        fKTPKDefinicjaKonta.rodzDefAnal = 'W';
                                        fKTPKDefinicjaKonta.typSymb = 'N';
                                        fKTPKDefinicjaKonta.dlSymb = 7;
                                        fKTPKDefinicjaKonta.obraz = "9999999";
                                        OK &= ZapisFKTPKDefinicjaKonta(fKTPKDefinicjaKonta, row, pom);
                                        // Adds the same level 3 account as the analytic branch,
                                        // but under the parent that ends with ColSZ(3,7).
                                        if (pokazRozrach)
                                        {
                                            xTPKOpis = new Infra.XInfra.XTPKOpis();
                                            xTPKOpis.poziom = 3;
                                            string symbol3 = "";
                                            
                                            SyRozrachP.TryGetValue(sympoziom3, out tabdef);
                                            if (tabdef== null)
                                                continue;
                                            symbol3 = tabdef.sySlow;
                                            xTPKOpis.sySlow = symbol3;
                                            xTPKOpis.konto = row.ColSZ(1, 3) + "-" + row.ColSZ(2, 4) + "-" + row.ColSZ(3, 7) + "-" + symbol3;
                                            xTPKOpis.kontoParent = row.ColSZ(1, 3) + "-" + row.ColSZ(2, 4) + "-" + row.ColSZ(3, 7);
                                            xTPKOpis.statusDopisaniaInt = -1;
                                            xTPKOpis.ksiegowalny = true;
                                            OK &= ZapisXTPKOpis(xTPKOpis, row, pom + " poziom3");


                                            fKTPKDefinicjaKonta = new Infra.NFK.FKTPKDefinicjaKonta();
                                            fKTPKDefinicjaKonta.konto = xTPKOpis.kontoParent;
                                            fKTPKDefinicjaKonta.poziom = 2;
                                            fKTPKDefinicjaKonta.rodzDefAnal = 'L';
                                            fKTPKDefinicjaKonta.sySlow = symbol3;
                                            fKTPKDefinicjaKonta.typSymb = tabdef.typSymb;
                                            fKTPKDefinicjaKonta.dlSymb = tabdef.dlSymbUzyt;
                                            fKTPKDefinicjaKonta.obraz = tabdef.obraz;
                                            OK &= ZapisFKTPKDefinicjaKonta(fKTPKDefinicjaKonta, row, pom + " poziom3");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (System.Exception ex)
            {
                // Any exception aborts the rest of the import, shows a message box and returns
                // false. Records already saved remain.
                plikLog.WriteLine(DoBledu(nazTabKonw + " / XTPKOPIS - " + pom));
                plikLog.WriteLine(ex.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - " + nazTabKonw, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // OK is false if any save call failed.
            return OK;
        }

        /// <summary>
        /// Fills the remaining XTPKOpis fields from the TPK row: name from column 5, type from
        /// column 7, kind and balance side from column 6, and flags from columns 47 and 8. It also
        /// sets the period and operators. It inserts the account only when konto is new in the
        /// period; an existing account returns true and is not updated. A thrown exception returns
        /// false.
        /// </summary>
        bool ZapisXTPKOpis(Infra.XInfra.XTPKOpis ob, ImportMagic.WierszTabeli rw, string pomErr)
        {
            bool OK = true;
            try
            {
                ob.nzKonta = rw.ColS(5);
                ob.nzPelnaKonta = rw.ColS(5);
                ob.tpKonta = rw.ColS(7);

                string pom = rw.ColS(6);

                // "0", "1" and "2" map to A/WN, P/MA and AP/WM. Any other value leaves rdKonta and
                // stronaSalda as they were on the object.
                switch (pom)
                {
                    case "0":
                        ob.rdKonta = "A";
                        ob.stronaSalda = "WN";
                        break;
                    case "1":
                        ob.rdKonta = "P";
                        ob.stronaSalda = "MA";
                        break;
                    case "2":
                        ob.rdKonta = "AP";
                        ob.stronaSalda = "WM";
                        break;
                }

                ob.jakieSaldo = 'P';
                ob.walutowe = rw.ColB(47);

                ob.rozrachunkowe = rw.ColB(8);
                // This reads ksiegowalny as set by the caller, so the caller must assign it before
                // calling this method.
                if (ob.rozrachunkowe)
                {
                    ob.rodzRozrach = 'R';
                    if (ob.ksiegowalny)
                        ob.kartotekaRozr = 'G';
                }

                ob.okresO = xokres.okresO;
                // operZaloz takes this.oper while oper takes this.operPobrania.
                ob.operZaloz = this.oper;
                ob.dataCzasZaloz = DateTime.Now;
                ob.oper = this.operPobrania;
                ob.dataCzas = DateTime.Now;

                // The existence check runs after all fields are filled, keyed by the current
                // period and konto.
                if (XTPKOpis.CzyIstnieje(xokres.okresO, ob.konto))
                {
                    OK = true;
                    return OK;
                }
                else
                    OK = ob.Dopisz();
            }
            catch (System.Exception ex)
            {
                plikLog.WriteLine(DoBledu("TPK / TPKOpis - Dopisz " + pomErr));
                // Duplicate-key messages are rewritten before logging, as in the other import
                // methods.
                string pom = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                plikLog.WriteLine(pom);
                OK = false;
            }
            return OK;
        }

        /// <summary>
        /// Sets the fixed rodzAktWgListy, the period and the operators, then inserts the definition
        /// only when none exists for (okresO, konto). The result is false only when an exception is
        /// thrown; the value returned by Dopisz is not used.
        /// </summary>
        bool ZapisFKTPKDefinicjaKonta(Infra.NFK.FKTPKDefinicjaKonta ob, ImportMagic.WierszTabeli row, string pomErr)
        {
            bool OK = true;
            try
            {
                ob.rodzAktWgListy = '1';
                ob.okresO = xokres.okresO;
                ob.operZaloz = this.oper;

                ob.dataCzasZaloz = DateTime.Now;
                ob.oper = this.operPobrania;
                ob.dataCzas = DateTime.Now;
                // The key is the period and the parent account. A later definition for the same
                // parent, for example from a second row with another pattern under "201-0001", is
                // not stored.
                if (!Infra.NFK.FKTPKDefinicjaKonta.CzyIstnieje(ob.okresO, ob.konto))
                    ob.Dopisz();

            }
            catch (System.Exception ex)
            {
                plikLog.WriteLine(DoBledu("TPK / FKTPKDefinicjaKonta - Dopisz " + pomErr));
                string pom = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                plikLog.WriteLine(pom);
                OK = false;
            }
            return OK;
        }

    }
}
