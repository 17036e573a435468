// Uprawnienia operatora: jego login, dostęp do bazy i prawa (ścieżki MODUL/OBSZAR/FUNKCJA[/DZIALANIE])
// wczytane z bazy (tabele Uzytkownicy i UprawnieniaUzytkownikow, 000_Infra/sql/010_uprawnienia.sql)
// albo podane w tabeli o kolumnach Permission i Given.
using System;
using System.Data;
using Infra.Bazy;

namespace Infra.Bezpieczenstwo
{
    /// <summary>
    /// Prawa zalogowanego operatora. CzyUprawniony odpowiada wpisem najbliższym pełnej ścieżce:
    /// wpis "KP" obejmuje całe poddrzewo modułu KP, wpis "KP/EKP/UPABS/USUN" z Given = 'N' odbiera
    /// tylko to działanie; ścieżka bez żadnego wpisu nie jest nadana.
    /// </summary>
    public class Uprawnienia
    {
        private readonly DataTable tabUpr;
        private readonly string opis;
        private readonly string login;
        private readonly string program;
        private readonly DataTable tabUzytkownicy;
        private DostepBd baza;

        /// <summary>
        /// Tworzy uprawnienia z podanych tabel.
        /// </summary>
        /// <param name="tabUpr">Nadane prawa: kolumna Permission (ścieżka rozdzielona '/') i Given ('T' - nadane).</param>
        /// <param name="opis">Opis (nazwa) operatora.</param>
        /// <param name="login">Login operatora.</param>
        /// <param name="program">Program, w którym operator pracuje.</param>
        /// <param name="uzytkownicy">Lista użytkowników: kolumna 0 - login, 1 - opis; null - tylko ten operator.</param>
        public Uprawnienia(DataTable tabUpr, string opis, string login, string program, DataTable uzytkownicy)
        {
            this.tabUpr = tabUpr ?? new DataTable();
            this.opis = opis ?? "";
            this.login = login ?? "";
            this.program = program ?? "";
            if (uzytkownicy == null)
            {
                uzytkownicy = new DataTable();
                uzytkownicy.Columns.Add("Login");
                uzytkownicy.Columns.Add("Opis");
                uzytkownicy.Rows.Add(this.login, this.opis);
            }
            this.tabUzytkownicy = uzytkownicy;
        }

        /// <summary>
        /// Wczytuje z bazy prawa i opis operatora oraz listę użytkowników. Nieznany login nie dostaje
        /// uprawnień: rzuca BrakUprawnienException.
        /// </summary>
        public static Uprawnienia Wczytaj(DostepBd baza, string login, string program)
        {
            DataTable uzytkownicy = baza.PolDajDT_DA("select Login, Opis from Uzytkownicy order by Login");
            DataRow uzytkownik = null;
            foreach (DataRow dr in uzytkownicy.Rows)
                if (String.Equals(dr[0].ToString(), login, StringComparison.OrdinalIgnoreCase))
                    uzytkownik = dr;
            if (uzytkownik == null)
                throw new BrakUprawnienException("Użytkownik " + login + " nie jest zarejestrowany w programie.");

            DataTable prawa = baza.PolDajDT_DA("select Uprawnienie as Permission, Nadane as Given from UprawnieniaUzytkownikow where Login = @0",
                uzytkownik[0].ToString(), DbType.AnsiString, 30);
            Uprawnienia upr = new Uprawnienia(prawa, uzytkownik[1].ToString(), uzytkownik[0].ToString(), program, uzytkownicy);
            upr.SetBaza(baza);
            return upr;
        }

        /// <summary>Login operatora (zapisywany w kolumnach Oper).</summary>
        public string Login
        {
            get { return login; }
        }

        /// <summary>Użytkownicy programu: kolumna 0 - login, 1 - opis.</summary>
        public DataTable uzytkownicy
        {
            get { return tabUzytkownicy; }
        }

        public void SetBaza(DostepBd baza)
        {
            this.baza = baza;
        }

        /// <summary>Połączenie z bazą, na którym operator pracuje.</summary>
        public DostepBd DajDostepBd()
        {
            return baza;
        }

        public bool CzyUprawniony(string modul, string obszar, string funkcja)
        {
            return CzyNadane(modul, obszar, funkcja);
        }

        public bool CzyUprawniony(string modul, string obszar, string funkcja, string dzialanie)
        {
            return CzyNadane(modul, obszar, funkcja, dzialanie);
        }

        /// <summary>
        /// Opis użytkownika o podanym loginie z listy użytkowników; login, gdy go tam nie ma.
        /// </summary>
        public string DajOpisUzytkownika(string loginUzytkownika)
        {
            if (String.IsNullOrEmpty(loginUzytkownika))
                return "";
            foreach (DataRow dr in tabUzytkownicy.Rows)
                if (String.Equals(dr[0].ToString().Trim(), loginUzytkownika.Trim(), StringComparison.OrdinalIgnoreCase)
                    && tabUzytkownicy.Columns.Count > 1 && !String.IsNullOrEmpty(dr[1].ToString()))
                    return dr[1].ToString();
            return loginUzytkownika;
        }

        /// <summary>
        /// Szuka wpisu dla pełnej ścieżki, a bez niego dla coraz krótszych; pierwszy znaleziony rozstrzyga.
        /// </summary>
        private bool CzyNadane(params string[] sciezka)
        {
            if (!tabUpr.Columns.Contains("Permission") || !tabUpr.Columns.Contains("Given"))
                return false;
            for (int n = sciezka.Length; n > 0; n--)
            {
                string klucz = String.Join("/", sciezka, 0, n);
                foreach (DataRow dr in tabUpr.Rows)
                    if (String.Equals(dr["Permission"].ToString().Trim(), klucz, StringComparison.OrdinalIgnoreCase))
                        return CzyTak(dr["Given"]);
            }
            return false;
        }

        private static bool CzyTak(object wartosc)
        {
            string s = wartosc == null ? "" : wartosc.ToString().Trim().ToUpperInvariant();
            return s == "T" || s == "TAK" || s == "Y" || s == "1" || s == "TRUE";
        }
    }
}
