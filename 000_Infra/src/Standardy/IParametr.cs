// Interfejs parametru systemu (np. parametrów globalnych modułu), pobieranego przez refleksję.
namespace Infra.Standardy
{
	/// <summary>
	/// Parametr systemu: klasa parametrów podaje parametr o danej nazwie w okresie, a parametr
	/// podaje swoją wartość.
	/// </summary>
	public interface IParametr
	{
		/// <summary>
		/// Zwraca parametr o podanej nazwie w okresie okresO albo null, gdy go nie ma.
		/// </summary>
		IParametr DajParametr(int okresO, string parametr);

		/// <summary>
		/// Zwraca wartość parametru jako tekst.
		/// </summary>
		string DajWartosc();
	}
}
