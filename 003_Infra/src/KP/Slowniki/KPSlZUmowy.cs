// Klasa dziedzinowa tabeli KPSlZUmowy (sposób zakończenia umowy wg stanu ustawy (typ umowy, kod, data zmiany ustawy)). Brakowała w częściach; pola z przypisań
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
    /// <summary>Sposób zakończenia umowy wg stanu ustawy (typ umowy, kod, data zmiany ustawy) (tabela KPSlZUmowy); klucz: TypUmowy, Kod, DataZmUstawy.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPSlZUmowy
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPSlZUmowy w kolejności zapytań.</summary>
        internal const string Kolumny = "TypUmowy, Kod, DataZmUstawy, Nazwa, PodstPrawna, TrybZakoncz, Oper, DataCzas";

        public char typUmowy = ' ';
        public string kod = "";
        public DateTime dataZmUstawy = new DateTime(1900, 1, 1);
        public string nazwa = "";
        public string podstPrawna = "";
        public char trybZakoncz = ' ';
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public KPSlZUmowy() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(char typUmowy, string kod, DateTime dataZmUstawy)
        {
            return baza.PolDajInt("select count(*) from KPSlZUmowy where TypUmowy=@0 AND Kod=@1 AND DataZmUstawy=@2", Razem(P(typUmowy, DbType.AnsiStringFixedLength), P(kod, DbType.AnsiString), P(dataZmUstawy, DbType.DateTime))) > 0;
        }

        /// <summary>Wersja kodu (typ umów, kod) obowiązująca w dniu: najmłodsza z DataZmUstawy nie późniejszą niż data; brak - null.</summary>
        public static KPSlZUmowy DajNajmlodszyObiektDoDaty(char typUmowy, string kod, DateTime data)
        {
            DataTable dt = baza.PolDajDT_DA("select TypUmowy, Kod, DataZmUstawy, Nazwa from KPSlZUmowy where TypUmowy=@0 AND Kod=@1 AND DataZmUstawy<=@2 order by DataZmUstawy desc",
                Razem(P(typUmowy, DbType.AnsiStringFixedLength), P(kod ?? "", DbType.AnsiString), P(data, DbType.DateTime)));
            if (dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            return new KPSlZUmowy { typUmowy = Znak(r["TypUmowy"]), kod = Convert.ToString(r["Kod"]), dataZmUstawy = Convert.ToDateTime(r["DataZmUstawy"]), nazwa = Convert.ToString(r["Nazwa"]) };
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPSlZUmowy (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7)",
                Razem(P(typUmowy, DbType.AnsiStringFixedLength), P(kod, DbType.AnsiString), P(dataZmUstawy, DbType.DateTime), P(nazwa, DbType.AnsiString), P(podstPrawna, DbType.AnsiString), P(trybZakoncz, DbType.AnsiStringFixedLength), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }
    }
}
