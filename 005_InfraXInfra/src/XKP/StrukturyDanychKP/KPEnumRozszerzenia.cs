// Codes (as kept in the database) and descriptions of the KP enums; KPEnumParser does the reverse.
using System;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Kody zapisu w bazie i opisy wartości typów wyliczeniowych KP.
	/// </summary>
	public static partial class KPEnumRozszerzenia {
		/// <summary>Kod typu umowy: '1' o pracę, '2' zlecenie, '3' o dzieło, '4' inne cywilnoprawne.</summary>
		public static string DajKod(this TypUmowyEnum typUmowy) {
			if (typUmowy == TypUmowyEnum.Oba)
				throw new ArgumentException("Typ umowy \"oba\" nie ma kodu.", "typUmowy");
			return ((int)typUmowy).ToString().Substring(0, 1);
		}
		public static string DajOpis(this TypUmowyEnum typUmowy) {
			switch (typUmowy) {
				case TypUmowyEnum.UmowaOPrace: return "umowa o pracę";
				case TypUmowyEnum.UmowaZlecenie: return "umowa zlecenie";
				case TypUmowyEnum.UmowaODzielo: return "umowa o dzieło";
				case TypUmowyEnum.Inne: return "inne cywilnoprawne";
				default: return "wszystkie umowy";
			}
		}
		/// <summary>Kod grupy umów (podstDodat): 'P' podstawowa, 'D' dodatkowa.</summary>
		public static string DajKod(this TypUmowyOPraceEnum grupa) {
			switch (Grupa(grupa)) {
				case TypUmowyOPraceEnum.Podstawowa: return "P";
				case TypUmowyOPraceEnum.Dodatkowa: return "D";
				default: throw new ArgumentException("Grupa umów \"wszystkie\" nie ma kodu.", "grupa");
			}
		}
		public static string DajOpis(this TypUmowyOPraceEnum grupa) {
			switch (Grupa(grupa)) {
				case TypUmowyOPraceEnum.Podstawowa: return "podstawowa";
				case TypUmowyOPraceEnum.Dodatkowa: return "dodatkowa";
				default: return "wszystkie";
			}
		}
		/// <summary>Grupa, do której należy wartość: Podstawowa (0, 10-19), Dodatkowa (1, 20-29) albo Wszystkie.</summary>
		private static TypUmowyOPraceEnum Grupa(TypUmowyOPraceEnum grupa) {
			int w = (int)grupa;
			if (w == 0 || (w >= 10 && w < 20)) return TypUmowyOPraceEnum.Podstawowa;
			if (w == 1 || (w >= 20 && w < 30)) return TypUmowyOPraceEnum.Dodatkowa;
			return TypUmowyOPraceEnum.Wszystkie;
		}
		/// <summary>
		/// Kod statusu: dla grup osób symbol statusu zatrudnienia (StatusZatrudnienia), dla stanów umowy
		/// pierwsza litera nazwy stanu; "wszystkie" - pusty.
		/// </summary>
		public static string DajKod(this StatusUmowyEnum status) {
			switch (status) {
				case StatusUmowyEnum.Wszystkie: return "";
				case StatusUmowyEnum.Pracownicy: return StatusZatrudnienia.StatusZatrudnieniaPracownik.Symbol;
				case StatusUmowyEnum.Uczniowie: return StatusZatrudnienia.StatusZatrudnieniaUczen.Symbol;
				case StatusUmowyEnum.Stazyci: return StatusZatrudnienia.StatusZatrudnieniaStazysta.Symbol;
				case StatusUmowyEnum.Tymczasowi: return StatusZatrudnienia.StatusZatrudnieniaTymczasowy.Symbol;
				case StatusUmowyEnum.Zleceniobiorcy: return StatusZatrudnienia.StatusZatrudnieniaAgent.Symbol;
				case StatusUmowyEnum.Obcy: return StatusZatrudnienia.StatusZatrudnieniaObcy.Symbol;
				case StatusUmowyEnum.Zawieszona: return TypZmianyHistoriaPracy.Zawieszona.Symbol;
				case StatusUmowyEnum.Zakończona: return TypZmianyHistoriaPracy.ZakonczenieUmowy.Symbol;
				default: return status.ToString().Substring(0, 1).ToUpper();
			}
		}
		public static string DajOpis(this StatusUmowyEnum status) {
			switch (status) {
				case StatusUmowyEnum.Wszystkie: return "wszyscy";
				case StatusUmowyEnum.Realizacja: return "w realizacji";
				case StatusUmowyEnum.Zawieszona: return "zawieszone";
				case StatusUmowyEnum.Wygasła: return "wygasłe";
				case StatusUmowyEnum.Zakończona: return "zakończone";
				case StatusUmowyEnum.Odwołana: return "odwołane";
				case StatusUmowyEnum.WczesniejZatrudniony: return "wcześniej zatrudnieni";
				case StatusUmowyEnum.Pracownicy: return "pracownicy";
				case StatusUmowyEnum.Uczniowie: return "uczniowie";
				case StatusUmowyEnum.Stazyci: return "stażyści";
				case StatusUmowyEnum.Tymczasowi: return "pracownicy tymczasowi";
				case StatusUmowyEnum.Zleceniobiorcy: return "zleceniobiorcy";
				case StatusUmowyEnum.Aktywna: return "aktywne";
				default: return "osoby obce";
			}
		}
		/// <summary>Kod typu zmiany historii pracy (typZmiany), jak TypZmianyHistoriaPracy.</summary>
		public static string DajKod(this TypZmianyHistoriaPracyEnum typ) {
			switch (typ) {
				case TypZmianyHistoriaPracyEnum.Dodanie: return TypZmianyHistoriaPracy.Umowa.Symbol;
				case TypZmianyHistoriaPracyEnum.Zmiana: return TypZmianyHistoriaPracy.Aneks.Symbol;
				case TypZmianyHistoriaPracyEnum.zawieszenie: return TypZmianyHistoriaPracy.Zawieszona.Symbol;
				case TypZmianyHistoriaPracyEnum.ZakonczenieUmowy: return TypZmianyHistoriaPracy.ZakonczenieUmowy.Symbol;
				case TypZmianyHistoriaPracyEnum.Rachunek: return TypZmianyHistoriaPracy.Place.Symbol;
				case TypZmianyHistoriaPracyEnum.Wydanie: return "W";
				case TypZmianyHistoriaPracyEnum.Staz: return "S";
				default: throw new ArgumentException("Typ zmiany " + typ + " nie ma kodu w historii pracy.", "typ");
			}
		}
		/// <summary>Kod typu dokumentu kategorii NKCDOK: ten sam co w historii pracy (DajKod).</summary>
		public static string DajKodNKCDOK(this TypZmianyHistoriaPracyEnum typ) {
			return DajKod(typ);
		}
		/// <summary>
		/// Kod trybu udzielenia absencji (KPAbsenc.TrybUdzielenia), z symboli TrybUdzielenia: ' ' bez trybu,
		/// 'W' kadry (wniosek pracownika), 'T' na żądanie, 'P' automatycznie (plan urlopów), 'O' rozliczenie
		/// standardowe (odbiór wolnego).
		/// </summary>
		public static string DajKod(this TrybUdzieleniaAbsencjiEnum tryb) {
			switch (tryb) {
				case TrybUdzieleniaAbsencjiEnum.Kadrowy: return TrybUdzielenia.Wniosek.Symbol;
				case TrybUdzieleniaAbsencjiEnum.NaŻądanie: return TrybUdzielenia.TelZadanie.Symbol;
				case TrybUdzieleniaAbsencjiEnum.Automatycznie: return TrybUdzielenia.Plan.Symbol;
				case TrybUdzieleniaAbsencjiEnum.RozliczenieStandardowe: return TrybUdzielenia.Oddelegowanie.Symbol;
				default: return TrybUdzielenia.Pusty.Symbol;
			}
		}
		public static string DajOpis(this TrybUdzieleniaAbsencjiEnum tryb) {
			return TrybUdzielenia.OpisSymbolu(DajKod(tryb)[0]);
		}
			/// <summary>
		/// Kod rodzaju godzin (KPCzPEwid.RodzajGodzin, klucz KPTPowEKPLp). Godziny pracy podstawowej
		/// (harmonogramu) mają kod "0" - tylko takie wiersze z czasem pracy liczą się jako dni przepracowane
		/// (CntrlHarmonogramy). Rodzaje godzin karty czasu pracy (UCEwidencjaCzasuPracy): 0 podstawowe (NHP),
		/// 1 nadliczbowe płatne (Dodatkowa, OHP), 2 nadliczbowe za wolne (Przelicz, OHPP), 3 gotowość (G, SHP); tymi kodami
		/// wydruk karty szuka też powiązań z listą płac (KPTPowEKPLp); pozostałe - pierwsza litera nazwy.
		/// </summary>
		public static string DajKod(this RodzajGodzinPracyEnum rodzaj) {
			switch (rodzaj) {
				case RodzajGodzinPracyEnum.Praca:
				case RodzajGodzinPracyEnum.Podstawowe:
				case RodzajGodzinPracyEnum.GodzinyPodstawowe:
				case RodzajGodzinPracyEnum.NHP:
				case RodzajGodzinPracyEnum.H: return "0";
				case RodzajGodzinPracyEnum.Dodatkowa:
				case RodzajGodzinPracyEnum.OHP: return "1";
				case RodzajGodzinPracyEnum.Przelicz:
				case RodzajGodzinPracyEnum.OHPP: return "2";
				case RodzajGodzinPracyEnum.SHP:
				case RodzajGodzinPracyEnum.G: return "3";
				default: return rodzaj.ToString().Substring(0, 1);
			}
		}
	}
}
