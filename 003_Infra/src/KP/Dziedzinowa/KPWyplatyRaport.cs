/*
 * Maps rows of the KPWyplatyRaport table to objects holding eleven nullable fields, and back,
 * through a static DostepBd and Uprawnienia that must be set with SetBaza and SetUprawnienia
 * before any other member runs. Static methods load the whole table or one payroll list into a
 * DataSet, fetch or count one record by its five-column key, and search a DataTable already in
 * memory. Instance methods insert, update or delete the record that the fields describe. Each SQL
 * parameter goes to the access layer as a triple of value, DbType and size, with null sent as
 * DBNull. Insert and update write the current login into Oper and let the server stamp DataCzas.
 */
namespace Infra.KP.Dziedzinowa {
	using System;
	using System.Data;

	using Infra.Bazy;
	using Infra.Formy;
	using Infra.Narzedzia;
	using Infra.Standardy;
	using Infra.Typy;
	using Infra.Bezpieczenstwo;

	[InitDb]
	[InitUpr]
	public class KPWyplatyRaport : IKlasaDziedzinowa {
		/// <summary>
		/// Shared by every instance and static method; until SetBaza runs it is null and every
		/// query throws NullReferenceException.
		/// </summary>
		private static DostepBd baza;
		/// <summary>
		/// Supplies Login for the Oper column in Dopisz, Modyfikuj and Usun. Login must be
		/// non-null, because its Length is read for the parameter size.
		/// </summary>
		private static Uprawnienia upr;

		public static void SetBaza(DostepBd baza1) {
			baza = baza1;
		}

		public static void SetUprawnienia(Uprawnienia upr1) {
			upr = upr1;
		}

		public char? rejestrLP = null;
		public int? rokObrach = null;
		public int? mcObrach = null;
		public int? nrListy = null;
		public DateTime? dataZapisu = null;
		public int? nrBledu = null;
		public string komentarz = null;
		public int? nrEwid = null;
		public decimal? wartosc = null;
		public string oper = null;
		public DateTime? dataCzas = null;

		/// <summary>
		/// Copies each argument as given. The oper and dataCzas kept here stay on the object only:
		/// Dopisz writes upr.Login and the server time in their place.
		/// </summary>
		public KPWyplatyRaport(char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy,
				DateTime? dataZapisu, int? nrBledu, string komentarz, int? nrEwid, decimal? wartosc,
				string oper, DateTime? dataCzas) {
			this.rejestrLP = rejestrLP;
			this.rokObrach = rokObrach;
			this.mcObrach = mcObrach;
			this.nrListy = nrListy;
			this.dataZapisu = dataZapisu;
			this.nrBledu = nrBledu;
			this.komentarz = komentarz;
			this.nrEwid = nrEwid;
			this.wartosc = wartosc;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		public KPWyplatyRaport() { // konstruktor bezparametryczny
		}
		
		/// <summary>
		/// Fills the table named KPWyplatyRaport in ds with every row. It then sets the five key
		/// columns as the primary key, so rows can be looked up with Rows.Find. Setting the key
		/// fails if ds already held rows with duplicate keys.
		/// </summary>
		public static DataSet DajWszystko(DataSet ds) {
			baza.PolDajDS_DA(
				"SELECT rejestrLP, rokObrach, mcObrach, nrListy, dataZapisu, nrBledu, komentarz, nrEwid, wartosc, oper, dataCzas FROM KPWyplatyRaport",
				"KPWyplatyRaport", ds);
			
			ds.Tables["KPWyplatyRaport"].PrimaryKey = new DataColumn[] {
				ds.Tables["KPWyplatyRaport"].Columns["RejestrLP"],
				ds.Tables["KPWyplatyRaport"].Columns["RokObrach"],
				ds.Tables["KPWyplatyRaport"].Columns["McObrach"],
				ds.Tables["KPWyplatyRaport"].Columns["NrListy"],
				ds.Tables["KPWyplatyRaport"].Columns["DataZapisu"]
				};

			return ds;
		}
				
		/// <summary>
		/// Zwraca obiekt na podstawie unikalnego klucza
		/// </summary>
		public static KPWyplatyRaport DajObiekt(char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy, DateTime? dataZapisu) {
			// Size per triple: 1 for the char, 2 for Int16, 4 for DateTime, and 1 whenever the
			// value is null. For example, rokObrach 2024 gives (2024, Int16, 2), and a null
			// rokObrach gives (DBNull, Int16, 1).
			DataTable dt = baza.PolDajDT_DA(
				"SELECT rejestrLP, rokObrach, mcObrach, nrListy, dataZapisu, nrBledu, komentarz, nrEwid, wartosc,\r\n" +
				"		oper, dataCzas\r\n" +
				"	FROM KPWyplatyRaport\r\n" +
				"	WHERE RejestrLP=@0 AND RokObrach=@1 AND McObrach=@2 AND NrListy=@3 AND DataZapisu=@4",
				rejestrLP == null ? DBNull.Value : (object) rejestrLP, DbType.StringFixedLength, rejestrLP == null ? 1 : 1,
				rokObrach == null ? DBNull.Value : (object) rokObrach, DbType.Int16, rokObrach == null ? 1 : 2,
				mcObrach == null ? DBNull.Value : (object) mcObrach, DbType.Int16, mcObrach == null ? 1 : 2,
				nrListy == null ? DBNull.Value : (object) nrListy, DbType.Int16, nrListy == null ? 1 : 2,
				dataZapisu == null ? DBNull.Value : (object) dataZapisu, DbType.DateTime, dataZapisu == null ? 1 : 4);

			KPWyplatyRaport x = null;
			// Only the first returned row is mapped. With no rows the result is null.
			if (dt.Rows.Count > 0) x = DataRow2KPWyplatyRaport(dt.Rows[0]);
			return x;
		}

		/// <summary>
		/// Sprawdza w bazie czy obiekt istnieje
		/// </summary>
		public static bool CzyIstnieje(char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy, DateTime? dataZapisu) {
			int il = 0;
			// Same key parameters as DajObiekt. Any count above zero means the record exists.
			il = baza.PolDajInt(
				"SELECT COUNT(*) FROM KPWyplatyRaport WHERE RejestrLP=@0 AND RokObrach=@1 AND McObrach=@2 AND NrListy=@3 AND DataZapisu=@4",
				rejestrLP == null ? DBNull.Value : (object) rejestrLP, DbType.StringFixedLength, rejestrLP == null ? 1 : 1,
				rokObrach == null ? DBNull.Value : (object) rokObrach, DbType.Int16, rokObrach == null ? 1 : 2,
				mcObrach == null ? DBNull.Value : (object) mcObrach, DbType.Int16, mcObrach == null ? 1 : 2,
				nrListy == null ? DBNull.Value : (object) nrListy, DbType.Int16, nrListy == null ? 1 : 2,
				dataZapisu == null ? DBNull.Value : (object) dataZapisu, DbType.DateTime, dataZapisu == null ? 1 : 4);
			return il > 0;
		}

		#region Metody publiczne
		/// <summary>
		/// Dodaje do bazy danych Obiekt z zapamiêtanych zmiennych
		/// </summary>
		public bool Dopisz() {
			// Parameters @0 to @8 come from the fields and @9 is the login. DataCzas is set by
			// GetDate() on the server, so the dataCzas field is not stored. The size for Komentarz
			// is its current length, and wartosc is passed through Paczka together with 10 and 2.
			baza.PolBezW("INSERT INTO KPWyplatyRaport(RejestrLP, RokObrach, McObrach, NrListy, DataZapisu, NrBledu, " +
				"Komentarz, NrEwid, Wartosc, Oper, DataCzas) " +
				"VALUES (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, GetDate())",
				rejestrLP == null ? DBNull.Value : (object) rejestrLP, DbType.StringFixedLength, rejestrLP == null ? 1 : 1,
				rokObrach == null ? DBNull.Value : (object) rokObrach, DbType.Int16, rokObrach == null ? 1 : 2,
				mcObrach == null ? DBNull.Value : (object) mcObrach, DbType.Int16, mcObrach == null ? 1 : 2,
				nrListy == null ? DBNull.Value : (object) nrListy, DbType.Int16, nrListy == null ? 1 : 2,
				dataZapisu == null ? DBNull.Value : (object) dataZapisu, DbType.DateTime, dataZapisu == null ? 1 : 4,
				nrBledu == null ? DBNull.Value : (object) nrBledu, DbType.Int16, nrBledu == null ? 1 : 2,
				komentarz == null ? DBNull.Value : (object) komentarz, DbType.AnsiString, komentarz == null ? 1 : komentarz.Length,
				nrEwid == null ? DBNull.Value : (object) nrEwid, DbType.Int32, nrEwid == null ? 1 : 4,
				new Paczka(wartosc == null ? DBNull.Value : (object) wartosc, 10, 2), DbType.Decimal, 5,
				upr.Login, DbType.AnsiString, upr.Login.Length);
			// True is returned whenever PolBezW returns; the method has no false path.
			return true;
		}

		/// <summary>
		/// Modyfikuje w bazie obiekt na podstawie zmiennych klasy
		/// </summary>
		public bool Modyfikuj() {
			// The WHERE clause takes its key from the same fields that SET writes, via the
			// repeated triples @10 to @14. The key columns are therefore rewritten with their own
			// values, and this method cannot move a row to a new key.
			baza.PolBezW("UPDATE KPWyplatyRaport SET RejestrLP=@0, RokObrach=@1, McObrach=@2, NrListy=@3, DataZapisu=@4, " +
				"NrBledu=@5, Komentarz=@6, NrEwid=@7, Wartosc=@8, Oper=@9, DataCzas=GetDate() " +
				"WHERE RejestrLP=@10 and RokObrach=@11 and McObrach=@12 and NrListy=@13 and DataZapisu=@14 ",
				rejestrLP == null ? DBNull.Value : (object) rejestrLP, DbType.StringFixedLength, rejestrLP == null ? 1 : 1,
				rokObrach == null ? DBNull.Value : (object) rokObrach, DbType.Int16, rokObrach == null ? 1 : 2,
				mcObrach == null ? DBNull.Value : (object) mcObrach, DbType.Int16, mcObrach == null ? 1 : 2,
				nrListy == null ? DBNull.Value : (object) nrListy, DbType.Int16, nrListy == null ? 1 : 2,
				dataZapisu == null ? DBNull.Value : (object) dataZapisu, DbType.DateTime, dataZapisu == null ? 1 : 4,
				nrBledu == null ? DBNull.Value : (object) nrBledu, DbType.Int16, nrBledu == null ? 1 : 2,
				komentarz == null ? DBNull.Value : (object) komentarz, DbType.AnsiString, komentarz == null ? 1 : komentarz.Length,
				nrEwid == null ? DBNull.Value : (object) nrEwid, DbType.Int32, nrEwid == null ? 1 : 4,
				new Paczka(wartosc == null ? DBNull.Value : (object) wartosc, 10, 2), DbType.Decimal, 5,
				upr.Login, DbType.AnsiString, upr.Login.Length,
				rejestrLP == null ? DBNull.Value : (object) rejestrLP, DbType.StringFixedLength, rejestrLP == null ? 1 : 1,
				rokObrach == null ? DBNull.Value : (object) rokObrach, DbType.Int16, rokObrach == null ? 1 : 2,
				mcObrach == null ? DBNull.Value : (object) mcObrach, DbType.Int16, mcObrach == null ? 1 : 2,
				nrListy == null ? DBNull.Value : (object) nrListy, DbType.Int16, nrListy == null ? 1 : 2,
				dataZapisu == null ? DBNull.Value : (object) dataZapisu, DbType.DateTime, dataZapisu == null ? 1 : 4);
			return true;
		}

		/// <summary>
		/// Usuwa obiekt z bazy danych
		/// </summary>
		/// <returns></returns>
		public bool Usun() {
			// Commit, rollback and closing the connection happen only when s is true. When s is
			// false, ending the transaction is left to whoever holds it open.
			baza.OtworzPolaczenie();
			bool s = baza.OtworzTransakcje();
			// Modyfikuj runs first, so the row gets the deleting login and server time just before
			// it is removed. Both statements run inside the same transaction.
			oper = upr.Login;
			dataCzas = DateTime.Now;
			try {
				Modyfikuj();
				baza.PolBezW("DELETE FROM KPWyplatyRaport WHERE RejestrLP=@0 and RokObrach=@1 and McObrach=@2 and NrListy=@3 and DataZapisu=@4 ",
				rejestrLP == null ? DBNull.Value : (object) rejestrLP, DbType.StringFixedLength, rejestrLP == null ? 1 : 1,
				rokObrach == null ? DBNull.Value : (object) rokObrach, DbType.Int16, rokObrach == null ? 1 : 2,
				mcObrach == null ? DBNull.Value : (object) mcObrach, DbType.Int16, mcObrach == null ? 1 : 2,
				nrListy == null ? DBNull.Value : (object) nrListy, DbType.Int16, nrListy == null ? 1 : 2,
				dataZapisu == null ? DBNull.Value : (object) dataZapisu, DbType.DateTime, dataZapisu == null ? 1 : 4);
				if (s) {
					baza.ZamknijTransakcje(true);
					baza.ZamknijPolaczenie();
				}
			} catch (Exception e) {
				// On any failure the work is rolled back (when s is true) and the exception is
				// thrown again to the caller.
				if (s) {
					baza.ZamknijTransakcje(false);
					baza.ZamknijPolaczenie();
				}
				throw e;
			}
			return true;
		}

		/// <summary>
		/// Each field is read in its own try block. A missing column, a DBNull or an unparsable
		/// value leaves only that field null, and the rest are still read. The outer catch returns
		/// null only if construction itself throws.
		/// </summary>
		public static KPWyplatyRaport DataRow2KPWyplatyRaport(DataRow dr) {
			try {
				KPWyplatyRaport x = new KPWyplatyRaport();
				// Keeps the first character of the text. An empty string or a DBNull throws, and
				// rejestrLP stays null.
				try {x.rejestrLP = dr.Field<string>("RejestrLP")[0];} catch {}
				// The value is read as text and parsed: "7" gives 7, while DBNull gives "", which
				// fails to parse and leaves the field null.
				try {x.rokObrach = int.Parse(dr["RokObrach"].ToString());} catch {}
				try {x.mcObrach = int.Parse(dr["McObrach"].ToString());} catch {}
				try {x.nrListy = int.Parse(dr["NrListy"].ToString());} catch {}
				// Date text is produced and parsed with the current culture on both sides, so the
				// round trip depends on both using the same culture.
				try {x.dataZapisu = DateTime.Parse(dr["DataZapisu"].ToString());} catch {}
				try {x.nrBledu = int.Parse(dr["NrBledu"].ToString());} catch {}
				try {x.komentarz = dr.Field<string>("Komentarz");} catch {}
				try {x.nrEwid = int.Parse(dr["NrEwid"].ToString());} catch {}
				try {x.wartosc = decimal.Parse(dr["Wartosc"].ToString());} catch {}
				try {x.oper = dr.Field<string>("Oper");} catch {}
				try {x.dataCzas = DateTime.Parse(dr["DataCzas"].ToString());} catch {}
				return x;
			} catch {
				return null;
			}
		}

		/// <summary>
		/// Szuka elementu w datatable, jeœli znajdzie to zwraca nr elementu, jak nie zwraca -1
		/// </summary>
		/// <param name="x"></param>
		/// <param name="dt">Tabela w pamiêci w której szukamy</param>
		/// <returns></returns>
		public static int SzukajPozWDT(KPWyplatyRaport x, DataTable dt) {
			// Scans the rows in order and compares the five key columns as text. An empty nullable
			// field becomes "". Dates match at the precision of their default text form, so a
			// difference below one second is not seen. Returns the index of the first match, or -1
			// when there is none or x is null.
			if (x != null) {
				int i = 0;
				while (i < dt.Rows.Count && !(
					dt.Rows[i]["RejestrLP"].ToString() == x.rejestrLP.ToString() &&
					dt.Rows[i]["RokObrach"].ToString() == x.rokObrach.ToString() &&
					dt.Rows[i]["McObrach"].ToString() == x.mcObrach.ToString() &&
					dt.Rows[i]["NrListy"].ToString() == x.nrListy.ToString() &&
					dt.Rows[i]["DataZapisu"].ToString() == x.dataZapisu.ToString()))
					++i;
				return i == dt.Rows.Count ? -1 : i;
			} else
				return -1;
		}

		/// <summary>
		/// Zwraca pierwszy element spe³niaj¹cy kryterium key = value
		/// Zwraca null, jeœli nie znajdzie
		/// </summary>
		/// <param name="nazwaKolumny"></param>
		/// <param name="wartKolumny"></param>
		/// <param name="dt">Tabela w pamiêci w której szukamy</param>
		/// <returns></returns>
		public static KPWyplatyRaport SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt) {
			// Compares the named column's text with wartKolumny exactly. An empty table or no
			// match gives null, and an unknown column throws inside the try, so it also gives
			// null.
			try {
				int i = 0;
				while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
					++i;
				if (i == dt.Rows.Count)
					return null;
				return DataRow2KPWyplatyRaport(dt.Rows[i]);
			} catch {
				return null;
			}
		}

		#region Implementacja IKlasaDziedzinowa

		/// <summary>
		/// The interface members return fixed values (null, false, "") and never touch the
		/// database.
		/// </summary>
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz) {
			return null;
		}

		public bool I_SprawdzPoprawnosc(string klucz) {
			return false;
		}

		public string I_PobierzOpis(string klucz) {
			return "";
		}

		public string I_DajKlucz() {
			return "";
		}
		#endregion

		#endregion

		/// <summary>
		/// Wczytuje wyszstkie dane do DataSeta dla wskazanej listy p³ac
		/// </summary>
		public static void DajWszystkoDlaListyPlac(char rejestrLP, RokMiesiac rokMiesiac, int nrListy, DataSet ds) {
			// The LEFT JOIN keeps report rows that have no XKop entry; for those, XKOPNazwiskoImie
			// is ''. Concatenating ' ' with a NULL Imie1 gives NULL, which COALESCE turns into '',
			// so no trailing space follows the surname. Rows come newest DataZapisu first, then by
			// NrEwid. Unlike DajWszystko, this adds Identyfikator and sets no primary key.
			string s =
				"SELECT\tRap.RejestrLP, Rap.RokObrach, Rap.McObrach, Rap.NrListy, Rap.DataZapisu, Rap.Identyfikator, Rap.NrBledu, Rap.Komentarz, Rap.NrEwid, Rap.Wartosc, Rap.Oper, Rap.DataCzas, COALESCE(XK.Nazwisko, '') + COALESCE(' ' + XK.Imie1, '') XKOPNazwiskoImie\r\n" +
				"FROM\tKPWyplatyRaport Rap\r\n" +
				"LEFT OUTER JOIN XKop XK\r\n" +
				"	ON\tRap.NrEwid = XK.NrEwid\r\n" +
				"	AND\tXK.SySlow = 'XKP'\r\n" +
				"WHERE\tRap.RejestrLP = @0\r\n" +
				"	AND\tRap.RokObrach = @1\r\n" +
				"	AND\tRap.McObrach = @2\r\n" +
				"	AND\tNrListy = @3\r\n" +
				"ORDER BY\tRap.DataZapisu DESC, NrEwid ASC";
			// The register code goes as fixed-length text of size 1, and year, month and list
			// number as Int16 with size 2. The year and month come from rokMiesiac.
			baza.PolDajDS_DA(s, "KPWyplatyRaport",	ds, rejestrLP, DbType.AnsiStringFixedLength, 1, rokMiesiac.Rok, DbType.Int16, 2,
				rokMiesiac.Miesiac, DbType.Int16, 2, nrListy, DbType.Int16, 2);
		}
	
		/// <summary>
		/// ZWraca liczbê zapisów w bazie o b³êdach i podanym operatorze
		/// </summary>
		public static int DajLiczbeZapisowOBledachListyIOperatora(char rejestrLP, int rokObrach, int mcObrach, int nrListy, string oper) {
			// Counts rows of one payroll list written by oper whose NrBledu is not zero. Under
			// standard SQL a NULL NrBledu fails the <> test and is not counted. oper must be
			// non-null, because its Length sets the parameter size.
			string s =
				"SELECT\tCOUNT(*)\r\n" +
				"FROM\tKPWyplatyRaport\r\n" +
				"WHERE\tNrBledu <> 0\r\n" +
				"    AND RejestrLP = @0\r\n" +
				"	AND\tRokObrach = @1\r\n" +
				"	AND\tMcObrach = @2\r\n" +
				"	AND\tNrListy = @3\r\n" +
                "	AND\tOper = @4";
			return baza.PolDajInt(s, rejestrLP, DbType.AnsiStringFixedLength, 1, rokObrach, DbType.Int16, 2,
				mcObrach, DbType.Int16, 2, nrListy, DbType.Int16, 2, oper, DbType.AnsiString, oper.Length);
		}

	}
}
