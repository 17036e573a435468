/*
 * Edits one algorithm definition for a computed pay component in a modal dialog. The constructor
 * receives the permission object, the controller and the code of the computed component. On Load
 * the controls are filled from DaneWprowadzone when it is set (edit mode); otherwise the form
 * starts empty (new definition). Parameter values live in the WartosciParametrow table of ds,
 * which the controller rebuilds whenever the chosen algorithm number changes, and the grid edits
 * each row through one of three hidden editor controls chosen by the row's Typ. OK continues only
 * when InfraFormExtender.Validate(this) succeeds; the validation handlers report failures by
 * setting CriticalError, after which the controls are written back into DaneWprowadzone (creating
 * it with a new id when null) and the dialog closes with OK.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Slowniki;
using Infra.Standardy;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;

namespace Infra.KP.Techniczne
{
    /// <summary>
    /// The form's shared state is DaneWprowadzone (null means a new definition), the ds parameter
    /// table and wybranyAlgorytm, which together decide when the parameter rows are rebuilt.
    /// </summary>
    public class FrmKPAlgorytmyDM : Form
    {
        /// <summary>
        /// Permission object, passed to every lookup controller and used as the operator login when
        /// saving.
        /// </summary>
        private Uprawnienia upr;
        /// <summary>
        /// Controller that builds and fills the parameter table and runs the expression, parameter,
        /// loop and duplicate checks.
        /// </summary>
        private CntrlKPAlgorytmy cntrl;
        private BindingSource bSource;
        private GroupBox groupBox1;
        private ProstySlownikKontrolka pskKodSklPodstawy;
        private ProstySlownikKontrolka pskSysPl;
        private ProstySlownikKontrolka pskNrAlgorytmu;
        private CheckBox chkAktywny;
        private Label label3;
        private Label label2;
        private Label label1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private Panel panel1;
        private Panel panel2;
        private ComboBox cmbSposobSumowania;
        private Label label10;
        private Label label9;
        private Label label8;
        private CheckBox chkKontrolaWyniku;
        private Label label7;
        private Label label6;
        private Label label5;
        private Label label4;
        private ComboBox cmbOkresKontrolny;
        private ProstySlownikKontrolka pskSklZakresuMax;
        private ProstySlownikKontrolka pskSklZakresuMin;
        private ComboBox cmbMetodaZaokr;
        private NumericUpDown numIleMcyPrzesun;
        private NumericUpDown numIleMcyWtecz;
        private Button btnAnuluj;
        private Button btnOK;
        private Panel panel3;
        private InfraTextBox txtOpisWagi;
        private InfraTextBox txtWagaAlgorytmu;
        private CheckBox chkSklPodstJestMnoznikiem;
        private Label label12;
        private Label label11;
        /// <summary>
        /// Typed dataset whose WartosciParametrow table holds one row per algorithm parameter, read
        /// here through its Lp, Typ, Format and Wartosc columns; the grid is bound to it through
        /// bdsWartosciParametrow.
        /// </summary>
        private DSKPAlgorytmy ds;
        private BindingSource bdsWartosciParametrow;
        private BindingSource bdsSposobSumowania;
        private BindingSource bdsSposobZaokraglenia;
        private BindingSource bdsOkresKontrolny;
        /// <summary>
        /// Hidden combo lent to the grid as the editor for parameters of type L and O.
        /// </summary>
        private ComboBox cmbEdytorGrida;
        /// <summary>
        /// Hidden dictionary field lent to the grid as the editor for parameters of type S, K, P, U
        /// and T; its dictionary class is swapped per row.
        /// </summary>
        private ProstySlownikKontrolka pskEdytorGrida;
        private BindingSource bdsEdytorGrida;
        /// <summary>
        /// Hidden numeric field lent to the grid as the editor for parameters of type N.
        /// </summary>
        private InfraTextBox txtEdytorGrida;
        private TableLayoutPanel tableLayoutPanel1;
        private TextBox txtSkladnikObliczany;
        private Label label13;
        private LinkLabel lnkWagaPomoc;
        private LinkLabel lnkWagaWstawMnemonik;
        private C1FlexGrid dgParametry;
        private KomponentDoWalidacji walParametry;
        private WalidacjaFormy walForma;
        /// <summary>
        /// Summation modes; only the first character of Kod is stored in sposobSumowania, so each
        /// Kod must stay a distinct single character.
        /// </summary>
        private readonly KodOpis SposobSumowaniaBiezacaLista = new KodOpis("B", "Bieżąca lista płac");
        private readonly KodOpis SposobSumowaniaObrachunkowyMc = new KodOpis("O", "Obrachunkowy mc");
        private readonly KodOpis SposobSumowaniaWypłatyMc = new KodOpis("W", "Wypłaty mc");
        private readonly KodOpis SposobSumowaniaNaleznyMc = new KodOpis("N", "Należny mc");
        /// <summary>
        /// Rounding modes, defined but not put into any list in the code shown here.
        /// </summary>
        private readonly KodOpis SposobZaokragleniaMetematycznie = new KodOpis("0", "Matematycznie");
        private readonly KodOpis SposobZaokragleniaZawszeWGore = new KodOpis("+", "Zawsze w górę");
        private readonly KodOpis SposobZaokragleniaZawszeWDol = new KodOpis("-", "Zawsze w dół");
        /// <summary>
        /// The default control period has the code " ", so a stored ' ' and an empty selection are
        /// both saved as the same space character.
        /// </summary>
        private readonly KodOpis OkresKontrolnyDomyslne = new KodOpis(" ", "Wszystkie zdefiniowane okresy");
        private readonly KodOpis OkresKontrolnyRok = new KodOpis("R", "Rok");
        private readonly KodOpis OkresKontrolnyMiesiac = new KodOpis("M", "Miesiac");
        /// <summary>
        /// Choices for L and O parameters; the blank first entry lets index 0 stand for "no value"
        /// in the editor and keeps an empty cell empty when drawn.
        /// </summary>
        private readonly KodOpis[] WartosciDlaTypL = new KodOpis[] { new KodOpis("", ""), new KodOpis("T", "Tak"), new KodOpis("N", "Nie") };
        private readonly KodOpis[] WartosciDlaTypO = new KodOpis[] { new KodOpis("", ""), new KodOpis("R", "Rok"), new KodOpis("M", "Miesiąc") };
        private KPSlAlgorytm wybranyAlgorytm = null;     // wybrany algorytm - potrzebny do wykrycia aktualizacji
        /// <summary>
        /// Code of the component being computed; shown read-only and compared against the base, min
        /// and max fields so that none of them equals it.
        /// </summary>
        private string kodSkladnikaAlgorytmu = null;
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first because it creates the binding sources and combos
        /// used on the following lines.
        /// </summary>
        public FrmKPAlgorytmyDM(Uprawnienia upr, CntrlKPAlgorytmy cntrl, string kodSkladnikaAlgorytmu)
        {
            InitializeComponent();
            this.cntrl = cntrl;
            this.upr = upr;
            this.kodSkladnikaAlgorytmu = kodSkladnikaAlgorytmu;
            // The summation list is assigned first, with the four modes in display order B,
            // O, W, N, and then the selection is cleared.
            bdsSposobSumowania.DataSource = new BindingList<KodOpis>(new KodOpis[] { SposobSumowaniaBiezacaLista, SposobSumowaniaObrachunkowyMc, SposobSumowaniaWypłatyMc, SposobSumowaniaNaleznyMc });
            // Leaves the combo without a mode; the SelectedIndexChanged handler then sees no
            // Biezaca lista item and leaves both month fields enabled.
            cmbSposobSumowania.SelectedIndex = -1;
        }

        /// <summary>
        /// Null on entry means a new definition; a caller sets it before showing to edit an
        /// existing one, and after OK it holds the saved values.
        /// </summary>
        public KPAlgorytmy DaneWprowadzone { get; set; }

        
        #region Private

        /// <summary>
        /// Copies an existing definition into the controls. Expects nrAlgorytmu, aktywny,
        /// sposobSumowania, iloscMcyWstecz, mcStartowyPrzesun, kontrolujWynik, okresKontrolny and
        /// sklPodstawyJestMnoznikiem to have values, because .Value is read on each.
        /// </summary>
        private void PrzepiszDaneDoKontrolek()
        {
            pskNrAlgorytmu.Text = DaneWprowadzone.nrAlgorytmu.Value.ToString();
            OdswiezWybranyAlgorytm();
            pskSysPl.Text = DaneWprowadzone.sysWynagr;
            pskKodSklPodstawy.Text = DaneWprowadzone.kodSklPodstawy;
            chkAktywny.Checked = DaneWprowadzone.aktywny.Value;
            // The stored char becomes a one-letter string that matches a Kod, e.g. 'O' selects
            // "Obrachunkowy mc". For 'B' the change handler zeroes and disables the month fields,
            // and the next two lines then write the stored values into the disabled fields.
            cmbSposobSumowania.SelectedValue = DaneWprowadzone.sposobSumowania.Value.ToString();
            numIleMcyWtecz.Value = DaneWprowadzone.iloscMcyWstecz.Value;
            numIleMcyPrzesun.Value = DaneWprowadzone.mcStartowyPrzesun.Value;
            chkKontrolaWyniku.Checked = DaneWprowadzone.kontrolujWynik.Value;
            // A stored ' ' becomes " " and selects "Wszystkie zdefiniowane okresy".
            cmbOkresKontrolny.SelectedValue = DaneWprowadzone.okresKontrolny.Value.ToString();
            // sklZakresuWyniku holds "min;max" with each side left-padded to 8, e.g. "    ABC1;
            // ABC2" gives ABC1 and ABC2 after Trim. Without a ';' both fields keep their current
            // text.
            int i = DaneWprowadzone.sklZakresuWyniku.IndexOf(';');
            if (i >= 0)
            {
                pskSklZakresuMin.Text = DaneWprowadzone.sklZakresuWyniku.Substring(0, i).Trim();
                pskSklZakresuMax.Text = DaneWprowadzone.sklZakresuWyniku.Substring(i + 1).Trim();
            }
            txtWagaAlgorytmu.Text = DaneWprowadzone.wagaWyrazenie;
            txtOpisWagi.Text = DaneWprowadzone.wagaOpis;
            chkSklPodstJestMnoznikiem.Checked = DaneWprowadzone.sklPodstawyJestMnoznikiem.Value;
            // Fills the values of this definition into the rows prepared by
            // OdswiezWybranyAlgorytm.
            cntrl.PrzepiszWartosciDoTabeliWartosciParametrow(DaneWprowadzone, ds);
        }

        /// <summary>
        /// Odświeża wybrany algorytm w przypadku zmiany algorytmu (dane wprowadzane z ręki)
        /// </summary>
        private void OdswiezWybranyAlgorytm()
        {
            // The rebuild runs when the algorithm appears, disappears or changes number. When both
            // are null, or both have the same number, the table and any values typed into it are
            // kept.
            KPSlAlgorytm ostatniWybranyAlgorytm = pskNrAlgorytmu.Wartosc as KPSlAlgorytm;
            if (wybranyAlgorytm == null && ostatniWybranyAlgorytm != null || wybranyAlgorytm != null && ostatniWybranyAlgorytm == null || (wybranyAlgorytm != null && ostatniWybranyAlgorytm != null && wybranyAlgorytm.nrAlgorytmu.Value != ostatniWybranyAlgorytm.nrAlgorytmu.Value))
            {
                // algorytm wybrany został zmieniony
                wybranyAlgorytm = ostatniWybranyAlgorytm;
                // Rebuilds the parameter rows for the new algorithm, which may be null; rows
                // prepared for the previous algorithm are replaced.
                cntrl.PrzygotujTabeleWartosciParametrow(wybranyAlgorytm, ds);
            }
        }

        /// <summary>
        /// The Biezaca lista mode forces both month counts to 0 and locks them. Any other mode, or
        /// no mode, unlocks them but keeps their values.
        /// </summary>
        private void UstawWczytanieSposobuSumowania()
        {
            if (cmbSposobSumowania.SelectedItem == SposobSumowaniaBiezacaLista)
            {
                numIleMcyWtecz.Value = 0;
                numIleMcyWtecz.Enabled = false;
                numIleMcyPrzesun.Value = 0;
                numIleMcyPrzesun.Enabled = false;
            }
            else
            {
                numIleMcyWtecz.Enabled = true;
                numIleMcyPrzesun.Enabled = true;
            }
        }

        /// <summary>
        /// The control period and both limit components can be edited only while result checking is
        /// ticked.
        /// </summary>
        private void WlaczWylaczKontrolkiKontrolaWyniku()
        {
            bool czyAktywne = chkKontrolaWyniku.Checked;
            cmbOkresKontrolny.Enabled = czyAktywne;
            pskSklZakresuMin.Enabled = czyAktywne;
            pskSklZakresuMax.Enabled = czyAktywne;
        }


        /// <summary>
        /// przygotowuje funkcjonalność do edycji grida na podstawie podstawowych danych o parametrze
        /// </summary>
        private void PrzygotujEdytorSiatkiDlaParametru(DSKPAlgorytmy.WartosciParametrowRow parametryRow)
        {
            switch (parametryRow.Typ)
            {
                case "S":
                    {
                        pskEdytorGrida.Text = string.Empty;
                        pskEdytorGrida.UstawKlaseDziedzinowa("Infra.XInfra.XSlSkPl", "XInfra.dll", string.Empty, string.Empty);
                        pskEdytorGrida.MaxLength = 8;
                    }
                    break;
                case "K":
                    {
                        pskEdytorGrida.Text = string.Empty;
                        pskEdytorGrida.UstawKlaseDziedzinowa("Infra.XInfra.XKPSlowniki.KPSlKlZal", "XInfra.dll", string.Empty, string.Empty);
                        pskEdytorGrida.MaxLength = 7;
                    }
                    break;
                case "P":
                    {
                        pskEdytorGrida.Text = string.Empty;
                        pskEdytorGrida.UstawKlaseDziedzinowa("Infra.KP.Slowniki.KPSlRodzPrzy", "kpnet.dll", string.Empty, string.Empty);
                        pskEdytorGrida.MaxLength = 7;
                    }
                    break;
                case "U":
                    {
                        pskEdytorGrida.Text = string.Empty;
                        pskEdytorGrida.UstawKlaseDziedzinowa("Infra.XInfra.XSlSkPl", "XInfra.dll", string.Empty, string.Empty);
                        pskEdytorGrida.MaxLength = 8;
                    }
                    break;
                case "T":
                    {
                        pskEdytorGrida.Text = string.Empty;
                        pskEdytorGrida.UstawKlaseDziedzinowa("Infra.XInfra.XKPSlowniki.KPLimityNaglowki", "XInfra.dll", string.Empty, string.Empty);
                        pskEdytorGrida.MaxLength = 8;
                    }
                    break;
                case "N":
                    {
                        txtEdytorGrida.ValueIsDbNull = true;
                    }
                    break;
                case "L":
                    {
                        bdsEdytorGrida.DataSource = WartosciDlaTypL;
                        int indx = -1;
                        // A blank or null value and a code not in the list both end at index 0,
                        // the blank entry; e.g. stored "N" selects index 2 ("Nie"). Math.Max keeps
                        // a negative index from reaching SelectedIndex.
                        if (!parametryRow.IsWartoscNull() && !String.IsNullOrWhiteSpace(parametryRow.Wartosc))
                        {
                            indx = WartosciDlaTypL.FirstIndexOf(w => w.Kod == parametryRow.Wartosc);
                        }
                        cmbEdytorGrida.SelectedIndex = Math.Max(0, indx);
                    }
                    break;
                case "O":
                    {
                        bdsEdytorGrida.DataSource = WartosciDlaTypO;
                        int indx = -1;
                        if (!parametryRow.IsWartoscNull() && !String.IsNullOrWhiteSpace(parametryRow.Wartosc))
                        {
                            indx = WartosciDlaTypO.FirstIndexOf(w => w.Kod == parametryRow.Wartosc);
                        }
                        cmbEdytorGrida.SelectedIndex = Math.Max(0, indx);
                    }
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Opens the lookup that matches the current row's Typ and writes the chosen code into the
        /// grid editor. A cancelled lookup (null result) leaves the editor text unchanged, and
        /// types N, L and O have no lookup.
        /// </summary>
        private void OtworzOknoSzukaniaDlaEdytoraSiatki(DSKPAlgorytmy.WartosciParametrowRow parametryRow)
        {
            switch (parametryRow.Typ)
            {
                case "S":
                    {
                        OtworzOknoWyszukiwaniaXSlSkPl(pskEdytorGrida, null);
                    }
                    break;
                case "K":
                    {
                        // The current text is turned into a KPSlKlZal and passed as the starting
                        // point of the lookup.
                        CtrlKPKlZal ctrl = CtrlKPKlZal.DajUchwyt(upr);
                        KPSlKlZal klZal = KPSlKlZal.DajObiekt(pskEdytorGrida.Text);
                        KPSlKlZal wynik = ctrl.WywolanieSlKlZalPomoc(klZal, this);
                        if (wynik != null)
                        {
                            pskEdytorGrida.Text = wynik.kodKlucza;
                        }
                    }
                    break;
                case "P":
                    {
                        CntrlKPSlRodzPrzy ctrl = CntrlKPSlRodzPrzy.DajUchwyt(upr);
                        string kod = string.Empty;
                        // The text is passed only when it already resolved to a dictionary object;
                        // otherwise the search starts from an empty code.
                        if (pskEdytorGrida.Wartosc != null)
                        {
                            kod = pskEdytorGrida.Text;
                        }
                        KPSlRodzPrzy wynik = ctrl.SzukajRodzajPrzych(kod, this);
                        if (wynik != null)
                        {
                            pskEdytorGrida.Text = wynik.kodPrzych;
                        }
                    }
                    break;
                case "U":
                    {
                        // Limits the pay-component lookup to components of type "U", the same type
                        // that validation later requires for U parameters.
                        TypSkladnikaPlacy typSkPl = new TypSkladnikaPlacy(string.Empty, "U");
                        OtworzOknoWyszukiwaniaXSlSkPl(pskEdytorGrida, typSkPl);
                    }
                    break;
                case "T":
                    {
                        XInfra.XKPSlowniki.KPLimityNaglowki limit = null;
                        int d;
                        // The limit table number is an integer; non-numeric text opens the lookup
                        // with no starting entry.
                        if (int.TryParse(pskEdytorGrida.Text, out d))
                        {
                            limit = Infra.XInfra.XKPSlowniki.KPLimityNaglowki.DajObiekt(d);
                        }
                        CtrlKPLimity ctrl = Infra.XInfra.XKPSlowniki.CtrlKPLimity.DajUchwyt(upr);
                        XInfra.XKPSlowniki.KPLimityNaglowki wynik = ctrl.WywolanieSlLimityNaglowkiPomoc(limit, this);
                        if (wynik != null)
                        {
                            pskEdytorGrida.Text = wynik.nrTablicyKP.ToString();
                        }
                    }
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Dedykowany typ pomocy dla logiki składników płac zawartej w XInfra.CtrlXSlSkPl
        /// </summary>
        private void OtworzOknoWyszukiwaniaXSlSkPl(ProstySlownikKontrolka psk, XInfra.XKP.StrukturyDanychKP.TypSkladnikaPlacy typSkPl)
        {
            CtrlXSlSkPl ctrl = CtrlXSlSkPl.DajUchwyt(upr);
            XSlSkPl wybranySkladnik = psk.Wartosc as XSlSkPl;
            XSlSkPl nowy = ctrl.WywolanieSlSkPlPomoc(CntrlXOkresy.okresFirmy.okresO, typSkPl, wybranySkladnik, this);
            if (nowy != null)
            {
                psk.Text = nowy.kodSkl;
            }
        }

        /// <summary>
        /// Turns the row's Format into a custom format for the numeric editor. Blank gives
        /// "##########0.00". Otherwise 9 becomes #, a comma becomes a dot, every position after the
        /// dot is forced to 0 and the digit just before the dot to 0. E.g. "9999,99" gives
        /// "####.##", then "####.00", then "###0.00". Without a dot the last character becomes 0:
        /// "99999" gives "####0". A format starting with the dot (".99") gets no forced integer
        /// digit: ".00".
        /// </summary>
        private string DajFormatDlaParametruTypuN(string formatZWiersza)
        {
            string res;
            if (String.IsNullOrWhiteSpace(formatZWiersza))
            {
                res = "##########0.00";
            }
            else
            {
                res = formatZWiersza;
                res = res.Replace('9', '#');
                res = res.Replace(',', '.');
                int il = res.IndexOf('.');
                if (il >= 0)
                {
                    res = res.Substring(0, il + 1) + res.Substring(il + 1).Replace('#', '0');
                    if (il > 0)
                    {
                        char[] znaki = res.ToCharArray();
                        znaki[il - 1] = '0';
                        res = new string(znaki);
                    }
                }
                else
                {
                    res = res.Substring(0, res.Length - 1) + "0";
                }
            }
            return res;
        }


        /// <summary>
        /// All eight slots are cleared first, so a slot with no row is saved empty. Rows with Lp
        /// outside 1..8 are ignored, a repeated Lp keeps the last row's value, and a null value is
        /// saved as empty.
        /// </summary>
        private void PrzepiszWartosciParametrowZFormy(KPAlgorytmy algorytm)
        {
            algorytm.wart_Par1 = string.Empty;
            algorytm.wart_Par2 = string.Empty;
            algorytm.wart_Par3 = string.Empty;
            algorytm.wart_Par4 = string.Empty;
            algorytm.wart_Par5 = string.Empty;
            algorytm.wart_Par6 = string.Empty;
            algorytm.wart_Par7 = string.Empty;
            algorytm.wart_Par8 = string.Empty;
            foreach (DSKPAlgorytmy.WartosciParametrowRow row in ds.WartosciParametrow)
            {
                switch (row.Lp)
                {
                    case 1:
                        algorytm.wart_Par1 = row.IsWartoscNull() ? string.Empty : row.Wartosc;
                        break;
                    case 2:
                        algorytm.wart_Par2 = row.IsWartoscNull() ? string.Empty : row.Wartosc;
                        break;
                    case 3:
                        algorytm.wart_Par3 = row.IsWartoscNull() ? string.Empty : row.Wartosc;
                        break;
                    case 4:
                        algorytm.wart_Par4 = row.IsWartoscNull() ? string.Empty : row.Wartosc;
                        break;
                    case 5:
                        algorytm.wart_Par5 = row.IsWartoscNull() ? string.Empty : row.Wartosc;
                        break;
                    case 6:
                        algorytm.wart_Par6 = row.IsWartoscNull() ? string.Empty : row.Wartosc;
                        break;
                    case 7:
                        algorytm.wart_Par7 = row.IsWartoscNull() ? string.Empty : row.Wartosc;
                        break;
                    case 8:
                        algorytm.wart_Par8 = row.IsWartoscNull() ? string.Empty : row.Wartosc;
                        break;
                    default:
                        break;
                }
            }            
        }
        #endregion

        #region Eventy formy
        /// <summary>
        /// The control period list is bound here, before PrzepiszDaneDoKontrolek, so the stored
        /// period can be selected by value.
        /// </summary>
        private void FrmKPAlgorytmyDM_Load(object sender, EventArgs e)
        {
            txtSkladnikObliczany.Text = kodSkladnikaAlgorytmu;
            bdsOkresKontrolny.DataSource = new BindingList<KodOpis>(new KodOpis[] { OkresKontrolnyDomyslne, OkresKontrolnyRok, OkresKontrolnyMiesiac });
            if (DaneWprowadzone != null)
                PrzepiszDaneDoKontrolek();
        }

        private void FrmKPAlgorytmyDM_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the parameter rows when the number was typed by hand and now resolves to a
        /// different algorithm.
        /// </summary>
        private void pskNrAlgorytmu_Leave(object sender, EventArgs e)
        {
            OdswiezWybranyAlgorytm();
        }

        /// <summary>
        /// The current algorithm, if any, is the starting point of the search; only the number is
        /// written back.
        /// </summary>
        private void pskNrAlgorytmu_OnSzukajClick(object sender, EventArgs args)
        {
            CntrlKPSlAlgorytm ctrlAlgo = new CntrlKPSlAlgorytm(upr);
            KPSlAlgorytm wartosc = pskNrAlgorytmu.Wartosc as KPSlAlgorytm;
            KPSlAlgorytm wynik = ctrlAlgo.Szukaj(wartosc, this);
            if (wynik != null)
            { pskNrAlgorytmu.Text = wynik.nrAlgorytmu.ToString(); }
        }

        private void pskSysPl_OnSzukajClick(object sender, EventArgs args)
        {
            CtrlKPSlSysPl ctrlKPSlSysPl = CtrlKPSlSysPl.DajUchwyt(upr);
            // Searches payment systems valid in the company's open period and writes back the
            // chosen code.
            KPSlSysPl wynik = ctrlKPSlSysPl.WywolanieSlSysPlPomoc(CntrlXOkresy.okresFirmy.okresO, this, null);
            if (wynik != null)
            {
                pskSysPl.Text = wynik.kod;
            }
        }

        private void pskKodSklPodstawy_OnSzukajClick(object sender, EventArgs args)
        {
            OtworzOknoWyszukiwaniaXSlSkPl(pskKodSklPodstawy, null);
        }

        /// <summary>
        /// An empty base component passes. Otherwise it must differ from the computed component.
        /// The comparison is exact and case-sensitive.
        /// </summary>
        private void pskKodSklPodstawy__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(pskKodSklPodstawy.Text) && pskKodSklPodstawy.Text == kodSkladnikaAlgorytmu)
            {
                e.CriticalError = true;
                e.ErrorMessage = "Kod składnika podstawy musi być inny od składnika obliczanego.";
            }
        }

        private void pskSklZakresuMin_OnSzukajClick(object sender, EventArgs args)
        {
            OtworzOknoWyszukiwaniaXSlSkPl(pskSklZakresuMin, null);
        }

        /// <summary>
        /// Same rule as for the base component, applied to the lower limit component.
        /// </summary>
        private void pskSklZakresuMin__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(pskSklZakresuMin.Text) && pskSklZakresuMin.Text == kodSkladnikaAlgorytmu)
            {
                e.CriticalError = true;
                e.ErrorMessage = "Kod składnika ograniczającego musi być inny od składnika obliczanego.";
            }
        }

        private void pskSklZakresuMax_OnSzukajClick(object sender, EventArgs args)
        {
            OtworzOknoWyszukiwaniaXSlSkPl(pskSklZakresuMax, null);
        }

        /// <summary>
        /// Same rule as for the base component, applied to the upper limit component.
        /// </summary>
        private void pskSklZakresuMax__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(pskSklZakresuMax.Text) && pskSklZakresuMax.Text == kodSkladnikaAlgorytmu)
            {
                e.CriticalError = true;
                e.ErrorMessage = "Kod składnika ograniczającego musi być inny od składnika obliczanego.";
            }
        }

        private void cmbSposobSumowania_SelectedIndexChanged(object sender, EventArgs e)
        {
            UstawWczytanieSposobuSumowania();
        }

        /// <summary>
        /// An empty weight passes, meaning no multiplication; any other text must be accepted by
        /// the controller's expression check.
        /// </summary>
        private void txtWagaAlgorytmu__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(txtWagaAlgorytmu.Text))
            {
                if (!cntrl.SprawdzWyrazenieWagi(txtWagaAlgorytmu.Text))
                {
                    e.CriticalError = true;
                    e.ErrorMessage = "Podane wyrażenie zawiera błąd.";
                }
            }
        }

        /// <summary>
        /// The grid row's DataSource is the DataRowView supplied by the binding, and its Row is the
        /// typed parameter row. The index is a grid row index, so fixed rows count.
        /// </summary>
        private DSKPAlgorytmy.WartosciParametrowRow DajWierszParametru(int wiersz)
        {
            return (DSKPAlgorytmy.WartosciParametrowRow)((System.Data.DataRowView)dgParametry.Rows[wiersz].DataSource).Row;
        }

        private void dgParametry_StartEdit(object sender, RowColEventArgs e)
        {
            DSKPAlgorytmy.WartosciParametrowRow row = DajWierszParametru(e.Row);
            // N uses the numeric field, L and O use the combo, and every other type, including
            // unknown ones, uses the dictionary field.
            dgParametry.Editor = row.Typ == "N" ? (Control)txtEdytorGrida : row.Typ == "L" || row.Typ == "O" ? (Control)cmbEdytorGrida : pskEdytorGrida;
            PrzygotujEdytorSiatkiDlaParametru(row);
        }

        /// <summary>
        /// Only the numeric editor needs a format, derived from the row's Format each time editing
        /// starts.
        /// </summary>
        private void dgParametry_SetupEditor(object sender, RowColEventArgs e)
        {
            if (dgParametry.Editor == txtEdytorGrida)
                txtEdytorGrida.CustomFormat = DajFormatDlaParametruTypuN(DajWierszParametru(e.Row).Format);
        }

        private void dgParametry_AfterEdit(object sender, RowColEventArgs e)
        {
        }

        /// <summary>
        /// Only data cells of the Wartosc column are touched. For L and O rows the stored code is
        /// shown as its description, e.g. "T" as "Tak"; other types, and codes missing from the
        /// lists, show the raw text.
        /// </summary>
        private void dgParametry_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            if (e.Row < dgParametry.Rows.Fixed || dgParametry.Cols[e.Col].Name != "Wartosc")
                return;
            string typ = DajWierszParametru(e.Row).Typ;
            KodOpis wartosc = (typ == "L" ? WartosciDlaTypL : typ == "O" ? WartosciDlaTypO : new KodOpis[0]).FirstOrDefault(w => w.Kod == e.Text);
            if (wartosc != null)
                e.Text = wartosc.Opis;
        }

        /// <summary>
        /// The search button of the grid's dictionary editor acts on the grid's current row.
        /// </summary>
        private void pskEdytorGrida_OnSzukajClick(object sender, EventArgs args)
        {
            OtworzOknoSzukaniaDlaEdytoraSiatki(DajWierszParametru(dgParametry.Row));
        }
        #endregion Eventy formy

        /// <summary>
        /// Applies only when the algorithm has parameters; then at least one of them needs a
        /// non-blank value. An algorithm with no parameter rows passes.
        /// </summary>
        private void walParametry__WymaganeValidation(object sender, CustomValidationEventArgs e)
        {
            if (ds.WartosciParametrow.Count > 0)
            {
                bool czyWypelniony = false;
                foreach (DSKPAlgorytmy.WartosciParametrowRow row in ds.WartosciParametrow)
                {
                    if (!row.IsWartoscNull() && !string.IsNullOrWhiteSpace(row.Wartosc))
                    {
                        czyWypelniony = true;
                        break;
                    }
                }
                if (!czyWypelniony)
                {
                    e.CriticalError = true;
                    e.ErrorMessage = "Należy wypełnić wartość przynajmniej dla jednego parametru";
                }
            }
        }

        /// <summary>
        /// Checks that each filled value exists in its dictionary: S as any pay component, U as a
        /// component of type "U", K and P in their dictionaries, T as a numeric limit table number.
        /// Types N, L and O are not looked up. The loop stops at the first failure, so only that
        /// parameter is named in the message.
        /// </summary>
        private void walParametry__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            foreach (DSKPAlgorytmy.WartosciParametrowRow row in ds.WartosciParametrow)
            {
                if (e.CriticalError)
                    break;
                if (!row.IsWartoscNull() && !string.IsNullOrWhiteSpace(row.Wartosc))
                {
                    switch (row.Typ)
                    {
                        case "S":
                            {
                                XSlSkPl smGB = XSlSkPl.DajObiekt(row.Wartosc);
                                if (smGB == null)
                                {
                                    e.CriticalError = true;
                                    e.ErrorMessage = "Wartość parametru " + row.Lp.ToString() + " jest niepoprawna.";
                                }
                            }
                            break;
                        case "K":
                            {
                                KPSlKlZal kz = KPSlKlZal.DajObiekt(row.Wartosc);
                                if (kz == null)
                                {
                                    e.CriticalError = true;
                                    e.ErrorMessage = "Wartość parametru " + row.Lp.ToString() + " jest niepoprawna.";
                                }
                            }
                            break;
                        case "P":
                            {
                                KPSlRodzPrzy rp = KPSlRodzPrzy.DajObiekt(row.Wartosc);
                                if (rp == null)
                                {
                                    e.CriticalError = true;
                                    e.ErrorMessage = "Wartość parametru " + row.Lp.ToString() + " jest niepoprawna.";
                                }
                            }
                            break;
                        case "U":
                            {
                                XSlSkPl smU = XSlSkPl.DajObiekt(row.Wartosc);
                                if (smU == null || smU.typSkPl != "U")
                                {
                                    e.CriticalError = true;
                                    e.ErrorMessage = "Wartość parametru " + row.Lp.ToString() + " jest niepoprawna.";
                                }
                            }
                            break;
                        case "T":
                            {
                                XInfra.XKPSlowniki.KPLimityNaglowki limit = null;
                                int d;
                                if (int.TryParse(row.Wartosc, out d))
                                {
                                    limit = Infra.XInfra.XKPSlowniki.KPLimityNaglowki.DajObiekt(d);
                                }
                                if (limit == null)
                                {
                                    e.CriticalError = true;
                                    e.ErrorMessage = "Wartość parametru " + row.Lp.ToString() + " jest niepoprawna.";
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            // The controller check runs only after every lookup has passed; it receives the first
            // letter of the summation mode, or null when none is chosen.
            if (!e.CriticalError)
            {
                char? sposobSumowania = cmbSposobSumowania.SelectedValue == null ? (char?)null : ((string)cmbSposobSumowania.SelectedValue)[0];
                if (!cntrl.SprawdzPoprawnoscParametrow(kodSkladnikaAlgorytmu, sposobSumowania, (int)numIleMcyWtecz.Value, ds.WartosciParametrow))
                {
                    e.CriticalError = true;
                    e.ErrorMessage = "Błąd definicji - w parametrze użyto składnika obliczanego.";
                }
            }
        }

        /// <summary>
        /// Runs the loop check and, for a new definition, the duplicate check. Both run only when
        /// the algorithm number resolves and the base component is filled.
        /// </summary>
        private void walForma__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            // This local shadows the field of the same name; the field is not changed here.
            KPSlAlgorytm wybranyAlgorytm = pskNrAlgorytmu.Wartosc as KPSlAlgorytm;
            if (wybranyAlgorytm != null && !string.IsNullOrWhiteSpace(pskKodSklPodstawy.Text))
            {
                // utworzenie wymaganego obiektu czysto do celu sprawdzenia martwej pętli
                KPAlgorytmy algorytm = new KPAlgorytmy();
                algorytm.kodSkladn = kodSkladnikaAlgorytmu;
                algorytm.kodSklPodstawy = pskKodSklPodstawy.Text;
                algorytm.nrAlgorytmu = wybranyAlgorytm.nrAlgorytmu;
                algorytm.kontrolujWynik = chkKontrolaWyniku.Checked;
                algorytm.sklZakresuWyniku = pskSklZakresuMin.Text.PadLeft(8) + ";" + pskSklZakresuMax.Text.PadLeft(8);
                PrzepiszWartosciParametrowZFormy(algorytm);


                RaportPostepuDialog fmRB = new RaportPostepuDialog();
                fmRB.Text = "Sprawdzanie spójności";
                fmRB.InformacjaPoczatkowa = "Sprawdzanie wystąpienia martwej pętli, proszę czekać...";
                fmRB.StylPaskaPostepu = ProgressBarStyle.Marquee;
                fmRB.MoznaAnulowac = false;
                // The check runs inside a progress dialog with a marquee bar that cannot be
                // cancelled; the lambda's return value is read back through fmRB.Wynik.
                fmRB.Logika = (reporter) =>
                {
                    return cntrl.CzyAlgorytmTworzyPetle(algorytm);
                };
                DialogResult resRB = fmRB.ShowDialog(this);
                // Abort means the check itself failed; its error is shown and the form stays open.
                if (resRB == System.Windows.Forms.DialogResult.Abort)
                {
                    Infra.Standardy.OknaDialogowe.ErrorSzablon("Wystąpił błąd w trakcje weryfikacji spójności parametrów algorytmu", "Błąd", fmRB.Blad);
                    e.CriticalError = true;
                    e.ErrorMessage = "Błąd";
                }
                else
                {
                    // A non-empty array is the chain of component codes forming the loop, joined
                    // for display; e.g. {"A","B","A"} gives "A -> B -> A".
                    string[] pety = (string[])fmRB.Wynik;
                    if (pety != null && pety.Length > 0)
                    {
                        e.CriticalError = true;
                        e.ErrorMessage = "Błąd w definicji - algorytm tworzy martwą pętle: " + String.Join(" -> ", pety);
                    }
                    else if (DaneWprowadzone == null && cntrl.CzyIstniejeAlgorytmDlaSkladnikaISysWynagr(kodSkladnikaAlgorytmu, pskSysPl.Text.Trim()))
                    {
                        e.CriticalError = true;
                        e.ErrorMessage = "Istnieje już definicja algorytmu dla danego kodu składnika oraz systemu wynagradzania.";
                    }
                }
                // Disposed on every path inside this block, after Wynik and Blad have been read.
                fmRB.Dispose();
            }
        }

        /// <summary>
        /// Keeps the control period and limit fields in step with the checkbox.
        /// </summary>
        private void chkKontrolaWyniku_CheckedChanged(object sender, EventArgs e)
        {
            WlaczWylaczKontrolkiKontrolaWyniku();
        }

        /// <summary>
        /// Static help text listing the characters and mnemonics allowed in the weight expression.
        /// </summary>
        private void lnkWagaPomoc_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show(@"Waga algorytmu jest mnożona przez wynik algorytmu i może być wyrażeniem algebraicznym.

Pusta waga oznacza brak przemnażania przez wynik.

W wyrażeniu wagi dopuszczalne jest używanie następujących znakow i mnemoników:
    cyfry od 0-9, znaki -,+,*,/, kropka dzies., (,), [,],{,} 
    oraz mnemoniki:
        DKW - dni kalendarzowe miesiąca wypłaty
        DKO - dni kalendarzowe miesiąca obrachunkowego
        DKN - dni kalendarzowe miesiąca naleznego

        DRW - dni robocze miesiąca wypłaty
        DRO - dni robocze miesiąca obrachunkowego
        DRN - dni robocze miesiąca należnego

        DNO - dni nominalne miesiąca obrachunkowego (bez korekty o czas nieprzepracowany)
        DNW - dni nominalne miesiąca wypłaty (bez korekty o czas nieprzepracowany)
        DNN - dni nominalne miesiąca należnego (bez korekty o czas nieprzepracowany)

        GKW - godz kalendarzowe miesiąca wypłaty
        GKO - godz kalendarzowe miesiąca obrachunkowego
        GKN - godz kalendarzowe miesiąca należnego

        GRW - godz robocze miesiąca wypłaty
        GRO - godz robocze miesiąca obrachunkowego
        GRN - godz robocze miesiaca naleznego.

        GNO - godz nominalne miesiąca obrachunkowego (bez korekty o czas nieprzepracowany)
        GNW - godz nominalne miesiąca wypłaty (bez korekty o czas nieprzepracowany)
        GNN - godz nominalne miesiąca należnego (bez korekty o czas nieprzepracowany)
        WE  - wymiar etatu", "Waga algorytmu", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void lnkWagaWstawMnemonik_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A new popup is created on each click, and the handler is attached to that popup
            // only. The callback given to PokazPopup puts focus back in the weight field and
            // collapses the selection at its start.
            PopWstawMnemonik popWstawMnemonik = new PopWstawMnemonik();
            popWstawMnemonik.WstawMnemonik += popWstawMnemonik_WstawMnemonik;
            popWstawMnemonik.PokazPopup((Control)sender, (s, a) =>
            {
                txtWagaAlgorytmu.Focus();
                txtWagaAlgorytmu.Select(txtWagaAlgorytmu.SelectionStart, 0);
            });
        }

        /// <summary>
        /// Replaces the current selection, or inserts at the caret, with the chosen mnemonic. E.g.
        /// text "2*" with the caret at 2 and mnemonic "DKW" gives "2*DKW". With "12*DKO" and "12"
        /// selected, "WE" gives "WE*DKO".
        /// </summary>
        void popWstawMnemonik_WstawMnemonik(object sender, MnemonikEventArgs e)
        {
            string txt = txtWagaAlgorytmu.Text;
            txt = txt.Substring(0, txtWagaAlgorytmu.SelectionStart) + e.Mnemonik + txt.Substring(txtWagaAlgorytmu.SelectionStart + txtWagaAlgorytmu.SelectionLength);
            txtWagaAlgorytmu.Text = txt;
        }

        /// <summary>
        /// Nothing is written unless validation passes, so a failed OK leaves DaneWprowadzone
        /// unchanged.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (InfraFormExtender.Validate(this))
            {
                // Id, number, payment system and component code are set only for a new definition.
                // In edit mode they stay as loaded, whatever pskNrAlgorytmu and pskSysPl now show.
                // A new id is taken from the controller only at this point.
                if (DaneWprowadzone == null)
                {
                    DaneWprowadzone = new KPAlgorytmy();
                    DaneWprowadzone.idAlgorytmu = cntrl.DajNastepneIdAlgorytmu();
                    // int.Parse throws if the field does not hold an integer.
                    DaneWprowadzone.nrAlgorytmu = int.Parse(pskNrAlgorytmu.Text);
                    DaneWprowadzone.sysWynagr = pskSysPl.Text;
                    DaneWprowadzone.kodSkladn = kodSkladnikaAlgorytmu;
                }
                // The quantity component is always cleared; this form has no field for it.
                DaneWprowadzone.kodSklIlosc = string.Empty;
                DaneWprowadzone.kodSklPodstawy = pskKodSklPodstawy.Text;
                // The first letter of the selected Kod is stored, e.g. "W" becomes 'W'; with no
                // selection a space is stored.
                DaneWprowadzone.sposobSumowania = cmbSposobSumowania.SelectedValue == null ? ' ' : ((string)cmbSposobSumowania.SelectedValue)[0];
                DaneWprowadzone.iloscMcyWstecz = (int)numIleMcyWtecz.Value;
                DaneWprowadzone.mcStartowyPrzesun = (int)numIleMcyPrzesun.Value;
                DaneWprowadzone.kontrolujWynik = chkKontrolaWyniku.Checked;
                DaneWprowadzone.okresKontrolny = cmbOkresKontrolny.SelectedValue == null ? ' ' : ((string)cmbOkresKontrolny.SelectedValue)[0];
                // Stored as min and max, each padded to 8 and joined by ';'.
                // PrzepiszDaneDoKontrolek splits and trims this format on load.
                DaneWprowadzone.sklZakresuWyniku = pskSklZakresuMin.Text.PadLeft(8) + ";" + pskSklZakresuMax.Text.PadLeft(8);
                DaneWprowadzone.sklPodstawyJestMnoznikiem = chkSklPodstJestMnoznikiem.Checked;
                DaneWprowadzone.wagaWyrazenie = txtWagaAlgorytmu.Text;
                DaneWprowadzone.wagaOpis = txtOpisWagi.Text;
                DaneWprowadzone.aktywny = chkAktywny.Checked;
                // Each save stamps the current operator and local time.
                DaneWprowadzone.oper = upr.Login;
                DaneWprowadzone.dataCzas = DateTime.Now;
                
                PrzepiszWartosciParametrowZFormy(DaneWprowadzone);

                // Setting DialogResult to OK tells the caller to read DaneWprowadzone; Cancel
                // comes from btnAnuluj's DialogResult.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod stworzony przez designera wygenerowany automatycznie

        /// <summary>
        /// Designer layout. The three grid editors are placed hidden on the first group box. The
        /// grid is owner-drawn, has the columns Lp and Opis read-only and Wartosc editable, and
        /// raises the edit and draw events handled above. walParametry validates the grid and
        /// walForma the whole form. The rounding combo is created disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtSkladnikObliczany = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.chkSklPodstJestMnoznikiem = new System.Windows.Forms.CheckBox();
            this.txtEdytorGrida = new Infra.Formy.InfraTextBox();
            this.cmbEdytorGrida = new System.Windows.Forms.ComboBox();
            this.pskEdytorGrida = new Infra.Formy.ProstySlownikKontrolka();
            this.pskKodSklPodstawy = new Infra.Formy.ProstySlownikKontrolka();
            this.pskSysPl = new Infra.Formy.ProstySlownikKontrolka();
            this.pskNrAlgorytmu = new Infra.Formy.ProstySlownikKontrolka();
            this.chkAktywny = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.bdsEdytorGrida = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbOkresKontrolny = new System.Windows.Forms.ComboBox();
            this.pskSklZakresuMax = new Infra.Formy.ProstySlownikKontrolka();
            this.pskSklZakresuMin = new Infra.Formy.ProstySlownikKontrolka();
            this.cmbMetodaZaokr = new System.Windows.Forms.ComboBox();
            this.numIleMcyPrzesun = new System.Windows.Forms.NumericUpDown();
            this.numIleMcyWtecz = new System.Windows.Forms.NumericUpDown();
            this.cmbSposobSumowania = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.chkKontrolaWyniku = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.bdsOkresKontrolny = new System.Windows.Forms.BindingSource(this.components);
            this.bdsSposobZaokraglenia = new System.Windows.Forms.BindingSource(this.components);
            this.bdsSposobSumowania = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lnkWagaPomoc = new System.Windows.Forms.LinkLabel();
            this.lnkWagaWstawMnemonik = new System.Windows.Forms.LinkLabel();
            this.txtOpisWagi = new Infra.Formy.InfraTextBox();
            this.txtWagaAlgorytmu = new Infra.Formy.InfraTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.bdsWartosciParametrow = new System.Windows.Forms.BindingSource(this.components);
            this.ds = new Infra.KP.Slowniki.DSKPAlgorytmy();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.dgParametry = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.walParametry = new Infra.Formy.KomponentDoWalidacji(this.components);
            this.walForma = new Infra.Formy.WalidacjaFormy(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgParametry)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEdytorGrida)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsEdytorGrida)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numIleMcyPrzesun)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numIleMcyWtecz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsOkresKontrolny)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsSposobZaokraglenia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsSposobSumowania)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtOpisWagi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWagaAlgorytmu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsWartosciParametrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtSkladnikObliczany);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.chkSklPodstJestMnoznikiem);
            this.groupBox1.Controls.Add(this.txtEdytorGrida);
            this.groupBox1.Controls.Add(this.cmbEdytorGrida);
            this.groupBox1.Controls.Add(this.pskEdytorGrida);
            this.groupBox1.Controls.Add(this.pskKodSklPodstawy);
            this.groupBox1.Controls.Add(this.pskSysPl);
            this.groupBox1.Controls.Add(this.pskNrAlgorytmu);
            this.groupBox1.Controls.Add(this.chkAktywny);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(856, 153);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Definicja algorytmu";
            // 
            // txtSkladnikObliczany
            // 
            this.txtSkladnikObliczany.Location = new System.Drawing.Point(180, 24);
            this.txtSkladnikObliczany.Name = "txtSkladnikObliczany";
            this.txtSkladnikObliczany.ReadOnly = true;
            this.txtSkladnikObliczany.Size = new System.Drawing.Size(190, 20);
            this.txtSkladnikObliczany.TabIndex = 1;
            this.txtSkladnikObliczany.TabStop = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(17, 27);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(100, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "Składnik obliczany:";
            // 
            // chkSklPodstJestMnoznikiem
            // 
            this.chkSklPodstJestMnoznikiem.AutoSize = true;
            this.chkSklPodstJestMnoznikiem.Checked = true;
            this.chkSklPodstJestMnoznikiem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSklPodstJestMnoznikiem.Location = new System.Drawing.Point(180, 128);
            this.chkSklPodstJestMnoznikiem.Name = "chkSklPodstJestMnoznikiem";
            this.chkSklPodstJestMnoznikiem.Size = new System.Drawing.Size(194, 17);
            this.chkSklPodstJestMnoznikiem.TabIndex = 9;
            this.chkSklPodstJestMnoznikiem.Text = "Składnik podstawy jest mnożnikiem";
            this.chkSklPodstJestMnoznikiem.UseVisualStyleBackColor = true;
            // 
            // txtEdytorGrida
            // 
            this.txtEdytorGrida._AktualizujWartosc = false;
            this.txtEdytorGrida._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtEdytorGrida._NazwaPola = "";
            this.txtEdytorGrida._PoleWymagane = true;
            this.txtEdytorGrida._PowiekszajPierwszaLitere = false;
            this.txtEdytorGrida.DataType = typeof(decimal);
            this.txtEdytorGrida.EditMask = null;
            this.txtEdytorGrida.EmptyAsNull = true;
            this.txtEdytorGrida.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtEdytorGrida.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtEdytorGrida.ErrorInfo.ShowErrorMessage = false;
            this.txtEdytorGrida.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtEdytorGrida.Location = new System.Drawing.Point(761, 16);
            this.txtEdytorGrida.Name = "txtEdytorGrida";
            this.txtEdytorGrida.NullText = null;
            this.txtEdytorGrida.Size = new System.Drawing.Size(72, 20);
            this.txtEdytorGrida.TabIndex = 10;
            this.txtEdytorGrida.Tag = null;
            this.txtEdytorGrida.TextDetached = false;
            this.txtEdytorGrida.Visible = false;
            // 
            // cmbEdytorGrida
            // 
            this.cmbEdytorGrida.DataSource = this.bdsEdytorGrida;
            this.cmbEdytorGrida.DisplayMember = "Kod";
            this.cmbEdytorGrida.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEdytorGrida.FormattingEnabled = true;
            this.cmbEdytorGrida.Location = new System.Drawing.Point(695, 23);
            this.cmbEdytorGrida.Name = "cmbEdytorGrida";
            this.cmbEdytorGrida.Size = new System.Drawing.Size(155, 21);
            this.cmbEdytorGrida.TabIndex = 11;
            this.cmbEdytorGrida.ValueMember = "Kod";
            this.cmbEdytorGrida.Visible = false;
            // 
            // pskEdytorGrida
            // 
            this.pskEdytorGrida._MaskaInfra = false;
            this.pskEdytorGrida.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.pskEdytorGrida.CzlonPo = "";
            this.pskEdytorGrida.CzlonPrzed = "";
            this.pskEdytorGrida.EditMask = null;
            this.pskEdytorGrida.KlasaDziedzinowa = null;
            this.pskEdytorGrida.Location = new System.Drawing.Point(640, 16);
            this.pskEdytorGrida.MaxLength = 32767;
            this.pskEdytorGrida.Name = "pskEdytorGrida";
            this.pskEdytorGrida.NullText = null;
            this.pskEdytorGrida.PlikDLL = null;
            this.pskEdytorGrida.Size = new System.Drawing.Size(118, 20);
            this.pskEdytorGrida.StosunekDlugosci = new decimal(new int[] { 2, 0, 0, 0 });
            this.pskEdytorGrida.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskEdytorGrida.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskEdytorGrida.TabIndex = 12;
            this.pskEdytorGrida.Visible = false;
            this.pskEdytorGrida.Wartosc = null;
            this.pskEdytorGrida.OnSzukajClick += new Infra.Formy.Szukaj(this.pskEdytorGrida_OnSzukajClick);
            // 
            // pskKodSklPodstawy
            // 
            this.pskKodSklPodstawy._MaskaInfra = false;
            this.pskKodSklPodstawy._NazwaPola = "Kod składnika podstawy (wyzwalacz)";
            this.pskKodSklPodstawy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pskKodSklPodstawy.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.pskKodSklPodstawy.CzlonPo = "";
            this.pskKodSklPodstawy.CzlonPrzed = "";
            this.pskKodSklPodstawy.EditMask = null;
            this.pskKodSklPodstawy.KlasaDziedzinowa = "Infra.XInfra.XSlSkPl";
            this.pskKodSklPodstawy.Location = new System.Drawing.Point(180, 102);
            this.pskKodSklPodstawy.MaxLength = 8;
            this.pskKodSklPodstawy.Name = "pskKodSklPodstawy";
            this.pskKodSklPodstawy.NullText = null;
            this.pskKodSklPodstawy.PlikDLL = "XInfra.dll";
            this.pskKodSklPodstawy.Size = new System.Drawing.Size(661, 20);
            this.pskKodSklPodstawy.StosunekDlugosci = new decimal(new int[] { 2, 0, 0, 0 });
            this.pskKodSklPodstawy.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskKodSklPodstawy.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskKodSklPodstawy.TabIndex = 8;
            this.pskKodSklPodstawy.Wartosc = null;
            this.pskKodSklPodstawy.OnSzukajClick += new Infra.Formy.Szukaj(this.pskKodSklPodstawy_OnSzukajClick);
            this.pskKodSklPodstawy._CustomValidation += new Infra.Formy.ValidateControl(this.pskKodSklPodstawy__CustomValidation);
            // 
            // pskSysPl
            // 
            this.pskSysPl._MaskaInfra = false;
            this.pskSysPl._NazwaPola = "System płacy";
            this.pskSysPl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pskSysPl.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.pskSysPl.CzlonPo = "";
            this.pskSysPl.CzlonPrzed = "XSW";
            this.pskSysPl.EditMask = null;
            this.pskSysPl.KlasaDziedzinowa = "Infra.KP.Slowniki.KPSlSysPl";
            this.pskSysPl.Location = new System.Drawing.Point(180, 76);
            this.pskSysPl.MaxLength = 7;
            this.pskSysPl.Name = "pskSysPl";
            this.pskSysPl.NullText = null;
            this.pskSysPl.PlikDLL = "kpnet.dll";
            this.pskSysPl.Size = new System.Drawing.Size(661, 20);
            this.pskSysPl.StosunekDlugosci = new decimal(new int[] { 2, 0, 0, 0 });
            this.pskSysPl.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskSysPl.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskSysPl.TabIndex = 6;
            this.pskSysPl.Wartosc = null;
            this.pskSysPl.Wymagane = false;
            this.pskSysPl.OnSzukajClick += new Infra.Formy.Szukaj(this.pskSysPl_OnSzukajClick);
            // 
            // pskNrAlgorytmu
            // 
            this.pskNrAlgorytmu._MaskaInfra = false;
            this.pskNrAlgorytmu._NazwaPola = "Nr algorytmu";
            this.pskNrAlgorytmu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pskNrAlgorytmu.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.pskNrAlgorytmu.CzlonPo = "";
            this.pskNrAlgorytmu.CzlonPrzed = "";
            this.pskNrAlgorytmu.EditMask = null;
            this.pskNrAlgorytmu.KlasaDziedzinowa = "Infra.KP.Slowniki.KPSlAlgorytm";
            this.pskNrAlgorytmu.Location = new System.Drawing.Point(180, 50);
            this.pskNrAlgorytmu.MaxLength = 32767;
            this.pskNrAlgorytmu.Name = "pskNrAlgorytmu";
            this.pskNrAlgorytmu.NullText = null;
            this.pskNrAlgorytmu.PlikDLL = "kpnet.dll";
            this.pskNrAlgorytmu.Size = new System.Drawing.Size(661, 20);
            this.pskNrAlgorytmu.StosunekDlugosci = new decimal(new int[] { 2, 0, 0, 0 });
            this.pskNrAlgorytmu.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskNrAlgorytmu.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskNrAlgorytmu.TabIndex = 4;
            this.pskNrAlgorytmu.Wartosc = null;
            this.pskNrAlgorytmu.OnSzukajClick += new Infra.Formy.Szukaj(this.pskNrAlgorytmu_OnSzukajClick);
            this.pskNrAlgorytmu.Leave += new System.EventHandler(this.pskNrAlgorytmu_Leave);
            // 
            // chkAktywny
            // 
            this.chkAktywny.AutoSize = true;
            this.chkAktywny.Checked = true;
            this.chkAktywny.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAktywny.Location = new System.Drawing.Point(414, 26);
            this.chkAktywny.Name = "chkAktywny";
            this.chkAktywny.Size = new System.Drawing.Size(66, 17);
            this.chkAktywny.TabIndex = 2;
            this.chkAktywny.Text = "Aktywny";
            this.chkAktywny.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 105);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(158, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Kod skł. podstawy (wyzwalacz):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "System płacy:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Nr algorytmu:";
            // 
            // bdsEdytorGrida
            // 
            this.bdsEdytorGrida.DataSource = typeof(Infra.Typy.KodOpis);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmbOkresKontrolny);
            this.groupBox2.Controls.Add(this.pskSklZakresuMax);
            this.groupBox2.Controls.Add(this.pskSklZakresuMin);
            this.groupBox2.Controls.Add(this.cmbMetodaZaokr);
            this.groupBox2.Controls.Add(this.numIleMcyPrzesun);
            this.groupBox2.Controls.Add(this.numIleMcyWtecz);
            this.groupBox2.Controls.Add(this.cmbSposobSumowania);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.chkKontrolaWyniku);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(8, 161);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(856, 133);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Parametry ogólne";
            // 
            // cmbOkresKontrolny
            // 
            this.cmbOkresKontrolny.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbOkresKontrolny.DataSource = this.bdsOkresKontrolny;
            this.cmbOkresKontrolny.DisplayMember = "Kod";
            this.cmbOkresKontrolny.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOkresKontrolny.FormattingEnabled = true;
            this.cmbOkresKontrolny.Location = new System.Drawing.Point(594, 44);
            this.cmbOkresKontrolny.Name = "cmbOkresKontrolny";
            this.cmbOkresKontrolny.Size = new System.Drawing.Size(247, 21);
            this.cmbOkresKontrolny.TabIndex = 10;
            this.cmbOkresKontrolny.ValueMember = "Kod";
            // 
            // pskSklZakresuMax
            // 
            this.pskSklZakresuMax._MaskaInfra = false;
            this.pskSklZakresuMax._NazwaPola = "Składnik ograniczenia wyniku max";
            this.pskSklZakresuMax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pskSklZakresuMax.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.pskSklZakresuMax.CzlonPo = "";
            this.pskSklZakresuMax.CzlonPrzed = "";
            this.pskSklZakresuMax.EditMask = null;
            this.pskSklZakresuMax.KlasaDziedzinowa = "Infra.XInfra.XSlSkPl";
            this.pskSklZakresuMax.Location = new System.Drawing.Point(594, 97);
            this.pskSklZakresuMax.MaxLength = 8;
            this.pskSklZakresuMax.Name = "pskSklZakresuMax";
            this.pskSklZakresuMax.NullText = null;
            this.pskSklZakresuMax.PlikDLL = "XInfra.dll";
            this.pskSklZakresuMax.Size = new System.Drawing.Size(247, 20);
            this.pskSklZakresuMax.StosunekDlugosci = new decimal(new int[] { 1, 0, 0, 0 });
            this.pskSklZakresuMax.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskSklZakresuMax.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskSklZakresuMax.TabIndex = 14;
            this.pskSklZakresuMax.Wartosc = null;
            this.pskSklZakresuMax.Wymagane = false;
            this.pskSklZakresuMax.OnSzukajClick += new Infra.Formy.Szukaj(this.pskSklZakresuMax_OnSzukajClick);
            this.pskSklZakresuMax._CustomValidation += new Infra.Formy.ValidateControl(this.pskSklZakresuMax__CustomValidation);
            // 
            // pskSklZakresuMin
            // 
            this.pskSklZakresuMin._MaskaInfra = false;
            this.pskSklZakresuMin._NazwaPola = "Składnik ograniczenia wyniku min";
            this.pskSklZakresuMin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pskSklZakresuMin.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.pskSklZakresuMin.CzlonPo = "";
            this.pskSklZakresuMin.CzlonPrzed = "";
            this.pskSklZakresuMin.EditMask = null;
            this.pskSklZakresuMin.KlasaDziedzinowa = "Infra.XInfra.XSlSkPl";
            this.pskSklZakresuMin.Location = new System.Drawing.Point(594, 71);
            this.pskSklZakresuMin.MaxLength = 8;
            this.pskSklZakresuMin.Name = "pskSklZakresuMin";
            this.pskSklZakresuMin.NullText = null;
            this.pskSklZakresuMin.PlikDLL = "XInfra.dll";
            this.pskSklZakresuMin.Size = new System.Drawing.Size(247, 20);
            this.pskSklZakresuMin.StosunekDlugosci = new decimal(new int[] { 1, 0, 0, 0 });
            this.pskSklZakresuMin.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskSklZakresuMin.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskSklZakresuMin.TabIndex = 12;
            this.pskSklZakresuMin.Wartosc = null;
            this.pskSklZakresuMin.Wymagane = false;
            this.pskSklZakresuMin.OnSzukajClick += new Infra.Formy.Szukaj(this.pskSklZakresuMin_OnSzukajClick);
            this.pskSklZakresuMin._CustomValidation += new Infra.Formy.ValidateControl(this.pskSklZakresuMin__CustomValidation);
            // 
            // cmbMetodaZaokr
            // 
            this.cmbMetodaZaokr.DisplayMember = "Kod";
            this.cmbMetodaZaokr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMetodaZaokr.Enabled = false;
            this.cmbMetodaZaokr.FormattingEnabled = true;
            this.cmbMetodaZaokr.Location = new System.Drawing.Point(180, 97);
            this.cmbMetodaZaokr.Name = "cmbMetodaZaokr";
            this.cmbMetodaZaokr.Size = new System.Drawing.Size(184, 21);
            this.cmbMetodaZaokr.TabIndex = 7;
            this.cmbMetodaZaokr.ValueMember = "Kod";
            // 
            // numIleMcyPrzesun
            // 
            this.numIleMcyPrzesun.Location = new System.Drawing.Point(321, 71);
            this.numIleMcyPrzesun.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numIleMcyPrzesun.Name = "numIleMcyPrzesun";
            this.numIleMcyPrzesun.Size = new System.Drawing.Size(43, 20);
            this.numIleMcyPrzesun.TabIndex = 5;
            // 
            // numIleMcyWtecz
            // 
            this.numIleMcyWtecz.Location = new System.Drawing.Point(321, 45);
            this.numIleMcyWtecz.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numIleMcyWtecz.Name = "numIleMcyWtecz";
            this.numIleMcyWtecz.Size = new System.Drawing.Size(43, 20);
            this.numIleMcyWtecz.TabIndex = 3;
            // 
            // cmbSposobSumowania
            // 
            this.cmbSposobSumowania.DataSource = this.bdsSposobSumowania;
            this.cmbSposobSumowania.DisplayMember = "Kod";
            this.cmbSposobSumowania.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSposobSumowania.FormattingEnabled = true;
            this.cmbSposobSumowania.Location = new System.Drawing.Point(180, 18);
            this.cmbSposobSumowania.Name = "cmbSposobSumowania";
            this.cmbSposobSumowania.Size = new System.Drawing.Size(184, 21);
            this.cmbSposobSumowania.TabIndex = 1;
            this.cmbSposobSumowania.ValueMember = "Kod";
            this.cmbSposobSumowania.SelectedIndexChanged += new System.EventHandler(this.cmbSposobSumowania_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(381, 100);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(174, 13);
            this.label10.TabIndex = 13;
            this.label10.Text = "Składnik ograniczenia wyniku max:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(381, 73);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(171, 13);
            this.label9.TabIndex = 11;
            this.label9.Text = "Składnik ograniczenia wyniku min:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(381, 47);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(207, 13);
            this.label8.TabIndex = 9;
            this.label8.Text = "Okres kontrolny dla tabeli wartości wyniku:";
            // 
            // chkKontrolaWyniku
            // 
            this.chkKontrolaWyniku.AutoSize = true;
            this.chkKontrolaWyniku.Location = new System.Drawing.Point(384, 20);
            this.chkKontrolaWyniku.Name = "chkKontrolaWyniku";
            this.chkKontrolaWyniku.Size = new System.Drawing.Size(101, 17);
            this.chkKontrolaWyniku.TabIndex = 8;
            this.chkKontrolaWyniku.Text = "Kontrola wyniku";
            this.chkKontrolaWyniku.UseVisualStyleBackColor = true;
            this.chkKontrolaWyniku.CheckedChanged += new System.EventHandler(this.chkKontrolaWyniku_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(16, 100);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(145, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Sposób zaokrąglenia wyniku:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 73);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(256, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Ilość miesięcy przesunięcia wstecz pierwszego mies.:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(193, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Ilość poprzednich miesiący do obliczeń:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(137, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Sposób sumowania wypłat:";
            // 
            // bdsOkresKontrolny
            // 
            this.bdsOkresKontrolny.DataSource = typeof(Infra.Typy.KodOpis);
            // 
            // bdsSposobZaokraglenia
            // 
            this.bdsSposobZaokraglenia.DataSource = typeof(Infra.Typy.KodOpis);
            // 
            // bdsSposobSumowania
            // 
            this.bdsSposobSumowania.DataSource = typeof(Infra.Typy.KodOpis);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tableLayoutPanel1);
            this.groupBox3.Controls.Add(this.panel3);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(8, 294);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(856, 234);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Parametry obliczania";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Controls.Add(this.dgParametry, 0, 0);
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(850, 158);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // dgParametry
            // 
            this.dgParametry.AutoGenerateColumns = false;
            this.dgParametry.ColumnInfo = "4,1,0,0,0,85,Columns:0{Width:20;}\t1{Name:\"Lp\";Caption:\"Lp\";AllowEditing:False;Width:30;}\t2{Name:\"Opis\";Caption:\"Opis parametru\";AllowEditing:False;Width:450;}\t3{Name:\"Wartosc\";Caption:\"Wartość\";Width:300;}\t";
            this.dgParametry.DataSource = this.bdsWartosciParametrow;
            this.dgParametry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgParametry.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.dgParametry.Name = "dgParametry";
            this.dgParametry.TabIndex = 0;
            this.dgParametry.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.dgParametry_StartEdit);
            this.dgParametry.SetupEditor += new C1.Win.C1FlexGrid.RowColEventHandler(this.dgParametry_SetupEditor);
            this.dgParametry.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.dgParametry_AfterEdit);
            this.dgParametry.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.dgParametry_OwnerDrawCell);
            // 
            // walParametry
            // 
            this.walParametry._Kontrolka = this.dgParametry;
            this.walParametry._NazwaKontrolki = "Parametry obliczania";
            this.walParametry._WymaganeValidation += new Infra.Formy.ValidateControl(this.walParametry__WymaganeValidation);
            this.walParametry._CustomValidation += new Infra.Formy.ValidateControl(this.walParametry__CustomValidation);
            // 
            // walForma
            // 
            this.walForma.Forma = this;
            this.walForma._CustomValidation += new Infra.Formy.ValidateControl(this.walForma__CustomValidation);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lnkWagaPomoc);
            this.panel3.Controls.Add(this.lnkWagaWstawMnemonik);
            this.panel3.Controls.Add(this.txtOpisWagi);
            this.panel3.Controls.Add(this.txtWagaAlgorytmu);
            this.panel3.Controls.Add(this.label12);
            this.panel3.Controls.Add(this.label11);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(3, 174);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(850, 57);
            this.panel3.TabIndex = 1;
            // 
            // lnkWagaPomoc
            // 
            this.lnkWagaPomoc.AutoSize = true;
            this.lnkWagaPomoc.Location = new System.Drawing.Point(814, 6);
            this.lnkWagaPomoc.Name = "lnkWagaPomoc";
            this.lnkWagaPomoc.Size = new System.Drawing.Size(13, 13);
            this.lnkWagaPomoc.TabIndex = 5;
            this.lnkWagaPomoc.TabStop = true;
            this.lnkWagaPomoc.Text = "?";
            this.lnkWagaPomoc.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkWagaPomoc_LinkClicked);
            // 
            // lnkWagaWstawMnemonik
            // 
            this.lnkWagaWstawMnemonik.AutoSize = true;
            this.lnkWagaWstawMnemonik.Location = new System.Drawing.Point(717, 6);
            this.lnkWagaWstawMnemonik.Name = "lnkWagaWstawMnemonik";
            this.lnkWagaWstawMnemonik.Size = new System.Drawing.Size(91, 13);
            this.lnkWagaWstawMnemonik.TabIndex = 2;
            this.lnkWagaWstawMnemonik.TabStop = true;
            this.lnkWagaWstawMnemonik.Text = "Wstaw mnemonik";
            this.lnkWagaWstawMnemonik.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkWagaWstawMnemonik_LinkClicked);
            // 
            // txtOpisWagi
            // 
            this.txtOpisWagi._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtOpisWagi._NazwaPola = "Opis wagi";
            this.txtOpisWagi._PoleWymagane = false;
            this.txtOpisWagi._PowiekszajPierwszaLitere = false;
            this.txtOpisWagi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOpisWagi.EditMask = null;
            this.txtOpisWagi.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtOpisWagi.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtOpisWagi.ErrorInfo.ShowErrorMessage = false;
            this.txtOpisWagi.Location = new System.Drawing.Point(103, 29);
            this.txtOpisWagi.MaxLength = 50;
            this.txtOpisWagi.Name = "txtOpisWagi";
            this.txtOpisWagi.NullText = null;
            this.txtOpisWagi.Size = new System.Drawing.Size(724, 20);
            this.txtOpisWagi.TabIndex = 4;
            this.txtOpisWagi.Tag = null;
            this.txtOpisWagi.Value = "";
            // 
            // txtWagaAlgorytmu
            // 
            this.txtWagaAlgorytmu._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtWagaAlgorytmu._NazwaPola = "Waga algorytmu";
            this.txtWagaAlgorytmu._PoleWymagane = false;
            this.txtWagaAlgorytmu._PowiekszajPierwszaLitere = false;
            this.txtWagaAlgorytmu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWagaAlgorytmu.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtWagaAlgorytmu.EditMask = null;
            this.txtWagaAlgorytmu.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtWagaAlgorytmu.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtWagaAlgorytmu.ErrorInfo.ShowErrorMessage = false;
            this.txtWagaAlgorytmu.Location = new System.Drawing.Point(103, 3);
            this.txtWagaAlgorytmu.MaxLength = 50;
            this.txtWagaAlgorytmu.Name = "txtWagaAlgorytmu";
            this.txtWagaAlgorytmu.NullText = null;
            this.txtWagaAlgorytmu.Size = new System.Drawing.Size(596, 20);
            this.txtWagaAlgorytmu.TabIndex = 1;
            this.txtWagaAlgorytmu.Tag = null;
            this.txtWagaAlgorytmu.Value = "";
            this.txtWagaAlgorytmu._CustomValidation += new Infra.Formy.ValidateControl(this.txtWagaAlgorytmu__CustomValidation);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(13, 32);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(56, 13);
            this.label12.TabIndex = 3;
            this.label12.Text = "Opis wagi:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(13, 6);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(87, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "Waga algorytmu:";
            // 
            // bdsWartosciParametrow
            // 
            this.bdsWartosciParametrow.DataMember = "WartosciParametrow";
            this.bdsWartosciParametrow.DataSource = this.ds;
            this.bdsWartosciParametrow.Filter = "";
            // 
            // ds
            // 
            this.ds.DataSetName = "DSKPAlgorytmy";
            this.ds.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(8);
            this.panel1.Size = new System.Drawing.Size(872, 536);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnAnuluj);
            this.panel2.Controls.Add(this.btnOK);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 536);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(872, 38);
            this.panel2.TabIndex = 1;
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Image = global::Infra.KP.Properties.Resources.button_Anuluj;
            this.btnAnuluj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAnuluj.Location = new System.Drawing.Point(789, 6);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 1;
            this.btnAnuluj.Text = "&Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Image = global::Infra.KP.Properties.Resources.button_OK;
            this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOK.Location = new System.Drawing.Point(708, 6);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FrmKPAlgorytmyDM
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnuluj;
            this.ClientSize = new System.Drawing.Size(872, 574);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmKPAlgorytmyDM";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Definiowanie parametrów algorytmu dla składnika";
            this.Load += new System.EventHandler(this.FrmKPAlgorytmyDM_Load);
            this.Shown += new System.EventHandler(this.FrmKPAlgorytmyDM_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEdytorGrida)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsEdytorGrida)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numIleMcyPrzesun)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numIleMcyWtecz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsOkresKontrolny)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsSposobZaokraglenia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsSposobSumowania)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtOpisWagi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWagaAlgorytmu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsWartosciParametrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgParametry)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
