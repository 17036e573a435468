// Klasa dziedzinowa tabeli XTabVat (pozycja tabeli stawek VAT w okresie). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL ImportMagic), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.XInfra
{
    /// <summary>Pozycja tabeli stawek VAT w okresie (tabela XTabVat); klucz: OkresO, PozVat.</summary>
    [InitDb]
    [InitUpr]
    public class XTabVat
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli XTabVat w kolejności zapytań.</summary>
        internal const string Kolumny = "OkresO, PozVat, ProcVat, Oper, DataCzas";

        public int okresO = 0;
        public string pozVat = "";
        public int procVat = 0;
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public XTabVat() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        private static object[] Razem(params object[][] czesci) { List<object> w = new List<object>(); foreach (object[] c in czesci) w.AddRange(c); return w.ToArray(); }

        /// <summary>Pierwsza pozycja okresu o podanej stawce procentowej; brak - null.</summary>
        public static XTabVat DajObiekt(int okresO, int procVat)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XTabVat where OkresO=@0 AND ProcVat=@1 order by PozVat", Razem(P(okresO, DbType.Int32), P(procVat, DbType.Int32)));
            if (dt.Rows.Count == 0) return null;
            DataRow dr = dt.Rows[0];
            return new XTabVat { okresO = Convert.ToInt32(dr["OkresO"]), pozVat = Convert.ToString(dr["PozVat"]).Trim(), procVat = Convert.ToInt32(dr["ProcVat"]) };
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into XTabVat (" + Kolumny + ") values (@0, @1, @2, @3, @4)",
                Razem(P(okresO, DbType.Int32), P(pozVat, DbType.AnsiString), P(procVat, DbType.Int32), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }
    }
}
