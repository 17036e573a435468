// Klasa dziedzinowa tabeli KPKOPJezyki (język obcy pracownika). Brakowała w częściach; pola z przypisań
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
    /// <summary>Język obcy pracownika (tabela KPKOPJezyki); klucz: NrEwid, SyJezyka.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPKOPJezyki
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKOPJezyki w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, SyJezyka, StopZnajom, Oper, DataCzas";

        public int nrEwid = 0;
        public string syJezyka = "";
        public string stopZnajom = "";
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public KPKOPJezyki() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int nrEwid, string syJezyka)
        {
            return baza.PolDajInt("select count(*) from KPKOPJezyki where NrEwid=@0 AND SyJezyka=@1", Razem(P(nrEwid, DbType.Int32), P(syJezyka, DbType.AnsiString))) > 0;
        }

        /// <summary>Czy kod słownika różnych (KPSlRozne) jest użyty w tabeli KPKOPJezyki.</summary>
        public static bool CzyIstniejeStopienZnajomosci(string kod)
        {
            return baza.PolDajInt("select count(*) from KPKOPJezyki where StopZnajom=@0", P(kod, DbType.AnsiString)) > 0;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPKOPJezyki (" + Kolumny + ") values (@0, @1, @2, @3, @4)",
                Razem(P(nrEwid, DbType.Int32), P(syJezyka, DbType.AnsiString), P(stopZnajom, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }

        #region Kartoteka osobowa (XKOPEWOS)

        /// <summary>Wiersze osoby do tabeli KPKOPJezyki zbioru kartoteki osobowej.</summary>
        public static Infra.XInfra.XKP.XKOPEWOS.XKOPEWOSDataSet DajWszystkoXKOPEWOSDataSet(Infra.XInfra.XKP.XKOPEWOS.XKOPEWOSDataSet ds, int nrEwid)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPKOPJezyki where NrEwid=@0", ds.KPKOPJezyki.TableName, ds, P(nrEwid, DbType.Int32));
            return ds;
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli KPKOPJezyki).</summary>
        public static KPKOPJezyki DataRow2KPKOPJezyki(DataRow dr)
        {
            if (dr == null) return null;
            KPKOPJezyki o = new KPKOPJezyki();
            o.nrEwid = dr.IsNull("NrEwid") ? 0 : Convert.ToInt32(dr["NrEwid"]);
            o.syJezyka = dr.IsNull("SyJezyka") ? "" : dr["SyJezyka"].ToString();
            o.stopZnajom = dr.IsNull("StopZnajom") ? "" : dr["StopZnajom"].ToString();
            o.oper = dr.IsNull("Oper") ? "" : dr["Oper"].ToString();
            o.dataCzas = dr.IsNull("DataCzas") ? new DateTime(1900, 1, 1) : Convert.ToDateTime(dr["DataCzas"]);
            return o;
        }

        /// <summary>Zapisuje zmiany wiersza o wartościach klucza sprzed zmiany (klucz też może się zmienić).</summary>
        public bool Modyfikuj(string syJezykaPocz)
        {
            baza.PolBezW("update KPKOPJezyki set NrEwid=@0, SyJezyka=@1, StopZnajom=@2, Oper=@3, DataCzas=@4 where NrEwid=@5 AND SyJezyka=@6",
                Razem(P(nrEwid, DbType.Int32), P(syJezyka, DbType.AnsiString), P(stopZnajom, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime), P(nrEwid, DbType.Int32), P(syJezykaPocz, DbType.AnsiString)));
            return true;
        }

        /// <summary>Usuwa wiersz o kluczu obiektu.</summary>
        public bool Usun()
        {
            baza.PolBezW("delete from KPKOPJezyki where NrEwid=@0 AND SyJezyka=@1", Razem(P(nrEwid, DbType.Int32), P(syJezyka, DbType.AnsiString)));
            return true;
        }

        #endregion
    }
}
