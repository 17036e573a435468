/*
 * Maps one row of the XSwieta table, keyed by its DataDD date, and holds the SQL to read, insert,
 * update and delete such rows through a static DostepBd set by SetBaza. Static helpers copy one
 * year's holidays into the next, either directly in SQL or as a returned table. Others rewrite the
 * database from the XSwietaROB working table: they delete the rows named by dataTEMPLATE and
 * insert rows by DataDD. Further helpers move a date past weekends and holidays, querying the
 * table at each step, and list the holidays in a period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infra.Bazy;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra;
using Infra.XInfra.XKPSlowniki;
using Infra.XInfra.XKP.Pomocnicze;
using Infra.XInfra.XKP.StrukturyDanychKP;

using System.Data;

namespace Infra.XInfra
{
    /// <summary>
    /// The public fields mirror the table columns one to one. All database access goes through the
    /// static handle, which must be set before use.
    /// </summary>
    [InitDb]
    public class XSwieta : IKlasaDziedzinowa, INazwaSkr, INazwaPelna, IDajWszystko
    {
        //-----------------------------------
        // POLA
        //-----------------------------------

        #region POLA PRYWATNE
            static Bazy.DostepBd baza = null;
        #endregion

        #region POLA

        /// <summary>
        /// Both dates default to 1 January 1753. Day and month are both 1, so the string gives the
        /// same date whatever day/month order the current culture uses.
        /// </summary>
        public System.DateTime dataDD = Convert.ToDateTime("1-1-1753");
        public string nazwaSwieta = "";
        public string rodzajSwieta = "";
        public bool obnizaWymCZP = false;
        public bool dataOK = false;
        public bool aktywny = false;
        public string oper = "";
        public System.DateTime dataCzas = Convert.ToDateTime("1-1-1753");
        #endregion POLA

        #region KONSTRUKTORY
        /// <summary>
        /// Konstruktor ustwaiający tylko niektóre wartości pozycji
        /// </summary>
        /// <param name="dataDD">Wartość pozycji DataDD</param>
        /// <param name="nazwaSwieta">Wartość pozycji NazwaSwieta</param>
        /// <param name="rodzajSwieta">Wartość pozycji RodzajSwieta</param>
        /// <param name="obnizaWymCZP">Wartość pozycji ObnizaWymCZP</param>
        /// <param name="dataOK">Wartość pozycji DataOK</param>
        /// <param name="aktywny">Wartość pozycji Aktywny</param>
        /// <param name="oper">Wartość pozycji Oper</param>
        /// <param name="dataCzas">Wartość pozycji DataCzas</param>
        public XSwieta(System.DateTime dataDD, string nazwaSwieta, string rodzajSwieta, bool obnizaWymCZP, bool dataOK, bool aktywny, string oper, System.DateTime dataCzas)
        {
            this.dataDD = dataDD;
            this.nazwaSwieta = nazwaSwieta;
            this.rodzajSwieta = rodzajSwieta;
            this.obnizaWymCZP = obnizaWymCZP;
            this.dataOK = dataOK;
            this.aktywny = aktywny;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>
        /// Domyślny konstruktor, nie podejmujący żadnych działań
        /// </summary>
        public XSwieta()
        {
        }

        #endregion KONSTRUKTORY


        //-----------------------------------
        // METODY STATYCZNE
        // W tym metody statyczne bazodanowe
        #region METODY STATYCZNE

        /// <summary>
        /// Metoda statyczna ustwaiająca bazę wykorzystywaną w rekordzie
        /// </summary>
        /// <param name="baza1">Obiekt dostępu do bazy</param>
        public static void SetBaza(Bazy.DostepBd baza1)
        {
            baza = baza1;
        }
        #region METODY STATYCZNE BAZODANOWE
        public static DataSet DajWszystko(DataSet ds)
                {
           // Reads the rows of every year into the "XSwieta" table of ds.
           baza.PolDajDS_DA(
              "select " +
                     "dataDD, nazwaSwieta, rodzajSwieta, obnizaWymCZP, dataOK, aktywny, oper, dataCzas " +
                  "from XSwieta",
              "XSwieta", ds
           );
           // Setting DataDD as the primary key enables the typed Find calls. Duplicate dates in
           // the loaded rows would make this assignment throw.
           ds.Tables["XSwieta"].PrimaryKey = new DataColumn[] { ds.Tables["XSwieta"].Columns["DataDD"] };

           return (ds);
        }
        /// <summary>
        /// Metoda fabrykująca instancję XSwieta odczytując dane z bazy przy użyciu podanego klucza
        /// </summary>
        /// <param name="dataDD">Klucz rekordu XSwieta</param>
        /// <returns>Instancja XSwieta, która reprezentuje rekord o danym kluczu lub null - jeżeli obiekt nie został znaleziony</returns>
        public static XSwieta DajObiekt(System.DateTime dataDD)
                {
              // Only the first matching row is used; the result is null when the date has no row.
              DataTable dt = baza.PolDajDT_DA(
              "select " +
                     "dataDD, nazwaSwieta, rodzajSwieta, obnizaWymCZP, dataOK, aktywny, oper, dataCzas " +
                  "from XSwieta " +
                 "where DataDD=@0",
              dataDD, DbType.DateTime, 4
           );
           XSwieta result = null;

           if (dt.Rows.Count > 0)
              result = DataRow2XSwieta(dt.Rows[0]);

           return (result);
        }
        public static bool CzyIstnieje(System.DateTime dataDD)
                {
           int i = 0;

           // Any row on the date counts, whatever its Aktywny or ObnizaWymCZP value.
           i = baza.PolDajInt(
              "select count(*) " +
                  "from XSwieta " +
                 "where DataDD=@0",
              dataDD, DbType.DateTime, 4
           );

           return (i > 0);
        }
        public bool Dopisz()
        {
           // Each parameter is a triple of value, DbType and size, numbered from @0 in order;
           // string sizes are their current lengths. The result is always true, so a failed insert
           // can show up only as an exception, which the controller's methods catch to roll back.
           baza.PolBezW(
              "insert into XSwieta" +
                 "(DataDD, NazwaSwieta, RodzajSwieta, ObnizaWymCZP, DataOK, Aktywny, Oper, DataCzas) " +
              "values (@0, @1, @2, @3, @4, @5, @6, @7)",
              dataDD, DbType.DateTime, 4,
              nazwaSwieta, DbType.AnsiString, nazwaSwieta.Length,
              rodzajSwieta, DbType.AnsiString, rodzajSwieta.Length,
              obnizaWymCZP, DbType.Boolean, 1,
              dataOK, DbType.Boolean, 1,
              aktywny, DbType.Boolean, 1,
              oper, DbType.AnsiString, oper.Length,
              dataCzas, DbType.DateTime, 4
           );
           return (true);
        }

        public bool Modyfikuj()
        {
           // The WHERE clause uses the same dataDD that is written. This updates the other columns
           // of an existing date and cannot move a record to a new date; that takes Usun followed
           // by Dopisz.
           baza.PolBezW(
              "update XSwieta set DataDD=@0, NazwaSwieta=@1, RodzajSwieta=@2, ObnizaWymCZP=@3, DataOK=@4, Aktywny=@5, Oper=@6, DataCzas=@7 " +
                 "where DataDD=@8",
              dataDD, DbType.DateTime, 4,
              nazwaSwieta, DbType.AnsiString, nazwaSwieta.Length,
              rodzajSwieta, DbType.AnsiString, rodzajSwieta.Length,
              obnizaWymCZP, DbType.Boolean, 1,
              dataOK, DbType.Boolean, 1,
              aktywny, DbType.Boolean, 1,
              oper, DbType.AnsiString, oper.Length,
              dataCzas, DbType.DateTime, 4,
              dataDD, DbType.DateTime, 4
           );
           return (true);
        }
        public bool Usun()
        {
           // Deletes every row on the date and always returns true.
           baza.PolBezW(
              "delete from XSwieta " +
                 "where DataDD=@0 ",
              dataDD, DbType.DateTime, 4
           );
           return (true);
        }
        #endregion
        public static XSwieta DataRow2XSwieta(DataRow dr)
                {
           // Each column is converted through its string form on its own, and a missing column,
           // DBNull or unparsable value leaves that field at its default. For example, a DBNull
           // Oper becomes an empty string, while a DBNull DataCzas keeps 1 January 1753.
           try
                   {
              XSwieta kl = new XSwieta();
              try { kl.dataDD = DateTime.Parse(dr["DataDD"].ToString()); } catch { }
              try { kl.nazwaSwieta = dr["NazwaSwieta"].ToString(); } catch { }
              try { kl.rodzajSwieta = dr["RodzajSwieta"].ToString(); } catch { }
              try { kl.obnizaWymCZP = bool.Parse(dr["ObnizaWymCZP"].ToString()); } catch { }
              try { kl.dataOK = bool.Parse(dr["DataOK"].ToString()); } catch { }
              try { kl.aktywny = bool.Parse(dr["Aktywny"].ToString()); } catch { }
              try { kl.oper = dr["Oper"].ToString(); } catch { }
              try { kl.dataCzas = DateTime.Parse(dr["DataCzas"].ToString()); } catch { }
              return (kl);
           }
           catch
                   {
              return (null);
           }
        }
        public static int SzukajPozWDT(XSwieta x, DataTable dt)
                {
           // Linear scan that compares dates by their ToString text. Returns the row index, or -1
           // for no match or a null record.
           if (x != null)
                   {
              int i = 0;

              while (i < dt.Rows.Count && dt.Rows[i]["DataDD"].ToString() != x.dataDD.ToString())
                             i++;

              return (i == dt.Rows.Count ? -1 : i);
           }
           else
              return (-1);
        }

        public static XSwieta SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
                {
           // Compares the column's text with wartKolumny. A missing column throws inside the try
           // and ends as null, the same as no match.
           try
                   {
              int i = 0;
              while (i < dt.Rows.Count &&
                  dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                                 i++;

              if (i == dt.Rows.Count)
                 return (null);
              return (DataRow2XSwieta(dt.Rows[i]));
           }
           catch
                   {
              return (null);
           }
        }

        #region KP
        public static void DajXSwietaRok(DataSet ds, int rok)
        {
            // Loads only the rows whose DataDD falls in rok.
            baza.PolDajDS_DA(
               "select * from XSwieta where (year(DataDD)=@0)",
               "XSwieta", ds,
               rok, DbType.Int32, 4
            );
        }
        public static void XSWIETAGenerujStale(DataSet ds, int rok, string oper)
        {
            DateTime godz = DateTime.Now;
            string symRuch = RodzajSwieta.Ruchome.Symbol;
            // Copies each non-movable row of rok - 1 into rok, one year later, skipping dates rok
            // already has, and stamps it with oper and the current time. DataOK comes from
            // CHARINDEX('SR', RodzajSwieta) + 1, which equals 2 only when RodzajSwieta starts with
            // 'SR'; NULLIF then gives NULL and ISNULL gives 0, while every other value casts to 1.
            // Parameters @2 and @3 both carry rok because each placeholder needs its own triple.
            // In SQL Server, DATEADD turns 29 February into 28 February.
            baza.PolBezW(
               "INSERT XSwieta " +
               "(DataDD, NazwaSwieta, RodzajSwieta, ObnizaWymCZP, DataOK, Aktywny, Oper, DataCzas) " +
               "(SELECT DATEADD(year, 1, DataDD), NazwaSwieta, RodzajSwieta, ObnizaWymCZP, " +
               "CAST(ISNULL(NULLIF (CHARINDEX('SR', RodzajSwieta) + 1, 2), 0) AS bit), Aktywny, @0, @1 " +
               "FROM dbo.XSwieta " +
               "WHERE (YEAR(DataDD) = @2 - 1) AND (NOT (DATEADD(year, 1, DataDD) IN " +
               "(SELECT DataDD FROM XSwieta WHERE (YEAR(DataDD) = @3)) )) AND (RodzajSwieta <> @4))",
               oper, DbType.AnsiString, oper.Length,
               godz, DbType.DateTime, 4,
               rok, DbType.Int32, 4,
               rok, DbType.Int32, 4,
               symRuch, DbType.AnsiString, symRuch.Length
            );
            // Then loads all of rok's rows, both copied and existing, into ds.
            baza.PolDajDS_DA(
              "select * from XSwieta where (year(DataDD)=@0)",
              "XSwieta", ds,
              rok, DbType.Int32, 4
            );
        }
        public static DataTable XSWIETAGenerujRuchome(int rok, string oper)
        {
            DateTime godz = DateTime.Now;
            string symRuch = RodzajSwieta.Ruchome.Symbol;
            // Same selection as XSWIETAGenerujStale but limited to movable rows and only read: the
            // shifted rows are returned and nothing is inserted. @4 binds the fifth triple,
            // symRuch, even though it appears first in the text.
            return baza.PolDajDT_DA(
               "SELECT DATEADD(year, 1, DataDD) AS DataDD, NazwaSwieta, RodzajSwieta, ObnizaWymCZP, CAST(ISNULL(NULLIF (CHARINDEX('SR', RodzajSwieta) + 1, 2), " +
               "0) AS bit) AS DataOK, Aktywny, @0 AS Oper, @1 AS DataCzas " +
               "FROM dbo.XSwieta " +
               "WHERE (RodzajSwieta=@4) AND (YEAR(DataDD) = @2 - 1) AND (NOT (DATEADD(year, 1, DataDD) IN " +
               "(SELECT DataDD FROM XSwieta WHERE (YEAR(DataDD) = @3)) ))",
               oper, DbType.AnsiString, oper.Length,
               godz, DbType.DateTime, 4,
               rok, DbType.Int32, 4,
               rok, DbType.Int32, 4,
               symRuch, DbType.AnsiString, symRuch.Length
            );
        }

        /// <summary>
        /// Metoda służąca do wymazania z bazy danych rekordów z XSwietaROB
        /// </summary>
        /// <param name="xswietarob">Sesja robocza z rekordami z XSwieta, także ruchomymi bez dat</param>
        public static void UsunWgXSwietaROB(KPKALENDDataSet.XSwietaROBDataTable xswietarob)
        {
            string filtr = "";
            string notfirst = "";
            List<object> parametry = new List<object>();
            // An empty table returns early; otherwise the loop would build an empty "()"
            // condition.
            if (xswietarob.Rows.Count < 1)
                return;

            foreach(KPKALENDDataSet.XSwietaROBRow row in xswietarob )
            {
                // parametry holds three entries per parameter, so Count / 3 is the next
                // placeholder number. For two rows the result is (DataDD=@0 or DataDD=@1), with
                // each row's dataTEMPLATE as the value.
                filtr = filtr + notfirst + "DataDD=@" + (parametry.Count / 3).ToString();
                parametry.Add(row.dataTEMPLATE);
                parametry.Add(DbType.DateTime);
                parametry.Add(4);
                notfirst = " or ";
            }
            filtr = "(" + filtr + ")";

            baza.PolBezW(
              "delete from XSwieta " +
                 "where " + filtr,
              parametry.ToArray()
            );
        }

        public static void DopiszWgXSwietaROB(KPKALENDDataSet.XSwietaROBDataTable xswietarob)
        {
            XSwieta xswietax=null;
            foreach (KPKALENDDataSet.XSwietaROBRow row in xswietarob)
            {
                // Every row that has a date is inserted. DataRow2XSwieta reads the DataDD column, so the new dates
                // replace the ones deleted by UsunWgXSwietaROB.
                if (row.IsNull("DataDD"))
                    continue;
                // DataRow2XSwieta reads columns by name, so the working row supplies the fields.
                // Any column it lacks leaves that field at its default.
                xswietax = DataRow2XSwieta(row);
                xswietax.Dopisz();
            }
        }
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
        /// The short name and the full name are the same trimmed nazwaSwieta.
        /// </summary>
        public string DajNazweSkr()
        {
            return nazwaSwieta.Trim();
        }

        public string DajNazwePelna()
        {
            return nazwaSwieta.Trim();
        }


        //******************************************
        // Metody UŻYTKOWE NAD XSwieta
        #region METODY UŻYTKOWE NAD XSwieta
        public DataSet DajWszystkoOkresO(DataSet ds, string sySlow)
        {
            // Fills ds through DajWszystko and returns the same set.
            DajWszystko(ds);
            return ds;
        }
        #region STATICOWE
        /// <summary>
        /// Metoda staticowa ustalająca datę, jako datę poprzedzającą weekendy i święta
        /// </summary>
        /// <param name="data">Data do skorygowania</param>
        /// <returns>Data po korekcie</returns>
        public static System.DateTime DajDateBezSwiatSobotNiedzielWstecz(System.DateTime data)
        {
            // Steps back one day at a time past Sundays, Saturdays and any date that has a row in
            // XSwieta; each row test is a database query. For a Monday holiday, the first pass
            // moves to Sunday, the next pass moves on to Saturday and then Friday, and Friday is
            // returned if it has no row.
            do
            {
                if (data.DayOfWeek == DayOfWeek.Sunday)
                    data = data.AddDays(-1); //Description = "Niedziela"
                if (data.DayOfWeek == DayOfWeek.Saturday)      //Description = "Sobota"
                            data = data.AddDays(-1);
                if(CzyIstnieje(data))
                            data = data.AddDays(-1);
            } while (data.DayOfWeek == DayOfWeek.Sunday
                || data.DayOfWeek == DayOfWeek.Saturday
                || CzyIstnieje(data));

            return data;
        }
        /// <summary>
        /// Metoda staticowa ustalająca datę, jako datę następującą pod weekedami i świętami
        /// </summary>
        /// <param name="data">Data do skorygowania</param>
        /// <returns>Data po korekcie</returns>
        public static System.DateTime DajDateBezSwiatSobotNiedzielDoPrzodu(System.DateTime data)
        {
            // Mirror of the backward search. A Saturday goes to Sunday and then Monday; if Monday
            // has a row it moves to Tuesday, and the loop repeats until it reaches a weekday
            // without a row.
            do
            {
                if (data.DayOfWeek == DayOfWeek.Saturday)        //Description = "Sobota"
                    data = data.AddDays(1);
                if (data.DayOfWeek == DayOfWeek.Sunday)      //Description = "Niedziela"
                    data = data.AddDays(1);
                if (CzyIstnieje(data))
                    data = data.AddDays(1);
            } while (data.DayOfWeek == DayOfWeek.Sunday
                || data.DayOfWeek == DayOfWeek.Saturday
                || CzyIstnieje(data));

            return data; 
        }
        /// <summary>
        /// Metoda staticowa ustalająca datę, jako datę następującą pod weekedami i świętami w przypadku kiedy dany dzień lub data obniżał wymiar urlopu w przypadku pracy w CT
        /// </summary>
        /// <param name="data">Data do skorygowania</param>
        /// <returns>Data po korekcie</returns>
        public static System.DateTime DajDateBezSwiatSobotNiedzielDoPrzoduTylkoObnizaWymCZP(System.DateTime data)
        {
            // Only holidays with ObnizaWymCZP set are skipped; holidays without the flag count as
            // working days. The loop condition queries the date twice, once for existence and once
            // for the flag.
            do
            {
                if (data.DayOfWeek == DayOfWeek.Saturday)        //Description = "Sobota"
                    data = data.AddDays(1);
                if (data.DayOfWeek == DayOfWeek.Sunday)      //Description = "Niedziela"
                    data = data.AddDays(1);
                XSwieta xswieta = DajObiekt(data);
                if ( xswieta!= null && xswieta.obnizaWymCZP )
                    data = data.AddDays(1);
            } while (data.DayOfWeek == DayOfWeek.Sunday
                || data.DayOfWeek == DayOfWeek.Saturday
                || (CzyIstnieje(data) && DajObiekt(data).obnizaWymCZP));

            return data;
        }
        /// <summary>
        /// Shifts past weekends only, with no database access: Saturday and Sunday both end on
        /// Monday.
        /// </summary>
        public static System.DateTime DajDateBezSobotNiedzielDoPrzoduTylkoObnizaWymCZP(System.DateTime data)
        {
            do
            {
                if (data.DayOfWeek == DayOfWeek.Saturday)        //Description = "Sobota"
                    data = data.AddDays(1);
                if (data.DayOfWeek == DayOfWeek.Sunday)      //Description = "Niedziela"
                    data = data.AddDays(1);
            } while (data.DayOfWeek == DayOfWeek.Sunday
                || data.DayOfWeek == DayOfWeek.Saturday);

            return data;
        }
        /// <summary>
        /// Only Sunday moves, to Monday; a Saturday is returned unchanged.
        /// </summary>
        public static System.DateTime DajDateBezNiedzielDoPrzoduTylkoObnizaWymCZP(System.DateTime data)
        {
            do
            {
                if (data.DayOfWeek == DayOfWeek.Sunday)      //Description = "Niedziela"
                    data = data.AddDays(1);
            } while (data.DayOfWeek == DayOfWeek.Sunday);

            return data;
        }
        /// <summary>
        /// Metoda statyczna, która przesuwa datę do przodu za święta obniżające wymiar czasu pracy
        /// </summary>
        /// <param name="data">Data do skorygowania</param>
        /// <returns>Data po korekcie</returns>
        public static System.DateTime DajDateBezSwiatDoPrzoduTylkoObnizaWymCZP(System.DateTime data)
        {
            // Skips only flagged holidays. Weekends are not checked, so the date after a holiday
            // can be a Saturday or Sunday.
            do
             {
                   XSwieta xswieta = DajObiekt(data);
                   if (xswieta != null && xswieta.obnizaWymCZP)
                       data = data.AddDays(1);

            } while (CzyIstnieje(data) && DajObiekt(data).obnizaWymCZP);

            return data;
        }
        public static System.DateTime[] DajSwietaZOkresu(System.DateTime dataOd, System.DateTime dataDo)
        {
            // BETWEEN includes both ends, and only dates with ObnizaWymCZP set are returned. There
            // is no ORDER BY, so the dates come in whatever order the database yields.
            string cmdText = 
                "SELECT DataDD\r\n" +
                "FROM XSwieta\r\n" +
                "WHERE DataDD BETWEEN @0 AND @1\r\n" +
                "\tAND ObnizaWymCZP = 1";
            List<DateTime> listaSwiatWWymiarze = new List<DateTime>();
            using (IDataReader rdr = 
                baza.PolDajDataReader(cmdText, 
                    dataOd, DbType.DateTime, 4, 
                    dataDo, DbType.DateTime, 4))
            {
                while (rdr.Read())
                {
                    listaSwiatWWymiarze.Add(rdr.GetDateTime(0));
                }
            }
            // An empty period gives an empty array, not null.
            return listaSwiatWWymiarze.ToArray();
        }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
