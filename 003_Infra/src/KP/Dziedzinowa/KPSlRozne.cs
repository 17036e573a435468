// Klasa dziedzinowa tabeli KPSlRozne (pozycja słowników różnych kadr i płac (obszar SymbSlow, kod)). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL ImportMagic), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Pozycja słowników różnych kadr i płac (obszar SymbSlow, kod) (tabela KPSlRozne); klucz: SymbSlow, Kod.</summary>
    [InitDb]
    [InitUpr]
    public class KPSlRozne : IKlasaDziedzinowa
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPSlRozne w kolejności zapytań.</summary>
        internal const string Kolumny = "SymbSlow, Kod, Nazwa, KodGUS, KodZus, Opis, Domyslny, Oper, DataCzas";

        public string symbSlow = "";
        public string kod = "";
        public string nazwa = "";
        public string kodGUS = "";
        public string kodZus = "";
        public string opis = "";
        public bool? domyslny = false;
        public string oper = "";
        public DateTime? dataCzas = new DateTime(1900, 1, 1);

        public KPSlRozne() { }

        public KPSlRozne(string symbSlow, string kod, string nazwa, string kodGUS, string kodZus, string opis, bool? domyslny, string oper, DateTime? dataCzas)
        {
            this.symbSlow = symbSlow;
            this.kod = kod;
            this.nazwa = nazwa;
            this.kodGUS = kodGUS;
            this.kodZus = kodZus;
            this.opis = opis;
            this.domyslny = domyslny;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(string symbSlow, string kod)
        {
            return baza.PolDajInt("select count(*) from KPSlRozne where SymbSlow=@0 AND Kod=@1", Razem(P(symbSlow, DbType.AnsiString), P(kod, DbType.AnsiString))) > 0;
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static KPSlRozne DajObiekt(string symbSlow, string kod)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPSlRozne where SymbSlow=@0 AND Kod=@1", Razem(P(symbSlow, DbType.AnsiString), P(kod, DbType.AnsiString)));
            return dt.Rows.Count == 0 ? null : DataRow2KPSlRozne(dt.Rows[0]);
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli KPSlRozne).</summary>
        public static KPSlRozne DataRow2KPSlRozne(DataRow dr)
        {
            KPSlRozne o = new KPSlRozne();
            DataColumnCollection c = dr.Table.Columns;
            if (c.Contains("SymbSlow") && !dr.IsNull("SymbSlow")) o.symbSlow = Convert.ToString(dr["SymbSlow"]).Trim();
            if (c.Contains("Kod") && !dr.IsNull("Kod")) o.kod = Convert.ToString(dr["Kod"]).Trim();
            if (c.Contains("Nazwa") && !dr.IsNull("Nazwa")) o.nazwa = Convert.ToString(dr["Nazwa"]).Trim();
            if (c.Contains("KodGUS") && !dr.IsNull("KodGUS")) o.kodGUS = Convert.ToString(dr["KodGUS"]).Trim();
            if (c.Contains("KodZus") && !dr.IsNull("KodZus")) o.kodZus = Convert.ToString(dr["KodZus"]).Trim();
            if (c.Contains("Opis") && !dr.IsNull("Opis")) o.opis = Convert.ToString(dr["Opis"]).Trim();
            if (c.Contains("Domyslny") && !dr.IsNull("Domyslny")) o.domyslny = Convert.ToBoolean(dr["Domyslny"]);
            if (c.Contains("Oper") && !dr.IsNull("Oper")) o.oper = Convert.ToString(dr["Oper"]).Trim();
            if (c.Contains("DataCzas") && !dr.IsNull("DataCzas")) o.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return o;
        }

        /// <summary>Pierwsza pozycja obszaru słownika o podanej nazwie; brak - null.</summary>
        public static KPSlRozne DajObiektPoNazwie(string symbSlow, string nazwa)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPSlRozne where SymbSlow=@0 AND Nazwa=@1 order by Kod", Razem(P(symbSlow, DbType.AnsiString), P(nazwa, DbType.String)));
            return dt.Rows.Count == 0 ? null : DataRow2KPSlRozne(dt.Rows[0]);
        }

        /// <summary>Największy kod liczbowy słowników różnych (autonumeracja kodów); brak - null.</summary>
        public static int? DajOstatniKodAutonumer()
        {
            int? ostatni = null;
            foreach (DataRow r in baza.PolDajDT_DA("select Kod from KPSlRozne").Rows)
            {
                int k;
                if (int.TryParse(Convert.ToString(r[0]).Trim(), out k) && (ostatni == null || k > ostatni)) ostatni = k;
            }
            return ostatni;
        }

        /// <summary>Pozycje obszaru słownika (kolumny tabeli KPSlRozne), wg kodu.</summary>
        public static DataTable DajWszystkoSymbSlow(string symbSlow)
        {
            return baza.PolDajDT_DA("select " + Kolumny + " from KPSlRozne where SymbSlow=@0 order by Kod", P(symbSlow, DbType.AnsiString));
        }

        /// <summary>Pozycje obszaru słownika do tabeli KPSlRozne podanego DataSetu.</summary>
        public static void DajWszystkoSymbSlow(string symbSlow, DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPSlRozne where SymbSlow=@0 order by Kod", "KPSlRozne", ds, P(symbSlow, DbType.AnsiString));
        }

        /// <summary>Pozycje słowników o symbolu pasującym do maski (LIKE) do tabeli KPSlRozne podanego DataSetu.</summary>
        public static void DajWszystkoSymbSlowMaska(string maska, DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPSlRozne where SymbSlow like @0 order by SymbSlow, Kod", "KPSlRozne", ds, P(maska, DbType.AnsiString));
        }

        /// <summary>Kod pierwszej pozycji obszaru słownika o podanej nazwie; brak - null.</summary>
        public static string DajKodDlaNazwy(string symbSlow, string nazwa)
        {
            KPSlRozne o = DajObiektPoNazwie(symbSlow, nazwa);
            return o == null ? null : o.kod;
        }

        /// <summary>Kod pierwszej pozycji słowników pasujących do maski (LIKE) o podanej nazwie; brak - null.</summary>
        public static string DajKodDlaNazwyIMaski(string maskaSymbSlow, string nazwa)
        {
            DataTable dt = baza.PolDajDT_DA("select Kod from KPSlRozne where SymbSlow like @0 AND Nazwa=@1 order by SymbSlow, Kod", Razem(P(maskaSymbSlow, DbType.AnsiString), P(nazwa, DbType.String)));
            return dt.Rows.Count == 0 ? null : Convert.ToString(dt.Rows[0][0]).Trim();
        }

        /// <summary>Pozycja domyślna obszaru słownika; brak - null.</summary>
        public static KPSlRozne DajObiektDomyslny(string symbSlow)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPSlRozne where SymbSlow=@0 AND Domyslny=@1 order by Kod", Razem(P(symbSlow, DbType.AnsiString), P(true, DbType.Boolean)));
            return dt.Rows.Count == 0 ? null : DataRow2KPSlRozne(dt.Rows[0]);
        }

        /// <summary>Zdejmuje znacznik domyślności z pozycji obszaru słownika.</summary>
        public static void WyczyscDomyslnePozycje(string symbSlow)
        {
            baza.PolBezW("update KPSlRozne set Domyslny=@1 where SymbSlow=@0", Razem(P(symbSlow, DbType.AnsiString), P(false, DbType.Boolean)));
        }

        #endregion

        #region IKlasaDziedzinowa
        // Klucz pozycji w polu słownika (ProstySlownikKontrolka, CzlonPrzed = symbol słownika): symbol i kod razem.

        /// <summary>Pozycja o kluczu symbol + kod; brak - null.</summary>
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPSlRozne where CONCAT(SymbSlow, Kod)=@0", P((klucz ?? "").Replace("\n", ""), DbType.AnsiString));
            return dt.Rows.Count == 0 ? null : DataRow2KPSlRozne(dt.Rows[0]);
        }

        public bool I_SprawdzPoprawnosc(string klucz)
        {
            return I_PobierzObiekt(klucz) != null;
        }

        public string I_PobierzOpis(string klucz)
        {
            KPSlRozne o = (KPSlRozne)I_PobierzObiekt(klucz);
            return o == null ? "" : o.nazwa;
        }

        public string I_DajKlucz()
        {
            return symbSlow + kod;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPSlRozne (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8)",
                Razem(P(symbSlow, DbType.AnsiString), P(kod, DbType.AnsiString), P(nazwa, DbType.AnsiString), P(kodGUS, DbType.AnsiString), P(kodZus, DbType.AnsiString), P(opis, DbType.AnsiString), P(domyslny ?? false, DbType.Boolean), P(oper, DbType.AnsiString), P(dataCzas ?? DateTime.Now, DbType.DateTime)));
            return true;
        }

        /// <summary>Zmienia pola wiersza o kluczu (SymbSlow, Kod).</summary>
        public bool Modyfikuj()
        {
            baza.PolBezW("update KPSlRozne set Nazwa=@2, KodGUS=@3, KodZus=@4, Opis=@5, Domyslny=@6, Oper=@7, DataCzas=@8 where SymbSlow=@0 AND Kod=@1",
                Razem(P(symbSlow, DbType.AnsiString), P(kod, DbType.AnsiString), P(nazwa, DbType.AnsiString), P(kodGUS, DbType.AnsiString), P(kodZus, DbType.AnsiString), P(opis, DbType.AnsiString), P(domyslny ?? false, DbType.Boolean), P(oper, DbType.AnsiString), P(dataCzas ?? DateTime.Now, DbType.DateTime)));
            return true;
        }

        /// <summary>Usuwa wiersz o kluczu (SymbSlow, Kod).</summary>
        public bool Usun()
        {
            baza.PolBezW("delete from KPSlRozne where SymbSlow=@0 AND Kod=@1", Razem(P(symbSlow, DbType.AnsiString), P(kod, DbType.AnsiString)));
            return true;
        }
    }
}
