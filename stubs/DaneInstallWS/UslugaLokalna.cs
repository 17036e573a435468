// Shared part of the web-service stand-ins in stubs/DaneInstallWS and stubs/QualeMex: where they
// answer from. The outside servers can't be had; a setting points the services at this machine:
// the environment variable INFRA_USLUGI names the folder that holds each service's files
// (<folder>/<service>/...); without it the folder "uslugi" beside the running program is used.
using System;
using System.Data;
using System.IO;

namespace DaneInstallWS
{
	/// <summary>
	/// Miejsce, z którego zastępcy usług sieciowych czytają i do którego zapisują dane.
	/// </summary>
	public static class UslugaLokalna
	{
		/// <summary>Nazwa zmiennej środowiskowej wskazującej katalog usług na tym komputerze.</summary>
		public const string ZmiennaKatalogu = "INFRA_USLUGI";

		/// <summary>Katalog danych usługi o podanej nazwie (zakładany, gdy go nie ma).</summary>
		public static string Katalog(string usluga)
		{
			string baza = Environment.GetEnvironmentVariable(ZmiennaKatalogu);
			if (string.IsNullOrEmpty(baza))
				baza = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "uslugi");
			string katalog = Path.Combine(baza, usluga);
			Directory.CreateDirectory(katalog);
			return katalog;
		}

		/// <summary>Adres usługi: plik:// katalogu usługi na tym komputerze.</summary>
		public static string Adres(string usluga)
		{
			return new Uri(Katalog(usluga) + Path.DirectorySeparatorChar).AbsoluteUri;
		}

		/// <summary>
		/// Tabela zapisana w pliku XML usługi (format DataTable.WriteXml ze schematem). Brak pliku -
		/// wyjątek, jak niedostępna usługa.
		/// </summary>
		public static DataTable CzytajTabele(string usluga, string plik)
		{
			string sciezka = Path.Combine(Katalog(usluga), plik);
			if (!File.Exists(sciezka))
				throw new InvalidOperationException("Usługa " + usluga + " nie ma danych: " + sciezka);
			DataTable t = new DataTable();
			t.ReadXml(sciezka);
			return t;
		}
	}
}
