// Stand-in for the online currency-rate sources (outside servers): the central bank's table of average
// rates that CntrlXTabKursowWalut.DajKursZBazyLubInternetu and FrmXTabKursowWalutDM ("Pobierz kursy z serwera")
// read (Infra.Internet.SrednieKursyWalut), and the rates web service whose availability FrmXTabKursowWalutDM checks
// (WalutownikWS.WalutownikWSClient.Test, then Close or Abort).
// They answer from a local file: <INFRA_USLUGI>/KursyWalut/KursySrednie.txt, one rate a line
// "yyyy-MM-dd;SYMBOL;kurs" (kurs with a dot); no data is shipped. Called members only.
using System;
using System.Globalization;
using System.IO;
using DaneInstallWS;

namespace Infra.Internet
{
	/// <summary>Średni kurs waluty z tabeli z dnia.</summary>
	public class SredniKursWaluty
	{
		public DateTime Data { get; set; }
		public decimal Kurs { get; set; }
	}

	/// <summary>Tabele średnich kursów walut (zastępca czytający plik lokalny).</summary>
	public static class SrednieKursyWalut
	{
		internal const string Usluga = "KursyWalut";

		internal static string Plik { get { return Path.Combine(UslugaLokalna.Katalog(Usluga), "KursySrednie.txt"); } }

		/// <summary>
		/// Kurs waluty z ostatniej tabeli opublikowanej nie później niż w podanym dniu; brak tabeli lub pliku - null.
		/// </summary>
		public static SredniKursWaluty DajKursWaluty(DateTime data, string syWaluty)
		{
			if (!File.Exists(Plik)) return null;
			SredniKursWaluty wynik = null;
			foreach (string linia in File.ReadAllLines(Plik))
			{
				string[] p = linia.Split(';');
				if (p.Length < 3 || !string.Equals(p[1].Trim(), syWaluty, StringComparison.OrdinalIgnoreCase)) continue;
				DateTime d = DateTime.ParseExact(p[0].Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
				if (d <= data.Date && (wynik == null || d > wynik.Data))
					wynik = new SredniKursWaluty { Data = d, Kurs = decimal.Parse(p[2].Trim(), CultureInfo.InvariantCulture) };
			}
			return wynik;
		}
	}
}

namespace Infra.XInfra.WalutownikWS
{
	/// <summary>Klient usługi kursów walut (zastępca: usługa jest dostępna, gdy jest plik kursów).</summary>
	public class WalutownikWSClient
	{
		public bool Test()
		{
			return File.Exists(Infra.Internet.SrednieKursyWalut.Plik);
		}

		/// <summary>Zamyka kanał klienta (zastępca nie otwiera kanału: nie ma czego zamykać).</summary>
		public void Close() { }

		/// <summary>Przerywa kanał klienta, gdy zamknięcie się nie uda (zastępca: nic do przerwania).</summary>
		public void Abort() { }
	}
}
