// Domain class of the voivodeship dictionary (table XSlWoj): read, add, change, delete.
using System;
using System.Data;
using Infra.Standardy;
using Infra.Formy;

namespace Infra.XInfra
{
	/// <summary>
	/// Słownik województw (tabela XSlWoj).
	/// </summary>
	[InitDb]
	[InitUpr]
	public class XSlWoj : IKlasaDziedzinowa
	{
		/// <summary>
		/// Shared by every instance and set once through SetBaza; each query and write below reads
		/// it, so SetBaza must run before any of them.
		/// </summary>
		static Infra.Bazy.DostepBd baza;
		/// <summary>
		/// Stored by SetUprawnienia; no method of this class reads it.
		/// </summary>
		static Infra.Bezpieczenstwo.Uprawnienia upr;
		public static void SetBaza(Infra.Bazy.DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Infra.Bezpieczenstwo.Uprawnienia upr1) { upr = upr1; }

		/// <summary>
		/// Column list shared by DajWszystko, DajObiekt and DajObiektNazwa, so each reads the same
		/// six columns that DataRow2XSlWoj maps.
		/// </summary>
		private const string Kolumny = "syWoj, kodGus, nWojew, status, oper, dataCzas";

		public string nWojew = "";
		public string status = "";
		/// <summary>Symbol (2 cyfry) województwa.</summary>
		public string syWoj = "";
		public string kodGus = "";
		public string oper = "";
		/// <summary>
		/// Default for an object not yet read; DataRow2XSlWoj keeps it when the row's DataCzas is
		/// DBNull.
		/// </summary>
		public DateTime dataCzas = Convert.ToDateTime("1-1-1753");

		public XSlWoj(string nWojew, string status, string syWoj, string kodGus, string oper, DateTime dataCzas)
		{
			this.nWojew = nWojew;
			this.status = status;
			this.syWoj = syWoj;
			this.kodGus = kodGus;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}
		public XSlWoj() { }

		#region Statyczne metody obslugi bazy
		/// <summary>Wszystkie województwa do tabeli "XSlWoj" zbioru ds (klucz SyWoj).</summary>
		public static DataSet DajWszystko(DataSet ds)
		{
			// Loads into the "XSlWoj" table of ds; the key on SyWoj is set only when the table has
			// none, so a second call keeps the existing key.
			baza.PolDajDS_DA("select " + Kolumny + " from XSlWoj", "XSlWoj", ds);
			if (ds.Tables["XSlWoj"].PrimaryKey.Length == 0)
				ds.Tables["XSlWoj"].PrimaryKey = new DataColumn[] { ds.Tables["XSlWoj"].Columns["SyWoj"] };
			return ds;
		}
		/// <summary>Symbole i nazwy województw do tabeli "XSlWoj", wg nazwy.</summary>
		public static DataSet DajWszystkoNazwaSymbol(DataSet ds)
		{
			// Uses the same table name as DajWszystko, so both calls on one ds fill one table.
			baza.PolDajDS_DA("select syWoj, nWojew from XSlWoj order by nWojew", "XSlWoj", ds);
			return ds;
		}
		public static XSlWoj DajObiekt(string syWoj)
		{
			if (syWoj == null) return null;
			// Parameter size is the symbol's own length, e.g. "12" gives an AnsiString of size 2;
			// no matching row gives null.
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XSlWoj where SyWoj=@0", syWoj, DbType.AnsiString, syWoj.Length);
			return dt.Rows.Count > 0 ? DataRow2XSlWoj(dt.Rows[0]) : null;
		}
		/// <summary>Województwo o podanej nazwie (porównanie jak w bazie); null gdy brak.</summary>
		public static XSlWoj DajObiektNazwa(string nWojew)
		{
			if (nWojew == null) return null;
			// The name goes as a Unicode String, unlike the AnsiString symbols and codes; when
			// several rows share the name, only the first returned is used.
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XSlWoj where NWojew=@0", nWojew, DbType.String, nWojew.Length);
			return dt.Rows.Count > 0 ? DataRow2XSlWoj(dt.Rows[0]) : null;
		}
		public static bool CzyIstnieje(string syWoj)
		{
			// True when at least one row has the symbol.
			return baza.PolDajInt("select count(*) from XSlWoj where SyWoj=@0", syWoj, DbType.AnsiString, syWoj.Length) > 0;
		}
		/// <summary>
		/// Reads columns by name, so the row needs every column of Kolumny; ToString turns DBNull
		/// text columns into "".
		/// </summary>
		public static XSlWoj DataRow2XSlWoj(DataRow dr)
		{
			XSlWoj x = new XSlWoj();
			x.syWoj = dr["SyWoj"].ToString();
			x.kodGus = dr["KodGus"].ToString();
			x.nWojew = dr["NWojew"].ToString();
			x.status = dr["Status"].ToString();
			x.oper = dr["Oper"].ToString();
			if (dr["DataCzas"] != DBNull.Value) x.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
			return x;
		}
		#endregion

		public bool Dopisz()
		{
			// Parameters come as triples of value, DbType and size in the order @0 to @5; DataCzas
			// is the object's dataCzas field.
			baza.PolBezW("insert into XSlWoj(SyWoj, KodGus, NWojew, Status, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5)",
				syWoj, DbType.AnsiString, syWoj.Length,
				kodGus, DbType.AnsiString, kodGus.Length,
				nWojew, DbType.String, nWojew.Length,
				status, DbType.AnsiString, status.Length,
				oper, DbType.AnsiString, oper.Length,
				dataCzas, DbType.DateTime, 8);
			return true;
		}
		/// <summary>Zapisuje zmiany województwa o symbolu syWoj.</summary>
		public bool Modyfikuj()
		{
			// SyWoj is only in the where clause, so this cannot change the symbol; it goes last as
			// @5.
			baza.PolBezW("update XSlWoj set KodGus=@0, NWojew=@1, Status=@2, Oper=@3, DataCzas=@4 where SyWoj=@5",
				kodGus, DbType.AnsiString, kodGus.Length,
				nWojew, DbType.String, nWojew.Length,
				status, DbType.AnsiString, status.Length,
				oper, DbType.AnsiString, oper.Length,
				dataCzas, DbType.DateTime, 8,
				syWoj, DbType.AnsiString, syWoj.Length);
			return true;
		}
		public bool Usun()
		{
			// Returns true whatever number of rows the delete matched.
			baza.PolBezW("delete from XSlWoj where SyWoj=@0", syWoj, DbType.AnsiString, syWoj.Length);
			return true;
		}

		#region Implementacja IKlasaDziedzinowa
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return DajObiekt(klucz); }
		public bool I_SprawdzPoprawnosc(string klucz) { return CzyIstnieje(klucz); }
		/// <summary>
		/// The description is the name read again from the table by symbol.
		/// </summary>
		public string I_PobierzOpis(string klucz) { return DajObiekt(klucz).nWojew; }
		public string I_DajKlucz() { return this.syWoj; }
		#endregion
	}
}
