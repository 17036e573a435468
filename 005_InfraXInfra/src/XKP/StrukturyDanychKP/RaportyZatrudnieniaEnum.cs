// Options and values of the employment reports (Infra.KP.RaportyZatrudnienia): range of contract
// changes, sex of a person and the statistical criterion of the new-hires forms. Written from their
// callers (RaportMiesiecznyWarunki, CntrlRaportyZatrudnienia*, NowaPrzyjFormularze).
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>Zakres zmian umów w raporcie ruchu zatrudnienia.</summary>
	public enum ZakresZmianEnum {
		/// <summary>tylko przyjęcia i odejścia osób z ewidencji zatrudnionych</summary>
		TylkoZmianyOsobWEwidencjiZatrudnionych = 0,
		/// <summary>także kolejne umowy i przedłużenia</summary>
		WszystkieZmianyUmow
	}

	/// <summary>Płeć osoby.</summary>
	public enum PlecEnum {
		Kobieta = 0,
		K = Kobieta,
		Mezczyzna,
		M = Mezczyzna
	}

	/// <summary>Kryterium statystyczne zestawienia przyjęć.</summary>
	public enum KryteriaStatystyczneEnum {
		Brak = 0,
		RodzajStanowiskaPracy,
		SystemPlacy,
		StanowiskoPracy,
		EmeryciRencisci,
		Mlodociani,
		StopienNiepelnosprawnosci,
		KodWyksztalcenia,
		KodZawodu,
		Wszystkie
	}
}
