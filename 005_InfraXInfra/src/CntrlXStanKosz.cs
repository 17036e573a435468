// Missing from the part: the controller of the cost positions dictionary (XStanKosz) as its callers use
// it (CntrlRefleksja and the KP account window: Szukaj - the choice of a cost position of the company
// period; CntrlXProcSymb: CzyIstniejeFragmentXStanKosz - whether a cost position symbol holds the
// given fragment from the given character).
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Kontroler słownika stanowisk kosztów.</summary>
	public class CntrlXStanKosz
	{
		private readonly Uprawnienia upr;

		public CntrlXStanKosz(Uprawnienia upr) { this.upr = upr; }

		/// <summary>Wybór stanowiska kosztów bieżącego okresu firmy; null - wybór anulowany.</summary>
		public XStanKosz Szukaj(IWin32Window oknoRodzica)
		{
			DataSet ds = XStanKosz.DajWszystkoDlaOkresu(new DataSet(), CntrlXOkresy.okresFirmy.okresO);
			ds.Tables["XStanKosz"].DefaultView.Sort = "SyStan";
			using (FrmXSzukajWSlowniku frm = new FrmXSzukajWSlowniku("Stanowiska kosztów", ds.Tables["XStanKosz"], "SyStan", "Symbol", "NaStan", "Nazwa"))
			{
				DataRow r = frm.Szukaj(oknoRodzica);
				return r == null ? null : XStanKosz.DataRow2XStanKosz(r);
			}
		}

		/// <summary>Czy w okresie jest stanowisko kosztów, którego symbol od znaku odZnaku (liczonego od 1) zaczyna się fragmentem.</summary>
		public bool CzyIstniejeFragmentXStanKosz(string fragment, int okresO, int odZnaku)
		{
			DataSet ds = XStanKosz.DajWszystkoDlaOkresu(new DataSet(), okresO);
			foreach (DataRow r in ds.Tables["XStanKosz"].Rows)
			{
				string sy = Convert.ToString(r["SyStan"]);
				if (odZnaku >= 1 && sy.Length >= odZnaku - 1 + (fragment ?? "").Length && sy.Substring(odZnaku - 1, (fragment ?? "").Length) == fragment)
					return true;
			}
			return false;
		}
	
		/// <summary>Pokazuje słownik stanowisk kosztów bieżącego okresu (przeglądanie).</summary>
		public void PokazSlownik(IWin32Window oknoRodzica)
		{
			Szukaj(oknoRodzica);
		}
	}
}
