/*
 * Maps rows of the XSlHBProgram table, keyed by the hBProgram code, to objects and back. Static
 * methods query through the shared baza set by SetBaza. Instance methods insert, update and delete
 * the row for the object's own code and stamp the login from the shared upr. DataRow2XSlHBProgram
 * is the single row-to-object conversion that the lookups use. GetDefaultObject and
 * DajDictWszystko first seed four standard modules when they are missing, then read the whole
 * table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.Narzedzia;
using Infra.Standardy;
using Infra.Formy;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
    /// <summary>
    /// obiekt klas
    /// </summary>
    [InitDb]
    [InitUpr]
    public class XSlHBProgram : IKlasaDziedzinowa
    {
        /// <summary>
        /// Shared by all instances and set only through SetBaza and SetUprawnienia; both must be
        /// set before any query or write, and upr.Login is the operator written on insert and
        /// update.
        /// </summary>
        static DostepBd baza;
        static Uprawnienia upr;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }
        //===============================================
        public string hBProgram = null; //Not nullable=1 indeks-primary   hbprogram
        public string opis = null; //nullable
        public string wersjaHB = null;
        public bool? aktywny = null;
        public string oper = null;
        /// <summary>
        /// Dopisz and Modify do not write oper or dataCzas from the object; they use upr.Login and
        /// the server's GetDate() instead.
        /// </summary>
        public DateTime? dataCzas = null;
        //===============================================
        public XSlHBProgram(string hBProgram, string opis, 
            string wersjaHB, 
            bool? aktywny,string oper, DateTime? dataCzas)
        {
            this.hBProgram = hBProgram;
            this.opis = opis;
            this.wersjaHB = wersjaHB;
            this.aktywny = aktywny;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        public XSlHBProgram()
        { }
        //===============================================
        public static DataSet GetAll(DataSet ds)
        {
            baza.PolDajDS_DA("select hBProgram, opis, wersjaHB, aktywny,oper,dataCzas from XSlHBProgram", "XSlHBProgram", ds);
            // The primary key lets the table's Rows.Find look up by program code; DataTable column
            // lookup falls back to a case-insensitive match, so "HBProgram" finds the "hBProgram"
            // column returned by the query.
            ds.Tables["XSlHBProgram"].PrimaryKey = new DataColumn[] { ds.Tables["XSlHBProgram"].Columns["HBProgram"] };

            return ds;
        }
        //===============================================
        /// <summary>Program bankowości o symbolu (GetObject).</summary>
        public static XSlHBProgram DajObiekt(string hBProgram) { return GetObject(hBProgram); }

        public static XSlHBProgram GetObject(string hBProgram)
        {
            // Each parameter is passed as a value, DbType and size triple; a null code is sent as
            // DBNull with size 1. The result is null when no row matches.
            DataTable dt = baza.PolDajDT_DA("select hBProgram, opis, wersjaHB, aktywny,oper,dataCzas from XSlHBProgram "
                +" where HBProgram=@0", (object)hBProgram ?? DBNull.Value, DbType.AnsiString, hBProgram == null ? 1 : hBProgram.Length);
                
            XSlHBProgram ent = null;
            if (dt.Rows.Count > 0)
                ent = DataRow2XSlHBProgram(dt.Rows[0]);

            return ent;
        }
        //===============================================
        public static bool CzyIstnieje(string hBProgram)
        {
            int ile = 0;
            
            ile =baza.PolDajInt("select count(*) from XSlHBProgram where HBProgram=@0", (object)hBProgram ?? DBNull.Value, DbType.AnsiString, hBProgram == null ? 1 : hBProgram.Length);
            return ile > 0;
        }
        //===============================================
        public bool Dopisz()
        {
            
            // The boolean parameter's size is 1 in both branches; a null aktywny is stored as
            // DBNull.
            baza.PolBezW("insert into XSlHBProgram(HBProgram, Opis, " 
                + "WersjaHB, Aktywny, "
                + "Oper, DataCzas) values (@0, @1, @2, @3, @4, GetDate())",
                (object)hBProgram ?? DBNull.Value, DbType.AnsiString, hBProgram == null ? 1 : hBProgram.Length,
                (object)opis ?? DBNull.Value, DbType.AnsiString, opis == null ? 1 : opis.Length,
                (object)wersjaHB ?? DBNull.Value, DbType.AnsiString, wersjaHB == null ? 1 : wersjaHB.Length,
                (aktywny.HasValue ? (object)aktywny : System.DBNull.Value ), DbType.Boolean, (aktywny.HasValue? 1 : 1),
                upr.Login, DbType.AnsiString, upr.Login.Length);
            return true;
        }
        //===============================================
        public bool Modify()
        {
            // @0 and @5 carry the same code, so the key is matched and rewritten with itself and
            // the program cannot be renamed here; only the other columns change, together with the
            // login and time stamp.
            baza.PolBezW("update XSlHBProgram set "
                + "HBProgram=@0, "
                + "Opis=@1, "
                + "WersjaHB=@2, "
                + "Aktywny=@3, "
                + "Oper=@4, DataCzas=GetDate()  where HBProgram=@5",
                (object)hBProgram ?? DBNull.Value, DbType.AnsiString, hBProgram == null ? 1 : hBProgram.Length,
                (object)opis ?? DBNull.Value, DbType.AnsiString, opis == null ? 1 : opis.Length,
                (object)wersjaHB ?? DBNull.Value, DbType.AnsiString, wersjaHB == null ? 1 : wersjaHB.Length,
                (aktywny.HasValue ? (object)aktywny : System.DBNull.Value), DbType.Boolean, (aktywny.HasValue ? 1 : 1),
                upr.Login, DbType.AnsiString, upr.Login.Length,
                (object)hBProgram ?? DBNull.Value, DbType.AnsiString, hBProgram == null ? 1 : hBProgram.Length);
            return true;
        }
        //===============================================
        public bool Usun()
        {
            baza.OtworzPolaczenie();
            // When the returned flag is true, this method commits or rolls back and closes the
            // connection itself; otherwise both are left to the caller, whose transaction stays
            // open.
            bool czyNowaTransakcja = baza.OtworzTransakcje();
            oper = upr.Login;
            dataCzas = DateTime.Now;
            try
            {
                // The update before the delete stamps the current login and server time on the row
                // within the same transaction.
                Modify();
                baza.PolBezW("delete from XSlHBProgram where HBProgram=@0 ",
                    (object)hBProgram ?? DBNull.Value, DbType.AnsiString, hBProgram == null ? 1 : hBProgram.Length);
                if (czyNowaTransakcja)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception ex)
            {
                if (czyNowaTransakcja)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw ex;
            }
            return true;
        }
        //===============================================
        public static XSlHBProgram DataRow2XSlHBProgram(DataRow dr)
        {
            try
            {
                XSlHBProgram os = new XSlHBProgram();
                // Each column is read in its own try, so a missing or unconvertible column leaves
                // only that field null and the rest are still filled.
                try { os.hBProgram = dr.IsNull("HBProgram") ? null : dr["HBProgram"].ToString(); }
                catch { }
                try { os.opis = dr.IsNull("Opis") ? null : dr["Opis"].ToString(); }
                catch { }
                try { os.wersjaHB = dr.IsNull("WersjaHB") ? null : dr["WersjaHB"].ToString(); }
                catch { }
                // Aktywny is parsed from its text form: "True" or "False" convert, and any other
                // text is caught and leaves the field null.
                try { os.aktywny = dr.IsNull("Aktywny") ? (bool?)null : bool.Parse(dr["Aktywny"].ToString()); }
                catch { }
                try { os.oper = dr.IsNull("Oper") ? null : dr["Oper"].ToString(); }
                catch { }
                try { os.dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : DateTime.Parse(dr["DataCzas"].ToString()); }
                catch { }
                return os;
            }
            catch { return null; }
        }

        //===============================================
        public static int FindPositionInTable(XSlHBProgram xSlHBProgram, DataTable dt)
        {
            if (xSlHBProgram != null)
            {
                int i = 0;
                // Linear scan comparing codes as text; it returns the row index, or -1 when
                // nothing matches or the object is null. For rows A, B, C and code "B" the result
                // is 1.
                while (i < dt.Rows.Count && dt.Rows[i]["HBProgram"].ToString() != xSlHBProgram.hBProgram.ToString()) { i++; }
                return (i == dt.Rows.Count ? -1 : i);
            }
            else
                return -1;
        }
        //===============================================
        public static XSlHBProgram FindPositionByColumn(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
                int i = 0;
                // Returns the first matching row converted to an entity, not its index. The result
                // is null when no row matches or the column does not exist, because the exception
                // is caught.
                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny) { i++; }
                if (i == dt.Rows.Count) return null;
                return DataRow2XSlHBProgram(dt.Rows[i]);
            }
            catch { return null; }
        }

        #region IKlasaDziedzinowa Members

        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            return GetObject(klucz);
        }

        public bool I_SprawdzPoprawnosc(string klucz)
        {
            return CzyIstnieje(klucz);
        }

        public string I_PobierzOpis(string klucz)
        {
            try
            {
                // For an unknown key GetObject returns null, the resulting NullReferenceException
                // is caught, and "" is returned.
                return GetObject(klucz).opis;
            }
            catch
            {
                return "";
            }
        }

        public string I_DajKlucz()
        {
            return hBProgram;
        }
        #endregion
        //===============================================
        public static XSlHBProgram GetDefaultObject()
        {
            // The first row in whatever order the server returns is the default; it is read after
            // seeding, so the standard modules are already present.
            SprawdzDopiszHB();
            DataTable dt = baza.PolDajDT_DA("select hBProgram, opis, wersjaHB, aktywny,oper,dataCzas from XSlHBProgram");
            XSlHBProgram ent = null;
            if (dt.Rows.Count > 0)
                ent = DataRow2XSlHBProgram(dt.Rows[0]);
            return ent;
        }

        static void SprawdzDopiszHB()
        {
            // One instance is reused for every insert; fields set for one module are reset where
            // the next one needs a different value.
            XSlHBProgram sl = new XSlHBProgram("", "", "", true, "", null);
            // Each of the four modules is inserted only when its code is absent, so once all
            // exist, repeated calls add nothing.
            if (GetObject("HBELIXIROM") == null)
            {
                sl.hBProgram = "HBELIXIROM";
                sl.opis = "ELIXIR 0 (PKO itd) - Moduł HB";
                sl.Dopisz();
            }
            if (GetObject("HBVIDEOTEL") == null)
            {
                sl.hBProgram = "HBVIDEOTEL";
                sl.opis = "VIDEOTEL - Moduł HB";
                sl.Dopisz();
            }
            if (GetObject("HBBZWBK") == null)
            {
                sl.hBProgram = "HBBZWBK";
                sl.opis = "BZ WBK - Moduł HB";
                sl.wersjaHB = "B5010";
                sl.Dopisz();
            }
            if (GetObject("HBCITIDIRECT") == null)
            {
                sl.hBProgram = "HBCITIDIRECT";
                sl.opis = "CITI DIRECT - Moduł HB";
                // On an empty table, ELIXIR and VIDEOTEL are written with the "" version from the
                // constructor and BZWBK with "B5010"; this reset puts CITI DIRECT back to "".
                sl.wersjaHB = "";
                sl.Dopisz();
            }
        }

        public static Dictionary<string, string> DajDictWszystko()
        {
            SprawdzDopiszHB();
            DataTable dt = baza.PolDajDT_DA("select hBProgram, opis, wersjaHB, aktywny,oper,dataCzas from XSlHBProgram");
            Dictionary<string, string> dic = new Dictionary<string, string>(); ;

            if (dt.Rows.Count > 0)
            {
                // Maps code to description. The added blank entry gives an empty choice, and the
                // dictionary is rebuilt from the key-sorted sequence, so the blank key is inserted
                // first.
                dic = dt.AsEnumerable().ToDictionary(r => r.Field<string>("hBProgram"), r => r.Field<string>("opis"));
                dic.Add("", "");
                return dic.OrderBy(r => r.Key).ToDictionary(r => r.Key, r => r.Value);
            }
            // An empty table, even after seeding, yields null rather than an empty dictionary.
            return null;
        }

    }//XSlHBProgram
}
