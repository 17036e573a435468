// FrmXNaszaPocztaDM: adds or changes one of our mail accounts (CntrlXNaszaPoczta.Dodaj / Modyfikuj):
// address, SMTP and POP3 servers with their ports, login, password, SSL and the default flag.
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Dopisanie / zmiana konta pocztowego.</summary>
	public class FrmXNaszaPocztaDM : FrmXPolaEdycji
	{
		private readonly TextBox adresMail, serverSMTP, portSMTP, serverPOP3, portPOP3, userLogin, userPassword;
		private readonly CheckBox polaczenieSSL, domyslny;
		/// <summary>
		/// Null when adding; when set, Zatwierdz overwrites this caller-owned account and calls
		/// Modyfikuj instead of Dopisz.
		/// </summary>
		private MailAccount modyfikowany = null;
		/// <summary>
		/// Set only after a successful save, so Dodaj and Modyfikuj return null on cancel or
		/// failure.
		/// </summary>
		private MailAccount wynik = null;

		internal FrmXNaszaPocztaDM(Uprawnienia upr, CntrlXNaszaPoczta cntrl) : base("Konto pocztowe - ")
		{
			adresMail = Pole("Adres", 100);
			serverSMTP = Pole("Serwer SMTP", 100);
			// Port fields take at most 5 characters; Zatwierdz converts them with Port.
			portSMTP = Pole("Port SMTP", 5);
			serverPOP3 = Pole("Serwer POP3", 100);
			portPOP3 = Pole("Port POP3", 5);
			userLogin = Pole("Login", 100);
			userPassword = Pole("Hasło", 100);
			// The password is masked as it is typed.
			userPassword.UseSystemPasswordChar = true;
			polaczenieSSL = Znacznik("Połączenie SSL");
			domyslny = Znacznik("Domyślne");
		}

		internal MailAccount Dodaj(IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			// New accounts start with the standard SMTP port 25 and POP3 port 110.
			portSMTP.Text = "25";
			portPOP3.Text = "110";
			ShowDialog(oknoRodzica);
			return wynik;
		}

		internal MailAccount Modyfikuj(MailAccount ent, IWin32Window oknoRodzica)
		{
			this.Text += "zmiana";
			modyfikowany = ent;
			adresMail.Text = ent.adresMail; serverSMTP.Text = ent.serverSMTP; portSMTP.Text = ent.portSMTP.ToString();
			serverPOP3.Text = ent.serverPOP3; portPOP3.Text = ent.portPOP3.ToString();
			userLogin.Text = ent.userLogin; userPassword.Text = ent.userPassword;
			// Only a value equal to true checks each box; anything else leaves it unchecked.
			polaczenieSSL.Checked = ent.polaczenieSSL == true; domyslny.Checked = ent.domyslny == true;
			ShowDialog(oknoRodzica);
			return wynik;
		}

		/// <summary>
		/// Parses the trimmed text to an int, or returns null when it is empty or not a number: "
		/// 587 " gives 587, "abc" gives null. The range is not checked.
		/// </summary>
		private static int? Port(TextBox t)
		{
			int p;
			return int.TryParse(t.Text.Trim(), out p) ? p : (int?)null;
		}

		protected override bool Zatwierdz()
		{
			// Only the address and the SMTP server are required.
			if (adresMail.Text.Trim() == "" || serverSMTP.Text.Trim() == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać adres i serwer SMTP.", this.Text, this);
				return false;
			}
			MailAccount m = modyfikowany ?? new MailAccount();
			m.adresMail = adresMail.Text.Trim(); m.serverSMTP = serverSMTP.Text.Trim(); m.portSMTP = Port(portSMTP);
			m.serverPOP3 = serverPOP3.Text.Trim(); m.portPOP3 = Port(portPOP3);
			// Unlike the other fields, the password is not trimmed, so spaces at either end are
			// kept.
			m.userLogin = userLogin.Text.Trim(); m.userPassword = userPassword.Text;
			m.polaczenieSSL = polaczenieSSL.Checked; m.domyslny = domyslny.Checked;
			try
			{
				// ZgasDomyslny is called before this account is saved and inside the same try. If
				// it throws, the failure is reported like a failed save and the account is not
				// written.
				if (m.domyslny == true) MailAccount.ZgasDomyslny();
				if (modyfikowany != null) m.Modyfikuj(); else m.Dopisz();
			}
			catch (Exception exc)
			{
				if (modyfikowany != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return false;
			}
			// Reached only when every call in the try returned without an exception.
			wynik = m;
			return true;
		}
	}
}
