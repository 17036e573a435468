/*
 * Shows the person-selection window for the employment area and turns its toolbar and menu into
 * entry points for employment actions on the selected people. The constructor passes the
 * controller to the base window and also keeps it typed as CtrlKPZATR, so the handlers can call
 * its specific methods. InitToolStrip builds nine buttons and one menu entry, adds them before
 * calling the base setup, and then hides five buttons according to operator rights. Each button
 * handler first collects the people selected in GridOknoWyboruKP; if none are selected it shows a
 * warning and stops. Otherwise it hands the work to the shared controller or, for one button, to a
 * separate edit controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infra.KP.Komponent;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.Standardy;
using Infra.Formy;
using C1.Win.C1FlexGrid;
using Infra.KP.Komponent.KPZATR;
using Infra.KP.Kadry.KPUC.Widok;

namespace Infra.KP.Kadry.KPZATR
{
    public partial class OknoWyborOsobKPZATR : OknoWyborOsobXKOP
    {

        #region Deklaracje obiektów w toolstrip
        /// <summary>
        /// These button fields stay null until InitToolStrip creates them, so they cannot be used
        /// before the base window has called that method.
        /// </summary>
        UmowyCywilnoprToolStripButton toolstripbuttonUmowyCywilnopr = null;
        UmowyOPraceToolStripButton toolstripbuttonUmowyOPrace = null;
        LimityAbsencjiToolStripButton toolstripbuttonLimityAbsencji = null;
        KursyBHPToolStripButton toolstripbuttonKursyBHP = null;
        BadaniaToolStripButton toolstripbuttonBadania = null;
        NagrodyToolStripButton toolstripbuttonNagrody = null;
        KaryToolStripButton toolstripbuttonKary = null;
        OkresyUbToolStripButton toolstripbuttonOkresyUb = null;
        StazToolStripButton toolstripbuttonStaz = null;
        #endregion

        /// <summary>
        /// Holds the same controller object the constructor passes to the base class. It is
        /// readonly and set once in the constructor, and every handler and OdswiezenieGrida reach
        /// the controller through it.
        /// </summary>
        public readonly CtrlKPZATR RefCtrlKontekstowa = null;

        /// <summary>
        /// InitializeComponent runs first, so the caption set at the end replaces the Text value
        /// assigned by the designer code.
        /// </summary>
        public OknoWyborOsobKPZATR(CtrlKPZATR ctrlkontekstowa)
            : base(ctrlkontekstowa)
        {
            InitializeComponent();

            this.RefCtrlKontekstowa = ctrlkontekstowa;

            this.Text = "Zatrudnienie";
        }


        #region Implementacja metody abstrakcyjnej InitToolStrip klasy bazowej
        /// <summary>
        /// The nine buttons are created and wired, then added with AddRange in the order listed.
        /// That order is the order they appear on the toolbar.
        /// </summary>
        protected override void InitToolStrip()
        {
            // Icons on this toolbar are scaled to 32 by 32 pixels.
            toolOknoWyboruKP.ImageScalingSize = new System.Drawing.Size(32, 32); //rozmiar ikon

            toolstripbuttonUmowyCywilnopr = new UmowyCywilnoprToolStripButton();
            toolstripbuttonUmowyOPrace = new UmowyOPraceToolStripButton();
            toolstripbuttonLimityAbsencji = new LimityAbsencjiToolStripButton();
            toolstripbuttonKursyBHP = new Infra.KP.Komponent.KPZATR.KursyBHPToolStripButton();
            toolstripbuttonBadania = new Infra.KP.Komponent.KPZATR.BadaniaToolStripButton();
            toolstripbuttonNagrody = new Infra.KP.Komponent.KPZATR.NagrodyToolStripButton();
            toolstripbuttonKary = new Infra.KP.Komponent.KPZATR.KaryToolStripButton();
            toolstripbuttonOkresyUb = new Infra.KP.Komponent.KPZATR.OkresyUbToolStripButton();
            toolstripbuttonStaz = new Infra.KP.Komponent.KPZATR.StazToolStripButton();
            
            toolstripbuttonUmowyCywilnopr.Click += new EventHandler(toolstripbuttonUmowyCywilnopr_Click);
            toolstripbuttonUmowyOPrace.Click += new EventHandler(toolstripbuttonUmowyOPrace_Click);
            toolstripbuttonLimityAbsencji.Click += new EventHandler(toolstripbuttonLimityAbsencji_Click);
            toolstripbuttonKursyBHP.Click += new EventHandler(toolstripbuttonKursyBHP_Click);
            toolstripbuttonBadania.Click += new EventHandler(toolstripbuttonBadania_Click);
            toolstripbuttonNagrody.Click += new EventHandler(toolstripbuttonNagrody_Click);
            toolstripbuttonKary.Click += new EventHandler(toolstripbuttonKary_Click);
            toolstripbuttonOkresyUb.Click += new EventHandler(toolstripbuttonOkresyUb_Click);
            toolstripbuttonStaz.Click += new EventHandler(toolstripbuttonStaz_Click);

            // Dodawanie przycisków.
            toolOknoWyboruKP.Items.AddRange(
                                    new System.Windows.Forms.ToolStripItem[] 
                                {
                                    toolstripbuttonUmowyCywilnopr
                                    ,toolstripbuttonUmowyOPrace
                                    ,toolstripbuttonLimityAbsencji
                                    ,toolstripbuttonKursyBHP
                                    ,toolstripbuttonBadania
                                    ,toolstripbuttonNagrody
                                    ,toolstripbuttonKary
                                    ,toolstripbuttonOkresyUb
                                    ,toolstripbuttonStaz });

            // The base setup runs after the nine buttons are already in Items. The width call that
            // follows applies a preferred width of 72 to every item in the collection at that
            // point, including anything the base method added.
            base.InitToolStrip();

            //Inicjowanie przycisków toolstrip na bazie klasy narzędzi
            Formy.Narzedzia.UstawPreferowanaSzerokoscToolStripItems(toolOknoWyboruKP.Items, 72);

            #region Menu
            //Dodanie menu
            ToolStripMenuItem itemMenuKPZATRAktualizacjaKartotek = new ToolStripMenuItem("Aktualizacje kartotek");

             
                // Dodanie pojedynczego elementu
                ToolStripMenuItem itemMenuKPZATRWylicz = new ToolStripMenuItem("Wyliczenie urlopu zaległego");
                 
                // This menu entry opens the overdue leave calculation. It is nested under the
                // "Aktualizacje kartotek" parent, and only the parent is added to the main menu.
                itemMenuKPZATRWylicz.Click += new EventHandler(this.mnuKPZATRUrlopAkceZbioroweWylicz_Click);

                
                itemMenuKPZATRAktualizacjaKartotek.DropDownItems.Add(itemMenuKPZATRWylicz);
                

            // Dodanie poszczególnych elementów do głównego Menu
            this.menuOknoWyboruKP.Items.Add(itemMenuKPZATRAktualizacjaKartotek);

            #endregion

            //kontrola widzialności w zależności od uprawnień operatora

            this.toolstripbuttonUmowyCywilnopr.Visible = UprawnieniaOperatora.CzyUprawniony("KP", "ZATR", "UC");
            // Each gated button is shown only when the rights check for "KP", "ZATR" and its own
            // code returns true. toolstripbuttonLimityAbsencji, toolstripbuttonKursyBHP,
            // toolstripbuttonBadania and toolstripbuttonOkresyUb get no check here, so they keep
            // their default visibility.
            this.toolstripbuttonUmowyOPrace.Visible = UprawnieniaOperatora.CzyUprawniony("KP", "ZATR", "UP");
            this.toolstripbuttonNagrody.Visible = UprawnieniaOperatora.CzyUprawniony("KP", "ZATR", "NAGRODY");
            this.toolstripbuttonKary.Visible = UprawnieniaOperatora.CzyUprawniony("KP", "ZATR", "KARY");
            this.toolstripbuttonStaz.Visible = UprawnieniaOperatora.CzyUprawniony("KP", "ZATR", "STAZ");
        }
        #endregion

        /// <summary>
        /// Refresh runs in a fixed order. It loads the structure definitions from the controller's
        /// RefCtrlXSODef, then runs the base grid refresh, and only then has the controller reload
        /// its own KPZATR data set.
        /// </summary>
        public override void OdswiezenieGrida()
        {
            WczytanieStrukturXSO(RefCtrlKontekstowa.RefCtrlXSODef);
            base.OdswiezenieGrida();
            RefCtrlKontekstowa.WczytanieDanychKPZATRDataSet();
        }

        #region Delegaty

        #region Obsługa przycisków
        /// <summary>
        /// Obsługa toolstripbuttonUmowyOPrace
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolstripbuttonUmowyOPrace_Click(object sender, EventArgs e)
        {
            // Every toolbar handler follows this guard. It builds a table of the people selected
            // in the grid, and a count below 1 shows warning KP009 and returns before the
            // controller is called. Any exception is caught and only its message is shown, so the
            // window stays open.
            try
            {
                XInfra.XKP.IXKOPWybraneOsobyDataTable wybraneosoby = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP);
                if (wybraneosoby.Count < 1)
                {
                    OknaDialogowe.WarningSzablon(KomunikatyKP.KP.KP009);
                    return;
                }

                // Unlike most other handlers here, this one leaves RefCtrlKontekstowa.WybranaUmowa
                // as it is before delegating.
                RefCtrlKontekstowa.WywolanieKPZATR_UP(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void toolstripbuttonUmowyCywilnopr_Click(object sender, EventArgs e)
        {
            try
            {
                XInfra.XKP.IXKOPWybraneOsobyDataTable wybraneosoby = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP);
                if (wybraneosoby.Count < 1)
                {
                    OknaDialogowe.WarningSzablon(KomunikatyKP.KP.KP009);
                    return;
                }

                // The selected-person collection is filled from the controller's own context data
                // set table, not from the local wybraneosoby table. The local table only decides
                // whether to continue.
                RefCtrlKontekstowa.WybranaOsoba.InicjowanieKolekcjiWybranychOsob(RefCtrlKontekstowa.WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
                

                // A new CntrlFrmUC is built on the shared controller and opens its edit window
                // with this form as the owner.
                CntrlFrmUC kontrolka = new CntrlFrmUC(RefCtrlKontekstowa);
                kontrolka.OtwarcieOknaDoEdycji(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// This menu handler has no selection check and no try/catch. It runs whatever the grid
        /// selection is, and any exception from the calculation propagates out of the click event.
        /// </summary>
        private void mnuKPZATRUrlopAkceZbioroweWylicz_Click(object sender, EventArgs e)
        {

            // The operator's rights object is passed to the calculation controller, which is then
            // run with this window as its parent.
            CtrlWyliczUrlop z = new CtrlWyliczUrlop(this.UprawnieniaOperatora);

            z.WywolajObliczenia(this);
        }

        /// <summary>
        /// Obsługa toolstripbuttonLimityAbsencji
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolstripbuttonLimityAbsencji_Click(object sender, EventArgs e)
        {
            try
            {
                XInfra.XKP.IXKOPWybraneOsobyDataTable wybraneosoby = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP);
                if (wybraneosoby.Count < 1)
                {
                    OknaDialogowe.WarningSzablon(KomunikatyKP.KP.KP009);
                    return;
                }
                // Like the UmowyOPrace handler, this one does not reset WybranaUmowa before the
                // call.
                RefCtrlKontekstowa.WywolanieKPZATR_LIMITYABS(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void toolstripbuttonKursyBHP_Click(object sender, EventArgs e)
        {
            try
            {
                XInfra.XKP.IXKOPWybraneOsobyDataTable wybraneosoby = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP);
                if (wybraneosoby.Count < 1)
                {
                    OknaDialogowe.WarningSzablon(KomunikatyKP.KP.KP009);
                    return;
                }
                // Setting WybranaUmowa to null on the shared controller means the called window
                // starts with no contract, rather than one left there by an earlier action.
                RefCtrlKontekstowa.WybranaUmowa = null;
                RefCtrlKontekstowa.WywolanieKPZATR_KURSYBHP(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void toolstripbuttonBadania_Click(object sender, EventArgs e)
        {
            try
            {
                XInfra.XKP.IXKOPWybraneOsobyDataTable wybraneosoby = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP);
                if (wybraneosoby.Count < 1)
                {
                    OknaDialogowe.WarningSzablon(KomunikatyKP.KP.KP009);
                    return;
                }
                // The same reset is done before opening the examinations window.
                RefCtrlKontekstowa.WybranaUmowa = null;
                RefCtrlKontekstowa.WywolanieKPZATR_BADANIA(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void toolstripbuttonNagrody_Click(object sender, EventArgs e)
        {
            try
            {
                XInfra.XKP.IXKOPWybraneOsobyDataTable wybraneosoby = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP);
                if (wybraneosoby.Count < 1)
                {
                    OknaDialogowe.WarningSzablon(KomunikatyKP.KP.KP009);
                    return;
                }

                // The same contract reset is done before opening the awards window.
                RefCtrlKontekstowa.WybranaUmowa = null;

                RefCtrlKontekstowa.WywolanieKPZATR_NAGRODY(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void toolstripbuttonKary_Click(object sender, EventArgs e)
        {
            try
            {
                XInfra.XKP.IXKOPWybraneOsobyDataTable wybraneosoby = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP);
                if (wybraneosoby.Count < 1)
                {
                    OknaDialogowe.WarningSzablon(KomunikatyKP.KP.KP009);
                    return;
                }
                // The same reset is done before opening the penalties window.
                RefCtrlKontekstowa.WybranaUmowa = null;
                RefCtrlKontekstowa.WywolanieKPZATR_KARY(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void toolstripbuttonOkresyUb_Click(object sender, EventArgs e)
        {
            try
            {
                XInfra.XKP.IXKOPWybraneOsobyDataTable wybraneosoby = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP);
                if (wybraneosoby.Count < 1)
                {
                    OknaDialogowe.WarningSzablon(KomunikatyKP.KP.KP009);
                    return;
                }
                RefCtrlKontekstowa.WybranaUmowa = null;
                // This button calls WywolanieKPZUS_OKUB, whose name differs from the
                // WywolanieKPZATR_ pattern used by the other buttons, after the same selection
                // guard and contract reset.
                RefCtrlKontekstowa.WywolanieKPZUS_OKUB(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void toolstripbuttonStaz_Click(object sender, EventArgs e)
        {
            try
            {
                XInfra.XKP.IXKOPWybraneOsobyDataTable wybraneosoby = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP);
                if (wybraneosoby.Count < 1)
                {
                    OknaDialogowe.WarningSzablon(KomunikatyKP.KP.KP009);
                    return;
                }
                RefCtrlKontekstowa.WybranaUmowa = null;
                // The last toolbar action follows the same pattern: guard, reset the contract,
                // then delegate to the controller with this form as the caller.
                RefCtrlKontekstowa.WywolanieKPZATR_STAZ(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion



        #endregion
    }
}
