/*
 * Maps rows of the KPPodstChorRok table to objects and back. Static methods read rows into a
 * DataSet, a single object or a count, and instance methods insert, update or delete the row
 * picked by the seven-part key nrEwid, kodZasilku, typUmowy, podstDodat, rokNal, rokOLP, mcOLP.
 * Every query goes through the static DostepBd, and writes stamp the login from the static
 * Uprawnienia, so SetBaza and SetUprawnienia must run before any other member.
 * DataRow2KPPodstChorRok turns a fetched row into an object for DajObiekt and
 * SzukajPozWDTPoKolumnie. The last region adds per-year work: a sum, a delete of a whole year and
 * a load of all years.
 */
using System;
using System.Data;

using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Narzedzia;
using Infra.Standardy;
using Infra.Formy;

namespace Infra.KP.Dziedzinowa
{																									
	[InitDb]
	[InitUpr]
	public class KPPodstChorRok : IKlasaDziedzinowa
	{
		/// <summary>
		/// Shared by every instance and static method; when SetBaza has not been called, the first
		/// query fails with a NullReferenceException.
		/// </summary>
		private static DostepBd baza;
		/// <summary>
		/// Only its Login is read, and it is written to the Oper column by Dopisz, Modyfikuj and
		/// Usun.
		/// </summary>
		private static Uprawnienia upr;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		/// <summary>
		/// The fields nrEwid through mcOLP form the key that every where clause in the CRUD methods
		/// matches on.
		/// </summary>
		public int? nrEwid = null;
		public string kodZasilku = null;
		public char? typUmowy = null;
		public char? podstDodat = null;
		public int? rokNal = null;
		public int? rokOLP = null;
		public int? mcOLP = null;
		public decimal? podstawaBrutto = null;
		public decimal? skladkiZUS = null;
		/// <summary>
		/// oper and dataCzas are filled only when reading; Dopisz and Modyfikuj send upr.Login and
		/// the server's GetDate() in their place.
		/// </summary>
		public string oper = null;
		public DateTime? dataCzas = null;

		/// <summary>
		/// Copies the values without checks; a key part left null is later sent as DBNull, and a
		/// plain equality test against NULL in the where clauses matches no row.
		/// </summary>
		public KPPodstChorRok(
					int? nrEwid, 
					string kodZasilku, 
					char? typUmowy, 
					char? podstDodat, 
					int? rokNal, 
					int? rokOLP, 
					int? mcOLP, 
					decimal? podstawaBrutto, 
					decimal? skladkiZUS, 
					string oper, 
					DateTime? dataCzas
					)
		{
			this.nrEwid = nrEwid;
			this.kodZasilku = kodZasilku;
			this.typUmowy = typUmowy;
			this.podstDodat = podstDodat;
			this.rokNal = rokNal;
			this.rokOLP = rokOLP;
			this.mcOLP = mcOLP;
			this.podstawaBrutto = podstawaBrutto;
			this.skladkiZUS = skladkiZUS;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		/// <summary>
		/// Used by DataRow2KPPodstChorRok, which fills the fields one at a time.
		/// </summary>
		public KPPodstChorRok() {}

		/// <summary>
		/// Dopina wszystkie wiersze z tabeli KPPodstChorRok do danego obiektu DataSet.
		/// </summary>
		/// <returns>Obiekt typu DataSet z wszystkimi rekordami, 
		/// nazwa tabeli: KPPodstChorRok.</returns>
		public static DataSet DajWszystko(DataSet ds)
		{	
			baza.PolDajDS_DA(@"select nrEwid, kodZasilku, typUmowy, podstDodat, rokNal, rokOLP, mcOLP, podstawaBrutto, skladkiZUS, oper, dataCzas from KPPodstChorRok", "KPPodstChorRok", ds);
			// The seven key columns are looked up by name; DataColumnCollection falls back to a
			// case-insensitive match, so "NrEwid" finds the selected "nrEwid". With the key set,
			// Rows.Find can locate a row, but setting it throws if the loaded rows hold a
			// duplicate key or a null key part.
			ds.Tables["KPPodstChorRok"].PrimaryKey = new DataColumn[]{ ds.Tables["KPPodstChorRok"].Columns["NrEwid"], ds.Tables["KPPodstChorRok"].Columns["KodZasilku"], ds.Tables["KPPodstChorRok"].Columns["TypUmowy"], ds.Tables["KPPodstChorRok"].Columns["PodstDodat"], ds.Tables["KPPodstChorRok"].Columns["RokNal"], ds.Tables["KPPodstChorRok"].Columns["RokOLP"], ds.Tables["KPPodstChorRok"].Columns["McOLP"] };
			return ds;
		}

		/// <summary>
		/// Pobiera obiekt klasy KPPodstChorRok spełniający dany warunek.
		/// </summary>
		/// <returns>
		/// Obiekt typu KPPodstChorRok.
		/// </returns>
		public static KPPodstChorRok DajObiekt(int? nrEwid, string kodZasilku, char? typUmowy, char? podstDodat, int? rokNal, int? rokOLP, int? mcOLP)
		{
			// Parameters come in threes: value (DBNull when null), DbType and size. Sizes are 4
			// for Int32, 2 for Int16, 1 for a char and the string's length otherwise, e.g.
			// kodZasilku "ABC" is sent as AnsiString of size 3; a null value always gets size 1.
			DataTable dt = baza.PolDajDT_DA(
						 "select nrEwid, kodZasilku, typUmowy, podstDodat, rokNal, rokOLP, mcOLP, podstawaBrutto, skladkiZUS, oper, dataCzas from KPPodstChorRok where NrEwid=@0 AND KodZasilku=@1 AND TypUmowy=@2 AND PodstDodat=@3 AND RokNal=@4 AND RokOLP=@5 AND McOLP=@6"
						 ,nrEwid==null? System.DBNull.Value:(object)nrEwid
						 ,DbType.Int32
						 ,nrEwid==null?1:4
						 ,kodZasilku==null? System.DBNull.Value:(object)kodZasilku
						 ,DbType.AnsiString
						 ,kodZasilku==null?1:kodZasilku.Length
						 ,typUmowy==null? System.DBNull.Value:(object)typUmowy
						 ,DbType.StringFixedLength
						 ,typUmowy==null?1:1
						 ,podstDodat==null? System.DBNull.Value:(object)podstDodat
						 ,DbType.StringFixedLength
						 ,podstDodat==null?1:1
						 ,rokNal==null? System.DBNull.Value:(object)rokNal
						 ,DbType.Int16
						 ,rokNal==null?1:2
						 ,rokOLP==null? System.DBNull.Value:(object)rokOLP
						 ,DbType.Int16
						 ,rokOLP==null?1:2
						 ,mcOLP==null? System.DBNull.Value:(object)mcOLP
						 ,DbType.Int16
						 ,mcOLP==null?1:2
						 );
			KPPodstChorRok x = null;
			// Only the first row is converted; when none matches the method returns null.
			if(dt.Rows.Count > 0) x = DataRow2KPPodstChorRok(dt.Rows[0]);

			return x;
		}

		/// <summary>
		/// Czy istnieje obiekt klasy KPPodstChorRok spełniający dany warunek.
		/// </summary>
		/// <returns>
		/// Wartość boolowska.
		/// </returns>
		public static bool CzyIstnieje(int? nrEwid, string kodZasilku, char? typUmowy, char? podstDodat, int? rokNal, int? rokOLP, int? mcOLP)
		{
			int ilosc = 0;
			// Uses the same parameter list as DajObiekt, but only counts the matching rows.
			ilosc = baza.PolDajInt(
						 "select count(*) from KPPodstChorRok where NrEwid=@0 AND KodZasilku=@1 AND TypUmowy=@2 AND PodstDodat=@3 AND RokNal=@4 AND RokOLP=@5 AND McOLP=@6"
						 ,nrEwid==null? System.DBNull.Value:(object)nrEwid
						 ,DbType.Int32
						 ,nrEwid==null?1:4
						 ,kodZasilku==null? System.DBNull.Value:(object)kodZasilku
						 ,DbType.AnsiString
						 ,kodZasilku==null?1:kodZasilku.Length
						 ,typUmowy==null? System.DBNull.Value:(object)typUmowy
						 ,DbType.StringFixedLength
						 ,typUmowy==null?1:1
						 ,podstDodat==null? System.DBNull.Value:(object)podstDodat
						 ,DbType.StringFixedLength
						 ,podstDodat==null?1:1
						 ,rokNal==null? System.DBNull.Value:(object)rokNal
						 ,DbType.Int16
						 ,rokNal==null?1:2
						 ,rokOLP==null? System.DBNull.Value:(object)rokOLP
						 ,DbType.Int16
						 ,rokOLP==null?1:2
						 ,mcOLP==null? System.DBNull.Value:(object)mcOLP
						 ,DbType.Int16
						 ,mcOLP==null?1:2
						 );

			return ilosc > 0;
		}

		/// <summary>
		/// Wewnętrzny mechanizm dopisywania danego obiektu do bazy danych. 
		/// </summary>
		/// <returns>
		/// Prawda jeżeli operacja się powiodła.
		/// </returns>
		public bool Dopisz()
		{
			// The tenth parameter is the login, and DataCzas is set by the server's GetDate(), so
			// the object's oper and dataCzas fields do not reach the table.
			baza.PolBezW(
						 "insert into KPPodstChorRok(NrEwid, KodZasilku, TypUmowy, PodstDodat, RokNal, RokOLP, McOLP, PodstawaBrutto, SkladkiZUS, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, GetDate())"
						 ,nrEwid==null? System.DBNull.Value:(object)nrEwid
						 ,DbType.Int32
						 ,nrEwid==null?1:4
						 ,kodZasilku==null? System.DBNull.Value:(object)kodZasilku
						 ,DbType.AnsiString
						 ,kodZasilku==null?1:kodZasilku.Length
						 ,typUmowy==null? System.DBNull.Value:(object)typUmowy
						 ,DbType.StringFixedLength
						 ,typUmowy==null?1:1
						 ,podstDodat==null? System.DBNull.Value:(object)podstDodat
						 ,DbType.StringFixedLength
						 ,podstDodat==null?1:1
						 ,rokNal==null? System.DBNull.Value:(object)rokNal
						 ,DbType.Int16
						 ,rokNal==null?1:2
						 ,rokOLP==null? System.DBNull.Value:(object)rokOLP
						 ,DbType.Int16
						 ,rokOLP==null?1:2
						 ,mcOLP==null? System.DBNull.Value:(object)mcOLP
						 ,DbType.Int16
						 ,mcOLP==null?1:2
						 ,new Paczka(podstawaBrutto==null? System.DBNull.Value:(object)podstawaBrutto, 10, 2)
						 ,DbType.Decimal
						 ,5
						 ,new Paczka(skladkiZUS==null? System.DBNull.Value:(object)skladkiZUS, 15, 2)
						 ,DbType.Decimal
						 ,5
						 ,upr.Login
						 ,DbType.AnsiString
						 ,upr.Login.Length
						 );

			// The result does not depend on what PolBezW did; true comes back whenever that call
			// returns.
			return true;
		}

		/// <summary>
		/// Wewnętrzny mechanizm modyfikowania danego obiektu do bazy danych. 
		/// </summary>
		/// <returns>
		/// Prawda jeżeli operacja się powiodła.
		/// </returns>
		public bool Modyfikuj()
		{
			// The set list (@0–@6) and the where list (@10–@16) take the same field values, so the
			// key columns are rewritten to themselves. Only the amounts, Oper and DataCzas change.
			// If a key field is changed on the object, the where clause looks for the new key, and
			// the stored row with the old key is left untouched.
			baza.PolBezW("update KPPodstChorRok set NrEwid=@0, KodZasilku=@1, TypUmowy=@2, PodstDodat=@3, RokNal=@4, RokOLP=@5, McOLP=@6, PodstawaBrutto=@7, SkladkiZUS=@8, Oper=@9, DataCzas=GetDate() where NrEwid=@10 and KodZasilku=@11 and TypUmowy=@12 and PodstDodat=@13 and RokNal=@14 and RokOLP=@15 and McOLP=@16"
						 ,nrEwid==null? System.DBNull.Value:(object)nrEwid
						 ,DbType.Int32
						 ,nrEwid==null?1:4
						 ,kodZasilku==null? System.DBNull.Value:(object)kodZasilku
						 ,DbType.AnsiString
						 ,kodZasilku==null?1:kodZasilku.Length
						 ,typUmowy==null? System.DBNull.Value:(object)typUmowy
						 ,DbType.StringFixedLength
						 ,typUmowy==null?1:1
						 ,podstDodat==null? System.DBNull.Value:(object)podstDodat
						 ,DbType.StringFixedLength
						 ,podstDodat==null?1:1
						 ,rokNal==null? System.DBNull.Value:(object)rokNal
						 ,DbType.Int16
						 ,rokNal==null?1:2
						 ,rokOLP==null? System.DBNull.Value:(object)rokOLP
						 ,DbType.Int16
						 ,rokOLP==null?1:2
						 ,mcOLP==null? System.DBNull.Value:(object)mcOLP
						 ,DbType.Int16
						 ,mcOLP==null?1:2
						 ,new Paczka(podstawaBrutto==null? System.DBNull.Value:(object)podstawaBrutto, 10, 2)
						 ,DbType.Decimal
						 ,5
						 ,new Paczka(skladkiZUS==null? System.DBNull.Value:(object)skladkiZUS, 15, 2)
						 ,DbType.Decimal
						 ,5
						 ,upr.Login
						 ,DbType.AnsiString
						 ,upr.Login.Length
						 ,nrEwid==null? System.DBNull.Value:(object)nrEwid
						 ,DbType.Int32
						 ,nrEwid==null?1:4
						 ,kodZasilku==null? System.DBNull.Value:(object)kodZasilku
						 ,DbType.AnsiString
						 ,kodZasilku==null?1:kodZasilku.Length
						 ,typUmowy==null? System.DBNull.Value:(object)typUmowy
						 ,DbType.StringFixedLength
						 ,typUmowy==null?1:1
						 ,podstDodat==null? System.DBNull.Value:(object)podstDodat
						 ,DbType.StringFixedLength
						 ,podstDodat==null?1:1
						 ,rokNal==null? System.DBNull.Value:(object)rokNal
						 ,DbType.Int16
						 ,rokNal==null?1:2
						 ,rokOLP==null? System.DBNull.Value:(object)rokOLP
						 ,DbType.Int16
						 ,rokOLP==null?1:2
						 ,mcOLP==null? System.DBNull.Value:(object)mcOLP
						 ,DbType.Int16
						 ,mcOLP==null?1:2
						 );

			return true;
		}

		/// <summary>
		/// Mechanizm prosto usuwający dany obiekt z bazy danych. 
		/// </summary>
		/// <returns>
		/// Prawda jeżeli operacja się powiodła.
		/// </returns>
		public bool Usun()
		{
			// The update and the delete share this transaction. Only when OtworzTransakcje returns
			// true does this method commit or roll back and close; otherwise it leaves both to the
			// code that opened the transaction.
			baza.OtworzPolaczenie();
			bool transakcynie = baza.OtworzTransakcje();
			
			// Modyfikuj sends upr.Login and GetDate() itself, so these assignments only change the
			// object in memory.
			oper = upr.Login;
			dataCzas = DateTime.Now;
			
			try
			{
				// The update runs first, so just before the delete the row's Oper and DataCzas
				// show the deleting user and the server time.
				this.Modyfikuj();

				// Uses the same seven-part key as Modyfikuj, so it removes the row that was just
				// stamped.
				baza.PolBezW(
							 "delete from KPPodstChorRok where NrEwid=@0 and KodZasilku=@1 and TypUmowy=@2 and PodstDodat=@3 and RokNal=@4 and RokOLP=@5 and McOLP=@6 "
							 ,nrEwid==null? System.DBNull.Value:(object)nrEwid
							 ,DbType.Int32
							 ,nrEwid==null?1:4
							 ,kodZasilku==null? System.DBNull.Value:(object)kodZasilku
							 ,DbType.AnsiString
							 ,kodZasilku==null?1:kodZasilku.Length
							 ,typUmowy==null? System.DBNull.Value:(object)typUmowy
							 ,DbType.StringFixedLength
							 ,typUmowy==null?1:1
							 ,podstDodat==null? System.DBNull.Value:(object)podstDodat
							 ,DbType.StringFixedLength
							 ,podstDodat==null?1:1
							 ,rokNal==null? System.DBNull.Value:(object)rokNal
							 ,DbType.Int16
							 ,rokNal==null?1:2
							 ,rokOLP==null? System.DBNull.Value:(object)rokOLP
							 ,DbType.Int16
							 ,rokOLP==null?1:2
							 ,mcOLP==null? System.DBNull.Value:(object)mcOLP
							 ,DbType.Int16
							 ,mcOLP==null?1:2
							 );

				if(transakcynie)
				{
					// Passing true commits the stamp and the delete together.
					baza.ZamknijTransakcje(true);	
					baza.ZamknijPolaczenie();
				}
			}
			catch(Exception ex)
			{
				if(transakcynie)
				{
					// Passing false rolls back, so a failed delete also undoes the stamp from
					// Modyfikuj.
					baza.ZamknijTransakcje(false);	
					baza.ZamknijPolaczenie();
				}

				// The exception is rethrown, so the caller sees the failure instead of a false
				// result.
				throw ex;
			}

			return true;
		}

		/// <summary>
		/// Zmiana obiektu typu DataRow(wiersz z DataTable) na pełny obiekt klasy KPPodstChorRok.
		/// </summary>
		public static KPPodstChorRok DataRow2KPPodstChorRok(DataRow dr)
		{
			// Each field is converted inside its own try, so a missing column or an unparsable
			// value leaves only that field null. For example, an empty TypUmowy string makes
			// ToString()[0] throw, and typUmowy stays null while the other fields are still
			// filled.
			try
			{
				KPPodstChorRok x = new KPPodstChorRok();
					
					// Numbers are read through their text and int.Parse, so a smallint or int
					// column gives the same int? value.
					try{ x.nrEwid = dr.IsNull("NrEwid")? (int?)null : int.Parse(dr["NrEwid"].ToString()); }
					catch{}
					
					try{ x.kodZasilku = dr.IsNull("KodZasilku")? (string)null : (string)dr["KodZasilku"].ToString(); }
					catch{}
					
					try{ x.typUmowy = dr.IsNull("TypUmowy")? (char?)null : (char?)dr["TypUmowy"].ToString()[0]; }
					catch{}
					
					try{ x.podstDodat = dr.IsNull("PodstDodat")? (char?)null : (char?)dr["PodstDodat"].ToString()[0]; }
					catch{}
					
					try{ x.rokNal = dr.IsNull("RokNal")? (int?)null : int.Parse(dr["RokNal"].ToString()); }
					catch{}
					
					try{ x.rokOLP = dr.IsNull("RokOLP")? (int?)null : int.Parse(dr["RokOLP"].ToString()); }
					catch{}
					
					try{ x.mcOLP = dr.IsNull("McOLP")? (int?)null : int.Parse(dr["McOLP"].ToString()); }
					catch{}
					
					// decimal ToString and decimal.Parse both use the current culture, so the text
					// round-trips: 1234.50 becomes "1234,50" under a Polish culture and parses
					// back to 1234.50.
					try{ x.podstawaBrutto = dr.IsNull("PodstawaBrutto")? (decimal?)null : decimal.Parse(dr["PodstawaBrutto"].ToString()); }
					catch{}
					
					try{ x.skladkiZUS = dr.IsNull("SkladkiZUS")? (decimal?)null : decimal.Parse(dr["SkladkiZUS"].ToString()); }
					catch{}
					
					try{ x.oper = dr.IsNull("Oper")? (string)null : (string)dr["Oper"].ToString(); }
					catch{}
					
					// DateTime.Parse also reads the current culture's text; under a culture that
					// drops seconds or fractions, those parts are lost.
					try{ x.dataCzas = dr.IsNull("DataCzas")? (DateTime?)null : DateTime.Parse(dr["DataCzas"].ToString()); }
					catch{}
					

				return x;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Szukanie pozycji w danym obiekcie DataTable przez obiekt klasy KPPodstChorRok.
		/// </summary>
		public static int SzukajPozWDT(KPPodstChorRok x, DataTable dt)
		{
			// Scans rows in order and compares each key column as text; the index of the first
			// full match is returned. A null nullable field and a DBNull cell both give "", so
			// they match. kodZasilku is compared as the string itself, so a null kodZasilku is
			// never equal to a cell's text.
			if(x != null)
			{
				int i = 0;
				
				while(i < dt.Rows.Count 
					&& (dt.Rows[i]["NrEwid"].ToString() != x.nrEwid.ToString()
					|| dt.Rows[i]["KodZasilku"].ToString() != x.kodZasilku
					|| dt.Rows[i]["TypUmowy"].ToString() != x.typUmowy.ToString()
					|| dt.Rows[i]["PodstDodat"].ToString() != x.podstDodat.ToString()
					|| dt.Rows[i]["RokNal"].ToString() != x.rokNal.ToString()
					|| dt.Rows[i]["RokOLP"].ToString() != x.rokOLP.ToString()
					|| dt.Rows[i]["McOLP"].ToString() != x.mcOLP.ToString())) i++;
				
				// The loop stopped at Rows.Count only when no row matched, which gives -1; a null
				// x also gives -1.
				return i==dt.Rows.Count? -1 : i;
			}
			else return -1;
		}

		/// <summary>
		/// Szukanie konkretnego obiektu klasy KPPodstChorRok w DataTable
		/// </summary>
		public static KPPodstChorRok SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
		{
			// Returns the first row whose cell text equals wartKolumny, converted to an object. An
			// unknown column name throws inside the try, so null means either no match or a bad
			// column name.
			try
			{
				int i = 0;
				
				while(i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny) i++;
				
				if(i == dt.Rows.Count) return null;

				return DataRow2KPPodstChorRok(dt.Rows[i]);
			}
			catch
			{
				return null;
			}
		}			

		#region IKlasaDziedzinowa Members

		public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
		{
			return null;
		}

		public bool I_SprawdzPoprawnosc(string klucz)
		{
			return false;
		}

		public string I_PobierzOpis(string klucz)
		{
			return "";
		}

		public string I_DajKlucz()
		{
			return "";
		}

		#endregion
		#region Rzeczy wygenerowane z pominięciem CRUD-a

		/// <summary>
		/// Adds PodstawaBrutto minus SkladkiZUS over every month of one rokNal. For example, rows
		/// 3000−400 and 2500−350 give 4750. SQL SUM skips rows where either amount is NULL.
		/// kodZasilku must not be null, because its Length sets the parameter size. Here the chars
		/// are sent as AnsiStringFixedLength, while the CRUD methods use StringFixedLength.
		/// </summary>
		public static decimal? DajSumeBruttoMinusZus(int nrEwid, string kodZasilku, char typUmowy, char podstDodat, int rokNal)
		{
			string separatedCommand =
			@"SELECT	SUM(PodstawaBrutto - SkladkiZUS)
FROM	KPPodstChorRok
WHERE	NrEwid = @0
	AND	KodZasilku = @1
	AND	TypUmowy = @2
	AND	PodstDodat = @3
	AND	RokNal = @4";
			decimal? value = null;

			using (IDataReader dataReader = baza.PolDajDataReader(separatedCommand,
				nrEwid, DbType.Int32, 4,
				kodZasilku, DbType.AnsiString, kodZasilku.Length,
				typUmowy, DbType.AnsiStringFixedLength, 1,
				podstDodat, DbType.AnsiStringFixedLength, 1,
				rokNal, DbType.Int16, 2
				))
			{
				// SUM over zero matching rows returns NULL, so the method then returns null rather
				// than 0.
				if (dataReader.Read() && !dataReader.IsDBNull(0))
				{
					value = dataReader.GetDecimal(0);
				}
			}

			return value;
		}

		/// <summary>
		/// Removes every row of the year, whatever its rokOLP and mcOLP. Unlike Usun, it opens no
		/// transaction and does not first stamp Oper and DataCzas.
		/// </summary>
		public static void UsunWierszeDlaRoku(int nrEwid, string kodZasilku, char typUmowy, char podstDodat, int rokNal)
		{
			string separatedCommand =
			@"DELETE
FROM	KPPodstChorRok
WHERE	NrEwid = @0
	AND	KodZasilku = @1
	AND	TypUmowy = @2
	AND	PodstDodat = @3
	AND	RokNal = @4";

			baza.PolBezW(separatedCommand,
				nrEwid, DbType.Int32, 4,
				kodZasilku, DbType.AnsiString, kodZasilku.Length,
				typUmowy, DbType.AnsiStringFixedLength, 1,
				podstDodat, DbType.AnsiStringFixedLength, 1,
				rokNal, DbType.Int16, 2
				);
		}

		/// <summary>
		/// Loads every year for one employee, benefit code and contract into the KPPodstChorRok
		/// table of ds, newest rokNal first. Unlike DajWszystko, it does not set a PrimaryKey on
		/// the loaded table.
		/// </summary>
		public static void DajWszystkoDlaPracownikaZasilkuUmowy(int nrEwid, 
			string kodZasilku, char typUmowy, char podstDodat, DataSet ds)
		{
			string separatedCommand =
			@"SELECT	NrEwid, KodZasilku, TypUmowy, PodstDodat, RokNal, RokOLP, McOLP, PodstawaBrutto, SkladkiZUS, Oper, DataCzas
FROM	KPPodstChorRok
WHERE	NrEwid = @0
	AND	KodZasilku = @1
	AND	TypUmowy = @2
	AND	PodstDodat = @3
ORDER BY RokNal DESC";

			baza.PolDajDS_DA(separatedCommand, "KPPodstChorRok", ds,
				nrEwid, DbType.Int32, 4,
				kodZasilku, DbType.AnsiString, kodZasilku.Length,
				typUmowy, DbType.AnsiStringFixedLength, 1,
				podstDodat, DbType.AnsiStringFixedLength, 1
				);
		}

		#endregion
	}
}
