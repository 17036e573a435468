// Klasa dziedzinowa tabeli XSDok (typ dokumentu w okresie: symbol, nazwa, moduł, operacja (XParDok), grupa
// numeracji, działanie przychodowe / rozchodowe / specjalne, autogenerowanie, obsługa zleceń). Brakowała w
// częściach; pola z odczytów i przypisań wołających (CntrlXSDok), metody z ich wywołań. Klucz: OkresO, SyDok.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra
{
	/// <summary>Typ dokumentu (tabela XSDok).</summary>
	[InitDb]
	[InitUpr]
	public class XSDok
	{
		/// <summary>
		/// Every method queries through this shared connection; SetBaza must run first.
		/// </summary>
		private static DostepBd baza;
		/// <summary>
		/// Wartosci takes the operator from here when set, otherwise from the oper field.
		/// </summary>
		private static Uprawnienia upr;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		/// <summary>
		/// Columns carry the alias d for the join with XParDok; Dopisz strips "d." from this list
		/// to name the insert columns.
		/// </summary>
		private const string Kolumny = "d.OkresO, d.SyDok, d.NaDok, d.SymbolModulu, d.SyOperacji, d.SyGrNr, d.PrzychFun, d.RozchFun, d.Specj, d.Auto, d.Zlecenia, d.Aktywny, d.Opis, d.Oper, d.DataCzas";

		/// <summary>
		/// Nullable fields stay null until set, and P sends null as DBNull.
		/// </summary>
		public int? okresO = null;
		public string syDok = "";
		public string naDok = "";
		public string symbolModulu = "";
		public string syOperacji = "";
		public string syGrNr = "";
		public char? przychFun = null;
		public char? rozchFun = null;
		public bool? specj = null;
		/// <summary>
		/// The same AutoNieDotyczy value is used when the Auto column is NULL.
		/// </summary>
		public string auto = CntrlXSDok.AutoNieDotyczy;
		public bool? zlecenia = null;
		public bool? aktywny = null;
		public string opis = "";
		public string oper = "";
		public DateTime? dataCzas = null;

		public XSDok() { }

		/// <summary>
		/// A char, including a boxed char? with a value, becomes a string first, so 'P' gives {"P",
		/// type, 1}; a string's size is its length with a minimum of 1; other types get size 8, so
		/// 5 as Int16 gives {5, Int16, 8}.
		/// </summary>
		private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w ?? DBNull.Value, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

		/// <summary>
		/// The left join keeps document types whose operation is absent from XParDok, with
		/// NaOperacji null.
		/// </summary>
		private const string ZOperacja = "select " + Kolumny + ", p.NaOperacji from XSDok d left join XParDok p on p.OkresO=d.OkresO and p.SyOperacji=d.SyOperacji";

		/// <summary>Czy grupa numeracji jest użyta przez typ dokumentu okresu.</summary>
		public static bool CzyGrupaNumeracjiWystepuje(int okresO, string syGrNr)
		{
			// True when at least one document type in the period uses the numbering group.
			return baza.PolDajInt("select count(*) from XSDok where OkresO=@0 and SyGrNr=@1", Razem(P(okresO, DbType.Int16), P(syGrNr, DbType.AnsiString))) > 0;
		}

		/// <summary>Typy dokumentów okresu z nazwą operacji do tabeli "XSDok".</summary>
		public static DataSet DajWszystkoOpisOkresO(DataSet ds, int okresO)
		{
			baza.PolDajDS_DA(ZOperacja + " where d.OkresO=@0 order by d.SyDok", "XSDok", ds, P(okresO, DbType.Int16));
			return ds;
		}

		/// <summary>Aktywne typy dokumentów modułu w okresie z nazwą operacji.</summary>
		public static DataSet DajAktywneModulOpisOkresO(DataSet ds, int okresO, string symbolModulu)
		{
			// Aktywny=@2 with true drops rows whose Aktywny is NULL as well as the false ones.
			baza.PolDajDS_DA(ZOperacja + " where d.OkresO=@0 and d.SymbolModulu=@1 and d.Aktywny=@2 order by d.SyDok", "XSDok", ds,
				Razem(P(okresO, DbType.Int16), P(symbolModulu, DbType.AnsiString), P(true, DbType.Boolean)));
			return ds;
		}

		/// <summary>Typ dokumentu okresu o symbolu; brak - null.</summary>
		public static XSDok DajObiekt(int okresO, string syDok)
		{
			// This query has no XParDok join, so the row has no NaOperacji; DataRow2XSDok does not
			// read it anyway.
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XSDok d where d.OkresO=@0 and d.SyDok=@1", Razem(P(okresO, DbType.Int16), P(syDok, DbType.AnsiString)));
			return dt.Rows.Count == 0 ? null : DataRow2XSDok(dt.Rows[0]);
		}

		/// <summary>
		/// DBNull and "" give null; otherwise the first character is kept, so "R " gives 'R'.
		/// </summary>
		private static char? Znak(object w) { string s = w == DBNull.Value ? "" : Convert.ToString(w); return s.Length > 0 ? s[0] : (char?)null; }

		public static XSDok DataRow2XSDok(DataRow r)
		{
			XSDok x = new XSDok();
			// OkresO must not be null, because Convert.ToInt32 throws on DBNull.
			x.okresO = Convert.ToInt32(r["OkresO"]);
			x.syDok = Convert.ToString(r["SyDok"]);
			x.naDok = Convert.ToString(r["NaDok"]);
			x.symbolModulu = Convert.ToString(r["SymbolModulu"]);
			x.syOperacji = Convert.ToString(r["SyOperacji"]);
			x.syGrNr = Convert.ToString(r["SyGrNr"]);
			x.przychFun = Znak(r["PrzychFun"]);
			x.rozchFun = Znak(r["RozchFun"]);
			if (!r.IsNull("Specj")) x.specj = Convert.ToBoolean(r["Specj"]);
			x.auto = r.IsNull("Auto") ? CntrlXSDok.AutoNieDotyczy : Convert.ToString(r["Auto"]);
			if (!r.IsNull("Zlecenia")) x.zlecenia = Convert.ToBoolean(r["Zlecenia"]);
			if (!r.IsNull("Aktywny")) x.aktywny = Convert.ToBoolean(r["Aktywny"]);
			x.opis = Convert.ToString(r["Opis"]);
			x.oper = Convert.ToString(r["Oper"]);
			if (!r.IsNull("DataCzas")) x.dataCzas = Convert.ToDateTime(r["DataCzas"]);
			return x;
		}

		private object[] Wartosci()
		{
			return Razem(P(okresO, DbType.Int16), P(syDok, DbType.AnsiString), P(naDok, DbType.AnsiString), P(symbolModulu, DbType.AnsiString), P(syOperacji, DbType.AnsiString),
				P(syGrNr, DbType.AnsiString), P(przychFun, DbType.AnsiStringFixedLength), P(rozchFun, DbType.AnsiStringFixedLength), P(specj, DbType.Boolean), P(auto, DbType.AnsiString),
				P(zlecenia, DbType.Boolean), P(aktywny, DbType.Boolean), P(opis, DbType.AnsiString), P(upr != null ? upr.Login : oper, DbType.AnsiString), P(DateTime.Now, DbType.DateTime));
		}

		public bool Dopisz()
		{
			baza.PolBezW("insert into XSDok (" + Kolumny.Replace("d.", "") + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14)", Wartosci());
			return true;
		}

		public bool Modyfikuj()
		{
			// OkresO and SyDok sit in the where clause as @0 and @1, so the key cannot be changed.
			baza.PolBezW("update XSDok set NaDok=@2, SymbolModulu=@3, SyOperacji=@4, SyGrNr=@5, PrzychFun=@6, RozchFun=@7, Specj=@8, Auto=@9, Zlecenia=@10, Aktywny=@11, Opis=@12, Oper=@13, DataCzas=@14"
				+ " where OkresO=@0 and SyDok=@1", Wartosci());
			return true;
		}

		public bool Usun()
		{
			baza.PolBezW("delete from XSDok where OkresO=@0 and SyDok=@1", Razem(P(okresO, DbType.Int16), P(syDok, DbType.AnsiString)));
			return true;
		}
	}
}
