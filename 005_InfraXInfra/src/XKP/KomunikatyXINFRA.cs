// Messages of the XInfra KP dictionaries shown to the operator: fixed texts and templates with
// parameters, grouped by area (XKP general, XKPSERWIS service errors, XKPSlowniki calendars and
// limits). They were missing from the parts; the wording follows the places that show them.
using System;

namespace Infra.XInfra.XKP {
	/// <summary>
	/// Teksty komunikatów słowników KP w XInfra.
	/// </summary>
	public static class KomunikatyXINFRA {
		/// <summary>Data w postaci pokazywanej w komunikatach (rrrr-mm-dd).</summary>
		private static string Data(DateTime data) {
			return data.ToString("yyyy-MM-dd");
		}

		/// <summary>
		/// Komunikaty ogólne.
		/// </summary>
		public static class XKP {
			/// <summary>Nie udało się utworzyć obiektu sterującego (kontrolera) dla obiektu.</summary>
			public static string XKP001(string nazwaObiektu) {
				return "Nie można uruchomić obsługi obiektu: " + nazwaObiektu + ".";
			}
			/// <summary>Brak kontekstu wybranych osób.</summary>
			public static string XKP002(string nazwaObiektu) {
				return "Brak kontekstu wyboru osób dla obiektu: " + nazwaObiektu + ".";
			}
			/// <summary>Brak danych potrzebnych do wykonania operacji.</summary>
			public static string XKP003(string nazwaObiektu) {
				return "Brak danych " + nazwaObiektu + ".";
			}
			/// <summary>Brak źródła danych listy wybranych osób.</summary>
			public static string XKP004(string nazwaObiektu) {
				return "Brak listy wybranych osób dla obiektu: " + nazwaObiektu + ".";
			}
			/// <summary>Funkcja nie jest dostępna w tym oknie.</summary>
			public static string XKP005 {
				get { return "Funkcja nie jest dostępna."; }
			}
			/// <summary>Klasa nie obsługuje wywołania przez interfejs.</summary>
			public static string XKP006(Type typ) {
				return "Wywołanie przez interfejs nie jest obsługiwane przez klasę " + (typ == null ? "" : typ.Name) + ".";
			}
			/// <summary>Data końcowa wcześniejsza od początkowej.</summary>
			public static string XKP007 {
				get { return "Data końcowa nie może być wcześniejsza od daty początkowej."; }
			}
			/// <summary>Nie wybrano wartości.</summary>
			public static string XKP008(string nazwaObiektu) {
				return "Nie wybrano: " + nazwaObiektu + ".";
			}
			/// <summary>Funkcja nie jest dostępna przy wywołaniu przez interfejs.</summary>
			public static string XKP009 {
				get { return "Funkcja nie jest dostępna przy tym sposobie wywołania."; }
			}
			/// <summary>Brak modelu struktury organizacyjnej dla modułu.</summary>
			public static string XKP014(string rodzajModelu, string symbolModulu) {
				return "Brak " + rodzajModelu + " modelu struktury organizacyjnej dla modułu " + symbolModulu + " w okresie firmy.";
			}
			/// <summary>Nie wybrano pozycji z wykazu.</summary>
			public static string XKP015(string nazwaWykazu) {
				return "Nie wybrano pozycji z wykazu" + (string.IsNullOrEmpty(nazwaWykazu) ? "" : ": " + nazwaWykazu) + ".";
			}
			/// <summary>Brak okna wywołującego.</summary>
			public static string XKP016 {
				get { return "Brak okna wywołującego."; }
			}
			/// <summary>Brak okresu obrachunkowego na dzień.</summary>
			public static string XKP017(DateTime data) {
				return "Brak okresu obrachunkowego na dzień " + Data(data) + ".";
			}
			/// <summary>Pole wymagane nie zostało wypełnione.</summary>
			public static string XKP018(string nazwaPola) {
				return "Należy wypełnić pole: " + nazwaPola + ".";
			}
			/// <summary>Nie udało się usunąć obiektu.</summary>
			public static string XKP019(string nazwaObiektu) {
				return "Nie można usunąć: " + nazwaObiektu + ".";
			}
			/// <summary>Nie udało się zapisać obiektu.</summary>
			public static string XKP020(string nazwaObiektu) {
				return "Nie można zapisać: " + nazwaObiektu;
			}
			/// <summary>Nie udało się odczytać obiektu.</summary>
			public static string XKP021(string nazwaObiektu) {
				return "Nie można odczytać: " + nazwaObiektu + ".";
			}
			/// <summary>Wartość maksymalna mniejsza od minimalnej.</summary>
			public static string XKP022(string nazwaPrzedzialu) {
				return "Niepoprawny przedział wartości" + nazwaPrzedzialu + ": maksimum mniejsze od minimum.";
			}
			/// <summary>Lista jest pusta lub nie ma kolumny danych.</summary>
			public static string XKP024(string nazwaListy) {
				return "Nie można odczytać danych: " + nazwaListy + ".";
			}
			/// <summary>Brak obiektu do edycji.</summary>
			public static string XKP027(string nazwaObiektu) {
				return "Brak obiektu do edycji: " + nazwaObiektu + ".";
			}
			/// <summary>Obiekt zamknięty w bieżącym okresie firmy nie może być usunięty.</summary>
			public static string XKP028(string nazwaObiektu) {
				return "Nie można usunąć " + nazwaObiektu + " zamkniętego w bieżącym lub późniejszym roku okresu firmy.";
			}
			/// <summary>Nie udało się odczytać danych potrzebnych do operacji.</summary>
			public static string XKP029(string nazwaOperacji) {
				return "Nie można odczytać danych potrzebnych do operacji: " + nazwaOperacji + ".";
			}
			/// <summary>Operacja zakończona błędem.</summary>
			public static string XKP030(string nazwaOperacji) {
				return "Błąd wykonania operacji: " + nazwaOperacji + ".";
			}
			/// <summary>Brak wymaganej wartości.</summary>
			public static string XKP031(string nazwaWartosci) {
				return "Brak wartości" + nazwaWartosci + ".";
			}
			/// <summary>Niepoprawna lub brakująca wartość.</summary>
			public static string XKP033(string nazwaWartosci) {
				return "Niepoprawna wartość " + nazwaWartosci + ".";
			}
			/// <summary>Operacja zakończona.</summary>
			public static string XKP035(string nazwaOperacji) {
				return "Zakończono: " + nazwaOperacji + ".";
			}
			/// <summary>Brak okresu obrachunkowego KP na dzień.</summary>
			public static string XKP037(DateTime data) {
				return "Brak okresu obrachunkowego KP obejmującego dzień " + Data(data) + ".";
			}
			/// <summary>Data spoza dopuszczalnego zakresu.</summary>
			public static string XKP040(string nazwaPola, string uwagi) {
				return "Niepoprawna data: " + nazwaPola + "." + (string.IsNullOrEmpty(uwagi) ? "" : " " + uwagi);
			}
		}

		/// <summary>
		/// Komunikaty o błędach obsługi (serwisowe).
		/// </summary>
		public static class XKPSERWIS {
			/// <summary>Brak wymaganego obiektu.</summary>
			public static string XKPSERWIS001(string nazwaObiektu) {
				return "Brak obiektu: " + nazwaObiektu + ".";
			}
			/// <summary>Błąd w obsłudze zdarzenia.</summary>
			public static string XKPSERWIS002(string nazwaZdarzenia) {
				return "Błąd obsługi zdarzenia " + nazwaZdarzenia + ".";
			}
			/// <summary>Nie określono obiektu potrzebnego do zadania.</summary>
			public static string XKPSERWIS003(string nazwaObiektu, string opisZadania) {
				return "Nie określono " + nazwaObiektu + (string.IsNullOrEmpty(opisZadania) ? "" : " dla zadania: " + opisZadania) + ". ";
			}
			/// <summary>Dane zapisano, lecz nie udało się ich ponownie odczytać.</summary>
			public static string XKPSERWIS005 {
				get { return "Dane zapisano, ale nie można ich ponownie odczytać z bazy danych."; }
			}
		}

		/// <summary>
		/// Komunikaty słowników kalendarzy i limitów.
		/// </summary>
		public static class XKPSlowniki {
			/// <summary>Kalendarz jest przypisany do umów w okresie po dacie jego zamknięcia.</summary>
			public static string XKPSL001(int nrKal, DateTime data) {
				return "Nie można usunąć kalendarza nr " + nrKal + ": jest używany w umowach po dniu " + Data(data) + ".";
			}
			/// <summary>Kalendarz niezamknięty nie może być usunięty.</summary>
			public static string XKPSL002 {
				get { return "Nie można usunąć kalendarza, który nie został zamknięty."; }
			}
			/// <summary>Kalendarz usunięty.</summary>
			public static string XKPSL003 {
				get { return "Definicja kalendarza została usunięta."; }
			}
			/// <summary>Brak okresu normy w podanym zakresie dat.</summary>
			public static string XKPSL005 {
				get { return "W podanym zakresie dat nie zdefiniowano okresu normy czasu pracy."; }
			}
			/// <summary>Brak tablicy limitów na rok.</summary>
			public static string XKPSL006 {
				get { return "Nie określono tablicy limitów absencji na rok."; }
			}
			/// <summary>Brak kalendarza od daty umowy.</summary>
			public static string XKPSL007(DateTime dataUmowyOd) {
				return "Nie zdefiniowano kalendarza obowiązującego od dnia " + Data(dataUmowyOd) + ".";
			}
		}
	}
}
