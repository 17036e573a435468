/*
 * Shows one contract's monthly work-time records in a grid and lets the user open or close the
 * month, add, change and delete entries, grant or revoke time off, and print the card. Setting
 * Umowa or RokMiesiac normally calls OdswiezDane. OdswiezDane fills ds.KPCzPEwid through
 * ICntrlHarmonogramy taken from IoC, reads whether the month is open and recomputes which buttons
 * are enabled. The grid is bound to that table through bdsKartaCzasuPracy. Most editing actions
 * first run UzupelnijNormyBezWymaganychGodzinRozp, call the logic object, then reload and reselect
 * a row. Two grid handlers shade rows by day and rewrite cell text at draw time.
 */
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.Standardy;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Infra.KP.Properties;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKP.Kalendarze.KPSlKalendarze;
using Infra.Formy;
using Infra.Typy;
using Infra.Testy;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    /// <summary>
    /// The caller is expected to set Uprawnienia, then Umowa and RokMiesiac. Until Umowa is
    /// non-null, the table stays empty and only the buttons are refreshed.
    /// </summary>
    public class UCEwidencjaCzasuPracy : UserControl
    {
        #region Zmienne

        /// <summary>
        /// Whether the month is open for the current contract and month, as last read in
        /// OdswiezDane. Close month is enabled only while this is true.
        /// </summary>
        private Boolean czyOtwarta = false;

        /// <summary>
        /// Holds the cell-note helper built in DodajCellNoteManagery over the absence columns of
        /// the grid.
        /// </summary>
        private CellNoteManager cnmAbsencje = null;

        /// <summary>
        /// Permission set used by WylaczPrzyciskiBezUprawnien. While it is null, no permission
        /// check is made and buttons depend only on mode and contract.
        /// </summary>
        private Uprawnienia upr = null;

        // parametry skalowania

        private int domyslnyMarginesLewoStylNormal;
        /// <summary>
        /// Left margins of the Normal and Alternate grid styles, captured once after
        /// InitializeComponent. The draw handler restores them so that a RodzajGodzin indent does
        /// not stay on later cells.
        /// </summary>
        private int domyslnyMarginesLewoStylAlt;

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Panel panel2;
        private TabControl tabCZakladki;
        private TabPage tabKartaCzasuPracy;
        private TabPage tabOpisKosztowy;
        private Button btnDrukuj;
        private Button btnUsun;
        private Button btnZmien;
        private Button btnDopisz;
        private Button btnZamknijMc;
        private Button btnOtworzMc;
        private BindingSource bdsKartaCzasuPracy;
        private FilterCheckBox filterCheckBox1;
        private InfraFlexGrid dgKartaCzasuPracy;
        /// <summary>
        /// Typed data set behind bdsKartaCzasuPracy. Its KPCzPEwid table is cleared and refilled on
        /// each refresh and handed to the print report.
        /// </summary>
        private DSHarmonogramy ds;
        private Button btnRozdzielnik;
        private Button btnOdbiorWolnego;
        private Button btnOdwolajWolne;

        #endregion

        #endregion

        #region Konstruktory

        public UCEwidencjaCzasuPracy()
        {
            // Must run first, because the grid styles only exist once StyleInfo has been applied,
            // and the margin captures below read them.
            InitializeComponent();

            // zapamietanie wartosci poczatkowych parametrow skalowania

            domyslnyMarginesLewoStylNormal = dgKartaCzasuPracy.Styles.Normal.Margins.Left;
            domyslnyMarginesLewoStylAlt = dgKartaCzasuPracy.Styles.Alternate.Margins.Left;

            // Needs the grid and ds from InitializeComponent, because the note manager is given
            // their column names.
            DodajCellNoteManagery();
        }

        #endregion

        #region Zdarzenia

        /// <summary>
        /// Raised after the new month is stored and, if enabled, after the data is reloaded.
        /// Handlers therefore see the new contents.
        /// </summary>
        [Category("Infra")]
        public event System.EventHandler RokMiesiacChanged;
        [Category("Infra")]
        public event System.EventHandler UmowaChanged;
        [Category("Infra")]
        public event System.EventHandler OdswiezonoDane;

        #endregion

        #region Wlasciwosci

        /// <summary>
        /// Setting this does not re-evaluate the buttons. The new permissions take effect at the
        /// next OdswiezDane or TrybPracy change.
        /// </summary>
        [Browsable(false)]
        public Uprawnienia Uprawnienia
        {
            get { return upr; }
            set { upr = value; }
        }

        /// <summary>
        /// Compared with Equals and used without a null check, both here and in
        /// WlaczWylaczPrzyciski (rokMiesiac.Rok).
        /// </summary>
        private RokMiesiac rokMiesiac;

        [Browsable(false)]
        public RokMiesiac RokMiesiac
        {
            get { return rokMiesiac; }
            set
            {
                // Only a real change reloads and raises RokMiesiacChanged. Assigning the same
                // month again does nothing.
                if (!rokMiesiac.Equals(value))
                {
                    rokMiesiac = value;

                    if (AutoodswiezanieDanych)
                    {
                        // The reload comes before the event, so subscribers of RokMiesiacChanged
                        // see data that already matches the new month.
                        OdswiezDane();
                    }

                    OnRokMiesiacChanged();
                }
            }
        }

        private UmowaIdentyfikator umowaId;

        [Browsable(false)]
        public UmowaIdentyfikator Umowa
        {
            get { return umowaId; }
            set
            {
                // Treats the value as changed unless both are null or the current value Equals the
                // new one. For example, null to X counts as a change, null to null does not, and X
                // to an equal X does not.
                if (!(umowaId == null && value == null) && (umowaId == null || !umowaId.Equals(value)))
                {
                    umowaId = value;

                    if (AutoodswiezanieDanych)
                    {
                        OdswiezDane();
                    }

                    // Raised whether or not data was reloaded. With AutoodswiezanieDanych false,
                    // the grid still shows the previous contract until OdswiezDane is called.
                    OnUmowaChanged();
                }
            }
        }

        /// <summary>
        /// When false, Umowa and RokMiesiac only store the value and raise their event. This lets a
        /// caller set both and then call OdswiezDane once, instead of loading twice.
        /// </summary>
        private bool autoodswiezanieDanych = true;

        [Category("Infra")]
        [DefaultValue(true)]
        [Description("Czy automatycznie odswiezac dane przy zmienie wlasciwosci filtrujacych.")]
        public bool AutoodswiezanieDanych
        {
            get { return autoodswiezanieDanych; }
            set { autoodswiezanieDanych = value; }
        }

        private TrybPracyOknaEnum trybPracy = TrybPracyOknaEnum.Przegladanie;

        /// <summary>
        /// Tryb pracy kontrolki - czy pozwalac na edycje danych czy nie.
        /// </summary>
        [Category("Infra")]
        [DefaultValue(TrybPracyOknaEnum.Przegladanie)]
        [Description("Tryb pracy kontrolki.")]
        public TrybPracyOknaEnum TrybPracy
        {
            get { return trybPracy; }
            set
            {
                // Button states are recomputed only on a real change of mode.
                if (value != trybPracy)
                {
                    trybPracy = value;

                    WlaczWylaczPrzyciski();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DSHarmonogramy.KPCzPEwidRow WybranyWiersz
        {
            // Uses the binding source's current item, so it follows sorting and filtering in the
            // grid. It returns null when there is no current item or the row is not a
            // KPCzPEwidRow.
            get
            {
                if (bdsKartaCzasuPracy.Current != null)
                {
                    return ((DataRowView)bdsKartaCzasuPracy.Current).Row as
                        DSHarmonogramy.KPCzPEwidRow;
                }
                else
                {
                    return null;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DSHarmonogramy.KPCzPEwidDataTable DataTable
        {
            // The live table behind the grid. It is cleared and refilled by OdswiezDane, so rows
            // taken from it before a refresh are not kept.
            get { return ds.KPCzPEwid; }
        }

        #endregion

        #region Metody

        /// <summary>
        /// Reloads the grid for the current contract and month and tries to keep the user on the
        /// same day. It always raises OdswiezonoDane at the end, including when there is no
        /// contract or loading failed.
        /// </summary>
        public void OdswiezDane()
        {
            // The selected date must be read before Clear, because clearing removes the current
            // row.
            DSHarmonogramy.KPCzPEwidRow biezacyWiersz = WybranyWiersz;

            DateTime? zaznaczonyDzien = biezacyWiersz == null ? (DateTime?)null : biezacyWiersz.DataDD;

            // Clearing happens even without a contract, so switching to a null contract leaves an
            // empty grid.
            this.ds.KPCzPEwid.Clear();

            if (umowaId != null)
            {
                ICntrlHarmonogramy logika = IoC.DajObiekt<ICntrlHarmonogramy>();
                try
                {
                    logika.DajDaneEwidencjaCzasuPracy(this.ds.KPCzPEwid, umowaId, rokMiesiac);

                    // Feeds the state of the close-month button, which WlaczWylaczPrzyciski reads
                    // next. That is why this call precedes it.
                    czyOtwarta = logika.CzyEwidencjaCzasuPracyOtwartaWMiesiacu(umowaId, rokMiesiac);

                    WlaczWylaczPrzyciski();

                    if (zaznaczonyDzien.HasValue)
                    {
                        // Restores the selection to a row with the remembered date, if the
                        // reloaded data still has one.
                        WybierzWierszZDnia(zaznaczonyDzien.Value);
                    }
                }
                catch (Exception ex)
                {
                    // After an error, the table may be empty or partly filled, and the button
                    // states from the previous load remain.
                    Infra.Standardy.OknaDialogowe.ErrorSzablon("Wystąpił błąd podczas pobierania danych.", "Błąd", ex);
                }
            }
            else
            {
                // Without a contract, czyOtwarta keeps its last value, but close month is still
                // disabled because it also requires a contract.
                WlaczWylaczPrzyciski();
            }

            OnOdswiezonoDane();
        }

        public void WybierzWierszZDnia(DateTime data)
        {
            int index = 0;
            // Find returns -1 when no row has that date.
            index = bdsKartaCzasuPracy.Find(this.ds.KPCzPEwid.DataDDColumn.ColumnName, data);
            bdsKartaCzasuPracy.Position = index;
        }

        protected virtual void OnRokMiesiacChanged()
        {
            if (RokMiesiacChanged != null)
            {
                RokMiesiacChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnUmowaChanged()
        {
            if (UmowaChanged != null)
            {
                UmowaChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnOdswiezonoDane()
        {
            if (OdswiezonoDane != null)
            {
                OdswiezonoDane(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Makes sure every calendar norm in the month has a first-shift start hour and a
        /// night-time start hour before an operation that needs them. It returns true only when
        /// nothing was missing or the user filled everything in. Declining the question, cancelling
        /// any calendar's form, or any exception returns false, and callers then stop.
        /// </summary>
        private Boolean UzupelnijNormyBezWymaganychGodzinRozp()
        {
            try
            {
                ICntrlHarmonogramy logika = IoC.DajObiekt<ICntrlHarmonogramy>();
                // Asks for norms in the range from the first to the last day of RokMiesiac that
                // lack these hours. An empty result means nothing to edit, and the method falls
                // through to return true.
                KPKanelNorOkresIdentyfikator[] norwDoAktualizacji =
                    logika.DajNormyKalendarzaBezGRoz1ZmGRozNoc(this.RokMiesiac.PoczatekMiesiaca,
                                                                    this.rokMiesiac.KoniecMiesiaca);
                if (norwDoAktualizacji.Length > 0)
                {
                    DialogResult pytanie =
                        MessageBox.Show("Wykonanie tej operacji wymaga podania godziny rozpoczęcia pierwszej zmiany i godziny rozpoczęcia pory nocnej w kaledarzu. Czy chcesz je teraz podać?", "Uwaga", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    // Only Yes continues. No and Cancel both abort the calling operation.
                    if (pytanie != DialogResult.Yes)
                        return false;
                }

                // One edit form per calendar number. For example, norms from calendars 3, 3 and 5
                // give two forms, the first with two norms and the second with one.
                var grupyNor = norwDoAktualizacji.GroupBy(n => n.NrKal);

                foreach (var grupaNor in grupyNor)
                {
                    using (FrmKPKalenNorOkresEdycja frm =
                            new FrmKPKalenNorOkresEdycja(upr, grupaNor.ToArray<KPKanelNorOkresIdentyfikator>(), grupaNor.Key))
                    {
                        // Both hours are made mandatory in the form, so OK cannot be returned
                        // while either is still empty.
                        frm.WymaganaGodzinaRozp1Zm = true;
                        frm.WymaganaGodzinaRozpNoc = true;

                        string nazwaKal = logika.DajNazweKalendarza(grupaNor.Key);

                        frm.Text = frm.Text + " - kalendarz: " + grupaNor.Key.ToString() + " " + nazwaKal;

                        DialogResult wynikEditNor = frm.ShowDialog(this.FindForm());
                        // Cancel on any calendar stops at once. Calendars handled earlier in the
                        // loop keep whatever was saved from their forms.
                        if (wynikEditNor == DialogResult.Cancel)
                            return false;
                    }
                }

            }
            catch (Exception ex)
            {
                Infra.Standardy.OknaDialogowe.ErrorSzablon("Wystąpił błąd podczas sprawdzania i / lub modyfikacji godziny rozpoczęcia pierszej zmiany lub godziny rozpoczęcia pory nocnej.", "Błąd", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Recomputes every button from the mode, the contract, czyOtwarta and the time-off checks,
        /// then lets permissions switch buttons off. Permissions never switch a button on.
        /// </summary>
        private void WlaczWylaczPrzyciski()
        {
            ICntrlHarmonogramy logika = IoC.DajObiekt<ICntrlHarmonogramy>();

            // Editing is allowed only in Przegladanie mode. Any other TrybPracy value disables the
            // month, edit and time-off buttons but not printing.
            Boolean czyGrupaPoprawna = trybPracy == TrybPracyOknaEnum.Przegladanie;
            Boolean czyUmowaZapodana = umowaId != null;

            btnOtworzMc.Enabled = czyGrupaPoprawna & czyUmowaZapodana;
            btnZamknijMc.Enabled = czyGrupaPoprawna && czyOtwarta && czyUmowaZapodana;

            btnDopisz.Enabled = czyGrupaPoprawna & czyUmowaZapodana;
            btnZmien.Enabled = czyGrupaPoprawna & czyUmowaZapodana;
            btnRozdzielnik.Enabled = czyGrupaPoprawna & czyUmowaZapodana;
            btnUsun.Enabled = czyGrupaPoprawna & czyUmowaZapodana;
            // The logic checks run only when the mode and contract tests pass, because && skips
            // its right side otherwise. Time-off pickup checks year Rok-1 and year Rok, so an
            // entitlement left from the previous year also enables it.
            btnOdbiorWolnego.Enabled = czyGrupaPoprawna & czyUmowaZapodana &&
                (logika.CzyDostepyOdbiorWolnego(umowaId, rokMiesiac.Rok - 1) ||
                logika.CzyDostepyOdbiorWolnego(umowaId, rokMiesiac.Rok));
            btnOdwolajWolne.Enabled = czyGrupaPoprawna & czyUmowaZapodana &&
                logika.CzyDostepeOdwolanieWolnego(umowaId, rokMiesiac.Rok);

            btnDrukuj.Enabled = czyUmowaZapodana;

            if (upr != null)
            {
                WylaczPrzyciskiBezUprawnien();
            }
        }

        /// <summary>
        /// Each missing permission disables its buttons. The two time-off buttons are disabled only
        /// when EDYCJA and WOLNE are both missing, because the WOLNE check sits inside the EDYCJA
        /// branch.
        /// </summary>
        private void WylaczPrzyciskiBezUprawnien()
        {
            // nie zezwalamy na edycje jezeli nie ma uprawnien

            if (!upr.CzyUprawniony("KP", "EKP", "KPRACY", "EDYCJA"))
            {
                this.btnOtworzMc.Enabled = false;
                this.btnZamknijMc.Enabled = false;
                if (!upr.CzyUprawniony("KP", "EKP", "KPRACY", "WOLNE"))
                {
                    this.btnOdbiorWolnego.Enabled = false;
                    this.btnOdwolajWolne.Enabled = false;

                }
            }

            if (!upr.CzyUprawniony("KP", "EKP", "KPRACY", "NOWY"))
            {
                this.btnDopisz.Enabled = false;
            }
            if (!upr.CzyUprawniony("KP", "EKP", "KPRACY", "ZMIANA"))
            {
                // The ZMIANA permission also governs the Rozdzielnik button.
                this.btnZmien.Enabled = false;
                this.btnRozdzielnik.Enabled = false;
            }
            if (!upr.CzyUprawniony("KP", "EKP", "KPRACY", "USUN"))
            {
                this.btnUsun.Enabled = false;
            }
            if (!upr.CzyUprawniony("KP", "EKP", "KPRACY", "DRUK"))
            {
                this.btnDrukuj.Enabled = false;
            }
        }

        /// <summary>
        /// Moves the grid to the row matching the record's key, passed as alternating column names
        /// and values. It is used after a refresh, because the refresh rebuilds all rows.
        /// </summary>
        private void ZaznaczWierszKPCzPEwid(KPCzPEwid wartosc)
        {
            dgKartaCzasuPracy._UstawNaWierszu(new string[]
                    {"NrEwid", wartosc.nrEwid.ToString(),
                    "TypUmowy", wartosc.typUmowy.ToString(),
                    "NrUmowy", wartosc.nrUmowy.ToString(),
                    "LpZapisu", wartosc.lpZapisu.ToString()});
        }

        /// <summary>
        /// Tworzy obiekty dodajace notatki do komorek i najezdzajace na nie. Komorki to absencje.
        /// </summary>
        private void DodajCellNoteManagery()
        {
            // Notes are taken from the per-day absence data column and attached to the
            // absence-hours column. With PokazPusteNotatki false, cells whose note would be empty
            // show no note.
            cnmAbsencje = new CellNoteManager(dgKartaCzasuPracy,
                ds.KPCzPEwid.CustDaneAbsWDniuColumn.ColumnName, ds.KPCzPEwid.CustSumaGodzAbsColumn.ColumnName);
            cnmAbsencje.PokazPusteNotatki = false;
        }

        #endregion

        #region Obsluga zdarzen

        /// <summary>
        /// Zdarzenie po załadowaniu danych (autoodswiezaniu się grida w ramach filtrowania na przykład). To 
        /// zdarzenie wykonuje się za każdym razem po sortowaniu danych.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgKartaCzasuPracy_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // Shades rows in day bands, so every row of one date has the same style and the style
            // flips when the date changes. The flag starts true, so the first date flips it to
            // false and gets Normal. For example, dates 1, 1, 2, 3 give Normal, Normal, Alternate,
            // Normal.
            DateTime ostatniaData = DateTime.MinValue;
            bool zmianaKolorowWTle = true;
            // Starts after the fixed header rows, so only data rows are restyled.
            for (int i = dgKartaCzasuPracy.Rows.Fixed; i < dgKartaCzasuPracy.Rows.Count; i++)
            {
                Row wiersz = dgKartaCzasuPracy.Rows[i];
                object wartoscData = wiersz[ds.KPCzPEwid.DataDDColumn.ColumnName];
                // A row with a null date keeps its style and does not affect the band.
                if (wartoscData != null)
                {
                    DateTime data = (DateTime)wartoscData;
                    if (data != ostatniaData)
                    {
                        ostatniaData = data;
                        zmianaKolorowWTle = !zmianaKolorowWTle;
                    }
                    if (zmianaKolorowWTle)
                    {
                        wiersz.Style = dgKartaCzasuPracy.Styles[CellStyleEnum.Alternate];
                    }
                    else
                    {
                        wiersz.Style = dgKartaCzasuPracy.Styles[CellStyleEnum.Normal];
                    }
                }
            }
        }

        /// <summary>
        /// Zdarzenie przed generowaniem danych komorki. To zdarzenie wykonuje się za każdym razem po sortowaniu danych
        /// i za każdym razem po generowaniu komórki.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgKartaCzasuPracy_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Acts only on data rows below the filter row and on non-fixed columns. Headers and
            // the filter row are drawn by default.
            if ((e.Row > dgKartaCzasuPracy.filterRow.RowNumber) && (e.Col >= dgKartaCzasuPracy.Cols.Fixed))
            {
                Row wiersz = dgKartaCzasuPracy.Rows[e.Row];

                // The left margin is reset to the value captured in the constructor for that row's
                // style. The RodzajGodzin branch below writes into e.Style's margin, and without
                // this reset the indent would stay on cells drawn later.
                if (wiersz.Style.Name == dgKartaCzasuPracy.Styles.Normal.Name)
                {
                    e.Style.Margins.Left = domyslnyMarginesLewoStylNormal;
                }
                else if (wiersz.Style.Name == dgKartaCzasuPracy.Styles.Alternate.Name)
                {
                    e.Style.Margins.Left = domyslnyMarginesLewoStylAlt;
                }

                DataRowView widok = wiersz.DataSource as DataRowView;
                if (widok != null)
                {
                    DSHarmonogramy.KPCzPEwidRow erow = (DSHarmonogramy.KPCzPEwidRow)widok.Row;
                    Column kolumna = dgKartaCzasuPracy.Cols[e.Col];

                    // On a day with zero work time, start hour, end hour and shift number are
                    // shown blank. The shift-allowance column is drawn as background and border
                    // only, so its value is not shown.
                    if (erow.CzasPracy == 0)
                    {
                        if (kolumna.Name == ds.KPCzPEwid.GodzRozpPracyColumn.ColumnName ||
                            kolumna.Name == ds.KPCzPEwid.GodzZakPracyColumn.ColumnName ||
                            kolumna.Name == ds.KPCzPEwid.NrZmianyColumn.ColumnName)
                        {
                            e.Text = string.Empty;
                        }
                        else if (kolumna.Name == ds.KPCzPEwid.LiczycDodZmianowyColumn.ColumnName)
                        {
                            e.DrawCell(DrawCellFlags.Background);
                            e.DrawCell(DrawCellFlags.Border);
                            // Handled stops the grid from drawing the content after the two
                            // partial draws above.
                            e.Handled = true;
                        }
                    }

                    // #74854
                    if (kolumna.Name == ds.KPCzPEwid.RodzajGodzinColumn.ColumnName)
                    {
                        // Hour-type codes 1, 2 and 3 are shown with a label and an indent scaled
                        // by the grid's width factor. For example, with factor 1.5 codes 1 and 2
                        // get 12 px and code 3 gets 24 px. Other values are drawn as stored, with
                        // the default margin set above.
                        string wartosc = erow.RodzajGodzin;
                        switch (wartosc)
                        {
                            case "1":
                                e.Text = "1 - nadl. płatne";
                                e.Style.Margins.Left = (int)(8 * dgKartaCzasuPracy.WspolczynnikSkalowania.Width);
                                break;
                            case "2":
                                e.Text = "2 - nadl. za wolne";
                                e.Style.Margins.Left = (int)(8 * dgKartaCzasuPracy.WspolczynnikSkalowania.Width);
                                break;
                            case "3":
                                e.Text = "3 - gotowość";
                                e.Style.Margins.Left = (int)(16 * dgKartaCzasuPracy.WspolczynnikSkalowania.Width);
                                break;
                        }
                    }
                }
            }
        }

        private void btnOtworzMc_Click(object sender, EventArgs e)
        {
            // Opening the month needs the calendar start hours, so nothing is generated if they
            // are missing or the user declines.
            if (UzupelnijNormyBezWymaganychGodzinRozp ())
            {
                using (Infra.Formy.RaportPostepuDialog otwarcie = new RaportPostepuDialog())
                {
                    otwarcie.InformacjaFormat = "Generowanie danych. Wykonano kroków: {1} z {2}.";
                    otwarcie.Text = "Otwieranie miesiąca";
                    otwarcie.InformacjaPoczatkowa = "Generowanie danych, proszę czekać...";
                    // Runs inside the progress dialog and reports steps through reporter. It
                    // returns null because there is no result to pass back.
                    otwarcie.Logika = delegate(Infra.Standardy.IRaportPostepu reporter)
                    {
                        ICntrlHarmonogramy logika = IoC.DajObiekt<ICntrlHarmonogramy>();
                        logika.OtworzEwidencjeCzasuPracy(Umowa, RokMiesiac, reporter);
                        return null;
                    };
                    otwarcie.ShowDialog(this.FindForm());

                    // Cancel and Abort both return before OdswiezDane, so the grid keeps its old
                    // contents. Abort shows the error held in otwarcie.Blad.
                    if (otwarcie.DialogResult == DialogResult.Cancel)
                    {
                        return;
                    }
                    else if (otwarcie.DialogResult == DialogResult.Abort)
                    {
                        Standardy.OknaDialogowe.ErrorSzablon("Wystąpił błąd podczas otwierania miesiąca", "Błąd", otwarcie.Blad);
                        return;
                    }
                }

                OdswiezDane();
            }
        }

        private void btnZamknijMc_Click(object sender, EventArgs e)
        {
            try
            {
                ICntrlHarmonogramy logika = IoC.DajObiekt<ICntrlHarmonogramy>();
                // Closing the month first requires every date of the contract's schedule in the
                // month to be locked. If some are not, the user may close the schedule for this
                // contract now. Any other answer aborts.
                if (!logika.CzyHarmonogramZamknietyWMiesiacu(umowaId, RokMiesiac.PoczatekMiesiaca, RokMiesiac.KoniecMiesiaca))
                {
                    // wystepuja otwarte daty w harmonogramacho - zapytaj czy je zamknac

                    DialogResult zamkniecieHarmonogramu = MessageBox.Show("Występują nie zablokowane daty w harmonogramie pracy w wybranym okresie. Czy zamknąć harmonogram?", "Zamykanie miesiąca", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (zamkniecieHarmonogramu == DialogResult.Yes)
                    {
                        logika.ZamknijHarmonogramDlaOsob(new UmowaIdentyfikator[] { umowaId }, RokMiesiac);
                    }
                    else
                    {
                        return;
                    }
                }

                // 62903:	Komunikat o braku godzin rozpoczęcia - dodanie okna dla przypadku z Umowami cywilnoprawnymi
                if (UzupelnijNormyBezWymaganychGodzinRozp() == true)
                {

                    // A new local data set shadows the field ds. The record to close is loaded
                    // into its KPCzEwidZamknij table, so the grid's table is not touched.
                    DSHarmonogramy ds = new DSHarmonogramy();
                    logika.DajOsobeDoZamknieciaKartyPracy(ds.KPCzEwidZamknij, umowaId,
                        RokMiesiac);
                    
                    using (Infra.Formy.RaportPostepuDialog zamykanie = new Infra.Formy.RaportPostepuDialog())
                    {
                        zamykanie.InformacjaFormat = "Zamykanie miesiąca. Wykonano kroków: {1} z {2}.";
                        zamykanie.Text = "Zamykanie miesiąca";
                        zamykanie.InformacjaPoczatkowa = "Zamykanie miesiąca, proszę czekać...";
                        zamykanie.Logika = delegate(Infra.Standardy.IRaportPostepu reporter)
                        {
                            // The third argument is passed as false.
                            logika.KPEKP_CZEWID_Zamknij_ALG(ds.KPCzEwidZamknij, RokMiesiac, false, reporter);
                            return null;
                        };
                        zamykanie.ShowDialog(this.FindForm());

                        // Cancel or Abort skips the refresh. Abort shows the error held in
                        // zamykanie.Blad.
                        if (zamykanie.DialogResult == DialogResult.Cancel)
                        {
                            return;
                        }
                        else if (zamykanie.DialogResult == DialogResult.Abort)
                        {
                            Standardy.OknaDialogowe.ErrorSzablon("Wystąpił błąd podczas zamykania miesiąca", "Błąd", zamykanie.Blad);
                            return;
                        }
                    }
                    
                    OdswiezDane();
                }
            }
            catch (Exception ex)
            {
                // Covers the whole closing flow, including the schedule check and the schedule
                // close.
                Infra.Standardy.OknaDialogowe.ErrorSzablon("Błąd. Nie można zamknąć miesiąca.", "Zamykanie miesiąca", ex);
            }
        }

        private void btnDopisz_Click(object sender, EventArgs e)
        {
            // On the card tab a work-time entry is added. On any other tab only the
            // cost-description form is shown, and this method neither saves nor refreshes
            // anything.
            if (this.tabCZakladki.SelectedTab == this.tabKartaCzasuPracy)
            {
                if (UzupelnijNormyBezWymaganychGodzinRozp() == false)
                    return;

                // ewidencja czasu pracy

                try
                {
                    DSHarmonogramy.KPCzPEwidRow biezacyWiersz = WybranyWiersz;

                    using (FrmKPCzPEwidDM frmDodaj = new FrmKPCzPEwidDM(upr))
                    {
                        frmDodaj.RokMiesiac = RokMiesiac;
                        if (biezacyWiersz != null)
                        {
                            // Suggests the selected row's day as the starting day. With no
                            // selection, the form keeps its own default.
                            frmDodaj.DzienPoczatkowy = biezacyWiersz.DataDD.Day;
                        }

                        frmDodaj.UmowaId = umowaId;
                        DialogResult wynikDodania = frmDodaj.ShowDialog(this.FindForm());
                        if (wynikDodania == DialogResult.OK)
                        {
                            KPCzPEwid nowyRekord = frmDodaj.Wartosc;

                            ICntrlHarmonogramy logika = IoC.DajObiekt<ICntrlHarmonogramy>();
                            logika.DopiszEwidencjeCzasuPracy(nowyRekord);

                            // The refresh rebuilds every row, so the new record is selected by key
                            // afterwards rather than before.
                            OdswiezDane();
                            ZaznaczWierszKPCzPEwid(nowyRekord);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Infra.Standardy.OknaDialogowe.DodawanieNiePowiodloSie(this.FindForm(), ex);
                }
            }
            else
            {
                using (FrmKPCzPEwidOpisDM opisKosztowyDM = new FrmKPCzPEwidOpisDM())
                {
                    opisKosztowyDM.ShowDialog(this.FindForm());
                }
            }
        }

        private void btnZmien_Click(object sender, EventArgs e)
        {
            DSHarmonogramy.KPCzPEwidRow biezacyWiersz = WybranyWiersz;

            if (biezacyWiersz == null)
            {
                Infra.Standardy.OknaDialogowe.WarningSzablon("Nie wybrano pozycji.", "Modyfikacja");
            }
            else
            {
                if (UzupelnijNormyBezWymaganychGodzinRozp() == false)
                    return;

                // #69104 - blokada zmiany jezeli godziny sa z odbioru wolnego

                ICntrlHarmonogramy logika = IoC.DajObiekt<ICntrlHarmonogramy>();
                // Entries created by time-off pickup cannot be edited here. The check uses the
                // contract and the entry's LpZapisu.
                if (logika.CzyEwidencjaCzasuPracyPowiazanaWOdbiorzeWolnego(umowaId, biezacyWiersz.LpZapisu))
                {
                    Infra.Standardy.OknaDialogowe.WarningSzablon("Wybrany wiersz jest związany z odbiorem wolnego. Zmiana nie jest możliwa.", "Zmiana ewidencji czasu pracy", this);
                    return;
                }

                // ewidencja czasu pracy

                try
                {
                    // The record is read again from the logic layer by LpZapisu instead of from
                    // the grid row, so the form edits stored values.
                    KPCzPEwid wartosc = logika.DajWierszKPCzPEwid(this.umowaId, biezacyWiersz.LpZapisu);

                    FrmKPCzPEwidDM frmZmien = new FrmKPCzPEwidDM(upr);
                    frmZmien.RokMiesiac = RokMiesiac;

                    frmZmien.UmowaId = umowaId;
                    frmZmien.Wartosc = wartosc;
                    DialogResult wynikZmiany = frmZmien.ShowDialog(this.FindForm());
                    if (wynikZmiany == DialogResult.OK)
                    {
                        KPCzPEwid nowyRekord = frmZmien.Wartosc;

                        // Saves the edited record, then the grid is reloaded and the same key is
                        // reselected.
                        logika.ZmienEwidencjeCzasuPracy(nowyRekord);

                        OdswiezDane();
                        ZaznaczWierszKPCzPEwid(nowyRekord);
                    }
                    // Dispose is reached only when no exception is thrown above it.
                    frmZmien.Dispose();
                }
                catch (Exception ex)
                {
                    Infra.Standardy.OknaDialogowe.ModyfikacjaNiePowiodlaSie(this.FindForm(), ex);
                }
            }
        }

        private void btnUsun_Click(object sender, EventArgs e)
        {
            DSHarmonogramy.KPCzPEwidRow biezacyWiersz = WybranyWiersz;

            if (biezacyWiersz == null)
            {
                Infra.Standardy.OknaDialogowe.WarningSzablon("Nie wybrano pozycji.", "Usuwanie");
            }
            else
            {
                DialogResult wynikUsuwania = Infra.Standardy.OknaDialogowe.Usunac(this.FindForm());
                // Either OK or Yes from the confirmation counts as consent. Deletion is by
                // contract and LpZapisu of the selected row.
                if (wynikUsuwania == DialogResult.OK || wynikUsuwania == DialogResult.Yes)
                {
                    try
                    {
                        ICntrlHarmonogramy logika = IoC.DajObiekt<ICntrlHarmonogramy>();
                        logika.UsunEwidencjeCzasuPracy(this.umowaId, biezacyWiersz.LpZapisu);
                        OdswiezDane();
                    }
                    catch (Exception ex)
                    {
                        Infra.Standardy.OknaDialogowe.UsuniecieNiePowiodloSie(this.FindForm(), ex);
                    }
                }
            }
        }

        private void btnOdbiorWolnego_Click(object sender, EventArgs e)
        {
            // The form receives the contract and the whole month.
            FrmOdbiorWolnego frmOW = new FrmOdbiorWolnego(this.umowaId, this.rokMiesiac);

            try
            {
                frmOW.ShowDialog(this.FindForm());
                // The grid is reloaded after the dialog closes, whatever result the dialog
                // returned.
                OdswiezDane();
            }
            catch (Exception ex)
            {
                Standardy.OknaDialogowe.ErrorSzablon("Wystąpił błąd przy pracy funkcji do odbioru wolnego.", "Odbiór wolnego", ex);
            }
            frmOW.Dispose();
        }

        private void btnOdwolajWolne_Click(object sender, EventArgs e)
        {
            // The form receives only the year, not the month.
            FrmOdwolajWolne frmOW = new FrmOdwolajWolne(this.umowaId, this.rokMiesiac.Rok);

            try
            {
                frmOW.ShowDialog(this.FindForm());
                OdswiezDane();
            }
            catch (Exception ex)
            {
                Standardy.OknaDialogowe.ErrorSzablon("Wystąpił błąd przy pracy funkcji do odwołania wolnego.", "Odwołaj wolne", ex);
            }
            frmOW.Dispose();
        }

        private void btnRozdzielnik_Click(object sender, EventArgs e)
        { }

        /// <summary>
        /// Printing runs only after the start-hour check succeeds.
        /// </summary>
        private void btnDrukuj_Click(object sender, EventArgs e)
        {
            // wyliczenie normy jezeli jest niewyliczona
            if (UzupelnijNormyBezWymaganychGodzinRozp() == true)
            {
                try
                {
                    RptKartaPracy rpt = new RptKartaPracy(this.Uprawnienia);
                    // The report is given the grid's current table, so it prints what was last
                    // loaded, together with the contract and month.
                    rpt.DrukujZPodgladem(this.umowaId, this.rokMiesiac, ds.KPCzPEwid, this);
                }
                catch (Exception ex)
                {
                    Standardy.OknaDialogowe.ErrorSzablon("Wystąpił błąd przy pracy funkcji wydruku karty czasu pracy.", "Wydruk karty czasu pracy", ex);
                }
            }
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container and the components registered in it, then the base
            // control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Surowy kod wygenerowany przez Windows Form Designer

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCEwidencjaCzasuPracy));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOdbiorWolnego = new System.Windows.Forms.Button();
            this.btnOdwolajWolne = new System.Windows.Forms.Button();
            this.btnRozdzielnik = new System.Windows.Forms.Button();
            this.filterCheckBox1 = new Infra.Formy.FilterCheckBox();
            this.dgKartaCzasuPracy = new Infra.Formy.InfraFlexGrid();
            this.bdsKartaCzasuPracy = new System.Windows.Forms.BindingSource(this.components);
            this.ds = new Infra.KP.Kadry.KPEKP.Model.DSHarmonogramy();
            this.btnDrukuj = new System.Windows.Forms.Button();
            this.btnUsun = new System.Windows.Forms.Button();
            this.btnZmien = new System.Windows.Forms.Button();
            this.btnDopisz = new System.Windows.Forms.Button();
            this.btnZamknijMc = new System.Windows.Forms.Button();
            this.btnOtworzMc = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabCZakladki = new System.Windows.Forms.TabControl();
            this.tabKartaCzasuPracy = new System.Windows.Forms.TabPage();
            this.tabOpisKosztowy = new System.Windows.Forms.TabPage();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgKartaCzasuPracy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsKartaCzasuPracy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).BeginInit();
            this.panel2.SuspendLayout();
            this.tabCZakladki.SuspendLayout();
            this.tabKartaCzasuPracy.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOdbiorWolnego);
            this.panel1.Controls.Add(this.btnOdwolajWolne);
            this.panel1.Controls.Add(this.btnRozdzielnik);
            this.panel1.Controls.Add(this.filterCheckBox1);
            this.panel1.Controls.Add(this.btnDrukuj);
            this.panel1.Controls.Add(this.btnUsun);
            this.panel1.Controls.Add(this.btnZmien);
            this.panel1.Controls.Add(this.btnDopisz);
            this.panel1.Controls.Add(this.btnZamknijMc);
            this.panel1.Controls.Add(this.btnOtworzMc);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 479);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(880, 38);
            this.panel1.TabIndex = 1;
            // 
            // btnOdbiorWolnego
            // 
            this.btnOdbiorWolnego.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOdbiorWolnego.Location = new System.Drawing.Point(252, 6);
            this.btnOdbiorWolnego.Name = "btnOdbiorWolnego";
            this.btnOdbiorWolnego.Size = new System.Drawing.Size(110, 23);
            this.btnOdbiorWolnego.TabIndex = 3;
            this.btnOdbiorWolnego.Text = "Odbiór &wolnego";
            this.btnOdbiorWolnego.UseVisualStyleBackColor = true;
            this.btnOdbiorWolnego.Click += new System.EventHandler(this.btnOdbiorWolnego_Click);
            // 
            // btnOdwolajWolne
            // 
            this.btnOdwolajWolne.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOdwolajWolne.Location = new System.Drawing.Point(368, 6);
            this.btnOdwolajWolne.Name = "btnOdwolajWolne";
            this.btnOdwolajWolne.Size = new System.Drawing.Size(100, 23);
            this.btnOdwolajWolne.TabIndex = 4;
            this.btnOdwolajWolne.Text = "Odwoła&j wolne";
            this.btnOdwolajWolne.UseVisualStyleBackColor = true;
            this.btnOdwolajWolne.Click += new System.EventHandler(this.btnOdwolajWolne_Click);
            // 
            // btnRozdzielnik
            // 
            this.btnRozdzielnik.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRozdzielnik.Location = new System.Drawing.Point(474, 6);
            this.btnRozdzielnik.Name = "btnRozdzielnik";
            this.btnRozdzielnik.Size = new System.Drawing.Size(75, 23);
            this.btnRozdzielnik.TabIndex = 5;
            this.btnRozdzielnik.Text = "&Rozdzielnik";
            this.btnRozdzielnik.UseVisualStyleBackColor = true;
            this.btnRozdzielnik.Click += new System.EventHandler(this.btnRozdzielnik_Click);
            // 
            // filterCheckBox1
            // 
            this.filterCheckBox1.AutoSize = true;
            this.filterCheckBox1.Grid = this.dgKartaCzasuPracy;
            this.filterCheckBox1.Location = new System.Drawing.Point(7, 10);
            this.filterCheckBox1.Name = "filterCheckBox1";
            this.filterCheckBox1.Size = new System.Drawing.Size(42, 17);
            this.filterCheckBox1.TabIndex = 0;
            this.filterCheckBox1.TabStop = false;
            this.filterCheckBox1.Text = "&Filtr";
            this.filterCheckBox1.UseVisualStyleBackColor = true;
            // 
            // dgKartaCzasuPracy
            // 
            this.dgKartaCzasuPracy._KolumnyUkryjZera =  new string[] {
                "CustSumaGodzAbs",
                "CzasPracy",
                "GodzNocne",
                "GodzSwiatNiedz",
                "PrzelicznikCzasuWolnego"};
            #pragma warning restore 0618

            this.dgKartaCzasuPracy.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictRows;
            this.dgKartaCzasuPracy.AutoSearchDelay = 5D;
            this.dgKartaCzasuPracy.ColumnInfo = resources.GetString("dgKartaCzasuPracy.ColumnInfo");
            this.dgKartaCzasuPracy.DataSource = this.bdsKartaCzasuPracy;
            #pragma warning disable 0618
            this.dgKartaCzasuPracy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgKartaCzasuPracy.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.dgKartaCzasuPracy.ExtendLastCol = false;
            this.dgKartaCzasuPracy.FiltrIgnorujKolumne = null;
            this.dgKartaCzasuPracy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.dgKartaCzasuPracy.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.dgKartaCzasuPracy.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.dgKartaCzasuPracy.Location = new System.Drawing.Point(3, 3);
            this.dgKartaCzasuPracy.Name = "dgKartaCzasuPracy";
            this.dgKartaCzasuPracy.OriginalFilter = "";
            this.dgKartaCzasuPracy.Rows.Count = 2;
            this.dgKartaCzasuPracy.Rows.DefaultSize = 17;
            this.dgKartaCzasuPracy.Rows.Fixed = 2;
            this.dgKartaCzasuPracy.Size = new System.Drawing.Size(860, 441);
            this.dgKartaCzasuPracy.StyleInfo = resources.GetString("dgKartaCzasuPracy.StyleInfo");
            this.dgKartaCzasuPracy.TabIndex = 0;
            this.dgKartaCzasuPracy.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.dgKartaCzasuPracy_AfterDataRefresh);
            this.dgKartaCzasuPracy.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.dgKartaCzasuPracy_OwnerDrawCell);
            // 
            // bdsKartaCzasuPracy
            // 
            this.bdsKartaCzasuPracy.DataMember = "KPCzPEwid";
            this.bdsKartaCzasuPracy.DataSource = this.ds;
            this.bdsKartaCzasuPracy.Filter = "";
            // 
            // ds
            // 
            this.ds.DataSetName = "DSHarmonogramy";
            this.ds.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // btnDrukuj
            // 
            this.btnDrukuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDrukuj.Image = global::Infra.KP.Properties.Resources.Drukowanie;
            this.btnDrukuj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDrukuj.Location = new System.Drawing.Point(798, 6);
            this.btnDrukuj.Name = "btnDrukuj";
            this.btnDrukuj.Size = new System.Drawing.Size(75, 23);
            this.btnDrukuj.TabIndex = 9;
            this.btnDrukuj.Text = "D&rukuj";
            this.btnDrukuj.UseVisualStyleBackColor = true;
            this.btnDrukuj.Click += new System.EventHandler(this.btnDrukuj_Click);
            // 
            // btnUsun
            // 
            this.btnUsun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUsun.Image = global::Infra.KP.Properties.Resources.Usuwanie;
            this.btnUsun.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnUsun.Location = new System.Drawing.Point(717, 6);
            this.btnUsun.Name = "btnUsun";
            this.btnUsun.Size = new System.Drawing.Size(75, 23);
            this.btnUsun.TabIndex = 8;
            this.btnUsun.Text = "&Usuń";
            this.btnUsun.UseVisualStyleBackColor = true;
            this.btnUsun.Click += new System.EventHandler(this.btnUsun_Click);
            // 
            // btnZmien
            // 
            this.btnZmien.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZmien.Image = global::Infra.KP.Properties.Resources.Modyfikacja;
            this.btnZmien.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnZmien.Location = new System.Drawing.Point(636, 6);
            this.btnZmien.Name = "btnZmien";
            this.btnZmien.Size = new System.Drawing.Size(75, 23);
            this.btnZmien.TabIndex = 7;
            this.btnZmien.Text = "&Zmień";
            this.btnZmien.UseVisualStyleBackColor = true;
            this.btnZmien.Click += new System.EventHandler(this.btnZmien_Click);
            // 
            // btnDopisz
            // 
            this.btnDopisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDopisz.Image = global::Infra.KP.Properties.Resources.Dopisywanie;
            this.btnDopisz.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDopisz.Location = new System.Drawing.Point(555, 6);
            this.btnDopisz.Name = "btnDopisz";
            this.btnDopisz.Size = new System.Drawing.Size(75, 23);
            this.btnDopisz.TabIndex = 6;
            this.btnDopisz.Text = "&Dopisz";
            this.btnDopisz.UseVisualStyleBackColor = true;
            this.btnDopisz.Click += new System.EventHandler(this.btnDopisz_Click);
            // 
            // btnZamknijMc
            // 
            this.btnZamknijMc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZamknijMc.Image = global::Infra.KP.Properties.Resources.miesiac;
            this.btnZamknijMc.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnZamknijMc.Location = new System.Drawing.Point(156, 6);
            this.btnZamknijMc.Name = "btnZamknijMc";
            this.btnZamknijMc.Size = new System.Drawing.Size(90, 23);
            this.btnZamknijMc.TabIndex = 2;
            this.btnZamknijMc.Text = "Z&amknij m-c";
            this.btnZamknijMc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnZamknijMc.UseVisualStyleBackColor = true;
            this.btnZamknijMc.Click += new System.EventHandler(this.btnZamknijMc_Click);
            // 
            // btnOtworzMc
            // 
            this.btnOtworzMc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOtworzMc.Image = global::Infra.KP.Properties.Resources.miesiac;
            this.btnOtworzMc.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOtworzMc.Location = new System.Drawing.Point(60, 6);
            this.btnOtworzMc.Name = "btnOtworzMc";
            this.btnOtworzMc.Size = new System.Drawing.Size(90, 23);
            this.btnOtworzMc.TabIndex = 1;
            this.btnOtworzMc.Text = "&Otwórz m-c";
            this.btnOtworzMc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOtworzMc.UseVisualStyleBackColor = true;
            this.btnOtworzMc.Click += new System.EventHandler(this.btnOtworzMc_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabCZakladki);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(3);
            this.panel2.Size = new System.Drawing.Size(880, 479);
            this.panel2.TabIndex = 0;
            // 
            // tabCZakladki
            // 
            this.tabCZakladki.Controls.Add(this.tabKartaCzasuPracy);
            this.tabCZakladki.Controls.Add(this.tabOpisKosztowy);
            this.tabCZakladki.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCZakladki.Location = new System.Drawing.Point(3, 3);
            this.tabCZakladki.Name = "tabCZakladki";
            this.tabCZakladki.SelectedIndex = 0;
            this.tabCZakladki.Size = new System.Drawing.Size(874, 473);
            this.tabCZakladki.TabIndex = 0;
            // 
            // tabKartaCzasuPracy
            // 
            this.tabKartaCzasuPracy.Controls.Add(this.dgKartaCzasuPracy);
            this.tabKartaCzasuPracy.Location = new System.Drawing.Point(4, 22);
            this.tabKartaCzasuPracy.Name = "tabKartaCzasuPracy";
            this.tabKartaCzasuPracy.Padding = new System.Windows.Forms.Padding(3);
            this.tabKartaCzasuPracy.Size = new System.Drawing.Size(866, 447);
            this.tabKartaCzasuPracy.TabIndex = 0;
            this.tabKartaCzasuPracy.Text = "Karta czasu pracy";
            this.tabKartaCzasuPracy.UseVisualStyleBackColor = true;
            // 
            // tabOpisKosztowy
            // 
            this.tabOpisKosztowy.Location = new System.Drawing.Point(4, 22);
            this.tabOpisKosztowy.Name = "tabOpisKosztowy";
            this.tabOpisKosztowy.Padding = new System.Windows.Forms.Padding(3);
            this.tabOpisKosztowy.Size = new System.Drawing.Size(866, 447);
            this.tabOpisKosztowy.TabIndex = 1;
            this.tabOpisKosztowy.Text = "Opis kosztowy";
            this.tabOpisKosztowy.UseVisualStyleBackColor = true;
            // 
            // UCEwidencjaCzasuPracy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "UCEwidencjaCzasuPracy";
            this.Size = new System.Drawing.Size(880, 517);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgKartaCzasuPracy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsKartaCzasuPracy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).EndInit();
            this.panel2.ResumeLayout(false);
            this.tabCZakladki.ResumeLayout(false);
            this.tabKartaCzasuPracy.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
