/*
 * Edits the pay conditions of one employment contract as of a change date: the working component
 * rows in the grid, the pay system and the place of payout. A form is opened through
 * OtworzOknoPrzegladanie, OtworzOknoDopisywanie or OtworzOknoModyfikacja, which set the two mode
 * fields and then call OtworzOknoDoEdycji. That method stores the controller, picks the change
 * date and calls datazmianyDate_Validated, which loads the history record and the component rows
 * for that date. The controller owns the dataset; WczytanieDanychWybranejOsoby swaps the form's
 * own dataset for it. The add, change and delete buttons work on ROBKPKUPlace rows, and OK first
 * saves the components and then, if needed, a KPKHP history record.
 */
using System;
using System.Windows.Forms;

using Infra.Standardy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using C1.Win.C1FlexGrid;
using System.ComponentModel;
using C1.Win.C1Input;
using System.Linq;
using Infra.KP.Slowniki;
using Infra.Formy;
using Infra.Bezpieczenstwo;

namespace Infra.KP.Kadry.KPZATR
{
    public partial class KPZATR_ANGAZ_DATA : Infra.KP.Bazowe.OknoEdycjaDanychXKOPUmowa, IOknoWywolujace
    {
        /// <summary>
        /// Holds values captured before the form changes them; here only the KPKUPiC default view
        /// sort, saved in WczytanieDanychWybranejOsoby before it re-sorts.
        /// </summary>
        internal class WartosciPoczatkowe
        {
            public string kpzatrupaneksDataSet_KPKUPiC_DefaultView_Sort = "";
        }
        private WartosciPoczatkowe wartosciPoczatkowe = null;

        private TypZmianyHistoriaPracyList typzmianyLista = null;

        /// <summary>
        /// Starts in adding mode; every Otworz* method overwrites it. Only adding mode runs the
        /// date checks in datazmianyDate_CustomValidation, and buttonOK_Click passes it on to
        /// ZapamietanieKPKUPlaceDataSet.
        /// </summary>
        private TrybPracyDopiszModyfikujEnum trybpracyDopiszModyfikuj = TrybPracyDopiszModyfikujEnum.dopisywanie;
        /// <summary>
        /// Created on the first search click and then reused.
        /// </summary>
        CtrlKPSlSysPl refctrlKPSLSYSPL = null;
        CtrlKPSlMWyp refctrlKPSLMWYP = null;
        /// <summary>
        /// Set in OtworzOknoDoEdycji and null before that. datazmianyDate_Validated, ReferencjaCtrl
        /// and the button handlers all use it, so none of them may run before the form is opened.
        /// </summary>
        Infra.KP.Kadry.KPZATR.CtrlKPZATR_UP_ANEKS refctrlKPZATRUPANEKS = null;
        private KPZATRUPANEKSDataSet datasetKPZATRUPANEKS = null;
        /// <summary>
        /// The history record for the current change date. It is loaded in
        /// datazmianyDate_Validated, reset to null on open, and built or updated in buttonOK_Click.
        /// </summary>
        private Infra.KP.Dziedzinowa.KPKHP biezacyKPKHP = null;
        /// <summary>
        /// The date of the last history lookup, so that validating the same date again skips the
        /// lookup. While biezacyKPKHP is null, the lookup runs on every validation.
        /// </summary>
        private DateTime? dataWczytaniaKPKHP = null;

        public KPZATR_ANGAZ_DATA()
            : base()
        {
            datasetKPZATRUPANEKS = new Infra.KP.Kadry.KPZATR.KPZATRUPANEKSDataSet(); //dla projektora w designer.cs

            InitializeComponent();

            //uchwyty
            //---------------------------------------------------------------------------------------------
            wartosciPoczatkowe = new KPZATR_ANGAZ_DATA.WartosciPoczatkowe();
            typzmianyLista = new TypZmianyHistoriaPracyList();

            //właściwości innych kontrolek
            //---------------------------------------------------------------------------------------------
            Text = "Angaż: warunki wynagrodzenia na dzień";

            // Points both binding sources at the dataset, taking the member names from the typed
            // tables' TableName.
            InitDataBindings();

            // The custom check rejects an invalid change date; Validated then reloads the data for
            // the accepted date.
            datazmianyDate._CustomValidation += new Formy.ValidateControl(datazmianyDate_CustomValidation);
            datazmianyDate.Validated += new EventHandler(datazmianyDate_Validated);

            // The same symbol is passed to KPSlSysPl.DajObiekt when the pay system is filled from
            // a history row.
            systemplacyProstySlownik.CzlonPrzed = XKPConst.SymbolSlSysPl;
            systemplacyProstySlownik.OnSzukajClick += new Formy.Szukaj(systemplacyProstySlownik_OnSzukajClick);
            systemplacyProstySlownik.Validated += new EventHandler(systemplacyProstySlownik_Validated);

            miejscewyplatyProstySlownik.OnSzukajClick += new Formy.Szukaj(miejscewyplatyProstySlownik_OnSzukajClick);

            infraFormExtender.ExtendForm();
        }

        /// <summary>
        /// When the chosen pay system has a non-empty kodZasad, ROBKPKUPlace gets the component
        /// with that code for this contract and change date, unless it is already there. Wartosc is
        /// read inside try, so any exception leaves space null and nothing is added. The contract
        /// is only dereferenced inside the if.
        /// </summary>
        void systemplacyProstySlownik_Validated(object sender, EventArgs e)
        {
            KPSlSysPl space = null;
            try
            {
                space = systemplacyProstySlownik.Wartosc as KPSlSysPl;
            }
            catch { }

            Infra.KP.Dziedzinowa.KPKUPiC kpkUPiC = ReferencjaCtrl.ReferencjaKPKUPiC;
            if (space != null && space.kodZasad.Length > 0)
            {
                this.datasetKPZATRUPANEKS.ROBKPKUPlace.DopiszJesliBrakujeKodSkladn
                    (kpkUPiC.nrEwid, kpkUPiC.typUmowy.ToString(), kpkUPiC.nrUmowy, datazmianyDate.Value.Date, space.kodZasad);
            }
        }
        void systemplacyProstySlownik_OnSzukajClick(object sender, EventArgs args)
        {
            if (refctrlKPSLSYSPL == null)
            {
                refctrlKPSLSYSPL = CtrlKPSlSysPl.DajUchwyt(this.Uprawnienia);
            }
            systemplacyProstySlownik.Wartosc = refctrlKPSLSYSPL.WywolanieSlSysPlPomocZPelnaObsluga(0, this, null);
        }
        void miejscewyplatyProstySlownik_OnSzukajClick(object sender, EventArgs args)
        {
            if (refctrlKPSLMWYP == null)
            {
                refctrlKPSLMWYP = CtrlKPSlMWyp.DajUchwyt(this.Uprawnienia);
            }
            miejscewyplatyProstySlownik.Wartosc = refctrlKPSLMWYP.WywolanieSlMWypPomocZPelnaObsluga(0, this);
        }

        /// <summary>
        /// Checks run only when a date is entered and the form is in adding mode; in modify mode
        /// OtworzOknoDoEdycji makes the date read-only. Checks, in order: no contract gives KP005;
        /// a date before dataUmowyOd, or after dataUmowyDo when that end is set above
        /// DataMinimalna, gives KP014; a date that already exists among the contract's pay changes
        /// is refused. Example: a date one day past dataUmowyDo fails with KP014. With dataUmowyDo
        /// at or below DataMinimalna the contract has no end, so only the start bound applies.
        /// </summary>
        void datazmianyDate_CustomValidation(object sender, CustomValidationEventArgs e)
        {
            //podstawy
            e.CriticalError = false;
            e.ErrorMessage = "";

            if (!datazmianyDate.ValueIsDbNull && trybpracyDopiszModyfikuj == TrybPracyDopiszModyfikujEnum.dopisywanie)
            {
                Infra.KP.Dziedzinowa.KPKUPiC kpkUPiC = ReferencjaCtrl.ReferencjaKPKUPiC;
                if (kpkUPiC == null)
                {
                    e.CriticalError = true;
                    e.ErrorMessage = KomunikatyKP.KPZATR.KP005;
                }
                else if (datazmianyDate.Value.Date < kpkUPiC.dataUmowyOd ||
                        (kpkUPiC.dataUmowyDo > XKPConst.DataMinimalna && kpkUPiC.dataUmowyDo < datazmianyDate.Value.Date))
                {
                    e.CriticalError = true;
                    e.ErrorMessage = KomunikatyKP.KPZATR.KP014;
                }
                else if (Dziedzinowa.KPKUPlace.CzyIstniejeDataZmiany
                    (kpkUPiC.nrEwid, kpkUPiC.typUmowy, kpkUPiC.nrUmowy, datazmianyDate.Value))
                {
                    e.CriticalError = true;
                    e.ErrorMessage = "Wybierz nie istniejącą datę zmiany w opisie wynagrodzenia wybranej umowy o pracę.";
                }
            }
        }

        /// <summary>
        /// Called by the control after validation and directly from OtworzOknoDoEdycji with null
        /// arguments. When the date differs from the last lookup, or no record is held, it asks the
        /// dataset finder for the contract's KPKHP row of the MaskaAPU change types at this date. A
        /// found row sets biezacyKPKHP and fills the pay system and payout place. When no row is
        /// found, biezacyKPKHP keeps its previous value and buttonOK_Click, seeing a different
        /// date, builds a new record.
        /// </summary>
        void datazmianyDate_Validated(object sender, EventArgs e)
        {
            if (biezacyKPKHP == null || dataWczytaniaKPKHP != datazmianyDate.Value.Date)
            {
                dataWczytaniaKPKHP = datazmianyDate.Value.Date;
                Infra.KP.Dziedzinowa.KPKUPiC kpkUPiC = refctrlKPZATRUPANEKS.ReferencjaKPKUPiC;
                KPZATRUPANEKSDataSet.KPKHPRow rowKPKHP = null;
                if (kpkUPiC != null)
                {
                    rowKPKHP = refctrlKPZATRUPANEKS.ZATRANEKSDataSet.KPKHP.FindNrEwidTypUmowyNrUmowyTypZmianyMAXDataZmiany
                        (kpkUPiC.nrEwid, kpkUPiC.typUmowy.ToString(), kpkUPiC.nrUmowy, TypZmianyHistoriaPracy.MaskaAPU, datazmianyDate.Value.Date);
                }



                if (rowKPKHP != null)
                {
                    this.biezacyKPKHP = Dziedzinowa.KPKHP.DataRow2KPKHP(rowKPKHP);
                    this.systemplacyProstySlownik.Wartosc = KPSlSysPl.DajObiekt(XKPConst.SymbolSlSysPl, rowKPKHP.SysWynagr);
                    this.miejscewyplatyProstySlownik.Wartosc = KPSlMWyp.DajObiekt(rowKPKHP.MiejsceWypl);
                }
            }

            // Runs on every validation, even for an unchanged date. The controller reloads the
            // working component rows for the date, the second argument being true when the form is
            // editable, and then stamps them with the date. Layout is suspended so the grid isn't
            // redrawn row by row.
            gridWarWynagr.SuspendLayout();
            refctrlKPZATRUPANEKS.WczytaniePoprzWarWynagrROBKPKUPlace(datazmianyDate.Value.Date, !TrybReadOnly);
            refctrlKPZATRUPANEKS.UstawDataZmianyROBKPKUPlace(datazmianyDate.Value.Date);
            gridWarWynagr.ResumeLayout(true);
        }

        private void InitDataBindings()
        {
            if (datasetKPZATRUPANEKS == null) datasetKPZATRUPANEKS = new KPZATRUPANEKSDataSet();
            bindsourceKPKUPiC.DataSource = datasetKPZATRUPANEKS;
            bindsourceKPKUPiC.DataMember = datasetKPZATRUPANEKS.KPKUPiC.TableName;
            bindsourceWarWynagr.DataSource = datasetKPZATRUPANEKS;
            bindsourceWarWynagr.DataMember = datasetKPZATRUPANEKS.ROBKPKUPlace.TableName;
        }

        /// <summary>
        /// Switches both binding sources and the grid to the controller's dataset. It saves the
        /// original KPKUPiC sort and then sorts by NrEwid,NrUmowy, because DefaultView.Find with a
        /// two-value key needs the view sorted on exactly those columns. The value Find returns
        /// becomes the position on the selected contract.
        /// </summary>
        protected override void WczytanieDanychWybranejOsoby()
        {
            base.WczytanieDanychWybranejOsoby();

            datasetKPZATRUPANEKS = refctrlKPZATRUPANEKS.ZATRANEKSDataSet;
            this.bindsourceKPKUPiC.DataSource = datasetKPZATRUPANEKS;
            this.bindsourceWarWynagr.DataSource = datasetKPZATRUPANEKS;

            gridWarWynagr.SetDataBinding(bindsourceWarWynagr, "", true);

            wartosciPoczatkowe.kpzatrupaneksDataSet_KPKUPiC_DefaultView_Sort = datasetKPZATRUPANEKS.KPKUPiC.DefaultView.Sort;
            datasetKPZATRUPANEKS.KPKUPiC.DefaultView.Sort = bindsourceKPKUPiC.Sort =
                datasetKPZATRUPANEKS.KPKUPiC.NrEwidColumn.ColumnName + ","
                + datasetKPZATRUPANEKS.KPKUPiC.NrUmowyColumn.ColumnName;
            bindsourceKPKUPiC.Position = datasetKPZATRUPANEKS.KPKUPiC.DefaultView.Find(new object[] { ReferencjaCtrl.ReferencjaKPKUPiC.nrEwid, ReferencjaCtrl.ReferencjaKPKUPiC.nrUmowy });
        }

        /// <summary>
        /// The base signature is narrowed by a cast. A controller of another type arrives as null,
        /// and OtworzOknoDoEdycji dereferences it at once, so callers must pass a
        /// CtrlKPZATR_UP_ANEKS.
        /// </summary>
        public override void OtworzOknoDoEdycji(Form oknowywolujace, Infra.KP.Bazowe.ICtrlOknoWybranaUmowaXKOP referencjaCtrl_par)
        {
            OtworzOknoDoEdycji(oknowywolujace, referencjaCtrl_par as CtrlKPZATR_UP_ANEKS);
        }

        #region IOknoWywolujace Members

        public Form OknoWywolujace
        {
            get { return this; }
        }

        /// <summary>
        /// Holds the operator permissions set in OtworzOknoDoEdycji. The dictionary searches pass
        /// them on through DajUchwyt.
        /// </summary>
        public Infra.Bezpieczenstwo.Uprawnienia Uprawnienia
        {
            get { return uprawnienia; }
        }

        /// <summary>
        /// The change date serves as the base date for windows opened with this form as caller.
        /// </summary>
        public DateTime DataBazowa
        {
            get { return datazmianyDate.Value.Date; }
        }

        #endregion

        protected override Infra.KP.Bazowe.ICtrlOknoWybranaUmowaXKOP ReferencjaCtrl
        {
            get { return refctrlKPZATRUPANEKS; }
        }

        /// <summary>
        /// Always returns true, so Control_Validating never cancels; the date rules live in
        /// datazmianyDate_CustomValidation.
        /// </summary>
        protected override bool SprawdzKontrolke(object sender)
        {
            bool rtn = true;

            return rtn;
        }

        protected override void Control_Validating(object sender, CancelEventArgs e)
        {
            if (SprawdzKontrolke(sender) == false) e.Cancel = true;
        }

        /// <summary>
        /// Saves in two stages. First the component rows: if the controller reports that the screen
        /// needs refreshing, the contract data is reloaded, otherwise the rows are stored in the
        /// dataset for this date. Nothing here reverts that stage if the history stage then fails.
        /// The history stage runs only when there is no record, the date differs, or the chosen pay
        /// system or payout place differs. Since &amp;&amp; binds tighter than ||, each dictionary
        /// comparison applies only when that dictionary has a value.
        /// </summary>
        protected override void buttonOK_Click(object sender, EventArgs e)
        {
            if (InfraFormExtender.Validate(this) == false) return;

            bool zapisz = true;

            bool trybdopisywania = trybpracyDopiszModyfikuj == TrybPracyDopiszModyfikujEnum.dopisywanie;

            bool odswiezamEkran = false;

            Infra.KP.Dziedzinowa.KPKUPiC kpkUPiC = ReferencjaCtrl.ReferencjaKPKUPiC;

            //zapisywanie wynagrodzenia zasadniczego z umowy
            if (this.refctrlKPZATRUPANEKS.ZapisanieKPKUPlaceDoBazy(datazmianyDate.Value.Date, out odswiezamEkran))
            {
                if (odswiezamEkran)
                {
                    this.refctrlKPZATRUPANEKS.WczytanieDanychDoUmowyDataSet();
                }
                else
                {
                    this.refctrlKPZATRUPANEKS.ZapamietanieKPKUPlaceDataSet(datazmianyDate.Value.Date, trybdopisywania);
                }
            }



            KPSlSysPl kpslsyspl = systemplacyProstySlownik.Wartosc as KPSlSysPl;
            KPSlMWyp kpslmwyp = miejscewyplatyProstySlownik.Wartosc as KPSlMWyp;
            if (biezacyKPKHP == null || biezacyKPKHP.dataZmiany.Date != datazmianyDate.Value.Date
                || kpslsyspl != null && biezacyKPKHP.sysWynagr != kpslsyspl.kod
                || kpslmwyp != null && biezacyKPKHP.miejsceWypl != kpslmwyp.nrMWyp)
            {
                // Holds the loaded record's original date when an existing record is updated, or
                // null when a new one is built. For example, the same date with a new pay system
                // keeps the old date, while a new date sets null.
                DateTime? kpkhp_dataZmiany = biezacyKPKHP == null ? (DateTime?)null : biezacyKPKHP.dataZmiany;

                if (biezacyKPKHP == null || biezacyKPKHP.dataZmiany.Date != datazmianyDate.Value.Date)
                {
                    biezacyKPKHP = new Dziedzinowa.KPKHP(kpkUPiC.nrEwid, kpkUPiC.typUmowy, kpkUPiC.nrUmowy, datazmianyDate.Value.Date);

                    // The change type is the first character of the Place symbol.
                    biezacyKPKHP.typZmiany = TypZmianyHistoriaPracy.Place.Symbol[0];
                    kpkhp_dataZmiany = null;
                }

                // An empty dictionary leaves the record's existing value in place.
                if (kpslsyspl != null)
                {
                    biezacyKPKHP.sysWynagr = kpslsyspl.kod;
                    biezacyKPKHP.nzSysWynagr = kpslsyspl.nazwaSkr;
                }

                if (kpslmwyp != null)
                {
                    biezacyKPKHP.miejsceWypl = kpslmwyp.nrMWyp;
                    biezacyKPKHP.nzMiejsceWypl = kpslmwyp.nazwaSkr;
                }

                // Stays false if one of the last two exceptions is thrown, so the form stays open.
                // The calendar exception only shows its message, and saving still goes ahead.
                zapisz = false;
                try
                {
                    zapisz = this.refctrlKPZATRUPANEKS.ZapamietanieKPKHPDataSet(this.biezacyKPKHP, biezacyKPKHP.dataZmiany);
                }
                catch (XInfra.XKP.Exceptions.Exception_NieokreslonyKPKalenNorRok aa)
                {
                    Infra.Standardy.OknaDialogowe.AsteriskSzablon(aa.Message);

                    zapisz = true;
                }
                catch (KP.Exceptions.Exception_NieokreslonyObiektUmowy xx)
                {
                    Infra.Standardy.OknaDialogowe.AsteriskSzablon(xx.Message);
                }
                catch (KP.Exceptions.Exception_NieokreslonyObiektKPKHP yy)
                {
                    Infra.Standardy.OknaDialogowe.AsteriskSzablon(yy.Message);
                }

                if (zapisz)
                    refctrlKPZATRUPANEKS.ZapisanieKPKHPDoBazy(kpkhp_dataZmiany);
            }

            // zapisz is still true when no history change was needed.
            if (zapisz) Close();
        }

        protected override void buttonAnuluj_Click(object sender, EventArgs e)
        {
            // Discards the working component rows in the controller's dataset before closing.
            refctrlKPZATRUPANEKS.ZATRANEKSDataSet.ROBKPKUPlace.Clear();
            Close();
        }

        /// <summary>
        /// Browsing: the window is in browse mode and the date is locked as in modify mode.
        /// </summary>
        public void OtworzOknoPrzegladanie(Form oknowywolujace, Infra.KP.Kadry.KPZATR.CtrlKPZATR_UP_ANEKS referencjaCtrl_par)
        {
            TrybPracyOkna = TrybPracyOknaEnum.przegladanie;
            trybpracyDopiszModyfikuj = TrybPracyDopiszModyfikujEnum.modyfikowanie;

            OtworzOknoDoEdycji(oknowywolujace, referencjaCtrl_par);
        }

        public void OtworzOknoDopisywanie(Form oknowywolujace, Infra.KP.Kadry.KPZATR.CtrlKPZATR_UP_ANEKS referencjaCtrl_par)
        {
            // Adding: the window is editable and the date is free, with its start computed in
            // OtworzOknoDoEdycji.
            TrybPracyOkna = TrybPracyOknaEnum.dopisywanie;
            trybpracyDopiszModyfikuj = TrybPracyDopiszModyfikujEnum.dopisywanie;

            OtworzOknoDoEdycji(oknowywolujace, referencjaCtrl_par);
        }
        public void OtworzOknoModyfikacja(Form oknowywolujace, Infra.KP.Kadry.KPZATR.CtrlKPZATR_UP_ANEKS referencjaCtrl_par)
        {
            // Modifying: the window is editable (dopisywanie window mode), but the date is locked
            // by modify mode.
            TrybPracyOkna = TrybPracyOknaEnum.dopisywanie;
            trybpracyDopiszModyfikuj = TrybPracyDopiszModyfikujEnum.modyfikowanie;

            OtworzOknoDoEdycji(oknowywolujace, referencjaCtrl_par);
        }
        /// <summary>
        /// Order matters: the controller is stored first because ReferencjaCtrl and
        /// datazmianyDate_Validated read it, and biezacyKPKHP is cleared so the history lookup runs
        /// again. A stored date at or below DataMinimalna is replaced by today.
        /// </summary>
        public void OtworzOknoDoEdycji(Form oknowywolujace, Infra.KP.Kadry.KPZATR.CtrlKPZATR_UP_ANEKS referencjaCtrl_par)
        {
            refctrlKPZATRUPANEKS = referencjaCtrl_par;
            uprawnienia = refctrlKPZATRUPANEKS.CtrlKontekstowa.UprawnieniaOperatora;

            biezacyKPKHP = null;
            datazmianyDate.Value = refctrlKPZATRUPANEKS.DataZmianyWarWynagr.Date;
            if (datazmianyDate.Value.Date <= XKPConst.DataMinimalna) datazmianyDate.Value = DateTime.Now.Date;
            if (trybpracyDopiszModyfikuj == TrybPracyDopiszModyfikujEnum.dopisywanie)
            {
                datazmianyDate.ReadOnly = false;

                // The upper bound for the search of the last component change is the termination
                // date, else the contract end, else an open bound.
                DateTime maxdtd;

                if (ReferencjaCtrl.ReferencjaKPKUPiC.dataZakoncz > XKPConst.DataMinimalna)
                {
                    maxdtd = ReferencjaCtrl.ReferencjaKPKUPiC.dataZakoncz;
                }
                else if (ReferencjaCtrl.ReferencjaKPKUPiC.dataUmowyDo > XKPConst.DataMinimalna)
                {
                    maxdtd = ReferencjaCtrl.ReferencjaKPKUPiC.dataUmowyDo;
                }
                else
                {
                    // One day below the maximum, so that AddDays(1) on a change dated at this
                    // bound stays in DateTime range.
                    maxdtd = DateTime.MaxValue.Date.AddDays(-1);
                }


                // A new entry goes one day after the last component change the finder returns, or
                // starts at the contract start when none exists. Example: a last change on day D
                // proposes D+1.
                KPZATRUPANEKSDataSet.KPKUPlaceRow lastrow = refctrlKPZATRUPANEKS.ZATRANEKSDataSet.KPKUPlace.FindNrEwidTypUmowyNrUmowyMAXDataZmiany(ReferencjaCtrl.ReferencjaXKOP.nrEwid, ReferencjaCtrl.ReferencjaKPKUPiC.typUmowy.ToString(), ReferencjaCtrl.ReferencjaKPKUPiC.nrUmowy, maxdtd);
                if (lastrow == null)
                {
                    datazmianyDate.Value = ReferencjaCtrl.ReferencjaKPKUPiC.dataUmowyOd.Date;
                }
                else
                {
                    datazmianyDate.Value = lastrow.DataZmiany.Date.AddDays(1);
                }
            }
            else
                datazmianyDate.ReadOnly = true;

            // Loads the history and component rows for the chosen date now, instead of waiting for
            // the user to leave the date field.
            datazmianyDate_Validated(this, null);

            systemplacyProstySlownik.ReadOnly = TrybReadOnly;
            miejscewyplatyProstySlownik.ReadOnly = TrybReadOnly;

            // All four buttons first follow read-only mode; the next statement adds the
            // ZATR_UPPLACE_EDYCJA permission check for the three edit buttons, so only OK depends
            // on read-only alone.
            buttonOK.Enabled = buttonDopisz.Enabled = buttonZmien.Enabled = buttonUsun.Enabled = !TrybReadOnly;
            buttonAnuluj.Text = TrybReadOnly == true ? "Koniec" : "Anuluj";
            buttonDopisz.Enabled = buttonZmien.Enabled =
            buttonUsun.Enabled = TrybReadOnly == false && Infra.KP.Bezpieczenstwo.KPUprawnienia.ZATR_UPPLACE_EDYCJA(this.refctrlKPZATRUPANEKS.CtrlKontekstowa.UprawnieniaOperatora);
            this.gridWarWynagr.Select();
            // The base open runs last, after the controller, the date and the data are set.
            base.OtworzOknoDoEdycji(oknowywolujace, referencjaCtrl_par);
        }
        //*************************************************************************************************
        private void ButtonUsunEnableDisable(object sender, ConvertEventArgs cevent)
        {
            // Converts only a string or DBNull into a bool. The result is true when the operator
            // holds ZATR_UPPLACE_EDYCJA and the value is DBNull or a substring of "AKZ". Example:
            // "K" gives true and "U" gives false. Since Contains matches substrings, "" and "AK"
            // also give true.
            Type dest_type = cevent.DesiredType;
            Type value_type = cevent.Value.GetType();
            if (dest_type != typeof(bool)) return;
            if (value_type != typeof(string) && value_type != typeof(DBNull)) return;

            bool czyuprawnienia = Infra.KP.Bezpieczenstwo.KPUprawnienia.ZATR_UPPLACE_EDYCJA(refctrlKPZATRUPANEKS.CtrlKontekstowa.UprawnieniaOperatora);

            cevent.Value = czyuprawnienia
                && (value_type == typeof(DBNull) || "AKZ".Contains(cevent.Value.ToString()));
        }
        //*************************************************************************************************
        private void PodgladZmienEnableDisable(object sender, ConvertEventArgs cevent)
        {
            // Same conversion, but against "AU". Example: "U" gives true and "K" gives false; an
            // empty string also gives true.
            Type dest_type = cevent.DesiredType;
            Type value_type = cevent.Value.GetType();
            if (dest_type != typeof(bool)) return;
            if (value_type != typeof(string) && value_type != typeof(DBNull)) return;

            bool czyuprawnienia = Infra.KP.Bezpieczenstwo.KPUprawnienia.ZATR_UPPLACE_EDYCJA(refctrlKPZATRUPANEKS.CtrlKontekstowa.UprawnieniaOperatora);

            cevent.Value = czyuprawnienia
                && (value_type == typeof(DBNull) || "AU".Contains(cevent.Value.ToString()));
        }
        /// <summary>
        /// Zwraca spis symboli składników wynagrodzenia w ramach którychpodany składnik występuje jako podstawa wyliczenia
        /// </summary>
        private string[] DajSkladnikiWKtorychSkladnikWystepujeJakoPodstawa(Infra.KP.Dziedzinowa.KPKUPlace skladnik)
        {
            // Selects the working rows of the same contract and change date whose base component
            // code equals this component's code. Both codes are trimmed, so padding doesn't
            // matter. Returns the dependents' trimmed codes, or an empty array when nothing
            // depends on it.
            var kodySkladnikow = from
                         r in datasetKPZATRUPANEKS.ROBKPKUPlace.Cast<KPZATRUPANEKSDataSet.ROBKPKUPlaceRow>()
                     where
                         r.NrEwid == skladnik.nrEwid.Value
                         && r.TypUmowy[0] == skladnik.typUmowy.Value
                         && r.NrUmowy == skladnik.nrUmowy
                         && r.DataZmiany == skladnik.dataZmiany.Value
                         && !r.IsKodSklPodstawyNull()
                         && r.KodSklPodstawy.Trim() == skladnik.kodSkladn.Trim()
                     select
                         r.KodSkladn.Trim();


            return kodySkladnikow.ToArray();
        }
        //*************************************************************************************************
        private Dziedzinowa.KPKUPlace KPKUPlaceDoObiektuDziedzinowej()
        {
            Infra.KP.Dziedzinowa.KPKUPlace rtn = null;

            // A negative index means no grid row is selected. The KP012 message is shown and null
            // is returned.
            if (this.gridWarWynagr._BiezacyRekordIndeks < 0)
            {
                Infra.Standardy.OknaDialogowe.AsteriskSzablon(KomunikatyKP.KPZATR.KP012);
                return null;
            }

            // A conversion failure shows an error and also returns null, so callers treat null as
            // already reported and just stop.
            try
            {
                rtn = Dziedzinowa.KPKUPlace.DataRow2KPKUPlace(((System.Data.DataRowView)this.bindsourceWarWynagr.Current).Row);
            }
            catch
            {
                Infra.Standardy.OknaDialogowe.ErrorSzablon(KomunikatyXINFRA.XKP.XKP008(XKPNazwyObiektow.KPKUPlace));
                return null;
            }

            return rtn;
        }
        //*************************************************************************************************
        private void buttonDopisz_Click(object sender, EventArgs e)
        {
            // A new component starts with a 100 percent base and an empty code, dated at the
            // current change date.
            int startowy_procent = 100;

            Infra.KP.Dziedzinowa.KPKUPiC kpUmowa = ReferencjaCtrl.ReferencjaKPKUPiC;
            Infra.KP.Dziedzinowa.KPKUPlace skladnik = new Infra.KP.Dziedzinowa.KPKUPlace(kpUmowa.nrEwid, kpUmowa.typUmowy, kpUmowa.nrUmowy,
                datazmianyDate.Value.Date, "") { procPodstawy = (decimal?)startowy_procent };

            KPZATR_ANGAZ_SKLADNIK okno = new KPZATR_ANGAZ_SKLADNIK();
            okno.OtworzOknoDopisywanie(this, refctrlKPZATRUPANEKS, skladnik);

            // Repaints the grid once the component window call has returned.
            this.gridWarWynagr.Refresh();
        }
        //*************************************************************************************************
        private void buttonZmien_Click(object sender, EventArgs e)
        {
            Infra.KP.Dziedzinowa.KPKUPlace skladnik = KPKUPlaceDoObiektuDziedzinowej();
            if (skladnik != null)
            {
                KPZATR_ANGAZ_SKLADNIK okno = new KPZATR_ANGAZ_SKLADNIK();
                okno.OtworzOknoModyfikacja(this, refctrlKPZATRUPANEKS, skladnik);
            }
        }
        //*************************************************************************************************
        private void buttonUsun_Click(object sender, EventArgs e)
        {
            Infra.KP.Dziedzinowa.KPKUPlace skladnik = KPKUPlaceDoObiektuDziedzinowej();
            if (skladnik == null) return;

            // Deletion is blocked while any other component of this date uses this one as its
            // base. Two dependents A and B are listed as " - A," and " - B." on separate lines.
            string[] zaleznesymbole = DajSkladnikiWKtorychSkladnikWystepujeJakoPodstawa(skladnik);

            if (zaleznesymbole.Length > 0)
            {
                string skladnikistring = string.Join("," + Environment.NewLine + " - ", zaleznesymbole);

                MessageBox.Show(
                    "Składnik jest używany do wyliczenia innego składnia umowy:"
                    + Environment.NewLine + " - " + skladnikistring + "." + Environment.NewLine
                    + "Zmień zasady jego wyliczenia.",
                    "Usuwanie składnika", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Only an explicit No cancels; any other dialog result goes on to delete.
            if (Standardy.OknaDialogowe.TakNie("Usuwanie składnika o symbolu " + skladnik.kodSkladn + " z historii wynagrodzenia na dzień " + skladnik.dataZmiany.Value.ToShortDateString()) == System.Windows.Forms.DialogResult.No) return;

            // Removes the row from the form's working ROBKPKUPlace table.
            this.datasetKPZATRUPANEKS.ROBKPKUPlace.UsunZapis(skladnik);
        }

        /// <summary>
        /// For data rows of the column captioned "Mnożnik", the stored value is shown divided by
        /// 100 with four decimals, using the current culture. Example: "150" is shown as 1.5000.
        /// The two fixed header rows are left as they are. Text that doesn't parse, such as an
        /// empty cell, throws inside try and is drawn unchanged.
        /// </summary>
        private void gridWarWynagr_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            try
            {
                if (gridWarWynagr.Cols[e.Col].Caption == "Mnożnik")
                {
                    if (e.Row < gridWarWynagr.Rows.Fixed)
                    {
                        //naspisy
                    }
                    else
                    {
                        e.Text = (decimal.Parse(e.Text) / 100).ToString("f4");
                    }
                }
            }
            catch (Exception) { }
        }

    }
}
