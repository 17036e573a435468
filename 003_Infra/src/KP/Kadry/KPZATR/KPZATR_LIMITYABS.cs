/*
 * Shows and maintains one selected person's yearly absence limits, filtered by contract type, year
 * and absence symbol. The constructor takes the datasets and permissions from the controller and
 * chains three binding sources (persons, that person's limit rows, the contract rows of the
 * current limit) to the grid and panels. It also subscribes to two static modification events so
 * the limit summary refreshes when absences or limits change elsewhere, and unsubscribes when the
 * form closes. Any change to the selection controls runs WarunkiSelekcji, which rebuilds the
 * filter, the current-contract panel, the summary box and the button states. The action buttons
 * convert the current row with PrzeksztalcenieDoObiektuDziedzinowej, pass the result to the
 * controller or a calculation service, then reload the dataset and apply the selection again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;

using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Pomocnicze;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Dziedzinowa;
using Infra.KP.Komponent.KPZATR;
using Infra.KP.Exceptions;
using Infra.Standardy;
using Infra.Formy;
using Infra.Bezpieczenstwo;

namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// The base window supplies the person header text boxes, bindingsourceWybraneOsoby,
    /// wyborosobDataSet and the base loading of the selected person, which
    /// WczytanieDanychWybranejOsoby extends.
    /// </summary>
    public class KPZATR_LIMITYABS : global::Infra.XInfra.XKP.OknoWybranaOsobaXKOP
    {
        #region private fields

        private KPLimitAbsStan2 LimitAbsStan;
        private BindingSource bindingsourceTable1_Table2;
        private BindingSource bindingsourceXKOP_Table1;
        private System.Windows.Forms.ToolTip toolTip;
        private BindingSource bindingsourceXKOP;
        private System.Windows.Forms.Panel panelPrzyciski;
        private Infra.Formy.FilterCheckBox filterCheckBox;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.Panel panelOpis;
        private System.Windows.Forms.GroupBox groupboxBiezacaUmowa;
        private Infra.KP.Komponent.KPZATR.WarunkiUmowyPanel panelBiezacaUmowa;
        private System.Windows.Forms.Panel panelSelekcja;
        private Infra.Formy.InfraFlexGrid grid;
        private Infra.KP.Komponent.KPZATR.KPLimitAbsStanGroupBox groupboxKPLimitAbsStan;
        private Panel panelOpisUmowy;
        private GroupBox groupboxOpisUmowy;
        private WarunkiUmowyPanel panelWarunkiUmowy;
        private ToolStripStatusLabel statusDataAktualizacjiOpis;
        private ToolStripStatusLabel statusDataAktualizacji;
        private ToolStripStatusLabel statusOperatorOpis;
        private ToolStripStatusLabel statusOperator;
        private Label labelRok;
        private NumericUpDown rokNumeric;
        private Label labelSymbolAbsencji;
        private ProstySlownikKontrolka absencjaProstySlownik;
        private Button buttonUsun;
        private Button buttonZmien;
        private Button buttonDopisz;
        private Button buttonEkwiwalent;
        private Button buttonWymiar;
        private Label label1;
        private global::Infra.Formy.InfraCombo grumowCombo;
        private Label labelGrUmow;
        /// <summary>
        /// The constructor replaces this with the controller's ZATRLIMITYABSDataSet, so every
        /// binding and lookup after construction reads the controller's tables, not the
        /// designer-created instance.
        /// </summary>
        private KPZATRLIMITYABSDataSet  dataset;
        private Button buttonBO;
        #region Private class
        
        /// <summary>
        /// Holds the limit and its contract converted from the grid's current position.
        /// PrzeksztalcenieDoObiektuDziedzinowej resets both to null at the start of each attempt,
        /// so the pair can be relied on only after that method returns true.
        /// </summary>
        internal class WartosciBiezace
        {
            public KPKUPiC kpkupic = null;
            public KPLimityAbsPrac kplimityabsprac = null;
            public WartosciBiezace() { }
        }

        #endregion
        
        /// <summary>
        /// Created only on the constructor path that has a controller context; every method that
        /// reads kplimityabsprac or kpkupic depends on that path having run.
        /// </summary>
        private WartosciBiezace wartosciBiezace = null;
        private WybranaOsobaUmowa wybranaOsobaUmowa = null;
        /// <summary>
        /// Copied from the controller in OtworzOknoDoEdycji before the person is read. It supplies
        /// the starting contract group, year and absence symbol, and WarunkiSelekcji writes the
        /// current selection back into the same object.
        /// </summary>
        CtrlKPZATR_LIMITYABS.WartosciPoczOknaEdycjiLimitow refWartPoczOknaEdycjiLimitow = null;
        CtrlKPZATR_LIMITYABS referencjaCtrl = null;
        Uprawnienia uprawnienia = null;
        /// <summary>
        /// Set to true while the constructor and WczytanieDanychWybranejOsoby repopulate data.
        /// While it is true, the CurrentChanged handler of the limit binding source skips
        /// recomputing the Wymiar button from half-loaded rows.
        /// </summary>
        private bool blokadaBindingSource = false;
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Konstruktor
        /// <summary>
        /// The controller, its context controller and its context dataset must all be present, or
        /// the form gets no data, bindings or handlers. Datasets and permissions are taken before
        /// InitControls and InitDataBindings because both read them. Handlers are attached only
        /// after that, so setting the year range and the combo data source raises no refresh
        /// through these handlers.
        /// </summary>
        public KPZATR_LIMITYABS(CtrlKPZATR_LIMITYABS ctrl)
            : base(ctrl)
        {
            InitializeComponent();
            blokadaBindingSource = true;

            referencjaCtrl = ctrl;
            if (ctrl != null && ctrl.CtrlKontekstowa != null
                && ctrl.CtrlKontekstowa.DataSetKontekstowej != null)
            {
                wartosciBiezace = new WartosciBiezace();
                wybranaOsobaUmowa = new WybranaOsobaUmowa();
                panelBiezacaUmowa.AlternateMessage_NieWskazanoUmowy = KomunikatyKP.KPZATR.KP019;
                wyborosobDataSet = referencjaCtrl.WyborOsobKontekst.WyborOsobDataSet;
                dataset = referencjaCtrl.ZATRLIMITYABSDataSet;
                uprawnienia = referencjaCtrl.CtrlKontekstowa.UprawnieniaOperatora;
                InitControls();
                InitDataBindings();

                // The designer leaves Grid as null, so the checkbox is linked to the grid here.
                filterCheckBox.Grid = grid;

                // Owner-draw mode is what makes the grid raise OwnerDrawCell, so that
                // grid_OwnerDrawCell can replace the text of the two time columns.
                grid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
                grid.OwnerDrawCell += grid_OwnerDrawCell;

                absencjaProstySlownik.OnSzukajClick += new Infra.Formy.Szukaj(absencjaProstySlownik_OnSzukajClick);
                absencjaProstySlownik.OnTextChange +=  new Infra.Formy.TextChange(absencjaProstySlownik_OnTextChange);                
                buttonBO.Click +=  new EventHandler(buttonBO_Click);
                buttonDopisz.Click += new EventHandler(Button_DopiszClick);
                buttonZmien.Click += new EventHandler(Button_ZmienClick);
                buttonUsun.Click += new EventHandler(Button_UsunClick);
                buttonWymiar.Click += new EventHandler(buttonWymiar_Click);
                buttonEkwiwalent.Click += new EventHandler(buttonEkwiwalent_Click);

                buttonWymiar.EnabledChanged += new EventHandler(buttonWymiar_EnabledChanged);

                rokNumeric.ValueChanged += new EventHandler(rokNumeric_ValueChanged);

                absencjaProstySlownik.Validated += new EventHandler(absencjaProstySlownik_Validated);
                grumowCombo.SelectionChangeCommitted += new EventHandler(grumowCombo_SelectionChangeCommitted);

                this.FormClosing += new FormClosingEventHandler(Okno_FormClosing);
                this.FormClosed += new FormClosedEventHandler(KPZATR_LIMITYABS_FormClosed);
                this.Load += new EventHandler(KPZATR_LIMITYABS_Load);

                // The two events are static and outlive the form, so the delegate is kept in a
                // field; FormClosed can then remove exactly the same instance. The null check
                // keeps the form from subscribing twice.
                if (m_OdswiezInformacjeOLimicie_Handler == null)
                {
                    m_OdswiezInformacjeOLimicie_Handler = new EventHandler(OdswiezInformacjeOLimicie_Handler);
                    KPEKP.CtrlKPEKP_ABSENC.Modyfikacja_KPAbsenc_StaticEvent += m_OdswiezInformacjeOLimicie_Handler;
                    CtrlKPZATR_LIMITYABS.Modyfikacja_KPLimityAbsPrac_StaticEvent += m_OdswiezInformacjeOLimicie_Handler;
                }
  
                // Released only after the bindings and handlers are fully wired.
                blokadaBindingSource = false;
                infraFormExtender.ExtendForm();
            }
        }

        /// <summary>
        /// Removes the stored delegate from both static events and clears the field. Without this,
        /// the static events would keep the closed form reachable and keep calling its refresh; the
        /// IsDisposed check in the handler covers calls that arrive later.
        /// </summary>
        private void KPZATR_LIMITYABS_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_OdswiezInformacjeOLimicie_Handler != null)
            {
                KPEKP.CtrlKPEKP_ABSENC.Modyfikacja_KPAbsenc_StaticEvent -= m_OdswiezInformacjeOLimicie_Handler;
                CtrlKPZATR_LIMITYABS.Modyfikacja_KPLimityAbsPrac_StaticEvent -= m_OdswiezInformacjeOLimicie_Handler;
                m_OdswiezInformacjeOLimicie_Handler = null;
            }
        }

        private void buttonWymiar_EnabledChanged(object sender, EventArgs e)
        {
            bool enab = buttonWymiar.Enabled;
        }
        /// <summary>
        /// Scratch values reused by every owner-draw call in place of locals.
        /// </summary>
        decimal tmp_d = 0;
        object tmp_v = null;
        /// <summary>
        /// Grid column indices compared with e.Col. Cells in these two columns hold decimal time
        /// values and are drawn as time strings.
        /// </summary>
        int NormaDobowaCol = 4;
        int LimitGodzCol = 7;

        /// <summary>
        /// The designer sets two fixed header rows, and those rows are left as they are. A null
        /// cell keeps its default text. If the text does not parse, TryParse leaves tmp_d at 0, so
        /// the cell shows the time string for zero.
        /// </summary>
        private void grid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            if (e.Row < grid.Rows.Fixed) return;
            if (e.Col == NormaDobowaCol || e.Col == LimitGodzCol)
            {
                tmp_v = grid[e.Row, e.Col];
                if (tmp_v == null) return;
                tmp_d = 0;
                decimal.TryParse(tmp_v.ToString(), out tmp_d);
                e.Text = PrzeksztalceniaXKPTime.DecimalTimeInTimeString(tmp_d);

            }
        }

        /// <summary>
        /// SelectionChangeCommitted fires only on a user choice, so setting SelectedValue in code
        /// (as WczytanieDanychWybranejOsoby does) does not refresh through this handler.
        /// </summary>
        private void grumowCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            WarunkiSelekcji_Changed();
        }

        /// <summary>
        /// The absence symbol refreshes here on validation and also on every text change, through
        /// absencjaProstySlownik_OnTextChange.
        /// </summary>
        private void absencjaProstySlownik_Validated(object sender, EventArgs e)
        {
            WarunkiSelekcji_Changed();
        }

        /// <summary>
        /// ValueChanged also fires when the value is set in code, including the restore in
        /// WczytanieDanychWybranejOsoby; the Visible gate decides whether that counts.
        /// </summary>
        private void rokNumeric_ValueChanged(object sender, EventArgs e)
        {
            WarunkiSelekcji_Changed();
        }


        /// <summary>
        /// While the form is hidden, selection changes are ignored. The Load handler and the end of
        /// WczytanieDanychWybranejOsoby call this once the values are in place.
        /// </summary>
        private void WarunkiSelekcji_Changed()
        {
            if (this.Visible) WarunkiSelekcji();
        }

        /// <summary>
        /// Needs a contract type chosen in the combo; otherwise it shows a message and changes
        /// nothing. The order is: contract panel, filter, stored initial values, summary, button
        /// states, then used hours. The summary reads the contract panel, and the buttons and hours
        /// read rows of the freshly filtered view.
        /// </summary>
        private void WarunkiSelekcji()
        {
            TypUmowyOPrace typUmowyOpis = grumowCombo.SelectedItem as TypUmowyOPrace;
            if (typUmowyOpis == null)
            {
                Infra.Standardy.OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP008("TYP UMOWY O PRACĘ"));
                return;
            }
            
            int rok = Convert.ToInt32(rokNumeric.Value);  

            // Searches the whole chosen year. For example, 2023 gives PoczatekRoku(2023) to
            // KoniecRoku(2023). The result can be null, which CzyWaznaUmowaWRoku treats as having
            // no contract in that year, and it is passed on unchanged.
            KPKUPiC k = CtrlKPZATR.FindOstatniaUmowaOkres(referencjaCtrl.XKop.nrEwid, typUmowyOpis.Symbol.ToString(),
                XKPDate.PoczatekRoku(rok), XKPDate.KoniecRoku(rok),dataset.KPKUPiC);

            this.SuspendLayout(); 
            
            WybranaOsobaUmowa wybOsUm = new WybranaOsobaUmowa();
            wybOsUm.SetOsobaUmowa(referencjaCtrl.XKop, k);
            panelBiezacaUmowa.RefWybranaOsobaUmowa = wybOsUm;

            // The same filter text goes to the grid's OriginalFilter and to the limit binding
            // source. It is built from the year, the raw text of the absence box and the contract
            // type.
            string filtr = referencjaCtrl.ZATRLIMITYABSDataSet.GetFilter_Rok_KodSkl_PodstDodat(
                Convert.ToInt32(rokNumeric.Value), absencjaProstySlownik.Text, typUmowyOpis);
            grid.OriginalFilter = filtr;

            bindingsourceXKOP_Table1.Filter = filtr;

            // Writes the selection into the controller's shared initial-values object.
            // OdswiezInformacjeOLimicie reads SymbolTypUmowy from it, and the next
            // WczytanieDanychWybranejOsoby restores the controls from it.
            referencjaCtrl.RefWartosciPoczOknaEdycjiLimitow.UstawNoweWartosci(typUmowyOpis.Symbol,
                Convert.ToInt32(rokNumeric.Value), absencjaProstySlownik.Text);

            // Goes through the thread-marshalling handler. It must run after the contract panel is
            // set, because OdswiezInformacjeOLimicie checks
            // panelBiezacaUmowa.CzyOsobaPosiadaUmowy.
            OdswiezInformacjeOLimicie_Handler(this,new EventArgs());

            WlaczWylaczPrzyciskWymiar();
            WlaczWylaczPrzyciskBO();
            OdswiezGodzinyWykNarastGrid();

            this.ResumeLayout();
        }



        /// <summary>
        /// Applies the restored selection once when the form loads; WarunkiSelekcji_Changed still
        /// applies its Visible check.
        /// </summary>
        private void KPZATR_LIMITYABS_Load(object sender, EventArgs e)
        {
            WarunkiSelekcji_Changed();
        }

        private void Okno_FormClosing(object sender, FormClosingEventArgs e)
        {
            bindingsourceXKOP.Sort = "";
            bindingsourceXKOP_Table1.Sort = "";
        }
        #endregion

        /// <summary>
        /// Limits the year to 1900–2100; WczytanieDanychWybranejOsoby raises a lower restored year
        /// to the minimum. The absence symbol is forced to upper case, and its length limit
        /// replaces the designer's 8. The combo's Symbol value feeds the filters and button
        /// actions, while Opis is only displayed.
        /// </summary>
        private void InitControls()
        {
            this.Text = "Indywidualne, roczne limity absencji";           

            nazwiskoTextBox.ReadOnly = true;
            imie1TextBox.ReadOnly = true;
            imie2TextBox.ReadOnly = true;
            bindingNavigator.Stretch = true;

            absencjaProstySlownik.CharacterCasing = CharacterCasing.Upper;
            absencjaProstySlownik.MaxLength = global::Infra.XInfra.XKP.XKPConst.DlugoscSymboluSkladnikaXSlSkPl;

            grumowCombo.DataSource = new TypUmowyOPraceList();
            grumowCombo.DisplayMember = "Opis";
            grumowCombo.ValueMember = "Symbol";

            rokNumeric.Minimum = new decimal(1900);
            rokNumeric.Maximum = new decimal(2100);

            grid.ExtendLastCol = false;


            panelBiezacaUmowa.InicjowanieKomponentu(referencjaCtrl.CtrlKontekstowa.ZATRDataSet);
            panelWarunkiUmowy.InicjowanieKomponentu(referencjaCtrl.CtrlKontekstowa.ZATRDataSet);
        }
     
        /// <summary>
        /// Sets up the chain of binding sources: the XKOP table, then its limit rows through a
        /// relation, then the contract rows of the current limit through a second relation. The
        /// grid and panelWarunkiUmowy therefore follow the current person and the current limit row
        /// without extra code.
        /// </summary>
        private void InitDataBindings()
        {
            bindingsourceXKOP.DataSource = dataset;
            bindingsourceXKOP.DataMember = "XKOP";
            // The table's DefaultView and the binding source are both sorted on NrEwid.
            // DataView.Find in WczytanieDanychWybranejOsoby needs that sort, and because both
            // lists are ordered the same way, the index it returns is also a valid binding source
            // Position.
            dataset.XKOP.DefaultView.Sort = bindingsourceXKOP.Sort = dataset.XKOP.NrEwidColumn.ColumnName;

            bindingsourceXKOP_Table1.DataSource = bindingsourceXKOP;
            bindingsourceXKOP_Table1.DataMember = dataset.RelationXKOP_KPLimityAbsPrac.RelationName;
            // Limit rows of the current person appear ordered by DataUprawn.
            bindingsourceXKOP_Table1.Sort = dataset.KPLimityAbsPrac.DataUprawnColumn.ColumnName;
            bindingsourceXKOP_Table1.CurrentChanged += new EventHandler(bindingsourceXKOP_Table1_CurrentChanged);

            bindingsourceTable1_Table2.DataSource = bindingsourceXKOP_Table1;
            // Holds the contract rows related to the current limit row.
            // PrzeksztalcenieDoObiektuDziedzinowej reads its Current to build kpkupic.
            bindingsourceTable1_Table2.DataMember = dataset.RelationKPKUPiC_KPLimityAbsPrac.RelationName;

         
            // The base window may already have bound these Text properties. Adding a second
            // binding to the same property throws, so the old bindings are cleared before the
            // header is rebound to bindingsourceWybraneOsoby.
            nrewidTextBox.DataBindings.Clear();
            nazwiskoTextBox.DataBindings.Clear();
            imie1TextBox.DataBindings.Clear();
            imie2TextBox.DataBindings.Clear();

            nrewidTextBox.DataBindings.Add("Text", bindingsourceWybraneOsoby, wyborosobDataSet.XKOPWybraneOsobyforWYBOROSOB.NrEwidColumn.ColumnName);
            nazwiskoTextBox.DataBindings.Add("Text", bindingsourceWybraneOsoby, wyborosobDataSet.XKOPWybraneOsobyforWYBOROSOB.NazwiskoColumn.ColumnName);
            imie1TextBox.DataBindings.Add("Text", bindingsourceWybraneOsoby, wyborosobDataSet.XKOPWybraneOsobyforWYBOROSOB.Imie1Column.ColumnName);
            imie2TextBox.DataBindings.Add("Text", bindingsourceWybraneOsoby, wyborosobDataSet.XKOPWybraneOsobyforWYBOROSOB.Imie2Column.ColumnName);
            
            grid.SetDataBinding( bindingsourceXKOP_Table1,"");
                       

            // The lower contract panel shows the contract of whichever limit row is current in the
            // grid, unlike panelBiezacaUmowa, which shows the last contract in the selected year.
            Binding bind = new Binding("SySlowNrEwidTypUmowyNrUmowy_Text", bindingsourceXKOP_Table1, "_SySlowNrEwidTypUmowyNrUmowy");
            panelWarunkiUmowy.DataBindings.Clear();
            panelWarunkiUmowy.DataBindings.Add(bind);


            //buttonEkwiwalent

            string x = dataset.KPLimityAbsPrac.Akcja3Column.ColumnName;
            
            // A one-way binding from Akcja3 to Enabled; the Format handler turns the text symbol
            // into a bool.
            bind = new Binding("Enabled", bindingsourceXKOP_Table1, x, false, DataSourceUpdateMode.Never);

            bind.Format += new ConvertEventHandler( ButtonEkwiwalentEnableDisable);

            buttonEkwiwalent.DataBindings.Clear();
            buttonEkwiwalent.DataBindings.Add(bind);


        }


        /// <summary>
        /// Only writes a debug trace. The handler that updates the buttons is
        /// bindingsourceXKOP_Table1_CurrentChanged_1, wired in InitializeComponent.
        /// </summary>
        private void bindingsourceXKOP_Table1_CurrentChanged(object sender, EventArgs e)
        {
            System.Diagnostics.Debug.WriteLine("current chaged!");
        }

        private void bindingsourceTable1_Table2_CurrentChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Returns true only when the person has any contracts and one of the selected contract
        /// type falls within the selected year.
        /// </summary>
        private bool CzyWaznaUmowaWRoku()
        {
            bool ret = true;
            ret = panelBiezacaUmowa.CzyOsobaPosiadaUmowy;

            if (ret)
            {
                KPKUPiC k = CtrlKPZATR.FindOstatniaUmowaOkres(WybranaOsoba.NrEwid, grumowCombo.SelectedValue.ToString(),
                     XKPDate.PoczatekRoku(Convert.ToInt32(rokNumeric.Value)), XKPDate.KoniecRoku(Convert.ToInt32(rokNumeric.Value)),dataset.KPKUPiC);
                ret = (k != null);
            }
            return ret;
        }



        /// <summary>
        /// For an absence symbol whose type matches UrlopWypoczynkowy.MaskaTypu, shows the
        /// cumulative-hours column and fills it for every limit row that passes the current filter;
        /// for any other symbol the column is hidden and the values are left as they are. Each row
        /// counts hours from January 1 of its year to the day before its DataUprawn. For example,
        /// Rok 2023 with DataUprawn 2023-07-01 covers 2023-01-01 to 2023-06-30.
        /// </summary>
        private void OdswiezGodzinyWykNarastGrid()
        {
            XSlSkPl syskpl = absencjaProstySlownik.Wartosc as XSlSkPl;
            if ((syskpl != null) && (syskpl.typSkPl == TypySkladnikowPlac.SlownikA.UrlopWypoczynkowy.MaskaTypu))
            {
                grid.Cols[dataset.KPLimityAbsPrac._GodzWykNarastColumn.ColumnName].Visible = true;

                Infra.KP.Kadry.KPEKP.Logika.ICntrlAbsencje cntrlAbsencje = Infra.Testy.IoC.DajObiekt<Infra.KP.Kadry.KPEKP.Logika.ICntrlAbsencje>();

                foreach(DataRowView dv in bindingsourceXKOP_Table1)
                {
                    KPZATRLIMITYABSDataSet.KPLimityAbsPracRow row = (KPZATRLIMITYABSDataSet.KPLimityAbsPracRow)dv.Row;
                    DateTime dataod = new DateTime(row.Rok, 1, 1);
                    DateTime datado = row.DataUprawn.AddDays(-1);

                    // Passes the first character of the row's TypUmowy and PodstDodat.
                    KPAbsenc[] arKpAbsenc = cntrlAbsencje.DajAbsencjeWOkresie(row.KodSkl, row.NrEwid, row.TypUmowy[0],
                        row.PodstDodat[0], dataod, datado, false);
                    WymiarCzasuHMS godzinyWykorzystane = WymiarCzasuHMS.Zero;

                    foreach (KPAbsenc absenc in arKpAbsenc)
                    {
                        // For day-based absences, the hours come from the calendar for the
                        // absence's start up to the earlier of its end and the cutoff. An absence
                        // from June 20 to July 10, with a cutoff of June 30, counts only June
                        // 20–30. Hour-based absences add their stored working hours directly.
                        if (!absenc.godzinowa.Value)
                        {
                            UmowaIdentyfikator umid = new UmowaIdentyfikator(absenc.nrEwid.Value, absenc.typUmowy.Value,         absenc.nrUmowy);
                            DniGodzUrlopowe d;
                            cntrlAbsencje.KPKalCzasUrlop(absenc.dataOd.Value, Infra.Obliczenia.Math2.Min(datado, absenc.dataDo.Value), null, umid, row.KodSkl, out d);
                            godzinyWykorzystane = godzinyWykorzystane + d.GodzinyRobocze;
                        }
                        else
                        {
                            godzinyWykorzystane = godzinyWykorzystane + WymiarCzasuHMS.FromInfraSqlHM(absenc.godzRobocze.Value);
                        }
                    }

                    // The sum is written into the dataset row in InfraSqlHM form, and the grid
                    // shows it through its binding.
                    row._GodzWykNarast = godzinyWykorzystane.InfraSqlHM;
                }
            }
            else
            {
                grid.Cols[dataset.KPLimityAbsPrac._GodzWykNarastColumn.ColumnName].Visible = false;
            }
        }

        /// <summary>
        /// Enabled only when the absence box holds a resolved symbol of the UrlopWypoczynkowy type.
        /// </summary>
        private void WlaczWylaczPrzyciskBO()
        {
            buttonBO.Enabled = CzyWybranoAbsencjeTypuW();
        }

        /// <summary>
        /// The button starts enabled only when a contract of the selected type exists in the year
        /// and the symbol is of the UrlopWypoczynkowy type. If the current row converts, it is then
        /// disabled when the row's akcja3 is empty, or when akcja3 is BOroku and a Staz entry
        /// already exists for the same person, year, contract type, PodstDodat and symbol, dated
        /// January 1. If no row converts, the starting value stands, because the conversion runs
        /// without warnings.
        /// </summary>
        private void WlaczWylaczPrzyciskWymiar()
        {
            bool buttonEnabled = CzyWaznaUmowaWRoku() && CzyWybranoAbsencjeTypuW();
            if (PrzeksztalcenieDoObiektuDziedzinowej(false))
            {
                if (string.IsNullOrEmpty(wartosciBiezace.kplimityabsprac.akcja3))
                {
                    buttonEnabled = false;
                }
                else if (wartosciBiezace.kplimityabsprac.akcja3 == TypZmianyLimityAbsencji.BOroku.Symbol &&
                    KPLimityAbsPrac.CzyIstnieje(wartosciBiezace.kplimityabsprac.nrEwid, wartosciBiezace.kplimityabsprac.rok,
                    wartosciBiezace.kplimityabsprac.typUmowy, wartosciBiezace.kplimityabsprac.podstDodat,
                    wartosciBiezace.kplimityabsprac.kodSkl, new DateTime(wartosciBiezace.kplimityabsprac.rok, 1, 1), TypZmianyLimityAbsencji.Staz.Symbol))
                {
                    buttonEnabled = false;
                }
            }
            buttonWymiar.Enabled = buttonEnabled;
        }

        private bool CzyWybranoAbsencjeTypuW()
        {
            XSlSkPl syskpl = absencjaProstySlownik.Wartosc as XSlSkPl;
            return (syskpl != null) && (syskpl.typSkPl == TypySkladnikowPlac.SlownikA.UrlopWypoczynkowy.MaskaTypu);
        }

        /// <summary>
        /// Leaves the value unchanged unless the binding wants a bool and the value is a string or
        /// DBNull. DBNull is replaced by the text NONE before the comparison. The result is true
        /// only when the text equals TypZmianyLimityAbsencji.ZakonczenieUmowy.Symbol, the same rule
        /// that buttonEkwiwalent_Click enforces.
        /// </summary>
        private void ButtonEkwiwalentEnableDisable(object sender, ConvertEventArgs cevent)
        {
            int a = 0;
            if (cevent.DesiredType != typeof(bool) || (cevent.Value.GetType() != typeof(string)) && (cevent.Value.GetType() != typeof(DBNull))) return;

            string val = "NONE";
            if(cevent.Value.GetType()!=typeof(DBNull)) val = cevent.Value.ToString();

            bool ret = false;
            if (val == TypZmianyLimityAbsencji.ZakonczenieUmowy.Symbol)
                ret = true;
            
            cevent.Value = ret;
        }


        #region Public Methods

        public override void WczytanieDanychWybranejOsoby()
        {
            // Under Mono, EndInit of the shared binding source in InitializeComponent already raises CurrentChanged,
            // before the constructor has set the controller; OtworzOknoDoEdycji reads the person again.
            if (referencjaCtrl == null) return;
            this.SuspendLayout();
            // The base loads the selected person first; then, with the block flag set, the
            // controller reloads the dataset. The controls are then restored from
            // refWartPoczOknaEdycjiLimitow. Their change handlers only refresh while the form is
            // visible, so a single WarunkiSelekcji_Changed call at the end applies them together.
            base.WczytanieDanychWybranejOsoby();
            blokadaBindingSource = true;
            referencjaCtrl.WczytanieDanychWybranejOsobyDataSet();

            panelWarunkiUmowy.RefXKOP =
                panelBiezacaUmowa.RefXKOP = referencjaCtrl.XKop;

            if (refWartPoczOknaEdycjiLimitow != null)
                grumowCombo.SelectedValue = refWartPoczOknaEdycjiLimitow.SymbolGrupaUmow;
            // Only the lower bound is clamped; for example, a stored year of 0 becomes 1900.
            rokNumeric.Value = (decimal)refWartPoczOknaEdycjiLimitow.Rok < rokNumeric.Minimum ? rokNumeric.Minimum : refWartPoczOknaEdycjiLimitow.Rok;
            absencjaProstySlownik.Text = refWartPoczOknaEdycjiLimitow.SymbolAbsencji;

            // Moves the XKOP binding source to the selected person, which also switches the limit
            // rows and contract rows to that person.
            bindingsourceXKOP.Position = dataset.XKOP.DefaultView.Find(referencjaCtrl.WybranaOsoba.NrEwid);


            // A person with no employment contracts gets the selection controls, buttons, summary
            // box and contract panel disabled; otherwise all four are enabled again.
            if (referencjaCtrl.CtrlKontekstowa.UmowyOPraceWybranejOsoby(referencjaCtrl.WybranaOsoba.NrEwid).Length < 1)
            {
                panelSelekcja.Enabled = panelPrzyciski.Enabled
                    = groupboxKPLimitAbsStan.Enabled = panelWarunkiUmowy.Enabled = false;
            }
            else
            {
                panelSelekcja.Enabled = panelPrzyciski.Enabled
                    = groupboxKPLimitAbsStan.Enabled = panelWarunkiUmowy.Enabled = true;
            }

            blokadaBindingSource = false;
            WarunkiSelekcji_Changed();
            this.ResumeLayout();
        }
        #endregion

        #region EvetHandler

        /// <summary>
        /// Fills wartosciBiezace from the grid's current limit row and its related contract row,
        /// returning true only when both convert. Each step that fails returns false. A missing
        /// current row shows the warning only when pokazOstrzezenieBrakLimitu is true; a conversion
        /// error always shows an error message. Button-state logic passes false so that it stays
        /// silent.
        /// </summary>
        private bool PrzeksztalcenieDoObiektuDziedzinowej(bool pokazOstrzezenieBrakLimitu = true)
        {
            if (grid._BiezacyRekordIndeks < 0)
            {
                if(pokazOstrzezenieBrakLimitu)
                    Infra.Standardy.OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP015("DEFINICJE LIMITÓW ABSENCJI"));
                return false;
            }
            DataRow dr = null;
            wartosciBiezace.kpkupic = null;
            wartosciBiezace.kplimityabsprac = null;

            try
            {
                // When there is no Current, the cast or the .Row access throws; the catch turns
                // that into a plain false with no message.
                dr = ((DataRowView)bindingsourceXKOP_Table1.Current).Row;
                if (dr == null) return false;
            }
            catch
            {
                return false;
            }
            try
            {
                wartosciBiezace.kplimityabsprac = KPLimityAbsPrac.DataRow2KPLimityAbsPrac(dr);
            }
            catch
            {
                Infra.Standardy.OknaDialogowe.ErrorSzablon(global::Infra.KP.KomunikatyKP.KP.KP003("OPIS LIMITU ABSENCJI"));
                return false;
            }
            try
            {
                dr = ((DataRowView)bindingsourceTable1_Table2.Current).Row;
                if (dr == null) return false;
            }
            catch
            {
                return false;
            }

            try
            {
                wartosciBiezace.kpkupic = KPKUPiC.DataRow2KPKUPiC(dr);
            }
            catch
            {
                Infra.Standardy.OknaDialogowe.ErrorSzablon(global::Infra.KP.KomunikatyKP.KP.KP003("WARUNKI UMOWY W OKNIE LIMITÓW ABSENCJI"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Needs a contract type chosen in the combo. The summary box is emptied when the absence
        /// text does not resolve to a symbol or the person has no contracts. Otherwise the box
        /// receives the person, SymbolTypUmowy from the stored initial values, the selected group
        /// symbol, the trimmed symbol code and the year.
        /// </summary>
        private void OdswiezInformacjeOLimicie()
        {

            TypUmowyOPrace typUmowyOpis = grumowCombo.SelectedItem as TypUmowyOPrace;
            if (typUmowyOpis == null)
            {
                Infra.Standardy.OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP008("TYP UMOWY O PRACĘ"));
                return;
            }
            XSlSkPl syskpl = absencjaProstySlownik.Wartosc as XSlSkPl;
            if ((syskpl == null) || (!panelBiezacaUmowa.CzyOsobaPosiadaUmowy))
            {
                groupboxKPLimitAbsStan.UstawPusteKPLimitAbsStan();
            }
            else
                groupboxKPLimitAbsStan.OdswiezInformacjeOLimicie(WybranaOsoba.NrEwid, refWartPoczOknaEdycjiLimitow.SymbolTypUmowy.ToString(), typUmowyOpis.Symbol.ToString(), syskpl.kodSkl.TrimEnd(), Convert.ToInt32(rokNumeric.Value), referencjaCtrl);
        }

        EventHandler m_OdswiezInformacjeOLimicie_Handler = null;

        /// <summary>
        /// Called both by the static events and directly by WarunkiSelekcji. A disposed form is
        /// skipped. A call from another thread is marshalled with Invoke, which waits until the UI
        /// thread has finished the refresh.
        /// </summary>
        void OdswiezInformacjeOLimicie_Handler(object sender, EventArgs e)
        {
            if (IsDisposed) return;
            if (InvokeRequired)
                Invoke(new Action(OdswiezInformacjeOLimicie));
            else
            {
                OdswiezInformacjeOLimicie();
            }
        }
        #region Publiczne

        /// <summary>
        /// Opens the window modeless, without a taskbar button and with the menu enabled.
        /// </summary>
        public override void OtworzOknoDoEdycji(Form oknowywolujace)
        {
            OtworzOknoDoEdycji(oknowywolujace, false, false, false);
        }

        /// <summary>
        /// refWartPoczOknaEdycjiLimitow must be copied before WczytanieDanychWybranejOsoby, which
        /// reads it. The caller's menu is merged once, after which AllowMerge is turned off, so
        /// reopening does not merge it again. An already visible window is only activated;
        /// otherwise the taskbar and menu options are applied and the form is shown modal or
        /// modeless.
        /// </summary>
        public override void OtworzOknoDoEdycji(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            refWartPoczOknaEdycjiLimitow = referencjaCtrl.RefWartosciPoczOknaEdycjiLimitow;
            WczytanieDanychWybranejOsoby();
            TrybPracyOkna = TrybPracyOknaEnum.Edycji;

            if (MainMenuStrip != null)
            {
                if (MainMenuStrip.AllowMerge && oknowywolujace != null && oknowywolujace.MainMenuStrip != null)
                    ToolStripManager.Merge(oknowywolujace.MainMenuStrip, MainMenuStrip);
                MainMenuStrip.AllowMerge = false;
            }

            if (this.Visible)
            {
                this.Activate();
            }
            else
            {
                this.ShowInTaskbar = showInTaskbar;
                MainMenuStrip.Enabled = !ukryjMenu;
                if (dialog)
                {
                    ShowDialog(oknowywolujace);
                }
                else
                {
                    Show(oknowywolujace);
                }
            }
        }

        #endregion

        /// <summary>
        /// Wired in InitializeComponent: re-evaluates the Wymiar button whenever the current limit
        /// row changes, except while data is being loaded.
        /// </summary>
        private void bindingsourceXKOP_Table1_CurrentChanged_1(object sender, EventArgs e)
        {
            if (!this.blokadaBindingSource)
            {
                WlaczWylaczPrzyciskWymiar();
            }
        }

        /// <summary>
        /// Needs the controller's XSlSkPl controller and an accounting period that contains January
        /// 1 of the selected year; for example, year 2024 looks up 2024-01-01. A symbol picked in
        /// the help window is written to the text box, which then refreshes through
        /// absencjaProstySlownik_OnTextChange.
        /// </summary>
        void absencjaProstySlownik_OnSzukajClick(object sender, EventArgs args)
        {
           
            CtrlXSlSkPl referencjaCtrlXSlSkPl = referencjaCtrl.Ctrl_XSlSkPl;
            if (referencjaCtrlXSlSkPl == null)
            {
                Infra.Standardy.OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP001("SŁOWNIKA SYMBOLI ABSENCJI (SKŁADNIKÓW PŁAC)"));
                return;
            }
            DateTime d = new DateTime(Convert.ToInt32(rokNumeric.Value), 1, 1);

            OkresObrachKP okres = referencjaCtrlXSlSkPl.OkresyObrachKP.WybierzOkresObrachNaDzien(d);
            if (okres == null)
            {
                Infra.Standardy.OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP037(d));
                return;
            }
            XSlSkPl syskpl = referencjaCtrlXSlSkPl.WywolaniePomocAbsencje(okres.IdOkresO, 
                absencjaProstySlownik.Wartosc as XSlSkPl, this);

            if (syskpl != null) absencjaProstySlownik.Text = syskpl.kodSkl;
        }

        void absencjaProstySlownik_OnTextChange(object sender, EventArgs args)
        {
            // The active control is recorded before the refresh, which can move focus. Setting
            // grid.Row to -1 clears the grid selection. If the user was typing in the absence box,
            // its text is re-selected and the caret is put back at the end so typing can continue.
            Control activeCtrl = toolStripContainer.ActiveControl;
            grid.Row = -1;
            WarunkiSelekcji_Changed();

            if (activeCtrl == absencjaProstySlownik)
            {
                absencjaProstySlownik.SelectPoleTekstowe();
                absencjaProstySlownik.SelectPoleTekstowe(absencjaProstySlownik.Text.Length, 0);
            }
        }


        /// <summary>
        /// Calculates the opening balance for January 1 of the selected year through ICntrlAbsencje
        /// obtained from IoC. A null result means nothing was calculated, and a message names the
        /// contract type and the combo text. Otherwise the limit table is cleared and reloaded, and
        /// the selection is applied again. Any exception is reported as KP016.
        /// </summary>
        void buttonBO_Click(object sender, EventArgs e)
        {
            DateTime d = XKPDate.PoczatekRoku(Convert.ToInt32(rokNumeric.Value));
            Infra.KP.Kadry.KPEKP.Logika.ICntrlAbsencje cntrlAbsencje = Infra.Testy.IoC.DajObiekt<Infra.KP.Kadry.KPEKP.Logika.ICntrlAbsencje>();
            try
            {
                string kod = cntrlAbsencje.KP_URLOP_BO(d, absencjaProstySlownik.Text, WybranaOsoba.NrEwid,
                    KPEnumParser.DajTypUmowyOPrace( grumowCombo.SelectedValue.ToString()));

                if (kod == null)
                {
                    Infra.Standardy.OknaDialogowe.AsteriskSzablon(
                        KomunikatyKP.KPZATR.KP017(d,
                        KPEnumRozszerzenia.DajOpis( TypUmowyEnum.PracaNaEtatInVar), grumowCombo.Text));
                }
                else
                {
                    dataset.KPLimityAbsPrac.Clear();
                    referencjaCtrl.WczytanieDanychWybranejOsobyDataSet();
                    WarunkiSelekcji_Changed();
                }
            }
            catch
            {
                Infra.Standardy.OknaDialogowe.AsteriskSzablon(KomunikatyKP.KPZATR.KP016);
            }
        }


        void Button_DopiszClick(object sender, EventArgs e)
        {
            // The trailing space keeps the string non-empty even when the symbol text is empty, so
            // [0] passes the first letter; for example, symbol "P" becomes "P " and passes 'P'.
            string pierwszeLiteryNazwyGrupumow = "";
            if (grumowCombo.SelectedValue != null)
                pierwszeLiteryNazwyGrupumow = grumowCombo.SelectedValue.ToString() + " ";
            try
            {
                // Exceptions from the controller's add dialog, or from building its arguments, are
                // shown as a failed addition.
                referencjaCtrl.Wywolanie_Dopisz(this, Convert.ToInt32(rokNumeric.Value),
                    pierwszeLiteryNazwyGrupumow[0], absencjaProstySlownik.Text, panelBiezacaUmowa.RefWybranaOsobaUmowa.RefKPKUPiC);
            }
            catch (Exception ex)
            {
                Infra.Standardy.OknaDialogowe.DodawanieNiePowiodloSie(this, ex);
            }
        }

        /// <summary>
        /// Runs only when the current row converts; errors from the controller are shown as a
        /// failed modification.
        /// </summary>
        void Button_ZmienClick(object sender, EventArgs e)
        {
            if (PrzeksztalcenieDoObiektuDziedzinowej())
            {
                try
                {
                    referencjaCtrl.Wywolanie_Zmien(this, wartosciBiezace.kplimityabsprac);
                }
                catch (Exception ex)
                {
                    Infra.Standardy.OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, ex);
                }
            }
        }

        /// <summary>
        /// Needs a converted current row and a Yes to the confirmation before the controller
        /// deletes it.
        /// </summary>
        void Button_UsunClick(object sender, EventArgs e)
        {
            if (!PrzeksztalcenieDoObiektuDziedzinowej()) return;
            if (Infra.Standardy.OknaDialogowe.QuestionSzablon("Czy usunąć ?") != DialogResult.Yes) return;
            
            referencjaCtrl.Wywolanie_Usun(this, wartosciBiezace.kplimityabsprac);
        }

        /// <summary>
        /// Chooses between a fresh calculation and a recalculation of the current row, then calls
        /// KP_URLOP_PRZYS and refreshes. A calendar error is shown and counted as finished;
        /// missing-contract and KPKHP errors are only shown.
        /// </summary>
        void buttonWymiar_Click(object sender, EventArgs e)
        {
            DateTime d = DateTime.Now;
            string kodSkl = "";
            KPKUPiC kupic = null;
            TypZmianyLimityAbsencji typ = null;

            bool czyprzeks = PrzeksztalcenieDoObiektuDziedzinowej(false);

            // A fresh calculation is used when the grid has no rows, or when the current row is an
            // opening-balance (BOroku) entry.
            if (grid._LiczbaRekordow < 1 || (czyprzeks && wartosciBiezace.kplimityabsprac.akcja3 == TypZmianyLimityAbsencji.BOroku.Symbol))
            {

                int rok = Convert.ToInt32(rokNumeric.Value);
                XSlSkPl skladnik = absencjaProstySlownik.Wartosc as XSlSkPl;
                if (skladnik == null)
                {
                    Infra.XInfra.XKP.KomunikatyXINFRA.XKPSERWIS.XKPSERWIS003("SYMBOL ABSENCJI", "");
                    return;
                }

                kodSkl = skladnik.kodSkl;
                // Uses the first contract of the selected type in the year. If it started on or
                // before January 1, the change type is Staz dated January 1; otherwise it is Umowa
                // dated at the contract start. For example, a contract from 2023-03-15 gives Umowa
                // on 2023-03-15.
                kupic = CtrlKPZATR.FindPierwszaUmowaOkres(WybranaOsoba.NrEwid, grumowCombo.SelectedValue.ToString(), XKPDate.PoczatekRoku(rok), XKPDate.KoniecRoku(rok),dataset.KPKUPiC);
                if (kupic == null)
                {
                    OknaDialogowe.AsteriskSzablon( KomunikatyKP.KPZATR.KP019);
                    return;
                }
                if (kupic.dataUmowyOd <= XKPDate.PoczatekRoku(rok))
                {
                    typ = TypZmianyLimityAbsencji.Staz;
                    d = XKPDate.PoczatekRoku(rok);
                }
                else
                {
                    typ = TypZmianyLimityAbsencji.Umowa;
                    d = kupic.dataUmowyOd;
                }
            }
            else // jeśli czyprzeks - nie jest to kod w rodzaju BO roku
            {
                // Converts again with warnings, because czyprzeks may be false here; the type,
                // date, symbol and contract then all come from the current row.
                if (!PrzeksztalcenieDoObiektuDziedzinowej()) return;
                typ = TypZmianyLimityAbsencji.TypSymbolu(wartosciBiezace.kplimityabsprac.akcja3);
                d = wartosciBiezace.kplimityabsprac.dataUprawn;
                kodSkl = wartosciBiezace.kplimityabsprac.kodSkl;
                kupic = wartosciBiezace.kpkupic;
            }
            bool kontynuuj = false;
            try
            {
                CtrlWyliczUrlop ctrlWyliczUrlop = new CtrlWyliczUrlop(uprawnienia);
                ctrlWyliczUrlop.KP_URLOP_PRZYS(d, kupic.podstDodat, kupic.nrUmowy, typ.Symbol, kodSkl, kupic, true);
                OdswiezDane();
                kontynuuj = true;
            }
            catch (Infra.XInfra.XKP.Exceptions.Exception_NieokreslonyKPKalenNorRok ex)
            {
                OknaDialogowe.AsteriskSzablon( ex.Message);
                kontynuuj = true;
            }
            catch (Exception_NieokreslonyObiektUmowy ex)
            {
                OknaDialogowe.AsteriskSzablon(ex.Message);
            }
            catch (Exception_NieokreslonyObiektKPKHP ex)
            {
                OknaDialogowe.AsteriskSzablon(ex.Message);
            }
        }

        /// <summary>
        /// Allowed only for a converted row whose akcja3 is ZakonczenieUmowy, matching the rule
        /// behind the button's Enabled binding. The contract identifier is rebuilt from the row's
        /// number, parsed contract type and contract number. After the calculation the limit table
        /// is reloaded and the selection is applied again; any exception is shown as a calculation
        /// error.
        /// </summary>
        void buttonEkwiwalent_Click(object sender, EventArgs e)
        {
            if (!PrzeksztalcenieDoObiektuDziedzinowej()) return;
            if (wartosciBiezace.kplimityabsprac.akcja3 != TypZmianyLimityAbsencji.ZakonczenieUmowy.Symbol)
            {
                Infra.Standardy.OknaDialogowe.AsteriskSzablon(global::Infra.KP.KomunikatyKP.KPZATR.KP018);
                return;
            }

            try
            {
                Infra.KP.Kadry.KPEKP.Logika.ICntrlAbsencje cntrlAbsencje = Infra.Testy.IoC.DajObiekt<Infra.KP.Kadry.KPEKP.Logika.ICntrlAbsencje>();
                UmowaIdentyfikator umid = new UmowaIdentyfikator(wartosciBiezace.kplimityabsprac.nrEwid, KPEnumParser.DajTypUmowy(wartosciBiezace.kplimityabsprac.typUmowy.ToString()), wartosciBiezace.kplimityabsprac.nrUmowy);
                cntrlAbsencje.KP_URLOP_EKW(umid, wartosciBiezace.kplimityabsprac.dataUprawn, wartosciBiezace.kplimityabsprac.kodSkl);

                dataset.KPLimityAbsPrac.Clear();
                referencjaCtrl.WczytanieDanychWybranejOsobyDataSet();
                WarunkiSelekcji_Changed();
            }
            catch (Exception ex)
            {
                Infra.Standardy.OknaDialogowe.ErrorSzablon(KomunikatyXINFRA.XKP.XKP030("WYLICZENIE EKWIWALENTU"), ex);
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// The components container owns the three binding sources and the tooltip created with it,
        /// so disposing it releases them.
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
        /// Grid columns and styles come from the resource strings, and the grid has two fixed
        /// header rows, which grid_OwnerDrawCell skips. The only event wired here is the
        /// button-state handler on the limit binding source.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KPZATR_LIMITYABS));
            this.bindingsourceTable1_Table2 = new System.Windows.Forms.BindingSource(this.components);
            this.bindingsourceXKOP_Table1 = new System.Windows.Forms.BindingSource(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.bindingsourceXKOP = new System.Windows.Forms.BindingSource(this.components);
            this.filterCheckBox = new Infra.Formy.FilterCheckBox();
            this.panelPrzyciski = new System.Windows.Forms.Panel();
            this.buttonBO = new System.Windows.Forms.Button();
            this.buttonUsun = new System.Windows.Forms.Button();
            this.buttonZmien = new System.Windows.Forms.Button();
            this.buttonDopisz = new System.Windows.Forms.Button();
            this.buttonEkwiwalent = new System.Windows.Forms.Button();
            this.buttonWymiar = new System.Windows.Forms.Button();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusDataAktualizacjiOpis = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusDataAktualizacji = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusOperatorOpis = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusOperator = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelSelekcja = new System.Windows.Forms.Panel();
            this.grumowCombo = new Infra.Formy.InfraCombo();
            this.labelGrUmow = new System.Windows.Forms.Label();
            this.absencjaProstySlownik = new Infra.Formy.ProstySlownikKontrolka();
            this.labelSymbolAbsencji = new System.Windows.Forms.Label();
            this.rokNumeric = new System.Windows.Forms.NumericUpDown();
            this.labelRok = new System.Windows.Forms.Label();
            this.panelOpis = new System.Windows.Forms.Panel();
            this.groupboxKPLimitAbsStan = new Infra.KP.Komponent.KPZATR.KPLimitAbsStanGroupBox();
            this.groupboxBiezacaUmowa = new System.Windows.Forms.GroupBox();
            this.panelBiezacaUmowa = new Infra.KP.Komponent.KPZATR.WarunkiUmowyPanel();
            this.panelOpisUmowy = new System.Windows.Forms.Panel();
            this.groupboxOpisUmowy = new System.Windows.Forms.GroupBox();
            this.panelWarunkiUmowy = new Infra.KP.Komponent.KPZATR.WarunkiUmowyPanel();
            this.grid = new Infra.Formy.InfraFlexGrid();
            this.label1 = new System.Windows.Forms.Label();
            this.dataset = new KPZATRLIMITYABSDataSet();
            this.groupNazwiskoImiona.SuspendLayout();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.panelNazwiskoImiona.SuspendLayout();
            this.panelFormularz.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceWybraneOsoby)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceTable1_Table2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceXKOP_Table1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceXKOP)).BeginInit();
            this.panelPrzyciski.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.panelSelekcja.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rokNumeric)).BeginInit();
            this.panelOpis.SuspendLayout();
            this.groupboxBiezacaUmowa.SuspendLayout();
            this.panelOpisUmowy.SuspendLayout();
            this.groupboxOpisUmowy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataset)).BeginInit();
            this.SuspendLayout();
            // 
            // groupNazwiskoImiona
            // 
            this.groupNazwiskoImiona.Size = new System.Drawing.Size(697, 103);
            // 
            // toolStripContainer
            // 
            this.toolStripContainer.BottomToolStripPanelVisible = true;
            // 
            // toolStripContainer.ContentPanel
            // 
            this.toolStripContainer.ContentPanel.Controls.Add(this.statusStrip);
            this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(697, 597);
            this.toolStripContainer.LeftToolStripPanelVisible = true;
            this.toolStripContainer.RightToolStripPanelVisible = true;
            this.toolStripContainer.Size = new System.Drawing.Size(697, 647);
            this.toolStripContainer.TopToolStripPanelVisible = true;
            // 
            // panelNazwiskoImiona
            // 
            this.panelNazwiskoImiona.Size = new System.Drawing.Size(697, 103);
            // 
            // panelFormularz
            // 
            this.panelFormularz.Controls.Add(this.grid);
            this.panelFormularz.Controls.Add(this.panelOpis);
            this.panelFormularz.Controls.Add(this.panelOpisUmowy);
            this.panelFormularz.Controls.Add(this.panelSelekcja);
            this.panelFormularz.Controls.Add(this.panelPrzyciski);
            this.panelFormularz.Location = new System.Drawing.Point(0, 103);
            this.panelFormularz.Size = new System.Drawing.Size(697, 472);
            this.panelFormularz.Controls.SetChildIndex(this.panelPrzyciski, 0);
            this.panelFormularz.Controls.SetChildIndex(this.panelSelekcja, 0);
            this.panelFormularz.Controls.SetChildIndex(this.panelOpisUmowy, 0);
            this.panelFormularz.Controls.SetChildIndex(this.panelOpis, 0);
            this.panelFormularz.Controls.SetChildIndex(this.grid, 0);
            this.panelFormularz.Controls.SetChildIndex(this.infraFormExtender, 0);
            // 
            // infraFormExtender
            // 
            this.infraFormExtender.Location = new System.Drawing.Point(6, 360);
            // 
            // bindingsourceXKOP_Table1
            // 
            this.bindingsourceXKOP_Table1.CurrentChanged += new System.EventHandler(this.bindingsourceXKOP_Table1_CurrentChanged_1);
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
            this.panelPrzyciski.Controls.Add(this.buttonBO);
            this.panelPrzyciski.Controls.Add(this.buttonUsun);
            this.panelPrzyciski.Controls.Add(this.buttonZmien);
            this.panelPrzyciski.Controls.Add(this.buttonDopisz);
            this.panelPrzyciski.Controls.Add(this.buttonEkwiwalent);
            this.panelPrzyciski.Controls.Add(this.buttonWymiar);
            this.panelPrzyciski.Controls.Add(this.filterCheckBox);
            this.panelPrzyciski.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelPrzyciski.Location = new System.Drawing.Point(0, 431);
            this.panelPrzyciski.Name = "panelPrzyciski";
            this.panelPrzyciski.Size = new System.Drawing.Size(697, 41);
            this.panelPrzyciski.TabIndex = 1;
            // 
            // buttonBO
            // 
            this.buttonBO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBO.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonBO.Location = new System.Drawing.Point(141, 9);
            this.buttonBO.Name = "buttonBO";
            this.buttonBO.Size = new System.Drawing.Size(80, 23);
            this.buttonBO.TabIndex = 6;
            this.buttonBO.Text = "Wylicz &BO";
            this.buttonBO.UseVisualStyleBackColor = true;
            // 
            // buttonUsun
            // 
            this.buttonUsun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUsun.Image = Infra.KP.Properties.Resources.Usuwanie;
            this.buttonUsun.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonUsun.Location = new System.Drawing.Point(610, 9);
            this.buttonUsun.Name = "buttonUsun";
            this.buttonUsun.Size = new System.Drawing.Size(75, 23);
            this.buttonUsun.TabIndex = 5;
            this.buttonUsun.Text = "&Usuń";
            this.buttonUsun.UseVisualStyleBackColor = true;
            // 
            // buttonZmien
            // 
            this.buttonZmien.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonZmien.Image = Infra.KP.Properties.Resources.Modyfikacja;
            this.buttonZmien.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonZmien.Location = new System.Drawing.Point(529, 9);
            this.buttonZmien.Name = "buttonZmien";
            this.buttonZmien.Size = new System.Drawing.Size(75, 23);
            this.buttonZmien.TabIndex = 4;
            this.buttonZmien.Text = "&Zmień";
            this.buttonZmien.UseVisualStyleBackColor = true;
            // 
            // buttonDopisz
            // 
            this.buttonDopisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDopisz.Image = Infra.KP.Properties.Resources.Dopisywanie;
            this.buttonDopisz.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDopisz.Location = new System.Drawing.Point(448, 9);
            this.buttonDopisz.Name = "buttonDopisz";
            this.buttonDopisz.Size = new System.Drawing.Size(75, 23);
            this.buttonDopisz.TabIndex = 3;
            this.buttonDopisz.Text = "&Dopisz";
            this.buttonDopisz.UseVisualStyleBackColor = true;
            // 
            // buttonEkwiwalent
            // 
            this.buttonEkwiwalent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEkwiwalent.Location = new System.Drawing.Point(330, 9);
            this.buttonEkwiwalent.Name = "buttonEkwiwalent";
            this.buttonEkwiwalent.Size = new System.Drawing.Size(112, 23);
            this.buttonEkwiwalent.TabIndex = 2;
            this.buttonEkwiwalent.Text = "Wylicz &ekwiwalent";
            this.buttonEkwiwalent.UseVisualStyleBackColor = true;
            // 
            // buttonWymiar
            // 
            this.buttonWymiar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonWymiar.Location = new System.Drawing.Point(227, 9);
            this.buttonWymiar.Name = "buttonWymiar";
            this.buttonWymiar.Size = new System.Drawing.Size(97, 23);
            this.buttonWymiar.TabIndex = 1;
            this.buttonWymiar.Text = "Wylicz &wymiar";
            this.buttonWymiar.UseVisualStyleBackColor = true;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusDataAktualizacjiOpis,
            this.statusDataAktualizacji,
            this.statusOperatorOpis,
            this.statusOperator});
            this.statusStrip.Location = new System.Drawing.Point(0, 575);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(697, 22);
            this.statusStrip.TabIndex = 5;
            this.statusStrip.Text = "statusStrip";
            // 
            // statusDataAktualizacjiOpis
            // 
            this.statusDataAktualizacjiOpis.Name = "statusDataAktualizacjiOpis";
            this.statusDataAktualizacjiOpis.Size = new System.Drawing.Size(134, 17);
            this.statusDataAktualizacjiOpis.Text = "Data ostatniej aktualizacji:";
            // 
            // statusDataAktualizacji
            // 
            this.statusDataAktualizacji.Name = "statusDataAktualizacji";
            this.statusDataAktualizacji.Size = new System.Drawing.Size(113, 17);
            this.statusDataAktualizacji.Text = "statusDataAktualizacji";
            // 
            // statusOperatorOpis
            // 
            this.statusOperatorOpis.Name = "statusOperatorOpis";
            this.statusOperatorOpis.Size = new System.Drawing.Size(67, 17);
            this.statusOperatorOpis.Text = "Wprowadził:";
            // 
            // statusOperator
            // 
            this.statusOperator.Name = "statusOperator";
            this.statusOperator.Size = new System.Drawing.Size(81, 17);
            this.statusOperator.Text = "statusOperator";
            // 
            // panelSelekcja
            // 
            this.panelSelekcja.Controls.Add(this.grumowCombo);
            this.panelSelekcja.Controls.Add(this.labelGrUmow);
            this.panelSelekcja.Controls.Add(this.absencjaProstySlownik);
            this.panelSelekcja.Controls.Add(this.labelSymbolAbsencji);
            this.panelSelekcja.Controls.Add(this.rokNumeric);
            this.panelSelekcja.Controls.Add(this.labelRok);
            this.panelSelekcja.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSelekcja.Location = new System.Drawing.Point(0, 0);
            this.panelSelekcja.Name = "panelSelekcja";
            this.panelSelekcja.Size = new System.Drawing.Size(697, 55);
            this.panelSelekcja.TabIndex = 2;
            // 
            // grumowCombo
            // 
            this.grumowCombo._NazwaPola = "";
            this.grumowCombo._PierwszaWartosc = -1;
            this.grumowCombo._Wymagane = false;
            this.grumowCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.grumowCombo.FormattingEnabled = true;
            this.grumowCombo.Location = new System.Drawing.Point(105, 22);
            this.grumowCombo.Name = "grumowCombo";
            this.grumowCombo.NullText = null;
            this.grumowCombo.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.grumowCombo.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.grumowCombo.Size = new System.Drawing.Size(104, 21);
            this.grumowCombo.TabIndex = 6;
            // 
            // labelGrUmow
            // 
            this.labelGrUmow.AutoSize = true;
            this.labelGrUmow.Location = new System.Drawing.Point(102, 6);
            this.labelGrUmow.Name = "labelGrUmow";
            this.labelGrUmow.Size = new System.Drawing.Size(80, 13);
            this.labelGrUmow.TabIndex = 5;
            this.labelGrUmow.Text = "umowa o pracę";
            // 
            // absencjaProstySlownik
            // 
            this.absencjaProstySlownik._MaskaInfra = false;
            this.absencjaProstySlownik.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.absencjaProstySlownik.CzlonPo = "";
            this.absencjaProstySlownik.CzlonPrzed = "";
            this.absencjaProstySlownik.EditMask = null;
            this.absencjaProstySlownik.KlasaDziedzinowa = "Infra.XInfra.XSlSkPl";
            this.absencjaProstySlownik.Location = new System.Drawing.Point(306, 23);
            this.absencjaProstySlownik.MaxLength = 8;
            this.absencjaProstySlownik.Name = "absencjaProstySlownik";
            this.absencjaProstySlownik.NullText = null;
            this.absencjaProstySlownik.PlikDLL = "xinfra.dll";
            this.absencjaProstySlownik.Size = new System.Drawing.Size(307, 20);
            this.absencjaProstySlownik.StosunekDlugosci = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.absencjaProstySlownik.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
            this.absencjaProstySlownik.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.absencjaProstySlownik.TabIndex = 4;
            this.absencjaProstySlownik.Wartosc = null;
            // 
            // labelSymbolAbsencji
            // 
            this.labelSymbolAbsencji.AutoSize = true;
            this.labelSymbolAbsencji.Location = new System.Drawing.Point(303, 7);
            this.labelSymbolAbsencji.Name = "labelSymbolAbsencji";
            this.labelSymbolAbsencji.Size = new System.Drawing.Size(81, 13);
            this.labelSymbolAbsencji.TabIndex = 3;
            this.labelSymbolAbsencji.Text = "symbol absencji";
            // 
            // rokNumeric
            // 
            this.rokNumeric.Location = new System.Drawing.Point(227, 23);
            this.rokNumeric.Name = "rokNumeric";
            this.rokNumeric.Size = new System.Drawing.Size(62, 20);
            this.rokNumeric.TabIndex = 2;
            // 
            // labelRok
            // 
            this.labelRok.AutoSize = true;
            this.labelRok.Location = new System.Drawing.Point(225, 7);
            this.labelRok.Name = "labelRok";
            this.labelRok.Size = new System.Drawing.Size(22, 13);
            this.labelRok.TabIndex = 1;
            this.labelRok.Text = "rok";
            // 
            // panelOpis
            // 
            this.panelOpis.Controls.Add(this.groupboxKPLimitAbsStan);
            this.panelOpis.Controls.Add(this.groupboxBiezacaUmowa);
            this.panelOpis.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelOpis.Location = new System.Drawing.Point(0, 55);
            this.panelOpis.Name = "panelOpis";
            this.panelOpis.Size = new System.Drawing.Size(697, 169);
            this.panelOpis.TabIndex = 5;
            // 
            // groupboxKPLimitAbsStan
            // 
            this.groupboxKPLimitAbsStan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupboxKPLimitAbsStan.Location = new System.Drawing.Point(0, 74);
            this.groupboxKPLimitAbsStan.Name = "groupboxKPLimitAbsStan";
            this.groupboxKPLimitAbsStan.Size = new System.Drawing.Size(697, 95);
            this.groupboxKPLimitAbsStan.TabIndex = 3;
            // 
            // groupboxBiezacaUmowa
            // 
            this.groupboxBiezacaUmowa.Controls.Add(this.panelBiezacaUmowa);
            this.groupboxBiezacaUmowa.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupboxBiezacaUmowa.Location = new System.Drawing.Point(0, 0);
            this.groupboxBiezacaUmowa.Name = "groupboxBiezacaUmowa";
            this.groupboxBiezacaUmowa.Padding = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.groupboxBiezacaUmowa.Size = new System.Drawing.Size(697, 74);
            this.groupboxBiezacaUmowa.TabIndex = 2;
            this.groupboxBiezacaUmowa.TabStop = false;
            this.groupboxBiezacaUmowa.Text = "Informacje o bieżącej umowie";
            // 
            // panelBiezacaUmowa
            // 
            this.panelBiezacaUmowa.AllowMessage_NieWskazanoUmowy = true;
            this.panelBiezacaUmowa.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBiezacaUmowa.Location = new System.Drawing.Point(3, 19);
            this.panelBiezacaUmowa.Name = "panelBiezacaUmowa";
            this.panelBiezacaUmowa.Size = new System.Drawing.Size(691, 52);
            this.panelBiezacaUmowa.TabIndex = 2;
            this.panelBiezacaUmowa.TrybWyborUmowy = false;
            // 
            // panelOpisUmowy
            // 
            this.panelOpisUmowy.Controls.Add(this.groupboxOpisUmowy);
            this.panelOpisUmowy.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelOpisUmowy.Location = new System.Drawing.Point(0, 373);
            this.panelOpisUmowy.Name = "panelOpisUmowy";
            this.panelOpisUmowy.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.panelOpisUmowy.Size = new System.Drawing.Size(697, 58);
            this.panelOpisUmowy.TabIndex = 6;
            // 
            // groupboxOpisUmowy
            // 
            this.groupboxOpisUmowy.Controls.Add(this.panelWarunkiUmowy);
            this.groupboxOpisUmowy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupboxOpisUmowy.Location = new System.Drawing.Point(0, 8);
            this.groupboxOpisUmowy.Name = "groupboxOpisUmowy";
            this.groupboxOpisUmowy.Padding = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.groupboxOpisUmowy.Size = new System.Drawing.Size(697, 50);
            this.groupboxOpisUmowy.TabIndex = 1;
            this.groupboxOpisUmowy.TabStop = false;
            this.groupboxOpisUmowy.Text = "warunki umowy (do wskazanego zapisu z tablicy limitów)";
            // 
            // panelWarunkiUmowy
            // 
            this.panelWarunkiUmowy.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelWarunkiUmowy.Location = new System.Drawing.Point(3, 19);
            this.panelWarunkiUmowy.Name = "panelWarunkiUmowy";
            this.panelWarunkiUmowy.Size = new System.Drawing.Size(691, 26);
            this.panelWarunkiUmowy.TabIndex = 2;
            this.panelWarunkiUmowy.TrybWyborUmowy = false;
            // 
            // grid
            // 
            this.grid.AllowEditing = true;
            this.grid.AutoSearchDelay = 5D;
            this.grid.ColumnInfo = resources.GetString("grid.ColumnInfo");
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.ExtendLastCol = false;
            this.grid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.grid.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.grid.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.grid.Location = new System.Drawing.Point(0, 224);
            this.grid.Name = "grid";
            this.grid.OriginalFilter = "";
            this.grid.Rows.DefaultSize = 17;
            this.grid.Rows.Fixed = 2;
            this.grid.Size = new System.Drawing.Size(697, 149);
            this.grid.StyleInfo = resources.GetString("grid.StyleInfo");
            this.grid.TabIndex = 7;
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
            this.dataset.DataSetName = "KPZATRLIMITYABSDataSet";
            this.dataset.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // KPZATR_LIMITYABS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(697, 671);
            this.Name = "KPZATR_LIMITYABS";
            this.Text = "KPZATR_LIMITYABS";
            this.groupNazwiskoImiona.ResumeLayout(false);
            this.groupNazwiskoImiona.PerformLayout();
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.ContentPanel.PerformLayout();
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.panelNazwiskoImiona.ResumeLayout(false);
            this.panelFormularz.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceWybraneOsoby)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceTable1_Table2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceXKOP_Table1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceXKOP)).EndInit();
            this.panelPrzyciski.ResumeLayout(false);
            this.panelPrzyciski.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.panelSelekcja.ResumeLayout(false);
            this.panelSelekcja.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rokNumeric)).EndInit();
            this.panelOpis.ResumeLayout(false);
            this.groupboxBiezacaUmowa.ResumeLayout(false);
            this.panelOpisUmowy.ResumeLayout(false);
            this.groupboxOpisUmowy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataset)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
