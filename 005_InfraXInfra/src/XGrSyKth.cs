// Klasa dziedzinowa tabeli XGrSyKth (przynależność kontrahenta do grupy kontrahentów). Brakowała w częściach; pola z przypisań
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
    /// <summary>Przynależność kontrahenta do grupy kontrahentów (tabela XGrSyKth); klucz: SyGrKth, SyGrKth2, SySlow, SyKth.</summary>
    [InitDb]
    [InitUpr]
    public class XGrSyKth
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli XGrSyKth w kolejności zapytań.</summary>
        internal const string Kolumny = "SyGrKth, SyGrKth2, SySlow, SyKth, Oper, DataCzas";

        public string syGrKth = "";
        public string syGrKth2 = "";
        public string sySlow = "";
        public string syKth = "";
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public XGrSyKth() { }

        public XGrSyKth(string syGrKth, string syGrKth2, string sySlow, string syKth, string oper, DateTime dataCzas)
        {
            this.syGrKth = syGrKth;
            this.syGrKth2 = syGrKth2;
            this.sySlow = sySlow;
            this.syKth = syKth;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static XGrSyKth DajObiekt(string syGrKth, string syGrKth2, string sySlow, string syKth)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XGrSyKth where SyGrKth=@0 AND SyGrKth2=@1 AND SySlow=@2 AND SyKth=@3", Razem(P(syGrKth, DbType.AnsiString), P(syGrKth2, DbType.AnsiString), P(sySlow, DbType.AnsiString), P(syKth, DbType.AnsiString)));
            return dt.Rows.Count == 0 ? null : DataRow2XGrSyKth(dt.Rows[0]);
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli XGrSyKth).</summary>
        public static XGrSyKth DataRow2XGrSyKth(DataRow dr)
        {
            XGrSyKth o = new XGrSyKth();
            DataColumnCollection c = dr.Table.Columns;
            if (c.Contains("SyGrKth") && !dr.IsNull("SyGrKth")) o.syGrKth = Convert.ToString(dr["SyGrKth"]).Trim();
            if (c.Contains("SyGrKth2") && !dr.IsNull("SyGrKth2")) o.syGrKth2 = Convert.ToString(dr["SyGrKth2"]).Trim();
            if (c.Contains("SySlow") && !dr.IsNull("SySlow")) o.sySlow = Convert.ToString(dr["SySlow"]).Trim();
            if (c.Contains("SyKth") && !dr.IsNull("SyKth")) o.syKth = Convert.ToString(dr["SyKth"]).Trim();
            if (c.Contains("Oper") && !dr.IsNull("Oper")) o.oper = Convert.ToString(dr["Oper"]).Trim();
            if (c.Contains("DataCzas") && !dr.IsNull("DataCzas")) o.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return o;
        }

        /// <summary>Wszyscy kontrahenci wszystkich grup (z nazwą, ulicą i NIP kontrahenta) do tabeli "XGrSyKth" (okno grup kontrahentów i jego wydruk).</summary>
        public static DataSet DajWszystkoGrupyKontrahentow(DataSet ds)
        {
            baza.PolDajDS_DA("select g.SyGrKth, g.SyGrKth2, g.SySlow, g.SyKth, k.NaSkrKth NzSkr, k.Ulica, k.NIP, k.NaKth1, k.NaKth2, k.NaKth3, k.NaKth4, k.NaKth5, k.NaKth6, g.Oper, g.DataCzas"
                + " from XGrSyKth g left join XSlKth k on k.SySlow=g.SySlow AND k.SyKth=g.SyKth order by g.SyGrKth, g.SyGrKth2, g.SySlow, g.SyKth", "XGrSyKth", ds);
            return ds;
        }

        /// <summary>Czy grupa (syGrKth, syGrKth2) ma przypisanych kontrahentów.</summary>
        public static bool CzySaWiersze(string syGrKth, string syGrKth2)
        {
            return baza.PolDajInt("select count(*) from XGrSyKth where SyGrKth=@0 AND SyGrKth2=@1", Razem(P(syGrKth, DbType.AnsiString), P(syGrKth2, DbType.AnsiString))) > 0;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into XGrSyKth (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5)",
                Razem(P(syGrKth, DbType.AnsiString), P(syGrKth2, DbType.AnsiString), P(sySlow, DbType.AnsiString), P(syKth, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }

        public bool Usun()
        {
            baza.PolBezW("delete from XGrSyKth where SyGrKth=@0 AND SyGrKth2=@1 AND SySlow=@2 AND SyKth=@3",
                Razem(P(syGrKth, DbType.AnsiString), P(syGrKth2, DbType.AnsiString), P(sySlow, DbType.AnsiString), P(syKth, DbType.AnsiString)));
            return true;
        }
    }
}
