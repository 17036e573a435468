/*
 * Computes the value of a payroll component for three kinds of algorithm, each set up by a
 * KPAlgorytmy record loaded by id. All three start from pWartPocz when sklPodstawyJestMnoznikiem
 * is set, or from 1 otherwise. They then scale that start, multiply by pWartWaga and round through
 * KPAlg_ZaokrWyniku using the component code. Algorithm 1 scales by a monthly minimum from the
 * limit dictionaries. Algorithms 2 and 3 build a base from the working component table and
 * archived lists, chosen by sposobSumowania and iloscMcyWstecz, apply it as a percentage, and can
 * run two result controls.
 */
using System;
using System.Data;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.Typy;
using Infra.XInfra;

namespace Infra.KP.ListaPlac
{
	public partial class CntrlListaPlac
	{        
		/// <summary>
		/// Result is start × optional limit × weight. With no limit configured it is just start ×
		/// weight, rounded for the component.
		/// </summary>
		public decimal KPAlgorytm1_Oblicz(int pIdAlgorytmu, decimal pWartPocz, KPWyplatySkladniki pKPWS, DateTime pDataWyplaty, decimal pWartWaga)
		{
			KPAlgorytmy aAlg = KPAlgorytmy.DajObiekt(pIdAlgorytmu);
			decimal aWynik;
			aWynik = 0;

			if (aAlg.sklPodstawyJestMnoznikiem.Value) aWynik = pWartPocz; else aWynik = 1; // Wartość mnożnika
			string aWalutaWyniku = XInfra.XSlSkPl.DajObiekt(aAlg.kodSkladn).syWaluty;

			int aMnoznikLimitId;
			// int.Parse throws on a null, non-numeric or out-of-range wart_Par1; any such value
			// becomes 0, which turns the limit step off.
			try { aMnoznikLimitId = int.Parse(aAlg.wart_Par1); }
			catch { aMnoznikLimitId = 0; }

			// The limit applies only when wart_Par2 is exactly "M" or "R", case-sensitive; any
			// other value leaves the multiplier unchanged.
			if (aMnoznikLimitId > 0)
				if (aAlg.wart_Par2 == "M")
				{
					// The header's kalendarzowo flag picks the date used to look up the monthly
					// limit. When it is unset, the payment date is used. When it is set, the last
					// day of the settlement month is used, built as the first of the next month
					// minus one day.
					if (!XInfra.XKPSlowniki.KPLimityNaglowki.DajObiekt(aMnoznikLimitId).kalendarzowo.Value) aWynik *= XInfra.XKPSlowniki.KPLimityMc.DajObiekt(aMnoznikLimitId, pDataWyplaty).minMc;
					else aWynik *= XInfra.XKPSlowniki.KPLimityMc.DajObiekt(aMnoznikLimitId, (new DateTime(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, 1).AddMonths(1)).AddDays(-1)).minMc;
				}
				else if (aAlg.wart_Par2 == "R")
					if (!XInfra.XKPSlowniki.KPLimityNaglowki.DajObiekt(aMnoznikLimitId).kalendarzowo.Value) aWynik *= XInfra.XKPSlowniki.KPLimityMc.DajObiekt(aMnoznikLimitId, new DateTime(pDataWyplaty.Year, 1, 1)).minMc;
					else aWynik *= XInfra.XKPSlowniki.KPLimityMc.DajObiekt(aMnoznikLimitId, new DateTime(pKPWS.rokObrach.Value, 1, 1).AddYears(1).AddDays(-1)).minMc;


			aWynik *= pWartWaga;

			aWynik = KPAlg_ZaokrWyniku(aAlg.kodSkladn, aWynik);
			return aWynik;
		}
		/// <summary>
		/// Result is start × (base / 100) × weight, then rounded. If sposobSumowania matches no
		/// branch, or iloscMcyWstecz is null so neither == 0 nor &gt; 0 holds, the base stays 0 and
		/// the result is 0.
		/// </summary>
		public decimal KPAlgorytm2_Oblicz(int pIdAlgorytmu, decimal pWartPocz, KPWyplatySkladniki pKPWS, DateTime pDataWyplaty, decimal pWartWaga, DataTable pRobSkladniki)
		{
			decimal aWynik;
			aWynik = 0;

			KPAlgorytmy aAlg = KPAlgorytmy.DajObiekt(pIdAlgorytmu);
			if (aAlg.sklPodstawyJestMnoznikiem.Value) aWynik = pWartPocz; else aWynik = 1; // Wartość mnożnika

			string aAlgParB = aAlg.wart_Par1;
			// Only the first character of wart_Par2 counts, so "T", "t" or "Tak" all set the flag.
			// When it is set, the SS_MO calls below omit the podstDodat argument.
			bool aAlgIncludeCurrApjMMRA = string.IsNullOrWhiteSpace(aAlg.wart_Par2) ? false : (aAlg.wart_Par2.Substring(0, 1).ToUpper() == "T");

			decimal aAlgBaza;
			aAlgBaza = 0;

			#region "Bieżący + poprzedni MC"
			// 'B' sums only the rows of the working table, with no archived months.
			if (aAlg.sposobSumowania.Value == 'B') aAlgBaza = SS_OB(aAlgParB, 'B', pRobSkladniki);
			else
				#region "Bieżący + systemowa lista ZUS"
				if (aAlg.sposobSumowania.Value == 'O' && aAlg.iloscMcyWstecz == 0)
				{
					aAlgBaza = SS_OB(aAlgParB, 'B', pRobSkladniki);
					if (aAlgIncludeCurrApjMMRA) aAlgBaza += SS_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), aAlgParB, 'B', pKPWS.nrListy.Value);
					else aAlgBaza += SS_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), aAlgParB, 'B', pKPWS.nrListy.Value, pKPWS.podstDodat.Value);
				}
				else
					#region "Tylko systemowa lista ZUS - start na bieżącym MC"
					if (aAlg.sposobSumowania.Value == 'O' && aAlg.iloscMcyWstecz > 0)
					{
						for (int i = 0; i < aAlg.iloscMcyWstecz.Value; i++)
						{
							// Months are counted back from the one before the settlement month,
							// shifted further by mcStartowyPrzesun. With mcObrach 2, shift 0: i=0
							// gives month 1 of the same year, and i=1 gives 0, which maps to month
							// 12 of the previous year. Only one year boundary is handled.
							int aMcIndex = pKPWS.mcObrach.Value - 1 - i - aAlg.mcStartowyPrzesun.Value;
							// Archived months pass list number 0, while the current-month call
							// above passes pKPWS.nrListy.
							if (aAlgIncludeCurrApjMMRA) aAlgBaza += SS_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(aMcIndex > 0 ? pKPWS.rokObrach.Value : pKPWS.rokObrach.Value - 1, aMcIndex > 0 ? aMcIndex : aMcIndex + 12), aAlgParB, 'B', 0);
							else aAlgBaza += SS_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(aMcIndex > 0 ? pKPWS.rokObrach.Value : pKPWS.rokObrach.Value - 1, aMcIndex > 0 ? aMcIndex : aMcIndex + 12), aAlgParB, 'B', 0, pKPWS.podstDodat.Value);
						}

					}
					#endregion
				#endregion
			#endregion
			
			#region "Tylko bieżąca lp"
			else if (aAlg.sposobSumowania.Value == 'W' && aAlg.iloscMcyWstecz == 0) aAlgBaza = SS_OB(aAlgParB, 'B', pRobSkladniki) + SS_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pDataWyplaty.Year, pDataWyplaty.Month), aAlgParB, 'B');
			#endregion

			#region "Tylko archiwalna lp"
			else if (aAlg.sposobSumowania.Value == 'W' && aAlg.iloscMcyWstecz > 0)
			{
				// Here the year of each back month comes from the payment date, not from
				// rokObrach.
				for (int i = 0; i < aAlg.iloscMcyWstecz.Value; i++)
				{
					int aMcIndex = pKPWS.mcObrach.Value - 1 - i - aAlg.mcStartowyPrzesun.Value;
					aAlgBaza += SS_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(aMcIndex > 0 ? pDataWyplaty.Year : pDataWyplaty.Year - 1, aMcIndex > 0 ? aMcIndex : aMcIndex + 12), aAlgParB, 'B');
				}

			}
			#endregion

			#region "Tylko ZUS (chorobowe)"
			else if (aAlg.sposobSumowania.Value == 'N' && aAlg.iloscMcyWstecz == 0)
			{
				aAlgBaza = SS_OB(aAlgParB, 'B', pRobSkladniki);
				// This case adds SS_MN for the due year and month (rokNalezny, mcNalezny), not the
				// settlement period.
				aAlgBaza += SS_MN(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokNalezny.Value, pKPWS.mcNalezny.Value), aAlgParB, 'B');
			}
			else
			#region "Tylko archiwalna lista ZUS"
			if (aAlg.sposobSumowania.Value == 'N' && aAlg.iloscMcyWstecz > 0)
			{
				for (int i = 0; i < aAlg.iloscMcyWstecz.Value; i++)
				{
					int aMcIndex = pKPWS.mcObrach.Value - 1 - i - aAlg.mcStartowyPrzesun.Value;
					// The month index is derived from mcObrach, but the year is taken from
					// rokNalezny.
					aAlgBaza += SS_MN(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(aMcIndex > 0 ? pKPWS.rokNalezny.Value : pKPWS.rokNalezny.Value - 1, aMcIndex > 0 ? aMcIndex : aMcIndex + 12), aAlgParB, 'B');
				}

			}
			#endregion
			#endregion

			// The base acts as a percentage. With start 20, base 3000 and weight 0.5: 20 × 30 =
			// 600, then × 0.5 = 300, before rounding.
			aWynik *= (aAlgBaza / 100);
			aWynik *= (pWartWaga);
			
			aWynik = KPAlg_ZaokrWyniku(aAlg.kodSkladn, aWynik);
			
			// Controls run only on a nonzero rounded result. Both receive aWynik by ref, so _S
			// sees whatever _T left, and their order matters.
			if (aAlg.kontrolujWynik.Value && aWynik != 0)
			{
				KPAlg_KontrolujWynik_T(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), pDataWyplaty, aAlg.kodSkladn, aAlg.okresKontrolny.Value, pKPWS.nrListy.Value, ref aWynik);
				KPAlg_KontrolujWynik_S(aAlg.sklZakresuWyniku, pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), pKPWS.nrListy.Value, ref aWynik, pRobSkladniki);
			}
			
			return aWynik;
		}
		
		/// <summary>
		/// Same flow and branches as KPAlgorytm2_Oblicz. The difference is that the working-table
		/// sum, the SK_MO calls and the current-month archive sum use the SK_ helpers instead of
		/// SS_.
		/// </summary>
		public decimal KPAlgorytm3_Oblicz(int pIdAlgorytmu, decimal pWartPocz, KPWyplatySkladniki pKPWS, DateTime pDataWyplaty, decimal pWartWaga, DataTable pRobSkladniki)
		{
			decimal aWynik;
			aWynik = 0;

			KPAlgorytmy aAlg = KPAlgorytmy.DajObiekt(pIdAlgorytmu);
			if (aAlg.sklPodstawyJestMnoznikiem.Value) aWynik = pWartPocz; else aWynik = 1; // Wartość mnożnika

			string aAlgParB = aAlg.wart_Par1;
			bool aAlgIncludeCurrApjMMRA = string.IsNullOrWhiteSpace(aAlg.wart_Par2) ? false : (aAlg.wart_Par2.Substring(0, 1).ToUpper() == "T");

			decimal aAlgBaza;
			aAlgBaza = 0;

			#region "Bieżący + poprzedni MC"
			// SK_OB takes the place of SS_OB when reading the working table.
			if (aAlg.sposobSumowania.Value == 'B') aAlgBaza = SK_OB(aAlgParB, 'B', pRobSkladniki);
			else
				#region "Bieżący + systemowa lista ZUS"
				if (aAlg.sposobSumowania.Value == 'O' && aAlg.iloscMcyWstecz == 0)
				{
					aAlgBaza = SK_OB(aAlgParB, 'B', pRobSkladniki);
					if (aAlgIncludeCurrApjMMRA) aAlgBaza += SK_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), aAlgParB, 'B', pKPWS.nrListy.Value);
					else aAlgBaza += SK_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), aAlgParB, 'B', pKPWS.nrListy.Value, pKPWS.podstDodat.Value);
				}
				else
					#region "Tylko systemowa lista ZUS - start na bieżącym MC"
					if (aAlg.sposobSumowania.Value == 'O' && aAlg.iloscMcyWstecz > 0)
					{
						for (int i = 0; i < aAlg.iloscMcyWstecz.Value; i++)
						{
							int aMcIndex = pKPWS.mcObrach.Value - 1 - i - aAlg.mcStartowyPrzesun.Value;
							if (aAlgIncludeCurrApjMMRA) aAlgBaza += SK_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(aMcIndex > 0 ? pKPWS.rokObrach.Value : pKPWS.rokObrach.Value - 1, aMcIndex > 0 ? aMcIndex : aMcIndex + 12), aAlgParB, 'B', 0);
							else aAlgBaza += SK_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(aMcIndex > 0 ? pKPWS.rokObrach.Value : pKPWS.rokObrach.Value - 1, aMcIndex > 0 ? aMcIndex : aMcIndex + 12), aAlgParB, 'B', 0, pKPWS.podstDodat.Value);
						}
					}
					#endregion
				#endregion
			#endregion

			#region "Tylko bieżąca lp"
			else if (aAlg.sposobSumowania.Value == 'W' && aAlg.iloscMcyWstecz == 0) aAlgBaza = SK_OB(aAlgParB, 'B', pRobSkladniki) + SK_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pDataWyplaty.Year, pDataWyplaty.Month), aAlgParB, 'B');
			#endregion

			#region "Tylko archiwalna lp"
			else if (aAlg.sposobSumowania.Value == 'W' && aAlg.iloscMcyWstecz > 0)
			{
				for (int i = 0; i < aAlg.iloscMcyWstecz.Value; i++)
				{
					int aMcIndex = pKPWS.mcObrach.Value - 1 - i - aAlg.mcStartowyPrzesun.Value;
					// Unlike the current-month 'W' branch above, this archived loop sums with
					// SS_MK.
					aAlgBaza += SS_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value,
						new RokMiesiac(aMcIndex > 0 ? pDataWyplaty.Year : pDataWyplaty.Year - 1, aMcIndex > 0 ? aMcIndex : aMcIndex + 12),
						aAlgParB, 'B');
				}

			}
			#endregion

			#region "Tylko ZUS (chorobowe)"
			else if (aAlg.sposobSumowania.Value == 'N' && aAlg.iloscMcyWstecz == 0)
			{
				aAlgBaza = SK_OB(aAlgParB, 'B', pRobSkladniki);
				// The working-table part uses SK_OB, while the due-month part uses SS_MN, as in
				// algorithm 2.
				aAlgBaza += SS_MN(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokNalezny.Value, pKPWS.mcNalezny.Value), aAlgParB, 'B');
			}
			else
			#region "Tylko archiwalna lista ZUS"
			if (aAlg.sposobSumowania.Value == 'N' && aAlg.iloscMcyWstecz > 0)
			{
				for (int i = 0; i < aAlg.iloscMcyWstecz.Value; i++)
				{
					int aMcIndex = pKPWS.mcObrach.Value - 1 - i - aAlg.mcStartowyPrzesun.Value;
					aAlgBaza += SS_MN(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(aMcIndex > 0 ? pKPWS.rokNalezny.Value : pKPWS.rokNalezny.Value - 1, aMcIndex > 0 ? aMcIndex : aMcIndex + 12), aAlgParB, 'B');
				}

			}
			#endregion
			#endregion

			// The base is applied as a percentage, then the weight, with the same arithmetic as
			// algorithm 2.
			aWynik *= (aAlgBaza / 100);
			aWynik *= (pWartWaga);

			aWynik = KPAlg_ZaokrWyniku(aAlg.kodSkladn, aWynik);

			// The same two controls run as in algorithm 2, in the same order, and only when the
			// result is nonzero.
			if (aAlg.kontrolujWynik.Value && aWynik != 0)
			{
				KPAlg_KontrolujWynik_T(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), pDataWyplaty, aAlg.kodSkladn, aAlg.okresKontrolny.Value, pKPWS.nrListy.Value, ref aWynik);
				KPAlg_KontrolujWynik_S(aAlg.sklZakresuWyniku, pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), pKPWS.nrListy.Value, ref aWynik, pRobSkladniki);
			}

			return aWynik;
		}

	}
}
