// Kind of hours of a working-time record (KPCzPEwid.RodzajGodzin). Only the members that the KP
// code names; their codes in the database are not given by the code that uses them.
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>Rodzaj godzin pracy.</summary>
	public enum RodzajGodzinPracyEnum {
		Praca,
		Podstawowe,
		GodzinyPodstawowe,
		Dodatkowa,
		Przelicz,
		NHP,
		SHP,
		OHP,
		OHPP,
		H,
		G,
		LiczbaEwid
	}
}
