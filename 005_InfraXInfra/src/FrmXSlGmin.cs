// FrmXSlGmin: the municipalities dictionary window (list of municipalities with their counties)
// opened by CntrlXSlGmin.PokazSlownik; adds, changes and deletes municipalities through the
// controller, and in search mode (Szukaj) returns the chosen municipality.
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>
	/// Okno słownika gmin.
	/// </summary>
	public class FrmXSlGmin : FrmXSlownikLista<XSlGmin>
	{
		private readonly CntrlXSlGmin cntrl;
		private readonly DSXSlGmin ds = new DSXSlGmin();

		internal FrmXSlGmin(Uprawnienia upr, CntrlXSlGmin cntrl)
			: base(upr, "Słownik gmin", new Size(760, 420), "LpGmina")
		{
			this.cntrl = cntrl;
			DodajKolumne("LpGmina", "Nr", 60);
			DodajKolumne("NGmina", "Gmina", 220);
			DodajKolumne("KodGus", "Kod GUS", 90);
			DodajKolumne("Status", "Status", 60);
			DodajKolumne("NPowiat", "Powiat", 200);
			Wiaz(ds, ds.XSlGmin.TableName);
		}

		protected override void Wczytaj()
		{
			cntrl.GetData(ds);
		}

		protected override XSlGmin Wpis(DataRow r)
		{
			return XSlGmin.DataRow2XSlGmin((DSXSlGmin.XSlGminRow)r);
		}

		protected override object Klucz(XSlGmin wpis)
		{
			return (short)wpis.lpGmina;
		}

		protected override XSlGmin DopiszWpis()
		{
			return cntrl.Dodaj(this);
		}

		protected override XSlGmin ZmienWpis(XSlGmin wpis)
		{
			return cntrl.Modyfikuj(wpis, this);
		}

		protected override void UsunWpis(XSlGmin wpis)
		{
			cntrl.Usun(wpis);
		}
	}
}
