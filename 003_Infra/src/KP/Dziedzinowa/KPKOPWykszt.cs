// Klasa dziedzinowa tabeli KPKOPWykszt (wykształcenie pracownika (szkoła główna G albo równoległa R)). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL ImportMagic), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Wykształcenie pracownika (szkoła główna G albo równoległa R) (tabela KPKOPWykszt); klucz: NrEwid, GlowneRownol, DataUkonczenia.</summary>
    [InitDb]
    [InitUpr]
    public class KPKOPWykszt
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKOPWykszt w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, GlowneRownol, DataUkonczenia, DataRozpoczecia, NazwaSzkoly, TytulNaukowy, NtSwiadectwa, KodWykszt, UkonczoneWTerminie, TrybNauki, TypSzkoly, LataStazUrlop, KodZawoduWyucz, KodSpecjalizacji, CzyZawodWykonywany, Oper, DataCzas";

        public int nrEwid = 0;
        public char glowneRownol = ' ';
        public DateTime dataUkonczenia = new DateTime(1900, 1, 1);
        public DateTime dataRozpoczecia = new DateTime(1900, 1, 1);
        public string nazwaSzkoly = "";
        public string tytulNaukowy = "";
        public string ntSwiadectwa = "";
        public string kodWykszt = "";
        public bool ukonczoneWTerminie = false;
        public char trybNauki = ' ';
        public string typSzkoly = "";
        public int lataStazUrlop = 0;
        public string kodZawoduWyucz = "";
        public string kodSpecjalizacji = "";
        public bool czyZawodWykonywany = false;
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public KPKOPWykszt() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        private static object[] Razem(params object[][] czesci) { List<object> w = new List<object>(); foreach (object[] c in czesci) w.AddRange(c); return w.ToArray(); }
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int nrEwid, char glowneRownol, DateTime dataUkonczenia)
        {
            return baza.PolDajInt("select count(*) from KPKOPWykszt where NrEwid=@0 AND GlowneRownol=@1 AND DataUkonczenia=@2", Razem(P(nrEwid, DbType.Int32), P(glowneRownol, DbType.AnsiStringFixedLength), P(dataUkonczenia, DbType.DateTime))) > 0;
        }

        /// <summary>Czy kod słownika różnych (KPSlRozne) jest użyty w tabeli KPKOPWykszt.</summary>
        public static bool CzyIstniejeKodZawodu(string kod)
        {
            return baza.PolDajInt("select count(*) from KPKOPWykszt where KodZawoduWyucz=@0", P(kod, DbType.AnsiString)) > 0;
        }

        /// <summary>Czy kod słownika różnych (KPSlRozne) jest użyty w tabeli KPKOPWykszt.</summary>
        public static bool CzyIstniejeKodWykszt(string kod)
        {
            return baza.PolDajInt("select count(*) from KPKOPWykszt where KodWykszt=@0", P(kod, DbType.AnsiString)) > 0;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPKOPWykszt (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16)",
                Razem(P(nrEwid, DbType.Int32), P(glowneRownol, DbType.AnsiStringFixedLength), P(dataUkonczenia, DbType.DateTime), P(dataRozpoczecia, DbType.DateTime), P(nazwaSzkoly, DbType.AnsiString), P(tytulNaukowy, DbType.AnsiString), P(ntSwiadectwa, DbType.AnsiString), P(kodWykszt, DbType.AnsiString), P(ukonczoneWTerminie, DbType.Boolean), P(trybNauki, DbType.AnsiStringFixedLength), P(typSzkoly, DbType.AnsiString), P(lataStazUrlop, DbType.Int32), P(kodZawoduWyucz, DbType.AnsiString), P(kodSpecjalizacji, DbType.AnsiString), P(czyZawodWykonywany, DbType.Boolean), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }
    }
}
