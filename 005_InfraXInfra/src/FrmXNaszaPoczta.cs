// FrmXNaszaPoczta: the dictionary of our mail accounts (job "Słownik naszych kont pocztowych",
// CntrlXNaszaPoczta.PokazSlownik): address, SMTP and POP3 servers, login, SSL and the default account; adds
// and changes them through the controller (FrmXNaszaPocztaDM) and deletes an account.
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Słownik naszych kont pocztowych.</summary>
	public class FrmXNaszaPoczta : FrmXSlownikLista<MailAccount>
	{
		private readonly CntrlXNaszaPoczta cntrl;
		private readonly DSXNaszaPoczta ds = new DSXNaszaPoczta();

		internal FrmXNaszaPoczta(Uprawnienia upr, CntrlXNaszaPoczta cntrl)
			: base(upr, "Słownik naszych kont pocztowych", new Size(760, 360), "IdPoczty")
		{
			this.cntrl = cntrl;
			DodajKolumne("AdresMail", "Adres", 180);
			DodajKolumne("ServerSMTP", "Serwer SMTP", 140);
			DodajKolumne("PortSMTP", "Port", 50);
			DodajKolumne("ServerPOP3", "Serwer POP3", 140);
			DodajKolumne("UserLogin", "Login", 100);
			DodajKolumne(new DataGridViewCheckBoxColumn(), "PolaczenieSSL", "SSL", 40);
			DodajKolumne(new DataGridViewCheckBoxColumn(), "Domyslny", "Domyślne", 60);
			Wiaz(ds, ds.XNaszaPoczta.TableName);
		}

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override MailAccount Wpis(DataRow r) { return MailAccount.DataRow2XNaszaPoczta(r); }

		protected override object Klucz(MailAccount wpis) { return wpis.idPoczty; }

		protected override MailAccount DopiszWpis() { return cntrl.Dodaj(this); }

		protected override MailAccount ZmienWpis(MailAccount wpis) { return cntrl.Modyfikuj(wpis, this); }

		protected override void UsunWpis(MailAccount wpis) { wpis.Usun(); }
	}
}
