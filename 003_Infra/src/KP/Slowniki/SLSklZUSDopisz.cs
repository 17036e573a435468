// Okno dopisania / zmiany zasady opłacania składki ZUS tytułu ubezpieczenia (CntrlKPSlSklZUS.CntrlDopisz
// i CntrlZmien): brakowało go w częściach. Status ubezpieczonego, typ składki, data zmiany i obowiązek
// ubezpieczonego / płatnika (O obowiązkowa, D dobrowolna, N nie podlega); OK zostawia je w Kpslsklzus.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// The object passed in as zasada is edited in place and is written only when OK passes
    /// validation, so Anuluj leaves it untouched. KPSlSklZUS must be a reference type for the ??
    /// below to compile.
    /// </summary>
    public class SLSklZUSDopisz : Form
    {
        public KPSlSklZUS Kpslsklzus { get; private set; }

        public SLSklZUSDopisz(CntrlKPSlSklZUS cntrl, TrybPracyDopiszModyfikujEnum tryb, KPSlSklZUS zasada)
        {
            // A null zasada gives a fresh object, so the caption then shows the kodUbZUS of an
            // empty object.
            Kpslsklzus = zasada ?? new KPSlSklZUS();
            bool dopisz = tryb == TrybPracyDopiszModyfikujEnum.Dopisz;
            Text = (dopisz ? "Nowa" : "Zmiana") + " zasada opłacania składki - tytuł " + Kpslsklzus.kodUbZUS;
            ClientSize = new Size(360, 200);
            StartPosition = FormStartPosition.CenterParent;
            // Rows are laid out at 28-pixel steps: status is row 0, and ubezpieczony and płatnik
            // are rows 3 and 4. The typ and data controls are placed by hand at rows 1 and 2 using
            // the same formula: for row 1, the combo goes at 8+28=36 and the label at 11+28=39.
            ComboBox status = Lista("Status ubezpieczonego", 0, new[] { "P", "O" }, Kpslsklzus.statusUb);
            TextBox typ = new TextBox { Name = "textTypSkladki", Location = new Point(170, 36), Size = new Size(60, 20), MaxLength = 5, Text = Kpslsklzus.typSkladki ?? "" };
            Controls.Add(new Label { Text = "Typ składki", Location = new Point(8, 39), AutoSize = true });
            Controls.Add(typ);
            // A null dataZmiany shows today's date, and OK then saves that date.
            DateTimePicker data = new DateTimePicker { Name = "dateDataZmiany", Location = new Point(170, 64), Size = new Size(120, 20), Format = DateTimePickerFormat.Short,
                Value = Kpslsklzus.dataZmiany ?? DateTime.Today };
            Controls.Add(new Label { Text = "Data zmiany", Location = new Point(8, 67), AutoSize = true });
            Controls.Add(data);
            ComboBox ubezp = Lista("Ubezpieczony", 3, new[] { "O", "D", "N" }, Kpslsklzus.obowUbezp);
            ComboBox platnik = Lista("Płatnik", 4, new[] { "O", "D", "N" }, Kpslsklzus.obowPlatnik);
            // In change mode only the two obligation lists stay editable; status, typ and data
            // keep their loaded values.
            status.Enabled = typ.Enabled = data.Enabled = dopisz;
            // OK has no DialogResult of its own, so the form closes only after the checks in the
            // click handler pass.
            Button ok = new Button { Text = "OK", Location = new Point(180, 164), Size = new Size(80, 26) };
            Button anuluj = new Button { Text = "Anuluj", Location = new Point(270, 164), Size = new Size(80, 26), DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) =>
            {
                if (status.SelectedIndex < 0 || typ.Text.Trim().Length == 0 || ubezp.SelectedIndex < 0 || platnik.SelectedIndex < 0)
                {
                    OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP003("zasada opłacania składki"));
                    return;
                }
                // The first character of the chosen string is stored as a char, so "P" becomes
                // 'P'.
                Kpslsklzus.statusUb = ((string)status.SelectedItem)[0];
                Kpslsklzus.typSkladki = typ.Text.Trim();
                // .Date drops the time part of the picker value.
                Kpslsklzus.dataZmiany = data.Value.Date;
                Kpslsklzus.obowUbezp = ((string)ubezp.SelectedItem)[0];
                Kpslsklzus.obowPlatnik = ((string)platnik.SelectedItem)[0];
                DialogResult = DialogResult.OK;
                Close();
            };
            Controls.Add(ok);
            Controls.Add(anuluj);
            CancelButton = anuluj;
        }

        /// <summary>
        /// The label goes at y 11+row*28 and the combo at 8+row*28, so row 4 gives 123 and 120. The
        /// name drops spaces: "Status ubezpieczonego" gives "comboStatusubezpieczonego".
        /// DropDownList allows only the listed values, and a null or unlisted biezaca leaves no
        /// selection, which makes OK show the message.
        /// </summary>
        private ComboBox Lista(string etykieta, int wiersz, string[] wartosci, char? biezaca)
        {
            Controls.Add(new Label { Text = etykieta, Location = new Point(8, 11 + wiersz * 28), AutoSize = true });
            ComboBox c = new ComboBox { Name = "combo" + etykieta.Replace(" ", ""), Location = new Point(170, 8 + wiersz * 28), Size = new Size(60, 21),
                DropDownStyle = ComboBoxStyle.DropDownList };
            c.Items.AddRange(wartosci);
            if (biezaca.HasValue) c.SelectedItem = biezaca.Value.ToString();
            Controls.Add(c);
            return c;
        }
    }
}
