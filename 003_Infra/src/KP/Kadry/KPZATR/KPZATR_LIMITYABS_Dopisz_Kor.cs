// Okno korekty limitu absencji osoby (CtrlKPZATR_LIMITYABS.Wywolanie_Dopisz dla składnika innego niż urlop
// wypoczynkowy i Wywolanie_Zmien dla zapisów BO roku, ekwiwalentu i innych): data przyznania (przy zmianie
// stała), rodzaj zmiany, dni, godziny i opis; po OK zapis w DaneWprowadzone, który kontroler zapisuje do bazy.
// Brakowało w częściach; człony z wywołań kontrolera.
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// A modal dialog that prepares a limit correction without saving it itself. The constructor
    /// creates a new default record. A caller may replace it through DaneWprowadzone before showing
    /// the dialog, and that also locks the date. On Load, Pokaz copies the record into the
    /// controls. OK copies the control values back into the same object and sets DialogResult.OK.
    /// The caller then reads DaneWprowadzone. Pokaz reads the record only on Load, so the setter
    /// must be called before ShowDialog.
    /// </summary>
    public class KPZATR_LIMITYABS_Dopisz_Kor : Form
    {
        private readonly DateTimePicker dataUprawnDate = new DateTimePicker { Name = "dataUprawnDate", Format = DateTimePickerFormat.Short, Width = 110 };
        private readonly ComboBox akcjaCombo = new ComboBox { Name = "akcjaCombo", DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private readonly NumericUpDown limitDniNumeric = new NumericUpDown { Name = "limitDniNumeric", DecimalPlaces = 2, Minimum = -999, Maximum = 999, Width = 80 };
        private readonly NumericUpDown limitGodzNumeric = new NumericUpDown { Name = "limitGodzNumeric", DecimalPlaces = 2, Minimum = -9999, Maximum = 9999, Width = 80 };
        private readonly TextBox opisText = new TextBox { Name = "opisText", Width = 300, MaxLength = 200 };
        /// <summary>
        /// May be null; in that case Zatwierdz leaves the record's oper value unchanged.
        /// </summary>
        private readonly Uprawnienia upr;
        private KPLimityAbsPrac dane = null;

        /// <summary>
        /// podstDodat maps to 'D' only for Dodatkowa; every other value gives 'P'.
        /// </summary>
        public KPZATR_LIMITYABS_Dopisz_Kor(Uprawnienia upr, int nrEwid, string kodSkl, int rok, TypUmowyOPraceEnum podstDodat)
        {
            this.upr = upr;
            Name = "KPZATR_LIMITYABS_Dopisz_Kor";
            Text = "Korekta limitu " + (kodSkl ?? "").Trim() + " na rok " + rok;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            AutoSize = true;
            // Zapis nowej korekty: umowa o pracę, grupa umów podstawowa/dodatkowa, data przyznania - dziś.
            dane = new KPLimityAbsPrac(nrEwid, rok, TypUmowy.UmowaOPrace.Symbol, podstDodat == TypUmowyOPraceEnum.Dodatkowa ? 'D' : 'P', kodSkl, DateTime.Today, 0);
            // This dialog offers only these three change types.
            akcjaCombo.Items.AddRange(new object[] { TypZmianyLimityAbsencji.BOroku, TypZmianyLimityAbsencji.Ekwiwalent, TypZmianyLimityAbsencji.Inne });
            TableLayoutPanel p = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
            string[] etykiety = { "Data przyznania:", "Rodzaj zmiany:", "Dni:", "Godziny:", "Opis:" };
            Control[] pola = { dataUprawnDate, akcjaCombo, limitDniNumeric, limitGodzNumeric, opisText };
            // Labels and fields are paired by index into row i, so the two arrays must stay the
            // same length. The buttons go in row pola.Length, which is 5.
            for (int i = 0; i < pola.Length; i++)
            {
                p.Controls.Add(new Label { Text = etykiety[i], AutoSize = true }, 0, i);
                p.Controls.Add(pola[i], 1, i);
            }
            Button ok = new Button { Name = "buttonOK", Text = "OK" };
            // Zatwierdz does not validate or save anything. It only fills the record and sets
            // DialogResult.
            ok.Click += (s, e) => Zatwierdz();
            Button anuluj = new Button { Name = "buttonAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel przyciski = new FlowLayoutPanel { AutoSize = true };
            przyciski.Controls.AddRange(new Control[] { ok, anuluj });
            p.Controls.Add(przyciski, 1, pola.Length);
            Controls.Add(p);
            // Enter presses OK and runs Zatwierdz.
            AcceptButton = ok;
            CancelButton = anuluj;
            // Pokaz runs on Load, so a record assigned through DaneWprowadzone before ShowDialog
            // is shown.
            Load += (s, e) => Pokaz();
        }

        /// <summary>Zapis korekty: podany przed pokazaniem okna - zmiana (data przyznania stała); po OK - wartości z okna.</summary>
        public KPLimityAbsPrac DaneWprowadzone
        {
            get { return dane; }
            // Any assigned record is treated as a change, so its date of grant cannot be edited.
            set { dane = value; dataUprawnDate.Enabled = false; }
        }

        private void Pokaz()
        {
            // A year of 1900 or earlier counts as an unset date and today's date is shown instead.
            // This keeps a default DateTime out of the picker, which rejects values below its
            // MinDate.
            dataUprawnDate.Value = dane.dataUprawn.Year > 1900 ? dane.dataUprawn : DateTime.Today;
            // Inne is the fallback. A later matching symbol overwrites it, and if nothing matches,
            // Inne stays selected.
            akcjaCombo.SelectedItem = TypZmianyLimityAbsencji.Inne;
            foreach (TypZmianyLimityAbsencji t in akcjaCombo.Items)
                if (t.Symbol == (dane.akcja3 ?? "")) akcjaCombo.SelectedItem = t;
            // Clamped because NumericUpDown.Value throws outside its range. For example, limitDni
            // −1500 is shown as −999, and OK saves −999.
            limitDniNumeric.Value = Math.Max(limitDniNumeric.Minimum, Math.Min(limitDniNumeric.Maximum, dane.limitDni));
            limitGodzNumeric.Value = Math.Max(limitGodzNumeric.Minimum, Math.Min(limitGodzNumeric.Maximum, dane.limitGodz));
            opisText.Text = dane.opis ?? "";
        }

        private void Zatwierdz()
        {
            dane.dataUprawn = dataUprawnDate.Value.Date;
            dane.akcja3 = ((TypZmianyLimityAbsencji)akcjaCombo.SelectedItem).Symbol;
            dane.limitDni = limitDniNumeric.Value;
            dane.limitGodz = limitGodzNumeric.Value;
            dane.opis = opisText.Text;
            dane.zapisOperatora = true;
            // The operator login is written only when permissions were passed in.
            if (upr != null) dane.oper = upr.Login;
            // Setting DialogResult on a modal dialog closes it, so no Close call is needed.
            DialogResult = DialogResult.OK;
        }
    }
}
