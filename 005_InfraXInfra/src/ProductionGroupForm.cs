// ProductionGroupForm: the production order groups dictionary window of the current period, opened
// by ProductionOrderGroupController.PokazSlownik; adds, changes and deletes groups through the
// controller, and in search mode (Szukaj) returns the chosen group.
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>
	/// Okno słownika grup zleceń produkcyjnych.
	/// </summary>
	public class ProductionGroupForm : FrmXSlownikLista<ProductionOrderGroup>
	{
		private readonly ProductionOrderGroupController cntrl;
		private readonly XOkresy okres;
		private readonly ProductionOrderGroupDataSet ds = new ProductionOrderGroupDataSet();

		internal ProductionGroupForm(Uprawnienia upr, ProductionOrderGroupController cntrl, XOkresy okres)
			: base(upr, "Słownik grup zleceń produkcyjnych", new Size(640, 400), "SyGrZlec")
		{
			this.cntrl = cntrl;
			this.okres = okres;
			DodajKolumne("SyGrZlec", "Symbol", 90);
			DodajKolumne("NaGrZlec", "Nazwa", 220);
			DodajKolumne("Opis", "Opis", 220);
			DodajKolumne(new DataGridViewCheckBoxColumn(), "Aktywna", "Aktywna", 60);
			Wiaz(ds, ds.XSZlecGrupy.TableName);
		}

		protected override void Wczytaj()
		{
			cntrl.GetData(ds, okres.okresO);
		}

		protected override ProductionOrderGroup Wpis(DataRow r)
		{
			return ProductionOrderGroup.DataRow2XSZlecGrupy((ProductionOrderGroupDataSet.XSZlecGrupyRow)r);
		}

		protected override object Klucz(ProductionOrderGroup wpis)
		{
			return wpis.syGrZlec;
		}

		protected override ProductionOrderGroup DopiszWpis()
		{
			return cntrl.Dodaj(this);
		}

		protected override ProductionOrderGroup ZmienWpis(ProductionOrderGroup wpis)
		{
			return cntrl.Update(wpis, this);
		}

		protected override void UsunWpis(ProductionOrderGroup wpis)
		{
			cntrl.Usun(wpis);
		}
	}
}
