// Parametry zapytań DostepBd (trójki wartość, typ, rozmiar) składane z części - wspólne dla klas dziedzinowych.
using System.Collections.Generic;

namespace Infra.Bazy
{
	public static class ParametryZapytania
	{
		/// <summary>Łączy trójki parametrów w jedną tablicę dla DostepBd.</summary>
		public static object[] Razem(params object[][] czesci)
		{
			List<object> w = new List<object>();
			foreach (object[] c in czesci) w.AddRange(c);
			return w.ToArray();
		}
	}
}
