// Metody rozszerzające IRaportPostepu, bezpieczne dla raportu równego null (praca bez okna
// postępu), oraz sprawdzenie anulowania zgłaszające AnulujException.
namespace Infra.Standardy
{
	/// <summary>
	/// Wywołania raportu postępu, które nic nie robią, gdy raport jest null.
	/// </summary>
	public static class RaportPostepuRozszerzenia
	{
		/// <summary>
		/// Początek pracy złożonej z podanej liczby kroków.
		/// </summary>
		public static void RaportPoczatekPracyEx(this IRaportPostepu reporter, int liczbaKrokow)
		{
			if (reporter != null) reporter.RaportPoczatekPracy(liczbaKrokow);
		}

		/// <summary>
		/// Postęp o podaną liczbę kroków.
		/// </summary>
		public static void RaportPostepEx(this IRaportPostepu reporter, int kroki)
		{
			if (reporter != null) reporter.RaportPostep(kroki);
		}

		/// <summary>
		/// Nowy komunikat raportu.
		/// </summary>
		public static void RaportWiadomoscEx(this IRaportPostepu reporter, string wiadomosc)
		{
			if (reporter != null) reporter.RaportWiadomosc(wiadomosc);
		}

		/// <summary>
		/// Koniec pracy.
		/// </summary>
		public static void RaportKoniecPracyEx(this IRaportPostepu reporter)
		{
			if (reporter != null) reporter.RaportKoniecPracy();
		}

		/// <summary>
		/// Zgłasza AnulujException, gdy użytkownik anulował pracę. Zmian nie wycofuje: robi to
		/// wołający, który łapie wyjątek.
		/// </summary>
		public static void SprawdzAnulujEx(this IRaportPostepu reporter)
		{
			if (reporter != null && reporter.CzyAnulowano())
				throw new AnulujException();
		}
	}
}
