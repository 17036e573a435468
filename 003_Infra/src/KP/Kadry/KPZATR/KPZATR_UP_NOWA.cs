/*
 * Shows a modal dialog for adding or editing an employment contract of the person held by a
 * CtrlKPZATR_UP controller. OtworzOknoDoDodawania and OtworzOknoDoEdycji check preconditions,
 * store the controller and the mode in referencjaCtrl and tryb, fill the controls and call
 * ShowDialog. Per-control checks run through the validation framework and SprawdzKontrolke.
 * buttonOK_Click branches on tryb: adding builds new KPKUPiC and KPKHP records and asks the
 * controller to save them, while editing runs absence, overlap and start-date-shift checks before
 * calling ModyfikacjaUmowy. The radio buttons for basic or additional work drive the suggested
 * start date and which controls are enabled.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1Input;

using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.Standardy;
using Infra.Formy;

namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// Okno dopisywania nowej umowy o pracę
    /// </summary>
    public class KPZATR_UP_NOWA : Infra.XInfra.XKP.OknoEdycjaDanychXKOP
    {

        /// <summary>
        /// Okno dopisywania nowej umowy o pracę
        /// </summary>
        public KPZATR_UP_NOWA()
        {
            // Must run first: the next line reads MaxLength, which the designer code sets to 8.
            InitializeComponent();

            this.Text = "Dopisywanie nowej umowy";

            // Builds the mask from MaxLength: ">" padded with 'C' to 8 characters gives
            // ">CCCCCCC", a leading '>' plus seven 'C' positions, replacing the designer mask
            // "CCCCCCCC".
            rodzajumowyProstySlownik.EditMask = ">".PadRight(rodzajumowyProstySlownik.MaxLength, 'C');

            // utworzenie walidatora kontrolek
            infraFormExtender.ExtendForm();
        }


        /// <summary>
        /// Otwarcie okna
        /// </summary>
        public void OtworzOknoDoDodawania(Form oknowywolujace, CtrlKPZATR_UP referencjaCtrl_par)
        {
            this.Text = "Dopisywanie nowej umowy";
            // Returns before tryb and referencjaCtrl are assigned, so the dialog is never shown
            // without a selected person.
            if (referencjaCtrl_par.XKop == null)
            {
                OknaDialogowe.ErrorSzablon(KomunikatyKP.KPEWOS.KP013); 
                return;
            }
            // Must be set before loading. Setting the radio buttons during loading fires
            // CheckedChanged, and ReactOnCheckBoxes reads both tryb and referencjaCtrl.
            tryb = TrybPracyDopiszModyfikujEnum.Dopisz;
            referencjaCtrl = referencjaCtrl_par;

            WczytanieDanychWybranejOsoby();

            // Date and first-job controls start enabled only if loading checked one of the two
            // radio buttons; otherwise ReactOnCheckBoxes enables them once the user picks one.
            BlokowaneKontrolki(podstawowaRadioButton.Checked || dodatkowaRadioButton.Checked);

            rodzajumowyProstySlownik.Select();
            // Blocks until Close is called from buttonOK_Click or buttonAnuluj_Click.
            ShowDialog(oknowywolujace);
        }

        /// <summary>
        /// Otwarcie okna
        /// </summary>
        public void OtworzOknoDoEdycji(Form oknowywolujace, CtrlKPZATR_UP referencjaCtrl_par)
        {
            if (referencjaCtrl_par.XKop == null)
            {
                OknaDialogowe.ErrorSzablon(KomunikatyKP.KPEWOS.KP013);
                return;
            }
            // Editing needs a contract already placed in the controller.
            if (referencjaCtrl_par.KpKUPiC == null)
            {
                OknaDialogowe.ErrorSzablon(KomunikatyKP.KPZATR.KP005); 
                return;
            }
            // Only a contract whose dataZakoncz still equals DataZerowa may be edited; any other
            // value aborts with a message.
            if (referencjaCtrl_par.KpKUPiC.dataZakoncz != XKPConst.DataZerowa)
            {
                OknaDialogowe.ErrorSzablon(KomunikatyKP.KPZATR.KP023); 
                return;
            }
            this.Text = "Zmiana cech umowy";
            tryb = TrybPracyDopiszModyfikujEnum.Modyfikuj;
            referencjaCtrl = referencjaCtrl_par;

            WczytanieDanychWybranejOsoby();
            // Order matters: person loading fills every control with defaults from a fresh record
            // and sets up the status list. Contract loading then overwrites the code, radio
            // buttons, dates and first-job flag. The status keeps the default until the contract
            // kind is validated.
            WczytanieDanychWybranejUmowy();

            // In edit mode the date and first-job controls are always enabled, whatever the radio
            // state.
            BlokowaneKontrolki(true);

            rodzajumowyProstySlownik.Select();
            ShowDialog(oknowywolujace);
        }

        /// <summary>
        /// Otwarcie okna
        /// </summary>
        public override void OtworzOknoDoEdycji(Form oknowywolujace, ICtrlOknoWybranaOsobaXKOP referencjaCtrl_par)
        {
        }

        /// <summary>
        /// Wczytanie danych wybranej osoby
        /// </summary>
        protected override void WczytanieDanychWybranejOsoby()
        {
            // Needs referencjaCtrl assigned by one of the opening methods.
            XKOP xkop = referencjaCtrl.XKop;

            nrewidText.Text = xkop.nrEwid.ToString();
            imionanazwiskoText.Text = xkop.imie1 + " " + xkop.imie2 + " " + xkop.nazwisko;

            // An empty end date is shown as blank and treated as null.
            datadoDateEdit.NullText = "";
            datadoDateEdit.EmptyAsNull = true;

            // A fresh contract with number "0" supplies default values for the form. Its start
            // date is then overridden with the current time.
            KPKUPiC umowa = new KPKUPiC(referencjaCtrl.typUmowy.Symbol, xkop.nrEwid, "0");
            umowa.dataUmowyOd = DateTime.Now;
            // The contract-kind key is the contract type followed by the code; the field shows the code alone, as the edit path sets it.
            rodzajumowyProstySlownik.CzlonPrzed = referencjaCtrl.typUmowy.Symbol.ToString();

            // The dictionary entry is shown only when the default code is non-null and exists for
            // this contract type; otherwise Wartosc stays as it was.
            if (umowa.kodUmowy != null && KPSlUmowy.CzyIstnieje(referencjaCtrl.typUmowy.Symbol, umowa.kodUmowy))
                rodzajumowyProstySlownik.Wartosc = (IKlasaDziedzinowa)KPSlUmowy.DajObiekt(referencjaCtrl.typUmowy.Symbol, umowa.kodUmowy);

            // Each button is checked only if podstDodat matches its symbol, so an unmatched
            // default leaves both unchecked and the dependent controls disabled.
            podstawowaRadioButton.Checked = umowa.podstDodat == new TypUmowyOPrace(TypUmowyOPraceEnum.PodstawowaPraca).Symbol;
            dodatkowaRadioButton.Checked = umowa.podstDodat == new TypUmowyOPrace(TypUmowyOPraceEnum.DodatkowaPraca).Symbol;

            // The status is optional here; old errors are cleared before the list is rebound.
            // SelectedValue is matched against the Symbol column.
            statusCombo._Wymagane = false;
            statusCombo._ClearErrors();
            statusCombo.DataSource = new StatusZatrudnieniaPelnaLista();
            statusCombo.DisplayMember = "Opis";
            statusCombo.ValueMember = "Symbol";
            statusCombo.SelectedValue = umowa.statusZatrudn;

            dataodDateEdit.Value = umowa.dataUmowyOd;
            // Dates at or below DataMinimalna count as missing and are shown empty.
            if (dataodDateEdit.Value <= XKPConst.DataMinimalna)
                dataodDateEdit.ValueIsDbNull = true;

            datadoDateEdit.Value = umowa.dataUmowyDo;
            if (datadoDateEdit.Value <= XKPConst.DataMinimalna)
                datadoDateEdit.ValueIsDbNull = true;

            pierwszapracaCheck.Checked = umowa.pierwszaPraca;
        }

        private void WczytanieDanychWybranejUmowy()
        {
            // The contract the caller placed in the controller; OtworzOknoDoEdycji has already
            // checked it is not null.
            KPKUPiC umowa = referencjaCtrl.KpKUPiC;

            // Only the code is typed into the field; the type prefix was already set in CzlonPrzed
            // during person loading.
            rodzajumowyProstySlownik.Text = umowa.kodUmowy;

            // Compares with the first character of the basic-work code; every other value selects
            // additional work.
            if (umowa.podstDodat == KPEnumRozszerzenia.DajKod(TypUmowyOPraceEnum.PodstawowaPraca)[0])
            {
                podstawowaRadioButton.Checked = true;
            }
            else
            {
                dodatkowaRadioButton.Checked = true;
            }

            dataodDateEdit.Value = umowa.dataUmowyOd;
            // Both sentinel values, DataMinimalna and DataZerowa, mean "no end date" and leave the
            // field empty.
            if (umowa.dataUmowyDo == XKPConst.DataMinimalna || umowa.dataUmowyDo == XKPConst.DataZerowa)
            {
                datadoDateEdit.ValueIsDbNull = true;
            }
            else
            {
                datadoDateEdit.Value = umowa.dataUmowyDo;
            }

            pierwszapracaCheck.Checked = umowa.pierwszaPraca;
        }

        private void BlokowaneKontrolki(bool enabled)
        {
            // A single flag drives all three controls together.
            pierwszapracaCheck.Enabled = dataodDateEdit.Enabled= datadoDateEdit.Enabled = enabled;
        }



        /// <summary>
        /// Opens the contract-kind picker. The CtrlKPSlUmowy handle is fetched once with the
        /// operator's permissions and cached in refctrlkpslumowy. The picked value becomes Wartosc,
        /// and exceptions from the picker are ignored.
        /// </summary>
        private void rodzajumowyProstySlownik_OnSzukajClick(object sender, EventArgs args)
        {
            KPZATRDataSet ds = referencjaCtrl.CtrlKontekstowa.ZATRDataSet;
            try
            {
                if (refctrlkpslumowy == null)
                    refctrlkpslumowy = CtrlKPSlUmowy.DajUchwyt(referencjaCtrl.CtrlKontekstowa.UprawnieniaOperatora);
                rodzajumowyProstySlownik.Wartosc = refctrlkpslumowy.PomocRodzajeUmowyOPrace(this);
            }
            catch {}
            finally
            {
                // Runs whether or not the pick succeeded; DajWszystko is called with the context
                // dataset, and its failures are ignored too.
                try
                {
                    ds = (KPZATRDataSet)KPSlUmowy.DajWszystko(ds);
                }
                catch {}
            }
        }


        /// <summary>
        /// Reuses SprawdzKontrolke, which also shows its own asterisk message, then marks the field
        /// as a critical error.
        /// </summary>
        void rodzajumowy_CustomValidation(object sender, CustomValidationEventArgs e)
        {
            if (!SprawdzKontrolke(sender))
            {
                e.ErrorMessage = "Rodzaj umowy nie występuje w słowniku.";
                e.CriticalError = true;
            }
        }

        void dataodDateEdit_CustomValidation(object sender, CustomValidationEventArgs e)
        {
            // Only dates strictly below DataMinimalna fail; an empty field is left to the required
            // check.
            if (dataodDateEdit.Value < XKPConst.DataMinimalna)
            {
                e.ErrorMessage = "Nieprawidłowa data początkowa okresu umowy.";
                e.CriticalError = true;
            }
        }

        void datadoDateEdit_CustomValidation(object sender, CustomValidationEventArgs e)
        {
            // An empty end date (the date field gives DataMinimalna) is never compared. Otherwise it may not
            // precede the start date. SprawdzKontrolke applies the same rule.
            if (datadoDateEdit.Value > XKPConst.DataMinimalna && datadoDateEdit.Value < dataodDateEdit.Value)
            {
                e.ErrorMessage = "Nieprawidłowy okres umowy."; 
                e.CriticalError = true;
            }
        }

        /// <summary>
        /// Sprawdzenie danych w edytowanej kontrolce
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        protected override bool SprawdzKontrolke(object sender)
        {
            bool ok = true;

            XKOP xkop = referencjaCtrl.XKop;
            KPSlUmowy slumowa = null;

            // Dispatches on the control's Name, so renaming a control in the designer stops its
            // check. Any other name returns true.
            switch (((Control)sender).Name)
            {
                case "datadoDateEdit":
                    if (datadoDateEdit.Value > XKPConst.DataMinimalna
                        && datadoDateEdit.Value < dataodDateEdit.Value)
                    {
                        OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP007);
                        ok = false;
                    }
                    break;
                case "rodzajumowyProstySlownik":
                    // A null Wartosc is replaced by an empty KPSlUmowy, so the lookup runs with
                    // its default kod instead of failing on null.
                    slumowa = (KPSlUmowy)rodzajumowyProstySlownik.Wartosc;
                    if (slumowa == null)
                        slumowa = new KPSlUmowy();
                    if (!KPSlUmowy.CzyIstnieje(referencjaCtrl.typUmowy.Symbol, slumowa.kod))
                    {
                        OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP010);
                        ok = false;
                    }
                    break;
            }

            return ok;
        }

        protected override void Control_Validating(object sender, CancelEventArgs e)
        {
            // Cancelling Validating keeps focus in the control until its value passes.
            if (!SprawdzKontrolke(sender))
                e.Cancel = true;
        }

        /// <summary>
        /// Reakcja na wciśnięcie OK
        /// </summary>
        protected override void buttonOK_Click(object sender, EventArgs e)
        {
            // Every validator must pass before any database check or save.
            if (!InfraFormExtender.Validate(this))
                return;

            if (tryb == TrybPracyDopiszModyfikujEnum.Dopisz)
            {
                // Adding is refused first when an unfinished contract of the same kind exists,
                // then when the period overlaps another contract. The first failing check decides
                // the message.
                if (KPKUPiC.CzyJestUmowaNiezakonczona(referencjaCtrl.typUmowy.Symbol, ReferencjaCtrl.WybranaOsoba.NrEwid, PodstDodat, dataodDateEdit.Value, datadoDateEdit.Value))
                {
                    OknaDialogowe.AsteriskSzablon(KomunikatyKP.KPZATR.KP024);
                    return;
                }
                if (KPKUPiC.PokrywanieUmowWOkresie(referencjaCtrl.typUmowy.Symbol, ReferencjaCtrl.WybranaOsoba.NrEwid, PodstDodat, dataodDateEdit.Value, datadoDateEdit.Value))
                {
                    OknaDialogowe.AsteriskSzablon(KomunikatyKP.KPZATR.KP002);
                    return;
                }

                KPKUPiC umowa = new KPKUPiC();
                KPKHP kphp = new KPKHP();

                // Wartosc may be null; the contract then keeps the default kodUmowy.
                KPSlUmowy slumowa = (KPSlUmowy)rodzajumowyProstySlownik.Wartosc;

                umowa.nrEwid = referencjaCtrl.XKop.nrEwid;
                // The type comes from TypUmowy.UmowaOPrace, not from referencjaCtrl.typUmowy used
                // in the checks above.
                umowa.typUmowy = TypUmowy.UmowaOPrace.Symbol;
                if (slumowa != null)
                    umowa.kodUmowy = slumowa.kod;

                if (podstawowaRadioButton.Checked)
                    umowa.podstDodat = new TypUmowyOPrace(TypUmowyOPraceEnum.PodstawowaPraca).Symbol;
                else if (dodatkowaRadioButton.Checked)
                    umowa.podstDodat = new TypUmowyOPrace(TypUmowyOPraceEnum.DodatkowaPraca).Symbol;

                if (statusCombo.SelectedValue != null)
                    umowa.statusZatrudn = statusCombo.SelectedValue.ToString();

                umowa.dataUmowyOd = dataodDateEdit.Value;
                umowa.dataUmowyDo = datadoDateEdit.Value;
                umowa.pierwszaPraca = pierwszapracaCheck.Checked;

                // The history entry mirrors the new contract. The contract start is both the
                // change date and the contract date, and its end is the validity date.
                kphp.typUmowy = umowa.typUmowy;
                kphp.nrEwid = umowa.nrEwid;
                kphp.nrUmowy = umowa.nrUmowy;
                kphp.kodUmowy = umowa.kodUmowy;
                kphp.dataZmiany = umowa.dataUmowyOd;
                kphp.typZmiany = TypZmianyHistoriaPracy.Umowa.Symbol[0];
                kphp.dataUmowy = umowa.dataUmowyOd;
                kphp.dataWazn = umowa.dataUmowyDo;

                // Both records must sit on the controller before ZapisanieNowejUmowy. On failure
                // they are cleared and the dialog stays open for another try.
                referencjaCtrl.KpKUPiC = umowa;
                referencjaCtrl.KpKHP = kphp;

                if (!referencjaCtrl.ZapisanieNowejUmowy())
                {
                    OknaDialogowe.AsteriskSzablon(KomunikatyKP.KPZATR.KP013);
                    referencjaCtrl.KpKUPiC = null;
                    referencjaCtrl.KpKHP = null;
                }
                else
                {
                    Close();
                }
            }
            else
            {
                // Works on a new KPKUPiC built from the stored contract; the controller's record
                // is passed on only through ModyfikacjaUmowy.
                KPKUPiC umowa = new KPKUPiC(referencjaCtrl.KpKUPiC);

                //CHECK ABSENCE
                KPAbsenc[] absencje = KPAbsenc.DajAbsencjeWOkresie(new UmowaIdentyfikator(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy), new DateTime(2000, 1, 1), dataodDateEdit.Value.AddDays(-1), true);
                for (int i = 0; i < absencje.Length; i++)
                {
                    if (XSlSkPl.DajObiekt(absencje[i].kodAbsencji).typSkPl[0] != 'C')
                    {
                        MessageBox.Show("Istnieje zarejestrowana absencja przed podaną datą rozpoczęcia umowy. Okres absencji od " + absencje[i].dataOd.Value.ToString("dd'/'MM'/'yyyy") + " do " + absencje[i].dataDo.Value.ToString("dd'/'MM'/'yyyy"),
                            "Zmiana daty umowy niemożliwa", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // Unlike the add path, this passes the edited contract's nrUmowy as an extra
                // argument.
                if (KPKUPiC.PokrywanieUmowWOkresie(referencjaCtrl.typUmowy.Symbol, ReferencjaCtrl.WybranaOsoba.NrEwid, PodstDodat, dataodDateEdit.Value, datadoDateEdit.Value, referencjaCtrl.KpKUPiC.nrUmowy))
                {
                    OknaDialogowe.AsteriskSzablon(KomunikatyKP.KPZATR.KP002);
                    return;
                }

                // The original start date and podstDodat are kept for ModyfikacjaUmowy, because
                // the fields are overwritten below.
                DateTime tempdataodumowy = umowa.dataUmowyOd;
                DateTime tempdatadoumowy = umowa.dataUmowyDo;

                DateTime tempdataodumotwarcie = dataodDateEdit.Value.Date;
                // .Date drops the time part. An empty end date is stored as DataMinimalna, the
                // same sentinel the loader treats as empty.
                DateTime tempdatadoumotwarcie = datadoDateEdit.ValueIsDbNull ? XKPConst.DataMinimalna : datadoDateEdit.Value.Date;
                        
                char tempPodstDodat = umowa.podstDodat;

                // Only moving the start later is checked. When CzyMoznaPrzesunacDateUmowy allows
                // it, the user must confirm the data loss. When it refuses, the edit is aborted
                // with a warning.
                if (tempdataodumotwarcie > tempdataodumowy)
                {
                    if (KPKUPiC.CzyMoznaPrzesunacDateUmowy(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, tempdataodumotwarcie))
                    {
                        DialogResult r = OknaDialogowe.QuestionSzablon("Przesunięcie daty umowy do przodu spowoduje usunięcie niektórych danych zarejestrowanych poza nowym okresem umowy takich jak: badania, kursy BHP, harmonogramy, nagrody, kary. Czy kontynuować?", "Zmiana cech umowy", this);
                        if (r == DialogResult.No)
                        {
                            return;
                        }
                    }
                    else
                    {
                        OknaDialogowe.WarningSzablon("Przesunięcie daty zawarcia umowy do przodu nie jest możliwe, gdyż następujące zdarzenia znalazłyby się poza okresem umowy: absencje, aneksy do umowy, akty pracy, wypłaty lub dokumenty do umowy o pracę.", "Zmiana cech umowy", this);
                        return;
                    }
                }

                KPSlUmowy slumowa = (KPSlUmowy)rodzajumowyProstySlownik.Wartosc;
                if (slumowa != null)
                    umowa.kodUmowy = slumowa.kod;
                if (podstawowaRadioButton.Checked)
                    umowa.podstDodat = new TypUmowyOPrace(TypUmowyOPraceEnum.PodstawowaPraca).Symbol;
                else if (dodatkowaRadioButton.Checked)
                    umowa.podstDodat = new TypUmowyOPrace(TypUmowyOPraceEnum.DodatkowaPraca).Symbol;

                if (statusCombo.SelectedValue != null)
                    umowa.statusZatrudn = statusCombo.SelectedValue.ToString();

                
                // Stores the time-free dates computed above rather than the raw control values.
                umowa.dataUmowyOd = tempdataodumotwarcie;
                umowa.dataUmowyDo = tempdatadoumotwarcie;

                umowa.pierwszaPraca = pierwszapracaCheck.Checked;

                // Any exception from ModyfikacjaUmowy is shown with KP020 and the dialog stays
                // open.
                try
                {
                    referencjaCtrl.ModyfikacjaUmowy(umowa, tempdataodumowy, tempPodstDodat);
                    Close();
                }
                catch (Exception ex)
                {
                    OknaDialogowe.ErrorSzablon(KomunikatyKP.KPZATR.KP020, ex);
                    return;
                }
            }
        }

        /// <summary>
        /// Reakcja na wciśnięcie Anuluj
        /// </summary>
        protected override void buttonAnuluj_Click(object sender, EventArgs e)
        {
            // Only KpKHP is cleared on cancel; KpKUPiC is left on the controller.
            referencjaCtrl.KpKHP = null;
            Close();
        }

        /// <summary>
        /// Gives the base class the controller through its interface; this is the same object as
        /// referencjaCtrl.
        /// </summary>
        protected override ICtrlOknoWybranaOsobaXKOP ReferencjaCtrl
        {
            get
            {
                return referencjaCtrl;
            }
        }

        private CtrlKPZATR_UP referencjaCtrl = null;

        /// <summary>
        /// Cached picker handle, created on the first search click.
        /// </summary>
        private CtrlKPSlUmowy refctrlkpslumowy = null;

        /// <summary>
        /// Returns a space when neither radio button is checked; the database checks then receive
        /// that space.
        /// </summary>
        private char PodstDodat
        {
            get
            {
                if (podstawowaRadioButton.Checked)
                {
                    return new TypUmowyOPrace(TypUmowyOPraceEnum.PodstawowaPraca).Symbol;
                }
                else if (dodatkowaRadioButton.Checked)
                {
                    return new TypUmowyOPrace(TypUmowyOPraceEnum.DodatkowaPraca).Symbol;
                }
                else
                    return ' ';
            }
        }

        /// <summary>
        /// Dopisz until an opening method sets the mode.
        /// </summary>
        private TrybPracyDopiszModyfikujEnum tryb = TrybPracyDopiszModyfikujEnum.Dopisz;

        /// <summary>
        /// Last contract end found by ReactOnCheckBoxes, with yesterday substituted when none
        /// exists.
        /// </summary>
        private DateTime dataZakonczOstatniejUm = XKPConst.DataZerowa; 

        private void podstawowaRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            ReactOnCheckBoxes();
        }

        /// <summary>
        /// Runs on CheckedChanged of both buttons, so switching type fires it twice: once for the
        /// button being unchecked and once for the one being checked.
        /// </summary>
        private void ReactOnCheckBoxes()
        {
            if (podstawowaRadioButton.Checked || dodatkowaRadioButton.Checked)
                BlokowaneKontrolki(true);

            if (tryb == TrybPracyDopiszModyfikujEnum.Dopisz)
            {
                // In add mode the start date is suggested as the day after the last contract of
                // the chosen kind ends. With no previous contract, DataZerowa becomes yesterday,
                // so the suggestion is today.
                dataZakonczOstatniejUm = KPKUPiC.DataZakonczOstatniejUmowy(referencjaCtrl.typUmowy.Symbol, referencjaCtrl.WybranaOsoba.NrEwid, PodstDodat);

                if (dataZakonczOstatniejUm == XKPConst.DataZerowa)
                    dataZakonczOstatniejUm = DateTime.Now.AddDays(-1);

                dataodDateEdit.Value = dataZakonczOstatniejUm.AddDays(1);
            }

            // Called in both modes after the type or the start date has changed.
            dataodDateEdit._IsOk();
        }

        private void dodatkowaRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            ReactOnCheckBoxes();
        }

        private void komponentDoWalidacji1__WymaganeValidation(object sender, CustomValidationEventArgs e)
        {
            // Attached to podstawowaRadioButton, but checks the pair: an error only when neither
            // button is checked.
            if (!podstawowaRadioButton.Checked && !dodatkowaRadioButton.Checked)
            {
                e.CriticalError = true;
                e.ErrorMessage = komponentDoWalidacji1._WiadomoscPoleWymagane;
            }
        }

        /// <summary>
        /// Applies only to basic work and walks back through earlier contracts of the selected
        /// kind. maxdat is the earlier contract's end plus maxPrzerwaMce months and maxPrzerwaDni
        /// days; a gap longer than that breaks the chain and passes. Example with limitIlosc 3:
        /// three chained earlier contracts found at i = 0, 1 and 2 fail at i = 2. A missing
        /// contract, limitIlosc of zero or any exception passes.
        /// </summary>
        private void dataodDateEdit__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            e.CriticalError = false;
            e.ErrorMessage = "";

            if (podstawowaRadioButton.Checked)
            {
                try
                {
                    KPSlUmowy slumowa = (KPSlUmowy)rodzajumowyProstySlownik.Wartosc;
                    DateTime tempdat = dataodDateEdit.Value;
                    if (slumowa != null)
                    {
                        for (int i = 0; i < slumowa.limitIlosc; i++)
                        {
                            KPKUPiC umowa = KPKUPiC.DajWczesniejszaUmowe(ReferencjaCtrl.WybranaOsoba.NrEwid, slumowa.typUmowy, slumowa.kod, tempdat);

                            if (umowa != null)
                            {
                                DateTime maxdat = umowa.dataUmowyDo.AddMonths(slumowa.maxPrzerwaMce).AddDays(slumowa.maxPrzerwaDni);
                                if (maxdat < tempdat)
                                {
                                    return;
                                }
                                else
                                {
                                    if (i == (slumowa.limitIlosc - 1))
                                    {
                                        e.CriticalError = true;
                                        e.ErrorMessage = "Osiągnięto limit umów tego typu";
                                        return;
                                    }
                                    else
                                    {
                                        // The next search starts from this contract's start date,
                                        // so each step looks further back.
                                        tempdat = umowa.dataUmowyOd;
                                    }
                                }
                            }
                            else
                                return;
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Re-runs the start-date check, because the contract limit depends on the chosen kind.
        /// </summary>
        private void rodzajumowyProstySlownik_OnTextChange(object sender, EventArgs args)
        {
            int txtlen = rodzajumowyProstySlownik.Text.Length;
            int maxlen = rodzajumowyProstySlownik.MaxLength;

            dataodDateEdit._IsOk();
        }

        private void rodzajumowyProstySlownik_Validated(object sender, EventArgs e)
        {
            // A valid kind sets the status from its statusZatrud. The combo is read-only, so only
            // code changes it.
            if (rodzajumowyProstySlownik.Wartosc != null)
                statusCombo.SelectedValue = ((KPSlUmowy)rodzajumowyProstySlownik.Wartosc).statusZatrud;
        }

        private void groupTypUmowy_Leave(object sender, EventArgs e)
        {

        }

        private void dataodDateEdit_ValueChanged(object sender, EventArgs e)
        {

        }

        private InfraDateEdit datadoDateEdit;
        private Label labelOkres;
        private Label labelRodzajUmowy;
        private ProstySlownikKontrolka rodzajumowyProstySlownik;
        private Label labelStatus;
        private GroupBox groupTypUmowy;
        private RadioButton dodatkowaRadioButton;
        private RadioButton podstawowaRadioButton;
        private CheckBox pierwszapracaCheck;
        private GroupBox groupDodatkInformacje;
        private InfraDateEdit dataodDateEdit;
        private InfraCombo statusCombo;
        /// <summary>
        /// Runs the required-type check through komponentDoWalidacji1__WymaganeValidation.
        /// </summary>
        private KomponentDoWalidacji komponentDoWalidacji1;

        private IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container, which owns komponentDoWalidacji1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Besides positions, it wires the custom validation of both date fields,
        /// the search, text-change and Validated events of the kind field, CheckedChanged of both
        /// radio buttons and the required check of the type group.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(KPZATR_UP_NOWA));
            datadoDateEdit = new InfraDateEdit();
            labelOkres = new Label();
            labelRodzajUmowy = new Label();
            rodzajumowyProstySlownik = new ProstySlownikKontrolka();
            labelStatus = new Label();
            groupTypUmowy = new GroupBox();
            dodatkowaRadioButton = new RadioButton();
            podstawowaRadioButton = new RadioButton();
            pierwszapracaCheck = new CheckBox();
            groupDodatkInformacje = new GroupBox();
            dataodDateEdit = new InfraDateEdit();
            statusCombo = new InfraCombo();
            komponentDoWalidacji1 = new KomponentDoWalidacji(components);
            groupDaneDoEdycji.SuspendLayout();
            ((ISupportInitialize)imionanazwiskoText).BeginInit();
            panelPrzyciski.SuspendLayout();
            groupWybranaOsoba.SuspendLayout();
            panelMid.SuspendLayout();
            ((ISupportInitialize)datadoDateEdit).BeginInit();
            groupTypUmowy.SuspendLayout();
            groupDodatkInformacje.SuspendLayout();
            ((ISupportInitialize)dataodDateEdit).BeginInit();
            this.SuspendLayout();
            // 
            // groupDaneDoEdycji
            // 
            groupDaneDoEdycji.Controls.Add(statusCombo);
            groupDaneDoEdycji.Controls.Add(dataodDateEdit);
            groupDaneDoEdycji.Controls.Add(groupTypUmowy);
            groupDaneDoEdycji.Controls.Add(datadoDateEdit);
            groupDaneDoEdycji.Controls.Add(labelOkres);
            groupDaneDoEdycji.Controls.Add(labelRodzajUmowy);
            groupDaneDoEdycji.Controls.Add(rodzajumowyProstySlownik);
            groupDaneDoEdycji.Controls.Add(labelStatus);
            groupDaneDoEdycji.Dock = DockStyle.Top;
            groupDaneDoEdycji.Size = new Size(645, 208);
            groupDaneDoEdycji.Text = "Warunki nowej umowy";
            // 
            // nrewidText
            // 
            nrewidText.Location = new Point(103, 19);
            nrewidText.Size = new Size(74, 20);
            // 
            // imionanazwiskoText
            // 
            imionanazwiskoText.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            imionanazwiskoText.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            imionanazwiskoText.ErrorInfo.ShowErrorMessage = false;
            imionanazwiskoText.Location = new Point(286, 19);
            imionanazwiskoText.Size = new Size(319, 20);
            // 
            // panelPrzyciski
            // 
            panelPrzyciski.Location = new Point(0, 308);
            panelPrzyciski.Size = new Size(645, 37);
            // 
            // buttonAnuluj
            // 
            buttonAnuluj.Location = new Point(562, 7);
            // 
            // buttonOK
            // 
            buttonOK.Location = new Point(476, 7);
            // 
            // groupWybranaOsoba
            // 
            groupWybranaOsoba.Size = new Size(645, 53);
            // 
            // label2
            // 
            label2.Location = new Point(191, 23);
            // 
            // label1
            // 
            label1.Location = new Point(16, 23);
            // 
            // panelMid
            // 
            panelMid.Controls.Add(groupDodatkInformacje);
            panelMid.Size = new Size(645, 255);
            panelMid.Controls.SetChildIndex(groupDaneDoEdycji, 0);
            panelMid.Controls.SetChildIndex(groupDodatkInformacje, 0);
            // 
            // datadoDateEdit
            // 
            datadoDateEdit._NazwaPola = "Data końcowa w okresie ważności umowy";
            datadoDateEdit._Wymagane = false;
            datadoDateEdit.ButtonImages.DropImage = (Image)resources.GetObject("resource.DropImage1");
            datadoDateEdit.ButtonImages.ModalImage = (Image)resources.GetObject("resource.ModalImage1");
            datadoDateEdit.Calendar.UIStrings.Content = new string[] { "&Clear:&Wyczyść", "&Today:&Dziś" };
            datadoDateEdit.EmptyAsNull = true;
            datadoDateEdit.FormatType = FormatTypeEnum.ShortDate;
            datadoDateEdit.Location = new Point(253, 155);
            datadoDateEdit.MaxLength = 100;
            datadoDateEdit.Name = "datadoDateEdit";
            datadoDateEdit.Size = new Size(94, 20);
            datadoDateEdit.TabIndex = 17;
            datadoDateEdit.Tag = null;
            datadoDateEdit.VisibleButtons = DropDownControlButtonFlags.DropDown;
            datadoDateEdit._CustomValidation += new ValidateControl(datadoDateEdit_CustomValidation);
            // 
            // labelOkres
            // 
            labelOkres.AutoSize = true;
            labelOkres.Location = new Point(37, 159);
            labelOkres.Name = "labelOkres";
            labelOkres.Size = new Size(213, 13);
            labelOkres.TabIndex = 15;
            labelOkres.Text = "okres umowy od                                       do";
            // 
            // labelRodzajUmowy
            // 
            labelRodzajUmowy.AutoSize = true;
            labelRodzajUmowy.Location = new Point(37, 41);
            labelRodzajUmowy.Name = "labelRodzajUmowy";
            labelRodzajUmowy.Size = new Size(71, 13);
            labelRodzajUmowy.TabIndex = 10;
            labelRodzajUmowy.Text = "rodzaj umowy";
            // 
            // rodzajumowyProstySlownik
            // 
            rodzajumowyProstySlownik._MaskaInfra = false;
            rodzajumowyProstySlownik._NazwaPola = "Rodzaj umowy";
            rodzajumowyProstySlownik.CharacterCasing = CharacterCasing.Upper;
            rodzajumowyProstySlownik.CzlonPo = "";
            rodzajumowyProstySlownik.CzlonPrzed = "";
            rodzajumowyProstySlownik.EditMask = "CCCCCCCC";
            rodzajumowyProstySlownik.KlasaDziedzinowa = "Infra.KP.Slowniki.KPSlUmowy";
            rodzajumowyProstySlownik.Location = new Point(122, 37);
            rodzajumowyProstySlownik.MaxLength = 8;
            rodzajumowyProstySlownik.Name = "rodzajumowyProstySlownik";
            rodzajumowyProstySlownik.NullText = null;
            rodzajumowyProstySlownik.PlikDLL = "kpnet.dll";
            rodzajumowyProstySlownik.Size = new Size(483, 20);
            rodzajumowyProstySlownik.StosunekDlugosci = new decimal(new int[] { 4, 0, 0, 0 });
            rodzajumowyProstySlownik.StronaBledow = StronaWyswietlania.Prawa;
            rodzajumowyProstySlownik.StronaOpisu = StronaWyswietlania.Prawa;
            rodzajumowyProstySlownik.TabIndex = 11;
            rodzajumowyProstySlownik.Wartosc = null;
            rodzajumowyProstySlownik.OnSzukajClick += new Szukaj(rodzajumowyProstySlownik_OnSzukajClick);
            rodzajumowyProstySlownik.OnTextChange += new TextChange(rodzajumowyProstySlownik_OnTextChange);
            rodzajumowyProstySlownik.Validated += new EventHandler(rodzajumowyProstySlownik_Validated);
            // 
            // labelStatus
            // 
            labelStatus.AutoSize = true;
            labelStatus.Location = new Point(37, 125);
            labelStatus.Name = "labelStatus";
            labelStatus.Size = new Size(204, 13);
            labelStatus.TabIndex = 13;
            labelStatus.Text = "status zatrudnionego wynikający z umowy";
            // 
            // groupTypUmowy
            // 
            groupTypUmowy.Controls.Add(dodatkowaRadioButton);
            groupTypUmowy.Controls.Add(podstawowaRadioButton);
            groupTypUmowy.FlatStyle = FlatStyle.Flat;
            groupTypUmowy.Location = new Point(28, 70);
            groupTypUmowy.Name = "groupTypUmowy";
            groupTypUmowy.Size = new Size(577, 37);
            groupTypUmowy.TabIndex = 12;
            groupTypUmowy.TabStop = false;
            groupTypUmowy.Text = "typ umowy";
            groupTypUmowy.Leave += new EventHandler(groupTypUmowy_Leave);
            // 
            // dodatkowaRadioButton
            // 
            dodatkowaRadioButton.AutoSize = true;
            dodatkowaRadioButton.Location = new Point(225, 13);
            dodatkowaRadioButton.Name = "dodatkowaRadioButton";
            dodatkowaRadioButton.Size = new Size(78, 17);
            dodatkowaRadioButton.TabIndex = 1;
            dodatkowaRadioButton.TabStop = true;
            dodatkowaRadioButton.Text = "dodatkowa";
            dodatkowaRadioButton.UseVisualStyleBackColor = true;
            dodatkowaRadioButton.CheckedChanged += new EventHandler(dodatkowaRadioButton_CheckedChanged);
            // 
            // podstawowaRadioButton
            // 
            podstawowaRadioButton.AutoSize = true;
            podstawowaRadioButton.Location = new Point(91, 13);
            podstawowaRadioButton.Name = "podstawowaRadioButton";
            podstawowaRadioButton.Size = new Size(85, 17);
            podstawowaRadioButton.TabIndex = 0;
            podstawowaRadioButton.TabStop = true;
            podstawowaRadioButton.Text = "podstawowa";
            podstawowaRadioButton.UseVisualStyleBackColor = true;
            podstawowaRadioButton.CheckedChanged += new EventHandler(podstawowaRadioButton_CheckedChanged);
            // 
            // pierwszapracaCheck
            // 
            pierwszapracaCheck.AutoSize = true;
            pierwszapracaCheck.FlatAppearance.BorderColor = Color.White;
            pierwszapracaCheck.Location = new Point(122, 19);
            pierwszapracaCheck.Name = "pierwszapracaCheck";
            pierwszapracaCheck.Size = new Size(210, 17);
            pierwszapracaCheck.TabIndex = 18;
            pierwszapracaCheck.Text = "pierwsza praca  (pierwsze zatrudnienie)";
            pierwszapracaCheck.UseVisualStyleBackColor = true;
            // 
            // groupDodatkInformacje
            // 
            groupDodatkInformacje.Controls.Add(pierwszapracaCheck);
            groupDodatkInformacje.Dock = DockStyle.Fill;
            groupDodatkInformacje.Location = new Point(0, 208);
            groupDodatkInformacje.Name = "groupDodatkInformacje";
            groupDodatkInformacje.Size = new Size(645, 47);
            groupDodatkInformacje.TabIndex = 1;
            groupDodatkInformacje.TabStop = false;
            groupDodatkInformacje.Text = "Dodatkowe informacje";
            // 
            // dataodDateEdit
            // 
            dataodDateEdit._NazwaPola = "Data początkowa w okresie ważności umowy";
            dataodDateEdit._Wymagane = true;
            dataodDateEdit.ButtonImages.DropImage = (Image)resources.GetObject("resource.DropImage");
            dataodDateEdit.ButtonImages.ModalImage = (Image)resources.GetObject("resource.ModalImage");
            dataodDateEdit.Calendar.UIStrings.Content = new string[] { "&Clear:&Wyczyść", "&Today:&Dziś" };
            dataodDateEdit.EmptyAsNull = true;
            dataodDateEdit.FormatType = FormatTypeEnum.ShortDate;
            dataodDateEdit.Location = new Point(124, 155);
            dataodDateEdit.Name = "dataodDateEdit";
            dataodDateEdit.Size = new Size(91, 20);
            dataodDateEdit.TabIndex = 16;
            dataodDateEdit.Tag = null;
            dataodDateEdit.VisibleButtons = DropDownControlButtonFlags.DropDown;
            dataodDateEdit._CustomValidation += new ValidateControl(dataodDateEdit__CustomValidation);
            // 
            // statusCombo
            // 
            statusCombo._NazwaPola = "";
            statusCombo._PierwszaWartosc = -1;
            statusCombo._Wymagane = false;
            statusCombo.BackColor = SystemColors.Control;
            statusCombo.DropDownStyle = ComboBoxStyle.Simple;
            statusCombo.ForeColor = SystemColors.WindowText;
            statusCombo.FormattingEnabled = true;
            statusCombo.Location = new Point(253, 121);
            statusCombo.Name = "statusCombo";
            statusCombo.NullText = null;
            statusCombo.ReadOnly = true;
            statusCombo.ReadOnlyBackColor = SystemColors.Control;
            statusCombo.ReadOnlyForeColor = SystemColors.WindowText;
            statusCombo.Size = new Size(94, 21);
            statusCombo.TabIndex = 14;
            statusCombo.TabStop = false;
            // 
            // komponentDoWalidacji1
            // 
            komponentDoWalidacji1._Kontrolka = podstawowaRadioButton;
            komponentDoWalidacji1._NazwaKontrolki = "Typ umowy";
            komponentDoWalidacji1._WiadomoscPoleWymagane = "Proszę wybrać typ umowy";
            komponentDoWalidacji1._WymaganeValidation += new ValidateControl(komponentDoWalidacji1__WymaganeValidation);
            // 
            // KPZATR_UP_NOWA
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(645, 345);
            this.Name = "KPZATR_UP_NOWA";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Zawarcie nowej umowy";
            groupDaneDoEdycji.ResumeLayout(false);
            groupDaneDoEdycji.PerformLayout();
            ((ISupportInitialize)imionanazwiskoText).EndInit();
            panelPrzyciski.ResumeLayout(false);
            groupWybranaOsoba.ResumeLayout(false);
            groupWybranaOsoba.PerformLayout();
            panelMid.ResumeLayout(false);
            ((ISupportInitialize)datadoDateEdit).EndInit();
            groupTypUmowy.ResumeLayout(false);
            groupTypUmowy.PerformLayout();
            groupDodatkInformacje.ResumeLayout(false);
            groupDodatkInformacje.PerformLayout();
            ((ISupportInitialize)dataodDateEdit).EndInit();
            this.ResumeLayout(false);
        }

    }
}
