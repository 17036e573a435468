/*
 * Shows one employee contract as a single row of labels (code and type name, start and end dates,
 * basic or additional, termination date and termination manner) and lets the user pick a contract
 * through a dialog. The host calls InicjowanieKomponentu with the data set first, then sets
 * RefXKOP and chooses the contract by SetOsobaUmowa, by the RefWybranaOsobaUmowa property or by
 * the parsed SySlowNrEwidTypUmowyNrUmowy_Text string. Applying a selection ends in
 * UstawNoweWartosci or UstawBladPusteWartosci, which fill or clear the labels.
 * CzyZainicjowanyDataSet and CzyIstniejeOsobaUmowa gate the display and write the message line as
 * a side effect. The zmianaOsobyUmowy flag carries a detected change to those refresh methods,
 * which clear it and raise OsobaUmowa_Changed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPZATR;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Pomocnicze;
using Infra.XInfra.XKP.StrukturyDanychKP;
using StrukturyDanychKP = Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Komponent.KPZATR
{
    /// <summary>
    /// Kontrolka do prezentacji zestawu danych umowy pracownika. 
    /// </summary>
        /// <example>
    /// Przykład użycia kontrolki klasy <b>WarunkiUmowyPanel</b>
    /// <code language="C#">
    ///warunkiUmowyPanel1.InicjowanieKomponentu(kpzatrDataSet);
    ///warunkiUmowyPanel1.RefXKOP = osobaUmowa.RefXKOP;
    /// </code>
    /// alternatywnie z wykorzystaniem metody <b>SetOsobaUmowa()</b>
    /// <code language="C#">
    ///warunkiUmowyPanel1.InicjowanieKomponentu(kpzatrDataSet);
    ///warunkiUmowyPanel1.SetOsobaUmowa(osobaUmowa.RefXKOP,osobaData.RefKPKUPiC);
    /// </code>
    /// Przykład ustawienia trybu wyboru umowy i ustawienia komunikatu w przypadku braku <b>osobaUmowa.RefKPKUPiC</b>
    /// <code language="C#">
    /// warunkiUmowyPanel1.TrybWyborUmowy = true;
    /// warunkiUmowyPanel1.AllowMessage_NieWskazanoUmowy = true;
    /// warunkiUmowyPanel1.AlternateMessage_NieWskazanoUmowy = "Wciśnij  przycisk [...] aby wskazać umowę.";
    /// </code>
    /// Przykład sterowania wyświetlaniem danych umowy pracownika
    /// <code language="C#">
    /// warunkiUmowyPanel1.InicjowanieKomponentu(kpzatrDataSet);
    /// warunkiUmowyPanel1.SySlowNrEwidTypUmowyNrUmowy_Text = "W,1,1";
    /// </code>
    /// </example>
    public class WarunkiUmowyPanel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Zdarzenie uaktualnień danych warunków umowy.
        /// </summary>
        public event EventHandler OsobaUmowa_Changed;

        /// <summary>
        /// Zmienna określająca stan zmiany osoby umowy.
        /// <para>Algorytm działa w ten sposób, że <b>zmianaOsobyUmowy</b> na <b>true</b> gdy zmieniamy daną
        /// a następnie jest ona na <b>false</b> jeśli ktokolwiek przechwyci info o zdarzeniu w obiekcie.
        /// </para>
        /// <para>Działanie algorytmu jest bardzo proste.
        /// Zdarzenie w obiekcie jest wywołane tylko i wyłącznie wtedy gdy te dane rzeczywiście się zmieniły,
        /// a obiekt nie jest uzależniony od użytkownika. Obiekt sam podstawia sobie dane i od nikogo nic nie oczekuje.</para> 
        /// </summary>
        bool zmianaOsobyUmowy = false;

        /// <summary>
        /// Sets zmianaOsobyUmowy from the identifier text of the new selection and returns it. A
        /// null selection clears the flag, and a first selection or a different text sets it. An
        /// equal text leaves the flag as it was, so a change not yet reported by a refresh is kept.
        /// </summary>
        private bool SprawdzZmianaOsobyUmowy(
                        WybranaOsobaUmowa nowaosobaumowa)
        {
            if (nowaosobaumowa == null)
                zmianaOsobyUmowy = false;
            else
                if (refWybranaOsobaUmowa == null
                    || refWybranaOsobaUmowa.Get_SySlowNrEwidTypUmowyNrUmowy_Text !=
                        nowaosobaumowa.Get_SySlowNrEwidTypUmowyNrUmowy_Text) 
                    zmianaOsobyUmowy = true;

            return zmianaOsobyUmowy;

        }

        /// <summary>
        /// Odwzorowanie obiektu <b>XKOP</b> zazwyczaj podstawiany z kontrolki
        /// </summary>
        XKOP refXKOP = null;

        /// <summary>
        /// True when the last RefXKOP assignment put in a different reference. It lets
        /// SySlowNrEwidTypUmowyNrUmowy_Text reprocess a string equal to the previous one, and it is
        /// cleared whenever a selection is applied.
        /// </summary>
        bool nowyXKOP = false;

         /// <summary>
        /// Odwzorowanie klasy <b>WybranaOsobaUmowa</b>.
        /// </summary>
        WybranaOsobaUmowa refWybranaOsobaUmowa = null;

         /// <summary>
         /// Referencja do obiektu <b>XKOP</b>. Klasa abstrakcji na bazie obiektu klasy <b>XKOP</b>,
         /// pozwalająca na symbioze z obiektem <b>WybranaOsobaUmowa</b>. Wykorzystywana w celu wykrycia zmiany <b>XKOP</b> w kontrolce.
        /// Referencja do obiektu <b>XKOP</b>
        /// </summary>
 
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public XKOP RefXKOP
        {
            get { return refXKOP; }
            set
            {
                // Compared by reference, so assigning the same object leaves nowyXKOP false, while
                // a distinct object with the same data sets it.
                nowyXKOP = refXKOP != value;
                refXKOP = value;
            }
        }

        /// <summary>
        /// Referencja do obiektu <b>WybranaOsobaUmowa</b>.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WybranaOsobaUmowa RefWybranaOsobaUmowa
        {
            get { return refWybranaOsobaUmowa; }
            set
            {
                // The check runs before the field is replaced because it compares against the old
                // selection.
                SprawdzZmianaOsobyUmowy(value);
                refWybranaOsobaUmowa = value;
                // A selection with no person is dropped, so the field stays null and the refresh
                // below takes the no-selection branch of CzyIstniejeOsobaUmowa.
                if (value != null)
                    if (value.RefXKOP == null)
                        refWybranaOsobaUmowa = null;
                UstawNoweWartosci();
                nowyXKOP = false;
            }
        }

        /// <summary>
        /// Metoda pozwalająca na ustawienie danych osoby i umowy.
        /// <para>Dzięki tej metodzie <see cref="RefWybranaOsobaUmowa"/> nie jest potrzebne przypisanie obiektu klasy
        /// <see cref="WybranaOsobaUmowa"/>.</para>
        /// </summary>
        /// <param name="xkop">Obiekt typu <see cref="XKOP"/>.</param>
        /// <param name="kpkupic">Obiekt typu <see cref="KPKUPiC"/>.</param>
        public void SetOsobaUmowa(XKOP xkop, KPKUPiC kpkupic)
        {
            // Reuses the current selection object, so its references are updated in place; a new
            // one is made only when none is held.
            WybranaOsobaUmowa osoba = RefWybranaOsobaUmowa;
            if (osoba == null)
                osoba = new WybranaOsobaUmowa();

            // A change is a switch between null and non-null for either reference, a different
            // person by sySlow and nrEwid, or a different contract by nrEwid and nrUmowy. The null
            // clauses come first, so the field comparisons run only when both sides are non-null.
            // Example: a new XKOP object with the same sySlow and nrEwid and the same KPKUPiC
            // gives false, and no event follows.
            zmianaOsobyUmowy = ( ( xkop == null && osoba.RefXKOP != null) || (kpkupic == null && osoba.RefKPKUPiC != null)
                                        || (xkop != null && osoba.RefXKOP == null) || (kpkupic != null && osoba.RefKPKUPiC == null)
                                        || (osoba.RefXKOP != xkop && (xkop.sySlow != osoba.RefXKOP.sySlow || xkop.nrEwid != osoba.RefXKOP.nrEwid))
                                        || (osoba.RefKPKUPiC != kpkupic && (kpkupic.nrEwid != osoba.RefKPKUPiC.nrEwid || kpkupic.nrUmowy != osoba.RefKPKUPiC.nrUmowy)));
            
            osoba.SetOsobaUmowa(xkop, kpkupic);
            // The field is set directly, which skips the property setter with its own check and
            // refresh.
            refWybranaOsobaUmowa = osoba;
            // With either reference missing the labels are cleared, and the event still fires if
            // the flag was set above.
            if (xkop == null || kpkupic == null)
                UstawBladPusteWartosci();
            else
                UstawNoweWartosci();
            nowyXKOP = false;
        }

        /// <summary>
        /// Właściwość służąca do wyłączenia komunikatu <b>w przypadku nie wskazania umowy</b>.
        /// </summary>
        bool allowmessage_NieWskazanoUmowy = false;

        /// <summary>
        /// Właściwość służąca do włączenia/wyłączenia komunikatu <b>w przypadku nie wskazania umowy</b>.
        /// <para>Komunikat wyświetlany, jeśli <b>komponent nie otrzyma</b> informacji o wyborze umowy.</para>
        /// <para> DefaultValue - false</para>
        /// </summary>
        [DefaultValue(false)]
         public bool AllowMessage_NieWskazanoUmowy 
        {
            get { return allowmessage_NieWskazanoUmowy; }
            set { allowmessage_NieWskazanoUmowy = value; } }

        /// <summary>
        /// Custom text for the no-contract message; null or empty falls back to the KP006 text in
        /// CzyIstniejeOsobaUmowa.
        /// </summary>
        String alternatemessage_NieWskazanoUmowy = null;

        /// <summary>
        /// Właściwość służąca do zastąpienia komunikatu domyślnego własnym <b>w przypadku nie wskazania umowy</b>.
        /// </summary>
        [DefaultValue(null)]
        public string AlternateMessage_NieWskazanoUmowy 
        { 
            get { return alternatemessage_NieWskazanoUmowy; }
            set { alternatemessage_NieWskazanoUmowy = value; } }

        /// <summary>
        /// Właściwość służąca do ustawienia wartości kontrolki <i>takich samych</i>
        /// jak obiektu typu <see cref="WykazUmowForm"/>. Wykorzystywana do pobierania i ustawiania 
        /// danych umowy pracownika.
        /// </summary>
        /// <remarks>Zobacz <see cref="WykazUmowForm"/>.SySlowNrEwidTypUmowyNrUmowy_Text.</remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string SySlowNrEwidTypUmowyNrUmowy_Text
        {
            get {
                return refWybranaOsobaUmowa.Get_SySlowNrEwidTypUmowyNrUmowy_Text;
            }
            set
            {
                // The same text is ignored unless RefXKOP was replaced since, so a host can
                // reassign the string on every refresh without repeating the lookups.
                if (compare_SySlowNrEwidTypUmowyNrUmowy_Text == value && !nowyXKOP)
                    return;

                // The text is remembered before parsing, so an unparsable string that is repeated
                // later is skipped as well.
                compare_SySlowNrEwidTypUmowyNrUmowy_Text = value;
                nowyXKOP = false;

                StrukturyDanychKP.OsobaUmowaIdentyfikator oui = new StrukturyDanychKP.OsobaUmowaIdentyfikator();

                // An unparsable string clears both references through SetOsobaUmowa, which empties
                // the labels.
                if (!oui.GetParse(value))
                {
                    SetOsobaUmowa(null, null);
                    return;
                }

                // Assigned to the field rather than the property, so no refresh happens at this
                // point.
                if (RefWybranaOsobaUmowa == null)
                    refWybranaOsobaUmowa = new WybranaOsobaUmowa();
                XKOP xkop = RefWybranaOsobaUmowa.RefXKOP;
                KPKUPiC umowa = RefWybranaOsobaUmowa.RefKPKUPiC;
                
                // Zmiana pracownika
                bool zmxkop = xkop == null || oui.SySlow != xkop.sySlow
                                              || oui.NrEwid != xkop.nrEwid;
                // Zmiana umowy
                bool zmkpkupic = xkop == null || umowa == null
                                                        || (oui.NrEwid != xkop.nrEwid
                                                            || oui.TypUmowy != umowa.typUmowy
                                                        || oui.NrUmowy != umowa.nrUmowy);
                
                // Nothing is reloaded when the parsed person and contract match the held ones. If
                // only SySlow differs, zmkpkupic stays false, so the person is reloaded but the
                // held contract is kept.
                if (!zmxkop && !zmkpkupic)
                    return;

                if (zmxkop)
                {
                    // The person row is looked up by SySlow and NrEwid in the data set, so
                    // InicjowanieKomponentu must have run before this point.
                    xkop = XKOP.DataRow2XKOP(dataset.XKOP.PobierzRekord(oui.SySlow, oui.NrEwid));
                    zmianaOsobyUmowy = true;
                }

                // The contract is looked up only when the person is known. If no row matches, no
                // contract is held.
                if (xkop != null && zmkpkupic)
                {
                    // TypUmowy is passed as text, the same way UstawNoweWartosci passes it in its
                    // own lookup.
                    IKPKUPiCRow kpkupicrow = dataset.KPKUPiC.FindTypUmowyNrEwidNrUmowy(oui.TypUmowy.ToString(), oui.NrEwid, oui.NrUmowy);
                    umowa = kpkupicrow != null ? KPKUPiC.DataRow2KPKUPiC(kpkupicrow.RefDataRow) : null;
                }

                // SetOsobaUmowa recomputes zmianaOsobyUmowy from the keys, replacing the value set
                // above, and then fills or clears the labels.
                SetOsobaUmowa(xkop, umowa);
            }
        }

        /// <summary>
        /// Zmienna pomocnicza do właściwości <see cref="SySlowNrEwidTypUmowyNrUmowy_Text"/>. Zobacz <see cref="WykazUmowForm"/>.compare_SySlowNrEwidTypUmowyNrUmowy_Text.
        /// </summary>
        string compare_SySlowNrEwidTypUmowyNrUmowy_Text = "";

        /// <summary>
        /// Contract picker dialog, created on the first button click, reused on later clicks and
        /// disposed together with the control.
        /// </summary>
        WykazUmowForm refWykazUmowForm = null;

        /// <see cref="WykazUmowForm"/>.helpButton_Click.
        /// <include file='Dokumentacja.XML' path='NetCoreGr/Zdarzenie[@nazwa="helpButton_Click"]/*'></include>
        private void helpButton_Click(object sender, EventArgs e)
        {
            // The dialog is bound to the data set when it is created; InicjowanieKomponentu
            // rebinds it after that.
            if (refWykazUmowForm == null)
            {
                refWykazUmowForm = new WykazUmowForm();
                refWykazUmowForm.InitKomponent(dataset);
            }

            refWykazUmowForm.RefXKOP = RefXKOP;
            // Opens the picker owned by this control for the current person; null means no
            // contract was chosen, and the selection stays as it is.
            KPKUPiC umowa = refWykazUmowForm.OtworzOkno_GetSelectedKPKUPiC(this);
            if (umowa == null)
                return;
            // The chosen contract is paired with the control's RefXKOP, not with the person held
            // in the selection.
            SetOsobaUmowa(RefXKOP, umowa);
        }

        bool trybWyborUmowy = true;

        /// <summary>
        /// Właściwość pozwala na ustawienie sposobu wyboru umowy.
        /// <para>Gdy wartość <b> TrybWyborUmowy = true </b> użytkownik może wybrać umowę
        /// z okna dialogowego klasy <see cref="WykazUmowForm"/>.</para>
        /// <para>Gdy <b> TrybWyborUmowy = false</b> przycisk wyboru umowy jest ukryty.
        /// </para>
        /// </summary>
        [DefaultValue(true)]
        public bool TrybWyborUmowy
        {
            get
            {
                return trybWyborUmowy;
            }
            set 
            {
                trybWyborUmowy = value;
                // Visibility also requires the data set and is recomputed only in this setter, so
                // setting true before InicjowanieKomponentu hides the button panel.
                panelPrawy.Visible = widocznyPanelPrawy;
            }
        }

        /// <summary>
        /// True when the data set holds at least one contract for the nrEwid of RefXKOP. It needs
        /// both the data set and RefXKOP, and CzyIstniejeOsobaUmowa checks both before reading it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CzyOsobaPosiadaUmowy
        {
            get { return dataset.KPKUPiC.WybierzUmowyOsoby(RefXKOP.nrEwid).Length > 0; }
        }

        private bool widocznyPanelPrawy
        {
            get { return TrybWyborUmowy && dataset != null; }
        }

        /// <summary>
        /// Source of the person, contract and dictionary rows; it stays null until
        /// InicjowanieKomponentu, and the lookups in this control go through it.
        /// </summary>
        KPZATRDataSet dataset = null;

        public WarunkiUmowyPanel()
        {
            InitializeComponent();
            labelKomunikat.ForeColor = XKPDefaults.PayAttentionMessageColor;

        }

        /// <summary>
        /// Metoda inicjuje komponent obsługiwany przez obiekt klasy <see cref="KPZATRDataSet"/>.
        /// </summary>
        /// <param name="refdataset">Obiekt dataset.</param>
        public void InicjowanieKomponentu(KPZATRDataSet refdataset)
        {
            dataset = refdataset;
            // A picker that already exists is rebound to the new data set.
            if (refWykazUmowForm != null)
                refWykazUmowForm.InitKomponent(refdataset);
            // Clears the labels and tooltips first; the message written by the checks is then
            // wiped, so a freshly initialised control shows no message.
            UstawBladPusteWartosci();
            ResetKomunikat();

        }

        private bool CzyZainicjowanyDataSet()
        {
            if (dataset == null)
                SetKomunikat(KomunikatyXINFRA.XKP.XKP003("obszaru prezentacji warunków umowy"));
            return dataset != null;
        }

        /// <summary>
        /// The checks run in order: data set, the control's person, whether the person has any
        /// contract, and whether the selection holds both person and contract. The first failure
        /// returns false. Every failure except the missing data set writes its own message here.
        /// </summary>
        private bool CzyIstniejeOsobaUmowa()
        {
            if (dataset == null)
                return false;

            if (RefXKOP == null)
            {
                SetKomunikat(KomunikatyXINFRA.XKPSERWIS.XKPSERWIS001("WYBRANA OSOBA"));
                return false;
            }

            if (!CzyOsobaPosiadaUmowy)
            {
                SetKomunikat(KomunikatyKP.KPZATR.KP015);
                return false;
            }

            // A missing person or contract in the selection stops the display. A message is shown
            // only when AllowMessage_NieWskazanoUmowy is true.
            if (RefWybranaOsobaUmowa == null || RefWybranaOsobaUmowa.RefXKOP == null
                || RefWybranaOsobaUmowa.RefKPKUPiC == null)
            {
                if (AllowMessage_NieWskazanoUmowy)
                {
                    if (alternatemessage_NieWskazanoUmowy == null || alternatemessage_NieWskazanoUmowy.Length < 1)
                        SetKomunikat(KomunikatyKP.KPZATR.KP006(" dla wybranej osoby, do prezentacji warunków zatrudnienia"));
                    else
                        SetKomunikat(alternatemessage_NieWskazanoUmowy);
                }
                else
                    ResetKomunikat();
                return false;
            }
            return true;
        }

        private void SetKomunikat(String komunikat)
        {
            labelKomunikat.Text = komunikat;
        }

        private void ResetKomunikat()
        {
            labelKomunikat.Text = "";
        }

        void UstawNoweWartosci()
        {
            // Layout is suspended while the six labels change and is resumed on both exits.
            tablepanel.SuspendLayout();

            Label lbl1 = labelKodNazwa;
            Label lbl2 = labelDataOd;
            Label lbl3 = labelDataDo;
            Label lbl6 = labelPodstDodat;

            
            labelSposobZakoncz.Text = labelDataZakoncz.Text = lbl6.Text = lbl3.Text = lbl2.Text= lbl1.Text = "";
            // On failure the event fires even when no change was detected, so listeners learn the
            // display is empty; the flag is cleared first.
            if (!CzyZainicjowanyDataSet() || !CzyIstniejeOsobaUmowa())
            {
                tablepanel.ResumeLayout();
                zmianaOsobyUmowy = false;
                if (OsobaUmowa_Changed != null)
                    OsobaUmowa_Changed(this, null);

                return;
            }

            ResetKomunikat();
            

            KPKUPiC umowa = RefWybranaOsobaUmowa.RefKPKUPiC;
            // The contract row is looked up again to reach its parent dictionary row for the type
            // name; with no row or no parent the name stays empty.
            KPZATRDataSet.KPKUPiCRow kupucrow = dataset.KPKUPiC.FindByTypUmowyNrEwidNrUmowy(umowa.typUmowy.ToString(), umowa.nrEwid, umowa.nrUmowy);
            KPZATRDataSet.KPSlUmowyRow rowType = null;
            if (kupucrow != null)
                rowType = kupucrow.GetParentRow(dataset.RelationKPSlUmowy_KPKUPiC) as KPZATRDataSet.KPSlUmowyRow;
            String typumowy = "";
            if (rowType != null)
                typumowy = rowType.Nazwa;

            String data_do = "";
            data_do = XKPDate.ToShortDateString(umowa.dataUmowyDo);

            String data_zakoncz = "";
            // The termination date also serves as the reference date for the termination code
            // description below.
            DateTime dzako = XKPConst.DataMinimalna;
            data_zakoncz = XKPDate.ToShortDateString(umowa.dataZakoncz);
            dzako = umowa.dataZakoncz;

            String sposob_zakoncz = "";
            // With a code, the text is the code followed by the dictionary name valid at the
            // termination date, or the code alone if no name is found; without a code it stays
            // empty.
            if (umowa.kodZakoncz != null)
            {
                sposob_zakoncz = umowa.kodZakoncz;
                KPZATRDataSet.KPSlZUmowyRow zumrow = KPSlZUmowyInfraTable.OpisSymboluWgDaty(umowa.typUmowy, umowa.kodZakoncz, dzako, dataset.KPSlZUmowy) as KPZATRDataSet.KPSlZUmowyRow;
                sposob_zakoncz += zumrow == null ? "" : " " + zumrow.Nazwa;
            }

            
            labelKodNazwa.Text = umowa.kodUmowy + " " + typumowy;
            // Tooltips repeat the two widest texts, which AutoEllipsis can cut short.
            tooltip.SetToolTip(labelKodNazwa, labelKodNazwa.Text);
            labelDataOd.Text = XKPDate.ToShortDateString(umowa.dataUmowyOd);
            labelDataDo.Text = data_do;
            labelPodstDodat.Text = StrukturyDanychKP.TypUmowyOPrace.OpisSymbolu(umowa.podstDodat);
            labelDataZakoncz.Text = data_zakoncz;
            labelSposobZakoncz.Text = sposob_zakoncz;
            tooltip.SetToolTip(labelSposobZakoncz, labelSposobZakoncz.Text);

            tablepanel.ResumeLayout();

            // The flag is cleared before the handler runs, so each detected change is reported
            // once.
            if (zmianaOsobyUmowy && OsobaUmowa_Changed != null)
            {
                zmianaOsobyUmowy = false;
                OsobaUmowa_Changed(this, null);
            }
 
        }

        /// <summary>
        /// Clears the labels like UstawNoweWartosci and also drops all tooltips. It runs the checks
        /// only for the messages they write, and clears the message when both pass.
        /// </summary>
        private void UstawBladPusteWartosci()
        {
            tablepanel.SuspendLayout();

            Label lbl1 = labelKodNazwa;
            Label lbl2 = labelDataOd;
            Label lbl3 = labelDataDo;
            Label lbl6 = labelPodstDodat;

            labelSposobZakoncz.Text = labelDataZakoncz.Text = lbl6.Text = lbl3.Text = lbl2.Text = lbl1.Text = "";
            tooltip.RemoveAll();
            if (CzyZainicjowanyDataSet() && CzyIstniejeOsobaUmowa())
                ResetKomunikat();

            tablepanel.ResumeLayout();

            // Unlike the failure branch of UstawNoweWartosci, the event fires here only for a
            // detected change.
            if (zmianaOsobyUmowy && OsobaUmowa_Changed != null)
            {
                zmianaOsobyUmowy = false;
                OsobaUmowa_Changed(this, null);
            }
        }


        #region DesignerStuff
        /// <summary>
        /// Designer-created controls; labelKomunikat shows the check messages under the contract
        /// row.
        /// </summary>
        private Panel panelPrawy;
        private Panel panelContent;
        private TableLayoutPanel tablepanel;
        private IContainer components = null;
        private Label labelSposobZakoncz;
        private Label labelDataZakoncz;
        private Label labelPodstDodat;
        private Label labelDataDo;
        private Label labelKodNazwa;
        private Label labelDataOd;
        private Panel panelKomunikat;
        private Label labelKomunikat;
        private ToolTip tooltip;
        private HelpButton helpButton;


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The picker is not in components, so it is disposed here explicitly and the reference
            // is dropped.
            if (disposing && refWykazUmowForm != null)
            {
                refWykazUmowForm.Dispose();
                refWykazUmowForm = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a right-docked panel holding the picker button and a content panel with a
        /// one-row, six-column table above the message line. The two outer columns share the spare
        /// width equally, and the four inner columns are 80 pixels each.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelPrawy = new System.Windows.Forms.Panel();
            this.helpButton = new Infra.KP.Komponent.KPZATR.HelpButton();
            this.panelContent = new System.Windows.Forms.Panel();
            this.panelKomunikat = new System.Windows.Forms.Panel();
            this.labelKomunikat = new System.Windows.Forms.Label();
            this.tablepanel = new System.Windows.Forms.TableLayoutPanel();
            this.labelSposobZakoncz = new System.Windows.Forms.Label();
            this.labelDataZakoncz = new System.Windows.Forms.Label();
            this.labelPodstDodat = new System.Windows.Forms.Label();
            this.labelDataDo = new System.Windows.Forms.Label();
            this.labelKodNazwa = new System.Windows.Forms.Label();
            this.labelDataOd = new System.Windows.Forms.Label();
            this.tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.panelPrawy.SuspendLayout();
            this.panelContent.SuspendLayout();
            this.panelKomunikat.SuspendLayout();
            this.tablepanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelPrawy
            // 
            this.panelPrawy.Controls.Add(this.helpButton);
            this.panelPrawy.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelPrawy.Location = new System.Drawing.Point(617, 0);
            this.panelPrawy.Name = "panelPrawy";
            this.panelPrawy.Size = new System.Drawing.Size(31, 42);
            this.panelPrawy.TabIndex = 3;
            // 
            // helpButton
            // 
            this.helpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.helpButton.Location = new System.Drawing.Point(4, 4);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(24, 20);
            this.helpButton.TabIndex = 0;
            this.helpButton.Text = "...";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.panelKomunikat);
            this.panelContent.Controls.Add(this.tablepanel);
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(0, 0);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(617, 42);
            this.panelContent.TabIndex = 4;
            // 
            // panelKomunikat
            // 
            this.panelKomunikat.Controls.Add(this.labelKomunikat);
            this.panelKomunikat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelKomunikat.Location = new System.Drawing.Point(0, 26);
            this.panelKomunikat.Name = "panelKomunikat";
            this.panelKomunikat.Size = new System.Drawing.Size(617, 16);
            this.panelKomunikat.TabIndex = 5;
            // 
            // labelKomunikat
            // 
            this.labelKomunikat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelKomunikat.Location = new System.Drawing.Point(0, 0);
            this.labelKomunikat.Name = "labelKomunikat";
            this.labelKomunikat.Size = new System.Drawing.Size(617, 16);
            this.labelKomunikat.TabIndex = 0;
            this.labelKomunikat.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tablepanel
            // 
            this.tablepanel.AutoScroll = true;
            this.tablepanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tablepanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tablepanel.ColumnCount = 6;
            this.tablepanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tablepanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tablepanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tablepanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tablepanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tablepanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tablepanel.Controls.Add(this.labelSposobZakoncz, 5, 0);
            this.tablepanel.Controls.Add(this.labelDataZakoncz, 4, 0);
            this.tablepanel.Controls.Add(this.labelPodstDodat, 3, 0);
            this.tablepanel.Controls.Add(this.labelDataDo, 2, 0);
            this.tablepanel.Controls.Add(this.labelKodNazwa, 0, 0);
            this.tablepanel.Controls.Add(this.labelDataOd, 1, 0);
            this.tablepanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.tablepanel.Location = new System.Drawing.Point(0, 0);
            this.tablepanel.Name = "tablepanel";
            this.tablepanel.RowCount = 1;
            this.tablepanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tablepanel.Size = new System.Drawing.Size(617, 26);
            this.tablepanel.TabIndex = 4;
            // 
            // labelSposobZakoncz
            // 
            this.labelSposobZakoncz.AutoEllipsis = true;
            this.labelSposobZakoncz.AutoSize = true;
            this.labelSposobZakoncz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSposobZakoncz.Location = new System.Drawing.Point(474, 1);
            this.labelSposobZakoncz.Name = "labelSposobZakoncz";
            this.labelSposobZakoncz.Size = new System.Drawing.Size(139, 24);
            this.labelSposobZakoncz.TabIndex = 6;
            this.labelSposobZakoncz.Text = "sposób zakończenia";
            this.labelSposobZakoncz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelSposobZakoncz.UseCompatibleTextRendering = true;
            // 
            // labelDataZakoncz
            // 
            this.labelDataZakoncz.AutoEllipsis = true;
            this.labelDataZakoncz.AutoSize = true;
            this.labelDataZakoncz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDataZakoncz.Location = new System.Drawing.Point(393, 1);
            this.labelDataZakoncz.Name = "labelDataZakoncz";
            this.labelDataZakoncz.Size = new System.Drawing.Size(74, 24);
            this.labelDataZakoncz.TabIndex = 5;
            this.labelDataZakoncz.Text = "data zakończenia";
            this.labelDataZakoncz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDataZakoncz.UseCompatibleTextRendering = true;
            // 
            // labelPodstDodat
            // 
            this.labelPodstDodat.AutoEllipsis = true;
            this.labelPodstDodat.AutoSize = true;
            this.labelPodstDodat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPodstDodat.Location = new System.Drawing.Point(312, 1);
            this.labelPodstDodat.Name = "labelPodstDodat";
            this.labelPodstDodat.Size = new System.Drawing.Size(74, 24);
            this.labelPodstDodat.TabIndex = 4;
            this.labelPodstDodat.Text = "podstawowa / dodatkowa";
            this.labelPodstDodat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPodstDodat.UseCompatibleTextRendering = true;
            // 
            // labelDataDo
            // 
            this.labelDataDo.AutoEllipsis = true;
            this.labelDataDo.AutoSize = true;
            this.labelDataDo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDataDo.Location = new System.Drawing.Point(231, 1);
            this.labelDataDo.Name = "labelDataDo";
            this.labelDataDo.Size = new System.Drawing.Size(74, 24);
            this.labelDataDo.TabIndex = 3;
            this.labelDataDo.Text = "do dnia";
            this.labelDataDo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDataDo.UseCompatibleTextRendering = true;
            // 
            // labelKodNazwa
            // 
            this.labelKodNazwa.AutoEllipsis = true;
            this.labelKodNazwa.AutoSize = true;
            this.labelKodNazwa.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelKodNazwa.Location = new System.Drawing.Point(4, 1);
            this.labelKodNazwa.Name = "labelKodNazwa";
            this.labelKodNazwa.Size = new System.Drawing.Size(139, 24);
            this.labelKodNazwa.TabIndex = 2;
            this.labelKodNazwa.Text = "kod, nazwa umowy";
            this.labelKodNazwa.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelKodNazwa.UseCompatibleTextRendering = true;
            // 
            // labelDataOd
            // 
            this.labelDataOd.AutoEllipsis = true;
            this.labelDataOd.AutoSize = true;
            this.labelDataOd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDataOd.Location = new System.Drawing.Point(150, 1);
            this.labelDataOd.Name = "labelDataOd";
            this.labelDataOd.Size = new System.Drawing.Size(74, 24);
            this.labelDataOd.TabIndex = 1;
            this.labelDataOd.Text = "od dnia";
            this.labelDataOd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDataOd.UseCompatibleTextRendering = true;
            // 
            // WarunkiUmowyPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelPrawy);
            this.Name = "WarunkiUmowyPanel";
            this.Size = new System.Drawing.Size(648, 42);
            this.panelPrawy.ResumeLayout(false);
            this.panelContent.ResumeLayout(false);
            this.panelKomunikat.ResumeLayout(false);
            this.tablepanel.ResumeLayout(false);
            this.tablepanel.PerformLayout();
            this.ResumeLayout(false);

        }

        
        #endregion

    }
}
