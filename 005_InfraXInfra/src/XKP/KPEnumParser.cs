// Reads KP enum values from their database codes (the reverse of KPEnumRozszerzenia.DajKod).
using System;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKP {
	/// <summary>
	/// Zamiana kodów z bazy na wartości typów wyliczeniowych KP.
	/// </summary>
	public static partial class KPEnumParser {
		/// <summary>Typ umowy z kodu '1'..'4'.</summary>
		public static TypUmowyEnum DajTypUmowy(char kod) {
			switch (kod) {
				case '1': return TypUmowyEnum.UmowaOPrace;
				case '2': return TypUmowyEnum.UmowaZlecenie;
				case '3': return TypUmowyEnum.UmowaODzielo;
				case '4': return TypUmowyEnum.Inne;
				default: throw new ArgumentException("Nieznany kod typu umowy: '" + kod + "'", "kod");
			}
		}
		public static TypUmowyEnum DajTypUmowy(string kod) {
			if (string.IsNullOrEmpty(kod)) throw new ArgumentException("Brak kodu typu umowy", "kod");
			return DajTypUmowy(kod.Trim()[0]);
		}
		/// <summary>Grupa umów z kodu 'P' (podstawowa) lub 'D' (dodatkowa).</summary>
		public static TypUmowyOPraceEnum DajTypUmowyOPrace(char kod) {
			switch (char.ToUpper(kod)) {
				case 'P': return TypUmowyOPraceEnum.Podstawowa;
				case 'D': return TypUmowyOPraceEnum.Dodatkowa;
				default: throw new ArgumentException("Nieznany kod grupy umów: '" + kod + "'", "kod");
			}
		}
		public static TypUmowyOPraceEnum DajTypUmowyOPrace(string kod) {
			if (string.IsNullOrEmpty(kod)) throw new ArgumentException("Brak kodu grupy umów", "kod");
			return DajTypUmowyOPrace(kod.Trim()[0]);
		}
		/// <summary>Tryb udzielenia absencji z kodu (odwrotność KPEnumRozszerzenia.DajKod); kod pusty albo nieznany - bez trybu.</summary>
		public static TrybUdzieleniaAbsencjiEnum DajTrybUdzieleniaAbsencji(string kod) {
			foreach (TrybUdzieleniaAbsencjiEnum t in Enum.GetValues(typeof(TrybUdzieleniaAbsencjiEnum)))
				if (!string.IsNullOrEmpty(kod) && t.DajKod() == kod.Substring(0, 1).ToUpper()) return t;
			return TrybUdzieleniaAbsencjiEnum.Pusty;
		}
		/// <summary>Rodzaj godzin pracy z kodu KPCzPEwid.RodzajGodzin (odwrotność KPEnumRozszerzenia.DajKod); "0" - godziny podstawowe.</summary>
		public static RodzajGodzinPracyEnum DajRodzajGodzinPracy(string kod) {
			if (string.IsNullOrEmpty(kod)) throw new ArgumentException("Brak kodu rodzaju godzin", "kod");
			if (kod.Trim() == "0") return RodzajGodzinPracyEnum.GodzinyPodstawowe;
			foreach (RodzajGodzinPracyEnum r in Enum.GetValues(typeof(RodzajGodzinPracyEnum)))
				if (r.DajKod() == kod.Trim()) return r;
			throw new ArgumentException("Nieznany kod rodzaju godzin: '" + kod + "'", "kod");
		}
	}
}
