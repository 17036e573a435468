// Wybór elementu z definicji modelu struktury organizacyjnej (przeskok okna aneksu umowy do zakładu, komórki i stanowiska
// wskazanych w drzewie modelu): okno z drzewem modelu, zwraca zaznaczony węzeł definicji.
using System.Drawing;
using System.Windows.Forms;

namespace Infra.XInfra
{
    public partial class CntrlXSODef
    {
        /// <summary>Węzeł definicji modelu wskazany przez operatora w drzewie modelu; anulowanie albo brak wyboru - null.</summary>
        public XSODef SzukajElementuWDefinicji(XSOWykaz model, IWin32Window oknoRodzica)
        {
            UcXSOTree drzewo = new UcXSOTree { Dock = DockStyle.Fill };
            using (Form f = new Form { Text = "Wybór elementu modelu nr " + model.nrDef + " " + model.nzDefSO, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(420, 420), ShowInTaskbar = false })
            {
                Panel dol = new Panel { Dock = DockStyle.Bottom, Height = 36 };
                Button btnOk = new Button { Text = "Wybierz", Left = 240, Top = 6, Width = 75, DialogResult = DialogResult.OK };
                Button btnAnuluj = new Button { Text = "Anuluj", Left = 325, Top = 6, Width = 75, DialogResult = DialogResult.Cancel };
                dol.Controls.AddRange(new Control[] { btnOk, btnAnuluj });
                f.AcceptButton = btnOk;
                f.CancelButton = btnAnuluj;
                f.Controls.Add(drzewo);
                f.Controls.Add(dol);
                drzewo.NazwaFirmy = DajNazweFirmy();
                drzewo.WczytajDrzewo(model.nrDef.Value, model.okresO.Value, this);
                drzewo.TreeView.DoubleClick += delegate { if (drzewo.WybranyElement != null) f.DialogResult = DialogResult.OK; };
                WezelModelu wybrany = null;
                f.FormClosing += delegate { wybrany = drzewo.WybranyElement; }; // zaznaczenie czytane przed ukryciem okna (Mono je wtedy gubi)
                if (f.ShowDialog(oknoRodzica) != DialogResult.OK || wybrany == null || !wybrany.LpPoz.HasValue)
                    return null;
                return XSODef.DajObiekt(model.okresO, model.nrDef, wybrany.LpPoz.Value);
            }
        }
    }
}
