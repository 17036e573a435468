// Klasa dziedzinowa tabeli KPKOPBadania (badanie lekarskie pracownika). Brakowała w częściach; pola z przypisań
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
    /// <summary>Badanie lekarskie pracownika (tabela KPKOPBadania); klucz: NrEwid, TypUmowy, NrUmowy, DataBadania, KodBadania.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPKOPBadania
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKOPBadania w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, TypUmowy, NrUmowy, DataBadania, KodBadania, WynikBadania, DataNastBad, KodNastBad, Oper, DataCzas";

        public int nrEwid = 0;
        public char typUmowy = ' ';
        public string nrUmowy = "";
        public DateTime? dataBadania = new DateTime(1900, 1, 1);
        public string kodBadania = "";
        public string wynikBadania = "";
        public DateTime? dataNastBad = null;
        public string kodNastBad = "";
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public KPKOPBadania() { }

        public KPKOPBadania(int nrEwid, char typUmowy, string nrUmowy, DateTime? dataBadania, string kodBadania, string wynikBadania, DateTime? dataNastBad, string kodNastBad, string oper, DateTime dataCzas)
        {
            this.nrEwid = nrEwid; this.typUmowy = typUmowy; this.nrUmowy = nrUmowy; this.dataBadania = dataBadania; this.kodBadania = kodBadania;
            this.wynikBadania = wynikBadania; this.dataNastBad = dataNastBad; this.kodNastBad = kodNastBad; this.oper = oper; this.dataCzas = dataCzas;
        }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int nrEwid, char typUmowy, string nrUmowy, DateTime? dataBadania, string kodBadania)
        {
            return baza.PolDajInt("select count(*) from KPKOPBadania where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataBadania=@3 AND KodBadania=@4", Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataBadania, DbType.DateTime), P(kodBadania, DbType.AnsiString))) > 0;
        }

        /// <summary>Czy kod słownika różnych (KPSlRozne) jest użyty w tabeli KPKOPBadania.</summary>
        public static bool CzyIstniejeKodBadania(string kod)
        {
            return baza.PolDajInt("select count(*) from KPKOPBadania where KodBadania=@0", P(kod, DbType.AnsiString)) > 0;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPKOPBadania (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9)",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataBadania, DbType.DateTime), P(kodBadania, DbType.AnsiString), P(wynikBadania, DbType.AnsiString), P(dataNastBad, DbType.DateTime), P(kodNastBad, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }
    }
}
