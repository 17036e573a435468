// Klasa dziedzinowa tabeli XPKDPodmiot (działalności PKD podmiotu słownika: firmy XFirmaCechy albo
// kontrahenta XSlKth; kod z XPKD roku okresu modułu, jedna działalność główna). Brakowała w części; pola i
// metody z wywołań (CntrlXPKDPodmiot: zakładka działalności okna danych firmy).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra
{
	/// <summary>Działalność PKD podmiotu (tabela XPKDPodmiot); klucz: SySlow, SyKlucz, Rok, SyPKD.</summary>
	[InitDb]
	[InitUpr]
	public class XPKDPodmiot
	{
		/// <summary>
		/// Every query and write in the class goes through this shared connection, so SetBaza must
		/// have run before any of them is called.
		/// </summary>
		private static DostepBd baza;
		/// <summary>
		/// Dopisz and Modyfikuj read upr.Login for the Oper column, so SetUprawnienia must have run
		/// before either is called.
		/// </summary>
		private static Uprawnienia upr;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		/// <summary>
		/// The p prefix is the alias of XPKDPodmiot in the join with XPKD that Wczytaj builds.
		/// </summary>
		internal const string Kolumny = "p.SySlow, p.SyKlucz, p.Rok, p.SyPKD, p.Glowna, p.SyKth, p.SyPodm, p.Oper, p.DataCzas";

		public string sySlow = "";
		public string syKlucz = "";
		public int rok = 0;
		public string syPKD = "";
		public bool glowna = false;
		/// <summary>
		/// syKth and syPodm start as null, and T turns null into DBNull, so an owner that was never
		/// set is stored as SQL NULL and not as an empty string.
		/// </summary>
		public string syKth = null;
		public string syPodm = null;
		public string oper = "";
		public DateTime dataCzas = DateTime.Now;

		/// <summary>
		/// Builds a (value, DbType, size) parameter triple with a size of at least 1: "6201" gives
		/// size 4, "" gives size 1, and null gives DBNull with size 1.
		/// </summary>
		private static object[] T(string s) { return s == null ? new object[] { DBNull.Value, DbType.AnsiString, 1 } : new object[] { s, DbType.AnsiString, Math.Max(1, s.Length) }; }

		private static DataSet Wczytaj(DataSet ds, string warunek, object[] parametry)
		{
			// The left join keeps activities that have no XPKD entry for that year and code,
			// leaving NaPKD null; the ordering puts the main activity first, then sorts by code.
			baza.PolDajDS_DA("select " + Kolumny + ", x.NaPKD from XPKDPodmiot p left join XPKD x on x.Rok=p.Rok and x.SyPKD=p.SyPKD where " + warunek + " order by p.Glowna desc, p.SyPKD", "XPKDPodmiot", ds, parametry);
			DataTable t = ds.Tables["XPKDPodmiot"];
			// The key is set only when the table has none, so loading into the same DataSet again
			// keeps it; it lets callers Find rows by all four key columns.
			if (t.PrimaryKey.Length == 0) t.PrimaryKey = new DataColumn[] { t.Columns["SySlow"], t.Columns["SyKlucz"], t.Columns["Rok"], t.Columns["SyPKD"] };
			return ds;
		}

		/// <summary>Działalności podmiotu firmy (słownik "XFC") do tabeli "XPKDPodmiot".</summary>
		public static DataSet DajWszystkoXFirmaCechy(DataSet ds, string syPodm)
		{
			// Company rows are matched only by the fixed dictionary 'XFC' and SyPodm; SyKlucz
			// plays no part in the filter.
			return Wczytaj(ds, "p.SySlow='XFC' AND p.SyPodm=@0", T(syPodm));
		}

		/// <summary>Działalności kontrahenta do tabeli "XPKDPodmiot".</summary>
		public static DataSet DajWszystkoXSlKth(DataSet ds, string sySlow, string syKth)
		{
			return Wczytaj(ds, "p.SySlow=@0 AND p.SyKth=@1", Razem(T(sySlow), T(syKth)));
		}

		public static bool CzyIstnieje(string sySlow, string syKlucz, int rok, string syPKD)
		{
			// Rok goes as Int16 with size 2, the same as in Klucz; any count above zero means the
			// key exists.
			return baza.PolDajInt("select count(*) from XPKDPodmiot where SySlow=@0 AND SyKlucz=@1 AND Rok=@2 AND SyPKD=@3",
				Razem(T(sySlow), T(syKlucz), new object[] { rok, DbType.Int16, 2 }, T(syPKD))) > 0;
		}

		public static XPKDPodmiot DataRow2XPKDPodmiot(DataRow dr)
		{
			XPKDPodmiot x = new XPKDPodmiot();
			// Each public field is filled from the column of the same name; DataColumnCollection
			// lookups ignore case, so sySlow finds SySlow; a field with no such column or a null
			// value keeps its default, and NaPKD has no field, so it is ignored.
			foreach (System.Reflection.FieldInfo pole in typeof(XPKDPodmiot).GetFields())
			{
				if (!dr.Table.Columns.Contains(pole.Name) || dr.IsNull(pole.Name)) continue;
				object w = dr[pole.Name];
				// Strings are trimmed to drop fixed-width padding; other values pass through
				// ChangeType, for example a bit Glowna becomes a bool and Rok becomes an int.
				pole.SetValue(x, pole.FieldType == typeof(string) ? Convert.ToString(w).Trim() : Convert.ChangeType(w, pole.FieldType));
			}
			return x;
		}

		private object[] Klucz() { return Razem(T(sySlow), T(syKlucz), new object[] { rok, DbType.Int16, 2 }, T(syPKD)); }

		/// <summary>Działalność główna jest jedna: przy zapisie głównej pozostałe działalności podmiotu przestają nią być.</summary>
		private void JednaGlowna()
		{
			// Clears Glowna on every other row with the same SySlow and SyKlucz, in any year; the
			// NOT clause spares only this exact year and code, and the update runs before the
			// write.
			if (glowna)
				baza.PolBezW("update XPKDPodmiot set Glowna=0 where SySlow=@0 AND SyKlucz=@1 AND NOT (Rok=@2 AND SyPKD=@3)", Klucz());
		}

		public bool Dopisz()
		{
			JednaGlowna();
			// Oper comes from the login and DataCzas from the server's GetDate, so the object's
			// oper and dataCzas fields are not stored.
			baza.PolBezW("insert into XPKDPodmiot (SySlow, SyKlucz, Rok, SyPKD, Glowna, SyKth, SyPodm, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, GetDate())",
				Razem(Klucz(), new object[] { glowna, DbType.Boolean, 1 }, T(syKth), T(syPodm), T(upr.Login)));
			return true;
		}

		public bool Modyfikuj()
		{
			JednaGlowna();
			// Only Glowna and the audit columns change here; changing the code or year means
			// calling Usun and then Dopisz.
			baza.PolBezW("update XPKDPodmiot set Glowna=@4, Oper=@5, DataCzas=GetDate() where SySlow=@0 AND SyKlucz=@1 AND Rok=@2 AND SyPKD=@3",
				Razem(Klucz(), new object[] { glowna, DbType.Boolean, 1 }, T(upr.Login)));
			return true;
		}

		public bool Usun()
		{
			// Deleting the main activity does not promote another row to be the main one.
			baza.PolBezW("delete from XPKDPodmiot where SySlow=@0 AND SyKlucz=@1 AND Rok=@2 AND SyPKD=@3", Klucz());
			return true;
		}
	}
}
