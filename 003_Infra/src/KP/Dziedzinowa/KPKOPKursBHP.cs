// Klasa dziedzinowa tabeli KPKOPKursBHP (szkolenie BHP pracownika). Brakowała w częściach; pola z przypisań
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
    /// <summary>Szkolenie BHP pracownika (tabela KPKOPKursBHP); klucz: NrEwid, TypUmowy, NrUmowy, DataKursu, KodKursu.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPKOPKursBHP
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        /// <summary>
        /// Every query and command in this class uses this one static baza, so SetBaza must run
        /// before the first call. Until then baza is null and any query throws
        /// NullReferenceException. Calling it again switches the database for all callers at once.
        /// </summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>
        /// Like baza, upr is static, so one call sets it for the whole class.
        /// </summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKOPKursBHP w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, TypUmowy, NrUmowy, DataKursu, KodKursu, DataNastKursu, KodNastKursu, NrSwiadectwa, NazwaPodmiotu, Oper, DataCzas";

        /// <summary>
        /// These fields mirror the columns in Kolumny. nrEwid, typUmowy, nrUmowy, dataKursu and
        /// kodKursu together form the key that CzyIstnieje matches. dataNastKursu starts as null
        /// and is passed to P as null when it is left unset.
        /// </summary>
        public int nrEwid = 0;
        public char typUmowy = ' ';
        public string nrUmowy = "";
        public DateTime dataKursu = new DateTime(1900, 1, 1);
        public string kodKursu = "";
        public DateTime? dataNastKursu = null;
        public string kodNastKursu = "";
        public string nrSwiadectwa = "";
        public string nazwaPodmiotu = "";
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public KPKOPKursBHP() { }

        /// <summary>
        /// Arguments follow the order of Kolumny, so a new column needs a matching parameter here
        /// and a matching P call in Dopisz.
        /// </summary>
        public KPKOPKursBHP(int nrEwid, char typUmowy, string nrUmowy, DateTime dataKursu, string kodKursu, DateTime? dataNastKursu, string kodNastKursu, string nrSwiadectwa, string nazwaPodmiotu, string oper, DateTime dataCzas)
        {
            this.nrEwid = nrEwid; this.typUmowy = typUmowy; this.nrUmowy = nrUmowy; this.dataKursu = dataKursu; this.kodKursu = kodKursu; this.dataNastKursu = dataNastKursu;
            this.kodNastKursu = kodNastKursu; this.nrSwiadectwa = nrSwiadectwa; this.nazwaPodmiotu = nazwaPodmiotu; this.oper = oper; this.dataCzas = dataCzas;
        }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        /// <summary>
        /// Convert.ToString turns null and DBNull into an empty string, which yields a space.
        /// Otherwise only the first character is kept, so "UZ" gives 'U'.
        /// </summary>
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int nrEwid, char typUmowy, string nrUmowy, DateTime dataKursu, string kodKursu)
        {
            // dataKursu is compared with its time part as given, whereas UsunWpisyNieWOkresie
            // passes its dates through .Date. A value of 2021-05-10 14:00 would not match a row
            // stored as 2021-05-10 00:00.
            return baza.PolDajInt("select count(*) from KPKOPKursBHP where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataKursu=@3 AND KodKursu=@4", Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataKursu, DbType.DateTime), P(kodKursu, DbType.AnsiString))) > 0;
        }

        /// <summary>Czy kod słownika różnych (KPSlRozne) jest użyty w tabeli KPKOPKursBHP.</summary>
        public static bool CzyIstniejeKodKursuBHP(string kod)
        {
            // The count spans every employee and looks only at the KodKursu column, so a code used
            // solely as KodNastKursu gives false.
            return baza.PolDajInt("select count(*) from KPKOPKursBHP where KodKursu=@0", P(kod, DbType.AnsiString)) > 0;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            // Placeholders @0 to @10 are bound by position to the eleven Kolumny entries, so the
            // Razem arguments must keep the Kolumny order. No existence check is made here;
            // CzyIstnieje is the separate call for that. typUmowy reaches P as a char and is sent
            // as a one-character string of size 1.
            baza.PolBezW("insert into KPKOPKursBHP (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10)",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataKursu, DbType.DateTime), P(kodKursu, DbType.AnsiString), P(dataNastKursu, DbType.DateTime), P(kodNastKursu, DbType.AnsiString), P(nrSwiadectwa, DbType.AnsiString), P(nazwaPodmiotu, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }
    }
}
