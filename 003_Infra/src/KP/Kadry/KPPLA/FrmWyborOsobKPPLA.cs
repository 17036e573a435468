/*
 * Adds payroll card functions to the inherited person-selection window: four toolbar buttons and
 * an "Aktualizacje kartotek" menu of collective actions, all built in the constructor that takes
 * permissions. The tax, fixed-component and benefit buttons first ask for start conditions in a
 * modal dialog, then open a non-modal card window built from the context of the selected people.
 * The earnings button opens its window directly. Menu items either open modal windows or call
 * methods on the single CntrlKPPla instance held in cntrl.
 */
using System;
using System.Windows.Forms;
using Infra.KP.Wspolne.Model;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry;
using Infra.KP.Properties;
using Infra.KP.Wspolne.Widok;
using Infra.Formy;
using Infra.KP.Kadry.KPEKP_ABSENC;
using Infra.Standardy;

namespace Infra.KP.Kadry.KPPLA
{
    public partial class FrmWyborOsobKPPLA : FrmWyborOsob
    {

        /// <summary>
        /// A single controller shared by the menu handlers and passed to the collective-action
        /// windows. It is created only in the constructor taking permissions, which is also the
        /// only place those handlers are attached.
        /// </summary>
        CntrlKPPla cntrl;
        public EventHandler mnuKPPlaStaleWydruk_Click { get; set; }
        /// <summary>
        /// Builds only the designer layout. No toolbar buttons, no menu and no controller are
        /// added, so a window made this way offers none of the payroll functions.
        /// </summary>
        public FrmWyborOsobKPPLA()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Okno wyboru osób dla funkcji związanych z kartotekami płacowymi
        /// </summary>
        /// <param name="upr">uprawnienia</param>
        public FrmWyborOsobKPPLA(Infra.Bezpieczenstwo.Uprawnienia upr)
            : base(upr)
        {


            InitializeComponent();

            cntrl = new CntrlKPPla(upr);
            // This is set before any button is added, so every image on this toolbar, including
            // the four below, is drawn at 32 by 32 pixels.
            this.toolPasekNarzedzi.ImageScalingSize = new System.Drawing.Size(32, 32);

            // The line break in the text, together with ImageAboveText, gives a two-line caption
            // under the icon; all four buttons use the same layout.
            var tbtnKartaPodatkowa = new ToolStripButton("Karta\npodatkowa");
            tbtnKartaPodatkowa.Image = Resources.Karta_podatkowa_48;
            tbtnKartaPodatkowa.TextImageRelation = TextImageRelation.ImageAboveText;
            // Tag holds two permission codes: a base code and a more specific variant. Every
            // toolbar button and menu item here gets such a pair.
            tbtnKartaPodatkowa.Tag = new string[] { "KP-PLA-PODAT", "KP-PLA-PODAT-EDYCJA" };
            tbtnKartaPodatkowa.Click += btnPodatki_Click;
            this.toolPasekNarzedzi.Items.Add(tbtnKartaPodatkowa);

            var tbtnStaleSkladnkiPlac = new ToolStripButton("Stałe\nskładniki płac");
            tbtnStaleSkladnkiPlac.Image = Resources.Stale_skladniki_plac_48;
            tbtnStaleSkladnkiPlac.TextImageRelation = TextImageRelation.ImageAboveText;
            tbtnStaleSkladnkiPlac.Tag = new string[] { "KP-PLA-STALE", "KP-PLA-STALE-EDYCJA" };
            tbtnStaleSkladnkiPlac.Click += btnStale_Click;
            this.toolPasekNarzedzi.Items.Add(tbtnStaleSkladnkiPlac);

            var tbtnKartaZasilkowa = new ToolStripButton("Karta\nzasiłkowa");
            tbtnKartaZasilkowa.Image = Resources.Karta_zasilkowa_48;
            tbtnKartaZasilkowa.TextImageRelation = TextImageRelation.ImageAboveText;
            tbtnKartaZasilkowa.Tag = new string[] { "KP-PLA-ZASILKI", "KP-PLA-ZASILKI-EDYCJA" };
            tbtnKartaZasilkowa.Click += btnZasilki_Click;
            this.toolPasekNarzedzi.Items.Add(tbtnKartaZasilkowa);

            var tbtnKartaZarobkowa = new ToolStripButton("Karta\nzarobkowa");
            tbtnKartaZarobkowa.Image = Resources.Karta_zarobkowa_48;
            tbtnKartaZarobkowa.TextImageRelation = TextImageRelation.ImageAboveText;
            tbtnKartaZarobkowa.Tag = new string[] { "KP-PLA-ZAROBKI", "KP-PLA-ZAROBKI-EDYCJA" };
            tbtnKartaZarobkowa.Click += btnZarobki_Click;
            this.toolPasekNarzedzi.Items.Add(tbtnKartaZarobkowa);

            // Sets a preferred width of 72 for every item on the toolbar at this moment, which is
            // why it runs after the four buttons are added. Anything added later would keep its
            // own width.
            Formy.Narzedzia.UstawPreferowanaSzerokoscToolStripItems(toolPasekNarzedzi.Items, 72);

            // Menu of collective actions. Items are added below in display order, and the whole
            // menu is attached to mnuMenu only at the end.
            var mnuAkcjeZbiorowe = new ToolStripMenuItem("Aktualizacje kartotek");
            var mnuKPPlaStaleAkcjzAkcjeGlobalneDopNowMD = new ToolStripMenuItem("Kartoteka składników stałych - dopisanie / zmiana wartości");
            mnuKPPlaStaleAkcjzAkcjeGlobalneDopNowMD.Tag = new string[] { "KP-PLA-STALE", "KP-PLA-STALE-EDYCJA" };
            mnuKPPlaStaleAkcjzAkcjeGlobalneDopNowMD.Click += mnuKPPlaStaleAkcjeAkcjeGlobalne_Click;
            mnuAkcjeZbiorowe.DropDownItems.Add(mnuKPPlaStaleAkcjzAkcjeGlobalneDopNowMD);

            var mnuKPPlaZasilkiAkcjzAkcjeUstawKategor = new ToolStripMenuItem("Kartoteka składników stałych - wpisanie kategorii");
            mnuKPPlaZasilkiAkcjzAkcjeUstawKategor.Tag = new string[] { "KP-PLA-STALE", "KP-PLA-STALE-EDYCJA" };
            mnuKPPlaZasilkiAkcjzAkcjeUstawKategor.Click += mnuKPPlaStaleZbioroweZmianaKategorii_Click;
            mnuAkcjeZbiorowe.DropDownItems.Add(mnuKPPlaZasilkiAkcjzAkcjeUstawKategor);

            var mnuKPPlaStaleWydruk_ = new ToolStripMenuItem("Kartoteka składników stałych - wydruk ");
            mnuKPPlaStaleWydruk_.Tag = new string[] { "KP-PLA-STALE", "KP-PLA-STALE-DRUK" };
            mnuKPPlaStaleWydruk_.Click += mnuKPPlaStaleWydruk__Click;
            mnuAkcjeZbiorowe.DropDownItems.Add(mnuKPPlaStaleWydruk_);

            var mnuKPPlaZasilkiAkcjzAkcjeGlobalneZbiorNowZasilek = new ToolStripMenuItem("Kartoteka zasiłkowa - zbiorowe obliczanie nowych zasiłków");
            mnuKPPlaZasilkiAkcjzAkcjeGlobalneZbiorNowZasilek.Tag = new string[] { "KP-PLA-ZASILKI", "KP-PLA-ZASILKI-EDYCJA" };
            mnuKPPlaZasilkiAkcjzAkcjeGlobalneZbiorNowZasilek.Click += mnuKPPlaZasilkiAkcjeAkcjeGlobalne_Click;
            mnuAkcjeZbiorowe.DropDownItems.Add(mnuKPPlaZasilkiAkcjzAkcjeGlobalneZbiorNowZasilek);


            var mnuKPPlaZasilkiAkcjzAkcjeGlobalneZbiorMinimalnyZasilek = new ToolStripMenuItem("Kartoteka zasiłkowa - zbiorowe wyrównanie miesięcznego zasiłku macierzyńskiego");
            mnuKPPlaZasilkiAkcjzAkcjeGlobalneZbiorMinimalnyZasilek.Tag = new string[] { "KP-PLA-ZASILKI", "KP-PLA-ZASILKI-EDYCJA" };
            mnuKPPlaZasilkiAkcjzAkcjeGlobalneZbiorMinimalnyZasilek.Click += MnuKPPlaZasilkiAkcjeAkcjeGlobalneMinimalnyZasilek_Click;
            mnuAkcjeZbiorowe.DropDownItems.Add(mnuKPPlaZasilkiAkcjzAkcjeGlobalneZbiorMinimalnyZasilek);

            // This item is gated by codes from the KP-REJLP group rather than a KP-PLA code,
            // although it sits in the same menu.
            var mnuKPPlaZasilkiPrzeliczaniePodstwyUrlopu = new ToolStripMenuItem("Podstawy urlopu - zbiorowe przeliczanie miesiąca");
            mnuKPPlaZasilkiPrzeliczaniePodstwyUrlopu.Tag = new string[] { "KP-REJLP-UP", "KP-REJLP-UP-EDYCJA" };
            mnuKPPlaZasilkiPrzeliczaniePodstwyUrlopu.Click += mnuKPPlaZasilkiPrzeliczaniePodstwyUrlopu_Click;
            mnuAkcjeZbiorowe.DropDownItems.Add(mnuKPPlaZasilkiPrzeliczaniePodstwyUrlopu);

            var mnuKPRozliczenieRoczne = new ToolStripMenuItem("Rozliczenie roczne podatku - zbiorowe wg. oświadczeń");
            mnuKPRozliczenieRoczne.Tag = new string[] { "KP-PLA-PODAT", "KP-PLA-PODAT-ZMIANA" };
            mnuKPRozliczenieRoczne.Click += mnuKPPlaPodatkiRozliczenieRoczne_Click;
            mnuAkcjeZbiorowe.DropDownItems.Add(mnuKPRozliczenieRoczne);

            var mnuKPPlaWydrukKZAROBK = new ToolStripMenuItem("Kartoteka zarobkowa - wydruk");
            mnuKPPlaWydrukKZAROBK.Tag = new string[] { "KP-PLA-ZAROBKI", "KP-PLA-ZAROBKI-DRUK" };
            mnuKPPlaWydrukKZAROBK.Click += mnuKPPlaWydrukKZAROBK_Click;
            mnuAkcjeZbiorowe.DropDownItems.Add(mnuKPPlaWydrukKZAROBK);

            mnuMenu.Items.Add(mnuAkcjeZbiorowe);


        }

        /// <summary>
        /// Obsługa klinkniecia przycisku karta podatkowa
        /// </summary>
        void btnPodatki_Click(object sender, EventArgs e)
        {
            // Here the start-condition dialog comes before the selection check. The user therefore
            // picks the tax year and income source before learning that nobody is selected.
            Kadry.KPPLA_PODATKI.FrmPlaPodatkiWarPocz frmWarPocz = new Kadry.KPPLA_PODATKI.FrmPlaPodatkiWarPocz();
            DialogResult retDialog = frmWarPocz.ShowDialog(this);
            if (retDialog == DialogResult.OK)
            {
                // The context is taken only after OK. A LiczbaOsob of 0 ends with a warning, and
                // no card window is opened.
                KontekstWybranychOsob kontekst = DajKontekst();
                if (kontekst.LiczbaOsob == 0)
                {
                    OknaDialogowe.WarningSzablon("Nie wybrano żadnej osoby", "Uwaga");
                }
                else
                {
                    // Year and income source are copied from the start dialog before Show, while
                    // the dialog is still undisposed; it is disposed only after this block.
                    var frm = Kadry.KPPLA_PODATKI.FrmPlaPodatki.DajOknoWKontekscie(kontekst);
                    frm.RokPodatkowy = frmWarPocz.RokPodatkowy;
                    frm.ZrodloPrzychodow = frmWarPocz.ZrodloPrzychodow;
                    // The window is non-modal and owned by the context's parent window, so this
                    // handler returns at once.
                    frm.Show(kontekst.OknoNadrzedne);
                }
            }
            frmWarPocz.Dispose();
        }

        void btnStale_Click(object sender, EventArgs e)
        {

            // The permission check comes first, with module KP, area PLA and function STALE.
            // Without it the user only sees the missing-permission dialog. The if below has no
            // braces and forms the whole else branch.
            if (!upr.CzyUprawniony("KP", "PLA", "STALE"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }

            else
                if (DajWybraneOsoby().Length == 0)
                {
                    OknaDialogowe.WarningSzablon("Nie wybrano żadnej osoby", "Uwaga");
                }
                else
                {
                    try
                    {
                        KontekstWybranychOsob kontekst = DajKontekst();
                        Kadry.KPPLA_STALE.FrmPlaStaleWarPocz frmWarPocz = new Kadry.KPPLA_STALE.FrmPlaStaleWarPocz(upr);
                        DialogResult retDialog = frmWarPocz.ShowDialog(this);
                        if (retDialog == DialogResult.OK)
                        {
                            // The contract type, contract group and chosen component from the
                            // start dialog configure the card window before it is shown.
                            var frm = Kadry.KPPLA_STALE.FrmPlaStale.DajOknoWKontekscie(kontekst);
                            frm.TypUmowy = frmWarPocz.TypUmowy;
                            frm.GrupaUmow = frmWarPocz.GrupaUmow;
                            frm.WybranySkladnik = frmWarPocz.WybranySkladnik;
                            frm.Show(kontekst.OknoNadrzedne);

                        }
                        frmWarPocz.Dispose();
                    }
                    catch (Exception ex)
                    {
                        // Any exception from building the context, either window, or the copied
                        // values is reported here with the exception attached.
                        OknaDialogowe.ErrorSzablon("Wystąpił błąd w działaniu kartoteki składników stałych", "Błąd", ex);
                    }
                }
        }

        void btnZasilki_Click(object sender, EventArgs e)
        {
            if (!upr.CzyUprawniony("KP", "PLA", "ZASILKI"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }

            else
            {
                if (DajWybraneOsoby().Length == 0)
                {
                    OknaDialogowe.WarningSzablon("Nie wybrano żadnej osoby", "Uwaga");
                }
                else
                {
                    //przyjmujemy miesiąc bieżący
                    var cntrlOkObrachunkowe = new OkresyObrachunkowe.CntrlKPOkresyObrachunkowe(upr);
                    // The current payroll month is fetched before the start dialog and is not
                    // chosen in it. A null result only shows an error box: execution goes on and
                    // frm.OkresSpraw receives null.
                    var okregobież = cntrlOkObrachunkowe.DajMiesiacObrachunkowyKP();
                    if (okregobież == null)
                        MessageBox.Show("Nie można wyznaczyć okresu sprawozdawczego", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    try
                    {
                        KontekstWybranychOsob kontekst = DajKontekst();
                        Kadry.KPPLA_ZASILKI.FrmPlaZasilkiWarPocz frmWarPocz = new Kadry.KPPLA_ZASILKI.FrmPlaZasilkiWarPocz(upr);
                        DialogResult retDialog = frmWarPocz.ShowDialog(this);
                        if (retDialog == DialogResult.OK)
                        {
                            var frm = Kadry.KPPLA_ZASILKI.FrmPlaZasilki.DajOknoWKontekscie(kontekst);
                            frm.TypUmowy = frmWarPocz.TypUmowy;
                            frm.GrupaUmow = frmWarPocz.GrupaUmow;
                            frm.OkresSpraw = okregobież;
                            frm.Show(kontekst.OknoNadrzedne);
                        }
                        frmWarPocz.Dispose();

                    }

                    catch (Exception ex)
                    {
                        OknaDialogowe.ErrorSzablon("Wystąpił błąd w działaniu kartoteki zasiłków chorobowych.", "Błąd", ex);
                    }

                }
            }
        }

        void btnZarobki_Click(object sender, EventArgs e)
        {
            if (!upr.CzyUprawniony("KP", "PLA", "ZAROBKI"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }

            else
            {
                if (DajWybraneOsoby().Length == 0)
                {
                    OknaDialogowe.WarningSzablon("Nie wybrano żadnej osoby", "Uwaga");
                }
                else
                {


                    try
                    {
                        KontekstWybranychOsob kontekst = DajKontekst();
                        // Earnings have no start-condition dialog; the card window opens straight
                        // from the context of the selected people.
                        var frm = Kadry.KPPLA_ZAROBKI.FrmPlaZarobki.DajOknoWKontekscie(kontekst);
                        frm.Show(kontekst.OknoNadrzedne);




                    }

                    catch (Exception ex)
                    {
                        OknaDialogowe.ErrorSzablon("Wystąpił błąd w działaniu kartoteki zarobkowej.", "Błąd", ex);
                    }

                }
            }
        }
        void mnuKPPlaStaleAkcjeAkcjeGlobalne_Click(object sender, EventArgs e)
        {
            // The window gets the permissions and the shared controller. It is constructed before
            // the try, so a failure in its constructor is not caught here; only errors while it is
            // shown reach the message.
            Infra.KP.Kadry.KPPLA_STALE.FrmPlaStaleZbioroweDM frmPlaStaleZbioroweDM = new KPPLA_STALE.FrmPlaStaleZbioroweDM(upr, cntrl);
            try
            {

                frmPlaStaleZbioroweDM.ShowDialog(this);
                frmPlaStaleZbioroweDM.Dispose();

            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Wystąpił błąd w funkcji zbiorowego dopisania nowego składnika stałego lub zmiany wartości stałej.", "Błąd", ex);
            }
        }

        void mnuKPPlaStaleZbioroweZmianaKategorii_Click(object sender, EventArgs e)
        {
            // Same pattern as the fixed-component collective window: built outside the try, shown
            // modally, and disposed after it closes.
            Infra.KP.Kadry.KPPLA_STALE.FrmPlaStaleZbioroweUstawKategor frmPlaStaleZbioroweUstawKategor = new KPPLA_STALE.FrmPlaStaleZbioroweUstawKategor(upr, cntrl);
            try
            {

                frmPlaStaleZbioroweUstawKategor.ShowDialog(this);
                frmPlaStaleZbioroweUstawKategor.Dispose();

            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Wystąpił błąd w funkcji zbiorowego wpisywania kategorii dla składnika stałego nowego składnika stałego lub zmiany wartości stałej.", "Błąd", ex);
            }
        }

        void mnuKPPlaStaleWydruk__Click(object sender, EventArgs e)
        {
            // This is the only menu handler without a try block, so an exception from the print
            // call is not turned into an error dialog here.
            cntrl.KPPLA_STALE_DRUK();
        }

        void mnuKPPlaZasilkiAkcjeAkcjeGlobalne_Click(object sender, EventArgs e)
        {
            try
            {
                // The controller runs the whole collective benefit calculation and receives this
                // form as an argument. Errors come back here and are shown with the exception.
                cntrl.PokazZbioroweObliczanieKPPlaZasilki(this);

            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Wystąpił błąd w funkcji zbiorowego obliczania nowych zasiłków", "Błąd", ex);
            }

        }
        void mnuKPPlaZasilkiPrzeliczaniePodstwyUrlopu_Click(object sender, EventArgs e)
        {
            try
            {
                // Same delegation to the shared controller, this time for the collective monthly
                // recalculation of leave bases.
                cntrl.KPPLA_PodstUrlop_AkcjeZbiorowe_Oblicz(this);

            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Wystąpił błąd w funkcji zbiorowego przeliczania podstaw urlopu", "Błąd", ex);
            }

        }
        void mnuKPPlaPodatkiRozliczenieRoczne_Click(object sender, EventArgs e)
        {

            try
            {
                // Created inside the try, unlike the two fixed-component windows, so errors from
                // its constructor are reported too.
                var frmROZLICZANIEROCZNE = new Kadry.KPPLA_PODATKI.FrmPlaPodatkiRozliczRoczneZbiorowo(upr, cntrl);
                frmROZLICZANIEROCZNE.ShowDialog(this);
                frmROZLICZANIEROCZNE.Dispose();
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Wystąpił błąd w funkcji zbiorowego rozliczania podatków", "Błąd", ex);

            }

        }
        void mnuKPPlaWydrukKZAROBK_Click(object sender, EventArgs e)
        {
            try
            {
                // Printing of the earnings card is delegated to the shared controller, with this
                // form passed in.
                cntrl.KPPLA_WYPLATY_AkcjeZbiorowe_DRUK(this);
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Wystąpił błąd w funkcji wydruku kartoteki zarobkowej", "Błąd", ex);
            }
        }
        void MnuKPPlaZasilkiAkcjeAkcjeGlobalneMinimalnyZasilek_Click(object sender, EventArgs e)
        {
            try
            {
                // The collective monthly benefit adjustment is delegated to the shared controller,
                // with this form passed in.
                cntrl.KPPLA_ZASILKI_AkcjeZbiorowe_MinimalnyZASILEKMc(this);

            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Wystąpił błąd w funkcji zbiorowego wyrównania miesięcznego zasiłku macierzyńskiego", "Błąd", ex);
            }
        }


    }
}
