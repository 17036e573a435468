/*
 * Computes the values of two payroll algorithms for one pay component of a payroll list. Each is
 * driven by a KPAlgorytmy record loaded by id, whose kodSkladn and wart_Par fields name the
 * components to read. KPAlgorytm9_Oblicz averages component amounts over three and twelve months
 * before a dismissal date, scaling them by working days minus absence days. KPAlgorytm10_Oblicz
 * takes a percentage of a base reduced by deductions, and upserts "Korekta system" rows into the
 * working component table it was given. Both pass the result through KPAlg_ZaokrWyniku and then,
 * when kontrolujWynik is set and the result is non-zero, through KPAlg_KontrolujWynik_T and
 * KPAlg_KontrolujWynik_S, each of which may change it by ref.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.XInfra.XKPSlowniki;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        /// <summary>
        /// Returns base × (dismissal-month amount + three-month sums / 3 + twelve-month sums / 12),
        /// optionally divided by a monthly norm factor, then weighted, rounded and controlled. The
        /// look-back starts at the month of pDataZwolnienia and stops at the start of the first
        /// contract in continuity. pRobSkladniki supplies amounts of the list being calculated to
        /// SK_OB and to the range control.
        /// </summary>
        public decimal KPAlgorytm9_Oblicz(int pIdAlgorytmu, decimal pWartPocz, Infra.KP.Dziedzinowa.KPWyplatySkladniki pKPWS
          , DateTime pDataWyplaty
          , DateTime pDataZwolnienia
          , decimal pWartWaga
          , DataTable pRobSkladniki)
        {
            decimal vWynik = 0;
            // The kodSkladn and wart_Par1 to wart_Par5 fields are component codes; wart_Par6 is a
            // flag compared with "T" further down.
            KPAlgorytmy vKPAlg = KPAlgorytmy.DajObiekt(pIdAlgorytmu);
            string vSklTrzyMiesiace = vKPAlg.kodSkladn;
            string vSkladnikOdprawyUZUS = vKPAlg.wart_Par1;
            string vSkladnikWynagrodzenieUZUS = vKPAlg.wart_Par2;
            string vSkladnikZasilkiUZUS = vKPAlg.wart_Par3;
            string vSkladnikZasilkiZUS = vKPAlg.wart_Par4;
            string vSkladnikSwiadczeniaZUS = vKPAlg.wart_Par5;
            string vWymiarPeten = vKPAlg.wart_Par6;


            // The look-back window is bounded by the start date of the first contract in the chain
            // of continuous contracts, not of the current one, so months under an earlier
            // continuous contract still count.
            Infra.XInfra.XKP.StrukturyDanychKP.UmowaIdentyfikator vUmowaIdentyfikator = KPKUPiC.DajPierwszaUmoweWCiaglosci
                (new Infra.XInfra.XKP.StrukturyDanychKP.UmowaIdentyfikator(pKPWS.nrEwid.Value, pKPWS.typUmowy.Value, pKPWS.nrUmowy));
            KPKUPiC vKupic = KPKUPiC.DajObiekt(pKPWS.typUmowy.Value, pKPWS.nrEwid.Value, vUmowaIdentyfikator.NrUmowy);             
            DateTime vDataUmowyOd = vKupic.dataUmowyOd;
            CntrlAbsencje tCA = new CntrlAbsencje(upr);
            // The calendar in force on the dismissal date selects both the average daily norm and
            // the yearly hour total below.
            DSAbsencje.KPKHPRow tRowKHP = tCA.KPJakiKalPrac(pKPWS.nrEwid.Value, pKPWS.typUmowy.Value.ToString(), pKPWS.nrUmowy, pDataZwolnienia);
            int vKalPrac = tRowKHP.Kalendarz;  
            decimal vSrDobNorRok = Infra.XInfra.XKPSlowniki.KPKalenNorRok.DajObiekt(vKalPrac, pDataZwolnienia.Year).srNorDobPelnyWym;

            int vNrEwid = pKPWS.nrEwid.Value;
            char vTypUmowy = pKPWS.typUmowy.Value;
            string vNrUmowyWyplaty = pKPWS.nrUmowyWyplaty;
            // KPKHP record last before the end of the settlement month, found by the payment
            // contract number; rokObrach 2024 with mcObrach 2 gives 2024-02-29. Its etat supplies
            // the part-time multiplier.
            KPKHP vKHP = KPKHP.DajObiektOstatniPrzedDataTylkoUA(vNrEwid, vTypUmowy, vNrUmowyWyplaty
                , new DateTime(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, 1).AddMonths(1).AddDays(-1));  
            WymiarEtatu vWE = new WymiarEtatu().FromString00L00M(vKHP.etat);
            // Average monthly nominal hours: the whole dismissal year's nominal hours of the
            // calendar divided by 12 and rounded to 2 places, then scaled by DecimalEtat. For 2000
            // hours and etat 0.5 this is 166.67 × 0.5 = 83.335.
            decimal vGodzNorWRokuDoDaty = Math.Round(Infra.XInfra.XKPSlowniki.KPKalenDaty.DajSumeGodzNomDlaKalIOkresu
                (vKalPrac, new DateTime(pDataZwolnienia.Year, 1, 1), new DateTime(pDataZwolnienia.Year, 12, 31)) / 12, 2);
            vGodzNorWRokuDoDaty = vGodzNorWRokuDoDaty * vWE.DecimalEtat;
            decimal vObcWymOkrMiesPoprz = 0; //C Obciążający wymiar za miesiąc ostatni poprz.

            // With sklPodstawyJestMnoznikiem the incoming pWartPocz multiplies the averaged
            // amounts; otherwise the multiplier is 1 and pWartPocz has no effect.
            if (vKPAlg.sklPodstawyJestMnoznikiem.Value)
            { vWynik = pWartPocz; }
            else
            { vWynik = 1; }

            // wart_Par1 amount for the dismissal month, read by SK_MO with the "Korekta-DataUm"
            // argument.
            vObcWymOkrMiesPoprz
                = SK_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pDataZwolnienia.Year, pDataZwolnienia.Month), vSkladnikOdprawyUZUS, 'B', 0               
                , "Korekta-DataUm");
            // When SK_MO found nothing and the dismissal falls in the month being settled, the
            // amount comes from the rows of the list being calculated instead.
            if (vObcWymOkrMiesPoprz == 0
                && pDataZwolnienia.Year == pKPWS.rokObrach && pDataZwolnienia.Month == pKPWS.mcObrach)
            { vObcWymOkrMiesPoprz = SK_OB(vSkladnikOdprawyUZUS, 'B', pRobSkladniki); }

            // Lic and Mian sums of each window are added together before dividing, so they are two
            // summed parts, not a ratio.
            decimal vSKTrzyMiesLic = 0;
            decimal vSKTrzyMiesMian = 0;
            decimal vSKDwanascieMiesLic = 0;
            decimal vSKDwanascieMiesMian = 0;

            int vRok = pDataZwolnienia.Year;
            int vMc = pDataZwolnienia.Month;
            // vIlMiesObj totals calendar working days, vMiesTrzyNetto totals those days minus
            // absence days, vMiesTrzyBrutto counts months with a net working day; the twelve-month
            // pass reuses them after a reset.
            int vIlMiesObj = 0;
            int vMiesTrzyNetto = 0;
            int vMiesTrzyBrutto = 0;
            int vP = vMc;
            DniGodzRobocze vDGRAktualny = new DniGodzRobocze();
            DniGodzRobocze vDGRPozprzedni = new DniGodzRobocze(); 

            // Obciążający wymiar - skł. trzymiesięczny ////
            for (int i = 1; vMiesTrzyBrutto <= 3 && new DateTime(vRok, vP, 1).AddDays(-1) > vDataUmowyOd; i++)
            {
                // The loop condition is tested before this step back, so it checks that the month
                // about to be read ended after the contract start; a March 2024 dismissal reads
                // February, January, then December 2023.
                vP = vP - 1; 
                if (vP <= 0)
                {
                    vP = 12;
                    vRok = vRok - 1;
                }
                

                // Only the first three months back are summed; later iterations just move vP and
                // vRok back until the contract start check ends the loop.
                if (i <= 3)
                {
                    // The wart_Par2 amount is summed for each of the three months, including
                    // months with no net working day.
                    vSKTrzyMiesLic = vSKTrzyMiesLic + SK_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(vRok,vP), vSkladnikWynagrodzenieUZUS, 'B'
                         , null);
                    // vDGRAktualny comes from KPKalCzasRob and vDGRPozprzedni from
                    // DajCzasAbsencjiWOkresie for the same month; the absence kind passed depends
                    // on whether podstDodat is 'P'. The difference of their DniRobocze is the
                    // month's net days.
                    tCA.KPKalCzasRob(new DateTime(vRok, vP, 1), new DateTime(vRok, vP, 1).AddMonths(1).AddDays(-1)
                        , new UmowaIdentyfikator(pKPWS.nrEwid.Value, pKPWS.typUmowy.Value, pKPWS.nrUmowy), out vDGRAktualny);
                    tCA.DajCzasAbsencjiWOkresie  (pKPWS.nrEwid.Value, (TypUmowyEnum)int.Parse(pKPWS.typUmowy.Value.ToString())
                        , ((pKPWS.podstDodat.Value == 'P') ? TypUmowyOPraceEnum.POpracuOKrAbsNierob : TypUmowyOPraceEnum.EwidencjaPasywna)
                        , new DateTime(vRok, vP, 1), new DateTime(vRok, vP, 1).AddMonths(1).AddDays(-1), out vDGRPozprzedni);
                    // A month adds to the day counters and contributes its wart_Par3 amount only
                    // if some working day remains after absences.
                    if (vDGRAktualny.DniRobocze - vDGRPozprzedni.DniRobocze > 0)
                    {
                        vIlMiesObj = vIlMiesObj + vDGRAktualny.DniRobocze;
                        vMiesTrzyNetto = vMiesTrzyNetto + vDGRAktualny.DniRobocze - vDGRPozprzedni.DniRobocze; 
                        vMiesTrzyBrutto = vMiesTrzyBrutto + 1;
                        vSKTrzyMiesMian = vSKTrzyMiesMian + SK_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(vRok, vP), vSkladnikZasilkiUZUS, 'B'
                            , null);
                    }
                }
            }
            if (vMiesTrzyNetto > 0)
            {
                // Scales the wart_Par3 sum up to full calendar days: 21 calendar days with 7
                // absent give 14 net, so 1000 becomes 1000 × 21 / 14 = 1500. With no net day
                // nothing was added, and the sum stays 0.
                vSKTrzyMiesMian = Math.Round(vSKTrzyMiesMian * vIlMiesObj / vMiesTrzyNetto, 2);
            }


            // Obciążający wymiar - skł. dwunastomiesięczny //
            vRok = pDataZwolnienia.Year;
            // The twelve-month window restarts from the dismissal month with cleared counters,
            // because the three-month pass changed them.
            vMc = pDataZwolnienia.Month;
            vMiesTrzyBrutto = 0;
            vIlMiesObj = 0;
            vMiesTrzyNetto = 0;
            vP = vMc;
            // Runs at most 12 times and, as in the three-month loop, stops once the month about to
            // be read ended on or before the contract start.
            for (int i = 1; i < 13 && new DateTime(vRok, vP, 1).AddDays(-1) > vDataUmowyOd; i++)
            {
                // Month i back from the dismissal month. For a March dismissal, i = 3 gives 0,
                // wrapped to December of the previous year, and i = 12 gives March of the previous
                // year. The year is set from the dismissal year rather than decremented, since 12
                // steps wrap at most once.
                vP = vMc - i;
                if (vP <= 0)
                {
                    vP = vP + 12;
                    vRok = pDataZwolnienia.Year - 1;
                }
                // Every month in this window adds its wart_Par4 amount.
                vSKDwanascieMiesLic = vSKDwanascieMiesLic + SK_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(vRok, vP), vSkladnikZasilkiZUS, 'B', null);

                tCA.KPKalCzasRob(new DateTime(vRok, vP, 1), new DateTime(vRok, vP, 1).AddMonths(1).AddDays(-1),
                    new UmowaIdentyfikator(pKPWS.nrEwid.Value, pKPWS.typUmowy.Value, pKPWS.nrUmowy), out vDGRAktualny);

                tCA.DajCzasAbsencjiWOkresie
                   (pKPWS.nrEwid.Value, (TypUmowyEnum)int.Parse(pKPWS.typUmowy.Value.ToString())
                   , ((pKPWS.podstDodat.Value == 'P') ? TypUmowyOPraceEnum.POpracuOKrAbsNierob : TypUmowyOPraceEnum.EwidencjaPasywna)
                   , new DateTime(vRok, vP, 1), new DateTime(vRok, vP, 1).AddMonths(1).AddDays(-1), out vDGRPozprzedni);                                    
                // Unlike the three-month pass, each month here adds its calendar and net days and
                // its wart_Par5 amount, whether or not it had a net working day.
                vIlMiesObj = vIlMiesObj + vDGRAktualny.DniRobocze;
                vMiesTrzyNetto = vMiesTrzyNetto + vDGRAktualny.DniRobocze - vDGRPozprzedni.DniRobocze;
                vSKDwanascieMiesMian = vSKDwanascieMiesMian + SK_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(vRok, vP), vSkladnikSwiadczeniaZUS, 'B', null);
            }
            // Scaling happens only when absences reduced the days and some net days remain: 250
            // calendar and 200 net days turn 2400 into 2400 × 250 / 200 = 3000.
            if (vIlMiesObj > vMiesTrzyNetto && vMiesTrzyNetto > 0)
            {
                vSKDwanascieMiesMian = Math.Round(vSKDwanascieMiesMian * vIlMiesObj / vMiesTrzyNetto, 2);
            }
            
            
            // The three-month part is always divided by 3 and the twelve-month part by 12, even
            // when the contract start shortened the window. Base 1, dismissal-month amount 500,
            // three-month 2700 + 300 and twelve-month 12000 + 0 give 500 + 1000 + 1000 = 2500.
            vWynik = vWynik * (vObcWymOkrMiesPoprz + (vSKTrzyMiesLic + vSKTrzyMiesMian) / 3
                + (vSKDwanascieMiesLic + vSKDwanascieMiesMian) / 12);


            if (vWymiarPeten == "T")
            {
                // With wart_Par6 equal to "T" the result is divided by monthly norm hours over the
                // daily norm, rounded to 2 places: 83.335 / 8 rounds to 10.42, so 2500 becomes
                // about 239.92.
                vWynik = vWynik/Math.Round(vGodzNorWRokuDoDaty / vSrDobNorRok, 2);
            }

            // Mnożnik - waga
            if (pWartWaga != 0)
            {
                // A zero weight is treated as no weight here, so it leaves the result unchanged.
                vWynik = vWynik * pWartWaga;
            }
            
            // Rounding comes before the controls, so they see the rounded value.
            vWynik = KPAlg_ZaokrWyniku(vKPAlg.kodSkladn, vWynik);
            
            if (vKPAlg.kontrolujWynik.Value && vWynik != 0)
            {                
                // KPAlg_KontrolujWynik_T runs first, with the pay date and okresKontrolny.
                // KPAlg_KontrolujWynik_S then runs with sklZakresuWyniku and the working table.
                // Each may overwrite vWynik by ref.
                KPAlg_KontrolujWynik_T(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value
                    , new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value)
                    , pDataWyplaty, vKPAlg.kodSkladn, vKPAlg.okresKontrolny.Value
                    , pKPWS.nrListy.Value, ref vWynik);

                KPAlg_KontrolujWynik_S(vKPAlg.sklZakresuWyniku
                    , pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value
                    , new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), pKPWS.nrListy.Value
                    , ref vWynik, pRobSkladniki);
            }
            return vWynik;
        }

        /// <summary>
        /// Returns pWartPocz percent of the wart_Par1 base. The base is first reduced by the
        /// wart_Par2 amount and adjusted by the wart_Par3 and wart_Par4 amounts. The wart_Par7
        /// amount and the wart_Par5 and wart_Par6 balances are then deducted, and the result is
        /// weighted, rounded and controlled. Once the result is final, any correction to the
        /// wart_Par2 or wart_Par7 amount is upserted into robSkladniki as a "Korekta system" row.
        /// </summary>
        public decimal KPAlgorytm10_Oblicz(int pIdAlgorytmu, decimal pWartPocz, Infra.KP.Dziedzinowa.KPWyplatySkladniki pKPWS
          , DateTime pDataWyplaty
          , decimal pWartWaga
          , DataTable robSkladniki)
        {
            decimal vWynik = 1;
            decimal vKorektaWynagr = 0;
            decimal vKorektaKaryPienieznych = 0;
            KPAlgorytmy vKPAlgorytmy = KPAlgorytmy.DajObiekt(pIdAlgorytmu);
            if (vKPAlgorytmy.sklPodstawyJestMnoznikiem.Value)
            { vWynik = pWartPocz; }
           
            KPSlRodzPrzy tSLRP = new KPSlRodzPrzy();
            // Without wart_Par1, tSLRP stays a default object; the condition below tests wart_Par1
            // first, so its nullable fields are not read in that case.
            if (vKPAlgorytmy.wart_Par1.Length > 0)
            {
                tSLRP = KPSlRodzPrzy.DajObiekt(vKPAlgorytmy.wart_Par1);                
            }

            bool tKorektaSkl = false; 
            // Corrections are enabled only when the base kind has typPodatku 'Z' and typKUP 'S'
            // and a wart_Par2 or wart_Par7 component is set. Either wart_Par2 must be set or the
            // algorithm's own component must be the kind's kodSklPodatku.
            if (vKPAlgorytmy.wart_Par1.Length > 0 && tSLRP.typPodatku.Value == 'Z' && tSLRP.typKUP.Value == 'S'
               && (vKPAlgorytmy.wart_Par2.Length > 0 || vKPAlgorytmy.wart_Par7.Length > 0) && (vKPAlgorytmy.kodSkladn == tSLRP.kodSklPodatku || vKPAlgorytmy.wart_Par2.Length > 0))
            {
                tKorektaSkl = true;
            }
            decimal vSumaSklPod = SP_OB(vKPAlgorytmy.wart_Par1, robSkladniki);

            decimal vSkDoPotInnymAlg = 0;
            if (vKPAlgorytmy.wart_Par2.Length > 0)
            {
                vSkDoPotInnymAlg = SS_OB(vKPAlgorytmy.wart_Par2, 'B', robSkladniki);
            }
            decimal vKarPien = 0;
            if (vKPAlgorytmy.wart_Par3.Length > 0)
            {
                vKarPien = SK_OB(vKPAlgorytmy.wart_Par3, 'B', robSkladniki);
            }
            decimal vSkKlgArre = 0;
            if (vKPAlgorytmy.wart_Par4.Length > 0)
            {
                vSkKlgArre = SK_OB(vKPAlgorytmy.wart_Par4, 'B', robSkladniki);
            }
            decimal vSaldoKar = 0;
            if (vKPAlgorytmy.wart_Par5.Length > 0)
            {
                vSaldoKar = SK_OB(vKPAlgorytmy.wart_Par5, 'B', robSkladniki);
            }
            decimal vSaldoKwWyk = 0;
            if (vKPAlgorytmy.wart_Par6.Length > 0)
            {
                vSaldoKwWyk = SK_OB(vKPAlgorytmy.wart_Par6, 'B', robSkladniki);
            }
            decimal vWyrWyst = 0;
            if (vKPAlgorytmy.wart_Par7.Length > 0)
            {
                vWyrWyst = SS_OB(vKPAlgorytmy.wart_Par7, 'B', robSkladniki);
            }
            int vZaoKaraPien = 0;
            if (vKPAlgorytmy.wart_Par8.Length > 0)
            {
                // Decimal places used to round the reduced base at the percentage step; int.Parse
                // throws if wart_Par8 is not an integer.
                vZaoKaraPien = int.Parse(vKPAlgorytmy.wart_Par8);
            }

            // Whether the KluczBrutto amount on the list is positive decides below whether the
            // wart_Par2 amount may stay or is cancelled entirely.
            decimal vIlTerminow = SK_OB(KluczBrutto, 'B', robSkladniki);

            decimal vKorektaWynagrUst = 0;
            decimal vKorektaKaraPienieznychUst = 0;

            if (tKorektaSkl)
            {
              // If a correction row for wart_Par2 is already in the table, the stored correction
              // is not fetched again. vKorektaWynagrUst then stays 0, and the Math.Min branch
              // below yields at most 0.
              IEnumerable<DataRow> tSKPlWyst = robSkladniki.Rows.Cast<DataRow>().Where
                  (r => (string)r["KodSkPl"] == vKPAlgorytmy.wart_Par2 && (string)r["OpisPzycji"] == "Korekta system");
                if (!tSKPlWyst.Any())
                {
                    // The SSO_MK amount for the pay-date month, negated, caps the wart_Par2
                    // correction below.
                    vKorektaWynagrUst = -SSO_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pDataWyplaty.Year, pDataWyplaty.Month)
                        , vKPAlgorytmy.wart_Par2, 'B', "Korekta system");
                }
                // The wart_Par7 correction is fetched whether or not a row for it already exists
                // in the table.
                vKorektaKaraPienieznychUst = -SSO_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pDataWyplaty.Year, pDataWyplaty.Month)
                    , vKPAlgorytmy.wart_Par7, 'B', "Korekta system");
            }

            if (vIlTerminow > 0)
            {
                // When the base cannot cover the wart_Par2 amount, the correction lowers that
                // amount to the base: base 1000 and amount 1200 give -200.
                if (vSumaSklPod <= vSkDoPotInnymAlg)
                { vKorektaWynagr = vSumaSklPod - vSkDoPotInnymAlg; }
                else
                {
                    vKorektaWynagr = Math.Min(vSumaSklPod, vKorektaWynagrUst); // Korektowane z SQlserwera
                }
            }
            else
            {
                // Without a positive KluczBrutto amount, the whole wart_Par2 amount is cancelled.
                vKorektaWynagr = - vSkDoPotInnymAlg;  
            }

            // From here vSkDoPotInnymAlg holds the corrected amount, which equals the base when
            // the first branch applied.
            vSkDoPotInnymAlg = vSkDoPotInnymAlg + vKorektaWynagr;

            // A positive wart_Par3 amount is capped at what the base leaves after the wart_Par2
            // amount; a zero or negative amount passes unchanged and is added as it is below.
            vKarPien = (vKarPien > 0) ? Math.Min(vSumaSklPod - vSkDoPotInnymAlg, Math.Abs(vKarPien)) : vKarPien;
            // The wart_Par4 amount is capped the same way, against the base after the wart_Par2
            // and wart_Par3 amounts.
            vSkKlgArre = Math.Min(vSumaSklPod - vSkDoPotInnymAlg + vKarPien, Math.Abs(vSkKlgArre));
            // pWartPocz acts as a percent: base 5000, wart_Par2 1000, wart_Par3 0 and wart_Par4
            // 500 leave 3500, and pWartPocz 10 gives 350.
            vWynik = pWartPocz * Math.Round(vSumaSklPod - vSkDoPotInnymAlg + vKarPien - Math.Abs(vSkKlgArre), vZaoKaraPien) / 100;

            // If the result does not exceed the wart_Par7 amount, the correction lowers that
            // amount to the result, so the subtraction below leaves 0: result 80 and amount 100
            // give a correction of -20.
            if (vWynik > 0 && vWynik <= vWyrWyst)
            {
                vKorektaKaryPienieznych = vWynik - vWyrWyst;
            }
            // A larger result keeps the wart_Par7 amount plus at most the stored correction; a
            // result of zero or less makes no correction.
            if (vWynik > vWyrWyst)
            {
                vKorektaKaryPienieznych = Math.Min(vWynik, vKorektaKaraPienieznychUst); // Korektowane z SQlserwera
            }
            vWyrWyst = vWyrWyst + vKorektaKaryPienieznych;
            vWynik = vWynik - vWyrWyst;
            // Each balance is subtracted only up to the remaining result, so from here vWynik is
            // never negative; a negative vWynik is its own Math.Min, and the subtraction gives 0.
            // A result of 250 against a 300 balance gives 0.
            vWynik = vWynik - Math.Min(vWynik, Math.Abs(vSaldoKar));
            vWynik = vWynik - Math.Min(vWynik, Math.Abs(vSaldoKwWyk));

            // Unlike KPAlgorytm9_Oblicz, the weight is applied even when it is 0, which zeroes the
            // result.
            vWynik = vWynik * pWartWaga;
            vWynik = KPAlg_ZaokrWyniku(vKPAlgorytmy.kodSkladn, vWynik);

            if (vKPAlgorytmy.kontrolujWynik.Value && vWynik != 0)
            {
                KPAlg_KontrolujWynik_T(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value
                    , new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value)
                    , pDataWyplaty, vKPAlgorytmy.kodSkladn, vKPAlgorytmy.okresKontrolny.Value
                    , pKPWS.nrListy.Value, ref vWynik);
                KPAlg_KontrolujWynik_S(vKPAlgorytmy.sklZakresuWyniku
                    , pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value
                    , new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), pKPWS.nrListy.Value
                    , ref vWynik, robSkladniki);
            }

            // The correction rows are written after the result is final, so they affect later
            // reads of robSkladniki and not this result.
            if (vKorektaWynagr != 0)
            {

                DataRow vRowSkladnik;

                bool vJestZmiana = false;
                int vRowZmiany = -1;
                KPWyplatySkladniki vKPWS;
                // Looks for an existing correction row with the same list, employee and contract
                // keys and component wart_Par2; the loop stops at the first match.
                for (int i = 0; i < robSkladniki.Rows.Count && !vJestZmiana; i++)
                {
                    vKPWS = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(robSkladniki.Rows[i]);
                    if (vKPWS.okresO.Value == pKPWS.okresO.Value
                        && vKPWS.rejestrLP.Value == pKPWS.rejestrLP.Value
                        && vKPWS.rokObrach.Value == pKPWS.rokObrach.Value
                        && vKPWS.mcObrach.Value == pKPWS.mcObrach.Value
                        && vKPWS.nrListy.Value == pKPWS.nrListy.Value
                        && vKPWS.nrEwid.Value == pKPWS.nrEwid.Value
                        && vKPWS.nrUmowy == pKPWS.nrUmowy
                        && vKPWS.typUmowy.Value == pKPWS.typUmowy.Value
                        && vKPWS.kodSkPl == vKPAlgorytmy.wart_Par2
                        && vKPWS.opisPzycji == "Korekta system"
                        )
                    {
                        vJestZmiana = true;
                        vRowZmiany = i;
                    }
                }
                if (!vJestZmiana)
                {
                    vRowSkladnik = robSkladniki.NewRow();
                    vRowSkladnik["DataCzas"] = DateTime.Now;
                    vRowSkladnik["DniRobAbsencji"] = 0;
                    vRowSkladnik["GodzRobAbsencji"] = 0;
                    // Number of days in the settlement month, for example 29 for February 2024.
                    vRowSkladnik["IloscDniPracy"] = new DateTime(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, 1).AddMonths(1).AddDays(-1).Day;
                    vRowSkladnik["IndeksK"] = pKPWS.indeksK.Value;
                    vRowSkladnik["KodSkPl"] = vKPAlgorytmy.wart_Par2;
                    // The calculation order is taken from the component dictionary entry for
                    // wart_Par2.
                    vRowSkladnik["KolejnoscObliczania"] = XInfra.XSlSkPl.DajObiekt(vKPAlgorytmy.wart_Par2).kolejnoscOblicz;
                    vRowSkladnik["KolejnoscPotracania"] = 0;

                    vRowSkladnik["KursDoWalutyBilansowej"] = 1;

                    // For a list kept in PLN, the list-currency value equals the correction at
                    // rate 1. For any other currency both are set to 0, while the row's own
                    // currency is always PLN.
                    if (KPWyplatyRejestr.DajObiekt(pKPWS.okresO.Value, pKPWS.rejestrLP.Value, pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, pKPWS.nrListy.Value).syWaluty == "PLN")
                    {
                        vRowSkladnik["KursDoWalutyLp"] = 1;
                        vRowSkladnik["WartoscWalutyLP"] = vKorektaWynagr;
                    }
                    else
                    {
                        vRowSkladnik["KursDoWalutyLp"] = 0;
                        vRowSkladnik["WartoscWalutyLP"] = 0;
                    }

                    // The new IdPozycjiLP is one above the largest existing value, or 1 in an
                    // empty table; every row must hold a value that int.Parse accepts.
                    int vMaxWartosc = 0;
                    for (int i = 0; i < robSkladniki.Rows.Count; i++)
                    {
                        int vWartosc = int.Parse(robSkladniki.Rows[i]["IdPozycjiLP"].ToString());
                        if (vWartosc > vMaxWartosc)
                        { vMaxWartosc = vWartosc; }
                    }

                    vMaxWartosc++;
                    vRowSkladnik["IdPozycjiLP"] = vMaxWartosc;

                    vRowSkladnik["KwartalNalezny"] = pKPWS.kwartalNalezny.Value;

                    vRowSkladnik["McNalezny"] = pKPWS.mcObrach.Value;
                    vRowSkladnik["McObrach"] = pKPWS.mcObrach.Value;
                    vRowSkladnik["NrAbsencji"] = System.DBNull.Value;
                    vRowSkladnik["NrDokumZrodlo"] = "";
                    vRowSkladnik["NrEwid"] = pKPWS.nrEwid.Value;

                    vRowSkladnik["Nrlisty"] = pKPWS.nrListy.Value;
                    vRowSkladnik["NrUmowy"] = pKPWS.nrUmowy;
                    vRowSkladnik["NrUmowyWyplaty"] = pKPWS.nrUmowyWyplaty;
                    vRowSkladnik["NrZasilku"] = DBNull.Value;
                    vRowSkladnik["OkresO"] = pKPWS.okresO.Value;
                    vRowSkladnik["Oper"] = upr.Login;
                    vRowSkladnik["OpisPzycji"] = "Korekta system";
                    // Keeps the source PochodzenieEtap when it is 20 or 21, otherwise "20";
                    // int.Parse throws if the source value is not an integer.
                    vRowSkladnik["PochodzenieEtap"] = (int.Parse(pKPWS.pochodzenieEtap) == 20 || int.Parse(pKPWS.pochodzenieEtap) == 21)
                    ? pKPWS.pochodzenieEtap : "20"; //C ETAP_OSTATNI,

                    vRowSkladnik["PodstDodat"] = pKPWS.podstDodat.Value;
                    vRowSkladnik["RejestrLP"] = pKPWS.rejestrLP.Value;
                    vRowSkladnik["RokNalezny"] = pKPWS.rokObrach.Value;
                    vRowSkladnik["RokObrach"] = pKPWS.rokObrach.Value;
                    vRowSkladnik["SymbDokPlac"] = "";
                    vRowSkladnik["SyWaluty"] = "PLN";
                    vRowSkladnik["TypUmowy"] = pKPWS.typUmowy.Value;
                    vRowSkladnik["WartoscBilansowa"] = vKorektaWynagr;
                    vRowSkladnik["WartoscLP"] = vKorektaWynagr;

                    robSkladniki.Rows.Add(vRowSkladnik);
                }
                else
                {
                    // An existing correction row is overwritten rather than added to, so repeated
                    // runs keep a single row holding the latest correction.
                    robSkladniki.Rows[vRowZmiany]["OpisPzycji"] = "Korekta system";
                    robSkladniki.Rows[vRowZmiany]["WartoscLP"] = vKorektaWynagr;
                    robSkladniki.Rows[vRowZmiany]["WartoscBilansowa"] = vKorektaWynagr;
                    if (KPWyplatyRejestr.DajObiekt(pKPWS.okresO.Value, pKPWS.rejestrLP.Value, pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, pKPWS.nrListy.Value).syWaluty == "PLN")
                    {
                        robSkladniki.Rows[vRowZmiany]["KursDoWalutyLP"] = 1;
                        robSkladniki.Rows[vRowZmiany]["WartoscWalutyLP"] = vKorektaWynagr;
                    }
                    else
                    {
                        robSkladniki.Rows[vRowZmiany]["KursDoWalutyLP"] = 0;
                        robSkladniki.Rows[vRowZmiany]["WartoscWalutyLP"] = 0;
                    }
                }

            }

            // Same upsert for the wart_Par7 correction, matched on wart_Par7 instead of wart_Par2.
            if (vKorektaKaryPienieznych != 0)
            {

                bool vJestZmiana = false;
                int vRowZmiany = -1;
                KPWyplatySkladniki vKPWS;
                for (int i = 0; i < robSkladniki.Rows.Count && !vJestZmiana; i++)
                {
                    vKPWS = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(robSkladniki.Rows[i]);
                    if (vKPWS.okresO.Value == pKPWS.okresO.Value
                        && vKPWS.rejestrLP.Value == pKPWS.rejestrLP.Value
                        && vKPWS.rokObrach.Value == pKPWS.rokObrach.Value
                        && vKPWS.mcObrach.Value == pKPWS.mcObrach.Value
                        && vKPWS.nrListy.Value == pKPWS.nrListy.Value
                        && vKPWS.nrEwid.Value == pKPWS.nrEwid.Value
                        && vKPWS.nrUmowy == pKPWS.nrUmowy
                        && vKPWS.typUmowy.Value == pKPWS.typUmowy.Value
                        && vKPWS.kodSkPl == vKPAlgorytmy.wart_Par7
                        && vKPWS.opisPzycji == "Korekta system"
                        )
                    {
                        vJestZmiana = true;
                        vRowZmiany = i;
                    }
                }
                if (!vJestZmiana)
                {
                    DataRow vRowSkladnik = robSkladniki.NewRow();
                    vRowSkladnik["DataCzas"] = DateTime.Now;
                    vRowSkladnik["DniRobAbsencji"] = 0;
                    vRowSkladnik["GodzRobAbsencji"] = 0;

                    int vMaxWartosc = 0;
                    for (int i = 0; i < robSkladniki.Rows.Count; i++)
                    {
                        int vWartosc = int.Parse(robSkladniki.Rows[i]["IdPozycjiLP"].ToString());
                        if (vWartosc > vMaxWartosc)
                        { vMaxWartosc = vWartosc; }
                    }

                    vMaxWartosc++;
                    vRowSkladnik["IdPozycjiLP"] = vMaxWartosc;

                    // Same day count as in the wart_Par2 row: the last day of the settlement
                    // month.
                    vRowSkladnik["IloscDniPracy"] = new DateTime(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, 1).AddMonths(1).AddDays(-1).Day;
                    vRowSkladnik["IndeksK"] = pKPWS.indeksK.Value;
                    vRowSkladnik["KodSkPl"] = vKPAlgorytmy.wart_Par7;
                    vRowSkladnik["KolejnoscObliczania"] = XInfra.XSlSkPl.DajObiekt(vKPAlgorytmy.wart_Par7).kolejnoscOblicz;
                    vRowSkladnik["KolejnoscPotracania"] = 0;

                    vRowSkladnik["KursDoWalutyBilansowej"] = 1;

                    if (KPWyplatyRejestr.DajObiekt(pKPWS.okresO.Value, pKPWS.rejestrLP.Value, pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, pKPWS.nrListy.Value).syWaluty == "PLN")
                    {
                        vRowSkladnik["KursDoWalutyLp"] = 1;
                        vRowSkladnik["WartoscWalutyLP"] = vKorektaKaryPienieznych;
                    }
                    else
                    {
                        vRowSkladnik["KursDoWalutyLp"] = 0;
                        vRowSkladnik["WartoscWalutyLP"] = 0;
                    }
                    vRowSkladnik["KwartalNalezny"] = pKPWS.kwartalNalezny.Value;

                    vRowSkladnik["McNalezny"] = pKPWS.mcObrach.Value;
                    vRowSkladnik["McObrach"] = pKPWS.mcObrach.Value;
                    vRowSkladnik["NrAbsencji"] = System.DBNull.Value;
                    vRowSkladnik["NrDokumZrodlo"] = "";
                    vRowSkladnik["NrEwid"] = pKPWS.nrEwid.Value;
                    vRowSkladnik["Nrlisty"] = pKPWS.nrListy.Value;     
                    vRowSkladnik["NrUmowy"] = pKPWS.nrUmowy;
                    vRowSkladnik["NrUmowyWyplaty"] = pKPWS.nrUmowyWyplaty;
                    vRowSkladnik["NrZasilku"] = DBNull.Value;
                    vRowSkladnik["OkresO"] = pKPWS.okresO.Value;
                    vRowSkladnik["Oper"] = upr.Login;
                    vRowSkladnik["OpisPzycji"] = "Korekta system";
                    // Same rule as for the wart_Par2 row: 20 or 21 is kept and any other integer
                    // becomes "20".
                    vRowSkladnik["PochodzenieEtap"] = (int.Parse(pKPWS.pochodzenieEtap) == 20 || int.Parse(pKPWS.pochodzenieEtap) == 21)
                    ? pKPWS.pochodzenieEtap : "20"; // ETAP_OSTATNI,
                    vRowSkladnik["PodstDodat"] = pKPWS.podstDodat.Value;
                    vRowSkladnik["RejestrLP"] = pKPWS.rejestrLP.Value;
                    vRowSkladnik["RokNalezny"] = pKPWS.rokObrach.Value;
                    vRowSkladnik["RokObrach"] = pKPWS.rokObrach.Value;
                    vRowSkladnik["SymbDokPlac"] = "";
                    vRowSkladnik["SyWaluty"] = "PLN";
                    vRowSkladnik["TypUmowy"] = pKPWS.typUmowy.Value;
                    vRowSkladnik["WartoscBilansowa"] = vKorektaKaryPienieznych;
                    vRowSkladnik["WartoscLP"] = vKorektaKaryPienieznych;

                    robSkladniki.Rows.Add(vRowSkladnik);
                }
                else
                {
                    // Overwrites the matched wart_Par7 row with the latest correction, including
                    // its list-currency fields.
                    robSkladniki.Rows[vRowZmiany]["OpisPzycji"] = "Korekta system";
                    robSkladniki.Rows[vRowZmiany]["WartoscLP"] = vKorektaKaryPienieznych;
                    robSkladniki.Rows[vRowZmiany]["WartoscBilansowa"] = vKorektaKaryPienieznych;
                    if (KPWyplatyRejestr.DajObiekt(pKPWS.okresO.Value, pKPWS.rejestrLP.Value, pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, pKPWS.nrListy.Value).syWaluty == "PLN")
                    {
                        robSkladniki.Rows[vRowZmiany]["KursDoWalutyLP"] = 1;
                        robSkladniki.Rows[vRowZmiany]["WartoscWalutyLP"] = vKorektaKaryPienieznych;
                    }
                    else
                    {
                        robSkladniki.Rows[vRowZmiany]["KursDoWalutyLP"] = 0;
                        robSkladniki.Rows[vRowZmiany]["WartoscWalutyLP"] = 0;
                    }

                }
            }
            // Returns the result computed before the correction rows were written.
            return vWynik;
        }
    }
}
