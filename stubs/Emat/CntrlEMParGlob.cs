// Stand-in for the global parameters controller of the materials module NEM (Infra.NEM.CntrlEMParGlob in Emat.dll,
// an outside module not in the project), which CntrlRefleksja.EMATEMParGlobDajParametrRokStruSym loads for the order
// symbol's structure year ("..." in the order window, CntrlXSZlec.PobierzSymbol). The module's parameters are not
// here: the year is not set (null), and the caller takes the current year and says so. Called members only.
using Infra.Bezpieczenstwo;

namespace Infra.NEM
{
	/// <summary>Parametry globalne modułu NEM (zastępca).</summary>
	public class CntrlEMParGlob
	{
		public static CntrlEMParGlob DajUchwyt(Uprawnienia upr)
		{
			return new CntrlEMParGlob();
		}

		/// <summary>Rok struktury symbolu w okresie; parametru nie ma - null.</summary>
		public int? DajParametrRokStruSym(int okresO)
		{
			return null;
		}
	}
}
