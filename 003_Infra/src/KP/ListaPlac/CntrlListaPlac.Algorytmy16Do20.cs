/*
 * Computes amounts for payroll algorithms 16, 17, 18 and 20 and runs the list-checking stage 30.
 * Each Oblicz method loads its settings with KPAlgorytmy.DajObiekt and reads its parameters from
 * wart_Par1..3. It combines the start value with sums taken from the working component table
 * pRobSkladniki and from stored lists, then rounds the result with KPAlg_ZaokrWyniku. Algorithms
 * 16 and 17 can also pass the result through the two control methods and return it negated.
 * Algorithm 18 works out a gross amount from a net one by stepping in 0.01 units, and algorithm 20
 * may write a correction into a stored component row. KPLPEtap30_Start shows a progress dialog
 * whose logic calls KPLPEtap30_Ster, which checks the list and then processes each employee.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Infra;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.XInfra;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.Typy;


namespace Infra.KP.ListaPlac
{
	[InfraExecutable("Infra", "Lista płac")]
    [DbVersion(1, 84)]
    public partial class CntrlListaPlac
    {

        
        //algorytm 16 -- Zasiłki
        public decimal KPAlgorytm16_Oblicz(int pIdAlgorytmu, decimal pWartPocz, KPWyplatySkladniki pKPWS, DateTime pDataWyplaty, decimal pWartWaga, DataTable pRobSkladniki)
        {
            // Starts as the neutral factor 1, so the base value only enters the product when the
            // algorithm marks it as a multiplier.
            decimal result = 1;
            KPAlgorytmy algorytm = KPAlgorytmy.DajObiekt(pIdAlgorytmu);

            if (algorytm.sklPodstawyJestMnoznikiem.Value == true)
                result = pWartPocz;

            string strParam1 = algorytm.wart_Par1.Trim();
            // A blank parameter gives a factor of 1. A filled one starts the sum at 0, and the
            // branch below then fills it in.
            decimal temp = (strParam1.Length > 0) ? 0 : 1;

            // If Par2 starts with neither "T" nor "N", temp stays 0 and the whole product becomes
            // 0.
            if (temp == 0)
            {
                //Par2="T"->suma_B lub suma_O/M
                if (algorytm.wart_Par2.Substring(0, 1) == "T")
                {
                    temp = SK_OB(strParam1, 'B', pRobSkladniki);

                    // Each summing mode picks its period differently. 'O' uses the accounting
                    // month, 'W' uses the month of the payout date and 'N' uses the due month. Any
                    // other mode adds nothing to the current-list sum.
                    if (algorytm.sposobSumowania.Value == 'O')
                    {
                        temp += SK_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), 
                            strParam1, 'B', pKPWS.nrListy.Value, null);
                    }
                    else if (algorytm.sposobSumowania == 'W')
                    {
                        temp += SK_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pDataWyplaty.Year, pDataWyplaty.Month), 
                            strParam1, 'B', pKPWS.nrListy.Value);
                    }
                    else if (algorytm.sposobSumowania == 'N')
                    {
                        temp += SK_MN(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokNalezny.Value, pKPWS.mcNalezny.Value), 
                            strParam1, 'B', pKPWS.nrListy.Value);
                    }
                }
                //Par2="N"->saldo_Ozus lub saldo_Mo/kzus
                else if (algorytm.wart_Par2.Substring(0, 1) == "N")
                {
                    // The "N" branch uses the SKA_ helpers, which take no 'B' type argument,
                    // instead of the SK_ helpers.
                    temp = SKA_OB(strParam1, pRobSkladniki);

                    if (algorytm.sposobSumowania.Value == 'O')
                    {
                        temp += SKA_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), 
                            strParam1, pKPWS.nrListy.Value);
                    }
                    else if (algorytm.sposobSumowania == 'W')
                    {
                        temp += SKA_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pDataWyplaty.Year, pDataWyplaty.Month), 
                            strParam1, pKPWS.nrListy.Value);
                    }
                    else if (algorytm.sposobSumowania == 'N')
                    {
                        temp += SKA_MN(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokNalezny.Value, pKPWS.mcNalezny.Value), 
                            strParam1, pKPWS.nrListy.Value);
                    }
                }
            }
            // The result is the base (or 1) times temp times the weight. Example: the base is not
            // a multiplier, temp is 300 and the weight is 0.8, which gives 240.
            result *= temp;
            result *= pWartWaga;
            result = KPAlg_ZaokrWyniku(algorytm.kodSkladn, result);

            // Control runs only when it is enabled and the value is non-zero. The T check (payout
            // date and control period) runs first, then the S check (range component), and both
            // may change result by ref.
            if ((algorytm.kontrolujWynik.Value == true) && (result != 0))
            {
                KPAlg_KontrolujWynik_T(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), 
                    pDataWyplaty, algorytm.kodSkladn, algorytm.okresKontrolny.Value, pKPWS.nrListy.Value, ref result);
                KPAlg_KontrolujWynik_S(algorytm.sklZakresuWyniku, pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, 
                    new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), pKPWS.nrListy.Value, ref result, pRobSkladniki);
            }

            // The sign is flipped on return, so 240 comes back as -240.
            return -result;
        }

        //algorytm 17 -- Świadczenia wypadkowe, chorobowe, rehabilitacyjne
        public decimal KPAlgorytm17_Oblicz(int pIdAlgorytmu, decimal pWartPocz, KPWyplatySkladniki pKPWS, DateTime pDataWyplaty, decimal pWartWaga, DataTable pRobSkladniki)
        {
            decimal result = 1;
            KPAlgorytmy algorytm = KPAlgorytmy.DajObiekt(pIdAlgorytmu);

            if (algorytm.sklPodstawyJestMnoznikiem.Value == true)
                result = pWartPocz;


            // Unlike algorithm 16, the parameter is not trimmed, so a value made only of spaces
            // has a non-zero length and goes into the summing branch.
            string strParam1 = algorytm.wart_Par1;


            decimal temp = (strParam1.Length > 0) ? 0 : 1;

            if (temp == 0)
            {
                temp = SK_OB(strParam1, 'B', pRobSkladniki);

                if (algorytm.sposobSumowania.Value == 'O')
                {
                    temp += SK_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), 
                        strParam1, 'B', pKPWS.nrListy.Value, null);
                }
                else if (algorytm.sposobSumowania == 'W')
                {
                    // Here SK_MK and SK_MN get null as their last argument, where algorithm 16
                    // passes the list number.
                    temp += SK_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pDataWyplaty.Year, pDataWyplaty.Month), 
                        strParam1, 'B', null);
                }
                else if (algorytm.sposobSumowania == 'N')
                {
                    temp += SK_MN(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokNalezny.Value, pKPWS.mcNalezny.Value), 
                        strParam1, 'B', null);
                }

                RokMiesiac okresObrach = new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value);
                
                // A sum below the number of days in the accounting month scales the result by
                // sum/30, with a fixed divisor of 30. Example: base 3000, sum 15, a 31-day month:
                // 3000*15/30 = 1500. A sum of 31 in that month leaves 3000 unchanged.
                if ( temp < okresObrach.LiczbaDni)
                {
                    result *= temp / 30;
                }
            }

            result *= pWartWaga;
            result = KPAlg_ZaokrWyniku(algorytm.kodSkladn, result);

            if ((algorytm.kontrolujWynik.Value == true) && (result != 0))
            {
                KPAlg_KontrolujWynik_T(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), 
                    pDataWyplaty, algorytm.kodSkladn, algorytm.okresKontrolny.Value, pKPWS.nrListy.Value, ref result);
                KPAlg_KontrolujWynik_S(algorytm.sklZakresuWyniku, pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(
                    pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), pKPWS.nrListy.Value, ref result, pRobSkladniki);
            }

            // Negated like algorithm 16.
            return -result;
        }

        //algorytm 18 -- Ubruttowienie kwoty netto
		public decimal KPAlgorytm18_Oblicz(int pIdAlgorytmu, decimal pWartPocz, KPWyplatySkladniki pKPWS, DateTime pDataWyplaty, decimal pWartWaga, DataTable pRobSkladniki)
		{
			decimal wyn = 0;
			decimal pp=0, pka=0, pkupb=0, knp=0, knpMin=0, ppDecKUP=0, wynPoOkr=0, wynNet=0;
			decimal stopNetto=0;

			KPWyplatySkladniki kpwsL = null;

			KPAlgorytmy alg = KPAlgorytmy.DajObiekt(pIdAlgorytmu);
			bool znaleziono = false;

			if (alg.sklPodstawyJestMnoznikiem.Value == true)
				wyn = pWartPocz;

			string par1 = alg.wart_Par1;
			// With Par1 "T", pp is built from rows whose code starts with "U" and whose dictionary
			// entry has the given type and table number. Each loop stops at its first match, so at
			// most one row per kind is counted.
			if (par1 == "T")
			{
				for (int i = 0; i < pRobSkladniki.Rows.Count && !znaleziono; i++)
				{
					kpwsL = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(pRobSkladniki.Rows[i]);
					if (kpwsL.kodSkPl.Substring(0, 1) == "U")
					{
						XSlSkPl suszSkladnik = XSlSkPl.DajObiekt(kpwsL.kodSkPl);
						if (suszSkladnik != null && suszSkladnik.typSkPl == "OE" && suszSkladnik.nrTablicyKP == 6)
						{
							pp += kpwsL.wartoscLP.Value;
							znaleziono = true;
						}
					}
				}
				kpwsL = null;
				znaleziono = false;
				for (int i = 0; i < pRobSkladniki.Rows.Count && !znaleziono; i++)
				{
					kpwsL = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(pRobSkladniki.Rows[i]);
					if (kpwsL.kodSkPl.Substring(0, 1) == "U")
					{
						XSlSkPl suszSkladnik = XSlSkPl.DajObiekt(kpwsL.kodSkPl);
						if (suszSkladnik != null && suszSkladnik.typSkPl == "OR" && suszSkladnik.nrTablicyKP == 8)
						{
							pp += kpwsL.wartoscLP.Value;
							znaleziono = true;
						}
					}
				}
				// The cap applies only to the total of the first two matches. The third value is
				// added after the cap, so pp can end above it.
				if (pp > 11.26M)
					pp = 11.26M;
				kpwsL = null;
				znaleziono = false;
				for (int i = 0; i < pRobSkladniki.Rows.Count && !znaleziono; i++)
				{
					kpwsL = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(pRobSkladniki.Rows[i]);
					if (kpwsL.kodSkPl.Substring(0, 1) == "U")
					{
						XSlSkPl suszSkladnik = XSlSkPl.DajObiekt(kpwsL.kodSkPl);
						if (suszSkladnik != null && suszSkladnik.typSkPl == "OC" && suszSkladnik.nrTablicyKP == 5)
						{
							pp += kpwsL.wartoscLP.Value;
							znaleziono = true;
						}
					}
				}
				kpwsL = null;
				znaleziono = false;
				for (int i = 0; i < pRobSkladniki.Rows.Count && !znaleziono; i++)
				{
					kpwsL = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(pRobSkladniki.Rows[i]);
					if (kpwsL.kodSkPl.Substring(0, 1) == "U")
					{
						XSlSkPl suszSkladnik = XSlSkPl.DajObiekt(kpwsL.kodSkPl);
						if (suszSkladnik != null && suszSkladnik.typSkPl == "OZ" && suszSkladnik.nrTablicyKP == 11)
						{
							// ppDecKUP is assigned rather than added, and it stays separate from
							// pp.
							ppDecKUP = kpwsL.wartoscLP.Value;
							znaleziono = true;
						}
					}
				}
			}

			string par2 = alg.wart_Par2;
			string par3 = alg.wart_Par3;
			string sklKNP = "";
			string sklKNPZUS = "";
			string kodSkl_sklKNP = "";
			string kodSkl_KNPZUS="";
			char typKUP = ' ';
			// With Par2 "T", the rates come from the income kind of the current component. pka and
			// knp are SS_OB sums of the components listed there. pkupb and knpMin are read only
			// when Par3 is "T" and the cost type is 'S'. The component for knpMin comes from the
			// global parameter GFSULGA.
			if (par2 == "T")
			{
				string kodPrzych = XSlSkPl.DajKodPrzych(pKPWS.kodSkPl);
				KPSlRodzPrzy rodzPrzy = null;
				rodzPrzy = KPSlRodzPrzy.DajObiekt(kodPrzych);
				if (rodzPrzy != null)
				{
					sklKNP = rodzPrzy.sklProcPodatku;
					sklKNPZUS = rodzPrzy.sklProcKUP;
					kodSkl_sklKNP = rodzPrzy.kodSklKUP;
					kodSkl_KNPZUS = XInfra.XKP.Dziedzinowa.KPParGlob.DajObiekt(0, "GFSULGA").tekstParam.Trim();
					typKUP = rodzPrzy.typKUP.Value;
					if (sklKNP != null && sklKNP.Length > 0)
						pka = SS_OB(sklKNP, 'B', pRobSkladniki);
					if (sklKNPZUS != null && sklKNPZUS.Length > 0)
						knp = SS_OB(sklKNPZUS, 'B', pRobSkladniki);
					if (par3 == "T" && typKUP == 'S')
					{
						if (kodSkl_sklKNP != null && kodSkl_sklKNP.Length > 0)
							pkupb = SS_OB(kodSkl_sklKNP, 'B', pRobSkladniki);
						else
							pkupb = 0;
						knpMin = SS_OB(kodSkl_KNPZUS, 'B', pRobSkladniki);
					}
				}

				kpwsL = null;
				znaleziono = false;
				// stopNetto takes the first "U" row of type "O3" with table number 15. It stays 0
				// if no row matches.
				for (int i = 0; i < pRobSkladniki.Rows.Count && !znaleziono; i++)
				{
					kpwsL = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(pRobSkladniki.Rows[i]);
					if (kpwsL.kodSkPl.Substring(0, 1) == "U")
					{
						XSlSkPl suszSkladnik = XSlSkPl.DajObiekt(kpwsL.kodSkPl);
						if (suszSkladnik != null && suszSkladnik.typSkPl == "O3" && suszSkladnik.nrTablicyKP == 15)
						{
							stopNetto = kpwsL.wartoscLP.Value;
							znaleziono = true;
						}
					}
				}

			}

			// This first estimate depends on the Par1/Par2 pair, and the loop below refines it.
			// Any pair other than the three named ones, including values other than "T"/"N", uses
			// the last branch.
			if (par1 == "N" && par2 == "N")
			{
				wyn = pWartPocz;
			}
			else if (par1 == "T" && par2 == "N")
			{
				// Example: net 1000, pp 10, ppDecKUP 0 gives 1000*100/90 = 1111.11…
				wyn = pWartPocz * 100 / (100 - pp) * 100 / (100 - ppDecKUP);
			}
			else if (par1 == "N" && par2 == "T")
			{
				// Example for type 'B': net 880 with pka 12 gives 880*100/88 = 1000.
				if (typKUP == 'B' || (typKUP == 'S' && par3 == "N"))
					wyn = pWartPocz * 100 / (100 - pka);
				else if (typKUP == 'P')
					wyn = pWartPocz * 100 / (100 - pka * (100 - knp) / 100);
				else if (typKUP == 'S' && par3 == "T" && pka * (pWartPocz - pkupb) / 100 <= knpMin)
					wyn = pWartPocz;
				else
					wyn = (pWartPocz - knpMin - pka * pkupb / 100) * 100 / (100 - pka);
			}
			else
			{
				if (typKUP == 'B' || (typKUP == 'S' && par3 == "N"))
					wyn = pWartPocz * 100 / (100 - pp) * 100 / (100 - pka - ppDecKUP + stopNetto);
				else if (typKUP == 'P')
					wyn = pWartPocz * 100 / (100 - pp) * 100 / (100 - pka * (100 - knp) / (100 - ppDecKUP + stopNetto));
				else if (typKUP == 'S' && par3 == "T" && (pka - (100 - pp) * stopNetto / 100) * pWartPocz / 100 <= pka * pkupb / 100 + knpMin)
					wyn = pWartPocz * 100 / (100 - pp) * 100 / (100 - ppDecKUP + stopNetto);
				else
					wyn = (pWartPocz - knpMin - pka * pkupb / 100) * 100 / (100 - pp) * 100 / (100 - pka - ppDecKUP + stopNetto);
			}

			bool zgodnoscDone = false;
			bool? dodajOdejmij = null;
			decimal WI = 0;
			decimal IPP = 0;
			decimal KNP = 0;
			decimal KNPZUS = 0;
			decimal WN = 0;

			// Each pass recomputes the deductions for the current gross wyn and compares the
			// resulting net WN with the target. The first mismatch fixes the direction of the 0.01
			// steps. The loop ends on a match within 0.005, or at the first step where WN crosses
			// to the other side of the target.
			while (!zgodnoscDone)
			{
				WI = 0;
				KNP = 0;
				KNPZUS = 0;

				//WYNAGR BRUTTO NETTO
				if (par1 == "T")
				{
					// The second part is taken from the amount left after the first part, so the
					// two rates compound rather than add.
					WI = System.Math.Round(wyn * pp/100, 2);
					WI +=System.Math.Round((wyn-WI) * ppDecKUP / 100, 2);
				}
				if (par2 == "T")
				{
					if (typKUP == 'P')
					{
						// For type 'P', pkupb is recomputed on each pass from the current gross
						// amount, so the cost follows the estimate.
						pkupb =  wyn * (100 - pp) *  knp / 10000;
					}
					// Rounded to whole units with Math.Round's default to-even rounding, and
					// floored at 0.
					KNP = System.Math.Round(wyn * (100 - pp) / 100 - pkupb, 0);
					if (KNP < 0)
						KNP = 0;
					// The knpMin and stopNetto parts are subtracted before rounding, and a
					// negative result becomes 0.
					KNPZUS = System.Math.Round(pka * KNP / 100 - knpMin - stopNetto * (100 - pp) * wyn / 10000, 0);
					if (KNPZUS < 0) KNPZUS = 0;
				}
				WN = wyn - WI - KNPZUS;

				zgodnoscDone = System.Math.Abs(WN - pWartPocz) < 0.005M;

				if (!zgodnoscDone)
				{
					if (WN < pWartPocz)
					{
						if (dodajOdejmij == null)
						{
							dodajOdejmij = false;
							wyn = wyn + 0.01M;
						}
						else if (dodajOdejmij == true)
							zgodnoscDone = true;
						else
							wyn = wyn + 0.01M;
					}
					else
					{
						if (dodajOdejmij == null)
						{
							dodajOdejmij = true;
							wyn = wyn - 0.01M;
						}
						else if (dodajOdejmij == false)
							zgodnoscDone = true;
						else
							wyn = wyn - 0.01M;
					}
				}
			} //while (!zgodnoscDone)

			wynNet = wyn;
			// Rounded to two places away from zero before the algorithm's own rounding. Unlike
			// algorithms 16 and 17, the result is not negated.
			wynPoOkr = System.Math.Round(wynNet, 2, MidpointRounding.AwayFromZero);
			wynPoOkr = KPAlg_ZaokrWyniku(alg.kodSkladn, wynPoOkr);

			return wynPoOkr;
		}


		//algorytm 20 -- Zasilek za czas choroby pracownika 
		public decimal KPAlgorytm20_Oblicz(int pIdAlgorytmu, decimal pWartPocz, KPWyplatySkladniki pKPWS, DateTime pDataWyplaty, decimal pWartWaga, DataTable pRobSkladniki)
		{
			decimal result = 0;

			KPAlgorytmy alg = KPAlgorytmy.DajObiekt(pIdAlgorytmu);

			string sklOKZ = alg.wart_Par1;

			string par2 = alg.wart_Par2;
			// An empty Par2 becomes "-1". This selects a negated start value and enables the
			// correction branch below.
			if (par2.Length == 0) par2 = "-1";

			RokMiesiac okresObrach;
			// This is the month before the accounting month. January wraps to December of the
			// previous year, so month 3 gives 2 and month 1 gives 12 of year-1.
			if (pKPWS.mcObrach > 1)
				okresObrach = new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value - 1);
			else
				okresObrach = new RokMiesiac((pKPWS.rokObrach.Value - 1), 12);

			// A negative current-list sum is clamped to 0, so it falls through to the
			// previous-month lookup.
			decimal sumaOKZmies=System.Math.Max(0, SS_OB(sklOKZ, 'B', pRobSkladniki));

			result = (par2 == "-1" ? - 1 : 1) * pWartPocz;
			
			// The previous month's value of this algorithm's own component is used only when the
			// current sum is 0.
			if (sumaOKZmies != 0)
			{
				result += sumaOKZmies;
			}
			else
			{
				result += SS_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, okresObrach, alg.kodSkladn, 'B', 0);
			}

			// A negative result with "-1" is returned as 0. The negative remainder is moved onto
			// the stored row of the base component. Example: start 500, sum 300 gives -500+300 =
			// -200, so the method returns 0 and that row's values drop by 200.
			if (result < 0 && par2=="-1")
			{
				decimal temp=result;
				result = 0;

				// If no stored row exists for the base component, nothing is corrected and the
				// negative remainder is dropped.
				KPWyplatySkladniki oper = KPWyplatySkladniki.DajObiekt(pKPWS.okresO.Value, pKPWS.rejestrLP.Value, pKPWS.rokObrach.Value, pKPWS.mcObrach.Value,
							pKPWS.nrListy.Value, pKPWS.nrEwid.Value, pKPWS.nrUmowy, alg.kodSklPodstawy);

				if (oper != null)
				{
					oper.wartoscLP = oper.wartoscLP + temp;
					oper.wartoscBilansowa = oper.wartoscBilansowa + temp;
					oper.wartoscWalutyLP = oper.wartoscWalutyLP + temp;
					// The row is marked with stage "0", the current login and the time, saved, and
					// recorded in the stage-30 report with the correction amount.
					oper.pochodzenieEtap = "0";
					oper.oper = upr.Login;
					oper.dataCzas = DateTime.Now;
					oper.Modyfikuj();

					KPLPRaport_Zapisz(pKPWS.rejestrLP.Value, pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, pKPWS.nrListy.Value, 30, 
						"Dokonano korekty raty", pKPWS.nrEwid.Value, temp);
				}
			}

			return result;
		}

		

		//etap 30 Sprawdzenie list
		public void KPLPEtap30_Start(char pRejestr, int pOkres, int pRok, int pMiesiac, int pNrListy, DateTime pDataWyplaty, IWin32Window oknoRodzica)
		{
			// The dialog cannot be cancelled. Its logic delegate runs KPLPEtap30_Ster with the
			// dialog's reporter and returns null.
			RaportPostepuDialog rpd = new RaportPostepuDialog();
			rpd.InformacjaFormat = "Sprawdzenie list płac (wykonano kroków: {1} z {2})";
			rpd.Text = "Sprawdzenie list płac";
			rpd.InformacjaPoczatkowa = "Sprawdzenia list płac, proszę czekać...";
			rpd.MoznaAnulowac = false;
			rpd.Logika = delegate(IRaportPostepu reporter)
			{
				KPLPEtap30_Ster(pRejestr, pOkres, pRok, pMiesiac, pNrListy, pDataWyplaty, reporter);
				return null;
			};

			rpd.ShowDialog(oknoRodzica);
			// An Abort result means the logic failed, and the error held in rpd.Blad is shown. The
			// dialog is disposed in both cases.
			if (rpd.DialogResult == DialogResult.Abort)
			{
				OknaDialogowe.ErrorSzablon("Wystąpił bład podczas sprawdzania list płac.", 
					"Sprawdzenie list płac", rpd.Blad);
			}
			rpd.Dispose();
		}

		public void KPLPEtap30_Ster(char pRejestr, int pOkres, int pRok, int pMiesiac, int pNrListy, DateTime pDataWyplaty, IRaportPostepu raporter)
		{
			KPWyplatyRejestr rej= KPWyplatyRejestr.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy);
			// A list past stage 30 or with a closing operator is refused. In this and the other
			// refusal cases, no progress is reported.
			if (Convert.ToInt32(rej.etap) > 30 || rej.operZamyka.Length>0)
				OknaDialogowe.ErrorSzablon("Lista zostala juz wypłacona");
			else if (XSlSkPl.DajMaxKolejnoscPotracania() == 0)
				OknaDialogowe.ErrorSzablon("Żaden składnik w słowniku płac nie ma wypełnionej kolejności potrącania");
			else
			{

				// GFSULGA must be defined, and the balance currency must be PLN, before any
				// employee is processed.
				string najAlimDochod = XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "GFSULGA");
				if (najAlimDochod == null)
					MessageBox.Show("Brak definicji parametru 'GFSULGA'", "Brak parametrów", MessageBoxButtons.OK, MessageBoxIcon.Error);
				else if (XFirmaCechy.DajWaluteBilansowa(pOkres) != "PLN")
					MessageBox.Show("Przeliczenie dla waluty bilansowej innej niż PLN jest niemożliwe", "Waluta bilansowa", MessageBoxButtons.OK, MessageBoxIcon.Error);
				else
				{

				// The connection stays open for the whole loop over employees and is closed
				// afterwards, also when an exception occurs in the loop.
				DataTable robWyplOsoby = KPWyplatyOsoby.DajWiersze(pOkres, pRejestr, pRok, pMiesiac, pNrListy);

				//Raport postepu dla pracy z bazami
				if (raporter != null)
				{
					// The reporter is told the employee count first and then moves one step per
					// employee.
					raporter.RaportPoczatekPracy(robWyplOsoby.Rows.Count);
				}
				upr.DajDostepBd().OtworzPolaczenie();
				try
				{
				for (int i = 0; i < robWyplOsoby.Rows.Count; i++)
				{
					KPWyplatyOsoby kpwo = KPWyplatyOsoby.DataRow2KPWyplatyOsoby(robWyplOsoby.Rows[i]);

					// Works out the amounts free from deductions for one employee and contract,
					// using that employee's contract type, base flag and payout contract number.
					KPLPEtap30_KwotyWolneOdPotr(pRejestr, pOkres, pRok, pMiesiac, pNrListy, kpwo.nrEwid.Value, kpwo.typUmowy.Value, kpwo.podsDodat.Value, pDataWyplaty, kpwo.nrUmowyWyplaty);

					//Raport postepu dla pracy z bazami
					if (raporter != null)
					{
						raporter.RaportPostep(1);
					}
				}
				}
				finally
				{
					upr.DajDostepBd().ZamknijPolaczenie();
				}
				// End of work is reported only when the loop finishes without an exception.
				if (raporter != null)
				{
					raporter.RaportKoniecPracy();
				}
			}
		}
		}
    }
}
