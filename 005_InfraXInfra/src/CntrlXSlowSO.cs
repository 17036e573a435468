// Missing from the part: the controller of the organisational-structure segments dictionaries (XSlowSO)
// as CntrlRefleksja calls it (DajUchwyt, Szukaj: the choice of a segment of one dictionary in the
// company period).
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Kontroler słowników segmentów struktury organizacyjnej.</summary>
	public class CntrlXSlowSO
	{
		private readonly Uprawnienia upr;

		public CntrlXSlowSO(Uprawnienia upr) { this.upr = upr; }

		public static CntrlXSlowSO DajUchwyt(Uprawnienia upr) { return new CntrlXSlowSO(upr); }

		/// <summary>Wybór segmentu słownika sySlow; null - wybór anulowany.</summary>
		public XSlowSO Szukaj(string sySlow, IWin32Window oknoRodzica)
		{
			DataSet ds = new XSlowSO().DajWszystkoOkresO(new DataSet(), sySlow);
			using (FrmXSzukajWSlowniku frm = new FrmXSzukajWSlowniku("Segmenty struktury organizacyjnej " + sySlow, ds.Tables["XSlowSO"], "Kod", "Kod", "NazwaSkr", "Nazwa"))
			{
				DataRow r = frm.Szukaj(oknoRodzica);
				return r == null ? null : XSlowSO.DajObiekt(sySlow, CntrlXOkresy.okresFirmy.okresO, System.Convert.ToString(r["Kod"]));
			}
		}
	
		/// <summary>Pokazuje słownik segmentów (przeglądanie).</summary>
		public void PokazSlownik(string sySlow, IWin32Window oknoRodzica)
		{
			Szukaj(sySlow, oknoRodzica);
		}
	}
}
