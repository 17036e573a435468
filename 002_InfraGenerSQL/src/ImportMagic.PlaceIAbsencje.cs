/*
 * Imports one employee's pay components, absences, leave limits and payroll payouts into the KP
 * records, with one method per target table. Each method takes the employee's source row rowKop
 * and person record xkop, and works the same way: fetch the employee's source rows, skip rows that
 * should not be imported, fill a new business object, check whether its key already exists, then
 * call Dopisz. An exception inside a row's own try is written to plikLog and the loop goes on. An
 * exception outside it is logged and makes the method return false. Absences build and read the
 * working table ROB_ROZABS, and payouts build ROB_WYPLUM, record failed lists in BRAKLP and pass
 * each payout row on to GenerKPWyplatySkladniki.
 */
using System;
using System.Data;
using Infra.Bazy;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.XInfra.XKP;
using XKP = Infra.XInfra.XKP;
using Infra.KP.Kadry.KPEKP.DostepDoDanych;
using System.Linq;
using Infra.Narzedzia;
using System.Data.Odbc;
using Infra.XInfra;
using System.Data.OleDb;
using C1.Win.C1FlexGrid;

namespace Infra.GenerSQL
{
    public partial class ImportMagic : System.Windows.Forms.Form
    {
        #region Generowanie KPKUPlace

        /// <summary>
        /// Copies the employee's PLACE rows into KPKUPlace as pay components of contract type '1'.
        /// Returns true when there are no rows. It returns false when any insert reports failure or
        /// when an exception escapes the row loop. Exceptions raised by a single row's insert are
        /// only logged.
        /// </summary>
        public Boolean GenerKPKUPlace(WierszTabeli rowKop, XKOP xkop)
        {
            Boolean ok = true;
            String linia, dane;
            String tabela = "PLACE";

            linia = "";
            // dane identifies the employee (surname, first name and rowKop columns 1 and 60) in
            // every log line written by this method.
            dane = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);
            try
            {
                // The rows are requested by passing PLACE columns 1 and 21 with the employee's
                // rowKop columns 1 and 60. A null result means there is nothing to import.
                WierszTabeli[] rows = ZwrocWierszeZTabeli(tabela, 1, 21, rowKop.ColS(1), rowKop.ColS(60), false);
                if (rows == null) return ok;
                foreach (WierszTabeli rowKph in rows)
                {
                    //Kadrowo płacowa Umowy o pracę Historia
                    KPKUPlace objKPKUPlace = new KPKUPlace();
                    // linia carries the source line number (column 0) into the log, so a failed
                    // row can be found in the source table.
                    linia = tabela + " -linia " + rowKph.ColS(0) + " ";
                    String kodWyb = "";
                    objKPKUPlace.nrEwid = xkop.nrEwid;
                    objKPKUPlace.typUmowy = '1';
                    objKPKUPlace.nrUmowy = rowKph.ColS(2);
                    // Rows whose contract number is "0" produce no record.
                    if (objKPKUPlace.nrUmowy == "0") continue;
                    objKPKUPlace.dataZmiany = rowKph.ColDD(7);
                    // Daj_KodSkladnika maps the source code in column 4 to the target component
                    // code. The second value it returns through kodWyb is not used here.
                    objKPKUPlace.kodSkladn = Daj_KodSkladnika(rowKph.ColS(4), out kodWyb);
                    objKPKUPlace.kodSklPodstawy = null;
                    objKPKUPlace.kwotaBazowa = rowKph.ColN(8);
                    objKPKUPlace.procPodstawy = rowKph.ColN(9);
                    //Data ważności kodu podstawy dla aktualnej kombinacji kodu składnika, kwoty bazowej i procentu podstawy
                    objKPKUPlace.dataWazn = rowKph.ColDDNull(6);
                    objKPKUPlace.kateg = rowKph.ColS(17);
                    ////Nazwa waluty - skrócony symbol występujący w tabeli 
                    objKPKUPlace.waluta = rowKph.ColS(13);
                    // An empty currency is filled with the currency that XSlSkPl holds for the
                    // component. If that lookup throws, for example because the code has no
                    // dictionary entry, "PLN" is used instead.
                    if (objKPKUPlace.waluta == "") //SU2
                    {
                        try
                        {
                            objKPKUPlace.waluta = XSlSkPl.DajObiekt(objKPKUPlace.kodSkladn).syWaluty;
                        }
                        catch
                        {
                            objKPKUPlace.waluta = "PLN";
                        }
                    }
                    objKPKUPlace.wartosc = rowKph.ColN(10);
                    objKPKUPlace.oper = oper;
                    objKPKUPlace.dataCzas = DateTime.Now;
                    try
                    {
                        // The existence check uses the key nrEwid, typUmowy, nrUmowy, dataZmiany
                        // and kodSkladn. An existing record is inserted again only when
                        // checkBoxDouble is checked, and that insert's result never reaches ok.
                        if (KPKUPlace.CzyIstnieje(objKPKUPlace.nrEwid, objKPKUPlace.typUmowy, objKPKUPlace.nrUmowy, objKPKUPlace.dataZmiany, objKPKUPlace.kodSkladn))
                        {
                            if (checkBoxDouble.Checked)
                                objKPKUPlace.Dopisz();
                        }
                        else
                        {
                            try
                            {
                                if (objKPKUPlace.dataZmiany.Value.Year < 2019)
                                    linia = linia ?? "";
                            }
                            catch
                            { }
                            // Dopisz is written before && ok so that it still runs after an
                            // earlier failure. Once ok is false it stays false.
                            ok = objKPKUPlace.Dopisz() && ok;
                        }
                    }
                    catch (Exception e2)
                    {
                        plikLog.WriteLine(DoBledu(tabela + " / KPKUPlace - Dopisz"));
                        plikLog.WriteLine("KPKUPlace - " + linia + " " + dane);
                        // The SQL Server duplicate-key text is replaced by a Polish message, so
                        // that a repeated import logs a readable line. All other messages pass
                        // through unchanged.
                        String msg = e2.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(msg);
                    }
                }
            }
            catch (Exception e)
            {
                // Reached when fetching the rows fails, or when something outside the inner try
                // fails, such as Daj_KodSkladnika or ColDD. Later rows of this employee are then
                // not imported.
                plikLog.WriteLine(DoBledu(tabela + " / KPKUPlace " + linia));
                plikLog.WriteLine(e.Message);
                ok = false;
            }

            return ok;
        }
        #endregion

        #region Generowanie KPAbsenc - absencja

        /// <summary>
        /// Imports the employee's ABSENCJE rows into KPAbsenc. A header row with detail rows in
        /// ROB_ROZABS becomes one record per detail row, and a header without details becomes a
        /// single record. Afterwards it recalculates the continuity dates of all absences of the
        /// employee.
        /// </summary>
        public Boolean GenerKPAbsenc(WierszTabeli rowKop, XKOP xkop)
        {
            DaneAbsencje daneAbs = new DaneAbsencje(baza);
            // cntrlAbs is used only in the final pass, where WyliczDatyCiaglasci computes the
            // continuity dates.
            CntrlAbsencje cntrlAbs = new CntrlAbsencje(upr, daneAbs);

            Boolean ok = true;
            String linia, dane;
            String tabela = "ABSENCJE";
            // lpM is the next absence number that this method hands out. It starts after the
            // highest number found in the source detail rows and is raised to the database's next
            // free number.
            Int32 lpM = 0, lp = 0, licz = 0;
            linia = "";
            dane = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

            string kodWyb_Absencji = "";
            try
            {
                //Lista poziomowy absencji
                WierszTabeli[] rowsAbs = ZwrocWierszeZTabeli(tabela, 1, 8, rowKop.ColS(1), rowKop.ColS(60), false);
                if (rowsAbs == null) return ok;
                    // Rebuilds the working table ROB_ROZABS from this employee's ROZABS rows,
                    // requested with column 15 as the sort argument. The detail lookups below read
                    // from this table.
                    UtworzTabele("ROZABS", ZwrocWierszeZTabeliSort("ROZABS", 1, 2, rowKop.ColS(1), rowKop.ColS(60), 15,0,0), "ROB_ROZABS");

                if (ds_TabeleMagic.Tables["ROB_ROZABS"] != null && ds_TabeleMagic.Tables["ROB_ROZABS"].Rows.Count > 0)
                {
                    // Takes column 15 of the last row in ROB_ROZABS, plus one. For example, a last
                    // value of 7 gives lpM = 8. A non-numeric value throws here and ends the whole
                    // employee through the outer catch.
                    lpM = Convert.ToInt32(ds_TabeleMagic.Tables["ROB_ROZABS"].Rows[ds_TabeleMagic.Tables["ROB_ROZABS"].Rows.Count - 1][15].ToString());
                    lpM++;
                }


                foreach (WierszTabeli row in rowsAbs)
                {
                    licz++;

                    // Absences starting before 2018 are skipped. A row with no start date is kept.
                    if (row.ColDDNull(2).HasValue && row.ColDDNull(2).Value.Year < 2018) continue;
                    //Kadrowo płacowa Absencje
                    KPAbsenc objKPAbs = new KPAbsenc();
                    linia = tabela + " -linia " + row.ColS(0) + " ";
                    objKPAbs.nrEwid = xkop.nrEwid;
                    objKPAbs.typUmowy = '1';
                    objKPAbs.nrUmowy = row.ColS(13);
                    if (objKPAbs.nrUmowy == "0") continue;
                    // The absence code is tried first as "A" plus source column 4. If that code is
                    // not in XSlSkPl, the mapped component code is tried. When neither exists, the
                    // row is skipped.
                    objKPAbs.kodAbsencji = "A" + row.ColS(4);
                    if (!XSlSkPl.CzyIstnieje(objKPAbs.kodAbsencji))
                    {
                        objKPAbs.kodAbsencji = Daj_KodSkladnika(row.ColS(4), out kodWyb_Absencji);
                        if (!XSlSkPl.CzyIstnieje(objKPAbs.kodAbsencji))
                            continue;
                    }

                    //Lista wierszowa absencji
                    WierszTabeli[] rowsAbsWier = ZwrocWierszeZTabeli("ROB_ROZABS", 4, 5, 6, row.ColS(4), row.ColS(2), row.ColS(3), false);
                    lp = KPAbsenc.DajKolejnyNumerAbsencji(objKPAbs.nrEwid.Value, objKPAbs.typUmowy.Value);
                    // lpM never falls below the database's next number. For example, lpM 8 and lp
                    // 12 give lpM 12, so new numbers do not collide with stored ones.
                    if (lpM == 0 || lpM < lp) lpM = lp; 
                    KPKUPiC kpkupic = KPKUPiC.DajObiekt('1', objKPAbs.nrEwid.Value, objKPAbs.nrUmowy);
                    if (kpkupic != null) objKPAbs.podstDodat = kpkupic.podstDodat;
                    objKPAbs.dataOd = row.ColDDNull(2);
                    if (objKPAbs.dataOd.HasValue && objKPAbs.dataOd.Value.Year == 2017) licz++;
                    objKPAbs.dataDo = row.ColDDNull(3);
                    // A header whose exact date range already exists for this employee and
                    // contract type is skipped as a whole. The check is skipped when either date
                    // is missing.
                    if (objKPAbs.dataOd.HasValue && objKPAbs.dataDo.HasValue)
                    {
                        if (KPAbsenc.CzyIstnieje(objKPAbs.typUmowy, objKPAbs.nrEwid, objKPAbs.dataOd.Value, objKPAbs.dataDo.Value))
                        {
                            continue;
                        }
                    }
                    objKPAbs.godzinowa = false;
                    objKPAbs.godzRozpocz = row.ColDD(2);
                    objKPAbs.godzZakoncz = row.ColDD(3);
                    objKPAbs.wyPrywatne = false;
                    objKPAbs.dniKalend = row.ColI(6);
                    objKPAbs.dniRobocze = row.ColI(7);
                    objKPAbs.godzRobocze = row.ColN(14);
                    objKPAbs.trybUdzielenia = '\0';
                    objKPAbs.opis10 = row.ColS(5);
                    // The source value "C" in column 5 sets zawiesza to 'T'. Any other value sets
                    // it to 'N'.
                    objKPAbs.zawiesza = row.ColS(5) == "C" ? 'T' : 'N';
                    try {
                        // Without both dates, .Value throws. The empty catch then leaves lLMMDD
                        // unset, and the row continues.
                        objKPAbs.lLMMDD = KPSTAZ_LMD(objKPAbs.dataOd.Value, objKPAbs.dataDo.Value);
                    }
                    catch
                    { }
                    objKPAbs.anulowanie = false;
                    objKPAbs.nrAbsAnul = 0;
                    objKPAbs.nrDokumentu = "";
                    objKPAbs.syDokumentu = "";
                    objKPAbs.wniosekAkceptacja = false;
                    objKPAbs.wniosekOperAkcept = "";
                    objKPAbs.oper = oper;
                    objKPAbs.dataCzas = DateTime.Now;
                    // Each detail row overwrites the dates, days and contract of the same objKPAbs
                    // object. Any field a detail row does not set keeps the header's or the
                    // previous detail's value.
                    if (rowsAbsWier != null && rowsAbsWier.Length > 0)
                    {
                        foreach (WierszTabeli rowsAbsWierSzcz in rowsAbsWier)
                        {
                            objKPAbs.dataOd = rowsAbsWierSzcz.ColDD(9);
                            objKPAbs.dataDo = rowsAbsWierSzcz.ColDD(10); ;
                            objKPAbs.dCiagOkresZas = rowsAbsWierSzcz.ColDDNull(16);
                            objKPAbs.dCiagPodstawy = rowsAbsWierSzcz.ColDDNull(14);
                            objKPAbs.godzRozpocz = rowsAbsWierSzcz.ColDD(9);
                            objKPAbs.godzZakoncz = rowsAbsWierSzcz.ColDD(10);
                            objKPAbs.dniKalend = rowsAbsWierSzcz.ColI(7);
                            objKPAbs.dniRobocze = rowsAbsWierSzcz.ColI(8);
                            objKPAbs.nrUmowy = rowsAbsWierSzcz.ColS(3);
                            try
                            {
                                // Hours are split in proportion to working days: header hours
                                // (column 14) × detail working days / header working days (column
                                // 7). For example, 40 × 3 / 5 = 24. A zero in column 7 throws, and
                                // godzRobocze keeps its previous value.
                                objKPAbs.godzRobocze = row.ColN(14) * (decimal)objKPAbs.dniRobocze.Value / (decimal)row.ColI(7);
                            }
                            catch { }
                            // The detail's own number (column 15) is used when it is positive.
                            // Otherwise the number from the previous detail or the object's
                            // default stays in place.
                            if (rowsAbsWierSzcz.ColI(15) > 0) objKPAbs.nrAbsencji = rowsAbsWierSzcz.ColI(15);
                            try
                            {
                                if (!KPAbsenc.CzyIstnieje(objKPAbs.typUmowy, objKPAbs.nrEwid, objKPAbs.dataOd.Value, objKPAbs.dataDo.Value))
                                {
                                    // If that absence number is already taken, the next number
                                    // from lpM is used, and lpM moves on by one.
                                    if (KPAbsenc.CzyIstnieje(objKPAbs.typUmowy, objKPAbs.nrEwid, objKPAbs.nrAbsencji))
                                        objKPAbs.nrAbsencji = lpM++;
                                    ok = objKPAbs.Dopisz() && ok;
                                }
                            }
                            catch (Exception e2)
                            {
                                plikLog.WriteLine(DoBledu(tabela + " / KPAbsenc - Dopisz"));
                                plikLog.WriteLine("KPAbsenc - " + linia + " " + dane);
                                String msg = e2.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                                plikLog.WriteLine(msg);
                            }
                        }
                    }
                    else
                    {
                        // A header without detail rows always gets a fresh number from lpM.
                        objKPAbs.nrAbsencji = lpM++;
                        try
                        {
                            // With a missing start or end date, .Value throws here, and the catch
                            // below logs the row without inserting it.
                            if (!KPAbsenc.CzyIstnieje(objKPAbs.typUmowy, objKPAbs.nrEwid, objKPAbs.dataOd.Value, objKPAbs.dataDo.Value))
                                ok = objKPAbs.Dopisz() && ok;
                        }
                        catch (Exception e2)
                        {
                            plikLog.WriteLine(DoBledu(tabela + " / KPAbsenc - Dopisz"));
                            plikLog.WriteLine("KPAbsenc - " + linia + " " + dane);
                            String msg = e2.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                            plikLog.WriteLine(msg);
                        }
                    }
                }

                // Przeliczenie dat ciągłości wszystkich absencji pracownika
                try
                {
                    DSImportMagicPom dsKpkd = new DSImportMagicPom();
                    // Loads every KPAbsenc row of this employee into a DSImportMagicPom data set,
                    // so that each absence can be recalculated and saved.
                    dsKpkd = (DSImportMagicPom)KPAbsenc.DajWszystkoNrEwidDataOdRosnaco(xkop.nrEwid, dsKpkd);
                    foreach (DSImportMagicPom.KPAbsencRow row in dsKpkd.KPAbsenc.Rows)
                    {
                        KPAbsenc kpa = KPAbsenc.DataRow2KPAbsenc(row);
                        DateTime? o1 = kpa.dCiagOkresZas;
                        DateTime? o2 = kpa.dCiagPodstawy;
                        // WyliczDatyCiaglasci computes both continuity dates. Dates already stored
                        // with a year after 1900 are put back afterwards, so only missing or
                        // placeholder dates take the computed values.
                        cntrlAbs.WyliczDatyCiaglasci(kpa);
                        if (o1.HasValue && o1.Value.Year > 1900) kpa.dCiagOkresZas = o1;
                        if (o2.HasValue && o2.Value.Year > 1900) kpa.dCiagPodstawy = o2;
                        kpa.Modyfikuj();
                    }
                }
                catch(Exception e2)
                {
                    // A failure in the recalculation is logged but leaves ok unchanged. Absences
                    // saved before the failure keep their new dates.
                    plikLog.WriteLine(DoBledu(tabela + " / KPAbsenc - Modyfikuj (Data ciagłości)"));
                    plikLog.WriteLine(e2.Message);
                }
            }
            catch (Exception e)
            {
                plikLog.WriteLine(DoBledu(tabela + " / KPAbsenc " + linia));
                plikLog.WriteLine(e.Message);
                ok = false;
            }
            return ok;
        }
        #endregion

        #region Generowanie KPLimityAbs - Limity absencji

        /// <summary>
        /// Imports the employee's UURLOP leave-limit rows into KPLimityAbsPrac. For a qualifying
        /// row it can write up to three entries: the main limit, a "BO" entry for leave carried
        /// over from earlier years, and a "WE" entry for paid-out leave equivalent. lpZapisu tells
        /// these entries apart.
        /// </summary>
        public Boolean GenerKPLimityAbsPrac(WierszTabeli rowKop, XKOP xkop)
        {
            Boolean ok = true;
            String linia, dane;
            String tabela = "UURLOP";
            linia = "";
            dane = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);
            try
            {
                WierszTabeli[] rows = ZwrocWierszeZTabeliSort(tabela, 1, 2, rowKop.ColS(1), rowKop.ColS(60),3,0,0);
                if (rows == null) return ok;
                // maxrok is the year (column 3) of the last returned row. Rows more than two years
                // older are skipped: with maxrok 2021, the years 2019, 2020 and 2021 are kept.
                Int32 maxrok = rows[rows.Length - 1].ColI(3);
                foreach (WierszTabeli rowNankua in rows)
                {
                    // The counter restarts for each source row. The main entry therefore gets 1,
                    // and BO and WE take the following numbers.
                    Int32 lpZapisu = 1;

                    if (rowNankua.ColI(3) < maxrok-2) continue;

                    //Kadrowo płacowa Nieobecności za urlopy
                    KPLimityAbsPrac objKPLimPr = new KPLimityAbsPrac();
                    linia = tabela + " -linia " + rowNankua.ColS(0) + " ";
                    objKPLimPr.nrEwid = xkop.nrEwid;
                    objKPLimPr.typUmowy = '1';
                    objKPLimPr.nrUmowy = rowNankua.ColS(6);
                    if (objKPLimPr.nrUmowy == "0") continue;
                    objKPLimPr.rok = rowNankua.ColI(3);
                    // A row without a leave code in column 4 is skipped. Otherwise the code is "A"
                    // plus column 4.
                    if (rowNankua.ColS(4) != "")
                        objKPLimPr.kodSkl = "A" + rowNankua.ColS(4);
                    else continue;

                    KPKUPiC kpkupic = KPKUPiC.DajObiekt('1', objKPLimPr.nrEwid, objKPLimPr.nrUmowy);
                    // A row whose contract has no KPKUPiC record is logged, skipped and makes the
                    // result false, and the remaining rows of the employee are still imported.
                    if (kpkupic == null)
                    {
                        plikLog.WriteLine(DoBledu(tabela + " / KPLimityAbsPrac " + linia + " " + dane));
                        ok = false;
                        continue;
                    }
                    objKPLimPr.podstDodat = kpkupic.podstDodat;
                    DateTime dataUprawn = rowNankua.ColDD(5);
                    objKPLimPr.dataUprawn = dataUprawn;
                    objKPLimPr.lpZapisu = lpZapisu++;
                    // If the main entry already exists under this full key, the row is skipped,
                    // and no BO or WE entry is written for it either.
                    if (KPLimityAbsPrac.CzyIstnieje(objKPLimPr.nrEwid, objKPLimPr.rok, objKPLimPr.typUmowy, objKPLimPr.podstDodat, objKPLimPr.kodSkl, objKPLimPr.dataUprawn, objKPLimPr.lpZapisu))
                    {
                        continue;
                    }

                    KPKHP kphhp = KPKHP.DajObiekt((Int32)objKPLimPr.nrEwid, '1', objKPLimPr.nrUmowy, dataUprawn);
                    // akcja3 is "U" followed by the change type of the KPKHP record that matches
                    // the contract and entitlement date. With no such record, akcja3 is "ST".
                    string akcja3 = kphhp != null ? "U"+kphhp.typZmiany.ToString() :  "ST";

                    // The contract end date counts only when its year is after 1900. Otherwise the
                    // end of the entitlement year is used.
                    DateTime odDo = kpkupic.dataUmowyDo.Year > 1900 ? kpkupic.dataUmowyDo : EoY(dataUprawn.Year);
                    Int32 Dmr = DateTime.Compare(odDo, EoY(dataUprawn.Year));

                    // odDoR is the earlier of odDo and the year end. For example, a contract
                    // ending 2019-06-30 with entitlement in 2019 gives 2019-06-30.
                    DateTime odDoR = Dmr < 0 ? odDo : EoY(dataUprawn.Year);

                    Int32 LAE = 1;
                    Int32 MED = 1;
                    Decimal WNE;
                    WNE = 0;
                    String cEtat = rowNankua.ColS(7);
                    if (cEtat == "011000" || cEtat == "022022") cEtat = "001001"; // UWAGA - EDYCJA WSZECHMOCNA !!!
                    // The six-character grade is read as numerator and denominator. For example,
                    // "001002" gives LAE 1 and MED 2, so 26 days in column 9 give WNE 13. An empty
                    // or non-numeric grade, or a zero denominator, leaves WNE at 0.
                    if (Int32.TryParse((cEtat + "      ").Substring(0,3), out LAE) && Int32.TryParse((cEtat + "      ").Substring(3), out MED) && MED>0)
                    {
                        WNE = rowNankua.ColN(9) * ((Decimal)LAE / MED);
                    }

                    // The hour limit is (column 13 + column 18) read as hours:minutes, multiplied
                    // by the daily norm in column 26, plus column 22. It is then stored back in
                    // the source format through InfraSqlHM.
                    XKP.StrukturyDanychKP.WymiarCzasuHMS godzPrz = 
                        XKP.StrukturyDanychKP.WymiarCzasuHMS.FromInfraSqlHM(rowNankua.ColN(13)) +
                        XKP.StrukturyDanychKP.WymiarCzasuHMS.FromInfraSqlHM(rowNankua.ColN(18));
                    XKP.StrukturyDanychKP.WymiarCzasuHMS limGodz = 
                        godzPrz * XKP.StrukturyDanychKP.WymiarCzasuHMS.FromInfraSqlHM(rowNankua.ColN(26));
                    XKP.StrukturyDanychKP.WymiarCzasuHMS limGodzW =
                        limGodz + XKP.StrukturyDanychKP.WymiarCzasuHMS.FromInfraSqlHM(rowNankua.ColN(22));

                    objKPLimPr.akcja3 = akcja3;

                    String cWym = rowNankua.ColS(7, true).PadRight(6);
                    // The grade is padded to six characters and split into three and three. For
                    // example, "001002" becomes "001/002".
                    objKPLimPr.wymEtatu = cWym.Substring(0, 3) + "/" + cWym.Substring(3);

                    objKPLimPr.normaDob = rowNankua.ColN(26);
                    // A "UZ" entry gets no accrued seniority entitlement.
                    objKPLimPr.wymNabytyStaz = akcja3 != "UZ" ? rowNankua.ColN(9) : 0;
                    objKPLimPr.wymNabytyStazEtat = akcja3 != "UZ" ? WNE : 0;

                    switch (akcja3)
                    {
                        case "UU":
                            objKPLimPr.opis = "Umowa";
                            break;
                        case "UA":
                            objKPLimPr.opis = "Aneks - zmiana etatu";
                            break;
                        case "UZ":
                            objKPLimPr.opis = "Zakończenie";
                            break;
                        case "ST":
                            objKPLimPr.opis = "Staż";
                            break;
                        default:
                            objKPLimPr.opis = "";
                            break;
                    }

                    // Months are the days from dataUprawn to odDoR divided by 31 and rounded up.
                    // For example, 2019-01-01 to 2019-06-30 is 180 days, and 180 / 31 = 5.8,
                    // giving 6.
                    objKPLimPr.ilMcyZatrudn = Int32.Parse(decimal.Ceiling((decimal)odDoR.Subtract(dataUprawn).TotalDays / 31).ToString());
                    objKPLimPr.wymPrzysPropDni = akcja3 != "UZ" ? rowNankua.ColI(10) : 0;
                    // For example, 26 days in column 10, minus 4 and 2 in columns 13 and 18, gives
                    // limitDni 20.
                    objKPLimPr.limitDni = rowNankua.ColN(10) - (rowNankua.ColN(13) + rowNankua.ColN(18));
                    objKPLimPr.limitGodz = limGodzW.InfraSqlHM;
                    // Leave on request is copied only for "UU" entries, or when the entitlement
                    // starts on 1 January of the limit year.
                    objKPLimPr.limitNaZadanie = akcja3 == "UU" || dataUprawn == BoY((Int32)objKPLimPr.rok) ? rowNankua.ColN(11) : 0;
                    objKPLimPr.zapisOperatora = true;
                    objKPLimPr.czyProporcja = xkop.status != "U";
                    objKPLimPr.oper = oper;
                    objKPLimPr.dataCzas = DateTime.Now;
                    try
                    {
                        // Entries with an entitlement date before 2019 are not written. Because
                        // continue is used, the BO and WE entries of that row are skipped as well.
                        if (objKPLimPr.dataUprawn.Year < 2019)
                        {
                            continue;
                        }
                        ok = objKPLimPr.Dopisz() && ok;
                    }
                    catch (Exception e2)
                    {
                        plikLog.WriteLine(DoBledu(tabela + " / KPLimityAbsPrac - Dopisz"));
                        plikLog.WriteLine("KPLimityAbsPrac - " + linia + " " + dane);
                        String msg = e2.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(msg);
                    }
                    // A BO entry is added only when the entitlement starts on 1 January of the
                    // row's year and the contract began in an earlier year.
                    if (dataUprawn == BoY(rowNankua.ColI(3)) && kpkupic.dataUmowyOd.Year < dataUprawn.Year)
                    {
                        // 1.01 -> BO
                        KPLimityAbsPrac objKPLimPrBO = new KPLimityAbsPrac();
                        // objKPLimPrBO refers to the same object as the main entry. It therefore
                        // keeps nrEwid, rok, kodSkl, podstDodat and dataUprawn, and the WE entry
                        // below starts from these BO values.
                        objKPLimPrBO = objKPLimPr;
                        objKPLimPrBO.akcja3 = "BO";
                        objKPLimPrBO.wymEtatu = "";
                        objKPLimPrBO.normaDob = 0;
                        objKPLimPrBO.wymNabytyStaz = 0;
                        objKPLimPrBO.wymNabytyStazEtat = 0;
                        objKPLimPrBO.opis = "Urlop zaległy";
                        objKPLimPrBO.ilMcyZatrudn = 0;
                        objKPLimPrBO.wymPrzysPropDni = 0;
                        // The BO entry takes its day and hour limits from columns 14 and 24.
                        objKPLimPrBO.limitDni = rowNankua.ColN(14);
                        objKPLimPrBO.limitGodz = rowNankua.ColN(24);
                        objKPLimPrBO.limitNaZadanie = 0;
                        objKPLimPrBO.zapisOperatora = true;
                        objKPLimPrBO.czyProporcja = false;
                        objKPLimPrBO.lpZapisu = lpZapisu++;
                        try
                        {
                            if (KPLimityAbsPrac.CzyIstnieje(objKPLimPrBO.nrEwid, objKPLimPrBO.rok, objKPLimPrBO.typUmowy, objKPLimPrBO.podstDodat, objKPLimPrBO.kodSkl, objKPLimPrBO.dataUprawn, objKPLimPrBO.lpZapisu))
                            {
                                if (checkBoxDouble.Checked)
                                    objKPLimPrBO.Dopisz();
                            }
                            else ok = objKPLimPrBO.Dopisz() && ok;
                        }
                        catch (Exception e2)
                        {
                            plikLog.WriteLine(DoBledu(tabela + " / KPLimityAbsPrac - Dopisz(BO)"));
                            plikLog.WriteLine("KPLimityAbsPrac - " + linia + " " + dane);
                            String msg = e2.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                            plikLog.WriteLine(msg);
                        }

                    }
                    // A WE entry is written only when column 25 holds a positive hour value.
                    if (rowNankua.ColN(25) > 0)
                    {
                        KPLimityAbsPrac objKPLimPrWE = new KPLimityAbsPrac();
                        objKPLimPrWE = objKPLimPr;
                        objKPLimPrWE.podstDodat = 'P';
                        // The WE entry is keyed on the contract's end date with podstDodat 'P', so
                        // its existence check differs from the main entry's check.
                        objKPLimPrWE.dataUprawn = kpkupic.dataZakoncz;
                        objKPLimPrWE.akcja3 = "WE";
                        objKPLimPrWE.normaDob = rowNankua.ColN(8);
                        objKPLimPrWE.wymNabytyStaz = 0;
                        objKPLimPrWE.wymNabytyStazEtat = 0;
                        objKPLimPrWE.opis = "Wypłata ekwiwalentu";
                        objKPLimPrWE.ilMcyZatrudn = 0;
                        objKPLimPrWE.wymPrzysPropDni = 0;
                        objKPLimPrWE.limitDni = rowNankua.ColN(19);
                        objKPLimPrWE.limitGodz = rowNankua.ColN(25);
                        objKPLimPrWE.limitNaZadanie = 0;
                        objKPLimPrWE.zapisOperatora = true;
                        objKPLimPrWE.czyProporcja = false;
                        objKPLimPrWE.lpZapisu = lpZapisu++;
                        try
                        {
                            if (KPLimityAbsPrac.CzyIstnieje(objKPLimPrWE.nrEwid, objKPLimPrWE.rok, objKPLimPrWE.typUmowy, objKPLimPrWE.podstDodat, objKPLimPrWE.kodSkl, objKPLimPrWE.dataUprawn, objKPLimPrWE.lpZapisu))
                            {
                                if (checkBoxDouble.Checked)
                                    objKPLimPrWE.Dopisz();
                            }
                            else ok = objKPLimPrWE.Dopisz() && ok;
                        }
                        catch (Exception e2)
                        {
                            plikLog.WriteLine(DoBledu(tabela + " / KPLimityAbsPrac - Dopisz(WE)"));
                            plikLog.WriteLine("KPLimityAbsPrac - " + linia + " " + dane);
                            String msg = e2.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                            plikLog.WriteLine(msg);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                plikLog.WriteLine(DoBledu(tabela + " / KPLimityAbsPrac " + linia));
                plikLog.WriteLine(e.Message);
                ok = false;
            }

            return ok;
        }
        #endregion

        /// <summary>
        /// Imports the employee's PRACLP payroll rows from 2019 onward into KPWyplatyOsoby, then
        /// passes each row to GenerKPWyplatySkladniki to import its components. Failed lists are
        /// recorded in the in-memory table BRAKLP.
        /// </summary>
        public Boolean GenerKPWyplatyOsoby(WierszTabeli rowKop, XKOP xkop)
        {
            Boolean ok = true;
            String linia, dane;
            String tabela = "PRACLP";
            Int32 i = 0;

            linia = "";
            dane = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);
            try
            {
                //Detale list płac
                WierszTabeli[] rows = ZwrocWierszeZTabeli(tabela, 4, 5, rowKop.ColS(1), rowKop.ColS(60), false);
                if (rows == null) return ok;
                dane = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);
                // Rebuilds the working table ROB_WYPLUM from this employee's WYPLUM rows before
                // the payroll rows are processed.
                UtworzTabele("WYPLUM", ZwrocWierszeZTabeli("WYPLUM", 1, 2, rowKop.ColS(1), rowKop.ColS(60), false), "ROB_WYPLUM");
                foreach (WierszTabeli rowPracLp in rows)
                {
                    i++;
                    dane = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);
                    //Kadrowo płacowa Wypłaty do osób
                    KPWyplatyOsoby objKPWyplOsoby = new KPWyplatyOsoby();

                    linia = tabela + " -linia " + rowPracLp.ColS(0);

                    // The period is looked up for the first day of the payroll month (year in
                    // column 1, month in column 2) and kept in the field xokresBiezacyKP. An
                    // invalid month throws, and the outer catch ends the employee.
                    xokresBiezacyKP = XOkresy.DajOkresDlaDaty(new DateTime(rowPracLp.ColI(1), rowPracLp.ColI(2), 1), true);
                    objKPWyplOsoby.okresO = (rowPracLp.ColI(1) >= vRokBiezacy && (rowPracLp.ColI(2) >= vMcStart || rowPracLp.ColI(1) != vRokBiezacy)) ? (Int32)xokresBiezacyKP.okresO : 0;
                    objKPWyplOsoby.okresO = (Int32)xokresBiezacyKP.okresO;
                    objKPWyplOsoby.rejestrLP = 'P';
                    objKPWyplOsoby.rokObrach = rowPracLp.ColI(1);
                    objKPWyplOsoby.mcObrach = rowPracLp.ColI(2);
                    if (objKPWyplOsoby.rokObrach < 2019)
                    {
                        continue;
                    }

                    objKPWyplOsoby.nrListy = rowPracLp.ColI(3);
                    objKPWyplOsoby.nrEwid = xkop.nrEwid;
                    objKPWyplOsoby.nrUmowyWyplaty = rowPracLp.ColS(6);
                    objKPWyplOsoby.typUmowy = '1';
                    // If the header already exists, it is not written again. Only its components
                    // are generated, with no contract object.
                    if (KPWyplatyOsoby.CzyIstnieje(objKPWyplOsoby.okresO.Value, objKPWyplOsoby.rejestrLP.Value, objKPWyplOsoby.rokObrach.Value, objKPWyplOsoby.mcObrach.Value, objKPWyplOsoby.nrListy.Value, objKPWyplOsoby.nrEwid.Value, objKPWyplOsoby.nrUmowyWyplaty, objKPWyplOsoby.typUmowy.Value))
                    {
                        ok = GenerKPWyplatySkladniki(rowKop, xkop, rowPracLp, null, objKPWyplOsoby.okresO.Value) && ok;
                    }
                    else
                    {
                        objKPWyplOsoby.miejsceWypl = rowPracLp.ColS(7);
                        objKPWyplOsoby.zaklad = rowPracLp.ColS(13);
                        objKPWyplOsoby.komorka = rowPracLp.ColS(14);
                        objKPWyplOsoby.nrDefSO = 1;
                        // The position number comes from Daj_LpPozSO for the period, the payroll
                        // month and columns 13, 14 and 15.
                        objKPWyplOsoby.lpPozSO = Convert.ToInt32(Daj_LpPozSO(objKPWyplOsoby.okresO.Value, rowPracLp.ColI(1), rowPracLp.ColI(2), rowPracLp.ColS(13), rowPracLp.ColS(14), rowPracLp.ColS(15)));
                        objKPWyplOsoby.etap = "";
                        objKPWyplOsoby.nazwiskoImie = xkop.nazwisko + " " + xkop.imie1;
                        objKPWyplOsoby.oper = oper;
                        objKPWyplOsoby.dataCzas = DateTime.Now;
                        KPKUPiC objKPKUPIC = KPKUPiC.DajObiekt('1', objKPWyplOsoby.nrEwid.Value, objKPWyplOsoby.nrUmowyWyplaty);
                        try
                        {
                            // With no contract, a note is added to dane and the following line
                            // throws. The catch then logs the row, and podsDodat stays unset. The
                            // note later keeps the list out of BRAKLP.
                            if (objKPKUPIC == null)
                                dane = dane + " Brak umowy w KPKUPIC - nrEwid = " + objKPWyplOsoby.nrEwid.Value + " nrUmowy = " + objKPWyplOsoby.nrUmowyWyplaty + " typumowy = 1 Rok/mc= " + objKPWyplOsoby.rokObrach + "/" + objKPWyplOsoby.mcObrach;

                            objKPWyplOsoby.podsDodat = objKPKUPIC.podstDodat;
                        }
                        catch (Exception e2)
                        {
                            plikLog.WriteLine(DoBledu(tabela + " / KPWyplatyOsoby " + linia + " " + dane));
                            plikLog.WriteLine(e2.Message);
                        }
                        // The year, month and list number go in front of linia, so the log names
                        // the payroll list.
                        linia = "Rok: " + objKPWyplOsoby.rokObrach.Value + " Mc: " + objKPWyplOsoby.mcObrach.Value + " Lista: " + objKPWyplOsoby.nrListy.Value + System.Environment.NewLine + linia;
                        try
                        {
                            if (KPWyplatyOsoby.CzyIstnieje(objKPWyplOsoby.okresO.Value, objKPWyplOsoby.rejestrLP.Value, objKPWyplOsoby.rokObrach.Value, objKPWyplOsoby.mcObrach.Value, objKPWyplOsoby.nrListy.Value, objKPWyplOsoby.nrEwid.Value, objKPWyplOsoby.nrUmowyWyplaty, objKPWyplOsoby.typUmowy.Value))
                            {
                                if (checkBoxDouble.Checked)
                                    objKPWyplOsoby.Dopisz();
                            }
                            else ok = objKPWyplOsoby.Dopisz() && ok;
                            // Components are generated after the header insert, whether the header
                            // was new or inserted again. If Dopisz throws, this call does not run.
                            ok = GenerKPWyplatySkladniki(rowKop, xkop, rowPracLp, objKPKUPIC, objKPWyplOsoby.okresO.Value) && ok;
                        }
                        catch (Exception e2)
                        {
                            plikLog.WriteLine(DoBledu(tabela + " / KPWyplatyOsoby - Dopisz"));
                            plikLog.WriteLine("KPWyplatyOsoby - " + linia + " " + dane);
                            String msg = e2.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                            plikLog.WriteLine(msg);
                            // Each failed list (year, month and list number) is added to BRAKLP
                            // once, using the same lookup to avoid duplicates. Failures caused by
                            // a missing contract are left out.
                            if (!dane.Contains("Brak umowy w KPKUPIC"))
                            {
                                String tabela2 = "BRAKLP";
                                Int32 wers2 = 0, kol2 = 1, kol3 = 2;
                                WierszTabeli[] rows2 = ZwrocWierszeZTabeli(tabela2, wers2, kol2, kol3, objKPWyplOsoby.rokObrach.Value.ToString(), objKPWyplOsoby.mcObrach.Value.ToString(), objKPWyplOsoby.nrListy.Value.ToString(), false);
                                if (rows2 == null)
                                {
                                    DataRow wiersz = ds_TabeleMagic.Tables["BRAKLP"].NewRow();
                                    wiersz[0] = objKPWyplOsoby.rokObrach.Value.ToString();
                                    wiersz[1] = objKPWyplOsoby.mcObrach.Value.ToString();
                                    wiersz[2] = objKPWyplOsoby.nrListy.Value.ToString();
                                    ds_TabeleMagic.Tables["BRAKLP"].Rows.Add(wiersz);
                                }
                            }



                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Reached when fetching or building the tables fails, or when an error occurs
                // outside the row-level try blocks. The remaining payroll rows of the employee are
                // then skipped.
                plikLog.WriteLine(DoBledu(tabela + " / KPWyplatyOsoby " + linia + " " + dane));
                plikLog.WriteLine(e.Message);
                ok = false;
            }

            return ok;
        }

    }
}
