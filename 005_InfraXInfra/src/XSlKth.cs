// Klasa dziedzinowa tabeli XSlKth (słownik kontrahentów: klucz SySlow + SyKth). Brakowała w
// częściach; pola z przypisań wywołujących (GenerSQL: uzupełnienie miejscowości kontrahentów
// w GenerSQLMain, import Magic), metody z ich wywołań. Numery miejscowości (XSlMiast) 0 - brak (NULL).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra
{
	/// <summary>Kontrahent (tabela XSlKth); klucz: SySlow, SyKth.</summary>
	[InitDb]
	[InitUpr]
	public class XSlKth : IKlasaDziedzinowa, IDajWszystko
	{
		/// <summary>
		/// Every query method below dereferences this shared static connection, so SetBaza has to
		/// run before the first call.
		/// </summary>
		private static DostepBd baza = null;
		private static Uprawnienia upr = null;

		public static void SetBaza(DostepBd baza1) { baza = baza1; }

		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		/// <summary>Kolumny tabeli XSlKth w kolejności zapytań.</summary>
		internal const string Kolumny = "SySlow, SyKth, TypKth, SyKraj, NaSkrKth, NaKth1, NaKth2, NaKth3, NaKth4, NaKth5, NaKth6, NIP, NIPKlucz, NIPUE, "
			+ "Regon, KodPoczt, IdPocztaMiejsc, IdMiejscowosc, Ulica, NrDomu, NrLokalu, PlaciVAT, OperOtw, DataOtw, Oper, DataCzas";

		/// <summary>
		/// The public fields double as the column mapping: DataRow2XSlKth matches them to XSlKth
		/// columns by name, and Wartosci sends them in Kolumny order. Strings start empty and the
		/// two dates start at a fixed default.
		/// </summary>
		public string sySlow = "";
		public string syKth = "";
		/// <summary>
		/// typKth is a single char. It is written as a one-character string and read back as the
		/// first character of the column.
		/// </summary>
		public char typKth = ' ';
		public string syKraj = "";
		public string naSkrKth = "";
		public string naKth1 = "";
		public string naKth2 = "";
		public string naKth3 = "";
		public string naKth4 = "";
		public string naKth5 = "";
		public string naKth6 = "";
		public string nIP = "";
		public string nIPKlucz = "";
		public string nIPUE = "";
		public string regon = "";
		public string kodPoczt = "";
		/// <summary>
		/// Place numbers of 0 or below are written as NULL by P. A NULL read back leaves the field
		/// at 0.
		/// </summary>
		public int idPocztaMiejsc = 0;
		public int idMiejscowosc = 0;
		public string ulica = "";
		public string nrDomu = "";
		public string nrLokalu = "";
		public bool placiVAT = false;
		public string operOtw = "";
		public DateTime dataOtw = new DateTime(1900, 1, 1);
		public string oper = "";
		public DateTime dataCzas = new DateTime(1900, 1, 1);

		public XSlKth() { }

		/// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst, numer miejscowości 0 jako NULL.</summary>
		private static object[] P(object w, DbType t)
		{
			// A char becomes a string so the provider gets text and the size below comes from its
			// length. For example, 'K' gives {"K", AnsiString, 1}.
			if (w is char) w = w.ToString();
			// Int16 values are unboxed as int, so only int fields go through here. A value of 0 or
			// below becomes DBNull, so idMiejscowosc 0 is stored as NULL.
			if (t == DbType.Int16 && (int)w <= 0) return new object[] { DBNull.Value, t, 1 };
			// Null becomes "". A string's size is its length but at least 1, so "" gives 1 and
			// "ABC" gives 3. Every non-string value gets size 8.
			return new object[] { w ?? "", t, w is string ? Math.Max(1, ((string)w).Length) : 8 };
		}


		private object[] Wartosci()
		{
			// Builds 26 triples in exactly the order of Kolumny, and Dopisz and Modyfikuj depend
			// on that order because their @n placeholders follow it. Names, the short name and the
			// street go as Unicode String; the other text goes as AnsiString.
			return Razem(P(sySlow, DbType.AnsiString), P(syKth, DbType.AnsiString), P(typKth, DbType.AnsiString), P(syKraj, DbType.AnsiString),
				P(naSkrKth, DbType.String), P(naKth1, DbType.String), P(naKth2, DbType.String), P(naKth3, DbType.String), P(naKth4, DbType.String),
				P(naKth5, DbType.String), P(naKth6, DbType.String), P(nIP, DbType.AnsiString), P(nIPKlucz, DbType.AnsiString), P(nIPUE, DbType.AnsiString),
				P(regon, DbType.AnsiString), P(kodPoczt, DbType.AnsiString), P(idPocztaMiejsc, DbType.Int16), P(idMiejscowosc, DbType.Int16),
				P(ulica, DbType.String), P(nrDomu, DbType.AnsiString), P(nrLokalu, DbType.AnsiString), P(placiVAT, DbType.Boolean),
				P(operOtw, DbType.AnsiString), P(dataOtw, DbType.DateTime), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime));
		}

		/// <summary>Czy jest kontrahent o kluczu.</summary>
		public static bool CzyIstnieje(string sySlow, string syKth)
		{
			// Counts matching rows and is true for any count above zero.
			return baza.PolDajInt("select count(*) from XSlKth where SySlow=@0 AND SyKth=@1", Razem(P(sySlow, DbType.AnsiString), P(syKth, DbType.AnsiString))) > 0;
		}

		/// <summary>Kontrahent o kluczu; brak - null.</summary>
		/// <summary>Usuwa kontrahenta o kluczu obiektu z jego adresami do korespondencji.</summary>
		public bool Usun()
		{
			// The contractor's correspondence addresses are removed before the contractor row, so
			// no XSlKthKoresp rows are left under a deleted key. The method returns true whether
			// or not a row matched.
			baza.PolBezW("delete from XSlKthKoresp where SySlow=@0 AND SyKth=@1", Razem(P(sySlow, DbType.AnsiString), P(syKth, DbType.AnsiString)));
			baza.PolBezW("delete from XSlKth where SySlow=@0 AND SyKth=@1", Razem(P(sySlow, DbType.AnsiString), P(syKth, DbType.AnsiString)));
			return true;
		}

		/// <summary>Czy kontrahent jest użyty poza swoim słownikiem (zlecenia XSZlec, konta bankowe XKontaBankowe).</summary>
		public static bool SprawdzReferencje(string sySlow, string syKth)
		{
			// One two-triple array serves both queries. In XSZlec the dictionary column is
			// SySlowKth, and in XKontaBankowe the contractor column is SyKlucz. Because of ||, the
			// bank-account count runs only when no XSZlec row refers to the contractor.
			object[] k = Razem(P(sySlow, DbType.AnsiString), P(syKth, DbType.AnsiString));
			return baza.PolDajInt("select count(*) from XSZlec where SySlowKth=@0 AND SyKth=@1", k) > 0
				|| baza.PolDajInt("select count(*) from XKontaBankowe where SySlow=@0 AND SyKlucz=@1", k) > 0;
		}

		/// <summary>Wszyscy kontrahenci do tabeli "XSlKth" (dopisanie kontrahenta do grupy).</summary>
		public static DataSet DajWszystko(DataSet ds)
		{
			// Loads every contractor into the "XSlKth" table of ds, sorted by dictionary and then
			// by symbol.
			return baza.PolDajDS_DA("select " + Kolumny + " from XSlKth order by SySlow, SyKth", "XSlKth", ds);
		}

		/// <summary>Kontrahenci podanych słowników (a przy podanym kraju - tylko z tego kraju) do tabeli "XSlKth".</summary>
		public static DataSet DajWszystkoPrezentacjaDlaSySlows(DataSet ds, string[] sySlows, string syKraj)
		{
			// A null array runs no query and ds comes back as it was. Each dictionary is a
			// separate query into the same "XSlKth" table.
			foreach (string sySlow in sySlows ?? new string[0])
			{
				// A null or empty syKraj drops the country filter.
				if (string.IsNullOrEmpty(syKraj))
					baza.PolDajDS_DA("select " + Kolumny + " from XSlKth where SySlow=@0 order by SyKth", "XSlKth", ds, P(sySlow, DbType.AnsiString));
				else
					baza.PolDajDS_DA("select " + Kolumny + " from XSlKth where SySlow=@0 AND SyKraj=@1 order by SyKth", "XSlKth", ds, Razem(P(sySlow, DbType.AnsiString), P(syKraj, DbType.AnsiString)));
			}
			return ds;
		}

		/// <summary>Kontrahent o kluczu do tabeli "XSlKth" (metryczka).</summary>
		public static DataSet DajWszystkoMetryczka(DataSet ds, string sySlow, string syKth)
		{
			return baza.PolDajDS_DA("select " + Kolumny + " from XSlKth where SySlow=@0 AND SyKth=@1", "XSlKth", ds, Razem(P(sySlow, DbType.AnsiString), P(syKth, DbType.AnsiString)));
		}

		/// <summary>Ostatni (największy) symbol kontrahenta słownika; brak - pusty.</summary>
		public static string DajOstatniSymbolDlaSySlow(string sySlow)
		{
			// max over a text column compares as text, so between "K9" and "K10" it yields "K9".
			// When the dictionary has no rows, the aggregate still returns one row holding NULL,
			// which becomes "".
			DataTable dt = baza.PolDajDT_DA("select max(SyKth) from XSlKth where SySlow=@0", P(sySlow, DbType.AnsiString));
			return dt.Rows.Count == 0 || dt.Rows[0].IsNull(0) ? "" : Convert.ToString(dt.Rows[0][0]).Trim();
		}

		/// <summary>Liczba kontrahentów słownika.</summary>
		public static int DajIloscPozycjiDlaSySlow(string sySlow)
		{
			return baza.PolDajInt("select count(*) from XSlKth where SySlow=@0", P(sySlow, DbType.AnsiString));
		}

		/// <summary>Kontrahenci słownika do tabeli "XSlKth" zbioru danych.</summary>
		public DataSet DajWszystkoOkresO(DataSet ds, string sySlow)
		{
			// Uses no instance field. The result matches DajWszystkoPrezentacjaDlaSySlows for one
			// dictionary with no country.
			return baza.PolDajDS_DA("select " + Kolumny + " from XSlKth where SySlow=@0 order by SyKth", "XSlKth", ds, P(sySlow, DbType.AnsiString));
		}

		/// <summary>
		/// The key is the dictionary and the symbol joined by a newline, and I_PobierzObiekt splits
		/// it back apart.
		/// </summary>
		public string I_DajKlucz() { return sySlow + "\n" + syKth; }
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
		{
			// The split makes at most two parts, so a newline inside the symbol stays in c[1]. For
			// example, "S1\nK7" gives DajObiekt("S1", "K7"). A null key, or a key with no newline,
			// gives one part and so null.
			string[] c = (klucz ?? "").Split(new[] { '\n' }, 2);
			return c.Length < 2 ? null : DajObiekt(c[0], c[1]);
		}
		/// <summary>
		/// Each check runs a database lookup through DajObiekt.
		/// </summary>
		public bool I_SprawdzPoprawnosc(string klucz) { return I_PobierzObiekt(klucz) != null; }
		/// <summary>
		/// The description is the short name, or "" when the key finds no row.
		/// </summary>
		public string I_PobierzOpis(string klucz) { XSlKth k = I_PobierzObiekt(klucz) as XSlKth; return k == null ? "" : k.naSkrKth; }

		public static XSlKth DajObiekt(string sySlow, string syKth)
		{
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XSlKth where SySlow=@0 AND SyKth=@1", Razem(P(sySlow, DbType.AnsiString), P(syKth, DbType.AnsiString)));
			// Only the first row is mapped, and the method returns null when the key matches none.
			return dt.Rows.Count == 0 ? null : DataRow2XSlKth(dt.Rows[0]);
		}

		/// <summary>Obiekt z wiersza (kolumny jak w tabeli XSlKth).</summary>
		public static XSlKth DataRow2XSlKth(DataRow dr)
		{
			XSlKth o = new XSlKth();
			// GetFields returns only public fields, which here are exactly the column fields; the
			// private statics and the internal Kolumny are left out.
			foreach (System.Reflection.FieldInfo pole in typeof(XSlKth).GetFields())
			{
				// DataColumnCollection.Contains and the row indexer match names
				// case-insensitively, which is how nIP finds NIP and sySlow finds SySlow. A
				// missing column or a NULL leaves the field at its default, so a NULL
				// IdMiejscowosc stays 0.
				if (!dr.Table.Columns.Contains(pole.Name) || dr.IsNull(pole.Name))
					continue;
				object w = dr[pole.Name];
				// Strings are trimmed, which strips padding from fixed-width columns. An empty
				// value gives typKth ' '. Other types go through Convert.ChangeType, so a smallint
				// 17 becomes int 17.
				if (pole.FieldType == typeof(string)) pole.SetValue(o, Convert.ToString(w).Trim());
				else if (pole.FieldType == typeof(char)) pole.SetValue(o, Convert.ToString(w).Length > 0 ? Convert.ToString(w)[0] : ' ');
				else pole.SetValue(o, Convert.ChangeType(w, pole.FieldType));
			}
			return o;
		}

		/// <summary>Dopisuje kontrahenta.</summary>
		public bool Dopisz()
		{
			// The 26 placeholders match Kolumny and Wartosci position by position.
			baza.PolBezW("insert into XSlKth (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25)", Wartosci());
			return true;
		}

		/// <summary>Zapisuje pola kontrahenta o kluczu obiektu.</summary>
		public bool Modyfikuj()
		{
			// Reuses the full Wartosci array. @0 and @1 appear only in the where clause, so the
			// key cannot change. Every other column, including OperOtw and DataOtw, is overwritten
			// from the object.
			baza.PolBezW("update XSlKth set TypKth=@2, SyKraj=@3, NaSkrKth=@4, NaKth1=@5, NaKth2=@6, NaKth3=@7, NaKth4=@8, NaKth5=@9, NaKth6=@10, NIP=@11, "
				+ "NIPKlucz=@12, NIPUE=@13, Regon=@14, KodPoczt=@15, IdPocztaMiejsc=@16, IdMiejscowosc=@17, Ulica=@18, NrDomu=@19, NrLokalu=@20, "
				+ "PlaciVAT=@21, OperOtw=@22, DataOtw=@23, Oper=@24, DataCzas=@25 where SySlow=@0 AND SyKth=@1", Wartosci());
			return true;
		}
	}
}
