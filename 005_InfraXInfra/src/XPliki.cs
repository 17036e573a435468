/*
 * Maps rows of the XPliki table to objects and back. Each row is a stored file with name,
 * description, bytes, content type and audit fields, keyed by an integer id that the database
 * assigns on insert. Static handles set through SetBaza and SetUprawnienia must be in place before
 * any query. Static methods load the table into a DataSet or fetch one row by id. Instance methods
 * insert, update or delete the row named by idPliku. Dopisz writes the new id back into the
 * object, which is how CntrlXPliki.DodajPlik returns a record that can later be found or deleted.
 * DataRow2XPliki turns database nulls into C# nulls.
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
    // Obsługa tabeli z plikami
    [InitDb]
    [InitUpr]
    public class XPliki:IKlasaDziedzinowa
    {
        #region Baza i uprawnienia
        /// <summary>
        /// Shared by every instance and null until SetBaza runs; every database method dereferences
        /// it.
        /// </summary>
        static private DostepBd baza;
        /// <summary>
        /// Read for Login in Dopisz, Modyfikuj and Usun, so it must be set, with a non-null Login,
        /// before any write.
        /// </summary>
        static private Uprawnienia upr;

        static public void SetBaza(DostepBd baza1) { baza = baza1; }
        static public void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }
        #endregion

        #region Deklaracje kolumn w tabeli


        /// <summary>
        /// Null on a new object until Dopisz assigns it from the inserted row's identity value.
        /// </summary>
        public Int32? idPliku = null;                    //id
        public String nazwaPliku = null;                 //na
        public String opis = null;                       //o
        /// <summary>
        /// Holds the whole file content in memory; it is null when the database value is NULL.
        /// </summary>
        public Byte[] plik = null;                       //p
        public String typPliku = null;                   //ty
        public String oper = null;                       //op
        public DateTime? dataCzas = null;                //da
        #endregion

        #region Konstruktor


        public XPliki(Int32? idPliku, String nazwaPliku, String opis, Byte[] plik, String typPliku, String oper, DateTime? dataCzas)
        {
            this.idPliku = idPliku;
            this.nazwaPliku = nazwaPliku;
            this.opis = opis;
            this.plik = plik;
            this.typPliku = typPliku;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        public XPliki()
        {

        }
        #endregion

        #region Dostep do bazy

        /// <summary>
        /// Unlike XPKD, the primary key here is the single IdPliku column, so Rows.Find takes just
        /// the id. The lower-case "idPliku" column is found through the column collection's
        /// case-insensitive fallback.
        /// </summary>
        static public DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select idPliku, nazwaPliku, opis, plik, typPliku, oper, dataCzas from XPliki"
    , "XPliki", ds);
            DataColumn[] kol = new DataColumn[1];
            kol[0] = ds.Tables["XPliki"].Columns["IdPliku"];
            ds.Tables["XPliki"].PrimaryKey = kol;
            return ds;
        }



        //dajemy obiekt typu XPliki, czytajac z bazy o zadanym kluczu
        static public XPliki DajObiekt(Int32? idPliku)
        {
            // The id travels as an Int32 of size 4, so idPliku 7 is sent as {7, DbType.Int32, 4}.
            // Only the first row is mapped; null is returned when there is none.
            DataTable dt = baza.PolDajDT_DA("select idPliku, nazwaPliku, opis, plik, typPliku, oper, dataCzas from XPliki where IdPliku=@0",
                new object[] { idPliku == null ? (object)DBNull.Value : idPliku, DbType.Int32, idPliku == null ? 1 : 4 });
           XPliki jrk = null;
            if (dt.Rows.Count > 0)
                jrk = DataRow2XPliki(dt.Rows[0]);
            return jrk;
        }

        //sprawdza czy w bazie jest jednostka o zadanym kluczu
        static public bool CzyIstnieje(Int32? idPliku)
        {
            int ile = 0;
            
            // Uses the same single-id parameter as DajObiekt and reports true for any count above
            // zero.
            ile = baza.PolDajInt("select count(*) from XPliki where IdPliku=@0",
                new object[] { idPliku == null ? (object)DBNull.Value : idPliku, DbType.Int32, idPliku == null ? 1 : 4 });
            return ile > 0;
        }

        //dopisuje do bazy rekord duplikujacy biezacy obiekt - to w istocie dzialanie statyczne
        public bool Dopisz()
        {
            // The insert and SELECT @@IDENTITY run as one batch. The scalar that PolDajInt returns
            // becomes idPliku, so the object can go straight to Modyfikuj or Usun. Binary size is
            // the byte count: a 2048-byte file is sent with size 2048. Oper comes from upr.Login
            // and DataCzas from the server's GetDate().
            idPliku = baza.PolDajInt("insert into XPliki(NazwaPliku, Opis, Plik, TypPliku, Oper, DataCzas) values (@0, @1, @2, @3, @4, GetDate()); SELECT @@IDENTITY",
                new object[] { nazwaPliku == null ? (object)DBNull.Value : nazwaPliku, DbType.AnsiString, nazwaPliku == null ? 1 : nazwaPliku.Length
                    , opis == null ? (object)DBNull.Value : opis, DbType.AnsiString, opis == null ? 1 : opis.Length
                    , plik == null ? (object)DBNull.Value : plik, DbType.Binary, plik == null ? 1 : plik.Length, typPliku == null ? (object)DBNull.Value : typPliku, DbType.AnsiString, typPliku == null ? 1 : typPliku.Length
                    , upr.Login, DbType.AnsiString, upr.Login.Length});

            return true;
        }

        //modyfikuje rekord w bazie
        public bool Modyfikuj()
        {
            // Rewrites every column, including the full byte array, on the row chosen by idPliku.
            // The object's oper and dataCzas fields are not sent; the login and server time are
            // written instead.
            baza.PolBezW("update XPliki set NazwaPliku=@0, Opis=@1, Plik=@2, TypPliku=@3, Oper=@4, DataCzas=GetDate() where IdPliku=@5",
                new object[] { nazwaPliku == null ? (object)DBNull.Value : nazwaPliku, DbType.AnsiString, nazwaPliku == null ? 1 : nazwaPliku.Length
                , opis == null ? (object)DBNull.Value : opis, DbType.AnsiString, opis == null ? 1 : opis.Length
                , plik == null ? (object)DBNull.Value : plik, DbType.Binary, plik == null ? 1 : plik.Length, typPliku == null ? (object)DBNull.Value : typPliku, DbType.AnsiString, typPliku == null ? 1 : typPliku.Length
                    , upr.Login, DbType.AnsiString, upr.Login.Length
                    , idPliku == null ? (object)DBNull.Value : idPliku, DbType.Int32, idPliku == null ? 1 : 4 });


            return true;
        }

        //usuwa rekord z bazy
        public bool Usun()
        {
            // The transaction is closed only when this call opened it (local is true). The update
            // and the delete run in that transaction, so the row is stamped with the deleting
            // login and time just before removal. On failure it rolls back when local and
            // rethrows.
            baza.OtworzPolaczenie();
            bool local = baza.OtworzTransakcje();
            
            oper = upr.Login;
            dataCzas = DateTime.Now;
            
            try
            {
                Modyfikuj();

                baza.PolBezW("delete from XPliki where IdPliku=@0 ",
                    new object[] { idPliku == null ? (object)DBNull.Value : idPliku, DbType.Int32, idPliku == null ? 1 : 4 });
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
        static public XPliki DataRow2XPliki(DataRow dr)
        {
            // Each field is read in its own try, so one bad column does not stop the others.
            // IsNull checks turn database NULLs into C# nulls: a NULL Opis gives opis null, not ""
            // as XPKD would. The Plik value is cast directly to Byte[].
            try
            {
                XPliki tmp = new XPliki();
                try { tmp.idPliku = dr.IsNull("IdPliku") ? null : (Int32?)Int32.Parse(dr["IdPliku"].ToString()); }
                catch { }
                try { tmp.nazwaPliku = dr.IsNull("NazwaPliku") ? null : (String)dr["NazwaPliku"].ToString(); }
                catch { }
                try { tmp.opis = dr.IsNull("Opis") ? null : (String)dr["Opis"].ToString(); }
                catch { }
                try { tmp.plik = dr.IsNull("Plik") ? null : (Byte[])dr["Plik"]; }
                catch { }
                try { tmp.typPliku = dr.IsNull("TypPliku") ? null : (String)dr["TypPliku"].ToString(); }
                catch { }
                try { tmp.oper = dr.IsNull("Oper") ? null : (String)dr["Oper"].ToString(); }
                catch { }
                try { tmp.dataCzas = dr.IsNull("DataCzas") ? null : (DateTime?)DateTime.Parse(dr["DataCzas"].ToString()); }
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
        static public int SzukajPozWDT(XPliki x, DataTable dt)
        {
            // Compares ids as strings. A null x.idPliku becomes "" and so matches a DBNull id
            // cell. Returns -1 when x is null or no row matches.
            if (x != null)
            {
                int index = 0;
                while (index < dt.Rows.Count
                && dt.Rows[index]["IdPliku"].ToString() != x.idPliku.ToString())
                {
                    index++;
                }
                return index == dt.Rows.Count ? -1 : index;
            }
            else return -1;
        }

        /// <summary>
        /// Returns the first row whose named column, as a string, equals wartKolumny. It returns
        /// null when nothing matches or when the column lookup throws.
        /// </summary>
        static public XPliki SzukajPozWDTPoKolumnie(String nazwaKolumny, String wartKolumny, DataTable dt)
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
                return DataRow2XPliki(dt.Rows[index]);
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
    }
}
