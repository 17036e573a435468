// Stand-in for the MDF web service of the company-data lookup (an outside server: search of a
// contractor in the REGON register, BIR), as CntrlXSlKth.DajBIRKontrahenta calls it
// (Infra.XInfra.MDFWebServices.WebService.KontrahentBIR). It answers from a local file: the table
// <INFRA_USLUGI>/MDF/BIR.xml (DataTable.WriteXml with schema), one contractor a row, columns named
// as the fields of BIRKontrahent; no data is shipped. Called members only.
using System;
using System.Data;
using System.Reflection;
using DaneInstallWS;

namespace Infra.XInfra.MDFWebServices
{
	/// <summary>Dane kontrahenta z rejestru REGON, jak je zwraca usługa.</summary>
	public class BIRKontrahent
	{
		public string nazwa = "";
		public string nazwaSkrocona = "";
		public string adSiedzKraj_Symbol = "";
		public string adSiedzKraj_Nazwa = "";
		public string adSiedzWojewodztwo_Symbol = "";
		public string adSiedzWojewodztwo_Nazwa = "";
		public string adSiedzPowiat_Symbol = "";
		public string adSiedzPowiat_Nazwa = "";
		public string adSiedzGmina_Symbol = "";
		public string adSiedzGmina_Nazwa = "";
		public string adSiedzKodPocztowy = "";
		public string adSiedzMiejscowoscPoczty_Symbol = "";
		public string adSiedzMiejscowoscPoczty_Nazwa = "";
		public string adSiedzMiejscowosc_Symbol = "";
		public string adSiedzMiejscowosc_Nazwa = "";
		public string adSiedzUlica_Symbol = "";
		public string adSiedzUlica_Nazwa = "";
		public string adSiedzNumerNieruchomosci = "";
		public string adSiedzNumerLokalu = "";
		public string numerTelefonu = "";
		public string numerFaksu = "";
		public string adresEmail = "";
		public string adresStronyinternetowej = "";
		public string nip = "";
		public string regon = "";
		public string krs = "";
		public bool fizyczna = false;
	}

	/// <summary>Usługa MDF (zastępca odpowiadający z pliku lokalnego).</summary>
	public class WebService
	{
		private const string Usluga = "MDF";

		/// <summary>Adres usługi; ustawienie wskazuje ten komputer.</summary>
		public string Url { get; set; }

		public WebService()
		{
			Url = UslugaLokalna.Adres(Usluga);
		}

		/// <summary>
		/// Kontrahent o numerze REGON, NIP albo KRS (pierwszy podany i zgodny); brak - null. Brak pliku
		/// danych usługi - wyjątek, jak niedostępna usługa.
		/// </summary>
		public BIRKontrahent KontrahentBIR(string pRegon, string pNIP, string pKRS)
		{
			DataTable t = UslugaLokalna.CzytajTabele(Usluga, "BIR.xml");
			foreach (DataRow r in t.Rows)
			{
				if (!Zgodny(r, "regon", pRegon) && !Zgodny(r, "nip", pNIP) && !Zgodny(r, "krs", pKRS)) continue;
				BIRKontrahent k = new BIRKontrahent();
				foreach (FieldInfo f in typeof(BIRKontrahent).GetFields())
				{
					if (!t.Columns.Contains(f.Name) || r.IsNull(f.Name)) continue;
					f.SetValue(k, f.FieldType == typeof(bool) ? (object)Convert.ToBoolean(r[f.Name]) : Convert.ToString(r[f.Name]));
				}
				return k;
			}
			return null;
		}

		private static bool Zgodny(DataRow r, string kolumna, string wartosc)
		{
			if (string.IsNullOrEmpty(wartosc) || !r.Table.Columns.Contains(kolumna) || r.IsNull(kolumna)) return false;
			return Normalny(Convert.ToString(r[kolumna])) == Normalny(wartosc);
		}

		private static string Normalny(string numer) { return (numer ?? "").Replace("-", "").Replace(" ", "").Trim(); }
	}
}
