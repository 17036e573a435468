/*
 * Shows the employment contracts of the person picked in the shared person-selection context, with
 * actions to add, change, annex, end or delete a contract and to open its documents. The
 * constructor takes the context controller's dataset and binds a person source (XKOP, sorted by
 * NrEwid) to a child source of that person's contracts through the XKOP_KPKUPiC_FK relation, shown
 * in the grid. Each action first copies the current grid row into the controller's KpKUPiC object
 * and then calls the matching controller method. The button panel is shown only when the operator
 * holds rights for every payroll system named in the contract's history. Closing the form gives
 * the shared dataset back its original sort.
 */
using System;
using System.Data;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.ComponentModel;
using C1.Win.C1FlexGrid;
using C1.Win.C1TrueDBGrid;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPDOKPRAC;

namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// Okno wyświetlające umowy o pracę wraz z zakończeniami umów.
    /// </summary>
    public class KPZATR_UP : OknoWybranaOsobaXKOP
    {
        #region Zmienne lokalne klasy

        /// <summary>
        /// Holds the XKOP default-view sort found before this form changed it, so the FormClosing
        /// handler can restore it.
        /// </summary>
        private WartosciPoczatkowe wartosciPoczatkowe = null;

        /// <summary>
        /// Klasa kontroler dla obsługi danego okna.
        /// </summary>
        CtrlKPZATR_UP referencjaCtrl = null;
        /// <summary>
        /// Operator rights from the context controller; used for the per-system permission checks
        /// and passed to the documents controller.
        /// </summary>
        Uprawnienia uprawnienia = null;

        #region Komponenty okna

        private InfraFlexGrid gridRachunki;
        private Panel panelOpis;
        private Panel panelPrzyciski;
        private FilterCheckBox filterCheckBox;

        private Button buttonUsun;
        private Button buttonZakoncz;
        private Button buttonAneksy;
        private Button buttonDopisz;
        private Button buttonOK;
        private GroupBox groupOpis;
        private Label labelPoleOpis2;
        private Label labelPoleOpis1;
        private TextBox opis2Text;
        private TextBox opis1Text;
        private BindingSource bindingsourceTable1_Table2;
        private Button btnDokumenty;
        private ToolTip toolTip;
        private BindingSource bindingsourceXKOP;
        /// <summary>
        /// The designer creates its own instance, but the constructor replaces it with the context
        /// controller's dataset, so all bindings point at shared data.
        /// </summary>
        KPZATRDataSet dataset;
        #endregion
        #endregion

        #region Konstruktory
        /// <summary>
        /// Without a controller, context or context dataset, the form keeps only what
        /// InitializeComponent built: no bindings, no FormClosing handler and no form extender.
        /// </summary>
        public KPZATR_UP(CtrlKPZATR_UP ctrl) : base(ctrl)
        {
            InitializeComponent();

            wartosciPoczatkowe = new WartosciPoczatkowe();

            referencjaCtrl = ctrl;

            //wyluskanie obsługiwanego DataSet'a
            if (ctrl != null && ctrl.CtrlKontekstowa != null && ctrl.CtrlKontekstowa.DataSetKontekstowej != null)
            {
                wyborosobDataSet = referencjaCtrl.WyborOsobKontekst.WyborOsobDataSet;
                dataset = referencjaCtrl.CtrlKontekstowa.DataSetKontekstowej as KPZATRDataSet;
                uprawnienia = referencjaCtrl.CtrlKontekstowa.UprawnieniaOperatora;

                // Order matters: InitControls reads the controller's dictionary for the grid
                // column, and InitDataBindings needs dataset and wyborosobDataSet already assigned
                // above.
                InitControls();
                InitDataBindings();

                buttonOK.Enabled = false;

                this.FormClosing += new FormClosingEventHandler(KPZATR_UP_FormClosing);
                // Visible is still false in the constructor, so this call does not change the
                // panel. OtworzOknoDoEdycji calls PokazUkryjPanelPrzyciskow before showing a
                // dialog and after showing the form.
                bindingsourceXKOP_Table1_CurrentChanged(bindingsourceXKOP_Table1, EventArgs.Empty);
                infraFormExtender.ExtendForm();
            }
        }

        #endregion

        #region Metody obsługujące DataBinding
        /// <summary>
        /// Inicjalizacja kontrolek wizualnych dziedziczonych z BackendDRO.OknoDlaWybranejOsoby
        /// </summary>
        private void InitControls()
        {
            this.Text = "Umowy o pracę";

            this.panelOpis.Visible = false;
            this.filterCheckBox.Visible = false;

            nazwiskoTextBox.ReadOnly = true;
            imie1TextBox.ReadOnly = true;
            imie2TextBox.ReadOnly = true;
            opis1Text.ReadOnly = true;
            opis2Text.ReadOnly = true;

            bindingNavigator.Stretch = true;
            
            // Gives the grid column a DataMap from the controller's dictionary, so stored
            // end-of-contract codes appear as their dictionary text.
            gridRachunki.Cols["_OpisKodZakoncz"].DataMap = referencjaCtrl.CtrlKontekstowa.ZATRDataSet.KPSlZUmowyDictionary;

        }

        /// <summary>
        /// Inicjalizacja DatBinding'ów
        /// </summary>
        private void InitDataBindings()
        {
            bindingsourceXKOP.DataSource = dataset;
            bindingsourceXKOP.DataMember = "XKOP";
            // Captured before the sort below overwrites it; KPZATR_UP_FormClosing writes this
            // value back.
            wartosciPoczatkowe.xkopewosDataSet_XKOP_DefaultView_Sort = dataset.XKOP.DefaultView.Sort;
            bindingsourceXKOP.Sort = dataset.XKOP.NrEwidColumn.ColumnName;
            // Sorting the default view by NrEwid is also what lets WczytanieDanychWybranejOsoby
            // locate the person with DefaultView.Find.
            dataset.XKOP.DefaultView.Sort = dataset.XKOP.NrEwidColumn.ColumnName;

            bindingsourceXKOP_Table1.DataSource = bindingsourceXKOP;
            // The child source follows the current XKOP row, so the grid lists only the contracts
            // of that person, ordered by contract start date.
            bindingsourceXKOP_Table1.DataMember = "XKOP_KPKUPiC_FK";
            bindingsourceXKOP_Table1.Sort = dataset.KPKUPiC.DataUmowyOdColumn.ColumnName;

            //Wybrana osoba
            nrewidTextBox.DataBindings.Add("Text", bindingsourceWybraneOsoby, wyborosobDataSet.XKOPWybraneOsobyforWYBOROSOB.NrEwidColumn.ColumnName);
            nazwiskoTextBox.DataBindings.Add("Text", bindingsourceWybraneOsoby, wyborosobDataSet.XKOPWybraneOsobyforWYBOROSOB.NazwiskoColumn.ColumnName);
            imie1TextBox.DataBindings.Add("Text", bindingsourceWybraneOsoby, wyborosobDataSet.XKOPWybraneOsobyforWYBOROSOB.Imie1Column.ColumnName);
            imie2TextBox.DataBindings.Add("Text", bindingsourceWybraneOsoby, wyborosobDataSet.XKOPWybraneOsobyforWYBOROSOB.Imie2Column.ColumnName);

            gridRachunki.SetDataBinding(bindingsourceXKOP_Table1, "");

            // Only contract rows whose TypUmowy column equals 1 are listed; the grid's
            // OriginalFilter gets the same expression so its own filtering keeps this base
            // condition.
            this.bindingsourceXKOP_Table1.Filter = dataset.KPKUPiC.TypUmowyColumn.ColumnName + " = 1";
            this.gridRachunki.OriginalFilter = dataset.KPKUPiC.TypUmowyColumn.ColumnName + " = 1";

            //ustawienie odblokowania lub blokady przycisków
            Binding b = new Binding("Enabled", bindingsourceXKOP_Table1, "DataZakoncz");
            // Format and Parse both turn DataZakoncz into a bool through DataZakonczEnableDisable,
            // so Zakończ is enabled only for contracts without a real end date.
            b.Format += new ConvertEventHandler(DataZakonczEnableDisable);
            b.Parse += new ConvertEventHandler(DataZakonczEnableDisable);
            buttonZakoncz.DataBindings.Clear();
            buttonZakoncz.DataBindings.Add(b);

            //ustawienie odblokowania lub blokady przycisków
            Binding c = new Binding("Enabled", bindingsourceXKOP_Table1, "DataZakoncz");
            c.Format += new ConvertEventHandler(DataZakonczEnableDisable);
            c.Parse += new ConvertEventHandler(DataZakonczEnableDisable);
            // The buttons only show the contract's state: Mono wrote their Enabled back into DataZakoncz and the window did not close.
            b.DataSourceUpdateMode = c.DataSourceUpdateMode = DataSourceUpdateMode.Never;
            buttonZmien.DataBindings.Clear();
            buttonZmien.DataBindings.Add(c);
        }
        #endregion        

        #region Przeciążenie metod nadrzędnego ekranu
        /// <summary>
        /// Metoda uruchamia okno do wprowadzania danych, jeżeli okno nie jest otwarte
        /// powoduje załadowanie danych do tego okna.
        /// </summary>
        /// <param name="oknowywolujace">okno wołające</param>
        /// <param name="showInTaskbar">bool informujący czy ma być wyświetlone na TaskBar</param>
        /// <param name="dialog">bool informujący czy wyświetlić jako dialog</param>
        /// <param name="ukryjMenu">bool informujący czy ukryć pasek menu</param>
        public override void OtworzOknoDoEdycji(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            // Re-applies the NrEwid sort before loading the person, because
            // WczytanieDanychWybranejOsoby finds the row with DefaultView.Find, which depends on
            // this sort key.
            dataset.XKOP.DefaultView.Sort = dataset.XKOP.NrEwidColumn.ColumnName;
            this.WczytanieDanychWybranejOsoby();
            base.TrybPracyOkna = TrybPracyOknaEnum.EDYCJA;
            if (this.MainMenuStrip != null)
            {
                // Menus merge only once: AllowMerge is cleared after the first call, so opening
                // the window again does not merge the caller's menu a second time.
                if (this.MainMenuStrip.AllowMerge)
                {
                    if ((oknowywolujace != null) && (oknowywolujace.MainMenuStrip != null))
                        ToolStripManager.Merge(oknowywolujace.MainMenuStrip, this.MainMenuStrip);
                }
                this.MainMenuStrip.AllowMerge = false;
            }
            if (this.Visible)
            {
                this.Activate();
            }
            else
            {
                this.ShowInTaskbar = showInTaskbar;
                this.MainMenuStrip.Enabled = !ukryjMenu;
                if (dialog)
                {
                    // ShowDialog blocks until the dialog closes, so the panel has to be set here
                    // first; the call after the if/else then runs only once the dialog is gone.
                    PokazUkryjPanelPrzyciskow();
                    this.ShowDialog(oknowywolujace);
                }
                else
                {
                    this.Show(oknowywolujace);
                }
            }
            // Runs for every path (activated, shown modeless or closed dialog) so the button panel
            // matches the current contract's permissions.
            PokazUkryjPanelPrzyciskow();
        }

        /// <summary>
        /// Reduces the form to its grid for embedding in another window: menus, the person header,
        /// the description and button panels are hidden, the minimum size drops to 1x1 and key
        /// handling by the extender is suppressed. The menu strip is detached and the field set to
        /// null, and the configured form itself is returned.
        /// </summary>
        public KPZATR_UP DajOknoTylkoSiatka()
        {

            this.TrybPracyOkna = TrybPracyOknaEnum.EDYCJA;
            this.WczytanieDanychWybranejOsoby();

            if (this.MainMenuStrip != null)
            {
                this.MainMenuStrip.Visible = false;
            }
            menuStrip.Visible = false;
            menuStrip.Parent = null;
            menuStrip = null;
            panelNazwiskoImiona.Visible = false;
            panelOpis.Visible = false;
            panelPrzyciski.Visible = false;
            this.MinimumSize = new System.Drawing.Size(1, 1);
            toolStripContainer.TopToolStripPanelVisible = false;
            infraFormExtender.SupressKeyEvents = true;
            infraFormExtender.HideSplash();
            return this;

        }

        /// <summary>
        /// Metoda uruchamia okno do wprowadzania danych, jeżeli okno nie jest otwarte
        /// ale z domyślnymi ustawieniami Taskbar = false i dialog = false
        /// powoduje załadowanie danych do tego okna.
        /// </summary>
        /// <param name="oknowywolujace">okno wołające</param>
        public override void OtworzOknoDoEdycji(Form oknowywolujace)
        {
            OtworzOknoDoEdycji(oknowywolujace, false, false, false);
        }

        #endregion

        #region Metody do obłsugi zdarzeń

        /// <summary>
        /// Metoda obsługuje zdarzenie zmiany bieżącego stanowiska.
        /// Służy do wyświetlenia danych o wybranej osobie i stanowisku.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bindingsourceXKOP_Table1_CurrentChanged(object sender, EventArgs e)
        {
            // Checks permissions only while the form is visible; any exception from the check is
            // swallowed, so the panel keeps its previous visibility.
            if (this.bindingsourceXKOP_Table1.Current != null && this.Visible)
            {
                try
                {
                    PokazUkryjPanelPrzyciskow();
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Both flags start true, so a contract with no history rows, or only rows with a blank
        /// sysWynagr, leaves the panel and the Dokumenty button visible. Every non-blank system
        /// must pass: with history systems A and B, and UmowaEdycja granted on A but not B, the
        /// panel is hidden. UmowaEdycja controls the whole panel, PlaceEdycja only the Dokumenty
        /// button.
        /// </summary>
        private void PokazUkryjPanelPrzyciskow()
        {
            if (this.bindingsourceXKOP_Table1.Current != null)
            {
                bool uprawniony = true, uprawnionyDok = true;
                CntrlXSlowOperator cSO = new CntrlXSlowOperator(uprawnienia);
                var uprRow = bindingsourceXKOP_Table1.Current as DataRowView;
                var kHPRow = (KPZATRDataSet.KPKUPiCRow)uprRow.Row;
                DataSet ds = new DataSet();
                // Pobierz historię umowy
                Dziedzinowa.KPKHP.ZapisyHistoriaUmowyUAP(kHPRow.NrEwid, kHPRow.TypUmowy[0], kHPRow.NrUmowy, ds);

                foreach (DataRow dataRow in ds.Tables[0].Rows) // Przeszukaj wszystkie zapisy historii
                {
                    Dziedzinowa.KPKHP hRow = Dziedzinowa.KPKHP.DataRow2KPKHP(dataRow);
                    if (!String.IsNullOrWhiteSpace(hRow.sysWynagr))
                    {
                        uprawniony = uprawniony && cSO.CzyUprawniony("XSW", uprawnienia.Login, "UmowaEdycja", hRow.sysWynagr);
                        uprawnionyDok = uprawnionyDok && cSO.CzyUprawniony("XSW", uprawnienia.Login, "PlaceEdycja", hRow.sysWynagr);
                    }
                }
                panelPrzyciski.Visible = uprawniony;
                btnDokumenty.Visible = uprawnionyDok;
            }
        }

        /// <summary>
        /// Metoda obsługujaca akcje dopisania kolejnej umowy dla pracownika - wywołana po wciśnięciu dopisz.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void infraForm4Buttons_DopiszClick(object sender, EventArgs e)
        {
            referencjaCtrl.Wywolanie_Dopisz(this);
        }

        private void buttonZmien_Click(object sender, EventArgs e)
        {
            // Stops when no contract could be copied into the controller; otherwise errors from
            // the change action go to the standard modification-failed dialog.
            if (!PrzeksztalcenieDoObiektuDziedzinowej()) return;
            try
            {
                referencjaCtrl.Wywolanie_Zmien(this);
            }
            catch (Exception ex)
            {

                OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, ex);
            }
        }
        /// <summary>
        /// Metoda obsługuje akcje usuwania danych.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void infraForm4Buttons_UsunClick(object sender, EventArgs e)
        {
            if (!PrzeksztalcenieDoObiektuDziedzinowej()) return;
            // The prompt calls the contract "podstawowej" when podstDodat equals the symbol of
            // TypUmowyOPraceEnum.PODSTAWOWA and "dodatkowej" in every other case, then warns that
            // the related data goes with it.
            if (OknaDialogowe.QuestionSzablon("Czy decydujesz się na anulowanie umowy " +
                (referencjaCtrl.KpKUPiC.podstDodat == new TypUmowyOPrace(TypUmowyOPraceEnum.PODSTAWOWA).Symbol ? "podstawowej" : "dodatkowej") +
                " z dnia " + referencjaCtrl.KpKUPiC.dataUmowyOd.ToShortDateString() + " ? Usunięcie umowy spowoduje " +
                "usunięcie wszystkich danych związanych z tą umową: kary, nagrody, badania lekarskie, kursy BHP, " +
                "limity absencji itp.")
                == DialogResult.Yes)
            {
                try
                {
                    referencjaCtrl.WywolanieKPZATR_UP_USUN(this);
                }
                catch (Exception ex)
                {
                    OknaDialogowe.UsuniecieNiePowiodloSie(this, ex);
                }
            }
        }

        /// <summary>
        /// Metoda obsługuje akcje uruchomienia procesu rozwiązania/zakończenia umowy o pracę.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void infraForm4Buttons_OkClick(object sender, EventArgs e)
        {
            // The return value is ignored, so the form closes even when no row could be converted.
            this.PrzeksztalcenieDoObiektuDziedzinowej();
            this.Close();
        }

        void KPZATR_UP_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The dataset comes from the context controller and outlives this form. The sorts set
            // here are cleared or restored so later users of it do not inherit them.
            bindingsourceXKOP.Sort = "";
            bindingsourceXKOP_Table1.Sort = "";
            dataset.XKOP.DefaultView.Sort = wartosciPoczatkowe.xkopewosDataSet_XKOP_DefaultView_Sort;
        }
        #endregion

        #region Metody pomocnicze
        /// <summary>
        /// Metoda służące przekształceniu aktualnego wiersza grida KPwXKP na obiekt 
        /// dziedzinowy KPKUPiC i umieszczeniu go w kontrolerze
        /// </summary>
        private bool PrzeksztalcenieDoObiektuDziedzinowej()
        {
            if (gridRachunki._BiezacyRekordIndeks < 0)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyKP.KPZATR.KP006(" pracownika do dalszego przetwarzania"));
                return false;
            }
            try
            {
                if (((DataRowView)this.bindingsourceXKOP_Table1.Current).Row == null) return false;
            }
            catch { return false; }

            try
            {
                referencjaCtrl.KpKUPiC = KPKUPiC.DataRow2KPKUPiC(((DataRowView)this.bindingsourceXKOP_Table1.Current).Row);
            }
            catch
            {
                OknaDialogowe.ErrorSzablon(KomunikatyXINFRA.XKP.XKP008("wybranej umowy o pracę"));
                return false;
            }
            return true;
        }


        /// <summary>
        /// WyliczStaze runs after the if whether or not the conversion succeeded, using the type,
        /// NrEwid and contract number held in referencjaCtrl.KpKUPiC at that moment; both output
        /// dates are discarded.
        /// </summary>
        private void buttonZakoncz_Click(object sender, EventArgs e)
        {
            if (PrzeksztalcenieDoObiektuDziedzinowej()) referencjaCtrl.Wywolanie_Zakoncz(this);
            CtrlKPZATR_STAZ cSTAZ = new CtrlKPZATR_STAZ(referencjaCtrl.CtrlKontekstowa);
            DateTime dataL4, dataL3;
            cSTAZ.WyliczStaze(new DSFrmKPZATR_STAZ(), referencjaCtrl.KpKUPiC.typUmowy, referencjaCtrl.KpKUPiC.nrEwid, referencjaCtrl.KpKUPiC.nrUmowy, out dataL4, out dataL3);
        }

        /// <summary>
        /// Same sequence as for Zakończ: the annex action runs only after a successful conversion,
        /// then seniority is recalculated from the controller's current KpKUPiC.
        /// </summary>
        private void buttonAneksy_Click(object sender, EventArgs e)
        {
            if (PrzeksztalcenieDoObiektuDziedzinowej()) referencjaCtrl.Wywolanie_Aneks(this);
            CtrlKPZATR_STAZ cSTAZ = new CtrlKPZATR_STAZ(referencjaCtrl.CtrlKontekstowa);
            DateTime dataL4, dataL3;
            cSTAZ.WyliczStaze(new DSFrmKPZATR_STAZ(), referencjaCtrl.KpKUPiC.typUmowy, referencjaCtrl.KpKUPiC.nrEwid, referencjaCtrl.KpKUPiC.nrUmowy, out dataL4, out dataL3);
        }

        /// <summary>
        /// Any exception, including a missing current row, is swallowed and nothing opens. The
        /// local named nrUmowy carries the TypUmowy value and idDokPrac carries NrUmowy; the
        /// documents dictionary gets NrEwid, type, number and the person's SySlow in that order.
        /// </summary>
        private void btnDokumenty_Click(object sender, EventArgs e)
        {
            try
            {
                KPZATRDataSet.KPKUPiCRow rUP = (KPZATRDataSet.KPKUPiCRow)((DataRowView)bindingsourceXKOP_Table1.Current).Row;
                CntrlKPDOKPRAC cDOKPRAC = new CntrlKPDOKPRAC(uprawnienia);
                string nrUmowy = rUP.TypUmowy;
                string idDokPrac = rUP.NrUmowy;
                cDOKPRAC.PokazSlownik(rUP.NrEwid, nrUmowy, idDokPrac, null, null, rUP.XKOPRow.SySlow, CntrlKPDOKPRAC.TypUmowy.UP, this);
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Changes only bool targets fed by a DateTime or DBNull; other values pass through
        /// unchanged. DBNull gives true, a date on or before XKPConst.DataMinimalna gives true, and
        /// any later date gives false, which disables Zakończ and Zmień for a contract already
        /// ended.
        /// </summary>
        private void DataZakonczEnableDisable(object sender, ConvertEventArgs cevent)
        {
            // Test for the correct display type
            Type displayType = cevent.DesiredType;
            Type valueType = cevent.Value.GetType();

            if (displayType == typeof(bool) && (valueType == typeof(DateTime) || valueType == typeof(DBNull)))
            {
                cevent.Value = valueType == typeof(DBNull) || (DateTime)cevent.Value <= XKPConst.DataMinimalna;
            }
        }
        #endregion // koniec Metody pomocnicze

        #region Przedefiniowania inne / odziedziczone / virtual / override
        /// <summary>
        /// Metoda służąca wczytaniu aktualnie wybranej osoby.
        /// </summary>
        public override void WczytanieDanychWybranejOsoby()
        {
            // Under Mono, EndInit of the shared binding source in InitializeComponent already raises CurrentChanged,
            // before the constructor has set the controller; OtworzOknoDoEdycji reads the person again.
            if (referencjaCtrl == null) return;
            // The base load runs before the controller refreshes its dataset from the chosen
            // person, and the position is set last, when the rows are in place.
            base.WczytanieDanychWybranejOsoby();
            referencjaCtrl.WczytanieDanychWybranejOsobyDataSet();
            // Find searches on the NrEwid sort key and returns the matching row's index in the
            // default view, which also has the binding source's NrEwid order, so the grid shows
            // that person's contracts.
            bindingsourceXKOP.Position = dataset.XKOP.DefaultView.Find(referencjaCtrl.WybranaOsoba.NrEwid);
            XKOP xkop = referencjaCtrl.XKop;
        }

        #endregion // Przedefiniowania inne / odziedziczone / virtual / override

        #region Generated Code
        private Button buttonZmien;
        /// <summary>
        /// Public, and the source whose CurrentChanged drives the permission check and whose
        /// DataZakoncz drives the Enabled bindings of Zakończ and Zmień.
        /// </summary>
        public BindingSource bindingsourceXKOP_Table1;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds and lays out the controls and binding sources; grid columns and styles come from
        /// the form's resources. Its BeginInit/EndInit pairs let the binding sources raise events
        /// before the constructor has assigned the controller.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KPZATR_UP));
            this.panelPrzyciski = new System.Windows.Forms.Panel();
            this.buttonZmien = new System.Windows.Forms.Button();
            this.btnDokumenty = new System.Windows.Forms.Button();
            this.buttonUsun = new System.Windows.Forms.Button();
            this.buttonZakoncz = new System.Windows.Forms.Button();
            this.buttonAneksy = new System.Windows.Forms.Button();
            this.buttonDopisz = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.filterCheckBox = new Infra.Formy.FilterCheckBox();
            this.gridRachunki = new Infra.Formy.InfraFlexGrid();
            this.bindingsourceTable1_Table2 = new System.Windows.Forms.BindingSource(this.components);
            this.bindingsourceXKOP_Table1 = new System.Windows.Forms.BindingSource(this.components);
            this.panelOpis = new System.Windows.Forms.Panel();
            this.groupOpis = new System.Windows.Forms.GroupBox();
            this.opis2Text = new System.Windows.Forms.TextBox();
            this.opis1Text = new System.Windows.Forms.TextBox();
            this.labelPoleOpis2 = new System.Windows.Forms.Label();
            this.labelPoleOpis1 = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.bindingsourceXKOP = new System.Windows.Forms.BindingSource(this.components);
            this.dataset = new Infra.KP.Kadry.KPZATR.KPZATRDataSet();
            this.groupNazwiskoImiona.SuspendLayout();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.panelNazwiskoImiona.SuspendLayout();
            this.panelFormularz.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceWybraneOsoby)).BeginInit();
            this.panelPrzyciski.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRachunki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceTable1_Table2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceXKOP_Table1)).BeginInit();
            this.panelOpis.SuspendLayout();
            this.groupOpis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceXKOP)).BeginInit();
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
            this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(697, 339);
            this.toolStripContainer.LeftToolStripPanelVisible = true;
            this.toolStripContainer.RightToolStripPanelVisible = true;
            this.toolStripContainer.Size = new System.Drawing.Size(697, 389);
            this.toolStripContainer.TopToolStripPanelVisible = true;
            // 
            // panelNazwiskoImiona
            // 
            this.panelNazwiskoImiona.Size = new System.Drawing.Size(697, 103);
            // 
            // panelFormularz
            // 
            this.panelFormularz.Controls.Add(this.gridRachunki);
            this.panelFormularz.Controls.Add(this.panelOpis);
            this.panelFormularz.Controls.Add(this.panelPrzyciski);
            this.panelFormularz.Location = new System.Drawing.Point(0, 103);
            this.panelFormularz.Size = new System.Drawing.Size(697, 236);
            this.panelFormularz.Controls.SetChildIndex(this.panelPrzyciski, 0);
            this.panelFormularz.Controls.SetChildIndex(this.panelOpis, 0);
            this.panelFormularz.Controls.SetChildIndex(this.gridRachunki, 0);
            this.panelFormularz.Controls.SetChildIndex(this.infraFormExtender, 0);
            // 
            // panelPrzyciski
            // 
            this.panelPrzyciski.Controls.Add(this.buttonZmien);
            this.panelPrzyciski.Controls.Add(this.btnDokumenty);
            this.panelPrzyciski.Controls.Add(this.buttonUsun);
            this.panelPrzyciski.Controls.Add(this.buttonZakoncz);
            this.panelPrzyciski.Controls.Add(this.buttonAneksy);
            this.panelPrzyciski.Controls.Add(this.buttonDopisz);
            this.panelPrzyciski.Controls.Add(this.buttonOK);
            this.panelPrzyciski.Controls.Add(this.filterCheckBox);
            this.panelPrzyciski.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelPrzyciski.Location = new System.Drawing.Point(0, 195);
            this.panelPrzyciski.Name = "panelPrzyciski";
            this.panelPrzyciski.Size = new System.Drawing.Size(697, 41);
            this.panelPrzyciski.TabIndex = 1;
            // 
            // buttonZmien
            // 
            this.buttonZmien.Image = global::Infra.KP.Properties.Resources.Modyfikacja;
            this.buttonZmien.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonZmien.Location = new System.Drawing.Point(374, 9);
            this.buttonZmien.Name = "buttonZmien";
            this.buttonZmien.Size = new System.Drawing.Size(75, 23);
            this.buttonZmien.TabIndex = 7;
            this.buttonZmien.Text = "&Zmień";
            this.buttonZmien.UseVisualStyleBackColor = true;
            this.buttonZmien.Click += new System.EventHandler(this.buttonZmien_Click);
            // 
            // btnDokumenty
            // 
            this.btnDokumenty.Location = new System.Drawing.Point(212, 9);
            this.btnDokumenty.Name = "btnDokumenty";
            this.btnDokumenty.Size = new System.Drawing.Size(75, 23);
            this.btnDokumenty.TabIndex = 2;
            this.btnDokumenty.Text = "Dok&umenty";
            this.btnDokumenty.UseVisualStyleBackColor = true;
            this.btnDokumenty.Click += new System.EventHandler(this.btnDokumenty_Click);
            // 
            // buttonUsun
            // 
            this.buttonUsun.Image = global::Infra.KP.Properties.Resources.Usuwanie;
            this.buttonUsun.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonUsun.Location = new System.Drawing.Point(617, 9);
            this.buttonUsun.Name = "buttonUsun";
            this.buttonUsun.Size = new System.Drawing.Size(75, 23);
            this.buttonUsun.TabIndex = 6;
            this.buttonUsun.Text = "&Usun";
            this.buttonUsun.UseVisualStyleBackColor = true;
            this.buttonUsun.Click += new System.EventHandler(this.infraForm4Buttons_UsunClick);
            // 
            // buttonZakoncz
            // 
            this.buttonZakoncz.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonZakoncz.Location = new System.Drawing.Point(536, 9);
            this.buttonZakoncz.Name = "buttonZakoncz";
            this.buttonZakoncz.Size = new System.Drawing.Size(75, 23);
            this.buttonZakoncz.TabIndex = 5;
            this.buttonZakoncz.Text = "Za&kończ";
            this.buttonZakoncz.UseVisualStyleBackColor = true;
            this.buttonZakoncz.Click += new System.EventHandler(this.buttonZakoncz_Click);
            // 
            // buttonAneksy
            // 
            this.buttonAneksy.Location = new System.Drawing.Point(455, 9);
            this.buttonAneksy.Name = "buttonAneksy";
            this.buttonAneksy.Size = new System.Drawing.Size(75, 23);
            this.buttonAneksy.TabIndex = 4;
            this.buttonAneksy.Text = "&Aneksy";
            this.buttonAneksy.UseVisualStyleBackColor = true;
            this.buttonAneksy.Click += new System.EventHandler(this.buttonAneksy_Click);
            // 
            // buttonDopisz
            // 
            this.buttonDopisz.Image = global::Infra.KP.Properties.Resources.Dopisywanie;
            this.buttonDopisz.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDopisz.Location = new System.Drawing.Point(293, 9);
            this.buttonDopisz.Name = "buttonDopisz";
            this.buttonDopisz.Size = new System.Drawing.Size(75, 23);
            this.buttonDopisz.TabIndex = 3;
            this.buttonDopisz.Text = "&Dopisz";
            this.buttonDopisz.UseVisualStyleBackColor = true;
            this.buttonDopisz.Click += new System.EventHandler(this.infraForm4Buttons_DopiszClick);
            // 
            // buttonOK
            // 
            this.buttonOK.Image = global::Infra.KP.Properties.Resources.button_OK;
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOK.Location = new System.Drawing.Point(131, 9);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.infraForm4Buttons_OkClick);
            // 
            // filterCheckBox
            // 
            this.filterCheckBox.AutoSize = true;
            this.filterCheckBox.Grid = this.gridRachunki;
            this.filterCheckBox.Location = new System.Drawing.Point(16, 13);
            this.filterCheckBox.Name = "filterCheckBox";
            this.filterCheckBox.Size = new System.Drawing.Size(42, 17);
            this.filterCheckBox.TabIndex = 0;
            this.filterCheckBox.TabStop = false;
            this.filterCheckBox.Text = "&Filtr";
            this.filterCheckBox.UseVisualStyleBackColor = true;
            // 
            // gridRachunki
            // 
            this.gridRachunki.AllowEditing = true;
            this.gridRachunki.AutoSearchDelay = 5D;
            this.gridRachunki.ColumnInfo = resources.GetString("gridRachunki.ColumnInfo");
            this.gridRachunki.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridRachunki.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gridRachunki.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.gridRachunki.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.CycleOut;
            this.gridRachunki.Location = new System.Drawing.Point(0, 0);
            this.gridRachunki.Name = "gridRachunki";
            this.gridRachunki.OriginalFilter = "";
            this.gridRachunki.Rows.DefaultSize = 17;
            this.gridRachunki.Rows.Fixed = 2;
            this.gridRachunki.Size = new System.Drawing.Size(697, 131);
            this.gridRachunki.StyleInfo = resources.GetString("gridRachunki.StyleInfo");
            this.gridRachunki.TabIndex = 3;
            // 
            // bindingsourceXKOP_Table1
            // 
            this.bindingsourceXKOP_Table1.CurrentChanged += new System.EventHandler(this.bindingsourceXKOP_Table1_CurrentChanged);
            // 
            // panelOpis
            // 
            this.panelOpis.Controls.Add(this.groupOpis);
            this.panelOpis.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelOpis.Location = new System.Drawing.Point(0, 131);
            this.panelOpis.Name = "panelOpis";
            this.panelOpis.Size = new System.Drawing.Size(697, 64);
            this.panelOpis.TabIndex = 2;
            // 
            // groupOpis
            // 
            this.groupOpis.Controls.Add(this.opis2Text);
            this.groupOpis.Controls.Add(this.opis1Text);
            this.groupOpis.Controls.Add(this.labelPoleOpis2);
            this.groupOpis.Controls.Add(this.labelPoleOpis1);
            this.groupOpis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupOpis.Location = new System.Drawing.Point(0, 0);
            this.groupOpis.Name = "groupOpis";
            this.groupOpis.Size = new System.Drawing.Size(697, 64);
            this.groupOpis.TabIndex = 0;
            this.groupOpis.TabStop = false;
            // 
            // opis2Text
            // 
            this.opis2Text.Location = new System.Drawing.Point(105, 36);
            this.opis2Text.Name = "opis2Text";
            this.opis2Text.ReadOnly = true;
            this.opis2Text.Size = new System.Drawing.Size(396, 20);
            this.opis2Text.TabIndex = 3;
            // 
            // opis1Text
            // 
            this.opis1Text.Location = new System.Drawing.Point(105, 14);
            this.opis1Text.Name = "opis1Text";
            this.opis1Text.ReadOnly = true;
            this.opis1Text.Size = new System.Drawing.Size(396, 20);
            this.opis1Text.TabIndex = 2;
            // 
            // labelPoleOpis2
            // 
            this.labelPoleOpis2.AutoSize = true;
            this.labelPoleOpis2.Location = new System.Drawing.Point(13, 40);
            this.labelPoleOpis2.Name = "labelPoleOpis2";
            this.labelPoleOpis2.Size = new System.Drawing.Size(37, 13);
            this.labelPoleOpis2.TabIndex = 1;
            this.labelPoleOpis2.Text = "Opis 2";
            // 
            // labelPoleOpis1
            // 
            this.labelPoleOpis1.AutoSize = true;
            this.labelPoleOpis1.Location = new System.Drawing.Point(13, 18);
            this.labelPoleOpis1.Name = "labelPoleOpis1";
            this.labelPoleOpis1.Size = new System.Drawing.Size(37, 13);
            this.labelPoleOpis1.TabIndex = 0;
            this.labelPoleOpis1.Text = "Opis 1";
            // 
            // dataset
            // 
            this.dataset.DataSetName = "KPZATRDataSet";
            this.dataset.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // KPZATR_UP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(697, 413);
            this.Name = "KPZATR_UP";
            this.Text = "KPZATR_UP";
            this.groupNazwiskoImiona.ResumeLayout(false);
            this.groupNazwiskoImiona.PerformLayout();
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.panelNazwiskoImiona.ResumeLayout(false);
            this.panelFormularz.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceWybraneOsoby)).EndInit();
            this.panelPrzyciski.ResumeLayout(false);
            this.panelPrzyciski.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRachunki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceTable1_Table2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceXKOP_Table1)).EndInit();
            this.panelOpis.ResumeLayout(false);
            this.groupOpis.ResumeLayout(false);
            this.groupOpis.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsourceXKOP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataset)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Generated Code

        #region Klasa definiująca wartości początkowe obiektu DataSource


        /// <summary>Klasa definiuje wartości początkowe obiektów DataSource DataSeta XKPEWOS.xsd lub klasy Infra.XINFRA.XKP.XKOP.
        ///Umożliwia to ustawianie odpowiednich wartości dla DataSource'a przy aktywowaniu stanowiska z spisu
        ///umów o pracę.
        /// </summary>
        internal class WartosciPoczatkowe
        {
            ///<summary>Wartość początkowa dla Sort'a BindingSource'a bindingsourceXKOP.
            ///Używana, gdy bindingsourceXKOP jest DataSource'em obiektu XKPEWOSDataSetBindable.XKOPewosDataTable
            ///u Właściciela tej klasy.
            /// </summary>
            public string xkopewosDataSet_XKOP_DefaultView_Sort = "";
        }
        #endregion // koniec Klasa definiująca wartości początkowe obiektu DataSource
    }
}
