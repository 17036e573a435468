// Modes in which dictionary windows and edit windows of KP and XInfra are opened.
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Tryb pracy słownika: pełna obsługa (z menu) albo pomoc (wybór pozycji dla wołającego).
	/// </summary>
	public enum TrybPracySlownikaEnum {
		PelnaObsluga = 0,
		PracaStandardowa = PelnaObsluga,
		Normalny = PelnaObsluga,
		menu_okno = PelnaObsluga,
		Edycja = PelnaObsluga,
		Modyf = PelnaObsluga,
		Wywolanie = PelnaObsluga,
		PelnaObslugaDlaPkt2 = PelnaObsluga,
		/// <summary>wybór pozycji: okno zwraca wybraną pozycję</summary>
		Pomoc,
		pomoc = Pomoc,
		POMOC = Pomoc,
		Wybor = Pomoc,
		WYBOR = Pomoc,
		Single = Pomoc,
		Wyszukiwanie = Pomoc,
		HelpKontekstowe = Pomoc,
		TylkoWyborSlowaWOsobie = Pomoc,
		TylkoFunkcjePomocnicze = Pomoc,
		/// <summary>wybór wielu pozycji</summary>
		Multi,
		WybieranieWspolneSloWOsoby = Multi,
		/// <summary>pełna obsługa bez możliwości wyboru pozycji</summary>
		PelnaObslugaBezWyboru,
		/// <summary>wybór pozycji z dostępną pełną obsługą słownika</summary>
		PomocZPelnaObsluga,
		TylkoFunkcjePomocniczeZPelnaObsluga = PomocZPelnaObsluga,
		/// <summary>tylko przeglądanie</summary>
		ReadOnly,
		PodgladJedynieDoOdczytu = ReadOnly
	}

	/// <summary>
	/// Tryb okna edycji pozycji: dopisanie nowej, modyfikacja istniejącej lub przeglądanie.
	/// </summary>
	public enum TrybPracyDopiszModyfikujEnum {
		Dopisz = 0,
		dopisz = Dopisz,
		DopiszNowy = Dopisz,
		dopisywanie = Dopisz,
		Modyfikuj,
		modyfikuj = Modyfikuj,
		ModyfikujIstniejacy = Modyfikuj,
		modyfikowanie = Modyfikuj,
		Przegladanie,
		przegladanie = Przegladanie
	}

	/// <summary>
	/// Tryb pracy okna: przeglądanie, edycja, dopisywanie.
	/// </summary>
	public enum TrybPracyOknaEnum {
		Przegladanie = 0,
		przegladanie = Przegladanie,
		PrzegladanieDanych = Przegladanie,
		TrybPodgladu = Przegladanie,
		Edycja,
		EDYCJA = Edycja,
		Edycji = Edycja,
		TrybEdycji = Edycja,
		Modyfikacja = Edycja,
		dopisywanie,
		/// <summary>tryb ustalany przez interfejs wołającego</summary>
		wgInterfejs
	}
}
