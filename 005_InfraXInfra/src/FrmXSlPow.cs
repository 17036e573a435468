// FrmXSlPow: the districts (CntrlXSlPow.Szukaj): number, name and voivodeship, for choosing one; the
// controller offers no changes, so the window only shows them.
using System.Data;
using System.Drawing;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Słownik powiatów.</summary>
	public class FrmXSlPow : FrmXSlownikLista<XSlPow>
	{
		private readonly CntrlXSlPow cntrl;
		private readonly DSXSlPow ds = new DSXSlPow();

		internal FrmXSlPow(Uprawnienia upr, CntrlXSlPow cntrl)
			: base(upr, "Słownik powiatów", new Size(480, 360), "LpPow")
		{
			this.cntrl = cntrl;
			DodajKolumne("LpPow", "Nr", 50);
			DodajKolumne("NPowiat", "Powiat", 250);
			DodajKolumne("SyWoj", "Województwo", 90);
			Wiaz(ds, ds.XSlPow.TableName);
			Przyciski.BtnDopisz.Visible = Przyciski.BtnZmien.Visible = Przyciski.BtnUsun.Visible = false;
		}

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override XSlPow Wpis(DataRow r) { return XSlPow.DataRow2XSlPow(r); }

		protected override object Klucz(XSlPow wpis) { return wpis.lpPow; }

		protected override XSlPow DopiszWpis() { return null; }

		protected override XSlPow ZmienWpis(XSlPow wpis) { return null; }

		protected override void UsunWpis(XSlPow wpis) { }
	}
}
