/*
 * Edits the salary components of one person on one payroll list, identified by the
 * KPWyplatyRejestr passed to the constructor. Load builds the currency choice and then runs
 * ZmianaOsoby, which fills the person's header fields and contract panel and calls
 * OdswiezSkladniki. OdswiezSkladniki refills ds through cntrl in the chosen currency, restyles
 * rows, restores the grid position, recomputes the totals, and decides whether the grid, the
 * message label and the buttons are visible. The button handlers write through cntrl or the domain
 * objects, then call OdswiezSkladniki again so the screen matches the database. Two flags are
 * shared: formaZaladowana blocks every reload until Load finishes, and pobieranieDanych stops a
 * reload from re-entering itself through binding events.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infra.KP.Kadry.KPZATR_UC_UMOWA;
using Infra.KP.ListaPlac.Wydruki;
using Infra.KP.Wspolne.Model;
using Infra.KP.Wspolne.Widok;
using Infra.KP.Properties;
using C1.Win.C1FlexGrid;
using Infra.Formy;
using Infra.Typy;
using Infra.XInfra;
using Infra.Standardy;
using System.Linq;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KP_FK_Obiekty_Dekretacji;
using DrawMode = C1.Win.C1FlexGrid.DrawModeEnum;
using AutoSizeMode = C1.Win.C1FlexGrid.AutoSizeModeEnum;
using Infra.Automaty;

namespace Infra.KP.ListaPlac.Rejestr
{
    public partial class FrmKPLpOsobaEdycja : FrmDaneWKontekscie
    {
        #region Pola prywatne

        /// <summary>
        /// Controller built from the context's permissions in the second constructor. Every data
        /// load and write on this form goes through it, and it is passed to the selection, editing
        /// and report dialogs.
        /// </summary>
        private CntrlListaPlac cntrl;
        // Operator zalogowany
        private Uprawnienia upr;

        /// <summary>
        /// The payroll list being edited. Its okresO, rejestrLP, rokObrach, mcObrach and nrListy
        /// form the key of every read and write here, and the code reads their .Value directly, so
        /// all of them are expected to be set.
        /// </summary>
        private KPWyplatyRejestr listaPlac;

        /// <summary>
        /// Pobrana waluta wyplaty
        /// </summary>
        private KodOpis walutaWyplaty = null;
        /// <summary>
        /// Pobrana waluta bilansowa
        /// </summary>
        private KodOpis walutaBilansowa = null;

        /// <summary>
        /// Bold copy of the grid's Normal style, created once in the constructor and assigned to
        /// matching rows by UstawStylWierszySkladnikowX.
        /// </summary>
        private CellStyle stylWierszySkladnikiX;
        /// <summary>
        /// Created by DodajCellNoteManagery from the Shown handler, so it stays null until the form
        /// has been displayed once.
        /// </summary>
        private CellNoteManager cnmOkresAbsencji = null;
        /// <summary>
        /// Pobieranie danych z bazy okresoelgo
        /// </summary>
        private Boolean pobieranieDanych = false;
        /// <summary>
        /// Czy definiować linię po zmianie grupy składników  - tylko przy domyślnym sortowaniu
        /// </summary>
        private Boolean czyPokazacLiniePoZmianieGrupySkladnikow = true;

        #endregion Pola prywatne


        /// <summary>
        /// Builds only the controls. cntrl, upr and listaPlac stay null, so handlers that read them
        /// need an instance created with the other constructor.
        /// </summary>
        public FrmKPLpOsobaEdycja()
        {
            InitializeComponent();

            this.infraFormExtender.ExtendForm();
        }



        /// <summary>
        /// Main constructor. The context supplies the operator's permissions, and listaPlac fixes
        /// which list's components are shown.
        /// </summary>
        public FrmKPLpOsobaEdycja(KontekstWybranychOsob kontekst, KPWyplatyRejestr listaPlac)
            : base(kontekst)
        {
            InitializeComponent();

            this.upr = kontekst.Uprawnienia;
            this.cntrl = new CntrlListaPlac(kontekst.Uprawnienia);
            this.listaPlac = listaPlac;
            // Adding the style with Normal as its base makes it inherit Normal's settings. The
            // next line then switches only the font to bold.
            this.stylWierszySkladnikiX = dg.Styles.Add("WierszeX", dg.Styles.Normal);
            this.stylWierszySkladnikiX.Font = new System.Drawing.Font(this.stylWierszySkladnikiX.Font, System.Drawing.FontStyle.Bold);

            // Przycisk wyboru osob
            this.bindingNavigator.Items.Add(new ToolStripSeparator());
            // Extra navigator button that opens the person-selection dialog for this list
            // (btnWyborOsob_Click).
            ToolStripButton btnWyboruOsob = new ToolStripButton("Wybór osób", Resources.Osoby_16);
            btnWyboruOsob.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            btnWyboruOsob.Click += new EventHandler(this.btnWyborOsob_Click);
            this.bindingNavigator.Items.Add(btnWyboruOsob);

            // Sets the default sort before any data is loaded, so the group-separator line starts
            // enabled.
            this.UstawDomyslnySort();

            // Called after the extra toolbar button and the sort are in place, as the
            // constructor's last step.
            this.infraFormExtender.ExtendForm();
        }

       
        #region Metody wewnętrzne

        /// <summary>
        /// Runs whenever the selected person changes. It returns at once until Load has set
        /// formaZaladowana, so the call at the end of Load is the first one that does any work.
        /// </summary>
        public override void ZmianaOsoby()
        {
            if (!this.formaZaladowana)
                return;

            base.ZmianaOsoby();

            // The selected person is cast to the list-selection row type. Any other row type would
            // throw here.
            DSKPLpWyborOsob.WyborOsobRow rowOsoba = (DSKPLpWyborOsob.WyborOsobRow)zf.WybranaOsoba;

            // The warning label and the Generate button are reset for every person, so the state
            // from the previously shown person does not carry over.
            this.umowaZakonczonaLabel.Visible = false;
            this.btnGeneruj.Enabled = true;
            if (rowOsoba != null)
            {
                this.txtKomorka.Text = rowOsoba.IsKomorkaNull() ? string.Empty : rowOsoba.Komorka;
                // Position text is the code, a space, then its name. It is empty only when the
                // code column is null.
                this.txtStanowisko.Text = rowOsoba.IsStanowPrNull() ? string.Empty : rowOsoba.StanowPr + " " + rowOsoba.NzStanowPr;
                this.txtEtat.Text = rowOsoba.IsEtatNull() ? string.Empty : rowOsoba.Etat;

                if (!rowOsoba.IsNrUmowyNull())
                {
                    // The contract type is the first character of TypUmowy. The panel resolves the
                    // contract from this identifier.
                    UmowaIdentyfikator id = new UmowaIdentyfikator(rowOsoba.NrEwid, rowOsoba.TypUmowy[0], rowOsoba.NrUmowy);
                    this.ucWarunkiUmowyPanel1.WybranaUmowaId = id;
                    // Components are reloaded here only when the person row carries a contract
                    // number. Without one, only the contract panel is cleared.
                    this.OdswiezSkladniki();
                }
                else
                {
                    this.ucWarunkiUmowyPanel1.WybranaUmowaId = null;
                }

                // Read after WybranaUmowaId is set, so it reflects the contract just chosen, or
                // the cleared one.
                KrotkieDaneUmowy umowa = this.ucWarunkiUmowyPanel1.WybranaUmowa;

                // The contract's end date is compared with the first day of the list's month. For
                // month 3, a contract ending on the last day of month 2 is earlier, so the warning
                // is shown and Generate is disabled. A contract ending on the 1st of month 3 is
                // not earlier.
                if (umowa.DataZakoncz != null && umowa.DataZakoncz.Value < new DateTime(this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value, 1))
                {
                    this.umowaZakonczonaLabel.Visible = true;
                    this.btnGeneruj.Enabled = false;
                }
            }
            else
            {
                this.txtKomorka.Text = string.Empty;
                this.txtStanowisko.Text = string.Empty;
                this.txtEtat.Text = string.Empty;
                this.ucWarunkiUmowyPanel1.WybranaUmowaId = null;
            }
        }

        /// <summary>
        /// Reloads the components while keeping the currently selected component selected, by
        /// passing its IdPozycjiLP.
        /// </summary>
        public override void ZmianaDanychOsoby()
        {
            DSKPLpOsobaEdycja.KPWyplatySkladnikiRow wiersz = this.WybranySkladnikWiersz;
            this.OdswiezSkladniki(wiersz == null ? null : (int?)wiersz.IdPozycjiLP);
        }

        /// <summary>
        /// Odwieża dane aktualnej osobowości
        /// </summary>
        private void OdswiezSkladniki(int? idPozycjiDoZaznaczenia = null)
        {
            // Returns without loading until Load has finished setting up the currency list.
            if (!this.formaZaladowana)
                return;

            // Re-entry guard. Refilling ds raises binding events whose handlers could call back
            // into this method, and those nested calls return here. The finally block clears the
            // flag.
            if (this.pobieranieDanych)
                return;
            this.pobieranieDanych = true;

            // If the caller gave no id, the current row's id is kept so the same component stays
            // selected after the refill.
            if (!idPozycjiDoZaznaczenia.HasValue)
            {
                DSKPLpOsobaEdycja.KPWyplatySkladnikiRow wiersz = this.WybranySkladnikWiersz;
                if (wiersz != null)
                {
                    idPozycjiDoZaznaczenia = wiersz.IdPozycjiLP;
                }
            }

            // Redrawing is switched off during the refill. The previous value is restored
            // afterwards rather than forced to true.
            bool redrawGrid = this.dg.Redraw;
            this.dg.Redraw = false;

            // Saves the grid's position, keyed by the IdPozycjiLP column, before ds is refilled.
            PozycjaSiatki idSkladnika = this.dg._DajPozycjeSiatki(ds.KPWyplatySkladniki.IdPozycjiLPColumn.ColumnName);
            try
            {
                DSKPLpWyborOsob.WyborOsobRow rowOsoba = (DSKPLpWyborOsob.WyborOsobRow)zf.WybranaOsoba;
                // This entry is used only to decide visibility below. A null result means the
                // person has no entry on this list.
                KPWyplatyOsoby wyplaty = KPWyplatyOsoby.DajObiekt(this.listaPlac.okresO, this.listaPlac.rejestrLP, this.listaPlac.rokObrach, this.listaPlac.mcObrach, this.listaPlac.nrListy, rowOsoba.NrEwid, rowOsoba.NrUmowy, rowOsoba.TypUmowy[0]);

                // Refills ds with the person's components and transfers. The currency flag passed
                // is 'W' when the payout currency is selected and 'B' otherwise.
                this.cntrl.DajDaneAktualizacjaPaskaListyPlac(this.listaPlac.rejestrLP.Value, new RokMiesiac(this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value), this.listaPlac.nrListy.Value, rowOsoba.NrEwid, rowOsoba.NrUmowy, rowOsoba.TypUmowy[0], this.WybranaWalutaKod, ds);

                // Row styles are applied after the refill, because the grid rows are rebuilt from
                // the new data.
                this.UstawStylWierszySkladnikowX();

                // The saved position is restored first. An explicit id, if one is given, then
                // moves the selection to that component and overrides it.
                this.dg._PrzywrocPozycjeSiatki(idSkladnika);

                if (idPozycjiDoZaznaczenia.HasValue)
                {
                    this.dg._UstawNaWierszu(ds.KPWyplatySkladniki.IdPozycjiLPColumn.ColumnName, idPozycjiDoZaznaczenia.Value.ToString());
                }

                // Totals are recomputed from the freshly loaded ds, not from the grid.
                this.WyliczSumy();

                // Four outcomes. With no entry and no permission, the message shows and both grid
                // and buttons hide. With no entry but permission, the message shows and the
                // buttons stay, so an entry can still be generated. With an entry and no
                // permission, both hide. With an entry and permission, the grid shows and the
                // message hides.
                if (wyplaty == null)
                {
                    // Nie ma osoby
                    // Sprawdzenie czy operator ma uprawnienia do edytowania osoby
                    if (!(this.cntrl.CzyOperatorUprawnionyDoOsoby(new RokMiesiac(this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value), rowOsoba.IsKomorkaNull() ? "" : rowOsoba.Komorka)))
                    {
                        this.lblKomunikat.Visible = true;
                        this.lblKomunikat.Text = "Brak uprawnień do osoby";
                        this.pnlSkladniki.Visible = false;
                        // Row 0 of tblSkladniki is percent-sized. A height of 0 collapses the grid
                        // row and leaves only the message row, and 100 restores it.
                        this.tblSkladniki.RowStyles[0].Height = 0;
                        this.pnlPrzyciski.Visible = false;
                    }
                    else
                    {
                        this.lblKomunikat.Visible = true;
                        this.lblKomunikat.Text = "Osoba nie wypstępuje na liście płac";
                        this.pnlSkladniki.Visible = false;
                        this.tblSkladniki.RowStyles[0].Height = 0;
                        this.pnlPrzyciski.Visible = true;
                    }

                }
                else
                {
                    // Sprawdzenie czy operator ma uprawnienia do edytowania osoby
                    if (!this.cntrl.CzyOperatorUprawnionyDoOsoby(wyplaty))
                    {
                        this.lblKomunikat.Visible = true;
                        this.lblKomunikat.Text = "Brak uprawnień do osoby";
                        this.pnlSkladniki.Visible = false;
                        this.tblSkladniki.RowStyles[0].Height = 0;
                        this.pnlPrzyciski.Visible = false;
                    }
                    else
                    {
                        this.lblKomunikat.Visible = false;
                        this.pnlSkladniki.Visible = true;
                        this.tblSkladniki.RowStyles[0].Height = 100;
                        this.pnlPrzyciski.Visible = true;
                    }
                }

                // Button states are computed while the guard is still set, so the CurrentChanged
                // handler cannot do it a second time mid-load.
                this.WlaczWylaczPrzyciski();
            }
            finally
            {
                // Runs even when the load throws, so the grid repaints again and later reloads are
                // not blocked by a flag left set.
                this.dg.Redraw = redrawGrid;
                this.pobieranieDanych = false;
            }

            // Binding events raised during the reload were ignored because of the guard. Calling
            // the handler once here updates the buttons and the operator/time display for the row
            // that ended up current.
            this.bds_CurrentChanged(this.bds, EventArgs.Empty);
        }

        /// <summary>
        /// Makes rows whose KodSkPl is X1N, X2G or X3P bold and resets every other row to the
        /// default style. It runs after each reload and after each user sort, because row positions
        /// change.
        /// </summary>
        private void UstawStylWierszySkladnikowX()
        {
            // Zmiana stylów
            for (Int32 i = this.dg.Rows.Fixed; i < this.dg.Rows.Count; i++)
            {
                Row row = this.dg.Rows[i];
                // Each grid row's DataSource is the DataRowView it is bound to, which the helper
                // converts to the typed row.
                DSKPLpOsobaEdycja.KPWyplatySkladnikiRow wiersz = this.DajWierszSkladnikaZBds(row.DataSource);
                // Each non-fixed row is expected to be bound. A grid row without a DataSource
                // would give null here.
                if (wiersz.KodSkPl == "X1N" || wiersz.KodSkPl == "X2G" || wiersz.KodSkPl == "X3P")
                {
                    row.Style = this.stylWierszySkladnikiX;
                }
                else
                {
                    row.Style = null;
                }
            }
        }

        private void UstawDomyslnySort()
        {
            // Rows with CustCzyPasek true come first (DESC), then by CustNrKluczaZal and KodSkPl.
            // dg_OwnerDrawCell draws its separator where that flag changes from true to false, and
            // bds_ListChanged checks that the sort string starts with this column.
            this.bds.Sort
                = this.ds.KPWyplatySkladniki.CustCzyPasekColumn.ColumnName + " DESC, "
                + this.ds.KPWyplatySkladniki.CustNrKluczaZalColumn.ColumnName + " ASC, "
                + this.ds.KPWyplatySkladniki.KodSkPlColumn.ColumnName + " ASC";

            // Re-enables the separator, which a user sort or a different sort string turns off.
            this.czyPokazacLiniePoZmianieGrupySkladnikow = true;
        }

        /// <summary>
        /// Oblicza wygenerowane sumy
        /// </summary>
        private void WyliczSumy()
        {
            // Two sets of sums are built. The Sql* columns are amounts in the shown currency, and
            // the Sql*Wyplaty columns are the same amounts in the payout currency. Null cells are
            // skipped, so they count as zero.
            decimal sumaBrutto = 0;
            decimal sumaPotracenia = 0;
            decimal sumaDodatki = 0;
            decimal sumaBruttoWyplaj = 0;
            decimal sumaPotraceniaWyplaj = 0;
            decimal sumaDodatkiWyplaj = 0;

            foreach (DSKPLpOsobaEdycja.KPWyplatySkladnikiRow r in this.ds.KPWyplatySkladniki)
            {
                if (!r.IsSqlBruttoNull())
                {
                    sumaBrutto += r.SqlBrutto;
                }
                if (!r.IsSqlPotraceniaNull())
                {
                    sumaPotracenia += r.SqlPotracenia;
                }
                if (!r.IsSqlDodatkiNull())
                {
                    sumaDodatki += r.SqlDodatki;
                }
                if (!r.IsSqlBruttoWyplatyNull())
                {
                    sumaBruttoWyplaj += r.SqlBruttoWyplaty;
                }
                if (!r.IsSqlPotraceniaWyplatyNull())
                {
                    sumaPotraceniaWyplaj += r.SqlPotraceniaWyplaty;
                }
                if (!r.IsSqlDodatkiWyplatyNull())
                {
                    sumaDodatkiWyplaj += r.SqlDodatkiWyplaty;
                }
            }
            // The combo's current item. Only its code is used below, as the suffix of the amount
            // to pay.
            KodOpis waluta = this.WybranaWaluta;
            // Net amount in the shown currency: gross plus additions minus deductions. For
            // example, 5000 + 200 − 1200 = 4000.
            decimal sumaDowyplaty = sumaBrutto + sumaDodatki - sumaPotracenia;


            this.txtRazemBrutto.Value = sumaBrutto;
            this.txtRazemPotracenia.Value = sumaPotracenia;
            this.txtRazemDodatki.Value = sumaDodatki;
            this.txtDoWyplaty.Value = sumaDowyplaty;
            // The quoted code becomes a literal suffix in the format, so 4000 shows as "4000.00"
            // followed by the selected currency's code.
            this.txtDoWyplaty.CustomFormat = "0.00 '" + waluta.Kod + "'";

            // Built from the payout-currency columns regardless of which currency the combo shows.
            decimal suma3P = (sumaBruttoWyplaj + sumaDodatkiWyplaj - sumaPotraceniaWyplaj);
            // Only transfers with a null or blank KodSkladnika are subtracted from the cash
            // amount. Transfers tied to a component code are left out.
            decimal sumaPrzelewow = this.ds.KPWyplatyPrzelewy.Where(p => p.IsKodSkladnikaNull() || String.IsNullOrWhiteSpace(p.KodSkladnika)).Select(p => p.Kwota).Sum();

            // Cash part = payout-currency net minus those transfers. For example, 4000 − 3500
            // leaves 500 in cash.
            decimal doGotowki = suma3P - sumaPrzelewow;

            // Cash is always labelled with the payout currency, while the amount to pay follows
            // the combo's selection.
            this.txtGotowka.CustomFormat = "0.00 '" + this.walutaWyplaty.Kod + "'";
            this.txtGotowka.Value = doGotowki;
        }

        /// <summary>
        /// Pobranie wybranej waluty
        /// </summary>
        private KodOpis WybranaWaluta
        {
            // Null when bdsWaluty has no current item, for example before Load assigns the list.
            get { return this.bdsWaluty.Current as KodOpis; }
        }

        /// <summary>
        /// Pobranie wybranej waluty
        /// </summary>
        private Char WybranaWalutaKod
        {
            get
            {
                // Reference comparison with the instance created in Load. It works because
                // bdsWaluty holds those same objects. When both currencies are equal, Load lists
                // only the payout one, so the result is always 'W'.
                if (this.WybranaWaluta == this.walutaWyplaty)
                {
                    return 'W';
                }
                return 'B';
            }
        }

        /// <summary>
        /// Dodanie odpowiedznich CellNoteManager
        /// </summary>
        private void DodajCellNoteManagery()
        {
            // Created after the form is shown. The grid's two column names, taken from the dataset
            // schema, are handed to the note manager, and empty notes are not shown.
            this.cnmOkresAbsencji = new CellNoteManager(this.dg, ds.KPWyplatySkladniki.CustOpisOkresAbsencjiColumn.ColumnName, ds.KPWyplatySkladniki.SqlInneColumn.ColumnName);
            this.cnmOkresAbsencji.PokazPusteNotatki = false;
        }

        #region Narzędzia do pobierania danych z BindingSource

        /// <summary>
        /// Returns null for null input. Any other object must be a DataRowView over a
        /// KPWyplatySkladnikiRow, or the cast throws.
        /// </summary>
        private DSKPLpOsobaEdycja.KPWyplatySkladnikiRow DajWierszSkladnikaZBds(Object obiekt)
        {
            DSKPLpOsobaEdycja.KPWyplatySkladnikiRow wiersz = null;

            if (obiekt != null)
            {
                wiersz = ((DSKPLpOsobaEdycja.KPWyplatySkladnikiRow)((DataRowView)(obiekt)).Row);
            }

            return wiersz;
        }

        private DSKPLpOsobaEdycja.KPWyplatySkladnikiRow WybranySkladnikWiersz
        {
            // The component under the binding source's current position, or null when nothing is
            // current.
            get { return this.DajWierszSkladnikaZBds(this.bds.Current); }
        }

        /// <summary>
        /// Row after the current one, clamped to the last row. On the last row it returns the
        /// current row itself, which btnUsun_Click uses to tell that there is no next row.
        /// </summary>
        private DSKPLpOsobaEdycja.KPWyplatySkladnikiRow NastepnySkladnikWiersz
        {
            get
            {
                DSKPLpOsobaEdycja.KPWyplatySkladnikiRow wiersz = null;
                if (this.bds.Position >= 0 && this.bds.Count > 0)
                {
                    // For example, with 5 rows and position 4, Min(4, 5) = 4 gives the same row.
                    // With position 2, it gives row 3.
                    int position = Math.Min(this.bds.Count - 1, this.bds.Position + 1);
                    wiersz = ((DSKPLpOsobaEdycja.KPWyplatySkladnikiRow)((DataRowView)(this.bds[position])).Row);
                }

                return wiersz;
            }
        }

        /// <summary>
        /// Row before the current one. Returns null when the current row is the first (position 0),
        /// and also when the list is empty.
        /// </summary>
        private DSKPLpOsobaEdycja.KPWyplatySkladnikiRow PoprzedniSkladnikWiersz
        {
            get
            {
                DSKPLpOsobaEdycja.KPWyplatySkladnikiRow wiersz = null;
                if (this.bds.Position >= 1 && this.bds.Count > 0)
                {
                    int position = Math.Max(0, this.bds.Position - 1);
                    wiersz = ((DSKPLpOsobaEdycja.KPWyplatySkladnikiRow)((DataRowView)(this.bds[position])).Row);
                }

                return wiersz;
            }
        }

        #endregion Narzędzia do pobierania danych z BindingSource

        /// <summary>
        /// Derives every button's enabled state from list number, closure, selection, row count,
        /// contract end and the highest stage reached on the list.
        /// </summary>
        private void WlaczWylaczPrzyciski()
        {
            // List number 0 disables New, Delete, Clear, Calculate and Print. It does not affect
            // Change, Move or Generate.
            bool czyListaZerowa = this.listaPlac.nrListy.Value == 0;
            bool wybranyJestSkladnik = this.WybranySkladnikWiersz != null;
            bool sSklPropSklaniki = this.ds.KPWyplatySkladniki.Count > 0;
            bool czyListaPlacZamknieta = this.listaPlac.dataZamkniecia.HasValue;
            KrotkieDaneUmowy umowa = this.ucWarunkiUmowyPanel1.WybranaUmowa;
            // Same end-of-contract test as in ZmianaOsoby, but it also guards against a null
            // contract.
            bool czyUmowaZakonczona = umowa != null && umowa.DataZakoncz != null && umowa.DataZakoncz.Value < new DateTime(this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value, 1);

            // The controller returns the stage as text. TryParse leaves maxEtap at 0 for null or
            // non-numeric text, so the stage condition then passes.
            String maxEtapTekst = cntrl.DajMaksymalnyEtapKPWyplatyOsoby(this.listaPlac.rejestrLP.Value, new RokMiesiac(this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value), listaPlac.nrListy.Value);
            int maxEtap = 0;
            int.TryParse(maxEtapTekst, out maxEtap);

            // Editing actions require an open list and maxEtap below 41. For example, "40" keeps
            // them enabled and "41" disables them.
            this.btnNowy.Enabled = !czyListaZerowa && !czyListaPlacZamknieta && maxEtap < 41;
            this.btnZmien.Enabled = wybranyJestSkladnik && !czyListaPlacZamknieta && maxEtap < 41;
            this.btnUsun.Enabled = !czyListaZerowa && wybranyJestSkladnik && !czyListaPlacZamknieta && maxEtap < 41;
            this.btnWyczysc.Enabled = !czyListaZerowa && sSklPropSklaniki && !czyListaPlacZamknieta && maxEtap < 41;
            this.btnOblicz.Enabled = !czyListaZerowa && !czyListaPlacZamknieta && maxEtap < 41;
            this.btnPrzeniesK.Enabled = sSklPropSklaniki && !czyListaPlacZamknieta && maxEtap < 41;
            // Print does not depend on closure or stage, only on a non-zero list that has at least
            // one component.
            this.btnDrukuj.Enabled = !czyListaZerowa && sSklPropSklaniki;
            // Generate depends only on the list being open and the contract not having ended
            // before the list's month.
            this.btnGeneruj.Enabled = !czyListaPlacZamknieta && !czyUmowaZakonczona;
        }

        #endregion Metody wewnętrzne

        #region Event Handlers

        /// <summary>
        /// formaZaladowana is cleared first, so the currency binding events raised below return
        /// from OdswiezSkladniki without loading.
        /// </summary>
        private void FrmKPLpOsobaEdycja_Load(object sender, EventArgs e)
        {
            this.formaZaladowana = false;
            // Appends year/month/number to the title. The month is padded by {1:00}, so month 3
            // shows as "03".
            this.Text = this.Text + String.Format(" - lista płac {0}/{1:00}/{2}", this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value, this.listaPlac.nrListy.Value);

            // The balance currency is looked up for the list's period, and the payout currency
            // comes from the list itself.
            String waluta_bilansowa = XFirmaCechy.DajWaluteBilansowa(this.listaPlac.okresO.Value);
            String waluta_wyplaty = this.listaPlac.syWaluty;

            this.walutaWyplaty = new KodOpis(waluta_wyplaty, "Wypłaty - " + waluta_wyplaty);
            this.walutaBilansowa = new KodOpis(waluta_bilansowa, "Bilansowa - " + waluta_bilansowa);

            KodOpis[] waluty;
            // Plain string comparison of the codes. When they differ, both are offered with payout
            // first. When equal, only payout is offered and the combo is locked.
            if (waluta_bilansowa != waluta_wyplaty)
            {
                waluty = new KodOpis[] { this.walutaWyplaty, this.walutaBilansowa };
            }
            else
            {
                waluty = new KodOpis[] { this.walutaWyplaty };
                this.cmbWaluta.Enabled = false;
            }

            // New KodOpis instances are created on every Load. WybranaWalutaKod compares against
            // these exact objects.
            this.bdsWaluty.DataSource = new ObjectBindingList<KodOpis>(waluty);
            this.cmbWaluta.SelectedIndex = 0;
            // From here on, bdsWaluty_CurrentChanged and ZmianaOsoby actually reload data.
            this.formaZaladowana = true;



            // First real load for the person already selected in the context.
            this.ZmianaOsoby();
        }

        private void FrmKPLpOsobaEdycja_Shown(object sender, EventArgs e)
        {
            // Note managers are attached after the form is shown, not in Load.
            this.DodajCellNoteManagery();
        }


        protected override void infraWordExcelToolStrip_RefreshClick(EventArgs args, object sender)
        {
            // Refresh restores the default sort first, which also turns the group separator back
            // on.
            this.UstawDomyslnySort();

            base.infraWordExcelToolStrip_RefreshClick(args, sender);
        }

        private void bdsWaluty_CurrentChanged(object sender, EventArgs e)
        {
            // A currency change reloads so that ds holds amounts in the newly selected currency.
            this.OdswiezSkladniki();
        }

        private void bds_CurrentChanged(object sender, EventArgs e)
        {
            // Ignored during OdswiezSkladniki. That method calls this handler itself once the load
            // finishes.
            if (!this.pobieranieDanych)
            {
                this.WlaczWylaczPrzyciski();
                DSKPLpOsobaEdycja.KPWyplatySkladnikiRow wiersz = this.WybranySkladnikWiersz;
                if (wiersz != null)
                {
                    // Shows who last changed the selected component and when.
                    this.PokazOperDataCzas(wiersz.Oper, wiersz.DataCzas);
                }
                else
                {
                    this.PokazOperDataCzasBrak();
                }
            }
        }

        private void btnWyborOsob_Click(object sender, System.EventArgs e)
        {
            // Selection dialog scoped to this list. The dialog is disposed when the using block
            // ends, whatever the result.
            using (FrmKPLpWyborOsob frmWyboruOsob = new FrmKPLpWyborOsob(this.upr, this.cntrl, this.listaPlac))
            {
                DialogResult wynik = frmWyboruOsob.ShowDialog(this);
                if (wynik == DialogResult.OK)
                {
                    // Only OK replaces the selected-person list. Cancel leaves the current
                    // selection untouched.
                    this.zf.ListaWybranychOsob = frmWyboruOsob.WybraneOsobyKontekst.ListaWybranychOsob;
                }
            }
        }

        private void btnNowy_Click(object sender, EventArgs e)
        {
            var rok_mc = new RokMiesiac(this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value);
            DSKPLpWyborOsob.WyborOsobRow rowOsoba = (DSKPLpWyborOsob.WyborOsobRow)zf.WybranaOsoba;
            try
            {
                // Cost assignment found for the contract as of the last day of the list's month.
                // When present, it prefills the new component's account fields.
                KPKUPiCStKosz nk = KPKUPiCStKosz.DajObiektNajstarszyDoDaty(rowOsoba.NrEwid, rowOsoba.TypUmowy[0], rowOsoba.NrUmowy, rok_mc.KoniecMiesiaca);

                // The editor receives the list and the person row, and it starts without a
                // component because a new one is being entered.
                FrmKPLpOsobaEdycjaDM frmEdycji = new FrmKPLpOsobaEdycjaDM(this.upr, this.cntrl, this.listaPlac, (DSKPLpWyborOsob.WyborOsobRow)zf.WybranaOsoba);
                frmEdycji.WprowadzonaKomorka = rowOsoba.IsKomorkaNull() ? string.Empty : rowOsoba.Komorka;

                if (nk != null)
                {
                    frmEdycji.WprowadzoneKonto = nk.kontoKosztow;
                    frmEdycji.WprowadzoneSyStan = nk.syStan;
                    frmEdycji.WprowadzoneZlecenie = nk.syZlec;
                    frmEdycji.WprowadzonyZaklad = nk.syZak;
                }

                DialogResult wynik = frmEdycji.ShowDialog(this);

                if (wynik == DialogResult.OK)
                {
                    // On OK, the controller writes the new component with the account fields from
                    // the dialog. The reload then selects the new component by its id.
                    this.cntrl.DopiszNowySkladnikWprowadzony(frmEdycji.WprowadzonySkladnikListyPlac, frmEdycji.WprowadzonyZaklad, frmEdycji.WprowadzoneSyStan, frmEdycji.WprowadzoneKonto, frmEdycji.WprowadzoneZlecenie);
                    this.OdswiezSkladniki(frmEdycji.WprowadzonySkladnikListyPlac.idPozycjiLP.Value);
                }
                frmEdycji.Dispose();
            }
            catch (Exception ex)
            {
                // Any failure in lookup, dialog or write ends here with one error message, and no
                // reload is done.
                OknaDialogowe.ErrorSzablon("Wystąpił błąd w funkcji dopisywania składnika płac", "Błąd", ex);
            }
        }

        private void btnZmien_Click(object sender, EventArgs e)
        {
            // Only the grid row's key fields are used. The full component is read fresh from the
            // database below.
            DSKPLpOsobaEdycja.KPWyplatySkladnikiRow wiersz = this.WybranySkladnikWiersz;
            if (wiersz == null)
            {
                OknaDialogowe.AsteriskSzablon("Nie wybrano pozycji", "Zmiana danych");
                return;
            }

            try
            {
                // Key: period, first character of the register, year, month, list number and
                // position id.
                KPWyplatySkladniki skladnik = KPWyplatySkladniki.DajObiekt((Int32)wiersz.OkresO, wiersz.RejestrLP[0], (Int32)wiersz.RokObrach, (Int32)wiersz.McObrach, (Int32)wiersz.NrListy, wiersz.IdPozycjiLP);

                RokMiesiac rok_mc = new RokMiesiac(this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value);

                DSKPLpWyborOsob.WyborOsobRow rowOsoba = (DSKPLpWyborOsob.WyborOsobRow)zf.WybranaOsoba;
                FrmKPLpOsobaEdycjaDM frmEdycji = new FrmKPLpOsobaEdycjaDM(this.upr, this.cntrl, this.listaPlac, rowOsoba);

                // Pobranie informacji o indeksie kosztów.
                XIndeksKosztow ik = Infra.XInfra.XIndeksKosztow.DajObiekt(skladnik.indeksK);

                // Prefills the account fields from the component's own cost index, when that index
                // exists.
                if (ik != null)
                {
                    frmEdycji.WprowadzoneKonto = ik.kontoKosztow;
                    frmEdycji.WprowadzoneSyStan = ik.syStan;
                    frmEdycji.WprowadzoneZlecenie = ik.syZlec;
                    frmEdycji.WprowadzonyZaklad = ik.syZak;
                }

                frmEdycji.WprowadzonaKomorka = rowOsoba.IsKomorkaNull() ? string.Empty : rowOsoba.Komorka;

                // Handing the existing component to the dialog puts it in change mode, as opposed
                // to btnNowy_Click.
                frmEdycji.WprowadzonySkladnikListyPlac = skladnik;

                DialogResult wynik = frmEdycji.ShowDialog(this);

                if (wynik == DialogResult.OK)
                {
                    // The dialog's possibly edited component and account fields are written back
                    // through the controller.
                    this.cntrl.ZmienSkladnikWprowadzony(frmEdycji.WprowadzonySkladnikListyPlac, frmEdycji.WprowadzonyZaklad, frmEdycji.WprowadzoneSyStan, frmEdycji.WprowadzoneKonto, frmEdycji.WprowadzoneZlecenie);

                    // After an X3P component changes, the transfers are recalculated exactly as
                    // the Calculate menu's second command (action 1) would do.
                    if (skladnik.kodSkPl == "X3P")
                        this.btnOblicz_CommandClick(null, new DropDownClickEventArgs(1));

                    // Reload and reselect the edited component by its id.
                    this.OdswiezSkladniki(frmEdycji.WprowadzonySkladnikListyPlac.idPozycjiLP.Value);
                }
                frmEdycji.Dispose();
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Wystąpił błąd w funkcji zmiany składnika płac", "Błąd", ex);
            }
        }

        private void btnUsun_Click(object sender, System.EventArgs e)
        {
            DSKPLpOsobaEdycja.KPWyplatySkladnikiRow wiersz = this.WybranySkladnikWiersz;
            if (wiersz == null)
            {
                OknaDialogowe.AsteriskSzablon("Nie wybrano składnika", "Usuwanie danych", this);
                return;
            }

            // The component is read from the database by the grid row's key to get its code, value
            // and list fields.
            KPWyplatySkladniki skladnik = KPWyplatySkladniki.DajObiekt((Int32)wiersz.OkresO, wiersz.RejestrLP[0], (Int32)wiersz.RokObrach, (Int32)wiersz.McObrach, (Int32)wiersz.NrListy, wiersz.IdPozycjiLP);

            DialogResult wynikUsuwania;
            // For X2G, confirming does not delete. The branch below recomputes the value through
            // AktualizujSkladnikX2GOsoby.
            if (String.Equals(skladnik.kodSkPl, "X2G"))
            {
                wynikUsuwania = MessageBox.Show("Usunięcie składnika X2G spowoduje wyliczenie jego wartości na nowo. Wykonać?", "Usuwanie składnika", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else
            {
                // X3P deletion is refused when any transfer on the whole list has been admitted,
                // not only this person's.
                if (String.Equals(skladnik.kodSkPl, "X3P"))
                {
                    RokMiesiac rok_mc = new RokMiesiac(skladnik.rokObrach.Value, skladnik.mcObrach.Value);

                    Int32 liczbePrzelewow, liczbeDopuszczPrzelewow, liczbaBledowImport;
                    KPWyplatyPrzelewy.DajInformacjeOPrzelewachDlaListy(skladnik.okresO.Value, skladnik.rejestrLP.Value, rok_mc, skladnik.nrListy.Value, out liczbePrzelewow, out liczbeDopuszczPrzelewow, out liczbaBledowImport);

                    if (liczbeDopuszczPrzelewow > 0)
                    {
                        MessageBox.Show("Nie można usunąć składnika, gdyż przelew został dopuszczony do HB", "Usuwanie składnika", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // The format shows at least two and at most four decimals. For example, 1234.5
                // gives "1234.50" and 12.34567 gives "12.3457".
                wynikUsuwania = MessageBox.Show("Czy usunąć składnik " + skladnik.kodSkPl + " o wartości: " + skladnik.wartoscLP.Value.ToString("###########0.00##") + "?", "Usuwanie składnika", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }

            // Nothing happens on No.
            if (wynikUsuwania == DialogResult.Yes)
            {
                // Wybranie wiersza "wyżej"/"poniżej" do którego wrócimy po wykonaniu usuwania.
                DSKPLpOsobaEdycja.KPWyplatySkladnikiRow wierszDoZaznaczenia = this.NastepnySkladnikWiersz;
                // Picks the row to select after deletion. With rows A, B, C, deleting C selects B,
                // deleting A selects B, and deleting the only row selects nothing.
                if (wierszDoZaznaczenia == wiersz) wierszDoZaznaczenia = this.PoprzedniSkladnikWiersz;
                if (wierszDoZaznaczenia == wiersz) wierszDoZaznaczenia = null;

                // The id is captured before deleting, because the row objects are rebuilt by the
                // reload.
                int? idSkladnikaDoZaznaczenia = wierszDoZaznaczenia == null ? null : (int?)wierszDoZaznaczenia.IdPozycjiLP;

                try
                {
                    if (String.Equals(skladnik.kodSkPl, "X2G"))
                    {
                        // X2G path recomputes the component for the person instead of removing it.
                        this.cntrl.AktualizujSkladnikX2GOsoby(skladnik.okresO.Value, skladnik.rejestrLP.Value, new RokMiesiac(skladnik.rokObrach.Value, skladnik.mcObrach.Value), skladnik.nrListy.Value, skladnik.nrEwid.Value, skladnik.nrUmowy);
                    }
                    else
                    {
                        this.cntrl.KPWyplatyUsunSkl(skladnik);
                    }
                    // Reload and select the neighbour chosen above, or keep the current position
                    // when it is null.
                    this.OdswiezSkladniki(idSkladnikaDoZaznaczenia);
                }
                catch (Exception ex)
                {
                    OknaDialogowe.UsuniecieNiePowiodloSie(this, ex);
                }
            }
        }

        private void btnWyczysc_Click(object sender, EventArgs e)
        {
            // One confirmation covers removal of every component of the person's entry on this
            // list.
            DialogResult zapytanie = MessageBox.Show("Czy usunąć wszystkie składniki wypłaty?", "Czyszczenie składników", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (zapytanie == DialogResult.Yes)
            {
                try
                {
                    DSKPLpWyborOsob.WyborOsobRow rowOsoba = (DSKPLpWyborOsob.WyborOsobRow)zf.WybranaOsoba;
                    KPWyplatyOsoby wyplatyOsoby = KPWyplatyOsoby.DajObiekt(this.listaPlac.okresO, this.listaPlac.rejestrLP, this.listaPlac.rokObrach, this.listaPlac.mcObrach, this.listaPlac.nrListy, rowOsoba.NrEwid, rowOsoba.NrUmowy, rowOsoba.TypUmowy[0]);
                    // Only for register 'C': each component whose symbDokPlac is "UCR" has its
                    // source document loaded and passed to ZListy before the components are
                    // removed.
                    if (wyplatyOsoby.rejestrLP.Value == 'C')
                    {
                        var cntrlZalUm = new CntrlKPZATR_UC_UMOWA(this.upr);
                        // The person's component rows are read straight from the database for this
                        // entry's full key, not from ds.
                        DataTable dt = KPWyplatySkladniki.DajWierszeOkresRejestrRokMiesNrEwidNrListyTypUmowyNrUmowu(wyplatyOsoby.okresO.Value, wyplatyOsoby.rejestrLP.Value, wyplatyOsoby.rokObrach.Value, wyplatyOsoby.mcObrach.Value, wyplatyOsoby.nrEwid.Value, wyplatyOsoby.nrListy.Value, wyplatyOsoby.typUmowy.Value, wyplatyOsoby.nrUmowyWyplaty);
                        foreach (DataRow row in dt.Rows)
                        {
                            KPWyplatySkladniki skladnik = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(row);
                            if (skladnik.symbDokPlac == "UCR")
                            {
                                KPUCRachunki ucr = KPUCRachunki.DajObiekt(rowOsoba.NrEwid, rowOsoba.TypUmowy[0], rowOsoba.NrUmowy, skladnik.nrDokumZrodlo);
                                cntrlZalUm.ZListy(ucr);
                            }
                        }
                    }
                    
                    if (wyplatyOsoby != null)
                    {
                        // Removes all of the entry's components through the controller and
                        // reloads.
                        this.cntrl.KPWyplatyUsunWszystkieSkl(wyplatyOsoby);
                        this.OdswiezSkladniki();
                    }
                }
                catch (Exception ex)
                {
                    OknaDialogowe.UsuniecieNiePowiodloSie(this, ex);
                }
            }
        }

        private void btnOblicz_CommandClick(object sender, DropDownClickEventArgs args)
        {
            // Action is the index of the chosen drop-down command: 0 is the first entry (calculate
            // payout) and 1 the second (calculate transfers). btnZmien_Click also calls action 1
            // directly.
            switch (args.Akcja)
            {
                case 0: // oblicz wypłatę
                    {
                        // Indeterminate progress dialog without cancel. It runs Logika and reports
                        // an exception as DialogResult.Abort with the error in Blad.
                        RaportPostepuDialog frmOblicz = new RaportPostepuDialog();
                        frmOblicz.InformacjaFormat = "Obliczanie wypłat (wykonano kroków: {1} z {2})";
                        frmOblicz.Text = "Obliczanie wypłat";
                        frmOblicz.InformacjaPoczatkowa = "Obliczanie wypłat, proszę czekać...";
                        frmOblicz.MoznaAnulowac = false;
                        frmOblicz.StylPaskaPostepu = ProgressBarStyle.Marquee;

                        // The steps inside the lambda run in order: reread the list, get the rate
                        // date, ask about the annual settlement, add the person entry, calculate
                        // from step "20", then add the settlement only if confirmed.
                        frmOblicz.Logika = reporter =>
                        {
                            bool czy_doda_rr = false;
                            // The list is reread so the payout currency used for the exchange-rate
                            // lookup is the one currently stored.
                            KPWyplatyRejestr aktualna_lista = KPWyplatyRejestr.DajObiekt(new Int32?(this.listaPlac.okresO.Value), new Char?(this.listaPlac.rejestrLP.Value), new Int32?(this.listaPlac.rokObrach.Value), new Int32?(this.listaPlac.mcObrach.Value), new Int32?((Int32)this.listaPlac.nrListy.Value));
                            KPWyplatyKursyWalut kursWaluty = KPWyplatyKursyWalut.DajObiekt(new Int32?(this.listaPlac.okresO.Value), new Char?(this.listaPlac.rejestrLP.Value), new Int32?(this.listaPlac.rokObrach.Value), new Int32?(this.listaPlac.mcObrach.Value), new Int32?(this.listaPlac.nrListy.Value), aktualna_lista.syWaluty);

                            DateTime? dataKursu = null;
                            // When no rate record exists for the list and currency, dataKursu
                            // stays null and is passed as null.
                            if (kursWaluty != null)
                                dataKursu = kursWaluty.dataKursu;

                            // Checks for remaining annual tax settlement amounts, and the question
                            // below is asked only if some exist.
                            czy_doda_rr = this.cntrl.KPLP_Sprawdz_RR(this.listaPlac.okresO.Value, this.listaPlac.rejestrLP.Value, this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value, this.listaPlac.nrListy.Value, this.ucWarunkiUmowyPanel1.WybranaUmowa.NrEwid);

                            if (czy_doda_rr)
                                czy_doda_rr = System.Windows.Forms.MessageBox.Show("Występują kwoty rocznego rozliczenia podatku pozostałe do pobrania lub wypłaty. Czy chcesz je uwzględnić w tej liście płac?"
                                                                                                                ,"Zdecyduj:",MessageBoxButtons.YesNo) == DialogResult.Yes;

                            // Adds the person's entry on the list before calculating, with the
                            // contract's type, number and PodstDodat from the contract panel.
                            cntrl.KPWyplaty_Osoby_Dopisz(aktualna_lista.rejestrLP.Value, aktualna_lista.okresO.Value, aktualna_lista.rokObrach.Value, aktualna_lista.mcObrach.Value, aktualna_lista.nrListy.Value, this.ucWarunkiUmowyPanel1.WybranaUmowa.NrEwid, this.ucWarunkiUmowyPanel1.WybranaUmowa.TypUmowy, this.ucWarunkiUmowyPanel1.WybranaUmowa.NrUmowy, this.ucWarunkiUmowyPanel1.WybranaUmowa.PodstDodat, "");

                            bool czy_wykonac_krok_20 = true;
                            // Calculation for this one contract, starting from step "20". The flag
                            // is passed by ref, so the controller can change it, but it is not
                            // read afterwards here.
                            cntrl.KPLPOblicz_NrEwid(this.listaPlac.okresO.Value, this.listaPlac.rejestrLP.Value, this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value, this.listaPlac.nrListy.Value, this.ucWarunkiUmowyPanel1.WybranaUmowa.NrEwid, 
                                this.ucWarunkiUmowyPanel1.WybranaUmowa.TypUmowy, this.ucWarunkiUmowyPanel1.WybranaUmowa.NrUmowy, "20", dataKursu, this.ucWarunkiUmowyPanel1.WybranaUmowa.PodstDodat, ref czy_wykonac_krok_20);

                            if (czy_doda_rr)
                                cntrl.KPLPGeneruj_RR(this.listaPlac.okresO.Value, this.listaPlac.rejestrLP.Value, this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value, this.listaPlac.nrListy.Value, "20", this.ucWarunkiUmowyPanel1.WybranaUmowa.NrEwid);

                            return null;
                        };

                        // Error records for this list and this operator's login are counted before
                        // and after the run. Any change, such as 3 before and 5 after, triggers
                        // the warning and the report.
                        Int32 error_count_pred = KPWyplatyRaport.DajLiczbeZapisowOBledachListyIOperatora(this.listaPlac.rejestrLP.Value, this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value, this.listaPlac.nrListy.Value, this.upr.Login);
                        DialogResult dlgresult = frmOblicz.ShowDialog(this);
                        Int32 error_count_po = KPWyplatyRaport.DajLiczbeZapisowOBledachListyIOperatora(this.listaPlac.rejestrLP.Value, this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value, this.listaPlac.nrListy.Value, this.upr.Login);

                        // Abort means Logika threw, and Blad carries the exception that is shown.
                        // Otherwise the result is reloaded and the error counts compared.
                        if (dlgresult == DialogResult.Abort)
                        {
                            OknaDialogowe.ErrorSzablon("Wystąpił bład podczas obliczania wypłat.", "Obliczanie wypłat", frmOblicz.Blad);
                        }
                        else
                        {
                            this.OdswiezSkladniki();
                            if (error_count_pred != error_count_po)
                            {
                                MessageBox.Show("Wystąpiły błędy, sprawdź raport.", "Uwaga", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                FrmKPWyplatyRaport raport = new FrmKPWyplatyRaport(this.upr, this.cntrl, this.listaPlac.rejestrLP.Value, new RokMiesiac(this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value), this.listaPlac.nrListy.Value);
                                raport.ShowDialog(this);
                                raport.Dispose();
                            }
                        }
                        frmOblicz.Dispose();
                    }
                    break;
                case 1: // oblicz przelewy
                    {
                        // Transfer calculation for the contract. The controller returns a bool,
                        // and the view is reloaded only when it is true.
                        if (this.cntrl.KPLP_Etap40(this.listaPlac.okresO.Value, this.listaPlac.rejestrLP.Value, 
                            new RokMiesiac(this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value), this.listaPlac.nrListy.Value, 
                            this.ucWarunkiUmowyPanel1.WybranaUmowa.NrEwid, this.ucWarunkiUmowyPanel1.WybranaUmowa.TypUmowy,
                            this.ucWarunkiUmowyPanel1.WybranaUmowa.NrUmowy, this.ucWarunkiUmowyPanel1.WybranaUmowa.PodstDodat))
                            
                            this.OdswiezSkladniki();
                    }
                    break;

                default:
                    break;
            }

        }

        private void btnDrukuj_Click(object sender, EventArgs e)
        {
            DSKPLpWyborOsob.WyborOsobRow rowOsoba = (DSKPLpWyborOsob.WyborOsobRow)zf.WybranaOsoba;
            // The person's entry on this list is read fresh and handed to the single-person
            // payslip report.
            KPWyplatyOsoby listaPlacOsoby = KPWyplatyOsoby.DajObiekt(this.listaPlac.okresO, this.listaPlac.rejestrLP, this.listaPlac.rokObrach, this.listaPlac.mcObrach, this.listaPlac.nrListy, rowOsoba.NrEwid, rowOsoba.NrUmowy, rowOsoba.TypUmowy[0]);
            RptPasekJednejOsoby rptPasek = new RptPasekJednejOsoby(this.upr, this.cntrl);
            rptPasek.PokazRaport(listaPlacOsoby, this);
        }

        private void btnGeneruj_Click(object sender, EventArgs e)
        {
            String wzorzecDoUzycia = "";
            // The pattern dialog starts with the list's own pattern. If the user does not press
            // OK, the chosen pattern stays empty.
            using (FrmPodajWzorzecLP frmZapytania = new FrmPodajWzorzecLP(this.listaPlac.rejestrLP.Value, this.listaPlac.wzorzec))
            {
                DialogResult wynik = frmZapytania.ShowDialog(this);
                if (wynik == DialogResult.OK)
                {
                    wzorzecDoUzycia = frmZapytania.wybranyWzorzec;
                }
            }

            // An empty pattern covers both a cancelled dialog and an OK without a choice.
            if (wzorzecDoUzycia.Length == 0)
            {
                OknaDialogowe.AsteriskSzablon("Nie został wybrany żaden wzorzec");
                return;
            }

            // Pobranie osoby aktualnej
            DSKPLpWyborOsob.WyborOsobRow rowOsoba = (DSKPLpWyborOsob.WyborOsobRow)zf.WybranaOsoba;
            // Looks up the person's entry on the list. If there is none, it is created and then
            // read again, so dt holds the row for the generation loop.
            System.Data.DataTable dt = KPWyplatyOsoby.DajWierszeRejestrRokMcNrEwidNrUmowyNrListy(this.listaPlac.rejestrLP, this.listaPlac.rokObrach, this.listaPlac.mcObrach, zf.WybranaOsoba.NrEwid, rowOsoba.NrUmowy, this.listaPlac.nrListy.Value);
            if (dt == null || dt.Rows.Count == 0)
            {
                // Tworzenie wierszu osoby w tabeli KPWyplatyOsoby
                cntrl.KPWyplaty_Osoby_Dopisz(this.listaPlac.rejestrLP.Value, this.listaPlac.okresO.Value, this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value, this.listaPlac.nrListy.Value, zf.WybranaOsoba.NrEwid, 
                    rowOsoba.TypUmowy[0], rowOsoba.NrUmowy, rowOsoba.PodstDodat[0], "");
                dt = KPWyplatyOsoby.DajWierszeRejestrRokMcNrEwidNrUmowyNrListy(this.listaPlac.rejestrLP, this.listaPlac.rokObrach, this.listaPlac.mcObrach, zf.WybranaOsoba.NrEwid, rowOsoba.NrUmowy, this.listaPlac.nrListy.Value);
            }

            // Month bounds: the first day, and the last day computed as first plus one month minus
            // one day. For example, month 2 of a leap year ends on the 29th.
            DateTime poczatekMiesiaca = new DateTime(this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value, 1);
            DateTime koniecMiesiaca = poczatekMiesiaca.AddMonths(1).AddDays(-1);

            // Same before/after error-count comparison as in calculation, scoped to the list and
            // this operator's login.
            int liczbaBlednychZapisow = Infra.KP.Dziedzinowa.KPWyplatyRaport.DajLiczbeZapisowOBledachListyIOperatora(listaPlac.rejestrLP.Value, listaPlac.rokObrach.Value, listaPlac.mcObrach.Value, listaPlac.nrListy.Value, upr.Login);

            // Runs the generation loop over the entry rows in dt with the chosen pattern, for the
            // list's month bounds.
            this.cntrl.KPLPEtap10Petla(dt, poczatekMiesiaca, koniecMiesiaca, wzorzecDoUzycia.ToString(), this.listaPlac.rejestrLP.Value, this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value, this.listaPlac.nrListy.Value, this.listaPlac.okresO.Value, this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value, this.ucWarunkiUmowyPanel1.WybranaUmowa.PodstDodat);

            int liczbaBlednychZapisow2 = Infra.KP.Dziedzinowa.KPWyplatyRaport.DajLiczbeZapisowOBledachListyIOperatora(listaPlac.rejestrLP.Value, listaPlac.rokObrach.Value, listaPlac.mcObrach.Value, listaPlac.nrListy.Value, upr.Login);

            // Reload happens before the error check, so the grid already shows the generated
            // components when the report opens.
            this.OdswiezSkladniki();

            if (liczbaBlednychZapisow != liczbaBlednychZapisow2)
            {
                MessageBox.Show("Wystąpiły błędy, sprawdź raport.", "Uwaga", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                FrmKPWyplatyRaport raport = new FrmKPWyplatyRaport(this.upr, this.cntrl, this.listaPlac.rejestrLP.Value, new RokMiesiac(this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value), this.listaPlac.nrListy.Value);
                raport.ShowDialog(this);
                raport.Dispose();
            }
        }

        private void btnPrzeniesK_CommandClick(object sender, DropDownClickEventArgs args)
        {
            // true moves all of the person's components, false only the selected one. Unknown
            // actions fall back to the single component.
            bool lista = false;

            switch (args.Akcja)
            {
                case 0: // wszystkie składniki
                    lista = true;
                    break;
                case 1: // bieżący składnik
                    lista = false;
                    break;
                default:
                    lista = false;
                    break;
            }

            var osobaEdytowana = (DSKPLpWyborOsob.WyborOsobRow)zf.WybranaOsoba;
            var listaPlacOsoby = KPWyplatyOsoby.DajObiekt(this.listaPlac.okresO, this.listaPlac.rejestrLP, this.listaPlac.rokObrach, this.listaPlac.mcObrach, this.listaPlac.nrListy, osobaEdytowana.NrEwid, osobaEdytowana.NrUmowy, osobaEdytowana.TypUmowy[0]);
            KPWyplatySkladniki wybranySkladnik = null;

            // If the person has an X3P component and any transfer on the list has been admitted,
            // the move is refused for both modes.
            if (KPWyplatySkladniki.CzyIstnieje(listaPlacOsoby.okresO.Value, listaPlacOsoby.rejestrLP.Value, listaPlacOsoby.rokObrach.Value, listaPlacOsoby.mcObrach.Value, listaPlacOsoby.nrListy.Value, listaPlacOsoby.nrEwid.Value, listaPlacOsoby.nrUmowyWyplaty, "X3P"))
            {
                Int32 liczbePrzelewow, liczbeDopuszczPrzelewow, liczbaBledowImport;
                KPWyplatyPrzelewy.DajInformacjeOPrzelewachDlaListy(listaPlacOsoby.okresO.Value, listaPlacOsoby.rejestrLP.Value, new RokMiesiac(listaPlacOsoby.rokObrach.Value, listaPlacOsoby.mcObrach.Value), listaPlacOsoby.nrListy.Value, out liczbePrzelewow, out liczbeDopuszczPrzelewow, out liczbaBledowImport);
                if (liczbeDopuszczPrzelewow > 0)
                {
                    MessageBox.Show("Nie można przenieść osoby która posiada przelew a lista jest dopuszczona do HB", "Przenoszenie osoby", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            
            // A single move needs a selected row. In the all-components mode wybranySkladnik stays
            // null, and that null is what the controller receives.
            if (!lista)
            {
                DSKPLpOsobaEdycja.KPWyplatySkladnikiRow wiersz = this.WybranySkladnikWiersz;
                
                if (wiersz == null)
                {
                    OknaDialogowe.AsteriskSzablon("Nie wybrano składnika", "Usuwanie danych", this);
                    return;
                }
                
                wybranySkladnik = KPWyplatySkladniki.DajObiekt(
                    (Int32)wiersz.OkresO, 
                    wiersz.RejestrLP[0], 
                    (Int32)wiersz.RokObrach, 
                    (Int32)wiersz.McObrach, 
                    (Int32)wiersz.NrListy, 
                    wiersz.IdPozycjiLP);
            }

            // The target-list dialog is limited to the same register and month as the current
            // list.
            FrmKPLpWyborListy frmPrzenoszenie = new FrmKPLpWyborListy(this.upr, this.cntrl, this.listaPlac.rejestrLP.Value, new RokMiesiac(this.listaPlac.rokObrach.Value, this.listaPlac.mcObrach.Value));
            frmPrzenoszenie.Komentarz = "W wyniku operacji wszystkie składniki z wybranej listy płac zostaną przeniesione na inną listę płac. Przenoszenie dotyczy tego samego miesiąca obrachunkowego.";
            // The explanatory text is switched to the single-component wording.
            if (!lista)
                frmPrzenoszenie.Komentarz = "W wyniku operacji bieżący składnik z wybranej listy płac zostanie przeniesiony na inną listę płac. Przenoszenie dotyczy tego samego miesiąca obrachunkowego.";

            frmPrzenoszenie.Text = "Przenoszenie składników do innej listy płac";
            frmPrzenoszenie.TrescEtykiety = "Lista płac docelowa:";
            // The current list number is rejected as target, and closed lists are excluded.
            frmPrzenoszenie.NumerListyDoOdrzucenia = this.listaPlac.nrListy.Value;
            frmPrzenoszenie.OdrzucZamknieteListy = true;
            frmPrzenoszenie.KomentarzGdyNumerDoOdrzucenia = "Lista docelowa musi być inna niż lista źródłowa";
            DialogResult wynik = frmPrzenoszenie.ShowDialog(this);

            if (wynik == DialogResult.OK)
            {
                // Przenieść.....
                RaportPostepuDialog przenoszenieSkladnikow = new RaportPostepuDialog();
                przenoszenieSkladnikow.InformacjaFormat = "Przenoszenie składników, proszę czekać...";
                przenoszenieSkladnikow.Text = "Przenoszenie składników";
                przenoszenieSkladnikow.InformacjaPoczatkowa = "Przenoszenie składników, proszę czekać...";
                przenoszenieSkladnikow.StylPaskaPostepu = ProgressBarStyle.Marquee;
                przenoszenieSkladnikow.MoznaAnulowac = false;

                // Logika performs the move for the person's entry. If the entry was not found,
                // nothing is moved and the dialog still closes normally.
                przenoszenieSkladnikow.Logika = reporter =>
                {
                    if (listaPlacOsoby != null)
                    {
                        cntrl.KPWyplatyPrzeniesSkladniki(listaPlacOsoby, frmPrzenoszenie.WprowadzonyNumerListyPlac.Value, wybranySkladnik);
                    }

                    return null;
                };

                DialogResult wynikOperacji = przenoszenieSkladnikow.ShowDialog(this);

                // Abort reports the captured exception. Any other result reloads the grid to show
                // what is left on this list.
                if (wynikOperacji == DialogResult.Abort)
                {
                    OknaDialogowe.ErrorSzablon("Wystąpił bład podczas przenoszenia składników listy płac.", "Przenoszenie składników listy płac", przenoszenieSkladnikow.Blad);
                }
                else
                {
                    // Odświerzyć dane.. 
                    this.OdswiezSkladniki();
                }
                przenoszenieSkladnikow.Dispose();
            }
            frmPrzenoszenie.Dispose();
        }

        /// <summary>
        /// Pokazywanie linii oddzielającej od poprzedniej grupy
        /// </summary>
        private void dg_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Draws a black bar under each data cell of the last row whose CustCzyPasek is true
            // when the next row's flag is false, marking the end of that group under the default
            // sort.
            if (this.czyPokazacLiniePoZmianieGrupySkladnikow)
            {
                if (e.Row >= this.dg.Rows.Fixed && e.Col >= this.dg.Cols.Fixed)
                {
                    // The last row is skipped because there is no following row to compare with.
                    if (e.Row != this.dg.Rows.Count - 1)
                    {
                        DSKPLpOsobaEdycja.KPWyplatySkladnikiRow skladnikX = this.DajWierszSkladnikaZBds(this.dg.Rows[e.Row].DataSource);
                        DSKPLpOsobaEdycja.KPWyplatySkladnikiRow rowSkladnik = this.DajWierszSkladnikaZBds(this.dg.Rows[e.Row + 1].DataSource);

                        // Each of the two rows is expected to be bound. Under the default sort,
                        // true rows come first, so this change happens at most once.
                        if (skladnikX.CustCzyPasek && !rowSkladnik.CustCzyPasek)
                        {
                            // Rysowanie czarnej linii
                            e.DrawCell();
                            System.Drawing.Rectangle rect = new System.Drawing.Rectangle();
                            // Bar height is twice the Normal style's border width, but at least 1
                            // pixel. For example, width 0 gives 1 pixel and width 1 gives 2
                            // pixels.
                            int bottom = Math.Max(1, this.dg.Styles.Normal.Border.Width * 2);

                            rect.X = e.Bounds.X;
                            rect.Y = e.Bounds.Bottom - bottom;
                            rect.Width = e.Bounds.Width;
                            rect.Height = bottom;

                            // The cell is drawn normally first, then the bar over its bottom edge.
                            // Handled stops the grid from drawing it a second time.
                            e.Graphics.FillRectangle(System.Drawing.Brushes.Black, rect);
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wywyłaczenie linii oddzielającej grupy čskładników
        /// </summary>
        private void bds_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // The separator is kept only when the grid has no column sort and the binding sort
            // string starts with the CustCzyPasek column, as set by UstawDomyslnySort. Every other
            // case turns it off.
            if (this.dg.SortColumn == null)
            {
                if (!String.IsNullOrEmpty(this.bds.Sort))
                {
                    this.czyPokazacLiniePoZmianieGrupySkladnikow = this.bds.Sort.StartsWith(this.ds.KPWyplatySkladniki.CustCzyPasekColumn.ColumnName);
                }
                else
                {
                    this.czyPokazacLiniePoZmianieGrupySkladnikow = false;
                }
            }
            else
            {
                this.czyPokazacLiniePoZmianieGrupySkladnikow = false;
            }
        }

        /// <summary>
        /// Wyłączenie linii oddzielającej grupy po sortowaniu.
        /// </summary>
        private void dg_AfterSort(object sender, SortColEventArgs e)
        {
            // After a user sort, group order no longer holds, so the line is turned off. Row
            // styles are reapplied because rows moved.
            this.czyPokazacLiniePoZmianieGrupySkladnikow = false;
            this.UstawStylWierszySkladnikowX();
        }

        private void btnZmienWeWszystkich_Click(object sender, EventArgs e)
        {
            // Nothing happens when no component is selected. The selected one only supplies the
            // editor's starting values.
            if (this.bds.Current != null)
            {
                var r = (DSKPLpOsobaEdycja.KPWyplatySkladnikiRow)((System.Data.DataRowView)(this.bds.Current)).Row;
                KPWyplatySkladniki skladnik = KPWyplatySkladniki.DajObiekt((Int32)r.OkresO, r.RejestrLP[0], (Int32)r.RokObrach, (Int32)r.McObrach, (Int32)r.NrListy, r.IdPozycjiLP);

                // Pobranie informacji o indeksie kosztów.
                XIndeksKosztow ik = Infra.XInfra.XIndeksKosztow.DajObiekt(skladnik.indeksK);
                Int32 nrEwid = skladnik.nrEwid.Value;
                Char typUmowy = skladnik.typUmowy.Value;
                String nrUmowy = skladnik.nrUmowy;
                KPKHP oKPKHP = null;

                // First day of the list's month, moved one month ahead. One day is subtracted in
                // the lookup below to give the month's last day, for example the 31st for month 1.
                DateTime koniecMiesiaca = new DateTime((Int32)r.RokObrach, (Int32)r.McObrach, 1);

                koniecMiesiaca = koniecMiesiaca.AddMonths(1);

                // The contract's record up to the month's end supplies the unit (komorka) that the
                // editor is given. It stays null when none is found.
                oKPKHP = KPKHP.DajObiektOstatniPrzedData(nrEwid, typUmowy, nrUmowy, koniecMiesiaca.AddDays(-1));

                // Starting values come from the selected component's cost index. Without one, the
                // fields are null and the list's period is used instead.
                using (FrmWczytajKontoZlecenie editor = new FrmWczytajKontoZlecenie(this.upr, "Zamień konto we wszystkich składnikach", ik?.syZak, ik?.syStan, ik?.syZlec, ik?.kontoKosztow, ik != null ? ik.okresO.Value : this.listaPlac.okresO.Value, oKPKHP != null ? oKPKHP.komorka : null))
                {
                    editor.ShowDialog(this);

                    // Nothing is written unless the editor returns a cost index.
                    if (editor.DaneWczytaneXIndeksKosztow != null)
                    {
                        try
                        {
                            // Connection and transaction are opened before the loop, so all
                            // components are changed together. On failure they are rolled back
                            // with false and the connection is closed.
                            upr.DajDostepBd().OtworzPolaczenie();
                            upr.DajDostepBd().OtworzTransakcje();
                            // Iterates the binding source's view of the rows, so each row that bds
                            // currently exposes gets the new index.
                            foreach (DataRowView drv in this.bds)
                            {
                                DSKPLpOsobaEdycja.KPWyplatySkladnikiRow rw = (DSKPLpOsobaEdycja.KPWyplatySkladnikiRow)((System.Data.DataRowView)(drv)).Row;
                                KPWyplatySkladniki skl = KPWyplatySkladniki.DajObiekt((Int32)rw.OkresO, rw.RejestrLP[0], (Int32)rw.RokObrach, (Int32)rw.McObrach, (Int32)rw.NrListy, rw.IdPozycjiLP);
                                // Only the cost index is replaced. Every other field of the
                                // component keeps its stored value.
                                skl.indeksK = editor.DaneWczytaneXIndeksKosztow.indeksK;
                                skl.Modyfikuj();
                            }
                            upr.DajDostepBd().ZamknijTransakcje(true);
                            upr.DajDostepBd().ZamknijPolaczenie();
                            InfraToastNotifier.Sukces("Pomyślnie zmieniono konto w składnikach", "");
                            // After the commit and the success notice, the grid is reloaded to
                            // show the new account.
                            this.OdswiezSkladniki();
                        }
                        catch (Exception ex)
                        {
                            upr.DajDostepBd().ZamknijTransakcje(false);
                            upr.DajDostepBd().ZamknijPolaczenie();
                            OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, ex);
                        }
                    }
                }
            }
        }

        #endregion Event Handlers
    }
}
