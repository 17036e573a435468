// Dane kontrahenta z katalogu kontrahentów (symbole, NIP, nazwy, adres, e-maile) wraz z wersjami
// pisanymi wielkimi literami do wyszukiwania bez rozróżniania wielkości liter.
namespace Infra.Standardy.KatalogKth
{
	/// <summary>
	/// Kontrahent katalogu: pola tekstowe i ich odpowiedniki wielkimi literami (…Upper) do
	/// porównań przy wyszukiwaniu.
	/// </summary>
	public class Kontrahent
	{
		/// <summary>Symbol słownika.</summary>
		public string SySlow { get; set; }
		/// <summary>Symbol słownika wielkimi literami.</summary>
		public string SySlowUpper { get; set; }
		/// <summary>Symbol kontrahenta.</summary>
		public string SyKth { get; set; }
		/// <summary>Symbol kontrahenta wielkimi literami.</summary>
		public string SyKthUpper { get; set; }
		/// <summary>NIP bez kresek.</summary>
		public string NIP { get; set; }
		/// <summary>Nazwa skrócona.</summary>
		public string NazwaSkr { get; set; }
		/// <summary>Nazwa skrócona wielkimi literami.</summary>
		public string NazwaSkrUpper { get; set; }
		/// <summary>Nazwa pełna.</summary>
		public string NazwaPelna { get; set; }
		/// <summary>Nazwa pełna wielkimi literami.</summary>
		public string NazwaPelnaUpper { get; set; }
		/// <summary>Adres.</summary>
		public string Adres { get; set; }
		/// <summary>Adres wielkimi literami.</summary>
		public string AdresUpper { get; set; }
		/// <summary>Adresy e-mail.</summary>
		public string AdresyEMail { get; set; }
		/// <summary>Adresy e-mail wielkimi literami.</summary>
		public string AdresyEMailUpper { get; set; }

		/// <summary>
		/// Symbol i nazwa skrócona, do wyświetlania na listach.
		/// </summary>
		public override string ToString()
		{
			return (SyKth ?? "") + " " + (NazwaSkr ?? "");
		}
	}
}
