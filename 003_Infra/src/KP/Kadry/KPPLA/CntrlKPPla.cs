/*
 * Coordinates payroll-record work for people and their contracts: opening selection, edit and
 * print forms, copying cost positions and fixed components from a previous contract, bulk adding
 * or changing fixed components, computing and posting KPZasChor benefit rows, adding a monthly
 * top-up row, computing the annual tax settlement, and printing tax and earnings reports. A
 * CntrlKPPla instance holds only the Uprawnienia passed to its constructor. Its Login stamps saved
 * rows, and it is handed to every form, report and helper controller created here. Most work is
 * delegated to static data-access calls on entity types and to controllers resolved through IoC.
 * Multi-row operations run inside one ITransakcjaBD whose ZatwierdzPrzyDispose is called only
 * after the last step. Benefit amounts are built in two steps, KPZasilki_PrzeliczPodstawy and then
 * KPZasilki_PrzeliczZasilek, and RozliczPodatek and the tax prints both start from
 * KPPLA_Podatek_RR.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Dziedzinowa;
using Infra.XInfra;
using Infra.KP.Kadry.KPPLA_STALE;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.XInfra.Wspolne;
using Infra.KP.Kadry.KPPLA_ZASILKI;
using Infra.Standardy;
using Infra.Obliczenia;
using Infra.Typy;
using Infra.Formy;
using Infra.Testy;
using Infra.KP.ListaPlac;
using Infra.KP.Slowniki;
using Infra.XInfra.XKPSlowniki;
using Infra.KP.Kadry.KPPLA_ZAROBKI;
using Infra.KP.RaportyPlacowe;
using Infra.KP.Wspolne.Logika;
using Infra.KP.Wspolne.Model;
using Infra.KP.OkresyObrachunkowe;
using Infra.KP.OkresyObrachunkowe.Dziedzinowa;

namespace Infra.KP.Kadry.KPPLA
{


    /// <summary>
    /// Each instance carries only the upr permissions object, and no other state survives between
    /// calls, so methods can be called in any order and as many instances as needed can be created.
    /// Forms, reports and helper controllers created here receive the same upr. upr.Login is
    /// written as the operator on rows this class saves.
    /// </summary>
    [InfraExecutable("Infra", "Kartoteki płacowe")]


    [DbVersion(3,17)]
	public class CntrlKPPla
	{
		Uprawnienia upr = null;
		public CntrlKPPla(Uprawnienia upr) 
		{
		this.upr = upr;
		}

		public Uprawnienia Upr
		{
			get { return upr; }
		}
		/// <summary>
		/// Creates a fresh controller on every call. Nothing is cached, so two handles share only
		/// the Uprawnienia reference passed in.
		/// </summary>
		public static CntrlKPPla DajUchwyt(Uprawnienia upr)
		{
			return new CntrlKPPla(upr);
		}

		/// <summary>
		/// Pokazuje okno wyboru osoby do edycji lub dopsania danych płacowych
		/// </summary>
		[InfraExecutable("NKP","KPPLA - Kartoteki płacowe - okno wyboru")]
		[InfraPerm("KP", "PLA", "OKNO")]
		public void PokazPlacoweKartoteki()
		{
			// Opens the person-selection form modally with the same permissions. The dialog result
			// is not read, so all work happens inside the form.
			FrmWyborOsobKPPLA frm = new FrmWyborOsobKPPLA(upr);
			frm.ShowDialog();
		}

		/// <summary>
		/// Returns true, with the unused part of the yearly limit in limitZwolnienia, only when
		/// four checks pass in order. The date must fall before the person's 26th birthday, a
		/// yearly declaration must exist with czyZwolnieniePIT0 set, the date must lie inside the
		/// declared range, and the year's SPIT0261 totals must not exceed maxRok. Every false path
		/// sets limitZwolnienia to 0, so callers can read it without checking the result first.
		/// </summary>
		public static bool KP_SPR_CzyPIT0(int nrEwid, char typUmowy, string nrUmowy, DateTime data, out decimal limitZwolnienia)
		{
			// The birth date comes from XKOP under dictionary XKP. The test compares against the
			// day before the 26th birthday: if that birthday is day D, a date of D minus one still
			// passes, while a date of D returns false.
			XKOP xkop = XKOP.DajObiekt("XKP",nrEwid);
			//PIT-0(13): osoba w wieku poniżej 26 lat w roku podatkowym

			if (data > xkop.dataUrodz.AddYears(26).AddDays(-1))
			{
				limitZwolnienia = 0;
				return false;
			}
			// The declaration is read for the calendar year of data, so a date in a new year needs
			// that year's declaration.
			KPPodatkiOswiadczRok podatkiOswiadcz = KPPodatkiOswiadczRok.DajObiekt(nrEwid, data.Year);
			//Jeżeli nie osoba nie oswiadczyła skorzystania z PIT-0 return false
			if (podatkiOswiadcz == null || podatkiOswiadcz.czyZwolnieniePIT0 == false)
			{
				limitZwolnienia = 0;
				return false;
			}
			// zwolnieniePIT0OdDnia must have a value whenever the flag is true, because .Value is
			// read. A null zwolnieniePIT0DoDnia makes the lifted comparison data > null false, so
			// a missing end date leaves the range open after the start.
			if (podatkiOswiadcz.czyZwolnieniePIT0 == true && (data < podatkiOswiadcz.zwolnieniePIT0OdDnia.Value || data > podatkiOswiadcz.zwolnieniePIT0DoDnia))
			{
				limitZwolnienia = 0;
				return false;
			}

			// Sums component SPIT0261 paid in the calendar year of data across registers C and P,
			// with the same final argument for both, giving the amount already counted before this
			// payment.
			decimal sumaUmow = KPWyplatySkladniki.SumujSkladnikZRokuKal_SS_RK(nrEwid, 'C', data.Year, "SPIT0261", 'B');
			sumaUmow += KPWyplatySkladniki.SumujSkladnikZRokuKal_SS_RK(nrEwid, 'P', data.Year, "SPIT0261", 'B');
			// Picks the newest row of limit table 28 effective on or before data, taking the
			// minimum Lp for that date. maxRok is the yearly cap.
			KPLimityRok limityPit0_X = KPLimityRok.DajObiektNajnowszyDoDatyMinLP(28, data);
			// Only a sum strictly above the cap fails. With maxRok 1000 and sumaUmow 600, the
			// method returns true and 400. With sumaUmow exactly 1000 it still returns true, but
			// with a limit of 0.
			if (sumaUmow > limityPit0_X.maxRok)
			{
				limitZwolnienia = 0;
				return false;
			}
			limitZwolnienia = limityPit0_X.maxRok - sumaUmow;
			return true;
		}

		#region --- Akcja Zbiorowa Kopiuj Stanowisko Kosztów z poprzedniej umowy  ---

		/// <summary>
		/// Kopiuje z poprzedniej umowy stanowisko kosztów. 
		/// Jeżeli w nowej umowie nr zakładu jest inny wyświetlana jest informacja z informacją. 
		/// Przed wywołaniem metody należy wykonać walidacje czy jest to pierwsza umowa w okresie obrachunkowym i czy zakład się nie zmienił.
		/// </summary>
		/// <param name="umowaId"></param>
		public void KPPLA_STKOSZ_KOPIUJ(UmowaIdentyfikator umowaId)
		{

			// Runs without a transaction, so each Dopisz is its own write. Returns silently, with
			// no message, when the contract has no predecessor.
			ICntrlZatrudnienie cntrlZat = IoC.DajObiekt<ICntrlZatrudnienie>();
			UmowaIdentyfikator poprzUmowaId = cntrlZat.DajPoprzedniaUmowe(umowaId);
			if (poprzUmowaId == null) //jeżeli nie istnieje poprzednia umowa wychodzimy
			{
				return;
			}

			KPKUPiC umowa = cntrlZat.DajUmowe(umowaId);
			KPKUPiC poprzUmowa = cntrlZat.DajUmowe(poprzUmowaId);
			// The last history record before the new contract's start supplies the plant that
			// decides whether copying is allowed.
			KPKHP kphp = KPKHP.DajObiektOstatniPrzedData(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, umowa.dataUmowyOd);
			// Takes the previous contract's cost-position record that is oldest up to the new
			// contract's start date. Null means there is nothing to copy, and the user is told to
			// enter the account by hand.
			KPKUPiCStKosz stKoszPrzed = KPKUPiCStKosz.DajObiektNajstarszyDoDaty(poprzUmowaId, umowa.dataUmowyOd);
			if (stKoszPrzed != null)
			{
				//Sprawdzenie czy nie wystąpiła blokada wybory stanowiska kosztów
				if (kphp.zaklad == stKoszPrzed.syZak)
				{
					// The copy is dated from the new contract's start but keeps the okresO,
					// account, plant, position and order of the old record. The operator and
					// timestamp are the current ones.
					KPKUPiCStKosz stKosz = new KPKUPiCStKosz(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy,
										stKoszPrzed.okresO, umowa.dataUmowyOd, stKoszPrzed.kontoKosztow, stKoszPrzed.syZak,
										stKoszPrzed.syStan, stKoszPrzed.syZlec, upr.Login, System.DateTime.Now);
					// A failed insert is reported in a dialog instead of propagating, so the
					// method returns normally after it.
					try
					{
						stKosz.Dopisz();
					}
					catch (Exception ex)
					{
						OknaDialogowe.ErrorSzablon("Nie udało się zapisać stanowiska kosztów. Wprowadź konto kosztów ręcznie.", "Błąd", ex);
					}
				}
				else
				{
					OknaDialogowe.AsteriskSzablon("Zmieniono zakład w nowej umowie. Wprowadź konto kosztów ręcznie.", "Uwaga!");
				}

				
			}
			else
			{
				OknaDialogowe.AsteriskSzablon("Brak konta kosztów w poprzedniej umowie. Wprowadź konto kosztów ręcznie.", "Uwaga!");
			}


		}

		#endregion

		#region --- Akcja Zbiorowa Kopiuj składniki stałe z poprzedniej umowy ---
		/// <summary>
		/// Kopiuje z poprzedniej umowy składniki stałe. Przed wykonaniem należy wykonać sprawdzenie czy w nowej umowie nie zostały wprowadzone składniki stałe i czy poprzednia umowa była obsługiwana na poprzednim Szablonie. 
		/// </summary>
		/// <param name="umowaId">Identyfikator umowy</param>
		public void KPPLA_STALE_KOPIUJ(UmowaIdentyfikator umowaId)
		{
			// Copying is all-or-nothing per contract: if the new contract already has any fixed
			// component, nothing is copied, even for codes it lacks.
			if (CzyIstniejaSkladnikiKPPlaStale(umowaId)) //jeżeli istnieją wychodzimy
			{
				return;
			}

			ICntrlZatrudnienie cntrlZat = IoC.DajObiekt<ICntrlZatrudnienie>();
			UmowaIdentyfikator poprzUmowaId = cntrlZat.DajPoprzedniaUmowe(umowaId);
			// A missing predecessor, or one with no fixed components, also ends the method without
			// a message.
			if (poprzUmowaId == null || !CzyIstniejaSkladnikiKPPlaStale(poprzUmowaId)) //jeżeli nie istnieje poprzednia umowa wychodzimy
			{
				return;
			}

			DSPlaStale ds = new DSPlaStale();
			// Passing null as kodSkl loads every code of the previous contract into
			// ds.KPStaleSkladniki. The same DataSet later holds the limit rows used below.
			DajDaneKPPlaStale(poprzUmowaId, null, ds);
			KPKUPiC daneUmowy = cntrlZat.DajUmowe(umowaId);
			// Keeps rows with no end date or ending after the new contract starts. A row ending on
			// the start date or earlier is not copied. The query is deferred, so it is evaluated
			// when the loop begins.
			var staleDoKopiowania = ds.KPStaleSkladniki.Where(s => s.IsDoDniaNull() || s.DoDnia > daneUmowy.dataUmowyOd);
			// All inserts share one transaction. ZatwierdzPrzyDispose is reached only after every
			// row is written, so an exception from any row, such as the duplicate check in
			// DopiszKPStaleSkladniki, skips it for the whole copy.
			using (ITransakcjaBD transakcja = IoC.DajObiekt<ITransakcjaBD>())
			{
				foreach (DSPlaStale.KPStaleSkladnikiRow stale in staleDoKopiowania)
				{
					#region Przywrócenie wartości wg tabeli

					// The three limit tables are reused for every copied row, so they are emptied
					// first. Otherwise the limits of the previous component would stay in
					// KPLimityWybor, and the first-row or category lookup below could pick them.
					ds.KPLimityWybor.Clear();
					ds.KPLimityRok.Clear();
					ds.KPLimityMc.Clear();

					XSlSkPl slSkPl = XSlSkPl.DajObiekt(stale.KodSkladnika);
					// Rows marked as taking their value from a table are re-evaluated against the
					// limits valid at the new contract's start. Rows with a typed value keep it
					// unchanged.
					if (stale.CzyWartoscWgTabeli)
					{
						// nrTablicyKP 0 is treated as no table, so the row falls back to its
						// stored value and loses its category.
						if (slSkPl.nrTablicyKP == 0)
						{
							stale.CzyWartoscWgTabeli = false;
							stale.Kategor = string.Empty;
						}
						else
						{
							// A table with categories needs a category on the row, and a table
							// without them must not have one. Either mismatch turns off table
							// mode, and in the second case the category is also cleared.
							bool tabelaMaKategorie = CzyTabelaSkladnikaMaKategorie(slSkPl.nrTablicyKP);
							if (string.IsNullOrWhiteSpace(stale.Kategor) & tabelaMaKategorie)
							{
								stale.CzyWartoscWgTabeli = false;
							}
							else if (!string.IsNullOrWhiteSpace(stale.Kategor) && !tabelaMaKategorie)
							{
								stale.CzyWartoscWgTabeli = false;
								stale.Kategor = string.Empty;
							}
							else
							{

								// A cycle of R in either case, or table 1, reads yearly limits;
								// anything else reads monthly ones. Both are copied into
								// KPLimityWybor, with the yearly or monthly min and max mapped to
								// the same columns, so the selection below works on one layout.
								if (char.ToUpper(slSkPl.cykl) == 'R' || slSkPl.nrTablicyKP == 1)
								{
									DajKPLimityRokDlaTabeliIDaty(slSkPl.nrTablicyKP, daneUmowy.dataUmowyOd, ds);
									foreach (DSPlaStale.KPLimityRokRow limit in ds.KPLimityRok)
									{
										ds.KPLimityWybor.AddKPLimityWyborRow(limit.NrTablicyKP, limit.DataZmiany,
																limit.Lp, limit.CzyPrzedzial, limit.Kateg, limit.Stopa,
																limit.MinRok, limit.MaxRok, limit.StalaKorektaWyniku,
																limit.Oper, limit.DataCzas);
									}
								}
								else
								{
									DajKPLimityMcDlaTabeliIDaty(slSkPl.nrTablicyKP, daneUmowy.dataUmowyOd, ds);
									foreach (DSPlaStale.KPLimityMcRow limit in ds.KPLimityMc)
									{
										ds.KPLimityWybor.AddKPLimityWyborRow(limit.NrTablicyKP, limit.DataZmiany,
																limit.Lp, limit.CzyPrzedzial, limit.Kateg, limit.Stopa,
																limit.MinMc, limit.MaxMc, limit.StalaKorektaWyniku,
																limit.Oper, limit.DataCzas);
									}
								}

								// With no categories, the first limit row's Min becomes the value.
								// With categories, the row whose Kateg equals the copied category
								// is used: its Stopa for table 1, its Min otherwise. No matching
								// row, or no limits at all, turns table mode off and keeps the
								// previously stored value.
								if (ds.KPLimityWybor.Count > 0)
								{
									if (!tabelaMaKategorie)
									{
										stale.Wartosc = ds.KPLimityWybor[0].Min;
									}
									else
									{
										var limitRow = ds.KPLimityWybor.Where(l => l.Kateg == stale.Kategor).FirstOrDefault();
										if (limitRow != null)
										{
											if (limitRow.NrTablicyKP == 1)
											{
												stale.Wartosc = limitRow.Stopa;
											}
											else
											{
												stale.Wartosc = limitRow.Min;
											}
										}
										else
										{
											stale.CzyWartoscWgTabeli = false;
										}
									}
								}
								else
								{
									stale.CzyWartoscWgTabeli = false;
								}
							}
						}
					}
					#endregion
					
					// A null currency in the component dictionary is stored as an empty string
					// rather than null.
					stale.SyWaluty = slSkPl.syWaluty == null ? "" : slSkPl.syWaluty;
					// Only NrUmowy is switched to the new contract. NrEwid, TypUmowy and the other
					// fields keep the values read from the previous contract's rows.
					stale.NrUmowy = umowaId.NrUmowy;
					KPStaleSkladniki ent = KPStaleSkladniki.DataRow2KPStaleSkladniki(stale);
					// Goes through DopiszKPStaleSkladniki, so a code and indeksK already on the
					// new contract throws, which ends the loop before the commit.
					this.DopiszKPStaleSkladniki(ent);
				}
				transakcja.ZatwierdzPrzyDispose();
			}

		}
		#endregion

		#region --- Akcja Zbiorowa Dopisz składniki stałe  ---
		/// <summary>
		/// Adds one fixed component to every default contract of the group that is active on
		/// dataWartosci, skipping contracts that already have it at indeksK 0. The interval passed
		/// has equal ends, so activity is judged on that single day. All inserts share one
		/// transaction, committed only after the loop finishes.
		/// </summary>
		public void DopiszZbiorowoSkladnikiStaleKPPlaStale(TypUmowyOPraceEnum grupaUmow, string skladnik, DateTime dataWartosci, string kategoria, bool czyWartoscWgTabeli, string waluta, decimal wartosc, IRaportPostepu reporter = null)
		{
			ICntrlZatrudnienie cntrlZat = IoC.DajObiekt<ICntrlZatrudnienie>();

			//Pobieranie tylko aktywnych umów
			KrotkieDaneUmowy[] umowy = cntrlZat.DajDomyslneUmowy(TypUmowyEnum.UMOWA, grupaUmow, new PrzedzialCzasu(dataWartosci, dataWartosci));

			try
			{
				RaportPostepuRozszerzenia.RaportPoczatekPracyEx(reporter, umowy.Length);

				using (ITransakcjaBD transakcja = IoC.DajObiekt<ITransakcjaBD>())
				{
					foreach (KrotkieDaneUmowy umowa in umowy)
					{
						// The existence check uses indeksK 0, the same index given to the new row,
						// so it matches exactly what DopiszKPStaleSkladniki would reject as a
						// duplicate.
						if (!CzyIstniejeSkladnikKPPlaStale(umowa.DajIdentyfikator(), skladnik, 0))
						{
							KPStaleSkladniki ent = new KPStaleSkladniki(null, umowa.TypUmowy, umowa.NrEwid, umowa.NrUmowy, skladnik, dataWartosci,
														null, wartosc, waluta, 0, kategoria, czyWartoscWgTabeli, upr.Login, System.DateTime.Now);
							this.DopiszKPStaleSkladniki(ent);
						}
						RaportPostepuRozszerzenia.RaportPostepEx(reporter, 1);
					}
					transakcja.ZatwierdzPrzyDispose();
				}
			}
			catch (AnulujException)
			{
				// An AnulujException raised inside the loop leaves the using block before
				// ZatwierdzPrzyDispose, so none of the rows added in this run is committed. The
				// reporter is told that cancellation was handled.
				reporter.AnulowaniePrzetworzone = true;
			}

			// Reached after normal completion and after cancellation. Any other exception
			// propagates and skips it.
			RaportPostepuRozszerzenia.RaportKoniecPracyEx(reporter);
		}
		#endregion

		#region --- Akcja Zbiorowa Zmień wartości składników stałych  ---
		/// <summary>
		/// Rows are chosen by DajSkladnikiDoModyfikacjiWartosciStalej from the group, code, date,
		/// category and previous value. Each chosen row is then rewritten in place with the new
		/// value and currency inside one transaction, and cancellation discards the whole run.
		/// </summary>
		public void ZmienZbiorowoWartosciStaleKPPlaStale(TypUmowyOPraceEnum grupaUmow, string skladnik, DateTime dataWartosci, string kategoria, string waluta, decimal poprzedniaWartosc, decimal wartosc, IRaportPostepu reporter = null)
		{
			DSPlaStale dsZmiana = new DSPlaStale();
			KPStaleSkladniki.DajSkladnikiDoModyfikacjiWartosciStalej(grupaUmow, skladnik, dataWartosci, kategoria, poprzedniaWartosc, dsZmiana);

			try
			{
				RaportPostepuRozszerzenia.RaportPoczatekPracyEx(reporter, dsZmiana.KPStaleSkladniki.Count);

				using (ITransakcjaBD transakcja = IoC.DajObiekt<ITransakcjaBD>())
				{
					foreach (DSPlaStale.KPStaleSkladnikiRow skladnikiRow in dsZmiana.KPStaleSkladniki)
					{
						KPStaleSkladniki skladniki = KPStaleSkladniki.DataRow2KPStaleSkladniki(skladnikiRow);
						// The existing row is modified, not split. Its start moves to dataWartosci
						// and its end is cleared, so no separate row keeps the old value for the
						// earlier period.
						skladniki.odDnia = dataWartosci;
						skladniki.doDnia = null;
						skladniki.wartosc = wartosc;
						skladniki.syWaluty = waluta;
						this.ZmienKPStaleSkladniki(skladniki);
						RaportPostepuRozszerzenia.RaportPostepEx(reporter, 1);
					}
					transakcja.ZatwierdzPrzyDispose();
				}
			}
			catch (AnulujException)
			{
				reporter.AnulowaniePrzetworzone = true;
			}

			RaportPostepuRozszerzenia.RaportKoniecPracyEx(reporter);
		}

		/// <summary>
		/// Zmienia wartość kategorii w miejscach gdzie jest pusta.
		/// </summary>
		/// <param name="grupaUmow">Grupa umów</param>
		/// <param name="skladnik">Kod skladnika dla którego zmieniane są kategorie</param>
		/// <param name="dataWartosci">data wartości która zmieniana jest na daną kategorie. Tylko składniki które odDnia jest mniejsze lub równe</param>
		/// <param name="kategoria">Dana kategoria</param>
		/// <param name="dataZmianyKategorii">Data od której zmieniane jest wartość z wartości w składniku na wartość z tabeli przy arguemnecie wartoscZDatyZmiany</param>
		/// <returns>Zmieniona ilość składników</returns>
		public int ZmienZbiorowoWartosciStaleWpiszKategorie(TypUmowyOPraceEnum grupaUmow, string skladnik, DateTime dataWartosci, string kategoria, DateTime dataZmianyKategorii, decimal wartoscZDatyZmiany, IRaportPostepu reporter = null)
		{
			// Fills an empty category on the rows chosen by
			// DajSkladnikiDoWpisaniaKategoriiBezKategorii and switches them to table mode. The
			// returned count is the number of rows fetched. It is read after the loop, so the same
			// count is returned when the run was cancelled and nothing was committed.
			DSPlaStale dsZmiana = new DSPlaStale();
			KPStaleSkladniki.DajSkladnikiDoWpisaniaKategoriiBezKategorii(grupaUmow, skladnik, dataWartosci, dsZmiana);

			try
			{
				RaportPostepuRozszerzenia.RaportPoczatekPracyEx(reporter, dsZmiana.KPStaleSkladniki.Count);

				using (ITransakcjaBD transakcja = IoC.DajObiekt<ITransakcjaBD>())
				{
					foreach (DSPlaStale.KPStaleSkladnikiRow skladnikiRow in dsZmiana.KPStaleSkladniki)
					{
						KPStaleSkladniki skladniki = KPStaleSkladniki.DataRow2KPStaleSkladniki(skladnikiRow);
						skladniki.kategor = kategoria;
						skladniki.czyWartoscWgTabeli = true;
						// Rows still open after dataZmianyKategorii also get the new value from
						// that date. A row starting earlier moves its start to
						// dataZmianyKategorii, while one starting later keeps its start. A row
						// that ended on or before that date keeps its dates and value and only
						// gains the category. odDnia must be set, as .Value is read.
						if (!skladniki.doDnia.HasValue || skladniki.doDnia > dataZmianyKategorii)
						{
							skladniki.odDnia = Math2.Max(skladniki.odDnia.Value, dataZmianyKategorii);
							skladniki.wartosc = wartoscZDatyZmiany;
						}
						ZmienKPStaleSkladniki(skladniki);
						RaportPostepuRozszerzenia.RaportPostepEx(reporter, 1);
					}
					transakcja.ZatwierdzPrzyDispose();
				}
			}
			catch (AnulujException)
			{
				reporter.AnulowaniePrzetworzone = true;
			}

			RaportPostepuRozszerzenia.RaportKoniecPracyEx(reporter);
			return dsZmiana.KPStaleSkladniki.Count;
		}

		
		#endregion

		#region --- Metody KPPLA_STALE ---
		/// <summary>
		/// Pobiera wszystkie składniki stałe z danej umowy. 
		/// </summary>
		/// <param name="umowaId">Szukana umowa</param>
		/// <param name="kodSkl">OPCJONALNY szukany kod składnika</param>
		/// <param name="ds">Dataset do którego wpisane zostaną wyniki</param>
		internal void DajDaneKPPlaStale(UmowaIdentyfikator umowaId, string kodSkl, DataSet ds)
		{
			// Forwards unchanged to KPStaleSkladniki. A null kodSkl loads every code, which
			// KPPLA_STALE_KOPIUJ relies on.
			KPStaleSkladniki.DajWszystkoDlaUmowyMod(umowaId, kodSkl, ds);
		}

		/// <summary>
		/// Sprawdza czy dla danej umowy istnieją składniki stałe
		/// </summary>
		/// <param name="umowa">Identyfikator umowy</param>
		/// <returns>Czy dla danej umowy istnieją składniki stałe</returns>
		internal bool CzyIstniejaSkladnikiKPPlaStale(UmowaIdentyfikator umowa)
		{
			return KPStaleSkladniki.CzyIstniejaSkladnikiDlaUmowy(umowa);
		}

		/// <summary>
		/// Czy tabela limitów skladnika ma kategorie
		/// </summary>
		/// <param name="nrTablicyKP"></param>
		/// <returns></returns>
		internal bool CzyTabelaSkladnikaMaKategorie(int nrTablicyKP)
		{
			// In KPPLA_STALE_KOPIUJ, the answer decides whether a copied row must carry a
			// category.
			return XInfra.XKPSlowniki.KPLimityNaglowki.CzyTabelaMaKategorie(nrTablicyKP);
		}

		internal void DajKPLimityMcDlaTabeliIDaty(int nrTabeliKP, DateTime dataMax, DataSet ds)
		{
			// Loads the monthly limit rows of the table up to dataMax into ds. Callers in this
			// class clear the target table before calling.
			KPLimityMc.DajWszystkoDlaTabeliIDaty(nrTabeliKP, dataMax, ds);
		}

		internal void DajKPLimityRokDlaTabeliIDaty(int nrTabeliKP, DateTime dataMax, DataSet ds)
		{
			// Yearly counterpart of the monthly loader above, with the same clearing done by its
			// callers.
			KPLimityRok.DajWszystkoDlaTabeliIDaty(nrTabeliKP, dataMax, ds);
		}
		
		/// <summary>
		/// Dodaje do bazy danych przekazany obiekt
		/// </summary>
		/// <param name="kPStaleSkladniki">Obiekt do dopisania</param>
		internal void DopiszKPStaleSkladniki(KPStaleSkladniki kPStaleSkladniki)
		{
			// nrEwid and indeksK must have values because .Value is read. The contract identifier
			// is rebuilt from the entity's own fields. An existing row with the same code and
			// indeksK throws InvalidOperationException instead of inserting.
			if (CzyIstniejeSkladnikKPPlaStale(new UmowaIdentyfikator(kPStaleSkladniki.nrEwid.Value, KPEnumParser.DajTypUmowy(kPStaleSkladniki.typUmowy.ToString()), kPStaleSkladniki.nrUmowy), kPStaleSkladniki.kodSkladnika, kPStaleSkladniki.indeksK.Value))
			{
				throw new InvalidOperationException("Dany składnik został już dopisany dla danej umowy");
			}
			kPStaleSkladniki.Dopisz();
		}


		/// <summary>
		/// Zmienia dane na przekazany obiekt we wskazanej bazie
		/// </summary>
		/// <param name="kPStaleSkladniki">Zmienione dane</param>
		internal void ZmienKPStaleSkladniki(KPStaleSkladniki kPStaleSkladniki)
		{
			// Saves without any existence or duplicate check, unlike DopiszKPStaleSkladniki.
			kPStaleSkladniki.Modyfikuj();
		}

		/// <summary>
		/// Usuwa obiekt we wskazanej bazie
		/// </summary>
		/// <param name="kPStaleSkladniki">Usuwany obiekt</param>
		internal void UsunKPStaleSkladniki(KPStaleSkladniki kPStaleSkladniki)
		{
			// Deletes the given row directly. No check for dependent data is made here.
			kPStaleSkladniki.Usun();
		}

		/// <summary>
		/// Sprawdza czy istnieje składnik dla podanej umowy
		/// </summary>
		/// <param name="umowaId">Identyfikator umowy</param>
		/// <param name="skladnik">Szukany składnik</param>
		/// <param name="indeksk">Szukany indeksk</param>
		/// <returns>True - jeżeli istnieje składnik</returns>
		internal bool CzyIstniejeSkladnikKPPlaStale(UmowaIdentyfikator umowaId, string skladnik, int indeksk)
		{
			return KPStaleSkladniki.CzyIstniejeSkladnikDlaUmowy(umowaId, skladnik, indeksk);
		}

		/// <summary>
		/// </summary>
		/// <param name="grupaUmow">Grupa umów</param>
		/// <param name="skladnik">Kod składnika</param>
		/// <param name="dataWartosci">Data wartości</param>
		/// <param name="kategoria">Kategoria</param>
		/// <returns>Wartości stałe dla danego skladnika i daty</returns>
		internal decimal[] DajWartosciStaleKPPlaStale(TypUmowyOPraceEnum grupaUmow, string skladnik, DateTime dataWartosci, string kategoria)
		{
			return KPStaleSkladniki.DajWartosciStaleDlaSkladnikaIDaty(grupaUmow, skladnik, dataWartosci, kategoria);
		}

		[InfraExecutable("Infra", "Wykaz składników stałych")]
		public void KPPLA_STALE_DRUK()
		{
			// Prefills the print options from the current accounting month: the first plant of
			// that period, the basic group and no component. Plant choice is enabled on the form
			// only when more than one plant exists in the period.
			CntrlKPOkresyObrachunkowe cntrlOO = new CntrlKPOkresyObrachunkowe(upr);
			KPOkresySprawozdawcze miesiacObrachunkowy = cntrlOO.DajMiesiacObrachunkowyKP();
			XZaklady zaklad = XZaklady.PierwszyZakladWOkresie((int)miesiacObrachunkowy.okresO, "XSZ");
			int ileZakladow = XZaklady.DajIloscZakladow((int)miesiacObrachunkowy.okresO);
			FrmPlaStaleDruk frm = new FrmPlaStaleDruk(this);
			if (ileZakladow > 1) frm.WczytujZaklad = true;
			frm.Zaklad = zaklad;
			frm.GrupaUmow = TypUmowyOPraceEnum.PODSTAWOWE;
			frm.WybranySkladnik = "";
			if (frm.ShowDialog() == DialogResult.OK)
			{
				DSPlaStale ds = frm.Ds;
				XZaklady zakladWybrany = null;
				// With one plant, zakladWybrany stays null and that null is what the history
				// lookup receives, while zaklad keeps the prefilled plant for the header. With
				// several plants, both take the form's choice.
				if (ileZakladow > 1) zaklad = zakladWybrany = frm.Zaklad;
				string grupaUmow = KPEnumRozszerzenia.DajKod(frm.GrupaUmow);
				DateTime dataWartosci = frm.DataWartosci;
				string wybranySkladnik = frm.WybranySkladnik;
				decimal wartosc = frm.Wartosc;
				// A form value of exactly 100 is replaced by 0 before it is used in the component
				// query and the header, where 0 omits the value line.
				if (wartosc == 100) wartosc = 0;
				string kategoria = frm.Kategoria;

				Dictionary<string, string> nazwSkracKod = new Dictionary<string, string>();
				Dictionary<string, decimal> kategWardMax = new Dictionary<string, decimal>();

				// Only the first character of the group code is passed when contracts for the date
				// are loaded into ds.KPKUPiC.
				KPKUPiC.DajWszystko_DSPlaStale(grupaUmow[0], dataWartosci, ds);

				XSlSkPl slownikSKLRow = null;
				// The limit dictionary is built only when one component is chosen. cyklSkl stays R
				// unless the component has a table, so components without one read yearly limits.
				// The dictionary maps each category to its yearly or monthly maximum.
				char cyklSkl = 'R';
				if (!string.IsNullOrEmpty(wybranySkladnik))
				{
					slownikSKLRow = XSlSkPl.DajObiekt(wybranySkladnik);
					nazwSkracKod.Add(slownikSKLRow.kodSkl, slownikSKLRow.nazwaSkr);
					if (slownikSKLRow.nrTablicyKP > 0)
					{
						cyklSkl = slownikSKLRow.cykl;
					}
					if (cyklSkl == 'R')
						kategWardMax = ds.KPLimityRok.ToDictionary(kp => kp.Kateg, kp => kp.MaxRok);
					else
						kategWardMax = ds.KPLimityMc.ToDictionary(kp => kp.Kateg, kp => kp.MaxMc);
				}

				foreach (DSPlaStale.KPKUPiCRow umowaPr in ds.KPKUPiC)
				{
					//Pobranie lastda umowy na dzień 
					KPKHP khpLastDzien = KPKHP.DajObiektOstatniPrzedDataTylkoUA_Zaklad(umowaPr.NrEwid, '1', umowaPr.NrUmowy, dataWartosci, zakladWybrany);
					// Contracts for which the history lookup returns nothing are left out of the
					// print.
					if (khpLastDzien == null) continue;
					string nazNiN = XKOP.DajNazwiskoIImie1("XKP", umowaPr.NrEwid);

					//Pobranie składnika dla umowy - tylko umowy z obsługa miesięczna albo roczna 
					ds.KPStaleSkladniki.Clear();
					KPStaleSkladniki.DajSkladnikDlaNrEwidTypUmowyNrUmowyDataKategoria(umowaPr.NrEwid, khpLastDzien.typUmowy, khpLastDzien.nrUmowy, wybranySkladnik, dataWartosci, kategoria, wartosc, ds);

					decimal kwotaLimitu;
					kwotaLimitu = 0;
					string syklySkl = "";
					foreach (DSPlaStale.KPStaleSkladnikiRow skladnik in ds.KPStaleSkladniki)
					{
						// The printed amount starts as the row's value. When a single component
						// was chosen, a category other than 1 or empty resets it to 0. A
						// table-driven row then takes its category's maximum from the dictionary,
						// and TryGetValue writes 0 when the category is missing.
						kwotaLimitu = skladnik.Wartosc;
						//Jeżeli wybrano składnik z tablicy ustal odpowiednią kwote oraz
						if (slownikSKLRow != null)
						{
							//Wstawiam 0 dla pustych kategorii gdyż zawsze będzie w miejscu kategorii wyswietlacz 0 z tabeli kwotowe.
							if (skladnik.Kategor != "1" && skladnik.Kategor != "") kwotaLimitu = 0;
							if (skladnik.CzyWartoscWgTabeli)
							{
								kategWardMax.TryGetValue(skladnik.Kategor, out kwotaLimitu);
							}
						}
						DSPlaStale.ROBStaleRow robRow = ds.ROBStale.NewROBStaleRow();
						robRow.NrEwid = skladnik.NrEwid;
						robRow.NrEwidStr = umowaPr.NrEwid.ToString();
						robRow.NazwiskoImie = nazNiN;
						robRow.NazwiskoImieSort = nazNiN;
						// Short names are cached per code, so each code is looked up once. The
						// chosen component's name is already in the cache.
						if (!nazwSkracKod.ContainsKey(skladnik.KodSkladnika)) nazwSkracKod.Add(skladnik.KodSkladnika, XSlSkPl.DajNazweSkr(skladnik.KodSkladnika));
						// The code is padded to eight characters, and the short name, when found,
						// follows after a space.
						robRow.KodNazwaSkl = skladnik.KodSkladnika.PadRight(8);
						if (nazwSkracKod.TryGetValue(skladnik.KodSkladnika, out syklySkl)) robRow.KodNazwaSkl = robRow.KodNazwaSkl + " " + syklySkl;
						robRow.KodSkladnika = skladnik.KodSkladnika;
						robRow.Kategoria = skladnik.Kategor;
						robRow.Wartosc = kwotaLimitu;
						try
						{
							// Any exception from the currency lookup leaves SyWaluty unset, and
							// the row is still added.
							robRow.SyWaluty = XSlSkPl.DajObiekt(skladnik.KodSkladnika).syWaluty;
						}
						catch { }
						if (!skladnik.IsDoDniaNull()) robRow.DataDo = skladnik.DoDnia;

						// Rows with IndeksK 0 take the account from the contract's cost-position
						// record; others take it from the cost index. Either way the account,
						// position and order are joined with slashes, skipping empty parts:
						// account K with no position and order Z gives K/Z. A lookup exception
						// leaves the account empty.
						string konto = "";
						if (skladnik.IndeksK == 0)
						{
							try
							{
								KPKUPiCStKosz stkosz = KPKUPiCStKosz.DajObiektNajstarszyDoDaty(robRow.NrEwid, khpLastDzien.typUmowy, khpLastDzien.nrUmowy, dataWartosci);
								if (stkosz != null)
								{
									konto = stkosz.kontoKosztow == null ? "" : stkosz.kontoKosztow;
									konto += string.IsNullOrEmpty(stkosz.syStan) ? "" : "/" + stkosz.syStan;
									konto += string.IsNullOrEmpty(stkosz.syZlec) ? "" : "/" + stkosz.syZlec;
								}
							}
							catch { }
						}
						else
						{
							try
							{
								XIndeksKosztow indeksK = XIndeksKosztow.DajObiekt(skladnik.IndeksK);
								if (indeksK != null)
								{
									konto = indeksK.kontoKosztow == null ? "" : indeksK.kontoKosztow;
									konto += string.IsNullOrEmpty(indeksK.syStan) ? "" : "/" + indeksK.syStan;
									konto += string.IsNullOrEmpty(indeksK.syZlec) ? "" : "/" + indeksK.syZlec;
								}
							}
							catch { }
						}
						robRow.KontoKosztow = konto;
						ds.ROBStale.AddROBStaleRow(robRow);
					}
				}
				// The binding source sorts by name and then component code, and the numbering
				// method below reads rows in that order.
				BindingSource bs = new BindingSource(ds, ds.ROBStale.TableName);
				bs.Sort = "NazwiskoImieSort, KodSkladnika";
				WyznaczWartoscKolumnyLPNazImieSortIUsunNazwiska(bs, ds);
				RptPlaStaleDruk rpt = new RptPlaStaleDruk(upr);
				// Header fragments with no value are passed as empty strings, so the report omits
				// the lines for no plant, no category or a zero value. The braced tokens are
				// passed through unchanged.
				rpt.DrukujZPodgladem(bs, zaklad != null ? "{191} : " + zaklad.naZak : "", "{191} : " + (grupaUmow == "P" ? "Podstawowe" : "Dodatkowe"), "{505} : " + (string.IsNullOrEmpty(wybranySkladnik) ? "Wszystkie" : XSlSkPl.DajNazweSkr(wybranySkladnik)), kategoria != "" ? "{511} : " + kategoria : "", wartosc != 0 ? "{509} : " + wartosc.ToString() : "", "{512} : " + dataWartosci.ToShortDateString());
			}
		}
		#endregion

		/// <summary>
		/// Zapisuje w absencji skojarzonej z zasiłkiem datę ciągłości okresu zasiłkowego
		/// </summary>
		/// <param name="zasChorZmiany">Zasiłek</param>
		/// <param name="dCiagOkresZas">Nowa data ciągłości okresu zasiłkowego</param>
		internal void ZmienDateOkresuZasWAbsencji(KPZasChor zasChorZmiany, DateTime dCiagOkresZas)
		{
			// Loads the absence by the contract type, person and absence number taken from the
			// given row, and saves only the new continuity date. No transaction is opened here.
			KPAbsenc absencja = KPAbsenc.DajObiekt(zasChorZmiany.typUmowy, zasChorZmiany.nrEwid, zasChorZmiany.nrAbsencji);
			absencja.dCiagOkresZas = dCiagOkresZas;
			absencja.Modyfikuj();
		}

		/// <summary>
		/// Numeruje osoby i wiersze wydruku składników stałych wg sortowania oraz czyści powtarzające się dane osoby
		/// </summary>
		/// <param name="bs">Posortowane źródło danych</param>
		/// <param name="ds">Dataset z tabelą ROBStale</param>
		internal void WyznaczWartoscKolumnyLPNazImieSortIUsunNazwiska(BindingSource bs, DSPlaStale ds)
		{
			// Derives the sort columns from bs.Sort by splitting on commas and keeping the first
			// word of each part, which drops ASC or DESC. For example, NazwiskoImieSort,
			// KodSkladnika gives two columns. An empty sort gives no columns and plain row
			// numbering.
			DataColumn[] kolumnySortowania;
			Type typTekstowy = typeof(string);
			string sortowanie = bs.Sort;
			if (string.IsNullOrWhiteSpace(sortowanie))
			{
				kolumnySortowania = new DataColumn[0];
			}
			else
			{
				string[] czesciSortowania = sortowanie.Split(',');
				List<string> nazwyKolumn = new List<string>();
				foreach (string czesc in czesciSortowania)
				{
					nazwyKolumn.Add(czesc.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries)[0].Trim());
				}
				kolumnySortowania = new DataColumn[nazwyKolumn.Count];
				for (int indeks = 0; indeks < kolumnySortowania.Length; indeks++)
				{
					kolumnySortowania[indeks] = ds.ROBStale.Columns[nazwyKolumn[indeks]];
				}
			}

			object[] poprzednieWartosci = new object[kolumnySortowania.Length];
			object[] biezaceWartosci = new object[kolumnySortowania.Length];
			int licznikWierszy = 0;
			int lp = 0;
			int ostatniNrEwid = 0;
			int lpOsoby = 1;
			// Rows are read in the binding source's sorted order. The first row of each NrEwid
			// gets the next person number in LPNazImieSort and IlOsob 1. Following rows of the
			// same person get a blank NrEwidStr and NazwiskoImie, so the report shows them once.
			// Only a change of NrEwid between adjacent rows starts a new person.
			foreach (DataRowView widokWiersza in bs)
			{
				DSPlaStale.ROBStaleRow wiersz = (DSPlaStale.ROBStaleRow)widokWiersza.Row;
				if (wiersz.NrEwid != ostatniNrEwid)
				{
					ostatniNrEwid = wiersz.NrEwid;
					wiersz.LPNazImieSort = (lpOsoby++).ToString();
					wiersz.IlOsob = 1;
				}
				else
				{
					wiersz.NrEwidStr = "";
					wiersz.NazwiskoImie = "";
				}

				// With sort columns, LP increases only when the tuple of sort values differs from
				// the previous row, so equal keys share a number: keys (A,X), (A,X), (A,Y) give 1,
				// 1, 2. Null text values are read as empty strings, so null and empty count as
				// equal.
				if (kolumnySortowania.Length == 0)
				{
					wiersz.LP = (licznikWierszy + 1).ToString();
				}
				else
				{
					for (int indeks = 0; indeks < kolumnySortowania.Length; indeks++)
					{
						if (kolumnySortowania[indeks].DataType == typTekstowy && wiersz.IsNull(kolumnySortowania[indeks]))
						{
							biezaceWartosci[indeks] = "";
						}
						else
						{
							biezaceWartosci[indeks] = wiersz[kolumnySortowania[indeks]];
						}
					}
					if (licznikWierszy == 0 || !biezaceWartosci.SequenceEqual(poprzednieWartosci))
					{
						lp++;
					}
					wiersz.LP = lp.ToString();
					// The current values are copied into poprzednieWartosci rather than sharing
					// the array, because biezaceWartosci is overwritten on the next row.
					Array.Copy(biezaceWartosci, poprzednieWartosci, biezaceWartosci.Length);
				}
				licznikWierszy++;
			}
		}

		#region --- KPPLA_ZASILKI_OLD
		/// <summary>
		/// Otwiera podgląd wydruku do przekazania do ZUS
		/// </summary>
		public void WydrukZbiorowyKPPlaZasilki()
		{
			// Runs the same print with no owner window.
			WydrukZbiorowyKPPlaZasilki(null);
		}

		/// <summary>
		/// Otwiera podgląd wydruku do przekazania do ZUS
		/// </summary>
        /// <param name="oknoRodzica">Okno rodzica</param>
        public void WydrukZbiorowyKPPlaZasilki(IWin32Window oknoRodzica)
		{
			// The form's year defaults to the current accounting month's year, or to the current
			// calendar year when no accounting month is found.
			FrmPlaZasilkiWydrukOpcje frmWydrukOpcje = new FrmPlaZasilkiWydrukOpcje();
			CntrlKPOkresyObrachunkowe cntrlOkr = new CntrlKPOkresyObrachunkowe(upr);
			KPOkresySprawozdawcze miesiacObrachunkowy = cntrlOkr.DajMiesiacObrachunkowyKP();
			if (miesiacObrachunkowy != null)
			{
				frmWydrukOpcje.Rok = (int)miesiacObrachunkowy.rok;
			}
			else
			{
				frmWydrukOpcje.Rok = DateTime.Now.Year;
			}
			
			DialogResult wynik = frmWydrukOpcje.ShowDialog(oknoRodzica);
			if (wynik == DialogResult.OK)
			{
				try
				{
					// Any error while building or showing the report is shown in a dialog instead
					// of propagating.
					RptPlaZasilki rptPlaZasilki = new RptPlaZasilki(upr, this);

					rptPlaZasilki.PokazWydruk(frmWydrukOpcje.Rok, frmWydrukOpcje.Wariant, null, null, null, oknoRodzica);
				}
				catch (Exception ex)
				{
					OknaDialogowe.ErrorSzablon("Wystąpił błąd w funkcji wydruku okresów zasiłkowych", "Błąd", ex);
				}
			}
		}

        public void PokazZbioroweObliczanieKPPlaZasilki(IWin32Window oknoRodzica)
        {
            // Defaults the absence month to the current accounting month when one exists. The
            // contract type starts as UMOWA.
            FrmPlaZasilkiObliczNowe frm = new FrmPlaZasilkiObliczNowe();
            frm.TypUmowy = TypUmowyEnum.UMOWA;
            CntrlKPOkresyObrachunkowe cntrlOO = new CntrlKPOkresyObrachunkowe(upr);
            KPOkresySprawozdawcze miesiacObrachunkowy = cntrlOO.DajMiesiacObrachunkowyKP();
            if (miesiacObrachunkowy != null)
            {
                frm.RokMiesiacAbsencji = new RokMiesiac(miesiacObrachunkowy.rok.Value, miesiacObrachunkowy.mies.Value);
            }
            // The OK button never closes the form. This handler cancels the close, resets
            // DialogResult and then runs the calculation, so several runs can be made in one
            // session. Any close whose DialogResult is not OK goes through.
            frm.FormClosing += (object sender, FormClosingEventArgs args) =>
            {

                if (frm.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    args.Cancel = true;
                    frm.DialogResult = System.Windows.Forms.DialogResult.None;

                    TypUmowyEnum typUmowy = frm.TypUmowy;
                    RokMiesiac rokMiesiacAbsencji = frm.RokMiesiacAbsencji;
                    RokMiesiac rokMiesiacRozlizceniaAbsencji = frm.RokMiesiacRozlizceniaAbsencji;
                    RokMiesiac rokMiesiacRozliczeniaZasilku = frm.RokMiesiacRozliczeniaZasilku;
                    Infra.Formy.RaportPostepuDialog raportPostepu = new Infra.Formy.RaportPostepuDialog();
                    List<string> bledy = new List<string>();
                    raportPostepu.InformacjaFormat = "Obliczanie nowych zasiłków (wykonano kroków: {1} z {2})";
                    raportPostepu.Text = "Obliczanie nowych zasiłków";
                    raportPostepu.InformacjaPoczatkowa = "Pobieranie danych, proszę czekać...";
                    // The work runs in the progress dialog's Logika delegate over every person
                    // listed by DajListeOsobDoWyboru. Messages are collected in bledy, which the
                    // delegate captures and the code after ShowDialog reads.
                    raportPostepu.Logika = new Formy.RaportPostepuBGW.PracaZRaportem((IRaportPostepu reporter) =>
                    {
                        try
                        {
                            DSListaOsob dsOsoby = new DSListaOsob();
                            CntrlKPWspolne kPWspoln = new CntrlKPWspolne(upr);
                            kPWspoln.DajListeOsobDoWyboru(dsOsoby.XKOP);
                            RaportPostepuRozszerzenia.RaportPoczatekPracyEx(reporter, dsOsoby.XKOP.Count);
                            // Each KPZasilki_Oblicz call opens and commits its own ITransakcjaBD
                            // inside this one. The outer commit happens only after every person
                            // has been processed without an exception.
                            using (ITransakcjaBD transakcja = IoC.DajObiekt<ITransakcjaBD>())
                            {
                                foreach (DSListaOsob.XKOPRow row in dsOsoby.XKOP)
                                {
                                    try
                                    {
                                        // UMOWA contracts are calculated for both the basic and
                                        // the additional group, and each call adds its messages.
                                        // Any other type is calculated only for the additional
                                        // group.
                                        if (typUmowy == TypUmowyEnum.UMOWA)
                                        {
                                            string[] noweBledy = KPZasilki_Oblicz(
                                                            row.NrEwid,
                                                            typUmowy,
                                                            TypUmowyOPraceEnum.PODSTAWOWE,
                                                            rokMiesiacAbsencji,
                                                            rokMiesiacRozlizceniaAbsencji,
                                                            rokMiesiacRozliczeniaZasilku);
                                            if (noweBledy != null && noweBledy.Length > 0)
                                            {
                                                bledy.AddRange(noweBledy);
                                            }

                                            noweBledy = KPZasilki_Oblicz(
                                                         row.NrEwid,
                                                         typUmowy,
                                                         TypUmowyOPraceEnum.DODATKOWE,
                                                         rokMiesiacAbsencji,
                                                         rokMiesiacRozlizceniaAbsencji,
                                                         rokMiesiacRozliczeniaZasilku);
                                            if (noweBledy != null && noweBledy.Length > 0)
                                            {
                                                bledy.AddRange(noweBledy);
                                            }
                                        }
                                        else
                                        {
                                            string[] noweBledy = KPZasilki_Oblicz(
                                                            row.NrEwid,
                                                            typUmowy,
                                                            TypUmowyOPraceEnum.DODATKOWE,
                                                            rokMiesiacAbsencji,
                                                            rokMiesiacRozlizceniaAbsencji,
                                                            rokMiesiacRozliczeniaZasilku);
                                            if (noweBledy != null && noweBledy.Length > 0)
                                            {
                                                bledy.AddRange(noweBledy);
                                            }
                                        }
                                        RaportPostepuRozszerzenia.RaportPostepEx(reporter, 1);
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure is rethrown with the person's NrEwid in the
                                        // message, which skips the outer commit. The code below
                                        // shows the dialog's Blad when the result is Abort.
                                        throw new ApplicationException("Błąd przy przetwarzaniu osoby: " + row.NrEwid, ex);
                                    }
                                }
                                transakcja.ZatwierdzPrzyDispose();
                            }
                            RaportPostepuRozszerzenia.RaportKoniecPracyEx(reporter);
                        }
                        catch (AnulujException)
                        {
                            reporter.AnulowaniePrzetworzone = true;
                        }
                        // The delegate returns no result; only the dialog result and bledy are
                        // used afterwards.
                        return null;
                    });
                    DialogResult result = raportPostepu.ShowDialog(oknoRodzica);
                    if (result == DialogResult.Abort)
                    {
                        OknaDialogowe.ErrorSzablon("Wystąpił błąd przy obliczaniu zasiłków. Zmiany nie zostały wprowadzone.", "Błąd", raportPostepu.Blad);
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        MessageBox.Show("Opreracja została anulowana. Zmiany nie zostały wprowadzone.", "Zbiorowe obliczanie nowych zasiłków", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else //result OK
                    {
                        // Identical messages from several people or groups are shown once.
                        bledy = bledy.Distinct().ToList();
                        if (bledy.Count > 0)
                        {
                            MessageBox.Show("Nie udało się wygenerować niektórych zasiłków z poniższych powodów:" + System.Environment.NewLine + string.Join(System.Environment.NewLine, bledy.ToArray()),
                                "Uwaga", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            MessageBox.Show("Operacja wykonana poprawnie.", "Zbiorowe obliczanie nowych zasiłków", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }

                }
            };
            frm.ShowDialog(oknoRodzica);

        }

		/// <summary>
		/// Pobranie danych z tabeli KPZasChor dla podanej osoby typu umowy i grupy
		/// </summary>
		/// <param name="nrEwid">Oryginalny nrEwid</param>
		/// <param name="typUmowy">Typ umowy</param>
		/// <param name="grupaUmow">Grupa umów</param>
		/// <param name="ds">Dataset w którym zostaną wyniki</param>
		internal void DajDaneKPPlaZasilki(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum grupaUmow, DataSet ds)
		{
			// Forwards to KPZasChor with the person, contract type and group unchanged.
			KPZasChor.DajWszystkoDlaOsobyTypUmowyIGrupy(nrEwid, typUmowy, grupaUmow, ds);
		}

		/// <summary>
		/// Pobiera następny wolny numer zasiłku dla pracownika
		/// </summary>
		/// <param name="typUmowy">Typ umowy</param>
		/// <param name="nrEwid">Oryginalny numer ewidencyjny pracownika</param>
		/// <returns></returns>
		public int DajNastepnyNrZasilkuKPPlaZasilki(TypUmowyEnum typUmowy, int nrEwid)
		{
			// The next number is computed per contract type and person. KPZasilki_Oblicz asks for
			// it again before every new row.
			return KPZasChor.DajNastepnyNrZasilku(typUmowy, nrEwid);
		}

		/// <summary>
		/// Dodaje zasiłek
		/// </summary>
		/// <param name="zasilek">Obiekt do dopisania</param>
		public void DopiszKPPlaZasilki(KPZasChor zasilek)
		{
			// Inserts without a transaction or duplicate check.
			zasilek.Dopisz();
		}


		/// <summary>
		/// Funkcja służąca do zmiany atrybutów zasiłku i przekazania do absencji aktualnej daty ciągłości zasiłku
		/// </summary>
		/// <param name="zasilek">Zasiłek</param>
		/// <param name="absencjaSkojarzona">Absencja skojarzona</param>
		public void ZmienKPPlaZasilki(KPZasChor zasilek, KPAbsenc absencjaSkojarzona, bool zmianaDatCiaglosci)
		{
            // The benefit, the linked absence and, when requested, the continuity change applied
            // through ICntrlAbsencje share one transaction, committed only after all three. The
            // absence is saved before ZastosujZmianeDatyCiaglosciAbsencji receives it. A null
            // absence skips both absence steps.
            using ( ITransakcjaBD trans = IoC.DajObiekt<ITransakcjaBD>())
            {
                zasilek.Modyfikuj();
                if (absencjaSkojarzona != null)
                {
                    absencjaSkojarzona.Modyfikuj();
                    if (zmianaDatCiaglosci)
                    {
                        ICntrlAbsencje cntrl = IoC.DajObiekt<ICntrlAbsencje>();
                        cntrl.ZastosujZmianeDatyCiaglosciAbsencji(absencjaSkojarzona);
                    }
                }
                trans.ZatwierdzPrzyDispose();
            }
		}

		/// <summary>
		/// Zmiana okresu wyspowo
		/// </summary>
		/// <param name="zasChorZmiany"></param>
		/// <param name="nowaDataDo"></param>
		public void ZmienOkresKPPlaZasilki(KPZasChor zasChorZmiany, DateTime nowaDataDo)
		{
			// The new end must lie within the current period, with both ends included; anything
			// outside throws ArgumentException. okrZasDo must have a value.
			if (nowaDataDo < zasChorZmiany.okrZasOd || nowaDataDo > zasChorZmiany.okrZasDo.Value)
			{
				throw new ArgumentException("nowaDataDo");
			}

			// An unchanged end date saves nothing. Otherwise the days are counted inclusively, and
			// the amount is the valorised daily rate times the days, rounded half away from zero.
			// A start on day 1 and a new end on day 10 give 10 days, and a rate of 45.50 gives
			// 455.00.
			if (nowaDataDo != zasChorZmiany.okrZasDo.Value)
			{
				zasChorZmiany.okrZasDo = nowaDataDo;
				int wymiar = (zasChorZmiany.okrZasDo.Value - zasChorZmiany.okrZasOd.Value).Days + 1;
				zasChorZmiany.dniKalend = wymiar;
				zasChorZmiany.kwotaZasilku = Math.Round(zasChorZmiany.stawkaDzZwalor.Value * wymiar, 2, MidpointRounding.AwayFromZero);
				zasChorZmiany.oper = upr.Login;
				zasChorZmiany.dataCzas = DateTime.Now;

				zasChorZmiany.Modyfikuj();
			}
		}

		/// <summary>
		/// Usunięcie zasiłku
		/// </summary>
		/// <param name="zasilek">Zasilek do usunięcia</param>
		public void UsunKPPlaZasilki(KPZasChor zasilek)
		{
			zasilek.Usun();
		}

		
		/// <summary>
		/// Metoda służąca do pobrania danych do wydruku wykazu składników do ZUS
		/// </summary>
		/// <param name="rok"></param>
		/// <param name="wariant"></param>
		/// <param name="nrEwid">Jeżeli null nie uwzględniane</param>
		/// <param name="typUmowy">Jeżeli null nie uwzględniane</param>
		/// <param name="grupaUmow">Jeżeli null nie uwzględniane</param>
		/// <param name="ds"></param>
		public void DajDaneKPPlaZasilkiWydruk(int rok, char wariant, int? nrEwid, TypUmowyEnum? typUmowy, TypUmowyOPraceEnum? grupaUmow, DSPlaZasilkiWydruk ds)
		{
			// The table is cleared first, so repeated calls for another year or variant do not mix
			// rows. The null filters are passed on unchanged.
			ds.KPZasChor.Clear();

			KPZasChor.DajWszystkoWydruk(rok, wariant, nrEwid, typUmowy, grupaUmow, ds);

			// Po pobraniu danych trzeba wypełnić pozostałe kolumny ustalając wartości na podstawie bieżących
			foreach (DSPlaZasilkiWydruk.KPZasChorRow r in ds.KPZasChor)
			{
				// Fills the display-only columns from the loaded values, row by row.
				r.CustoOkresAbsencjiOdDo = r.OkrZasOd.ToShortDateString() + " - " + r.OkrZasDo.ToShortDateString();

				// Contract type 1 is described as basic or additional according to PodstDodat.
				// Every other type shares one description.
				if (r.TypUmowy == "1")
				{
					
					if (r.PodstDodat == "P")
					{
						r.CustTypRodzajUmowyOpis = "Umowy o pracę - podstawowe";
					}
					else
					{
						r.CustTypRodzajUmowyOpis = "Umowy o pracę - dodatkowe";
					}
				}
				else
				{
					r.CustTypRodzajUmowyOpis = "Umowy cywilnoprawne";
				}

				// Without a payment date, the payment column stays unset. With one, the list
				// reference is appended on a new line only when RokMcLPZas has exactly six
				// characters and NrListyZas is positive. The reference is the first four
				// characters as the year, the next two as the month, then the list number,
				// separated by slashes.
				if (!r.IsKPWyplatyRejestrDataWyplatyNull())
				{
					string dataWyplaty = r.KPWyplatyRejestrDataWyplaty.ToShortDateString();
					string nrListyZas = "";
					if (r.RokMcLPZas.Length == 6 && r.NrListyZas > 0)
					{
						string rokListy = r.RokMcLPZas.Substring(0, 4);
						string mc = r.RokMcLPZas.Substring(4, 2);
						nrListyZas = Environment.NewLine + string.Format("{0}/{1}/{2}", rokListy, mc, r.NrListyZas);
					}

					r.CustNrListyZasDataWyplaty = dataWyplaty + nrListyZas;
				}

			}

		}
		#endregion

        #region KPPLA_ZASILKI_PODSTAWY
        /// <summary>
        /// Clears the three base tables, then fills them for the benefit's person, code, contract
        /// type and group. Only the monthly rows honour the optional minimum and maximum month;
        /// quarterly and yearly rows are loaded without a range. The benefit's nrEwid, typUmowy and
        /// podstDodat must have values.
        /// </summary>
        public void DajDaneKPPlaZasilkiPodstawy(KPZasChor zasChor, RokMiesiac? rokMiesiacPodstawyMin, RokMiesiac? rokMiesiacPodstawyMax, DSPlaZasilki ds)
        {
            ds.KPPodstChorMc.Clear();
            ds.KPPodstChorKwart.Clear();
            ds.KPPodstChorRok.Clear();

            KPPodstChorMc.DajWszystkoDlaPracownikaZasilkuUmowyMinMaxRokMcNal(zasChor.nrEwid.Value, zasChor.kodZasilku, zasChor.typUmowy.Value, zasChor.podstDodat.Value, rokMiesiacPodstawyMin, rokMiesiacPodstawyMax, ds);
            KPPodstChorKwart.DajWszystkoDlaPracownikaZasilkuUmowy(zasChor.nrEwid.Value, zasChor.kodZasilku, zasChor.typUmowy.Value, zasChor.podstDodat.Value, ds);
            KPPodstChorRok.DajWszystkoDlaPracownikaZasilkuUmowy(zasChor.nrEwid.Value, zasChor.kodZasilku, zasChor.typUmowy.Value, zasChor.podstDodat.Value, ds);
        }

        /// <summary>
        /// The three base-row helpers forward to the entity's own save methods, with no checks and
        /// no transaction.
        /// </summary>
        internal void DopiszPodstaweChorMc(KPPodstChorMc podstawa)
        {
            podstawa.Dopisz();
        }

        internal void ZmienPodstaweChorMc(KPPodstChorMc podstawa)
        {
            podstawa.Modyfikuj();
        }

        internal void UsunPodstaweChorMc(KPPodstChorMc podstawa)
        {
            podstawa.Usun();
        }
        #endregion

		#region PrzeliczWyplate
		/// <summary>
		/// Recalculates an existing benefit and saves it. Pay system and job fraction are read as
		/// of the benefit's end date. The algorithm is number 8 for the benefit code and that pay
		/// system, falling back to one defined with an empty pay system. With no algorithm, the
		/// method throws before changing the row.
		/// </summary>
		public void KPZasilki_PrzeliczZasilek(KPZasChor zasilek)
		{
			ICntrlAbsencje cntrlAbs = IoC.DajObiekt<ICntrlAbsencje>();
			CntrlKPAlgorytmy cntrlAlgorytmy = new CntrlKPAlgorytmy(upr);

			KPAbsenc absencjaDlaZasilku = cntrlAbs.DajWierszAbsencji(zasilek.nrEwid.Value, KPEnumParser.DajTypUmowy(zasilek.typUmowy.ToString()), zasilek.nrAbsencji.Value);
			UmowaIdentyfikator uid = new UmowaIdentyfikator(absencjaDlaZasilku.nrEwid.Value,
							KPEnumParser.DajTypUmowy(absencjaDlaZasilku.typUmowy.ToString()), absencjaDlaZasilku.nrUmowy);
			string nrSysPl = KPKHP.DajSystemWynagrodzeniaPracyPracownika(uid, zasilek.okrZasDo.Value).Symbol;
			WymiarEtatu etat = default(WymiarEtatu).FromString00L00M(KPKHP.DajEtatPracownika(uid, zasilek.okrZasDo.Value));

			KPAlgorytmy algorytmUzyt = cntrlAlgorytmy.DajAlgorytmDlaNrAlgKodSkladnSysWynagr(8, zasilek.kodZasilku, nrSysPl);

			if (algorytmUzyt == null)
				algorytmUzyt = cntrlAlgorytmy.DajAlgorytmDlaNrAlgKodSkladnSysWynagr(8, zasilek.kodZasilku, string.Empty);

			if (algorytmUzyt != null)
			{
				// Bases are computed without forcing and without overwriting user edits, then
				// turned into a rate and an amount. Modyfikuj runs only after both steps.
				KPAlgorytm8Wyniki wyniki = KPZasilki_PrzeliczPodstawy(zasilek, algorytmUzyt, absencjaDlaZasilku, false, false);
				KPZasilki_PrzeliczZasilek(zasilek, algorytmUzyt, nrSysPl, etat, wyniki);

				zasilek.Modyfikuj();
			}
			else
			{
				throw new InvalidOperationException("Brak algorytmu dla zasiłku");
			}
		}

		/// <summary>
		/// Sets the base, rates and amount on the row from the algorithm results without saving it;
		/// the caller saves. The minimum monthly amount comes from the monthly limit table whose
		/// number is the algorithm's wart_Par7. A non-numeric parameter, or no limit row, leaves
		/// the minimum at 0.
		/// </summary>
		public void KPZasilki_PrzeliczZasilek(KPZasChor zasilek, KPAlgorytmy algorytm, string nrSysPl, WymiarEtatu etat, KPAlgorytm8Wyniki wynikiAlg)
		{
			decimal limitMc = 0;
			int ileMcyZMin;
			if (int.TryParse(algorytm.wart_Par7, out ileMcyZMin))
			{
				XInfra.XKPSlowniki.KPLimityMc limitWMcu = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(ileMcyZMin, zasilek.okrZasOd.Value);
				if (limitWMcu != null) limitMc = limitWMcu.minMc;
			}

			// Days come from the dniKalend already on the row. KPZasilki_Oblicz stores a negative
			// count for annulled absences, which makes the amount negative.
			int dniWMcu = zasilek.dniKalend.Value;

			int ileMczyPrzyJakichPodstawy = 0;
			decimal podstawaNetto = 0, pozaChorZUSPP = 0;

			// Counted months are used when there is at least one, or when there are no months at
			// all. The all-month totals apply only when some months exist but none of them
			// counted.
			if (wynikiAlg.IleMcyZaliczone > 0 || wynikiAlg.IleMcyWszystkie == 0)
			{
				podstawaNetto = wynikiAlg.PodstawaNettoZaliczone;
				pozaChorZUSPP = wynikiAlg.PodstawaZUSPozaChorZaliczone;
				ileMczyPrzyJakichPodstawy = wynikiAlg.IleMcyZaliczone;
			}
			else if (wynikiAlg.IleMcyZaliczone == 0 && wynikiAlg.IleMcyWszystkie != 0)
			{
				podstawaNetto = wynikiAlg.PodstawaNettoWszystkie;
				pozaChorZUSPP = wynikiAlg.PodstawaZUSPozaChorWszystkie;
				ileMczyPrzyJakichPodstawy = wynikiAlg.IleMcyWszystkie;
			}

			decimal podstawa = 0;
			decimal wyrDoMin = 0;
			// The base is raised to a floor of minimum times months times job fraction. With a
			// minimum of 1000, 12 months and a fraction of 0.5, the floor is 6000. A net of 5000
			// plus 500 other income does not exceed it, so the base becomes 5500 and the top-up
			// wyrDoMin is 500. Above the floor, the net base is used and the top-up is 0.
			if (podstawaNetto + pozaChorZUSPP > (limitMc * ileMczyPrzyJakichPodstawy * etat.DecimalEtat))
			{
				podstawa = podstawaNetto;
				wyrDoMin = 0;
			}
			else
			{
				podstawa = (limitMc * ileMczyPrzyJakichPodstawy * etat.DecimalEtat) - pozaChorZUSPP;
				wyrDoMin = podstawa - podstawaNetto;
			}

			// The daily rate is the percentage applied to the base divided by the months and then
			// by 30, rounded to cents half away from zero: a base of 36000 over 12 months at 80
			// gives 80.00. Zero months give a rate of 0. Valorisation multiplies and rounds again,
			// and the amount is that rate times the days, so 80.00 for 10 days gives 800.00.
			decimal staw = ileMczyPrzyJakichPodstawy != 0 ? (decimal)wynikiAlg.ProcZas / 100 * (podstawa / ileMczyPrzyJakichPodstawy / 30) : 0;
			staw = Math.Round(staw, 2, MidpointRounding.AwayFromZero);
			decimal waloryzacja = zasilek.wskWaloryzacji.Value;
			decimal stawZWalory = Math.Round(staw * waloryzacja, 2, MidpointRounding.AwayFromZero);
			decimal kwotaChoroby = stawZWalory * dniWMcu;

			zasilek.podstawaNetto = podstawa;
			zasilek.lMcyZaliczonych = ileMczyPrzyJakichPodstawy;
			zasilek.procZasilku = wynikiAlg.ProcZas;
			zasilek.wyrownanieDoMin = wyrDoMin;
			zasilek.stawkaDz = staw;
			zasilek.stawkaDzZwalor = stawZWalory;
			zasilek.kwotaZasilku = kwotaChoroby;
			zasilek.inneWyplatyNetto = pozaChorZUSPP;
			// The first base month is stored as a four-digit year followed by a two-digit month.
			// lMcyDoPodstawy keeps the all-month count even when counted months were used.
			zasilek.rokMc1Podstawy = string.Format("{0:0000}{1:00}", wynikiAlg.RokMcPierwszejPodstawy.Rok, wynikiAlg.RokMcPierwszejPodstawy.Miesiac);
			zasilek.lMcyDoPodstawy = wynikiAlg.IleMcyWszystkie;
			zasilek.oper = upr.Login;
			zasilek.dataCzas = DateTime.Now;
		}

		/// <summary>
		/// Finds the algorithm the same way as the recalculation above and returns the base results
		/// with forced computation. The caller decides whether user-entered values may be
		/// overwritten. This method writes nothing to zasilek itself.
		/// </summary>
		public KPAlgorytm8Wyniki KPZasilki_PrzeliczPodstawy(KPZasChor zasilek, bool nadpiszUzytkownika)
		{
			ICntrlAbsencje cntrlAbs = IoC.DajObiekt<ICntrlAbsencje>();
			CntrlKPAlgorytmy cntrlAlgorytmy = new CntrlKPAlgorytmy(upr);

			KPAbsenc absencjaDlaZasilku = cntrlAbs.DajWierszAbsencji(zasilek.nrEwid.Value, KPEnumParser.DajTypUmowy(zasilek.typUmowy.ToString()), zasilek.nrAbsencji.Value);
			UmowaIdentyfikator uid = new UmowaIdentyfikator(absencjaDlaZasilku.nrEwid.Value,
							KPEnumParser.DajTypUmowy(absencjaDlaZasilku.typUmowy.ToString()), absencjaDlaZasilku.nrUmowy);
			string nrSysPl = KPKHP.DajSystemWynagrodzeniaPracyPracownika(uid, zasilek.okrZasDo.Value).Symbol;

			KPAlgorytmy algorytmUzyt = cntrlAlgorytmy.DajAlgorytmDlaNrAlgKodSkladnSysWynagr(8, zasilek.kodZasilku, nrSysPl);

			if (algorytmUzyt == null)
				algorytmUzyt = cntrlAlgorytmy.DajAlgorytmDlaNrAlgKodSkladnSysWynagr(8, zasilek.kodZasilku, string.Empty);

			if (algorytmUzyt != null)
			{
				return KPZasilki_PrzeliczPodstawy(zasilek, algorytmUzyt, absencjaDlaZasilku, true, nadpiszUzytkownika);
			}
			else
			{
				throw new InvalidOperationException("Brak algorytmu dla zasiłku");
			}
		}

		private KPAlgorytm8Wyniki KPZasilki_PrzeliczPodstawy(KPZasChor zasilek, KPAlgorytmy algorytm, KPAbsenc absencja, bool wymuszoneObliczenie, bool nadpiszUzytkownika)
		{
			CntrlKPAlgorytmy cntrlAlgorytmy = new CntrlKPAlgorytmy(upr);

			// Looks up an earlier benefit of the same person, contract type and group linked to
			// the absence's base-continuity date. Its code, or null when there is none, is handed
			// to the algorithm. The absence must have dCiagPodstawy and dCiagAbsencji set.
			KPZasChor wczesniejszyZasilekZDatyCiaglosci = KPZasChor.DajPoprzedniZasilekDlaDatyCiaglosciPodstaw(zasilek.nrEwid.Value, zasilek.typUmowy.Value, zasilek.podstDodat.Value, zasilek.okrZasOd.Value, absencja.dCiagPodstawy.Value);

			string kodWczesniejszegoZasilkuZDatyCiaglosci = wczesniejszyZasilekZDatyCiaglosci == null ? null : wczesniejszyZasilekZDatyCiaglosci.kodZasilku;

			return cntrlAlgorytmy.KPAlgorytm8_ObliczPodstawy(
							zasilek.nrEwid.Value,                    //int nrEwid
							KPEnumParser.DajTypUmowy(zasilek.typUmowy.ToString()),        //KPEkp.TypUmowyEnum typUmowy
							KPEnumParser.DajTypUmowyOPrace(zasilek.podstDodat.ToString()),       //KPEkp.TypUmowyOPraceEnum podstDodat
							algorytm.idAlgorytmu.Value,                //int idAlgorytmu
							absencja.dCiagPodstawy.Value,                    //DateTime dataOdAbs
							absencja.dCiagAbsencji.Value,       //DateTime? dataDoAbs
							kodWczesniejszegoZasilkuZDatyCiaglosci,		//string kodZasilkuPoprzed
							wymuszoneObliczenie,                     //bool wymuszoneObliczenie
							nadpiszUzytkownika);                     //bool nadpiszUzytkownika
		}

		#endregion

		#region KP_Zasilki_Oblicz
		/// <summary>
		/// Creates new benefit rows for one person, contract type and group from the absences of
		/// the given month, skipping days already covered by existing benefits. It returns one
		/// message per absence code that has no algorithm. Inserts share one transaction, committed
		/// after all absences, and the messages are built after the commit.
		/// </summary>
		public string[] KPZasilki_Oblicz(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum podstDodat,
           RokMiesiac rokMiesiacAbsencji, RokMiesiac rokMiesiacLpAbs, RokMiesiac rokMiesiacLpZas)
		{
			Dictionary<string, bool> slownikBledow = new Dictionary<string, bool>();
			// For every absence, pay system and job fraction are read as of the last day of the
			// absence month.
			DateTime dataDoMonth = rokMiesiacAbsencji.KoniecMiesiaca;

			char podstDodatChar = KPEnumRozszerzenia.DajKod(podstDodat)[0];
			ICntrlAbsencje cntrlAbs = IoC.DajObiekt<ICntrlAbsencje>();
			CntrlKPAlgorytmy cntrlAlgorytmy = new CntrlKPAlgorytmy(upr);
			using (ITransakcjaBD transakcja = IoC.DajObiekt<ITransakcjaBD>())
			{
				//Pobranie absencji na wskazany okres dla osoby w danym typie umowy i grupie umowy
				KPAbsenc[] absencje = cntrlAbs.DajAbsencjeDoWyliczeniaPodstawyZasilku(nrEwid, KPEnumRozszerzenia.DajKod(typUmowy)[0],
					podstDodatChar, rokMiesiacAbsencji);

				foreach (KPAbsenc absencja in absencje)
				{
					TypUmowyEnum absencjaTypUmowy = KPEnumParser.DajTypUmowy(absencja.typUmowy.ToString());
					//Pobranie dni w okresie absencji
					List<PrzedzialCzasu> okresy = new List<PrzedzialCzasu>();
					// Only the part of the absence inside the month is considered. An absence
					// running from late in the previous month to day 5 yields days 1 to 5.
					PrzedzialCzasu okres = new PrzedzialCzasu(absencja.dataOd, absencja.dataDo).CzescWspolna(rokMiesiacAbsencji.JakoPrzedzialCzasu());

					//Jeżeli dla danej absencji istnieje zasiłek sprawdzamy czy nie ma nakładania się dni w miesiącu
					//Istotne jest to, bo nie można wyliczyć zasiłku na dzień, który ma zdefiniowany zasiłek!
					bool zasilekIstnieje = KPZasChor.CzyIstniejeDlaAbsencji(KPEnumRozszerzenia.DajKod(absencjaTypUmowy)[0], nrEwid, (int)absencja.nrAbsencji);
					if (zasilekIstnieje)
					{
						// When the absence already has benefits, their periods are cut out of the
						// month part and only the remaining pieces are calculated. An absence that
						// is fully covered leaves no pieces and is skipped.
						PrzedzialCzasu[] okresyZasilkuDlaAbs = KPZasChor.DajOkresyDlaAbsencji(KPEnumRozszerzenia.DajKod(absencjaTypUmowy)[0],
							nrEwid, (int)absencja.nrAbsencji);
						okresy.AddRange(okres.RoznicaBezBrzeguDni(okresyZasilkuDlaAbs));
					}
					else
					{

						okresy.Add(okres);
					}

					if (okresy.Count == 0) continue;

					//Pobranie identyfikatora umowy i etatu
					UmowaIdentyfikator uid = new UmowaIdentyfikator((int)absencja.nrEwid, absencjaTypUmowy, absencja.nrUmowy);
					string nrSysPl = KPKHP.DajSystemWynagrodzeniaPracyPracownika(uid, dataDoMonth).Symbol;
					WymiarEtatu etat = default(WymiarEtatu).FromString00L00M(KPKHP.DajEtatPracownika(uid, dataDoMonth));

					//Ustalenie algorytmu odpowiedniego dla absencji
					KPAlgorytmy[] algorytmyDoWypatrzenia = cntrlAlgorytmy.DajAlgorytmyDlaNrAlgKodPodstSysWynagr(8, absencja.kodAbsencji, nrSysPl);
					if (algorytmyDoWypatrzenia == null || algorytmyDoWypatrzenia.Length == 0)
					{
						algorytmyDoWypatrzenia = cntrlAlgorytmy.DajAlgorytmyDlaNrAlgKodPodstSysWynagr(8, absencja.kodAbsencji, string.Empty);
					}
					if (algorytmyDoWypatrzenia == null || algorytmyDoWypatrzenia.Length == 0)
					{
						// The dictionary is used as a set, so each absence code is reported once
						// however many absences share it.
						if (!slownikBledow.ContainsKey(absencja.kodAbsencji))
						{
							slownikBledow.Add(absencja.kodAbsencji, true);
						}
						continue;
					}

					// Each matching algorithm produces its own row for every remaining piece, so
					// two algorithms and two pieces give four new rows.
					foreach (KPAlgorytmy algorytmZDostepnych in algorytmyDoWypatrzenia)
					{
						foreach (PrzedzialCzasu dni in okresy)
						{
							string kod = algorytmZDostepnych.kodSkladn;
							// The length is inclusive, so days 1 to 5 give 5. An annulled absence
							// stores -5, so the computed amount comes out negative.
							int wymiar = dni.WyliczDlugosc().Days + 1;

							//jeżeli nastąpiło anulowanie to wymiar będzie ujemny - chodzi o otrzymanie właściwego do wypłaty
							if (absencja.anulowanie == true)
								wymiar *= (-1);

							decimal staw = 1;
							// The benefit number is fetched again for every row, after the
							// previous row's Dopisz. List months are stored as a four-digit year
							// plus a two-digit month.
							KPZasChor zasilek = new KPZasChor(KPEnumRozszerzenia.DajKod(absencjaTypUmowy)[0], nrEwid,
									DajNastepnyNrZasilkuKPPlaZasilki(absencjaTypUmowy, nrEwid), (int)absencja.nrAbsencji,
									absencja.nrUmowy, podstDodatChar, dni.DataOd, dni.DataDo, wymiar, absencja.anulowanie.Value, 0, kod, 0, 0, 0,
									0, 0, 0, 0, staw, 0, string.Format("{0:0000}{1:00}", rokMiesiacLpAbs.Rok, rokMiesiacLpAbs.Miesiac),
									string.Format("{0:0000}{1:00}", rokMiesiacLpZas.Rok, rokMiesiacLpZas.Miesiac), 0, 0, 0, "", 0, upr.Login, DateTime.Now);
							// Bases are computed for the new row, then its rate and amount are set
							// before it is inserted.
							KPAlgorytm8Wyniki wynikiAlg = KPZasilki_PrzeliczPodstawy(zasilek, algorytmZDostepnych, absencja, false, false);
							KPZasilki_PrzeliczZasilek(zasilek, algorytmZDostepnych, nrSysPl, etat, wynikiAlg);
							zasilek.Dopisz();
						}
					}
				}
				transakcja.ZatwierdzPrzyDispose();
			}

			List<string> wyniki = new List<string>();
			foreach (string brakowyBlad in slownikBledow.Keys)
			{
				wyniki.Add("Brak kodu zasiłku dla absencji: " + brakowyBlad + " - brak algorytmu numer 8");
			}
			return wyniki.ToArray();
		}

		/// <summary>
		/// Funkcja która z jednego zasiłku przekazanego jako parametr dodaje dziennik listy płac dla rejestru
		/// płacowego i dla zasiłku. Jeżeli numer listy dla zasiłku i absencji jest ustawiony to nie dodaje pozycji.
        /// Funkcja bez oryginału absencji
		/// </summary>
		/// <param name="zasChor">Zasiłek</param>
		/// <param name="rokMiesiacLpAbs">Rok miesiąc na którą wypłata absencji, ustawiane na oknie dla absencji</param>
		/// <param name="nrListyAbs">Numer listy wypłaty absencji, ustawiane na oknie dla absencji</param>
		/// <param name="rokMiesiacLpZas">Rok miesiąc na którą wypłata zasiłku, ustawiane na oknie dla zasiłku</param>
		/// <param name="nrListyZas">Numer listy wypłaty zasiłku, ustawiane na oknie dla zasiłku</param>
		public void PrzekazanieDoListyPlacPlaZasilki(KPZasChor zasChor, RokMiesiac? rokMiesiacLpAbs, int? nrListyAbs, RokMiesiac? rokMiesiacLpZas, int? nrListyZas)
		{
			// Posts a benefit to payroll lists in two independent parts: the absence line for
			// rokMiesiacLpAbs and nrListyAbs, and the benefit amount line for rokMiesiacLpZas and
			// nrListyZas. Each part runs only when the row has no list number yet and a non-zero
			// one is given. The row is saved only if a month or list number changed, and
			// everything shares one transaction.
			bool czyZmianaZasilku = false;

			using (ITransakcjaBD transakcja = IoC.DajObiekt<ITransakcjaBD>())
			{

				// Contract type 1 posts to register P; every other type posts to register C.
				char podObecnyZasilek = zasChor.typUmowy.Value == '1' ? 'P' : 'C';
				UmowaIdentyfikator umowaZasilku = new UmowaIdentyfikator(zasChor.nrEwid.Value, KPEnumParser.DajTypUmowy(zasChor.typUmowy.ToString()),
											zasChor.nrUmowy);
				CntrlListaPlac cntrlLP = new CntrlListaPlac(upr);
				ICntrlZatrudnienie cntrlZat = IoC.DajObiekt<ICntrlZatrudnienie>();
				ICntrlAbsencje cntrlAbs = IoC.DajObiekt<ICntrlAbsencje>();
				KPAbsenc absencja = cntrlAbs.DajWierszAbsencji(zasChor.nrEwid.Value, KPEnumParser.DajTypUmowy(zasChor.typUmowy.ToString()), zasChor.nrAbsencji.Value);

				DniGodzRobocze dniRobocze;
				// Working days and hours of the whole benefit period are computed once and written
				// to both lines.
				cntrlAbs.KPKalCzasRob(zasChor.okrZasOd.Value, zasChor.okrZasDo.Value, umowaZasilku, out dniRobocze);

				if (rokMiesiacLpAbs != null)
				{
					string rokMcLPAbs = string.Format("{0:0000}{1:00}", rokMiesiacLpAbs.Value.Rok, rokMiesiacLpAbs.Value.Miesiac);
					// A month is written back only when it differs from the stored yyyyMM text, so
					// passing the same month does not mark the row as changed.
					if (rokMcLPAbs != zasChor.rokMcLPAbs)
					{
						zasChor.rokMcLPAbs = rokMcLPAbs;
						czyZmianaZasilku = true;
					}
				}

				if (rokMiesiacLpZas != null)
				{
					string rokMcLPZas = string.Format("{0:0000}{1:00}", rokMiesiacLpZas.Value.Rok, rokMiesiacLpZas.Value.Miesiac);
					if (rokMcLPZas != zasChor.rokMcLPZas)
					{
						zasChor.rokMcLPZas = rokMcLPZas;
						czyZmianaZasilku = true;
					}
				}

				// rokMiesiacLpAbs must have a value whenever a non-zero nrListyAbs is given, as
				// .Value is read. If the list already holds a line for this benefit, absence code
				// and numbers, no line is added, but the list number is still stored.
				if (zasChor.nrListyAbs.GetValueOrDefault(0) == 0 && nrListyAbs.GetValueOrDefault(0) != 0)
				{
					int okresO = XInfra.XOkresy.DajOkresDlaDaty(rokMiesiacLpAbs.Value.KoniecMiesiaca, true).okresO;
					if (!KPWyplatySkladniki.CzyIstniejeDlaUmowySkladnikaZasilku(okresO, podObecnyZasilek, rokMiesiacLpAbs.Value, nrListyAbs.Value,
										umowaZasilku, absencja.kodAbsencji, zasChor.nrZasilku.Value, zasChor.nrAbsencji.Value))
					{
						cntrlLP.KPWyplaty_Osoby_Dopisz(podObecnyZasilek, okresO, rokMiesiacLpAbs.Value.Rok, rokMiesiacLpAbs.Value.Miesiac, nrListyAbs.Value,
										zasChor.nrEwid.Value, zasChor.typUmowy.Value, zasChor.nrUmowy, zasChor.podstDodat.Value, "");
						//BEZ GŁĘBOKIEJ WALIDACJI ZE WZGLĘDU NA BRAK ORYGINAŁU ABSENCJI
						KrotkieDaneUmowy[] dostepneUmowy = cntrlZat.DajWykazUmowKrotkieDane(umowaZasilku.NrEwid,
							new PrzedzialCzasu(new DateTime(1800, 1, 1), rokMiesiacLpAbs.Value.KoniecMiesiaca),
							KPEnumParser.DajTypUmowyOPrace(zasChor.podstDodat.ToString()), umowaZasilku.TypUmowy);

						KrotkieDaneUmowy daneUmowy = null;

						// For contracts other than UMOWA, the line goes to the benefit's own
						// contract when it is in the list. Otherwise, and always for UMOWA, the
						// most recently started contract up to the end of the month is used. First
						// throws when no contract is found.
						if (umowaZasilku.TypUmowy != TypUmowyEnum.UMOWA)
						{
							daneUmowy = dostepneUmowy.Where(u => u.NrUmowy == umowaZasilku.NrUmowy && u.TypUmowy == KPEnumRozszerzenia.DajKod(umowaZasilku.TypUmowy)[0]).FirstOrDefault();
						}
						
						if (daneUmowy == null)
						{
							daneUmowy = dostepneUmowy.OrderByDescending(u => u.DataUmowyOd).First();
						}
						int idIndeksK = 0;
						// The cost index comes from the cost-position record valid at the month's
						// end, matched by plant, position, account and order. Without such a
						// record, index 0 is written.
						KPKUPiCStKosz stKosz = KPKUPiCStKosz.DajObiektNajstarszyDoDaty(zasChor.nrEwid.Value, zasChor.typUmowy.Value, zasChor.nrUmowy, rokMiesiacLpAbs.Value.KoniecMiesiaca);
						if (stKosz != null)
						{
							XIndeksKosztow idKoszt = XIndeksKosztow.DajObiekt(stKosz.syZak, stKosz.syStan, stKosz.kontoKosztow, stKosz.syZlec);
							idIndeksK = idKoszt.indeksK.Value;
						}

						// The line id is one above the highest on that list. Its quantity is the
						// correction days for a correction and the calendar days otherwise. After
						// insertion, the person is registered on the list through
						// KPLPRejestr_Osoba.
						KPWyplatySkladniki skladnik = new KPWyplatySkladniki(okresO, podObecnyZasilek, (int)rokMiesiacLpAbs.Value.Rok, (int)rokMiesiacLpAbs.Value.Miesiac, nrListyAbs,
										KPWyplatySkladniki.DajMaxIdPozycjiLP(okresO, podObecnyZasilek, rokMiesiacLpAbs.Value.Rok, rokMiesiacLpAbs.Value.Miesiac, nrListyAbs.Value) + 1,
										zasChor.nrEwid, daneUmowy.NrUmowy, zasChor.typUmowy, zasChor.nrUmowy, zasChor.podstDodat, absencja.kodAbsencji, "",
										zasChor.czyKorekta.Value ? zasChor.dniKorekty.Value : zasChor.dniKalend.Value,
										zasChor.nrAbsencji, zasChor.nrZasilku, zasChor.okrZasOd, zasChor.okrZasDo,
										(int)rokMiesiacLpAbs.Value.Rok, (int)rokMiesiacLpAbs.Value.Miesiac, (int?)0, null, 0, 0, 0, 0, "",
										absencja.nrDokumentu, "10", (int?)0, (int?)0, (int?)0, dniRobocze.DniRobocze, dniRobocze.GodzinyRobocze.DecimalHM, idIndeksK, upr.Login, DateTime.Now);
						skladnik.Dopisz();
						cntrlLP.KPLPRejestr_Osoba(skladnik.rejestrLP.Value, new RokMiesiac(skladnik.rokObrach.Value, skladnik.mcObrach.Value), skladnik.nrListy.Value,
										skladnik.nrEwid.Value, skladnik.nrUmowyWyplaty);
					}
					zasChor.nrListyAbs = nrListyAbs;
					czyZmianaZasilku = true;
				}

				// The benefit part has the same conditions: rokMiesiacLpZas must have a value when
				// nrListyZas is non-zero, and an existing line with the benefit code and numbers
				// prevents a second one.
				if (zasChor.nrListyZas.GetValueOrDefault(0) == 0 && nrListyZas.GetValueOrDefault(0) != 0)
				{
					int okresO = XInfra.XOkresy.DajOkresDlaDaty(rokMiesiacLpZas.Value.KoniecMiesiaca, true).okresO;
					if (!KPWyplatySkladniki.CzyIstniejeDlaUmowySkladnikaZasilku(okresO, podObecnyZasilek, rokMiesiacLpZas.Value, nrListyZas.Value,
										umowaZasilku, zasChor.kodZasilku, zasChor.nrZasilku.Value, zasChor.nrAbsencji.Value))
					{
						cntrlLP.KPWyplaty_Osoby_Dopisz(podObecnyZasilek, okresO, rokMiesiacLpZas.Value.Rok, rokMiesiacLpZas.Value.Miesiac, nrListyZas.Value,
										zasChor.nrEwid.Value, zasChor.typUmowy.Value, zasChor.nrUmowy, zasChor.podstDodat.Value, "");
						//BEZ GŁĘBOKIEJ WALIDACJI ZE WZGLĘDU NA BRAK ORYGINAŁU ABSENCJI
						KrotkieDaneUmowy[] dostepneUmowy = cntrlZat.DajWykazUmowKrotkieDane(umowaZasilku.NrEwid,
							new PrzedzialCzasu(new DateTime(1800, 1, 1), rokMiesiacLpZas.Value.KoniecMiesiaca),
							KPEnumParser.DajTypUmowyOPrace(zasChor.podstDodat.ToString()), umowaZasilku.TypUmowy);

						KrotkieDaneUmowy daneUmowy = null;

						if (umowaZasilku.TypUmowy != TypUmowyEnum.UMOWA)
						{
							daneUmowy = dostepneUmowy.Where(u => u.NrUmowy == umowaZasilku.NrUmowy && u.TypUmowy == KPEnumRozszerzenia.DajKod(umowaZasilku.TypUmowy)[0]).FirstOrDefault();
						}

						if (daneUmowy == null)
						{
							daneUmowy = dostepneUmowy.OrderByDescending(u => u.DataUmowyOd).First();
						}

						int idIndeksK = 0;
						KPKUPiCStKosz stKosz = KPKUPiCStKosz.DajObiektNajstarszyDoDaty(zasChor.nrEwid.Value, zasChor.typUmowy.Value, zasChor.nrUmowy, rokMiesiacLpZas.Value.KoniecMiesiaca);
						if (stKosz != null)
						{
							XIndeksKosztow idKoszt = XIndeksKosztow.DajObiekt(stKosz.syZak, stKosz.syStan, stKosz.kontoKosztow, stKosz.syZlec);
							idIndeksK = idKoszt.indeksK.Value;
						}

						// The rate is 1 when the period's balance currency equals the list's
						// currency, ignoring case; otherwise it comes from
						// DajKursDoWalutyBilansowej. The line also carries kwotaZasilku divided by
						// that rate and rounded to cents, so 1000 at a rate of 4 gives 250.00, and
						// a rate of 0 gives 0.
						string syWaluty = XFirmaCechy.DajWaluteBilansowa(okresO);

						string waluta = KPWyplatyRejestr.DajSyWaluty(okresO, podObecnyZasilek, rokMiesiacLpZas.Value, nrListyZas.Value);
						decimal kurs;
						if (String.Equals(syWaluty, waluta, StringComparison.CurrentCultureIgnoreCase))
						{
							kurs = 1;
						}
						else
						{
							kurs = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(okresO, podObecnyZasilek, rokMiesiacLpZas.Value, nrListyZas.Value, waluta);
						}

						// The line's year and month of origin come from rokMiesiacLpAbs when
						// given, and from rokMiesiacLpZas otherwise. The description reads korekta
						// for correction rows.
						KPWyplatySkladniki skladnik = new KPWyplatySkladniki(okresO, podObecnyZasilek, (int)rokMiesiacLpZas.Value.Rok, (int)rokMiesiacLpZas.Value.Miesiac, nrListyZas,
										KPWyplatySkladniki.DajMaxIdPozycjiLP(okresO, podObecnyZasilek, rokMiesiacLpZas.Value.Rok, rokMiesiacLpZas.Value.Miesiac, nrListyZas.Value) + 1,
										zasChor.nrEwid, daneUmowy.NrUmowy, zasChor.typUmowy, zasChor.nrUmowy, zasChor.podstDodat, zasChor.kodZasilku, (zasChor.czyKorekta.Value ? "korekta" : ""),
										zasChor.kwotaZasilku.Value, zasChor.nrAbsencji, zasChor.nrZasilku, zasChor.okrZasOd, 
										zasChor.okrZasDo, (int?)(rokMiesiacLpAbs.HasValue ? rokMiesiacLpAbs.Value.Rok : rokMiesiacLpZas.Value.Rok), 
										(int?)(rokMiesiacLpAbs.HasValue ? rokMiesiacLpAbs.Value.Miesiac : rokMiesiacLpZas.Value.Miesiac), (int?)0,
										syWaluty, 1, zasChor.kwotaZasilku, kurs, kurs == 0 ? 0 : Math.Round((decimal)zasChor.kwotaZasilku / kurs, 2, MidpointRounding.AwayFromZero),
										"", absencja.nrDokumentu, "10", (int?)0, (int?)0, (int?)0, dniRobocze.DniRobocze, dniRobocze.GodzinyRobocze.DecimalHM, idIndeksK, upr.Login, DateTime.Now);
						skladnik.Dopisz();
						cntrlLP.KPLPRejestr_Osoba(skladnik.rejestrLP.Value, new RokMiesiac(skladnik.rokObrach.Value, skladnik.mcObrach.Value), skladnik.nrListy.Value,
										skladnik.nrEwid.Value, skladnik.nrUmowyWyplaty);
					}
					zasChor.nrListyZas = nrListyZas;
					czyZmianaZasilku = true;
				}

				// oper and dataCzas are refreshed only when something changed, but the transaction
				// is committed either way.
				if (czyZmianaZasilku)
				{
					zasChor.oper = upr.Login;
					zasChor.dataCzas = DateTime.Now;

					zasChor.Modyfikuj();
				}
				transakcja.ZatwierdzPrzyDispose();
			}

		}

		#endregion

		/// <summary>
		/// This overload and the next run the full action with no preset month or person.
		/// </summary>
		[InfraExecutable("NKP", "Wyrównanie miesięcznego zasiłku macierzyńskiego")]
		public void KPPLA_ZASILKI_AkcjeZbiorowe_MinimalnyZASILEKMc() 
		{
			KPPLA_ZASILKI_AkcjeZbiorowe_MinimalnyZASILEKMc(null);
		}

		public void KPPLA_ZASILKI_AkcjeZbiorowe_MinimalnyZASILEKMc(IWin32Window rodzic)
		{
			KPPLA_ZASILKI_AkcjeZbiorowe_MinimalnyZASILEKMc(rodzic, null, null, null);
		}

		/// <summary>
		/// Adds, for each person, one row of the selected top-up component for a chosen month. The
		/// amount is the form's limit prorated by the days covered, minus the benefits already
		/// linked to that component through relation 02. Rows already placed on a list are left
		/// alone, and an unlisted earlier top-up is deleted and rebuilt. prok and pmc preset the
		/// month only when both are given, and nrewid limits the action to one person.
		/// </summary>
		public void KPPLA_ZASILKI_AkcjeZbiorowe_MinimalnyZASILEKMc(IWin32Window rodzic, int? prok, int? pmc, int? nrewid)
		{
			// waloryzacja is written as 1 into each new row's wskWaloryzacji.
			int waloryzacja = 1;
            DSZasilekMinimalny dsSKL = DajDSZasilekMinimalny_PAR("02");
            RokMiesiac miesiacAbsencji = new RokMiesiac();
            if (prok != null && pmc != null)
            {
                miesiacAbsencji.Rok = (int)prok;
                miesiacAbsencji.Miesiac = (int)pmc;
            }
            using (FrmPlaZasilkiMinimalnyParam frmPar = new FrmPlaZasilkiMinimalnyParam(rodzic, upr, this, dsSKL, miesiacAbsencji))
            {
                if (frmPar.ShowDialog(rodzic) == DialogResult.OK)
                {
                    miesiacAbsencji = frmPar.McRok;
                    // rokmc is the four-digit year followed by the zero-padded month, the same
                    // yyyyMM format stored on benefit rows.
                    string rokmc = miesiacAbsencji.Rok.ToString() + miesiacAbsencji.Miesiac.ToString("00");
                    int dniMcu = DateTime.DaysInMonth(miesiacAbsencji.Rok, miesiacAbsencji.Miesiac);

                    XSlSkPl wyrownanie = frmPar.Wyrownanie;

                    //Pobranie wyrównania na składniki minimum
                    XSlSkPlPowiazania[] slownikwyrownaniaPowiazania = XSlSkPlPowiazania.DajObiektyDlaPowiazania(wyrownanie.kodSkl, "02");
                    int lp = 0;
                    string[] wybraneSkladniki = slownikwyrownaniaPowiazania.Select(ob => ob.kodSkladnika).ToArray();

                    KPZasChor[] zasilki = KPZasChor.DajDlaRokMcLpABS(rokmc, wybraneSkladniki, nrewid);
                    if (zasilki != null)
                    {
                        // Benefits are grouped by person, and every sum and date range below is
                        // per person.
                        int[] nrewidtab = zasilki.Select(rw => rw.nrEwid.Value).Distinct().ToArray<int>();
                        foreach (int nrew in nrewidtab)
                        {
                            KPZasChor[] zasilkiEw = zasilki.Where(rw => rw.nrEwid == nrew).ToArray();

                            decimal stalewyn = 0;
                            int ilrobocze = 0;
                            DateTime? datamin = null;
                            DateTime? datamax = null;
                            int absencja = 0;
                            string rokmcabs = "";

                            #region WYLICZAM SUMĘ STAŁĄ DLA EW NR
                            bool czyPodstawowy = false;
                            // Adds up the person's amounts, marks the result basic if any row is
                            // P, and keeps the earliest start and the latest end. The absence
                            // number is taken from the last row read.
                            foreach (KPZasChor rwzasil in zasilkiEw)
                            {
                                stalewyn = stalewyn + (decimal)rwzasil.kwotaZasilku;
                                if (rwzasil.podstDodat.Value == 'P') czyPodstawowy = true;
                                if (datamin == null) datamin = rwzasil.okrZasOd;
                                else datamin = datamin < rwzasil.okrZasOd ? datamin : rwzasil.okrZasOd;
                                if (datamax == null) datamax = rwzasil.okrZasDo;
                                else datamax = datamax > rwzasil.okrZasDo ? datamax : rwzasil.okrZasDo;
                                absencja = (int)rwzasil.nrAbsencji;
                                rokmcabs = rwzasil.rokMcLPAbs;
                            }

                            #region WERSJA BEZ PODATKU 

                            // With BezPodatku, the sum is reduced by tax at the lowest rate in
                            // table 1 for the change date effective at the start of the year. Both
                            // roundings use Math.Round's default round-half-to-even rule. A sum of
                            // 1234.56 at rate 12 rounds to 1235, which gives 148.2 and a tax of
                            // 148, leaving 1086.56.
                            if (frmPar.BezPodatku)
                            {
                                DateTime dataDane = new DateTime(miesiacAbsencji.Rok, 1, 1);
                                XInfra.XKPSlowniki.KPLimityRok limR = XInfra.XKPSlowniki.KPLimityRok.DajObiektNajnowszyDoDatyMinLP(1, dataDane);
                                if (limR != null)
                                {
                                    XInfra.XKPSlowniki.KPLimityRok[] limTRdata = XInfra.XKPSlowniki.KPLimityRok.DajObiektyDataZmiany(1, limR.dataZmiany);
                                    decimal proc = limTRdata.Min(ob => ob.stopa);
                                    decimal podatek = Math.Round(Math.Round(stalewyn, 0) * proc / 100, 0); // podatek z zasiłku

                                    stalewyn = stalewyn - podatek;
                                }
                            }
                            #endregion 


                            // Covered days are counted inclusively from the earliest start to the
                            // latest end, even if the rows leave gaps.
                            System.TimeSpan okresdni = (TimeSpan)(datamax - datamin);
                            int rokilegzas = okresdni.Days + 1;

                            KPZasChor szablon = null;

                            // An existing top-up row for the month that is already on a list ends
                            // processing for that person. An unlisted one is deleted right away
                            // and reused as the template, so if the new amount is not positive the
                            // person ends with no top-up row.
                            KPZasChor[] dosk = KPZasChor.DajDlaRokMcLpZAS(rokmc, wyrownanie.kodSkl, nrew);
                            if (dosk.Length > 0)
                            {
                                szablon = dosk[0];
                                if (dosk[0].nrListyZas != null && dosk[0].nrListyZas > 0)
                                {
                                    #region ZASILEK ZAKSIĘGOWANY
                                    continue;
                                    #endregion ZASILEK USUNIĘTY

                                }
                                else dosk[0].Usun();
                            }
                            #endregion WYLICZAM SUMĘ STAŁĄ DLA EW NR
                            // Otherwise the person's first source row becomes the template. It is
                            // not updated: its fields are overwritten, and Dopisz inserts it as a
                            // new row under the next benefit number.
                            if (szablon == null) szablon = zasilkiEw[0];

                            //nowy zasilek dopisywany
                            szablon.nrZasilku = KPZasChor.DajNastepnyNrZasilku(KPEnumParser.DajTypUmowy(szablon.typUmowy.Value.ToString()), szablon.nrEwid.Value);
                            szablon.okrZasOd = datamin;
                            szablon.okrZasDo = datamax;
                            szablon.nrAbsencji = (int)absencja;
                            if (czyPodstawowy == true) szablon.podstDodat = 'P';
                            szablon.dniKalend = (int)rokilegzas;
                            szablon.czyKorekta = false;
                            szablon.dniKorekty = 0;
                            szablon.kodZasilku = wyrownanie.kodSkl;
                            szablon.wyrownanieDoMin = 0;
                            szablon.podstawaNetto = 0;
                            szablon.lMcyZaliczonych = 0;
                            szablon.procZasilku = 0;
                            szablon.stawkaDz = 0;
                            szablon.stawkaDzZwalor = 0;
                            szablon.kwotaZasilku = 0;

                            // The limit is prorated by the covered days, capped at the month's
                            // length, rounded to cents and reduced by the net sum. A limit of
                            // 1000, 15 days of a 30-day month and a sum of 300 give 200. Covering
                            // the whole month or more uses the full limit.
                            decimal nowykwota = Math2.ZaokraglijMat(frmPar.KwotaLimitu * ((decimal)(rokilegzas < dniMcu ? rokilegzas : dniMcu) / (decimal)dniMcu), (decimal)0.01) - stalewyn;

                            if (nowykwota > 0) szablon.kwotaZasilku = nowykwota;
                            szablon.wskWaloryzacji = waloryzacja;
                            szablon.inneWyplatyNetto = 0;
                            szablon.rokMcLPAbs = "";
                            szablon.rokMcLPZas = rokmc;
                            szablon.nrListyAbs = 0;
                            szablon.nrListyZas = 0;
                            szablon.nrZasilkuMagic = 0;
                            // Only a positive amount is inserted and counted for the final
                            // message.
                            if (nowykwota > 0)
                            {
                                szablon.Dopisz();
                                lp = lp + 1;
                            }

                        }
                    }
                    MessageBox.Show(rodzic, "Dopisanych pozycji: " + lp.ToString(), "Zakończono działanie funkcji");
                }
            }
        }

        [InfraExecutable("NKP", "Wyrównanie miesięcznego zasiłku macierzyńskiego - definicja")]
        public void KPPLA_ZASILKI_DefinicjaPowiazania()
        {
            KPPLA_ZASILKI_DefinicjaPowiazania(null);
        }

        /// <summary>
        /// Loads dictionary area Z and all relations of type 02 with their symbols and names, then
        /// opens the definition form with this controller.
        /// </summary>
        public void KPPLA_ZASILKI_DefinicjaPowiazania(IWin32Window rodzic)
        {
            DSZasilekMinimalny DS = new DSZasilekMinimalny();
            XSlSkPl.DajObszarSlownika("Z", DS);
            XSlSkPlPowiazania.DajWszystko(DS, "02");
            XSlSkPlPowiazania.DajSymbolNazweDlaAktywnegoTypuPowiazania(DS, "02");
            using (FrmPlaZasilkiMinimalnyDefinicja frmDef = new FrmPlaZasilkiMinimalnyDefinicja(rodzic, upr, this, DS))
            {
				frmDef.ShowDialog(rodzic);
            }
        }

        /// <summary>
        /// Builds the same data as the definition form, but lists the related components through
        /// the Distinct variant into XSlSkPlPowiazaniaWykazPowiazanych. The top-up action passes
        /// 02.
        /// </summary>
        internal DSZasilekMinimalny DajDSZasilekMinimalny_PAR(string typPowiazania)
        {
            DSZasilekMinimalny DS = new DSZasilekMinimalny();
            XSlSkPl.DajObszarSlownika("Z", DS);
            XSlSkPlPowiazania.DajWszystko(DS, typPowiazania);
            XSlSkPlPowiazania.DajSymbolDistinctNazweDlaAktywnegoTypuPowiazania(DS, typPowiazania, DS.XSlSkPlPowiazaniaWykazPowiazanych.TableName);
            return DS;
        }


		#region HandlPodatki
		#region KP_Podatki_...

		/// <summary>
		/// Returns the DataSet filled by KPPodatki for the person's NrEwid, year, income source and
		/// tax type.
		/// </summary>
		public DataSet DajDanePodatki(KluczXKOP wybranaOsoba, int rokPodatkowy, string zrodloPrzychodow, string typPodatku, DataSet ds)
		{
			return KPPodatki.DajWszystko(wybranaOsoba.NrEwid, rokPodatkowy, zrodloPrzychodow, typPodatku, ds);
		}

		/// <summary>
		/// Dodaje do bazy danych obiekt wprowadzony w oknie edycji
		/// </summary>
		public KPPodatki Dopisz(KluczXKOP wybranaOsoba, int rokPodatkowy, string zrodoPrzychodow, string typPodatku, IWin32Window oknoRodzica)
		{
			// Only a non-null entity from the form is inserted. The form's result, null included,
			// is returned unchanged.
			KPPodatki podatki = null;

			FrmPlaPodatkiEdycja frm = new FrmPlaPodatkiEdycja(this, upr);
			podatki = frm.Dopisz(wybranaOsoba, rokPodatkowy, zrodoPrzychodow, typPodatku, oknoRodzica);
			if (podatki != null)
			{
				podatki.Dopisz();
			}

			return podatki;
		}

		/// <summary>
		/// Zmienia dane na obiekt zmieniony w oknie edycji
		/// </summary>
		/// <param name="ent">Zmieniany obiekt</param>
		public KPPodatki Modyfikuj(KPPodatki ent, KluczXKOP wybranaOsoba, int rokPodatkowy, string zrodoPrzychodow, string typPodatku, IWin32Window oknoRodzica)
		{
			// Same flow as Dopisz: the form's result is saved with Modyfikuj only when it is not
			// null.
			KPPodatki podatki = null;

			FrmPlaPodatkiEdycja frm = new FrmPlaPodatkiEdycja(this, upr);
			podatki = frm.Modyfikuj(ent, wybranaOsoba, rokPodatkowy, zrodoPrzychodow, typPodatku, oknoRodzica);
			if (podatki != null)
			{
				podatki.Modyfikuj();
			}

			return podatki;
		}

		/// <summary>
		/// Usuwa obiekt we wskazanej bazie
		/// </summary>
		/// <param name="ent">Usuwany obiekt</param>
		public void Usun(KPPodatki ent)
		{
			ent.Usun();
		}

		#endregion

		#region "Podatki - funkcje pomocnicze"
		/// <summary>
		/// When nothing is found, returns false with -1 for both bounds, an empty category and no
		/// interval. Years below 1900 are rejected without a query. The row used is the one with
		/// the lowest Lp for the table and date.
		/// </summary>
		public bool KPDaj_LimitT_Mc(int nrTablicy, DateTime dataPrzych, out decimal retMin, out decimal retMax, out string retKategoria, out bool retCzyPrzedzial)
		{
			bool czyJestWynik = false;
			retMin = -1;
			retMax = -1;
			retKategoria = "";
			retCzyPrzedzial = false;

			if (dataPrzych.Year >= 1900)
			{
				XInfra.XKPSlowniki.KPLimityMc limMax = XInfra.XKPSlowniki.KPLimityMc.DajObiektMinLp(nrTablicy, dataPrzych);

				if (limMax != null)
				{
					retMin = (decimal)limMax.minMc;
					retMax = (decimal)limMax.maxMc;
					retKategoria = limMax.kateg;
					retCzyPrzedzial = limMax.czyPrzedzial;
					czyJestWynik = true;
				}
			}

			return czyJestWynik;
		}

		/// <summary>
		/// Like the monthly version, but reads the newest yearly row on or before the start of the
		/// year, with the lowest Lp. KPPLA_Podatek_RR treats a retMax of -1 as a missing table.
		/// </summary>
		public bool KPDaj_LimitT_Rok(int nrTablicy, int rok, out decimal retMin, out decimal retMax, out string retKategoria, out bool retCzyPrzedzial)
		{
			bool czyJestWynik = false;
			retMin = -1;
			retMax = -1;
			retKategoria = "";
			retCzyPrzedzial = false;

			if (rok >= 1900)
			{
				//Pobranie tylko z najbardziej aktualnej daty
				XInfra.XKPSlowniki.KPLimityRok limMax = XInfra.XKPSlowniki.KPLimityRok.DajObiektNajnowszyDoDatyMinLP(nrTablicy, new DateTime(rok,1,1));

				if (limMax != null)
				{
					retMin = (decimal)limMax.minRok;
					retMax = (decimal)limMax.maxRok;
					retKategoria = limMax.kateg;
					retCzyPrzedzial = limMax.czyPrzedzial;
					czyJestWynik = true;
				}
			}

			return czyJestWynik;
		}

		/// <summary>
		/// Funkcja zwraca true jeżeli tablica składnika jest progresywna, a wynik null jeżeli brak tablicy lub nie jest progresywna
		/// </summary>
		/// <param name="nrTablicyKP"></param>
		/// <param name="rok"></param>
		/// <param name="dochod"></param>
		/// <param name="podatek"></param>
		/// <param name="stopa"></param>
		/// <returns></returns>
		public bool KPPLA_PODATEK_WgProgu(int nrTablicyKP, int rok, decimal dochod, out decimal? podatek, out decimal? stopa)
		{
			// Only progressive tables are used. For any other table, the method returns false and
			// leaves both outputs null. Rows effective at the start of the year are taken in
			// ascending MinRok order. The last band's upper bound is raised to 99999999 in the
			// loaded row, so every income up to that bound falls into some band.
			bool czyTablicaIstnieje = false;
			podatek = null;
			stopa = null;

			if (XInfra.XKPSlowniki.KPLimityNaglowki.CzyTabelaProgresywna(nrTablicyKP))
			{
				DSKPLimityRok ds = new DSKPLimityRok();
				XInfra.XKPSlowniki.KPLimityRok.DajWszystkoDlaTabeliIDaty(nrTablicyKP, new DateTime(rok, 1, 1), ds);

				decimal dochodRemaining = dochod;
				podatek = 0;
				stopa = 0;
				czyTablicaIstnieje = true;

				int liczbaPozycji = ds.KPLimityRok.Count;
				int lpPozycji = 0;
				foreach (DSKPLimityRok.KPLimityRokRow row in ds.KPLimityRok.OrderBy(l => l.MinRok))
				{
					lpPozycji++;
					if (lpPozycji == liczbaPozycji) row.MaxRok = 99999999;
				
					// Each band fully below the income adds its whole width at its rate, and the
					// first band reaching the income taxes the remainder and stops. With bands
					// 0–1000 at 10 and 1000 upward at 20, an income of 1500 gives 100 plus 20
					// percent of 500. That is a tax of 200 and a stopa of 20, the highest rate
					// reached.
					if (dochod > row.MaxRok)
					{
						podatek += row.Stopa * (row.MaxRok - row.MinRok) / 100;
						dochodRemaining -= (row.MaxRok - row.MinRok);
						stopa = Math.Max((decimal)stopa, row.Stopa);
					}
					else
					{
						podatek += row.Stopa * dochodRemaining / 100;
						stopa = Math.Max((decimal)stopa, row.Stopa);
						break;
					}
				}
			}
			
			return czyTablicaIstnieje;
		}

        /// <summary>
        /// Computes a person's yearly settlement from the year's sums and declaration. Income is
        /// rounded to whole units and clamped at zero, tax is taken progressively from table 1, and
        /// a relief is chosen by tax year. The balance is then set against tax already withheld, so
        /// the result can be negative when more was withheld than is due.
        /// </summary>
        public RozliczenieRocznePodatku KPPLA_Podatek_RR(int nrEwid, int rok)
        {
            RozliczenieRocznePodatku rozliczenie = new RozliczenieRocznePodatku();

            KPPodatkiOswiadczRok oswiadcz = KPPodatkiOswiadczRok.DajObiekt(nrEwid, rok);
            PodatkiSuma suma = KPPodatki.DajSumyDlaPracownikaIRoku(nrEwid, rok);

            if (oswiadcz != null && oswiadcz.kwotaOdliczOdPrzych.Value > 0)
            {
                rozliczenie.OdliczOdPrzych = oswiadcz.kwotaOdliczOdPrzych.Value;
            }

            // Income is revenue minus both cost sums, social deductions and the declared
            // deduction, rounded to whole units by Math.Round's default round-half-to-even rule. A
            // declaration must have kwotaOdliczOdPrzych set, as .Value is read. Without a
            // declaration, nothing is assigned to OdliczOdPrzych.
            rozliczenie.Dochod = Math.Round(suma.SKwotaPrzych - suma.SKwotaKUP - suma.SKUP - suma.SOdliczZUS - rozliczenie.OdliczOdPrzych);
            // Dochód nie może być ujemny, jeżeli z uwagi na koszty podatkowe wychodziłoby ujemny, to zamieniamy go na 0
            rozliczenie.Dochod = Math.Max(0, rozliczenie.Dochod);
            string ulgaKateg = "";
            decimal? podatek, stopa;
            // If table 1 is not progressive, the outputs are null and tax and rate default to 0.
            KPPLA_PODATEK_WgProgu(1, rok, rozliczenie.Dochod, out podatek, out stopa);
            rozliczenie.Podatek = podatek.GetValueOrDefault(0);
            rozliczenie.Stopa = stopa.GetValueOrDefault(0);

            // For tax years before the cutoff, the relief is table 3's yearly maximum, or the
            // summed reliefs when that table is missing, and only this branch sets the category.
            // Later years take the relief from table 21 through KPDajLimitUlga_V2, based on the
            // income.
            if (rok < 2017)
            {
                decimal retMin, retMax;
                bool czyPrzedzial;
                KPDaj_LimitT_Rok(3, rok, out retMin, out retMax, out ulgaKateg, out czyPrzedzial);  // domyślny sposób obliczania ulgi

                if (retMax != -1)
                {
                    rozliczenie.Ulga = retMax;
                }
                else //jeżeli nie ma tabeli czyli max == -1
                {
                    rozliczenie.Ulga = suma.SKwotaUlgi + suma.SUlga;
                }

                if (oswiadcz != null && oswiadcz.kwotaOdliczOdPodat.Value > 0)
                {
                    rozliczenie.OdliczOdPodatku = oswiadcz.kwotaOdliczOdPodat.Value;
                }
            }
            else // Dla roku podatkowego od 2017
            {

                CtrlKPLimity ctrlLimity = new CtrlKPLimity(this.Upr);
                rozliczenie.Ulga = ctrlLimity.KPDajLimitUlga_V2(21, rok, rozliczenie.Dochod);

                if (oswiadcz != null && oswiadcz.kwotaOdliczOdPodat.Value > 0)
                {
                    rozliczenie.OdliczOdPodatku = oswiadcz.kwotaOdliczOdPodat.Value;
                }

            }

            // Tax due is reduced by the relief, SOdliczNFZ and the declared tax deduction, rounded
            // half away from zero and floored at zero. Then withheld tax is subtracted and
            // abandoned tax added. A tax of 5000, a relief of 500, deductions of 1500 and 2800
            // withheld give 3000 due and a balance of 200.
            rozliczenie.Podatek = Math.Max(0, Math.Round(rozliczenie.Podatek - rozliczenie.Ulga - suma.SOdliczNFZ - rozliczenie.OdliczOdPodatku, MidpointRounding.AwayFromZero));
            // Odejmuje pobrany podatek i dodaje podatek zaniechany
            rozliczenie.Podatek = rozliczenie.Podatek - suma.SPodatek + suma.SPodatekZaniechany;

            rozliczenie.UlgaKategoria = ulgaKateg;

            return rozliczenie;
        }

		/// <summary>
		/// Keeps in dt only the persons returned by DajListeOsobDoRozliczeniaPrzezZakad for the
		/// year. The accepted numbers are sorted so BinarySearch can test each row. An empty list
		/// leaves dt cleared and skips loading persons.
		/// </summary>
		public void DajListeOsobDoRozliczeniaPodatku(int rokPodatkowy, DSListaOsob.XKOPDataTable dt)
		{
			dt.Clear();
			int[] nrEwidAkceptowane = KPPodatkiOswiadczRok.DajListeOsobDoRozliczeniaPrzezZakad(rokPodatkowy);

			if (nrEwidAkceptowane.Length > 0)
			{
				ICntrlKPWspolne cntrlWsp = IoC.DajObiekt<ICntrlKPWspolne>();
				cntrlWsp.DajListeOsobDoWyboru(dt);

				Array.Sort(nrEwidAkceptowane);

				// Rows are removed while iterating a copied array, because removing from the table
				// while enumerating its rows directly would break the enumeration. AcceptChanges
				// then finalises the removals.
				foreach (DSListaOsob.XKOPRow r in dt.ToArray())
				{
					if (Array.BinarySearch(nrEwidAkceptowane, r.NrEwid) < 0)
					{
						dt.RemoveXKOPRow(r);
					}
				}

				dt.AcceptChanges();
			}
		}

		#endregion

		/// <summary>
		/// Settles every listed person in one transaction, and each Kod must parse as an integer
		/// NrEwid. Any exception, or a cancellation caught here, leaves before
		/// ZatwierdzPrzyDispose, so no settlement from the run is kept.
		/// </summary>
		public void RozliczPodatek(KodOpis[] osoby, int rokPodatkowy, IRaportPostepu reporter)
		{
			try
			{
				using (ITransakcjaBD transakcja = IoC.DajObiekt<ITransakcjaBD>())
				{
					RaportPostepuRozszerzenia.RaportPoczatekPracyEx(reporter, osoby.Length);
					foreach (KodOpis o in osoby)
					{
						RaportPostepuRozszerzenia.RaportWiadomoscEx(reporter, "Rozliczanie: " + o.Opis);
						RozliczPodatek(int.Parse(o.Kod), rokPodatkowy);
						RaportPostepuRozszerzenia.RaportPostepEx(reporter, 1);
					}
					RaportPostepuRozszerzenia.RaportKoniecPracyEx(reporter);
					transakcja.ZatwierdzPrzyDispose();
				}
			}
			catch (AnulujException)
			{
				reporter.AnulowaniePrzetworzone = true;
			}
		}

		/// <summary>
		/// Creates or updates the person's yearly settlement row in KPPodatki, with income code RR,
		/// dated the last day of the tax year and accounting month 13. A new row gets the next
		/// record number, tax type Z, register P and list 0. The amounts are refreshed on both
		/// paths.
		/// </summary>
		public void RozliczPodatek(int nrEwid, int rokPodatkowy)
		{
			RozliczenieRocznePodatku rozliczenie = KPPLA_Podatek_RR(nrEwid, rokPodatkowy);
			PodatkiSuma suma = KPPodatki.DajSumyDlaPracownikaIRoku(nrEwid, rokPodatkowy);
			KPPodatki wpisRoczny = KPPodatki.DajObiektRozliczenieRoczne(nrEwid, "RR", new DateTime(rokPodatkowy, 12, 31), 13);

			bool czyDopisac = false;
			if (wpisRoczny == null)
			{
				czyDopisac = true;
				wpisRoczny = new KPPodatki();
				wpisRoczny.nrEwid = nrEwid;
				wpisRoczny.lpZapisu = KPPodatki.DajKolejneLpZapisu(nrEwid);
				wpisRoczny.typPodatku = 'Z'; // SPITZ
				wpisRoczny.dataPrzychodu = new DateTime(rokPodatkowy, 12, 31);
				wpisRoczny.rejestrLp = 'P';
				wpisRoczny.rokObrach = rokPodatkowy;
				wpisRoczny.mcObrach = 13;
				wpisRoczny.nrListy = 0;
				wpisRoczny.kodPrzych = "RR";

				// The plant is taken from the history of the contract found for the year's last
				// day. Any exception on that path falls back to the first plant's symbol, and
				// symbols longer than three characters are cut to three.
				string zakladOstatni = "";
				try
				{					
					KPKUPiC umowaDoPolaSyZak = KPKUPiC.DajObiektDlaDatyNrEwid(true, nrEwid, new DateTime(rokPodatkowy, 12, 31));
					KPKHP zakladDoPolaSyZak = KPKHP.DajObiektOstatniPrzedDataTylkoUA(nrEwid, '1', umowaDoPolaSyZak.nrUmowy, new DateTime(rokPodatkowy, 12, 31));
					zakladOstatni = zakladDoPolaSyZak.zaklad;
				}
				catch
				{
					zakladOstatni = XZaklady.DajSymbolPierwszegoZaklad();
				}

				if (zakladOstatni.Length > 3) zakladOstatni = zakladOstatni.Substring(0, 3);

				wpisRoczny.syZak = zakladOstatni;
			}

			wpisRoczny.przychod = suma.SKwotaPrzych;
			wpisRoczny.skladkiZUS = suma.SOdliczZUS;
			wpisRoczny.kosztyUzyskania = suma.SKwotaKUP + suma.SKUP;
			wpisRoczny.sumaOdliczOdPrzych = rozliczenie.OdliczOdPrzych;
			wpisRoczny.sumaOdliczOdPodat = rozliczenie.OdliczOdPodatku;
			wpisRoczny.ulga = rozliczenie.Ulga;
			wpisRoczny.skladkiUZ = 0;
			wpisRoczny.skladkiUZOdlicz = suma.SOdliczNFZ;
			// Both podatekPobrany and podatekRozliczenie receive the computed balance. The
			// correction and abandoned fields are reset to 0 or empty on every run.
			wpisRoczny.podatekPobrany = rozliczenie.Podatek;
			wpisRoczny.podatekZaniechany = 0;
			wpisRoczny.podatekRozliczenie = rozliczenie.Podatek;
			wpisRoczny.kosztyKorekta = 0;
			wpisRoczny.kosztyKategoria = "";
			wpisRoczny.ulgaKorekta = 0;
			wpisRoczny.ulgaKategoria = rozliczenie.UlgaKategoria; // ulga w sumie
			wpisRoczny.stopaPodatku = rozliczenie.Stopa;
			wpisRoczny.typZapisu = '0';
			wpisRoczny.dataCzas = DateTime.Now;
			wpisRoczny.oper = Upr.Login;

			if (czyDopisac)
			{
				wpisRoczny.Dopisz();
			}
			else
			{
				wpisRoczny.Modyfikuj();
			}
		}

        #endregion

        /// <summary>
        /// Returns the address fields for one of two addresses in the person record: S selects the
        /// adSt fields, and any other character selects the adT fields. Every out value is assigned
        /// on every path, with empty strings or 0 when a reference is missing. The gmina, powiat
        /// and wojew names come from a chain of dictionaries, and each level is looked up only when
        /// the previous one gives a non-zero or non-empty reference.
        /// </summary>
        public void KP_Daj_AdresKOP(string syslow, int nrEwid, char jakiAdres, out string kraj, out int nrMiansta, out string miasto, out string poczta, out string kod, out string ulica, out string nrDomu, out string nrlokalu, out int nrGminy, out string gmina, out string powiat, out string wojew)
        {
            XKOP xkop = Infra.XInfra.XKP.XKOP.DajObiekt(syslow, nrEwid);
            if (jakiAdres == 'S')
            {
                kraj = xkop.adStKraj;
                nrMiansta = xkop.adStNrMiasta;

                // A city or post number of 0 gives an empty name without a dictionary lookup.
                if (nrMiansta != 0) miasto = XSlMiast.DajObiekt(nrMiansta).nMiasta;
                else miasto = "";

                if (xkop.adStNrPoczta != 0) poczta = XSlMiast.DajObiekt(xkop.adStNrPoczta).nMiasta;
                else poczta = "";

                kod = xkop.adStKod;
                ulica = xkop.adStUlica;
                nrDomu = xkop.adStNrDomu;
                nrlokalu = xkop.adStNrMiesz;

                // nrGminy takes the city's lpGmina even when that is 0, and a city number of 0
                // blanks the whole chain.
                if (xkop.adStNrMiasta != 0)
                {
                    //fill by miasta
                    XSlMiast miast = XSlMiast.DajObiekt(nrMiansta);
                    nrGminy = miast.lpGmina;
                    if (miast.lpGmina != 0)
                    {
                        //fill by gminy
                        XSlGmin gmin = XSlGmin.DajObiekt(miast.lpGmina);
                        gmina = gmin.nGmina;
                        if (gmin.lpPow != 0)
                        {
                            //fill by powiaty
                            XSlPow pow = XSlPow.DajObiekt(gmin.lpPow);
                            powiat = pow.nPowiat;
                            if (pow.syWoj != null && pow.syWoj != "")
                            {
                                //fill by województwa
                                XSlWoj woj = XSlWoj.DajObiekt(pow.syWoj);
                                wojew = woj.nWojew;
                            }
                            else wojew = "";
                        }
                        else
                        {
                            powiat = ""; wojew = "";
                        }
                    }
                    else
                    {
                        gmina = ""; powiat = ""; wojew = "";
                    }
                }
                else
                {
                    nrGminy = 0; gmina = ""; powiat = "";
                    wojew = "";
                }
            }
            else
            {
                // Same lookups as the first branch, applied to the adT fields.
                kraj = xkop.adTKraj;
                nrMiansta = xkop.adTNrMiasta;
                if (nrMiansta != 0) miasto = XSlMiast.DajObiekt(nrMiansta).nMiasta;
                else miasto = "";

                if (xkop.adTNrPoczta != 0) poczta = XSlMiast.DajObiekt(xkop.adTNrPoczta).nMiasta;
                else poczta = "";

                kod = xkop.adTKod;
                ulica = xkop.adTUlica;
                nrDomu = xkop.adTNrDomu;
                nrlokalu = xkop.adTNrMiesz;

                if (xkop.adTNrMiasta != 0)
                {
                    //fill by miasta
                    XSlMiast miast = XSlMiast.DajObiekt(nrMiansta);
                    nrGminy = miast.lpGmina;
                    if (miast.lpGmina != 0)
                    {
                        //fill by gminy
                        XSlGmin gmin = XSlGmin.DajObiekt(miast.lpGmina);
                        gmina = gmin.nGmina;
                        if (gmin.lpPow != 0)
                        {
                            //fill by powiaty
                            XSlPow pow = XSlPow.DajObiekt(gmin.lpPow);
                            powiat = pow.nPowiat;
                            if (pow.syWoj != null && pow.syWoj != "")
                            {
                                //fill by województwa
                                XSlWoj woj = XSlWoj.DajObiekt(pow.syWoj);
                                wojew = woj.nWojew;
                            }
                            else wojew = "";
                        }
                        else
                        {
                            powiat = ""; wojew = "";
                        }
                    }
                    else
                    {
                        gmina = ""; powiat = ""; wojew = "";
                    }
                }
                else
                {
                    nrGminy = 0; gmina = ""; powiat = "";
                    wojew = "";
                }
            }

        }

        /// <summary>
        /// Dla umowy o dzieło wylicza podstawę absencji jako dniówki*200%urlopu*liczbę z wprowadzonego okresu dni
        /// </summary>
        /// <param name="oknoRodzica">Okno rodzica</param>
        public void KPPLA_PodstUrlop_AkcjeZbiorowe_Oblicz(IWin32Window oknoRodzica)
        {
            // The calculation runs only when the form reports retOK, and errors are shown in a
            // dialog.
            FrmPlaPodstUrlopObliczZbioroweOblicz F_kpplaPOdR = new FrmPlaPodstUrlopObliczZbioroweOblicz(upr);
            F_kpplaPOdR.ShowDialog(oknoRodzica);

            string pKodSkU = "";
            int pMC = 0;
            int pRok = 0;

            if (F_kpplaPOdR.retOK == true)
            {
                try
                {
                    pKodSkU = F_kpplaPOdR.retKodSklU;
                    pRok = F_kpplaPOdR.retRok;
                    pMC = F_kpplaPOdR.retMC;

                    this.KPPLA_PodstUrlop_AkcjeZbiorowe_Obliczenia(pKodSkU, pMC, pRok);
                }
                catch (Exception ex)
                {
                    OknaDialogowe.ErrorSzablon("Wystąpił błąd w trakcie obliczeń", "Błąd", ex);

                }

            }
        }

        /// <summary>
        /// Dla umowy o dzieło wylicza podstawę absencji jako dniówki*200%urlopu*liczbę z wprowadzonego okresu dni
        /// </summary>
        /// <param name="pKodSkU">Kod składnika</param>
        /// <param name="pMies">Miesiąc</param>
        /// <param name="pRok">Rok</param>
        private void KPPLA_PodstUrlop_AkcjeZbiorowe_Obliczenia(string pKodSkU, int pMies, int pRok)
        {
            // For each stored row of the year, month and component, algorithm 7 is looked up by
            // the row's pay system, falling back to an empty pay system. Rows with neither are
            // skipped and stay stored. Each row has its own transaction, so rows processed before
            // a failure keep their changes.
            DataSet kPPodstUrlopDS = new DataSet();
            kPPodstUrlopDS = KPPodstUrlop.DajWszystkoDlaRokMiesiacKod(pRok, pMies, pKodSkU, kPPodstUrlopDS);

            foreach (DataRow dr in kPPodstUrlopDS.Tables[0].Rows)
            {
                KPPodstUrlop kPPodstUrlopKPEKP = KPPodstUrlop.DataRow2KPPodstUrlop(dr);
                //spr sys wynagradzemia

                KPAlgorytmy algorytm = KPAlgorytmy.DajAlgorytmDlaNrAlgKodSkladnikaSysWynagr(7, pKodSkU, kPPodstUrlopKPEKP.sysWynagr);
                if (algorytm == null) algorytm = KPAlgorytmy.DajAlgorytmDlaNrAlgKodSkladnikaSysWynagr(7, pKodSkU, "");
                if (algorytm == null) continue;

                using (ITransakcjaBD transakcja = new TransakcjaBDDostepBd(upr.DajDostepBd()))
                {
                    CntrlListaPlac cntrlLP = new CntrlListaPlac(upr);
                    //bieżącą rekord dodany (umowa o dzieło - wypłata podwyższona 200% urlopu) za dany miesiąc
                    KPWyplatySkladniki row = new KPWyplatySkladniki();
                    row.nrEwid = (int)kPPodstUrlopKPEKP.nrEwid;
                    row.rejestrLP = 'P';
                    row.typUmowy = (char)kPPodstUrlopKPEKP.typUmowy;
                    row.podstDodat = (char)kPPodstUrlopKPEKP.podstDodat;

                 	// The stored row is deleted before KPAlgorytm7_ObliczPodstawe runs in the same
                 	// transaction, and the commit comes after both, so a failing calculation does
                 	// not leave the deletion committed.
                 	kPPodstUrlopKPEKP.Usun();

                    cntrlLP.KPAlgorytm7_ObliczPodstawe(row, pRok, pMies, pKodSkU, algorytm.wart_Par1, algorytm.wart_Par2, algorytm.wart_Par3);
                    transakcja.ZatwierdzPrzyDispose();
                }
            }
        }

        public Wydruki.Prezentacja.FrmWydruk KPPLA_Podatki_Z_Druk(string pSySlow, int pNrEwid, int pRok, string pRejestrLP, 
			string pTypPodatku, KPPLA_PODATKI.KPPodatkiDS.KPPodatkiDataTable kPPodatki, string nipP, Wydruki.Prezentacja.FrmWydruk wydruk, IWin32Window oknoRodzica, bool wgPrzychodow = false)
        {
            // An empty table returns null without printing or computing anything.
            if (kPPodatki.Rows.Count == 0) return null;

            XKOP xkop = XKOP.DajObiekt(pSySlow, pNrEwid);
            XSlUS xsUS = null;
            if (!string.IsNullOrEmpty(xkop.nrUS))
                xsUS = XSlUS.DajObiekt(xkop.nrUS);


            // The settlement is recomputed for the header, then its relief is replaced for the
            // print only. For earlier tax years, when income starts after the first month, the
            // highest monthly relief is multiplied by the months from the first income month to
            // the end of the year, so starting in month 4 gives 9 months. For later years, the
            // relief comes from table 21 applied to the sum of DoPodatku.
            RozliczenieRocznePodatku rozliczenie = KPPLA_Podatek_RR(pNrEwid, pRok);
            DateTime dataMin = kPPodatki.Min(rw => rw.DataPrzychodu);
            if ((int)pRok < 2017)
            {
                #region Podatki
 
                // Wybieram największą ulgę z przypisanych miesięcy
                if (dataMin.Month > 1)
                {
                    decimal ulga = kPPodatki.Max(rw => rw.Ulga);
                    rozliczenie.Ulga = ulga * (12 - dataMin.Month + 1);
                }
                #endregion
            }
            else
            {
                decimal dochodSuma = 0;
                for (int rowLp = 0; rowLp < kPPodatki.Rows.Count; rowLp++)
                {
                    dochodSuma += kPPodatki[rowLp].DoPodatku;
                }

                CtrlKPLimity ctrlLimity = new CtrlKPLimity(this.upr);
                rozliczenie.Ulga = ctrlLimity.KPDajLimitUlga_V2(21, pRok, dochodSuma);
            }

            string rptTytul = "Kartoteka podatkowa za rok: " + pRok.ToString();
            string rptRej = "{331} : " + (pRejestrLP == "P" ? "stosunek pracy" : pRejestrLP == "C" ? "poza stosunkiem pracy" : "wszystkie");
            string nazwiskoImie = xkop.imie1 + " " + xkop.nazwisko;
            string nrEwidStr = "{200} : " + pNrEwid.ToString();
            string peselnip = "PESEL: " + xkop.pESEL + " NIP: " + xkop.nIP;
            string rok = "{180} : " + pRok.ToString();
            string urzskar = "{1100} : " + (xsUS != null ? xsUS.DajNazwePelna() : "Nie wypełniono!!");

            KPPLA_PODATKI.RptPodatkiPrac_Druk realizacja = new KPPLA_PODATKI.RptPodatkiPrac_Druk(upr, kPPodatki);
            BindingSource bindingSource = new BindingSource(kPPodatki.DataSet, kPPodatki.TableName);
            // Settlement rows with income code RR are hidden, and the rest are sorted by income
            // date. The flag passed to the report is true only for tax type Z with no register
            // filter.
            bindingSource.Filter = "KODPRZYCH <> 'RR'";
            bindingSource.Sort = "DataPrzychodu";
            if (wydruk != null) realizacja.FrmWyd = wydruk;
            realizacja.DrukujZPodgladem_Z(bindingSource, rptTytul, rptRej, nazwiskoImie, nrEwidStr, peselnip, rok, urzskar, pTypPodatku == "Z" && pRejestrLP == "", rozliczenie, nipP, oknoRodzica, wgPrzychodow);
            // The report's window is returned so the caller can pass it to the next print and
            // reuse it.
            wydruk = realizacja.FrmWyd; // Przekazujemy okno do wyślania miedzy wydrukami
            return wydruk;
        }

        public void KPPLA_Podatki_R_Druk(string pSySlow, int pNrEwid, int pRok, string pRejestrLP, string pTypPodatku, KPPLA_PODATKI.KPPodatkiDS.KPPodatkiDataTable kPPodatki, IWin32Window oknoRodzica)
        {

            XKOP xkop = XKOP.DajObiekt(pSySlow, pNrEwid);
            XSlUS xsUS = null;
            if (!string.IsNullOrEmpty(xkop.nrUS))
                xsUS = XSlUS.DajObiekt(xkop.nrUS);


            // Builds the same header lines as the Z print, but with no settlement, and hides RR
            // rows without sorting.
            string rptTytul = "Kartoteka podatkowa za rok: " + pRok.ToString();
            string rptRej = "{331} : " + (pRejestrLP == "P" ? "stosunek pracy" : pRejestrLP == "C" ? "poza stosunkiem pracy" : "wszystkie");
            string nazwiskoImie = xkop.imie1 + " " + xkop.nazwisko;
            string nrEwidStr = "{200} : " + pNrEwid.ToString();
            string peselnip = "PESEL: " + xkop.pESEL + " NIP: " + xkop.nIP;
            string rok = "{180} : " + pRok.ToString();
            string urzskar = "{1100} : " + (xsUS != null ? xsUS.DajNazwePelna() : "Nie wypełniono!!");
            BindingSource bindingSource = new BindingSource(kPPodatki.DataSet, kPPodatki.TableName);
            bindingSource.Filter = "KODPRZYCH <> 'RR'";

            KPPLA_PODATKI.RptPodatkiPrac_Druk realizacja = new KPPLA_PODATKI.RptPodatkiPrac_Druk(upr, kPPodatki);
            realizacja.DrukujZPodgladem_R(bindingSource, rptTytul, rptRej, nazwiskoImie, nrEwidStr, peselnip, rok, urzskar, oknoRodzica);

        }

		#region KPPLA_ZAROBKI

		public void KPPLA_WYPLATY_AkcjeZbiorowe_DRUK(IWin32Window oknoRodzica)
		{
			//w oknie wybieram warunki oraz listę osób, dla których będę pobierał dane
			FrmPlaZarobkiDruk w = new FrmPlaZarobkiDruk(upr, this);
			// Opens the conditions form with this controller; nothing is read back from it here.
			w.ShowDialog(oknoRodzica);
		}

        /// <summary>
        /// Builds one earnings report for many people. Everyone from XKOP is filtered by register
        /// and, with summing by O, by a payment in the year of the period start, then by the
        /// operator's rights. The user confirms the selection, and data is fetched per person in
        /// its own progress dialog. Rows are accumulated and printed together unless a fetch fails
        /// or is cancelled.
        /// </summary>
        public void KPPLA_WYPLATY_AkcjeZbiorowe_DRUK_Wykonaj(Infra.KP.RaportyPlacowe.WarunkiWydruku warunki, IWin32Window oknoRodzica)
        {
            try
            {
                char by = warunki.RejestrLp;
                CntrlRaportyPlacowe cntrlRaporty = null;

                DataSet DS = new DataSet("DS");           //dane wprowadzone do daataset
                DataTable dt = new DataTable();

                DS.Tables.Add(dt);
                XKOP.DajOsobyDoListyOsob(dt);

                XKOP rowXKOP;
                int nrewid = 0;
                bool warunekSumowania = warunki.SumowanieWg == 'O';
                int rokWyplaty = warunki.OkresZestawieniaOd.Year;
                int okresOWyplaty = XOkresy.DajOkresDlaDaty(warunki.OkresZestawieniaOd, true).okresO;
                foreach (DataRow row in DS.Tables[0].Rows)					//tutaj przeglądam element tabeli nr 0
                {															//element tabeli 0 jest tablicą XKOP
                    // NrEwid is read from the second column of the loaded person table.
                    nrewid = (int)row[1];
                    bool warunekEW = false;
                    // Register W accepts anyone with any contract, P an employment contract and C
                    // another contract. Any other register leaves the flag false and removes every
                    // row.
                    switch (by)
                    {
                        case 'W': { warunekEW = KPKUPiC.CzyJestUmowa(nrewid); } break;
                        case 'P': { warunekEW = KPKUPiC.CzyJestUmowaOPrace(nrewid); } break;
                        case 'C': { warunekEW = KPKUPiC.CzyJestUmowaInna(nrewid); } break;
                    }

                    if (warunekEW == false) row.Delete();
                    else
                    {
                        // With summing by O, W and P require a payment in register P. C, or W
                        // without such a payment, requires one in register C.
                        if (warunekSumowania)
                            if (by == 'W' || by == 'P')
                            {
                                warunekEW = KPWyplatyOsoby.CzyIstniejeWyplata(okresOWyplaty, 'P', rokWyplaty, nrewid);
                            }
                        if (by == 'C' || (by == 'W' && !warunekEW))
                        {
                            warunekEW = KPWyplatyOsoby.CzyIstniejeWyplata(okresOWyplaty, 'C', rokWyplaty, nrewid);
                        }
                        if (warunekEW == false) row.Delete();
                    }

                    warunki.NrEwid = nrewid; //wkładam NrEwid
                    // warunki.NrEwid is set to each person before the rights check, which reads
                    // it.
                    if (!CzyOperatorUprawnionyDoDanych(warunki)) row.Delete();
                }
                // AcceptChanges drops the rows marked as deleted before the selection dialog sees
                // them.
                dt.AcceptChanges();

                // Realizuję wydruk

                Infra.KP.RaportyPlacowe.DSRaportyPlacoweWydruk dsRPt = new Infra.KP.RaportyPlacowe.DSRaportyPlacoweWydruk();
                BindingSource bs = new BindingSource();

                // Odpytanie danych dla każdej umowy
                bool czyANULOWANO = true;
                Infra.KP.RaportyPlacowe.WierszWydrukuDane[] daneWierszeOsoba = null;
                Infra.KP.RaportyPlacowe.WierszWydrukuDane[] daneWierszeWszystkie = new Infra.KP.RaportyPlacowe.WierszWydrukuDane[0];

                // Every remaining person starts checked. The dialog returns the table with the
                // user's choices, and the checked rows are read sorted by surname and first name.
                dt.Columns.Add("Zaznaczony", typeof(bool));
                dt.Select().ToList().ForEach(rr => rr.SetField("Zaznaczony", true));

                FrmPlaZarobkiDruk_WyborOsob wyborOsob = new FrmPlaZarobkiDruk_WyborOsob();
                DialogResult result = wyborOsob.PokazOkno(oknoRodzica, dt);
                if (result != DialogResult.OK) return;
                DataTable xkopWybrane = wyborOsob.DtXKOP;

                foreach (DataRow xkopRow in xkopWybrane.Select("Zaznaczony", "Nazwisko, Imie1"))
                {
                    rowXKOP = XKOP.DataRow2XKOP(xkopRow);
                    warunki.NrEwid = rowXKOP.nrEwid;

                    cntrlRaporty = new CntrlRaportyPlacowe(upr);

                    RaportPostepuDialog raportPostepu = new RaportPostepuDialog();
                    raportPostepu.Text = "Pobieranie danych - " + rowXKOP.nazwisko + " " + rowXKOP.imie1;
                    raportPostepu.MoznaAnulowac = true;
                    // The delegate clears the shared dsRPt before filling it for this person, and
                    // returns the rows, or null when the fetch was cancelled. Each person gets a
                    // new CntrlRaportyPlacowe.
                    raportPostepu.Logika = new Formy.RaportPostepuBGW.PracaZRaportem((IRaportPostepu reporter) =>
                        {

                            dsRPt.KPRaportyKolumny.Clear();
                            dsRPt.KPWyplatySkladniki.Clear();
                            dsRPt.Dane.Clear();

                            daneWierszeOsoba = null;

                            cntrlRaporty.DajDaneDoWydruku(warunki, dsRPt, reporter, true);

                            if (!reporter.CzyAnulowano())
                            {
                                reporter.RaportWiadomosc("Przetwarzanie danych");
                                daneWierszeOsoba = cntrlRaporty.DajDaneDoWydrukuJakoWiersze(warunki, dsRPt);
                            }
                            else
                            {
                                reporter.AnulowaniePrzetworzone = true;
                            }
                            return daneWierszeOsoba;
                        });
                    DialogResult pracaRaportu = raportPostepu.ShowDialog(oknoRodzica);

                    // Any result other than OK shows the dialog's error and stops the loop.
                    // Setting czyANULOWANO to false suppresses the final print, so the rows
                    // already gathered are discarded.
                    if (pracaRaportu != DialogResult.OK)
                    {
                        OknaDialogowe.ErrorSzablon("Pobieranie danych zostało przerwane", "Błąd", raportPostepu.Blad);
                        czyANULOWANO = false;
                        break;
                    }
                    else if (pracaRaportu == DialogResult.OK)
                    {
                        daneWierszeOsoba = (Infra.KP.RaportyPlacowe.WierszWydrukuDane[])raportPostepu.Wynik;

                        // Rows whose PoziomPracSkl starts with Z are dropped, and the rest are
                        // numbered from 1 per person. The index is stepped back after a removal so
                        // the next row is not skipped, so levels A, Z1, B give Lp 1 and 2.
                        if (daneWierszeOsoba.Length > 0)
                        {
                            List<Infra.KP.RaportyPlacowe.WierszWydrukuDane> daneWierszeWszystkieLista = daneWierszeWszystkie.ToList();
                            List<Infra.KP.RaportyPlacowe.WierszWydrukuDane> daneWierszeOsobaLista = daneWierszeOsoba.ToList();
                            int lp = 1;
                            for (int index = 0; index < daneWierszeOsobaLista.Count; index++)
                            {
                                Infra.KP.RaportyPlacowe.WierszWydrukuDane wiersz = daneWierszeOsobaLista[index];
                                if (wiersz.PoziomPracSkl.StartsWith("Z"))
                                {
                                    daneWierszeOsobaLista.Remove(wiersz);
                                    index --;
                                }
                                else wiersz.Lp = lp++;
                            }
                            daneWierszeWszystkieLista.AddRange(daneWierszeOsobaLista);
                            daneWierszeWszystkie = daneWierszeWszystkieLista.ToArray();
                        }
                    }
                }

                if (czyANULOWANO)
                {
                    bs.DataSource = daneWierszeWszystkie;
                    // NrEwid is cleared so the printed conditions are not tied to the last person
                    // fetched.
                    warunki.NrEwid = null;
                    Infra.KP.RaportyPlacowe.RptRaportyPlacoweWydruk realizacjaRaportow = new Infra.KP.RaportyPlacowe.RptRaportyPlacoweWydruk(upr);
                    realizacjaRaportow.PokazWydruk(warunki, bs, null, null, true);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Decides whether the operator may see a person's payroll data over the report period.
        /// Register P limits the check to UMOWA contracts and C to CYWILNOPRAWNA; any other
        /// register checks all types. The person passes only if every contract's history passes
        /// every check, and no contracts in the period means true.
        /// </summary>
        private bool CzyOperatorUprawnionyDoDanych(Infra.KP.RaportyPlacowe.WarunkiWydruku warunki)
        {
            CntrlXSlowOperator cntrlXSlOp = new CntrlXSlowOperator(upr);

            ICntrlZatrudnienie cntrlZtr = IoC.DajObiekt<ICntrlZatrudnienie>();
            TypUmowyEnum? typUmowy = null;
            if (warunki.RejestrLp == 'P')
            {
                typUmowy = TypUmowyEnum.UMOWA;
            }
            else if (warunki.RejestrLp == 'C')
            {
                typUmowy = TypUmowyEnum.CYWILNOPRAWNA;
            }

            KrotkieDaneUmowy[] ds = cntrlZtr.DajWykazUmowKrotkieDane(warunki.NrEwid.Value,
					   new PrzedzialCzasu(warunki.OkresZestawieniaOd, warunki.OkresZestawieniaDo),
					   null,
					   typUmowy);

            DataSet dsKPKHP = new DataSet();
            foreach (KrotkieDaneUmowy umDane in ds)
            {
                dsKPKHP.Clear();

                KPKHP.ZapisyHistoriaUmowyUAP(umDane.NrEwid, umDane.TypUmowy, umDane.NrUmowy, dsKPKHP);
                // History records are sorted by change date. The first one is read directly, so
                // each listed contract needs at least one record.
                KPKHP[] wszystkieZapisy = dsKPKHP.Tables[0].Rows.Cast<DataRow>().Select(khpRow => KPKHP.DataRow2KPKHP(khpRow)).OrderBy(khpObiekt => khpObiekt.dataZmiany).ToArray();
                DateTime dataPunktZmian;
                // The window for pay-system checks starts at the period start if the history
                // begins then or later. Otherwise it starts at the last change before the period,
                // so the system in force when the period opens is also checked.
                if (wszystkieZapisy[0].dataZmiany >= warunki.OkresZestawieniaOd)
                {
                    dataPunktZmian = warunki.OkresZestawieniaOd;
                }
                else
                {
                    dataPunktZmian = wszystkieZapisy.Where(khp => khp.dataZmiany < warunki.OkresZestawieniaOd).Select(khp => khp.dataZmiany).Max();
                }

                string ostSysWyn = null;
                string okstSysWynWyswietlony = null;
                foreach (KPKHP khpZapis in wszystkieZapisy)
                {
                    // ostSysWyn carries the last non-blank pay system forward, so records with a
                    // blank system inherit the previous one.
                    if (!string.IsNullOrWhiteSpace(khpZapis.sysWynagr) && khpZapis.sysWynagr != ostSysWyn)
                    {
                        ostSysWyn = khpZapis.sysWynagr;
                    }

                    // Within the window up to the period end, each newly effective pay system is
                    // checked once for both PlaceEdycja and UmowaEdycja on XSW.
                    if (khpZapis.dataZmiany >= dataPunktZmian &&
                        khpZapis.dataZmiany <= warunki.OkresZestawieniaDo &&
                        ostSysWyn != null &&
                        okstSysWynWyswietlony != ostSysWyn)
                    {
                        okstSysWynWyswietlony = ostSysWyn;
                        bool czyMozeWidziecFaktyczneSyWynagrodzenia =
                            cntrlXSlOp.CzyUprawniony("XSW", upr.Login, "PlaceEdycja", ostSysWyn) &&
                            cntrlXSlOp.CzyUprawniony("XSW", upr.Login, "UmowaEdycja", ostSysWyn);
                        if (!czyMozeWidziecFaktyczneSyWynagrodzenia)
                        {
                            return false;
                        }
                    }

                    // These checks apply to every history record, whether inside the period or
                    // not. They cover person selection, plant selection and edit, unit selection
                    // and edit, and selection of the record's own pay system, all as of now.
                    if (!cntrlXSlOp.CzyUprawniony("XKP", upr.Login, "Wybor", warunki.NrEwid.Value.ToString(), DateTime.Now)) return false;
                    if (!cntrlXSlOp.CzyUprawniony("XSZ", upr.Login, "Wybor", khpZapis.zaklad, DateTime.Now)) return false;
                    if (!cntrlXSlOp.CzyUprawniony("XSZ", upr.Login, "PlaceEdycja", khpZapis.zaklad, DateTime.Now)) return false; 
                    if (!cntrlXSlOp.CzyUprawniony("XSK", upr.Login, "Wybor", khpZapis.komorka, DateTime.Now)) return false;
                    if (!cntrlXSlOp.CzyUprawniony("XSK", upr.Login, "PlaceEdycja", khpZapis.komorka, DateTime.Now)) return false;
                    if (!cntrlXSlOp.CzyUprawniony("XSW", upr.Login, "Wybor", khpZapis.sysWynagr, DateTime.Now)) return false;
                }
            }

            return true;
        }
        #endregion	
    }
}
