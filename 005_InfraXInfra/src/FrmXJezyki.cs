// FrmXJezyki: the dictionary of languages (CntrlXJezyki.Szukaj): symbol and name; adds, changes and
// deletes them through the controller (FrmXJezykiDM); in search mode returns the chosen one.
using System.Data;
using System.Drawing;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Słownik języków.</summary>
	public class FrmXJezyki : FrmXSlownikLista<XJezyki>
	{
		private readonly CntrlXJezyki cntrl;
		private readonly DSXJezyki ds = new DSXJezyki();

		internal FrmXJezyki(Uprawnienia upr, CntrlXJezyki cntrl)
			: base(upr, "Słownik języków", new Size(420, 320), "SyJezyka")
		{
			this.cntrl = cntrl;
			DodajKolumne("SyJezyka", "Symbol", 80);
			DodajKolumne("Nazwa", "Nazwa", 280);
			Wiaz(ds, ds.XJezyki.TableName);
		}

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override XJezyki Wpis(DataRow r) { return XJezyki.DataRow2XJezyki(r); }

		protected override object Klucz(XJezyki wpis) { return wpis.syJezyka; }

		protected override XJezyki DopiszWpis() { return cntrl.Dodaj(this); }

		protected override XJezyki ZmienWpis(XJezyki wpis) { return cntrl.Modyfikuj(wpis, this); }

		protected override void UsunWpis(XJezyki wpis) { cntrl.Usun(wpis); }
	}
}
