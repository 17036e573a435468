/*
 * Builds the column layouts of a cash payout list and a receipt list printed with C1Report: a
 * detail report (rptKasowa) and a separate heading report (rptKasowaNaglowek). Each layout is
 * driven by a MenedzerKolumnRaportu kept in the report's Tag. DajRaport or DajRaportPodsumowanie
 * fill rptKasowa, and DajRaportNaglowek fills rptKasowaNaglowek. Each then calls
 * UstawSzerokoscIMarginesKolumn, which picks widths matching the print kind and column count.
 * While printing, the nested column class writes each row's cells, and the StartSection handler
 * hides the underline above declaration rows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1Report;
using Infra.Formy;

namespace Infra.KP.ListaPlac.Wydruki
{
    /// <summary>
    /// The form only hosts the two report components; callers take the configured reports from the
    /// Daj... methods.
    /// </summary>
    public class RptDodKasowa : Form
    {
        /// <summary>
        /// Left and right margin given to every column; the name cell of a declaration row is
        /// pushed further by WciecieOswiadczenia, to 160 in total.
        /// </summary>
        private const int MarginesKolumn = 80;
        private const int WciecieOswiadczenia = 80;
        /// <summary>
        /// Factor applied to the report font size on declaration rows, e.g. a 10-point report font
        /// gives 8 points.
        /// </summary>
        private const float WielkoscCzcionkiOswiadczenia = 0.8f;

        private Label label1;
        private C1Report rptKasowa;
        private C1Report rptKasowaNaglowek;
        private IContainer components = null;

        public RptDodKasowa()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Columns are added as Lp, name, optional amount, signature, in that order; the width
        /// tables in UstawSzerokoscIMarginesKolumn are indexed by this position.
        /// </summary>
        public C1Report DajRaport(WydrukListyPlacWarunki warunkiWydruku)
        {
            MenedzerKolumnRaportu menKasowa = new MenedzerKolumnRaportu(PoleMenedzerKasa);

            // LP
            KolumnaRaportu lp = new KolumnaKasowaPokwitowaniowa("Lp");
            menKasowa.DodajKolumne(lp);

            // Nazwisko i imiona
            KolumnaRaportu nazwiskoImiona = new KolumnaKasowaPokwitowaniowa("NazwiskoImiona");
            menKasowa.DodajKolumne(nazwiskoImiona);

            // Kwota do wyplaty
            if (warunkiWydruku.RodzajWydruku == RodzajWydrukuEnum.PojedynczaKasowa
                || warunkiWydruku.RodzajWydruku == RodzajWydrukuEnum.SkumulowanaKasowa
                || ((warunkiWydruku.RodzajWydruku == RodzajWydrukuEnum.PojedynczaPokwitowaniowa
                || warunkiWydruku.RodzajWydruku == RodzajWydrukuEnum.SkumulowanaPokwitowaniowa)
                && warunkiWydruku.CzyDrukowacKwotePrzyPokwitowaniu))
            {
                // Reached for both cash kinds, and for both receipt kinds only when
                // CzyDrukowacKwotePrzyPokwitowaniu is set; otherwise the list has three columns
                // and takes the widths without an amount.
                KolumnaRaportu doWyplaty = new KolumnaKasowaPokwitowaniowa("DoWyplaty");
                doWyplaty.Format = "0.00";
                menKasowa.DodajKolumne(doWyplaty);
                doWyplaty.Czcionka.Bold = true;
            }

            // Podpis
            KolumnaRaportu podpis = new KolumnaKasowaPokwitowaniowa("Podpis");
            menKasowa.DodajKolumne(podpis);

            // marginesy i szerokosc
            UstawSzerokoscIMarginesKolumn(menKasowa, warunkiWydruku);

            // DajRaportPodsumowanie configures this same rptKasowa and overwrites Tag, so printing
            // sees only the manager from the most recent call; rptKasowa_StartSection reads it
            // back from here.
            rptKasowa.Tag = menKasowa;

            return rptKasowa;
        }

        public C1Report DajRaportPodsumowanie(WydrukListyPlacWarunki warunkiWydruku)
        {
            // Only the two cash and two receipt kinds are accepted; any other kind throws before
            // the report is touched.
            if (warunkiWydruku.RodzajWydruku != RodzajWydrukuEnum.PojedynczaKasowa
                && warunkiWydruku.RodzajWydruku != RodzajWydrukuEnum.SkumulowanaKasowa
                && warunkiWydruku.RodzajWydruku != RodzajWydrukuEnum.PojedynczaPokwitowaniowa
                && warunkiWydruku.RodzajWydruku != RodzajWydrukuEnum.SkumulowanaPokwitowaniowa)
            {
                throw new ArgumentException("warunkiWydruku - rodzaj wydruku rożny od: PojedynczaKasowa i SkumulowanaKasowa");
            }

            // The summary variant has no Lp column and always includes the amount, so its three
            // columns take the SzerokosciKolumnSuma widths.
            MenedzerKolumnRaportu menKasowa = new MenedzerKolumnRaportu(PoleMenedzerKasa);

            // Nazwisko i imiona
            KolumnaRaportu nazwiskoImiona = new KolumnaKasowaPokwitowaniowa("NazwiskoImiona");
            menKasowa.DodajKolumne(nazwiskoImiona);

            // Kwota do wyplaty
            KolumnaRaportu doWyplaty = new KolumnaKasowaPokwitowaniowa("DoWyplaty");
            doWyplaty.Format = "0.00";
            menKasowa.DodajKolumne(doWyplaty);
            doWyplaty.Czcionka.Bold = true;

            // Podpis
            KolumnaRaportu podpis = new KolumnaKasowaPokwitowaniowa("Podpis");
            menKasowa.DodajKolumne(podpis);

            // marginesy i szerokosc
            UstawSzerokoscIMarginesKolumn(menKasowa, warunkiWydruku);

            rptKasowa.Tag = menKasowa;

            return rptKasowa;
        }

        /// <summary>
        /// Builds the column headings with fixed captions, using the same amount condition as
        /// DajRaport, so headings and detail columns get the same count and widths.
        /// </summary>
        public C1Report DajRaportNaglowek(WydrukListyPlacWarunki warunkiWydruku)
        {
            MenedzerKolumnRaportu menKasowa = new MenedzerKolumnRaportu(PoleMenedzerKasaNaglowek);

            // LP
            KolumnaRaportu lp = new KolumnaStala("Lp", "Lp");
            menKasowa.DodajKolumne(lp);

            // Nazwisko i imiona
            KolumnaRaportu nazwiskoImiona = new KolumnaStala("NazwiskoImiona", "Nazwisko i imiona");
            menKasowa.DodajKolumne(nazwiskoImiona);

            // Kwota do wyplaty
            if (warunkiWydruku.RodzajWydruku == RodzajWydrukuEnum.PojedynczaKasowa
                || warunkiWydruku.RodzajWydruku == RodzajWydrukuEnum.SkumulowanaKasowa
                || ((warunkiWydruku.RodzajWydruku == RodzajWydrukuEnum.PojedynczaPokwitowaniowa
                || warunkiWydruku.RodzajWydruku == RodzajWydrukuEnum.SkumulowanaPokwitowaniowa)
                && warunkiWydruku.CzyDrukowacKwotePrzyPokwitowaniu))
            {
                KolumnaRaportu doWyplaty = new KolumnaStala("DoWyplaty", "Do wyplaty");
                // The 0.00 format also marks this as the amount column for the Any check in
                // UstawSzerokoscIMarginesKolumn.
                doWyplaty.Format = "0.00";
                menKasowa.DodajKolumne(doWyplaty);
            }

            // Podpis
            KolumnaRaportu podpis = new KolumnaStala("Podpis", "Podpis");
            menKasowa.DodajKolumne(podpis);

            // marginesy i szerokosc
            UstawSzerokoscIMarginesKolumn(menKasowa, warunkiWydruku);

            rptKasowaNaglowek.Tag = menKasowa;

            return rptKasowaNaglowek;
        }

        /// <summary>
        /// Width tables by column position; each one adds up to 100. SzerokosciKolumnPokwitowanie
        /// is the same array as SzerokosciKolumn.
        /// </summary>
        private static readonly int[] SzerokosciKolumn = new[] { 8, 47, 15, 30 };
        private static readonly int[] SzerokosciKolumnSuma = new[] { 55, 15, 30 };
        private static readonly int[] SzerokosciKolumnPokwitowanie = SzerokosciKolumn;
        private static readonly int[] SzerokosciKolumnPokwitowanieBezKwoty = new[] { 8, 62, 30 };

        private void UstawSzerokoscIMarginesKolumn(MenedzerKolumnRaportu menedzer, WydrukListyPlacWarunki warunkiWydruku)
        {
            // Widths are assigned by index, so the chosen table must have as many entries as there
            // are columns.
            KolumnaRaportu[] kolumny = menedzer.Kolumny.ToArray();
            int[] szerokosciKolumn;

            if (warunkiWydruku.RodzajWydruku == RodzajWydrukuEnum.PojedynczaKasowa
                || warunkiWydruku.RodzajWydruku == RodzajWydrukuEnum.SkumulowanaKasowa)
            {
                // In cash mode, three columns means the summary layout (name, amount, signature)
                // and four means the full list.
                if (kolumny.Length == 3)
                {
                    szerokosciKolumn = SzerokosciKolumnSuma;
                }
                else
                {
                    szerokosciKolumn = SzerokosciKolumn;
                }
            }
            else
            {
                // The Format check catches the receipt-mode summary: its three columns include the
                // amount even when the flag is off, so it gets {55,15,30} instead of {8,62,30}.
                if (warunkiWydruku.CzyDrukowacKwotePrzyPokwitowaniu || kolumny.Any(k => k.Format == "0.00"))
                {
                    if (kolumny.Length == 3)
                    {
                        szerokosciKolumn = SzerokosciKolumnSuma;
                    }
                    else
                    {
                        szerokosciKolumn = SzerokosciKolumnPokwitowanie;
                    }
                }
                else
                {
                    // Receipt list without an amount: Lp, name and signature get 8, 62 and 30.
                    szerokosciKolumn = SzerokosciKolumnPokwitowanieBezKwoty;
                }
            }

            for (int i = 0; i < kolumny.Length; i++)
            {
                kolumny[i].MarginesLewo = MarginesKolumn;
                kolumny[i].MarginesPrawo = MarginesKolumn;
                kolumny[i].StylKolumny.Width = szerokosciKolumn[i];
            }
        }

        #region class KolumnaKasowaPokwitowaniowa

        /// <summary>
        /// Detail cell with an empty heading; each row's data source is cast to WierszListaKasowa.
        /// </summary>
        private class KolumnaKasowaPokwitowaniowa : KolumnaStala
        {
            public KolumnaKasowaPokwitowaniowa(string nazwaKolumny)
                : base(nazwaKolumny, "")
            {
            }


            public override void WypelnijWartosc(object zrodloDanych)
            {
                WierszListaKasowa wiersz = (WierszListaKasowa)zrodloDanych;

                // Declaration rows carry text only in the name column; every other cell is
                // blanked.
                if (wiersz.CzyOswiadczenie && poleWartosci.Name != "NazwiskoImiona")
                {
                    poleWartosci.Text = string.Empty;
                }
                else
                {
                    switch (poleWartosci.Name)
                    {
                        case "Lp":
                            poleWartosci.Text = wiersz.Lp.ToString();
                            break;

                        case "NazwiskoImiona":
                            poleWartosci.Text = wiersz.NazwiskoImiona;
                            if (wiersz.CzyOswiadczenie)
                            {
                                // Margin and font are set in both branches because this one field
                                // is written for every row, so a declaration's indent and smaller
                                // font would otherwise carry over to the next ordinary row.
                                poleWartosci.MarginLeft = MarginesKolumn + WciecieOswiadczenia;
                                poleWartosci.Font.Size = poleWartosci.ParentReport.Font.Size*WielkoscCzcionkiOswiadczenia;
                            }
                            else
                            {
                                poleWartosci.MarginLeft = MarginesKolumn;
                                poleWartosci.Font.Size = poleWartosci.ParentReport.Font.Size;
                            }
                            break;

                        case "DoWyplaty":
                            poleWartosci.Text = wiersz.DoWyplaty.ToString("0.00");
                            break;

                        case "Podpis":
                            // The signature cell stays empty when DoWyplaty equals Gotowka;
                            // otherwise it prints a notice in the signature space.
                            if (wiersz.DoWyplaty == wiersz.Gotowka)
                            {
                                poleWartosci.Text = "";
                            }
                            else
                            {
                                poleWartosci.Text = "Błąd obliczeń";
                            }
                            break;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// On each detail row the underline is shown by default and hidden when the next row is a
        /// declaration, so the declaration stays joined to the row above it. The last row always
        /// keeps its line.
        /// </summary>
        private void rptKasowa_StartSection(object sender, ReportEventArgs e)
        {
            if (e.Section == SectionTypeEnum.Detail)
            {
                C1Report raport = (C1Report) sender;
                MenedzerKolumnRaportu menKasowa = (MenedzerKolumnRaportu) raport.Tag;

                Field linia = PoleLiniaPodkreslenia(raport);
                linia.Visible = true;
                // The next row is read only when one exists; with 5 rows the lookup is skipped at
                // index 4.
                if (menKasowa.BiezacyIndexWiersza != menKasowa.LiczbaWszystkichWierszy - 1)
                {
                    WierszListaKasowa kolejny = (WierszListaKasowa) menKasowa.DajDaneDlaWiersza(menKasowa.BiezacyIndexWiersza + 1);

                    if (kolejny.CzyOswiadczenie)
                    {
                        linia.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// pole z tabela raportu glownego, na ktorej bedzie pracowac menedzer kolumn raportu kasowego
        /// </summary>
        private Field PoleMenedzerKasa
        {
            // Looked up by name in the layout loaded from resources, on every access.
            get { return (rptKasowa.Fields["menKasowa"]); }
        }

        /// <summary>
        /// pole z tabela raportu naglowkowego, na ktorej bedzie pracowac menedzer kolumn raportu kasowego
        /// </summary>
        private Field PoleMenedzerKasaNaglowek
        {
            get { return (rptKasowaNaglowek.Fields["menKasowaNaglowek"]); }
        }

        private Field PoleLiniaPodkreslenia(C1Report raport)
        {
            return (raport.Fields["lnPodkreslenie"]);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Loads both layouts from the form's resources; only rptKasowa gets a StartSection
        /// handler, so the heading report has no per-row logic.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RptDodKasowa));
            this.label1 = new Label();
            this.rptKasowa = new C1Report();
            this.rptKasowaNaglowek = new C1Report();
            ((ISupportInitialize)(this.rptKasowa)).BeginInit();
            ((ISupportInitialize)(this.rptKasowaNaglowek)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(173, 52);
            this.label1.Name = "label1";
            this.label1.Size = new Size(94, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Kontener raportów";
            // 
            // rptKasowa
            // 
            this.rptKasowa.ReportDefinition = resources.GetString("rptKasowa.ReportDefinition");
            this.rptKasowa.ReportName = "rptKasowa";
            this.rptKasowa.StartSection += new ReportEventHandler(this.rptKasowa_StartSection);
            // 
            // rptKasowaNaglowek
            // 
            this.rptKasowaNaglowek.ReportDefinition = resources.GetString("rptKasowaNaglowek.ReportDefinition");
            this.rptKasowaNaglowek.ReportName = "rptKasowaNaglowek";
            // 
            // RptDodKasowa
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(548, 159);
            this.Controls.Add(this.label1);
            this.Name = "RptDodKasowa";
            this.Text = "RptDodKasowa";
            ((ISupportInitialize)(this.rptKasowa)).EndInit();
            ((ISupportInitialize)(this.rptKasowaNaglowek)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
