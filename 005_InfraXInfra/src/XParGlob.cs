// Domain class of the global parameters of the application (table XParGlob, key OkresO + SyParam):
// read by period, group or key, add, change, delete and copy to a new accounting period.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>
	/// Parametry globalne aplikacji (tabela XParGlob); okres -1 - parametry diagnostyczne.
	/// </summary>
	[InitDb]
	[InitUpr]
	public class XParGlob : IKlasaDziedzinowa
	{
		/// <summary>
		/// Shared connection for every method; SetBaza must have run first.
		/// </summary>
		private static DostepBd baza;
		/// <summary>
		/// Read only by Modyfikuj, which leaves oper as it is while this is null;
		/// KopiujTabeleDoNowegoOkresu takes its own upr parameter instead.
		/// </summary>
		private static Uprawnienia upr;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		/// <summary>Nazwa tabeli parametrów (do komunikatów).</summary>
		public const string NazwaTabeli = "XParGlob";
		/// <summary>
		/// DataRow2XParGlob reads these by name, ignoring case, so okresO maps to OkresO.
		/// </summary>
		private const string Kolumny = "okresO, syParam, typ, naParam, syGrupy, naGrupy, tekstParam, dodOpisParam, tabelaListaWartosci, status, aktywna, oper, dataCzas";

		public int okresO = 0;
		public string syParam = "";
		/// <summary>Typ wartości (np. 'C' tekst, 'L' logiczny, 'N' liczba, 'D' data, 'O' plik).</summary>
		public char typ = 'C';
		public string naParam = "";
		public string syGrupy = "";
		public string naGrupy = "";
		public string tekstParam = "";
		public string dodOpisParam = "";
		public string tabelaListaWartosci = "";
		public string status = "";
		public bool aktywna = true;
		public string oper = "";
		public DateTime dataCzas = Convert.ToDateTime("1-1-1753");

		/// <summary>
		/// status is not a constructor argument, so it keeps "" until it is set separately.
		/// </summary>
		public XParGlob(int okresO, string syParam, char typ, string naParam, string syGrupy, string naGrupy, string tekstParam,
			string dodOpisParam, string tabelaListaWartosci, bool aktywna, string oper, DateTime dataCzas)
		{
			this.okresO = okresO;
			this.syParam = syParam;
			this.typ = typ;
			this.naParam = naParam;
			this.syGrupy = syGrupy;
			this.naGrupy = naGrupy;
			this.tekstParam = tekstParam;
			this.dodOpisParam = dodOpisParam;
			this.tabelaListaWartosci = tabelaListaWartosci;
			this.aktywna = aktywna;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}
		public XParGlob() { }

		#region Metody statyczne
		/// <summary>Wszystkie parametry do tabeli "XParGlob" (klucz OkresO + SyParam).</summary>
		public static DataSet DajWszystko(DataSet ds)
		{
			// Rows of all periods come together, ordered by group and symbol, which is why the
			// table key includes OkresO besides SyParam.
			baza.PolDajDS_DA("select " + Kolumny + " from XParGlob order by syGrupy, syParam", "XParGlob", ds);
			UstawKlucz(ds);
			return ds;
		}
		/// <summary>Parametry jednej grupy.</summary>
		public static DataSet DajWszystkoSyGrupy(DataSet ds, string syGrupy)
		{
			// Returns the group's parameters from every period, not just the current one.
			baza.PolDajDS_DA("select " + Kolumny + " from XParGlob where SyGrupy=@0 order by syParam", "XParGlob", ds,
				syGrupy, DbType.AnsiString, syGrupy.Length);
			UstawKlucz(ds);
			return ds;
		}
		/// <summary>Parametry jednego okresu.</summary>
		public static DataSet DajWszystkoOkresO(int okresO, DataSet ds)
		{
			// Only this query has no order by, so row order is whatever the database returns.
			baza.PolDajDS_DA("select " + Kolumny + " from XParGlob where OkresO=@0", "XParGlob", ds, okresO, DbType.Int16, 2);
			UstawKlucz(ds);
			return ds;
		}
		/// <summary>
		/// Sets the (OkresO, SyParam) key once per DataTable, so each loader can be called again
		/// into the same DataSet; the key lets callers use Rows.Find with a period and symbol.
		/// </summary>
		private static void UstawKlucz(DataSet ds)
		{
			DataTable t = ds.Tables["XParGlob"];
			if (t.PrimaryKey.Length == 0)
				t.PrimaryKey = new DataColumn[] { t.Columns["OkresO"], t.Columns["SyParam"] };
		}
		/// <summary>Parametr okresu; null gdy brak.</summary>
		public static XParGlob DajObiekt(int okresO, string syParam)
		{
			// A missing parameter gives null; if several rows came back, only the first would be
			// used.
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XParGlob where OkresO=@0 and SyParam=@1",
				okresO, DbType.Int16, 2, syParam, DbType.AnsiString, syParam.Length);
			return dt.Rows.Count > 0 ? DataRow2XParGlob(dt.Rows[0]) : null;
		}
		public static bool CzyIstnieje(int okresO, string syParam)
		{
			return baza.PolDajInt("select count(*) from XParGlob where OkresO=@0 and SyParam=@1",
				okresO, DbType.Int16, 2, syParam, DbType.AnsiString, syParam.Length) > 0;
		}
		/// <summary>
		/// Kopiuje parametry okresu popOkres, których nie ma jeszcze w okresie okres, do okresu okres
		/// (z loginem wołającego i bieżącym czasem); zwraca liczbę skopiowanych wierszy.
		/// </summary>
		public static int KopiujTabeleDoNowegoOkresu(Uprawnienia upr, int okres, int popOkres)
		{
			// Copies each parameter of popOkres whose SyParam is absent from okres; parameters
			// already present keep their values; @0 is both the new period in the select list and
			// the filter in not exists. Example: popOkres has A, B and C, okres has B, so A and C
			// are inserted and the result is 2.
			return baza.PolBezW("insert into XParGlob (OkresO, SyParam, Typ, NaParam, SyGrupy, NaGrupy, TekstParam, DodOpisParam, TabelaListaWartosci, Status, Aktywna, Oper, DataCzas) " +
				"select @0, t1.SyParam, t1.Typ, t1.NaParam, t1.SyGrupy, t1.NaGrupy, t1.TekstParam, t1.DodOpisParam, t1.TabelaListaWartosci, t1.Status, t1.Aktywna, @1, GetDate() " +
				"from XParGlob t1 where t1.OkresO=@2 and not exists (select * from XParGlob t2 where t2.OkresO=@0 and t2.SyParam=t1.SyParam)",
				okres, DbType.Int16, 2,
				upr.Login, DbType.AnsiString, upr.Login.Length,
				popOkres, DbType.Int16, 2);
		}
		/// <summary>Obiekt z wiersza (także wiersza DataSetu typowanego); brakujące wartości zostają domyślne.</summary>
		public static XParGlob DataRow2XParGlob(DataRow dr)
		{
			// OkresO must not be null, since Convert.ToInt32 throws on DBNull; the other null
			// columns fall back to "" or the field defaults.
			XParGlob x = new XParGlob();
			x.okresO = Convert.ToInt32(dr["OkresO"]);
			x.syParam = dr["SyParam"].ToString();
			// Only the first character of Typ is kept, and an empty value leaves the default 'C'.
			string t = dr["Typ"].ToString();
			if (t.Length > 0) x.typ = t[0];
			x.naParam = dr["NaParam"].ToString();
			x.syGrupy = dr["SyGrupy"].ToString();
			x.naGrupy = dr["NaGrupy"].ToString();
			x.tekstParam = dr["TekstParam"].ToString();
			x.dodOpisParam = dr["DodOpisParam"].ToString();
			x.tabelaListaWartosci = dr["TabelaListaWartosci"].ToString();
			x.status = dr["Status"].ToString();
			if (dr["Aktywna"] != DBNull.Value) x.aktywna = Convert.ToBoolean(dr["Aktywna"]);
			x.oper = dr["Oper"].ToString();
			if (dr["DataCzas"] != DBNull.Value) x.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
			return x;
		}
		#endregion

		#region Metody obiektu
		public bool Dopisz()
		{
			// Unlike Modyfikuj, this stores oper and dataCzas as they stand in the object.
			baza.PolBezW("insert into XParGlob(OkresO, SyParam, Typ, NaParam, SyGrupy, NaGrupy, TekstParam, DodOpisParam, TabelaListaWartosci, Status, Aktywna, Oper, DataCzas) " +
				"values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12)", Parametry());
			return true;
		}
		/// <summary>Zapisuje zmiany parametru (okresO, syParam); operator i czas z bieżącego logowania.</summary>
		public bool Modyfikuj()
		{
			// The object's own fields are overwritten, so after the call it holds the operator and
			// time it saved; while upr is null, the existing oper is kept.
			if (upr != null) oper = upr.Login;
			dataCzas = DateTime.Now;
			// OkresO and SyParam are @0 and @1 and appear only in the where clause, so the key
			// cannot be changed.
			baza.PolBezW("update XParGlob set Typ=@2, NaParam=@3, SyGrupy=@4, NaGrupy=@5, TekstParam=@6, DodOpisParam=@7, TabelaListaWartosci=@8, " +
				"Status=@9, Aktywna=@10, Oper=@11, DataCzas=@12 where OkresO=@0 and SyParam=@1", Parametry());
			return true;
		}
		public bool Usun()
		{
			baza.PolBezW("delete from XParGlob where OkresO=@0 and SyParam=@1", okresO, DbType.Int16, 2, syParam, DbType.AnsiString, syParam.Length);
			return true;
		}
		private object[] Parametry()
		{
			// Values are numbered @0 to @12 in column order; typ goes as a one-character
			// fixed-length string; syParam has no null fallback, unlike the other text fields.
			return new object[] {
				okresO, DbType.Int16, 2,
				syParam, DbType.AnsiString, syParam.Length,
				typ.ToString(), DbType.AnsiStringFixedLength, 1,
				naParam ?? "", DbType.String, (naParam ?? "").Length,
				syGrupy ?? "", DbType.AnsiString, (syGrupy ?? "").Length,
				naGrupy ?? "", DbType.String, (naGrupy ?? "").Length,
				tekstParam ?? "", DbType.String, (tekstParam ?? "").Length,
				dodOpisParam ?? "", DbType.String, (dodOpisParam ?? "").Length,
				tabelaListaWartosci ?? "", DbType.AnsiString, (tabelaListaWartosci ?? "").Length,
				status ?? "", DbType.AnsiString, (status ?? "").Length,
				aktywna, DbType.Boolean, 1,
				oper ?? "", DbType.AnsiString, (oper ?? "").Length,
				dataCzas, DbType.DateTime, 8 };
		}
		#endregion

		#region Implementacja IKlasaDziedzinowa
		/// <summary>Klucz: symbol parametru w bieżącym okresie firmy.</summary>
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return DajObiekt(CntrlXOkresy.okresFirmy.okresO, klucz); }
		/// <summary>
		/// Checks the period open in CntrlXOkresy.okresFirmy, so the same symbol can be valid in
		/// one period and not in another.
		/// </summary>
		public bool I_SprawdzPoprawnosc(string klucz) { return CzyIstnieje(CntrlXOkresy.okresFirmy.okresO, klucz); }
		public string I_PobierzOpis(string klucz) { return DajObiekt(CntrlXOkresy.okresFirmy.okresO, klucz).naParam; }
		/// <summary>
		/// Returns only the symbol; the period is not part of this key.
		/// </summary>
		public string I_DajKlucz() { return this.syParam; }
		#endregion
	}
}
