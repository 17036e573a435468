// FrmXSZlec: the orders of the company period (CntrlXSZlec.PokazSlownik): symbol, name, group, principal
// (cost station or contractor), opening and closing days; adds an order with its executors and materials
// (CntrlXSZlec.DodajPrzezKreator), changes and deletes it. FrmXSZlecCechyOgolne is its search form.
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Słownik zleceń.</summary>
	public class FrmXSZlec : FrmXSlownikLista<XSZlec>
	{
		protected readonly CntrlXSZlec cntrl;
		private readonly XOkresy okres;
		private readonly DSXSZlecMod ds = new DSXSZlecMod();

		internal FrmXSZlec(Uprawnienia upr, CntrlXSZlec cntrl, XOkresy okres)
			: base(upr, "Słownik zleceń", new Size(760, 420), "SyZlec")
		{
			this.cntrl = cntrl;
			this.okres = okres;
			DodajKolumne("SyZlec", "Zlecenie", 110);
			DodajKolumne("NaZlec", "Nazwa", 200);
			DodajKolumne("NaGrZlec", "Grupa", 110);
			DodajKolumne("NazwaZleceniodawcy", "Zleceniodawca", 140);
			DodajKolumne("DzOtw", "Otwarte", 80);
			DodajKolumne("DzZam", "Zamknięte", 80);
			Wiaz(ds, ds.XSZlec.TableName);
		}

		protected override void Wczytaj() { cntrl.GetData(ds, okres.okresO); }

		protected override XSZlec Wpis(DataRow r) { return XSZlec.DataRow2XSZlec(r); }

		protected override object Klucz(XSZlec wpis) { return wpis.syZlec; }

		protected override XSZlec DopiszWpis() { return cntrl.DodajPrzezKreator(this); }

		protected override XSZlec ZmienWpis(XSZlec wpis) { return cntrl.Modyfikuj(wpis, this); }

		protected override void UsunWpis(XSZlec wpis) { cntrl.Usun(wpis); }
	}

	/// <summary>Wybór zlecenia (CntrlXSZlec.Szukaj).</summary>
	public class FrmXSZlecCechyOgolne : FrmXSZlec
	{
		internal FrmXSZlecCechyOgolne(Uprawnienia upr, CntrlXSZlec cntrl, XOkresy okres)
			: base(upr, cntrl, okres)
		{
			Text = "Słownik zleceń - wybór";
		}
	}
}
