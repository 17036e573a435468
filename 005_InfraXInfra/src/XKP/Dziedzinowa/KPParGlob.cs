/*
 * Maps rows of the KPParGlob table, keyed by the pair OkresO and SyParam, to objects and back. The
 * static baza and upr fields are shared by every instance and must be set through SetBaza and
 * SetUprawnienia before any database method runs. Static methods read: whole tables into a
 * DataSet, single objects, existence counts and the TekstParam value. Instance methods write the
 * object's current fields to the row. Every query passes its parameters to the Pol* methods as
 * triples of value (or DBNull), DbType and size, and DataRow2KPParGlob turns fetched rows back
 * into objects.
 */
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using System;
using System.Data;

namespace Infra.XInfra.XKP.Dziedzinowa
{
    [InitDb]
    [InitUpr]
    public class KPParGlob : IKlasaDziedzinowa, IParametr
    {
        #region Atrybuty łatwe do odziedziczenia przy wykorzystaniu Łatwego Slownika

        /// <summary>
        /// Static and shared by all instances and callers. Until SetBaza is called it is null, so
        /// every database method fails with a NullReferenceException.
        /// </summary>
        private static DostepBd baza;
        /// <summary>
        /// Its Login is written to the Oper column by Dopisz, Modyfikuj and Usun, so it must be set
        /// before any write.
        /// </summary>
        private static Uprawnienia upr;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        #endregion

        #region Pola klasy
        /// <summary>
        /// Public fields mirror the table's columns one to one. A null field is sent to the
        /// database as DBNull.Value.
        /// </summary>
        public int? okresO = null;
        public String syParam = null;
        public char? typ = null;
        public String naParam = null;
        public String syGrupy = null;
        public String naGrupy = null;
        public String tekstParam = null;
        public String dodOpisParam = null;
        public String tabelaListaWartosci = null;
        public String status = null;
        public Boolean? aktywna = null;
        public String oper = null;
        public DateTime? dataCzas = null;
        #endregion

        #region Konstruktory

        // Konstruktor pe³ny klasy
        public KPParGlob(Int32? okresO, String syParam, Char? typ, String naParam, String syGrupy, String naGrupy, String tekstParam, String dodOpisParam, String tabelaListaWartosci, String status, Boolean? aktywna, String oper, DateTime? dataCzas)
        {
            this.okresO = okresO;
            this.syParam = syParam;
            this.typ = typ;
            this.naParam = naParam;
            this.syGrupy = syGrupy;
            this.naGrupy = naGrupy;
            this.tekstParam = tekstParam;
            this.dodOpisParam = dodOpisParam;
            this.tabelaListaWartosci = tabelaListaWartosci;
            this.status = status;
            this.aktywna = aktywna;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }
        // Konstruktor klasy puste
        public KPParGlob()
        {
        }
        #endregion

        #region Metody statyczne domyœlne
        //
        // Pobierz wszystko z bazy
        //
        public static DataSet DajWszystko(DataSet ds)
        {
            // The result lands in a table named "KPParGlob" inside the caller's DataSet. The key
            // on OkresO and SyParam is set after the fill so that Rows.Find works on the pair. The
            // lookup by name falls back to a case-insensitive match against the lowercase column
            // names of the select.
            baza.PolDajDS_DA("select okresO, syParam, typ, naParam, syGrupy, naGrupy, tekstParam, dodOpisParam, tabelaListaWartosci, status, aktywna, oper, dataCzas from KPParGlob", "KPParGlob", ds);
            ds.Tables["KPParGlob"].PrimaryKey = new DataColumn[] { ds.Tables["KPParGlob"].Columns["OkresO"], ds.Tables["KPParGlob"].Columns["SyParam"] };
            return ds;
        }
        //
        // Pobierz obiekt z bazy
        //
        public static KPParGlob DajObiekt(Int32? okresO, String syParam)
        {
            // OkresO is sent as Int16 with size 2. A string's size is its length, or 1 when it is
            // null. Only the first returned row is converted; no rows gives null.
            DataTable dt = baza.PolDajDT_DA(@"select okresO, syParam, typ, naParam, syGrupy, naGrupy, tekstParam, dodOpisParam, tabelaListaWartosci, status, aktywna, oper, dataCzas from KPParGlob where OkresO=@0 AND SyParam=@1", (object)okresO ?? DBNull.Value, DbType.Int16, okresO == null ? 1 : 2, (object)syParam ?? DBNull.Value, DbType.AnsiString, syParam == null ? 1 : syParam.Length);
            KPParGlob rr = null;
            if (dt.Rows.Count > 0) rr = DataRow2KPParGlob(dt.Rows[0]);
            return rr;
        }
        //
        // Sprawdü czy obiekt istnieje w bazie
        //
        public static Boolean CzyIstnieje(Int32? okresO, String syParam)
        {
            int n = 0;
            // Counts the rows that match the key pair, with the same parameter encoding as
            // DajObiekt. Any count above zero means the row exists.
            n = baza.PolDajInt(@"select count(*) from KPParGlob where OkresO=@0 AND SyParam=@1", (object)okresO ?? DBNull.Value, DbType.Int16, okresO == null ? 1 : 2, (object)syParam ?? DBNull.Value, DbType.AnsiString, syParam == null ? 1 : syParam.Length);
            return (n > 0);
        }

        #endregion

        #region Metody niestatyczne, standardowe

        // Dodaj do bazy
        public Boolean Dopisz()
        {
            // Thirteen columns but only twelve parameters. The oper and dataCzas fields are not
            // used: Oper takes upr.Login and DataCzas takes the server's GetDate(). Typ goes as a
            // fixed-length string of size 1. The method returns true whatever happens, so failures
            // reach the caller only as exceptions.
            baza.PolBezW(@"insert into KPParGlob(OkresO, SyParam, Typ, NaParam, SyGrupy, NaGrupy, TekstParam, DodOpisParam, TabelaListaWartosci, Status, Aktywna, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, GetDate())", (object)okresO ?? DBNull.Value, DbType.Int16, okresO == null ? 1 : 2, (object)syParam ?? DBNull.Value, DbType.AnsiString, syParam == null ? 1 : syParam.Length, (object)typ ?? DBNull.Value, DbType.StringFixedLength, typ == null ? 1 : 1, (object)naParam ?? DBNull.Value, DbType.AnsiString, naParam == null ? 1 : naParam.Length, (object)syGrupy ?? DBNull.Value, DbType.AnsiString, syGrupy == null ? 1 : syGrupy.Length, (object)naGrupy ?? DBNull.Value, DbType.AnsiString, naGrupy == null ? 1 : naGrupy.Length, (object)tekstParam ?? DBNull.Value, DbType.AnsiString, tekstParam == null ? 1 : tekstParam.Length, (object)dodOpisParam ?? DBNull.Value, DbType.AnsiString, dodOpisParam == null ? 1 : dodOpisParam.Length, (object)tabelaListaWartosci ?? DBNull.Value, DbType.AnsiString, tabelaListaWartosci == null ? 1 : tabelaListaWartosci.Length, (object)status ?? DBNull.Value, DbType.AnsiString, status == null ? 1 : status.Length, (object)aktywna ?? DBNull.Value, DbType.Boolean, aktywna == null ? 1 : 1, upr.Login, DbType.AnsiString, upr.Login.Length);

            return true;
        }
        // Modyfikuj
        public Boolean Modyfikuj()
        {
            // The key columns are both set and matched from the same current fields (@0/@12 and
            // @1/@13). This method therefore cannot rename a key: changing okresO or syParam first
            // makes the update target that other row instead.
            baza.PolBezW(@"update KPParGlob set OkresO=@0, SyParam=@1, Typ=@2, NaParam=@3, SyGrupy=@4, NaGrupy=@5, TekstParam=@6, DodOpisParam=@7, TabelaListaWartosci=@8, Status=@9, Aktywna=@10, Oper=@11, DataCzas=GetDate() where OkresO=@12 and SyParam=@13", (object)okresO ?? DBNull.Value, DbType.Int16, okresO == null ? 1 : 2, (object)syParam ?? DBNull.Value, DbType.AnsiString, syParam == null ? 1 : syParam.Length, (object)typ ?? DBNull.Value, DbType.StringFixedLength, typ == null ? 1 : 1, (object)naParam ?? DBNull.Value, DbType.AnsiString, naParam == null ? 1 : naParam.Length, (object)syGrupy ?? DBNull.Value, DbType.AnsiString, syGrupy == null ? 1 : syGrupy.Length, (object)naGrupy ?? DBNull.Value, DbType.AnsiString, naGrupy == null ? 1 : naGrupy.Length, (object)tekstParam ?? DBNull.Value, DbType.AnsiString, tekstParam == null ? 1 : tekstParam.Length, (object)dodOpisParam ?? DBNull.Value, DbType.AnsiString, dodOpisParam == null ? 1 : dodOpisParam.Length, (object)tabelaListaWartosci ?? DBNull.Value, DbType.AnsiString, tabelaListaWartosci == null ? 1 : tabelaListaWartosci.Length, (object)status ?? DBNull.Value, DbType.AnsiString, status == null ? 1 : status.Length, (object)aktywna ?? DBNull.Value, DbType.Boolean, aktywna == null ? 1 : 1, upr.Login, DbType.AnsiString, upr.Login.Length, (object)okresO ?? DBNull.Value, DbType.Int16, okresO == null ? 1 : 2, (object)syParam ?? DBNull.Value, DbType.AnsiString, syParam == null ? 1 : syParam.Length);
            return true;
        }
        // Usuñ obiekt 
        public Boolean Usun()
        {
            // The update and the delete must run in one transaction. Otherwise the row could be
            // stamped without being removed.
            baza.OtworzPolaczenie();
            // Commit, rollback and closing the connection happen here only when this returns true.
            // When it returns false, finishing the work is left to whoever holds the transaction.
            bool jestTransakcja = baza.OtworzTransakcje();
            oper = upr.Login;
            dataCzas = DateTime.Now;

            try
            {
                // Stamps the row with the current login and server time before it is deleted,
                // inside the same transaction.
                this.Modyfikuj();
                baza.PolBezW(@"delete from KPParGlob where OkresO=@0 and SyParam=@1 ", (object)okresO ?? DBNull.Value, DbType.Int16, okresO == null ? 1 : 2, (object)syParam ?? DBNull.Value, DbType.AnsiString, syParam == null ? 1 : syParam.Length);
                if (jestTransakcja)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }

            }
            catch (Exception ex)
            {
                // On failure the transaction is rolled back only if it was opened here. The
                // exception is then thrown again to the caller.
                if (jestTransakcja)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw ex;
            }
            return true;
        }
        #endregion

        #region Inne metody statyczne
        // Konwersja DataRow do obiektu
        public static KPParGlob DataRow2KPParGlob(DataRow dr)
        {
            // Each column is read in its own try, so one bad value leaves that field null and
            // conversion goes on. For example, an empty Typ string makes [0] throw, and typ stays
            // null. Aktywna is parsed from its ToString text, so only "True" or "False" survive.
            try
            {
                KPParGlob x2 = new KPParGlob();
                try { x2.okresO = dr.IsNull("OkresO") ? new Nullable<Int32>() : Int32.Parse(dr["OkresO"].ToString()); }
                catch { }
                try { x2.syParam = dr.IsNull("SyParam") ? null : dr["SyParam"].ToString(); }
                catch { }
                try { x2.typ = dr.IsNull("Typ") ? new Nullable<Char>() : ((dr["Typ"].ToString()[0])); }
                catch { }
                try { x2.naParam = dr.IsNull("NaParam") ? null : dr["NaParam"].ToString(); }
                catch { }
                try { x2.syGrupy = dr.IsNull("SyGrupy") ? null : dr["SyGrupy"].ToString(); }
                catch { }
                try { x2.naGrupy = dr.IsNull("NaGrupy") ? null : dr["NaGrupy"].ToString(); }
                catch { }
                try { x2.tekstParam = dr.IsNull("TekstParam") ? null : dr["TekstParam"].ToString(); }
                catch { }
                try { x2.dodOpisParam = dr.IsNull("DodOpisParam") ? null : dr["DodOpisParam"].ToString(); }
                catch { }
                try { x2.tabelaListaWartosci = dr.IsNull("TabelaListaWartosci") ? null : dr["TabelaListaWartosci"].ToString(); }
                catch { }
                try { x2.status = dr.IsNull("Status") ? null : dr["Status"].ToString(); }
                catch { }
                try { x2.aktywna = dr.IsNull("Aktywna") ? new Nullable<Boolean>() : Boolean.Parse(dr["Aktywna"].ToString()); }
                catch { }
                try { x2.oper = dr.IsNull("Oper") ? null : dr["Oper"].ToString(); }
                catch { }
                try { x2.dataCzas = dr.IsNull("DataCzas") ? new Nullable<DateTime>() : DateTime.Parse(dr["DataCzas"].ToString()); }
                catch { }


                return x2;
            }
            catch
            {
                return null;
            }
        }

        // Znajdü w wierszu DataTable wiersz odpowiadaj¹cy polom obiektu "x", zwraca indeks wiersza (lub -1)
        public static int SzukajPozWDT(KPParGlob x, DataTable dt)
        {
            // A linear scan that compares the string forms of the key fields. A null okresO prints
            // as "", and so does a DBNull cell, so null matches a row whose OkresO is DBNull.
            // Returns -1 when x is null or no row matches.
            if (x != null)
            {
                int n = 0;
                while (n < dt.Rows.Count && !(dt.Rows[n]["OkresO"].ToString() == x.okresO.ToString() && dt.Rows[n]["SyParam"].ToString() == x.syParam.ToString()))
                {
                    n++;
                }
                return (n == dt.Rows.Count) ? -1 : n;
            }
            else
                return -1;
        }

        /// <summary>
        /// Returns the first row whose column text equals wartKolumny, converted to an object. An
        /// unknown column name throws inside the try and yields null, as does no match.
        /// </summary>
        public static KPParGlob SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
                int n = 0;
                while (n < dt.Rows.Count && dt.Rows[n][nazwaKolumny].ToString() != wartKolumny)
                {
                    n++;
                }
                if (n == dt.Rows.Count) return null;
                else return DataRow2KPParGlob(dt.Rows[n]);
            }
            catch
            {
                return null;
            }
        }
        #endregion

        #region Metody statyczne unikalne
        // Sprawdü czy obiekt z zestawu: typ, grupa, param istnieje w bazie
        public static Boolean CzyIstnieje(Char typ, String syGrupy, String tekstParam)
        {
            // Checks by a different triple from the key: typ, SyGrupy and TekstParam. syGrupy and
            // tekstParam must not be null, since their Length is read to size the parameters.
            int n;
            string s = @"select count(*) from KPParGlob where typ=@0 AND SyGrupy=@1 and TekstParam=@2";
            n = baza.PolDajInt(s, typ, DbType.AnsiStringFixedLength, 1, syGrupy, DbType.AnsiString, syGrupy.Length, tekstParam, DbType.AnsiString, tekstParam.Length);
            return (n > 0);
        }
        #endregion
        #region Metoda uzale¿niona od dzia³ania

        public static DataSet DajWszystkoJakoXParGlob(DataSet ds)
        {
            // Loads every column into a table named "XParGlob" of the given DataSet. It gets the
            // same OkresO and SyParam key as DajWszystko.
            baza.PolDajDS_DA("select * from KPParGlob", "XParGlob", ds);
            ds.Tables["XParGlob"].PrimaryKey = new DataColumn[] { ds.Tables["XParGlob"].Columns["OkresO"], ds.Tables["XParGlob"].Columns["SyParam"] };
            return ds;
        }

        //
        // Pobierz wartoœæ TekstParam
        //
        public static String DajWartosc(String syParam)
        {
            // Period 0 is the default period for this overload.
            return DajWartosc(0, syParam);
        }

        public static void ZapiszWartosc(String syParam, String wartosc)
        {
            // Assumes the parameter exists in period 0; if not, DajObiekt returns null and an
            // InvalidOperationException naming the parameter is thrown.
            KPParGlob par = DajObiekt(0, syParam);
            if (par == null) throw new InvalidOperationException("Brak parametru " + syParam + " w okresie 0.");
            // Only tekstParam changes. Modyfikuj also overwrites Oper with the current login and
            // DataCzas with the server time.
            par.tekstParam = wartosc;
            par.Modyfikuj();
        }

        //
        // Pobierz wartoœæ TekstParam przy OkresO i SyParam
        //
        public static String DajWartosc(Int32 okresO, String syParam)
        {
            // syParam must not be null, because its Length sizes the parameter.
            String s = "SELECT\tTekstParam\r\nFROM\tKPParGlob\r\nWHERE\tOkresO = @0\r\n\tAND\tSyParam = @1";
            using (IDataReader dr = baza.PolDajDataReader(s, okresO, DbType.Int16, 2, syParam, DbType.AnsiString, syParam.Length))
            {
                String wynik = null;
                // Gives null both when no row matches and when TekstParam is DBNull. GetString
                // requires the column to come back as a string type.
                if (dr.Read() && !dr.IsDBNull(0))
                {
                    wynik = dr.GetString(0);
                }
                return wynik;
            }
        }
        #endregion

        #region IKlasaDziedzinowa Members

        public IKlasaDziedzinowa I_PobierzObiekt(String klucz)
        {
            return null;
        }

        public bool I_SprawdzPoprawnosc(String klucz)
        {
            return false;
        }

        public string I_PobierzOpis(String klucz)
        {
            return "";
        }

        public string I_DajKlucz()
        {
            return "";
        }

        /// <summary>
        /// Delegates to the static DajObiekt and does not use this instance's fields. Gives null
        /// when the pair is not found.
        /// </summary>
        public IParametr DajParametr(int okresO, String parametr)
        {
            return DajObiekt(okresO, parametr);
        }

        /// <summary>
        /// Returns the already loaded tekstParam without querying the database. It can be stale if
        /// the row changed after loading.
        /// </summary>
        public string DajWartosc()
        {
            return this.tekstParam;
        }

        #endregion
    }
}
