// Domain class of the tax office dictionary (table XSlUS), missing from the parts; written from
// its callers (001 DaneInst.WczytajUS, 002 ImportMagic.GenXSlUS, 003 CntrlKPPla, CntrlKPDOKPRAC,
// ctrlxkopewos, 005 CntrlXNotatnik, CntrlRefleksja): read, add, next number, look-ups.
using System;
using System.Data;
using Infra.Standardy;
using Infra.Formy;

namespace Infra.XInfra
{
	/// <summary>
	/// Słownik urzędów skarbowych (tabela XSlUS, klucz NrUS).
	/// </summary>
	[InitDb]
	[InitUpr]
	public class XSlUS : IKlasaDziedzinowa, IDajWszystko
	{
		static Infra.Bazy.DostepBd baza;
		static Infra.Bezpieczenstwo.Uprawnienia upr;
		public static void SetBaza(Infra.Bazy.DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Infra.Bezpieczenstwo.Uprawnienia upr1) { upr = upr1; }

		private const string Kolumny = "nrUS, kodEUS, nzUS1, nzUS2, nazwaSkr, kodPoczt, nrMiasta, ulica, nrDomu, nrMieszk, oper, dataCzas";

		/// <summary>Numer urzędu w słowniku (kolejny, jako tekst).</summary>
		public string nrUS = "";
		/// <summary>Kod urzędu w e-deklaracjach (4 znaki, pierwsze dwa - województwo).</summary>
		public string kodEUS = "";
		public string nzUS1 = "";
		public string nzUS2 = "";
		public string nazwaSkr = "";
		public string kodPoczt = "";
		/// <summary>Miejscowość (XSlMiast); null - brak.</summary>
		public int? nrMiasta = null;
		public string ulica = "";
		public string nrDomu = "";
		public string nrMieszk = "";
		public string oper = "";
		public DateTime dataCzas = Convert.ToDateTime("1-1-1753");

		public XSlUS() { }

		#region Statyczne metody obslugi bazy
		/// <summary>Wszystkie urzędy do tabeli nazwaTabeli zbioru ds (klucz NrUS).</summary>
		public static DataSet DajWszystko(DataSet ds, string nazwaTabeli)
		{
			baza.PolDajDS_DA("select " + Kolumny + " from XSlUS", nazwaTabeli, ds);
			if (ds.Tables[nazwaTabeli].PrimaryKey.Length == 0 && ds.Tables[nazwaTabeli].Columns.Contains("NrUS"))
				ds.Tables[nazwaTabeli].PrimaryKey = new DataColumn[] { ds.Tables[nazwaTabeli].Columns["NrUS"] };
			return ds;
		}
		/// <summary>Urząd o podanym numerze; null, gdy go nie ma.</summary>
		public static XSlUS DajObiekt(string nrUS)
		{
			if (nrUS == null) return null;
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XSlUS where NrUS=@0", nrUS, DbType.AnsiString, Math.Max(1, nrUS.Length));
			return dt.Rows.Count > 0 ? DataRow2XSlUS(dt.Rows[0]) : null;
		}
		public static bool CzyIstnieje(string nrUS)
		{
			return nrUS != null && baza.PolDajInt("select count(*) from XSlUS where NrUS=@0", nrUS, DbType.AnsiString, Math.Max(1, nrUS.Length)) > 0;
		}
		/// <summary>Czy jest urząd o podanym kodzie e-deklaracji.</summary>
		public static bool CzyIstniejeDlaKodEUS(string kodEUS)
		{
			return baza.PolDajInt("select count(*) from XSlUS where KodEUS=@0", kodEUS, DbType.AnsiString, Math.Max(1, kodEUS.Length)) > 0;
		}
		/// <summary>
		/// Numer urzędu o podanym adresie (kod pocztowy, ulica, nr domu); pusty, gdy takiego nie ma.
		/// </summary>
		public static string DajNrUs(string kodPoczt, string ulica, string nrDomu)
		{
			kodPoczt = kodPoczt ?? ""; ulica = ulica ?? ""; nrDomu = nrDomu ?? "";
			DataTable dt = baza.PolDajDT_DA("select NrUS from XSlUS where KodPoczt=@0 and Ulica=@1 and NrDomu=@2 order by NrUS",
				kodPoczt, DbType.AnsiString, Math.Max(1, kodPoczt.Length),
				ulica, DbType.String, Math.Max(1, ulica.Length),
				nrDomu, DbType.AnsiString, Math.Max(1, nrDomu.Length));
			return dt.Rows.Count > 0 ? dt.Rows[0]["NrUS"].ToString() : "";
		}
		public static XSlUS DataRow2XSlUS(DataRow dr)
		{
			XSlUS x = new XSlUS();
			x.nrUS = dr["NrUS"].ToString();
			x.kodEUS = dr["KodEUS"].ToString();
			x.nzUS1 = dr["NzUS1"].ToString();
			x.nzUS2 = dr["NzUS2"].ToString();
			x.nazwaSkr = dr["NazwaSkr"].ToString();
			x.kodPoczt = dr["KodPoczt"].ToString();
			x.nrMiasta = dr["NrMiasta"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["NrMiasta"]);
			x.ulica = dr["Ulica"].ToString();
			x.nrDomu = dr["NrDomu"].ToString();
			x.nrMieszk = dr["NrMieszk"].ToString();
			x.oper = dr["Oper"].ToString();
			if (dr["DataCzas"] != DBNull.Value) x.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
			return x;
		}
		#endregion

		/// <summary>Wszystkie urzędy do tabeli "XSlUS" zbioru ds (słownik nie zależy od okresu ani symbolu).</summary>
		public DataSet DajWszystkoOkresO(DataSet ds, string sySlow)
		{
			return DajWszystko(ds, "XSlUS");
		}

		/// <summary>Następny wolny numer urzędu (największy numer liczbowy + 1).</summary>
		public int DajNumerKolejny()
		{
			int max = 0, n;
			foreach (DataRow r in baza.PolDajDT_DA("select NrUS from XSlUS").Rows)
				if (int.TryParse(r["NrUS"].ToString().Trim(), out n) && n > max)
					max = n;
			return max + 1;
		}

		/// <summary>Pełna nazwa urzędu (obie linie nazwy).</summary>
		public string DajNazwePelna()
		{
			return ((nzUS1 ?? "") + " " + (nzUS2 ?? "")).Trim();
		}

		public bool Dopisz()
		{
			baza.PolBezW("insert into XSlUS(NrUS, KodEUS, NzUS1, NzUS2, NazwaSkr, KodPoczt, NrMiasta, Ulica, NrDomu, NrMieszk, Oper, DataCzas)"
				+ " values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11)",
				nrUS, DbType.AnsiString, Math.Max(1, nrUS.Length),
				kodEUS ?? "", DbType.AnsiString, Math.Max(1, (kodEUS ?? "").Length),
				nzUS1 ?? "", DbType.String, Math.Max(1, (nzUS1 ?? "").Length),
				nzUS2 ?? "", DbType.String, Math.Max(1, (nzUS2 ?? "").Length),
				nazwaSkr ?? "", DbType.String, Math.Max(1, (nazwaSkr ?? "").Length),
				kodPoczt ?? "", DbType.AnsiString, Math.Max(1, (kodPoczt ?? "").Length),
				nrMiasta.HasValue && nrMiasta.Value > 0 ? (object)nrMiasta.Value : DBNull.Value, DbType.Int32, 4,
				ulica ?? "", DbType.String, Math.Max(1, (ulica ?? "").Length),
				nrDomu ?? "", DbType.AnsiString, Math.Max(1, (nrDomu ?? "").Length),
				nrMieszk ?? "", DbType.AnsiString, Math.Max(1, (nrMieszk ?? "").Length),
				oper ?? "", DbType.AnsiString, Math.Max(1, (oper ?? "").Length),
				dataCzas, DbType.DateTime, 8);
			return true;
		}

		#region Implementacja IKlasaDziedzinowa
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return DajObiekt(klucz); }
		public bool I_SprawdzPoprawnosc(string klucz) { return CzyIstnieje(klucz); }
		public string I_PobierzOpis(string klucz) { XSlUS x = DajObiekt(klucz); return x == null ? "" : x.DajNazwePelna(); }
		public string I_DajKlucz() { return this.nrUS; }
		#endregion
	}
}
