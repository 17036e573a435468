// FrmXPanstwa: the countries dictionary window opened by CntrlXPanstwa.PokazSlownik; adds, changes
// and deletes countries through the controller, and in search mode (Szukaj) returns the chosen
// country.
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>
	/// Okno słownika państw.
	/// </summary>
	public class FrmXPanstwa : FrmXSlownikLista<XPanstwa>
	{
		private readonly CntrlXPanstwa cntrl;
		private readonly DSXPanstwa ds = new DSXPanstwa();

		internal FrmXPanstwa(Uprawnienia upr, CntrlXPanstwa cntrl)
			: base(upr, "Słownik państw", new Size(760, 420), "SyKraj")
		{
			this.cntrl = cntrl;
			DodajKolumne("SyKraj", "Symbol", 60);
			DodajKolumne("NaPL", "Nazwa polska", 200);
			DodajKolumne("NaAng", "Nazwa angielska", 200);
			DodajKolumne("Kontynent", "Kontynent", 70);
			DodajKolumne("SyWaluty", "Waluta", 60);
			DodajKolumne("ISO", "ISO", 50);
			Wiaz(ds, ds.XPanstwa.TableName);
		}

		protected override void Wczytaj()
		{
			cntrl.GetData(ds);
		}

		protected override XPanstwa Wpis(DataRow r)
		{
			return XPanstwa.DataRow2XPanstwa((DSXPanstwa.XPanstwaRow)r);
		}

		protected override object Klucz(XPanstwa wpis)
		{
			return wpis.syKraj;
		}

		protected override XPanstwa DopiszWpis()
		{
			return cntrl.Dodaj(this);
		}

		protected override XPanstwa ZmienWpis(XPanstwa wpis)
		{
			return cntrl.Modify(wpis, this);
		}

		protected override void UsunWpis(XPanstwa wpis)
		{
			cntrl.Usun(wpis);
		}
	}
}
