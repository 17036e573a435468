/*
 * Maps rows of the KPLimityNaglowki table to objects and back, through a static DostepBd
 * connection and a static Uprawnienia whose Login is written into Oper on each insert and update.
 * Reads go through DajWszystko, DajObiekt and the single-column flag queries, and
 * DataRow2KPLimityNaglowki turns a row into an object. Writes go through Dopisz, Modyfikuj and
 * Usun, which pass each field as a typed parameter and let the server stamp DataCzas with
 * GetDate(). SetBaza and SetUprawnienia must be called before any member that queries or writes,
 * because those members read the static fields without checking them. Keys drawn by
 * NowyNrTablicyKP start at 200, and the IKlasaDziedzinowa members resolve string keys to headers.
 */
using System;
using System.Data;
using Infra.Bazy;

namespace Infra.XInfra.XKPSlowniki
{
    /// <summary>
    /// Instances mirror one row each: every public field is a nullable copy of a column, and null
    /// stands for a database NULL in both directions.
    /// </summary>
    [Infra.Formy.InitDb]
    [Infra.Formy.InitUpr]
    public class KPLimityNaglowki : Infra.Standardy.IKlasaDziedzinowa
    {
        /// <summary>
        /// All instances share one connection and one permission object, so replacing either
        /// through its setter affects every later call from every instance.
        /// </summary>
        static DostepBd baza = null;
        static Bezpieczenstwo.Uprawnienia upr = null;
        public static void SetBaza(DostepBd baza1){baza = baza1;}
        public static void SetUprawnienia(Bezpieczenstwo.Uprawnienia upr1){upr = upr1;}

        public int? nrTablicyKP = null;		//indeks podstawowy
		public string nazwaSkr = null; 
		public bool? kalendarzowo = null; 
		public bool? razyEtat = null; 
		public bool? czyKategorie = null; 
		public bool? czyProgresja = null; 
		public string opis255 = null; 
		public string nazwaKryteriumProgresji = null; 
		public char? typWielkościWyniku = null; 
		public string nazwaWielkościWyniku = null; 
		public char? sposobObliczaniaStpyProgresji = null; 
		public string oper = null; 
		public System.DateTime? dataCzas = null; 

		//kompletny konktruktor
        public KPLimityNaglowki(int? nrTablicyKP, string nazwaSkr, bool? kalendarzowo, bool? razyEtat, bool? czyKategorie, bool? czyProgresja, string opis255, string nazwaKryteriumProgresji, char? typWielkościWyniku, string nazwaWielkościWyniku, char? sposobObliczaniaStpyProgresji, string oper, System.DateTime? dataCzas)
		{
            this.nrTablicyKP = nrTablicyKP;
			this.nazwaSkr = nazwaSkr;
			this.kalendarzowo = kalendarzowo;
			this.razyEtat = razyEtat;
			this.czyKategorie = czyKategorie;
			this.czyProgresja = czyProgresja;
			this.opis255 = opis255;
			this.nazwaKryteriumProgresji = nazwaKryteriumProgresji;
			this.typWielkościWyniku = typWielkościWyniku;
			this.nazwaWielkościWyniku = nazwaWielkościWyniku;
			this.sposobObliczaniaStpyProgresji = sposobObliczaniaStpyProgresji;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		//pusty konstruktor
        public KPLimityNaglowki()
		{
		}


        /// <summary>
        /// The table is loaded into the caller's DataSet under the name KPLimityNaglowki. It then
        /// gets NrTablicyKP as its primary key, so Rows.Find works on it. The column name lookup
        /// ignores case when no exact match exists, so it matches the lowercase column from the
        /// select.
        /// </summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select nrTablicyKP, nazwaSkr, kalendarzowo, razyEtat, czyKategorie, czyProgresja, opis255, nazwaKryteriumProgresji, typWielkościWyniku, nazwaWielkościWyniku, sposobObliczaniaStpyProgresji, oper, dataCzas from KPLimityNaglowki", "KPLimityNaglowki", ds);
            ds.Tables["KPLimityNaglowki"].PrimaryKey = new DataColumn[] { ds.Tables["KPLimityNaglowki"].Columns["NrTablicyKP"] };
            return ds;
        }

        public static KPLimityNaglowki DajObiekt(int? nrTablicyKP)
        {
            // A null key is sent as DBNull with size 1. A given key is sent as a 16-bit integer
            // with size 2. Only the first returned row is converted, and null is returned when no
            // row comes back.
            DataTable dt = baza.PolDajDT_DA("select nrTablicyKP, nazwaSkr, kalendarzowo, razyEtat, czyKategorie, czyProgresja, opis255, nazwaKryteriumProgresji, typWielkościWyniku, nazwaWielkościWyniku, sposobObliczaniaStpyProgresji, oper, dataCzas from KPLimityNaglowki where NrTablicyKP=@0", nrTablicyKP ?? (object)DBNull.Value, DbType.Int16, nrTablicyKP==null?1:2);
            KPLimityNaglowki x = null;
            if (dt.Rows.Count > 0) x = KPLimityNaglowki.DataRow2KPLimityNaglowki(dt.Rows[0]);
            return x;
        }

        public static bool CzyIstnieje(int? nrTablicyKP)
        {
            int i = 0;
            // The result is true when at least one row has this key.
            i = baza.PolDajInt("select count(*) from KPLimityNaglowki where NrTablicyKP=@0", nrTablicyKP ?? (object)DBNull.Value, DbType.Int16, nrTablicyKP==null?1:2);
            return i > 0;
        }


        public bool Modyfikuj()
        {
            // The current key is used both in SET and in WHERE, so the statement rewrites the row
            // that has that key and cannot move it to another key. Oper comes from upr.Login and
            // DataCzas from server time; the oper and dataCzas fields of the object are not sent
            // and are not refreshed. Booleans and chars are sent with size 1, and strings with
            // their length. A null field is sent as DBNull with size 1.
            baza.PolBezW("update KPLimityNaglowki set NrTablicyKP=@0, NazwaSkr=@1, Kalendarzowo=@2, RazyEtat=@3, CzyKategorie=@4, CzyProgresja=@5, Opis255=@6, NazwaKryteriumProgresji=@7, TypWielkościWyniku=@8, NazwaWielkościWyniku=@9, SposobObliczaniaStpyProgresji=@10, Oper=@11, DataCzas=GetDate() where NrTablicyKP=@12",
                        nrTablicyKP ?? (object)DBNull.Value, DbType.Int16, nrTablicyKP == null ? 1 : 2,
                        nazwaSkr??(object)DBNull.Value, DbType.AnsiString, nazwaSkr == null ? 1 : nazwaSkr.Length,
                        kalendarzowo ?? (object)DBNull.Value, DbType.Boolean, kalendarzowo == null ? 1 : 1,
                        razyEtat ?? (object)DBNull.Value, DbType.Boolean, razyEtat == null ? 1 : 1,
                        czyKategorie ?? (object)DBNull.Value, DbType.Boolean, czyKategorie == null ? 1 : 1,
                        czyProgresja ?? (object)DBNull.Value, DbType.Boolean, czyProgresja == null ? 1 : 1,
                        opis255??(object)DBNull.Value, DbType.AnsiString, opis255 == null ? 1 : opis255.Length,
                        nazwaKryteriumProgresji??(object)DBNull.Value, DbType.AnsiString, nazwaKryteriumProgresji == null ? 1 : nazwaKryteriumProgresji.Length,
                        typWielkościWyniku ?? (object)DBNull.Value, DbType.StringFixedLength, typWielkościWyniku == null ? 1 : 1,
                        nazwaWielkościWyniku??(object)DBNull.Value, DbType.AnsiString, nazwaWielkościWyniku == null ? 1 : nazwaWielkościWyniku.Length,
                        sposobObliczaniaStpyProgresji ?? (object)DBNull.Value, DbType.StringFixedLength, sposobObliczaniaStpyProgresji == null ? 1 : 1,
                        upr.Login, DbType.AnsiString, upr.Login.Length,
                        nrTablicyKP ?? (object)DBNull.Value, DbType.Int16, nrTablicyKP == null ? 1 : 2);
                        // The result is true whenever the statement returns without an exception,
                        // even if no row matched the key.
                        return true;
        }


        public bool Usun()
        {
            baza.OtworzPolaczenie();
            // bylaT decides whether this method closes the transaction and connection. When it is
            // false, neither is committed, rolled back or closed here.
            bool bylaT = baza.OtworzTransakcje();
            // These two assignments change only this object. The row itself receives the login and
            // server time through Modyfikuj.
            oper = upr.Login;
            dataCzas = System.DateTime.Now;
            try
            {
                // The update runs before the delete and in the same transaction. The row is
                // stamped with the current login and time just before it is removed, and a
                // rollback undoes both statements.
                Modyfikuj();
                baza.PolBezW("delete from KPLimityNaglowki where NrTablicyKP=@0 ",
                        nrTablicyKP ?? (object)DBNull.Value, DbType.Int16, nrTablicyKP == null ? 1 : 2);
                if (bylaT)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                } 
                    
            }
            catch (Exception ex)
            {
                if (bylaT)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw ex;
            }

            return true;
        }


        public static KPLimityNaglowki DataRow2KPLimityNaglowki(DataRow dr)
        {
            try
            {
                KPLimityNaglowki x = new KPLimityNaglowki();
                // Each column is read in its own try block. A missing column or a value that fails
                // to parse leaves just that field null, and the rest are still filled. Values are
                // parsed from their ToString form; a bit column gives "True" or "False", which
                // bool.Parse accepts.
                try { x.nrTablicyKP = dr.IsNull("NrTablicyKP") ? (int?)null : Int32.Parse(dr["NrTablicyKP"].ToString()); }
                catch { }
                try { x.nazwaSkr = dr.IsNull("NazwaSkr") ? null : dr["NazwaSkr"].ToString(); }
                catch { }
                try { x.kalendarzowo = dr.IsNull("Kalendarzowo") ? (bool?)null : bool.Parse(dr["Kalendarzowo"].ToString()); }
                catch { }
                try { x.razyEtat = dr.IsNull("RazyEtat") ? (bool?)null : bool.Parse(dr["RazyEtat"].ToString()); }
                catch { }
                try { x.czyKategorie = dr.IsNull("CzyKategorie") ? (bool?)null : bool.Parse(dr["CzyKategorie"].ToString()); }
                catch { }
                try { x.czyProgresja = dr.IsNull("CzyProgresja") ? (bool?)null : bool.Parse(dr["CzyProgresja"].ToString()); }
                catch { }
                try { x.opis255 = dr.IsNull("Opis255") ? null : dr["Opis255"].ToString(); }
                catch { }
                try { x.nazwaKryteriumProgresji = dr.IsNull("NazwaKryteriumProgresji") ? null : dr["NazwaKryteriumProgresji"].ToString(); }
                catch { }
                // Only the first character is kept. An empty string throws inside the try, so the
                // field stays null.
                try { x.typWielkościWyniku = dr.IsNull("TypWielkościWyniku") ? (char?)null : dr["TypWielkościWyniku"].ToString()[0]; }
                catch { }
                try { x.nazwaWielkościWyniku = dr.IsNull("NazwaWielkościWyniku") ? null : dr["NazwaWielkościWyniku"].ToString(); }
                catch { }
                try { x.sposobObliczaniaStpyProgresji = dr.IsNull("SposobObliczaniaStpyProgresji") ? (char?)null : dr["SposobObliczaniaStpyProgresji"].ToString()[0]; }
                catch { }
                try { x.oper = dr.IsNull("Oper") ? null : dr["Oper"].ToString(); }
                catch { }
                // DateTime.Parse uses the current culture to read the text produced by ToString,
                // so both steps see the same format.
                try { x.dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : DateTime.Parse(dr["DataCzas"].ToString()); }
                catch { }

                return x;
            }
            catch
            {
                return null;
            }
        }

        public static int SzukajPozWDT(KPLimityNaglowki x, DataTable dt)
        {
            if (x != null)
            {

                int i = 0;
                // Keys are compared as strings in a linear scan. A null key gives "", which also
                // matches a row whose NrTablicyKP is DBNull. For example, a key of 12 matches a
                // row holding 12 and returns that row's index, or -1 when no row does.
                while (i < dt.Rows.Count && dt.Rows[i]["NrTablicyKP"].ToString() != x.nrTablicyKP.ToString())
                {
                    i++;
                }
                return i == dt.Rows.Count ? -1 : i;
            }
            else return -1;
        }

        public static KPLimityNaglowki SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
                int i = 0;
                // An unknown column name throws inside the try, so the method returns null; it
                // also returns null when no row's text equals wartKolumny. Otherwise the first
                // match is converted.
                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                {
                    i++;
                }
                if (i == dt.Rows.Count) return null;
                return DataRow2KPLimityNaglowki(dt.Rows[i]);
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Keys below 200 sit outside the range used by NowyNrTablicyKP; KolejnyNrTablicyKP does
        /// not apply this floor.
        /// </summary>
        public static int MINUSERDEF_NrTablicyKP
        {
            get { return 200; }
        }

        public static bool PowiazaniaNrTablicyKP(int nrtablicykp)
        {
            DataTable dt = null;
            try 
	        {	        
                // With LEFT JOINs a row comes back whenever the header exists, even if nothing
                // links to it. Any query error is passed on to the caller.
                dt = baza.PolDajDT_DA("SELECT TOP 1 b.NrTablicyKP, c.NrTablicyKP, d.NrTablicyKP, e.NrTablicyKP, f.NrTablicyKP FROM KPLimityNaglowki AS a LEFT OUTER JOIN KPLimityMc AS b ON b.NrTablicyKP = a.NrTablicyKP LEFT OUTER JOIN KPLimityRok AS c ON c.NrTablicyKP = a.NrTablicyKP LEFT OUTER JOIN KPSlKlZal AS d ON d.NrTablicyKP = a.NrTablicyKP LEFT OUTER JOIN KPSlTypSkPl AS e ON e.NrTablicyKP = a.NrTablicyKP LEFT OUTER JOIN XSlSkPl AS f ON f.NrTablicyKP = a.NrTablicyKP WHERE a.NrTablicyKP=@0", nrtablicykp, DbType.Int16, 2); 
	        }
	        catch 
	        {
                throw;
	        }
            // The result is the negation of DataControlAutomation.NullDataTableVerification
            // applied to the query result.
            return !Infra.XInfra.XKP.Pomocnicze.DataControlAutomation.NullDataTableVerification(dt);
        }

        public static int NowyNrTablicyKP()
        {
            int i = 0;
            i = MINUSERDEF_NrTablicyKP - 1;
            // The default of 199 stands in when the table is empty, so the result is 200. With a
            // maximum of 250 the result is 251. With a maximum of 150 the query gives 151, and the
            // next line raises it to 200.
            i = baza.PolDajInt("select isnull(max(NrTablicyKP),@0)+1 from KPLimityNaglowki", i, DbType.Int16, 2);
            if (i < MINUSERDEF_NrTablicyKP) i = 200;
            return i;
        }

        public static int KolejnyNrTablicyKP()
        {
            int i = 0;
            // The same query, with 0 as the default and no floor. An empty table gives 1, and a
            // maximum of 150 gives 151.
            i = baza.PolDajInt("select isnull(max(NrTablicyKP),@0)+1 from KPLimityNaglowki",  i, DbType.Int16, 2);
            return i;
        }

        public static bool CzyIstnieje(string nazwaSkr)
        {
            int i = 0;
            // Only rows whose Oper is exactly 'POBRANIE' are counted, so a name written by a user
            // login is not found here. A null nazwaSkr throws when its Length is read, before any
            // query runs.
            i = baza.PolDajInt("select count(*) from KPLimityNaglowki where nazwaSkr=@0 AND oper='POBRANIE'", nazwaSkr, DbType.AnsiString, nazwaSkr.Length);
            return i > 0;
        }


        public bool Dopisz() 
        {
            // A lifted comparison with null is false, so a null key is inserted as DBNull and no
            // key is drawn. A key of 0 or below is replaced by NowyNrTablicyKP, and a positive key
            // is inserted as given.
            if (nrTablicyKP < 1)
                nrTablicyKP = NowyNrTablicyKP();
            // The parameter list matches Modyfikuj without the trailing key, and DataCzas is again
            // set by the server. After an auto-drawn key, the object holds the new key, so
            // Modyfikuj and Usun can use it later.
            baza.PolBezW("insert into KPLimityNaglowki(NrTablicyKP, NazwaSkr, Kalendarzowo, RazyEtat, CzyKategorie, CzyProgresja, Opis255, NazwaKryteriumProgresji, TypWielkościWyniku, NazwaWielkościWyniku, SposobObliczaniaStpyProgresji, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, GetDate())",
                        nrTablicyKP ?? (object)DBNull.Value, DbType.Int16, nrTablicyKP == null ? 1 : 2,
                        nazwaSkr ?? (object)DBNull.Value, DbType.AnsiString, nazwaSkr == null ? 1 : nazwaSkr.Length,
                        kalendarzowo ?? (object)DBNull.Value, DbType.Boolean, kalendarzowo == null ? 1 : 1,
                        razyEtat ?? (object)DBNull.Value, DbType.Boolean, razyEtat == null ? 1 : 1,
                        czyKategorie ?? (object)DBNull.Value, DbType.Boolean, czyKategorie == null ? 1 : 1,
                        czyProgresja ?? (object)DBNull.Value, DbType.Boolean, czyProgresja == null ? 1 : 1,
                        opis255 ?? (object)DBNull.Value, DbType.AnsiString, opis255 == null ? 1 : opis255.Length,
                        nazwaKryteriumProgresji ?? (object)DBNull.Value, DbType.AnsiString, nazwaKryteriumProgresji == null ? 1 : nazwaKryteriumProgresji.Length,
                        typWielkościWyniku ?? (object)DBNull.Value, DbType.StringFixedLength, typWielkościWyniku == null ? 1 : 1,
                        nazwaWielkościWyniku ?? (object)DBNull.Value, DbType.AnsiString, nazwaWielkościWyniku == null ? 1 : nazwaWielkościWyniku.Length,
                        sposobObliczaniaStpyProgresji ?? (object)DBNull.Value, DbType.StringFixedLength, sposobObliczaniaStpyProgresji == null ? 1 : 1,
                        upr.Login, DbType.AnsiString, upr.Login.Length
                        );
            return true;
        }


        public static bool CzyTabelaMaKategorie(int nrTablicyKP)
        {
            string sql = "SELECT	CzyKategorie\r\n" + 
            "FROM	KPLimityNaglowki\r\n" + 
            "WHERE	NrTablicyKP = @0";

            bool wartBool = false;
            using (IDataReader dr = baza.PolDajDataReader(sql,
                          nrTablicyKP, DbType.Int16, 2))
            {
                // When no header has this key, the method returns false without reading. The same
                // holds for the two flag queries below.
                if (dr.Read())
                {
                    // Column 0 is CzyKategorie, and it is read as a boolean without a NULL check.
                    wartBool = dr.GetBoolean(0);
                }
            }
            return wartBool;
        }

        public static bool CzyTabelaProgresywna(int nrTablicyKP)
        {
            string sql = "SELECT	CzyProgresja\r\n" +
            "FROM	KPLimityNaglowki\r\n" +
            "WHERE	NrTablicyKP = @0";

            bool wartBool = false;
            using (IDataReader dr = baza.PolDajDataReader(sql,
                          nrTablicyKP, DbType.Int16, 2))
            {
                if (dr.Read())
                {
                    // Column 0 here is CzyProgresja, read as a boolean in the same way.
                    wartBool = dr.GetBoolean(0);
                }
            }
            return wartBool;
        }

        public static bool DajCzyKalendarzowo(int nrTablicyKP)
        {
            string sql = "SELECT	Kalendarzowo\r\n" + 
            "FROM	KPLimityNaglowki\r\n" + 
            "WHERE	NrTablicyKP = @0";
            bool wartBool = false;
            using (IDataReader dr = baza.PolDajDataReader(sql,
                          nrTablicyKP, DbType.Int16, 2))
            {
                if (dr.Read())
                {
                    // Column 0 here is Kalendarzowo, read as a boolean in the same way.
                    wartBool = dr.GetBoolean(0);
                }
            }
            return wartBool;
        }

        
        #region IKlasaDziedzinowa Members

        public Infra.Standardy.IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            KPLimityNaglowki x = null;
            int y = -1;
            try
            {
                // A key equal to this object's own key returns this object without a query, so
                // unsaved changes to it are visible. Any other number is loaded through DajObiekt.
                // Text that fails to parse returns null.
                y = Int32.Parse(klucz);
                if (y == nrTablicyKP) x = this;
                else x = DajObiekt(y);
            }
            catch
            { }
            return x;
        }

        public bool I_SprawdzPoprawnosc(string klucz)
        {
            int y = -1;
            try
            {
                // If parsing fails, y stays -1 and the existence check runs with -1 as the key.
                y = Int32.Parse(klucz);
            }
            catch
            { }
            return CzyIstnieje(y);
        }

        public string I_PobierzOpis(string klucz)
        {
            // The key must resolve to an existing header. Otherwise I_PobierzObiekt returns null
            // and reading nazwaSkr throws a NullReferenceException.
            return ((KPLimityNaglowki)I_PobierzObiekt(klucz)).nazwaSkr;
        }

        public string I_DajKlucz()
        {
            // The "0#" format pads to at least two digits: 5 becomes "05" and 200 stays "200". A
            // null key makes Value throw an InvalidOperationException.
            return this.nrTablicyKP.Value.ToString("0#");
        }

        #endregion
    }
}
