// Interfejsy słowników używane przez refleksję i kontrolki kont: nazwa skrócona, nazwa pełna
// oraz pobranie wszystkich pozycji słownika do DataSetu.
using System.Data;

namespace Infra.Standardy
{
	/// <summary>
	/// Obiekt słownika, który podaje swoją nazwę skróconą.
	/// </summary>
	public interface INazwaSkr
	{
		/// <summary>
		/// Zwraca nazwę skróconą obiektu.
		/// </summary>
		string DajNazweSkr();
	}

	/// <summary>
	/// Obiekt słownika, który podaje swoją nazwę pełną.
	/// </summary>
	public interface INazwaPelna
	{
		/// <summary>
		/// Zwraca nazwę pełną obiektu.
		/// </summary>
		string DajNazwePelna();
	}

	/// <summary>
	/// Słownik, który wczytuje wszystkie swoje pozycje do podanego DataSetu.
	/// </summary>
	public interface IDajWszystko
	{
		/// <summary>
		/// Wczytuje do ds wszystkie pozycje słownika o symbolu sySlow (w bieżącym okresie) i zwraca ds.
		/// </summary>
		DataSet DajWszystkoOkresO(DataSet ds, string sySlow);
	}
}
