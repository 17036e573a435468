// Shared settings of the KP dictionaries' edit controls: the characters a dictionary symbol (a key such as
// KPSlKlZal.KodKlucza) may hold; the edit windows turn the symbol to upper case when it is left.
namespace Infra.XInfra.XKP.Pomocnicze
{
	public static class InfraControlsAutomation
	{
		/// <summary>Znaki symbolu słownika: litery, cyfry i podkreślenie.</summary>
		public const string SymbolValidText = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789_";
	}
}
