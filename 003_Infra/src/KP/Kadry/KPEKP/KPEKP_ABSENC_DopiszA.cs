/*
 * Runs a modal dialog for adding or modifying one employee absence: its code, period (whole days
 * or hours), grant mode, source document, sickness code and family-care details. OtworzDoEdycji
 * resolves the contract the record belongs to and stores the context in fields. InitKontrolek
 * fills the controls for the chosen mode, and ShowDialog then blocks until the dialog closes. On
 * OK, buttonOK_Click checks the period and the document locally, then asks ICntrlAbsencje to fit
 * the period to working time, check the limit and save. The saved record goes to the owning
 * control and is returned to the caller. UstawWartoscDataPocz and blokadaZdarzeniaDataPocz keep
 * code-driven start-date changes from triggering schedule hour proposals. InitWgGodzinowa keeps
 * the end date and the suspension box consistent with the hourly flag.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Infra.XInfra;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Properties;
using Infra.Standardy;
using System.Data.SqlClient;
using Infra.Typy;
using Infra.Obliczenia;
using Infra.XInfra.XKP.Pomocnicze;
using System.Linq;
using Infra.Testy;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.KP.Wspolne.Model;

#endregion

namespace Infra.KP.Kadry.KPEKP
{        
    /// <summary>
    /// Constructing the form only wires events; the controls are filled and the dialog shown by
    /// OtworzDoEdycji, which must run first because InitKontrolek and buttonOK_Click read the
    /// context fields it sets.
    /// </summary>
    public class KPEKP_ABSENC_DopiszA : Form
    {
        #region Inicjalizacja

        private Infra.XInfra.XKP.StrukturyDanychKP.KPLimitAbsStan2 limitabsstan;
        /// <summary>
        /// True only while UstawWartoscDataPocz writes the start date, so
        /// datapoczInfraDate_ValueChanged does not replace the time fields with a schedule
        /// proposal.
        /// </summary>
        private bool blokadaZdarzeniaDataPocz = false;
        /// <summary>
        /// Set from the ponadLimit argument of OtworzDoEdycji and passed unchanged to both the
        /// limit check and the save call.
        /// </summary>
        private bool dopiszPonadLimit = false;
        /// <summary>
        /// refctrl is kept as refCtrl, which is used for the period check, the absence dictionary,
        /// the data set and the employee name in messages.
        /// </summary>
        public KPEKP_ABSENC_DopiszA(CtrlKPEKP_ABSENC refctrl)
        {
            InitializeComponent();

            // The designer sets buttonOK as AcceptButton; clearing it here means Enter in a field
            // does not press OK, so buttonOK_Click runs only from the button itself.
            this.AcceptButton = null;
            refCtrl = refctrl;
            // The absence code is filled by the search handler and by InitKontrolek.
            absencjaProstySlownik.ReadOnly = true;

            TrybUdzieleniaList tryb = new TrybUdzieleniaList();
            // The empty entry at index 0 is what InitKontrolek selects when adding, and
            // trybInfraCombo_SelectedValueChanged treats it as no mode, leaving the document type
            // editable.
            tryb.Insert(0, TrybUdzielenia.Pusty);

            trybInfraCombo.DataSource = tryb;
            trybInfraCombo.ValueMember = "Symbol";
            trybInfraCombo.DisplayMember = "Opis";

            RodzajDokumZrodlList dokum = new RodzajDokumZrodlList();
            // The empty document type is the case in which Sprawdz_Cechy_Dokumentu skips the
            // document date checks.
            dokum.Insert(0, RodzajDokumZrodl.Pusty);

            rodzajdokInfraCombo.DataSource = dokum;
            rodzajdokInfraCombo.ValueMember = "Symbol";
            rodzajdokInfraCombo.DisplayMember = "Opis";

            datadokInfraDate.NullText = "";
            // A blank document date then reads as a database null, which the save call turns into
            // a null date.
            datadokInfraDate.EmptyAsNull = true;

            absencjaProstySlownik.OnSzukajClick +=   new Szukaj(absencjaProstySlownik_OnSzukajClick);
            godzinowaCheckBox.CheckedChanged += new EventHandler(godzinowaCheckBox_CheckedChanged);
            // All four date and time fields share one Validated handler, so the end date is
            // re-derived after any of them changes.
            datapoczInfraDate.Validated += new EventHandler(dataczasabsencji_Validated);
            datakoncInfraDate.Validated += new EventHandler(dataczasabsencji_Validated);
            czaspoczInfraDate.Validated += new EventHandler(dataczasabsencji_Validated);
            czaskoncInfraDate.Validated += new EventHandler(dataczasabsencji_Validated);
            trybInfraCombo.SelectedValueChanged += new EventHandler(trybInfraCombo_SelectedValueChanged);
            rodzajdokInfraCombo.SelectedValueChanged += new EventHandler(rodzajdokInfraCombo_SelectedValueChanged);

            // Neither group handler sets e.Cancel, so focus can always leave a group; problems
            // only show as error marks until OK is pressed.
            groupboxOkresAbsencji.Validating += new System.ComponentModel.CancelEventHandler(groupboxOkresAbsencji_Validating);
            groupboxCechy.Validating += new System.ComponentModel.CancelEventHandler(groupboxCechy_Validating);

            buttonOK.Click += new EventHandler(buttonOK_Click);

            infraFormExtender.ExtendForm();
        }

        /// <summary>
        /// Every code-driven change of the start date goes through here, so values such as a
        /// trimmed period are not overwritten by schedule hours from the ValueChanged handler.
        /// </summary>
        private void UstawWartoscDataPocz(DateTime data)
        {
            blokadaZdarzeniaDataPocz = true;
            datapoczInfraDate.Value = data;
            blokadaZdarzeniaDataPocz = false;
        }



        /// <summary>
        /// An empty or null mode unlocks the document type. Any other mode locks it: Oddelegowanie
        /// selects the business-trip document, and Plan, TelZadanie and Wniosek select the leave
        /// request. Setting the type also runs rodzajdokInfraCombo_SelectedValueChanged, which for
        /// a leave request clears and locks the number.
        /// </summary>
        private void trybInfraCombo_SelectedValueChanged(object sender, EventArgs e)
        {
            if (trybInfraCombo.SelectedValue == null || trybInfraCombo.SelectedValue.ToString() == TrybUdzielenia.Pusty.Symbol)
            {
                rodzajdokInfraCombo.ReadOnly = false;
            }
            else
            {
                if      (trybInfraCombo.SelectedValue.ToString() == TrybUdzielenia.Oddelegowanie.Symbol)
                    rodzajdokInfraCombo.SelectedValue = RodzajDokumZrodl.DelegacjaSluzbowa.Symbol;
                else if (trybInfraCombo.SelectedValue.ToString() == TrybUdzielenia.Plan.Symbol)
                    rodzajdokInfraCombo.SelectedValue = RodzajDokumZrodl.WniosekUrlop.Symbol;
                else if (trybInfraCombo.SelectedValue.ToString() == TrybUdzielenia.TelZadanie.Symbol)
                    rodzajdokInfraCombo.SelectedValue = RodzajDokumZrodl.WniosekUrlop.Symbol;
                else if (trybInfraCombo.SelectedValue.ToString() == TrybUdzielenia.Wniosek.Symbol)
                    rodzajdokInfraCombo.SelectedValue = RodzajDokumZrodl.WniosekUrlop.Symbol;
                
                // The lock also applies to a mode with no mapping above, which keeps whatever
                // document type was selected before.
                rodzajdokInfraCombo.ReadOnly = true;
            }
        }

        /// <summary>
        /// The result is discarded; only the error mark on the document date changes.
        /// </summary>
        void groupboxCechy_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Sprawdz_Cechy_Dokumentu();
        }

        void groupboxOkresAbsencji_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The end date is aligned first, so the check sees the same period that OK would send.
            InitWgGodzinowa();
            Sprawdz_Okres_Absenc();
        }

        // Obsługa pola "godzinowa" (czy dzień/godziny)
        private void godzinowaCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            InitWgGodzinowa();
            if (godzinowaCheckBox.Checked)
            {
                // Ticking the box proposes working hours for the current start date, while
                // unticking only hides the time fields through InitWgGodzinowa.
                DajPropozycjeGodzinAbsencji(datapoczInfraDate.Value);
            }
        }

        // Obsługa pól z datą i czasem absencji
        private void dataczasabsencji_Validated(object sender, EventArgs e)
        {
            // Only the sender's mark is cleared; Sprawdz_Okres_Absenc resets the start and end
            // date marks itself on its next run.
            errorprovider.SetError(sender as Control, null);
            InitWgGodzinowa();
        }

        private void rodzajdokInfraCombo_SelectedValueChanged(object sender, EventArgs e)
        {
            // The index test keeps SelectedValue from being read when nothing is selected, which
            // InitKontrolek sets in add mode with index -1. A leave request has no number, so the
            // field is cleared and locked; any other type makes it editable again.
            if (rodzajdokInfraCombo.SelectedIndex >= 0 && rodzajdokInfraCombo.SelectedValue.ToString() == RodzajDokumZrodl.WniosekUrlop.Symbol)
            {
                numerdokInfraText.Text = "";
                numerdokInfraText.ReadOnly = true;
            }
            else
                numerdokInfraText.ReadOnly = false;
        }

        /// <summary>
        /// Steps run in a fixed order: local period check, document check, form validation, fitting
        /// to working time, limit check, save. Any failure returns with the dialog still open, and
        /// the form closes only after a successful save.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            bool oktowon = true;
            OkresAbsencjiException okresabsexception = Sprawdz_Okres_Absenc();
            if (okresabsexception != null)
            {
                oktowon = false;
                // A message without details gets a simple warning, while one with details gets the
                // full error box that includes the exception.
                if (okresabsexception.DetailsMessage.Length < 1)
                    OknaDialogowe.AsteriskSzablon(okresabsexception.Message); 
                else 
                    ErrorMessageBox.Show(XKPDefaults.ErrorMessageTitle, okresabsexception.Message, okresabsexception.DetailsMessage, okresabsexception, this);
            }

            // The document check runs even after a period failure, so all error marks appear at
            // once.
            bool okcechoweq = Sprawdz_Cechy_Dokumentu();
            if (oktowon && okcechoweq)
            {
                // If the form extender's validation fails, nothing is sent to the service or
                // saved.
                if (!InfraFormExtender.Validate(this))
                    return;

                ICntrlAbsencje ctrl = Testy.IoC.DajObiekt<ICntrlAbsencje>();

                bool godzinowa = this.godzinowaCheckBox.Checked;

                // Only the date parts are used, with times added from the time fields in hourly
                // mode and zero otherwise. For example, a day absence from the 3rd to the 5th
                // becomes 3rd 00:00 to 5th 00:00. An hourly one from 22:00 to 06:00 starting on
                // the 3rd has its end date on the 4th (set by InitWgGodzinowa), giving 3rd 22:00
                // to 4th 06:00.
                DateTime dataod = this.datapoczInfraDate.Value.Date;
                DateTime datado = this.datakoncInfraDate.Value.Date;

                WymiarCzasuHMS gdo = WymiarCzasuHMS.Zero;
                WymiarCzasuHMS gdz = WymiarCzasuHMS.Zero;
                if (godzinowa)
                {
                    gdo = new WymiarCzasuHMS(this.czaspoczInfraDate.Value);
                    gdz = new WymiarCzasuHMS(this.czaskoncInfraDate.Value);
                }
                                
                string rodzdoku = string.Empty;
                if (rodzajdokInfraCombo.SelectedValue != null)
                {
                    rodzdoku = rodzajdokInfraCombo.SelectedValue.ToString();
                }

                UmowaIdentyfikator umowa = new UmowaIdentyfikator(
                    refKPKUPiC.nrEwid,
                    KPEnumParser.DajTypUmowy(refKPKUPiC.typUmowy.ToString()),
                    refKPKUPiC.nrUmowy);

                PrzedzialCzasu przedzial = new PrzedzialCzasu(dataod + (TimeSpan)gdo, datado + (TimeSpan)gdz);

                // The result replaces the entered interval; the message below treats null as the
                // whole period lying outside the employee's working time.
                przedzial = ctrl.SPR_ABSUP_Godz(umowa,
                    przedzial,
                    godzinowa ? CzasAbsencjiEnum.HMS : CzasAbsencjiEnum.DNI);

                if(przedzial == null)
                {
                    MessageBox.Show("Okres absencji w całości poza czasem pracy pracownika, skoryguj czas absencji", "Rejestracja absencji", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // The fitted period is written back so the user sees what will be checked, through
                // UstawWartoscDataPocz so no hour proposal overwrites it.
                UstawWartoscDataPocz(przedzial.DataOd.Value.Date);
                datakoncInfraDate.Value = przedzial.DataDo.Value.Date;

                if (godzinowa)
                {
                    this.czaspoczInfraDate.Value = przedzial.DataOd.Value;
                    this.czaskoncInfraDate.Value = przedzial.DataDo.Value;
                }

                // The limit check gets the fitted period, an empty mode when no mode is selected,
                // and the existing absence number only in modify mode (null when adding).
                WalidacjaAbsencji walidacja = ctrl.SPR_ABSUP_Limit(
                    umowa,
                    rok,
                    this.absencjaProstySlownik.Text,
                    godzinowa ? CzasAbsencjiEnum.HMS : CzasAbsencjiEnum.DNI,
                    przedzial,
                    trybInfraCombo.SelectedValue == null ? TrybUdzieleniaAbsencjiEnum.Pusty : KPEnumParser.DajTrybUdzieleniaAbsencji(trybInfraCombo.SelectedValue.ToString()),
                    trybPracy == TrybPracyDopiszModyfikujEnum.Dopisz? null : (int?)retKPAbsenc.nrAbsencji,
                    true,
                    dopiszPonadLimit);

                // All reasons are listed, one per line, and nothing is saved.
                if (!walidacja.CzyAbsencjaPoprawna)
                {
                    OknaDialogowe.AsteriskSzablon("Nie można zarejestrować absencji z następujących powodów:" + Environment.NewLine + string.Join(Environment.NewLine, walidacja.KomentarzeBlad.ToArray()));
                    return;
                }

                // A shortened period is shown in the fields and explained to the user, and the
                // save then continues with it without asking again.
                if (walidacja.CzySkroconoAbsencje)
                {
                    UstawWartoscDataPocz(walidacja.OkresAbsencji.DataOd.Value.Date);
                    datakoncInfraDate.Value = walidacja.OkresAbsencji.DataDo.Value.Date;

                    if (godzinowa)
                    {
                        this.czaspoczInfraDate.Value = walidacja.OkresAbsencji.DataOd.Value;
                        this.czaskoncInfraDate.Value = walidacja.OkresAbsencji.DataDo.Value;
                    }

                    MessageBox.Show(string.Join(Environment.NewLine, walidacja.KomentarzeSkrot.ToArray()),"Rejestracja absencji", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                try
                {
                    // The save uses walidacja.OkresAbsencji, the period after fitting and limit
                    // trimming, not the raw fields, and takes its hours from that period's times
                    // of day. The relationship is the first character of the item text, for
                    // example '1' from "1 - Dziecko", which is the key InitKontrolek's switch
                    // reads back. The birth date is sent only when the care group is enabled and
                    // the year is after 1900.
                    retKPAbsenc = ctrl.KPEKP_ABS_Zapisz(refKPKUPiC.nrEwid,
                                            refKPKUPiC.typUmowy.ToString(),
                                            refKPKUPiC.nrUmowy,
                                            this.absencjaProstySlownik.Text,
                                            XKPConst.SymbolModulu,
                                            rok,
                                            this.datadokInfraDate.ValueIsDbNull ? (DateTime?)null : this.datadokInfraDate.Value.Date,
                                            trybInfraCombo.SelectedValue == null ? TrybUdzieleniaAbsencjiEnum.Pusty : KPEnumParser.DajTrybUdzieleniaAbsencji(trybInfraCombo.SelectedValue.ToString()),
                                            godzinowa ? CzasAbsencjiEnum.HMS : CzasAbsencjiEnum.DNI,
                                            walidacja.OkresAbsencji.DataOd.Value.Date,
                                            walidacja.OkresAbsencji.DataDo.Value.Date,
                                            new WymiarCzasuHMS(walidacja.OkresAbsencji.DataOd.Value),
                                            new WymiarCzasuHMS(walidacja.OkresAbsencji.DataDo.Value),
                                            this.zawieszaCheckBox.Checked,
                                            rodzdoku,
                                            this.numerdokInfraText.Text,
                                            trybPracy == TrybPracyDopiszModyfikujEnum.Dopisz? null : (int?)retKPAbsenc.nrAbsencji,
                                            txtKodChoroby.Text,
                                            true,
                                            true,
                                            dopiszPonadLimit, //dopisz ponad limit 
                                            (grbOpieka.Enabled && dtpDataUrCzRo.Value.Year > 1900) ? (DateTime?)dtpDataUrCzRo.Value : null,
                                            (cmbPokrewienstwo.SelectedIndex < 0) ? (char?)null : cmbPokrewienstwo.Text[0],
                                            txtNazwiskoImieCzRo.Text,
                                            txtPodstawaPrawna.Text
                        );
                    // The data set is updated only after the save call returned; if it throws,
                    // retKPAbsenc keeps its previous value.
                    refCtrl.ZapamietanieDanychDataSet(retKPAbsenc, true);

                    if (zawieszaCheckBox.Checked)
                    {
                        MessageBox.Show("Umowa z pracownikiem " + refCtrl.XKop.imie1 +
                                        " " + refCtrl.XKop.nazwisko + " została zawieszona na okres " +
                                        dataod.ToShortDateString() + " do " + datado.ToShortDateString() + ".",
                                        "Zawieszenie umowy",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    }

                    Close();
                }
                catch (Exception ex)
                {
                    // The dialog stays open after a save error so the user can correct the data or
                    // cancel.
                    OknaDialogowe.ErrorSzablon("Wystąpił błąd podczas zapisu danych o absencji: " + ex.Message, "Zapis danych", ex);
                }
            }
        }

        /// <summary>
        /// The picker is limited to the settlement period that contains the first day of the
        /// selected year. If no such period exists, a message is shown and the picker does not
        /// open. Cancelling the picker (null) leaves the code unchanged.
        /// </summary>
        private void absencjaProstySlownik_OnSzukajClick(object sender, EventArgs args)
        {
            OkresObrachKP okresobrach = refCtrl.Ctrl_XSlSkPl.OkresyObrachKP.WybierzOkresObrachNaDzien(XKPDate.PoczatekRoku(this.rok));
            if (okresobrach == null)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP017(XKPDate.PoczatekRoku(rok)));
            }
            else
            {
                XSlSkPl selektor = refCtrl.Ctrl_XSlSkPl.WywolaniePomocAbsencje(okresobrach.IdOkresO, absencjaProstySlownik.Wartosc as XSlSkPl, this);
                if (selektor != null)
                {
                    absencjaProstySlownik.Text = selektor.kodSkl;
                }
            }
        }

        /// <summary>
        /// Returns null when the period is valid, otherwise the exception, whose messages are also
        /// placed as error marks on the fields they name. A missing contract, record or dictionary
        /// entry gives an exception without field marks. The rules themselves come from
        /// refCtrl.Sprawdz_Okres_Absenc, which reports problems by throwing OkresAbsencjiException.
        /// </summary>
        private OkresAbsencjiException Sprawdz_Okres_Absenc()
        {
            OkresAbsencjiException errorokab = new OkresAbsencjiException();

            errorprovider.SetError(datakoncInfraDate, "" );
            errorprovider.SetError(datapoczInfraDate, "");

            if (this.refKPKUPiC == null || this.retKPAbsenc == null)
            {
                errorokab.OkresAbsencjiExceptionMessage = KomunikatyXINFRA.XKP.XKP027(obiektedycji_Nazwa);
                return errorokab;
            }
            else if (this.refXSlSkPl == null)
            {
                errorokab.OkresAbsencjiExceptionMessage = KomunikatyXINFRA.XKP.XKP001("SKŁADNIKA ABSENCJI");
                return errorokab;
            }

            // The check works on a new KPAbsenc built from retKPAbsenc, with its period fields
            // taken from the form.
            KPAbsenc absencja = new KPAbsenc(retKPAbsenc);
            absencja.dataOd = datapoczInfraDate.Value.Date;
            absencja.dataDo = datakoncInfraDate.Value.Date;
            absencja.godzRozpocz = czaspoczInfraDate.Value;
            absencja.godzZakoncz = czaskoncInfraDate.Value;
            absencja.godzinowa = godzinowaCheckBox.Checked;

            if (absencja.godzinowa == false)
            {
                // In day mode the times are replaced by the minimum and maximum constants, so the
                // times hidden in the time fields do not affect the check.
                absencja.godzRozpocz = XKPConst.DataMinimalna;
                absencja.godzZakoncz = XKPConst.DataMaksymalna;
            }

            try
            {
                refCtrl.Sprawdz_Okres_Absenc(rok, refKPKUPiC, absencja, refXSlSkPl);
            }
            catch (OkresAbsencjiException okre)
            {
                //wyświetlamy błąd pod dataDo
                if (okre.DetailsMessage.Length < 1)
                    errorprovider.SetError(datakoncInfraDate, okre.Message);
                // A later SetError on the same control replaces the earlier one, so a specific
                // end-date message wins over the general one placed there above.
                if (okre.DataOdMessage.Length > 0)
                    errorprovider.SetError(datapoczInfraDate, okre.DataOdMessage);
                if (okre.DataDoMessage.Length > 0)
                    errorprovider.SetError(datakoncInfraDate, okre.DataDoMessage);
                if (okre.GodzRozpoczMessage.Length > 0)
                    errorprovider.SetError(czaspoczInfraDate, okre.GodzRozpoczMessage);
                if (okre.GodzZakonczMessage.Length > 0)
                    errorprovider.SetError(czaskoncInfraDate, okre.GodzZakonczMessage);
                return okre;
            }

            return null;
        }

        /// <summary>
        /// No document type, or the empty one, means there is nothing to check. Otherwise the
        /// document date must be set and no earlier than 1980; for example, a date in 1975 marks
        /// the field and returns false.
        /// </summary>
        private bool Sprawdz_Cechy_Dokumentu()
        {
            errorprovider.SetError(datadokInfraDate, "");
            if (rodzajdokInfraCombo.SelectedValue == null || rodzajdokInfraCombo.SelectedValue.ToString() == RodzajDokumZrodl.Pusty.Symbol)
                return true;

            bool okdatadok = true;
            if (datadokInfraDate.Value == XKPConst.DataZerowa)
            {
                errorprovider.SetError(datadokInfraDate, KomunikatyXINFRA.XKP.XKP018("DATA DOKUMENTU ŹRÓDŁOWEGO"));
                okdatadok = false;
            }
            else if (datadokInfraDate.Value.Year < 1980)
            {
                errorprovider.SetError(datadokInfraDate, KomunikatyXINFRA.XKP.XKP040("DATA DOKUMENTU ŹRÓDŁOWEGO", ""));
                okdatadok = false;
            }
            return okdatadok;
        }
        


        /// <summary>
        /// Tracks whether the form height has already been reduced by the other-contract panel. It
        /// starts false, matching the designer, where the panel is visible, so each call to
        /// InitKontrolek changes the height only when the panel's state actually flips.
        /// </summary>
        private bool innaUmowaUkryta;

        /// <summary>
        /// Fills every control from kpabsenc according to trybPracy and sets which fields are
        /// editable. The mode combo and the suspension box are set first from the record and the
        /// dictionary entry, then overwritten by the add or modify branch.
        /// </summary>
        private void InitKontrolek(KPAbsenc kpabsenc)
        {
            errorprovider.Clear();
            SuspendLayout();

            this.Text = (trybPracy == TrybPracyDopiszModyfikujEnum.Dopisz? "Dopisywanie" : "Modyfikacja")+" absencji";

            // In add mode this is reset to the empty entry further down.
            trybInfraCombo.SelectedValue = kpabsenc.trybUdzielenia.ToString();

            absencjaProstySlownik.Text = kpabsenc.kodAbsencji;

            XSlSkPl selektor2;
            // The suspension tick follows the dictionary entry's zawieszaUmowe flag; in modify
            // mode the record's own zawiesza value replaces it below.
            if (absencjaProstySlownik.Wartosc != null)
            {
                 selektor2 = absencjaProstySlownik.Wartosc as XSlSkPl;
                if (selektor2.zawieszaUmowe == true)
                {
                    zawieszaCheckBox.Checked = true;
                }
                else
                {
                    zawieszaCheckBox.Checked = false;
                }
            }
            else
            {
                zawieszaCheckBox.Checked = false;
            }


            // refXSlSkPl is the entry that Sprawdz_Okres_Absenc requires and InitWgGodzinowa reads
            // when unlocking the suspension box.
            refXSlSkPl = XSlSkPl.DajObiekt(kpabsenc.kodAbsencji);
            XSlSkPl selektor = XSlSkPl.DajObiekt(kpabsenc.kodAbsencji);
            if (selektor != null)
            {
                // The care group is enabled for types starting with "C" only when paired with one
                // of the four listed ZUS codes, and for any type starting with "O" or "Y". For
                // example, a "C" type with another code keeps it disabled.
                if ((selektor.typSkPl.StartsWith("C") && (selektor.kodZusP == "311" ||
                                                           selektor.kodZusP == "312" ||
                                                           selektor.kodZusP == "325" ||
                                                           selektor.kodZusP == "327")) ||
                                                           selektor.typSkPl.StartsWith("O") 
                                                           || selektor.typSkPl.StartsWith("Y"))
                {
                    grbOpieka.Enabled = true;
                }
                else
                {
                    grbOpieka.Enabled = false;
                }
            }
            else
            {
                grbOpieka.Enabled = false;
            }


            // #34275 - przypisanie wartości domyślnych
            if (trybPracy == TrybPracyDopiszModyfikujEnum.Dopisz)
            {
                // Defaults for a new absence: both dates today, start time at the current hour and
                // minute, end 30 minutes later (10:17 gives 10:17 to 10:47).
                UstawWartoscDataPocz(DateTime.Now);
                datakoncInfraDate.Value = DateTime.Now;
                czaspoczInfraDate.Value = XKPConst.DataMinimalna.AddHours(DateTime.Now.Hour).AddMinutes(DateTime.Now.Minute);
                czaskoncInfraDate.Value = czaspoczInfraDate.Value.AddMinutes(30);

                trybInfraCombo.SelectedIndex = 0;
                zawieszaCheckBox.ReadOnly = false; //dopisujemy absencję więc właśnie próbujemy zawiesić umowę (ale chyba tylko gdy to jest tak)
                godzinowaCheckBox.ReadOnly = false;
                absencjaProstySlownik.Select();
                rodzajdokInfraCombo.SelectedIndex = -1;
                numerdokInfraText.Text = "";
                txtKodChoroby.Text = "";

                datapoczInfraDate.Enabled = true;
                czaspoczInfraDate.Enabled = true;
                lblAbsencjaCzesciowoRozliczona.Visible = false;
                // For this leave type the hourly flag copies that of the first absence with the
                // same code and employee starting in the selected year, and stays unticked if
                // there is none. Ticking it raises the checkbox handler, which replaces the
                // default times with a schedule proposal.
                if (refXSlSkPl.typSkPl == TypySkladnikowPlac.SlownikA.UrlopOpieka.MaskaTypu)
                {
                    var absence = refCtrl.RefKPEKPDataSet.KPAbsenc.Cast<KPEKPDataSet.KPAbsencRow>().Where(r => r.KodAbsencji == kpabsenc.kodAbsencji
                        && r.NrEwid == kpabsenc.nrEwid
                        && r.DataOd.Year == this.rok).FirstOrDefault();
                    godzinowaCheckBox.Checked = absence != null && absence.Godzinowa;
                }

                cmbPokrewienstwo.SelectedIndex = -1;
                dtpDataUrCzRo.ValueIsDbNull = true;
                txtNazwiskoImieCzRo.Text = string.Empty;
                txtPodstawaPrawna.Text = string.Empty;
            }
            else
            {
                // In modify mode the flag, both dates, both times and the contract and absence
                // identifiers must be set, or the .Value reads throw InvalidOperationException.
                godzinowaCheckBox.Checked = kpabsenc.godzinowa.Value; //czy dzień czy godziny
                UstawWartoscDataPocz(kpabsenc.dataOd.Value);
                datakoncInfraDate.Value = kpabsenc.dataDo.Value;
                czaspoczInfraDate.Value = kpabsenc.godzRozpocz.Value;
                czaskoncInfraDate.Value = kpabsenc.godzZakoncz.Value;

                // A record already marked 'T' shows the box ticked and locked; otherwise it stays
                // editable.
                zawieszaCheckBox.Checked = (int?)kpabsenc.zawiesza == (int)'T' ? true : false;

                if ((int?)kpabsenc.zawiesza == (int)'T')
                    zawieszaCheckBox.ReadOnly = true;
                else
                    zawieszaCheckBox.ReadOnly = false;

                rodzajdokInfraCombo.SelectedValue = kpabsenc.syDokumentu;
                numerdokInfraText.Text = kpabsenc.nrDokumentu;
                if (kpabsenc.wniosekData.HasValue)
                {
                    datadokInfraDate.Value = kpabsenc.wniosekData.Value;
                }
                else
                {
                    datadokInfraDate.ValueIsDbNull = true;
                }
                // The day or hour kind of an existing absence cannot be changed.
                godzinowaCheckBox.ReadOnly = true;

                datapoczInfraDate.Select();

                // Math2.Max combines the last settled dates from payroll components and from
                // sickness benefits for this absence; when the result has a value, the start date
                // and start time are locked.
                DateTime? maxRozliczonyWyl = KPWyplatySkladniki.DajOstatniaDateRozliczonaDlaNrAbsencji(kpabsenc.typUmowy.Value, kpabsenc.nrEwid.Value, kpabsenc.nrAbsencji.Value);
                DateTime? maxRozliczonyZas = KPZasChor.DajOstatniaDateRozliczonaDlaNrAbsencji(kpabsenc.typUmowy.Value, kpabsenc.nrEwid.Value, kpabsenc.nrAbsencji.Value);

                DateTime? maxRozliczony = Math2.Max(maxRozliczonyWyl, maxRozliczonyZas);

                if (maxRozliczony.HasValue)
                {
                    //absencja jest już zarejestrowana i rozliczona, nie możemy zmieniać daty początkowej
                    //dopuszczamy zmianę końcowej o ile nie jest to dzień rozliczenia
                    datapoczInfraDate.Enabled = false;
                    czaspoczInfraDate.Enabled = false;

                    lblAbsencjaCzesciowoRozliczona.Text = "Absencja jest częściowo rozliczona";
                    lblAbsencjaCzesciowoRozliczona.Visible = true;
                    // If the record's end date equals the last settled date, the end date is
                    // locked too. For example, with the end on the 31st and settlement through the
                    // 31st it is locked, but with settlement through the 15th only the start is
                    // locked.
                    if (kpabsenc.dataDo.HasValue && kpabsenc.dataDo.Value == maxRozliczony.Value)
                    {
                        datakoncInfraDate.Enabled = false;
                        lblAbsencjaCzesciowoRozliczona.Text = "Absencja jest rozliczona";
                    }
                }
                else
                {
                    datapoczInfraDate.Enabled = true;
                    czaspoczInfraDate.Enabled = true;
                    lblAbsencjaCzesciowoRozliczona.Visible = false;
                }

                if (kpabsenc.pokrewienstwoCzR.HasValue)
                {
                    // Codes '1' to '3' map to indexes 0 to 2 of the relationship items; any other
                    // code leaves nothing selected.
                    switch ((char)kpabsenc.pokrewienstwoCzR)
                    {
                        case '1':
                            cmbPokrewienstwo.SelectedIndex = 0;
                            break;
                        case '2':
                            cmbPokrewienstwo.SelectedIndex = 1;
                            break;
                        case '3':
                            cmbPokrewienstwo.SelectedIndex = 2;
                            break;
                        default:
                        cmbPokrewienstwo.SelectedIndex = -1;
                            break;
                    }
                }
                else
                {
                    cmbPokrewienstwo.SelectedIndex = -1;
                }

                if (kpabsenc.dataUrodzCzR.HasValue)
                {
                    dtpDataUrCzRo.Value = kpabsenc.dataUrodzCzR.Value;
                }
                else
                {
                    dtpDataUrCzRo.ValueIsDbNull = true;
                }
                txtNazwiskoImieCzRo.Text = kpabsenc.nazwiskoImieCzR;

                txtPodstawaPrawna.Text = kpabsenc.podstawaPrawna;
                // For this document type the relationship and birth date become read-only, while
                // the name and legal basis stay editable.
                if (kpabsenc.syDokumentu == "eZLA")
                {
                    cmbPokrewienstwo.ReadOnly = true;
                    dtpDataUrCzRo.ReadOnly = true;
                }
                else
                {
                    cmbPokrewienstwo.ReadOnly = false;
                    dtpDataUrCzRo.ReadOnly = false;
                }

            }

            //Enabled dla txtKodChoroby 
            if (selektor != null && selektor.typSkPl.ToUpper()[0] == TypySkladnikowPlac.SlownikA.Chorobowe.MaskaTypu[0])
            {
                groupboxOkolicznosci.Enabled = false;
                txtKodChoroby.Enabled = true;
                if (this.trybPracy == TrybPracyDopiszModyfikujEnum.Modyfikuj)
                {
                    txtKodChoroby.Text = kpabsenc.opis10;
                }
            }
            else
            {
                groupboxOkolicznosci.Enabled = true;
                txtKodChoroby.Enabled = false;
                txtKodChoroby.Text = string.Empty;
            }


            // Sprawdź, czy edytowana absencja dotyczy innej umowy niż wybrana:
            if ((refKPKUPiC.nrUmowy != refKPKUPiCWybrana.nrUmowy || refKPKUPiC.typUmowy != refKPKUPiCWybrana.typUmowy) 
                || refKPKUPiC.nrEwid != refKPKUPiCWybrana.nrEwid)
            {
                // The form grows back only if an earlier call shrank it.
                if (innaUmowaUkryta) this.Height += pnlInnaUmowa.Height;
                innaUmowaUkryta = false;
                pnlInnaUmowa.Visible = true;

                // Pobranie umowy oraz wyświetlenie informacji
                ICntrlZatrudnienie ctrl = IoC.DajObiekt<ICntrlZatrudnienie>();
                KrotkieDaneUmowy krotkaUmowa = ctrl.DajUmoweKrotkieDane(new UmowaIdentyfikator(refKPKUPiC.nrEwid, refKPKUPiC.typUmowy, refKPKUPiC.nrUmowy));
                lblInnaUmowa.Text = "Wybrana absencja odnosi się do innej umowy:" + Environment.NewLine +
                    krotkaUmowa.KodINazwaUmowy + " od dnia: " + krotkaUmowa.DataUmowyOd.ToShortDateString();
                // An actual end date takes precedence and is marked as ended; otherwise the
                // contract's planned end is shown; with neither, only the start date appears.
                if (krotkaUmowa.DataZakoncz.HasValue)
                {
                    lblInnaUmowa.Text += " do dnia: " + krotkaUmowa.DataZakoncz.Value.ToShortDateString() + " zakończona";
                }
                else if (krotkaUmowa.DataUmowyDo.HasValue)
                {
                    lblInnaUmowa.Text += " do dnia: " + krotkaUmowa.DataUmowyDo.Value.ToShortDateString();
                }
            }
            else
            {
                // Otherwise the panel is hidden and the form shrinks by its height (once: the window is opened again).
                if (!innaUmowaUkryta)
                    this.Height -= pnlInnaUmowa.Height;
                innaUmowaUkryta = true;
                pnlInnaUmowa.Visible = false;
            }

            // Runs last, so time field visibility, the end date and the suspension lock match the
            // values set above.
            InitWgGodzinowa();
            ResumeLayout();
        }

        /// <summary>
        /// In hourly mode the end date always follows the start date: the same day when the start
        /// time is not after the end time, otherwise the next day (08:00 to 12:00 on the 3rd ends
        /// on the 3rd, 22:00 to 06:00 ends on the 4th). Hourly absences also clear and lock the
        /// suspension. In day mode the end date is editable, and the suspension box is editable
        /// only when the dictionary entry suspends contracts and the record being modified is not
        /// already suspending.
        /// </summary>
        private void InitWgGodzinowa()
        {
            if (godzinowaCheckBox.Checked)
            {
                czaspoczInfraDate.Visible = czaskoncInfraDate.Visible = true;
                datakoncInfraDate.ReadOnly = true;

                if (czaspoczInfraDate.Value.TimeOfDay <= czaskoncInfraDate.Value.TimeOfDay)
                {
                    UstawWartoscDataPocz(datapoczInfraDate.Value.Date);
                    datakoncInfraDate.Value = datapoczInfraDate.Value.Date;
                }
                else
                {
                    UstawWartoscDataPocz(datapoczInfraDate.Value.Date);
                    // The start was just reduced to its date, so this gives midnight of the
                    // following day.
                    datakoncInfraDate.Value = datapoczInfraDate.Value.AddDays(1);
                }
                zawieszaCheckBox.Checked = false;
                zawieszaCheckBox.ReadOnly = true;
            }
            else
            {
                czaspoczInfraDate.Visible = czaskoncInfraDate.Visible = false;
                datakoncInfraDate.ReadOnly = false;
                if (trybPracy == TrybPracyDopiszModyfikujEnum.Modyfikuj && retKPAbsenc.zawiesza == 'T')
                {
                    zawieszaCheckBox.ReadOnly = true;
                }
                else
                {
                    zawieszaCheckBox.ReadOnly = refXSlSkPl != null && refXSlSkPl.zawieszaUmowe ? false : true;
                }

            }
            datapoczInfraDate._IsOk();
        }

        /// <summary>
        /// Asks the schedules controller for working hours on the date, from the schedule or the
        /// calendar, and puts them on that date; for example, a 07:00 to 15:00 day on the 3rd gives
        /// 3rd 07:00 and 3rd 15:00. With an empty start date, or if the call throws, the time
        /// fields keep their values.
        /// </summary>
        private void DajPropozycjeGodzinAbsencji(DateTime data)
        {
            if (!datapoczInfraDate.ValueIsDbNull)
            {

                ICntrlHarmonogramy _ctrlHarmonogramy = IoC.DajObiekt<ICntrlHarmonogramy>();

                UmowaIdentyfikator umowa = new UmowaIdentyfikator(refKPKUPiC.nrEwid, KPEnumParser.DajTypUmowy(this.refKPKUPiC.typUmowy.ToString()), this.refKPKUPiC.nrUmowy);

                try
                {
                    char harmOrKal;
                    PrzedzialCzasu prz;
                    _ctrlHarmonogramy.DajGodzineRozpIZakPracyZHarmLubKal(data, umowa, out harmOrKal, out prz);
                    czaspoczInfraDate.Value = new DateTime(data.Year, data.Month, data.Day, prz.DataOd.Value.Hour, prz.DataOd.Value.Minute, prz.DataOd.Value.Second);
                    czaskoncInfraDate.Value = new DateTime(data.Year, data.Month, data.Day, prz.DataDo.Value.Hour, prz.DataDo.Value.Minute, prz.DataDo.Value.Second);
                }
                catch { }
            }
        }
        #endregion publiczne funkcje ... private funkcje ...

        #region Inicjalizacja
        /// <summary>
        /// Owning control, passed to the constructor.
        /// </summary>
        private CtrlKPEKP_ABSENC refCtrl = null;
        /// <summary>
        /// Contract of the edited record, resolved from the record's own identifiers in
        /// OtworzDoEdycji.
        /// </summary>
        private KPKUPiC refKPKUPiC = null;
        /// <summary>
        /// Contract selected by the caller; InitKontrolek compares it with refKPKUPiC.
        /// </summary>
        private KPKUPiC refKPKUPiCWybrana = null;
        /// <summary>
        /// Record passed in, and replaced by the saved record when OK succeeds; OtworzDoEdycji
        /// returns it.
        /// </summary>
        private KPAbsenc retKPAbsenc = null;
        private KPAbsenc minusKPAbsenc = null;
        XSlSkPl refXSlSkPl = null;
        /// <summary>
        /// Name used in the missing-data messages.
        /// </summary>
        private string obiektedycji_Nazwa = "ABSENCJA";
        private TrybPracyDopiszModyfikujEnum trybPracy = TrybPracyDopiszModyfikujEnum.Dopisz;
        /// <summary>
        /// Year used for the settlement period search, the limit check, the save and the
        /// hourly-flag lookup.
        /// </summary>
        private int rok = 0;

        ///<summary>
        ///Metoda przyjmuje i wyświetla parametry PRZED wprowadzaniem zmian - konieczność korzystania z oryginalnych danych
        ///</summary>
        public KPAbsenc OtworzDoEdycji(KPLimitAbsStan2 limitabsstan, int rok, KPAbsenc kpabsenc, KPKUPiC kpkupic, TrybPracyDopiszModyfikujEnum trybpracy, IWin32Window oknoRodzica, bool ponadLimit = false)
        {
            dopiszPonadLimit = ponadLimit;

            // Both arguments must be non-null; otherwise a message is shown, the dialog is not
            // opened, and null is returned.
            if (kpabsenc != null && kpkupic != null)
            {
                retKPAbsenc = kpabsenc;
                refKPKUPiCWybrana = kpkupic;

                if (kpabsenc == null)
                    refKPKUPiC = refKPKUPiCWybrana;
                else
                {
                    Infra.KP.Kadry.KPZATR.Logika.ICntrlZatrudnienie _ctrlKop = Infra.Testy.IoC.DajObiekt<Infra.KP.Kadry.KPZATR.Logika.ICntrlZatrudnienie>();
                    // The contract comes from the record, not from kpkupic, so an absence may
                    // belong to a different contract than the caller's.
                    this.refKPKUPiC = _ctrlKop.DajUmowe(new UmowaIdentyfikator(kpabsenc.nrEwid.Value, kpabsenc.typUmowy.Value, kpabsenc.nrUmowy));
                }
                this.rok = rok;

                this.limitabsstan = limitabsstan;
                this.trybPracy = trybpracy;
                if (trybpracy == TrybPracyDopiszModyfikujEnum.Modyfikuj)
                    minusKPAbsenc = new KPAbsenc(kpabsenc); //musi ją gdzieś zapamiętać żeby można było różnicę obliczyć
                else
                    minusKPAbsenc = null;

                // Controls are filled before ShowDialog, which blocks until OK saves and closes or
                // the user cancels. After a cancel the returned object is the one that was passed
                // in.
                InitKontrolek(kpabsenc);
                ShowDialog(oknoRodzica);
                return retKPAbsenc;
            }
            else
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP027(obiektedycji_Nazwa));
                return null;
            }

        }

        #endregion

        /// <summary>
        /// Only a user change of the start date proposes hours, since code changes go through
        /// UstawWartoscDataPocz. Clearing the start date also clears the document date.
        /// </summary>
        private void datapoczInfraDate_ValueChanged(object sender, EventArgs e)
        {
            if (!datapoczInfraDate.ValueIsDbNull)
            {
                if (!blokadaZdarzeniaDataPocz)
                {
                    DajPropozycjeGodzinAbsencji(datapoczInfraDate.Value);
                }
            }
            else
            {
                datadokInfraDate.ValueIsDbNull = true;
            }
        }

        private void datapoczInfraDate_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// For this leave type in hourly mode, a start date earlier than the fixed cutoff is a
        /// critical error with the message below; every other case passes.
        /// </summary>
        private void datapoczInfraDate__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            e.CriticalError = false;

            if (refXSlSkPl.typSkPl == TypySkladnikowPlac.SlownikA.UrlopOpieka.MaskaTypu && godzinowaCheckBox.Checked)
            {
                if (!datapoczInfraDate.ValueIsDbNull && datapoczInfraDate.Value < new DateTime(2016, 1, 1))
                {
                    e.CriticalError = true;
                    e.ErrorMessage = "Absencja godzinowa dla tego typu absencji możliwa dopiero od 01.01.2016 roku!";
                }
            }
        }

        /// <summary>
        /// Wired in the designer: the suspension tick follows the newly chosen dictionary entry and
        /// clears when there is none.
        /// </summary>
        private void absencjaProstySlownik_OnTextChange(object sender, EventArgs args)
        {
            if(absencjaProstySlownik.Wartosc!= null)
            {
                XSlSkPl selektor2 = absencjaProstySlownik.Wartosc as XSlSkPl;
                if (selektor2.zawieszaUmowe == true)
                {
                    zawieszaCheckBox.Checked = true;
                }
                else
                {
                    zawieszaCheckBox.Checked = false;
                }
            }
            else
            {
                zawieszaCheckBox.Checked = false;
            }
        }

        private void KPEKP_ABSENC_DopiszA_Shown(object sender, EventArgs e)
        {

        }

        #region Kod wygenerowany przez projektanta formularzy

        /// <summary>
        /// Holds the error provider and the form extender, both created with this container, and is
        /// disposed with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonAnuluj;
        private Infra.Formy.ProstySlownikKontrolka absencjaProstySlownik;
        private System.Windows.Forms.Label labelAbsencja;
        private System.Windows.Forms.GroupBox groupboxNaglowek;
        private System.Windows.Forms.GroupBox groupboxOkresAbsencji;
        private System.Windows.Forms.GroupBox groupboxOkolicznosci;
        private System.Windows.Forms.GroupBox groupboxCechy;
        private Infra.Formy.InfraCheckBox godzinowaCheckBox;
        private System.Windows.Forms.Label labelCzasPocz;
        private Infra.Formy.InfraDateEdit datapoczInfraDate;
        private System.Windows.Forms.Label labelCzasKonc;
        private Infra.Formy.InfraDateEdit datakoncInfraDate;
        private Infra.Formy.InfraCheckBox zawieszaCheckBox;
        private Infra.Formy.InfraCombo trybInfraCombo;
        private Infra.Formy.InfraTextBox numerdokInfraText;
        private Infra.Formy.InfraCombo rodzajdokInfraCombo;
        private System.Windows.Forms.Label labelDataDok;
        private System.Windows.Forms.Label labelNumer;
        private System.Windows.Forms.Label labelRodzaj;
        private Infra.Formy.InfraDateEdit datadokInfraDate;
        private Infra.Formy.InfraDateEdit czaskoncInfraDate;
        private Infra.Formy.InfraDateEdit czaspoczInfraDate;
        private System.Windows.Forms.ErrorProvider errorprovider;
        private Infra.Formy.InfraFormExtender infraFormExtender;
        private System.Windows.Forms.Button buttonOK;
        private Infra.Formy.InfraTextBox txtKodChoroby;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlInnaUmowa;
        private System.Windows.Forms.Label lblInnaUmowa;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblAbsencjaCzesciowoRozliczona;
        private System.Windows.Forms.GroupBox grbOpieka;
        private Infra.Formy.InfraTextBox txtPodstawaPrawna;
        private System.Windows.Forms.Label label5;
        private Infra.Formy.InfraTextBox txtNazwiskoImieCzRo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private Infra.Formy.InfraCombo cmbPokrewienstwo;
        private System.Windows.Forms.Label label2;
        private Infra.Formy.InfraDateEdit dtpDataUrCzRo;

        /// <summary>
        /// Disposes the designer container, and with it the components registered in it, before the
        /// base form.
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
        /// Builds the control tree, wires the start date's custom validation, ValueChanged and
        /// TextChanged handlers and the dictionary's OnTextChange (the constructor wires the rest),
        /// and sets AcceptButton, which the constructor then clears. The other-contract label text
        /// set here is replaced by InitKontrolek.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KPEKP_ABSENC_DopiszA));
            this.buttonAnuluj = new System.Windows.Forms.Button();
            this.labelAbsencja = new System.Windows.Forms.Label();
            this.groupboxNaglowek = new System.Windows.Forms.GroupBox();
            this.absencjaProstySlownik = new Infra.Formy.ProstySlownikKontrolka();
            this.groupboxOkresAbsencji = new System.Windows.Forms.GroupBox();
            this.lblAbsencjaCzesciowoRozliczona = new System.Windows.Forms.Label();
            this.zawieszaCheckBox = new Infra.Formy.InfraCheckBox();
            this.czaskoncInfraDate = new Infra.Formy.InfraDateEdit();
            this.czaspoczInfraDate = new Infra.Formy.InfraDateEdit();
            this.labelCzasKonc = new System.Windows.Forms.Label();
            this.datakoncInfraDate = new Infra.Formy.InfraDateEdit();
            this.labelCzasPocz = new System.Windows.Forms.Label();
            this.datapoczInfraDate = new Infra.Formy.InfraDateEdit();
            this.godzinowaCheckBox = new Infra.Formy.InfraCheckBox();
            this.groupboxOkolicznosci = new System.Windows.Forms.GroupBox();
            this.trybInfraCombo = new Infra.Formy.InfraCombo();
            this.groupboxCechy = new System.Windows.Forms.GroupBox();
            this.txtKodChoroby = new Infra.Formy.InfraTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.datadokInfraDate = new Infra.Formy.InfraDateEdit();
            this.numerdokInfraText = new Infra.Formy.InfraTextBox();
            this.rodzajdokInfraCombo = new Infra.Formy.InfraCombo();
            this.labelDataDok = new System.Windows.Forms.Label();
            this.labelNumer = new System.Windows.Forms.Label();
            this.labelRodzaj = new System.Windows.Forms.Label();
            this.errorprovider = new System.Windows.Forms.ErrorProvider(this.components);
            this.buttonOK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grbOpieka = new System.Windows.Forms.GroupBox();
            this.dtpDataUrCzRo = new Infra.Formy.InfraDateEdit();
            this.txtPodstawaPrawna = new Infra.Formy.InfraTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtNazwiskoImieCzRo = new Infra.Formy.InfraTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbPokrewienstwo = new Infra.Formy.InfraCombo();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlInnaUmowa = new System.Windows.Forms.Panel();
            this.lblInnaUmowa = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.infraFormExtender = new Infra.Formy.InfraFormExtender(this.components);
            this.groupboxNaglowek.SuspendLayout();
            this.groupboxOkresAbsencji.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.czaskoncInfraDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.czaspoczInfraDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datakoncInfraDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datapoczInfraDate)).BeginInit();
            this.groupboxOkolicznosci.SuspendLayout();
            this.groupboxCechy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtKodChoroby)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datadokInfraDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numerdokInfraText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorprovider)).BeginInit();
            this.panel1.SuspendLayout();
            this.grbOpieka.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDataUrCzRo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPodstawaPrawna)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNazwiskoImieCzRo)).BeginInit();
            this.pnlInnaUmowa.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonAnuluj
            // 
            this.buttonAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAnuluj.Image = global::Infra.KP.Properties.Resources.button_Anuluj;
            this.buttonAnuluj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAnuluj.Location = new System.Drawing.Point(350, 6);
            this.buttonAnuluj.Name = "buttonAnuluj";
            this.buttonAnuluj.Size = new System.Drawing.Size(75, 23);
            this.buttonAnuluj.TabIndex = 1;
            this.buttonAnuluj.Text = "&Anuluj";
            this.buttonAnuluj.UseVisualStyleBackColor = true;
            // 
            // labelAbsencja
            // 
            this.labelAbsencja.AutoSize = true;
            this.labelAbsencja.Location = new System.Drawing.Point(27, 8);
            this.labelAbsencja.Name = "labelAbsencja";
            this.labelAbsencja.Size = new System.Drawing.Size(51, 13);
            this.labelAbsencja.TabIndex = 0;
            this.labelAbsencja.Text = "Absencja";
            // 
            // groupboxNaglowek
            // 
            this.groupboxNaglowek.Controls.Add(this.absencjaProstySlownik);
            this.groupboxNaglowek.Controls.Add(this.labelAbsencja);
            this.groupboxNaglowek.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupboxNaglowek.Location = new System.Drawing.Point(8, 46);
            this.groupboxNaglowek.Name = "groupboxNaglowek";
            this.groupboxNaglowek.Size = new System.Drawing.Size(421, 51);
            this.groupboxNaglowek.TabIndex = 0;
            this.groupboxNaglowek.TabStop = false;
            // 
            // absencjaProstySlownik
            // 
            this.absencjaProstySlownik._MaskaInfra = false;
            this.absencjaProstySlownik.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.absencjaProstySlownik.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.absencjaProstySlownik.CzlonPo = "";
            this.absencjaProstySlownik.CzlonPrzed = "";
            this.absencjaProstySlownik.EditMask = null;
            this.absencjaProstySlownik.EditorBackColor = System.Drawing.SystemColors.Window;
            this.absencjaProstySlownik.KlasaDziedzinowa = "Infra.XInfra.XSlSkPl";
            this.absencjaProstySlownik.Location = new System.Drawing.Point(30, 24);
            this.absencjaProstySlownik.MaxLength = 8;
            this.absencjaProstySlownik.Name = "absencjaProstySlownik";
            this.absencjaProstySlownik.NullText = null;
            this.absencjaProstySlownik.PlikDLL = "xinfra.dll";
            this.absencjaProstySlownik.Size = new System.Drawing.Size(372, 20);
            this.absencjaProstySlownik.StosunekDlugosci = 2M;
            this.absencjaProstySlownik.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
            this.absencjaProstySlownik.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.absencjaProstySlownik.TabIndex = 1;
            this.absencjaProstySlownik.Wartosc = null;
            this.absencjaProstySlownik.OnTextChange += new Infra.Formy.TextChange(this.absencjaProstySlownik_OnTextChange);
            // 
            // groupboxOkresAbsencji
            // 
            this.groupboxOkresAbsencji.Controls.Add(this.lblAbsencjaCzesciowoRozliczona);
            this.groupboxOkresAbsencji.Controls.Add(this.zawieszaCheckBox);
            this.groupboxOkresAbsencji.Controls.Add(this.czaskoncInfraDate);
            this.groupboxOkresAbsencji.Controls.Add(this.czaspoczInfraDate);
            this.groupboxOkresAbsencji.Controls.Add(this.labelCzasKonc);
            this.groupboxOkresAbsencji.Controls.Add(this.datakoncInfraDate);
            this.groupboxOkresAbsencji.Controls.Add(this.labelCzasPocz);
            this.groupboxOkresAbsencji.Controls.Add(this.datapoczInfraDate);
            this.groupboxOkresAbsencji.Controls.Add(this.godzinowaCheckBox);
            this.groupboxOkresAbsencji.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupboxOkresAbsencji.Location = new System.Drawing.Point(8, 97);
            this.groupboxOkresAbsencji.Name = "groupboxOkresAbsencji";
            this.groupboxOkresAbsencji.Size = new System.Drawing.Size(421, 123);
            this.groupboxOkresAbsencji.TabIndex = 1;
            this.groupboxOkresAbsencji.TabStop = false;
            this.groupboxOkresAbsencji.Text = "Okres absencji";
            // 
            // lblAbsencjaCzesciowoRozliczona
            // 
            this.lblAbsencjaCzesciowoRozliczona.AutoSize = true;
            this.lblAbsencjaCzesciowoRozliczona.BackColor = System.Drawing.SystemColors.Info;
            this.lblAbsencjaCzesciowoRozliczona.ForeColor = System.Drawing.SystemColors.InfoText;
            this.lblAbsencjaCzesciowoRozliczona.Location = new System.Drawing.Point(199, 102);
            this.lblAbsencjaCzesciowoRozliczona.Name = "lblAbsencjaCzesciowoRozliczona";
            this.lblAbsencjaCzesciowoRozliczona.Size = new System.Drawing.Size(173, 13);
            this.lblAbsencjaCzesciowoRozliczona.TabIndex = 8;
            this.lblAbsencjaCzesciowoRozliczona.Text = "Absencja jest częściowo rozliczona";
            // 
            // zawieszaCheckBox
            // 
            this.zawieszaCheckBox._NazwaPola = "";
            this.zawieszaCheckBox.AutoSize = true;
            this.zawieszaCheckBox.Location = new System.Drawing.Point(30, 101);
            this.zawieszaCheckBox.Name = "zawieszaCheckBox";
            this.zawieszaCheckBox.ReadOnly = false;
            this.zawieszaCheckBox.Size = new System.Drawing.Size(152, 17);
            this.zawieszaCheckBox.TabIndex = 7;
            this.zawieszaCheckBox.Text = "absencja zawiesza umowę";
            this.zawieszaCheckBox.UseVisualStyleBackColor = true;
            // 
            // czaskoncInfraDate
            // 
            this.czaskoncInfraDate._NazwaPola = "";
            this.czaskoncInfraDate._Wymagane = false;
            this.czaskoncInfraDate.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage")));
            this.czaskoncInfraDate.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage")));
            this.czaskoncInfraDate.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            this.czaskoncInfraDate.EmptyAsNull = true;
            this.czaskoncInfraDate.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortTime;
            this.czaskoncInfraDate.Location = new System.Drawing.Point(320, 69);
            this.czaskoncInfraDate.Name = "czaskoncInfraDate";
            this.czaskoncInfraDate.ObcinajCzas = false;
            this.czaskoncInfraDate.Size = new System.Drawing.Size(52, 20);
            this.czaskoncInfraDate.TabIndex = 6;
            this.czaskoncInfraDate.Tag = null;
            this.czaskoncInfraDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // czaspoczInfraDate
            // 
            this.czaspoczInfraDate._NazwaPola = "";
            this.czaspoczInfraDate._Wymagane = false;
            this.czaspoczInfraDate.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage1")));
            this.czaspoczInfraDate.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage1")));
            this.czaspoczInfraDate.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            this.czaspoczInfraDate.EmptyAsNull = true;
            this.czaspoczInfraDate.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortTime;
            this.czaspoczInfraDate.Location = new System.Drawing.Point(320, 46);
            this.czaspoczInfraDate.Name = "czaspoczInfraDate";
            this.czaspoczInfraDate.ObcinajCzas = false;
            this.czaspoczInfraDate.Size = new System.Drawing.Size(52, 20);
            this.czaspoczInfraDate.TabIndex = 3;
            this.czaspoczInfraDate.Tag = null;
            this.czaspoczInfraDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // labelCzasKonc
            // 
            this.labelCzasKonc.AutoSize = true;
            this.labelCzasKonc.Location = new System.Drawing.Point(27, 72);
            this.labelCzasKonc.Name = "labelCzasKonc";
            this.labelCzasKonc.Size = new System.Drawing.Size(139, 13);
            this.labelCzasKonc.TabIndex = 4;
            this.labelCzasKonc.Text = "Dzień/godzina zakończenia";
            // 
            // datakoncInfraDate
            // 
            this.datakoncInfraDate._NazwaPola = "";
            this.datakoncInfraDate._Wymagane = true;
            this.datakoncInfraDate.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage2")));
            this.datakoncInfraDate.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage2")));
            this.datakoncInfraDate.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            this.datakoncInfraDate.EmptyAsNull = true;
            this.datakoncInfraDate.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
            this.datakoncInfraDate.Location = new System.Drawing.Point(178, 69);
            this.datakoncInfraDate.Name = "datakoncInfraDate";
            this.datakoncInfraDate.Size = new System.Drawing.Size(122, 20);
            this.datakoncInfraDate.TabIndex = 5;
            this.datakoncInfraDate.Tag = null;
            this.datakoncInfraDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // labelCzasPocz
            // 
            this.labelCzasPocz.AutoSize = true;
            this.labelCzasPocz.Location = new System.Drawing.Point(27, 49);
            this.labelCzasPocz.Name = "labelCzasPocz";
            this.labelCzasPocz.Size = new System.Drawing.Size(136, 13);
            this.labelCzasPocz.TabIndex = 1;
            this.labelCzasPocz.Text = "Dzień/godzina rozpoczęcia";
            // 
            // datapoczInfraDate
            // 
            this.datapoczInfraDate._NazwaPola = "Data rozpoczęcia";
            this.datapoczInfraDate._Wymagane = true;
            this.datapoczInfraDate.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage3")));
            this.datapoczInfraDate.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage3")));
            this.datapoczInfraDate.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            this.datapoczInfraDate.EmptyAsNull = true;
            this.datapoczInfraDate.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
            this.datapoczInfraDate.Location = new System.Drawing.Point(178, 46);
            this.datapoczInfraDate.Name = "datapoczInfraDate";
            this.datapoczInfraDate.Size = new System.Drawing.Size(122, 20);
            this.datapoczInfraDate.TabIndex = 2;
            this.datapoczInfraDate.Tag = null;
            this.datapoczInfraDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            this.datapoczInfraDate._CustomValidation += new Infra.Formy.ValidateControl(this.datapoczInfraDate__CustomValidation);
            this.datapoczInfraDate.ValueChanged += new System.EventHandler(this.datapoczInfraDate_ValueChanged);
            this.datapoczInfraDate.TextChanged += new System.EventHandler(this.datapoczInfraDate_TextChanged);
            // 
            // godzinowaCheckBox
            // 
            this.godzinowaCheckBox._NazwaPola = "";
            this.godzinowaCheckBox.AutoSize = true;
            this.godzinowaCheckBox.Location = new System.Drawing.Point(30, 16);
            this.godzinowaCheckBox.Name = "godzinowaCheckBox";
            this.godzinowaCheckBox.ReadOnly = false;
            this.godzinowaCheckBox.Size = new System.Drawing.Size(242, 17);
            this.godzinowaCheckBox.TabIndex = 0;
            this.godzinowaCheckBox.Text = "absencja nie obejmuje pełnych dni roboczych";
            this.godzinowaCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupboxOkolicznosci
            // 
            this.groupboxOkolicznosci.Controls.Add(this.trybInfraCombo);
            this.groupboxOkolicznosci.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupboxOkolicznosci.Location = new System.Drawing.Point(8, 220);
            this.groupboxOkolicznosci.Name = "groupboxOkolicznosci";
            this.groupboxOkolicznosci.Size = new System.Drawing.Size(421, 51);
            this.groupboxOkolicznosci.TabIndex = 2;
            this.groupboxOkolicznosci.TabStop = false;
            this.groupboxOkolicznosci.Text = "Okoliczności udzielenia";
            // 
            // trybInfraCombo
            // 
            this.trybInfraCombo._NazwaPola = "";
            this.trybInfraCombo._PierwszaWartosc = -1;
            this.trybInfraCombo._Wymagane = false;
            this.trybInfraCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.trybInfraCombo.FormattingEnabled = true;
            this.trybInfraCombo.Location = new System.Drawing.Point(30, 20);
            this.trybInfraCombo.Name = "trybInfraCombo";
            this.trybInfraCombo.NullText = null;
            this.trybInfraCombo.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.trybInfraCombo.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.trybInfraCombo.Size = new System.Drawing.Size(331, 21);
            this.trybInfraCombo.TabIndex = 0;
            // 
            // groupboxCechy
            // 
            this.groupboxCechy.Controls.Add(this.txtKodChoroby);
            this.groupboxCechy.Controls.Add(this.label1);
            this.groupboxCechy.Controls.Add(this.datadokInfraDate);
            this.groupboxCechy.Controls.Add(this.numerdokInfraText);
            this.groupboxCechy.Controls.Add(this.rodzajdokInfraCombo);
            this.groupboxCechy.Controls.Add(this.labelDataDok);
            this.groupboxCechy.Controls.Add(this.labelNumer);
            this.groupboxCechy.Controls.Add(this.labelRodzaj);
            this.groupboxCechy.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupboxCechy.Location = new System.Drawing.Point(8, 271);
            this.groupboxCechy.Name = "groupboxCechy";
            this.groupboxCechy.Size = new System.Drawing.Size(421, 121);
            this.groupboxCechy.TabIndex = 3;
            this.groupboxCechy.TabStop = false;
            this.groupboxCechy.Text = "Cechy dokumentu źródłowego";
            // 
            // txtKodChoroby
            // 
            this.txtKodChoroby._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtKodChoroby._NazwaPola = "";
            this.txtKodChoroby._PoleWymagane = false;
            this.txtKodChoroby._PowiekszajPierwszaLitere = false;
            this.txtKodChoroby.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtKodChoroby.EditMask = null;
            this.txtKodChoroby.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtKodChoroby.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtKodChoroby.ErrorInfo.ShowErrorMessage = false;
            this.txtKodChoroby.Location = new System.Drawing.Point(80, 93);
            this.txtKodChoroby.MaxLength = 10;
            this.txtKodChoroby.Name = "txtKodChoroby";
            this.txtKodChoroby.NullText = null;
            this.txtKodChoroby.Size = new System.Drawing.Size(281, 20);
            this.txtKodChoroby.TabIndex = 7;
            this.txtKodChoroby.Tag = null;
            this.txtKodChoroby.Value = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 97);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Kod choroby";
            // 
            // datadokInfraDate
            // 
            this.datadokInfraDate._NazwaPola = "";
            this.datadokInfraDate._Wymagane = false;
            this.datadokInfraDate.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage4")));
            this.datadokInfraDate.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage4")));
            this.datadokInfraDate.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            this.datadokInfraDate.EmptyAsNull = true;
            this.datadokInfraDate.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
            this.datadokInfraDate.Location = new System.Drawing.Point(80, 67);
            this.datadokInfraDate.Name = "datadokInfraDate";
            this.datadokInfraDate.Size = new System.Drawing.Size(129, 20);
            this.datadokInfraDate.TabIndex = 5;
            this.datadokInfraDate.Tag = null;
            this.datadokInfraDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // numerdokInfraText
            // 
            this.numerdokInfraText._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.numerdokInfraText._NazwaPola = "";
            this.numerdokInfraText._PoleWymagane = false;
            this.numerdokInfraText._PowiekszajPierwszaLitere = false;
            this.numerdokInfraText.EditMask = null;
            this.numerdokInfraText.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.numerdokInfraText.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.numerdokInfraText.ErrorInfo.ShowErrorMessage = false;
            this.numerdokInfraText.Location = new System.Drawing.Point(80, 42);
            this.numerdokInfraText.Name = "numerdokInfraText";
            this.numerdokInfraText.NullText = null;
            this.numerdokInfraText.Size = new System.Drawing.Size(281, 20);
            this.numerdokInfraText.TabIndex = 3;
            this.numerdokInfraText.Tag = null;
            this.numerdokInfraText.Value = "";
            // 
            // rodzajdokInfraCombo
            // 
            this.rodzajdokInfraCombo._NazwaPola = "";
            this.rodzajdokInfraCombo._PierwszaWartosc = -1;
            this.rodzajdokInfraCombo._Wymagane = false;
            this.rodzajdokInfraCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rodzajdokInfraCombo.FormattingEnabled = true;
            this.rodzajdokInfraCombo.Location = new System.Drawing.Point(80, 17);
            this.rodzajdokInfraCombo.Name = "rodzajdokInfraCombo";
            this.rodzajdokInfraCombo.NullText = null;
            this.rodzajdokInfraCombo.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.rodzajdokInfraCombo.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.rodzajdokInfraCombo.Size = new System.Drawing.Size(281, 21);
            this.rodzajdokInfraCombo.TabIndex = 1;
            // 
            // labelDataDok
            // 
            this.labelDataDok.AutoSize = true;
            this.labelDataDok.Location = new System.Drawing.Point(8, 71);
            this.labelDataDok.Name = "labelDataDok";
            this.labelDataDok.Size = new System.Drawing.Size(30, 13);
            this.labelDataDok.TabIndex = 4;
            this.labelDataDok.Text = "Data";
            // 
            // labelNumer
            // 
            this.labelNumer.AutoSize = true;
            this.labelNumer.Location = new System.Drawing.Point(8, 46);
            this.labelNumer.Name = "labelNumer";
            this.labelNumer.Size = new System.Drawing.Size(38, 13);
            this.labelNumer.TabIndex = 2;
            this.labelNumer.Text = "Numer";
            // 
            // labelRodzaj
            // 
            this.labelRodzaj.AutoSize = true;
            this.labelRodzaj.Location = new System.Drawing.Point(8, 21);
            this.labelRodzaj.Name = "labelRodzaj";
            this.labelRodzaj.Size = new System.Drawing.Size(40, 13);
            this.labelRodzaj.TabIndex = 0;
            this.labelRodzaj.Text = "Rodzaj";
            // 
            // errorprovider
            // 
            this.errorprovider.ContainerControl = this;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Image = global::Infra.KP.Properties.Resources.button_OK;
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOK.Location = new System.Drawing.Point(269, 6);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grbOpieka);
            this.panel1.Controls.Add(this.groupboxCechy);
            this.panel1.Controls.Add(this.groupboxOkolicznosci);
            this.panel1.Controls.Add(this.groupboxOkresAbsencji);
            this.panel1.Controls.Add(this.groupboxNaglowek);
            this.panel1.Controls.Add(this.pnlInnaUmowa);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(8);
            this.panel1.Size = new System.Drawing.Size(437, 538);
            this.panel1.TabIndex = 0;
            // 
            // grbOpieka
            // 
            this.grbOpieka.Controls.Add(this.dtpDataUrCzRo);
            this.grbOpieka.Controls.Add(this.txtPodstawaPrawna);
            this.grbOpieka.Controls.Add(this.label5);
            this.grbOpieka.Controls.Add(this.txtNazwiskoImieCzRo);
            this.grbOpieka.Controls.Add(this.label4);
            this.grbOpieka.Controls.Add(this.label3);
            this.grbOpieka.Controls.Add(this.cmbPokrewienstwo);
            this.grbOpieka.Controls.Add(this.label2);
            this.grbOpieka.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbOpieka.Enabled = false;
            this.grbOpieka.Location = new System.Drawing.Point(8, 392);
            this.grbOpieka.Name = "grbOpieka";
            this.grbOpieka.Size = new System.Drawing.Size(421, 145);
            this.grbOpieka.TabIndex = 4;
            this.grbOpieka.TabStop = false;
            this.grbOpieka.Text = "Opieka";
            // 
            // dtpDataUrCzRo
            // 
            this.dtpDataUrCzRo._NazwaPola = "Data urodzenia członka rodziny";
            this.dtpDataUrCzRo._Wymagane = false;
            this.dtpDataUrCzRo.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage5")));
            this.dtpDataUrCzRo.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage5")));
            this.dtpDataUrCzRo.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            this.dtpDataUrCzRo.EmptyAsNull = true;
            this.dtpDataUrCzRo.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
            this.dtpDataUrCzRo.Location = new System.Drawing.Point(178, 40);
            this.dtpDataUrCzRo.Name = "dtpDataUrCzRo";
            this.dtpDataUrCzRo.Size = new System.Drawing.Size(183, 20);
            this.dtpDataUrCzRo.TabIndex = 3;
            this.dtpDataUrCzRo.Tag = null;
            this.dtpDataUrCzRo.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // txtPodstawaPrawna
            // 
            this.txtPodstawaPrawna._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtPodstawaPrawna._NazwaPola = "";
            this.txtPodstawaPrawna._PoleWymagane = false;
            this.txtPodstawaPrawna._PowiekszajPierwszaLitere = false;
            this.txtPodstawaPrawna.EditMask = null;
            this.txtPodstawaPrawna.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtPodstawaPrawna.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtPodstawaPrawna.ErrorInfo.ShowErrorMessage = false;
            this.txtPodstawaPrawna.Location = new System.Drawing.Point(178, 87);
            this.txtPodstawaPrawna.Multiline = true;
            this.txtPodstawaPrawna.Name = "txtPodstawaPrawna";
            this.txtPodstawaPrawna.NullText = null;
            this.txtPodstawaPrawna.Size = new System.Drawing.Size(183, 51);
            this.txtPodstawaPrawna.TabIndex = 7;
            this.txtPodstawaPrawna.Tag = null;
            this.txtPodstawaPrawna.Value = "";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 90);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(92, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Podstawa prawna";
            // 
            // txtNazwiskoImieCzRo
            // 
            this.txtNazwiskoImieCzRo._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtNazwiskoImieCzRo._NazwaPola = "";
            this.txtNazwiskoImieCzRo._PoleWymagane = false;
            this.txtNazwiskoImieCzRo._PowiekszajPierwszaLitere = false;
            this.txtNazwiskoImieCzRo.EditMask = null;
            this.txtNazwiskoImieCzRo.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtNazwiskoImieCzRo.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtNazwiskoImieCzRo.ErrorInfo.ShowErrorMessage = false;
            this.txtNazwiskoImieCzRo.Location = new System.Drawing.Point(178, 63);
            this.txtNazwiskoImieCzRo.Name = "txtNazwiskoImieCzRo";
            this.txtNazwiskoImieCzRo.NullText = null;
            this.txtNazwiskoImieCzRo.Size = new System.Drawing.Size(183, 20);
            this.txtNazwiskoImieCzRo.TabIndex = 5;
            this.txtNazwiskoImieCzRo.Tag = null;
            this.txtNazwiskoImieCzRo.Value = "";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 66);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(157, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Nazwisko i imię członka rodziny";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(157, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Data urodzenia członka rodziny";
            // 
            // cmbPokrewienstwo
            // 
            this.cmbPokrewienstwo._NazwaPola = "";
            this.cmbPokrewienstwo._PierwszaWartosc = -1;
            this.cmbPokrewienstwo._Wymagane = false;
            this.cmbPokrewienstwo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPokrewienstwo.FormattingEnabled = true;
            this.cmbPokrewienstwo.Items.AddRange(new object[] {
            "1 - Dziecko",
            "2 - Członek rodziny",
            "3 - Inny"});
            this.cmbPokrewienstwo.Location = new System.Drawing.Point(178, 16);
            this.cmbPokrewienstwo.Name = "cmbPokrewienstwo";
            this.cmbPokrewienstwo.NullText = null;
            this.cmbPokrewienstwo.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbPokrewienstwo.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbPokrewienstwo.Size = new System.Drawing.Size(183, 21);
            this.cmbPokrewienstwo.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(102, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Pokrewieństwo ZLA";
            // 
            // pnlInnaUmowa
            // 
            this.pnlInnaUmowa.Controls.Add(this.lblInnaUmowa);
            this.pnlInnaUmowa.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlInnaUmowa.Location = new System.Drawing.Point(8, 8);
            this.pnlInnaUmowa.Name = "pnlInnaUmowa";
            this.pnlInnaUmowa.Size = new System.Drawing.Size(421, 38);
            this.pnlInnaUmowa.TabIndex = 2;
            // 
            // lblInnaUmowa
            // 
            this.lblInnaUmowa.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInnaUmowa.ForeColor = System.Drawing.Color.Red;
            this.lblInnaUmowa.Location = new System.Drawing.Point(0, 0);
            this.lblInnaUmowa.Margin = new System.Windows.Forms.Padding(0);
            this.lblInnaUmowa.Name = "lblInnaUmowa";
            this.lblInnaUmowa.Size = new System.Drawing.Size(421, 38);
            this.lblInnaUmowa.TabIndex = 0;
            this.lblInnaUmowa.Text = "Wybrana absencja odnosi się do innej umowy:\r\nxcvx - lkdsajflsajfas;lkjf od dnia 2344-34-34 do dnia 3434-34-34";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.buttonOK);
            this.panel3.Controls.Add(this.buttonAnuluj);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 538);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(437, 37);
            this.panel3.TabIndex = 1;
            // 
            // infraFormExtender
            // 
            this.infraFormExtender.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.infraFormExtender.Location = new System.Drawing.Point(12, 547);
            this.infraFormExtender.Name = "infraFormExtender";
            this.infraFormExtender.Size = new System.Drawing.Size(211, 16);
            this.infraFormExtender.SupressKeyEvents = false;
            this.infraFormExtender.TabIndex = 2;
            this.infraFormExtender.TabStop = false;
            // 
            // KPEKP_ABSENC_DopiszA
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonAnuluj;
            this.ClientSize = new System.Drawing.Size(437, 575);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.infraFormExtender);
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "KPEKP_ABSENC_DopiszA";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "KPEKP_ABSENC_DopiszA";
            // After Text: set on a form with no text yet, it took the caption away, and Mono, keeping the window's size when
            // the text brought the caption back, took the caption's height from the client (the group "Opieka" was cut).
            this.ControlBox = false;
            this.Shown += new System.EventHandler(this.KPEKP_ABSENC_DopiszA_Shown);
            this.groupboxNaglowek.ResumeLayout(false);
            this.groupboxNaglowek.PerformLayout();
            this.groupboxOkresAbsencji.ResumeLayout(false);
            this.groupboxOkresAbsencji.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.czaskoncInfraDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.czaspoczInfraDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datakoncInfraDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datapoczInfraDate)).EndInit();
            this.groupboxOkolicznosci.ResumeLayout(false);
            this.groupboxCechy.ResumeLayout(false);
            this.groupboxCechy.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtKodChoroby)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datadokInfraDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numerdokInfraText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorprovider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.grbOpieka.ResumeLayout(false);
            this.grbOpieka.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDataUrCzRo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPodstawaPrawna)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNazwiskoImieCzRo)).EndInit();
            this.pnlInnaUmowa.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
