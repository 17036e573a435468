// Status of a contract (realizacja, zawieszona, wygasła, zakończona, odwołana) and the employment
// groups that reports filter by (codes of StatusZatrudnienia).
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Status umowy / grupa osób wg statusu zatrudnienia.
	/// </summary>
	public enum StatusUmowyEnum {
		Wszystkie = 0,
		Wszyscy = Wszystkie,
		Realizacja,
		Aktywne = Realizacja,
		Wszystkie_czynne = Realizacja,
		Zawieszona,
		Wygasła,
		Zakończona,
		Wszystkie_pasywne = Zakończona,
		Passive = Zakończona,
		Odwołana,
		WczesniejZatrudniony,
		/// <summary>status zatrudnienia 'P'</summary>
		Pracownicy,
		/// <summary>status zatrudnienia 'U'</summary>
		Uczniowie,
		/// <summary>status zatrudnienia 'S'</summary>
		Stazyci,
		Stazysci = Stazyci,
		/// <summary>status zatrudnienia 'T'</summary>
		Tymczasowi,
		/// <summary>status zatrudnienia 'A'</summary>
		Zleceniobiorcy,
		/// <summary>status zatrudnienia 'O'</summary>
		Obcy,
		/// <summary>umowa o pracę aktywna (raporty zatrudnienia); różna od Realizacja (umowy cywilnoprawne)</summary>
		Aktywna
	}
}
