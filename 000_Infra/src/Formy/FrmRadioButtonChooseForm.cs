// Okno wyboru jednej z kilku możliwości (przyciski opcji w ramce): brakowało go w częściach. Wołający
// (CntrlListaPlac, zestawienie nominałów) czyta wynik ShowDialog jako numer wybranej opcji: OK zwraca
// indeks zaznaczonej opcji (0 - pierwsza), anulowanie zwraca DialogResult.Cancel.
using System.Drawing;
using System.Windows.Forms;

namespace Infra.Formy
{
    /// <summary>Wybór jednej opcji z listy; ShowDialog zwraca (DialogResult)indeks wybranej opcji.</summary>
    public class FrmRadioButtonChooseForm : Form
    {
        private readonly RadioButton[] opcje;

        /// <summary>Indeks zaznaczonej opcji.</summary>
        public int WybranyIndeks
        {
            get
            {
                for (int i = 0; i < opcje.Length; i++) if (opcje[i].Checked) return i;
                return -1;
            }
        }

        public FrmRadioButtonChooseForm(string tytul, string etykietaRamki, int domyslnyIndeks, bool pokazAnuluj, string[] nazwyOpcji)
        {
            Text = tytul;
            GroupBox ramka = new GroupBox { Text = etykietaRamki, Location = new Point(8, 8), Size = new Size(260, 24 + 24 * nazwyOpcji.Length) };
            opcje = new RadioButton[nazwyOpcji.Length];
            for (int i = 0; i < nazwyOpcji.Length; i++)
            {
                opcje[i] = new RadioButton { Text = nazwyOpcji[i], Location = new Point(12, 20 + 24 * i), AutoSize = true, Checked = i == domyslnyIndeks };
                ramka.Controls.Add(opcje[i]);
            }
            Button btnOK = new Button { Text = "OK", Location = new Point(92, ramka.Bottom + 8), Size = new Size(85, 26), DialogResult = DialogResult.OK };
            Controls.Add(ramka);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            if (pokazAnuluj)
            {
                Button btnAnuluj = new Button { Text = "Anuluj", Location = new Point(183, ramka.Bottom + 8), Size = new Size(85, 26), DialogResult = DialogResult.Cancel };
                Controls.Add(btnAnuluj);
                CancelButton = btnAnuluj;
            }
            ClientSize = new Size(276, btnOK.Bottom + 8);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>Pokazuje okno; po OK zwraca numer wybranej opcji jako DialogResult, inaczej Cancel.</summary>
        public new DialogResult ShowDialog(IWin32Window oknoRodzica)
        {
            return base.ShowDialog(oknoRodzica) == DialogResult.OK ? (DialogResult)WybranyIndeks : DialogResult.Cancel;
        }
    }
}
