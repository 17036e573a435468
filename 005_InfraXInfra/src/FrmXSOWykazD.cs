// FrmXSOWykazD: adds a new organisational-structure model for a module (CntrlXSOWykaz.DodajModel): its
// name and the module's link type (basic - the first model of the module in the period, or alternative);
// the model (status R - working) and its link are written together (CntrlXSOWykaz.DodajWykaz).
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Dopisanie modelu struktury organizacyjnej.</summary>
	public class FrmXSOWykazD : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXSOWykaz cntrl;
		private readonly string symbolModulu;
		private readonly TextBox txtNazwa = new TextBox { Left = 120, Top = 12, Width = 260, MaxLength = 60 };
		private readonly ComboBox cmbTyp = new ComboBox { Left = 120, Top = 42, Width = 160, DropDownStyle = ComboBoxStyle.DropDownList };

		/// <summary>Dopisany model; null, gdy nie dopisano.</summary>
		public XSOWykaz DodanyWykaz { get; private set; }

		/// <summary>Dopisane powiązanie modelu z modułem; null, gdy nie dopisano.</summary>
		public XSOUser DodanyUser { get; private set; }

		public FrmXSOWykazD(Uprawnienia upr, CntrlXSOWykaz cntrl, string symbolModulu)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.symbolModulu = symbolModulu;
			Text = "Nowy model struktury organizacyjnej - " + symbolModulu;
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new System.Drawing.Size(400, 120);
			cmbTyp.Items.AddRange(XSOUser.TypModeluNapisy);
			cmbTyp.SelectedIndex = XSOUser.CzyIstnieje(CntrlXOkresy.okresFirmy.okresO, symbolModulu, '0') ? 1 : 0;
			Button btnOk = new Button { Text = "OK", Left = 220, Top = 80, Width = 75 };
			Button btnAnuluj = new Button { Text = "Anuluj", Left = 305, Top = 80, Width = 75, DialogResult = DialogResult.Cancel };
			btnOk.Click += delegate { Zapisz(); };
			AcceptButton = btnOk;
			CancelButton = btnAnuluj;
			Controls.AddRange(new Control[] { new Label { Text = "Nazwa modelu", Left = 12, Top = 15, Width = 100 }, txtNazwa,
				new Label { Text = "Typ dla modułu", Left = 12, Top = 45, Width = 100 }, cmbTyp, btnOk, btnAnuluj });
		}

		private void Zapisz()
		{
			if (txtNazwa.Text.Trim() == "")
			{
				OknaDialogowe.ErrorSzablon("Podaj nazwę modelu.");
				return;
			}
			int okresO = CntrlXOkresy.okresFirmy.okresO;
			int nrDef = XSOWykaz.DajNumerKolejny();
			XSOWykaz wykaz = new XSOWykaz(nrDef, okresO, symbolModulu, txtNazwa.Text.Trim(), "R", upr.Login, DateTime.Now);
			XSOUser user = new XSOUser(okresO, nrDef, cmbTyp.SelectedIndex == 0 ? '0' : '1', symbolModulu, upr.Login, DateTime.Now);
			if (!cntrl.DodajWykaz(wykaz, user))
			{
				OknaDialogowe.ErrorSzablon("Nie udało się dopisać modelu.");
				return;
			}
			DodanyWykaz = wykaz;
			DodanyUser = user;
			Close();
		}
	}
}
