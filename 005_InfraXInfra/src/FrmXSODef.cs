// FrmXSODef: the definition of an organisational-structure model (CntrlXSODef.ModyfikujDefinicje): the
// model's tree of nodes under the company's name (UcXSOTree), its name and status (R - working,
// S - finished), saved to XSOWykaz.
using System.Drawing;
using System.Windows.Forms;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Definicja modelu struktury organizacyjnej.</summary>
	public class FrmXSODef : Form
	{
		private readonly XSOWykaz model;
		private readonly TextBox txtNazwa = new TextBox { Left = 100, Top = 10, Width = 280, MaxLength = 60 };
		private readonly ComboBox cmbStatus = new ComboBox { Left = 100, Top = 38, Width = 140, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly UcXSOTree drzewo = new UcXSOTree { Dock = DockStyle.Fill };

		public FrmXSODef(CntrlXSODef cntrl, XSOWykaz model)
		{
			this.model = model;
			Text = "Definicja modelu struktury organizacyjnej nr " + model.nrDef;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(420, 420);
			txtNazwa.Text = model.nzDefSO;
			cmbStatus.Items.AddRange(new object[] { "Roboczy", "Skończony" });
			cmbStatus.SelectedIndex = model.status == "S" ? 1 : 0;
			Panel gora = new Panel { Dock = DockStyle.Top, Height = 68 };
			gora.Controls.AddRange(new Control[] { new Label { Text = "Nazwa", Left = 8, Top = 13, Width = 90 }, txtNazwa,
				new Label { Text = "Status", Left = 8, Top = 41, Width = 90 }, cmbStatus });
			Panel dol = new Panel { Dock = DockStyle.Bottom, Height = 36 };
			Button btnOk = new Button { Text = "OK", Left = 240, Top = 6, Width = 75 };
			Button btnAnuluj = new Button { Text = "Anuluj", Left = 325, Top = 6, Width = 75, DialogResult = DialogResult.Cancel };
			btnOk.Click += delegate { Zapisz(); };
			dol.Controls.AddRange(new Control[] { btnOk, btnAnuluj });
			CancelButton = btnAnuluj;
			Controls.Add(drzewo);
			Controls.Add(gora);
			Controls.Add(dol);
			drzewo.NazwaFirmy = cntrl.DajNazweFirmy();
			drzewo.WczytajDrzewo(model.nrDef.Value, model.okresO.Value, cntrl);
		}

		private void Zapisz()
		{
			model.nzDefSO = txtNazwa.Text.Trim();
			model.status = cmbStatus.SelectedIndex == 1 ? "S" : "R";
			try
			{
				model.Modyfikuj();
			}
			catch (System.Exception ex)
			{
				OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, ex);
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
