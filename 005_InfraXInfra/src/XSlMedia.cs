// Klasa dziedzinowa tabeli XSlMedia (słownik rodzajów mediów (kanałów kontaktu)). Brakowała w częściach; pola z przypisań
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
    /// <summary>Słownik rodzajów mediów (kanałów kontaktu) (tabela XSlMedia); klucz: SyMedia.</summary>
    [InitDb]
    [InitUpr]
    public class XSlMedia
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli XSlMedia w kolejności zapytań.</summary>
        internal const string Kolumny = "SyMedia, Opis, Oper, DataCzas";

        public string syMedia = "";
        public string opis = "";
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public XSlMedia() { }

        public XSlMedia(string syMedia, string opis, string oper, DateTime dataCzas)
        {
            this.syMedia = syMedia;
            this.opis = opis;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(string syMedia)
        {
            return baza.PolDajInt("select count(*) from XSlMedia where SyMedia=@0", Razem(P(syMedia, DbType.AnsiString))) > 0;
        }

        /// <summary>Wszystkie rodzaje mediów (wg symbolu) do tabeli "XSlMedia".</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from XSlMedia order by SyMedia", "XSlMedia", ds);
            return ds;
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli XSlMedia).</summary>
        public static XSlMedia DataRow2XSlMedia(DataRow dr)
        {
            XSlMedia o = new XSlMedia();
            o.syMedia = Convert.ToString(dr["SyMedia"]).Trim();
            o.opis = Convert.ToString(dr["Opis"]);
            o.oper = Convert.ToString(dr["Oper"]);
            if (!dr.IsNull("DataCzas")) o.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return o;
        }

        #endregion

        /// <summary>Zmienia opis.</summary>
        public bool Modyfikuj()
        {
            baza.PolBezW("update XSlMedia set Opis=@1, Oper=@2, DataCzas=@3 where SyMedia=@0",
                Razem(P(syMedia, DbType.AnsiString), P(opis, DbType.AnsiString), P(upr != null ? upr.Login : oper, DbType.AnsiString), P(DateTime.Now, DbType.DateTime)));
            return true;
        }

        /// <summary>Usuwa wiersz.</summary>
        public bool Usun()
        {
            baza.PolBezW("delete from XSlMedia where SyMedia=@0", Razem(P(syMedia, DbType.AnsiString)));
            return true;
        }

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into XSlMedia (" + Kolumny + ") values (@0, @1, @2, @3)",
                Razem(P(syMedia, DbType.AnsiString), P(opis, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }
    }
}
