// FrmXInfoInstal: the kinds of additional information installed for one table (CntrlXInfoInstal.
// PokazSlownik, Szukaj): symbol, name, group and description; the controller offers no changes, so the
// window only shows them and, in search mode, returns the chosen one.
using System.Data;
using System.Drawing;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Rodzaje informacji dodatkowych.</summary>
	public class FrmXInfoInstal : FrmXSlownikLista<XInfoInstal>
	{
		private readonly CntrlXInfoInstal cntrl;
		private readonly DSXInfoInstal ds = new DSXInfoInstal();

		internal FrmXInfoInstal(Uprawnienia upr, CntrlXInfoInstal cntrl)
			: base(upr, "Informacje dodatkowe", new Size(560, 360), "SyInfo")
		{
			this.cntrl = cntrl;
			DodajKolumne("SyInfo", "Symbol", 90);
			DodajKolumne("NaInfo", "Nazwa", 180);
			DodajKolumne("GrupaInfo", "Grupa", 90);
			DodajKolumne("Opis", "Opis", 160);
			Wiaz(ds, ds.XInfoInstal.TableName);
		}

		/// <summary>Przegląd: rodzaje informacji tylko do odczytu.</summary>
		internal void Przegladanie()
		{
			Przyciski.BtnDopisz.Visible = Przyciski.BtnZmien.Visible = Przyciski.BtnUsun.Visible = false;
		}

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override XInfoInstal Wpis(DataRow r) { return XInfoInstal.DataRow2XInfoInstal(r); }

		protected override object Klucz(XInfoInstal wpis) { return wpis.syInfo; }

		protected override XInfoInstal DopiszWpis() { return null; }

		protected override XInfoInstal ZmienWpis(XInfoInstal wpis) { return null; }

		protected override void UsunWpis(XInfoInstal wpis) { }
	}
}
