/*
 * Creates automatically generated KPWyplatySkladniki rows for one person on one payroll list in
 * Etap10. KPLPEtap10_RachSkl copies the components of a KPUCRachunki record onto the list. Each
 * copied row gets its list-currency fields set, passes through KPLPOblicz_WyplatyWaluty, and is
 * then inserted. KPLPEtap10_PPK looks up the person's PPK event valid on the list's payment date
 * and reads limit tables 24, 25 and 26. It inserts the S0PPK1 to S0PPK4 components that are not on
 * the list yet, and for one register and template combination it also writes a summed S5PPK
 * component. Both methods take the operator login from upr, and the ref flag pokazywacKomunikaty
 * lets the caller stop repeated limit messages.
 */
using System;
using System.Windows.Forms;
using System.Data;


using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.ListaPlac;
using Infra.XInfra;
using Infra.XInfra.XKPSlowniki;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        #region Umowy rachunki skladnik

        /// <summary>
        /// Copies every component of the given KPUCRachunki record whose pochodzenieEtap is 20 or
        /// lower onto the payroll list as a new KPWyplatySkladniki row with source "UCR". Rows are
        /// inserted one by one inside the loop, so a failure part way leaves the rows already
        /// written in place.
        /// </summary>
        public void KPLPEtap10_RachSkl(
            Char pRejestr,
            int pOkres,
            int pRok,
            int pMiesiac,
            int pNrListy,
            int pNrEwid,
            Char pTypUmowy,
            string pNrUmowy,
            Char pPodstDodat,
            int vIndeksK,
            KPUCRachunki kpUCRachunki
            )
        {
            // Used as the list-currency rate only when the component's currency matches the list's
            // currency; otherwise the rate is set to 0.
            int rkWaluty = 1; // kurs waluty

            // Components are selected by person, contract type and number, plus the bill's date
            // and number; both Value reads throw if the bill has no date or number.
            KPUCRachSkl[]  bzUCRachSkl = KPUCRachSkl.DajRachSklDlaPozycjiKPUCRachunki(pNrEwid, pTypUmowy, pNrUmowy, kpUCRachunki.dataRachunku.Value, kpUCRachunki.nrRachunku.Value);
            for (int k = 0; k < bzUCRachSkl.Length;k++)
            {
                // int.Parse throws on an empty or non-numeric pochodzenieEtap, which stops the
                // whole loop. For example "21" is skipped and "10" is copied.
                if (int.Parse(bzUCRachSkl[k].pochodzenieEtap) > 20) continue;

                // A zero amount falls back to the quantity. For example wartosc 0 with ilosc 8
                // gives 8, while wartosc 150 gives 150 whatever the quantity.
                decimal wartosc = bzUCRachSkl[k].wartosc.Value != 0 ? bzUCRachSkl[k].wartosc.Value : bzUCRachSkl[k].ilosc.Value; 
                // The component's currency is upper-cased here, so the comparison below matches a
                // register currency only when that one is upper-case as well.
                KPWyplatySkladniki roDod = new KPWyplatySkladniki(
                        pOkres,
                        'C',
                        pRok,
                        pMiesiac,
                        pNrListy,
                        0,
                        pNrEwid,
                        pNrUmowy,
                        pTypUmowy,
                        pNrUmowy,
                        pPodstDodat,
                        bzUCRachSkl[k].kodSkladn,
                        "",
                        wartosc,
                        null,
                        null,
                        null,
                        null,
                        pRok,
                        pMiesiac,
                        0,
                        bzUCRachSkl[k].waluta.ToUpper(),
                        0,
                        0,
                        0,
                        0,
                        "UCR",
                        kpUCRachunki.nrDokumZrodlo,
                        bzUCRachSkl[k].pochodzenieEtap,
                        0,
                        0,
                        0,
                        0,
                        0,
                        vIndeksK,
                        upr.Login,
                        DateTime.Now
                        );

                // The payroll register is read again on every iteration. The comparison is a plain
                // string equality.
                if (roDod.syWaluty == KPWyplatyRejestr.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy).syWaluty)
                {
                    roDod.wartoscWalutyLP = roDod.wartoscLP;
                    roDod.kursDoWalutyLP = rkWaluty;
                }
                else
                {
                    // A foreign-currency component starts with no list-currency value or rate;
                    // KPLPOblicz_WyplatyWaluty is left to fill them.
                    roDod.wartoscWalutyLP = 0;
                    roDod.kursDoWalutyLP = 0;
                }

                // The register passed here is found from the row's own period, register, year,
                // month and list fields, not from the method's parameters. The first argument is
                // the balance currency for the row's period.
                KPLPOblicz_WyplatyWaluty(XFirmaCechy.DajWaluteBilansowa(roDod.okresO.Value), roDod, KPWyplatyRejestr.DajObiekt(roDod.okresO.Value, roDod.rejestrLP.Value, roDod.rokObrach.Value, roDod.mcObrach.Value, roDod.nrListy.Value));

                // An empty currency code is stored as null rather than as an empty string.
                if (roDod.syWaluty == "") { roDod.syWaluty = null; }
                // Inserting happens last, after all currency fields are settled.
                roDod.DopiszAutoLP();
            }
        }

        #endregion

        # region  etap10_PPK

        /// <summary>
        /// Adds PPK components for one person and contract on a list, but only when an active PPK
        /// event is found for the list's payment date. Components that already exist are never
        /// overwritten, except S5PPK. Setting pokazywacKomunikaty to false tells the caller not to
        /// show further limit messages.
        /// </summary>
        private void KPLPEtap10_PPK(
            Char pRejestr, 
            int pOkres, 
            int pRok,
            int pMiesiac,
            int pNrListy,
            int pNrEwid,
            Char pTypUmowy,
            string pNrUmowyWyplaty,
            Char pPodstDodat,
            ref bool pokazywacKomunikaty
            )
        {
            int kurs = 1;
            // First and last day of the list's month. For example month 2 of a leap year gives
            // days 1 to 29, because one month is added and one day taken away.
            DateTime dFrom1 = new DateTime(pRok, pMiesiac, 1);
            DateTime dTo1 = dFrom1.AddMonths(1).AddDays(-1);
            // The list's payment date drives the event lookup and the "nalezny" month and year of
            // every row created below. Value throws if the register has no payment date.
            DateTime dataWyplaty = KPWyplatyRejestr.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy).dataWyplaty.Value;

            // Without an active XFirmaCechyPPK record no event is looked up, kpkop_ppk stays null,
            // and the method returns without writing anything.
            Infra.KP.PPK.CntrlPPK cntrlPPK = new Infra.KP.PPK.CntrlPPK(this.upr);
            Infra.KP.PPK.XFirmaCechyPPK xFirmaCechyPPK = Infra.KP.PPK.XFirmaCechyPPK.DajObiektAktywny();

            Infra.KP.PPK.KPKOP_PPK kpkop_ppk = null;
            if (cntrlPPK != null && xFirmaCechyPPK != null)
            {
                Infra.KP.PPK.KPKOP_PPK stanbiezacy = null;
                Infra.KP.PPK.KPKOP_PPK zdarzenie = null;
                // Returns both the person's current state and the event for the payment date, as
                // two separate out values.
                cntrlPPK.DajAktualnyKPKOP_PPKOsobyNaDzien(xFirmaCechyPPK.idPPK, pNrEwid, dataWyplaty, out stanbiezacy, out zdarzenie);

                // An unreported current state only adds a level-4 entry to the list report.
                // Whether processing continues is decided by the event test below, not by this
                // check.
                if (stanbiezacy != null && stanbiezacy.zgloszono == false)
                {
                    new Infra.KP.Dziedzinowa.KPWyplatyRaport(pRejestr, pRok, pMiesiac, pNrListy, DateTime.Now, 4, "PPK Występuje niezgłoszone zdarzenie. Pomijam.", pNrEwid, 0, upr.Login, DateTime.Now).Dopisz();
                }

                // The event is accepted only if its status counts as Aktywny and it has no
                // occurrence date or occurs after the payment date. An event dated on or before
                // the payment date is rejected.
                if (zdarzenie != null)
                    if (cntrlPPK.DajStatusWgZdarzenia(zdarzenie.zdarzenie, true) == Infra.KP.PPK.StatusPPKEnum.Aktywny  && (zdarzenie.dataWystapienia.HasValue == false || zdarzenie.dataWystapienia > dataWyplaty))
                        kpkop_ppk = zdarzenie;
            }

            // From here on kpkop_ppk is non-null, so the later null check on it always passes.
            if (kpkop_ppk == null) return;

            KPKHP EATKi = KPKHP.DajObiektOstatniPrzedDataTylkoUA(pNrEwid, pTypUmowy, pNrUmowyWyplaty, dTo1);

            // The register is needed again below for its register code and template name in the
            // S5PPK section.
            KPWyplatyRejestr LP = KPWyplatyRejestr.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy);

            // The same index is stamped on every PPK row created for this person.
            int indeksK = SzukajXIndeksK(pRok, pMiesiac, pNrEwid, pTypUmowy, pNrUmowyWyplaty);

            // Limits are taken as valid on the last day of the list's month, not on the payment
            // date.
            Infra.XInfra.XKPSlowniki.KPLimityMc mc24 = Infra.XInfra.XKPSlowniki.KPLimityMc.DajObiekt(24, dTo1);    // S0PPK1
            Infra.XInfra.XKPSlowniki.KPLimityMc mc26 = Infra.XInfra.XKPSlowniki.KPLimityMc.DajObiekt(26, dTo1);
            Infra.XInfra.XKPSlowniki.KPLimityMc mc25 = Infra.XInfra.XKPSlowniki.KPLimityMc.DajObiekt(25, dTo1);

            // Tables 24 and 25 are required; without either one nothing PPK-related is written for
            // this person.
            if (mc24 == null || mc25 == null)
            {
                if (pokazywacKomunikaty)
                    MessageBox.Show(@"Brak limitów (mies) dla n-ru tablicy 24 lub 25" + Environment.NewLine + "Obliczenia Etap10 PPK nie zotały zrobione");
                // Cleared even when no message was shown, so after the first missing limit the
                // caller's later calls stay silent.
                pokazywacKomunikaty = false;
                return;
            }

            // A missing table 26 only warns, and processing continues with the default used below.
            if (mc26 == null)
            {
                if (pokazywacKomunikaty)
                    MessageBox.Show(@"Brak limitów (mies) dla n-ru tablicy 26" + Environment.NewLine + "Nie wszystkie obliczenia Etap10 PPK zostaną zrobione");
                pokazywacKomunikaty = false;
            }


            // Because of the return above, tables 24 and 25 are always present here, so 1.5 and 2
            // are always replaced. Only the 0.0 default for table 26 can remain in use.
            decimal skladkaPodmiot = 1.5M;
            if (mc24 != null) skladkaPodmiot = mc24.maxMc;
            decimal skladkaPracownikaPodstawowa = 0.0M;
            if (mc26 != null) skladkaPracownikaPodstawowa = mc26.maxMc;
            decimal skladkaPracownikaPodwyzszona = 2M;
            if (mc25 != null) skladkaPracownikaPodwyzszona = mc25.maxMc;

            // Looked up by list key, person, contract and component code; a row that already
            // exists keeps its current value.
            KPWyplatySkladniki roCzesc =
                KPWyplatySkladniki.DajObiekt(
                pOkres, pRejestr, pRok, pMiesiac, pNrListy, pNrEwid, pNrUmowyWyplaty, "S0PPK1");

            // A new S0PPK1 row stores table 24's maxMc value. Its month and year are taken both
            // from the list (obrach) and from the payment date (nalezny). For example, list month
            // 3 paid in month 4 gives mcObrach 3 and mcNalezny 4.
            if (roCzesc == null)
            {
               roCzesc = new KPWyplatySkladniki
               {
                    dataCzas = DateTime.Now,
                    dniRobAbsencji = 0,
                    godzRobAbsencji = 0,
                    idPozycjiLP = 0,
                    iloscDniPracy = 0,
                    indeksK = indeksK,
                    kodSkPl = "S0PPK1",
                    kolejnoscObliczania = 0,
                    kolejnoscPotracania = 0,
                    kursDoWalutyBilansowej = 0,
                    kursDoWalutyLP = 0,
                    kwartalNalezny = 0,
                    mcNalezny = dataWyplaty.Month,
                    mcObrach = pMiesiac,
                    nrDokumZrodlo = "",
                    nrEwid = pNrEwid,
                    nrListy = pNrListy,
                    nrUmowy = pNrUmowyWyplaty,
                    nrUmowyWyplaty = pNrUmowyWyplaty,
                    okresO = pOkres,
                    oper = this.upr.Login,
                    opisPzycji = "",
                    pochodzenieEtap = "21",
                    podstDodat = pPodstDodat,
                    rejestrLP = pRejestr,
                    rokNalezny = dataWyplaty.Year,
                    rokObrach = pRok,
                    symbDokPlac = "",
                    typUmowy = pTypUmowy,
                    wartoscBilansowa = 0,
                    wartoscLP = skladkaPodmiot,
                    wartoscWalutyLP = 0
                };

                roCzesc.DopiszAutoLP();
            }
            // S0PPK2 follows the same insert-only-if-missing rule as S0PPK1.
            KPWyplatySkladniki roCzesc2 =
                KPWyplatySkladniki.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy, pNrEwid, pNrUmowyWyplaty, "S0PPK2");

            if (roCzesc2 == null)
            {
                // The value is the person's individual percentage when czyIndywWplata is true,
                // otherwise table 25's maxMc. Both Value reads throw if the field is null.
                roCzesc2 = new KPWyplatySkladniki
                {
                    dataCzas = DateTime.Now,
                    dniRobAbsencji = 0,
                    godzRobAbsencji = 0,
                    idPozycjiLP = 0,
                    iloscDniPracy = 0,
                    indeksK = indeksK,
                    kodSkPl = "S0PPK2",
                    kolejnoscObliczania = 0,
                    kolejnoscPotracania = 0,
                    kursDoWalutyBilansowej = 0,
                    kursDoWalutyLP = 0,
                    kwartalNalezny = 0,
                    mcNalezny = dataWyplaty.Month,
                    mcObrach = pMiesiac,
                    nrDokumZrodlo = "",
                    nrEwid = pNrEwid,
                    nrListy = pNrListy,
                    nrUmowy = pNrUmowyWyplaty,
                    nrUmowyWyplaty = pNrUmowyWyplaty,
                    okresO = pOkres,
                    oper = this.upr.Login,
                    opisPzycji = "",
                    pochodzenieEtap = "21",
                    podstDodat = pPodstDodat,
                    rejestrLP = pRejestr,
                    rokNalezny = dataWyplaty.Year,
                    rokObrach = pRok,
                    symbDokPlac = "",
                    typUmowy = pTypUmowy,
                    wartoscBilansowa = 0,
                    wartoscLP = (kpkop_ppk.czyIndywWplata.Value ? kpkop_ppk.indywWplataProcent.Value : skladkaPracownikaPodwyzszona), 
                    wartoscWalutyLP = 0
                };

                roCzesc2.DopiszAutoLP();
            }
            // S0PPK4 is considered only when the event has a positive additional individual
            // percentage; zero or negative skips it.
            if (kpkop_ppk.indywWplataDodatProcent.Value > 0)
            {
                KPWyplatySkladniki roCzesc4 =
                    KPWyplatySkladniki.DajObiekt(
                        pOkres, pRejestr, pRok, pMiesiac, pNrListy, pNrEwid, pNrUmowyWyplaty, "S0PPK4");

                if (roCzesc4 == null)
                {
                    roCzesc4 = new KPWyplatySkladniki
                    {
                        dataCzas = DateTime.Now,
                        dniRobAbsencji = 0,
                        godzRobAbsencji = 0,
                        idPozycjiLP = 0,
                        iloscDniPracy = 0,
                        indeksK = indeksK,
                        kodSkPl = "S0PPK4",
                        kolejnoscObliczania = 0,
                        kolejnoscPotracania = 0,
                        kursDoWalutyBilansowej = 0,
                        kursDoWalutyLP = 0,
                        kwartalNalezny = 0,
                        mcNalezny = dataWyplaty.Month,
                        mcObrach = pMiesiac,
                        nrDokumZrodlo = "",
                        nrEwid = pNrEwid,
                        nrListy = pNrListy,
                        nrUmowy = pNrUmowyWyplaty,
                        nrUmowyWyplaty = pNrUmowyWyplaty,
                        okresO = pOkres,
                        oper = this.upr.Login,
                        opisPzycji = "",
                        pochodzenieEtap = "21",
                        podstDodat = pPodstDodat,
                        rejestrLP = pRejestr,
                        rokNalezny = dataWyplaty.Year,
                        rokObrach = pRok,
                        symbDokPlac = "",
                        typUmowy = pTypUmowy,
                        wartoscBilansowa = 0,
                        wartoscLP = kpkop_ppk.indywWplataDodatProcent.Value,
                        wartoscWalutyLP = 0
                    };

                    roCzesc4.DopiszAutoLP();
                }
            }
            // S0PPK3 is considered only when the event has a positive firmaDodProcent, and it
            // stores that value unchanged.
            if (kpkop_ppk.firmaDodProcent.Value > 0)
            {
                KPWyplatySkladniki roCzesc3 =
                    KPWyplatySkladniki.DajObiekt(
                        pOkres, pRejestr, pRok, pMiesiac, pNrListy, pNrEwid, pNrUmowyWyplaty, "S0PPK3");
                if (roCzesc3 == null)
                {
                    roCzesc3 = new KPWyplatySkladniki
                    {
                        dataCzas = DateTime.Now,
                        dniRobAbsencji = 0,
                        godzRobAbsencji = 0,
                        idPozycjiLP = 0,
                        iloscDniPracy = 0,
                        indeksK = indeksK,
                        kodSkPl = "S0PPK3",
                        kolejnoscObliczania = 0,
                        kolejnoscPotracania = 0,
                        kursDoWalutyBilansowej = 0,
                        kursDoWalutyLP = 0,
                        kwartalNalezny = 0,
                        mcNalezny = dataWyplaty.Month,
                        mcObrach = pMiesiac,
                        nrDokumZrodlo = "",
                        nrEwid = pNrEwid,
                        nrListy = pNrListy,
                        nrUmowy = pNrUmowyWyplaty,
                        nrUmowyWyplaty = pNrUmowyWyplaty,
                        okresO = pOkres,
                        oper = this.upr.Login,
                        opisPzycji = "",
                        pochodzenieEtap = "21",
                        podstDodat = pPodstDodat,
                        rejestrLP = pRejestr,
                        rokNalezny = dataWyplaty.Year,
                        rokObrach = pRok,
                        symbDokPlac = "",
                        typUmowy = pTypUmowy,
                        wartoscBilansowa = 0,
                        wartoscLP = kpkop_ppk.firmaDodProcent.Value,
                        wartoscWalutyLP = 0
                    };

                    roCzesc3.DopiszAutoLP();
                }

            }

            

            //**************SKŁADKI PPK DODATECZNE/KORYGUJĄCE*******************/
            if (kpkop_ppk != null)
            {
                // Counts how many register and period entries this person has for the list key. It
                // is checked before any summing of transferred contributions.
                int iloRejestryOkresy = KPWyplatyOsoby.IleRejestrOkresRokMiesNrListyDlaNrEwid
                    (pRejestr, pOkres, pRok, pMiesiac, pNrListy, pNrEwid);

                // The S5PPK summary runs when the person appears at most once, or whenever
                // pPodstDodat is 'P'.
                if (iloRejestryOkresy <= 1 || pPodstDodat == 'P')
                {
                    // Only a register with code 80 that names a non-empty template qualifies.
                    if (LP.rejestrLP == 80 && LP.wzorzec != "")
                    {
                        KPWyplatyWzorce RW = KPWyplatyWzorce.DajObiekt(LP.wzorzec);
                        // Both template fields must equal 49; a template that cannot be found
                        // skips the section.
                        if (RW != null && RW.jakZSS_typU == 49 && RW.jakZSA == 49)  
                        {
                            DataSet gT = new DataSet();
                            // Fills gT with transferred contribution rows for the payment date's
                            // month and year. This query is also filtered by register, while the
                            // corrections query below is not.
                            Infra.KP.PPK.PPKSkladki.DajPrzekazaneBezPodatku(kpkop_ppk.idPPK, pNrEwid, dataWyplaty.Month, dataWyplaty.Year, pRejestr, gT);
                            decimal wartB = 0;
                            DateTime? maxPrzekazDate = null;


                            // Each row adds its skladkaPodZak and skladkaDodZak, and Value throws
                            // if either is null. For example, rows (10, 5) and (20, 0) give 35.
                            foreach (DataRow rowG in gT.Tables["PPKSkladki"].Rows)
                            {
                                Infra.KP.PPK.PPKSkladki k = Infra.KP.PPK.PPKSkladki.DataRow2PPKSkladki(rowG);
                                wartB += k.skladkaPodZak.Value + k.skladkaDodZak.Value;
                                // Overwritten on every row, so it ends as the transfer date of the
                                // last row read, in the order of the table.
                                maxPrzekazDate = k.dataPrzekazaniaPliku;
                            }
                            // Clearing the rows lets the same DataSet receive the corrections
                            // table.
                            gT.Clear();    
                        
                            // Corrections are added into the same total wartB as the contributions
                            // above.
                            Infra.KP.PPK.PPKKorekty.DajPrzekazaneBezPodatku(kpkop_ppk.idPPK, pNrEwid, dataWyplaty.Month, dataWyplaty.Year, gT);

                            foreach (DataRow rowG in gT.Tables["PPKKorekty"].Rows)
                            {
                                Infra.KP.PPK.PPKKorekty k = Infra.KP.PPK.PPKKorekty.DataRow2PPKKorekty(rowG);
                                wartB += k.skladkaPodZak.Value + k.skladkaDodZak.Value;
                            }

                            // A zero total writes nothing and leaves any existing S5PPK row
                            // unchanged. A total that is negative after corrections is still
                            // written.
                            if (wartB != 0)
                            {
                                // Unlike the other PPK components, an existing S5PPK row is
                                // updated instead of kept.
                                KPWyplatySkladniki roRaportSkladka =
                                    KPWyplatySkladniki.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy, pNrEwid, pNrUmowyWyplaty, "S5PPK");

                                // All three value fields carry the same total with rate 1.
                                // nrDokumZrodlo holds the last transfer date as a short date
                                // string, which depends on the current culture.
                                KPWyplatySkladniki k = new KPWyplatySkladniki
                                {
                                    dataCzas = DateTime.Now,
                                    dniRobAbsencji = 0,
                                    godzRobAbsencji = 0,
                                    idPozycjiLP = 0,
                                    iloscDniPracy = 0,
                                    indeksK = indeksK,
                                    kodSkPl = "S5PPK",
                                    kolejnoscObliczania = 0,
                                    kolejnoscPotracania = 0,
                                    kursDoWalutyBilansowej = kurs,
                                    kursDoWalutyLP = kurs,
                                    kwartalNalezny = 0,
                                    mcNalezny = dataWyplaty.Month,
                                    mcObrach = pMiesiac,
                                    nrDokumZrodlo = maxPrzekazDate.HasValue ? maxPrzekazDate.Value.ToShortDateString() : "",
                                    nrEwid = pNrEwid,
                                    nrListy = pNrListy,
                                    nrUmowy = pNrUmowyWyplaty,
                                    nrUmowyWyplaty = pNrUmowyWyplaty,
                                    okresO = pOkres,
                                    oper = this.upr.Login,
                                    opisPzycji = "",
                                    pochodzenieEtap = "21",
                                    podstDodat = pPodstDodat,
                                    rejestrLP = pRejestr,
                                    rokNalezny = dataWyplaty.Year,
                                    rokObrach = pRok,
                                    symbDokPlac = "",
                                    typUmowy = pTypUmowy,
                                    wartoscBilansowa = wartB,
                                    wartoscLP = wartB,
                                    wartoscWalutyLP = wartB
                                };

                                // With no S5PPK row on the list, the prepared row is inserted. The
                                // object is built in both cases but used only in this branch.
                                if (roRaportSkladka == null)
                                {
                                    k.DopiszAutoLP();
                                }
                                else
                                {
                                    try
                                    {
                                        // An existing row is updated only if its pochodzenieEtap
                                        // is 19 or higher; lower values leave it untouched. A
                                        // non-numeric value throws and goes to the catch below.
                                        if (Convert.ToInt32(roRaportSkladka.pochodzenieEtap) >= 19)
                                        {
                                            // The update copies the new values onto the existing
                                            // row instead of replacing it, so its key and the
                                            // fields not set here stay as they were.
                                            roRaportSkladka.nrDokumZrodlo = 
                                                (maxPrzekazDate.HasValue ? maxPrzekazDate.Value.ToShortDateString() : "");

                                            // The list, balance and currency values are all
                                            // refreshed to the new total.
                                            roRaportSkladka.wartoscLP = wartB;
                                            roRaportSkladka.wartoscBilansowa = wartB;
                                            roRaportSkladka.wartoscWalutyLP = wartB;
                                            roRaportSkladka.dataCzas = DateTime.Now;
                                            roRaportSkladka.oper = upr.Login;
                                            roRaportSkladka.Modyfikuj();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The failure is written to the list report.
                                        new Infra.KP.Dziedzinowa.KPWyplatyRaport(pRejestr, pRok, pMiesiac, pNrListy, DateTime.Now, 4, "PPK Nie zapisano składki S5PPK: " + ex.Message, pNrEwid, 0, upr.Login, DateTime.Now).Dopisz();
                                    }
                                }
                            }
                        }
                    }




                }
            }


        }

        #endregion



    }
}
