// FrmXGrNotatek: the note groups dictionary window opened by CntrlXGrNotatek.PokazSlownik; adds,
// changes and deletes groups through the controller, and in search mode (Szukaj, CntrlXGrNotatek.Search)
// returns the chosen group.
using System.Data;
using System.Drawing;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Okno słownika grup notatek.</summary>
	public class FrmXGrNotatek : FrmXSlownikLista<XGrNotatek>
	{
		private readonly CntrlXGrNotatek cntrl;
		private readonly DSXGrNotatek ds = new DSXGrNotatek();

		internal FrmXGrNotatek(Uprawnienia upr, CntrlXGrNotatek cntrl)
			: base(upr, "Grupy notatek", new Size(520, 380), "GrNotatek")
		{
			this.cntrl = cntrl;
			DodajKolumne("GrNotatek", "Symbol", 120);
			DodajKolumne("NaGrNotatek", "Nazwa", 320);
			Wiaz(ds, ds.XGrNotatek.TableName);
		}

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override XGrNotatek Wpis(DataRow r) { return XGrNotatek.DataRow2XGrNotatek(r); }

		protected override object Klucz(XGrNotatek wpis) { return wpis.grNotatek; }

		protected override XGrNotatek DopiszWpis() { return cntrl.Dopisz(this); }

		protected override XGrNotatek ZmienWpis(XGrNotatek wpis) { return cntrl.UpdateWithDialog(wpis, this); }

		protected override void UsunWpis(XGrNotatek wpis) { cntrl.Usun(wpis); }
	}
}
