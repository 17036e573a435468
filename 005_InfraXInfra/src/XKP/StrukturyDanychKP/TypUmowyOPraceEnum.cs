// Group of employment contracts: basic or additional (code 'P'/'D' in podstDodat), or all of them.
// TypUmowyOPrace.Symbol takes the first letter of the value's name, so the synonyms that share a
// value with Podstawowa / Dodatkowa all start with 'P' / 'D'; the callers' other names have their
// own values within the group (10-19 basic, 20-29 additional), read by KPEnumRozszerzenia.DajKod.
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Grupa umowy o pracę: podstawowa ('P') lub dodatkowa ('D').
	/// </summary>
	public enum TypUmowyOPraceEnum {
		Podstawowa = 0,
		PodstawowaPraca = Podstawowa,
		Podstawowe = Podstawowa,
		PODSTAWOWE = Podstawowa,
		PODSTAWOWA = Podstawowa,
		PodstawowyStosunekPracy = Podstawowa,
		POpracuOKrAbsNierob = Podstawowa,
		Dodatkowa = 1,
		DodatkowaPraca = Dodatkowa,
		Dodatkowe = Dodatkowa,
		DODATKOWE = Dodatkowa,
		/// <summary>bez podziału na grupy</summary>
		Wszystkie = 2,
		Z_rejestru_RUO = 3,
		podstawowa = 10,
		UmowaOPrace = 11,
		UmowaOPraceWlasneZezwoleniePrzezDyrWHins = 12,
		UmowaDodatkowa = 20,
		EwidencjaPasywna = 21,
		UmowaZlecenie = 22,
		ZaswiadczenieOZatruciuWHins = 23
	}
}
