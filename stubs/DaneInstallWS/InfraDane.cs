// Stand-in for the install-data web service (DaneInstallWS.InfraDane.InfraDane, an outside
// server): versioned data sets (WOJEWODZTWA, POWIATY, GMINY, BANKI, PKDDzialy, PKD, ...) served
// from local files in <INFRA_USLUGI>/InfraDane: <KOD>.<wersja>.xml, each a DataTable written with
// its schema (DataTable.WriteXml(..., XmlWriteMode.WriteSchema)). SQL commands sent to the service's
// database (WykonajSQL) are appended to Komendy.sql there. Called members only.
using System;
using System.IO;

namespace DaneInstallWS.InfraDane
{
	/// <summary>
	/// Usługa danych instalacyjnych (zastępca odpowiadający z plików lokalnych).
	/// </summary>
	public class InfraDane
	{
		private const string Usluga = "InfraDane";

		/// <summary>
		/// Najnowsza wersja zestawu danych o podanym kodzie, jaką ma usługa; gdy usługa nie ma
		/// nowszej niż pWersjaDanych - pWersjaDanych (0, gdy zestawu brak). pL1, pL2 - wersja
		/// programu pytającego (zestawy nie są od niej zależne).
		/// </summary>
		public int DajWersjeDanych(string pKodDanych, int pWersjaDanych, int pL1, int pL2)
		{
			int najnowsza = pWersjaDanych;
			foreach (string plik in Directory.GetFiles(UslugaLokalna.Katalog(Usluga), pKodDanych + ".*.xml"))
			{
				string nazwa = Path.GetFileNameWithoutExtension(plik);
				int wersja;
				if (string.Equals(nazwa.Substring(0, nazwa.LastIndexOf('.')), pKodDanych, StringComparison.OrdinalIgnoreCase)
					&& int.TryParse(nazwa.Substring(nazwa.LastIndexOf('.') + 1), out wersja) && wersja > najnowsza)
					najnowsza = wersja;
			}
			return najnowsza;
		}

		/// <summary>
		/// Zestaw danych w podanej wersji jako tekst XML tabeli (ze schematem).
		/// </summary>
		public string DajDane(string pKodDanych, int pWersjaDanych)
		{
			string plik = Path.Combine(UslugaLokalna.Katalog(Usluga), pKodDanych + "." + pWersjaDanych + ".xml");
			if (!File.Exists(plik))
				throw new InvalidOperationException("Brak danych " + pKodDanych + " w wersji " + pWersjaDanych);
			return File.ReadAllText(plik);
		}

		/// <summary>
		/// Polecenie SQL w bazie usługi. Bazy usługi tu nie ma: zastępca dopisuje polecenie do pliku
		/// Komendy.sql w katalogu usługi i odpowiada "true", jak usługa po wykonaniu bez błędu.
		/// </summary>
		public string WykonajSQL(string pSQL)
		{
			File.AppendAllText(Path.Combine(UslugaLokalna.Katalog(Usluga), "Komendy.sql"),
				pSQL + Environment.NewLine, System.Text.Encoding.UTF8);
			return "true";
		}
	}
}
