using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Infra.Narzedzia;
using Infra.Typy;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.Formy;
using Infra.KP.ListaPlac.Wydruki;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.KP.Kadry.KPZATR;
using Infra.KP.ListaPlac.Przelewy;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        #region Rozliczenia roczne

        /// <summary>
        /// Posts the previous year's annual settlement, for one person or for the whole register,
        /// as tax component rows on this payroll list. The X1N net rows and the matching X2G
        /// summary rows are reduced by the same amount.
        /// </summary>
        public void KPLPGeneruj_RR(int pOkresO, char pRejestrLP, int pRokO, int pMcO, int pNrListy, string pEtap,
            int? pNrEwid)
        {
            int kursMnoznik = 1;

            //Nie ma RR dla lpu
            if (pRejestrLP == 'C')
                return;

            RokMiesiac rokO = new RokMiesiac(pRokO, pMcO);
            string kodSkladnikaPodatku = KPSlRodzPrzy.DajObiekt("RR").kodSklPodatku;

            List<KPPodatki> lPodatkiRR = new List<KPPodatki>();

            //ściągnięcie obiektu RR z tabeli KP_PODATKI
            if (pNrEwid != null)
            {
                try
                {
                    // The settlement is looked up for December 31 of the previous year, with the
                    // value 13 passed through as it stands.
                    KPPodatki kpPodat = KPPodatki.DajObiektRozliczenieRoczne_Rejestr(pRejestrLP, pNrEwid.Value,
                        "RR", new DateTime(pRokO - 1, 12, 31), 13);
                    if (kpPodat != null)
                        lPodatkiRR.Add(kpPodat);
                }
                catch
                {
                    // If one person's settlement cannot be loaded, nothing is posted. If loading
                    // all settlements fails, the empty list leads to a return further down.
                    return;
                }
            }
            else
            {
                try
                {
                    lPodatkiRR = KPPodatki.DajObiektyRozliczenieRoczne(pRejestrLP,
                    "RR", pRokO - 1, 13).ToList();
                }
// ReSharper disable once EmptyGeneralCatchClause
                catch
                {

                }
            }

            if (lPodatkiRR.Count == 0)
                return;

            decimal podatekRR = 0;
            decimal wydaneDoTejPory = 0;
            decimal podatekDoWyplaty = 0;
            KPWyplatySkladniki[] wyplataX1N = null, wyplataX2G = null;

            int nrEwid = 0;
            foreach (KPPodatki kpp in lPodatkiRR)
            {
                nrEwid = kpp.nrEwid.Value;
                podatekRR = kpp.podatekRozliczenie.Value;

                // Tax already paid on the tax component this year is subtracted first, so running
                // this again posts only what is still outstanding. Example: settlement 1200,
                // already paid 1200, so the person is skipped.
                wydaneDoTejPory = SS_RK(nrEwid, pRejestrLP, pRokO, kodSkladnikaPodatku, 'B');
                podatekRR = podatekRR - wydaneDoTejPory;
                if (podatekRR == 0)
                    continue;

                //pobranie rekordu z tabeli KP_WYPLATY_SKLADNIKI z kodSkPl == (X1N), dla okresu, rejestru i listy dla danej osoby
                wyplataX1N = KPWyplatySkladniki.DajObiektyDlaSkladnika(pOkresO, pRejestrLP, rokO, pNrListy, nrEwid, "X1N");
                if (wyplataX1N == null)
                    continue;

                foreach (KPWyplatySkladniki skladnik in wyplataX1N)
                {
                    if (podatekRR == 0)
                        break;
                    // The posted tax is capped at the net value of this X1N row. What is left over
                    // carries on to the person's next X1N row. Example: settlement 500, row net
                    // 300, so 300 is posted here and 200 goes to the next row.
                    podatekDoWyplaty = podatekRR < skladnik.wartoscBilansowa.Value ?
                        podatekRR : skladnik.wartoscBilansowa.Value;

                    // The settlement row is posted in PLN at rate 1, so the list, balance and
                    // currency values are all the same amount.
                    KPWyplatySkladniki kpws = new KPWyplatySkladniki()
                     {
                         okresO = pOkresO,
                         rokObrach = pRokO,
                         mcObrach = pMcO,
                         rejestrLP = pRejestrLP,
                         nrListy = pNrListy,
                         nrEwid = nrEwid,
                         typUmowy = '1',
                         nrUmowy = skladnik.nrUmowy,
                         nrUmowyWyplaty = skladnik.nrUmowyWyplaty,
                         podstDodat = skladnik.podstDodat.Value,
                         kodSkPl = kodSkladnikaPodatku,
                         opisPzycji = "",
                         syWaluty = "PLN",
                         wartoscLP = podatekDoWyplaty,
                         wartoscBilansowa = podatekDoWyplaty,
                         wartoscWalutyLP = podatekDoWyplaty,
                         kursDoWalutyBilansowej = kursMnoznik,
                         kursDoWalutyLP = kursMnoznik,
                         nrAbsencji = null,
                         nrZasilku = null,
                         rokNalezny = skladnik.rokNalezny,
                         mcNalezny = skladnik.mcNalezny,
                         kwartalNalezny = skladnik.kwartalNalezny,
                         symbDokPlac = skladnik.symbDokPlac,
                         nrDokumZrodlo = skladnik.nrDokumZrodlo,
                         pochodzenieEtap = pEtap,
                         kolejnoscObliczania = 0,
                         kolejnoscPotracania = 0,
                         dniRobAbsencji = 0,
                         godzRobAbsencji = 0,
                         iloscDniPracy = 0,
                         indeksK = 0
                     };

                    kpws.DopiszAutoLP();

                    // Once the settlement is used up and reaches 0, the loop stops at the next row.
                    podatekRR -= podatekDoWyplaty;

                    //Koryguj kwoty w składniku podstawowym w Kp_Wyplaty_Skladniki
                    skladnik.wartoscLP -= podatekDoWyplaty;
                    skladnik.wartoscWalutyLP -= podatekDoWyplaty;
                    skladnik.wartoscBilansowa -= podatekDoWyplaty;

                    skladnik.Modyfikuj();

                    //pobranie rekordu z tabeli KP_WYPLATY_SKLADNIKI z kodSkPl = (X2G), dla okresu, rejestru i listy dla danej osoby
                    wyplataX2G = KPWyplatySkladniki.DajObiektyDlaSkladnika(pOkresO, pRejestrLP, rokO, pNrListy, nrEwid, "X2G");
                    if (wyplataX2G != null)
                    {
                        //Koryguj kwoty w składniku zbiorczym w Kp_Wyplaty_Skladniki dla danej umowy 
                        //(tutaj w warunku dla X2G i X1N porównujemy numery ewidencyjne bo mogą wypłacać z równoległych umów tego samego pracownika)
                        foreach (KPWyplatySkladniki zbiorczy in wyplataX2G)
                        {
                            // X2G rows are matched on the contract number because one person can
                            // be paid from parallel contracts. Only the first match is adjusted.
                            if (zbiorczy.nrUmowy == skladnik.nrUmowy)
                            {
                                zbiorczy.wartoscLP -= podatekDoWyplaty;
                                zbiorczy.wartoscWalutyLP -= podatekDoWyplaty;
                                zbiorczy.wartoscBilansowa -= podatekDoWyplaty;

                                zbiorczy.Modyfikuj();
                                break;
                            }
                        }
                    }
                }
            }
        }


        #endregion

        #region Rozliczenia roczne sprawdzenie zgodności z zestawieniem podatków

        /// <returns>Zwraca true - jeżeli podatek roczny nie zgadza się z kwotami z zestawienia lub wystąpił 
        /// wyjątek(brak rozliczenia). Oraz false - jeżeli pobrany podatek nie wymaga poprawy</returns>
        internal bool KPLP_Sprawdz_RR(int pOkres, char pRejestrLP, int pRokO, int pMcO, int pNrListy, int pNrEwid)
        {
            if (pRejestrLP == 'C')
                return false;
            RokMiesiac rokO = new RokMiesiac(pRokO, pMcO);

            KPPodatki kpPodat;
            try
            {
                kpPodat = KPPodatki.DajObiektRozliczenieRoczne_Rejestr(pRejestrLP, pNrEwid,
                    "RR", new DateTime(pRokO - 1, 12, 31), 13);
            }
            catch
            {
                return false;
            }

            DataTable dt = KPWyplatyOsoby.DajWiersze(pOkres, pRejestrLP, pRokO, pMcO, pNrListy);
            KPWyplatyOsoby[] kpWypOsoby = dt.AsEnumerable().Select(row => KPWyplatyOsoby.DataRow2KPWyplatyOsoby(row)).ToArray();

            if (kpPodat == null)
                return false;

            decimal podatekRR = kpPodat.podatekRozliczenie.Value;
            decimal podatekPobrany = 0;

            // The December rows are read for the whole register and then filtered to the person
            // passed in, if that person is on this list. The sum therefore covers only that
            // person.
            KPPodatki[] kppRoczen = KPPodatki.DajObiektyRozliczenieRoczne(pRejestrLP, "RR", pRokO, 12);
            if (kppRoczen != null)
            {
                foreach (KPPodatki kpp in kppRoczen)
                {
                    KPWyplatyOsoby kpOso = kpWypOsoby.Cast<KPWyplatyOsoby>().Where(ob => ob.nrEwid == kpp.nrEwid.Value).FirstOrDefault();
                    if (kpOso != null && kpp.nrEwid.Value == pNrEwid)
                        podatekPobrany += kpp.podatekPobrany.Value;
                }
            }

            return podatekRR != podatekPobrany;
        }

        #endregion

        #region Opisywanie obszaru prof.umowy-zlecenia metoda zlecana do usunięcia


        #region Procedura DopiszOkresUbezpieczenia  - wydarzenie profesjonalna umowa zlecenie

        /// <summary>
        /// Dopisuje KP_ZUS_OKUB dla umowy. 
        /// ObiektKUPiC wyciągane jest z pKpWypOs dlatego nie trzeba go już ustawiać w CntrlAtrybutor.
        /// </summary>
        /// <param name="pKpWypOs">Tabela KpWyplatyOsoby dla pracownika - jego umowa</param>
        /// <param name="pRokMc">Rok i miesiąc rozpoczęcia okresu ZUS</param>
        /// <param name="oknoRodzica">okno rodzica przekazywane do procedury</param>
        internal void DopiszOkresUbezpieczenia(KPWyplatyOsoby pKpWypOs, RokMiesiac pRokMc, IWin32Window oknoRodzica)
        {
            //Utworzenie obiektu CtrlKPZATR i przypisanie mu uprawnień
            CtrlKPZATR ctrlKpzatr = CtrlKPZATR.DajUchwyt(upr);

            //Przypisanie obiektu KP_XKOP do CtrlKPZATR - ctrlKpzatr
            ctrlKpzatr.WybranaOsoba.ObiektXKOP = XKOP.DajObiekt("XKP", pKpWypOs.nrEwid.Value);

            //Przypisanie obiektu KP_KUPiC do CtrlKPZATR
            ctrlKpzatr.WybranaUmowa = KPKUPiC.DajObiekt(pKpWypOs.typUmowy.Value, pKpWypOs.nrEwid.Value, pKpWypOs.nrUmowyWyplaty);

            //Utworzenie instancji CntrlKPZUS_OKUB i przypisanie mu kontekstu aplikacji
            CtrlKPZUS_OKUB ctrlOkub = new CtrlKPZUS_OKUB(ctrlKpzatr);

            //Wywołanie procedury dopisującej do tabeli KP_ZUS_OKUB dla umowy zlecenie
            ctrlOkub.KPZUS_OKUB_Dopisz('P', pRokMc, oknoRodzica);
        }

        #endregion


        #endregion

        #region Metoda wykonująca druk Sortów Pienieżnych

        /// <summary>
        /// Counts the notes needed to pay out each positive X2G amount, in the balance or the
        /// payout currency as chosen in the dialog. Returns null only if the dialog fails.
        /// </summary>
        public DSSortyPieniezne KPLP_DRUK_SORTY_PIENIEZNE(int pOkresO, char pRejestrLP, int pRokO, int pMcO, int pNrListy, IWin32Window oknoRodzica)
        {
            FrmRadioButtonChooseForm frWybWaluty = null;
            char rodzajWaluty = 'B';
            try
            {
                frWybWaluty = new FrmRadioButtonChooseForm("Zestawienie nominałów dla waluty", "Rodzaj waluty",
                    0, true,
                    new string[] { "Bilansowa", "Wypłaty" });
                // Only the dialog result value 0 picks the balance currency. Any other result,
                // including a cancelled dialog, picks the payout currency.
                rodzajWaluty = ((int)frWybWaluty.ShowDialog(oknoRodzica) == 0 ? 'B' : 'W');
            }
            catch
            {
                return null;
            }
            finally
            {
                if (frWybWaluty != null)
                    frWybWaluty.Dispose();
            }

            DSSortyPieniezne ds = new DSSortyPieniezne();

            // Wyciągniecie osób wynagradzanych z KP_WYPLATY_SKLADNIKI
            KPWyplatySkladniki.DajWszystkoOkresORokMiesRejestrLPNrListyKodSkl(ds, pOkresO, pRokO, pMcO, pRejestrLP, pNrListy, "X2G");

            string syWaluty = "PLN";
            //pobieranie waluty bilansowej
            if (rodzajWaluty == 'B')
                syWaluty = XFirmaCechy.DajWaluteBilansowa(pOkresO);
            else
                syWaluty = KPWyplatyRejestr.DajSyWaluty(pOkresO, pRejestrLP, new RokMiesiac(pRokO, pMcO), pNrListy);

            //podstawowa funkcja ładująca DataSet na podstawie wyciągniętej waluty-syWaluty
            XWalutyNominaly.DajWszystko(ds, syWaluty, ds.ROBSorty.TableName);

            //algorytm ustalający ilość biletów danego nominału do wypłaty
            foreach (DSSortyPieniezne.KpWyplatySkladnikiRow KPWySkl_r in ds.KpWyplatySkladniki)
            {
                decimal wartosc = rodzajWaluty == 'B' ? KPWySkl_r.WartoscBilansowa : KPWySkl_r.WartoscWalutyLP;
                string miejsceWypaty = "";
                if (wartosc > 0)
                {
                    try
                    {
                        // If the payout place cannot be read, an empty string is used, so those
                        // notes are grouped under an empty place.
                        miejsceWypaty = KPWyplatyOsoby.DajObiekt(pOkresO, pRejestrLP,
                                                        pRokO, pMcO, pNrListy, KPWySkl_r.NrEwid, KPWySkl_r.NrUmowyWyplaty,
                                                        KPWySkl_r.TypUmowy[0]).miejsceWypl;
                    }
// ReSharper disable once EmptyGeneralCatchClause
                    catch
                    {

                    }
                    foreach (DSSortyPieniezne.ROBSortyRow r_t in ds.ROBSorty)
                    {
                        // Greedy split over the denominations in table order. Example: with 200,
                        // 100, 50, 20 and 10 and an amount of 380, this gives one 200, one 100,
                        // one 50 and one 20, and the 10 row is skipped because the remainder is
                        // already 0. Amounts that no denomination divides out leave a remainder
                        // that is never counted.
                        decimal reszta = wartosc % r_t.Nominal;
                        decimal iloraz = (wartosc - reszta) / r_t.Nominal;
                        r_t.Ilosc += (int)iloraz;
                        wartosc = reszta;
                        if (iloraz > 0)
                        {
                            // The second table sums the counts per denomination and payout place.
                            // Rows are created on the first use of each pair.
                            DSSortyPieniezne.ROBSorty_2Row r1 = ds.ROBSorty_2.FindByNominalMiejsceWyplaty(r_t.Nominal, miejsceWypaty);
                            if (r1 == null)
                            {
                                r1 = ds.ROBSorty_2.NewROBSorty_2Row();
                                r1.Nominal = r_t.Nominal;
                                r1.MiejsceWyplaty = miejsceWypaty;
                                ds.ROBSorty_2.AddROBSorty_2Row(r1);
                            }
                            r1.Ilosc += (int)iloraz;
                        }
                        if (reszta == 0)
                            break;
                    }
                }
            }
            return ds;
        }

        #endregion

        /// <summary>
        /// Przelicza rok i miesiąc naliczenia, dla składników kwartalnych lub rocznych dla wszystkich pracowników na wybranej na liście płac
        /// </summary>
        /// <param name="rejestr"></param>
        /// <param name="skladnik"></param>
        /// <param name="rokNal"></param>
        /// <param name="kwartalNal"></param>
        public void KPLPSkladnikiRoczneIKwartalne(KPWyplatyRejestr rejestr, XSlSkPl skladnik, int rokNal, int? kwartalNal)
        {
            //Procedura dla tabeli KP_WYPLATY_SKLADNIKI...

            // Zmieniamy dla roku naliczenia na zadany miesiąc
            if (string.Equals(skladnik.cykl.ToString(), "R", StringComparison.CurrentCultureIgnoreCase))
            {
                // A yearly component is dated December with quarter 0.
                int mcNal = 12;
                int kwNal = 0;
                KPWyplatySkladniki.ZmienRokMcKwartalNaleznyDlaSkladnika(rejestr.okresO.Value, rejestr.rejestrLP.Value,
                    new RokMiesiac(rejestr.rokObrach.Value, rejestr.mcObrach.Value), rejestr.nrListy.Value, skladnik.kodSkl, rokNal, mcNal, kwNal);
            }
            // Zmieniamy dla roku naliczenia na kwartał zadany w zapytaniu
            else if (string.Equals(skladnik.cykl.ToString(), "K", StringComparison.CurrentCultureIgnoreCase))
            {
                // For a quarterly component, kwartalNal must have a value, and the month is set to
                // the quarter's last month.
                RokKwartal rokKw = new RokKwartal(rokNal, kwartalNal.Value);
                int mcNal = rokKw.KoniecKwartalu.Month;
                KPWyplatySkladniki.ZmienRokMcKwartalNaleznyDlaSkladnika(rejestr.okresO.Value, rejestr.rejestrLP.Value,
                    new RokMiesiac(rejestr.rokObrach.Value, rejestr.mcObrach.Value),
                    rejestr.nrListy.Value, skladnik.kodSkl, rokNal, mcNal, kwartalNal.Value);
            }
            else
                throw new ArgumentException("Składnik musi mieć cykl roczny lub kwartalny do wykonania funkcji", "skladnik");
        }

        /// <summary>
        /// Sprawdza czy przekazane listy płac zawiera składniki naliczane kwartalnie lub rocznie
        /// </summary>
        /// <param name="rejestr"></param>
        /// <returns></returns>
        public bool CzyListaZawieraSkladnikiCyklRocznyLubKwartalny(KPWyplatyRejestr rejestr)
        {
            //Pobranie składników z listy płac
            KPSKLPLDataSet ds = new KPSKLPLDataSet();
            DajSkladnikiZListyPlac(rejestr.okresO.Value, rejestr.rejestrLP.Value,
                new RokMiesiac(rejestr.rokObrach.Value, rejestr.mcObrach.Value), rejestr.nrListy.Value, ds);

            // The check is case-insensitive, matching the cycle checks used when the due dates are
            // recalculated.
            return ds.XSlSkPl.Any(s => string.Equals(s.Cykl, "R", StringComparison.CurrentCultureIgnoreCase)
                || string.Equals(s.Cykl, "K", StringComparison.CurrentCultureIgnoreCase));
        }

        #region Metoda odpowiedzialna za wycofywanie KPWyplatyPrzelewy

        /// <summary>
        /// Odznacza daną pozycję listy płac jako niedopuszczoną i gotową do HB.
        /// </summary>
        /// <param name="okresO">Okres daja.</param>
        /// <param name="nrPrzelewu">Numer przelewu do wycofania.</param>
        public void WycofajKPWyplatyPrzelewy(int okresO, int nrPrzelewu)
        {
            // Clears the approved and passed-to-bank flags, so the transfer can be handled again.
            KPWyplatyPrzelewy.UstawDopuszczonyIPrzekazyDoHB(okresO, nrPrzelewu, false);
        }

        #endregion

        #region Metoda odpowiedzialna za zmianę kwoty przelewu z gotówki do przelwu i na odwrót

        internal void ZmienWartosciPrzelewu(DSKPLpPrzelewy.KPWyplatyPrzelewyRow r, int pWariant, decimal pKwota)
        {
            //Pobranie składnika Z listy wypłat Z hrabią. WartoscWalutyLP jest kwotą wypłaty w walucie wypłaty.
            KPWyplatySkladniki skladnikSP = KPWyplatySkladniki.DajObiektDlaSkladnika(r.OkresO, r.RejestrLP[0],
                new RokMiesiac(r.RokObrach, r.McObrach), r.NrListy,
                r.NrEwid, "X3P", r.NrUmowyWyplaty);
            KPWyplatySkladniki skladnikZP = KPWyplatySkladniki.DajObiektDlaSkladnika(r.OkresO, r.RejestrLP[0],
                new RokMiesiac(r.RokObrach, r.McObrach), r.NrListy,
                r.NrEwid, "X2G", r.NrUmowyWyplaty);
            KPWyplatySkladniki skladnikW;

            switch (pWariant)
            {
                // Cash and transfer swap in full: the whole cash amount and the whole X2G value
                // move to the transfer side and X2G drops to zero. Case 2 is the mirror image.
                case 1:///jest gotówka, a staje się przelewem.
                    r.Kwota += r.KwotaGotowki;
                    r.KwotaGotowki = 0.00M;
                    /*Wartość składnika dodatkowego (zbiorczego) jest dodawana do składnika głównego i zerowana.*/
                    skladnikSP.wartoscWalutyLP += skladnikZP.wartoscWalutyLP;
                    skladnikZP.wartoscWalutyLP = 0M;
                    break;
                case 2:///jest przelew, a staje się gotówką.
                    r.KwotaGotowki += r.Kwota;
                    r.Kwota = 0.00M;
                    skladnikZP.wartoscWalutyLP += skladnikSP.wartoscWalutyLP;
                    skladnikSP.wartoscWalutyLP = 0M;
                    break;
                // The transfer component moves by the difference between the requested and the
                // current transfer amount. Example: transfer 800, requested 1000, so X3P grows by
                // 200. The cash component X2G is then reset to X1N minus the new X3P.
                case 3:///Korygujemy kwotę do wypłaty
                    //Z kwota przelewu = kwota zadana w powyższym pickerze.
                    skladnikSP.wartoscWalutyLP += pKwota - r.Kwota;///kwota jest dodawana lub odejmowana od składnika głównego. Czyli dopisywana lub potracana.
                    skladnikW = KPWyplatySkladniki.DajObiektDlaSkladnika(r.OkresO, r.RejestrLP[0],
                        new RokMiesiac(r.RokObrach, r.McObrach), r.NrListy,
                        r.NrEwid, "X1N", r.NrUmowyWyplaty);
                    /*W zbiorczym pozniją wyliczone zostaje to co pozostaje do wypłaty.*/
                    skladnikZP.wartoscWalutyLP = skladnikW.wartoscWalutyLP - skladnikSP.wartoscWalutyLP;
                    r.Kwota = pKwota;
                    r.KwotaGotowki = skladnikZP.wartoscWalutyLP.Value;
                    break;
            }

            skladnikSP.pochodzenieEtap = "40";
            skladnikZP.pochodzenieEtap = "40";
            /*Dla obu składników wartości we walutach są dzielone przez dany kurs. Wychodzi kwota bilansowa*/
            skladnikSP.wartoscBilansowa = skladnikSP.wartoscWalutyLP / skladnikSP.kursDoWalutyBilansowej;
            skladnikZP.wartoscBilansowa = skladnikZP.wartoscWalutyLP / skladnikZP.kursDoWalutyBilansowej;
            // The list-currency value is kept equal to the payout-currency value for both
            // components after every variant.
            skladnikSP.wartoscLP = skladnikSP.wartoscWalutyLP;
            skladnikZP.wartoscLP = skladnikZP.wartoscWalutyLP;

            skladnikSP.Modyfikuj();
            skladnikZP.Modyfikuj();

            // The row is accepted before it is turned into a transfer object and saved, so the
            // grid holds no pending change for a row already written.
            r.AcceptChanges();
            //Modyfikacja przelewu na podstawie wypłaconej już kwoty.
            KPWyplatyPrzelewy.DataRow2KPWyplatyPrzelewy(r).Modyfikuj();

            // The log entry records the new transfer amount with two decimal places.
            KPLPRaport_Zapisz(r.RejestrLP[0], r.RokObrach, r.McObrach, r.NrListy, 40, "Zmiana kwoty przelewu na " + r.NrEwid + " - " + r.Kwota.ToString("F2"));
        }

        #endregion
    }
}
