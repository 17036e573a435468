/*
 * Maps rows of the XIDokObceRejestrySchematy table to objects with one public field per column and
 * runs reads, existence checks, inserts, updates and deletes against it. Rows are identified by a
 * seven-part key: period, group character, subgroup character, start date and three info strings.
 * All SQL goes through the static DostepBd held in baza, and writes take the operator login from
 * the static Uprawnienia in upr, so SetBaza and SetUprawnienia must run before any other member.
 * Single-row lookups fetch a DataTable and pass its first row to
 * DataRow2XIDokObceRejestrySchematy. Bulk reads fill a named table in a caller's DataSet and set
 * the seven-column primary key on it.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Infra.Bazy;
using Infra.Narzedzia;
using Infra.Standardy;

namespace Infra.XInfra
{
    [Infra.Formy.InitDb]
    [Infra.Formy.InitUpr]
    public class XIDokObceRejestrySchematy: IKlasaDziedzinowa
    {
        /// <summary>
        /// Shared by every instance and static method. It stays null until SetBaza runs, and any
        /// query made before that throws NullReferenceException.
        /// </summary>
        static DostepBd baza = null;
        /// <summary>
        /// Read only for Login, which Dopisz, Modyfikuj and Usun write into the Oper column. It
        /// must be set through SetUprawnienia before any write.
        /// </summary>
        static Infra.Bezpieczenstwo.Uprawnienia upr = null;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }
        public static void SetUprawnienia(Infra.Bezpieczenstwo.Uprawnienia upr1) { upr = upr1; }

        /// <summary>
        /// The first seven fields (okresO through info3) form the row key used in every WHERE
        /// clause below. The remaining four are payload and audit columns.
        /// </summary>
        public int? okresO = null;
        public char? grupaDokRodzSystemu = null;
        public char? podgrupaNrSystemu = null;
        public DateTime? odDnia = null;
        public string info1 = null;
        public string info2 = null;
        public string info3 = null;
        public string syRejestruFK = null;
        public string sySchematu = null;
        /// <summary>
        /// On insert and update the SQL fills Oper from upr.Login and DataCzas from the server's
        /// GetDate(). The values held in these two fields are not sent.
        /// </summary>
        public string oper = null;
        public DateTime? dataCzas = null;

        /// <summary>
        /// Copies every column value as given, with no checks. A key field left null is later bound
        /// as DBNull in queries.
        /// </summary>
        public XIDokObceRejestrySchematy(int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu, DateTime? odDnia, string info1, string info2, string info3, string syRejestruFK, string sySchematu, string oper, DateTime? dataCzas)
        {
            this.okresO = okresO;
            this.grupaDokRodzSystemu = grupaDokRodzSystemu;
            this.podgrupaNrSystemu = podgrupaNrSystemu;
            this.odDnia = odDnia;
            this.info1 = info1;
            this.info2 = info2;
            this.info3 = info3;
            this.syRejestruFK = syRejestruFK;
            this.sySchematu = sySchematu;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>
        /// Used by DataRow2XIDokObceRejestrySchematy, which then assigns the fields one by one.
        /// </summary>
        public XIDokObceRejestrySchematy()
        {
        }

        /// <summary>
        /// Loads the whole table, with no filter, into the DataSet table named
        /// XIDokObceRejestrySchematy and returns the same DataSet instance.
        /// </summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA(@"select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, info1, info2, info3, syRejestruFK, sySchematu, oper, dataCzas from XIDokObceRejestrySchematy"
                , "XIDokObceRejestrySchematy", ds);
            // The SELECT uses lower-case names while this line asks for "OkresO" and similar.
            // DataColumnCollection falls back to a case-insensitive match, so the columns are
            // still found. Setting the key lets callers use Rows.Find with seven values. It throws
            // if the loaded rows hold duplicate keys.
            ds.Tables["XIDokObceRejestrySchematy"].PrimaryKey = new DataColumn[] { ds.Tables["XIDokObceRejestrySchematy"].Columns["OkresO"],ds.Tables["XIDokObceRejestrySchematy"].Columns["GrupaDokRodzSystemu"],ds.Tables["XIDokObceRejestrySchematy"].Columns["PodgrupaNrSystemu"],ds.Tables["XIDokObceRejestrySchematy"].Columns["OdDnia"],ds.Tables["XIDokObceRejestrySchematy"].Columns["Info1"],ds.Tables["XIDokObceRejestrySchematy"].Columns["Info2"],ds.Tables["XIDokObceRejestrySchematy"].Columns["Info3"],  };

            return ds;
        }

        public static XIDokObceRejestrySchematy DajObiekt
            (int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu, DateTime? odDnia, string info1, string info2, string info3)
        {
            // Parameters are passed as value, DbType, size triples in @0..@6 order. Null values
            // become DBNull with size 1; otherwise the period has size 2, each char 1, the date 4,
            // and each string its own length. For example, info1 = "AB" is sent as ("AB",
            // AnsiString, 2).
            DataTable dt = baza.PolDajDT_DA(@"select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, info1, info2, info3, syRejestruFK, sySchematu, oper, dataCzas from XIDokObceRejestrySchematy where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 AND OdDnia=@3 AND Info1=@4 AND Info2=@5 AND Info3=@6"
                , okresO!=null?(object)okresO:DBNull.Value,DbType.Int16,okresO==null?1:2,grupaDokRodzSystemu!=null?(object)grupaDokRodzSystemu:DBNull.Value,DbType.StringFixedLength,grupaDokRodzSystemu==null?1:1,podgrupaNrSystemu!=null?(object)podgrupaNrSystemu:DBNull.Value,DbType.StringFixedLength,podgrupaNrSystemu==null?1:1,odDnia!=null?(object)odDnia:DBNull.Value,DbType.DateTime,odDnia==null?1:4,info1!=null?info1:(object)DBNull.Value,DbType.AnsiString,info1==null?1:info1.Length,info2!=null?info2:(object)DBNull.Value,DbType.AnsiString,info2==null?1:info2.Length,info3!=null?info3:(object)DBNull.Value,DbType.AnsiString,info3==null?1:info3.Length);
            // Returns null when no row matches. If more than one row matches, only the first one
            // returned is converted.
            XIDokObceRejestrySchematy x = null; if (dt.Rows.Count > 0) x = DataRow2XIDokObceRejestrySchematy(dt.Rows[0]); return x;
        }

        /// <summary>
        /// Counts rows matching all seven key parts. Returns true for a count of one or more.
        /// </summary>
        public static bool CzyIstnieje(int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu, DateTime? odDnia, string info1, string info2, string info3)
        {
            int p = 0;
            p = baza.PolDajInt(@"select count(*) from XIDokObceRejestrySchematy where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 AND OdDnia=@3 AND Info1=@4 AND Info2=@5 AND Info3=@6"
                , okresO!=null?(object)okresO:DBNull.Value,DbType.Int16,okresO==null?1:2,grupaDokRodzSystemu!=null?(object)grupaDokRodzSystemu:DBNull.Value,DbType.StringFixedLength,grupaDokRodzSystemu==null?1:1,podgrupaNrSystemu!=null?(object)podgrupaNrSystemu:DBNull.Value,DbType.StringFixedLength,podgrupaNrSystemu==null?1:1,odDnia!=null?(object)odDnia:DBNull.Value,DbType.DateTime,odDnia==null?1:4,info1!=null?info1:(object)DBNull.Value,DbType.AnsiString,info1==null?1:info1.Length,info2!=null?info2:(object)DBNull.Value,DbType.AnsiString,info2==null?1:info2.Length,info3!=null?info3:(object)DBNull.Value,DbType.AnsiString,info3==null?1:info3.Length);
            return p > 0;
        }

        public bool Dopisz()
        {
            baza.PolBezW(@"insert into XIDokObceRejestrySchematy(OkresO, GrupaDokRodzSystemu, PodgrupaNrSystemu, OdDnia, Info1, Info2, Info3, SyRejestruFK, SySchematu, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, GetDate())"
                , okresO!=null?(object)okresO:DBNull.Value,DbType.Int16,okresO==null?1:2,grupaDokRodzSystemu!=null?(object)grupaDokRodzSystemu:DBNull.Value,DbType.StringFixedLength,grupaDokRodzSystemu==null?1:1,podgrupaNrSystemu!=null?(object)podgrupaNrSystemu:DBNull.Value,DbType.StringFixedLength,podgrupaNrSystemu==null?1:1,odDnia!=null?(object)odDnia:DBNull.Value,DbType.DateTime,odDnia==null?1:4,info1!=null?info1:(object)DBNull.Value,DbType.AnsiString,info1==null?1:info1.Length,info2!=null?info2:(object)DBNull.Value,DbType.AnsiString,info2==null?1:info2.Length,info3!=null?info3:(object)DBNull.Value,DbType.AnsiString,info3==null?1:info3.Length,syRejestruFK!=null?syRejestruFK:(object)DBNull.Value,DbType.AnsiString,syRejestruFK==null?1:syRejestruFK.Length,sySchematu!=null?sySchematu:(object)DBNull.Value,DbType.AnsiString,sySchematu==null?1:sySchematu.Length,upr.Login,DbType.AnsiString,upr.Login.Length);
            return true;
        }

        public bool Modyfikuj()
        {
            baza.PolBezW(@"update XIDokObceRejestrySchematy set OkresO=@0, GrupaDokRodzSystemu=@1, PodgrupaNrSystemu=@2, OdDnia=@3, Info1=@4, Info2=@5, Info3=@6, SyRejestruFK=@7, SySchematu=@8, Oper=@9, DataCzas=GetDate() where OkresO=@10 and GrupaDokRodzSystemu=@11 and PodgrupaNrSystemu=@12 and OdDnia=@13 and Info1=@14 and Info2=@15 and Info3=@16"
                , okresO!=null?(object)okresO:DBNull.Value,DbType.Int16,okresO==null?1:2,grupaDokRodzSystemu!=null?(object)grupaDokRodzSystemu:DBNull.Value,DbType.StringFixedLength,grupaDokRodzSystemu==null?1:1,podgrupaNrSystemu!=null?(object)podgrupaNrSystemu:DBNull.Value,DbType.StringFixedLength,podgrupaNrSystemu==null?1:1,odDnia!=null?(object)odDnia:DBNull.Value,DbType.DateTime,odDnia==null?1:4,info1!=null?info1:(object)DBNull.Value,DbType.AnsiString,info1==null?1:info1.Length,info2!=null?info2:(object)DBNull.Value,DbType.AnsiString,info2==null?1:info2.Length,info3!=null?info3:(object)DBNull.Value,DbType.AnsiString,info3==null?1:info3.Length,syRejestruFK!=null?syRejestruFK:(object)DBNull.Value,DbType.AnsiString,syRejestruFK==null?1:syRejestruFK.Length,sySchematu!=null?sySchematu:(object)DBNull.Value,DbType.AnsiString,sySchematu==null?1:sySchematu.Length,upr.Login,DbType.AnsiString,upr.Login.Length,okresO!=null?(object)okresO:DBNull.Value,DbType.Int16,okresO==null?1:2,grupaDokRodzSystemu!=null?(object)grupaDokRodzSystemu:DBNull.Value,DbType.StringFixedLength,grupaDokRodzSystemu==null?1:1,podgrupaNrSystemu!=null?(object)podgrupaNrSystemu:DBNull.Value,DbType.StringFixedLength,podgrupaNrSystemu==null?1:1,odDnia!=null?(object)odDnia:DBNull.Value,DbType.DateTime,odDnia==null?1:4,info1!=null?info1:(object)DBNull.Value,DbType.AnsiString,info1==null?1:info1.Length,info2!=null?info2:(object)DBNull.Value,DbType.AnsiString,info2==null?1:info2.Length,info3!=null?info3:(object)DBNull.Value,DbType.AnsiString,info3==null?1:info3.Length);
            // Returns true even if no row matched the key. The affected row count is not checked.
            return true;
        }

        /// <summary>
        /// Runs an update followed by a delete, inside a transaction when OtworzTransakcje reports
        /// one was opened. The update stamps Oper and DataCzas on the row before it is removed.
        /// </summary>
        public bool Usun()
        {
            baza.OtworzPolaczenie();
            // isTrans decides whether this method commits or rolls back and closes the connection.
            // When it is false, both statements run without a commit or close here.
            bool isTrans= baza.OtworzTransakcje();
            // Keeps the in-memory object's audit fields in step with what Modyfikuj writes.
            // Modyfikuj itself binds upr.Login and GetDate() rather than these fields.
            this.oper = upr.Login;
            this.dataCzas = DateTime.Now;
            try
            {
                // Must come before the delete: after the delete there is no row left to stamp.
                this.Modyfikuj();

                // Deletes by the same seven key fields that the preceding update matched on.
                baza.PolBezW(@"delete from XIDokObceRejestrySchematy where OkresO=@0 and GrupaDokRodzSystemu=@1 and PodgrupaNrSystemu=@2 and OdDnia=@3 and Info1=@4 and Info2=@5 and Info3=@6 "
                    , okresO!=null?(object)okresO:DBNull.Value,DbType.Int16,okresO==null?1:2,grupaDokRodzSystemu!=null?(object)grupaDokRodzSystemu:DBNull.Value,DbType.StringFixedLength,grupaDokRodzSystemu==null?1:1,podgrupaNrSystemu!=null?(object)podgrupaNrSystemu:DBNull.Value,DbType.StringFixedLength,podgrupaNrSystemu==null?1:1,odDnia!=null?(object)odDnia:DBNull.Value,DbType.DateTime,odDnia==null?1:4,info1!=null?info1:(object)DBNull.Value,DbType.AnsiString,info1==null?1:info1.Length,info2!=null?info2:(object)DBNull.Value,DbType.AnsiString,info2==null?1:info2.Length,info3!=null?info3:(object)DBNull.Value,DbType.AnsiString,info3==null?1:info3.Length);
                if (isTrans) 
                { 
                    baza.ZamknijTransakcje(true); 
                    baza.ZamknijPolaczenie(); 
                }
            }
            catch (Exception ee) 
            {
                if (isTrans) 
                {
                    // Rolls back both the update and the delete, then closes the connection,
                    // before rethrowing to the caller.
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw ee;
            }

            return true;
        }

        /// <summary>
        /// Each column is read in its own try block, so a failure leaves only that field at its
        /// default (null) and the rest are still filled. For example, an empty GrupaDokRodzSystemu
        /// string makes ToString()[0] throw, and grupaDokRodzSystemu stays null. Values go through
        /// ToString and then Parse, which relies on the current culture for dates.
        /// </summary>
        public static XIDokObceRejestrySchematy DataRow2XIDokObceRejestrySchematy(DataRow dr)
        {
            try
            {
                XIDokObceRejestrySchematy xIDokObceRejestrySchematy=new XIDokObceRejestrySchematy();
                // Parses the text form into Int32. Values outside that range fail, are caught, and
                // leave okresO null.
                try { xIDokObceRejestrySchematy.okresO = !dr.IsNull("OkresO") ? (Int32?)(Int32.Parse(dr["OkresO"].ToString())) : null; } catch { }
                // Keeps only the first character of the column text. Any further characters are
                // dropped.
                try { xIDokObceRejestrySchematy.grupaDokRodzSystemu = !dr.IsNull("GrupaDokRodzSystemu") ? (Char?)(dr["GrupaDokRodzSystemu"].ToString()[0]) : null; } catch { }
                try { xIDokObceRejestrySchematy.podgrupaNrSystemu = !dr.IsNull("PodgrupaNrSystemu") ? (Char?)(dr["PodgrupaNrSystemu"].ToString()[0]) : null; } catch { }
                try { xIDokObceRejestrySchematy.odDnia = !dr.IsNull("OdDnia") ? (DateTime?)(DateTime.Parse(dr["OdDnia"].ToString())) : null; } catch { }
                try { xIDokObceRejestrySchematy.info1 = !dr.IsNull("Info1") ? (String)(dr["Info1"].ToString()) : null; } catch { }
                try { xIDokObceRejestrySchematy.info2 = !dr.IsNull("Info2") ? (String)(dr["Info2"].ToString()) : null; } catch { }
                try { xIDokObceRejestrySchematy.info3 = !dr.IsNull("Info3") ? (String)(dr["Info3"].ToString()) : null; } catch { }
                try { xIDokObceRejestrySchematy.syRejestruFK = !dr.IsNull("SyRejestruFK") ? (String)(dr["SyRejestruFK"].ToString()) : null; } catch { }
                try { xIDokObceRejestrySchematy.sySchematu = !dr.IsNull("SySchematu") ? (String)(dr["SySchematu"].ToString()) : null; } catch { }
                try { xIDokObceRejestrySchematy.oper = !dr.IsNull("Oper") ? (String)(dr["Oper"].ToString()) : null; } catch { }
                try { xIDokObceRejestrySchematy.dataCzas = !dr.IsNull("DataCzas") ? (DateTime?)(DateTime.Parse(dr["DataCzas"].ToString())) : null; } catch { }
                return xIDokObceRejestrySchematy;
            }
            catch
            {
                // Reached only if creating the object throws. Failures in individual columns are
                // handled in the inner catches above.
                return null;
            }
        }

        /// <summary>
        /// Linear scan returning the index of the first row whose seven key columns, compared as
        /// strings, equal those of x. It returns -1 if x is null or nothing matches. For example,
        /// with 3 rows and no match, ind stops at 3, equal to Count, and -1 is returned.
        /// </summary>
        public static int SzukajPozWDT(XIDokObceRejestrySchematy x, DataTable dt)
        {
            if (x != null)
            {
                int ind = 0;
                // Dates are compared through ToString on both sides, so they match only when both
                // render the same text under the current culture. A null nullable field renders as
                // "", which is also what DBNull.ToString() gives.
                while (ind < dt.Rows.Count && !(dt.Rows[ind]["OkresO"].ToString() == x.okresO.ToString() && dt.Rows[ind]["GrupaDokRodzSystemu"].ToString() == x.grupaDokRodzSystemu.ToString() && dt.Rows[ind]["PodgrupaNrSystemu"].ToString() == x.podgrupaNrSystemu.ToString() && dt.Rows[ind]["OdDnia"].ToString() == x.odDnia.ToString() && dt.Rows[ind]["Info1"].ToString() == Convert.ToString(x.info1) && dt.Rows[ind]["Info2"].ToString() == Convert.ToString(x.info2) && dt.Rows[ind]["Info3"].ToString() == Convert.ToString(x.info3)))
                {
                    ind++;
                }
                return ind == dt.Rows.Count ? -1 : ind;
            }
            else
                return -1;
        }

        /// <summary>
        /// Returns the object built from the first row whose named column's text equals
        /// wartKolumny. It returns null when no row matches or when anything throws, such as an
        /// unknown column name or a null table.
        /// </summary>
        public static XIDokObceRejestrySchematy SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
                int ind = 0;
                while (ind < dt.Rows.Count && dt.Rows[ind][nazwaKolumny].ToString() != wartKolumny)
                {
                    ind++;
                }
                if (ind == dt.Rows.Count)
                    return null;
                return DataRow2XIDokObceRejestrySchematy(dt.Rows[ind]);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// These four IKlasaDziedzinowa members return fixed values (null, false, "", "") whatever
        /// key they are given.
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

        /// <summary>
        /// Fills the DataSet with every row of one period. Unlike DajWszystkoWOkresie, it binds the
        /// period as Int32 with size 4.
        /// </summary>
        public static DataSet DajWszystkoOkresO(DataSet ds
            ,int okresO)
        {
            baza.PolDajDS_DA(@"select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, info1, info2, info3, syRejestruFK, sySchematu, oper, dataCzas from XIDokObceRejestrySchematy where OkresO=@0", "XIDokObceRejestrySchematy", ds
                , okresO,DbType.Int32,4);
            ds.Tables["XIDokObceRejestrySchematy"].PrimaryKey = new DataColumn[] { ds.Tables["XIDokObceRejestrySchematy"].Columns["OkresO"],ds.Tables["XIDokObceRejestrySchematy"].Columns["GrupaDokRodzSystemu"],ds.Tables["XIDokObceRejestrySchematy"].Columns["PodgrupaNrSystemu"],ds.Tables["XIDokObceRejestrySchematy"].Columns["OdDnia"],ds.Tables["XIDokObceRejestrySchematy"].Columns["Info1"],ds.Tables["XIDokObceRejestrySchematy"].Columns["Info2"],ds.Tables["XIDokObceRejestrySchematy"].Columns["Info3"],  };

            return ds;
        }

        /// <summary>
        /// Same filter as DajWszystkoOkresO, with the period bound as Int16, size 2, as in the
        /// single-row methods.
        /// </summary>
        public static DataSet DajWszystkoWOkresie(int okresO, DataSet ds)
        {
            baza.PolDajDS_DA(@"select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, info1, info2, info3, syRejestruFK, sySchematu, oper, dataCzas from XIDokObceRejestrySchematy
            WHERE okresO = @0"
                , "XIDokObceRejestrySchematy", ds, okresO, DbType.Int16, 2);
            ds.Tables["XIDokObceRejestrySchematy"].PrimaryKey = new DataColumn[] { ds.Tables["XIDokObceRejestrySchematy"].Columns["OkresO"],ds.Tables["XIDokObceRejestrySchematy"].Columns["GrupaDokRodzSystemu"],ds.Tables["XIDokObceRejestrySchematy"].Columns["PodgrupaNrSystemu"],ds.Tables["XIDokObceRejestrySchematy"].Columns["OdDnia"],ds.Tables["XIDokObceRejestrySchematy"].Columns["Info1"],ds.Tables["XIDokObceRejestrySchematy"].Columns["Info2"],ds.Tables["XIDokObceRejestrySchematy"].Columns["Info3"],  };

            return ds;
        }

        /// <summary>
        /// Returns rows of one period, group and subgroup, across all start dates, where the
        /// registry or the schema is null or an empty string. The non-nullable parameters mean no
        /// DBNull handling is needed here.
        /// </summary>
        public static DataSet DajPusteSyRejPusteSySchemWOkresieGrupaPodgrupa(int okresO, char grupa, char podgrupa, DataSet ds)
        {
            baza.PolDajDS_DA(@"select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, info1, info2, info3, syRejestruFK, sySchematu, oper, dataCzas from XIDokObceRejestrySchematy
            WHERE okresO = @0 and grupaDokRodzSystemu=@1 and podgrupaNrSystemu=@2 AND ((syRejestruFK is NULL OR syRejestruFK='') OR (sySchematu is NULL OR sySchematu=''))"
                , "XIDokObceRejestrySchematy", ds, okresO, DbType.Int16, 2, grupa, DbType.StringFixedLength, 1, podgrupa, DbType.StringFixedLength, 1);
            ds.Tables["XIDokObceRejestrySchematy"].PrimaryKey = new DataColumn[] { ds.Tables["XIDokObceRejestrySchematy"].Columns["OkresO"],ds.Tables["XIDokObceRejestrySchematy"].Columns["GrupaDokRodzSystemu"],ds.Tables["XIDokObceRejestrySchematy"].Columns["PodgrupaNrSystemu"],ds.Tables["XIDokObceRejestrySchematy"].Columns["OdDnia"],ds.Tables["XIDokObceRejestrySchematy"].Columns["Info1"],ds.Tables["XIDokObceRejestrySchematy"].Columns["Info2"],ds.Tables["XIDokObceRejestrySchematy"].Columns["Info3"],  };

            return ds;
        }

        /// <summary>
        /// Takes the period, group, subgroup and start date from a XIDokObceGrupy object, with
        /// ValidFrom matched against OdDnia.
        /// </summary>
        public static DataSet DajWszystkoDlaGrupy(XIDokObceGrupy pGrupa, DataSet ds, bool pTylkoNowe = false)
        {
            // Each cast from a nullable throws InvalidOperationException if that property of
            // pGrupa is null, before any query runs.
            int okres = (int)pGrupa.okresO;
            char grupa = (char)pGrupa.grupaDokRodzSystemu;
            char podgrupa = (char)pGrupa.podgrupaNrSystemu;
            DateTime odDnia = (DateTime)pGrupa.ValidFrom;
            // Same condition as in DajPusteSyRejPusteSySchemWOkresieGrupaPodgrupa, written with
            // ISNULL. It is appended only when pTylkoNowe is true, narrowing the result to rows
            // still missing a registry or schema.
            string dodatek = " AND (ISNULL(SyRejestruFK, '') = '' OR ISNULL(sySchematu, '') = '') ";
            baza.PolDajDS_DA(@"select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, info1, info2, info3, syRejestruFK, sySchematu, oper, dataCzas from XIDokObceRejestrySchematy
            WHERE okresO = @0 AND grupaDokRodzSystemu = @1 AND podgrupaNrSystemu = @2 AND odDnia = @3" + (pTylkoNowe ? dodatek : "")
                , "XIDokObceRejestrySchematy", ds, okres, DbType.Int16, 2, grupa, DbType.StringFixedLength, 1, podgrupa, DbType.StringFixedLength, 1, odDnia, DbType.DateTime, 4);
            ds.Tables["XIDokObceRejestrySchematy"].PrimaryKey = new DataColumn[] { ds.Tables["XIDokObceRejestrySchematy"].Columns["OkresO"],ds.Tables["XIDokObceRejestrySchematy"].Columns["GrupaDokRodzSystemu"],ds.Tables["XIDokObceRejestrySchematy"].Columns["PodgrupaNrSystemu"],ds.Tables["XIDokObceRejestrySchematy"].Columns["OdDnia"],ds.Tables["XIDokObceRejestrySchematy"].Columns["Info1"],ds.Tables["XIDokObceRejestrySchematy"].Columns["Info2"],ds.Tables["XIDokObceRejestrySchematy"].Columns["Info3"],  };

            return ds;
        }

        /// <summary>
        /// Checks existence by the first five key parts only, so any info2 or info3 values match.
        /// Here okresO is always sent with size 2, including when it is null.
        /// </summary>
        public static bool CzyIstnieje(int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu, DateTime? odDnia, string info1)
        {
            int p = 0;
            p = baza.PolDajInt(@"select count(*) from XIDokObceRejestrySchematy where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 AND OdDnia=@3 AND Info1=@4"
                , okresO,DbType.Int16,2,grupaDokRodzSystemu!=null?(object)grupaDokRodzSystemu:DBNull.Value,DbType.StringFixedLength,grupaDokRodzSystemu==null?1:1,podgrupaNrSystemu!=null?(object)podgrupaNrSystemu:DBNull.Value,DbType.StringFixedLength,podgrupaNrSystemu==null?1:1,odDnia!=null?(object)odDnia:DBNull.Value,DbType.DateTime,odDnia==null?1:4,info1!=null?info1:(object)DBNull.Value,DbType.AnsiString,info1==null?1:info1.Length);
            return p > 0;
        }

        /// <summary>
        /// Checks existence by the first six key parts. Any info3 value matches.
        /// </summary>
        public static bool CzyIstnieje(int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu, DateTime? odDnia, string info1, string info2)
        {
            int p = 0;
            p = baza.PolDajInt(@"select count(*) from XIDokObceRejestrySchematy where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 AND OdDnia=@3 AND Info1=@4 AND Info2=@5"
                , okresO != null ? (object)okresO : DBNull.Value, DbType.Int16, okresO == null ? 1 : 2, grupaDokRodzSystemu != null ? (object)grupaDokRodzSystemu : DBNull.Value, DbType.StringFixedLength, grupaDokRodzSystemu == null ? 1 : 1, podgrupaNrSystemu != null ? (object)podgrupaNrSystemu : DBNull.Value, DbType.StringFixedLength, podgrupaNrSystemu == null ? 1 : 1, odDnia!=null?(object)odDnia:DBNull.Value,DbType.DateTime,odDnia==null?1:4,info1!=null?info1:(object)DBNull.Value,DbType.AnsiString,info1==null?1:info1.Length,info2!=null?info2:(object)DBNull.Value,DbType.AnsiString,info2==null?1:info2.Length);
            return p > 0;
        }

        /// <summary>
        /// Matches on five key parts. When several rows differ only in info2 or info3, the first
        /// one returned is used.
        /// </summary>
        public static XIDokObceRejestrySchematy DajObiekt
            (int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu, DateTime? odDnia, string info1)
        {
            DataTable dt = baza.PolDajDT_DA(@"select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, info1, info2, info3, syRejestruFK, sySchematu, oper, dataCzas from XIDokObceRejestrySchematy where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 AND OdDnia=@3 AND Info1=@4"
                , okresO!=null?(object)okresO:DBNull.Value,DbType.Int16,okresO==null?1:2,grupaDokRodzSystemu!=null?(object)grupaDokRodzSystemu:DBNull.Value,DbType.StringFixedLength,grupaDokRodzSystemu==null?1:1,podgrupaNrSystemu!=null?(object)podgrupaNrSystemu:DBNull.Value,DbType.StringFixedLength,podgrupaNrSystemu==null?1:1,odDnia!=null?(object)odDnia:DBNull.Value,DbType.DateTime,odDnia==null?1:4,info1!=null?info1:(object)DBNull.Value,DbType.AnsiString,info1==null?1:info1.Length);
            XIDokObceRejestrySchematy x = null; if (dt.Rows.Count > 0) x = DataRow2XIDokObceRejestrySchematy(dt.Rows[0]); return x;
        }

        /// <summary>
        /// Matches on six key parts. Rows differing only in info3 are not told apart.
        /// </summary>
        public static XIDokObceRejestrySchematy DajObiekt
            (int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu, DateTime? odDnia, string info1, string info2)
        {
            DataTable dt = baza.PolDajDT_DA(@"select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, info1, info2, info3, syRejestruFK, sySchematu, oper, dataCzas from XIDokObceRejestrySchematy where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 AND OdDnia=@3 AND Info1=@4 AND Info2=@5"
                , okresO!=null?(object)okresO:DBNull.Value,DbType.Int16,okresO==null?1:2,grupaDokRodzSystemu!=null?(object)grupaDokRodzSystemu:DBNull.Value,DbType.StringFixedLength,grupaDokRodzSystemu==null?1:1,podgrupaNrSystemu!=null?(object)podgrupaNrSystemu:DBNull.Value,DbType.StringFixedLength,podgrupaNrSystemu==null?1:1,odDnia!=null?(object)odDnia:DBNull.Value,DbType.DateTime,odDnia==null?1:4,info1!=null?info1:(object)DBNull.Value,DbType.AnsiString,info1==null?1:info1.Length,info2!=null?info2:(object)DBNull.Value,DbType.AnsiString,info2==null?1:info2.Length);
            XIDokObceRejestrySchematy x = null; if (dt.Rows.Count > 0) x = DataRow2XIDokObceRejestrySchematy(dt.Rows[0]); return x;
        }

        /// <summary>
        /// Ignores the start date and sorts by odDnia descending, so the first row is the one with
        /// the latest start date for this period, group, subgroup and info1.
        /// </summary>
        public static XIDokObceRejestrySchematy DajObiekt
            (int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu, string info1)
        {
            DataTable dt = baza.PolDajDT_DA(@"select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, info1, info2, info3, syRejestruFK, sySchematu, oper, dataCzas from XIDokObceRejestrySchematy where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 AND Info1=@3 order by odDnia desc"
                , okresO!=null?(object)okresO:DBNull.Value,DbType.Int16,okresO==null?1:2,grupaDokRodzSystemu!=null?(object)grupaDokRodzSystemu:DBNull.Value,DbType.StringFixedLength,grupaDokRodzSystemu==null?1:1,podgrupaNrSystemu!=null?(object)podgrupaNrSystemu:DBNull.Value,DbType.StringFixedLength,podgrupaNrSystemu==null?1:1,info1!=null?info1:(object)DBNull.Value,DbType.AnsiString,info1==null?1:info1.Length);
            XIDokObceRejestrySchematy x = null; if (dt.Rows.Count > 0) x = DataRow2XIDokObceRejestrySchematy(dt.Rows[0]); return x;
        }

        public static XIDokObceRejestrySchematy DajObiektPrzedData
            (int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu, DateTime? maxOdDnia, string info1)
        {
            DataTable dt = baza.PolDajDT_DA(@"select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, info1, info2, info3, syRejestruFK, sySchematu, oper, dataCzas from XIDokObceRejestrySchematy where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 AND OdDnia<=@3 AND Info1=@4 order by OdDnia DESC"
                , okresO!=null?(object)okresO:DBNull.Value,DbType.Int16,okresO==null?1:2,grupaDokRodzSystemu!=null?(object)grupaDokRodzSystemu:DBNull.Value,DbType.StringFixedLength,grupaDokRodzSystemu==null?1:1,podgrupaNrSystemu!=null?(object)podgrupaNrSystemu:DBNull.Value,DbType.StringFixedLength,podgrupaNrSystemu==null?1:1,maxOdDnia!=null?(object)maxOdDnia:DBNull.Value,DbType.DateTime,maxOdDnia==null?1:4,info1!=null?info1:(object)DBNull.Value,DbType.AnsiString,info1==null?1:info1.Length);
            XIDokObceRejestrySchematy x = null; if (dt.Rows.Count > 0) x = DataRow2XIDokObceRejestrySchematy(dt.Rows[0]); return x;
        }

        /// <summary>
        /// Same on-or-before rule as the five-part overload, with info2 added to the match.
        /// </summary>
        public static XIDokObceRejestrySchematy DajObiektPrzedData
            (int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu, DateTime? maxOdDnia, string info1, string info2)
        {
            DataTable dt = baza.PolDajDT_DA(@"select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, info1, info2, info3, syRejestruFK, sySchematu, oper, dataCzas from XIDokObceRejestrySchematy where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 AND OdDnia<=@3 AND Info1=@4 AND Info2=@5 order by OdDnia DESC"
                , okresO!=null?(object)okresO:DBNull.Value,DbType.Int16,okresO==null?1:2,grupaDokRodzSystemu!=null?(object)grupaDokRodzSystemu:DBNull.Value,DbType.StringFixedLength,grupaDokRodzSystemu==null?1:1,podgrupaNrSystemu!=null?(object)podgrupaNrSystemu:DBNull.Value,DbType.StringFixedLength,podgrupaNrSystemu==null?1:1,maxOdDnia!=null?(object)maxOdDnia:DBNull.Value,DbType.DateTime,maxOdDnia==null?1:4,info1!=null?info1:(object)DBNull.Value,DbType.AnsiString,info1==null?1:info1.Length,info2!=null?info2:(object)DBNull.Value,DbType.AnsiString,info2==null?1:info2.Length);
            XIDokObceRejestrySchematy x = null; if (dt.Rows.Count > 0) x = DataRow2XIDokObceRejestrySchematy(dt.Rows[0]); return x;
        }

        /// <summary>
        /// Same on-or-before rule, with all three info strings matched. The result is the full-key
        /// entry in effect at maxOdDnia.
        /// </summary>
        public static XIDokObceRejestrySchematy DajObiektPrzedData
            (int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu, DateTime? maxOdDnia, string info1, string info2, string info3)
        {
            DataTable dt = baza.PolDajDT_DA(@"select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, info1, info2, info3, syRejestruFK, sySchematu, oper, dataCzas from XIDokObceRejestrySchematy where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 AND OdDnia<=@3 AND Info1=@4 AND Info2=@5 AND Info3=@6 order by OdDnia DESC"
                , okresO!=null?(object)okresO:DBNull.Value,DbType.Int16,okresO==null?1:2,grupaDokRodzSystemu!=null?(object)grupaDokRodzSystemu:DBNull.Value,DbType.StringFixedLength,grupaDokRodzSystemu==null?1:1,podgrupaNrSystemu!=null?(object)podgrupaNrSystemu:DBNull.Value,DbType.StringFixedLength,podgrupaNrSystemu==null?1:1,maxOdDnia!=null?(object)maxOdDnia:DBNull.Value,DbType.DateTime,maxOdDnia==null?1:4,info1!=null?info1:(object)DBNull.Value,DbType.AnsiString,info1==null?1:info1.Length,info2!=null?info2:(object)DBNull.Value,DbType.AnsiString,info2==null?1:info2.Length,info3!=null?info3:(object)DBNull.Value,DbType.AnsiString,info3==null?1:info3.Length);
            // The ORDER BY DESC puts the latest qualifying start date in row 0, which is the only
            // row converted.
            XIDokObceRejestrySchematy x = null; if (dt.Rows.Count > 0) x = DataRow2XIDokObceRejestrySchematy(dt.Rows[0]); return x;
        }
    }//~class
}
