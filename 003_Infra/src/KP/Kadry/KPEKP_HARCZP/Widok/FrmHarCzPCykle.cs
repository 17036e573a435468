// Okno cyklu harmonogramu (CntrlFrmHarCzP.GenerujCykle; brakowało w częściach): okres miesiąca, dni robocze i wolne
// cyklu, godziny dnia roboczego i zmiany; po OK - DaneCyklu.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    /// <summary>
    /// Modal dialog that collects the parameters of a work schedule cycle; nothing is saved here,
    /// and the caller reads DaneCyklu after the dialog closes with OK.
    /// </summary>
    public class FrmHarCzPCykle : Form
    {
        private readonly DateTimePicker dtpOd = new DateTimePicker { Name = "dtpOd", Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker dtpDo = new DateTimePicker { Name = "dtpDo", Format = DateTimePickerFormat.Short };
        /// <summary>
        /// With the defaults below, a cycle is 5 working days followed by 2 free days; there must
        /// always be at least one working day, while free days may be 0.
        /// </summary>
        private readonly NumericUpDown nudRobocze = new NumericUpDown { Name = "nudRobocze", Minimum = 1, Maximum = 31, Value = 5 };
        private readonly NumericUpDown nudWolne = new NumericUpDown { Name = "nudWolne", Minimum = 0, Maximum = 31, Value = 2 };
        /// <summary>
        /// Hours and minutes of the working day are kept separately and only combined into one
        /// WymiarCzasuHMS in DaneCyklu.
        /// </summary>
        private readonly NumericUpDown nudGodziny = new NumericUpDown { Name = "nudGodziny", Minimum = 0, Maximum = 24, Value = 8 };
        private readonly NumericUpDown nudMinuty = new NumericUpDown { Name = "nudMinuty", Minimum = 0, Maximum = 59 };
        /// <summary>
        /// Shift 1 is required (1 to 3); for shifts 2 and 3 the value 0 means "no shift", which
        /// DaneCyklu turns into null.
        /// </summary>
        private readonly NumericUpDown nudZmiana1 = new NumericUpDown { Name = "nudZmiana1", Minimum = 1, Maximum = 3, Value = 1 };
        private readonly NumericUpDown nudZmiana2 = new NumericUpDown { Name = "nudZmiana2", Minimum = 0, Maximum = 3 };
        private readonly NumericUpDown nudZmiana3 = new NumericUpDown { Name = "nudZmiana3", Minimum = 0, Maximum = 3 };

        public FrmHarCzPCykle(RokMiesiac rokMiesiac)
        {
            Text = "Cykl harmonogramu";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            // The cycle period starts as the whole month passed in, and the user may narrow it.
            dtpOd.Value = rokMiesiac.PoczatekMiesiaca;
            dtpDo.Value = rokMiesiac.KoniecMiesiaca;
            int top = 12;
            // Each label and control pair takes one row, 28 px below the previous one and starting
            // at 12; after the nine rows top is 12 + 9 * 28 = 264, and the buttons and the window
            // height are placed from that value.
            foreach (var w in new Tuple<string, Control>[] { Tuple.Create("Od dnia", (Control)dtpOd), Tuple.Create("Do dnia", (Control)dtpDo),
                Tuple.Create("Dni robocze w cyklu", (Control)nudRobocze), Tuple.Create("Dni wolne w cyklu", (Control)nudWolne),
                Tuple.Create("Godziny dnia roboczego", (Control)nudGodziny), Tuple.Create("Minuty dnia roboczego", (Control)nudMinuty),
                Tuple.Create("Zmiana 1", (Control)nudZmiana1), Tuple.Create("Zmiana 2 (0 - brak)", (Control)nudZmiana2), Tuple.Create("Zmiana 3 (0 - brak)", (Control)nudZmiana3) })
            {
                Controls.Add(new Label { Text = w.Item1, Location = new Point(12, top + 3), Width = 170 });
                w.Item2.Location = new Point(190, top);
                w.Item2.Width = 120;
                Controls.Add(w.Item2);
                top += 28;
            }
            // Both buttons carry a DialogResult, so they close the modal dialog without Click
            // handlers; AcceptButton and CancelButton map Enter and Esc to them.
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(150, top + 8) };
            Button btnAnuluj = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel, Location = new Point(235, top + 8) };
            Controls.Add(btnOK);
            Controls.Add(btnAnuluj);
            AcceptButton = btnOK;
            CancelButton = btnAnuluj;
            // The height leaves room below the buttons: with nine rows it is 264 + 45 = 309.
            ClientSize = new Size(330, top + 45);
        }

        /// <summary>Dane cyklu z pól okna.</summary>
        public DaneCykluHarmonogramu DaneCyklu
        {
            get
            {
                // A new object is built from the current control values on every read, and both
                // ends of the period lose their time of day. Shift 3 is kept only when shift 2 is
                // set, so no third shift exists without a second: shift 2 = 0 and shift 3 = 2 give
                // null for both.
                return new DaneCykluHarmonogramu
                {
                    PrzedzialCzasu = new PrzedzialCzasu(dtpOd.Value.Date, dtpDo.Value.Date),
                    DniRobocze = (int)nudRobocze.Value,
                    DniWolne = (int)nudWolne.Value,
                    WymianGodzinRob = new WymiarCzasuHMS((int)nudGodziny.Value, (int)nudMinuty.Value, 0),
                    Zmiana1Cyklu = (int)nudZmiana1.Value,
                    Zmiana2Cyklu = nudZmiana2.Value == 0 ? (int?)null : (int)nudZmiana2.Value,
                    Zmiana3Cyklu = nudZmiana3.Value == 0 || nudZmiana2.Value == 0 ? (int?)null : (int)nudZmiana3.Value
                };
            }
        }
    }
}
