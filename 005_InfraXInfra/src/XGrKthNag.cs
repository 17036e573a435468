/*
 * Reads and writes rows of the XGrKthNag table, where each row is keyed by the pair of group code
 * and subgroup code. All methods share one static database object and one static permissions
 * object, so SetBaza and SetUprawnienia must be called before any query or write. Reads fill a
 * DataSet or DataTable through the database object, and DataRow2XGrKthNag turns single rows into
 * objects. Writes pass each field as a value, DbType and size triple, with null sent as DBNull.
 * The two delete methods first stamp the operator and server time on the rows and then delete
 * them, inside a transaction they open only when none is open yet.
 */
using System;
using System.Linq;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.Formy;
using System.Windows.Forms;

namespace Infra.XInfra
{
    [InitDb]
    [InitUpr]
    public class XGrKthNag : IKlasaDziedzinowa
    {
        #region InitDb, InitUpr
        /// <summary>
        /// Shared by every instance and static method; until SetBaza is called it is null, and any
        /// query method then throws a NullReferenceException.
        /// </summary>
        static DostepBd baza;

        public static void SetBaza( DostepBd baza1 )
        {
            baza = baza1;
        }

        /// <summary>
        /// Supplies Login as the operator written by Dopisz, Update, Usun and UsunZPodgrupami, so
        /// it must be set before any of them runs.
        /// </summary>
        static Uprawnienia upr;

        public static void SetUprawnienia( Uprawnienia upr1 )
        {
            upr = upr1;
        }
        #endregion

        #region Pola persystentne
        /// <summary>
        /// Symbol grupy kontrahentów
        /// </summary>
		public string GroupCode = null;
        /// <summary>
        /// Symbol podgrupy kontrahentów
        /// </summary>
		public string ContractorCode = null;
        /// <summary>
        /// Nazwa grupy kontrahentów
        /// </summary>
		public string GroupName = null;
        /// <summary>
        /// Opis grupy kontrahentów
        /// </summary>
		public string opisGrKth = null;
        /// <summary>
        /// Czy grupa jest zasilana automatycznie
        /// </summary>
        public bool? czyAuto = null;
        /// <summary>
        /// Symbol funkcji, która zasila grupę
        /// </summary>
        public string funkcjaAuto = null;
        /// <summary>
        /// Czy grupa dwupoziomowa
        /// </summary>
        public bool? czy2PoziomyGr = null;
        /// <summary>
        /// Data i godzina automatycznego dodania
        /// </summary>
        public DateTime? dataAuto = null;
        /// <summary>
        /// Operator, który dodał automatycznie
        /// </summary>
        public string operAuto = null;
        /// <summary>
        /// Operator wykonujący ostatnio operację
        /// </summary>
        public string oper = null;
        /// <summary>
        /// Data i czas ostatniej operacji
        /// </summary>
        public DateTime? dataCzas = null;
        #endregion

        /// <summary>
        /// Konstruktor obiektu nagłówka grupy kontrahentów
        /// </summary>
		public XGrKthNag( string syGrKth, string syGrKth2, string nzGrKth, string opisGrKth, bool? czyAuto, string funkcjaAuto, bool? czy2PoziomyGr, DateTime? dataAuto, string operAuto, string oper, DateTime? dataCzas )
        {
            // The first two arguments become the row key, which is the pair GroupCode and
            // ContractorCode.
            this.GroupCode = syGrKth;
            this.ContractorCode = syGrKth2;
            this.GroupName = nzGrKth;
            this.opisGrKth = opisGrKth;
            this.czyAuto = czyAuto;
            this.funkcjaAuto = funkcjaAuto;
            this.czy2PoziomyGr = czy2PoziomyGr;
            this.dataAuto = dataAuto;
            this.operAuto = operAuto;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>
        /// Konstruktor wypełniający domyślnie obiekt nagłówka grupy kontrahentów
        /// </summary>
		public XGrKthNag()
        {
        }

        /// <summary>
        /// Wypełnianie wszystkimi nagłówkami grup kontrahentów
        /// </summary>
        public static DataSet GetAll( DataSet ds )
        {
            // The select names columns in lower case, while the key below looks them up by
            // mixed-case names; DataColumnCollection falls back to a case-insensitive match, so
            // both columns are found.
            baza.PolDajDS_DA(
                "select syGrKth, syGrKth2, nzGrKth, opisGrKth, czyAuto, funkcjaAuto, czy2PoziomyGr, dataAuto, operAuto, oper, dataCzas from XGrKthNag", "XGrKthNag", ds );

            // The two-column key lets callers use Rows.Find on the code pair, and it makes the
            // table reject a second row with the same pair.
            ds.Tables[ "XGrKthNag" ].PrimaryKey = new DataColumn[] {
                ds.Tables[ "XGrKthNag" ].Columns[ "SyGrKth" ], ds.Tables[ "XGrKthNag" ].Columns[ "SyGrKth2" ]
            };

            return ds;
        }

        /// <summary>
        /// Pobranie obiektu XGrKthNag z bazy danych
        /// </summary>
		public static XGrKthNag DajObiekt( string syGrKth, string syGrKth2 )
        {
            // Each parameter is a triple: value, type and size. A null code is sent as DBNull with
            // size 1; otherwise the size is the string length, so "AB" gives size 2.
            DataTable dt = baza.PolDajDT_DA(
                  "select syGrKth, syGrKth2, nzGrKth, opisGrKth, czyAuto, funkcjaAuto, czy2PoziomyGr, dataAuto, operAuto, oper, dataCzas " +
                  "from XGrKthNag where SyGrKth=@0 AND SyGrKth2=@1",
                  (object)syGrKth ?? DBNull.Value, DbType.AnsiString, syGrKth == null ? 1 : syGrKth.Length,
                  (object)syGrKth2 ?? DBNull.Value, DbType.AnsiString, syGrKth2 == null ? 1 : syGrKth2.Length );
            XGrKthNag it = null;
            // Only the first matching row is used; with no match the method returns null.
            if( dt.Rows.Count > 0 )
                it = DataRow2XGrKthNag( dt.Rows[ 0 ] );
            return it;
        }

        /// <summary>
        /// Sprawdza istnienie obiektu XGrKthNag
        /// </summary>
        public static bool CzyIstnieje( string syGrKth, string syGrKth2 )
        {
            int iRows = 0;
            // Same null rule as DajObiekt: a null code always gives a count of 0 and so false.
            iRows = baza.PolDajInt(
              "select count(*) from XGrKthNag where SyGrKth=@0 AND SyGrKth2=@1",
              (object)syGrKth ?? DBNull.Value, DbType.AnsiString, syGrKth == null ? 1 : syGrKth.Length,
              (object)syGrKth2 ?? DBNull.Value, DbType.AnsiString, syGrKth2 == null ? 1 : syGrKth2.Length );

            return iRows > 0;
        }

        /// <summary>
        /// Zapis obiektu XGrKthNag do bazy danych
        /// </summary>
		public Boolean Dopisz( )
        {
            // Oper comes from upr.Login and DataCzas from the server's GetDate(), so the object's
            // own oper and dataCzas fields are not written. Boolean values always get size 1, and
            // a non-null date gets size 4.
            baza.PolBezW(
              "insert into XGrKthNag(SyGrKth, SyGrKth2, NzGrKth, OpisGrKth, CzyAuto, FunkcjaAuto, Czy2PoziomyGr, DataAuto, OperAuto, Oper, DataCzas) " +
              "values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, GetDate())",
              (object)GroupCode ?? DBNull.Value, DbType.AnsiString, GroupCode == null ? 1 : GroupCode.Length,
              (object)ContractorCode ?? DBNull.Value, DbType.AnsiString, ContractorCode == null ? 1 : ContractorCode.Length,
              (object)GroupName ?? DBNull.Value, DbType.AnsiString, GroupName == null ? 1 : GroupName.Length,
              (object)opisGrKth ?? DBNull.Value, DbType.AnsiString, opisGrKth == null ? 1 : opisGrKth.Length,
              czyAuto == null ? DBNull.Value : (object)czyAuto, DbType.Boolean, czyAuto == null ? 1 : 1,
              (object)funkcjaAuto ?? DBNull.Value, DbType.AnsiString, funkcjaAuto == null ? 1 : funkcjaAuto.Length,
              czy2PoziomyGr == null ? DBNull.Value : (object)czy2PoziomyGr, DbType.Boolean, czy2PoziomyGr == null ? 1 : 1,
              dataAuto == null ? DBNull.Value : (object)dataAuto, DbType.DateTime, dataAuto == null ? 1 : 4,
              (object)operAuto ?? DBNull.Value, DbType.AnsiString, operAuto == null ? 1 : operAuto.Length,
              upr.Login, DbType.AnsiString, (upr.Login).Length );


            // Returns true whenever PolBezW returns; the insert's outcome is not otherwise checked
            // here.
            return true;
        }

        /// <summary>
        /// Modyfikacja obiektu XGrKthNag w bazie danych
        /// </summary>
		public Boolean Update( )
        {
            // The where clause is bound to the same current GroupCode and ContractorCode as the
            // first two set values. The row updated is therefore the one whose key equals the
            // object's codes at call time, and the key columns keep those values.
            baza.PolBezW(
              "update XGrKthNag set SyGrKth=@0, SyGrKth2=@1, NzGrKth=@2, OpisGrKth=@3, CzyAuto=@4, FunkcjaAuto=@5, Czy2PoziomyGr=@6, DataAuto=@7, OperAuto=@8, Oper=@9, DataCzas=GetDate() where SyGrKth=@10 and SyGrKth2=@11",
              (object)GroupCode ?? DBNull.Value, DbType.AnsiString, GroupCode == null ? 1 : GroupCode.Length,
              (object)ContractorCode ?? DBNull.Value, DbType.AnsiString, ContractorCode == null ? 1 : ContractorCode.Length,
              (object)GroupName ?? DBNull.Value, DbType.AnsiString, GroupName == null ? 1 : GroupName.Length,
              (object)opisGrKth ?? DBNull.Value, DbType.AnsiString, opisGrKth == null ? 1 : opisGrKth.Length,
              czyAuto == null ? DBNull.Value : (object)czyAuto, DbType.Boolean, czyAuto == null ? 1 : 1,
              (object)funkcjaAuto ?? DBNull.Value, DbType.AnsiString, funkcjaAuto == null ? 1 : funkcjaAuto.Length,
              czy2PoziomyGr == null ? DBNull.Value : (object)czy2PoziomyGr, DbType.Boolean, czy2PoziomyGr == null ? 1 : 1,
              dataAuto == null ? DBNull.Value : (object)dataAuto, DbType.DateTime, dataAuto == null ? 1 : 4,
              (object)operAuto ?? DBNull.Value, DbType.AnsiString, operAuto == null ? 1 : operAuto.Length,
              upr.Login, DbType.AnsiString, (upr.Login).Length,
              (object)GroupCode ?? DBNull.Value, DbType.AnsiString, GroupCode == null ? 1 : GroupCode.Length,
              (object)ContractorCode ?? DBNull.Value, DbType.AnsiString, ContractorCode == null ? 1 : ContractorCode.Length );

            return true;
        }

        /// <summary>
        /// Usunięcie obiektu XGrKthNag z bazy danych 
        /// </summary>
		public Boolean Usun( )
        {
            baza.OtworzPolaczenie(); // załóż połączenie, jeżeli go nie ma
            // bTr is true only when this call opened the transaction. Only then does the method
            // commit or roll back and close the connection; inside an outer transaction, that work
            // is left to the transaction's owner.
            bool bTr = baza.OtworzTransakcje();
            // These assignments change only the object in memory; the Update call below writes
            // upr.Login and the server time instead.
            oper = upr.Login;
            dataCzas = DateTime.Now;
            try
            {
                // Runs Update before the delete in the same transaction, so the row carries the
                // deleting operator and time just before it is removed, and a failing delete also
                // rolls that update back.
                Update();
                baza.PolBezW(
                  "delete from XGrKthNag where SyGrKth=@0 and SyGrKth2=@1 ",
                  (object)GroupCode ?? DBNull.Value, DbType.AnsiString, GroupCode == null ? 1 : GroupCode.Length,
                  (object)ContractorCode ?? DBNull.Value, DbType.AnsiString, ContractorCode == null ? 1 : ContractorCode.Length );
                if( bTr )
                {
                    baza.ZamknijTransakcje( true );
                    baza.ZamknijPolaczenie();
                }
            }
            catch( Exception e )
            {
                if( bTr )
                {
                    baza.ZamknijTransakcje( false );
                    baza.ZamknijPolaczenie();
                }
                // Rethrows after the rollback, so callers still see the failure.
                throw e;
            }

            return true;
        }

        /// <summary>
        /// Konstruktor tworzący obiekt XGrKthNag ze zadanego wiersza zbioru danych
        /// </summary>
		public static XGrKthNag DataRow2XGrKthNag( DataRow dr )
        {
            // Each field is read in its own try block. A missing column or an unparsable value
            // leaves only that field null while the rest are still filled. The outer catch returns
            // null if anything else fails.
            try
            {
                XGrKthNag it = new XGrKthNag();
                try
                {
                    it.GroupCode = dr.IsNull( "SyGrKth" ) ? null : dr[ "SyGrKth" ].ToString();
                }
                catch
                {
                }
                try
                {
                    it.ContractorCode = dr.IsNull( "SyGrKth2" ) ? null : dr[ "SyGrKth2" ].ToString();
                }
                catch
                {
                }
                try
                {
                    it.GroupName = dr.IsNull( "NzGrKth" ) ? null : dr[ "NzGrKth" ].ToString();
                }
                catch
                {
                }
                try
                {
                    it.opisGrKth = dr.IsNull( "OpisGrKth" ) ? null : dr[ "OpisGrKth" ].ToString();
                }
                catch
                {
                }
                try
                {
                    // Parses the cell's string form: a bit column gives "True" or "False", which
                    // parse. A value such as "1" fails to parse, and the field stays null.
                    it.czyAuto = ( dr.IsNull( "CzyAuto" ) ? ( bool? )null : bool.Parse( dr[ "CzyAuto" ].ToString() ) );
                }
                catch
                {
                }
                try
                {
                    it.funkcjaAuto = dr.IsNull( "FunkcjaAuto" ) ? null : dr[ "FunkcjaAuto" ].ToString();
                }
                catch
                {
                }
                try
                {
                    it.czy2PoziomyGr = ( dr.IsNull( "Czy2PoziomyGr" ) ? ( bool? )null : bool.Parse( dr[ "Czy2PoziomyGr" ].ToString() ) );
                }
                catch
                {
                }
                try
                {
                    // Parses through the cell's string form in the current culture rather than
                    // casting the stored DateTime.
                    it.dataAuto = ( dr.IsNull( "DataAuto" ) ? ( DateTime? )null : DateTime.Parse( dr[ "DataAuto" ].ToString() ) );
                }
                catch
                {
                }
                try
                {
                    it.operAuto = dr.IsNull( "OperAuto" ) ? null : dr[ "OperAuto" ].ToString();
                }
                catch
                {
                }
                try
                {
                    it.oper = dr.IsNull( "Oper" ) ? null : dr[ "Oper" ].ToString();
                }
                catch
                {
                }
                try
                {
                    it.dataCzas = ( dr.IsNull( "DataCzas" ) ? ( DateTime? )null : DateTime.Parse( dr[ "DataCzas" ].ToString() ) );
                }
                catch
                {
                }
                return it;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Poszukiwanie pozycji w danych tabeli
        /// </summary>
        public static int FindPositionInTable( XGrKthNag x, DataTable dt )
        {
            // A null x returns -1. Otherwise both of its codes must be non-null, because ToString
            // is called on them in every loop step.
            if( x != null )
            {
                int p = 0;
                // A linear scan over the rows, comparing string forms of both key columns, which
                // stops at the first row matching both.
                while( ( p < dt.Rows.Count ) &&
                        ( ( dt.Rows[ p ][ "SyGrKth" ].ToString() != x.GroupCode.ToString() ) ||
                        ( dt.Rows[ p ][ "SyGrKth2" ].ToString() != x.ContractorCode.ToString() ) ) )
                    p++;
                // If the match is at the third row, p is 2 and 2 is returned; with no match p
                // reaches Rows.Count and -1 is returned.
                return ( p == dt.Rows.Count ) ? -1 : p;
            }
            else
                return -1;

        }

        /// <summary>
        /// Poszukiwanie pozycji w danych tabeli po danej kolumnie
        /// <returns>Obiekt grupy gdy znaleziony lub null, gdy taki obiekt nie istnieje</returns>
        /// </summary>
        public static XGrKthNag FindByColumn( string nazwaKolumny, string wartKolumny, DataTable dt )
        {
            // An unknown column name makes the indexer throw, and the catch turns that into null,
            // just like a value that is not found.
            try
            {
                int p = 0;
                // A DBNull cell gives "" from ToString, so an empty wartKolumny also matches null
                // cells. A null wartKolumny never equals any cell string, so the result is null.
                while( ( p < dt.Rows.Count ) &&
                        ( dt.Rows[ p ][ nazwaKolumny ].ToString() != wartKolumny ) )
                    p++;
                if( p == dt.Rows.Count ) return null;
                return DataRow2XGrKthNag( dt.Rows[ p ] );
            }
            catch
            {
                return null;
            }

        }

        #region IKlasaDziedzinowa Members

        public IKlasaDziedzinowa I_PobierzObiekt( string klucz )
        {
            return null;
        }

        public bool I_SprawdzPoprawnosc( string klucz )
        {
            return false;
        }

        public string I_PobierzOpis( string klucz )
        {
            return "";
        }

        public string I_DajKlucz()
        {
            return "";
        }


        #endregion


        #region Metody dodatkowe
        /// <summary>
        /// Wypełnianie wszystkimi nagłówkami grup kontrahentów
        /// </summary>
        public static DataSet DajWszystkoGrupyKontrahentow( DataSet ds )
        {
            // Adds a computed AutoOpis column holding 'Automatyczna' when czyAuto is 1 and an
            // empty string otherwise, including when czyAuto is null. Within each group code, rows
            // with czy2PoziomyGr set to 1 sort before those set to 0, and then by subgroup code.
            baza.PolDajDS_DA(
                "select syGrKth, syGrKth2, nzGrKth, opisGrKth, czyAuto, case czyAuto when 1 then 'Automatyczna' else '' end  " +
                "'AutoOpis', funkcjaAuto, czy2PoziomyGr, dataAuto, operAuto, oper, dataCzas from XGrKthNag " +
                "order by SyGrKth, czy2PoziomyGr desc, SyGrKth2", "XGrKthNag", ds );

            // Same composite key as in GetAll, found through the same case-insensitive column
            // lookup.
            ds.Tables[ "XGrKthNag" ].PrimaryKey = new DataColumn[] {
                ds.Tables[ "XGrKthNag" ].Columns[ "SyGrKth" ], ds.Tables[ "XGrKthNag" ].Columns[ "SyGrKth2" ]
            };
            return ds;
        }

        /// <summary>
        /// Wypełnianie wszystkimi nagłówkami grup kontrahentów
        /// </summary>
        public static DataSet DajWszystkoGrupyKontrahentow(string pSyGrKth, DataSet ds)
        {
            // Same query as above but limited to one group code. pSyGrKth must not be null,
            // because its Length is read to size the parameter.
            baza.PolDajDS_DA(
                "select syGrKth, syGrKth2, nzGrKth, opisGrKth, czyAuto, case czyAuto when 1 then 'Automatyczna' else '' end  " +
                "'AutoOpis', funkcjaAuto, czy2PoziomyGr, dataAuto, operAuto, oper, dataCzas from XGrKthNag " +
                "where SyGrKth=@0 order by SyGrKth, czy2PoziomyGr desc, SyGrKth2", "XGrKthNag", ds, pSyGrKth , DbType.AnsiString, pSyGrKth.Length );

            ds.Tables["XGrKthNag"].PrimaryKey = new DataColumn[] {
                ds.Tables[ "XGrKthNag" ].Columns[ "SyGrKth" ], ds.Tables[ "XGrKthNag" ].Columns[ "SyGrKth2" ]
            };
            return ds;
        }


        /// <summary>
        /// Sprawdza czy grupa jest nadrzędną grupą
        /// </summary>
        public static bool CzySaPodgrupy( string SyGrKth )
        {
            int iRows = 0;
            // Counts every row with this group code, whatever its subgroup code. Only a count
            // above one gives true, so 1 gives false and 3 gives true.
            iRows = baza.PolDajInt(
              "select COUNT(*) from XGrKthNag where SyGrKth=@0",
              SyGrKth, DbType.String, SyGrKth.Length );

            return iRows > 1;
        }

        /// <summary>
        /// Usunięcie obiektu XGrKthNag z bazy danych 
        /// </summary>
        public Boolean UsunZPodgrupami()
        {
            baza.OtworzPolaczenie(); // załóż połączenie, jeżeli go nie ma
            // Same transaction ownership rule as in Usun: only the call that opened the
            // transaction commits or rolls it back and closes the connection.
            bool bTr = baza.OtworzTransakcje();
            oper = upr.Login;
            dataCzas = DateTime.Now;
            try
            {
                // Stamps the operator and server time on every row of the group, across all
                // subgroup codes, before they are deleted in the same transaction.
                baza.PolBezW(
                 "Update XGrKthNag set DataCzas=GetDate(), Oper=@0 where SyGrKth=@1",
                 upr.Login, DbType.String, upr.Login.Length,
                 (object)GroupCode ?? DBNull.Value, DbType.AnsiString, GroupCode == null ? 1 : GroupCode.Length );

                // Deletes by GroupCode alone, so the row for this object and every subgroup row
                // sharing its group code are removed together.
                baza.PolBezW(
                  "delete from XGrKthNag where SyGrKth=@0",
                  (object)GroupCode ?? DBNull.Value, DbType.AnsiString, GroupCode == null ? 1 : GroupCode.Length );
                if( bTr )
                {
                    baza.ZamknijTransakcje( true );
                    baza.ZamknijPolaczenie();
                }
            }
            catch( Exception e )
            {
                // On failure, both the stamping update and the delete are rolled back when this
                // call owns the transaction, and the exception is rethrown.
                if( bTr )
                {
                    baza.ZamknijTransakcje( false );
                    baza.ZamknijPolaczenie();
                }
                throw e;
            }

            return true;
        }

        #endregion

    }
}
