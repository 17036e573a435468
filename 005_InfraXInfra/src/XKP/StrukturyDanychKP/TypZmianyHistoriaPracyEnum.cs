// Kind of a change in the employment history (typZmiany of KPKHP) and of the documents made from it.
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>Typ zmiany historii pracy (kody jak TypZmianyHistoriaPracy).</summary>
	public enum TypZmianyHistoriaPracyEnum {
		/// <summary>nowa umowa ('U')</summary>
		Dodanie = 0,
		DataUmowyOd = Dodanie,
		SkutecznoscUmowy = Dodanie,
		/// <summary>aneks ('A')</summary>
		Zmiana,
		/// <summary>zawieszenie ('C')</summary>
		zawieszenie,
		/// <summary>zakończenie umowy ('Z')</summary>
		ZakonczenieUmowy,
		Wyniagniecie = ZakonczenieUmowy,
		/// <summary>płace ('P')</summary>
		Rachunek,
		/// <summary>wydanie ('W')</summary>
		Wydanie,
		/// <summary>staż ('S')</summary>
		Staz
	}
}
