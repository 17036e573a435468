/*
 * Closes and reopens a payroll list and converts payroll component amounts between currencies.
 * Closing refuses a list that already has a closing date. Inside one database transaction it
 * writes one KPPodatki tax record per income type and person, then stamps the list as closed and
 * logs the closing. After the transaction it dates the PPK contribution and correction rows of the
 * list. Reopening deletes the tax rows written for the list, so closing after a reopen starts from
 * an empty set. The currency methods fill a component's rates and its balance-currency and
 * list-currency values from its own amount.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using Infra.Formy;
using Infra.Typy;
using Infra.KP.ListaPlac.Rejestr;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.PPK;
using Infra.XInfra.Wspolne;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKPSlowniki;
using Infra.KP.Slowniki;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
	{
        /// <summary>
        /// Clamps wynik between two components named in sklZakresuWyniku as "min;max", each read
        /// with SS_OB as a 'B' value from robSkladniki. For "A;B" where A gives 100 and B gives
        /// 500, a wynik of 50 becomes 100 and 800 becomes 500. Without a ';' both names stay null
        /// and wynik is left unchanged. An empty side, as in "A;", skips that bound. If min exceeds
        /// max, max wins because it is applied last.
        /// </summary>
        public void KPAlg_KontrolujWynik_S(string sklZakresuWyniku, int nrEwid, char rejestr, RokMiesiac rokMiesiac, int nrListy, ref decimal wynik, DataTable robSkladniki)
        {
            string skladnikMin = null;
            string skladnikMax = null;
            // Only the first ';' splits; any further ';' stay in the max name.
            int indMax = sklZakresuWyniku.IndexOf(';');
            if (indMax >= 0)
            {
                skladnikMin = sklZakresuWyniku.Substring(0, indMax).Trim();
                skladnikMax = sklZakresuWyniku.Substring(indMax + 1).Trim();
            }
            if (!string.IsNullOrEmpty(skladnikMin))
            {
                decimal wMin = SS_OB(skladnikMin, 'B', robSkladniki);
                wynik = Math.Max(wynik, wMin);
            }
            if (!string.IsNullOrEmpty(skladnikMax))
            {
                decimal wMax = SS_OB(skladnikMax, 'B', robSkladniki);
                wynik = Math.Min(wynik, wMax);
            }
        }

        /// <summary>
        /// Reopening deletes the KPPodatki rows with this register, period and list number, which
        /// are the rows closing inserts.
        /// </summary>
        public void KPPodatekListaOtworz(char rejestr, RokMiesiac rokMiesiac, int nrListy)
        {
            KPPodatki.UsunWierszeDlaListyPlac(rejestr, rokMiesiac, nrListy);
        }
        /// <summary>
        /// Closing builds the tax records from the list's components, marks the list closed and
        /// then updates PPK rows. Everything up to the closing stamp runs in one transaction.
        /// </summary>
        public void KPPodatekListaZamknij(char rejestr, RokMiesiac rokMiesiac, int nrListy)
        {
            // Every lookup below uses the company's current period okresO.
            int okresO = CntrlXOkresy.okresFirmy.okresO;
            DSKPLpRejestr dsSlowniki = new DSKPLpRejestr();
            // Fills dsSlowniki with the income-type dictionary and the list's persons, and both
            // are walked below.
            KPSlRodzPrzy.DajWszystko(dsSlowniki);
            KPWyplatyOsoby.DajWszystkoDlaRejestru(okresO, rejestr, rokMiesiac, nrListy, false, dsSlowniki);
            KPWyplatyRejestr l = KPWyplatyRejestr.DajObiekt(okresO, rejestr, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy);
            // A list with a closing date cannot be closed again. The exception is thrown before
            // any record is written.
            if (l.dataZamkniecia != null)
            {
                throw new InvalidOperationException("Lista jest już zamknięta. Cofnij etap.");
            }
            // Reads the global parameters that name the contribution and relief components. A null
            // symbol turns off its lookup and leaves that amount at zero.
            string symbZUS = XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "GFKZUSCW");
            string symbUmZlec = XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "GFKZUSER");
            string symbOdpPrac = XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "GFKZUSODPP");
            string symbUpr = XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "GFKZUSUZ");
            string symbOdpOrg = XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "GFKZUSODPO");
            string symbPodDochZan = XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "GFSPODZAN");
            // The commit call comes last. An exception thrown while writing records or the closing
            // stamp skips it.
            using (ITransakcjaBD tr = Testy.IoC.DajObiekt<ITransakcjaBD>())
            {
                foreach (var rProg in dsSlowniki.KPSlRodzPrzy)
                {
#pragma warning disable 612
                    // The "RR" income type has no per-person calculation. Each non-zero balance
                    // value of its tax component becomes a record holding only the collected tax.
                    if (rProg.KodPrzych == "RR")
                    {
                        DSKPWyplatySkladniki dsSklSkladnikiRR = new DSKPWyplatySkladniki();
                        KPWyplatySkladniki.DajWszystkoOkresORokMiesRejestrLPNrListyKodSkl(dsSklSkladnikiRR, okresO, rokMiesiac.Rok, rokMiesiac.Miesiac, rejestr, nrListy, rProg.KodSklPodatku);
                        foreach (DSKPWyplatySkladniki.KpWyplatySkladnikiRow rSklSkladnikiRR in dsSklSkladnikiRR.KpWyplatySkladniki)
                        {
                            string strOddzial = "";
                            try
                            {
                                // The branch comes from the last KHP entry before 31 December of
                                // the list's year. Any exception in the lookup falls back to the
                                // first zaklad symbol.
                                KPKHP okres = KPKHP.DajObiektOstatniPrzedDataTylkoUA(rSklSkladnikiRR.NrEwid, '1', rSklSkladnikiRR.NrUmowy, new DateTime(rokMiesiac.Rok, 12, 31));
                                strOddzial = okres.zaklad;
                            }
                            catch
                            {
                                strOddzial = XInfra.XZaklady.DajSymbolPierwszegoZaklad();
                            }
                            // syZak holds at most three characters, so longer branch symbols are
                            // cut, "ABCD" becoming "ABC".
                            if (strOddzial.Length > 3) strOddzial = strOddzial.Substring(0, 3);
                            if (rSklSkladnikiRR.WartoscBilansowa != 0m)
                            {
                                KPPodatki rec = new KPPodatki();
                                rec.nrEwid = rSklSkladnikiRR.NrEwid;
                                // The record number is the next free one for this person.
                                rec.lpZapisu = KPPodatki.DajKolejneLpZapisu(rSklSkladnikiRR.NrEwid);
                                rec.typPodatku = string.IsNullOrEmpty(rProg.TypPodatku) ? ' ' : rProg.TypPodatku[0];
                                rec.dataPrzychodu = l.dataWyplaty;
                                rec.rejestrLp = rejestr;
                                rec.rokObrach = rokMiesiac.Rok;
                                rec.mcObrach = rokMiesiac.Miesiac;
                                rec.nrListy = nrListy;
                                rec.kodPrzych = rProg.KodPrzych;
                                rec.przychod = 0m;
                                rec.kosztyUzyskania = 0m;
                                rec.ulga = 0m;
                                rec.podatekPobrany = rSklSkladnikiRR.WartoscBilansowa;
                                rec.typPodatku = 'Z';
                                rec.podatekZaniechany = 0m;
                                rec.kosztyKorekta = 0m;
                                rec.skladkiZUS = 0m;
                                rec.skladkiUZOdlicz = 0m;
                                rec.sumaOdliczOdPrzych = 0m;
                                rec.sumaOdliczOdPodat = 0m;
                                rec.skladkiUZ = 0m;
                                rec.podatekRozliczenie = 0m;
                                rec.kosztyKategoria = "";
                                rec.ulgaKategoria = "";
                                rec.ulgaKorekta = 0m;
                                // The rest of this record is zero or empty. The tax itself sits in
                                // podatekPobrany.
                                rec.typZapisu = 'S';
                                rec.oper = upr.Login;
                                rec.dataCzas = DateTime.Now;
                                rec.stopaPodatku = 0m;
                                rec.syZak = strOddzial;
                                rec.Dopisz();
                            }
                        }
                    }
                    else
                    {
                        // The yearly limits are looked up only when the income type names a limit
                        // table. That lookup reads dataWyplaty.Value, so the list needs a payment
                        // date.
                        KPLimityRok rLimity = null;
                        if (rProg.NrTablicyKPPodR > 0)
                        {
                           rLimity = KPLimityRok.DajObiektNajnowszyDoDatyMinLP(rProg.NrTablicyKPPodR, l.dataWyplaty.Value);
                        }
                        KPAlgorytmy algodp = null;
                        // A calculation algorithm tied only to the tax component is fetched once
                        // per income type. When none exists, each person's pay system chooses it
                        // below.
                        if (!string.IsNullOrEmpty(rProg.KodSklPodatku))
                        {
                            algodp = KPAlgorytmy.DajObiektDlaKodSklSysWynagr(rProg.KodSklPodatku, "");
                        }

                        // Sorting by NrEwid puts a person's rows next to each other, so the
                        // nrEwidPop check keeps the first row per person and skips the rest.
                        dsSlowniki.KPWyplatyOsoby.DefaultView.Sort = "NrEwid";
                        int nrEwidPop = -1;
                        foreach (DataRowView rvOsoba in dsSlowniki.KPWyplatyOsoby.DefaultView)
                        {
                            var rOsoba = (DSKPLpRejestr.KPWyplatyOsobyRow)rvOsoba.Row;
                            if (nrEwidPop == rOsoba.NrEwid)
                            {
                                continue;
                            }
                            nrEwidPop = rOsoba.NrEwid;

                            KPAlgorytmy algZUS_A = null;
                            if (algodp != null)
                            {
                                algZUS_A = algodp;
                            }
                            else if (!string.IsNullOrEmpty(rProg.KodSklPodatku))
                            {
                                // The pay system is read for the person's contract at month end.
                                // With no pay system, algZUS_A stays null and every amount taken
                                // from its parameters is zero.
                                SymbolOpis sysWynag = KPKHP.DajSystemWynagrodzeniaPracyPracownika(new XInfra.XKP.StrukturyDanychKP.UmowaIdentyfikator(rOsoba.NrEwid, rOsoba.TypUmowy[0], rOsoba.NrUmowyWyplaty), rokMiesiac.KoniecMiesiaca);
                                if (sysWynag != null)
                                {
                                    algZUS_A = KPAlgorytmy.DajObiektDlaKodSklSysWynagr(rProg.KodSklPodatku, sysWynag.Symbol);
                                }
                            }
                            // Only an algorithm with number 10 names a relief component, in
                            // wart_Par7. Otherwise sklPodW is null and ulga and ulgaKategoria stay
                            // empty.
                            string sklPodW = (algZUS_A != null && algZUS_A.nrAlgorytmu == 10) ? algZUS_A.wart_Par7.Trim() : null;
                            KPWyplatySkladniki rSklProgPodatku = KPWyplatySkladniki.DajObiektDlaSkladnika(okresO, rejestr, rokMiesiac, nrListy, rOsoba.NrEwid, rProg.SklProcPodatku, "");
                            // A person without the tax-rate component on this list gets no record
                            // for this income type.
                            if (rSklProgPodatku == null) continue;
                            decimal skladkaZdrowZUS = 0m;
                            if (symbZUS != null)
                            {
                                skladkaZdrowZUS = SK_LP(rOsoba.NrEwid, rejestr, rokMiesiac, nrListy, symbZUS, 'B', "");
                                // If the first contribution symbol gives zero, the amount is read
                                // again with the second symbol.
                                if (skladkaZdrowZUS == 0 && symbUmZlec != null)
                                { // Umowy zlecenia
                                    skladkaZdrowZUS = SK_LP(rOsoba.NrEwid, rejestr, rokMiesiac, nrListy, symbUmZlec, 'B', "");
                                }
                            }
                            decimal skladkaZdrowPrac = 0m;
                            if (symbOdpPrac != null)
                            {
                                skladkaZdrowPrac = SK_LP(rOsoba.NrEwid, rejestr, rokMiesiac, nrListy, symbOdpPrac, 'B', "");
                            }
                            decimal udzialSkladkaZdrowPrac = 0;
                            // The share is the absolute ratio of the employee-paid part to the
                            // whole contribution. For -50 against 200 it is 0.25. A zero total
                            // leaves it at 0, which avoids dividing by zero.
                            if (skladkaZdrowZUS != 0)
                            {
                                udzialSkladkaZdrowPrac = Math.Abs(skladkaZdrowPrac / skladkaZdrowZUS);
                            }

                            decimal skladkaOdpZUS = 0;
                            if (symbUpr != null)
                            {
                                skladkaOdpZUS = SK_LP(rOsoba.NrEwid, rejestr, rokMiesiac, nrListy, symbUpr, 'B', "");
                            }
                            decimal skladkaOdpUZ = 0;
                            if (symbOdpOrg != null)
                            {
                                skladkaOdpUZ = SK_LP(rOsoba.NrEwid, rejestr, rokMiesiac, nrListy, symbOdpOrg, 'B', "");
                            }
                            decimal udzialOdpUZ = 0;
                            // Same ratio for the second contribution pair, left at 0 when
                            // skladkaOdpZUS is zero.
                            if (skladkaOdpZUS != 0)
                            {
                                udzialOdpUZ = Math.Abs(skladkaOdpUZ / skladkaOdpZUS);
                            }

                            KPPodatki rec = new KPPodatki();
                            rec.nrEwid = rOsoba.NrEwid;
                            rec.lpZapisu = KPPodatki.DajKolejneLpZapisu(rOsoba.NrEwid);
                            rec.typPodatku = string.IsNullOrEmpty(rProg.TypPodatku) ? ' ' : rProg.TypPodatku[0];
                            rec.dataPrzychodu = l.dataWyplaty;
                            rec.rejestrLp = rejestr;
                            rec.rokObrach = rokMiesiac.Rok;
                            rec.mcObrach = rokMiesiac.Miesiac;
                            rec.nrListy = nrListy;
                            rec.kodPrzych = rProg.KodPrzych;
                            // Income, costs, relief and collected tax are read for this person,
                            // list and income type before the skip test.
                            rec.przychod = SP_LP(rOsoba.NrEwid, rejestr, rokMiesiac, nrListy, rProg.KodPrzych);
                            rec.kosztyUzyskania = SS_LP(rOsoba.NrEwid, rejestr, rokMiesiac, nrListy, rProg.KodSklKUP, 'B');
                            if (sklPodW != null)
                            {
                                rec.ulga = SS_LP(rOsoba.NrEwid, rejestr, rokMiesiac, nrListy, sklPodW, 'B');
                            }
                            else
                            {
                                rec.ulga = 0m;
                            }
                            rec.podatekPobrany = SS_LP(rOsoba.NrEwid, rejestr, rokMiesiac, nrListy, rProg.KodSklPodatku, 'B');
                            // Because && binds tighter than ||, a record is skipped when income
                            // and tax are both zero with skladkiZUS zero, or when the list
                            // register differs from the income type's RejestrLP.
                            if (rec.przychod == 0 && rec.podatekPobrany == 0 && rec.skladkiZUS == 0
                                || (rejestr.ToString() != rProg.RejestrLP)
                            )
                            {
                                continue;
                            }
                            // Collected tax below the limit table's yearly minimum switches the
                            // tax type to 'R'.
                            if (rLimity != null && rec.podatekPobrany < rLimity.minRok)
                            {
                                rec.typPodatku = 'R';
                            }
                            if (symbPodDochZan != null && rec.podatekPobrany > 0)
                            {
                                decimal zaniech = SS_LP(rOsoba.NrEwid, rejestr, rokMiesiac, nrListy, symbPodDochZan, 'B');
                                // The abandoned tax is stored as a negative amount no larger in
                                // size than the collected tax. With 100 collected and a relief
                                // component of -30 it is -30. With -150 it is capped at -100.
                                rec.podatekZaniechany = Math.Min(rec.podatekPobrany.Value, -zaniech) * -1;
                            }
                            else
                            {
                                rec.podatekZaniechany = 0m;
                            }
                            rec.kosztyKorekta = KPWyplatySkladniki.DajWartoscSkladnikaKorekty(okresO, rejestr, rokMiesiac, nrListy, rOsoba.NrEwid, rProg.KodSklKUP);
                            decimal kosztypod;
                            // In register 'P' the deductible contribution is capped when wart_Par3
                            // names the employee-paid component and the whole contribution exceeds
                            // income. Example: share 0.25, income 100 and contribution 200 give
                            // 25. Otherwise the component named in wart_Par3 is read, with its
                            // sign flipped when it is that employee-paid component.
                            if (char.ToUpper(rejestr) == 'P')
                            {
                                if (algZUS_A != null && !string.IsNullOrEmpty(algZUS_A.wart_Par3) && symbOdpPrac != null && algZUS_A.wart_Par3 == symbOdpPrac
                                    && skladkaZdrowZUS > rec.przychod.Value)
                                {
                                    kosztypod = udzialSkladkaZdrowPrac * rec.przychod.Value;
                                }
                                else if (algZUS_A != null && !string.IsNullOrEmpty(algZUS_A.wart_Par3))
                                {
                                    kosztypod = SK_LP(rOsoba.NrEwid, rejestr, rokMiesiac, nrListy, algZUS_A.wart_Par3.Trim(), 'B', "");
                                    if (algZUS_A.wart_Par3.Trim() == symbOdpPrac) kosztypod *= -1;
                                }
                                else
                                {
                                    kosztypod = 0m;
                                }
                            }
                            else
                            {
                                // Other registers never cap and always read the wart_Par3
                                // component, with the same sign flip.
                                if (algZUS_A != null && !string.IsNullOrEmpty(algZUS_A.wart_Par3))
                                {
                                    kosztypod = SK_LP(rOsoba.NrEwid, rejestr, rokMiesiac, nrListy, algZUS_A.wart_Par3.Trim(), 'B', "");
                                    if (algZUS_A.wart_Par3.Trim() == symbOdpPrac) kosztypod *= -1;
                                }
                                else
                                {
                                    kosztypod = 0m;
                                }
                            }

                            decimal skladkazdr;
                            // In register 'P' the health-related deduction is capped the same way,
                            // against income minus the contribution above. Example: share 0.5,
                            // income 100, kosztypod 20 and skladkaOdpZUS 120 give 40.
                            if (char.ToUpper(rejestr) == 'P')
                            {
                                if (algZUS_A != null && !string.IsNullOrEmpty(algZUS_A.wart_Par5) && symbOdpOrg != null && algZUS_A.wart_Par5 == symbOdpOrg
                                    && skladkaOdpZUS > rec.przychod.Value - kosztypod)
                                {
                                    skladkazdr = udzialOdpUZ * (rec.przychod.Value - kosztypod);
                                }
                                else if (algZUS_A != null && !string.IsNullOrEmpty(algZUS_A.wart_Par5))
                                {
                                    skladkazdr = SK_LP(rOsoba.NrEwid, rejestr, rokMiesiac, nrListy, algZUS_A.wart_Par5, 'B', "");
                                }
                                else
                                {
                                    skladkazdr = 0m;
                                }
                            }
                            else
                            {
                                if (algZUS_A != null && !string.IsNullOrEmpty(algZUS_A.wart_Par5))
                                {
                                    skladkazdr = SK_LP(rOsoba.NrEwid, rejestr, rokMiesiac, nrListy, algZUS_A.wart_Par5, 'B', "");
                                }
                                else
                                {
                                    skladkazdr = 0m;
                                }
                            }
                            // The two amounts computed above are stored only now. The skip test
                            // earlier therefore read skladkiZUS before it was set.
                            rec.skladkiZUS = kosztypod; 
                            rec.skladkiUZOdlicz = skladkazdr;
                            rec.stopaPodatku = rSklProgPodatku.wartoscLP;
                            // wart_Par4 and wart_Par6 name the components summed into the
                            // deductions from income and from tax. When a name is missing, the
                            // deduction is zero.
                            if (algZUS_A != null && !string.IsNullOrEmpty(algZUS_A.wart_Par4))
                            {
                                rec.sumaOdliczOdPrzych = SK_LP(rOsoba.NrEwid, rejestr, rokMiesiac, nrListy, algZUS_A.wart_Par4.Trim(), 'B', "");
                            }
                            else
                            {
                                rec.sumaOdliczOdPrzych = 0m;
                            }
                            if (algZUS_A != null && !string.IsNullOrEmpty(algZUS_A.wart_Par6))
                            {
                                rec.sumaOdliczOdPodat = SK_LP(rOsoba.NrEwid, rejestr, rokMiesiac, nrListy, algZUS_A.wart_Par6.Trim(), 'B', "");
                            }
                            else
                            {
                                rec.sumaOdliczOdPodat = 0m;
                            }
                            rec.skladkiUZ = 0m;
                            rec.podatekRozliczenie = 0m;
                            // The cost category is the description of the person's cost component
                            // row, or empty when the person has no such row.
                            KPWyplatySkladniki rKategoriaKosztow = KPWyplatySkladniki.DajObiektDlaSkladnika(okresO, rejestr, rokMiesiac, nrListy, rOsoba.NrEwid, rProg.KodSklKUP, "");
                            if (rKategoriaKosztow != null)
                            {
                                rec.kosztyKategoria = rKategoriaKosztow.opisPzycji;
                            }
                            else
                            {
                                rec.kosztyKategoria = string.Empty;
                            }
                            if (sklPodW != null)
                            {
                                KPWyplatySkladniki rKategoriaUlg = KPWyplatySkladniki.DajObiektDlaSkladnika(okresO, rejestr, rokMiesiac, nrListy, rOsoba.NrEwid, sklPodW, "");
                                rec.ulgaKategoria = (rKategoriaUlg != null) ? rKategoriaUlg.opisPzycji : string.Empty;
                            }
                            else
                            {
                                rec.ulgaKategoria = string.Empty;
                            }
                            rec.ulgaKorekta = 0m;
                            rec.typZapisu = 'S';
                            rec.oper = upr.Login;
                            rec.dataCzas = DateTime.Now;
                            // A record is written only when at least one of these amounts is
                            // non-zero. A row with only a rate or categories is dropped.
                            if (rec.kosztyUzyskania != 0 || rec.podatekPobrany != 0 || rec.podatekZaniechany != 0 || rec.przychod != 0 || rec.skladkiUZ != 0 || rec.skladkiUZOdlicz != 0 || rec.skladkiZUS != 0 || rec.sumaOdliczOdPodat != 0 || rec.sumaOdliczOdPrzych != 0 || rec.ulga != 0)
                            {

                                // The categories are cut to ten characters before saving.
                                if (rec.kosztyKategoria.Length > 10) rec.kosztyKategoria = rec.kosztyKategoria.Substring(0, 10);
                                if (rec.ulgaKategoria.Length > 10) rec.ulgaKategoria = rec.ulgaKategoria.Substring(0, 10);

                                string strOddzial = "";
                                try
                                {
                                    // The branch comes through the person's KUPiC contract valid
                                    // on 31 December. Any failure in either lookup falls back to
                                    // the first zaklad symbol, cut to three characters like above.
                                    var kupic = KPKUPiC.DajObiektDlaDatyNrEwid(true, rec.nrEwid.Value, new DateTime(rokMiesiac.Rok, 12, 31));
                                    KPKHP khp = KPKHP.DajObiektOstatniPrzedDataTylkoUA(rec.nrEwid.Value, '1', kupic.nrUmowy, new DateTime(rokMiesiac.Rok, 12, 31));
                                    strOddzial = khp.zaklad;
                                }
                                catch
                                {
                                    strOddzial = XInfra.XZaklady.DajSymbolPierwszegoZaklad();
                                }
                                if (strOddzial.Length > 3) strOddzial = strOddzial.Substring(0, 3);
                                rec.syZak = strOddzial;
                                rec.Dopisz();
                            }
                        }
                    }
#pragma warning restore 612
                }
                // The closing operator and time are set after all records are written, and they
                // are what the check at the start reads.
                l.operZamyka = upr.Login;
                l.dataZamkniecia = DateTime.Now;
                l.Modyfikuj();
                KPLPRaport_Zapisz(rejestr, (int)rokMiesiac.Rok, (int)rokMiesiac.Miesiac, nrListy, 0, "Zamknięcie listy");
                tr.ZatwierdzPrzyDispose();
            }
            // The PPK step runs after the transaction block has ended, so it is not covered by
            // that commit. It reads dataWyplaty.Value.
            KPPPK_ListaZamknij(rejestr, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy, l.dataWyplaty.Value);
        }
        /// <summary>
        /// Only register 'P' has PPK work. For each "S5PPK" component row of the list, the matching
        /// contribution and correction rows get the payment date as their tax calculation date,
        /// plus the operator and time. A failing save is swallowed and the loop moves on to the
        /// next row.
        /// </summary>
        public void KPPPK_ListaZamknij(char rejestrLP, int rok, int mies, int nrListy, DateTime dataWyplaty)
        {
            if (rejestrLP == 'P')
            {
                KPWyplatySkladniki[] skladkiPPK = KPWyplatySkladniki.DajObiektyDlaSkladnika(CntrlXOkresy.okresFirmy.okresO, rejestrLP, new RokMiesiac(rok, mies), nrListy, "S5PPK");
                if (skladkiPPK != null && skladkiPPK.Length > 0)
                {
                    foreach(var sklp in skladkiPPK)
                    {
                        // The rows are matched by person, register, payment date and the
                        // component's source document number. A null result skips that update.
                        PPKSkladki rPPKSkladki =  PPKSkladki.DajObiektDlaZamknieciaListyPPK(sklp.nrEwid.Value, rejestrLP, dataWyplaty, sklp.nrDokumZrodlo);
                        if (rPPKSkladki != null)
                        {
                            rPPKSkladki.dataCzas = System.DateTime.Now;
                            rPPKSkladki.oper = upr.Login;
                            rPPKSkladki.dataObliczeniaPodatku = dataWyplaty;
                            try
                            {
                                rPPKSkladki.Modyfikuj();
                            }
                            catch
                            {
                            }
                        }
                        PPKKorekty rPPKKorekty =  PPKKorekty.DajObiektDlaZamknieciaListyPPK(sklp.nrEwid.Value, rejestrLP, dataWyplaty, sklp.nrDokumZrodlo);
                        if (rPPKKorekty != null)
                        {
                            rPPKKorekty.dataCzas = System.DateTime.Now;
                            rPPKKorekty.oper = upr.Login;
                            rPPKKorekty.dataObliczeniaPodatku = dataWyplaty;
                            try
                            {
                                rPPKKorekty.Modyfikuj();
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the component's two rates and two derived values. The list currency is taken from
        /// the register object. A component without a currency is left untouched. wartoscLP is
        /// multiplied by kursDoWalutyBilansowej, so it is treated as the amount in the component's
        /// own currency.
        /// </summary>
        public void KPLPOblicz_WyplatyWaluty(string syWalutyBilansowej, KPWyplatySkladniki skladnik, KPWyplatyRejestr rejestr)
        {
            if (skladnik.syWaluty == null)
            {
                return;
            }
            // When the list is kept in the balance currency, the list value always equals the
            // balance value and both rates match.
            if (rejestr.syWaluty == syWalutyBilansowej)
            {
                if (skladnik.syWaluty == syWalutyBilansowej)
                {
                    // Same currency everywhere, so both rates are 1 and the values equal
                    // wartoscLP.
                    skladnik.kursDoWalutyBilansowej = 1;
                    skladnik.kursDoWalutyLP = 1;
                }
                else
                {
                    // The rate is looked up for the component's currency on this list's period and
                    // number.
                    skladnik.kursDoWalutyBilansowej = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(
                        skladnik.okresO.Value, skladnik.rejestrLP.Value, new RokMiesiac(skladnik.rokObrach.Value, skladnik.mcObrach.Value), skladnik.nrListy.Value, skladnik.syWaluty);
                    skladnik.kursDoWalutyLP = skladnik.kursDoWalutyBilansowej;
                }
                skladnik.wartoscBilansowa = skladnik.wartoscLP.Value * skladnik.kursDoWalutyBilansowej.Value;
                skladnik.wartoscWalutyLP = skladnik.wartoscBilansowa;
            }
            else
            {
                // Here the list has its own currency and every rate comes from the list's rate
                // table.
                if (skladnik.syWaluty == syWalutyBilansowej)
                {
                    skladnik.kursDoWalutyBilansowej = 1;
                    // A balance-currency component needs no conversion to balance, but its list
                    // value needs the rate of the list currency.
                    skladnik.kursDoWalutyLP = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(
                        skladnik.okresO.Value, skladnik.rejestrLP.Value, new RokMiesiac(skladnik.rokObrach.Value, skladnik.mcObrach.Value), skladnik.nrListy.Value, rejestr.syWaluty);
                }
                else
                {
                    skladnik.kursDoWalutyBilansowej = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(
                        skladnik.okresO.Value, skladnik.rejestrLP.Value, new RokMiesiac(skladnik.rokObrach.Value, skladnik.mcObrach.Value), skladnik.nrListy.Value, skladnik.syWaluty);
                    // A component already in the list currency reuses its rate, so the list value
                    // comes back as wartoscLP.
                    if (skladnik.syWaluty == rejestr.syWaluty)
                    {
                        skladnik.kursDoWalutyLP = skladnik.kursDoWalutyBilansowej;
                    }
                    else
                    {
                        skladnik.kursDoWalutyLP = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(
                            skladnik.okresO.Value, skladnik.rejestrLP.Value, new RokMiesiac(skladnik.rokObrach.Value, skladnik.mcObrach.Value), skladnik.nrListy.Value, rejestr.syWaluty);
                    }
                }
                skladnik.wartoscBilansowa = skladnik.wartoscLP.Value * skladnik.kursDoWalutyBilansowej.Value;
                // The list value is the balance value divided by the list rate. Example: wartoscLP
                // 100, kursDoWalutyBilansowej 4.5 and kursDoWalutyLP 4.0 give 450 and 112.5. A
                // zero rate yields 0 instead of throwing.
                skladnik.wartoscWalutyLP = skladnik.kursDoWalutyLP.Value != 0m ? skladnik.wartoscBilansowa.Value / skladnik.kursDoWalutyLP.Value : 0m;
            }
        }

        /// <summary>
        /// Same conversion as the overload above, with the list currency passed directly as
        /// pSyWalutyLP instead of read from a register object.
        /// </summary>
        public void KPLPOblicz_WyplatyWaluty(string syWalutyBilansowej, KPWyplatySkladniki skladnik, string pSyWalutyLP)
        {
            if (skladnik.syWaluty == null)
            {
                return;
            }
            // A list kept in the balance currency gives equal balance and list values.
            if (pSyWalutyLP == syWalutyBilansowej)
            {
                if (skladnik.syWaluty == syWalutyBilansowej)
                {
                    skladnik.kursDoWalutyBilansowej = 1;
                    skladnik.kursDoWalutyLP = 1;
                }
                else
                {
                    skladnik.kursDoWalutyBilansowej = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(
                        skladnik.okresO.Value, skladnik.rejestrLP.Value, new RokMiesiac(skladnik.rokObrach.Value, skladnik.mcObrach.Value), skladnik.nrListy.Value, skladnik.syWaluty);
                    skladnik.kursDoWalutyLP = skladnik.kursDoWalutyBilansowej;
                }
                skladnik.wartoscBilansowa = skladnik.wartoscLP.Value * skladnik.kursDoWalutyBilansowej.Value;
                skladnik.wartoscWalutyLP = skladnik.wartoscBilansowa;
            }
            else
            {
                // Here the list currency differs from the balance currency, so list rates come
                // from the rate table.
                if (skladnik.syWaluty == syWalutyBilansowej)
                {
                    skladnik.kursDoWalutyBilansowej = 1;
                    skladnik.kursDoWalutyLP = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(
                        skladnik.okresO.Value, skladnik.rejestrLP.Value, new RokMiesiac(skladnik.rokObrach.Value, skladnik.mcObrach.Value), skladnik.nrListy.Value, pSyWalutyLP);
                }
                else
                {
                    skladnik.kursDoWalutyBilansowej = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(
                        skladnik.okresO.Value, skladnik.rejestrLP.Value, new RokMiesiac(skladnik.rokObrach.Value, skladnik.mcObrach.Value), skladnik.nrListy.Value, skladnik.syWaluty);
                    // Matching component and list currencies share one rate, so only one lookup is
                    // made.
                    if (skladnik.syWaluty == pSyWalutyLP)
                    {
                        skladnik.kursDoWalutyLP = skladnik.kursDoWalutyBilansowej;
                    }
                    else
                    {
                        skladnik.kursDoWalutyLP = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(
                            skladnik.okresO.Value, skladnik.rejestrLP.Value, new RokMiesiac(skladnik.rokObrach.Value, skladnik.mcObrach.Value), skladnik.nrListy.Value, pSyWalutyLP);
                    }
                }
                skladnik.wartoscBilansowa = skladnik.wartoscLP.Value * skladnik.kursDoWalutyBilansowej.Value;
                // A zero list rate gives a list value of 0 rather than a division error.
                skladnik.wartoscWalutyLP = skladnik.kursDoWalutyLP.Value != 0m ? skladnik.wartoscBilansowa.Value / skladnik.kursDoWalutyLP.Value : 0m;
            }
        }

        /// <summary>
        /// Converts wartP with rate kursPB to wynB, then divides by kursWB to get wynP. For 10 at 4
        /// and 2 that gives 40 and 20. A zero kursWB makes wynP 0.
        /// </summary>
        public void KPOblicz_Waluty(decimal kursWB, decimal kursPB, decimal wartP, out decimal wynB, out decimal wynP)
        {
            wynB = wartP * kursPB;
            wynP = kursWB == 0m ? 0m : wynB / kursWB;
        }
	}
}
