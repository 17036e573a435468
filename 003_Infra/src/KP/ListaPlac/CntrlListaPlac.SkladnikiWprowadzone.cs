/*
 * Handles entered payroll components and PIT-0 youth exemptions for CntrlListaPlac.
 * KPOswiadczRok_PIT0 walks every XKOP person. For anyone whose 26th birthday falls after 1 January
 * of the payment year, it writes an annual tax declaration flagged with the PIT-0 exemption and a
 * report row. For people whose status is not "O", it also needs a live employment contract and
 * adds the standing component SPIT0260 to it. Adding, changing and deleting entered components
 * each run in an ITransakcjaBD, followed by KPLPRejestr_Osoba for the same person and list.
 * Operator access is checked per organisational unit through CntrlXSlowOperator.
 */
using System;
using Infra.KP.Dziedzinowa;
using Infra.KP.Wspolne;
using Infra.Typy;
using Infra.Testy;
using Infra.Bezpieczenstwo;
using Infra.KP.OkresyObrachunkowe.Dziedzinowa;
using Infra.Formy;
using Infra.XInfra;
using Infra.KP.ListaPlac.Rejestr;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.KP.Wspolne.Model;
using Infra.XInfra.Wspolne;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        /// <summary>
        /// Age test: dataUrodz plus 26 years must be later than 1 January of the payment year.
        /// Example: a person whose 26th birthday falls in March of that year qualifies, with the
        /// exemption running from 1 January up to that birthday. A person who turned 26 in the
        /// previous year does not qualify.
        /// </summary>
        private void KPOswiadczRok_PIT0(KPWyplatyRejestr kPWyplatyRejestr)
        {
            // Used only as the wartosc of a newly created SPIT0260 standing component, so that
            // component always starts with value 1.
            int ro = 1;
            System.Data.DataSet ds = new System.Data.DataSet();
            // Loads the whole XKOP table, so every person is examined on each call, not only those
            // on this list.
            XKOPBase.DajWszystko(ds);
            foreach (System.Data.DataRow row in ds.Tables["XKOP"].Rows)
            {
                XKOP xkop = XKOP.DataRow2XKOP(row);
                // Status "O" people get only the declaration and report row. Everyone else falls
                // to the else branch, which repeats the age test and also requires a contract.
                if (xkop.dataUrodz.AddYears(26) > new DateTime(kPWyplatyRejestr.dataWyplaty.Value.Year, 1, 1) && xkop.status=="O")
                {
                    //Zwolnienie z okna PIT-0
                    KPPodatkiOswiadczRok pd = KPPodatkiOswiadczRok.DajObiekt(xkop.nrEwid, kPWyplatyRejestr.dataWyplaty.Value.Year);
                    // The address fields are left empty and every deduction amount is zero.
                    // adresDoPit is taken from an existing declaration for that year when one is
                    // found, otherwise 'S'. The exemption window runs from 1 January of the
                    // payment year to the 26th birthday.
                    KPPodatkiOswiadczRok npd = new KPPodatkiOswiadczRok
                    {
                        adGmina = "",
                        adNrGminy = 0,
                        adKod = "",
                        adKraj = "",
                        adMiasto = "",
                        adNrDomu = "",
                        adNrMiasta = 0,
                        adNrLokalu = "",
                        adPoczta = "",
                        adPowiat = "",
                        adresDoPit = pd == null ? 'S' : pd.adresDoPit,
                        adUlica = "",
                        adWojew = "",
                        czyOpozniacProgi = false,
                        czyPodnosicStopePodatkuUC = false,
                        czyRozliczaZaklad = false,
                        czyZwolnieniePIT0 = true,
                        dataCzas = DateTime.Now,
                        kwotaOdliczOdPodat = 0,
                        kwotaOdliczOdPrzych = 0,
                        kwotaZaniechaniaPodatku = 0,
                        nrEwid = xkop.nrEwid,
                        oper = upr.Login,
                        rodzajOdliczOdPodatk = "",
                        rodzajOdliczOdPrzych = "",
                        rodzGenerowPit = "",
                        rok = kPWyplatyRejestr.dataWyplaty.Value.Year,
                        skladkiZUS = 0,
                        zwolnieniePIT0OdDnia = new DateTime(kPWyplatyRejestr.dataWyplaty.Value.Year, 1, 1),
                        zwolnieniePIT0DoDnia = xkop.dataUrodz.AddYears(26)
                    };
                    KPPodatkiOswiadczRok dodajzwolnienieWOknie = npd;
                    // Written only when no declaration exists yet for this nrEwid and year, so
                    // repeated runs add nothing and never overwrite an existing declaration.
                    if (KPPodatkiOswiadczRok.CzyIstnieje(dodajzwolnienieWOknie.nrEwid, dodajzwolnienieWOknie.rok) == false)
                    {
                        dodajzwolnienieWOknie.Dopisz();
                        // Logs the automatic addition for the current company period and the
                        // register's settlement year and month, at stage "0". lpZapisu is the next
                        // sequence number for that period, month and stage, so the number must be
                        // fetched right before writing.
                        new KPOkresySprawRaporty
                        {
                            dataCzas = DateTime.Now,
                            etap = "0",
                            idPozycjiLp = "0",
                            komentarz256 =
                                "Dopisano automatycznie zwolnienie podatkowe PIT0 na rok " +
                                kPWyplatyRejestr.dataWyplaty.Value.Year.ToString() +
                                " nr ewid.=" + dodajzwolnienieWOknie.nrEwid.Value.ToString(),
                            lpZapisu =
                                KPOkresySprawRaporty.DajNumerKolejnyLpZapisu(
                                    CntrlXOkresy.okresFirmy.okresO, kPWyplatyRejestr.rokObrach.Value,
                                    kPWyplatyRejestr.mcObrach.Value, "0"),
                            mies = kPWyplatyRejestr.mcObrach.Value,
                            nazwisko = xkop.nazwisko,
                            nrBledu = 0,
                            nrEwid = xkop.nrEwid,
                            nrListy = kPWyplatyRejestr.nrListy.Value,
                            nrUmowy = "",
                            okresO = CntrlXOkresy.okresFirmy.okresO,
                            oper = upr.Login,
                            rejestrLp = kPWyplatyRejestr.rejestrLP.Value,
                            rok = kPWyplatyRejestr.rokObrach.Value
                        }.Dopisz();
                    }
                }
                else
                {
                    // Szukanie aktywnej umowy bieżącej do KPStaleSkladniki zwolnienie z podatku PIT-0
                    if (xkop.dataUrodz.AddYears(26) > new DateTime(kPWyplatyRejestr.dataWyplaty.Value.Year, 1, 1))
                    {
                        int nrEwid = xkop.nrEwid;
                        TypUmowyEnum typUmowyEnum = TypUmowyEnum.UmowaOPrace;
                        TypUmowyOPraceEnum? typUmowyOPraceEnum = null;
                        // Looks for the default employment contract active in the settlement
                        // month. The range runs from the 1st to the last day of the month: the
                        // first of the month plus one month minus one day gives 28 or 29 for
                        // February and 31 for a 31-day month.
                        KrotkieDaneUmowy krotUMR =
                            KPKUPiC.DajDomyslnaUmowe(nrEwid, typUmowyEnum,
                                                     typUmowyOPraceEnum,
                                                     new PrzedzialCzasu(
                                                         new DateTime(kPWyplatyRejestr.rokObrach.Value,
                                                                      kPWyplatyRejestr.mcObrach.Value, 1),
                                                         new DateTime(kPWyplatyRejestr.rokObrach.Value,
                                                                      kPWyplatyRejestr.mcObrach.Value,
                                                                      1).AddMonths(1).AddDays(-1)));
                        KPKUPiC ciaglaUMowaCyGr = null;
                        if (krotUMR != null)
                            ciaglaUMowaCyGr = KPKUPiC.DajObiekt(krotUMR.TypUmowy,
                                                                krotUMR.NrEwid, krotUMR.NrUmowy);
                        if (ciaglaUMowaCyGr != null)
                        {
                            // A contract that ended before 1 January of the payment year is
                            // dropped. An end date no later than the 1950 cutoff counts as not
                            // set, so that contract is kept as open-ended.
                            if (ciaglaUMowaCyGr.dataZakoncz > new DateTime(1950, 01, 01))
                                if (ciaglaUMowaCyGr.dataZakoncz < new DateTime(kPWyplatyRejestr.dataWyplaty.Value.Year, 1, 1))
                                    ciaglaUMowaCyGr = null;
                        }
                        if (ciaglaUMowaCyGr != null)
                        {
                            //Zwolnienie z okna PIT-0
                            KPPodatkiOswiadczRok pd = KPPodatkiOswiadczRok.DajObiekt(xkop.nrEwid, kPWyplatyRejestr.dataWyplaty.Value.Year);
                            // Unlike the "O" branch, an existing declaration is detected with
                            // DajObiekt and left untouched. The standing component below is still
                            // added in that case.
                            if (pd == null)
                            {
                                KPPodatkiOswiadczRok npd = new KPPodatkiOswiadczRok
                                {
                                    adGmina = "",
                                    adNrGminy = 0,
                                    adKod = "",
                                    adKraj = "",
                                    adMiasto = "",
                                    adNrDomu = "",
                                    adNrMiasta = 0,
                                    adNrLokalu = "",
                                    adPoczta = "",
                                    adPowiat = "",
                                    adresDoPit = 'S',
                                    adUlica = "",
                                    adWojew = "",
                                    czyOpozniacProgi = false,
                                    czyPodnosicStopePodatkuUC = false,
                                    czyRozliczaZaklad = false,
                                    czyZwolnieniePIT0 = true,
                                    dataCzas = DateTime.Now,
                                    kwotaOdliczOdPodat = 0,
                                    kwotaOdliczOdPrzych = 0,
                                    kwotaZaniechaniaPodatku = 0,
                                    nrEwid = xkop.nrEwid,
                                    oper = upr.Login,
                                    rodzajOdliczOdPodatk = "",
                                    rodzajOdliczOdPrzych = "",
                                    rodzGenerowPit = "",
                                    rok = kPWyplatyRejestr.dataWyplaty.Value.Year,
                                    skladkiZUS = 0,
                                    zwolnieniePIT0OdDnia = new DateTime(kPWyplatyRejestr.dataWyplaty.Value.Year, 1, 1),
                                    zwolnieniePIT0DoDnia = xkop.dataUrodz.AddYears(26)
                                };
                                KPPodatkiOswiadczRok dodajzwolnienieWOknie = npd;
                                dodajzwolnienieWOknie.Dopisz();
                                // Same log entry as in the "O" branch, except that here it carries
                                // the contract number.
                                new KPOkresySprawRaporty
                                {
                                    dataCzas = DateTime.Now,
                                    etap = "0",
                                    idPozycjiLp = "0",
                                    komentarz256 =
                                        "Dopisano automatycznie zwolnienie podatkowe PIT0 na rok " +
                                        kPWyplatyRejestr.dataWyplaty.Value.Year.ToString() +
                                        " nr ewid.=" + dodajzwolnienieWOknie.nrEwid.Value.ToString(),
                                    lpZapisu =
                                        KPOkresySprawRaporty.DajNumerKolejnyLpZapisu(
                                            CntrlXOkresy.okresFirmy.okresO, kPWyplatyRejestr.rokObrach.Value, kPWyplatyRejestr.mcObrach.Value,
                                            "0"),
                                    mies = kPWyplatyRejestr.mcObrach.Value,
                                    nazwisko = xkop.nazwisko,
                                    nrBledu = 0,
                                    nrEwid = xkop.nrEwid,
                                    nrListy = kPWyplatyRejestr.nrListy.Value,
                                    nrUmowy = ciaglaUMowaCyGr.nrUmowy,
                                    okresO = CntrlXOkresy.okresFirmy.okresO,
                                    oper = upr.Login,
                                    rejestrLp = kPWyplatyRejestr.rejestrLP.Value,
                                    rok = kPWyplatyRejestr.rokObrach.Value
                                }.Dopisz();
                            }
                            // Looks up SPIT0260 by person, contract type, contract number and
                            // component code. It is created only when missing, so repeated runs
                            // keep one component per contract.
                            KPStaleSkladniki KPStale = KPStaleSkladniki.DajSkladnikDlaNrEwidTypUmowyNrUmowyKodSkladnika(xkop.nrEwid, ciaglaUMowaCyGr.typUmowy, ciaglaUMowaCyGr.nrUmowy, "SPIT0260");


                            if (KPStale == null)
                            {
                                // The component is valid from 1 January of the payment year to the
                                // 26th birthday, in the register's currency, with
                                // czyWartoscWgTabeli set.
                                KPStale = new KPStaleSkladniki
                                {
                                    czyWartoscWgTabeli = true,
                                    dataCzas = DateTime.Now,
                                    doDnia = xkop.dataUrodz.AddYears(26),
                                    identyfikator = 0,
                                    indeksK = 0,
                                    kategor = "",
                                    kodSkladnika = "SPIT0260",
                                    nrEwid = xkop.nrEwid,
                                    nrUmowy = ciaglaUMowaCyGr.nrUmowy,
                                    odDnia = new DateTime(kPWyplatyRejestr.dataWyplaty.Value.Year, 1, 1),
                                    oper = upr.Login,
                                    syWaluty = kPWyplatyRejestr.syWaluty,
                                    typUmowy = ciaglaUMowaCyGr.typUmowy,
                                    wartosc = ro
                                };
                                KPStale.Dopisz();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the register's current field values through Modyfikuj, with no transaction or
        /// extra checks.
        /// </summary>
        public void ZmienRejestr(KPWyplatyRejestr kPWyplatyRejestr)
        {
            kPWyplatyRejestr.Modyfikuj();
        }

        /// <summary>
        /// Returns the highest stage recorded in KPWyplatyOsoby for this register, month and list,
        /// always within the current company period.
        /// </summary>
        public string DajMaksymalnyEtapKPWyplatyOsoby(char rejestr, RokMiesiac rok, int nrListy)
        {
            return KPWyplatyOsoby.DajMaksymalnyEtapDlaRejestru(CntrlXOkresy.okresFirmy.okresO, rejestr, rok, nrListy);
        }

        /// <summary>
        /// Same as the person-level query but over KPWyplatySkladniki. The final argument is passed
        /// as null.
        /// </summary>
        public string DajMaksymalnyEtapKPWyplatySkladniki(char rejestr, RokMiesiac rok, int nrListy)
        {
            return KPWyplatySkladniki.DajMaksymalnyEtapDlaRejestru(CntrlXOkresy.okresFirmy.okresO, rejestr, rok, nrListy, null);
        }

        /// <summary>
        /// Resolves the cost index from the order, position, account and job symbols, stores its
        /// indeksK on the component, then saves through the overload below.
        /// </summary>
        public void DopiszNowySkladnikWprowadzony(KPWyplatySkladniki skladnik, string syZak, string syStan, string konto, string syZlec)
        {
            XIndeksKosztow ik = XIndeksKosztow.DajObiekt(syZak, syStan, konto, syZlec);
            skladnik.indeksK = ik.indeksK;
            DopiszNowySkladnikWprowadzony(skladnik);
        }

        /// <summary>
        /// The person row for this list and contract is written before the component, and
        /// KPLPRejestr_Osoba runs after it. All three happen in one transaction; if any step
        /// throws, ZatwierdzPrzyDispose is never reached.
        /// </summary>
        public void DopiszNowySkladnikWprowadzony(KPWyplatySkladniki skladnik)
        {
            using (ITransakcjaBD t = IoC.DajObiekt<ITransakcjaBD>())
            {
                KPWyplaty_Osoby_Dopisz(skladnik.rejestrLP.Value, skladnik.okresO.Value, skladnik.rokObrach.Value, skladnik.mcObrach.Value,
                                       skladnik.nrListy.Value, skladnik.nrEwid.Value, skladnik.typUmowy.Value,
                                       skladnik.nrUmowyWyplaty, skladnik.podstDodat.Value, "");
                skladnik.Dopisz();
                KPLPRejestr_Osoba(skladnik.rejestrLP.Value, new RokMiesiac(skladnik.rokObrach.Value, skladnik.mcObrach.Value),
                                  skladnik.nrListy.Value, skladnik.nrEwid.Value, skladnik.nrUmowyWyplaty);
                t.ZatwierdzPrzyDispose();
            }
        }

        /// <summary>
        /// Same cost-index resolution as the add path, followed by an update instead of an insert.
        /// </summary>
        public void ZmienSkladnikWprowadzony(KPWyplatySkladniki skladnik, string syZak, string syStan, string konto, string syZlec)
        {
            XIndeksKosztow ik = XIndeksKosztow.DajObiekt(syZak, syStan, konto, syZlec);
            skladnik.indeksK = ik.indeksK;
            ZmienSkladnikWprowadzony(skladnik);
        }

        /// <summary>
        /// Updates the component, then calls KPLPRejestr_Osoba for the same register, month, list,
        /// person and contract, inside one transaction.
        /// </summary>
        public void ZmienSkladnikWprowadzony(KPWyplatySkladniki skladnik)
        {
            using (ITransakcjaBD t = IoC.DajObiekt<ITransakcjaBD>())
            {
                skladnik.Modyfikuj();
                KPLPRejestr_Osoba(skladnik.rejestrLP.Value, new RokMiesiac(skladnik.rokObrach.Value, skladnik.mcObrach.Value),
                                  skladnik.nrListy.Value, skladnik.nrEwid.Value, skladnik.nrUmowyWyplaty);
                t.ZatwierdzPrzyDispose();
            }
        }

        /// <summary>
        /// Stops at the first list the operator may not access. An empty array returns true.
        /// </summary>
        internal Boolean CzyOperatorUprawnionyDoList(ListaPlacId[] wybraneListy)
        {
            foreach (ListaPlacId listaPlacId in wybraneListy)
            {
                if (!CzyOperatorUprawnionyDoListy(listaPlacId))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Every organisational unit of the employees on the list must pass the "XSK"/"Wybor"
        /// check, dated to the first day of the settlement month. A list with no units passes.
        /// </summary>
        public Boolean CzyOperatorUprawnionyDoListy(ListaPlacId lista)
        {
            var uprawnieniaKomorek = new CntrlXSlowOperator(upr);
            String[] komorki = KPWyplatyOsoby.DajKomorkiOrganizacyjnePracownikowZListy(lista.OkresO, lista.RejestrLP, lista.RokMcObrach, lista.NrListy);
            foreach (string komorka in komorki)
            {
                if (!uprawnieniaKomorek.CzyUprawniony("XSK", upr.Login, "Wybor", komorka, new DateTime(lista.RokObrach, lista.McObrach, 1)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Single-person form of the unit check, using the person's komorka and the first day of
        /// its settlement month.
        /// </summary>
        internal bool CzyOperatorUprawnionyDoOsoby(KPWyplatyOsoby osoba)
        {
            var uprawnieniaKomorek = new CntrlXSlowOperator(upr);
            if (!uprawnieniaKomorek.CzyUprawniony("XSK", upr.Login, "Wybor", osoba.komorka, new DateTime(osoba.rokObrach.Value, osoba.mcObrach.Value, 1)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same check for a unit given directly, dated to the start of the given month.
        /// </summary>
        internal bool CzyOperatorUprawnionyDoOsoby(RokMiesiac rokMiesiac, String komorkaOsoby)
        {
            var uprawnieniaKomorek = new CntrlXSlowOperator(upr);
            if (!uprawnieniaKomorek.CzyUprawniony("XSK", upr.Login, "Wybor", komorkaOsoby, rokMiesiac.PoczatekMiesiaca))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Wraps the whole batch in one outer transaction. Each ZmienSkladnikWprowadzony call also
        /// opens its own, and the outer commit is marked only after the loop finishes without an
        /// exception.
        /// </summary>
        public void ZmienSkladnikiWprowadzone(KPWyplatySkladniki[] skladniki)
        {
            using (ITransakcjaBD t = IoC.DajObiekt<ITransakcjaBD>())
            {
                for (int i = 0; i < skladniki.Length; i++)
                {
                    ZmienSkladnikWprowadzony(skladniki[i]);
                }
                t.ZatwierdzPrzyDispose();
            }
        }

        public void KPWyplatyUsunSkl(KPWyplatySkladniki skladnik)
        {
            using (ITransakcjaBD t = IoC.DajObiekt<ITransakcjaBD>())
            {
                // The code "X3P" is matched without regard to case, using the current culture.
                // Only this code triggers the transfer cleanup and the X2G realignment.
                if (String.Equals(skladnik.kodSkPl, "X3P", StringComparison.CurrentCultureIgnoreCase))
                {//generacja przelewu będzie np z X2G, powinno też usunąć przelew X1N, gdyż w tej sytuacji nie ma znaczenia jaki jest konkretnie składnik i np X2G można usunąć
                    RokMiesiac rm = new RokMiesiac(skladnik.rokObrach.Value, skladnik.mcObrach.Value);
                    int iloscPrzelewowDlaDanejOsoby;
                    int iloscPrzelewowDlaDanejOsobyZHb;
                    int iloscPrzelewowDlaDanejOsobyNIERozliczonychWHb;
                    // Counts the transfers for this list. If any of them has already been passed
                    // to HB, deletion is refused with InvalidOperationException before anything is
                    // removed.
                    KPWyplatyPrzelewy.DajInformacjeOPrzelewachDlaListy(skladnik.okresO.Value, skladnik.rejestrLP.Value, rm, skladnik.nrListy.Value,
                                                    out iloscPrzelewowDlaDanejOsoby, out iloscPrzelewowDlaDanejOsobyZHb, out iloscPrzelewowDlaDanejOsobyNIERozliczonychWHb);
                    if (iloscPrzelewowDlaDanejOsobyZHb > 0)
                    {
                        throw new InvalidOperationException("Nie można usunąć składnika gdyż przelew został dopuszczony do HB");
                    }
                    // Removes the person's transfers on this list that are not in HB, whatever
                    // their component code, since the code argument is null.
                    KPWyplatyPrzelewy.UsunPrzelewyDlaListyOsobyBezKoduSkladnikaINieHB(skladnik.okresO.Value, skladnik.rejestrLP.Value,
                                                                          rm, skladnik.nrListy.Value, skladnik.nrEwid.Value, null);
                    // Wyrównanie sumy Netto X1N względem różnicy przy przelewach
                    KPWyplatySkladniki X2G = KPWyplatySkladniki.DajObiektDlaSkladnika(skladnik.okresO.Value, skladnik.rejestrLP.Value,
                                                    rm, skladnik.nrListy.Value, skladnik.nrEwid.Value, "X2G", "");
                    // X2G's balance, list and list-currency amounts are set to X1N's, but only
                    // when both components exist for this person. If either is missing, nothing is
                    // realigned.
                    KPWyplatySkladniki X1N = KPWyplatySkladniki.DajObiektDlaSkladnika(skladnik.okresO.Value, skladnik.rejestrLP.Value,
                                                    rm, skladnik.nrListy.Value, skladnik.nrEwid.Value, "X1N", "");
                    if ((X2G != null) && (X1N != null))
                    {
                        X2G.wartoscBilansowa = X1N.wartoscBilansowa;
                        X2G.wartoscLP = X1N.wartoscLP;
                        X2G.wartoscWalutyLP = X1N.wartoscWalutyLP;
                        X2G.Modyfikuj();
                    }
                }
                // Deletes the component, then calls KPLPRejestr_Osoba for the person just as the
                // add and modify paths do.
                skladnik.Usun();
                KPLPRejestr_Osoba(skladnik.rejestrLP.Value, new RokMiesiac(skladnik.rokObrach.Value, skladnik.mcObrach.Value),
                                  skladnik.nrListy.Value, skladnik.nrEwid.Value, skladnik.nrUmowyWyplaty);

                // The commit is marked before the PP step, which still runs inside the using
                // block, before the transaction is disposed.
                t.ZatwierdzPrzyDispose();
                // Wycofaj (usuń potrącenie w raporcie dodatek usuń potrącenie z raporta)
                if (skladnik.symbDokPlac == "PP")
                {
                    // Loan withdrawal for this person, month and list runs only for components
                    // with symbDokPlac "PP", and only when global parameter ProgPS has the text
                    // "T".
                    if (KPParGlob.DajObiekt(0, "ProgPS").tekstParam=="T") KPLPEtap10_pozyczkiWycofajNrEwid(skladnik.rokObrach.Value, skladnik.mcObrach.Value, skladnik.nrListy.Value, skladnik.nrEwid.Value);
                }
            }
        }
    }
}
