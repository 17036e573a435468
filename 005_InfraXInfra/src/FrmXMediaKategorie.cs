// FrmXMediaKategorie: the dictionary of media categories (CntrlXMediaKategorie.PokazSlownik, Szukaj):
// category and description; adds, changes and deletes them through the controller (FrmXMediaKategorieDM);
// in search mode returns the chosen one.
using System.Data;
using System.Drawing;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Słownik kategorii mediów.</summary>
	public class FrmXMediaKategorie : FrmXSlownikLista<XMediaKategorie>
	{
		private readonly CntrlXMediaKategorie cntrl;
		private readonly DSXMediaKategorie ds = new DSXMediaKategorie();

		internal FrmXMediaKategorie(Uprawnienia upr, CntrlXMediaKategorie cntrl)
			: base(upr, "Kategorie mediów", new Size(520, 360), "Kategoria")
		{
			this.cntrl = cntrl;
			DodajKolumne("Kategoria", "Kategoria", 140);
			DodajKolumne("Opis", "Opis", 330);
			Wiaz(ds, ds.XMediaKategorie.TableName);
		}

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override XMediaKategorie Wpis(DataRow r) { return XMediaKategorie.DataRow2XMediaKategorie(r); }

		protected override object Klucz(XMediaKategorie wpis) { return wpis.kategoria; }

		protected override XMediaKategorie DopiszWpis() { return cntrl.Dopisz(this); }

		protected override XMediaKategorie ZmienWpis(XMediaKategorie wpis) { return cntrl.Modyfikuj(wpis, this); }

		protected override void UsunWpis(XMediaKategorie wpis) { cntrl.Usun(wpis); }
	}
}
