// Domain class of the currencies list (table XWykazWalut, key SyWaluty): name, conversion unit,
// ISO number and whether active; read, add, change, delete.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.Typy;

namespace Infra.XInfra
{
	/// <summary>
	/// Wykaz walut (tabela XWykazWalut).
	/// </summary>
	[InitDb]
	[InitUpr]
	public class XWykazWalut : IKlasaDziedzinowa
	{
		private static DostepBd baza;
		private static Uprawnienia upr;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		/// <summary>
		/// Every select uses this list. DataRow2XWykazWalut reads columns by name, so the order
		/// does not matter to it, but all eight columns must be present because the row indexer
		/// throws on a missing column.
		/// </summary>
		private const string Kolumny = "syWaluty, naWaluty, jePrzelicz, iSO, aktywny, status, oper, dataCzas";

		public string syWaluty = "";
		public string naWaluty = "";
		public int jePrzelicz = 1;
		public int iSO = 0;
		public bool aktywny = true;
		public string status = "";
		public string oper = "";
		public DateTime dataCzas = Convert.ToDateTime("1-1-1753");

		public XWykazWalut() { }

		#region Metody statyczne
		/// <summary>Wszystkie pozycje do tabeli "XWykazWalut" (wg symbolu).</summary>
		public static DataSet DajWszystko(DataSet ds)
		{
			baza.PolDajDS_DA("select " + Kolumny + " from XWykazWalut order by SyWaluty", "XWykazWalut", ds);
			return ds;
		}
		public static XWykazWalut DajObiekt(string syWaluty)
		{
			// A null symbol returns before the query, where syWaluty.Length would throw.
			if (syWaluty == null) return null;
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XWykazWalut where SyWaluty=@0", syWaluty, DbType.AnsiString, syWaluty.Length);
			return dt.Rows.Count > 0 ? DataRow2XWykazWalut(dt.Rows[0]) : null;
		}
		public static bool CzyIstnieje(string syWaluty)
		{
			if (syWaluty == null) return false;
			return baza.PolDajInt("select count(*) from XWykazWalut where SyWaluty=@0", syWaluty, DbType.AnsiString, syWaluty.Length) > 0;
		}
		/// <summary>Waluty aktywne oprócz PLN do tabeli "XWykazWalut" (wg symbolu).</summary>
		public static DataSet DajWszystkoAktywneBezPLN(DataSet ds)
		{
			// Only Aktywny is a parameter; PLN is excluded by the literal in the SQL text.
			baza.PolDajDS_DA("select " + Kolumny + " from XWykazWalut where Aktywny=@0 and SyWaluty<>'PLN' order by SyWaluty", "XWykazWalut", ds, true, DbType.Boolean, 1);
			return ds;
		}
		/// <summary>Symbol i nazwa walut aktywnych (wg symbolu).</summary>
		public static KodOpis[] DajWszystkoAktywneSkrot()
		{
			DataTable dt = baza.PolDajDT_DA("select SyWaluty, NaWaluty from XWykazWalut where Aktywny=@0 order by SyWaluty", true, DbType.Boolean, 1);
			List<KodOpis> lista = new List<KodOpis>();
			// ToString turns a DBNull into "", so a currency with no name still appears, with an
			// empty description.
			foreach (DataRow r in dt.Rows) lista.Add(new KodOpis(r["SyWaluty"].ToString(), r["NaWaluty"].ToString()));
			return lista.ToArray();
		}

		public static XWykazWalut DataRow2XWykazWalut(DataRow dr)
		{
			XWykazWalut x = new XWykazWalut();
			// Text columns become "" on DBNull through ToString. The numeric, flag and date
			// columns keep their field defaults on DBNull, so a missing JePrzelicz stays 1 and a
			// missing Aktywny stays true.
			x.syWaluty = dr["SyWaluty"].ToString();
			x.naWaluty = dr["NaWaluty"].ToString();
			if (dr["JePrzelicz"] != DBNull.Value) x.jePrzelicz = Convert.ToInt32(dr["JePrzelicz"]);
			if (dr["ISO"] != DBNull.Value) x.iSO = Convert.ToInt32(dr["ISO"]);
			if (dr["Aktywny"] != DBNull.Value) x.aktywny = Convert.ToBoolean(dr["Aktywny"]);
			x.status = dr["Status"].ToString();
			x.oper = dr["Oper"].ToString();
			if (dr["DataCzas"] != DBNull.Value) x.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
			return x;
		}
		#endregion

		#region Metody obiektu
		public bool Dopisz()
		{
			baza.PolBezW("insert into XWykazWalut(SyWaluty, NaWaluty, JePrzelicz, ISO, Aktywny, Status, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7)", Parametry());
			return true;
		}
		/// <summary>Zapisuje zmiany pozycji o symbolu syWaluty.</summary>
		public bool Modyfikuj()
		{
			// Every column except the key is overwritten from the fields, including Oper and
			// DataCzas, so the caller sets them before the call.
			baza.PolBezW("update XWykazWalut set NaWaluty=@1, JePrzelicz=@2, ISO=@3, Aktywny=@4, Status=@5, Oper=@6, DataCzas=@7 where SyWaluty=@0", Parametry());
			return true;
		}
		public bool Usun()
		{
			// syWaluty must not be null, because its Length sizes the parameter.
			baza.PolBezW("delete from XWykazWalut where SyWaluty=@0", syWaluty, DbType.AnsiString, syWaluty.Length);
			return true;
		}
		private object[] Parametry()
		{
			return new object[] {
				(syWaluty ?? ""), DbType.AnsiString, (syWaluty ?? "").Length,
				(naWaluty ?? ""), DbType.String, (naWaluty ?? "").Length,
				jePrzelicz, DbType.Int32, 4,
				iSO, DbType.Int16, 2,
				aktywny, DbType.Boolean, 1,
				(status ?? ""), DbType.AnsiString, (status ?? "").Length,
				(oper ?? ""), DbType.AnsiString, (oper ?? "").Length,
				dataCzas, DbType.DateTime, 8 };
		}
		#endregion

		#region Implementacja IKlasaDziedzinowa
		/// <summary>
		/// The string key is the currency symbol itself and is passed on unchanged.
		/// </summary>
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return DajObiekt(klucz); }
		public bool I_SprawdzPoprawnosc(string klucz) { return CzyIstnieje(klucz); }
		/// <summary>
		/// For an unknown or null key DajObiekt returns null, and reading naWaluty then throws
		/// NullReferenceException; I_SprawdzPoprawnosc can be called first.
		/// </summary>
		public string I_PobierzOpis(string klucz) { return DajObiekt(klucz).naWaluty; }
		public string I_DajKlucz() { return this.syWaluty; }
		#endregion
	}
}
