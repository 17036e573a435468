using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Infra.KP.Bezpieczenstwo;
using Infra.KP.Komponent.KPZATR;
using Infra.KP.Kadry.KPEKP;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Kadry.KPZATR;
using Infra.KP.Dziedzinowa;
using Infra.XInfra;
using Infra.XInfra.XKP;
using XKPSlowniki = Infra.XInfra.XKPSlowniki;
using Infra.XInfra.XKP.Kontrolki;
using Infra.XInfra.XKP.Pomocnicze;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Standardy;
using Infra.Narzedzia;
using Infra.Bezpieczenstwo;
using Infra.Testy;
using C1.Win.C1FlexGrid;
using Infra.Formy;
using C1.Win.C1List;
using Infra.Obliczenia;
using C1.Win.C1TrueDBGrid;

namespace Infra.KP.Kadry.KPEKP
{
    /// <summary>
    /// Person-bound window (OknoWybranaOsobaXKOP) whose data and actions belong to
    /// CtrlKPEKP_ABSENC; the form itself only filters rows, enables buttons and calls the
    /// controller.
    /// </summary>
    public class KPEKP_ABSENC : OknoWybranaOsobaXKOP
    {
        /// <summary>
        /// Starts as an empty state, so ButtonDopiszEnableDisable and Zerowanie_LimitAbsStan can
        /// read it before the first refresh. OdswiezInformacjeOLimicie replaces it with the object
        /// returned by the limit group box, and it is passed on to Wywolanie_Dopisz and
        /// Wywolanie_Zmien.
        /// </summary>
        KPLimitAbsStan2 refKPLimitAbsStan = new KPLimitAbsStan2();

        private BindingSource bindingsource_Table1_Table2;
        /// <summary>
        /// Child binding source over the XKOP→KPAbsenc relation. Both grids bind to it, so the
        /// tab-dependent Filter decides what each grid shows. Its Current row drives WybranyWiersz,
        /// the status strip and the binding on the Anuluj button.
        /// </summary>
        private BindingSource bindingsource_XKOP_Table1;
        private ToolTip toolTip;
        /// <summary>
        /// Parent binding source over XKOP, sorted by NrEwid so that DefaultView.Find can position
        /// it on the chosen person.
        /// </summary>
        private BindingSource bindingsourceXKOP;
        private System.Windows.Forms.Panel panelPrzyciski;
        private Infra.Formy.FilterCheckBox filterCheckBox;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusDataAktualizacjiOpis;
        private System.Windows.Forms.ToolStripStatusLabel statusDataAktualizacji;
        private System.Windows.Forms.ToolStripStatusLabel statusOperatorOpis;
        private System.Windows.Forms.ToolStripStatusLabel statusOperator;
        private System.Windows.Forms.Button buttonUsun;
        private System.Windows.Forms.Button buttonZmien;
        private System.Windows.Forms.Button buttonDopisz;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonAnuluj;
        /// <summary>
        /// Replaced in the constructor by the controller's RefKPEKPDataSet; the instance created in
        /// InitializeComponent is only used until then.
        /// </summary>
        private KPEKPDataSet dataset;
        private System.Windows.Forms.Panel panelOpisUmowy;
        private System.Windows.Forms.TabControl tabGrid;
        private System.Windows.Forms.TabPage tabpageWybranaAbsencja;
        private Infra.Formy.InfraFlexGrid gridWnioski;
        /// <summary>
        /// One control moved between the "Wybrana absencja" and "Wszystkie absencje" pages by
        /// tabGrid_SelectedIndexChanged.
        /// </summary>
        private Infra.Formy.InfraFlexGrid gridAbsencje;
        private System.Windows.Forms.TabPage tabpageWnioski;
        private System.Windows.Forms.TabPage tabpageWszystkieAbsencje;
        private System.Windows.Forms.Panel panelOpis;
        private Infra.KP.Komponent.KPZATR.KPLimitAbsStanGroupBox groupboxKPLimitAbsStan;
        private System.Windows.Forms.Panel panelSelekcja;
        /// <summary>
        /// Its Text is used as the absence code in the filters and in the controller calls. Wartosc
        /// holds the XSlSkPl entry and stays null until a valid symbol is entered.
        /// </summary>
        private Infra.Formy.ProstySlownikKontrolka absencjaProstySlownik;
        private System.Windows.Forms.Label labelSymbolAbsencji;
        private System.Windows.Forms.NumericUpDown rokNumeric;
        private System.Windows.Forms.Label labelRok;
        private System.Windows.Forms.GroupBox groupboxUmowa;
        /// <summary>
        /// Source of the selected contract, read through WartosciBiezace.
        /// </summary>
        private Infra.KP.Komponent.KPZATR.WarunkiUmowyPanel warunkiumowyPanel;
        private System.Windows.Forms.Button btnPlanUrlopu;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lblWiekNaPoczatkuRoku;
        private System.Windows.Forms.Label umowaZakonczonaLabel;
        private System.Windows.Forms.Panel panelDrukuj;
        private System.Windows.Forms.Button btnDrukuj;
        private System.Windows.Forms.Button buttonDopiszPonadLimit;
        private System.Windows.Forms.TextBox txtEtat;
        private System.Windows.Forms.TextBox txtStanow;
        private System.Windows.Forms.TextBox txtKomorka;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;

        // Sprawdzanie uprawnien
        WartosciBiezace wartosciBiezace = null;
        /// <summary>
        /// UCABS flags apply to contracts whose type is not TypUmowy.UmowaOPrace, and UPABS flags
        /// apply to that type. Both the button logic and the Anuluj binding pick the set by
        /// comparing typUmowy with that symbol.
        /// </summary>
        bool EKP_UCABS_EDYCJA = false;
        bool EKP_UCABS_NOWY = false;
        bool EKP_UCABS_ZMIEN = false;
        bool EKP_UCABS_USUN = false;
        bool EKP_UPABS_EDYCJA = false;
        bool EKP_UPABS_NOWY = false;
        bool EKP_UPABS_ZMIEN = false;
        bool EKP_UPABS_USUN = false;
        bool EKP_UPABS_DRUK = false;

        /// <summary>
        /// Controller that owns the datasets and carries out Dopisz, Zmien, Usun and Anuluj.
        /// </summary>
        CtrlKPEKP_ABSENC referencjaCtrl = null;
        private Uprawnienia uprawnienia = null;
        
        /// <summary>
        /// Base filter, recomputed by WarunkiSelekcji: it always hides cancelled rows (NrAbsAnul=0)
        /// and narrows them to the contract kind.
        /// </summary>
        private String filtrBazowy = "NrAbsAnul=0";
        /// <summary>
        /// Base filter plus year, symbol and contract number; used on the "Wybrana absencja" tab.
        /// </summary>
        private String filtrAbsencje = "";  
        /// <summary>
        /// The base filter alone; used on the "Wszystkie absencje" tab.
        /// </summary>
        private String filtrAbsencjeAll = "";  
        /// <summary>
        /// Base filter plus year and symbol; used on the "Wnioski" tab.
        /// </summary>
        private String filtrWnioski = "";  

        /// <summary>
        /// Holds the one delegate added to both static events, so that KPEKP_ABSENC_FormClosed
        /// removes the same instance. A static event keeps every subscribed form reachable until it
        /// is removed.
        /// </summary>
        private EventHandler m_OdswiezInformacjeOLimicie_Handler = null;

        /// <summary>
        /// Scratch values overwritten on each grid_OwnerDrawCell call; they carry nothing between
        /// calls.
        /// </summary>
        bool tmp_b = false;
        decimal tmp_d = 0;
        object tmp_v = null;

        readonly int _DataOdCol = 2;
        readonly int _DataDoCol = 3;
        /// <summary>
        /// Column of gridAbsencje holding a bool that marks an absence as hourly; read when drawing
        /// the date columns.
        /// </summary>
        readonly int _GodzinowaCol = 9;
        readonly int _GodzRoboczeCol = 6;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clears the edit flags first, so without an Uprawnienia object the operator can add,
        /// change or delete nothing. Otherwise each flag is read from KPUprawnienia.
        /// </summary>
        private void SetUprawnienia()
        {
            EKP_UCABS_EDYCJA = EKP_UCABS_NOWY = EKP_UCABS_ZMIEN = EKP_UCABS_USUN = false;
            EKP_UPABS_EDYCJA = EKP_UPABS_NOWY = EKP_UPABS_ZMIEN = EKP_UPABS_USUN = false;

            if (uprawnienia == null) return;

            EKP_UCABS_EDYCJA = KPUprawnienia.EKP_UCABS_EDYCJA(uprawnienia);
            EKP_UCABS_NOWY = KPUprawnienia.EKP_UCABS_NOWY(uprawnienia);
            EKP_UCABS_ZMIEN = KPUprawnienia.EKP_UCABS_ZMIANA(uprawnienia);
            EKP_UCABS_USUN = KPUprawnienia.EKP_UCABS_USUN(uprawnienia);
            EKP_UPABS_EDYCJA = KPUprawnienia.EKP_UPABS_EDYCJA(uprawnienia);
            EKP_UPABS_NOWY = KPUprawnienia.EKP_UPABS_NOWY(uprawnienia);
            EKP_UPABS_ZMIEN = KPUprawnienia.EKP_UPABS_ZMIANA(uprawnienia);
            EKP_UPABS_USUN = KPUprawnienia.EKP_UPABS_USUN(uprawnienia);
            EKP_UPABS_DRUK = KPUprawnienia.EKP_UPABS_DRUK(uprawnienia);
        }

        #region Konstruktor / wczytanie najważniejszych danych, zamknięcie okna
        /// <summary>
        /// Returns early when the controller or its context or context dataset is missing. The form
        /// then has its designer controls but no data, handlers or permissions.
        /// </summary>
        public KPEKP_ABSENC(CtrlKPEKP_ABSENC ctrl) : base(ctrl)
        {
            InitializeComponent();

            referencjaCtrl = ctrl;

            #region Sprawdzanie poprawności parametrów

            if (ctrl == null || ctrl.RefCtrlKontekstowa == null) return;
            if (ctrl.RefCtrlKontekstowa.DataSetKontekstowej == null) return;

            #endregion

            // Wraps the panel rather than a contract, so wartosciBiezace.kpkupic follows the
            // panel's current selection.
            wartosciBiezace = new WartosciBiezace(warunkiumowyPanel);

            // Wczytanie DataSetów przechowywanych w kontrolerze do formy
            wyborosobDataSet = referencjaCtrl.WyborOsobKontekst.WyborOsobDataSet;
            // The form works directly on the controller's dataset, so rows read by the controller
            // appear in the grids without copying.
            dataset = referencjaCtrl.RefKPEKPDataSet;
            uprawnienia = referencjaCtrl.RefCtrlKontekstowa.UprawnieniaOperatora;

            // Inicjalizacja komponentów
            InitControls();

            // Under Mono a binding source on a relation sorts only with a parent row: the person is read first.
            referencjaCtrl.WczytanieDanychWybranejOsobyDataSet();
            // Ustawienie połączeń danych, komponentów
            InitDataBindings();

            // The filter check box works on gridAbsencje only; owner drawing is needed for the
            // time and date formatting in grid_OwnerDrawCell.
            filterCheckBox.Grid = gridAbsencje;
            gridAbsencje.DrawMode = DrawModeEnum.OwnerDraw;
            gridAbsencje.OwnerDrawCell += new OwnerDrawCellEventHandler(grid_OwnerDrawCell);
            tabGrid.SelectedIndexChanged += new EventHandler(tabGrid_SelectedIndexChanged);


            #region Zarejestrowanie eventów

            this.absencjaProstySlownik.OnSzukajClick += new Infra.Formy.Szukaj(absencjaProstySlownik_OnSzukajClick);
            this.absencjaProstySlownik.OnTextChange += new Infra.Formy.TextChange(absencjaProstySlownik_OnTextChange);
            
            warunkiumowyPanel.OsobaUmowa_Changed += new System.EventHandler(warunkiumowyPanel_OsobaUmowa_Changed);

            absencjaProstySlownik.Validated += new EventHandler(absencjaProstySlownik_Validated);
            
            buttonAnuluj.Click += new EventHandler(Button_AnulujClick);
            buttonDopisz.Click += new EventHandler(Button_DopiszClick);
            buttonZmien.Click += new EventHandler(Button_ZmienClick);
            buttonUsun.Click += new EventHandler(Button_UsunClick);
            buttonDopiszPonadLimit.Click += new EventHandler(buttonDopiszPonadLimit_Click);

            this.FormClosing += new FormClosingEventHandler(Okno_FormClosing);
            this.FormClosed += KPEKP_ABSENC_FormClosed;

            // The null check keeps the handler from being added twice to the static events.
            if (m_OdswiezInformacjeOLimicie_Handler == null)
            {
                m_OdswiezInformacjeOLimicie_Handler = OdswiezInformacjeOLimicie_Handler;
                CtrlKPEKP_ABSENC.Modyfikacja_KPAbsenc_StaticEvent += m_OdswiezInformacjeOLimicie_Handler;
                CtrlKPZATR_LIMITYABS.Modyfikacja_KPLimityAbsPrac_StaticEvent += m_OdswiezInformacjeOLimicie_Handler;
            }

            #endregion

            infraFormExtender.ExtendForm();

        }

        /// <summary>
        /// Removes the handler from both static events and clears the field, so a later close does
        /// nothing.
        /// </summary>
        private void KPEKP_ABSENC_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_OdswiezInformacjeOLimicie_Handler != null)
            {
                CtrlKPEKP_ABSENC.Modyfikacja_KPAbsenc_StaticEvent -= m_OdswiezInformacjeOLimicie_Handler;
                CtrlKPZATR_LIMITYABS.Modyfikacja_KPLimityAbsPrac_StaticEvent -= m_OdswiezInformacjeOLimicie_Handler;
                m_OdswiezInformacjeOLimicie_Handler = null;
            }
        }

        /// <summary>
        /// Rebuilds the KPAbsencStaz records for one absence code on the selected contract, kind by
        /// kind, and moves KPUPStaz.dataCiagl by as many days as the stored sum changed. It returns
        /// at once when no KPStazKluczOdlicz row exists for the code. Every caller wraps it in an
        /// empty catch, so any error here leaves the records partly rebuilt without a message.
        /// </summary>
        private void LadujStazAbsencje(string kodAbs)
        {
            var ds = XKPSlowniki.KPStazKluczOdlicz.DajWszystko_KodSkl(new DataSet(), kodAbs);
            if (ds.Tables[0].Rows.Count == 0)
            {
                return;
            }

            DSFrmKPZATR_STAZ ds2 = new DSFrmKPZATR_STAZ();
            ds2.KPStazNaglowkiPoprz.Clear();
            // Headers are loaded into the KPStazNaglowkiAbs table of a fresh DSFrmKPZATR_STAZ; the
            // loop below walks those rows.
            XKPSlowniki.KPStazNaglowki.DajWszystko(ds2, "KPStazNaglowkiAbs");
            

            foreach (DSFrmKPZATR_STAZ.KPStazNaglowkiAbsRow kpstazNagl in ds2.KPStazNaglowkiAbs.Rows)
            {
                if (kpstazNagl.RodzStazu == 5) continue;

                // This sum must be taken before UsunAbsencStaz runs, because the first difference
                // computed further down compares against this pre-deletion value.
                var aktualnaSuma = KPAbsencStaz.SumujAbsencStaz(warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC.typUmowy, warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC.nrEwid, warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC.nrUmowy, kodAbs, (int)kpstazNagl.RodzStazu);
                KPAbsencStaz.UsunAbsencStaz(warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC.typUmowy, warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC.nrEwid, warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC.nrUmowy, kodAbs, kpstazNagl.RodzStazu);
                ds2.KPAbsencStazKrok1.Clear();
                //pobranie skladników stażowych dla konkretnego stażu
                KPAbsencStaz.DajWszystkoDlaKPStazeGenerujKrok1(WybranaOsoba.NrEwid, kpstazNagl.RodzStazu, warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC.dataUmowyOd, DateTime.Today, ds2, "KPAbsencStazKrok1");

                // Step-1 rows that no longer match a KPAbsenc (looked up by contract, type, person
                // and OdlOkrOd) are stored detached from any contract, with typUmowy '\0' and
                // nrUmowy "0".
                for (int i = 0; i < ds2.KPAbsencStazKrok1.Rows.Count; i++)
                {
                    var absencja = KPAbsenc.DajObiekt(ds2.KPAbsencStazKrok1[i].NrUmowy, ds2.KPAbsencStazKrok1[i].TypUmowy[0], ds2.KPAbsencStazKrok1[i].NrEwid, ds2.KPAbsencStazKrok1[i].OdlOkrOd, '\0');;
                    if (absencja == null)
                    {
                        var absencStaz = KPAbsencStaz.DataRow2KPAbsencStaz(ds2.KPAbsencStazKrok1[i]);
                        absencStaz.typUmowy = '\0';
                        absencStaz.nrUmowy = "0";
                        absencStaz.Modyfikuj();
                    }
                }
                //wyszukanie skladnikow staż w KearsenciAbsenc

                ds2.KPStazKluczOdlicz.Clear();
                // Codes counted for this kind; each code's non-cancelled absences between the
                // contract start and today are added below.
                XKPSlowniki.KPStazKluczOdlicz.DajWszystko_RodzStaz(ds2, (int)kpstazNagl.RodzStazu);


                for (int i = 0; i < ds2.KPStazKluczOdlicz.Rows.Count; i++)
                {

                    ds2.KPAbsenc.Clear();
                    KPAbsenc.DajWszystkoNrEwidKodSklTypUmowyDataOdDataDoAnulowanieFalse(WybranaOsoba.NrEwid, ds2.KPStazKluczOdlicz[i].KodSkl, warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC.typUmowy, warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC.dataUmowyOd, DateTime.Today, ds2);
                    for (int j = 0; j < ds2.KPAbsenc.Rows.Count; j++)
                    {

                        // An absence already present for this kind, person, PodstDodat, code and
                        // start date is left as is. Otherwise a new record is written with flag
                        // 'T', the contract of the absence, its length from WymiarCzasuLMD, and
                        // the current operator and time.
                        var absencStaz = KPAbsencStaz.DajObiekt((int)kpstazNagl.RodzStazu, WybranaOsoba.NrEwid, ds2.KPAbsenc[j].PodstDodat[0], ds2.KPAbsenc[j].KodAbsencji, ds2.KPAbsenc[j].DataOd);
                        if (absencStaz == null)
                        {
                            absencStaz = new KPAbsencStaz((int)kpstazNagl.RodzStazu, WybranaOsoba.NrEwid, ds2.KPAbsenc[j].PodstDodat[0], ds2.KPAbsenc[j].KodAbsencji,
                            ds2.KPAbsenc[j].DataOd, ds2.KPAbsenc[j].DataDo, 'T', ds2.KPAbsenc[j].TypUmowy[0], ds2.KPAbsenc[j].NrUmowy,
                            new WymiarCzasuLMD(ds2.KPAbsenc[j].DataOd, ds2.KPAbsenc[j].DataDo).ToString(),
                            uprawnienia.Login, DateTime.Now);
                            absencStaz.Dopisz();
                        }
                    }

                    // Sum after each code, compared with the previous sum. Example: 10 before
                    // deletion and 14 after the first code moves dataCiagl forward 4 days and sets
                    // aktualnaSuma to 14; if the second code leaves the sum at 14, it adds 0.
                    var aktualnaSumaPo = KPAbsencStaz.SumujAbsencStaz(warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC.typUmowy, warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC.nrEwid, warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC.nrUmowy, kodAbs, (int)kpstazNagl.RodzStazu);
                    int roznica = aktualnaSumaPo - aktualnaSuma;
                    aktualnaSuma = aktualnaSumaPo;

                    var kpupstaz = KPUPStaz.DajObiekt(warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC.nrEwid, warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC.typUmowy, warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC.nrUmowy, kpstazNagl.RodzStazu);
                    // KPUPStaz.DajObiekt's result is used without a null check; an exception here
                    // ends the rebuild and is swallowed by the caller.
                    kpupstaz.dataCiagl = kpupstaz.dataCiagl.AddDays(roznica);
                    kpupstaz.Modyfikuj();
                }


            }
        }

        #endregion

        #region Eventy: zmiana zakładki, rysowanie grida, zmiana warunków selekcji etc.
        /// <summary>
        /// Clearing both pages first keeps gridAbsencje on exactly one page; gridWnioski stays on
        /// its own page, where InitControls placed it. Print is always possible on "Wszystkie
        /// absencje" and elsewhere follows panelPrzyciski; the vacation plan button appears only on
        /// "Wnioski".
        /// </summary>
        private void tabGrid_SelectedIndexChanged(object sender, EventArgs e)
        {
            tabGrid.SuspendLayout();

            tabpageWszystkieAbsencje.Controls.Clear();
            tabpageWybranaAbsencja.Controls.Clear();

            if (tabGrid.SelectedTab == tabpageWszystkieAbsencje)
            {
                tabpageWszystkieAbsencje.Controls.Add(gridAbsencje);
                btnDrukuj.Enabled = true;
            }
            else
                btnDrukuj.Enabled = panelPrzyciski.Enabled;

            if (tabGrid.SelectedTab == tabpageWybranaAbsencja)
                tabpageWybranaAbsencja.Controls.Add(gridAbsencje);
            if (tabGrid.SelectedTab == tabpageWnioski)
            {
                btnPlanUrlopu.Visible = true;
            }
            else
            {
                btnPlanUrlopu.Visible = false;
            }

            // Applies the filter for the newly selected tab; the filter strings themselves are not
            // rebuilt here.
            WarunkiPrezentacji();

            tabGrid.ResumeLayout();
        }

        /// <summary>
        /// Column indexes 2, 3, 6 and 9 must match the layout in gridAbsencje.ColumnInfo. The fixed
        /// rows are excluded here.
        /// </summary>
        void grid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            //tylko dla wierszy danych
            if (e.Row < gridAbsencje.Rows.Fixed) return;

            // Working hours are stored as a decimal and shown as a time string. A value that does
            // not parse is shown as the text for 0.
            if (e.Col == _GodzRoboczeCol)
            {
                tmp_v = gridAbsencje[e.Row, e.Col];
                if (tmp_v == null) return;
                tmp_d = 0;
                decimal.TryParse(tmp_v.ToString(), out tmp_d);
                e.Text = PrzeksztalceniaXKPTime.DecimalTimeInTimeString(tmp_d);
                return;
            }

            //konwersja daty tylko dla absencji niegodzinowych
            if (e.Col == _DataOdCol || e.Col == _DataDoCol)
            {
                // Dates are shortened only when the hourly flag parses as false. Hourly rows and
                // rows without a flag keep the column's full format, which includes the time. If
                // the text does not match the format, ParseExact throws and the text is left
                // unchanged.
                tmp_v = gridAbsencje[e.Row, _GodzinowaCol];
                if (tmp_v != null && bool.TryParse(tmp_v.ToString(), out tmp_b) && !tmp_b)
                {
                    try
                    {
                        var data = DateTime.ParseExact(e.Text, e.Style.Format, null);
                        e.Text = data.ToShortDateString();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Changing the contract, the symbol (on validation) or the year all lead to the same
        /// refresh.
        /// </summary>
        void warunkiumowyPanel_OsobaUmowa_Changed(object sender, EventArgs e)
        {
            WarunkiSelekcji_Changed(sender);
        }

        void absencjaProstySlownik_Validated(object sender, EventArgs e)
        {
            WarunkiSelekcji_Changed(sender);
        }

        private void rokNumeric_ValueChanged(object sender, EventArgs e)
        {
            WarunkiSelekcji_Changed(sender);
        }

        /// <summary>
        /// Filters are rebuilt only when the window is visible; before that, OtworzOknoDoEdycji
        /// calls WarunkiSelekcji itself. The staffing text boxes are still refreshed from the last
        /// KPKHP entry before a date. For the current year that date is tomorrow, so today's entry
        /// counts; for year Y it is 1 January of Y+1, giving the state at the end of Y. When no
        /// entry is found, the boxes keep their previous text.
        /// </summary>
        private void WarunkiSelekcji_Changed(object sender)
        {
            if (Visible) WarunkiSelekcji();

            var umowa = warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC;
            if (umowa != null)
            {
                KPKHP hp = null;
                if (Convert.ToInt32(rokNumeric.Value) == DateTime.Today.Year)
                {
                    hp = KPKHP.DajObiektOstatniPrzedDataTylkoUA(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, DateTime.Today.AddDays(1));
                }
                else
                {
                    hp = KPKHP.DajObiektOstatniPrzedDataTylkoUA(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, new DateTime(Convert.ToInt32(rokNumeric.Value) + 1, 1, 1));
                }
                if (hp != null)
                {
                    txtStanow.Text = hp.nzStanowPr;
                    txtKomorka.Text = hp.nzKomorka;
                    txtEtat.Text = hp.etat;
                }
            }
        }


        /// <summary>
        /// Rebuilds the three filters, applies the one for the current tab, then refreshes the
        /// limit box, panel states, age label, contract warning and the Dopisz buttons. The binding
        /// source is suspended for the whole run and resumed at the end.
        /// </summary>
        private void WarunkiSelekcji()
        {
            // grid absencji: filtr selekcji
            SuspendLayout();
            bindingsource_XKOP_Table1.SuspendBinding();

            filtrBazowy = "NrAbsAnul=0";
            // Without a contract the base filter is "false" and every grid is empty. For a
            // UmowaOPrace contract the rows are narrowed to that type and the contract's
            // PodstDodat. For any other contract, every row whose type is not UmowaOPrace is kept.
            if (wartosciBiezace.kpkupic == null)
                filtrBazowy = "false";
            else
            if (wartosciBiezace.kpkupic.typUmowy == TypUmowy.UmowaOPrace.Symbol)
                filtrBazowy += " and TypUmowy='" + TypUmowy.UmowaOPrace.Symbol.ToString() +
                    "' and PodstDodat='" + wartosciBiezace.kpkupic.podstDodat.ToString() + "'";          
            else
                filtrBazowy += " and TypUmowy<>'" + TypUmowy.UmowaOPrace.Symbol.ToString() + "'";

            filtrAbsencjeAll = filtrBazowy;

            // The contract number falls back to "0" when there is no contract; the base filter
            // already hides everything in that case.
            filtrAbsencje = filtrBazowy + " and " + referencjaCtrl.RefKPEKPDataSet.GetFilterAbsencje_Rok_KodAbsencji_NrUmowy(Convert.ToInt32(rokNumeric.Value), absencjaProstySlownik.Text, wartosciBiezace.kpkupic == null ? "0" : wartosciBiezace.kpkupic.nrUmowy);

            filtrWnioski = filtrBazowy + " and " +
                            referencjaCtrl.RefKPEKPDataSet.GetFilterWnioski_Rok_KodAbsencji(Convert.ToInt32(rokNumeric.Value), absencjaProstySlownik.Text);

            WarunkiPrezentacji();
            // Called directly, on the UI thread, with the form as sender.
            OdswiezInformacjeOLimicie_Handler(this, new EventArgs());
            KontrolkiEnableDisable();
            PokazWiekPracownikaNaDanyRok();



            // dataZakoncz is checked before dataUmowyDo, so an ended contract is reported as ended
            // even when it is also expired. DataMinimalna and DataZerowa mean the date is not set,
            // and only dates before today count.
            umowaZakonczonaLabel.Visible = false;
            if (wartosciBiezace.kpkupic != null)
            {
                if (wartosciBiezace.kpkupic.dataZakoncz != XKPConst.DataMinimalna &&
                    wartosciBiezace.kpkupic.dataZakoncz != XKPConst.DataZerowa &&
                    wartosciBiezace.kpkupic.dataZakoncz < DateTime.Now.Date)
                {
                    umowaZakonczonaLabel.Text = "Umowa zakończona";
                    umowaZakonczonaLabel.Visible = true;
                }
                else if (
                    wartosciBiezace.kpkupic.dataUmowyDo != XKPConst.DataMinimalna &&
                    wartosciBiezace.kpkupic.dataUmowyDo != XKPConst.DataZerowa &&
                    wartosciBiezace.kpkupic.dataUmowyDo < DateTime.Now.Date)
                {
                    umowaZakonczonaLabel.Text = "Umowa przeterminowana";
                    umowaZakonczonaLabel.Visible = true;
                }
            }

            ButtonDopiszEnableDisable();

            bindingsource_XKOP_Table1.ResumeBinding();
            ResumeLayout();
        }



        /// <summary>
        /// Age on 1 January of the selected year, counted as year − 1 − birth year, plus one for a
        /// person born on 1 January. Example: year 2024, born mid-1990 gives 33; born on 1 January
        /// 1990 gives 34. A birth date not later than DataMinimalna is treated as missing.
        /// </summary>
        private void PokazWiekPracownikaNaDanyRok()
        {
            DateTime urodziny = referencjaCtrl.XKop.dataUrodz;
            DateTime wybranyRok = new DateTime((int)rokNumeric.Value, 1, 1);

            if (urodziny > XKPConst.DataMinimalna)
            {

                int wiek = wybranyRok.Year - 1 - referencjaCtrl.XKop.dataUrodz.Year;

                if (referencjaCtrl.XKop.dataUrodz.Month == 1 &&
                 referencjaCtrl.XKop.dataUrodz.Day == 1)
                {
                    wiek++;
                }

                lblWiekNaPoczatkuRoku.Text = "Wiek na dzień " + wybranyRok.ToShortDateString() + " = " + wiek.ToString();
            }
            else
            {
                lblWiekNaPoczatkuRoku.Text = "Wiek na dzień " + wybranyRok.ToShortDateString() + " = (brak daty urodzenia)";
            }
            
        }

        /// <summary>
        /// Zmiana filtra bazowego: na podstawie bieżącej zakładki
        /// </summary>
        private void WarunkiPrezentacji()
        {           
            // Both grids share one binding source, so only the current tab's filter is active. The
            // grid's OriginalFilter is set to the same string. On any other tab nothing changes.
            if (tabGrid.SelectedTab == tabpageWnioski)
            {
                gridWnioski.OriginalFilter = filtrWnioski;
                bindingsource_XKOP_Table1.Filter = filtrWnioski;
            }
            else if (tabGrid.SelectedTab == tabpageWszystkieAbsencje)
            {
                gridAbsencje.OriginalFilter = filtrAbsencjeAll;
                bindingsource_XKOP_Table1.Filter = filtrAbsencjeAll;
            }
            else if (tabGrid.SelectedTab == tabpageWybranaAbsencja)
            {
                gridAbsencje.OriginalFilter = filtrAbsencje;
                bindingsource_XKOP_Table1.Filter = filtrAbsencje;
            }
        }

        /// <summary>
        /// Both buttons start disabled or hidden and stay so without a contract. Dopisz follows the
        /// NOWY or EDYCJA flag of the contract's kind. "Dopisz ponad limit" is shown only when
        /// adding is allowed, the remaining LimitDni is 0 or less (or no remaining limit is known),
        /// and the symbol's typSkPl is "W". With no symbol the cast yields null, the property
        /// access throws, and the catch leaves the button hidden.
        /// </summary>
        private void ButtonDopiszEnableDisable()
        {
            buttonDopisz.Enabled = false;
            buttonDopiszPonadLimit.Visible = false;

            if (wartosciBiezace.kpkupic == null) return;

            bool catUA = wartosciBiezace.kpkupic.typUmowy == TypUmowy.UmowaOPrace.Symbol;
            bool mozliwoscDopisania =
                (!catUA && (EKP_UCABS_EDYCJA || EKP_UCABS_NOWY)) ||
                (catUA && (EKP_UPABS_EDYCJA || EKP_UPABS_NOWY));

            buttonDopisz.Enabled = mozliwoscDopisania;

            //w przypadku gdy nie przekroczono limitu nie pokazujemy przycisku 
            try
            {
                bool limitPozostaly = true;
                if (refKPLimitAbsStan.LimitPozostaly != null)
                    limitPozostaly = refKPLimitAbsStan.LimitPozostaly.Value.LimitDni <= 0;

                // The single & binds tighter than &&, so this reads (mozliwoscDopisania &
                // limitPozostaly) && the typSkPl test.
                buttonDopiszPonadLimit.Visible =
                    mozliwoscDopisania &
                    limitPozostaly &&
                    ((XSlSkPl)absencjaProstySlownik.Wartosc).typSkPl == "W";
            }
            catch { }

        }

        /// <summary>
        /// Format handler of the binding of buttonAnuluj.Enabled to the Anulowanie column, so it
        /// runs whenever the current absence row is formatted. It sets Zmien and Usun as a side
        /// effect. A row counts as settled when either payroll components or sick-pay records
        /// report a last settled date for it. Anuluj needs a settled row, Usun needs an unsettled
        /// one, and Zmien ignores settlement. All three require the row not to be cancelled.
        /// </summary>
        private void ButtonAnulujUsunZmienEnableDisable(object sender, ConvertEventArgs cevent)
        {
            Type desiredType = cevent.DesiredType;
            Type valueType = cevent.Value.GetType();

            // Any value that is not a bool disables all three buttons and binds false.
            if (desiredType != typeof(bool) || valueType != typeof(bool))
            {
                buttonZmien.Enabled = buttonUsun.Enabled = buttonAnuluj.Enabled = false;
                cevent.Value = false;
                return;
            }

            var anulowana = false;
            bool.TryParse(cevent.Value.ToString(), out anulowana);

            var katUA = false;
            var mozliwoscEdycji = false;
            var mozliwoscUsuwania = false;
            var mozliwoscZmiany = false;
            var mozliwoscDruku = false;
            if (wartosciBiezace.kpkupic != null)
            {
                // Permissions are taken from the UPABS set for UmowaOPrace contracts and from the
                // UCABS set otherwise; EDYCJA grants change, delete and cancel.
                katUA = wartosciBiezace.kpkupic != null && wartosciBiezace.kpkupic.typUmowy == TypUmowy.UmowaOPrace.Symbol;

                mozliwoscEdycji = (katUA && EKP_UPABS_EDYCJA) || (!katUA && EKP_UCABS_EDYCJA);

                mozliwoscUsuwania = (katUA && EKP_UPABS_USUN) || (!katUA && EKP_UCABS_USUN);

                mozliwoscZmiany = (katUA && EKP_UPABS_ZMIEN) || (!katUA && EKP_UCABS_ZMIEN);

                mozliwoscDruku = katUA && EKP_UPABS_DRUK;

            }


            var absenca = WybranyWiersz;
            DateTime? minimalnaDataRozliczona = KPWyplatySkladniki.DajOstatniaDateRozliczonaDlaNrAbsencji(
                absenca.TypUmowy[0], absenca.NrEwid, absenca.NrAbsencji);

            DateTime? minimalnaDataRozliczonaChorobowo = KPZasChor.DajOstatniaDateRozliczonaDlaNrAbsencji(
                absenca.TypUmowy[0], absenca.NrEwid, absenca.NrAbsencji);

            DateTime? minimalnaDataRozliczonaWszystkim = Math2.Max(minimalnaDataRozliczona, minimalnaDataRozliczonaChorobowo, PorownywanieDatyNullEnum.TraktujNullJakoNajmniejsza);

            bool czyRozliczonaWszystkim = minimalnaDataRozliczona != null || minimalnaDataRozliczonaChorobowo != null;
            bool czyOstatnia = minimalnaDataRozliczonaWszystkim == absenca.DataDo;

            bool anulowanieMozliwe = (mozliwoscEdycji || mozliwoscZmiany) && !anulowana && czyRozliczonaWszystkim;
            buttonAnuluj.Enabled = anulowanieMozliwe;

            buttonUsun.Enabled = (mozliwoscEdycji || mozliwoscUsuwania) && !anulowana && !czyRozliczonaWszystkim;
            buttonZmien.Enabled = (mozliwoscEdycji || mozliwoscZmiany) && !anulowana;

            // This must equal the value assigned above, otherwise the binding would overwrite it (the button's
            // Enabled reads false while its panel is disabled: no symbol chosen yet, or a dialog open).
            cevent.Value = anulowanieMozliwe;
        }

        /// <summary>
        /// Clears the sort expressions set in InitDataBindings on both binding sources when the
        /// form closes.
        /// </summary>
        private void Okno_FormClosing(object sender, FormClosingEventArgs e)
        {
            bindingsourceXKOP.Sort = "";
            bindingsource_XKOP_Table1.Sort = "";
        }
        #endregion

        #region Inicjalizacja kontrolek, połączeń danych (filtry)
        /// <summary>
        /// ValueChanged is detached while the range and the start year are set, so the initial year
        /// does not start a selection refresh before the bindings exist. Maximum and Minimum come
        /// first; NumericUpDown throws when Value falls outside 1900–2100.
        /// </summary>
        private void InitControls()
        {
            Text = "Rejestrowanie absencji";

            nazwiskoTextBox.ReadOnly = true;
            imie1TextBox.ReadOnly = true;
            imie2TextBox.ReadOnly = true;
            bindingNavigator.Stretch = true;

            absencjaProstySlownik.CharacterCasing = CharacterCasing.Upper;
            absencjaProstySlownik.MaxLength = XKPConst.DlugoscSymboluSkladnikaXSlSkPl;
            absencjaProstySlownik.TylkoPoprawne = true;
            absencjaProstySlownik.Wymagane = false;
            // The symbol is entered in upper case, is limited to the dictionary's symbol length,
            // and only valid entries are accepted.
            absencjaProstySlownik.WyrejestrujKontrolke();

            rokNumeric.ValueChanged -= rokNumeric_ValueChanged;
            rokNumeric.Minimum = 1900;
            rokNumeric.Maximum = 2100;
            rokNumeric.Value = CntrlXOkresy.RokWgOkresFirmyDataBiez;
            rokNumeric.ValueChanged += rokNumeric_ValueChanged;

            tabGrid.SelectedTab = tabpageWybranaAbsencja;
            tabpageWszystkieAbsencje.Controls.Clear();

            gridAbsencje.Dock = DockStyle.Fill;
            gridAbsencje.ExtendLastCol = true;

            gridWnioski.Dock = DockStyle.Fill;
            // Only the fixed header rows merge; cells 4–5 of row 0 become one caption above the
            // two period columns.
            gridWnioski.AllowMerging = AllowMergingEnum.FixedOnly;
            gridWnioski.Rows[0].AllowMerging = true;
            CellRange range = gridWnioski.GetCellRange(0, 4, 0, 5);
            range.Data = "Okres nieobecności";

            tabpageWnioski.Controls.Clear();
            tabpageWnioski.Controls.Add(gridWnioski);

            warunkiumowyPanel.InicjowanieKomponentu(referencjaCtrl.RefCtrlKontekstowa.ZATRDataSet);
        }

        /// <summary>
        /// XKOP is sorted by NrEwid on both the DefaultView and the binding source, because
        /// DataView.Find searches on the sort key. The child source follows the relation with the
        /// newest DataOd first. Person fields bind to the base class's bindingsourceWybraneOsoby.
        /// The Anuluj binding's Format handler also sets Zmien and Usun.
        /// </summary>
        private void InitDataBindings()
        {
            bindingsourceXKOP.DataSource = dataset;
            bindingsourceXKOP.DataMember = "XKOP";
            dataset.XKOP.DefaultView.Sort = bindingsourceXKOP.Sort = dataset.XKOP.NrEwidColumn.ColumnName;

            bindingsource_XKOP_Table1.DataSource = bindingsourceXKOP;
            bindingsource_XKOP_Table1.DataMember = dataset.Relation_XKOP_KPAbsenc.RelationName;
            bindingsource_XKOP_Table1.Sort = dataset.KPAbsenc.DataOdColumn.ColumnName+" DESC";

            nrewidTextBox.DataBindings.Add(new Binding("Text", bindingsourceWybraneOsoby, wyborosobDataSet.XKOPWybraneOsobyforWYBOROSOB.NrEwidColumn.ColumnName));
            nazwiskoTextBox.DataBindings.Add(new Binding("Text", bindingsourceWybraneOsoby, wyborosobDataSet.XKOPWybraneOsobyforWYBOROSOB.NazwiskoColumn.ColumnName));
            imie1TextBox.DataBindings.Add(new Binding("Text", bindingsourceWybraneOsoby, wyborosobDataSet.XKOPWybraneOsobyforWYBOROSOB.Imie1Column.ColumnName));
            imie2TextBox.DataBindings.Add(new Binding("Text", bindingsourceWybraneOsoby, wyborosobDataSet.XKOPWybraneOsobyforWYBOROSOB.Imie2Column.ColumnName));

            gridAbsencje.SetDataBinding(bindingsource_XKOP_Table1, "");
            gridWnioski.SetDataBinding(bindingsource_XKOP_Table1, "");
            
            // Przyciski
            Binding butanu = new Binding("Enabled", bindingsource_XKOP_Table1, dataset.KPAbsenc.AnulowanieColumn.ColumnName);

            butanu.Format += new ConvertEventHandler(ButtonAnulujUsunZmienEnableDisable);

            buttonAnuluj.DataBindings.Clear();
            buttonAnuluj.DataBindings.Add(butanu);
        }
        #endregion

        #region Implementacja zabstrakcyjniętych / zdefiniowanych metod

        /// <summary>
        /// Reads the person, then picks the last Podstawowa contract in the selected year, falling
        /// back to Dodatkowa; the panel may receive null. The contract is chosen only here, since
        /// rokNumeric_ValueChanged does not call this method. The XKOP source is positioned on the
        /// person; DefaultView.Find returns -1 when the number is absent.
        /// </summary>
        public override void WczytanieDanychWybranejOsoby()
        {
            // Under Mono, EndInit of the shared binding source in InitializeComponent already raises CurrentChanged,
            // before the constructor has set the controller; OtworzOknoDoEdycji reads the person again.
            if (referencjaCtrl == null) return;
            SuspendLayout();

            base.WczytanieDanychWybranejOsoby();

            referencjaCtrl.WczytanieDanychWybranejOsobyDataSet();

            warunkiumowyPanel.RefXKOP = referencjaCtrl.XKop;
            int rok = Convert.ToInt32(rokNumeric.Value);
            KPKUPiC ostatniaUmowa = CtrlKPZATR.FindOstatniaUmowaOkres (
                referencjaCtrl.XKop.nrEwid, 
                TypUmowyOPrace.Podstawowa.Symbol.ToString (),
                XKPDate.PoczatekRoku(rok),
                XKPDate.KoniecRoku(rok),
                dataset.KPKUPiC
            );

            if (ostatniaUmowa == null)
            {
                ostatniaUmowa = CtrlKPZATR.FindOstatniaUmowaOkres(
                referencjaCtrl.XKop.nrEwid,
                TypUmowyOPrace.Dodatkowa.Symbol.ToString(),
                XKPDate.PoczatekRoku(rok),
                XKPDate.KoniecRoku(rok),
                dataset.KPKUPiC
                );
            }


            warunkiumowyPanel.SetOsobaUmowa(referencjaCtrl.XKop, ostatniaUmowa);

            // Positioning the parent source narrows bindingsource_XKOP_Table1 to this person's
            // absence rows.
            bindingsourceXKOP.Position = dataset.XKOP.DefaultView.Find(referencjaCtrl.WybranaOsoba.NrEwid);

            WarunkiSelekcji_Changed(this);

            ResumeLayout();
        }

        #endregion

        #region Właściwości klasy
        /// <summary>
        /// The current row, or null when there is none or it does not come from a table named
        /// KPABSENC (compared case-insensitively).
        /// </summary>
        private KPEKPDataSet.KPAbsencRow WybranyWiersz
        {
            get
            {
                KPEKPDataSet.KPAbsencRow drv = null;
                if (bindingsource_XKOP_Table1.Current != null)
                {
                    if (((DataRowView)bindingsource_XKOP_Table1.Current).Row.Table.TableName.ToUpper() == "KPABSENC")
                    {
                        drv = (KPEKPDataSet.KPAbsencRow)((DataRowView)bindingsource_XKOP_Table1.Current).Row;
                    }
                }
                return drv;
            }
        }
        #endregion

        #region Przekształcenia
        /// <summary>
        /// Pozyskanie wiersza z datasetu
        /// </summary>
        /// <returns>Obiekt służący do wykonania operacji</returns>
        private bool PrzeksztalcenieDoObiektuDziedzinowej()
        {
            // Checks that the active grid has a record (the Wnioski grid on that tab, gridAbsencje
            // on the other two), with a warning otherwise. It then converts the current row into a
            // KPAbsenc stored in wartosciBiezace.kpabsenc. That field is cleared first, so a
            // failed call leaves it null. It returns true only when conversion succeeds, and
            // Anuluj, Zmien and Usun stop or skip work on false.
            System.Data.DataRow drv = null;

            if (tabGrid.SelectedTab == tabpageWnioski)
            {
                if (gridWnioski._BiezacyRekordIndeks < 0)
                {
                    OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP015("REJESTR WNIOSKÓW"));
                    return false;
                }
            }
            else
            {
                if (gridAbsencje._BiezacyRekordIndeks < 0)
                {
                    OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP015("REJESTR ABSENCJI"));
                    return false;
                }
            }


            wartosciBiezace.kpabsenc = null;
            try
            {
                if (bindingsource_XKOP_Table1.Current == null) return false;

                drv = ((DataRowView)bindingsource_XKOP_Table1.Current).Row;

                if (drv == null) return false;
            }
            catch { return false; }

            try
            {
                wartosciBiezace.kpabsenc = KPAbsenc.DataRow2KPAbsenc(drv);
            }
            catch
            {
                if (tabGrid.SelectedTab == tabpageWnioski)
                    OknaDialogowe.ErrorSzablon(KomunikatyKP.KP.KP003("WNIOSEK O UDZIELENIE ABSENCJI"));
                else
                    OknaDialogowe.ErrorSzablon(KomunikatyKP.KP.KP003("ABSENCJA"));

                return false;
            }

            return true;
        }
        #endregion

        #region Zmiana stanu kontrolek machin stanowych

        /// <summary>
        /// Panels are enabled only when there is both a contract and a valid symbol. Print stays
        /// possible on "Wszystkie absencje" without them.
        /// </summary>
        private void KontrolkiEnableDisable()
        {
            if (wartosciBiezace.kpkupic != null && absencjaProstySlownik.Wartosc != null)
            {
                panelOpis.Enabled = panelPrzyciski.Enabled = true;
            }
            else
            {
                panelOpis.Enabled = panelPrzyciski.Enabled = false;

            }
            btnDrukuj.Enabled = panelPrzyciski.Enabled || tabGrid.SelectedTab == tabpageWszystkieAbsencje;
        }
        #endregion

        #region Metody odświeżenia informacji o limicie
        /// <summary>
        /// Without a contract, " " and "P" are sent as type and PodstDodat. Without a valid symbol,
        /// the state is reset instead of queried. Otherwise the group box loads and shows the limit
        /// and returns the new state kept in refKPLimitAbsStan.
        /// </summary>
        private void OdswiezInformacjeOLimicie ()
        {
            string typUmowy = " ";
            string podstDodat = "P";
            if (warunkiumowyPanel.RefWybranaOsobaUmowa != null && warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC != null)
            {
                typUmowy = warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC.typUmowy.ToString();
                podstDodat =warunkiumowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC.podstDodat.ToString();
            }

            var symbolAbsencji = absencjaProstySlownik.Wartosc as XSlSkPl;
            if (symbolAbsencji == null)
            {
                Zerowanie_LimitAbsStan();
                return;
            }
            refKPLimitAbsStan = groupboxKPLimitAbsStan.OdswiezInformacjeOLimicie(
                  WybranaOsoba.NrEwid, typUmowy, podstDodat,
                  symbolAbsencji.kodSkl, Convert.ToInt32(rokNumeric.Value), this.referencjaCtrl.RefCtrlKPZATR_LIMITYABS);
        }

        /// <summary>
        /// Static events can be raised off the UI thread, so the refresh is marshalled with Invoke.
        /// A disposed form is skipped. The Dopisz buttons are re-evaluated because they depend on
        /// the remaining limit.
        /// </summary>
        private void OdswiezInformacjeOLimicie_Handler(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() =>
                {
                    if (this.IsDisposed) return;
                    OdswiezInformacjeOLimicie();
                    ButtonDopiszEnableDisable();
                }));
            }
            else
            {
                if (this.IsDisposed) return;
                OdswiezInformacjeOLimicie();
                ButtonDopiszEnableDisable();
            }
        }

        /// <summary>
        /// Leaves LimitPozostaly null, which ButtonDopiszEnableDisable treats like an exhausted
        /// limit when deciding the "ponad limit" button.
        /// </summary>
        private void Zerowanie_LimitAbsStan ()
        {
            refKPLimitAbsStan.LimitPrzyslugujacy = null;
            refKPLimitAbsStan.LimitPozostaly = null;
            refKPLimitAbsStan.LimitWykorzystany = new KPLimitAbsencji();
            groupboxKPLimitAbsStan.UstawPusteKPLimitAbsStan();
        }
        #endregion

        #region Eventy

        #region Otwarcie / zamknięcie okna

        /// <summary>
        /// WczytanieDanychWybranejOsoby does not refilter while the window is hidden, so
        /// WarunkiSelekcji is called explicitly. Permissions are read after it, so on first opening
        /// the buttons set inside WarunkiSelekcji see the flags as they were before SetUprawnienia.
        /// </summary>
        public override void OtworzOknoDoEdycji(Form oknowywolujace)
        {
            // Wczytanie danych
            WczytanieDanychWybranejOsoby();
            TrybPracyOkna = TrybPracyOknaEnum.Modyfikacja;
            WarunkiSelekcji();
            SetUprawnienia();

            // Dołączanie menu - Przejście do menu okna które jest dołączane do okna głównego
            // bez tej metody nie zostanie załadowane.
            if (MainMenuStrip != null)
            {
                // Merges the calling window's menu into this one. AllowMerge is then set to false,
                // so later calls do not merge it again.
                if (MainMenuStrip.AllowMerge)
                    ToolStripManager.Merge(oknowywolujace.MainMenuStrip, MainMenuStrip);
                MainMenuStrip.AllowMerge = false;
            }

            // Sprawdzenie czy okno jest juz załadowane
            if (Visible) // Jeżeli okno jest juz załadowane, aktywuj je
            {
                Activate();
            }
            else // Jeżeli nie jest załadowane, wczytaj
            {
                Show(oknowywolujace);
            }
        }
        #endregion

        #region Zmiana wartości w słowniku absencji
        /// <summary>
        /// The grid row selection is cleared before refiltering. When the symbol control had focus,
        /// the caret is put back at the end of its text.
        /// </summary>
        private void absencjaProstySlownik_OnTextChange(object sender, EventArgs args)
        {
            Control a = toolStripContainer.ActiveControl;

            gridAbsencje.Row = -1;
            WarunkiSelekcji_Changed(sender);

            // Ustawienie kursora na końcu tekstu
            if (a == absencjaProstySlownik)
            {
                absencjaProstySlownik.SelectPoleTekstowe();
                absencjaProstySlownik.SelectPoleTekstowe(absencjaProstySlownik.Text.Length, 0);
            }
        }

        /// <summary>
        /// Na żądanie klikniete - wybór z listy wierszy o zadanym kryterium
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void absencjaProstySlownik_OnSzukajClick(object sender, EventArgs args)
        {
            // The dictionary help is opened for the accounting period that contains 1 January of
            // the selected year; without a controller or such a period, the user gets a message
            // instead. The chosen code is written into the symbol's Text.
            CtrlXSlSkPl ctrlXSlSkPl = referencjaCtrl.Ctrl_XSlSkPl;
            if (ctrlXSlSkPl == null) OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP001("SŁOWNIKA SYMBOLI ABSENCJI (SKŁADNIKÓW PŁAC)"));
            else
            {
                DateTime dzienWybRoku = new DateTime(Convert.ToInt32(rokNumeric.Value), 1, 1);
                OkresObrachKP okabs = ctrlXSlSkPl.OkresyObrachKP.WybierzOkresObrachNaDzien(dzienWybRoku);
                if (okabs == null) OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP037(dzienWybRoku));
                else
                {
                    XSlSkPl xs = ctrlXSlSkPl.WywolaniePomocAbsencje(okabs.IdOkresO, absencjaProstySlownik.Wartosc as XSlSkPl, this);
                    OknaModalne.Przywroc(); // okno absencji (nie okno wyboru pod nim) aktywne po dialogu pod Mono
                    if (xs != null) absencjaProstySlownik.Text = xs.kodSkl;
                }
            }
        }
        #endregion

        #region Obsługa button-ów
        /// <summary>
        /// The message states that the absence is already settled, because the binding enables
        /// Anuluj only for settled rows. The controller receives wartosciBiezace.kpabsenc.
        /// LadujStazAbsencje runs after a Yes even when cancelling failed, and its errors are
        /// ignored.
        /// </summary>
        private void Button_AnulujClick(object sender, EventArgs e)
        {

            if (!PrzeksztalcenieDoObiektuDziedzinowej()) return;

            
            DialogResult pole = MessageBox.Show("Absencja już rozliczona w liście płac. Czy na pewno chcesz anulować?", "Anulowanie absencji", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (pole == DialogResult.Yes)
            {

                try
                {

                ICntrlAbsencje cntrlKPAbsenc;

                cntrlKPAbsenc = Infra.Testy.IoC.DajObiekt<ICntrlAbsencje>();

                KPAbsenc absencja = cntrlKPAbsenc.DajWierszAbsencji(wartosciBiezace.kpabsenc.nrEwid.Value, KPEnumParser.DajTypUmowy(wartosciBiezace.kpabsenc.typUmowy.Value.ToString()), wartosciBiezace.kpabsenc.nrAbsencji.Value);

                referencjaCtrl.Wywolanie_Anuluj(this, wartosciBiezace.kpabsenc);

                }
                catch (Exception ex)
                {
                    OknaDialogowe.ErrorSzablon(KomunikatyXINFRA.XKP.XKP030("ANULOWANIE ZAPISU ABSENCJI"), "Anulowanie absencji", ex);
                }

                try
                {
                    LadujStazAbsencje(absencjaProstySlownik.Text);
                }
                catch { }

            }
        }



        /// <summary>
        /// The last argument false marks a normal addition; buttonDopiszPonadLimit_Click passes
        /// true. LadujStazAbsencje runs whether or not adding succeeded.
        /// </summary>
        private void Button_DopiszClick(object sender, EventArgs e)
        {

            #region Obsługa błędów

            try
            {
                referencjaCtrl.Wywolanie_Dopisz(this, Convert.ToInt32(rokNumeric.Value), absencjaProstySlownik.Text, refKPLimitAbsStan, wartosciBiezace.kpkupic, false);
                OknaModalne.Przywroc(); // okno absencji (nie okno wyboru pod nim) aktywne po dialogu pod Mono
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Wystąpił błąd przy dopisywaniu absencji: " + ex.Message, "Dopisywanie absencji", ex);
            }
            try
            {
                LadujStazAbsencje(absencjaProstySlownik.Text);
            }
            catch { }
            #endregion

        }

        /// <summary>
        /// Only absences starting in the selected year can be changed; for example, a row starting
        /// in 2023 while 2024 is selected gives a warning and returns before LadujStazAbsencje.
        /// When no row converts, the method still reaches LadujStazAbsencje.
        /// </summary>
        private void Button_ZmienClick(object sender, EventArgs e)
        {
            #region Obsługa błędów

            try
            {
                if (PrzeksztalcenieDoObiektuDziedzinowej())
                {
                    // Sprawdzenie czy absencja jest ze zmienionego okresu
                    if (wartosciBiezace.kpabsenc.dataOd.Value.Year != (int)rokNumeric.Value)
                    {
                        MessageBox.Show("Można zmieniać absencje tylko z wybranego roku. Aby kontynuowac zmień rok.", "Modyfikacja absencji", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    referencjaCtrl.Wywolanie_Zmien(this, Convert.ToInt32(rokNumeric.Value), wartosciBiezace.kpabsenc, refKPLimitAbsStan, wartosciBiezace.kpkupic);
                    OknaModalne.Przywroc(); // okno absencji (nie okno wyboru pod nim) aktywne po dialogu pod Mono
                }
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Wystąpił błąd przy zmianie absencji: " + ex.Message, "Zmiana absencji", ex);
            }
            #endregion

            try
            {
                LadujStazAbsencje(absencjaProstySlownik.Text);
            }
            catch { }

        }

        /// <summary>
        /// Refuses rows outside the selected year and asks for confirmation. It then loads the
        /// KPAbsenc through the IoC-provided ICntrlAbsencje and passes it to Wywolanie_Usun.
        /// </summary>
        private void Button_UsunClick(object sender, EventArgs e)
        {
            if (!PrzeksztalcenieDoObiektuDziedzinowej()) return;

            // Sprawdzenie czy absencja jest ze zmienionego okresu
            if (wartosciBiezace.kpabsenc.dataOd.Value.Year != (int)rokNumeric.Value)
            {
                MessageBox.Show("Można usunąć absencje tylko z wybranego roku. Aby kontynuowac zmień rok.", "Usuwanie absencji", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Wychwycenie odpowiedzi
            if (OknaDialogowe.QuestionSzablon("Czy usunąć wskazany okres absencji ?") != DialogResult.Yes) return;

            var wybranaAbsencja = WybranyWiersz;
            // Read before Wywolanie_Usun, while the row is still current; the symbol text is used
            // when no KPAbsenc row is selected.
            string kodUsuwanej = wybranaAbsencja != null ? wybranaAbsencja.KodAbsencji : absencjaProstySlownik.Text;

            #region Obsługa błędów

            try
            {
                ICntrlAbsencje cntrlKPAbsenc;

                cntrlKPAbsenc = Infra.Testy.IoC.DajObiekt<ICntrlAbsencje>();

                KPAbsenc absencja = cntrlKPAbsenc.DajWierszAbsencji(wartosciBiezace.kpabsenc.nrEwid.Value, KPEnumParser.DajTypUmowy(wartosciBiezace.kpabsenc.typUmowy.Value.ToString()), wartosciBiezace.kpabsenc.nrAbsencji.Value);

                referencjaCtrl.Wywolanie_Usun(this, absencja);
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Wystąpił błąd przy usuwaniu absencji: " + ex.Message, "Usuwanie absencji", ex);
            }

            try
            {
                LadujStazAbsencje(kodUsuwanej);
            }
            catch { }
            #endregion
        }

        private void btnPlanUrlopu_Click(object sender, EventArgs e)
        {
            referencjaCtrl.RefCtrlKPEKP.WywolanieKPEKP_PLANURLOPU(this);
        }


        /// <summary>
        /// Fills the status strip with the current row's DataCzas and operator description, or
        /// "(brak)" when no absence row is current.
        /// </summary>
        void bindingsource_XKOP_Table1_CurrentChanged(object sender, EventArgs e)
        {
            var absencja = WybranyWiersz;
            if (absencja != null)
            {
                statusDataAktualizacji.Text = absencja.DataCzas.ToShortDateString();
                statusOperator.Text = uprawnienia.DajOpisUzytkownika(absencja.Oper);
            }
            else
            {
                statusDataAktualizacji.Text = "(brak)";
                statusOperator.Text = "(brak)";
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Fills the status strip once for the row that is current when the form first appears.
        /// </summary>
        private void KPEKP_ABSENC_Shown(object sender, EventArgs e)
        {
            bindingsource_XKOP_Table1_CurrentChanged(bindingsource_XKOP_Table1, EventArgs.Empty);
        }

        /// <summary>
        /// The absence code is sent only outside "Wszystkie absencje" and only for a valid symbol;
        /// otherwise an empty code is passed. The work happens in the KPEKP_Absencje_Druk
        /// constructor call. Errors from it or from parsing nrewidTextBox.Text as int are shown as
        /// a print error.
        /// </summary>
        private void btnDrukuj_Click(object sender, EventArgs e)
        {
            try
            {

                string kodAbsencji = "";
                if (tabGrid.SelectedTab != tabpageWszystkieAbsencje)
                    if (absencjaProstySlownik.Wartosc != null)
                        kodAbsencji = absencjaProstySlownik.Wartosc.I_DajKlucz();

                var dane = new KPEKP_Absencje_Druk(
                         uprawnienia, 
                         WybranaOsoba.SymbolXNagObEw, 
                         Convert.ToInt32(nrewidTextBox.Text), 
                         Convert.ToInt32(rokNumeric.Value), 
                         referencjaCtrl.XKop.nazwisko + " " + referencjaCtrl.XKop.imie1, 
                         kodAbsencji,
                         this);
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Wystąpił błąd przy tworzeniu wydruku.", "Błąd!", ex);
            }
        }

        /// <summary>
        /// Same path as Button_DopiszClick, but with true for adding beyond the limit.
        /// </summary>
        private void buttonDopiszPonadLimit_Click(object sender, EventArgs e)
        {
            #region Obsługa błędów

            try
            {
                referencjaCtrl.Wywolanie_Dopisz(this, Convert.ToInt32(rokNumeric.Value), absencjaProstySlownik.Text, refKPLimitAbsStan, wartosciBiezace.kpkupic, true);
                OknaModalne.Przywroc(); // okno absencji (nie okno wyboru pod nim) aktywne po dialogu pod Mono
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Wystąpił błąd przy dopisywaniu absencji: " + ex.Message, "Dopisywanie absencji", ex);
            }
            #endregion

            try
            {
                LadujStazAbsencje(absencjaProstySlownik.Text);
            }
            catch { }
        }

        /// <summary>
        /// Disposes the designer container, which owns the binding sources and the tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Both grids have 2 fixed rows, and gridAbsencje's ColumnInfo from
        /// resources must keep the column indexes used by grid_OwnerDrawCell.
        /// bindingsourceWybraneOsoby's EndInit here runs before the constructor sets
        /// referencjaCtrl.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KPEKP_ABSENC));
            this.bindingsource_Table1_Table2 = new System.Windows.Forms.BindingSource(this.components);
            this.bindingsource_XKOP_Table1 = new System.Windows.Forms.BindingSource(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.bindingsourceXKOP = new System.Windows.Forms.BindingSource(this.components);
            this.filterCheckBox = new Infra.Formy.FilterCheckBox();
            this.panelPrzyciski = new System.Windows.Forms.Panel();
            this.buttonDopiszPonadLimit = new System.Windows.Forms.Button();
            this.buttonAnuluj = new System.Windows.Forms.Button();
            this.btnPlanUrlopu = new System.Windows.Forms.Button();
            this.buttonUsun = new System.Windows.Forms.Button();
            this.buttonZmien = new System.Windows.Forms.Button();
            this.buttonDopisz = new System.Windows.Forms.Button();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusDataAktualizacjiOpis = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusDataAktualizacji = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusOperatorOpis = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusOperator = new System.Windows.Forms.ToolStripStatusLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.dataset = new KPEKPDataSet();
            this.panelOpisUmowy = new System.Windows.Forms.Panel();
            this.groupboxUmowa = new System.Windows.Forms.GroupBox();
            this.warunkiumowyPanel = new Infra.KP.Komponent.KPZATR.WarunkiUmowyPanel();
            this.panelOpis = new System.Windows.Forms.Panel();
            this.groupboxKPLimitAbsStan = new Infra.KP.Komponent.KPZATR.KPLimitAbsStanGroupBox();
            this.panelSelekcja = new System.Windows.Forms.Panel();
            this.lblWiekNaPoczatkuRoku = new System.Windows.Forms.Label();
            this.absencjaProstySlownik = new Infra.Formy.ProstySlownikKontrolka();
            this.labelSymbolAbsencji = new System.Windows.Forms.Label();
            this.rokNumeric = new System.Windows.Forms.NumericUpDown();
            this.labelRok = new System.Windows.Forms.Label();
            this.tabGrid = new System.Windows.Forms.TabControl();
            this.tabpageWybranaAbsencja = new System.Windows.Forms.TabPage();
            this.gridWnioski = new Infra.Formy.InfraFlexGrid();
            this.gridAbsencje = new Infra.Formy.InfraFlexGrid();
            this.tabpageWnioski = new System.Windows.Forms.TabPage();
            this.tabpageWszystkieAbsencje = new System.Windows.Forms.TabPage();
            this.button1 = new System.Windows.Forms.Button();
            this.umowaZakonczonaLabel = new System.Windows.Forms.Label();
            this.panelDrukuj = new System.Windows.Forms.Panel();
            this.btnDrukuj = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtKomorka = new System.Windows.Forms.TextBox();
            this.txtStanow = new System.Windows.Forms.TextBox();
            this.txtEtat = new System.Windows.Forms.TextBox();
            this.groupNazwiskoImiona.SuspendLayout();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.panelNazwiskoImiona.SuspendLayout();
            this.panelFormularz.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceWybraneOsoby)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsource_Table1_Table2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsource_XKOP_Table1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceXKOP)).BeginInit();
            this.panelPrzyciski.SuspendLayout();
            this.statusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataset)).BeginInit();
            this.panelOpisUmowy.SuspendLayout();
            this.groupboxUmowa.SuspendLayout();
            this.panelOpis.SuspendLayout();
            this.panelSelekcja.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rokNumeric)).BeginInit();
            this.tabGrid.SuspendLayout();
            this.tabpageWybranaAbsencja.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridWnioski)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAbsencje)).BeginInit();
            this.panelDrukuj.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupNazwiskoImiona
            // 
            this.groupNazwiskoImiona.Controls.Add(this.txtEtat);
            this.groupNazwiskoImiona.Controls.Add(this.txtStanow);
            this.groupNazwiskoImiona.Controls.Add(this.txtKomorka);
            this.groupNazwiskoImiona.Controls.Add(this.label4);
            this.groupNazwiskoImiona.Controls.Add(this.label3);
            this.groupNazwiskoImiona.Controls.Add(this.label2);
            this.groupNazwiskoImiona.Controls.Add(this.umowaZakonczonaLabel);
            this.groupNazwiskoImiona.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupNazwiskoImiona.Size = new System.Drawing.Size(725, 103);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.txtNrAkt, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.labelNazwisko, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.umowaZakonczonaLabel, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.labelImiona, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.labelNrEwid, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.nrewidTextBox, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.nazwiskoTextBox, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.imie1TextBox, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.imie2TextBox, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.label2, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.label3, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.label4, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.txtKomorka, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.txtStanow, 0);
            this.groupNazwiskoImiona.Controls.SetChildIndex(this.txtEtat, 0);
            // 
            // toolStripContainer
            // 
            this.toolStripContainer.BottomToolStripPanelVisible = true;
            this.toolStripContainer.ContentPanel.Controls.Add(this.statusStrip);
            this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(725, 594);
            this.toolStripContainer.LeftToolStripPanelVisible = true;
            this.toolStripContainer.RightToolStripPanelVisible = true;
            this.toolStripContainer.Size = new System.Drawing.Size(725, 644);
            this.toolStripContainer.TopToolStripPanelVisible = true;
            // 
            // panelNazwiskoImiona
            // 
            this.panelNazwiskoImiona.Size = new System.Drawing.Size(725, 103);
            // 
            // panelFormularz
            // 
            this.panelFormularz.Controls.Add(this.tabGrid);
            this.panelFormularz.Controls.Add(this.panelDrukuj);
            this.panelFormularz.Controls.Add(this.panelOpis);
            this.panelFormularz.Controls.Add(this.panelSelekcja);
            this.panelFormularz.Controls.Add(this.panelOpisUmowy);
            this.panelFormularz.Controls.Add(this.panelPrzyciski);
            this.panelFormularz.Location = new System.Drawing.Point(0, 103);
            this.panelFormularz.Size = new System.Drawing.Size(725, 469);
            this.panelFormularz.Controls.SetChildIndex(this.panelPrzyciski, 0);
            this.panelFormularz.Controls.SetChildIndex(this.infraFormExtender, 0);
            this.panelFormularz.Controls.SetChildIndex(this.panelOpisUmowy, 0);
            this.panelFormularz.Controls.SetChildIndex(this.panelSelekcja, 0);
            this.panelFormularz.Controls.SetChildIndex(this.panelOpis, 0);
            this.panelFormularz.Controls.SetChildIndex(this.panelDrukuj, 0);
            this.panelFormularz.Controls.SetChildIndex(this.tabGrid, 0);
            // 
            // bindingsource_XKOP_Table1
            // 
            this.bindingsource_XKOP_Table1.CurrentChanged += new System.EventHandler(this.bindingsource_XKOP_Table1_CurrentChanged);
            // 
            // filterCheckBox
            // 
            this.filterCheckBox.AutoSize = true;
            this.filterCheckBox.Grid = null;
            this.filterCheckBox.Location = new System.Drawing.Point(16, 13);
            this.filterCheckBox.Name = "filterCheckBox";
            this.filterCheckBox.Size = new System.Drawing.Size(110, 17);
            this.filterCheckBox.TabIndex = 0;
            this.filterCheckBox.TabStop = false;
            this.filterCheckBox.Text = "włącz/wyłącz filtr";
            this.filterCheckBox.UseVisualStyleBackColor = true;
            // 
            // panelPrzyciski
            // 
            this.panelPrzyciski.Controls.Add(this.buttonDopiszPonadLimit);
            this.panelPrzyciski.Controls.Add(this.buttonAnuluj);
            this.panelPrzyciski.Controls.Add(this.btnPlanUrlopu);
            this.panelPrzyciski.Controls.Add(this.buttonUsun);
            this.panelPrzyciski.Controls.Add(this.buttonZmien);
            this.panelPrzyciski.Controls.Add(this.buttonDopisz);
            this.panelPrzyciski.Controls.Add(this.filterCheckBox);
            this.panelPrzyciski.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelPrzyciski.Location = new System.Drawing.Point(0, 428);
            this.panelPrzyciski.Name = "panelPrzyciski";
            this.panelPrzyciski.Size = new System.Drawing.Size(725, 41);
            this.panelPrzyciski.TabIndex = 1;
            // 
            // buttonDopiszPonadLimit
            // 
            this.buttonDopiszPonadLimit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDopiszPonadLimit.Image = global::Infra.KP.Properties.Resources.Dopisywanie;
            this.buttonDopiszPonadLimit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDopiszPonadLimit.Location = new System.Drawing.Point(125, 9);
            this.buttonDopiszPonadLimit.Name = "buttonDopiszPonadLimit";
            this.buttonDopiszPonadLimit.Size = new System.Drawing.Size(122, 23);
            this.buttonDopiszPonadLimit.TabIndex = 8;
            this.buttonDopiszPonadLimit.Text = "Dopisz ponad &limit";
            this.buttonDopiszPonadLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDopiszPonadLimit.UseVisualStyleBackColor = true;
            this.buttonDopiszPonadLimit.Visible = false;
            // 
            // buttonAnuluj
            // 
            this.buttonAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAnuluj.Image = global::Infra.KP.Properties.Resources.button_Anuluj;
            this.buttonAnuluj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAnuluj.Location = new System.Drawing.Point(602, 9);
            this.buttonAnuluj.Name = "buttonAnuluj";
            this.buttonAnuluj.Size = new System.Drawing.Size(111, 23);
            this.buttonAnuluj.TabIndex = 7;
            this.buttonAnuluj.Text = "&Anuluj absencję";
            this.buttonAnuluj.UseVisualStyleBackColor = true;
            // 
            // btnPlanUrlopu
            // 
            this.btnPlanUrlopu.Image = global::Infra.KP.Properties.Resources.plan;
            this.btnPlanUrlopu.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPlanUrlopu.Location = new System.Drawing.Point(253, 9);
            this.btnPlanUrlopu.Name = "btnPlanUrlopu";
            this.btnPlanUrlopu.Size = new System.Drawing.Size(100, 23);
            this.btnPlanUrlopu.TabIndex = 3;
            this.btnPlanUrlopu.Text = "&Plan urlopu";
            this.btnPlanUrlopu.UseVisualStyleBackColor = true;
            this.btnPlanUrlopu.Visible = false;
            this.btnPlanUrlopu.Click += new System.EventHandler(this.btnPlanUrlopu_Click);
            // 
            // buttonUsun
            // 
            this.buttonUsun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUsun.Image = global::Infra.KP.Properties.Resources.Usuwanie;
            this.buttonUsun.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonUsun.Location = new System.Drawing.Point(521, 9);
            this.buttonUsun.Name = "buttonUsun";
            this.buttonUsun.Size = new System.Drawing.Size(75, 23);
            this.buttonUsun.TabIndex = 6;
            this.buttonUsun.Text = "&Usuń";
            this.buttonUsun.UseVisualStyleBackColor = true;
            // 
            // buttonZmien
            // 
            this.buttonZmien.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonZmien.Image = global::Infra.KP.Properties.Resources.Modyfikacja;
            this.buttonZmien.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonZmien.Location = new System.Drawing.Point(440, 9);
            this.buttonZmien.Name = "buttonZmien";
            this.buttonZmien.Size = new System.Drawing.Size(75, 23);
            this.buttonZmien.TabIndex = 5;
            this.buttonZmien.Text = "&Zmień";
            this.buttonZmien.UseVisualStyleBackColor = true;
            // 
            // buttonDopisz
            // 
            this.buttonDopisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDopisz.Image = global::Infra.KP.Properties.Resources.Dopisywanie;
            this.buttonDopisz.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDopisz.Location = new System.Drawing.Point(359, 9);
            this.buttonDopisz.Name = "buttonDopisz";
            this.buttonDopisz.Size = new System.Drawing.Size(75, 23);
            this.buttonDopisz.TabIndex = 4;
            this.buttonDopisz.Text = "&Dopisz";
            this.buttonDopisz.UseVisualStyleBackColor = true;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusDataAktualizacjiOpis,
            this.statusDataAktualizacji,
            this.statusOperatorOpis,
            this.statusOperator});
            this.statusStrip.Location = new System.Drawing.Point(0, 572);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(725, 22);
            this.statusStrip.TabIndex = 5;
            this.statusStrip.Text = "statusStrip";
            // 
            // statusDataAktualizacjiOpis
            // 
            this.statusDataAktualizacjiOpis.Name = "statusDataAktualizacjiOpis";
            this.statusDataAktualizacjiOpis.Size = new System.Drawing.Size(143, 17);
            this.statusDataAktualizacjiOpis.Text = "Data ostatniej aktualizacji:";
            // 
            // statusDataAktualizacji
            // 
            this.statusDataAktualizacji.Name = "statusDataAktualizacji";
            this.statusDataAktualizacji.Size = new System.Drawing.Size(122, 17);
            this.statusDataAktualizacji.Text = "statusDataAktualizacji";
            // 
            // statusOperatorOpis
            // 
            this.statusOperatorOpis.Name = "statusOperatorOpis";
            this.statusOperatorOpis.Size = new System.Drawing.Size(72, 17);
            this.statusOperatorOpis.Text = "Wprowadził:";
            // 
            // statusOperator
            // 
            this.statusOperator.Name = "statusOperator";
            this.statusOperator.Size = new System.Drawing.Size(85, 17);
            this.statusOperator.Text = "statusOperator";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(77, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(22, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "rok";
            // 
            // dataset
            // 
            this.dataset.DataSetName = "KPEKPDataSet";
            this.dataset.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // panelOpisUmowy
            // 
            this.panelOpisUmowy.Controls.Add(this.groupboxUmowa);
            this.panelOpisUmowy.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelOpisUmowy.Location = new System.Drawing.Point(0, 0);
            this.panelOpisUmowy.Name = "panelOpisUmowy";
            this.panelOpisUmowy.Size = new System.Drawing.Size(725, 62);
            this.panelOpisUmowy.TabIndex = 10;
            // 
            // groupboxUmowa
            // 
            this.groupboxUmowa.Controls.Add(this.warunkiumowyPanel);
            this.groupboxUmowa.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupboxUmowa.Location = new System.Drawing.Point(0, 0);
            this.groupboxUmowa.Name = "groupboxUmowa";
            this.groupboxUmowa.Size = new System.Drawing.Size(725, 62);
            this.groupboxUmowa.TabIndex = 1;
            this.groupboxUmowa.TabStop = false;
            this.groupboxUmowa.Text = "Wybrana umowa";
            // 
            // warunkiumowyPanel
            // 
            this.warunkiumowyPanel.AllowMessage_NieWskazanoUmowy = true;
            this.warunkiumowyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.warunkiumowyPanel.Location = new System.Drawing.Point(3, 16);
            this.warunkiumowyPanel.Name = "warunkiumowyPanel";
            this.warunkiumowyPanel.Size = new System.Drawing.Size(719, 43);
            this.warunkiumowyPanel.TabIndex = 0;
            // 
            // panelOpis
            // 
            this.panelOpis.Controls.Add(this.groupboxKPLimitAbsStan);
            this.panelOpis.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelOpis.Location = new System.Drawing.Point(0, 111);
            this.panelOpis.Name = "panelOpis";
            this.panelOpis.Size = new System.Drawing.Size(725, 102);
            this.panelOpis.TabIndex = 13;
            // 
            // groupboxKPLimitAbsStan
            // 
            this.groupboxKPLimitAbsStan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupboxKPLimitAbsStan.Location = new System.Drawing.Point(0, 0);
            this.groupboxKPLimitAbsStan.Name = "groupboxKPLimitAbsStan";
            this.groupboxKPLimitAbsStan.Size = new System.Drawing.Size(725, 102);
            this.groupboxKPLimitAbsStan.TabIndex = 0;
            // 
            // panelSelekcja
            // 
            this.panelSelekcja.Controls.Add(this.lblWiekNaPoczatkuRoku);
            this.panelSelekcja.Controls.Add(this.absencjaProstySlownik);
            this.panelSelekcja.Controls.Add(this.labelSymbolAbsencji);
            this.panelSelekcja.Controls.Add(this.rokNumeric);
            this.panelSelekcja.Controls.Add(this.labelRok);
            this.panelSelekcja.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSelekcja.Location = new System.Drawing.Point(0, 62);
            this.panelSelekcja.Name = "panelSelekcja";
            this.panelSelekcja.Size = new System.Drawing.Size(725, 49);
            this.panelSelekcja.TabIndex = 12;
            // 
            // lblWiekNaPoczatkuRoku
            // 
            this.lblWiekNaPoczatkuRoku.AutoSize = true;
            this.lblWiekNaPoczatkuRoku.Location = new System.Drawing.Point(47, 29);
            this.lblWiekNaPoczatkuRoku.Name = "lblWiekNaPoczatkuRoku";
            this.lblWiekNaPoczatkuRoku.Size = new System.Drawing.Size(118, 13);
            this.lblWiekNaPoczatkuRoku.TabIndex = 5;
            this.lblWiekNaPoczatkuRoku.Text = "Wiek na dzień {0} = {1}";
            // 
            // absencjaProstySlownik
            // 
            this.absencjaProstySlownik._MaskaInfra = false;
            this.absencjaProstySlownik.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.absencjaProstySlownik.CzlonPo = "";
            this.absencjaProstySlownik.CzlonPrzed = "";
            this.absencjaProstySlownik.EditMask = null;
            this.absencjaProstySlownik.EditorBackColor = System.Drawing.SystemColors.Window;
            this.absencjaProstySlownik.KlasaDziedzinowa = "Infra.XInfra.XSlSkPl";
            this.absencjaProstySlownik.Location = new System.Drawing.Point(219, 5);
            this.absencjaProstySlownik.MaxLength = 8;
            this.absencjaProstySlownik.Name = "absencjaProstySlownik";
            this.absencjaProstySlownik.NullText = null;
            this.absencjaProstySlownik.PlikDLL = "xinfra.dll";
            this.absencjaProstySlownik.Size = new System.Drawing.Size(471, 20);
            this.absencjaProstySlownik.StosunekDlugosci = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.absencjaProstySlownik.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
            this.absencjaProstySlownik.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.absencjaProstySlownik.TabIndex = 4;
            this.absencjaProstySlownik.TylkoPoprawne = false;
            this.absencjaProstySlownik.Wartosc = null;
            this.absencjaProstySlownik.Wymagane = false;
            // 
            // labelSymbolAbsencji
            // 
            this.labelSymbolAbsencji.AutoSize = true;
            this.labelSymbolAbsencji.Location = new System.Drawing.Point(132, 7);
            this.labelSymbolAbsencji.Name = "labelSymbolAbsencji";
            this.labelSymbolAbsencji.Size = new System.Drawing.Size(86, 13);
            this.labelSymbolAbsencji.TabIndex = 3;
            this.labelSymbolAbsencji.Text = "Symbol absencji:";
            // 
            // rokNumeric
            // 
            this.rokNumeric.Location = new System.Drawing.Point(50, 5);
            this.rokNumeric.Name = "rokNumeric";
            this.rokNumeric.Size = new System.Drawing.Size(76, 20);
            this.rokNumeric.TabIndex = 2;
            // 
            // labelRok
            // 
            this.labelRok.AutoSize = true;
            this.labelRok.Location = new System.Drawing.Point(13, 7);
            this.labelRok.Name = "labelRok";
            this.labelRok.Size = new System.Drawing.Size(30, 13);
            this.labelRok.TabIndex = 1;
            this.labelRok.Text = "Rok:";
            // 
            // tabGrid
            // 
            this.tabGrid.Controls.Add(this.tabpageWybranaAbsencja);
            this.tabGrid.Controls.Add(this.tabpageWnioski);
            this.tabGrid.Controls.Add(this.tabpageWszystkieAbsencje);
            this.tabGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabGrid.Location = new System.Drawing.Point(0, 213);
            this.tabGrid.Name = "tabGrid";
            this.tabGrid.SelectedIndex = 0;
            this.tabGrid.Size = new System.Drawing.Size(725, 183);
            this.tabGrid.TabIndex = 14;
            // 
            // tabpageWybranaAbsencja
            // 
            this.tabpageWybranaAbsencja.Controls.Add(this.gridWnioski);
            this.tabpageWybranaAbsencja.Controls.Add(this.gridAbsencje);
            this.tabpageWybranaAbsencja.Location = new System.Drawing.Point(4, 22);
            this.tabpageWybranaAbsencja.Name = "tabpageWybranaAbsencja";
            this.tabpageWybranaAbsencja.Padding = new System.Windows.Forms.Padding(3);
            this.tabpageWybranaAbsencja.Size = new System.Drawing.Size(717, 157);
            this.tabpageWybranaAbsencja.TabIndex = 0;
            this.tabpageWybranaAbsencja.Text = "Wybrana absencja";
            this.tabpageWybranaAbsencja.UseVisualStyleBackColor = true;
            // 
            // gridWnioski
            // 
            this.gridWnioski.AllowEditing = true;
            this.gridWnioski.AutoSearchDelay = 5D;
            this.gridWnioski.ColumnInfo = resources.GetString("gridWnioski.ColumnInfo");
            this.gridWnioski.ExtendLastCol = false;
            this.gridWnioski.FiltrIgnorujKolumne = null;
            this.gridWnioski.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gridWnioski.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.gridWnioski.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.gridWnioski.Location = new System.Drawing.Point(3, 79);
            this.gridWnioski.Name = "gridWnioski";
            this.gridWnioski.OriginalFilter = "";
            this.gridWnioski.Rows.Count = 14;
            this.gridWnioski.Rows.DefaultSize = 17;
            this.gridWnioski.Rows.Fixed = 2;
            this.gridWnioski.Size = new System.Drawing.Size(683, 69);
            this.gridWnioski.StyleInfo = resources.GetString("gridWnioski.StyleInfo");
            this.gridWnioski.TabIndex = 9;
            // 
            // gridAbsencje
            // 
            this.gridAbsencje.AllowEditing = true;
            this.gridAbsencje.AutoSearchDelay = 5D;
            this.gridAbsencje.ColumnInfo = resources.GetString("gridAbsencje.ColumnInfo");
            this.gridAbsencje.FiltrIgnorujKolumne = null;
            this.gridAbsencje.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gridAbsencje.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.gridAbsencje.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.gridAbsencje.Location = new System.Drawing.Point(3, 3);
            this.gridAbsencje.Name = "gridAbsencje";
            this.gridAbsencje.OriginalFilter = "";
            this.gridAbsencje.Rows.DefaultSize = 17;
            this.gridAbsencje.Rows.Fixed = 2;
            this.gridAbsencje.Size = new System.Drawing.Size(683, 69);
            this.gridAbsencje.StyleInfo = resources.GetString("gridAbsencje.StyleInfo");
            this.gridAbsencje.TabIndex = 8;
            // 
            // tabpageWnioski
            // 
            this.tabpageWnioski.Location = new System.Drawing.Point(4, 22);
            this.tabpageWnioski.Name = "tabpageWnioski";
            this.tabpageWnioski.Padding = new System.Windows.Forms.Padding(3);
            this.tabpageWnioski.Size = new System.Drawing.Size(524, 0);
            this.tabpageWnioski.TabIndex = 1;
            this.tabpageWnioski.Text = "Wnioski";
            this.tabpageWnioski.UseVisualStyleBackColor = true;
            // 
            // tabpageWszystkieAbsencje
            // 
            this.tabpageWszystkieAbsencje.Location = new System.Drawing.Point(4, 22);
            this.tabpageWszystkieAbsencje.Name = "tabpageWszystkieAbsencje";
            this.tabpageWszystkieAbsencje.Padding = new System.Windows.Forms.Padding(3);
            this.tabpageWszystkieAbsencje.Size = new System.Drawing.Size(524, 0);
            this.tabpageWszystkieAbsencje.TabIndex = 2;
            this.tabpageWszystkieAbsencje.Text = "Wszystkie absencje";
            this.tabpageWszystkieAbsencje.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(618, 9);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "&Zmień";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // umowaZakonczonaLabel
            // 
            this.umowaZakonczonaLabel.AutoSize = true;
            this.umowaZakonczonaLabel.BackColor = System.Drawing.Color.Coral;
            this.umowaZakonczonaLabel.Location = new System.Drawing.Point(106, 5);
            this.umowaZakonczonaLabel.Name = "umowaZakonczonaLabel";
            this.umowaZakonczonaLabel.Size = new System.Drawing.Size(204, 13);
            this.umowaZakonczonaLabel.TabIndex = 15;
            this.umowaZakonczonaLabel.Text = "Umowa przeterminowana lub zakończona";
            this.umowaZakonczonaLabel.Visible = false;
            // 
            // panelDrukuj
            // 
            this.panelDrukuj.Controls.Add(this.btnDrukuj);
            this.panelDrukuj.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelDrukuj.Location = new System.Drawing.Point(0, 396);
            this.panelDrukuj.Name = "panelDrukuj";
            this.panelDrukuj.Size = new System.Drawing.Size(725, 32);
            this.panelDrukuj.TabIndex = 15;
            // 
            // btnDrukuj
            // 
            this.btnDrukuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDrukuj.Image = global::Infra.KP.Properties.Resources.Drukowanie;
            this.btnDrukuj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDrukuj.Location = new System.Drawing.Point(602, 5);
            this.btnDrukuj.Name = "btnDrukuj";
            this.btnDrukuj.Size = new System.Drawing.Size(111, 23);
            this.btnDrukuj.TabIndex = 9;
            this.btnDrukuj.Text = "D&rukuj";
            this.btnDrukuj.UseVisualStyleBackColor = true;
            this.btnDrukuj.Click += new System.EventHandler(this.btnDrukuj_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(507, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 13);
            this.label2.TabIndex = 27;
            this.label2.Text = "Komórka";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(507, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 13);
            this.label3.TabIndex = 28;
            this.label3.Text = "Stanow.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(507, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 13);
            this.label4.TabIndex = 29;
            this.label4.Text = "Etat";
            // 
            // txtKomorka
            // 
            this.txtKomorka.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKomorka.Location = new System.Drawing.Point(562, 21);
            this.txtKomorka.Name = "txtKomorka";
            this.txtKomorka.ReadOnly = true;
            this.txtKomorka.Size = new System.Drawing.Size(155, 20);
            this.txtKomorka.TabIndex = 30;
            // 
            // txtStanow
            // 
            this.txtStanow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStanow.Location = new System.Drawing.Point(562, 45);
            this.txtStanow.Name = "txtStanow";
            this.txtStanow.ReadOnly = true;
            this.txtStanow.Size = new System.Drawing.Size(155, 20);
            this.txtStanow.TabIndex = 31;
            // 
            // txtEtat
            // 
            this.txtEtat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEtat.Location = new System.Drawing.Point(562, 71);
            this.txtEtat.Name = "txtEtat";
            this.txtEtat.ReadOnly = true;
            this.txtEtat.Size = new System.Drawing.Size(155, 20);
            this.txtEtat.TabIndex = 32;
            // 
            // KPEKP_ABSENC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(725, 668);
            this.Name = "KPEKP_ABSENC";
            this.Text = "KPEKP_ABSENC";
            this.Shown += new System.EventHandler(this.KPEKP_ABSENC_Shown);
            this.groupNazwiskoImiona.ResumeLayout(false);
            this.groupNazwiskoImiona.PerformLayout();
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.ContentPanel.PerformLayout();
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.panelNazwiskoImiona.ResumeLayout(false);
            this.panelFormularz.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceWybraneOsoby)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsource_Table1_Table2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsource_XKOP_Table1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceXKOP)).EndInit();
            this.panelPrzyciski.ResumeLayout(false);
            this.panelPrzyciski.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataset)).EndInit();
            this.panelOpisUmowy.ResumeLayout(false);
            this.groupboxUmowa.ResumeLayout(false);
            this.panelOpis.ResumeLayout(false);
            this.panelSelekcja.ResumeLayout(false);
            this.panelSelekcja.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rokNumeric)).EndInit();
            this.tabGrid.ResumeLayout(false);
            this.tabpageWybranaAbsencja.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridWnioski)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAbsencje)).EndInit();
            this.panelDrukuj.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Nested classes
        /// <summary>
        /// Current selection of the form: the contract read from the panel and the absence
        /// converted by PrzeksztalcenieDoObiektuDziedzinowej.
        /// </summary>
        internal class WartosciBiezace
        {
            /// <summary>
            /// Read from the panel on each access, so it follows the panel's current contract; null
            /// when the panel or its selection is missing.
            /// </summary>
            public KPKUPiC kpkupic
            {
                get
                {
                    if (refWarunkiUmowyPanel == null || refWarunkiUmowyPanel.RefWybranaOsobaUmowa == null) return null;
                    return refWarunkiUmowyPanel.RefWybranaOsobaUmowa.RefKPKUPiC;
                }
            }
            private WarunkiUmowyPanel refWarunkiUmowyPanel = null;
            /// <summary>
            /// Set only by PrzeksztalcenieDoObiektuDziedzinowej, and null after a failed
            /// conversion.
            /// </summary>
            public KPAbsenc kpabsenc = null;

            public WartosciBiezace(WarunkiUmowyPanel warunkiumowypanel)
            {
                refWarunkiUmowyPanel = warunkiumowypanel;
            }
        }
        #endregion
    }
}
