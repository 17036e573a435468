/*
 * Collects the print conditions for payroll list printouts in a modal dialog and hands them back
 * in DaneWprowadzone. The two public constructors accept either one payroll list or a register
 * plus month, check that the print kind fits, and both chain into the private constructor that
 * fills the fixed combo items. On Load, UstawFormeRodzajWydruku hides or locks controls for the
 * chosen print kind, and then models, segments, currencies and the grid of payroll lists are
 * loaded in that order. Change handlers keep currencies and the grid in step, and formaZaladowana
 * keeps several of them idle until Load ends. btnOK_Click checks operator rights for the lists
 * involved and builds the result only when that check passes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infra.Typy;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP;
using Infra.KP.ListaPlac.Rejestr;

namespace Infra.KP.ListaPlac.Wydruki {
    public partial class FrmWydrukWarunki : Form {
        /// <summary>
        /// Single-list mode. Register, year and month come from the row's nullable fields through
        /// .Value, so listaPlac must not be null and those fields must hold values. Because the
        /// chained constructor runs first, an unsuitable print kind throws ArgumentException only
        /// after InitializeComponent has already run.
        /// </summary>
        public FrmWydrukWarunki(Uprawnienia upr, KPWyplatyRejestr listaPlac, RodzajWydrukuEnum rodzajWydruku)
            : this(upr, listaPlac, listaPlac.rejestrLP.Value, new RokMiesiac(listaPlac.rokObrach.Value, listaPlac.mcObrach.Value), rodzajWydruku) {
            switch (rodzajWydruku) {
                case RodzajWydrukuEnum.PojedynczaKasowa:
                case RodzajWydrukuEnum.PojedynczaPaski:
                case RodzajWydrukuEnum.PojedynczaPokwitowaniowa:
                case RodzajWydrukuEnum.PojedynczaZbiorcza:
                    break;
                default:
                    throw new ArgumentException("rodzajWydruku - ten konstruktor tworzy okno dla wydruku z pojedynczej listy płac");
            }
        }

        /// <summary>
        /// Cumulative or monthly mode. listaPlac stays null here, so code that dereferences it
        /// (window title, list currency, single-list rights check) must only run for the Pojedyncza
        /// kinds, which this switch excludes.
        /// </summary>
        public FrmWydrukWarunki(Uprawnienia upr, char rejestrLP, RokMiesiac rokMiesiacObrach, RodzajWydrukuEnum rodzajWydruku)
            : this(upr, null, rejestrLP, rokMiesiacObrach, rodzajWydruku) {
            switch (rodzajWydruku) {
                case RodzajWydrukuEnum.SkumulowanaKasowa:
                case RodzajWydrukuEnum.SkumulowanaPaski:
                case RodzajWydrukuEnum.SkumulowanaPokwitowaniowa:
                case RodzajWydrukuEnum.ZbiorczoMiesiacPaski:
                    break;
                default:
                    throw new ArgumentException("rodzajWydruku - ten konstruktor tworzy okno dla wydruku skumulownej lub zbiorczo miesięcznej listy płac");
            }
        }

        /// <summary>
        /// InitializeComponent must come first because every later step touches designer controls.
        /// Items are stored as raw enum values and get their text from the Format handlers. Their
        /// order matters, because later code selects by index: index 0 is Alfabetycznie,
        /// MiesiacObrachunkowy and Dowolny respectively.
        /// </summary>
        private FrmWydrukWarunki(
            Uprawnienia upr,
            KPWyplatyRejestr listaPlac,
            char rejestrLP,
            RokMiesiac rokMiesiacObrach,
            RodzajWydrukuEnum rodzajWydruku) {

            InitializeComponent();

            this.upr = upr;
            this.listaPlac = listaPlac;
            this.rejestrLP = rejestrLP;
            this.rokMiesiacObrach = rokMiesiacObrach;
            this.rodzajWydruku = rodzajWydruku;

            infraFormExtender1.ExtendForm();

            cmbDodatkoweKryterium.Items.AddRange(new Object[] { 
                DodatkoweKryteriumPodzialuEnum.Alfabetycznie,
                DodatkoweKryteriumPodzialuEnum.WgStrukturyOrg,
                DodatkoweKryteriumPodzialuEnum.WgGrupZatrudnienia,
                DodatkoweKryteriumPodzialuEnum.WgStanowiskKosztow});

            cmbOkresSumowaniaRodzaj.Items.AddRange(new Object[] {
                OkresSumowaniaJakoEnum.MiesiacObrachunkowy,
                OkresSumowaniaJakoEnum.MiesiacWyplaty,
            });

            cmbSposobWyplaty.Items.AddRange(new Object[] {
                SposobWyplatyEnum.Dowolny,
                SposobWyplatyEnum.Gotowka,
                SposobWyplatyEnum.Przelew});

            ucRokMcObrach.Uprawnienia = upr;
        }

        private Uprawnienia upr;
        private KPWyplatyRejestr listaPlac;
        private char rejestrLP;
        private RokMiesiac rokMiesiacObrach;
        private RodzajWydrukuEnum rodzajWydruku;
        /// <summary>
        /// Becomes true only at the very end of Load. Until then the handlers that test it do
        /// nothing, so the selections Load makes itself do not start refreshes out of order.
        /// </summary>
        private bool formaZaladowana = false;
        /// <summary>
        /// The KodOpis instance put into the currency list for the balance currency, or null when
        /// there is none. Other methods compare cmbWatulaWydruku.SelectedItem with it using == to
        /// decide whether the balance currency is chosen, so it is rebuilt together with the list
        /// on each refresh.
        /// </summary>
        private KodOpis obiektWalutaBilansowa = null;

        /// <summary>
        /// Stays unset until btnOK_Click succeeds, so the caller should read it only after
        /// DialogResult.OK.
        /// </summary>
        public WydrukListyPlacWarunki DaneWprowadzone { get; private set; }

        /// <summary>
        /// Row of the model at the current position of bdsModele, or null when the binding has no
        /// current item, for example when no models were loaded.
        /// </summary>
        private XInfra.DSXSOUserMod.XSOUserRow WybranyModel {
            get {
                XInfra.DSXSOUserMod.XSOUserRow model = null;
                if (bdsModele.Current != null) {
                    model = (XInfra.DSXSOUserMod.XSOUserRow)((DataRowView)bdsModele.Current).Row;
                }
                return model;
            }
        }

        /// <summary>
        /// Row of the segment at the current position of bdsSegmenty. btnOK_Click turns its NrSegm
        /// into NrSegmentuDoPodzialuModelu.
        /// </summary>
        private DSWarunkiWydrukuListyPlac.XSOModelRow WybranyNumerSegmentu {
            get {
                DSWarunkiWydrukuListyPlac.XSOModelRow segm = null;
                if (bdsModele.Current != null) {
                    segm = (DSWarunkiWydrukuListyPlac.XSOModelRow)((DataRowView)bdsSegmenty.Current).Row;
                }
                return segm;
            }
        }

        /// <summary>
        /// Runs once, as the first step of Load, and fixes which options exist for the print kind.
        /// For cumulative kinds it also fills the payment dates, which the currency and list
        /// refreshes later in Load depend on.
        /// </summary>
        private void UstawFormeRodzajWydruku() {
            switch (rodzajWydruku) {
                case RodzajWydrukuEnum.PojedynczaPaski:
                case RodzajWydrukuEnum.PojedynczaKasowa:
                case RodzajWydrukuEnum.PojedynczaPokwitowaniowa:
                case RodzajWydrukuEnum.PojedynczaZbiorcza:
                    // Example: register 'a', year 2020, month 5, list 12 give the title suffix
                    // "A/2020/05/0012", because the format pads the year to four digits, the month
                    // to two and the number to four.
                    Text = String.Format(
                        "Warunki drukowania listy płac: {0}/{1:0000}/{2:00}/{3:0000}",
                        Char.ToUpper(listaPlac.rejestrLP.Value),
                        listaPlac.rokObrach.Value,
                        listaPlac.mcObrach.Value,
                        listaPlac.nrListy.Value);
                    break;
                case RodzajWydrukuEnum.SkumulowanaPaski:
                case RodzajWydrukuEnum.SkumulowanaKasowa:
                case RodzajWydrukuEnum.SkumulowanaPokwitowaniowa:
                    Text = "Warunki drukowania listy skumulowanej";
                    break;
                case RodzajWydrukuEnum.ZbiorczoMiesiacPaski:
                    Text = "Warunki drukowania listy zbiorczej za miesiąc";
                    break;
            } //switch      

            // The amount-on-receipt and cash-only options only apply to the two receipt kinds.
            // Elsewhere they are hidden and disabled.
            if ((rodzajWydruku != RodzajWydrukuEnum.PojedynczaPokwitowaniowa)
            && (rodzajWydruku != RodzajWydrukuEnum.SkumulowanaPokwitowaniowa)) {
                chkPokwitowanieZKwota.Visible = false;
                chkPokwitowanieZKwota.Enabled = false;
                chkTylkoGotowka.Visible = false;
                chkTylkoGotowka.Enabled = false;
            }

            // For single cash and single receipt prints, OdswiezWalutyWydruku offers only the
            // list's own currency. Load selects it at index 0, and the locked combo keeps it that
            // way.
            if ((rodzajWydruku == RodzajWydrukuEnum.PojedynczaKasowa) || (rodzajWydruku == RodzajWydrukuEnum.PojedynczaPokwitowaniowa)) {
                //ustawiamy walute wg listy płac
                cmbWatulaWydruku.Enabled = false;
            }

            // For PojedynczaZbiorcza the sums checkbox stays disabled.
            // UstawFormeKryteriumDodatkowe then only ticks or clears it and never enables it for
            // this kind.
            if (rodzajWydruku == RodzajWydrukuEnum.PojedynczaZbiorcza) {
                chkDrukujSumyKryteriumDodatkowe.Enabled = false;
            }

            //Wykreślamy tylko podsumowania - dla pokwitowania tego zrobić się nie da
            if ((rodzajWydruku == RodzajWydrukuEnum.PojedynczaPokwitowaniowa) || (rodzajWydruku == RodzajWydrukuEnum.SkumulowanaPokwitowaniowa)) {
                // Both summary options are hidden, disabled and unchecked for receipts, so the
                // hidden boxes go into the result as false.
                chkDrukujSumyKryteriumDodatkowe.Visible = false;
                chkDrukujSumyKryteriumDodatkowe.Enabled = false;
                chkDrukujSumyKryteriumDodatkowe.Checked = false;
                chkPodsumowanieOdNowejStrony.Visible = false;
                chkPodsumowanieOdNowejStrony.Enabled = false;
                chkPodsumowanieOdNowejStrony.Checked = false;
            }

            // Only the cumulative kinds choose a payment date. The other kinds hide the date
            // combo, disable it and clear the _Wymagane flag that the designer sets to true.
            if (rodzajWydruku == RodzajWydrukuEnum.SkumulowanaPaski
            || rodzajWydruku == RodzajWydrukuEnum.SkumulowanaKasowa
            || rodzajWydruku == RodzajWydrukuEnum.SkumulowanaPokwitowaniowa) {
                //pozostają normalnie widoczne
                OdswiezDatyWyplaty();
            } else {
                //ukrywamy datę wypłaty
                lblDataWyplaty.Visible = false;
                cmbDataWyplaty.Visible = false;
                cmbDataWyplaty.Enabled = false;
                cmbDataWyplaty._Wymagane = false;
            }

            if ((rodzajWydruku == RodzajWydrukuEnum.PojedynczaKasowa)
             || (rodzajWydruku == RodzajWydrukuEnum.PojedynczaPaski)
             || (rodzajWydruku == RodzajWydrukuEnum.PojedynczaPokwitowaniowa)
             || (rodzajWydruku == RodzajWydrukuEnum.PojedynczaZbiorcza)) {
                // Single-list kinds have no grid of lists to cumulate, so the group is hidden and
                // its table column gets width 0. Load then narrows the window by the group's
                // width.
                grpListySkumulowane.Visible = false;
                var gridColumnStyle = tblParametry.ColumnStyles[tblParametry.GetColumn(grpListySkumulowane)];
                gridColumnStyle.Width = 0;
            }

            // The monthly slip kind starts with index 0 (MiesiacObrachunkowy) and the
            // constructor's month. Per-slip new page and envelope address are disabled and
            // unchecked because they start off in that mode.
            if (rodzajWydruku == RodzajWydrukuEnum.ZbiorczoMiesiacPaski) {
                //Okres sumowania wstępnie wymuszamy jako miesiąca obrachunkowego
                cmbOkresSumowaniaRodzaj.SelectedIndex = 0;
                ucRokMcObrach.WybierzMiesiac(this.rokMiesiacObrach);
                chkPasekOdNowejStrony.Enabled = false;
                chkPasekOdNowejStrony.Checked = false;
                chkAdresDoKopert.Enabled = false;
                chkAdresDoKopert.Checked = false;
            } else {
                // Every other kind hides the month picker, the summing period and the
                // summaries-only box, and clears the month picker's _Wymagane flag.
                lblRokMiesiacObrachOpis.Visible = false;
                ucRokMcObrach.Visible = false;
                ucRokMcObrach.Enabled = false;
                ucRokMcObrach._Wymagane = false;
                lblOkresSumowaniaOpis.Visible = false;
                cmbOkresSumowaniaRodzaj.Visible = false;
                cmbOkresSumowaniaRodzaj.Enabled = false;
                chkTylkoPodsumowanie.Visible = false;
            }

            //Wykreślam opcje drukowania od nowej strony dla wszystkich wydruków oprócz pasków
            if ((rodzajWydruku != RodzajWydrukuEnum.PojedynczaPaski) && (rodzajWydruku != RodzajWydrukuEnum.SkumulowanaPaski)
            && (rodzajWydruku != RodzajWydrukuEnum.ZbiorczoMiesiacPaski)) {
                // Page break per slip and envelope address are kept only for the three slip kinds.
                chkPasekOdNowejStrony.Visible = false;
                chkAdresDoKopert.Visible = false;
            }

            // The payment-method combo is used only for PojedynczaPaski. It is preselected at
            // index 0 (Dowolny) so that btnOK_Click can cast SelectedItem without a null check.
            if (rodzajWydruku == RodzajWydrukuEnum.PojedynczaPaski) {
                cmbSposobWyplaty.SelectedIndex = 0;
            } else {
                lblSposobWyplaty.Visible = false;
                cmbSposobWyplaty.Visible = false;
            }

            // Brings the envelope checkbox in line with the page-break checkbox after the changes
            // above.
            WlaczWylaczAdresDoKopert();
        }

        /// <summary>
        /// Uses the register and month passed to the constructor, not the month picker. No date is
        /// left selected, so currencies and lists stay empty until the user picks one, and the
        /// combo's earlier errors are cleared.
        /// </summary>
        private void OdswiezDatyWyplaty() {
            //przygotuj listę dat wypłaty
            CntrlListaPlac clp = new CntrlListaPlac(upr);
            DateTime[] daty = clp.DajDatyWyplatyDlaRejestruIMcaBezListy0(rejestrLP, rokMiesiacObrach);
            cmbDataWyplaty.Items.Clear();
            for (int i = 0; i < daty.Length; i++) {
                cmbDataWyplaty.Items.Add(daty[i]);
            }
            cmbDataWyplaty.SelectedIndex = -1;
            cmbDataWyplaty._ClearErrors();
        }

        /// <summary>
        /// Reloads the module's models and moves to the basic model when DajPodstawowyModelModulu
        /// returns 0 or more. During Load, bdsModele_CurrentChanged is still idle, so the explicit
        /// OdswiezSegmentyModelu call at the end is what fills the segments the first time.
        /// </summary>
        private void OdswiezModele() {
            dsModele.XSOUser.Clear();

            XInfra.CntrlXSOUser clpm = new XInfra.CntrlXSOUser(upr);
            clpm.DajModeleModulu(dsModele, XInfra.CntrlXOkresy.okresFirmy.okresO, XKPConst.SymbolModulu);
            int nrDefPodst = clpm.DajPodstawowyModelModulu(XInfra.CntrlXOkresy.okresFirmy.okresO, XKPConst.SymbolModulu);
            if (nrDefPodst >= 0) {
                WybierzModel(nrDefPodst);
            }

            OdswiezSegmentyModelu();
        }

        /// <summary>
        /// With no current model the segment table stays empty. Otherwise the model's segments are
        /// loaded and one extra row described "Ostatni segment" is added after them.
        /// </summary>
        private void OdswiezSegmentyModelu() {
            dsWarunki.XSOModel.Clear();
            var model = WybranyModel;
            if (model != null) {
                XInfra.CntrlXSODef cl = new XInfra.CntrlXSODef(upr);
                XInfra.XSOModel.DajWszystkoSortNrSegmZNazwaSegm(XInfra.CntrlXOkresy.okresFirmy.okresO, model.NrDef, dsWarunki);
                dsWarunki.XSOModel.AddXSOModelRow(0, 0, 99, String.Empty, String.Empty, 0, 0, 0, (String)String.Empty, DateTime.Now, "Ostatni segment");
            }
        }

        /// <summary>
        /// Builds the currency choices for the print kind. For PojedynczaPaski with a balance
        /// currency and a list currency, for example, there are two entries and the balance one
        /// comes first. Cumulative kinds add list currencies only once a payment date is chosen.
        /// The monthly kind adds them only once a month and a summing period are chosen, and the
        /// period decides which lookup is used.
        /// </summary>
        private void OdswiezWalutyWydruku() {
            obiektWalutaBilansowa = null;

            //przygotuj listę walut wydruku
            List<KodOpis> waluty = new List<KodOpis>();

            if ((rodzajWydruku == RodzajWydrukuEnum.PojedynczaPaski)
            || (rodzajWydruku == RodzajWydrukuEnum.PojedynczaZbiorcza)
            || (rodzajWydruku == RodzajWydrukuEnum.SkumulowanaPaski)
            || (rodzajWydruku == RodzajWydrukuEnum.ZbiorczoMiesiacPaski)) {
                //waluta bilansowa
                string bilans = XFirmaCechy.DajWaluteBilansowa(XInfra.CntrlXOkresy.okresFirmy.okresO);
                if (!String.IsNullOrWhiteSpace(bilans)) {
                    obiektWalutaBilansowa = new KodOpis(bilans, "Waluta bilansowa - " + bilans);
                    waluty.Add(obiektWalutaBilansowa);
                }
            }

            //doda waluty list płac
            if ((rodzajWydruku == RodzajWydrukuEnum.PojedynczaKasowa)
            || (rodzajWydruku == RodzajWydrukuEnum.PojedynczaPaski)
            || (rodzajWydruku == RodzajWydrukuEnum.PojedynczaPokwitowaniowa)
            || (rodzajWydruku == RodzajWydrukuEnum.PojedynczaZbiorcza)) {
                waluty.Add(new KodOpis(listaPlac.syWaluty, "Waluta listy płac - " + listaPlac.syWaluty));
            } else if ((rodzajWydruku == RodzajWydrukuEnum.SkumulowanaKasowa)
            || (rodzajWydruku == RodzajWydrukuEnum.SkumulowanaPaski)
            || (rodzajWydruku == RodzajWydrukuEnum.SkumulowanaPokwitowaniowa)) {
                if (cmbDataWyplaty.SelectedIndex >= 0) {
                    DateTime dataWyplaty = (DateTime)cmbDataWyplaty.SelectedItem;
                    CntrlListaPlac clp = new CntrlListaPlac(upr);
                    String[] kodyWalut = clp.DajWalutyListPlacDlaRejestruIDatyWyplatyBezListy0(rejestrLP, dataWyplaty);
                    foreach (String kodWaluty in kodyWalut) {
                        waluty.Add(new KodOpis(kodWaluty, "Waluta listy płac - " + kodWaluty));
                    }
                }
            } else if (rodzajWydruku == RodzajWydrukuEnum.ZbiorczoMiesiacPaski) {
                RokMiesiac? dataMies = ucRokMcObrach.WybranyMiesiac;
                if ((dataMies != null) && (cmbOkresSumowaniaRodzaj.SelectedIndex >= 0)) {
                    OkresSumowaniaJakoEnum jakoWybrany = (OkresSumowaniaJakoEnum)cmbOkresSumowaniaRodzaj.SelectedItem;
                    CntrlListaPlac clp = new CntrlListaPlac(upr);
                    String[] kodyWalut;
                    if (jakoWybrany == OkresSumowaniaJakoEnum.MiesiacObrachunkowy) {
                        kodyWalut = clp.DajWalutyListPlacDlaRejestruIMcaObrachBezListy0(rejestrLP, dataMies.Value);
                    } else {
                        kodyWalut = clp.DajWalutyListPlacDlaRejestruIMcaWyplatyBezListy0(rejestrLP, dataMies.Value);
                    }
                    foreach (String kodWaluty in kodyWalut) {
                        waluty.Add(new KodOpis(kodWaluty, "Waluta listy płac - " + kodWaluty));
                    }
                }

            }
            // Setting a new DataSource replaces the combo's items with this list.
            // obiektWalutaBilansowa was set above to match the new list.
            bdsWaluty.DataSource = new ObjectBindingList<KodOpis>(waluty);
        }

        /// <summary>
        /// Clears the grid's table and refills it only for the cumulative and monthly kinds, and
        /// only when every input is chosen. Single-list kinds leave it empty. When the balance
        /// currency is selected, the lookups without a currency code are used; otherwise the code
        /// comes from SelectedValue, the "Kod" member.
        /// </summary>
        private void OdswiezListyPlacWydruku() {
            dsWarunki.KPWyplatyRejestr.Clear();

            if ((rodzajWydruku == RodzajWydrukuEnum.SkumulowanaKasowa)
            || (rodzajWydruku == RodzajWydrukuEnum.SkumulowanaPaski)
            || (rodzajWydruku == RodzajWydrukuEnum.SkumulowanaPokwitowaniowa)) {
                if ((cmbDataWyplaty.SelectedIndex >= 0)
                && (cmbWatulaWydruku.SelectedIndex >= 0)) {
                    CntrlListaPlac clp = new CntrlListaPlac(upr);
                    DateTime dataWyplaty = (DateTime)cmbDataWyplaty.SelectedItem;
                    bool czyWalBilan = (cmbWatulaWydruku.SelectedItem == obiektWalutaBilansowa);
                    if (czyWalBilan) {
                        clp.DajListyPlacDlaRejestruDatyWyplatyBezListy0(rejestrLP, dataWyplaty, dsWarunki.KPWyplatyRejestr);
                    } else {
                        String kodWaluty = (String)cmbWatulaWydruku.SelectedValue;
                        clp.DajListyPlacDlaRejestruWalutyDatyWyplatyBezListy0(rejestrLP, dataWyplaty, kodWaluty, dsWarunki.KPWyplatyRejestr);
                    }
                }
            } else if (rodzajWydruku == RodzajWydrukuEnum.ZbiorczoMiesiacPaski) {
                RokMiesiac? dataMies = ucRokMcObrach.WybranyMiesiac;
                if ((dataMies != null)
                && (cmbOkresSumowaniaRodzaj.SelectedIndex >= 0)
                && (cmbWatulaWydruku.SelectedIndex >= 0)) {
                    CntrlListaPlac clp = new CntrlListaPlac(upr);
                    bool czyWalBilan = (cmbWatulaWydruku.SelectedItem == obiektWalutaBilansowa);
                    OkresSumowaniaJakoEnum jakoWybrany = (OkresSumowaniaJakoEnum)cmbOkresSumowaniaRodzaj.SelectedItem;
                    if (czyWalBilan) {
                        if (jakoWybrany == OkresSumowaniaJakoEnum.MiesiacObrachunkowy) {
                            clp.DajListyPlacDlaRejestruMcaObrachBezListy0(rejestrLP, dataMies.Value, dsWarunki.KPWyplatyRejestr);
                        } else {
                            clp.DajListyPlacDlaRejestruMcaWyplatyBezListy0(rejestrLP, dataMies.Value, dsWarunki.KPWyplatyRejestr);
                        }
                    } else {
                        string kodWaluty = (String)cmbWatulaWydruku.SelectedValue;
                        if (jakoWybrany == OkresSumowaniaJakoEnum.MiesiacObrachunkowy) {
                            clp.DajListyPlacDlaRejestruWalutyMcaObrachBezListy0(rejestrLP, dataMies.Value, kodWaluty, dsWarunki.KPWyplatyRejestr);
                        } else {
                            clp.DajListyPlacDlaRejestruWalutyMcaWyplatyBezListy0(rejestrLP, dataMies.Value, kodWaluty, dsWarunki.KPWyplatyRejestr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Casts SelectedItem, so an item must be selected; Load sets index 0 before calling this.
        /// Sums for the extra criterion make no sense when the split is alphabetical, so that box
        /// is cleared and disabled in that case.
        /// </summary>
        private void UstawFormeKryteriumDodatkowe() {
            DodatkoweKryteriumPodzialuEnum doDod = (DodatkoweKryteriumPodzialuEnum)cmbDodatkoweKryterium.SelectedItem;

            if (doDod == DodatkoweKryteriumPodzialuEnum.Alfabetycznie) {
                chkDrukujSumyKryteriumDodatkowe.Checked = false;
                chkDrukujSumyKryteriumDodatkowe.Enabled = false;
            } else {
                if (rodzajWydruku == RodzajWydrukuEnum.PojedynczaZbiorcza) {
                    chkDrukujSumyKryteriumDodatkowe.Checked = true;
                } else {
                    chkDrukujSumyKryteriumDodatkowe.Enabled = true;
                }
            }

            // A segment is needed for the org-structure and employment-group splits. The model can
            // be changed only for the group split, because btnOK_Click always uses the module's
            // basic model for the org-structure split.
            if (doDod == DodatkoweKryteriumPodzialuEnum.WgGrupZatrudnienia || doDod == DodatkoweKryteriumPodzialuEnum.WgStrukturyOrg) {
                cmbNumerSegmentu.Enabled = true;
                if (doDod == DodatkoweKryteriumPodzialuEnum.WgGrupZatrudnienia) {
                    cmbModelStrukturyOrg.Enabled = true;
                } else {
                    cmbModelStrukturyOrg.Enabled = false;
                }

                // Moves back to the basic model whenever models are loaded, so entering this
                // branch resets the model position.
                if (cmbModelStrukturyOrg.Items.Count > 0) {
                    CntrlXSOUser clpm = new CntrlXSOUser(upr);
                    int nrDefPodst = clpm.DajPodstawowyModelModulu(XInfra.CntrlXOkresy.okresFirmy.okresO, XKPConst.SymbolModulu);
                    if (nrDefPodst >= 0) {
                        WybierzModel(nrDefPodst);
                    }
                }
            } else {
                // Other criteria use neither combo, so both are disabled and cleared.
                cmbNumerSegmentu.Enabled = false;
                cmbModelStrukturyOrg.Enabled = false;
                cmbModelStrukturyOrg.SelectedIndex = -1;
                cmbNumerSegmentu.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Looks up the row with this NrDef in bdsModele and does nothing if it is absent. The
        /// position always moves. The combo index and the first segment are set only when the combo
        /// still shows no selection and, for the segment, when segments exist.
        /// </summary>
        private void WybierzModel(int nrDef) {
            int poz = bdsModele.Find(dsModele.XSOUser.NrDefColumn.ColumnName, nrDef);
            if (poz >= 0) {
                bdsModele.Position = poz;
                if (cmbModelStrukturyOrg.SelectedIndex == -1) {
                    cmbModelStrukturyOrg.SelectedIndex = poz;
                    if (cmbNumerSegmentu.SelectedIndex == -1 && bdsSegmenty.Count > 0) {
                        cmbNumerSegmentu.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// The envelope option is enabled only while the page-break option is enabled, visible and
        /// checked, and it is unchecked whenever it is disabled. As a result WydrukKopertowy is
        /// true only together with KazdyPasekOdNowejStrony.
        /// </summary>
        private void WlaczWylaczAdresDoKopert() {
            chkAdresDoKopert.Enabled = chkPasekOdNowejStrony.Enabled && chkPasekOdNowejStrony.Visible && chkPasekOdNowejStrony.Checked;
            if (!chkAdresDoKopert.Enabled) {
                chkAdresDoKopert.Checked = false;
            }
        }

        /// <summary>
        /// The order matters. The layout first fills the dates, criterion 0 is selected while its
        /// handler is still idle, then models and segments load, currencies load before lists
        /// because the lists read the chosen currency, and only then is the criterion applied.
        /// </summary>
        private void FrmWydrukImiennyWarunki_Load(object sender, EventArgs e) {
            UstawFormeRodzajWydruku();
            cmbDodatkoweKryterium.SelectedIndex = 0;

            OdswiezModele();

            OdswiezWalutyWydruku();
            OdswiezListyPlacWydruku();

            UstawFormeKryteriumDodatkowe();

            // Selecting the first currency can trigger cmbWatulaWydruku_SelectedIndexChanged,
            // which is always active, so the grid may be refreshed again here.
            if (cmbWatulaWydruku.Items.Count > 0) {
                cmbWatulaWydruku.SelectedIndex = 0;
            }

            //zmieniamy wysokość okna, żeby zmieściła się wszystka zawartość
            int prefSize = tblParametry.PreferredSize.Height;
            // Example: a preferred table height of 450 and an actual height of 403 give diff 47,
            // so both the minimum height and the height grow by 47. A negative diff shrinks them
            // instead.
            int actSize = tblParametry.Height;

            int diff = prefSize - actSize;

            //poszerzamy wymagane minimum okna
            this.MinimumSize = new Size(this.MinimumSize.Width, this.MinimumSize.Height + diff);

            this.Height += diff;

            // Single-list kinds hid the group, so the window and its minimum shrink by the group's
            // width, for example 272 with the designer sizes.
            if (!grpListySkumulowane.Visible) {
                //zmniejszamy szerokość, gdy lista skumulowana jest ukryta
                this.MinimumSize = new Size(this.MinimumSize.Width - grpListySkumulowane.Width, this.MinimumSize.Height);
                this.Width -= grpListySkumulowane.Width;
            }

            // Only from here on do the handlers that test formaZaladowana react to selection
            // changes.
            formaZaladowana = true;
        }

        /// <summary>
        /// Gives display text for the split criteria stored as enum values. A value not listed
        /// keeps the default text.
        /// </summary>
        private void cmbDodatkoweKryterium_Format(object sender, ListControlConvertEventArgs e) {
            DodatkoweKryteriumPodzialuEnum elem = (DodatkoweKryteriumPodzialuEnum)e.ListItem;
            switch (elem) {
                case DodatkoweKryteriumPodzialuEnum.Alfabetycznie:
                    e.Value = "Alfabetycznie";
                    break;
                case DodatkoweKryteriumPodzialuEnum.WgStrukturyOrg:
                    e.Value = "Wg struktury organizacyjnej";
                    break;
                case DodatkoweKryteriumPodzialuEnum.WgGrupZatrudnienia:
                    e.Value = "Wg grupy zatrudnienia";
                    break;
                case DodatkoweKryteriumPodzialuEnum.WgStanowiskKosztow:
                    e.Value = "Wg stanowisk kosztów";
                    break;
            }
        }

        /// <summary>
        /// Ignored during Load, which calls UstawFormeKryteriumDodatkowe itself at the right
        /// moment.
        /// </summary>
        private void cmbDodatkoweKryterium_SelectedIndexChanged(object sender, EventArgs e) {
            if (!formaZaladowana) {
                return;
            }
            UstawFormeKryteriumDodatkowe();
        }

        /// <summary>
        /// A model change reloads its segments, but only after Load. Before that, OdswiezModele
        /// fills them directly.
        /// </summary>
        private void bdsModele_CurrentChanged(object sender, EventArgs e) {
            if (!formaZaladowana) {
                return;
            }
            OdswiezSegmentyModelu();
        }

        /// <summary>
        /// Remembers the current model, opens the model search with this form as owner, and reloads
        /// the models so that one created there shows up. It then selects the found model or, when
        /// the search returns none, goes back to the remembered one.
        /// </summary>
        private void cmbModelStrukturyOrg_BtnSzukajClick(object sender, EventArgs e) {
            var model = WybranyModel;
            int? aktNrDefinicji = model == null ? (int?)null : (int)model.NrDef;

            CntrlXSOUser ctSO = new CntrlXSOUser(upr);
            XSOUser so = ctSO.SzukajTakzeRobocze(XKPConst.SymbolModulu, this);

            OdswiezModele();

            if (so != null) {
                WybierzModel(so.nrDef.Value);
            } else if (aktNrDefinicji != null) {
                WybierzModel(aktNrDefinicji.Value);
            }
        }

        /// <summary>
        /// Not gated, because the date only exists for the cumulative kinds. Currencies are
        /// refreshed before lists because the list lookup reads the selected currency.
        /// </summary>
        private void cmbDataWyplaty_SelectedIndexChanged(object sender, EventArgs e) {
            OdswiezWalutyWydruku();
            OdswiezListyPlacWydruku();
        }

        /// <summary>
        /// A month change alters both the currencies and the lists for the monthly kind. Currencies
        /// go first, as with the date.
        /// </summary>
        private void ucRokMcObrach_RokMiesiacChanged(object sender, EventArgs e) {
            if (formaZaladowana) {
                OdswiezWalutyWydruku();
                OdswiezListyPlacWydruku();
            }
        }

        /// <summary>
        /// Gives display text for the summing-period enum items.
        /// </summary>
        private void cmbOkresSumowaniaRodzaj_Format(object sender, ListControlConvertEventArgs e) {
            OkresSumowaniaJakoEnum elem = (OkresSumowaniaJakoEnum)e.ListItem;
            switch (elem) {
                case OkresSumowaniaJakoEnum.MiesiacObrachunkowy:
                    e.Value = "Miesiąc obrachunkowy";
                    break;
                case OkresSumowaniaJakoEnum.MiesiacWyplaty:
                    e.Value = "Miesiąc wypłaty";
                    break;
            }
        }

        /// <summary>
        /// The summing period decides which currency and list lookups are used, so both are rebuilt
        /// after Load.
        /// </summary>
        private void cmbOkresSumowaniaRodzaj_SelectedIndexChanged(object sender, EventArgs e) {
            if (formaZaladowana) {
                OdswiezWalutyWydruku();
                OdswiezListyPlacWydruku();
            }
        }

        /// <summary>
        /// Only the lists depend on the currency. This runs whenever the currency selection
        /// changes, including each rebind in OdswiezWalutyWydruku.
        /// </summary>
        private void cmbWatulaWydruku_SelectedIndexChanged(object sender, EventArgs e) {
            OdswiezListyPlacWydruku();
        }

        /// <summary>
        /// Gives display text for the payment-method enum items.
        /// </summary>
        private void cmbSposobWyplaty_Format(object sender, ListControlConvertEventArgs e) {
            SposobWyplatyEnum elem = (SposobWyplatyEnum)e.ListItem;
            switch (elem) {
                case SposobWyplatyEnum.Dowolny:
                    e.Value = "Dowolny";
                    break;
                case SposobWyplatyEnum.Gotowka:
                    e.Value = "Gotówka";
                    break;
                case SposobWyplatyEnum.Przelew:
                    e.Value = "Przelew";
                    break;
            }
        }

        /// <summary>
        /// Printing only summaries rules out slip layout options, so page break and envelope are
        /// cleared and disabled. Unticking re-enables the page break, and WlaczWylaczAdresDoKopert
        /// then decides the envelope option.
        /// </summary>
        private void chkTylkoPodsumowanie_CheckedChanged(object sender, EventArgs e) {
            if (chkTylkoPodsumowanie.Checked) {
                chkPasekOdNowejStrony.Checked = false;
                chkPasekOdNowejStrony.Enabled = false;
                chkAdresDoKopert.Checked = false;
                chkAdresDoKopert.Enabled = false;
            } else {
                chkPasekOdNowejStrony.Enabled = true;
                WlaczWylaczAdresDoKopert();
            }
        }

        /// <summary>
        /// The envelope option follows the page-break box, see WlaczWylaczAdresDoKopert.
        /// </summary>
        private void chkPasekOdNowejStrony_CheckedChanged(object sender, EventArgs e) {
            WlaczWylaczAdresDoKopert();
        }

        /// <summary>
        /// Also reacts when the page-break box is enabled or disabled by other handlers.
        /// </summary>
        private void chkPasekOdNowejStrony_EnabledChanged(object sender, EventArgs e) {
            WlaczWylaczAdresDoKopert();
        }

        /// <summary>
        /// Nothing happens unless InfraFormExtender.Validate passes. After that, operator rights
        /// are checked in a way that depends on the print kind, and DaneWprowadzone is built only
        /// after the check.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
            if (InfraFormExtender.Validate(this)) {
                CntrlListaPlac ctLp = new CntrlListaPlac(upr);
                //Sprawdzenie uprawnień:
                if ((rodzajWydruku == RodzajWydrukuEnum.SkumulowanaPaski)
                || (rodzajWydruku == RodzajWydrukuEnum.SkumulowanaPokwitowaniowa)
                || (rodzajWydruku == RodzajWydrukuEnum.SkumulowanaKasowa)) {
                    //sprawdzenie uprawnień do list płac składających się na skumulowanie
                    List<DSWarunkiWydrukuListyPlac.KPWyplatyRejestrRow> wiersze = dsWarunki.KPWyplatyRejestr
                        .Where(r => r.CustWybor).ToList();
                    // Cumulative kinds: every ticked list (CustWybor) must be permitted. The first
                    // list that is refused shows a message and ends the method without setting a
                    // result or closing.
                    List<ListaPlacId> wybraneListy = wiersze
                        .Select(r => new ListaPlacId() { 
                            OkresO = r.OkresO,
                            RejestrLP = r.RejestrLP[0],
                            RokObrach = r.RokObrach,
                            McObrach = r.McObrach,
                            NrListy = r.NrListy
                        })
                        .ToList();
                    foreach (ListaPlacId nazwaListy in wybraneListy) {
                        if (!ctLp.CzyOperatorUprawnionyDoListy(nazwaListy)) {
                            MessageBox.Show(String.Format("Nie masz wystarczających uprawnień do wydruku listy płac: {0}",
                                nazwaListy), "Brak uprawnień", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }

                } else if (rodzajWydruku == RodzajWydrukuEnum.ZbiorczoMiesiacPaski) {
                    //sprawdzenie uprawnień do list płac składających się na skumulowanie
                    List<DSWarunkiWydrukuListyPlac.KPWyplatyRejestrRow> wiersze = dsWarunki.KPWyplatyRejestr
                        .Where(r => r.CustWybor).ToList();
                    // Monthly kind: refused lists are unticked instead of aborting, and a notice
                    // is shown for each one. The unticked rows then make the code below fill
                    // WybraneListyPlac with only the permitted lists.
                    foreach (DSWarunkiWydrukuListyPlac.KPWyplatyRejestrRow r in wiersze) {
                        ListaPlacId nazwa = new ListaPlacId() {
                            OkresO = r.OkresO,
                            RejestrLP = r.RejestrLP[0],
                            RokObrach = r.RokObrach,
                            McObrach = r.McObrach,
                            NrListy = r.NrListy
                        };
                        bool czy_odznaczono = false;
                        if (!ctLp.CzyOperatorUprawnionyDoListy(nazwa)) {
                            czy_odznaczono = true;
                            r.CustWybor = false;
                        }
                        if (czy_odznaczono) {
                            MessageBox.Show("Listy płac wybrano wg uprawnień operatora",
                                "Brak uprawnień do niektórych list", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                } else {
                    //sprawdzenie uprawnień do pojedynczej listy
                    ListaPlacId nazwaListy = new ListaPlacId(listaPlac);
                    if (!ctLp.CzyOperatorUprawnionyDoListy(nazwaListy)) {
                        MessageBox.Show(String.Format("Nie masz wystarczających uprawnień do wydruku listy płac: {0}",
                            nazwaListy), "Brak uprawnień", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }

                // Only the cumulative kinds pass a payment date. The others leave it null.
                DateTime? dataWyplaty = null;
                if ((rodzajWydruku == RodzajWydrukuEnum.SkumulowanaKasowa) || (rodzajWydruku == RodzajWydrukuEnum.SkumulowanaPaski 
                || rodzajWydruku == RodzajWydrukuEnum.SkumulowanaPokwitowaniowa)) {
                    dataWyplaty = (DateTime)cmbDataWyplaty.SelectedItem;
                }

                RokMiesiac? rokMiesiac = null;
                OkresSumowaniaJakoEnum? okresSumowaniaJako = null;
                bool? podsumowaniaTyleo = null;
                // Month, summing period and summaries-only are passed only for the monthly kind
                // and stay null otherwise.
                if (rodzajWydruku == RodzajWydrukuEnum.ZbiorczoMiesiacPaski) {
                    rokMiesiac = ucRokMcObrach.WybranyMiesiac;
                    okresSumowaniaJako = (OkresSumowaniaJakoEnum)cmbOkresSumowaniaRodzaj.SelectedItem;
                    podsumowaniaTyleo = chkTylkoPodsumowanie.Checked;
                }

                // PojedynczaPaski passes the chosen payment method. For receipts, Gotowka is
                // passed only when cash-only is ticked, otherwise null.
                SposobWyplatyEnum? sposobWyplaty = null;
                if (rodzajWydruku == RodzajWydrukuEnum.PojedynczaPaski) {
                    sposobWyplaty = (SposobWyplatyEnum)cmbSposobWyplaty.SelectedItem;
                } else if (rodzajWydruku == RodzajWydrukuEnum.PojedynczaPokwitowaniowa || rodzajWydruku == RodzajWydrukuEnum.SkumulowanaPokwitowaniowa) {
                    if (chkTylkoGotowka.Checked) {
                        sposobWyplaty = SposobWyplatyEnum.Gotowka;
                    }
                }

                // True when the selected currency is the balance-currency entry built in
                // OdswiezWalutyWydruku.
                bool walutaWyplaty = cmbWatulaWydruku.SelectedItem == obiektWalutaBilansowa;

                DaneWprowadzone = new WydrukListyPlacWarunki {
                    CzyDrukowacKwotePrzyPokwitowaniu = chkPokwitowanieZKwota.Checked,
                    CzyDrukowacSumyKryteriumDodatkowego = chkDrukujSumyKryteriumDodatkowe.Checked,
                    CzySumaOgolemOdNowejStrony = chkPodsumowanieOdNowejStrony.Checked,
                    DataWyplaty = dataWyplaty,
                    KryteriumDodatkowe = (DodatkoweKryteriumPodzialuEnum)cmbDodatkoweKryterium.SelectedItem,
                    ListaPlac = listaPlac,
                    OkresSumowaniaJako = okresSumowaniaJako,
                    PodzialWgMiejscaWyplaty = rbKryteriumPodstawoweTak.Checked,
                    RejestrLP = rejestrLP,
                    RodzajWydruku = rodzajWydruku,
                    RokMiesiacObrachWyplaty = rokMiesiac,
                    TylkoPodsumowania = podsumowaniaTyleo,
                    WalutaWydrukuBilansowa = walutaWyplaty,
                    WalutaWydrukuSymbol = (String)cmbWatulaWydruku.SelectedValue,
                    KazdyPasekOdNowejStrony = chkPasekOdNowejStrony.Checked,
                    WydrukKopertowy = chkAdresDoKopert.Checked,
                    SposobWyplaty = sposobWyplaty
                };

                // The explicit selection is set only when at least one row is unticked. For
                // example, 3 lists with 1 unticked give an array of 2 ids. When every row is
                // ticked it stays as the initializer left it.
                if ((rodzajWydruku == RodzajWydrukuEnum.SkumulowanaPaski || rodzajWydruku == RodzajWydrukuEnum.SkumulowanaPokwitowaniowa
                || rodzajWydruku == RodzajWydrukuEnum.SkumulowanaKasowa || rodzajWydruku == RodzajWydrukuEnum.ZbiorczoMiesiacPaski)
                && (dsWarunki.KPWyplatyRejestr.Any(r => !r.CustWybor))) {
                    DaneWprowadzone.WybraneListyPlac = dsWarunki.KPWyplatyRejestr
                        .Where(r => r.CustWybor)
                        .Select(r => new ListaPlacId() { 
                            OkresO = r.OkresO,
                            RejestrLP = r.RejestrLP[0],
                            RokObrach = r.RokObrach,
                            McObrach = r.McObrach,
                            NrListy = r.NrListy
                        })
                        .ToArray();
                }

                if (DaneWprowadzone.KryteriumDodatkowe == DodatkoweKryteriumPodzialuEnum.WgStrukturyOrg 
                || DaneWprowadzone.KryteriumDodatkowe == DodatkoweKryteriumPodzialuEnum.WgGrupZatrudnienia) {
                    // Example: a segment row with NrSegm 3 is stored as 2.
                    DaneWprowadzone.NrSegmentuDoPodzialuModelu = WybranyNumerSegmentu.NrSegm - 1;

                    // Matches UstawFormeKryteriumDodatkowe. The org-structure split always uses
                    // the module's basic model, and the employment-group split uses the model
                    // chosen in the combo.
                    if (DaneWprowadzone.KryteriumDodatkowe == DodatkoweKryteriumPodzialuEnum.WgStrukturyOrg) {
                        CntrlXSOUser clpm = new CntrlXSOUser(upr);
                        int nrDefPodst = clpm.DajPodstawowyModelModulu(XInfra.CntrlXOkresy.okresFirmy.okresO, XKPConst.SymbolModulu);
                        DaneWprowadzone.NrDefModelu = nrDefPodst;
                    } else {
                        DaneWprowadzone.NrDefModelu = WybranyModel.NrDef;
                    }
                }

                // Sets the result before closing so that the caller sees OK and can read
                // DaneWprowadzone.
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }
    }
}
