// Rodzaj nadawania kodów pozycji słownika różnych (KPSlowniki.TypKoduDostepu); znaki kolumny daje
// EnumRozszerzenia.DajKod. Brakował w częściach.
namespace Infra.KP.Slowniki.KPSlRozne.Model
{
	/// <summary>Sposób nadawania kodu pozycji słownika.</summary>
	public enum TypKoduDostepuEnum
	{
		/// <summary>Kod wpisuje użytkownik ('K').</summary>
		KodUzytkownika,
		/// <summary>Kod nadawany automatycznie kolejnym numerem ('N').</summary>
		NumerAutomatyczny
	}
}
