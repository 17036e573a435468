/*
 * Maps rows of the XPKD table, keyed by year and PKD symbol, to objects and back. The static
 * database and permission handles must be set through SetBaza and SetUprawnienia before any other
 * member runs. Static methods load the whole table, or one year, into a DataSet with a composite
 * primary key, or fetch one row as an object. Instance methods insert, update and delete the row
 * named by the object's key fields and stamp it with the login and the server time. DataRow2XPKD
 * and the two linear search methods turn DataTable rows back into objects.
 */
using System;
using System.Data;
using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.Standardy;
using Infra.Narzedzia;
using Infra.Formy;

namespace Infra.XInfra
{
    // Obsługa tabeli PKD z kodami PKD
    [InitDb]
    [InitUpr]
    [DbVersion(1, 42)]
    public class XPKD:IKlasaDziedzinowa
    {
        #region Baza i uprawnienia
        /// <summary>
        /// Shared by every instance and null until SetBaza runs; every database method dereferences
        /// it.
        /// </summary>
        static private DostepBd baza;
        /// <summary>
        /// Read for Login in every write, so it must be set, with a non-null Login, before Dopisz,
        /// Modyfikuj or Usun.
        /// </summary>
        static private Uprawnienia upr;

        static public void SetBaza(DostepBd baza1) { baza = baza1; }
        static public void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }
        #endregion

        #region Deklaracje kolumn w tabeli


        /// <summary>
        /// rok and syPKD together form the key used by every query, update and delete in this
        /// class.
        /// </summary>
        public Int32? rok = null;                        //ro
        public String syPKD = null;                      //sy
        public String naPKD = null;                      //na
        public Int32? syPKDDzial = null;                 //syD
        public String oper = null;                       //op
        public DateTime? dataCzas = null;                //da
        #endregion

        #region Konstruktor


        public XPKD(Int32? rok, String syPKD, String naPKD, Int32? syPKDDzial, String oper, DateTime? dataCzas)
        {
            this.rok = rok;
            this.syPKD = syPKD;
            this.naPKD = naPKD;
            this.syPKDDzial = syPKDDzial;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        public XPKD()
        {

        }
        #endregion

        #region Dostep do bazy

        /// <summary>
        /// The select returns lower-case column names. The "Rok" and "SyPKD" lookups rely on
        /// DataColumnCollection falling back to a case-insensitive match. The primary key on (Rok,
        /// SyPKD) lets callers use Rows.Find with both values.
        /// </summary>
        static public DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select rok, syPKD, naPKD, syPKDDzial, oper, dataCzas from XPKD"
                , "XPKD", ds);
            DataColumn[] kol = new DataColumn[2];
            kol[0] = ds.Tables["XPKD"].Columns["Rok"];
            kol[1] = ds.Tables["XPKD"].Columns["SyPKD"];
            ds.Tables["XPKD"].PrimaryKey = kol;
            return ds;
        }



        //dajemy obiekt typu XPKD, czytajac z bazy o zadanym kluczu
        static public XPKD DajObiekt(Int32? rok, String syPKD)
        {
            // The parameter array holds triples of value, DbType and size. For rok 2024 and syPKD
            // "A1" it is {2024, Int16, 2, "A1", AnsiString, 2}. A null value is sent as DBNull
            // with size 1. Only the first matching row is mapped; null is returned when there is
            // none.
            DataTable dt = baza.PolDajDT_DA("select rok, syPKD, naPKD, syPKDDzial, oper, dataCzas from XPKD where Rok=@0 AND SyPKD=@1",
                new object[] { rok == null ? (object)DBNull.Value : rok, DbType.Int16, rok == null ? 1 : 2, syPKD == null ? (object)DBNull.Value : syPKD, DbType.AnsiString, syPKD == null ? 1 : syPKD.Length });
            XPKD jrk = null;
            if (dt.Rows.Count > 0)
                jrk = DataRow2XPKD(dt.Rows[0]);
            return jrk;
        }

        //sprawdza czy w bazie jest jednostka o zadanym kluczu
        static public bool CzyIstnieje(Int32? rok, String syPKD)
        {
            int ile = 0;
            
            // Uses the same key parameter triples as DajObiekt and reports true for any count
            // above zero.
            ile = baza.PolDajInt("select count(*) from XPKD where Rok=@0 AND SyPKD=@1",
                new object[] { rok == null ? (object)DBNull.Value : rok, DbType.Int16, rok == null ? 1 : 2, syPKD == null ? (object)DBNull.Value : syPKD, DbType.AnsiString, syPKD == null ? 1 : syPKD.Length });
            return ile > 0;
        }

        //dopisuje do bazy rekord duplikujacy biezacy obiekt - to w istocie dzialanie statyczne
        public bool Dopisz()
        {
            // The object's oper and dataCzas fields are not sent and are not updated. Oper comes
            // from upr.Login and DataCzas from the server's GetDate(). The method returns true
            // whenever PolBezW returns.
            baza.PolBezW("insert into XPKD(Rok, SyPKD, NaPKD, SyPKDDzial, Oper, DataCzas) values (@0, @1, @2, @3, @4, GetDate())",
                new object[] { rok == null ? (object)DBNull.Value : rok, DbType.Int16, rok == null ? 1 : 2, syPKD == null ? (object)DBNull.Value : syPKD, DbType.AnsiString, syPKD == null ? 1 : syPKD.Length
                    , naPKD == null ? (object)DBNull.Value : naPKD, DbType.AnsiString, naPKD == null ? 1 : naPKD.Length, syPKDDzial == null ? (object)DBNull.Value : syPKDDzial, DbType.Int16, syPKDDzial == null ? 1 : 2
                    , upr.Login, DbType.AnsiString, upr.Login.Length});

            return true;
        }

        //modyfikuje rekord w bazie
        public bool Modyfikuj()
        {
            // The key appears twice, as new values @0/@1 and in the where clause as @5/@6, both
            // taken from the current fields. The key therefore cannot be changed here: editing rok
            // or syPKD makes the update target a different row.
            baza.PolBezW("update XPKD set Rok=@0, SyPKD=@1, NaPKD=@2, SyPKDDzial=@3, Oper=@4, DataCzas=GetDate()"
                + " where Rok=@5 and SyPKD=@6",
                new object[] { rok == null ? (object)DBNull.Value : rok, DbType.Int16, rok == null ? 1 : 2, syPKD == null ? (object)DBNull.Value : syPKD, DbType.AnsiString, syPKD == null ? 1 : syPKD.Length
                    , naPKD == null ? (object)DBNull.Value : naPKD, DbType.AnsiString, naPKD == null ? 1 : naPKD.Length, syPKDDzial == null ? (object)DBNull.Value : syPKDDzial, DbType.Int16, syPKDDzial == null ? 1 : 2
                    , upr.Login, DbType.AnsiString, upr.Login.Length
                    , rok == null ? (object)DBNull.Value : rok, DbType.Int16, rok == null ? 1 : 2, syPKD == null ? (object)DBNull.Value : syPKD, DbType.AnsiString, syPKD == null ? 1 : syPKD.Length});


            return true;
        }

        //usuwa rekord z bazy
        public bool Usun()
        {
            // Only when this call started the transaction (local is true) does it commit or roll
            // back and close the connection. Otherwise that is left to whoever opened it.
            // Modyfikuj runs first, in the same transaction, so the row is stamped with the
            // deleting login and the server time just before it is removed. If either step throws,
            // the transaction is rolled back when local and the exception is rethrown.
            baza.OtworzPolaczenie();
            bool local = baza.OtworzTransakcje();
            
            oper = upr.Login;
            dataCzas = DateTime.Now;
            
            try
            {
                Modyfikuj();

                baza.PolBezW("delete from XPKD where Rok=@0 and SyPKD=@1 ",
                    new object[] { rok == null ? (object)DBNull.Value : rok, DbType.Int16, rok == null ? 1 : 2, syPKD == null ? (object)DBNull.Value : syPKD, DbType.AnsiString, syPKD == null ? 1 : syPKD.Length });
                if (local)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception ex)
            {
                if (local)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw ex;
            }
            return true;
        }


        #endregion

        #region Reczne przetwarzanie DataSet/DataTable

        //tworzy obiekt na podstawie rekordu danych
        static public XPKD DataRow2XPKD(DataRow dr)
        {
            // Each field is filled in its own try, so a missing column or an unparseable value
            // leaves only that field at null. DBNull.ToString() gives "", so a NULL Rok makes
            // Int32.Parse throw and rok stays null. A NULL NaPKD, by contrast, becomes "" rather
            // than null.
            try
            {
                XPKD tmp = new XPKD();
                try { tmp.rok = Int32.Parse(dr["Rok"].ToString()); }
                catch { }
                try { tmp.syPKD = dr["SyPKD"].ToString(); }
                catch { }
                try { tmp.naPKD = dr["NaPKD"].ToString(); }
                catch { }
                try { tmp.syPKDDzial = Int32.Parse(dr["SyPKDDzial"].ToString()); }
                catch { }
                try { tmp.oper = dr["Oper"].ToString(); }
                catch { }
                try { tmp.dataCzas = DateTime.Parse(dr["DataCzas"].ToString()); }
                catch { }
                return tmp;
            }
            catch { return null; }
        }


        /// <summary>
        /// Przeszukuje DataTable w celu odnalezienia parametrów tej samej jednostki
        /// </summary>
        /// <param name="x">Obiekt z parametrami poszukiwanej jednostki</param>
        /// <param name="dt">Obiekt DataTable (źródło) zawierający informacje o wszystkich jednostkach</param>
        /// <returns>Pozycja (indeks) wiersza tablicy DataTable zawierającego informację o poszukiwanej jednostce</returns>
        static public int SzukajPozWDT(XPKD x, DataTable dt)
        {
            // Compares both key parts as strings. Given rows (2023,"A") and (2024,"A") and x =
            // (2024,"A"), the result is 1. A null x.rok becomes "" and so matches a DBNull Rok
            // cell. The method returns -1 when x is null or no row matches.
            if (x != null)
            {
                int index = 0;
                while (index < dt.Rows.Count
                && !(dt.Rows[index]["Rok"].ToString() == x.rok.ToString()
                && dt.Rows[index]["SyPKD"].ToString() == x.syPKD))
                {
                    index++;
                }
                return index == dt.Rows.Count ? -1 : index;
            }
            else return -1;
        }

        /// <summary>
        /// Returns the first row whose named column, as a string, equals wartKolumny. It returns
        /// null when nothing matches, and also when the column does not exist, because the lookup
        /// exception is caught.
        /// </summary>
        static public XPKD SzukajPozWDTPoKolumnie(String nazwaKolumny, String wartKolumny, DataTable dt)
        {
            try
            {
                int index = 0;
                while (index < dt.Rows.Count && dt.Rows[index][nazwaKolumny].ToString() != wartKolumny)
                {
                    index++;
                }
                if (index == dt.Rows.Count)
                    return null;
                return DataRow2XPKD(dt.Rows[index]);
            }
            catch
            {
                return null;
            }
        }


        #endregion

        #region Interfejs do wyboru słownikowego
        /// <summary>
        /// These dictionary-interface members ignore the key and return null, false or an empty
        /// string.
        /// </summary>
        public IKlasaDziedzinowa I_PobierzObiekt(String klucz)
        {
            return null; ;
        }

        public bool I_SprawdzPoprawnosc(String klucz)
        {
            return false;
        }

        public String I_PobierzOpis(String klucz)
        {
            return "";
        }

        public String I_DajKlucz()
        {
            return "";
        }
        #endregion

        /// <summary>
        /// The year is sent as Int32 with size 4, while the other methods send rok as Int16 with
        /// size 2. The resulting table gets the same (Rok, SyPKD) primary key as in DajWszystko.
        /// </summary>
        static public DataSet DajWszystkoRok(DataSet ds, String modul)
        {
            // The year comes from the company period for the given module. When DajOkres returns
            // null, the query matches no rows.
            XOkresyModuly xokm = XOkresyModuly.DajOkres(CntrlXOkresy.okresFirmy.okresO, modul);
            baza.PolDajDS_DA("select rok, syPKD, naPKD, syPKDDzial, oper, dataCzas from XPKD where Rok=@0"
                , "XPKD", ds, new object[] {xokm == null ? (object)DBNull.Value : xokm.rok, DbType.Int32, 4});

            DataColumn[] kol = new DataColumn[2];
            kol[0] = ds.Tables["XPKD"].Columns["Rok"];
            kol[1] = ds.Tables["XPKD"].Columns["SyPKD"];
            ds.Tables["XPKD"].PrimaryKey = kol;
            return ds;
        }
    }
}
