// Pomocnicze operacje na siatkach C1TrueDBGrid używane przez okna z dwiema siatkami-macierzami
// (np. limity): liczba wierszy zaznaczonych przez użytkownika.
using C1.Win.C1TrueDBGrid;

namespace Infra.Standardy
{
	/// <summary>
	/// Operacje pomocnicze siatek C1TrueDBGrid.
	/// </summary>
	public static class C1TrueDBGridHelper
	{
		/// <summary>
		/// Liczba wierszy zaznaczonych w siatce (0, gdy siatki nie ma albo nic nie zaznaczono).
		/// </summary>
		public static int Macierze_LiczbaWierszyWybranych(C1TrueDBGrid siatka)
		{
			if (siatka == null) return 0;
			return siatka.SelectedRows.Count;
		}
	}
}
