/*
 * Computes payroll component values for algorithms 11, 12 and 14, plus a helper that derives the
 * income base for a PIT relief. Each KPAlgorytmNN_Oblicz loads its definition with
 * KPAlgorytmy.DajObiekt and reads its settings from wart_Par1 onward. It gathers amounts from the
 * working component table robSkladniki and from stored payroll data through the SP_, SS_ and SK_
 * helpers, scales by pWartPocz and pWartWaga, and rounds through KPAlg_ZaokrWyniku keyed by
 * kodSkladn. Algorithms 11 and 14 then call KPAlg_KontrolujWynik_T and afterwards
 * KPAlg_KontrolujWynik_S, both by ref, when the definition enables result control and the result
 * is nonzero. Algorithm 14 also appends trace lines to a text log and may add or rewrite an
 * overage row in robSkladniki, so the caller's table changes as well as the return value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Linq;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPPLA;
using Infra.KP.Slowniki;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra.XKPSlowniki;
using Infra.KP.ListaPlac;

namespace Infra.KP.ListaPlac
{
	public partial class CntrlListaPlac
	{
		#region RODZE PRZYCHODOW

		/// <summary>
		/// Returns the relief base. It is either the stored SPITUKS1 value, or the wage code plus
		/// the optional second code, each taken from SP_MK and, when a table is given, SP_OB, minus
		/// the two exempt PIT components and the ZUS components listed in skladnikiZUS.
		/// skladnikiZUS must not be null; an empty array subtracts nothing. Example: SP_MK 4000 +
		/// SP_OB 1000, no second code, SPIT0261 200, SPIT04R 100, ZUS 685 gives 4015.
		/// </summary>
		private decimal WyliczPrzychodDoUlgi(DataTable robSkladniki, int nrEwid, Char pRejestr, RokMiesiac pRokMiesiacWyplaty, String vKodWynagr, String vKodPrAutor, Typy.KodOpis[] skladnikiZUS)
		{
			//wartosc pozycji 'PIT przychód podlegający zwolnieniu z PDOP (podstawa ulgi) '
			//	z pozycji 'Podstawa ulgi z PIT. Wymiar PIT' (Szablon 1026)
			if (robSkladniki != null)
			{
				// A SPITUKS1 row already on the list short-circuits the whole calculation, and
				// only the first such row is used.
				DataRow r = robSkladniki.Rows.Cast<DataRow>().Where(x => (String)x["KodSkPl"] == "SPITUKS1").FirstOrDefault();
				if (r != null)
					return (Decimal)r["WartoscBilansowa"];
			}

			decimal vKwotaOdpowiedniejStawki = SP_MK(nrEwid, pRejestr, pRokMiesiacWyplaty, vKodWynagr);
			// Without a table only the SP_MK part of each code counts.
			decimal vKwotaOdpowiedniejStawkiObecnychListach = robSkladniki != null ? SP_OB(vKodWynagr, robSkladniki) : 0;
			decimal vKwotaOdpowiedniejStawki2 = 0;
			decimal vKwotaOdpowiedniejStawkiObecnychListach2 = 0;
			if (!String.IsNullOrEmpty(vKodPrAutor))
			{
				vKwotaOdpowiedniejStawki2 = SP_MK(nrEwid, pRejestr, pRokMiesiacWyplaty, vKodPrAutor);
				vKwotaOdpowiedniejStawkiObecnychListach2 = robSkladniki != null ? SP_OB(vKodPrAutor, robSkladniki) : 0;
			}

			var wynik =
			 (
			vKwotaOdpowiedniejStawki + vKwotaOdpowiedniejStawkiObecnychListach
			 + vKwotaOdpowiedniejStawki2 + vKwotaOdpowiedniejStawkiObecnychListach2
			 )
			 - SS_MK(nrEwid, pRejestr, pRokMiesiacWyplaty, "SPIT0261", 'B') //SPIT0261 - Dodatki do wynagrodzeń podlegające zwolnieniu z podatku dochodowego + 
			 - SS_MK(nrEwid, pRejestr, pRokMiesiacWyplaty, "SPIT04R", 'B') //SPIT04R - Dodatki do wynagrodzeń uzależnione od okresu zatrudnienia podlegające zwolnieniu z podatku dochodowego
			 ;

			// Every ZUS code is read for the same employee, register and payment month as the
			// amounts above it.
			Decimal skladkiZUSAutora = 0;
			foreach (var s in skladnikiZUS)
				skladkiZUSAutora += SS_MK(nrEwid, pRejestr, pRokMiesiacWyplaty, s.Kod, 'B');

			wynik -= skladkiZUSAutora;
			return wynik;
		}
		#endregion

		#region ALGORYTMY LP

		/// <summary>
		/// wart_Par1 names the income kind and the SP_OB source. Par2 is the cap component, Par3 is
		/// added to the base, Par4 is an offset used only in the multi-contract case, Par5 and Par6
		/// are deducted from the result, and Par7 gives the decimal places for rounding the base.
		/// Par2 to Par7 must not be null, because their Length is read.
		/// </summary>
		public decimal KPAlgorytm11_Oblicz(Int32 pIdAlgorytmu, Decimal pWartPocz, KPWyplatySkladniki pKPWS, System.Data.DataTable robSkladniki, decimal pWartWaga, DateTime pDataWyplaty)
		{
			decimal wynik = 1;
			var vKPAlg = KPAlgorytmy.DajObiekt(pIdAlgorytmu);
			if (vKPAlg.sklPodstawyJestMnoznikiem.Value)
				wynik = pWartPocz;

			var vSR = KPSlRodzPrzy.DajObiekt(vKPAlg.wart_Par1);

			decimal pIlePotraconoNaZus = 0;
			bool jestWieleUmowStudenta = false;
			// The check runs only for tax type 'Z' and a first row with TypUmowy "2". Employee,
			// contract and type are taken from that first row, and the helper also reports through
			// pIlePotraconoNaZus an amount used in the else branch.
			if (vSR.typPodatku.Value == 'Z'
				&& robSkladniki.Rows.Count > 0
				&& robSkladniki.Rows[0]["TypUmowy"].ToString() == "2")
			{
				jestWieleUmowStudenta = CntrlKPPla.KP_SPR_CzyPIT0(
					int.Parse(robSkladniki.Rows[0]["NrEwid"].ToString()),
					robSkladniki.Rows[0]["TypUmowy"].ToString()[0],
					robSkladniki.Rows[0]["NrUmowy"].ToString(),
					pDataWyplaty,
					out pIlePotraconoNaZus);
			}

			decimal vS_OB = SP_OB(vKPAlg.wart_Par1, robSkladniki), vS_OB_Max = 0;
			if (vKPAlg.wart_Par2.Length > 0)
			{
				vS_OB_Max = SS_OB(vKPAlg.wart_Par2, 'B', robSkladniki);
			}
			decimal vSK_OB_EntPr = 0;
			if (vKPAlg.wart_Par3.Length > 0)
			{
				vSK_OB_EntPr = SK_OB(vKPAlg.wart_Par3, 'B', robSkladniki);
			}
			decimal vSK_OB_PomOdl = 0;
			if (vKPAlg.wart_Par4.Length > 0)
			{
				vSK_OB_PomOdl = SK_OB(vKPAlg.wart_Par4, 'B', robSkladniki);
			}
			decimal vSK_OB_WartPotr = 0;
			if (vKPAlg.wart_Par5.Length > 0)
			{
				vSK_OB_WartPotr = SK_OB(vKPAlg.wart_Par5, 'B', robSkladniki);
			}

			decimal vSK_OB_PDOP = 0;
			if (vKPAlg.wart_Par6.Length > 0)
			{
				vSK_OB_PDOP = SK_OB(vKPAlg.wart_Par6, 'B', robSkladniki);
			}
			int vIleCyfr = 0;
			if (vKPAlg.wart_Par7.Length > 0)
			{
				// Par7 must be a non-negative integer string. int.Parse throws otherwise, and
				// Math.Round(decimal, int) accepts only 0 to 28 places.
				vIleCyfr = int.Parse(vKPAlg.wart_Par7);
			}
			if (!jestWieleUmowStudenta)
			{
				// The cap is limited to the base plus Par3, so subtracting it never drives the
				// base below zero. An empty Par2 leaves the cap at 0, and the whole base counts.
				vS_OB_Max = Math.Min(vS_OB + vSK_OB_EntPr, vS_OB_Max);

				vSK_OB_PomOdl = 0;

				// Example: pWartPocz 9, base 1000, Par3 0, cap 200 gives Round(800) = 800 and 9 *
				// 800 / 100 = 72. Math.Round on decimal rounds a midpoint to even.
				wynik = pWartPocz * Math.Round((vS_OB - vS_OB_Max + vSK_OB_EntPr), vIleCyfr) / 100;
				// Math.Min(wynik, ...) caps each deduction at the current result, so after both
				// lines the result is never negative. A negative wynik becomes 0.
				wynik = wynik - Math.Min(wynik, Math.Abs(vSK_OB_WartPotr));
				wynik = wynik - Math.Min(wynik, Math.Abs(vSK_OB_PDOP));
			}
			else
			{
				vS_OB_Max = 0;

				// The Par4 offset cannot exceed the amount the helper reported.
				vSK_OB_PomOdl = Math.Min(vSK_OB_PomOdl, pIlePotraconoNaZus);

				// Example: base 1000, offset 300, Par3 0 gives 700. A base at or below the offset
				// gives 0.
				decimal PodstteRealneCzyZerowe = (vS_OB <= vSK_OB_PomOdl) ?
						0 : Math.Max(vS_OB - vSK_OB_PomOdl + vSK_OB_EntPr, 0);

				wynik = pWartPocz * Math.Round(
						PodstteRealneCzyZerowe,
						vIleCyfr) / 100;
				// The Par5 deduction is capped at the result, so a nonnegative result stays
				// nonnegative.
				vSK_OB_WartPotr = Math.Min(wynik, Math.Abs(vSK_OB_WartPotr));
				wynik = wynik - vSK_OB_WartPotr;
			}

			wynik *= pWartWaga;

			wynik = KPAlg_ZaokrWyniku(vKPAlg.kodSkladn, wynik);

			// Control is skipped for a zero result. The T call runs before the S call, and each
			// may change wynik.
			if (vKPAlg.kontrolujWynik.Value && wynik != 0)
			{

				KPAlg_KontrolujWynik_T(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value,
					new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value),
					pDataWyplaty, vKPAlg.kodSkladn, vKPAlg.okresKontrolny.Value, pKPWS.nrListy.Value, ref wynik);

				KPAlg_KontrolujWynik_S(vKPAlg.sklZakresuWyniku, pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), pKPWS.nrListy.Value, ref wynik, robSkladniki);
			}

			return wynik;
		}

		/// <summary>
		/// Sums this year's stored tax records for the employee and register as income minus costs
		/// plus cost correction. wart_Par2 equal to "T" (any case) also subtracts ZUS
		/// contributions, and wart_Par3 equal to "T" then subtracts further deductions. Par3 is
		/// read only when Par2 is "T", and Par2 must be at least one character for Substring(0, 1).
		/// There is no result control.
		/// </summary>
		public decimal KPAlgorytm12_Oblicz(Int32 pIdAlgorytmu, Decimal pWartPocz, KPWyplatySkladniki pKPWS, DateTime pDataWyplaty, System.Data.DataTable robSkladniki, decimal pWartWaga)
		{
			decimal wynik = 0;

			var vKPAlg = KPAlgorytmy.DajObiekt(pIdAlgorytmu);
			var vSR = KPSlRodzPrzy.DajObiekt(vKPAlg.wart_Par1);
			var robP = KPPodatki.DajWszystko(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, pDataWyplaty.Year);

			// A nonempty Par1 selects records by income code. An empty Par1 selects register 'P'
			// records of tax type 'Z'.
			robP.Rows
					.Cast<DataRow>()
					.Select(r => KPPodatki.DataRow2KPPodatki(r))
					.Where(p =>
							(vKPAlg.wart_Par1.Length > 0 && p.kodPrzych == vKPAlg.wart_Par1)
							|| (vKPAlg.wart_Par1.Length == 0 && p.rejestrLp.Value == 'P' && p.typPodatku.Value == 'Z')
					)
			.ToList()
			.ForEach(p =>
			{
				// Example: income 5000, costs 250, correction 0, ZUS 685.5 with Par2 "T" and Par3
				// "N" gives 4064.5. Each matching record adds its own amount.
				wynik +=
				(
						p.przychod.Value
						- p.kosztyUzyskania.Value
						+ p.kosztyKorekta.Value
				);

				if (vKPAlg.wart_Par2.Substring(0, 1).ToUpper() == "T")
				{
					wynik -= p.skladkiZUS.Value;

					if (vKPAlg.wart_Par3.Substring(0, 1).ToUpper() == "T")
					{
						wynik -= p.sumaOdliczOdPrzych.Value;
					}
				}
			});

			// Unlike algorithms 11 and 14, the starting value multiplies the sum only when the
			// flag is set. Otherwise the sum stands unscaled.
			if (vKPAlg.sklPodstawyJestMnoznikiem.Value)
				wynik = pWartPocz * wynik;

			wynik *= pWartWaga;

			wynik = KPAlg_ZaokrWyniku(vKPAlg.kodSkladn, wynik);

			return wynik;
		}

		public decimal KPAlgorytm14_Oblicz(Int32 pIdAlgorytmu, Decimal pWartPocz, KPWyplatySkladniki pKPWS, DateTime pDataWyplaty, decimal pWartWaga, DataTable robSkladniki)
		{
			// The log is deleted once it passes 10,000,000 bytes, so the next append starts a new
			// file.
			var logFile = new FileInfo(@"c:\temp\LogAlgorytm14.txt");
			if (logFile.Exists && logFile.Length > 10_000_000)
				logFile.Delete();

			decimal wynik = 1;
			var vKPAlg = KPAlgorytmy.DajObiekt(pIdAlgorytmu);

			if (vKPAlg.sklPodstawyJestMnoznikiem.Value)
				wynik = pWartPocz;

			// Every log write sits in its own try with an empty catch, so a failed write never
			// stops the calculation.
			try { File.AppendAllText(@"c:\temp\LogAlgorytm14.txt", String.Concat(Environment.NewLine, DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss")
				, " NrEwid=", pKPWS.nrEwid.Value.ToString()
				, " RodzSkladki=", pKPWS.kodSkPl
				, " WartPocz=", pWartPocz.ToString()
				, " Mies/RokObrach=", pKPWS.mcObrach.ToString(), "/", pKPWS.rokObrach.ToString()
				, " DataWyplaty=", pDataWyplaty.ToString("yyyy-MM-dd")
				, " NrListy=", pKPWS.nrListy.Value.ToString()
				, Environment.NewLine));
			} catch { }

			var vR = KPWyplatyRejestr.DajObiektBezOkresu(pKPWS.rejestrLP.Value, pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, pKPWS.nrListy.Value);

			int vEtap = 0;
			// A missing register or a non-numeric etap yields stage 0, which skips the
			// SK_LP_PodstDodat term below.
			try { if (vR != null) vEtap = int.Parse(vR.etap); else vEtap = 0; }
			catch { vEtap = 0; }

			decimal vS_OB = SK_OB(vKPAlg.wart_Par1, 'B', robSkladniki);

			try { File.AppendAllText(@"c:\temp\LogAlgorytm14.txt", "                     Klucz podstawy wymiaru składki="
				+ vKPAlg.wart_Par1
				+ " Składnik przekr. 30-krotności=" + vKPAlg.wart_Par2
				+ " Etap listy=" + pKPWS.pochodzenieEtap
				+ Environment.NewLine
				+ "                     Podstawa składki bieżącej listy="
				+ vS_OB.ToString("n2")
				+ Environment.NewLine
				);
			} catch { }

			// This uses the calendar month of the payment date, while most list lookups use the
			// accounting year and month.
			decimal vSK_MK = SK_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pDataWyplaty.Year, pDataWyplaty.Month), vKPAlg.wart_Par1, 'B'),
				vSK_MKoper = 0;

			var jestWieleUmowIlistReal = false;
			// The rows come from register 'C' for the accounting month and list. More than one row
			// marks several contracts on this list.
			var robWylistaniaWieleUmow = KPWyplatyOsoby.DajWierszeRejestrRokMcNrEwidNrListy('C', pKPWS.rokObrach.Value,
				pKPWS.mcObrach.Value,
				pKPWS.nrEwid.Value,
				pKPWS.nrListy.Value
				);

			// czy mam wypłaty na więcej niż 1 umowę
			jestWieleUmowIlistReal = (robWylistaniaWieleUmow != null) && (robWylistaniaWieleUmow.Rows.Count > 1);

			if (vEtap >= 20)
				vSK_MKoper = SK_LP_PodstDodat(pKPWS.nrEwid.Value,
						pKPWS.rejestrLP.Value,
						new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value),
						pKPWS.nrListy.Value,
						vKPAlg.wart_Par1
						, 'B', pKPWS.podstDodat.Value);

			// Example: month 3000, operation part 500, this list 2000 gives 4500. With several
			// contracts the next block replaces this with the month value alone.
			decimal vPodstawaNarMcNal = vSK_MK - vSK_MKoper + vS_OB;

			try { File.AppendAllText(@"c:\temp\LogAlgorytm14.txt", "                     Podstawa narastająca z rejestru="
				+ pKPWS.rejestrLP.Value + " za m-c wypłaty=" + vPodstawaNarMcNal.ToString("n2")
				+ Environment.NewLine
				);
			} catch { }

			if (jestWieleUmowIlistReal)
			{
				vPodstawaNarMcNal = vSK_MK;
				try { File.AppendAllText(@"c:\temp\LogAlgorytm14.txt", "                     Podstawa narastająca po kor.(wieleUmowRejC)="
				+ vPodstawaNarMcNal.ToString("n2")
				+ Environment.NewLine
				);
				} catch { }
			}

			decimal vPrzekr = 0;

			decimal vTetAutor = 0;
			string syskPl = XSlSkPl.DajObiekt(vKPAlg.kodSklPodstawy).typSkPl;

			// vC is true only when a GFOBL parameter exists for Par1 and the base component type
			// is not O1, O2 or O4. It chooses between the plain percentage and the cumulative,
			// capped calculation.
			bool vC = Infra.XInfra.XKP.Dziedzinowa.KPParGlob.CzyIstnieje('S', "GFOBL", vKPAlg.wart_Par1) && syskPl != "O1" && syskPl != "O2" && syskPl != "O4";
			var kupiczus = Infra.KP.Dziedzinowa.KPKUPiCUZUS.DajObiektNajmłodszyDlaUmoway(pKPWS.typUmowy.Value,
			pKPWS.nrEwid.Value,
			pKPWS.nrUmowy,
			"P", null, "");
			// The base and the other register's component amounts are gathered only for lists
			// whose contract has the same kodUbZUS as the current contract. Each list is counted
			// once, even when it has several rows, because its year, month and number are
			// remembered.
			if (vC)
			{
				if (pKPWS.rejestrLP.Value == 'P')
				{
					var robWylin = KPWyplatyOsoby.DajWierszeRejestrRokMcNrEwid('C', pDataWyplaty.Year, pDataWyplaty.Month, pKPWS.nrEwid.Value);
					var przetworzoneListy = new List<string>();

					foreach (DataRow r in robWylin.Rows)
					{
						var wr = KPWyplatyOsoby.DataRow2KPWyplatyOsoby(r);
						var idListy = new ListaIdentyfikator() { RokOb = wr.rokObrach.Value, McOb = wr.mcObrach.Value, NrListy = wr.nrListy.Value };
						if (przetworzoneListy.Contains(idListy.ToString()))
							continue;
						przetworzoneListy.Add(idListy.ToString());

						var kUP = KPKUPiC.DajObiekt(wr.typUmowy.Value, pKPWS.nrEwid.Value, wr.nrUmowyWyplaty);
						// Only contracts with statusZatrudn "P" are merged. A missing KPKUPiC
						// record skips the list.
						if (kUP != null && kUP.statusZatrudn == "P")
						{
							//Wspólne umowy o pracę
							var kupiczusCurrent = KPKUPiCUZUS
							.DajObiektNajmłodszyDlaUmoway(kUP.typUmowy,
							pKPWS.nrEwid.Value,
							kUP.nrUmowy,
							"P", null, "");

							if (kupiczus != null && kupiczusCurrent != null && kupiczus.kodUbZUS == kupiczusCurrent.kodUbZUS)
							{
								//tet24%
								vPodstawaNarMcNal += SK_LP(pKPWS.nrEwid.Value, 'C', new RokMiesiac(wr.rokObrach.Value, wr.mcObrach.Value), wr.nrListy.Value, vKPAlg.wart_Par1, 'B', "");
								//koszty autorskie (tetautorskie)
								vTetAutor += SS_LP(pKPWS.nrEwid.Value, 'C', new RokMiesiac(wr.rokObrach.Value, wr.mcObrach.Value), wr.nrListy.Value, pKPWS.kodSkPl, 'B');
							}
						}
					}
				}
				else if (pKPWS.rejestrLP.Value == 'C')
				{
					// From register 'C', the other register is read only when this payment's own
					// contract has statusZatrudn "P". For other registers nothing is added.
					var kUPwlkzus = KPKUPiC.DajObiekt(pKPWS.typUmowy.Value, pKPWS.nrEwid.Value, pKPWS.nrUmowyWyplaty);
					if (kUPwlkzus != null && kUPwlkzus.statusZatrudn == "P")
					{
						var robWyl = KPWyplatyOsoby.DajWierszeRejestrRokMcNrEwid('P', pDataWyplaty.Year, pDataWyplaty.Month, pKPWS.nrEwid.Value);
						var przetworzoneListy = new List<string>();

						foreach (DataRow r in robWyl.Rows)
						{
							var wr = KPWyplatyOsoby.DataRow2KPWyplatyOsoby(r);
							var idListy = new ListaIdentyfikator() { RokOb = wr.rokObrach.Value, McOb = wr.mcObrach.Value, NrListy = wr.nrListy.Value };
							if (przetworzoneListy.Contains(idListy.ToString()))
								continue;
							przetworzoneListy.Add(idListy.ToString());
							//Wspólne umowy o pracę
							//sprawdź ubezpieczenia
							var kupiczus2 = KPKUPiCUZUS.DajObiektNajmłodszyDlaUmoway(wr.typUmowy.Value,
								pKPWS.nrEwid.Value,
									wr.nrUmowyWyplaty,
									"P", null, "");
							if (kupiczus2 != null)
							{
								if (kupiczus != null && kupiczus.kodUbZUS == kupiczus2.kodUbZUS)
								{
									//tet24%
									vPodstawaNarMcNal += SK_LP(pKPWS.nrEwid.Value, 'P',
										new RokMiesiac(wr.rokObrach.Value, wr.mcObrach.Value), wr.nrListy.Value, vKPAlg.wart_Par1, 'B', "");
									//koszty autorskie (tetautorskie)
									vTetAutor += SS_LP(pKPWS.nrEwid.Value, 'P',
										new RokMiesiac(wr.rokObrach.Value, wr.mcObrach.Value), wr.nrListy.Value, pKPWS.kodSkPl, 'B');
								}
							}
						}
					}
				}
			}

			try { File.AppendAllText(@"c:\temp\LogAlgorytm14.txt", "                     Podstawa narastająca z rejestrów P i C za mc wyplaty="
				+ vPodstawaNarMcNal.ToString("n2")
				+ Environment.NewLine
				);
			} catch { }

			// The limit index stays 0 unless vC holds and the type is OE or OR. With 0, no year
			// sum is built and no statement override applies.
			int uSI = vC && (syskPl == "OE" || syskPl == "OR") ? 14 : 0; // 14 - indeks z listy Struktura_ubezpieczen
			var sumaWplTetUmZl = 0m;
			var p_tu = KPKOPOswiadczRok.DajObiekt(pKPWS.nrEwid.Value, '2', pDataWyplaty.Year);
			// Without a statement, or with tekst "0", the year sum covers both registers for Par1,
			// is corrected to this list's base, and adds every other distinct base key of the same
			// contribution type. Par1 is skipped there, so it is not counted twice.
			if ((p_tu == null || p_tu.tekst == "0") && uSI > 0)
			{
				sumaWplTetUmZl += SK_RK(pKPWS.nrEwid.Value, 'P', pDataWyplaty.Year, vKPAlg.wart_Par1, 'B');
				sumaWplTetUmZl += SK_RK(pKPWS.nrEwid.Value, 'C', pDataWyplaty.Year, vKPAlg.wart_Par1, 'B');
				sumaWplTetUmZl = sumaWplTetUmZl - vSK_MKoper + vS_OB;
				var robTS = KPSlTytUZUSDef.DajObiektyDlaTypuSkladki(syskPl);
				foreach (var ssPrzet in robTS.Select(k => k.kluczPodstawy).Distinct())
				{
					if (ssPrzet != vKPAlg.wart_Par1)
					{
						sumaWplTetUmZl += SK_RK(pKPWS.nrEwid.Value, 'P', pDataWyplaty.Year, ssPrzet, 'B');
						sumaWplTetUmZl += SK_RK(pKPWS.nrEwid.Value, 'C', pDataWyplaty.Year, ssPrzet, 'B');
					}
				}
			}

			decimal vHKO = 0;
			var vSlL = Infra.XInfra.XKPSlowniki.KPLimityRok.DajObiektNajnowszyDoDatyMinLP(uSI, new DateTime(pDataWyplaty.Year, pDataWyplaty.Month, 1));
			if(vSlL != null)
				vHKO = vSlL.maxRok;
			// The overage is never positive. Example: yearly limit 234720 against a sum of 240000
			// gives -5280, and a sum of 200000 gives 0. With no limit found it is 0.
			vPrzekr = vHKO > 0 ? Math.Min(vHKO - sumaWplTetUmZl, 0) : 0;
			// A statement other than "0" removes this list's whole base.
			if (p_tu != null && p_tu.tekst != "0" && uSI > 0)
			{
				vPrzekr = -vS_OB;
			}

			try { File.AppendAllText(@"c:\temp\LogAlgorytm14.txt", "                     Kwota przekroczenia 30-krotności="
				+ vPrzekr.ToString("n2")
				+ Environment.NewLine
				);
			} catch { }


			if (!vC)
			{
				// Example: 9.76 on a base of 5000 gives 488.
				wynik = pWartPocz * (vS_OB / 100);
				wynik *= pWartWaga;

				wynik = KPAlg_ZaokrWyniku(vKPAlg.kodSkladn, wynik);
			}
			else
			{
				// wynikAbs is the charge on this list's own base alone. It is the fallback when
				// the cumulative result differs by more than 0.01.
				var wynikAbs = pWartPocz * (vS_OB + vPrzekr) / 100;

				wynik = pWartPocz * (vPodstawaNarMcNal + vPrzekr) / 100;
				wynik *= pWartWaga;

				wynikAbs *= pWartWaga;

				try { File.AppendAllText(@"c:\temp\LogAlgorytm14.txt", "                     Podstawa skladki obniżona o kwotę przekrocz="
					+ (vPodstawaNarMcNal + vPrzekr).ToString("n2")
					+ Environment.NewLine
					+ "                     Składka należna za m-c wypłaty="
				+ wynik.ToString("n2")
				+ Environment.NewLine
				);
				} catch { }

				wynik = KPAlg_ZaokrWyniku(vKPAlg.kodSkladn, wynik);

				// The cumulative charge is reduced by what is already booked for the month and on
				// the other register, and this list's own value is added back.
				var vSSLPmk = SS_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pDataWyplaty.Year, pDataWyplaty.Month), vKPAlg.kodSkladn, 'B');

				decimal vSSLP = 0;
				// Type '1' reads this list's value with the podstDodat filter. Other types read 0
				// when several contracts share the list.
				if (pKPWS.typUmowy.Value == '1')
				{
					vSSLP = SS_LP(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), pKPWS.nrListy.Value, vKPAlg.kodSkladn, 'B', pKPWS.podstDodat.Value);
				}
				else
				{
					if (jestWieleUmowIlistReal)
					{
						vSSLP = 0;
					}
					else
					{
						vSSLP = SS_LP(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), pKPWS.nrListy.Value, vKPAlg.kodSkladn, 'B');
					}
				}
				// Example: cumulative 976, month 600, other register 100, this list 200 gives 976
				// - 500 = 476.
				wynik -= vSSLPmk + vTetAutor - vSSLP;

				try { File.AppendAllText(@"c:\temp\LogAlgorytm14.txt", "                     ssmk="
					+ vSSLPmk.ToString()
					+ " sslp=" + vSSLP.ToString()
					+ " Wartość składki drugi rejestr="
					+ vTetAutor.ToString()
					+ " Ret wynik=" + wynik.ToString("n2")
					+ Environment.NewLine
					);
				} catch { }


				// With a nonzero base, the constant is 0.01, so in the example above 476 against
				// 488 switches to 488. The comparison uses the unrounded wynikAbs.
				if (vS_OB != 0)
					if (Math.Abs(wynik - wynikAbs) > new decimal(1, 0, 0, false, 2))
					{
						wynik = wynikAbs;
						try { File.AppendAllText(@"c:\temp\LogAlgorytm14.txt", "                     WynikBO="
							+ wynikAbs.ToString()
							+ " Ret Wynik=" + wynik.ToString()
							+ " Różnica > 0,01 więc Ret wynik=" + wynik.ToString("n2")
							+ Environment.NewLine
						);
						} catch { }
					}
			}

			try { File.AppendAllText(@"c:\temp\LogAlgorytm14.txt", "                     Ret wynik przed zaokrągleniem i 'KontrolujWynik'="
				+ wynik.ToString("n2")
				+ Environment.NewLine
				);
			} catch { }

			// Rounding repeats here because the subtraction and the fallback produce new values.
			wynik = KPAlg_ZaokrWyniku(vKPAlg.kodSkladn, wynik);

			if (vKPAlg.kontrolujWynik.Value && wynik != 0)
			{
				KPAlg_KontrolujWynik_T(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value,
						new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value),
						pDataWyplaty,
						vKPAlg.kodSkladn,
						vKPAlg.okresKontrolny.Value,
						pKPWS.nrListy.Value,
						ref wynik);

				KPAlg_KontrolujWynik_S(
						vKPAlg.sklZakresuWyniku,
						pKPWS.nrEwid.Value,
						pKPWS.rejestrLP.Value,
						new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value),
						pKPWS.nrListy.Value,
						ref wynik, robSkladniki);
			}

			try { File.AppendAllText(@"c:\temp\LogAlgorytm14.txt", "                     Ret wynik po zaokrągleniu i 'KontrolujWynik'="
				+ wynik.ToString("n2")
				+ Environment.NewLine
				);
			} catch { }

			// An overage row is written to the working table only when the base was cut and Par2
			// names its component.
			if (vPrzekr < 0 && vKPAlg.wart_Par2.Length > 0)
			{
				bool jest = false;
				int jak = -1;
				// The loop stops at the first row matching period, register, list, employee,
				// contract, type and Par2.
				for (var ji = 0; ji < robSkladniki.Rows.Count && !jest; ji++)
				{
					var wrS = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(robSkladniki.Rows[ji]);
					// The match uses the accounting month, which a new row stores in both month
					// columns.
					if (wrS.okresO.Value == pKPWS.okresO.Value
						&& wrS.rejestrLP.Value == pKPWS.rejestrLP.Value
						&& wrS.rokObrach.Value == pKPWS.rokObrach.Value
						&& wrS.mcObrach.Value == pKPWS.mcObrach.Value
						&& wrS.nrListy.Value == pKPWS.nrListy.Value
						&& wrS.nrEwid.Value == pKPWS.nrEwid.Value
						&& wrS.nrUmowy == pKPWS.nrUmowy
						&& wrS.typUmowy.Value == pKPWS.typUmowy.Value
						&& wrS.kodSkPl == vKPAlg.wart_Par2
						)
					{
						jest = true;
						jak = ji;
					}
				}

				if (!jest)
				{
					var r = robSkladniki.NewRow();
					r["DataCzas"] = DateTime.Now;
					r["DniRobAbsencji"] = 0; r["GodzRobAbsencji"] = 0;

					// The new position id is one above the largest present. For ids 1, 4 and 7 it
					// is 8, and for an empty table it is 1. Every IdPozycjiLP must parse as an
					// int.
					int idMax = 0;
					for (int i = 0; i < robSkladniki.Rows.Count; i++)
					{
						var ix = int.Parse(robSkladniki.Rows[i]["IdPozycjiLP"].ToString());
						if (ix > idMax)
						{
							idMax = ix;
						}
					}
					idMax++;

					// The first day of the next month minus one day gives the accounting month's
					// length, for example 30 for a 30-day month.
					r["IdPozycjiLP"] = idMax; r["IloscDniPracy"] = new DateTime(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, 1).AddMonths(1).AddDays(-1).Day;
					r["IndeksK"] = pKPWS.indeksK.Value;
					r["KodSkPl"] = vKPAlg.wart_Par2; r["KolejnoscObliczania"] = XSlSkPl.DajObiekt(vKPAlg.wart_Par2).kolejnoscOblicz;
					r["KolejnoscPotracania"] = 0;
					r["KursDoWalutyBilansowej"] = 1;
					// A PLN list stores the overage at rate 1, and any other currency stores 0 and
					// 0. If the register lookup throws, the row is treated as PLN.
					try { if (KPWyplatyRejestr.DajObiekt(pKPWS.okresO.Value, pKPWS.rejestrLP.Value, pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, pKPWS.nrListy.Value).syWaluty == "PLN") { r["KursDoWalutyLp"] = 1; r["WartoscWalutyLP"] = vPrzekr; } else { r["KursDoWalutyLp"] = 0; r["WartoscWalutyLP"] = 0; } }
					catch { r["KursDoWalutyLp"] = 1; r["WartoscWalutyLP"] = vPrzekr; }
					r["KwartalNalezny"] = pKPWS.kwartalNalezny.Value;
					r["McNalezny"] = pKPWS.mcObrach.Value; r["McObrach"] = pKPWS.mcObrach.Value;
					r["NrAbsencji"] = DBNull.Value; r["NrDokumZrodlo"] = ""; r["NrEwid"] = pKPWS.nrEwid.Value; r["Nrlisty"] = pKPWS.nrListy.Value; r["NrUmowy"] = pKPWS.nrUmowy; r["NrUmowyWyplaty"] = pKPWS.nrUmowyWyplaty; r["NrZasilku"] = DBNull.Value; r["OkresO"] = pKPWS.okresO.Value;
					// A stage of 20 or 21 is kept and any other becomes "20". pochodzenieEtap must
					// parse as an int.
					r["Oper"] = upr.Login; r["OpisPzycji"] = "Przekroczenie"; r["PochodzenieEtap"] = int.Parse(pKPWS.pochodzenieEtap) == 20 || int.Parse(pKPWS.pochodzenieEtap) == 21 ? pKPWS.pochodzenieEtap : "20"; r["PodstDodat"] = pKPWS.podstDodat.Value; r["RejestrLP"] = pKPWS.rejestrLP.Value; r["RokNalezny"] = pKPWS.rokObrach.Value; r["RokObrach"] = pKPWS.rokObrach.Value; r["SymbDokPlac"] = ""; r["SyWaluty"] = "PLN"; r["TypUmowy"] = pKPWS.typUmowy.Value;
					r["WartoscBilansowa"] = vPrzekr; r["WartoscLP"] = vPrzekr;
					robSkladniki.Rows.Add(r);
				}
				else
				{
					// An existing row is overwritten. Here the register lookup has no catch, so a
					// missing register throws.
					robSkladniki.Rows[jak]["OpisPzycji"] = "Korekta system"; robSkladniki.Rows[jak]["WartoscLP"] = vPrzekr; robSkladniki.Rows[jak]["WartoscBilansowa"] = vPrzekr;
					if (KPWyplatyRejestr.DajObiekt(pKPWS.okresO.Value, pKPWS.rejestrLP.Value, pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, pKPWS.nrListy.Value).syWaluty == "PLN") { robSkladniki.Rows[jak]["KursDoWalutyLP"] = 1; robSkladniki.Rows[jak]["WartoscWalutyLP"] = vPrzekr; } else { robSkladniki.Rows[jak]["KursDoWalutyLP"] = 0; robSkladniki.Rows[jak]["WartoscWalutyLP"] = 0; }
				}
			}

			// The return value is not changed by the overage row, which reaches the caller only
			// through robSkladniki.
			return wynik;
		}
		#endregion
	}
}
