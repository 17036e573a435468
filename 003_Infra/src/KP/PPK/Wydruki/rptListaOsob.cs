/*
 * Prints a list of employees from a DSPPK dataset as a C1Report and shows it in a modal
 * print-preview dialog. PokazWydruk fills the report's header fields with the company name,
 * address and place with date, all read from the active company record. It then calls
 * PrzygotujKolumny to build matching header and detail columns, binds a sorted BindingSource over
 * the PracDoAkcjiZbiorczej table, scales the report to the page and opens the preview. Both
 * Pokaz... flags must be set before PokazWydruk, because PrzygotujKolumny reads them while it
 * builds the columns.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Konwersje;
using Infra.XInfra;

namespace Infra.KP.PPK.Wydruki
{
    public partial class RptListaOsob : Form
    {
        Uprawnienia upr;
        CntrlPPK cntrl;
        MenedzerKolumnRaportu menNaglowki;
        MenedzerKolumnRaportu menDetale;
        DSPPK ds;
        BindingSource bds;
        /// <summary>
        /// Defaults to true, so the PPK status column is printed unless a caller turns it off
        /// before PokazWydruk.
        /// </summary>
        public bool PokazKolumneStatusPPK { get; set; } = true;



        public RptListaOsob(Uprawnienia upr, CntrlPPK cntrl)
        {
            InitializeComponent();
            this.upr = upr;
            this.cntrl = cntrl;
        }

        /// <summary>
        /// Returns true without showing anything, so a caller that checks the result always goes on
        /// to PokazWydruk.
        /// </summary>
        public bool PokazWyborParametrow(IWin32Window oknoRodzica)
        {
			return true;
        }

        /// <summary>
        /// Defaults to false. When it is set before PokazWydruk, an 8 percent "Data uprawnień do
        /// PPK" column is added as the last column of the table.
        /// </summary>
        public bool PokazKolumneDataOtrzymaniaUprawnienDoPPK { get; set; }

        /// <summary>
        /// Returns only after the preview is closed. dataWydruku is printed only as a short date in
        /// the current culture.
        /// </summary>
        public void PokazWydruk(DSPPK ds, string tytul, string podtytul, DateTime dataWydruku, IWin32Window oknoRodzica)
        {
            // Stored in a field before PrzygotujKolumny runs, because that method takes its column
            // names from ds.PracDoAkcjiZbiorczej.
            this.ds = ds;
            XFirmaCechy cechy = XFirmaCechy.DajObiektAktywny(CntrlXOkresy.okresFirmy.okresO, "XFC");
            PoleTxtNazwaFirmy.Text = Strings.JoinBezPustych(Environment.NewLine, cechy.naFirmy1, cechy.naFirmy2, cechy.naFirmy3, cechy.naFirmy4);
            String krajNaPL = null;
            // The country name is looked up only when a country code is set and differs from "PL",
            // compared case-insensitively. Domestic addresses, and codes with no XPanstwa entry,
            // leave krajNaPL null.
            if (cechy.syKraj != null && !string.Equals(cechy.syKraj, "PL", StringComparison.CurrentCultureIgnoreCase))
            {
                XPanstwa kraj = XPanstwa.DajObiekt(cechy.syKraj);
                if (kraj != null)
                    krajNaPL = kraj.naPL;
            }
            String mStala = null;
            // Zero means no town is assigned, so no lookup is done and mStala stays null. The
            // postal town below follows the same rule with idPocztaMiejsc.
            if (cechy.idMiejscowosc != 0)
            {
                XSlMiast miasto = XSlMiast.DajObiekt(cechy.idMiejscowosc);
                if (miasto != null)
                    mStala = miasto.nMiasta;
            }
            String mNaleznosci = null;
            if (cechy.idPocztaMiejsc != 0)
            {
                XSlMiast miasto = XSlMiast.DajObiekt(cechy.idPocztaMiejsc);
                if (miasto != null)
                    mNaleznosci = miasto.nMiasta;
			}
            // Both town names, the raw country code and the translated country name are passed to
            // Strings.DajAdres, which builds the address text.
            String adres = Strings.DajAdres(mStala, mNaleznosci, cechy.kodPoczt, cechy.ulica, cechy.nrDomu, cechy.nrLokalu, cechy.syKraj, krajNaPL);
            PoleTxtAdresFirmy.Text = adres;
            // Falls back to the postal town when the main town is missing. If both are missing,
            // the line starts with ", " followed by the date.
            PoleTxtMiejscowoscData.Text = (mStala ?? mNaleznosci) + ", " + dataWydruku.ToShortDateString();
            PoleTytulWydruku.Text = tytul;
            PolePodtytulWydruku.Text = podtytul;
            PrzygotujKolumny();
            bds = new BindingSource(ds, ds.PracDoAkcjiZbiorczej.TableName);
            // Rows are ordered by the employee group sort key first, then by surname and first
            // names within each group.
            bds.Sort = ds.PracDoAkcjiZbiorczej.CustGrupaPracSortColumn.ColumnName + ", " + ds.PracDoAkcjiZbiorczej.NazwiskoImieColumn.ColumnName;
            rptWydruk.DataSource.Recordset = bds;
            SkalowanieRaportow skal = new SkalowanieRaportow();
            skal.DostusujSzerokoscDoStrony(rptWydruk);
            // Converts 20 mm to inches and then to twips, about 1134 at 1440 twips per inch, and
            // passes that as the margin value to MinimalizujMarginesy.
            double margines = SkalowanieRaportow.InchesToTwips(SkalowanieRaportow.MmToInch(20));
            skal.MinimalizujMarginesy(rptWydruk, margines);
            using (C1PrintPreviewForm wyniki = new C1PrintPreviewForm())
            {
                wyniki.Raport = rptWydruk;
                wyniki.ShowDialog(oknoRodzica);
            }
        }

        /// <summary>
        /// Creates new managers on every call, so each PokazWydruk rebuilds the columns from
        /// scratch. Each fixed-text header column is added together with its detail column, which
        /// is bound by name to a PracDoAkcjiZbiorczej column, so both managers hold their columns
        /// in the same order. Widths are set only on the header columns, as percentages: the fixed
        /// columns add up to 56, or 64 with the status column and 72 with both optional columns.
        /// </summary>
        void PrzygotujKolumny()
        {
            menNaglowki = new MenedzerKolumnRaportu(PoleMenNaglowki);
            menDetale = new MenedzerKolumnRaportu(PoleMenDetale);
            KolumnaRaportu nagLp = new KolumnaStala("nagLp", "Lp");
            // The detail Lp column is given the detail manager, while the header column only shows
            // the fixed text "Lp".
            KolumnaRaportu detLp = new KolumnaLP("LPNag", this.menDetale);
            menNaglowki.DodajKolumne(nagLp);
            menDetale.DodajKolumne(detLp);
            nagLp.StylKolumny.SizeType = SizeType.Percent;
            nagLp.StylKolumny.Width = 4;
            KolumnaRaportu nagNr = new KolumnaStala("nagNrEwid", "Nr ewid.");
            KolumnaRaportu detNr = new KolumnaWyliczana("detNrEwid", ds.PracDoAkcjiZbiorczej.NrEwidColumn.ColumnName);
            menNaglowki.DodajKolumne(nagNr);
            menDetale.DodajKolumne(detNr);
            nagNr.StylKolumny.SizeType = SizeType.Percent;
            nagNr.StylKolumny.Width = 4;
            KolumnaRaportu nagNaz = new KolumnaStala("nagNaz", "Nazwisko i imiona");
            KolumnaRaportu detNaz = new KolumnaWyliczana("detNaz", ds.PracDoAkcjiZbiorczej.NazwiskoImieColumn.ColumnName);
            menNaglowki.DodajKolumne(nagNaz);
            menDetale.DodajKolumne(detNaz);
            nagNaz.StylKolumny.SizeType = SizeType.Percent;
            nagNaz.StylKolumny.Width = 20;
            KolumnaRaportu nagDataUr = new KolumnaStala("nagDataUr", "Data urodzenia");
            KolumnaRaportu detDataUr = new KolumnaWyliczana("detDataUr", ds.PracDoAkcjiZbiorczej.DataUrodzColumn.ColumnName);
            menNaglowki.DodajKolumne(nagDataUr);
            menDetale.DodajKolumne(detDataUr);
            ((KolumnaWyliczana)detDataUr).Format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            nagDataUr.StylKolumny.SizeType = SizeType.Percent;
            nagDataUr.StylKolumny.Width = 8;
            KolumnaRaportu nagWiek = new KolumnaStala("nagWiek", "Wiek");
            KolumnaRaportu detWiek = new KolumnaWyliczana("detWiek", ds.PracDoAkcjiZbiorczej.WiekColumn.ColumnName);
            menNaglowki.DodajKolumne(nagWiek);
            menDetale.DodajKolumne(detWiek);
            nagWiek.StylKolumny.SizeType = SizeType.Percent;
            nagWiek.StylKolumny.Width = 4;
            KolumnaRaportu nagStatusZ = new KolumnaStala("nagStatusZ", "Status zatr.");
            KolumnaRaportu detStatusZ = new KolumnaWyliczana("detStatusZ", ds.PracDoAkcjiZbiorczej.StatusXKOPColumn.ColumnName);
            menNaglowki.DodajKolumne(nagStatusZ);
            menDetale.DodajKolumne(detStatusZ);
            nagStatusZ.StylKolumny.SizeType = SizeType.Percent;
            nagStatusZ.StylKolumny.Width = 4;
            KolumnaRaportu nagZUS = new KolumnaStala("nagZUS", "Płaci ZUS");
            KolumnaRaportu detZUS = new KolumnaWyliczana("detZUS", ds.PracDoAkcjiZbiorczej.CzyPlaciSkladkiZUSColumn.ColumnName);
            menNaglowki.DodajKolumne(nagZUS);
            menDetale.DodajKolumne(detZUS);
            ((KolumnaWyliczana)detZUS).CheckBox = C1.Win.C1Report.CheckBoxEnum.CheckBox;
            ((KolumnaWyliczana)detZUS).Wyrownanie = C1.Win.C1Report.FieldAlignEnum.LeftMiddle;
            nagZUS.StylKolumny.SizeType = SizeType.Percent;
            nagZUS.StylKolumny.Width = 4;
            KolumnaRaportu nagStaz = new KolumnaStala("nagStaz", "Staż dla PPK");
            KolumnaRaportu detStaz = new KolumnaWyliczana("detStaz", ds.PracDoAkcjiZbiorczej.StazDoPPKOpisColumn.ColumnName);
            menNaglowki.DodajKolumne(nagStaz);
            menDetale.DodajKolumne(detStaz);
            nagStaz.StylKolumny.SizeType = SizeType.Percent;
            nagStaz.StylKolumny.Width = 8;
            if (PokazKolumneStatusPPK)
            {
                KolumnaRaportu nagStatus = new KolumnaStala("nagStatus", "Status PPK");
                KolumnaRaportu detStatus = new KolumnaWyliczana("detStatus", ds.PracDoAkcjiZbiorczej.StatusPPKColumn.ColumnName);
                menNaglowki.DodajKolumne(nagStatus);
                menDetale.DodajKolumne(detStatus);
                nagStatus.StylKolumny.SizeType = SizeType.Percent;
                nagStatus.StylKolumny.Width = 8;
            }
            if (PokazKolumneDataOtrzymaniaUprawnienDoPPK)
            {
                KolumnaRaportu nagDataUpr = new KolumnaStala("nagDataUpr", "Data uprawnień do PPK");
                KolumnaRaportu detDataUpr = new KolumnaWyliczana("detDataUpr", ds.PracDoAkcjiZbiorczej.DataOtrzymaniaUprawnienDoPPKColumn.ColumnName);
                menNaglowki.DodajKolumne(nagDataUpr);
                menDetale.DodajKolumne(detDataUpr);
                nagDataUpr.StylKolumny.SizeType = SizeType.Percent;
                nagDataUpr.StylKolumny.Width = 8;
            }
            // Called only after every column is in place, so the detail columns are synchronised
            // against the complete header set, which is the only set carrying widths.
            menDetale.SynchronizujKolumnyWgManagera(menNaglowki);
            // Header and detail columns get the same left and right margin of 70, so text in one
            // column lines up across both rows.
            foreach (KolumnaRaportu k in menNaglowki.Kolumny)
            {
                k.MarginesLewo = 70;
                k.MarginesPrawo = 70;
            }
            foreach (KolumnaRaportu k in menDetale.Kolumny)
            {
                k.MarginesLewo = 70;
                k.MarginesPrawo = 70;
            }
        }
		
		
        /// <summary>
        /// Each Pole... property indexes rptWydruk.Fields by name on every access. The names must
        /// match fields in the report definition that InitializeComponent loads from resources.
        /// </summary>
        public C1.Win.C1Report.Field PoleTxtNazwaFirmy
        {
            get { return rptWydruk.Fields["txtNazwaFirmy"]; }
        }
        public C1.Win.C1Report.Field PoleTxtAdresFirmy
        {
            get { return rptWydruk.Fields["txtAdresFirmy"]; }
        }
        public C1.Win.C1Report.Field PoleTxtMiejscowoscData
        {
            get { return rptWydruk.Fields["txtMiejscowoscData"]; }
        }
        public C1.Win.C1Report.Field PoleTytulWydruku
        {
            get { return rptWydruk.Fields["txtTytul"]; }
        }
        public C1.Win.C1Report.Field PolePodtytulWydruku
        {
            get { return rptWydruk.Fields["txtPodtytul"]; }
        }
        /// <summary>
        /// This field and PoleMenDetale are passed to the MenedzerKolumnRaportu constructors in
        /// PrzygotujKolumny.
        /// </summary>
        public C1.Win.C1Report.Field PoleMenNaglowki
        {
            get { return rptWydruk.Fields["menNaglowki"]; }
        }
        public C1.Win.C1Report.Field PoleMenDetale
        {
            get { return rptWydruk.Fields["menDetale"]; }
        }
		
		private void rptWydruk_StartSection(object sender, C1.Win.C1Report.ReportEventArgs e)
		{
			
		}
    }
}
