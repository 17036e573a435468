// Klasa dziedzinowa tabeli XGrNotatek (grupy notatek: symbol grupy, nazwa), do której należą notatki
// notatnika (XNotatnik.GrNotatek). Brakowała w części; metody z wywołań (CntrlXGrNotatek, CntrlXNotatnik,
// okna FrmXGrNotatek / FrmXGrNotatekDM), w układzie pozostałych słowników XInfra.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Grupa notatek (tabela XGrNotatek); klucz: GrNotatek.</summary>
	[InitDb]
	[InitUpr]
	public class XGrNotatek : IKlasaDziedzinowa
	{
		private static DostepBd baza;
		private static Uprawnienia upr;

		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		private const string Kolumny = "GrNotatek, NaGrNotatek, Oper, DataCzas";

		public string grNotatek = "";
		public string naGrNotatek = "";
		public string oper = "";
		public DateTime? dataCzas = null;

		public XGrNotatek() { }

		public XGrNotatek(string grNotatek, string naGrNotatek, string oper, DateTime? dataCzas)
		{
			this.grNotatek = grNotatek;
			this.naGrNotatek = naGrNotatek;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		/// <summary>
		/// Same triple as elsewhere: null becomes "" and the size is at least 1.
		/// </summary>
		private static object[] Tekst(string s) { return new object[] { s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length) }; }

		/// <summary>Wszystkie grupy do tabeli "XGrNotatek" zbioru danych.</summary>
		public static DataSet DajWszystko(DataSet ds)
		{
			baza.PolDajDS_DA("select " + Kolumny + " from XGrNotatek order by GrNotatek", "XGrNotatek", ds);
			DataTable t = ds.Tables["XGrNotatek"];
			// The primary key on GrNotatek is set only when the table has none, so loading into
			// the same DataSet again keeps it. It makes Rows.Find by symbol possible on the loaded
			// table.
			if (t.PrimaryKey.Length == 0) t.PrimaryKey = new DataColumn[] { t.Columns["GrNotatek"] };
			return ds;
		}

		/// <summary>Grupa o symbolu; brak - null.</summary>
		public static XGrNotatek DajObiekt(string grNotatek)
		{
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XGrNotatek where GrNotatek=@0", Tekst(grNotatek));
			// Returns null when no group has the symbol.
			return dt.Rows.Count == 0 ? null : DataRow2XGrNotatek(dt.Rows[0]);
		}

		public static bool CzyIstnieje(string grNotatek)
		{
			// True when any row has the symbol.
			return baza.PolDajInt("select count(*) from XGrNotatek where GrNotatek=@0", Tekst(grNotatek)) > 0;
		}

		public static XGrNotatek DataRow2XGrNotatek(DataRow dr)
		{
			XGrNotatek g = new XGrNotatek();
			// The symbol is trimmed, so "A  " becomes "A". A NULL name or operator becomes "", and
			// a NULL DataCzas stays null.
			g.grNotatek = Convert.ToString(dr["GrNotatek"]).Trim();
			g.naGrNotatek = dr.IsNull("NaGrNotatek") ? "" : Convert.ToString(dr["NaGrNotatek"]);
			g.oper = dr.IsNull("Oper") ? "" : Convert.ToString(dr["Oper"]);
			g.dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : Convert.ToDateTime(dr["DataCzas"]);
			return g;
		}

		/// <summary>
		/// The login from the static permissions once SetUprawnienia has run; otherwise the
		/// object's oper, with null read as "".
		/// </summary>
		private string Operator { get { return upr != null ? upr.Login : (oper ?? ""); } }

		/// <summary>Dopisuje grupę; Oper - login operatora, DataCzas - czas serwera.</summary>
		public bool Dopisz()
		{
			// DataCzas comes from the server clock, not from the dataCzas field. Operator is read
			// once for the value and again for its size.
			baza.PolBezW("insert into XGrNotatek (" + Kolumny + ") values (@0, @1, @2, GetDate())",
				grNotatek, DbType.AnsiString, Math.Max(1, grNotatek.Length), naGrNotatek ?? "", DbType.AnsiString, Math.Max(1, (naGrNotatek ?? "").Length),
				Operator, DbType.AnsiString, Math.Max(1, Operator.Length));
			return true;
		}

		/// <summary>Zapisuje nazwę grupy o symbolu obiektu.</summary>
		public bool Modyfikuj()
		{
			// Changes only the name, operator and time; the symbol is the where key and never
			// changes.
			baza.PolBezW("update XGrNotatek set NaGrNotatek=@0, Oper=@1, DataCzas=GetDate() where GrNotatek=@2",
				naGrNotatek ?? "", DbType.AnsiString, Math.Max(1, (naGrNotatek ?? "").Length), Operator, DbType.AnsiString, Math.Max(1, Operator.Length),
				grNotatek, DbType.AnsiString, Math.Max(1, grNotatek.Length));
			return true;
		}

		public bool Usun()
		{
			// Deletes by symbol and returns true whether or not a row existed.
			baza.PolBezW("delete from XGrNotatek where GrNotatek=@0", Tekst(grNotatek));
			return true;
		}

		#region IKlasaDziedzinowa
		public string I_DajKlucz() { return grNotatek; }
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return DajObiekt(klucz); }
		public bool I_SprawdzPoprawnosc(string klucz) { return CzyIstnieje(klucz); }
		/// <summary>
		/// A missing key gives an empty description instead of a null reference.
		/// </summary>
		public string I_PobierzOpis(string klucz) { XGrNotatek g = DajObiekt(klucz); return g == null ? "" : g.naGrNotatek; }
		#endregion
	}
}
