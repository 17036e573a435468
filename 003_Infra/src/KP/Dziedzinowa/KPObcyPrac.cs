// Klasa dziedzinowa tabeli KPObcyPrac (zatrudnienie pracownika u poprzednich pracodawców). Brakowała w częściach; pola z przypisań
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
    /// <summary>Zatrudnienie pracownika u poprzednich pracodawców (tabela KPObcyPrac); klucz: NrEwid, LpZapisu.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPObcyPrac
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        /// <summary>
        /// Every query in the class dereferences baza, which starts as null, so SetBaza has to run
        /// before any of them.
        /// </summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPObcyPrac w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, LpZapisu, DzZatrOd, DzZatrDo, NZaklad, KodZwoln, LLMMDD, StPracy, Etat, KodZawodu, SyKraj, Oper, DataCzas";

        /// <summary>
        /// Key fields are nullable. Text fields start as "" rather than null, so a new object
        /// writes empty strings, not NULL, for them.
        /// </summary>
        public int? nrEwid = null;
        public int? lpZapisu = null;
        public DateTime? dzZatrOd = null;
        public DateTime? dzZatrDo = null;
        public string nZaklad = "";
        public string kodZwoln = "";
        public string lLMMDD = "";
        public string stPracy = "";
        public string etat = "";
        public string kodZawodu = "";
        public string syKraj = "";
        public string oper = "";
        public DateTime? dataCzas = null;

        public KPObcyPrac() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int? nrEwid, int? lpZapisu)
        {
            // P builds each (value, DbType, size) triple. A string gets its length but at least 1,
            // a char is first turned into a one-character string, and any other value, including
            // the Int32 key parts here, gets size 8.
            return baza.PolDajInt("select count(*) from KPObcyPrac where NrEwid=@0 AND LpZapisu=@1", Razem(P(nrEwid, DbType.Int32), P(lpZapisu, DbType.Int32))) > 0;
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static KPObcyPrac DajObiekt(int? nrEwid, int? lpZapisu)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPObcyPrac where NrEwid=@0 AND LpZapisu=@1", Razem(P(nrEwid, DbType.Int32), P(lpZapisu, DbType.Int32)));
            return dt.Rows.Count == 0 ? null : DataRow2KPObcyPrac(dt.Rows[0]);
        }

        /// <summary>Następny numer zapisu pracownika (największy + 1).</summary>
        public static int DajKolejnyLpZapisu(int nrEwid)
        {
            // coalesce makes a person with no rows start at 1. With numbers 1, 2 and 5 the result
            // is 6, so gaps are not filled.
            return baza.PolDajInt("select coalesce(max(LpZapisu), 0) + 1 from KPObcyPrac where NrEwid=@0", P(nrEwid, DbType.Int32));
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            // Values are bound in the order of Kolumny (@0..@12), so adding a column means
            // extending the constant, the placeholder list and this argument list together. Oper
            // and DataCzas are taken from the object's fields as they stand.
            baza.PolBezW("insert into KPObcyPrac (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12)",
                Razem(P(nrEwid, DbType.Int32), P(lpZapisu, DbType.Int32), P(dzZatrOd, DbType.DateTime), P(dzZatrDo, DbType.DateTime), P(nZaklad, DbType.AnsiString), P(kodZwoln, DbType.AnsiString), P(lLMMDD, DbType.AnsiString), P(stPracy, DbType.AnsiString), P(etat, DbType.AnsiString), P(kodZawodu, DbType.AnsiString), P(syKraj, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }

        #region Kartoteka osobowa (XKOPEWOS)

        /// <summary>Wiersze osoby do tabeli KPObcyPrac zbioru kartoteki osobowej.</summary>
        public static Infra.XInfra.XKP.XKOPEWOS.XKOPEWOSDataSet DajWszystkoXKOPEWOSDataSet(Infra.XInfra.XKP.XKOPEWOS.XKOPEWOSDataSet ds, int nrEwid)
        {
            // Rows are loaded into the typed DataSet's KPObcyPrac table, addressed by its
            // TableName, and filtered only by NrEwid.
            baza.PolDajDS_DA("select " + Kolumny + " from KPObcyPrac where NrEwid=@0", ds.KPObcyPrac.TableName, ds, P(nrEwid, DbType.Int32));
            return ds;
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli KPObcyPrac).</summary>
        public static KPObcyPrac DataRow2KPObcyPrac(DataRow dr)
        {
            // Unlike DataRow2KPLimityAbsPrac, every column here must exist, because DataRow.IsNull
            // throws for an unknown column name. A NULL text becomes "", which matches the field
            // defaults.
            if (dr == null) return null;
            KPObcyPrac o = new KPObcyPrac();
            o.nrEwid = dr.IsNull("NrEwid") ? (int?)null : Convert.ToInt32(dr["NrEwid"]);
            o.lpZapisu = dr.IsNull("LpZapisu") ? (int?)null : Convert.ToInt32(dr["LpZapisu"]);
            o.dzZatrOd = dr.IsNull("DzZatrOd") ? (DateTime?)null : Convert.ToDateTime(dr["DzZatrOd"]);
            o.dzZatrDo = dr.IsNull("DzZatrDo") ? (DateTime?)null : Convert.ToDateTime(dr["DzZatrDo"]);
            o.nZaklad = dr.IsNull("NZaklad") ? "" : dr["NZaklad"].ToString();
            o.kodZwoln = dr.IsNull("KodZwoln") ? "" : dr["KodZwoln"].ToString();
            o.lLMMDD = dr.IsNull("LLMMDD") ? "" : dr["LLMMDD"].ToString();
            o.stPracy = dr.IsNull("StPracy") ? "" : dr["StPracy"].ToString();
            o.etat = dr.IsNull("Etat") ? "" : dr["Etat"].ToString();
            o.kodZawodu = dr.IsNull("KodZawodu") ? "" : dr["KodZawodu"].ToString();
            o.syKraj = dr.IsNull("SyKraj") ? "" : dr["SyKraj"].ToString();
            o.oper = dr.IsNull("Oper") ? "" : dr["Oper"].ToString();
            o.dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : Convert.ToDateTime(dr["DataCzas"]);
            return o;
        }

        /// <summary>Zapisuje zmiany wiersza o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            // Every non-key column is updated from the fields, including Oper and DataCzas as
            // stored on the object. The key fields bound as @11 and @12 pick the row.
            baza.PolBezW("update KPObcyPrac set DzZatrOd=@0, DzZatrDo=@1, NZaklad=@2, KodZwoln=@3, LLMMDD=@4, StPracy=@5, Etat=@6, KodZawodu=@7, SyKraj=@8, Oper=@9, DataCzas=@10 where NrEwid=@11 AND LpZapisu=@12",
                Razem(P(dzZatrOd, DbType.DateTime), P(dzZatrDo, DbType.DateTime), P(nZaklad, DbType.AnsiString), P(kodZwoln, DbType.AnsiString), P(lLMMDD, DbType.AnsiString), P(stPracy, DbType.AnsiString), P(etat, DbType.AnsiString), P(kodZawodu, DbType.AnsiString), P(syKraj, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime), P(nrEwid, DbType.Int32), P(lpZapisu, DbType.Int32)));
            return true;
        }

        /// <summary>Usuwa wiersz o kluczu obiektu.</summary>
        public bool Usun()
        {
            // Only the row with the object's key is deleted; the person's other rows keep their
            // numbers.
            baza.PolBezW("delete from KPObcyPrac where NrEwid=@0 AND LpZapisu=@1", Razem(P(nrEwid, DbType.Int32), P(lpZapisu, DbType.Int32)));
            return true;
        }

        #endregion

        /// <summary>Nazwy pracodawców wpisane w okresach zatrudnienia u innych pracodawców (do podpowiedzi).</summary>
        public static string[] DajNazwyObcychPracodawcow() { return Rozne("NZaklad"); }

        /// <summary>Nazwy stanowisk wpisane w okresach zatrudnienia u innych pracodawców (do podpowiedzi).</summary>
        public static string[] DajNazwyObcychStanowiskPracy() { return Rozne("StPracy"); }

        private static string[] Rozne(string kolumna)
        {
            // The column name is placed directly into the SQL text, and only the two fixed names
            // from the methods above are passed in. NULL and '' values are excluded, and distinct
            // with order by sorts the values and drops repeats: for example, 'B', 'A', 'A', ''
            // give A, B.
            DataTable dt = baza.PolDajDT_DA("select distinct " + kolumna + " from KPObcyPrac where " + kolumna + " is not null AND " + kolumna + "<>'' order by " + kolumna);
            List<string> w = new List<string>();
            // Convert.ToString turns each value into text, and the array keeps the query's sort
            // order.
            foreach (DataRow r in dt.Rows) w.Add(Convert.ToString(r[0]));
            return w.ToArray();
        }
    }
}
