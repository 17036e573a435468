/*
 * Shows the contacts of one person and lets the operator add, change, delete and print them.
 * Contacts come from the "XKOP_XMedia" relation: bdsKontakty follows the current row of bdsXKOP,
 * so moving bdsXKOP to a person, as PokazDaneOsoby does, changes the grid. InicjalizujKontrolke
 * must run before any other call, because it supplies the dataset, the controllers and the
 * CntrlXMedia that the button handlers use. After each successful edit, the person's contacts are
 * cleared and read again through the selected-person controller. Changes of the current contact
 * are passed on through BiezacyKontaktChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Infra.XInfra;
using Infra.Formy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.DaneFirmy;
using Infra.Standardy;

namespace Infra.XInfra.XKP.XKOPEWOS
{
    public partial class UcXKOPEWOS_KONTAKT : UserControl
    {
        //--------------------------------------------------------------------------
        #region Pola prywatne

        private ICtrlXKOPEWOS cntrlXKOPEWOS = null;
        /// <summary>
        /// Supplies the selected person and the reload of that person's data used by
        /// OdswierzKontaktyWybranejOsoby.
        /// </summary>
        private ICtrlOknoWybranaOsobaXKOP cntrlWybranaOsoba = null;

        /// <summary>
        /// Null until InicjalizujKontrolke runs, so the add, change and delete handlers need that
        /// call first.
        /// </summary>
        private CntrlXMedia cntrlXMedia = null;

        /// <summary>
        /// Only hides or shows the button strip; the handlers do not read it.
        /// </summary>
        private Boolean readOnly = false;

         #endregion
        //--------------------------------------------------------------------------
        #region Konstruktory

        public UcXKOPEWOS_KONTAKT()
        {
            // The designer binds the sources to an empty dataset of its own, which
            // InicjalizujKontrolke replaces.
            InitializeComponent();
        }

        #endregion
        //--------------------------------------------------------------------------
        #region Własności prywatne

        /// <summary>
        /// Biezacy kontakt (bieżący rekord)
        /// </summary>
        private XMedia BiezacyXMedia
        {
            get
            {
                // Null when the contact list is empty or no position is set.
                if (bdsKontakty.Current == null) return null;
                // If the source lists rows of another table, this yields null instead of a wrongly
                // converted contact.
                if (((DataRowView)bdsKontakty.Current).Row is XKOPEWOSDataSet.XMediaRow)
                {
                    // Each read builds a new XMedia from the current row.
                    return XMedia.DataRow2XMedia(((DataRowView)bdsKontakty.Current).Row);
                }
                return null;
            }
        }


        /// <summary>
        /// Biezacy XKOP (bieżący rekord)
        /// </summary>
        private XKOP BiezacyXKOP
        {
            get
            {
                if (bdsXKOP.Current == null) return null;
                // Same pattern as BiezacyXMedia, for the person row.
                if (((DataRowView)bdsXKOP.Current).Row is XKOPEWOSDataSet.XKOPRow)
                {
                    return XKOP.DataRow2XKOP(((DataRowView)bdsXKOP.Current).Row);
                }
                return null;
            }
        }

        #endregion
        //--------------------------------------------------------------------------
        #region Własności publiczne

        [Description("Zdarzenie zglaszane gdy zmieniono wybrany kontakt (lecz nie jego wartosc)")]
        [Category("Infra")]
        public event EventHandler BiezacyKontaktChanged = null;

        /// <summary>
        /// Biezacy kontakt (bieżący rekord)
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public XMedia BiezacyKontakt
        {
            // Null when no contact is selected.
            get { return this.BiezacyXMedia; }
        }

        [DefaultValue(false)]
        [Category("Infra")]
        public Boolean ReadOnly
        {
            get { return this.readOnly; }
            // Hides the whole strip, the print button included. Per-button hiding done by
            // permission in InicjalizujKontrolke is set on the buttons themselves and is not
            // changed here.
            set { if (this.readOnly == value) return; this.readOnly = value; this.infraForm5Buttons1.Visible = !this.readOnly; }
        }


        #endregion
        //--------------------------------------------------------------------------
        #region Metody publiczne

        public void PokazDaneOsoby(KluczXKOP klucz)
        {
            // Before InicjalizujKontrolke this is the designer's empty table, so no person is
            // found.
            XKOPEWOSDataSet.XKOPDataTable tabXKOP = ((XKOPEWOSDataSet)bdsXKOP.DataSource).XKOP;
            for (int i = 0; i < tabXKOP.Count; ++i)
            {
                XKOPEWOSDataSet.XKOPRow wiersz = tabXKOP[i];
                // Both key parts must match. If no row matches, the position stays where it was
                // and the grid keeps the previous person's contacts.
                if (wiersz.SySlow == klucz.SySlow && wiersz.NrEwid == klucz.NrEwid)
                {
                    // The contacts controller keys on CurrentChanged, which Mono does not raise for the first row of an empty table.
                    if (this.bdsXKOP.Position == i) this.bdsXKOP.ResetBindings(false);
                    // Moving the person position re-filters bdsKontakty through the relation to
                    // this person's child rows.
                    this.bdsXKOP.Position = i;
                    // The first matching row wins.
                    break;
                }
            }
            // Named before the person's row was read, the relation gave Mono an empty list of no contacts; named again.
            if (!(this.bdsKontakty.List is DataView)) { this.bdsKontakty.DataMember = ""; this.bdsKontakty.DataMember = "XKOP_XMedia"; }
            // Bound meanwhile to the persons' list, the grid put the designer's columns out of order; they are set again.
            this.gridKontakty.ColumnInfo = new ComponentResourceManager(typeof(UcXKOPEWOS_KONTAKT)).GetString("gridKontakty.ColumnInfo");
        }

        /// <summary>
        /// Call once, before the control is used. Both controllers are kept for the handlers and
        /// the refresh.
        /// </summary>
        public void InicjalizujKontrolke(ICtrlXKOPEWOS cntrlXKOPEWOS, ICtrlOknoWybranaOsobaXKOP cntrlWybranaOsoba)
        {
            this.cntrlXKOPEWOS = cntrlXKOPEWOS;
            this.cntrlWybranaOsoba = cntrlWybranaOsoba;
            // From here on, the controller's dataset backs both sources.
            this.bdsXKOP.DataSource = cntrlXKOPEWOS.EWOSDataSet;
            // The designer names the relation before bdsXKOP has its table; Mono then drops the relation name
            // (the contacts source would list the persons), so it is named again now that the table is there.
            this.bdsKontakty.DataMember = "XKOP_XMedia";

            this.cntrlXMedia = new CntrlXMedia(CntrlXMedia.Slownik.XKOP, cntrlXKOPEWOS.UprawnieniaOperatora, this.bdsXKOP);

            // Each of the add, change and delete buttons is hidden separately when its right is
            // missing. The print right is checked only on click.
            if (!cntrlXKOPEWOS.UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "KONTAKT", "NOWY"))
            {
                this.infraForm5Buttons1.BtnDopisz.Visible = false;
            }

            if (!cntrlXKOPEWOS.UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "KONTAKT", "ZMIANA"))
            {
                this.infraForm5Buttons1.BtnZmien.Visible = false;
            }

            if (!cntrlXKOPEWOS.UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "KONTAKT", "USUN"))
            {
                this.infraForm5Buttons1.BtnUsun.Visible = false;
            }
        }

        private void OdswierzKontaktyWybranejOsoby()
        {
            // Clearing first means the reload that follows replaces the person's contacts in
            // memory rather than adding to them.
            cntrlXKOPEWOS.EWOSDataSet.XMedia.WyczyscDaneOsoby(cntrlWybranaOsoba.WybranaOsoba.SymbolXNagObEw, cntrlWybranaOsoba.WybranaOsoba.NrEwid);
            cntrlWybranaOsoba.WczytanieDanychWybranejOsobyDataSet();
        }

        #endregion
        //--------------------------------------------------------------------------
        #region Metody chronione
        
        protected void OnBiezacyKontaktChanged()
        {
            // The check covers the case of no subscribers.
            if (this.BiezacyKontaktChanged != null) this.BiezacyKontaktChanged(this, EventArgs.Empty);
        }


        #endregion
        //--------------------------------------------------------------------------
        #region Obsługa zdarzeń

        private void infraForm4Buttons1_DopiszClick(object sender, EventArgs e)
        {
            // The right is checked again at click time, independently of the button's visibility.
            if (!cntrlXKOPEWOS.UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "KONTAKT", "NOWY"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            try
            {
                // The form is the owner of the dialog. A null result means nothing was added, so
                // no refresh is done.
                XMedia nowyKontakt = this.cntrlXMedia.Dopisz(this.FindForm());
                if (nowyKontakt != null)
                {
                    OdswierzKontaktyWybranejOsoby();
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the operator and not rethrown.
                OknaDialogowe.DodawanieNiePowiodloSie(this.FindForm(), ex);
            }
        }

        private void infraForm4Buttons1_ZmienClick(object sender, EventArgs e)
        {
            if (!cntrlXKOPEWOS.UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "KONTAKT", "ZMIANA"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            // A null contact means no row is selected; the else branch then shows a notice.
            XMedia zmienianyKontakt = this.BiezacyXMedia;
            if (zmienianyKontakt != null)
            {
                try
                {
                    XMedia nowyKontakt = this.cntrlXMedia.Modyfikuj(zmienianyKontakt, this.FindForm());
                    if (nowyKontakt != null)
                    {
                        OdswierzKontaktyWybranejOsoby();
                    }
                }
                catch (Exception ex)
                {
                    OknaDialogowe.ModyfikacjaNiePowiodlaSie(this.FindForm(), ex);
                }
            }
            else
            {
                OknaDialogowe.AsteriskSzablon("Nie zaznaczony pozycji.");
            }
        }

        private void infraForm4Buttons1_UsunClick(object sender, EventArgs e)
        {
            if (!cntrlXKOPEWOS.UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "KONTAKT", "USUN"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            XMedia usuwaneXMedia = this.BiezacyXMedia;
            if (usuwaneXMedia != null)
            {
                // Any answer other than Yes leaves the contact untouched.
                DialogResult dr = OknaDialogowe.Usunac(this.FindForm());
                if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                    try
                    {
                        // A failure in either the delete or the refresh is reported as a failed
                        // deletion.
                        this.cntrlXMedia.UsunInt(usuwaneXMedia);
                        OdswierzKontaktyWybranejOsoby();
                    }
                    catch (Exception ex)
                    {
                        OknaDialogowe.UsuniecieNiePowiodloSie(this.FindForm(), ex);
                    }
                }
            }
            else
            {
                OknaDialogowe.AsteriskSzablon("Nie zaznaczony pozycji.");
            }
        }

        private void infraForm5Buttons1_DrukujClick(object sender, EventArgs e)
        {
            if (!cntrlXKOPEWOS.UprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "KONTAKT", "DRUK"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            // The person comes from the main controller here, whereas the refresh uses
            // cntrlWybranaOsoba.
            WybranaOsobaXKOP wybranaOsoba = cntrlXKOPEWOS.WybranaOsoba;
            String tytul = "Ewidencja osobowa. Kontakty.";
            // Trim removes the trailing space left by an empty second name. For example, surname
            // and first name with no second name give "Surname Name " and then "Surname Name". An
            // empty middle part still leaves a double space inside.
            String podTytul = String.Format("{0} {1} {2}", wybranaOsoba.Nazwisko, wybranaOsoba.Imie1, wybranaOsoba.Imie2).Trim();
            String podTytul2 = "Pracownik: " + podTytul;

            // The firm may be null; the company name is then left null on the printout.
            XFirmaCechy firmaCechy = CntrlDaneFirmy.DajDomyslneXFirmaCechy();
            // Prints the contacts grid together with its binding source, and shows a preview owned
            // by the form.
            DrukowanieGrida drukowanieGrida = new DrukowanieGrida(this.gridKontakty, this.bdsKontakty);
            drukowanieGrida.Tytul = tytul;
            drukowanieGrida.Podtytul = podTytul2;
            drukowanieGrida.NazwaFirmy = firmaCechy != null ? firmaCechy.naSkrFirmy : null;
            drukowanieGrida.PokazPodgladWydruku(this.FindForm());
        }


        private void bdsKontakty_CurrentChanged(object sender, EventArgs e)
        {
            // Fires on every change of the current contact row, including the re-filtering caused
            // by a change of person.
            this.OnBiezacyKontaktChanged();
        }


        #endregion
    }
}
