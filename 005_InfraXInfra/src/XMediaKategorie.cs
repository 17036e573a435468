// Klasa dziedzinowa tabeli XMediaKategorie (kategoria mediów (kontaktów)). Brakowała w częściach; pola z przypisań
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
    /// <summary>Kategoria mediów (kontaktów) (tabela XMediaKategorie); klucz: Kategoria.</summary>
    [InitDb]
    [InitUpr]
    public class XMediaKategorie
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli XMediaKategorie w kolejności zapytań.</summary>
        internal const string Kolumny = "Kategoria, Opis, Oper, DataCzas";

        public string kategoria = "";
        public string opis = "";
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public XMediaKategorie() { }

        public XMediaKategorie(string kategoria, string opis, string oper, DateTime dataCzas)
        {
            this.kategoria = kategoria;
            this.opis = opis;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

        /// <summary>Wszystkie kategorie do tabeli "XMediaKategorie".</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            return baza.PolDajDS_DA("select " + Kolumny + " from XMediaKategorie order by Kategoria", "XMediaKategorie", ds);
        }

        public static XMediaKategorie DataRow2XMediaKategorie(DataRow dr)
        {
            return new XMediaKategorie(Convert.ToString(dr["Kategoria"]).Trim(), dr.IsNull("Opis") ? "" : Convert.ToString(dr["Opis"]),
                dr.IsNull("Oper") ? "" : Convert.ToString(dr["Oper"]), dr.IsNull("DataCzas") ? new DateTime(1900, 1, 1) : Convert.ToDateTime(dr["DataCzas"]));
        }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(string kategoria)
        {
            return baza.PolDajInt("select count(*) from XMediaKategorie where Kategoria=@0", Razem(P(kategoria, DbType.AnsiString))) > 0;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into XMediaKategorie (" + Kolumny + ") values (@0, @1, @2, @3)",
                Razem(P(kategoria, DbType.AnsiString), P(opis, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }

        /// <summary>Zapisuje opis kategorii.</summary>
        public bool Modyfikuj()
        {
            baza.PolBezW("update XMediaKategorie set Opis=@1, Oper=@2, DataCzas=@3 where Kategoria=@0",
                Razem(P(kategoria, DbType.AnsiString), P(opis, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }

        public bool Usun()
        {
            baza.PolBezW("delete from XMediaKategorie where Kategoria=@0", Razem(P(kategoria, DbType.AnsiString)));
            return true;
        }
    }
}
