// Stand-in for ObInfDOK (see ObInfDOK.cs): the library's template picker. Szukaj lists the templates of the category and
// type set by Wzorce.SetKategoria / Wzorce.SetTyp and gives the chosen symbol (null when the user cancels).
using System.Windows.Forms;

namespace ObInfDOK
{
    public class WzorceCntrl
    {
        public string Szukaj(IWin32Window okno)
        {
            using (Form f = new Form { Name = "SzukajWzorca", Text = "Wzorce dokumentów " + Wzorce.Kategoria + " - " + Wzorce.Typ, Width = 400, Height = 350, StartPosition = FormStartPosition.CenterParent })
            {
                ListBox lista = new ListBox { Dock = DockStyle.Fill };
                lista.Items.AddRange(Wzorce.DajSymbole(Wzorce.Kategoria, Wzorce.Typ));
                FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35, FlowDirection = FlowDirection.RightToLeft };
                Button anuluj = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel }, ok = new Button { Text = "Wybierz", DialogResult = DialogResult.OK };
                przyciski.Controls.AddRange(new Control[] { anuluj, ok });
                f.Controls.Add(lista);
                f.Controls.Add(przyciski);
                f.AcceptButton = ok;
                f.CancelButton = anuluj;
                return f.ShowDialog(okno) == DialogResult.OK ? (string)lista.SelectedItem : null;
            }
        }
    }
}
