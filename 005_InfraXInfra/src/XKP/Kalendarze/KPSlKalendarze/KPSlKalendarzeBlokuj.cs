// Okno blokady kalendarza (przycisk Blokuj okna KPSlKalendarze): data, od której kalendarz przestaje obowiązywać
// (KPSlKalen.DoDnia); CtrlKPKalendarze.BlokowanieKalendarza zapisuje ją i podaje, ile okresów zatrudnienia korzysta
// z kalendarza po tej dacie - te okresy trzeba przenieść na inny kalendarz.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra.XKPSlowniki;

namespace Infra.XInfra.XKP.Kalendarze.KPSlKalendarze
{
    public class KPSlKalendarzeBlokuj : Form
    {
        private readonly CtrlKPKalendarze refCtrlKPKalendarze = null;
        /// <summary>
        /// Set by OtworzOkno; the OK click writes the new end date into this object.
        /// </summary>
        private KPSlKalen refKPSlKalen = null;
        private DateTimePicker doDniaDate;
        private Button buttonOK;
        private Button buttonAnuluj;

        public KPSlKalendarzeBlokuj(CtrlKPKalendarze ctrlkpkalendarze)
        {
            refCtrlKPKalendarze = ctrlkpkalendarze;
            this.Name = "KPSlKalendarzeBlokuj";
            this.Text = "Blokada kalendarza";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(330, 80);
            this.Controls.Add(new Label { Text = "kalendarz ważny do dnia", Location = new Point(12, 15), AutoSize = true });
            doDniaDate = new DateTimePicker { Name = "doDniaDate", Format = DateTimePickerFormat.Short, Location = new Point(150, 12), Width = 160 };
            buttonOK = new Button { Name = "buttonOK", Text = "&Blokuj", Location = new Point(154, 45), Size = new Size(75, 23) };
            buttonAnuluj = new Button { Name = "buttonAnuluj", Text = "Anuluj", Location = new Point(235, 45), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            this.Controls.AddRange(new Control[] { doDniaDate, buttonOK, buttonAnuluj });
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonAnuluj;
            buttonOK.Click += new EventHandler(buttonOK_Click);
        }

        public void OtworzOkno(IWin32Window owner, KPSlKalen kpslkalen)
        {
            // Without a calendar a message is shown and the window does not open.
            if (kpslkalen == null) { OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP027("KALENDARZ")); return; }
            refKPSlKalen = kpslkalen;
            // Shows the stored end date when it is later than XKPConst.DataMinimalna; otherwise
            // today is shown.
            doDniaDate.Value = kpslkalen.doDnia > XKPConst.DataMinimalna ? kpslkalen.doDnia : DateTime.Today;
            this.ShowDialog(owner);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The date is written into the calendar object before the controller call and stays
            // there whatever that call returns.
            refKPSlKalen.doDnia = doDniaDate.Value.Date;
            // Returns how many employment periods use the calendar after the chosen date; for 3
            // the message ends with "okresów zatrudnienia: 3.".
            int powiazane = refCtrlKPKalendarze.BlokowanieKalendarza(refKPSlKalen);
            if (powiazane > 0)
                OknaDialogowe.AsteriskSzablon("Z kalendarza korzysta po dniu " + refKPSlKalen.doDnia.ToShortDateString() + " okresów zatrudnienia: " + powiazane.ToString("0") + ".");
            // The window closes with OK whatever the count, so the message only informs the user.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
