// XOkresy: okres obrachunkowy firmy (wiersz tabeli XOkresy: numer okresu, daty od-do, opis, operator
// i data otwarcia), napisany z wywołań w częściach 002-006. Okres 0 jest okresem historycznym (dane
// sprzed pierwszego okresu bieżącego); kolejne okresy mają numery rosnące z czasem.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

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
    public class XOkresy : IKlasaDziedzinowa
    {
        /// <summary>
        /// Wspólne dla wszystkich obiektów, ustawiane przez SetBaza i SetUprawnienia.
        /// </summary>
        private static DostepBd baza;
        private static Uprawnienia upr;

        /// <summary>
        /// Lista kolumn czytanych przez DataRow2XOkresy, w kolejności konstruktora.
        /// </summary>
        internal const string Kolumny = "OkresO, DataOd, DataDo, Opis, OperOtw, DataOtw, Oper, DataCzas";

        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        public static void SetUprawnienia(Uprawnienia upr1)
        {
            upr = upr1;
        }

        // pola z opisu
        public int okresO = 0;
        public DateTime dataOd = DateTime.Today;
        public DateTime dataDo = DateTime.Today;
        public string opis = "";
        public string operOtw = "";
        public DateTime dataOtw = DateTime.Now;
        public string oper = "";
        public DateTime dataCzas = DateTime.Now;

        #region Konstruktory
        public XOkresy(int okresO, DateTime dataOd, DateTime dataDo, string opis, string operOtw, DateTime dataOtw, string oper, DateTime dataCzas)
        {
            this.okresO = okresO;
            this.dataOd = dataOd;
            this.dataDo = dataDo;
            this.opis = opis;
            this.operOtw = operOtw;
            this.dataOtw = dataOtw;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        public XOkresy()
        {
        }
        #endregion

        #region Metody statyczne
        /// <summary>
        /// Wypełnia tabelę "XOkresy" podanego DataSetu wszystkimi okresami, w kolejności dat.
        /// </summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            return baza.PolDajDS_DA("select " + Kolumny + " from XOkresy order by DataOd", "XOkresy", ds);
        }

        /// <summary>
        /// Zwraca okres o podanym numerze lub null, gdy go nie ma.
        /// </summary>
        public static XOkresy DajXOkres(int okresO)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XOkresy where OkresO=@0", okresO, DbType.Int16, 2);
            return dt.Rows.Count > 0 ? DataRow2XOkresy(dt.Rows[0]) : null;
        }

        /// <summary>
        /// Zwraca okres, w którym leży podana data, lub null, gdy żaden jej nie obejmuje.
        /// Okres 0 (historyczny) jest brany pod uwagę tylko przy zOkresemZerowym; gdy daty okresów
        /// zachodzą na siebie, wygrywa okres o największym numerze.
        /// </summary>
        public static XOkresy DajOkresDlaDaty(DateTime data, bool zOkresemZerowym)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XOkresy where DataOd<=@0 and DataDo>=@0 and OkresO>=@1 order by OkresO desc",
                data.Date, DbType.DateTime, 4,
                zOkresemZerowym ? 0 : 1, DbType.Int16, 2);
            return dt.Rows.Count > 0 ? DataRow2XOkresy(dt.Rows[0]) : null;
        }

        /// <summary>
        /// Numer dla nowego okresu: największy istniejący plus jeden (1, gdy okresów nie ma).
        /// </summary>
        public static int DajNastepnyNumer()
        {
            return baza.PolDajInt("select coalesce(max(OkresO), 0) + 1 from XOkresy");
        }

        /// <summary>
        /// Numer okresu poprzedzającego podany (ostatni, który kończy się przed jego początkiem), albo
        /// null, gdy go nie ma lub poprzednikiem jest okres 0, z którego nie ma czego przenosić.
        /// </summary>
        public static int? DajPoprzedniOkresO(int okresO)
        {
            DataTable dt = baza.PolDajDT_DA("select P.OkresO from XOkresy P, XOkresy O where O.OkresO=@0 and P.DataDo<O.DataOd order by P.DataDo desc",
                okresO, DbType.Int16, 2);
            if (dt.Rows.Count == 0)
                return null;
            int pop = int.Parse(dt.Rows[0][0].ToString());
            return pop == 0 ? (int?)null : pop;
        }

        /// <summary>
        /// Czy w tabeli XOkresy jest choć jeden okres.
        /// </summary>
        public static bool CzyZdefiniowanoOkresy()
        {
            return baza.PolDajInt("select count(*) from XOkresy") > 0;
        }

        /// <summary>
        /// Pierwsza data pierwszego okresu i ostatnia data ostatniego okresu. Bez okresów obie są
        /// DateTime.MinValue.
        /// </summary>
        public static void DajPierwszaIOstatniaDate(out DateTime dataPierwsza, out DateTime dataOstatnia)
        {
            dataPierwsza = DateTime.MinValue;
            dataOstatnia = DateTime.MinValue;
            DataTable dt = baza.PolDajDT_DA("select min(DataOd), max(DataDo) from XOkresy");
            if (dt.Rows.Count > 0 && dt.Rows[0][0] != DBNull.Value)
            {
                dataPierwsza = Convert.ToDateTime(dt.Rows[0][0]);
                dataOstatnia = Convert.ToDateTime(dt.Rows[0][1]);
            }
        }

        /// <summary>
        /// Ostatnia data ostatniego okresu (DateTime.MinValue, gdy okresów nie ma).
        /// </summary>
        public static DateTime DajOstatniaDate()
        {
            DateTime d1, d2;
            DajPierwszaIOstatniaDate(out d1, out d2);
            return d2;
        }

        /// <summary>
        /// Sprawdza, czy okres istnieje
        /// </summary>
        public static bool CzyIstnieje(int okresO)
        {
            return baza.PolDajInt("select count(*) from XOkresy where OkresO=@0", okresO, DbType.Int16, 2) > 0;
        }

        /// <summary>
        /// Liczba innych okresów, których daty mają część wspólną z datami podanego.
        /// </summary>
        internal static int IleZachodzacych(XOkresy x)
        {
            return baza.PolDajInt("select count(*) from XOkresy where OkresO<>@0 and DataOd<=@1 and DataDo>=@2",
                x.okresO, DbType.Int16, 2,
                x.dataDo, DbType.DateTime, 4,
                x.dataOd, DbType.DateTime, 4);
        }
        #endregion

        #region Metody standardowe zalecane, zwykle implementowane
        /// <summary>
        /// Dopisuje okres; operator i czas zmiany biorą się z pól obiektu.
        /// </summary>
        public bool Dodaj()
        {
            baza.PolBezW("insert into XOkresy(" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7)",
                okresO, DbType.Int16, 2,
                dataOd, DbType.DateTime, 4,
                dataDo, DbType.DateTime, 4,
                (object)opis ?? DBNull.Value, DbType.AnsiString, opis == null ? 1 : opis.Length,
                (object)operOtw ?? DBNull.Value, DbType.AnsiString, operOtw == null ? 1 : operOtw.Length,
                dataOtw, DbType.DateTime, 4,
                (object)oper ?? DBNull.Value, DbType.AnsiString, oper == null ? 1 : oper.Length,
                dataCzas, DbType.DateTime, 4);
            return true;
        }

        /// <summary>
        /// Zapisuje zmienione daty i opis okresu o numerze okresO.
        /// </summary>
        public bool Modyfikuj()
        {
            baza.PolBezW("update XOkresy set DataOd=@0, DataDo=@1, Opis=@2, OperOtw=@3, DataOtw=@4, Oper=@5, DataCzas=@6 where OkresO=@7",
                dataOd, DbType.DateTime, 4,
                dataDo, DbType.DateTime, 4,
                (object)opis ?? DBNull.Value, DbType.AnsiString, opis == null ? 1 : opis.Length,
                (object)operOtw ?? DBNull.Value, DbType.AnsiString, operOtw == null ? 1 : operOtw.Length,
                dataOtw, DbType.DateTime, 4,
                (object)oper ?? DBNull.Value, DbType.AnsiString, oper == null ? 1 : oper.Length,
                dataCzas, DbType.DateTime, 4,
                okresO, DbType.Int16, 2);
            return true;
        }

        public bool Usun()
        {
            baza.PolBezW("delete from XOkresy where OkresO=@0", okresO, DbType.Int16, 2);
            return true;
        }
        #endregion

        #region Metody własne do konwersji z DataRow
        /// <summary>
        /// Tworzy obiekt ze wskazanego wiersza tabeli XOkresy
        /// </summary>
        public static XOkresy DataRow2XOkresy(DataRow dr)
        {
            XOkresy x = new XOkresy();
            x.okresO = Convert.ToInt32(dr["OkresO"]);
            x.dataOd = Convert.ToDateTime(dr["DataOd"]);
            x.dataDo = Convert.ToDateTime(dr["DataDo"]);
            x.opis = dr["Opis"] == DBNull.Value ? "" : dr["Opis"].ToString();
            x.operOtw = dr["OperOtw"] == DBNull.Value ? "" : dr["OperOtw"].ToString();
            if (dr["DataOtw"] != DBNull.Value) x.dataOtw = Convert.ToDateTime(dr["DataOtw"]);
            x.oper = dr["Oper"] == DBNull.Value ? "" : dr["Oper"].ToString();
            if (dr["DataCzas"] != DBNull.Value) x.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return x;
        }
        #endregion

        #region IKlasaDziedzinowa Members

        /// <summary>
        /// Kluczem jest numer okresu zapisany tekstem.
        /// </summary>
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            int o;
            return int.TryParse(klucz, out o) ? DajXOkres(o) : null;
        }

        public bool I_SprawdzPoprawnosc(string klucz)
        {
            int o;
            return int.TryParse(klucz, out o) && CzyIstnieje(o);
        }

        public string I_PobierzOpis(string klucz)
        {
            XOkresy x = I_PobierzObiekt(klucz) as XOkresy;
            return x == null ? "" : x.opis;
        }

        public string I_DajKlucz()
        {
            return okresO.ToString();
        }

        #endregion
    }
}
