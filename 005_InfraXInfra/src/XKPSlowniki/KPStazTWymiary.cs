using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Infra.Bazy;
using Infra.Formy;
using Infra.Standardy;
using Infra.Typy;


namespace Infra.XInfra.XKPSlowniki
{
    /**
      <summary>
        Tablice wymiarów dla rodzajów stażu
      </summary>
    */
    [InitDb]
    public class KPStazTWymiary : IKlasaDziedzinowa
    {
        /// <summary>
        /// Shared by all instances and set once through SetBaza; every method fails with
        /// NullReferenceException if it is called before that.
        /// </summary>
        private static DostepBd baza;

        /**
          <summary>
            Ustawia dostęp do bazy danych
          </summary>
        */
        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        #region Pola
        public int rodzStazu = 0;
        public int nrTablicySt = 0;
        /// <summary>
        /// 1753-01-01 is the earliest value a SQL Server datetime column accepts, so the default
        /// can be written back without a range error.
        /// </summary>
        public DateTime dataZmiany = Convert.ToDateTime("1-1-1753");
        public decimal stazMin = 0;
        public decimal stazMax = 0;
        public string nazwaTablicySt = "";
        public decimal wymiar = 0;
        public string oper = "";
        public DateTime dataCzas = Convert.ToDateTime("1-1-1753");
        #endregion

        #region Tworzenie/usuwanie obiektu, sprawdzenie poprawności
        /**
          <summary>
            Tworzy nowy obiekt, nie dodaje do bazy danych
          </summary>
        */
        public KPStazTWymiary(int rodzStazu, int nrTablicySt, DateTime dataZmiany, decimal stazMin,
            decimal stazMax, string nazwaTablicySt, decimal wymiar, string oper, DateTime dataCzas)
        {
            this.rodzStazu = rodzStazu;
            this.nrTablicySt = nrTablicySt;
            this.dataZmiany = dataZmiany;
            this.stazMin = stazMin;
            this.stazMax = stazMax;
            this.nazwaTablicySt = nazwaTablicySt;
            this.wymiar = wymiar;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        public KPStazTWymiary()
        {
        }

        #endregion

        #region Pobieranie danych
        /// <summary>
        /// Pobiera całą tabelę do zestawu danych
        /// </summary>
        /// <param name="ds">Zestaw danych do którego ma być wpisane</param>
        /// <returns>Zwraca obiekt DataSet</returns>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA(
                "select rodzStazu, nrTablicySt, dataZmiany, stazMin, stazMax, nazwaTablicySt, wymiar, oper, dataCzas from KPStazTWymiary",
                "KPStazTWymiary", ds);

            // The key mirrors the four columns used in every WHERE clause below (type of service,
            // table number, change date, minimum service), so Find and Contains on the filled
            // table use the same identity as the database.
            ds.Tables["KPStazTWymiary"].PrimaryKey = new DataColumn[] 
            {
                ds.Tables["KPStazTWymiary"].Columns["RodzStazu"], 
                ds.Tables["KPStazTWymiary"].Columns["NrTablicySt"], 
                ds.Tables["KPStazTWymiary"].Columns["DataZmiany"], 
                ds.Tables["KPStazTWymiary"].Columns["StazMin"]
            };
            return ds;
        }

        /// <summary>
        /// Pobiera obiekt KPStazTWymiary z bazy
        /// </summary>
        /// <returns>Zwraca obiekt KPStazTWymiary, lub null w przypadku niepowodzenia</returns>
        public static KPStazTWymiary DajObiekt(int rodzStazu, int nrTablicySt, DateTime dataZmiany, decimal stazMin)
        {
            DataTable dt = baza.PolDajDT_DA(
                "select rodzStazu, nrTablicySt, dataZmiany, stazMin, stazMax, nazwaTablicySt, wymiar, oper, dataCzas from KPStazTWymiary where RodzStazu=@0 AND NrTablicySt=@1 AND DataZmiany=@2 AND StazMin=@3",
                rodzStazu, DbType.Int16, 2,
                nrTablicySt, DbType.Int16, 2,
                dataZmiany, DbType.DateTime, 4,
                new DecimalParameter(stazMin, 10, 2), DbType.Decimal, 5);
            KPStazTWymiary x = null;
            if (dt.Rows.Count > 0)
                x = DataRow2KPStazTWymiary(dt.Rows[0]);
            return x;
        }

        /// <summary>
        /// Sprawdza czy istnieje rekord o danym kluczu
        /// </summary>
        /// <returns>Zwraca true gdy istnieje, false w przypadku przeciwnym</returns>
        public static bool CzyIstnieje(int rodzStazu,int nrTablicySt, DateTime dataZmiany, decimal stazMin)
        {
            int temp = 0;
            temp = baza.PolDajInt("select count(*) from KPStazTWymiary where RodzStazu=@0 AND NrTablicySt=@1 AND DataZmiany=@2 AND StazMin=@3", rodzStazu, DbType.Int16, 2, nrTablicySt, DbType.Int16, 2, dataZmiany, DbType.DateTime, 4, new DecimalParameter(stazMin, 10, 2), DbType.Decimal, 5);

            return temp > 0;
        }

        #endregion

        #region Modyfikacja bazy danych
        /// <summary>
        /// Dodaje rekord do tabeli KPStazTWymiary
        /// </summary>
        /// <returns>Zwraca true w przypadku powodzenia</returns>
        public bool Dopisz()
        {
            // Text parameters take their size from the current length, so nazwaTablicySt and oper
            // must not be null, or building the parameter throws.
            baza.PolBezW("insert into KPStazTWymiary(RodzStazu, NrTablicySt, DataZmiany, StazMin, StazMax, NazwaTablicySt, Wymiar, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8)",
                rodzStazu, DbType.Int16, 2,
                nrTablicySt, DbType.Int16, 2,
                dataZmiany, DbType.DateTime, 4,
                new DecimalParameter(stazMin, 10, 2), DbType.Decimal, 5,
                new DecimalParameter(stazMax, 10, 2), DbType.Decimal, 5,
                nazwaTablicySt, DbType.AnsiString, nazwaTablicySt.Length,
                new DecimalParameter(wymiar, 10, 2), DbType.Decimal, 5,
                oper, DbType.AnsiString, oper.Length,
                dataCzas, DbType.DateTime, 4);

            return true;
        }

        /// <summary>
        /// Modyfikuje rekord z tabeli KPStazTWymiary
        /// </summary>
        /// <returns>Zwraca true w przypadku powodzenia</returns>
        public bool Modyfikuj()
        {
            // The new values and the key values come from the same fields, so the key columns are
            // rewritten with the values they are searched by; changing the key of an existing row
            // is not possible through this method.
            baza.PolBezW("update KPStazTWymiary set RodzStazu=@0, NrTablicySt=@1, DataZmiany=@2, StazMin=@3, StazMax=@4, NazwaTablicySt=@5, Wymiar=@6, Oper=@7, DataCzas=@8 where RodzStazu=@9 and NrTablicySt=@10 and DataZmiany=@11 and StazMin=@12",
                rodzStazu, DbType.Int16, 2,
                nrTablicySt, DbType.Int16, 2,
                dataZmiany, DbType.DateTime, 4,
                new DecimalParameter(stazMin, 10, 2), DbType.Decimal, 5,
                new DecimalParameter(stazMax, 10, 2), DbType.Decimal, 5,
                nazwaTablicySt, DbType.AnsiString, nazwaTablicySt.Length,
                new DecimalParameter(wymiar, 10, 2), DbType.Decimal, 5,
                oper, DbType.AnsiString, oper.Length,
                dataCzas, DbType.DateTime, 4,
                rodzStazu, DbType.Int16, 2,
                nrTablicySt, DbType.Int16, 2,
                dataZmiany, DbType.DateTime, 4,
                new DecimalParameter(stazMin, 10, 2), DbType.Decimal, 5);

            return true;
        }

        /// <summary>
        /// Usuwa rekord z tabeli KPStazTWymiary
        /// </summary>
        /// <returns>Zwraca true w przypadku powodzenia</returns>
        public bool Usun()
        {
            baza.PolBezW("delete from KPStazTWymiary where RodzStazu=@0 and NrTablicySt=@1 and DataZmiany=@2 and StazMin=@3 ",
                rodzStazu, DbType.Int16, 2,
                nrTablicySt, DbType.Int16, 2,
                dataZmiany, DbType.DateTime, 4,
                new DecimalParameter(stazMin, 10, 2), DbType.Decimal, 5);

            return true;
        }

        #endregion

        #region Operacje pomocnicze
        public static KPStazTWymiary DataRow2KPStazTWymiary(DataRow dr)
        {
            try
            {
                KPStazTWymiary t = new KPStazTWymiary();
                // Each field is read on its own so that a NULL or unparsable column leaves the
                // default set in the field declarations (0, an empty string or 1753-01-01) instead
                // of failing the whole row.
                try { t.rodzStazu = int.Parse(dr["RodzStazu"].ToString()); }
                catch { };
                try { t.nrTablicySt = int.Parse(dr["NrTablicySt"].ToString()); }
                catch { };
                try { t.dataZmiany = DateTime.Parse(dr["DataZmiany"].ToString()); }
                catch { };
                try { t.stazMin = decimal.Parse(dr["StazMin"].ToString()); }
                catch { };
                try { t.stazMax = decimal.Parse(dr["StazMax"].ToString()); }
                catch { };
                try { t.nazwaTablicySt = dr["NazwaTablicySt"].ToString(); }
                catch { };
                try { t.wymiar = decimal.Parse(dr["Wymiar"].ToString()); }
                catch { };
                try { t.oper = dr["Oper"].ToString(); }
                catch { };
                try { t.dataCzas = DateTime.Parse(dr["DataCzas"].ToString()); }
                catch { };
                return t;
            }
            catch
            {
                return null;
            }
        }

        // Wyszukiwanie pozycji w tabeli wg klucza
        // Szuka w tabeli dt pozycji z wartością w kolumnie zadanej wartością w obiekcie x
        public static int SzukajPozWDT(KPStazTWymiary x, DataTable dt)
        {
            if (x != null)
            {
                int i = 0;
                // Matching is by string form on both sides for the other key columns, so it depends
                // on the DataRow values and the fields formatting alike under the current culture;
                // the minimum service is compared by value, so 5.00 and 5 match.
                while ((i < dt.Rows.Count)
                    && ((dt.Rows[i]["RodzStazu"].ToString() != x.rodzStazu.ToString())
                    || (dt.Rows[i]["NrTablicySt"].ToString() != x.nrTablicySt.ToString())
                    || (dt.Rows[i]["DataZmiany"].ToString() != x.dataZmiany.ToString())
                    || (!dt.Rows[i]["StazMin"].Equals(x.stazMin))))
                {
                    i = i + 1;
                }

                if (i == dt.Rows.Count)
                    return -1;
                else
                    return i;
            }
            else
                return -1;
        }

        // Wyszukiwanie pozycji w tabeli wg wartości w kolumnie
        public static KPStazTWymiary SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
                int i = 0;
                while ((i < dt.Rows.Count)
                    && (dt.Rows[i][nazwaKolumny].ToString() != wartKolumny))
                {
                    i++;
                }

                if (i == dt.Rows.Count)
                    return null;
                else
                    return DataRow2KPStazTWymiary(dt.Rows[i]);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Tworzy nowy obiekt, nie dodaje do bazy danych
        /// </summary>
        public KPStazTWymiary(int rodzstazu)
        {
            rodzStazu = rodzstazu;
        }

        public static void ZmienNazwe(String nazwatablicyst, String oper, int rodzstazu, int nrtablicyst)
        {
            // Renames every version and every range of the table at once and stamps them with the
            // database server's time rather than the client's.
            baza.PolBezW("update KPStazTWymiary set NazwaTablicySt=@0, Oper=@1, DataCzas=GETDATE() where RodzStazu=@2 and NrTablicySt=@3",
                nazwatablicyst, DbType.AnsiString, nazwatablicyst.Length,
                oper, DbType.AnsiString, oper.Length,
                rodzstazu, DbType.Int16, 2,
                nrtablicyst, DbType.Int16, 2);
        }

        // Wyszukiwanie pozycji w tabeli
        // Szuka pozycji w dt z najnowszą datą dla zadanego rodzaju stażu i numeru tablicy spełniającą
        // warunek robStaz>=MinStaz and robStaz<MaxStaz
        public static KPStazTWymiary DajObiekt(int rodzStazu, int nrTablicySt, decimal robStaz)
        {
            string zapytanie =  "SELECT	* " +
                                "FROM	KPStazTWymiary " +
                                "WHERE	RodzStazu=@0 " +
                                "	AND NrTablicySt=@1 " +
                                "	AND DataZmiany =	(SELECT	MAX(Wew.DataZmiany)" +
                                "						FROM	KPStazTWymiary Wew" +
                                "						WHERE	RodzStazu = @0" +
                                "							AND	NrTablicySt = @1)" +
                                "	AND @2 >= StazMin" +
                                "	AND @3 < StazMax";
            // robStaz is passed twice because the query compares it with StazMin and StazMax
            // through separate parameters; both use precision 10 and scale 2, so a service length
            // is rounded to two decimal places before comparison.
            DataTable dt = baza.PolDajDT_DA(zapytanie, rodzStazu, DbType.Int16, 2, nrTablicySt, DbType.Int16, 2, new DecimalParameter(robStaz, 10, 2), DbType.Decimal, 5, new DecimalParameter(robStaz, 10, 2), DbType.Decimal, 5);
            KPStazTWymiary x = null;
            // If the ranges of one version overlap, only the first returned row is used, and the
            // query has no ORDER BY to make that choice stable.
            if (dt.Rows.Count > 0)
                x = DataRow2KPStazTWymiary(dt.Rows[0]);
            return x;
        }

        // Wyszukiwanie pozycji w tabeli
        // Szuka pozycji w dt z najnowszą datą dla zadanego rodzaju stażu i numeru tablicy
        public static KPStazTWymiary DajObiekt(int rodzStazu, int nrTablicySt)
        {
            // The same newest-version rule as the overload above, without a range filter, so the
            // first row of that version is returned, whichever range it holds.
            string zapytanie =  "SELECT	* " +
                                "FROM	KPStazTWymiary " +
                                "WHERE	RodzStazu=@0 " +
                                "	AND NrTablicySt=@1 " +
                                "	AND DataZmiany =	(SELECT	MAX(Wew.DataZmiany)" +
                                "						FROM	KPStazTWymiary Wew" +
                                "						WHERE	RodzStazu = @0" +
                                "							AND	NrTablicySt = @1)";
            DataTable dt = baza.PolDajDT_DA(zapytanie, rodzStazu, DbType.Int16, 2, nrTablicySt, DbType.Int16, 2);
            KPStazTWymiary x = null;
            if (dt.Rows.Count > 0)
                x = DataRow2KPStazTWymiary(dt.Rows[0]);
            return x;
        }

        // Zwraca listę tabel wymiarów dla rodzaju stażu
        // Lista jest w postaci przystępnej do wyświetlenia w interfejsie użytkownika
        // (używa typu KodOpis, używa wartości NazwaTablicySt jako Opis)
        public static KodOpis[] DajTabeleDlaStazu(int rodzStazu)
        {
            string zapytanie =  "SELECT\tDISTINCT\tNrTablicySt, NazwaTablicySt\r\n" +
                                "FROM\tKPStazTWymiary\r\n" +
                                "WHERE\tRodzStazu = @0\r\n" +
                                "ORDER BY    NrTablicySt ASC";
            List<KodOpis> kodyOpisy = new List<KodOpis>();
            using (IDataReader rdr = baza.PolDajDataReader(zapytanie, rodzStazu, DbType.Int16, 2))
            {
                while (rdr.Read())
                {
                    // GetInt16 requires NrTablicySt to be a smallint column, matching the Int16
                    // parameters used elsewhere. DISTINCT is over the number and name together, so
                    // a table whose versions carry different names appears more than once.
                    kodyOpisy.Add(new KodOpis(rdr.GetInt16(0).ToString(), rdr.GetString(1)));
                }
            }
            return kodyOpisy.ToArray();

        }

        // Zwraca wszystkie wymiary dla rodzaju stażu i numeru tabeli w zestawie danych formatki pochodnej
        public static void DajWymiaryDlaStazuTabeli(int rodzStazu, int nrTabeli, DSKPStazWymiary ds)
        {
            string zapytanie =  "SELECT\t*\r\n" +
                                "FROM\tKPStazTWymiary\r\n" +
                                "WHERE\tRodzStazu = @0\r\n" +
                                "\tAND\tNrTablicySt = @1\r\n" +
                                "ORDER BY\tDataZmiany DESC,\r\n" +
                                "\t\t\tStazMin ASC";
            baza.PolDajDS_DA(zapytanie, "KPStazTWymiary", ds, rodzStazu, DbType.Int16, 2, nrTabeli, DbType.Int16, 2);
        }

        // Zwraca wymiary dla rodzaju stażu, numeru tabeli i daty zmiany w zestawie danych formatki pochodnej
        public static void DajWymiaryDlaStazuTabeliDatyZmiany(int rodzStazu, int nrTabeli, DateTime dataZmiany, DSKPStazWymiary ds)
        {
            string zapytanie =  "SELECT\t*\r\n" +
                                "FROM\tKPStazTWymiary\r\n" +
                                "WHERE\tRodzStazu = @0\r\n" +
                                "\tAND\tNrTablicySt = @1\r\n" +
                                "    AND DataZmiany = @2\r\n" +
                                "ORDER BY\tStazMin ASC";
            baza.PolDajDS_DA(zapytanie, "KPStazTWymiary", ds, rodzStazu, DbType.Int16, 2, nrTabeli, DbType.Int16, 2, dataZmiany, DbType.DateTime, 4);
        }

        // Zwraca listę dat zmiany dla rodzaju stażu i numeru tabeli stażu
        // tylko unikatowe
        public static DateTime[] DajDatyZmianyDlaStazuTabeli(int rodzStazu, int nrTabeli)
        {
            // No ORDER BY, so the order of dates depends on the database; callers that need the
            // newest first must sort the array themselves.
            string zapytanie =  "SELECT\tDISTINCT DataZmiany\r\n" +
                                "FROM\tKPStazTWymiary\r\n" +
                                "WHERE\tRodzStazu = @0\r\n" +
                                "\tAND\tNrTablicySt = @1";
            List<DateTime> daty = new List<DateTime>();
            using (IDataReader rdr = baza.PolDajDataReader(zapytanie, rodzStazu, DbType.Int16, 2, nrTabeli, DbType.Int16, 2))
            {
                while (rdr.Read())
                {
                    daty.Add(rdr.GetDateTime(0));
                }
            }
            return daty.ToArray();
        }

        public static int DajNastepnyNumerTabeli(int rodzStazu)
        {
            // Gives 1 for a type of service that has no tables yet. Two users reading at the same
            // time get the same number, because nothing reserves it.
            string zapytanie =  "SELECT\tCOALESCE( MAX(NrTablicySt), 0) + 1\r\n" +
                                "FROM\tKPStazTWymiary\r\n" +
                                "WHERE\tRodzStazu = @0";
            return baza.PolDajInt(zapytanie, rodzStazu, DbType.Int16, 2);
        }

        #endregion

        public static bool CzyIstniejeNazwaTabeli(int rodzajStazu, string nazwaTabeli, int? tabelaDoPominiecia)
        {
            string sql = "SELECT\tCOUNT(*)\r\n" +
                         "FROM\tKPStazTWymiary\r\n" +
                         "WHERE\tRodzStazu = @0\r\n" +
                         "\tAND\tNazwaTablicySt = @1\r\n" +
                         "\tAND (@2 IS NULL \r\n" +
                         "\t\tOR NrTablicySt <> @2)";
            // Passing DBNull makes the "@2 IS NULL" branch true, so all tables are checked; with a
            // value, that table is skipped so renaming a table to its own name is not reported as
            // a duplicate.
            int temp = baza.PolDajInt(sql, rodzajStazu, DbType.Int16, 2, nazwaTabeli, DbType.AnsiString, nazwaTabeli.Length,
                                      tabelaDoPominiecia.HasValue ? (object)tabelaDoPominiecia.Value : DBNull.Value, DbType.Int16, tabelaDoPominiecia.HasValue ? 2 : 1);
            return temp > 0;
        }

        public static void UsunTabeleWymiarowStazu(int rodzajStazu, int nrTabeli, DateTime dataZmiany)
        {
            // Removes one whole version (all ranges with that change date), not the table; earlier
            // versions remain and the newest-version lookups then fall back to them.
            string zapytanie =  "DELETE\tFROM\tKPStazTWymiary\r\n" +
                                "WHERE\tRodzStazu = @0\r\n" +
                                "\tAND\tNrTablicySt = @1\r\n" +
                                "\tAND\tDataZmiany = @2";
            baza.PolBezW(zapytanie, rodzajStazu, DbType.Int16, 2, nrTabeli, DbType.Int16, 2, dataZmiany, DbType.DateTime, 4);
        }
        #region I_KlasaDziedzinowa Members

        /// <summary>
        /// Metoda interfejsu IKlasaDziedzinowa. Zwraca obiekt po znanym kluczu.
        /// Do użycia np. w parametrach formatki.
        /// </summary>
        /// <param name="klucz">Rodzaj stażu i numer tabeli rozdzielone \n</param>
        /// <returns>KPStazTWymiary</returns>
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            // The key must hold two integers separated by a newline; fewer parts throw
            // IndexOutOfRangeException and non-numeric parts throw FormatException.
            string[] x = klucz.Split(new char[] { '\n' });
            return DajObiekt(int.Parse(x[0]), int.Parse(x[1]));
        }

        /// <summary>
        /// Metoda interfejsu IKlasaDziedzinowa. Sprawdza czy podany kod (klucz) istnieje.
        /// Do użycia np. w parametrach formatki.
        /// </summary>
        /// <param name="klucz">Rodzaj stażu i numer tabeli rozdzielone \n</param>
        public bool I_SprawdzPoprawnosc(string klucz)
        {
            string[] x = klucz.Split(new char[] { '\n' });
            return DajObiekt(int.Parse(x[0]), int.Parse(x[1])) != null;
        }

        /// <summary>
        /// Zwraca opis z obiektu za pomocą podanego klucza. Do użycia np. w statusie formatek parametrów
        /// </summary>
        /// <param name="klucz">Rodzaj stażu i numer tabeli rozdzielone \n</param>
        public string I_PobierzOpis(string klucz)
        {
            string[] x = klucz.Split(new char[] { '\n' });
            // Throws NullReferenceException when no table matches the key, so callers should
            // validate the key with I_SprawdzPoprawnosc first.
            return DajObiekt(int.Parse(x[0]), int.Parse(x[1])).nazwaTablicySt;
        }

        public string I_DajKlucz()
        {
            // Returns the two-part key that I_PobierzObiekt expects: type of service and table number.
            return this.rodzStazu.ToString() + "\n" + this.nrTablicySt.ToString();
        }
        #endregion
    }
}
