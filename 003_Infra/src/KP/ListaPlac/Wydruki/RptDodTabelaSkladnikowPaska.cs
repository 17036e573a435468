/*
 * Builds a sub-report that shows rows of WierszTabeliPaska as four name/amount column pairs.
 * DajRaport creates the eight columns, scales the report vertically to 0.8 including subreports,
 * and stores the column manager in Tag. UstawDane binds the row array, and OszacujWysokosc
 * estimates height from that manager. During rendering, the Detail handler reads the current and
 * next rows from the manager to set font size, bolding and the underline between sectors. The
 * static methods and the handler cast Tag, so DajRaport must run on the report first.
 */
using System.Windows.Forms;
using System.Linq;
using Infra.Formy;
using C1.Win.C1Report;
using Infra.XInfra;

namespace Infra.KP.ListaPlac.Wydruki {
    public class RptDodTabelaSkladnikowPaska : Form {
        private System.Windows.Forms.Label label1;
        private C1Report rptTabela;
        private System.ComponentModel.IContainer components = null;

        public RptDodTabelaSkladnikowPaska() {
            InitializeComponent();
        }

        /// <summary>
        /// numerKolumny is the slot index 0–3 into the row's NazwaSkladnika and Wartosc arrays, and
        /// kolumnaWartosci picks the amount or the name. The base name joins both, for example
        /// "2True", so the eight columns stay distinct. Percent widths add up to 4×14 + 4×11 = 100.
        /// </summary>
        private class KolumnaSkladnika : KolumnaStala {
            private int numerKolumny;
            private bool kolumnaWartosci;

            public KolumnaSkladnika(int numerKolumny, bool kolumnaWartosci)
                : base(numerKolumny.ToString() + kolumnaWartosci.ToString(), string.Empty) {
                this.numerKolumny = numerKolumny;
                this.kolumnaWartosci = kolumnaWartosci;
                MarginesLewo = 50;
                MarginesPrawo = 50;
                StylKolumny.SizeType = SizeType.Percent;
                if (kolumnaWartosci) {
                    Wyrownanie = FieldAlignEnum.RightTop;
                    stylKolumny.Width = 11;
                }
                else {
                    PokazLinie = false;
                    stylKolumny.Width = 14;
                }
            }

            /// <summary>
            /// An empty slot name blanks both its name and amount columns, even when the amount is
            /// non-zero. Amounts are formatted N2, two decimals in the current culture.
            /// </summary>
            public override void WypelnijWartosc(object zrodloDanych) {
                WierszTabeliPaska skl = (WierszTabeliPaska)zrodloDanych;
                if (string.IsNullOrEmpty(skl.NazwaSkladnika[numerKolumny])) {
                    poleWartosci.Text = string.Empty;
                }
                else {
                    if (!kolumnaWartosci) {
                        poleWartosci.Text = skl.NazwaSkladnika[numerKolumny];
                    }
                    else {
                        poleWartosci.Text = skl.Wartosc[numerKolumny].ToString("N2");
                    }
                }
            }
        }

        public C1Report DajRaport() {
            MenedzerKolumnRaportu menSkladniki = new MenedzerKolumnRaportu(PoleMenedzerSkladnikow);
            KolumnaSkladnika kol;
            // Columns go in as name then amount for each slot, giving indices 0–7. The
            // StartSection handler relies on this order when it skips six columns to reach slot 3.
            for (int i = 0; i < 4; i++) {
                kol = new KolumnaSkladnika(i, false);
                menSkladniki.DodajKolumne(kol);
                kol = new KolumnaSkladnika(i, true);
                menSkladniki.DodajKolumne(kol);
            }

            SkalowanieRaportow skalowanieRaportu = new SkalowanieRaportow();
            skalowanieRaportu.SkalujRaport(rptTabela, new ParametrySkalowania {
                SkalujWPionie = true,
                WspolczynnikSkalowania = 0.8,
                SkalowacPodraporty = true
            });

            rptTabela.Tag = menSkladniki;
            return rptTabela;
        }

        private Field PoleMenedzerSkladnikow {
            get {
                return rptTabela.Fields["menSkladniki"];
            }
        }

        public static void UstawDane(WierszTabeliPaska[] dane, C1Report raport) {
            raport.DataSource.Recordset = new System.Windows.Forms.BindingSource(dane, null);
        }

        /// <summary>
        /// Height is the manager's row height times its row count, so Tag must hold the manager set
        /// by DajRaport.
        /// </summary>
        public static double OszacujWysokosc(C1Report raport) {
            MenedzerKolumnRaportu men = (MenedzerKolumnRaportu)raport.Tag;
            return men.WysokoscWiersza * men.LiczbaWszystkichWierszy;
        }

        private Field PoleLiniaPodkreslenia(C1Report raport) {
            return raport.Fields["lnPodkreslenie"];
        }

        private void rptTabela_StartSection(object sender, ReportEventArgs e) {
            // The same column objects serve every row. Each Detail row therefore sets font size
            // and bold explicitly in both branches, or the previous row's settings would carry
            // over.
            if (e.Section == SectionTypeEnum.Detail) {
                C1Report tabela = (C1Report)sender;
                MenedzerKolumnRaportu men = (MenedzerKolumnRaportu)tabela.Tag;
                WierszTabeliPaska skladnik = (WierszTabeliPaska)men.BiezaceDaneWiersza;
                // Rows with Sektor[0] equal to 1 print at 80% of the report font, and all others
                // at full size.
                if (skladnik.Sektor[0] == 1) {
                    foreach (KolumnaRaportu kol in men.Kolumny) {
                        kol.Czcionka.Size = tabela.Font.Size * 0.8f;
                    }
                }
                else {
                    foreach (KolumnaRaportu kol in men.Kolumny) {
                        kol.Czcionka.Size = tabela.Font.Size;
                    }
                }

                // Bolds slot 3's name and amount (columns 6 and 7) only for sector-0 rows whose
                // fourth amount is non-zero.
                if (skladnik.Sektor[0] == 0 && skladnik.Wartosc[3] != 0) {
                    KolumnaRaportu[] kolUZ = men.Kolumny.Skip(6 + 0).ToArray();
                    foreach (KolumnaRaportu kol in kolUZ) {
                        kol.Czcionka.Bold = true;
                    }
                }
                else {
                    KolumnaRaportu[] kolUZ = men.Kolumny.Skip(6 + 0).ToArray();
                    foreach (KolumnaRaportu kol in kolUZ) {
                        kol.Czcionka.Bold = false;
                    }
                }

                Field polePodkr = PoleLiniaPodkreslenia(tabela);
                // Width is reset to 1 each row, because an earlier row may have set 20. The last
                // row always shows the thin line.
                polePodkr.LineWidth = 1;
                if (men.BiezacyIndexWiersza == men.LiczbaWszystkichWierszy - 1) polePodkr.Visible = true;
                else {
                       // The next row is fetched only when the current row is not the last, so the
                       // index stays in range.
                       WierszTabeliPaska skladnikNext = (WierszTabeliPaska)men.DajDaneDlaWiersza(men.BiezacyIndexWiersza + 1);
                    // A thick line marks a sector change. For example, sectors 1→2 and 2→0 draw
                    // it, while 2→2 and 0→1 hide the line.
                    if ((skladnik.Sektor[0] == 1 && skladnikNext.Sektor[0] != 1) ||
                        (skladnik.Sektor[0] > 0 && skladnikNext.Sektor[0] == 0)) {
                        polePodkr.Visible = true;
                        polePodkr.LineWidth = 20;
                    }
                    else {
                        polePodkr.Visible = false;
                    }
                }

            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RptDodTabelaSkladnikowPaska));
            this.label1 = new System.Windows.Forms.Label();
            this.rptTabela = new C1Report();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabela)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(126, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Kontener raportów";
            // 
            // rptTabela
            // 
            this.rptTabela.ReportDefinition = resources.GetString("rptTabela.ReportDefinition");
            this.rptTabela.ReportName = "rptTabela";
            this.rptTabela.StartSection += new ReportEventHandler(this.rptTabela_StartSection);
            // 
            // RptDodTabelaSkladnikowPaska
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(430, 107);
            this.Controls.Add(this.label1);
            this.Name = "RptDodTabelaSkladnikowPaska";
            this.Text = "RptDodTabelaSkladnikowPaska";
            ((System.ComponentModel.ISupportInitialize)(this.rptTabela)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
