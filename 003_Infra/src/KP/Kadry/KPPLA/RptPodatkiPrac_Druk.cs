/*
 * DrukujZPodgladem_Z and DrukujZPodgladem_R each pick a header and a detail report from the
 * designer-built components and wrap the caller's BindingSource in a fresh one bound to the detail
 * report. They write the caption texts txt1 to txt7 into the selection and header fields, then
 * pass everything to a FrmWydruk preview, which is shown with PokazSlownik unless its Anuluj flag
 * is set. The Pole* properties read fields of the header currently held in rptNaglowek, so that
 * field must be assigned before they are used. repDetale_StartReport is wired to repDetale_Z only;
 * when podsumowanieRR_ is set it fills the SumaRR subreport from rPod and the s_podatek sums.
 */
using System;
using Wydruki.Prezentacja;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPPLA;
using Infra.KP.Dziedzinowa;
using System.Linq;

namespace Infra.KP.Kadry.KPPLA_PODATKI
{
    public partial class RptPodatkiPrac_Druk : System.Windows.Forms.Form
    {
        private Infra.Bezpieczenstwo.Uprawnienia upr;
        private C1.Win.C1Report.Field PoleRaportWyboru { get { return this.repRaportWyboru.Fields["txtRaportWyboru"]; } }
        /// <summary>
        /// Reads from whichever header report rptNaglowek points at, so it is valid only after one
        /// of the Drukuj methods has assigned rptNaglowek; before that rptNaglowek is null.
        /// </summary>
        private C1.Win.C1Report.Field PoleNaglPrac { get { return this.rptNaglowek.Fields["NaglPrac"]; } }
        private C1.Win.C1Report.Field PoleNagl2 { get { return this.rptNaglowek.Fields["Nagl2"]; } }
        /// <summary>
        /// Always reads repDetale_Z, even when the Z print uses repDetale_Z_wgPrzych as its detail
        /// report.
        /// </summary>
        private C1.Win.C1Report.Field PoleSumaRR { get { return this.repDetale_Z.Fields["SumaRR"]; } }

        /// <summary>
        /// Caption lines from the caller: txt_1 and txt_2 go to the selection report, txt_3 to
        /// txt_5 to the NaglPrac header field, and txt_6 and txt_7 to Nagl2.
        /// </summary>
        private String txt_1 = null;
        private String txt_2 = null;
        private String txt_3 = null;
        private String txt_4 = null;
        private String txt_5 = null;
        private String txt_6 = null;
        private String txt_7 = null;

        /// <summary>
        /// Read by repDetale_StartReport; both print methods reset it to false before building the
        /// preview.
        /// </summary>
        private bool podsumowanieRR_ = false;
        private RozliczenieRocznePodatku rPod = null;
        /// <summary>
        /// Sums of withheld and waived tax over the kPPodatki rows whose KodPrzych is not "RR",
        /// used by the start-report handler.
        /// </summary>
        private decimal s_podatek = 0;
        private decimal s_podatekZan = 0;

        private KPPodatkiDS.KPPodatkiDataTable kPPodatki;

        private Wydruki.Prezentacja.FrmWydruk frmW = null;
        public Wydruki.Prezentacja.FrmWydruk FrmWyd { get { return frmW; } set { this.frmW = value; } }

        C1.Win.C1Report.C1Report rptNaglowek = null;
        char zal_rycz = 'Z';

        public RptPodatkiPrac_Druk(Uprawnienia upr, KPPodatkiDS.KPPodatkiDataTable kPPodatki)
        {
            this.InitializeComponent();
            this.upr = upr;
            this.kPPodatki = kPPodatki;
        }

        /// <summary>
        /// Builds the Z preview; with wgPrzychodow true it switches to the repDetale_Z_wgPrzych
        /// layout and sorts the caller's source by income code, then by income date.
        /// </summary>
        public void DrukujZPodgladem_Z(System.Windows.Forms.BindingSource bds, string txt1, string txt2, string txt3, string txt4, string txt5, string txt6, string txt7,
            bool podsumowanieRR, RozliczenieRocznePodatku rrPod, string nipP, System.Windows.Forms.IWin32Window oknoRodzica, bool wgPrzychodow = false)
        {
            this.zal_rycz = 'Z';
            this.txt_1 = txt1;
            this.txt_2 = txt2;
            this.txt_3 = txt3;
            this.txt_4 = txt4;
            this.txt_5 = txt5;
            this.txt_6 = txt6;
            this.txt_7 = txt7;
            this.rPod = rrPod;
            this.podsumowanieRR_ = false;
            podsumowanieRR = false;

            this.repNagl_Z.Fields["NaglPrac"].Text = "";
            rptNaglowek = this.repNagl_Z;
            C1.Win.C1Report.C1Report repDetale;
            if(!wgPrzychodow)
                repDetale = this.repDetale_Z;
            else
            {
                repDetale = this.repDetale_Z_wgPrzych;
                bds.Sort = "KodPrzych, DataPrzychodu";
            }
            var rpW = this.repRaportWyboru;

            // A new BindingSource layered over the caller's, so the sort set on bds above carries
            // through while the report binds to a separate object.
            System.Windows.Forms.BindingSource bdsrc = new System.Windows.Forms.BindingSource();
            bdsrc.DataSource = bds;

            // RecordSource is cleared before Recordset is set, so the report reads these in-memory
            // rows instead of its own source.
            repDetale.DataSource.RecordSource = null;
            repDetale.DataSource.Recordset = bdsrc;

            // The header gets no recordset; it shows only the static texts written below.
            rptNaglowek.DataSource.RecordSource = null;

            C1.Win.C1Report.Field fldRW = this.PoleRaportWyboru;
            // Each non-empty caption becomes its own line indented by ten spaces; an empty string
            // adds nothing.
            fldRW.Text = this.txt_1 != "" ? "          " + this.txt_1 + Environment.NewLine : "";
            fldRW.Text += this.txt_2 != "" ? "          " + this.txt_2 + Environment.NewLine : "";
            if (!string.IsNullOrEmpty(nipP))
                fldRW.Text += "          NIP Płatnika: " + nipP + Environment.NewLine;

            C1.Win.C1Report.Field fldN2;
            fldN2 = this.PoleNagl2;
            // t collects txt_3 to txt_5, one per line, and is written into the selected header's
            // NaglPrac field below.
            string t = "";
            t += this.txt_3 + Environment.NewLine;
            t += this.txt_4 + Environment.NewLine;
            t += this.txt_5 + Environment.NewLine;
            fldN2.Text = this.txt_6 + Environment.NewLine;
            fldN2.Text += this.txt_7 + Environment.NewLine;

            rptNaglowek.Fields["NaglPrac"].Text = t;

            C1.Win.C1Report.Field fldSumaRR = this.PoleSumaRR;
            if (!podsumowanieRR)
            {
                // When no annual summary is printed, the footer is shrunk and the SumaRR field is
                // hidden.
                repDetale.Sections[C1.Win.C1Report.SectionTypeEnum.Footer].Height = 270;
                repDetale.Fields["SumaRR"].Visible = false;
            }
            else
            {
                try
                {
                    fldSumaRR.Subreport.Fields["Stopa"].Text = "\"{352} \"& [Now] & \" {335} " + this.rPod.Stopa.ToString("F2") + "%\"";
                    s_podatek = this.kPPodatki.Where(rw => rw.KodPrzych != "RR").Sum(rw => rw.PodatekPobrany);
                    s_podatekZan = this.kPPodatki.Where(rw => rw.KodPrzych != "RR").Sum(rw => rw.PodatekZaniechany);
                }
                catch { }
            }

            // The preview is kept in the field so callers can reach it through FrmWyd; it is reset
            // to null when the form reports Anuluj.
            this.frmW = new Wydruki.Prezentacja.FrmWydruk(oknoRodzica, this.upr,
                    "NKP", "KP-DOK-PDF", rpW, null, rptNaglowek, null, repDetale, null, bdsrc, new System.Collections.Generic.Dictionary<string, string>(), new string[0]);
            if (this.frmW.Anuluj)
            {
                this.frmW = null;
            }
            else
            {
                this.frmW.PokazSlownik();
            }
        }

        /// <summary>
        /// Builds the R preview with repNagl_R and repDetale_R; unlike the Z path, it keeps the
        /// FrmWydruk in a local variable, so FrmWyd is not updated, and it prints no NIP line.
        /// </summary>
        public void DrukujZPodgladem_R(System.Windows.Forms.BindingSource bds, string txt1, string txt2, string txt3, string txt4, string txt5, string txt6, string txt7,
            System.Windows.Forms.IWin32Window oknoRodzica)
        {
            this.zal_rycz = 'R';
            this.txt_1 = txt1;
            this.txt_2 = txt2;
            this.txt_3 = txt3;
            this.txt_4 = txt4;
            this.txt_5 = txt5;
            this.txt_6 = txt6;
            this.txt_7 = txt7;
            this.rPod = null;
            this.podsumowanieRR_ = false;

            rptNaglowek = this.repNagl_R;
            var repDetale = this.repDetale_R;
            var rpW = this.repRaportWyboru;

            System.Windows.Forms.BindingSource bdsrc = new System.Windows.Forms.BindingSource();
            bdsrc.DataSource = bds;

            repDetale.DataSource.RecordSource = null;
            repDetale.DataSource.Recordset = bdsrc;

            rptNaglowek.DataSource.RecordSource = null;

            C1.Win.C1Report.Field fldRW = this.PoleRaportWyboru;
            fldRW.Text = this.txt_1 != "" ? "          " + this.txt_1 + Environment.NewLine : "";
            fldRW.Text += this.txt_2 != "" ? "          " + this.txt_2 + Environment.NewLine : "";

            C1.Win.C1Report.Field fldN, fldN2;
            fldN = this.PoleNaglPrac;
            fldN2 = this.PoleNagl2;
            // Here NaglPrac is reached through PoleNaglPrac, which works because rptNaglowek was
            // set to repNagl_R above.
            fldN.Text = this.txt_3 + Environment.NewLine;
            fldN.Text += this.txt_4 + Environment.NewLine;
            fldN.Text += this.txt_5 + Environment.NewLine;
            fldN2.Text = this.txt_6 + Environment.NewLine;
            fldN2.Text += this.txt_7 + Environment.NewLine;

            // Same argument layout as the Z call, differing only in the document code passed as
            // the fourth argument.
            Wydruki.Prezentacja.FrmWydruk frmW = new Wydruki.Prezentacja.FrmWydruk(oknoRodzica, this.upr,
                    "NKP", "KP-DOK-PDR", rpW, null, rptNaglowek, null, repDetale, null, bdsrc, new System.Collections.Generic.Dictionary<string, string>(), new string[0]);
            if (frmW.Anuluj)
            {
                ;
            }
            else
            {
                frmW.PokazSlownik();
            }
        }

        private void repRaportWyboru_StartReport(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs when repDetale_Z starts rendering; when podsumowanieRR_ is set, it copies rPod
        /// amounts, formatted with two decimals, into the SumaRR subreport.
        /// </summary>
        private void repDetale_StartReport(object sender, EventArgs e)
        {
            if (this.podsumowanieRR_)
            {
                C1.Win.C1Report.Field fldSumaRR = this.PoleSumaRR;
                fldSumaRR.Subreport.Fields["RR_Ulga"].Text = this.rPod.Ulga.ToString("F2");
                fldSumaRR.Subreport.Fields["RR_OdliczOdPrzych"].Text = this.rPod.OdliczOdPrzych.ToString("F2");
                fldSumaRR.Subreport.Fields["RR_OdliczOdPodatku"].Text = this.rPod.OdliczOdPodatku.ToString("F2");
                // Total tax at rate is rPod.Podatek plus both sums, rounded to a whole number:
                // 1234.40 + 100.30 + 0.20 gives 1334.90, which prints as 1335.
                fldSumaRR.Subreport.Fields["RR_PodatekStopa"].Text = Math.Round(this.rPod.Podatek + this.s_podatek + this.s_podatekZan, 0).ToString();
                fldSumaRR.Subreport.Fields["RR_PodatekPob"].Text = (this.s_podatek + this.s_podatekZan).ToString("F2");
                fldSumaRR.Subreport.Fields["RR_Podatek"].Text = this.rPod.Podatek.ToString("F2");
            }
        }
    }
}
