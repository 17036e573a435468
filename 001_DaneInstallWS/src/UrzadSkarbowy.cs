// Missing class of 001 (its caller is DaneInst.WczytajUS): a tax office as the install-data
// service lists it (data set URZEDYSKARBOWE: KodUrzedu, Nazwa, Miasto, KodPocztowy, Ulica), and
// the list of all offices keyed by the office code (first two characters: the province code).
using System;
using System.Collections.Generic;
using System.Data;

namespace DaneInstallWS
{
	/// <summary>
	/// Urząd skarbowy z wykazu usługi danych instalacyjnych.
	/// </summary>
	public class UrzadSkarbowy
	{
		/// <summary>Kod zestawu danych urzędów w usłudze danych instalacyjnych.</summary>
		public const string KodDanych = "URZEDYSKARBOWE";

		/// <summary>Nazwa urzędu.</summary>
		public string Name { get; set; }
		/// <summary>Miejscowość siedziby.</summary>
		public string City { get; set; }
		/// <summary>Kod pocztowy.</summary>
		public string PostalCode { get; set; }
		/// <summary>Ulica z numerem.</summary>
		public string StreetAddress { get; set; }

		/// <summary>
		/// Wszystkie urzędy z najnowszej wersji wykazu w usłudze, według kodu urzędu. Pusty słownik,
		/// gdy usługa wykazu nie ma.
		/// </summary>
		public Dictionary<String, UrzadSkarbowy> DajUrzedySkarbowe()
		{
			Dictionary<String, UrzadSkarbowy> wynik = new Dictionary<string, UrzadSkarbowy>();
			InfraDane.InfraDane usluga = new InfraDane.InfraDane();
			int wersja = usluga.DajWersjeDanych(KodDanych, 0, 0, 0);
			if (wersja == 0)
				return wynik;
			DataTable t = new DataTable();
			t.ReadXml(new System.IO.StringReader(usluga.DajDane(KodDanych, wersja)));
			foreach (DataRow r in t.Rows)
			{
				string kod = r["KodUrzedu"].ToString().Trim();
				if (kod.Length < 2 || wynik.ContainsKey(kod))
					continue;
				wynik.Add(kod, new UrzadSkarbowy
				{
					Name = r["Nazwa"].ToString().Trim(),
					City = r["Miasto"].ToString().Trim(),
					PostalCode = r["KodPocztowy"].ToString().Trim(),
					StreetAddress = r["Ulica"].ToString().Trim()
				});
			}
			return wynik;
		}
	}
}
