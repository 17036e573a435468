/*
 * Prints pay slips for a payroll selection with the C1Report engine, as a hidden form that holds
 * the detail report and its data set. PokazRaport stores the print conditions, lets
 * PrzygotujRaport wire subreports and hide sections, fills and sorts the data, builds the title
 * report and opens the print window. While the detail report renders, rptPaskiDetale_StartSection
 * keeps running totals and head counts per payment place, per additional criterion and overall. It
 * writes them into the summary subreports in each group footer and the report footer, then resets
 * the finished level. The title report's header handler shows or hides the current person's
 * addressee data for envelope printing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using C1.Win.C1Report;
using Infra.KP.ListaPlac.Wydruki;
using Infra.KP.ListaPlac;
using Infra.KP.ListaPlac.Rejestr;
using Infra.XInfra.XKP;

namespace Infra.KP.ListaPlac.Wydruki
{
	public class RptPaski : System.Windows.Forms.Form
	{
		#region Fields, properties

		/// <summary>
		/// Permissions handed to the print window; the controller below supplies the criterion name
		/// and every data load.
		/// </summary>
		Uprawnienia upr;
		CntrlListaPlac cntrl;

		/// <summary>
		/// Each property below looks a field up by name in the report definition loaded from
		/// resources, so renaming a field there breaks the lookup; this one is the container whose
		/// subreport holds the employee header and slip table.
		/// </summary>
		private C1.Win.C1Report.Field PoleRptPasekPracownikaLacznie
		{
			get
			{
				return rptPaskiDetale.Fields["rptPasekPracownikaLacznie"];
			}
		}
		private C1.Win.C1Report.Field PoleRptNaglowekPracownika
		{
			get
			{
				// Nested lookup: it needs the container's subreport to exist in the definition
				// before it can reach this field.
				return this.PoleRptPasekPracownikaLacznie.Subreport.Fields["rptNaglowekPracownika"];
			}
		}
		private C1.Win.C1Report.Field PoleRptPasekPracownika
		{
			get
			{
				return this.PoleRptPasekPracownikaLacznie.Subreport.Fields["rptPasekPracownika"];
			}
		}
		private C1.Win.C1Report.Field PoleRptSumaKryteriumDodatkowe
		{
			get
			{
				return rptPaskiDetale.Fields["rptSumaKryteriumDodatkowe"];
			}
		}
		private C1.Win.C1Report.Field PoleRptSumaMiejsceWyplaty
		{
			get
			{
				return rptPaskiDetale.Fields["rptSumaMiejsceWyplaty"];
			}
		}
		private C1.Win.C1Report.Field PoleRptSumaOgolem
		{
			get
			{
				return rptPaskiDetale.Fields["rptSumaOgolem"];
			}
		}
		private C1.Win.C1Report.Field PoleRptPodpisy
		{
			get
			{
				return rptPaskiDetale.Fields["rptPodpisy"];
			}
		}

		/// <summary>
		/// The three Man fields host the column managers built in PrzygotujNaglowkiSumKryteriow for
		/// the group and grand-total caption rows.
		/// </summary>
		private C1.Win.C1Report.Field PoleManNaglowekKryteriumDodatkowe
		{
			get
			{
				return rptPaskiDetale.Fields["manNaglowekKryteriumDodatkowe"];
			}
		}
		private C1.Win.C1Report.Field PoleManNaglowekKryteriumPodstawowe
		{
			get
			{
				return rptPaskiDetale.Fields["manNaglowekKryteriumPodstawowe"];
			}
		}
		private C1.Win.C1Report.Field PoleManOgolemListaPlac
		{
			get
			{
				return rptPaskiDetale.Fields["manOgolemListaPlac"];
			}
		}

		private global::Wydruki.Prezentacja.FrmWydruk cntrlWydruk;

		/// <summary>
		/// menOsoby follows the Detail section and gives the handlers the current data row; the
		/// other three managers each end with a head-count column that the footer handlers
		/// overwrite.
		/// </summary>
		private MenedzerKolumnRaportu menOsoby;
		private MenedzerKolumnRaportu menSumaKryteriumPodstawowe;
		private MenedzerKolumnRaportu menSumaKryteriumDodatkowe;
		private MenedzerKolumnRaportu menSumaOgolem;

		private C1.Win.C1Report.C1Report rptTytul;

		/// <summary>
		/// Running totals and person counters, reset on the report header and on each group footer;
		/// index 0 of the counter array is overall, 1 is payment place, 2 is the additional
		/// criterion.
		/// </summary>
		SumaSkladnikowDoPaska sumaKryteriumPodstawowe = new SumaSkladnikowDoPaska();
		SumaSkladnikowDoPaska sumaKryteriumDodatkowe = new SumaSkladnikowDoPaska();
		SumaSkladnikowDoPaska sumaOgolem = new SumaSkladnikowDoPaska();
		int[] liczbaOsobPoziomSum = new int[3];

		WydrukListyPlacWarunki warunki = null;

		/// <summary>
		/// Default caption, replaced by the controller's wording in PrzygotujRaport before the
		/// caption texts are built from it.
		/// </summary>
		string opisKryteriumMiejsceWyplaty = "Miejsce wypłaty";

		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Constructor, Dispose
		public RptPaski(Uprawnienia upr, CntrlListaPlac cntrl)
		{
			InitializeComponent();

			this.upr = upr;
			this.cntrl = cntrl;
		}

		/// <summary>
		/// Configures the detail report from warunki, so warunki must be set first; it also calls
		/// PrzygotujNaglowkiSumKryteriow before anything indexes menSumaOgolem.
		/// </summary>
		private void PrzygotujRaport()
		{
			opisKryteriumMiejsceWyplaty = this.cntrl.DajNazweKryteriumMiejsceWyplatyDoWydruku();

			this.menOsoby = new MenedzerKolumnRaportu(this.rptPaskiDetale, SectionTypeEnum.Detail, null);
			
			PrzygotujNaglowkiSumKryteriow();

			//paski pracownikow
			if (this.warunki.RodzajWydruku == RodzajWydrukuEnum.Pojedyncza || this.warunki.RodzajWydruku == RodzajWydrukuEnum.SkumulowanaPaski || (this.warunki.RodzajWydruku == RodzajWydrukuEnum.ZbiorczoMiesiacPaski && !this.warunki.TylkoPodsumowania.GetValueOrDefault(false)))
			{
				// Employee slips are printed for single, accumulated and monthly-slip prints; the
				// monthly kind skips them when only summaries are wanted.
				RptDodNaglowekPaskaPracownika rapNaglowek = new RptDodNaglowekPaskaPracownika();
				this.PoleRptNaglowekPracownika.Subreport = rapNaglowek.DajRaport(this.warunki, this.menOsoby, this.cntrl);

				RptDodTabelaSkladnikowPaska rapPasek = new RptDodTabelaSkladnikowPaska();
				this.PoleRptPasekPracownika.Subreport = rapPasek.DajRaport();

				// A page break after each slip, plus repeated group headers, keeps the group
				// caption at the top of every page.
				if (this.warunki.KazdyPasekOdNowejStrony)
				{
					PoleRptPasekPracownika.ForcePageBreak = ForcePageBreakEnum.After;
					this.rptPaskiDetale.Sections[SectionTypeEnum.GroupHeader1].Repeat = true;
					this.rptPaskiDetale.Sections[SectionTypeEnum.GroupHeader2].Repeat = true;
				}
			}
			else //tylko podsumowania
			{ 
				// Summaries only: the slip container is collapsed and the group headers are
				// hidden, so only footers print.
				PoleRptPasekPracownikaLacznie.Height = 0;
				PoleRptPasekPracownikaLacznie.Visible = false;
				this.rptPaskiDetale.Sections[SectionTypeEnum.Detail].Height = 1; //cos tam zmienia plus error, ze pusta sekcja

				this.rptPaskiDetale.Sections[SectionTypeEnum.GroupHeader1].Visible = false;
				this.rptPaskiDetale.Sections[SectionTypeEnum.GroupHeader2].Visible = false;
			}

			//podsumowania
			if (this.warunki.PodzialWgMiejscaWyplaty)
			{
				RptDodTabelaSkladnikowPaska rapPodsumowanie = new RptDodTabelaSkladnikowPaska();
				this.PoleRptSumaMiejsceWyplaty.Subreport = rapPodsumowanie.DajRaport();
			}
			else
			{
				// Without a payment-place split, level 1 groups print nothing.
				this.rptPaskiDetale.Sections[SectionTypeEnum.GroupHeader1].Visible = false;
				this.rptPaskiDetale.Sections[SectionTypeEnum.GroupFooter1].Visible = false;
			}
			// Level 2 header and footer stay visible only when an additional criterion is chosen;
			// its footer also needs sums to be requested.
			if (this.warunki.KryteriumDodatkowe != DodatkoweKryteriumPodzialuEnum._bez)
			{
				if (this.warunki.CzyDrukowacSumyKryteriumDodatkowego)
				{
					RptDodTabelaSkladnikowPaska rapPodsumowanie = new RptDodTabelaSkladnikowPaska();
					this.PoleRptSumaKryteriumDodatkowe.Subreport = rapPodsumowanie.DajRaport();
				}
				else
				{
					this.rptPaskiDetale.Sections[SectionTypeEnum.GroupFooter2].Visible = false;
				}
			}
			else
			{
				this.rptPaskiDetale.Sections[SectionTypeEnum.GroupHeader2].Visible = false;
				this.rptPaskiDetale.Sections[SectionTypeEnum.GroupFooter2].Visible = false;
			}

			// The grand-total table and the signatures are always attached.
			RptDodTabelaSkladnikowPaska rapOgolem = new RptDodTabelaSkladnikowPaska();
			this.PoleRptSumaOgolem.Subreport = rapOgolem.DajRaport();

			//podpisy
			RptDodPodpisy rptPodpisy = new RptDodPodpisy();
			this.PoleRptPodpisy.Subreport = rptPodpisy.DajRaport();

			//wymuszenie nowej strony dla ogolem
			if (this.warunki.CzySumaOgolemOdNowejStrony)
			{
				// The first column of the grand-total caption carries the forced break.
				this.menSumaOgolem[0].WymusZlamanieStrony = ForcePageBreakEnum.Before;
			}

			// The column manager rides on the report's Tag.
			this.rptPaskiDetale.Tag = this.menOsoby;
		}

		/// <summary>
		/// Builds the caption rows for the three summary levels; each holds a text column, an
		/// "Ilość osób:" label and a count column that must stay last.
		/// </summary>
		private void PrzygotujNaglowkiSumKryteriow()
		{

      this.menSumaKryteriumPodstawowe = new MenedzerKolumnRaportu(PoleManNaglowekKryteriumPodstawowe);

			string opisRachunku;
			string opisRachunkuDlaTekstuPodstawowego;
			string opisRachunkuDlaTekstuDodatkowego;

			if (this.warunki.RodzajWydruku == RodzajWydrukuEnum.Pojedyncza || this.warunki.RodzajWydruku == RodzajWydrukuEnum.PojedynczaZbiorcza)
			{
				// Register letter upper-cased, year padded to 4 digits, month to 2, list number to
				// 4; month 3 and list 7 print as "03" and "0007".
				opisRachunku = string.Format("lista płac {0}/{1:0000}/{2:00}/{3:0000}", char.ToUpper(this.warunki.ListaPlac.rejestrLP.Value), this.warunki.ListaPlac.rokObrach.Value, this.warunki.ListaPlac.mcObrach.Value, this.warunki.ListaPlac.nrListy.Value);

				// These are report expressions, not plain text: quoted parts are joined with & to
				// the data fields MiejsceWypl, NazwaMiejscaWypl or KryteriumDodatkoweOpisKlucza at
				// render time.
				opisRachunkuDlaTekstuPodstawowego = string.Format("\"Razem {0}: \" & MiejsceWypl & \" \" & NazwaMiejscaWypl & \"; {1}\"", this.opisKryteriumMiejsceWyplaty.ToLower(), opisRachunku);
				opisRachunkuDlaTekstuDodatkowego = string.Format("\"Razem \" & KryteriumDodatkoweOpisKlucza & \"; {0}\"", opisRachunku);
			}
			else if (this.warunki.RodzajWydruku == RodzajWydrukuEnum.SkumulowanaPaski)
			{
				opisRachunku = "listy płac z dnia " + this.warunki.DataWyplaty.Value.ToShortDateString();

				opisRachunkuDlaTekstuPodstawowego = string.Format("\"Razem {0}: \" & MiejsceWypl & \" \" & NazwaMiejscaWypl & \"; {1}\"", this.opisKryteriumMiejsceWyplaty.ToLower(), opisRachunku);
				opisRachunkuDlaTekstuDodatkowego = string.Format("\"Razem \" & KryteriumDodatkoweOpisKlucza & \"; {0}\"", opisRachunku);
			}
			else
			{
				// Monthly prints name either the settlement month or the calendar month, per
				// OkresSumowaniaJako.
				if (this.warunki.OkresSumowaniaJako.Value == OkresSumowaniaJakoEnum.MiesiacObrachunkowy)
				{
					opisRachunku = string.Format("zbiorcza lista za m-c obr {0:0000}/{1:00}", this.warunki.RokMiesiacObrachWyplaty.Value.Rok, this.warunki.RokMiesiacObrachWyplaty.Value.Miesiac);
				}
				else
				{
					opisRachunku = string.Format("zbiorcza lista z m-ca kal {0:0000}/{1:00}", this.warunki.RokMiesiacObrachWyplaty.Value.Rok, this.warunki.RokMiesiacObrachWyplaty.Value.Miesiac);
				}

				opisRachunkuDlaTekstuPodstawowego = string.Format("\"Razem {0}: \" & MiejsceWypl & \" \" & NazwaMiejscaWypl & \"; {1}\"", this.opisKryteriumMiejsceWyplaty.ToLower(), opisRachunku);
				opisRachunkuDlaTekstuDodatkowego = string.Format("\"Razem \" & KryteriumDodatkoweOpisKlucza & \"; {0}\"", opisRachunku);
			}

			// Only the payment-place manager gets widths, 84 + 8 + 8 = 100; the other two managers
			// are synchronised against it afterwards.
			KolumnaRaportu kolSumaPodst = new KolumnaWyliczana("sumaPodst", opisRachunkuDlaTekstuPodstawowego);
			kolSumaPodst.PokazLinie = false;
			kolSumaPodst.StylKolumny.Width = 84;
			this.menSumaKryteriumPodstawowe.DodajKolumne(kolSumaPodst);

			KolumnaRaportu kolOpisLiczbaPodst = new KolumnaStala("opisLiczbaPodst", "Ilość osób:");
			kolOpisLiczbaPodst.PokazLinie = false;
			kolOpisLiczbaPodst.StylKolumny.Width = 8; 
			this.menSumaKryteriumPodstawowe.DodajKolumne(kolOpisLiczbaPodst);

			// Starts as "0"; the GroupFooter1 handler replaces it with the real count through the
			// last column index.
			KolumnaRaportu kolLiczbaPodst = new KolumnaStala("liczbaPodst", "0");
			kolLiczbaPodst.PokazLinie = false;
			kolLiczbaPodst.StylKolumny.Width = 8; 
			this.menSumaKryteriumPodstawowe.DodajKolumne(kolLiczbaPodst);

			#region dodatkowa

			this.menSumaKryteriumDodatkowe = new MenedzerKolumnRaportu(PoleManNaglowekKryteriumDodatkowe);

			KolumnaRaportu kolSumaDod = new KolumnaWyliczana("sumaDod", opisRachunkuDlaTekstuDodatkowego);
			kolSumaDod.PokazLinie = false;
			this.menSumaKryteriumDodatkowe.DodajKolumne(kolSumaDod);

			KolumnaRaportu kolOpisLiczbaDod = new KolumnaStala("opisLiczbaDod", "Ilość osób:");
			kolOpisLiczbaDod.PokazLinie = false;
			this.menSumaKryteriumDodatkowe.DodajKolumne(kolOpisLiczbaDod);

			KolumnaRaportu kolLiczbaDod = new KolumnaStala("liczbaDod", "0");
			kolLiczbaDod.PokazLinie = false;
			this.menSumaKryteriumDodatkowe.DodajKolumne(kolLiczbaDod);


			this.menSumaKryteriumDodatkowe.SynchronizujKolumnyWgManagera(this.menSumaKryteriumPodstawowe);

			#endregion dodatkowa

			#region ogolem
			this.menSumaOgolem = new MenedzerKolumnRaportu(PoleManOgolemListaPlac);

			// The grand-total caption is fixed text, not an expression, because it has no group
			// key to show.
			KolumnaRaportu kolSumaOg = new KolumnaStala("sumaOg", "Ogółem " + opisRachunku);
			kolSumaOg.PokazLinie = false;
			this.menSumaOgolem.DodajKolumne(kolSumaOg);

			KolumnaRaportu kolOpisLiczbaOg = new KolumnaStala("opisLiczbaOg", "Ilość osób:");
			kolOpisLiczbaOg.PokazLinie = false;
			this.menSumaOgolem.DodajKolumne(kolOpisLiczbaOg);

			KolumnaRaportu kolLiczbaOg = new KolumnaStala("liczbaOg", "0");
			kolLiczbaOg.PokazLinie = false;
			this.menSumaOgolem.DodajKolumne(kolLiczbaOg);

			this.menSumaOgolem.SynchronizujKolumnyWgManagera(this.menSumaKryteriumPodstawowe);

			#endregion ogolem

		}

		#endregion

		/// <summary>
		/// Entry point; each call replaces the conditions and rebuilds the report before loading
		/// data, so the order of the steps below matters.
		/// </summary>
		public void PokazRaport(WydrukListyPlacWarunki warunki, IWin32Window oknoRodzica)
		{
			this.warunki = warunki;

			PrzygotujRaport();

			// Fills dsWydruk; the Detail rows come from its OsobyDoPaska table.
			cntrl.DajDaneWydrukListyPlac(warunki, this.dsWydruk);

			BindingSource srcDS = new BindingSource();
			srcDS.DataSource = this.dsWydruk;
			srcDS.DataMember = this.dsWydruk.OsobyDoPaska.TableName;
			// Sort keys follow the group nesting, payment place then additional key, then surname
			// and first name, so each group's rows arrive together.
			List<string> sortDS = new List<string>();
			if (warunki.PodzialWgMiejscaWyplaty)
			{
				sortDS.Add(this.dsWydruk.OsobyDoPaska.MiejsceWyplColumn.ColumnName + " ASC");
			}
			if (warunki.KryteriumDodatkowe != DodatkoweKryteriumPodzialuEnum._bez)
			{
				sortDS.Add(this.dsWydruk.OsobyDoPaska.KryteriumDodatkoweKluczColumn.ColumnName + " ASC");
			}
			sortDS.Add(this.dsWydruk.OsobyDoPaska.NazwiskoColumn.ColumnName + " ASC");
			sortDS.Add(this.dsWydruk.OsobyDoPaska.Imie1Column.ColumnName + " ASC");
			srcDS.Sort = string.Join(" ,", sortDS.ToArray());

			// The same BindingSource is also handed to the print window below.
			this.rptPaskiDetale.DataSource.Recordset = srcDS;

			//Tytul
			DSWarunkiWydrukuListyPlac dsWarunki = new DSWarunkiWydrukuListyPlac();
			// For the accumulated print the title lists every payroll of that register and payment
			// date, either for all currencies or for the chosen currency only.
			if (warunki.RodzajWydruku == RodzajWydrukuEnum.SkumulowanaPaski)
			{
				if (warunki.WalutaWydrukuBilansowa)
				{
					this.cntrl.DajListyPlacDlaRejestruDatyWyplatyBezListy0(warunki.RejestrLP, warunki.DataWyplaty.Value, dsWarunki.KPWyplatyRejestr);
				}
				else
				{
					this.cntrl.DajListyPlacDlaRejestruWalutyDatyWyplatyBezListy0(warunki.RejestrLP, warunki.DataWyplaty.Value, warunki.WalutaWydrukuSymbol, dsWarunki.KPWyplatyRejestr);
				}
				if (warunki.WybraneListyPlac != null)
				{
					// Walks backwards so removing a row does not shift the rows still to be
					// checked; a row stays only if period, year, month, number and register's
					// first character match a selected list.
					for (int i = dsWarunki.KPWyplatyRejestr.Count - 1; i >= 0; i--)
					{
						DSWarunkiWydrukuListyPlac.KPWyplatyRejestrRow rejestrRow = dsWarunki.KPWyplatyRejestr[i];
						if (!warunki.WybraneListyPlac.Any(l=> l.OkresO == rejestrRow.OkresO && l.RokObrach == rejestrRow.RokObrach && l.McObrach == rejestrRow.McObrach && l.NrListy == rejestrRow.NrListy && l.RejestrLP == rejestrRow.RejestrLP[0]))
						{
							dsWarunki.KPWyplatyRejestr.RemoveKPWyplatyRejestrRow(rejestrRow);
						}
					}
				}
			}
			this.rptTytul = new RptDodTytulListy().DajRaport(warunki, dsWarunki.KPWyplatyRejestr);

			//Inicjacja obiektu kontrolerWydruku
			string nazwaRaportu = this.warunki.RejestrLP == 'P' ? "KP-LP-P" : "KP-LP-C";
			if (this.warunki.WydrukKopertowy)
			{
                nazwaRaportu += "K";
			}

			//wydruk
			this.cntrlWydruk = new global::Wydruki.Prezentacja.FrmWydruk(oknoRodzica, this.upr, "NKP", nazwaRaportu, this.rptTytul, null, null, null, this.rptPaskiDetale, null, srcDS, null);

			// If the print window reports cancel, no handlers are attached and nothing is shown.
			if (!cntrlWydruk.Anuluj)
      {
        // Handlers are attached only after the window exists, because the start handler writes to
        // its parameters.
        cntrlWydruk.RaportGlowny.StartReport += new System.EventHandler(this.RaportGlowny_StartReport);
        this.rptTytul.StartSection += new ReportEventHandler(this.RptTytul_StartSection);

        global::Infra.Formy.SkalowanieRaportow skaluj = new Infra.Formy.SkalowanieRaportow();
        // Scales the main report and its subreports to 0.9, fonts and heights included, then fits
        // the title and detail widths to it and the whole to the page.
        skaluj.SkalujRaport(this.cntrlWydruk.RaportGlowny, new Infra.Formy.ParametrySkalowania() { SkalowacPodraporty = true, WspolczynnikSkalowania = 0.9, SkalujCzcionke = true, SkalujWPionie = true });
        skaluj.DostusujSzerokoscDoRaportu(this.rptTytul, this.cntrlWydruk.RaportGlowny);
        skaluj.DostusujSzerokoscDoRaportu(this.rptPaskiDetale, this.cntrlWydruk.RaportGlowny);
        skaluj.DostusujSzerokoscDoStrony(this.cntrlWydruk.RaportGlowny);

        this.cntrlWydruk.ShowDialog(oknoRodzica);
      }
        }


		/// <summary>
		/// Runs at each start of the main report, so envelope and page settings are applied again
		/// on every render.
		/// </summary>
		private void RaportGlowny_StartReport(object sender, System.EventArgs e)
		{
			// Envelope layout: short firm name and address on every page, no full name, full title
			// or page numbering.
			if (this.warunki.WydrukKopertowy)
			{
				this.cntrlWydruk.ParamAdresStr1 = true;
				this.cntrlWydruk.ParamAdresStrN = true;
				this.cntrlWydruk.ParamNazwaPelnaFirmyStr1 = false;
				this.cntrlWydruk.ParamNazwaPelnaFirmyStrN = false;
				this.cntrlWydruk.ParamNazwaSkrFirmyStr1 = true;
				this.cntrlWydruk.ParamNazwaSkrFirmyStrN = true;
				this.cntrlWydruk.ParamTytulPelnyStr1 = false;
				this.cntrlWydruk.ParamTytulPelnyStrN = false;
				this.cntrlWydruk.ParamStronicowanieStrona1iN = false;
			}

			// The group footer handlers switch these to Before after the first group. Resetting them
			// at every report start keeps the first group from opening a new page when the report
			// is rendered again.
			this.rptPaskiDetale.Sections[SectionTypeEnum.GroupHeader1].ForcePageBreak = ForcePageBreakEnum.None;
			this.rptPaskiDetale.Sections[SectionTypeEnum.GroupHeader2].ForcePageBreak = ForcePageBreakEnum.None;

			// ParamRaportWyboruStronaN is set only when each slip starts a page and slips are
			// printed at all.
			if (this.warunki.KazdyPasekOdNowejStrony && !this.warunki.TylkoPodsumowania.GetValueOrDefault(false))
			{
				this.cntrlWydruk.ParamRaportWyboruStronaN = true;
			}
			else
			{
				this.cntrlWydruk.ParamRaportWyboruStronaN = false;
			}
		}

		/// <summary>
		/// On the title header in envelope mode, shows the addressee of the person menOsoby points
		/// at, or hides the block once the row index has reached the row count.
		/// </summary>
		private void RptTytul_StartSection(object sender, ReportEventArgs e)
		{
			if (e.Section == SectionTypeEnum.Header)
			{
				if (this.warunki.WydrukKopertowy)
				{
					if (this.menOsoby.BiezacyIndexWiersza < this.menOsoby.LiczbaWszystkichWierszy)
					{
						RptDodTytulListy.PokazUkryjDaneAdresata(true, this.rptTytul);

						DSWydrukListyPlac.OsobyDoPaskaRow wiersz = (DSWydrukListyPlac.OsobyDoPaskaRow)((System.Data.DataRowView)this.menOsoby.BiezaceDaneWiersza).Row;

                        // Addressee details are fetched by the employee's NrEwid from the current
                        // data row.
                        var kop = XKOP.DajObiekt("XKP", wiersz.NrEwid);
                        RptDodTytulListy.UstawDaneAdresata(kop, this.rptTytul);
					}
					else
					{
						RptDodTytulListy.PokazUkryjDaneAdresata(false, this.rptTytul);
					}
				}
			}
		}

		/// <summary>
		/// Drives all summing: the report header resets, Detail adds, footers print and reset;
		/// hidden sections are skipped.
		/// </summary>
		private void rptPaskiDetale_StartSection(object sender, C1.Win.C1Report.ReportEventArgs e)
		{
			//liczniki sum
			if (e.Section == SectionTypeEnum.Header)
			{
				// Starting from zero at the report header keeps a second render from adding onto
				// the first render's totals.
				this.sumaOgolem = new SumaSkladnikowDoPaska();
				this.liczbaOsobPoziomSum = new int[3];
				this.liczbaOsobPoziomSum[0] = 0;

				this.sumaKryteriumPodstawowe = new SumaSkladnikowDoPaska();
				this.liczbaOsobPoziomSum[1] = 0;

				this.sumaKryteriumDodatkowe = new SumaSkladnikowDoPaska();
				this.liczbaOsobPoziomSum[2] = 0;
			}

			//dodanie danych do pojemnikow
			if (this.rptPaskiDetale.Sections[e.Section].Visible)
			{
				if (e.Section == SectionTypeEnum.Detail)
				{
					// sumaOsoba gets every component of the person, while group and grand totals
					// take a component only if RodzajMiaryEw is non-blank and not "P" in any case;
					// a blank or "p" item shows on the slip but not in totals.
					SumaSkladnikowDoPaska sumaOsoba = new SumaSkladnikowDoPaska();
					// Every visible detail row counts once at all three levels, even if no
					// component reaches the totals.
					this.liczbaOsobPoziomSum[0]++;
					this.liczbaOsobPoziomSum[1]++;
					this.liczbaOsobPoziomSum[2]++;

					DSWydrukListyPlac.OsobyDoPaskaRow wiersz = (DSWydrukListyPlac.OsobyDoPaskaRow)((System.Data.DataRowView)this.menOsoby.BiezaceDaneWiersza).Row;
					foreach (DSWydrukListyPlac.SkladnikiDoPaskaRow skladnikrow in wiersz.GetSkladnikiDoPaskaRows())
					{
						sumaOsoba.DodajSkladnik(skladnikrow);
						if (!string.IsNullOrWhiteSpace(skladnikrow.RodzajMiaryEw) && string.Compare(skladnikrow.RodzajMiaryEw, "P", true) != 0)
						{
							this.sumaKryteriumPodstawowe.DodajSkladnik(skladnikrow);
							this.sumaKryteriumDodatkowe.DodajSkladnik(skladnikrow);
							this.sumaOgolem.DodajSkladnik(skladnikrow);
						}
					}

					// Skipped in summaries-only mode, where the container is hidden and only
					// totals are gathered.
					if (this.PoleRptPasekPracownikaLacznie.Visible)
					{

						WierszTabeliPaska[] tablicaWierszy1 = sumaOsoba.DajJakoWierszeTabeliPaska(this.warunki.WalutaWydrukuBilansowa);

						//ustawienie danych pasek pracownika
						RptDodTabelaSkladnikowPaska.UstawDane(tablicaWierszy1, this.PoleRptPasekPracownika.Subreport);

						//ustawienie danych raport pracownika
						this.PoleRptNaglowekPracownika.Subreport.DataSource.Recordset = new System.Windows.Forms.BindingSource(new DSWydrukListyPlac.OsobyDoPaskaRow[] { wiersz }, null);

						// Height is the two subreport estimates plus the container header's fixed
						// part; header 50 with fields 10 and 20 leaves 20, so estimates 15 and 40
						// give 75.
						double wysokosc = RptDodNaglowekPaskaPracownika.OszacujWysokosc(this.PoleRptNaglowekPracownika.Subreport)
							+ RptDodTabelaSkladnikowPaska.OszacujWysokosc(this.PoleRptPasekPracownika.Subreport)
							+ (this.PoleRptPasekPracownikaLacznie.Subreport.Sections[SectionTypeEnum.Header].Height - this.PoleRptNaglowekPracownika.Height - this.PoleRptPasekPracownika.Height);

						// Growing sets the section before the field and shrinking sets the field
						// before the section, so the field is never taller than its section at any
						// step.
						if (this.PoleRptPasekPracownikaLacznie.Height < wysokosc)
						{
							this.rptPaskiDetale.Sections[SectionTypeEnum.Detail].Height = wysokosc;
							this.PoleRptPasekPracownikaLacznie.Height = wysokosc;
						}
						else
						{
							this.PoleRptPasekPracownikaLacznie.Height = wysokosc;
							this.rptPaskiDetale.Sections[SectionTypeEnum.Detail].Height = wysokosc;
						}
					}
				}
				else if (e.Section == SectionTypeEnum.GroupFooter2)
				{
					// Two people under key X and one under Y print "2" then "1", as level 2 resets
					// after each footer.
					KolumnaStala ln = (KolumnaStala)this.menSumaKryteriumDodatkowe[this.menSumaKryteriumDodatkowe.LiczbaKolumn - 1];
					ln.Tresc = this.liczbaOsobPoziomSum[2].ToString();

					WierszTabeliPaska[] tablicaWierszy = this.sumaKryteriumDodatkowe.DajJakoWierszeTabeliPaska(this.warunki.WalutaWydrukuBilansowa);

					RptDodTabelaSkladnikowPaska.UstawDane(tablicaWierszy, this.PoleRptSumaKryteriumDodatkowe.Subreport);

					this.sumaKryteriumDodatkowe = new SumaSkladnikowDoPaska();
					this.liczbaOsobPoziomSum[2] = 0;
					// After the first level 2 group, each later one starts a new page; the start
					// handler clears this again.
					if (this.warunki.KazdyPasekOdNowejStrony && !this.warunki.TylkoPodsumowania.GetValueOrDefault(false))
					{
						this.rptPaskiDetale.Sections[SectionTypeEnum.GroupHeader2].ForcePageBreak = ForcePageBreakEnum.Before;
					}
				}
				else if (e.Section == SectionTypeEnum.GroupFooter1)
				{
					// The payment-place footer runs after its inner level 2 footers, so a place
					// with keys X(2) and Y(1) prints 3.
					KolumnaStala ln = (KolumnaStala)this.menSumaKryteriumPodstawowe[this.menSumaKryteriumPodstawowe.LiczbaKolumn - 1];
					ln.Tresc = this.liczbaOsobPoziomSum[1].ToString();

					WierszTabeliPaska[] tablicaWierszy = this.sumaKryteriumPodstawowe.DajJakoWierszeTabeliPaska(this.warunki.WalutaWydrukuBilansowa);

					RptDodTabelaSkladnikowPaska.UstawDane(tablicaWierszy, this.PoleRptSumaMiejsceWyplaty.Subreport);

					this.sumaKryteriumPodstawowe = new SumaSkladnikowDoPaska();
					this.liczbaOsobPoziomSum[1] = 0;
					if (this.warunki.KazdyPasekOdNowejStrony && !this.warunki.TylkoPodsumowania.GetValueOrDefault(false))
					{
						this.rptPaskiDetale.Sections[SectionTypeEnum.GroupHeader1].ForcePageBreak = ForcePageBreakEnum.Before;
					}
				}
				else if (e.Section == SectionTypeEnum.Footer)
				{
					// The report footer prints the overall count and totals; nothing resets them
					// here, the next report header does.
					KolumnaStala ln = (KolumnaStala)this.menSumaOgolem[this.menSumaOgolem.LiczbaKolumn - 1];
					ln.Tresc = this.liczbaOsobPoziomSum[0].ToString();

					WierszTabeliPaska[] tablicaWierszy = this.sumaOgolem.DajJakoWierszeTabeliPaska(this.warunki.WalutaWydrukuBilansowa);

					RptDodTabelaSkladnikowPaska.UstawDane(tablicaWierszy, this.PoleRptSumaOgolem.Subreport);
				}
			}
		}

		/// <summary>
		/// Releases designer components, then the form's own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RptPaski));
			this.label1 = new System.Windows.Forms.Label();
			this.rptPaskiDetale = new C1.Win.C1Report.C1Report();
			this.dsWydruk = new Infra.KP.ListaPlac.Wydruki.DSWydrukListyPlac();
			((System.ComponentModel.ISupportInitialize)(this.rptPaskiDetale)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsWydruk)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(130, 29);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(94, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Kontener raportów";
			// 
			// rptPaskiDetale
			// 
			this.rptPaskiDetale.ReportDefinition = resources.GetString("rptPaskiDetale.ReportDefinition");
			this.rptPaskiDetale.ReportName = "rptPaskiDetale";
			this.rptPaskiDetale.StartSection += new C1.Win.C1Report.ReportEventHandler(this.rptPaskiDetale_StartSection);
			// 
			// dsWydruk
			// 
			this.dsWydruk.DataSetName = "DSWydrukListyPlac";
			this.dsWydruk.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// RptPaski
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(501, 82);
			this.Controls.Add(this.label1);
			this.Name = "RptPaski";
			this.Text = "RptPaski";
			((System.ComponentModel.ISupportInitialize)(this.rptPaskiDetale)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsWydruk)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Detail report whose definition is read from resources; its StartSection handler is wired
		/// in InitializeComponent.
		/// </summary>
		private C1.Win.C1Report.C1Report rptPaskiDetale;
		/// <summary>
		/// Typed data set filled by the controller; OsobyDoPaska rows lead to their
		/// SkladnikiDoPaska component rows.
		/// </summary>
		private DSWydrukListyPlac dsWydruk;
	}
}
