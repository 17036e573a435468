// Klasa dziedzinowa tabeli KPSlStPr (stanowisko pracy (obszar słownika SySlow, np. XSS, kod)). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL ImportMagic), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Slowniki
{
    /// <summary>Stanowisko pracy (obszar słownika SySlow, np. XSS, kod) (tabela KPSlStPr); klucz: SySlow, Kod.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPSlStPr : Infra.Standardy.IKlasaDziedzinowa, Infra.Standardy.INazwaSkr
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        /// <summary>
        /// Every query and save reads baza, so this must be called before any of them.
        /// </summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPSlStPr w kolejności zapytań.</summary>
        internal const string Kolumny = "SySlow, Kod, Nazwa, NazwaSkr, RodzajStPr, Waga, Oper, DataCzas";

        /// <summary>
        /// With kod, forms the key that Modyfikuj, Usun and I_DajKlucz use.
        /// </summary>
        public string sySlow = "";
        public string kod = "";
        public string nazwa = "";
        public string nazwaSkr = "";
        /// <summary>
        /// Stored as a one-character string through P and read back with Znak.
        /// </summary>
        public char rodzajStPr = ' ';
        public int waga = 0;
        public string oper = "";
        /// <summary>
        /// This default is also what DajObiekt and DataRow2KPSlStPr assign for a null DataCzas, so
        /// a new object and a row without a timestamp look alike.
        /// </summary>
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public KPSlStPr() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        /// <summary>
        /// Takes the first character of the value's text; null, DBNull and empty text all give a
        /// space, the same as the field default.
        /// </summary>
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(string sySlow, string kod)
        {
            // Any count above zero means the key exists. Null arguments are bound as they are,
            // whereas DajObiekt first turns them into empty text.
            return baza.PolDajInt("select count(*) from KPSlStPr where SySlow=@0 AND Kod=@1", Razem(P(sySlow, DbType.AnsiString), P(kod, DbType.AnsiString))) > 0;
        }

        /// <summary>Stanowisko o kluczu; brak - null.</summary>
        public static KPSlStPr DajObiekt(string sySlow, string kod)
        {
            // Null key parts become empty text before binding.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPSlStPr where SySlow=@0 AND Kod=@1", Razem(P(sySlow ?? "", DbType.AnsiString), P(kod ?? "", DbType.AnsiString)));
            // An unknown key gives null; otherwise only the first returned row is read.
            if (dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            // Unlike DataRow2KPSlStPr, text columns are not trimmed here, so padded values keep
            // their trailing spaces.
            return new KPSlStPr { sySlow = Convert.ToString(r["SySlow"]), kod = Convert.ToString(r["Kod"]), nazwa = Convert.ToString(r["Nazwa"]),
                nazwaSkr = Convert.ToString(r["NazwaSkr"]), rodzajStPr = Znak(r["RodzajStPr"]), waga = r.IsNull("Waga") ? 0 : Convert.ToInt32(r["Waga"]),
                oper = Convert.ToString(r["Oper"]), dataCzas = r.IsNull("DataCzas") ? new DateTime(1900, 1, 1) : Convert.ToDateTime(r["DataCzas"]) };
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli KPSlStPr).</summary>
        public static KPSlStPr DataRow2KPSlStPr(DataRow r)
        {
            // Text columns other than Oper are trimmed, a null Waga becomes 0, and a null DataCzas
            // becomes the default date.
            return new KPSlStPr { sySlow = Convert.ToString(r["SySlow"]).Trim(), kod = Convert.ToString(r["Kod"]).Trim(), nazwa = Convert.ToString(r["Nazwa"]).Trim(),
                nazwaSkr = Convert.ToString(r["NazwaSkr"]).Trim(), rodzajStPr = Znak(r["RodzajStPr"]), waga = r.IsNull("Waga") ? 0 : Convert.ToInt32(r["Waga"]),
                oper = Convert.ToString(r["Oper"]), dataCzas = r.IsNull("DataCzas") ? new DateTime(1900, 1, 1) : Convert.ToDateTime(r["DataCzas"]) };
        }

        /// <summary>Stanowiska obszaru słownika do tabeli "KPSlStPr" zbioru danych, wg kodu.</summary>
        public static DataSet DajObszarSlownika(string sySlow, DataSet ds)
        {
            // Rows land in table "KPSlStPr" of the given DataSet, which is also returned so the
            // call can be chained.
            baza.PolDajDS_DA("select " + Kolumny + " from KPSlStPr where SySlow=@0 order by Kod", "KPSlStPr", ds, P(sySlow, DbType.AnsiString));
            return ds;
        }

        /// <summary>Wszystkie stanowiska słownika do tabeli "KPSlStPr" zbioru danych, wg obszaru i kodu.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPSlStPr order by SySlow, Kod", "KPSlStPr", ds);
            return ds;
        }

        /// <summary>Nazwy skrócone stanowisk pracy słownika (różne, wg nazwy), do podpowiedzi.</summary>
        public static string[] DajNazwySkrStanowiskPracy()
        {
            // Null and blank short names are excluded in SQL, and the returned names are trimmed
            // afterwards.
            DataTable dt = baza.PolDajDT_DA("select distinct NazwaSkr from KPSlStPr where NazwaSkr is not null AND NazwaSkr<>'' order by NazwaSkr");
            List<string> w = new List<string>();
            foreach (DataRow r in dt.Rows) w.Add(Convert.ToString(r[0]).Trim());
            return w.ToArray();
        }

        #endregion

        /// <summary>Zapisuje pola wiersza o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            // Key values @0 and @1 appear only in the where clause, so this never changes SySlow
            // or Kod. Parameter order matches Dopisz. Returns true without inspecting how many
            // rows matched.
            baza.PolBezW("update KPSlStPr set Nazwa=@2, NazwaSkr=@3, RodzajStPr=@4, Waga=@5, Oper=@6, DataCzas=@7 where SySlow=@0 AND Kod=@1",
                Razem(P(sySlow, DbType.AnsiString), P(kod, DbType.AnsiString), P(nazwa, DbType.AnsiString), P(nazwaSkr, DbType.AnsiString), P(rodzajStPr, DbType.AnsiStringFixedLength), P(waga, DbType.Int32), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }

        /// <summary>Usuwa wiersz o kluczu obiektu.</summary>
        public bool Usun()
        {
            // Returns true without inspecting how many rows were deleted.
            baza.PolBezW("delete from KPSlStPr where SySlow=@0 AND Kod=@1", Razem(P(sySlow, DbType.AnsiString), P(kod, DbType.AnsiString)));
            return true;
        }

        #region IKlasaDziedzinowa (klucz: obszar słownika i kod, rozdzielone znakiem XKPConst.ZnakiCzlonyKluczaPSK)

        private static string[] Czlony(string klucz)
        {
            // Splits into at most two parts, so everything after the first separator stays in the
            // second part. A kod that itself contains a separator still comes back whole; a key
            // with no separator gives one part.
            return (klucz ?? "").Split(Infra.XInfra.XKP.XKPConst.ZnakiCzlonyKluczaPSK, 2, StringSplitOptions.None);
        }

        public Infra.Standardy.IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            string[] c = Czlony(klucz);
            // A key without a separator gives null without querying.
            return c.Length < 2 ? null : DajObiekt(c[0], c[1]);
        }

        public bool I_SprawdzPoprawnosc(string klucz)
        {
            string[] c = Czlony(klucz);
            // Requires exactly two parts, which Czlony returns whenever a separator is present.
            return c.Length == 2 && CzyIstnieje(c[0], c[1]);
        }

        public string I_PobierzOpis(string klucz)
        {
            KPSlStPr k = I_PobierzObiekt(klucz) as KPSlStPr;
            // The description is the short name as DajObiekt reads it, untrimmed; an unknown key
            // gives empty text.
            return k == null ? "" : k.nazwaSkr;
        }

        /// <summary>Nazwa skrócona (analityka w tablicy konwersji obiekty - konto).</summary>
        public string DajNazweSkr() { return nazwaSkr.Trim(); }

        public string I_DajKlucz()
        {
            // Joins the key with the first separator character, the reverse of Czlony. Example:
            // sySlow "XSS" and kod "01" with separator c give "XSS", c, "01" as one string.
            return sySlow + Infra.XInfra.XKP.XKPConst.ZnakiCzlonyKluczaPSK[0] + kod;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            // Values are bound in Kolumny order, @0 to @7; like Modyfikuj, it returns true without
            // checking the result.
            baza.PolBezW("insert into KPSlStPr (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7)",
                Razem(P(sySlow, DbType.AnsiString), P(kod, DbType.AnsiString), P(nazwa, DbType.AnsiString), P(nazwaSkr, DbType.AnsiString), P(rodzajStPr, DbType.AnsiStringFixedLength), P(waga, DbType.Int32), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }
    }
}
