/*
 * Prints a yearly per-employee table of PPK amounts and income. The printout is built from five
 * C1Report definitions (selection header, empty report, column header table, column number table
 * and detail rows) handed to a FrmWydruk. PokazWyborParamtrow must run first: it creates the
 * FrmWydruk and reports whether the user cancelled. PokazWydruk then creates a fresh DSRptPitPPK
 * and writes the year into the selection report. Next it builds three aligned column sets, fills
 * the dataset through CntrlPPK inside a progress dialog, binds the sorted rows to the detail
 * report, scales every part to the main report and shows the result.
 */
using System;
using System.Windows.Forms;

using Infra.Bezpieczenstwo;
using Infra.Formy;
using Wydruki.Prezentacja;

namespace Infra.KP.PPK.Wydruki
{
    public partial class RptPitPPK : Form
    {
        Uprawnienia upr;
        CntrlPPK cntrl;
        /// <summary>
        /// Created by PokazWyborParamtrow and required by PokazWydruk, which throws
        /// InvalidOperationException while this field is still null.
        /// </summary>
        global::Wydruki.Prezentacja.FrmWydruk cWydruk;
        MenedzerKolumnRaportu menNaglowki;
        MenedzerKolumnRaportu menNumery;
        MenedzerKolumnRaportu menDetale;
        string idPPK;
        int rok;
        DSRptPitPPK ds;
        /// <summary>
        /// Replaced in PokazWydruk by a BindingSource over the new dataset's PitPPK table before
        /// anything is bound to it.
        /// </summary>
        BindingSource bds = new BindingSource();

        public RptPitPPK(Uprawnienia upr, CntrlPPK cntrl)
        {
            InitializeComponent();
            this.upr = upr;
            this.cntrl = cntrl;
        }

        /// <summary>
        /// Each call creates a new FrmWydruk from the five reports, an empty BindingSource and an
        /// empty string array. The result is true unless that form reports Anuluj.
        /// </summary>
        public bool PokazWyborParamtrow(IWin32Window oknoRodzica)
        {
            cWydruk = new FrmWydruk(oknoRodzica, upr, "NKP", "KP-US-PIT-04", rptRaportWyboru, rptPusty, rptTabelaNaglowkow, rptTabelaNumerow, rptDetale, null, null, false, null, new BindingSource(), null, new string[0]);
			return (cWydruk.Anuluj == false);
        }

        /// <summary>
        /// The order of steps matters. The dataset is created first, because PrzygotujKolumny reads
        /// its column names from ds. Data is loaded only after the columns are prepared, and only
        /// then are sizes adjusted and the form shown. rok and idPPK are kept in fields because
        /// WypelnijRaportWyboru and PobierzDane read them from there.
        /// </summary>
        public void PokazWydruk(int rok, String idPPK, IWin32Window oknoRodzica)
        {
            if (cWydruk == null)
                throw new InvalidOperationException("Przed wydrukowaniem trzeba wywołać PokazWyborParametrow!");
            this.rok = rok;
            this.idPPK = idPPK;
            ds = new DSRptPitPPK();
            bds = new BindingSource(ds, ds.PitPPK.TableName);
            WypelnijRaportWyboru();
			PrzygotujKolumny();
            PobierzDane(oknoRodzica);

            //skalowanie
            SkalowanieRaportow skal = new SkalowanieRaportow();
            // The main report is fitted to the page width first, and each sub-report is then
            // fitted to the main report's width, so this order must be kept.
            skal.DostusujSzerokoscDoStrony(cWydruk.RaportGlowny);
            skal.DostusujSzerokoscDoRaportu(rptDetale, cWydruk.RaportGlowny);
            skal.DostusujSzerokoscDoRaportu(rptTabelaNumerow, cWydruk.RaportGlowny);
            skal.DostusujSzerokoscDoRaportu(rptTabelaNaglowkow, cWydruk.RaportGlowny);
            skal.DostusujSzerokoscDoRaportu(rptRaportWyboru, cWydruk.RaportGlowny);
            // Converts 10 mm to inches and then to twips, about 567 at 1440 twips per inch, which
            // is half the margin used by RptListaOsob.
            double margines = SkalowanieRaportow.InchesToTwips(SkalowanieRaportow.MmToInch(10));
            skal.MinimalizujMarginesy(cWydruk.RaportGlowny, margines);
            cWydruk.PokazSlownik(oknoRodzica);
        }
		
		/// <summary>
		/// Loads the data inside a modal progress dialog that cannot be cancelled. The Logika
		/// delegate fills ds through CntrlPPK.DajDaneDoWydrukuPitPPK and hands it the dialog's
		/// reporter. If the dialog ends with Abort, the exception kept in d.Blad is rethrown, so
		/// sorting and binding are skipped.
		/// </summary>
		private void PobierzDane(IWin32Window oknoRodzica)
        {
            using (Infra.Formy.RaportPostepuDialog d = new Infra.Formy.RaportPostepuDialog())
            {
                d.Text = "Przygotowywanie wydruku";
                d.InformacjaPoczatkowa = "Przygotowywanie danych, proszę czekać...";
                d.InformacjaFormat = "Przygotowywanie danych, proszę czekać {1}/{2}...";
                d.MoznaAnulowac = false;
                d.Logika = (reporter) =>
                {
                    cntrl.DajDaneDoWydrukuPitPPK(idPPK, rok, ds, reporter);
                    return null;
                };
                d.ShowDialog(oknoRodzica);
                if (d.DialogResult == DialogResult.Abort)
                    throw d.Blad;
            }

            // The rows are sorted by surname and first names only after loading, and the sorted
            // view becomes the detail report's record source.
            bds.Sort = ds.PitPPK.NazwiskoImieColumn.ColumnName;
            rptDetale.DataSource.Recordset = bds;
        }

        void WypelnijRaportWyboru()
        {
            // Sets the year line of the selection report, so it must run after rok has been
            // assigned in PokazWydruk.
            PoleStanNaRok.Text = "Stan na rok: " + rok.ToString();
        }
		
        /// <summary>
        /// Builds ten columns across three managers. Each column has a header caption, a column
        /// number from "1" to "10", and a detail column bound to a PitPPK column, whose name is
        /// also used as the detail column's own name. Widths are set only on the header columns, as
        /// percentages: 4 + 17 + 4 + 7 × 10 = 95. Every triple is added to all three managers in
        /// the same order, so positions line up across the tables.
        /// </summary>
        void PrzygotujKolumny()
        {
            menNaglowki = new MenedzerKolumnRaportu(PoleMenNaglowki);
            menDetale = new MenedzerKolumnRaportu(PoleMenDetale);
            menNumery = new MenedzerKolumnRaportu(PoleMenNumery);
            KolumnaRaportu nagNrEwidNagl = new KolumnaStala("nagNrEwid", "Nr ewid.");
            KolumnaRaportu nagNrEwidNum = new KolumnaStala("nrNrEwid", "1");
            KolumnaRaportu nagNrEwidDane = new KolumnaWyliczana(ds.PitPPK.NrEwidColumn.ColumnName, ds.PitPPK.NrEwidColumn.ColumnName);
            nagNrEwidNagl.StylKolumny.SizeType = SizeType.Percent;
            nagNrEwidNagl.StylKolumny.Width = 4;
            menNaglowki.DodajKolumne(nagNrEwidNagl);
            menNumery.DodajKolumne(nagNrEwidNum);
            menDetale.DodajKolumne(nagNrEwidDane);
            KolumnaRaportu nagNazNagl = new KolumnaStala("nagNaz", "Nazwisko i imiona");
            KolumnaRaportu nagNazNum = new KolumnaStala("NrNaz", "2");
            KolumnaRaportu nagNazDane = new KolumnaWyliczana(ds.PitPPK.NazwiskoImieColumn.ColumnName, ds.PitPPK.NazwiskoImieColumn.ColumnName);
            nagNazNagl.StylKolumny.SizeType = SizeType.Percent;
            nagNazNagl.StylKolumny.Width = 17;
            menNaglowki.DodajKolumne(nagNazNagl);
            menNumery.DodajKolumne(nagNazNum);
            menDetale.DodajKolumne(nagNazDane);
            KolumnaRaportu nagRejNagl = new KolumnaStala("nagRej", "Rej. płac");
            KolumnaRaportu nagRejNum = new KolumnaStala("nrRej", "3");
            KolumnaRaportu nagRejDane = new KolumnaWyliczana(ds.PitPPK.RejestrLPColumn.ColumnName, ds.PitPPK.RejestrLPColumn.ColumnName);
            nagRejNagl.StylKolumny.SizeType = SizeType.Percent;
            nagRejNagl.StylKolumny.Width = 4;
            menNaglowki.DodajKolumne(nagRejNagl);
            menNumery.DodajKolumne(nagRejNum);
            menDetale.DodajKolumne(nagRejDane);
            KolumnaRaportu nagPPKPracodawcaNagl = new KolumnaStala("nagPPKPracodawca", "PPK pracod. przekazana");
            KolumnaRaportu nagPPKPracodawcaNum = new KolumnaStala("nrPPKPracodawca", "4");
            KolumnaRaportu nagPPKPracodawcaDane = new KolumnaWyliczana(ds.PitPPK.PPKPracodawcaColumn.ColumnName, ds.PitPPK.PPKPracodawcaColumn.ColumnName);
            nagPPKPracodawcaNagl.StylKolumny.SizeType = SizeType.Percent;
            nagPPKPracodawcaNagl.StylKolumny.Width = 10;
            ((KolumnaWyliczana)nagPPKPracodawcaDane).Format = "N2";
            menNaglowki.DodajKolumne(nagPPKPracodawcaNagl);
            menNumery.DodajKolumne(nagPPKPracodawcaNum);
            menDetale.DodajKolumne(nagPPKPracodawcaDane);
            KolumnaRaportu nagPPKPrzychodLPNagl = new KolumnaStala("nagPPKPrzychodLP", "PPK przychód w l.płac w m-cu przekaz.");
            KolumnaRaportu nagPPKPrzychodLPNum = new KolumnaStala("nrPPKPrzychodLP", "5");
            KolumnaRaportu nagPPKPrzychodLPDane = new KolumnaWyliczana(ds.PitPPK.PPKPrzychodLPColumn.ColumnName, ds.PitPPK.PPKPrzychodLPColumn.ColumnName);
            nagPPKPrzychodLPNagl.StylKolumny.SizeType = SizeType.Percent;
            nagPPKPrzychodLPNagl.StylKolumny.Width = 10;
            ((KolumnaWyliczana)nagPPKPrzychodLPDane).Format = "N2";
            menNaglowki.DodajKolumne(nagPPKPrzychodLPNagl);
            menNumery.DodajKolumne(nagPPKPrzychodLPNum);
            menDetale.DodajKolumne(nagPPKPrzychodLPDane);
            KolumnaRaportu nagPPKDoRozlPitNagl = new KolumnaStala("nagPPKDoRozlPit", "PPK do rozl. w PIT-11");
            KolumnaRaportu nagPPKDoRozlPitNum = new KolumnaStala("nrPPKDoRozlPit", "6");
            KolumnaRaportu nagPPKDoRozlPitDane = new KolumnaWyliczana(ds.PitPPK.PPKDoRozlPitColumn.ColumnName, ds.PitPPK.PPKDoRozlPitColumn.ColumnName);
            nagPPKDoRozlPitNagl.StylKolumny.SizeType = SizeType.Percent;
            nagPPKDoRozlPitNagl.StylKolumny.Width = 10;
            ((KolumnaWyliczana)nagPPKDoRozlPitDane).Format = "N2";
            menNaglowki.DodajKolumne(nagPPKDoRozlPitNagl);
            menNumery.DodajKolumne(nagPPKDoRozlPitNum);
            menDetale.DodajKolumne(nagPPKDoRozlPitDane);
            KolumnaRaportu nagPrzyOgolemLPNagl = new KolumnaStala("nagPrzyOgolemLP", "Przychód ogółem wg l.płac (w tym PPK)");
            KolumnaRaportu nagPrzyOgolemLPNum = new KolumnaStala("nrPrzyOgolemLP", "7");
            KolumnaRaportu nagPrzyOgolemLPDane = new KolumnaWyliczana(ds.PitPPK.PrzyOgolemLPColumn.ColumnName, ds.PitPPK.PrzyOgolemLPColumn.ColumnName);
            nagPrzyOgolemLPNagl.StylKolumny.SizeType = SizeType.Percent;
            nagPrzyOgolemLPNagl.StylKolumny.Width = 10;
            ((KolumnaWyliczana)nagPrzyOgolemLPDane).Format = "N2";
            menNaglowki.DodajKolumne(nagPrzyOgolemLPNagl);
            menNumery.DodajKolumne(nagPrzyOgolemLPNum);
            menDetale.DodajKolumne(nagPrzyOgolemLPDane);
            KolumnaRaportu nagPrzyOgolemKPNagl = new KolumnaStala("nagPrzyOgolemKP", "Przychód ogółem w karcie podatkowej");
            KolumnaRaportu nagPrzyOgolemKPNum = new KolumnaStala("nrPrzyOgolemKP", "8");
            KolumnaRaportu nagPrzyOgolemKPDane = new KolumnaWyliczana(ds.PitPPK.PrzyOgolemKPColumn.ColumnName, ds.PitPPK.PrzyOgolemKPColumn.ColumnName);
            nagPrzyOgolemKPNagl.StylKolumny.SizeType = SizeType.Percent;
            nagPrzyOgolemKPNagl.StylKolumny.Width = 10;
            ((KolumnaWyliczana)nagPrzyOgolemKPDane).Format = "N2";
            menNaglowki.DodajKolumne(nagPrzyOgolemKPNagl);
            menNumery.DodajKolumne(nagPrzyOgolemKPNum);
            menDetale.DodajKolumne(nagPrzyOgolemKPDane);
            KolumnaRaportu nagRoznPrzyLPKPNagl = new KolumnaStala("nagRoznPrzyLPKP", "Różnica przychodu w karcie podatkowej i l.płac");
            KolumnaRaportu nagRoznPrzyLPKPNum = new KolumnaStala("nrRoznPrzyLPKP", "9");
            KolumnaRaportu nagRoznPrzyLPKPDane = new KolumnaWyliczana(ds.PitPPK.RoznPrzyLPKPColumn.ColumnName, ds.PitPPK.RoznPrzyLPKPColumn.ColumnName);
            nagRoznPrzyLPKPNagl.StylKolumny.SizeType = SizeType.Percent;
            nagRoznPrzyLPKPNagl.StylKolumny.Width = 10;
            ((KolumnaWyliczana)nagRoznPrzyLPKPDane).Format = "N2";
            menNaglowki.DodajKolumne(nagRoznPrzyLPKPNagl);
            menNumery.DodajKolumne(nagRoznPrzyLPKPNum);
            menDetale.DodajKolumne(nagRoznPrzyLPKPDane);
            KolumnaRaportu nagSaldoRoznicNagl = new KolumnaStala("nagSaldoRoznic", "Saldo różnic");
            KolumnaRaportu nagSaldoRoznicNum = new KolumnaStala("nrSaldoRoznic", "10");
            KolumnaRaportu nagSaldoRoznicDane = new KolumnaWyliczana(ds.PitPPK.SaldoRoznicColumn.ColumnName, ds.PitPPK.SaldoRoznicColumn.ColumnName);
            nagSaldoRoznicNagl.StylKolumny.SizeType = SizeType.Percent;
            nagSaldoRoznicNagl.StylKolumny.Width = 10;
            ((KolumnaWyliczana)nagSaldoRoznicDane).Format = "N2";
            menNaglowki.DodajKolumne(nagSaldoRoznicNagl);
            menNumery.DodajKolumne(nagSaldoRoznicNum);
            menDetale.DodajKolumne(nagSaldoRoznicDane);
            // Both the number row and the detail row are synchronised against the header manager
            // only after all ten columns are added, because the headers are the only columns
            // carrying widths.
            menNumery.SynchronizujKolumnyWgManagera(menNaglowki);
            menDetale.SynchronizujKolumnyWgManagera(menNaglowki);
            // Long header captions are allowed to wrap. All three tables use the same margin of 40
            // on both sides, so text in a column stays aligned across them.
            foreach (KolumnaRaportu k in menNaglowki.Kolumny)
            {
                k.WordWrap = true;
                k.MarginesLewo = 40;
                k.MarginesPrawo = 40;
            }
            foreach (KolumnaRaportu k in menNumery.Kolumny)
            {
                // Column numbers are aligned right and centred vertically.
                k.Wyrownanie = C1.Win.C1Report.FieldAlignEnum.RightMiddle;
                k.MarginesLewo = 40;
                k.MarginesPrawo = 40;
            }
            foreach (KolumnaRaportu k in menDetale.Kolumny)
            {
                k.MarginesLewo = 40;
                k.MarginesPrawo = 40;
            }
        }

        /// <summary>
        /// The header and number managers both use a field named "menedzerKolumn", each in its own
        /// report definition, while the detail field is named "menDetale". These names must match
        /// the definitions loaded from resources.
        /// </summary>
        public C1.Win.C1Report.Field PoleMenNaglowki
        {
            get { return rptTabelaNaglowkow.Fields["menedzerKolumn"]; }
        }
        public C1.Win.C1Report.Field PoleMenNumery
        {
            get { return rptTabelaNumerow.Fields["menedzerKolumn"]; }
        }
        public C1.Win.C1Report.Field PoleMenDetale
        {
            get { return rptDetale.Fields["menDetale"]; }
        }
        /// <summary>
        /// This is the field in the selection report that WypelnijRaportWyboru fills with the year.
        /// </summary>
        public C1.Win.C1Report.Field PoleStanNaRok
        {
            get { return rptRaportWyboru.Fields["txtStanNaRok"]; }
		}
    }
}
