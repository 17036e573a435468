// Klasa dziedzinowa tabeli KPWyplatyOsoby (osoby na liście płac: umowa, z której wypłata, miejsce
// wypłaty, komórka, etap), w układzie pozostałych klas dziedzinowych KP. Brakowała w częściach;
// kolumny i ich kolejność z konstruktora wołanego z 19 wartościami (CntrlListaPlac), metody z wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.Typy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>
    /// Osoba na liście płac (tabela KPWyplatyOsoby); klucz: OkresO, RejestrLP ('P' umowy o pracę,
    /// 'C' cywilnoprawne), RokObrach, McObrach, NrListy, NrEwid, NrUmowyWyplaty, TypUmowy.
    /// </summary>
    [InitDb, InitUpr]
    public partial class KPWyplatyOsoby : IKlasaDziedzinowa
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Ustawia obiekt uprawnień na rzecz klasy.</summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPWyplatyOsoby w kolejności zapytań.</summary>
        internal const string Kolumny = "OkresO, RejestrLP, RokObrach, McObrach, NrListy, NrEwid, NrUmowyWyplaty, TypUmowy, PodsDodat, MiejsceWypl, Zaklad, Komorka, NrDefSO, LpPozSO, Etap, NzMiejsceWypl, NazwiskoImie, Oper, DataCzas";

        /// <summary>
        /// Key fields run from here through typUmowy. A null key part is written as DBNull, which
        /// matches no row in the key queries below.
        /// </summary>
        public int? okresO = null;
        public char? rejestrLP = null;
        public int? rokObrach = null;
        public int? mcObrach = null;
        public int? nrListy = null;
        public int? nrEwid = null;
        public string nrUmowyWyplaty = null;
        public char? typUmowy = null;
        /// <summary>
        /// Also rewritten for all lists of a contract by ZmienPodstDodat.
        /// </summary>
        public char? podsDodat = null;
        public string miejsceWypl = null;
        public string zaklad = null;
        public string komorka = null;
        public int? nrDefSO = null;
        public int? lpPozSO = null;
        public string etap = null;
        public string nzMiejsceWypl = null;
        public string nazwiskoImie = null;
        /// <summary>
        /// Filled only when reading; writes store upr.Login, or a single space when upr is not set.
        /// </summary>
        public string oper = null;
        /// <summary>
        /// Filled only when reading; Dopisz and Modyfikuj store the server time from GetDate()
        /// instead.
        /// </summary>
        public DateTime? dataCzas = null;

        public KPWyplatyOsoby() { }

        /// <summary>
        /// Argument order follows Kolumny.
        /// </summary>
        public KPWyplatyOsoby(int? okresO, char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy, int? nrEwid, string nrUmowyWyplaty, char? typUmowy, char? podsDodat, string miejsceWypl, string zaklad, string komorka, int? nrDefSO, int? lpPozSO, string etap, string nzMiejsceWypl, string nazwiskoImie, string oper, DateTime? dataCzas)
        {
            this.okresO = okresO;
            this.rejestrLP = rejestrLP;
            this.rokObrach = rokObrach;
            this.mcObrach = mcObrach;
            this.nrListy = nrListy;
            this.nrEwid = nrEwid;
            this.nrUmowyWyplaty = nrUmowyWyplaty;
            this.typUmowy = typUmowy;
            this.podsDodat = podsDodat;
            this.miejsceWypl = miejsceWypl;
            this.zaklad = zaklad;
            this.komorka = komorka;
            this.nrDefSO = nrDefSO;
            this.lpPozSO = lpPozSO;
            this.etap = etap;
            this.nzMiejsceWypl = nzMiejsceWypl;
            this.nazwiskoImie = nazwiskoImie;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>Pobiera wszystkie wiersze tabeli KPWyplatyOsoby do DataSet (tabela "KPWyplatyOsoby", klucz główny ustawiony).</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            // Reads the whole table with no filter.
            baza.PolDajDS_DA("select " + Kolumny + " from KPWyplatyOsoby", "KPWyplatyOsoby", ds);
            DataTable dt = ds.Tables["KPWyplatyOsoby"];
            // Setting the eight key columns as the primary key lets rows of this table be found
            // with Rows.Find.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["OkresO"], dt.Columns["RejestrLP"], dt.Columns["RokObrach"], dt.Columns["McObrach"], dt.Columns["NrListy"], dt.Columns["NrEwid"], dt.Columns["NrUmowyWyplaty"], dt.Columns["TypUmowy"] };
            return ds;
        }

        /// <summary>Pobiera wiersz o podanym kluczu; brak - null.</summary>
        public static KPWyplatyOsoby DajObiekt(int? okresO, char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy, int? nrEwid, string nrUmowyWyplaty, char? typUmowy)
        {
            // Parameters are flat value, type, size triples whose position gives the @ number. A
            // null key part becomes DBNull, and because = never matches NULL, no row is found.
            // nrUmowyWyplaty is sized by its length, at least 1.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPWyplatyOsoby where OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy=@4 AND NrEwid=@5 AND NrUmowyWyplaty=@6 AND TypUmowy=@7", okresO == null ? System.DBNull.Value : (object)okresO.Value, DbType.Int32, 4, rejestrLP == null ? System.DBNull.Value : (object)rejestrLP.Value, DbType.StringFixedLength, 1, rokObrach == null ? System.DBNull.Value : (object)rokObrach.Value, DbType.Int32, 4, mcObrach == null ? System.DBNull.Value : (object)mcObrach.Value, DbType.Int32, 4, nrListy == null ? System.DBNull.Value : (object)nrListy.Value, DbType.Int32, 4, nrEwid == null ? System.DBNull.Value : (object)nrEwid.Value, DbType.Int32, 4, nrUmowyWyplaty == null ? System.DBNull.Value : (object)nrUmowyWyplaty, DbType.AnsiString, nrUmowyWyplaty == null ? 1 : Math.Max(1, nrUmowyWyplaty.Length), typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1);
            return dt.Rows.Count > 0 ? DataRow2KPWyplatyOsoby(dt.Rows[0]) : null;
        }

        /// <summary>Czy istnieje wiersz o podanym kluczu.</summary>
        public static bool CzyIstnieje(int? okresO, char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy, int? nrEwid, string nrUmowyWyplaty, char? typUmowy)
        {
            // Same key and parameters as DajObiekt, counting rows instead of reading them.
            return baza.PolDajInt("select count(*) from KPWyplatyOsoby where OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy=@4 AND NrEwid=@5 AND NrUmowyWyplaty=@6 AND TypUmowy=@7", okresO == null ? System.DBNull.Value : (object)okresO.Value, DbType.Int32, 4, rejestrLP == null ? System.DBNull.Value : (object)rejestrLP.Value, DbType.StringFixedLength, 1, rokObrach == null ? System.DBNull.Value : (object)rokObrach.Value, DbType.Int32, 4, mcObrach == null ? System.DBNull.Value : (object)mcObrach.Value, DbType.Int32, 4, nrListy == null ? System.DBNull.Value : (object)nrListy.Value, DbType.Int32, 4, nrEwid == null ? System.DBNull.Value : (object)nrEwid.Value, DbType.Int32, 4, nrUmowyWyplaty == null ? System.DBNull.Value : (object)nrUmowyWyplaty, DbType.AnsiString, nrUmowyWyplaty == null ? 1 : Math.Max(1, nrUmowyWyplaty.Length), typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1) > 0;
        }

        /// <summary>Dopisuje wiersz do tabeli KPWyplatyOsoby; Oper - login operatora, DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            // @0-@16 carry the fields in Kolumny order up to nazwiskoImie. @17 is the operator,
            // upr.Login or a single space when upr is null, and DataCzas comes from GetDate().
            // Always returns true.
            baza.PolBezW("insert into KPWyplatyOsoby(OkresO, RejestrLP, RokObrach, McObrach, NrListy, NrEwid, NrUmowyWyplaty, TypUmowy, PodsDodat, MiejsceWypl, Zaklad, Komorka, NrDefSO, LpPozSO, Etap, NzMiejsceWypl, NazwiskoImie, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, GetDate())", okresO == null ? System.DBNull.Value : (object)okresO.Value, DbType.Int32, 4, rejestrLP == null ? System.DBNull.Value : (object)rejestrLP.Value, DbType.StringFixedLength, 1, rokObrach == null ? System.DBNull.Value : (object)rokObrach.Value, DbType.Int32, 4, mcObrach == null ? System.DBNull.Value : (object)mcObrach.Value, DbType.Int32, 4, nrListy == null ? System.DBNull.Value : (object)nrListy.Value, DbType.Int32, 4, nrEwid == null ? System.DBNull.Value : (object)nrEwid.Value, DbType.Int32, 4, nrUmowyWyplaty == null ? System.DBNull.Value : (object)nrUmowyWyplaty, DbType.AnsiString, nrUmowyWyplaty == null ? 1 : Math.Max(1, nrUmowyWyplaty.Length), typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1, podsDodat == null ? System.DBNull.Value : (object)podsDodat.Value, DbType.StringFixedLength, 1, miejsceWypl == null ? System.DBNull.Value : (object)miejsceWypl, DbType.AnsiString, miejsceWypl == null ? 1 : Math.Max(1, miejsceWypl.Length), zaklad == null ? System.DBNull.Value : (object)zaklad, DbType.AnsiString, zaklad == null ? 1 : Math.Max(1, zaklad.Length), komorka == null ? System.DBNull.Value : (object)komorka, DbType.AnsiString, komorka == null ? 1 : Math.Max(1, komorka.Length), nrDefSO == null ? System.DBNull.Value : (object)nrDefSO.Value, DbType.Int32, 4, lpPozSO == null ? System.DBNull.Value : (object)lpPozSO.Value, DbType.Int32, 4, etap == null ? System.DBNull.Value : (object)etap, DbType.AnsiString, etap == null ? 1 : Math.Max(1, etap.Length), nzMiejsceWypl == null ? System.DBNull.Value : (object)nzMiejsceWypl, DbType.AnsiString, nzMiejsceWypl == null ? 1 : Math.Max(1, nzMiejsceWypl.Length), nazwiskoImie == null ? System.DBNull.Value : (object)nazwiskoImie, DbType.AnsiString, nazwiskoImie == null ? 1 : Math.Max(1, nazwiskoImie.Length), upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : Math.Max(1, upr.Login.Length));
            return true;
        }

        /// <summary>Zapisuje zmiany wiersza o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            // Sets only non-key columns from @0-@9 and finds the row by the key in @10-@17, so key
            // fields changed in memory point the update at another row. When no row has that key,
            // nothing changes.
            baza.PolBezW("update KPWyplatyOsoby set PodsDodat=@0, MiejsceWypl=@1, Zaklad=@2, Komorka=@3, NrDefSO=@4, LpPozSO=@5, Etap=@6, NzMiejsceWypl=@7, NazwiskoImie=@8, Oper=@9, DataCzas=GetDate() where OkresO=@10 AND RejestrLP=@11 AND RokObrach=@12 AND McObrach=@13 AND NrListy=@14 AND NrEwid=@15 AND NrUmowyWyplaty=@16 AND TypUmowy=@17", podsDodat == null ? System.DBNull.Value : (object)podsDodat.Value, DbType.StringFixedLength, 1, miejsceWypl == null ? System.DBNull.Value : (object)miejsceWypl, DbType.AnsiString, miejsceWypl == null ? 1 : Math.Max(1, miejsceWypl.Length), zaklad == null ? System.DBNull.Value : (object)zaklad, DbType.AnsiString, zaklad == null ? 1 : Math.Max(1, zaklad.Length), komorka == null ? System.DBNull.Value : (object)komorka, DbType.AnsiString, komorka == null ? 1 : Math.Max(1, komorka.Length), nrDefSO == null ? System.DBNull.Value : (object)nrDefSO.Value, DbType.Int32, 4, lpPozSO == null ? System.DBNull.Value : (object)lpPozSO.Value, DbType.Int32, 4, etap == null ? System.DBNull.Value : (object)etap, DbType.AnsiString, etap == null ? 1 : Math.Max(1, etap.Length), nzMiejsceWypl == null ? System.DBNull.Value : (object)nzMiejsceWypl, DbType.AnsiString, nzMiejsceWypl == null ? 1 : Math.Max(1, nzMiejsceWypl.Length), nazwiskoImie == null ? System.DBNull.Value : (object)nazwiskoImie, DbType.AnsiString, nazwiskoImie == null ? 1 : Math.Max(1, nazwiskoImie.Length), upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : Math.Max(1, upr.Login.Length), okresO == null ? System.DBNull.Value : (object)okresO.Value, DbType.Int32, 4, rejestrLP == null ? System.DBNull.Value : (object)rejestrLP.Value, DbType.StringFixedLength, 1, rokObrach == null ? System.DBNull.Value : (object)rokObrach.Value, DbType.Int32, 4, mcObrach == null ? System.DBNull.Value : (object)mcObrach.Value, DbType.Int32, 4, nrListy == null ? System.DBNull.Value : (object)nrListy.Value, DbType.Int32, 4, nrEwid == null ? System.DBNull.Value : (object)nrEwid.Value, DbType.Int32, 4, nrUmowyWyplaty == null ? System.DBNull.Value : (object)nrUmowyWyplaty, DbType.AnsiString, nrUmowyWyplaty == null ? 1 : Math.Max(1, nrUmowyWyplaty.Length), typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1);
            return true;
        }

        /// <summary>Usuwa wiersz o kluczu obiektu (najpierw zapisuje operatora usuwającego, w jednej transakcji).</summary>
        public bool Usun()
        {
            // Connection and transaction are opened before the update, so both statements run
            // inside them.
            baza.OtworzPolaczenie();
            // Commit, rollback and closing happen here only when this flag is true; otherwise they
            // are left to the caller.
            bool czyTransakcja = baza.OtworzTransakcje();
            try
            {
                // The update stamps the row with the current operator and server time just before
                // removal; if the delete fails, the rollback undoes this stamp as well.
                this.Modyfikuj();
                baza.PolBezW("delete from KPWyplatyOsoby where OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy=@4 AND NrEwid=@5 AND NrUmowyWyplaty=@6 AND TypUmowy=@7", okresO == null ? System.DBNull.Value : (object)okresO.Value, DbType.Int32, 4, rejestrLP == null ? System.DBNull.Value : (object)rejestrLP.Value, DbType.StringFixedLength, 1, rokObrach == null ? System.DBNull.Value : (object)rokObrach.Value, DbType.Int32, 4, mcObrach == null ? System.DBNull.Value : (object)mcObrach.Value, DbType.Int32, 4, nrListy == null ? System.DBNull.Value : (object)nrListy.Value, DbType.Int32, 4, nrEwid == null ? System.DBNull.Value : (object)nrEwid.Value, DbType.Int32, 4, nrUmowyWyplaty == null ? System.DBNull.Value : (object)nrUmowyWyplaty, DbType.AnsiString, nrUmowyWyplaty == null ? 1 : Math.Max(1, nrUmowyWyplaty.Length), typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1);
                if (czyTransakcja)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch
            {
                // Rolls back before rethrowing; throw; keeps the original exception and its stack
                // trace.
                if (czyTransakcja)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw;
            }
            return true;
        }

        /// <summary>Przekształca wiersz (kolumny jak w tabeli KPWyplatyOsoby) w obiekt; brak kolumny lub wartość nie do odczytania zostawia pole puste.</summary>
        public static KPWyplatyOsoby DataRow2KPWyplatyOsoby(DataRow dr)
        {
            // Each field has its own try, so one unreadable value leaves just that field null
            // while the rest still load. Char fields take the first letter of the untrimmed text,
            // so an empty string throws inside the try and leaves null. Text fields are not
            // trimmed.
            if (dr == null) return null;
            KPWyplatyOsoby x = new KPWyplatyOsoby();
            DataColumnCollection k = dr.Table.Columns;
            try { if (k.Contains("OkresO") && !dr.IsNull("OkresO")) x.okresO = (int?)Convert.ToInt32(dr["OkresO"]); } catch { }
            try { if (k.Contains("RejestrLP") && !dr.IsNull("RejestrLP")) x.rejestrLP = (char?)dr["RejestrLP"].ToString()[0]; } catch { }
            try { if (k.Contains("RokObrach") && !dr.IsNull("RokObrach")) x.rokObrach = (int?)Convert.ToInt32(dr["RokObrach"]); } catch { }
            try { if (k.Contains("McObrach") && !dr.IsNull("McObrach")) x.mcObrach = (int?)Convert.ToInt32(dr["McObrach"]); } catch { }
            try { if (k.Contains("NrListy") && !dr.IsNull("NrListy")) x.nrListy = (int?)Convert.ToInt32(dr["NrListy"]); } catch { }
            try { if (k.Contains("NrEwid") && !dr.IsNull("NrEwid")) x.nrEwid = (int?)Convert.ToInt32(dr["NrEwid"]); } catch { }
            try { if (k.Contains("NrUmowyWyplaty") && !dr.IsNull("NrUmowyWyplaty")) x.nrUmowyWyplaty = dr["NrUmowyWyplaty"].ToString(); } catch { }
            try { if (k.Contains("TypUmowy") && !dr.IsNull("TypUmowy")) x.typUmowy = (char?)dr["TypUmowy"].ToString()[0]; } catch { }
            try { if (k.Contains("PodsDodat") && !dr.IsNull("PodsDodat")) x.podsDodat = (char?)dr["PodsDodat"].ToString()[0]; } catch { }
            try { if (k.Contains("MiejsceWypl") && !dr.IsNull("MiejsceWypl")) x.miejsceWypl = dr["MiejsceWypl"].ToString(); } catch { }
            try { if (k.Contains("Zaklad") && !dr.IsNull("Zaklad")) x.zaklad = dr["Zaklad"].ToString(); } catch { }
            try { if (k.Contains("Komorka") && !dr.IsNull("Komorka")) x.komorka = dr["Komorka"].ToString(); } catch { }
            try { if (k.Contains("NrDefSO") && !dr.IsNull("NrDefSO")) x.nrDefSO = (int?)Convert.ToInt32(dr["NrDefSO"]); } catch { }
            try { if (k.Contains("LpPozSO") && !dr.IsNull("LpPozSO")) x.lpPozSO = (int?)Convert.ToInt32(dr["LpPozSO"]); } catch { }
            try { if (k.Contains("Etap") && !dr.IsNull("Etap")) x.etap = dr["Etap"].ToString(); } catch { }
            try { if (k.Contains("NzMiejsceWypl") && !dr.IsNull("NzMiejsceWypl")) x.nzMiejsceWypl = dr["NzMiejsceWypl"].ToString(); } catch { }
            try { if (k.Contains("NazwiskoImie") && !dr.IsNull("NazwiskoImie")) x.nazwiskoImie = dr["NazwiskoImie"].ToString(); } catch { }
            try { if (k.Contains("Oper") && !dr.IsNull("Oper")) x.oper = dr["Oper"].ToString(); } catch { }
            try { if (k.Contains("DataCzas") && !dr.IsNull("DataCzas")) x.dataCzas = (DateTime?)Convert.ToDateTime(dr["DataCzas"]); } catch { }
            return x;
        }

        /// <summary>Przekształca wiersze tabeli w tablicę obiektów.</summary>
        internal static KPWyplatyOsoby[] DataTable2KPWyplatyOsoby(DataTable dt)
        {
            // Same order as the rows; an empty table gives an empty array.
            KPWyplatyOsoby[] wynik = new KPWyplatyOsoby[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++) wynik[i] = DataRow2KPWyplatyOsoby(dt.Rows[i]);
            return wynik;
        }

        #region IKlasaDziedzinowa
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return null; }
        public bool I_SprawdzPoprawnosc(string klucz) { return false; }
        public string I_PobierzOpis(string klucz) { return ""; }
        public string I_DajKlucz() { return ""; }
        #endregion

        /// <summary>
        /// Returns its arguments as the array, so each helper below yields one value, type, size
        /// triple.
        /// </summary>
        private static object[] P(params object[] p) { return p; }
        /// <summary>
        /// null becomes DBNull; an int is sized 4.
        /// </summary>
        private static object[] Liczba(int? i) { return P(i == null ? DBNull.Value : (object)i.Value, DbType.Int32, 4); }
        /// <summary>
        /// A char is sent as a fixed-length string of size 1; null becomes DBNull.
        /// </summary>
        private static object[] Znak(char? c) { return P(c == null ? DBNull.Value : (object)c.Value, DbType.StringFixedLength, 1); }
        /// <summary>
        /// Unlike Liczba and Znak, null is sent as "" rather than DBNull, so a null text matches
        /// rows holding an empty string. Size is the length, at least 1: "U-7" gives 3 and "" gives
        /// 1.
        /// </summary>
        private static object[] Tekst(string s) { return P(s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length)); }

        /// <summary>Warunek i parametry @0-@4 listy płac: okres, rejestr, rok i miesiąc obrachunkowy, numer listy.</summary>
        private const string WarunekListy = "OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy=@4";

        private static object[] Lista(int? okresO, char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy)
        {
            return Razem(Liczba(okresO), Znak(rejestrLP), Liczba(rokObrach), Liczba(mcObrach), Liczba(nrListy));
        }

        /// <summary>
        /// Uses the first row only; returns null when the result is empty.
        /// </summary>
        private static KPWyplatyOsoby Pierwszy(DataTable dt)
        {
            return dt.Rows.Count > 0 ? DataRow2KPWyplatyOsoby(dt.Rows[0]) : null;
        }

        /// <summary>Osoba na liście płac z wypłatą z umowy o numerze (dowolnego typu umowy); brak - null.</summary>
        public static KPWyplatyOsoby DajObiektBezTypuUmowy(int? okresO, char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy, int? nrEwid, string nrUmowyWyplaty)
        {
            // There is no order by, so when one contract number exists under several types, this
            // query does not fix which row is returned.
            return Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPWyplatyOsoby where " + WarunekListy + " AND NrEwid=@5 AND NrUmowyWyplaty=@6",
                Razem(Lista(okresO, rejestrLP, rokObrach, mcObrach, nrListy), Liczba(nrEwid), Tekst(nrUmowyWyplaty))));
        }

        /// <summary>Zapisy osoby na liście płac (wszystkie umowy, wg numeru umowy wypłaty); brak - null.</summary>
        public static KPWyplatyOsoby[] DajObiektBezTypuUmowyiNrUmowyWyplaty(int? okresO, char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy, int? nrEwid)
        {
            // Returns null rather than an empty array when the person is not on the list, so
            // callers check for null before looping.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPWyplatyOsoby where " + WarunekListy + " AND NrEwid=@5 order by NrUmowyWyplaty",
                Razem(Lista(okresO, rejestrLP, rokObrach, mcObrach, nrListy), Liczba(nrEwid)));
            return dt.Rows.Count > 0 ? DataTable2KPWyplatyOsoby(dt) : null;
        }

        /// <summary>Osoby listy płac (wiersze tabeli KPWyplatyOsoby, wg numeru ewidencyjnego).</summary>
        public static DataTable DajWiersze(int? okresO, char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy)
        {
            // A person with several contracts gets one row per contract, sorted by contract
            // number.
            return baza.PolDajDT_DA("select " + Kolumny + " from KPWyplatyOsoby where " + WarunekListy + " order by NrEwid, NrUmowyWyplaty",
                Lista(okresO, rejestrLP, rokObrach, mcObrach, nrListy));
        }

        /// <summary>Zapisy osoby na listach płac rejestru za rok i miesiąc obrachunkowy (wszystkie okresy i listy).</summary>
        public static DataTable DajWierszeRejestrRokMcNrEwid(char rejestrLP, int rokObrach, int mcObrach, int nrEwid)
        {
            // No OkresO filter, so rows from the lists of every period in that month are returned,
            // ordered by list number.
            return baza.PolDajDT_DA("select " + Kolumny + " from KPWyplatyOsoby where RejestrLP=@0 AND RokObrach=@1 AND McObrach=@2 AND NrEwid=@3 order by NrListy, NrUmowyWyplaty",
                Razem(Znak(rejestrLP), Liczba(rokObrach), Liczba(mcObrach), Liczba(nrEwid)));
        }

        /// <summary>Zapisy osoby na liście płac o numerze w rejestrze, roku i miesiącu obrachunkowym.</summary>
        public static DataTable DajWierszeRejestrRokMcNrEwidNrListy(char rejestrLP, int? rokObrach, int? mcObrach, int nrEwid, int? nrListy)
        {
            // Year, month and list are nullable; a null one becomes DBNull and the query returns
            // no rows.
            return baza.PolDajDT_DA("select " + Kolumny + " from KPWyplatyOsoby where RejestrLP=@0 AND RokObrach=@1 AND McObrach=@2 AND NrEwid=@3 AND NrListy=@4 order by NrUmowyWyplaty",
                Razem(Znak(rejestrLP), Liczba(rokObrach), Liczba(mcObrach), Liczba(nrEwid), Liczba(nrListy)));
        }

        /// <summary>Zapisy osoby z wypłatą z umowy o numerze na liście płac o numerze.</summary>
        public static DataTable DajWierszeRejestrRokMcNrEwidNrUmowyNrListy(char? rejestrLP, int? rokObrach, int? mcObrach, int nrEwid, string nrUmowyWyplaty, int nrListy)
        {
            // A null nrUmowyWyplaty is searched as an empty string, through Tekst.
            return baza.PolDajDT_DA("select " + Kolumny + " from KPWyplatyOsoby where RejestrLP=@0 AND RokObrach=@1 AND McObrach=@2 AND NrEwid=@3 AND NrUmowyWyplaty=@4 AND NrListy=@5",
                Razem(Znak(rejestrLP), Liczba(rokObrach), Liczba(mcObrach), Liczba(nrEwid), Tekst(nrUmowyWyplaty), Liczba(nrListy)));
        }

        /// <summary>Czy osoba jest na jakiejś liście płac rejestru w okresie w roku obrachunkowym.</summary>
        public static bool CzyIstniejeWyplata(int? okresO, char rejestrLP, int rokObrach, int nrEwid)
        {
            // McObrach and NrListy are not filtered, so any month and any list of the year counts;
            // a null okresO matches nothing.
            return baza.PolDajInt("select count(*) from KPWyplatyOsoby where OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND NrEwid=@3",
                Razem(Liczba(okresO), Znak(rejestrLP), Liczba(rokObrach), Liczba(nrEwid))) > 0;
        }

        /// <summary>Usuwa wszystkie osoby listy płac.</summary>
        public static void UsunWszystkieOsobyListyPlac(int? okresO, char? rejestrLP, RokMiesiac rokMiesiac, int? nrListy)
        {
            // Removes every person row of one list, whatever the contract or type; RokMiesiac
            // supplies the year and month for @2 and @3.
            baza.PolBezW("delete from KPWyplatyOsoby where " + WarunekListy, Lista(okresO, rejestrLP, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy));
        }

        /// <summary>Przepisuje znacznik umowy podstawowej/dodatkowej na wypłaty z umowy (po jego zmianie w umowie).</summary>
        public static void ZmienPodstDodat(int? nrEwid, char? typUmowy, string nrUmowy, char? podstDodat)
        {
            // Not limited to one list: every KPWyplatyOsoby row for this person, contract type and
            // contract number, in all periods and months, gets the new value. @0 is the new value
            // and @1-@3 the contract.
            baza.PolBezW("update KPWyplatyOsoby set PodsDodat=@0 where NrEwid=@1 AND TypUmowy=@2 AND NrUmowyWyplaty=@3",
                Razem(Znak(podstDodat), Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy)));
        }
            /// <summary>Osoby listy płac do tabeli KPWyplatyOsoby zbioru danych (wg numeru ewidencyjnego); wyczysc -
        /// tabela czyszczona przed wypełnieniem, inaczej osoby kolejnych list się dopisują.</summary>
        public static void DajWszystkoDlaRejestru(int okresO, char rejestrLP, RokMiesiac rokMiesiac, int nrListy, bool wyczysc, DataSet ds)
        {
            // Clears only when ds already has a KPWyplatyOsoby table.
            if (wyczysc && ds.Tables.Contains("KPWyplatyOsoby")) ds.Tables["KPWyplatyOsoby"].Clear();
            baza.PolDajDS_DA("select " + Kolumny + " from KPWyplatyOsoby where " + WarunekListy + " order by NrEwid, NrUmowyWyplaty",
                "KPWyplatyOsoby", ds, Lista(okresO, rejestrLP, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy));
        }

        /// <summary>Osoby list płac rejestru z datą wypłaty w miesiącu do tabeli KPWyplatyOsoby zbioru danych.</summary>
        public static void DajWszystkoDlaRejestruMiesiacaWyplaty(char rejestrLP, RokMiesiac rokMiesiacWyplaty, DataSet ds)
        {
            // Kolumny.Replace(", ", ", o.") prefixes every column after the first with o., and the
            // literal "select o." covers the first, so "OkresO, RejestrLP" becomes "o.OkresO,
            // o.RejestrLP". The prefix is needed because both joined tables have the list-key
            // columns. The month is matched on the register's payout date, not on the accounting
            // month.
            baza.PolDajDS_DA("select o." + Kolumny.Replace(", ", ", o.") + " from KPWyplatyOsoby o join KPWyplatyRejestr r on r.OkresO=o.OkresO AND r.RejestrLP=o.RejestrLP AND r.RokObrach=o.RokObrach AND r.McObrach=o.McObrach AND r.NrListy=o.NrListy" +
                " where o.RejestrLP=@0 AND Year(r.DataWyplaty)=@1 AND Month(r.DataWyplaty)=@2 order by o.NrEwid, o.NrListy",
                "KPWyplatyOsoby", ds, Razem(Znak(rejestrLP), Liczba(rokMiesiacWyplaty.Rok), Liczba(rokMiesiacWyplaty.Miesiac)));
        }

        /// <summary>Najwyższy etap osób listy płac; lista bez osób - null.</summary>
        public static string DajMaksymalnyEtapDlaRejestru(int okresO, char rejestrLP, RokMiesiac rokMiesiac, int nrListy)
        {
            // max on the text column Etap compares text, not numbers. Returns null when the list
            // has no rows or every Etap is null; otherwise the value is trimmed.
            DataTable dt = baza.PolDajDT_DA("select max(Etap) from KPWyplatyOsoby where " + WarunekListy, Lista(okresO, rejestrLP, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy));
            return dt.Rows.Count == 0 || dt.Rows[0].IsNull(0) ? null : Convert.ToString(dt.Rows[0][0]).Trim();
        }

        /// <summary>Liczba zapisów osoby na liście płac (umowy wypłaty).</summary>
        public static int IleRejestrOkresRokMiesNrListyDlaNrEwid(char rejestrLP, int okresO, int rokObrach, int mcObrach, int nrListy, int nrEwid)
        {
            // Counts the person's rows on one list, one per contract number and type.
            return baza.PolDajInt("select count(*) from KPWyplatyOsoby where " + WarunekListy + " AND NrEwid=@5",
                Razem(Lista(okresO, rejestrLP, rokObrach, mcObrach, nrListy), Liczba(nrEwid)));
        }

        /// <summary>Komórki organizacyjne osób listy płac (bez powtórzeń, bez pustych).</summary>
        public static string[] DajKomorkiOrganizacyjnePracownikowZListy(int okresO, char rejestrLP, RokMiesiac rokMiesiac, int nrListy)
        {
            // NULL and empty units are excluded in SQL; the trim is done afterwards in C#.
            DataTable dt = baza.PolDajDT_DA("select distinct Komorka from KPWyplatyOsoby where " + WarunekListy + " AND Komorka IS NOT NULL AND Komorka<>''",
                Lista(okresO, rejestrLP, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy));
            List<string> w = new List<string>();
            foreach (DataRow r in dt.Rows) w.Add(Convert.ToString(r[0]).Trim());
            return w.ToArray();
        }
            /// <summary>Wybór osób: umowy (KPKUPiC) ważne w miesiącu albo z rachunkiem (KPUCRachunki) z datą w miesiącu, z ostatnim przed końcem miesiąca zapisem historii
        /// warunków (KPKHP: komórka, stanowisko, etat) i nazwiskiem z kartoteki (XKOP). Grupa umów 'P' - umowy
        /// o pracę (typ '1'), inna - cywilnoprawne; null - obie. Filtry null nie ograniczają; status - XKOP.Status.</summary>
        private static void WyborOsob(RokMiesiac rokMiesiac, char? grupaUmow, char? statusZatrudnienia, string[] uprawnioneKomorki, string komorkaFiltr, string warunekDodatkowy, object[] parDodatkowe, DataTable dt)
        {
            // Starts with two triples, the month's first and last day as @0 and @1. Each filter
            // below takes its @ number from par.Count / 3 before adding its own triple: with both
            // a status and a unit filter, the status gets @2 and the unit @3.
            List<object> par = new List<object>(Razem(P(rokMiesiac.PoczatekMiesiaca, DbType.DateTime, 8), P(rokMiesiac.KoniecMiesiaca, DbType.DateTime, 8)));
            // A contract counts when its term overlaps the month (start on or before @1, end and
            // termination date each missing or on or after @0) or when it has a bill dated within
            // the month. The KPKHP join takes the change with the latest DataZmiany not after @1;
            // without one, the h columns are null. A person missing from XKOP still appears, with
            // NazwiskoImie of a single space.
            string sql = "select u.NrEwid, u.TypUmowy, u.NrUmowy, concat(coalesce(x.Nazwisko, ''), ' ', coalesce(x.Imie1, '')) NazwiskoImie, u.PodstDodat, h.Komorka, h.StanowPr, h.NzStanowPr, h.Etat" +
                " from KPKUPiC u left join XKOP x on x.NrEwid=u.NrEwid" +
                " left join KPKHP h on h.NrEwid=u.NrEwid AND h.TypUmowy=u.TypUmowy AND h.NrUmowy=u.NrUmowy AND h.DataZmiany=(select max(h2.DataZmiany) from KPKHP h2 where h2.NrEwid=u.NrEwid AND h2.TypUmowy=u.TypUmowy AND h2.NrUmowy=u.NrUmowy AND h2.DataZmiany<=@1)" +
                " where (u.DataUmowyOd<=@1 AND (u.DataZakoncz IS NULL OR u.DataZakoncz>=@0) AND (u.DataUmowyDo IS NULL OR u.DataUmowyDo>=@0)" +
                " OR exists (select 1 from KPUCRachunki r where r.NrEwid=u.NrEwid AND r.TypUmowy=u.TypUmowy AND r.NrUmowy=u.NrUmowy AND r.DataRachunku>=@0 AND r.DataRachunku<=@1))";
            // 'P' keeps only contract type '1'; any other group letter keeps every other type.
            if (grupaUmow.HasValue) sql += grupaUmow.Value == 'P' ? " AND u.TypUmowy='1'" : " AND u.TypUmowy<>'1'";
            if (statusZatrudnienia.HasValue) { sql += " AND x.Status=@" + (par.Count / 3); par.AddRange(Znak(statusZatrudnienia)); }
            // Compares h.Komorka, so a contract with no history row up to the month's end never
            // passes this filter.
            if (!string.IsNullOrEmpty(komorkaFiltr)) { sql += " AND h.Komorka=@" + (par.Count / 3); par.AddRange(Tekst(komorkaFiltr)); }
            // null means no limit by unit, while an empty array adds 1=0 and returns no rows. Two
            // units with no earlier filters give IN (@2, @3).
            if (uprawnioneKomorki != null)
            {
                List<string> w = new List<string>();
                foreach (string k in uprawnioneKomorki) { w.Add("@" + (par.Count / 3)); par.AddRange(Tekst(k)); }
                sql += w.Count == 0 ? " AND 1=0" : " AND h.Komorka IN (" + string.Join(", ", w.ToArray()) + ")";
            }
            if (warunekDodatkowy != null)
            {
                // Placeholders {0}-{4} in warunekDodatkowy become the next five parameter numbers,
                // and parDodatkowe must hold exactly those five triples in that order; with no
                // earlier filters they are @2-@6.
                sql += " AND " + string.Format(warunekDodatkowy, par.Count / 3, par.Count / 3 + 1, par.Count / 3 + 2, par.Count / 3 + 3, par.Count / 3 + 4);
                par.AddRange(parDodatkowe);
            }
            // Earlier rows are removed, so each call replaces the selection instead of adding to
            // it.
            dt.Clear();
            // The order by goes last because every filter above is appended with AND.
            sql += " order by NazwiskoImie, u.NrEwid, u.TypUmowy, u.NrUmowy";
            // A table that belongs to a DataSet is filled through it by table name; a stand-alone
            // table has the result merged into it.
            if (dt.DataSet != null) baza.PolDajDS_DA(sql, dt.TableName, dt.DataSet, par.ToArray());
            else dt.Merge(baza.PolDajDT_DA(sql, par.ToArray()));
        }

        /// <summary>Osoby z umowami ważnymi w miesiącu, do wyboru na listę płac rejestru (operator płac - bez przydziału w bazie, nie ogranicza).</summary>
        public static void DajOsobyDoWyboruDoListyPlacWgKupic(char rejestrLP, RokMiesiac rokMiesiac, char? grupaUmow, char? statusZatrudnienia, string operPlac, string[] uprawnioneKomorki, string komorkaFiltr, int okresO, int nrListy, DataTable dt)
        {
            // With no group given, the register letter serves as the group: 'P' selects employment
            // contracts, and any other letter, such as 'C', selects the rest.
            WyborOsob(rokMiesiac, grupaUmow ?? rejestrLP, statusZatrudnienia, uprawnioneKomorki, komorkaFiltr, null, null, dt);
        }

        /// <summary>Osoby z umowami ważnymi w miesiącu, które są na liście płac (wypłata z tej umowy).</summary>
        public static void DajOsobyDoWyboruDoListyPlacWgListyPlac(int okresO, char rejestrLP, RokMiesiac rokMiesiac, int nrListy, char? grupaUmow, char? statusZatrudnienia, string operPlac, string[] uprawnioneKomorki, string komorkaFiltr, DataTable dt)
        {
            // Adds the condition that the contract appears on the given list; Lista supplies the
            // five triples that fill {0}-{4}.
            WyborOsob(rokMiesiac, grupaUmow, statusZatrudnienia, uprawnioneKomorki, komorkaFiltr,
                "exists (select 1 from KPWyplatyOsoby o where o.OkresO=@{0} AND o.RejestrLP=@{1} AND o.RokObrach=@{2} AND o.McObrach=@{3} AND o.NrListy=@{4} AND o.NrEwid=u.NrEwid AND o.NrUmowyWyplaty=u.NrUmowy)",
                Lista(okresO, rejestrLP, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy), dt);
        }

        /// <summary>Pracownicy (umowy o pracę ważne w miesiącu), do wyboru na listę płac.</summary>
        public static void DajOsobyDoWyboruDoListyPlacBezUmowyCywil(RokMiesiac rokMiesiac, string operPlac, DataTable dt)
        {
            // Group 'P' only, with no status, unit or extra filter.
            WyborOsob(rokMiesiac, 'P', null, null, null, null, null, dt);
        }
    }
}
