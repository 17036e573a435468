// FrmXSlWoj: the dictionary of provinces (CntrlXSlWoj.PokazSlownik, Szukaj): symbol, GUS code and name;
// adds, changes (a changed GUS code is carried to the districts and municipalities - CntrlXSlWoj.IntModyfikuj)
// and deletes them (FrmXSlWojDM); in search mode returns the chosen province.
using System.Data;
using System.Drawing;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Słownik województw.</summary>
	public class FrmXSlWoj : FrmXSlownikLista<XSlWoj>
	{
		private readonly CntrlXSlWoj cntrl;
		private readonly DSXSlWoj ds = new DSXSlWoj();

		internal FrmXSlWoj(Uprawnienia upr, CntrlXSlWoj cntrl)
			: base(upr, "Słownik województw", new Size(500, 380), "SyWoj")
		{
			this.cntrl = cntrl;
			DodajKolumne("SyWoj", "Symbol", 70);
			DodajKolumne("KodGus", "Kod GUS", 70);
			DodajKolumne("NWojew", "Województwo", 300);
			Wiaz(ds, ds.XSlWoj.TableName);
		}

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override XSlWoj Wpis(DataRow r) { return XSlWoj.DataRow2XSlWoj(r); }

		protected override object Klucz(XSlWoj wpis) { return wpis.syWoj; }

		protected override XSlWoj DopiszWpis() { return cntrl.Dodaj(this); }

		protected override XSlWoj ZmienWpis(XSlWoj wpis) { return cntrl.Modyfikuj(wpis, this); }

		protected override void UsunWpis(XSlWoj wpis) { cntrl.Usun(wpis); }
	}
}
