// Stand-in for the client web-site service (QualeMex.WebService, an outside server): the
// passwords accepted for the client's web site and its users are read from local files in
// <INFRA_USLUGI>/QualeMex (HaslaKP.txt: "nrEwid;eMail;hasło" lines, HaslaFK.txt:
// "sySlowRdAnal;slAnal;eMail;hasło" lines, Uzytkownicy.txt: one user a line); files the caller
// sends are written to <INFRA_USLUGI>/QualeMex/Pliki. Called members only.
using System;
using System.IO;
using DaneInstallWS;

namespace QualeMex
{
	/// <summary>
	/// Usługa strony klienta (zastępca odpowiadający z plików lokalnych).
	/// </summary>
	public partial class WebService
	{
		private const string Usluga = "QualeMex";

		/// <summary>Adres usługi; ustawienie wskazuje ten komputer (dane są zawsze w katalogu usługi).</summary>
		public string Url { get; set; }

		public WebService()
		{
			Url = UslugaLokalna.Adres(Usluga);
		}

		/// <summary>Hasło pracownika (nr ewidencyjny i e-mail) do strony; pusty - brak.</summary>
		public string KPPodajHaslo(int pNrEwid, string pEMail)
		{
			return Szukaj("HaslaKP.txt", pNrEwid.ToString(), pEMail ?? "");
		}

		/// <summary>
		/// Hasło kontrahenta (słownik i analityka, e-mail) do strony; pusty - brak. Imię i nazwisko
		/// służą usłudze tylko do opisu.
		/// </summary>
		public string FKRPodajHaslo(string pSySlowRdAnal, string pSlAnal, string pImie, string pNazwisko, string pEmail, bool pAkceptuj)
		{
			return Szukaj("HaslaFK.txt", pSySlowRdAnal ?? "", pSlAnal ?? "", pEmail ?? "");
		}

		/// <summary>Czy użytkownik jest znany usłudze.</summary>
		public bool Sprawdz(string pUser)
		{
			string plik = Path.Combine(UslugaLokalna.Katalog(Usluga), "Uzytkownicy.txt");
			if (!File.Exists(plik)) return false;
			foreach (string linia in File.ReadAllLines(plik))
				if (string.Equals(linia.Trim(), pUser ?? "", StringComparison.OrdinalIgnoreCase))
					return true;
			return false;
		}

		/// <summary>Zapisuje plik na stronie; zwraca pusty tekst albo opis błędu.</summary>
		public string PlikDoWS(string pPlik, byte[] pBufor)
		{
			try
			{
				string katalog = Path.Combine(UslugaLokalna.Katalog(Usluga), "Pliki");
				Directory.CreateDirectory(katalog);
				File.WriteAllBytes(Path.Combine(katalog, Path.GetFileName(pPlik)), pBufor ?? new byte[0]);
				return "";
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		/// <summary>Ostatnie pole wiersza, którego pierwsze pola (bez wielkości liter) są równe podanym.</summary>
		private static string Szukaj(string nazwaPliku, params string[] klucz)
		{
			string plik = Path.Combine(UslugaLokalna.Katalog(Usluga), nazwaPliku);
			if (!File.Exists(plik)) return "";
			foreach (string linia in File.ReadAllLines(plik))
			{
				string[] pola = linia.Split(';');
				if (pola.Length != klucz.Length + 1) continue;
				bool zgodny = true;
				for (int i = 0; i < klucz.Length && zgodny; i++)
					zgodny = string.Equals(pola[i].Trim(), klucz[i].Trim(), StringComparison.OrdinalIgnoreCase);
				if (zgodny) return pola[klucz.Length].Trim();
			}
			return "";
		}
	}
}
