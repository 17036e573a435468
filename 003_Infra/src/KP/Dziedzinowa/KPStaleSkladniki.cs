// Klasa dziedzinowa tabeli KPStaleSkladniki (stały składnik płacy umowy). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL ImportMagic), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Stały składnik płacy umowy (tabela KPStaleSkladniki); klucz: NrEwid, TypUmowy, NrUmowy, KodSkladnika, Identyfikator.</summary>
    [InitDb]
    [InitUpr]
    public class KPStaleSkladniki
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPStaleSkladniki w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, TypUmowy, NrUmowy, KodSkladnika, Identyfikator, OdDnia, DoDnia, Wartosc, SyWaluty, IndeksK, Kategor, CzyWartoscWgTabeli, Oper, DataCzas";

        public int? nrEwid = null;
        public char? typUmowy = null;
        public string nrUmowy = "";
        public string kodSkladnika = "";
        public int? identyfikator = null;
        public DateTime? odDnia = null;
        public DateTime? doDnia = null;
        public decimal? wartosc = null;
        public string syWaluty = "";
        public int? indeksK = null;
        public string kategor = "";
        public bool? czyWartoscWgTabeli = null;
        public string oper = "";
        public DateTime? dataCzas = null;

        public KPStaleSkladniki() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        private static object[] Razem(params object[][] czesci) { List<object> w = new List<object>(); foreach (object[] c in czesci) w.AddRange(c); return w.ToArray(); }
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Czy umowa ma już składnik o kodzie (poza pozycją o identyfikatorze pominIdentyfikator).</summary>
        public static bool CzyIstniejeSkladnikDlaUmowy(UmowaIdentyfikator umowa, string kodSkladnika, int pominIdentyfikator)
        {
            return baza.PolDajInt("select count(*) from KPStaleSkladniki where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND KodSkladnika=@3 AND Identyfikator<>@4",
                Razem(P(umowa.NrEwid, DbType.Int32), P(umowa.TypUmowyKod, DbType.AnsiStringFixedLength), P(umowa.NrUmowy, DbType.AnsiString), P(kodSkladnika, DbType.AnsiString), P(pominIdentyfikator, DbType.Int32))) > 0;
        }

        /// <summary>Następny identyfikator składnika (największy + 1).</summary>
        public int DajNumerKolejny()
        {
            return baza.PolDajInt("select coalesce(max(Identyfikator), 0) + 1 from KPStaleSkladniki");
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPStaleSkladniki (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13)",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(kodSkladnika, DbType.AnsiString), P(identyfikator, DbType.Int32), P(odDnia, DbType.DateTime), P(doDnia, DbType.DateTime), P(wartosc, DbType.Decimal), P(syWaluty, DbType.AnsiString), P(indeksK, DbType.Int32), P(kategor, DbType.AnsiString), P(czyWartoscWgTabeli, DbType.Boolean), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }
    }
}
