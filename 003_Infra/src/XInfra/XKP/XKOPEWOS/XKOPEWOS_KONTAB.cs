/*
 * Shows the bank accounts of the selected person in a grid and passes add, change, delete and
 * priority edits to the controller given to the constructor. The controller owns the data sets.
 * The window chains three binding sources over them: person row, then account rows, then bank
 * dictionary row. This way the grid and the two read-only boxes follow the person that
 * WczytanieDanychWybranejOsoby positions. Commands first copy the current grid row into the
 * controller's XKopBank and then call a controller method. Sorts placed on the controller's data
 * set are set while loading and undone on FormClosing.
 */
#region UsingDirectives
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

using Infra.Bezpieczenstwo;
using Infra.Standardy;
using KP = Infra.KP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKP.XKOPEWOS;
using C1.Win.C1FlexGrid;
using Infra.Formy;
#endregion

namespace Infra.XInfra.XKP.XKOPEWOS
{
    //----------------------------------------------------------
    /// <summary>
    /// Okno: konta bankowe
    /// </summary>
    public partial class XKOPEWOS_KONTAB : OknoWybranaOsobaXKOP
    {
        #region Struktury wewnętrzne
        //----------------------------------------------------------
        internal class WartosciPoczatkowe
        {
            /// <summary>
            /// XKOP default view sort as it was before this window changed it, put back by the
            /// FormClosing handler.
            /// </summary>
            public string xkopewosDataSet_XKOP_DefaultView_Sort = "";
        }
        #endregion
        #region Pola składowe

        private WartosciPoczatkowe wartosciPoczatkowe               = null;
		/// <summary>
		/// Referencja do obiektu CtrlXKOPEWOS_KONTAB
		/// </summary>
		private ICtrlXKOPEWOS_KONTAB            referencjaCtrl      = null;
        /// <summary>
        /// Uprawnienia operatora
        /// </summary>
        private Uprawnienia                     uprawnienia         = null;
        /// <summary>
        /// Priority shown when the grid's priority editor appeared; compared on Leave and restored
        /// on Escape.
        /// </summary>
        private int priorytetWartoscPocz                            = 0;
        /// <summary>
        /// Set while the Leave handler is running, so a Leave raised during its own work returns at
        /// once instead of renumbering twice.
        /// </summary>
        private Boolean embednumPriorytetTrybPoModyfikacji          = false;
	    #endregion
		//----------------------------------------------------------
		#region Właściwości
		#endregion
		//----------------------------------------------------------
		#region Konstruktory
        /// <summary>
        /// Konstruktor standardowy
        /// </summary>
	    public XKOPEWOS_KONTAB(ICtrlXKOPEWOS_KONTAB ctrlkontab)
            : base((ICtrlOknoWybranaOsobaXKOP)ctrlkontab)
		{
			InitializeComponent();
            wartosciPoczatkowe = new WartosciPoczatkowe();
			referencjaCtrl = ctrlkontab;
            // The data sets and permissions come from the controller, so this window works on the
            // controller's data rather than its own copies.
            wyborosobDataSet = referencjaCtrl.CtrlXKOPEWOS.WyborOsobDataSet;
            xkopewosDataSet = referencjaCtrl.CtrlXKOPEWOS.EWOSDataSet;
            uprawnienia = referencjaCtrl.CtrlXKOPEWOS.UprawnieniaOperatora;
            InitControls();
            // Under Mono the chained sources bind to the relations only while XKOP has a current row: the person's row is read first.
            referencjaCtrl.WczytanieDanychWybranejOsobyDataSet();
            InitDataBindings();
            // Next/previous navigation is active only when more than one person was selected.
            AktywnaObslugaNastPoprz = (WybranaOsoba.LiczbaWybranychOsob > 1);
            FormClosing += new FormClosingEventHandler(XKOPEWOS_KONTAB_FormClosing);
            infraFormExtender.ExtendForm();
		}
        //----------------------------------------------------------
        /// <summary>
        /// Iniciowanie obiektów typu control
        /// </summary>
        private void InitControls()
        {
            Text = "Kartoteka osobowa: KONTA BANKOWE";
            nazwiskoTextBox.ReadOnly = true;
            imie1TextBox.ReadOnly = true;
            imie2TextBox.ReadOnly = true;
            nazwabankuText.ReadOnly = true;
            nazwarachText.ReadOnly = true;
            infraForm4Buttons.BtnOkVisible = true;
            bindingNavigator.Stretch = true;
            // The hidden NumericUpDown is used as the cell editor of the Priorytet column; its
            // Maximum is kept in step with the account count by the ListChanged handler.
            gridRachunki.Cols["Priorytet"].Editor = embednumPriorytet;
            embednumPriorytet.Minimum = 0;
        }
        
        //----------------------------------------------------------
        /// <summary>
        /// Inicjowanie wiązań kontrolek z obiektami danych
        /// </summary>
        private void InitDataBindings()
        {
            bindingsourceXKOP.DataSource = xkopewosDataSet;
            bindingsourceXKOP.DataMember = "XKOP";

            wartosciPoczatkowe.xkopewosDataSet_XKOP_DefaultView_Sort = xkopewosDataSet.XKOP.DefaultView.Sort;
            // Sorting XKOP's default view by NrEwid lets DefaultView.Find look a person up by
            // number. Giving the binding source the same sort keeps the index Find returns equal
            // to the binding source position.
            xkopewosDataSet.XKOP.DefaultView.Sort = bindingsourceXKOP.Sort = xkopewosDataSet.XKOP.NrEwidColumn.ColumnName;

            // Each source follows the current row of the one before it through a data relation, so
            // changing the person refills the account list and moving in the grid changes the bank
            // row.
            bindingsourceXKOPBank.DataSource = bindingsourceXKOP;
            bindingsourceXKOPBank.DataMember = "FK_XKOP_XKOPBank";
            bindingsourceXSlBank.DataSource = bindingsourceXKOPBank;
            bindingsourceXSlBank.DataMember = "XKOPBank_XSlBank"; 
            
            nrewidTextBox.DataBindings.Add("Text", bindingsourceWybraneOsoby, wyborosobDataSet.XKOPWybraneOsobyforWYBOROSOB.NrEwidColumn.ColumnName);
            nazwiskoTextBox.DataBindings.Add("Text", bindingsourceWybraneOsoby, wyborosobDataSet.XKOPWybraneOsobyforWYBOROSOB.NazwiskoColumn.ColumnName);
            imie1TextBox.DataBindings.Add("Text", bindingsourceWybraneOsoby, wyborosobDataSet.XKOPWybraneOsobyforWYBOROSOB.Imie1Column.ColumnName);
            imie2TextBox.DataBindings.Add("Text", bindingsourceWybraneOsoby, wyborosobDataSet.XKOPWybraneOsobyforWYBOROSOB.Imie2Column.ColumnName); 
            // The grid shows the account rows of the current person, so its current row is the
            // current item of bindingsourceXKOPBank.
            gridRachunki.SetDataBinding(bindingsourceXKOPBank, "");
            nazwabankuText.DataBindings.Add("Text", bindingsourceXSlBank, "NazwaSkr");
            nazwarachText.DataBindings.Add("Text", bindingsourceXKOPBank, "NazwaRach");
        }
        #endregion
		//----------------------------------------------------------
		#region Metody publiczne
        
        public override void WczytanieDanychWybranejOsoby()
        {
            // Mono's EndInit of the shared selected-persons binding source (InitializeComponent) raises
            // CurrentChanged before the constructor has set the controller.
            if (referencjaCtrl == null) return;
            base.WczytanieDanychWybranejOsoby();
            referencjaCtrl.WczytanieDanychWybranejOsobyDataSet();
            // Find searches the NrEwid sort key set in InitDataBindings, and the index it returns
            // is used directly as the binding source position.
            bindingsourceXKOP.Position = xkopewosDataSet.XKOP.DefaultView.Find(referencjaCtrl.WybranaOsoba.NrEwid);
            // Set once the person is positioned: under Mono the relation list of a source without a current row cannot sort.
            bindingsourceXKOPBank.Sort = xkopewosDataSet.XKOPBank.PriorytetColumn.ColumnName;
            // Under Mono an emptied list leaves the bound boxes with the previous person's account.
            if (bindingsourceXKOPBank.Count == 0) nazwarachText.Text = nazwabankuText.Text = "";
            XKOP xkopBuf = referencjaCtrl.XKop;
        }

        /// <summary>
        /// Copies the current account row into referencjaCtrl.XKopBank and returns true, or returns
        /// false when there is no usable row or the conversion fails; callers act only on true.
        /// </summary>
        private bool PrzeksztalcenieDoXKOPBank()
        {
            // No current grid row: the user gets notice KP017 and nothing is copied.
            if (gridRachunki._BiezacyRekordIndeks < 0)
            {
                OknaDialogowe.AsteriskSzablon(KP.KomunikatyKP.KPEWOS.KP017);
                return false;
            }

            // If Current is null, the cast yields null and reading Row throws; the catch turns
            // that into false without any message, unlike the other two failures.
            try
            {
                if (((DataRowView)bindingsourceXKOPBank.Current).Row == null)
                    return false;
            }
            catch { return false; }

            try
            {
                // Zmien, Usun and the priority editor read the account they act on from
                // referencjaCtrl.XKopBank after this assignment.
                referencjaCtrl.XKopBank = XKOPBank.DataRow2XKOPBank(((DataRowView)bindingsourceXKOPBank.Current).Row);
            }
            catch
            {
                OknaDialogowe.ErrorSzablon(KP.KomunikatyKP.KPEWOS.KP015);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Metoda otwierająca okno do wprowadzania i edycji danych.
        /// </summary>
        public override void OtworzOknoDoEdycji(Form oknowywolujace)
        {
            OtworzOknoDoEdycji(oknowywolujace, false);
        }

        /// <summary>
        /// Reloads the person and switches to edit mode, then either activates the window if it is
        /// already shown or shows it modal or modeless over the caller.
        /// </summary>
        public void OtworzOknoDoEdycji(Form oknowywolujace, bool modal)
        {
            WczytanieDanychWybranejOsoby();
            TrybPracyOkna = TrybPracyOknaEnum.Edycja;
            if (MainMenuStrip != null)
            {
                if (MainMenuStrip.AllowMerge && oknowywolujace.MainMenuStrip != null)
                    ToolStripManager.Merge(oknowywolujace.MainMenuStrip, MainMenuStrip);
                // Turning AllowMerge off after the first merge stops later calls from merging the
                // caller's menu into this one again.
                MainMenuStrip.AllowMerge = false;
            }
            if (this.Visible) { this.Activate(); }
            else 
            {
                if (modal)
                { 
                    ShowDialog(oknowywolujace);
                    // Reached only after the modal dialog has closed.
                    infraForm4Buttons._UkryjOK();
                }
                else
                    { Show(oknowywolujace); }
            }
        }

        #endregion
		//----------------------------------------------------------
		#region Metody prywatne
        private void infraForm4Buttons_DopiszClick(object sender, EventArgs e)
        {
            // false asks the controller for a new account; ZmienClick passes true after copying
            // the current row.
            referencjaCtrl.WywolanieKPEWOS_KONTAB_Dopisz(this, false);
        }

        private void infraForm4Buttons_ZmienClick(object sender, EventArgs e)
        {
            if (PrzeksztalcenieDoXKOPBank())
                referencjaCtrl.WywolanieKPEWOS_KONTAB_Dopisz(this, true);
        }
        
        private void infraForm4Buttons_UsunClick(object sender, EventArgs e)
        {
            if (!PrzeksztalcenieDoXKOPBank()) return;
            // The question names the rachunek of the copied account; any answer other than Yes
            // cancels.
            if (OknaDialogowe.QuestionSzablon(String.Concat("Czy usunąć konto ", referencjaCtrl.XKopBank.rachunek, "?"))
                != DialogResult.Yes)
                return;
            // The controller reports failure with false, which is shown as warning KP016.
            if (!referencjaCtrl.WywolanieKPEWOS_KONTAB_Usun(this))
            {
                OknaDialogowe.WarningSzablon(KP.KomunikatyKP.KPEWOS.KP016);
            }
        }
        private void infraForm4Buttons_OkClick(object sender, EventArgs e)
        {
            // The result is ignored, so the window closes even with no row; with no current row,
            // notice KP017 appears first.
            PrzeksztalcenieDoXKOPBank();
            Close();
        }
        private void XKOPEWOS_KONTAB_FormClosing(object sender, FormClosingEventArgs e)
        {
			// The data set belongs to the controller, so the sorts set by this window are removed
			// or restored when it closes.
			bindingsourceXKOP.Sort = "";
            bindingsourceXKOPBank.Sort = "";
            xkopewosDataSet.XKOP.DefaultView.Sort = wartosciPoczatkowe.xkopewosDataSet_XKOP_DefaultView_Sort;
        }

        /// <summary>
        /// VisibleChanged fires both when the editor is shown and when it is hidden; only the
        /// showing records the starting priority.
        /// </summary>
        private void embednumPriorytet_WejscieDoEdycjiPriorytetu(object sender, EventArgs e)
        {
            if (embednumPriorytet.Visible == false)
                return;
            priorytetWartoscPocz = (int)embednumPriorytet.Value;
        }

        private void embednumPriorytet_WyjscieZEdycjiPriorytetu(object sender, EventArgs e)
        {
            if (embednumPriorytetTrybPoModyfikacji)
                return;
            embednumPriorytetTrybPoModyfikacji = true;
            // Example: the editor opened at 2 and now holds 0, so the account is renumbered. If it
            // still holds 2, nothing is written.
            if (embednumPriorytet.Value != priorytetWartoscPocz
                && PrzeksztalcenieDoXKOPBank())
            {
                gridRachunki.Redraw = false;
                // Redraw and list events stay off while the controller renumbers, so the grid and
                // the ListChanged handler do not react to each changed row.
                bindingsourceXKOPBank.RaiseListChangedEvents = false;
                bindingsourceXKOPBank.SuspendBinding();
                referencjaCtrl.XKopBank.priorytet = (int)embednumPriorytet.Value;
                // The controller gets the account with its new priority and renumbers the person's
                // accounts in the data set.
                referencjaCtrl.PrzenumerPriorytetXKOPEWOSDataSet(referencjaCtrl.XKopBank);
                bindingsourceXKOPBank.RaiseListChangedEvents = true;
                bindingsourceXKOPBank.ResumeBinding();
                // The new priority is written into the Priorytet cell of the grid's current row
                // once binding has resumed.
                gridRachunki._UstawNaWierszu("Priorytet", referencjaCtrl.XKopBank.priorytet.ToString());
                gridRachunki.Redraw = true;
            }
            embednumPriorytetTrybPoModyfikacji = false;
        }

        private void embednumPriorytet_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.SuppressKeyPress = true;
                // Putting back the starting value means the Leave caused by selecting the grid
                // finds no change and skips renumbering.
                embednumPriorytet.Value = priorytetWartoscPocz;
                embednumPriorytet.ResetText();
                gridRachunki.Select();
            }
        }

        private void bindingsourceXKOPBank_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Priorities run from 0 to one less than the row count: 3 accounts give 0 to 2.
            // Math.Max keeps Maximum at 0 for an empty list, so it never goes below Minimum.
            embednumPriorytet.Maximum = Math.Max(0, gridRachunki._LiczbaRekordow-1);
            toolTip.SetToolTip(embednumPriorytet, @"minimum: " + embednumPriorytet.Minimum.ToString() +
                ", maksimum: " + embednumPriorytet.Maximum.ToString());
        }
        #endregion
    }
}
