/*
 * Extends a person-selection window with time-card actions. InitToolStrip builds an E-ZLA menu and
 * four toolbar buttons, and hides the buttons the operator has no rights for. OdswiezenieGrida
 * reloads the grid and then deletes rows whose organizational unit code the operator may not
 * select. Each button handler reads the rows selected in GridOknoWyboruKP and stops with warning
 * KP009 when none are selected; otherwise it passes control to a controller. Three of the handlers
 * first fill the shared selected-persons collection on RefCtrlKontekstowa, so the next window
 * works on the current selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

using System.Windows.Forms;
using Infra.XInfra.XKP;
using Infra.KP.Komponent.KPEKP;

namespace Infra.KP.Kadry.KPEKP {
    public class OknoWyborOsobKPEKP : OknoWyborOsobXKOP {
        /// <summary>
        /// Permission flags cached by InitToolStrip; they hold false until that method has run.
        /// </summary>
        private Boolean EKP_HARCZP_OGOLNE = false;
        private Boolean EKP_UCABS_OGOLNE = false;
        private Boolean EKP_UPABS_OGOLNE = false;

        /// <summary>
        /// Toolbar buttons created in InitToolStrip; they stay null until then.
        /// </summary>
        AbsencjeToolStripButton toolstripbuttonAbsencje = null;
        HarmonogramyPracyToolStripButton toolstripbuttonHarmonogramyPracy = null;
        PlanowanieUrlopowToolStripButton toolstripbuttonPlanowanieUrlopow = null;
        EwidencjaCzasuPracyToolStripButton toolstripbuttonEwidencjaCzasuPracy = null;

        /// <summary>
        /// E-ZLA menu items; both submenu items call the ZUS import controller obtained with the
        /// operator's rights.
        /// </summary>
        ToolStripMenuItem menuAbsencje = null;
        ToolStripMenuItem menuAbsencjeImport = null;
        ToolStripMenuItem menuAbsencjeRejestracja = null;

        /// <summary>
        /// Set only by the public constructor and readonly afterwards; the protected constructor
        /// leaves both null.
        /// </summary>
        public readonly Infra.KP.Kadry.KPZATR.CtrlKPZATR RefCtrlKontekstowa = null;
        public readonly CtrlKPEKP RefCtrlKontrolna = null;
        private System.ComponentModel.IContainer components = null;

        protected OknoWyborOsobKPEKP() {
            InitializeComponent();
        }

        /// <summary>
        /// The base receives ctrl.RefCtrlKontekstowa, so ctrl must not be null when this
        /// constructor runs.
        /// </summary>
        public OknoWyborOsobKPEKP(CtrlKPEKP ctrl)
            : base(ctrl.RefCtrlKontekstowa) {
            // InitializeComponent assigns a template Text, so the window title is set after it to
            // replace that value.
            InitializeComponent();

            //setter dla kontekstu ITS_51422
            this.Text = "INFRA Elektroniczna karta czasu pracy";
            RefCtrlKontekstowa = ctrl.RefCtrlKontekstowa;
            RefCtrlKontrolna = ctrl;
        }

        /// <summary>
        /// Metoda inicjalizująca ToolStrip okna wyboru KP. Metoda wykonywana jednorazowo przy otwieraniu okna. 
        /// </summary>
        override protected void InitToolStrip() {
            // The E-ZLA menu is added without any permission check, unlike the toolbar buttons
            // below.
            menuAbsencje = new ToolStripMenuItem("E-ZLA");
            menuAbsencjeImport = new ToolStripMenuItem("Wczytanie zwolnień lekarskich z pliku");
            menuAbsencjeImport.Click += MenuAbsencjeImport_Click;
            menuAbsencjeRejestracja = new ToolStripMenuItem("Dysponowanie wczytanych zwolnień lekarskich");
            menuAbsencjeRejestracja.Click += MenuAbsencjeRejestracja_Click;
            menuAbsencje.DropDownItems.Add(menuAbsencjeImport);
            menuAbsencje.DropDownItems.Add(menuAbsencjeRejestracja);
            menuOknoWyboruKP.Items.Add(menuAbsencje);

            toolOknoWyboruKP.ImageScalingSize = new System.Drawing.Size(32, 32);

            toolstripbuttonAbsencje = new AbsencjeToolStripButton();
            toolstripbuttonHarmonogramyPracy = new HarmonogramyPracyToolStripButton();
            toolstripbuttonPlanowanieUrlopow = new PlanowanieUrlopowToolStripButton();
            toolstripbuttonEwidencjaCzasuPracy = new EwidencjaCzasuPracyToolStripButton();

            toolstripbuttonAbsencje.Click += new System.EventHandler(this.toolstripbuttonAbsencje_Click);
            toolstripbuttonHarmonogramyPracy.Click += new System.EventHandler(this.toolstripbuttonHarmonogramyPracy_Click);
            toolstripbuttonPlanowanieUrlopow.Click += new System.EventHandler(this.toolstripbuttonPlanowanieUrlopow_Click);
            toolstripbuttonEwidencjaCzasuPracy.Click += new System.EventHandler(this.toolstripbuttonEwidencjaCzasuPracy_Click);

            // AddRange keeps this order on the strip: schedules, absences, leave planning, time
            // records.
            toolOknoWyboruKP.Items.AddRange(new ToolStripItem[] {
            this.toolstripbuttonHarmonogramyPracy,
            this.toolstripbuttonAbsencje,
            this.toolstripbuttonPlanowanieUrlopow,
            this.toolstripbuttonEwidencjaCzasuPracy});

            
            // Leave planning needs the EDYCJA right on UPABS; time records needs the KPRACY right.
            toolstripbuttonPlanowanieUrlopow.Visible = UprawnieniaOperatora.CzyUprawniony("KP", "EKP", "UPABS", "EDYCJA");
            toolstripbuttonEwidencjaCzasuPracy.Visible = UprawnieniaOperatora.CzyUprawniony("KP", "EKP", "KPRACY");

            // The base runs after the module's buttons are in place, and the preferred width of 72
            // is then applied to every item on the strip at that point.
            base.InitToolStrip();

            Infra.Formy.Narzedzia.UstawPreferowanaSzerokoscToolStripItems(toolOknoWyboruKP.Items, 72);

            // These visibility assignments come after base.InitToolStrip, so they are the last
            // ones this method makes. The schedules button follows the HARCZP right alone;
            // absences is shown when either the UCABS or the UPABS right is granted.
            EKP_HARCZP_OGOLNE = Infra.KP.Bezpieczenstwo.KPUprawnienia.EKP_HARCZP_OGOLNE(UprawnieniaOperatora);
            if (EKP_HARCZP_OGOLNE) toolstripbuttonHarmonogramyPracy.Visible = true;
            else toolstripbuttonHarmonogramyPracy.Visible = false;
            EKP_UCABS_OGOLNE = Infra.KP.Bezpieczenstwo.KPUprawnienia.EKP_UCABS_OGOLNE(UprawnieniaOperatora);
            EKP_UPABS_OGOLNE = Infra.KP.Bezpieczenstwo.KPUprawnienia.EKP_UPABS_OGOLNE(UprawnieniaOperatora);
            if (EKP_UCABS_OGOLNE || EKP_UPABS_OGOLNE) toolstripbuttonAbsencje.Visible = true;
            else toolstripbuttonAbsencje.Visible = false;
            
        }

        private void MenuAbsencjeRejestracja_Click(object sender, EventArgs e) {
            var cntrlImportZus = KP.ImportZUS.CntrlImportZUS.DajUchwyt(UprawnieniaOperatora);
            cntrlImportZus.KPIMPZUS_DysponowanieZLA();
        }

        private void MenuAbsencjeImport_Click(object sender, EventArgs e) {
            KP.ImportZUS.CntrlImportZUS cntrlImportZus = KP.ImportZUS.CntrlImportZUS.DajUchwyt(UprawnieniaOperatora);
            cntrlImportZus.KPIMPZUS_ZLA();
        }
        /// <summary>
        /// The XSO structures are loaded before the base refresh, and the unit filter runs after
        /// it, so the rows to be filtered already exist.
        /// </summary>
        public override void OdswiezenieGrida() {
            //Wczyt struktury xso dla konkretnego kodu podstawowego. 
            WczytanieStrukturXSO(RefCtrlKontekstowa.RefCtrlXSODef);

            base.OdswiezenieGrida();

            //Uprawnienia do komórek organizacyjnych pobierane jednorazowo dla wszystkich kodów (wydajność).
            Infra.XInfra.CntrlXSlowOperator cntrlUprawnieniaSO = new XInfra.CntrlXSlowOperator(UprawnieniaOperatora);
            // All unit codes from the dictionary go into a single rights query; the returned
            // symbols are then matched against each row.
            var komorki = Bazy.Narzedzia.DataTable2Obiekt(Slowniki.KPSlKOrg.DajWszystko(new DataSet()), Slowniki.KPSlKOrg.DataRow2KPSlKOrg);
            var uprawnieniaSO = cntrlUprawnieniaSO.DajUprawnioneSymboleOperatora("XSK", UprawnieniaOperatora.Login, "Wybor", komorki.Select((k) => k.kod).ToArray());

            // The loop runs from the last index down, so any row that Delete removes outright from
            // the table does not shift the rows still to be visited.
            for (int i = RefCtrlKontekstowa.WyborOsobDataSet.XKOPforWYBOROSOB.Count - 1; i >= 0; i--) {
                DataRow r = RefCtrlKontekstowa.WyborOsobDataSet.XKOPforWYBOROSOB.DajPoIndeksie(i);   //<== odwołanie do _KomorkaKod
                var kodOrgPrac = r["_KomorkaKod"] as String;
                // Rows with a null or empty _KomorkaKod are kept. The match ignores case under the
                // current culture: unit "abc" with "ABC" permitted is kept, while "XYZ" not in the
                // list is deleted.
                if (!String.IsNullOrEmpty(kodOrgPrac) && !uprawnieniaSO.Contains(kodOrgPrac, StringComparer.CurrentCultureIgnoreCase)) {
                    r.Delete();
                }
            }
        }

        /// <summary>
        /// Następuje otwarcie absencji dla wybranych osób.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolstripbuttonAbsencje_Click(object sender, EventArgs e) {
            try {
                // Here the selection is only checked; the absence controller receives this window
                // and the selected-persons collection is not filled first.
                Infra.XInfra.XKP.IXKOPWybraneOsobyDataTable wybraneOsoby = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP);

                if (wybraneOsoby.Count < 1) {
                    Standardy.OknaDialogowe.WarningSzablon(KomunikatyKP.KP.KP009);
                    return;
                }
                RefCtrlKontrolna.RefCtrlKPEKP_ABSENC.Wywolanie_KPEKP_ABSENC(this);
            }
            catch (Exception ex) {
                // Any failure is reduced to a message box showing the exception text.
                MessageBox.Show(ex.Message);
            }
        }

        private void toolstripbuttonHarmonogramyPracy_Click(object sender, EventArgs e) {
            //Najpierw okno warunków
            using (Kadry.KPEKP_HARCZP.Widok.FrmWarunkiWyboruPrezentacji frmWarunkiWyboruPrezentacji = new Infra.KP.Kadry.KPEKP_HARCZP.Widok.FrmWarunkiWyboruPrezentacji(UprawnieniaOperatora)) {
            // The selection is checked only after the conditions dialog returns OK; cancelling
            // closes the dialog without a warning.
            DialogResult result = frmWarunkiWyboruPrezentacji.ShowDialog(this);
            if (result == System.Windows.Forms.DialogResult.OK) {
                try {
                    Infra.XInfra.XKP.IXKOPWybraneOsobyDataTable wybraneOsoby = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP);
                    if (wybraneOsoby.Count < 1) {
                        Standardy.OknaDialogowe.WarningSzablon(KomunikatyKP.KP.KP009);
                        return;
                    }

                    // Filled before CntrlFrmHarCzP is constructed, so the schedules window sees
                    // the current selection.
                    RefCtrlKontekstowa.WybranaOsoba.InicjowanieKolekcjiWybranychOsob(RefCtrlKontekstowa.WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);

                    // WybraneWarunki is read inside the using block, before the dialog is
                    // disposed.
                    Kadry.KPEKP_HARCZP.Widok.CntrlFrmHarCzP ctrlFrmHarCzP = new Infra.KP.Kadry.KPEKP_HARCZP.Widok.CntrlFrmHarCzP(RefCtrlKontekstowa, UprawnieniaOperatora, frmWarunkiWyboruPrezentacji.WybraneWarunki);
                    ctrlFrmHarCzP.OtwarcieOknaDoEdycji(this);
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message);
                }
            }
            }
        }
        private void toolstripbuttonPlanowanieUrlopow_Click(object sender, EventArgs e) {
            try {
                Infra.XInfra.XKP.IXKOPWybraneOsobyDataTable wybraneOsoby = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP);
                
                if (wybraneOsoby.Count < 1) {
                    Standardy.OknaDialogowe.WarningSzablon(KomunikatyKP.KP.KP009);
                    return;
                }

                RefCtrlKontekstowa.WybranaOsoba.InicjowanieKolekcjiWybranychOsob(RefCtrlKontekstowa.WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
                // The collection is filled on the line above, so the leave-planning call works on
                // the current grid selection.
                RefCtrlKontrolna.WywolanieKPEKP_PLANURLOPU(this);
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        private void toolstripbuttonEwidencjaCzasuPracy_Click(object sender, EventArgs e) {
            //Najpierw okno warunków
            using (Kadry.KPEKP_HARCZP.Widok.FrmWarunkiWyboruCzasPracy frmWarunkiWyboruEwidencji = new Infra.KP.Kadry.KPEKP_HARCZP.Widok.FrmWarunkiWyboruCzasPracy(UprawnieniaOperatora)) {
            // Same sequence as the schedules handler: conditions dialog, selection check,
            // collection fill, then the controller call with the chosen conditions.
            DialogResult result = frmWarunkiWyboruEwidencji.ShowDialog(this);
            if (result == System.Windows.Forms.DialogResult.OK) {
                try {
                    Infra.XInfra.XKP.IXKOPWybraneOsobyDataTable wybraneOsoby = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP);
                    if (wybraneOsoby.Count < 1) {
                        Standardy.OknaDialogowe.WarningSzablon(KomunikatyKP.KP.KP009);
                        return;
                    }

                    RefCtrlKontekstowa.WybranaOsoba.InicjowanieKolekcjiWybranychOsob(RefCtrlKontekstowa.WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);

                    RefCtrlKontrolna.WywolanieKPEKP_KPCZPEWID(this, frmWarunkiWyboruEwidencji.WybraneWarunki);
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message);
                }
            }
            }
        }

        /// <summary>
        /// The designer container is disposed only when disposing is true and it exists; the base
        /// always runs afterwards.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Only resizes and repositions controls declared in the base window; the Text set here is
        /// replaced by the public constructor.
        /// </summary>
        private void InitializeComponent() {
            ((System.ComponentModel.ISupportInitialize)(this.wyborosobDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wyborosobBindingSource)).BeginInit();
            this.tabOknoWyboruKP.SuspendLayout();
            this.tabpageStruktOrg.SuspendLayout();
            this.tabpageStatus.SuspendLayout();
            this.paneltab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitOknoWyboruKP)).BeginInit();
            this.splitOknoWyboruKP.Panel1.SuspendLayout();
            this.splitOknoWyboruKP.Panel2.SuspendLayout();
            this.splitOknoWyboruKP.SuspendLayout();
            this.panel2toolbuttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeStruktOrg
            // 
            this.treeStruktOrg.Size = new System.Drawing.Size(274, 532);
            // 
            // treeStatus
            // 
            this.treeStatus.Size = new System.Drawing.Size(203, 385);
            // 
            // tabOknoWyboruKP
            // 
            this.tabOknoWyboruKP.Size = new System.Drawing.Size(288, 564);
            // 
            // tabpageStruktOrg
            // 
            this.tabpageStruktOrg.Size = new System.Drawing.Size(280, 538);
            // 
            // tabpageStatus
            // 
            this.tabpageStatus.Size = new System.Drawing.Size(209, 391);
            // 
            // panelStatusStrip
            // 
            this.panelStatusStrip.Location = new System.Drawing.Point(0, 638);
            this.panelStatusStrip.Size = new System.Drawing.Size(1008, 23);
            // 
            // panel1toolbuttons
            // 
            this.panel1toolbuttons.Location = new System.Drawing.Point(0, 564);
            this.panel1toolbuttons.Size = new System.Drawing.Size(288, 25);
            // 
            // paneltab
            // 
            this.paneltab.Size = new System.Drawing.Size(288, 564);
            // 
            // splitOknoWyboruKP
            // 
            this.splitOknoWyboruKP.Size = new System.Drawing.Size(1008, 589);
            this.splitOknoWyboruKP.SplitterDistance = 288;
            // 
            // panel2toolbuttons
            // 
            this.panel2toolbuttons.Location = new System.Drawing.Point(0, 564);
            this.panel2toolbuttons.Size = new System.Drawing.Size(716, 25);
            // 
            // ucXSOTree
            // 
            this.ucXSOTree.Size = new System.Drawing.Size(274, 532);
            // 
            // OknoWyborOsobKPEKP
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(1008, 661);
            this.Name = "OknoWyborOsobKPEKP";
            this.Text = "OknoWyborOsobXKOPTemplate";
            ((System.ComponentModel.ISupportInitialize)(this.wyborosobDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wyborosobBindingSource)).EndInit();
            this.tabOknoWyboruKP.ResumeLayout(false);
            this.tabpageStruktOrg.ResumeLayout(false);
            this.tabpageStatus.ResumeLayout(false);
            this.paneltab.ResumeLayout(false);
            this.splitOknoWyboruKP.Panel1.ResumeLayout(false);
            this.splitOknoWyboruKP.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitOknoWyboruKP)).EndInit();
            this.splitOknoWyboruKP.ResumeLayout(false);
            this.panel2toolbuttons.ResumeLayout(false);
            this.panel2toolbuttons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion 
    }
}
