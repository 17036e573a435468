// Klasa dziedzinowa tabeli KPWyplatyWzorce (wzorce list płac: dla każdego zestawu składników -
// absencje A, czas pracy E, pożyczki P, stałe S (typ S i typ U), umowy U, zasiłki i ubezpieczenia Z -
// jak je brać do listy: '0' wcale, '1' wszystkie, '2' tylko wskazane w składnikach wzorca).
// Brakowała w częściach; pola i metody z wywołań (CntrlListaPlac: wzorce i etapy generowania listy).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Wzorzec listy płac; klucz: WzorzecLP.</summary>
    [InitDb, InitUpr]
    public class KPWyplatyWzorce
    {
        private static DostepBd baza;
        private static Uprawnienia upr;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        internal const string Kolumny = "WzorzecLP, Opis, RejestrLP, JakZSA, JakZSE, JakZSP, JakZSS_typS, JakZSS_typU, JakZSU, JakZSZ, Oper, DataCzas";

        public string wzorzecLP;
        public string opis;
        public char? rejestrLP;
        public char jakZSA = '0';
        public char jakZSE = '0';
        public char jakZSP = '0';
        public char jakZSS_typS = '0';
        public char jakZSS_typU = '0';
        public char jakZSU = '0';
        public char jakZSZ = '0';
        public string oper;
        public DateTime? dataCzas;

        private static object[] P(object w, DbType t, int r) { return new object[] { w ?? DBNull.Value, t, r }; }
        private static object[] Tekst(string s) { return P(s, DbType.AnsiString, Math.Max(1, (s ?? "").Length)); }
        private static object[] Znak(char? c) { return P(c.HasValue ? (object)c.Value.ToString() : null, DbType.AnsiStringFixedLength, 1); }
        private static char ZnakZ(DataRow dr, string k) { string s = dr.IsNull(k) ? "" : Convert.ToString(dr[k]); return s.Length == 0 ? '0' : s[0]; }

        /// <summary>Obiekt z wiersza tabeli KPWyplatyWzorce.</summary>
        public static KPWyplatyWzorce DataRow2KPWyplatyWzorce(DataRow dr)
        {
            string rej = dr.IsNull("RejestrLP") ? "" : Convert.ToString(dr["RejestrLP"]);
            return new KPWyplatyWzorce
            {
                wzorzecLP = Convert.ToString(dr["WzorzecLP"]).TrimEnd(),
                opis = dr.IsNull("Opis") ? null : Convert.ToString(dr["Opis"]),
                rejestrLP = rej.Length == 0 ? (char?)null : rej[0],
                jakZSA = ZnakZ(dr, "JakZSA"),
                jakZSE = ZnakZ(dr, "JakZSE"),
                jakZSP = ZnakZ(dr, "JakZSP"),
                jakZSS_typS = ZnakZ(dr, "JakZSS_typS"),
                jakZSS_typU = ZnakZ(dr, "JakZSS_typU"),
                jakZSU = ZnakZ(dr, "JakZSU"),
                jakZSZ = ZnakZ(dr, "JakZSZ"),
                oper = dr.IsNull("Oper") ? null : Convert.ToString(dr["Oper"]),
                dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : Convert.ToDateTime(dr["DataCzas"]),
            };
        }

        /// <summary>Wzorzec o symbolu; brak - null.</summary>
        public static KPWyplatyWzorce DajObiekt(string wzorzecLP)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPWyplatyWzorce where WzorzecLP=@0", Tekst(wzorzecLP));
            return dt.Rows.Count == 0 ? null : DataRow2KPWyplatyWzorce(dt.Rows[0]);
        }

        /// <summary>Czy istnieje wzorzec o symbolu.</summary>
        public static bool CzyIstnieje(string wzorzecLP)
        {
            return baza.PolDajInt("select count(*) from KPWyplatyWzorce where WzorzecLP=@0", Tekst(wzorzecLP)) > 0;
        }

        /// <summary>Wzorce do tabeli KPWyplatyWzorce zbioru danych.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            return baza.PolDajDS_DA("select " + Kolumny + " from KPWyplatyWzorce order by WzorzecLP", "KPWyplatyWzorce", ds);
        }

        private object[] Wartosci()
        {
            return Razem(Tekst(wzorzecLP), Tekst(opis), Znak(rejestrLP), Znak(jakZSA), Znak(jakZSE), Znak(jakZSP), Znak(jakZSS_typS), Znak(jakZSS_typU),
                Znak(jakZSU), Znak(jakZSZ), Tekst(upr != null ? upr.Login : oper));
        }

        /// <summary>Dopisuje wzorzec; DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPWyplatyWzorce (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, GetDate())", Wartosci());
            return true;
        }

        /// <summary>Zapisuje zmiany wzorca o symbolu wzorzecLP.</summary>
        public bool Modyfikuj()
        {
            baza.PolBezW("update KPWyplatyWzorce set Opis=@1, RejestrLP=@2, JakZSA=@3, JakZSE=@4, JakZSP=@5, JakZSS_typS=@6, JakZSS_typU=@7, JakZSU=@8, JakZSZ=@9, Oper=@10, DataCzas=GetDate() where WzorzecLP=@0", Wartosci());
            return true;
        }

        /// <summary>Usuwa wzorzec.</summary>
        public void Usun()
        {
            baza.PolBezW("delete from KPWyplatyWzorce where WzorzecLP=@0", Tekst(wzorzecLP));
        }
    }
}
