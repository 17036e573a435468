// How an absence is measured: whole days, hours within one day, continuously from a start
// date-time to an end date-time, or up to the end of the working time (hour checks).
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>Czas absencji.</summary>
	public enum CzasAbsencjiEnum {
		/// <summary>całe dni (bez godzin)</summary>
		Dzienna = 0,
		Dziennie = Dzienna,
		DNI = Dzienna,
		/// <summary>godziny w jednym dniu</summary>
		Godzinowa = 1,
		HMS = Godzinowa,
		/// <summary>bez przerwy od dnia i godziny rozpoczęcia do dnia i godziny zakończenia</summary>
		Bezprzerwowo = 2,
		/// <summary>do końca czasu pracy dnia</summary>
		koniecPracy = 3
	}
}
