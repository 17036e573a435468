/*
 * Builds and shows the monthly reports of hires and terminations from C1Report definitions held by
 * this form. Each public entry point stores the selection conditions and the print symbol, then
 * picks one of four helpers by sum level. Each helper opens a FrmWydruk window around a shared
 * BindingSource and stops if Anuluj is set. Otherwise it fills the header from the conditions,
 * shows one subreport field, filters and sorts the rows, binds them to that subreport and calls
 * PokazSlownik. The header fill and the filters read the stored conditions, so an entry point must
 * run before any helper.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.RaportyZatrudnienia.Logika;
using Infra.KP.RaportyZatrudnienia.Model;
using Infra.XInfra.XKP;
using Wydruki.Prezentacja;
using PoziomSumEnum = Infra.XInfra.XKP.StrukturyDanychKP.PoziomSumEnum;
using WariantRaportuEnum = Infra.XInfra.XKP.StrukturyDanychKP.WariantRaportuEnum;

namespace Infra.KP.RaportyZatrudnienia.Widok
{
	/// <summary>
	/// The form is only a holder for the six report definitions and the state of one print run.
	/// </summary>
	internal class RptPrzyjZwolRaportMiesieczny: Form
	{
		#region Zmienne

		/// <summary>
		/// Print symbol passed to FrmWydruk. Each public entry point sets it to the hire or
		/// termination constant before dispatching, so the shared helpers produce the right print.
		/// </summary>
		private string SymbolWydrukuWybrany = null;
		private Uprawnienia upr;
		private CntrlRaportyZatrudnieniaZwolnienia cntrl;
		/// <summary>
		/// Conditions of the current run, read by WypelnijNaglowekRaportu and both
		/// UsunDaneWgStatusuIKomorki overloads. It stays null until an entry point stores it.
		/// </summary>
		private PrzyjZwolRaportMiesiecznyWarunki warunki = null;
		private const string SymbolWydrukuPrzyjecia = "KP-ST-ZATRRP"; // Statystyki miesięczne dotyczące: przyjęć
		private const string SymbolWydrukuZwolnienia = "KP-ST-ZATRRZ"; // Statystyki miesięczne dotyczące: zwolnień
		
		#region Zmienne raportowe

		/// <summary>
		/// rptStatystyczny and rptImienny are the report bodies, each with two subreport fields,
		/// one for totals and one per cell. rptNaglowek is the header for both variants, and each
		/// variant has its own number table report.
		/// </summary>
		private C1.Win.C1Report.C1Report rptStatystyczny;
		private C1.Win.C1Report.C1Report rptRaportWyboru;
		private C1.Win.C1Report.C1Report rptStatystycznyTabelaNumerow;
		private C1.Win.C1Report.C1Report rptNaglowek;
		private Label label1;
		private C1.Win.C1Report.C1Report rptImienny;
		private C1.Win.C1Report.C1Report rptImiennyTabelaNumerow;

		#endregion Zmienne raportowe

		#endregion Zmienne

		#region Metody

		/// <summary>
		/// InitializeComponent loads every report definition from resources, so the field lookups
		/// below work only after construction.
		/// </summary>
		public RptPrzyjZwolRaportMiesieczny(Uprawnienia upr, CntrlRaportyZatrudnieniaZwolnienia cntrl)
		{
			InitializeComponent();

			this.upr = upr;
			this.cntrl = cntrl;
		}

		/// <summary>
		/// Only Ogolem and WgKomorek are handled; any other sum level returns without opening a
		/// window.
		/// </summary>
		public void PokazRaportStatystykaPrzyj(StatRuchZatrudnienia[] dane, PrzyjZwolRaportMiesiecznyWarunki warunki, IWin32Window oknoRodzica)
		{
			this.warunki = warunki;
			SymbolWydrukuWybrany = SymbolWydrukuPrzyjecia;
			switch (this.warunki.PoziomySum)
			{
				case PoziomSumEnum.Ogolem:
					PokazRaportStatystycznyOgolem(dane, oknoRodzica);
					break;
				case PoziomSumEnum.WgKomorek:
					PokazRaportStatystycznyWgKomorek(dane, oknoRodzica);
					break;
			}
		}

		public void PokazRaportImiennyPrzyj(RuchZatrudnienia[] dane, PrzyjZwolRaportMiesiecznyWarunki warunki, IWin32Window oknoRodzica)
		{
			this.warunki = warunki;
			SymbolWydrukuWybrany = SymbolWydrukuPrzyjecia;
			switch (this.warunki.PoziomySum)
			{
				case PoziomSumEnum.Ogolem:
					PokazRaportImiennyOgolem(dane, oknoRodzica);
					break;
				case PoziomSumEnum.WgKomorek:
					PokazRaportImiennyWgKomorek(dane, oknoRodzica);
					break;
			}
		}

		/// <summary>
		/// Same path as the statistical hire report, because the helpers are shared; only the print
		/// symbol differs.
		/// </summary>
		public void PokazRaportStatystykaZwol(StatRuchZatrudnienia[] dane, PrzyjZwolRaportMiesiecznyWarunki warunki, IWin32Window oknoRodzica)
		{
			this.warunki = warunki;
			SymbolWydrukuWybrany = SymbolWydrukuZwolnienia;
			switch (this.warunki.PoziomySum)
			{
				case PoziomSumEnum.Ogolem:
					PokazRaportStatystycznyOgolem(dane, oknoRodzica);
					break;
				case PoziomSumEnum.WgKomorek:
					PokazRaportStatystycznyWgKomorek(dane, oknoRodzica);
					break;
			}
		}

		public void PokazRaportImiennyZwol(RuchZatrudnienia[] dane, PrzyjZwolRaportMiesiecznyWarunki warunki, IWin32Window oknoRodzica)
		{
			this.warunki = warunki;
			SymbolWydrukuWybrany = SymbolWydrukuZwolnienia;
			switch (this.warunki.PoziomySum)
			{
				case PoziomSumEnum.Ogolem:
					PokazRaportImiennyOgolem(dane, oknoRodzica);
					break;
				case PoziomSumEnum.WgKomorek:
					PokazRaportImiennyWgKomorek(dane, oknoRodzica);
					break;
			}
		}

		#region Własności

		/// <summary>
		/// Pole raportu: txtMiesiacRok</summary>
		private C1.Win.C1Report.Field NaglowekTxtMiesiacRok
		{
			// Looks the field up by name in the header definition. The name must match the
			// definition loaded from resources.
			get { return rptNaglowek.Fields["txtMiesiacRok"]; }
		}

		/// <summary>
		/// Pole raportu: txtStatusZatrudnionych</summary>
		private C1.Win.C1Report.Field NaglowekTxtStatusZatrudnionych
		{
			get { return rptNaglowek.Fields["txtStatusZatrudnionych"]; }
		}

		/// <summary>
		/// Pole raportu: txtWariantPoziomSum</summary>
		private C1.Win.C1Report.Field NaglowekTxtWariantPoziomSum
		{
			get { return rptNaglowek.Fields["txtWariantPoziomSum"]; }
		}


		/// <summary>
		/// Pole raportu: rptStatystycznyKolumny</summary>
		private C1.Win.C1Report.Field RptNaglowekStatystycznyKolumny
		{
			get { return rptNaglowek.Fields["rptStatystycznyKolumny"]; }
		}

		/// <summary>
		/// Pole raportu: rptImiennyKolumny</summary>
		private C1.Win.C1Report.Field RptNaglowekImiennyKolumny
		{
			get { return rptNaglowek.Fields["rptImiennyKolumny"]; }
		}


		/// <summary>
		/// Pole raportu: rptStatystycznyOgolem</summary>
		private C1.Win.C1Report.Field StatystycznyOgolemRptStatystyczny
		{
			get { return rptStatystyczny.Fields["rptStatystycznyOgolem"]; }
		}

		/// <summary>
		/// Pole raportu: rptStatystycznyWgKomorek</summary>
		private C1.Win.C1Report.Field StatystycznyWgKomRptStatystyczny
		{
			get { return rptStatystyczny.Fields["rptStatystycznyWgKomorek"]; }
		}

		/// <summary>
		/// Pole raportu: rptStatystycznyOgolem ~ rptStatystycznyOgolem</summary>
		private C1.Win.C1Report.C1Report RptStatystycznyOgolemRptStatystyczny
		{
			// Subreport behind the field. The helper sets its recordset after the data is filtered
			// and sorted.
			get { return StatystycznyOgolemRptStatystyczny.Subreport; }
		}

		/// <summary>
		/// Pole raportu: rptStatystycznyWgKomorek ~ rptStatystycznyWgKomorek</summary>
		private C1.Win.C1Report.C1Report RptStatystycznyWgKomRptStatystyczny
		{
			get { return StatystycznyWgKomRptStatystyczny.Subreport; }
		}

		/// <summary>
		/// Pole raportu: rptImiennyOgolem</summary>
		private C1.Win.C1Report.Field ImiennyOgolemRptImienny
		{
			get { return rptImienny.Fields["rptImiennyOgolem"]; }
		}

		/// <summary>
		/// Pole raportu: rptImiennyWgKomorek</summary>
		private C1.Win.C1Report.Field ImiennyWgKomRptImienny
		{
			get { return rptImienny.Fields["rptImiennyWgKomorek"]; }
		}

		/// <summary>
		/// Pole raportu: rptImiennyOgolem ~ rptImiennyOgolem</summary>
		private C1.Win.C1Report.C1Report RptImiennyOgolemRptImienny
		{
			get { return ImiennyOgolemRptImienny.Subreport; }
		}

		/// <summary>
		/// Pole raportu: rptImiennyWgKomorek ~ rptImiennyWgKomorek</summary>
		private C1.Win.C1Report.C1Report RptImiennyWgKomRptImienny
		{
			get { return ImiennyWgKomRptImienny.Subreport; }
		}
		#endregion Własności

		#region Metody pomocnicze

		private void PokazRaportStatystycznyOgolem(StatRuchZatrudnienia[] dane, IWin32Window oknoRodzica)
		{
			// The binding starts empty and is handed to FrmWydruk. Data is assigned to this same
			// instance later, so the window prints whatever is bound before PokazSlownik.
			BindingSource binding = new BindingSource();
			FrmWydruk okno =
				new FrmWydruk(oknoRodzica,
					upr,
					XKPConst.SymbolModulu,
					SymbolWydrukuWybrany,
					rptRaportWyboru, null,
					rptNaglowek,
					rptStatystycznyTabelaNumerow,
					rptStatystyczny,
					null,
					binding,
					null,
					new string[0]);

			// When Anuluj is set, nothing is filled, bound or shown.
			if (okno.Anuluj)
				return;
			WypelnijNaglowekRaportu();

			StatystycznyOgolemRptStatystyczny.Visible = true;
			// Filtering runs before sorting, so the sort handles only the rows that are kept.
			dane = UsunDaneWgStatusuIKomorki(dane);
			Array.Sort(dane, RuchZatrudnieniaSortStatOgolem);
			binding.DataSource = dane;
			RptStatystycznyOgolemRptStatystyczny.DataSource.Recordset = binding;
			// The window is shown only after the header, the visible subreport and the data are
			// all in place.
			okno.PokazSlownik();
			return;

		}

		private void PokazRaportStatystycznyWgKomorek(StatRuchZatrudnienia[] dane, IWin32Window oknoRodzica)
		{
			BindingSource binding = new BindingSource();
			FrmWydruk okno =
				new FrmWydruk(oknoRodzica,
					upr,
					XKPConst.SymbolModulu,
					SymbolWydrukuWybrany,
					rptRaportWyboru, null,
					rptNaglowek,
					rptStatystycznyTabelaNumerow,
					rptStatystyczny,
					null,
					binding,
					null,
					new string[0]);

			if (okno.Anuluj)
				return;
			WypelnijNaglowekRaportu();

			// Only the per-cell subreport is made visible, so the totals subreport stays hidden
			// for this variant.
			StatystycznyWgKomRptStatystyczny.Visible = true;
			dane = UsunDaneWgStatusuIKomorki(dane);
			Array.Sort(dane, RuchZatrudnieniaSortStatWgKomorek);
			binding.DataSource = dane;
			RptStatystycznyWgKomRptStatystyczny.DataSource.Recordset = binding;
			okno.PokazSlownik();
			return;

		}

		private void PokazRaportImiennyOgolem(RuchZatrudnienia[] dane, IWin32Window oknoRodzica)
		{
			BindingSource binding = new BindingSource();
			FrmWydruk okno =
				new FrmWydruk(oknoRodzica,
					upr,
					XKPConst.SymbolModulu,
					SymbolWydrukuWybrany,
					rptRaportWyboru,
					null,
					rptNaglowek,
					rptImiennyTabelaNumerow,
					rptImienny,
					null,
					binding,
					null,
					new string[0]);

			if (okno.Anuluj)
				return;
			WypelnijNaglowekRaportu();

			// The name report reuses the header and the selection report but has its own number
			// table and body.
			ImiennyOgolemRptImienny.Visible = true;
			dane = UsunDaneWgStatusuIKomorki(dane);
			Array.Sort(dane, RuchZatrudnieniaSortImiennyOgolem);
			binding.DataSource = dane;
			RptImiennyOgolemRptImienny.DataSource.Recordset = binding;
			okno.PokazSlownik();
			return;

		}

		private void PokazRaportImiennyWgKomorek(RuchZatrudnienia[] dane, IWin32Window oknoRodzica)
		{
			BindingSource binding = new BindingSource();
			FrmWydruk okno =
				new FrmWydruk(oknoRodzica,
					upr,
					XKPConst.SymbolModulu,
					SymbolWydrukuWybrany,
					rptRaportWyboru,
					null,
					rptNaglowek,
					rptImiennyTabelaNumerow,
					rptImienny,
					null,
					binding,
					null,
					new string[0]);

			if (okno.Anuluj)
				return;
			WypelnijNaglowekRaportu();

			ImiennyWgKomRptImienny.Visible = true;
			dane = UsunDaneWgStatusuIKomorki(dane);
			Array.Sort(dane, RuchZatrudnieniaSortImiennyWgKomorek);
			binding.DataSource = dane;
			RptImiennyWgKomRptImienny.DataSource.Recordset = binding;
			okno.PokazSlownik();
			return;

		}

		private void WypelnijNaglowekRaportu()
		{
			C1.Win.C1Report.Field field = NaglowekTxtMiesiacRok;
			// The field's own text is the format template, with month as {0} and year as {1}.
			// After this line the field holds the formatted text in place of the template.
			field.Text = String.Format(field.Text, warunki.Miesiac, warunki.Rok);

			field = NaglowekTxtStatusZatrudnionych;
			field.Text = PrzyjZwolRaportMiesiecznyWarunki.DajOpisSlowny(warunki.StatusOsob);

			field = NaglowekTxtWariantPoziomSum;
			string opis = string.Empty;
			// The description is built in two parts. For example, RaportImienny with WgKomorek and
			// no cell gives "Raport imienny wg komórek organizacyjnych", and with cell K1 it gives
			// "Raport imienny dla wybranej komórki: K1".
			switch (warunki.WariantRaportu)
			{
				case WariantRaportuEnum.RaportImienny:
					opis = "Raport imienny";
					break;
				case WariantRaportuEnum.ZestStatystyczne:
					opis = "Zestawienie statystyczne";
					break;
			}

			switch (warunki.PoziomySum)
			{
				case PoziomSumEnum.Ogolem:
					opis += " ogółem";
					break;
				case PoziomSumEnum.WgKomorek:
					// An empty cell means all cells grouped, and a set cell names the single cell
					// that the filter below keeps.
					if (String.IsNullOrEmpty(warunki.KomorkaOrganizacyjna))
						opis += " wg komórek organizacyjnych";
					else
						opis += " dla wybranej komórki: " + warunki.KomorkaOrganizacyjna;
					break;
			}

			field.Text = opis;

			// Shows the column header band that matches the variant. The other band keeps its
			// designed visibility.
			switch (warunki.WariantRaportu)
			{
				case WariantRaportuEnum.ZestStatystyczne:
					RptNaglowekStatystycznyKolumny.Visible = true;
					break;
				case WariantRaportuEnum.RaportImienny:
					RptNaglowekImiennyKolumny.Visible = true;
					break;
			}
		}

		private StatRuchZatrudnienia[] UsunDaneWgStatusuIKomorki(StatRuchZatrudnienia[] dane)
		{
			// With no filter active, the input array itself is returned, and an empty result is a
			// valid empty array.
			StatRuchZatrudnienia[] wynik = dane;

			// Wycinek wybranego statusu.
			if (warunki.StatusOsob != Infra.XInfra.XKP.StrukturyDanychKP.StatusUmowyEnum.Wszystkie)
			{
				// The status enum is turned into the code stored in Status. Wszystkie skips this
				// filter completely.
				string statusKod = RaportMiesiecznyWarunki.DajKod(warunki.StatusOsob);
				wynik =
					Array.FindAll(
						wynik,
						ruch => { return ruch.Status == statusKod; }
					);
			}

			// A null or empty cell keeps all cells. Otherwise only rows with exactly that Komorka
			// value stay.
			if (!String.IsNullOrEmpty(warunki.KomorkaOrganizacyjna))
			{
				wynik =
					Array.FindAll(
						wynik,
						ruch => { return ruch.Komorka == warunki.KomorkaOrganizacyjna; }
					);

			}

			return wynik;
		}

		private RuchZatrudnienia[] UsunDaneWgStatusuIKomorki(RuchZatrudnienia[] dane)
		{
			// Same filtering as the statistical overload, applied to the rows of the name report.
			RuchZatrudnienia[] wynik = dane;

			// Wycinek wybranego statusu.
			if (warunki.StatusOsob != Infra.XInfra.XKP.StrukturyDanychKP.StatusUmowyEnum.Wszystkie)
			{
				string statusKod = RaportMiesiecznyWarunki.DajKod(warunki.StatusOsob);
				wynik =
					Array.FindAll(
						wynik,
						ruch => { return ruch.Status == statusKod; }
					);
			}

			if (!String.IsNullOrEmpty(warunki.KomorkaOrganizacyjna))
			{
				wynik =
					Array.FindAll(
						wynik,
						ruch => { return ruch.Komorka == warunki.KomorkaOrganizacyjna; }
					);

			}

			return wynik;
		}

		#endregion Metody pomocnicze

		#region Metody wykorzystywane ewentualnie w raportach, narzędziach, etc

		/// <summary>
		/// Orders by change kind, then criterion number, then change code. Two rows with equal kind
		/// and criterion 1 and 2 are put in criterion order.
		/// </summary>
		private int RuchZatrudnieniaSortStatOgolem(StatRuchZatrudnienia r1, StatRuchZatrudnienia r2)
		{
			int wynik = r1.RodzajZmiany.CompareTo(r2.RodzajZmiany);
			if (wynik == 0)
				wynik = r1.NrKryterium.CompareTo(r2.NrKryterium);
			if (wynik == 0)
				wynik = r1.KodZmiany.CompareTo(r2.KodZmiany);
			return wynik;
		}

		private int RuchZatrudnieniaSortStatWgKomorek(StatRuchZatrudnienia r1, StatRuchZatrudnienia r2)
		{
			// Same key as the totals order, with cell first, so rows of one cell stay together for
			// per-cell grouping.
			int wynik = r1.Komorka.CompareTo(r2.Komorka);
			if (wynik == 0)
				wynik = r1.RodzajZmiany.CompareTo(r2.RodzajZmiany);
			if (wynik == 0)
				wynik = r1.NrKryterium.CompareTo(r2.NrKryterium);
			if (wynik == 0)
				wynik = r1.KodZmiany.CompareTo(r2.KodZmiany);
			return wynik;
		}

		private int RuchZatrudnieniaSortImiennyOgolem(RuchZatrudnienia r1, RuchZatrudnienia r2)
		{
			// Orders by change date, then record number, then change code, so one person's changes
			// on one day follow their codes.
			int wynik = r1.DataZmiany.CompareTo(r2.DataZmiany);
			if (wynik == 0)
				wynik = r1.NrEwid.CompareTo(r2.NrEwid);
			if (wynik == 0)
				wynik = r1.KodZmiany.CompareTo(r2.KodZmiany);
			return wynik;
		}

		private int RuchZatrudnieniaSortImiennyWgKomorek(RuchZatrudnienia r1, RuchZatrudnienia r2)
		{
			// Cell comes first, so each cell's rows are contiguous and dated in order within it.
			int wynik = r1.Komorka.CompareTo(r2.Komorka);
			if (wynik == 0)
				wynik = r1.DataZmiany.CompareTo(r2.DataZmiany);
			if (wynik == 0)
				wynik = r1.NrEwid.CompareTo(r2.NrEwid);
			if (wynik == 0)
				wynik = r1.KodZmiany.CompareTo(r2.KodZmiany);
			return wynik;
		}

		#endregion Metody wykorzystywane ewentualnie w raportach, narzędziach, etc

		#region generated code

		/// <summary>
		/// Disposes the designer container only when it was created, and then the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each report's definition comes from a resource string. BeginInit and EndInit bracket the
		/// setup so the reports finish initializing together.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RptPrzyjZwolRaportMiesieczny));
			this.rptStatystyczny = new C1.Win.C1Report.C1Report();
			this.rptRaportWyboru = new C1.Win.C1Report.C1Report();
			this.rptStatystycznyTabelaNumerow = new C1.Win.C1Report.C1Report();
			this.rptNaglowek = new C1.Win.C1Report.C1Report();
			this.label1 = new System.Windows.Forms.Label();
			this.rptImienny = new C1.Win.C1Report.C1Report();
			this.rptImiennyTabelaNumerow = new C1.Win.C1Report.C1Report();
			((System.ComponentModel.ISupportInitialize)(this.rptStatystyczny)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rptRaportWyboru)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rptStatystycznyTabelaNumerow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rptNaglowek)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rptImienny)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rptImiennyTabelaNumerow)).BeginInit();
			this.SuspendLayout();
			// 
			// rptStatystyczny
			// 
			this.rptStatystyczny.ReportDefinition = resources.GetString("rptStatystyczny.ReportDefinition");
			this.rptStatystyczny.ReportName = "New Report";
			// 
			// rptRaportWyboru
			// 
			this.rptRaportWyboru.ReportDefinition = resources.GetString("rptRaportWyboru.ReportDefinition");
			this.rptRaportWyboru.ReportName = "New Report";
			// 
			// rptStatystycznyTabelaNumerow
			// 
			this.rptStatystycznyTabelaNumerow.ReportDefinition = resources.GetString("rptStatystycznyTabelaNumerow.ReportDefinition");
			this.rptStatystycznyTabelaNumerow.ReportName = "New Report";
			// 
			// rptNaglowek
			// 
			this.rptNaglowek.ReportDefinition = resources.GetString("rptNaglowek.ReportDefinition");
			this.rptNaglowek.ReportName = "New Report";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(431, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Ta forma nigdy nie będzie pokazana. Jej rolą jest bycie kontenerem i operatorem r" +
				"aportów.";
			// 
			// rptImienny
			// 
			this.rptImienny.ReportDefinition = resources.GetString("rptImienny.ReportDefinition");
			this.rptImienny.ReportName = "New Report";
			// 
			// rptImiennyTabelaNumerow
			// 
			this.rptImiennyTabelaNumerow.ReportDefinition = resources.GetString("rptImiennyTabelaNumerow.ReportDefinition");
			this.rptImiennyTabelaNumerow.ReportName = "New Report";
			// 
			// RptPrzyjZwolRaportMiesieczny
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(491, 33);
			this.Controls.Add(this.label1);
			this.Name = "RptPrzyjZwolRaportMiesieczny";
			this.Text = "RptPrzyjZwolRaportMiesieczny";
			((System.ComponentModel.ISupportInitialize)(this.rptStatystyczny)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rptRaportWyboru)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rptStatystycznyTabelaNumerow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rptNaglowek)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rptImienny)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rptImiennyTabelaNumerow)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		/// <summary>
		/// Stays null unless the designer adds components, and Dispose checks for that.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion generated code

		#endregion Metody
	}
}
