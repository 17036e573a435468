// FrmUzytkujaceModuly: the modules that use an organisational-structure model ("symbol - name" lines,
// CntrlXSOUser.PokazModulyUzytkujace).
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infra.XInfra
{
	/// <summary>Lista modułów używających modelu.</summary>
	public class FrmUzytkujaceModuly : Form
	{
		private readonly ListBox lista = new ListBox { Dock = DockStyle.Fill };

		public FrmUzytkujaceModuly()
		{
			Text = "Moduły używające modelu";
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(360, 220);
			Button btnZamknij = new Button { Text = "&Zamknij", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
			CancelButton = btnZamknij;
			Controls.Add(lista);
			Controls.Add(btnZamknij);
		}

		/// <summary>Pokazuje okno z podanymi wierszami.</summary>
		public void PokazForme(List<string> wiersze, IWin32Window oknoRodzica)
		{
			lista.Items.Clear();
			foreach (string w in wiersze) lista.Items.Add(w);
			ShowDialog(oknoRodzica);
		}
	}
}
