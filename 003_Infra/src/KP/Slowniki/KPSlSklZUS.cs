/*
 * Maps rows of the KPSlSklZUS table to objects and back. Static methods query by the four-column
 * key (kodUbZUS, statusUb, typSkladki, dataZmiany) or by part of it, and instance methods Dopisz,
 * Modyfikuj and Usun write the current field values. Every query goes through the shared DostepBd
 * set by SetBaza, and writes stamp the login from the Uprawnienia set by SetUprawnienia, so both
 * setters must run before any other member is used. Rows read back become objects through
 * DataRow2KPSlSklZUS. Several lookups pick the newest row whose dataZmiany is not after a given
 * date, and DajDowolnyObiekt and DajTabele add merging or per-type filtering on top of that.
 */
using Infra;
using Infra.Bazy;
using Infra.Formy;
using Infra.Standardy;
using System;
using System.Data;
using System.Linq;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// One instance holds one row of KPSlSklZUS, and the static members run the queries that create
    /// or check such rows.
    /// </summary>
    [InitDb]
    [InitUpr]
    public class KPSlSklZUS : IKlasaDziedzinowa    /* Składki na ubezpieczenia społeczne - dla tabeli KPSlSklZUS */

    { 
        /// <summary>
        /// Shared by every instance and static method; it stays null until SetBaza runs, so any
        /// query made before that throws a NullReferenceException.
        /// </summary>
        private static DostepBd baza;
	    /// <summary>
	    /// Its Login is written into the Oper column by Dopisz and Modyfikuj and copied into oper
	    /// by Usun, so it must be set through SetUprawnienia before any write.
	    /// </summary>
	    private static Infra.Bezpieczenstwo.Uprawnienia upr;

	    public static void SetBaza(DostepBd baza1)
	    {
		    baza = baza1;
	    }
	
	    public static void SetUprawnienia(Infra.Bezpieczenstwo.Uprawnienia upr1)
	    {
		    upr = upr1;
	    }

        /* właściwości */
        public String kodUbZUS = null;	        // [nvarchar](4) NOT NULL
	    /// <summary>
	    /// Together with kodUbZUS, typSkladki and dataZmiany this forms the four-column key matched
	    /// by DajObiekt, CzyIstnieje, Modyfikuj and Usun, and set as the primary key by
	    /// DajWszystko.
	    /// </summary>
	    public Char ? statusUb = null;	        // [nchar](1) NOT NULL
	    public String typSkladki = null;	    // [nvarchar](5) NOT NULL
	    public DateTime? dataZmiany = null;	    // [smalldatetime] NOT NULL
	    public Char? obowPlatnik = null;	    // [nchar](1) NULL
	    public Char? obowUbezp = null;	        // [nchar](1) NULL
	    /// <summary>
	    /// Dopisz and Modyfikuj never send this field or dataCzas: Oper gets upr.Login and DataCzas
	    /// the server's GetDate(), so both fields match the database only after a reload.
	    /// </summary>
	    public String oper = null;	            // [nvarchar](20) NULL
	    public DateTime ? dataCzas = null;	    // [smalldatetime] NULL
	
        /* konstruktory */
        public KPSlSklZUS(String kodUbZUS, Char? statusUb, String typSkladki, DateTime? dataZmiany, Char? obowPlatnik, Char? obowUbezp, String oper, DateTime? dataCzas)
        {
            // Values are copied without checks; the write methods turn null fields into
            // DBNull.Value.
            this.kodUbZUS = kodUbZUS;
            this.statusUb = statusUb;
            this.typSkladki = typSkladki;
            this.dataZmiany = dataZmiany;
            this.obowPlatnik = obowPlatnik;
            this.obowUbezp = obowUbezp;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>
        /// Leaves every field null; DataRow2KPSlSklZUS uses it and fills the fields one at a time.
        /// </summary>
        public KPSlSklZUS()
        {
        }

        /* metody statyczne */

        // wyszukanie obiektu na podstawie podanego klucza
        public static KPSlSklZUS DajObiekt(String kodUbZUS, Char? statusUb, String typSkladki, DateTime? dataZmiany)
        {
            // Each SQL parameter is passed as value, DbType and size: a null becomes DBNull.Value
            // with size 1, strings use their length, chars size 1 and dates 4, e.g. kodUbZUS
            // "ABCD" goes as AnsiString of size 4. SQL equality with NULL is never true, so a null
            // key part returns no rows.
            DataTable dt = baza.PolDajDT_DA("select kodUbZUS, statusUb, typSkladki, dataZmiany, obowPlatnik, obowUbezp, oper, dataCzas from KPSlSklZUS where KodUbZUS=@0 AND StatusUb=@1 AND TypSkladki=@2 AND DataZmiany=@3", 
                kodUbZUS == null ? (object)DBNull.Value : kodUbZUS, DbType.AnsiString, kodUbZUS==null ?  1 : kodUbZUS.Length,
                !statusUb.HasValue ? (object)DBNull.Value : statusUb, DbType.StringFixedLength, !statusUb.HasValue ?  1 : 1,
                typSkladki == null ? (object)DBNull.Value : typSkladki, DbType.AnsiString, typSkladki==null ?  1 : typSkladki.Length,
                !dataZmiany.HasValue ? (object)DBNull.Value : dataZmiany, DbType.DateTime, !dataZmiany.HasValue ?  1 : 4
             );
            KPSlSklZUS x = null;
            // Only the first row is converted, since the four-column key is matched in full.
            if (dt.Rows.Count > 0)
                x = DataRow2KPSlSklZUS(dt.Rows[0]);
            return x;
        } 

        // określenie czy wiersz o podanym kluczu istnieje
        public static bool CzyIstnieje(String kodUbZUS, Char? statusUb, String typSkladki, DateTime? dataZmiany)
        {
		    int licznik = 0;
		    // Counts matching rows instead of loading them; any count above zero gives true.
		    licznik = baza.PolDajInt("select count(*) from KPSlSklZUS where KodUbZUS=@0 AND StatusUb=@1 AND TypSkladki=@2 AND DataZmiany=@3", 
                kodUbZUS == null ? (object)DBNull.Value : kodUbZUS, DbType.AnsiString, kodUbZUS==null ?  1 : kodUbZUS.Length,
                !statusUb.HasValue ? (object)DBNull.Value : statusUb, DbType.StringFixedLength, !statusUb.HasValue ?  1 : 1,
                typSkladki == null ? (object)DBNull.Value : typSkladki, DbType.AnsiString, typSkladki==null ?  1 : typSkladki.Length,
                !dataZmiany.HasValue ? (object)DBNull.Value : dataZmiany, DbType.DateTime, !dataZmiany.HasValue ?  1 : 4
            );
		    return (licznik > 0);
		    }

        // dopisanie obiektu do bazy
        public bool Dopisz()   // w razie potrzeby do rozbudowania
        {
            // Seven value triples fill @0 to @6; the last triple is upr.Login, so the oper field
            // is not used, and DataCzas comes from the server clock.
            baza.PolBezW("insert into KPSlSklZUS(KodUbZUS, StatusUb, TypSkladki, DataZmiany, ObowPlatnik, ObowUbezp, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, GetDate())",
                kodUbZUS == null ? (object)DBNull.Value : kodUbZUS, DbType.AnsiString, kodUbZUS==null ?  1 : kodUbZUS.Length,
                !statusUb.HasValue ? (object)DBNull.Value : statusUb, DbType.StringFixedLength, !statusUb.HasValue ?  1 : 1,
                typSkladki == null ? (object)DBNull.Value : typSkladki, DbType.AnsiString, typSkladki==null ?  1 : typSkladki.Length,
                !dataZmiany.HasValue ? (object)DBNull.Value : dataZmiany, DbType.DateTime, !dataZmiany.HasValue ?  1 : 4,
                !obowPlatnik.HasValue ? (object)DBNull.Value : obowPlatnik, DbType.StringFixedLength, !obowPlatnik.HasValue ?  1 : 1,
                !obowUbezp.HasValue ? (object)DBNull.Value : obowUbezp, DbType.StringFixedLength, !obowUbezp.HasValue ?  1 : 1,
                upr.Login, DbType.AnsiString, upr.Login.Length);
            
            // Always true, so callers cannot use the result to detect a failed insert.
            return true;
        }

        // modyfikacja istniejaego obiektu
        public bool Modyfikuj()   // w razie potrzeby do rozbudowania
        {
            // The set and where clauses take the same current key values (@0–@3 and @7–@10), so
            // the key columns are rewritten unchanged and a row cannot move to another key here.
            // Only ObowPlatnik, ObowUbezp, Oper and DataCzas actually change.
            baza.PolBezW("update KPSlSklZUS set KodUbZUS=@0, StatusUb=@1, TypSkladki=@2, DataZmiany=@3, ObowPlatnik=@4, ObowUbezp=@5, Oper=@6, DataCzas=GetDate() where KodUbZUS=@7 and StatusUb=@8 and TypSkladki=@9 and DataZmiany=@10",
                kodUbZUS == null ? (object)DBNull.Value : kodUbZUS, DbType.AnsiString, kodUbZUS==null ?  1 : kodUbZUS.Length,
                !statusUb.HasValue ? (object)DBNull.Value : statusUb, DbType.StringFixedLength, !statusUb.HasValue ?  1 : 1,
                typSkladki == null ? (object)DBNull.Value : typSkladki, DbType.AnsiString, typSkladki==null ?  1 : typSkladki.Length,
                !dataZmiany.HasValue ? (object)DBNull.Value : dataZmiany, DbType.DateTime, !dataZmiany.HasValue ?  1 : 4,
                !obowPlatnik.HasValue ? (object)DBNull.Value : obowPlatnik, DbType.StringFixedLength, !obowPlatnik.HasValue ?  1 : 1,
                !obowUbezp.HasValue ? (object)DBNull.Value : obowUbezp, DbType.StringFixedLength, !obowUbezp.HasValue ?  1 : 1,
                upr.Login, DbType.AnsiString, upr.Login.Length,
                kodUbZUS == null ? (object)DBNull.Value : kodUbZUS, DbType.AnsiString, kodUbZUS==null ?  1 : kodUbZUS.Length,
                !statusUb.HasValue ? (object)DBNull.Value : statusUb, DbType.StringFixedLength, !statusUb.HasValue ?  1 : 1,
                typSkladki == null ? (object)DBNull.Value : typSkladki, DbType.AnsiString, typSkladki==null ?  1 : typSkladki.Length,
                !dataZmiany.HasValue ? (object)DBNull.Value : dataZmiany, DbType.DateTime, !dataZmiany.HasValue ?  1 : 4
                );
	
            // Always true, whether or not a row matched the key.
            return true;
        }

        // usunięcie danych o obiekcie z bazy danych
        public bool Usun()   // w razie potrzeby do rozbudowania
        {
            // Opened before the two statements so the update and the delete below run in one
            // transaction.
            baza.OtworzPolaczenie();
            // The flag records whether this call opened the transaction. Only then does this
            // method commit or roll back and close the connection; otherwise both are left as they
            // are.
            bool transakcja = baza.OtworzTransakcje();
            // wypełnienie atrybutów klasy w celu przekazania informacji do logu w trakcie modyfikacji
            oper = upr.Login;
            dataCzas = DateTime.Now;
            try
            {
                // The update runs first so the row carries the current login and server time just
                // before removal. If either statement throws, the catch below handles both.
                Modyfikuj();
                baza.PolBezW("delete from KPSlSklZUS where KodUbZUS=@0 and StatusUb=@1 and TypSkladki=@2 and DataZmiany=@3 ",
                    kodUbZUS == null ? (object)DBNull.Value : kodUbZUS, DbType.AnsiString, kodUbZUS==null ?  1 : kodUbZUS.Length,
                    !statusUb.HasValue ? (object)DBNull.Value : statusUb, DbType.StringFixedLength, !statusUb.HasValue ?  1 : 1,
                    typSkladki == null ? (object)DBNull.Value : typSkladki, DbType.AnsiString, typSkladki==null ?  1 : typSkladki.Length,
                    !dataZmiany.HasValue ? (object)DBNull.Value : dataZmiany, DbType.DateTime, !dataZmiany.HasValue ?  1 : 4
                    );
                
                // Commits the update and delete together and releases the connection, only when
                // this call opened the transaction.
                if (transakcja) { baza.ZamknijTransakcje(true); baza.ZamknijPolaczenie(); }
            }
            catch (Exception wyjatek)
            {
                // Rolls back and closes only when this call opened the transaction, then rethrows
                // so the caller still sees the failure.
                if (transakcja) { baza.ZamknijTransakcje(false); baza.ZamknijPolaczenie(); }
                throw wyjatek;
            }
            return true;
        }

        /* metody prywatne */

        // pobranie obiektu z DataRow
        public static KPSlSklZUS DataRow2KPSlSklZUS(DataRow dr)
        {
            try
            {
                KPSlSklZUS x = new KPSlSklZUS();
                // Each column is read in its own try block, so a missing column or a bad value
                // leaves only that field null while the others still fill. Name lookup in a
                // DataTable is case-insensitive, so the lower-case names selected by the queries
                // still match these.
                try { x.kodUbZUS  = (dr["KodUbZUS"] == DBNull.Value ? null : (String)dr["KodUbZUS"].ToString()); } catch { }
                // Char fields keep the first character of the text; an empty string throws in the
                // indexer, the throw is swallowed and the field stays null.
                try { x.statusUb  = (dr["StatusUb"] == DBNull.Value ? (Char?)null : (Char?)dr["StatusUb"].ToString()[0]); } catch { }
                try { x.typSkladki  = (dr["TypSkladki"] == DBNull.Value ? null : (String)dr["TypSkladki"].ToString()); } catch { }
                // Dates round-trip through ToString and DateTime.Parse, both using the current
                // culture, so the time of day survives as far as the text format carries it.
                try { x.dataZmiany  = (dr["DataZmiany"] == DBNull.Value ? (DateTime?)null : DateTime.Parse(dr["DataZmiany"].ToString())); } catch { }
                try { x.obowPlatnik  = (dr["ObowPlatnik"] == DBNull.Value ? (Char?)null : (Char?)dr["ObowPlatnik"].ToString()[0]); } catch { }
                try { x.obowUbezp  = (dr["ObowUbezp"] == DBNull.Value ? (Char?)null : (Char?)dr["ObowUbezp"].ToString()[0]); } catch { }
                try { x.oper  = (dr["Oper"] == DBNull.Value ? null : (String)dr["Oper"].ToString()); } catch { }
                try { x.dataCzas  = (dr["DataCzas"] == DBNull.Value ? (DateTime?)null : DateTime.Parse(dr["DataCzas"].ToString())); } catch { }
                return x;
            }
            catch
            {
                // Reached only if something outside the per-field blocks throws.
                return null; 
            }
        }

        // znalezienie pozycji obiektu w podanej tablicy
        public static int SzukajPozWDT(KPSlSklZUS x, DataTable dt)
        {
            // A null x gives -1 without reading dt.
            if (x != null)
            {
                int i = 0;
                // Linear scan that stops at the first row whose four key columns equal x's as
                // text. Dates compare as their current-culture strings from both the DataRow and
                // the DateTime?, and a Char? prints as its single character.
                while (i < dt.Rows.Count && (
                       dt.Rows[i]["KodUbZUS"].ToString() != x.kodUbZUS.ToString()
                    || dt.Rows[i]["StatusUb"].ToString() != x.statusUb.ToString()
                    || dt.Rows[i]["TypSkladki"].ToString() != x.typSkladki.ToString()
                    || dt.Rows[i]["DataZmiany"].ToString() != x.dataZmiany.ToString())) { i++; }
                // i equals Rows.Count only when no row matched, e.g. three rows without a match
                // end with i = 3 and give -1.
                return (i == dt.Rows.Count ? -1 : i);
            }
            else return -1;
        }

        // znalezienie pozycji obiektu w podanej tablicy na podstawie przekazanej i porównanej zawartości kolumny
        public static KPSlSklZUS SzukajPozWDTPoKolumnie(String nazwaKolumny, String wartKolumny, DataTable dt)
        {
            try
            {
                int i = 0;
                // Exact text comparison of the named column with wartKolumny, and the first match
                // wins; an unknown column name throws, and the catch turns that into null.
                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny) { i++; }
                if (i == dt.Rows.Count) return null; else return DataRow2KPSlSklZUS(dt.Rows[i]);
            }
            catch
            {
                return null; 
            }
        }

        // pobranie obiektu na podstawie klucza w postaci stringa - do formatek
        public IKlasaDziedzinowa I_PobierzObiekt(String klucz)
        {
            // brak potrzeby implementacji - stosowane w formatkach z jednym kluczem obiektowym
            return null;
        }

        // sprawdzenie poprawności podanego klucza - do formatek
        public bool I_SprawdzPoprawnosc(String klucz)
        {
            // brak potrzeby implementacji - stosowane w formatkach z jednym kluczem obiektowym
            return false;
        }

        // pobranie zestawu informacji opisowych na temat obiektu - do formatek
        public String I_PobierzOpis(String klucz)
        {
            // brak potrzeby implementacji - stosowane w formatkach z jednym kluczem obiektowym
            return "";
        }

        // pobranie klucza na podstawie obiektu - do formatek
        public String I_DajKlucz()
        {
            // brak potrzeby implementacji - stosowane w formatkach z jednym kluczem obiektowym
            return "";
        }
	
	    // Pobranie tabeli dla slownika KPSlSklZUS
	    public static DataSet DajWszystko(DataSet ds)
	    {
            // The inner join keeps only rows whose TypSkladki exists in KPSlTypSkPl and adds
            // Typ_NazwaSkr (the type code, a space, then NazwaSkr). Rows load into the DataSet
            // table named KPSlSklZUS.
            baza.PolDajDS_DA("SELECT KPSlSklZUS.KodUbZUS, KPSlSklZUS.StatusUb, KPSlSklZUS.TypSkladki, KPSlSklZUS.DataZmiany, KPSlSklZUS.ObowPlatnik, KPSlSklZUS.ObowUbezp, \r\n                         KPSlSklZUS.Oper, KPSlSklZUS.DataCzas, KPSlSklZUS.TypSkladki + ' ' + KPSlTypSkPl.NazwaSkr AS Typ_NazwaSkr\r\n                         FROM            KPSlSklZUS INNER JOIN\r\n                         KPSlTypSkPl ON KPSlSklZUS.TypSkladki = KPSlTypSkPl.TypSkPl", "KPSlSklZUS", ds);
            // Same four columns as the key used in the where clauses, so Rows.Find works on this
            // table; setting the key throws if the loaded rows repeat one.
            ds.Tables["KPSlSklZUS"].PrimaryKey = new DataColumn[] { ds.Tables["KPSlSklZUS"].Columns["KodUbZUS"], ds.Tables["KPSlSklZUS"].Columns["StatusUb"], ds.Tables["KPSlSklZUS"].Columns["TypSkladki"], ds.Tables["KPSlSklZUS"].Columns["DataZmiany"] }; 
		    // Returns the DataSet it was given, now holding the table.
		    return ds;
	    }

	    /// <summary>
	    /// Matches code and status only, across every type and date; DajMaxData relies on it.
	    /// </summary>
	    public static bool CzyIstnieje(String kodUbZUS, Char? statusUb)
	    {
		    int licznik = 0;
		    licznik = baza.PolDajInt("select count(*) from KPSlSklZUS where KodUbZUS=@0 AND StatusUb=@1",
                    kodUbZUS == null ? (object)DBNull.Value : kodUbZUS, DbType.AnsiString, kodUbZUS==null ?  1 : kodUbZUS.Length,
                    !statusUb.HasValue ? (object)DBNull.Value : statusUb, DbType.StringFixedLength, !statusUb.HasValue ?  1 : 1
                    );
		    return (licznik > 0);
	    }


        // metoda do pobierania maksymalnej daty wejścia w tabeli KPSlSKZUS dla podanego kodu ubezpieczenia i statusu ubezpieczonego
        public static DateTime DajMaxData(String kodUbZUS, Char? statusUb)
        {
            // With no matching row, max(DataZmiany) would be NULL, so existence is checked first
            // and a fixed default date is returned instead.
            if (!CzyIstnieje(kodUbZUS, statusUb))
            {
                return new DateTime(1999, 1, 1);
            }
            else
            {
                DateTime x;
                x = new DateTime();
                // Largest DataZmiany over every type for this code and status, with no upper date
                // limit.
                x = baza.PolDajDateTime("select max(DataZmiany) from KPSlSklZUS where KodUbZUS=@0 AND StatusUb=@1",
                    kodUbZUS == null ? (object)DBNull.Value : kodUbZUS, DbType.AnsiString, kodUbZUS==null ?  1 : kodUbZUS.Length,
                    !statusUb.HasValue ? (object)DBNull.Value : statusUb, DbType.StringFixedLength, !statusUb.HasValue ?  1 : 1
                    );
                return x;
            }
        }


        // wyszukanie obiektu na podstawie podanego klucza
        public static KPSlSklZUS DajDowolnyObiekt(String kodUbZUS, String typSkladki, DateTime? dataZmiany)
        {
            // There is no statusUb filter: rows of any status with this code and type, dated on or
            // before dataZmiany, are read. A null dataZmiany matches nothing here and forces the
            // fallback below.
            DataTable dt = baza.PolDajDT_DA("select kodUbZUS, statusUb, typSkladki, dataZmiany, obowPlatnik, obowUbezp, oper, dataCzas from KPSlSklZUS where KodUbZUS=@0 AND TypSkladki=@1 AND DataZmiany<=@2",
                kodUbZUS == null ? (object)DBNull.Value : kodUbZUS, DbType.AnsiString, kodUbZUS ==null ?  1 : kodUbZUS.Length,
                typSkladki == null ? (object)DBNull.Value : typSkladki, DbType.AnsiString, typSkladki==null ?  1 : typSkladki.Length,
                !dataZmiany.HasValue ? (object)DBNull.Value : dataZmiany, DbType.DateTime, !dataZmiany.HasValue ?  1 : 4
             );
            // When nothing is dated on or before dataZmiany, every date is taken, so the newest
            // row overall is used even if it lies after the given date.
            if (dt.Rows.Count < 1)
                dt = baza.PolDajDT_DA("select kodUbZUS, statusUb, typSkladki, dataZmiany, obowPlatnik, obowUbezp, oper, dataCzas from KPSlSklZUS where KodUbZUS=@0 AND TypSkladki=@1",
                kodUbZUS == null ? (object)DBNull.Value : kodUbZUS, DbType.AnsiString, kodUbZUS==null ?  1 : kodUbZUS.Length,
                typSkladki == null ? (object)DBNull.Value : typSkladki, DbType.AnsiString, typSkladki==null ?  1 : typSkladki.Length
             );
            KPSlSklZUS x = null;
            if (dt.Rows.Count > 0){
                // Ascending sort by DataZmiany, so the last element is the newest row and the one
                // before it the previous entry.
                DataRow[] wiersze = dt.Select("", "DataZmiany");
                x = DataRow2KPSlSklZUS(wiersze[wiersze.Length-1]);
                if (wiersze.Length > 1 && (x.obowPlatnik != 'N' || x.obowUbezp != 'N')){ // jeśli ostatni wpis dotyczy wyłącznie emerytów i renciści - Jednolity plik kontrolny 01/02/2015
                    KPSlSklZUS xx = DataRow2KPSlSklZUS(wiersze[wiersze.Length-2]); // to obowUbezp i obowPlatnik biorą wartości z wcześniejszego!
                    // The previous row is chosen by date order alone and may have another
                    // statusUb. Example: the previous row has obowPlatnik 'N', the newest row has
                    // any other value, so the result gets 'N'. A flag already 'N' in the newest
                    // row stays, and a flag that is not 'N' in both rows keeps the newest value.
                    if (x.obowUbezp != 'N' && xx.obowUbezp == 'N')
                        x.obowUbezp = 'N';
                    if (x.obowPlatnik != 'N' && xx.obowPlatnik == 'N')
                        x.obowPlatnik = 'N';
                } 
            }
            return x;
        } 


        // pobranie tabel na podstawie klucza
        public static DataTable DajTabele(String kodUbZUS, Char? statusUb, DateTime? dataZmiany)
        {
            // When nothing matches, this table, with no columns at all, is what the caller gets.
            DataTable dt = new DataTable();
            // Every type for this code and status dated on or before dataZmiany; a null date
            // matches no row.
            DataTable temp = baza.PolDajDT_DA("select kodUbZUS, statusUb, typSkladki, dataZmiany, obowPlatnik, obowUbezp, oper, dataCzas from KPSlSklZUS where KodUbZUS=@0 AND StatusUb=@1 AND DataZmiany<=@2",
                kodUbZUS == null ? (object)DBNull.Value : kodUbZUS, DbType.AnsiString, kodUbZUS==null ?  1 : kodUbZUS.Length,
                !statusUb.HasValue ? (object)DBNull.Value : statusUb, DbType.StringFixedLength, !statusUb.HasValue ?  1 : 1,
                !dataZmiany.HasValue ? (object)DBNull.Value : dataZmiany, DbType.DateTime, !dataZmiany.HasValue ?  1 : 4
             );
            if (temp.Rows.Count > 0){
                DataRow[] wiersze = temp.Select("", "DataZmiany");
                // dt copies temp's columns and adds zmiana plus three description columns. Only
                // typSkladkiOpis is filled below, so zmiana, obowPlatnikOpis and obowUbezpOpis
                // stay DBNull.
                dt = temp.Clone(); dt.Columns.Add("zmiana", Type.GetType("System.Boolean")); dt.Columns.Add("obowPlatnikOpis", Type.GetType("System.String"));
                dt.Columns.Add("obowUbezpOpis", Type.GetType("System.String")); dt.Columns.Add("typSkladkiOpis", Type.GetType("System.String"));
                // temp gets the same three description columns so the value set on dr can be
                // carried into dt by ImportRow, which matches columns by name.
                temp.Columns.Add("obowPlatnikOpis", Type.GetType("System.String")); temp.Columns.Add("obowUbezpOpis", Type.GetType("System.String"));
                temp.Columns.Add("typSkladkiOpis", Type.GetType("System.String"));

                // The key on TypSkladki keeps each type at most once in dt.
                dt.PrimaryKey = new DataColumn[] { dt.Columns["TypSkladki"] }; // wybieram tylko ostatnie skladki rozliczeniowe z 
                // Walking from the newest date down, the first row seen for each type is imported
                // and older ones are skipped. Example: two rows of type A with different dates and
                // one of type B give two rows, the later A and the B.
                for (int index = wiersze.Length - 1; index >= 0; index--)
                {
                    DataRow dr = wiersze[index];
                    if (dt.Select("TypSkladki = '"+ dr["TypSkladki"]?.ToString() + "'").Length < 1)
                    {
                        // The description is the type code, a space and the nazwaSkr of the
                        // KPSlTypSkPl entry fetched with 'U' and that code.
                        if(dr["TypSkladki"]!=null)dr["typSkladkiOpis"] = dr["TypSkladki"].ToString() + " " + Infra.XInfra.KPSlTypSkPl.DajObiekt('U',dr["TypSkladki"].ToString()).nazwaSkr;
                        dt.ImportRow(dr);
                    }
                }
            }
            return dt;
        }
        
        /// <summary>
        /// metoda zwraca obiekt KPSlSklZUS dla którego data zmiany jest maksymalna 
        /// </summary>
        public static KPSlSklZUS DajObiektDataZmianyMax(String kodUbZUS, Char? statusUb, String typSkladki, DateTime? dataZmiany)
        {
            // Sorted newest first, so row 0 is the latest entry on or before dataZmiany for
            // exactly this code, status and type; null when none exists.
            DataTable dt = baza.PolDajDT_DA("select kodUbZUS, statusUb, typSkladki, dataZmiany, obowPlatnik, obowUbezp, oper, dataCzas from KPSlSklZUS where KodUbZUS=@0 AND StatusUb=@1 AND TypSkladki=@2 AND DataZmiany<=@3 order by DataZmiany desc",
                kodUbZUS == null ? (object)DBNull.Value : kodUbZUS, DbType.AnsiString, kodUbZUS==null ?  1 : kodUbZUS.Length,
                !statusUb.HasValue ? (object)DBNull.Value : statusUb, DbType.StringFixedLength, !statusUb.HasValue ?  1 : 1,
                typSkladki == null ? (object)DBNull.Value : typSkladki, DbType.AnsiString, typSkladki==null ?  1 : typSkladki.Length,
                !dataZmiany.HasValue ? (object)DBNull.Value : dataZmiany, DbType.DateTime, !dataZmiany.HasValue ?  1 : 4
             );
            KPSlSklZUS x = null;
            if (dt.Rows.Count > 0)
                x = DataRow2KPSlSklZUS(dt.Rows[0]);
            return x;
        }


        /// <summary>
        /// metoda zwraca obiekt KPSlSklZUS dla którego data zmiany jest maksymalna - z pominięcie parametru 'dataZmiany' (parametr ten nie jest istotny przy wyszukiwaniu)  
        /// </summary>
        public static KPSlSklZUS DajObiektDataZmianyMax(String kodUbZUS, Char? statusUb, String typSkladki)
        {
            // Same descending sort but without a date limit, so row 0 is the newest entry for the
            // three-part match regardless of date.
            DataTable dt = baza.PolDajDT_DA("select kodUbZUS, statusUb, typSkladki, dataZmiany, obowPlatnik, obowUbezp, oper, dataCzas from KPSlSklZUS where KodUbZUS=@0 AND StatusUb=@1 AND TypSkladki=@2 order by DataZmiany desc",
                kodUbZUS == null ? (object)DBNull.Value : kodUbZUS, DbType.AnsiString, kodUbZUS==null ?  1 : kodUbZUS.Length,
                !statusUb.HasValue ? (object)DBNull.Value : statusUb, DbType.StringFixedLength, !statusUb.HasValue ?  1 : 1,
                typSkladki == null ? (object)DBNull.Value : typSkladki, DbType.AnsiString, typSkladki==null ?  1 : typSkladki.Length
             );
            KPSlSklZUS x = null;
            if (dt.Rows.Count > 0)
                x = DataRow2KPSlSklZUS(dt.Rows[0]);
            return x;
        }
    }
}
