/*
 * Maps rows of the XSlSkPlPowiazania table, each linking a component code to another code under a
 * link type, onto objects and DataSets. Every method reads and writes through the DostepBd held in
 * a shared static field, and the write methods also read Login from a shared Uprawnienia; both
 * must be set with SetBaza and SetUprawnienia before any query runs. Rows come back as DataTables
 * or DataSets and are turned into objects by DataRow2XSlSkPlPowiazania. Each query passes its
 * values as triples of value, DbType and length, with null sent as DBNull and length 1. The
 * IKlasaDziedzinowa members split the three-part key, joined with newlines, and look it up.
 */
using System;
using System.Data;
using System.Linq;
using Infra.Bazy;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
    [InitDb]
    [InitUpr]
    public partial class XSlSkPlPowiazania : IKlasaDziedzinowa
    {
        //*************
        //* Zmienne *
        //*************
        public string ComponentCode = null;
        /// <summary>
        /// Together with ComponentCode, which maps to the KodSkladnika column, this and
        /// kodSkladnikaPowiazanego form the three-column key used by GetByKey, CzyIstnieje, Update,
        /// Usun and the IKlasaDziedzinowa members.
        /// </summary>
        public string typPowiazania = null;
        public string kodSkladnikaPowiazanego = null;
        /// <summary>
        /// These three are filled when a row is read back. On insert and update the stored Oper
        /// comes from upr.Login and DataCzas from the server's GetDate(), not from these fields.
        /// </summary>
        public bool? aktywne = null;
        public string oper = null;
        public DateTime? dataCzas = null;

        //*************
        //* Baza *
        //*************
        private static DostepBd baza = null;

        /// <summary>
        /// Until this is called baza is null, and any query method throws NullReferenceException.
        /// </summary>
        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        //*************
        //* Uprawnienia *
        //*************
        private static Uprawnienia upr = null;

        /// <summary>
        /// Dopisz, Update, Usun, UsunKodTypPowiazania and ModyfikujKodTypPowiazania all read
        /// upr.Login from this object.
        /// </summary>
        public static void SetUprawnienia(Uprawnienia upr1)
        {
            upr = upr1;
        }

        //*************
        //* Konstruktor *
        //*************
        public XSlSkPlPowiazania(string kodSkladnika, string typPowiazania, string kodSkladnikaPowiazanego,
            bool? aktywne, string oper, DateTime? dataCzas)
        {
            // kodSkladnika is stored in ComponentCode. Nothing is checked or sent to the database
            // here.
            this.ComponentCode = kodSkladnika;
            this.typPowiazania = typPowiazania;
            this.kodSkladnikaPowiazanego = kodSkladnikaPowiazanego;
            this.aktywne = aktywne;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>
        /// Leaves every field null; DataRow2XSlSkPlPowiazania starts from this and fills the fields
        /// one by one.
        /// </summary>
        public XSlSkPlPowiazania()
        {
        }

        //*************
        //* MetodyKlasy *
        //*************
        public static DataSet LoadAll(DataSet ds)
        {
            // Loads every row, with no filter, into the table named XSlSkPlPowiazania inside the
            // caller's DataSet.
            baza.PolDajDS_DA("select kodSkladnika, typPowiazania, kodSkladnikaPowiazanego, aktywne, oper, dataCzas from XSlSkPlPowiazania",
                "XSlSkPlPowiazania", ds);
            // The composite key lets Rows.Find locate a row by code, type and linked code. The
            // selected column names differ only in case, which DataColumnCollection lookup
            // tolerates.
            ds.Tables["XSlSkPlPowiazania"].PrimaryKey = new DataColumn[]{ds.Tables["XSlSkPlPowiazania"].Columns["KodSkladnika"], 
			ds.Tables["XSlSkPlPowiazania"].Columns["TypPowiazania"], 
			ds.Tables["XSlSkPlPowiazania"].Columns["KodSkladnikaPowiazanego"]
			};
            return ds;
        }

        public static XSlSkPlPowiazania GetByKey(string kodSkladnika, string typPowiazania, string kodSkladnikaPowiazanego)
        {
            DataTable dt = baza.PolDajDT_DA("select kodSkladnika, typPowiazania, kodSkladnikaPowiazanego, aktywne, oper, dataCzas from XSlSkPlPowiazania where KodSkladnika=@0 AND TypPowiazania=@1 AND KodSkladnikaPowiazanego=@2", new object[] {(kodSkladnika==null?DBNull.Value:(object)kodSkladnika), DbType.AnsiString, (kodSkladnika==null?1:kodSkladnika.Length), 
		(typPowiazania==null?DBNull.Value:(object)typPowiazania), DbType.AnsiString, (typPowiazania==null?1:typPowiazania.Length), 
		(kodSkladnikaPowiazanego==null?DBNull.Value:(object)kodSkladnikaPowiazanego), DbType.AnsiString, (kodSkladnikaPowiazanego==null?1:kodSkladnikaPowiazanego.Length)
			});
            // Stays null when no row matches, so callers get null rather than an empty object.
            XSlSkPlPowiazania x = null;

            // Only the first row is converted, even if more than one matches.
            if (dt.Rows.Count > 0) x = DataRow2XSlSkPlPowiazania(dt.Rows[0]);
            return x;
        }

        public static bool CzyIstnieje(string kodSkladnika, string typPowiazania, string kodSkladnikaPowiazanego)
        {
            int iLicz = 0;
            // Counts rows instead of loading them. I_SprawdzPoprawnosc relies on this method.
            iLicz = baza.PolDajInt("select count(*) from XSlSkPlPowiazania where KodSkladnika=@0 AND TypPowiazania=@1 AND KodSkladnikaPowiazanego=@2", new object[] {(kodSkladnika==null?DBNull.Value:(object)kodSkladnika), DbType.AnsiString, (kodSkladnika==null?1:kodSkladnika.Length), 
		(typPowiazania==null?DBNull.Value:(object)typPowiazania), DbType.AnsiString, (typPowiazania==null?1:typPowiazania.Length), 
		(kodSkladnikaPowiazanego==null?DBNull.Value:(object)kodSkladnikaPowiazanego), DbType.AnsiString, (kodSkladnikaPowiazanego==null?1:kodSkladnikaPowiazanego.Length)
			});

            return iLicz > 0;
        }

        public bool Dopisz()
        {
            // aktywne is sent as DbType.Boolean with length 1, or as DBNull when null. The method
            // returns true whenever PolBezW returns without throwing.
            baza.PolBezW("insert into XSlSkPlPowiazania(KodSkladnika, TypPowiazania, KodSkladnikaPowiazanego, Aktywne, Oper, DataCzas) values (@0, @1, @2, @3, @4, GetDate())", new object[] {(ComponentCode==null?DBNull.Value:(object)ComponentCode), DbType.AnsiString, (ComponentCode==null?1:ComponentCode.Length), 
		(typPowiazania==null?DBNull.Value:(object)typPowiazania), DbType.AnsiString, (typPowiazania==null?1:typPowiazania.Length), 
		(kodSkladnikaPowiazanego==null?DBNull.Value:(object)kodSkladnikaPowiazanego), DbType.AnsiString, (kodSkladnikaPowiazanego==null?1:kodSkladnikaPowiazanego.Length), 
		(aktywne==null?DBNull.Value:(object)aktywne), DbType.Boolean, 1, 
		upr.Login, DbType.AnsiString, upr.Login.Length}
            );
            return true;
        }

        public bool Update()
        {
            // The WHERE part (@5 to @7) takes the same current key fields as the SET part (@0 to
            // @2). Key columns are therefore rewritten to their own values, and only Aktywne, Oper
            // and DataCzas really change. Altering a key field before the call targets the row
            // with the new key. The method returns true even when no row matched.
            baza.PolBezW("update XSlSkPlPowiazania set KodSkladnika=@0, TypPowiazania=@1, KodSkladnikaPowiazanego=@2, Aktywne=@3, Oper=@4, DataCzas=GetDate() where KodSkladnika=@5 and TypPowiazania=@6 and KodSkladnikaPowiazanego=@7", new object[] {(ComponentCode==null?DBNull.Value:(object)ComponentCode), DbType.AnsiString, (ComponentCode==null?1:ComponentCode.Length), 
		(typPowiazania==null?DBNull.Value:(object)typPowiazania), DbType.AnsiString, (typPowiazania==null?1:typPowiazania.Length), 
		(kodSkladnikaPowiazanego==null?DBNull.Value:(object)kodSkladnikaPowiazanego), DbType.AnsiString, (kodSkladnikaPowiazanego==null?1:kodSkladnikaPowiazanego.Length), 
		(aktywne==null?DBNull.Value:(object)aktywne), DbType.Boolean, 1, 
		upr.Login, DbType.AnsiString, upr.Login.Length, 
		(ComponentCode==null?DBNull.Value:(object)ComponentCode), DbType.AnsiString, (ComponentCode==null?1:ComponentCode.Length), 
		(typPowiazania==null?DBNull.Value:(object)typPowiazania), DbType.AnsiString, (typPowiazania==null?1:typPowiazania.Length), 
		(kodSkladnikaPowiazanego==null?DBNull.Value:(object)kodSkladnikaPowiazanego), DbType.AnsiString, (kodSkladnikaPowiazanego==null?1:kodSkladnikaPowiazanego.Length)
			});

            return true;
        }

        public bool Usun()
        {

            // Runs the update and the delete as one unit. ZamknijTransakcje and ZamknijPolaczenie
            // run only when OtworzTransakcje returned true; otherwise the transaction and
            // connection are left as they were.
            baza.OtworzPolaczenie();
            bool lTran = baza.OtworzTransakcje();
            // These assignments change the object only. The Update below stamps the row with
            // upr.Login and GetDate() just before the delete, inside the same transaction.
            oper = upr.Login;
            dataCzas = DateTime.Now;
            try
            {
                Update();
                baza.PolBezW("delete from XSlSkPlPowiazania where KodSkladnika=@0 and TypPowiazania=@1 and KodSkladnikaPowiazanego=@2 ", new object[] {(ComponentCode==null?DBNull.Value:(object)ComponentCode), DbType.AnsiString, (ComponentCode==null?1:ComponentCode.Length), 
		(typPowiazania==null?DBNull.Value:(object)typPowiazania), DbType.AnsiString, (typPowiazania==null?1:typPowiazania.Length), 
		(kodSkladnikaPowiazanego==null?DBNull.Value:(object)kodSkladnikaPowiazanego), DbType.AnsiString, (kodSkladnikaPowiazanego==null?1:kodSkladnikaPowiazanego.Length)
			});

                // true here and false in the catch separate the success path from the failure path
                // of the transaction.
                if (lTran)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception ex)
            {
                if (lTran)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                // After the transaction is closed with false, the exception is thrown again. The
                // method returns true only when both statements ran.
                throw ex;
            }
            return true;
        }

        //*************
        //* MetodyStat *
        //*************
        public static XSlSkPlPowiazania DataRow2XSlSkPlPowiazania(DataRow dr)
        {
            // Each field is read in its own try. A row missing a column, or holding an unparsable
            // value, leaves just that field null and the rest filled. The outer catch only matters
            // if construction itself fails.
            try
            {
                XSlSkPlPowiazania x = new XSlSkPlPowiazania();
                try
                {
                    x.ComponentCode = (dr.IsNull("KodSkladnika")) ? null : dr["KodSkladnika"].ToString();
                }
                catch { }

                try
                {
                    x.typPowiazania = (dr.IsNull("TypPowiazania")) ? null : dr["TypPowiazania"].ToString();
                }
                catch { }

                try
                {
                    x.kodSkladnikaPowiazanego = (dr.IsNull("KodSkladnikaPowiazanego")) ? null : dr["KodSkladnikaPowiazanego"].ToString();
                }
                catch { }

                try
                {
                    // A bit column's ToString() gives "True" or "False", which bool.Parse accepts.
                    // A result without an Aktywne column leaves aktywne null.
                    x.aktywne = dr.IsNull("Aktywne") ? (bool?)null : bool.Parse(dr["Aktywne"].ToString());
                }
                catch { }

                try
                {
                    x.oper = (dr.IsNull("Oper")) ? null : dr["Oper"].ToString();
                }
                catch { }

                try
                {
                    // The value makes a round trip through text: DateTime.ToString and
                    // DateTime.Parse both use the current culture.
                    x.dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : DateTime.Parse(dr["DataCzas"].ToString());
                }
                catch { }

                return x;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Linear scan comparing the three key columns as strings. dt must have those columns, and
        /// x's key fields must be non-null because ToString is called on them. Example: with 3 rows
        /// and a match at row 1, the loop stops at i = 1; with no match i reaches 3 and -1 is
        /// returned.
        /// </summary>
        public static int FindIndexInTable(XSlSkPlPowiazania x, DataTable dt)
        {
            if (x != null)
            {
                int i = 0;
                while (i < dt.Rows.Count &&
                    !(dt.Rows[i]["KodSkladnika"].ToString() == x.ComponentCode.ToString() &&
                    dt.Rows[i]["TypPowiazania"].ToString() == x.typPowiazania.ToString() &&
                    dt.Rows[i]["KodSkladnikaPowiazanego"].ToString() == x.kodSkladnikaPowiazanego.ToString()))
                {
                    i++;
                }
                return (i == dt.Rows.Count ? -1 : i);
            }
            else return -1;
        }

        /// <summary>
        /// Returns the first row whose named column, as text, equals wartKolumny. A DBNull cell
        /// compares as the empty string. An unknown column name is caught and returns null, the
        /// same as no match.
        /// </summary>
        public static XSlSkPlPowiazania FindInTableByColumn(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
                int i = 0;
                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                {
                    i++;
                }
                if (i == dt.Rows.Count) return null;

                return DataRow2XSlSkPlPowiazania(dt.Rows[i]);
            }
            catch { return null; }
        }

        public static XSlSkPlPowiazania GetFirstByCodeAndType(string kodSkladnika, string typPowiazania)
        {
            // Filters on code and type only, so several linked codes may qualify. Without ORDER
            // BY, which row comes first is up to the database.
            DataTable dt = baza.PolDajDT_DA("select kodSkladnika, typPowiazania, kodSkladnikaPowiazanego, aktywne, oper, dataCzas from XSlSkPlPowiazania where KodSkladnika=@0 AND TypPowiazania=@1", new object[] {(kodSkladnika==null?DBNull.Value:(object)kodSkladnika), DbType.AnsiString, (kodSkladnika==null?1:kodSkladnika.Length), 
		(typPowiazania==null?DBNull.Value:(object)typPowiazania), DbType.AnsiString, (typPowiazania==null?1:typPowiazania.Length)
			});
            XSlSkPlPowiazania x = null;

            if (dt.Rows.Count > 0) x = DataRow2XSlSkPlPowiazania(dt.Rows[0]);
            return x;
        }

        public static bool CzyIstniejeKodTypPowiazania(string kodSkladnika, string typPowiazania)
        {
            int iLicz = 0;
            // UsunKodTypPowiazania uses this to skip the delete when no row has this code and
            // type.
            iLicz = baza.PolDajInt("select count(*) from XSlSkPlPowiazania where KodSkladnika=@0 AND TypPowiazania=@1", new object[] {(kodSkladnika==null?DBNull.Value:(object)kodSkladnika), DbType.AnsiString, (kodSkladnika==null?1:kodSkladnika.Length), 
		(typPowiazania==null?DBNull.Value:(object)typPowiazania), DbType.AnsiString, (typPowiazania==null?1:typPowiazania.Length)
			});

            return iLicz > 0;
        }
        public static DataSet DajSymbolNazweDlaAktywnegoTypuPowiazania(DataSet ds, string typPowiazania)
        {
            // Correlated subqueries add the nazwaskr short name of both codes from XSlSkPl,
            // matched on KodSkl. A code absent there yields a NULL name. Only rows with Aktywne =
            // 1 are returned.
            baza.PolDajDS_DA(@"select kodSkladnikaPowiazanego, 
                        (select nazwaskr from XSlSkPl x1 where x1.KodSkl = y.KodSkladnikaPowiazanego) as NazwaSklPow, 
                        kodSkladnika, 
                        (select nazwaskr from XSlSkPl x2 where x2.KodSkl = y.KodSkladnika) as NazwaSkl, 
                        typPowiazania
                        from XSlSkPlPowiazania Y where typpowiazania = @0 AND Aktywne = 1 ",
                "XSlSkPlPowiazania", ds, new object[] {(typPowiazania==null?DBNull.Value:(object)typPowiazania), DbType.AnsiString, (typPowiazania==null?1:typPowiazania.Length)});
            return ds;
        }

        public static DataSet DajSymbolDistinctNazweDlaAktywnegoTypuPowiazania(DataSet ds, string typPowiazania, string nazwaTabeliDisc)
        {
            // distinct over the linked code and its name lists each linked component once for the
            // type. The caller names the target table, so it can sit beside a XSlSkPlPowiazania
            // table in the same DataSet.
            baza.PolDajDS_DA(@"select distinct kodSkladnikaPowiazanego, 
                        (select nazwaskr from XSlSkPl x where x.KodSkl = y.KodSkladnikaPowiazanego) as NazwaSklPow 
                         from XSlSkPlPowiazania Y where typpowiazania = @0 AND Aktywne = 1 ",
                nazwaTabeliDisc, ds, new object[] {(typPowiazania==null?DBNull.Value:(object)typPowiazania), DbType.AnsiString, (typPowiazania==null?1:typPowiazania.Length)});
            return ds;
        }

        public static XSlSkPlPowiazania[] DajObiektyDlaPowiazania(string kodSkladnikaPowiazanego, string typPowiazania)
        {
            // Reverse lookup: finds the links whose linked code is kodSkladnikaPowiazanego, within
            // one type.
            DataTable dt = baza.PolDajDT_DA("select kodSkladnika, typPowiazania, kodSkladnikaPowiazanego, aktywne, oper, dataCzas from XSlSkPlPowiazania where KodSkladnikaPowiazanego=@0 AND TypPowiazania=@1", new object[] {(kodSkladnikaPowiazanego==null?DBNull.Value:(object)kodSkladnikaPowiazanego), DbType.AnsiString, (kodSkladnikaPowiazanego==null?1:kodSkladnikaPowiazanego.Length), 
		(typPowiazania==null?DBNull.Value:(object)typPowiazania), DbType.AnsiString, (typPowiazania==null?1:typPowiazania.Length)
			});
            // When nothing matches, the result is null rather than an empty array, so callers must
            // check before iterating.
            if (dt.Rows.Count > 0)
                return dt.AsEnumerable().Select(rw => DataRow2XSlSkPlPowiazania(rw)).ToArray();
            else
                return null;
        }

        public static DataSet LoadAllByLinkType(DataSet ds, string typPowiazania)
        {
            // Same columns and composite key as LoadAll, limited to one link type.
            baza.PolDajDS_DA("select kodSkladnika, typPowiazania, kodSkladnikaPowiazanego, aktywne, oper, dataCzas from XSlSkPlPowiazania where TypPowiazania=@0"
                , "XSlSkPlPowiazania", ds, new object[] {(typPowiazania==null?DBNull.Value:(object)typPowiazania), DbType.AnsiString, (typPowiazania==null?1:typPowiazania.Length)});
            ds.Tables["XSlSkPlPowiazania"].PrimaryKey = new DataColumn[]{ds.Tables["XSlSkPlPowiazania"].Columns["KodSkladnika"], 
			ds.Tables["XSlSkPlPowiazania"].Columns["TypPowiazania"], 
			ds.Tables["XSlSkPlPowiazania"].Columns["KodSkladnikaPowiazanego"]
			};
            return ds;
        }

        public static DataSet LoadAllForComponent(string kodSkladnika, DataSet ds)
        {
            // Same columns and composite key as LoadAll, limited to links starting from one
            // component code.
            baza.PolDajDS_DA("select kodSkladnika, typPowiazania, kodSkladnikaPowiazanego, aktywne, oper, dataCzas from XSlSkPlPowiazania where kodSkladnika=@0"
                , "XSlSkPlPowiazania", ds, new object[] {(kodSkladnika==null?DBNull.Value:(object)kodSkladnika), DbType.AnsiString, (kodSkladnika==null?1:kodSkladnika.Length)});
            ds.Tables["XSlSkPlPowiazania"].PrimaryKey = new DataColumn[]{ds.Tables["XSlSkPlPowiazania"].Columns["KodSkladnika"], 
			ds.Tables["XSlSkPlPowiazania"].Columns["TypPowiazania"], 
			ds.Tables["XSlSkPlPowiazania"].Columns["KodSkladnikaPowiazanego"]
			};
            return ds;
        }

        public static DataSet DajSymbolNazweDlaSkladnika(string kodSkladnika, DataSet ds)
        {
            // Like DajSymbolNazweDlaAktywnegoTypuPowiazania, but filtered by component code. It
            // adds the type's opis from XSlSkPlPowiazaniaOpisy as OpisPowiazania.
            baza.PolDajDS_DA(@"select kodSkladnikaPowiazanego, 
                        (select nazwaskr from XSlSkPl x1 where x1.KodSkl = y.KodSkladnikaPowiazanego) as NazwaSklPow, 
                        kodSkladnika, 
                        (select nazwaskr from XSlSkPl x2 where x2.KodSkl = y.KodSkladnika) as NazwaSkl, 
                        typPowiazania,
                        (select opis from XSlSkPlPowiazaniaOpisy x3 where x3.TypPowiazania = y.typPowiazania) as OpisPowiazania 
                        from XSlSkPlPowiazania Y where kodSkladnika = @0 AND Aktywne = 1 ",
                "XSlSkPlPowiazania", ds, new object[] {(kodSkladnika==null?DBNull.Value:(object)kodSkladnika), DbType.AnsiString, (kodSkladnika==null?1:kodSkladnika.Length)});
            return ds;
        }

        public bool UsunKodTypPowiazania()
        {

            // Deletes every row with this code and type, whatever its linked code;
            // kodSkladnikaPowiazanego plays no part.
            baza.OtworzPolaczenie();
            bool lTran = baza.OtworzTransakcje();
            // Set on the object only; no statement in this method writes them.
            oper = upr.Login;
            dataCzas = DateTime.Now;
            // The existence check runs after the transaction is opened. When nothing matches, the
            // transaction is closed with true and the method returns true without deleting
            // anything.
            if (!XSlSkPlPowiazania.CzyIstniejeKodTypPowiazania(ComponentCode, typPowiazania))
            {
                if (lTran)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
                return true;
            }
            try
            {
                baza.PolBezW("delete from XSlSkPlPowiazania where KodSkladnika=@0 and TypPowiazania=@1", new object[] {(ComponentCode==null?DBNull.Value:(object)ComponentCode), DbType.AnsiString, (ComponentCode==null?1:ComponentCode.Length), 
		(typPowiazania==null?DBNull.Value:(object)typPowiazania), DbType.AnsiString, (typPowiazania==null?1:typPowiazania.Length)
			});

                if (lTran)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception ex)
            {
                if (lTran)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                // After the transaction is closed with false, the same exception reaches the
                // caller.
                throw ex;
            }
            return true;
        }

        public bool ModyfikujKodTypPowiazania()
        {
            // Matches on code and type only, so the linked code itself can be changed, which
            // Update cannot do. Example: for a row A/T/X with kodSkladnikaPowiazanego set to Z,
            // that row becomes A/T/Z, with Aktywne from the object and Oper from upr.Login.
            baza.PolBezW("update XSlSkPlPowiazania set KodSkladnika=@0, TypPowiazania=@1, KodSkladnikaPowiazanego=@2, Aktywne=@3, Oper=@4, DataCzas=GetDate() where KodSkladnika=@5 and TypPowiazania=@6", new object[] {(ComponentCode==null?DBNull.Value:(object)ComponentCode), DbType.AnsiString, (ComponentCode==null?1:ComponentCode.Length), 
		(typPowiazania==null?DBNull.Value:(object)typPowiazania), DbType.AnsiString, (typPowiazania==null?1:typPowiazania.Length), 
		(kodSkladnikaPowiazanego==null?DBNull.Value:(object)kodSkladnikaPowiazanego), DbType.AnsiString, (kodSkladnikaPowiazanego==null?1:kodSkladnikaPowiazanego.Length), 
		(aktywne==null?DBNull.Value:(object)aktywne), DbType.Boolean, 1, 
		upr.Login, DbType.AnsiString, upr.Login.Length, 
		(ComponentCode==null?DBNull.Value:(object)ComponentCode), DbType.AnsiString, (ComponentCode==null?1:ComponentCode.Length), 
		(typPowiazania==null?DBNull.Value:(object)typPowiazania), DbType.AnsiString, (typPowiazania==null?1:typPowiazania.Length)
			});
            return true;
        }

        #region IKlasaDziedzinowa Members

        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            try
            {
                // The key is the I_DajKlucz text split on '\n'; for example "K1\nT\nK2" gives
                // GetByKey("K1", "T", "K2"). Fewer than three parts or a null key is caught and
                // returns null, and extra parts are ignored.
                string[] kluczOb = klucz.Split('\n');
                return GetByKey(kluczOb[0], kluczOb[1], kluczOb[2]);
            }
            catch { return null; }
        }

        public bool I_SprawdzPoprawnosc(string klucz)
        {
            try
            {
                // Uses the same split as I_PobierzObiekt. A malformed key returns false instead of
                // throwing.
                string[] kluczOb = klucz.Split('\n');
                return CzyIstnieje(kluczOb[0], kluczOb[1], kluczOb[2]);
            }
            catch { return false; }        
        }

        public String I_PobierzOpis(string klucz)
        {
            try
            {
                string[] kluczOb = klucz.Split('\n');
                // When no row matches, x is null and the resulting NullReferenceException is
                // caught. A missing object and a malformed key therefore both give an empty
                // string.
                XSlSkPlPowiazania x = GetByKey(kluczOb[0], kluczOb[1], kluczOb[2]);
                return x.ComponentCode + " - " + x.kodSkladnikaPowiazanego;
            }
            catch { return ""; }
        }

        public String I_DajKlucz()
        {
            // This is the format the three members above split. A key part must not contain '\n',
            // or the parts shift when split.
            string klucz = string.Format("{0}\n{1}\n{2}", this.ComponentCode, this.typPowiazania, this.kodSkladnikaPowiazanego);
            return klucz;
        }

        #endregion
    }
}
