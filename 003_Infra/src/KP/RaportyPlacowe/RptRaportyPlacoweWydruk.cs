/*
 * Builds and shows a payroll report print from rows in a BindingSource, by filling three matching
 * column sets (header captions, column numbers and row values) over C1Report sub-reports and
 * passing them to a FrmWydruk print container. PokazWydruk reads the report's column definitions
 * and picks layout A (one column per month of the period plus a total) or layout B (one column per
 * defined report column). It then builds the column managers and scales or rotates the page by the
 * number of value columns. While printing, rptDetale_StartSection sets alignment, background and
 * page breaks for each detail row, using the flags and column objects PokazWydruk left in fields.
 * RaportGlowny_StartReport and rptRaportWyboru_StartReport change the header when each person gets
 * a separate print, so PokazWydruk must run before any report event fires.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1Report;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.Typy;
using Infra.XInfra.XKP;
using Wydruki.Prezentacja;

namespace Infra.KP.RaportyPlacowe
{
    public partial class RptRaportyPlacoweWydruk : Form
    {
        private Uprawnienia upr;
        private FrmWydruk cntrlWydruk;
        /// <summary>
        /// Conditions text for the per-person header; it is filled only when kazdaOsobaNowyWydruk
        /// is set.
        /// </summary>
        private string tytulRaportuWarunki = "";
        private bool kazdaOsobaNowyWydruk;
        private MenedzerKolumnRaportu menNaglowki;
        private MenedzerKolumnRaportu menNumery;
        private MenedzerKolumnRaportu menDetale;
        /// <summary>
        /// Set in PokazWydruk only when the rows mix both values of the flag; only then does the
        /// detail handler switch alignment row by row.
        /// </summary>
        private bool zmieniajWyrownanieKolNazwiskoImie = false;
        private bool zmieniajWyrownanieKolNazwaWartosci = false;
        /// <summary>
        /// Kept so rptDetale_StartSection can change alignment per row. kolNazwiskoImieDetale is
        /// not created in per-person mode, and the flag that leads to it being read is forced false
        /// in that mode.
        /// </summary>
        private KolumnaRaportu kolNazwiskoImieDetale;
        private KolumnaRaportu kolNazwaWartosciDetale;

        /// <summary>
        /// upr is passed on to FrmWydruk when the print is shown.
        /// </summary>
        public RptRaportyPlacoweWydruk(Uprawnienia upr)
        {
            InitializeComponent();
            this.upr = upr;
        }

        public void PokazWydruk(WarunkiWydruku warunki, BindingSource bds, IWin32Window oknoRodzica, InfraFlexGrid siatka = null)
        {
            // Forwards with kazdaOsobaNowyWydruk false, so all persons go into one continuous
            // print.
            PokazWydruk(warunki, bds, oknoRodzica, siatka, false);
        }

        public void PokazWydruk(WarunkiWydruku warunki, BindingSource bds, IWin32Window oknoRodzica, InfraFlexGrid siatka = null
            ,  bool  kazdaOsobaNowyWydruk = false)
        {
            this.kazdaOsobaNowyWydruk = kazdaOsobaNowyWydruk;

            // Each item in bds is cast to WierszWydrukuDane. A flag is true only when both values
            // occur; e.g. if no row has SumaDlaKolumny set, Distinct gives 1 and alignment stays
            // fixed.
            zmieniajWyrownanieKolNazwaWartosci = bds.Cast<WierszWydrukuDane>().Select(d => d.SumaDlaKolumny).Distinct().Count() > 1;
            zmieniajWyrownanieKolNazwiskoImie = bds.Cast<WierszWydrukuDane>().Select(d => d.WierszZbiorczy).Distinct().Count() > 1;

            // pobierz wszystkie potrzebne opisy
            DSRaportyPlacoweWydruk.KPRaportyKolumnyDataTable kolumny = new DSRaportyPlacoweWydruk().KPRaportyKolumny;
            // Fills kolumny with the column definitions of report "R4" for the chosen report
            // number. Both dictionaries are keyed by LpKolumny, so a repeated LpKolumny makes
            // ToDictionary throw.
            KPRaportyKolumny.DajKolumnyDlaWydrukuPlacowego("R4", warunki.NrRaportu, kolumny);
            // In layout B the first character of SyKolumny gives the value type of that column.
            Dictionary<short, string> nazwyKolumn = kolumny.ToDictionary(k => k.LpKolumny, k => k.SyKolumny);
            Dictionary<short, string> nagCzlonu = kolumny.ToDictionary(k => k.LpKolumny, k => k.OpisNaglowek);

            int liczbaKolumn = 0, liczbaKoluLewych = 0;
            string kolumnaLewa = "";
            List<String> nag = new List<String>();

            // dla wydruku lizby mc:
            if (warunki.UkladWydruku == 'A')
            {
                kolumnaLewa = "Opis składników";
                // Counts months inclusively and adds one total column; e.g. from November of one
                // year to February of the next: 1*12 + 2 - 11 + 1 = 4 months, plus 1 gives 5
                // columns.
                liczbaKolumn = ((warunki.OkresZestawieniaDo.Year - warunki.OkresZestawieniaOd.Year) * 12
                    + warunki.OkresZestawieniaDo.Month - warunki.OkresZestawieniaOd.Month + 1) + 1;
                if (warunki.PoziomSumowaniaOkres == 'N') // nie za okres zestawienia, liczba kolumn - 1 dodatkowo ukrytych
                {
                    // With 'N' all month columns become left columns, which the column loop skips,
                    // so only the total column is printed.
                    liczbaKoluLewych = liczbaKolumn - 1;
                }

                // wypelnij naglowki:
                Infra.Typy.RokMiesiac okres = new RokMiesiac(warunki.OkresZestawieniaOd);
                // Captions are indexed by column position: blank for skipped columns, "yyyy/MM" of
                // the start month plus i for the months, and "Razem okres" for the last one.
                for (int i = 0; i < liczbaKolumn; i++)
                {
                    if (i < liczbaKoluLewych)
                        nag.Add("");
                    else
                    {
                        if (i < liczbaKolumn - 1)
                        {
                            RokMiesiac m = okres.DodajMiesiace(i);
                            nag.Add(string.Format(@"{0:0000}/{1:00}", m.Rok, m.Miesiac));
                        }
                        else
                            nag.Add("Razem okres");
                    }
                }

            }
            else if (warunki.UkladWydruku == 'B')
            {
                kolumnaLewa = "Rok/Mc";
                // pobierz wazne dla wydruku dane:
                liczbaKolumn = kolumny.Count;
                // Captions are looked up by LpKolumny 1..Count, so the definitions must be
                // numbered from 1 without gaps, or the lookup throws.
                for (int lp = 0; lp < liczbaKolumn; lp++)
                    nag.Add(nagCzlonu[(short)(lp + 1)]);
            }


            // tytuł raportu
            string tytulRaportu = KPRaportyTytuly.DajTytulRaportu("R4", warunki.NrRaportu);
            // For a single employee the title gets that person's name appended.
            if (warunki.NrEwid != null)
                tytulRaportu += ": " + XKOP.DajNazwiskoIImie1(XKPConst.SymbolXNagObEw, (int)warunki.NrEwid);

            PoleTytulRaportu.Text = tytulRaportu;

            StringBuilder wypisWarunki = new StringBuilder();
            StringBuilder tytulRaportuWarunki = new StringBuilder();
            KodOpis[] warunkiWydruku = warunki.DajOpisWarunkow(true);
            // The full conditions list is joined with "; " for the selection header. The title
            // version leaves out entries whose code mentions register lists or summing, unless it
            // mentions the summary period, and ends each entry with "; ".
            for (int lp = 0; lp < warunkiWydruku.Length; lp++)
            {
                KodOpis wiersz = warunkiWydruku[lp];
                if (lp > 0)
                    wypisWarunki.Append("; ");
                wypisWarunki.Append(wiersz.Kod).Append(": ").Append(wiersz.Opis);
                if (!(wiersz.Kod.Contains("Rejestr list") || wiersz.Kod.Contains("Sumowanie wed"))
                    || wiersz.Kod.Contains("Okres zest"))
                    tytulRaportuWarunki.Append(wiersz.Kod).Append(": ").Append(wiersz.Opis).Append("; ");
            }

            // In per-person mode the header text is written at report start for each person, so
            // only the title conditions are kept here.
            if (!kazdaOsobaNowyWydruk)
                PoleRaportWyboru.Text = wypisWarunki.ToString();
            else
            {
                this.tytulRaportuWarunki = tytulRaportuWarunki.ToString();
            }

            // zbuduj menedżerów kolumn
            menNaglowki = new MenedzerKolumnRaportu(PoleMenNaglowki);
            menNumery = new MenedzerKolumnRaportu(PoleMenNumery);
            menDetale = new MenedzerKolumnRaportu(PoleMenDetale);

            // Running number printed in the column-numbers row; each added column takes the next
            // value, starting at 1.
            int liczbaKolumnDlaKl = 1;
            // The Lp column is added only when printing individuals across all persons rather than
            // one employee.
            if (warunki.NrEwid == null && warunki.PoziomSumowaniaOsoby == 'I')
            {

                KolumnaRaportu kolLp = new KolumnaStala("Lp", "Lp");
                kolLp.MarginesLewo = 25;
                kolLp.MarginesPrawo = 25;
                kolLp.StylKolumny.Width = 50;
                menNaglowki.DodajKolumne(kolLp);

                KolumnaRaportu kolLpNumer = new KolumnaStala("Lp", liczbaKolumnDlaKl.ToString());
                kolLpNumer.StylKolumny.Width = 50;
                kolLpNumer.Wyrownanie = FieldAlignEnum.CenterMiddle;
                menNumery.DodajKolumne(kolLpNumer);
                liczbaKolumnDlaKl++;

                KolumnaRaportu kolLpDetale = new KolumnaWyliczana("Lp", "Lp");
                kolLpDetale.MarginesLewo = 25;
                kolLpDetale.MarginesPrawo = 25;
                kolLpDetale.Wyrownanie = FieldAlignEnum.RightMiddle;
                kolLpDetale.StylKolumny.Width = 50;
                menDetale.DodajKolumne(kolLpDetale);
            }
            string nazwaKolumny;
            // In per-person mode every row shares the same alignment, so the number column is not
            // realigned.
            if (kazdaOsobaNowyWydruk)
                zmieniajWyrownanieKolNazwiskoImie = false; // dla kazdaOsobaNowyWydruk - zawsze jednoczesnie; nie będzie brzydko wyrównywało dla numeru

            // In per-person mode the name column is left out; the person's number and name go into
            // the selection header instead.
            if (!kazdaOsobaNowyWydruk)
            {
                // Nazwisko-i-imię
                if (warunki.PoziomSumowaniaOsoby == 'I')
                {
                    nazwaKolumny = "Nazwisko i imię";
                }
                else
                {
                    nazwaKolumny = "Kryterium uporządkownaia";
                }
                KolumnaRaportu kolNazwiskoImie = new KolumnaStala("NazwiskoImie", nazwaKolumny);
                kolNazwiskoImie.MarginesLewo = 25;
                kolNazwiskoImie.MarginesPrawo = 25;
                kolNazwiskoImie.StylKolumny.Width = 300;
                menNaglowki.DodajKolumne(kolNazwiskoImie);

                KolumnaRaportu kolNazwiskoImieNumer = new KolumnaStala("NazwiskoImie", liczbaKolumnDlaKl.ToString());
                kolNazwiskoImieNumer.StylKolumny.Width = 300;
                kolNazwiskoImieNumer.Wyrownanie = FieldAlignEnum.CenterMiddle;
                menNumery.DodajKolumne(kolNazwiskoImieNumer);
                liczbaKolumnDlaKl++;

                kolNazwiskoImieDetale = new KolumnaWyliczana("NazwiskoImie", "NazwiskoImie");
                kolNazwiskoImieDetale.MarginesLewo = 25;
                kolNazwiskoImieDetale.MarginesPrawo = 25;
                kolNazwiskoImieDetale.Wyrownanie = FieldAlignEnum.LeftMiddle;
                kolNazwiskoImieDetale.StylKolumny.Width = 300;
                menDetale.DodajKolumne(kolNazwiskoImieDetale);
            }

            // Opisy wierszy:
            KolumnaRaportu kolNazwaSklad = new KolumnaStala("NazwaWartosci", kolumnaLewa);
            kolNazwaSklad.MarginesLewo = 25;
            kolNazwaSklad.MarginesPrawo = 25;
            // The description column is wider (300) when there is no name column beside it.
            kolNazwaSklad.StylKolumny.Width = kazdaOsobaNowyWydruk ? 300 : 200;
            menNaglowki.DodajKolumne(kolNazwaSklad);

            KolumnaRaportu kolNazwaSkladNumer = new KolumnaStala("NazwaWartosci", liczbaKolumnDlaKl.ToString());
            // The number and detail columns copy this width so the three rows line up.
            kolNazwaSkladNumer.StylKolumny.Width = kolNazwaSklad.StylKolumny.Width;
            kolNazwaSkladNumer.Wyrownanie = FieldAlignEnum.CenterMiddle;
            menNumery.DodajKolumne(kolNazwaSkladNumer);
            liczbaKolumnDlaKl++;

            kolNazwaWartosciDetale = new KolumnaWyliczana("NazwaWartosci", "NazwaWartosci");
            kolNazwaWartosciDetale.MarginesLewo = 25;
            kolNazwaWartosciDetale.MarginesPrawo = 25;
            kolNazwaWartosciDetale.Wyrownanie = FieldAlignEnum.LeftMiddle;
            kolNazwaWartosciDetale.StylKolumny.Width = kolNazwaSklad.StylKolumny.Width;
            menDetale.DodajKolumne(kolNazwaWartosciDetale);


            // Walks all positions but skips the left ones. iWart indexes nag and the row values,
            // and numer is 1-based to match LpKolumny in layout B.
            for (int iWart = 0; iWart < liczbaKolumn; iWart++)
            {
                if (iWart < liczbaKoluLewych)
                    continue;

                int numer = iWart + 1;
                string nagWiersz = nag[iWart];
                // utworz kolumny 
                int szerokoscKolumny = 100;

                KolumnaRaportu kolNaglowek = new KolumnaStala("nag" + iWart, nagWiersz);
                kolNaglowek.MarginesLewo = 25;
                kolNaglowek.MarginesPrawo = 25;
                kolNaglowek.StylKolumny.Width = szerokoscKolumny;
                menNaglowki.DodajKolumne(kolNaglowek);

                KolumnaRaportu kolNumer = new KolumnaStala("nr" + iWart, liczbaKolumnDlaKl.ToString());
                kolNumer.Wyrownanie = FieldAlignEnum.CenterMiddle;
                kolNumer.StylKolumny.Width = szerokoscKolumny;
                menNumery.DodajKolumne(kolNumer);
                liczbaKolumnDlaKl++;

                char typWartosci;
                // In layout A every value is a sum ('S'). In layout B the type is the first
                // character of SyKolumny, so an empty SyKolumny would throw.
                if (warunki.UkladWydruku == 'A')
                    typWartosci = 'S'; // suma
                else
                    typWartosci = nazwyKolumn[(short)numer][0];     // typ wartosci kolumny
                KolumnaRaportu kolWiersz = new KolumnaWartosci("det" + iWart, iWart, typWartosci);
                kolWiersz.MarginesLewo = 25;
                kolWiersz.MarginesPrawo = 25;
                kolWiersz.StylKolumny.Width = szerokoscKolumny;
                menDetale.DodajKolumne(kolWiersz);
            }

            // Hands the sub-reports and the data to the print container; the remaining layout is
            // done only if the user did not cancel.
            cntrlWydruk = new FrmWydruk(oknoRodzica, upr, "NKP", "KP-RP-R4"
                , rptRaportWyboru, null, rptNaglowki
                , rptNumeryKolumn, rptDetale
                , rptTabelaFiltra, null, false, null
                , bds, null, null, false, null);

            if (!cntrlWydruk.Anuluj)
            {
                // Hooked before the preview is shown, so the per-person settings apply when the
                // main report starts.
                cntrlWydruk.RaportGlowny.StartReport += RaportGlowny_StartReport;

                rptDetale.DataSource.Recordset = bds;
                // Sub-report widths are fitted to the main report first, then the main report is
                // fitted to the page.
                SkalowanieRaportow skalowanie = new SkalowanieRaportow();
                skalowanie.DostusujSzerokoscDoRaportu(this.rptDetale, cntrlWydruk.RaportGlowny);
                skalowanie.DostusujSzerokoscDoRaportu(this.rptNaglowki, cntrlWydruk.RaportGlowny);
                skalowanie.DostusujSzerokoscDoRaportu(this.rptNumeryKolumn, cntrlWydruk.RaportGlowny);
                skalowanie.DostusujSzerokoscDoRaportu(this.rptTabelaFiltra, cntrlWydruk.RaportGlowny);
                skalowanie.DostusujSzerokoscDoRaportu(this.rptRaportWyboru, cntrlWydruk.RaportGlowny);
                skalowanie.DostusujSzerokoscDoStrony(cntrlWydruk.RaportGlowny);

                // Compares the number of visible value columns: 9 or more rotates the page.
                if (liczbaKolumn - liczbaKoluLewych >= 9)
                {
                    skalowanie.ObrocRaport(cntrlWydruk.RaportGlowny);
                }
                if (liczbaKolumn - liczbaKoluLewych > 10)
                {
                    // More than 10 also shrinks fonts and height: n is the count above 10, and the
                    // factor drops 0.1 per started group of 4, with a floor of 0.3. E.g. 15
                    // visible gives n=5, ceil(1.25)=2, factor 0.8; 40 visible gives 1 - 0.8 = 0.2,
                    // raised to 0.3.
                    int n = liczbaKolumn - liczbaKoluLewych - 10;
                    ParametrySkalowania parSkal = new ParametrySkalowania();
                    parSkal.SkalujCzcionke = true;
                    parSkal.SkalujWPionie = true;
                    parSkal.WspolczynnikSkalowania =
                        Math.Max(0.3, 1.0 - 0.1 * (int)Math.Ceiling(n / 4.0));

                    skalowanie.SkalujRaport(this.rptDetale, parSkal);
                    skalowanie.SkalujRaport(this.rptNaglowki, parSkal);
                    skalowanie.SkalujRaport(this.rptTabelaFiltra, parSkal);
                    skalowanie.SkalujRaport(this.rptNumeryKolumn, parSkal);
                }

                cntrlWydruk.PokazSlownik();
            }
        }


        /// <summary>
        /// In per-person mode this sets the container's title, firm name, paging and footer options
        /// when the main report starts; otherwise it does nothing.
        /// </summary>
        void RaportGlowny_StartReport(object sender, EventArgs e)
        {
            if (kazdaOsobaNowyWydruk)
            {
                cntrlWydruk.ParamTytulPelnyStrN = true;
                cntrlWydruk.ParamTytulStrStrN = false;

                cntrlWydruk.ParamRaportWyboruStronaN = true;

                cntrlWydruk.ParamNazwaPelnaFirmyStr1 = true;
                cntrlWydruk.ParamNazwaPelnaFirmyStrN = true;
                cntrlWydruk.ParamNazwaSkrFirmyStr1 = false;
                cntrlWydruk.ParamNazwaSkrFirmyStrN = false;

                cntrlWydruk.ParamStronicowanieStrona1iN = false;
                cntrlWydruk.ParamDataWydrukuWydrukuStrona1 = true;
                cntrlWydruk.ParamStopkaStronyStrona1iN = false;

                cntrlWydruk.TytulWydruku1 = "";

                PoleRaportWyboru.Font.Size = 10;
            }
        }



        /// <summary>
        /// Runs for each section; only detail sections are handled, once per row.
        /// </summary>
        private void rptDetale_StartSection(object sender, ReportEventArgs e)
        {
            if (e.Section == SectionTypeEnum.Detail)
            {
                // Reset on every row so a break set for the previous row does not carry over.
                rptDetale.Sections[SectionTypeEnum.Detail].ForcePageBreak = ForcePageBreakEnum.None;
                WierszWydrukuDane wiersz = (WierszWydrukuDane) menDetale.BiezaceDaneWiersza;
                // Collapses a doubled "Razem" in the row label; the change is written to the data
                // object itself.
                if (wiersz.NazwaWartosci.Contains("Razem Razem "))
                    wiersz.NazwaWartosci = wiersz.NazwaWartosci.Replace("Razem Razem", "Razem");
                if (zmieniajWyrownanieKolNazwaWartosci)
                {
                    // Sum rows are right-aligned on a grey background, other rows left-aligned on
                    // a transparent one.
                    if (wiersz.SumaDlaKolumny)
                    {
                        kolNazwaWartosciDetale.Wyrownanie = FieldAlignEnum.RightMiddle;
                        rptDetale.Sections[SectionTypeEnum.Detail].BackColor = Color.LightGray;
                    }
                    else
                    {
                        kolNazwaWartosciDetale.Wyrownanie = FieldAlignEnum.LeftMiddle;
                        rptDetale.Sections[SectionTypeEnum.Detail].BackColor = Color.Transparent;
                    }
                }
                if (zmieniajWyrownanieKolNazwiskoImie)
                {
                    if (wiersz.WierszZbiorczy)
                        kolNazwiskoImieDetale.Wyrownanie = FieldAlignEnum.RightMiddle;
                    else
                    {
                        kolNazwiskoImieDetale.Wyrownanie = FieldAlignEnum.LeftMiddle;
                    }
                }

                // Breaks the page after the row when the next row belongs to another NrEwid; the
                // last row gets no break.
                if (kazdaOsobaNowyWydruk)
                {
                    // Jeśli jakikolwiek numerek po nas, a różny od obecnego - dajemy page break
                    if (menDetale.BiezacyIndexWiersza < (menDetale.LiczbaWszystkichWierszy - 1))
                    {
                        WierszWydrukuDane wiersz2 = (WierszWydrukuDane) menDetale.DajDaneDlaWiersza((menDetale.BiezacyIndexWiersza + 1));
                        if (wiersz2.NrEwid != wiersz.NrEwid)
                        {
                            rptDetale.Sections[SectionTypeEnum.Detail].ForcePageBreak = ForcePageBreakEnum.After;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In per-person mode this rewrites the selection header with the kept conditions plus the
        /// current row's number and name.
        /// </summary>
        private void rptRaportWyboru_StartReport(object sender, EventArgs e)
        {
            if (kazdaOsobaNowyWydruk)
            {
                try
                {
                    // Reads the row that menDetale currently points to; any exception here, such
                    // as no current row, is ignored and printing continues.
                    WierszWydrukuDane wiersz = (WierszWydrukuDane)menDetale.BiezaceDaneWiersza;

                    PoleRaportWyboru.Text = "     " + tytulRaportuWarunki;
                    PoleRaportWyboru.Text += Environment.NewLine
                        + " Nr ewidencyjny: " + wiersz.NrEwid.ToString() + "  "
                        + XKOP.DajStringNazwiskoImiona("XKP", wiersz.NrEwid);
                }
                catch
                {
                    ;
                }
            }
        }

        /// <summary>
        /// Fields are looked up by name, so each report definition must contain the field named
        /// here.
        /// </summary>
        private C1.Win.C1Report.Field PoleTytulRaportu { get { return rptRaportWyboru.Fields["txtTytulRaportu"]; } }
        private C1.Win.C1Report.Field PoleRaportWyboru { get { return rptRaportWyboru.Fields["txtRaportWyboru"]; } }
        private C1.Win.C1Report.Field PoleMenNaglowki { get { return rptNaglowki.Fields["menNaglowki"]; } }
        private C1.Win.C1Report.Field PoleMenNumery { get { return rptNumeryKolumn.Fields["menNumery"]; } }
        private C1.Win.C1Report.Field PoleMenDetale { get { return rptDetale.Fields["menDetale"]; } }
    }
}
