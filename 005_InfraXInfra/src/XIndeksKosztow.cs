/*
 * Maps rows of the XIndeksKosztow table to objects keyed by the integer IndeksK, with a settlement
 * period, four optional cost symbols, and the operator and time of the last write. The database
 * access and permissions are static and must be set before any query runs. Callers mostly reach
 * records through TworzNowyJezeliNieIstnieje. It looks up the row for a combination of the four
 * symbols and, when none exists, inserts one under the next free index inside a transaction.
 * Writes always record the current login and the server's clock, not the oper and dataCzas held in
 * the object.
 */
namespace Infra.XInfra
{
    using System;
    using System.Data;
    using Infra.Bazy;
    using Infra.Bezpieczenstwo;
    using Infra.Formy;
    using Infra.Standardy;

    [InitDb()]
    [InitUpr()]
    public class XIndeksKosztow : IKlasaDziedzinowa
    {
        /// <summary>
        /// Shared by all instances, so every object reads and writes through the same connection.
        /// </summary>
        private static DostepBd baza = null;
        private static Uprawnienia upr = null;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>
        /// Null key values are sent to the database as DBNull rather than as a number.
        /// </summary>
        public int? okresO = null;
        public int? indeksK = null;
        public string oper = null;
        public DateTime? dataCzas = null;
        public string syZak = ""; //Symbol zakładu - pole opcjonalne
        public string syStan = ""; //Symbol stanowiska - pole opcjonalne
        public string kontoKosztow = ""; //Konto syntetyczne - pole opcjonalne
        public string syZlec = "";

        public XIndeksKosztow()
        {
        }

        public XIndeksKosztow(int? okresO, int? indeksK, string syZak, string syStan, string kontoKosztow, string syZlec, string oper, DateTime? dataCzas)
        {
            this.okresO = okresO;
            this.indeksK = indeksK;
            this.syZak = syZak ?? "";
            this.syStan = syStan ?? "";
            this.kontoKosztow = kontoKosztow ?? "";
            this.syZlec = syZlec ?? "";
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select okresO, indeksK, syZak, syStan, kontoKosztow, syZlec, oper, dataCzas from XIndeksKosztow", "XIndeksKosztow", ds);
            ds.Tables["XIndeksKosztow"].PrimaryKey = new DataColumn[] { ds.Tables["XIndeksKosztow"].Columns["IndeksK"] };
            return ds;
        }

        public static XIndeksKosztow DajObiekt(int? indeksK)
        {
            // The last argument of each parameter triple is its size: 4 for a present Int32, 2 for
            // Int16, the string length for text, and 1 for a null.
            DataTable dt = baza.PolDajDT_DA("select okresO, indeksK, syZak, syStan, kontoKosztow, syZlec, oper, dataCzas from XIndeksKosztow where IndeksK=@0",
                indeksK.HasValue ? (object)indeksK : DBNull.Value, DbType.Int32, indeksK.HasValue ? 4 : 1);
            XIndeksKosztow x = null;
            // Only the first matching row is converted; none gives null.
            if (dt.Rows.Count > 0) x = DataRow2XIndeksKosztow(dt.Rows[0]);
            return x;
        }

        public static bool CzyIstnieje(int? indeksK)
        {
            int ile = 0;
            ile = baza.PolDajInt("select count(*) from XIndeksKosztow where IndeksK=@0",
                indeksK.HasValue ? (object)indeksK : DBNull.Value, DbType.Int32, indeksK.HasValue ? 4 : 1);
            return ile > 0;
        }

        public bool Dopisz()
        {
            // Oper comes from the logged-in user and DataCzas from the server's GetDate, so the
            // object's own oper and dataCzas are ignored here.
            baza.PolBezW(
            "insert into XIndeksKosztow(OkresO, IndeksK, SyZak, SyStan, KontoKosztow, SyZlec, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, GetDate())",
                okresO.HasValue ? (object)okresO : DBNull.Value, DbType.Int16, okresO.HasValue ? 2 : 1,
                indeksK.HasValue ? (object)indeksK : DBNull.Value, DbType.Int32, indeksK.HasValue ? 4 : 1,
                syZak ?? "", DbType.AnsiString, syZak == null ? 1 : syZak.Length,
                syStan ?? "", DbType.AnsiString, syStan == null ? 1 : syStan.Length,
                kontoKosztow ?? "", DbType.AnsiString, kontoKosztow == null ? 1 : kontoKosztow.Length,
                syZlec ?? "", DbType.AnsiString, syZlec == null ? 1 : syZlec.Length,
                upr.Login, DbType.AnsiString, upr.Login.Length);
            return true;
        }

        public bool Modyfikuj()
        {
            // IndeksK is bound twice, once as a new value and once in the where clause, so the key
            // itself is rewritten with the same value.
            baza.PolBezW(
            "update XIndeksKosztow set OkresO=@0, IndeksK=@1, SyZak=@2, SyStan=@3, KontoKosztow=@4, SyZlec=@5, Oper=@6, DataCzas=GetDate() where IndeksK=@7",
                okresO.HasValue ? (object)okresO : DBNull.Value, DbType.Int16, okresO.HasValue ? 2 : 1,
                indeksK.HasValue ? (object)indeksK : DBNull.Value, DbType.Int32, indeksK.HasValue ? 4 : 1,
                syZak ?? "", DbType.AnsiString, syZak == null ? 1 : syZak.Length,
                syStan ?? "", DbType.AnsiString, syStan == null ? 1 : syStan.Length,
                kontoKosztow ?? "", DbType.AnsiString, kontoKosztow == null ? 1 : kontoKosztow.Length,
                syZlec ?? "", DbType.AnsiString, syZlec == null ? 1 : syZlec.Length,
                upr.Login, DbType.AnsiString, upr.Login.Length,
                indeksK.HasValue ? (object)indeksK : DBNull.Value, DbType.Int32, indeksK.HasValue ? 4 : 1);
            return true;
        }

        public bool Usun()
        {
            baza.OtworzPolaczenie();
            // OtworzTransakcje reports whether this call opened a transaction. Only then are it
            // and the connection closed here; otherwise the outer owner keeps control.
            Boolean transakcja = baza.OtworzTransakcje();
            this.oper = upr.Login;
            this.dataCzas = DateTime.Now;
            try
            {
                // The row is stamped with the current login and server time before it is deleted,
                // and both statements share one transaction.
                Modyfikuj();
                baza.PolBezW(
                "delete from XIndeksKosztow where IndeksK=@0 ",
                    indeksK.HasValue ? (object)indeksK : DBNull.Value, DbType.Int32, indeksK.HasValue ? 4 : 1);
                if (transakcja)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception e)
            {
                if (transakcja)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                // The transaction is rolled back first, so neither the update nor the delete
                // remains when an exception reaches the caller.
                throw e;
            }
            return true;
        }

        /// <summary>
        /// Each column is read in its own try block, so an unparsable or missing column leaves that
        /// field at its default and the rest are still filled. Null symbol columns become "", while
        /// a null Oper or DataCzas stays null.
        /// </summary>
        public static XIndeksKosztow DataRow2XIndeksKosztow(DataRow dr)
        {
            try
            {
                XIndeksKosztow x = new XIndeksKosztow();
                // Values are parsed from their string form, so any numeric column type that prints
                // as an integer is accepted.
                try { x.okresO = dr.IsNull("OkresO") ? (int?)null : int.Parse(dr["OkresO"].ToString()); }
                catch { }
                try { x.indeksK = dr.IsNull("IndeksK") ? (int?)null : int.Parse(dr["IndeksK"].ToString()); }
                catch { }
                try { x.syZak = dr.IsNull("SyZak") ? "" : dr["SyZak"].ToString(); }
                catch { }
                try { x.syStan = dr.IsNull("SyStan") ? "" : dr["SyStan"].ToString(); }
                catch { }
                try { x.kontoKosztow = dr.IsNull("KontoKosztow") ? "" : dr["KontoKosztow"].ToString(); }
                catch { }
                try { x.syZlec = dr.IsNull("SyZlec") ? "" : dr["SyZlec"].ToString(); }
                catch { }
                try { x.oper = dr.IsNull("Oper") ? null : dr["Oper"].ToString(); }
                catch { }
                try { x.dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : DateTime.Parse(dr["DataCzas"].ToString()); }
                catch { }
                return x;
            }
            catch
            {
                return null;
            }
        }

        public static XIndeksKosztow DajObiekt(string syZak, string syStan, string kontoKosztow, string syZlec)
        {
            return TworzNowyJezeliNieIstnieje(syZak, syStan, kontoKosztow, syZlec);
        }

        private static XIndeksKosztow DajObiektWew(string syZak, string syStan, string kontoKosztow, string syZlec)
        {
            // COALESCE makes a stored NULL equal to "", and null arguments are sent as "", so null
            // and empty symbols are treated as the same combination.
            DataTable dt = baza.PolDajDT_DA("select okresO, indeksK, syZak, syStan, kontoKosztow, syZlec, oper, dataCzas from XIndeksKosztow where COALESCE(SyZak, '')=@0 AND COALESCE(SyStan, '')=@1 AND COALESCE(KontoKosztow, '')=@2 AND COALESCE(SyZlec, '')=@3",
                syZak ?? "", DbType.AnsiString, syZak == null ? 1 : syZak.Length,
                syStan ?? "", DbType.AnsiString, syStan == null ? 1 : syStan.Length,
                kontoKosztow ?? "", DbType.AnsiString, kontoKosztow == null ? 1 : kontoKosztow.Length,
                syZlec ?? "", DbType.AnsiString, syZlec == null ? 1 : syZlec.Length);
            XIndeksKosztow x = null;
            if (dt.Rows.Count > 0) x = DataRow2XIndeksKosztow(dt.Rows[0]);
            return x;
        }

        public static XIndeksKosztow TworzNowyJezeliNieIstnieje(string syZak, string syStan, string kontoKosztow, string syZlec)
        {
            // An existing combination is returned as is, without any write.
            XIndeksKosztow x = DajObiektWew(syZak, syStan, kontoKosztow, syZlec);
            if (x != null) return x;

            int okres = 0;
            // The period defaults to 0 when no company period is loaded.
            if (CntrlXOkresy.okresFirmy != null) okres = CntrlXOkresy.okresFirmy.okresO;
            int nowyIndeks = -1;
            baza.OtworzPolaczenie();
            Boolean transakcja = baza.OtworzTransakcje();
            try
            {
                try
                {
                    // The locks taken when reading the maximum are held until the transaction ends,
                    // so another session waits until the insert is done.
                    nowyIndeks = baza.PolDajInt("select max(IndeksK) from XIndeksKosztow with (updlock, holdlock)") + 1;
                }
                catch
                {
                }
                // A failed or empty read leaves the value below 1, so numbering starts at 1. With
                // a current maximum of 41, the new key is 42.
                if (nowyIndeks < 1) nowyIndeks = 1;
                // Dopisz runs inside the transaction opened above, so the lock on the maximum
                // lasts until the new row is committed.
                x = new XIndeksKosztow(okres, nowyIndeks, syZak, syStan, kontoKosztow, syZlec, upr.Login, DateTime.Now);
                x.Dopisz();
                if (transakcja)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch
            {
                if (transakcja)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                // A bare throw keeps the original stack trace after the rollback.
                throw;
            }
            return x;
        }

        /// <summary>
        /// Compares keys as text, so a null indeksK matches only rows whose IndeksK prints as "".
        /// Returns the row's position, or -1 when x is null or no row matches.
        /// </summary>
        public static int SzukajPozWDT(XIndeksKosztow x, DataTable dt)
        {
            if (x == null) return -1;
            int i = 0;
            while (i < dt.Rows.Count && dt.Rows[i]["IndeksK"].ToString() != x.indeksK.ToString())
            {
                i++;
            }
            return (i == dt.Rows.Count) ? -1 : i;
        }
        /// <summary>
        /// Any error, such as an unknown column name, gives null, just as no match does. The first
        /// matching row is converted.
        /// </summary>
        public static XIndeksKosztow SzukajPozWDTPoKolumnie(String nazwaKolumny, String wartKolumny, DataTable dt)
        {
            try
            {
                int i = 0;
                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                {
                    i++;
                }
                if (i == dt.Rows.Count) return null;
                return DataRow2XIndeksKosztow(dt.Rows[i]);
            }
            catch
            {
                return null;
            }
        }

        #region IKlasaDziedzinowa members
        /// <summary>
        /// These interface members return fixed values: no object, false, and empty strings,
        /// whatever key is passed.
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
    }
}
