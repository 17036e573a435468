/*
 * Domain record for one row of the KPTerminy table, keyed by AkcjaTermin plus Termin. Static
 * queries read all rows, the rows for one action, a single row or a match count, and instance
 * methods update, delete or insert the record. Every query and write goes through the shared
 * static baza. DataRow2KPTerminy turns a table row into an object, and the two search methods scan
 * a DataTable linearly. On insert the database numbers Termin per action and the new number is
 * read back.
 */
using System;
using System.Linq;
using System.Data;
using Infra.Bazy;
using Infra.Formy;
using Infra.XInfra;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Standardy;
using System.Windows.Forms;
using Infra.Narzedzia;


namespace Infra.KP.Slowniki
{
    [InitDb]
    public class KPTerminy : IKlasaDziedzinowa
    {
        /// <summary>
        /// Must be set through SetBaza before any method here that touches the database, since none
        /// of them checks it.
        /// </summary>
        static DostepBd baza;
        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;            
        }

        public string akcjaTermin = "";
        public int termin = 0;
        public string kodTerminu = "";
        public string oper = "";
        /// <summary>
        /// Kept whenever no date is given or DataRow2KPTerminy cannot parse one.
        /// </summary>
        public DateTime dataCzas = Convert.ToDateTime("1-1-1753");

        public KPTerminy(string akcjaTermin, int termin, string kodTerminu, string oper, DateTime dataCzas)
        {

            this.akcjaTermin = akcjaTermin;
            this.termin = termin;
            this.kodTerminu = kodTerminu;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }
        public KPTerminy()
        {

        }

        #region statyczne obiektowe - dają dane
        // ==============================================================================
        // STATYCZNE OBIEKTOWE:
        // DajWszystko - pobiera wszystkie rekordy z tabeli KPTERMINY do dataset
        // obiekty poniżej
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select akcjaTermin, termin, kodTerminu, oper, dataCzas from KPTerminy", "KPTerminy", ds);
            // Makes the AkcjaTermin plus Termin pair unique in the DataTable. Setting the key
            // throws if the loaded rows already hold a duplicate pair.
            ds.Tables["KPTerminy"].PrimaryKey = new DataColumn[] { ds.Tables["KPTerminy"].Columns["AkcjaTermin"], ds.Tables["KPTerminy"].Columns["Termin"] };
            return ds;
        } // DajWszystko

        public static KPTerminy DajObiekt(string akcjaTermin, int termin)
        {
            // Each parameter is passed as value, DbType, size. String sizes are the string's own
            // length, and Termin is bound as Int16 of size 2.
            DataTable dt = baza.PolDajDT_DA("select akcjaTermin, termin, kodTerminu, oper, dataCzas from KPTerminy where AkcjaTermin=@0 AND Termin=@1", akcjaTermin, DbType.AnsiString, akcjaTermin.Length, termin, DbType.Int16, 2);
            KPTerminy kpsl = null;
            if (dt.Rows.Count > 0)
                kpsl = DataRow2KPTerminy(dt.Rows[0]);
            return kpsl;
        } // DajObiekt - zwraca null, kiedy nie znajdzie

        public static bool CzyIstnieje(string akcjaTermin, int termin)
        {
            int i = 0;
            i = baza.PolDajInt("select count(*) from KPTerminy where AkcjaTermin=@0 AND Termin=@1", akcjaTermin, DbType.AnsiString, akcjaTermin.Length, termin, DbType.Int16, 2);
            // True for any count above zero.
            return (i > 0);
        } // CzyIstnieje


        #endregion

        #region DB METODY POZOSTALE 


        public bool Modyfikuj()
        {
            // The WHERE uses the same key values as the SET, so the key columns are rewritten with
            // their own values. Only KodTerminu, Oper and DataCzas can change, and a record cannot
            // be moved to another key this way.
            baza.PolBezW("update KPTerminy set AkcjaTermin=@0, Termin=@1, KodTerminu=@2, Oper=@3, DataCzas=@4 where AkcjaTermin=@5 and Termin=@6", akcjaTermin, DbType.AnsiString, akcjaTermin.Length, termin, DbType.Int16, 2, kodTerminu, DbType.AnsiString, kodTerminu.Length, oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 4, akcjaTermin, DbType.AnsiString, akcjaTermin.Length, termin, DbType.Int16, 2);
            return true;
        } // Modyfikuj
        public bool Usun()
        {
            // Returns true whether or not a row matched, because the affected count is not read.
            baza.PolBezW("delete from KPTerminy where AkcjaTermin=@0 and Termin=@1 ", akcjaTermin, DbType.AnsiString, akcjaTermin.Length, termin, DbType.Int16, 2);
            return true;
        } // Usun 

        #endregion

        #region STATYCZNE OBIEKTOWE DO TABELI  --- DataRow2KPTerminy , SzukajPozWDT, SzukajPozWDTPoKolumnie
        // ==============================================================================
        // STATYCZNE OBIEKTOWE:
        //
        // DataRow2KPTerminy - działa na DataRow-źródłowej tabeli KPTerminy

        public static KPTerminy DataRow2KPTerminy(DataRow dr)
        {
            // Each field is read in its own try, so a missing column or an unparsable value keeps
            // that field's initial value. For example, a DBNull DataCzas gives an empty string,
            // DateTime.Parse throws, and the initial date stays.
            try
            {
                KPTerminy kpsl = new KPTerminy();
                try { kpsl.akcjaTermin = dr["AkcjaTermin"].ToString(); }
                catch { }
                try { kpsl.termin = int.Parse(dr["Termin"].ToString()); }
                catch { }
                try { kpsl.kodTerminu = dr["KodTerminu"].ToString(); }
                catch { }
                try { kpsl.oper = dr["Oper"].ToString(); }
                catch { }
                try { kpsl.dataCzas = DateTime.Parse(dr["DataCzas"].ToString()); }
                catch { }
               
                return kpsl;
            }
            catch { return null; }
        } // DataRow2kpTerminy
        
        public static int SzukajPozWDT(KPTerminy x, DataTable dt)
        {
            if (x != null)
            {
                int i = 0;
                // szukaj instancji dt == x
                while (i < dt.Rows.Count && (dt.Rows[i]["AkcjaTermin"].ToString() != x.akcjaTermin.ToString() || dt.Rows[i]["Termin"].ToString() != x.termin.ToString()))
                {
                    i++;
                }
                // -1 when no row matches, and also when x is null.
                return i == dt.Rows.Count ? -1 : i; // odpowiednik foreach ..
            }
            else return -1;
        } // SzukajPozWDT

        public static KPTerminy SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
                int i = 0;
                // Matches on the string form of any named column. An unknown column name throws
                // inside the try and yields null, the same as no match.
                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                {
                    i++;
                }
                if (i == dt.Rows.Count)
                    return null;
                return DataRow2KPTerminy(dt.Rows[i]);
            }
            catch { return null; }
        } // SzukajPozWDTPoKolumnie
        #endregion

        #region IKLASADZIEDZINOWA
        // IKLASADZIEDZINOWA 1/3
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            return null;
        }

        // IKLASADZIEDZINOWA 2/3
        public bool I_SprawdzPoprawnosc(string klucz)
        {
            return false;
        }

        // IKLASADZIEDZINOWA 3/3
        public string I_PobierzOpis(string klucz)
        {
            return "";
        }

        // metoda generyczna DajKlucz
        public string I_DajKlucz()
        {
            return "";
        }
        #endregion

        public string AkcjaTerminIndex
        {
            // For example, 'AB' and 12 give 'AB', eight spaces and '12'. Unlike the dataset's
            // index expression, PadRight does not cut actions longer than ten characters.
            get { return akcjaTermin.PadRight(10) + termin.ToString(); }
        }

        public bool Dopisz()
        {

            // The insert sets Termin to MAX(Termin)+1 over rows of the same action, or 1 when
            // there are none. For example, existing terms 1, 2 and 5 give 6. DataCzas is set from
            // the server's GETDATE() rather than this object's dataCzas. The trailing select
            // returns the new maximum for that action, which overwrites this.termin. The action is
            // passed three times, as @0, @3 and @4.
            termin = baza.PolDajInt( "insert into KPTerminy(AkcjaTermin, Termin, KodTerminu, Oper, DataCzas) select @0, ISNULL(MAX(Termin), 0)+1 as expr1, @1, @2, GETDATE() as expr2 from KPTerminy where (AkcjaTermin=@3) select max(Termin) from KPTerminy where (AkcjaTermin=@4)",akcjaTermin, DbType.AnsiString,akcjaTermin.Length,kodTerminu, DbType.AnsiString,kodTerminu.Length,oper, DbType.AnsiString,oper.Length,akcjaTermin, DbType.AnsiString,akcjaTermin.Length,akcjaTermin, DbType.AnsiString,akcjaTermin.Length );
            return true;
        }

        public static void DajWszystkoDlaAkcji(string akcja, DataSet ds)
        {
            string cmdText="SELECT    AkcjaTermin, Termin, KodTerminu, Oper, DataCzas\r\nFROM    KPTerminy\r\nWHERE   AkcjaTermin = @0";
            // Fills the KPTerminy table of ds with the rows for one action only. Unlike
            // DajWszystko, it sets no primary key.
            baza.PolDajDS_DA(cmdText, "KPTerminy", ds, akcja, DbType.AnsiString, akcja.Length);
        }
    }   
}
