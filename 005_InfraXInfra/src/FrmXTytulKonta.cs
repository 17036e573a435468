// FrmXTytulKonta: the dictionary of bank-account titles (CntrlXTytulKonta.PokazSlownik, Search): symbol and
// description; adds, changes and deletes them through the controller (FrmXTytulKontaDM); in search mode
// returns the chosen title.
using System.Data;
using System.Drawing;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Słownik tytułów kont.</summary>
	public class FrmXTytulKonta : FrmXSlownikLista<XTytulKonta>
	{
		private readonly CntrlXTytulKonta cntrl;
		private readonly DSXTytulKonta ds = new DSXTytulKonta();

		internal FrmXTytulKonta(Uprawnienia upr, CntrlXTytulKonta cntrl)
			: base(upr, "Słownik tytułów kont", new Size(520, 360), "KodTytuluKonta")
		{
			this.cntrl = cntrl;
			DodajKolumne("KodTytuluKonta", "Tytuł", 140);
			DodajKolumne("Opis", "Opis", 330);
			Wiaz(ds, ds.XTytulKonta.TableName);
		}

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override XTytulKonta Wpis(DataRow r) { return XTytulKonta.DataRow2XTytulKonta(r); }

		protected override object Klucz(XTytulKonta wpis) { return wpis.syTytulu; }

		protected override XTytulKonta DopiszWpis() { return cntrl.Dodaj(this); }

		protected override XTytulKonta ZmienWpis(XTytulKonta wpis) { return cntrl.Update(wpis, this); }

		protected override void UsunWpis(XTytulKonta wpis) { cntrl.Usun(wpis); }
	}
}
