/*
 * Maps rows of the KPStazKluczOdlicz table, each pairing a rodzStazu with a kodSkl plus the
 * operator and time of the last write, to objects and back. Static methods read, count and delete
 * rows through the static baza, which SetBaza must set first, while Dopisz, Modyfikuj and Usun
 * write the object's current fields. The IKlasaDziedzinowa members accept the composite key built
 * by I_DajKlucz, "rodzStazu\nkodSkl", and treat any parse or lookup failure as not found. Helper
 * searches scan a DataTable row by row, comparing text forms.
 */
using System;
using System.Data;

namespace Infra.XInfra.XKPSlowniki
{
    [Infra.Formy.InitDb]
    public class KPStazKluczOdlicz : Infra.Standardy.IKlasaDziedzinowa
    {
        public int rodzStazu = 0;
        public string kodSkl = "";
        public string oper = "";
        /// <summary>
        /// The default is parsed with the current culture; day and month are both 1, so the result
        /// does not depend on their order.
        /// </summary>
        public DateTime dataCzas = Convert.ToDateTime("1-1-1753");
        private static Bazy.DostepBd baza;

        public KPStazKluczOdlicz
            (int rodzStazu, string kodSkl, string oper, DateTime dataCzas)
        {
            this.rodzStazu = rodzStazu;
            this.kodSkl = kodSkl;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        public KPStazKluczOdlicz()
        {
        }
        /// <summary>
        /// Removes every row for kodskl regardless of rodzStazu; the controller calls this before
        /// reinserting a fresh list.
        /// </summary>
        public static void UsunStaze_KodSkl(string kodskl)
        {
            baza.PolBezW
                (
                "delete from KPStazKluczOdlicz where KodSkl=@0 "
                , kodskl, DbType.AnsiString, kodskl.Length
                );
        }

        public static DataSet DajWszystko_KodSkl(DataSet ds, string kodskl)
        {
            baza.PolDajDS_DA
                (
                "select * from KPStazKluczOdlicz where kodskl=@0",
                "KPStazKluczOdlicz",
                ds,
                kodskl, DbType.AnsiString, kodskl.Length
                );

            return ds;
        }

        public static DataSet DajWszystko_RodzStaz(DataSet ds, int rodzStaz)
        {
            baza.PolDajDS_DA
                (
                "select * from KPStazKluczOdlicz where RodzStazu=@0",
                "KPStazKluczOdlicz",
                ds,
                rodzStaz, DbType.Int32, 4
                );

            return ds;
        }

        #region IKlasaDziedzinowa Members

        public Infra.Standardy.IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            // "12\nABC" splits into "12" and "ABC", giving DajObiekt(12, "ABC"); a key without a
            // newline, or with a non-numeric first part, throws inside the try and returns null.
            string[] kluczArr = klucz.Split('\n');
            try
            {
                return DajObiekt(int.Parse(kluczArr[0]), kluczArr[1]);
            }
            catch { return null; }
        }

        public bool I_SprawdzPoprawnosc(string klucz)
        {
            string[] kluczArr = klucz.Split('\n');
            try
            {
                return CzyIstnieje(int.Parse(kluczArr[0]), kluczArr[1]);
            }
            catch { return false; }
        }

        public string I_PobierzOpis(string klucz)
        {
            string[] kluczArr = klucz.Split('\n');
            try
            {
                // When no row exists DajObiekt returns null and the dereference throws, so the
                // description falls back to "".
                return DajObiekt(int.Parse(kluczArr[0]), kluczArr[1]).kodSkl;
            }
            catch { return ""; }
        }

        /// <summary>
        /// Returns the two-part key "type number\ncomponent code" that the I_ methods accept.
        /// </summary>
        public string I_DajKlucz()
        {
            return rodzStazu.ToString() + "\n" + kodSkl;
        }

        public static void SetBaza(Infra.Bazy.DostepBd baza1)
        {
            baza = baza1;
        }

        #endregion

        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA
                (
                "select rodzStazu, kodSkl, oper, dataCzas from KPStazKluczOdlicz",
                "KPStazKluczOdlicz",
                ds
                );

            // The composite primary key lets Rows.Find and Merge match rows by both columns;
            // column lookup by name is case-insensitive here, so "RodzStazu" finds the selected
            // rodzStazu column.
            ds.Tables["KPStazKluczOdlicz"].PrimaryKey =
                new DataColumn[] { ds.Tables["KPStazKluczOdlicz"].Columns["RodzStazu"], ds.Tables["KPStazKluczOdlicz"].Columns["KodSkl"] };

            return ds;
        }

        public static KPStazKluczOdlicz
            DajObiekt(int rodzStazu, string kodSkl)
        {
            DataTable dt;

            dt = baza.PolDajDT_DA(
                "select rodzStazu, kodSkl, oper, dataCzas from KPStazKluczOdlicz where RodzStazu=@0 AND KodSkl=@1",
                rodzStazu, DbType.Int16, 2, kodSkl, DbType.AnsiString, kodSkl.Length
                );

            KPStazKluczOdlicz wynik = null;
            // Only the first row is used; null means no match.
            if (dt.Rows.Count > 0) wynik = DataRow2KPStazKluczOdlicz(dt.Rows[0]);
            return wynik;
        }

        public static bool CzyIstnieje(int rodzStazu, string kodSkl)
        {
            int i = 0;
            i = baza.PolDajInt(
                "select count(*) from KPStazKluczOdlicz where RodzStazu=@0 AND KodSkl=@1",
                rodzStazu, DbType.Int16, 2, kodSkl, DbType.AnsiString, kodSkl.Length
                );
            // True when at least one row matches both key parts.
            return i > 0;
        }

        public bool Dopisz()
        {
            baza.PolBezW(
                "insert into KPStazKluczOdlicz(RodzStazu, KodSkl, Oper, DataCzas) values (@0, @1, @2, @3)",
                rodzStazu, DbType.Int16, 2,
                kodSkl, DbType.AnsiString, kodSkl.Length,
                oper, DbType.AnsiString, oper.Length,
                dataCzas, DbType.DateTime, 4
                );

            return true;
        }

        public bool Modyfikuj()
        {

            // The WHERE uses the same current field values as the SET, so the statement only
            // rewrites Oper and DataCzas of an existing pair; the key columns cannot be moved to
            // new values this way.
            baza.PolBezW(
              "update KPStazKluczOdlicz set RodzStazu=@0, KodSkl=@1, Oper=@2, DataCzas=@3 where RodzStazu=@4 and KodSkl=@5",
                rodzStazu, DbType.Int16, 2,
                kodSkl, DbType.AnsiString, kodSkl.Length,
                oper, DbType.AnsiString, oper.Length,
                dataCzas, DbType.DateTime, 4,
                rodzStazu, DbType.Int16, 2,
                kodSkl, DbType.AnsiString, kodSkl.Length
                );

            return true;
        }

        public bool Usun()
        {
            baza.PolBezW(
                "delete from KPStazKluczOdlicz where RodzStazu=@0 and KodSkl=@1 "
                , rodzStazu, DbType.Int16, 2, kodSkl, DbType.AnsiString, kodSkl.Length
            );
            return true;
        }

        public static KPStazKluczOdlicz DataRow2KPStazKluczOdlicz(DataRow dr)
        {
            try
            {
                // Each field is read in its own try, so a bad or DBNull value leaves that field at
                // its default; for example a DBNull RodzStazu gives "" and int.Parse fails,
                // keeping 0.
                KPStazKluczOdlicz x = new KPStazKluczOdlicz();
                try { x.rodzStazu = int.Parse(dr["RodzStazu"].ToString()); }
                catch { }
                try { x.kodSkl = dr["KodSkl"].ToString(); }
                catch { }
                try { x.oper = dr["Oper"].ToString(); }
                catch { }
                try { x.dataCzas = DateTime.Parse(dr["DataCzas"].ToString()); }
                catch { }
                return x;
            }
            catch { return null; }
        }

        public static int SzukajPozWDT(KPStazKluczOdlicz x, DataTable dt)
        {
            if (x != null)
            {
                int i = 0;
                // Compares both key parts as strings and stops at the first row where both are
                // equal; returns its index, or -1 when none matches or x is null.
                while (i < dt.Rows.Count
                    && (dt.Rows[i]["RodzStazu"].ToString() != x.rodzStazu.ToString()
                    || dt.Rows[i]["KodSkl"].ToString() != x.kodSkl.ToString()))
                {
                    i++;
                }
                if (i == dt.Rows.Count) return -1; else return i;
            }
            else return -1;
        }

        public static KPStazKluczOdlicz SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
                int i = 0;
                // Returns the first row whose named column has exactly this text; a missing column
                // throws and yields null.
                while (i < dt.Rows.Count
                    && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                {
                    i++;
                }
                if (i == dt.Rows.Count) return null; else return DataRow2KPStazKluczOdlicz(dt.Rows[i]);
            }
            catch { return null; }
        }

    }
}
