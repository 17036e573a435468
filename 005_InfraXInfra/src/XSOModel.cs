/*
 * Maps rows of the XSOModel table to objects and DataSets. Each row is one segment of a
 * calculation definition, keyed by definition number, period and segment number. SetBaza and
 * SetUprawnienia must be called before any other member, because every query goes through the
 * shared static database object and every write stamps the login from the shared permissions
 * object. Read methods either fill a DataSet table named "XSOModel" with a composite primary key,
 * or turn the first matching row into an object through DataRow2XSOModel. Writes come in three
 * forms: single-row insert and update, deletes that first stamp the affected rows with the login
 * inside a transaction, and a bulk copy of one period's rows into another.
 */
using System;
using System.Data;

using Infra;

namespace Infra.XInfra
{
  //XSO   = co ona robi      - struktura obliczeń - zawiera informację o kombinacji segmentów do wykonania obliczen 
    
  [Formy.InitDb]
  [Formy.InitUpr]
    public class XSOModel : Standardy.IKlasaDziedzinowa
    {
        /// <summary>
        /// Shared by all instances and static methods; it stays null until SetBaza is called, and
        /// every query dereferences it.
        /// </summary>
        private static Bazy.DostepBd baza;
        /// <summary>
        /// Its Login is written into the Oper column by Dopisz, Update, Usun,
        /// UsunSegmentyPowyzejNumeru and KopiujTabeleDoNowegoOkresu's caller-supplied counterpart,
        /// so it must be set before any write.
        /// </summary>
        private static Bezpieczenstwo.Uprawnienia upr;
        public static void SetBaza(Bazy.DostepBd baza1)
        {
            baza = baza1;
        }
        public static void SetUprawnienia(Bezpieczenstwo.Uprawnienia upr1)
        {
            upr = upr1;
        }

        /// <summary>
        /// DefinitionNumber maps to the NrDef column; together with okresO and nrSegm it forms the
        /// key used by lookups, by Update's where clause and by the deletes.
        /// </summary>
        public int? DefinitionNumber = null,
            okresO = null,
            nrSegm = null;
        public char? kategoria = null;
        public string sySlowSegm = null;
        public int? czerwony = null,
            niebieski = null,
            zielony = null;
        /// <summary>
        /// Filled only when reading; Dopisz and Update ignore oper and dataCzas and write the login
        /// and the server time instead.
        /// </summary>
        public string oper = null;
        public DateTime? dataCzas = null;
        #region konstruktory

        /// <summary>
        /// nrDef is stored in DefinitionNumber.
        /// </summary>
        public XSOModel(int? nrDef, int? okresO, int? nrSegm, char? kategoria, string sySlowSegm, int? czerwony, int? niebieski, int? zielony, string oper, DateTime? dataCzas)
        {
            this.DefinitionNumber = nrDef;
            this.okresO = okresO;
            this.nrSegm = nrSegm;
            this.kategoria = kategoria;
            this.sySlowSegm = sySlowSegm;
            this.czerwony = czerwony;
            this.niebieski = niebieski;
            this.zielony = zielony;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        public XSOModel()
        {
        }
        #endregion


        /// <summary>
        /// Loads every row of all definitions and periods into the table "XSOModel" of the given
        /// DataSet and returns that same DataSet.
        /// </summary>
        public static DataSet LoadAll(DataSet ds)
        {
            baza.PolDajDS_DA("select nrDef, okresO, nrSegm, kategoria, sySlowSegm, czerwony, niebieski, zielony, oper, dataCzas from XSOModel", "XSOModel", ds);
            // The composite key lets callers use Rows.Find with the three key values; setting it
            // fails if the loaded rows repeat a key.
            ds.Tables["XSOModel"].PrimaryKey = new DataColumn[] { ds.Tables["XSOModel"].Columns["NrDef"], ds.Tables["XSOModel"].Columns["OkresO"], ds.Tables["XSOModel"].Columns["NrSegm"] };
            return ds;
        }

        public static XSOModel FindByKey(int? nrDef, int? okresO, int? nrSegm)
        {
            DataTable dt;
            // Each parameter is passed as a triple of value, DbType and length; a null key part is
            // sent as DBNull.Value with length 1, otherwise as Int16 with length 2.
            dt = baza.PolDajDT_DA("select nrDef, okresO, nrSegm, kategoria, sySlowSegm, czerwony, niebieski, zielony, oper, dataCzas from XSOModel where NrDef=@0 AND OkresO=@1 AND NrSegm=@2",
                                nrDef == null ? DBNull.Value : (object)nrDef, System.Data.DbType.Int16, nrDef == null ? 1 : 2,
                                okresO == null ? DBNull.Value : (object)okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2,
                                nrSegm == null ? DBNull.Value : (object)nrSegm, System.Data.DbType.Int16, nrSegm == null ? 1 : 2);
            XSOModel obXSOModel = null;
            // Only the first row is used; when nothing matches the result is null.
            if (dt.Rows.Count > 0)
                obXSOModel = DataRow2XSOModel(dt.Rows[0]);
            return obXSOModel;
        }


        public static bool CzyIstnieje(int? nrDef, int? okresO, int? nrSegm)
        {
          int liczba = 0;
          // Same key parameters as FindByKey, but only the count is read, so no object is built.
          liczba = baza.PolDajInt("select count(*) from XSOModel where NrDef=@0 AND OkresO=@1 AND NrSegm=@2",
                              nrDef == null ? DBNull.Value : (object)nrDef, System.Data.DbType.Int16, nrDef == null ? 1 : 2,
                              okresO == null ? DBNull.Value : (object)okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2,
                              nrSegm == null ? DBNull.Value : (object)nrSegm, System.Data.DbType.Int16, nrSegm == null ? 1 : 2);
          return liczba > 0;
        }

        public bool Dopisz()
        {
          // DataCzas comes from the server's GetDate() and Oper from upr.Login. kategoria is sent
          // with length 1 whether null or not, and sySlowSegm with its own length. The method
          // returns true whenever the call returns.
          baza.PolBezW("insert into XSOModel(NrDef, OkresO, NrSegm, Kategoria, SySlowSegm, Czerwony, Niebieski, Zielony, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, GetDate())", 
                                DefinitionNumber == null ? DBNull.Value : (object)DefinitionNumber, System.Data.DbType.Int16,DefinitionNumber == null ? 1 : 2,
                                okresO == null ? DBNull.Value : (object)okresO, System.Data.DbType.Int16,okresO == null ? 1 : 2,
                                nrSegm == null ? DBNull.Value : (object)nrSegm, System.Data.DbType.Int16,nrSegm == null ? 1 : 2,
                                kategoria == null ? DBNull.Value : (object)kategoria, System.Data.DbType.StringFixedLength,kategoria == null ? 1 : 1,
                                sySlowSegm != null ? (object)sySlowSegm : DBNull.Value, System.Data.DbType.AnsiString,sySlowSegm == null ? 1 : sySlowSegm.Length,
                                czerwony == null ? DBNull.Value : (object)czerwony, System.Data.DbType.Int16,czerwony == null ? 1 : 2,
                                niebieski == null ? DBNull.Value : (object)niebieski, System.Data.DbType.Int16,niebieski == null ? 1 : 2,
                                zielony == null ? DBNull.Value : (object)zielony, System.Data.DbType.Int16,zielony == null ? 1 : 2,
                                upr.Login, System.Data.DbType.AnsiString,upr.Login.Length
                                );
          return true;
        }


        public bool Update()
        {
          // @0–@2 and @9–@11 are bound to the same key fields, so the row is found by the object's
          // current key and its key never changes. Setting nrSegm from 3 to 4 before calling makes
          // the update target the row with segment 4, not rename segment 3.
          baza.PolBezW("update XSOModel set NrDef=@0, OkresO=@1, NrSegm=@2, Kategoria=@3, SySlowSegm=@4, Czerwony=@5, Niebieski=@6, Zielony=@7, Oper=@8, DataCzas=GetDate() where NrDef=@9 and OkresO=@10 and NrSegm=@11", 
                        DefinitionNumber == null ? DBNull.Value : (object)DefinitionNumber, System.Data.DbType.Int16, DefinitionNumber == null ? 1 : 2,
                        okresO == null ? DBNull.Value : (object)okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2,
                        nrSegm == null ? DBNull.Value : (object)nrSegm, System.Data.DbType.Int16, nrSegm == null ? 1 : 2,
                        kategoria == null ? DBNull.Value : (object)kategoria, System.Data.DbType.StringFixedLength, kategoria == null ? 1 : 1,
                        sySlowSegm != null ? (object)sySlowSegm : DBNull.Value, System.Data.DbType.AnsiString, sySlowSegm == null ? 1 : sySlowSegm.Length,
                        czerwony == null ? DBNull.Value : (object)czerwony, System.Data.DbType.Int16, czerwony == null ? 1 : 2,
                        niebieski == null ? DBNull.Value : (object)niebieski, System.Data.DbType.Int16, niebieski == null ? 1 : 2,
                        zielony == null ? DBNull.Value : (object)zielony, System.Data.DbType.Int16, zielony == null ? 1 : 2,
                        upr.Login, System.Data.DbType.AnsiString, upr.Login.Length,
                        DefinitionNumber == null ? DBNull.Value : (object)DefinitionNumber, System.Data.DbType.Int16, DefinitionNumber == null ? 1 : 2,
                        okresO == null ? DBNull.Value : (object)okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2,
                        nrSegm == null ? DBNull.Value : (object)nrSegm, System.Data.DbType.Int16, nrSegm == null ? 1 : 2
                        );
          return true;
        }


        public bool Usun()
        {
            baza.OtworzPolaczenie();
            // czyZT records whether this call opened the transaction; only then does this method
            // commit or roll back and close the connection.
            bool czyZT = baza.OtworzTransakcje();
            // Updates the object so it matches what Update is about to write, since Update itself
            // uses upr.Login and GetDate().
            oper = upr.Login;
            dataCzas = DateTime.Now;
            try
            {
                // The row is stamped with the deleting login and time just before removal, inside
                // the same transaction, so both steps commit or roll back together.
                Update();
                baza.PolBezW("delete from XSOModel where NrDef=@0 and OkresO=@1 and NrSegm=@2 ",
                                    DefinitionNumber == null ? DBNull.Value : (object)DefinitionNumber, System.Data.DbType.Int16, DefinitionNumber == null ? 1 : 2,
                                    okresO == null ? DBNull.Value : (object)okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2,
                                    nrSegm == null ? DBNull.Value : (object)nrSegm, System.Data.DbType.Int16, nrSegm == null ? 1 : 2);
                // When an outer caller owns the transaction, commit and close are left to that
                // caller.
                if (czyZT)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception e)
            {
                // Rolls back both the stamp and the delete before the exception is rethrown.
                if (czyZT)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw e;
            }
            return true;
        }

        /// <summary>
        /// Each column is read in its own try block, so a missing or unparsable column leaves that
        /// field null while the rest are still filled. Values go through ToString and Parse, which
        /// accepts any column type whose text form parses.
        /// </summary>
        public static XSOModel DataRow2XSOModel(DataRow dr)
        {
            try
            {
                XSOModel ob = new XSOModel();
                try { ob.DefinitionNumber = dr.IsNull("NrDef") ? (int?)null : int.Parse(dr["NrDef"].ToString()); }
                catch { }
                try { ob.okresO = dr.IsNull("OkresO") ? (int?)null : int.Parse(dr["OkresO"].ToString()); }
                catch { }
                try { ob.nrSegm = dr.IsNull("NrSegm") ? (int?)null : int.Parse(dr["NrSegm"].ToString()); }
                catch { }
                // Only the first character is kept; an empty string throws inside the try and
                // leaves kategoria null.
                try { ob.kategoria = dr.IsNull("Kategoria") ? (char?)null : dr["Kategoria"].ToString()[0]; }
                catch { }
                try { ob.sySlowSegm = dr.IsNull("SySlowSegm") ? (string)null : dr["SySlowSegm"].ToString(); }
                catch { }
                try { ob.czerwony = dr.IsNull("Czerwony") ? (int?)null : int.Parse(dr["Czerwony"].ToString()); }
                catch { }
                try { ob.niebieski = dr.IsNull("Niebieski") ? (int?)null : int.Parse(dr["Niebieski"].ToString()); }
                catch { }
                try { ob.zielony = dr.IsNull("Zielony") ? (int?)null : int.Parse(dr["Zielony"].ToString()); }
                catch { }
                try { ob.oper = dr.IsNull("Oper") ? (string)null : dr["Oper"].ToString(); }
                catch { }
                // The date is round-tripped through its text form, so parsing relies on the
                // current culture reading back what ToString produced.
                try { ob.dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : DateTime.Parse(dr["DataCzas"].ToString()); }
                catch { }
                return ob;
            }
            catch { return null; }
        }
        /// <summary>
        /// Linear scan comparing the three key columns by their string forms; returns the row
        /// index, or -1 for a null object or no match. A null key field and a DBNull cell both give
        /// "", so they count as equal. For example, key (5, 2024, 3) matches a row holding 5, 2024,
        /// 3.
        /// </summary>
        public static int FindRowIndex(XSOModel x, DataTable dt)
        {
            if (x != null)
            {
                int poz = 0;
                while (poz < dt.Rows.Count && !(
                                dt.Rows[poz]["NrDef"].ToString() == x.DefinitionNumber.ToString()
                                && dt.Rows[poz]["OkresO"].ToString() == x.okresO.ToString()
                                && dt.Rows[poz]["NrSegm"].ToString() == x.nrSegm.ToString()
                                ))
                { poz++; }
                // Reaching the end of the table without a match is turned into -1.
                return poz == dt.Rows.Count ? -1 : poz;
            }
            else return -1;
        }
        /// <summary>
        /// Returns the first row whose cell in the named column has the given text, as an object.
        /// It returns null when there is no match, and also when the column name is unknown,
        /// because the resulting exception is caught.
        /// </summary>
        public static XSOModel FindByColumn(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
                int poz = 0;
                while (poz < dt.Rows.Count && dt.Rows[poz][nazwaKolumny].ToString() != wartKolumny) { poz++; }
                if (poz == dt.Rows.Count) return null;
                return DataRow2XSOModel(dt.Rows[poz]);
            }
            catch { return null; }
        }

        public Infra.Standardy.IKlasaDziedzinowa I_PobierzObiekt(string klucz)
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
        /// Loads the segments of one definition in one period, leaving out segment numbers of 0 or
        /// below, and returns the given DataSet. Both values are sent as Int16 and are never null
        /// here.
        /// </summary>
        public static DataSet DajWszystkoSortNrDef(int okresO, int nrDef, DataSet ds)
        {
            baza.PolDajDS_DA("select nrDef, okresO, nrSegm, kategoria, sySlowSegm, czerwony, niebieski, zielony, oper, dataCzas from XSOModel where NrSegm > 0 and okresO=@0 and nrDef=@1 ORDER BY NrDef", "XSOModel", ds
              , okresO, System.Data.DbType.Int16, 2, nrDef, System.Data.DbType.Int16, 2);
            ds.Tables["XSOModel"].PrimaryKey = new DataColumn[] { ds.Tables["XSOModel"].Columns["NrDef"], ds.Tables["XSOModel"].Columns["OkresO"], ds.Tables["XSOModel"].Columns["NrSegm"] };
            return ds;
        }

        /// <summary>Nazwa tabeli (kopiowanie okresów).</summary>
        public const string NazwaTabeli = "XSOModel";

        /// <summary>Segment o kluczu (FindByKey); brak - null.</summary>
        public static XSOModel DajObiekt(int nrDef, int okresO, int nrSegm) { return FindByKey(nrDef, okresO, nrSegm); }

        /// <summary>Segment modelu o symbolu słownika (FindBySymbol); brak - null.</summary>
        public static XSOModel DajObiekt(int nrDef, int okresO, string sySlowSegm) { return FindBySymbol(nrDef, okresO, sySlowSegm); }

        /// <summary>Segmenty modelu wg numeru, z nazwą słownika segmentu (LoadAllSortedBySegmentName).</summary>
        public static DataSet DajWszystkoSortNrSegmZNazwaSegm(int okresO, int nrDef, DataSet ds) { return LoadAllSortedBySegmentName(okresO, nrDef, ds); }

        /// <summary>
        /// Like DajWszystkoSortNrDef, but ordered by segment number and with the dictionary name of
        /// each segment's symbol added as column NzSlowSegm.
        /// </summary>
        public static DataSet LoadAllSortedBySegmentName(int okresO, int nrDef, DataSet ds)
        {
            // The LEFT OUTER JOIN keeps segments whose symbol has no XNagObEw entry, and COALESCE
            // gives them an empty name instead of NULL. A symbol matching several XNagObEw rows
            // would repeat a key and make setting PrimaryKey fail.
            string sql =
@"SELECT	XSOModel.nrDef, XSOModel.okresO, XSOModel.nrSegm, XSOModel.kategoria, XSOModel.sySlowSegm, XSOModel.czerwony, XSOModel.niebieski, XSOModel.zielony, XSOModel.oper, XSOModel.dataCzas, COALESCE(ObEw.NzSlow, '') NzSlowSegm
FROM	XSOModel 
LEFT OUTER JOIN	XNagObEw ObEw
	ON	ObEw.SySlow = XSOModel.SySlowSegm
WHERE	NrSegm > 0 
	and	okresO=@0
	and	nrDef=@1
ORDER BY NrSegm";
            baza.PolDajDS_DA(sql, "XSOModel", ds
            , okresO, System.Data.DbType.Int16, 2, nrDef, System.Data.DbType.Int16, 2);
            ds.Tables["XSOModel"].PrimaryKey = new DataColumn[] { ds.Tables["XSOModel"].Columns["NrDef"], ds.Tables["XSOModel"].Columns["OkresO"], ds.Tables["XSOModel"].Columns["NrSegm"] };
            return ds;
        }

        /// <summary>
        /// Finds a segment by its dictionary symbol within a definition and period, returning the
        /// first match or null. sySlow must not be null, since its Length is read to size the
        /// parameter.
        /// </summary>
        public static XSOModel FindBySymbol(int nrDef, int okresO, string sySlow)
        {
            DataTable dt;
            dt = baza.PolDajDT_DA("select nrDef, okresO, nrSegm, kategoria, sySlowSegm, czerwony, niebieski, zielony, oper, dataCzas from XSOModel where NrDef=@0 AND OkresO=@1 AND sySlowSegm=@2",
                                nrDef, System.Data.DbType.Int16, 2,
                                okresO, System.Data.DbType.Int16, 2,
                                sySlow, System.Data.DbType.AnsiString, sySlow.Length);
            XSOModel obXSOModel = null;
            if (dt.Rows.Count > 0)
                obXSOModel = DataRow2XSOModel(dt.Rows[0]);
            return obXSOModel;
        }

        /// <summary>
        /// Selects the distinct definition numbers in period okresO whose segment 1 has symbol
        /// 'XST' and whose segment 2 has symbol 'XSK'. The result is read as a single int.
        /// </summary>
        public static int DajNrDefNrSegm1iSySlowXSTiNrSegm2iSySlowXSK(int okresO)
        {
            // The same okresO is passed three times because @0, @1 and @2 are bound by position,
            // one for each of the two subqueries and one for the outer filter.
            int liczba = baza.PolDajInt("SELECT distinct(m.NrDef)\r\n"
                    + "  FROM XSOModel m,\r\n"
                    + "  (Select m1.NrDef, m1.NrSegm, m1.SySlowSegm from XSOModel m1 where NrSegm=1 and SySlowSegm='XST' and OkresO=@0) m11,\r\n"
                    + "  (Select m2.NrDef, m2.NrSegm, m2.SySlowSegm from XSOModel m2 where NrSegm=2 and SySlowSegm='XSK' and OkresO=@1) m22\r\n"
                    + "  where m.NrDef=m11.NrDef and m.NrDef=m22.NrDef and m.OkresO=@2 "
                , okresO, System.Data.DbType.Int16, 2
                , okresO, System.Data.DbType.Int16, 2
                , okresO, System.Data.DbType.Int16, 2
                );
            return liczba;
        }

        /// <summary>
        /// Returns the highest segment number, not a row count. With segments 1, 2 and 5 it returns
        /// 5. An empty set gives 0; any failure in the query is passed on to the caller.
        /// </summary>
        public static int DajLiczbeSegmentow(int nrDef, int okresO)
        {
            int liczbaSegmentow = 0;
            try
            {
                // Parameters bind by position, so okresO goes first here even though the signature
                // lists nrDef first.
                liczbaSegmentow = baza.PolDajInt("SELECT COALESCE(MAX(NrSegm), 0) FROM XSOModel WHERE OkresO=@0 and NrDef=@1", okresO, System.Data.DbType.Int16, 2
                    , nrDef, System.Data.DbType.Int16, 2
                    );
            }
            catch { throw; }

            return liczbaSegmentow;
        }

        /// <summary>
        /// Deletes the segments of one definition and period whose numbers are strictly greater
        /// than nrSegm. With segments 1–5 and nrSegm 2, segments 3, 4 and 5 go; nrSegm 0 removes
        /// every positive-numbered segment. It uses the same transaction ownership rule as Usun.
        /// </summary>
        public static void UsunSegmentyPowyzejNumeru(int nrDef, int okresO, int nrSegm)
        {
            baza.OtworzPolaczenie();
            bool czyZT = baza.OtworzTransakcje();

            try
            {
                //zapisz usuniecie does Logow
                baza.PolBezW("update XSOModel set Oper=@0, dataCzas=GETDATE() WHERE okresO=@1 AND nrDef=@2 AND NrSegm>@3",
                        upr.Login, System.Data.DbType.String, upr.Login.Length,
                        okresO, System.Data.DbType.Int16, 2,
                        nrDef, System.Data.DbType.Int16, 2,
                        nrSegm, System.Data.DbType.Int16, 2);
                //usun wybrane segmenty
                baza.PolBezW("DELETE FROM XSOModel WHERE okresO=@0 AND nrDef=@1 AND NrSegm>@2",
                        okresO, System.Data.DbType.Int16, 2,
                        nrDef, System.Data.DbType.Int16, 2,
                        nrSegm, System.Data.DbType.Int16, 2);

                // Commits only if this call opened the transaction, so both statements take effect
                // together.
                if (czyZT)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception e)
            {
                // Undoes the stamping update as well as the delete before rethrowing.
                if (czyZT)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw e;
            }

        }

        /// <summary>
        /// Copies every row of period popOkres into period okres, keeping the definition number,
        /// segment number and all data columns. Oper is set from the passed upr and DataCzas from
        /// the server time. It returns the number of inserted rows.
        /// </summary>
        public static int KopiujTabeleDoNowegoOkresu(Bezpieczenstwo.Uprawnienia upr, int okres, int popOkres, short[] wykluczoneModele)
        {
            string wykluczenia = string.Empty;
            // An empty array adds no filter, so all models are copied; wykluczoneModele must not
            // be null, since its Length is read.
            if (wykluczoneModele.Length > 0)
            {
                var lista = Array.ConvertAll(wykluczoneModele, wejscie => wejscie.ToString());
                // The short values are written into the SQL text rather than bound as parameters.
                // For { 3, 7 } this gives " AND t1.NrDef NOT IN ( 3, 7 )".
                wykluczenia = string.Format(" AND t1.NrDef NOT IN ( {0} )", string.Join(", ", lista));
            }

            // The trailing SELECT @@ROWCOUNT returns the insert's affected row count as the
            // statement's result.
            string SQL = "INSERT INTO XSOModel (NrDef, OkresO, NrSegm, Kategoria, SySlowSegm, Czerwony, Niebieski, Zielony, Oper, DataCzas)\r\n"
                         + " SELECT t1.NrDef, @0, t1.NrSegm, t1.Kategoria, t1.SySlowSegm, t1.Czerwony, t1.Niebieski, t1.Zielony, @1, GETDATE()\r\n"
                         + " FROM XSOModel t1\r\n"
                         + " WHERE t1.OkresO = @2" + wykluczenia + ";"
                         + "SELECT @@ROWCOUNT;";
            // @0 is the target period, @1 the login and @2 the source period, bound by position.
            int licz = baza.PolDajInt(SQL
                                , okres, System.Data.DbType.Int16, 2
                                , upr.Login, System.Data.DbType.AnsiString, upr.Login.Length
                                , popOkres, System.Data.DbType.Int16, 2);
            return licz;
        }

    }
}
