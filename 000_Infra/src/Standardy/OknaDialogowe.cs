// Standardowe okna dialogowe systemu (komunikaty, pytania, błędy) zbudowane na MessageBox.
// Wołane przez części jako Infra.Standardy.OknaDialogowe.X(...).
using System;
using System.Text;
using System.Windows.Forms;

namespace Infra.Standardy
{
	/// <summary>
	/// Szablony okien dialogowych używane w całym systemie: informacja (Asterisk), ostrzeżenie,
	/// błąd, pytanie tak/nie oraz gotowe komunikaty o nieudanym dopisaniu, modyfikacji i usunięciu.
	/// </summary>
	public static class OknaDialogowe
	{
		private const string TytulInformacja = "Informacja";
		private const string TytulUwaga = "Uwaga";
		private const string TytulBlad = "Błąd";
		private const string TytulPytanie = "Pytanie";

		#region Informacja (Asterisk)

		/// <summary>
		/// Wyświetla komunikat informacyjny.
		/// </summary>
		public static void AsteriskSzablon(string tekst)
		{
			AsteriskSzablon(tekst, TytulInformacja, null);
		}

		/// <summary>
		/// Wyświetla komunikat informacyjny z podanym tytułem okna.
		/// </summary>
		public static void AsteriskSzablon(string tekst, string tytul)
		{
			AsteriskSzablon(tekst, tytul, null);
		}

		/// <summary>
		/// Wyświetla komunikat informacyjny z podanym tytułem, modalnie względem okna rodzica.
		/// </summary>
		public static void AsteriskSzablon(string tekst, string tytul, IWin32Window oknoRodzica)
		{
			Pokaz(oknoRodzica, tekst, tytul, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
		}

		#endregion

		#region Ostrzeżenie

		/// <summary>
		/// Wyświetla ostrzeżenie.
		/// </summary>
		public static void WarningSzablon(string tekst)
		{
			WarningSzablon(tekst, TytulUwaga, null);
		}

		/// <summary>
		/// Wyświetla ostrzeżenie z podanym tytułem okna.
		/// </summary>
		public static void WarningSzablon(string tekst, string tytul)
		{
			WarningSzablon(tekst, tytul, null);
		}

		/// <summary>
		/// Wyświetla ostrzeżenie z podanym tytułem, modalnie względem okna rodzica.
		/// </summary>
		public static void WarningSzablon(string tekst, string tytul, IWin32Window oknoRodzica)
		{
			Pokaz(oknoRodzica, tekst, tytul, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
		}

		#endregion

		#region Błąd

		/// <summary>
		/// Wyświetla komunikat o błędzie.
		/// </summary>
		public static void ErrorSzablon(string tekst)
		{
			ErrorSzablon(tekst, TytulBlad, null, null, null);
		}

		/// <summary>
		/// Wyświetla komunikat o błędzie z podanym tytułem okna.
		/// </summary>
		public static void ErrorSzablon(string tekst, string tytul)
		{
			ErrorSzablon(tekst, tytul, null, null, null);
		}

		/// <summary>
		/// Wyświetla komunikat o błędzie uzupełniony opisem wyjątku.
		/// </summary>
		public static void ErrorSzablon(string tekst, Exception wyjatek)
		{
			ErrorSzablon(tekst, TytulBlad, null, null, wyjatek);
		}

		/// <summary>
		/// Wyświetla opis wyjątku jako komunikat o błędzie, modalnie względem okna rodzica.
		/// </summary>
		public static void ErrorSzablon(IWin32Window oknoRodzica, Exception wyjatek)
		{
			ErrorSzablon(null, TytulBlad, null, oknoRodzica, wyjatek);
		}

		/// <summary>
		/// Wyświetla komunikat o błędzie z tytułem, uzupełniony opisem wyjątku.
		/// </summary>
		public static void ErrorSzablon(string tekst, string tytul, Exception wyjatek)
		{
			ErrorSzablon(tekst, tytul, null, null, wyjatek);
		}

		/// <summary>
		/// Wyświetla komunikat o błędzie z tytułem, uzupełniony opisem wyjątku, modalnie względem
		/// okna rodzica.
		/// </summary>
		public static void ErrorSzablon(string tekst, string tytul, IWin32Window oknoRodzica, Exception wyjatek)
		{
			ErrorSzablon(tekst, tytul, null, oknoRodzica, wyjatek);
		}

		/// <summary>
		/// Wyświetla komunikat o błędzie: tekst, szczegóły (np. zebrane opisy błędów) i opis wyjątku,
		/// modalnie względem okna rodzica. Puste części są pomijane.
		/// </summary>
		public static void ErrorSzablon(string tekst, string tytul, string szczegoly, IWin32Window oknoRodzica, Exception wyjatek)
		{
			StringBuilder sb = new StringBuilder();
			DopiszLinie(sb, tekst);
			DopiszLinie(sb, szczegoly);
			DopiszLinie(sb, OpisWyjatku(wyjatek));
			Pokaz(oknoRodzica, sb.ToString(), tytul ?? TytulBlad, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
		}

		/// <summary>
		/// Komunikat o błędzie, który wystąpił podczas ładowania (otwierania) okna.
		/// </summary>
		public static void ErrorWLoad(Exception wyjatek)
		{
			ErrorSzablon("Wystąpił błąd podczas otwierania okna.", TytulBlad, null, null, wyjatek);
		}

		#endregion

		#region Pytania

		/// <summary>
		/// Zadaje pytanie z przyciskami Tak/Nie; zwraca DialogResult.Yes albo DialogResult.No.
		/// </summary>
		public static DialogResult QuestionSzablon(string tekst)
		{
			return QuestionSzablon(tekst, TytulPytanie, null);
		}

		/// <summary>
		/// Zadaje pytanie z przyciskami Tak/Nie i podanym tytułem okna.
		/// </summary>
		public static DialogResult QuestionSzablon(string tekst, string tytul)
		{
			return QuestionSzablon(tekst, tytul, null);
		}

		/// <summary>
		/// Zadaje pytanie z przyciskami Tak/Nie i podanym tytułem, modalnie względem okna rodzica.
		/// </summary>
		public static DialogResult QuestionSzablon(string tekst, string tytul, IWin32Window oknoRodzica)
		{
			return Pokaz(oknoRodzica, tekst, tytul, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
		}

		/// <summary>
		/// Pytanie Tak/Nie o potwierdzenie operacji (usunięcia, odrzucenia zmian); domyślnie
		/// wskazany jest przycisk Nie, aby Enter nie potwierdzał operacji przez przypadek.
		/// </summary>
		public static DialogResult TakNie(string tekst)
		{
			return Pokaz(null, tekst, TytulPytanie, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
		}

		/// <summary>
		/// Pytanie o usunięcie wskazanej pozycji; zwraca DialogResult.Yes, gdy użytkownik potwierdzi.
		/// </summary>
		public static DialogResult Usunac(IWin32Window oknoRodzica)
		{
			return Usunac(oknoRodzica, "Usuwanie", "Czy usunąć wskazaną pozycję?");
		}

		/// <summary>
		/// Pytanie o usunięcie z podanym tytułem i treścią; domyślnie wskazany jest przycisk Nie.
		/// </summary>
		public static DialogResult Usunac(IWin32Window oknoRodzica, string tytul, string tekst)
		{
			return Pokaz(oknoRodzica, tekst, tytul, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
		}

		#endregion

		#region Komunikaty standardowe

		/// <summary>
		/// Komunikat o braku uprawnień operatora do wywołanej funkcji.
		/// </summary>
		public static void BrakUprawnieniaDoFunkcji()
		{
			Pokaz(null, "Brak uprawnień do wykonania tej funkcji.", "Brak uprawnień", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
		}

		/// <summary>
		/// Komunikat o nieudanym dopisaniu pozycji.
		/// </summary>
		public static void DodawanieNiePowiodloSie(IWin32Window oknoRodzica)
		{
			DodawanieNiePowiodloSie(oknoRodzica, null);
		}

		/// <summary>
		/// Komunikat o nieudanym dopisaniu pozycji z opisem wyjątku.
		/// </summary>
		public static void DodawanieNiePowiodloSie(IWin32Window oknoRodzica, Exception wyjatek)
		{
			ErrorSzablon("Dodawanie nie powiodło się.", "Dodawanie", null, oknoRodzica, wyjatek);
		}

		/// <summary>
		/// Komunikat o nieudanej modyfikacji pozycji.
		/// </summary>
		public static void ModyfikacjaNiePowiodlaSie(IWin32Window oknoRodzica)
		{
			ModyfikacjaNiePowiodlaSie(oknoRodzica, null);
		}

		/// <summary>
		/// Komunikat o nieudanej modyfikacji pozycji z opisem wyjątku.
		/// </summary>
		public static void ModyfikacjaNiePowiodlaSie(IWin32Window oknoRodzica, Exception wyjatek)
		{
			ErrorSzablon("Modyfikacja nie powiodła się.", "Modyfikacja", null, oknoRodzica, wyjatek);
		}

		/// <summary>
		/// Komunikat o nieudanym usunięciu pozycji.
		/// </summary>
		public static void UsuniecieNiePowiodloSie(IWin32Window oknoRodzica)
		{
			UsuniecieNiePowiodloSie(oknoRodzica, null);
		}

		/// <summary>
		/// Komunikat o nieudanym usunięciu pozycji z opisem wyjątku.
		/// </summary>
		public static void UsuniecieNiePowiodloSie(IWin32Window oknoRodzica, Exception wyjatek)
		{
			ErrorSzablon("Usunięcie nie powiodło się.", "Usuwanie", null, oknoRodzica, wyjatek);
		}

		#endregion

		#region Pomocnicze

		/// <summary>
		/// Pokazuje okno komunikatu; gdy okno rodzica nie jest znane, okno jest pokazywane bez
		/// właściciela.
		/// </summary>
		private static DialogResult Pokaz(IWin32Window oknoRodzica, string tekst, string tytul,
			MessageBoxButtons przyciski, MessageBoxIcon ikona, MessageBoxDefaultButton domyslny)
		{
			if (tekst == null) tekst = "";
			if (tytul == null) tytul = "";
			DialogResult wynik = oknoRodzica == null ? MessageBox.Show(tekst, tytul, przyciski, ikona, domyslny)
				: MessageBox.Show(oknoRodzica, tekst, tytul, przyciski, ikona, domyslny);
			Infra.Formy.OknaModalne.Przywroc(); // okno pod komunikatem (nie okno modalne pod nim) aktywne po nim pod Mono
			return wynik;
		}

		/// <summary>
		/// Opis wyjątku: jego komunikat i komunikaty wyjątków wewnętrznych, każdy w osobnej linii;
		/// pusty napis dla braku wyjątku.
		/// </summary>
		private static string OpisWyjatku(Exception wyjatek)
		{
			StringBuilder sb = new StringBuilder();
			for (Exception e = wyjatek; e != null; e = e.InnerException)
				DopiszLinie(sb, e.Message);
			return sb.ToString();
		}

		private static void DopiszLinie(StringBuilder sb, string linia)
		{
			if (string.IsNullOrEmpty(linia)) return;
			if (sb.Length > 0) sb.Append(Environment.NewLine);
			sb.Append(linia);
		}

		#endregion
	}
}
