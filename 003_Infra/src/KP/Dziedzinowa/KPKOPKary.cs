// Klasa dziedzinowa tabeli KPKOPKary (kara porządkowa pracownika w kartotece osobowej). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL ImportMagic), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Kara porządkowa pracownika w kartotece osobowej (tabela KPKOPKary); klucz: NrEwid, TypUmowy, NrUmowy, DataKary.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPKOPKary
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKOPKary w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, TypUmowy, NrUmowy, DataKary, RodzajKary, KodKary, Kwota, Uzasadnienie, DataPrzedawnienia, Oper, DataCzas";

        public int nrEwid = 0;
        public char typUmowy = ' ';
        public string nrUmowy = "";
        public DateTime dataKary = new DateTime(1900, 1, 1);
        public char rodzajKary = ' ';
        public string kodKary = "";
        public decimal kwota = 0;
        public string uzasadnienie = "";
        public DateTime? dataPrzedawnienia = null;
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public KPKOPKary() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int nrEwid, char typUmowy, string nrUmowy, DateTime dataKary)
        {
            return baza.PolDajInt("select count(*) from KPKOPKary where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataKary=@3", Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataKary, DbType.DateTime))) > 0;
        }

        /// <summary>Czy kod słownika różnych (KPSlRozne) jest użyty w tabeli KPKOPKary.</summary>
        public static bool CzyIstniejeKodKary(string kod)
        {
            return baza.PolDajInt("select count(*) from KPKOPKary where KodKary=@0", P(kod, DbType.AnsiString)) > 0;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPKOPKary (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10)",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataKary, DbType.DateTime), P(rodzajKary, DbType.AnsiStringFixedLength), P(kodKary, DbType.AnsiString), P(kwota, DbType.Decimal), P(uzasadnienie, DbType.AnsiString), P(dataPrzedawnienia, DbType.DateTime), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }
    }
}
