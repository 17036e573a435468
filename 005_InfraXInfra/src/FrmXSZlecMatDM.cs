// FrmXSZlecMatDM: the window that adds a material norm of a production order or changes one
// (order, material, quantity, value, description, active), opened by CntrlXSZlecMat.Dodaj and
// CntrlXSZlecMat.Modyfikuj; saves through the controller in the given company period.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>
	/// Okno dopisania / zmiany normy materiałowej zlecenia.
	/// </summary>
	public class FrmXSZlecMatDM : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXSZlecMat cntrl;
		private readonly XOkresy okres;
		/// <summary>
		/// wynik stays null unless btnOk_Click finishes a save, so Dodaj and Modyfikuj return null
		/// after Cancel, Esc or a failed save.
		/// </summary>
		private XSZlecMat wynik = null;
		/// <summary>
		/// A null zmieniana means add mode; btnOk_Click uses it to choose between the existence
		/// checks with DodajInt and plain ModyfikujInt, and to carry the old status over.
		/// </summary>
		private XSZlecMat zmieniana = null;

		private readonly TextBox txtSyZlec = new TextBox();
		private readonly TextBox txtSyMat = new TextBox();
		private readonly TextBox txtNormaIlo = new TextBox();
		private readonly TextBox txtNormaWar = new TextBox();
		private readonly TextBox txtOpis = new TextBox();
		private readonly CheckBox chkAktywny = new CheckBox();
		private readonly Button btnOk = new Button();
		private readonly Button btnAnuluj = new Button();

		internal FrmXSZlecMatDM(Uprawnienia upr, CntrlXSZlecMat cntrl, XOkresy okres)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.okres = okres;
			// Dodaj and Modyfikuj append the mode word to this title, so a second call on the same
			// instance would append a second word.
			this.Text = "Norma materiałowa zlecenia - ";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(420, 220);

			// Each Pole row sits 27 pixels below the last: five rows from 10 end at 145, where the
			// checkbox goes, and the buttons land at 172 + 8 = 180, inside the 220-pixel client
			// height.
			int top = 10;
			Pole("Zlecenie", txtSyZlec, ref top, 30);
			Pole("Materiał", txtSyMat, ref top, 30);
			Pole("Ilość", txtNormaIlo, ref top, 16);
			Pole("Wartość", txtNormaWar, ref top, 16);
			Pole("Opis", txtOpis, ref top, 500);
			chkAktywny.Text = "Aktywna";
			// New norms start active; Modyfikuj overwrites this from the entity.
			chkAktywny.Checked = true;
			chkAktywny.SetBounds(125, top, 285, 20);
			this.Controls.Add(chkAktywny);
			top += 27;

			btnOk.Text = "&OK";
			btnOk.SetBounds(250, top + 8, 75, 23);
			btnOk.Click += new EventHandler(btnOk_Click);
			btnAnuluj.Text = "&Anuluj";
			btnAnuluj.SetBounds(335, top + 8, 75, 23);
			// Cancel closes without touching wynik, so the caller gets null.
			btnAnuluj.DialogResult = DialogResult.Cancel;
			this.Controls.Add(btnOk);
			this.Controls.Add(btnAnuluj);
			// Enter runs btnOk_Click; every validation failure there returns early and leaves the
			// window open.
			this.AcceptButton = btnOk;
			this.CancelButton = btnAnuluj;
		}

		/// <summary>
		/// Puts a label at x 10 and the box at x 125 on the same row, limits the box to dlugosc
		/// characters and moves top down one 27-pixel row.
		/// </summary>
		private void Pole(string opis, TextBox pole, ref int top, int dlugosc)
		{
			Label l = new Label();
			l.Text = opis;
			l.SetBounds(10, top + 3, 110, 20);
			pole.SetBounds(125, top, 285, 20);
			pole.MaxLength = dlugosc;
			this.Controls.Add(l);
			this.Controls.Add(pole);
			top += 27;
		}

		/// <summary>Dopisanie normy; zwraca dopisaną normę albo null.</summary>
		internal XSZlecMat Dodaj(IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			this.ShowDialog(oknoRodzica);
			return wynik;
		}

		/// <summary>Dopisanie normy do podanego zlecenia; zwraca dopisaną normę albo null.</summary>
		internal XSZlecMat Dodaj(XSZlec zlec, IWin32Window oknoRodzica)
		{
			// The order is fixed by the caller and locked, but btnOk_Click still checks that it
			// exists in the period.
			txtSyZlec.Text = zlec.syZlec;
			txtSyZlec.Enabled = false;
			return Dodaj(oknoRodzica);
		}

		/// <summary>Zmiana normy (zlecenie i materiał bez zmian); zwraca zmienioną normę albo null.</summary>
		internal XSZlecMat Modyfikuj(XSZlecMat ent, IWin32Window oknoRodzica)
		{
			this.Text += "modyfikacja";
			zmieniana = ent;
			txtSyZlec.Text = ent.syZlec;
			txtSyZlec.Enabled = false;
			txtSyMat.Text = ent.syMat;
			txtSyMat.Enabled = false;
			// Amounts are shown in the current culture, the same one Liczba parses with, so they
			// round-trip; a null amount shows as an empty box, which Liczba turns back into null.
			txtNormaIlo.Text = ent.normaIlo.HasValue ? ent.normaIlo.Value.ToString(CultureInfo.CurrentCulture) : "";
			txtNormaWar.Text = ent.normaWar.HasValue ? ent.normaWar.Value.ToString(CultureInfo.CurrentCulture) : "";
			txtOpis.Text = ent.opis;
			// A null active flag shows as unchecked and is saved back as false.
			chkAktywny.Checked = ent.aktywny ?? false;
			this.ShowDialog(oknoRodzica);
			return wynik;
		}

		/// <summary>
		/// Returns false only for non-empty text that does not parse, after a message; blank text
		/// gives true with wartosc null, so both amounts are optional.
		/// </summary>
		private bool Liczba(TextBox pole, string opis, out decimal? wartosc)
		{
			wartosc = null;
			string t = pole.Text.Trim();
			if (t == "") return true;
			decimal d;
			// NumberStyles.Number accepts a sign, group separators and a decimal separator but no
			// exponent or currency symbol, so "1e3" is rejected.
			if (!decimal.TryParse(t, NumberStyles.Number, CultureInfo.CurrentCulture, out d))
			{
				OknaDialogowe.AsteriskSzablon("Niepoprawna wartość pola " + opis + ".", this.Text, this);
				return false;
			}
			wartosc = d;
			return true;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			string syZlec = txtSyZlec.Text.Trim();
			string syMat = txtSyMat.Text.Trim();
			if (syZlec == "" || syMat == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać zlecenie i materiał.", this.Text, this);
				return;
			}
			decimal? normaIlo, normaWar;
			// The || stops at the first bad field, so only one message appears and the value field
			// is not checked until the quantity parses.
			if (!Liczba(txtNormaIlo, "Ilość", out normaIlo) || !Liczba(txtNormaWar, "Wartość", out normaWar)) return;
			// In change mode both key boxes are locked to the existing norm, so these checks run
			// only when adding: the order must exist in the period and the order/material pair
			// must not have a norm yet.
			if (zmieniana == null)
			{
				if (!XSZlec.CzyIstnieje(okres.okresO, syZlec))
				{
					OknaDialogowe.AsteriskSzablon("Nie ma zlecenia " + syZlec + ".", this.Text, this);
					return;
				}
				if (XSZlecMat.CzyIstnieje(okres.okresO, syZlec, syMat))
				{
					OknaDialogowe.AsteriskSzablon("Norma materiału " + syMat + " dla zlecenia " + syZlec + " już istnieje.", this.Text, this);
					return;
				}
			}
			// The keys are trimmed but the description is saved as typed; a change keeps the old
			// status, an add passes null, and both stamp the current login and time.
			XSZlecMat ent = new XSZlecMat(okres.okresO, syZlec, syMat, normaIlo, normaWar, txtOpis.Text,
				zmieniana == null ? null : zmieniana.status, chkAktywny.Checked, upr.Login, DateTime.Now);
			try
			{
				// If the controller throws, the mode's failure message is shown and the window
				// stays open with wynik still null.
				if (zmieniana != null) cntrl.ModyfikujInt(ent); else cntrl.DodajInt(ent);
			}
			catch (Exception exc)
			{
				if (zmieniana != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return;
			}
			// wynik is set only after the controller accepted the entity; setting DialogResult
			// ends the modal ShowDialog in Dodaj or Modyfikuj.
			wynik = ent;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
