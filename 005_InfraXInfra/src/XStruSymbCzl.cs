// Klasa dziedzinowa tabeli XStruSymbCzl (człon struktury symbolu: numer, długość, funkcja - ręcznie, rok,
// słownik (tablica i kolumna członu, od znaku), znak rozdzielający, obraz (A/N), kontrola definicji).
// Brakowała w częściach; pola z przypisań wołających (CntrlXStruSymb, CntrlXStruSymbCzl), metody z ich
// wywołań. Klucz: OkresO, Tablica, Kolumna, NrCzl.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra
{
	/// <summary>Człon struktury symbolu (tabela XStruSymbCzl).</summary>
	[InitDb]
	[InitUpr]
	public class XStruSymbCzl
	{
		/// <summary>
		/// Static shared database access; SetBaza must run before any query, because every method
		/// uses baza directly.
		/// </summary>
		private static DostepBd baza;
		/// <summary>
		/// Used only to stamp Oper with the operator's login in Dopisz; when it is null, the oper
		/// field is written instead.
		/// </summary>
		private static Uprawnienia upr;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		private const string Kolumny = "OkresO, Tablica, Kolumna, NrCzl, DlCzl, Funkcja, TablicaCzl, KolumnaCzl, OdZnaku, ZnakRozdz, ObrazCzl, DefKontr, Oper, DataCzas";

		public int? okresO = null;
		public string tablica = "";
		public string kolumna = "";
		/// <summary>
		/// Member number; together with the symbol key it identifies one member row.
		/// </summary>
		public int? nrCzl = null;
		public int? dlCzl = null;
		public string funkcja = "";
		public string tablicaCzl = "";
		public string kolumnaCzl = "";
		public int? odZnaku = null;
		/// <summary>
		/// Single-character columns are held as char?. P turns them into one-character strings, for
		/// example '-' becomes {"-", AnsiStringFixedLength, 1}, and null is stored as DBNull.
		/// </summary>
		public char? znakRozdz = null;
		public char? obrazCzl = null;
		public bool? defKontr = null;
		public string oper = "";
		public DateTime? dataCzas = null;

		public XStruSymbCzl() { }

		/// <summary>
		/// Delegates to XStruSymb.P, so both classes share the same null-to-DBNull, char-to-string
		/// and size rules.
		/// </summary>
		private static object[] P(object w, DbType t) { return XStruSymb.P(w, t); }

		private static DataSet Wypelnij(DataSet ds, string warunek, params object[][] par)
		{
			// The condition text is pasted into the SQL, while the values go only through the @
			// parameters. Results always land in the "XStruSymbCzl" table of ds, ordered by table,
			// column and member number.
			baza.PolDajDS_DA("select " + Kolumny + " from XStruSymbCzl where " + warunek + " order by Tablica, Kolumna, NrCzl", "XStruSymbCzl", ds, XStruSymb.Razem(par));
			return ds;
		}

		/// <summary>Człony wszystkich struktur okresu (wg numeru członu) do tabeli "XStruSymbCzl".</summary>
		public static DataSet DajWszystkoDlaOkresuSortNrCzl(DataSet ds, int okresO)
		{
			// Covers every symbol of the period. Rows are grouped per table and column first, then
			// ordered by member number within each symbol.
			return Wypelnij(ds, "OkresO=@0", P(okresO, DbType.Int16));
		}

		/// <summary>Człony struktury symbolu kolumny tablicy (wg numeru członu).</summary>
		public static DataSet DajWszystkoDlaSymboluSortNrCzl(DataSet ds, int okresO, string tablica, string kolumna)
		{
			// Returns only one symbol's members, in ascending member number.
			return Wypelnij(ds, "OkresO=@0 and Tablica=@1 and Kolumna=@2", P(okresO, DbType.Int16), P(tablica, DbType.AnsiString), P(kolumna, DbType.AnsiString));
		}

		/// <summary>Usuwa człony struktury symbolu.</summary>
		public static void UsunCzlonySymbolu(int okresO, string tablica, string kolumna)
		{
			// Removes every member of the symbol in one statement; a symbol with no members is a
			// no-op delete.
			baza.PolBezW("delete from XStruSymbCzl where OkresO=@0 and Tablica=@1 and Kolumna=@2",
				XStruSymb.Razem(P(okresO, DbType.Int16), P(tablica, DbType.AnsiString), P(kolumna, DbType.AnsiString)));
		}

		public static XStruSymbCzl DataRow2XStruSymbCzl(DataRow r)
		{
			XStruSymbCzl x = new XStruSymbCzl();
			x.okresO = Convert.ToInt32(r["OkresO"]);
			x.tablica = Convert.ToString(r["Tablica"]);
			x.kolumna = Convert.ToString(r["Kolumna"]);
			// NrCzl is a key column and is converted without a null check.
			x.nrCzl = Convert.ToInt32(r["NrCzl"]);
			if (!r.IsNull("DlCzl")) x.dlCzl = Convert.ToInt32(r["DlCzl"]);
			x.funkcja = Convert.ToString(r["Funkcja"]);
			x.tablicaCzl = Convert.ToString(r["TablicaCzl"]);
			x.kolumnaCzl = Convert.ToString(r["KolumnaCzl"]);
			if (!r.IsNull("OdZnaku")) x.odZnaku = Convert.ToInt32(r["OdZnaku"]);
			// The character columns arrive as text. An empty string or NULL (which
			// Convert.ToString makes "") leaves the field null; otherwise only the first character
			// is kept, so "AB" gives 'A'.
			string z = Convert.ToString(r["ZnakRozdz"]);
			if (z.Length > 0) x.znakRozdz = z[0];
			string o = Convert.ToString(r["ObrazCzl"]);
			if (o.Length > 0) x.obrazCzl = o[0];
			// DefKontr is a three-state flag: NULL stays null, and anything else is converted to
			// true or false.
			if (!r.IsNull("DefKontr")) x.defKontr = Convert.ToBoolean(r["DefKontr"]);
			x.oper = Convert.ToString(r["Oper"]);
			if (!r.IsNull("DataCzas")) x.dataCzas = Convert.ToDateTime(r["DataCzas"]);
			return x;
		}

		public bool Dopisz()
		{
			// Writes every field as held, except Oper and DataCzas: Oper takes the login when upr
			// is set, and DataCzas takes the client's current time.
			baza.PolBezW("insert into XStruSymbCzl (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13)",
				XStruSymb.Razem(P(okresO, DbType.Int16), P(tablica, DbType.AnsiString), P(kolumna, DbType.AnsiString), P(nrCzl, DbType.Int16), P(dlCzl, DbType.Int16),
					P(funkcja, DbType.AnsiString), P(tablicaCzl, DbType.AnsiString), P(kolumnaCzl, DbType.AnsiString), P(odZnaku, DbType.Int16),
					P(znakRozdz, DbType.AnsiStringFixedLength), P(obrazCzl, DbType.AnsiStringFixedLength), P(defKontr, DbType.Boolean),
					P(upr != null ? upr.Login : oper, DbType.AnsiString), P(DateTime.Now, DbType.DateTime)));
			return true;
		}
	}
}
