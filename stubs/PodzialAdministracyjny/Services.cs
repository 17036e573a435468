// Stand-in for the outside web service of the administrative division (Infra.XInfra.pl.infra.services.
// Services, a server that can't be had), as the town edit window FrmXSlMiastDM calls it: the town, commune,
// district and voivodeship of a postal code, and the town combo MiastaComboBox with its window of towns from the
// Internet FrmMiastaZInternetu: the towns whose name starts with a text. It answers from a local file: the table
// <INFRA_USLUGI>/PodzialAdministracyjny/KodyPocztowe.xml (DataTable.WriteXml with schema), one row a postal
// code and town, columns kodPocztowy, miejscowosc, gmina, powiat, wojewodztwo; no data is shipped. Called
// members only.
using System;
using System.Collections.Generic;
using System.Data;
using DaneInstallWS;

namespace Infra.XInfra.pl.infra.services
{
	/// <summary>Podział administracyjny miejscowości o danym kodzie pocztowym.</summary>
	public class PodzialAdministracyjny
	{
		public string kodPocztowy = "";
		public string miejscowosc = "";
		public string gmina = "";
		public string powiat = "";
		public string wojewodztwo = "";
	}

	/// <summary>Usługa podziału administracyjnego (zastępca odpowiadający z pliku lokalnego).</summary>
	public class Services
	{
		private const string Usluga = "PodzialAdministracyjny";

		/// <summary>Adres usługi; ustawienie wskazuje ten komputer.</summary>
		public string Url { get; set; }

		public Services()
		{
			Url = UslugaLokalna.Adres(Usluga);
		}

		/// <summary>
		/// Miejscowości o kodzie pocztowym (z kreską albo bez) z gminą, powiatem i województwem; brak - pusta
		/// tablica. Brak pliku danych usługi - wyjątek, jak niedostępna usługa.
		/// </summary>
		public PodzialAdministracyjny[] DajPodzialAdministracyjnyDlaKoduPocztowego(string kodPocztowy)
		{
			DataTable t = UslugaLokalna.CzytajTabele(Usluga, "KodyPocztowe.xml");
			List<PodzialAdministracyjny> wynik = new List<PodzialAdministracyjny>();
			foreach (DataRow r in t.Rows)
			{
				if (Kod(Convert.ToString(r["kodPocztowy"])) != Kod(kodPocztowy)) continue;
				wynik.Add(Z(r));
			}
			return wynik.ToArray();
		}

		/// <summary>
		/// Miejscowości, których nazwa zaczyna się od podanego tekstu (bez względu na wielkość liter), z kodem
		/// pocztowym, gminą, powiatem i województwem; brak - pusta tablica. Brak pliku danych usługi - wyjątek,
		/// jak niedostępna usługa.
		/// </summary>
		public PodzialAdministracyjny[] DajMiejscowosci(string nazwa)
		{
			DataTable t = UslugaLokalna.CzytajTabele(Usluga, "KodyPocztowe.xml");
			string szukana = (nazwa ?? "").Trim();
			List<PodzialAdministracyjny> wynik = new List<PodzialAdministracyjny>();
			foreach (DataRow r in t.Rows)
				if (Convert.ToString(r["miejscowosc"]).StartsWith(szukana, StringComparison.CurrentCultureIgnoreCase)) wynik.Add(Z(r));
			return wynik.ToArray();
		}

		private static PodzialAdministracyjny Z(DataRow r)
		{
			return new PodzialAdministracyjny
			{
				kodPocztowy = Convert.ToString(r["kodPocztowy"]),
				miejscowosc = Convert.ToString(r["miejscowosc"]),
				gmina = Convert.ToString(r["gmina"]),
				powiat = Convert.ToString(r["powiat"]),
				wojewodztwo = Convert.ToString(r["wojewodztwo"])
			};
		}

		private static string Kod(string kod) { return (kod ?? "").Replace("-", "").Trim(); }
	}
}
