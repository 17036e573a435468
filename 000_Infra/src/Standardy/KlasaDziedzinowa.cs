// Bazowa klasa dziedzinowa: wspólne połączenie z bazą (SetBaza) i domyślne metody
// IKlasaDziedzinowa, które klasy pochodne nadpisują.
using Infra.Bazy;

namespace Infra.Standardy
{
	/// <summary>
	/// Baza klas dziedzinowych. Połączenie z bazą jest statyczne i wspólne dla wszystkich klas
	/// pochodnych, które nie mają własnego; ustawia je start programu (SetBaza).
	/// </summary>
	public abstract class KlasaDziedzinowa : IKlasaDziedzinowa
	{
		/// <summary>
		/// Wspólne połączenie z bazą danych.
		/// </summary>
		protected static DostepBd baza = null;

		/// <summary>
		/// Ustawia wspólne połączenie z bazą danych.
		/// </summary>
		public static void SetBaza(DostepBd baza1)
		{
			baza = baza1;
		}

		/// <summary>
		/// Zwraca obiekt o podanym kluczu; w klasie bazowej null (brak obiektu).
		/// </summary>
		public virtual IKlasaDziedzinowa I_PobierzObiekt(string klucz)
		{
			return null;
		}

		/// <summary>
		/// Sprawdza klucz; w klasie bazowej false (klucz nieznany).
		/// </summary>
		public virtual bool I_SprawdzPoprawnosc(string klucz)
		{
			return false;
		}

		/// <summary>
		/// Zwraca opis obiektu o podanym kluczu; w klasie bazowej pusty napis.
		/// </summary>
		public virtual string I_PobierzOpis(string klucz)
		{
			return "";
		}

		/// <summary>
		/// Zwraca klucz obiektu; w klasie bazowej pusty napis.
		/// </summary>
		public virtual string I_DajKlucz()
		{
			return "";
		}

		/// <summary>
		/// Klucz obiektu z członów, każdy w osobnej linii, tak jak klasy pochodne dzielą go z powrotem
		/// w I_PobierzObiekt (klucz.Split()).
		/// </summary>
		protected static string BudowanieKluczaCzlonPrzediKlucz_Linie(object[] czlony)
		{
			return string.Join("\n", czlony);
		}
	}
}
