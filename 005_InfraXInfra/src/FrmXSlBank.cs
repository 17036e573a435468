// FrmXSlBank: the banks dictionary window (list of banks with their towns) opened by
// CntrlXSlBank.PokazSlownik; adds, changes and deletes banks through the controller, and in
// search mode (Szukaj) returns the chosen bank.
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>
	/// Okno słownika banków.
	/// </summary>
	public class FrmXSlBank : FrmXSlownikLista<XSlBank>
	{
		private readonly CntrlXSlBank cntrl;
		private readonly DSXSlBank ds = new DSXSlBank();

		internal FrmXSlBank(Uprawnienia upr, CntrlXSlBank cntrl)
			: base(upr, "Słownik banków", new Size(760, 420), "NrBanku")
		{
			this.cntrl = cntrl;
			DodajKolumne("NrBanku", "Nr banku", 90);
			DodajKolumne("SyKraj", "Kraj", 45);
			DodajKolumne("NazwaSkr", "Nazwa skrócona", 150);
			DodajKolumne("NzBank1", "Nazwa", 220);
			DodajKolumne("KodSwift", "SWIFT", 90);
			DodajKolumne("NMiasta", "Miejscowość", 130);
			Wiaz(ds, ds.XSlBank.TableName);
		}

		protected override void Wczytaj()
		{
			cntrl.GetData(ds);
		}

		protected override XSlBank Wpis(DataRow r)
		{
			return XSlBank.DataRow2XSlBank((DSXSlBank.XSlBankRow)r);
		}

		protected override object Klucz(XSlBank wpis)
		{
			return wpis.nrBanku;
		}

		protected override XSlBank DopiszWpis()
		{
			return cntrl.Dodaj(this);
		}

		protected override XSlBank ZmienWpis(XSlBank wpis)
		{
			return cntrl.Modyfikuj(wpis, this);
		}

		protected override void UsunWpis(XSlBank wpis)
		{
			cntrl.Usun(wpis);
		}
	}
}
