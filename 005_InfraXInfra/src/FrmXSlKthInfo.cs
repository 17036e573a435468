// FrmXSlKthInfo: the additional information of one contractor, shown by CntrlXSlKthInfo as a tab of the
// contractor's window (it follows the contractor's binding source): kind, two values, group and
// description; adds, changes and deletes them through the controller (FrmXSlKthInfoDM).
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Informacje dodatkowe kontrahenta.</summary>
	internal class FrmXSlKthInfo : FrmXSlownikLista<XSlKthInfo>
	{
		private readonly CntrlXSlKthInfo cntrl;
		private readonly Form topForm;
		private readonly DSXSlKthInfo ds = new DSXSlKthInfo();

		internal FrmXSlKthInfo(Uprawnienia upr, CntrlXSlKthInfo cntrl, Form topForm)
			: base(upr, "Informacje dodatkowe", new Size(700, 360), "SyInfo")
		{
			this.cntrl = cntrl;
			this.topForm = topForm;
			DodajKolumne("SyInfo", "Symbol", 80);
			DodajKolumne("NaInfo", "Nazwa", 160);
			DodajKolumne("Info1War", "Wartość", 160);
			DodajKolumne("Info2War", "Wartość 2", 120);
			DodajKolumne("Opis", "Opis", 140);
			Wiaz(ds, ds.XSlKthInfo.TableName);
		}

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override XSlKthInfo Wpis(DataRow r) { return XSlKthInfo.DataRow2XSlKthInfo(r); }

		protected override object Klucz(XSlKthInfo wpis) { return wpis.syInfo; }

		protected override XSlKthInfo DopiszWpis() { return cntrl.Dopisz(topForm ?? (IWin32Window)this); }

		protected override XSlKthInfo ZmienWpis(XSlKthInfo wpis) { return cntrl.Modify(wpis, topForm ?? (IWin32Window)this); }

		protected override void UsunWpis(XSlKthInfo wpis) { cntrl.UsunInt(wpis); }
	}
}
