// FrmXGrNotatekDM: the window that adds a note group or changes one (symbol, name), opened by
// CntrlXGrNotatek.Dopisz and CntrlXGrNotatek.UpdateWithDialog; saves through the controller.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Okno dopisania / zmiany grupy notatek.</summary>
	public class FrmXGrNotatekDM : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXGrNotatek cntrl;
		/// <summary>
		/// The result of Dopisz and Modyfikuj; it is set only after a save succeeds, so it stays
		/// null on Anuluj or on a failed save.
		/// </summary>
		private XGrNotatek grupa = null;
		/// <summary>
		/// Non-null only when Modyfikuj opened the window; btnOk_Click uses it to choose update
		/// over insert and to skip the duplicate check.
		/// </summary>
		private XGrNotatek modyfikowana = null;

		private readonly TextBox txtGrNotatek = new TextBox();
		private readonly TextBox txtNaGrNotatek = new TextBox();
		private readonly Button btnOk = new Button();
		private readonly Button btnAnuluj = new Button();

		internal FrmXGrNotatekDM(Uprawnienia upr, CntrlXGrNotatek cntrl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			// Dopisz or Modyfikuj appends the mode to this title.
			this.Text = "Grupa notatek - ";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			Label l1 = new Label(); l1.Text = "Symbol"; l1.SetBounds(10, 13, 110, 20);
			Label l2 = new Label(); l2.Text = "Nazwa"; l2.SetBounds(10, 40, 110, 20);
			txtGrNotatek.SetBounds(125, 10, 120, 20);
			txtGrNotatek.MaxLength = 60;
			txtNaGrNotatek.SetBounds(125, 37, 285, 20);
			txtNaGrNotatek.MaxLength = 100;
			btnOk.Text = "&OK";
			btnOk.SetBounds(250, 70, 75, 23);
			btnOk.Click += new EventHandler(btnOk_Click);
			btnAnuluj.Text = "&Anuluj";
			btnAnuluj.SetBounds(335, 70, 75, 23);
			btnAnuluj.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { l1, l2, txtGrNotatek, txtNaGrNotatek, btnOk, btnAnuluj });
			this.AcceptButton = btnOk;
			this.CancelButton = btnAnuluj;
			this.ClientSize = new Size(420, 103);
		}

		/// <summary>Dopisanie grupy; zwraca dopisaną grupę albo null.</summary>
		internal XGrNotatek Dopisz(IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			this.ShowDialog(oknoRodzica);
			return grupa;
		}

		/// <summary>Zmiana nazwy grupy (symbol bez zmian); zwraca zmienioną grupę albo null.</summary>
		internal XGrNotatek Modyfikuj(XGrNotatek ent, IWin32Window oknoRodzica)
		{
			this.Text += "modyfikacja";
			modyfikowana = ent;
			// The symbol is the key: it is shown but disabled, so an update saves under the same
			// symbol.
			txtGrNotatek.Text = ent.grNotatek;
			txtGrNotatek.Enabled = false;
			txtNaGrNotatek.Text = ent.naGrNotatek;
			this.ShowDialog(oknoRodzica);
			return grupa;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// The symbol is trimmed and upper-cased before it is checked and saved, e.g. " ab "
			// becomes "AB".
			string sy = txtGrNotatek.Text.Trim().ToUpper();
			if (sy == "" || txtNaGrNotatek.Text.Trim() == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać symbol i nazwę grupy notatek.", this.Text, this);
				return;
			}
			// The existence check runs only when adding; a change keeps its own symbol.
			if (modyfikowana == null && XGrNotatek.CzyIstnieje(sy))
			{
				OknaDialogowe.AsteriskSzablon("Grupa notatek o symbolu " + sy + " już istnieje.", this.Text, this);
				return;
			}
			// The same new object serves insert and update; it carries the operator login and the
			// current time.
			XGrNotatek g = new XGrNotatek(sy, txtNaGrNotatek.Text.Trim(), upr.Login, DateTime.Now);
			try
			{
				// On an exception the matching message is shown and the method returns with grupa
				// still null, so the window stays open for another try.
				if (modyfikowana != null) cntrl.UpdateInternal(g); else cntrl.DopiszInt(g);
			}
			catch (Exception exc)
			{
				if (modyfikowana != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return;
			}
			// The result is set only after the controller's save has returned without an
			// exception.
			grupa = g;
			this.Close();
		}
	}
}
