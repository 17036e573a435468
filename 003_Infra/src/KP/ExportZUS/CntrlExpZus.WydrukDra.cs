/*
 * Builds the working RobRCZA table of the DSExportZus dataset for the DRA printout. It starts from
 * the civil-law contract rows in KPKUPiCUZUS and the payroll lists of the start month. For each
 * contract it decides whether it counts for the period and reads contribution rate records for OZ,
 * OC, OE, OR, OW, O1 and O2. Variant '1' then fills one row per person and code for the month,
 * while other variants fill rows per payroll list. Afterwards variant '3' adds payout component
 * amounts, variant '2' removes lists whose contributions sum to zero, and variants other than '1'
 * can add FEP amounts. All steps share the ds dataset and find rows by the RobRCZA key, so the
 * order of the regions matters.
 */
using Infra.Narzedzia;
using Infra.KP.Dziedzinowa;
using Infra.KP.ListaPlac;
using Infra.KP.Slowniki;
using System.Linq;
using Infra;
using Infra.Formy;
using Infra.XInfra.XKP;
using Infra.Typy;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using System.Windows.Forms;
namespace Infra.KP.ExportZUS
{
    #region CntrlExpZus
    internal partial class CntrlExpZus
    {
        #region private bool KPEXPZUS_DRUK_DRA(string parSyZak, DateTime parOkresOd, DateTime parOkresDo, char parWariant, bool parWgMiesiaca, bool parKwotyNal, out bool czyFEP)  // Wydruk DRA
        /// <summary>
        /// Returns true when no exception escapes, and czyFEP tells the caller whether FEP amounts
        /// were added. An empty parSyZak disables the zaklad filter. parWariant selects the filling
        /// mode ('1', '2' or '3'). parWgMiesiaca picks which of the two loaders fetches the lists.
        /// parKwotyNal matters only for WyplatyWypadkowe in variant '3'. For list selection only
        /// the year and month of parOkresOd are used, and parOkresDo limits which contracts are
        /// loaded.
        /// </summary>
        private bool KPEXPZUS_DRUK_DRA(string parSyZak, DateTime parOkresOd, DateTime parOkresDo, char parWariant,
                                       bool parWgMiesiaca, bool parKwotyNal, out bool czyFEP)
        {
            // Holds the NrEwid of the contract being processed; it is used as the person key in
            // every lookup and new row of one iteration.
            int vNrEwid;
            // Person record loaded per contract; its nazwisko and imie1 are copied into every
            // RobRCZA row built for that contract.
            XKOP XKOpDok = null;

            String kodUbZusZlecenie = "300000";
            // Also stored in the kodZusUMZAK field, so other members of the partial class can read
            // the same code after this call.
            kodZusUMZAK = kodUbZusZlecenie;

            int miesiacOd_I = parOkresOd.Month;
            int miesiacDo_I = parOkresDo.Month;
            int rokOd_I = parOkresOd.Year;
            int rokDdo_I = parOkresDo.Year;

            // Keyed by NrListy_RRML, holding the summed _Pl and _Ub amounts of all rows built for
            // one list; it is filled only outside variant '3' and read in region 5 for variant
            // '2'.
            Dictionary<string, decimal> slPodzial = 
                new Dictionary<string, decimal>();

            // Assigned before the try block so the out parameter is defined on every path,
            // including when an exception propagates.
            czyFEP = false;

            try
            {
                #region Wstępne

                // czyszczenie
                ds.KPKUPiCUZUS.Clear();
                // Emptying the working tables keeps rows from a previous call out of the FindBy
                // lookups that decide whether a row is added or merged.
                ds.RobRCZA.Clear();
                ds.KPWyplatyRejestr.Clear();
                ds.KpWyplatySkladniki.Clear();

                // Commits the clears so the tables start this run with no pending changes.
                ds.AcceptChanges();

                DateTime dNajdawniejszaDatazakonczeniaUmowyPrzedData = KPKUPiC.DajNajdawniejszaDateZakonczeniaUmowyPrzedData(parOkresOd);

                // Fills ds.KPKUPiCUZUS with the contracts up to parOkresDo; region 4 iterates
                // exactly this table.
                KPKUPiCUZUS.DajUmowyZaOkresDo_ExportZusRaportyRCA2(ds, parOkresDo, false);

                #endregion

                #region 1.Pobieranie stawek zaokrąglonych dla wszystkich składek UB

                KPSlSklZUS slOpodMaxOz = new KPSlSklZUS();
                KPSlSklZUS slOpodMaxOc = new KPSlSklZUS();
                KPSlSklZUS slOpodMaxOe = new KPSlSklZUS();
                KPSlSklZUS slOpodMaxOr = new KPSlSklZUS();
                KPSlSklZUS slOpodMaxOw = new KPSlSklZUS();
                KPSlSklZUS slOpodMaxO1=new KPSlSklZUS();
                KPSlSklZUS slOpodMaxO2=new KPSlSklZUS();                

                #endregion

                #region 2.Pobieranie listy list na wypłaty 

                // Both branches load the 'P' and 'C' registers for parOkresOd's year and month
                // into ds.KPWyplatyRejestr; the _McObrach loader is used when parWgMiesiaca is
                // true.
                if (!parWgMiesiaca)
                {
                    KPWyplatyRejestr.DajListyPlacDlaRejestruMcaWyplatyBezListy0RCA('P', new RokMiesiac(parOkresOd.Year, parOkresOd.Month), ds.KPWyplatyRejestr);
                    KPWyplatyRejestr.DajListyPlacDlaRejestruMcaWyplatyBezListy0RCA('C', new RokMiesiac(parOkresOd.Year, parOkresOd.Month), ds.KPWyplatyRejestr);
                }
                else
                {
                    KPWyplatyRejestr.DajListyPlacDlaRejestruMcaWyplatyBezListy0RCA_McObrach('P', new RokMiesiac(parOkresOd.Year, parOkresOd.Month), ds.KPWyplatyRejestr);
                    KPWyplatyRejestr.DajListyPlacDlaRejestruMcaWyplatyBezListy0RCA_McObrach('C', new RokMiesiac(parOkresOd.Year, parOkresOd.Month), ds.KPWyplatyRejestr);
                }
                //Dopisz ewentualne brakujace
                if (ds.KPWyplatyRejestr.Count > 0)
                {
                    // Called only when at least one list was loaded, so it is skipped when there
                    // are no lists.
                    DopiszBrakujaceOsobyWystepujaceNaListach(false);
                }

                #endregion

                #region 3.Ustawienia dla kwot należnych

                String kodySkRachZlec = "";
                String kodySkladnikaPodstZlec = "";
                // Splitting an empty string gives a one-element array; in variant '3' it is
                // replaced only if the fetched codes are non-empty, so otherwise region 5 queries
                // with that single empty code.
                String[] kodySkladnikowZlec = kodySkRachZlec.Split(',');

                if (parWariant == '3')
                {
                    // Umowy zlecenie
                    kodySkRachZlec = Infra.XInfra.XSlSkPl.DajKodySkladnikow("Z", "200", "330").TrimStart(',');
                    if (kodySkRachZlec.Length > 0)
                        kodySkladnikowZlec = kodySkRachZlec.Split(',');

                    // Składnik podstawowy umowy zlecenie
                    kodySkladnikaPodstZlec = Infra.XInfra.XSlSkPl.DajKodySkladnikow("Z", "314", "314").TrimStart(',');
                }

                bool akcjaRCA_UZlec = false;

                #endregion

                #region 4.Analiza dla wszystkich umów cywilnoprawnych

                // Contracts that ended before parOkresOd must first prove a payout in the loaded
                // lists or the month; all others go straight to the zaklad filter and rate lookup.
                foreach (DSExportZus.KPKUPiCUZUSRow rowKPKupicUZus in ds.KPKUPiCUZUS)
                {
                    akcjaRCA_UZlec = false;
                    vNrEwid = rowKPKupicUZus.NrEwid;
                    
                    if (rowKPKupicUZus.NrEwid == 7)
                        rowKPKupicUZus.NrEwid = 7;

                    if (rowKPKupicUZus.NrEwid == 59)
                        rowKPKupicUZus.NrEwid = 59;

                    // A contract with no OkresDo, or one ending on or after parOkresOd, bypasses
                    // the whole payout check.
                    if (rowKPKupicUZus.IsOkresDoNull() == false)
                    {
                        if (rowKPKupicUZus.OkresDo < parOkresOd)
                        {
                            DataTable dtkpwosob;

                            #region Najpierw sprawdź rejestry list wypłat

                            bool tmpOsobaByla = false;
                            // Contract type "1" corresponds to register 'P', and every other type
                            // to register 'C'; lists of the other register are skipped.
                            string tmpRejestrLP = rowKPKupicUZus.TypUmowy == "1" ? "P" : "C";

                            foreach (DSExportZus.KPWyplatyRejestrRow rowKPWyplatyRejest in ds.KPWyplatyRejestr)
                            {
                                if (rowKPWyplatyRejest.RejestrLP != tmpRejestrLP)
                                    continue;

                                // Payout rows of this person on this one list, read from storage
                                // rather than from the dataset.
                                dtkpwosob =
                                    KPWyplatyOsoby.DajWierszeRejestrRokMcNrEwidNrListy(
                                        rowKPWyplatyRejest.RejestrLP[0],
                                        rowKPWyplatyRejest.RokObrach,
                                        rowKPWyplatyRejest.McObrach, rowKPKupicUZus.NrEwid, rowKPWyplatyRejest.NrListy);

                                if (dtkpwosob.Rows.Count > 0)
                                {
                                    // For type "1", any payout row of the person is enough. For
                                    // other types the row must carry this contract's number.
                                    if (rowKPKupicUZus.TypUmowy == "1")
                                        tmpOsobaByla = true;
                                    else
                                    {
                                        var result =
                                            from data in dtkpwosob.AsEnumerable()
                                            where KPWyplatyOsoby.DataRow2KPWyplatyOsoby(data).nrUmowyWyplaty == rowKPKupicUZus.NrUmowy
                                            select data;

                                        tmpOsobaByla = result.Count() > 0 ? true : false;

                                        if (tmpOsobaByla == false)
                                        {
                                            // Checks whether the first payout row belongs to
                                            // another contract that is also in ds.KPKUPiCUZUS.
                                            var resultUmowy =
                                                from data in ds.KPKUPiCUZUS
                                                where data.NrUmowy == dtkpwosob.Rows[0]["NrUmowyWyplaty"].ToString()
                                                select data;

                                            if (resultUmowy.Count() > 0)
                                            {
                                                // Jezeli wystepuje to nie warto w ogole sie tym martwic, gdyz obslugiwac  
                                                // bedzie to wybron obslugujacy kontrahentow
                                                break;
                                            }

                                            // Szukaj wszystkich dokumentow
                                            tmpOsobaByla = KPKUPiCUZUS.DajWierszeNrEwid(
                                                rowKPKupicUZus.TypUmowy[0],
                                                vNrEwid,
                                                dtkpwosob.Rows[0]["NrUmowyWyplaty"].ToString(), true).Rows.Count > 0;
                                        }
                                    }

                                    // Stops scanning lists as soon as one proves a payout for this
                                    // contract.
                                    if (tmpOsobaByla)
                                        break;
                                }
                            }

                            #endregion

                            #region Potem sprawdź wypłaty za miesiąc okresu

                            // Fallback that searches all payout rows of the person in the register
                            // for parOkresOd's month, not tied to any loaded list.
                            if (tmpOsobaByla == false)
                            {
                                dtkpwosob = KPWyplatyOsoby.DajWierszeRejestrRokMcNrEwid((rowKPKupicUZus.TypUmowy == "1" ? 'P' : 'C'), parOkresOd.Year, parOkresOd.Month, rowKPKupicUZus.NrEwid);

                                if (dtkpwosob.Rows.Count > 0)
                                {
                                    if (rowKPKupicUZus.TypUmowy == "1")
                                        tmpOsobaByla = true;
                                    else
                                    {
                                        var result =
                                            from data in dtkpwosob.AsEnumerable()
                                            where KPWyplatyOsoby.DataRow2KPWyplatyOsoby(data).nrUmowyWyplaty == rowKPKupicUZus.NrUmowy
                                            select data;

                                        tmpOsobaByla = result.Count() > 0 ? true : false;

                                        if (tmpOsobaByla == false)
                                        {
                                            // As above, only Rows[0]'s contract number is checked
                                            // when this contract's number is absent.
                                            tmpOsobaByla = KPKUPiCUZUS.DajWierszeNrEwid(
                                                rowKPKupicUZus.TypUmowy[0],
                                                vNrEwid,
                                                dtkpwosob.Rows[0]["NrUmowyWyplaty"].ToString(), true).Rows.Count > 0;
                                        }
                                    }
                                }
                            }

                            #endregion

                            // A contract that ended before the period and has no matching payout
                            // is left out entirely.
                            if (tmpOsobaByla == false)
                                continue;

                            if (rowKPKupicUZus.OkresDo < parOkresOd)
                            {
                                // Of the contracts that ended earlier, only those with
                                // UbPodstDodat "P" go on; the others are skipped.
                                if (rowKPKupicUZus.UbPodstDodat != "P")
                                    continue;

                                // Umowa dodatkowa podlegajaca
                                if (KPKUPiCUZUS.CzyIstnieje(rowKPKupicUZus.TypUmowy[0], rowKPKupicUZus.NrEwid, rowKPKupicUZus.NrUmowy, rowKPKupicUZus.KodUbZUS, parOkresOd) == false)
                                {
                                    akcjaRCA_UZlec = true;

                                    rowKPKupicUZus.OkresOd = parOkresOd;
                                    rowKPKupicUZus.OkresDo = parOkresDo;
                                }
                            }
                        }
                    }

                    string tmpKodUBZUS = rowKPKupicUZus.KodUbZUS;
                    string tmpStatusUB = rowKPKupicUZus.StatusUb;
                    string tmpTypUmowy = rowKPKupicUZus.TypUmowy;
                    string tmpNrUmowy = rowKPKupicUZus.NrUmowy;

                    if (parSyZak != "")
                    {
                        // The most recent KHP record before parOkresDo decides the zaklad. A
                        // contract with no record (null) is kept regardless of parSyZak.
                        KPKHP tmpKhp = KPKHP.DajObiektOstatniPrzedDataTylkoUA(vNrEwid, tmpTypUmowy[0], tmpNrUmowy, parOkresDo);
                        if (tmpKhp != null && parSyZak != tmpKhp.zaklad)
                        {
                            continue;
                        }
                    }

                    #region Ekstrakcja pobranych danych

                    //OZ
                    slOpodMaxOz = KPSlSklZUS.DajObiektDataZmianyMax(rowKPKupicUZus.KodUbZUS, rowKPKupicUZus.StatusUb[0], "OZ", parOkresOd);

                    // OZ counts as applicable only from obowUbezp, while the other four count when
                    // either obowUbezp or obowPlatnik differs from 78. A missing rate record
                    // always gives false.
                    bool podlegaOZ = slOpodMaxOz != null ? slOpodMaxOz.obowUbezp!=78 : false;

                    //OC
                    slOpodMaxOc = KPSlSklZUS.DajObiektDataZmianyMax(rowKPKupicUZus.KodUbZUS, rowKPKupicUZus.StatusUb[0], "OC", parOkresOd);

                    bool podlegaOC = slOpodMaxOc != null ? slOpodMaxOc.obowUbezp != 78 || slOpodMaxOc.obowPlatnik != 78 : false;

                    //OE
                    slOpodMaxOe = KPSlSklZUS.DajObiektDataZmianyMax(rowKPKupicUZus.KodUbZUS, rowKPKupicUZus.StatusUb[0], "OE", parOkresOd);
                    bool podlegaOE = slOpodMaxOe != null ? slOpodMaxOe.obowUbezp != 78 || slOpodMaxOe.obowPlatnik != 78 : false;


                    //OR
                    slOpodMaxOr = KPSlSklZUS.DajObiektDataZmianyMax(rowKPKupicUZus.KodUbZUS, rowKPKupicUZus.StatusUb[0], "OR", parOkresOd);
                    bool podlegaOR = slOpodMaxOr != null ? slOpodMaxOr.obowUbezp != 78 || slOpodMaxOr.obowPlatnik != 78 : false;

                    //OW
                    slOpodMaxOw = KPSlSklZUS.DajObiektDataZmianyMax(rowKPKupicUZus.KodUbZUS, rowKPKupicUZus.StatusUb[0], "OW", parOkresOd);
                    bool podlegaOW = slOpodMaxOw != null ? slOpodMaxOw.obowUbezp != 78 || slOpodMaxOw.obowPlatnik != 78 : false;


                    // A contract goes on if any of the five contributions applies, or
                    // unconditionally when UbPodstDodat is not "P".
                    if (podlegaOZ || podlegaOC || podlegaOE || podlegaOR || podlegaOW || rowKPKupicUZus.UbPodstDodat != "P")
                    {


                        tmpKodUBZUS = rowKPKupicUZus.KodUbZUS;

                        if (tmpKodUBZUS == kodUbZusZlecenie && parWariant == '1')
                        {
                            // Only in variant '1', a contract whose code equals the substitute
                            // code is dropped when SprawdzCzyJestInnaWaznaUmowaWDataSet returns
                            // true.
                            if (SprawdzCzyJestInnaWaznaUmowaWDataSet(rowKPKupicUZus))
                                continue;
                        }

                        // rcaO1 i rcaO2
                        slOpodMaxO1 = KPSlSklZUS.DajObiektDataZmianyMax(rowKPKupicUZus.KodUbZUS, rowKPKupicUZus.StatusUb[0], "O1", parOkresOd);
                        slOpodMaxO2 = KPSlSklZUS.DajObiektDataZmianyMax(rowKPKupicUZus.KodUbZUS, rowKPKupicUZus.StatusUb[0], "O2", parOkresOd);

                        // Loaded by person number under the "XKP" key; its name fields are copied
                        // into the rows below.
                        XKOpDok = XKOP.DajObiekt("XKP", rowKPKupicUZus.NrEwid);

                        #endregion

                        if (parWariant == '1')
                        {
                            // In variant '1' the key is person, code, empty register, the period's
                            // year and month, and list 0. That makes one row per person and code.
                            // A later contract mapping to the same key is skipped, so the first
                            // one processed wins.
                            if (ds.RobRCZA.FindByNrEwidKodUbZUSRejestrLPRokObrachMcObrachNrListy(
                                vNrEwid,
                                akcjaRCA_UZlec ? kodUbZusZlecenie : tmpKodUBZUS, "", (short)parOkresOd.Year, (short)parOkresOd.Month, 0) != null)
                                continue;

                            DSExportZus.RobRCZARow row = ds.RobRCZA.NewRobRCZARow();
                            // The contract row is converted once and handed to each of the seven
                            // fill calls.
                            var type = KPKUPiCUZUS.DataRow2KPKUPiCUZUS(rowKPKupicUZus);

                            // The same new row receives data from each of the seven rate records
                            // in turn (OZ, OC, OE, OR, OW, O1, O2). A record can be null when no
                            // rate exists for that contribution.
                            UzupelnijRobRCZA(slOpodMaxOz, row,
                                            vNrEwid, tmpTypUmowy, tmpNrUmowy, tmpKodUBZUS,
                                            tmpStatusUB, parOkresOd, type, false, true, false, false, false, false, parWersjaKedu: 3);

                            UzupelnijRobRCZA(slOpodMaxOc, row,
                                            vNrEwid, tmpTypUmowy, tmpNrUmowy, tmpKodUBZUS,
                                            tmpStatusUB, parOkresOd, type, false, true, false, false, false, false, parWersjaKedu: 3);

                            UzupelnijRobRCZA(slOpodMaxOe, row,
                                            vNrEwid, tmpTypUmowy, tmpNrUmowy, tmpKodUBZUS,
                                            tmpStatusUB, parOkresOd, type, false, true, false, false, false, false, parWersjaKedu: 3);

                            UzupelnijRobRCZA(slOpodMaxOr, row,
                                            vNrEwid, tmpTypUmowy, tmpNrUmowy, tmpKodUBZUS,
                                            tmpStatusUB, parOkresOd, type, false, true, false, false, false, false, parWersjaKedu: 3);

                            UzupelnijRobRCZA(slOpodMaxOw, row,
                                            vNrEwid, tmpTypUmowy, tmpNrUmowy, tmpKodUBZUS,
                                            tmpStatusUB, parOkresOd, type, false, true, false, false, false, false, parWersjaKedu: 3);

                            UzupelnijRobRCZA(slOpodMaxO1, row,
                                             vNrEwid, tmpTypUmowy, tmpNrUmowy, tmpKodUBZUS,
                                             tmpStatusUB, parOkresOd, type, false, true, false, false, false, false, parWersjaKedu: 3);

                            UzupelnijRobRCZA(slOpodMaxO2, row,
                                             vNrEwid, tmpTypUmowy, tmpNrUmowy, tmpKodUBZUS,
                                             tmpStatusUB, parOkresOd, type, false, true, false, false, false, false, parWersjaKedu: 3);


                            if (akcjaRCA_UZlec)
                            {
                                row.KodUbZUS = kodUbZusZlecenie;
                            }
                            else
                            {
                                row.KodUbZUS = tmpKodUBZUS;
                            }

                            row.RejestrLP = "";
                            row.NrListy = 0;

                            row.RokObrach = (short)parOkresOd.Year;
                            row.McObrach = (short)parOkresOd.Month;


                            row.Zaklad = parSyZak;
                            row.NrEwid = vNrEwid;
                            row.Nazwisko = XKOpDok.nazwisko;
                            row.Imie1 = XKOpDok.imie1;

                            // Added only once all key fields are set, since the typed table
                            // indexes rows by the FindBy key.
                            ds.RobRCZA.AddRobRCZARow(row);

                        }
                        else
                        {

                            // One payroll controller per contract, shared by every fill call for
                            // all of that contract's lists.
                            ListaPlac.CntrlListaPlac plac = new CntrlListaPlac(upr);

                            // Outside variant '1', one RobRCZA row is built per loaded list on
                            // which the person appears. Rows that share a key are merged below.
                            foreach (DSExportZus.KPWyplatyRejestrRow row2 in ds.KPWyplatyRejestr)
                            {
                                string tmpTypUmowy2 = tmpTypUmowy;

                                string flag = "";

                                // Konwersja danych kp_wyplaty + kp_wyplaty_osoby -> rca_uz_file
                                // Pobrane wyzej wszystkie rejestry dla danego okresu (lista), teraz konwersja ich na df rca.

                                DataTable dt = KPWyplatyOsoby.DajWierszeRejestrRokMcNrEwidNrListy(row2.RejestrLP[0], row2.RokObrach, row2.McObrach, vNrEwid, row2.NrListy);

                                // Lists without payout rows for this person produce no row.
                                if (dt == null) continue;

                                if (dt.Rows.Count <= 0) continue;// Osoba nie wystepuje w rejestrze

                                // Cross-register cases: a type "1" contract on a 'C' list is used
                                // only if the person has no other-type contract in ds, and flag
                                // then makes types 2 to 9 be filled too. A non-"1" contract on a
                                // 'P' list is used only if the person has no type "1" contract,
                                // and it is filled as type "1".
                                if (tmpTypUmowy == "1" && row2.RejestrLP[0] == 'C')
                                {
                                    if (!ds.KPKUPiCUZUS.Any(r => r.TypUmowy != "1" && r.NrEwid == vNrEwid))
                                        flag = "TAK";
                                    else
                                        continue;
                                }
                                else if (tmpTypUmowy != "1" && row2.RejestrLP[0] == 'P')
                                {
                                    if (!ds.KPKUPiCUZUS.Any(r => r.TypUmowy == "1" && r.NrEwid == vNrEwid))
                                        tmpTypUmowy2 = "1";
                                    else
                                        continue;
                                }

                                DSExportZus.RobRCZARow row = ds.RobRCZA.NewRobRCZARow();

                                var type = KPKUPiCUZUS.DataRow2KPKUPiCUZUS(rowKPKupicUZus);

                                // Gdy flag nie pusty to iterujemy po wszystkie umowy dodatkowe 
                                int ind = 0;

                                // Each payout row of the person on this list adds its values into
                                // the same row object.
                                while (ind < dt.Rows.Count)
                                {
                                    // A payout row for another of the person's contracts that is
                                    // itself in ds is skipped, because that contract's own
                                    // iteration covers it.
                                    string t_nrumwyp = dt.Rows[ind]["NrUmowyWyplaty"].ToString();

                                    // Umowa z archiwum umow jest obslugiwana osobno

                                    if (tmpNrUmowy != t_nrumwyp)
                                        if (ds.KPKUPiCUZUS.Any(r => r.NrUmowy == t_nrumwyp && r.NrEwid == vNrEwid))
                                        {
                                            // The index must advance before continue, otherwise
                                            // the while loop would revisit the same row forever.
                                            ind++;
                                            continue;
                                        }

                                    // The payout row is converted once and passed to all fill
                                    // calls for this position.
                                    KPWyplatyOsoby tmpOsoba = KPWyplatyOsoby.DataRow2KPWyplatyOsoby(dt.Rows[ind]);

                                    UzupelnijRobRCZA_wariant2(slOpodMaxOz, row, vNrEwid, tmpTypUmowy2, tmpNrUmowy, tmpKodUBZUS, tmpStatusUB, parOkresOd, type, row2, plac, tmpOsoba);
                                    UzupelnijRobRCZA_wariant2(slOpodMaxOc, row, vNrEwid, tmpTypUmowy2, tmpNrUmowy, tmpKodUBZUS, tmpStatusUB, parOkresOd, type, row2, plac, tmpOsoba);
                                    UzupelnijRobRCZA_wariant2(slOpodMaxOe, row, vNrEwid, tmpTypUmowy2, tmpNrUmowy, tmpKodUBZUS, tmpStatusUB, parOkresOd, type, row2, plac, tmpOsoba);
                                    UzupelnijRobRCZA_wariant2(slOpodMaxOr, row, vNrEwid, tmpTypUmowy2, tmpNrUmowy, tmpKodUBZUS, tmpStatusUB, parOkresOd, type, row2, plac, tmpOsoba);
                                    UzupelnijRobRCZA_wariant2(slOpodMaxOw, row, vNrEwid, tmpTypUmowy2, tmpNrUmowy, tmpKodUBZUS, tmpStatusUB, parOkresOd, type, row2, plac, tmpOsoba);

                                    UzupelnijRobRCZA_wariant2(slOpodMaxO1, row, vNrEwid, tmpTypUmowy2, tmpNrUmowy, tmpKodUBZUS, tmpStatusUB, parOkresOd, type, row2, plac, tmpOsoba);
                                    UzupelnijRobRCZA_wariant2(slOpodMaxO2, row, vNrEwid, tmpTypUmowy2, tmpNrUmowy, tmpKodUBZUS, tmpStatusUB, parOkresOd, type, row2, plac, tmpOsoba);

                                    // With flag set, each payout row is filled again as contract
                                    // types "2" through "9" (i3 from 2 to 9, eight passes), all
                                    // into the same row.
                                    if (flag != "")
                                        for (int i3 = 2; i3 < 10; i3++)
                                        {
                                            UzupelnijRobRCZA_wariant2(slOpodMaxOz, row, vNrEwid, i3.ToString(), tmpNrUmowy, tmpKodUBZUS, tmpStatusUB, parOkresOd, type, row2, plac, tmpOsoba);
                                            UzupelnijRobRCZA_wariant2(slOpodMaxOc, row, vNrEwid, i3.ToString(), tmpNrUmowy, tmpKodUBZUS, tmpStatusUB, parOkresOd, type, row2, plac, tmpOsoba);
                                            UzupelnijRobRCZA_wariant2(slOpodMaxOe, row, vNrEwid, i3.ToString(), tmpNrUmowy, tmpKodUBZUS, tmpStatusUB, parOkresOd, type, row2, plac, tmpOsoba);
                                            UzupelnijRobRCZA_wariant2(slOpodMaxOr, row, vNrEwid, i3.ToString(), tmpNrUmowy, tmpKodUBZUS, tmpStatusUB, parOkresOd, type, row2, plac, tmpOsoba);
                                            UzupelnijRobRCZA_wariant2(slOpodMaxOw, row, vNrEwid, i3.ToString(), tmpNrUmowy, tmpKodUBZUS, tmpStatusUB, parOkresOd, type, row2, plac, tmpOsoba);
                                            UzupelnijRobRCZA_wariant2(slOpodMaxO1, row, vNrEwid, i3.ToString(), tmpNrUmowy, tmpKodUBZUS, tmpStatusUB, parOkresOd, type, row2, plac, tmpOsoba);
                                            UzupelnijRobRCZA_wariant2(slOpodMaxO2, row, vNrEwid, i3.ToString(), tmpNrUmowy, tmpKodUBZUS, tmpStatusUB, parOkresOd, type, row2, plac, tmpOsoba);
                                        }

                                    ind++;
                                }

                                if (akcjaRCA_UZlec)
                                {
                                    row.KodUbZUS = kodUbZusZlecenie;
                                }
                                else
                                {
                                    row.KodUbZUS = tmpKodUBZUS;
                                }

                                // Key fields come from the list being processed, so rows for
                                // different lists stay separate.
                                row.RejestrLP = row2.RejestrLP;
                                row.NrListy = row2.NrListy;
                                row.TytulListy = row2.TytulListy;
                                row.DataWyplaty = row2.DataWyplaty;
                                row.RokObrach = row2.RokObrach;
                                row.McObrach = row2.McObrach;

                                row.NrEwid = vNrEwid;
                                row.Zaklad = parSyZak;

                                bool tmpIstniala = false;

                                // Variant '3' keys rows with an empty KodUbZUS, so all codes of
                                // one person on one list collapse into one row; regions 5 and 6
                                // look up with "" as well.
                                if (parWariant == '3')
                                {
                                    row.KodUbZUS = "";

                                    // Whichever way the lookup goes the code stays empty; a found
                                    // row only means the new values are merged into it below.
                                    if (ds.RobRCZA.FindByNrEwidKodUbZUSRejestrLPRokObrachMcObrachNrListy(row.NrEwid, "", row.RejestrLP,
                                        row.RokObrach, row.McObrach, row.NrListy) == null)
                                        row.KodUbZUS = "";
                                    else
                                        tmpIstniala = true;

                                }
                                else
                                {
                                    // Concatenates register, year, month and list number without
                                    // padding. For example, register "C", month 3 and list 5 give
                                    // "C" + year + "35". This string groups rows of one list for
                                    // the zero-sum cleanup in variant '2'.
                                    row.NrListy_RRML = row.RejestrLP +
                                                        row.RokObrach.ToString() +
                                                        row.McObrach.ToString() +
                                                        row.NrListy.ToString();

                                    // An existing row with the full key means the values below are
                                    // merged, not added as a new row.
                                    if (ds.RobRCZA.FindByNrEwidKodUbZUSRejestrLPRokObrachMcObrachNrListy(row.NrEwid, row.KodUbZUS, row.RejestrLP,
                                        row.RokObrach, row.McObrach, row.NrListy) != null)
                                        tmpIstniala = true;

                                    decimal tmpWyplacono = 0;

                                    // Sums the seven _Pl and five _Ub columns of this row (the
                                    // _Podst columns are excluded). tmpWyplacono serves only as
                                    // the TryGetValue out target.
                                    decimal tmpWyplaconoSuma = 0;

                                    tmpWyplaconoSuma += row.O1_Pl;
                                    tmpWyplaconoSuma += row.O2_Pl;
                                    tmpWyplaconoSuma += row.OC_Pl;
                                    tmpWyplaconoSuma += row.OE_Pl;
                                    tmpWyplaconoSuma += row.OR_Pl;
                                    tmpWyplaconoSuma += row.OW_Pl;
                                    tmpWyplaconoSuma += row.OZ_Pl;
                                    tmpWyplaconoSuma += row.OC_Ub;
                                    tmpWyplaconoSuma += row.OE_Ub;
                                    tmpWyplaconoSuma += row.OR_Ub;
                                    tmpWyplaconoSuma += row.OW_Ub;
                                    tmpWyplaconoSuma += row.OZ_Ub;


                                    // Accumulates per list across all persons and contracts, so a
                                    // list's total is zero only if every row built for it summed
                                    // to zero.
                                    if (slPodzial.TryGetValue(row.NrListy_RRML, out tmpWyplacono) == false)
                                        slPodzial.Add(row.NrListy_RRML, tmpWyplaconoSuma);
                                    else
                                        slPodzial[row.NrListy_RRML] += tmpWyplaconoSuma;
                                }

                                row.Nazwisko = XKOpDok.nazwisko;
                                row.Imie1 = XKOpDok.imie1;

                                // Failures of the insert or merge are swallowed, and the row is
                                // then simply missing.
                                try
                                {
                                    // A new key adds the row. A known key merges the _Pl, _Ub and
                                    // _Podst columns into the existing row, and the other fields
                                    // of the new row are not kept.
                                    if (!tmpIstniala)
                                        ds.RobRCZA.AddRobRCZARow(row);
                                    else
                                    {
                                        DSExportZus.RobRCZARow rowTmp = ds.RobRCZA.FindByNrEwidKodUbZUSRejestrLPRokObrachMcObrachNrListy(
                                        row.NrEwid, row.KodUbZUS, row.RejestrLP,
                                        row.RokObrach, row.McObrach, row.NrListy);

                                        if (rowTmp != null)
                                        {
                                            rowTmp.O1_Pl += row.O1_Pl;
                                            rowTmp.O2_Pl += row.O2_Pl;
                                            rowTmp.OC_Pl += row.OC_Pl;
                                            rowTmp.OE_Pl += row.OE_Pl;
                                            rowTmp.OR_Pl += row.OR_Pl;
                                            rowTmp.OW_Pl += row.OW_Pl;
                                            rowTmp.OZ_Pl += row.OZ_Pl;

                                            rowTmp.OC_Ub += row.OC_Ub;
                                            rowTmp.OE_Ub += row.OE_Ub;
                                            rowTmp.OR_Ub += row.OR_Ub;
                                            rowTmp.OW_Ub += row.OW_Ub;
                                            rowTmp.OZ_Ub += row.OZ_Ub;

                                            rowTmp.O1_Podst += row.O1_Podst;
                                            rowTmp.O2_Podst += row.O2_Podst;
                                            rowTmp.OC_Podst += row.OC_Podst;
                                            rowTmp.OE_Podst += row.OE_Podst;
                                            rowTmp.OR_Podst += row.OR_Podst;
                                            rowTmp.OW_Podst += row.OW_Podst;
                                            rowTmp.OZ_Podst += row.OZ_Podst;

                                            // Marks the merged row unchanged after its amounts
                                            // were increased.
                                            rowTmp.AcceptChanges();
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ex.ToString();
                                }
                            }
                        }
                    }
                }

                #endregion


                #region 5.Wypełnienie kwot należnych

                // Loads the payout components for every list and every code from region 3 into
                // ds.KpWyplatySkladniki. Each amount is then added to the person's empty-code row
                // for that list.
                if (parWariant == '3')
                {
                    foreach (DSExportZus.KPWyplatyRejestrRow dt1R in ds.KPWyplatyRejestr)
                    {
                        foreach (string kodSklPl in kodySkladnikowZlec)
                            KPWyplatySkladniki.DajWszystkoOkresORokMiesRejestrLPNrListyKodSkl(ds, dt1R.OkresO, dt1R.RokObrach, dt1R.McObrach, dt1R.RejestrLP[0], dt1R.NrListy, kodSklPl);
                    }
                    foreach (DSExportZus.KpWyplatySkladnikiRow drX in ds.KpWyplatySkladniki)
                    {
                        DSExportZus.RobRCZARow drwRCA = ds.RobRCZA.FindByNrEwidKodUbZUSRejestrLPRokObrachMcObrachNrListy(drX.NrEwid, "", drX.RejestrLP, drX.RokObrach, drX.McObrach, drX.NrListy);
                        // Components of persons without a RobRCZA row for that list are ignored.
                        if (drwRCA == null) continue;
                        drwRCA.WyplatyZUS += drX.WartoscBilansowa;
                            // WyplatyWypadkowe receives only the basic component's amounts, and
                            // only when parKwotyNal is set and that code is non-empty.
                            if (kodySkladnikaPodstZlec != "" && drX.KodSkPl == kodySkladnikaPodstZlec &&  parKwotyNal)
                            drwRCA.WyplatyWypadkowe += (drX.WartoscBilansowa);

                    }
                }
                // Variant '2' cleanup: every row of a list whose summed contributions came to
                // exactly 0 is deleted. Positive and negative amounts that cancel out also give 0.
                if (parWariant == '2')
                {

                    List<string> klucze = new List<string>();
                    klucze = slPodzial.Where(d => d.Value == 0).Select(d => d.Key).ToList();

                    if (klucze.Count > 0)
                    {
                        // Delete only marks the rows, and the AcceptChanges below removes them
                        // from the table.
                        klucze.ForEach(l => ds.RobRCZA.Where(rw => rw.NrListy_RRML == l). 
                            ToList().ForEach(ro => ro.Delete()));

                        ds.AcceptChanges();
                    }

                }
                #endregion

                #region 6.Wyniki FEP

                // FEP amounts are added for every variant except '1'.
                if (parWariant != '1')
                {
                    // A blank global GFKZUSFEP value disables this step, and czyFEP then stays
                    // false.
                    String kodySkladnikaFep = Infra.XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "GFKZUSFEP");
                    if (kodySkladnikaFep.Trim() != "")
                    {
                        czyFEP = true;
                        
                        // Clearing first stops the components loaded in region 5 from being added
                        // again as FEP.
                        ds.KpWyplatySkladniki.Clear();
                        foreach (DSExportZus.KPWyplatyRejestrRow dt1R in ds.KPWyplatyRejestr)
                            KPWyplatySkladniki.DajWszystkoOkresORokMiesRejestrLPNrListyKodSklBezAnulowanychAbsencji(ds, dt1R.OkresO, dt1R.RokObrach, dt1R.McObrach, dt1R.RejestrLP[0], dt1R.NrListy, kodySkladnikaFep);
                        foreach (DSExportZus.KpWyplatySkladnikiRow drX in ds.KpWyplatySkladniki)
                        {
                            // Variant '3' finds the person's row under the empty code. Other
                            // variants select by person, register, year, month and list regardless
                            // of KodUbZUS, and the first match receives the amount.
                            if (parWariant == '3')
                            {
                                DSExportZus.RobRCZARow drwRCA = ds.RobRCZA.FindByNrEwidKodUbZUSRejestrLPRokObrachMcObrachNrListy(drX.NrEwid, "", drX.RejestrLP, drX.RokObrach, drX.McObrach, drX.NrListy);
                                if (drwRCA == null) continue;
                                drwRCA.FEP += drX.WartoscBilansowa;
                            }
                            else
                            {
                                try
                                {
                                    String sWhere = "Nrewid=" + drX.NrEwid.ToString()
                                                    + " AND rejestrLP='" + drX.RejestrLP
                                                    + "' AND rokobrach=" + drX.RokObrach.ToString()
                                                    + " AND McObrach=" + drX.McObrach.ToString()
                                                    + " AND nrListy = " + drX.NrListy.ToString();
                                    // When no row matches, indexing the empty result throws, and
                                    // the empty catch below skips that component.
                                    DSExportZus.RobRCZARow drwRCA = (DSExportZus.RobRCZARow)ds.RobRCZA.Select(sWhere)[0];
                                    drwRCA.FEP += drX.WartoscBilansowa;
                                }
                                catch { }
                            }
                        }
                    }
                }
                                
                #endregion
            }
            catch
            {
                throw;
            }
            // Reached only when nothing was thrown, since exceptions from the body are rethrown to
            // the caller.
            return true;
          
        }
        #endregion 
    }
    #endregion
}
