/*
 * Maps rows of the XSZlecWyk table, keyed by OkresO, SyStan and SyZlec, to objects and back. It
 * uses one database accessor and one permissions object held in static fields, which SetBaza and
 * SetUprawnienia fill. Static readers load the whole table or one period into a DataSet keyed on
 * that triple, fetch one object, test whether a key exists, and compute counts or min and max
 * dates for one order in a period. Instance methods insert, update or delete the row with the
 * object's own key and stamp the current login and the server time. Every query parameter is
 * passed as value, DbType and size, and a null goes as DBNull with size 1.
 */
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
    /// <summary>
  /// Klasa XSZlecWyk
  /// </summary>
	[InitDb, InitUpr]
  public class XSZlecWyk : IKlasaDziedzinowa
  {
    #region Implementacja
    /// <summary>
    /// Every instance and static method shares this field, and each query uses it without a null
    /// check, so SetBaza must run before any of them.
    /// </summary>
    private static DostepBd baza;
    /// <summary>
    /// Supplies Login, which Dopisz, Update, Usun and DopiszDataOtw write into Oper, so
    /// SetUprawnienia must run before those calls.
    /// </summary>
    private static Uprawnienia upr;

    public static void SetBaza(DostepBd baza1) { baza = baza1; }

    public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

    #endregion Implementacja

    // Pola
    public int? okresO = null;
		/// <summary>
		/// With okresO and syZlec this forms the row key used by GetObject, CzyIstnieje, Update,
		/// Usun and FindRowIndex.
		/// </summary>
		public string syStan = null;
		public string syZlec = null;
		/// <summary>
		/// Holds the DzOtw column: the constructor fills it from dzOtw and ClosedDay from dzZam.
		/// </summary>
		public DateTime? OpenedDay = null;
		public DateTime? ClosedDay = null;
		public DateTime? dzTerminWyk = null;
		public string opis = null;
		public string status = null;
		public string operOtw = null;
		public DateTime? dataOtw = null;
        /// <summary>
        /// This field and dataCzas are filled when a row is read, but no write sends them: Oper
        /// always gets upr.Login and DataCzas the server's GetDate().
        /// </summary>
        public string oper = null;
        public DateTime? dataCzas = null;

        //Konstruktory
        public XSZlecWyk(int? okresO, string syStan, string syZlec, DateTime? dzOtw, DateTime? dzZam, DateTime? dzTerminWyk, string opis, string status, string operOtw, DateTime? dataOtw, string oper, DateTime? dataCzas)
        {
            this.okresO = okresO;
            this.syStan = syStan;
            this.syZlec = syZlec;
            this.OpenedDay = dzOtw;
            this.ClosedDay = dzZam;
            this.dzTerminWyk = dzTerminWyk;
            this.opis = opis;
            this.status = status;
            this.operOtw = operOtw;
            this.dataOtw = dataOtw;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        public XSZlecWyk() { }

        /// <summary>
        /// Fills the XSZlecWyk table of ds and sets the three key columns as its primary key, so
        /// callers can use Rows.Find. The select yields lower-case names, which the column indexer
        /// still finds through its case-insensitive fallback. The same ds comes back.
        /// </summary>
        public static DataSet GetAll(DataSet ds)
        {
            baza.PolDajDS_DA("select okresO, syStan, syZlec, dzOtw, dzZam, dzTerminWyk, opis, status, operOtw, dataOtw, oper, dataCzas from XSZlecWyk",
					"XSZlecWyk", ds);
            ds.Tables["XSZlecWyk"].PrimaryKey = new DataColumn[]{
                ds.Tables["XSZlecWyk"].Columns["OkresO"],
                ds.Tables["XSZlecWyk"].Columns["SyStan"],
                ds.Tables["XSZlecWyk"].Columns["SyZlec"]};
			return ds;
        }

        public static XSZlecWyk GetObject(int? okresO, string syStan, string syZlec)
        {
			// Int16 goes with size 2 and strings with their length. A null argument goes as DBNull
			// with size 1.
			DataTable dt = baza.PolDajDT_DA("select okresO, syStan, syZlec, dzOtw, dzZam, dzTerminWyk, opis, status, operOtw, dataOtw, oper, dataCzas from XSZlecWyk" +
                                            " where OkresO=@0 AND SyStan=@1 AND SyZlec=@2", 
                                            okresO != null ? (object)okresO : DBNull.Value, DbType.Int16, okresO != null ? 2 : 1,
                                            syStan != null ? (object)syStan : DBNull.Value, DbType.AnsiString, syStan != null ? syStan.Length : 1,
                                            syZlec != null ? (object)syZlec : DBNull.Value, DbType.AnsiString, syZlec != null ? syZlec.Length : 1);

            // Stays null when no row matches; only the first row is converted.
            XSZlecWyk xZW = null;
            if(dt.Rows.Count > 0)
                xZW = DataRow2XSZlecWyk(dt.Rows[0]);

            return xZW;
		}

		/// <summary>
		/// Uses the same key filter and parameter encoding as GetObject, but only the count is
		/// fetched, and any count above zero gives true.
		/// </summary>
		public static bool CzyIstnieje(int? okresO, string syStan, string syZlec)
        {
            int ile = 0;
            ile = baza.PolDajInt("select count(*) from XSZlecWyk where OkresO=@0 AND SyStan=@1 AND SyZlec=@2", 
                                            okresO != null ? (object)okresO : DBNull.Value, DbType.Int16, okresO != null ? 2 : 1,
                                            syStan != null ? (object)syStan : DBNull.Value, DbType.AnsiString, syStan != null ? syStan.Length : 1,
                                            syZlec != null ? (object)syZlec : DBNull.Value, DbType.AnsiString, syZlec != null ? syZlec.Length : 1);

            return ile > 0;
        }

        /// <summary>
        /// Inserts the object's fields as a new row, with Oper taken from upr.Login and DataCzas
        /// from the server. It returns true whatever the insert did, because the row count is not
        /// checked.
        /// </summary>
        public bool Dopisz()
		{
            baza.PolBezW("insert into XSZlecWyk("+
				"OkresO, SyStan, SyZlec, DzOtw, DzZam, DzTerminWyk, Opis, Status, OperOtw, DataOtw, Oper, DataCzas"+
				") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, GetDate())",
                okresO != null ? (object)okresO : DBNull.Value, DbType.Int16, okresO != null ? 2 : 1,
                syStan != null ? (object)syStan : DBNull.Value, DbType.AnsiString, syStan != null ? syStan.Length : 1,
                syZlec != null ? (object)syZlec : DBNull.Value, DbType.AnsiString, syZlec != null ? syZlec.Length : 1,
                OpenedDay != null ? (object)OpenedDay : DBNull.Value, DbType.DateTime, OpenedDay != null ? 4 : 1,
                ClosedDay != null ? (object)ClosedDay : DBNull.Value, DbType.DateTime, ClosedDay != null ? 4 : 1,
                dzTerminWyk != null ? (object)dzTerminWyk : DBNull.Value, DbType.DateTime, dzTerminWyk != null ? 4 : 1,
                opis != null ? (object)opis : DBNull.Value, DbType.AnsiString, opis != null ? opis.Length : 1,
                status != null ? (object)status : DBNull.Value, DbType.AnsiString, status != null ? status.Length : 1,
                operOtw != null ? (object)operOtw : DBNull.Value, DbType.AnsiString, operOtw != null ? operOtw.Length : 1,
                dataOtw != null ? (object)dataOtw : DBNull.Value, DbType.DateTime, dataOtw != null ? 4 : 1,
                upr.Login, DbType.AnsiString, upr.Login.Length);
			return true;
		}

		public bool Update()
		{
            baza.PolBezW("update XSZlecWyk set "+
				"OkresO=@0, SyStan=@1, SyZlec=@2, DzOtw=@3, DzZam=@4, DzTerminWyk=@5, Opis=@6, Status=@7, "+
				"OperOtw=@8, DataOtw=@9, Oper=@10, DataCzas=GetDate() where OkresO=@11 and SyStan=@12 and SyZlec=@13",
                okresO != null ? (object)okresO : DBNull.Value, DbType.Int16, okresO != null ? 2 : 1,
                syStan != null ? (object)syStan : DBNull.Value, DbType.AnsiString, syStan != null ? syStan.Length : 1,
                syZlec != null ? (object)syZlec : DBNull.Value, DbType.AnsiString, syZlec != null ? syZlec.Length : 1,
                OpenedDay != null ? (object)OpenedDay : DBNull.Value, DbType.DateTime, OpenedDay != null ? 4 : 1,
                ClosedDay != null ? (object)ClosedDay : DBNull.Value, DbType.DateTime, ClosedDay != null ? 4 : 1,
                dzTerminWyk != null ? (object)dzTerminWyk : DBNull.Value, DbType.DateTime, dzTerminWyk != null ? 4 : 1,
                opis != null ? (object)opis : DBNull.Value, DbType.AnsiString, opis != null ? opis.Length : 1,
                status != null ? (object)status : DBNull.Value, DbType.AnsiString, status != null ? status.Length : 1,
                operOtw != null ? (object)operOtw : DBNull.Value, DbType.AnsiString, operOtw != null ? operOtw.Length : 1,
                dataOtw != null ? (object)dataOtw : DBNull.Value, DbType.DateTime, dataOtw != null ? 4 : 1,
                upr.Login, DbType.AnsiString, upr.Login.Length,
                okresO != null ? (object)okresO : DBNull.Value, DbType.Int16, okresO != null ? 2 : 1,
                syStan != null ? (object)syStan : DBNull.Value, DbType.AnsiString, syStan != null ? syStan.Length : 1,
                syZlec != null ? (object)syZlec : DBNull.Value, DbType.AnsiString, syZlec != null ? syZlec.Length : 1);
            return true;
		}

		/// <summary>
		/// Deletes this object's row inside a transaction. Update runs first, so the row gets the
		/// current login and a fresh server time in the same transaction as the delete.
		/// </summary>
		public bool Usun()
		{
            baza.OtworzPolaczenie();
            // True only when this call started the transaction. If one was already open,
            // committing or rolling back is left to whoever opened it.
            Boolean przWlTrans = baza.OtworzTransakcje();
            // These assignments change only the object; Update sends upr.Login and GetDate()
            // itself.
            oper = upr.Login;
            dataCzas = DateTime.Now;
            try
            {
                // If Update or the delete throws, the catch rolls back a transaction started here
                // and rethrows, so neither the stamp nor the delete is kept.
                Update();
                baza.PolBezW("delete from XSZlecWyk where OkresO=@0 and SyStan=@1 and SyZlec=@2 ",
                    okresO != null ? (object)okresO : DBNull.Value, DbType.Int16, okresO != null ? 2 : 1,
                    syStan != null ? (object)syStan : DBNull.Value, DbType.AnsiString, syStan != null ? syStan.Length : 1,
                    syZlec != null ? (object)syZlec : DBNull.Value, DbType.AnsiString, syZlec != null ? syZlec.Length : 1
                    );
                if (przWlTrans)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception wyjatek)
            {
                if (przWlTrans)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw wyjatek;
            }
            return true;
        }

        // Konwersje
        public static XSZlecWyk DataRow2XSZlecWyk(DataRow dr)
		{
			// Builds an object one column at a time, each inside its own try, so a missing or
			// unparsable column leaves just that field null. A DBNull cell's ToString is an empty
			// string: int.Parse and DateTime.Parse then throw and the field stays null, while
			// string fields become "" rather than null.
			try
			{
                XSZlecWyk xZW = new XSZlecWyk();
                try { xZW.okresO = int.Parse(dr["OkresO"].ToString()); } catch { }
				try { xZW.syStan = dr["SyStan"].ToString(); } catch {}
				try { xZW.syZlec = dr["SyZlec"].ToString(); } catch {}
				// DateTime.Parse reads the cell's text through the current culture, the same
				// culture its ToString used.
				try { xZW.OpenedDay = DateTime.Parse(dr["DzOtw"].ToString()); } catch {}
                try { xZW.ClosedDay = DateTime.Parse(dr["DzZam"].ToString()); } catch { }
                try { xZW.dzTerminWyk = DateTime.Parse(dr["DzTerminWyk"].ToString()); } catch { }
                try { xZW.opis = dr["Opis"].ToString(); } catch { }
                try { xZW.status = dr["Status"].ToString(); } catch { }
                try { xZW.operOtw = dr["OperOtw"].ToString(); } catch { }
                try { xZW.dataOtw = DateTime.Parse(dr["DataOtw"].ToString()); } catch { }
                try { xZW.oper = dr["Oper"].ToString(); } catch { }
                try { xZW.dataCzas = DateTime.Parse(dr["DataCzas"].ToString()); } catch { }

                return xZW;
			}
			catch
			{
				// Reached only if something outside the per-column tries throws, such as creating
				// the object.
				return null;
			}
		}

        /// <summary>
        /// Scans rows in order, comparing the key as strings, and returns the first matching index,
        /// or -1 for a null x or no match. With three rows and no match, i stops at 3, equal to
        /// Rows.Count, giving -1. A null okresO turns into "" and matches a DBNull OkresO, while a
        /// null syStan or syZlec matches nothing.
        /// </summary>
        public static int FindRowIndex(XSZlecWyk x, DataTable dt)
        {
            if (x != null)
            {
                int i = 0;
                // poszukaj w tablicy określonego obiektu
                while (i < dt.Rows.Count && (dt.Rows[i]["OkresO"].ToString() != x.okresO.ToString() || dt.Rows[i]["SyStan"].ToString() != x.syStan
                 || dt.Rows[i]["SyZlec"].ToString() != x.syZlec)) { i++; }
                return i == dt.Rows.Count ? -1 : i;
            }
            else
                return -1;
        }

        /// <summary>
        /// Returns the object built from the first row whose named column, as text, equals
        /// wartKolumny. It returns null when none does, and also when the column name is unknown,
        /// because that throws inside the try.
        /// </summary>
        public static XSZlecWyk FindByColumn(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
                int i = 0;
                // poszukaj w tablicy określonego obiektu
                while (i < dt.Rows.Count && (dt.Rows[i][nazwaKolumny].ToString() != wartKolumny))
                {
                    i++;
                }
                if (i == dt.Rows.Count)
                    return null;

                DataRow dr = dt.Rows[i];
                return DataRow2XSZlecWyk(dr);
            }
            catch
            {
                return null;
            }
        }


        #region IKlasaDziedzinowa Members
		/// <summary>
		/// These interface members ignore klucz and return fixed values: no object, false, and
		/// empty strings.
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

        public bool DopiszDataOtw()
        {
            baza.PolBezW("insert into XSZlecWyk(" +
                "OkresO, SyStan, SyZlec, DzOtw, DzZam, DzTerminWyk, Opis, Status, OperOtw, DataOtw, Oper, DataCzas" +
                ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, GetDate(), @9, GetDate())",
                okresO != null ? (object)okresO : DBNull.Value, DbType.Int16, okresO != null ? 2 : 1,
                syStan != null ? (object)syStan : DBNull.Value, DbType.AnsiString, syStan != null ? syStan.Length : 1,
                syZlec != null ? (object)syZlec : DBNull.Value, DbType.AnsiString, syZlec != null ? syZlec.Length : 1,
                OpenedDay != null ? (object)OpenedDay : DBNull.Value, DbType.DateTime, OpenedDay != null ? 4 : 1,
                ClosedDay != null ? (object)ClosedDay : DBNull.Value, DbType.DateTime, ClosedDay != null ? 4 : 1,
                dzTerminWyk != null ? (object)dzTerminWyk : DBNull.Value, DbType.DateTime, dzTerminWyk != null ? 4 : 1,
                opis != null ? (object)opis : DBNull.Value, DbType.AnsiString, opis != null ? opis.Length : 1,
                status != null ? (object)status : DBNull.Value, DbType.AnsiString, status != null ? status.Length : 1,
                upr.Login, DbType.AnsiString, upr.Login.Length,
                upr.Login, DbType.AnsiString, upr.Login.Length);
            return true;
        }

        /// <summary>
        /// Loads one period's rows with names joined from XSZlec, XSZlecGrupy and XStanKosz. The
        /// outer joins keep a row whose related record is missing and leave the joined columns
        /// DBNull.
        /// </summary>
        public static DataSet DajWszystkoOkresOMod(DataSet ds, int okresO)
        {
            baza.PolDajDS_DA(@"select ZW.okresO, ZW.syStan, ZW.syZlec, ZW.dzOtw, ZW.dzZam, ZW.dzTerminWyk, ZW.opis, ZW.status, ZW.operOtw, ZW.dataOtw, ZW.oper, ZW.dataCzas, SK.NaStan, Z.syGrZlec, ZG.naGrZlec, Z.naZlec, SK.syZak
                               from XSZlecWyk ZW LEFT OUTER JOIN XSZlec Z ON ZW.okresO = Z.okresO AND ZW.syZlec = Z.syZlec
                                                 LEFT OUTER JOIN XSZlecGrupy ZG ON Z.okresO = ZG.okresO AND Z.syGrZlec = ZG.syGrZlec
                                                 LEFT OUTER JOIN XStanKosz SK ON SK.okresO = ZW.okresO AND SK.syStan = ZW.syStan
                               WHERE ZW.okresO = @0",
                   "XSZlecWyk", ds, okresO, DbType.Int16, 2);
            // Setting the key needs each key triple to appear once; if a join returned several
            // matches for one row, this assignment would throw.
            ds.Tables["XSZlecWyk"].PrimaryKey = new DataColumn[]{
                ds.Tables["XSZlecWyk"].Columns["OkresO"],
                ds.Tables["XSZlecWyk"].Columns["SyStan"],
                ds.Tables["XSZlecWyk"].Columns["SyZlec"]};
            return ds;
        }

        /// <summary>
        /// Same rows and joins as DajWszystkoOkresOMod plus XSlKth, with two computed columns
        /// chosen by Z.dawca.
        /// </summary>
        public static DataSet DajWszystkoOkresODruk(DataSet ds, int okresO)
        {
            // When Z.dawca is 0, dawcaSymb is Z.syStan and nazwaZleceniodawcy is SK.naStan. Any
            // other value takes Z.SyKth and K.naSkrKth, including NULL when no XSZlec row joins.
            // For example, dawca 1 gives the symbol and short name from XSlKth.
            baza.PolDajDS_DA(@"select ZW.okresO, ZW.syStan, ZW.syZlec, ZW.dzOtw, ZW.dzZam, ZW.dzTerminWyk, ZW.opis, ZW.status, ZW.operOtw, ZW.dataOtw, ZW.oper, ZW.dataCzas, SK.NaStan, Z.syGrZlec, ZG.naGrZlec, Z.naZlec, SK.syZak, 
                               CASE Z.dawca
                                 WHEN 0 THEN Z.syStan
	                             ELSE Z.SyKth
                                 END AS dawcaSymb,
                               CASE Z.dawca
	                             WHEN 0 THEN SK.naStan
                                 ELSE K.naSkrKth
                                 END AS nazwaZleceniodawcy
                               from XSZlecWyk ZW LEFT OUTER JOIN XSZlec Z ON ZW.okresO = Z.okresO AND ZW.syZlec = Z.syZlec
                                                 LEFT OUTER JOIN XSZlecGrupy ZG ON Z.okresO = ZG.okresO AND Z.syGrZlec = ZG.syGrZlec
                                                 LEFT OUTER JOIN XStanKosz SK ON SK.okresO = ZW.okresO AND SK.syStan = ZW.syStan
            									 LEFT OUTER JOIN XSlKth K ON Z.sySlowKth = K.sySlow AND Z.syKth = K.syKth
                               WHERE ZW.okresO = @0",
                   "XSZlecWyk", ds, okresO, DbType.Int16, 2);
            ds.Tables["XSZlecWyk"].PrimaryKey = new DataColumn[]{
                ds.Tables["XSZlecWyk"].Columns["OkresO"],
                ds.Tables["XSZlecWyk"].Columns["SyStan"],
                ds.Tables["XSZlecWyk"].Columns["SyZlec"]};
            return ds;
        }

        /// <summary>
        /// Counts the order's rows in the period whose closing date is still NULL.
        /// </summary>
        internal static int IlePustychDatZamkniecia(int okresO, string syZlec)
        {
            int ile = 0;
            ile = baza.PolDajInt("select count(*) from XSZlecWyk where OkresO=@0 AND SyZlec=@1 AND DzZam IS NULL",
                                            okresO, DbType.Int16, 2,
                                            syZlec != null ? (object)syZlec : DBNull.Value, DbType.AnsiString, syZlec != null ? syZlec.Length : 1);
            return ile;
        }

        /// <summary>
        /// Works like IlePustychDatZamkniecia but leaves out the rows of syStan, which must not be
        /// null because its Length is read. Rows whose SyStan is NULL drop out too, since &lt;&gt;
        /// against NULL is not true.
        /// </summary>
        internal static int IlePustychDatZamknieciaBezStan(int okresO, string syZlec, string syStan)
        {
            int ile = 0;
            ile = baza.PolDajInt("select count(*) from XSZlecWyk where OkresO=@0 AND SyZlec=@1 AND DzZam IS NULL AND SyStan <> @2",
                                            okresO, DbType.Int16, 2,
                                            syZlec != null ? (object)syZlec : DBNull.Value, DbType.AnsiString, syZlec != null ? syZlec.Length : 1,
                                            syStan, DbType.AnsiString, syStan.Length);
            return ile;
        }

        /// <summary>
        /// Counts every row of the order in the period, whether open or closed.
        /// </summary>
        internal static int DajLiczbeWykonawcow(int okresO, string syZlec)
        {
            int ile = 0;
            ile = baza.PolDajInt("select count(*) from XSZlecWyk where OkresO=@0 AND SyZlec=@1",
                                            okresO, DbType.Int16, 2,
                                            syZlec != null ? (object)syZlec : DBNull.Value, DbType.AnsiString, syZlec != null ? syZlec.Length : 1);
            return ile;
        }

        /// <summary>
        /// Returns the order's latest DzZam, since max skips NULL dates. syZlec must not be null
        /// because its Length is read.
        /// </summary>
        internal static DateTime DajNajmlodszaDateZamkniecia(int okresO, string syZlec)
        {
            return baza.PolDajDateTime("select max(DzZam) from XSZlecWyk where okresO=@0 AND SyZlec=@1",
                                            okresO, DbType.Int16, 2,
                                            syZlec, DbType.AnsiString, syZlec.Length);
        }

        /// <summary>
        /// Same as DajNajmlodszaDateZamkniecia but without the rows of syStan, so syStan must not
        /// be null either.
        /// </summary>
        internal static DateTime DajNajmlodszaDateZamknieciaBezStan(int okresO, string syZlec, string syStan)
        {
            return baza.PolDajDateTime("select max(DzZam) from XSZlecWyk where okresO=@0 AND SyZlec=@1 AND SyStan <> @2",
                                            okresO, DbType.Int16, 2,
                                            syZlec, DbType.AnsiString, syZlec.Length,
                                            syStan, DbType.AnsiString, syStan.Length);
        }

        /// <summary>
        /// Returns the order's earliest DzOtw in the period, since min skips NULL dates. syZlec
        /// must not be null.
        /// </summary>
        internal static DateTime DajNajstarszaDateOtwarcia(int okresO, string syZlec)
        {
            return baza.PolDajDateTime("select min(DzOtw) from XSZlecWyk where okresO=@0 AND SyZlec=@1", 
                                            okresO, DbType.Int16, 2,
                                            syZlec, DbType.AnsiString, syZlec.Length);
        }
    } //KLASA
}// PRZESTRZEŃ
