// Okno dopisania i zmiany zapisu indywidualnego limitu urlopu wypoczynkowego osoby (CtrlKPZATR_LIMITYABS.Wywolanie_Dopisz /
// Wywolanie_Zmien): data przyznania (klucz - przy zmianie stała), rodzaj zmiany, przyznane dni i godziny, opis; po OK
// zapis do bazy i do zbioru okna przez kontroler. Brakowało w częściach; człony z wywołań kontrolera.
using System;
using System.Windows.Forms;
using Infra.KP.Dziedzinowa;
using Infra.Standardy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// A modal dialog that edits one KPLimityAbsPrac object in place. OtworzDoEdycji stores the
    /// object in a field, copies its values into the controls and shows the dialog. The OK handler
    /// copies the control values back into that same object and passes it to the controller. The
    /// dialog closes only if the controller's save returns true. Because the field is filled in
    /// OtworzDoEdycji, the OK handler works only after that call. The caller's object keeps the
    /// edited values even when the save fails. Cancel closes the dialog through CancelButton and
    /// leaves the object unchanged.
    /// </summary>
    public class KPZATR_LIMITYABS_Dopisz : Form
    {
        /// <summary>
        /// The controller is used only in the OK handler: first to save the record, then, after a
        /// successful save, to store it.
        /// </summary>
        private readonly CtrlKPZATR_LIMITYABS referencjaCtrl;
        private readonly DateTimePicker dataUprawnDate = new DateTimePicker { Name = "dataUprawnDate", Format = DateTimePickerFormat.Short, Width = 110 };
        private readonly ComboBox akcjaCombo = new ComboBox { Name = "akcjaCombo", DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        /// <summary>
        /// The range is −999 to 999 with two decimals, so negative values can be entered. Values
        /// outside the range are clamped when the record is loaded.
        /// </summary>
        private readonly NumericUpDown limitDniNumeric = new NumericUpDown { Name = "limitDniNumeric", DecimalPlaces = 2, Minimum = -999, Maximum = 999, Width = 80 };
        private readonly NumericUpDown limitGodzNumeric = new NumericUpDown { Name = "limitGodzNumeric", DecimalPlaces = 2, Minimum = -9999, Maximum = 9999, Width = 80 };
        private readonly TextBox opisText = new TextBox { Name = "opisText", Width = 300, MaxLength = 200 };
        private readonly Button buttonOK = new Button { Name = "buttonOK", Text = "OK" };
        private readonly Button buttonAnuluj = new Button { Name = "buttonAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel };
        /// <summary>
        /// Stays null until OtworzDoEdycji sets it. The OK handler reads it without a null check.
        /// </summary>
        private KPLimityAbsPrac limit = null;

        public KPZATR_LIMITYABS_Dopisz(CtrlKPZATR_LIMITYABS ctrl)
        {
            referencjaCtrl = ctrl;
            Name = "KPZATR_LIMITYABS_Dopisz";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            AutoSize = true;
            // The list is filled once per form instance, so opening the same instance again does
            // not add duplicate items.
            foreach (TypZmianyLimityAbsencji t in new TypZmianyLimityAbsencjiList()) akcjaCombo.Items.Add(t);
            TableLayoutPanel p = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
            p.Controls.Add(new Label { Text = "Data przyznania:", AutoSize = true }, 0, 0);
            p.Controls.Add(dataUprawnDate, 1, 0);
            p.Controls.Add(new Label { Text = "Rodzaj zmiany:", AutoSize = true }, 0, 1);
            p.Controls.Add(akcjaCombo, 1, 1);
            p.Controls.Add(new Label { Text = "Dni:", AutoSize = true }, 0, 2);
            p.Controls.Add(limitDniNumeric, 1, 2);
            p.Controls.Add(new Label { Text = "Godziny:", AutoSize = true }, 0, 3);
            p.Controls.Add(limitGodzNumeric, 1, 3);
            p.Controls.Add(new Label { Text = "Opis:", AutoSize = true }, 0, 4);
            p.Controls.Add(opisText, 1, 4);
            FlowLayoutPanel przyciski = new FlowLayoutPanel { AutoSize = true };
            przyciski.Controls.AddRange(new Control[] { buttonOK, buttonAnuluj });
            p.Controls.Add(przyciski, 1, 5);
            Controls.Add(p);
            // Escape presses Anuluj. No AcceptButton is set, so Enter does not press OK.
            CancelButton = buttonAnuluj;
            // The OK button has no DialogResult of its own. The dialog stays open until the
            // handler sets DialogResult.OK after a successful save.
            buttonOK.Click += buttonOK_Click;
        }

        /// <summary>Pokazuje zapis limitu do dopisania lub zmiany; zapis przy OK wykonuje kontroler.</summary>
        public DialogResult OtworzDoEdycji(KPLimityAbsPrac kplimityabsprac, TrybPracyDopiszModyfikujEnum tryb, IWin32Window oknoRodzica)
        {
            limit = kplimityabsprac;
            // The skill code is trimmed for the title; for example, kodSkl "  X1 " is shown as
            // "X1". A null code gives an empty text.
            Text = (tryb == TrybPracyDopiszModyfikujEnum.Dopisz ? "Dopisanie" : "Zmiana") + " limitu " + (limit.kodSkl ?? "").Trim() + " na rok " + limit.rok;
            // A year of 1900 or earlier counts as an unset date, the same rule ObiektDoWiersza
            // uses, and today's date is shown instead. This also keeps a default DateTime out of
            // the picker, which rejects values below its MinDate.
            dataUprawnDate.Value = limit.dataUprawn.Year > 1900 ? limit.dataUprawn : DateTime.Today;
            // Data przyznania jest częścią klucza zapisu: przy zmianie zostaje.
            dataUprawnDate.Enabled = tryb == TrybPracyDopiszModyfikujEnum.Dopisz;
            // Clearing the selection first stops a value left from an earlier opening from
            // remaining selected. If several items match, the last one wins, and a null akcja3 is
            // compared as "".
            akcjaCombo.SelectedItem = null;
            foreach (TypZmianyLimityAbsencji t in akcjaCombo.Items)
                if (t.Symbol == (limit.akcja3 ?? "")) akcjaCombo.SelectedItem = t;
            if (akcjaCombo.SelectedItem == null) akcjaCombo.SelectedItem = TypZmianyLimityAbsencji.Inne;
            // NumericUpDown.Value throws outside Minimum..Maximum, so the stored value is clamped.
            // For example, limitDni 1200 is shown as 999, and 999 is what OK writes back.
            limitDniNumeric.Value = Math.Max(limitDniNumeric.Minimum, Math.Min(limitDniNumeric.Maximum, limit.limitDni));
            limitGodzNumeric.Value = Math.Max(limitGodzNumeric.Minimum, Math.Min(limitGodzNumeric.Maximum, limit.limitGodz));
            opisText.Text = limit.opis ?? "";
            return ShowDialog(oknoRodzica);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Only the date part is kept. In change mode the picker is disabled and still holds
            // the loaded date, so the key stays the same.
            limit.dataUprawn = dataUprawnDate.Value.Date;
            limit.akcja3 = ((TypZmianyLimityAbsencji)akcjaCombo.SelectedItem).Symbol;
            limit.limitDni = limitDniNumeric.Value;
            limit.limitGodz = limitGodzNumeric.Value;
            limit.opis = opisText.Text;
            limit.zapisOperatora = true;
            // Zbiór okna zmienia się dopiero po udanym zapisie do bazy, jak w oknie korekty limitu.
            if (referencjaCtrl.ZapisanieDanychDoBazy(limit, true))
            {
                // The record is stored in the window's data set only after the database save
                // succeeds.
                referencjaCtrl.ZapamietanieDanychDataSet(limit);
                DialogResult = DialogResult.OK;
                Close();
            }
            else
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP020("ROCZNY LIMIT ABSENCJI"));
        }
    }
}
