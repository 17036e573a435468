// Options of KP reports: level of sums and report variant.
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>Poziom sum raportu.</summary>
	public enum PoziomSumEnum {
		/// <summary>tylko suma ogółem</summary>
		Ogolem = 0,
		Zbiorczy = Ogolem,
		Zbiorcze = Ogolem,
		TylkoSumyCalosciowe = Ogolem,
		/// <summary>sumy wg komórek organizacyjnych</summary>
		WgKomorek,
		WgKomorekOrganizacyjnych = WgKomorek,
		/// <summary>wszystkie poziomy sum</summary>
		Wszystkie
	}

	/// <summary>Wariant raportu: imienny (osoby) albo zbiorczy/statystyczny.</summary>
	public enum WariantRaportuEnum {
		Imienny = 0,
		Imienne = Imienny,
		RaportImienny = Imienny,
		Szczegolowy = Imienny,
		Zbiorczy,
		Statystyczny,
		Statystyczne = Statystyczny,
		ZestStatystyczne = Statystyczny,
		Wstepny
	}
}
