// Okno daty tabeli kursów walut dla obliczeń listy płac (CntrlListaPlac.KursyWalut, pobranie kursów składników
// w walutach innych niż waluta bazowa firmy): brakowało go w częściach. Pokazuje walutę bazową, proponuje
// datę; po OK retDataKursow to data wybrana, po anulowaniu zostaje data proponowana.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infra.KP.ListaPlac.Generowanie
{
    public class PodajDateKursow : Form
    {
        private readonly DateTimePicker dtpData;

        /// <summary>Data, z której mają być pobrane kursy walut.</summary>
        public DateTime retDataKursow;

        public PodajDateKursow(string walutaBazowa, DateTime proponowanaData)
        {
            retDataKursow = proponowanaData;
            Controls.Add(new Label { Text = "Waluta bazowa: " + walutaBazowa, Location = new Point(8, 12), AutoSize = true });
            Controls.Add(new Label { Text = "Data kursów walut", Location = new Point(8, 40), AutoSize = true });
            dtpData = new DateTimePicker { Location = new Point(130, 36), Size = new Size(130, 22), Format = DateTimePickerFormat.Short, Value = proponowanaData };
            Button btnOK = new Button { Text = "OK", Location = new Point(84, 70), Size = new Size(85, 26), DialogResult = DialogResult.OK };
            Button btnAnuluj = new Button { Text = "Anuluj", Location = new Point(175, 70), Size = new Size(85, 26), DialogResult = DialogResult.Cancel };
            btnOK.Click += (s, e) => retDataKursow = dtpData.Value.Date;
            Controls.AddRange(new Control[] { dtpData, btnOK, btnAnuluj });
            AcceptButton = btnOK;
            CancelButton = btnAnuluj;
            ClientSize = new Size(268, 104);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Kursy walut";
        }
    }
}
