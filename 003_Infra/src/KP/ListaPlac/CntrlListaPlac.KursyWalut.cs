/*
 * Checks whether a payroll list has a stored exchange rate for each foreign currency used by its
 * pay components. If any rate is missing, it asks the user for a rate date and saves the missing
 * rates. The method loads the list's components once and sets two flags from them. Only if a rate
 * is missing does it show the PodajDateKursow dialog. It stores rates only when the chosen date is
 * today: it looks up average rates through CntrlXTabKursowWalut and inserts or updates
 * KPWyplatyKursyWalut rows for each component currency and for the list's own currency.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infra;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.Standardy;
using Infra.XInfra;
using Infra.XInfra.DaneFirmy;
using DbVersion = Infra.Formy.DbVersion;


namespace Infra.KP.ListaPlac
{
    [InfraExecutable("Infra", "Lista płac")]
    [DbVersion(1, 84)]
    public partial class CntrlListaPlac
    {

        /// <summary>
        /// Funkcja sprawdza czy wszystkie waluty Skladnikow maja ustawiony kurs. Jeśli nie pozwala na wpisanie daty do zatwierdzenia i pobiera tabele walut. W zależności czy aktualna data jest datą pobierania tabel, jeśli tak pobiera te kursy.
        /// </summary>
        /// <returns>Zwracane jest null gdy brak walut innych niż bazowa, DateTime.MinValue gdy anulowano lub brak kursu, w pozostałych przypadkach bieżąca data</returns>
        public DateTime? KPLP_PobierzKursyWalut(char pRejestr, int pOkres, int pRok, int pMiesiac, int pNrListy, IWin32Window oknoRodzica)
        {
            // Stays null only when no component uses a currency other than the base one.
            DateTime? retDataPobraniaTabelKursow = null;

            DataSet vDsXTabKursowBanki = new System.Data.DataSet();
            Infra.XInfra.XTabKursowBanki vXTabKursowBanki = null;
            // Loads all bank rate tables of kind '2' and keeps the first row, if there is one.
            vDsXTabKursowBanki = XTabKursowBanki.DajWszystkoRodzTab(vDsXTabKursowBanki, '2');
            if (vDsXTabKursowBanki != null && vDsXTabKursowBanki.Tables.Count > 0 && vDsXTabKursowBanki.Tables[0].Rows.Count > 0)
                vXTabKursowBanki = XTabKursowBanki.DataRow2XTabKursowBanki(vDsXTabKursowBanki.Tables[0].Rows[0]);

            // Assumes every rate is present only if a kind-'2' bank table exists.
            bool facetWszystkieWalutyMajuKursy = (vXTabKursowBanki != null);
            // The base currency comes from the default company features and is compared with each
            // component's currency.
            string podstawowaXFirmaWalutyWal = XInfra.DaneFirmy.CntrlDaneFirmy.DajDomyslneXFirmaCechy().syWaluty;

            DataSet vDsD = new System.Data.DataSet();
            // The components of the list are chosen by period, register, year, month and list
            // number.
            vDsD = KPWyplatySkladniki.DajRejestrOkresRokMiesNrListy(pOkres, pRejestr, pRok, pMiesiac, pNrListy, vDsD);

            //Tylko jesli istnieją jakieś waluty, oprócz podstawowej do przeliczania to operujemy na kursach walut
            Boolean IstniejewalutaInnaNizbazowa = false;
            // If no bank table of kind '2' exists, the flag starts false and this loop runs only
            // until the first foreign-currency component is found.
            for (int Licz = 0; (Licz < vDsD.Tables["KPWyplatySkladniki"].Rows.Count) && (facetWszystkieWalutyMajuKursy == true || IstniejewalutaInnaNizbazowa == false); Licz++)
            {

                KPWyplatySkladniki vKPWyplatySkladniki = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(vDsD.Tables["KPWyplatySkladniki"].Rows[Licz]);
                // The flag turns false when a component has a non-empty currency that differs from
                // the base one and has no stored rate for this list. Once the flag is false, &&
                // skips CzyIstnieje for later rows.
                facetWszystkieWalutyMajuKursy = facetWszystkieWalutyMajuKursy && (!string.IsNullOrEmpty(vKPWyplatySkladniki.syWaluty) && vKPWyplatySkladniki.syWaluty != podstawowaXFirmaWalutyWal && KPWyplatyKursyWalut.CzyIstnieje(pOkres, pRejestr, pRok, pMiesiac, pNrListy, vKPWyplatySkladniki.syWaluty) == false ? false : true);
				if (!string.IsNullOrEmpty(vKPWyplatySkladniki.syWaluty) && vKPWyplatySkladniki.syWaluty != podstawowaXFirmaWalutyWal)
					IstniejewalutaInnaNizbazowa = true;
            }

            // Components with an empty currency or the base currency never set this flag, so a
            // list using only those returns null.
            if (IstniejewalutaInnaNizbazowa == false)
                return retDataPobraniaTabelKursow;

            // When every foreign rate is already stored, nothing is asked or written and the
            // method goes straight to returning DateTime.Now.
            if (facetWszystkieWalutyMajuKursy == false)
            {
                // The proposed rate date is the day before the register's payout date: a payout on
                // the 10th proposes the 9th. Reading .Value throws InvalidOperationException if
                // the register has no payout date.
                DateTime dataKursow = KPWyplatyRejestr.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy).dataWyplaty.Value.AddDays(-1);


                Infra.KP.ListaPlac.Generowanie.PodajDateKursow vOkno = new Infra.KP.ListaPlac.Generowanie.PodajDateKursow(podstawowaXFirmaWalutyWal, dataKursow.Date);
                vOkno.ShowDialog(oknoRodzica);

                // The dialog reports cancellation as DateTime.MinValue.
                dataKursow = vOkno.retDataKursow;

                // #OpisRoboty: Obsluga zdarzène kiedy użytkownik anuluje podanie daty kursu walut
                if (dataKursow == DateTime.MinValue)
                {
                    OknaDialogowe.AsteriskSzablon("Nie została zaokceptowana żadna data dla przeliczenia kursów walut");
                    return dataKursow;
                }

                // The rate controller is built with this class's upr.
                XInfra.CntrlXTabKursowWalut vCtrlXTabKursWalut = new Infra.XInfra.CntrlXTabKursowWalut(upr);

                // #OpisRoboty: Obsluga uzupelniania brakujacych kursów walut
                if (DateTime.Now.Date == dataKursow.Date)
                {
                    // This loop runs over all components, including those in the base currency or
                    // with an empty currency.
                    for (int Licz = 0; Licz < vDsD.Tables["KPWyplatySkladniki"].Rows.Count; Licz++)
                    {
                        var vKPWyplatySkladniki = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(vDsD.Tables["KPWyplatySkladniki"].Rows[Licz]);

                        String walutaSkladnikaWF = vKPWyplatySkladniki.syWaluty;

                        // A rate is looked up for every component currency, base currency
                        // included. A null result ends the method with MinValue, and rates already
                        // saved for earlier components stay stored.
                        XTabKursowWalut vXTabKursWalut = vCtrlXTabKursWalut.SzukajKursSredni(walutaSkladnikaWF, dataKursow, oknoRodzica);

                        //Nie znalazło kursu walut serwer!?
                        if (vXTabKursWalut == null)
                        {
                            OknaDialogowe.ErrorSzablon("Brak kursu " + walutaSkladnikaWF);
                            return DateTime.MinValue;
                        }

                        //Waluta jest inna od bazowej Skladnika WF
                        if (walutaSkladnikaWF != podstawowaXFirmaWalutyWal)
                        {
                            KPWyplatyKursyWalut vKursSkladnika = new KPWyplatyKursyWalut();
                            // Looks for an existing rate row for this list and currency.
                            vKursSkladnika = KPWyplatyKursyWalut.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy, walutaSkladnikaWF);
                            if (vKursSkladnika == null)
                            {
                                // A placeholder row with a zero rate and an empty bank table id is
                                // written first. The update below then fills it.
                                vKursSkladnika = new KPWyplatyKursyWalut();
                                vKursSkladnika.dataCzas = DateTime.Now;
                                vKursSkladnika.dataKursu = dataKursow;
                                vKursSkladnika.kursDoWalutyBilansowej = 0; vKursSkladnika.mcObrach = pMiesiac; vKursSkladnika.nrListy = pNrListy; vKursSkladnika.okresO = pOkres; vKursSkladnika.rejestrLP = pRejestr; vKursSkladnika.rodzTabeli = '2'; vKursSkladnika.rokObrach = pRok; vKursSkladnika.syWaluty = walutaSkladnikaWF;
                                vKursSkladnika.tKursowBank = "";
                                vKursSkladnika.Dopisz();
                            }

                            // Repeats the lookup from above for the same currency and date. Its
                            // result is used without its own null check.
                            XTabKursowWalut vKursWalutPracownika = vCtrlXTabKursWalut.SzukajKursSredni(walutaSkladnikaWF, dataKursow, oknoRodzica);
                            vKursSkladnika.kursDoWalutyBilansowej = vKursWalutPracownika.kursSredni;
                            vKursSkladnika.dataKursu = dataKursow;
                            vKursSkladnika.tKursowBank = vKursWalutPracownika.tKursuBank;

                            // Saves the average rate, the rate date and the bank table id on the
                            // component-currency row.
                            vKursSkladnika.Modyfikuj();


                            //Waluta Listy WF inna od podstawowej, więc niech dostanie swój kurs.
                            String inna = KPWyplatyRejestr.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy).syWaluty;
                            // This runs inside the component loop, so the list-currency row is
                            // fetched and updated again for each foreign-currency component.
                            if (inna != null && inna != podstawowaXFirmaWalutyWal)
                            {
                                KPWyplatyKursyWalut vKursListyWF = new KPWyplatyKursyWalut();
                                vKursListyWF = KPWyplatyKursyWalut.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy, inna);
                                if (vKursListyWF == null)
                                {
                                    vKursListyWF = new KPWyplatyKursyWalut();
                                    vKursListyWF.dataCzas = DateTime.Now;
                                    vKursListyWF.dataKursu = dataKursow;
                                    vKursListyWF.kursDoWalutyBilansowej = 0; vKursListyWF.mcObrach = pMiesiac; vKursListyWF.nrListy = pNrListy; vKursListyWF.okresO = pOkres; vKursListyWF.rejestrLP = pRejestr; vKursListyWF.rodzTabeli = '2'; vKursListyWF.rokObrach = pRok; vKursListyWF.syWaluty = inna;
                                    vKursListyWF.tKursowBank = "";
                                    vKursListyWF.Dopisz();
                                }


                                // A missing list-currency rate is handled like the component
                                // lookup.
                                XTabKursowWalut vKursWalutyListy = vCtrlXTabKursWalut.SzukajKursSredni(inna, dataKursow, oknoRodzica);
                                if (vKursWalutyListy == null)
                                {
                                    OknaDialogowe.ErrorSzablon("Brak kursu " + inna);
                                    return DateTime.MinValue;
                                }
                                vKursListyWF.kursDoWalutyBilansowej = vKursWalutyListy.kursSredni;
                                vKursListyWF.dataKursu = dataKursow;
                                vKursListyWF.tKursowBank = vKursWalutyListy.tKursuBank;

                                vKursListyWF.Modyfikuj();
                            }
                        }
                    }
                }
            }
            // Returns the current date and time, not the chosen rate date. This is also the result
            // when all rates already existed or the chosen date was not today.
            return DateTime.Now;
        }
    }
}
