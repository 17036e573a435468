// Missing from the part: the controller of the tax offices dictionary (XSlUS) as CntrlRefleksja calls it
// (DajUchwyt, Szukaj: the choice of a tax office from the dictionary).
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Kontroler słownika urzędów skarbowych.</summary>
	public class CntrlXSlUS
	{
		private readonly Uprawnienia upr;

		public CntrlXSlUS(Uprawnienia upr) { this.upr = upr; }

		public static CntrlXSlUS DajUchwyt(Uprawnienia upr) { return new CntrlXSlUS(upr); }

		/// <summary>Wybór urzędu skarbowego; null - wybór anulowany.</summary>
		public XSlUS Szukaj(IWin32Window oknoRodzica)
		{
			DataSet ds = XSlUS.DajWszystko(new DataSet(), "XSlUS");
			ds.Tables["XSlUS"].DefaultView.Sort = "NrUS";
			using (FrmXSzukajWSlowniku frm = new FrmXSzukajWSlowniku("Urzędy skarbowe", ds.Tables["XSlUS"], "NrUS", "Numer", "NzUS1", "Nazwa"))
			{
				DataRow r = frm.Szukaj(oknoRodzica);
				return r == null ? null : XSlUS.DataRow2XSlUS(r);
			}
		}
	
		/// <summary>Pokazuje słownik urzędów skarbowych (przeglądanie).</summary>
		public void PokazSlownik(bool modal, IWin32Window oknoRodzica)
		{
			Szukaj(oknoRodzica);
		}
	}
}
