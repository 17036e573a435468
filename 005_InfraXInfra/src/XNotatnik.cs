// Klasa dziedzinowa tabeli XNotatnik (notatka do obiektu słownika (np. kontrahenta)). Brakowała w częściach; pola z przypisań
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
    /// <summary>Notatka do obiektu słownika (np. kontrahenta) (tabela XNotatnik); klucz: SySlow, SyKlucz, SyNotatki.</summary>
    [InitDb]
    [InitUpr]
    public class XNotatnik
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        /// <summary>
        /// Set through the InitDb attribute path; every query method dereferences this static, so
        /// it must be set before any call.
        /// </summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli XNotatnik w kolejności zapytań.</summary>
        internal const string Kolumny = "SySlow, SyKlucz, SyNotatki, SyKth, Aktywna, Poufna, GrNotatek, Notatka1, Notatka2, Notatka3, Oper, OperPoufny, DataOtw";

        public string sySlow = "";
        public string syKlucz = "";
        public string syNotatki = "";
        public string syKth = "";
        public bool aktywna = false;
        public bool poufna = false;
        public string grNotatek = "";
        public string notatka1 = "";
        public string notatka2 = "";
        public string notatka3 = "";
        public string oper = "";
        public string operPoufny = "";
        public DateTime dataOtw = new DateTime(1900, 1, 1);
        /// <summary>Klucz obiektu w jego słowniku (firma, osoba, bank, urząd skarbowy): czytany z SyKlucz zapytań danego słownika.</summary>
        public string syPodm = null;
        /// <summary>
        /// Filled by DataRow2XNotatnik from the NrEwid, NrBanku and NrUS aliases that the matching
        /// load methods add. These fields are not written back by Dopisz or Modyfikuj.
        /// </summary>
        public int? nrEwid = null;
        public string nrBanku = null;
        public string nrUS = null;

        public XNotatnik() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

        /// <summary>Wiersze kontrahenta do tabeli "XNotatnik" (metryczka kontrahenta).</summary>
        public static DataSet DajWszystkoXSlKthMetryczka(DataSet ds, string sySlow, string syKth)
        {
            // Unlike the methods that go through Wczytaj, this one filters on SyKth rather than
            // SyKlucz, adds no key alias, and sets no order.
            return baza.PolDajDS_DA("select " + Kolumny + " from XNotatnik where SySlow=@0 AND SyKth=@1", "XNotatnik", ds, Razem(P(sySlow, DbType.AnsiString), P(syKth, DbType.AnsiString)));
        }

        /// <summary>
        /// When kolumnaKlucza is given, SyKlucz is selected a second time under that name, so
        /// DataRow2XNotatnik can fill the matching field. It returns the same ds that was passed
        /// in, with the "XNotatnik" table filled and rows sorted by opening date and then symbol.
        /// </summary>
        private static DataSet Wczytaj(DataSet ds, string kolumnaKlucza, string warunek, object[] parametry)
        {
            baza.PolDajDS_DA("select " + Kolumny + (kolumnaKlucza == null ? "" : ", SyKlucz as " + kolumnaKlucza) + " from XNotatnik where " + warunek + " order by DataOtw, SyNotatki", "XNotatnik", ds, parametry);
            return ds;
        }

        /// <summary>Notatki podmiotu firmy (słownik "XFC").</summary>
        public static DataSet DajWszystkoXFirmaCechy(DataSet ds, string syPodm)
        {
            // The dictionary symbol is fixed in the SQL text, so only the key is passed, as a
            // single parameter triple.
            return Wczytaj(ds, "SyPodm", "SySlow='XFC' AND SyKlucz=@0", P(syPodm, DbType.AnsiString));
        }

        /// <summary>Notatki osoby słownika osób.</summary>
        public static DataSet DajWszystkoXKOP(DataSet ds, string sySlow, string nrEwid)
        {
            // The person number is passed as text and filtered against SyKlucz; the aliased NrEwid
            // column is later converted to the int? field.
            return Wczytaj(ds, "NrEwid", "SySlow=@0 AND SyKlucz=@1", Razem(P(sySlow, DbType.AnsiString), P(nrEwid, DbType.AnsiString)));
        }

        /// <summary>Notatki banku (słownik "XBA").</summary>
        public static DataSet DajWszystkoXSlBank(DataSet ds, string nrBanku)
        {
            return Wczytaj(ds, "NrBanku", "SySlow='XBA' AND SyKlucz=@0", P(nrBanku, DbType.AnsiString));
        }

        /// <summary>Notatki kontrahenta.</summary>
        public static DataSet DajWszystkoXSlKth(DataSet ds, string sySlow, string syKth)
        {
            // No alias column is added, and the filter is on the contractor column instead of
            // SyKlucz.
            return Wczytaj(ds, null, "SySlow=@0 AND SyKth=@1", Razem(P(sySlow, DbType.AnsiString), P(syKth, DbType.AnsiString)));
        }

        /// <summary>Notatki urzędu skarbowego (słownik "XUS").</summary>
        public static DataSet DajWszystkoXSlUS(DataSet ds, string nrUS)
        {
            return Wczytaj(ds, "NrUS", "SySlow='XUS' AND SyKlucz=@0", P(nrUS, DbType.AnsiString));
        }

        /// <summary>Następny symbol notatki obiektu (liczba o jeden większa od największej; "1" dla pierwszej).</summary>
        public static string DajNumer(string sySlow, string syKlucz)
        {
            // The maximum is computed in code so that symbols are compared as numbers. For symbols
            // "1", "3" and "x", the result is "4", because non-numeric symbols are skipped. A key
            // with no notes gives "1".
            int n = 0;
            foreach (DataRow r in baza.PolDajDT_DA("select SyNotatki from XNotatnik where SySlow=@0 AND SyKlucz=@1", Razem(P(sySlow, DbType.AnsiString), P(syKlucz, DbType.AnsiString))).Rows)
            {
                int i;
                if (int.TryParse(Convert.ToString(r[0]).Trim(), out i) && i > n) n = i;
            }
            return (n + 1).ToString();
        }

        public static XNotatnik DataRow2XNotatnik(DataRow dr)
        {
            XNotatnik x = new XNotatnik();
            // Maps each public field to the column of the same name. DataTable name lookup falls
            // back to a case-insensitive match, so the field syPodm reads the column SyPodm.
            // Missing or NULL columns leave the field's default value.
            foreach (System.Reflection.FieldInfo pole in typeof(XNotatnik).GetFields())
            {
                if (!dr.Table.Columns.Contains(pole.Name) || dr.IsNull(pole.Name)) continue;
                object w = dr[pole.Name];
                // Nullable field types are unwrapped so that Convert.ChangeType targets int rather
                // than int?. Strings are trimmed, and all other values are converted.
                Type typ = Nullable.GetUnderlyingType(pole.FieldType) ?? pole.FieldType;
                pole.SetValue(x, typ == typeof(string) ? Convert.ToString(w).Trim() : Convert.ChangeType(w, typ));
            }
            return x;
        }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(string sySlow, string syKlucz, string syNotatki)
        {
            // Counts the rows that have the full three-part key, so any count above zero means the
            // key is already taken.
            return baza.PolDajInt("select count(*) from XNotatnik where SySlow=@0 AND SyKlucz=@1 AND SyNotatki=@2", Razem(P(sySlow, DbType.AnsiString), P(syKlucz, DbType.AnsiString), P(syNotatki, DbType.AnsiString))) > 0;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            // The thirteen parameters follow the order of Kolumny, @0 to @12, with the booleans
            // sent as DbType.Boolean.
            baza.PolBezW("insert into XNotatnik (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12)",
                Razem(P(sySlow, DbType.AnsiString), P(syKlucz, DbType.AnsiString), P(syNotatki, DbType.AnsiString), P(syKth, DbType.AnsiString), P(aktywna, DbType.Boolean), P(poufna, DbType.Boolean), P(grNotatek, DbType.AnsiString), P(notatka1, DbType.AnsiString), P(notatka2, DbType.AnsiString), P(notatka3, DbType.AnsiString), P(oper, DbType.AnsiString), P(operPoufny, DbType.AnsiString), P(dataOtw, DbType.DateTime)));
            return true;
        }

        /// <summary>Zapisuje zmiany notatki (klucz bez zmian).</summary>
        public bool Modyfikuj()
        {
            // The same parameter list as the insert is reused, but @0–@2 appear only in the WHERE
            // clause, so the key columns are never changed.
            baza.PolBezW("update XNotatnik set SyKth=@3, Aktywna=@4, Poufna=@5, GrNotatek=@6, Notatka1=@7, Notatka2=@8, Notatka3=@9, Oper=@10, OperPoufny=@11, DataOtw=@12 where SySlow=@0 AND SyKlucz=@1 AND SyNotatki=@2",
                Razem(P(sySlow, DbType.AnsiString), P(syKlucz, DbType.AnsiString), P(syNotatki, DbType.AnsiString), P(syKth, DbType.AnsiString), P(aktywna, DbType.Boolean), P(poufna, DbType.Boolean), P(grNotatek, DbType.AnsiString), P(notatka1, DbType.AnsiString), P(notatka2, DbType.AnsiString), P(notatka3, DbType.AnsiString), P(oper, DbType.AnsiString), P(operPoufny, DbType.AnsiString), P(dataOtw, DbType.DateTime)));
            return true;
        }

        public bool Usun()
        {
            // Deletes the single note identified by the three key parts, and always returns true.
            baza.PolBezW("delete from XNotatnik where SySlow=@0 AND SyKlucz=@1 AND SyNotatki=@2", Razem(P(sySlow, DbType.AnsiString), P(syKlucz, DbType.AnsiString), P(syNotatki, DbType.AnsiString)));
            return true;
        }
    }
}
