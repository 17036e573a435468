// FrmXJeMiary: the units of measure dictionary window opened by CntrlXJeMiary.PokazSlownik and
// PokazSlownikCzynsze; adds, changes and deletes units through the controller, and in search mode
// (CntrlXJeMiary.Szukaj) returns the chosen unit.
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Okno słownika jednostek miary.</summary>
	public class FrmXJeMiary : FrmXSlownikLista<XJeMiary>
	{
		private readonly CntrlXJeMiary cntrl;
		private readonly DSXJeMiary ds = new DSXJeMiary();

		internal FrmXJeMiary(Uprawnienia upr, CntrlXJeMiary cntrl)
			: base(upr, "Słownik jednostek miary", new Size(560, 380), "SyJedn")
		{
			this.cntrl = cntrl;
			DodajKolumne("SyJedn", "Symbol", 90);
			DodajKolumne("NaJedn", "Nazwa", 250);
			DodajKolumne("SyJmGUS", "Jednostka GUS", 100);
			DodajKolumne(new DataGridViewCheckBoxColumn(), "MasaNetto", "Masa netto", 80);
			Wiaz(ds, ds.XJeMiary.TableName);
		}

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override XJeMiary Wpis(DataRow r) { return XJeMiary.DataRow2XJeMiary(r); }

		protected override object Klucz(XJeMiary wpis) { return wpis.syJedn; }

		protected override XJeMiary DopiszWpis() { return cntrl.Dodaj(this); }

		protected override XJeMiary ZmienWpis(XJeMiary wpis) { return cntrl.Modyfikuj(wpis, this); }

		protected override void UsunWpis(XJeMiary wpis) { cntrl.Usun(wpis); }
	}
}
