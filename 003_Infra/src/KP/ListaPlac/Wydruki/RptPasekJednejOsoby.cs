/*
 * Shows one employee's payslip from a single payroll list in a print preview. PokazRaport loads
 * the list, builds fixed print conditions, and then calls PrzygotujRaport, which needs those
 * conditions to attach the header and component-table subreports. It then fills dsWydruk and
 * filters it to the one person before scaling and showing the preview. For each Detail row,
 * rptPasek_StartSection sums that person's components into the table subreport and binds the
 * header subreport to the same row.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1Report;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.KP.ListaPlac.Wydruki;

namespace Infra.KP.ListaPlac.Wydruki {
	public partial class RptPasekJednejOsoby : System.Windows.Forms.Form {
		private Infra.Bezpieczenstwo.Uprawnienia upr;
		private CntrlListaPlac cntrl;

		private MenedzerKolumnRaportu menOsoby;

		private WydrukListyPlacWarunki warunki = null;

		public RptPasekJednejOsoby(Infra.Bezpieczenstwo.Uprawnienia upr, CntrlListaPlac cntrl) {
			InitializeComponent();

			this.upr = upr;
			this.cntrl = cntrl;
		}

		/// <summary>
		/// Must run after warunki is set, because the header subreport is built from warunki and
		/// menOsoby.
		/// </summary>
		private void PrzygotujRaport() {
			this.menOsoby = new MenedzerKolumnRaportu(this.rptPasek, SectionTypeEnum.Detail, null);

			RptDodNaglowekPaskaPracownika subNaglowek = new RptDodNaglowekPaskaPracownika();
			PoleRptNaglowekPracownika.Subreport = subNaglowek.DajRaport(warunki, menOsoby, cntrl);

			RptDodTabelaSkladnikowPaska subSkladniki = new RptDodTabelaSkladnikowPaska();
			PoleRptPasekPracownika.Subreport = subSkladniki.DajRaport();

			rptPasek.Tag = this.menOsoby;
		}

		public void PokazRaport(KPWyplatyOsoby osoba, IWin32Window oknoRodzica) {
			KPWyplatyRejestr listaPlac = KPWyplatyRejestr.DajObiekt(osoba.okresO, osoba.rejestrLP, osoba.rokObrach, osoba.mcObrach, osoba.nrListy);
			// Fixed conditions: single payslips, no split by place of payment, alphabetical
			// criterion, and the list's own currency instead of the balance currency.
			warunki = new WydrukListyPlacWarunki() {
				RodzajWydruku = RodzajWydrukuEnum.PojedynczaPaski,
				ListaPlac = listaPlac,
				RejestrLP = listaPlac.rejestrLP.Value,
				WalutaWydrukuBilansowa = false,
				WalutaWydrukuSymbol = listaPlac.syWaluty,
				PodzialWgMiejscaWyplaty = false,
				KryteriumDodatkowe = DodatkoweKryteriumPodzialuEnum.Alfabetycznie,
			};
			PrzygotujRaport();
			cntrl.DajDaneWydrukListyPlac(warunki, dsWydruk);

			BindingSource wydrukSource = new BindingSource();
			wydrukSource.DataSource = dsWydruk;
			wydrukSource.DataMember = dsWydruk.OsobyDoPaska.TableName;
			// The employee number is inserted unquoted and the other two keys in quotes; employee
			// 123 gives a filter starting with the number column name followed by "=123 AND".
			wydrukSource.Filter = String.Format("{0}={1} AND {2}='{3}' AND {4}='{5}'",
				dsWydruk.OsobyDoPaska.NrEwidColumn.ColumnName, osoba.nrEwid.Value,
				dsWydruk.OsobyDoPaska.NrUmowyWyplatyColumn.ColumnName, osoba.nrUmowyWyplaty,
				dsWydruk.OsobyDoPaska.TypUmowyColumn.ColumnName, osoba.typUmowy
				);
			rptPasek.DataSource.Recordset = wydrukSource;

			SkalowanieRaportow skalowacz = new SkalowanieRaportow();
			ParametrySkalowania param = new ParametrySkalowania {
				SkalowacPodraporty = true,
				WspolczynnikSkalowania = 0.9,
				SkalujCzcionke = true,
				SkalujWPionie = true,
			};
			skalowacz.SkalujRaport(rptPasek, param);
			skalowacz.DostusujSzerokoscDoStrony(rptPasek);

			string nazwisko = string.Empty;
			// The name for the window title is found by the same three keys; if no row matches,
			// the title shows an empty name.
			DSWydrukListyPlac.OsobyDoPaskaRow osobaRow = dsWydruk.OsobyDoPaska.FindByNrEwidTypUmowyNrUmowyWyplaty(osoba.nrEwid.Value, osoba.typUmowy.Value.ToString(), osoba.nrUmowyWyplaty);
			if (osobaRow != null) {
				nazwisko = osobaRow.Nazwisko + " " + osobaRow.Imie1;
			}
			// Register 'p', year 2021, month 5 and list 12 give "P/2021/05/0012".
			string lacznik = string.Format("{0}/{1:0000}/{2:00}/{3:0000}",
				char.ToUpper(warunki.ListaPlac.rejestrLP.Value),
				warunki.ListaPlac.rokObrach.Value,
				warunki.ListaPlac.mcObrach.Value,
				warunki.ListaPlac.nrListy.Value
				);

			C1PrintPreviewForm form = new C1PrintPreviewForm();
			form.Text = String.Format("Pasek pracownika {0} z listy płac {1}", nazwisko, lacznik);
			form.Raport = rptPasek;

			form.ShowDialog(oknoRodzica);
			form.Dispose();
		}

		private Field PoleRptNaglowekPracownika { get { return rptPasek.Fields["rptNaglowekPracownika"]; } }
		private Field PoleRptPasekPracownika { get { return rptPasek.Fields["rptPasekPracownika"]; } }

		/// <summary>
		/// WalutaWydrukuBilansowa is always false here, because PokazRaport sets it that way.
		/// </summary>
		private void rptPasek_StartSection(object sender, ReportEventArgs e) {
			if (e.Section == SectionTypeEnum.Detail) {
				SumaSkladnikowDoPaska sumaSkladnikow = new SumaSkladnikowDoPaska();
				DSWydrukListyPlac.OsobyDoPaskaRow row = (DSWydrukListyPlac.OsobyDoPaskaRow)((System.Data.DataRowView)menOsoby.BiezaceDaneWiersza).Row;
				foreach (DSWydrukListyPlac.SkladnikiDoPaskaRow skladnikRow in row.GetSkladnikiDoPaskaRows()) {
					sumaSkladnikow.DodajSkladnik(skladnikRow);
				}

				var wiersze = sumaSkladnikow.DajJakoWierszeTabeliPaska(warunki.WalutaWydrukuBilansowa);
				RptDodTabelaSkladnikowPaska.UstawDane(wiersze, PoleRptPasekPracownika.Subreport);

				// The header subreport receives only the current person's row, wrapped in a
				// one-element array.
				PoleRptNaglowekPracownika.Subreport.DataSource.Recordset = new BindingSource(new DSWydrukListyPlac.OsobyDoPaskaRow[] { row }, null);
			}
		}
	}
}
