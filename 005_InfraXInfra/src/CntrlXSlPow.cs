// CntrlXSlPow: the dictionary of districts (XSlPow) for choosing one (FrmXSlPow), as the town edit window
// FrmXSlMiastDM does beside the voivodeship and commune controllers. Missing from the first commit; written
// from its caller.
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Słownik powiatów.</summary>
	public class CntrlXSlPow
	{
		private readonly Uprawnienia upr;

		public CntrlXSlPow(Uprawnienia upr)
		{
			this.upr = upr;
		}

		/// <summary>Pokazuje powiaty do wyboru; zwraca wybrany albo null.</summary>
		public XSlPow Szukaj(IWin32Window oknoRodzica)
		{
			return new FrmXSlPow(upr, this).Szukaj(oknoRodzica);
		}

		internal void GetData(DSXSlPow ds)
		{
			ds.XSlPow.Clear();
			XSlPow.DajWszystko(ds);
		}
	}
}
