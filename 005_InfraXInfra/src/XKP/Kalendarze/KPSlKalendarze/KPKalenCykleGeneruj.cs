// Okno generowania rozkładu dni kalendarza w cyklach (CtrlKPKalendarze.OtworzOknoCykleGeneruj): na przemian tyle dni
// roboczych i tyle wolnych, ile podają normy roku kalendarza (KPKalenNorRok.CyklDniRob, CyklDniWolne), od dnia do dnia
// w roku; "wszystkie dni" nadpisuje także dni zmienione przez użytkownika.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra.XKPSlowniki;

namespace Infra.XInfra.XKP.Kalendarze.KPSlKalendarze
{
    public class KPKalenCykleGeneruj : Form
    {
        /// <summary>
        /// Controller that performs the generation and reports success or failure.
        /// </summary>
        private readonly CtrlKPKalendarze refCtrlKPKalendarze = null;
        /// <summary>
        /// Set by OtworzOkno and read by buttonOK_Click, so the window has to be opened through
        /// OtworzOkno.
        /// </summary>
        private KPKalenNorRok refKPKalenNorRok = null;
        private Label cykleLabel;
        private DateTimePicker dataOdDate;
        private DateTimePicker dataDoDate;
        private CheckBox wszystkoCheck;
        private Button buttonOK;
        private Button buttonAnuluj;

        public KPKalenCykleGeneruj(CtrlKPKalendarze ctrlkpkalendarze)
        {
            refCtrlKPKalendarze = ctrlkpkalendarze;
            InitializeComponent();
            buttonOK.Click += new EventHandler(buttonOK_Click);
        }

        private void InitializeComponent()
        {
            this.Name = "KPKalenCykleGeneruj";
            this.Text = "Generowanie cykli dni kalendarza";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(330, 160);
            cykleLabel = new Label { Name = "cykleLabel", Location = new Point(12, 12), Size = new Size(300, 20) };
            this.Controls.Add(new Label { Text = "od dnia", Location = new Point(12, 42), AutoSize = true });
            dataOdDate = new DateTimePicker { Name = "dataOdDate", Format = DateTimePickerFormat.Short, Location = new Point(150, 39), Width = 160 };
            this.Controls.Add(new Label { Text = "do dnia", Location = new Point(12, 69), AutoSize = true });
            dataDoDate = new DateTimePicker { Name = "dataDoDate", Format = DateTimePickerFormat.Short, Location = new Point(150, 66), Width = 160 };
            wszystkoCheck = new CheckBox { Name = "wszystkoCheck", Text = "także dni zmienione przez użytkownika", Location = new Point(12, 95), Width = 300 };
            buttonOK = new Button { Name = "buttonOK", Text = "&Generuj", Location = new Point(154, 125), Size = new Size(75, 23) };
            buttonAnuluj = new Button { Name = "buttonAnuluj", Text = "Anuluj", Location = new Point(235, 125), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            this.Controls.AddRange(new Control[] { cykleLabel, dataOdDate, dataDoDate, wszystkoCheck, buttonOK, buttonAnuluj });
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonAnuluj;
        }

        /// <summary>Pokazuje cykle roku kalendarza i zakres dni do wygenerowania (cały rok).</summary>
        public void OtworzOkno(KPKalenNorRok kpkalennorrok, IWin32Window owner)
        {
            refKPKalenNorRok = kpkalennorrok;
            // Shows the cycle lengths taken from the year norms that the generation will follow.
            cykleLabel.Text = "dni robocze: " + kpkalennorrok.cyklDniRob.ToString() + ", dni wolne: " + kpkalennorrok.cyklDniWolne.ToString();
            // The limits are widened first, so that setting Value to the year boundaries cannot
            // fall outside limits left over from an earlier opening; DateTimePicker rejects a
            // Value outside MinDate..MaxDate.
            dataOdDate.MinDate = dataDoDate.MinDate = DateTimePicker.MinimumDateTime;
            dataOdDate.MaxDate = dataDoDate.MaxDate = DateTimePicker.MaximumDateTime;
            dataOdDate.Value = Pomocnicze.XKPDate.PoczatekRoku(kpkalennorrok.rok);
            dataDoDate.Value = Pomocnicze.XKPDate.KoniecRoku(kpkalennorrok.rok);
            // The limits are then narrowed to the year just set, so neither picker can leave that
            // year.
            dataOdDate.MinDate = dataDoDate.MinDate = dataOdDate.Value;
            dataOdDate.MaxDate = dataDoDate.MaxDate = dataDoDate.Value;
            // Cleared at every opening, so dates changed by the user are kept unless the box is
            // ticked again.
            wszystkoCheck.Checked = false;
            this.ShowDialog(owner);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Bez dni roboczych i wolnych w cyklu generowanie nie posuwa się naprzód.
            if (refKPKalenNorRok.cyklDniRob + refKPKalenNorRok.cyklDniWolne < 1)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP033("- CYKLE DNI ROBOCZYCH I WOLNYCH W CHARAKTERYSTYCE KALENDARZA"));
                return;
            }
            // Dates are passed with the time part dropped, and the tick decides whether dates
            // changed by the user are also overwritten.
            if (refCtrlKPKalendarze.KPKalenCykleGeneruj(refKPKalenNorRok.rok, refKPKalenNorRok.nrKal, dataOdDate.Value.Date, dataDoDate.Value.Date, wszystkoCheck.Checked))
            {
                this.DialogResult = DialogResult.OK;
                // The window closes only after a successful generation; on failure the message
                // below is shown and the window stays open for another try.
                this.Close();
            }
            else
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP020("ROZKŁAD DNI KALENDARZA"));
        }
    }
}
