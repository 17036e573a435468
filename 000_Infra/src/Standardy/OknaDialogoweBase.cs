// Komunikaty okien z siatkami-macierzami (np. tablica progów KPLimityView): błąd pobrania danych
// i nieudane zebranie zaznaczonych wierszy; wyświetla je OknaDialogowe.
using System;
using System.Windows.Forms;

namespace Infra.Standardy
{
	/// <summary>
	/// Komunikaty pobierania danych z siatek okien.
	/// </summary>
	public static class OknaDialogoweBase
	{
		/// <summary>
		/// Komunikat o błędzie pobrania danych z opisem wyjątku.
		/// </summary>
		public static void BladPobierania(Exception wyjatek, IWin32Window oknoRodzica)
		{
			OknaDialogowe.ErrorSzablon("Błąd pobierania danych.", "Pobieranie danych", null, oknoRodzica, wyjatek);
		}

		/// <summary>
		/// Komunikat o nieudanym zebraniu wierszy zaznaczonych w siatce.
		/// </summary>
		public static void NieudaneZaznaczenieWPlikach(IWin32Window oknoRodzica)
		{
			OknaDialogowe.AsteriskSzablon("Nie udało się pobrać zaznaczonych pozycji.", "Zaznaczenie", oknoRodzica);
		}
	}
}
