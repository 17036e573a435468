// Interfejs klasy dziedzinowej (obiektu słownika/tabeli), przez który kontrolki słownikowe
// i refleksja pobierają obiekt po kluczu, sprawdzają klucz i czytają jego opis.
namespace Infra.Standardy
{
	/// <summary>
	/// Klasa dziedzinowa: obiekt wiersza tabeli lub słownika, dostępny polimorficznie po kluczu
	/// tekstowym.
	/// </summary>
	public interface IKlasaDziedzinowa
	{
		/// <summary>
		/// Zwraca obiekt o podanym kluczu albo null, gdy go nie ma.
		/// </summary>
		IKlasaDziedzinowa I_PobierzObiekt(string klucz);

		/// <summary>
		/// Sprawdza, czy podany klucz wskazuje istniejący obiekt.
		/// </summary>
		bool I_SprawdzPoprawnosc(string klucz);

		/// <summary>
		/// Zwraca opis (nazwę) obiektu o podanym kluczu.
		/// </summary>
		string I_PobierzOpis(string klucz);

		/// <summary>
		/// Zwraca klucz tego obiektu.
		/// </summary>
		string I_DajKlucz();
	}
}
