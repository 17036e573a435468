// FrmXPanstwaDM: the window that adds a country or changes one (symbol, Polish and English names,
// continent, currency, ISO number, EU / WTO / EFTA / LDC / DEV membership, active), opened by
// CntrlXPanstwa.Dodaj and CntrlXPanstwa.Modify.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>
	/// Okno dopisania / zmiany państwa.
	/// </summary>
	public class FrmXPanstwaDM : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXPanstwa cntrl;
		private readonly DSXPanstwa ds = new DSXPanstwa();
		/// <summary>
		/// Set only after a successful save; Dodaj and Modyfikuj return it, so cancelling gives
		/// null.
		/// </summary>
		private XPanstwa xPanstwa = null;
		/// <summary>
		/// Non-null in change mode: it skips the duplicate-symbol check and supplies the old
		/// status.
		/// </summary>
		private XPanstwa modyfikowane = null;

		private readonly TextBox txtSyKraj = new TextBox();
		private readonly TextBox txtNaPL = new TextBox();
		private readonly TextBox txtNaAng = new TextBox();
		private readonly TextBox txtKontynent = new TextBox();
		private readonly ComboBox cmbWaluta = new ComboBox();
		private readonly NumericUpDown numISO = new NumericUpDown();
		private readonly CheckBox chkUE = new CheckBox();
		private readonly CheckBox chkWTO = new CheckBox();
		private readonly CheckBox chkEFTA = new CheckBox();
		private readonly CheckBox chkLDC = new CheckBox();
		private readonly CheckBox chkDEV = new CheckBox();
		private readonly CheckBox chkAktywne = new CheckBox();
		private readonly Button btnOk = new Button();
		private readonly Button btnAnuluj = new Button();

		internal FrmXPanstwaDM(Uprawnienia upr, CntrlXPanstwa cntrl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.Text = "Państwo - ";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;

			int top = 10;
			Pole("Symbol", txtSyKraj, ref top);
			Pole("Nazwa polska", txtNaPL, ref top);
			Pole("Nazwa angielska", txtNaAng, ref top);
			Pole("Kontynent", txtKontynent, ref top);
			Pole("Waluta", cmbWaluta, ref top);
			Pole("Numer ISO", numISO, ref top);
			// Symbol and continent take at most three characters. The ISO number runs 0 to 999 (0
			// is the NumericUpDown default minimum).
			txtSyKraj.MaxLength = 3;
			txtKontynent.MaxLength = 3;
			numISO.Maximum = 999;

			// The currency list is loaded into ds before the combo box is bound to it.
			cntrl.GetData(ds);
			cmbWaluta.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbWaluta.DataSource = ds.XWykazWalut;
			cmbWaluta.DisplayMember = "SyWaluty";
			// Value and text are both the currency symbol, so SelectedValue is the string saved as
			// syWaluty.
			cmbWaluta.ValueMember = "SyWaluty";

			// Check boxes start at x 125 and go 70 apart, wrapping to a row 24 lower once lewo
			// passes 400. UE, WTO, EFTA and LDC sit at 125, 195, 265 and 335. LDC pushes lewo to
			// 405, so DEV and aktywne start the next row at 125 and 195.
			int lewo = 125;
			foreach (CheckBox c in new CheckBox[] { chkUE, chkWTO, chkEFTA, chkLDC, chkDEV, chkAktywne })
			{
				c.SetBounds(lewo, top, 70, 20);
				this.Controls.Add(c);
				lewo += 70;
				if (lewo > 400) { lewo = 125; top += 24; }
			}
			chkUE.Text = "UE"; chkWTO.Text = "WTO"; chkEFTA.Text = "EFTA"; chkLDC.Text = "LDC"; chkDEV.Text = "DEV"; chkAktywne.Text = "aktywne";
			chkAktywne.Checked = true;
			// top now holds the last check-box row, so the buttons go 30 below it and the client
			// height leaves 33 under their top.
			top += 30;

			btnOk.Text = "&OK";
			btnOk.SetBounds(250, top, 75, 23);
			btnOk.Click += new EventHandler(btnOk_Click);
			btnAnuluj.Text = "&Anuluj";
			btnAnuluj.SetBounds(335, top, 75, 23);
			// Anuluj closes through its DialogResult. OK has none and closes the window itself
			// only after a successful save, so failed validation keeps the window open.
			btnAnuluj.DialogResult = DialogResult.Cancel;
			this.Controls.Add(btnOk);
			this.Controls.Add(btnAnuluj);
			this.AcceptButton = btnOk;
			this.CancelButton = btnAnuluj;
			this.ClientSize = new Size(420, top + 33);
		}

		/// <summary>
		/// Places the label and the control on the current row at top, then moves top down 27 for
		/// the next field.
		/// </summary>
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

		/// <summary>Dopisanie państwa; zwraca dopisane państwo albo null.</summary>
		internal XPanstwa Dodaj(IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			this.ShowDialog(oknoRodzica);
			return xPanstwa;
		}

		/// <summary>Zmiana państwa (symbol bez zmian); zwraca zmienione państwo albo null.</summary>
		internal XPanstwa Modyfikuj(XPanstwa ent, IWin32Window oknoRodzica)
		{
			this.Text += "modyfikacja";
			modyfikowane = ent;
			txtSyKraj.Text = ent.syKraj;
			// The symbol is the key and is locked, but btnOk_Click still reads it from this field.
			txtSyKraj.Enabled = false;
			txtNaPL.Text = ent.naPL;
			txtNaAng.Text = ent.naAng;
			txtKontynent.Text = ent.kontynent;
			cmbWaluta.SelectedValue = ent.syWaluty;
			// Clamped because NumericUpDown throws for a Value outside 0..999. An ISO number of
			// 1200 shows as 999 and is saved as 999 on OK.
			numISO.Value = Math.Max(0, Math.Min(999, ent.iSO));
			chkUE.Checked = ent.czyUE;
			chkWTO.Checked = ent.wTO;
			chkEFTA.Checked = ent.eFTA;
			chkLDC.Checked = ent.lDC;
			chkDEV.Checked = ent.dEV;
			chkAktywne.Checked = ent.aktywne;
			this.ShowDialog(oknoRodzica);
			return xPanstwa;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// The symbol is trimmed and upper-cased before the check and the save, so " pl " is
			// tested and stored as "PL".
			string syKraj = txtSyKraj.Text.Trim().ToUpper();
			if (syKraj == "" || txtNaPL.Text.Trim() == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać symbol i nazwę polską państwa.", this.Text, this);
				return;
			}
			// Only a new country is checked for an existing symbol. When changing, the symbol is
			// the locked original.
			if (modyfikowane == null && cntrl.CzyIstnieje(syKraj))
			{
				OknaDialogowe.AsteriskSzablon("Państwo o symbolu " + syKraj + " już istnieje.", this.Text, this);
				return;
			}
			// A fresh object is built in both modes, so the object passed to Modyfikuj is left
			// untouched; only its status is carried over.
			XPanstwa p = new XPanstwa();
			p.syKraj = syKraj;
			p.naPL = txtNaPL.Text.Trim();
			p.naAng = txtNaAng.Text.Trim();
			p.kontynent = txtKontynent.Text.Trim();
			// Gives an empty currency when nothing is selected.
			p.syWaluty = cmbWaluta.SelectedValue as string ?? "";
			p.iSO = (int)numISO.Value;
			p.czyUE = chkUE.Checked;
			p.wTO = chkWTO.Checked;
			p.eFTA = chkEFTA.Checked;
			p.lDC = chkLDC.Checked;
			p.dEV = chkDEV.Checked;
			p.aktywne = chkAktywne.Checked;
			p.status = modyfikowane == null ? "" : modyfikowane.status;
			// Operator and timestamp are overwritten on every save.
			p.oper = upr.Login;
			p.dataCzas = DateTime.Now;
			try
			{
				if (modyfikowane != null) cntrl.ModifyEntity(p); else cntrl.IntDodaj(p);
			}
			catch (Exception exc)
			{
				if (modyfikowane != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				// On failure xPanstwa stays null and the window stays open.
				return;
			}
			xPanstwa = p;
			this.Close();
		}
	}
}
