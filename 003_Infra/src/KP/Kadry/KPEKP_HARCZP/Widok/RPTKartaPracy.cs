/*
 * Fills and previews a monthly work-time card for one employment contract, using a form that, per
 * its own label, only holds four C1Report components. DrukujZPodgladem reloads each report
 * definition from the form's resources, asks the ICntrlHarmonogramy controller for header data,
 * per-row print data, totals and component summaries, and writes them into named report fields and
 * subreport recordsets. The reports and the shared row BindingSource then go to FrmWydruk, which
 * either cancels or continues to PokazSlownik. The private properties look up fields and
 * subreports by name in the loaded definitions, so their names must match those definitions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1Report;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.Narzedzia;
using Infra.Testy;
using Infra.Typy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Wydruki.Prezentacja;
using static Infra.KP.Kadry.KPEKP.Model.DSHarmonogramy;


namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok {
	/// <summary>
	/// Holds the four reports as fields; the detail report carries the sums and the three component
	/// subreports.
	/// </summary>
	public class RptKartaPracy : Form {
		private Infra.Bezpieczenstwo.Uprawnienia upr;
		private System.Windows.Forms.Label label1;
		private C1.Win.C1Report.C1Report rptTabelaNumerow;
		private C1.Win.C1Report.C1Report rptTabelaFiltra;
		private C1.Win.C1Report.C1Report rptTabelaNaglowkow;
		private C1.Win.C1Report.C1Report rptDetale;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The permissions object is kept for FrmWydruk and for turning the approving operator's
		/// identifier into a description.
		/// </summary>
		public RptKartaPracy(Uprawnienia upr) {
			InitializeComponent();
			this.upr = upr;
		}

		/// <summary>
		/// The caller supplies the contract, the month and the evidence table; the controller turns
		/// the table into print rows.
		/// </summary>
		public void DrukujZPodgladem(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, KPCzPEwidDataTable dane, IWin32Window oknoRodzica) {
			var resources = new ComponentResourceManager(GetType());

			#region Report definiton
			// Reloading the definitions on every call restores the template texts, which the lines
			// below use as string.Format patterns; a second call without this would format text
			// whose placeholders were already replaced.
			rptDetale.ReportDefinition = resources.GetString("rptDetale.ReportDefinition");
			rptTabelaNaglowkow.ReportDefinition = resources.GetString("rptTabelaNaglowkow.ReportDefinition");
			rptTabelaNumerow.ReportDefinition = resources.GetString("rptTabelaNumerow.ReportDefinition");
			rptTabelaFiltra.ReportDefinition = resources.GetString("rptTabelaFiltra.ReportDefinition");
			#endregion

			ICntrlHarmonogramy cntrl = IoC.DajObiekt<ICntrlHarmonogramy>();
			// Header data comes from the contract and month only, while the rows are built from
			// the passed table; sums and component summaries are computed from those rows, so the
			// rows must exist first.
			KPCzPEwidWydrukDaneNaglowkowe daneNaglowkowe = cntrl.DajDaneNaglowkoweKPCzPEwidWydruk(umowaId, rokMiesiac);
			KPCzPEwidWydrukDanePracy[] daneDoWydruku = cntrl.DajDaneDoWydrukuKPCzPEwid(umowaId, rokMiesiac, dane);
			KPCzPEwidWydrukSumaDanychPrac sumaDanych = cntrl.WyliczSumeDanychPracyWydrukKPCzPEwid(daneDoWydruku);
			KPCzPEwidWydrukZestawienieWgSklanikow skladnikiWgZestawienia = cntrl.WyliczGodzinyPracySkladnikowKPCzpEwidWydruk(daneDoWydruku);

			#region Parametry sumaryczne
			// Trim applies to the whole formatted text, so outer blanks are removed when the first
			// or last name is empty and the placeholder sits at an edge of the template.
			PoleNaglowekPracownik.Text = string.Format(PoleNaglowekPracownik.Text, (daneNaglowkowe.ImiePracownika + " " + daneNaglowkowe.NazwiskoPracownika)).Trim();
			PoleNaglowekRokMiesiac.Text = string.Format(PoleNaglowekRokMiesiac.Text, (rokMiesiac.Miesiac.ToString() + "/" + rokMiesiac.Rok.ToString()));
			PoleNaglowekKomorka.Text = string.Format(PoleNaglowekKomorka.Text, daneNaglowkowe.KomorkaOrg.ToString());
			PoleNaglowekStanowiskoPracy.Text = string.Format(PoleNaglowekStanowiskoPracy.Text, daneNaglowkowe.StanowiskoPracy.ToString());

			// Sum fields are formatted with each field's own Format string, unlike the header
			// fields, whose Text serves as the pattern.
			PoleSumaGodzNom.Text = sumaDanych.SumaGodzNom.ToString(PoleSumaGodzNom.Format);
			PoleSumaCzasAbs.Text = sumaDanych.SumaCzasAbs.ToString(PoleSumaCzasAbs.Format);
			PoleSumaGodzPracyHarm.Text = sumaDanych.SumaGodzPracHarm.ToString(PoleSumaGodzPracyHarm.Format);
			PoleSumaGodzPracyNadl.Text = sumaDanych.SumaGodzPracNadl.ToString(PoleSumaGodzPracyNadl.Format);
			PoleSumaGodz2Zm.Text = sumaDanych.SumaGodz2ZmBezNocy.ToString(PoleSumaGodz2Zm.Format);
			PoleSumaGodz3Zm.Text = sumaDanych.SumaGodz3ZmBezNocy.ToString(PoleSumaGodz3Zm.Format);
			PoleSumaGodzNocne.Text = sumaDanych.SumaGodzNocne.ToString(PoleSumaGodzNocne.Format);
			PoleSumaGodzSWiN.Text = sumaDanych.SumaGodzSWiN.ToString(PoleSumaGodzSWiN.Format);
			PoleSumaGodzDniWolne.Text = sumaDanych.SumaGodzDniWolne.ToString(PoleSumaGodzDniWolne.Format);
			// Only this control sum uses the field text as a pattern; the value fills placeholder
			// {0}.
			PoleSumaKontrolnaGodzin.Text = string.Format(PoleSumaKontrolnaGodzin.Text, (sumaDanych.SumaKontrolnaGodzinDlaPlac));
			string suma2 = string.Empty;
			// A non-zero working-time control sum adds a warning as a second format argument; at
			// zero the argument is empty, so the template prints the number alone.
			if (sumaDanych.SumaKontrolnaCzasuPracy != 0) {
				suma2 = "godziny nominalne nie bilansują się.";
			}
			PoleSumaKontrolnaCzasuPracy.Text = string.Format(PoleSumaKontrolnaCzasuPracy.Text, sumaDanych.SumaKontrolnaCzasuPracy, suma2);
			// With no approving operator the field shows a line of 44 dots (PadLeft on a one-dot
			// string to length 44); otherwise the operator is resolved to a description through
			// the permissions object.
			PoleZatwierdzil.Text = string.Format(PoleZatwierdzil.Text, string.IsNullOrEmpty(daneNaglowkowe.OperatorZatwierdzajacy) ? ".".PadLeft(44, '.') : upr.DajOpisUzytkownika(daneNaglowkowe.OperatorZatwierdzajacy));
			#endregion
			#region Skladniki w EwidParametryPracy

			// Each subreport gets its own BindingSource over the summary list, with no data
			// member.
			this.PodraportSkladnikiAbsencje.DataSource.Recordset = new BindingSource(skladnikiWgZestawienia.SkladnikiAbsencji, null);
			PoleSumaPodraportSkladnikiAbsencje.Text = string.Format(PoleSumaPodraportSkladnikiAbsencje.Text, skladnikiWgZestawienia.SumaGodzinAbsencji);


			this.PodraportSkladnikiEwid.DataSource.Recordset = new BindingSource(skladnikiWgZestawienia.SkladnikiPracy, null);
			PoleSumaPodraportSkladnikiEwid.Text = string.Format(PoleSumaPodraportSkladnikiEwid.Text, skladnikiWgZestawienia.SumaGodzinPracy);

			// Both totals are parsed into WymiarCzasuHMS values so they can be added as durations,
			// then converted back to the same text form for the combined field.
			var razem = WymiarCzasuHMS.FromInfraSqlHM(skladnikiWgZestawienia.SumaGodzinAbsencji) + WymiarCzasuHMS.FromInfraSqlHM(skladnikiWgZestawienia.SumaGodzinPracy);
			PoleSumaPodraportSkladnikiPodsumowanie.Text = string.Format(PoleSumaPodraportSkladnikiPodsumowanie.Text, razem.InfraSqlHM);

			#endregion Skladniki w EwidParametryPracy

			#region Skladniki gotowosci

			this.PodraportSkladnikiGotowosci.DataSource.Recordset = new BindingSource(skladnikiWgZestawienia.SkladnikiGotowosci, null);
			#endregion


			// This one BindingSource is both the detail report's recordset and the data passed to
			// FrmWydruk.
			BindingSource bsDane = new BindingSource();
			bsDane.DataSource = daneDoWydruku;

			this.rptDetale.DataSource.Recordset = bsDane;

			//przygotowanie formatek z parametrami raportu
			FrmWydruk frmDrukDef = new FrmWydruk(
				oknoRodzica,
				upr,
				XKPConst.SymbolModulu,
				"KP-DOK-EKP",
				null,
				null,
				rptTabelaNaglowkow,
				rptTabelaNumerow,
				rptDetale,
				rptTabelaFiltra,
				bsDane,
				new Dictionary<string, string>(),
				new string[] { }
			);
			
			// When the print dialog reports cancellation the method ends without showing anything.
			if (frmDrukDef.Anuluj) {
				return;
			}

			// The rows are assigned to the detail report again after FrmWydruk has been built,
			// just before PokazSlownik.
			rptDetale.DataSource.Recordset = bsDane;

			frmDrukDef.PokazSlownik();
		}
		#region Pola parametrow raportu

		#region Pola atrybutow raportu
		/// <summary>
		/// Header fields are read from the header report by the names used in its resource
		/// definition.
		/// </summary>
		private C1.Win.C1Report.Field PoleNaglowekKomorka {
			get {
				return this.rptTabelaNaglowkow.Fields["txtKomorka"];
			}
		}
		private C1.Win.C1Report.Field PoleNaglowekStanowiskoPracy {
			get {
				return this.rptTabelaNaglowkow.Fields["txtStanowisko"];
			}
		}
		private C1.Win.C1Report.Field PoleNaglowekPracownik {
			get {
				return this.rptTabelaNaglowkow.Fields["txtPracownik"];
			}
		}
		private C1.Win.C1Report.Field PoleNaglowekRokMiesiac {
			get {
				return this.rptTabelaNaglowkow.Fields["txtRokMiesiac"];
			}
		}
		#endregion
		#region Pola Detail


		private C1.Win.C1Report.Field PoleCzasOdDo {
			get {
				return this.rptDetale.Fields["txtCzasOdDo"];
			}
		}
		#endregion

		#region Pola sumy
		/// <summary>
		/// The sums sit in the detail report, not in the header report.
		/// </summary>
		private C1.Win.C1Report.Field PoleSumaGodzNom {
			get {
				return this.rptDetale.Fields["txtSumaGodzNom"];
			}
		}
		private C1.Win.C1Report.Field PoleSumaCzasAbs {
			get {
				return this.rptDetale.Fields["txtSumaCzasAbsencji"];
			}
		}
		private C1.Win.C1Report.Field PoleSumaGodzPracyHarm {
			get {
				return this.rptDetale.Fields["txtSumaGodzPracyHarm"];
			}
		}
		private C1.Win.C1Report.Field PoleSumaGodzPracyNadl {
			get {
				return this.rptDetale.Fields["txtSumaGodzPracyNadl"];
			}
		}
		private C1.Win.C1Report.Field PoleSumaGodz2Zm {
			get {
				return this.rptDetale.Fields["txtSumaGodz2Zm"];
			}
		}
		private C1.Win.C1Report.Field PoleSumaGodz3Zm {
			get {
				return this.rptDetale.Fields["txtSumaGodz3Zm"];
			}
		}
		private C1.Win.C1Report.Field PoleSumaGodzNocne {
			get {
				return this.rptDetale.Fields["txtSumaGodzNocne"];
			}
		}
		private C1.Win.C1Report.Field PoleSumaGodzSWiN {
			get {
				return this.rptDetale.Fields["txtSumaGodzSWiN"];
			}
		}
		private C1.Win.C1Report.Field PoleSumaGodzDniWolne {
			get {
				return this.rptDetale.Fields["txtSumaGodzDniWolne"];
			}
		}
		private C1.Win.C1Report.Field PoleSumaKontrolnaGodzin {
			get {
				return this.rptDetale.Fields["txtSumaKontrolnaGodzin"];
			}
		}
		private C1.Win.C1Report.Field PoleSumaKontrolnaCzasuPracy {
			get {
				return this.rptDetale.Fields["txtSumaKontrolnaCzasuPracy"];
			}
		}

		/// <summary>
		/// The approver field lives in the readiness subreport.
		/// </summary>
		private C1.Win.C1Report.Field PoleZatwierdzil {
			get {
				return this.PodraportSkladnikiGotowosci.Fields["txtZatwierdzil"];
			}
		}
		#endregion


		#endregion

		#region Podraporty
		/// <summary>
		/// The subreports are reached through fields of the detail report, so each read returns the
		/// subreport of the definition that is currently loaded.
		/// </summary>
		private C1.Win.C1Report.C1Report PodraportSkladnikiAbsencje {
			get {
				return this.rptDetale.Fields["rptSkladnikiAbsencje"].Subreport;
			}
		}
		private C1.Win.C1Report.C1Report PodraportSkladnikiEwid {
			get {
				return this.rptDetale.Fields["rptSkladnikiEwid"].Subreport;
			}
		}

		private C1.Win.C1Report.C1Report PodraportSkladnikiGotowosci {
			get {
				return this.rptDetale.Fields["rptSkladnikiGotowosci"].Subreport;
			}
		}
		#endregion

		#region Pola podraportow
		private C1.Win.C1Report.Field PoleSumaPodraportSkladnikiAbsencje {
			get {
				return this.PodraportSkladnikiAbsencje.Fields["txtSumaAbs"];
			}
		}
		private C1.Win.C1Report.Field PoleSumaPodraportSkladnikiEwid {
			get {
				return this.PodraportSkladnikiEwid.Fields["txtSumaEwid"];
			}
		}

		/// <summary>
		/// The combined absence plus work total is a field of the evidence subreport.
		/// </summary>
		private C1.Win.C1Report.Field PoleSumaPodraportSkladnikiPodsumowanie {
			get {
				return this.PodraportSkladnikiEwid.Fields["txtSumaKontrolnaAE"];
			}
		}
		#endregion
		

		#region Properties

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// The designer container is disposed only on an explicit dispose and only when it was
			// created.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RptKartaPracy));
			this.label1 = new System.Windows.Forms.Label();
			this.rptTabelaNumerow = new C1.Win.C1Report.C1Report();
			this.rptTabelaFiltra = new C1.Win.C1Report.C1Report();
			this.rptTabelaNaglowkow = new C1.Win.C1Report.C1Report();
			this.rptDetale = new C1.Win.C1Report.C1Report();
			((System.ComponentModel.ISupportInitialize)(this.rptTabelaNumerow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rptTabelaFiltra)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rptTabelaNaglowkow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rptDetale)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(38, 53);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(344, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Forma nie będzie otwierana. Służy wyłącznie jako kontener dla raportu.";
			// 
			// rptTabelaNumerow
			// 
			this.rptTabelaNumerow.ReportDefinition = resources.GetString("rptTabelaNumerow.ReportDefinition");
			this.rptTabelaNumerow.ReportName = "New Report";
			// 
			// rptTabelaFiltra
			// 
			this.rptTabelaFiltra.ReportDefinition = resources.GetString("rptTabelaFiltra.ReportDefinition");
			this.rptTabelaFiltra.ReportName = "New Report";
			// 
			// rptTabelaNaglowkow
			// 
			this.rptTabelaNaglowkow.ReportDefinition = resources.GetString("rptTabelaNaglowkow.ReportDefinition");
			this.rptTabelaNaglowkow.ReportName = "New Report";
			//
			// rptDetale
			// 
			this.rptDetale.ReportDefinition = resources.GetString("rptDetale.ReportDefinition");
			this.rptDetale.ReportName = "Karta czasu pracy";
			// 
			// RptKartaPracy
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(455, 117);
			this.Controls.Add(this.label1);
			this.Name = "RptKartaPracy";
			this.Text = "RptKartaPracy";
			((System.ComponentModel.ISupportInitialize)(this.rptTabelaNumerow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rptTabelaFiltra)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rptTabelaNaglowkow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rptDetale)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
