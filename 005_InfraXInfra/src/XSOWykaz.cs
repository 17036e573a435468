// Klasa dziedzinowa tabeli XSOWykaz (model (definicja) struktury organizacyjnej w okresie). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL ImportMagic), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra
{
    /// <summary>Model (definicja) struktury organizacyjnej w okresie (tabela XSOWykaz); klucz: NrDef, OkresO.</summary>
    [InitDb]
    [InitUpr]
    public class XSOWykaz
    {
        /// <summary>Nazwa tabeli (kopiowanie okresów).</summary>
        public const string NazwaTabeli = "XSOWykaz";
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        /// <summary>
        /// Every query and write goes through this connection; SetBaza must run first.
        /// </summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>
        /// Modyfikuj reads upr.Login and falls back to oper while this is null;
        /// KopiujTabeleDoNowegoOkresu has a parameter of the same name that hides this field.
        /// </summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli XSOWykaz w kolejności zapytań.</summary>
        internal const string Kolumny = "NrDef, OkresO, SymbolModZal, NzDefSO, Status, Oper, DataCzas";

        /// <summary>
        /// nrDef and okresO together form the key; P passes their value as it is, with size 8.
        /// </summary>
        public int? nrDef = null;
        public int? okresO = null;
        public string symbolModZal = "";
        public string nzDefSO = "";
        public string status = "";
        public string oper = "";
        public DateTime? dataCzas = null;

        public XSOWykaz() { }

        public XSOWykaz(int? nrDef, int? okresO, string symbolModZal, string nzDefSO, string status, string oper, DateTime? dataCzas)
        {
            this.nrDef = nrDef;
            this.okresO = okresO;
            this.symbolModZal = symbolModZal;
            this.nzDefSO = nzDefSO;
            this.status = status;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int? nrDef, int? okresO)
        {
            // Both key parts are sent as Int32 with size 8 from P.
            return baza.PolDajInt("select count(*) from XSOWykaz where NrDef=@0 AND OkresO=@1", Razem(P(nrDef, DbType.Int32), P(okresO, DbType.Int32))) > 0;
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static XSOWykaz DajObiekt(int? nrDef, int? okresO)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XSOWykaz where NrDef=@0 AND OkresO=@1", Razem(P(nrDef, DbType.Int32), P(okresO, DbType.Int32)));
            return dt.Rows.Count == 0 ? null : DataRow2XSOWykaz(dt.Rows[0]);
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli XSOWykaz).</summary>
        public static XSOWykaz DataRow2XSOWykaz(DataRow dr)
        {
            XSOWykaz o = new XSOWykaz();
            // Each column is checked before it is read, so rows from narrower selects still map,
            // and extra columns such as StatusSlownie are ignored; a missing or null column keeps
            // the field default, and text is trimmed.
            DataColumnCollection c = dr.Table.Columns;
            if (c.Contains("NrDef") && !dr.IsNull("NrDef")) o.nrDef = Convert.ToInt32(dr["NrDef"]);
            if (c.Contains("OkresO") && !dr.IsNull("OkresO")) o.okresO = Convert.ToInt32(dr["OkresO"]);
            if (c.Contains("SymbolModZal") && !dr.IsNull("SymbolModZal")) o.symbolModZal = Convert.ToString(dr["SymbolModZal"]).Trim();
            if (c.Contains("NzDefSO") && !dr.IsNull("NzDefSO")) o.nzDefSO = Convert.ToString(dr["NzDefSO"]).Trim();
            if (c.Contains("Status") && !dr.IsNull("Status")) o.status = Convert.ToString(dr["Status"]).Trim();
            if (c.Contains("Oper") && !dr.IsNull("Oper")) o.oper = Convert.ToString(dr["Oper"]).Trim();
            if (c.Contains("DataCzas") && !dr.IsNull("DataCzas")) o.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return o;
        }

        /// <summary>Kopiuje modele okresu popOkres, których brak w okresie okres; zwraca liczbę dopisanych.</summary>
        public static int KopiujTabeleDoNowegoOkresu(Uprawnienia upr, int okres, int popOkres)
        {
            // NrDef is copied unchanged, so a model keeps the same number in both periods; a model
            // is skipped when okres already has that NrDef; Oper is the login or "" and DataCzas
            // is the server time. Example: popOkres has 1 and 2, okres has 2, so only 1 is
            // inserted.
            return baza.PolBezW("insert into XSOWykaz (" + Kolumny + ") select t1.NrDef, @0, t1.SymbolModZal, t1.NzDefSO, t1.Status, @1, GetDate() from XSOWykaz t1"
                + " where t1.OkresO=@2 and not exists (select 1 from XSOWykaz t2 where t2.OkresO=@0 and t2.NrDef=t1.NrDef)",
                Razem(P(okres, DbType.Int32), P(upr != null ? upr.Login : "", DbType.AnsiString), P(popOkres, DbType.Int32)));
        }

        /// <summary>Numery definicji modeli okresu.</summary>
        public static short[] DajNrDefZOkresu(int okres)
        {
            // Numbers come in ascending order, narrowed to short; Convert.ToInt16 throws
            // OverflowException above 32767.
            DataTable dt = baza.PolDajDT_DA("select NrDef from XSOWykaz where OkresO=@0 order by NrDef", P(okres, DbType.Int32));
            List<short> wynik = new List<short>();
            foreach (DataRow r in dt.Rows) wynik.Add(Convert.ToInt16(r[0]));
            return wynik.ToArray();
        }

        /// <summary>Następny wolny numer definicji (wspólny dla wszystkich okresów).</summary>
        public static int DajNumerKolejny()
        {
            // The maximum is taken over every period, so if period A has 3 and period B has 7, the
            // result is 8; an empty table gives 1.
            return baza.PolDajInt("select isnull(max(NrDef), 0) + 1 from XSOWykaz");
        }

        /// <summary>Wszystkie modele okresu do tabeli "XSOWykaz", ze statusem słownie (R - roboczy, S - skończony).</summary>
        public static DataSet DajWszystkoStatusSlownie(int okresO, DataSet ds)
        {
            // A status other than R or S matches no WHEN branch, so StatusSlownie is NULL.
            baza.PolDajDS_DA("select " + Kolumny + ", CASE Status WHEN 'R' THEN 'Roboczy' WHEN 'S' THEN 'Skończony' END AS StatusSlownie"
                + " from XSOWykaz where OkresO=@0 order by NrDef", "XSOWykaz", ds, P(okresO, DbType.Int32));
            return ds;
        }

        /// <summary>
        /// Numery definicji modeli, których moduł używa w okresie i których każdy segment (XSOModel) jest słownikiem z listy.
        /// </summary>
        public static int[] DajNumeryDefinicjiDlaModeliZSegmentami(int okresO, string modul, string[] symboleSegmentow)
        {
            // @0 and @1 are already taken, so each segment symbol gets the next index from
            // par.Count: ["A", "B"] becomes "@2, @3".
            List<object[]> par = new List<object[]> { P(okresO, DbType.Int32), P(modul, DbType.AnsiString) };
            List<string> znaczniki = new List<string>();
            foreach (string s in symboleSegmentow)
            {
                znaczniki.Add("@" + par.Count);
                par.Add(P(s, DbType.AnsiString));
            }
            // Model numbers are taken from XSOUser for the module, and a model is dropped when any
            // of its XSOModel rows has a segment outside the list; a model with no XSOModel rows
            // passes, and an empty list returns every model of the module.
            string sql = "select u.NrDef from XSOUser u where u.OkresO=@0 and u.SymbolModulu=@1"
                + (znaczniki.Count == 0 ? "" : " and not exists (select 1 from XSOModel m where m.OkresO=u.OkresO and m.NrDef=u.NrDef and m.SySlowSegm not in (" + string.Join(", ", znaczniki) + "))")
                + " order by u.NrDef";
            DataTable dt = baza.PolDajDT_DA(sql, Razem(par.ToArray()));
            List<int> wynik = new List<int>();
            // Each NrDef is widened to int, whereas DajNrDefZOkresu returns short.
            foreach (DataRow r in dt.Rows) wynik.Add(Convert.ToInt32(r[0]));
            return wynik.ToArray();
        }

        #endregion

        /// <summary>Zmienia nazwę, moduł założenia i status modelu.</summary>
        public bool Modyfikuj()
        {
            // Placeholder order differs from Dopisz: the new values are @0 to @3 and the key is @4
            // and @5; DataCzas is the server time, and Oper is the login or, if upr is null, the
            // field.
            baza.PolBezW("update XSOWykaz set SymbolModZal=@0, NzDefSO=@1, Status=@2, Oper=@3, DataCzas=GetDate() where NrDef=@4 AND OkresO=@5",
                Razem(P(symbolModZal, DbType.AnsiString), P(nzDefSO, DbType.AnsiString), P(status, DbType.AnsiString), P(upr != null ? upr.Login : oper, DbType.AnsiString), P(nrDef, DbType.Int32), P(okresO, DbType.Int32)));
            return true;
        }

        /// <summary>Usuwa wiersz.</summary>
        public bool Usun()
        {
            // Removes only this period's row; rows with the same NrDef in other periods stay.
            baza.PolBezW("delete from XSOWykaz where NrDef=@0 AND OkresO=@1", Razem(P(nrDef, DbType.Int32), P(okresO, DbType.Int32)));
            return true;
        }

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            // Unlike Modyfikuj, Oper and DataCzas are stored from the object's fields as they are;
            // nrDef must be set by the caller, and DajNumerKolejny gives a number not yet used in
            // any period.
            baza.PolBezW("insert into XSOWykaz (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6)",
                Razem(P(nrDef, DbType.Int32), P(okresO, DbType.Int32), P(symbolModZal, DbType.AnsiString), P(nzDefSO, DbType.AnsiString), P(status, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }
    }
}
