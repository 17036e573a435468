// Klasa dziedzinowa tabeli XJeMiary (jednostki miary: symbol, nazwa, jednostka GUS, znacznik jednostki
// masy netto). Brakowała w części; metody z wywołań (CntrlXJeMiary, okna FrmXJeMiary / FrmXJeMiaryDM),
// w układzie pozostałych słowników XInfra (XJeMiaryGUS, XGrNotatek).
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Jednostka miary (tabela XJeMiary); klucz: SyJedn.</summary>
	[InitDb]
	[InitUpr]
	public class XJeMiary : IKlasaDziedzinowa
	{
		/// <summary>
		/// Every query in this class goes through this handle, so SetBaza must be called before any
		/// other member is used.
		/// </summary>
		private static DostepBd baza;
		/// <summary>
		/// When set, Operator takes the login from here instead of the oper field.
		/// </summary>
		private static Uprawnienia upr;

		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		private const string Kolumny = "SyJedn, NaJedn, SyJmGUS, MasaNetto, Oper, DataCzas";

		public string syJedn = "";
		public string naJedn = "";
		/// <summary>
		/// Null here is written to the database as DBNull by Tekst, not as an empty string.
		/// </summary>
		public string syJmGUS = null;
		public bool masaNetto = false;
		public string oper = "";
		public DateTime? dataCzas = null;

		public XJeMiary() { }

		public XJeMiary(string syJedn, string naJedn, string syJmGUS, bool masaNetto)
		{
			this.syJedn = syJedn;
			this.naJedn = naJedn;
			this.syJmGUS = syJmGUS;
			this.masaNetto = masaNetto;
		}

		/// <summary>
		/// Builds one (value, DbType, size) parameter triple. For example, "kg" gives size 2, and
		/// null gives DBNull.Value with size 1, because the size is never below 1.
		/// </summary>
		private static object[] Tekst(string s) { return new object[] { s ?? (object)DBNull.Value, DbType.AnsiString, Math.Max(1, (s ?? "").Length) }; }

		private static object[] Razem(params object[][] p)
		{
			object[] w = new object[p.Length * 3];
			for (int i = 0; i < p.Length; i++) Array.Copy(p[i], 0, w, i * 3, 3);
			return w;
		}

		/// <summary>Wszystkie jednostki do tabeli "XJeMiary" zbioru danych.</summary>
		public static DataSet DajWszystko(DataSet ds)
		{
			baza.PolDajDS_DA("select " + Kolumny + " from XJeMiary order by SyJedn", "XJeMiary", ds);
			DataTable t = ds.Tables["XJeMiary"];
			// The key on SyJedn is set only if the table has none yet, so a second fill into the
			// same DataSet keeps it. The key lets rows be found by symbol.
			if (t.PrimaryKey.Length == 0) t.PrimaryKey = new DataColumn[] { t.Columns["SyJedn"] };
			return ds;
		}

		/// <summary>Jednostka o symbolu; brak - null.</summary>
		public static XJeMiary DajObiekt(string syJedn)
		{
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XJeMiary where SyJedn=@0", Tekst(syJedn));
			return dt.Rows.Count == 0 ? null : DataRow2XJeMiary(dt.Rows[0]);
		}

		/// <summary>Jednostka oznaczona jako jednostka masy netto; brak - null.</summary>
		public static XJeMiary DajJednostkeZMasaNetto()
		{
			// If several units are flagged as net mass, the one with the lowest symbol is
			// returned.
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XJeMiary where MasaNetto=1 order by SyJedn");
			return dt.Rows.Count == 0 ? null : DataRow2XJeMiary(dt.Rows[0]);
		}

		public static bool CzyIstnieje(string syJedn)
		{
			return baza.PolDajInt("select count(*) from XJeMiary where SyJedn=@0", Tekst(syJedn)) > 0;
		}

		public static XJeMiary DataRow2XJeMiary(DataRow dr)
		{
			XJeMiary x = new XJeMiary();
			// SyJedn is read without a null check. SyJedn and SyJmGUS are trimmed, while NaJedn
			// and Oper keep their padding.
			x.syJedn = Convert.ToString(dr["SyJedn"]).Trim();
			x.naJedn = dr.IsNull("NaJedn") ? "" : Convert.ToString(dr["NaJedn"]);
			x.syJmGUS = dr.IsNull("SyJmGUS") ? null : Convert.ToString(dr["SyJmGUS"]).Trim();
			// A null MasaNetto counts as false.
			x.masaNetto = !dr.IsNull("MasaNetto") && Convert.ToBoolean(dr["MasaNetto"]);
			x.oper = dr.IsNull("Oper") ? "" : Convert.ToString(dr["Oper"]);
			x.dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : Convert.ToDateTime(dr["DataCzas"]);
			return x;
		}

		/// <summary>
		/// Login of the current permissions if they are set; otherwise the oper field, or "" when
		/// that is null.
		/// </summary>
		private string Operator { get { return upr != null ? upr.Login : (oper ?? ""); } }

		/// <summary>Dopisuje jednostkę; Oper - login operatora, DataCzas - czas serwera.</summary>
		public bool Dopisz()
		{
			// DataCzas comes from the server clock, not from the dataCzas field. The method
			// returns true without looking at what PolBezW reports.
			baza.PolBezW("insert into XJeMiary (" + Kolumny + ") values (@0, @1, @2, @3, @4, GetDate())",
				Razem(Tekst(syJedn), Tekst(naJedn ?? ""), Tekst(syJmGUS), new object[] { masaNetto, DbType.Boolean, 1 }, Tekst(Operator)));
			return true;
		}

		/// <summary>Zapisuje nazwę, jednostkę GUS i znacznik masy netto jednostki o symbolu obiektu.</summary>
		public bool Modyfikuj()
		{
			// The row is found by SyJedn, so the symbol itself cannot be changed here; only name,
			// GUS unit, flag, operator and time are rewritten.
			baza.PolBezW("update XJeMiary set NaJedn=@0, SyJmGUS=@1, MasaNetto=@2, Oper=@3, DataCzas=GetDate() where SyJedn=@4",
				Razem(Tekst(naJedn ?? ""), Tekst(syJmGUS), new object[] { masaNetto, DbType.Boolean, 1 }, Tekst(Operator), Tekst(syJedn)));
			return true;
		}

		public bool Usun()
		{
			// Deletes by symbol only, with no check that the row exists; the method returns true
			// in either case.
			baza.PolBezW("delete from XJeMiary where SyJedn=@0", Tekst(syJedn));
			return true;
		}

		#region IKlasaDziedzinowa
		public string I_DajKlucz() { return syJedn; }
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return DajObiekt(klucz); }
		public bool I_SprawdzPoprawnosc(string klucz) { return CzyIstnieje(klucz); }
		/// <summary>
		/// For an unknown key, this returns an empty description rather than null.
		/// </summary>
		public string I_PobierzOpis(string klucz) { XJeMiary x = DajObiekt(klucz); return x == null ? "" : x.naJedn; }
		#endregion
	}
}
