using System;
using System.Data;
using System.Text;
using C1.Win.C1FlexGrid;
using Infra.Formy;
using Infra.Narzedzia;
using Infra.Standardy;

namespace Infra.XInfra
{
    /// <summary>
    /// Source code of persistence class for table XStanKosz
    /// </summary>
    [InitDb, InitUpr]
    public class XStanKosz : IKlasaDziedzinowa, IDajWszystko, INazwaPelna, INazwaSkr
    {
        /// <summary>Nazwa tabeli (kopiowanie okresów).</summary>
        public const string NazwaTabeli = "XStanKosz";
        /// <summary>
        /// Reference to an electronic database
        /// </summary>
        static Bazy.DostepBd baza;

        static Bezpieczenstwo.Uprawnienia upr;

        /// <summary>
        /// Sets the database access object
        /// </summary>
        /// <param name="baza1">The database access object</param>
        public static void SetBaza(Bazy.DostepBd baza1)
        {
            baza = baza1;
        }
        
        /// <summary>
        /// Initializes the fields of the class with permissions and the authentication 
        /// </summary>
        /// <param name="upr1">The object with permissions and the authentication </param>
        public static void SetUprawnienia(Bezpieczenstwo.Uprawnienia upr1)
        {
            upr = upr1;
        }

        public int? okresO = null;
        public string sySlow = null;
        public string syZak = null;
        public string syStan = null;
        public string naStan = null;
        public string lokalizacja = null;
        public bool? zlecenie = null;
        public string opis = null;
        public bool? aktywna = null;
        public string status = null;
        public string oper = null;
        public DateTime? dataCzas = null;
        
        /// <summary>
        /// Constructor creates new object and sets values of attributes
        /// </summary>
        /// <param name="okresO">initial value of attribute okresO, may be null</param>
        /// <param name="sySlow">initial value of attribute sySlow, may be null</param>
        /// <param name="syZak">initial value of attribute syZak, may be null</param>
        /// <param name="syStan">initial value of attribute syStan, may be null</param>
        /// <param name="naStan">initial value of attribute naStan, may be null</param>
        /// <param name="lokalizacja">initial value of attribute lokalizacja, may be null</param>
        /// <param name="zlecenie">initial value of attribute zlecenie, may be null</param>
        /// <param name="opis">initial value of attribute opis, may be null</param>
        /// <param name="aktywna">initial value of attribute aktywna, may be null</param>
        /// <param name="status">initial value of attribute status, may be null</param>
        /// <param name="oper">initial value of attribute oper, may be null</param>
        /// <param name="dataCzas">initial value of attribute dataCzas, may be null</param>
        public XStanKosz(int? okresO, string sySlow, string syZak, string syStan, string naStan, string lokalizacja,
                         bool? zlecenie, string opis, bool? aktywna, string status, string oper, DateTime? dataCzas)
        {
            this.okresO = okresO;
            this.sySlow = sySlow;
            this.syZak = syZak;
            this.syStan = syStan;
            this.naStan = naStan;
            this.lokalizacja = lokalizacja;
            this.zlecenie = zlecenie;
            this.opis = opis;
            this.aktywna = aktywna;
            this.status = status;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        public XStanKosz()
        {
        }

        /// <summary>
        /// Static method, that calls the database and get all records from the table of class's database XStanKosz 
        /// </summary>
        /// <param name="ds">DataSet, where is added table with all fields of the transactions</param>
        /// <returns>DataSet with the table with all fields of the transactions </returns>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select okresO, sySlow, syZak, syStan, naStan, lokalizacja, zlecenie, opis, aktywna, status, oper, dataCzas from XStanKosz", "XStanKosz", ds);
                  // The key (OkresO, SyStan) lets callers use Rows.Find and keeps duplicate codes
                  // within one period out of the local table. The column names must match the
                  // selected columns, which DataTable looks up without regard to case.
                  ds.Tables["XStanKosz"].PrimaryKey = new DataColumn[]{ds.Tables["XStanKosz"].Columns["OkresO"],ds.Tables["XStanKosz"].Columns["SyStan"],};
            return ds;
        } 

        /// <summary>
        /// Static method, that calls the database and read from the class in the database an object with specified keys
        /// </summary>
        /// <param name="okresO">the value(s) "coverage period object ' </param>
        /// <param name="syStan">the value(s) "symbol account level' </param>
        /// <returns>Object, that was read from the database</returns>
        public static XStanKosz DajObiekt(int? okresO, string syStan)
        {
            // Each parameter is passed as a triple of value, DbType and size. A null value becomes
            // DBNull with size 1. Int16 uses size 2, and strings use their own length.
            DataTable dt =  baza.PolDajDT_DA("select okresO, sySlow, syZak, syStan, naStan, lokalizacja, zlecenie, opis, aktywna, status, oper, dataCzas from XStanKosz where OkresO=@0 AND SyStan=@1",
                                             (object)okresO ?? DBNull.Value,DbType.Int16,okresO==null?1:2,(object)syStan ?? DBNull.Value,DbType.AnsiString,(syStan==null)?1:syStan.Length);
            XStanKosz xstan=null;
            if (dt.Rows.Count > 0)
                xstan=DataRow2XStanKosz(dt.Rows[0]);
            return xstan;
        }

        /// <summary>
        /// Static method asks the database whether the class is an object with the specified keys
        /// </summary>
        /// <param name="okresO">the value(s) "coverage period object ' </param>
        /// <param name="syStan">the value(s) "symbol account level' </param>
        /// <returns>True - if the object exists, false - if the object does not exist</returns>
        public static bool CzyIstnieje(int? okresO, string syStan)
        {
            int ile = 0;
            ile = baza.PolDajInt("select count(*) from XStanKosz where OkresO=@0 AND SyStan=@1", 
                                 (object)okresO ?? DBNull.Value, DbType.Int16,okresO==null?1:2,(object)syStan ?? DBNull.Value,DbType.AnsiString,(syStan==null)?1:syStan.Length);
            return (ile > 0);
        }
    
        /// <summary>
        /// Method inserting the object of this class into the database
        /// </summary>
        public bool Dopisz()
        {
            // DataCzas is always set from the server clock and Oper from the logged-in user. The
            // oper and dataCzas fields of this object are ignored on insert.
            baza.PolBezW("insert into XStanKosz(OkresO, SySlow, SyZak, SyStan, NaStan, Lokalizacja, Zlecenie, Opis, Aktywna, Status, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, GetDate())", 
                         (object)okresO ?? DBNull.Value, DbType.Int16,okresO==null?1:2,(object)sySlow ?? DBNull.Value,DbType.AnsiString,(sySlow==null)?1:sySlow.Length,(object)syZak ?? DBNull.Value,DbType.AnsiString,(syZak==null)?1:syZak.Length,(object)syStan ?? DBNull.Value,DbType.AnsiString,(syStan==null)?1:syStan.Length,(object)naStan ?? DBNull.Value,DbType.AnsiString,(naStan==null)?1:naStan.Length,(object)lokalizacja ?? DBNull.Value,DbType.AnsiString,(lokalizacja==null)?1:lokalizacja.Length,(object)zlecenie ?? DBNull.Value,DbType.Boolean,zlecenie==null?1:1,(object)opis ?? DBNull.Value,DbType.AnsiString,(opis==null)?1:opis.Length,(object)aktywna ?? DBNull.Value,DbType.Boolean,aktywna==null?1:1,(object)status ?? DBNull.Value,DbType.AnsiString,(status==null)?1:status.Length,upr.Login,DbType.AnsiString,upr.Login.Length);
            return true;
        }

        /// <summary>
        /// Method deleting the object of this class from the database
        /// </summary>
        public bool Usun()
        {
            baza.OtworzPolaczenie();
            // Only the caller that actually opened the transaction commits or rolls it back. When
            // an outer transaction is already running, this method leaves the outcome to it.
            bool czyTransakcja = baza.OtworzTransakcje();
            oper=upr.Login;
            dataCzas=DateTime.Now;
            
            try
            {
                // The row is updated before it is deleted so that the last operator and time are
                // written, and the matching analytic description is refreshed inside the same
                // transaction. The connection is already open here, so Modyfikuj joins this
                // transaction instead of committing on its own. If the delete fails, the update is
                // rolled back too.
                Modyfikuj();
                baza.PolBezW("delete from XStanKosz where OkresO=@0 and SyStan=@1 ", (object)okresO ?? DBNull.Value, DbType.Int16,okresO==null?1:2,(object)syStan ?? DBNull.Value,DbType.AnsiString,(syStan==null)?1:syStan.Length);
                if (czyTransakcja)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }

            catch(Exception blad)
            {
               if (czyTransakcja)
               {
                 baza.ZamknijTransakcje(false);
                 baza.ZamknijPolaczenie();
               }
                throw blad;
            }
            return true;
        }
      
        /// <summary>                       
        /// Converts a row from the database to the object of this class
        /// </summary>
        /// <param name="dr">DataRow with the fields of this class</param>
        /// <returns>The object of this class</returns>
        public static XStanKosz DataRow2XStanKosz(DataRow dr)
        {
            try
            {
                XStanKosz xstan = new XStanKosz();
                // Each field is read in its own try block, so one unreadable column does not stop
                // the rest. A DBNull column turns into an empty string, which Int32.Parse,
                // Boolean.Parse and DateTime.Parse reject, so the field stays null.
                try {xstan.okresO =  Int32.Parse (dr["OkresO"].ToString());}
                catch{}
                try {xstan.sySlow =  dr["SySlow"].ToString();}
                catch{}
                try {xstan.syZak =  dr["SyZak"].ToString();}
                catch{}
                try {xstan.syStan =  dr["SyStan"].ToString();}
                catch{}
                try {xstan.naStan =  dr["NaStan"].ToString();}
                catch{}
                try {xstan.lokalizacja =  dr["Lokalizacja"].ToString();}
                catch{}
                // Boolean.Parse accepts "True" or "False" in any case, which is how a bit column
                // prints through ToString.
                try {xstan.zlecenie =  Boolean.Parse (dr["Zlecenie"].ToString());}
                catch{}
                try {xstan.opis =  dr["Opis"].ToString();}
                catch{}
                try {xstan.aktywna =  Boolean.Parse (dr["Aktywna"].ToString());}
                catch{}
                try {xstan.status =  dr["Status"].ToString();}
                catch{}
                try {xstan.oper =  dr["Oper"].ToString();}
                catch{}
                try {xstan.dataCzas =  DateTime.Parse (dr["DataCzas"].ToString());}
                catch{}
                return xstan;
            }
            catch
            {
                // This outer catch returns null only if creating the object itself fails. The
                // individual column errors have already been handled above.
                return null;
            }
        }

        /// <summary>
        /// Finds the row of the table that corresponds to the given object
        /// </summary>
        /// <param name="x">object of the class whose row is searched for</param>
        /// <param name="dt">table in which it is to search for objects</param>
        /// <returns>Index of the row holding the object, or -1 if not found</returns>       
        public static int SzukajPozWDT(XStanKosz x,DataTable dt)
        {
            if(x != null)
            {
                int i=0;
                // Values are compared as text through ToString. A null okresO on the object
                // matches only an empty cell, and the row's syStan must not be null.
                while (i<dt.Rows.Count && (dt.Rows[i]["OkresO"].ToString() != x.okresO.ToString() || dt.Rows[i]["SyStan"].ToString() != x.syStan.ToString()))
                {
                    i++;
                }
                // The loop stops at the first match. The loop index equals the row count only when
                // nothing matched.
                return (i==dt.Rows.Count)?-1:i;
            }
            return -1;
        }
          
        /// <summary>
        /// Finds the object in the table by the given column name and value
        /// </summary>
        /// <param name="nazwaKolumny">column containing the value</param>
        /// <param name="wartKolumny">the value searched for in the column</param>
        /// <param name="dt">table with the data</param>
        /// <returns>Object of this class or null - if nothing is found</returns>
        public static XStanKosz SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
                int i=0;
                // The value is compared as text. A column name not in the table throws, which the
                // catch turns into null.
                while ((i < dt.Rows.Count) && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                {
                    i++;
                }
                if(i == dt.Rows.Count)
                    return null;
                return DataRow2XStanKosz( dt.Rows[i]);
            }
            catch{}
            return null;
        }

        /// <summary>
        /// Method updating the object of this class in the database
        /// </summary>
        public bool Modyfikuj()
        {
            bool czyTransakcja = false;

            try
            {
                // Modyfikuj owns a transaction only when it finds the connection closed. When
                // called from Usun or from another open unit of work, it neither commits nor
                // closes. The caller's transaction then covers both the update and the analytic
                // refresh.
                if(baza.CzyOtwarta()==false)
                {
                    baza.OtworzPolaczenie();
                    baza.OtworzTransakcje();
                    czyTransakcja = true;
                }
                                
                // The WHERE clause uses the same okresO and syStan values that are being set, so
                // this update can never move a record to another key. To change the period or
                // code, delete the record and insert it again.
                baza.PolBezW("update XStanKosz set OkresO=@0, SySlow=@1, SyZak=@2, SyStan=@3, NaStan=@4, Lokalizacja=@5, Zlecenie=@6, Opis=@7, Aktywna=@8, Status=@9, Oper=@10, DataCzas=GetDate() where OkresO=@11 and SyStan=@12",(object)okresO ?? DBNull.Value,DbType.Int16,okresO==null?1:2,(object)sySlow ?? DBNull.Value,DbType.AnsiString,(sySlow==null)?1:sySlow.Length,(object)syZak ?? DBNull.Value,DbType.AnsiString,(syZak==null)?1:syZak.Length,(object)syStan ?? DBNull.Value,DbType.AnsiString,(syStan==null)?1:syStan.Length,(object)naStan ?? DBNull.Value,DbType.AnsiString,(naStan==null)?1:naStan.Length,(object)lokalizacja ?? DBNull.Value,DbType.AnsiString,(lokalizacja==null)?1:lokalizacja.Length,(object)zlecenie ?? DBNull.Value,DbType.Boolean,zlecenie==null?1:1,(object)opis ?? DBNull.Value,DbType.AnsiString,(opis==null)?1:opis.Length,(object)aktywna ?? DBNull.Value,DbType.Boolean,aktywna==null?1:1,(object)status ?? DBNull.Value,DbType.AnsiString,(status==null)?1:status.Length,upr.Login,DbType.AnsiString,upr.Login.Length,(object)okresO ?? DBNull.Value,DbType.Int16,okresO==null?1:2,(object)syStan ?? DBNull.Value,DbType.AnsiString,(syStan==null)?1:syStan.Length);
                
                //aktualizacja informacji o koszyku w NAnaliz*********************************
                //sprawdzenie czy jest w parametrach wybrana metoda aktualizacji
                Infra.XInfra.Refleksja.CntrlRefleksja cntrlRef = new Infra.XInfra.Refleksja.CntrlRefleksja(upr);
                // The switch is the "05AktTPK" parameter of the finance module, read for this
                // record's okresO, or for the current company period when okresO is null.
                Standardy.IParametr par = cntrlRef.DajParametr("NFK.dll","Infra.NFK.FKParGlob", "05AktTPK",okresO ?? CntrlXOkresy.okresFirmy.okresO);
                // The parameter value is compared to bool.TrueString, which is "True" with that
                // casing. Any other text, or a missing parameter, skips the analytic update.
                if (par != null && par.DajWartosc() == bool.TrueString)
                {
                  // The analytic entry is keyed by this record's period with this record's
                  // sySlow and syStan. The short and full names passed here are both naStan.
                  XTPKOpis.AktualizujNazweAnalityki(okresO ?? CntrlXOkresy.okresFirmy.okresO,sySlow,syStan,DajNazweSkr(),DajNazwePelna());
                }
                //*****************************************************************************

                if (czyTransakcja)
                {
                    upr.DajDostepBd().ZamknijTransakcje(true);
                    upr.DajDostepBd().ZamknijPolaczenie();
                }
            }
            catch (Exception blad)
            {
                if (czyTransakcja)
                {
                    upr.DajDostepBd().ZamknijTransakcje(false);
                    upr.DajDostepBd().ZamknijPolaczenie();
                }
                throw blad;
            }
            return true;
        }
      

        //*****************************************************Metody dodane

        /// <summary>
        /// Method gets the next number for object of this class 
        /// </summary>
        /// <returns>The next number for object of this class </returns>
        public static int DajNumerKolejny(int okresO)
        {
            int ile = 0;
            try{
                // If the period has no rows, or the maximum code is not a whole number, Parse
                // throws. The exception is swallowed, and the result counts from 0, so 1 is
                // returned.
                ile = Int32.Parse (baza.PolDajStr("Select top 1 SyStan from XStanKosz where okresO=@0 order by len(SyStan) desc, SyStan desc", okresO, DbType.Int16,2));
            }
            catch{}
            return ile+1;
        }

        /// <summary>
        /// Method to retrieve data from the database for objects of classes for the specified period, 
        /// and entters them into the specified DataSet
        /// </summary>
        /// <param name="ds">DataSet where the data will be transferred</param>
        /// <param name="okresO">okresO (object coverage period)</param>
        /// <returns>DataSet with table with the data for the specified period </returns>
        public static DataSet DajWszystkoDlaOkresu(DataSet ds, int okresO)
        {
            baza.PolDajDS_DA("select okresO, sySlow, syZak, syStan, naStan, lokalizacja, zlecenie, opis, aktywna, status, oper, dataCzas from XStanKosz where okresO=@0", "XStanKosz", ds, okresO, DbType.Int16,2);
                  ds.Tables["XStanKosz"].PrimaryKey = new DataColumn[]{ds.Tables["XStanKosz"].Columns["OkresO"],ds.Tables["XStanKosz"].Columns["SyStan"],};
            return ds;
        }

        /// <summary>
        /// Method to retrieve data from the database for objects of classes for the specified period and the specified account office, 
        /// and entters them into the specified DataSet
        /// </summary>
        /// <param name="ds">DataSet where the data will be transferred</param>
        /// <param name="okresO">okresO (object coverage period)</param>
        /// <param name="syZak">syZak (symbol of account office)</param>
        /// <returns>DataSet with table with the data for the specified period and given account office</returns>
        public static DataSet DajWszystkoDlaOkresuZakladu(DataSet ds, int okresO, string syZak)
        {
            baza.PolDajDS_DA("select okresO, sySlow, syZak, syStan, naStan, lokalizacja, zlecenie, opis, aktywna, status, oper, dataCzas from XStanKosz where okresO=@0 AND syZak=@1", 
                "XStanKosz", ds, okresO, DbType.Int16,2,syZak, DbType.AnsiString, syZak.Length);
                  ds.Tables["XStanKosz"].PrimaryKey = new DataColumn[]{ds.Tables["XStanKosz"].Columns["OkresO"],ds.Tables["XStanKosz"].Columns["SyStan"],};
            return ds;
        }

        /// <summary>
        /// Check fragment in table XStanKosz for this SyStan and OkresO
        /// For instance : syStan=15,200,310 check _15%, _200%, _310%
        /// </summary>
        /// <param name="syStan">fragment of SyStan to check</param>
        /// <param name="okresO">period</param>
        /// <param name="odZnaku">First charakter in StyStan fragment to check</param>
        /// <returns>True if such a fragment exists</returns>
        public static bool CzyIstniejeFragmentXStanKosz(string syStan, int okresO, int odZnaku)
        {
            // The SQL wildcard "%" matches any tail. Each leading "_" matches exactly one
            // character. odZnaku is the 1-based position where the fragment must start.
            string likeSyStan=syStan+"%";
            // The pad width is the length plus (odZnaku - 1). With syStan "200" and odZnaku 2,
            // "200%" becomes "_200%". With odZnaku 1, nothing is added. A negative width makes
            // PadLeft throw.
            likeSyStan=likeSyStan.PadLeft(likeSyStan.Length+(odZnaku-1), '_');
            int ile = 0;
            ile = baza.PolDajInt("select count(*) from XStanKosz where OkresO=@0 AND SyStan LIKE @1", okresO, DbType.Int16, 2, likeSyStan, DbType.AnsiString, (likeSyStan == null) ? 1 : likeSyStan.Length);
            return (ile > 0);
        }

        /// <summary>
        /// Sprawdzenie czy jakiekolwiek rekordy istnieja dla okresO
        /// </summary>
        /// <param name="okresO">okres</param>
        /// <returns>True, jesli istnieja rekordy</returns>
        public static bool CzyIstniejaWpisyDlaOkresO(int okresO)
        {
            int ile = 0;
            ile = baza.PolDajInt("select count(*) from XStanKosz where OkresO=@0", okresO, DbType.Int16, 2);
            return (ile > 0);
        }

        /// <summary>
        /// Kopiowanie koszykow z okresu poprzedniego do nowego
        /// </summary>
        /// <param name="upr">uprawnienia uzytkownika</param>
        /// <param name="okres">nowy okres</param>
        /// <param name="popOkres">poprzedni okres</param>
        /// <returns>Ilosc skopiowanych wierszy</returns>
        public static int KopiujTabeleDoNowegoOkresu(Bezpieczenstwo.Uprawnienia upr, int okres, int popOkres)
        {
            StringBuilder sb = new StringBuilder();
            //Zapytanie insert into ... select ...
            sb.Append("INSERT INTO XStanKosz (OkresO, SySlow, SyZak, SyStan, NaStan, Lokalizacja, Zlecenie, Opis, Aktywna, Status, Oper, DataCzas)")
                .Append(" SELECT @0, t1.SySlow, t1.SyZak, t1.SyStan, t1.NaStan, t1.Lokalizacja, t1.Zlecenie, t1.Opis, t1.Aktywna, t1.Status, @1, GETDATE()")//OkresO, Oper
                .Append(" FROM XStanKosz t1 LEFT OUTER JOIN XStanKosz t2 ON t1.OkresO = @2 AND t2.OkresO = @0 AND t1.SyStan = t2.SyStan")

                .Append(" WHERE t1.OkresO = @2 AND t2.OkresO IS NULL")
                .Append(";SELECT @@ROWCOUNT");
            // The parameters are passed in order @0, @1, @2. @0 is used twice in the SQL, once for
            // the new OkresO and once in the join. The trailing SELECT @@ROWCOUNT makes the result
            // the number of rows inserted, which is 0 when everything already exists.
            int r = baza.PolDajInt(sb.ToString(), okres, DbType.Int16, 2, upr.Login, DbType.AnsiString, upr.Login.Length, popOkres, DbType.Int16, 2);
            return r;
        }


        /// <summary>
        /// Static method, that gets codes and names of all records of the given period from the table XStanKosz
        /// </summary>
        /// <param name="okresO">Okres dla którego analityka jest pobierana z bazy</param>
        /// <param name="ds">DataSet, where the table Elementy is added</param>
        /// <returns>DataSet with the table Elementy</returns>
        public static DataSet DajOpisyElementowDlaModelu(int okresO, string sySlow, DataSet ds)
        {
            // The columns are renamed to Kod and Nazwa, which is the shape the "Elementy" table is
            // expected to have. The sySlow argument does not filter the rows.
            baza.PolDajDS_DA("SELECT SyStan Kod, NaStan Nazwa FROM XStanKosz WHERE okresO = @0", "Elementy", ds, okresO, DbType.Int16, 2);
            return ds;
        }

        public static DataSet DajOpisElementuDlaModelu(int okresO, string sySlow, string kod, DataSet ds)
        {
            // kod must not be null, because its length is taken for the parameter size.
            baza.PolDajDS_DA("SELECT SyStan Kod, NaStan Nazwa FROM XStanKosz WHERE okresO = @0 AND SyStan = @1", "Elementy", ds, okresO, DbType.Int16, 2, kod, DbType.AnsiString, kod.Length);
            return ds;
        }


        public DataSet DajWszystkoOkresO(DataSet ds, string sySlow)
        {
            // The period comes from the current company setting and not from any argument. The
            // sySlow argument does not filter the rows.
            int okresO = CntrlXOkresy.okresFirmy.okresO;
            baza.PolDajDS_DA("select okresO, sySlow, syZak, syStan, naStan, lokalizacja, zlecenie, opis, aktywna, status, oper, dataCzas from XStanKosz where okresO=@0", "XStanKosz", ds, okresO, DbType.Int16,2);
                  ds.Tables["XStanKosz"].PrimaryKey = new DataColumn[]{ds.Tables["XStanKosz"].Columns["OkresO"],ds.Tables["XStanKosz"].Columns["SyStan"],};
            return ds;
        }

        public static DataSet DajWszystkoOkresO(int okresO, DataSet ds)
        {
            int okresOL = CntrlXOkresy.okresFirmy.okresO;
            // This overload sends the period as Int32 with size 4, while the other queries send
            // Int16.
            baza.PolDajDS_DA("select okresO, sySlow, syZak, syStan, naStan, lokalizacja, zlecenie, opis, aktywna, status, oper, dataCzas from XStanKosz where okresO=@0", "XStanKosz", ds, okresO, DbType.Int32, 4);
            ds.Tables["XStanKosz"].PrimaryKey = new DataColumn[] { ds.Tables["XStanKosz"].Columns["OkresO"], ds.Tables["XStanKosz"].Columns["SyStan"], };
            return ds;
        }


        public string DajNazwePelna()
        {
            return naStan;
        }

        public string DajNazweSkr()
        {
            return naStan;
        }

        int DajOkresklucza(string klucz)
        {
            // A composite key has the form "period\ncode", for example "12\nA01" gives period 12
            // and code "A01". The period part must parse as an integer.
            string[] klucze = klucz.Split('\n');
            return int.Parse(klucze[0]);
        }

        string DajKluczklucza(string klucz)
        {
            string[] klucze = klucz.Split('\n');
            return klucze[1];
        }

        #region IKlasaDziedzinowa Members

        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            // A key without a newline is taken as a bare code in the current company period.
            if (klucz.Contains("\n"))
            {
                return DajObiekt(DajOkresklucza(klucz), DajKluczklucza(klucz));
            }
            else
            {
                return DajObiekt(CntrlXOkresy.okresFirmy.okresO, klucz);
            }
        }

        public bool I_SprawdzPoprawnosc(string klucz)
        {
            if (klucz.Contains("\n"))
            {
                return CzyIstnieje(DajOkresklucza(klucz), DajKluczklucza(klucz));
            }
            else
            {
                return CzyIstnieje(CntrlXOkresy.okresFirmy.okresO, klucz);
            }
        }

        public string I_PobierzOpis(string klucz)
        {
            if (klucz.Contains("\n"))
            {
                // DajObiekt returns null when no record exists for the key.
                XStanKosz x = DajObiekt(DajOkresklucza(klucz), DajKluczklucza(klucz));
                return x == null ? null : x.naStan;
            }
            else
            {
                XStanKosz x = DajObiekt(CntrlXOkresy.okresFirmy.okresO, klucz);
                return x == null ? null : x.naStan;
            }
        }

        public string I_DajKlucz()
        {
            // The key returned here is only the code, without the period. Reading it back resolves
            // it against the current company period.
            return this.syStan;
        }
        #endregion
    }
}
