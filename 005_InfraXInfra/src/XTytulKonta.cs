// Klasa dziedzinowa tabeli XTytulKonta (tytuł rachunku bankowego). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL ImportMagic), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra
{
    /// <summary>Tytuł rachunku bankowego (tabela XTytulKonta); klucz: KodTytuluKonta.</summary>
    [InitDb]
    [InitUpr]
    public class XTytulKonta
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli XTytulKonta w kolejności zapytań.</summary>
        internal const string Kolumny = "KodTytuluKonta, Opis, Oper, DataCzas";

        public string syTytulu = "";
        public string opis = "";
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public XTytulKonta() { }

        public XTytulKonta(string syTytulu, string opis, string oper, DateTime dataCzas)
        {
            this.syTytulu = syTytulu;
            this.opis = opis;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static XTytulKonta DajObiekt(string syTytulu)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XTytulKonta where KodTytuluKonta=@0", Razem(P(syTytulu, DbType.AnsiString)));
            return dt.Rows.Count == 0 ? null : DataRow2XTytulKonta(dt.Rows[0]);
        }

        /// <summary>Wszystkie tytuły kont (wg symbolu) do tabeli "XTytulKonta".</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from XTytulKonta order by KodTytuluKonta", "XTytulKonta", ds);
            return ds;
        }

        /// <summary>Czy istnieje tytuł o symbolu.</summary>
        public static bool CzyIstnieje(string syTytulu)
        {
            return baza.PolDajInt("select count(*) from XTytulKonta where KodTytuluKonta=@0", Razem(P(syTytulu, DbType.AnsiString))) > 0;
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli XTytulKonta).</summary>
        public static XTytulKonta DataRow2XTytulKonta(DataRow dr)
        {
            XTytulKonta o = new XTytulKonta();
            DataColumnCollection c = dr.Table.Columns;
            if (c.Contains("KodTytuluKonta") && !dr.IsNull("KodTytuluKonta")) o.syTytulu = Convert.ToString(dr["KodTytuluKonta"]).Trim();
            if (c.Contains("Opis") && !dr.IsNull("Opis")) o.opis = Convert.ToString(dr["Opis"]).Trim();
            if (c.Contains("Oper") && !dr.IsNull("Oper")) o.oper = Convert.ToString(dr["Oper"]).Trim();
            if (c.Contains("DataCzas") && !dr.IsNull("DataCzas")) o.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return o;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into XTytulKonta (" + Kolumny + ") values (@0, @1, @2, @3)",
                Razem(P(syTytulu, DbType.AnsiString), P(opis, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }

        /// <summary>Zmienia opis tytułu.</summary>
        public bool Modyfikuj()
        {
            baza.PolBezW("update XTytulKonta set Opis=@1, Oper=@2, DataCzas=@3 where KodTytuluKonta=@0",
                Razem(P(syTytulu, DbType.AnsiString), P(opis, DbType.AnsiString), P(upr != null ? upr.Login : oper, DbType.AnsiString), P(DateTime.Now, DbType.DateTime)));
            return true;
        }

        /// <summary>Usuwa tytuł.</summary>
        public bool Usun()
        {
            baza.PolBezW("delete from XTytulKonta where KodTytuluKonta=@0", Razem(P(syTytulu, DbType.AnsiString)));
            return true;
        }
    }
}
