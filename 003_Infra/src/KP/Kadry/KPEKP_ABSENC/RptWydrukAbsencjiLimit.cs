/*
 * Prints an absence limit report with a preview. The caller passes rows, up to five lines of
 * selection text and three layout flags to DrukujZPodgladem. It picks a header and detail report
 * pair from the six loaded in InitializeComponent, binds the detail report to the rows and writes
 * the selection text into the selection report. When limits are not settled in days, it also
 * replaces the limit fields' text with a conversion expression. All of this is handed to
 * FrmWydruk. The Pole properties read rptDetale and zbiorczy, so they only work after
 * DrukujZPodgladem has set both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Wydruki.Prezentacja;
using C1.Win.C1Report;
using Infra;
using Infra.Bezpieczenstwo;
namespace Infra.KP.Kadry.KPEKP_ABSENC
{
    public class RptWydrukAbsencjiLimit : Form
    {
        /// <summary>
        /// Stored by the constructor and passed on unchanged to FrmWydruk.
        /// </summary>
        private Uprawnienia upr;
        private string txt_1;
        private string txt_2;
        private string txt_3;
        private string txt_4;
        private string txt_5;
        /// <summary>
        /// True only when the report is not grouped by cells and is consolidated. Every Pole sum
        /// property reads it to choose repDetale_Z.
        /// </summary>
        private bool zbiorczy;
        private C1Report repRaportWyboru;
        private C1Report repNagl_Z;
        private C1Report repDetale_Z;
        private C1Report repNagl_I;
        private C1Report repDetale_I;
        private C1Report repDetale_IAlf;
        /// <summary>
        /// Set on each DrukujZPodgladem call. Both stay null until the first call.
        /// </summary>
        private C1Report rptNaglowek = null;
        private C1Report rptDetale = null;
        private IContainer components = null;

        public RptWydrukAbsencjiLimit(Uprawnienia up)
        {
            upr = up;
            InitializeComponent();
        }
        public void DrukujZPodgladem(BindingSource bds, string txt1, string txt2, string txt3, string txt4, string txt5,
                                     bool rozliczenieWDniach, bool komorkami, bool zbiorczo, IWin32Window oknoRodzica)
        {
            txt_1 = txt1;
            txt_2 = txt2;
            txt_3 = txt3;
            txt_4 = txt4;
            txt_5 = txt5;
            // With komorkami true, this is false whatever zbiorczo is, and the layout is the cell
            // pair. Only the non-cell, consolidated case uses the _Z pair. Otherwise the header is
            // repNagl_I with the alphabetical detail report.
            zbiorczy = !komorkami & zbiorczo;
            if (komorkami)
            {
                rptNaglowek = repNagl_I;
                rptDetale = repDetale_I;
            }
            else
            {
                if (zbiorczo)
                {
                    rptNaglowek = repNagl_Z;
                    rptDetale = repDetale_Z;
                }
                else
                {
                    rptNaglowek = repNagl_I;
                    rptDetale = repDetale_IAlf;
                }
            }

            C1Report rptGlowny = repRaportWyboru;

            // The caller's source is wrapped in a new BindingSource. That wrapper is used both as
            // the detail recordset and as the data passed to FrmWydruk.
            BindingSource bdsPoziom = new BindingSource();
            bdsPoziom.DataSource = bds;

            // RecordSource is cleared so the detail report takes rows from the assigned Recordset.
            // The header only has its RecordSource cleared and gets no recordset here.
            rptDetale.DataSource.RecordSource = null;
            rptDetale.DataSource.Recordset = bdsPoziom;
            rptNaglowek.DataSource.RecordSource = null;

            Field txt = PoleRaportWyboru;
            // Each non-empty line is indented by ten spaces and ends with a newline, and empty
            // strings are skipped. A null argument is not equal to "", so it produces a line of
            // spaces only.
            txt.Text = txt_1 != "" ? "          " + txt_1 + Environment.NewLine : "";
            txt.Text += txt_2 != "" ? "          " + txt_2 + Environment.NewLine : "";
            txt.Text += txt_3 != "" ? "          " + txt_3 + Environment.NewLine : "";
            txt.Text += txt_4 != "" ? "          " + txt_4 + Environment.NewLine : "";
            txt.Text += txt_5 != "" ? "          " + txt_5 + Environment.NewLine : "";
            // Each limit value X becomes X minus its hundredths fraction plus that fraction times
            // 3/5. For X = 7.5, (750 Mod 100)/100 = 0.5, giving 7 + 0.3 = 7.3. The cell sum fields
            // are only rewritten when komorkami or zbiorczo is set.
            if (!rozliczenieWDniach)
            {
                PoleLimitWykorzystany.Text =
                    "LimitWykorzGodzDec-((100*(LimitWykorzGodzDec) Mod 100)/100)  +(((100*(LimitWykorzGodzDec) Mod 100)/100) *3/5)";
                if (komorkami|zbiorczo)
                    PoleSumaKomorkiLimitWykorzystany.Text =
                        "LimitWykorzSumDec-((100*(LimitWykorzSumDec) Mod 100)/100)  +(((100*(LimitWykorzSumDec) Mod 100)/100) *3/5)";
                PoleSumaOgolemLimitWykorzystany.Text =
                    "LimitWykorzSumOgDec-((100*(LimitWykorzSumOgDec) Mod 100)/100)  +(((100*(LimitWykorzSumOgDec) Mod 100)/100) *3/5)";
                PoleLimitPozostaly.Text =
                    "LimitPozostGodz-((100*(LimitPozostGodz) Mod 100)/100)  +(((100*(LimitPozostGodz) Mod 100)/100) *3/5)";
                if (komorkami|zbiorczo)
                    PoleSumaKomorkiLimitPozostaly.Text =
                        "LimitPozostalySumDec-((100*(LimitPozostalySumDec) Mod 100)/100)  +(((100*(LimitPozostalySumDec) Mod 100)/100) *3/5)";
                PoleSumaOgolemLimitPozostaly.Text =
                    "LimitPozostalySumOgDec-((100*(LimitPozostalySumOgDec) Mod 100)/100)  +(((100*(LimitPozostalySumOgDec) Mod 100)/100) *3/5)";
                PoleLimitPozostalyZalegly.Text =
                    "LimitPozostBoGodzDec-((100*(LimitPozostBoGodzDec) Mod 100)/100)  +(((100*(LimitPozostBoGodzDec) Mod 100)/100) *3/5)";
                if (komorkami | zbiorczo)
                    PoleSumaKomorkiLimitPozostalyZalegly.Text =
                        "LimitPozostalySumBODec-((100*(LimitPozostalySumBODec) Mod 100)/100)  +(((100*(LimitPozostalySumBODec) Mod 100)/100) *3/5)";
                PoleSumaOgolemLimitPozostalyZalegly.Text = "LimitPozostalySumOgBODec-((100*(LimitPozostalySumOgBODec) Mod 100)/100)  +(((100*(LimitPozostalySumOgBODec) Mod 100)/100) *3/5)";
            }

            // The form is built from the selection report, header and detail reports and the
            // wrapped data, with an empty dictionary and an empty array. If it reports Anuluj, the
            // method returns before PokazSlownik is called.
            FrmWydruk frm = new FrmWydruk(oknoRodzica, upr, "NKP", "KP-RK-ABSLIM", rptGlowny, null, rptNaglowek, null, rptDetale, null, bdsPoziom, new Dictionary<string, string>(), new string[0]);
            if (frm.Anuluj)
                return;
            frm.PokazSlownik();
        }


        #region pomocnicze
        /// <summary>
        /// Each property looks up its field by name on every access. A name missing from the report
        /// definition fails only at that point.
        /// </summary>
        private Field PoleRaportWyboru { get { return repRaportWyboru.Fields["txtRaportWyboru"]; } }

        private Field PoleLimitWykorzystany { get { return rptDetale.Fields["LimitWykorzystany_osoba"]; } }
        /// <summary>
        /// In zbiorczy mode this reads repDetale_Z, which is then also rptDetale. Otherwise it
        /// reads the _Kom field of the selected detail report.
        /// </summary>
        private Field PoleSumaKomorkiLimitWykorzystany { get { return zbiorczy ? repDetale_Z.Fields["LimitWykorzystany"] : rptDetale.Fields["LimitWykorzystany_Kom"]; } }
        private Field PoleSumaOgolemLimitWykorzystany { get { return zbiorczy ? repDetale_Z.Fields["LimitWykorzystanyOgolem"] : rptDetale.Fields["LimitWykorzystanyOgolem"]; } }

        private Field PoleLimitPozostaly { get { return rptDetale.Fields["LimitPozostaly_osoba"]; } }
        private Field PoleSumaKomorkiLimitPozostaly { get { return zbiorczy ? repDetale_Z.Fields["LimitPozostaly"] : rptDetale.Fields["LimitPozostaly_Kom"]; } }
        private Field PoleSumaOgolemLimitPozostaly { get { return zbiorczy ? repDetale_Z.Fields["LimitPozostalyOgolem"] : rptDetale.Fields["LimitPozostalyOgolem"]; } }

        private Field PoleLimitPozostalyZalegly { get { return rptDetale.Fields["LimitPozostalyZalegly_osoba"]; } }
        private Field PoleSumaKomorkiLimitPozostalyZalegly { get { return zbiorczy ? repDetale_Z.Fields["LimitPozostalyZalegly"] : rptDetale.Fields["LimitPozostalyZalegly_Kom"]; } }
        private Field PoleSumaOgolemLimitPozostalyZalegly { get { return zbiorczy ? repDetale_Z.Fields["LimitPozostalyZaleglyOgolem"] : rptDetale.Fields["LimitPozostalyZaleglyOgolem"]; } }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Loads each report's definition from the form's resources between BeginInit and EndInit.
        /// The form itself is never shown by this class.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RptWydrukAbsencjiLimit));
            repRaportWyboru = new C1Report();
            repNagl_Z = new C1Report();
            repDetale_Z = new C1Report();
            repNagl_I = new C1Report();
            repDetale_I = new C1Report();
            repDetale_IAlf = new C1Report();
            ((ISupportInitialize)repRaportWyboru).BeginInit();
            ((ISupportInitialize)repNagl_Z).BeginInit();
            ((ISupportInitialize)repDetale_Z).BeginInit();
            ((ISupportInitialize)repNagl_I).BeginInit();
            ((ISupportInitialize)repDetale_I).BeginInit();
            ((ISupportInitialize)repDetale_IAlf).BeginInit();
            this.SuspendLayout();
            // 
            // repRaportWyboru
            // 
            repRaportWyboru.ReportDefinition = resources.GetString("repRaportWyboru.ReportDefinition");
            repRaportWyboru.ReportName = "New Report";
            // 
            // repNagl_Z
            // 
            repNagl_Z.ReportDefinition = resources.GetString("repNagl_Z.ReportDefinition");
            repNagl_Z.ReportName = "repNagl_Z";
            // 
            // repDetale_Z
            // 
            repDetale_Z.ReportDefinition = resources.GetString("repDetale_Z.ReportDefinition");
            repDetale_Z.ReportName = "repDetale_Z";
            // 
            // repNagl_I
            // 
            repNagl_I.ReportDefinition = resources.GetString("repNagl_I.ReportDefinition");
            repNagl_I.ReportName = "repNagl_I";
            // 
            // repDetale_I
            // 
            repDetale_I.ReportDefinition = resources.GetString("repDetale_I.ReportDefinition");
            repDetale_I.ReportName = "repDetale_I";
            // 
            // repDetale_IAlf
            // 
            repDetale_IAlf.ReportDefinition = resources.GetString("repDetale_IAlf.ReportDefinition");
            repDetale_IAlf.ReportName = "repDetale_IAlf";
            // 
            // RptWydrukAbsencjiLimit
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(292, 273);
            this.Name = "RptWydrukAbsencjiLimit";
            this.Text = "RptWydrukAbsencjiLimit";
            ((ISupportInitialize)repRaportWyboru).EndInit();
            ((ISupportInitialize)repNagl_Z).EndInit();
            ((ISupportInitialize)repDetale_Z).EndInit();
            ((ISupportInitialize)repNagl_I).EndInit();
            ((ISupportInitialize)repDetale_I).EndInit();
            ((ISupportInitialize)repDetale_IAlf).EndInit();
            this.ResumeLayout(false);
        }
    }
}
