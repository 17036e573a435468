using System;
using Infra.Bazy;

namespace Infra.XInfra {

    [Formy.InitDb]
    [Formy.InitUpr]
    public class XStruSymbSlow: Standardy.IKlasaDziedzinowa {

        #region element StaticInit :: inicjalizacja zmiennych statycznych wymaganych przez SetUprawnienia i SetBaza
        private static DostepBd baza;
        private static Bezpieczenstwo.Uprawnienia upr;
        #endregion element StaticInit :: inicjalizacja zmiennych statycznych wymaganych przez SetUprawnienia i SetBaza

        #region element SetBaza :: metoda wywolywana przez ustawienie bazy danych
        public static void SetBaza(DostepBd baza1){
            baza = baza1;
        }
        #endregion element SetBaza :: metoda wywolywana przez ustawienie bazy danych

        #region element SetUprawnienia :: przypisanie ścieżki z uprawniami
        public static void SetUprawnienia(Bezpieczenstwo.Uprawnienia upr1){
            upr = upr1;
        }
        #endregion element SetUprawnienia :: przypisanie ścieżki z uprawniami

        #region element DataAsignment :: przypisanie zmiennych globalnych
        public Nullable<int> okresO = null;
        public string symbol = null;
        public string Name = null;
        public string opis = null;
        public string oper = null;
        public Nullable<System.DateTime> dataCzas = null;
        #endregion element DataAsignment :: przypisanie zmiennych globalnych

        #region element Constructor :: konstruktor
        public XStruSymbSlow(Nullable<int> okresO, string symbol, string nazwa, string opis,
                                                          string oper, Nullable<System.DateTime> dataCzas){
            this.okresO = okresO;            this.symbol = symbol;            this.Name = nazwa;            this.opis = opis;            this.oper = oper;
            this.dataCzas = dataCzas;
        }
        public XStruSymbSlow(){}
        #endregion element Constructor :: konstruktor

        #region element LoadAll :: metoda pobierająca wiele obiektów
        public static System.Data.DataSet LoadAll(System.Data.DataSet ds) {
            baza.PolDajDS_DA(@"select okresO, symbol, nazwa, opis, oper, dataCzas from XStruSymbSlow"
                , "XStruSymbSlow", ds);
            ds.Tables["XStruSymbSlow"].PrimaryKey = new System.Data.DataColumn[]{ 
                ds.Tables["XStruSymbSlow"].Columns["OkresO"]
               ,ds.Tables["XStruSymbSlow"].Columns["Symbol"]
            };
            return ds;
        }
        #endregion element LoadAll :: metoda pobierająca wiele obiektów

        #region element Find :: metoda pobierająca obiekt
        public static XStruSymbSlow Find(Nullable<int> okresO, string symbol){
                        DostepBd baza1 = baza;
            string komenda = @"select okresO, symbol, nazwa, opis, oper, dataCzas
                            from XStruSymbSlow where OkresO=@0 AND Symbol=@1";
                        object[] pk = new object[]{
                            okresO==null?(object)System.DBNull.Value:okresO
                            , System.Data.DbType.Int16, okresO==null?1:2
                            ,symbol!=null?symbol:(object)System.DBNull.Value,             
                	       	System.Data.DbType.AnsiString, symbol==null?1:symbol.Length
            };
                        System.Data.DataTable dt = baza1.PolDajDT_DA(komenda, pk);
            XStruSymbSlow x = null;
            if( dt.Rows.Count > 0 )
                x = DataRow2XStruSymbSlow(dt.Rows[0]);
			return x;
        }
        #endregion element Find :: metoda pobierająca obiekt

        #region element CzyIstnieje :: czy istnieje
        public static bool CzyIstnieje(Nullable<int> okresO, string symbol){
            int istnieje = 0;
                        DostepBd baza1 = baza;
            string komenda = @"select count(*) from XStruSymbSlow where OkresO=@0 AND Symbol=@1";
                        object[] pk = new object[]{
                            okresO==null?(object)System.DBNull.Value:okresO
                            , System.Data.DbType.Int16, okresO==null?1:2
                            ,symbol!=null?symbol:(object)System.DBNull.Value,             
                	       	System.Data.DbType.AnsiString, symbol==null?1:symbol.Length
            };
                        istnieje = baza1.PolDajInt(komenda, pk);
            return istnieje > 0;
        }
        #endregion element CzyIstnieje :: czy istnieje

        #region element Dopisz :: dopisz
        public bool Dopisz(){
                        DostepBd baza1 = baza;
            string komenda = @"insert into XStruSymbSlow(OkresO, Symbol, Nazwa, Opis, Oper, DataCzas) values (@0, @1, @2, @3, @4, GetDate())";
                        object[] pk = new object[]{
                            okresO==null?(object)System.DBNull.Value:okresO
                            , System.Data.DbType.Int16, okresO==null?1:2
                            ,symbol!=null?symbol:(object)System.DBNull.Value,             
                	       	System.Data.DbType.AnsiString, symbol==null?1:symbol.Length
                            ,Name!=null?Name:(object)System.DBNull.Value,             
                	       	System.Data.DbType.AnsiString, Name==null?1:Name.Length
                            ,opis!=null?opis:(object)System.DBNull.Value,             
                	       	System.Data.DbType.AnsiString, opis==null?1:opis.Length
                            , upr.Login                            , System.Data.DbType.AnsiString, upr.Login.Length
                                            };
                        baza1.PolBezW(komenda, pk);
            return true;
        }
        #endregion element Dopisz :: dopisz

        #region element Update :: modyfikuj
        public bool Update(){
                        DostepBd baza1 = baza;
            string komenda = @"update XStruSymbSlow set OkresO=@0, Symbol=@1, Nazwa=@2, Opis=@3, Oper=@4, DataCzas=GetDate() where OkresO=@5 and Symbol=@6";
                        object[] pk = new object[]{
                            okresO==null?(object)System.DBNull.Value:okresO
                            , System.Data.DbType.Int16, okresO==null?1:2
                            ,symbol!=null?symbol:(object)System.DBNull.Value,             
                	       	System.Data.DbType.AnsiString, symbol==null?1:symbol.Length
                            ,Name!=null?Name:(object)System.DBNull.Value,             
                	       	System.Data.DbType.AnsiString, Name==null?1:Name.Length
                            ,opis!=null?opis:(object)System.DBNull.Value,             
                	       	System.Data.DbType.AnsiString, opis==null?1:opis.Length
                            , upr.Login                            , System.Data.DbType.AnsiString, upr.Login.Length
                            , okresO==null?(object)System.DBNull.Value:okresO
                            , System.Data.DbType.Int16, okresO==null?1:2
                            ,symbol!=null?symbol:(object)System.DBNull.Value,             
                	       	System.Data.DbType.AnsiString, symbol==null?1:symbol.Length
                                            };
                        baza1.PolBezW(komenda, pk);
            return true;
        }
        #endregion element Update :: modyfikuj

        #region element Usun :: usun
        public bool Usun(){
            baza.OtworzPolaczenie();
            bool tzatw = baza.OtworzTransakcje();
                        oper = upr.Login;
                        dataCzas = System.DateTime.Now;
            try{
                this.Update();
                                DostepBd baza1 = baza;
                string komenda = @"delete from XStruSymbSlow where OkresO=@0 and Symbol=@1 ";
                                object[] pk = new object[]{
                                    okresO==null?(object)System.DBNull.Value:okresO
                                    , System.Data.DbType.Int16, okresO==null?1:2
                                    ,symbol!=null?symbol:(object)System.DBNull.Value,             
                	               	System.Data.DbType.AnsiString, symbol==null?1:symbol.Length
                };
                                baza1.PolBezW(komenda, pk);
                if (tzatw) {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }catch(System.Exception e){
                if (tzatw) {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw e;
            }
            return true;
        }
        #endregion element Usun :: usun

        #region element DataRow2XStruSymbSlow :: data row to obiekt
        public static XStruSymbSlow DataRow2XStruSymbSlow(System.Data.DataRow dr) {
            try {
                XStruSymbSlow x = new XStruSymbSlow();
                                                try{x.okresO = System.Int32.Parse(dr["OkresO"].ToString());} catch{}
                                                try{x.symbol = dr["Symbol"].ToString();} catch{}
                                                try{x.Name = dr["Nazwa"].ToString();} catch{}
                                                try{x.opis = dr["Opis"].ToString();} catch{}
                                                try{x.oper = dr["Oper"].ToString();} catch{}
                                                try{x.dataCzas = System.DateTime.Parse(dr["DataCzas"].ToString());} catch{}
                                                return x;
            } catch {
                return null;
            }
        }
        #endregion element DataRow2XStruSymbSlow :: data row to obiekt

        #region element FindPositionInTable :: szukaj pozycji w tabeli
         public static int FindPositionInTable(XStruSymbSlow x, System.Data.DataTable dt) {            
            if( x != null ) {
                int poz = 0;
                while( poz < dt.Rows.Count &&
                       (dt.Rows[poz]["OkresO"].ToString() != x.okresO.ToString() || dt.Rows[poz]["Symbol"].ToString() != x.symbol.ToString())
                     )
                    poz++;
                return ( poz == dt.Rows.Count ) ? -1 : poz; 
            }
            else return -1;
        }
        #endregion element FindPositionInTable :: szukaj pozycji w tabeli

        #region element FindByColumn :: szukaj pozycji w DT po kol
        // Szuka pozycji w tabeli XStruSymbSlow, które mają daną wartość w danej kolumnie
        // zwraca obiekt wybranej pozycji, null jeżeli nie znalazło
        public static XStruSymbSlow FindByColumn(string nazwaKolumny, string wartKolumny, 
                    System.Data.DataTable dt) {
            if( dt != null && !dt.Columns.Contains(nazwaKolumny) )
                throw new System.ArgumentException("Brak kolumny " + nazwaKolumny + " w tabeli XStruSymbSlow", "nazwaKolumny");
            try {
                int poz = 0;
                while( poz < dt.Rows.Count &&
                       (dt.Rows[poz][nazwaKolumny].ToString() != wartKolumny)
                     )
                    poz++;
                if( poz == dt.Rows.Count )
                    return null;
                return DataRow2XStruSymbSlow(dt.Rows[poz]);
            } catch{
                return null;
            }
        }
        #endregion element FindByColumn :: szukaj pozycji w DT po kol

        #region element IKlasaDziedzinowa_Members

        public Standardy.IKlasaDziedzinowa I_PobierzObiekt(string klucz) {
            return null;
        }

        public bool I_SprawdzPoprawnosc(string klucz) {
            return false;
        }

        public string I_PobierzOpis(string klucz) {
            return "";
        }

        public string GetKey() {
            return "";
        }

        string Standardy.IKlasaDziedzinowa.I_DajKlucz() {
            return GetKey();
        }

        #endregion

        #region element CzyIstniejeFragmentXStruSymbSlow :: czy już istnieje taki fragment
        public static bool CzyIstniejeFragmentXStruSymbSlow(string symbol,
                     int okresO, int odZnaku) {
            string fragm = symbol+"%";
            fragm = fragm.PadLeft(fragm.Length+(odZnaku-1), '_');
            int istnieje = 0;
                        DostepBd baza1 = baza;
            string komenda = @"select count(*) from XStruSymbSlow where OkresO=@0 AND Symbol LIKE @1";
                        object[] pk = new object[]{
                            okresO, System.Data.DbType.Int16, 2
                            ,fragm!=null?fragm:(object)System.DBNull.Value,             
                	       	System.Data.DbType.AnsiString, fragm==null?1:fragm.Length
            };
                        istnieje = baza1.PolDajInt(komenda, pk);
            return istnieje > 0;
        }
        #endregion// CzyIstniejeFragmentXStruSymbSlow :: czy już istnieje taki fragment
    }
}
