/*
 * Builds and shows a cash or receipt printout of a payroll list. PokazRaport fills dsWydruk
 * through cntrl, drops people with a zero payout for the two cash kinds, and sorts the rows. It
 * then builds the title and header subreports and passes everything to FrmWydruk, which scales and
 * shows it. PrzygotujRaport runs before the data is bound: it attaches the subreports and hides
 * group sections according to warunki. During rendering, rptKasowaDetale_StartSection builds each
 * person's row and adds it to three running totals, which group headers reset and footers bind to
 * their sum subreports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Report;
using Infra.Formy;
using Infra.KP.ListaPlac.Wydruki;
using Wydruki.Prezentacja;

namespace Infra.KP.ListaPlac.Wydruki {
	public partial class RptKasowaPokwitowaniowa : System.Windows.Forms.Form {
		private Infra.Bezpieczenstwo.Uprawnienia upr;
		private CntrlListaPlac cntrl;
		/// <summary>
		/// Kept as a field so RaportGlowny_StartReport can reach the preview form; it is created
		/// and disposed inside each PokazRaport call.
		/// </summary>
		private FrmWydruk cntrlWydruk;

		/// <summary>
		/// Created by PrzygotujRaport over the Detail section; StartSection reads the current data
		/// row through it, so it must exist before the report renders.
		/// </summary>
		private MenedzerKolumnRaportu menOsoby;

		/// <summary>
		/// Running totals for the place-of-payment group, the additional-criterion group and the
		/// whole list; StartSection replaces them at the matching header and adds every printed
		/// person's components to all three.
		/// </summary>
		private WierszListaKasowa sumaKryteriumPodstawowe = new WierszListaKasowa();
		private WierszListaKasowa sumaKryteriumDodatkowe = new WierszListaKasowa();
		private WierszListaKasowa sumaOgolem = new WierszListaKasowa();

		/// <summary>
		/// Stored so StartSection can tell cash kinds from receipt kinds while rendering.
		/// </summary>
		private WydrukListyPlacWarunki warunki = null;

		public RptKasowaPokwitowaniowa(Infra.Bezpieczenstwo.Uprawnienia upr, CntrlListaPlac cntrl) {
			InitializeComponent();

			this.upr = upr;
			this.cntrl = cntrl;

		}

		/// <summary>
		/// PrzygotujRaport must run before the report is bound and rendered, because it decides
		/// which sections are visible and which sum subreports exist.
		/// </summary>
		public void PokazRaport(WydrukListyPlacWarunki warunki, IWin32Window oknoRodzica) {
			this.warunki = warunki;
			PrzygotujRaport(warunki);
			cntrl.DajDaneWydrukListyPlac(warunki, dsWydruk);

			// usuwaj osoby o wypłacie 0 dla wydruków kasowych
			if (warunki.RodzajWydruku == RodzajWydrukuEnum.PojedynczaKasowa
				||
				warunki.RodzajWydruku == RodzajWydrukuEnum.SkumulowanaKasowa) {
				// ToArray copies the rows first, so removing a row inside the loop does not change
				// the collection being iterated.
				foreach (DSWydrukListyPlac.OsobyDoPaskaRow osobaDoPaska in dsWydruk.OsobyDoPaska.ToArray()) {
					WierszListaKasowa wierszKasowej = new WierszListaKasowa();
					foreach (DSWydrukListyPlac.SkladnikiDoPaskaRow skladnikRow in osobaDoPaska.GetSkladnikiDoPaskaRows())
						wierszKasowej.DodajSkladnik(skladnikRow);
					if (wierszKasowej.DoWyplaty == 0)
						dsWydruk.OsobyDoPaska.RemoveOsobyDoPaskaRow(osobaDoPaska);
				}
			}

			BindingSource wydrukSource = new BindingSource();
			wydrukSource.DataSource = dsWydruk;
			wydrukSource.DataMember = dsWydruk.OsobyDoPaska.TableName;
			// Sort keys follow the optional groupings, then surname and first name, so rows
			// sharing a group key are adjacent. With both groupings on, four keys are joined with
			// " ,"; with neither, only the two name keys remain.
			List<string> sorty = new List<string>();
			if (warunki.PodzialWgMiejscaWyplaty) {
				sorty.Add(dsWydruk.OsobyDoPaska.MiejsceWyplColumn.ColumnName + " ASC");
			}
			if (warunki.KryteriumDodatkowe != DodatkoweKryteriumPodzialuEnum._bez) {
				sorty.Add(dsWydruk.OsobyDoPaska.KryteriumDodatkoweKluczColumn.ColumnName + " ASC");
			}
			sorty.Add(dsWydruk.OsobyDoPaska.NazwiskoColumn.ColumnName + " ASC");
			sorty.Add(dsWydruk.OsobyDoPaska.Imie1Column.ColumnName + " ASC");
			wydrukSource.Sort = String.Join(" ,", sorty.ToArray());
			rptKasowaDetale.DataSource.Recordset = wydrukSource;

			// Filled only for cumulative kinds; for single kinds the title subreport gets an empty
			// table.
			var ds = new DSWarunkiWydrukuListyPlac();
			if (warunki.RodzajWydruku == RodzajWydrukuEnum.SkumulowanaKasowa ||
				warunki.RodzajWydruku == RodzajWydrukuEnum.SkumulowanaPokwitowaniowa) {
				if (warunki.WalutaWydrukuBilansowa) {
					// Balance currency loads the lists for the register and payout date; otherwise
					// the lists are also limited to the printout currency symbol.
					cntrl.DajListyPlacDlaRejestruDatyWyplatyBezListy0(warunki.RejestrLP, warunki.DataWyplaty.Value, ds.KPWyplatyRejestr);
				} else {
					cntrl.DajListyPlacDlaRejestruWalutyDatyWyplatyBezListy0(warunki.RejestrLP, warunki.DataWyplaty.Value, warunki.WalutaWydrukuSymbol, ds.KPWyplatyRejestr);
				}
				if (warunki.WybraneListyPlac != null) {
					// Iterates backwards so removing row i does not shift rows that are still to
					// be checked.
					for (int i = ds.KPWyplatyRejestr.Count - 1; i >= 0; i--) {
						var row = ds.KPWyplatyRejestr[i];
						// A list is kept only if some selected list matches it on all five key
						// parts; the row's register string is compared by its first character.
						if (!warunki.WybraneListyPlac.Any(l =>
							l.OkresO == row.OkresO &&
							l.RokObrach == row.RokObrach &&
							l.McObrach == row.McObrach &&
							l.NrListy == row.NrListy &&
							l.RejestrLP == row.RejestrLP[0]))
							ds.KPWyplatyRejestr.RemoveKPWyplatyRejestrRow(row);
					}
				}
			}

			C1Report rptTytul = new RptDodTytulListy().DajRaport(warunki, ds.KPWyplatyRejestr);
			C1Report rptNaglowek = new RptDodKasowa().DajRaportNaglowek(warunki);
			// Register 'P' gives "KP-LP-P"; any other register gives "KP-LP-C".
			string kodWydruku = warunki.RejestrLP == 'P' ? "KP-LP-P" : "KP-LP-C";

			cntrlWydruk = new global::Wydruki.Prezentacja.FrmWydruk(oknoRodzica, upr, "NKP", kodWydruku,
				rptTytul, null, rptNaglowek, null, rptKasowaDetale, null, wydrukSource);
			// When the form reports cancellation, nothing is scaled or shown, but the form is
			// still disposed below.
			if (!cntrlWydruk.Anuluj) {
				// The handler stays attached only while the dialog is open and is removed right
				// after it closes.
				cntrlWydruk.RaportGlowny.StartReport += new EventHandler(RaportGlowny_StartReport);

				SkalowanieRaportow skalowacz = new SkalowanieRaportow();
				ParametrySkalowania param = new ParametrySkalowania {
					SkalowacPodraporty = true,
					WspolczynnikSkalowania = 0.9,
					SkalujCzcionke = true,
					SkalujWPionie = true,
				};
				// The main report and its subreports are scaled to 0.9, including fonts and
				// heights. Afterwards the three subreports are widened to match it and the whole
				// report is fitted to the page, so the width steps see the scaled sizes.
				skalowacz.SkalujRaport(cntrlWydruk.RaportGlowny, param);
				skalowacz.DostusujSzerokoscDoRaportu(rptNaglowek, cntrlWydruk.RaportGlowny);
				skalowacz.DostusujSzerokoscDoRaportu(rptTytul, cntrlWydruk.RaportGlowny);
				skalowacz.DostusujSzerokoscDoRaportu(rptKasowaDetale, cntrlWydruk.RaportGlowny);
				skalowacz.DostusujSzerokoscDoStrony(cntrlWydruk.RaportGlowny);

				cntrlWydruk.ShowDialog(oknoRodzica);
				cntrlWydruk.RaportGlowny.StartReport -= new EventHandler(RaportGlowny_StartReport);
			}
			cntrlWydruk.Dispose();
		}

		/// <summary>
		/// Group 1 sections belong to the place of payment and group 2 sections to the additional
		/// criterion; a section hidden here is also skipped by StartSection.
		/// </summary>
		private void PrzygotujRaport(WydrukListyPlacWarunki warunki) {
			this.menOsoby = new MenedzerKolumnRaportu(this.rptKasowaDetale, SectionTypeEnum.Detail, null);

			RptDodKasowa subKasowa = new RptDodKasowa();
			PoleRptDetalePracownika.Subreport = subKasowa.DajRaport(warunki);

			// przygotuj podsumowania i podpisy
			if (warunki.PodzialWgMiejscaWyplaty) {
				// Place-of-payment sums exist only for the cash kinds; the receipt kinds keep the
				// group header but lose the footer.
				if (warunki.RodzajWydruku == RodzajWydrukuEnum.PojedynczaKasowa ||
					warunki.RodzajWydruku == RodzajWydrukuEnum.SkumulowanaKasowa) {
					RptDodKasowa subKasowaSumy = new RptDodKasowa();
					PoleRptSumaMiejsceWyplaty.Subreport = subKasowaSumy.DajRaportPodsumowanie(warunki);
				} else {
					// w innym wypadku nie ma kasowej wiec sumy nie ma sensu
					// i trzeba schować sekcję Sumy Miejsce Wypłaty
					rptKasowaDetale.Sections[SectionTypeEnum.GroupFooter1].Visible = false;
				}
			} else {
				// nie "grupujemy" po miejscu wypłaty wiec usuwamy ewentualne kontenery z sekcji
				rptKasowaDetale.Sections[SectionTypeEnum.GroupHeader1].Visible = false;
				rptKasowaDetale.Sections[SectionTypeEnum.GroupFooter1].Visible = false;
			}

			if (warunki.KryteriumDodatkowe != DodatkoweKryteriumPodzialuEnum._bez) {
				if (warunki.RodzajWydruku == RodzajWydrukuEnum.PojedynczaKasowa ||
					warunki.RodzajWydruku == RodzajWydrukuEnum.SkumulowanaKasowa) {
					// For the cash kinds, additional-criterion sums also depend on the user's
					// flag.
					if (warunki.CzyDrukowacSumyKryteriumDodatkowego) {
						RptDodKasowa subKasowaSumy = new RptDodKasowa();
						PoleRptSumaKryteriumDodatkowe.Subreport = subKasowaSumy.DajRaportPodsumowanie(warunki);
					} else {
						// sumy kryterium dodatkowego nie są drukowane
						// i trzeba schować sekcję Sumy Kryterium Dodatkowe
						rptKasowaDetale.Sections[SectionTypeEnum.GroupFooter2].Visible = false;
					}
				} else {
					// w innym wypadku nie ma rozliczenia finansowego tylko tabelka i sumy nie maja sensu
					// i trzeba schować sekcję Sumy Kryterium Dodatkowe
					rptKasowaDetale.Sections[SectionTypeEnum.GroupFooter2].Visible = false;
				}
			} else {
				// nie "grupujemy" po kryterium dodatkowym wiec usuwamy ewentualne kontenery z sekcji
				rptKasowaDetale.Sections[SectionTypeEnum.GroupHeader2].Visible = false;
				rptKasowaDetale.Sections[SectionTypeEnum.GroupFooter2].Visible = false;
			}

			// The grand total is printed for the cash kinds, and for the receipt kinds only when
			// amounts are printed. Otherwise the field is hidden, and the Footer branch of
			// StartSection then leaves it unbound.
			if (warunki.RodzajWydruku == RodzajWydrukuEnum.PojedynczaKasowa ||
				warunki.RodzajWydruku == RodzajWydrukuEnum.SkumulowanaKasowa ||
				((warunki.RodzajWydruku == RodzajWydrukuEnum.PojedynczaPokwitowaniowa ||
					warunki.RodzajWydruku == RodzajWydrukuEnum.SkumulowanaPokwitowaniowa) &&
						warunki.CzyDrukowacKwotePrzyPokwitowaniu)) {
				// nie każdorazowo trzeba sumowac jeśli "tylko pokwitowania"
				RptDodKasowa subKasowaSumy = new RptDodKasowa();
				PoleRptSumaOgolem.Subreport = subKasowaSumy.DajRaportPodsumowanie(warunki);
				if (warunki.CzySumaOgolemOdNowejStrony) {
					PoleRptSumaOgolem.ForcePageBreak = ForcePageBreakEnum.Before;
				}
			} else {
				PoleRptSumaOgolem.Visible = false;
			}

			RptDodPodpisy subPodpisy = new RptDodPodpisy();
			// The signatures subreport is attached for every kind.
			PoleRptPodpisy.Subreport = subPodpisy.DajRaport();

			rptKasowaDetale.Tag = this.menOsoby;
		}

		void RaportGlowny_StartReport(object sender, EventArgs e) {
			cntrlWydruk.ParamRaportWyboruStronaN = true;
		}

		/// <summary>
		/// The Header reset sits outside the visibility check, so the grand total is restarted even
		/// if the Header section is hidden.
		/// </summary>
		private void rptKasowaDetale_StartSection(object sender, ReportEventArgs e) {
			if (e.Section == SectionTypeEnum.Header)
				sumaOgolem = new WierszListaKasowa() { NazwiskoImiona = "RAZEM LISTA PŁAC" };
			// Hidden sections do nothing. When group 1 is hidden, sumaKryteriumPodstawowe is never
			// reset and keeps adding up, but its footer is never shown.
			if (rptKasowaDetale.Sections[e.Section].Visible) {
				if (e.Section == SectionTypeEnum.GroupHeader1) {
					var row = (DSWydrukListyPlac.OsobyDoPaskaRow)((System.Data.DataRowView)menOsoby.BiezaceDaneWiersza).Row;
					sumaKryteriumPodstawowe = new WierszListaKasowa() {
						NazwiskoImiona = "Razem miejsce wypłaty: " + row.MiejsceWypl + " " + row.NazwaMiejscaWypl,
					};
				} else if (e.Section == SectionTypeEnum.GroupHeader2) {
					var row = (DSWydrukListyPlac.OsobyDoPaskaRow)((System.Data.DataRowView)menOsoby.BiezaceDaneWiersza).Row;
					sumaKryteriumDodatkowe = new WierszListaKasowa() {
						NazwiskoImiona = "Razem kryterium dodatkowe: " + row.KryteriumDodatkoweOpisKlucza,
					};
				} else if (e.Section == SectionTypeEnum.Detail) {
					var row = (DSWydrukListyPlac.OsobyDoPaskaRow)((System.Data.DataRowView)menOsoby.BiezaceDaneWiersza).Row;
					// Lp is the zero-based row index plus one, so the first person gets 1; Trim
					// drops the trailing space left by an empty second name.
					WierszListaKasowa wiersz = new WierszListaKasowa() {
						Lp = menOsoby.BiezacyIndexWiersza + 1,
						NazwiskoImiona = (row.Nazwisko + " " + row.Imie1 + " " + row.Imie2).Trim(),
					};
					// Each component goes into the person's row and into all three running totals
					// at once.
					foreach (DSWydrukListyPlac.SkladnikiDoPaskaRow skladnikRow in row.GetSkladnikiDoPaskaRows()) {
						wiersz.DodajSkladnik(skladnikRow);
						sumaKryteriumPodstawowe.DodajSkladnik(skladnikRow);
						sumaKryteriumDodatkowe.DodajSkladnik(skladnikRow);
						sumaOgolem.DodajSkladnik(skladnikRow);
					}

					BindingSource sourceWiersze;
					// Cash kinds show one amount row per person; the receipt kinds add a second
					// row flagged CzyOswiadczenie carrying the receipt statement.
					if (warunki.RodzajWydruku == RodzajWydrukuEnum.PojedynczaKasowa ||
						warunki.RodzajWydruku == RodzajWydrukuEnum.SkumulowanaKasowa) {
						sourceWiersze = new BindingSource(wiersz, null);
					} else {
						WierszListaKasowa wierszOswiadczenie = new WierszListaKasowa() {
							NazwiskoImiona = "Kwituję odbiór wypłaty wraz z dowodem wypłaty",
							CzyOswiadczenie = true
						};
						sourceWiersze = new BindingSource(new[] { wiersz, wierszOswiadczenie }, null);
					}
					// The shared detail subreport is re-bound for every person before the section
					// prints.
					PoleRptDetalePracownika.Subreport.DataSource.Recordset = sourceWiersze;
				} else if (e.Section == SectionTypeEnum.GroupFooter1) {
					PoleRptSumaMiejsceWyplaty.Subreport.DataSource.Recordset = new BindingSource(sumaKryteriumPodstawowe, null);
				} else if (e.Section == SectionTypeEnum.GroupFooter2) {
					PoleRptSumaKryteriumDodatkowe.Subreport.DataSource.Recordset = new BindingSource(sumaKryteriumDodatkowe, null);
				} else if (e.Section == SectionTypeEnum.Footer) {
					// suma końcowa
					if (PoleRptSumaOgolem.Visible) {
						PoleRptSumaOgolem.Subreport.DataSource.Recordset = new BindingSource(sumaOgolem, null);
					}
				}
			}
		}

		/// <summary>
		/// Fields are looked up by name in the report definition, so renaming a field there breaks
		/// these lookups.
		/// </summary>
		private Field PoleRptDetalePracownika { get { return rptKasowaDetale.Fields["rptKasowaDetale"]; } }
		private Field PoleRptSumaKryteriumDodatkowe { get { return rptKasowaDetale.Fields["rptSumaKryteriumDodatkowe"]; } }
		private Field PoleRptSumaMiejsceWyplaty { get { return rptKasowaDetale.Fields["rptSumaMiejsceWyplaty"]; } }
		private Field PoleRptSumaOgolem { get { return rptKasowaDetale.Fields["rptSumaOgolem"]; } }
		private Field PoleRptPodpisy { get { return rptKasowaDetale.Fields["rptPodpisy"]; } }
	}
}
