/*
 * Builds a signature row for a printout from up to four names read by key from KPParGlob, skipping
 * blank ones. Each kept name gets a bottom-centred text column in one column manager and a
 * dotted-border column in a second manager. Fixed-width gap columns come before and after each of
 * these. The managers are bound to the "menPodpisy" and "menKropki" fields of the designer-defined
 * report and returned in its Tag. Each call builds new managers but reuses the same report
 * instance.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Infra.Formy;
using Infra.XInfra.XKP.Dziedzinowa;
using C1.Win.C1Report;

namespace Infra.KP.ListaPlac.Wydruki {
    public class RptDodPodpisy : Form {
        private System.Windows.Forms.Label label1;
        private C1Report rptPodpisy;
        private System.ComponentModel.IContainer components = null;

        public RptDodPodpisy() {
            InitializeComponent();
        }

        public C1Report DajRaport() {
            // Only non-blank names are kept, in key order, and gaps close up. For example, if only
            // the second and fourth keys are set, they become columns "0" and "1".
            List<string> dane = new List<string>();
            string osoba1 = KPParGlob.DajWartosc(0, "GFOSOBA1");
            string osoba2 = KPParGlob.DajWartosc(0, "GFOSOBA2");
            string osoba3 = KPParGlob.DajWartosc(0, "GFOSOBA3");
            string osoba4 = KPParGlob.DajWartosc(0, "GFOSOBA4");
            if (!string.IsNullOrWhiteSpace(osoba1)) dane.Add(osoba1);
            if (!string.IsNullOrWhiteSpace(osoba2)) dane.Add(osoba2);
            if (!string.IsNullOrWhiteSpace(osoba3)) dane.Add(osoba3);
            if (!string.IsNullOrWhiteSpace(osoba4)) dane.Add(osoba4);

            // Both managers use the same gap width, so each name column keeps the same position as
            // its dotted column.
            float szerokoscOdstepu = 200f;
            MenedzerKolumnRaportu menPodpisy = new MenedzerKolumnRaportu(PoleMenederPodpisy);
            MenedzerKolumnRaportu menKropki = new MenedzerKolumnRaportu(PoleMenederKropki);
            menPodpisy.DodajKolumne(DajKolumneOdstep("0ods", szerokoscOdstepu));
            menKropki.DodajKolumne(DajKolumneOdstep("0odskropka", szerokoscOdstepu));
            // Both managers get columns in the same order: a leading gap, then for each name its
            // content and a gap. With two names each manager holds five columns: gap, 0, gap, 1,
            // gap. Suffixes on the index keep column names distinct within a manager.
            for (int i = 0; i < dane.Count; i++) {
                KolumnaStala kolumnaKrople = new KolumnaStala(i.ToString(), dane[i]);
                kolumnaKrople.PokazLinie = false;
                kolumnaKrople.Wyrownanie = FieldAlignEnum.CenterBottom;
                menPodpisy.DodajKolumne(kolumnaKrople);
                menPodpisy.DodajKolumne(DajKolumneOdstep(i.ToString() + "ods", szerokoscOdstepu));

                KolumnaStala kolumnaKropki = new KolumnaStala(i.ToString() + "kropka", "");
                kolumnaKropki.PokazLinie = false;
                kolumnaKropki.RamkaStyl = BorderStyleEnum.Dot;
                menKropki.DodajKolumne(kolumnaKropki);
                menKropki.DodajKolumne(DajKolumneOdstep(i.ToString() + "odskropka", szerokoscOdstepu));
            }

            // The array order is fixed: signatures first, dotted lines second.
            rptPodpisy.Tag = new MenedzerKolumnRaportu[] { menPodpisy, menKropki };
            return rptPodpisy;
        }

        /// <summary>
        /// Gap columns are empty, have no line, and use an absolute width so they do not stretch
        /// with the page.
        /// </summary>
        private KolumnaRaportu DajKolumneOdstep(string nazwa, float szerokosc) {
            KolumnaStala kolumnaOdstepu = new KolumnaStala(nazwa, "");
            kolumnaOdstepu.StylKolumny.SizeType = SizeType.Absolute;
            kolumnaOdstepu.StylKolumny.Width = szerokosc;
            kolumnaOdstepu.PokazLinie = false;
            return kolumnaOdstepu;
        }

        private Field PoleMenederKropki {
            get {
                return rptPodpisy.Fields["menKropki"];
            }
        }

        private Field PoleMenederPodpisy {
            get {
                return rptPodpisy.Fields["menPodpisy"];
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RptDodPodpisy));
            this.label1 = new System.Windows.Forms.Label();
            this.rptPodpisy = new C1Report();
            ((System.ComponentModel.ISupportInitialize)(this.rptPodpisy)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(134, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Kontener raportów";
            // 
            // rptPodpisy
            // 
            this.rptPodpisy.ReportDefinition = resources.GetString("rptPodpisy.ReportDefinition");
            this.rptPodpisy.ReportName = "rptDodPodpisy";
            // 
            // RptDodPodpisy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 142);
            this.Controls.Add(this.label1);
            this.Name = "RptDodPodpisy";
            this.Text = "RptDodPodpisy";
            ((System.ComponentModel.ISupportInitialize)(this.rptPodpisy)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
