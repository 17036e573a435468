// Kontroler słownika członów symboli (XStruSymbSlow; brakował w częściach): z wywołania CntrlXProcSymb -
// czy w okresie jest pozycja słownika, której symbol od podanego znaku zaczyna się od fragmentu.
using System.Data;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	public class CntrlXStruSymbSlow
	{
		private readonly Uprawnienia upr;

		public CntrlXStruSymbSlow(Uprawnienia upr)
		{
			this.upr = upr;
		}

		/// <summary>Czy symbol pozycji słownika okresu od znaku odZnaku zaczyna się od fragmentu (jak CzyIstniejeFragmentXSZlec).</summary>
		public bool CzyIstniejeFragmentXStruSymbSlow(string fragment, int okresO, int odZnaku)
		{
			string wzor = (fragment + "%").PadLeft(fragment.Length + 1 + (odZnaku - 1), '_');
			return upr.DajDostepBd().PolDajInt("select count(*) from XStruSymbSlow where OkresO=@0 and Symbol like @1",
				okresO, DbType.Int16, 2, wzor, DbType.AnsiString, wzor.Length) > 0;
		}
	}
}
