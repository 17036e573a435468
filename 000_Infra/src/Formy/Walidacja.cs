// Wspólne typy walidacji formularzy: interfejs kontrolki walidowanej przez InfraFormExtender,
// argumenty i delegat walidacji własnej, delegaty zdarzeń kontrolek słownikowych.
using System;
using System.Drawing;

namespace Infra.Formy
{
	/// <summary>
	/// Kontrolka (lub komponent), którą InfraFormExtender sprawdza przy walidacji formularza.
	/// Kontrolka rejestruje się sama (InfraFormExtender.DodajDoListy) na formularzu, na którym leży.
	/// </summary>
	public interface IKontrolkaDoWalidacji
	{
		/// <summary>
		/// Sprawdza wartość i pokazuje błąd przy kontrolce; false, gdy błąd jest krytyczny.
		/// </summary>
		bool _IsOk();

		/// <summary>
		/// Usuwa oznaczenia błędów.
		/// </summary>
		void _ClearErrors();

		/// <summary>
		/// Tekst błędu do okna z listą błędów: nazwa pola i błąd.
		/// </summary>
		string _GetDialogBoxErrorMessage();

		/// <summary>
		/// Ikona ostatniego znalezionego błędu (null, gdy go nie było).
		/// </summary>
		Icon DajIkoneBledu();
	}

	/// <summary>
	/// Argumenty walidacji własnej: procedura obsługi ustawia komunikat i czy błąd jest krytyczny.
	/// Pusty komunikat oznacza brak błędu.
	/// </summary>
	public class CustomValidationEventArgs : EventArgs
	{
		private string errorMessage = "";
		private bool criticalError = false;

		/// <summary>
		/// Komunikat błędu; "" gdy wartość jest poprawna.
		/// </summary>
		public string ErrorMessage
		{
			get { return errorMessage; }
			set { errorMessage = value ?? ""; }
		}

		/// <summary>
		/// Czy błąd blokuje zatwierdzenie (true) czy jest tylko informacją (false).
		/// </summary>
		public bool CriticalError
		{
			get { return criticalError; }
			set { criticalError = value; }
		}

		public CustomValidationEventArgs()
		{
		}

		public CustomValidationEventArgs(string errorMessage, bool criticalError)
		{
			ErrorMessage = errorMessage;
			CriticalError = criticalError;
		}
	}

	/// <summary>
	/// Walidacja własna kontrolki (zdarzenie _CustomValidation).
	/// </summary>
	public delegate void ValidateControl(object sender, CustomValidationEventArgs e);

	/// <summary>
	/// Kliknięcie przycisku szukania kontrolki słownikowej.
	/// </summary>
	public delegate void Szukaj(object sender, EventArgs args);

	/// <summary>
	/// Zmiana tekstu kontrolki słownikowej.
	/// </summary>
	public delegate void TextChange(object sender, EventArgs args);

	/// <summary>
	/// Wybór parametrów przed wydrukiem (np. okno z warunkami wydruku); false przerywa wydruk.
	/// </summary>
	public delegate bool WyborParametrowCallback(System.Windows.Forms.IWin32Window oknoRodzica);

	/// <summary>
	/// Strona kontrolki, po której wyświetla się opis lub ikona błędu.
	/// </summary>
	public enum StronaWyswietlania
	{
		/// <summary>Po prawej stronie pola.</summary>
		Prawa = 0,
		/// <summary>Po prawej stronie pola (inna nazwa tej samej strony).</summary>
		Prawo = Prawa,
		/// <summary>Nie wyświetlać.</summary>
		Puste = 1
	}
}
