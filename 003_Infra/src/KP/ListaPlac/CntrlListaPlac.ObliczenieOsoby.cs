/*
 * Recomputes one person's entries on one pay list and writes the results back to storage.
 * KPLPOblicz_NrEwid first removes stage-2 components. It then runs the insurance, PPK and, for
 * register 'P', tax steps, and adds any limit-table components the person lacks. After converting
 * currencies and refreshing the calculation order of the stored rows, it copies them into a
 * working table, and KPOblicz_Proc computes the net amount there, filling a deductions table built
 * by ROBPotracenia. Rows not yet stored are saved, a deferred relief component may be adjusted,
 * shortfalls in deductions are reported and corrected, and the net components X1N and X2G are
 * written last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Typy;
using Infra.KP.Slowniki;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKPSlowniki;

namespace Infra.KP.ListaPlac
{
    /// <summary> Działania wykonawcze algorytmu liczenia c#
    /// </summary>
    public partial class CntrlListaPlac
    {
        /// <summary>
        /// Works on one person (pNrEwid) and one contract payout (pNrUmowyWyplaty) of a single
        /// list. The list header must have a payment date, because the date is cast and read
        /// through Value. pTrybObliczen becomes pochodzenieEtap on every row this method inserts.
        /// pokazywacKomunikaty is passed by reference only to the PPK step, so that step can change
        /// it for the caller.
        /// </summary>
        public void KPLPOblicz_NrEwid(int pOkresO, char pRejestr, int pRok, int pMiesiac, int pNrListy, int pNrEwid, char pTypUmowy, string pNrUmowyWyplaty, string pTrybObliczen, DateTime? pDataKursowWalut, char pPodstDodat, ref bool pokazywacKomunikaty)
        {
            // Rate used for amounts already in the balance currency. Every assignment from it
            // means a 1:1 conversion, so dividing by it leaves an amount unchanged.
            int kursDoWalutyBilansowej = 1;

            // dane z LP (kursy walut, data limit podatkowy) - raz
            KPWyplatyRejestr kPLPWYALL = KPWyplatyRejestr.DajObiekt(pOkresO, pRejestr, pRok, pMiesiac, pNrListy);
            // First day of the month of the payment date; dataDo on the next line is that month's
            // last day. For a payment in a 30-day month, adding one month to day 1 and subtracting
            // one day gives day 30.
            DateTime dataOd = new DateTime(((DateTime)kPLPWYALL.dataWyplaty).Year, ((DateTime)kPLPWYALL.dataWyplaty).Month, 1);
            DateTime dataDo = dataOd.AddMonths(1).AddDays(-1);
            string walutaBilansowa = XFirmaCechy.DajWaluteBilansowa(pOkresO);
            // Rows for this person filtered by contract payout. The same table is filtered again
            // below to decide whether a limit component already exists.
            DataTable wiersze = KPWyplatySkladniki.DajWierszeOkresRejestrRokMiesNrEwidNrListyNrUmowu(pOkresO, pRejestr, pRok, pMiesiac, pNrEwid, pNrListy, pNrUmowyWyplaty);

            // Usunąć wszystkie składniki etapów 2x
            for (int i = wiersze.Rows.Count - 1; i >= 0; i--)
            {
                // Rows whose origin stage starts with '2' are deleted from storage and from the
                // local table. The loop runs backwards so that removing a row does not shift the
                // index of rows still to be checked.
                if (wiersze.Rows[i]["PochodzenieEtap"].ToString().Substring(0, 1) == "2")
                {
                    KPWyplatySkladniki kPWyplatySkladniki = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(wiersze.Rows[i]);
                    kPWyplatySkladniki.Usun();
                    wiersze.Rows.Remove(wiersze.Rows[i]);
                }
            }

            // Insurance is computed before PPK only when the list header has no pattern. The final
            // argument here is false, while the later retry passes true.
            if (kPLPWYALL.wzorzec == null || kPLPWYALL.wzorzec.Length == 0)
            {
                KPLPEtap10_Ubezp(pRejestr, pOkresO, pRok, pMiesiac, pNrListy, pNrEwid, pTypUmowy, pNrUmowyWyplaty, 'P', false);
            }
            // PPK runs for every register and every pattern.
            KPLPEtap10_PPK(pRejestr, pOkresO, pRok, pMiesiac, pNrListy, pNrEwid, pTypUmowy, pNrUmowyWyplaty, pPodstDodat, ref pokazywacKomunikaty);

            // Tax limits apply only to register 'P'. If the tax step returns false, the whole
            // computation for this person stops with an exception, before any limit components or
            // net amounts are written.
            if (pRejestr == 'P')
            {
                int indeksK = SzukajXIndeksK(pRok, pMiesiac, pNrEwid, '1', pNrUmowyWyplaty);
                if (!KPLPEtap10_Podatek_Nowa(pRejestr, pOkresO, pRok, pMiesiac, pNrListy, pNrEwid, pTypUmowy, pPodstDodat, pNrUmowyWyplaty, indeksK))
                {
                    throw new Exception("Brak limitów podatkowych");
                }

                // Read without the contract filter, so insurance rows on any of the person's
                // contracts count. Only when no component code starts with 'U' is the insurance
                // step repeated.
                DataTable wszystkie = KPWyplatySkladniki.DajWierszeOkresRejestrRokMiesNrEwidNrListy(pOkresO, pRejestr, pRok, pMiesiac, pNrEwid, pNrListy);
                DataRow[] skladnikiUbezp = wszystkie.Select("kodSkPl like 'U%'");
                if (skladnikiUbezp == null || skladnikiUbezp.Count() == 0)
                    KPLPEtap10_Ubezp(pRejestr, pOkresO, pRok, pMiesiac, pNrListy, pNrEwid, pTypUmowy, pNrUmowyWyplaty, 'P', true);
            }

            DataSet xslskpl = new DataSet();
            // Loads the whole pay component dictionary; each row is checked below as a candidate
            // limit-based component.
            xslskpl = XSlSkPl.DajWszystko(xslskpl);
            for (int i = 0; i < xslskpl.Tables[0].Rows.Count; i++)
            {
                XSlSkPl danywslskwyp = XSlSkPl.DataRow2XSlSkPl(xslskpl.Tables[0].Rows[i]);
                // A component qualifies only if it has a limit table (nrTablicyKP above zero),
                // type "O", a keyword other than 'U' or 'A', and a code not found in KPSlRodzPrzy.
                if (danywslskwyp.nrTablicyKP > 0 && danywslskwyp.typSkPl == "O" && danywslskwyp.sySlowSkPl != 'U' && danywslskwyp.sySlowSkPl != 'A' && !KPSlRodzPrzy.CzyIstniejeKodSkladnika(danywslskwyp.kodSkl))
                {
                    decimal kwotaSkladnikaWyplaty = 0;
                    KPLimityNaglowki danyLimitnaglowek = XInfra.XKPSlowniki.KPLimityNaglowki.DajObiekt(danywslskwyp.nrTablicyKP);
                    // Calendar-based limit tables are read at the end of the payment month; others
                    // at the end of the computed month pRok/pMiesiac.
                    DateTime dataWyplaty = danyLimitnaglowek.kalendarzowo == true ? dataDo : new DateTime(pRok, pMiesiac, 1).AddMonths(1).AddDays(-1);
                    KPLimityMc kPLimityMc = XInfra.XKPSlowniki.KPLimityMc.DajObiekt(danywslskwyp.nrTablicyKP, dataWyplaty);
                    KPKHP kpkhp = KPKHP.DajObiektOstatniPrzedData(pNrEwid, pTypUmowy, pNrUmowyWyplaty, dataWyplaty);
                    if (kPLimityMc != null)
                    {
                        XInfra.XKP.StrukturyDanychKP.WymiarEtatu wymiarEtatu;
                        // Progressive tables supply their rate, others their monthly minimum. When
                        // no monthly limit row exists, the amount stays zero and the component is
                        // skipped.
                        kwotaSkladnikaWyplaty = danyLimitnaglowek.czyProgresja == true ? kPLimityMc.stopa : kPLimityMc.minMc;
                        // For tables scaled by working time, the amount is multiplied by the
                        // DecimalEtat of the parsed fraction, so a value of 0.5 halves it. If
                        // kpkhp is null or its etat cannot be parsed, the exception is caught and
                        // the unscaled amount is kept.
                        if (danyLimitnaglowek.razyEtat == true)
                        {
                            try
                            {
                                wymiarEtatu = new XInfra.XKP.StrukturyDanychKP.WymiarEtatu();
                                wymiarEtatu = wymiarEtatu.FromString00L00M(kpkhp.etat);
                                kwotaSkladnikaWyplaty *= wymiarEtatu.DecimalEtat;
                            }
                            catch
                            {
                            }
                        }
                    }
                    if (kwotaSkladnikaWyplaty != 0)
                    {
                        // Checks the already filtered rows for the same key and component code. A
                        // component that is already present is never inserted a second time.
                        DataRow[] skladniki = wiersze.Select("OkresO=" + pOkresO.ToString() + " and RejestrLP='" + pRejestr.ToString() + "' and RokObrach=" + pRok.ToString() + " and McObrach=" + pMiesiac.ToString() + " and NrListy=" + pNrListy.ToString() + " and NrEwid=" + pNrEwid.ToString() + " and TypUmowy='" + pTypUmowy.ToString() + "' and NrUmowyWyplaty='" + pNrUmowyWyplaty + "' and KodSkPl='" + danywslskwyp.kodSkl + "'");
                        if (skladniki.Length == 0)
                        {
                            KPWyplatySkladniki kPWyplatySkladnikimemstorage = new KPWyplatySkladniki();
                            kPWyplatySkladnikimemstorage.dataCzas = DateTime.Now.Date;
                            kPWyplatySkladnikimemstorage.dniRobAbsencji = 0;
                            kPWyplatySkladnikimemstorage.godzRobAbsencji = 0;
                            kPWyplatySkladnikimemstorage.idPozycjiLP = 0;
                            kPWyplatySkladnikimemstorage.iloscDniPracy = 0;
                            kPWyplatySkladnikimemstorage.indeksK = SzukajXIndeksK(pRok, pMiesiac, pNrEwid, pTypUmowy, pNrUmowyWyplaty);
                            kPWyplatySkladnikimemstorage.kodSkPl = danywslskwyp.kodSkl;
                            kPWyplatySkladnikimemstorage.kolejnoscObliczania = danywslskwyp.kolejnoscOblicz;
                            kPWyplatySkladnikimemstorage.kolejnoscPotracania = danywslskwyp.kolejnoscPotrac;
                            kPWyplatySkladnikimemstorage.kursDoWalutyBilansowej = kursDoWalutyBilansowej;
                            kPWyplatySkladnikimemstorage.kursDoWalutyLP = kursDoWalutyBilansowej;
                            kPWyplatySkladnikimemstorage.kwartalNalezny = 0;
                            kPWyplatySkladnikimemstorage.mcNalezny = danyLimitnaglowek.kalendarzowo == true ? dataDo.Month : pMiesiac;  // w limitach dla X jest kalendarzowo a jest wypłata za poprzedni miesiac  więc nie można dac po prostu pMiesiac
                            kPWyplatySkladnikimemstorage.mcObrach = pMiesiac;
                            kPWyplatySkladnikimemstorage.nrAbsencji = null;
                            kPWyplatySkladnikimemstorage.nrDokumZrodlo = "";
                            kPWyplatySkladnikimemstorage.nrEwid = pNrEwid;
                            kPWyplatySkladnikimemstorage.nrListy = pNrListy;
                            kPWyplatySkladnikimemstorage.nrUmowy = pNrUmowyWyplaty;
                            kPWyplatySkladnikimemstorage.nrUmowyWyplaty = pNrUmowyWyplaty;
                            kPWyplatySkladnikimemstorage.nrZasilku = null;
                            kPWyplatySkladnikimemstorage.okresO = pOkresO;
                            kPWyplatySkladnikimemstorage.opisPzycji = "";
                            kPWyplatySkladnikimemstorage.pochodzenieEtap = pTrybObliczen;
                            kPWyplatySkladnikimemstorage.podstDodat = pPodstDodat;
                            kPWyplatySkladnikimemstorage.rejestrLP = pRejestr;
                            // Mirrors mcNalezny: the due year comes from the payment month for
                            // calendar-based tables and from pRok otherwise.
                            kPWyplatySkladnikimemstorage.rokNalezny = danyLimitnaglowek.kalendarzowo == true ? dataDo.Year : pRok;
                            kPWyplatySkladnikimemstorage.rokObrach = pRok;
                            kPWyplatySkladnikimemstorage.symbDokPlac = "";
                            kPWyplatySkladnikimemstorage.syWaluty = danywslskwyp.syWaluty;
                            kPWyplatySkladnikimemstorage.typUmowy = pTypUmowy;
                            kPWyplatySkladnikimemstorage.wartoscBilansowa = kwotaSkladnikaWyplaty;
                            kPWyplatySkladnikimemstorage.wartoscLP = kwotaSkladnikaWyplaty;
                            // Only when the component currency equals the list currency is the
                            // list-currency value filled here. Otherwise it is left at zero, and
                            // that zero makes the next loop convert it through
                            // KPLPOblicz_WyplatyWaluty.
                            if (kPWyplatySkladnikimemstorage.syWaluty == kPLPWYALL.syWaluty)
                            {
                                // taka sama waluta jako wypłata 
                                kPWyplatySkladnikimemstorage.wartoscWalutyLP = kwotaSkladnikaWyplaty;
                                kPWyplatySkladnikimemstorage.kursDoWalutyLP = kursDoWalutyBilansowej;
                            }
                            else
                            {
                                kPWyplatySkladnikimemstorage.wartoscWalutyLP = 0;
                                kPWyplatySkladnikimemstorage.kursDoWalutyLP = 0;
                            }
                            kPWyplatySkladnikimemstorage.DopiszAutoLP();  //INSERT skladnika X
                        }
                    }
                }
            }

            // wszystkie składniki przypisane w operatach

            wiersze = KPWyplatySkladniki.DajWierszeOkresRejestrRokMiesNrEwidNrListy(pOkresO, pRejestr, pRok, pMiesiac, pNrEwid, pNrListy);
            for (int i = 0; i < wiersze.Rows.Count; i++)
            {
                KPWyplatySkladniki kPWyplatySkladniki = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(wiersze.Rows[i]);
                // Conversion runs for rows in a currency other than the list's, with a nonzero
                // list value and a zero balance or list-currency value.
                if (kPWyplatySkladniki.syWaluty != null && kPWyplatySkladniki.syWaluty != kPLPWYALL.syWaluty && kPWyplatySkladniki.wartoscLP.Value != 0 &&
                    (kPWyplatySkladniki.wartoscBilansowa == 0 || kPWyplatySkladniki.wartoscWalutyLP == 0))//inna waluta więc bez dat
                {
                    KPLPOblicz_WyplatyWaluty(walutaBilansowa, kPWyplatySkladniki, kPLPWYALL);
                }
                // bindownie par.global może się zmieniać
                kPWyplatySkladniki.kolejnoscObliczania = XSlSkPl.DajObiekt(kPWyplatySkladniki.kodSkPl).kolejnoscOblicz;
                // Every row is written back, even when neither its currency values nor its order
                // changed.
                kPWyplatySkladniki.Modyfikuj();
            }

            decimal nettoWyl = 0;
            DataTable ROBDane = KPWyplatySkladniki.DajWierszeOkresRejestrRokMiesNrEwidNrListyNrUmowu(pOkresO, pRejestr, pRok, pMiesiac, pNrEwid, pNrListy, pNrUmowyWyplaty);
            // Keyed by IdPozycjiLP, so each stored row appears once in the working table.
            ROBDane.PrimaryKey = new DataColumn[] { ROBDane.Columns["IdPozycjiLP"] };
            for (int i = 0; i < ROBDane.Rows.Count; i++)
            {
                // Codes are trimmed so that later exact comparisons, such as the match against the
                // deferred relief code, do not fail on padding.
                ROBDane.Rows[i]["KodSkPl"] = ROBDane.Rows[i]["KodSkPl"].ToString().Trim();
            }
            // Starts empty; KPOblicz_Proc receives it, and the loops below read and change its
            // rows by IdPozycjiLP and KodSkPl.
            DataTable dtROBPotracenia = ROBPotracenia();
            // The returned net amount is later reduced by the relief sum, moved by the deferred
            // relief difference and settled with nettoRozl before it is stored as X1N.
            nettoWyl = KPOblicz_Proc(pRejestr, pOkresO, pRok, pMiesiac, pNrListy, pNrEwid, pTypUmowy, pNrUmowyWyplaty, kPLPWYALL.dataWyplaty.Value, 0, pTrybObliczen, dtROBPotracenia, ROBDane);

            for (int i = 0; i < ROBDane.Rows.Count; i++)                                                                                  // RYKI NIE DOTYCZA POZYCJI WYLICZONYCH W TYM ETAPIE
            {
                KPWyplatySkladniki kPMem = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(ROBDane.Rows[i]);

                // A working row is saved only if storage lacks it. Rows without an absence number
                // are matched by code, indeksK and contract, and rows described as "Korekta
                // system" are never saved by this branch. Rows with an absence number are matched
                // by that number and the start of the absence period.
                if (kPMem.nrAbsencji == null && !(KPWyplatySkladniki.CzyIstniejeZNrEwidKodSkladnikaIndeksK(kPMem.okresO.Value, kPMem.rejestrLP.Value, kPMem.rokObrach.Value, kPMem.mcObrach.Value, kPMem.nrListy.Value, kPMem.nrEwid.Value, kPMem.kodSkPl, kPMem.indeksK.Value, kPMem.nrUmowyWyplaty) && kPMem.opisPzycji != "Korekta system")
                    || kPMem.nrAbsencji != null && !KPWyplatySkladniki.CzyIstniejeZNrEwidKodSkladnikaNrAbsencjiIndeksK(kPMem.okresO.Value, kPMem.rejestrLP.Value, kPMem.rokObrach.Value, kPMem.mcObrach.Value, kPMem.nrListy.Value, kPMem.nrEwid.Value, kPMem.kodSkPl, kPMem.nrAbsencji.Value, kPMem.indeksK.Value, kPMem.nrUmowyWyplaty, kPMem.okresAbsOd.Value))
                {
                    // Rows with all three values zero are not stored; instead their matching
                    // deduction row is removed in the else branch.
                    if (!(kPMem.wartoscBilansowa == 0 && kPMem.wartoscLP == 0 && kPMem.wartoscWalutyLP == 0))
                    {
                        // Both currency values are derived from the balance value. For example,
                        // balance 400 at a rate of 4 gives 100. When a rate of zero comes back,
                        // the earlier value is kept and no division happens.
                        if (kPMem.syWaluty != null) // składnik odliczający w walucie
                        {
                            if (kPMem.syWaluty == walutaBilansowa)
                            {
                                kPMem.kursDoWalutyLP = kursDoWalutyBilansowej;
                                kPMem.wartoscWalutyLP = kPMem.wartoscBilansowa;
                            }
                            else
                            {
                                kPMem.kursDoWalutyLP = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(pOkresO, pRejestr, new RokMiesiac(pRok, pMiesiac), pNrListy, kPMem.syWaluty);
                                if (kPMem.kursDoWalutyLP != 0)
                                {
                                    kPMem.wartoscWalutyLP = kPMem.wartoscBilansowa / kPMem.kursDoWalutyLP;
                                }
                            }

                            if (kPLPWYALL.syWaluty == walutaBilansowa)
                            {
                                kPMem.kursDoWalutyBilansowej = kursDoWalutyBilansowej;
                                kPMem.wartoscLP = kPMem.wartoscBilansowa;
                            }
                            else
                            {
                                kPMem.kursDoWalutyBilansowej = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(pOkresO, pRejestr, new RokMiesiac(pRok, pMiesiac), pNrListy, kPLPWYALL.syWaluty);
                                if (kPMem.kursDoWalutyBilansowej != 0) kPMem.wartoscLP = kPMem.wartoscBilansowa / kPMem.kursDoWalutyBilansowej;
                            }
                        }

                        // DopiszAutoLP returns the id assigned in storage. Deduction rows that
                        // pointed at the row's working id are re-pointed to it, so the lookup by
                        // IdPozycjiLP further down finds the stored row.
                        int pIdPozycji = kPMem.DopiszAutoLP();

                        for (int j = 0; j < dtROBPotracenia.Rows.Count; j++)
                        {
                            if (kPMem.idPozycjiLP.Value == int.Parse(dtROBPotracenia.Rows[j]["IdPozycjiLP"].ToString()) && kPMem.kodSkPl == dtROBPotracenia.Rows[j]["KodSkPl"].ToString())
                                dtROBPotracenia.Rows[j]["IdPozycjiLP"] = pIdPozycji;
                        }
                    }
                    else
                    {
                        bool brak = false;
                        // The search stops after the first removal, which also avoids continuing
                        // over a row collection whose indexes have just shifted.
                        for (int j = 0; j < dtROBPotracenia.Rows.Count && !brak; j++)
                        {
                            if (kPMem.idPozycjiLP.Value == int.Parse(dtROBPotracenia.Rows[j]["IdPozycjiLP"].ToString()) && kPMem.kodSkPl == dtROBPotracenia.Rows[j]["KodSkPl"].ToString())
                            {
                                dtROBPotracenia.Rows.Remove(dtROBPotracenia.Rows[j]);
                                brak = true;
                            }
                        }
                    }

                }
            }
            // limit uKs powyżej 12800
            if (kPLPWYALL.dataWyplaty.Value.Year >= 2022)
            {
                // The relief recalculation runs only when this global parameter equals "T",
                // ignoring case, and only when PrzychWynag is configured.
                string daowogodnalOdrocznego = Infra.XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc("UKS_KazdaLista");
                if (string.Equals("T", daowogodnalOdrocznego, StringComparison.CurrentCultureIgnoreCase))
                {
                    string skladnikWynagrodzenia = Infra.XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc("PrzychWynag");
                    string skladnikWyplaty = Infra.XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc("PrzychPrAutor");
                    string kodSklOdrocz = Infra.XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc("GFSPODODROCZ");

                    if (!string.IsNullOrEmpty(skladnikWynagrodzenia))
                    {
                        // The working table is passed on only while the list stage, parsed as an
                        // integer, is below 20; otherwise the helpers receive null.
                        var roboczy = ((int.Parse(kPLPWYALL.etap) < 20) ? ROBDane : null);
                        
                        // The returned sum is subtracted from the net amount at once; it also
                        // feeds the deferred component correction below.
                        decimal sumaTmp = KPLP_Etap10_Ulga_KlasaSrednia_NrEwid(pRejestr, pRok, pMiesiac, new RokMiesiac(kPLPWYALL.dataWyplaty.Value), pNrListy, skladnikWynagrodzenia, skladnikWyplaty, true, pNrEwid, new UmowaIdentyfikator(pNrEwid, pTypUmowy, pNrUmowyWyplaty), roboczy, dtROBPotracenia, "21");
                        nettoWyl -= sumaTmp;
                        if( !string.IsNullOrEmpty( kodSklOdrocz))
                        {
                            // Takes the first working row whose trimmed code equals the
                            // GFSPODODROCZ parameter. If there is none, nothing else in this block
                            // changes.
                            DataRow rowUops = ROBDane.Rows.Cast<DataRow>().Where(r => (string)r["KodSkPl"] == kodSklOdrocz).FirstOrDefault();
                            if (rowUops != null)
                            {
                                // składnik UOPS wyliczony
                                decimal kwota = (decimal)rowUops["WartoscLP"];
                                decimal nowaKwota;

                                decimal kwotaTylkoUS = WyliczPrzychodDoUlgi(roboczy, pNrEwid, pRejestr, new RokMiesiac(kPLPWYALL.dataWyplaty.Value), skladnikWynagrodzenia, skladnikWyplaty, XSlSkPl.DajSkladnikiDlaSySlowKluczaZal("Z", KluczDodatkow));
                                
                                // Above 12800 of income the deferred component becomes zero.
                                // Otherwise it becomes the smaller of zero and its amount minus
                                // the relief sum. For example, an amount of -50 with a relief sum
                                // of 30 gives -80.
                                if ( kwotaTylkoUS > 12800)
                                {
                                    nowaKwota = 0;
                                    // Only while a debugger is attached does execution pause here,
                                    // and only when the relief sum is nonzero; outside a debugger
                                    // this has no effect.
                                    if(sumaTmp != 0 && System.Diagnostics.Debugger.IsAttached)
                                    {
                                        System.Diagnostics.Debugger.Break();
                                    }
                                }
                                else
                                {
                                    nowaKwota = Math.Min(0, kwota - sumaTmp);
                                }
                                // The net amount moves by the opposite of the change. In the
                                // example, -80 minus -50 is -30, so net grows by 30. Dropping from
                                // -50 to zero makes the difference 50, so net falls by 50.
                                decimal roznicaUOPS = nowaKwota-kwota;
                                nettoWyl -= roznicaUOPS;
                                // All three value columns receive the same figure, with no rate
                                // applied.
                                rowUops["WartoscLP"] = nowaKwota;
                                rowUops["WartoscBilansowa"] = nowaKwota;
                                rowUops["WartoscWalutyLP"] = nowaKwota;

                                // update w bazie istniejący wynik            
                                KPWyplatySkladniki sklUops = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(rowUops);
                                // Looked up by list, person, contract and code. A missing row is
                                // inserted, while an existing one is overwritten only when its
                                // origin stage is empty or parses above 2. In any other case the
                                // stored row keeps its old value, even though the working tables
                                // now hold the new one.
                                KPWyplatySkladniki sklUopsJest = KPWyplatySkladniki.DajObiekt(sklUops.okresO.Value, sklUops.rejestrLP.Value, sklUops.rokObrach.Value, sklUops.mcObrach.Value, sklUops.nrListy.Value, sklUops.nrEwid.Value, sklUops.nrUmowy, sklUops.kodSkPl);
                                if( sklUopsJest == null)
                                {
                                    sklUops.Dopisz();
                                } else
                                if (string.IsNullOrEmpty(sklUopsJest.pochodzenieEtap) || int.Parse(sklUopsJest.pochodzenieEtap) > 2)
                                {
                                    // Uops zależny od ostatecznej wartości netto

                                    sklUops.idPozycjiLP = sklUopsJest.idPozycjiLP;
                                    sklUops.Modyfikuj();
                                }                                

                                // The deduction table is kept equal to the working row, so the
                                // shortfall check below compares against the corrected amount.
                                DataRow rowPotr = dtROBPotracenia.Rows.Cast<DataRow>().Where(r => (string)r["KodSkPl"] == kodSklOdrocz).FirstOrDefault();
                                if(rowPotr != null)
                                {
                                    rowPotr["WartoscLP"] = rowUops["WartoscLP"];
                                    rowPotr["WartoscBilansowa"] = rowUops["WartoscBilansowa"];
                                    rowPotr["WartoscWalutyLP"] = rowUops["WartoscWalutyLP"];
                                }
                            }
                        }
                    }
                }
            }
          
            // The settlement amount returned here is added to the net when X1N is written. When it
            // is zero, the deduction check below is skipped.
            decimal nettoRozl = KPLPKontr_NettoUjemne(nettoWyl, dtROBPotracenia);
// Potrącenia zależne od wyliczonej wartości netto
            if (nettoRozl != 0)
            {

                for (int i = 0; i < dtROBPotracenia.Rows.Count; i++)
                {
                    KPWyplatySkladniki kPLPSkladnikiWyplatymemstorage = KPWyplatySkladniki.DajObiekt(pOkresO, pRejestr, pRok, pMiesiac, pNrListy, int.Parse(dtROBPotracenia.Rows[i]["IdPozycjiLP"].ToString()));
                    // A deduction missing from storage counts as zero, so the difference is minus
                    // the computed amount. If that difference is not zero, it is reported, and a
                    // missing stored object is left unmodified.
                    decimal ROZNICA = (decimal)(kPLPSkladnikiWyplatymemstorage != null && kPLPSkladnikiWyplatymemstorage.wartoscWalutyLP != null ? kPLPSkladnikiWyplatymemstorage.wartoscWalutyLP.Value : 0) - (decimal)dtROBPotracenia.Rows[i]["WartoscWalutyLP"];
                    if (ROZNICA != 0)
                    {
                        // The report names the component code followed by its short name and
                        // records the difference between stored and computed amounts; stored 200
                        // against computed 150 reports 50.
                        KPLPRaport_Zapisz(pRejestr, pRok, pMiesiac, pNrListy, 2, "Niezrealizowane potrącenie " + dtROBPotracenia.Rows[i]["KodSkPl"].ToString() + XSlSkPl.DajObiekt(dtROBPotracenia.Rows[i]["KodSkPl"].ToString()).nazwaSkr, pNrEwid, ROZNICA);
                        if (kPLPSkladnikiWyplatymemstorage == null)
                            continue;
                        // The stored row takes the computed list-currency amount, and its other
                        // two values are obtained by dividing that amount by the row's own rates.
                        kPLPSkladnikiWyplatymemstorage.wartoscWalutyLP = (decimal)dtROBPotracenia.Rows[i]["WartoscWalutyLP"];
                        kPLPSkladnikiWyplatymemstorage.wartoscBilansowa = (decimal)dtROBPotracenia.Rows[i]["WartoscWalutyLP"] / kPLPSkladnikiWyplatymemstorage.kursDoWalutyBilansowej;
                        kPLPSkladnikiWyplatymemstorage.wartoscLP = (decimal)dtROBPotracenia.Rows[i]["WartoscWalutyLP"] / kPLPSkladnikiWyplatymemstorage.kursDoWalutyLP;
                        kPLPSkladnikiWyplatymemstorage.Modyfikuj();
                    }
                }
            }

            // The same index is written on both X1N and X2G.
            int pIndeks = SzukajXIndeksK(pRok, pMiesiac, pNrEwid, pTypUmowy, pNrUmowyWyplaty);

            // X1N holds the final net, nettoWyl plus nettoRozl, in the balance currency. The list
            // value is divided by the list currency rate, so a net of 1000 at a rate of 4 gives
            // 250.
            KPWyplatySkladniki kPLPSkladnikiWyplatymemstorage1 = new KPWyplatySkladniki();
            kPLPSkladnikiWyplatymemstorage1.dataCzas = DateTime.Now.Date;
            kPLPSkladnikiWyplatymemstorage1.dniRobAbsencji = 0;
            kPLPSkladnikiWyplatymemstorage1.godzRobAbsencji = 0;
            kPLPSkladnikiWyplatymemstorage1.idPozycjiLP = 0;
            kPLPSkladnikiWyplatymemstorage1.iloscDniPracy = 0;
            kPLPSkladnikiWyplatymemstorage1.indeksK = pIndeks;
            kPLPSkladnikiWyplatymemstorage1.kodSkPl = "X1N";
            kPLPSkladnikiWyplatymemstorage1.kolejnoscObliczania = 0;
            kPLPSkladnikiWyplatymemstorage1.kolejnoscPotracania = 0;
            kPLPSkladnikiWyplatymemstorage1.kursDoWalutyBilansowej = kursDoWalutyBilansowej;
            if (kPLPWYALL.syWaluty == walutaBilansowa)
                kPLPSkladnikiWyplatymemstorage1.kursDoWalutyLP = kursDoWalutyBilansowej;
            else
                kPLPSkladnikiWyplatymemstorage1.kursDoWalutyLP = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(pOkresO, pRejestr, new RokMiesiac(pRok, pMiesiac), pNrListy, kPLPWYALL.syWaluty);
            kPLPSkladnikiWyplatymemstorage1.kwartalNalezny = 0;
            kPLPSkladnikiWyplatymemstorage1.mcNalezny = pMiesiac;
            kPLPSkladnikiWyplatymemstorage1.mcObrach = pMiesiac;
            kPLPSkladnikiWyplatymemstorage1.nrAbsencji = null;
            kPLPSkladnikiWyplatymemstorage1.nrDokumZrodlo = "";
            kPLPSkladnikiWyplatymemstorage1.nrEwid = pNrEwid;
            kPLPSkladnikiWyplatymemstorage1.nrListy = pNrListy;
            kPLPSkladnikiWyplatymemstorage1.nrUmowy = pNrUmowyWyplaty;
            kPLPSkladnikiWyplatymemstorage1.nrUmowyWyplaty = pNrUmowyWyplaty;
            kPLPSkladnikiWyplatymemstorage1.nrZasilku = null;
            kPLPSkladnikiWyplatymemstorage1.okresO = pOkresO;
            kPLPSkladnikiWyplatymemstorage1.opisPzycji = "";
            kPLPSkladnikiWyplatymemstorage1.pochodzenieEtap = pTrybObliczen;
            kPLPSkladnikiWyplatymemstorage1.podstDodat = pPodstDodat;
            kPLPSkladnikiWyplatymemstorage1.rejestrLP = pRejestr;
            kPLPSkladnikiWyplatymemstorage1.rokNalezny = pRok;
            kPLPSkladnikiWyplatymemstorage1.rokObrach = pRok;
            kPLPSkladnikiWyplatymemstorage1.symbDokPlac = "";
            kPLPSkladnikiWyplatymemstorage1.syWaluty = walutaBilansowa;
            kPLPSkladnikiWyplatymemstorage1.typUmowy = pTypUmowy;
            kPLPSkladnikiWyplatymemstorage1.wartoscBilansowa = (nettoWyl + nettoRozl) / kPLPSkladnikiWyplatymemstorage1.kursDoWalutyBilansowej; //zaokr bilansowa
            kPLPSkladnikiWyplatymemstorage1.wartoscLP = (nettoWyl + nettoRozl) / kPLPSkladnikiWyplatymemstorage1.kursDoWalutyLP;
            kPLPSkladnikiWyplatymemstorage1.wartoscWalutyLP = nettoWyl + nettoRozl;
            kPLPSkladnikiWyplatymemstorage1.DopiszAutoLP();

            // The X1N object is reused for X2G with zero values and the same key. It is inserted
            // only if no X2G exists yet, and then handed to AktualizujSkladnikX2GOsoby by key.
            kPLPSkladnikiWyplatymemstorage1.kodSkPl = "X2G";
            kPLPSkladnikiWyplatymemstorage1.wartoscBilansowa = 0;
            kPLPSkladnikiWyplatymemstorage1.wartoscLP = 0;
            kPLPSkladnikiWyplatymemstorage1.wartoscWalutyLP = 0;
            if (!KPWyplatySkladniki.CzyIstnieje(kPLPSkladnikiWyplatymemstorage1.okresO.Value, kPLPSkladnikiWyplatymemstorage1.rejestrLP.Value, kPLPSkladnikiWyplatymemstorage1.rokObrach.Value, kPLPSkladnikiWyplatymemstorage1.mcObrach.Value, kPLPSkladnikiWyplatymemstorage1.nrListy.Value, kPLPSkladnikiWyplatymemstorage1.nrEwid.Value, kPLPSkladnikiWyplatymemstorage1.nrUmowy, kPLPSkladnikiWyplatymemstorage1.kodSkPl))
                kPLPSkladnikiWyplatymemstorage1.DopiszAutoLP();
            AktualizujSkladnikX2GOsoby(kPLPSkladnikiWyplatymemstorage1.okresO.Value, kPLPSkladnikiWyplatymemstorage1.rejestrLP.Value, new RokMiesiac(kPLPSkladnikiWyplatymemstorage1.rokObrach.Value, kPLPSkladnikiWyplatymemstorage1.mcObrach.Value), kPLPSkladnikiWyplatymemstorage1.nrListy.Value, kPLPSkladnikiWyplatymemstorage1.nrEwid.Value, pNrUmowyWyplaty);

            // Runs after all rows for this person are written, as the last step of the method.
            KPLPRejestr_Osoba(pRejestr, new RokMiesiac(pRok, pMiesiac), pNrListy, pNrEwid, pNrUmowyWyplaty);

        }

        /// <summary>Przygotowuje tabelę dla magicznego procesu KPOblicz_Proc z udziałem kolumny, która przechowuje zapamiętaną kolejność potrąceń
        /// </summary>
        public DataTable ROBPotracenia()
        {
            // Template for the deductions table. The composite key of order and code rejects a
            // second row with the same pair, and IdPozycjiLP links each row to its position on the
            // list.
            DataTable ROBPotraceniamemstorage = new DataTable();
            ROBPotraceniamemstorage.Columns.Add("KolejnoscPotracania", System.Type.GetType("System.Int16"));
            ROBPotraceniamemstorage.Columns.Add("KodSkPl", System.Type.GetType("System.String"));
            ROBPotraceniamemstorage.Columns.Add("WartoscLP", System.Type.GetType("System.Decimal"));
            ROBPotraceniamemstorage.Columns.Add("WartoscBilansowa", System.Type.GetType("System.Decimal"));
            ROBPotraceniamemstorage.Columns.Add("WartoscWalutyLP", System.Type.GetType("System.Decimal"));
            ROBPotraceniamemstorage.Columns.Add("IdPozycjiLP", System.Type.GetType("System.Int32"));
            ROBPotraceniamemstorage.PrimaryKey = new DataColumn[] { ROBPotraceniamemstorage.Columns["KolejnoscPotracania"], ROBPotraceniamemstorage.Columns["KodSkPl"] };
            return ROBPotraceniamemstorage;
        }

        /// <summary>
        /// Empty table of named values keyed by Symbol, so each symbol can hold one value; nothing
        /// in this file calls it.
        /// </summary>
        public DataTable ROBSymbole()
        {
            DataTable ROBSymbolemstorage = new DataTable();
            ROBSymbolemstorage.Columns.Add("Symbol", System.Type.GetType("System.String"));
            ROBSymbolemstorage.Columns.Add("Wartosc", System.Type.GetType("System.Decimal"));
            ROBSymbolemstorage.PrimaryKey = new DataColumn[] { ROBSymbolemstorage.Columns["Symbol"] };
            return ROBSymbolemstorage;
        }
    }
}
