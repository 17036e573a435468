// Warunki wydruków PPK (brakowały w części; otwiera je FrmUczestnicyPPK): wpłaty przekazane do PPK
// za miesiąc i rejestr list płac (FrmWydrukWplatWarunki) i zestawienie kontrolne PIT od wpłat
// pracodawcy za rok (FrmWydrukPitPPKWarunki).
using System;
using System.Windows.Forms;
using Infra.Typy;

namespace Infra.KP.PPK
{
    /// <summary>Miesiąc wpłat i rejestr list płac: P - umowy o pracę, C - cywilnoprawne, null - wszystkie.</summary>
    public class FrmWydrukWplatWarunki : Form
    {
        private readonly NumericUpDown nudRok = new NumericUpDown { Name = "nudRok", Minimum = 2019, Maximum = 2099, Left = 150, Top = 12, Width = 70 };
        private readonly NumericUpDown nudMiesiac = new NumericUpDown { Name = "nudMiesiac", Minimum = 1, Maximum = 12, Left = 230, Top = 12, Width = 50 };
        private readonly ComboBox cbxRejestr = new ComboBox { Name = "cbxRejestr", DropDownStyle = ComboBoxStyle.DropDownList, Left = 150, Top = 44, Width = 200 };

        public RokMiesiac DaneWprowadzoneRokMiesiac { get { return new RokMiesiac((int)nudRok.Value, (int)nudMiesiac.Value); } }
        public char? DaneWprowadzoneRejestrLP { get { return cbxRejestr.SelectedIndex == 1 ? 'P' : cbxRejestr.SelectedIndex == 2 ? 'C' : (char?)null; } }

        public FrmWydrukWplatWarunki()
        {
            Text = "Wydruk wpłat do PPK";
            Width = 400;
            Height = 160;
            StartPosition = FormStartPosition.CenterParent;
            nudRok.Value = Math.Max(nudRok.Minimum, DateTime.Today.Year);
            nudMiesiac.Value = DateTime.Today.Month;
            cbxRejestr.Items.AddRange(new object[] { "wszystkie", "umowy o pracę", "umowy cywilnoprawne" });
            cbxRejestr.SelectedIndex = 0;
            Controls.Add(new Label { Text = "Rok i miesiąc", Left = 12, Top = 16, AutoSize = true });
            Controls.Add(new Label { Text = "Rejestr list płac", Left = 12, Top = 48, AutoSize = true });
            Controls.AddRange(new Control[] { nudRok, nudMiesiac, cbxRejestr });
            Button ok = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Left = 190, Top = 80 };
            Button anuluj = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel, Left = 275, Top = 80 };
            Controls.Add(ok);
            Controls.Add(anuluj);
            AcceptButton = ok;
            CancelButton = anuluj;
        }
    }

    /// <summary>Rok zestawienia PIT od wpłat PPK (domyślnie poprzedni).</summary>
    public class FrmWydrukPitPPKWarunki : Form
    {
        private readonly NumericUpDown nudRok = new NumericUpDown { Name = "nudRok", Minimum = 2019, Maximum = 2099, Left = 150, Top = 12, Width = 70 };

        public int DaneWprowadzoneRok { get { return (int)nudRok.Value; } }

        public FrmWydrukPitPPKWarunki()
        {
            Text = "Zestawienie kontrolne PIT - PPK";
            Width = 360;
            Height = 130;
            StartPosition = FormStartPosition.CenterParent;
            nudRok.Value = Math.Max(nudRok.Minimum, DateTime.Today.Year - 1);
            Controls.Add(new Label { Text = "Rok", Left = 12, Top = 16, AutoSize = true });
            Controls.Add(nudRok);
            Button ok = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Left = 150, Top = 50 };
            Button anuluj = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel, Left = 235, Top = 50 };
            Controls.Add(ok);
            Controls.Add(anuluj);
            AcceptButton = ok;
            CancelButton = anuluj;
        }
    }
}
