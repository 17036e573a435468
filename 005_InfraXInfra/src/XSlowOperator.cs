/*
 * Maps the XSlowOperator table to objects and DataSets and writes them back; each row restricts
 * what an operator may do on a table and dictionary for a period and a validity range. SetBaza and
 * SetUprawnienia store the shared database access and permissions that every other member uses, so
 * they must run first. Static readers run fixed SQL, fill a DataSet table and mark the six key
 * columns Operator, SySlow, Tabela, Okres, Dzialanie and Lp as its primary key; single-row readers
 * turn the first returned row into an object through DataRow2XSlowOperator. Instance methods
 * Dopisz, Modyfikuj and Usun send the object's fields as value, type and size triples keyed on
 * those same six columns, and record the current login and server time. Further helpers filter
 * restrictions by a reporting period from XOkresy, number Lp and priorities, and delete whole sets
 * of restrictions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Infra.Standardy;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.XInfra
{
    /// <summary>
    /// Klasa reprezentujaca tabele XSlowOperator
    /// </summary>
    [InitDb, InitUpr]
    public class XSlowOperator : IKlasaDziedzinowa
    {
        //
        // Statyczne zmienne i metody
        //

        private static DostepBd baza;
        /// <summary>
        /// baza and upr are static, so every instance and static method shares one database access
        /// object and one permissions object. Any method that reaches them before SetBaza or
        /// SetUprawnienia has run fails with a NullReferenceException. upr is read only for its
        /// Login, which becomes the Oper column on writes.
        /// </summary>
        private static Uprawnienia upr;

        /// <summary>
        /// Ustawia baze danych
        /// </summary>
        public static void SetBaza(DostepBd baza1)
        {
            // Replaces the shared access object for all later calls of every method in the class.
            baza = baza1;
        }

        /// <summary>
        /// Ustawia uprawnienia
        /// </summary>
        public static void SetUprawnienia(Uprawnienia upr1)
        {
            // Replaces the shared permissions object; its Login is what later writes record as
            // Oper.
            upr = upr1;
        }
        
        //
        // Pola klasy
        //
        
        /// <summary>
        /// Operator do ktorego stosowane jest ograniczenie
        /// </summary>
        public string _operator = null;

        /// <summary>	
        /// Numer slownika na ktorym stosowane sa ograniczenia identyfikujaca jednostke organizacyjna lub uzytkownika,
        /// 100-199- dostep do operacji jednostki organizacyjnej lub uzytkownika, 
        /// 200-299 - dostep do danych jednostki organizacyjnej lub uzytkownika, 
        /// 300-399 - dostep do raportow zwiazanych z dana jednostka organizacyjna, 
        /// 1-99 - dostep z wykorzystaniem prawdziwego slownika (Kontrahenci, Waluty, Wyposazenie, ...), 
        /// 0 - 	operator dziala po starej wersji, gdzie uprawnienia byly definiowane 
        ///     przez opcje a i c, dopiero nadanie minimum raz uprawnienia do slownika uruchamia nowa wersje;
        ///  
        /// </summary>
        public string sySlow = null;

        /// <summary>	
        /// Nazwa tabeli do ktorej stosowane sa ograniczenia
        /// </summary>
        public string tabela = null;

        /// <summary>	
        /// Sztuczne klucz do kodu 32 (wykorzystywany w ograniczeniu dla wszystkich okresow)
        /// </summary>
        public string kod32 = null;
        
        /// <summary>	
        /// Numer okresu sprawozdawczego (okres do ktorego stosowane jest ograniczenie, dla okresu=0 ograniczenie dotyczy wszystkich okresow)
        /// </summary>
        public int? okres = null;

        /// <summary>	
        /// Liczba okreslajaca rosnaca kolejnosc nadawania atrybutow ograniczenia
        /// </summary>
        public int? lp = null;
        
        /// <summary>	
        /// Kod 32,od ktorego stosujemy ograniczenie, dla kodToMaska=false sztuczny klucz do Kod32 tablicy o slowniku s (wykorzystywany w kluczu, jezeli slowosny jest ograniczeniem dla wszystkich kodow), dla kodToMaska=true kod do maski
        /// </summary>
        public string zakresOd32 = null;
        
        /// <summary>	
        /// Kod 32, do ktorego stosujemy ograniczenie, w przypadku jednkodowych z-owi zakres jest wyspecyfikowany jako zakresOd=zakresDo (w postaci slownik@wartosc32)
        /// </summary>
        public string zakresDo32 = null;

        /// <summary>	
        /// Okresla czy wykorzystujemy kod jako ogranicznik (wtedy mamy to co jest podane w zakresOd) czy tez jako maske (szerszy dostep)
        /// </summary>
        public bool? kodToMaska = null;

        /// <summary>	
        /// Okresla czy uprawnienie jest dozwolone (wtedy dostep jest mozliwy) czy tez niedozwolone (wtedy dostep nie jest mozliwy), gdy nie wystepuje (tzn. brak wpisu wskazujacego na to ograniczenie) to przyjmujemy wartosc dozwolone - tn. nie ma zadnych ograniczen 
        /// </summary>
        public bool? dozwolone = null;

        /// <summary>
        /// Okresla zakres waznosci ograniczenia - data od ktorej jest wazne ograniczenie
        /// </summary>
        public DateTime? dataWaznosciOd = null;

        /// <summary>
        /// Okresla zakres waznosci ograniczenia - data do ktorej jest wazne ograniczenie
        /// </summary>
        public DateTime? dataWaznosciDo = null;

        /// <summary>
        /// Typ dzialan na danych obslugiwany przez operatora (lub napisy rozpoczynajace sie od Raport-)
        /// Przykladowe dzialania: Dopisz, Edycja, Modyfikacja, Usuniecie
        /// </summary>
        public string dzialanie = null;

        /// <summary>
        /// Liczba okreslajaca rosnaca wazna atrybutow ograniczenia (im wyzszy priorytet, tym wazniejsze ograniczenie)
        /// </summary>
        public int? priorytet = null;

        /// <summary>
        /// Login operatora
        /// </summary>
        public string oper = null;

        /// <summary>
        /// Data i czas modyfikacji
        /// </summary>
        public DateTime? dataCzas = null;

        //
        // Konstruktory
        //

        public XSlowOperator(string _operator, string sySlow, string tabela, string kod32, int? okres, int? lp, string zakresOd32, string zakresDo32, bool? kodToMaska, bool? dozwolone, DateTime? dataWaznosciOd, DateTime? dataWaznosciDo, string dzialanie, int? priorytet, string oper, DateTime? dataCzas)
        {
            // Copies all sixteen arguments unchanged; nothing is validated here, so key parts may
            // be null and only take effect when a query later sends them as DBNull.
            this._operator = _operator;
            this.sySlow = sySlow;
            this.tabela = tabela;
            this.kod32 = kod32;
            this.okres = okres;
            this.lp = lp;
            this.zakresOd32 = zakresOd32;
            this.zakresDo32 = zakresDo32;
            this.kodToMaska = kodToMaska;		
            this.dozwolone = dozwolone;
            this.dataWaznosciOd = dataWaznosciOd;
            this.dataWaznosciDo = dataWaznosciDo;
            this.dzialanie = dzialanie;
            this.priorytet = priorytet;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>
        /// Leaves every field null; DataRow2XSlowOperator starts from this and fills only what it
        /// can read.
        /// </summary>
        public XSlowOperator()
        {
        }

        
        //
        // Metody statyczne
        //
        
        /// <summary>
        /// Daje wszystkie wiersze
        /// </summary>
		public static DataSet DajWszystko(DataSet ds)
		{			
			// The select lists lowercase column names, while the primary key below refers to them
			// capitalised; DataColumnCollection lookups fall back to case-insensitive matching, so
			// both name the same columns. The rows go into a table named XSlowOperator inside the
			// given DataSet, and that same DataSet is returned.
			baza.PolDajDS_DA("select operator, sySlow, tabela, kod32, okres, lp, zakresOd32, zakresDo32, kodToMaska, dozwolone, dataWaznosciOd, dataWaznosciDo, dzialanie, priorytet, oper, dataCzas from XSlowOperator", "XSlowOperator", ds);
            // The primary key uses the same six columns that DajObiekt, Modyfikuj and Usun match
            // on, which lets callers use Rows.Find with them. Setting it throws if the loaded rows
            // hold a duplicate key or a null in any of those columns. Kod32 and the range columns
            // are not part of the key.
            ds.Tables["XSlowOperator"].PrimaryKey = new DataColumn[] { ds.Tables["XSlowOperator"].Columns["Operator"], ds.Tables["XSlowOperator"].Columns["SySlow"], ds.Tables["XSlowOperator"].Columns["Tabela"], ds.Tables["XSlowOperator"].Columns["Okres"], ds.Tables["XSlowOperator"].Columns["Dzialanie"], ds.Tables["XSlowOperator"].Columns["Lp"] };
            return ds;
		}

        /// <summary>
        /// Zwraca obiekt na podstawie klucza
        /// </summary>
        public static XSlowOperator DajObiekt(string _operator, string sySlow, string tabela, int? okres, int? lp, string dzialanie)
        {
            // Each parameter is passed as a triple of value, DbType and size: a null becomes
            // DBNull with size 1, a string gets its length, and an int goes as Int16 with size 2.
            // With standard SQL comparison a NULL parameter in Okres=@3 or any other key test
            // matches no row, so a null key part makes this method return null.
            DataTable dt = baza.PolDajDT_DA("select operator, sySlow, tabela, kod32, okres, lp, zakresOd32, zakresDo32, kodToMaska, dozwolone, dataWaznosciOd, dataWaznosciDo, dzialanie, priorytet, oper, dataCzas from XSlowOperator where Operator=@0 AND SySlow=@1 AND Tabela=@2 AND Okres=@3 AND Dzialanie=@4 AND Lp=@5"
			    , _operator == null ? (object)DBNull.Value : _operator, DbType.AnsiString, _operator == null ? 1 : _operator.Length
				, sySlow == null ? (object)DBNull.Value : sySlow, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length
				, tabela == null ? (object)DBNull.Value : tabela, DbType.AnsiString, tabela == null ? 1 : tabela.Length
				, okres==null ? (object)DBNull.Value : okres, DbType.Int16, okres==null ? 1 : 2
				, dzialanie == null ? (object)DBNull.Value : dzialanie, DbType.AnsiString, dzialanie == null ? 1 : dzialanie.Length
				, lp==null ? (object)DBNull.Value : lp, DbType.Int16, lp==null ? 1 : 2
				);
			
			XSlowOperator stxslowoperator = null;
			// With all six key columns matched, the first row is converted; an empty result leaves
			// the method returning null.
			if (dt.Rows.Count > 0)
				stxslowoperator = DataRow2XSlowOperator(dt.Rows[0]);
			return stxslowoperator;
        }

        /// <summary>
        /// Zwraca informacje, czy obiekt o podanych wartosciach atrybutow klucza istnieje w bazie
        /// </summary>
        public static bool CzyIstnieje(string _operator, string sySlow, string tabela, int? okres, int? lp, string dzialanie)
		{
			int ile = 0;
			// Uses the same six-column match as DajObiekt but only counts rows, so nothing is
			// converted; a null key part again counts zero.
			ile = baza.PolDajInt("select count(*) from XSlowOperator where Operator=@0 AND SySlow=@1 AND Tabela=@2 AND Okres=@3 AND Dzialanie=@4 AND Lp=@5"
			    , _operator == null ? (object)DBNull.Value : _operator, DbType.AnsiString, _operator == null ? 1 : _operator.Length
				, sySlow == null ? (object)DBNull.Value : sySlow, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length
				, tabela == null ? (object)DBNull.Value : tabela, DbType.AnsiString, tabela == null ? 1 : tabela.Length
				, okres==null ? (object)DBNull.Value : okres, DbType.Int16, okres==null ? 1 : 2
				, dzialanie == null ? (object)DBNull.Value : dzialanie, DbType.AnsiString, dzialanie == null ? 1 : dzialanie.Length
				, lp==null ? (object)DBNull.Value : lp, DbType.Int16, lp==null ? 1 : 2
				);

			return ile > 0;
        }

        //
        // Metody obiektu
        //
        
        /// <summary>
        /// Dopisuje dane obiektu do bazy
        /// </summary>
        public bool Dopisz()
        {
            // Fifteen parameters fill @0 to @14 in column order. @14 is upr.Login, not the oper
            // field, and DataCzas comes from the server's GetDate(), so the object's oper and
            // dataCzas values are never written. Booleans go with size 1 and DateTime values with
            // size 4, and upr.Login must be non-null because its Length is read.
            baza.PolBezW("insert into XSlowOperator(Operator, SySlow, Tabela, Kod32, Okres, Lp, ZakresOd32, ZakresDo32, KodToMaska, Dozwolone, DataWaznosciOd, DataWaznosciDo, Dzialanie, Priorytet, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, GetDate())"
				, _operator == null ? (object)DBNull.Value : _operator, DbType.AnsiString, _operator == null ? 1 : _operator.Length
				, sySlow == null ? (object)DBNull.Value : sySlow, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length
				, tabela == null ? (object)DBNull.Value : tabela, DbType.AnsiString, tabela == null ? 1 : tabela.Length
				, kod32 == null ? (object)DBNull.Value : kod32, DbType.AnsiString, kod32 == null ? 1 : kod32.Length
				, okres == null ? (object)DBNull.Value : okres, DbType.Int16, okres == null ? 1 : 2
				, lp == null ? (object)DBNull.Value : lp, DbType.Int16, lp == null ? 1 : 2
				, zakresOd32 == null ? (object)DBNull.Value : zakresOd32, DbType.AnsiString, zakresOd32 == null ? 1 : zakresOd32.Length
				, zakresDo32 == null ? (object)DBNull.Value : zakresDo32, DbType.AnsiString, zakresDo32 == null ? 1 : zakresDo32.Length
				, kodToMaska == null ? (object)DBNull.Value : kodToMaska, DbType.Boolean, kodToMaska == null ? 1 : 1
				, dozwolone == null ? (object)DBNull.Value : dozwolone, DbType.Boolean, dozwolone == null ? 1 : 1
				, dataWaznosciOd == null ? (object)DBNull.Value : dataWaznosciOd, DbType.DateTime, dataWaznosciOd == null ? 1 : 4
				, dataWaznosciDo == null ? (object)DBNull.Value : dataWaznosciDo, DbType.DateTime, dataWaznosciDo == null ? 1 : 4
				, dzialanie == null ? (object)DBNull.Value : dzialanie, DbType.AnsiString, dzialanie == null ? 1 : dzialanie.Length
				, priorytet == null ? (object)DBNull.Value : priorytet, DbType.Int16, priorytet == null ? 1 : 2
				, upr.Login, DbType.AnsiString, upr.Login.Length
				);

            // The result is always true; failures surface only as whatever PolBezW raises, never
            // as false.
            return true;
        }

        /// <summary>
        /// Modyfikuje dane obiektu w bazie
        /// </summary>
        public bool Modyfikuj()
        {
            // The SET part @0 to @14 mirrors Dopisz, and @15 to @20 repeat the current values of
            // the six key fields for the WHERE. Because SET and WHERE take the key columns from
            // the same fields, the key columns are rewritten with the values they already hold.
            // The row found is the one whose key equals the object's key now, so changing a key
            // field before the call targets a different row rather than renaming the old one.
            baza.PolBezW("update XSlowOperator set Operator=@0, SySlow=@1, Tabela=@2, Kod32=@3, Okres=@4, Lp=@5, ZakresOd32=@6, ZakresDo32=@7, KodToMaska=@8, Dozwolone=@9, DataWaznosciOd=@10, DataWaznosciDo=@11, Dzialanie=@12, Priorytet=@13, Oper=@14, DataCzas=GetDate() where Operator=@15 and SySlow=@16 and Tabela=@17 and Okres=@18 and Dzialanie=@19 and Lp=@20"
				, _operator == null ? (object)DBNull.Value : _operator, DbType.AnsiString, _operator == null ? 1 : _operator.Length
				, sySlow == null ? (object)DBNull.Value : sySlow, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length
				, tabela == null ? (object)DBNull.Value : tabela, DbType.AnsiString, tabela == null ? 1 : tabela.Length
				, kod32 == null ? (object)DBNull.Value : kod32, DbType.AnsiString, kod32 == null ? 1 : kod32.Length
				, okres == null ? (object)DBNull.Value : okres, DbType.Int16, okres == null ? 1 : 2
				, lp == null ? (object)DBNull.Value : lp, DbType.Int16, lp == null ? 1 : 2
				, zakresOd32 == null ? (object)DBNull.Value : zakresOd32, DbType.AnsiString, zakresOd32 == null ? 1 : zakresOd32.Length
				, zakresDo32 == null ? (object)DBNull.Value : zakresDo32, DbType.AnsiString, zakresDo32 == null ? 1 : zakresDo32.Length
				, kodToMaska == null ? (object)DBNull.Value : kodToMaska, DbType.Boolean, kodToMaska == null ? 1 : 1
				, dozwolone == null ? (object)DBNull.Value : dozwolone, DbType.Boolean, dozwolone == null ? 1 : 1
				, dataWaznosciOd == null ? (object)DBNull.Value : dataWaznosciOd, DbType.DateTime, dataWaznosciOd == null ? 1 : 4
				, dataWaznosciDo == null ? (object)DBNull.Value : dataWaznosciDo, DbType.DateTime, dataWaznosciDo == null ? 1 : 4
				, dzialanie == null ? (object)DBNull.Value : dzialanie, DbType.AnsiString, dzialanie == null ? 1 : dzialanie.Length
				, priorytet == null ? (object)DBNull.Value : priorytet, DbType.Int16, priorytet == null ? 1 : 2
				, upr.Login, DbType.AnsiString, upr.Login.Length
				, _operator == null ? (object)DBNull.Value : _operator, DbType.AnsiString, _operator == null ? 1 : _operator.Length
				, sySlow == null ? (object)DBNull.Value : sySlow, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length
				, tabela == null ? (object)DBNull.Value : tabela, DbType.AnsiString, tabela == null ? 1 : tabela.Length
				, okres == null ? (object)DBNull.Value : okres, DbType.Int16, okres == null ? 1 : 2
				, dzialanie == null ? (object)DBNull.Value : dzialanie, DbType.AnsiString, dzialanie == null ? 1 : dzialanie.Length
				, lp == null ? (object)DBNull.Value : lp, DbType.Int16, lp == null ? 1 : 2
				);
            // Returns true whether or not any row matched the WHERE.
            return true;
        }

        /// <summary>
        /// Usuwa obiekt z Bazy Danych
        /// </summary>
        public bool Usun()
        {
            // The connection is opened before the transaction starts; both are closed further down
            // only when tr is true.
            baza.OtworzPolaczenie();
            // tr is the result of OtworzTransakcje. Commit or rollback and closing the connection
            // below happen only when it is true, so when it is false both stay open after this
            // method returns.
            bool tr = baza.OtworzTransakcje();
            // These two assignments change only the object in memory; Modyfikuj below writes
            // upr.Login and the server's GetDate() itself.
            oper = upr.Login;
            dataCzas = DateTime.Now;

            try
            {
                // Modyfikuj runs first, so the row is stamped with the current login and server
                // time inside the same transaction, just before the delete removes it by the same
                // six-column key.
                Modyfikuj();
      			baza.PolBezW("delete from XSlowOperator where Operator=@0 and SySlow=@1 and Tabela=@2 and Okres=@3 and Dzialanie=@4 and Lp=@5 "
				    , _operator == null ? (object)DBNull.Value : _operator, DbType.AnsiString, _operator == null ? 1 : _operator.Length
				    , sySlow == null ? (object)DBNull.Value : sySlow, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length
				    , tabela == null ? (object)DBNull.Value : tabela, DbType.AnsiString, tabela == null ? 1 : tabela.Length
				    , okres == null ? (object)DBNull.Value : okres, DbType.Int16, okres == null ? 1 : 2
				    , dzialanie == null ? (object)DBNull.Value : dzialanie, DbType.AnsiString, dzialanie == null ? 1 : dzialanie.Length
				    , lp == null ? (object)DBNull.Value : lp, DbType.Int16, lp == null ? 1 : 2
				    );
                // Commits and closes only on the path where this call opened the transaction.
                if (tr)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception e)
            {
                // On any failure the transaction is rolled back, again only when tr is true, and
                // the exception is passed on to the caller.
                if (tr)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw e;
            }
            // Returns true once the delete has run; an error never produces false.
            return true;
        }
        
        /// <summary>
        /// Konwertuje DataRow do XSlowOperator
        /// </summary>
        public static XSlowOperator DataRow2XSlowOperator(DataRow dr)
        {
			// The outer catch returns null if even creating the object fails. Every field below
			// has its own try, so a missing column or an unparseable value leaves only that field
			// null while the rest are still filled.
			try
			{
				XSlowOperator stxslowoperator = new XSlowOperator();
				
				// Columns are looked up by name; IsNull throws when the column does not exist, and
				// the empty catch then leaves the field null. Strings are taken as their ToString
				// text.
				try { stxslowoperator._operator = dr.IsNull("Operator") ? null : dr["Operator"].ToString(); } catch { }
				try { stxslowoperator.sySlow = dr.IsNull("SySlow") ? null : dr["SySlow"].ToString(); } catch { }
				try { stxslowoperator.tabela = dr.IsNull("Tabela") ? null : dr["Tabela"].ToString(); } catch { }
				try { stxslowoperator.kod32 = dr.IsNull("Kod32") ? null : dr["Kod32"].ToString(); } catch { }
				// Numbers go through text and int.Parse: a stored Int16 such as 5 becomes "5" and
				// then 5, and text that is not a whole number leaves the field null.
				try { stxslowoperator.okres = dr.IsNull("Okres") ? (int?)null : int.Parse(dr["Okres"].ToString()); } catch { }
				try { stxslowoperator.lp = dr.IsNull("Lp") ? (int?)null : int.Parse(dr["Lp"].ToString()); } catch { }
				try { stxslowoperator.zakresOd32 = dr.IsNull("ZakresOd32") ? null : dr["ZakresOd32"].ToString(); } catch { }
				try { stxslowoperator.zakresDo32 = dr.IsNull("ZakresDo32") ? null : dr["ZakresDo32"].ToString(); } catch { }
			    // bool.Parse accepts only the text True or False in any case, which is what a
			    // Boolean cell prints; a column holding 1 or 0 as a number would leave the field
			    // null.
			    try { stxslowoperator.kodToMaska = dr.IsNull("KodToMaska") ? (bool?)null : bool.Parse(dr["KodToMaska"].ToString()); } catch { }
				try { stxslowoperator.dozwolone = dr.IsNull("Dozwolone") ? (bool?)null : bool.Parse(dr["Dozwolone"].ToString()); } catch { }
				// DateTime values round-trip through the current culture's default ToString text
				// and DateTime.Parse, which keeps the date and time to the second but drops
				// fractions of a second.
				try { stxslowoperator.dataWaznosciOd = dr.IsNull("DataWaznosciOd") ? (DateTime?)null : DateTime.Parse(dr["DataWaznosciOd"].ToString()); } catch { }
				try { stxslowoperator.dataWaznosciDo = dr.IsNull("DataWaznosciDo") ? (DateTime?)null : DateTime.Parse(dr["DataWaznosciDo"].ToString()); } catch { }
				try { stxslowoperator.dzialanie = dr.IsNull("Dzialanie") ? null : dr["Dzialanie"].ToString(); } catch { }
				try { stxslowoperator.priorytet = dr.IsNull("Priorytet") ? (int?)null : int.Parse(dr["Priorytet"].ToString()); } catch { }
				try { stxslowoperator.oper = dr.IsNull("Oper") ? null : dr["Oper"].ToString(); } catch { }
				try { stxslowoperator.dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : DateTime.Parse(dr["DataCzas"].ToString()); } catch { }

				// An object is returned even if every field failed to read; it then holds only
				// nulls.
				return stxslowoperator;
			}
			catch
			{
				return null;
			}
        }
        
        /// <summary>
        /// Szuka pozycji w DataTable
        /// </summary>
        public static int SzukajPozWDT(XSlowOperator x, DataTable dt)
        {
            // A null object is reported as not found (-1) without touching the table.
            if (x == null)
				return -1;

            int i = 0;

            // Linear scan from row 0; the first matching row ends the loop, so with duplicate keys
            // the lowest index wins.
            while (i < dt.Rows.Count)
            {
                // Each key cell is compared as text with the matching field's ToString. A null
                // okres or lp prints as empty text, which matches a DBNull cell because that also
                // prints empty. The string fields _operator, sySlow, tabela and dzialanie must be
                // non-null, since ToString is called on them.
                if (dt.Rows[i]["Operator"].ToString() == x._operator.ToString() 
                    && dt.Rows[i]["SySlow"].ToString()==x.sySlow.ToString() 
					&& dt.Rows[i]["Tabela"].ToString()==x.tabela.ToString() 
					&& dt.Rows[i]["Okres"].ToString()==x.okres.ToString() 
					&& dt.Rows[i]["Dzialanie"].ToString()==x.dzialanie.ToString() 
					&& dt.Rows[i]["Lp"].ToString()==x.lp.ToString() 
					)
                    break;

                i++;
            }

            // Reaching the row count means no row matched, and an empty table returns -1 at once;
            // for example, three rows with a match at index 1 return 1.
            if (i == dt.Rows.Count)
                return -1;
            else
                return i;
        }

        /// <summary>
        /// Szuka pozycji w DataTable
        /// </summary>
        public static XSlowOperator SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            // Any failure, such as a column name the table does not have, makes the method return
            // null instead of throwing.
            try
            {
                int i = 0;

                while (i < dt.Rows.Count)
                {
                    // Compares the cell's text with wartKolumny exactly and case-sensitively; a
                    // DBNull cell matches only an empty string, and a null wartKolumny matches no
                    // cell.
                    if (dt.Rows[i][nazwaKolumny].ToString() == wartKolumny)
                        break;

                    i++;
                }

                // Only the first matching row is converted; no match yields null.
                if (i == dt.Rows.Count)
                    return null;
                else
                    return DataRow2XSlowOperator(dt.Rows[i]);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null for any klucz, so lookups through IKlasaDziedzinowa find no object of this
        /// class.
        /// </summary>
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            return null;
        }

        /// <summary>
        /// Reports every key as invalid by returning false.
        /// </summary>
        public bool I_SprawdzPoprawnosc(string klucz)
        {
            return false;
        }

        /// <summary>
        /// Gives an empty description for any key.
        /// </summary>
        public string I_PobierzOpis(string klucz)
        {
            return "";
        }

        /// <summary>
        /// Gives an empty key.
        /// </summary>
        public string I_DajKlucz()
        {
            return "";
        }

        //
        // metody dostepowe do uprawnien
        //
        /// <summary>
        /// Daje tabele z operatorami i uprawnieniami, okreslonymi przyslugujace im operacje oraz uprawnienia dodatkowe,
        /// ktore sa poza podstawowymi slowkami
        /// </summary>
        public static DataSet DajOperatorowZOgraniczeniami(DataSet ds, string tabela, string sySlow, int okresO, params string[] ograniczeniaDodatkowe)
        {
            // The query yields one row per operator for the table and dictionary. Each CASE column
            // is 1 when that operator has at least one row with that action (Dopisz, Zmien, Usun,
            // Edycja, Wybor) for the same table and dictionary, and 0 otherwise. The inner counts
            // do not filter by period, so an action recorded for any period sets the flag once the
            // operator appears among the outer, period-filtered rows.
            StringBuilder sql = new StringBuilder(@"SELECT operator, 
                        CASE WHEN (SELECT COUNT(*) FROM XSlowOperator _inner WHERE _inner.tabela = _outer.tabela AND _inner.sySlow = _outer.sySlow AND _inner.operator = _outer.operator AND _inner.dzialanie = 'Dopisz') > 0 THEN 1 ELSE 0 END AS dopisz,
                        CASE WHEN (SELECT COUNT(*) FROM XSlowOperator _inner WHERE _inner.tabela = _outer.tabela AND _inner.sySlow = _outer.sySlow AND _inner.operator = _outer.operator AND _inner.dzialanie = 'Zmien') > 0 THEN 1 ELSE 0 END AS zmien,
                        CASE WHEN (SELECT COUNT(*) FROM XSlowOperator _inner WHERE _inner.tabela = _outer.tabela AND _inner.sySlow = _outer.sySlow AND _inner.operator = _outer.operator AND _inner.dzialanie = 'Usun') > 0 THEN 1 ELSE 0 END AS usun,
                        CASE WHEN (SELECT COUNT(*) FROM XSlowOperator _inner WHERE _inner.tabela = _outer.tabela AND _inner.sySlow = _outer.sySlow AND _inner.operator = _outer.operator AND _inner.dzialanie = 'Edycja') > 0 THEN 1 ELSE 0 END AS edycja,
                        CASE WHEN (SELECT COUNT(*) FROM XSlowOperator _inner WHERE _inner.tabela = _outer.tabela AND _inner.sySlow = _outer.sySlow AND _inner.operator = _outer.operator AND _inner.dzialanie = 'Wybor') > 0 THEN 1 ELSE 0 END AS wybor");

            // The fixed parameters take @0 to @3: okresO selects the period row, tabela and sySlow
            // filter the rows, and okresO appears again for the okres test. tabela and sySlow must
            // be non-null because their Length is read.
            List<object> parametry = new List<object> { okresO, DbType.Int16, 2, tabela, DbType.AnsiString, tabela.Length, sySlow, DbType.AnsiString, sySlow.Length, okresO, DbType.Int16, 2 };
            // Extra actions are numbered after the four fixed parameters, so the first extra is
            // @4.
            int nrParametru = 4;

            // Each extra action adds one flag column and one parameter triple; with extras
            // Raport-A and Raport-B they become @4 and @5, with columns named [Raport-A] and
            // [Raport-B]. An empty params array leaves only the five fixed flags.
            foreach (string dodatkowe in ograniczeniaDodatkowe) {
                // The action value goes in as a parameter, while the column alias is written into
                // the SQL text inside brackets with any ] doubled, so a name like a]b becomes
                // [a]]b].
                sql.Append(", CASE WHEN (SELECT COUNT(*) FROM XSlowOperator _inner WHERE _inner.tabela = _outer.tabela AND _inner.sySlow = _outer.sySlow AND _inner.operator = _outer.operator AND _inner.dzialanie = @").Append(nrParametru).Append(") > 0 THEN 1 ELSE 0 END AS [").Append(dodatkowe.Replace("]", "]]")).Append("]");
                parametry.Add(dodatkowe);
                parametry.Add(DbType.AnsiString);
                parametry.Add(dodatkowe.Length);
                nrParametru++;
            }

            // The comma join with XOkresy is limited to one period by XO.okresO = @0 in the WHERE,
            // which gives the outer rows access to that period's DataOd and DataDo.
            sql.Append(" FROM XSlowOperator _outer, XOkresy XO");
            // A row qualifies when its okres equals the requested period, or when okres is 0 and
            // its validity years overlap the period's years. A missing DataWaznosciOd, or one
            // whose year is no later than the year of DataDo, passes; likewise a missing
            // DataWaznosciDo, or one whose year is no earlier than the year of DataOd. Only years
            // are compared, so a restriction ending before DataOd but in the same year still
            // counts.
            sql.Append(" WHERE XO.okresO = @0 AND tabela = @1 AND sySlow = @2 AND (okres = @3 OR (okres=0 AND (DataWaznosciOd IS NULL OR YEAR(DataWaznosciOd) <= YEAR(XO.DataDo)) AND (DataWaznosciDo IS NULL OR YEAR(DataWaznosciDo) >= YEAR(XO.DataOd))))");
            // Grouping by table, dictionary and operator collapses the restriction rows to one per
            // operator, which the correlated flag columns then describe.
            sql.Append(" GROUP BY tabela, sySlow, operator");
            // The result is filled into a table named XSlowOperatorUpr; no primary key is set on
            // it.
            baza.PolDajDS_DA(sql.ToString(), "XSlowOperatorUpr", ds, parametry.ToArray());

			return ds;
        }

        /// <summary>
        /// Daje tabele XSlowOperator wszystkie dzialania dla danego operatora
        /// </summary>
        public static DataSet DajOgraniczeniaOperatora(DataSet ds, string tabela, string sySlow, string oper, int okresO)
        {
            // Returns every restriction row of one operator for the table and dictionary in the
            // requested period, using the same okres-or-overlapping-year test as
            // DajOperatorowZOgraniczeniami. Parameters @0 and @4 both carry okresO. Rows are
            // ordered by action and then by ascending priority, and oper, tabela and sySlow must
            // be non-null because their Length is read.
            baza.PolDajDS_DA(@"SELECT XSO.operator, XSO.sySlow, XSO.tabela, XSO.kod32, XSO.okres, XSO.lp, XSO.zakresOd32, XSO.zakresDo32, XSO.kodToMaska, XSO.dozwolone, XSO.dataWaznosciOd, XSO.dataWaznosciDo, XSO.dzialanie, XSO.priorytet, XSO.oper, XSO.dataCzas 
                                FROM XSlowOperator XSO, XOkresy XO
                                WHERE XO.okresO = @0 AND tabela = @1 AND sySlow = @2 AND operator=@3 AND (okres = @4 OR (okres=0 AND (DataWaznosciOd IS NULL OR YEAR(DataWaznosciOd) <= YEAR(XO.DataDo)) AND (DataWaznosciDo IS NULL OR YEAR(DataWaznosciDo) >= YEAR(XO.DataOd))))
                                ORDER BY tabela, sySlow, operator, dzialanie, priorytet"
                    , "XSlowOperator", ds, new object[] { okresO, DbType.Int16, 2, tabela, DbType.AnsiString, tabela.Length, sySlow, DbType.AnsiString, sySlow.Length, oper, DbType.AnsiString, oper.Length, okresO, DbType.Int16, 2 });

            // Sets the same six-column key as DajWszystko, with the same exception on duplicate or
            // null key values.
            ds.Tables["XSlowOperator"].PrimaryKey = new DataColumn[] { ds.Tables["XSlowOperator"].Columns["Operator"], ds.Tables["XSlowOperator"].Columns["SySlow"], ds.Tables["XSlowOperator"].Columns["Tabela"], 
                ds.Tables["XSlowOperator"].Columns["Okres"], ds.Tables["XSlowOperator"].Columns["Dzialanie"], ds.Tables["XSlowOperator"].Columns["Lp"] };

            return ds;
        }

		/// <summary>
		/// Daje tabele XSlowOperator wszystkie ograniczenia operatora dla danego dzialania, posortowane wg priorytetow
		/// </summary>
		public static DataSet DajOgraniczeniaOperatoraDlaDzialania(DataSet ds, string tabela, string sySlow, string oper, int okresO, string dzialanie)
		{
			// Parameters @0 to @4 are tabela, sySlow, oper, dzialanie and okresO, in array order.
			// Unlike the year test elsewhere, rows with okres 0 or the requested period qualify
			// without comparing years; instead the server's current time must lie between
			// DataWaznosciOd and DataWaznosciDo inclusive, with missing bounds replaced by
			// far-past and far-future datetime values. The join on XO.OkresO = @4 adds no columns,
			// but if no period row has that number the result is empty. Rows come in ascending
			// priorytet, so the highest priority is last.
			baza.PolDajDS_DA(@"SELECT XSO.operator, XSO.sySlow, XSO.tabela, XSO.kod32, XSO.okres, XSO.lp, XSO.zakresOd32, XSO.zakresDo32, XSO.kodToMaska, XSO.dozwolone, XSO.dataWaznosciOd, XSO.dataWaznosciDo, XSO.dzialanie, XSO.priorytet, XSO.oper, XSO.dataCzas
                                FROM XSlowOperator XSO
	                                JOIN XOkresy XO ON XO.OkresO = @4
                                WHERE tabela = @0 AND 
	                                  sySlow = @1 AND 
                                      operator=@2 AND 
                                      dzialanie=@3 AND 
	                                  (okres = 0 OR okres = @4) AND
	                                  GETDATE() BETWEEN COALESCE(DataWaznosciOd, CONVERT(datetime, '1753-01-01', 120)) AND COALESCE(DataWaznosciDo, CONVERT(datetime, '9999-01-01', 120))
                                ORDER BY priorytet"
					, "XSlowOperator", ds, new object[] { tabela, DbType.AnsiString, tabela.Length, sySlow, DbType.AnsiString, sySlow.Length, oper, DbType.AnsiString, oper.Length, dzialanie, DbType.AnsiString, dzialanie.Length, okresO, DbType.Int16, 2 });

			// Same six-column key as the other readers, so Rows.Find works on this result too.
			ds.Tables["XSlowOperator"].PrimaryKey = new DataColumn[] { ds.Tables["XSlowOperator"].Columns["Operator"], ds.Tables["XSlowOperator"].Columns["SySlow"], ds.Tables["XSlowOperator"].Columns["Tabela"],
				ds.Tables["XSlowOperator"].Columns["Okres"], ds.Tables["XSlowOperator"].Columns["Dzialanie"], ds.Tables["XSlowOperator"].Columns["Lp"] };

			return ds;
		}

        /// <summary>
        /// Daje tabele XSlowOperator wszystkie ograniczenia operatora dla danego dzialania, posortowane wg priorytetow, jezeli wybrano mozliwosc sprawdzenia waznosci)
		/// </summary>
		public static DataSet DajOgraniczeniaOperatoraDlaDzialania(DataSet ds, string tabela, string sySlow, string oper, int okresO, string dzialanie, DateTime dataSprawdzenia)
		{
			// Same query as the overload above, except that @5, the given dataSprawdzenia,
			// replaces the server's current time, so validity can be checked for any chosen
			// moment. A check time equal to either bound still counts, because BETWEEN is
			// inclusive.
			baza.PolDajDS_DA(@"SELECT XSO.operator, XSO.sySlow, XSO.tabela, XSO.kod32, XSO.okres, XSO.lp, XSO.zakresOd32, XSO.zakresDo32, XSO.kodToMaska, XSO.dozwolone, XSO.dataWaznosciOd, XSO.dataWaznosciDo, XSO.dzialanie, XSO.priorytet, XSO.oper, XSO.dataCzas
                                FROM XSlowOperator XSO
	                                JOIN XOkresy XO ON XO.OkresO = @4
                                WHERE tabela = @0 AND 
	                                  sySlow = @1 AND 
                                      operator=@2 AND 
                                      dzialanie=@3 AND 
	                                  (okres = 0 OR okres = @4) AND
                                      @5 BETWEEN COALESCE(DataWaznosciOd, CONVERT(datetime, '1753-01-01', 120)) AND COALESCE(DataWaznosciDo, CONVERT(datetime, '9999-01-01', 120))
                                ORDER BY priorytet"
					, "XSlowOperator", ds, new object[] { tabela, DbType.AnsiString, tabela.Length, sySlow, DbType.AnsiString, sySlow.Length, oper, DbType.AnsiString, oper.Length, dzialanie, DbType.AnsiString, dzialanie.Length, okresO, DbType.Int16, 2, dataSprawdzenia, DbType.DateTime, 4 });

			ds.Tables["XSlowOperator"].PrimaryKey = new DataColumn[] { ds.Tables["XSlowOperator"].Columns["Operator"], ds.Tables["XSlowOperator"].Columns["SySlow"], ds.Tables["XSlowOperator"].Columns["Tabela"],
				ds.Tables["XSlowOperator"].Columns["Okres"], ds.Tables["XSlowOperator"].Columns["Dzialanie"], ds.Tables["XSlowOperator"].Columns["Lp"] };

			return ds;
		}

        /// <summary>
        /// Daje wartosc LP dla operatora (max(LP)+1)
        /// </summary>
        public static int DajKolejnyNumerLP(string tabela, string sySlow, string oper, string dzialanie)
        {
            // val starts at 0, so the method still returns 1 when the read below fails.
            int val = 0;
            try
            {
                // Takes the highest Lp among rows with the same table, dictionary, operator and
                // action, across all periods; the empty catch keeps val at 0 whenever the call
                // throws.
                val = baza.PolDajInt("Select max(LP) from XSlowOperator where tabela=@0 and sySlow=@1 and Operator=@2 and dzialanie=@3"
                        , tabela, DbType.AnsiString, tabela.Length, sySlow, DbType.AnsiString, sySlow.Length, oper, DbType.AnsiString, oper.Length, dzialanie, DbType.AnsiString, dzialanie.Length);
            }
            catch { }
            // The next number is one more than the maximum; for example, existing Lp values 1, 2
            // and 4 give 5, and gaps are not reused.
            return val + 1;
        }

        /// <summary>
        /// Usuwa ogranicznia dla operatorow z tabel innych niz slowniki i dokumenty,
        /// ze wzgledow technicznych lista tabel i slownikow, ktore sa uzywane okreslona jest na sztywno
        /// </summary>
        internal static void UsunNiedzialajaceOgraniczenia()
        {
            // Deletes restrictions whose dictionary code starts with one of the six listed letters
            // and whose table and dictionary pair does not appear in XNagObEw; rows whose code
            // starts with any other character are never touched. The pair is compared as one
            // string, Tabela, four bars and SySlow, so a single NOT IN tests both columns
            // together. If any concatenated value from XNagObEw is NULL, standard SQL makes NOT IN
            // true for no row, and nothing is deleted.
            string sql = @"DELETE FROM XSlowOperator
                            WHERE LEFT(SySlow, 1) IN ('X', 'O', 'S', 'K', 'R', 'I') 
	                        AND Tabela + '||||' + SySlow NOT IN (SELECT Tabela + '||||' + SySlow FROM XNagObEw)";
            // Runs without parameters and without a transaction of its own.
            baza.PolBezW(sql);
        }

        /// <summary>
        /// Same pattern as DajKolejnyNumerLP but on priorytet: the result is one above the current
        /// highest priority for that operator, table, dictionary and action across all periods, or
        /// 1 when the read throws.
        /// </summary>
        internal static int DajKolejnyPriorytet(string tabela, string sySlow, string oper, string dzialanie)
        {
            int val = 0;
            try
            {
                val = baza.PolDajInt("Select max(priorytet) from XSlowOperator where tabela=@0 and sySlow=@1 and operator=@2 and dzialanie=@3"
                        , tabela, DbType.AnsiString, tabela.Length, sySlow, DbType.AnsiString, sySlow.Length, oper, DbType.AnsiString, oper.Length, dzialanie, DbType.AnsiString, dzialanie.Length);
            }
            catch { }
            // For example, priorities 1 to 3 give 4, placing a new restriction after all existing
            // ones in ascending order.
            return val + 1;
        }

        /// <summary>
        /// Lowers by one every priority above priorytetGraniczny for the same operator, table,
        /// dictionary and action, across all periods. For example, priorities 1, 3 and 4 with
        /// boundary 2 become 1, 2 and 3, closing the gap a removed priority 2 would leave. Rows at
        /// or below the boundary keep their priority.
        /// </summary>
        internal static void DekrementujPriorytety(string tabela, string sySlow, string oper, string dzialanie, int priorytetGraniczny)
        {
            baza.PolBezW(@"UPDATE XSlowOperator SET priorytet = priorytet - 1 WHERE tabela=@0 AND sySlow=@1 AND operator=@2 AND dzialanie=@3 AND priorytet > @4"
                        , tabela, DbType.AnsiString, tabela.Length, sySlow, DbType.AnsiString, sySlow.Length, oper, DbType.AnsiString, oper.Length, dzialanie, DbType.AnsiString,
						dzialanie.Length, priorytetGraniczny, DbType.Int16, 2);
        }

        /// <summary>
        /// Removes all restrictions of one operator for a table and dictionary in a period inside
        /// one transaction, using the same okres-or-overlapping-year rule as
        /// DajOperatorowZOgraniczeniami.
        /// </summary>
        public static void UsunOgraniczeniaOperatora(string tabela, string sySlow, string oper, int okresO)
        {
            baza.OtworzPolaczenie();
            // As in Usun, commit or rollback and closing the connection happen only when this
            // call's OtworzTransakcje returned true.
            bool transakcja = baza.OtworzTransakcje();
            try
            {
                // First writes the current login into oper on exactly the rows the delete below
                // will remove; DataCzas is left unchanged. The UPDATE has no join, so the period's
                // DataOd and DataDo come from scalar subqueries on XOkresy, all reusing @4 for
                // okresO.
                baza.PolBezW(@"UPDATE XSlowOperator
                           SET oper = @0
                           WHERE tabela = @1 AND sySlow = @2 AND operator=@3 AND (okres = @4 OR (okres=0 AND (DataWaznosciOd IS NULL OR YEAR(DataWaznosciOd) <= (SELECT YEAR(XO.DataDo) FROM XOkresy XO WHERE XO.okresO = @4)) AND (DataWaznosciDo IS NULL OR YEAR(DataWaznosciDo) >= (SELECT YEAR(XO.DataOd) FROM XOkresy XO WHERE XO.okresO = @4))))",
                               upr.Login, DbType.AnsiString, upr.Login.Length, tabela, DbType.AnsiString, tabela.Length, sySlow, DbType.AnsiString, sySlow.Length, oper, DbType.AnsiString, oper.Length, okresO, DbType.Int16, 2);
                // Deletes the same set of rows with the parameters renumbered from @0, because the
                // login parameter is not needed here; @3 now carries okresO in every place.
                baza.PolBezW(@"DELETE FROM XSlowOperator
                           WHERE tabela = @0 AND sySlow = @1 AND operator=@2 AND (okres = @3 OR (okres=0 AND (DataWaznosciOd IS NULL OR YEAR(DataWaznosciOd) <= (SELECT YEAR(XO.DataDo) FROM XOkresy XO WHERE XO.okresO=@3)) AND (DataWaznosciDo IS NULL OR YEAR(DataWaznosciDo) >= (SELECT YEAR(XO.DataOd) FROM XOkresy XO WHERE XO.okresO=@3))))"
                               , tabela, DbType.AnsiString, tabela.Length, sySlow, DbType.AnsiString, sySlow.Length, oper, DbType.AnsiString, oper.Length, okresO, DbType.Int16, 2);

                if (transakcja)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch
            {
                // Rolls back only when this call began the transaction; throw without an argument
                // passes the original exception on with its stack trace.
                if (transakcja)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw;
            }
        }

        /// <summary>
        /// Finds a restriction by operator, dictionary, table, action and exact priority, ignoring
        /// period and Lp; with several matches, which one comes first is up to the database, since
        /// the query has no ORDER BY. priorytet is a plain int, so unlike the other key parts it is
        /// never sent as DBNull.
        /// </summary>
        public static XSlowOperator DajObiektPriorytet(string _operator, string sySlow, string tabela, string dzialanie, int priorytet)
        {
            DataTable dt = baza.PolDajDT_DA("select operator, sySlow, tabela, kod32, okres, lp, zakresOd32, zakresDo32, kodToMaska, dozwolone, dataWaznosciOd, dataWaznosciDo, dzialanie, priorytet, oper, dataCzas from XSlowOperator where Operator=@0 AND SySlow=@1 AND Tabela=@2 AND Dzialanie=@3 AND Priorytet=@4"
                , _operator == null ? (object)DBNull.Value : _operator, DbType.AnsiString, _operator == null ? 1 : _operator.Length
                , sySlow == null ? (object)DBNull.Value : sySlow, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length
                , tabela == null ? (object)DBNull.Value : tabela, DbType.AnsiString, tabela == null ? 1 : tabela.Length
                , dzialanie == null ? (object)DBNull.Value : dzialanie, DbType.AnsiString, dzialanie == null ? 1 : dzialanie.Length
                , priorytet, DbType.Int16, 2
                );

            XSlowOperator stxslowoperator = null;
            // No matching row leaves the method returning null.
            if (dt.Rows.Count > 0)
                stxslowoperator = DataRow2XSlowOperator(dt.Rows[0]);
            return stxslowoperator;
        }

        /// <summary>
        /// Zwraca obiekt opisujacy pobranie danych z tabeli o okreslonym slowniku (sySlow)
        /// </summary>
		public static XSlowOperator DajObiektPobranie(string sySlow, string tabela)
		{
			// Filters only by dictionary and table, so rows of any operator, action and period
			// match, and the first one the database returns is converted; no row gives null.
			DataTable dt = baza.PolDajDT_DA("select operator, sySlow, tabela, kod32, okres, lp, zakresOd32, zakresDo32, kodToMaska, dozwolone, dataWaznosciOd, dataWaznosciDo, dzialanie, priorytet, oper, dataCzas from XSlowOperator where SySlow=@0 AND Tabela=@1"
				, sySlow == null ? (object)DBNull.Value : sySlow, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length
				, tabela == null ? (object)DBNull.Value : tabela, DbType.AnsiString, tabela == null ? 1 : tabela.Length);

			XSlowOperator stxslowoperator = null;
			if (dt.Rows.Count > 0)
				stxslowoperator = DataRow2XSlowOperator(dt.Rows[0]);
			return stxslowoperator;
		}
	}
}
