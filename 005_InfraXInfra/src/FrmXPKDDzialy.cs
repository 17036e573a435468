// FrmXPKDDzialy: the PKD sections of the year of the module's period (DepartmentController.PokazSlownik,
// Search): number and name; the controller offers no changes, so the window only shows them and, in search
// mode, returns the chosen one.
using System.Data;
using System.Drawing;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Działy PKD.</summary>
	public class FrmXPKDDzialy : FrmXSlownikLista<XPKDDzialy>
	{
		private readonly DepartmentController cntrl;
		private readonly DSXPKDDzialy ds = new DSXPKDDzialy();

		internal FrmXPKDDzialy(Uprawnienia upr, DepartmentController cntrl)
			: base(upr, "Działy PKD", new Size(520, 360), "SyPKDDzial")
		{
			this.cntrl = cntrl;
			DodajKolumne("Rok", "Rok", 50);
			DodajKolumne("SyPKDDzial", "Dział", 50);
			DodajKolumne("NaPKDDzial", "Nazwa", 360);
			Wiaz(ds, ds.XPKDDzialy.TableName);
		}

		/// <summary>Przegląd: działy tylko do odczytu.</summary>
		internal void Przegladaj()
		{
			Przyciski.BtnDopisz.Visible = Przyciski.BtnZmien.Visible = Przyciski.BtnUsun.Visible = false;
		}

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override XPKDDzialy Wpis(DataRow r) { return XPKDDzialy.DataRow2XPKDDzialy(r); }

		protected override object Klucz(XPKDDzialy wpis) { return wpis.syPKDDzial; }

		protected override XPKDDzialy DopiszWpis() { return null; }

		protected override XPKDDzialy ZmienWpis(XPKDDzialy wpis) { return null; }

		protected override void UsunWpis(XPKDDzialy wpis) { }
	}
}
