/*
 * Maps rows of the XMediaInstal table, keyed by GrMedia, to objects of this class and writes
 * changes back through a shared static database access object. The static members read the whole
 * table into a DataSet, load one object by key, or check whether a key exists. The instance
 * methods insert, update or delete the row for the object's own GrMedia. SetBaza must be called
 * before any database call, and SetUprawnienia before Dopisz, Modyfikuj or Usun, because the Oper
 * column is always filled from the current login. The helper methods turn DataRows into objects
 * and search loaded DataTables.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using Infra.Bazy;
using Infra.Standardy;
using Infra.Formy;
using System.Data.SqlClient;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	[InitDb]
    [InitUpr]
	public class XMediaInstal: IKlasaDziedzinowa
	{
	    //pola składowe
	       
	    private static DostepBd baza;
	    public static void SetBaza(DostepBd baza1)
	    {
	    baza=baza1;
	    }
	
	    private static Uprawnienia upr;
	    public static void SetUprawnienia(Uprawnienia upr1)
	    {
	    upr = upr1;
	    }

	    public string grMedia=null;
	    public string naGrMedia=null;
	    public string naSkrMed=null;
	    public Char? typMedia=null;
	    public string opis=null;
	    public string oper=null;
	    public DateTime? dataCzas=null;

	    //konstruktory

	    public XMediaInstal
	    (string grMedia,string naGrMedia,string naSkrMed,Char? typMedia,string opis,string oper,DateTime? dataCzas)
	    {
	        this.grMedia=grMedia;
	        this.naGrMedia=naGrMedia;
	        this.naSkrMed=naSkrMed;
	        this.typMedia=typMedia;
	        this.opis=opis;
	        this.oper=oper;
	        this.dataCzas=dataCzas;
	    }
	    
	    public XMediaInstal()
	    {
	    }


		#region metody statyczne

		/// <summary>
		/// Fills or refreshes the "XMediaInstal" table in the given set. It then sets GrMedia as
		/// the primary key, so rows can be found by key with Rows.Find. The column lookup still
		/// matches the selected "grMedia", because DataColumnCollection falls back to a
		/// case-insensitive name match.
		/// </summary>
		public static DataSet DajWszystko(DataSet ds)
		{
			baza.PolDajDS_DA("select grMedia, naGrMedia, naSkrMed, typMedia, opis, oper, dataCzas from XMediaInstal", "XMediaInstal", ds);
    		ds.Tables["XMediaInstal"].PrimaryKey = new DataColumn[] { ds.Tables["XMediaInstal"].Columns["GrMedia"] };
			return ds;
		}

		public static XMediaInstal DajObiekt(string grMedia)
		{
		    // Each query parameter is passed as a triple of value, DbType and size. A null string
		    // goes as DBNull with size 1, and otherwise the size is the string length, so "AB"
		    // gives size 2. Only the first matching row is used, and the method returns null when
		    // no row matches.
		    DataTable dt = baza.PolDajDT_DA("select grMedia, naGrMedia, naSkrMed, typMedia, opis, oper, dataCzas from XMediaInstal where GrMedia=@0", (object)grMedia ?? DBNull.Value, System.Data.DbType.AnsiString, grMedia==null ? 1 : grMedia.Length);
		    XMediaInstal x = null;
		    if (dt.Rows.Count>0)
		    x=DataRow2XMediaInstal(dt.Rows[0]);
		    return x;
		}

	
		public static bool CzyIstnieje(string grMedia)
		{
			int i=0;
			
			i=baza.PolDajInt("select count(*) from XMediaInstal where GrMedia=@0", (object)grMedia ?? DBNull.Value, System.Data.DbType.AnsiString, grMedia==null ? 1 : grMedia.Length);
			
			return (i>0);
		}

        #endregion
	    

        #region metody stałe

        #region metody podstawowe

        //dopisanie do bazy
        public bool Dopisz()
        {
            // The oper and dataCzas fields are ignored here. Oper is written from upr.Login, and
            // DataCzas comes from the server clock through GetDate().
            baza.PolBezW("insert into XMediaInstal(GrMedia, NaGrMedia, NaSkrMed, TypMedia, Opis, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, GetDate())", (object)grMedia ?? DBNull.Value, System.Data.DbType.AnsiString, grMedia==null ? 1 : grMedia.Length, (object)naGrMedia ?? DBNull.Value, System.Data.DbType.AnsiString, naGrMedia==null ? 1 : naGrMedia.Length, (object)naSkrMed ?? DBNull.Value, System.Data.DbType.AnsiString, naSkrMed==null ? 1 : naSkrMed.Length, typMedia==null?DBNull.Value:(object)typMedia, System.Data.DbType.StringFixedLength, typMedia==null ? 1 : 1, (object)opis ?? DBNull.Value, System.Data.DbType.AnsiString, opis==null ? 1 : opis.Length, upr.Login, System.Data.DbType.AnsiString, upr.Login.Length);
            return true;
        }

        //modyfikacja bazy
        public bool Modyfikuj()
        {
            // GrMedia is both set and used in the WHERE clause from the same field, so an update
            // can never change the key. Changing grMedia on the object makes the update target a
            // different row.
            baza.PolBezW("update XMediaInstal set GrMedia=@0, NaGrMedia=@1, NaSkrMed=@2, TypMedia=@3, Opis=@4, Oper=@5, DataCzas=GetDate() where GrMedia=@6", (object)grMedia ?? DBNull.Value, System.Data.DbType.AnsiString, grMedia==null ? 1 : grMedia.Length, (object)naGrMedia ?? DBNull.Value, System.Data.DbType.AnsiString, naGrMedia==null ? 1 : naGrMedia.Length, (object)naSkrMed ?? DBNull.Value, System.Data.DbType.AnsiString, naSkrMed==null ? 1 : naSkrMed.Length, typMedia==null?DBNull.Value:(object)typMedia, System.Data.DbType.StringFixedLength, typMedia==null ? 1 : 1, (object)opis ?? DBNull.Value, System.Data.DbType.AnsiString, opis==null ? 1 : opis.Length, upr.Login, System.Data.DbType.AnsiString, upr.Login.Length, (object)grMedia ?? DBNull.Value, System.Data.DbType.AnsiString, grMedia==null ? 1 : grMedia.Length);
            return true;
        }

        //usuniecie (ew.oznacz. jako usunięty)		
        public bool Usun()
        {
            baza.OtworzPolaczenie();
            // The commit and the closing are done here only when this call opened the transaction.
            // When it joined an outer transaction, the caller decides the outcome.
            bool wewTrans = baza.OtworzTransakcje();
    		oper = upr.Login;
    		dataCzas = DateTime.Now;
            try
            {
               	// The row is first updated, which stamps Oper and DataCzas with the current login
               	// and time, and is then deleted. Both statements run in the same transaction.
               	Modyfikuj();
				baza.PolBezW("delete from XMediaInstal where GrMedia=@0 ", (object)grMedia ?? DBNull.Value, System.Data.DbType.AnsiString, grMedia==null ? 1 : grMedia.Length);
                if (wewTrans)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }

            }
            catch (Exception ex)
            {
                if (wewTrans)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw ex;
            }
            return true;
        }

        #endregion

        #region metody pomocnicze

        /// <summary>
        /// Zamiana wszystkich kolumn DataRow na obiekt typu XMediaInstal
        /// </summary>
        public static XMediaInstal DataRow2XMediaInstal(DataRow dr)
        {
            try
            {
            	XMediaInstal x = new XMediaInstal();
            	// Each column is read in its own try block, so a missing or unreadable column
            	// leaves only that field null. A DBNull TypMedia becomes "", and indexing [0]
            	// throws, so typMedia stays null. In the same way, a DBNull DataCzas parses "" and
            	// fails, leaving dataCzas null.
            	try{x.grMedia = dr["GrMedia"].ToString();}
            	catch{}
            	try{x.naGrMedia = dr["NaGrMedia"].ToString();}
            	catch{}
            	try{x.naSkrMed = dr["NaSkrMed"].ToString();}
            	catch{}
            	try{x.typMedia = dr["TypMedia"].ToString()[0];}
            	catch{}
            	try{x.opis = dr["Opis"].ToString();}
            	catch{}
            	try{x.oper = dr["Oper"].ToString();}
            	catch{}
            	try{x.dataCzas = DateTime.Parse(dr["DataCzas"].ToString());}
            	catch{}
            	return x;
            }
            catch
            {
                return null;
            }
        }


        public static int SzukajPozWDT(XMediaInstal x, DataTable dt)
        {
            if (x != null)
            {
                int i = 0;
                // Linear scan comparing GrMedia as text. For example, with three rows and a match
                // in the second, the loop stops at i=1 and returns 1. With no match, i reaches 3
                // and -1 is returned.
                while (i < dt.Rows.Count && dt.Rows[i]["GrMedia"].ToString() != x.grMedia.ToString())
                    i++;
                return (i == dt.Rows.Count ? -1 : i);
            }
            else
                return -1;
        }

        public static XMediaInstal SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
                int i = 0;
                // Same scan on any named column, comparing its text form. A missing column name
                // throws inside the try block, which gives null.
                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                    i++;
                if (i == dt.Rows.Count)
                    return null;
                else
                    return XMediaInstal.DataRow2XMediaInstal(dt.Rows[i]);
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #endregion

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

	}
}
