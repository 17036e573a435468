// Okno eksportu informacji InfDP i wniosków WnD do PFRON (CntrlPfron.PokazEksportDokumentowInfDPWnD):
// brakowało go w częściach. Miesiąc, klucze zaliczania brutto i składek, zakład pracy chronionej, data
// stanu niepełnosprawności, pierwszy wniosek i wersja formularza (InfDP_8 / InfDP_9); eksport przez
// CntrlFormularz.Eksportuj, zapis plików XML do folderu i uwagi ze sprawdzenia każdego formularza ze schematem.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.Typy;
using Infra.Xml;

namespace Infra.KP.PFRON.EksportSodir
{
    /// <summary>
    /// Window that collects the export parameters and writes one XML file for each form returned by
    /// the controller of the chosen form version.
    /// </summary>
    public class FrmInfDPiWND : Form
    {
        /// <summary>
        /// Passed unchanged to the controller of whichever form version is chosen.
        /// </summary>
        private readonly Uprawnienia upr;
        private readonly DateTimePicker dtpMiesiac, dtpData;
        private readonly TextBox txtKluczBrutto, txtKluczSkladki, txtFolder;
        private readonly CheckBox chkZPCHR, chk1raz;
        private readonly RadioButton rbInfDP8, rbInfDP9;

        public FrmInfDPiWND(Uprawnienia upr)
        {
            this.upr = upr;
            string[] etykiety = { "Miesiąc", "Klucz brutto", "Klucz składek", "Stan na dzień", "Folder plików" };
            // Labels sit 28 pixels apart starting at 11, three pixels below the inputs at 8, 36,
            // 64, 92 and 120, so each label lines up with the control beside it.
            for (int i = 0; i < etykiety.Length; i++) Controls.Add(new Label { Text = etykiety[i], Location = new Point(8, 11 + i * 28), AutoSize = true });
            // In January, AddMonths(-1) gives December of the previous year, so both date defaults
            // refer to the month before the current one.
            DateTime poprzedni = DateTime.Today.AddMonths(-1);
            // Shows only year and month with spin buttons, and starts on the first day of the
            // previous month.
            dtpMiesiac = new DateTimePicker { Location = new Point(120, 8), Size = new Size(90, 22), Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM", ShowUpDown = true, Value = new DateTime(poprzedni.Year, poprzedni.Month, 1) };
            txtKluczBrutto = new TextBox { Location = new Point(120, 36), Size = new Size(90, 22) };
            txtKluczSkladki = new TextBox { Location = new Point(120, 64), Size = new Size(90, 22) };
            // Defaults to the KoniecMiesiaca value that RokMiesiac gives for the previous month.
            dtpData = new DateTimePicker { Location = new Point(120, 92), Size = new Size(110, 22), Format = DateTimePickerFormat.Short, Value = new RokMiesiac(poprzedni).KoniecMiesiaca };
            txtFolder = new TextBox { Location = new Point(120, 120), Size = new Size(260, 22), Text = Path.GetTempPath() };
            Button btnFolder = new Button { Text = "...", Location = new Point(384, 119), Size = new Size(28, 24) };
            // The dialog opens at the typed folder and is disposed after use; cancelling leaves
            // the text unchanged.
            btnFolder.Click += (s, e) => { using (FolderBrowserDialog d = new FolderBrowserDialog { SelectedPath = txtFolder.Text }) if (d.ShowDialog(this) == DialogResult.OK) txtFolder.Text = d.SelectedPath; };
            chkZPCHR = new CheckBox { Text = "Zakład pracy chronionej", Location = new Point(8, 150), AutoSize = true };
            chk1raz = new CheckBox { Text = "Pierwszy wniosek", Location = new Point(200, 150), AutoSize = true };
            rbInfDP8 = new RadioButton { Text = "INF-D-P wersja 8", Location = new Point(8, 176), AutoSize = true };
            // Version 9 is checked at start; both buttons share the form as container, so checking
            // one clears the other.
            rbInfDP9 = new RadioButton { Text = "INF-D-P wersja 9", Location = new Point(200, 176), AutoSize = true, Checked = true };
            Button btnEksport = new Button { Text = "Eksportuj", Location = new Point(236, 206), Size = new Size(85, 26) };
            // Because CancelButton is set to this button below, Esc closes the window with
            // DialogResult.Cancel just as a click does.
            Button btnZamknij = new Button { Text = "Zamknij", Location = new Point(327, 206), Size = new Size(85, 26), DialogResult = DialogResult.Cancel };
            btnEksport.Click += btnEksport_Click;
            Controls.AddRange(new Control[] { dtpMiesiac, txtKluczBrutto, txtKluczSkladki, dtpData, txtFolder, btnFolder, chkZPCHR, chk1raz, rbInfDP8, rbInfDP9, btnEksport, btnZamknij });
            CancelButton = btnZamknij;
            ClientSize = new Size(420, 240);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "PFRON - eksport dokumentów InfDP i WnD";
        }

        private void btnEksport_Click(object sender, EventArgs e)
        {
            try
            {
                RokMiesiac miesiac = new RokMiesiac(dtpMiesiac.Value);
                // eksport bierze listy wypłacone przed podaną datą: stan na dzień obejmuje wypłaty tego dnia
                DateTime doDnia = dtpData.Value.Date.AddDays(1);
                // Both versions receive the same arguments and only the controller type differs;
                // any state other than rbInfDP8 checked exports version 9.
                IFormularz[] formularze = rbInfDP8.Checked
                    ? new InfDP_8.CntrlFormularz(upr).Eksportuj(miesiac, txtKluczBrutto.Text, txtKluczSkladki.Text, chkZPCHR.Checked, doDnia, chk1raz.Checked)
                    : new InfDP_9.CntrlFormularz(upr).Eksportuj(miesiac, txtKluczBrutto.Text, txtKluczSkladki.Text, chkZPCHR.Checked, doDnia, chk1raz.Checked);
                // When there is no data, the folder is not created and nothing is written.
                if (formularze == null || formularze.Length == 0)
                {
                    OknaDialogowe.WarningSzablon("Brak danych spełniających warunki");
                    return;
                }
                // Creates the folder and any missing parent folders; an existing folder is left as
                // it is.
                Directory.CreateDirectory(txtFolder.Text);
                System.Collections.Generic.List<string> uwagi = new System.Collections.Generic.List<string>();
                foreach (IFormularz f in formularze)
                {
                    string[] bledy;
                    // A form that fails schema validation is still saved; only its first five
                    // errors go into the notes.
                    if (!f.Waliduj(out bledy))
                        uwagi.Add(f.Nazwa + ": " + string.Join("; ", bledy.Take(5)));
                    // The file is named after the form's Nazwa plus .xml in the chosen folder.
                    f.XML.Save(Path.Combine(txtFolder.Text, f.Nazwa + ".xml"));
                }
                // The count covers every saved form, while the notes list at most 20 forms; any
                // note switches the icon to a warning.
                MessageBox.Show(this, "Zapisano plików: " + formularze.Length + " w " + txtFolder.Text
                    + (uwagi.Count > 0 ? "\n\nUwagi walidacji ze schematem:\n" + string.Join("\n", uwagi.Take(20)) : ""), Text, MessageBoxButtons.OK,
                    uwagi.Count > 0 ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // An exception from export, folder creation or saving ends the loop; files already
                // written stay on disk.
                OknaDialogowe.ErrorSzablon("Wystąpił błąd", "Błąd", ex);
            }
        }
    }
}
