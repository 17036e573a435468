// Klasa dziedzinowa tabeli KPWyplatyWzorceSkladniki (składniki płacowe wskazane we wzorcu listy płac
// dla zestawów branych wybiórczo, '2' we wzorcu). Brakowała w częściach; pola i metody z wywołań
// (CntrlListaPlac: wzorce i etapy generowania listy).
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Składnik wzorca listy płac; klucz: WzorzecLP, KodSkl.</summary>
    [InitDb, InitUpr]
    public class KPWyplatyWzorceSkladniki
    {
        private static DostepBd baza;
        private static Uprawnienia upr;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        internal const string Kolumny = "WzorzecLP, KodSkl, Oper, DataCzas";

        public string wzorzecLP;
        public string kodSkl;
        public string oper;
        public DateTime? dataCzas;

        public KPWyplatyWzorceSkladniki() { }

        public KPWyplatyWzorceSkladniki(string wzorzecLP, string kodSkl)
        {
            this.wzorzecLP = wzorzecLP;
            this.kodSkl = kodSkl;
        }

        private static object[] Tekst(string s) { return new object[] { (object)s ?? DBNull.Value, DbType.AnsiString, Math.Max(1, (s ?? "").Length) }; }

        /// <summary>Czy wzorzec ma składnik o kodzie.</summary>
        public static bool CzyIstnieje(string wzorzecLP, string kodSkl)
        {
            object[] p = new object[6];
            Tekst(wzorzecLP).CopyTo(p, 0);
            Tekst(kodSkl).CopyTo(p, 3);
            return baza.PolDajInt("select count(*) from KPWyplatyWzorceSkladniki where WzorzecLP=@0 AND KodSkl=@1", p) > 0;
        }

        /// <summary>Składniki wzorca do tabeli (KPWyplatyWzorceSkladniki).</summary>
        public static DataTable DajWszystkoWzorzecLp(string wzorzecLP, DataTable dt)
        {
            dt.Clear();
            DataSet ds = dt.DataSet;
            if (ds == null)
            {
                dt.Merge(baza.PolDajDT_DA("select " + Kolumny + " from KPWyplatyWzorceSkladniki where WzorzecLP=@0 order by KodSkl", Tekst(wzorzecLP)));
                return dt;
            }
            baza.PolDajDS_DA("select " + Kolumny + " from KPWyplatyWzorceSkladniki where WzorzecLP=@0 order by KodSkl", dt.TableName, ds, Tekst(wzorzecLP));
            return dt;
        }

        /// <summary>Usuwa wszystkie składniki wzorca.</summary>
        public static void UsunWszystkoDlaWzorcaLp(string wzorzecLP)
        {
            baza.PolBezW("delete from KPWyplatyWzorceSkladniki where WzorzecLP=@0", Tekst(wzorzecLP));
        }

        /// <summary>Dopisuje składnik wzorca; DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            object[] p = new object[9];
            Tekst(wzorzecLP).CopyTo(p, 0);
            Tekst(kodSkl).CopyTo(p, 3);
            Tekst(upr != null ? upr.Login : oper).CopyTo(p, 6);
            baza.PolBezW("insert into KPWyplatyWzorceSkladniki (" + Kolumny + ") values (@0, @1, @2, GetDate())", p);
            return true;
        }
    }
}
