/*
 * Maps rows of the XSODef table, keyed by OkresO, NrDef and LpPoz, to objects and runs the queries
 * that read, write, copy and prune them. All database work goes through the static baza and upr,
 * so SetBaza and SetUprawnienia must run before any other member. Rows form a tree. A node's
 * AdresPop is its parent's AdresPop followed by the parent's SySlowSegm and the parent's KodElem
 * padded to seven characters, and the leaf queries join on that address. Deleting methods first
 * stamp Oper with the current login and DataCzas with the server time, then delete, all in a
 * transaction they commit themselves only when OtworzTransakcje returns true.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;


namespace Infra.XInfra
{
	[InitDb, InitUpr]
	public class XSODef : IKlasaDziedzinowa
	{
	    /// <summary>Nazwa tabeli (kopiowanie okresów).</summary>
	    public const string NazwaTabeli = "XSODef";
		/// <summary>
		/// Shared by every instance and static method; it stays null until SetBaza is called.
		/// </summary>
		private static DostepBd baza;
		/// <summary>
		/// Its Login is written to Oper by every insert, update, delete and period copy.
		/// </summary>
		private static Uprawnienia upr;

		public const int DlugoscSySlow = 3;
		/// <summary>
		/// Matches the width that KodElem is padded to with spaces when the tree queries build a
		/// child address.
		/// </summary>
		public const int DlugoscKod = 7;

		public static void SetBaza(DostepBd baza1) { XSODef.baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		public static readonly DateTime NullData = Convert.ToDateTime( "1-1-1753" );


		public int? okresO = null;
		public int? nrDef = null;
		public int? lpPoz = null;
		public int? nrSegmPop = null;
		public string sySlowPop = null;
		public string kodPop = null;
		public string sySlowSegm = null;
		public string kodElem = null;
		public string adresPop = null;
		public DateTime? odDnia = null;
		public DateTime? doDnia = null;
		public int? lpPrez = null;
		public decimal? iloscEtatow = null;
		public string oper = null;
		public DateTime? dataCzas = null;


		/// <summary>
		/// Takes the fifteen columns in table order. The oper and dataCzas set here are not written
		/// by Dopisz or Modyfikuj, which store the login and the server time instead.
		/// </summary>
		public XSODef( int? okresO, int? nrDef, int? lpPoz, int? nrSegmPop, string sySlowPop, string kodPop, string sySlowSegm, string kodElem, string adresPop, DateTime? odDnia, DateTime? doDnia, int? lpPrez, decimal? iloscEtatow, string oper, DateTime? dataCzas )
		{
			this.okresO = okresO;
			this.nrDef = nrDef;
			this.lpPoz = lpPoz;
			this.nrSegmPop = nrSegmPop;
			this.sySlowPop = sySlowPop;
			this.kodPop = kodPop;
			this.sySlowSegm = sySlowSegm;
			this.kodElem = kodElem;
			this.adresPop = adresPop;
			this.odDnia = odDnia;
			this.doDnia = doDnia;
			this.lpPrez = lpPrez;
			this.iloscEtatow = iloscEtatow;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}


		public XSODef() { }


		/// <summary>
		/// Loads every row of every period and model into the XSODef table of ds, then sets the
		/// three-column key so rows can be looked up with Rows.Find. The Columns lookups match the
		/// lower-case select names because DataColumnCollection compares names case-insensitively.
		/// </summary>
		public static DataSet DajWszystko ( DataSet ds )
		{
			baza.PolDajDS_DA ( "select okresO, nrDef, lpPoz, nrSegmPop, sySlowPop, kodPop, sySlowSegm, kodElem, adresPop, odDnia, doDnia, lpPrez, iloscEtatow, oper, dataCzas from XSODef", "XSODef", ds );

			ds.Tables ["XSODef"].PrimaryKey = new DataColumn [ 3 ] {
				ds.Tables ["XSODef"].Columns ["OkresO"],
				ds.Tables ["XSODef"].Columns ["NrDef"],
				ds.Tables ["XSODef"].Columns ["LpPoz"]
			};

			return ds;
		}


		public static XSODef DajObiekt ( int? okresO, int? nrDef, int? lpPoz )
		{
			// Each parameter is passed as value, DbType and size. A null key part becomes DBNull
			// with size 1, and under the usual ANSI null handling "= NULL" matches nothing, so
			// that call finds no row.
			DataTable dt = baza.PolDajDT_DA ( "select okresO, nrDef, lpPoz, nrSegmPop, sySlowPop, kodPop, sySlowSegm, kodElem, adresPop, odDnia, doDnia, lpPrez, iloscEtatow, oper, dataCzas from XSODef where OkresO=@0 AND NrDef=@1 AND LpPoz=@2", okresO.HasValue ? (object)okresO : DBNull.Value, System.Data.DbType.Int16, okresO.HasValue ? 2 : 1, nrDef.HasValue ? (object)nrDef : DBNull.Value, System.Data.DbType.Int16, nrDef.HasValue ? 2 : 1, lpPoz.HasValue ? (object)lpPoz : DBNull.Value, System.Data.DbType.Int16, lpPoz.HasValue ? 2 : 1 );

			XSODef x = null;

			// Only the first row is mapped; the result is null when nothing matched.
			if ( dt.Rows.Count > 0 )
				x = DataRow2XSODef ( dt.Rows [ 0 ] );

			return x;
		}


		public static bool CzyIstnieje ( int? okresO, int? nrDef, int? lpPoz )
		{
			int count = 0;

			count = baza.PolDajInt ( "select count(*) from XSODef where OkresO=@0 AND NrDef=@1 AND LpPoz=@2", okresO.HasValue ? (object)okresO : DBNull.Value, System.Data.DbType.Int16, okresO.HasValue ? 2 : 1, nrDef.HasValue ? (object)nrDef : DBNull.Value, System.Data.DbType.Int16, nrDef.HasValue ? 2 : 1, lpPoz.HasValue ? (object)lpPoz : DBNull.Value, System.Data.DbType.Int16, lpPoz.HasValue ? 2 : 1 );

			return count > 0;
		}


		public bool Dopisz()
		{
			// Oper always gets the current login and DataCzas gets the server's GetDate(),
			// whatever the fields hold. Each string parameter is sized by its own length, and a
			// null string is sent as DBNull with size 1.
			baza.PolBezW( "insert into XSODef(OkresO, NrDef, LpPoz, NrSegmPop, SySlowPop, KodPop, SySlowSegm, KodElem, AdresPop, OdDnia, DoDnia, LpPrez, IloscEtatow, Oper, DataCzas) values " +
				"(@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, GetDate())", okresO.HasValue ? (object)okresO : DBNull.Value, System.Data.DbType.Int16, okresO.HasValue ? 2 : 1, nrDef.HasValue ? (object)nrDef : DBNull.Value, System.Data.DbType.Int16, nrDef.HasValue ? 2 : 1, lpPoz.HasValue ? (object)lpPoz : DBNull.Value, System.Data.DbType.Int16, lpPoz.HasValue ? 2 : 1, nrSegmPop.HasValue ? (object)nrSegmPop : DBNull.Value, System.Data.DbType.Int16, nrSegmPop.HasValue ? 2 : 1, sySlowPop != null ? (object)sySlowPop : DBNull.Value, System.Data.DbType.AnsiString, sySlowPop == null ? 1 : sySlowPop.Length, kodPop != null ? (object)kodPop : DBNull.Value, System.Data.DbType.AnsiString, kodPop == null ? 1 : kodPop.Length, sySlowSegm != null ? (object)sySlowSegm : DBNull.Value, System.Data.DbType.AnsiString, sySlowSegm == null ? 1 : sySlowSegm.Length, kodElem != null ? (object)kodElem : DBNull.Value, System.Data.DbType.AnsiString, kodElem == null ? 1 : kodElem.Length, adresPop != null ? (object)adresPop : DBNull.Value, System.Data.DbType.AnsiString, adresPop == null ? 1 : adresPop.Length, odDnia.HasValue ? (object)odDnia : DBNull.Value, System.Data.DbType.DateTime, odDnia.HasValue ? 4 : 1, doDnia.HasValue ? (object)doDnia : DBNull.Value, System.Data.DbType.DateTime, doDnia.HasValue ? 4 : 1, lpPrez.HasValue ? (object)lpPrez : DBNull.Value, System.Data.DbType.Int16, lpPrez.HasValue ? 2 : 1, new DecimalParameter ( iloscEtatow.HasValue ? (object)iloscEtatow : DBNull.Value, 10, 2 ), System.Data.DbType.Decimal, 5, upr.Login, System.Data.DbType.AnsiString, upr.Login.Length );
			return true;
		}


		public bool Modyfikuj()
		{
			// The key fields fill both the SET list and the WHERE clause (@14 to @16). So this
			// rewrites the row that has the object's current key and cannot move a row to another
			// key.
			baza.PolBezW( "update XSODef set OkresO=@0, NrDef=@1, LpPoz=@2, NrSegmPop=@3, SySlowPop=@4, KodPop=@5, SySlowSegm=@6, KodElem=@7, AdresPop=@8, OdDnia=@9, DoDnia=@10, LpPrez=@11, IloscEtatow=@12, Oper=@13, DataCzas=GetDate() where OkresO=@14 and NrDef=@15 and LpPoz=@16", 
			okresO.HasValue ? (object)okresO : DBNull.Value, System.Data.DbType.Int16, okresO.HasValue ? 2 : 1, nrDef.HasValue ? (object)nrDef : DBNull.Value, System.Data.DbType.Int16, nrDef.HasValue ? 2 : 1, lpPoz.HasValue ? (object)lpPoz : DBNull.Value, System.Data.DbType.Int16, lpPoz.HasValue ? 2 : 1, nrSegmPop.HasValue ? (object)nrSegmPop : DBNull.Value, System.Data.DbType.Int16, nrSegmPop.HasValue ? 2 : 1, sySlowPop != null ? (object)sySlowPop : DBNull.Value, System.Data.DbType.AnsiString, sySlowPop == null ? 1 : sySlowPop.Length, kodPop != null ? (object)kodPop : DBNull.Value, System.Data.DbType.AnsiString, kodPop == null ? 1 : kodPop.Length, sySlowSegm != null ? (object)sySlowSegm : DBNull.Value, System.Data.DbType.AnsiString, sySlowSegm == null ? 1 : sySlowSegm.Length, kodElem != null ? (object)kodElem : DBNull.Value, System.Data.DbType.AnsiString, kodElem == null ? 1 : kodElem.Length, adresPop != null ? (object)adresPop : DBNull.Value, System.Data.DbType.AnsiString, adresPop == null ? 1 : adresPop.Length, odDnia.HasValue ? (object)odDnia : DBNull.Value, System.Data.DbType.DateTime, odDnia.HasValue ? 4 : 1, doDnia.HasValue ? (object)doDnia : DBNull.Value, System.Data.DbType.DateTime, doDnia.HasValue ? 4 : 1, lpPrez.HasValue ? (object)lpPrez : DBNull.Value, System.Data.DbType.Int16, lpPrez.HasValue ? 2 : 1, new DecimalParameter ( iloscEtatow.HasValue ? (object)iloscEtatow : DBNull.Value, 10, 2 ), System.Data.DbType.Decimal, 5, upr.Login, System.Data.DbType.AnsiString, upr.Login.Length, okresO.HasValue ? (object)okresO : DBNull.Value, System.Data.DbType.Int16, okresO.HasValue ? 2 : 1, nrDef.HasValue ? (object)nrDef : DBNull.Value, System.Data.DbType.Int16, nrDef.HasValue ? 2 : 1, lpPoz.HasValue ? (object)lpPoz : DBNull.Value, System.Data.DbType.Int16, lpPoz.HasValue ? 2 : 1 );
			return true;
		}


		public bool Usun()
		{
			baza.OtworzPolaczenie();
			bool transakcja = baza.OtworzTransakcje();

			// These assignments only change the object. The Modyfikuj call below writes the login
			// and the server time into the row before the delete removes it.
			oper = upr.Login;
			dataCzas = DateTime.Now;

			try
			{
				this.Modyfikuj();

				baza.PolBezW ( @"delete from XSODef where OkresO=@0 and NrDef=@1 and LpPoz=@2 ", okresO.HasValue ? (object)okresO : DBNull.Value, System.Data.DbType.Int16, okresO.HasValue ? 2 : 1, nrDef.HasValue ? (object)nrDef : DBNull.Value, System.Data.DbType.Int16, nrDef.HasValue ? 2 : 1, lpPoz.HasValue ? (object)lpPoz : DBNull.Value, System.Data.DbType.Int16, lpPoz.HasValue ? 2 : 1 );

				// Commit and close run only when OtworzTransakcje returned true; otherwise the
				// transaction and connection are left as they were.
				if ( transakcja )
				{
					baza.ZamknijTransakcje( true );
					baza.ZamknijPolaczenie();
				}
			}
			catch ( Exception e )
			{
				// Rolls back the stamp and the delete together, then rethrows.
				if ( transakcja )
				{
					baza.ZamknijTransakcje( false );
					baza.ZamknijPolaczenie();
				}
				throw e;
			}
			return true;
		}



		public static XSODef DataRow2XSODef ( DataRow dr )
		{
			try
			{
				XSODef x = new XSODef ();

				// Each column gets its own try, so a missing column or a failed parse leaves just
				// that field null and the rest still load. Values go through ToString and then
				// Parse, so numbers and dates are read in the current culture.
				try	{ x.okresO = dr.IsNull ( "OkresO" ) ? (int?)null : int.Parse ( dr [ "OkresO" ].ToString () ); } catch { }

				try	{ x.nrDef = dr.IsNull ( "NrDef" ) ? (int?)null : int.Parse ( dr [ "NrDef" ].ToString () ); } catch { }

				try	{ x.lpPoz = dr.IsNull ( "LpPoz" ) ? (int?)null : int.Parse ( dr [ "LpPoz" ].ToString () ); } catch { }

				try	{ x.nrSegmPop = dr.IsNull ( "NrSegmPop" ) ? (int?)null : int.Parse ( dr [ "NrSegmPop" ].ToString () ); } catch { }

				try	{ x.sySlowPop = dr.IsNull ( "SySlowPop" ) ? null : dr [ "SySlowPop" ].ToString (); } catch { }

				try	{ x.kodPop = dr.IsNull ( "KodPop" ) ? null : dr [ "KodPop" ].ToString (); } catch { }

				try	{ x.sySlowSegm = dr.IsNull ( "SySlowSegm" ) ? null : dr [ "SySlowSegm" ].ToString (); } catch { }

				try	{ x.kodElem = dr.IsNull ( "KodElem" ) ? null : dr [ "KodElem" ].ToString (); } catch { }

				try	{ x.adresPop = dr.IsNull ( "AdresPop" ) ? null : dr [ "AdresPop" ].ToString (); } catch { }

				try	{ x.odDnia = dr.IsNull ( "OdDnia" ) ? (DateTime?)null : DateTime.Parse ( dr [ "OdDnia" ].ToString () ); } catch { }

				try	{ x.doDnia = dr.IsNull ( "DoDnia" ) ? (DateTime?)null : DateTime.Parse ( dr [ "DoDnia" ].ToString () ); } catch { }

				try	{ x.lpPrez = dr.IsNull ( "LpPrez" ) ? (int?)null : int.Parse ( dr [ "LpPrez" ].ToString () ); } catch { }

				try	{ x.iloscEtatow = dr.IsNull ( "IloscEtatow" ) ? (decimal?)null : decimal.Parse ( dr [ "IloscEtatow" ].ToString () ); } catch { }

				try	{ x.oper = dr.IsNull ( "Oper" ) ? null : dr [ "Oper" ].ToString (); } catch { }

				try	{ x.dataCzas = dr.IsNull ( "DataCzas" ) ? (DateTime?)null : DateTime.Parse ( dr [ "DataCzas" ].ToString () ); } catch { }

				return x;
			}
			catch
			{
				return null;
			}
		}



		public static int SzukajPozWDT ( XSODef x, DataTable dt ) 
		{
			if ( x != null )
			{
				int i = 0;
				// Compares the string forms of the three key columns. A null key field and a
				// DBNull cell both give an empty string, so they match each other. Returns the row
				// index, or -1 when no row matches or x is null.
				while ( i < dt.Rows.Count && !( dt.Rows [ i ] [ "OkresO" ].ToString () == x.okresO.ToString () && dt.Rows [ i ] [ "NrDef" ].ToString () == x.nrDef.ToString () && dt.Rows [ i ] [ "LpPoz" ].ToString () == x.lpPoz.ToString () ) ) { i++; }
				return ( i == dt.Rows.Count ? -1 : i );
			}
			else
				return -1;
		}



		public static XSODef SzukajPozWDTPoKolumnie ( string nazwaKolumny, string wartKolumny, DataTable dt ) 
		{
			try
			{
				int i = 0;
				// Returns the first row that matches by string comparison. An unknown column name
				// throws inside the try and yields null, the same as no match.
				while ( i < dt.Rows.Count && dt.Rows [ i ] [ nazwaKolumny ].ToString () != wartKolumny ) { i++; }
				if ( i == dt.Rows.Count )
					return null;

				return XSODef.DataRow2XSODef ( dt.Rows [ i ] );
			}
			catch
			{
				return null;
			}
		}




		#region IKlasaDziedzinowa Members

		public IKlasaDziedzinowa I_PobierzObiekt ( string klucz ) { return null; }

		public bool I_SprawdzPoprawnosc ( string klucz ) { return false; }

		public string I_PobierzOpis ( string klucz ) { return ""; }

		public string I_DajKlucz () { return ""; }

		#endregion



		public static int DajNumerKolejny ( int nrDef, int okresO )
		{
			int nrKol = 0;
			try
			{
				// For example, a highest LpPoz of 4 gives 5. If the query throws, nrKol stays 0
				// and the result is 1.
				nrKol = baza.PolDajInt ( "SELECT MAX(LpPoz) FROM XSODef WHERE okresO=@0 AND nrDef=@1", okresO, DbType.Int16, 2, nrDef, DbType.Int16, 2 );
			}
			catch
			{ }

			return nrKol + 1;
		}



		public static void UsunWezlyNieNaLiscie ( int nrDef, int okresO, string listaLpPoz )
		{
			// Each entry is parsed to an int and printed back, so only integers reach the SQL
			// text. A non-numeric entry throws FormatException before any connection is opened.
			// For example, "3, 5,,7" becomes "3, 5, 7".
			string bezpiecznaLista = string.Join ( ", ", Array.ConvertAll ( ( listaLpPoz ?? "" ).Split ( new char [] { ',' }, StringSplitOptions.RemoveEmptyEntries ), poz => int.Parse ( poz.Trim () ).ToString () ) );
			// An empty list keeps nothing, so every node of the model is removed.
			string warunekListy = bezpiecznaLista.Length > 0 ? " AND lpPoz NOT IN(" + bezpiecznaLista + ")" : "";

			baza.OtworzPolaczenie();
			bool transakcja = baza.OtworzTransakcje();

			try
			{
				// Stamps the rows about to go with the login and the server time. It uses the same
				// condition as the delete, in the same transaction, so the same rows are touched.
				baza.PolBezW ( "update XSODef set Oper=@0, DataCzas=GETDATE() where okresO=@1 AND nrDef=@2" + warunekListy, upr.Login, DbType.String, upr.Login.Length, okresO, DbType.Int16, 2, nrDef, DbType.Int16, 2 );

				baza.PolBezW ( "DELETE FROM XSODef WHERE okresO=@0 AND nrDef=@1" + warunekListy, okresO, DbType.Int16, 2, nrDef, DbType.Int16, 2 );

				if ( transakcja )
				{
					baza.ZamknijTransakcje( true );
					baza.ZamknijPolaczenie();
				}
			}
			catch ( Exception e )
			{
				if ( transakcja )
				{
					baza.ZamknijTransakcje( false );
					baza.ZamknijPolaczenie();
				}
				throw e;
			}
		}



		public static void UsunDefinicjeDrzewa ( int nrDef, int okresO )
		{
			baza.OtworzPolaczenie();
			bool transakcja = baza.OtworzTransakcje();

			try
			{
				// Stamps every node of the model, then deletes them all in the same transaction.
				baza.PolBezW ( "update XSODef set Oper=@0, DataCzas=GETDATE() WHERE okresO=@1 AND nrDef=@2", upr.Login, DbType.String, upr.Login.Length, okresO, DbType.Int16, 2, nrDef, DbType.Int16, 2 );

				baza.PolBezW ( "DELETE FROM XSODef WHERE okresO=@0 AND nrDef=@1", okresO, DbType.Int16, 2, nrDef, DbType.Int16, 2 );

				if ( transakcja )
				{
					baza.ZamknijTransakcje( true );
					baza.ZamknijPolaczenie();
				}
			}
			catch ( Exception e )
			{
				if ( transakcja )
				{
					baza.ZamknijTransakcje( false );
					baza.ZamknijPolaczenie();
				}
				throw e;
			}
		}




		public static string [] DajAdresyLisciGaleziModelu ( int okresO, int nrDef, int? lpPoz )
		{
			// A row is a leaf when no row of the same model has an AdresPop equal to its full
			// address. The full address appends SySlowSegm and KodElem, padded with spaces to
			// seven characters. Wrapping KodElem in bars makes LEN count its trailing spaces, so
			// 'AB' gives LEN('|AB|') - 2 = 2 and SPACE(5). When @2 is null the whole model is
			// searched. Otherwise the search covers node @2 and every row whose AdresPop starts
			// with that node's full address.
			string sql = 
@"SELECT	Def.AdresPop + Def.SySlowSegm + Def.KodElem + SPACE(7 - (LEN('|' + Def.KodElem + '|') - 2))
FROM	XSODef Def
LEFT OUTER JOIN	XSODef Nast
	ON	Def.OkresO = Nast.OkresO
	AND	Def.NrDef = Nast.NrDef
	AND	Def.AdresPop + Def.SySlowSegm + Def.KodElem + SPACE(7 - (LEN('|' + Def.KodElem + '|') - 2)) = Nast.AdresPop
WHERE	Def.OkresO = @0
	AND	Def.NrDef = @1
	AND	(@2 IS NULL
		OR	Def.LpPoz = @2
		OR	Def.AdresPop LIKE (	
					SELECT	Wew.AdresPop + Wew.SySlowSegm + Wew.KodElem + SPACE(7 - (LEN('|' + Wew.KodElem + '|') - 2)) + '%'
					FROM	XSODef Wew
					WHERE	Wew.OkresO = @0
						AND	Wew.NrDef = @1
						AND	Wew.LpPoz = @2))
	AND Nast.LpPoz IS NULL";


			List<string> wynik = new List<string> ();

			// The using block disposes the reader after the last row is read.
			using ( IDataReader dr = baza.PolDajDataReader ( sql, okresO, DbType.Int32, 4, nrDef, DbType.Int32, 4, lpPoz.HasValue ? (object)lpPoz.Value : DBNull.Value, DbType.Int32, lpPoz.HasValue ? 4 : 1 ) )
			{
				while ( dr.Read () )
				{
					wynik.Add ( dr.GetString ( 0 ) );
				}
			}
			return wynik.ToArray ();
		}




		public static int [] DajLiscieGaleziModelu ( int okresO, int nrDef, int? lpPoz )
		{
			// Same leaf search as DajAdresyLisciGaleziModelu, but it returns LpPoz. It pads
			// KodElem by LEN(KodElem), which does not count trailing spaces.
			string sql =
@"SELECT	Def.LpPoz
FROM	XSODef Def
LEFT OUTER JOIN	XSODef Nast
	ON	Def.OkresO = Nast.OkresO
	AND	Def.NrDef = Nast.NrDef
	AND	Def.AdresPop + Def.SySlowSegm + Def.KodElem + SPACE(7 - LEN(Def.KodElem)) = Nast.AdresPop
WHERE	Def.OkresO = @0
	AND	Def.NrDef = @1
	AND	(@2 IS NULL
		OR	Def.LpPoz = @2
		OR	Def.AdresPop LIKE (	
					SELECT	Wew.AdresPop + Wew.SySlowSegm + Wew.KodElem + SPACE(7 - LEN(Wew.KodElem)) + '%'
					FROM	XSODef Wew
					WHERE	Wew.OkresO = @0
						AND	Wew.NrDef = @1
						AND	Wew.LpPoz = @2))
	AND Nast.LpPoz IS NULL";

			List<int> wynik = new List<int> ();

			using (IDataReader dr = baza.PolDajDataReader(sql, okresO, DbType.Int32, 4, nrDef, DbType.Int32, 4, lpPoz.HasValue ? (object)lpPoz.Value : DBNull.Value, DbType.Int32, lpPoz.HasValue ? 4 : 1))
			{
				while (dr.Read())
				{
					// Reads the column as a 16-bit integer and widens it to int.
					wynik.Add(dr.GetInt16(0));
				}
			}
			return wynik.ToArray();
		}

		public static DataSet DajWszystkoDlaModeluPoNrSegmPopLpPrez(int okresO, int nrDef, DataSet ds)
		{
			// Loads the rows of one model only, ordered by nrSegmPop then lpPrez, with the same
			// three-column key as DajWszystko.
			baza.PolDajDS_DA("select okresO, nrDef, lpPoz, nrSegmPop, sySlowPop, kodPop, sySlowSegm, kodElem, adresPop, odDnia, doDnia, lpPrez, iloscEtatow, oper, dataCzas from XSODef " +
				"WHERE okresO=@0 AND nrDef=@1 ORDER BY nrSegmPop, lpPrez", "XSODef", ds, okresO, System.Data.DbType.Int16, 2, nrDef, System.Data.DbType.Int16, 2);

			ds.Tables["XSODef"].PrimaryKey = new DataColumn[3] {
				ds.Tables ["XSODef"].Columns ["OkresO"],
				ds.Tables ["XSODef"].Columns ["NrDef"],
				ds.Tables ["XSODef"].Columns ["LpPoz"]
			};

			return ds;
		}

		public static int KopiujTabeleDoNowegoOkresu(Uprawnienia upr, int okres, int popOkres, short[] wykluczoneModele)
		{
			string wykluczWarunek = string.Empty;
			// Model numbers are formatted straight into the SQL text, so {2, 5} gives " AND
			// t1.NrDef NOT IN ( 2, 5 )". An empty array copies every model.
			if (wykluczoneModele.Length > 0)
			{
				var wykluczoneModeleString = Array.ConvertAll(wykluczoneModele, wejscie => wejscie.ToString());
				wykluczWarunek = string.Format(" AND t1.NrDef NOT IN ( {0} )", string.Join(", ",wykluczoneModeleString));
			}

			string sql = @"INSERT INTO XSODef (OkresO, NrDef, LpPoz, NrSegmPop, SySlowPop, KodPop, SySlowSegm, KodElem, AdresPop, OdDnia, DoDnia, LpPrez, IloscEtatow, Oper, DataCzas)
 SELECT @0, t1.NrDef, t1.LpPoz, t1.NrSegmPop, t1.SySlowPop, t1.KodPop, t1.SySlowSegm, t1.KodElem, t1.AdresPop, t1.OdDnia, t1.DoDnia, t1.LpPrez, t1.IloscEtatow, @1, GETDATE()
 FROM XSODef t1
 WHERE t1.OkresO = @2" + wykluczWarunek + @";SELECT @@ROWCOUNT;";
			int wynik = baza.PolDajInt(sql,
				okres, DbType.Int16, 2,
				upr.Login, DbType.AnsiString, upr.Login.Length,
				popOkres, DbType.Int16, 2);
			return wynik;
		}

		public static XSODef DajObiektNrDefiSySlowSegmXSKiSySlowPopXSTdlaKomorki(int nrDef, int okresO, string komorka)
		{
			// Returns the first row of the model whose SySlowSegm is XSK, SySlowPop is XST and
			// KodElem equals komorka, or null if there is none.
			DataTable dt = baza.PolDajDT_DA("select okresO, nrDef, lpPoz, nrSegmPop, sySlowPop, kodPop, sySlowSegm, kodElem, adresPop, odDnia, doDnia, lpPrez, iloscEtatow, oper, dataCzas from XSODef where OkresO=@0 and NrDef=@1 and syslowsegm='XSK' and syslowpop='XST' and KodElem = @2", okresO, System.Data.DbType.Int16, 2, nrDef, System.Data.DbType.Int16, 2, komorka, System.Data.DbType.String, komorka.Length);

			XSODef x = null;

			if (dt.Rows.Count > 0)
				x = XSODef.DataRow2XSODef(dt.Rows[0]);

			return x;
		}		
	}
}
