/*
 * Prints the payroll list's components report. PokazRaport builds the column layouts through
 * PrzygotujKolumny, binds the dataset tables and hands four C1 reports to a print window, which it
 * shows only if the window was not cancelled. At print time, three event handlers share the fields
 * sumaOgolem, menSumyDetale, menSumaOgolem and ds. They add up the grand total of the
 * per-component sums subreport and switch the page header from component captions to sum captions
 * once the detail footer starts. The private properties fetch named fields from the report
 * definitions loaded by InitializeComponent, so they are usable only after it has run.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Report;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.KP.ListaPlac.Rejestr;

namespace Infra.KP.ListaPlac.Wydruki
{
    public partial class RptWybraneSkladniki : Form
    {
        public RptWybraneSkladniki(Uprawnienia upr)
        {
            InitializeComponent();
            // This subscription has to follow InitializeComponent, because PolePodraportSumy looks
            // up the subreport field inside rptDetale's loaded definition. The permissions object
            // is kept only to be passed on to the print window.
            this.PolePodraportSumy.Subreport.StartSection += rptSumy_StartSecion;
            this.upr = upr;
        }

        /// <summary>
        /// Builds six column managers, each bound to a field of the report definitions. These are
        /// the detail rows, their header captions, their column numbers, the sums rows, two sets of
        /// sums captions, and the grand total row. Header and number managers reuse the detail
        /// column keys, and SynchronizujKolumnyWgManagera is called only after all of their columns
        /// have been added.
        /// </summary>
        private void PrzygotujKolumny(DSKPLpSzablonEdycja ds)
        {
            MenedzerKolumnRaportu menDetale = new MenedzerKolumnRaportu(this.PoleMenedzerDetale);

            KolumnaRaportu kolLP = new KolumnaLP("lp", menDetale);
            // Detail widths are percentages: 5 + 5 + 20 + 20 + 15 + 7 + 18 + 10 add up to 100.
            kolLP.StylKolumny.Width = 5;
            kolLP.StylKolumny.SizeType = SizeType.Percent;
            menDetale.DodajKolumne(kolLP);

            KolumnaRaportu kolNrEwid = new KolumnaWyliczana("nrEwid", ds.KPWyplatySkladniki.NrEwidColumn.ColumnName);
            kolNrEwid.StylKolumny.Width = 5;
            kolNrEwid.StylKolumny.SizeType = SizeType.Percent;
            menDetale.DodajKolumne(kolNrEwid);

            KolumnaRaportu kolNazKp = new KolumnaWyliczana("nazwiskoImie", ds.KPWyplatySkladniki.XKOPNazwiskoImieColumn.ColumnName);
            kolNazKp.StylKolumny.Width = 20;
            kolNazKp.StylKolumny.SizeType = SizeType.Percent;
            menDetale.DodajKolumne(kolNazKp);

            // The code and short name of the component come from the row itself, through the
            // nested class at the end of this file, rather than from a single dataset column.
            KolumnaRaportu kolKodINazwa = new KolumnaKodINazwaSkladnika("kodSkl");
            kolKodINazwa.StylKolumny.Width = 20;
            kolKodINazwa.StylKolumny.SizeType = SizeType.Percent;
            menDetale.DodajKolumne(kolKodINazwa);

            KolumnaRaportu kolWartLP = new KolumnaWyliczana("wartoscLP", ds.KPWyplatySkladniki.WartoscLPColumn.ColumnName);
            // Thousands grouping with two to four decimals: 1234.5 prints as 1,234.50 and 12.34567
            // as 12.3457, with separators following the current culture.
            kolWartLP.Format = "#,0.00##";
            kolWartLP.StylKolumny.Width = 15;
            kolWartLP.StylKolumny.SizeType = SizeType.Percent;
            menDetale.DodajKolumne(kolWartLP);

            KolumnaRaportu kolWalutaEwid = new KolumnaWyliczana("walutaEwid", ds.KPWyplatySkladniki.SyWalutyColumn.ColumnName);
            kolWalutaEwid.StylKolumny.Width = 7;
            kolWalutaEwid.StylKolumny.SizeType = SizeType.Percent;
            menDetale.DodajKolumne(kolWalutaEwid);

            KolumnaRaportu kolKsTec = new KolumnaWyliczana("kontoStanowKosz", ds.KPWyplatySkladniki.IndeksKRozwColumn.ColumnName);
            kolKsTec.StylKolumny.Width = 18;
            kolKsTec.StylKolumny.SizeType = SizeType.Percent;
            menDetale.DodajKolumne(kolKsTec);

            KolumnaRaportu kolRokKwMcNal = new KolumnaWyliczana("rokKwMcNal", ds.KPWyplatySkladniki.ExprRokKwMcNalColumn.ColumnName);
            kolRokKwMcNal.StylKolumny.Width = 10;
            kolRokKwMcNal.StylKolumny.SizeType = SizeType.Percent;
            menDetale.DodajKolumne(kolRokKwMcNal);

            foreach (KolumnaRaportu kol in menDetale.Kolumny)
            {
                kol.MarginesLewo = 50;
                kol.MarginesPrawo = 50;
            }

            MenedzerKolumnRaportu menNaglSkladn = new MenedzerKolumnRaportu(this.PoleMenedzerNaglowkiSkladniki);

            // Captions only: no widths are set here, and the keys match the detail keys above.
            KolumnaRaportu kolNaglLP = new KolumnaStala("Lp", "Lp");
            menNaglSkladn.DodajKolumne(kolNaglLP);
            KolumnaRaportu kolNaglNrEwid = new KolumnaStala("nrEwid", "Nr ewid");
            menNaglSkladn.DodajKolumne(kolNaglNrEwid);
            KolumnaRaportu kolNaglNazKp = new KolumnaStala("nazwiskoImie", "Nazwisko i imię");
            menNaglSkladn.DodajKolumne(kolNaglNazKp);
            KolumnaRaportu kolNaglKodINaz = new KolumnaStala("kodSkl", "Kod i nazwa składnika");
            menNaglSkladn.DodajKolumne(kolNaglKodINaz);
            KolumnaRaportu kolNaglWartLP = new KolumnaStala("wartoscLP", "Wartość");
            menNaglSkladn.DodajKolumne(kolNaglWartLP);
            KolumnaRaportu kolNaglWaluta = new KolumnaStala("walutaEwid", "Waluta ewid.");
            menNaglSkladn.DodajKolumne(kolNaglWaluta);
            KolumnaRaportu kolKontoKosz = new KolumnaStala("kontoStanowKosz", "Konto / stanow. kosztów");
            menNaglSkladn.DodajKolumne(kolKontoKosz);
            KolumnaRaportu kolNaglRokKwMc = new KolumnaStala("rokKwMcNal", "Rok / Kwartał / Mc należ.");
            menNaglSkladn.DodajKolumne(kolNaglRokKwMc);

            menNaglSkladn.SynchronizujKolumnyWgManagera(menDetale);

            foreach (KolumnaRaportu kol in menNaglSkladn.Kolumny)
            {
                kol.MarginesLewo = 50;
                kol.MarginesPrawo = 50;
            }

            MenedzerKolumnRaportu menNumery = new MenedzerKolumnRaportu(this.PoleMenedzerNumery);

            // Prints the column numbers 1 to 8, one under each detail column, with the same keys
            // as the detail and caption columns.
            KolumnaRaportu kolNr1 = new KolumnaStala("Lp", "1");
            menNumery.DodajKolumne(kolNr1);
            KolumnaRaportu kolNr2 = new KolumnaStala("nrEwid", "2");
            menNumery.DodajKolumne(kolNr2);
            KolumnaRaportu kolNr3 = new KolumnaStala("nazwiskoImie", "3");
            menNumery.DodajKolumne(kolNr3);
            KolumnaRaportu kolNr4 = new KolumnaStala("kodSkl", "4");
            menNumery.DodajKolumne(kolNr4);
            KolumnaRaportu kolNr5 = new KolumnaStala("wartoscLP", "5");
            menNumery.DodajKolumne(kolNr5);
            KolumnaRaportu kolNr6 = new KolumnaStala("walutaEwid", "6");
            menNumery.DodajKolumne(kolNr6);
            KolumnaRaportu kolNr7 = new KolumnaStala("kontoStanowKosz", "7");
            menNumery.DodajKolumne(kolNr7);
            KolumnaRaportu kolNr8 = new KolumnaStala("rokKwMcNal", "8");
            menNumery.DodajKolumne(kolNr8);

            menNumery.SynchronizujKolumnyWgManagera(menDetale);

            foreach (KolumnaRaportu kol in menNumery.Kolumny)
                kol.Wyrownanie = FieldAlignEnum.CenterMiddle;

            this.menSumyDetale = new MenedzerKolumnRaportu(this.PoleMenedzerSumy);

            // Sums rows take their widths from this manager: 15 + 70 + 15 = 100 percent.
            KolumnaRaportu kolSumaKod = new KolumnaWyliczana("kodSkl", ds.SumySkladnikow.KodSkPlColumn.ColumnName);
            kolSumaKod.StylKolumny.Width = 15;
            kolSumaKod.StylKolumny.SizeType = SizeType.Percent;
            this.menSumyDetale.DodajKolumne(kolSumaKod);

            KolumnaRaportu kolSumaNazwa = new KolumnaWyliczana("nazwaSkl", ds.SumySkladnikow.NazwaSkPlColumn.ColumnName);
            kolSumaNazwa.StylKolumny.Width = 70;
            kolSumaNazwa.StylKolumny.SizeType = SizeType.Percent;
            this.menSumyDetale.DodajKolumne(kolSumaNazwa);

            KolumnaRaportu kolSumaWartosc = new KolumnaWyliczana("wartosc", ds.SumySkladnikow.WartoscLPColumn.ColumnName);
            // Sums use the same number format as the detail values, so both columns read alike.
            kolSumaWartosc.Format = kolWartLP.Format;
            kolSumaWartosc.StylKolumny.Width = 15;
            kolSumaWartosc.StylKolumny.SizeType = SizeType.Percent;
            this.menSumyDetale.DodajKolumne(kolSumaWartosc);

            foreach (KolumnaRaportu kol in this.menSumyDetale.Kolumny)
            {
                kol.MarginesLewo = 50;
                kol.MarginesPrawo = 50;
            }


            // Captions for the sums block placed in the page headers report, used when that
            // subreport is made visible by rptDetale_StartSection.
            MenedzerKolumnRaportu menNaglSumy = new MenedzerKolumnRaportu(PoleMenedzerNaglowkiSumy);

            KolumnaRaportu kolNaglSumaKodSkladnika = new KolumnaStala("kodSkl", "Kod składnika");
            menNaglSumy.DodajKolumne(kolNaglSumaKodSkladnika);
            KolumnaRaportu kolNaglSumaNazwaSkladnika = new KolumnaStala("nazwaSkl", "Nazwa składnika");
            menNaglSumy.DodajKolumne(kolNaglSumaNazwaSkladnika);
            KolumnaRaportu kolNaglSumaWartosc = new KolumnaStala("wartosc", "Wartość");
            menNaglSumy.DodajKolumne(kolNaglSumaWartosc);

            menNaglSumy.SynchronizujKolumnyWgManagera(this.menSumyDetale);

            foreach (KolumnaRaportu kol in menNaglSumy.Kolumny)
            {
                kol.MarginesLewo = 50;
                kol.MarginesPrawo = 50;
            }

            // A second, identical set of sums captions, held in a field inside the sums subreport
            // itself.
            MenedzerKolumnRaportu menNaglSumyHead = new MenedzerKolumnRaportu(this.PoleMenedzerNaglowkiSumyHead);
            KolumnaRaportu kolNaglSumaKodSkladnika0 = new KolumnaStala("kodSkl", "Kod składnika");
            menNaglSumyHead.DodajKolumne(kolNaglSumaKodSkladnika0);
            KolumnaRaportu kolNaglSumaNazwaSkladnika0 = new KolumnaStala("nazwaSkl", "Nazwa składnika");
            menNaglSumyHead.DodajKolumne(kolNaglSumaNazwaSkladnika0);
            KolumnaRaportu kolNaglSumaWartosc0 = new KolumnaStala("wartosc", "Wartość");
            menNaglSumyHead.DodajKolumne(kolNaglSumaWartosc0);

            menNaglSumyHead.SynchronizujKolumnyWgManagera(this.menSumyDetale);

            foreach (KolumnaRaportu kol in menNaglSumyHead.Kolumny)
            {
                kol.MarginesLewo = 50;
                kol.MarginesPrawo = 50;
            }

            this.menSumaOgolem = new MenedzerKolumnRaportu(this.PoleMenedzerSumyOgolem);

            KolumnaRaportu kolSumaOgolem = new KolumnaStala("ogolem", "Razem składniki");
            // Reverse().Skip(1) drops the last sums column, so the label spans the other widths:
            // 15 + 70 = 85 percent. That leaves the total value exactly under the sums value
            // column.
            float suma = (from k in this.menSumyDetale.Kolumny.Reverse().Skip(1) select k.StylKolumny.Width).Sum();
            kolSumaOgolem.StylKolumny.SizeType = SizeType.Percent;
            kolSumaOgolem.StylKolumny.Width = suma;
            this.menSumaOgolem.DodajKolumne(kolSumaOgolem);
            // The starting text is 0 in the value format, printed as 0.00. rptSumy_StartSecion
            // replaces it with the real total when the sums footer starts.
            KolumnaRaportu kolSumaOgolem1 = new KolumnaStala("ogolem", 0.ToString(kolSumaWartosc.Format));
            kolSumaOgolem1.StylKolumny.SizeType = SizeType.Percent;
            // Takes the last sums column's width of 15, so label plus value again reach 100
            // percent.
            kolSumaOgolem1.StylKolumny.Width = this.menSumyDetale.Kolumny.Last().StylKolumny.Width;
            this.menSumaOgolem.DodajKolumne(kolSumaOgolem1);

            foreach (KolumnaRaportu kol in this.menSumaOgolem.Kolumny)
            {
                kol.MarginesLewo = 50;
                kol.MarginesPrawo = 50;
            }
        }

        public void PokazRaport(KPWyplatyRejestr listaPlac, DSKPLpSzablonEdycja ds, IWin32Window oknoRodzica)
        {
            this.ds = ds;
            this.PrzygotujKolumny(ds);

            // The year and list number are padded to four digits and the month to two, so month 3
            // prints as 03.
            this.PoleListaPlac.Text = string.Format("Lista płac: {0}/{1:0000}/{2:00}/{3:0000}", listaPlac.rejestrLP.Value, listaPlac.rokObrach.Value, listaPlac.mcObrach.Value, listaPlac.nrListy.Value);

            // This sorted source, by name, then record number, then component code, is what goes
            // to the print window below.
            BindingSource bs = new BindingSource(ds, ds.KPWyplatySkladniki.TableName);
            bs.Sort = ds.KPWyplatySkladniki.XKOPNazwiskoImieColumn.ColumnName + ", " + ds.KPWyplatySkladniki.NrEwidColumn.ColumnName + ", " + ds.KPWyplatySkladniki.KodSkPlColumn.ColumnName;

            // The detail report gets its own BindingSource over the same table, separate from bs.
            this.rptDetale.DataSource.Recordset = new BindingSource(ds, ds.KPWyplatySkladniki.TableName);

            string kodWzorca = "KP-LP-SKL";
            this.cntrlWydruk = new global::Wydruki.Prezentacja.FrmWydruk(oknoRodzica, this.upr, "NKP", kodWzorca, this.rptRaportWyboru, null, this.rptNaglowki, this.rptNumery, this.rptDetale, null, bs, null, new string[0]);

            // The print window is built first. Only if Anuluj is not set are the reports scaled,
            // the sums bound and the window shown.
            if (!this.cntrlWydruk.Anuluj)
            {
                SkalowanieRaportow skaluj = new SkalowanieRaportow();
                // Each report is scaled to 0.9, fonts and heights included, before any width
                // fitting. This lets DostusujSzerokoscDoRaportu work on the reduced sizes.
                skaluj.SkalujRaport(this.rptDetale, new ParametrySkalowania() { SkalowacPodraporty = true, WspolczynnikSkalowania = 0.9, SkalujCzcionke = true, SkalujWPionie = true });
                skaluj.SkalujRaport(this.rptNaglowki, new ParametrySkalowania() { SkalowacPodraporty = true, WspolczynnikSkalowania = 0.9, SkalujCzcionke = true, SkalujWPionie = true });
                skaluj.SkalujRaport(this.rptNumery, new ParametrySkalowania() { SkalowacPodraporty = true, WspolczynnikSkalowania = 0.9, SkalujCzcionke = true, SkalujWPionie = true });
                skaluj.DostusujSzerokoscDoRaportu(this.rptNaglowki, this.cntrlWydruk.RaportGlowny);
                skaluj.DostusujSzerokoscDoRaportu(this.rptNumery, this.cntrlWydruk.RaportGlowny);
                skaluj.DostusujSzerokoscDoRaportu(this.rptDetale, this.cntrlWydruk.RaportGlowny);
                skaluj.DostusujSzerokoscDoRaportu(this.rptRaportWyboru, this.cntrlWydruk.RaportGlowny);
                // Once the parts are fitted to the main report, the main report is fitted to the
                // page.
                skaluj.DostusujSzerokoscDoStrony(this.cntrlWydruk.RaportGlowny);

                // Component sums are bound in order of component code.
                BindingSource bsSumy = new BindingSource(ds, ds.SumySkladnikow.TableName);
                bsSumy.Sort = ds.SumySkladnikow.KodSkPlColumn.ColumnName;
                this.PolePodraportSumy.Subreport.DataSource.Recordset = bsSumy;

                // The handler is attached to the main report of this window, so each render starts
                // with a zero total and the component captions showing.
                this.cntrlWydruk.RaportGlowny.StartReport += RaportGlowny_StartReport;

                this.cntrlWydruk.ShowDialog(oknoRodzica);
            }
        }

        private void RaportGlowny_StartReport(object sender, EventArgs e)
        {
            // Resetting here keeps a repeated render from adding onto the previous total. It also
            // undoes the header switch made by rptDetale_StartSection.
            this.sumaOgolem = 0;
            this.PolePodraportNaglowkiSkladniki.Visible = true;
            this.PolePodraportNaglowkiSumy.Visible = false;
        }

        private void rptDetale_StartSection(object sender, ReportEventArgs e)
        {
            // From the detail footer on, the page header shows the sums captions instead of the
            // component captions. Column numbers are also turned off for the pages that follow.
            if (e.Section == SectionTypeEnum.Footer)
            {
                PolePodraportNaglowkiSkladniki.Visible = false;
                PolePodraportNaglowkiSumy.Visible = true;

                this.cntrlWydruk.ParamDrukNumeryKolumnStrN = false;
            }
        }

        private void rptSumy_StartSecion(object sender, ReportEventArgs e)
        {
            // Each sums detail row adds its value to sumaOgolem. The cast to decimal needs a
            // non-null value in the row.
            if (e.Section == SectionTypeEnum.Detail)
            {
                // The current row is read through the sums column manager, which must hold a
                // DataRowView for the row being printed.
                System.Data.DataRowView bs = (System.Data.DataRowView)this.menSumyDetale.BiezaceDaneWiersza;
                decimal wartosc = (decimal)bs[ds.SumySkladnikow.WartoscLPColumn.ColumnName];
                this.sumaOgolem += wartosc;
            }
            else if (e.Section == SectionTypeEnum.Footer)
            {
                // Only the last column of the total row is overwritten, which is the value column
                // added in PrzygotujKolumny. For example, sums of 100 and 23.5 print as 123.50.
                KolumnaStala kol = (KolumnaStala)this.menSumaOgolem.Kolumny.Last();
                kol.Tresc = this.sumaOgolem.ToString("#,0.00##");
            }
        }

        /// <summary>
        /// The sums subreport field sits in the detail report. Its subreport holds the sums rows,
        /// the total row and its own caption row.
        /// </summary>
        private C1.Win.C1Report.Field PolePodraportSumy
        {
            get
            {
                return this.rptDetale.Fields["rptSumy"];
            }
        }

        private C1.Win.C1Report.Field PoleMenedzerDetale
        {
            get
            {
                return this.rptDetale.Fields["menDetale"];
            }
        }

        /// <summary>
        /// The name menDetale is looked up in the sums subreport's fields, so this is a different
        /// field from PoleMenedzerDetale.
        /// </summary>
        private C1.Win.C1Report.Field PoleMenedzerSumy
        {
            get
            {
                return this.PolePodraportSumy.Subreport.Fields["menDetale"];
            }
        }

        private C1.Win.C1Report.Field PoleMenedzerSumyOgolem
        {
            get
            {
                return this.PolePodraportSumy.Subreport.Fields["menSumaOgolem"];
            }
        }

        /// <summary>
        /// This subreport and PolePodraportNaglowkiSumy share the headers report. Their Visible
        /// flags are switched by RaportGlowny_StartReport and rptDetale_StartSection.
        /// </summary>
        private C1.Win.C1Report.Field PolePodraportNaglowkiSkladniki
        {
            get
            {
                return this.rptNaglowki.Fields["rptNaglowkiSkladniki"];
            }
        }

        private C1.Win.C1Report.Field PolePodraportNaglowkiSumy
        {
            get
            {
                return this.rptNaglowki.Fields["rptNaglowkiSumy"];
            }
        }


        /// <summary>
        /// Both caption subreports use a field named menNaglowki, each looked up in its own
        /// subreport.
        /// </summary>
        private C1.Win.C1Report.Field PoleMenedzerNaglowkiSkladniki
        {
            get
            {
                return this.PolePodraportNaglowkiSkladniki.Subreport.Fields["menNaglowki"];
            }
        }

        private C1.Win.C1Report.Field PoleMenedzerNaglowkiSumy
        {
            get
            {
                return this.PolePodraportNaglowkiSumy.Subreport.Fields["menNaglowki"];
            }
        }

        private C1.Win.C1Report.Field PoleMenedzerNaglowkiSumyHead
        {
            get
            {
                return this.PolePodraportSumy.Subreport.Fields["menNaglowkiSumyHead"];
            }
        }

        private C1.Win.C1Report.Field PoleMenedzerNumery
        {
            get
            {
                return this.rptNumery.Fields["menNumery"];
            }
        }

        /// <summary>
        /// Text field showing the payroll list identifier, filled in PokazRaport.
        /// </summary>
        private C1.Win.C1Report.Field PoleListaPlac
        {
            get
            {
                return this.rptRaportWyboru.Fields["txtListaPlac"];
            }
        }

        /// <summary>
        /// A detail column whose text is built per row instead of by an expression. The base gets
        /// an empty expression, and Calculated is switched off.
        /// </summary>
        class KolumnaKodINazwaSkladnika : KolumnaWyliczana
        {
            public KolumnaKodINazwaSkladnika(string nazwaKolumny)
                : base(nazwaKolumny, "")
            {
                this.poleWartosci.Calculated = false;
            }

            /// <summary>
            /// The text becomes the component code and short name, joined by a space. When the
            /// source row is not a KPWyplatySkladnikiRow, the cast gives null and the text is left
            /// as it was.
            /// </summary>
            public override void WypelnijWartosc(object zrodloDanych)
            {
                DSKPLpSzablonEdycja.KPWyplatySkladnikiRow skladnik = (((System.Data.DataRowView)zrodloDanych).Row as DSKPLpSzablonEdycja.KPWyplatySkladnikiRow);

                if (skladnik != null)
                {
                    this.poleWartosci.Text = skladnik.KodSkPl + " " + skladnik.XSlSkPlNazwaSkr;
                }
            }
        }
    }
}
