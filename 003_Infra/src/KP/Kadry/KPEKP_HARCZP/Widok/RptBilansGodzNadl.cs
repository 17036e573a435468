/*
 * Builds and previews the overtime-hours balance printout on a form that serves only as a holder
 * for the C1 report definitions created in the designer. DrukujZPodgladem picks one of two report
 * sets, statistical or per person, by the print parameters. It asks the harmonogram logic for
 * rows, either as one list or grouped by organisational cell, and sums them. It then fills the
 * placeholders in the report fields and hands everything to the print preview form. For grouped
 * output, a StartSection handler runs while the subreport renders and walks the cell array kept in
 * the report's Tag, using the shared index rptBiezacyIndexKom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Infra.XInfra.XKP;
using StrukturyDanychKP = Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Kadry.KPEKP.Model;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
	public partial class RptBilansGodzNadl : Form
	{
		/// <summary>
		/// Permissions object, passed on unchanged to the print preview form.
		/// </summary>
		Infra.Bezpieczenstwo.Uprawnienia upr;
		/// <summary>
		/// Supplies the computation and summing of balance rows and the settlement-period data.
		/// </summary>
		ICntrlHarmonogramy logika = null;
		/// <summary>
		/// Position in the cell array held in rptDetaleStat.Tag or rptDetaleImmienne.Tag. The
		/// StartSection handlers advance it once per Detail section, and DrukujZPodgladem resets it
		/// to 0 before each grouped print.
		/// </summary>
		private int rptBiezacyIndexKom = 0;

		public RptBilansGodzNadl(Infra.Bezpieczenstwo.Uprawnienia upr)
		{
			InitializeComponent();

			this.upr = upr;
			// Resolved from the IoC container, so the implementation is whatever is registered for
			// ICntrlHarmonogramy.
			logika = Infra.Testy.IoC.DajObiekt<ICntrlHarmonogramy>();
		}

		/// <summary>
		/// Fills one report set from the parameters and data and shows it in the preview window
		/// owned by oknoRodzica. Every field in the report definitions is used as a format
		/// template: string.Format reads its current Text and overwrites it with the result.
		/// </summary>
		public void DrukujZPodgladem(ParametryWydrukuBilansu parametry,
			DSHarmonogramy.KPCzPBilansDataTable dane, IWin32Window oknoRodzica)
		{
			// Serves both as the recordset of the visible main subreport and as the data source
			// given to FrmWydruk.
			BindingSource zrCollecting = new BindingSource();
			BilGodzNadlWydrukDane ogolemSum = null;
			C1.Win.C1Report.Field pole = null;
			C1.Win.C1Report.C1Report rptNaglowki = null;
			C1.Win.C1Report.C1Report rptNumery = null;
			C1.Win.C1Report.C1Report rptDetale = null;
			string roznyWg184 = "";
			// Only the two listed week-norm methods produce a closing-note text; any other method
			// leaves roznyWg184 as the empty string it starts with.
			switch (Infra.XInfra.XKP.Wspolne.Model.ParametryKP.GFMetodaNT)
			{
				case StrukturyDanychKP.WyliczanieNormyTygodniowejEnum.Wg40GodzWTygodniu:
					roznyWg184 = "wg normy 40 godzin na tydzień";
					break;
				case StrukturyDanychKP.WyliczanieNormyTygodniowejEnum.Wg40GodzWTygodniuZUwzglEtatu:
					roznyWg184 = "z uwzględnieniem świąt";
					break;
			}

			// The statistical and per-person branches follow the same steps and differ only in the
			// logic call and in which report objects and fields they use.
			if (parametry.WariantRaportu == StrukturyDanychKP.WariantRaportuEnum.Statystyczne)
			{
				rptNaglowki = rptTabelaNaglowkowStat;
				rptNumery = rptTabelaNumerowStat;
				rptDetale = rptDetaleStat;

				// Separate source for the settlement-period subreport, filled from the same rows
				// as the main subreport.
				BindingSource zrCollectingOkresy = new BindingSource();
				if (parametry.PoziomSum == StrukturyDanychKP.PoziomSumEnum.Zbiorcze)
				{
					BilGodzNadlWydrukDane[] wynik = logika.WyliczDaneOBilansieGodzNadlWydrukOgolemStat(parametry, dane);
					// The grand totals are computed once here and then printed in the Ogolem
					// fields below.
					ogolemSum = logika.SumujZbiorDanychBilGodzNadlWydruk(wynik);

					zrCollectingOkresy.DataSource = DajOkresyR(wynik, parametry.NrKal);
					zrCollecting.DataSource = wynik;
					pole = PolePodraportStatZbiorczy;
					pole.Visible = true;
					pole.Subreport.DataSource.Recordset = zrCollecting;
					// With no rows, the Detail section of the detail report is hidden, so the
					// empty subreport is not drawn.
					if (zrCollecting.Count == 0)
					{
						rptDetaleStat.Sections[C1.Win.C1Report.SectionTypeEnum.Detail].Visible = false;
					}
				}
				else if (parametry.PoziomSum == StrukturyDanychKP.PoziomSumEnum.WgKomorekOrganizacyjnych)
				{
					BilGodzNadlWydrukKomorkaDane[] wynik = logika.WyliczDaneOBilansieGodzNadlWydrukWgKomStat(parametry, dane);
					// Flattens the per-cell rows into one sequence, so the grand totals and the
					// period list cover every cell together.
					IEnumerable<BilGodzNadlWydrukDane> wynikPlaski = wynik.SelectMany(daneKom => daneKom.DaneWKomorce);
					ogolemSum = logika.SumujZbiorDanychBilGodzNadlWydruk(wynikPlaski);

					zrCollectingOkresy.DataSource = DajOkresyR(wynikPlaski, parametry.NrKal);
					// Here the recordset holds one record per cell rather than per row; the rows
					// of each cell are attached later by PolePodraportStatWgKom_StartSection.
					zrCollecting.DataSource = wynik;
					pole = PolePodraportStatWgKom;
					pole.Visible = true;
					pole.Subreport.DataSource.Recordset = zrCollecting;
					// Removing the handler before adding it keeps one subscription even when the
					// method runs more than once on the same form.
					pole.Subreport.StartSection -= PolePodraportStatWgKom_StartSection;
					pole.Subreport.StartSection += PolePodraportStatWgKom_StartSection;
					if (zrCollecting.Count == 0)
					{
						rptDetaleStat.Sections[C1.Win.C1Report.SectionTypeEnum.Detail].Visible = false;
					}
					// The handler reads the cell array back from Tag, and the index restarts so
					// that the first Detail section matches cell 0.
					rptDetaleStat.Tag = wynik;
					rptBiezacyIndexKom = 0;
				}
				pole = PoleStatSumaGodzNadlZaWolneWnPrac;
				// Fills placeholder {0} of the field's text with the hours-and-minutes string of
				// the grand total.
				pole.Text = string.Format(pole.Text, ogolemSum.GodzNadlZaWolneWnPracHM);
				pole = PoleStatSumaGodzNadlZaWolneWnZak;
				pole.Text = string.Format(pole.Text, ogolemSum.GodzNadlZaWolneWnZakHM);
				pole = PoleStatSumaGodzWolneZaNadl;
				pole.Text = string.Format(pole.Text, ogolemSum.GodzWolneZaNadlHM);
				pole = PoleStatSumaBilans;
				pole.Text = string.Format(pole.Text, ogolemSum.BilansHM);
				pole = PoleStatInformacjeKoncowe;
				pole.Text = string.Format(pole.Text, roznyWg184);
				pole = PoleStatPodraportOkresyR;
				pole.Subreport.DataSource.Recordset = zrCollectingOkresy;
			}
			else if (parametry.WariantRaportu == StrukturyDanychKP.WariantRaportuEnum.Imienne)
			{
				// Per-person variant: it uses the *Imienne report objects and the per-person logic
				// methods, and otherwise follows the statistical branch step for step.
				rptNaglowki = rptTabelaNaglowkowImienne;
				rptNumery = rptTabelaNumerowImienne;
				rptDetale = rptDetaleImmienne;

				BindingSource zrCollectingOkresy = new BindingSource();
				if (parametry.PoziomSum == StrukturyDanychKP.PoziomSumEnum.Zbiorcze)
				{
					BilGodzNadlWydrukDane[] wynik = logika.WyliczDaneOBilansieGodzNadlWydrukOgolemImienny(parametry, dane);
					ogolemSum = logika.SumujZbiorDanychBilGodzNadlWydruk(wynik);

					zrCollectingOkresy.DataSource = DajOkresyR(wynik, parametry.NrKal);
					zrCollecting.DataSource = wynik;
					pole = PolePodraportImiennyZbiorczy;
					pole.Visible = true;
					pole.Subreport.DataSource.Recordset = zrCollecting;
					if (zrCollecting.Count == 0)
					{
						rptDetaleImmienne.Sections[C1.Win.C1Report.SectionTypeEnum.Detail].Visible = false;
					}
				}
				else if (parametry.PoziomSum == StrukturyDanychKP.PoziomSumEnum.WgKomorekOrganizacyjnych)
				{
					// Grouped per-person rows; the cell array later goes to rptDetaleImmienne.Tag
					// for PolePodraportImiennyWgKom_StartSection.
					BilGodzNadlWydrukKomorkaDane[] wynik = logika.WyliczDaneOBilansieGodzNadlWydrukWgKomImienny(parametry, dane);
					IEnumerable<BilGodzNadlWydrukDane> wynikPlaski = wynik.SelectMany(daneKom => daneKom.DaneWKomorce);
					ogolemSum = logika.SumujZbiorDanychBilGodzNadlWydruk(wynikPlaski);

					zrCollectingOkresy.DataSource = DajOkresyR(wynikPlaski, parametry.NrKal);
					zrCollecting.DataSource = wynik;
					pole = PolePodraportImiennyWgKom;
					pole.Visible = true;
					pole.Subreport.DataSource.Recordset = zrCollecting;
					// Same guard against a duplicate subscription as in the statistical branch.
					pole.Subreport.StartSection -= PolePodraportImiennyWgKom_StartSection;
					pole.Subreport.StartSection += PolePodraportImiennyWgKom_StartSection;
					if (zrCollecting.Count == 0)
					{
						rptDetaleImmienne.Sections[C1.Win.C1Report.SectionTypeEnum.Detail].Visible = false;
					}
					rptDetaleImmienne.Tag = wynik;
					rptBiezacyIndexKom = 0;
				}
				pole = PoleImiennySumaGodzNadlZaWolneWnPrac;
				pole.Text = string.Format(pole.Text, ogolemSum.GodzNadlZaWolneWnPracHM);
				pole = PoleImiennySumaGodzNadlZaWolneWnZak;
				pole.Text = string.Format(pole.Text, ogolemSum.GodzNadlZaWolneWnZakHM);
				pole = PoleImiennySumaGodzWolneZaNadl;
				pole.Text = string.Format(pole.Text, ogolemSum.GodzWolneZaNadlHM);
				pole = PoleImiennySumaBilans;
				pole.Text = string.Format(pole.Text, ogolemSum.BilansHM);
				pole = PoleImiennyInformacjeKoncowe;
				pole.Text = string.Format(pole.Text, roznyWg184);
				pole = PolePodraportImiennyOkresyR;
				pole.Subreport.DataSource.Recordset = zrCollectingOkresy;
			}

			//jeśli chodzi o rodzaj raportu, jest jeszcze wypełnienie o tym czy obejmuje okres z przeszłości/wyłącznie przyszłości/ wszystkie dane ale to się nie
			//nadaje do wypełnienia, ponieważ będzie rozpłaszczone wydrukiem raportu, jeżeli ktoś chciałby to wyspecyfikować w jakiś inny sposób.
			pole = PoleWarunkiRodzajRaportu;
			// Any variant other than Imienne is labelled as statistical, and any level other than
			// Zbiorcze as by cells.
			string wariant = parametry.WariantRaportu == StrukturyDanychKP.WariantRaportuEnum.Imienne ? "imienne" : "statystyczne";
			string poziom = parametry.PoziomSum == StrukturyDanychKP.PoziomSumEnum.Zbiorcze ? "zbiorcze" : "wg komórek organizacynych";
			// When a single cell was chosen, its ToString text is appended to the level
			// description.
			if (parametry.Komorka != null)
			{
				poziom += " komórka: " + parametry.Komorka?.ToString();
			}
			pole.Text = string.Format(pole.Text, wariant, poziom);
			pole = PoleWarunkiOkresRaportu;
			// Both period bounds are read through .Value, so the parameters must carry both dates.
			pole.Text = string.Format(pole.Text, parametry.OkresRaportu.DataOd.Value.ToShortDateString(),
				parametry.OkresRaportu.DataDo.Value.ToShortDateString());
			pole = PoleWarunkiGrupaUmow;
			pole.Text = string.Format(pole.Text, StrukturyDanychKP.KPEnumRozszerzenia.DajOpis(parametry.GrupaUmow));
			pole = PoleWarunkiStatusZatrudnionych;
			pole.Text = string.Format(pole.Text, StrukturyDanychKP.KPEnumRozszerzenia.DajOpis(parametry.StatusOsob));

			// The preview form gets the conditions report, the header, number, detail and filter
			// reports, and the row source. It is also given the module symbol, a report code, an
			// empty dictionary and an empty string array.
			Wydruki.Prezentacja.FrmWydruk form = new Wydruki.Prezentacja.FrmWydruk(oknoRodzica,
				upr, Infra.XInfra.XKP.XKPConst.SymbolModulu, "KP-RK-CZBGN", rptWarunkiRaportu, null,
				rptNaglowki, rptNumery, rptDetale, rptTabelaFiltra, zrCollecting, new Dictionary<string, string>(), new string[0]);

			// If the preview form signals cancellation on construction, nothing is shown.
			if (form.Anuluj)
				return;
			form.PokazSlownik();
		}

		/// <summary>
		/// Returns settlement-period data for each distinct (year, period) pair in the rows, in
		/// order of first appearance.
		/// </summary>
		private DaneOkresuR[] DajOkresyR(IEnumerable<BilGodzNadlWydrukDane> dane, int nrKal)
		{
			// Anonymous types compare by value, so Distinct removes repeated pairs. For example,
			// rows with pairs (R1,P1), (R1,P1), (R1,P2) lead to two DajDaneOkresuR calls, both
			// with the same nrKal.
			return dane.Select(d => new { d.RokMiesiac.Rok, d.OkresR }).Distinct().Select(okres => logika.DajDaneOkresuR(okres.OkresR, nrKal, okres.Rok)).ToArray();
		}

		/// <summary>
		/// Runs for each section that starts in the by-cell statistical subreport; only Detail
		/// sections are handled, once per cell record.
		/// </summary>
		private void PolePodraportStatWgKom_StartSection(object sender, C1.Win.C1Report.ReportEventArgs e)
		{
			//Odwołanie do Detail jest przed wydrukiem więc 'obowiązuje' jeszcze kom poprzednia
			if (e.Section == C1.Win.C1Report.SectionTypeEnum.Detail)
			{
				var daneWKomorkach = (BilGodzNadlWydrukKomorkaDane[])rptDetaleStat.Tag;
				// With an empty cell array no data is bound, but the index below is still
				// advanced.
				if (daneWKomorkach.Length != 0)
				{
					var raport = (C1.Win.C1Report.C1Report)sender;
					// The index must stay in step with the recordset. If more Detail sections
					// start than there are cells, the array access throws
					// IndexOutOfRangeException.
					var aktDaneWKomorce = daneWKomorkach[(int)rptBiezacyIndexKom];
					var polePodrapPrac = PolePodraportStatWgKomPodraportDanePracy(raport);
					// Binds the nested subreport to the rows of the current cell only.
					polePodrapPrac.Subreport.DataSource.Recordset = new BindingSource(aktDaneWKomorce.DaneWKomorce, null);

					// The per-cell totals are computed here from that cell's rows, apart from the
					// grand totals in DrukujZPodgladem.
					var daneWKom = logika.SumujZbiorDanychBilGodzNadlWydruk(aktDaneWKomorce.DaneWKomorce);

					C1.Win.C1Report.Field pole = PolePodraportStatWgKomSumaKomGodzNadlZaWolneWnPrac(raport);
					// The format uses the original text saved in Tag by UstawTagPola, not the
					// current Text, so each cell starts again from the template and not from the
					// previous cell's values.
					pole.Text = string.Format((string)pole.Tag, daneWKom.GodzNadlZaWolneWnPracHM);
					pole = PolePodraportStatWgKomSumaKomGodzNadlZaWolneWnZak(raport);
					pole.Text = string.Format((string)pole.Tag, daneWKom.GodzNadlZaWolneWnZakHM);
					pole = PolePodraportStatWgKomSumaKomGodzWolneZaNadl(raport);
					pole.Text = string.Format((string)pole.Tag, daneWKom.GodzWolneZaNadlHM);
					pole = PolePodraportStatWgKomSumaKomBilans(raport);
					pole.Text = string.Format((string)pole.Tag, daneWKom.BilansHM);
					pole = PolePodraportStatWgKomOgolemEtykieta(raport);
					// The label template has its doubled braces turned into single ones before
					// formatting. For example, a Tag of "X {{0}}" becomes "X {0}" and then "X K1"
					// for cell symbol K1.
					pole.Text = string.Format(((string)pole.Tag).Replace("{{", "{").Replace("}}", "}"), aktDaneWKomorce.Komorka.Symbol);
				}
				rptBiezacyIndexKom++; //wykonaj dla następnej komórki
			}
		}

		/// <summary>
		/// Per-person counterpart of PolePodraportStatWgKom_StartSection; it reads
		/// rptDetaleImmienne.Tag and shares the same index field.
		/// </summary>
		private void PolePodraportImiennyWgKom_StartSection(object sender, C1.Win.C1Report.ReportEventArgs e)
		{
			//Odwołanie do Detail jest przed wydrukiem więc 'obowiązuje' jeszcze kom poprzednia
			if (e.Section == C1.Win.C1Report.SectionTypeEnum.Detail)
			{
				var daneWKomorkach = (BilGodzNadlWydrukKomorkaDane[])rptDetaleImmienne.Tag;
				if (daneWKomorkach.Length != 0)
				{
					var raport = (C1.Win.C1Report.C1Report)sender;
					var aktDaneWKomorce = daneWKomorkach[(int)rptBiezacyIndexKom];
					var polePodrapPrac = PolePodraportImiennyWgKomPodraportDanePrac(raport);
					polePodrapPrac.Subreport.DataSource.Recordset = new BindingSource(aktDaneWKomorce.DaneWKomorce, null);

					var daneWKom = logika.SumujZbiorDanychBilGodzNadlWydruk(aktDaneWKomorce.DaneWKomorce);

					C1.Win.C1Report.Field pole = PolePodraportImiennyWgKomSumaKomGodzNadlZaWolneWnPrac(raport);
					pole.Text = string.Format((string)pole.Tag, daneWKom.GodzNadlZaWolneWnPracHM);
					pole = PolePodraportImiennyWgKomSumaKomGodzNadlZaWolneWnZak(raport);
					pole.Text = string.Format((string)pole.Tag, daneWKom.GodzNadlZaWolneWnZakHM);
					pole = PolePodraportImiennyWgKomSumaKomGodzWolneZaNadl(raport);
					pole.Text = string.Format((string)pole.Tag, daneWKom.GodzWolneZaNadlHM);
					pole = PolePodraportImiennyWgKomSumaKomBilans(raport);
					pole.Text = string.Format((string)pole.Tag, daneWKom.BilansHM);
					pole = PolePodraportImiennyWgKomOgolemEtykieta(raport);
					pole.Text = string.Format(((string)pole.Tag).Replace("{{", "{").Replace("}}", "}"), aktDaneWKomorce.Komorka.Symbol);
				}
				rptBiezacyIndexKom++; //wykonaj dla następnej komórki
			}
		}

		/// <summary>
		/// Saves the field's text in Tag on first access only. Later calls keep that first text, so
		/// Tag holds the template even after Text has been overwritten.
		/// </summary>
		private C1.Win.C1Report.Field UstawTagPola(C1.Win.C1Report.Field pole)
		{
			if (pole.Tag == null)
			{
				pole.Tag = pole.Text;
			}
			return pole;
		}

		#region nagłówki stron
		/// <summary>
		/// Fields of the report-conditions page, looked up by name. The names must match the fields
		/// in the report definition loaded from resources, and the Fields indexer has to find them
		/// for the assignments to work.
		/// </summary>
		private C1.Win.C1Report.Field PoleWarunkiRodzajRaportu
		{
			get { return rptWarunkiRaportu.Fields["RodzajZestawienia"]; }
		}
		private C1.Win.C1Report.Field PoleWarunkiOkresRaportu
		{
			get { return rptWarunkiRaportu.Fields["OkresZestawienia"]; }
		}
		private C1.Win.C1Report.Field PoleWarunkiStatusZatrudnionych
		{
			get { return rptWarunkiRaportu.Fields["StatusZatrudnionych"]; }
		}
		private C1.Win.C1Report.Field PoleWarunkiGrupaUmow
		{
			get { return rptWarunkiRaportu.Fields["GrupaUmow"]; }
		}

		#endregion
		#region zbiorczy - statystyki
		/// <summary>
		/// Fields of the statistical detail report: the two main subreport fields, only one of
		/// which is made visible per print, the grand totals, the closing note and the periods
		/// subreport.
		/// </summary>
		private C1.Win.C1Report.Field PolePodraportStatZbiorczy
		{
			get { return rptDetaleStat.Fields["rptStatZbiorczy"]; }
		}
		private C1.Win.C1Report.Field PolePodraportStatWgKom
		{
			get { return rptDetaleStat.Fields["rptStatWgKom"]; }
		}

		private C1.Win.C1Report.Field PoleStatSumaGodzNadlZaWolneWnPrac
		{
			get { return rptDetaleStat.Fields["OgolemGodzNadlZaWolneWnPrac"]; }
		}

		private C1.Win.C1Report.Field PoleStatSumaGodzNadlZaWolneWnZak
		{
			get { return rptDetaleStat.Fields["OgolemGodzNadlZaWolneWnZak"]; }
		}

		private C1.Win.C1Report.Field PoleStatSumaGodzWolneZaNadl
		{
			get { return rptDetaleStat.Fields["OgolemGodzWolneZaNadl"]; }
		}

		private C1.Win.C1Report.Field PoleStatSumaBilans
		{
			get { return rptDetaleStat.Fields["OgolemBilans"]; }
		}

		private C1.Win.C1Report.Field PoleStatInformacjeKoncowe
		{
			get { return rptDetaleStat.Fields["lblInformacjeKoncowe"]; }
		}

		private C1.Win.C1Report.Field PoleStatPodraportOkresyR
		{
			get { return rptDetaleStat.Fields["rptOkresyR"]; }
		}

		//pola wewnątrz rpsu per kom org
		private C1.Win.C1Report.Field PolePodraportStatWgKomPodraportDanePracy(C1.Win.C1Report.C1Report raport)
		{
			// Looked up in the report passed to the handler, the subreport now rendering, not in
			// rptDetaleStat.
			return raport.Fields["RptStatKomWgDanePracy"];
		}

		private C1.Win.C1Report.Field PolePodraportStatWgKomSumaKomGodzNadlZaWolneWnPrac(C1.Win.C1Report.C1Report raport)
		{
			// Each per-cell total field goes through UstawTagPola, so its template survives being
			// formatted again for each cell.
			return UstawTagPola(raport.Fields["OgolemKomGodzNadlZaWolneWnPrac"]);
		}

		private C1.Win.C1Report.Field PolePodraportStatWgKomSumaKomGodzNadlZaWolneWnZak(C1.Win.C1Report.C1Report raport)
		{
			return UstawTagPola(raport.Fields["OgolemKomGodzNadlZaWolneWnZak"]);
		}

		private C1.Win.C1Report.Field PolePodraportStatWgKomSumaKomGodzWolneZaNadl(C1.Win.C1Report.C1Report raport)
		{
			return UstawTagPola(raport.Fields["OgolemKomGodzWolneZaNadl"]);
		}

		private C1.Win.C1Report.Field PolePodraportStatWgKomSumaKomBilans(C1.Win.C1Report.C1Report raport)
		{
			return UstawTagPola(raport.Fields["OgolemKomBilans"]);
		}
		private C1.Win.C1Report.Field PolePodraportStatWgKomOgolemEtykieta(C1.Win.C1Report.C1Report raport)
		{
			return UstawTagPola(raport.Fields["OgolemKomEtykieta"]);
		}
		#endregion

		#region zbiorczy - dane
		/// <summary>
		/// Per-person detail report fields, with the same roles as the statistical ones above.
		/// </summary>
		private C1.Win.C1Report.Field PolePodraportImiennyZbiorczy
		{
			get { return rptDetaleImmienne.Fields["rptImiennyStat"]; }
		}
		private C1.Win.C1Report.Field PolePodraportImiennyWgKom
		{
			get { return rptDetaleImmienne.Fields["rptImiennyWgKom"]; }
		}

		private C1.Win.C1Report.Field PoleImiennySumaGodzNadlZaWolneWnPrac
		{
			get { return rptDetaleImmienne.Fields["OgolemGodzNadlZaWolneWnPrac"]; }
		}

		private C1.Win.C1Report.Field PoleImiennySumaGodzNadlZaWolneWnZak
		{
			get { return rptDetaleImmienne.Fields["OgolemGodzNadlZaWolneWnZak"]; }
		}

		private C1.Win.C1Report.Field PoleImiennySumaGodzWolneZaNadl
		{
			get { return rptDetaleImmienne.Fields["OgolemGodzWolneZaNadl"]; }
		}

		private C1.Win.C1Report.Field PoleImiennySumaBilans
		{
			get { return rptDetaleImmienne.Fields["OgolemBilans"]; }
		}

		private C1.Win.C1Report.Field PolePodraportImiennyOkresyR
		{
			get { return rptDetaleImmienne.Fields["rptOkresyR"]; }
		}

		private C1.Win.C1Report.Field PoleImiennyInformacjeKoncowe
		{
			get { return rptDetaleImmienne.Fields["lblInformacjeKoncowe"]; }
		}

		//pola wewnątrz rpsu per kom org
		private C1.Win.C1Report.Field PolePodraportImiennyWgKomPodraportDanePrac(C1.Win.C1Report.C1Report raport)
		{
			// Nested field for the current cell's rows, looked up in the rendering subreport.
			return raport.Fields["rptDanePrac"];
		}

		private C1.Win.C1Report.Field PolePodraportImiennyWgKomSumaKomGodzNadlZaWolneWnPrac(C1.Win.C1Report.C1Report raport)
		{
			return UstawTagPola(raport.Fields["OgolemKomGodzNadlZaWolneWnPrac"]);
		}

		private C1.Win.C1Report.Field PolePodraportImiennyWgKomSumaKomGodzNadlZaWolneWnZak(C1.Win.C1Report.C1Report raport)
		{
			return UstawTagPola(raport.Fields["OgolemKomGodzNadlZaWolneWnZak"]);
		}

		private C1.Win.C1Report.Field PolePodraportImiennyWgKomSumaKomGodzWolneZaNadl(C1.Win.C1Report.C1Report raport)
		{
			return UstawTagPola(raport.Fields["OgolemKomGodzWolneZaNadl"]);
		}

		private C1.Win.C1Report.Field PolePodraportImiennyWgKomSumaKomBilans(C1.Win.C1Report.C1Report raport)
		{
			return UstawTagPola(raport.Fields["OgolemKomBilans"]);
		}
		private C1.Win.C1Report.Field PolePodraportImiennyWgKomOgolemEtykieta(C1.Win.C1Report.C1Report raport)
		{
			return UstawTagPola(raport.Fields["OgolemKomEtykieta"]);
		}
		#endregion
	}
}
