/*
 * Shows a personnel-records window where the operator picks people from a grid and opens record
 * editors or moves them into and out of an archive. It builds on the base selection window, which
 * owns the grid, the dataset and the toolbar. The constructor hooks grid selection changes and
 * hides the archive panel when the operator lacks the archive permission. The toolbar handlers
 * each require at least one selected person and then pass the call to the ICtrlXKOPEWOS
 * controller. The archive buttons call CtrlKPEWOS for each selected row and then reload the grid,
 * and their enabled state is recomputed on every selection change and every list reset.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Infra.Typy;
using Infra.Standardy;
using Infra.Formy;
using Infra.KP.KomunikatyKP;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.XKOPEWOS;
using Infra.XInfra.XKP.Komponent;
using System.Collections.Generic;
using Infra.KP.Kadry.KPEWOS;
using CsvHelper;


namespace Infra.XInfra.XKP.XKOPEWOS
{
    /// <summary>
    /// The form needs an ICtrlXKOPEWOS to work; most handlers dereference RefCtrlXKOPEWOS without a
    /// null check.
    /// </summary>
    public class OknoWyborOsobXKOPEWOS:OknoWyborOsobXKOP
    {
        /// <summary>
        /// The archive panel sits on the status tab and holds three buttons stacked one per row.
        /// InitArchiwumButtons hides the whole group when permission is missing.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel pnlPrzyciskiArchiwum;
        private System.Windows.Forms.Button btnDoArchiwum;
        private System.Windows.Forms.Button btnZArchiwum;
        private System.Windows.Forms.Button btnGrupowoDoArchiwum;

        /// <summary>
        /// These toolbar buttons are created and click-wired in InitToolStrip, but each is put on
        /// the strip only when its permission check passes. Until InitToolStrip runs they stay
        /// null.
        /// </summary>
        private NowaOsobaToolStripButton toolstripbuttonNowaOsoba = null;
        private PersonalneToolStripButton toolstripbuttonPersonalne = null;
        private KontaBToolStripButton toolstripbuttonKontaB = null;
        private KontaktyToolStripButton toolstripbuttonKontakty = null;
        private JezykiToolStripButton toolstripbuttonJezyki = null;
        private KPKOPInwalToolStripButton toolstripbuttonInwal = null;
        private KursyToolStripButton toolstripbuttonKursy = null;
        private UprZawodToolStripButton toolstripbuttonUprZawod = null;
        private WyksztToolStripButton toolstripbuttonWykszt = null;
        private OsobisteToolStripButton toolstripbuttonOsobiste = null;
        private RodzinaToolStripButton toolstripbuttonRodzina = null;
        private ObcyPracToolStripButton toolstripbuttonObcyPrac = null;

        /// <summary>
        /// Disposed in Dispose when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        # region" Wywoływane metody i konstruktor"
        
        /// <summary>
        /// Assigned once, as the last step of the public constructor. With the protected
        /// constructor it stays null.
        /// </summary>
        public readonly ICtrlXKOPEWOS RefCtrlXKOPEWOS = null;

        /// <summary>
        /// Builds only the designer controls. It skips the SelChange hook, the archive permission
        /// check, the window title and the controller reference, so handlers that use
        /// RefCtrlXKOPEWOS cannot work on an instance made this way.
        /// </summary>
        protected OknoWyborOsobXKOPEWOS()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: InitializeComponent must create the archive buttons before
        /// InitArchiwumButtons can hide them, and before SelChange can be hooked to the grid.
        /// </summary>
        public OknoWyborOsobXKOPEWOS(ICtrlXKOPEWOS ctrlxkopewos):base(ctrlxkopewos)
        {
            InitializeComponent();

            // Selection changes recompute whether "Do archiwum" and "Z archiwum" are enabled.
            GridOknoWyboruKP.SelChange += gridOknoWyboruKP_SelChange;

            InitArchiwumButtons();

            // Replaces the class-name title that InitializeComponent sets.
            Text = "INFRA-KADRY";

            RefCtrlXKOPEWOS = ctrlxkopewos;
        }

        #endregion

        #region " Metody Inicjujące"
        /// <summary>
        /// Adds the buttons in a fixed order: new person, personnel data, accounts, contacts and
        /// family come first, then the second group. Every button is created and wired even when it
        /// is never added, so a click handler only runs for buttons that passed their permission
        /// check.
        /// </summary>
        protected override void InitToolStrip()
        {
            #region " Uprawnienia "
            toolOknoWyboruKP.ImageScalingSize = new System.Drawing.Size(32, 32);

            toolstripbuttonNowaOsoba = new NowaOsobaToolStripButton();
            toolstripbuttonPersonalne = new PersonalneToolStripButton();
            toolstripbuttonKontaB = new KontaBToolStripButton();
            toolstripbuttonKontakty = new KontaktyToolStripButton();
            toolstripbuttonJezyki = new JezykiToolStripButton();
            toolstripbuttonInwal = new KPKOPInwalToolStripButton();
            toolstripbuttonKursy = new KursyToolStripButton();
            toolstripbuttonUprZawod = new UprZawodToolStripButton();
            toolstripbuttonWykszt = new WyksztToolStripButton();
            toolstripbuttonOsobiste = new OsobisteToolStripButton();
            toolstripbuttonRodzina = new RodzinaToolStripButton();
            toolstripbuttonObcyPrac = new ObcyPracToolStripButton();

            this.toolstripbuttonNowaOsoba.Click += new System.EventHandler(this.toolstripbuttonNowaOsoba_Click);
            this.toolstripbuttonPersonalne.Click += new System.EventHandler(this.toolstripbuttonPersonalne_Click);
            this.toolstripbuttonKontaB.Click += new System.EventHandler(this.toolstripbuttonKontaB_Click);
            this.toolstripbuttonKontakty.Click += new System.EventHandler(this.toolstripbuttonKontakty_Click);
            this.toolstripbuttonJezyki.Click += new System.EventHandler(this.toolstripbuttonJezyki_Click);
            this.toolstripbuttonInwal.Click += new System.EventHandler(this.toolstripbuttonInwal_Click);
            this.toolstripbuttonKursy.Click += new System.EventHandler(this.toolstripbuttonKursy_Click);
            this.toolstripbuttonUprZawod.Click += new System.EventHandler(this.toolstripbuttonUprZawod_Click);
            this.toolstripbuttonWykszt.Click += new System.EventHandler(this.toolstripbuttonWykszt_Click);
            this.toolstripbuttonOsobiste.Click += new System.EventHandler(this.toolstripbuttonOsobiste_Click);
            this.toolstripbuttonRodzina.Click += new System.EventHandler(this.toolstripbuttonRodzina_Click);
            this.toolstripbuttonObcyPrac.Click += new System.EventHandler(this.toolstripbuttonObcyPrac_Click);

            if (UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "NOWY"))
            {
                toolOknoWyboruKP.Items.Add(toolstripbuttonNowaOsoba);
            }
            if (UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "PERSONAL"))
            {
                toolOknoWyboruKP.Items.Add(toolstripbuttonPersonalne);
            }
            if (UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "KONTAB"))
            {
                toolOknoWyboruKP.Items.Add(toolstripbuttonKontaB);
            }
            if (UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "KONTAKTY"))
            {
                toolOknoWyboruKP.Items.Add(toolstripbuttonKontakty);
            }
            if (UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "RODZINA"))
            {
                toolOknoWyboruKP.Items.Add(toolstripbuttonRodzina);
            }

            // The second group of buttons (languages, disability, courses, professional
            // qualifications, education, personal, foreign workers) appears only when the context
            // controller's SymbolXNagObEw equals XKPConst.SymbolXNagObEw. Otherwise only the first
            // five can appear.
            if (refCtrlKontekstowa.SymbolXNagObEw == XKPConst.SymbolXNagObEw)
            {
                if (UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "JEZYKI"))
                {
                    toolOknoWyboruKP.Items.Add(toolstripbuttonJezyki);
                }
                if (UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "NIEPELNOSP"))
                {
                    toolOknoWyboruKP.Items.Add(toolstripbuttonInwal);
                }
                if (UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "KURSY"))
                {
                    toolOknoWyboruKP.Items.Add(toolstripbuttonKursy);
                }
                if (UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "UPRZAW"))
                {
                    toolOknoWyboruKP.Items.Add(toolstripbuttonUprZawod);
                }
                if (UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "WYKSZT"))
                {
                    toolOknoWyboruKP.Items.Add(toolstripbuttonWykszt);
                }
                if (UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "OSOBISTE"))
                {
                    toolOknoWyboruKP.Items.Add(toolstripbuttonOsobiste);
                }
                if (UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "OBCYPRAC"))
                {
                    toolOknoWyboruKP.Items.Add(toolstripbuttonObcyPrac);
                }
            }

            // The constructor also calls InitArchiwumButtons after InitializeComponent, so the
            // archive panel gets hidden once its buttons exist.
            InitArchiwumButtons();

            // A temporary button is on the strip while base.InitToolStrip runs and while every
            // item gets a preferred width of 64. It is removed right after, so it is never shown
            // as a real button.
            ToolStripButton lastDummyButton = new ToolStripButton();
            toolOknoWyboruKP.Items.Add(lastDummyButton);
            base.InitToolStrip();
            Formy.Narzedzia.UstawPreferowanaSzerokoscToolStripItems(toolOknoWyboruKP.Items, 64);
            toolOknoWyboruKP.Items.Remove(lastDummyButton);
            #endregion
        }

        /// <summary>
        /// Acts only when the "ARCHIWUM" permission is missing; with permission it leaves the
        /// controls unchanged. The empty catch means a failure, for example the buttons not being
        /// created yet, leaves the panel as it was and raises no error.
        /// </summary>
        private void InitArchiwumButtons()
        {
            if (!UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "ARCHIWUM"))
            {
                try
                {
                    this.btnDoArchiwum.Visible = false;
                    this.btnZArchiwum.Visible = false;
                    this.btnGrupowoDoArchiwum.Visible = false;
                    this.pnlPrzyciskiArchiwum.Enabled = false;
                    this.pnlPrzyciskiArchiwum.Visible = false;
                }
                catch { }
            }
        }

        #endregion

        /// <summary>
        /// Before the reload it saves the grid position keyed by the NrEwid column, and it restores
        /// that position after the data is back. The structure definitions are loaded from
        /// RefCtrlXSODef before the base refresh, and the controller fills the dataset after it. If
        /// the saved person is gone after the reload, the result depends on _PrzywrocPozycjeSiatki.
        /// </summary>
        public override void OdswiezenieGrida()
        {
            var pozycja = GridOknoWyboruKP._DajPozycjeSiatki(new string[] { wyborosobDataSet.XKOP.NrEwidColumn.ColumnName });
            base.WczytanieStrukturXSO(RefCtrlXKOPEWOS.RefCtrlXSODef);
            base.OdswiezenieGrida();
            RefCtrlXKOPEWOS.WczytanieDanychXKOPEWOSDataSet();
            GridOknoWyboruKP._PrzywrocPozycjeSiatki(pozycja);
        }

        /// <summary>
        /// Counts the selected rows, starting at Rows.Fixed so header rows are skipped. Among
        /// those, a row counts as archival when its Status text starts with "A", in any case. A
        /// null status or a row not backed by a DataRowView is counted as selected but not
        /// archival. Example: 3 selected and 1 archival enables both buttons; 3 selected and 3
        /// archival enables only "Z archiwum"; no selection disables both. The group-archive button
        /// is never changed here.
        /// </summary>
        private void WlaczWylaczPrzyciski()
        {
            int iLicznik = 0;
            int iArchiwalnych = 0;

            for (int i = GridOknoWyboruKP.Rows.Fixed; i < GridOknoWyboruKP.Rows.Count; i++)
            {
                var row = GridOknoWyboruKP.Rows[i];
                if (row.Selected)
                {
                    iLicznik++;

                    var dataRowView = row.DataSource as DataRowView;
                    if (dataRowView != null)
                    {
                        String status = dataRowView[wyborosobDataSet.XKOP.StatusColumn.ColumnName] as String;
                        if (status != null && status.StartsWith("A", StringComparison.CurrentCultureIgnoreCase)) 
                            iArchiwalnych++;
                    }
                }
            }

            this.btnDoArchiwum.Enabled = iLicznik > 0 && iArchiwalnych < iLicznik;
            this.btnZArchiwum.Enabled = iLicznik > 0 && iArchiwalnych > 0;
        }


        #region " Zdarzenia "

        /// <summary>
        /// Runs on Load and overrides the 1008x661 client size set in InitializeComponent.
        /// </summary>
        private void OknoWyborOsobXKOPEWOS_Load(object sender, EventArgs e)
        {
            this.ClientSize = new System.Drawing.Size(970, 650);
        }

        /// <summary>
        /// If WywolanieXKOPEWOS_N throws, the grid is not repositioned and the exception message is
        /// shown.
        /// </summary>
        private void toolstripbuttonNowaOsoba_Click(object sender, EventArgs e)
        {
            try
            {
                RefCtrlXKOPEWOS.WywolanieXKOPEWOS_N(this);
                // Moves the grid to the new person by NrEwid, the same key OdswiezenieGrida uses
                // for position. An exception in this handler is shown as its message text.
                GridOknoWyboruKP._UstawNaWierszu(new string[] { "NrEwid", RefCtrlXKOPEWOS.WybranaOsoba.NrEwid.ToString() });
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// WybraneOsoby gives the persons selected in the grid. With none, warning KP009 is shown
        /// and the controller is not called, and the other record handlers below follow this same
        /// pattern. Any exception ends in a message box with its text.
        /// </summary>
        private void toolstripbuttonPersonalne_Click(object sender, EventArgs e)
        {
            try
            {
                int iLic = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP).Count;

                if (iLic < 1)
                {
                    OknaDialogowe.WarningSzablon(Infra.KP.KomunikatyKP.KP.KP009);
                    return;
                }
                RefCtrlXKOPEWOS.WywolanieXKOPEWOS_PERSONAL(this);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// Same selection guard as the personnel handler, then the accounts editor.
        /// </summary>
        private void toolstripbuttonKontaB_Click(object sender, EventArgs e)
        {
            try
            {
                int iLic = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP).Count;

                if (iLic < 1)
                {
                    OknaDialogowe.WarningSzablon(Infra.KP.KomunikatyKP.KP.KP009);
                    return;
                }
                RefCtrlXKOPEWOS.WywolanieXKOPEWOS_KONTAB(this);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }

        }

        private void toolstripbuttonKontakty_Click(object sender, EventArgs e)
        {
            try
            {
                int iLic = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP).Count;

                if (iLic < 1)
                {
                    OknaDialogowe.WarningSzablon(Infra.KP.KomunikatyKP.KP.KP009);
                    return;
                }
                RefCtrlXKOPEWOS.WywolanieXKOPEWOS_KONTAKT(this);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }

        }

        private void toolstripbuttonJezyki_Click(object sender, EventArgs e)
        {
            try
            {
                int iLic = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP).Count;

                if (iLic < 1)
                {
                    OknaDialogowe.WarningSzablon(Infra.KP.KomunikatyKP.KP.KP009);
                    return;
                }
                RefCtrlXKOPEWOS.WywolanieXKOPEWOS_JEZYKI(this);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// Calls the disability editor; its button is only added inside the SymbolXNagObEw branch
        /// of InitToolStrip.
        /// </summary>
        private void toolstripbuttonInwal_Click(object sender, EventArgs e)
        {
            try
            {
                int iLic = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP).Count;

                if (iLic < 1)
                {
                    OknaDialogowe.WarningSzablon(Infra.KP.KomunikatyKP.KP.KP009);
                    return;
                }
                RefCtrlXKOPEWOS.WywolanieXKOPEWOS_INWAL(this);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        private void toolstripbuttonKursy_Click(object sender, EventArgs e)
        {
            try
            {
                int iLic = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP).Count;

                if (iLic < 1)
                {
                    OknaDialogowe.WarningSzablon(Infra.KP.KomunikatyKP.KP.KP009);
                    return;
                }
                RefCtrlXKOPEWOS.WywolanieXKOPEWOS_KURSY(this);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        private void toolstripbuttonUprZawod_Click(object sender, EventArgs e)
        {
            try
            {
                int iLic = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP).Count;

                if (iLic < 1)
                {
                    OknaDialogowe.WarningSzablon(Infra.KP.KomunikatyKP.KP.KP009);
                    return;
                }

                RefCtrlXKOPEWOS.WywolanieXKOPEWOS_UPRZAWOD(this);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        private void toolstripbuttonWykszt_Click(object sender, EventArgs e)
        {
            try
            {
                int iLic = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP).Count;

                if (iLic < 1)
                {
                    OknaDialogowe.WarningSzablon(Infra.KP.KomunikatyKP.KP.KP009);
                    return;
                }
                RefCtrlXKOPEWOS.WywolanieXKOPEWOS_WYKSZT(this);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        private void toolstripbuttonOsobiste_Click(object sender, EventArgs e)
        {
            try
            {
                int iLic = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP).Count;

                if (iLic < 1)
                {
                    OknaDialogowe.WarningSzablon(Infra.KP.KomunikatyKP.KP.KP009);
                    return;
                }
                RefCtrlXKOPEWOS.WywolanieXKOPEWOS_OSOBISTE(this);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        private void toolstripbuttonRodzina_Click(object sender, EventArgs e)
        {
            try
            {
                int iLic = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP).Count;

                if (iLic < 1)
                {
                    OknaDialogowe.WarningSzablon(Infra.KP.KomunikatyKP.KP.KP009);
                    return;
                }
                RefCtrlXKOPEWOS.WywolanieXKOPEWOS_RODZINA(this);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// Calls the foreign-worker editor; its button also appears only inside the SymbolXNagObEw
        /// branch.
        /// </summary>
        private void toolstripbuttonObcyPrac_Click(object sender, EventArgs e)
        {
            try
            {
                int iLic = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP).Count;

                if (iLic < 1)
                {
                    OknaDialogowe.WarningSzablon(Infra.KP.KomunikatyKP.KP.KP009);
                    return;
                }
                RefCtrlXKOPEWOS.WywolanieXKOPEWOS_OBCYPRAC(this);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// Archives each selected person one at a time, keyed by SySlow symbol and NrEwid, with
        /// false as the third argument. If one call throws, the rows before it stay archived, the
        /// rest are skipped and the grid is not refreshed, and the error dialog shows the
        /// exception. With an empty selection nothing is archived, but the grid is still reloaded.
        /// </summary>
        private void btnDoArchiwum_Click(object sender, EventArgs e)
        {
            try
            {
                CtrlKPEWOS ctrlEwos = CtrlKPEWOS.DajUchwyt(UprawnieniaOperatora);

                var dt = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP);

                foreach (System.Data.DataRow row in dt.Rows)
                {
                    // These are direct casts, so a DBNull or a different type throws
                    // InvalidCastException, which the catch below reports.
                    Int32 nrEwid = (Int32)row[dt.NrEwidColumn];
                    String symbol = (String)row[dt.SySlowColumn];

                    ctrlEwos.KPEWOS_DO_ARCHIWUM(symbol, nrEwid, false);
                }
                
                OdswiezenieGrida();  
            }
            catch (Exception bx)
            {
                OknaDialogowe.ErrorSzablon("Wystąpił błąd przy przenoszeniu osoby do archiwum", "Błąd", bx);
            }
            
        }

        /// <summary>
        /// This mirrors btnDoArchiwum_Click but calls KPEWOS_Z_ARCHIWUM per row. Partial failures
        /// behave the same way: earlier rows stay restored and no refresh happens.
        /// </summary>
        private void btnZArchiwum_Click(object sender, EventArgs e)
        {
            try
            {
                CtrlKPEWOS ctrlEwos = CtrlKPEWOS.DajUchwyt(UprawnieniaOperatora);

                var dt = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP);

                foreach (System.Data.DataRow row in dt.Rows)
                {
                    Int32 nrEwid = (Int32)row[dt.NrEwidColumn];
                    String symbol = (String)row[dt.SySlowColumn];

                    ctrlEwos.KPEWOS_Z_ARCHIWUM(symbol, nrEwid);
                }

                OdswiezenieGrida();
            }
            catch (Exception bx)
            {
                OknaDialogowe.ErrorSzablon("Wystąpił błąd przy przenoszeniu osoby do archiwum", "Błąd", bx);
            }
        }

        /// <summary>
        /// Opens the group-archiving window through CtrlKPEWOS for the controller's SymbolXNagObEw,
        /// with this form as the second argument, and then reloads the grid. The grid selection is
        /// not passed to that window.
        /// </summary>
        private void btnGrupowoDoArchiwum_Click(object sender, EventArgs e)
        {
            try
            {
                CtrlKPEWOS ctrlEwos = CtrlKPEWOS.DajUchwyt(UprawnieniaOperatora);

                var dt = RefWYBOROSOBDataSet.WybraneOsoby(GridOknoWyboruKP);

                ctrlEwos.OknoGrupowegoPrzenoszeniaDoArchiwumOsob(RefCtrlXKOPEWOS.SymbolXNagObEw, this);

                OdswiezenieGrida();
            }
            catch (Exception bx)
            {
                OknaDialogowe.ErrorSzablon("Wystąpił błąd przy przenoszeniu osoby do archiwum", "Błąd", bx);
            }
        }

        /// <summary>
        /// Only a Reset change, such as a whole-list reload after OdswiezenieGrida, recomputes the
        /// archive buttons. Per-item changes are ignored here.
        /// </summary>
        private void wyborosobBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            if(e.ListChangedType == ListChangedType.Reset)
            {
                WlaczWylaczPrzyciski();
            }
        }

        private void gridOknoWyboruKP_SelChange(object sender, EventArgs e)
        {
            WlaczWylaczPrzyciski();
        }

        #endregion

        /// <summary>
        /// Disposes the components container when disposing, then lets the base form release its
        /// own controls.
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
        /// Applies designer settings to controls inherited from the base window, builds the archive
        /// panel and docks it at the bottom of the status tab. It also hooks the binding source's
        /// ListChanged event and the three archive Click handlers. SetChildIndex puts the panel at
        /// index 0 and then the status tree at index 0, which moves the panel to index 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlPrzyciskiArchiwum = new System.Windows.Forms.TableLayoutPanel();
            this.btnDoArchiwum = new System.Windows.Forms.Button();
            this.btnZArchiwum = new System.Windows.Forms.Button();
            this.btnGrupowoDoArchiwum = new System.Windows.Forms.Button();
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
            this.pnlPrzyciskiArchiwum.SuspendLayout();
            this.SuspendLayout();
            // 
            // wyborosobBindingSource
            // 
            this.wyborosobBindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.wyborosobBindingSource_ListChanged);
            // 
            // treeStruktOrg
            // 
            this.treeStruktOrg.Size = new System.Drawing.Size(274, 532);
            // 
            // treeStatus
            // 
            this.treeStatus.Size = new System.Drawing.Size(203, 286);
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
            this.tabpageStatus.Controls.Add(this.pnlPrzyciskiArchiwum);
            this.tabpageStatus.Size = new System.Drawing.Size(209, 391);
            this.tabpageStatus.Controls.SetChildIndex(this.pnlPrzyciskiArchiwum, 0);
            this.tabpageStatus.Controls.SetChildIndex(this.treeStatus, 0);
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
            // pnlPrzyciskiArchiwum
            // 
            this.pnlPrzyciskiArchiwum.AutoSize = true;
            this.pnlPrzyciskiArchiwum.ColumnCount = 1;
            this.pnlPrzyciskiArchiwum.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlPrzyciskiArchiwum.Controls.Add(this.btnDoArchiwum, 0, 0);
            this.pnlPrzyciskiArchiwum.Controls.Add(this.btnZArchiwum, 0, 1);
            this.pnlPrzyciskiArchiwum.Controls.Add(this.btnGrupowoDoArchiwum, 0, 2);
            this.pnlPrzyciskiArchiwum.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlPrzyciskiArchiwum.Location = new System.Drawing.Point(3, 289);
            this.pnlPrzyciskiArchiwum.Name = "pnlPrzyciskiArchiwum";
            this.pnlPrzyciskiArchiwum.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.pnlPrzyciskiArchiwum.RowCount = 3;
            this.pnlPrzyciskiArchiwum.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.pnlPrzyciskiArchiwum.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.pnlPrzyciskiArchiwum.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.pnlPrzyciskiArchiwum.Size = new System.Drawing.Size(203, 99);
            this.pnlPrzyciskiArchiwum.TabIndex = 1;
            // 
            // btnDoArchiwum
            // 
            this.btnDoArchiwum.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnDoArchiwum.Image = global::Infra.KP.Properties.Resources.do_archiwum16;
            this.btnDoArchiwum.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDoArchiwum.Location = new System.Drawing.Point(34, 7);
            this.btnDoArchiwum.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDoArchiwum.Name = "btnDoArchiwum";
            this.btnDoArchiwum.Size = new System.Drawing.Size(135, 23);
            this.btnDoArchiwum.TabIndex = 0;
            this.btnDoArchiwum.Text = "Do archiwum";
            this.btnDoArchiwum.UseVisualStyleBackColor = true;
            this.btnDoArchiwum.Click += new System.EventHandler(this.btnDoArchiwum_Click);
            // 
            // btnZArchiwum
            // 
            this.btnZArchiwum.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnZArchiwum.Image = global::Infra.KP.Properties.Resources.z_archiwum16;
            this.btnZArchiwum.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnZArchiwum.Location = new System.Drawing.Point(34, 38);
            this.btnZArchiwum.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnZArchiwum.Name = "btnZArchiwum";
            this.btnZArchiwum.Size = new System.Drawing.Size(135, 23);
            this.btnZArchiwum.TabIndex = 1;
            this.btnZArchiwum.Text = "Z archiwum";
            this.btnZArchiwum.UseVisualStyleBackColor = true;
            this.btnZArchiwum.Click += new System.EventHandler(this.btnZArchiwum_Click);
            // 
            // btnGrupowoDoArchiwum
            // 
            this.btnGrupowoDoArchiwum.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnGrupowoDoArchiwum.Location = new System.Drawing.Point(34, 69);
            this.btnGrupowoDoArchiwum.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnGrupowoDoArchiwum.Name = "btnGrupowoDoArchiwum";
            this.btnGrupowoDoArchiwum.Size = new System.Drawing.Size(135, 23);
            this.btnGrupowoDoArchiwum.TabIndex = 2;
            this.btnGrupowoDoArchiwum.Text = "Grupowo - archiwum";
            this.btnGrupowoDoArchiwum.UseVisualStyleBackColor = true;
            this.btnGrupowoDoArchiwum.Click += new System.EventHandler(this.btnGrupowoDoArchiwum_Click);
            // 
            // OknoWyborOsobXKOPEWOS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(1008, 661);
            this.Name = "OknoWyborOsobXKOPEWOS";
            this.Text = "OknoWyborOsobXKOPEWOS";
            this.Load += new System.EventHandler(this.OknoWyborOsobXKOPEWOS_Load);
            ((System.ComponentModel.ISupportInitialize)(this.wyborosobDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wyborosobBindingSource)).EndInit();
            this.tabOknoWyboruKP.ResumeLayout(false);
            this.tabpageStruktOrg.ResumeLayout(false);
            this.tabpageStatus.ResumeLayout(false);
            this.tabpageStatus.PerformLayout();
            this.paneltab.ResumeLayout(false);
            this.splitOknoWyboruKP.Panel1.ResumeLayout(false);
            this.splitOknoWyboruKP.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitOknoWyboruKP)).EndInit();
            this.splitOknoWyboruKP.ResumeLayout(false);
            this.panel2toolbuttons.ResumeLayout(false);
            this.panel2toolbuttons.PerformLayout();
            this.pnlPrzyciskiArchiwum.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
