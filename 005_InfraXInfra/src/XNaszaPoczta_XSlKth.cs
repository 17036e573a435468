/*
 * Moves rows of the XNaszaPoczta_XSlKth table, each linking a mail id to a dictionary symbol and
 * key, between the database, DataTables and objects. Database access and permissions live in
 * static fields set by SetBaza and SetUprawnienia, and every query method depends on them being
 * set first. Each SQL parameter is passed as a value, DbType and size triple, with null sent as
 * DBNull.Value and size 1. Dopisz and Update stamp the current login and the server time. Usun
 * writes that stamp through Update and then deletes the row, inside a transaction it closes only
 * if it opened it.
 */
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra.XKP;
using System;
using System.Data;
using System.Xml.Serialization;

namespace Infra.XInfra
{
    [InitDb]
    [InitUpr]
    public class XNaszaPoczta_XSlKth : IKlasaDziedzinowa
    {
        //POLA, WŁAŚCIWOŚCI, INICJALNE USTAWIENIA, MECHANIZMY
        static DostepBd baza;
        /// <summary>
        /// Supplies the Login written into the Oper column. It stays null until SetUprawnienia is
        /// called.
        /// </summary>
        static Uprawnienia upr;
        /// <summary>
        /// The handle is static, so setting it changes database access for every instance and every
        /// static method.
        /// </summary>
        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }
        public static void SetUprawnienia(Uprawnienia upr1)
        {
            upr = upr1;
        }
        //POLA
        public int? idPoczty = null;
        /// <summary>
        /// idPoczty, sySlow and syKth together form the key used in the where clause of every
        /// single-record method.
        /// </summary>
        public string sySlow = null;
        public string syKth = null;
        public string oper = null;
        /// <summary>
        /// The stored time always comes from the server's GetDate(). This field is only filled when
        /// a row is read back.
        /// </summary>
        public DateTime? dataCzas = null;
        //KONSTRUKTORY
        public XNaszaPoczta_XSlKth(int? idPoczty, string sySlow, string syKth,
                 string oper, DateTime? dataCzas)
        {
            this.idPoczty = idPoczty;
            this.sySlow = sySlow;
            this.syKth = syKth;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }
        public XNaszaPoczta_XSlKth()
        {
        }
        //METODY
        public static DataSet GetAll(DataSet ds)
        {
            // Loads the whole table into the given dataset under the name XNaszaPoczta_XSlKth,
            // then sets a three-column primary key so that Rows.Find works on it. Columns are
            // looked up by name, and DataColumnCollection falls back to a case-insensitive match.
            baza.PolDajDS_DA("select idPoczty, sySlow, syKth, oper, dataCzas from XNaszaPoczta_XSlKth",
                "XNaszaPoczta_XSlKth", ds);
            ds.Tables["XNaszaPoczta_XSlKth"].PrimaryKey =
                new DataColumn[] { ds.Tables["XNaszaPoczta_XSlKth"].Columns["IdPoczty"], 
                 ds.Tables["XNaszaPoczta_XSlKth"].Columns["SySlow"], ds.Tables["XNaszaPoczta_XSlKth"].Columns["SyKth"]};
            return ds;
        }
        public static XNaszaPoczta_XSlKth GetObject(int? idPoczty, string sySlow, string syKth)
        {
            // Each key part becomes a triple. For example, sySlow "AB" becomes ("AB", AnsiString,
            // 2), and a null becomes (DBNull.Value, AnsiString, 1). Under standard SQL null
            // semantics, a null compared with = matches no row, so the method then returns null.
            DataTable dt = baza.PolDajDT_DA("select idPoczty, sySlow, syKth, oper, dataCzas from XNaszaPoczta_XSlKth where IdPoczty=@0 AND SySlow=@1 AND SyKth=@2",
                 idPoczty == null ? DBNull.Value : (object)idPoczty, DbType.Int32, idPoczty == null ? 1 : 4,
                 sySlow == null ? DBNull.Value : (object)sySlow, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length,
                 syKth == null ? DBNull.Value : (object)syKth, DbType.AnsiString, syKth == null ? 1 : syKth.Length);
            XNaszaPoczta_XSlKth x = null;
            // Only the first row is converted; an empty result gives null.
            if (dt.Rows.Count > 0) x = DataRow2XNaszaPoczta_XSlKth(dt.Rows[0]);
            return x;
        }
        public static bool CzyIstnieje(int? idPoczty, string sySlow, string syKth)
        {
            int i = 0;
            // Counts rows matching all three key parts; any count above zero means the row exists.
            i = baza.PolDajInt("select count(*) from XNaszaPoczta_XSlKth where IdPoczty=@0 AND SySlow=@1 AND SyKth=@2",
                 idPoczty == null ? DBNull.Value : (object)idPoczty, DbType.Int32, idPoczty == null ? 1 : 4,
                 sySlow == null ? DBNull.Value : (object)sySlow, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length,
                 syKth == null ? DBNull.Value : (object)syKth, DbType.AnsiString, syKth == null ? 1 : syKth.Length);

            return i > 0;
        }

        //INTERAKCJE Z BAZĄ DANYCH
        public bool Dopisz()
        {
            // Oper is taken from upr.Login rather than the oper field, and DataCzas from the
            // server. The method returns true whenever PolBezW does not throw.
            baza.PolBezW("insert into XNaszaPoczta_XSlKth(IdPoczty, SySlow, SyKth, Oper, DataCzas) values (@0, @1, @2, @3, GetDate())",
                  idPoczty == null ? DBNull.Value : (object)idPoczty, DbType.Int32, idPoczty == null ? 1 : 4,
                          sySlow == null ? DBNull.Value : (object)sySlow, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length,
                          syKth == null ? DBNull.Value : (object)syKth, DbType.AnsiString, syKth == null ? 1 : syKth.Length,
                          upr.Login, DbType.AnsiString, upr.Login.Length);
            return true;
        }
        public bool Update()
        {
            // Parameters @0 to @3 carry the new values and @4 to @6 the where key, all built from
            // the same fields. The key columns are therefore rewritten with their own values, and
            // in effect only Oper and DataCzas change.
            baza.PolBezW("update XNaszaPoczta_XSlKth set IdPoczty=@0, SySlow=@1, SyKth=@2, Oper=@3, DataCzas=GetDate() where IdPoczty=@4 and SySlow=@5 and SyKth=@6",
                  idPoczty == null ? DBNull.Value : (object)idPoczty, DbType.Int32, idPoczty == null ? 1 : 4,
                          sySlow == null ? DBNull.Value : (object)sySlow, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length,
                          syKth == null ? DBNull.Value : (object)syKth, DbType.AnsiString, syKth == null ? 1 : syKth.Length,
                          upr.Login, DbType.AnsiString, upr.Login.Length, idPoczty == null ? DBNull.Value : (object)idPoczty, DbType.Int32,
                  idPoczty == null ? 1 : 4, sySlow == null ? DBNull.Value : (object)sySlow, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length,
                          syKth == null ? DBNull.Value : (object)syKth, DbType.AnsiString, syKth == null ? 1 : syKth.Length);
            return true;
        }
        public bool Usun()
        {
            // The value returned by OtworzTransakcje decides whether this call commits or rolls
            // back and closes the connection. When it is false, both are left to whoever holds the
            // transaction.
            baza.OtworzPolaczenie();
            bool czyRozpocznalem = baza.OtworzTransakcje();
            oper = upr.Login;
            // Only the in-memory object gets this local time; Update writes GetDate() to the
            // database.
            dataCzas = DateTime.Now;
            try
            {
                // The operator stamp is written to the row before it is deleted, within the same
                // transaction.
                this.Update();
                baza.PolBezW("delete from XNaszaPoczta_XSlKth where IdPoczty=@0 and SySlow=@1 and SyKth=@2 ",
                     idPoczty == null ? DBNull.Value : (object)idPoczty, DbType.Int32, idPoczty == null ? 1 : 4,
                          sySlow == null ? DBNull.Value : (object)sySlow, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length,
                          syKth == null ? DBNull.Value : (object)syKth, DbType.AnsiString, syKth == null ? 1 : syKth.Length);
                if (czyRozpocznalem) { baza.ZamknijTransakcje(true); baza.ZamknijPolaczenie(); }
            }
            catch (Exception ex)
            {
                if (czyRozpocznalem) { baza.ZamknijTransakcje(false); baza.ZamknijPolaczenie(); }
                // After the rollback the exception is passed on, so callers still see the failure.
                throw ex;
            }
            return true;
        }
        //KONWERSJE
        public static XNaszaPoczta_XSlKth DataRow2XNaszaPoczta_XSlKth(DataRow dr)
        {
            try
            {
                // Each field is read in its own try, so a missing or unparsable column leaves that
                // field null and the rest of the object is still built. The outer catch returns
                // null.
                XNaszaPoczta_XSlKth obiekt = new XNaszaPoczta_XSlKth();
                { try { obiekt.idPoczty = dr.IsNull("IdPoczty") ? (int?)null : int.Parse(dr["IdPoczty"].ToString()); } catch { } }
                { try { obiekt.sySlow = dr.IsNull("SySlow") ? null : dr["SySlow"].ToString(); } catch { } }
                { try { obiekt.syKth = dr.IsNull("SyKth") ? null : dr["SyKth"].ToString(); } catch { } }
                { try { obiekt.oper = dr.IsNull("Oper") ? null : dr["Oper"].ToString(); } catch { } }
                { try { obiekt.dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : DateTime.Parse(dr["DataCzas"].ToString()); } catch { } }
                return obiekt;
            }
            catch
            {
                return null;
            }
        }
        //SERVICES
        public static int FindRowIndex(XNaszaPoczta_XSlKth x, DataTable dt)
        {
            if (x != null)
            {
                int i = 0;
                // A linear scan comparing the string forms of all three key parts. For example,
                // idPoczty 5 matches a cell whose text is "5". It returns -1 when nothing matches,
                // and also when x is null.
                while (i < dt.Rows.Count && !(dt.Rows[i]["IdPoczty"].ToString() == x.idPoczty.ToString()
                    && dt.Rows[i]["SySlow"].ToString() == x.sySlow.ToString() && dt.Rows[i]["SyKth"].ToString() == x.syKth.ToString()))
                {
                    i++;
                }
                return i == dt.Rows.Count ? -1 : i;
            }
            else
            {
                return -1;
            }
        }
        public static XNaszaPoczta_XSlKth FindByColumn(string nazwaKolumny, string wartKolumny,
             DataTable dt)
        {
            {
                try
                {
                    int i = 0;
                    // Returns the first row whose column text equals wartKolumny. A missing column
                    // or any other error gives null.
                    while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                        {
                            i++;
                        }
                    if (i == dt.Rows.Count) return null; else return DataRow2XNaszaPoczta_XSlKth(dt.Rows[i]);
                }
                catch { return null; }
            }
        }
        //I_KlasaDziedzinowa

        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            // The IKlasaDziedzinowa members return fixed values: null, false, "" and "", whatever
            // the key.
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

        /// <summary>
        /// Existence check on the mail id alone, so it matches any symbol and key paired with it.
        /// </summary>
        public static bool CzyIstnieje(int? idPoczty)
        {
            int i = 0;
            i = baza.PolDajInt("select count(*) from XNaszaPoczta_XSlKth where IdPoczty=@0",
                 idPoczty == null ? DBNull.Value : (object)idPoczty, DbType.Int32, idPoczty == null ? 1 : 4);
            return i > 0;
        }

        public static bool CzyIstnieje(string sySlow, string syKth)
        {
            int i = 0;
            // Existence check on symbol and key alone, across all mail ids.
            i = baza.PolDajInt("select count(*) from XNaszaPoczta_XSlKth where SySlow=@0 AND SyKth=@1",
                 sySlow == null ? DBNull.Value : (object)sySlow, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length,
                 syKth == null ? DBNull.Value : (object)syKth, DbType.AnsiString, syKth == null ? 1 : syKth.Length);

            return i > 0;
        }

        public static XNaszaPoczta_XSlKth DajObiekt(string sySlow, string syKth)
        {
            // Takes the first row for this symbol and key. Since conversion reads columns by name,
            // any extra columns from select * are ignored.
            DataTable dt = baza.PolDajDT_DA("select * from XNaszaPoczta_XSlKth where SySlow=@0 AND SyKth=@1",
                 sySlow == null ? DBNull.Value : (object)sySlow, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length,
                 syKth == null ? DBNull.Value : (object)syKth, DbType.AnsiString, syKth == null ? 1 : syKth.Length);

            XNaszaPoczta_XSlKth x = null;
            if (dt.Rows.Count > 0) x = DataRow2XNaszaPoczta_XSlKth(dt.Rows[0]);
            return x;
        }
        public static XNaszaPoczta_XSlKth DajObiekt(int? idPoczty)
        {
            // Returns the first link found for this mail id, or null when there is none.
            DataTable dt = baza.PolDajDT_DA("select * from XNaszaPoczta_XSlKth where IdPoczty=@0",
                 idPoczty == null ? DBNull.Value : (object)idPoczty, DbType.Int32, idPoczty == null ? 1 : 4);
            XNaszaPoczta_XSlKth x = null;
            if (dt.Rows.Count > 0) x = DataRow2XNaszaPoczta_XSlKth(dt.Rows[0]);
            return x;
        }
    }
}
