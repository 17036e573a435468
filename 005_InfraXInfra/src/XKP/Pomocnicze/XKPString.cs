// Text helpers of the KP dictionaries.
namespace Infra.XInfra.XKP.Pomocnicze
{
	/// <summary>
	/// Operacje na tekstach KP.
	/// </summary>
	public static class XKPString
	{
		/// <summary>Tekst z pierwszą literą wielką, reszta bez zmian; null i "" bez zmian.</summary>
		public static string ToUpperFirst(string tekst)
		{
			if (string.IsNullOrEmpty(tekst)) return tekst;
			return char.ToUpper(tekst[0]) + tekst.Substring(1);
		}
	}
}
