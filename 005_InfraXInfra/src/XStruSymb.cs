// Klasa dziedzinowa tabeli XStruSymb (definicja struktury symbolu kolumny tablicy w okresie: długość,
// liczba członów, opis). Brakowała w częściach; pola z przypisań wołających (CntrlXStruSymb, CntrlXSZlec,
// CntrlXProcSymb), metody z ich wywołań. Klucz: OkresO, Tablica, Kolumna.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.XInfra
{
	/// <summary>Struktura symbolu (tabela XStruSymb).</summary>
	[InitDb]
	[InitUpr]
	public class XStruSymb
	{
		/// <summary>
		/// The database access and permissions are static, so every instance and query shares them.
		/// SetBaza must be called before any query or write, because each method dereferences baza.
		/// </summary>
		private static DostepBd baza;
		/// <summary>
		/// The only use of upr is the Login value written to Oper in Dopisz and Modyfikuj. When it
		/// is null, the instance's own oper field is stored instead.
		/// </summary>
		private static Uprawnienia upr;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		internal const string Kolumny = "OkresO, Tablica, Kolumna, NaKolumny, DlugKol, IloCzl, OpisDef, Oper, DataCzas";

		/// <summary>
		/// The key fields (okresO, tablica, kolumna) select the row in Modyfikuj and Usun. Nullable
		/// numbers stay null when the database value is NULL, and text fields start as "".
		/// </summary>
		public int? okresO = null;
		public string tablica = "";
		public string kolumna = "";
		public string naKolumny = "";
		public int? dlugKol = null;
		public int? iloCzl = null;
		public string opisDef = "";
		public string oper = "";
		public DateTime? dataCzas = null;

		public XStruSymb() { }

		public XStruSymb(int? okresO, string tablica, string kolumna, string naKolumny, int? dlugKol, int? iloCzl, string opisDef, string oper, DateTime? dataCzas)
		{
			this.okresO = okresO; this.tablica = tablica; this.kolumna = kolumna; this.naKolumny = naKolumny; this.dlugKol = dlugKol;
			this.iloCzl = iloCzl; this.opisDef = opisDef; this.oper = oper; this.dataCzas = dataCzas;
		}

		/// <summary>
		/// Builds the (value, DbType, size) triple used for one parameter. A char becomes a
		/// one-character string, and null becomes DBNull.Value. Size is the string length with a
		/// floor of 1, and 8 for anything else. Examples: P("AB", AnsiString) gives {"AB",
		/// AnsiString, 2}, P("", AnsiString) gives size 1, and P(null, Int16) gives {DBNull.Value,
		/// Int16, 8}.
		/// </summary>
		internal static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w ?? DBNull.Value, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
		internal static object[] Razem(params object[][] czesci) { List<object> w = new List<object>(); foreach (object[] c in czesci) w.AddRange(c); return w.ToArray(); }

		/// <summary>Struktura symbolu kolumny tablicy w okresie; brak - null.</summary>
		public static XStruSymb DajObiekt(int okresO, string tablica, string kolumna)
		{
			// The period is sent as Int16 and the table and column as ANSI strings, matching the
			// three key columns.
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XStruSymb where OkresO=@0 and Tablica=@1 and Kolumna=@2",
				Razem(P(okresO, DbType.Int16), P(tablica, DbType.AnsiString), P(kolumna, DbType.AnsiString)));
			// Only the first row is mapped. An empty result gives null rather than an exception.
			return dt.Rows.Count == 0 ? null : DataRow2XStruSymb(dt.Rows[0]);
		}

		/// <summary>Struktury okresu do tabeli "XStruSymb".</summary>
		public static DataSet DajWszystkoDlaOkresu(DataSet ds, int okresO)
		{
			// Fills the "XStruSymb" table of the caller's DataSet and returns that same DataSet.
			// Rows are sorted by table and then column.
			baza.PolDajDS_DA("select " + Kolumny + " from XStruSymb where OkresO=@0 order by Tablica, Kolumna", "XStruSymb", ds, P(okresO, DbType.Int16));
			return ds;
		}

		public static XStruSymb DataRow2XStruSymb(DataRow r)
		{
			XStruSymb x = new XStruSymb();
			// OkresO is read without a null check, so a NULL there makes Convert.ToInt32 throw.
			// Text columns go through Convert.ToString, which turns DBNull into "".
			x.okresO = Convert.ToInt32(r["OkresO"]);
			x.tablica = Convert.ToString(r["Tablica"]);
			x.kolumna = Convert.ToString(r["Kolumna"]);
			x.naKolumny = Convert.ToString(r["NaKolumny"]);
			// These nullable columns are checked with IsNull first, so a NULL stays null instead
			// of failing the conversion.
			if (!r.IsNull("DlugKol")) x.dlugKol = Convert.ToInt32(r["DlugKol"]);
			if (!r.IsNull("IloCzl")) x.iloCzl = Convert.ToInt32(r["IloCzl"]);
			x.opisDef = Convert.ToString(r["OpisDef"]);
			x.oper = Convert.ToString(r["Oper"]);
			if (!r.IsNull("DataCzas")) x.dataCzas = Convert.ToDateTime(r["DataCzas"]);
			return x;
		}

		private object[] Klucz() { return Razem(P(okresO, DbType.Int16), P(tablica, DbType.AnsiString), P(kolumna, DbType.AnsiString)); }

		public bool Dopisz()
		{
			// Oper and DataCzas are stamped at write time with the login (or the oper field) and
			// the client's DateTime.Now; the dataCzas field is ignored. The key triples come first
			// so they line up with @0–@2.
			baza.PolBezW("insert into XStruSymb (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8)",
				Razem(Klucz(), P(naKolumny, DbType.AnsiString), P(dlugKol, DbType.Int16), P(iloCzl, DbType.Int16), P(opisDef, DbType.AnsiString),
					P(upr != null ? upr.Login : oper, DbType.AnsiString), P(DateTime.Now, DbType.DateTime)));
			// The method returns true unconditionally; it does not check how many rows were
			// affected.
			return true;
		}

		public bool Modyfikuj()
		{
			// Only non-key columns are updated. Changing okresO, tablica or kolumna on the object
			// therefore targets a different row rather than renaming this one.
			baza.PolBezW("update XStruSymb set NaKolumny=@3, DlugKol=@4, IloCzl=@5, OpisDef=@6, Oper=@7, DataCzas=@8 where OkresO=@0 and Tablica=@1 and Kolumna=@2",
				Razem(Klucz(), P(naKolumny, DbType.AnsiString), P(dlugKol, DbType.Int16), P(iloCzl, DbType.Int16), P(opisDef, DbType.AnsiString),
					P(upr != null ? upr.Login : oper, DbType.AnsiString), P(DateTime.Now, DbType.DateTime)));
			return true;
		}

		public bool Usun()
		{
			// Deletes only the structure row itself; its members in XStruSymbCzl are removed
			// separately by XStruSymbCzl.UsunCzlonySymbolu.
			baza.PolBezW("delete from XStruSymb where OkresO=@0 and Tablica=@1 and Kolumna=@2", Klucz());
			return true;
		}
	}
}
