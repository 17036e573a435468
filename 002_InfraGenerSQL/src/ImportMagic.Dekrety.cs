/*
 * Imports accounting documents and their entries from the in-memory file tables in ds_TabeleMagic
 * into the FK database, either current ones (table DEKRETY) or, when czyRdekrety is set, archived
 * ones with settlement data (table RDEKRETY). It first fixes the target period, loads the
 * analytic-kind conversion table and binds every FK and X class used to the same baza and upr. It
 * then checks that all registers named in the rows exist and walks the rows sorted so that each
 * document's rows are adjacent. For each document it writes one FKDowNag header, then one
 * FKDekrety entry per row, plus an FKDekretyWaluta row for currency accounts and FKRDekrety rows
 * for settlement accounts, and finally stores the balance-account totals on the header. Errors are
 * written to plikLog and clear the returned flag, mostly without stopping the loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.NFK;
using Infra.XInfra;

namespace Infra.GenerSQL
{
    using Infra.XInfra.KontrolkaKonto;
    using System.ComponentModel.Design;

    public partial class ImportMagic : Form
    {
        /// <summary>
        ///  Import dowodów i dekretów (lub dekretów archiwalnych z rozrachunkami) z tabel plików do bazy FK
        /// </summary>
        public bool GenDekretyRdekrety(bool czyRdekrety = false)
        {

            // Read only as the default settlement rate on each FKRDekrety row; currency entries
            // overwrite it with their own rate.
            int ruchRd = 1; //kurs Rozliczenia na 1 
            // Ends up as the period for every write: xokres for a normal import, xokresH for an
            // archive import.
            XOkresy okres = null;
            // Combined with &= after each write; any failed write or caught exception makes it
            // false, but processing goes on and the value is returned at the end.
            bool ok = true;
            // Describes the source line of the current document for log messages; updated once per
            // document header.
            string ploggg = "";
            // The table name also serves as the prefix of every log message below.
            string dekr = "DEKRETY";
            if (czyRdekrety) dekr = "RDEKRETY";

            //tabela konwersji rodzajów analitycznych w pliku powinna istnieć - spr i jeśli jest okej to ok:
            if (!CzyIstniejeTabKonwersjiRdAnal())
                if (!DajTabeleKonwersjiRdAnalSySlow()) return false;

            //Potrzebne, aby kontrolka KontrolkaKonto 'Widziała' rekordy w  XOkresy'
            if (xokres == null && !czyRdekrety)
            {
                // The picker appears only for a normal import with no period chosen yet;
                // cancelling it returns false before anything is written.
                WyborDlaTPK wybor = new WyborDlaTPK();
                if (wybor.Pokaz(xokres, this.cntrlXOKRES) == DialogResult.OK)
                {
                    xokres = wybor.Okres;
                }
                else return false;
                okres = xokres;
            }

            // The archive period is asked for repeatedly until the user confirms one or closes the
            // picker: No asks again, and Cancel closes the database connection and stops the whole
            // import.
            if (xokresH == null && czyRdekrety)
            {
                while (xokresH == null)
                {
                    // A null result means the picker was closed without a choice, and the method
                    // returns false at once.
                    xokresH = cntrlXOKRES.Szukaj(null, "OKRES ARCHIWALNY");
                    if (xokresH == null)
                        return false;
                    if (xokresH != null)
                    {
                        DialogResult wybor = MessageBox.Show($"Wybrano jako okres HISTORYCZNY: {xokresH.okresO}  - czy na pewno kontynuować?", "Potwierdź", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (wybor == DialogResult.No)
                            xokresH = null;
                        else
                            if (wybor == DialogResult.Cancel)
                        {
                            wymusZamkniecie = true;
                            this.baza.ZamknijPolaczenie();
                            return false;
                        }
                        else
                            okres = xokresH;
                    }
                }
            }

            // Picks the final period from the flag, so an archive run uses xokresH even when
            // xokres is also set.
            okres = czyRdekrety ? xokresH : xokres;

            // The table must exist in ds_TabeleMagic, because its Rows are read below outside any
            // try block.
            DataTable tabele = ds_TabeleMagic.Tables[dekr];

            // Each class is bound statically to the connection and permissions before any object
            // of it is created; XSlAnal, XSlMiast, XPanstwa, XSlBank and KlasaDziedzinowa get only
            // SetBaza.
            FKDowNag.SetBaza(baza);
            FKDowNag.SetUprawnienia(upr);
            FKDekrety.SetBaza(baza);
            FKDekrety.SetUprawnienia(upr);
            FKRDekrety.SetBaza(baza);
            FKRDekrety.SetUprawnienia(upr);
            FKDekretyWaluta.SetBaza(baza);
            FKDekretyWaluta.SetUprawnienia(upr);
            FKParGlob.SetBaza(baza);
            FKParGlob.SetUprawnienia(upr);
            FKRejestry.SetBaza(baza);
            FKRejestry.SetUprawnienia(upr);
            FKTPKDefinicjaKonta.SetBaza(baza);
            FKTPKDefinicjaKonta.SetUprawnienia(upr);
            XTPKOpis.SetBaza(baza);
            XTPKOpis.SetUprawnienia(upr);
            XNagObEw.SetBaza(baza);
            XNagObEw.SetUprawnienia(upr);
            XSlAnal.SetBaza(baza);
            XSlKth.SetBaza(baza);
            XSlKth.SetUprawnienia(upr);
            XSlMiast.SetBaza(baza);
            XPanstwa.SetBaza(baza);
            XWykazWalut.SetBaza(baza);
            XWykazWalut.SetUprawnienia(upr);
            XKontaBankowe.SetBaza(baza);
            XKontaBankowe.SetUprawnienia(upr);
            XSlBank.SetBaza(baza);
            XMedia.SetBaza(baza);
            XMedia.SetUprawnienia(upr);
            XOkresy.SetBaza(baza);
            XOkresy.SetUprawnienia(upr);
            XTytulKonta.SetBaza(baza);
            XTytulKonta.SetUprawnienia(upr);
            KlasaDziedzinowa.SetBaza(baza);
           
            FKRozrachTran.SetBaza(baza);
            FKRozrachTran.SetUprawnienia(upr);

            #region konwersja rodzajów analitycznych 

            //Tabela konwersji rodzajów slowników na rodziaje analitycznych : 
            Dictionary<string, XNagObEw> kRdAn = new Dictionary<string, XNagObEw>();
            //Tabela konwersji rodzajów analitycznych na slowniki : 
            Dictionary<string, XNagObEw> kSlRd = new Dictionary<string, XNagObEw>();

            // Rows whose column 3 starts with "A" go to kRdAn and all others, an empty value
            // included, to kSlRd, both keyed by column 1. A repeated key within one dictionary
            // makes Add throw, and since this loop sits outside the try block the exception leaves
            // the method.
            foreach (DataRow r in ds_TabeleMagic.Tables["KONWRDANALSYSLOW"].Rows)
            {
                WierszTabeli wt = new WierszTabeli(r);
                // The header object is looked up from the row's SySlowObNag column.
                XNagObEw nag = XNagObEw.DajXNagObEw(wt.ColS("SySlowObNag"));
                if (wt.ColS(3).StartsWith("A"))
                    kRdAn.Add(wt.ColS(1), nag);
                else
                    kSlRd.Add(wt.ColS(1), nag);
            }
            #endregion kk

            // Total row count; used as the denominator of the progress percentage.
            int suma = tabele.Rows.Count;
            // Counts processed entry rows, one step per row across all documents.
            progressBarValue = 0;
            

            try
            {
                // Permissions and the user's period are set statically before the control is
                // created.
                KontrolkaKonto.SetUprawnienia(upr);
                CntrlXOkresy.UstawOkresUzytkownika(okres);
                KontrolkaKonto kntKonto = new KontrolkaKonto();

                // With no rows the method skips all work and returns ok, which is still true at
                // this point.
                if (tabele.Rows.Count > 0) //po co pusta tabela 
                {
                    //dopis rodzaj analityczny
                    try
                    {
                        // Builds one account code per row from columns 5, 6 and 7 through ColSZ
                        // with 3, 4 and 7, joined by dashes, the same shape used for each entry's
                        // account further down. Three WierszTabeli wrappers are made per row.
                        string[] kk = (from DataRow row in tabele.Rows
                                       select new WierszTabeli(row).ColSZ(5, 3) + "-" + new WierszTabeli(row).ColSZ(6, 4)
                                       + "-" + new WierszTabeli(row).ColSZ(7, 7)).ToArray();

                        //spr dopisz tylko te ktore nie ma jeszcze w liscie
                        if (lstKonta == null)
                            lstKonta = kk.Distinct().ToList();
                        else
                        {
                            // When a list already exists, it is replaced by the distinct new codes
                            // that were not in it. For example, old {A, B} and new {B, C} leave
                            // lstKonta as {C}.
                            List<string> kks = lstKonta; lstKonta = new List<string>();
                            foreach (string noweKonto in kk.Distinct().ToArray())
                            {

                                // A linear search of the previous list for each new code.
                                string sprKonto = (from string k in kks where k == noweKonto select k).FirstOrDefault();
                                if (sprKonto == null) lstKonta.Add(noweKonto);
                            }
                        }

                        // The accounts and document kinds are checked for the period. Any
                        // exception in this block is swallowed by the empty catch, so the import
                        // goes on, and missing accounts are tried again for each entry.
                        SprawdzDopiszKonta(okres.okresO);
                        SprawdzRodzDok(okres.okresO);
                    }
                    catch { }


                    suma = tabele.Rows.Count;
                    // Reports 0 percent before the first document.
                    backgroundWorkerZapiszFK.ReportProgress((int)(0D / suma * 100), null);

                    string sortby, kryt;

                    // Sorts by columns 28, 27, 1 and 2, so all rows of one document come out next
                    // to each other; the duplicate skip inside the loop relies on this.
                    sortby = tabele.Columns[28].ColumnName + "," + tabele.Columns[27].ColumnName + "," + tabele.Columns[1].ColumnName + "," + tabele.Columns[2].ColumnName;
                    // For an archive import, only rows whose column 28 is below the year in which
                    // xokres starts are taken. For example, a period starting in year Y takes rows
                    // with column 28 up to Y-1.
                    kryt = $"{tabele.Columns[28].ColumnName} < {xokres.dataOd.Year}";

                    // Stays 0 unless a normal import uses a period that does not start in January.
                    int czyUseMiesOdpOkresu = 0;

                    if (!czyRdekrety)
                    {
                        // A normal import takes every row. A period starting in April gives a
                        // shift of 3, which is passed to DajMiesiac for each header.
                        kryt = "";
                        if (xokres.dataOd.Month > 1)
                            czyUseMiesOdpOkresu = xokres.dataOd.Month - 1;
                    }

                    // With an empty filter, Select returns all rows in the given order.
                    var dekrety = tabele.Select(kryt, sortby);

                    // Key of the last document handled; used to skip the remaining rows of that
                    // document.
                    string dowod = "";
                    // Position of the document within the current column-27 value, starting at 1.
                    int LpDz = 1;
                    string sydanych = "";
                    // Distinct register codes are read from the column named rejestr1 across all
                    // selected rows.
                    var rejs = dekrety.AsEnumerable().Select(r => r["rejestr1"].ToString()).ToList().Distinct();
                    List<string> listaBrakRej = new List<string>();
                    foreach (var rej in rejs)
                    {
                        // Every register must exist in the period. Missing ones are gathered,
                        // sorted, shown and logged, and the method returns false before any header
                        // is written.
                        if (!FKRejestry.CzyIstnieje(okres.okresO, rej))
                            listaBrakRej.Add(rej);
                    }
                    if (listaBrakRej.Count > 0)
                    {
                        string blad1 = $"Brakuje rejestrów w okresie {okres.okresO} {Environment.NewLine}Dopisz brakujące: " +
                            $"{string.Join(", ", listaBrakRej.OrderBy(x => x))}";
                        MessageBox.Show(blad1, "Błąd - przerywam");
                        plikLog.WriteLine(DoBledu(dekr + " / FKDowNag - Dopisz "));
                        plikLog.WriteLine(blad1);

                        return false;
                    }
                    // Replaced by a new object for each document.
                    FKDowNag dow = new FKDowNag();
                    foreach (DataRow dekret in dekrety)
                    {
                        WierszTabeli wt = new WierszTabeli(dekret);
                        ploggg = dekr + " -linia w " + dekr + ".TXT " + wt.ColS(0) + " ";
                        // The key is made of columns 27, 1 and 2. Later rows of a document already
                        // handled are skipped, because all of its entries are fetched at once when
                        // its first row is met.
                        if (dowod == wt.ColSZ(27, 2) + wt.ColS(1, true) + wt.ColS(2, true)) continue;

                        dowod = wt.ColSZ(27, 2) + wt.ColS(1, true) + wt.ColS(2, true);
                        // LpDz restarts at 1 whenever column 27 changes, so documents are numbered
                        // 1, 2, 3 within each value of that column.
                        if (sydanych != wt.ColS(27))
                        {
                            sydanych = wt.ColS(27);
                            LpDz = 1;
                        }
                        //DODAJ DOWNAG
                        decimal ObWN = 0;   //suma kont Bilansowych 
                        // These totals add up only entries on accounts whose tpKonta is "B", and
                        // they are written to the header after its entries.
                        decimal ObMA = 0;
                        dow = new FKDowNag();
                        dow.okresO = okres.okresO;
                        // The year comes from column 28 and the month from DajMiesiac applied to
                        // column 27 and the period shift.
                        dow.rok = wt.ColI(28); //sydany
                        dow.mies = DajMiesiac(wt.ColI(27), czyUseMiesOdpOkresu);
                        // When a shift is used, a month lower than column 27 moves the year
                        // forward by one. A month of 0 then sets the year to column 28 minus one,
                        // which overrides that step: with column 28 = Y and month 0, the year
                        // becomes Y-1.
                        if (czyUseMiesOdpOkresu > 0) //sprawdz miesiac - jesli to grudzień to jest to poprzedni rok: 
                        {
                            if (dow.mies < wt.ColI(27)) 
                                dow.rok += 1; //z miesiecanr = 12 data nr wstepna (OD) jest w roku nastepnym
                            if (dow.mies == 0)
                                dow.rok = wt.ColI(28) - 1; //ale jesli  sydany == styczen to data wstępna (OD) jest poprzedniego roku
                        }

                        // Every imported header gets the same source, status and kind values.
                        dow.dowodNr = wt.ColS(2);
                        dow.syDanych = "FKM";
                        dow.okresStatusRej = 1;
                        dow.dowodStatus = "BK";
                        dow.syRejestru = wt.ColS(1);
                        dow.dowodLpDz = 0;
                        // The value is stored first and the counter increased after.
                        dow.dowodLpDzKolWpr = LpDz++;
                        dow.dowodDtSporzadzenia = wt.ColDDNull(3);
                        // Archive rows carry these fields five columns further on: operation date
                        // at 39 or 44, operator at 43 or 48, registration date at 41 or 46, and
                        // the currency group at 33 to 37 or 38 to 42.
                        dow.dowodDtOperacji = wt.ColDDNull(czyRdekrety == false ? 39 : 44);
                        dow.dowodTresc = wt.ColS(8);
                        dow.dowodOpis = "Import z systemu INFRA-FK " + DateTime.Now.ToShortDateString();
                        dow.dowodObWN = 0;
                        dow.dowodObMA = 0;
                        dow.operRejestrujacy = wt.ColS(czyRdekrety == false ? 43 : 48);
                        if (string.IsNullOrEmpty(dow.operRejestrujacy))
                            dow.operRejestrujacy = operPobrania;
                        dow.dowodDtrejestracji = wt.ColDDNull(czyRdekrety == false ? 41 : 46);
                        dow.operZatwierdzajacy = dow.operRejestrujacy;
                        dow.dowodDtZatwierdzenia = wt.ColDDNull(czyRdekrety == false ? 41 : 46);
                        // Missing dates fall back to the preparation date in column 3. If that is
                        // empty too, .Value throws, the outer catch logs the failure and the whole
                        // import stops.
                        if (dow.dowodDtOperacji == null) dow.dowodDtOperacji = dow.dowodDtSporzadzenia.Value;
                        if (dow.dowodDtrejestracji == null) dow.dowodDtrejestracji = dow.dowodDtSporzadzenia.Value;
                        dow.operKsiegujacy = ""; //null nie przechodzi, wiec musi byc puste
                        dow.operEdycji = "";
                        dow.dowodDtKsiegowania = wt.ColDDNull(26);
                        dow.trybEdycji = false;
                        dow.korekta = false;
                        dow.oper = operPobrania;
                        dow.dataCzas = DateTime.Now;
                        dow.dowodNrStos = 0;
                        try
                        {
                            // A header with the same period, year, month and number from a
                            // different register is stored with "_" and its register appended, for
                            // example "15" in register R2 becomes "15_R2", and only if that number
                            // is free. If the same number exists in the same register, nothing is
                            // inserted and the entries are added under the existing header.
                            if (FKDowNag.CzyIstnieje(dow.okresO.Value, dow.rok.Value, dow.mies.Value, dow.dowodNr))
                            {
                                FKDowNag dow2 = FKDowNag.DajObiekt(dow.okresO.Value, dow.rok.Value, dow.mies.Value, dow.dowodNr);
                                if (dow.syRejestru != dow2.syRejestru)
                                {
                                    dow.dowodNr = dow.dowodNr + "_" + dow.syRejestru;
                                    if (!FKDowNag.CzyIstnieje(dow.okresO.Value, dow.rok.Value, dow.mies.Value, dow.dowodNr)) ok &= dow.DopiszNowy();
                                }
                            }
                            else
                                ok &= dow.DopiszNowy();
                        }
                        catch (Exception ex)
                        {
                            // A failed header logs the error and skips the whole document with all
                            // its entries.
                            plikLog.WriteLine(DoBledu(dekr + " / FKDowNag - Dopisz " + ploggg));
                            // The duplicate-key text of the database message is replaced with a
                            // local wording before logging.
                            string blad = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                            plikLog.WriteLine(blad);
                            ok = false;
                            continue;
                        }

                        // Called with column numbers 1, 2, 27, 28 and 0, and the current row's
                        // values in columns 1, 2, 27 and 28; each returned row becomes one entry
                        // under this header.
                        var dek = ZwrocWierszeZTabeli5(dekr, 1, 2, 27, 28, 0, wt.ColS(1), wt.ColS(2), wt.ColS(27), wt.ColS(28), "", false);

                        // Entries are numbered from 1 within each document, all under position 1.
                        var nrdekretu = 1;
                        foreach (WierszTabeli widek in dek)
                        {
                            // The percentage is entry rows done over all rows; 50 of 200 rows
                            // reports 25.
                            progressBarValue++;
                            backgroundWorkerZapiszFK.ReportProgress((int)((double)progressBarValue / (double)suma * 100), null);
                            string plog = dekr + " -linia w " + dekr + ".TXT " + widek.ColS(0) + " ";

                            FKDekrety dek1 = new FKDekrety();
                            dek1.okresO = dow.okresO;
                            dek1.rok = dow.rok;
                            dek1.mies = dow.mies;
                            dek1.dowodNr = dow.dowodNr;
                            dek1.nrPozycjiKs = 1;
                            dek1.nrDekretu = nrdekretu++;
                            dek1.dekretLpDz = widek.ColI(25);
                            // The value is capped at 32767, the largest short.
                            if (dek1.dekretLpDz > short.MaxValue) dek1.dekretLpDz = short.MaxValue;
                            dek1.dekretDokNr = widek.ColS(10);
                            dek1.dekretDokDtWys = widek.ColDDNull(9);
                            // Without an issue date in column 9, the date from column 3 is used.
                            if (dek1.dekretDokDtWys==null)  dek1.dekretDokDtWys = widek.ColDDNull(3);
                            dek1.dekretTresc = widek.ColS(8);
                            dek1.dekretOpis = "";

                            // Same shape as the codes gathered into lstKonta.
                            string kontoLa = widek.ColSZ(5, 3) + "-" + widek.ColSZ(6, 4) + "-" + widek.ColSZ(7, 7);
                            if (czyRdekrety==false)
                            {
                                //niestety jeszcze analityka podatku w DEKIN
                                var DLaPodatku = ZwrocWierszeZTabeli5("DEKIN", 6, 5, 1, 10, 0, widek.ColS(28), widek.ColS(27), widek.ColS(2), widek.ColS(4), "", false); 
                                if (DLaPodatku != null)
                                {
                                    int ss = 7;
                                    kontoLa += "-" + DLaPodatku[0].ColSZ(4, ss);
                                    SprawdzDopiszKonta(dek1.okresO.Value, kontoLa);
                                }
                            }
                            // Amounts start at zero and the flag fields at '0'; only the sides
                            // with amounts are filled in below.
                            dek1.dekretKwotaWN = 0;
                            dek1.dekretKwotaMA = 0;
                            dek1.podatekWN = '0';
                            dek1.podatekMA = '0';
                            dek1.rKursowaWN = '0';
                            dek1.rKursowaMA = '0';
                            // True when the currency column holds "PLN"; this drives the 'Z' flags
                            // and how the currency and settlement rows are filled.
                            var czyPlZ = widek.ColS(czyRdekrety == false ? 33 : 38) == "PLN";

                            // A nonzero column 11 fills the WN side and a nonzero column 12 the MA
                            // side, so one entry can carry both. With neither, the entry has no
                            // account, and any settlement row for it is skipped later.
                            if (Math.Abs(widek.ColN(11))>0)
                            {
                                dek1.kontoWN = kontoLa;
                                dek1.dekretKwotaWN = widek.ColN(11);
                                if (czyPlZ) dek1.rKursowaWN = 'Z';
                            }
                            if (Math.Abs(widek.ColN(12))> 0)
                            {
                                dek1.kontoMA = kontoLa;
                                dek1.dekretKwotaMA = widek.ColN(12);
                                if (czyPlZ) dek1.rKursowaMA = 'Z';
                            }
                            dek1.operZaloz = widek.ColS(czyRdekrety == false ? 43 : 48); //on/ja odpowiedzialny
                            dek1.dataCzasZaloz = widek.ColDDNull(czyRdekrety == false ? 41 : 46);
                            if (string.IsNullOrEmpty(dek1.operZaloz))
                                dek1.operZaloz = operPobrania;
                            // Without a creation time, the issue date is used, and if that is also
                            // missing, the current time.
                            if (!dek1.dataCzasZaloz.HasValue ) dek1.dataCzasZaloz = dek1.dekretDokDtWys.GetValueOrDefault(DateTime.Now);

                            //DekretWalutaDodaj 
                            XTPKOpis nkonta = XTPKOpis.DajObiekt(dek1.okresO.Value, kontoLa);
                            bool rozrachunkowe = false;
                            bool walutowe = false;
                            if (nkonta == null)
                            {
                                SprawdzDopiszKonta(dek1.okresO.Value, kontoLa);
                                nkonta = XTPKOpis.DajObiekt(dek1.okresO.Value, kontoLa);
                            }
                            if (nkonta != null)
                            {
                                // Only accounts of type "B" add to the header totals.
                                if (nkonta.tpKonta == "B")
                                {
                                    ObWN = ObWN + widek.ColN(11);
                                    ObMA = ObMA + widek.ColN(12);
                                }

                                rozrachunkowe = nkonta.rozrachunkowe;
                                walutowe = nkonta.walutowe;
                            }

                            try
                            {
                                // An entry that already exists under the same key is left as it
                                // is, but its currency and settlement steps still run.
                                if (!FKDekrety.CzyIstnieje(dek1.okresO.Value, dek1.rok.Value, dek1.mies.Value, dek1.dowodNr, dek1.nrPozycjiKs.Value, dek1.nrDekretu.Value))    
                                    ok &= dek1.Dopisz();
                            }
                            catch (Exception ex)
                            {
                                plikLog.WriteLine(DoBledu(dekr + " / FKDekrety - Dopisz " + plog));
                                string blad = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                                plikLog.WriteLine(blad);
                                // On this foreign-key failure both account codes are logged, so
                                // the missing account can be found.
                                if (ex.Message.Contains("XTPKOpis_FKDekrety_FK"))
                                {
                                    plikLog.WriteLine("KontoWN = " + (dek1.kontoWN ?? "null") + ", KontoMA = " + (dek1.kontoMA ?? "null"));
                                }
                                ok = false;
                                // A failed entry also skips its currency and settlement rows.
                                continue;
                            }

                            // Created for every entry; it is filled only for currency accounts and
                            // read by the settlement step only in that case.
                            FKDekretyWaluta dekwal = new FKDekretyWaluta();
                            if (walutowe)
                            {
                                dekwal.okresO = dek1.okresO.Value;
                                dekwal.rok = dek1.rok.Value;
                                dekwal.mies = dek1.mies.Value;
                                dekwal.dowodNr = dek1.dowodNr;
                                dekwal.nrPozycjiKs = dek1.nrPozycjiKs;
                                dekwal.nrDekretu = dek1.nrDekretu;
                                
                                // Zero amounts and rates with unit 1 are the defaults for any side
                                // that has no currency movement.
                                dekwal.dekretKwotaWalWN = 0;
                                dekwal.dekretKwotaWalMA = 0;
                                dekwal.kursMA = 0;
                                dekwal.kursWN = 0;
                                dekwal.kursJednPrzelWN = 1;
                                dekwal.kursJednPrzelMA = 1;
                                dekwal.tKursuBankWN = null;
                                dekwal.tKursuBankMA = null;
                                dekwal.tKursuNzWN = "";
                                dekwal.tKursuNzMA = "";
                                // The WN side is filled when the currency amount column is
                                // nonzero, or when the currency is PLN and the entry has a WN
                                // amount. double.Parse uses the current culture, and a failure
                                // here reaches the outer catch, which stops the import.
                                if (Math.Abs(widek.ColN(czyRdekrety == false ? 36: 41)) > 0 || (czyPlZ && Math.Abs(dek1.dekretKwotaWN.Value) > 0))
                                {
                                    if (!czyPlZ)
                                    {
                                        dekwal.dekretKwotaWalWN = widek.ColN(czyRdekrety == false ? 36: 41);
                                        dekwal.kursWN = double.Parse(widek.ColS(czyRdekrety == false ? 34 : 39).ToString());
                                        dekwal.kursJednPrzelWN = widek.ColI(czyRdekrety == false ? 35 : 40);
                                    }
                                    else
                                    {
                                        //jezeli Kurs == 1 lub null = wystarczy przeniesc wartosci z poprzedniego dekretu
                                        dekwal.dekretKwotaWalWN = dek1.dekretKwotaWN;
                                        // For PLN the currency amount equals the PLN amount at
                                        // rate 1 per unit.
                                        dekwal.kursWN = 1;
                                        dekwal.kursJednPrzelWN = 1;
                                    }
                                    dekwal.syWalWN = widek.ColS(czyRdekrety == false ? 33 : 38);
                                    // "PLZ" is stored as "PLN".
                                    if (dekwal.syWalWN == "PLZ") dekwal.syWalWN = "PLN";
                                    dekwal.dekretDataKursuWN= null;

                                }
                                // Same rule as the WN side, applied to the MA columns.
                                if (Math.Abs(widek.ColN(czyRdekrety==false ? 37: 42)) > 0 || ( czyPlZ && Math.Abs(dek1.dekretKwotaMA.Value) > 0))
                                {
                                    if (!czyPlZ)
                                    {
                                        dekwal.dekretKwotaWalMA = widek.ColN(czyRdekrety == false ? 37: 42);
                                        dekwal.kursMA = double.Parse(widek.ColS(czyRdekrety == false ? 34 : 39).ToString());
                                        dekwal.kursJednPrzelMA = widek.ColI(czyRdekrety == false ? 35 : 40);
                                    }
                                    else
                                    {
                                        dekwal.dekretKwotaWalMA = dek1.dekretKwotaMA;
                                        dekwal.kursMA = 1;
                                        dekwal.kursJednPrzelMA = 1;
                                    }
                                    dekwal.syWalMA = widek.ColS(czyRdekrety == false ? 33 : 38);
                                    if (dekwal.syWalMA == "PLZ") dekwal.syWalMA = "PLN";
                                    dekwal.dekretDataKursuMA = null;
                                }

                                // The settlement currency values copy the booking values side by
                                // side.
                                dekwal.dekretKwotaWalRozlWN = dekwal.dekretKwotaWalWN;
                                dekwal.syWalRozlWN = dekwal.syWalWN;
                                dekwal.kursRozlWN = dekwal.kursWN;
                                dekwal.kursJednPrzelRozlWN = dekwal.kursJednPrzelWN;
                                dekwal.dekretKwotaWalRozlMA = dekwal.dekretKwotaWalMA;
                                dekwal.syWalRozlMA = dekwal.syWalMA;
                                dekwal.kursRozlMA = dekwal.kursMA;
                                dekwal.kursJednPrzelRozlMA = dekwal.kursJednPrzelMA;

                                try
                                {
                                    // The currency row is stored only for non-PLN entries; for
                                    // PLN, dekwal only feeds the settlement row below.
                                    if (czyPlZ==false)
                                    {
                                        if (!FKDekretyWaluta.CzyIstnieje(dekwal.okresO, dekwal.rok, dekwal.mies, dekwal.dowodNr, dekwal.nrPozycjiKs, dekwal.nrDekretu))
                                            ok &= dekwal.Dopisz();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    plikLog.WriteLine(DoBledu(dekr + " / FKDekretyWaluta - Dopisz " + plog));
                                    string blad = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                                    plikLog.WriteLine(blad);
                                    ok = false;
                                }
                            }
                            if (rozrachunkowe)
                            {
                                try
                                {
                                    //koniecznie na nowym obiekcie, uzywalem i zanieczyszczalo mi dalszy kod :(((
                                    FKRDekrety rdek = new FKRDekrety();
                                    WierszTabeli rdekWirsz = widek;
                                    // For a normal import, the matching settlement row is looked
                                    // up from the entry row, month and year. Archive rows already
                                    // carry the settlement columns. A null result means no
                                    // settlement row is written.
                                    if (!czyRdekrety) rdekWirsz = ZwrocWierszRdekrety(widek, dek1.mies.Value, dek1.rok.Value);

                                    //nie rob jesli brak danych do rozrachunka:
                                    if (rdekWirsz != null )
                                    {
                                        rdek.okresO = dek1.okresO;
                                        rdek.rok = dek1.rok;
                                        rdek.mies = dek1.mies;
                                        rdek.dowodNr = dek1.dowodNr;
                                        rdek.nrPozycjiKs = dek1.nrPozycjiKs;
                                        rdek.nrDekretu = dek1.nrDekretu;
                                        // The side is WN whenever the entry has a WN amount,
                                        // otherwise MA.
                                        rdek.zStrony = (dek1.dekretKwotaWN != 0) ? "WN" : "MA";
                                        rdek.nrPozycjiRozr = 1;
                                        rdek.rodzOperRozr = ""; //tzn. ze nie uzyto rodzajow operacji rozliczen
                                        rdek.statusR = 'N'; //nierozliczony (bo po imporcie nie ma zadnych powiazanych rozliczen)
                                        rdek.saldoRozlWN = dek1.dekretKwotaWN == 0 ? 0 : dek1.dekretKwotaWN;
                                        rdek.saldoRozlMA = dek1.dekretKwotaMA == 0 ? 0 : dek1.dekretKwotaMA;
                                        rdek.saldoRozlWalWN = 0;
                                        rdek.saldoRozlWalMA = 0;
                                        rdek.syWalRozl = "PLN";
                                        rdek.kursRozl = ruchRd;
                                        rdek.kursJednPrzelRozl = 1;
                                        // By default the currency balances equal the PLN balances.
                                        rdek.saldoRozlWalWN = rdek.saldoRozlWN;
                                        rdek.saldoRozlWalMA = rdek.saldoRozlMA;
                                        // When both currency amounts are nonzero, the MA block
                                        // runs last, so its currency, rate and unit are the ones
                                        // kept.
                                        if (walutowe)
                                        {
                                            rdek.saldoRozlWalWN = dekwal.dekretKwotaWalWN;
                                            rdek.saldoRozlWalMA = dekwal.dekretKwotaWalMA;
                                            if (rdek.saldoRozlWalWN != 0)
                                            {
                                                rdek.syWalRozl = dekwal.syWalRozlWN;
                                                rdek.kursRozl = Convert.ToDecimal(dekwal.kursRozlWN);
                                                rdek.kursJednPrzelRozl = dekwal.kursJednPrzelRozlWN;
                                            }

                                            if (rdek.saldoRozlWalMA != 0)
                                            {
                                                rdek.syWalRozl = dekwal.syWalRozlMA;
                                                rdek.kursRozl = Convert.ToDecimal(dekwal.kursRozlMA);
                                                rdek.kursJednPrzelRozl = dekwal.kursJednPrzelRozlMA;
                                            }
                                        }
                                        rdek.statusWalR = 'N';
                                        rdek.dataKursuRozl = null;
                                        rdek.tKursuOkresO = null;
                                        rdek.tKursuBank ="";
                                        rdek.tKursuNz = "";
                                        // The settlement transaction, pair number and payment term
                                        // come from columns 14, 16 and 17.
                                        rdek.syRozrachTran = rdekWirsz.ColS(14);
                                        rdek.nrPary = rdekWirsz.ColS(16);
                                        rdek.dekretTermZapl = rdekWirsz.ColDDNull(17);
                                        rdek.dekretIloscDniZapl = 0;
                                        // A term more than a year after the entry's year, or
                                        // before 1990, becomes 31 December of that year, so year Y
                                        // with a term in Y+3 becomes 31 December Y. The day count
                                        // is measured from the issue date and can be negative. A
                                        // missing issue date throws, and the error is logged by
                                        // the surrounding catch.
                                        if (rdek.dekretTermZapl != null)
                                        {
                                            if (rdek.dekretTermZapl.Value.Year > dek1.rok + 1) rdek.dekretTermZapl = new DateTime(dek1.rok.Value, 12, 31);
                                            if (rdek.dekretTermZapl.Value.Year < 1990) rdek.dekretTermZapl = new DateTime(dek1.rok.Value, 12, 31);
                                            rdek.dekretIloscDniZapl = (rdek.dekretTermZapl.Value - dek1.dekretDokDtWys.Value).Days;
                                        }
                                        rdek.dekretDtZaplaty = rdekWirsz.ColDDNull(18);
                                        // A positive column 58 gives 'P', otherwise '\0'; a PLN
                                        // entry gets 'Z' in either case.
                                        if (rdekWirsz.ColI(58) > 0) rdek.rKursowa = 'P'; else rdek.rKursowa = '\0';
                                        if (czyPlZ) rdek.rKursowa = 'Z';
                                        // Column 37 serves both as the note flag, when positive,
                                        // and as the note number.
                                        rdek.wskNotyOds = (rdekWirsz.ColI(37) > 0)  ? true : false;
                                        rdek.nrNoty = rdekWirsz.ColS(37);
                                        rdek.wskPrzelewu = rdekWirsz.ColB(33);
                                        rdek.nrPrzelewu = rdekWirsz.ColS(34); 
                                        rdek.archiwum = false; 
                                        rdek.ostatnieKonto = (dek1.dekretKwotaWN != 0) ? dek1.kontoWN : dek1.kontoMA;
                                        // With no account on either side, no settlement row is
                                        // written and the loop moves to the next entry.
                                        if (rdek.ostatnieKonto == null)
                                            continue;

                                        rdek.archiwumDataOd = null;
                                        rdek.ostatniOkresO = rdek.okresO;
                                        rdek.kontoDataDo = okres.dataDo;
                                        rdek.operZaloz = dek1.operZaloz;
                                        rdek.dataCzasZaloz = dek1.dataCzasZaloz;
                                        rdek.nrParyArchiwum = 0; 
                                        rdek.rozlZatwierdzone = false; 
                                        try
                                        {
                                            if (!FKRDekrety.CzyIstnieje(rdek.okresO, rdek.rok, rdek.mies, rdek.dowodNr, rdek.nrPozycjiKs, rdek.nrDekretu, rdek.zStrony, rdek.nrPozycjiRozr))
                                                ok &= rdek.Dopisz();
                                            // When an entry has both WN and MA balances, the
                                            // stored WN row is rewritten with its MA part cleared,
                                            // and a row for side MA is added with the saved MA
                                            // amounts. x and t are kept first because the fields
                                            // are cleared before the MA row is built.
                                            if (rdek.saldoRozlWN != 0 && rdek.saldoRozlMA != 0 && rdek.zStrony == "WN")
                                            {
                                                var x = rdek.saldoRozlMA;
                                                var t = rdek.saldoRozlWalMA;
                                                FKRDekrety drdek = new FKRDekrety();
                                                drdek = rdek;
                                                rdek.saldoRozlMA = 0;
                                                rdek.saldoRozlWalMA = 0;
                                                rdek.Modyfikuj();

                                                drdek.zStrony = "MA"; //zero po poziomie WN 
                                                drdek.saldoRozlWN = 0;
                                                drdek.saldoRozlWalWN = 0;
                                                drdek.saldoRozlMA = x;
                                                drdek.saldoRozlWalMA = t;
                                                if (!FKRDekrety.CzyIstnieje(drdek.okresO, drdek.rok, drdek.mies, drdek.dowodNr, drdek.nrPozycjiKs, drdek.nrDekretu, drdek.zStrony, drdek.nrPozycjiRozr))
                                                    ok &= drdek.Dopisz();
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failed settlement write is logged with the entry's
                                            // source line, and the loop moves to the next entry.
                                            plikLog.WriteLine(DoBledu(dekr + " / FKRDekrety - Dopisz " + plog));
                                            string blad = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                                            plikLog.WriteLine(blad);
                                            ok = false;
                                            continue;
                                        }
                                    }
                                }
                                catch(Exception ex)
                                {
                                    // Catches failures from the settlement-row lookup and the
                                    // field setup, such as a missing issue date.
                                    plikLog.WriteLine(DoBledu(dekr + " / FKRDekrety - Dopisz " + plog));
                                    string blad = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                                    plikLog.WriteLine(blad);
                                    ok = false;
                                    continue;
                                }
                            }
                        } //petla po dekretach w dowodzie

                        // Totals of balance accounts are written back to the header after all its
                        // entries; WN entries of 100 and 50 give a WN total of 150.
                        try
                        {
                            dow.dowodObWN = ObWN;
                            dow.dowodObMA = ObMA;
                            ok &= dow.Modyfikuj();
                        }
                        catch (Exception ex)
                        {
                            plikLog.WriteLine(DoBledu(dekr + " / FKDowNag - Modyfikuj " + ploggg));
                            string blad = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                            plikLog.WriteLine(blad);
                            ok = false;
                        }
                    } //reszta dekretow
                } //brak danych w Dekrety.txt
            }
            catch (Exception ex)
            {
                // Any exception that reaches here ends the whole import, marked PRZERYWAM in the
                // log. Rows already written stay in the database.
                plikLog.WriteLine(DoBledu(dekr + " " + ploggg + " PRZERYWAM"));
                string blad = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                plikLog.WriteLine(blad);
                ok = false;
            }
            // True only if no write failed and no exception was caught along the way.
            return ok;
        }
    }
}
