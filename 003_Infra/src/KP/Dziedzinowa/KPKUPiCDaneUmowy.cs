/*
 * Maps one row of the KPKUPiCDaneUmowy table, keyed by TypUmowy, NrEwid and NrUmowy, to an object
 * with one public nullable field per column, and reads, inserts, updates and deletes such rows.
 * All SQL goes through the static DostepBd in baza, and the operator login comes from the static
 * Uprawnienia in upr, so SetBaza, and for updates and deletes also SetUprawnienia, must run before
 * any database method. Reads turn each result row into an object through DataRow2KPKUPiCDaneUmowy.
 * Each query argument is passed as a group of three per @n placeholder: the value (DBNull when the
 * field is null), its DbType and a length.
 */
using System; 
using System.Linq; 
using System.Data; 
using Infra.Bazy;
using Infra.Standardy;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.Narzedzia;
using System.Windows.Forms;
using Infra;

namespace Infra.KP.Dziedzinowa
{
[InitDb, InitUpr()]

public class KPKUPiCDaneUmowy:IKlasaDziedzinowa
{

        /// <summary>
        /// Shared by every instance; any database method dereferences it, so calling one before
        /// SetBaza throws a NullReferenceException.
        /// </summary>
        private static DostepBd baza;
        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        /// <summary>
        /// Supplies Login for the Oper column. Dopisz writes a single space when this is null, but
        /// Modyfikuj and Usun read upr.Login directly and need it set.
        /// </summary>
        private static Uprawnienia upr;
        public static void SetUprawnienia(Uprawnienia upr1)
        {
            upr = upr1;
        }

	/// <summary>
	/// Each field mirrors the column of the same name with an upper-case first letter; null means
	/// the column is NULL.
	/// </summary>
	public char? typUmowy = null; 
	public int? nrEwid = null; 
	public string nrUmowy = null; 
	public string nrWlasnyUmowy = null; 
	public DateTime? dataZawarcia = null; 
	public bool? czyOdInnegoPracodawcy = null; 
	public string nazwaInnegoPracodawcy = null; 
	public DateTime? dataZawarciaUInnegoPracodaw = null; 
	public DateTime? dataPrzekazOdInnegoPracodaw = null; 
	public string podstawaPrawnaPrzekaz = null; 
	public string oper = null; 
	public DateTime? dataCzas = null; 


    /// <summary>
    /// Copies the arguments as given, with no checks; the first three together form the row key
    /// used by every lookup, update and delete.
    /// </summary>
    public KPKUPiCDaneUmowy(char? typUmowy, int? nrEwid, string nrUmowy, string nrWlasnyUmowy, DateTime? dataZawarcia, bool? czyOdInnegoPracodawcy, string nazwaInnegoPracodawcy, DateTime? dataZawarciaUInnegoPracodaw, DateTime? dataPrzekazOdInnegoPracodaw, string podstawaPrawnaPrzekaz, string oper, DateTime? dataCzas)
    {

	    this.typUmowy = typUmowy; 
	    this.nrEwid = nrEwid; 
	    this.nrUmowy = nrUmowy; 
	    this.nrWlasnyUmowy = nrWlasnyUmowy; 
	    this.dataZawarcia = dataZawarcia; 
	    this.czyOdInnegoPracodawcy = czyOdInnegoPracodawcy; 
	    this.nazwaInnegoPracodawcy = nazwaInnegoPracodawcy; 
	    this.dataZawarciaUInnegoPracodaw = dataZawarciaUInnegoPracodaw; 
	    this.dataPrzekazOdInnegoPracodaw = dataPrzekazOdInnegoPracodaw; 
	    this.podstawaPrawnaPrzekaz = podstawaPrawnaPrzekaz; 
	    this.oper = oper; 
	    this.dataCzas = dataCzas; 
	}


        /// <summary>
        /// Leaves every field null; DataRow2KPKUPiCDaneUmowy fills it afterwards.
        /// </summary>
        public KPKUPiCDaneUmowy() { }



        /**
         * Pobiera do datasetu wszystkie wiersze z bazy danych
         * @param ds Dataset do którego dodajemy wiersze
         * @return Dataset z dodanymi wierszami
         */
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select typUmowy, nrEwid, nrUmowy, nrWlasnyUmowy, dataZawarcia, czyOdInnegoPracodawcy, nazwaInnegoPracodawcy, dataZawarciaUInnegoPracodaw, dataPrzekazOdInnegoPracodaw, podstawaPrawnaPrzekaz, oper, dataCzas from KPKUPiCDaneUmowy", "KPKUPiCDaneUmowy", ds);
            // The select returns lower-case names such as typUmowy, while the key is built from
            // TypUmowy; the column collection lookup ignores case here, so the three key columns
            // are found. Setting the key also makes the table reject two rows with the same key.
            ds.Tables["KPKUPiCDaneUmowy"].PrimaryKey = new DataColumn[] {ds.Tables["KPKUPiCDaneUmowy"].Columns["TypUmowy"], ds.Tables["KPKUPiCDaneUmowy"].Columns["NrEwid"], ds.Tables["KPKUPiCDaneUmowy"].Columns["NrUmowy"]};
            return ds;
        }

        public static KPKUPiCDaneUmowy DajObiekt(char? typUmowy, int? nrEwid, string nrUmowy)
        {
            // Filters on all three key columns. A char is sent with length 1 and an int with
            // length 4, while strings send their actual length, for example 5 for "U/123".
            DataTable dt = baza.PolDajDT_DA("select typUmowy, nrEwid, nrUmowy, nrWlasnyUmowy, dataZawarcia, czyOdInnegoPracodawcy, nazwaInnegoPracodawcy, dataZawarciaUInnegoPracodaw, dataPrzekazOdInnegoPracodaw, podstawaPrawnaPrzekaz, oper, dataCzas from KPKUPiCDaneUmowy where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2", typUmowy == null ? System.DBNull.Value : (object)typUmowy, DbType.StringFixedLength, typUmowy == null ? 1 : 1, nrEwid == null ? System.DBNull.Value : (object)nrEwid, DbType.Int32, nrEwid == null ? 1 : 4, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : nrUmowy.Length);
            KPKUPiCDaneUmowy x = null;
            // No match gives null; otherwise only the first row is converted.
            if (dt.Rows.Count > 0)
                x = DataRow2KPKUPiCDaneUmowy(dt.Rows[0]);

            return x;
        }

        /**
	    * Sprawdza czy w bazie danych istnieje row z podanymi wartościami pól, przyjmującymi funkcję unikalnego klucza dla tabeli.
	    *
	    * @param typUmowy Wartość kolumny TypUmowy
	    * @param nrEwid Wartość kolumny NrEwid
	    * @param nrUmowy Wartość kolumny NrUmowy
	    * @return Czy row istnieje?
	    */
        public static bool CzyIstnieje(char? typUmowy, int? nrEwid, string nrUmowy)
        {

	        int n_row;

            // Counts the rows with the same key, so any count above zero, not exactly one, gives
            // true.
            n_row = baza.PolDajInt("select count(*) from KPKUPiCDaneUmowy where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2", typUmowy == null ? System.DBNull.Value : (object)typUmowy, DbType.StringFixedLength, typUmowy == null ? 1 : 1, nrEwid == null ? System.DBNull.Value : (object)nrEwid, DbType.Int32, nrEwid == null ? 1 : 4, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : nrUmowy.Length);
	        return  n_row > 0;
        }

        /**
        * Dopisuje nowy wiersz do tabeli zapisującej Obiekt Klasy Dziedzinowej
	    * @return Czy pomyślnie dodano wiersz.
        */
        public bool Dopisz()
        {
            // DataCzas is set by the server through GetDate(), so the dataCzas field is not
            // written, and Oper comes from upr rather than the oper field.
            baza.PolBezW("insert into KPKUPiCDaneUmowy(TypUmowy, NrEwid, NrUmowy, NrWlasnyUmowy, DataZawarcia, CzyOdInnegoPracodawcy, NazwaInnegoPracodawcy, DataZawarciaUInnegoPracodaw, DataPrzekazOdInnegoPracodaw, PodstawaPrawnaPrzekaz, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, GetDate())", typUmowy == null ? System.DBNull.Value : (object)typUmowy, DbType.StringFixedLength, typUmowy == null ? 1 : 1, nrEwid == null ? System.DBNull.Value : (object)nrEwid, DbType.Int32, nrEwid == null ? 1 : 4, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : nrUmowy.Length, nrWlasnyUmowy == null ? System.DBNull.Value : (object)nrWlasnyUmowy, DbType.AnsiString, nrWlasnyUmowy == null ? 1 : nrWlasnyUmowy.Length, dataZawarcia == null ? System.DBNull.Value : (object)dataZawarcia, DbType.DateTime, dataZawarcia == null ? 1 : 4, czyOdInnegoPracodawcy == null ? System.DBNull.Value : (object)czyOdInnegoPracodawcy, DbType.Boolean, czyOdInnegoPracodawcy == null ? 1 : 1, nazwaInnegoPracodawcy == null ? System.DBNull.Value : (object)nazwaInnegoPracodawcy, DbType.AnsiString, nazwaInnegoPracodawcy == null ? 1 : nazwaInnegoPracodawcy.Length, dataZawarciaUInnegoPracodaw == null ? System.DBNull.Value : (object)dataZawarciaUInnegoPracodaw, DbType.DateTime, dataZawarciaUInnegoPracodaw == null ? 1 : 4, dataPrzekazOdInnegoPracodaw == null ? System.DBNull.Value : (object)dataPrzekazOdInnegoPracodaw, DbType.DateTime, dataPrzekazOdInnegoPracodaw == null ? 1 : 4, podstawaPrawnaPrzekaz == null ? System.DBNull.Value : (object)podstawaPrawnaPrzekaz, DbType.AnsiString, podstawaPrawnaPrzekaz == null ? 1 : podstawaPrawnaPrzekaz.Length, upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : upr.Login.Length);
            // Returns true unconditionally once PolBezW returns.
            return true;
        }

        /**
        * Zapisuje zmiany w wierszu tabeli zapisującej Obiekt Klasy Dziedzinowej
	    * @return Czy pomyślnie zapisano.
        */
        public bool Modyfikuj()
        {
            // The WHERE clause uses the same key fields that the SET clause writes, so the key
            // columns are rewritten with their current values. Changing typUmowy, nrEwid or
            // nrUmowy on the object before calling this makes it target a different row instead of
            // renaming this one.
            baza.PolBezW("update KPKUPiCDaneUmowy set TypUmowy=@0, NrEwid=@1, NrUmowy=@2, NrWlasnyUmowy=@3, DataZawarcia=@4, CzyOdInnegoPracodawcy=@5, NazwaInnegoPracodawcy=@6, DataZawarciaUInnegoPracodaw=@7, DataPrzekazOdInnegoPracodaw=@8, PodstawaPrawnaPrzekaz=@9, Oper=@10, DataCzas=GetDate() where TypUmowy=@11 and NrEwid=@12 and NrUmowy=@13", typUmowy == null ? System.DBNull.Value : (object)typUmowy, DbType.StringFixedLength, typUmowy == null ? 1 : 1, nrEwid == null ? System.DBNull.Value : (object)nrEwid, DbType.Int32, nrEwid == null ? 1 : 4, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : nrUmowy.Length, nrWlasnyUmowy == null ? System.DBNull.Value : (object)nrWlasnyUmowy, DbType.AnsiString, nrWlasnyUmowy == null ? 1 : nrWlasnyUmowy.Length, dataZawarcia == null ? System.DBNull.Value : (object)dataZawarcia, DbType.DateTime, dataZawarcia == null ? 1 : 4, czyOdInnegoPracodawcy == null ? System.DBNull.Value : (object)czyOdInnegoPracodawcy, DbType.Boolean, czyOdInnegoPracodawcy == null ? 1 : 1, nazwaInnegoPracodawcy == null ? System.DBNull.Value : (object)nazwaInnegoPracodawcy, DbType.AnsiString, nazwaInnegoPracodawcy == null ? 1 : nazwaInnegoPracodawcy.Length, dataZawarciaUInnegoPracodaw == null ? System.DBNull.Value : (object)dataZawarciaUInnegoPracodaw, DbType.DateTime, dataZawarciaUInnegoPracodaw == null ? 1 : 4, dataPrzekazOdInnegoPracodaw == null ? System.DBNull.Value : (object)dataPrzekazOdInnegoPracodaw, DbType.DateTime, dataPrzekazOdInnegoPracodaw == null ? 1 : 4, podstawaPrawnaPrzekaz == null ? System.DBNull.Value : (object)podstawaPrawnaPrzekaz, DbType.AnsiString, podstawaPrawnaPrzekaz == null ? 1 : podstawaPrawnaPrzekaz.Length, upr.Login, DbType.AnsiString, upr.Login.Length, typUmowy == null ? System.DBNull.Value : (object)typUmowy, DbType.StringFixedLength, typUmowy == null ? 1 : 1, nrEwid == null ? System.DBNull.Value : (object)nrEwid, DbType.Int32, nrEwid == null ? 1 : 4, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : nrUmowy.Length);
            return true;
        }

        /**
        * Usuwa ten wiersz z bazy danych
        */
        public bool Usun()
        {
            // These assignments change only the object in memory; the following Modyfikuj takes
            // Oper from upr.Login and DataCzas from GetDate().
            oper = upr.Login;
            dataCzas = DateTime.Now;
            baza.OtworzPolaczenie();
            // czyTransakcja is true when this call opened the transaction. Only then does the
            // method commit or roll back and close the connection; otherwise it leaves both open.
            bool czyTransakcja = baza.OtworzTransakcje();
            try
            {
                // Stamps the row with the current operator and server time before deleting it,
                // inside the same transaction, so a failed delete also rolls back the stamp.
                this.Modyfikuj();
                // Deletes by the same three key values, so every row matching them is removed.
                baza.PolBezW("delete from KPKUPiCDaneUmowy where TypUmowy=@0 and NrEwid=@1 and NrUmowy=@2 ", typUmowy == null ? System.DBNull.Value : (object)typUmowy, DbType.StringFixedLength, typUmowy == null ? 1 : 1, nrEwid == null ? System.DBNull.Value : (object)nrEwid, DbType.Int32, nrEwid == null ? 1 : 4, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : nrUmowy.Length);
                if ( czyTransakcja )
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception ex)
            {
                // Rolls back only a transaction this call opened, then passes the exception on to
                // the caller.
                if ( czyTransakcja )
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw ex;
            }
            return true;
        }

        /**
         * Konwertuje DataRow w obiekt klasy KPKUPiCDaneUmowy.
         * @param dr Wiersz bazy danych.
         * @return Obiekt klasy KPKUPiCDaneUmowy
         */
        public static KPKUPiCDaneUmowy DataRow2KPKUPiCDaneUmowy(DataRow dr)
        {
            // Each column is read inside its own try, so a value that fails to convert leaves just
            // that field null and the rest still load. The outer catch returns null for anything
            // that fails outside those blocks.
            try
            {
                KPKUPiCDaneUmowy x = new KPKUPiCDaneUmowy();

                try
                {
                    // Keeps only the first character of the text. For example "U" gives 'U'; an
                    // empty string throws on [0], so typUmowy stays null.
                    x.typUmowy = dr.IsNull("TypUmowy") ? null : (char?)dr["TypUmowy"].ToString()[0];
                }
                catch { }

                try
                {
                    // Goes through text and Int32.Parse, so a stored 42 becomes 42, and text that
                    // is not a whole number leaves nrEwid null.
                    x.nrEwid = dr.IsNull("NrEwid") ? null : (int?)Int32.Parse(dr["NrEwid"].ToString());
                }
                catch { }

                try
                {
                    x.nrUmowy = dr.IsNull("NrUmowy") ? null: dr["NrUmowy"].ToString();
                }
                catch { }

                try
                {
                    x.nrWlasnyUmowy = dr.IsNull("NrWlasnyUmowy") ? null: dr["NrWlasnyUmowy"].ToString();
                }
                catch { }

                try
                {
                    // Converts through text and DateTime.Parse, which reads the text using the
                    // current culture's date format.
                    x.dataZawarcia = dr.IsNull("DataZawarcia") ? null : (DateTime?)DateTime.Parse(dr["DataZawarcia"].ToString());
                }
                catch { }

                try
                {
                    // bool.Parse accepts only "True" or "False" in any letter case. Those are the
                    // words a boxed bool gives from ToString, but a numeric 0 or 1 would leave the
                    // field null.
                    x.czyOdInnegoPracodawcy = dr.IsNull("CzyOdInnegoPracodawcy") ? null : (bool?)bool.Parse(dr["CzyOdInnegoPracodawcy"].ToString());
                }
                catch { }

                try
                {
                    x.nazwaInnegoPracodawcy = dr.IsNull("NazwaInnegoPracodawcy") ? null: dr["NazwaInnegoPracodawcy"].ToString();
                }
                catch { }

                try
                {
                    x.dataZawarciaUInnegoPracodaw = dr.IsNull("DataZawarciaUInnegoPracodaw") ? null : (DateTime?)DateTime.Parse(dr["DataZawarciaUInnegoPracodaw"].ToString());
                }
                catch { }

                try
                {
                    x.dataPrzekazOdInnegoPracodaw = dr.IsNull("DataPrzekazOdInnegoPracodaw") ? null : (DateTime?)DateTime.Parse(dr["DataPrzekazOdInnegoPracodaw"].ToString());
                }
                catch { }

                try
                {
                    x.podstawaPrawnaPrzekaz = dr.IsNull("PodstawaPrawnaPrzekaz") ? null: dr["PodstawaPrawnaPrzekaz"].ToString();
                }
                catch { }

                try
                {
                    x.oper = dr.IsNull("Oper") ? null: dr["Oper"].ToString();
                }
                catch { }

                try
                {
                    x.dataCzas = dr.IsNull("DataCzas") ? null : (DateTime?)DateTime.Parse(dr["DataCzas"].ToString());
                }
                catch { }
                return x;
            }
            catch
            {
                return null;
            }
        }

        /**
	     * Wyszukuje obiekt tej klasy w DataTable.zakresie Klasy
	     * @param x Szukany poszukiwany obiekt
	     * @param dt Tabela, w której ma szukać
	     * @return pozycja obiektu znalezionego (-1 przy nieznalezieniu)
	     */
	    public static int SzukajPozWDT(KPKUPiCDaneUmowy x, DataTable dt)
	    {
		    // A null object is never found and gives -1 without reading the table.
		    if ( x != null )
		    {
		       int i=0;
		       // Compares the string forms of the three key values. A null field and a DBNull cell
		       // both give "", so they match each other. For example x with typUmowy 'U', nrEwid 7
		       // and nrUmowy "A1" matches a row whose cells print as "U", "7" and "A1".
		       while( i < dt.Rows.Count && (dt.Rows[i]["TypUmowy"].ToString() != x.typUmowy.ToString() || dt.Rows[i]["NrEwid"].ToString() != x.nrEwid.ToString() || dt.Rows[i]["NrUmowy"].ToString() != (x.nrUmowy ?? "")) ) {
		    	   i++;
		       }
		       // The loop stops at the first match, so with duplicate keys the lowest index is
		       // returned; reaching Rows.Count means no match and gives -1.
		       return i==dt.Rows.Count?-1:i;
		    }
		    else
		    	return -1;
	    }

	    /**
	     * Znajduje obiekt w DataTable po wartości jednej kolumny
	     * @param nazwaKolumny
	     * @param wartKolumny
	     * @param dt Tabela, z której pobiera dane
	     * @return Obiekt klasy określonej w słowie kluczowym <b>class</b>
	     */
	    public static KPKUPiCDaneUmowy SzukajPozWDTPoKolumnie(String nazwaKolumny, string wartKolumny, DataTable dt)
	    {
            try
            {
                int i = 0;
                // Compares text exactly and case-sensitively against the column's string form, so
                // a DBNull cell matches only "", and the first matching row wins.
                while (i<dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                {
                    i++;
                }
                if (i == dt.Rows.Count)
                    return null;
                return DataRow2KPKUPiCDaneUmowy(dt.Rows[i]);
            }
            catch { return null; }
	    }

                /// <summary>
                /// Returns null for every key, so this lookup finds nothing for this class.
                /// </summary>
                public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
                {
                    return null;
                }

                /// <summary>
                /// Reports every key as invalid.
                /// </summary>
                public bool I_SprawdzPoprawnosc(string klucz)
                {
                    return false;
                }

                /// <summary>
                /// Returns an empty description for every key.
                /// </summary>
                public string I_PobierzOpis(string klucz)
                {
                    return "";
                }

                /// <summary>
                /// Returns an empty key regardless of the field values.
                /// </summary>
                public string I_DajKlucz()
                {
                    return "";
                }
                }

}
