/*
 * Works out, for each person paid in a payroll register and month, an income amount for a relief
 * and a tax refund rounded to whole units at a 17/100 rate, then posts both as payroll items. The
 * public stage method loads the shared inputs once (algorithm 5 for SPITUKS, tax item codes,
 * yearly declarations, default employment contracts) and calls the core overload for each person,
 * with stage "10". The private overload that takes a contract identifier reloads the same inputs
 * for one person and then delegates to the core overload. The core overload writes the SPITUKS0,
 * SPITUKS1, SPITUKS and refund items through DopiszLubAktualizujSkladnikUlgiKlasySredniej. That
 * helper inserts or updates one item in the database and can also add its amounts into an
 * in-memory deductions table. DopiszLubAktualizujSkladnikDoRobSkladniki keeps a matching row in an
 * in-memory items table.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.Formy;
using Infra.Standardy;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.KP.ListaPlac;
using Infra.KP.ListaPlac.Rejestr;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.KP.Wspolne.Model;
using CsvHelper;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        #region Kolejno Etapy
        /// <summary>
        /// Runs the stage for every person found in register pRejestr for the pay month. pRokO and
        /// pMiesiacO select the payroll list and the window for default contracts. The optional
        /// reporter gets one progress step per person.
        /// </summary>
        public void KPLP_Etap10_Ulga_KlasaSrednia(Char pRejestr, int pRokO, int pMiesiacO, int pNrListy, RokMiesiac pRokMiesiacWyplaty, string vKodWynagr
            , string vKodPrAutor, bool vTylkoZOswiadczeniem, IRaportPostepu reporter = null)
        {
            string vKodPodatekPrAutor;
            vKodPodatekPrAutor = null;
            // This register object supplies the period, register, year, month, list number,
            // currency and pay date that form the key of every item written below.
            KPWyplatyRejestr listaPlac = KPWyplatyRejestr.DajObiekt(CntrlXOkresy.okresFirmy.okresO, pRejestr, pRokO, pMiesiacO, pNrListy);
            // Nothing is posted when algorithm 5 for SPITUKS is missing: the method throws before
            // any person is processed.
            KPAlgorytmy alg = KPAlgorytmy.DajAlgorytmDlaNrAlgKodSkladnikaSysWynagr(5, "SPITUKS", "");
            if (alg == null)
            {
                throw new NullReferenceException("Nie odnaleziono algorytmu 5 dla składnika \"SPITUKS\"");
            }

            int vNrAlgorytmu = alg.idAlgorytmu.Value;
            KPSlRodzPrzy kpslrodzprzy = KPSlRodzPrzy.DajObiekt(vKodWynagr);
            string vKodSklPodatku = kpslrodzprzy.kodSklPodatku;
            // The author-rights tax code stays null when no author-rights item code is given.
            // Later this leaves the second tax amount at 0 and the employer refund at 0.
            if (!string.IsNullOrEmpty(vKodPrAutor))
            {
                KPSlRodzPrzy kpslrodzprzy1 = KPSlRodzPrzy.DajObiekt(vKodPrAutor);
                vKodPodatekPrAutor = kpslrodzprzy1.kodSklPodatku;
            }

            var robListaPlac = new DSKPLpRejestr();
            KPWyplatyOsoby.DajWszystkoDlaRejestruMiesiacaWyplaty(pRejestr, pRokMiesiacWyplaty, robListaPlac);

            // Distinct makes each person's items get computed once, even when the person has
            // several payout rows in the register for that month.
            var osoby = robListaPlac.KPWyplatyOsoby.Select(o => o.NrEwid).Distinct().ToArray();
            var kompensaty = Bazy.Narzedzia.DataTable2Obiekt(KPPodatkiOswiadczRok.DajWszystkoRok(pRokMiesiacWyplaty.Rok, new DataSet()), KPPodatkiOswiadczRok.DataRow2KPPodatkiOswiadczRok);
            // ToDictionary throws on two declarations with the same person number. Reading
            // nrEwid.Value throws when a declaration has no person number.
            var komp = kompensaty.ToDictionary(o => o.nrEwid.Value, o => o);

            //Tworzenie listy wszystkich dostępnych wzorów
            var vKodyWzorySkArr = XSlSkPl.DajSkladnikiDlaSySlowKluczaZal("Z", KluczDodatkow);

            //Zastosowanie domyślnej umowy jeżeli jedna dla pracownika
            var cntrlZatrudnienie = new CntrlZatrudnienie(upr);
            var mc = new RokMiesiac(pRokO, pMiesiacO);
            // The contract window starts one month before the O month. For month 3 it runs from
            // the start of month 2 to the end of month 3.
            var domyslneUmowy = cntrlZatrudnienie.DajDomyslneUmowy(TypUmowyEnum.StosunekPracy, null, new PrzedzialCzasu(mc.DodajMiesiace(-1).PoczatekMiesiaca, mc.KoniecMiesiaca));

            RaportPostepuRozszerzenia.RaportPoczatekPracyEx(reporter, osoby.Length);
            foreach (var nrEwid in osoby)
            {
                RaportPostepuRozszerzenia.RaportPostepEx(reporter, 1);
                KPPodatkiOswiadczRok dokOswPod = null;
                komp.TryGetValue(nrEwid, out dokOswPod);

                // When a person has several default contracts, the first one wins. With none, null
                // is passed and the core overload writes no items for that person.
                KrotkieDaneUmowy umowaId = domyslneUmowy.FirstOrDefault(u => u.NrEwid == nrEwid);

                // Passing null for robPotracenia means the refund items are only saved to the
                // database and are not summed into an in-memory table.
                this.KPLP_Etap10_Ulga_KlasaSrednia_NrEwid(listaPlac,
                                                  pRokMiesiacWyplaty,
                                                  vKodWynagr,
                                                  vKodPrAutor,
                                                  vTylkoZOswiadczeniem,
                                                  vNrAlgorytmu,
                                                  vKodSklPodatku,
                                                  vKodPodatekPrAutor,
                                                  dokOswPod,
                                                  skladnikiZUS: vKodyWzorySkArr,
                                                  umowaPracownika: umowaId,
                                                  nrEwid: nrEwid,
                                                  robSkladniki: null,
                                                  robPotracenia: null, pochodzenieEtap: "10");
            }
            // The end of work is reported only after every person has been processed without an
            // exception.
            RaportPostepuRozszerzenia.RaportKoniecPracyEx(reporter);
        }
        #endregion Kolejno Etapy

        #region Private Methods
        /// <summary>
        /// Serves a single person and contract from a caller that has its own working tables. It
        /// repeats the lookups of the public method, but reads just this person's declaration for
        /// the pay year, and returns the core overload's refund.
        /// </summary>
        private decimal KPLP_Etap10_Ulga_KlasaSrednia_NrEwid(
            Char pRejestr, 
            int pRokO,
            int pMiesiacO,            
            RokMiesiac pRokMiesiacWyplaty,
            int pNrListy, string vKodWynagr
          , string vKodPrAutor, bool vTylkoZOswiadczeniem
          , int nrEwid, UmowaIdentyfikator umowaId,
          DataTable robSkladniki, DataTable robPotracenia
          , string pochodzenieEtap)
        {
          string vKodPodatekPrAutor = null,
                   vKodSklPodatku;
          KPWyplatyRejestr listaPlac = KPWyplatyRejestr.DajObiekt(CntrlXOkresy.okresFirmy.okresO, pRejestr, pRokO, pMiesiacO, pNrListy);

          KPAlgorytmy alg = KPAlgorytmy.DajAlgorytmDlaNrAlgKodSkladnikaSysWynagr(5, "SPITUKS", "");
            if (alg == null)
            {
                throw new NullReferenceException("Nie odnaleziono algorytmu 5 dla składnika \"SPITUKS\"");
            }
            int vNrAlgorytmu = alg.idAlgorytmu.Value;
            KPSlRodzPrzy kpslrodzprzy = KPSlRodzPrzy.DajObiekt(vKodWynagr);
            vKodSklPodatku = kpslrodzprzy.kodSklPodatku;
            if (!string.IsNullOrEmpty(vKodPrAutor))
            {
                KPSlRodzPrzy kpslrodzprzy1 = KPSlRodzPrzy.DajObiekt(vKodPrAutor);
                vKodPodatekPrAutor = kpslrodzprzy1.kodSklPodatku;
            }

            // The declaration is looked up here for this person and year only, rather than from a
            // dictionary for the whole year.
            KPPodatkiOswiadczRok dokOswPod = KPPodatkiOswiadczRok.DajObiekt(nrEwid, pRokMiesiacWyplaty.Rok);
            //Tworzenie listy wszystkich dostępnych wzorów
            Infra.Typy.KodOpis[] vKodyWzorySkArr = XSlSkPl.DajSkladnikiDlaSySlowKluczaZal("Z", KluczDodatkow);

            var cntrlZatrudnienie = new CntrlZatrudnienie(upr);
            var mc = new RokMiesiac(pRokO, pMiesiacO);
            // If no contract data comes back, the core overload skips all writes and returns 0.
            KrotkieDaneUmowy umowaPracownika = cntrlZatrudnienie.DajUmoweKrotkieDane(umowaId); 
          return this.KPLP_Etap10_Ulga_KlasaSrednia_NrEwid(listaPlac,
                                                                  pRokMiesiacWyplaty,
                                                                  vKodWynagr,
                                                                  vKodPrAutor,
                                                                  vTylkoZOswiadczeniem,
                                                                  vNrAlgorytmu,
                                                                  vKodSklPodatku,
                                                                  vKodPodatekPrAutor,
                                                                  dokOswPod,
                                                                  skladnikiZUS: vKodyWzorySkArr,
                                                                  umowaPracownika: umowaPracownika,
                                                                  nrEwid: nrEwid,
                                                                  robSkladniki: robSkladniki,
                                                                  robPotracenia: robPotracenia, pochodzenieEtap: pochodzenieEtap);
        }

        /// <summary>
        /// Core computation for one person. It returns the rounded refund. It returns 0 and changes
        /// no items unless the declaration flags allow it, the relief income is above zero and a
        /// contract is known.
        /// </summary>
        private decimal KPLP_Etap10_Ulga_KlasaSrednia_NrEwid(
            KPWyplatyRejestr listaPlac,
            RokMiesiac pRokMiesiacWyplaty,
            string vKodWynagr,
            string vKodPrAutor,
            bool vTylkoZOswiadczeniem,
            int vNrAlgorytmu,
            string vKodPodatkuW,
            string vKodPodatkuPA,
            KPPodatkiOswiadczRok oswiadczRokPrac,            
            Infra.Typy.KodOpis[] skladnikiZUS,                        
            KrotkieDaneUmowy umowaPracownika, int nrEwid, DataTable robSkladniki, DataTable robPotracenia, string pochodzenieEtap)
        {                   
            var wynik = 0m;

            // These six flags come from DajOswiadczeniaPodatkoweDoZastosowania for this person,
            // register and pay date. Only ulgaPrzychDoUlgi and chceZwrotUlgiZAutomatu are used
            // below.
            bool benRezydent,
                ulgaAlgZMM, ulgaAlgZMMP, ulgaPrzychDoUlgi, chceZwrotUlgiZAutomatu, ulgaAlgZMMPincK;

            // Odczytaj informację o składnikach oświadczeń                       
            DajOswiadczeniaPodatkoweDoZastosowania(nrEwid, listaPlac.rejestrLP.Value, listaPlac.dataWyplaty.Value,
                out benRezydent, out ulgaAlgZMM, out ulgaAlgZMMP, out ulgaPrzychDoUlgi, out chceZwrotUlgiZAutomatu, out ulgaAlgZMMPincK);
            char rejestr = listaPlac.rejestrLP.Value;

            // Because | binds tighter than &&, this reads ulgaPrzychDoUlgi &&
            // (!vTylkoZOswiadczeniem | chceZwrotUlgiZAutomatu). The relief flag must always be
            // set, and then either the only-with-declaration switch is off or an automatic refund
            // is wanted.
            if (ulgaPrzychDoUlgi && !vTylkoZOswiadczeniem | chceZwrotUlgiZAutomatu)
            {
                // The same fixed character is passed to every SS_MK call in this method.
                var kodSlUlgi_pomPUD_ESF_POKL = 'B';

                //Wyliczenie przychodu do ulgi
                decimal przychDoUlgi = WyliczPrzychodDoUlgi(robSkladniki, nrEwid, rejestr, pRokMiesiacWyplaty, vKodWynagr, vKodPrAutor, skladnikiZUS);                

                // A relief income of zero or below leaves any existing SPITUKS or refund items as
                // they are.
                if ((przychDoUlgi > 0))
                {                      
                    // Every item key needs the contract number, so nothing is written without a
                    // contract.
                    if (umowaPracownika != null)
                    {
                        //Dopisz do osoby na liście płac
                        KPWyplaty_Osoby_Dopisz(listaPlac.rejestrLP.Value, listaPlac.okresO.Value, listaPlac.rokObrach.Value, listaPlac.mcObrach.Value, listaPlac.nrListy.Value,
                            umowaPracownika.NrEwid, umowaPracownika.TypUmowy, umowaPracownika.NrUmowy, umowaPracownika.PodstDodat,
                            pochodzenieEtap);

                        // Both numbers come from the same contract. nrUmowyWyplaty is part of each
                        // item's lookup key, while nrUmowy is stored on newly created items.
                        string nrUmowyWyplaty = umowaPracownika.NrUmowy;
                        string nrUmowy = umowaPracownika.NrUmowy;
                        char typUmowy = umowaPracownika.TypUmowy;
                        char podstDodat = umowaPracownika.PodstDodat;

                        //Pobierz ilość dni w miesiącu
                        int iloscDniPracy = new RokMiesiac(listaPlac.rokObrach.Value, listaPlac.mcObrach.Value).LiczbaDni;
                        // indeksK may be null. It is stored as it is on every item created for
                        // this contract.
                        int? indeksK = this.SzukajXIndeksK(listaPlac.rokObrach.Value, listaPlac.mcObrach.Value, nrEwid, typUmowy, nrUmowy);

                        if (chceZwrotUlgiZAutomatu)
                        {
                            // The marker is always written with value 1, and only on the
                            // automatic-refund path. It is removed when that flag later
                            // turns off.
                            this.DopiszLubAktualizujSkladnikUlgiKlasySredniej(listaPlac, nrEwid, 1, "SPITUKS0", nrUmowyWyplaty, nrUmowy, typUmowy, podstDodat, iloscDniPracy, indeksK, "", pochodzenieEtap);                       
                        }
                        else
                        {
                            // The lookup uses an empty description and the payout contract number,
                            // which is the same key the write above uses for SPITUKS0.
                            Infra.KP.Dziedzinowa.KPWyplatySkladniki wsSpituks0 = KPWyplatySkladniki.DajObiekt(listaPlac.okresO.Value, listaPlac.rejestrLP.Value, listaPlac.rokObrach.Value,
                           listaPlac.mcObrach.Value, listaPlac.nrListy.Value, "", nrEwid, nrUmowyWyplaty, "SPITUKS0");
                            if (wsSpituks0 != null)
                            {
                                wsSpituks0.Usun();
                            }
                        }
                        //Dopisz składnik SPITUKS1 z przychodem do ulgi
                        this.DopiszLubAktualizujSkladnikUlgiKlasySredniej(listaPlac, nrEwid, przychDoUlgi, "SPITUKS1", nrUmowyWyplaty, nrUmowy, typUmowy, podstDodat, iloscDniPracy, indeksK, "", pochodzenieEtap);

                        //Oblicz wartość algorytmu 5 dla przychodu do ulgi
                        KPWyplatySkladniki wyplatySkladniki = new KPWyplatySkladniki() { rokObrach = pRokMiesiacWyplaty.Rok, mcObrach = pRokMiesiacWyplaty.Miesiac };
                        // The throw-away item carries only the pay year and month. The result of
                        // algorithm 5 is negated, so if the algorithm returns 300, skl1 is -300.
                        decimal skl1 = -this.KPAlgorytm5_Oblicz(vNrAlgorytmu, przychDoUlgi, wyplatySkladniki, pRokMiesiacWyplaty.PoczatekMiesiaca, 100m / 17m);

                        // Unlike the tax lookups below, this SS_MK call passes the current list
                        // number, not null.
                        decimal wartSpitukniety = this.SS_MK(nrEwid, rejestr, pRokMiesiacWyplaty, "SPITUKS", kodSlUlgi_pomPUD_ESF_POKL, listaPlac.nrListy.Value);
                        // Example: skl1 = -300 and wartSpitukniety = 200 give -500, which takes
                        // the capped refund path below.
                        decimal przychDoUlgiPrzekroczenieLimitu = skl1 - wartSpitukniety;
                        
                        // Only the sign is kept, as +1 or -1. Exactly zero counts as +1. It sets
                        // the sign of kwotaZwrotu below.
                        decimal przekroczenieLimitu = (decimal)(przychDoUlgiPrzekroczenieLimitu >= 0 ? 1 : -1);

                        //Pobrana zaliczka na podatek
                        decimal pit08 = this.SS_MK(nrEwid, rejestr, pRokMiesiacWyplaty, vKodPodatkuW, kodSlUlgi_pomPUD_ESF_POKL, null);

                        // This stays 0 without an author-rights tax code, so the cap at the refund
                        // is then just pit08.
                        decimal pit08PracodawcaA = 0;
                        if (!string.IsNullOrEmpty(vKodPodatkuPA))
                        {
                            pit08PracodawcaA = this.SS_MK(nrEwid, rejestr, pRokMiesiacWyplaty, vKodPodatkuPA, kodSlUlgi_pomPUD_ESF_POKL, null);
                        }

                        decimal zwrotPodatku;
                        if (przychDoUlgiPrzekroczenieLimitu < 0)
                        {
                            // The refund is 17/100 of the overrun, capped by the two tax amounts
                            // together. Example: an overrun of -1000 gives 170. With pit08 = 100
                            // and the second tax amount = 20, the cap is 120, so the refund is
                            // -120.
                            zwrotPodatku = -(Math.Min(Math.Abs(przychDoUlgiPrzekroczenieLimitu) * 17 / 100, pit08 + pit08PracodawcaA));
                        }
                        else
                        {
                            // With no overrun, the refund comes from the SPITUKS amount. For 500
                            // that gives -85.
                            zwrotPodatku = -wartSpitukniety * 17 / 100;
                        }

                        // Rounded to whole units, away from zero, so -120.5 becomes -121.
                        zwrotPodatku = Math.Round(zwrotPodatku, 0, MidpointRounding.AwayFromZero);

                        // The caller receives this rounded total, not the split amounts below.
                        wynik = zwrotPodatku;

                        // Continuing the example: -1 * min(100, 120) gives -100, posted under the
                        // payout tax code.
                        decimal kwotaZwrotu = przekroczenieLimitu * Math.Min(pit08, Math.Abs(zwrotPodatku));
                        decimal kwotaZwrotuPracodawcy = 0;

                        if (!string.IsNullOrEmpty(vKodPodatkuPA))
                        {
                            // Whatever is left of the refund goes to the author-rights tax code:
                            // -120 - (-100) gives -20. Without that code this amount stays 0.
                            kwotaZwrotuPracodawcy = zwrotPodatku - kwotaZwrotu;
                        }


                        // SPITUKS is written on every pass through here, even when the difference
                        // is exactly zero.
                        DopiszLubAktualizujSkladnikUlgiKlasySredniej(listaPlac, nrEwid, przychDoUlgiPrzekroczenieLimitu, "SPITUKS", nrUmowyWyplaty, nrUmowy, typUmowy, podstDodat, iloscDniPracy, indeksK, "", pochodzenieEtap);
                        // The description "Zwrot ulga k.śr" is part of the item key. It keeps
                        // these refund items apart from other items with the same tax code, and
                        // the same key is used for the deletion below. robPotracenia is passed so
                        // the refund also reaches the caller's deductions table.
                        if (kwotaZwrotu != 0)
                        {
                            DopiszLubAktualizujSkladnikUlgiKlasySredniej(listaPlac, nrEwid, kwotaZwrotu, vKodPodatkuW, nrUmowyWyplaty, nrUmowy, typUmowy, podstDodat, iloscDniPracy, indeksK, "Zwrot ulga k.śr", pochodzenieEtap, robPotracenia);                            
                        }
                        else
                        {
                            //usun składnik Zwrot ulga k.śr jeżeli nie ma kwoty do zwrotu.
                            Infra.KP.Dziedzinowa.KPWyplatySkladniki wsEx = KPWyplatySkladniki.DajObiekt(listaPlac.okresO.Value, listaPlac.rejestrLP.Value, listaPlac.rokObrach.Value,
                           listaPlac.mcObrach.Value, listaPlac.nrListy.Value, "Zwrot ulga k.śr", nrEwid, nrUmowyWyplaty, vKodPodatkuW);
                            if (wsEx != null)
                            {
                                wsEx.Usun();
                            }
                        }

                        // Same rule for the author-rights tax code: post a non-zero amount,
                        // otherwise delete an earlier refund item with that description.
                        if (kwotaZwrotuPracodawcy != 0)
                        {
                            DopiszLubAktualizujSkladnikUlgiKlasySredniej(listaPlac, nrEwid, kwotaZwrotuPracodawcy, vKodPodatkuPA, nrUmowyWyplaty, nrUmowy, typUmowy, podstDodat, iloscDniPracy, indeksK, "Zwrot ulga k.śr", pochodzenieEtap, robPotracenia);
                        }
                        else
                        {
                            //usun składnik Zwrot ulga k.śr jeżeli nie ma kwoty do zwrotu.
                            Infra.KP.Dziedzinowa.KPWyplatySkladniki wsEx = KPWyplatySkladniki.DajObiekt(listaPlac.okresO.Value, listaPlac.rejestrLP.Value, listaPlac.rokObrach.Value,
                           listaPlac.mcObrach.Value, listaPlac.nrListy.Value, "Zwrot ulga k.śr", nrEwid, nrUmowyWyplaty, vKodPodatkuPA);
                            if (wsEx != null)
                            {
                                wsEx.Usun();
                            }
                        }
                    }
                }
            }

            // This is 0 whenever any of the guarding conditions above fails.
            return wynik;
        }

        /// <summary>
        /// Upserts one payroll item for this person. The key is the register's period, register,
        /// year, month and list, plus description, person, payout contract number and item code. It
        /// returns the saved item. When robPotracenia is given, it also adds the item's amounts
        /// into that table's row for the code.
        /// </summary>
        private KPWyplatySkladniki DopiszLubAktualizujSkladnikUlgiKlasySredniej(
            KPWyplatyRejestr listaPlac, int nrEwid,
            decimal wartosc, string kodSkladnika, string nrUmowyWyplaty_NieWIEMJAKI, string nrUmowy_NieWIEMJAKI, char typUmowy_NieWIEMJAKI, char podstDodat_NieWIEMJAKI, int iloscDniPracy_NieWIEMJAKI,
             int? indeksK, string opisPozycji, string pochodzenieEtap, DataTable robPotracenia= null)
        {            
            // New items get a rate of 1 for both exchange-rate fields, and the value in PLN.
            int kurs = 1;

            Infra.KP.Dziedzinowa.KPWyplatySkladniki pKPWS = KPWyplatySkladniki.DajObiekt(listaPlac.okresO.Value, listaPlac.rejestrLP.Value, listaPlac.rokObrach.Value,
                listaPlac.mcObrach.Value, listaPlac.nrListy.Value, opisPozycji, nrEwid, nrUmowyWyplaty_NieWIEMJAKI, kodSkladnika);

            if (pKPWS == null)
            {
                // A new item gets the same amount in the list, balance and list-currency value
                // fields. Its list position id is assigned when it is inserted below.
                pKPWS = new KPWyplatySkladniki(
                    listaPlac.okresO.Value, listaPlac.rejestrLP.Value, listaPlac.rokObrach.Value, listaPlac.mcObrach.Value, listaPlac.nrListy.Value, 0, nrEwid, nrUmowyWyplaty_NieWIEMJAKI,
                         typUmowy_NieWIEMJAKI, nrUmowy_NieWIEMJAKI, podstDodat_NieWIEMJAKI, kodSkladnika, opisPozycji,
                         wartosc, null, null, null, null, listaPlac.rokObrach.Value, listaPlac.mcObrach.Value, 0, "PLN", kurs, wartosc, kurs, wartosc,
                         "", "", pochodzenieEtap, 0, 0, iloscDniPracy_NieWIEMJAKI, 0m, 0m, indeksK, upr.Login, DateTime.Now);
            }
            else
            {
                // An existing item is overwritten, not added to, so repeated runs leave the latest
                // amount. Its exchange rates are kept as they were.
                pKPWS.pochodzenieEtap = pochodzenieEtap;
                pKPWS.opisPzycji = opisPozycji;
                pKPWS.wartoscLP = wartosc;
                pKPWS.wartoscBilansowa = wartosc;
                pKPWS.wartoscWalutyLP = wartosc;
                pKPWS.syWaluty = "PLN";
            }

            // When the list currency differs from the item currency, the list-currency value and
            // rate are zeroed. For example, a list in EUR with a PLN item ends with
            // WartoscWalutyLP = 0.
            if (listaPlac.syWaluty != pKPWS.syWaluty)
            {
                pKPWS.wartoscWalutyLP = 0;
                pKPWS.kursDoWalutyLP = 0;
            }
            // Items without a position id are new: DopiszAutoLP inserts them and returns the id,
            // which is stored so later calls update the item instead.
            if (pKPWS.idPozycjiLP== null || pKPWS.idPozycjiLP == 0)
            {
                int srodek = pKPWS.DopiszAutoLP();
                pKPWS.idPozycjiLP = srodek;
            }
            else
                pKPWS.Modyfikuj();

            //Wylicz indeks w robPotracenia, jeżeli brak wiersza utwórz go
            if (robPotracenia != null)
            {
                // Rows.Find needs the table to have a two-column primary key, matching
                // {KolejnoscPotracania, KodSkPl}. When no row matches, Find returns null and
                // IndexOf gives -1.
                int idx = robPotracenia.Rows.IndexOf(robPotracenia.Rows.Find(new object[2] { 0, kodSkladnika }));
                if (idx < 0)
                {

                    // A new row starts at zero, so the additions below leave it holding exactly
                    // this item's amounts.
                    DataRow rw = robPotracenia.NewRow();
                    rw["KolejnoscPotracania"] = 0;
                    rw["KodSkPl"] = kodSkladnika;
                    rw["WartoscLP"] = 0;
                    rw["WartoscBilansowa"] = 0;
                    rw["WartoscWalutyLP"] = 0;
                    rw["IdPozycjiLP"] = pKPWS.idPozycjiLP;
                    robPotracenia.Rows.Add(rw);
                    idx = robPotracenia.Rows.IndexOf(robPotracenia.Rows.Find(new object[2] { 0, kodSkladnika }));
                }
                if (idx >= 0)
                {
                    // Amounts are added, not set. Two calls for the same code into one table, each
                    // with -100, leave -200. The casts require the three columns to hold decimal
                    // values.
                    robPotracenia.Rows[idx]["WartoscLP"] = (decimal)robPotracenia.Rows[idx]["WartoscLP"] + pKPWS.wartoscLP.Value;
                    robPotracenia.Rows[idx]["WartoscBilansowa"] = (decimal)robPotracenia.Rows[idx]["WartoscBilansowa"] + pKPWS.wartoscBilansowa.Value;
                    robPotracenia.Rows[idx]["WartoscWalutyLP"] = (decimal)robPotracenia.Rows[idx]["WartoscWalutyLP"] + pKPWS.wartoscWalutyLP.Value;
                }
            }

            return pKPWS;
        }


        /// <summary>
        /// In-memory counterpart of the upsert. It matches rows in robSkladniki by KodSkPl alone
        /// and writes nothing to the database. robPotracenia is not used here.
        /// </summary>
        private DataRow DopiszLubAktualizujSkladnikDoRobSkladniki(KPWyplatySkladniki pKPWS, decimal wartosc, string kodSkladnika, int iloscDniPracy_NieWIEMJAKI,
            int? indeksK, string opisPozycji, string pochodzenieEtap, DataTable robSkladniki, DataTable robPotracenia= null)
        {
            // Only the first row with the code is updated. A row whose KodSkPl is DBNull makes the
            // string cast throw.
            var r = robSkladniki.Rows.Cast<DataRow>().FirstOrDefault(r1 => (String)r1["KodSkPl"] == kodSkladnika);
            if (r == null)
            {
                r = robSkladniki.NewRow();

                r["DataCzas"] = DateTime.Now;

                r["DniRobAbsencji"] = 0;
                r["GodzRobAbsencji"] = 0;
                int IdPozycjiLP = 0;
                // The new row's id is one above the largest id already in the table. Ids 3, 7 and
                // 5 give 8, and an empty table gives 1.
                for (int i = 0; i < robSkladniki.Rows.Count; i++)
                {
                    int idPobrane = int.Parse(robSkladniki.Rows[i]["IdPozycjiLP"].ToString());
                    if (idPobrane > IdPozycjiLP)
                        IdPozycjiLP = idPobrane;
                }

                IdPozycjiLP++;
                r["IdPozycjiLP"] = IdPozycjiLP;
                r["IloscDniPracy"] = iloscDniPracy_NieWIEMJAKI;
                r["IndeksK"] = indeksK;
                r["KodSkPl"] = kodSkladnika;
                // These .Value reads throw if the matching nullable fields of pKPWS are empty.
                r["KolejnoscObliczania"] = pKPWS.kolejnoscObliczania.Value;
                r["KolejnoscPotracania"] = 0;
                r["KursDoWalutyBilansowej"] = 1;
                r["KursDoWalutyLp"] = 1;
                r["WartoscWalutyLP"] = wartosc;
                r["KwartalNalezny"] = pKPWS.kwartalNalezny.Value;
                // The due month and year are copied from the item's computation month and year.
                r["McNalezny"] = pKPWS.mcObrach.Value;
                r["McObrach"] = pKPWS.mcObrach.Value;
                r["NrAbsencji"] = DBNull.Value;
                r["NrDokumZrodlo"] = "";
                r["NrEwid"] = pKPWS.nrEwid.Value;
                r["Nrlisty"] = pKPWS.nrListy.Value;
                r["NrUmowy"] = pKPWS.nrUmowy;
                r["NrUmowyWyplaty"] = pKPWS.nrUmowyWyplaty;
                r["NrZasilku"] = DBNull.Value;
                r["OkresO"] = pKPWS.okresO.Value;
                r["Oper"] = upr.Login;
                r["OpisPzycji"] = opisPozycji;
                r["PochodzenieEtap"] = pochodzenieEtap;
                r["PodstDodat"] = pKPWS.podstDodat.Value;
                r["RejestrLP"] = pKPWS.rejestrLP.Value;
                r["RokNalezny"] = pKPWS.rokObrach.Value;
                r["RokObrach"] = pKPWS.rokObrach.Value;
                r["SymbDokPlac"] = "";
                r["SyWaluty"] = "PLN";
                r["TypUmowy"] = pKPWS.typUmowy.Value;
                r["WartoscBilansowa"] = wartosc;
                r["WartoscLP"] = wartosc;
                robSkladniki.Rows.Add(r);
            }
            else
            {
                // An existing row keeps its id, dates and operator. Only its three value columns
                // are replaced with the new amount.
                r["WartoscWalutyLP"] = wartosc;
                r["WartoscBilansowa"] = wartosc;
                r["WartoscLP"] = wartosc;
            }
            // The row has been added to or updated in robSkladniki only. Saving it is left to the
            // caller.
            return r;
        }
 
        #endregion Private Methods

    }
}
