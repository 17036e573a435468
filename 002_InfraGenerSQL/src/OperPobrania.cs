// Okno importu Magic (ImportMagic): podanie operatora, pod którym import zapisuje dane księgowe, gdy
// nie ma go jeszcze w słowniku operatorów (NFK / POBRANIE). Brakowało go w części; członkowie z
// wywołań (ShowDialog, OperPob).
using System.Windows.Forms;

namespace Infra.GenerSQL
{
    /// <summary>Operator pobrania danych.</summary>
    public class OperPobrania : Form
    {
        private TextBox txtOperator = new TextBox { Name = "txtOperator", Left = 100, Top = 12, Width = 150, MaxLength = 30 };
        private Button btnOK = new Button { Name = "btnOK", Text = "OK", Left = 90, Top = 50, Width = 75 };
        private Button btnAnuluj = new Button { Name = "btnAnuluj", Text = "Anuluj", Left = 175, Top = 50, Width = 75, DialogResult = DialogResult.Cancel };

        /// <summary>Podany operator.</summary>
        public string OperPob { get { return txtOperator.Text.Trim(); } }

        public OperPobrania()
        {
            Text = "Operator pobrania";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(265, 85);
            Controls.AddRange(new Control[] { new Label { Text = "Operator", Left = 12, Top = 15, Width = 80 }, txtOperator, btnOK, btnAnuluj });
            AcceptButton = btnOK;
            CancelButton = btnAnuluj;
            btnOK.Click += (s, e) => { if (OperPob.Length > 0) DialogResult = DialogResult.OK; };
        }
    }
}
