/*
 * Splits a person's payroll amount into bank transfers, shows them for approval, prints them and
 * exports them for home banking. KPLP_Przelew_Wylicz reads the person's account rows into the
 * XKOPBank table of a DSKPLpPrzelewy dataset and saves one KPWyplatyPrzelewy record for each
 * account share it computes. KPLP_Przelew_View loads a list's transfers into the same dataset
 * type, fills in cash amounts and shows a form. On OK it calls KPLP_Przelew_EksportHB and then
 * saves each row's home-banking flags. EksportHB picks the payer's bank account, then either hands
 * off to a program-specific exporter or appends fixed-width lines to two text files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Infra.Typy;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.KP;
using Infra.KP.Dziedzinowa;
using Infra.KP.ListaPlac.Przelewy;
using Infra.Formy;
using Infra.Konwersje;
using System.IO;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        /// <summary>
        /// Returns true once any new transfer has been saved by Dopisz. Rows with a null KodSklad
        /// share out the value of component "X1N", capped by component "X3P" when its
        /// pochodzenieEtap is "02". Rows with a KodSklad share out the value of that component. The
        /// inner loops move the outer index i themselves, so each one uses up a run of adjacent
        /// rows and the for loop resumes after it. The split therefore relies on cash rows being
        /// adjacent and on rows with the same KodSklad being adjacent.
        /// </summary>
        private bool KPLP_Przelew_Wylicz(Int32 pOkresO, Char pRejestrLP, Int32 pRok, Int32 pMc, Int32 pNrListy,
               Int32 pNrEwid, String pTypUmowy, String pNrUmowy, String pPodsDodat, String pRachPlatnika,
               String pNrbanku, String pTytulPrzelewu, DateTime pDataPrzel, String pKodKB, String pSyWalutyWyplaty,
               DSKPLpPrzelewy pds)
        {
            bool wynik = false;

            // When pds is given, the account rows are left in the caller's dataset. Otherwise a
            // fresh dataset is used only inside this call.
            DSKPLpPrzelewy ds = new DSKPLpPrzelewy();
            if (pds != null) ds = pds;

            ds.XKOPBank.Clear(); //czyszcze ponieważ metoda może być wykonywana kilkakrotnie (DajZapisyOsobyDoPrzelewu tylko dopisuje dane) 
            // An empty currency becomes PLN. That value is used both to pick the account rows and
            // in every saved transfer.
            if (pSyWalutyWyplaty == "") pSyWalutyWyplaty = "PLN";
            XKOPBank.DajZapisyOsobyDoPrzelewu("XKP", pNrEwid, pSyWalutyWyplaty, pDataPrzel, ds);

            Decimal pKwotaGot = 0m;
            Decimal pKwota = 0m;

            KPWyplatyPrzelewy kpPrzelew = null;
            DSKPLpPrzelewy.XKOPBankRow rw = null;
            for (int i = 0; i < ds.XKOPBank.Count; i++)
            {
                rw = ds.XKOPBank[i];
                // If the component is not found, pKwotaGot keeps its earlier value. On the first
                // pass that value is 0.
                if (rw.IsKodSkladNull()) //gotówka
                {

                    KPWyplatySkladniki kpSkladnik = KPWyplatySkladniki.DajObiektDlaSkladnika(pOkresO, pRejestrLP, new RokMiesiac(pRok, pMc), pNrListy, pNrEwid, "X1N", pNrUmowy);
                    if (kpSkladnik != null)
                    {
                        pKwotaGot = kpSkladnik.wartoscWalutyLP.Value;
                    }
                }

                // The correction lookup runs for every outer row. It only matters for cash rows,
                // because the component branch below resets pKwotaGot. Example: "X1N" 3000 and
                // "X3P" 2500 at stage "02" leave 2500 to split.
                KPWyplatySkladniki kpKorekta = KPWyplatySkladniki.DajObiektDlaSkladnika(pOkresO, pRejestrLP, new RokMiesiac(pRok, pMc), pNrListy, pNrEwid, "X3P", pNrUmowy);
                if (kpKorekta != null && kpKorekta.pochodzenieEtap == "02")//korekta zaliczki
                {
                    pKwotaGot = Math.Min(pKwotaGot, kpKorekta.wartoscWalutyLP.Value);
                }


                // Handles one cash row per pass, then steps to the next row and checks that row's
                // existing transfer before the loop condition tests it again. The loop ends at the
                // first component row or after the last row.
                while (rw.IsKodSkladNull())
                {
                    if (KPWyplatyPrzelewy.CzyIstnieje(
                            new int?(pOkresO), new char?(pRejestrLP), new int?(pRok), new int?(pMc),
                            new int?(pNrListy), new int?(pNrEwid), rw.Rachunek, pNrUmowy))
                    {
                        kpPrzelew = KPWyplatyPrzelewy.DajObiekt(
                            new int?(pOkresO), new char?(pRejestrLP), new int?(pRok), new int?(pMc),
                            new int?(pNrListy), new int?(pNrEwid), rw.Rachunek, pNrUmowy);
                        // An existing transfer for this account is deleted and rebuilt unless it
                        // was already passed to home banking. Then it is kept, its amount is
                        // taken off what is left, and the split moves on to the next row.
                        if (kpPrzelew.przekazanyDoHB.Value == false) kpPrzelew.Usun();
                        else
                        {
                            pKwotaGot -= kpPrzelew.kwota.Value;
                            if (i < ds.XKOPBank.Count - 1)
                            {
                                // The loop condition is checked again for the new row. If that row
                                // is a component row, the component block takes over.
                                rw = ds.XKOPBank[++i];
                                continue; //przelew przekazany do HB (nie nadpisuj)
                            }
                            break; //przelew przekazany do HB (nie nadpisuj)
                        }
                    }


                    // Example: 2500 left and a row with ZLStKwota 1000 gives a transfer of 1000,
                    // leaving 1500. A next row with ZLStKwota 0 and ZlStProc 50 gives 750.00,
                    // leaving 750. Once nothing is left, pKwota stays 0 and no transfer is
                    // written.
                    if (pKwotaGot > 0)
                    {
                        if (rw.ZLStKwota > 0)
                        {
                            pKwota = Math.Min(pKwotaGot, rw.ZLStKwota);
                            pKwotaGot -= pKwota;
                        }
                        else
                        {
                            // The percentage is taken of what is left at this point, not of the
                            // original total, and is rounded to two decimals.
                            pKwota = Math.Round(rw.ZlStProc * pKwotaGot / 100, 2);
                            pKwotaGot -= pKwota;
                        }

                    }

                    if (Math.Abs(pKwotaGot) < 0)
                    {
                        pKwota += pKwotaGot;
                        pKwotaGot = 0;
                    }

                    if (pKwota > 0)
                    {
                        // Cash transfers are saved with an empty component code, both flags false,
                        // the current login and the current time.
                        kpPrzelew = new KPWyplatyPrzelewy
                            (
                                new int?(pOkresO), new char?(pRejestrLP), new int?(pRok), new int?(pMc),
                                new int?(pNrListy), new int?(pNrEwid), rw.Rachunek, rw.NrBanku,
                                pSyWalutyWyplaty, new decimal?(pKwota), rw.NazwaRach,
                                pTytulPrzelewu, new DateTime?(pDataPrzel), "",
                                pKodKB, pNrUmowy, new char?(pTypUmowy[0]), pNrbanku,
                                pRachPlatnika, new bool?(false), new bool?(false), 0, upr.Login, DateTime.Now
                            );
                        // pKwota is cleared before saving, so the next row starts from zero even
                        // when Dopisz throws.
                        pKwota = 0;
                        // An error from saving is shown and the row does not count as written.
                        try
                        {
                            kpPrzelew.Dopisz();
                            wynik = true;
                        }
                        catch (Exception ex) { MessageBox.Show(ex.Message, "Wystąpił błąd"); }
                    }


                    // This check repeats at the top of the loop for the same row. A transfer
                    // already passed to home banking is found there again and its amount is taken
                    // off. A transfer deleted here is no longer found.
                    if (i < ds.XKOPBank.Count - 1)
                    {
                        rw = ds.XKOPBank[++i];

                        if (KPWyplatyPrzelewy.CzyIstnieje(
                                new int?(pOkresO), new char?(pRejestrLP), new int?(pRok), new int?(pMc),
                                new int?(pNrListy), new int?(pNrEwid), rw.Rachunek, pNrUmowy))
                        {
                            kpPrzelew = KPWyplatyPrzelewy.DajObiekt(
                                new int?(pOkresO), new char?(pRejestrLP), new int?(pRok), new int?(pMc),
                                new int?(pNrListy), new int?(pNrEwid), rw.Rachunek, pNrUmowy);
                            if (kpPrzelew.przekazanyDoHB.Value == false) kpPrzelew.Usun();
                            else
                            {
                                continue; //przelew przekazany do HB (nie nadpisuj)
                            }

                        }
                    }
                    else
                    {
                        // After the last row, rw stays on that row. If it is a cash row, the
                        // component block below is skipped.
                        break; //wyszedłem z obiegu pętli obliczającej podziały na grupy przelewów
                    }

                }


                // rw is either the component row that stopped the cash loop or the current outer
                // row if it was never a cash row.
                if (!rw.IsKodSkladNull())
                {
                    String pKodSklad = rw.KodSklad;
                    // The component's short name becomes the title of each of its transfers,
                    // replacing pTytulPrzelewu (see tytulPrzelewu below).
                    XSlSkPl pSlSkPl = XSlSkPl.DajObiekt(pKodSklad);
                    String pOpis = pSlSkPl.nazwaSkr;
                    pKwota = 0;
                    pKwotaGot = 0;

                    // Each component group splits only its own value. Nothing left over from the
                    // cash split carries into it.
                    KPWyplatySkladniki kpSkladnik = KPWyplatySkladniki.DajObiektDlaSkladnika(pOkresO, pRejestrLP, new RokMiesiac(pRok, pMc), pNrListy, pNrEwid, pKodSklad, pNrUmowy);
                    if (kpSkladnik != null)
                        pKwotaGot = kpSkladnik.wartoscWalutyLP.Value;

                    // Runs like the cash loop, but stays within rows that have this KodSklad.
                    while (rw.KodSklad == pKodSklad)
                    {
                        if (KPWyplatyPrzelewy.CzyIstnieje(
                                new int?(pOkresO), new char?(pRejestrLP), new int?(pRok), new int?(pMc),
                                new int?(pNrListy), new int?(pNrEwid), rw.Rachunek, pNrUmowy))
                        {
                            kpPrzelew = KPWyplatyPrzelewy.DajObiekt(
                                new int?(pOkresO), new char?(pRejestrLP), new int?(pRok), new int?(pMc),
                                new int?(pNrListy), new int?(pNrEwid), rw.Rachunek, pNrUmowy);
                            if (kpPrzelew.przekazanyDoHB.Value == false) kpPrzelew.Usun();
                            else
                            {
                                // A transfer already in home banking is left as it is and its
                                // amount is taken off what is left. Move on to the next row of this
                                // group, or stop at the end of the group.
                                pKwotaGot -= kpPrzelew.kwota.Value;
                                // Looks ahead so the group only continues onto a row that has the
                                // same component code.
                                if (i < ds.XKOPBank.Count - 1 && !ds.XKOPBank[i + 1].IsKodSkladNull() && ds.XKOPBank[i + 1].KodSklad == pKodSklad)
                                {
                                    rw = ds.XKOPBank[++i];
                                    continue; //przelew przekazany do HB (nie nadpisuj)
                                }
                                else
                                {
                                    break; //wyszedłem z obiegu pętli obliczającej podziały na grupy przelewów
                                }

                            }
                        }

                        if (pKwotaGot > 0)
                        {
                            if (rw.ZLStKwota > 0)
                            {
                                // Like the cash split, a fixed amount here is capped by what is
                                // left, but it is not rounded. The percentage below is not
                                // rounded either.
                                pKwota = Math.Min(pKwotaGot, rw.ZLStKwota);
                                pKwotaGot -= pKwota;
                            }
                            else
                            {
                                pKwota = rw.ZlStProc * pKwotaGot / 100;
                                pKwotaGot -= pKwota;
                            }
                        }


                        if (Math.Abs(pKwotaGot) < 0)
                        {
                            pKwota += pKwotaGot;
                            pKwotaGot = 0;
                        }


                        if (pKwota > 0)
                        {
                            // Unlike cash transfers, these carry pKodSklad as their component
                            // code.
                            kpPrzelew = new KPWyplatyPrzelewy
                            (
                                    new int?(pOkresO), new char?(pRejestrLP), new int?(pRok), new int?(pMc),
                                    new int?(pNrListy), new int?(pNrEwid), rw.Rachunek, rw.NrBanku,
                                    pSyWalutyWyplaty, new decimal?(pKwota), rw.NazwaRach, pTytulPrzelewu,
                                    new DateTime?(pDataPrzel), pKodSklad,
                                    pKodKB, pNrUmowy, new char?(pTypUmowy[0]), pNrbanku,
                                    pRachPlatnika, new bool?(false), new bool?(false), 0, upr.Login, DateTime.Now
                            );
                            pKwota = 0;
                            kpPrzelew.tytulPrzelewu = pOpis;
                            try
                            {
                                kpPrzelew.Dopisz();
                                wynik = true;
                            }
                            catch (Exception ex) { MessageBox.Show(ex.Message, "Wystąpił błąd"); }

                        }


                        // After a break, the outer for loop increments i. Processing then resumes
                        // at the row after the last one handled here.
                        if (i < ds.XKOPBank.Count - 1)
                        {
                            if (ds.XKOPBank[i + 1].KodSklad == rw.KodSklad)
                            {
                                rw = ds.XKOPBank[++i];

                                if (KPWyplatyPrzelewy.CzyIstnieje(
                                    new int?(pOkresO), new char?(pRejestrLP), new int?(pRok), new int?(pMc),
                                        new int?(pNrListy), new int?(pNrEwid), rw.Rachunek, pNrUmowy))
                                {
                                    kpPrzelew = KPWyplatyPrzelewy.DajObiekt(
                                        new int?(pOkresO), new char?(pRejestrLP), new int?(pRok), new int?(pMc),
                                        new int?(pNrListy), new int?(pNrEwid), rw.Rachunek, pNrUmowy);
                                    if (kpPrzelew.przekazanyDoHB.Value == false) kpPrzelew.Usun();
                                    else
                                    {
                                        continue; //przelew przekazany do HB (nie nadpisuj)
                                    }
                                }
                            }
                            else
                            {
                                break; //wyszedłem z obiegu skladników - następny rekord to skladnik innego typu 
                            }
                        }
                        else
                        {
                            break; //wyszedłem z obiegu pętli obliczającej podziały na grupy przelewów
                        }
                    }
                }
            }
            // False also when every share was zero, every matching transfer was already passed, or
            // every save failed.
            return wynik;
        }

        /// <summary>
        /// Loads the list's sums and transfers into ds and returns silently when there are none.
        /// When no payer account is given, the account, title and date come from the first transfer
        /// row. On OK, each row saves dostepnyDlaHB from its Wybor. przekazanyDoHB changes only if
        /// the export returned true: then it becomes true for selected rows and stays true for rows
        /// already passed. Rows still not passed go through UsunHBPrzelew.
        /// </summary>
        public void KPLP_Przelew_View(int pOkresO, char pRejestrLP, RokMiesiac pRokMiesiac, int pNrListy, DSKPLpPrzelewy ds, String pTytulP, DateTime pDataP, String pRachPlatnika, IWin32Window oknoRodzica)
        {
            KPWyplatyPrzelewy.DajSumeKwotPrzelewowDlaListyPlacRachunekPlatnika(pOkresO, pRejestrLP, pRokMiesiac, pNrListy, ds);
            KPWyplatyPrzelewy.DajPrzelewyDlaListyPlac(pOkresO, pRejestrLP, pRokMiesiac, pNrListy, ds);

            if (ds.KPWyplatyPrzelewy.Count == 0) return;

            // ToList takes a snapshot of the rows. The callback only changes column values, not
            // the table.
            ds.KPWyplatyPrzelewy.AsEnumerable().ToList().ForEach(r => DajKwoteGotowki_UstalCzyZeSkladnika(r, ds));

            if (pRachPlatnika == "")
            {
                if (ds.KPWyplatyPrzelewy.Rows.Count > 0)
                {
                    KPWyplatyPrzelewy rwDet = KPWyplatyPrzelewy.DataRow2KPWyplatyPrzelewy(ds.KPWyplatyPrzelewy.Rows[0]);
                    pRachPlatnika = rwDet.rachunekPlatnika;
                    pTytulP = rwDet.tytulPrzelewu;
                    if (rwDet.dataPrzelewu.HasValue) pDataP = rwDet.dataPrzelewu.Value;
                }
            }

            FrmSumyPrzelewowView pFrm = new FrmSumyPrzelewowView(ds, pRachPlatnika, pTytulP, pDataP, this);
            if (pFrm.ShowDialog(oknoRodzica) == DialogResult.OK)
            {
                Boolean jestWyslanyNormal = false;
                // The year passed to the export comes from the transfer date shown to the user.
                jestWyslanyNormal = KPLP_Przelew_EksportHB(pDataP.Year, ds, pRachPlatnika);

                KPWyplatyPrzelewy przelew = null;
                foreach (DSKPLpPrzelewy.KPWyplatyPrzelewyRow rw in ds.KPWyplatyPrzelewy)
                {
                    przelew = KPWyplatyPrzelewy.DataRow2KPWyplatyPrzelewy(rw);
                    przelew.dostepnyDlaHB = rw.Wybor;
                    if (jestWyslanyNormal) przelew.przekazanyDoHB = rw.Wybor || przelew.przekazanyDoHB.Value;
                    przelew.Modyfikuj();
                    // For rows that are still not passed, any home-banking order tied to them is
                    // withdrawn if it has not been carried out.
                    if (przelew.przekazanyDoHB.Value == false)
                    {
                        UsunHBPrzelew(rw);
                    }


                }
            }
        }

        /// <summary>
        /// Looks up the home-banking order by the transfer's period, the code "NKP" and its
        /// nrWysylki. It acts only when an order exists and CzyPrzelewZrealizowany reports it as
        /// not carried out.
        /// </summary>
        internal void UsunHBPrzelew(DSKPLpPrzelewy.KPWyplatyPrzelewyRow rw)
        {
            NFK.Przelewy.CntrlPrzelewy c = new NFK.Przelewy.CntrlPrzelewy(upr);
            KPWyplatyPrzelewy przelewKP = KPWyplatyPrzelewy.DataRow2KPWyplatyPrzelewy(rw);
            HBDyspozycjePrzelewu hbDysp = c.DajObiektPrzelewu(przelewKP.okresO.Value, "NKP", przelewKP.nrWysylki.Value);

            if (hbDysp != null)
            {
                if (!c.CzyPrzelewZrealizowany(hbDysp))
                {
                    c.UsunHBDyspozycjePrzelewu(hbDysp);
                    // Without its order the transfer is no longer passed: it can be sent again.
                    WycofajKPWyplatyPrzelewy(przelewKP.okresO.Value, przelewKP.nrWysylki.Value);
                    // Clearing the three flags keeps the in-memory row in step. This method saves
                    // no row itself.
                    rw.PrzekazanyDoHB = rw.DostepnyDlaHB = rw.Wybor = false;
                }
            }
        }

        /// <summary>
        /// Sets the row's cash amount for display. It defaults to 0. For an account with no
        /// component code it reads wartoscBilansowa of component "X2G" with an empty contract
        /// number. Otherwise KwotaPochodziZeSkladnika is set. Any exception leaves the row as far
        /// as it got, so one bad row does not stop the others.
        /// </summary>
        private void DajKwoteGotowki_UstalCzyZeSkladnika(DSKPLpPrzelewy.KPWyplatyPrzelewyRow r, DSKPLpPrzelewy ds)
        {
            try
            {
                XInfra.XKP.XKOPBank x = XInfra.XKP.XKOPBank.DajObiekt(r.NrEwid, "XKP", r.Rachunek);
                r.KwotaGotowki = 0.00m;
                if (String.IsNullOrEmpty(x.kodSklad))
                {
                    try
                    {
                        r.KwotaGotowki = KPWyplatySkladniki.DajObiektDlaSkladnika(r.OkresO, r.RejestrLP[0], new RokMiesiac(r.RokObrach, r.McObrach), r.NrListy, r.NrEwid, "X2G", "").wartoscBilansowa.Value;
                    }
                    catch { }
                }
                else r.KwotaPochodziZeSkladnika = true;

                // AcceptChanges keeps these display-only values from marking the row as modified.
                r.AcceptChanges();
            }
            catch { }
        }

        public void KPLP_Przelew_Druk()
        {
        }


        /// <summary>
        /// Passes nulls so the full overload loads the transfers and builds its own binding source.
        /// </summary>
        public void KPLP_Przelew_Druk(Int32 pOkresO, Char pRejestrLP, Int32 pRok, Int32 pMc, Int32 pNrListy, String pBank, IWin32Window oknoRodzica)
        {
            KPLP_Przelew_Druk(pOkresO, pRejestrLP, pRok, pMc, pNrListy, pBank, null, null, oknoRodzica);
        }

        /// <summary>
        /// Uses the caller's dataset, or loads the list's transfers into a new one. Uses the
        /// caller's binding source, or binds to the KPWyplatyPrzelewy table.
        /// </summary>
        internal void KPLP_Przelew_Druk
            (Int32 pOkresO, Char pRejestrLP, Int32 pRok, Int32 pMc, Int32 pNrListy, String pBank,
            DSKPLpPrzelewy pds, BindingSource pbds, IWin32Window oknoRodzica)
        {
            DSKPLpPrzelewy ds;
            if (pds == null)
            {
                ds = new DSKPLpPrzelewy();
                KPWyplatyPrzelewy.DajPrzelewyDlaListyPlac(pOkresO, pRejestrLP, new RokMiesiac(pRok, pMc), pNrListy, ds);
            }
            else ds = pds;

            BindingSource bds = null;
            if (pbds == null)
            {
                bds = new BindingSource(ds, ds.KPWyplatyPrzelewy.TableName);
            }
            else bds = pbds;

            // The sort is set on a caller's binding source too, so its order changes for the
            // caller after printing.
            bds.Sort = "Nazwarachunku";

            RptWydrukPrzelewow rpt = new RptWydrukPrzelewow(upr);
            rpt.DrukujZPodgladem(bds, pBank, oknoRodzica);

        }

        /// <summary>
        /// Finds the payer account first. With active firm features for the current period, it
        /// looks for an active account of that subject with this number, and otherwise looks the
        /// account up by number alone. With no account it shows a message and returns false. A set
        /// program code other than the excluded one goes to KPLP_Przelew_EksportHBProgram.
        /// Otherwise lines are appended to two text files in the folder named by parameter
        /// "Dir_HB_TXT".
        /// </summary>
        public Boolean KPLP_Przelew_EksportHB(Int32 pRok, DSKPLpPrzelewy ds, String pRachunek)
        {
            XFirmaCechy xf = XFirmaCechy.DajObiektAktywny(CntrlXOkresy.okresFirmy.okresO, "XFC");
            XKontaBankowe xkonto;
            if (xf != null)
            {

                Infra.XInfra.DSXKontaBankowe dss = new Infra.XInfra.DSXKontaBankowe();
                XKontaBankowe.DajWszystkoXFirmaCechy(dss, xf.syPodm);

                // If several active accounts share the number, the first one found is used.
                XInfra.DSXKontaBankowe.XKontaBankoweRow w = dss.XKontaBankowe.Where(k => k.NrKonta == pRachunek && k.Aktywny).FirstOrDefault();
                if (w != null)
                {
                    xkonto = XKontaBankowe.DajObiekt(w.SySlow, w.SyKlucz, w.SyKraj, w.NrBanku, w.NrKonta);
                }
                else
                {
                    xkonto = XKontaBankowe.DajDlaNrKonta(pRachunek);
                }
            }
            else
            {
                xkonto = XKontaBankowe.DajDlaNrKonta(pRachunek);
            }


            if (xkonto == null)
            {
                System.Windows.Forms.MessageBox.Show("Wybrane konto nie spełnia warunków. Upewnij sie czy wybrane konto jest aktywne");
                return false;
            }
            else if (!String.IsNullOrEmpty(xkonto.hBProgram) && xkonto.hBProgram != "VIDEOTEL")
            {
                return KPLP_Przelew_EksportHBProgram(pRok, ds, xkonto);
            }

            String dir = XInfra.XKP.Dziedzinowa.KPParGlob.DajObiekt(0, "Dir_HB_TXT").tekstParam;
            // An empty path or a folder that does not exist stops the export before any file is
            // opened.
            bool ok = dir.Length > 0;
            ok = ok && (new DirectoryInfo(dir).Exists);
            if (!ok)
            {
                MessageBox.Show("Brak poprawnie zdefiniowanej ścieżki do folderu przelewów.", "Popraw błędy", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // The trailing backslash lets the file names be joined straight onto the folder path.
            if (dir.Length > 0 && !dir.EndsWith("\\")) dir += "\\";

            String zay_nazwaF = dir + "expHB.TXT";
            String kon_nazwaF = dir + "kontrah.TXT"; //kontrahenci

            Int32 il = 0;
            StreamWriter zay = null;
            StreamWriter kon = null;
            try
            {
                if (ds.KPWyplatyPrzelewy.Count > 0)
                {
                    // Only rows that are selected and not yet passed are written. When there are
                    // none, the method returns false without a message.
                    List<DSKPLpPrzelewy.KPWyplatyPrzelewyRow> wiersze = ds.KPWyplatyPrzelewy.Where(r => r.PrzekazanyDoHB == false && r.Wybor == true).ToList();
                    if (wiersze.Count > 0)
                    {
                        // lpZay is the shipment number written in field 6. It starts at 1 on every
                        // call, so numbers repeat across exports.
                        Int32 lpZay = 1;
                        String opis = "";

                        XSlBank.SetBaza(upr.DajDostepBd());
                        XSlBank.SetUprawnienia(upr);
                        // Both files are opened in append mode, so each export adds lines after
                        // those of earlier runs.
                        zay = new StreamWriter(zay_nazwaF, true, Encoding.Default);
                        kon = new StreamWriter(kon_nazwaF, true, Encoding.Default);

                        foreach (DataRow wiersz in wiersze)
                        {
                            il++;
                            KPWyplatyPrzelewy d = KPWyplatyPrzelewy.DataRow2KPWyplatyPrzelewy(wiersz);

                            String dane = "";

                            /*1  Rok                        N   4*/
                            dane = dane + pRok.ToString() + " ";

                            /*2  Typ (NKP)                 AN   3*/
                            /*3  obszar (zlecenie/...)     AN  33*/
                            dane += "KP                                ";

                            /*4  rachunek płatnika         AN  50*/
                            dane = dane + d.rachunekPlatnika.PadRight(50) + " ";

                            /*5  nazwa banku płatnika      AN  30*/
                            XSlBank bKP = XSlBank.DajObiekt(d.bankPlatnika);
                            if (bKP != null) dane = dane + bKP.nazwaSkr.PadRight(30) + " "; else dane += "".PadRight(30) + " ";

                            /*6  nr wysyłki                 N   7*/
                            dane = dane + (lpZay++).ToString().PadLeft(7) + " ";

                            // Fields 7 and 13 use this date, written as the year followed by month
                            // and day, each padded to two digits with zeros and separated by
                            // slashes.
                            DateTime dTime = d.dataPrzelewu.Value;

                            /*7  data                       D  10*/
                            dane = dane + (dTime.Year).ToString() + "/" + ((dTime.Month).ToString()).PadLeft(2, '0') + "/" + (dTime.Day).ToString().PadLeft(2, '0') + " ";

                            /*8  podsystem źródłowy        AN   1*/
                            dane = dane + "P ";

                            /*9  zapis źródłowy             N   7*/
                            dane = dane + (d.nrEwid.Value).ToString().PadLeft(7, '0') + " ";

                            /*10  w złotych 'wn'           $2  19*/
                            dane = dane + (d.kwota.Value).ToString().PadLeft(19) + " ";

                            /*11  w złotych 'ma'           $2  19*/
                            dane = dane + (d.kwota.Value).ToString().PadLeft(19) + " ";

                            /*12  tytył przelewu 1..4       AN 70*/

                            opis = d.tytulPrzelewu.PadRight(70);
                            // The title is padded to 70 characters and cut into two 35-character
                            // parts, so anything past 70 is lost. A 50-character title gives its
                            // first 35 characters, then its last 15 plus 20 spaces.
                            dane = dane + opis.Substring(0, 35) + " ";

                            dane = dane + opis.Substring(35, 35) + " ";


                            // From here on opis is empty. It is reused to write blank fields in
                            // both files.
                            opis = "";
                            dane = dane + opis.PadRight(35) + " ";
                            dane = dane + opis.PadRight(54) + " ";
                            dane = dane + opis.PadRight(54) + " ";

                            /*13  data wykonania            D  10*/
                            dane = dane + (dTime.Year).ToString() + "/" + ((dTime.Month).ToString()).PadLeft(2, '0') + "/" + (dTime.Day).ToString().PadLeft(2, '0') + " ";

                            /*14  data i czas przekazania   D  10*/
                            dTime = d.dataCzas.Value;

                            // Field 14 takes only the date part of dataCzas.
                            dane = dane + (dTime.Year).ToString() + "/" + ((dTime.Month).ToString()).PadLeft(2, '0') + "/" + (dTime.Day).ToString().PadLeft(2, '0') + " ";

                            dane = dane + d.oper.PadRight(10) + " ";

                            dane += "N ";

                            dane += "         0     /  /     :  :              ";

                            /*15  rachunek odbiorcy         AN 50*/
                            dane = dane + d.rachunek.PadRight(50) + " ";

                            /*16  nazwa banku odbiorcy      AN 30*/
                            XSlBank bKO = XSlBank.DajObiekt(d.bank);
                            if (bKO != null) dane = dane + bKO.nazwaSkr.PadRight(30) + " "; else dane = dane + opis.PadRight(30) + " ";



                            dane += "N N F ";

                            dane += d.klasyfBudzet;


                            // Each line goes through WinToMaz after it is built and before it is
                            // written.
                            dane = dane.WinToMaz();

                            zay.WriteLine(dane);




                            dane = "";

                            //Plik KONTRAH.TXT 
                            /*1 Podsystem                    AN  1*/
                            dane = dane + "P" + " ";

                            /*2 Numer podmiotu	            AN 15*/
                            dane = dane + (d.nrEwid.Value).ToString().PadLeft(7, '0') + " ";

                            // The person's name and address for the second file come from this
                            // lookup by "XKP" and nrEwid.
                            XInfra.XKP.XKOP osoba = XInfra.XKP.XKOP.DajObiekt("XKP", d.nrEwid.Value);

                            /*3 skrót nazwy	            AN 35*/
                            dane = dane + osoba.nazwaSkr.PadRight(35).Substring(0, 30) + " ";

                            /*3 nazwisko lub 
                             * nazwa	        AN 50*/
                            dane = dane + (osoba.nazwisko).PadRight(50).Substring(0, 30) + " ";

                            /*4 imię I	            AN 50*/
                            dane = dane + (osoba.imie1).PadRight(50).Substring(0, 30) + " ";

                            /*5 imię II	            AN 50*/
                            dane = dane + (osoba.imie2).PadRight(50).Substring(0, 30) + " ";

                            /*6 miasto poczta	    AN 50*/
                            XSlMiast sMiastoZ = XSlMiast.DajObiekt(osoba.adStNrMiasta);
                            // Fields 6 and 8 both hold the city name, padded and then cut to 20
                            // characters.
                            if (sMiastoZ != null) dane = dane + (sMiastoZ.nMiasta).PadRight(50).Substring(0, 20) + " "; else dane = dane + "".PadRight(20) + " ";

                            /*7 kod poczty	            AN 7*/
                            dane += opis.PadRight(7);

                            /*8 miejscowość	        AN 50*/
                            if (sMiastoZ != null) dane = dane + (sMiastoZ.nMiasta).PadRight(50).Substring(0, 20) + " "; else dane = dane + "".PadRight(20) + " ";

                            /*9 ulica                AN 30*/
                            dane = dane + (osoba.adStUlica + " " + osoba.adStNrDomu).PadRight(30).Substring(0, 30) + " ";

                            /*10 bank                AN 30*/
                            if (bKO != null) dane = dane + bKO.nazwaSkr.PadRight(30) + " "; else dane = dane + opis.PadRight(30) + " ";

                            /*11 oddział banku	    AN 30*/
                            dane = dane + opis.PadRight(30) + " ";

                            /*12 rachunek		    AN 50*/
                            dane = dane + (d.rachunek).PadRight(50) + " ";

                            // Fixed filler between the account number and the trailing name
                            // fields.
                            dane += "                                      N N    0 N   0,00               N N            ";

                            // The line ends with the surname cut to 20 characters and the first
                            // name cut to 10.
                            dane = dane + osoba.nazwisko.PadRight(50).Substring(0, 20) + " ";
                            dane = dane + (osoba.imie1).PadRight(50).Substring(0, 10) + " ";


                            dane = dane.WinToMaz();
                            kon.WriteLine(dane);
                        }
                        // The writers are closed here on success. After an exception in the loop
                        // they are closed in the finally block below.
                        zay.Close();
                        kon.Close();

                        // il counts the rows written, one line in each file per row.
                        MessageBox.Show("Wygenerowano przelewów:  " + il.ToString(), "Eksport przelewów", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return true;
                    }
                }
                // Reached when the table is empty or no row is selected and not yet passed.
                return false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Wystąpił błąd");
                return false;
            }
            finally
            {
                if (zay != null) zay.Close();
                if (kon != null) kon.Close();
            }
        }

        /// <summary>
        /// Program codes are compared in upper case. Any code starting with "HB" goes to the
        /// dispositions exporter, three exact codes go to their own exporters, and any other code
        /// returns false with no message.
        /// </summary>
        private bool KPLP_Przelew_EksportHBProgram(Int32 pRok, DSKPLpPrzelewy ds, XKontaBankowe xkonto)
        {
            if (xkonto.hBProgram.ToUpper().StartsWith("HB")) return KPLP_Przelew_EksportHBDyspozycjePrzelewu(ds, xkonto);
            else if (xkonto.hBProgram.ToUpper() == "PLI") return KPLP_Przelew_EksportHBProgram_PLI(pRok, ds, xkonto);
            else if (xkonto.hBProgram.ToUpper() == "BZWBK") return KPLP_Przelew_EksportHBProgram_BZWBK(ds, xkonto);
            else if (xkonto.hBProgram.ToUpper() == "VIDEOTELKB") return KPLP_Przelew_EksportHBProgram_VIDEOTEL(pRok, ds, xkonto);
            else return false;
        }
    }
}
