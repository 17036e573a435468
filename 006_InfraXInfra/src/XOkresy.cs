/*
 * Maps two SQL tables, XModuly and XOkresyModuly, to plain classes with public fields.
 * XOkresyModuly rows hold the state of one module in one accounting period. Each class keeps its
 * DostepBd in a static field, which must be set through SetBaza before any query runs; XModuly
 * also takes an Uprawnienia through SetUprawnienia. Reads come back as a DataSet or DataTable from
 * the Pol* calls, or as objects built from a DataRow; writes bind each value as a triple of value,
 * DbType and size. Period rows are keyed by SymbolModulu plus OkresO, and their write methods
 * stamp the operator from Uprawnienia.Login and the times from the server's GetDate.
 */
using System;
using System.Text;
using System.Data;
using Infra.Bazy;
using Infra.Standardy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using System.Windows.Forms;

#region Area: Moduly bazowe
namespace Infra.XInfra
{
    /// <summary>
    /// Standardowa klasa z trzema elementami:
    /// - metodami statycznymi zwalniającymi z konieczności tworzenia obiektu
    /// - właściwościami używanej tabeli
    /// - metodami obiektu umożliwiającymi utrwalanie zmian
    /// </summary>
    [InitDb]
    [InitUpr]
    public class XModuly : IKlasaDziedzinowa
    {
        /// <summary>
        /// Shared by every XModuly instance and static method; it is null until SetBaza runs, so a
        /// query issued before that fails with NullReferenceException.
        /// </summary>
        private static DostepBd baza;
        private static Uprawnienia upr;

        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        public static void SetUprawnienia(Uprawnienia upr1)
        {
            upr = upr1;
        }

        // pola z opisu
        public string symbolModulu = "";
        public int symbolModuluNum = 0;
        public int nrPrezentacji = 0;
        public string nazwa = "";
        public int wersjaNumer1 = 0;
        public int wersjaNumer2 = 0;
        public char wersjaZnak = '\0';
        /// <summary>
        /// Parsed with the current culture when the object is built; DataRow2XModuly keeps this
        /// default when DataAktual is missing or cannot be parsed.
        /// </summary>
        public DateTime dataAktual = Convert.ToDateTime("1-1-1753");
        #region Konstruktory
        public XModuly(string symbolModulu, int symbolModuluNum, int nrPrezentacji, string nazwa, int wersjaNumer1, int wersjaNumer2, char wersjaZnak, DateTime dataAktual)
        {
            this.symbolModulu = symbolModulu;
            this.symbolModuluNum = symbolModuluNum;
            this.nrPrezentacji = nrPrezentacji;
            this.nazwa = nazwa;
            this.wersjaNumer1 = wersjaNumer1;
            this.wersjaNumer2 = wersjaNumer2;
            this.wersjaZnak = wersjaZnak;
            this.dataAktual = dataAktual;
        }

        /// <summary>
        /// Leaves every field at its declared default; DataRow2XModuly uses it and then fills the
        /// fields one by one.
        /// </summary>
        public XModuly()
        {
        }
        #endregion

        public static DataSet DajWszystko(DataSet ds)
        {
            // Loads the rows into the XModuly table of the given DataSet, then keys that table by
            // module symbol so callers can use Rows.Find on it; the same DataSet is returned.
            baza.PolDajDS_DA("select symbolModulu, symbolModuluNum, nrPrezentacji, nazwa, wersjaNumer1, wersjaNumer2, wersjaZnak, dataAktual from XModuly", "XModuly", ds);
            ds.Tables["XModuly"].PrimaryKey = new DataColumn[] { ds.Tables["XModuly"].Columns["SymbolModulu"] };
            return ds;
        }

        public static XModuly DajObiekt(string symbolModulu)
        {
            // Parameters go in as value, DbType, size triples, with the size taken from the
            // string's length, so a null symbolModulu throws before the query runs.
            DataTable dt = baza.PolDajDT_DA("select symbolModulu, symbolModuluNum, nrPrezentacji, nazwa, wersjaNumer1, wersjaNumer2, wersjaZnak, dataAktual from XModuly where SymbolModulu=@0",
                symbolModulu, DbType.AnsiString, symbolModulu.Length);
            XModuly x = null;
            // No match gives null rather than an exception; if several rows match, only the first
            // is used.
            if (dt.Rows.Count > 0)
                x = DataRow2XModuly(dt.Rows[0]);
            return x;
        }
        #region Metody standardowe zalecane, zwykle implementowane
        /// <summary>
		/// Sprawdza, czy obiekt istnieje
		/// </summary>
		/// <param name="symbolModulu"></param>
		/// <returns></returns>
		public static bool CzyIstnieje(string symbolModulu)
        {
            int ile = 0;
            // Counts the rows instead of loading them; any count above zero means the symbol
            // exists.
            ile = baza.PolDajInt("select count(*) from XModuly where SymbolModulu=@0", symbolModulu, DbType.AnsiString, symbolModulu.Length);
            return ile > 0;
        }

        public bool Dopisz()
        {
            // Values bind by position to @0 through @7, and wersjaZnak goes in as a one-character
            // fixed string. The method always returns true; the result does not reflect how many
            // rows were written.
            baza.PolBezW("insert into XModuly(SymbolModulu, SymbolModuluNum, NrPrezentacji, Nazwa, WersjaNumer1, WersjaNumer2, WersjaZnak, DataAktual) values (@0, @1, @2, @3, @4, @5, @6, @7)",
                symbolModulu, DbType.AnsiString, symbolModulu.Length,
                symbolModuluNum, DbType.Int32, 4,
                nrPrezentacji, DbType.Int32, 4,
                nazwa, DbType.AnsiString, nazwa.Length,
                wersjaNumer1, DbType.Int32, 4,
                wersjaNumer2, DbType.Int32, 4,
                wersjaZnak, DbType.StringFixedLength, 1,
                dataAktual, DbType.DateTime, 4);
            return true;
        }

        public bool Modyfikuj()
        {
            // The WHERE clause uses the same symbolModulu as the SET, so this method cannot rename
            // the key; changing symbolModulu on the object targets a different row, which may
            // match nothing.
            baza.PolBezW("update XModuly set SymbolModulu=@0, SymbolModuluNum=@1, NrPrezentacji=@2, Nazwa=@3, WersjaNumer1=@4, WersjaNumer2=@5, WersjaZnak=@6, DataAktual=@7 where SymbolModulu=@8",
                symbolModulu, DbType.AnsiString, symbolModulu.Length,
                symbolModuluNum, DbType.Int32, 4,
                nrPrezentacji, DbType.Int32, 4,
                nazwa, DbType.AnsiString, nazwa.Length,
                wersjaNumer1, DbType.Int32, 4,
                wersjaNumer2, DbType.Int32, 4,
                wersjaZnak, DbType.StringFixedLength, 1,
                dataAktual, DbType.DateTime, 4,
                symbolModulu, DbType.AnsiString, symbolModulu.Length);
            return true;
        }

        public bool Usun()
        {
            // Deletes by symbol only, and returns true even when no row matched.
            baza.PolBezW("delete from XModuly where SymbolModulu=@0 ",
                symbolModulu, DbType.AnsiString, symbolModulu.Length);
            return true;
        }

        #endregion
        #region Metody własne do konwersji z DataRow i do szukania w Tablicy
        /// <summary>
        /// Tworzy obiekt ze wskazanego wiersza tabeli XModuly
        /// </summary>
        public static XModuly DataRow2XModuly(DataRow dr)
        {
            // The outer catch returns null only when something outside the per-field tries throws,
            // such as the constructor.
            try
            {
                XModuly x = new XModuly();
                // Each field has its own try, so a missing column, a DBNull (whose ToString is
                // empty and fails int.Parse) or a bad value leaves that field at its default while
                // the rest still load. Example: a row with WersjaNumer2 = DBNull gives
                // wersjaNumer2 = 0.
                try { x.symbolModulu = dr["SymbolModulu"].ToString(); } catch { }
                try { x.symbolModuluNum = int.Parse(dr["SymbolModuluNum"].ToString()); } catch { }
                try { x.nrPrezentacji = int.Parse(dr["NrPrezentacji"].ToString()); } catch { }
                try { x.nazwa = dr["Nazwa"].ToString(); } catch { }
                try { x.wersjaNumer1 = int.Parse(dr["WersjaNumer1"].ToString()); } catch { }
                try { x.wersjaNumer2 = int.Parse(dr["WersjaNumer2"].ToString()); } catch { }
                // Only the first character is kept; an empty string throws on [0], so the field
                // keeps '\0'.
                try { x.wersjaZnak = dr["WersjaZnak"].ToString()[0]; } catch { }
                try { x.dataAktual = DateTime.Parse(dr["DataAktual"].ToString()); } catch { }
                return x;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Szuka pozycji w DataTable przekazanej w parametrze, zwraca pozycję lub -1 przy braku
        /// </summary>
        public static int SzukajPozWDT(XModuly x, DataTable dt)
        {
            if (x == null)
                return -1;
            else
            {
                int i = 0;
                // A linear scan that compares the text of each SymbolModulu cell,
                // case-sensitively. Example: with rows A, B, C, a symbol of B stops at i = 1; a
                // symbol of D runs i up to 3, which equals Count, so the method returns -1.
                while (i < dt.Rows.Count && dt.Rows[i]["SymbolModulu"].ToString() != x.symbolModulu.ToString())
                {
                    i++;
                }
                return (i == dt.Rows.Count ? -1 : i);
            }
        }

        /// <summary>
		/// Szuka pozycji w DataRow przekazanej w parametrze, zwraca
		/// obiekt o szukanym kluczu lub null, jeżeli go nie ma
		/// </summary>
		public static XModuly SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
                int i = 0;
                // Compares each cell's ToString with wartKolumny, so numbers and dates must be
                // passed in the text form ToString produces; an unknown column name throws, and
                // the catch turns that into null.
                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                {
                    i++;
                }
                if (i == dt.Rows.Count)
                    return null;
                return DataRow2XModuly(dt.Rows[i]);
            }
            catch
            {
                return null;
            }
        }
        #endregion

        #region IKlasaDziedzinowa Members

        /// <summary>
        /// These IKlasaDziedzinowa members return fixed values and ignore klucz.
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
#endregion 
#region Area: Okresy modułów
namespace Infra.XInfra
{
    /// <summary>
    /// Standardowa klasa z trzema elementami:
    /// - metodami statycznymi zwalniającymi z konieczności tworzenia obiektu
    /// - właściwościami używanej tabeli
    /// - metodami obiektu umożliwiającymi utrwalanie zmian
    /// </summary>
    [InitDb]
    public class XOkresyModuly : IKlasaDziedzinowa
    {
        /// <summary>
        /// A connection separate from XModuly's, set only through XOkresyModuly.SetBaza.
        /// </summary>
        private static DostepBd baza = null;

        /// <summary>
        /// The fields follow the column order of XOkresyModuly; DajOkres and DajOstatniOkres rely
        /// on this when they read select * results by index 0 through 13.
        /// </summary>
        public string symbolModulu;
        public int okresO;
        public int rok;
        public int mies;
        public string status;
        public string operOtw;
        public DateTime dataOtw;
        public DateTime dataOstOper;
        public string operZamkn;
        public DateTime dataZamkn;
        public string operArch;
        public DateTime dataArch;
        public string oper;
        public DateTime dataCzas;
        public XOkresyModuly(string symbolModulu, int okresO, int rok, int mies, string status, string operOtw, DateTime dataOtw, DateTime dataOstOper, string operZamkn, DateTime dataZamkn, string operArch, DateTime dataArch, string oper, DateTime dataCzas)
        {
            this.symbolModulu = symbolModulu;
            this.okresO = okresO;
            this.rok = rok;
            this.mies = mies;
            this.status = status;
            this.operOtw = operOtw;
            this.dataOtw = dataOtw;
            this.dataOstOper = dataOstOper;
            this.operZamkn = operZamkn;
            this.dataZamkn = dataZamkn;
            this.operArch = operArch;
            this.dataArch = dataArch;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        //stala pusta wartosc daty
        public static readonly DateTime NullData = System.DateTime.MinValue;

        public static void SetBaza(DostepBd baza)
        {
            XOkresyModuly.baza = baza;
        }

        public static DataSet DajWszystko(DataSet ret)
        {
            // Unlike XModuly.DajWszystko, this sets no primary key and returns whatever
            // PolDajDS_DA returns.
            return baza.PolDajDS_DA("select * from XOkresyModuly", "XOkresyModuly", ret);
        }
        public static string[] DajModulyDlaOkresu(int okres)
        {
            // Returns only rows whose Status is one of the four listed values, including the empty
            // string; the period is bound as Int16.
            DataTable dt = baza.PolDajDT_DA("select SymbolModulu from XOkresyModuly where OkresO=@0 AND (Status='O' OR Status='' OR Status='Z' OR Status='A')", okres, DbType.Int16, 2);
            // The array length equals the row count, so a period with no matching rows yields an
            // empty array, never null.
            string[] tab = new string[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                tab[i] = dt.Rows[i][0].ToString();
            }

            return tab;
        }

        #region IKlasaDziedzinowa Members

       /// <summary>
       /// Fixed return values; klucz is not consulted.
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
            return null;
        }

        public string I_DajKlucz()
        {
            return "";
        }

        #endregion
     
        #region Metody standardowe zalecane, zwykle implementowane
        public static bool CzyIstnieje(string symbolModulu, int okresO)
        {
            int ile = 0;
            // A null symbol is bound as DBNull with size 1 instead of throwing when Length is
            // read.
            ile = baza.PolDajInt("select count(*) from XOkresyModuly where SymbolModulu=@0 AND OkresO=@1", (object)symbolModulu ?? DBNull.Value, DbType.AnsiString, symbolModulu == null ? 1 : symbolModulu.Length, okresO, DbType.Int16, 2);
            return ile > 0;
        }

        /// <summary>
        /// Dopisuje okres jezeli ogarnelo sie status i oper otw, dodaje tez DataOstOper, DataCzas
        /// </summary>
        public bool DopiszOtworz(Uprawnienia upr)
        {
            // DataOtw and DataCzas come from the server's GetDate, so the placeholders shift
            // around them: @5 is OperOtw from upr.Login, @6 through @10 run from DataOstOper to
            // DataArch, and @11 is Oper, again from upr.Login. The object's operOtw, dataOtw, oper
            // and dataCzas fields are not used. Null strings and NullData dates are sent as DBNull
            // with size 1.
            baza.PolBezW("insert into XOkresyModuly(SymbolModulu, OkresO, Rok, Mies, Status, OperOtw, DataOtw, DataOstOper, OperZamkn, DataZamkn, OperArch, DataArch, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, GetDate(), @6, @7, @8, @9, @10, @11, GetDate())",
                symbolModulu, DbType.AnsiString, symbolModulu.Length,
                okresO, DbType.Int16, 2,
                rok, DbType.Int16, 2,
                mies, DbType.Int16, 2,
                (object)status ?? DBNull.Value, DbType.AnsiString, status == null ? 1 : status.Length,
                upr.Login, DbType.AnsiString, upr.Login.Length,
                (dataOstOper == NullData) ? DBNull.Value : (object)dataOstOper, DbType.DateTime, (dataOstOper == NullData) ? 1 : 4,
                (object)operZamkn ?? DBNull.Value, DbType.AnsiString, operZamkn == null ? 1 : operZamkn.Length,
                (dataZamkn == NullData) ? DBNull.Value : (object)dataZamkn, DbType.DateTime, (dataZamkn == NullData) ? 1 : 4,
                (object)operArch ?? DBNull.Value, DbType.AnsiString, operArch == null ? 1 : operArch.Length,
                (dataArch == NullData) ? DBNull.Value : (object)dataArch, DbType.DateTime, (dataArch == NullData) ? 1 : 4,
                upr.Login, DbType.AnsiString, upr.Login.Length);
            return true;
        }

        /// <summary>
        /// Modyfikuje okres zamykając go i zapisując datę dla DataZamkn
        /// </summary>
        public void ModyfikujZamknij(Uprawnienia upr)
        {
            // Status comes from the object, so the caller must set it first. The closing operator
            // and the last operator are both the logged-in user, and both timestamps are server
            // time. status, symbolModulu and upr.Login must not be null, because their Length is
            // read.
            baza.PolBezW("update XOkresyModuly set Status=@0, OperZamkn=@1, DataZamkn=GETDATE(), Oper=@2, DataCzas=GetDate() where SymbolModulu=@3 and OkresO=@4",
                status, DbType.AnsiString, status.Length,
                upr.Login, DbType.AnsiString, upr.Login.Length,
                upr.Login, DbType.AnsiString, upr.Login.Length,
                symbolModulu, DbType.AnsiString, symbolModulu.Length,
                okresO, DbType.Int16, 2);
        }

        /// <summary>
        /// Modyfikuje okres zmieniając mu status na taki jak jest obiekcie.
        /// Uzywane jezeli closed -> open lub open -> open (jezeli nie da sie zamknac)
        /// </summary>
        public void ModyfikujOtworzPonownie(Uprawnienia upr)
        {
            // Changes only Status, Oper and DataCzas; the opening and closing audit columns keep
            // their values.
            baza.PolBezW("update XOkresyModuly set Status=@0,  Oper=@1, DataCzas=GetDate() where SymbolModulu=@2 and OkresO=@3",
                status, DbType.AnsiString, status.Length,
                upr.Login, DbType.AnsiString, upr.Login.Length,
                symbolModulu, DbType.AnsiString, symbolModulu.Length,
                okresO, DbType.Int16, 2);
        }

        public bool Modyfikuj(Uprawnienia upr)
        {
            // Rewrites every column except DataCzas from the object, and the WHERE clause repeats
            // symbolModulu and okresO, so the key does not change. operOtw, operZamkn and operArch
            // must not be null here because their Length is read, unlike DopiszOtworz, which sends
            // DBNull for null strings; dataOtw gets no NullData check.
            baza.PolBezW("update XOkresyModuly set SymbolModulu=@0, OkresO=@1, Rok=@2, Mies=@3, Status=@4, OperOtw=@5, DataOtw=@6, DataOstOper=@7, OperZamkn=@8, DataZamkn=@9, OperArch=@10, DataArch=@11, Oper=@12, DataCzas=GetDate() where SymbolModulu=@13 and OkresO=@14",
                symbolModulu, DbType.AnsiString, symbolModulu.Length,
                okresO, DbType.Int16, 2,
                rok, DbType.Int16, 2,
                mies, DbType.Int16, 2,
                status, DbType.AnsiString, status.Length,
                operOtw, DbType.AnsiString, operOtw.Length,
                dataOtw, DbType.DateTime, 4,
                (dataOstOper == NullData) ? DBNull.Value : (object)dataOstOper, DbType.DateTime, (dataOstOper == NullData) ? 1 : 4,
                operZamkn, DbType.AnsiString, operZamkn.Length,
                (dataZamkn == NullData) ? DBNull.Value : (object)dataZamkn, DbType.DateTime, (dataZamkn == NullData) ? 1 : 4,
                operArch, DbType.AnsiString, operArch.Length,
                (dataArch == NullData) ? DBNull.Value : (object)dataArch, DbType.DateTime, (dataArch == NullData) ? 1 : 4,
                upr.Login, DbType.AnsiString, upr.Login.Length,
                symbolModulu, DbType.AnsiString, symbolModulu.Length,
                okresO, DbType.Int16, 2);
            return true;
        }
        #endregion
        #region Metody własne

        /// <summary>
        /// Zwraca obiekt XOkresyModuly z podanego okresu i dla podanego modułu
        /// </summary>
        public static XOkresyModuly DajOkres(int okresO, string symbolModulu)
        {
            try
            {
                // okresO binds to @0 and the symbol to @1, matching the order in the SQL.
                DataTable dt = baza.PolDajDT_DA("select * from XOkresyModuly where OkresO=@0 and symbolModulu=@1", okresO, DbType.Int16, 2, symbolModulu, DbType.AnsiString, symbolModulu.Length);
                // When no row matches, Rows[0] throws; the catch turns that, and any parse
                // failure, into null.
                DataRow dr = dt.Rows[0];
                // Columns are read by position, so this depends on select * returning them in
                // constructor order. The dates at indexes 7, 9 and 11 may be DBNull and become
                // NullData. DataOtw at index 6 and DataCzas at index 13 are parsed directly, so a
                // DBNull in either makes the whole call return null. DBNull text columns become
                // empty strings, not null.
                XOkresyModuly okres = new XOkresyModuly(dr[0].ToString(), int.Parse(dr[1].ToString()), int.Parse(dr[2].ToString()), int.Parse(dr[3].ToString()), dr[4].ToString(),
                    dr[5].ToString(), System.DateTime.Parse(dr[6].ToString()), (dr[7] == DBNull.Value ? NullData : System.DateTime.Parse(dr[7].ToString())),
                    dr[8].ToString(), (dr[9] == DBNull.Value ? NullData : System.DateTime.Parse(dr[9].ToString())),
                    dr[10].ToString(), (dr[11] == DBNull.Value ? NullData : System.DateTime.Parse(dr[11].ToString())),
                    dr[12].ToString(), System.DateTime.Parse(dr[13].ToString()));
                return okres;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Zwraca obiekt XOkresyModuly z ostatniego okresu (najwiekszy okres o) dla podanego modułu
        /// </summary>
        public static XOkresyModuly DajOstatniOkres(string symbolModulu)
        {
            try
            {
                // Takes the row with the highest OkresO for the module; periods are ordered by
                // that number alone, not by Rok and Mies.
                DataTable dt = baza.PolDajDT_DA("select top(1) * from XOkresyModuly where symbolModulu=@0 order by okreso desc", symbolModulu, DbType.AnsiString, symbolModulu.Length);
                // A module with no periods gets null through the catch; the conversion uses the
                // same positional mapping as DajOkres.
                DataRow dr = dt.Rows[0];
                XOkresyModuly okres = new XOkresyModuly(dr[0].ToString(), int.Parse(dr[1].ToString()), int.Parse(dr[2].ToString()), int.Parse(dr[3].ToString()), dr[4].ToString(),
                    dr[5].ToString(), System.DateTime.Parse(dr[6].ToString()), (dr[7] == DBNull.Value ? NullData : System.DateTime.Parse(dr[7].ToString())),
                    dr[8].ToString(), (dr[9] == DBNull.Value ? NullData : System.DateTime.Parse(dr[9].ToString())),
                    dr[10].ToString(), (dr[11] == DBNull.Value ? NullData : System.DateTime.Parse(dr[11].ToString())),
                    dr[12].ToString(), System.DateTime.Parse(dr[13].ToString()));
                return okres;
            }
            catch
            {
                return null;
            }
        }
        #endregion

        public static DataSet DajWszystkoNKPMod(DataSet ds, string symbolModuluNKP)
        {
            StringBuilder bld = new StringBuilder();
            // Starts from XOkresy, so every period appears once even when the module has no row
            // for it; in that case every OM column is DBNull.
            bld.Append("SELECT OM.SymbolModulu, OM.OkresO, OM.Rok, OM.Mies, OM.Status, OM.OperOtw, OM.DataOtw, OM.DataOstOper, OM.OperZamkn, OM.DataZamkn, OM.OperArch, OM.DataArch, OM.Oper, OM.DataCzas, XO.okresO XOOkresO, XO.DataOd XODataOd, XO.DataDo XODataDo, XO.Opis XOOpis, XO.DataOtw XODataOtw")
                .Append(" FROM XOkresy XO")
                .Append(" LEFT OUTER JOIN (SELECT * FROM XOkresyModuly WHERE SymbolModulu = '").Append((symbolModuluNKP ?? "").Replace("'", "''")).Append("') OM ON OM.OkresO = XO.OkresO")
                .Append(" ORDER BY XO.DataOd");
            baza.PolDajDS_DA(bld.ToString(), "XOkresyModuly", ds);
            // Keyed by XOOkresO rather than OM.OkresO, because OM.OkresO is null for periods that
            // have no row for the module.
            ds.Tables["XOkresyModuly"].PrimaryKey = new DataColumn[] { ds.Tables["XOkresyModuly"].Columns["XOOkresO"] };
            return ds;
        }
    }
}
#endregion
