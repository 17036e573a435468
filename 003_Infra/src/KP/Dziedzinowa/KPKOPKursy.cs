// Klasa dziedzinowa tabeli KPKOPKursy (kurs (szkolenie) pracownika). Brakowała w częściach; pola z przypisań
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
    /// <summary>Kurs (szkolenie) pracownika (tabela KPKOPKursy); klucz: NrEwid, DataRozpoczecia, KodKursu.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPKOPKursy
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        /// <summary>
        /// All members read the static baza, so SetBaza must run before any query; until then every
        /// call throws NullReferenceException.
        /// </summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>
        /// upr is static and shared by the whole class.
        /// </summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKOPKursy w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, DataRozpoczecia, KodKursu, DataUkonczenia, NrDokumentu, KodSpecjalizacji, DataWaznosci, KodNastKursu, NazwaPodmiotu, Komentarz, Oper, DataCzas";

        /// <summary>
        /// nrEwid, dataRozpoczecia and kodKursu form the key that CzyIstnieje, Modyfikuj and Usun
        /// use to find a row.
        /// </summary>
        public int nrEwid = 0;
        /// <summary>
        /// Although it is nullable, dataRozpoczecia starts at 1900-01-01, so a new object carries a
        /// key date. DataRow2KPKOPKursy still sets it to null when the column is DBNull.
        /// </summary>
        public DateTime? dataRozpoczecia = new DateTime(1900, 1, 1);
        public string kodKursu = "";
        public DateTime? dataUkonczenia = null;
        public string nrDokumentu = "";
        public string kodSpecjalizacji = "";
        public DateTime? dataWaznosci = null;
        public string kodNastKursu = "";
        public string nazwaPodmiotu = "";
        public string komentarz = "";
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public KPKOPKursy() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int nrEwid, DateTime? dataRozpoczecia, string kodKursu)
        {
            // Matches on all three key columns. P sends dataRozpoczecia with size 8 and each
            // string with its own length, at least 1, so an empty kodKursu gets size 1.
            return baza.PolDajInt("select count(*) from KPKOPKursy where NrEwid=@0 AND DataRozpoczecia=@1 AND KodKursu=@2", Razem(P(nrEwid, DbType.Int32), P(dataRozpoczecia, DbType.DateTime), P(kodKursu, DbType.AnsiString))) > 0;
        }

        /// <summary>Czy kod słownika różnych (KPSlRozne) jest użyty w tabeli KPKOPKursy.</summary>
        public static bool CzyIstniejeKodKursu(string kod)
        {
            // Counts across all employees and checks only KodKursu, not KodNastKursu, although
            // DajKPKKURSY resolves both through dictionary 308.
            return baza.PolDajInt("select count(*) from KPKOPKursy where KodKursu=@0", P(kod, DbType.AnsiString)) > 0;
        }

        /// <summary>Czy kod słownika różnych (KPSlRozne) jest użyty w tabeli KPKOPKursy.</summary>
        public static bool CzyIstniejeKodSpecjalizacji(string kod)
        {
            // Same check for the specialisation code, which DajKPKKURSY resolves through
            // dictionary 309.
            return baza.PolDajInt("select count(*) from KPKOPKursy where KodSpecjalizacji=@0", P(kod, DbType.AnsiString)) > 0;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            // The twelve placeholders @0 to @11 bind by position to Kolumny. Adding or reordering
            // a column therefore needs the same change in the Razem list here, in Modyfikuj and in
            // DataRow2KPKOPKursy.
            baza.PolBezW("insert into KPKOPKursy (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11)",
                Razem(P(nrEwid, DbType.Int32), P(dataRozpoczecia, DbType.DateTime), P(kodKursu, DbType.AnsiString), P(dataUkonczenia, DbType.DateTime), P(nrDokumentu, DbType.AnsiString), P(kodSpecjalizacji, DbType.AnsiString), P(dataWaznosci, DbType.DateTime), P(kodNastKursu, DbType.AnsiString), P(nazwaPodmiotu, DbType.AnsiString), P(komentarz, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }

        #region Kartoteka osobowa (XKOPEWOS)

        /// <summary>Wiersze osoby do tabeli KPKOPKursy zbioru kartoteki osobowej.</summary>
        public static Infra.XInfra.XKP.XKOPEWOS.XKOPEWOSDataSet DajWszystkoXKOPEWOSDataSet(Infra.XInfra.XKP.XKOPEWOS.XKOPEWOSDataSet ds, int nrEwid)
        {
            // Loads one person's rows into the typed table's own name within ds and returns that
            // same ds. Selecting Kolumny keeps the column names that DataRow2KPKOPKursy reads.
            baza.PolDajDS_DA("select " + Kolumny + " from KPKOPKursy where NrEwid=@0", ds.KPKOPKursy.TableName, ds, P(nrEwid, DbType.Int32));
            return ds;
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli KPKOPKursy).</summary>
        public static KPKOPKursy DataRow2KPKOPKursy(DataRow dr)
        {
            // A null row gives a null object rather than one with default values.
            if (dr == null) return null;
            KPKOPKursy o = new KPKOPKursy();
            o.nrEwid = dr.IsNull("NrEwid") ? 0 : Convert.ToInt32(dr["NrEwid"]);
            // A missing date becomes null, overriding the 1900-01-01 default of dataRozpoczecia,
            // while a missing string becomes empty.
            o.dataRozpoczecia = dr.IsNull("DataRozpoczecia") ? (DateTime?)null : Convert.ToDateTime(dr["DataRozpoczecia"]);
            o.kodKursu = dr.IsNull("KodKursu") ? "" : dr["KodKursu"].ToString();
            o.dataUkonczenia = dr.IsNull("DataUkonczenia") ? (DateTime?)null : Convert.ToDateTime(dr["DataUkonczenia"]);
            o.nrDokumentu = dr.IsNull("NrDokumentu") ? "" : dr["NrDokumentu"].ToString();
            o.kodSpecjalizacji = dr.IsNull("KodSpecjalizacji") ? "" : dr["KodSpecjalizacji"].ToString();
            o.dataWaznosci = dr.IsNull("DataWaznosci") ? (DateTime?)null : Convert.ToDateTime(dr["DataWaznosci"]);
            o.kodNastKursu = dr.IsNull("KodNastKursu") ? "" : dr["KodNastKursu"].ToString();
            o.nazwaPodmiotu = dr.IsNull("NazwaPodmiotu") ? "" : dr["NazwaPodmiotu"].ToString();
            o.komentarz = dr.IsNull("Komentarz") ? "" : dr["Komentarz"].ToString();
            o.oper = dr.IsNull("Oper") ? "" : dr["Oper"].ToString();
            // dataCzas is not nullable, so DBNull falls back to 1900-01-01.
            o.dataCzas = dr.IsNull("DataCzas") ? new DateTime(1900, 1, 1) : Convert.ToDateTime(dr["DataCzas"]);
            return o;
        }

        /// <summary>Zapisuje zmiany wiersza o wartościach klucza sprzed zmiany (klucz też może się zmienić).</summary>
        public bool Modyfikuj(DateTime dataRozpoczeciaPocz, string kodKursuPocz)
        {
            // SET writes every column, key included, while WHERE finds the old row by nrEwid plus
            // the previous start date and code. Because @0 and @12 both take nrEwid, the employee
            // number cannot change this way. Example: to move a course started 2020-03-01 with
            // code A1 to 2020-03-05, set dataRozpoczecia to the new date and pass 2020-03-01 and
            // A1.
            baza.PolBezW("update KPKOPKursy set NrEwid=@0, DataRozpoczecia=@1, KodKursu=@2, DataUkonczenia=@3, NrDokumentu=@4, KodSpecjalizacji=@5, DataWaznosci=@6, KodNastKursu=@7, NazwaPodmiotu=@8, Komentarz=@9, Oper=@10, DataCzas=@11 where NrEwid=@12 AND DataRozpoczecia=@13 AND KodKursu=@14",
                Razem(P(nrEwid, DbType.Int32), P(dataRozpoczecia, DbType.DateTime), P(kodKursu, DbType.AnsiString), P(dataUkonczenia, DbType.DateTime), P(nrDokumentu, DbType.AnsiString), P(kodSpecjalizacji, DbType.AnsiString), P(dataWaznosci, DbType.DateTime), P(kodNastKursu, DbType.AnsiString), P(nazwaPodmiotu, DbType.AnsiString), P(komentarz, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime), P(nrEwid, DbType.Int32), P(dataRozpoczeciaPocz, DbType.DateTime), P(kodKursuPocz, DbType.AnsiString)));
            // Returns true without looking at how many rows were updated.
            return true;
        }

        /// <summary>Usuwa wiersz o kluczu obiektu.</summary>
        public bool Usun()
        {
            // Deletes by the key currently held in the fields, so it must run before those fields
            // are edited; otherwise it targets the new key.
            baza.PolBezW("delete from KPKOPKursy where NrEwid=@0 AND DataRozpoczecia=@1 AND KodKursu=@2", Razem(P(nrEwid, DbType.Int32), P(dataRozpoczecia, DbType.DateTime), P(kodKursu, DbType.AnsiString)));
            return true;
        }

        #endregion
    }
}
