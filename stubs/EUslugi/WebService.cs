// Stand-in for the e-services server (an outside server: the repository where employees file leave
// requests, from which KP takes them and to which it sends the acceptance or rejection; the server
// e-mails the employee). It answers from local files in <INFRA_USLUGI>/EUslugi: Wnioski.txt holds
// the requests waiting on the server, one a line "Id;NrEwid;KodAbsencji;OdDnia;DoDnia;DataWniosku"
// (dates yyyy-MM-dd); a request taken by KP leaves the file; each answer is appended to
// Odpowiedzi.txt as "Id;A|O;uzasadnienie" (A - accepted, O - rejected), standing for the e-mail.
using System;
using System.IO;
using System.Linq;
using System.Text;
using DaneInstallWS;

namespace EUslugi
{
	/// <summary>
	/// Serwer e-usług: wnioski urlopowe (zastępca odpowiadający z plików lokalnych).
	/// </summary>
	public class WebService
	{
		private const string Usluga = "EUslugi";

		/// <summary>Adres usługi; ustawienie wskazuje ten komputer.</summary>
		public string Url { get; set; }

		public WebService()
		{
			Url = UslugaLokalna.Adres(Usluga);
		}

		private static string Plik(string nazwa)
		{
			return Path.Combine(UslugaLokalna.Katalog(Usluga), nazwa);
		}

		/// <summary>Wnioski urlopowe czekające na serwerze (wiersze "Id;NrEwid;KodAbsencji;OdDnia;DoDnia;DataWniosku").</summary>
		public string[] KPDajWnioskiUrlopowe()
		{
			string plik = Plik("Wnioski.txt");
			return File.Exists(plik) ? File.ReadAllLines(plik, Encoding.UTF8).Where(l => l.Trim() != "").ToArray() : new string[0];
		}

		/// <summary>Wniosek pobrany do KP schodzi z serwera.</summary>
		public void KPPotwierdzPobranieWniosku(string id)
		{
			string plik = Plik("Wnioski.txt");
			if (!File.Exists(plik)) return;
			File.WriteAllLines(plik, File.ReadAllLines(plik, Encoding.UTF8).Where(l => l.Split(';')[0].Trim() != id).ToArray(), Encoding.UTF8);
		}

		/// <summary>Odpowiedź na wniosek (akceptacja albo odrzucenie z uzasadnieniem) dla pracownika; wniosek schodzi z serwera.</summary>
		public void KPOdpowiedzNaWniosek(string id, bool akceptacja, string uzasadnienie)
		{
			KPPotwierdzPobranieWniosku(id);
			File.AppendAllText(Plik("Odpowiedzi.txt"), id + ";" + (akceptacja ? "A" : "O") + ";" + (uzasadnienie ?? "").Replace(";", ",").Replace(Environment.NewLine, " ")
				+ Environment.NewLine, Encoding.UTF8);
		}
	}
}
