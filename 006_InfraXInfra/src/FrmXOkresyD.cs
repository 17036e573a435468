// FrmXOkresyD: okno dopisania lub zmiany okresu obrachunkowego (numer, data od, data do, opis),
// otwierane przez CntrlXOkresy.Dodaj i CntrlXOkresy.Modyfikuj z okna okresów FrmXOkresy.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infra.XInfra
{
    /// <summary>
    /// Formularz dopisania / zmiany okresu. Po OK wpisane wartości są w przekazanym obiekcie.
    /// </summary>
    internal class FrmXOkresyD : System.Windows.Forms.Form
    {
        /// <summary>
        /// The dialog writes into this object only in btnOk_Click, so closing with Anuluj leaves
        /// the caller's okres unchanged.
        /// </summary>
        private readonly XOkresy okres;
        private readonly TextBox txtOkresO = new TextBox();
        private readonly DateTimePicker dtpDataOd = new DateTimePicker();
        private readonly DateTimePicker dtpDataDo = new DateTimePicker();
        private readonly TextBox txtOpis = new TextBox();
        private readonly Button btnOk = new Button();
        private readonly Button btnAnuluj = new Button();

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="okres">okres do wypełnienia / zmiany</param>
        /// <param name="nowy">true - dopisanie (numer można zmienić), false - zmiana</param>
        public FrmXOkresyD(XOkresy okres, bool nowy)
        {
            this.okres = okres;
            this.Text = nowy ? "Dopisanie okresu obrachunkowego" : "Zmiana okresu obrachunkowego";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(360, 150);

            // Rows are 26 px apart (tops 10, 36, 62, 88), which leaves room for the buttons at 118
            // in the 150 px client height.
            Dodaj("Okres", txtOkresO, 10);
            Dodaj("Data od", dtpDataOd, 36);
            Dodaj("Data do", dtpDataDo, 62);
            Dodaj("Opis", txtOpis, 88);
            dtpDataOd.Format = DateTimePickerFormat.Short;
            dtpDataDo.Format = DateTimePickerFormat.Short;
            // When editing, the number stays read-only because XOkresy.Modyfikuj uses okresO in
            // its where clause to find the row.
            txtOkresO.ReadOnly = !nowy;

            txtOkresO.Text = okres.okresO.ToString();
            // DateTimePicker.Value throws ArgumentOutOfRangeException outside the picker's
            // MinDate..MaxDate, so the period dates must lie in that range.
            dtpDataOd.Value = okres.dataOd;
            dtpDataDo.Value = okres.dataDo;
            txtOpis.Text = okres.opis;

            btnOk.Text = "&Ok";
            btnOk.SetBounds(190, 118, 75, 23);
            // btnOk has no DialogResult of its own, so the form stays open until the handler has
            // checked the number; btnAnuluj closes at once with Cancel.
            btnOk.Click += new EventHandler(btnOk_Click);
            btnAnuluj.Text = "&Anuluj";
            btnAnuluj.SetBounds(275, 118, 75, 23);
            btnAnuluj.DialogResult = DialogResult.Cancel;
            this.Controls.Add(btnOk);
            this.Controls.Add(btnAnuluj);
            // Enter triggers btnOk's click and Esc triggers btnAnuluj.
            this.AcceptButton = btnOk;
            this.CancelButton = btnAnuluj;
        }

        /// <summary>
        /// The label starts at x 10 and is shifted 3 px down to line up with the control's text;
        /// the control at x 95 with width 255 ends at 350, leaving a 10 px margin in the 360 px
        /// form.
        /// </summary>
        private void Dodaj(string opis, Control kontrolka, int top)
        {
            Label l = new Label();
            l.Text = opis;
            l.SetBounds(10, top + 3, 80, 20);
            kontrolka.SetBounds(95, top, 255, 20);
            this.Controls.Add(l);
            this.Controls.Add(kontrolka);
        }

        /// <summary>
        /// Numer musi być liczbą nieujemną; wartości przechodzą do obiektu okresu.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            int o;
            // "abc" or "-1" is rejected and the dialog stays open; "0" is accepted, so period 0
            // can be entered.
            if (!int.TryParse(txtOkresO.Text, out o) || o < 0)
            {
                Standardy.OknaDialogowe.AsteriskSzablon("Numer okresu musi być liczbą nieujemną", this.Text, this);
                return;
            }
            okres.okresO = o;
            // .Date drops the time of day, so the stored dates are midnight values, and
            // SprawdzDaty and the overlap query compare whole days.
            okres.dataOd = dtpDataOd.Value.Date;
            okres.dataDo = dtpDataDo.Value.Date;
            okres.opis = txtOpis.Text;
            // Setting DialogResult closes the modal form, and the caller's ShowDialog returns OK.
            this.DialogResult = DialogResult.OK;
        }
    }
}
