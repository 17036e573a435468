/*
 * Maps rows of the XSOUser table to objects and DataSets and writes them back; each row links an
 * XSOWykaz definition (NrDef) to a module (SymbolModulu) within a period (OkresO). Every SQL call
 * goes through the static DostepBd and Uprawnienia set by SetBaza and SetUprawnienia, so both must
 * be assigned before any other member is used. Parameters go to DostepBd as triples of value,
 * DbType and size, with DBNull and size 1 standing for null; Int16 means period and definition
 * numbers must fit in 16 bits. Lookups, updates, deletes and DataTable keys all use the triple
 * OkresO, NrDef, SymbolModulu.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlTypes;
using System.Data.Common;
using System.Windows.Forms;

using Infra.Bazy;
using Infra.Narzedzia;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.XInfra;
using Infra.Standardy;


namespace Infra.XInfra
{
    [InitDb()]
    [InitUpr()]
    public class XSOUser : IKlasaDziedzinowa
    {
        /// <summary>Nazwa tabeli (kopiowanie okresów).</summary>
        public const string NazwaTabeli = "XSOUser";
        ////////////////////////////////////////
        //łączenie z klasą dziedzinową bazy SQL

        private static DostepBd baza;
        /// <summary>
        /// Shared by every instance. Dopisz, Modyfikuj and Usun read upr.Login to fill Oper, so it
        /// must be set even for writes.
        /// </summary>
        private static Uprawnienia upr;

        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }
        public static void SetUprawnienia(Uprawnienia upr1)
        {
            upr = upr1;
        }

        ////////////////////////////////////////

        public int? okresO = null; 
        public int? nrDef = null; 
        /// <summary>
        /// The queries below read '0' as the basic model and '1' as the alternative one, the same
        /// order as TypModeluNapisy.
        /// </summary>
        public char? typModulUser = null; 
        public string symbolModulu = null; 
        public string oper = null; 
        /// <summary>
        /// Filled from the row when reading; writes ignore it and store the server's GetDate()
        /// instead.
        /// </summary>
        public DateTime? dataCzas = null; 

        public XSOUser(int? okresO, 
            int? nrDef, 
            char? typModulUser, 
            string symbolModulu, 
            string oper, 
            DateTime? dataCzas)
        {
            this.okresO = okresO; 
            this.nrDef = nrDef; 
            this.typModulUser = typModulUser; 
            this.symbolModulu = symbolModulu; 
            this.oper = oper; 
            this.dataCzas = dataCzas; 
        }

        public XSOUser() { }

        //statyczne funkcje komunikujące się z SQL
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select okresO, nrDef, typModulUser, symbolModulu, oper, dataCzas from XSOUser",
                "XSOUser", ds);
            // Column lookup by name is case-insensitive here, so the key finds the lower-case
            // columns returned by the query. Assigning the key throws if the loaded rows repeat a
            // key triple.
            ds.Tables["XSOUser"].PrimaryKey = new DataColumn[] {ds.Tables["XSOUser"].Columns["OkresO"], 
                ds.Tables["XSOUser"].Columns["NrDef"], ds.Tables["XSOUser"].Columns["SymbolModulu"], 
                };
            return ds;
        }
        public static XSOUser DajObiekt(int? okresO, 
            int? nrDef, 
            string symbolModulu)
        {
            // Only the first returned row is converted; the result is null when no row matches.
            DataTable dt = baza.PolDajDT_DA("select okresO, nrDef, typModulUser, symbolModulu, oper, dataCzas from XSOUser " 
                + "where OkresO=@0 AND NrDef=@1 AND SymbolModulu=@2",
                okresO==null? DBNull.Value : (object)okresO, System.Data.DbType.Int16, okresO==null? 1 : 2,
                nrDef==null? DBNull.Value : (object)nrDef, System.Data.DbType.Int16, nrDef==null? 1 : 2,
                symbolModulu==null? DBNull.Value : (object)symbolModulu, System.Data.DbType.AnsiString, symbolModulu==null? 1 : symbolModulu.Length);
            XSOUser x = null;
            if (dt.Rows.Count > 0)
                    x = DataRow2XSOUser(dt.Rows[0]);
            return x;
        }
        public static bool CzyIstnieje(int? okresO, int? nrDef, string symbolModulu)
        {
            int wynik = 0;
            wynik = baza.PolDajInt(
                "select count(*) from XSOUser " + 
                "where OkresO=@0 AND NrDef=@1 AND SymbolModulu=@2",
                okresO==null? DBNull.Value : (object)okresO, System.Data.DbType.Int16, okresO==null? 1 : 2,
                nrDef==null? DBNull.Value : (object)nrDef, System.Data.DbType.Int16, nrDef==null? 1 : 2,
                symbolModulu==null? DBNull.Value : (object)symbolModulu, System.Data.DbType.AnsiString, symbolModulu==null? 1 : symbolModulu.Length);
            return wynik > 0;
        }
        
        //metody obiektowe 
        public bool Dopisz()
        {
            // Oper is taken from upr.Login rather than the oper field, and DataCzas from the
            // server clock. The method returns true whenever PolBezW does not throw.
            baza.PolBezW("insert into " +
                "XSOUser(OkresO, NrDef, TypModulUser, SymbolModulu, Oper, DataCzas) " +
                "values (@0, @1, @2, @3, @4, GetDate())",
                okresO==null? DBNull.Value : (object)okresO, System.Data.DbType.Int16, okresO==null? 1 : 2,
                nrDef==null? DBNull.Value : (object)nrDef, System.Data.DbType.Int16, nrDef==null? 1 : 2,
                typModulUser==null? DBNull.Value : (object)typModulUser, System.Data.DbType.StringFixedLength, typModulUser==null? 1 : 1,
                symbolModulu==null? DBNull.Value : (object)symbolModulu, System.Data.DbType.AnsiString, symbolModulu == null ? 1 : symbolModulu.Length,
                upr.Login, System.Data.DbType.AnsiString, upr.Login.Length);
            return true;
        }
        public bool Modyfikuj()
        {
            // The WHERE uses the same field values as the SET, so the key columns are rewritten to
            // what they already are and only TypModulUser, Oper and DataCzas change. An object
            // whose key fields were altered updates a different row or none.
            baza.PolBezW("update XSOUser set " + 
                "OkresO=@0, NrDef=@1, TypModulUser=@2, SymbolModulu=@3, Oper=@4, DataCzas=GetDate() " + 
                "where OkresO=@5 and NrDef=@6 and SymbolModulu=@7",
                okresO==null? DBNull.Value : (object)okresO, System.Data.DbType.Int16, okresO==null? 1 : 2,
                nrDef==null? DBNull.Value : (object)nrDef, System.Data.DbType.Int16, nrDef==null? 1 : 2,
                typModulUser==null? DBNull.Value : (object)typModulUser, System.Data.DbType.StringFixedLength, typModulUser==null? 1 : 1,
                symbolModulu==null? DBNull.Value : (object)symbolModulu, System.Data.DbType.AnsiString, symbolModulu == null ? 1 : symbolModulu.Length,
                upr.Login, System.Data.DbType.AnsiString, upr.Login.Length,
                okresO==null? DBNull.Value : (object)okresO, System.Data.DbType.Int16, okresO==null? 1 : 2,
                nrDef==null? DBNull.Value : (object)nrDef, System.Data.DbType.Int16, nrDef==null? 1 : 2,
                symbolModulu==null? DBNull.Value : (object)symbolModulu, System.Data.DbType.AnsiString, symbolModulu == null ? 1 : symbolModulu.Length
                );
            return true;
        }
        public bool Usun()
        {
            baza.OtworzPolaczenie();
            // Commit, rollback and closing the connection happen only when OtworzTransakcje
            // returned true; otherwise the transaction and connection are left open.
            bool czyOrg = baza.OtworzTransakcje();
            // These assignments change only the object. Modyfikuj sends upr.Login itself and uses
            // GetDate() for the time.
            oper = upr.Login;
            dataCzas = DateTime.Now;
            try
            {
                // Stamps the row with the current login and server time just before deleting it,
                // inside the same transaction, so a failing delete also rolls the stamp back.
                this.Modyfikuj();
                baza.PolBezW("delete from XSOUser where OkresO=@0 and NrDef=@1 and SymbolModulu=@2 ",
                    okresO==null? DBNull.Value : (object)okresO, System.Data.DbType.Int16, okresO==null? 1 : 2,
                    nrDef==null? DBNull.Value : (object)nrDef, System.Data.DbType.Int16, nrDef==null? 1 : 2,
                    symbolModulu==null? DBNull.Value : (object)symbolModulu, System.Data.DbType.AnsiString, symbolModulu == null ? 1 : symbolModulu.Length
                    );
                if (czyOrg)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception e)
            {
                // On failure the rollback follows the same czyOrg rule, and the exception is
                // rethrown to the caller.
                if (czyOrg)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw e;
            }
            return true;
        }

        public static XSOUser DataRow2XSOUser(DataRow dr)
        {
            try
            {
                XSOUser x = new XSOUser();
                // Each column is converted in its own try block. A null, missing or unparsable
                // column leaves only that field null while the others still load. Values go
                // through ToString and Parse, so a stored 12 becomes the int 12.
                try { x.okresO = dr.IsNull("OkresO") ? null : (int?)int.Parse(dr["OkresO"].ToString()); }
                catch { }
                try { x.nrDef = dr.IsNull("NrDef") ? null : (int?)int.Parse(dr["NrDef"].ToString()); }
                catch { }
                // Takes the first character; an empty string throws inside the try and leaves
                // typModulUser null.
                try { x.typModulUser = dr.IsNull("TypModulUser") ? null : (char?)dr["TypModulUser"].ToString()[0]; }
                catch { }
                try { x.symbolModulu = (dr.IsNull("SymbolModulu") ? null : (string)dr["SymbolModulu"].ToString()); }
                catch { }
                try { x.oper = (dr.IsNull("Oper") ? null : (string)dr["Oper"].ToString()); }
                catch { }
                try { x.dataCzas = dr.IsNull("DataCzas") ? null : (DateTime?)DateTime.Parse(dr["DataCzas"].ToString()); }
                catch { }
                return x;
            }
            catch
            {
                return null;
            }
        }

        public static int SzukajPozWDT(XSOUser x, DataTable dt)
        {
            if (x != null)
            {
                int i = 0;
                // Linear scan that compares the text forms of the three key columns. A null okresO
                // or nrDef becomes "" on the object side, which matches only a cell whose text is
                // empty, such as DBNull. Returns the first matching index, or -1.
                while (i < dt.Rows.Count && (dt.Rows[i]["OkresO"].ToString() != x.okresO.ToString()
                    || dt.Rows[i]["NrDef"].ToString() != x.nrDef.ToString()
                    || dt.Rows[i]["SymbolModulu"].ToString() != x.symbolModulu.ToString())
                    ) { i++; }
                return i == dt.Rows.Count ? -1 : i;
            }
            else
                return -1;
        }

        public static XSOUser SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
                int i = 0;
                // Matches on the text form of a single column. Returns the first matching row as
                // an object, or null when nothing matches or the lookup throws, for example on an
                // unknown column name.
                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny) { i++; }
                if (i == dt.Rows.Count)
                    return null;
                return XSOUser.DataRow2XSOUser(dt.Rows[i]);
            }
            catch
            {
                return null;
            }
        }

        #region IKlasaDziedzinowa Members

        /// <summary>
        /// These interface members ignore klucz and return fixed values: no object, false, and
        /// empty text.
        /// </summary>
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

        /// <summary>
        /// Unlike the overload above, this one checks by period, module and link type, for example
        /// whether a module already has a type '0' link in a period.
        /// </summary>
        public static bool CzyIstnieje(int okresO, string symbolModulu, char typModulu)
        {
            int wynik = 0;
            wynik = baza.PolDajInt(
                "select count(*) from XSOUser " +
                "where OkresO=@0 AND SymbolModulu=@1 AND TypModulUser=@2",
                okresO, System.Data.DbType.Int16, 2,
                symbolModulu, System.Data.DbType.AnsiString, symbolModulu.Length,
                typModulu, System.Data.DbType.StringFixedLength, 1
                );
            return wynik > 0;
        }

        public static int DajNrDef(int okreso, string symbolmodulu, char typmodulu)
        {
            int wynik = -1;
            try
            {
                // isnull turns "no matching row" into -1, and the catch keeps -1 on any failure,
                // so -1 covers both cases. When several rows match, top (1) without ORDER BY
                // returns the NrDef of one of them.
                wynik = baza.PolDajInt("select isnull ((select top (1) NrDef from XSOUser " +
                    "where OkresO=@0 AND SymbolModulu=@1 AND TypModulUser=@2), - 1)",
                    okreso, System.Data.DbType.Int16, 2,
                    symbolmodulu, System.Data.DbType.AnsiString, symbolmodulu.Length,
                    typmodulu, System.Data.DbType.StringFixedLength, 1
                    );
            }
            catch {}
            return wynik;
        }

        public static DataSet DajModulyUzywajaceModel(int nrDef, int okresO, DataSet ds)
        {
            // Loads every module linked to one definition in one period, keyed the same way as
            // DajWszystko.
            baza.PolDajDS_DA("select okresO, nrDef, typModulUser, symbolModulu, oper, dataCzas from XSOUser " +
                "where nrDef=@0 and okresO=@1", "XSOUser", ds,
                nrDef, System.Data.DbType.Int16, 2,
                okresO, System.Data.DbType.Int16, 2
                );
            ds.Tables["XSOUser"].PrimaryKey = new DataColumn[] {ds.Tables["XSOUser"].Columns["OkresO"], 
                ds.Tables["XSOUser"].Columns["NrDef"], ds.Tables["XSOUser"].Columns["SymbolModulu"], 
                };
            return ds;
        }

        public static DataSet DajUzytkowaneModele(int okresO, string symbolModulu, DataSet ds)
        {
            StringBuilder sb = new StringBuilder();
            // Joins each link to its XSOWykaz entry on period and definition number. The CASE
            // columns give text for type '0'/'1' and status 'R'/'S', and NULL for any other code.
            sb.Append("SELECT u.okresO, u.nrDef, u.typModulUser, u.symbolModulu, u.oper, u.dataCzas, w.symbolModZal, w.nzDefSO, w.status,");
            sb.Append("CASE u.typModulUser WHEN '0' THEN 'Podstawowy' WHEN '1' THEN 'Alternatywny' END AS TypSlownie,");
            sb.Append("CASE w.status WHEN 'R' THEN 'Roboczy' WHEN 'S' THEN 'Skończony' END AS StatusSlownie ");
            sb.Append("FROM XSOUser u, XSOWykaz w ");
            sb.Append("WHERE u.symbolModulu=@0 AND u.okresO=@1 AND u.okresO=w.okresO AND u.nrDef=w.nrDef");

            baza.PolDajDS_DA(sb.ToString(), "XSOUser", ds,
                symbolModulu, System.Data.DbType.AnsiString, symbolModulu.Length,
                okresO, System.Data.DbType.Int16, 2
                );
            ds.Tables["XSOUser"].PrimaryKey = new DataColumn[] {ds.Tables["XSOUser"].Columns["OkresO"], 
                ds.Tables["XSOUser"].Columns["NrDef"], ds.Tables["XSOUser"].Columns["SymbolModulu"], 
                };
            return ds;
        }

        public static DataSet DajUzytkowaneModeleZSegmentem(int okresO, string symbolModulu, string sySlowSegm, DataSet ds)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT u.okresO, u.nrDef, u.typModulUser, u.symbolModulu, u.oper, u.dataCzas, w.symbolModZal, w.nzDefSO, w.status,");
            sb.Append(" CASE u.typModulUser WHEN '0' THEN 'Podstawowy' WHEN '1' THEN 'Alternatywny' END AS TypSlownie,");
            sb.Append(" CASE w.status WHEN 'R' THEN 'Roboczy' WHEN 'S' THEN 'Skończony' END AS StatusSlownie");
            sb.Append(" FROM XSOUser u INNER JOIN XSOWykaz w ON u.okresO = w.okresO AND u.nrDef = w.nrDef");
            // Same columns as DajUzytkowaneModele, but keeps only links whose definition has at
            // least one XSOModel row with the given SySlowSegm.
            sb.Append(" WHERE u.symbolModulu=@0 AND u.okresO=@1 AND EXISTS(");
            sb.Append(" SELECT * FROM XSOModel model");
            sb.Append(" WHERE model.okresO = u.okresO AND model.nrDef = u.nrDef AND model.SySlowSegm=@2)");

            baza.PolDajDS_DA(sb.ToString(), "XSOUser", ds,
                symbolModulu, System.Data.DbType.AnsiString, symbolModulu.Length,
                okresO, System.Data.DbType.Int16, 2,
                sySlowSegm, System.Data.DbType.AnsiString, sySlowSegm.Length
                );
            ds.Tables["XSOUser"].PrimaryKey = new DataColumn[] {ds.Tables["XSOUser"].Columns["OkresO"], 
                ds.Tables["XSOUser"].Columns["NrDef"], ds.Tables["XSOUser"].Columns["SymbolModulu"], 
                };
            return ds;
        }

        /// <summary>
        /// Indexed by the link type digit: 0 gives the first entry and 1 the second, matching the
        /// CASE text in the queries above.
        /// </summary>
        public static readonly string[] TypModeluNapisy = { "Podstawowy", "Alternatywny" };

        /// <summary>
        /// Funkcja kopiuje powiązania modeli do innego okresu
        /// Kopiowane są tylko powiązania, których w nowym okresie jeszcze nie ma.
        /// Gdy w nowym okresie moduł ma już model podstawowy, kopiowane powiązanie staje się alternatywnym.
        /// t1 - powiązania w poprzednim okresie
        /// t2 - powiązania w nowym okresie; t1 jest kopiowany, gdy brak odpowiadającego mu t2
        /// </summary>
        /// <param name="upr">Uprawnienia</param>
        /// <param name="okres">Nowy okres</param>
        /// <param name="popOkres">Poprzedni okres</param>
        /// <returns></returns>
        public static int KopiujTabeleDoNowegoOkresu(Uprawnienia upr, int okres, int popOkres)
        {
            // @0 is the new period, @1 the login written to Oper and @2 the previous period.
            // Example: the previous period has NrDef 5 type 0 and NrDef 7 type 1 for module K, and
            // the new period already has NrDef 9 type 0 for K. Both rows are inserted, 5 as type 1
            // and 7 unchanged, and @@ROWCOUNT returns 2.
            string q =

@"INSERT INTO XSOUser (OkresO, NrDef, TypModulUser, SymbolModulu, Oper, DataCzas)
 SELECT @0, 
	t1.NrDef, 
	CASE WHEN EXISTS 
		(
			SELECT NrDef 
			FROM XSOUser tTest 
			WHERE tTest.OkresO = @0
				AND tTest.SymbolModulu = t1.SymbolModulu
				AND tTest.TypModulUser = 0
		) THEN 1 ELSE t1.TypModulUser END ""TypModulUser"",
	t1.SymbolModulu, 
	@1, 
	GETDATE()
 FROM XSOUser t1 LEFT OUTER JOIN XSOUser t2 ON t1.OkresO = @2 AND t2.OkresO = @0 AND t1.NrDef = t2.NrDef AND t1.SymbolModulu = t2.SymbolModulu
 WHERE t1.OkresO = @2 AND t2.OkresO IS NULL
;SELECT @@ROWCOUNT";

            // Arguments are listed in @0, @1, @2 order. upr here is the method argument, not the
            // static field, while the query itself runs on the static baza.
            int wynik = baza.PolDajInt(q, 
                okres, System.Data.DbType.Int16, 2, 
                upr.Login, System.Data.DbType.AnsiString, upr.Login.Length, 
                popOkres, System.Data.DbType.Int16, 2);
            return wynik;
        }

    }
}
