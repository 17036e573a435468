/*
 * Ends an employment contract in a modal dialog. The caller passes the controller and the contract
 * to OtworzOknoDoEdycji, which fills the fields and shows the form. The date and termination-type
 * controls are validated, and the type lookup is reloaded for the chosen date whenever the field
 * is entered. On OK the code refuses the change if a blocking absence exists after the end date.
 * Otherwise it writes the end data into the contract, builds a work-history entry, hands both to
 * the controller, optionally asks about a work certificate, and saves.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Pomocnicze;
using Infra.XInfra.XKP.Exceptions;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Slowniki;
using Infra.KP.Exceptions;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.Kadry.KPZATR {
    public partial class KPZATR_UP_ZWOLN : XInfra.XKP.OknoEdycjaDanychXKOP {


        #region DATA

        /// <summary>
        /// Set only by OtworzOknoDoEdycji and dereferenced without checks by most handlers, so that
        /// call must come before the form is used.
        /// </summary>
        private CtrlKPZATR_UP referencjaCtrl = null;
        /// <summary>
        /// Created on first use by either the lookup button or the Enter handler, using the
        /// operator's permissions.
        /// </summary>
        private CtrlKPSlZUmowy refctrlkpslzumowy = null;
        /// <summary>
        /// The contract passed in when opening; validation reads its dates and the checkbox handler
        /// keeps the typed reason in it.
        /// </summary>
        private KPKUPiC kpKUPiC = null;

        #endregion


        #region CONSTRUCTORS

        public KPZATR_UP_ZWOLN()
            : base() {
            InitializeComponent();
            this.Text = "Rozwiązanie umowy o pracę";
            infraFormExtender.ExtendForm();
        }

        #endregion


        #region METHODS

        protected override ICtrlOknoWybranaOsobaXKOP ReferencjaCtrl {
            get {
                return referencjaCtrl;
            }
        }

        /// <summary>
        /// Intentionally empty; loading is done by the overload that receives the contract.
        /// </summary>
        protected override void WczytanieDanychWybranejOsoby() {
        }

        /// <summary>
        /// Resets the form to defaults (today's date, unchecked, empty disabled reason) before
        /// looking at the contract, so a null contract still leaves a clean form and returns false.
        /// A planned end date later than DataMinimalna replaces today as the proposed date.
        /// </summary>
        protected bool WczytanieDanychWybranejOsoby(KPKUPiC kpkupic_par) {
            XKOP xkop = referencjaCtrl.XKop;
            nrewidText.Text = xkop.nrEwid.ToString();
            imionanazwiskoText.Text = xkop.imie1 + " " + xkop.imie2 + " " + xkop.nazwisko;
            datarozwDateEdit.Value = DateTime.Now;
            skrocwypowiedzCheck.Checked = false;
            podstawaTextBox.Text = "";
            podstawaTextBox.Enabled = false;
            this.kpKUPiC = kpkupic_par;
            if (kpKUPiC == null) return false;
            if (kpkupic_par.dataUmowyDo > XKPConst.DataMinimalna)
                datarozwDateEdit.Value = kpkupic_par.dataUmowyDo;

            return true;
        }


        /// <summary>
        /// A null contract shows KP005 and the dialog never opens; focus is put on the date before
        /// ShowDialog so editing starts there.
        /// </summary>
        public void OtworzOknoDoEdycji(Form oknowywolujace, CtrlKPZATR_UP referencjaCtrl_par, KPKUPiC kpkupic_par) {
            if (kpkupic_par == null) {
                OknaDialogowe.ErrorSzablon(KomunikatyKP.KPZATR.KP005);
                return;
            }
            referencjaCtrl = referencjaCtrl_par;
            WczytanieDanychWybranejOsoby(kpkupic_par);
            this.datarozwDateEdit.Select();
            ShowDialog(oknowywolujace);
        }

        /// <summary>
        /// Empty, so this dialog opens only through the three-argument overload.
        /// </summary>
        public override void OtworzOknoDoEdycji(Form oknowywolujace, ICtrlOknoWybranaOsobaXKOP referencjaCtrl_par) {
        }

        /// <summary>
        /// The lookup asks for a termination type valid on the chosen date; any failure is
        /// swallowed so the form stays open. The reloaded data set is assigned only to the local
        /// variable.
        /// </summary>
        private void sposobrozwiazProstySlownik_OnSzukajClick(object sender, EventArgs args) {
            KPZATRDataSet dsdata = referencjaCtrl.CtrlKontekstowa.ZATRDataSet;
            try {
                if (refctrlkpslzumowy == null)
                    refctrlkpslzumowy = CtrlKPSlZUmowy.DajUchwyt(referencjaCtrl.CtrlKontekstowa.UprawnieniaOperatora);
                sposobrozwiazProstySlownik.Wartosc =
                    refctrlkpslzumowy.WywolaniePomocZPelnaObslugaDATAZMUSTAWY(datarozwDateEdit.Value, this);
            }
            catch {
            }
            try {
                dsdata = (KPZATRDataSet)KPSlZUmowy.DajWszystko(dsdata);
            }
            catch {
            }
        }

        /// <summary>
        /// The checks overwrite ErrorMessage in turn, so the last failing one is reported: a date
        /// before the start shows the second message even if it is also below DataMinimalna, and a
        /// date equal to the start shows only the third.
        /// </summary>
        private void datarozwDateEdit_CustomValidation(object sender, Formy.CustomValidationEventArgs e) {
            if (datarozwDateEdit.Value < XKPConst.DataMinimalna) {
                e.ErrorMessage = "Nieprawidłowa data rozwiązania umowy.";
                e.CriticalError = true;
            }
            if (kpKUPiC != null && datarozwDateEdit.Value < kpKUPiC.dataUmowyOd) {
                e.ErrorMessage = "Data rozwiązania umowy jest wcześniejsza niż data rozpoczęcia.";
                e.CriticalError = true;
            }
            if (kpKUPiC != null && datarozwDateEdit.Value == kpKUPiC.dataUmowyOd) {
                e.ErrorMessage = "Data rozwiązania umowy jest równa dacie rozpoczęcia. Zakończ umowę przynajmniej dzień później, lub usuń umowę.";
                e.CriticalError = true;
            }
        }


        /// <summary>
        /// Controls are matched by Name; any other control passes. An empty type value is replaced
        /// by a blank entry of the contract's type, so the existence check against DataBazowa still
        /// runs and fails.
        /// </summary>
        protected override bool SprawdzKontrolke(object sender) {
            bool result = true;
            XKOP xkop = this.referencjaCtrl.XKop;
            KPSlZUmowy slowzw = null;
            string nazwakont = ((Control)sender).Name;
            switch (nazwakont) {
                case "datarozwDateEdit":
                    if (datarozwDateEdit.Value < XKPConst.DataZerowa) {
                        OknaDialogowe.AsteriskSzablon("Nieprawidłowa data rozwiązania umowy.");
                        result = false;
                    }
                    break;
                case "sposobrozwiazProstySlownik":
                    slowzw = (KPSlZUmowy)sposobrozwiazProstySlownik.Wartosc;
                    if (slowzw == null)
                        slowzw = new KPSlZUmowy(refctrlkpslzumowy.TypUmowy.Symbol);
                    if (!KPSlZUmowy.CzyIstniejeWgDataZmUstawy(refctrlkpslzumowy.TypUmowy.Symbol, slowzw.kod, refctrlkpslzumowy.DataBazowa)) {
                        OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP011(refctrlkpslzumowy.TypUmowy.Opis, refctrlkpslzumowy.DataBazowa));
                        result = false;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Cancelling keeps focus on the invalid control.
        /// </summary>
        protected override void Control_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            if (!SprawdzKontrolke(sender)) e.Cancel = true;
        }

        /// <summary>
        /// Works on the controller's copy of the contract, not the field kpKUPiC; nothing is
        /// changed until validation, the type and the absence check pass.
        /// </summary>
        protected override void buttonOK_Click(object sender, EventArgs e) {
            bool zapisano = false;
            if (!Formy.InfraFormExtender.Validate(this)) return;
            KPKUPiC temp = this.referencjaCtrl.KpKUPiC;
            if (temp == null) {
                return;
            }
            KPSlZUmowy kpslzumowy = (KPSlZUmowy)this.sposobrozwiazProstySlownik.Wartosc;
            if (kpslzumowy == null)
                return;

            //Sprawdzenie czy istnieje absencja po podanej dacie zwolnienia
            KPAbsenc[] absencje = KPAbsenc.DajAbsencjeWOkresie(
            new UmowaIdentyfikator(temp.nrEwid, temp.typUmowy, temp.nrUmowy),
            this.datarozwDateEdit.Value.AddDays(1),
            new DateTime(2100, 12, 31), true);
            string absencjaopis;
            // Absences from the day after the end date to 31/12/2100 are scanned; one whose type
            // code does not start with 'C' blocks the end, e.g. end 31/03 and an absence from
            // 01/04. Absences whose code starts with 'C' are ignored.
            for (int i = 0; i < absencje.Length; i++) {
                if (XSlSkPl.DajObiekt(absencje[i].kodAbsencji).typSkPl[0] != 'C') {
                    absencjaopis = "Istnieje zarejestrowana absencja po podanej dacie zwolnienia. Okres absencji od " + absencje[i].dataOd.Value.ToString("dd'/'MM'/'yyyy") + " do " + absencje[i].dataDo.Value.ToString("dd'/'MM'/'yyyy");
                    MessageBox.Show(absencjaopis, "Zakończenie umowy niemożliwe", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // Fields are written only after the absence check, so a refused termination leaves the
            // contract untouched.
            temp.kodZakoncz = kpslzumowy.kod;
            temp.dataZakoncz = this.datarozwDateEdit.Value;

            temp.skOkWyp = this.skrocwypowiedzCheck.Checked;
            temp.skOkWypPodst = this.podstawaTextBox.Text;
            // Stores the length of the contract from start to end date as text, as computed by
            // ObliczenieLMD.
            temp.lLMMDD = PrzeksztalceniaLMD.ObliczenieLMD(temp.dataUmowyOd, temp.dataZakoncz).ToString();

            // The history entry is keyed by contract and end date and carries the same termination
            // code.
            KPKHP kphphisppracy = new KPKHP(temp.nrEwid, temp.typUmowy, temp.nrUmowy, temp.dataZakoncz);
            kphphisppracy.dataZakoncz = temp.dataZakoncz;

            kphphisppracy.typZmiany = TypZmianyHistoriaPracy.ZakonczenieUmowy.Symbol[0];
            kphphisppracy.kodZwoln = temp.kodZakoncz;
            // The changed contract and its history entry are handed to the controller after the
            // absence check has passed.
            this.referencjaCtrl.KpKUPiC = temp;
            this.referencjaCtrl.KpKHP = kphphisppracy;

            bool swiadectwo = false;
            // The certificate question is asked only when the loaded contract has no certificate
            // number, either empty (NULL in the table) or "0". Otherwise no certificate is requested.
            if (String.IsNullOrEmpty(kpKUPiC.nrUmSwiadPr) || kpKUPiC.nrUmSwiadPr == "0") {
                swiadectwo = OknaDialogowe.QuestionSzablon("Czy zamierzasz wystawić świadectwo pracy po tej umowie?", "Świadectwo pracy") == DialogResult.Yes;
            }
            if (swiadectwo) {
                // The contract's own number becomes the certificate number.
                temp.nrUmSwiadPr = temp.nrUmowy;
            }
            // A missing yearly calendar norm is shown but still counts as saved, so the database
            // write goes ahead; the other two exceptions leave the form open unsaved.
            try {
                zapisano = referencjaCtrl.ZapamietanieDanychDataSet();
            }
            catch (Exception_NieokreslonyKPKalenNorRok e1) {
                OknaDialogowe.AsteriskSzablon(e1.Message);
                zapisano = true;
            }
            catch (Exception_NieokreslonyObiektUmowy e1) {
                OknaDialogowe.AsteriskSzablon(e1.Message);
            }
            catch (Exception_NieokreslonyObiektKPKHP e1) {
                OknaDialogowe.AsteriskSzablon(e1.Message);
            }
            if (zapisano) {
                // The certificate answer is passed on so the controller can act on it.
                referencjaCtrl.ZapisanieDanychDoBazy(true, swiadectwo);
                this.Close();
            }
        }

        protected override void buttonAnuluj_Click(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Reloading on every entry makes the type list follow a date changed after the form
        /// opened; the prefix depends on the contract type, the suffix on the date.
        /// </summary>
        private void sposobrozwiazProstySlownik_Enter(object sender, EventArgs e) {
            if (refctrlkpslzumowy == null)
                refctrlkpslzumowy = CtrlKPSlZUmowy.DajUchwyt(referencjaCtrl.CtrlKontekstowa.UprawnieniaOperatora);
            refctrlkpslzumowy.WczytanieDanychKPSLZUMOWYDataSet(datarozwDateEdit.Value);
            this.sposobrozwiazProstySlownik.CzlonPrzed = KPSlZUmowy.CzlonPrzed(referencjaCtrl.typUmowy.Symbol);
            this.sposobrozwiazProstySlownik.CzlonPo = KPSlZUmowy.CzlonPo(datarozwDateEdit.Value);
        }

        /// <summary>
        /// Unchecking stores the typed reason in kpKUPiC before clearing the box, and re-checking
        /// restores it; both branches need kpKUPiC to be set.
        /// </summary>
        private void skrocwypowiedzCheck_CheckedChanged(object sender, EventArgs e) {
            if (skrocwypowiedzCheck.Checked) {
                podstawaTextBox.Enabled = true;
                podstawaTextBox.Text = kpKUPiC.skOkWypPodst;
            } else {
                kpKUPiC.skOkWypPodst = podstawaTextBox.Text;
                podstawaTextBox.Text = "";
                podstawaTextBox.Enabled = false;
            }
        }

        #endregion

    }
}
