// FrmXSlMedia: the dictionary of media - contact channels (CntrlXSlMedia.PokazSlownik, Szukaj): symbol and
// description; adds, changes and deletes them through the controller (FrmXSlMediaDM); in search mode returns
// the chosen one.
using System.Data;
using System.Drawing;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Słownik mediów.</summary>
	public class FrmXSlMedia : FrmXSlownikLista<XSlMedia>
	{
		private readonly CntrlXSlMedia cntrl;
		private readonly DSXSlMedia ds = new DSXSlMedia();

		internal FrmXSlMedia(Uprawnienia upr, CntrlXSlMedia cntrl)
			: base(upr, "Słownik mediów", new Size(520, 360), "SyMedia")
		{
			this.cntrl = cntrl;
			DodajKolumne("SyMedia", "Medium", 140);
			DodajKolumne("Opis", "Opis", 330);
			Wiaz(ds, ds.XSlMedia.TableName);
		}

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override XSlMedia Wpis(DataRow r) { return XSlMedia.DataRow2XSlMedia(r); }

		protected override object Klucz(XSlMedia wpis) { return wpis.syMedia; }

		protected override XSlMedia DopiszWpis() { return cntrl.Dodaj(this); }

		protected override XSlMedia ZmienWpis(XSlMedia wpis) { return cntrl.Modyfikuj(wpis, this); }

		protected override void UsunWpis(XSlMedia wpis) { cntrl.Usun(wpis); }
	}
}
