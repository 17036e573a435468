// Okno importu Magic (ImportMagic, zapis danych KP): rok bieżący i miesiąc jego początku, od których
// import zakłada okres bieżący (wcześniejsze dane trafiają do okresu historycznego 0). Brakowało go w
// części; członkowie z wywołań (RokBiezacy, McStart, PobierzRok).
using System;
using System.Windows.Forms;

namespace Infra.GenerSQL
{
    /// <summary>Rok bieżący i miesiąc startu importu KP.</summary>
    public class FrmImportRokBiezacy : Form
    {
        private NumericUpDown numRok = new NumericUpDown { Name = "numRok", Left = 130, Top = 12, Width = 80, Minimum = 1990, Maximum = 2100 };
        private NumericUpDown numMc = new NumericUpDown { Name = "numMc", Left = 130, Top = 42, Width = 80, Minimum = 1, Maximum = 12 };
        private Button btnOK = new Button { Name = "btnOK", Text = "OK", Left = 50, Top = 80, Width = 75, DialogResult = DialogResult.OK };
        private Button btnAnuluj = new Button { Name = "btnAnuluj", Text = "Anuluj", Left = 135, Top = 80, Width = 75, DialogResult = DialogResult.Cancel };

        /// <summary>Rok bieżący.</summary>
        public int RokBiezacy { get { return (int)numRok.Value; } set { numRok.Value = Math.Max(numRok.Minimum, Math.Min(numRok.Maximum, value)); } }
        /// <summary>Miesiąc początku roku bieżącego.</summary>
        public int McStart { get { return (int)numMc.Value; } set { numMc.Value = Math.Max(1, Math.Min(12, value)); } }

        public FrmImportRokBiezacy()
        {
            Text = "Rok bieżący importu";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(225, 115);
            Controls.AddRange(new Control[] { new Label { Text = "Rok bieżący", Left = 12, Top = 15, Width = 110 }, numRok,
                new Label { Text = "Miesiąc startu", Left = 12, Top = 45, Width = 110 }, numMc, btnOK, btnAnuluj });
            AcceptButton = btnOK;
            CancelButton = btnAnuluj;
        }

        /// <summary>Pokazuje okno; OK przyjmuje rok i miesiąc.</summary>
        public DialogResult PobierzRok() { return ShowDialog(); }
    }
}
