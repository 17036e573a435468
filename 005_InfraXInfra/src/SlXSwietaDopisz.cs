/*
 * Dialog for adding or changing one holiday record (XSwieta). It is built with its CtrlXSwieta
 * controller, and then OtworzDoEdycji fills the controls from a record and shows the form modally.
 * On OK the inputs are validated and copied back into that same record. The controller then saves
 * the record to the database and, only if that succeeds, stores it in its dataset and the form
 * closes. The caller gets the same object back.
 */
using System;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.Formy;
using Infra.Narzedzia;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;



namespace Infra.XInfra
{
    public partial class SlXSwietaDopisz : Form
    {

        private CtrlXSwieta refCtrl = null;
        /// <summary>
        /// Record being edited: set by OtworzDoEdycji, written by buttonOK_Click, returned to the
        /// caller.
        /// </summary>
        private XSwieta kpSlownikTemplate = null;
        private string obiektedycji_Nazwa = "ŚWIĘTO";
        private TrybPracyDopiszModyfikujEnum trybPracy = TrybPracyDopiszModyfikujEnum.Dopisz;


        /// <summary>
        /// Does not call InitializeComponent, so no controls exist; the controller constructor
        /// builds the form.
        /// </summary>
        public SlXSwietaDopisz()
        {
            
        }

        public SlXSwietaDopisz(CtrlXSwieta refctrl)
        {
            InitializeComponent();

            refCtrl = refctrl;

            // SelectedValue is the Symbol, which is the value stored in rodzajSwieta and read back
            // as a string on OK.
            rodzajCombo.DataSource = new RodzajSwietaList();
            rodzajCombo.ValueMember = "Symbol";
            rodzajCombo.DisplayMember = "Opis";

            // Registers the required controls with InfraFormExtender for this form; buttonOK_Click
            // checks the form through InfraFormExtender.Validate.
            InfraFormExtender.DodajDoListy(this.dataDateEdit, this);
            InfraFormExtender.DodajDoListy(this.nazwaTextBox, this);
            InfraFormExtender.DodajDoListy(this.rodzajCombo, this);
            
            infraFormExtender.ExtendForm();

        }



        private void InicjowanieKontrolek(XSwieta kpslownik)
        {
            this.Text = "Słownik świąt - Dopisz/Zmień";

            dataDateEdit.Value = kpslownik.dataDD;
            nazwaTextBox.Text = kpslownik.nazwaSwieta;
            rodzajCombo.SelectedValue = kpslownik.rodzajSwieta;
            obnizawymiarCheckBox.Checked = kpslownik.obnizaWymCZP;

            // When adding, the date stays editable and old errors are cleared. When modifying, the
            // date is locked and focus starts on the name.
            if (trybPracy == TrybPracyDopiszModyfikujEnum.Dopisz)
            {
                dataDateEdit.ReadOnly = false;
                dataDateEdit.Select();
                dataDateEdit._ClearErrors();
                nazwaTextBox._ClearErrors();
                rodzajCombo._ClearErrors();
            }
            else
            {
                dataDateEdit.ReadOnly = true;
                nazwaTextBox.Select();

            }
            
        }

        public XSwieta OtworzDoEdycji(
                XSwieta kpslownik,
                TrybPracyDopiszModyfikujEnum trybpracy,
                IWin32Window oknoRodzica)
        {

            // A null record shows a message and returns null without opening the dialog.
            if (kpslownik == null)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP027(obiektedycji_Nazwa));
                return null;
            }

            trybPracy = trybpracy;
            kpSlownikTemplate = kpslownik;

            InicjowanieKontrolek(kpslownik);

            ShowDialog(oknoRodzica);

            // The record's fields change only if OK reached the copy step, even when the dialog
            // was cancelled.
            return kpSlownikTemplate;

        }




        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (!(InfraFormExtender.Validate(this)))
                return;

            // Any exception while copying, such as a null SelectedValue, shows a message and keeps
            // the dialog open. Fields copied before the failure stay written.
            try
            {
                kpSlownikTemplate.aktywny = true;
                kpSlownikTemplate.dataDD = dataDateEdit.Value;
                kpSlownikTemplate.dataOK = true;
                kpSlownikTemplate.nazwaSwieta = nazwaTextBox.Text;
                kpSlownikTemplate.obnizaWymCZP = obnizawymiarCheckBox.Checked;
                kpSlownikTemplate.rodzajSwieta = rodzajCombo.SelectedValue.ToString();

            }
            catch
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP008(obiektedycji_Nazwa));
                return;
            }

            // If the save fails, a message is shown and the form stays open for another try.
            if (refCtrl.ZapisanieDanychDoBazy(kpSlownikTemplate))
            {
                refCtrl.ZapamietanieDanychDataSet(kpSlownikTemplate);
                this.Close();
            }
            else
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP020(obiektedycji_Nazwa));
            }

        }




        /// <summary>
        /// Skipped when modifying. When adding, a holiday already registered on the chosen date is
        /// a critical error.
        /// </summary>
        private void kodValidText__CustomValidation(object sender,CustomValidationEventArgs e)
        {

            if (trybPracy == TrybPracyDopiszModyfikujEnum.Modyfikuj)
                return;

            //  sprawdzenie czy istnieje tego dnia święto

            bool istnieje = XSwieta.CzyIstnieje(dataDateEdit.Value);
            

            if (istnieje)
            {
                e.CriticalError = true;
                e.ErrorMessage = "Zarejestrowano wcześniej święto o podanej dacie.";
            }
                
                
            
        }

    }
}
