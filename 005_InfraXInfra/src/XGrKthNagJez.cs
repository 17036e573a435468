// Klasa dziedzinowa tabeli XGrKthNagJez (nazwa grupy kontrahentów w języku obcym: język, grupa, podgrupa,
// nazwa). Brakowała w części; metody z wywołań (CntrlGrupyKontrahentow.GetDataTlumacz, AktualizacjaJezyk),
// w układzie pozostałych słowników XInfra.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.XInfra
{
	/// <summary>Tłumaczenie nazwy grupy kontrahentów (tabela XGrKthNagJez); klucz: SyJezyka, SyGrKth, SyGrKth2.</summary>
	[InitDb]
	[InitUpr]
	public class XGrKthNagJez
	{
		private static DostepBd baza;
		private static Uprawnienia upr;

		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		public string syJezyka = "";
		public string syGrKth = "";
		public string syGrKth2 = "";
		public string nzGrKthJez = "";
		public string oper = "";
		public DateTime? dataCzas = null;

		public XGrKthNagJez() { }

		public XGrKthNagJez(string syJezyka, string syGrKth, string syGrKth2, string nzGrKthJez, string oper, DateTime? dataCzas)
		{
			this.syJezyka = syJezyka;
			this.syGrKth = syGrKth;
			this.syGrKth2 = syGrKth2;
			this.nzGrKthJez = nzGrKthJez;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		/// <summary>
		/// Builds one parameter triple: null becomes "" and the size is at least 1. For example, ""
		/// gives size 1 and "PL" gives size 2.
		/// </summary>
		private static object[] T(string s) { return new object[] { s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length) }; }

		private static object[] Razem(params object[][] p)
		{
			object[] w = new object[p.Length * 3];
			for (int i = 0; i < p.Length; i++) Array.Copy(p[i], 0, w, i * 3, 3);
			return w;
		}

		/// <summary>Tłumaczenia języka do tabeli "XGrKthNagJez"; Stan "Jest" - tłumaczenie zapisane.</summary>
		public static DataSet DajWszystko(DataSet ds, string syJezyka)
		{
			// Stan is a literal column, so every row loaded here carries "Jest". The single
			// language triple is passed without Razem.
			return baza.PolDajDS_DA("select SyJezyka, SyGrKth, SyGrKth2, NzGrKthJez, Oper, 'Jest' Stan, DataCzas from XGrKthNagJez where SyJezyka=@0",
				"XGrKthNagJez", ds, T(syJezyka));
		}

		/// <summary>Tłumaczenie o kluczu; brak - null.</summary>
		public static XGrKthNagJez DajObiekt(string syJezyka, string syGrKth, string syGrKth2)
		{
			DataTable dt = baza.PolDajDT_DA("select SyJezyka, SyGrKth, SyGrKth2, NzGrKthJez, Oper, DataCzas from XGrKthNagJez where SyJezyka=@0 AND SyGrKth=@1 AND SyGrKth2=@2",
				Razem(T(syJezyka), T(syGrKth), T(syGrKth2)));
			if (dt.Rows.Count == 0) return null;
			DataRow r = dt.Rows[0];
			// The key columns are trimmed, but the translated name is not. A NULL name or operator
			// becomes "", and a NULL DataCzas stays null.
			return new XGrKthNagJez(Convert.ToString(r["SyJezyka"]).Trim(), Convert.ToString(r["SyGrKth"]).Trim(), Convert.ToString(r["SyGrKth2"]).Trim(),
				r.IsNull("NzGrKthJez") ? "" : Convert.ToString(r["NzGrKthJez"]), r.IsNull("Oper") ? "" : Convert.ToString(r["Oper"]),
				r.IsNull("DataCzas") ? (DateTime?)null : Convert.ToDateTime(r["DataCzas"]));
		}

		public bool Dopisz()
		{
			// DataCzas comes from the server clock; the dataCzas field is not sent.
			baza.PolBezW("insert into XGrKthNagJez (SyJezyka, SyGrKth, SyGrKth2, NzGrKthJez, Oper, DataCzas) values (@0, @1, @2, @3, @4, GetDate())",
				Razem(T(syJezyka), T(syGrKth), T(syGrKth2), T(nzGrKthJez), T(oper)));
			return true;
		}

		public bool Modyfikuj()
		{
			// The Razem order must follow the placeholder numbers. The two set values come first
			// as @0 and @1, then the three key parts as @2 to @4.
			baza.PolBezW("update XGrKthNagJez set NzGrKthJez=@0, Oper=@1, DataCzas=GetDate() where SyJezyka=@2 AND SyGrKth=@3 AND SyGrKth2=@4",
				Razem(T(nzGrKthJez), T(oper), T(syJezyka), T(syGrKth), T(syGrKth2)));
			return true;
		}
	}
}
