/*
 * Maps rows of the XPKDDzialy table, keyed by year and division number, to objects and back. All
 * database work goes through the static DostepBd set by SetBaza, and the inserts and updates read
 * the login from the Uprawnienia set by SetUprawnienia, so both must be set first. Static methods
 * load the whole table or one year into a DataSet, fetch one object or test whether one exists.
 * Instance methods insert, update and delete the row matching the object's own key.
 * DataRow2XPKDDzialy and the two search helpers turn table rows back into objects, and the
 * IKlasaDziedzinowa members return only fixed null, false or empty values.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Standardy;


namespace Infra.XInfra
{
    [Formy.InitDb]
    [Formy.InitUpr]
    public class XPKDDzialy : IKlasaDziedzinowa
    {
        public static void SetBaza(DostepBd baza1) { baza = baza1; }
        private static DostepBd baza;

        public static void SetUprawnienia(Bezpieczenstwo.Uprawnienia upr1) { upr = upr1; }
        private static Bezpieczenstwo.Uprawnienia upr;
        
        /// <summary>
        /// A null field is sent to the database as DBNull.
        /// </summary>
        public int? rok = null;
        public int? syPKDDzial = null;
        public string naPKDDzial = null;
        public string oper = null;
        public DateTime? dataCzas = null;

        public XPKDDzialy(int? rok, int? syPKDDzial, string naPKDDzial, string oper, DateTime? dataCzas)
        {
            this.rok = rok;
            this.syPKDDzial = syPKDDzial;
            this.naPKDDzial = naPKDDzial;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        public XPKDDzialy()
        {
        }

        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select rok, syPKDDzial, naPKDDzial, oper, dataCzas from XPKDDzialy",
                "XPKDDzialy", ds);
            // The key on Rok and SyPKDDzial lets callers find or merge rows by key. The column
            // lookup matches the lower-case names from the select because DataTable column lookup
            // falls back to a case-insensitive match.
            ds.Tables["XPKDDzialy"].PrimaryKey = new DataColumn[] { ds.Tables["XPKDDzialy"].Columns["Rok"], ds.Tables["XPKDDzialy"].Columns["SyPKDDzial"] };

            return ds;
        }

        public static XPKDDzialy DajObiekt(int? rok, int? syPKDDzial)
        {
            // Each parameter is a value, type and size triple. A null becomes DBNull with size 1;
            // otherwise the size is 2. Returns null when no row matches.
            DataTable dt = baza.PolDajDT_DA("select rok, syPKDDzial, naPKDDzial, oper, dataCzas from XPKDDzialy where Rok=@0 AND SyPKDDzial=@1",
                rok == null ? System.DBNull.Value : (object)rok, System.Data.DbType.Int16, rok == null ? 1 : 2,
                syPKDDzial == null ? System.DBNull.Value : (object)syPKDDzial, System.Data.DbType.Int16, syPKDDzial == null ? 1 : 2);
            XPKDDzialy x = null;
            if (dt.Rows.Count > 0)

                x = XPKDDzialy.DataRow2XPKDDzialy(dt.Rows[0]);
            return x;
        }

        public static bool CzyIstnieje(int? rok, int? syPKDDzial)
        {
            int liczba = 0;
            liczba = baza.PolDajInt("select count(*) from XPKDDzialy where Rok=@0 AND SyPKDDzial=@1",
                rok == null ? System.DBNull.Value : (object)rok, System.Data.DbType.Int16, rok == null ? 1 : 2,
                syPKDDzial == null ? System.DBNull.Value : (object)syPKDDzial, System.Data.DbType.Int16, syPKDDzial == null ? 1 : 2);
            return liczba > 0;
        }

        public bool Dopisz()
        {
            // Oper is filled from upr.Login and DataCzas from the server's GetDate(), so the
            // object's oper and dataCzas fields are not written. A string's size is its length,
            // for example 6 for a six-character name.
            baza.PolBezW("insert into XPKDDzialy(Rok, SyPKDDzial, NaPKDDzial, Oper, DataCzas) values (@0, @1, @2, @3, GetDate())",
                rok == null ? System.DBNull.Value : (object)rok, System.Data.DbType.Int16, rok == null ? 1 : 2,
                syPKDDzial == null ? System.DBNull.Value : (object)syPKDDzial, System.Data.DbType.Int16, syPKDDzial == null ? 1 : 2,
                naPKDDzial == null ? System.DBNull.Value : (object)naPKDDzial, System.Data.DbType.AnsiString, naPKDDzial == null ? 1 : naPKDDzial.Length,
                upr.Login, System.Data.DbType.AnsiString, upr.Login.Length);
            return true;
        }

        public bool Modyfikuj()
        {
            // The SET and WHERE clauses use the same rok and syPKDDzial, so the key never changes.
            // Only the name, operator and time of the row with that key are rewritten.
            baza.PolBezW("update XPKDDzialy set Rok=@0, SyPKDDzial=@1, NaPKDDzial=@2, Oper=@3, DataCzas=GetDate() where "
                + "Rok=@4 and SyPKDDzial=@5",
                rok == null ? System.DBNull.Value : (object)rok, System.Data.DbType.Int16, rok == null ? 1 : 2,
                syPKDDzial == null ? System.DBNull.Value : (object)syPKDDzial, System.Data.DbType.Int16, syPKDDzial == null ? 1 : 2,
                naPKDDzial == null ? System.DBNull.Value : (object)naPKDDzial,
                System.Data.DbType.AnsiString, naPKDDzial == null ? 1 : naPKDDzial.Length,
                upr.Login, System.Data.DbType.AnsiString, upr.Login.Length,
                rok == null ? System.DBNull.Value : (object)rok, System.Data.DbType.Int16, rok == null ? 1 : 2,
                syPKDDzial == null ? System.DBNull.Value : (object)syPKDDzial, System.Data.DbType.Int16, syPKDDzial == null ? 1 : 2);
            return true;
        }

        public bool Usun()
        {
            // The commit or rollback and the closing of the connection happen only when
            // transGlowna is true; otherwise they are left open here.
            baza.OtworzPolaczenie();
            bool transGlowna = baza.OtworzTransakcje();
            // The login and time are copied onto the object so that it matches what Modyfikuj
            // writes.
            oper = upr.Login;
            this.dataCzas = DateTime.Now;
            try
            {
                // The update runs in the same transaction before the delete, so the row's last
                // stored values carry the login and time of whoever deleted it.
                Modyfikuj();
                baza.PolBezW("delete from XPKDDzialy where Rok=@0 and SyPKDDzial=@1 ",
                    rok == null ? System.DBNull.Value : (object)rok, System.Data.DbType.Int16, rok == null ? 1 : 2,
                    syPKDDzial == null ? System.DBNull.Value : (object)syPKDDzial, System.Data.DbType.Int16, syPKDDzial == null ? 1 : 2);
                if (transGlowna)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception e)
            {
                if (transGlowna)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw e;
            }
            return true;
        }

        public static XPKDDzialy DataRow2XPKDDzialy(DataRow dr)
        {
            // Each field is read in its own try, so one bad or missing column leaves only that
            // field null. For example, a DBNull Rok gives "", int.Parse throws, and rok stays null
            // while the other fields are still filled.
            try
            {
                XPKDDzialy x = new XPKDDzialy();
                try
                {
                    x.rok = int.Parse(dr["Rok"].ToString());
                }
                catch { }
                try
                {
                    x.syPKDDzial = int.Parse(dr["SyPKDDzial"].ToString());
                }
                catch { }
                try
                {
                    x.naPKDDzial = dr["NaPKDDzial"].ToString();
                }
                catch { }
                try
                {
                    x.oper = dr["Oper"].ToString();
                }
                catch { }
                try
                {
                    // The stored time is formatted to text and parsed back, both with the current
                    // culture.
                    x.dataCzas = DateTime.Parse(dr["DataCzas"].ToString());
                }
                catch { }
                return x;
            }
            catch
            {
                return null;
            }
        }

        public static int SzukajPozWDT(XPKDDzialy x, DataTable dt)
        {
            // Scans rows in order and compares key values as text, returning the index of the
            // first match or -1. A null rok prints as "", which equals the text of a DBNull cell,
            // so null keys match empty cells.
            if (x != null)
            {
                int i = 0;
                while (i < dt.Rows.Count && (dt.Rows[i]["Rok"].ToString() != x.rok.ToString() || dt.Rows[i]["SyPKDDzial"].ToString() != x.syPKDDzial.ToString()))
                {
                    i++;
                }
                if (i == dt.Rows.Count)
                    return -1;
                else
                    return i;
            }
            else
                return -1;
        }

        public static XPKDDzialy SzukajPozWDTPoKolumnie(String nazwaKolumny, String wartKolumny, DataTable dt)
        {
            try
            {
                int i = 0;
                // Returns an object built from the first row whose column text equals wartKolumny.
                // It returns null when nothing matches or when the column name does not exist,
                // because the exception is caught.
                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                {
                    i++;
                }
                if (i == dt.Rows.Count)
                    return null;

                return XPKDDzialy.DataRow2XPKDDzialy(dt.Rows[i]);
            }
            catch
            {
                return null;
            }
        }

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

        public static DataSet DajWszystkoRok(DataSet ds, String modul)
        {
            // Looks up the module's state for the firm's open period; its year filters the query
            // below.
            XOkresyModuly okm = XOkresyModuly.DajOkres(CntrlXOkresy.okresFirmy.okresO, modul);
            // The warning is only shown and does not stop the method. If okm is null, the query
            // matches no rows.
            if (okm == null || okm.status != "O")
                OknaDialogowe.AsteriskSzablon("Moduł " + modul + " nie otwarty w okresie " + CntrlXOkresy.okresFirmy.okresO.ToString() + ". Proszę otworzyć.");
            baza.PolDajDS_DA("select rok, syPKDDzial, naPKDDzial, oper, dataCzas from XPKDDzialy where Rok=@0",
                "XPKDDzialy", ds, okm == null ? (object)DBNull.Value : okm.rok, DbType.Int32, 4);
            // Gives the table the same two-column key as DajWszystko.
            ds.Tables["XPKDDzialy"].PrimaryKey = new DataColumn[] { ds.Tables["XPKDDzialy"].Columns["Rok"], ds.Tables["XPKDDzialy"].Columns["SyPKDDzial"] };
            return ds;
        }

    }
}
