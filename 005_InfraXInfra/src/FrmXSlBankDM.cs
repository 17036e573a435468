// FrmXSlBankDM: the window that adds a bank or changes one (number, country, names, account
// pattern, SWIFT code, address), opened by CntrlXSlBank.Dodaj and CntrlXSlBank.Modyfikuj.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>
	/// Okno dopisania / zmiany banku.
	/// </summary>
	public class FrmXSlBankDM : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXSlBank cntrl;
		/// <summary>
		/// xSlBank stays null until btnOk_Click saves, so Dodaj and Modyfikuj return null after
		/// cancel or failure.
		/// </summary>
		private XSlBank xSlBank = null;
		/// <summary>
		/// modyfikacja picks IntModyfikuj over IntDodaj and skips the duplicate number check.
		/// </summary>
		private bool modyfikacja = false;

		private readonly TextBox txtNrBanku = new TextBox();
		private readonly TextBox txtSyKraj = new TextBox();
		private readonly TextBox txtNazwaSkr = new TextBox();
		private readonly TextBox txtNzBank1 = new TextBox();
		private readonly TextBox txtNzBank2 = new TextBox();
		private readonly TextBox txtWzorKonta = new TextBox();
		private readonly TextBox txtKodSwift = new TextBox();
		private readonly TextBox txtKodPoczt = new TextBox();
		private readonly TextBox txtNrMiasta = new TextBox();
		private readonly TextBox txtUlica = new TextBox();
		private readonly TextBox txtNrDomu = new TextBox();
		private readonly Button btnOk = new Button();
		private readonly Button btnAnuluj = new Button();

		internal FrmXSlBankDM(Uprawnienia upr, CntrlXSlBank cntrl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.Text = "Bank - ";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			// Eleven 27-pixel rows from 10 end at 307, putting the buttons at 315 to 338 inside
			// the 345-pixel height.
			this.ClientSize = new Size(420, 345);

			int top = 10;
			Pole("Nr banku", txtNrBanku, ref top, 20);
			Pole("Kraj", txtSyKraj, ref top, 3);
			Pole("Nazwa skrócona", txtNazwaSkr, ref top, 35);
			Pole("Nazwa", txtNzBank1, ref top, 60);
			Pole("Nazwa cd.", txtNzBank2, ref top, 60);
			Pole("Wzór konta", txtWzorKonta, ref top, 40);
			Pole("Kod SWIFT", txtKodSwift, ref top, 11);
			Pole("Kod pocztowy", txtKodPoczt, ref top, 10);
			Pole("Nr miejscowości", txtNrMiasta, ref top, 6);
			Pole("Ulica", txtUlica, ref top, 60);
			Pole("Nr domu", txtNrDomu, ref top, 10);

			btnOk.Text = "&OK";
			btnOk.SetBounds(250, top + 8, 75, 23);
			btnOk.Click += new EventHandler(btnOk_Click);
			btnAnuluj.Text = "&Anuluj";
			btnAnuluj.SetBounds(335, top + 8, 75, 23);
			btnAnuluj.DialogResult = DialogResult.Cancel;
			this.Controls.Add(btnOk);
			this.Controls.Add(btnAnuluj);
			this.AcceptButton = btnOk;
			this.CancelButton = btnAnuluj;
		}

		/// <summary>
		/// Puts a label at x 10 and the box at x 125 on one row, caps the box at dlugosc characters
		/// and moves top down 27 pixels.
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

		/// <summary>Dopisanie banku; zwraca dopisany bank albo null.</summary>
		internal XSlBank Dodaj(IWin32Window oknoRodzica)
		{
			// Without a country the add starts with "PL".
			return Dodaj("PL", oknoRodzica);
		}

		/// <summary>Dopisanie banku w podanym kraju; zwraca dopisany bank albo null.</summary>
		internal XSlBank Dodaj(string syKraju, IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			// The country is only prefilled; the user may still change it.
			txtSyKraj.Text = syKraju;
			this.ShowDialog(oknoRodzica);
			return xSlBank;
		}

		/// <summary>Zmiana banku (numer banku bez zmian); zwraca zmieniony bank albo null.</summary>
		internal XSlBank Modyfikuj(XSlBank ent, IWin32Window oknoRodzica)
		{
			this.Text += "modyfikacja";
			modyfikacja = true;
			txtNrBanku.Text = ent.nrBanku;
			// The bank number is the key, so it is locked when changing.
			txtNrBanku.Enabled = false;
			txtSyKraj.Text = ent.CountryCode;
			txtNazwaSkr.Text = ent.nazwaSkr;
			txtNzBank1.Text = ent.nzBank1;
			txtNzBank2.Text = ent.nzBank2;
			txtWzorKonta.Text = ent.wzorKonta;
			txtKodSwift.Text = ent.kodSwift;
			txtKodPoczt.Text = ent.PostalCode;
			// Town number 0 shows as an empty box, and btnOk_Click saves an empty box back as 0.
			txtNrMiasta.Text = ent.nrMiasta == 0 ? "" : ent.nrMiasta.ToString();
			txtUlica.Text = ent.ulica;
			txtNrDomu.Text = ent.nrDomu;
			this.ShowDialog(oknoRodzica);
			return xSlBank;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			string nrBanku = txtNrBanku.Text.Trim();
			if (nrBanku == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać numer banku.", this.Text, this);
				return;
			}
			int nrMiasta = 0;
			// Blank means 0 with no lookup; otherwise the text must parse as an int and name an
			// existing town. Because of short-circuiting, text like "12a" never reaches
			// CzyIstnieje, yet both cases show the same message.
			if (txtNrMiasta.Text.Trim() != "" && (!int.TryParse(txtNrMiasta.Text.Trim(), out nrMiasta) || !XSlMiast.CzyIstnieje(nrMiasta)))
			{
				OknaDialogowe.AsteriskSzablon("Nie ma miejscowości o podanym numerze.", this.Text, this);
				return;
			}
			// Only an add checks for an existing number; a change cannot alter it.
			if (!modyfikacja && cntrl.CzyIstnieje(nrBanku))
			{
				OknaDialogowe.AsteriskSzablon("Bank o numerze " + nrBanku + " już istnieje.", this.Text, this);
				return;
			}
			// The bank is rebuilt from every box in both modes; country, SWIFT and postal code are
			// trimmed, names, account pattern, street and house number are kept as typed, and the
			// current login and time are stamped.
			XSlBank b = new XSlBank(nrBanku, txtSyKraj.Text.Trim(), txtNzBank1.Text, txtNzBank2.Text, txtNazwaSkr.Text, txtWzorKonta.Text,
				txtKodSwift.Text.Trim(), txtKodPoczt.Text.Trim(), nrMiasta, txtUlica.Text, txtNrDomu.Text, upr.Login, DateTime.Now);
			try
			{
				// If the controller throws, the mode's failure message is shown and the window
				// stays open with xSlBank null.
				if (modyfikacja) cntrl.IntModyfikuj(b); else cntrl.IntDodaj(b);
			}
			catch (Exception exc)
			{
				if (modyfikacja) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return;
			}
			// xSlBank is set only after the controller call succeeded.
			xSlBank = b;
			this.Close();
		}
	}
}
