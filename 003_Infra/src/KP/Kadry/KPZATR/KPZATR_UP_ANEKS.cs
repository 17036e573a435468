/*
 * Shows the history of one employment contract in two tabs: changes to employment conditions
 * (KPKHP rows) and pay components (KPKUPlace rows). Both are reached through data relations from
 * the contract row (KPKUPiC) chosen in the controller. OtworzOknoDoEdycji stores the controller,
 * enables the buttons from the operator's permission, hands over to the base window and then
 * decides whether the pay tab is shown. WczytanieDanychWybranejOsoby takes the data set the
 * controller has read, binds both grids to it and positions on the contract. Each button calls a
 * different controller method depending on the selected tab.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;

using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Bazowe;
using Infra.KP.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.Standardy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// Window for the contract's history and amendments; the controller field is set in
    /// OtworzOknoDoEdycji, before any handler that reads it can run.
    /// </summary>
    public class KPZATR_UP_ANEKS : OknoEdycjaDanychXKOPUmowa
    {
        /// <summary>
        /// The base loader runs first, so the controller's data set is filled before this method
        /// binds to it.
        /// </summary>
        protected override void WczytanieDanychWybranejOsoby()
        {
            base.WczytanieDanychWybranejOsoby(); 

            // Swaps the designer's data set instance for the controller's, so every binding source
            // must be pointed at it again, which InitDataBindings does next.
            datasetKPZATRUPANEKS = refctrlKPZATRUPANEKS.ZATRANEKSDataSet;
            // Under Mono binding sources on the relations of a set without rows neither sort nor follow a set with rows
            // put in place of it, so the window's bindings are made here, on the set that has been read.
            InitDataBindings();
 
            // Both grids are rebound after the sources change, so they follow the relation lists
            // rather than the designer's whole tables.
            gridWarZatrud.SetDataBinding(bindsourceWarZatrud, "", true);

            gridWarWynagr.SetDataBinding(bindsourceWarWynagr, "", true);            
            // Grouping needs the grid to be bound already, so it comes after the rebinding above.
            GrupowanieWarWynagr();

            // Keeps the contract view's sort as it was before the next line replaces it.
            wartosciPoczatkowe.kpzatrupaneksDataSet_KPKUPiC_DefaultView_Sort = datasetKPZATRUPANEKS.KPKUPiC.DefaultView.Sort;
            // DataView.Find searches on the sort key columns in their order, so the sort must be
            // exactly NrEwid then NrUmowy to match the two-value key passed below.
            datasetKPZATRUPANEKS.KPKUPiC.DefaultView.Sort = bindsourceKPKUPiC.Sort = datasetKPZATRUPANEKS.KPKUPiC.NrEwidColumn.ColumnName + "," + datasetKPZATRUPANEKS.KPKUPiC.NrUmowyColumn.ColumnName;
            // Find returns the view index of the row whose NrEwid and NrUmowy equal the selected
            // contract's; moving there makes both relation-bound sources list that contract's
            // child rows.
            bindsourceKPKUPiC.Position = datasetKPZATRUPANEKS.KPKUPiC.DefaultView.Find(new object[]{ReferencjaCtrl.ReferencjaKPKUPiC.nrEwid ,ReferencjaCtrl.ReferencjaKPKUPiC.nrUmowy});
            // The newest change is listed first (set after the contract is positioned: under Mono a relation list made anew drops its sort).
            bindsourceWarZatrud.Sort = datasetKPZATRUPANEKS.KPKHP.DataZmianyColumn.ColumnName + " DESC";
        
        }

        /// <summary>
        /// Routes the base window's call to the typed overload, which needs the concrete controller
        /// type.
        /// </summary>
        public override void OtworzOknoDoEdycji(Form oknowywolujace, ICtrlOknoWybranaUmowaXKOP referencjaCtrl_par)
        {
            OtworzOknoDoEdycji(oknowywolujace, referencjaCtrl_par as CtrlKPZATR_UP_ANEKS);
        }

        #region Override
        /// <summary>
        /// Gives the base class the same controller this window stores, so both work on one data
        /// set.
        /// </summary>
        protected override ICtrlOknoWybranaUmowaXKOP ReferencjaCtrl
        {
            get { return refctrlKPZATRUPANEKS; }
        }

        /// <summary>
        /// Performs no check and always reports success, so Control_Validating never cancels focus
        /// changes.
        /// </summary>
        protected override bool SprawdzKontrolke(object sender)
        {
            Boolean czyOK = true;

            return czyOK;
        }

        protected override void Control_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!SprawdzKontrolke(sender)) e.Cancel = true;
        }

        /// <summary>
        /// Closes only when the form's validation through InfraFormExtender succeeds; the designer
        /// hides this button.
        /// </summary>
        protected override void buttonOK_Click(object sender, EventArgs e)
        {
            if (!InfraFormExtender.Validate(this)) return;
            Close();
        }

        protected override void buttonAnuluj_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        /// <summary>
        /// Chooses whether WarZatrudBindingsONOFF attaches the three button bindings or leaves them
        /// off.
        /// </summary>
        enum StanWarZatrudBindings
        {
            ON,
            OFF
        }

        /// <summary>
        /// Holds values captured before this window changes shared views; it is created in the
        /// constructor.
        /// </summary>
        KPZATR_UP_ANEKS.WartosciPoczatkowe wartosciPoczatkowe = null;
        internal class WartosciPoczatkowe
        {
            public String kpzatrupaneksDataSet_KPKUPiC_DefaultView_Sort = "";
        }

        TypZmianyHistoriaPracyList typzmianyLista = null;
        /// <summary>
        /// Date of the selected pay change, written by DataZmianyWarWynagr and by
        /// buttonDopisz_Click and read by the pay-tab branches of the buttons. The handlers at 154
        /// and 445 use a local of the same name instead.
        /// </summary>
        DateTime datazmiany = DateTime.Now;

        /// <summary>
        /// Typed controller; it stays null until OtworzOknoDoEdycji stores it.
        /// </summary>
        CtrlKPZATR_UP_ANEKS refctrlKPZATRUPANEKS = null;

        /// <summary>
        /// Bindings of each button's Enabled to the TypZmiany column of the current history row;
        /// they are built once in InitDataBindings and attached by WarZatrudBindingsONOFF.
        /// </summary>
        Binding bindingUsun = null;
        Binding bindingPodglad = null;
        Binding bindingZmien = null;

        /// <summary>
        /// The designer builds the controls first; the grid settings and event subscriptions below
        /// assume they exist, and ExtendForm runs last on the finished form.
        /// </summary>
        public KPZATR_UP_ANEKS()
        {
            InitializeComponent();
            wartosciPoczatkowe = new KPZATR_UP_ANEKS.WartosciPoczatkowe();
            typzmianyLista = new TypZmianyHistoriaPracyList();

            this.Text = "Historia umowy o pracę, aneksy";

            gridWarZatrud.ExtendRightColumn = true;
            gridWarWynagr.ExtendRightColumn = true;

            // The GroupBy view is what lets GrupowanieWarWynagr group the pay rows by date; the
            // grouping strip is hidden so the user cannot drag columns into it.
            gridWarWynagr.DataView = C1.Win.C1TrueDBGrid.DataViewEnum.GroupBy;
            gridWarWynagr.GroupByAreaVisible = false;
            
            bindsourceWarWynagr.CurrentChanged += new EventHandler(bindsourceWarWynagr_CurrentChanged);

            tabWarunki.SelectedIndexChanged += new EventHandler(tabWarunki_SelectedIndexChanged);

            infraFormExtender.ExtendForm();
        }

        /// <summary>
        /// The pay tab is shown when the contract has no history rows. Otherwise it is shown only
        /// if the operator holds the "PlaceEdycja" right for the pay system of every history row
        /// whose sysWynagr is not blank. Example: for rows with systems X, blank and Y, X and Y are
        /// checked; if Y is refused, the tab is removed.
        /// </summary>
        private void PokazUkryjZakladkeWynagrodzenie()
        {
            Boolean ustawienie;
            // jak nie ma pozycji to pokazuj 
            if (bindsourceWarZatrud.Count == 0) ustawienie = true;
            else
            { // jak coś jest to sprawdz uprawnienia do wszystkiego
                Uprawnienia uprawnieniaoperatora = refctrlKPZATRUPANEKS.CtrlKontekstowa.UprawnieniaOperatora;
                Boolean czyuprawniony = true;
                CntrlXSlowOperator cntrlXSlowOperator = new CntrlXSlowOperator(uprawnieniaoperatora);
                // The source is bound to a relation, so only the current contract's history rows
                // are checked.
                for (int i = 0; i < bindsourceWarZatrud.Count; i++)
                {
                    KPKHP aktrow = KPKHP.DataRow2KPKHP(((DataRowView)bindsourceWarZatrud[i]).Row);
                    if (!String.IsNullOrWhiteSpace(aktrow.sysWynagr))
                    {
                        czyuprawniony = cntrlXSlowOperator.CzyUprawniony("XSW", uprawnieniaoperatora.Login, "PlaceEdycja", aktrow.sysWynagr);
                        // The first refusal decides the result, so the loop stops there.
                        if (!czyuprawniony) {//znaleziony brak uprawnien - nie czekam do końca
                            break;
                        }
                    }
                }
                ustawienie = czyuprawniony;
            }

            if (ustawienie)
            {
                // Checking membership before adding or removing keeps the tab from being added
                // twice or removed when absent.
                if (!tabWarunki.TabPages.Contains(tabpageWarunkiWynagr)) tabWarunki.TabPages.Add(tabpageWarunkiWynagr);
            }
            else { if (tabWarunki.TabPages.Contains(tabpageWarunkiWynagr)) tabWarunki.TabPages.Remove(tabpageWarunkiWynagr); }
        }

        /// <summary>
        /// Fills the system-of-pay and place-of-payment boxes from the history row that the KPKHP
        /// finder returns for this contract, the MaskaAPU change types and the pay change date.
        /// When the pay list has no current row, DataZmianyWarWynagr shows its message and returns
        /// XKPConst.DataZerowa.
        /// </summary>
        void bindsourceWarWynagr_CurrentChanged(object sender, EventArgs e)
        {
            DateTime datazmiany = DataZmianyWarWynagr();
            KPKUPiC aktOpis = refctrlKPZATRUPANEKS.ReferencjaKPKUPiC;
            KPZATRUPANEKSDataSet.KPKHPRow aktoryginalrow = refctrlKPZATRUPANEKS.ZATRANEKSDataSet.KPKHP.FindNrEwidTypUmowyNrUmowyTypZmianyMAXDataZmiany(aktOpis.nrEwid, aktOpis.typUmowy.ToString(), aktOpis.nrUmowy, TypZmianyHistoriaPracy.MaskaAPU, datazmiany);
            // With no matching history row, the boxes keep their previous text.
            if (aktoryginalrow == null) return;

            systemplacyText.Text = aktoryginalrow.NzSysWynagr;
            miejscewyplatyText.Text = aktoryginalrow.NzMiejsceWypl;
        }

        /// <summary>
        /// Builds each group header from the grouped value and its description in
        /// TypSlownikaSklPlac.ListaTypow; any exception, such as a value missing from the list,
        /// leaves the grid's own header text.
        /// </summary>
        private void gridWarWynagr_GroupText(object sender, C1.Win.C1TrueDBGrid.GroupTextEventArgs e)
        {
            try
            {

                e.Text = "składniki " + e.GroupText + " " + TypSlownikaSklPlac.ListaTypow[e.GroupText].OpisBasis.ToUpper();
            }
            catch { }
        }

        /// <summary>
        /// Layout is suspended while grouping is cleared, the grid is rebound and DataZmiany
        /// becomes the only grouped column, expanded at start, with a header showing just the
        /// value.
        /// </summary>
        private void GrupowanieWarWynagr()
        {
            this.SuspendLayout();
            gridWarWynagr.GroupedColumns.Clear();
            gridWarWynagr.Rebind(true);

            C1.Win.C1TrueDBGrid.C1DataColumn gridwarwynagrDataZmianyColumn = gridWarWynagr.Columns["DataZmiany"];

            gridwarwynagrDataZmianyColumn.GroupInfo.OutlineMode = C1.Win.C1TrueDBGrid.OutlineModeEnum.StartExpanded;
            gridwarwynagrDataZmianyColumn.GroupInfo.HeaderText = "{0}";

            if (gridwarwynagrDataZmianyColumn != null) gridWarWynagr.GroupedColumns.Add(gridwarwynagrDataZmianyColumn);
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Chains the sources: contracts from the table, then history and pay rows through the two
        /// relations, so the child sources follow bindsourceKPKUPiC's current row. Pay rows are
        /// sorted by change date, then component code.
        /// </summary>
        private void InitDataBindings()
        {
            bindsourceKPKUPiC.DataSource = datasetKPZATRUPANEKS;
            bindsourceKPKUPiC.DataMember = datasetKPZATRUPANEKS.KPKUPiC.TableName;

            bindsourceWarZatrud.DataSource = bindsourceKPKUPiC;
            bindsourceWarZatrud.DataMember = datasetKPZATRUPANEKS.RelationKPKUPIC_KPKHP.RelationName;

            bindsourceWarWynagr.DataSource = bindsourceKPKUPiC;
            bindsourceWarWynagr.DataMember = datasetKPZATRUPANEKS.RelationKPKUPiC_KPKUPlace.RelationName;
            bindsourceWarWynagr.Sort = datasetKPZATRUPANEKS.KPKUPlace.DataZmianyColumn.ColumnName + ", " + datasetKPZATRUPANEKS.KPKUPlace.KodSkladnColumn.ColumnName;
            
            // Shows the place of work of the current history row.
            miejscepracyText.DataBindings.Add("Text", bindsourceWarZatrud, 
                datasetKPZATRUPANEKS.KPKHP.MiejscePracyColumn.ColumnName);

            // Each of the three bindings uses the same handler for Format and Parse, turning the
            // TypZmiany value into a bool for Enabled.
            bindingUsun = new Binding("Enabled", bindsourceWarZatrud, "TypZmiany");
            bindingUsun.Format +=new ConvertEventHandler(ButtonUsunEnableDisable);
            bindingUsun.Parse +=new ConvertEventHandler(ButtonUsunEnableDisable);

            bindingPodglad = new Binding("Enabled", bindsourceWarZatrud, "TypZmiany");
            bindingPodglad.Format +=new ConvertEventHandler(ButtonPodgladEnableDisable);
            bindingPodglad.Parse +=new ConvertEventHandler(ButtonPodgladEnableDisable);

            bindingZmien = new Binding("Enabled", bindsourceWarZatrud, "TypZmiany");
            bindingZmien.Format += new ConvertEventHandler(ButtonZmienEnableDisable);
            bindingZmien.Parse += new ConvertEventHandler(ButtonZmienEnableDisable);
            // Mono oddaje Enabled przycisku do źródła przy każdej walidacji (wpisywał True/False w typ zmiany).
            bindingUsun.DataSourceUpdateMode = bindingPodglad.DataSourceUpdateMode = bindingZmien.DataSourceUpdateMode = DataSourceUpdateMode.Never;


            // The bindings are attached only once they are fully configured.
            WarZatrudBindingsONOFF(StanWarZatrudBindings.ON);
        }

        /// <summary>
        /// The bindings are always removed first, so calling ON repeatedly never adds a duplicate
        /// and OFF leaves the buttons unbound.
        /// </summary>
        private void WarZatrudBindingsONOFF(StanWarZatrudBindings stanbindings)
        {
            buttonUsun.DataBindings.Clear();
            buttonPodglad.DataBindings.Clear();
            buttonZmien.DataBindings.Clear();
            if(stanbindings == StanWarZatrudBindings.ON)
            {
                buttonUsun.DataBindings.Add(bindingUsun);
                buttonPodglad.DataBindings.Add(bindingPodglad);
                buttonZmien.DataBindings.Add(bindingZmien);
            } 
        }

        /// <summary>
        /// On the pay tab, all four buttons take the edit permission and Usuń is then turned off.
        /// On the employment tab, ResetCurrentItem makes the bindings format again, so the three
        /// bound buttons are recomputed for the current history row.
        /// </summary>
        void tabWarunki_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabWarunki.SelectedTab == tabpageWarunkiWynagr)//jaka zakladka aktualnie zaznaczona
            {
                Uprawnienia u = refctrlKPZATRUPANEKS.CtrlKontekstowa.UprawnieniaOperatora;

                buttonDopisz.Enabled = buttonUsun.Enabled = buttonZmien.Enabled = buttonPodglad.Enabled =
                KPUprawnienia.ZATR_UPPLACE_EDYCJA(u);
                buttonUsun.Enabled = false;
                gridWarWynagr.Select();
            }
            else
            {
                gridWarZatrud.Select();
                bindsourceWarZatrud.ResetCurrentItem();
            }
        }

        /// <summary>
        /// Acts only when converting to bool from a string or DBNull. On the employment tab it also
        /// requires DBNull or a TypZmiany that is a substring of "AKPZ". Example: "P" enables Usuń
        /// if permitted, "X" disables it, and an empty string counts as contained. On the pay tab
        /// only the permission counts.
        /// </summary>
        void ButtonUsunEnableDisable(object sender, ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(bool)) return;
            if (cevent.Value.GetType() != typeof(String) && cevent.Value.GetType() != typeof(DBNull)) return;


            Uprawnienia u = refctrlKPZATRUPANEKS.CtrlKontekstowa.UprawnieniaOperatora;

            Boolean czyOK = KPUprawnienia.ZATR_UPPLACE_EDYCJA(u);
            if (tabWarunki.SelectedTab == tabpageWarunkiZatrudn) czyOK = czyOK && (cevent.Value.GetType() == typeof(DBNull) || "AKPZ".Contains(cevent.Value.ToString()));

            cevent.Value = czyOK;
        }

        /// <summary>
        /// Same rule as Usuń, with the allowed change types "APU".
        /// </summary>
        void ButtonPodgladEnableDisable(object sender, ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(bool)) return;
            if (cevent.Value.GetType() != typeof(String) && cevent.Value.GetType() != typeof(DBNull)) return;


            Uprawnienia u = refctrlKPZATRUPANEKS.CtrlKontekstowa.UprawnieniaOperatora;

            Boolean czyOK = KPUprawnienia.ZATR_UPPLACE_EDYCJA(u);
            if (tabWarunki.SelectedTab == tabpageWarunkiZatrudn) czyOK = czyOK && (cevent.Value.GetType() == typeof(DBNull) || "APU".Contains(cevent.Value.ToString()));
 
            cevent.Value = czyOK;
        }

        /// <summary>
        /// Same rule as Usuń, with the allowed change types "AU".
        /// </summary>
        void ButtonZmienEnableDisable(object sender, ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(bool)) return;
            if (cevent.Value.GetType() != typeof(String) && cevent.Value.GetType() != typeof(DBNull)) return;


            Uprawnienia u = refctrlKPZATRUPANEKS.CtrlKontekstowa.UprawnieniaOperatora;

            Boolean czyOK = KPUprawnienia.ZATR_UPPLACE_EDYCJA(u);
            if (tabWarunki.SelectedTab == tabpageWarunkiZatrudn) czyOK = czyOK && (cevent.Value.GetType() == typeof(DBNull) || "AU".Contains(cevent.Value.ToString()));

            cevent.Value = czyOK;
        }

        /// <summary>
        /// The controller is stored before anything reads it; the buttons take the permission
        /// before the base window opens. The pay tab decision comes after the base call, when the
        /// history source can hold rows.
        /// </summary>
        public void OtworzOknoDoEdycji(Form oknowywolujace, CtrlKPZATR_UP_ANEKS referencjaCtrl_par)
        {
            refctrlKPZATRUPANEKS = referencjaCtrl_par;

            Uprawnienia u = refctrlKPZATRUPANEKS.CtrlKontekstowa.UprawnieniaOperatora;          
            buttonDopisz.Enabled = buttonZmien.Enabled = buttonUsun.Enabled = KPUprawnienia.ZATR_UPPLACE_EDYCJA(u);

            base.OtworzOknoDoEdycji(oknowywolujace, referencjaCtrl_par);

            PokazUkryjZakladkeWynagrodzenie(); 
        }

        /// <summary>
        /// Returns the current history row as a KPKHP object, or null. It shows a message when no
        /// grid row is selected, returns null silently when the current item is not a row view, and
        /// shows an error when the conversion fails.
        /// </summary>
        private KPKHP KPKHPDoObiektuDziedzinowej()
        {
            KPKHP zobj = null;

            //jeśli nie ma wybranego wiersza to wyskakuj
            if (gridWarZatrud.SelectionStart < 0)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyKP.KPZATR.KP009);
                return null;
            }
            
            try
            {
                if (((DataRowView)bindsourceWarZatrud.Current).Row == null) return null;
            }
            catch
            {
                return null;
            }

            try
            {
                zobj = KPKHP.DataRow2KPKHP(((DataRowView)bindsourceWarZatrud.Current).Row);
            }
            catch (Exception)
            {
                OknaDialogowe.ErrorSzablon(KomunikatyXINFRA.XKP.XKP008("zapisu w historii umowy o pracę"));
                return null;
            }

            return zobj;


        }

        /// <summary>
        /// Stores the current pay row's DataZmiany in the field and returns it. With no current row
        /// it shows a message and returns XKPConst.DataZerowa, which callers test with a
        /// greater-than comparison.
        /// </summary>
        private DateTime DataZmianyWarWynagr()
        {
            DataRow wrow = null;
            try
            {
                wrow = ((DataRowView)bindsourceWarWynagr.Current).Row;
            }
            catch (Exception)
            {

            }

            if (wrow == null) 
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP015(""));
                return XKPConst.DataZerowa;
            }            

            // If parsing fails, the field keeps and returns the date from an earlier call.
            try
            {
                datazmiany = Convert.ToDateTime(wrow["DataZmiany"].ToString());
            }
            catch { }
            
            return datazmiany;
        }

        private void buttonPodglad_Click(object sender, EventArgs e)
        {
            if (tabWarunki.SelectedTab == tabpageWarunkiZatrudn)
            {
                KPKHP zobj = KPKHPDoObiektuDziedzinowej();
                if (zobj == null) return;

                refctrlKPZATRUPANEKS.Wywolanie_KPZATR_ANEKS_DATA_Przegladanie(this, zobj);
            }
            else
            {
                // The call in the condition sets the field before it is passed on, so the order of
                // these two steps matters.
                if (DataZmianyWarWynagr() > XKPConst.DataZerowa) refctrlKPZATRUPANEKS.Wywolanie_KPZATR_ANGAZ_DATA_Przegladanie(this, datazmiany);      
            }
        }

        private void buttonDopisz_Click(object sender, EventArgs e)
        {
            if (tabWarunki.SelectedTab == tabpageWarunkiZatrudn)
            {
                refctrlKPZATRUPANEKS.Wywolanie_KPZATR_ANEKS_DATA_Dopisywanie(this);
            }
            else
            {
                // The field takes today's date, while the controller receives the current time
                // including its time of day.
                datazmiany = DateTime.Now.Date;
                refctrlKPZATRUPANEKS.Wywolanie_KPZATR_ANGAZ_DATA_Dopisywanie(this, DateTime.Now);   
            }
        }

        private void buttonZmien_Click(object sender, EventArgs e)
        {
            if (tabWarunki.SelectedTab == tabpageWarunkiZatrudn)
            {
                KPKHP zobj = KPKHPDoObiektuDziedzinowej();
                if (zobj == null) return;

                refctrlKPZATRUPANEKS.Wywolanie_KPZATR_ANEKS_DATA_Modyfikacja(this, ReferencjaCtrl, zobj);
            }
            else
            {
                if (DataZmianyWarWynagr() > XKPConst.DataZerowa)
                {
                    // The handler is detached while the pay change is edited and its follow-up
                    // runs, so it does not refill the boxes or show its message on the way.
                    bindsourceWarWynagr.CurrentChanged -= new EventHandler(bindsourceWarWynagr_CurrentChanged);

                    refctrlKPZATRUPANEKS.Wywolanie_KPZATR_ANGAZ_DATA_Modyfikacja(this, ReferencjaCtrl, datazmiany);

                    KPKUPiC aktOpis = ReferencjaCtrl.ReferencjaKPKUPiC;
                    KPZATRUPANEKSDataSet.KPKHPRow aktoryginalrow = refctrlKPZATRUPANEKS.ZATRANEKSDataSet.KPKHP.FindNrEwidTypUmowyNrUmowyTypZmianyMAXDataZmiany(aktOpis.nrEwid, aktOpis.typUmowy.ToString(), aktOpis.nrUmowy, TypZmianyHistoriaPracy.MaskaAPU, datazmiany.Date);
                    // Runs only when the history row found has exactly the edited date and type
                    // "P".
                    if (aktoryginalrow != null && aktoryginalrow.DataZmiany == datazmiany.Date && aktoryginalrow.TypZmiany == "P")
                    {
                        // Example: if editing removed every pay component dated on that day, the
                        // "P" history entry for that day is deleted too. The reload calls the base
                        // loader directly, so this class's bindings are not rebuilt.
                        if (!KPKUPlace.CzyIstniejeDataZmiany(aktOpis.nrEwid, aktOpis.typUmowy, aktOpis.nrUmowy, datazmiany))
                        {
                            {
                                if (refctrlKPZATRUPANEKS.Wywolanie_KPZATR_ANEKS_USUN(this, KPKHP.DataRow2KPKHP(aktoryginalrow))) base.WczytanieDanychWybranejOsoby();
                            }
                        }
                    }
                    bindsourceWarWynagr.CurrentChanged += new EventHandler(bindsourceWarWynagr_CurrentChanged);
                }
            }
        }

        private void buttonUsun_Click(object sender, EventArgs e)
        {
            if (tabWarunki.SelectedTab == tabpageWarunkiZatrudn)
            {
                KPKHP zobj = KPKHPDoObiektuDziedzinowej();
                if (zobj == null) return;

                // Answering No leaves the record in place.
                if (OknaDialogowe.TakNie("Usuwanie zapisu historii zatrudnienia z dnia " + zobj.dataZmiany.ToShortDateString()) == System.Windows.Forms.DialogResult.No) return;

                if (refctrlKPZATRUPANEKS.Wywolanie_KPZATR_ANEKS_USUN(this, zobj)) base.WczytanieDanychWybranejOsoby();
                else OknaDialogowe.AsteriskSzablon(KomunikatyKP.KPZATR.KP010(zobj.dataZmiany));
            }
            else
            {
                // On the pay tab there is no confirmation in this method; deletion goes straight
                // to the controller with the selected date.
                DateTime datazmiany = DataZmianyWarWynagr();
                if (datazmiany > XKPConst.DataZerowa) refctrlKPZATRUPANEKS.Wywolanie_KPZATR_ANGAZ_USUN(this, datazmiany);    
            }
        }

        /// <summary>
        /// When the grid lands on a row with a negative bookmark, which is not a data row, the
        /// source moves to the bookmark of the next grid row and the grid row is put back. Example:
        /// on r=0 the source moves to RowBookmark(1).
        /// </summary>
        private void gridWarWynagr_RowColChange(object sender, C1.Win.C1TrueDBGrid.RowColChangeEventArgs e)
        {
            int r = gridWarWynagr.Row;
            int bm = gridWarWynagr.RowBookmark(r);

            if (r >= 0 && bm < 0)
            {
                bindsourceWarWynagr.Position = gridWarWynagr.RowBookmark(r + 1);
                gridWarWynagr.Row = r;
            }
        }

        /// <summary>
        /// A Reset means the whole history list changed, for example after a reload, so pay tab
        /// visibility is decided again.
        /// </summary>
        private void bindsourceWarZatrud_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            if (e.ListChangedType == System.ComponentModel.ListChangedType.Reset)
            {
                PokazUkryjZakladkeWynagrodzenie();
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button buttonUsun;
        private System.Windows.Forms.Button buttonDopisz;
        private System.Windows.Forms.Button buttonZmien;
        private System.Windows.Forms.Button buttonPodglad;
        private System.Windows.Forms.TabControl tabWarunki;
        private System.Windows.Forms.TabPage tabpageWarunkiZatrudn;
        private System.Windows.Forms.TabPage tabpageWarunkiWynagr;
        private System.Windows.Forms.Panel panelWarunZatrud;
        private System.Windows.Forms.Label labelMiejscePracy;
        private System.Windows.Forms.TextBox miejscepracyText;
        private Infra.Formy.InfraTrueDbGrid gridWarZatrud;
        private System.Windows.Forms.Panel panelWarunWynagr;
        private System.Windows.Forms.Label labelSystemPlacy;
        private System.Windows.Forms.TextBox systemplacyText;
        private System.Windows.Forms.Label labelMiejsceWyplaty;
        private System.Windows.Forms.TextBox miejscewyplatyText;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox2;
        private Infra.Formy.InfraTrueDbGrid gridWarWynagr;
        /// <summary>
        /// The designer binds this source to the whole KPKHP table; InitDataBindings later points
        /// it at the contract relation.
        /// </summary>
        private System.Windows.Forms.BindingSource bindsourceWarZatrud;
        private System.Windows.Forms.BindingSource bindsourceWarWynagr;
        /// <summary>
        /// This instance is replaced by the controller's data set in WczytanieDanychWybranejOsoby.
        /// </summary>
        private KPZATRUPANEKSDataSet datasetKPZATRUPANEKS;
        private System.Windows.Forms.BindingSource bindsourceKPKUPiC;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout of the tabs, grids, panels and buttons; the base window's OK and Cancel
        /// buttons and its edit group are hidden here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KPZATR_UP_ANEKS));
            this.buttonUsun = new System.Windows.Forms.Button();
            this.buttonZmien = new System.Windows.Forms.Button();
            this.buttonDopisz = new System.Windows.Forms.Button();
            this.buttonPodglad = new System.Windows.Forms.Button();
            this.tabWarunki = new System.Windows.Forms.TabControl();
            this.tabpageWarunkiZatrudn = new System.Windows.Forms.TabPage();
            this.gridWarZatrud = new Infra.Formy.InfraTrueDbGrid();
            this.bindsourceWarZatrud = new System.Windows.Forms.BindingSource(this.components);
            this.datasetKPZATRUPANEKS = new KPZATRUPANEKSDataSet();
            this.panelWarunZatrud = new System.Windows.Forms.Panel();
            this.labelMiejscePracy = new System.Windows.Forms.Label();
            this.miejscepracyText = new System.Windows.Forms.TextBox();
            this.tabpageWarunkiWynagr = new System.Windows.Forms.TabPage();
            this.gridWarWynagr = new Infra.Formy.InfraTrueDbGrid();
            this.bindsourceWarWynagr = new System.Windows.Forms.BindingSource(this.components);
            this.panelWarunWynagr = new System.Windows.Forms.Panel();
            this.labelSystemPlacy = new System.Windows.Forms.Label();
            this.systemplacyText = new System.Windows.Forms.TextBox();
            this.labelMiejsceWyplaty = new System.Windows.Forms.Label();
            this.miejscewyplatyText = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.bindsourceKPKUPiC = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.imionanazwiskoText)).BeginInit();
            this.panelPrzyciski.SuspendLayout();
            this.groupWybranaOsoba.SuspendLayout();
            this.panelMid.SuspendLayout();
            this.groupUmowa.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.symbolnazwaumowyText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sposobzakonczText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okreswaznosciodDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okreswaznoscidoDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datazakonczDate)).BeginInit();
            this.tabWarunki.SuspendLayout();
            this.tabpageWarunkiZatrudn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridWarZatrud)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindsourceWarZatrud)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datasetKPZATRUPANEKS)).BeginInit();
            this.panelWarunZatrud.SuspendLayout();
            this.tabpageWarunkiWynagr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridWarWynagr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindsourceWarWynagr)).BeginInit();
            this.panelWarunWynagr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindsourceKPKUPiC)).BeginInit();
            this.SuspendLayout();
            // 
            // groupDaneDoEdycji
            // 
            this.groupDaneDoEdycji.BackColor = System.Drawing.SystemColors.Control;
            this.groupDaneDoEdycji.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupDaneDoEdycji.Size = new System.Drawing.Size(754, 0);
            this.groupDaneDoEdycji.Text = "";
            this.groupDaneDoEdycji.Visible = false;
            // 
            // imionanazwiskoText
            // 
            this.imionanazwiskoText.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.imionanazwiskoText.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.imionanazwiskoText.ErrorInfo.ShowErrorMessage = false;
            this.imionanazwiskoText.Size = new System.Drawing.Size(426, 20);
            // 
            // panelPrzyciski
            // 
            this.panelPrzyciski.Controls.Add(this.buttonUsun);
            this.panelPrzyciski.Controls.Add(this.buttonDopisz);
            this.panelPrzyciski.Controls.Add(this.buttonZmien);
            this.panelPrzyciski.Controls.Add(this.buttonPodglad);
            this.panelPrzyciski.Location = new System.Drawing.Point(0, 436);
            this.panelPrzyciski.Size = new System.Drawing.Size(770, 37);
            this.panelPrzyciski.Controls.SetChildIndex(this.infraFormExtender, 0);
            this.panelPrzyciski.Controls.SetChildIndex(this.buttonAnuluj, 0);
            this.panelPrzyciski.Controls.SetChildIndex(this.buttonOK, 0);
            this.panelPrzyciski.Controls.SetChildIndex(this.buttonPodglad, 0);
            this.panelPrzyciski.Controls.SetChildIndex(this.buttonZmien, 0);
            this.panelPrzyciski.Controls.SetChildIndex(this.buttonDopisz, 0);
            this.panelPrzyciski.Controls.SetChildIndex(this.buttonUsun, 0);
            // 
            // buttonAnuluj
            // 
            this.buttonAnuluj.Location = new System.Drawing.Point(274, 6);
            this.buttonAnuluj.Visible = false;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOK.Location = new System.Drawing.Point(193, 6);
            this.buttonOK.Visible = false;
            // 
            // groupWybranaOsoba
            // 
            this.groupWybranaOsoba.Size = new System.Drawing.Size(754, 53);
            // 
            // panelMid
            // 
            this.panelMid.Controls.Add(this.tabWarunki);
            this.panelMid.Size = new System.Drawing.Size(754, 250);
            this.panelMid.Controls.SetChildIndex(this.tabWarunki, 0);
            this.panelMid.Controls.SetChildIndex(this.groupDaneDoEdycji, 0);
            // 
            // groupUmowa
            // 
            this.groupUmowa.Size = new System.Drawing.Size(754, 109);
            // 
            // symbolnazwaumowyText
            // 
            this.symbolnazwaumowyText.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.symbolnazwaumowyText.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.symbolnazwaumowyText.ErrorInfo.ShowErrorMessage = false;
            this.symbolnazwaumowyText.Size = new System.Drawing.Size(582, 20);
            // 
            // sposobzakonczText
            // 
            this.sposobzakonczText.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.sposobzakonczText.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.sposobzakonczText.ErrorInfo.ShowErrorMessage = false;
            this.sposobzakonczText.Size = new System.Drawing.Size(465, 20);
            // 
            // okreswaznosciodDate
            // 
            this.okreswaznosciodDate.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage")));
            this.okreswaznosciodDate.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage")));
            this.okreswaznosciodDate.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            // 
            // okreswaznoscidoDate
            // 
            this.okreswaznoscidoDate.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage1")));
            this.okreswaznoscidoDate.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage1")));
            this.okreswaznoscidoDate.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            // 
            // datazakonczDate
            // 
            this.datazakonczDate.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage2")));
            this.datazakonczDate.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage2")));
            this.datazakonczDate.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            // 
            // buttonUsun
            // 
            this.buttonUsun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUsun.Image = global::Infra.KP.Properties.Resources.Usuwanie;
            this.buttonUsun.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonUsun.Location = new System.Drawing.Point(685, 6);
            this.buttonUsun.Name = "buttonUsun";
            this.buttonUsun.Size = new System.Drawing.Size(75, 23);
            this.buttonUsun.TabIndex = 3;
            this.buttonUsun.Text = "&Usuń";
            this.buttonUsun.UseVisualStyleBackColor = true;
            this.buttonUsun.Click += new System.EventHandler(this.buttonUsun_Click);
            // 
            // buttonZmien
            // 
            this.buttonZmien.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonZmien.Image = global::Infra.KP.Properties.Resources.Modyfikacja;
            this.buttonZmien.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonZmien.Location = new System.Drawing.Point(604, 6);
            this.buttonZmien.Name = "buttonZmien";
            this.buttonZmien.Size = new System.Drawing.Size(75, 23);
            this.buttonZmien.TabIndex = 4;
            this.buttonZmien.Text = "&Zmień";
            this.buttonZmien.UseVisualStyleBackColor = true;
            this.buttonZmien.Click += new System.EventHandler(this.buttonZmien_Click);
            // 
            // buttonDopisz
            // 
            this.buttonDopisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDopisz.Image = global::Infra.KP.Properties.Resources.Dopisywanie;
            this.buttonDopisz.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDopisz.Location = new System.Drawing.Point(523, 6);
            this.buttonDopisz.Name = "buttonDopisz";
            this.buttonDopisz.Size = new System.Drawing.Size(75, 23);
            this.buttonDopisz.TabIndex = 5;
            this.buttonDopisz.Text = "&Dopisz";
            this.buttonDopisz.UseVisualStyleBackColor = true;
            this.buttonDopisz.Click += new System.EventHandler(this.buttonDopisz_Click);
            // 
            // buttonPodglad
            // 
            this.buttonPodglad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPodglad.Location = new System.Drawing.Point(442, 6);
            this.buttonPodglad.Name = "buttonPodglad";
            this.buttonPodglad.Size = new System.Drawing.Size(75, 23);
            this.buttonPodglad.TabIndex = 6;
            this.buttonPodglad.Text = "&Szczegóły";
            this.buttonPodglad.UseVisualStyleBackColor = true;
            this.buttonPodglad.Click += new System.EventHandler(this.buttonPodglad_Click);
            // 
            // tabWarunki
            // 
            this.tabWarunki.Controls.Add(this.tabpageWarunkiZatrudn);
            this.tabWarunki.Controls.Add(this.tabpageWarunkiWynagr);
            this.tabWarunki.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabWarunki.Location = new System.Drawing.Point(0, 0);
            this.tabWarunki.Name = "tabWarunki";
            this.tabWarunki.SelectedIndex = 0;
            this.tabWarunki.Size = new System.Drawing.Size(754, 250);
            this.tabWarunki.TabIndex = 3;
            // 
            // tabpageWarunkiZatrudn
            // 
            this.tabpageWarunkiZatrudn.Controls.Add(this.gridWarZatrud);
            this.tabpageWarunkiZatrudn.Controls.Add(this.panelWarunZatrud);
            this.tabpageWarunkiZatrudn.Location = new System.Drawing.Point(4, 22);
            this.tabpageWarunkiZatrudn.Name = "tabpageWarunkiZatrudn";
            this.tabpageWarunkiZatrudn.Padding = new System.Windows.Forms.Padding(3);
            this.tabpageWarunkiZatrudn.Size = new System.Drawing.Size(746, 224);
            this.tabpageWarunkiZatrudn.TabIndex = 0;
            this.tabpageWarunkiZatrudn.Text = "Warunki zatrudnienia";
            this.tabpageWarunkiZatrudn.UseVisualStyleBackColor = true;
            // 
            // gridWarZatrud
            // 
            this.gridWarZatrud._PoziomRozwijaniaAutomatycznego = 0;
            this.gridWarZatrud._RozwijajWiersze = false;
            this.gridWarZatrud._SzukanieInkrementacyjne = true;
            this.gridWarZatrud.AllowUpdate = false;
            this.gridWarZatrud.DataSource = this.bindsourceWarZatrud;
            this.gridWarZatrud.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridWarZatrud.GroupByCaption = "Przeciągnij tu kolumnę by grupować po tej kolumnie";
            this.gridWarZatrud.Images.Add(((System.Drawing.Image)(resources.GetObject("gridWarZatrud.Images"))));
            this.gridWarZatrud.Location = new System.Drawing.Point(3, 3);
            this.gridWarZatrud.MaintainRowCurrency = true;
            this.gridWarZatrud.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
            this.gridWarZatrud.Name = "gridWarZatrud";
            this.gridWarZatrud.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.gridWarZatrud.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.gridWarZatrud.PreviewInfo.ZoomFactor = 75D;
            this.gridWarZatrud.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("gridWarZatrud.PrintInfo.PageSettings")));
            this.gridWarZatrud.Size = new System.Drawing.Size(740, 190);
            this.gridWarZatrud.TabIndex = 4;
            this.gridWarZatrud.Text = "infraTrueDbGrid1";
            this.gridWarZatrud.PropBag = resources.GetString("gridWarZatrud.PropBag");
            // 
            // bindsourceWarZatrud
            // 
            this.bindsourceWarZatrud.DataMember = "KPKHP";
            this.bindsourceWarZatrud.DataSource = this.datasetKPZATRUPANEKS;
            this.bindsourceWarZatrud.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.bindsourceWarZatrud_ListChanged);
            // 
            // datasetKPZATRUPANEKS
            // 
            this.datasetKPZATRUPANEKS.DataSetName = "KPZATRUPANEKSDataSet";
            this.datasetKPZATRUPANEKS.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // panelWarunZatrud
            // 
            this.panelWarunZatrud.Controls.Add(this.labelMiejscePracy);
            this.panelWarunZatrud.Controls.Add(this.miejscepracyText);
            this.panelWarunZatrud.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelWarunZatrud.Location = new System.Drawing.Point(3, 193);
            this.panelWarunZatrud.Name = "panelWarunZatrud";
            this.panelWarunZatrud.Size = new System.Drawing.Size(740, 28);
            this.panelWarunZatrud.TabIndex = 3;
            // 
            // labelMiejscePracy
            // 
            this.labelMiejscePracy.AutoSize = true;
            this.labelMiejscePracy.Location = new System.Drawing.Point(2, 8);
            this.labelMiejscePracy.Name = "labelMiejscePracy";
            this.labelMiejscePracy.Size = new System.Drawing.Size(72, 13);
            this.labelMiejscePracy.TabIndex = 2;
            this.labelMiejscePracy.Text = "Miejsce pracy";
            // 
            // miejscepracyText
            // 
            this.miejscepracyText.Location = new System.Drawing.Point(86, 4);
            this.miejscepracyText.Name = "miejscepracyText";
            this.miejscepracyText.ReadOnly = true;
            this.miejscepracyText.Size = new System.Drawing.Size(638, 20);
            this.miejscepracyText.TabIndex = 1;
            // 
            // tabpageWarunkiWynagr
            // 
            this.tabpageWarunkiWynagr.Controls.Add(this.gridWarWynagr);
            this.tabpageWarunkiWynagr.Controls.Add(this.panelWarunWynagr);
            this.tabpageWarunkiWynagr.Location = new System.Drawing.Point(4, 22);
            this.tabpageWarunkiWynagr.Name = "tabpageWarunkiWynagr";
            this.tabpageWarunkiWynagr.Padding = new System.Windows.Forms.Padding(3);
            this.tabpageWarunkiWynagr.Size = new System.Drawing.Size(746, 224);
            this.tabpageWarunkiWynagr.TabIndex = 1;
            this.tabpageWarunkiWynagr.Text = "Wynagrodzenie";
            this.tabpageWarunkiWynagr.UseVisualStyleBackColor = true;
            // 
            // gridWarWynagr
            // 
            this.gridWarWynagr._PoziomRozwijaniaAutomatycznego = 0;
            this.gridWarWynagr._RozwijajWiersze = false;
            this.gridWarWynagr._SzukanieInkrementacyjne = true;
            this.gridWarWynagr.AllowUpdate = false;
            this.gridWarWynagr.DataSource = this.bindsourceWarWynagr;
            this.gridWarWynagr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridWarWynagr.GroupByCaption = "Przeciągnij tu kolumnę by grupować po tej kolumnie";
            this.gridWarWynagr.Images.Add(((System.Drawing.Image)(resources.GetObject("gridWarWynagr.Images"))));
            this.gridWarWynagr.Location = new System.Drawing.Point(3, 3);
            this.gridWarWynagr.MaintainRowCurrency = true;
            this.gridWarWynagr.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
            this.gridWarWynagr.Name = "gridWarWynagr";
            this.gridWarWynagr.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.gridWarWynagr.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.gridWarWynagr.PreviewInfo.ZoomFactor = 75D;
            this.gridWarWynagr.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("gridWarWynagr.PrintInfo.PageSettings")));
            this.gridWarWynagr.Size = new System.Drawing.Size(740, 190);
            this.gridWarWynagr.TabIndex = 1;
            this.gridWarWynagr.Text = "infraTrueDbGrid1";
            this.gridWarWynagr.RowColChange += new C1.Win.C1TrueDBGrid.RowColChangeEventHandler(this.gridWarWynagr_RowColChange);
            this.gridWarWynagr.PropBag = resources.GetString("gridWarWynagr.PropBag");
            // 
            // bindsourceWarWynagr
            // 
            this.bindsourceWarWynagr.DataMember = "KPKUPlace";
            this.bindsourceWarWynagr.DataSource = this.datasetKPZATRUPANEKS;
            // 
            // panelWarunWynagr
            // 
            this.panelWarunWynagr.Controls.Add(this.labelSystemPlacy);
            this.panelWarunWynagr.Controls.Add(this.systemplacyText);
            this.panelWarunWynagr.Controls.Add(this.labelMiejsceWyplaty);
            this.panelWarunWynagr.Controls.Add(this.miejscewyplatyText);
            this.panelWarunWynagr.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelWarunWynagr.Location = new System.Drawing.Point(3, 193);
            this.panelWarunWynagr.Name = "panelWarunWynagr";
            this.panelWarunWynagr.Size = new System.Drawing.Size(740, 28);
            this.panelWarunWynagr.TabIndex = 0;
            // 
            // labelSystemPlacy
            // 
            this.labelSystemPlacy.AutoSize = true;
            this.labelSystemPlacy.Location = new System.Drawing.Point(2, 8);
            this.labelSystemPlacy.Name = "labelSystemPlacy";
            this.labelSystemPlacy.Size = new System.Drawing.Size(71, 13);
            this.labelSystemPlacy.TabIndex = 6;
            this.labelSystemPlacy.Text = "System płacy";
            // 
            // systemplacyText
            // 
            this.systemplacyText.Location = new System.Drawing.Point(86, 4);
            this.systemplacyText.Name = "systemplacyText";
            this.systemplacyText.ReadOnly = true;
            this.systemplacyText.Size = new System.Drawing.Size(252, 20);
            this.systemplacyText.TabIndex = 5;
            // 
            // labelMiejsceWyplaty
            // 
            this.labelMiejsceWyplaty.AutoSize = true;
            this.labelMiejsceWyplaty.Location = new System.Drawing.Point(358, 8);
            this.labelMiejsceWyplaty.Name = "labelMiejsceWyplaty";
            this.labelMiejsceWyplaty.Size = new System.Drawing.Size(83, 13);
            this.labelMiejsceWyplaty.TabIndex = 4;
            this.labelMiejsceWyplaty.Text = "Miejsce wypłaty";
            // 
            // miejscewyplatyText
            // 
            this.miejscewyplatyText.Location = new System.Drawing.Point(460, 4);
            this.miejscewyplatyText.Name = "miejscewyplatyText";
            this.miejscewyplatyText.ReadOnly = true;
            this.miejscewyplatyText.Size = new System.Drawing.Size(252, 20);
            this.miejscewyplatyText.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(2, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Miejsce pracy";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(86, 4);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(580, 20);
            this.textBox2.TabIndex = 1;
            // 
            // KPZATR_UP_ANEKS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = null;
            this.ClientSize = new System.Drawing.Size(770, 473);
            this.Name = "KPZATR_UP_ANEKS";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Historia umowy o pracę, aneksy";
            ((System.ComponentModel.ISupportInitialize)(this.imionanazwiskoText)).EndInit();
            this.panelPrzyciski.ResumeLayout(false);
            this.groupWybranaOsoba.ResumeLayout(false);
            this.groupWybranaOsoba.PerformLayout();
            this.panelMid.ResumeLayout(false);
            this.groupUmowa.ResumeLayout(false);
            this.groupUmowa.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.symbolnazwaumowyText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sposobzakonczText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okreswaznosciodDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okreswaznoscidoDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datazakonczDate)).EndInit();
            this.tabWarunki.ResumeLayout(false);
            this.tabpageWarunkiZatrudn.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridWarZatrud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindsourceWarZatrud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datasetKPZATRUPANEKS)).EndInit();
            this.panelWarunZatrud.ResumeLayout(false);
            this.panelWarunZatrud.PerformLayout();
            this.tabpageWarunkiWynagr.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridWarWynagr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindsourceWarWynagr)).EndInit();
            this.panelWarunWynagr.ResumeLayout(false);
            this.panelWarunWynagr.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindsourceKPKUPiC)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
