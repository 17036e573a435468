/*
 * Opens the FrmXPKDDzialy form, either to browse it or to pick one XPKDDzialy, handing it upr and
 * this controller. The internal GetData and GetPeriodModules both use the modul fixed at
 * construction.
 */
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using ObInfDOK;
namespace Infra.XInfra
{
	public class DepartmentController
	{
		private Uprawnienia upr = null;
		private string modul = "";
		/// <summary>
		/// Creates the controller for the PKD divisions dictionary.
		/// </summary>
		public DepartmentController(Uprawnienia upr, string modul)
		{
			this.upr = upr;
			this.modul = modul;
		}
		public static DepartmentController GetHandle(Uprawnienia upr, string modul)
		{
			return new DepartmentController(upr, modul);
		}
		public void PokazSlownik(bool modal, IWin32Window oknoRodzica)
		{
			FrmXPKDDzialy tmp = new FrmXPKDDzialy(upr, this);
			tmp.Przegladaj();
			// A modal call blocks until the form closes; otherwise this method returns at once.
			if (modal)
				tmp.ShowDialog(oknoRodzica);
			else
				tmp.Show(oknoRodzica);
		}
		public XPKDDzialy Search(IWin32Window oknoRodzica)
		{
			FrmXPKDDzialy tmp = new FrmXPKDDzialy(upr, this);
			return tmp.Szukaj(oknoRodzica);
		}
		internal DSXPKDDzialy GetData(DSXPKDDzialy ds)
		{
			// Emptying the table first means the returned dataset holds only the rows loaded by
			// this call.
			ds.XPKDDzialy.Clear();
			XPKDDzialy.DajWszystkoRok(ds, modul);
			return ds;
		}
		internal XOkresyModuly GetPeriodModules()
		{
			// Reads the period from shared static state in CntrlXOkresy, not from this controller.
			return XOkresyModuly.DajOkres(
		 CntrlXOkresy.okresFirmy.okresO, modul);
		}
	}
}
