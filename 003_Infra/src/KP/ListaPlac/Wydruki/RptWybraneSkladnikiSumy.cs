/*
 * Prints payroll component totals for one payroll list, either per component or per component and
 * account. PokazRaport stores the dataset, builds the column layout with PrzygotujKolumny, binds a
 * sorted BindingSource to the designer's detail report, and passes the four designer reports to
 * FrmWydruk. Only if printing is not cancelled does it hook the main report's StartReport, scale
 * and fit the reports, and show the window modally. During rendering, RaportGlowny_StartReport
 * zeroes sumaOgolem, each detail section adds its row value to it, and the footer writes the total
 * into the last column of the grand-total row.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using C1.Win.C1Report;
using Infra;
using Infra.Narzedzia;
using Infra.Bezpieczenstwo;
using Wydruki;
using Wydruki.Prezentacja;
using Infra.XInfra;
using Infra.Formy;
using Infra.KP.ListaPlac.Rejestr;
using Infra.Obliczenia;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.ListaPlac.Wydruki
{
    public partial class RptWybraneSkladnikiSumy : Form
    {
        /// <summary>
        /// Kontrolka wydruku
        /// </summary>
        private FrmWydruk cntrlWydruk;
        
        private Uprawnienia upr;

        /// <summary>
        /// Both managers are kept in fields because the section handler reads the current row
        /// through menDetale and writes the total into menSumaOgolem.
        /// </summary>
        private MenedzerKolumnRaportu menDetale = null;
        private MenedzerKolumnRaportu menSumaOgolem = null;
        private DSKPLpSzablonEdycja ds = null;

        /// <summary>
        /// Running total of the detail values; it is only meaningful between a StartReport reset
        /// and the footer section.
        /// </summary>
        private decimal sumaOgolem = 0;

        /// <summary>
        /// Konstruktor raportu <c>RptWybraneSkladnikiSumy</c>
        /// </summary>
        /// <param name="upr">
        /// Taki sam, jak przekazywany do <c>FrmWydruk</c>, służy do tego, by móc wysłać
        /// wydruk do Dokumentów Księgowych ew. do zatwierdzenia.
        /// </param>
        public RptWybraneSkladnikiSumy(Uprawnienia upr)
        {
            InitializeComponent();
            this.upr = upr;
        }


        /// <summary>
        /// Builds four parallel column sets: detail values, column captions, column numbers and a
        /// grand-total row. Each column set uses the same keys (kodSkl, nazwaSkl, indeksK, wartosc)
        /// so the caption and number columns can be matched to the detail columns.
        /// </summary>
        private void PrzygotujKolumny(Char poziomSumy, DSKPLpSzablonEdycja ds)
        {
            menDetale = new MenedzerKolumnRaportu(PoleMenedzerDetale);

            KolumnaRaportu kRapKodSkPl = new KolumnaWyliczana("kodSkl", ds.SumySkladnikow.KodSkPlColumn.ColumnName);
            kRapKodSkPl.StylKolumny.Width = 15;
            kRapKodSkPl.StylKolumny.SizeType = System.Windows.Forms.SizeType.Percent;
            this.menDetale.DodajKolumne(kRapKodSkPl);

            // The percentage widths total 100 in both layouts: 15 + 70 + 15 for 'S', and 15 + 35 +
            // 35 + 15 otherwise, where the name column shares its space with the account index.
            if (poziomSumy == 'S')
            {
                KolumnaRaportu kRapNazwaSkPl = new KolumnaWyliczana("nazwaSkl", ds.SumySkladnikow.NazwaSkPlColumn.ColumnName);
                kRapNazwaSkPl.StylKolumny.Width = 70;
                kRapNazwaSkPl.StylKolumny.SizeType = System.Windows.Forms.SizeType.Percent;
                this.menDetale.DodajKolumne(kRapNazwaSkPl);
            }
            else
            {
                KolumnaRaportu kRapNazwaSkPl = new KolumnaWyliczana("nazwaSkl", ds.SumySkladnikow.NazwaSkPlColumn.ColumnName);
                kRapNazwaSkPl.StylKolumny.Width = 35;
                kRapNazwaSkPl.StylKolumny.SizeType = System.Windows.Forms.SizeType.Percent;
                this.menDetale.DodajKolumne(kRapNazwaSkPl);

                KolumnaRaportu kRapIndeksK = new KolumnaWyliczana("indeksK", ds.SumySkladnikowNaKonta.IndeksKRozwColumn.ColumnName);
                kRapIndeksK.StylKolumny.Width = 35;
                kRapIndeksK.StylKolumny.SizeType = System.Windows.Forms.SizeType.Percent;
                this.menDetale.DodajKolumne(kRapIndeksK);
            }

            KolumnaRaportu kRapWartosc = new KolumnaWyliczana("wartosc", ds.SumySkladnikow.WartoscLPColumn.ColumnName);
            kRapWartosc.StylKolumny.Width = 15;
            kRapWartosc.StylKolumny.SizeType = System.Windows.Forms.SizeType.Percent;
            // Shows at least two and at most four decimals, so 1234.5 prints with two decimals and
            // 1234.56789 rounds to 1234.5679, with separators from the current culture.
            kRapWartosc.Format = "#,0.00##";
            this.menDetale.DodajKolumne(kRapWartosc);

            foreach (KolumnaRaportu kol in this.menDetale.Kolumny)
            {
                kol.MarginesLewo = 50;
                kol.MarginesPrawo = 50;
            }

            MenedzerKolumnRaportu menNaglowki = new MenedzerKolumnRaportu(this.PoleMenedzerNaglowki);

            KolumnaRaportu kRapNagKodSkPl = new KolumnaStala("kodSkl", "Kod składnika");
            menNaglowki.DodajKolumne(kRapNagKodSkPl);

            if (poziomSumy == 'S')
            {
                KolumnaRaportu kRapNagNazwaSkPl = new KolumnaStala("nazwaSkl", "Nazwa składnika");
                menNaglowki.DodajKolumne(kRapNagNazwaSkPl);
            }
            else
            {
                KolumnaRaportu kRapNagNazwaSkPl = new KolumnaStala("nazwaSkl", "Nazwa składnika");
                menNaglowki.DodajKolumne(kRapNagNazwaSkPl);

                KolumnaRaportu kRapNagIndeksK = new KolumnaStala("indeksK", "Konto/Stanow/MPK/Zlec");
                menNaglowki.DodajKolumne(kRapNagIndeksK);
            }

            KolumnaRaportu kRapNagWartosc = new KolumnaStala("wartosc", "Wartość");
            menNaglowki.DodajKolumne(kRapNagWartosc);

            // Caption columns are given no widths of their own; they take their layout from
            // menDetale here, before the margins are applied.
            menNaglowki.SynchronizujKolumnyWgManagera(this.menDetale);
            foreach (KolumnaRaportu kol in menNaglowki.Kolumny)
            {
                kol.MarginesLewo = 50;
                kol.MarginesPrawo = 50;
            }

            MenedzerKolumnRaportu menNumery = new MenedzerKolumnRaportu(this.PoleMenedzerNumery);

            // Each number label is the column count plus one at the moment it is created, so the
            // columns are numbered in the order they are added, for example 1 to 3 for 'S' and 1
            // to 4 otherwise.
            KolumnaRaportu kRapNumKodSkPl = new KolumnaStala("kodSkl", (menNumery.LiczbaKolumn + 1).ToString());
            menNumery.DodajKolumne(kRapNumKodSkPl);

            if (poziomSumy == 'S')
            {
                KolumnaRaportu kRapNumNazwaSkPl = new KolumnaStala("nazwaSkl", (menNumery.LiczbaKolumn + 1).ToString());
                menNumery.DodajKolumne(kRapNumNazwaSkPl);
            }
            else
            {
                KolumnaRaportu kRapNumNazwaSkPl = new KolumnaStala("nazwaSkl", (menNumery.LiczbaKolumn + 1).ToString());
                menNumery.DodajKolumne(kRapNumNazwaSkPl);

                KolumnaRaportu kRapNumIndeksK = new KolumnaStala("indeksK", (menNumery.LiczbaKolumn + 1).ToString());
                menNumery.DodajKolumne(kRapNumIndeksK);
            }

            KolumnaRaportu kRapNumWartosc = new KolumnaStala("wartosc", (menNumery.LiczbaKolumn + 1).ToString());
            menNumery.DodajKolumne(kRapNumWartosc);

            menNumery.SynchronizujKolumnyWgManagera(this.menDetale);
            foreach (KolumnaRaportu kol in menNumery.Kolumny)
            {
                kol.Wyrownanie = FieldAlignEnum.CenterBottom;
            }

            menSumaOgolem = new MenedzerKolumnRaportu(this.PoleMenedzerSumaOgolem);
            KolumnaRaportu kRapSumaOgolemNaglowek = new KolumnaStala("ogolem", "Razem składniki");
            // Sums the widths of all detail columns except the last (value) column, so the "Razem
            // składniki" caption spans 15 + 70 = 85 or 15 + 35 + 35 = 85 percent and the total
            // sits under the value column.
            double szer = this.menDetale.Kolumny.Reverse().Skip(1).Sum(k => k.StylKolumny.Width);
            kRapSumaOgolemNaglowek.StylKolumny.SizeType = System.Windows.Forms.SizeType.Percent;
            kRapSumaOgolemNaglowek.StylKolumny.Width = (float)szer;
            menSumaOgolem.DodajKolumne(kRapSumaOgolemNaglowek);

            // Starts with a formatted zero; the footer branch of rptDetale_StartSection replaces
            // this text with the accumulated total.
            KolumnaRaportu kRapSumaOgolem = new KolumnaStala("ogolem", (0).ToString("#,0.00##"));
            kRapSumaOgolem.StylKolumny.SizeType = System.Windows.Forms.SizeType.Percent;
            kRapSumaOgolem.StylKolumny.Width = (float)this.menDetale.Kolumny.Last().StylKolumny.Width;
            menSumaOgolem.DodajKolumne(kRapSumaOgolem);

            foreach (KolumnaRaportu kol in menSumaOgolem.Kolumny)
            {
                kol.MarginesLewo = 50;
                kol.MarginesPrawo = 50;
            }
        }

        /// <summary>
        /// Metoda wywołująca okno prezentacji wydruku
        /// </summary>
        /// <param name="listaPlac">Rekord LP</param>
        /// <param name="ds">Tablice z danymi</param>
        /// <param name="poziomSumy">
        /// Jeżeli jest to wielka litera "S", to wyświetlane są sumy składników płacowych. W przeciwnym
        /// razie wyświetlane są sumy składników podzielone na podstawie przypisanych im kont.
        /// </param>
        /// <param name="oknoRodzica">
        /// Obiekt reprezentujący okno (bezpośredniego) rodzica, dla którego wydruk jest wyświetlany modalnie.
        /// </param>
        public void PokazRaport(Infra.KP.Dziedzinowa.KPWyplatyRejestr listaPlac,
            Infra.KP.ListaPlac.Rejestr.DSKPLpSzablonEdycja ds, Char poziomSumy, IWin32Window oknoRodzica)
        {
            // Must be stored before rendering, because the detail handler uses ds to look up the
            // value column name.
            this.ds = ds;
            PrzygotujKolumny(poziomSumy, ds);

            PoleListaPlac.Text =
                string.Format("Lista płac: {0}/{1:0000}/{2:00}/{3:0000}", listaPlac.rejestrLP.Value, listaPlac.rokObrach.Value,
                    listaPlac.mcObrach.Value, listaPlac.nrListy.Value);

            BindingSource bs;
            // With 'S' the rows are component totals sorted by component code; any other character
            // binds the per-account table sorted by code and then by account index.
            if (poziomSumy == 'S')
            {
                bs = new BindingSource(ds, ds.SumySkladnikow.TableName);
                bs.Sort = this.ds.SumySkladnikow.KodSkPlColumn.ColumnName;
            }
            else
            {
                bs = new BindingSource(ds, ds.SumySkladnikowNaKonta.TableName);
                bs.Sort =
                    ds.SumySkladnikowNaKonta.KodSkPlColumn.ColumnName + ", " +
                    ds.SumySkladnikowNaKonta.IndeksKRozwColumn.ColumnName;
            }

            rptDetale.DataSource.Recordset = bs;

            string nazwaTablKsiag = "KP-LP-SKL";

            // The same BindingSource is bound to rptDetale and passed to FrmWydruk.
            cntrlWydruk = new FrmWydruk(oknoRodzica, upr, "NKP", nazwaTablKsiag,
                                        rptRaportWyboru, null,
                                        rptNaglowki, rptNumery,
                                        rptDetale, null,
                                        bs, null);

            // On cancellation the print window is disposed at once and no event handler is
            // attached, so nothing is scaled or shown.
            if (cntrlWydruk.Anuluj)
            {
                cntrlWydruk.Dispose();
                return;
            }
            // Attached only after FrmWydruk is created, since RaportGlowny belongs to it; the
            // handler resets the total each time the main report starts.
            cntrlWydruk.RaportGlowny.StartReport += new EventHandler(RaportGlowny_StartReport);
            SkalowanieRaportow skalowanieRap = new SkalowanieRaportow();
            // The three component reports are scaled first, using identical parameters for each.
            skalowanieRap.SkalujRaport(this.rptDetale, new ParametrySkalowania() { SkalowacPodraporty = true, WspolczynnikSkalowania = 0.9, SkalujCzcionke = true, SkalujWPionie = true });
            skalowanieRap.SkalujRaport(this.rptNaglowki, new ParametrySkalowania() { SkalowacPodraporty = true, WspolczynnikSkalowania = 0.9, SkalujCzcionke = true, SkalujWPionie = true });
            skalowanieRap.SkalujRaport(this.rptNumery, new ParametrySkalowania() { SkalowacPodraporty = true, WspolczynnikSkalowania = 0.9, SkalujCzcionke = true, SkalujWPionie = true });
            // Widths are matched to the main report only after scaling, and the main report is
            // fitted to the page last.
            skalowanieRap.DostusujSzerokoscDoRaportu(this.rptNaglowki, this.cntrlWydruk.RaportGlowny);
            skalowanieRap.DostusujSzerokoscDoRaportu(this.rptNumery, this.cntrlWydruk.RaportGlowny);
            skalowanieRap.DostusujSzerokoscDoRaportu(this.rptDetale, this.cntrlWydruk.RaportGlowny);
            skalowanieRap.DostusujSzerokoscDoRaportu(rptRaportWyboru, this.cntrlWydruk.RaportGlowny);
            skalowanieRap.DostusujSzerokoscDoStrony(cntrlWydruk.RaportGlowny);
            // Blocks until the modal window closes, after which the window is disposed.
            cntrlWydruk.ShowDialog(oknoRodzica);
            cntrlWydruk.Dispose();
        }

        private void RaportGlowny_StartReport(object sender, EventArgs e)
        {
            // Without this reset, a second rendering of the same report would add its rows onto
            // the previous total.
            sumaOgolem = 0;
        }

        private void rptDetale_StartSection(object sender, ReportEventArgs e)
        {
            if (e.Section == SectionTypeEnum.Detail)
            {
                // The current data row of the detail manager is expected to be a DataRowView from
                // the bound table.
                DataRowView bieAuto = (DataRowView)this.menDetale.BiezaceDaneWiersza;

                // The column name comes from SumySkladnikow in both layouts, and unboxing requires
                // the cell to hold a decimal, so a DBNull value would throw here.
                decimal wartosc = (decimal)bieAuto[ds.SumySkladnikow.WartoscLPColumn.ColumnName];

                sumaOgolem += wartosc;
            }
            else if (e.Section == SectionTypeEnum.Footer)
            {
                // At the report footer the grand-total row's last column, the value column,
                // receives the total in the same number format as the detail values.
                KolumnaStala kolSumaOgolem = (KolumnaStala)this.menSumaOgolem.Kolumny.Last();

                kolSumaOgolem.Tresc = 
                    sumaOgolem.ToString("#,0.00##");
            }
        }

        private Field PoleMenedzerDetale
        {
            get
            {
                return this.rptDetale.Fields["menDetale"];
            }
        }

        private Field PoleMenedzerNaglowki
        {
            get
            {
                return this.rptNaglowki.Fields["menNaglowki"];
            }
        }

        private Field PoleMenedzerNumery
        {
            get
            {
                return this.rptNumery.Fields["menNumery"];
            }
        }

        private Field PoleMenedzerSumaOgolem
        {
            get
            {
                return this.rptDetale.Fields["menSumaOgolem"];
            }
        }

        private Field PoleListaPlac
        {
            get
            {
                return this.rptRaportWyboru.Fields["txtListaPlac"];
            }
        }
    }
}
