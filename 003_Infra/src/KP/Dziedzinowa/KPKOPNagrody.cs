// Klasa dziedzinowa tabeli KPKOPNagrody (nagroda pracownika w kartotece osobowej). Brakowała w częściach; pola z przypisań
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
    /// <summary>Nagroda pracownika w kartotece osobowej (tabela KPKOPNagrody); klucz: NrEwid, TypUmowy, NrUmowy, DataNagrody.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPKOPNagrody
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKOPNagrody w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, TypUmowy, NrUmowy, DataNagrody, RodzajNagrody, KodNagrody, Kwota, Uzasadnienie, Oper, DataCzas";

        public int nrEwid = 0;
        public char typUmowy = ' ';
        public string nrUmowy = "";
        public DateTime dataNagrody = new DateTime(1900, 1, 1);
        public char rodzajNagrody = ' ';
        public string kodNagrody = "";
        public decimal kwota = 0;
        public string uzasadnienie = "";
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public KPKOPNagrody() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int nrEwid, char typUmowy, string nrUmowy, DateTime dataNagrody)
        {
            return baza.PolDajInt("select count(*) from KPKOPNagrody where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataNagrody=@3", Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataNagrody, DbType.DateTime))) > 0;
        }

        /// <summary>Czy kod słownika różnych (KPSlRozne) jest użyty w tabeli KPKOPNagrody.</summary>
        public static bool CzyIstniejeKodNagrody(string kod)
        {
            return baza.PolDajInt("select count(*) from KPKOPNagrody where KodNagrody=@0", P(kod, DbType.AnsiString)) > 0;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPKOPNagrody (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9)",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataNagrody, DbType.DateTime), P(rodzajNagrody, DbType.AnsiStringFixedLength), P(kodNagrody, DbType.AnsiString), P(kwota, DbType.Decimal), P(uzasadnienie, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }
    }
}
