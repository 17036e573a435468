// Wspólna postać okien warunków kartotek płacowych (warunki początkowe kart, opcje wydruków, parametry akcji
// zbiorowych - ich pliki okien nie są w częściach): wiersze etykieta - pole jeden pod drugim i przyciski
// OK / Anuluj zamykające okno z wynikiem DialogResult.
using System.Drawing;
using System.Windows.Forms;

namespace Infra.KP.Kadry.KPPLA
{
    /// <summary>Okno warunków: wiersze etykieta - pole i przyciski OK / Anuluj.</summary>
    public class OknoParametrowKPPLA : Form
    {
        private int gora = 12;
        protected readonly Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Name = "btnOK" };
        protected readonly Button btnAnuluj = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel, Name = "btnAnuluj" };

        public OknoParametrowKPPLA() : this("") { }

        public OknoParametrowKPPLA(string tytul)
        {
            Text = tytul;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(460, 60);
            AcceptButton = btnOK;
            CancelButton = btnAnuluj;
            Controls.Add(btnOK);
            Controls.Add(btnAnuluj);
            UlozPrzyciski();
        }

        /// <summary>Dopisuje wiersz: etykietę i pole pod poprzednimi.</summary>
        protected T Dodaj<T>(string etykieta, T pole) where T : Control
        {
            Controls.Add(new Label { Text = etykieta, Location = new Point(12, gora + 3), Size = new Size(190, 20) });
            pole.Location = new Point(210, gora);
            if (!(pole is CheckBox)) pole.Width = 230;
            Controls.Add(pole);
            gora += 28;
            UlozPrzyciski();
            return pole;
        }

        private void UlozPrzyciski()
        {
            ClientSize = new Size(460, gora + 44);
            btnOK.Location = new Point(280, gora + 10);
            btnAnuluj.Location = new Point(365, gora + 10);
        }

        /// <summary>Lista wyboru o wartościach z tablicy (pozycja: wartość - opis).</summary>
        protected static ComboBox Lista(params object[] wartosciOpisy)
        {
            ComboBox c = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            for (int i = 0; i + 1 < wartosciOpisy.Length; i += 2)
                c.Items.Add(new PozycjaListy(wartosciOpisy[i], (string)wartosciOpisy[i + 1]));
            if (c.Items.Count > 0) c.SelectedIndex = 0;
            return c;
        }

        /// <summary>Wartość wybranej pozycji listy (null bez wyboru).</summary>
        protected static object Wartosc(ComboBox c)
        {
            PozycjaListy p = c.SelectedItem as PozycjaListy;
            return p == null ? null : p.Wartosc;
        }

        /// <summary>Wybiera pozycję listy o wartości w.</summary>
        protected static void Ustaw(ComboBox c, object w)
        {
            for (int i = 0; i < c.Items.Count; i++)
                if (Equals(((PozycjaListy)c.Items[i]).Wartosc, w)) { c.SelectedIndex = i; return; }
        }

        private class PozycjaListy
        {
            public readonly object Wartosc;
            private readonly string opis;
            public PozycjaListy(object wartosc, string opis) { Wartosc = wartosc; this.opis = opis; }
            public override string ToString() { return opis; }
        }
    }
}
