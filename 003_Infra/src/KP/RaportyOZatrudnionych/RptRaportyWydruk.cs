/*
 * Builds and shows a printout of a configured employee report by filling five C1Report subreports
 * that are handed to a FrmWydruk print container. PokazWydruk creates the container, sets the
 * title and the selection text, then builds matching columns in the header, column-number, filter
 * and detail managers. The columns come either from the visible bound columns of a passed grid or
 * from the condition's column list. StworzPodsumowanie then turns the row flagged
 * CustSumaCalkowita into the sum line, and the detail report is bound to a filtered copy of the
 * data that leaves that row out. While the detail report renders, rptDetale_StartSection uses the
 * managers, the sorted kolumnyKtoreSumowac and cntrl set by PokazWydruk to draw separator lines,
 * bold sum rows and blank repeated values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Wydruki.Prezentacja;

namespace Infra.KP.RaportyOZatrudnionych
{
    /// <summary>
    /// Klasa obsługuje formularz raportu moich raportów.
    /// Używa szablonów ale generuje je w trakcie.
    /// </summary>
    public partial class RptRaportyWydruk : Form
    {
        /// <summary>
        /// Permissions passed on to both report controllers and to the print container.
        /// </summary>
        private Uprawnienia upr;
        private FrmWydruk cntrlWydruk;
        /// <summary>
        /// Created in PokazWydruk; StworzPodsumowanie reads totals from it and StartSection reads
        /// its column groups, so both need PokazWydruk to have run first.
        /// </summary>
        private CntrlRaportyOZatrudnionych cntrl;

        /// <summary>
        /// One manager per report field, each bound through the Pole* properties; menSuma and
        /// menDetale both fill fields of rptDetale.
        /// </summary>
        private MenedzerKolumnRaportu menNaglowki;
        private MenedzerKolumnRaportu menNumery;
        private MenedzerKolumnRaportu menFiltr;
        private MenedzerKolumnRaportu menDetale;
        private MenedzerKolumnRaportu menSuma;

        /// <summary>
        /// Sorted in PokazWydruk because StartSection searches it with Array.BinarySearch, which
        /// needs sorted input; it stays null when the container is cancelled.
        /// </summary>
        string[] kolumnyKtoreSumowac = null;


        public RptRaportyWydruk(Uprawnienia upr)
        {
            InitializeComponent();
            this.upr = upr;
        }

        /// <summary>
        /// The order is fixed: the print container must exist before its language is read, all
        /// detail columns must exist before StworzPodsumowanie walks them, and scaling runs last on
        /// the finished layout.
        /// </summary>
        public void PokazWydruk(WarunkiWydruku warunki, BindingSource bds,
            IWin32Window oknoRodzica, InfraFlexGrid siatka = null)
        {

            // Handed to FrmWydruk while still empty and filled in the column loop below, keyed by
            // upper-case column code with the header text as value.
            Dictionary<string, string> nazwyKolumn = new Dictionary<string, string>();

            cntrl = new CntrlRaportyOZatrudnionych(upr);

            // The report code is "KP-RK-" plus the report symbol, and column codes are passed in
            // upper case to match the filter columns and dictionary keys built below.
            cntrlWydruk = new FrmWydruk(oknoRodzica, upr, "NKP", "KP-RK-" + warunki.SyRaportu,
                rptRaportWyboru, null,
                rptNaglowki, rptNumeryKolumn, rptDetale, rptTabelaFiltra, bds,
                nazwyKolumn,
                warunki.SyKolumn.Select(k => k.ToUpper()).ToArray());

            // generuje szablon raportu
            if (cntrlWydruk.Anuluj) return;

            // Reads the column definitions for this report into ds; every column printed below
            // must have a row here.
            DSRaportyDefinicja ds = new DSRaportyDefinicja();
            CntrlRaportyOZatrudnionych cntrlDefinicji = new CntrlRaportyOZatrudnionych(upr);
            cntrlDefinicji.DajDefinicjeKolumny(ds, warunki.SyRaportu);
            kolumnyKtoreSumowac = cntrlDefinicji.DajKolumnyKtoreSumowac(warunki);
            // Array.Sort puts the codes in the order that BinarySearch in StartSection expects.
            Array.Sort(kolumnyKtoreSumowac);

            // The Polish title is the default; below it is replaced only when a language other
            // than empty or PL is chosen and a non-empty translation exists.
            PoleTytulRaportu.Text = cntrlDefinicji.DajTytulRaportu(warunki.SyRaportu, warunki.NrRaportu);

            if (cntrlWydruk.SyJezyka != "" && cntrlWydruk.SyJezyka.ToUpper() != "PL")
            {
                KPRaportyTytulyJez jez = KPRaportyTytulyJez.DajObiekt(cntrlWydruk.SyJezyka,
                    warunki.SyRaportu, warunki.NrRaportu);
                if (jez != null)
                {
                    if (jez.tytulRaportu.Length > 0)
                    {
                        PoleTytulRaportu.Text = jez.tytulRaportu;
                    }
                }
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Joins the condition descriptions as "Kod: Opis" pairs separated by "; ", e.g. two
            // entries A/x and B/y give "A: x; B: y".
            KodOpis[] opisWarunkow = warunki.DajOpisWarunkow(true, cntrlWydruk.SyJezyka);
            for (int i = 0; i < opisWarunkow.Length; i++)
            {
                KodOpis j = opisWarunkow[i];
                if (i > 0) sb.Append("; ");
                sb.Append(j.Kod).Append(": ").Append(j.Opis);
            }
            PoleRaportWyboru.Text = sb.ToString();  // wypełnia raport wyboru wartościami warunków

            menNaglowki = new MenedzerKolumnRaportu(PoleMenNaglowki);
            menNumery = new MenedzerKolumnRaportu(PoleMenNumery);
            menFiltr = new MenedzerKolumnRaportu(PoleMenFiltr);
            menDetale = new MenedzerKolumnRaportu(PoleMenDetale);
            menSuma = new MenedzerKolumnRaportu(PoleMenSuma);

            // Stays null when no grid is given; the loop then uses width 1 for every data column.
            Dictionary<string, int> SzerokosciArkuszowe = null;
            string[] warunekKolumny;
            if (siatka != null)
            {
                List<string> kolumnyzPrzeslanychDanych = new List<string>();
                SzerokosciArkuszowe = new Dictionary<string, int>();
                // Starts after the fixed columns and skips hidden ones and ones with DataIndex
                // below 0, so only visible bound columns are printed, in grid order.
                for (int iKolumna = siatka.Cols.Fixed; iKolumna < siatka.Cols.Count; iKolumna++)
                {
                    C1.Win.C1FlexGrid.Column kolumnaArkusza = siatka.Cols[iKolumna];
                    if (!kolumnaArkusza.Visible) continue;
                    if (kolumnaArkusza.DataIndex < 0) continue;
                    kolumnyzPrzeslanychDanych.Add(kolumnaArkusza.Name);
                    // A column with no width of its own takes the grid default scaled by the grid
                    // factor, e.g. default 75 and factor 1.2 give 90.
                    SzerokosciArkuszowe.Add(kolumnaArkusza.Name,
                        kolumnaArkusza.Width > 0 ? kolumnaArkusza.Width :
                        (int)(siatka.Cols.DefaultSize * siatka.WspolczynnikSkalowania.Width));
                }
                // With a grid, its column order and visibility override the condition's column
                // list.
                warunekKolumny = kolumnyzPrzeslanychDanych.ToArray();
            }
            else
            {
                warunekKolumny = warunki.SyKolumn;
            }

            // dodaje kolumnę Lp
            KolumnaRaportu kolLp = new KolumnaStala("Lp", "Lp");
            kolLp.MarginesLewo = 25;
            kolLp.MarginesPrawo = 25;
            kolLp.StylKolumny.Width = 50;
            menNaglowki.DodajKolumne(kolLp);

            KolumnaRaportu kolnrLp = new KolumnaStala("Lp", "1");
            kolnrLp.StylKolumny.Width = 50;
            kolnrLp.Wyrownanie = C1.Win.C1Report.FieldAlignEnum.MiddleRight;
            menNumery.DodajKolumne(kolnrLp);

            KolumnaRaportu kolfilLp = new KolumnaStala("Lp", "");
            kolfilLp.StylKolumny.Width = 50;
            menFiltr.DodajKolumne(kolfilLp);

            KolumnaRaportu kolteLp = new KolumnaWyliczana("CustLp", "CustLp");
            kolteLp.MarginesLewo = 25;
            kolteLp.MarginesPrawo = 25;
            kolteLp.Wyrownanie = C1.Win.C1Report.FieldAlignEnum.MiddleCenter;
            kolteLp.StylKolumny.Width = 50;
            menDetale.DodajKolumne(kolteLp);

            for (int i = 0; i < warunekKolumny.Length; i++)
            {
                string nazwaKolumny = warunekKolumny[i];

                // CustLp is already printed as the first column, so it is not added again.
                if (nazwaKolumny == "CustLp")
                {
                    continue;
                }
                DSRaportyDefinicja.KPRaportyDefKolumnyRow wCom = ds.KPRaportyDefKolumny.FindBySyKolumny(nazwaKolumny);
                // Dictionary.Add throws on a duplicate key, so each column code may appear only
                // once in the list.
                nazwyKolumn.Add(nazwaKolumny.ToUpper(), wCom.OpisNaglowek);
                int szerokoscKolumny = SzerokosciArkuszowe != null ? SzerokosciArkuszowe[nazwaKolumny] : 1;

                KolumnaRaportu kolNaglowka = new KolumnaStala(
                    "nag" + nazwaKolumny, wCom.OpisNaglowek);
                // For a non-Polish language the header is rebuilt with the translated description,
                // falling back to the Polish one when none exists or it is empty.
                if (cntrlWydruk.SyJezyka != "" && cntrlWydruk.SyJezyka.ToUpper() != "PL")
                {
                    KPRaportyDefKolumnyJez jez = KPRaportyDefKolumnyJez.DajObiekt(cntrlWydruk.SyJezyka,
                        wCom.SyKolumny);
                    string tekstRaportu = wCom.OpisNaglowek;
                    if (jez != null)
                        if (jez.opisKolumny.Length > 0) tekstRaportu = jez.opisKolumny;

                    kolNaglowka = new KolumnaStala(
                        "nag" + nazwaKolumny, tekstRaportu);
                }

                kolNaglowka.MarginesLewo = 25;
                kolNaglowka.MarginesPrawo = 25;
                kolNaglowka.StylKolumny.Width = szerokoscKolumny;
                menNaglowki.DodajKolumne(kolNaglowka);

                KolumnaRaportu kolnrKolumny = new KolumnaStala(
                    "nr" + nazwaKolumny, (menNumery.LiczbaKolumn + 1).ToString());
                kolnrKolumny.Wyrownanie = C1.Win.C1Report.FieldAlignEnum.MiddleRight;
                kolnrKolumny.StylKolumny.Width = szerokoscKolumny;
                menNumery.DodajKolumne(kolnrKolumny);

                // The filter row uses the upper-case code, the same key used for nazwyKolumn and
                // for the column list given to FrmWydruk.
                KolumnaRaportu kolFiltra = new KolumnaWyliczana(
                    nazwaKolumny.ToUpper(), nazwaKolumny.ToUpper());
                kolFiltra.Wyrownanie = C1.Win.C1Report.FieldAlignEnum.MiddleRight;
                kolFiltra.StylKolumny.Width = szerokoscKolumny;
                menFiltr.DodajKolumne(kolFiltra);

                KolumnaRaportu kolteKolumny = new KolumnaWyliczana(nazwaKolumny, nazwaKolumny);
                kolteKolumny.MarginesLewo = 25;
                kolteKolumny.MarginesPrawo = 25;
                kolteKolumny.StylKolumny.Width = szerokoscKolumny;
                // Copies the grid's display format to the detail column, except the format "d",
                // which is left off the report column.
                if (siatka != null)
                {
                    C1.Win.C1FlexGrid.Column siatkaKolumna = siatka.Cols[nazwaKolumny];
                    if (siatkaKolumna != null)
                    {
                        if (siatkaKolumna.Format != "d")
                        {
                            kolteKolumny.Format = siatkaKolumna.Format;
                        }
                    }
                }
                menDetale.DodajKolumne(kolteKolumny);

            }

            // tworzy wiersz sumy
            StworzPodsumowanie(bds);

            // A separate binding source keeps the screen's sort and filter while the total row is
            // added as a condition. E.g. filter "X > 1" becomes "(X > 1) AND (<col> IS NULL OR
            // <col> = false)", where <col> is the CustSumaCalkowita column name.
            BindingSource bdsWydruk = new BindingSource();
            bdsWydruk.DataSource = bds.DataSource;
            bdsWydruk.DataMember = bds.DataMember;
            bdsWydruk.Sort = bds.Sort;

            // The data source must be a DSRaportyWydruk; any other type makes this cast throw.
            DSRaportyWydruk d = (DSRaportyWydruk)bds.DataSource;
            string filtr =
                d.Dane.CustSumaCalkowitaColumn.ColumnName +
                " IS NULL OR " + d.Dane.CustSumaCalkowitaColumn.ColumnName + " = false";
            if (!String.IsNullOrEmpty(bds.Filter)) bdsWydruk.Filter = "(" + bds.Filter + ") AND (" + filtr + ")";
            else bdsWydruk.Filter = filtr;

            rptDetale.DataSource.Recordset = bdsWydruk;

            // Makes the selection report and its text use the header font size.
            rptRaportWyboru.Font.Size = rptNaglowki.Font.Size;    // ujendnolicenie rozmiaru czcionek
            PoleRaportWyboru.Font.Size = PoleMenNaglowki.Font.Size;    // ujendnolicenie rozmiaru czcionek

            // Each subreport is fitted to the main report's width, then the main report to the
            // page.
            SkalowanieRaportow skalowanieRaportow = new SkalowanieRaportow();
            skalowanieRaportow.DostusujSzerokoscDoRaportu(rptDetale, cntrlWydruk.RaportGlowny);
            skalowanieRaportow.DostusujSzerokoscDoRaportu(rptNaglowki, cntrlWydruk.RaportGlowny);
            skalowanieRaportow.DostusujSzerokoscDoRaportu(rptNumeryKolumn, cntrlWydruk.RaportGlowny);
            skalowanieRaportow.DostusujSzerokoscDoRaportu(rptTabelaFiltra, cntrlWydruk.RaportGlowny);
            skalowanieRaportow.DostusujSzerokoscDoRaportu(rptRaportWyboru, cntrlWydruk.RaportGlowny);
            skalowanieRaportow.DostusujSzerokoscDoStrony(cntrlWydruk.RaportGlowny);
            // Nine or more columns in the condition's list rotate the report; this count ignores
            // which grid columns were shown.
            if (warunki.SyKolumn.Length >= 9)
            {
                skalowanieRaportow.ObrocRaport(cntrlWydruk.RaportGlowny);
            }
            // Above ten columns the shrink factor is max(0.3, 1 - 0.1 * ceil((n - 10) / 4)): 11
            // columns give 0.9, 15 give 0.8, and from 35 on it stays at 0.3.
            if (warunki.SyKolumn.Length > 10)
            {
                int liczbaPowtorzen = warunki.SyKolumn.Length - 10;
                ParametrySkalowania parametrySkalowania = new ParametrySkalowania();
                parametrySkalowania.SkalujCzcionke = true;
                parametrySkalowania.SkalujWPionie = true;
                parametrySkalowania.SkalowacPodraporty = true;
                parametrySkalowania.WspolczynnikSkalowania =
                    Math.Max(0.3, 1 -
                                 0.1 * (int)Math.Ceiling(liczbaPowtorzen / 4.0));
                skalowanieRaportow.SkalujRaport(cntrlWydruk.RaportGlowny, parametrySkalowania);
            }
            //pokazujemy okienko ze słownikiem skrótów
            cntrlWydruk.PokazSlownik();
        }

        /// <summary>
        /// Builds the sum line in menSuma column by column, matching the widths and margins of
        /// menDetale. Leading identifying columns (Lp, record number, names, short name) get no
        /// cells; their widths add up to one label with the person and FTE totals. Every later
        /// column shows the value of the total row, or stays empty.
        /// </summary>
        private void StworzPodsumowanie(BindingSource bds)
        {
            int liczbaOsob;
            WymiarEtatu wymiarEtatu;
            cntrl.DajSumeIloscOsobIloscEtatow(bds, out liczbaOsob, out wymiarEtatu);
            DSRaportyWydruk dane = (DSRaportyWydruk)bds.DataSource;
            DSRaportyWydruk.DaneRow wiersz = dane.Dane.FirstOrDefault(
                w => !w.IsCustSumaCalkowitaNull() && w.CustSumaCalkowita);
            // Total width of the leading identifying columns, which becomes the width of the label
            // cell.
            float numerKolaowaLewejKrawedziTekstu = 0;
            bool dopelnienie = false;
            foreach (KolumnaRaportu kolumnaRaportu in menDetale.Kolumny)
            {
                // Only columns before the first non-identifying one are merged; an identifying
                // column that comes later gets its own sum cell.
                if (!dopelnienie &&
                    (kolumnaRaportu.TrescKolumny == dane.Dane.CustLpColumn.ColumnName ||
                     kolumnaRaportu.TrescKolumny == dane.Dane.R1NrEwidColumn.ColumnName ||
                     kolumnaRaportu.TrescKolumny == dane.Dane.R1Imie1Column.ColumnName ||
                     kolumnaRaportu.TrescKolumny == dane.Dane.R1Imie2Column.ColumnName ||
                     kolumnaRaportu.TrescKolumny == dane.Dane.R1NazwiskoColumn.ColumnName ||
                     kolumnaRaportu.TrescKolumny == dane.Dane.R1NazwaSkrColumn.ColumnName
                    ))
                {
                    numerKolaowaLewejKrawedziTekstu += kolumnaRaportu.StylKolumny.Width;
                    continue;
                }
                if (!dopelnienie)
                {
                    dopelnienie = true;

                    // The FTE count is written with four decimals, e.g. 12.5 becomes "12.5000".
                    KolumnaRaportu kolumna = new KolumnaStala("sumStala",
                        "Osób: " + liczbaOsob + ", Etatów: " + wymiarEtatu.DecimalEtat.ToString("0.0000"));
                    kolumna.StylKolumny = new System.Windows.Forms.ColumnStyle(kolumnaRaportu.StylKolumny.SizeType,
                        numerKolaowaLewejKrawedziTekstu);
                    menSuma.DodajKolumne(kolumna);
                }
                KolumnaRaportu sumaKolumna;
                // The cell stays empty when there is no total row or its value for this column is
                // null.
                if (wiersz != null && !wiersz.IsNull(kolumnaRaportu.TrescKolumny))
                {
                    object obj = wiersz[kolumnaRaportu.TrescKolumny];
                    string wartoscWyswietlana;
                    // Decimal values use the format copied from the grid, e.g. format "N2" turns
                    // 1234.5 into "1,234.50" under an English culture; other values use ToString.
                    if (!String.IsNullOrEmpty(kolumnaRaportu.Format) &&
                        obj is decimal)
                    {
                        // formatowanie na co pozwala kontrolka, ale nie sam raport
                        wartoscWyswietlana = ((decimal)obj)
                            .ToString(kolumnaRaportu.Format);
                    }
                    else
                    {
                        wartoscWyswietlana = obj.ToString();
                    }
                    sumaKolumna = new KolumnaStala("sum" + kolumnaRaportu.TrescKolumny,
                        wartoscWyswietlana);
                }
                else
                {
                    sumaKolumna = new KolumnaStala("sum" + kolumnaRaportu.TrescKolumny, "");
                }
                // Copies size type, width, alignment and all four margins, so each sum cell lines
                // up under its detail column.
                sumaKolumna.StylKolumny = new System.Windows.Forms.ColumnStyle(kolumnaRaportu.StylKolumny.SizeType,
                    kolumnaRaportu.StylKolumny.Width);
                sumaKolumna.Wyrownanie = kolumnaRaportu.Wyrownanie;
                sumaKolumna.MarginesDol = kolumnaRaportu.MarginesDol;
                sumaKolumna.MarginesGora = kolumnaRaportu.MarginesGora;
                sumaKolumna.MarginesLewo = kolumnaRaportu.MarginesLewo;
                sumaKolumna.MarginesPrawo = kolumnaRaportu.MarginesPrawo;
                menSuma.DodajKolumne(sumaKolumna);
            }
            // When every detail column is an identifying one, the label is added after the loop
            // across their full width.
            if (!dopelnienie && menDetale.Kolumny.Count() > 0)
            {
                dopelnienie = true;

                KolumnaRaportu kolumna = new KolumnaStala("sumStala",
                    "Osób: " + liczbaOsob + ", Etatów: " + wymiarEtatu.DecimalEtat.ToString("0.0000"));
                kolumna.StylKolumny = new ColumnStyle(menDetale.Kolumny.First().StylKolumny.SizeType,
                    numerKolaowaLewejKrawedziTekstu);
                menSuma.DodajKolumne(kolumna);
            }
        }

        /// <summary>
        /// Runs for each detail section and changes the shared menDetale column objects for the
        /// current row, so each setting lasts until the next section changes it. It compares the
        /// row with its neighbours by record number, contract number and contract type, with null
        /// treated as "".
        /// </summary>
        private void rptDetale_StartSection(object sender, C1.Win.C1Report.ReportEventArgs e)
        {
            // Sections past the last data row are left unchanged.
            if (menDetale.BiezacyIndexWiersza < menDetale.LiczbaWszystkichWierszy)
            {
                DSRaportyWydruk.DaneRow bwDane =
                    (DSRaportyWydruk.DaneRow)((DataRowView)menDetale.BiezaceDaneWiersza).Row;
                DSRaportyWydruk.DaneRow bwDane2 = null;
                if (menDetale.BiezacyIndexWiersza < menDetale.LiczbaWszystkichWierszy - 1)
                {
                    bwDane2 = (DSRaportyWydruk.DaneRow)((DataRowView)menDetale.DajDaneDlaWiersza(menDetale.BiezacyIndexWiersza + 1)).Row;
                }
                DSRaportyWydruk.DaneRow bwDaneOps = null;
                if (menDetale.BiezacyIndexWiersza > 0)
                {
                    bwDaneOps = (DSRaportyWydruk.DaneRow)((DataRowView)menDetale.DajDaneDlaWiersza(menDetale.BiezacyIndexWiersza - 1)).Row;
                }
                // podziałka zakreskowania wiersza
                bool liniaDol;
                // The bottom line is drawn under the last row and wherever the next row belongs to
                // a different person or contract, so each contract's rows form one block.
                if (bwDane2 == null)
                {
                    liniaDol = true;
                }
                else
                {
                    string t1 = bwDane.IsRobTypUmowyNull() ? "" : bwDane.RobTypUmowy;
                    string nu1 = bwDane.IsRobNrUmowyNull() ? "" : bwDane.RobNrUmowy;
                    string t2 = bwDane2.IsRobTypUmowyNull() ? "" : bwDane2.RobTypUmowy;
                    string nu2 = bwDane2.IsRobNrUmowyNull() ? "" : bwDane2.RobNrUmowy;
                    if (bwDane.RobNrEwid == bwDane2.RobNrEwid && nu1 == nu2 && t1 == t2)
                    {
                        liniaDol = false;
                    }
                    else
                    {
                        liniaDol = true;
                    }
                }
                PoleDetaleLiniaDol.Visible = liniaDol;

                // formatowanie wiersza jeżeli to wiersz sumy
                bool liniaGruba;
                // A row with CustWierszSumy true is printed bold in every column; all other rows
                // reset bold to false.
                if (!bwDane.IsCustWierszSumyNull() && bwDane.CustWierszSumy) liniaGruba = true;
                else liniaGruba = false;
                foreach (KolumnaRaportu kolumnaRaportu in menDetale.Kolumny)
                {
                    kolumnaRaportu.Czcionka.Bold = liniaGruba;
                }
                if (bwDaneOps != null)
                {
                    foreach (KolumnaRaportu kolumnaRaportu in menDetale.Kolumny)
                    {
                        string nazwaKolumny = kolumnaRaportu.NazwaKolumny;
                        bool widoczna = true;
                        // A value is blanked only in a column that is not summed (BinarySearch
                        // below 0) or is tied directly to the contract, is not a component-group
                        // column, and only when the previous row is not a sum row.
                        if ((Array.BinarySearch(kolumnyKtoreSumowac, nazwaKolumny) < 0 ||
                            cntrl.KolumnyBezposrednioPrzyUmowie.Contains(nazwaKolumny))
                            && (!cntrl.KolumnyGrupySkladniki.Contains(nazwaKolumny))
                            && (bwDaneOps.IsCustWierszSumyNull() || !bwDaneOps.CustWierszSumy))
                        {
                            string tu1 = bwDane.IsRobTypUmowyNull() ? "" : bwDane.RobTypUmowy;
                            string u1 = bwDane.IsRobNrUmowyNull() ? "" : bwDane.RobNrUmowy;
                            string tu2 = bwDaneOps.IsRobTypUmowyNull() ? "" : bwDaneOps.RobTypUmowy;
                            string u2 = bwDaneOps.IsRobNrUmowyNull() ? "" : bwDaneOps.RobNrUmowy;
                            // It is hidden only when the previous row has the same person and
                            // contract and an equal non-null value, so repeated values print once
                            // per block.
                            if (bwDane.RobNrEwid == bwDaneOps.RobNrEwid && u1 == u2 && tu1 == tu2)
                            {
                                if (!bwDane.IsNull(nazwaKolumny) && !bwDaneOps.IsNull(nazwaKolumny)
                                    && bwDane[nazwaKolumny].Equals(bwDaneOps[nazwaKolumny]))
                                {
                                    widoczna = false;
                                }
                            }
                        }
                        kolumnaRaportu.Widoczna = widoczna;
                    }
                }
            }
        }

        /// <summary>
        /// Each property looks up a named field in the report definition loaded from resources, so
        /// the names here must match that definition.
        /// </summary>
        private C1.Win.C1Report.Field PoleTytulRaportu
        {
            get
            {
                return rptRaportWyboru.Fields["txtTytulRaportu"];
            }
        }

        private C1.Win.C1Report.Field PoleRaportWyboru
        {
            get
            {
                return rptRaportWyboru.Fields["txtRaportWyboru"];
            }
        }

        private C1.Win.C1Report.Field PoleMenNaglowki
        {
            get
            {
                return rptNaglowki.Fields["menNaglowki"];
            }
        }
        private C1.Win.C1Report.Field PoleMenNumery
        {
            get
            {
                return rptNumeryKolumn.Fields["menNumery"];
            }
        }
        private C1.Win.C1Report.Field PoleMenFiltr
        {
            get
            {
                return rptTabelaFiltra.Fields["menFiltr"];
            }
        }
        private C1.Win.C1Report.Field PoleMenDetale
        {
            get
            {
                return rptDetale.Fields["menDetale"];
            }
        }
        /// <summary>
        /// The sum field sits in the detail report next to menDetale, so it uses the same column
        /// layout.
        /// </summary>
        private C1.Win.C1Report.Field PoleMenSuma
        {
            get
            {
                return rptDetale.Fields["menSuma"];
            }
        }
        /// <summary>
        /// The separator line whose visibility StartSection sets for each row.
        /// </summary>
        private C1.Win.C1Report.Field PoleDetaleLiniaDol
        {
            get
            {
                return rptDetale.Fields["lnLiniaDol"];
            }
        }
    }
}
