// Klasa dziedzinowa tabeli KPSlTytUZUSDef (definicje składek tytułu ubezpieczenia ZUS: składniki płac składki
// ubezpieczonego i płatnika, dni ubezpieczenia, klucz podstawy; od OdDnia). Brakowała w częściach; pola
// z wywołań CntrlKPSlTytUZUSDef, metody z wywołań okna słownika tytułów (CntrlKPSLTytUZUS.OdswiezDS).
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// Definitions are keyed by KodUbZUS, TypSkladki and OdDnia. Each OdDnia opens a period for its
    /// title and contribution type that lasts until the next later OdDnia, which is how
    /// DajObiektDoDaty reads them.
    /// </summary>
    [InitDb]
    public class KPSlTytUZUSDef
    {
        /// <summary>
        /// Set through SetBaza; every query and save reads it, so it must be set first.
        /// </summary>
        private static DostepBd baza = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public string kodUbZUS = "";
        public string typSkladki = "";
        /// <summary>
        /// Nullable. A null OdDnia never satisfies the SQL date comparisons used below, and
        /// DajMaxData skips it.
        /// </summary>
        public DateTime? odDnia = null;
        public string kodDniUbezp = "";
        public string kodSklUbezp = "";
        public string kodProcSklUbezp = "";
        public string kodSklPlatnik = "";
        public string kodProcSklPlatnik = "";
        public string kluczPodstawy = "";
        public string oper = "";
        public DateTime? dataCzas = null;

        /// <summary>Wczytuje wszystkie definicje do tabeli "KPSlTytUZUSDef" zbioru danych.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            // Uses the same columns and order as Kolumny below, written out separately here.
            return baza.PolDajDS_DA("select KodUbZUS, TypSkladki, OdDnia, KodDniUbezp, KodSklUbezp, KodProcSklUbezp, KodSklPlatnik, KodProcSklPlatnik, "
                + "KluczPodstawy, Oper, DataCzas from KPSlTytUZUSDef order by KodUbZUS, TypSkladki, OdDnia", "KPSlTytUZUSDef", ds);
        }
        private const string Kolumny = "KodUbZUS, TypSkladki, OdDnia, KodDniUbezp, KodSklUbezp, KodProcSklUbezp, KodSklPlatnik, KodProcSklPlatnik, KluczPodstawy, Oper, DataCzas";

        /// <summary>Definicja z wiersza (kolumny jak w tabeli).</summary>
        public static KPSlTytUZUSDef DataRow2KPSlTytUZUSDef(DataRow r)
        {
            // Null columns become empty text, and every text column, Oper included, is trimmed.
            Func<string, string> t = k => r.IsNull(k) ? "" : Convert.ToString(r[k]).Trim();
            return new KPSlTytUZUSDef { kodUbZUS = t("KodUbZUS"), typSkladki = t("TypSkladki"), odDnia = r.IsNull("OdDnia") ? (DateTime?)null : Convert.ToDateTime(r["OdDnia"]),
                kodDniUbezp = t("KodDniUbezp"), kodSklUbezp = t("KodSklUbezp"), kodProcSklUbezp = t("KodProcSklUbezp"), kodSklPlatnik = t("KodSklPlatnik"),
                kodProcSklPlatnik = t("KodProcSklPlatnik"), kluczPodstawy = t("KluczPodstawy"), oper = t("Oper"), dataCzas = r.IsNull("DataCzas") ? (DateTime?)null : Convert.ToDateTime(r["DataCzas"]) };
        }

        private static KPSlTytUZUSDef[] Obiekty(string warunek, params object[] parametry)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPSlTytUZUSDef where " + warunek + " order by KodUbZUS, TypSkladki, OdDnia", parametry);
            KPSlTytUZUSDef[] w = new KPSlTytUZUSDef[dt.Rows.Count];
            for (int i = 0; i < w.Length; i++) w[i] = DataRow2KPSlTytUZUSDef(dt.Rows[i]);
            return w;
        }

        /// <summary>Definicje tytułu ubezpieczenia (wszystkie typy składek i daty).</summary>
        public static KPSlTytUZUSDef[] DajObiekty(string kodUbZUS)
        {
            // kodUbZUS must not be null, because its Length sets the parameter size. Math.Max
            // keeps that size at least 1, so empty text still binds.
            return Obiekty("KodUbZUS=@0", kodUbZUS, DbType.AnsiString, Math.Max(1, kodUbZUS.Length));
        }

        /// <summary>Definicje wszystkich tytułów dla typu składki.</summary>
        public static KPSlTytUZUSDef[] DajObiektyDlaTypuSkladki(string typSkladki)
        {
            return Obiekty("TypSkladki=@0", typSkladki, DbType.AnsiString, Math.Max(1, typSkladki.Length));
        }

        /// <summary>Definicje typu składki tytułów, których kod zaczyna się od podanego.</summary>
        public static KPSlTytUZUSDef[] DajObiekty_KodUbZusZaczynaSieOd_TypSkladki(string poczatekKodu, string typSkladki)
        {
            // The percent sign turns this into a prefix match: "5" becomes "5%" and matches every
            // code starting with 5. LIKE wildcards inside poczatekKodu also act as wildcards.
            string maska = poczatekKodu + "%";
            return Obiekty("KodUbZUS like @0 AND TypSkladki=@1", maska, DbType.AnsiString, maska.Length, typSkladki, DbType.AnsiString, Math.Max(1, typSkladki.Length));
        }

        /// <summary>Definicja tytułu i typu składki obowiązująca w dniu (najpóźniejsza od dnia nie późniejszego); brak - null.</summary>
        public static KPSlTytUZUSDef DajObiektDoDaty(string kodUbZUS, string typSkladki, DateTime data)
        {
            // Only definitions starting on or before data are read, sorted by OdDnia within the
            // single title and type.
            KPSlTytUZUSDef[] w = Obiekty("KodUbZUS=@0 AND TypSkladki=@1 AND OdDnia<=@2", kodUbZUS, DbType.AnsiString, Math.Max(1, kodUbZUS.Length),
                typSkladki, DbType.AnsiString, Math.Max(1, typSkladki.Length), data, DbType.DateTime, 8);
            // The last element is the latest such start. Example: definitions starting on days A <
            // B < C, with data between B and C, return rows A and B, so B wins; data before A
            // returns null.
            return w.Length == 0 ? null : w[w.Length - 1];
        }

        /// <summary>
        /// Text fields start as empty text and both dates as null.
        /// </summary>
        public KPSlTytUZUSDef() { }

        public KPSlTytUZUSDef(string kodUbZUS, string typSkladki, DateTime? odDnia, string kodDniUbezp, string kodSklUbezp, string kodProcSklUbezp,
            string kodSklPlatnik, string kodProcSklPlatnik, string kluczPodstawy, string oper, DateTime? dataCzas)
        {
            this.kodUbZUS = kodUbZUS; this.typSkladki = typSkladki; this.odDnia = odDnia; this.kodDniUbezp = kodDniUbezp; this.kodSklUbezp = kodSklUbezp;
            this.kodProcSklUbezp = kodProcSklUbezp; this.kodSklPlatnik = kodSklPlatnik; this.kodProcSklPlatnik = kodProcSklPlatnik;
            this.kluczPodstawy = kluczPodstawy; this.oper = oper; this.dataCzas = dataCzas;
        }

        private object[] Wartosci()
        {
            return new object[] { kodUbZUS, DbType.AnsiString, Math.Max(1, kodUbZUS.Length), typSkladki, DbType.AnsiString, Math.Max(1, typSkladki.Length), odDnia, DbType.DateTime, 8,
                kodDniUbezp, DbType.AnsiString, Math.Max(1, kodDniUbezp.Length), kodSklUbezp, DbType.AnsiString, Math.Max(1, kodSklUbezp.Length),
                kodProcSklUbezp, DbType.AnsiString, Math.Max(1, kodProcSklUbezp.Length), kodSklPlatnik, DbType.AnsiString, Math.Max(1, kodSklPlatnik.Length),
                kodProcSklPlatnik, DbType.AnsiString, Math.Max(1, kodProcSklPlatnik.Length), kluczPodstawy, DbType.AnsiString, Math.Max(1, kluczPodstawy.Length),
                oper, DbType.AnsiString, Math.Max(1, oper.Length), dataCzas, DbType.DateTime, 8 };
        }

        /// <summary>Dopisuje definicję.</summary>
        public void Dopisz()
        {
            // Values come from Wartosci in the same order as Kolumny.
            baza.PolBezW("insert into KPSlTytUZUSDef (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10)", Wartosci());
        }

        /// <summary>Zapisuje definicję (klucz: tytuł, typ składki, od dnia).</summary>
        public void Modyfikuj()
        {
            // @0 to @2 are the key and appear only in the where clause, so this cannot move a
            // definition to another title, type or date. That takes Usun followed by Dopisz.
            baza.PolBezW("update KPSlTytUZUSDef set KodDniUbezp=@3, KodSklUbezp=@4, KodProcSklUbezp=@5, KodSklPlatnik=@6, KodProcSklPlatnik=@7, KluczPodstawy=@8, Oper=@9, DataCzas=@10"
                + " where KodUbZUS=@0 AND TypSkladki=@1 AND OdDnia=@2", Wartosci());
        }

        /// <summary>Usuwa definicję.</summary>
        public void Usun()
        {
            // With a null odDnia, the OdDnia=@2 comparison matches no row in SQL.
            baza.PolBezW("delete from KPSlTytUZUSDef where KodUbZUS=@0 AND TypSkladki=@1 AND OdDnia=@2", kodUbZUS, DbType.AnsiString, Math.Max(1, kodUbZUS.Length),
                typSkladki, DbType.AnsiString, Math.Max(1, typSkladki.Length), odDnia, DbType.DateTime, 8);
        }

        /// <summary>Definicja o kluczu (tytuł, typ składki, od dnia); brak - null.</summary>
        public static KPSlTytUZUSDef DajObiekt(string kodUbZUS, string typSkladki, DateTime odDnia)
        {
            KPSlTytUZUSDef[] w = Obiekty("KodUbZUS=@0 AND TypSkladki=@1 AND OdDnia=@2", kodUbZUS, DbType.AnsiString, Math.Max(1, kodUbZUS.Length),
                typSkladki, DbType.AnsiString, Math.Max(1, typSkladki.Length), odDnia, DbType.DateTime, 8);
            // With the full key, the first match is returned, or null when there is none.
            return w.Length == 0 ? null : w[0];
        }

        /// <summary>Najpóźniejsza data "od dnia" definicji tytułu; brak definicji - DateTime.MinValue.</summary>
        public static DateTime DajMaxData(string kodUbZUS)
        {
            // Starts at DateTime.MinValue, so a title with no definitions, or only ones with a
            // null OdDnia, returns MinValue.
            DateTime data = DateTime.MinValue;
            // Loads every definition of the title and compares the dates here rather than asking
            // SQL for the maximum.
            foreach (KPSlTytUZUSDef d in DajObiekty(kodUbZUS))
                if (d.odDnia.HasValue && d.odDnia.Value > data) data = d.odDnia.Value;
            return data;
        }
    }
}
