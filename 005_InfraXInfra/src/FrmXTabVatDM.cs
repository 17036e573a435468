// FrmXTabVatDM: the window that adds a VAT position of the company period or changes one (symbol, name,
// rate, use in sales / purchases, lock), opened by CntrlXTabVat.Dodaj and CntrlXTabVat.Edit; saves
// through the controller (a new position is written by DodajInt, its other columns by EditInternal).
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Okno dopisania / zmiany pozycji tabeli VAT.</summary>
	public class FrmXTabVatDM : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXTabVat cntrl;
		/// <summary>
		/// The result handed back by Dodaj and Modyfikuj. It is set only after a successful save,
		/// so it stays null when the dialog is cancelled or closed.
		/// </summary>
		private XTabVat pozycja = null;
		/// <summary>
		/// The position passed to Modyfikuj. When it is non-null the dialog is in change mode: the
		/// duplicate check is skipped and this object's fields are overwritten in place.
		/// </summary>
		private XTabVat modyfikowana = null;

		private readonly TextBox txtPozVat = new TextBox();
		private readonly TextBox txtNaPozVat = new TextBox();
		private readonly NumericUpDown numProcVat = new NumericUpDown();
		private readonly CheckBox chkSprzedaz = new CheckBox();
		private readonly CheckBox chkZakup = new CheckBox();
		private readonly CheckBox chkBlokada = new CheckBox();

		/// <summary>
		/// Builds a fixed-size dialog with every control placed by absolute bounds. The title ends
		/// in "- " so that Dodaj or Modyfikuj can append the mode. Both activity boxes start
		/// checked, so a new position is active in sales and in purchases unless the user clears
		/// them.
		/// </summary>
		internal FrmXTabVatDM(Uprawnienia upr, CntrlXTabVat cntrl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.Text = "Pozycja tabeli VAT - ";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			Label l1 = new Label(); l1.Text = "Pozycja"; l1.SetBounds(10, 13, 110, 20);
			Label l2 = new Label(); l2.Text = "Nazwa"; l2.SetBounds(10, 40, 110, 20);
			Label l3 = new Label(); l3.Text = "Stawka %"; l3.SetBounds(10, 67, 110, 20);
			txtPozVat.SetBounds(125, 10, 100, 20);
			txtPozVat.MaxLength = 20;
			txtNaPozVat.SetBounds(125, 37, 285, 20);
			txtNaPozVat.MaxLength = 60;
			numProcVat.SetBounds(125, 64, 70, 20);
			// Minimum stays at the NumericUpDown default of 0, so the accepted rate range is 0 to
			// 100.
			numProcVat.Maximum = 100;
			chkSprzedaz.Text = "Sprzedaż"; chkSprzedaz.SetBounds(125, 91, 90, 20); chkSprzedaz.Checked = true;
			chkZakup.Text = "Zakup"; chkZakup.SetBounds(220, 91, 90, 20); chkZakup.Checked = true;
			chkBlokada.Text = "Blokada"; chkBlokada.SetBounds(315, 91, 90, 20);
			Button btnOk = new Button(); btnOk.Text = "&OK"; btnOk.SetBounds(250, 120, 75, 23); btnOk.Click += new EventHandler(btnOk_Click);
			Button btnAnuluj = new Button(); btnAnuluj.Text = "&Anuluj"; btnAnuluj.SetBounds(335, 120, 75, 23); btnAnuluj.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { l1, l2, l3, txtPozVat, txtNaPozVat, numProcVat, chkSprzedaz, chkZakup, chkBlokada, btnOk, btnAnuluj });
			// Enter runs btnOk_Click, which closes the window only after a successful save. Escape
			// or Anuluj closes it with pozycja still null.
			this.AcceptButton = btnOk;
			this.CancelButton = btnAnuluj;
			this.ClientSize = new Size(420, 153);
		}

		/// <summary>Dopisanie pozycji; zwraca dopisaną pozycję albo null.</summary>
		internal XTabVat Dodaj(IWin32Window oknoRodzica)
		{
			// Text is appended to rather than replaced, so each instance is meant for a single
			// Dodaj or Modyfikuj call.
			this.Text += "dopisanie";
			this.ShowDialog(oknoRodzica);
			return pozycja;
		}

		/// <summary>Zmiana pozycji (symbol bez zmian); zwraca zmienioną pozycję albo null.</summary>
		internal XTabVat Modyfikuj(XTabVat ent, IWin32Window oknoRodzica)
		{
			this.Text += "modyfikacja";
			modyfikowana = ent;
			txtPozVat.Text = ent.pozVat;
			// The symbol identifies the position within the period, so it cannot be edited here.
			// In this mode btnOk_Click reads it only for the empty check.
			txtPozVat.Enabled = false;
			txtNaPozVat.Text = ent.naPozVat;
			// Assigning Value throws if the stored rate lies outside 0..100.
			numProcVat.Value = ent.procVat;
			chkSprzedaz.Checked = ent.pozAktywnaSprzedaz;
			chkZakup.Checked = ent.pozAktywnaZakup;
			chkBlokada.Checked = ent.blokada;
			this.ShowDialog(oknoRodzica);
			return pozycja;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			string poz = txtPozVat.Text.Trim();
			// The session's company period. A new position is created in it, and the duplicate
			// lookup searches it.
			int okresO = CntrlXOkresy.okresFirmy.okresO;
			if (poz == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać symbol pozycji VAT.", this.Text, this);
				return;
			}
			// Only a new position is checked for duplicates. For example, typing "23" when ("23",
			// period) already exists shows a message and leaves the dialog open.
			if (modyfikowana == null && XTabVat.DajObiekt(okresO, poz) != null)
			{
				OknaDialogowe.AsteriskSzablon("Pozycja VAT " + poz + " już istnieje.", this.Text, this);
				return;
			}
			// In change mode the loaded object is reused, so its period, symbol, oper and dataCzas
			// stay as read. A new object gets the session login and the current time.
			XTabVat x = modyfikowana ?? new XTabVat { okresO = okresO, pozVat = poz, oper = upr.Login, dataCzas = DateTime.Now };
			x.naPozVat = txtNaPozVat.Text.Trim();
			decimal stawka;
			// Mono's NumericUpDown keeps its old Value when one character replaced the text: the typed text is read.
			x.procVat = (int)(decimal.TryParse(numProcVat.Text, out stawka) ? Math.Min(numProcVat.Maximum, Math.Max(numProcVat.Minimum, stawka)) : numProcVat.Value);
			x.pozAktywnaSprzedaz = chkSprzedaz.Checked;
			x.pozAktywnaZakup = chkZakup.Checked;
			x.blokada = chkBlokada.Checked;
			try
			{
				// A new position goes through both calls in this order, insert first and then
				// update. A changed one goes only through EditInternal.
				if (modyfikowana == null) cntrl.DodajInt(x);
				cntrl.EditInternal(x);
			}
			catch (Exception exc)
			{
				// The dialog stays open after a failure so the user can correct the entry and
				// retry; pozycja remains null.
				if (modyfikowana != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return;
			}
			pozycja = x;
			this.Close();
		}
	}
}
