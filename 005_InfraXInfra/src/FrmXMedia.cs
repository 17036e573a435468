// FrmXMedia: the media (contacts) of one subject of a dictionary, shown by CntrlXMedia as a tab of the
// subject's window (it follows the subject's binding source): group, content, person; adds, changes and
// deletes them through the controller (FrmXMediaDM).
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Media (kontakty) obiektu.</summary>
	public class FrmXMedia : FrmXSlownikLista<XMedia>
	{
		private readonly CntrlXMedia cntrl;
		private readonly Form topForm;
		private readonly DSXMedia ds = new DSXMedia();

		public FrmXMedia(Uprawnienia upr, CntrlXMedia cntrl, Form topForm)
			: base(upr, "Kontakty", new Size(760, 360), "IdMedia")
		{
			this.cntrl = cntrl;
			this.topForm = topForm;
			DodajKolumne("GrMedia", "Grupa", 90);
			DodajKolumne("NaMedia", "Nazwa", 120);
			DodajKolumne("Zawartosc", "Zawartość", 180);
			DodajKolumne("Nazwisko", "Nazwisko", 100);
			DodajKolumne("Imie", "Imię", 80);
			DodajKolumne("Stanowisko", "Stanowisko", 100);
			DodajKolumne(new DataGridViewCheckBoxColumn(), "Poufny", "Poufny", 50);
			Wiaz(ds, ds.XMedia.TableName);
		}

		/// <summary>Okno nie ma wiersza filtru: nie ma czego odznaczać przy zmianie zakładki.</summary>
		public void UncheckFilter() { }

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override XMedia Wpis(DataRow r) { return XMedia.DataRow2XMedia(r); }

		protected override object Klucz(XMedia wpis) { return wpis.idMedia; }

		protected override XMedia DopiszWpis() { return cntrl.Dopisz(topForm ?? (IWin32Window)this); }

		protected override XMedia ZmienWpis(XMedia wpis) { return cntrl.Modyfikuj(wpis, topForm ?? (IWin32Window)this); }

		protected override void UsunWpis(XMedia wpis) { cntrl.UsunInt(wpis); }
	}
}
