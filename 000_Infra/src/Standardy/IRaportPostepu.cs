// Interfejs raportowania postępu długiej pracy (pasek postępu, komunikat, anulowanie);
// implementują go okna i wątki postępu z Infra.Formy.
namespace Infra.Standardy
{
	/// <summary>
	/// Raport postępu pracy wykonywanej w tle: liczba kroków, kolejne kroki, komunikat
	/// i sprawdzenie, czy użytkownik anulował pracę.
	/// </summary>
	public interface IRaportPostepu
	{
		/// <summary>
		/// Początek pracy złożonej z podanej liczby kroków.
		/// </summary>
		void RaportPoczatekPracy(int liczbaKrokow);

		/// <summary>
		/// Postęp pracy o podaną liczbę kroków.
		/// </summary>
		void RaportPostep(int kroki);

		/// <summary>
		/// Zastępuje wyświetlany komunikat nowym.
		/// </summary>
		void RaportWiadomosc(string wiadomosc);

		/// <summary>
		/// Koniec pracy.
		/// </summary>
		void RaportKoniecPracy();

		/// <summary>
		/// Czy użytkownik zażądał anulowania pracy.
		/// </summary>
		bool CzyAnulowano();

		/// <summary>
		/// Ustawiane przez pracę, gdy obsłużyła żądanie anulowania (wycofała zmiany i zakończyła się).
		/// </summary>
		bool AnulowaniePrzetworzone { get; set; }
	}
}
