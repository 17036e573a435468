// ProductionGroupEditForm: the window that adds a production order group to the current period or
// changes one (symbol, name, description, active), opened by ProductionOrderGroupController.Dodaj
// and ProductionOrderGroupController.Update.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>
	/// Okno dopisania / zmiany grupy zleceń produkcyjnych.
	/// </summary>
	public class ProductionGroupEditForm : Form
	{
		private readonly Uprawnienia upr;
		private readonly ProductionOrderGroupController cntrl;
		/// <summary>
		/// Set only after a successful save in btnOk_Click, so Dodaj and Modyfikuj return null when
		/// the window is cancelled or the save fails.
		/// </summary>
		private ProductionOrderGroup grupa = null;
		/// <summary>
		/// Set only by Modyfikuj. btnOk_Click uses it to choose update over add and to keep the
		/// period and status.
		/// </summary>
		private ProductionOrderGroup modyfikowana = null;

		private readonly TextBox txtSyGrZlec = new TextBox();
		private readonly TextBox txtNaGrZlec = new TextBox();
		private readonly TextBox txtOpis = new TextBox();
		private readonly CheckBox chkAktywna = new CheckBox();
		private readonly Button btnOk = new Button();
		private readonly Button btnAnuluj = new Button();

		internal ProductionGroupEditForm(Uprawnienia upr, ProductionOrderGroupController cntrl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.Text = "Grupa zleceń produkcyjnych - ";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;

			// top is the running vertical position. Each Pole call moves it down 27 pixels, and
			// the window height follows its final value.
			int top = 10;
			Pole("Symbol", txtSyGrZlec, ref top);
			Pole("Nazwa", txtNaGrZlec, ref top);
			Pole("Opis", txtOpis, ref top);
			txtSyGrZlec.MaxLength = 20;
			txtNaGrZlec.MaxLength = 100;
			txtOpis.MaxLength = 500;
			chkAktywna.Text = "aktywna";
			chkAktywna.Checked = true;
			chkAktywna.SetBounds(125, top, 120, 20);
			this.Controls.Add(chkAktywna);
			top += 30;

			btnOk.Text = "&OK";
			btnOk.SetBounds(250, top, 75, 23);
			btnOk.Click += new EventHandler(btnOk_Click);
			btnAnuluj.Text = "&Anuluj";
			btnAnuluj.SetBounds(335, top, 75, 23);
			// Cancel closes the modal window without setting grupa. AcceptButton and CancelButton
			// bind Enter and Escape to the two buttons.
			btnAnuluj.DialogResult = DialogResult.Cancel;
			this.Controls.Add(btnOk);
			this.Controls.Add(btnAnuluj);
			this.AcceptButton = btnOk;
			this.CancelButton = btnAnuluj;
			this.ClientSize = new Size(420, top + 33);
		}

		private void Pole(string opis, Control pole, ref int top)
		{
			Label l = new Label();
			l.Text = opis;
			l.SetBounds(10, top + 3, 110, 20);
			pole.SetBounds(125, top, 285, 20);
			this.Controls.Add(l);
			this.Controls.Add(pole);
			top += 27;
		}

		/// <summary>Dopisanie grupy w bieżącym okresie firmy; zwraca dopisaną grupę albo null.</summary>
		internal ProductionOrderGroup Dodaj(IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			this.ShowDialog(oknoRodzica);
			return grupa;
		}

		/// <summary>Zmiana grupy (okres i symbol bez zmian); zwraca zmienioną grupę albo null.</summary>
		internal ProductionOrderGroup Modyfikuj(ProductionOrderGroup ent, IWin32Window oknoRodzica)
		{
			this.Text += "modyfikacja";
			modyfikowana = ent;
			txtSyGrZlec.Text = ent.syGrZlec;
			// The symbol cannot be edited; together with the period, it identifies the group for
			// GetObject.
			txtSyGrZlec.Enabled = false;
			txtNaGrZlec.Text = ent.naGrZlec;
			txtOpis.Text = ent.opis;
			// A null aktywna shows as unchecked.
			chkAktywna.Checked = ent.aktywna ?? false;
			this.ShowDialog(oknoRodzica);
			return grupa;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// The symbol is trimmed and upper-cased, so " ab1 " is checked and saved as "AB1".
			string syGrZlec = txtSyGrZlec.Text.Trim().ToUpper();
			if (syGrZlec == "" || txtNaGrZlec.Text.Trim() == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać symbol i nazwę grupy zleceń.", this.Text, this);
				return;
			}
			// A changed group keeps its own period, and Value throws if that period is null. A new
			// group goes to the company's current period.
			int okresO = modyfikowana != null ? modyfikowana.okresO.Value : CntrlXOkresy.okresFirmy.okresO;
			// The duplicate check runs only when adding, against the same period and the
			// normalised symbol.
			if (modyfikowana == null && cntrl.GetObject(okresO, syGrZlec) != null)
			{
				OknaDialogowe.AsteriskSzablon("Grupa zleceń o symbolu " + syGrZlec + " już istnieje.", this.Text, this);
				return;
			}
			ProductionOrderGroup g = new ProductionOrderGroup();
			g.okresO = okresO;
			g.syGrZlec = syGrZlec;
			g.naGrZlec = txtNaGrZlec.Text.Trim();
			g.opis = txtOpis.Text.Trim();
			g.aktywna = chkAktywna.Checked;
			// A new group starts with an empty status; a changed one keeps its old status.
			g.status = modyfikowana == null ? "" : modyfikowana.status;
			g.oper = upr.Login;
			g.dataCzas = DateTime.Now;
			// On failure the error is shown, the window stays open and grupa stays null, so the
			// user can correct the data and press OK again.
			try
			{
				if (modyfikowana != null) cntrl.UpdateInternal(g); else cntrl.DodajInt(g);
			}
			catch (Exception exc)
			{
				if (modyfikowana != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return;
			}
			// btnOk has no DialogResult, so the window is closed here explicitly. Callers read
			// grupa, not the dialog result.
			grupa = g;
			this.Close();
		}
	}
}
