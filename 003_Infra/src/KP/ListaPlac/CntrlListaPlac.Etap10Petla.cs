/*
 * Runs one payroll stage for each employee row of kpWyplatyOsoby, handling the rows one at a time
 * in table order. For each row it loads the employee's contracts valid between vDataOd and
 * vDataDo: type 1 contracts for register 'P', other types for 'C'. It then checks whether the
 * row's payout contract is among them. The KPLPEtap10_* steps are called in a fixed order: salary
 * components, bills, fixed components, absences, leave equivalent, benefits, working time,
 * insurance, seniority bonus and loans. Most steps depend on the register and on the jakZS* flags
 * of the template pWzorzecLP, where '0' skips the step. Each iteration ends by registering the
 * person on the list and reporting one unit of progress.
 */
using System;
using System.Collections.Generic;
using Infra.Bezpieczenstwo;
using System.Windows.Forms;
using Infra.Standardy;
using System.Data;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Dziedzinowa;
using Infra.XInfra;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Typy;
using Infra.Formy;
using Infra.XInfra.XKP;
using Infra.Obliczenia;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        /// <summary>
        /// Iteracja po pracownikach z tabeli kpWyplatyOsoby
        /// </summary>
        public void KPLPEtap10Petla(DataTable kpWyplatyOsoby, DateTime vDataOd, DateTime vDataDo, string pWzorzecLP,
            char pRejestr, int pRok, int pMiesiac, int pNrListy, int pOkres, int pRokNalezny, int pMiesNalezny, char pPodstDodat,
            IRaportPostepu raporter = null)
        {
            // Read once before the loop; only the value "T" turns on the loans step near the end
            // of each iteration, and any other value leaves it off.
            bool ProgPS = (KPParGlob.DajObiekt(0, "ProgPS").tekstParam == "T");

            for (int i = 0; i < kpWyplatyOsoby.Rows.Count; i++)
            {
                DateTime localVDataDo;                  // zmienne lokalne
                string localNrUmowyWyplaty;

                localVDataDo = vDataDo;

                // TypUmowy is read by its first character here and in each call below; an empty
                // value makes that [0] index throw an IndexOutOfRangeException.
                KPKUPiC kPKUPiC = KPKUPiC.DajObiekt(Convert.ToChar(kpWyplatyOsoby.Rows[i]["TypUmowy"].ToString()[0]),
                    Convert.ToInt32(kpWyplatyOsoby.Rows[i]["NrEwid"].ToString()),
                    kpWyplatyOsoby.Rows[i]["NrUmowyWyplaty"].ToString());

                // NrEwid is parsed with Convert.ToInt32, so a non-numeric value throws and stops
                // the whole loop, leaving later rows unprocessed.
                int localNrEwid = Convert.ToInt32(kpWyplatyOsoby.Rows[i]["NrEwid"].ToString());
                localNrUmowyWyplaty = kpWyplatyOsoby.Rows[i]["NrUmowyWyplaty"].ToString();

                // The template is the same for every row since pWzorzecLP is fixed; its jakZS*
                // flags, compared against '0', switch the steps below on or off for register 'P'.
                KPWyplatyWzorce kPWyplatyWzorce = KPWyplatyWzorce.DajObiekt(pWzorzecLP);

                DataTable tUmPrac = new DataTable();

                // For a register other than 'P' or 'C' the table stays empty, so zawiera stays
                // false and every contract loop below does nothing; only the EKU parameter read,
                // the insurance existence check, KPLPRejestr_Osoba and the progress report still
                // run.
                if (pRejestr == 'P') tUmPrac = KPKUPiC.DajWazneUmowyPracownikaWOkresie(localNrEwid, vDataOd, vDataDo, pPodstDodat, '1');
                else  if (pRejestr== 'C')  tUmPrac = KPKUPiC.DajWazneUmowyPracownikaWOkresieTypUmowyInnyNiz1(localNrEwid, vDataOd, vDataDo, pPodstDodat);


                // ustal ile godzin roboczych pracownik powinien przepracować w okresie od do (wykorzystuj godziny robocze)

                bool zawiera = false;
                // zawiera becomes true when any valid contract has the row's payout contract
                // number and the requested pPodstDodat; it gates salary, fixed components, working
                // time, insurance, seniority and loans, while bills, absences, leave equivalent
                // and benefits run without it.
                foreach (DataRow dr in tUmPrac.Rows)
                {
                    KPKUPiC wielokrotneUmowy = KPKUPiC.DataRow2KPKUPiC(dr);
                    zawiera = zawiera || (wielokrotneUmowy.nrUmowy == localNrUmowyWyplaty && wielokrotneUmowy.podstDodat == pPodstDodat);
                }
                // Salary components are computed only for register 'P' with jakZSS_typU not '0'
                // and the payout contract found among the valid contracts.
                if ((pRejestr == 'P') && (kPWyplatyWzorce.jakZSS_typU != '0') && zawiera)
                {
                    // Totals for the employee across all contracts; only contracts covering part
                    // of the month add to them, and this one object is handed to every
                    // KPLPEtap10_SkPlacNowa call below.
                    DniGodzRobocze dniGodzRoboczePrac = new DniGodzRobocze();
                    foreach (DataRow dr in tUmPrac.Rows)
                    {
                        KPKUPiC wielokrotneUmowy = KPKUPiC.DataRow2KPKUPiC(dr);

                        // Despite the names, dataOdLoc is the last day of the payroll month and
                        // dataDoLoc its first day; for a 30-day month dataOdLoc is day 30 and
                        // dataDoLoc day 1.
                        DateTime dataOdLoc = new DateTime(pRok, pMiesiac, 1).AddMonths(1).AddDays(-1);
                        DateTime dataDoLoc = new DateTime(pRok, pMiesiac, 1);

                        localVDataDo = vDataDo;
                        // End of this contract inside the period: with no termination and no
                        // contract end date it is vDataDo; with no termination it is the contract
                        // end if earlier than vDataDo; with a termination it is the termination
                        // date if earlier; otherwise vDataDo. A set termination date wins over
                        // dataUmowyDo.
                        if (wielokrotneUmowy.dataZakoncz == XKPConst.DataZerowa && wielokrotneUmowy.dataUmowyDo == XKPConst.DataZerowa)
                            localVDataDo = vDataDo;                                         
                        else if (wielokrotneUmowy.dataZakoncz == XKPConst.DataZerowa && wielokrotneUmowy.dataUmowyDo < vDataDo)
                            localVDataDo = wielokrotneUmowy.dataUmowyDo;
                        else if (wielokrotneUmowy.dataZakoncz != XKPConst.DataZerowa && wielokrotneUmowy.dataZakoncz < vDataDo)
                            localVDataDo = wielokrotneUmowy.dataZakoncz;

                        KPKHP kPKHP = KPKHP.DajObiektOstatniPrzedDataTylkoUA(localNrEwid,
                            Convert.ToChar(kpWyplatyOsoby.Rows[i]["TypUmowy"].ToString()[0]),
                            wielokrotneUmowy.nrUmowy, dataOdLoc);

                        DniGodzRobocze dniGodzRobocze = new DniGodzRobocze();

                        CntrlAbsencje logikaKAbs = new CntrlAbsencje(upr);

                        // True when the contract starts after the first day of the month or ends
                        // before its last day, so it covers only part of the month; a contract
                        // covering the whole month adds nothing to the totals.
                        if (wielokrotneUmowy.dataUmowyOd > dataDoLoc || localVDataDo < dataOdLoc)
                        {

                            CntrlAbsencje logAbs = new CntrlAbsencje(upr);
                            // The overlap of contract and month; a contract starting on day 10 of
                            // a 30-day month and running past its end gives day 10 to day 30.
                            DateTime dataOdMiesz = Math2.Max(wielokrotneUmowy.dataUmowyOd, dataDoLoc);
                            DateTime dataDoMiesz = Math2.Min(localVDataDo, dataOdLoc);
                            logAbs.KPKalCzasRob(dataOdMiesz,
                                dataDoMiesz, localNrEwid, wielokrotneUmowy.typUmowy.ToString(), wielokrotneUmowy.nrUmowy,
                                out dniGodzRobocze);

                            // Working hours that KPKalCzasRob returns for the overlap are summed
                            // across contracts.
                            dniGodzRoboczePrac.GodzinyRobocze.DecimalHM += dniGodzRobocze.GodzinyRobocze.DecimalHM;
                            TimeSpan ts = dataDoMiesz - dataOdMiesz;
                            // Days are counted as calendar days including both ends: in the day 10
                            // to day 30 example ts.Days is 20, so 21 is added.
                            dniGodzRoboczePrac.DniRobocze = dniGodzRoboczePrac.DniRobocze + ts.Days + 1;
                        }
                    }

                    if (kPWyplatyWzorce != null)
                    {
                        // Usunięcie skladników z KPWyplatySkladniki

                        List<String> l_KPWyplatySkladnik = new List<string>();

                        // Candidates are all salary components of type S/U; the template's
                        // jakZSS_typU decides which of them are removed.
                        string[] tablicaSkladnikow = XSlSkPl.DajSkladnikiPlacODanymTypie(new TypSkladnikaPlacy("S", "U"));

                        foreach (string skladnik in tablicaSkladnikow)
                        {
                            // With '1' every candidate is taken; with '2' only those listed for
                            // this template in KPWyplatyWzorceSkladniki; any other value leaves
                            // the list empty.
                            if (kPWyplatyWzorce.jakZSS_typU == '1' ||
                                (kPWyplatyWzorce.jakZSS_typU == '2' &&
                                KPWyplatyWzorceSkladniki.CzyIstnieje(kPWyplatyWzorce.wzorzecLP, skladnik)))
                            {
                                l_KPWyplatySkladnik.Add(skladnik);
                            }
                        }

                        // Usunij

                        String localEtap = "10";
                        // Clears this employee's stage "10" entries for the chosen components on
                        // this list and month before the per-contract loop below calls
                        // KPLPEtap10_SkPlacNowa.
                        KPWyplatySkladniki.UsunListeSkladnikowZEtapu(localNrEwid, pOkres, pRejestr, new RokMiesiac(pRok, pMiesiac),
                            pNrListy, pPodstDodat, localEtap, l_KPWyplatySkladnik.ToArray());
                    }

                    // A second pass over the same contracts, run after the totals loop has
                    // finished, so each KPLPEtap10_SkPlacNowa call receives the sum over all
                    // contracts rather than a partial one.
                    foreach (DataRow dr in tUmPrac.Rows)
                    {
                        KPKUPiC wielokrotneUmowy = KPKUPiC.DataRow2KPKUPiC(dr);
                        // może być kilka iteracji po umowie typ 1
                        // mod 23.07.2009

                        localVDataDo = vDataDo;

                        // Same end-date rule as in the totals loop, recomputed because
                        // localVDataDo still holds the value left by the last contract there.
                        if (wielokrotneUmowy.dataZakoncz == XKPConst.DataZerowa && wielokrotneUmowy.dataUmowyDo == XKPConst.DataZerowa)
                            localVDataDo = vDataDo;
                        else if (wielokrotneUmowy.dataZakoncz == XKPConst.DataZerowa && wielokrotneUmowy.dataUmowyDo < vDataDo)
                            localVDataDo = wielokrotneUmowy.dataUmowyDo;
                        else if (wielokrotneUmowy.dataZakoncz != XKPConst.DataZerowa && wielokrotneUmowy.dataZakoncz < vDataDo)
                            localVDataDo = wielokrotneUmowy.dataZakoncz;

                        // The start passed is the later of the contract start and vDataOd; the
                        // flag is true when the employee has more than one valid contract; both
                        // the row's payout contract number and the iterated contract number are
                        // passed.
                        KPLPEtap10_SkPlacNowa(pRejestr, pOkres, pRok, pMiesiac, pNrListy, localNrEwid,
                            Convert.ToChar(kpWyplatyOsoby.Rows[i]["TypUmowy"].ToString()[0]), localNrUmowyWyplaty,
                            pRokNalezny, pMiesNalezny, Math2.Max(wielokrotneUmowy.dataUmowyOd, vDataOd),
                            localVDataDo, pWzorzecLP,
                            wielokrotneUmowy.nrUmowy, tUmPrac.Rows.Count > 1, dniGodzRoboczePrac);
                    } // koniec pętli wielokrotne umowy umowy Prac - mod. 27.07.2009
                } // skladniki placowe

                // Bills are handled only for register 'C', once per employee, with no zawiera
                // check.
                if (pRejestr == 'C')
                {
                    KPLPEtap10_Rachunki(pRejestr, pOkres, pRok, pMiesiac, pNrListy, localNrEwid,
                            Convert.ToChar(kpWyplatyOsoby.Rows[i]["TypUmowy"].ToString()[0]), localNrUmowyWyplaty,
                            pPodstDodat, pWzorzecLP);
                }

                // stałe składniki wynagrodzenia - mod. 27.07.2009
                if (zawiera && ((pRejestr == 'P' &&  kPWyplatyWzorce.jakZSS_typS != '0') || pRejestr == 'C'))
                {
                    // Fixed components are added once per employee, not per contract, for register
                    // 'C' or for 'P' when jakZSS_typS is not '0'.
                    if (tUmPrac.Rows.Count > 0)
                    {
                        KPLPEtap10_Stale(pRejestr, pOkres, pRok, pMiesiac, pNrListy, localNrEwid,
                            Convert.ToChar(kpWyplatyOsoby.Rows[i]["TypUmowy"].ToString()[0]), localNrUmowyWyplaty,
                            pPodstDodat, pRokNalezny, pMiesNalezny,
                            pWzorzecLP);
                    }
                }

                // For register 'C' the template flag is not consulted: the && test fails on the
                // register and the || branch decides.
                if ((pRejestr == 'P' && kPWyplatyWzorce.jakZSA != '0')|| (pRejestr == 'C'))
                {
                    // mod. 26.07.2009 umowy typ 2 i 3
                    foreach (DataRow dr in tUmPrac.Rows)
                    {
                        KPKUPiC wielokrotneUmowy = KPKUPiC.DataRow2KPKUPiC(dr);
                        // dodatkowe skladniki wynagrodzenia w czasie zwolnień
                        if (pRokNalezny == pRok && pMiesNalezny == pMiesiac)
                        {
                            // najpierw okresy 3, 2 i 1 miesiąc wstecz
                            DateTime dtPokres = new DateTime(pRok, pMiesiac, 1);

                            // When the due month equals the payroll month, the three previous
                            // months are processed oldest first with the flag true; AddMonths
                            // carries the year back, so for payroll month 2 they are months 11 and
                            // 12 of the previous year, then month 1.
                            KPLPEtap10_Absencje(pRejestr, pOkres, pRok, pMiesiac, pNrListy, localNrEwid,
                            Convert.ToChar(kpWyplatyOsoby.Rows[i]["TypUmowy"].ToString()[0]),
                            localNrUmowyWyplaty, dtPokres.AddMonths(-3).Year, dtPokres.AddMonths(-3).Month, pWzorzecLP, true, wielokrotneUmowy.nrUmowy,
                            wielokrotneUmowy.podstDodat);

                            KPLPEtap10_Absencje(pRejestr, pOkres, pRok, pMiesiac, pNrListy, localNrEwid,
                            Convert.ToChar(kpWyplatyOsoby.Rows[i]["TypUmowy"].ToString()[0]),
                            localNrUmowyWyplaty, dtPokres.AddMonths(-2).Year, dtPokres.AddMonths(-2).Month, pWzorzecLP, true, wielokrotneUmowy.nrUmowy,
                            wielokrotneUmowy.podstDodat);

                            KPLPEtap10_Absencje(pRejestr, pOkres, pRok, pMiesiac, pNrListy, localNrEwid,
                            Convert.ToChar(kpWyplatyOsoby.Rows[i]["TypUmowy"].ToString()[0]),
                            localNrUmowyWyplaty, dtPokres.AddMonths(-1).Year, dtPokres.AddMonths(-1).Month, pWzorzecLP, true, wielokrotneUmowy.nrUmowy,
                            wielokrotneUmowy.podstDodat);
                        }

                        // The due month is always processed, last and with the flag false, once
                        // for each contract.
                        KPLPEtap10_Absencje(pRejestr, pOkres, pRok, pMiesiac, pNrListy, localNrEwid,
                            Convert.ToChar(kpWyplatyOsoby.Rows[i]["TypUmowy"].ToString()[0]),
                            localNrUmowyWyplaty, pRokNalezny, pMiesNalezny, pWzorzecLP, false, wielokrotneUmowy.nrUmowy,
                            wielokrotneUmowy.podstDodat);
                        // koniec pętli wielokrotne umowy Abs/Zasl
                    }
                }

                // An empty GFSDNI_EKU parameter turns the leave-equivalent step off; otherwise its
                // value is passed on as the component type.
                String TypSkladnikaEKU = KPParGlob.DajObiekt(0, "GFSDNI_EKU").tekstParam;

                // Runs once per employee outside the contract loops, with the payroll year and
                // month also passed as the due period.
                if (TypSkladnikaEKU.Length > 0 && pRejestr=='P' && kPWyplatyWzorce.jakZSA != '0')
                {
                    // Ekwiwalent za urlop - tworzony tylko raz
                    KPLPEtap10_EkwiwalentUrlop(pRejestr, pOkres, pRok, pMiesiac, pNrListy, localNrEwid,
                            Convert.ToChar(kpWyplatyOsoby.Rows[i]["TypUmowy"].ToString()[0]),
                            localNrUmowyWyplaty, pRok, pMiesiac, TypSkladnikaEKU);
                }

                // && binds tighter than ||, so this reads as ('P' and jakZSZ not '0') or 'C', the
                // same shape as the absence condition.
                if (pRejestr == 'P' && kPWyplatyWzorce.jakZSZ != '0' || (pRejestr == 'C'))
                {
                    // Each contract gets the back-month calls when the due and payroll months
                    // match, then a final call for the due month.
                    foreach (DataRow dr in tUmPrac.Rows)
                    {
                        KPKUPiC wielokrotneUmowy = KPKUPiC.DataRow2KPKUPiC(dr);
                        // nowe składniki wynagrodzenia w czasie zwolnień
                        // dodatkowe składniki wynagrodzenia w czasie zwolnień mod. 23.07.2009
                        if (pRokNalezny == pRok && pMiesNalezny == pMiesiac)
                        {
                            // najpierw okresy 3, 2 i 1 miesiąc wstecz
                            DateTime dtPokres = new DateTime(pRok, pMiesiac, 1);

                            // Back months follow the same oldest-first order as absences; the
                            // pMiesNalezny passed here equals pMiesiac inside this branch.
                            KPLPEtap10_Zasilki(pRejestr, pOkres, pRok, pMiesNalezny, pNrListy, localNrEwid,
                                Convert.ToChar(kpWyplatyOsoby.Rows[i]["TypUmowy"].ToString()[0]),
                                localNrUmowyWyplaty, dtPokres.AddMonths(-3).Year, dtPokres.AddMonths(-3).Month, pWzorzecLP, wielokrotneUmowy.nrUmowy);

                            KPLPEtap10_Zasilki(pRejestr, pOkres, pRok, pMiesNalezny, pNrListy, localNrEwid,
                                Convert.ToChar(kpWyplatyOsoby.Rows[i]["TypUmowy"].ToString()[0]),
                                localNrUmowyWyplaty, dtPokres.AddMonths(-2).Year, dtPokres.AddMonths(-2).Month, pWzorzecLP, wielokrotneUmowy.nrUmowy);

                            KPLPEtap10_Zasilki(pRejestr, pOkres, pRok, pMiesNalezny, pNrListy, localNrEwid,
                                Convert.ToChar(kpWyplatyOsoby.Rows[i]["TypUmowy"].ToString()[0]),
                                localNrUmowyWyplaty, dtPokres.AddMonths(-1).Year, dtPokres.AddMonths(-1).Month, pWzorzecLP, wielokrotneUmowy.nrUmowy);
                        }

                        // W każdym razie pokrywają okres
                        KPLPEtap10_Zasilki(pRejestr, pOkres, pRok, pMiesiac, pNrListy, localNrEwid,
                            Convert.ToChar(kpWyplatyOsoby.Rows[i]["TypUmowy"].ToString()[0]),
                            localNrUmowyWyplaty, pRokNalezny, pMiesNalezny, pWzorzecLP, wielokrotneUmowy.nrUmowy);
                        // koniec pętli wielokrotne umowy Abs/Zasl
                    }
                }

                // czas pracy
                if (zawiera && pRejestr=='P' && kPWyplatyWzorce.jakZSE != '0')
                {
                    // Runs once per contract; the index lookup uses contract type '1' and the
                    // row's payout contract, so every call in this loop gets the same index.
                    foreach (DataRow dr in tUmPrac.Rows)
                    {
                        KPKUPiC wielokrotneUmowy = KPKUPiC.DataRow2KPKUPiC(dr);           
                        KPLPEtap10_CzasPracy(pRejestr, pOkres, pRok, pMiesiac, pNrListy, localNrEwid, localNrUmowyWyplaty, pPodstDodat,
                        SzukajXIndeksK(pRok, pMiesiac, localNrEwid, '1',localNrUmowyWyplaty), wielokrotneUmowy.nrUmowy);
                    }
                }

                // Składki - Ubezpieczenia społeczne
                if (pRejestr == 'P' && kPWyplatyWzorce.jakZSU != '0' && zawiera)
                {
                    // Insurance steps run only if this employee already has components on this
                    // list; the check comes after all earlier steps of this iteration.
                    if (KPWyplatySkladniki.CzyIstniejeNrEwidNaLiscie(pOkres,pRejestr,pRok,pMiesiac,pNrListy,pPodstDodat,localNrEwid ))
                        KPLPEtap10_Ubezp(pRejestr, pOkres, pRok, pMiesiac, pNrListy, localNrEwid,
                        Convert.ToChar(kpWyplatyOsoby.Rows[i]["TypUmowy"].ToString()[0]),
                        localNrUmowyWyplaty, 'D', false);
                }
                    // This call, with 'P' instead of 'D', sits outside the preceding if, so it
                    // runs for register 'C' too and regardless of jakZSU, after the 'D' call when
                    // both run.
                    if (KPWyplatySkladniki.CzyIstniejeNrEwidNaLiscie(pOkres, pRejestr, pRok, pMiesiac, pNrListy, pPodstDodat, localNrEwid)&& zawiera)
                        KPLPEtap10_Ubezp(pRejestr, pOkres, pRok, pMiesiac, pNrListy, localNrEwid,
                            Convert.ToChar(kpWyplatyOsoby.Rows[i]["TypUmowy"].ToString()[0]),
                            localNrUmowyWyplaty, 'P', false);

                // dodatek stażowy mod. 27.07.2009
                    if (zawiera && pRejestr == 'P' && (kPWyplatyWzorce.jakZSS_typU != '0') && tUmPrac.Rows.Count > 0)
                {
                    // The seniority bonus is added once per employee, under the same jakZSS_typU
                    // flag as the salary components.
                    KPLPEtap10_Staz(pRejestr, pOkres, pRok, pMiesiac, pNrListy, localNrEwid,
                        Convert.ToChar(kpWyplatyOsoby.Rows[i]["TypUmowy"].ToString()[0]),
                        localNrUmowyWyplaty,
                        pRokNalezny, pMiesNalezny, pPodstDodat);
                }

                    // Loans need the global ProgPS switch read before the loop as well as the
                    // template flag jakZSP.
                    if (zawiera && ProgPS && pRejestr == 'P' && (kPWyplatyWzorce.jakZSP != '0'))
                    {
                        // Unlike the working-time step, the index lookup here uses the row's own
                        // contract type instead of a fixed '1'.
                        KPLPEtap10_pozyczki(pRejestr, pOkres, pRok, pMiesiac, pNrListy, localNrEwid,
                                            localNrUmowyWyplaty,
                                            SzukajXIndeksK(pRok, pMiesiac, localNrEwid, Convert.ToChar(kpWyplatyOsoby.Rows[i]["TypUmowy"].ToString()[0]), localNrUmowyWyplaty)
                        );
                    }

                // Runs for every row whatever the register or flags, after all component steps.
                KPLPRejestr_Osoba(pRejestr, new RokMiesiac(pRok, pMiesiac), pNrListy, localNrEwid, localNrUmowyWyplaty);

                // One progress unit per employee row, including rows where no step ran.
                if (raporter != null) raporter.RaportPostep(1);

            } // koniec pętli po pracownikach - etap 10

        }
    }
}
