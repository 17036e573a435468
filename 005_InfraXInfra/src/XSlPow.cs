// Domain class of the county dictionary (table XSlPow): read, add, renumber GUS codes.
using System;
using System.Data;
using Infra.Standardy;
using Infra.Formy;

namespace Infra.XInfra
{
	/// <summary>
	/// Słownik powiatów (tabela XSlPow).
	/// </summary>
	[InitDb]
	[InitUpr]
	public class XSlPow : IKlasaDziedzinowa
	{
		static Infra.Bazy.DostepBd baza;
		static Infra.Bezpieczenstwo.Uprawnienia upr;
		public static void SetBaza(Infra.Bazy.DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Infra.Bezpieczenstwo.Uprawnienia upr1) { upr = upr1; }

		private const string Kolumny = "lpPow, syWoj, kodGus, nPowiat, status, oper, dataCzas";

		public string nPowiat = "";
		public string syWoj = "";
		public Int32 lpPow = 0;
		public string status = "";
		/// <summary>Kod GUS: 2 cyfry województwa + 2 cyfry powiatu.</summary>
		public string kodGus = "";
		public string oper = "";
		public DateTime dataCzas = Convert.ToDateTime("1-1-1753");

		public XSlPow(string nPowiat, string syWoj, int lpPow, string status, string kodGus, string oper, DateTime dataCzas)
		{
			this.nPowiat = nPowiat;
			this.syWoj = syWoj;
			this.lpPow = lpPow;
			this.status = status;
			this.kodGus = kodGus;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}
		public XSlPow() { }

		#region Statyczne metody obslugi bazy
		/// <summary>Wszystkie powiaty do tabeli "XSlPow" zbioru ds (klucz LpPow).</summary>
		public static DataSet DajWszystko(DataSet ds)
		{
			// Fills (or adds to) the table named "XSlPow" in ds with every county, in no set
			// order.
			baza.PolDajDS_DA("select " + Kolumny + " from XSlPow", "XSlPow", ds);
			// The key is set only when the table has none yet, so repeated calls on the same
			// DataSet don't reassign it; with LpPow as primary key, callers can use Rows.Find by
			// county number.
			if (ds.Tables["XSlPow"].PrimaryKey.Length == 0)
				ds.Tables["XSlPow"].PrimaryKey = new DataColumn[] { ds.Tables["XSlPow"].Columns["LpPow"] };
			return ds;
		}
		/// <summary>Numery, nazwy i województwa powiatów do tabeli siatki "PowiatyGrid", wg nazwy.</summary>
		public static DataSet DajWszystkoNazwaSymbolSyWoj(DataSet ds)
		{
			baza.PolDajDS_DA("select lpPow, nPowiat, syWoj from XSlPow order by nPowiat", "PowiatyGrid", ds);
			return ds;
		}
		/// <summary>Numery i nazwy powiatów jednego województwa do tabeli "XSlPow", wg nazwy.</summary>
		public static DataSet DajWszystkoNazwaSymbolDlaWoj(DataSet ds, string syWoj)
		{
			baza.PolDajDS_DA("select lpPow, nPowiat, syWoj from XSlPow where SyWoj=@0 order by nPowiat", "XSlPow", ds,
				syWoj, DbType.AnsiString, syWoj.Length);
			return ds;
		}
		public static XSlPow DajObiekt(int lpPow)
		{
			// Only the first matching row is mapped; no row gives null.
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XSlPow where LpPow=@0", lpPow, DbType.Int16, 2);
			return dt.Rows.Count > 0 ? DataRow2XSlPow(dt.Rows[0]) : null;
		}
		/// <summary>Powiat o nazwie w województwie; null gdy brak.</summary>
		public static XSlPow DajObiekt(string syWoj, string nPowiat)
		{
			// Both values are checked before their Length is read for the parameter sizes, so a
			// null argument returns null without querying.
			if (syWoj == null || nPowiat == null) return null;
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XSlPow where SyWoj=@0 and NPowiat=@1",
				syWoj, DbType.AnsiString, syWoj.Length, nPowiat, DbType.String, nPowiat.Length);
			return dt.Rows.Count > 0 ? DataRow2XSlPow(dt.Rows[0]) : null;
		}
		public static bool CzyIstnieje(int lpPow)
		{
			return baza.PolDajInt("select count(*) from XSlPow where LpPow=@0", lpPow, DbType.Int16, 2) > 0;
		}
		/// <summary>
		/// Zmienia dwie pierwsze cyfry (województwo) kodów GUS powiatów z staryGus na nowyGus.
		/// </summary>
		public static bool ModyfikujGUSWoj(string staryGus, string nowyGus)
		{
			// Parameter @0 is the new prefix and @1 the old one, so the argument order here is the
			// reverse of the method's. Example: staryGus "14", nowyGus "30" turns KodGus "1465"
			// into "3065". Codes that don't start with staryGus stay unchanged. Characters after
			// the fourth are not carried over.
			baza.PolBezW("update XSlPow set KodGus=concat(@0, substring(KodGus, 3, 2)) where substring(KodGus, 1, 2)=@1",
				nowyGus, DbType.String, nowyGus.Length,
				staryGus, DbType.String, staryGus.Length);
			return true;
		}
		public static XSlPow DataRow2XSlPow(DataRow dr)
		{
			XSlPow x = new XSlPow();
			// Column names are looked up by name, and DataRow lookups ignore case, so the
			// lower-case names in Kolumny still resolve. A DBNull LpPow makes Convert.ToInt32
			// throw. DBNull text columns become "" through ToString.
			x.lpPow = Convert.ToInt32(dr["LpPow"]);
			x.syWoj = dr["SyWoj"].ToString();
			x.kodGus = dr["KodGus"].ToString();
			x.nPowiat = dr["NPowiat"].ToString();
			x.status = dr["Status"].ToString();
			x.oper = dr["Oper"].ToString();
			// A null DataCzas keeps the field's default date.
			if (dr["DataCzas"] != DBNull.Value) x.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
			return x;
		}
		#endregion

		/// <summary>Następny wolny numer powiatu (największy + 1).</summary>
		public int DajNumerKolejny()
		{
			// coalesce makes an empty table give 1; with a highest LpPow of 37 the result is 38.
			// The value is only returned; the caller must put it into lpPow before Dopisz.
			return baza.PolDajInt("select coalesce(max(LpPow), 0) + 1 from XSlPow");
		}
		public bool Dopisz()
		{
			// Parameters are passed as value, DbType, size triples in @0..@6 order. Every string
			// field must be non-null, since its Length sets the size.
			baza.PolBezW("insert into XSlPow(LpPow, SyWoj, KodGus, NPowiat, Status, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6)",
				lpPow, DbType.Int16, 2,
				syWoj, DbType.AnsiString, syWoj.Length,
				kodGus, DbType.AnsiString, kodGus.Length,
				nPowiat, DbType.String, nPowiat.Length,
				status, DbType.AnsiString, status.Length,
				oper, DbType.AnsiString, oper.Length,
				dataCzas, DbType.DateTime, 8);
			return true;
		}

		#region Implementacja IKlasaDziedzinowa
		/// <summary>
		/// The key must be a decimal integer string, or Int32.Parse throws; a missing county gives
		/// null.
		/// </summary>
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return DajObiekt(Int32.Parse(klucz)); }
		public bool I_SprawdzPoprawnosc(string klucz) { return CzyIstnieje(Int32.Parse(klucz)); }
		/// <summary>
		/// The county must exist, because the result of DajObiekt is dereferenced directly.
		/// </summary>
		public string I_PobierzOpis(string klucz) { return DajObiekt(Int32.Parse(klucz)).nPowiat; }
		public string I_DajKlucz() { return this.lpPow.ToString(); }
		#endregion
	}
}
