using System;
using System.Windows.Forms;
using Infra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using Infra.XInfra.XKPSlowniki;
using System.Data;
using Infra.KP.Kadry.KPPLA;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry;
using Infra.KP.Slowniki;

namespace Infra.KP.ExportPIT {
    public class PrzychodyZPrawAutorskich {
        private decimal przychod;
        private decimal limitKUPrzychodu;
        private decimal limitPrzychodu;

        public decimal LimitKUPrzychodu {
            get { return limitKUPrzychodu; }
        }

        public decimal LimitPrzychodu {
            get { return limitPrzychodu; }
        }

        public PrzychodyZPrawAutorskich(decimal przychod, string kodPrzych, int rok) {

            this.przychod = przychod;

            // Both limits start at 99999999, so an unknown code or a failed lookup leaves the
            // limits in effect unbounded.
            limitKUPrzychodu = 99999999;
            limitPrzychodu = 99999999;

            // znajdź KP.Slownik.RodzPrzych o kodzie kodPrzych
            KPSlRodzPrzy roPrzy = KPSlRodzPrzy.DajObiekt(kodPrzych);
            // No income type for kodPrzych means both limits keep the 99999999 default.
            if (roPrzy == null)
                return;

            // o ile jest ustalony procent KUP
            string sklProcent = roPrzy.sklProcKUP;

            // i jest ustalony skł płacowy limitu
            string sklLimit = roPrzy.kodSklKUP;

            // A default of 100 percent makes limitPrzychodu equal to limitKUPrzychodu when no
            // percentage is found.
            decimal mprocKUP = 100;

            XSlSkPl skl1 = XSlSkPl.DajObiekt(sklLimit);

            // Only a component with a positive table number points to a limits table. The yearly
            // maxRok is read for 1 January of rok, and any exception is swallowed, so the default
            // limit stays.
            if (skl1 != null && skl1.nrTablicyKP > 0) {
                // ile wynosi roczny limit
                try {
                    XInfra.XKPSlowniki.KPLimityRok tabLimRok = XInfra.XKPSlowniki.KPLimityRok.DajObiektNajnowszyDoDatyMinLP(skl1.nrTablicyKP, new DateTime(rok, 1, 1));
                    limitKUPrzychodu = tabLimRok.maxRok;


                } catch {
                }
            }
            // mprocKUP - sprawdź, czy podano procent KUP lub składnik
            XSlSkPl skl = XSlSkPl.DajObiekt(sklProcent);
            if (skl != null && skl.nrTablicyKP > 0) {
                try {
                    // The cost percentage is maxMc from the monthly limits table, read for 1
                    // January of rok. A failed lookup keeps 100.
                    XInfra.XKPSlowniki.KPLimityMc tabLimMc = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(skl.nrTablicyKP, new DateTime(rok, 1, 1));
                    mprocKUP = tabLimMc.maxMc;

                }catch {
                }
            }
            // For example, a cap of 120000 at 50 percent gives 120000 * 100 / 50 = 240000. A
            // percentage of 0 would throw DivideByZeroException here, outside the try blocks.
            limitPrzychodu = (limitKUPrzychodu * 100) / mprocKUP;
        }
    }

    /// <summary>
    /// Collects one person's amounts across several calls, one per income entry.
    /// </summary>
    class PIT_Wartosci_Osoby {
        private int nrPolaPrzych = 0;
        public decimal przychod = 0;
        public decimal dochod = 0;
        public decimal koszty = 0;
        public decimal podatek = 0;
        public decimal zus = 0;
        public decimal nfz = 0;

        public decimal zusPit0 = 0;
        public decimal zusPit0DoOdlicz = 0;
        public decimal nfzPit0 = 0;
        public decimal nfzPit0DoOdlicz = 0;
        public decimal inneOdliczenia = 0;
        public decimal zasilkiZus = 0;
        public decimal podatekZasZus = 0;
        public decimal przychodPit0 = 0;
        public decimal kosztyPit0 = 0;
        public decimal podatekPit0 = 0;

        public string pierwszyKodPrzych;

        /// <summary>
        /// Dodaje do bieżących wartości wartości p...
        /// </summary>
        internal void AktualizujWartosci(int pNrPolaPrz, decimal pPrzychod, decimal pKoszty, decimal pDochod, decimal pPodatek, decimal pZus, decimal pNFZ, DSExportPit.RobPIT02Row robPIT02 = null) {
            // The field number is overwritten, so the last call wins, while every amount below is
            // added to its running total.
            nrPolaPrzych = pNrPolaPrz;
            przychod += pPrzychod;
            koszty += pKoszty;
            dochod += pDochod;
            podatek += pPodatek;
            zus += pZus;
            nfz += pNFZ;

            // The PIT-0 amounts, deductions and ZUS benefit values are added only when a row is
            // passed. With the default null they stay unchanged.
            if (robPIT02 != null) {
                zusPit0 += robPIT02.ZUSPit0;
                zusPit0DoOdlicz += robPIT02.ZUSPit0DoOdlicz;
                nfzPit0 += robPIT02.NFZPit0;
                nfzPit0DoOdlicz += robPIT02.NFZPit0DoOdlicz;
                inneOdliczenia += robPIT02.InneOdliczenia;
                zasilkiZus += robPIT02.ZasilkiZUS;
                podatekZasZus += robPIT02.PodatekZasZUS;
                przychodPit0 += robPIT02.PrzychodPit0;
                kosztyPit0 += robPIT02.KosztyPit0;
                podatekPit0 += robPIT02.PodatekPit0;
            }
        }
    } // class PIT_Wartosci_Osoby 

    /// <summary>
    /// Collects payer-level totals. The field number, mc, ileOsob and czyRR are replaced on each
    /// call, while podatek and fron are summed.
    /// </summary>
    class PIT_Wartosci_Platnik {
        public int nrPolaPrzych = 0;
        public int mc = 0; // miesiączna liczba osób 
        public int ileOsob = 0;
        public decimal podatek = 0;
        public decimal fron = 0;

        public bool czyRR = false; // c.z.y. ryczałt ewidencjonowany z roczna liczba osob?

        /// <summary>
        /// Passes rr = false, so a call through this overload also resets czyRR to false.
        /// </summary>
        internal void AktualizujWartosci(int pNrPolaPrz, int pMc, int pIleOsob, decimal pPodatek, decimal pFRON) {
            AktualizujWartosci(pNrPolaPrz, pMc, pIleOsob, pPodatek, pFRON, false);
        }
        internal void AktualizujWartosci(int pNrPolaPrz, int pMc, int pIleOsob, decimal pPodatek, decimal pFRON, bool rr) {
            czyRR = rr;
            nrPolaPrzych = pNrPolaPrz;
            mc = pMc;
            ileOsob = pIleOsob;
            podatek += pPodatek;
            fron += pFRON;
        }

    } // class PIT_Wartosci_Platnik 
    /// <summary>
    /// Header values for the payer part of the form, all empty strings until set by the caller.
    /// </summary>
    internal class PIT_Naglowek {
        public string pNIP = "";
        public string pRok = "";
        public string pUS = "";
        public string pCel = "";
        public string pRodzajPlatn = "";
        public string pDanePl = "";
        public string pKraj = "";
        public string pWojew = "";
        public string pPowiat = "";
        public string pGmina = "";
        public string pUlica = "";
        public string pNrDom = "";
        public string pNrLokal = "";
        public string pMiasto = "";
        public string pKodPoczt = "";
        public string pPoczta = "";
        public string pNazwaS = "";
    }

    /// <summary>
    /// Builds the person's address fields for the form (the kop fields) and the foreign-residence
    /// data. pZagraniczny stays "1" unless a non-PL country is saved below.
    /// </summary>
    internal class PIT_Pozycje {
        public string kopKraj = "";
        public string kopWojew = "";
        public string kopPowiat = "";
        public string kopGmina = "";
        public string kopUlica = "";
        public string kopNrDom = "";
        public string kopNrLokal = "";
        public string kopMiasto = "";
        public string kopKodPoczt = "";
        public string kopPoczta = "";

        public string pZagraniczny = "1";
        public string pIDZagraniczny = "";
        public string pRodzajIDZagraniczny = "";

        internal PIT_Pozycje(XKOP xkop, int pRok, string syPIT, Uprawnienia upr) {

            // zaczynamy od sprawdzenia, czy było wpisane w tabeli KP.Podatki pole dataGenerowaniaPIT 

            KPPodatkiOswiadczRok tab = null;
            bool wprowMod = false;
            // The yearly record is loaded only when it exists, otherwise tab stays null. wprowMod
            // later picks Modyfikuj over Dopisz.
            bool adrPit = KPPodatkiOswiadczRok.CzyIstnieje(xkop.nrEwid, pRok);
            if (adrPit) {
                tab = KPPodatkiOswiadczRok.DajObiekt(xkop.nrEwid, pRok);
            }

            // The address kind asked for starts as 'S', or is the kind saved in the record
            // earlier.
            char strona = 'S';
            wprowMod = tab != null;
            if (wprowMod && tab.adresDoPit != null)
                strona = (char)tab.adresDoPit;


            int a_adNrMiasta;
            string a_adMiasto, a_adPoczta, a_adGmina;
            int adNrGminy;
            string a_adUlica;
            string a_adNrDomu;
            string a_adNrLokalu;
            string a_adKraj;
            string a_adKod;
            string a_adPowiat;
            string a_adWojew;

            // znajdź adres na podstawie tego, co jest w rec. osobowych i danych zas. PIT strona [S]
            CntrlKPPla cntrlkppla = new CntrlKPPla(upr);

            // Reads the person's current address for that kind into the a_ variables, which are
            // compared with and copied into the record below.
            cntrlkppla.KP_Daj_AdresKOP("XKP", xkop.nrEwid, strona, out a_adKraj, out a_adNrMiasta, out a_adMiasto, out a_adPoczta, out a_adKod, out a_adUlica, out a_adNrDomu, out a_adNrLokalu, out adNrGminy, out a_adGmina, out a_adPowiat, out a_adWojew);
         
            bool czyGenerowacProceduraPit = true;
            // A set dataGenerowPit means a form was already made. The saved address is used unless
            // a case-insensitive compare finds a difference and the user answers Yes.
            if (wprowMod && tab.dataGenerowPit != null) {
                czyGenerowacProceduraPit = false;

                kopKraj = "POLSKA";
                // The country name is "POLSKA" for PL or an empty code, otherwise the Polish name
                // from XPanstwa.
                if (tab.adKraj != "PL" && tab.adKraj != "")
                    kopKraj = XInfra.XPanstwa.DajObiekt(tab.adKraj).naPL;

                kopWojew = tab.adWojew.ToUpper();
                kopPowiat = tab.adPowiat.ToUpper();
                kopGmina = tab.adGmina.ToUpper();
                kopUlica = tab.adUlica.ToUpper();
                kopNrDom = tab.adNrDomu.ToUpper();
                kopNrLokal = tab.adNrLokalu.ToUpper();
                kopMiasto = tab.adMiasto.ToUpper();
                kopKodPoczt = tab.adKod;
                kopPoczta = tab.adPoczta.ToUpper();


                // wojew., powiat, gmina, miasto, ulica, nrDom, nrlok, kod, poczta
                if (string.Compare(kopWojew, a_adWojew, true) != 0 ||
                    string.Compare(kopPowiat, a_adPowiat, true) != 0 ||
                    string.Compare(kopGmina, a_adGmina, true) != 0 ||
                    string.Compare(kopMiasto, a_adMiasto, true) != 0 ||
                    string.Compare(kopUlica, a_adUlica, true) != 0 ||
                    string.Compare(kopNrDom, a_adNrDomu, true) != 0 ||
                    string.Compare(kopNrLokal, a_adNrLokalu, true) != 0 ||
                    string.Compare(kopKodPoczt, a_adKod, true) != 0 ||
                    string.Compare(kopPoczta, a_adPoczta, true) != 0) {

                    DialogResult dialogResult = MessageBox.Show("Pracownik " + xkop.nazwaSkr + ": Formularz PIT był już generowany a nastapiła zmiana adresu. Czy wygenerować z nowym adresem? ", "Uwaga - zmiana danych",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dialogResult == DialogResult.Yes)
                        czyGenerowacProceduraPit = true;
                }

                // This timestamp is set only in memory. The record is saved only inside the next
                // block, so when the saved address is kept nothing is written back.
                tab.dataGenerowPit = System.DateTime.Now;
            }

            // Reached for a new record, a record not yet generated, or a Yes in the dialog. The
            // current address replaces the form fields and is stored in the record.
            if (czyGenerowacProceduraPit) {
                kopKraj = a_adKraj;
                kopWojew = a_adWojew;
                kopPowiat = a_adPowiat;
                kopGmina = a_adGmina;
                kopMiasto = a_adMiasto;
                kopUlica = a_adUlica;
                kopNrDom = a_adNrDomu;
                kopNrLokal = a_adNrLokalu;
                kopKodPoczt = a_adKod;
                kopPoczta = a_adPoczta;


                if (tab == null) {
                    tab = new KPPodatkiOswiadczRok();
                }

                tab.adGmina = kopGmina;
                tab.adKod = kopKodPoczt;
                // The country comes from the person's main address (adStKraj), not from the
                // address read above, and is "PL" when that is null.
                tab.adKraj = xkop.adStKraj == null ? "PL" : xkop.adStKraj;
                tab.adMiasto = kopMiasto;
                tab.adNrDomu = kopNrDom;

                // If assigning the municipality number throws, the person's adStNrMiasta is stored
                // instead.
                try {
                    tab.adNrGminy = adNrGminy;
                } catch {

                    tab.adNrGminy = xkop.adStNrMiasta;
                }

                tab.adNrLokalu = kopNrLokal;

                tab.adNrMiasta = a_adNrMiasta;
                tab.adPoczta = kopPoczta;
                tab.adPowiat = kopPowiat;
                tab.adUlica = kopUlica;
                tab.adWojew = kopWojew;

                tab.adresDoPit = strona;
                tab.dataGenerowPit = System.DateTime.Now;
                tab.rodzGenerowPit = syPIT;

                // A new record gets its key (nrEwid, rok) and zero, false or empty values for its
                // other tax settings.
                if (!wprowMod) {
                    tab.czyRozliczaZaklad = false;
                    tab.czyOpozniacProgi = false;
                    tab.kwotaZaniechaniaPodatku = 0;
                    tab.skladkiZUS = 0;
                    tab.kwotaOdliczOdPodat = 0;
                    tab.kwotaOdliczOdPrzych = 0;
                    tab.rodzajOdliczOdPodatk = "";
                    tab.rodzajOdliczOdPrzych = "";
                    tab.nrEwid = xkop.nrEwid;
                    tab.rok = pRok;

                    tab.czyPodnosicStopePodatkuUC = false;

                    // zwolnienie podatkowe na czas służby w kraju, w którym obowiązują ograniczenia wolności osobistej
                    tab.czyZwolnieniePIT0 = false;
                    tab.zwolnieniePIT0OdDnia = null;
                    tab.zwolnieniePIT0DoDnia = null;
                }

                // An existing record is updated; a new one is inserted.
                if (wprowMod)
                    tab.Modyfikuj();
                else
                    tab.Dopisz();


                // A foreign country marks the form with "2" and searches the person's ID
                // documents. This runs only when the address was regenerated.
                if (tab.adKraj != "PL" && tab.adKraj != "") {
                    pZagraniczny = "2";

                    // wyszukaj rodzaj dokumentu do pitu 42)

                    DataTable robKOPWID = XKOPDokId.DajWszystkoNrEwid(xkop.nrEwid, "XKP");

                    // Only documents of the same country that are marked for the tax office count.
                    // pRodzajIDZagraniczny takes the type of each such document, so the last one
                    // wins, unless a ZNIP is found. A ZNIP stops the loop and supplies
                    // pIDZagraniczny, which stays empty otherwise.
                    if (robKOPWID.Rows.Count > 0)
                        foreach (DataRow wierszep in robKOPWID.Rows) {
                            XKOPDokId rtab = Infra.XInfra.XKP.Dziedzinowa.XKOPDokId.DataRow2XKOPDokId(wierszep);
                            if (rtab.syKraj != tab.adKraj)
                                continue;

                            if (rtab.doUrzSkarbowego != true)
                                continue;

                            pRodzajIDZagraniczny = rtab.typDokum;
                            if (rtab.typDokum == "ZNIP") {
                                pIDZagraniczny = rtab.nrDokum;
                                break;
                            }
                        }
                }
            }
        }
        /// <summary>
        /// Formats a date as day.month.year with two-digit day and month, e.g. 5 March 2023 gives
        /// "05.03.2023".
        /// </summary>
        internal static string Data2Str(DateTime dt) {
            return dt.Day.ToString().PadLeft(2, '0') + "." + dt.Month.ToString().PadLeft(2, '0') + "." + dt.Year.ToString();
        }
    }
}
