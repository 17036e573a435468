/*
 * A WinForms user control for choosing a cost centre, a production order and a cost account, which
 * keeps the account control's conversion table in step with the first two. Property setters store
 * their values and call BudujTabliceKonwersji, which writes "symbol|value" lines into
 * kntKontoKosztow.TablicaKonwersji. On Load the control reads global KP parameters through the
 * static connection given to SetBaza, then hides the rows it does not need. Data flows both ways:
 * typing in a dictionary field clears the account, and an analytic change in the account pushes
 * values back into the fields, with the czysc flag stopping that clear during the push. SetBaza
 * must run before Load, and SetUprawnienia before any search dialog is opened.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra;
using Infra.XInfra.KontrolkaKonto;
using Infra.XInfra.XKP.Dziedzinowa;

namespace Infra.KP.Komponent
{
    [InitDb]
    [InitUpr]
    public partial class GrbWczytajKontoZlecenie : UserControl
    {
        /// <summary>
        /// Global KP parameters read in Load. GFZespol45 selects the account group, GFSlowRK the
        /// placeholder dictionary, and GFCzyFKSQL whether the cost-centre row always stays visible.
        /// </summary>
        private KPParGlob GFZespol45 = null;
        private KPParGlob GFSlowRK = null;
        private KPParGlob GFCzyFKSQL = null;
        /// <summary>
        /// Static, so every instance shares one connection and one permission set.
        /// </summary>
        private static DostepBd baza;
        private static Uprawnienia upr;
        /// <summary>
        /// Set only in Load. v_czytajTPK is true when GFCzyFKSQL text starts with "T" in any case,
        /// and v_czytajStkosz is true when cost-centre entries exist for the company's current
        /// period.
        /// </summary>
        private bool v_czytajTPK = false;
        private bool v_czytajStkosz = false;
        private string v_slRodzajKosztow = "";
        private KontrolkaKonto.Zespol _v_zespolTPK = KontrolkaKonto.Zespol.Brak;
        private string v_syZak = "";
        /// <summary>
        /// Assigning the group also pushes it into kntKontoKosztow.ZespolKont, so the stored group
        /// and the account control's group stay equal.
        /// </summary>
        private KontrolkaKonto.Zespol v_zespolTPK
        {
            get { return _v_zespolTPK; }
            set
            {
                _v_zespolTPK = value;
                kntKontoKosztow.ZespolKont = _v_zespolTPK;
            }
        }
        private string komorka = "";
        private bool pominRodzajKosztow = false;
        private bool pominZlecenie = false;
        private string zlecenie = "";
        private string syStan = "";
        /// <summary>
        /// -1 means no period has been assigned yet, and the fields are enabled only when the
        /// period is greater than -1.
        /// </summary>
        private int okresO = -1;
        /// <summary>
        /// Always the inverse of readOnly, because both are set together in ReadOnly.
        /// </summary>
        private bool edycja = true;
        private bool readOnly = false;
        /// <summary>
        /// While czysc is false, text changes in the dictionary fields leave the account untouched.
        /// </summary>
        private bool czysc = true;
        private string dodatkowaTabKonw = "";
        private bool _retNulls = false;

        /// <summary>
        /// When true, SyStan, SyZak and Zlecenie return null instead of "" for an empty value.
        /// </summary>
        [DefaultValue(false)]
        public bool ReturnEmptyStringsAsNulls
        {
            get { return _retNulls; }
            set { _retNulls = value; }
        }

        /// <summary>
        /// Tryb tylko do odczytu
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                edycja = !value;
                // All three fields are enabled only if the period warning is hidden, editing is
                // allowed and a period is set. For example, ReadOnly = false before OkresO is
                // assigned (okresO = -1) still disables them.
                if (!lblOkres.Visible && edycja && okresO > -1)
                {
                    pskStanowiskoKosztow.Enabled = true;
                    pskZleceniaProdukcyjne.Enabled = true;
                    kntKontoKosztow.Enabled = true;
                }
                else
                {
                    pskStanowiskoKosztow.Enabled = false;
                    pskZleceniaProdukcyjne.Enabled = false;
                    kntKontoKosztow.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Tryb edycji
        /// </summary>
        public new bool Enabled
        {
            // Hides base.Enabled. The getter reports !ReadOnly rather than the base state, and the
            // setter changes both, which also raises EnabledChanged.
            get { return !ReadOnly; }
            set
            {
                ReadOnly = !value;
                base.Enabled = value;
            }
        }

        /// <summary>
        /// Okres obrachunkowy; poza bieżącym okresem edycja jest zablokowana
        /// </summary>
        [Browsable(false)]
        public int OkresO
        {
            get { return okresO; }
            set
            {
                okresO = value;
                // Returns early in the designer, because the code below reads the company's
                // current period.
                if (LicenseManager.UsageMode == LicenseUsageMode.Designtime || this.DesignMode)
                {
                    return;
                }
                // The warning is shown whenever the period differs from the company's current one.
                // The fields are enabled only when the periods match, editing is allowed and the
                // period is non-negative.
                lblOkres.Visible = !(okresO == XInfra.CntrlXOkresy.okresFirmy.okresO);
                if (okresO == XInfra.CntrlXOkresy.okresFirmy.okresO && edycja && okresO > -1)
                {
                    pskStanowiskoKosztow.Enabled = true;
                    pskZleceniaProdukcyjne.Enabled = true;
                    kntKontoKosztow.Enabled = true;
                }
                else
                {
                    pskStanowiskoKosztow.Enabled = false;
                    pskZleceniaProdukcyjne.Enabled = false;
                    kntKontoKosztow.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Stanowisko kosztów przypisane do kosztu
        /// </summary>
        public string SyStan
        {
            get
            {
                // An empty stored value comes back as "" or null depending on
                // ReturnEmptyStringsAsNulls. SyZak and Zlecenie follow the same pattern.
                if (syStan != "") return syStan;
                else
                {
                    if (_retNulls) return null;
                    else return "";
                }
            }
            set
            {
                syStan = value;
                if (pskStanowiskoKosztow.Text != value)
                {
                    pskStanowiskoKosztow.Text = value;
                }
                // Rebuilds the table so that the account control sees the new XST entry.
                BudujTabliceKonwersji();
            }
        }

        /// <summary>
        /// Zakład kosztowy
        /// </summary>
        [Browsable(false)]
        public string SyZak
        {
            get
            {
                if (v_syZak != "") return v_syZak;
                else
                {
                    if (_retNulls) return null;
                    else return "";
                }
            }
            set
            {
                v_syZak = value;
                if (LicenseManager.UsageMode == LicenseUsageMode.Designtime || this.DesignMode)
                {
                    return;
                }
                BudujTabliceKonwersji();
            }
        }

        /// <summary>
        /// Komórka organizacyjna
        /// </summary>
        [Browsable(false)]
        public string Komorka
        {
            get { return komorka; }
            set
            {
                komorka = value;
                if (LicenseManager.UsageMode == LicenseUsageMode.Designtime || this.DesignMode)
                {
                    return;
                }
                try
                {
                    // Finds the organisational structure definition for the current company
                    // period, then the object for this unit. If the object is found, its kodPop
                    // becomes SyStan, whose setter rebuilds the table itself.
                    var nrSegm = XInfra.XSOModel.DajNrDefNrSegm1iSySlowXSTiNrSegm2iSySlowXSK(CntrlXOkresy.okresFirmy.okresO);

                    var XSK = XSODef.DajObiektNrDefiSySlowSegmXSKiSySlowPopXSTdlaKomorki(nrSegm, CntrlXOkresy.okresFirmy.okresO, Komorka);
                    if (XSK != null)
                    {
                        SyStan = XSK.kodPop;
                    }
                    // The table is rebuilt even when no unit object is found, so the XSK line
                    // follows the new Komorka. Any exception shows an error dialog, and komorka
                    // keeps the new value.
                    BudujTabliceKonwersji();
                }
                catch (Exception ex)
                {
                    OknaDialogowe.ErrorSzablon("Brak struktury organizacyjnej", ex);
                }
            }
        }

        /// <summary>
        /// Dodatkowa tablica konwersji postaci: syslow|symbol
        /// </summary>
        [DefaultValue("")]
        [Description("Tablica konwersji SYSLOW -> SYMBOL. Kazda linia to jedna konwersja. Postac: SySlow|Symbol. Przykład IDZ|K01. Wazne: Tylko jeden symbol na SySlow")]
        public string DodatkowaTablicaKonwersji
        {
            get { return dodatkowaTabKonw; }
            set
            {
                dodatkowaTabKonw = value;
                if (LicenseManager.UsageMode == LicenseUsageMode.Designtime || this.DesignMode)
                {
                    return;
                }
                BudujTabliceKonwersji();
            }
        }

        /// <summary>
        /// SYSZLEC przypisane do kosztu
        /// </summary>
        public string Zlecenie
        {
            get
            {
                if (zlecenie != "") return zlecenie;
                else
                {
                    if (_retNulls) return null;
                    else return "";
                }
            }
            set
            {
                zlecenie = value;
                // Unlike SyStan, the field text is written without first comparing it with the
                // current text.
                pskZleceniaProdukcyjne.Text = value;
                BudujTabliceKonwersji();
            }
        }

        /// <summary>
        /// Ukrywa pole zlecenia i uniemożliwia ustawianie zlecenia
        /// </summary>
        [DefaultValue(false)]
        public bool PominZlecenie
        {
            get { return pominZlecenie; }
            // Read only in Load, so changing it after the control has loaded does not hide or show
            // the order row.
            set { pominZlecenie = value; }
        }

        /// <summary>
        /// Ustawia konto z zaślepką rodzaju kosztów
        /// </summary>
        [DefaultValue(false)]
        public bool PominRodzajKosztow
        {
            get { return pominRodzajKosztow; }
            set
            {
                pominRodzajKosztow = value;
                // Puts the account control into or out of placeholder mode together with this
                // flag.
                kntKontoKosztow.KontoZZaslepka = value;
            }
        }

        /// <summary>
        /// Ustawienie konta 
        /// </summary>
        [DefaultValue("")]
        [Description("Uwaga! Konto wczytywać w ostatniej kolejności")]
        public string Konto
        {
            get
            {
                // An account text of length 0 or 1 is returned as "".
                if (kntKontoKosztow.Konto.Length > 1) return kntKontoKosztow.Konto;
                else return "";
            }
            set
            {
                // When the global parameter ProgFK has text "1", adding new accounts is blocked
                // before the value is assigned. Nothing here switches the block off again.
                var GFcheckKtoPK = KPParGlob.DajObiekt(0, "ProgFK");
                if (GFcheckKtoPK != null && GFcheckKtoPK.tekstParam == "1") kntKontoKosztow.BlokadaDopisywaniaKonta = true;
                kntKontoKosztow.Konto = value;
            }
        }

        /// <summary>
        /// Słownik zaślepki konta; niepusta wartość włącza konto z zaślepką
        /// </summary>
        [DefaultValue("")]
        public string SlownikZaslepka
        {
            get { return kntKontoKosztow.SlownikZaslepka; }
            set
            {
                kntKontoKosztow.SlownikZaslepka = value;
                // Any non-empty dictionary turns placeholder mode on, and "" turns it off. Load
                // assigns the account control's dictionary directly, so it does not go through
                // this setter.
                if (value != "")
                {
                    kntKontoKosztow.KontoZZaslepka = true;
                }
                else
                {
                    kntKontoKosztow.KontoZZaslepka = false;
                }
            }
        }

        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }
        public static void SetUprawnienia(Uprawnienia upr1)
        {
            upr = upr1;
        }

        public GrbWczytajKontoZlecenie()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Maps 0 to 9 onto the matching Zespol member. Any other number, including the -1 that
        /// Load passes on failure, gives Brak.
        /// </summary>
        private void ZmienZespolKont(int zes)
        {
            switch (zes)
            {
                case 0:
                    v_zespolTPK = KontrolkaKonto.Zespol.Zero;
                    break;
                case 1:
                    v_zespolTPK = KontrolkaKonto.Zespol.Jeden;
                    break;
                case 2:
                    v_zespolTPK = KontrolkaKonto.Zespol.Dwa;
                    break;
                case 3:
                    v_zespolTPK = KontrolkaKonto.Zespol.Trzy;
                    break;
                case 4:
                    v_zespolTPK = KontrolkaKonto.Zespol.Cztery;
                    break;
                case 5:
                    v_zespolTPK = KontrolkaKonto.Zespol.Piec;
                    break;
                case 6:
                    v_zespolTPK = KontrolkaKonto.Zespol.Szesc;
                    break;
                case 7:
                    v_zespolTPK = KontrolkaKonto.Zespol.Siedem;
                    break;
                case 8:
                    v_zespolTPK = KontrolkaKonto.Zespol.Osiem;
                    break;
                case 9:
                    v_zespolTPK = KontrolkaKonto.Zespol.Dziewiec;
                    break;
                default: v_zespolTPK = KontrolkaKonto.Zespol.Brak;
                    break;
            }
        }

        private void GrbWczytajKontoZlecenie_Load(object sender, EventArgs e)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime || this.DesignMode)
            {
                return;
            }

            // Opens the connection only if it is closed, and closes it only in that case, on both
            // the error and the success path. A connection the caller left open stays open.
            bool otwarta = baza.CzyOtwarta();
            if (!otwarta) baza.OtworzPolaczenie();

            try
            { 
                GFZespol45 = KPParGlob.DajObiekt(0, "GFZespol45");
                GFSlowRK = KPParGlob.DajObiekt(0, "GFSlowRK");
                GFCzyFKSQL = KPParGlob.DajObiekt(0, "GFCzyFKSQL");
            }
            catch (Exception err)
            {
                // Without the parameters, the rest of Load is skipped, including the dictionary
                // prefix and the row hiding.
                OknaDialogowe.ErrorSzablon("Brak parametrów KP", err);
                if (!otwarta) baza.ZamknijPolaczenie();
                return;
            }
            if (GFCzyFKSQL != null && GFCzyFKSQL.tekstParam.ToUpper().StartsWith("T"))
            {
                v_czytajTPK = true;   
            }
            if (XStanKosz.CzyIstniejaWpisyDlaOkresO(XInfra.CntrlXOkresy.okresFirmy.okresO))
            {
                v_czytajStkosz = true;
            }

            if (GFSlowRK != null) v_slRodzajKosztow = GFSlowRK.tekstParam;
            kntKontoKosztow.SlownikZaslepka = v_slRodzajKosztow;
            try
            {
                // int.Parse throws when the parameter object is null or its text is not a number,
                // and the catch then falls back to Brak.
                ZmienZespolKont(int.Parse(GFZespol45.tekstParam));
            }
            catch
            {
                ZmienZespolKont(-1);
            }

            if (!otwarta) baza.ZamknijPolaczenie();
            // The order dictionary is prefixed with the current period number.
            pskZleceniaProdukcyjne.CzlonPrzed = CntrlXOkresy.okresFirmy.okresO.ToString();
            if (PominZlecenie)
            {
                zlecenie = "";
            }
            else
            {
                // The starting order and cost centre are read from the account's conversion table,
                // which at this point holds whatever properties were set before Load.
                zlecenie = GetWartoscKonw(kntKontoKosztow.TablicaKonwersji, "XZL");
            }
            syStan = GetWartoscKonw(kntKontoKosztow.TablicaKonwersji, "XST");           
            // The cost-centre row stays visible only when v_czytajTPK is true, or when entries
            // exist and both the order and the cost centre are empty. Example: no TPK, entries
            // exist, no order and no cost centre keeps the row; the same case with order "X" hides
            // it.
            if (!v_czytajTPK && ((!(v_czytajStkosz && zlecenie == "")) || syStan != ""))
            {
                lblStanowiskoKosztow.Visible = false;
                pskStanowiskoKosztow.Visible = false;
                // Each hidden row moves the rows below it up by 27 pixels, their spacing in the
                // layout, and shrinks the control by the same amount. When both rows are hidden,
                // the total shift is 54.
                lblZlecenieProdukcyjne.Top -= 27;
                pskZleceniaProdukcyjne.Top -= 27;
                lblKontoKosztów.Top -= 27;
                kntKontoKosztow.Top -= 27;

                Height -= 27;
            }
            if (pominZlecenie)
            {
                lblZlecenieProdukcyjne.Visible = false;
                pskZleceniaProdukcyjne.Visible = false;
                lblKontoKosztów.Top -= 27;
                kntKontoKosztow.Top -= 27;
                Height -= 27;
            }
        }

        private void pskZleceniaProdukcyjne_OnSzukajClick(object sender, EventArgs args)
        {
            // The search dialogs use the static permissions, and a chosen result only replaces the
            // field text.
            CntrlXSZlec cnt = new CntrlXSZlec(upr);
            XSZlec wyn = cnt.Szukaj(this.FindForm());
            if (wyn != null)
            {
                pskZleceniaProdukcyjne.Text = wyn.syZlec;
            }
        }

        private void prostySlownikKontrolka1_OnSzukajClick(object sender, EventArgs args)
        {
            CntrlXStanKosz cnt = new CntrlXStanKosz(upr);
            XStanKosz wyn = cnt.Szukaj(this.FindForm());
            if (wyn != null)
            {
                pskStanowiskoKosztow.Text = wyn.syStan;
            }
        }
        private void pskStanowiskoKosztow_OnTextChange(object sender, EventArgs args)
        {
            // Clears the account whenever the cost-centre text changes. czysc is lowered during
            // the clear so that this handler is skipped by any change it triggers.
            if (czysc)
            {
                czysc = false;
                kntKontoKosztow.Text = "";
                czysc = true;
            }
        }

        private void pskZleceniaProdukcyjne_OnTextChange(object sender, EventArgs args)
        {
            if (czysc)
            {
                czysc = false;
                kntKontoKosztow.Text = "";
                czysc = true;
            }
            // Re-runs the order field's validation after each text change.
            pskZleceniaProdukcyjne._IsOk();
        }

        private void pskStanowiskoKosztow__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            // Resolves the typed text to a cost centre in the current period and stores its key in
            // SyStan. Unknown text leaves SyStan unchanged and reports no error.
            var STkoszt = XStanKosz.DajObiekt(CntrlXOkresy.okresFirmy.okresO, pskStanowiskoKosztow.Text);
            if (STkoszt != null)
            {
                SyStan = STkoszt.I_DajKlucz();
            }
        }

        /// <summary>
        /// Returns the part after the first '|' of the first line that starts with sySlow, or ""
        /// when no line does. For example, "XSZ|Z1\nXST|K01" with "XST" gives "K01".
        /// </summary>
        private string GetWartoscKonw(string tab, string sySlow)
        {
            string[] toks = tab.Split('\n');
            foreach (string test in toks)
            {
                if (test.StartsWith(sySlow))
                {
                    string[] temp = test.Split('|');
                    return temp[1];
                }
            }
            return "";
        }

        private void kntKontoKosztow_AnalitykaChanged(object sender, KontrolkaKonto.AnalitykaEventArgs e)
        {
            // A non-empty XST or XZL analytic is copied into its field and property with czysc
            // lowered, so the account that produced it is not cleared. Empty analytics are
            // ignored.
            if (e.SySlow == "XST")
            {                    
                if (e.Analityka != "")
                {
                    czysc = false;
                    if (pskStanowiskoKosztow.Text != e.Analityka)
                    {
                        pskStanowiskoKosztow.Text = e.Analityka;
                    }
                    SyStan = e.Analityka;
                    czysc = true;
                }
            }

            if (e.SySlow == "XZL")
            {
                if (e.Analityka != "")
                {
                    czysc = false;
                    if (pskZleceniaProdukcyjne.Text != e.Analityka)
                    {
                        pskZleceniaProdukcyjne.Text = e.Analityka;
                    }
                    Zlecenie = e.Analityka;
                    czysc = true;
                }
            }
        }

        private void pskZleceniaProdukcyjne__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            // A found order sets Zlecenie before the plant check. A critical error is raised when
            // the order's ClientSymbol differs from the stored plant symbol v_syZak.
            var zlec = XSZlec.DajObiekt(CntrlXOkresy.okresFirmy.okresO, pskZleceniaProdukcyjne.Text);
            if (zlec != null)
            {
                Zlecenie = zlec.syZlec;
                if (zlec.ClientSymbol != v_syZak)
                {
                    e.ErrorMessage = "Wybrane zlecenie odnosi się do innego zakładu";
                    e.CriticalError = true;
                }
            }
        }

        /// <summary>
        /// Builds lines in the fixed order XSZ, XSK, XST, XZL and omits empty values. For example,
        /// plant "Z1" and cost centre "K01" give "XSZ|Z1\nXST|K01". The trailing newline is cut,
        /// and the extra table is then appended after a newline.
        /// </summary>
        private void BudujTabliceKonwersji()
        {
            string temp = "";

            if (!string.IsNullOrEmpty(SyZak)) temp += "XSZ" + "|" + SyZak + "\n";
            if (Komorka != "") temp += "XSK" + "|" + Komorka + "\n";
            if (!string.IsNullOrEmpty(SyStan)) temp += "XST" + "|" + SyStan + "\n";
            if (!string.IsNullOrEmpty(Zlecenie)) temp += "XZL" + "|" + Zlecenie + "\n";
            if (temp.Length > 0) temp = temp.Substring(0, temp.Length - 1);
            
            if (dodatkowaTabKonw != "")
            {
                if (temp != "")
                {
                    temp += "\n";
                }
                temp += dodatkowaTabKonw;
            }

            kntKontoKosztow.TablicaKonwersji = temp;
        }


        private void GrbWczytajKontoZlecenie_EnabledChanged(object sender, EventArgs e)
        {
            // Clears the account control's validation errors whenever the enabled state changes.
            kntKontoKosztow._ClearErrors();
        }

    }
}
