// Domain class of the countries dictionary (table XPanstwa, key SyKraj): names, continent, EU and
// trade-group membership, currency and ISO number; read, add, change, delete.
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
	/// Słownik państw (tabela XPanstwa).
	/// </summary>
	[InitDb]
	[InitUpr]
	public class XPanstwa : IKlasaDziedzinowa
	{
		/// <summary>
		/// Shared by every static and instance method, so SetBaza must have run before any query.
		/// </summary>
		private static DostepBd baza;
		private static Uprawnienia upr;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		/// <summary>
		/// DataRow2XPanstwa reads these columns by name; DataRow lookups ignore case, so naPL finds
		/// NaPL.
		/// </summary>
		private const string Kolumny = "syKraj, naPL, naAng, kontynent, czyUE, status, aktywne, syWaluty, wTO, eFTA, lDC, dEV, iSO, oper, dataCzas";

		public string syKraj = "";
		public string naPL = "";
		public string naAng = "";
		public string kontynent = "";
		public bool czyUE = false;
		public string status = "";
		public bool aktywne = true;
		public string syWaluty = "";
		public bool wTO = false;
		public bool eFTA = false;
		public bool lDC = false;
		public bool dEV = false;
		public int iSO = 0;
		public string oper = "";
		/// <summary>
		/// This value stays when DataCzas is null, and it equals the earliest date that the SQL
		/// Server datetime type stores.
		/// </summary>
		public DateTime dataCzas = Convert.ToDateTime("1-1-1753");

		public XPanstwa() { }

		#region Metody statyczne
		/// <summary>Wszystkie pozycje do tabeli "XPanstwa" (wg symbolu).</summary>
		public static DataSet DajWszystko(DataSet ds)
		{
			baza.PolDajDS_DA("select " + Kolumny + " from XPanstwa order by SyKraj", "XPanstwa", ds);
			return ds;
		}
		public static XPanstwa DajObiekt(string syKraj)
		{
			// A null symbol returns before the query, since syKraj.Length would otherwise throw.
			if (syKraj == null) return null;
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XPanstwa where SyKraj=@0", syKraj, DbType.AnsiString, syKraj.Length);
			return dt.Rows.Count > 0 ? DataRow2XPanstwa(dt.Rows[0]) : null;
		}
		public static bool CzyIstnieje(string syKraj)
		{
			if (syKraj == null) return false;
			return baza.PolDajInt("select count(*) from XPanstwa where SyKraj=@0", syKraj, DbType.AnsiString, syKraj.Length) > 0;
		}
		/// <summary>Symbol państwa o nazwie polskiej (bez względu na wielkość liter); null gdy brak.</summary>
		public static string DajSyKraj(string naPL)
		{
			if (naPL == null) return null;
			// The input is upper-cased and compared with upper(NaPL); the query has no ordering,
			// so when two rows share a name, which symbol is returned is not fixed.
			DataTable dt = baza.PolDajDT_DA("select SyKraj from XPanstwa where upper(NaPL)=@0", naPL.ToUpper(), DbType.String, naPL.Length);
			return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : null;
		}

		/// <summary>
		/// A null flag keeps its field default: aktywne stays true, while czyUE, wTO, eFTA, lDC and
		/// dEV stay false; text columns give "" for null.
		/// </summary>
		public static XPanstwa DataRow2XPanstwa(DataRow dr)
		{
			XPanstwa x = new XPanstwa();
			x.syKraj = dr["SyKraj"].ToString();
			x.naPL = dr["NaPL"].ToString();
			x.naAng = dr["NaAng"].ToString();
			x.kontynent = dr["Kontynent"].ToString();
			if (dr["CzyUE"] != DBNull.Value) x.czyUE = Convert.ToBoolean(dr["CzyUE"]);
			x.status = dr["Status"].ToString();
			if (dr["Aktywne"] != DBNull.Value) x.aktywne = Convert.ToBoolean(dr["Aktywne"]);
			x.syWaluty = dr["SyWaluty"].ToString();
			if (dr["WTO"] != DBNull.Value) x.wTO = Convert.ToBoolean(dr["WTO"]);
			if (dr["EFTA"] != DBNull.Value) x.eFTA = Convert.ToBoolean(dr["EFTA"]);
			if (dr["LDC"] != DBNull.Value) x.lDC = Convert.ToBoolean(dr["LDC"]);
			if (dr["DEV"] != DBNull.Value) x.dEV = Convert.ToBoolean(dr["DEV"]);
			if (dr["ISO"] != DBNull.Value) x.iSO = Convert.ToInt32(dr["ISO"]);
			x.oper = dr["Oper"].ToString();
			if (dr["DataCzas"] != DBNull.Value) x.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
			return x;
		}
		#endregion

		#region Metody obiektu
		public bool Dopisz()
		{
			// Parametry supplies values @0 to @14 in column order; Oper and DataCzas are written
			// exactly as held in the object, not taken from the login.
			baza.PolBezW("insert into XPanstwa(SyKraj, NaPL, NaAng, Kontynent, CzyUE, Status, Aktywne, SyWaluty, WTO, EFTA, LDC, DEV, ISO, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14)", Parametry());
			return true;
		}
		/// <summary>Zapisuje zmiany pozycji o symbolu syKraj.</summary>
		public bool Modyfikuj()
		{
			// SyKraj is @0 and appears only in the where clause, so a symbol cannot be changed
			// this way; delete and add again instead.
			baza.PolBezW("update XPanstwa set NaPL=@1, NaAng=@2, Kontynent=@3, CzyUE=@4, Status=@5, Aktywne=@6, SyWaluty=@7, WTO=@8, EFTA=@9, LDC=@10, DEV=@11, ISO=@12, Oper=@13, DataCzas=@14 where SyKraj=@0", Parametry());
			return true;
		}
		public bool Usun()
		{
			// The parameter size is the symbol's length, as in DajObiekt and CzyIstnieje.
			baza.PolBezW("delete from XPanstwa where SyKraj=@0", syKraj, DbType.AnsiString, syKraj.Length);
			return true;
		}
		/// <summary>
		/// Every text field is replaced by "" when null, so these writes never send NULL for a text
		/// column; iSO goes as Int16 with size 2, and the flags go as Boolean with size 1.
		/// </summary>
		private object[] Parametry()
		{
			return new object[] {
				(syKraj ?? ""), DbType.AnsiString, (syKraj ?? "").Length,
				(naPL ?? ""), DbType.String, (naPL ?? "").Length,
				(naAng ?? ""), DbType.String, (naAng ?? "").Length,
				(kontynent ?? ""), DbType.AnsiString, (kontynent ?? "").Length,
				czyUE, DbType.Boolean, 1,
				(status ?? ""), DbType.AnsiString, (status ?? "").Length,
				aktywne, DbType.Boolean, 1,
				(syWaluty ?? ""), DbType.AnsiString, (syWaluty ?? "").Length,
				wTO, DbType.Boolean, 1,
				eFTA, DbType.Boolean, 1,
				lDC, DbType.Boolean, 1,
				dEV, DbType.Boolean, 1,
				iSO, DbType.Int16, 2,
				(oper ?? ""), DbType.AnsiString, (oper ?? "").Length,
				dataCzas, DbType.DateTime, 8 };
		}
		#endregion

		#region Implementacja IKlasaDziedzinowa
		/// <summary>
		/// The key is the country symbol, syKraj, in each of these interface methods.
		/// </summary>
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return DajObiekt(klucz); }
		public bool I_SprawdzPoprawnosc(string klucz) { return CzyIstnieje(klucz); }
		public string I_PobierzOpis(string klucz) { return DajObiekt(klucz).naPL; }
		public string I_DajKlucz() { return this.syKraj; }
		#endregion
	}
}
