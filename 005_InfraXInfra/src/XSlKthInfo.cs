// Klasa dziedzinowa tabeli XSlKthInfo (informacja dodatkowa kontrahenta). Brakowała w częściach; pola z przypisań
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
    /// <summary>Informacja dodatkowa kontrahenta (tabela XSlKthInfo); klucz: SySlow, SyKth, SyInfo.</summary>
    [InitDb]
    [InitUpr]
    public class XSlKthInfo
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        /// <summary>
        /// Each query method dereferences baza, so this must run before any of them.
        /// </summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli XSlKthInfo w kolejności zapytań.</summary>
        internal const string Kolumny = "SySlow, SyKth, SyInfo, Info1War, Info2War, Tabela, GrupaInfo, Opis";

        /// <summary>
        /// Every field is a string. DataRow2XSlKthInfo matches them to XSlKthInfo columns by name,
        /// and Dopisz sends them in Kolumny order.
        /// </summary>
        public string sySlow = "";
        public string syKth = "";
        public string syInfo = "";
        public string info1War = "";
        public string info2War = "";
        public string tabela = "";
        public string grupaInfo = "";
        public string opis = "";

        public XSlKthInfo() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

        /// <summary>Wiersze kontrahenta do tabeli "XSlKthInfo" (metryczka kontrahenta).</summary>
        public static DataSet DajWszystkoXSlKthMetryczka(DataSet ds, string sySlow, string syKth)
        {
            // Loads one contractor's plain columns into table "XSlKthInfo", without the
            // information name.
            return baza.PolDajDS_DA("select " + Kolumny + " from XSlKthInfo where SySlow=@0 AND SyKth=@1", "XSlKthInfo", ds, Razem(P(sySlow, DbType.AnsiString), P(syKth, DbType.AnsiString)));
        }

        /// <summary>Informacje dodatkowe kontrahenta z nazwą informacji (XInfoInstal) do tabeli "XSlKthInfo".</summary>
        public static DataSet DajWszystkoXSlKth(DataSet ds, string sySlow, string syKth)
        {
            // The left join keeps information rows that have no matching XInfoInstal entry,
            // leaving NaInfo NULL for them. It only considers definitions whose Tabela is
            // 'XSlKthInfo', and the rows are ordered by SyInfo.
            return baza.PolDajDS_DA("select k.SySlow, k.SyKth, k.SyInfo, k.Info1War, k.Info2War, k.Tabela, k.GrupaInfo, k.Opis, i.NaInfo from XSlKthInfo k left join XInfoInstal i on i.Tabela='XSlKthInfo' AND i.SyInfo=k.SyInfo where k.SySlow=@0 AND k.SyKth=@1 order by k.SyInfo", "XSlKthInfo", ds, Razem(P(sySlow, DbType.AnsiString), P(syKth, DbType.AnsiString)));
        }

        /// <summary>
        /// Copies only string fields, which here means every field. Column names match
        /// case-insensitively, so syInfo reads SyInfo. Missing columns and NULLs keep "". The
        /// NaInfo column from DajWszystkoXSlKth has no field and is ignored.
        /// </summary>
        public static XSlKthInfo DataRow2XSlKthInfo(DataRow dr)
        {
            XSlKthInfo x = new XSlKthInfo();
            foreach (System.Reflection.FieldInfo pole in typeof(XSlKthInfo).GetFields())
                if (pole.FieldType == typeof(string) && dr.Table.Columns.Contains(pole.Name) && !dr.IsNull(pole.Name))
                    pole.SetValue(x, Convert.ToString(dr[pole.Name]).Trim());
            return x;
        }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(string sySlow, string syKth, string syInfo)
        {
            // Checks the full three-column key and is true for any count above zero.
            return baza.PolDajInt("select count(*) from XSlKthInfo where SySlow=@0 AND SyKth=@1 AND SyInfo=@2", Razem(P(sySlow, DbType.AnsiString), P(syKth, DbType.AnsiString), P(syInfo, DbType.AnsiString))) > 0;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            // The eight placeholders follow Kolumny. Each value is a triple from P whose size is
            // the string length but at least 1, so "" gives 1.
            baza.PolBezW("insert into XSlKthInfo (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7)",
                Razem(P(sySlow, DbType.AnsiString), P(syKth, DbType.AnsiString), P(syInfo, DbType.AnsiString), P(info1War, DbType.AnsiString), P(info2War, DbType.AnsiString), P(tabela, DbType.AnsiString), P(grupaInfo, DbType.AnsiString), P(opis, DbType.AnsiString)));
            return true;
        }

        /// <summary>Zapisuje wartości informacji (klucz bez zmian).</summary>
        public bool Modyfikuj()
        {
            // Uses the same eight triples as Dopisz. @0 to @2 appear only in the where clause, so
            // the key stays as it is and the other five columns are overwritten.
            baza.PolBezW("update XSlKthInfo set Info1War=@3, Info2War=@4, Tabela=@5, GrupaInfo=@6, Opis=@7 where SySlow=@0 AND SyKth=@1 AND SyInfo=@2",
                Razem(P(sySlow, DbType.AnsiString), P(syKth, DbType.AnsiString), P(syInfo, DbType.AnsiString), P(info1War, DbType.AnsiString), P(info2War, DbType.AnsiString), P(tabela, DbType.AnsiString), P(grupaInfo, DbType.AnsiString), P(opis, DbType.AnsiString)));
            return true;
        }

        public bool Usun()
        {
            // Deletes by the full three-part key and returns true whatever number of rows was
            // removed.
            baza.PolBezW("delete from XSlKthInfo where SySlow=@0 AND SyKth=@1 AND SyInfo=@2", Razem(P(sySlow, DbType.AnsiString), P(syKth, DbType.AnsiString), P(syInfo, DbType.AnsiString)));
            return true;
        }
    }
}
