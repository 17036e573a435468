// DictionaryForm: the cost centres dictionary window of the company period (CostCenterController.
// PokazSlownik), titled with the dictionary's name in the operator's language; adds, changes and
// deletes cost centres (XMPK) through the controller.
using System.Data;
using System.Drawing;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Okno słownika miejsc powstawania kosztów.</summary>
	public class DictionaryForm : FrmXSlownikLista<XMPK>
	{
		private readonly CostCenterController cntrl;
		private readonly XOkresy okres;
		private readonly CostCenterDataSet ds = new CostCenterDataSet();

		internal DictionaryForm(Uprawnienia upr, CostCenterController cntrl, XOkresy okres, XNagObEw naglowek)
			: base(upr, naglowek != null ? cntrl.GetLocalizedName("PL") : "Słownik miejsc powstawania kosztów", new Size(640, 400), "SyMPK")
		{
			this.cntrl = cntrl;
			this.okres = okres;
			DodajKolumne("SyMPK", "Symbol", 90);
			DodajKolumne("NaMPKSkr", "Nazwa skrócona", 180);
			DodajKolumne("NaMPKPelna", "Nazwa pełna", 300);
			Wiaz(ds, ds.XMPK.TableName);
		}

		protected override void Wczytaj() { cntrl.FillDataSet(ds, okres.okresO); }

		protected override XMPK Wpis(DataRow r) { return XMPK.DataRow2XMPK(r); }

		protected override object Klucz(XMPK wpis) { return wpis.syMPK; }

		protected override XMPK DopiszWpis() { return cntrl.Dodaj(this); }

		protected override XMPK ZmienWpis(XMPK wpis) { return cntrl.Edit(wpis, this); }

		protected override void UsunWpis(XMPK wpis) { cntrl.Usun(wpis); }
	}
}
