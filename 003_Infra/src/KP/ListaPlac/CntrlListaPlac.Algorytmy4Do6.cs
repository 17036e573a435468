#region Using directives

using System;
using System.Data;
using C1.Win.C1Chart;
using C1.Win.C1TrueDBGrid;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.Typy;
using Infra.XInfra.XKPSlowniki;

#endregion

namespace Infra.KP.ListaPlac
{
	#region  CLASS: CntrlListaPlac

	/// <summary>
	/// Kontroler pola dla formularza Place okresowe (LP_Okr)
	/// </summary>
    public partial class CntrlListaPlac
	{
        #region Algorytmy

        #region Algorytm 4 - Oblicz
        /// <summary>
        /// Algorytm - ogólny - 4
        /// </summary>
        public decimal KPAlgorytm4_Oblicz(int pIdAlgorytmu, decimal pWartPocz, KPWyplatySkladniki pKPWS, DateTime pDataWyplaty, decimal pWartWaga, DataTable pRobSkladniki)
        {
            decimal ret = 0;
            KPAlgorytmy kpAlg = KPAlgorytmy.DajObiekt(pIdAlgorytmu);
            // The starting factor is the input value when the base component is marked as a
            // multiplier, otherwise 1, so the ratio computed below is either applied to pWartPocz
            // or returned on its own.
            if (kpAlg.sklPodstawyJestMnoznikiem.Value)
                ret = pWartPocz;
            else
                ret = 1;

            // Parameters 1 and 2 are codes for the numerator factors, 3 a numerator constant, 4
            // and 5 codes for the denominator factors, 6 a denominator constant, and 7 a code
            // summed into skladK3.
            string kod1 = kpAlg.wart_Par1;
            string kod2 = kpAlg.wart_Par2;

            string baza1 = kpAlg.wart_Par3;
            string kod3 = kpAlg.wart_Par4;
            string kod4 = kpAlg.wart_Par5;
            string baza2 = kpAlg.wart_Par6;
            string kod5 = kpAlg.wart_Par7;

            // An empty constant counts as 1; otherwise it is parsed with the invariant culture, so
            // a dot is the decimal separator and text that is not a number throws FormatException.
            decimal liczn = baza1.Length == 0 ? 1 : Decimal.Parse(baza1, System.Globalization.CultureInfo.InvariantCulture);
            decimal mian = baza2.Length == 0 ? 1 : Decimal.Parse(baza2, System.Globalization.CultureInfo.InvariantCulture);

            // Each accumulator starts at 0; if no branch below matches the summing mode and month
            // count, they all stay 0 and the zero check at the end makes the result 0.
            decimal skladS1 = 0;
            decimal skladK1 = 0;
            decimal skladS2 = 0;
            decimal skladK2 = 0;
            decimal skladK3 = 0;
            // BIEZACO sums only the working rows of the list being calculated; an empty code makes
            // its factor 1, which is neutral in the product, while the seventh code defaults to 0
            // instead.
            if (kpAlg.sposobSumowania.Value == KPAlgorytmySposobSumowania.BIEZACO)
            {
                // In this branch codes 1 and 3 are summed with SS_OB and codes 2, 4 and 5 with
                // SK_OB, all over pRobSkladniki.
                if (kod1.Length > 0)
                    skladS1 = SS_OB(kod1, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                else
                    skladS1 = 1;
                if (kod2.Length > 0)
                    skladK1 = SK_OB(kod2, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                else
                    skladK1 = 1;
                if (kod3.Length > 0)
                    skladS2 = SS_OB(kod3, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                else
                    skladS2 = 1;
                if (kod4.Length > 0)
                    skladK2 = SK_OB(kod4, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                else
                    skladK2 = 1;
                if (kod5.Length > 0)
                    skladK3 = SK_OB(kod5, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                else skladK3 = 0;
            }
            else if (kpAlg.sposobSumowania.Value == KPAlgorytmySposobSumowania.OB && kpAlg.iloscMcyWstecz == 0)
            {
                // With OB and no months back, each factor is the working-row sum plus the stored
                // sum for the same employee, register and accounting year and month, passing the
                // current list number; SS_MO serves codes 1 and 3, SK_MO codes 2, 4 and 5.
                if (kod1.Length > 0)
                {
                    skladS1 = SS_OB(kod1, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                    skladS1 = skladS1 + this.SS_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), kod1, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pKPWS.nrListy.Value);
                }
                else skladS1 = 1;
                if (kod2.Length > 0)
                {
                    skladK1 = 0;
                    skladK1 = SK_OB(kod2, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                    skladK1 = skladK1 + this.SK_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), kod2, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pKPWS.nrListy.Value, null);
                }
                else
                    skladK1 = 1;

                if (kod3.Length > 0)
                {
                    skladS2 = SS_OB(kod3, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                    skladS2 = skladS2 + this.SS_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), kod3, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pKPWS.nrListy.Value);
                }
                else skladS2 = 1;

                if (kod4.Length > 0)
                {
                    skladK2 = SK_OB(kod4, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                    skladK2 = skladK2 + this.SK_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), kod4, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pKPWS.nrListy.Value, null);
                }
                else skladK2 = 1;

                if (kod5.Length > 0)
                {
                    skladK3 = SK_OB(kod5, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                    skladK3 = skladK3 + this.SK_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), kod5, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pKPWS.nrListy.Value, null);
                }
                else skladK3 = 0;
            }
            else if (kpAlg.sposobSumowania.Value == KPAlgorytmySposobSumowania.OB && kpAlg.iloscMcyWstecz.Value > 0)
            {
                int liczM;
                // With OB and months back, only stored sums of earlier accounting months are
                // added, one call per month with list number 0 and no working rows; an empty code
                // resets its factor to 1 on every pass.
                for (int i = 0; i < kpAlg.iloscMcyWstecz; ++i)
                {
                    // liczM counts back from the month before the accounting month, further
                    // shifted by mcStartowyPrzesun; a value of 0 or less gets 12 added and the
                    // previous year. Example: accounting month 2, shift 0: i = 0 gives 1, same
                    // year; i = 1 gives 0, which becomes month 12 of the year before.
                    liczM = pKPWS.mcObrach.Value - 1 - i - kpAlg.mcStartowyPrzesun.Value;
                    if (kod1.Length > 0)
                    {
                        skladS1 += this.SK_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac((liczM > 0) ? pKPWS.rokObrach.Value : pKPWS.rokObrach.Value - 1, (liczM > 0) ? liczM : (liczM + 12)), kod1, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, 0, null);
                    }
                    else
                    {
                        skladS1 = 1;
                    }
                    if (kod2.Length > 0)
                    {
                        skladK1 += this.SK_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac((liczM > 0) ? pKPWS.rokObrach.Value : pKPWS.rokObrach.Value - 1, (liczM > 0) ? liczM : (liczM + 12)), kod2, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, 0, null);
                    }
                    else
                    {
                        skladK1 = 1;
                    }
                    if (kod3.Length > 0)
                    {
                        skladS2 += this.SS_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac((liczM > 0) ? pKPWS.rokObrach.Value : pKPWS.rokObrach.Value - 1, (liczM > 0) ? liczM : (liczM + 12)), kod3, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, 0);
                    }
                    else
                    {
                        skladS2 = 1;
                    }
                    if (kod4.Length > 0)
                    {
                        skladK2 += this.SK_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac((liczM > 0) ? pKPWS.rokObrach.Value : pKPWS.rokObrach.Value - 1, (liczM > 0) ? liczM : (liczM + 12)), kod4, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, 0, null);
                    }
                    else
                    {
                        skladK2 = 1;
                    }
                    if (kod5.Length > 0)
                    {
                        skladK3 += this.SK_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac((liczM > 0) ? pKPWS.rokObrach.Value : pKPWS.rokObrach.Value - 1, (liczM > 0) ? liczM : (liczM + 12)), kod5, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, 0, null);
                    }
                    else
                        skladK3 = 0;
                }
            }
            else if (kpAlg.sposobSumowania.Value == KPAlgorytmySposobSumowania.WYPL && kpAlg.iloscMcyWstecz == 0)
            {
                // WYPL keys the stored sums by the payment date's year and month instead of the
                // accounting period, via SK_MK and SS_MK, after adding the working rows.
                if (kod1.Length > 0)
                {
                    skladS1 = SK_OB(kod1, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                    skladS1 = skladS1 + this.SK_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pDataWyplaty.Year, pDataWyplaty.Month), kod1, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pKPWS.nrListy.Value);
                }
                else
                    skladS1 = 1;
                if (kod2.Length > 0)
                {
                    skladK1 = SK_OB(kod2, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                    skladK1 = skladK1 + this.SK_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pDataWyplaty.Year, pDataWyplaty.Month), kod2, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pKPWS.nrListy.Value);
                }
                else
                    skladK1 = 1;

                if (kod3.Length > 0)
                {
                    skladS2 = SS_OB(kod3, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                    skladS2 = skladS2 + this.SS_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pDataWyplaty.Year, pDataWyplaty.Month), kod3, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pKPWS.nrListy.Value);
                }
                else
                    skladS2 = 1;
                if (kod4.Length > 0)
                {
                    skladK2 = SK_OB(kod4, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                    skladK2 = skladK2 + this.SK_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pDataWyplaty.Year, pDataWyplaty.Month), kod4, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pKPWS.nrListy.Value);
                }
                else
                    skladK2 = 1;

                if (kod5.Length > 0)
                {
                    skladK3 = SK_OB(kod5, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                    skladK3 = skladK3 + this.SK_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pDataWyplaty.Year, pDataWyplaty.Month), kod5, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pKPWS.nrListy.Value);
                }
                else
                    skladK3 = 0;
            }
            else if (kpAlg.sposobSumowania.Value == KPAlgorytmySposobSumowania.WYPL && kpAlg.iloscMcyWstecz > 0)
            {
                int liczM;
                for (int i = 0; i < kpAlg.iloscMcyWstecz; ++i)
                {
                    // Months back are counted from the accounting month as in the OB loop, but the
                    // year comes from the payment date and drops by one only when the month wraps;
                    // every code here is summed with SS_MK without a list number.
                    liczM = pKPWS.mcObrach.Value - 1 - i - kpAlg.mcStartowyPrzesun.Value;
                    if (kod1.Length > 0)
                    {
                        skladS1 = skladS1 + this.SS_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac((liczM > 0) ? pDataWyplaty.Year : pDataWyplaty.Year - 1, (liczM > 0) ? liczM : (liczM + 12)), kod1, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, null);
                    }
                    else
                        skladS1 = 1;
                    if (kod2.Length > 0)
                    {
                        skladK1 = skladK1 + this.SS_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac((liczM > 0) ? pDataWyplaty.Year : pDataWyplaty.Year - 1, (liczM > 0) ? liczM : (liczM + 12)), kod2, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, null);
                    }
                    else
                        skladK1 = 1;

                    if (kod3.Length > 0)
                    {
                        skladS2 = skladS2 + this.SS_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac((liczM > 0) ? pDataWyplaty.Year : pDataWyplaty.Year - 1, (liczM > 0) ? liczM : (liczM + 12)), kod3, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, null);
                    }
                    else
                        skladS2 = 1;
                    if (kod4.Length > 0)
                    {
                        skladK2 = skladK2 + this.SS_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac((liczM > 0) ? pDataWyplaty.Year : pDataWyplaty.Year - 1, (liczM > 0) ? liczM : (liczM + 12)), kod4, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, null);
                    }
                    else
                        skladK2 = 1;

                    if (kod5.Length > 0)
                    {
                        skladK3 = skladK3 + this.SS_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac((liczM > 0) ? pDataWyplaty.Year : pDataWyplaty.Year - 1, (liczM > 0) ? liczM : (liczM + 12)), kod5, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, null);
                    }
                    else
                        skladK3 = 0;
                }
            }
            else if (kpAlg.sposobSumowania.Value == KPAlgorytmySposobSumowania.NALEZNOSCI && kpAlg.iloscMcyWstecz == 0)
            {
                // NALEZNOSCI keys the stored sums by the due year and month (rokNalezny,
                // mcNalezny) through SS_MN and SK_MN, after adding the working rows.
                if (kod1.Length > 0)
                {
                    skladS1 = SS_OB(kod1, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                    skladS1 = skladS1 + this.SS_MN(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokNalezny.Value, pKPWS.mcNalezny.Value), kod1, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pKPWS.nrListy.Value);
                }
                else
                    skladS1 = 1;

                if (kod2.Length > 0)
                {
                    skladK1 = SK_OB(kod2, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                    skladK1 = skladK1 + this.SK_MN(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokNalezny.Value, pKPWS.mcNalezny.Value), kod2, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pKPWS.nrListy.Value);
                }
                else
                    skladK1 = 1;

                if (kod3.Length > 0)
                {
                    skladS2 = SS_OB(kod3, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                    skladS2 = skladS2 + this.SS_MN(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokNalezny.Value, pKPWS.mcNalezny.Value), kod3, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pKPWS.nrListy.Value);
                }
                else
                    skladS2 = 1;
                if (kod4.Length > 0)
                {
                    skladK2 = SK_OB(kod4, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                    skladK2 = skladK2 + this.SK_MN(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokNalezny.Value, pKPWS.mcNalezny.Value), kod4, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pKPWS.nrListy.Value);
                }
                else
                    skladK2 = 1;

                if (kod5.Length > 0)
                {
                    skladK3 = SK_OB(kod5, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pRobSkladniki);
                    skladK3 = skladK3 + this.SK_MN(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokNalezny.Value, pKPWS.mcNalezny.Value), kod5, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, pKPWS.nrListy.Value);
                }
                else
                    skladK3 = 0;
            }
            else if (kpAlg.sposobSumowania.Value == KPAlgorytmySposobSumowania.NALEZNOSCI && kpAlg.iloscMcyWstecz > 0)
            {
                int liczM;
                for (int i = 0; i < kpAlg.iloscMcyWstecz; ++i)
                {
                    // The month offset again starts from the accounting month while the year comes
                    // from rokNalezny, moving to the year before when the month wraps.
                    liczM = pKPWS.mcObrach.Value - 1 - i - kpAlg.mcStartowyPrzesun.Value;
                    if (kod1.Length > 0)
                    {
                        skladS1 = skladS1 + this.SK_MN(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac((liczM > 0) ? pKPWS.rokNalezny.Value : pKPWS.rokNalezny.Value - 1, (liczM > 0) ? liczM : (liczM + 12)), kod1, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, null);
                    }
                    else
                        skladS1 = 1;
                    if (kod2.Length > 0)
                    {
                        skladK1 = skladK1 + this.SK_MN(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac((liczM > 0) ? pKPWS.rokNalezny.Value : pKPWS.rokNalezny.Value - 1, (liczM > 0) ? liczM : (liczM + 12)), kod2, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, null);
                    }
                    else
                        skladK1 = 1;

                    if (kod3.Length > 0)
                    {
                        skladS2 = skladS2 + this.SS_MN(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac((liczM > 0) ? pKPWS.rokNalezny.Value : pKPWS.rokNalezny.Value - 1, (liczM > 0) ? liczM : (liczM + 12)), kod3, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, null);
                    }
                    else
                        skladS2 = 1;
                    if (kod4.Length > 0)
                    {
                        skladK2 = skladK2 + this.SK_MN(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac((liczM > 0) ? pKPWS.rokNalezny.Value : pKPWS.rokNalezny.Value - 1, (liczM > 0) ? liczM : (liczM + 12)), kod4, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, null);
                    }
                    else
                        skladK2 = 1;

                    if (kod5.Length > 0)
                    {
                        skladK3 = skladK3 + this.SK_MN(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac((liczM > 0) ? pKPWS.rokNalezny.Value : pKPWS.rokNalezny.Value - 1, (liczM > 0) ? liczM : (liczM + 12)), kod5, KPAlgorytmyRodzajSkladnika.OKRES_BIEZACO, null);
                    }
                    else
                        skladK3 = 0;
                }
            }
            // A zero denominator factor or constant yields 0 instead of dividing. Example: not a
            // multiplier (ret 1), numerator sum 4200, code 2 empty (1), constant empty (1),
            // denominator sum 21, code 4 empty (1), constant empty (1): 1 * 4200 * 1 * 1 / (21 * 1
            // * 1) = 200.
            if (skladS2 == 0 || skladK2 == 0 || mian == 0)
                ret = 0;
            else
                ret *= skladS1 * skladK1 * liczn / (skladS2 * skladK2 * mian);

            // The weight is applied before rounding, so rounding acts on the weighted amount.
            ret = ret * pWartWaga;

            // The rounding rule is looked up by the algorithm's component code kodSkladn.
            ret = this.KPAlg_ZaokrWyniku(kpAlg.kodSkladn, ret);

            // Checks run only for a non-zero result and only when the algorithm asks for them;
            // both take ret by reference and may change it, first against the control period
            // okresKontrolny and payment date, then against the range component sklZakresuWyniku
            // using the working rows.
            if (kpAlg.kontrolujWynik.Value && ret != 0)
            {
                this.KPAlg_KontrolujWynik_T(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), pDataWyplaty, kpAlg.kodSkladn, kpAlg.okresKontrolny.Value, pKPWS.nrListy.Value, ref ret);
                this.KPAlg_KontrolujWynik_S(kpAlg.sklZakresuWyniku, pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), pKPWS.nrListy.Value, ref ret, pRobSkladniki);
            }

            return ret;
        }
        #endregion Algorytm 4 - Oblicz

        #region Algorytm 5 - Oblicz
        /// <summary>
        /// Algorytm - ogólny - 5
        /// </summary>
        public decimal KPAlgorytm5_Oblicz(int pIdAlgorytmu, decimal pWartPocz, KPWyplatySkladniki pKPWS, DateTime pDataWyplaty, decimal pWartWaga)
        {
            decimal ret = 0;

            // Parameter 1 holds the limit table id and the first letter of parameter 2 selects
            // yearly (R) or monthly (M) limits.
            KPAlgorytmy kpAlg = KPAlgorytmy.DajObiekt(pIdAlgorytmu);

            int idLimita = 0, rok = pDataWyplaty.Year, mc = pDataWyplaty.Month;

            // A parameter that is not an integer is ignored and leaves idLimita 0, in which case
            // the method returns 0 without weight or rounding.
            try
            {
                idLimita = int.Parse(kpAlg.wart_Par1);
            }
            catch
            {
            }
            if (idLimita > 0)
            {
                KPLimityNaglowki kpLimitNaglowek = KPLimityNaglowki.DajObiekt(idLimita);

                // The period defaults to the payment date's year and month; a header not marked as
                // calendar-based switches it to the accounting year and month.
                if (!kpLimitNaglowek.kalendarzowo.Value)
                {
                    rok = pKPWS.rokObrach.Value;
                    mc = pKPWS.mcObrach.Value;
                }

                DataSet kpLimitySet = new DataSet();
                // Yearly limits are read as of the last day of the year, monthly ones as of the
                // last day of the month, found by going to the first, adding a month and stepping
                // back a day, so February gives the 28th or 29th. Any other letter loads nothing,
                // the set has no tables and ret stays 0.
                if (kpAlg.wart_Par2.Substring(0, 1)== "R")
                    KPLimityRok.DajWszystkoDlaTabeliIDaty(idLimita, new DateTime(rok, 12, 31), kpLimitySet);
                else if (kpAlg.wart_Par2.Substring(0, 1)== "M")
                    KPLimityMc.DajWszystkoDlaTabeliIDaty(idLimita, new DateTime(rok, mc, 1).AddMonths(1).AddDays(-1), kpLimitySet);

                decimal minV = 0, maxV = 0;
                // first makes the minimum check and the initial value of ret come from the first
                // row only.
                bool first = true;
                if (kpLimitySet.Tables.Count > 0)
                {
                    foreach (DataRow kpLimitRow in kpLimitySet.Tables[0].Rows)
                    {
                        if (kpAlg.wart_Par2.Substring(0, 1)== "R")
                        {
                            maxV = (decimal)kpLimitRow["MaxRok"];
                            minV = (decimal)kpLimitRow["MinRok"];
                        }
                        else
                        {
                            maxV = (decimal)kpLimitRow["MaxMc"];
                            minV = (decimal)kpLimitRow["MinMc"];
                        }

                        if (first)
                        {
                            // An input below the first row's minimum returns 0 at once, skipping
                            // weight and rounding.
                            if (pWartPocz < minV)
                                return 0;

                            ret = pWartPocz;
                            first = false;
                        }
                        // Without progression each row in turn clamps the current result into its
                        // own min–max range, so a later row can override an earlier clamp.
                        // Example: one row with range 500 to 3000 and input 4000: ret starts at
                        // 4000 and is clamped to 3000.
                        if (!kpLimitNaglowek.czyProgresja.Value)
                        {
                            if (ret > maxV)
                                ret = maxV;
                            if (ret < minV)
                                ret = minV;
                        }
                        else
                        {
                            // With progression, the first row whose range contains the input sets
                            // rate percent of the input plus the fixed correction and stops; a row
                            // that does not contain it sets rate percent of its maximum, so if
                            // none matches, the last row's value remains. Example: rows 0–1000 at
                            // 10 and 1000–5000 at 20 with correction 100, input 2000: the first
                            // row gives 100, the second 20 * 2000 / 100 + 100 = 500.
                            if (minV <= pWartPocz && pWartPocz <= maxV)
                            {
                                ret = ((decimal)kpLimitRow["Stopa"] * pWartPocz) / 100 + (decimal)kpLimitRow["StalaKorektaWyniku"];
                                break;
                            }
                            ret = ((decimal)kpLimitRow["Stopa"] * maxV) / 100;
                        }
                    }
                }
                // Weight and rounding are applied only when a positive table id was given, whether
                // or not any rows were found.
                ret = ret * pWartWaga;
                ret = this.KPAlg_ZaokrWyniku(kpAlg.kodSkladn, ret);
            }

            return ret;
        }
        #endregion Algorytm 5 - Oblicz

        #region Algorytm 6 - Oblicz
        /// <summary>
        /// Algorytm - ogólny - 6
        /// </summary>
        public decimal KPAlgorytm6_Oblicz(int pIdAlgorytmu, decimal pWartPocz, KPWyplatySkladniki pKPWS, DateTime pDataWyplaty, decimal pWartWaga)
        {
            decimal ret = 0;

            KPAlgorytmy kpAlg = KPAlgorytmy.DajObiekt(pIdAlgorytmu);

            int idLimita = 0, rok = pDataWyplaty.Year, mc = pDataWyplaty.Month;

            try
            {
                // An unparsable parameter leaves idLimita 0; the header is still looked up with
                // that id before the id check below.
                idLimita = int.Parse(kpAlg.wart_Par1);
            }
            catch
            {

            }

            KPLimityNaglowki kpLimitNaglowek = KPLimityNaglowki.DajObiekt(idLimita);

            // Only progressive limit tables apply here; otherwise 0 is returned without weight or
            // rounding.
            if (!kpLimitNaglowek.czyProgresja.Value)
            {
                return 0;
            }

            // As in algorithm 5, a header not marked as calendar-based dates the limits by the
            // accounting year and month instead of the payment date.
            if (!kpLimitNaglowek.kalendarzowo.Value)
            {
                rok = pKPWS.rokObrach.Value;
                mc = pKPWS.mcObrach.Value;
            }
            // With id 0 no tiers are read, ret stays 0 and only weight and rounding follow.
            if (idLimita > 0)
            {
                DataSet kpLimitySet = new DataSet();
                if (kpAlg.wart_Par2.Substring(0, 1) == "R")
                    KPLimityRok.DajWszystkoDlaTabeliIDaty(idLimita, new DateTime(rok, 12, 31), kpLimitySet);
                else if (kpAlg.wart_Par2.Substring(0, 1) == "M")
                    KPLimityMc.DajWszystkoDlaTabeliIDaty(idLimita, new DateTime(rok, mc, 1).AddMonths(1).AddDays(-1), kpLimitySet);

                decimal minV = 0, maxV = 0;
                // wartLimit is the part of the input not yet assigned to a tier; each row's
                // maximum acts as the width of its tier, not as a cumulative bound.
                decimal wartLimit = pWartPocz;
                if (kpLimitySet.Tables.Count > 0)
                {
                    foreach (DataRow kpLimitRow in kpLimitySet.Tables[0].Rows)
                    {
                        if (kpAlg.wart_Par2.Substring(0, 1)== "R")
                        {
                            maxV = (decimal)kpLimitRow["MaxRok"];
                            minV = (decimal)kpLimitRow["MinRok"];
                        }
                        else
                        {
                            maxV = (decimal)kpLimitRow["MaxMc"];
                            minV = (decimal)kpLimitRow["MinMc"];
                        }

                        bool toBreak = false;
                        decimal tempV;
                        // Example: input 5000, rows with maximum 3000 at rate 10 and maximum 10000
                        // at rate 20: the first takes 3000 and adds 300 with 2000 left, the second
                        // takes those 2000, adds 400 and stops, giving 700. If the rows run out
                        // first, the remainder past the last row adds nothing.
                        if (wartLimit <= maxV)
                        {
                            tempV = wartLimit;
                            toBreak = true;
                        }
                        else
                        {
                            tempV = maxV;
                            wartLimit -= maxV;
                        }
                        // The rate is a percentage of the amount falling into this tier.
                        ret = ret + ((decimal)kpLimitRow["Stopa"] * tempV)/100;

                        // Stopping after the tier that absorbed the rest keeps later rows from
                        // adding anything.
                        if (toBreak)
                        {
                            break;
                        }
                    }
                }
            }
            // Weight and rounding apply to every path that reaches here, including a zero result.
            ret = ret * pWartWaga;
            ret = this.KPAlg_ZaokrWyniku(kpAlg.kodSkladn, ret);
            return ret;
        }
        #endregion Algorytm 6 - Oblicz

        #endregion
	}
	#endregion  CLASS: CntrlListaPlac
}
