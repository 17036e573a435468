// Klasa dziedzinowa tabeli KPKOPUprZawod (uprawnienie zawodowe pracownika). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL, pobranie indywidualne FrmDormenexPobierz), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Uprawnienie zawodowe pracownika (tabela KPKOPUprZawod); klucz: NrEwid, KodUprZawod, DataNabycia.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPKOPUprZawod
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKOPUprZawod w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, KodUprZawod, DataNabycia, DataDokum, NrDokumentu, NazwaPodmiotu, Komentarz";

        public int nrEwid = 0;
        public string kodUprZawod = "";
        public DateTime? dataNabycia = new DateTime(1900, 1, 1);
        public DateTime? dataDokum = null;
        public string nrDokumentu = "";
        public string nazwaPodmiotu = "";
        public string komentarz = "";

        public KPKOPUprZawod() { }

        /// <summary>Trójka parametru (wartość, DbType, rozmiar).</summary>
        private static object[] P(object w, DbType t) { return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int nrEwid, string kodUprZawod, DateTime dataNabycia)
        {
            return baza.PolDajInt("select count(*) from KPKOPUprZawod where NrEwid=@0 AND KodUprZawod=@1 AND DataNabycia=@2", Razem(P(nrEwid, DbType.Int32), P(kodUprZawod, DbType.AnsiString), P(dataNabycia, DbType.DateTime))) > 0;
        }

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPKOPUprZawod (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6)",
                Razem(P(nrEwid, DbType.Int32), P(kodUprZawod, DbType.AnsiString), P(dataNabycia, DbType.DateTime), P(dataDokum, DbType.DateTime), P(nrDokumentu, DbType.AnsiString), P(nazwaPodmiotu, DbType.AnsiString), P(komentarz, DbType.AnsiString)));
            return true;
        }

        #region Kartoteka osobowa (XKOPEWOS)

        /// <summary>Wiersze osoby do tabeli KPKOPUprZawod zbioru kartoteki osobowej.</summary>
        public static Infra.XInfra.XKP.XKOPEWOS.XKOPEWOSDataSet DajWszystkoXKOPEWOSDataSet(Infra.XInfra.XKP.XKOPEWOS.XKOPEWOSDataSet ds, int nrEwid)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPKOPUprZawod where NrEwid=@0", ds.KPKOPUprZawod.TableName, ds, P(nrEwid, DbType.Int32));
            return ds;
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli KPKOPUprZawod).</summary>
        public static KPKOPUprZawod DataRow2KPKOPUprZawod(DataRow dr)
        {
            if (dr == null) return null;
            KPKOPUprZawod o = new KPKOPUprZawod();
            o.nrEwid = dr.IsNull("NrEwid") ? 0 : Convert.ToInt32(dr["NrEwid"]);
            o.kodUprZawod = dr.IsNull("KodUprZawod") ? "" : dr["KodUprZawod"].ToString();
            o.dataNabycia = dr.IsNull("DataNabycia") ? (DateTime?)null : Convert.ToDateTime(dr["DataNabycia"]);
            o.dataDokum = dr.IsNull("DataDokum") ? (DateTime?)null : Convert.ToDateTime(dr["DataDokum"]);
            o.nrDokumentu = dr.IsNull("NrDokumentu") ? "" : dr["NrDokumentu"].ToString();
            o.nazwaPodmiotu = dr.IsNull("NazwaPodmiotu") ? "" : dr["NazwaPodmiotu"].ToString();
            o.komentarz = dr.IsNull("Komentarz") ? "" : dr["Komentarz"].ToString();
            return o;
        }

        /// <summary>Zapisuje zmiany wiersza o wartościach klucza sprzed zmiany (klucz też może się zmienić).</summary>
        public bool Modyfikuj(string kodUprZawodPocz, DateTime dataNabyciaPocz)
        {
            baza.PolBezW("update KPKOPUprZawod set NrEwid=@0, KodUprZawod=@1, DataNabycia=@2, DataDokum=@3, NrDokumentu=@4, NazwaPodmiotu=@5, Komentarz=@6 where NrEwid=@7 AND KodUprZawod=@8 AND DataNabycia=@9",
                Razem(P(nrEwid, DbType.Int32), P(kodUprZawod, DbType.AnsiString), P(dataNabycia, DbType.DateTime), P(dataDokum, DbType.DateTime), P(nrDokumentu, DbType.AnsiString), P(nazwaPodmiotu, DbType.AnsiString), P(komentarz, DbType.AnsiString), P(nrEwid, DbType.Int32), P(kodUprZawodPocz, DbType.AnsiString), P(dataNabyciaPocz, DbType.DateTime)));
            return true;
        }

        /// <summary>Usuwa wiersz o kluczu obiektu.</summary>
        public bool Usun()
        {
            baza.PolBezW("delete from KPKOPUprZawod where NrEwid=@0 AND KodUprZawod=@1 AND DataNabycia=@2", Razem(P(nrEwid, DbType.Int32), P(kodUprZawod, DbType.AnsiString), P(dataNabycia, DbType.DateTime)));
            return true;
        }

        #endregion
    }
}
