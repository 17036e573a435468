// Okno warunków generowania limitów urlopów (CtrlWyliczUrlop.WywolajObliczenia): rok, składnik urlopu wypoczynkowego
// (słownik absencji "A", typ W), status zatrudnionych (pusty - wszyscy) i co liczyć (limit bieżący, urlop zaległy).
// Brakowało w częściach; człony z wywołań kontrolera.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// Modal dialog that collects the year, the vacation component code, the employment status and
    /// two calculation flags; the caller reads the public fields below, and they are filled only by
    /// Zatwierdz.
    /// </summary>
    public class OknoDanychWyliczUrlop : Form
    {
        private readonly NumericUpDown rokNumeric = new NumericUpDown { Name = "rokNumeric", Minimum = 1900, Maximum = 2999, Width = 80 };
        private readonly ComboBox urlopCombo = new ComboBox { Name = "urlopCombo", DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
        private readonly ComboBox statusCombo = new ComboBox { Name = "statusCombo", DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
        private readonly CheckBox limitBiezacyCheck = new CheckBox { Name = "limitBiezacyCheck", Text = "Limit bieżący", Checked = true, AutoSize = true };
        private readonly CheckBox urlopZaleglyCheck = new CheckBox { Name = "urlopZaleglyCheck", Text = "Urlop zaległy (BO)", Checked = true, AutoSize = true };
        /// <summary>
        /// Each row pairs a status code (column 0) with its label (column 1); statusCombo gets the
        /// labels in row order, so a combo index is also a row index here, and row 0 with the empty
        /// code means all employees.
        /// </summary>
        private static readonly string[,] statusy = { { "", "Wszyscy" }, { "P", "Pracownik" }, { "U", "Uczeń" }, { "T", "Pracownik tymczasowy" }, { "S", "Stażysta" }, { "O", "Osoba obca" } };

        /// <summary>
        /// Becomes true only in Zatwierdz, so the result fields can be trusted only when it is
        /// true.
        /// </summary>
        public bool nacisnietoOK = false;
        public int rokWybrany;
        public string kodUrlopu = "";
        public string statusZatrudnienia = "";
        public bool obliczLimitBiezacy;
        public bool obliczUrlopZalegly;

        /// <summary>Kod i nazwa wybranego urlopu.</summary>
        public string KodNazwaUrlopu { get { return urlopCombo.SelectedItem == null ? "" : urlopCombo.SelectedItem.ToString(); } }
        /// <summary>Opis wybranego statusu zatrudnionych.</summary>
        public string StatusZatrudnienia { get { return statusy[Math.Max(0, statusCombo.SelectedIndex), 1]; } }

        public OknoDanychWyliczUrlop(Uprawnienia upr)
        {
            Name = "OknoDanychWyliczUrlop";
            Text = "Generowanie limitów urlopów";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            AutoSize = true;
            rokNumeric.Value = DateTime.Now.Year;
            // Only rows of dictionary "A" whose TypSkPl equals the vacation mask become items,
            // each shown as the trimmed code, a space and the short name.
            DataSet ds = XSlSkPl.DajObszarSlownika("A", new DataSet());
            foreach (DataRow r in ds.Tables["XSlSkPl"].Rows)
                if (Convert.ToString(r["TypSkPl"]).Trim() == TypySkladnikowPlac.SlownikA.UrlopWypoczynkowy.MaskaTypu)
                    urlopCombo.Items.Add(Convert.ToString(r["KodSkl"]).Trim() + " " + Convert.ToString(r["NazwaSkr"]).Trim());
            // With no matching components nothing is selected, and Zatwierdz then refuses to close
            // the dialog.
            if (urlopCombo.Items.Count > 0) urlopCombo.SelectedIndex = 0;
            for (int i = 0; i < statusy.GetLength(0); i++) statusCombo.Items.Add(statusy[i, 1]);
            // Starts on index 1, the first real status, rather than on "Wszyscy" at index 0.
            statusCombo.SelectedIndex = 1;
            TableLayoutPanel p = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
            // Parallel to pola; the two checkboxes get empty labels because they show their own
            // text.
            string[] etykiety = { "Rok:", "Urlop:", "Status zatrudnionych:", "", "" };
            Control[] pola = { rokNumeric, urlopCombo, statusCombo, limitBiezacyCheck, urlopZaleglyCheck };
            for (int i = 0; i < pola.Length; i++)
            {
                p.Controls.Add(new Label { Text = etykiety[i], AutoSize = true }, 0, i);
                p.Controls.Add(pola[i], 1, i);
            }
            Button ok = new Button { Name = "buttonOK", Text = "OK" };
            // OK has no DialogResult of its own, so the form closes only when Zatwierdz sets one;
            // Enter reaches the same handler through AcceptButton.
            ok.Click += (s, e) => Zatwierdz();
            Button anuluj = new Button { Name = "buttonAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel przyciski = new FlowLayoutPanel { AutoSize = true };
            przyciski.Controls.AddRange(new Control[] { ok, anuluj });
            // The button row goes below the last field, at row pola.Length (5).
            p.Controls.Add(przyciski, 1, pola.Length);
            Controls.Add(p);
            AcceptButton = ok;
            CancelButton = anuluj;
        }

        private void Zatwierdz()
        {
            // Without a selected vacation the dialog stays open and nacisnietoOK stays false.
            if (urlopCombo.SelectedItem == null) return;
            rokWybrany = (int)rokNumeric.Value;
            // The code is the text before the first space, e.g. the item "X1 Name" gives "X1".
            kodUrlopu = KodNazwaUrlopu.Split(' ')[0];
            // The index is never negative here because the constructor selects an item and the
            // list allows no free text; index 0 stores the empty code.
            statusZatrudnienia = statusy[statusCombo.SelectedIndex, 0];
            obliczLimitBiezacy = limitBiezacyCheck.Checked;
            obliczUrlopZalegly = urlopZaleglyCheck.Checked;
            nacisnietoOK = true;
            // Setting DialogResult closes the modal dialog and returns OK to the caller.
            DialogResult = DialogResult.OK;
        }
    }
}
