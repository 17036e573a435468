/*
 * Modal dialog that adds or edits one tax-card entry (KPPodatki) for a person in a given tax year.
 * Callers use Dopisz or Modyfikuj, which store the person, year and income source, fill the
 * controls and block in ShowDialog. The return value is the entry built by btnOK_Click, or null
 * when cancelled. Choosing an income code drives the rest of the form: OnTextChange sets the tax
 * type and the cost and tax rates, then reloads the cost and relief category lists, and a selected
 * category can write its limit into the cost or relief amount. Any change to income, ZUS, costs or
 * other deductions recomputes the read-only taxable base, and the shared blokadaZdarzeniaKategorii
 * flag stops category events while lists are rebuilt or saved selections restored.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Formy;
using Infra.XInfra.XKP;
using Infra.KP.Slowniki;
using Infra.KP.Dziedzinowa;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using Infra.KP.Kadry.KPPLA_STALE;

namespace Infra.KP.Kadry.KPPLA
{
    public partial class FrmPlaPodatkiEdycja : Form
    {
        /// <summary>
        /// Supplies the operator login stored on entries and the rights passed to the income code
        /// search.
        /// </summary>
        private Infra.Bezpieczenstwo.Uprawnienia upr;
        /// <summary>
        /// Set only by Modyfikuj; it switches Shown and btnOK_Click to their edit behaviour.
        /// </summary>
        private bool modyfikacja = false;
        /// <summary>
        /// Person key set by Dopisz or Modyfikuj. Load and btnOK_Click read its NrEwid, so the form
        /// must be opened through one of them.
        /// </summary>
        private XInfra.XKP.StrukturyDanychKP.KluczXKOP wybranaOsoba = null;
        private XKOP xKop = null;
        /// <summary>
        /// Entry being edited; btnOK_Click copies its record number, person, list and record type
        /// into the new entry.
        /// </summary>
        private KPPodatki modyfikowany = null;
        /// <summary>
        /// Result returned by Dopisz and Modyfikuj after ShowDialog; it is only set when OK passes
        /// validation.
        /// </summary>
        private KPPodatki ret = null;
        /// <summary>
        /// Stays -1 until Dopisz or Modyfikuj sets it. All limit lookups use January 1 of this
        /// year, and the date validation requires the income date to fall in it.
        /// </summary>
        private int rokPodatkowy = -1;
        /// <summary>
        /// Source of the limit tables and the category queries.
        /// </summary>
        private CntrlKPPla cntrl = null;

        /// <summary>
        /// Limit values last read by UstawTypPodatku for the code's flat-rate table; the maximum is
        /// shown in the tax-type description.
        /// </summary>
        private decimal? vMinPodR = null, vMaxPodR = null;
        private String vKategPodR = "";
        private Boolean vCzyPrzedzialPodR = false;

        /// <summary>
        /// Set while category lists are rebuilt or a saved selection is restored, so the binding
        /// sources' CurrentChanged handlers don't overwrite the cost or relief amounts.
        /// </summary>
        Boolean blokadaZdarzeniaKategorii = false;

        public FrmPlaPodatkiEdycja(CntrlKPPla cntrl, Uprawnienia upr)
        {
            InitializeComponent();
            this.upr = upr;
            this.cntrl = cntrl;
            this.upr = upr;
        }

        private void FrmPlaPodatkiEdycja_Load(object sender, EventArgs e)
        {
            // Relies on Dopisz or Modyfikuj having already set wybranaOsoba and rokPodatkowy.
            xKop = XKOP.DajObiekt("XKP", wybranaOsoba.NrEwid);
            // Surname, first and second given name, joined with single spaces.
            txtNazwisko.Text = xKop.nazwisko + " " + xKop.imie1 + " " + xKop.imie2;
            txtNrEwid.Text = xKop.nrEwid.ToString();
            txtRokPodatk.Text = rokPodatkowy.ToString();

            infraFormExtender1.ExtendForm();
        }

        /// <summary>
        /// Opens the dialog for a new entry and blocks until it closes; returns the new entry, or
        /// null on cancel.
        /// </summary>
        public KPPodatki Dopisz(XInfra.XKP.StrukturyDanychKP.KluczXKOP wybranaOsoba, Int32 rokPodatkowy, String zrodloPrzychodow, String typPodatku, IWin32Window oknoRodzica)
        {
            this.Text += "dopisywanie";

            this.wybranaOsoba = wybranaOsoba;
            this.rokPodatkowy = rokPodatkowy;

            // "P" or "C" selects and locks the source combo; any other value leaves it on the
            // first item and open for a choice.
            SetZrodloPrzychodowCombo(zrodloPrzychodow);

            // Every amount starts at zero, so the computed base and the saved amounts begin from
            // known values.
            nudDochodPodstawa.Value = 0;
            nudInneOdliczeniaOdPodatku.Value = 0;
            nudInneOdliczPrzych.Value = 0;
            nudKorektaRR.Value = 0;
            nudKorektaUlgaDoRR.Value = 0;
            nudKUP.Value = 0;
            nudKwotaPrzychodu.Value = 0;
            nudOdliczenieNFZ.Value = 0;
            nudPodatekPobrany.Value = 0;
            nudPodatekProcent.Value = 0;
            nudPodatekZaniechany.Value = 0;
            nudSkladkiZUS.Value = 0;
            nudStopaKUP.Value = 0;
            nudUlgaKwota.Value = 0;

            // Modal; by the time this returns, ret has been set by btnOK_Click or cleared by
            // btnAnuluj_Click.
            this.ShowDialog(oknoRodzica);

            return ret;
        }

        /// <summary>
        /// Opens the dialog filled from ent and returns a new entry that keeps ent's keys, or null
        /// on cancel. ent.rejestrLp, typPodatku and dataPrzychodu must have values, because their
        /// .Value is read.
        /// </summary>
        public KPPodatki Modyfikuj(KPPodatki ent, XInfra.XKP.StrukturyDanychKP.KluczXKOP wybranaOsoba, Int32 rokPodatkowy, String zrodloPrzychodow, String typPodatku, IWin32Window oknoRodzica)
        {
            this.Text += "modyfikacja";
            nudStopaKUP.Value = 0;

            modyfikacja = true;

            modyfikowany = ent;
            this.wybranaOsoba = wybranaOsoba;
            this.rokPodatkowy = rokPodatkowy;

            // Sets the lock on the source combo for "P" or "C". The selection itself is
            // overwritten just below from the entry's own register, while the enabled state stays
            // as set here.
            SetZrodloPrzychodowCombo(zrodloPrzychodow);

            RejestrLP = ent.rejestrLp.Value.ToString();

            // Entered before the type and the amounts, so those are written last and keep the
            // entry's values even where the code's change handler sets them.
            pskKodPrzychodu.Text = ent.kodPrzych;
            TypPodatku = ent.typPodatku.Value.ToString();
            dtpDataPrzychodu.Value = ent.dataPrzychodu.Value;
            nudKwotaPrzychodu.Value = ent.przychod;
            nudSkladkiZUS.Value = ent.skladkiZUS;
            nudKUP.Value = ent.kosztyUzyskania;
            nudKorektaRR.Value = ent.kosztyKorekta;
            nudInneOdliczPrzych.Value = ent.sumaOdliczOdPrzych;
            nudUlgaKwota.Value = ent.ulga;
            nudOdliczenieNFZ.Value = ent.skladkiUZOdlicz;
            nudInneOdliczeniaOdPodatku.Value = ent.sumaOdliczOdPodat;
            nudPodatekProcent.Value = ent.stopaPodatku;
            nudPodatekPobrany.Value = ent.podatekPobrany;
            nudPodatekZaniechany.Value = ent.podatekZaniechany;
            nudKorektaUlgaDoRR.Value = ent.ulgaKorekta;

            // Blocks category events so that selecting the saved category below doesn't replace
            // the loaded cost or relief amount with the category's minimum.
            blokadaZdarzeniaKategorii = true;

            if (!String.IsNullOrWhiteSpace(ent.kosztyKategoria))
            {
                // Row positions in KPLimityWybor match combo positions because the combo is bound
                // to that table. A negative result, meaning the category is not in the list,
                // leaves the selection unchanged.
                Int32 pos = dsKoszty.KPLimityWybor.FirstIndexOf(r => r.Kateg == ent.kosztyKategoria);

                if (pos >= 0)
                {
                    cmbKategoriaKoszty.SelectedIndex = pos;
                }
            }
            else
            {
                // With no saved category, row 0 (the "(brak)" row that
                // WczytajKategorieDlaSkladnika inserts first) is picked, but only when a list was
                // loaded.
                if (cmbKategoriaKoszty.Enabled)
                {
                    cmbKategoriaKoszty.SelectedIndex = 0;
                }
            }

            if (!String.IsNullOrWhiteSpace(ent.ulgaKategoria))
            {
                Int32 pos = dsUlga.KPLimityWybor.FirstIndexOf(r => r.Kateg == ent.ulgaKategoria);

                if (pos >= 0)
                {
                    cmbKategoriaUlga.SelectedIndex = pos;
                }
            }
            else
            {
                if (cmbKategoriaUlga.Enabled)
                {
                    cmbKategoriaUlga.SelectedIndex = 0;
                }
            }

            // Released before ShowDialog, so the user's own picks update the amounts again.
            blokadaZdarzeniaKategorii = false;

            this.ShowDialog(oknoRodzica);

            return ret;
        }

        private void SetTypPodatkuCombo(String typPodatku)
        {
            

        }

        /// <summary>
        /// A null value, or any value other than "P" or "C", falls through to the default.
        /// </summary>
        private void SetZrodloPrzychodowCombo(String ZrodloPrzychodow)
        {
            switch (ZrodloPrzychodow)
            {
                case "P":
                    cmbZrodloPrzychodow.SelectedIndex = 0;
                    cmbZrodloPrzychodow.Enabled = false;
                    break;
                case "C":
                    cmbZrodloPrzychodow.SelectedIndex = 1;
                    cmbZrodloPrzychodow.Enabled = false;
                    break;
                default:
                    cmbZrodloPrzychodow.SelectedIndex = 0; break;
            }
        }

        /// <summary>
        /// Maps the source combo to a one-letter register: index 0 is "P", 1 is "C", and no
        /// selection gives null. The setter sends any unknown value, empty included, to index 0.
        /// btnOK_Click stores the first character, and the code validation compares against this
        /// value.
        /// </summary>
        private String RejestrLP
        {
            get
            {
                switch (cmbZrodloPrzychodow.SelectedIndex)
                {
                    case 0: return "P";
                    case 1: return "C";
                    case 2: return "";
                }

                return null;
            }
            set
            {
                switch (value)
                {
                    case "P": cmbZrodloPrzychodow.SelectedIndex = 0; break;
                    case "C": cmbZrodloPrzychodow.SelectedIndex = 1; break;
                    case "": cmbZrodloPrzychodow.SelectedIndex = 0; break;
                    default: cmbZrodloPrzychodow.SelectedIndex = 0; break;
                }
            }
        }

        /// <summary>
        /// Same mapping for tax type: index 0 ("Zaliczka") is "Z", 1 ("Ryczałt") is "R", and no
        /// selection gives null. The setter defaults to index 0.
        /// </summary>
        private String TypPodatku
        {
            get
            {
                switch (cmbTypPodatku.SelectedIndex)
                {
                    case 0: return "Z";
                    case 1: return "R";
                }

                return null;
            }
            set
            {
                switch (value)
                {
                    case "Z": cmbTypPodatku.SelectedIndex = 0; break;
                    case "R": cmbTypPodatku.SelectedIndex = 1; break;
                    default: cmbTypPodatku.SelectedIndex = 0; break;
                }
            }
        }

        /// <summary>
        /// Rebuilds both category lists for the selected income code. Only a code whose typKUP is
        /// "S" (in any case) gets them: costs come from the code's kodSklKUP component, and relief
        /// from the component named by global parameter GFSULGA, which is skipped when that
        /// parameter is null.
        /// </summary>
        private void UstawKategorieKosztyIUlga()
        {
            // Clearing and refilling the tables moves the binding sources' Current, which would
            // otherwise fire the handlers against a half-built list.
            blokadaZdarzeniaKategorii = true;

            cmbKategoriaKoszty._ClearErrors();
            cmbKategoriaUlga._ClearErrors();

            // Both tables are cleared on each call, so switching codes does not accumulate rows
            // from an earlier code.
            dsKoszty.KPLimityWybor.Clear();
            dsKoszty.KPLimityMc.Clear();

            dsUlga.KPLimityWybor.Clear();
            dsUlga.KPLimityMc.Clear();

            Boolean czyKategorie = false;
            Boolean czyKategorieUlga = false;


            if (pskKodPrzychodu.Wartosc is KPSlRodzPrzy)
            {
                KPSlRodzPrzy ent = (KPSlRodzPrzy)pskKodPrzychodu.Wartosc;

                if (ent.typKUP.Value.ToString().ToUpper() == "S")
                {
                    XSlSkPl slSkKoszty = XSlSkPl.DajObiekt(ent.kodSklKUP);

                    czyKategorie = WczytajKategorieDlaSkladnika(slSkKoszty, dsKoszty);

                    String parSkladnikUlgi = XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "GFSULGA");

                    if (parSkladnikUlgi != null)
                    {
                        XSlSkPl slSkUlga = XSlSkPl.DajObiekt(parSkladnikUlgi);
                        czyKategorieUlga = WczytajKategorieDlaSkladnika(slSkUlga, dsUlga);
                    }
                }
            }

            // A combo is enabled only when its list was filled, which guarantees a current row for
            // the casts in the UstawForme methods.
            cmbKategoriaKoszty.Enabled = czyKategorie;
            cmbKategoriaUlga.Enabled = czyKategorieUlga;

            blokadaZdarzeniaKategorii = false;

            // Applied once, after the flag is released, in place of the suppressed events.
            UstawFormeKategoriaKoszty();
            UstawFormeKategoriaUlgi();
        }

        /// <summary>
        /// Copies the selected cost category's minimum into the costs field. The "(brak)" row has
        /// Lp 0 and leaves the amount as it is; a row with Lp above 0 and Min 250 sets nudKUP to
        /// 250, whose ValueChanged then recomputes the taxable base.
        /// </summary>
        private void UstawFormeKategoriaKoszty()
        {
            if (cmbKategoriaKoszty.Enabled)
            {
                // Enabled implies at least the "(brak)" row exists, so Current is a row view here.
                DSPlaStale.KPLimityWyborRow kpLimReord = (DSPlaStale.KPLimityWyborRow)((DataRowView)bdsKategoriaKoszty.Current).Row;

                if (kpLimReord.Lp > 0)
                {
                    nudKUP.Value = kpLimReord.Min;
                }
            }
        }

        /// <summary>
        /// Same for relief: a category with Lp above 0 puts its minimum into nudUlgaKwota.
        /// </summary>
        private void UstawFormeKategoriaUlgi()
        {
            if (cmbKategoriaUlga.Enabled)
            {
                DSPlaStale.KPLimityWyborRow kpLimReord = (DSPlaStale.KPLimityWyborRow)((DataRowView)bdsKategoriaUlga.Current).Row;

                if (kpLimReord.Lp > 0)
                {
                    nudUlgaKwota.Value = kpLimReord.Min;
                }
            }
        }

        /// <summary>
        /// Fills ds with the categories of the component's limit table as of January 1 of the tax
        /// year and reports whether a list was built. A null component, a table number of 0 or
        /// less, or a table without categories returns false and adds no rows.
        /// </summary>
        private Boolean WczytajKategorieDlaSkladnika(XSlSkPl skladnik, DSPlaStale ds)
        {
            Boolean czyKategorieDostepne = false;

            DateTime dataZmianyNaPoczatekRoku = new DateTime(rokPodatkowy, 1, 1);

            if (skladnik != null)
            {
                if (skladnik.nrTablicyKP > 0)
                {
                    if (cntrl.CzyTabelaSkladnikaMaKategorie(skladnik.nrTablicyKP))
                    {
                        // Month limits are loaded into ds.KPLimityMc first, because the choice
                        // list is built from them.
                        cntrl.DajKPLimityMcDlaTabeliIDaty(skladnik.nrTablicyKP, dataZmianyNaPoczatekRoku, ds);

                        // Row 0 is a "(brak)" placeholder with Lp 0 and zero limits. btnOK_Click
                        // treats index 0 as no category, and the UstawForme methods skip Lp 0.
                        ds.KPLimityWybor.AddKPLimityWyborRow((Int16)skladnik.nrTablicyKP, dataZmianyNaPoczatekRoku, 0, false, "(brak)", 0, 0, 0, 0, upr.Login, DateTime.Now);

                        foreach (DSPlaStale.KPLimityMcRow rw in ds.KPLimityMc)
                        {
                            // Each month limit becomes one choice row, in the same order.
                            ds.KPLimityWybor.AddKPLimityWyborRow(rw.NrTablicyKP, rw.DataZmiany, rw.Lp, rw.CzyPrzedzial, rw.Kateg, rw.Stopa, rw.MinMc, rw.MaxMc, rw.StalaKorektaWyniku, rw.Oper, rw.DataCzas);
                        }

                        czyKategorieDostepne = true;
                    }
                }
            }

            return czyKategorieDostepne;
        }

        /// <summary>
        /// Reads the limit of the code's nrTablicyKPPodR table for January 1 of the tax year. When
        /// its maximum is above zero, it describes the tax type: "Z" gives "Zaliczka powyżej kwoty
        /// X" and "R" gives "Ryczałt do kwoty X", with X to two decimals, so a maximum of 200 shows
        /// as 200.00. If no limit is found or the maximum is 0 or less, the description keeps its
        /// previous text.
        /// </summary>
        private void UstawTypPodatku(KPSlRodzPrzy ent)
        {
            decimal minPodR, maxPodR;
            String kategPodR;
            Boolean czyPrzedzialPodR;

            if (cntrl.KPDaj_LimitT_Mc(ent.nrTablicyKPPodR.Value, new DateTime(rokPodatkowy, 1, 1), out minPodR, out maxPodR, out kategPodR, out czyPrzedzialPodR))
            {
                vMinPodR = minPodR;
                vMaxPodR = maxPodR;
                vKategPodR = kategPodR;
                vCzyPrzedzialPodR = czyPrzedzialPodR;

                decimal kwotaLimitC = Convert.ToDecimal(vMaxPodR);

                if (kwotaLimitC > 0)
                {
                    if (ent.typPodatku.Value.ToString() == "Z")
                    {
                        txtTypPodatkuOpis.Text = "Zaliczka powy\u017Cej kwoty " + kwotaLimitC.ToString("f2");
                    }
                    else if (ent.typPodatku.Value.ToString() == "R")
                    {
                        txtTypPodatkuOpis.Text = "Rycza\u0142t do kwoty " + kwotaLimitC.ToString("f2");
                    }
                }
            }
        }

        /// <summary>
        /// Taxable base = income − ZUS − costs − other deductions from income. Example: 5000 − 700
        /// − 250 − 0 = 4050. Nothing clamps the result, so deductions above income give a negative
        /// base.
        /// </summary>
        private void WyliczDochodPodst()
        {
            try
            {
                Decimal dochod = (Decimal)nudKwotaPrzychodu.Value - (Decimal)nudSkladkiZUS.Value - (Decimal)nudKUP.Value - (Decimal)nudInneOdliczPrzych.Value;

                nudDochodPodstawa.Value = dochod;
            }
            catch
            {
                // Any value that can't be cast to decimal sets the base to 0.
                nudDochodPodstawa.Value = 0;
            }
        }

        /// <summary>
        /// Opens the income code search, starting from the current code or an empty filter, and
        /// enters the chosen key. A search that returns null leaves the text as it was.
        /// </summary>
        private void pskKodPrzychodu_OnSzukajClick(object sender, EventArgs args)
        {
            KPSlRodzPrzy ent = null;

            try
            {
                // A Wartosc of another type makes the cast throw, and ent then stays null.
                ent = (KPSlRodzPrzy)pskKodPrzychodu.Wartosc;
            }
            catch
            {
            }

            CntrlKPSlRodzPrzy uchwyt = CntrlKPSlRodzPrzy.DajUchwyt(upr);
            ent = uchwyt.SzukajRodzajPrzych(ent == null ? "" : ent.kodPrzych, this);
            if (ent != null)
                pskKodPrzychodu.Text = ent.I_DajKlucz();
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            // A null ret makes Dopisz and Modyfikuj return null.
            ret = null;
            this.Close();
        }

        private void FrmPlaPodatkiEdycja_Shown(object sender, EventArgs e)
        {
            // In add mode the date starts empty instead of the designer's tick-0 value, and its
            // errors are cleared; the field is required, so the user must pick a date.
            if (!modyfikacja)
            {
                dtpDataPrzychodu.Clear();
                dtpDataPrzychodu._ClearErrors();
            }
        }

        private void dtpDataPrzychodu__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            // An empty date passes this check. A date whose year differs from rokPodatkowy is a
            // critical error and blocks saving.
            if (!dtpDataPrzychodu.ValueIsDbNull && !(dtpDataPrzychodu.Value.Year == this.rokPodatkowy))
            {
                e.CriticalError = true;
                e.ErrorMessage = "Data przychodu spoza roku podatkowego";
            }
        }

        private void pskKodPrzychodu__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            // An unknown code passes this check. A known code must belong to the register picked
            // in the source combo, so a "C" code fails while the combo shows "Umowy o pracę"
            // ("P").
            KPSlRodzPrzy ent = KPSlRodzPrzy.DajObiekt(pskKodPrzychodu.Text);

            if (ent != null)
            {
                if (ent.rejestrLP.Value.ToString() != this.RejestrLP)
                {
                    e.CriticalError = true;
                    e.ErrorMessage = "Symbol przychodu jest niezgodny z wybranym \u017Ar\u00F3dle przychodu";
                }
            }
        }

        private void pskKodPrzychodu_OnTextChange(object sender, EventArgs args)
        {
            // Runs only when the text resolves to a code record. It then sets, in order, the tax
            // type, the cost rate, the tax rate and the category lists.
            if (pskKodPrzychodu.Wartosc != null)
            {
                KPSlRodzPrzy ent = (KPSlRodzPrzy)pskKodPrzychodu.Wartosc;

                    // The tax type can be changed by hand only for codes that have a flat-rate
                    // limit table.
                    if (ent.nrTablicyKPPodR.Value > 0)
                    {
                        cmbTypPodatku.Enabled = true;
                    }
                    else
                    {
                        cmbTypPodatku.Enabled = false;
                    }

                    if (ent.typPodatku.Value == 'Z')
                    {
                        cmbTypPodatku.SelectedIndex = 0;
                    }
                    else
                    {
                        cmbTypPodatku.SelectedIndex = 1;
                    }
                
                
                // Refreshes the tax-type description for the new code.
                UstawTypPodatku(ent);

                // Selects the combo from the code's type again after the description is refreshed.
                // A type other than 'Z' or 'R' keeps index 1 from above.
                switch (ent.typPodatku.Value)
                {
                    case 'Z':
                        cmbTypPodatku.SelectedIndex = 0;
                        break;
                    case 'R':
                        cmbTypPodatku.SelectedIndex = 1;
                        break;
                }

                // Reset first, so a code without a percentage cost type shows 0 rather than the
                // previous code's rate.
                nudStopaKUP.Value = 0m;

                // For typKUP "P", the cost rate is maxRok of the newest yearly limit up to January
                // 1 of the tax year, in the sklProcKUP component's table.
                if (ent.typKUP.Value.ToString().ToUpper() == "P")
                {
                    XSlSkPl slProcKUPB = XSlSkPl.DajObiekt(ent.sklProcKUP);

                    if (slProcKUPB != null)
                    {
                        if(slProcKUPB.nrTablicyKP > 0)
                        {
                            XInfra.XKPSlowniki.KPLimityRok kpLimRoukProcKUPB = XInfra.XKPSlowniki.KPLimityRok.DajObiektNajnowszyDoDatyMinLP(slProcKUPB.nrTablicyKP, new DateTime(rokPodatkowy, 1, 1));
                                                        
                            if (kpLimRoukProcKUPB != null)
                            {
                                nudStopaKUP.Value = kpLimRoukProcKUPB.maxRok;
                            }
                        }
                    }
                }


                XSlSkPl slProcPodB = XSlSkPl.DajObiekt(ent.sklProcPodatku);

                if (slProcPodB != null)
                {
                    if (slProcPodB.nrTablicyKP > 0)
                    {
                        XInfra.XKPSlowniki.KPLimityNaglowki kpLimNagB = Infra.XInfra.XKPSlowniki.KPLimityNaglowki.DajObiekt(slProcPodB.nrTablicyKP);
                        XInfra.XKPSlowniki.KPLimityRok kpLimRoukProcPod = XInfra.XKPSlowniki.KPLimityRok.DajObiektNajnowszyDoDatyMinLP(slProcPodB.nrTablicyKP, new DateTime(rokPodatkowy, 1, 1));

                        if (kpLimRoukProcPod != null && kpLimNagB != null)
                        {
                            // Progressive tables give their stopa, others their annual maximum. If
                            // any lookup fails, the previous tax rate stays.
                            if (kpLimNagB.czyProgresja.Value)
                            {
                                nudPodatekProcent.Value = kpLimRoukProcPod.stopa;
                            }
                            else
                            {
                                nudPodatekProcent.Value = kpLimRoukProcPod.maxRok;
                            }
                        }
                    }
                }

                // Runs last, so the categories, and any minimum they write, follow the new code.
                UstawKategorieKosztyIUlga();
            }
        }

        /// <summary>
        /// A date change re-reads the description only for codes with a flat-rate table; the lookup
        /// itself uses the tax year, not the date.
        /// </summary>
        private void dtpDataPrzychodu_ValueChanged(object sender, EventArgs e)
        {
            KPSlRodzPrzy ent = (KPSlRodzPrzy)pskKodPrzychodu.Wartosc;

            if (ent != null)
            {
                if (ent.nrTablicyKPPodR.Value > 0)
                {
                    UstawTypPodatku(ent);
                }
            }
        }

        /// <summary>
        /// Each of the four amount inputs recomputes the base when it changes.
        /// </summary>
        private void nudKwotaPrzychodu_ValueChanged(object sender, EventArgs e)
        {
            WyliczDochodPodst();
        }

        private void nudSkladkiZUS_ValueChanged(object sender, EventArgs e)
        {
            WyliczDochodPodst();
        }

        private void nudKUP_ValueChanged(object sender, EventArgs e)
        {
            WyliczDochodPodst();
        }

        private void vInneOdliczPrzych_ValueChanged(object sender, EventArgs e)
        {
            WyliczDochodPodst();
        }

        private void bdsKategoriaKoszty_CurrentChanged(object sender, EventArgs e)
        {
            // Ignored while the flag is set.
            if (!blokadaZdarzeniaKategorii)
            {
                UstawFormeKategoriaKoszty();
            }
        }

        private void bdsKategoriaUlga_CurrentChanged(object sender, EventArgs e)
        {
            if (!blokadaZdarzeniaKategorii)
            {
                UstawFormeKategoriaUlgi();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Runs the form's checks, including both custom validations. On failure the dialog
            // stays open and nothing is built.
            if (InfraFormExtender.Validate(this))
            {
                if (!modyfikacja)
                {
                    // A new entry gets the person's next record number, month and year taken from
                    // the income date, list 0, record type '0', and zero for the settlement and
                    // skladkiUZ fields.
                    KPPodatki ent = new KPPodatki();

                    ent.dataCzas = DateTime.Now;
                    ent.dataPrzychodu = dtpDataPrzychodu.Value;
                    ent.kodPrzych = pskKodPrzychodu.Text;
                    // An empty string is stored when no category or the "(brak)" row is selected,
                    // or the value is not a string.
                    ent.kosztyKategoria = cmbKategoriaKoszty.SelectedIndex > 0 ? cmbKategoriaKoszty.SelectedValue as String ?? "" : "";
                    ent.kosztyKorekta = (Decimal)nudKorektaRR.Value;
                    ent.kosztyUzyskania = (Decimal)nudKUP.Value;
                    ent.lpZapisu = KPPodatki.DajKolejneLpZapisu(wybranaOsoba.NrEwid);
                    ent.mcObrach = dtpDataPrzychodu.Value.Month;
                    ent.nrEwid = wybranaOsoba.NrEwid;
                    ent.nrListy = 0;
                    ent.oper = upr.Login;
                    ent.podatekPobrany = (Decimal)nudPodatekPobrany.Value;
                    ent.podatekRozliczenie = 0;
                    ent.podatekZaniechany = (Decimal)nudPodatekZaniechany.Value;
                    ent.przychod = (Decimal)nudKwotaPrzychodu.Value;
                    // First letter of the register, "P" or "C".
                    ent.rejestrLp = RejestrLP[0];
                    ent.rokObrach = dtpDataPrzychodu.Value.Year;
                    ent.skladkiUZ = 0;
                    ent.skladkiUZOdlicz = (Decimal)nudOdliczenieNFZ.Value;
                    ent.skladkiZUS = (Decimal)nudSkladkiZUS.Value;
                    ent.stopaPodatku = (Decimal)nudPodatekProcent.Value;
                    ent.sumaOdliczOdPodat = (Decimal)nudInneOdliczeniaOdPodatku.Value;
                    ent.sumaOdliczOdPrzych = (Decimal)nudInneOdliczPrzych.Value;
                    ent.typPodatku = TypPodatku[0];
                    ent.typZapisu = '0';
                    ent.ulga = (Decimal)nudUlgaKwota.Value;
                    ent.ulgaKategoria = cmbKategoriaUlga.SelectedIndex > 0 ? cmbKategoriaUlga.SelectedValue as String ?? "" : "";
                    ent.ulgaKorekta = (Decimal)nudKorektaUlgaDoRR.Value;

                    String syZakB = "";

                    try
                    {
                        // Plant symbol: the person's KUPiC record as of December 31 of the tax
                        // year gives the contract number, and that contract's last KHP entry
                        // before that day holds the plant. Any exception in these lookups falls
                        // back to the first plant's symbol.
                        KPKUPiC kpKUPiC = KPKUPiC.DajObiektDlaDatyNrEwid(true, ent.nrEwid.Value, new DateTime(rokPodatkowy, 12, 31));
                        KPKHP kpKHP = KPKHP.DajObiektOstatniPrzedDataTylkoUA(ent.nrEwid.Value, '1', kpKUPiC.nrUmowy, new DateTime(rokPodatkowy, 12, 31));
                        syZakB = kpKHP.zaklad;
                    }
                    catch
                    {
                        syZakB = XZaklady.DajSymbolPierwszegoZaklad();
                    }

                    // Stored with at most three characters, so a five-character symbol keeps only
                    // its first three.
                    if (syZakB.Length > 3) syZakB = syZakB.Substring(0, 3);

                    ent.syZak = syZakB;

                    ret = ent;

                    // Closing ends ShowDialog, and ret carries the result back to Dopisz.
                    this.Close();
                }
                else
                {
                    // An edit builds a fresh entry instead of changing modyfikowany, copying over
                    // its record number, person, list and record type.
                    KPPodatki ent = new KPPodatki();

                    ent.dataCzas = DateTime.Now;
                    ent.dataPrzychodu = dtpDataPrzychodu.Value;
                    ent.kodPrzych = pskKodPrzychodu.Text;
                    ent.kosztyKategoria = cmbKategoriaKoszty.SelectedIndex > 0 ? cmbKategoriaKoszty.SelectedValue as String ?? "" : "";
                    ent.kosztyKorekta = (Decimal)nudKorektaRR.Value;
                    ent.kosztyUzyskania = (Decimal)nudKUP.Value;
                    ent.lpZapisu = modyfikowany.lpZapisu;
                    // Once the entry is on a list (nrListy above 0), its month and year stay as
                    // they were; otherwise they follow the new income date. Example: with nrListy
                    // 12, the old month is kept even if the date moves.
                    ent.mcObrach = (modyfikowany.nrListy > 0) ? modyfikowany.mcObrach : dtpDataPrzychodu.Value.Month;
                    ent.nrEwid = modyfikowany.nrEwid;
                    ent.nrListy = modyfikowany.nrListy;
                    ent.oper = upr.Login;
                    ent.podatekPobrany = (Decimal)nudPodatekPobrany.Value;
                    ent.podatekRozliczenie = 0;
                    ent.podatekZaniechany = (Decimal)nudPodatekZaniechany.Value;
                    ent.przychod = (Decimal)nudKwotaPrzychodu.Value;
                    ent.rejestrLp = RejestrLP[0];
                    ent.rokObrach = (modyfikowany.nrListy > 0) ? modyfikowany.rokObrach : dtpDataPrzychodu.Value.Year;
                    ent.skladkiUZ = 0;
                    ent.skladkiUZOdlicz = (Decimal)nudOdliczenieNFZ.Value;
                    ent.skladkiZUS = (Decimal)nudSkladkiZUS.Value;
                    ent.stopaPodatku = (Decimal)nudPodatekProcent.Value;
                    ent.sumaOdliczOdPodat = (Decimal)nudInneOdliczeniaOdPodatku.Value;
                    ent.sumaOdliczOdPrzych = (Decimal)nudInneOdliczPrzych.Value;
                    ent.typPodatku = TypPodatku[0];
                    ent.typZapisu = modyfikowany.typZapisu;
                    ent.ulga = (Decimal)nudUlgaKwota.Value;
                    ent.ulgaKategoria = cmbKategoriaUlga.SelectedIndex > 0 ? cmbKategoriaUlga.SelectedValue as String ?? "" : "";
                    ent.ulgaKorekta = (Decimal)nudKorektaUlgaDoRR.Value;

                    ret = ent;

                    this.Close();
                }
            }
        }
    }
}
