// Klasa dziedzinowa tabeli KPKHP (historia warunków zatrudnienia umowy: zapisy 'U' zawarcie umowy,
// 'A' aneks, 'P' zmiana płacy, 'Z' zakończenie i inne), w układzie pozostałych klas dziedzinowych
// KP. Brakowała w częściach; kolumny i ich kolejność z konstruktora wołanego z 29 wartościami
// (CntrlUC, CntrlZatrudnienie), zapytań kodu (PrzetwarzanieSeryjneDane) i przypisań (GenerSQL), metody z wywołań. Kolumny Nz* to nazwy symboli (zakładu, komórki ...).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>
    /// Zapis historii warunków zatrudnienia (tabela KPKHP); klucz: NrEwid, TypUmowy, NrUmowy, DataZmiany.
    /// </summary>
    [InitDb, InitUpr]
    public partial class KPKHP : IKlasaDziedzinowa
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Ustawia obiekt uprawnień na rzecz klasy.</summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKHP w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, KodUmowy, DataUmowy, DataWazn, DataZakoncz, Zaklad, Komorka, StanowPr, SysWynagr, Kalendarz, KodZawiesz, DZawieszOd, DZawieszDo, KodZwoln, Etat, MiejscePracy, MiejsceWypl, NzZaklad, NzKomorka, NzStanowPr, NzSysWynagr, NzKalendarz, NzMiejsceWypl, Oper, DataCzas";

        public int nrEwid;
        public char typUmowy;
        public string nrUmowy = null;
        public DateTime dataZmiany;
        public char typZmiany;
        public string kodUmowy = null;
        public DateTime dataUmowy;
        public DateTime dataWazn;
        public DateTime dataZakoncz;
        public string zaklad = null;
        public string komorka = null;
        public string stanowPr = null;
        public string sysWynagr = null;
        public int kalendarz;
        public string kodZawiesz = null;
        public DateTime dZawieszOd;
        public DateTime dZawieszDo;
        public string kodZwoln = null;
        public string etat = null;
        public string miejscePracy = null;
        public string miejsceWypl = null;
        public string nzZaklad = null;
        public string nzKomorka = null;
        public string nzStanowPr = null;
        public string nzSysWynagr = null;
        public string nzKalendarz = null;
        public string nzMiejsceWypl = null;
        public string oper = null;
        public DateTime dataCzas;

        public KPKHP() { }

        /// <summary>Nowy zapis o podanym kluczu (pozostałe pola puste).</summary>
        public KPKHP(int nrEwid, char typUmowy, string nrUmowy, DateTime dataZmiany)
        {
            this.nrEwid = nrEwid;
            this.typUmowy = typUmowy;
            this.nrUmowy = nrUmowy;
            this.dataZmiany = dataZmiany;
        }

        public KPKHP(int nrEwid, char typUmowy, string nrUmowy, DateTime dataZmiany, char typZmiany, string kodUmowy, DateTime dataUmowy, DateTime dataWazn, DateTime dataZakoncz, string zaklad, string komorka, string stanowPr, string sysWynagr, int kalendarz, string kodZawiesz, DateTime dZawieszOd, DateTime dZawieszDo, string kodZwoln, string etat, string miejscePracy, string miejsceWypl, string nzZaklad, string nzKomorka, string nzStanowPr, string nzSysWynagr, string nzKalendarz, string nzMiejsceWypl, string oper, DateTime dataCzas)
        {
            this.nrEwid = nrEwid;
            this.typUmowy = typUmowy;
            this.nrUmowy = nrUmowy;
            this.dataZmiany = dataZmiany;
            this.typZmiany = typZmiany;
            this.kodUmowy = kodUmowy;
            this.dataUmowy = dataUmowy;
            this.dataWazn = dataWazn;
            this.dataZakoncz = dataZakoncz;
            this.zaklad = zaklad;
            this.komorka = komorka;
            this.stanowPr = stanowPr;
            this.sysWynagr = sysWynagr;
            this.kalendarz = kalendarz;
            this.kodZawiesz = kodZawiesz;
            this.dZawieszOd = dZawieszOd;
            this.dZawieszDo = dZawieszDo;
            this.kodZwoln = kodZwoln;
            this.etat = etat;
            this.miejscePracy = miejscePracy;
            this.miejsceWypl = miejsceWypl;
            this.nzZaklad = nzZaklad;
            this.nzKomorka = nzKomorka;
            this.nzStanowPr = nzStanowPr;
            this.nzSysWynagr = nzSysWynagr;
            this.nzKalendarz = nzKalendarz;
            this.nzMiejsceWypl = nzMiejsceWypl;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>Pobiera wszystkie wiersze tabeli KPKHP do DataSet (tabela "KPKHP", klucz główny ustawiony).</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPKHP", "KPKHP", ds);
            DataTable dt = ds.Tables["KPKHP"];
            dt.PrimaryKey = new DataColumn[] { dt.Columns["NrEwid"], dt.Columns["TypUmowy"], dt.Columns["NrUmowy"], dt.Columns["DataZmiany"] };
            return ds;
        }

        /// <summary>Pobiera wiersz o podanym kluczu; brak - null.</summary>
        public static KPKHP DajObiekt(int nrEwid, char typUmowy, string nrUmowy, DateTime dataZmiany)
        {
            // Each key value is sent as a (value, DbType, size) triple in the order of @0..@3. A
            // key field left at its default ('\0' for typUmowy, null for nrUmowy, a date not after
            // XKPConst.DataMinimalna) goes out as DBNull. Under standard SQL null comparison, `=`
            // with NULL matches no row, so such a key finds nothing and the method returns null.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPKHP where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataZmiany=@3", (object)nrEwid, DbType.Int32, 4, typUmowy == '\0' ? System.DBNull.Value : (object)typUmowy, DbType.StringFixedLength, 1, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length), dataZmiany <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dataZmiany, DbType.DateTime, 8);
            // The key is unique, so at most one row comes back; an empty result gives null rather
            // than an empty object.
            return dt.Rows.Count > 0 ? DataRow2KPKHP(dt.Rows[0]) : null;
        }

        /// <summary>Czy istnieje wiersz o podanym kluczu.</summary>
        public static bool CzyIstnieje(int nrEwid, char typUmowy, string nrUmowy, DateTime dataZmiany)
        {
            // Uses the same key parameters and null mapping as DajObiekt, so both agree on what
            // "exists" means. A key with a default field counts as not found, and the result is
            // count > 0.
            return baza.PolDajInt("select count(*) from KPKHP where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataZmiany=@3", (object)nrEwid, DbType.Int32, 4, typUmowy == '\0' ? System.DBNull.Value : (object)typUmowy, DbType.StringFixedLength, 1, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length), dataZmiany <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dataZmiany, DbType.DateTime, 8) > 0;
        }

        /// <summary>Dopisuje wiersz do tabeli KPKHP; Oper - login operatora, DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            // Parameters @0..@27 follow Kolumny without DataCzas, which the server fills with
            // GetDate(). Oper is upr.Login, or a single space when SetUprawnienia was never
            // called. Null strings, '\0' chars and dates not after XKPConst.DataMinimalna are
            // written as NULL. kalendarz is always written as a number, so 0 is stored as 0, not
            // NULL.
            baza.PolBezW("insert into KPKHP(NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, KodUmowy, DataUmowy, DataWazn, DataZakoncz, Zaklad, Komorka, StanowPr, SysWynagr, Kalendarz, KodZawiesz, DZawieszOd, DZawieszDo, KodZwoln, Etat, MiejscePracy, MiejsceWypl, NzZaklad, NzKomorka, NzStanowPr, NzSysWynagr, NzKalendarz, NzMiejsceWypl, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25, @26, @27, GetDate())", (object)nrEwid, DbType.Int32, 4, typUmowy == '\0' ? System.DBNull.Value : (object)typUmowy, DbType.StringFixedLength, 1, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length), dataZmiany <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dataZmiany, DbType.DateTime, 8, typZmiany == '\0' ? System.DBNull.Value : (object)typZmiany, DbType.StringFixedLength, 1, kodUmowy == null ? System.DBNull.Value : (object)kodUmowy, DbType.AnsiString, kodUmowy == null ? 1 : Math.Max(1, kodUmowy.Length), dataUmowy <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dataUmowy, DbType.DateTime, 8, dataWazn <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dataWazn, DbType.DateTime, 8, dataZakoncz <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dataZakoncz, DbType.DateTime, 8, zaklad == null ? System.DBNull.Value : (object)zaklad, DbType.AnsiString, zaklad == null ? 1 : Math.Max(1, zaklad.Length), komorka == null ? System.DBNull.Value : (object)komorka, DbType.AnsiString, komorka == null ? 1 : Math.Max(1, komorka.Length), stanowPr == null ? System.DBNull.Value : (object)stanowPr, DbType.AnsiString, stanowPr == null ? 1 : Math.Max(1, stanowPr.Length), sysWynagr == null ? System.DBNull.Value : (object)sysWynagr, DbType.AnsiString, sysWynagr == null ? 1 : Math.Max(1, sysWynagr.Length), (object)kalendarz, DbType.Int32, 4, kodZawiesz == null ? System.DBNull.Value : (object)kodZawiesz, DbType.AnsiString, kodZawiesz == null ? 1 : Math.Max(1, kodZawiesz.Length), dZawieszOd <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dZawieszOd, DbType.DateTime, 8, dZawieszDo <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dZawieszDo, DbType.DateTime, 8, kodZwoln == null ? System.DBNull.Value : (object)kodZwoln, DbType.AnsiString, kodZwoln == null ? 1 : Math.Max(1, kodZwoln.Length), etat == null ? System.DBNull.Value : (object)etat, DbType.AnsiString, etat == null ? 1 : Math.Max(1, etat.Length), miejscePracy == null ? System.DBNull.Value : (object)miejscePracy, DbType.AnsiString, miejscePracy == null ? 1 : Math.Max(1, miejscePracy.Length), miejsceWypl == null ? System.DBNull.Value : (object)miejsceWypl, DbType.AnsiString, miejsceWypl == null ? 1 : Math.Max(1, miejsceWypl.Length), nzZaklad == null ? System.DBNull.Value : (object)nzZaklad, DbType.AnsiString, nzZaklad == null ? 1 : Math.Max(1, nzZaklad.Length), nzKomorka == null ? System.DBNull.Value : (object)nzKomorka, DbType.AnsiString, nzKomorka == null ? 1 : Math.Max(1, nzKomorka.Length), nzStanowPr == null ? System.DBNull.Value : (object)nzStanowPr, DbType.AnsiString, nzStanowPr == null ? 1 : Math.Max(1, nzStanowPr.Length), nzSysWynagr == null ? System.DBNull.Value : (object)nzSysWynagr, DbType.AnsiString, nzSysWynagr == null ? 1 : Math.Max(1, nzSysWynagr.Length), nzKalendarz == null ? System.DBNull.Value : (object)nzKalendarz, DbType.AnsiString, nzKalendarz == null ? 1 : Math.Max(1, nzKalendarz.Length), nzMiejsceWypl == null ? System.DBNull.Value : (object)nzMiejsceWypl, DbType.AnsiString, nzMiejsceWypl == null ? 1 : Math.Max(1, nzMiejsceWypl.Length), upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : Math.Max(1, upr.Login.Length));
            // Always returns true, so the result carries no success information; a failure can
            // only show up as an exception from PolBezW.
            return true;
        }

        /// <summary>Zapisuje zmiany wiersza o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            // The SET list covers every non-key column, @0..@23. The WHERE uses the key fields as
            // @24..@27, so this method can never change NrEwid, TypUmowy, NrUmowy or DataZmiany.
            // Moving a record to a new change date goes through Modyfikuj(DateTime), which
            // rewrites DataZmiany first. Oper and DataCzas are restamped on every update.
            baza.PolBezW("update KPKHP set TypZmiany=@0, KodUmowy=@1, DataUmowy=@2, DataWazn=@3, DataZakoncz=@4, Zaklad=@5, Komorka=@6, StanowPr=@7, SysWynagr=@8, Kalendarz=@9, KodZawiesz=@10, DZawieszOd=@11, DZawieszDo=@12, KodZwoln=@13, Etat=@14, MiejscePracy=@15, MiejsceWypl=@16, NzZaklad=@17, NzKomorka=@18, NzStanowPr=@19, NzSysWynagr=@20, NzKalendarz=@21, NzMiejsceWypl=@22, Oper=@23, DataCzas=GetDate() where NrEwid=@24 AND TypUmowy=@25 AND NrUmowy=@26 AND DataZmiany=@27", typZmiany == '\0' ? System.DBNull.Value : (object)typZmiany, DbType.StringFixedLength, 1, kodUmowy == null ? System.DBNull.Value : (object)kodUmowy, DbType.AnsiString, kodUmowy == null ? 1 : Math.Max(1, kodUmowy.Length), dataUmowy <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dataUmowy, DbType.DateTime, 8, dataWazn <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dataWazn, DbType.DateTime, 8, dataZakoncz <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dataZakoncz, DbType.DateTime, 8, zaklad == null ? System.DBNull.Value : (object)zaklad, DbType.AnsiString, zaklad == null ? 1 : Math.Max(1, zaklad.Length), komorka == null ? System.DBNull.Value : (object)komorka, DbType.AnsiString, komorka == null ? 1 : Math.Max(1, komorka.Length), stanowPr == null ? System.DBNull.Value : (object)stanowPr, DbType.AnsiString, stanowPr == null ? 1 : Math.Max(1, stanowPr.Length), sysWynagr == null ? System.DBNull.Value : (object)sysWynagr, DbType.AnsiString, sysWynagr == null ? 1 : Math.Max(1, sysWynagr.Length), (object)kalendarz, DbType.Int32, 4, kodZawiesz == null ? System.DBNull.Value : (object)kodZawiesz, DbType.AnsiString, kodZawiesz == null ? 1 : Math.Max(1, kodZawiesz.Length), dZawieszOd <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dZawieszOd, DbType.DateTime, 8, dZawieszDo <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dZawieszDo, DbType.DateTime, 8, kodZwoln == null ? System.DBNull.Value : (object)kodZwoln, DbType.AnsiString, kodZwoln == null ? 1 : Math.Max(1, kodZwoln.Length), etat == null ? System.DBNull.Value : (object)etat, DbType.AnsiString, etat == null ? 1 : Math.Max(1, etat.Length), miejscePracy == null ? System.DBNull.Value : (object)miejscePracy, DbType.AnsiString, miejscePracy == null ? 1 : Math.Max(1, miejscePracy.Length), miejsceWypl == null ? System.DBNull.Value : (object)miejsceWypl, DbType.AnsiString, miejsceWypl == null ? 1 : Math.Max(1, miejsceWypl.Length), nzZaklad == null ? System.DBNull.Value : (object)nzZaklad, DbType.AnsiString, nzZaklad == null ? 1 : Math.Max(1, nzZaklad.Length), nzKomorka == null ? System.DBNull.Value : (object)nzKomorka, DbType.AnsiString, nzKomorka == null ? 1 : Math.Max(1, nzKomorka.Length), nzStanowPr == null ? System.DBNull.Value : (object)nzStanowPr, DbType.AnsiString, nzStanowPr == null ? 1 : Math.Max(1, nzStanowPr.Length), nzSysWynagr == null ? System.DBNull.Value : (object)nzSysWynagr, DbType.AnsiString, nzSysWynagr == null ? 1 : Math.Max(1, nzSysWynagr.Length), nzKalendarz == null ? System.DBNull.Value : (object)nzKalendarz, DbType.AnsiString, nzKalendarz == null ? 1 : Math.Max(1, nzKalendarz.Length), nzMiejsceWypl == null ? System.DBNull.Value : (object)nzMiejsceWypl, DbType.AnsiString, nzMiejsceWypl == null ? 1 : Math.Max(1, nzMiejsceWypl.Length), upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : Math.Max(1, upr.Login.Length), (object)nrEwid, DbType.Int32, 4, typUmowy == '\0' ? System.DBNull.Value : (object)typUmowy, DbType.StringFixedLength, 1, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length), dataZmiany <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dataZmiany, DbType.DateTime, 8);
            // Returns true even when no row had this key and nothing was updated.
            return true;
        }

        /// <summary>Usuwa wiersz o kluczu obiektu (najpierw zapisuje operatora usuwającego, w jednej transakcji).</summary>
        public bool Usun()
        {
            // Opens the connection before the transaction so that the update and delete below run
            // on one connection.
            baza.OtworzPolaczenie();
            // czyTransakcja is what OtworzTransakcje returned. Commit, rollback and closing happen
            // below only when it is true; otherwise they are left to the code that opened the
            // surrounding work.
            bool czyTransakcja = baza.OtworzTransakcje();
            try
            {
                // Before deleting, the row is updated so that it carries the deleting operator's
                // login and the server time, inside the same transaction as the delete.
                this.Modyfikuj();
                // Deletes by the object's key with the same null mapping as DajObiekt, so a key
                // with a default field deletes nothing.
                baza.PolBezW("delete from KPKHP where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataZmiany=@3", (object)nrEwid, DbType.Int32, 4, typUmowy == '\0' ? System.DBNull.Value : (object)typUmowy, DbType.StringFixedLength, 1, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length), dataZmiany <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dataZmiany, DbType.DateTime, 8);
                if (czyTransakcja)
                {
                    // Commits both the operator stamp and the delete together.
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch
            {
                if (czyTransakcja)
                {
                    // Rolls back the operator stamp as well, so a failed delete leaves the row as
                    // it was.
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                // The exception is rethrown, so callers see the failure; the true below is reached
                // only on success.
                throw;
            }
            return true;
        }

        /// <summary>Przekształca wiersz (kolumny jak w tabeli KPKHP) w obiekt; brak kolumny lub wartość nie do odczytania zostawia pole puste.</summary>
        public static KPKHP DataRow2KPKHP(DataRow dr)
        {
            // A null row gives a null object instead of an exception.
            if (dr == null) return null;
            // Starts from an empty object. Any column that is missing, NULL or unreadable keeps
            // its default: null for strings, '\0' for chars, 0 for ints, DateTime.MinValue for
            // dates.
            KPKHP x = new KPKHP();
            // Checking Columns.Contains lets rows from queries that select only some KPKHP columns
            // be converted too.
            DataColumnCollection k = dr.Table.Columns;
            // Each column has its own try, so a conversion failure in one column leaves only that
            // field empty and the rest are still read.
            try { if (k.Contains("NrEwid") && !dr.IsNull("NrEwid")) x.nrEwid = Convert.ToInt32(dr["NrEwid"]); } catch { }
            // Takes only the first character. An empty string makes [0] throw, and the catch
            // leaves typUmowy at '\0'.
            try { if (k.Contains("TypUmowy") && !dr.IsNull("TypUmowy")) x.typUmowy = dr["TypUmowy"].ToString()[0]; } catch { }
            try { if (k.Contains("NrUmowy") && !dr.IsNull("NrUmowy")) x.nrUmowy = dr["NrUmowy"].ToString(); } catch { }
            // A NULL date stays at DateTime.MinValue. DateTime.MinValue is never greater than
            // XKPConst.DataMinimalna, so saving this object writes it back as NULL and the round
            // trip keeps the null.
            try { if (k.Contains("DataZmiany") && !dr.IsNull("DataZmiany")) x.dataZmiany = Convert.ToDateTime(dr["DataZmiany"]); } catch { }
            // Same first-character rule as TypUmowy; for a value such as "U" it gives 'U'.
            try { if (k.Contains("TypZmiany") && !dr.IsNull("TypZmiany")) x.typZmiany = dr["TypZmiany"].ToString()[0]; } catch { }
            try { if (k.Contains("KodUmowy") && !dr.IsNull("KodUmowy")) x.kodUmowy = dr["KodUmowy"].ToString(); } catch { }
            try { if (k.Contains("DataUmowy") && !dr.IsNull("DataUmowy")) x.dataUmowy = Convert.ToDateTime(dr["DataUmowy"]); } catch { }
            try { if (k.Contains("DataWazn") && !dr.IsNull("DataWazn")) x.dataWazn = Convert.ToDateTime(dr["DataWazn"]); } catch { }
            try { if (k.Contains("DataZakoncz") && !dr.IsNull("DataZakoncz")) x.dataZakoncz = Convert.ToDateTime(dr["DataZakoncz"]); } catch { }
            try { if (k.Contains("Zaklad") && !dr.IsNull("Zaklad")) x.zaklad = dr["Zaklad"].ToString(); } catch { }
            try { if (k.Contains("Komorka") && !dr.IsNull("Komorka")) x.komorka = dr["Komorka"].ToString(); } catch { }
            try { if (k.Contains("StanowPr") && !dr.IsNull("StanowPr")) x.stanowPr = dr["StanowPr"].ToString(); } catch { }
            try { if (k.Contains("SysWynagr") && !dr.IsNull("SysWynagr")) x.sysWynagr = dr["SysWynagr"].ToString(); } catch { }
            // Kalendarz maps NULL to 0, and 0 is then written back as 0, not NULL.
            try { if (k.Contains("Kalendarz") && !dr.IsNull("Kalendarz")) x.kalendarz = Convert.ToInt32(dr["Kalendarz"]); } catch { }
            try { if (k.Contains("KodZawiesz") && !dr.IsNull("KodZawiesz")) x.kodZawiesz = dr["KodZawiesz"].ToString(); } catch { }
            try { if (k.Contains("DZawieszOd") && !dr.IsNull("DZawieszOd")) x.dZawieszOd = Convert.ToDateTime(dr["DZawieszOd"]); } catch { }
            try { if (k.Contains("DZawieszDo") && !dr.IsNull("DZawieszDo")) x.dZawieszDo = Convert.ToDateTime(dr["DZawieszDo"]); } catch { }
            try { if (k.Contains("KodZwoln") && !dr.IsNull("KodZwoln")) x.kodZwoln = dr["KodZwoln"].ToString(); } catch { }
            try { if (k.Contains("Etat") && !dr.IsNull("Etat")) x.etat = dr["Etat"].ToString(); } catch { }
            try { if (k.Contains("MiejscePracy") && !dr.IsNull("MiejscePracy")) x.miejscePracy = dr["MiejscePracy"].ToString(); } catch { }
            try { if (k.Contains("MiejsceWypl") && !dr.IsNull("MiejsceWypl")) x.miejsceWypl = dr["MiejsceWypl"].ToString(); } catch { }
            try { if (k.Contains("NzZaklad") && !dr.IsNull("NzZaklad")) x.nzZaklad = dr["NzZaklad"].ToString(); } catch { }
            try { if (k.Contains("NzKomorka") && !dr.IsNull("NzKomorka")) x.nzKomorka = dr["NzKomorka"].ToString(); } catch { }
            try { if (k.Contains("NzStanowPr") && !dr.IsNull("NzStanowPr")) x.nzStanowPr = dr["NzStanowPr"].ToString(); } catch { }
            try { if (k.Contains("NzSysWynagr") && !dr.IsNull("NzSysWynagr")) x.nzSysWynagr = dr["NzSysWynagr"].ToString(); } catch { }
            try { if (k.Contains("NzKalendarz") && !dr.IsNull("NzKalendarz")) x.nzKalendarz = dr["NzKalendarz"].ToString(); } catch { }
            try { if (k.Contains("NzMiejsceWypl") && !dr.IsNull("NzMiejsceWypl")) x.nzMiejsceWypl = dr["NzMiejsceWypl"].ToString(); } catch { }
            // Oper is read like the other columns, but Dopisz and Modyfikuj overwrite it from the
            // current operator rather than saving this field.
            try { if (k.Contains("Oper") && !dr.IsNull("Oper")) x.oper = dr["Oper"].ToString(); } catch { }
            // DataCzas is read for display only; every write replaces it with the server's
            // GetDate().
            try { if (k.Contains("DataCzas") && !dr.IsNull("DataCzas")) x.dataCzas = Convert.ToDateTime(dr["DataCzas"]); } catch { }
            // The object is returned even when every field stayed empty, for example when no
            // column name matched.
            return x;
        }

        /// <summary>Przekształca wiersze tabeli w tablicę obiektów.</summary>
        internal static KPKHP[] DataTable2KPKHP(DataTable dt)
        {
            // The array has one slot per row in the table's order, so an empty table gives an
            // empty array, not null.
            KPKHP[] wynik = new KPKHP[dt.Rows.Count];
            // Each row goes through DataRow2KPKHP, so every element follows its per-column default
            // rules.
            for (int i = 0; i < dt.Rows.Count; i++) wynik[i] = DataRow2KPKHP(dt.Rows[i]);
            return wynik;
        }

        #region IKlasaDziedzinowa
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return null; }
        public bool I_SprawdzPoprawnosc(string klucz) { return false; }
        public string I_PobierzOpis(string klucz) { return ""; }
        public string I_DajKlucz() { return ""; }
        #endregion

        #region Zapytania

        /// <summary>
        /// Returns its arguments as an array, so the helpers below can build parameter triples in
        /// one expression.
        /// </summary>
        private static object[] P(params object[] p) { return p; }
        /// <summary>
        /// Unlike the null-to-DBNull mapping in DajObiekt, a null text is sent as "". For example,
        /// Tekst(null) gives ("", AnsiString, 1) and Tekst("ABC") gives ("ABC", AnsiString, 3). The
        /// size is never below 1.
        /// </summary>
        private static object[] Tekst(string s) { return P(s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length)); }
        /// <summary>
        /// The character is passed as it is, with no '\0'-to-DBNull mapping.
        /// </summary>
        private static object[] Znak(char c) { return P(c, DbType.StringFixedLength, 1); }
        private static object[] Liczba(int i) { return P(i, DbType.Int32, 4); }
        /// <summary>
        /// The date is passed as it is; it is not compared with XKPConst.DataMinimalna here.
        /// </summary>
        private static object[] Data(DateTime d) { return P(d, DbType.DateTime, 8); }

        /// <summary>
        /// Together with "order by ... desc" in the queries below, taking the first row gives the
        /// latest record.
        /// </summary>
        private static KPKHP Pierwszy(DataTable dt)
        {
            // An empty result gives null.
            return dt.Rows.Count > 0 ? DataRow2KPKHP(dt.Rows[0]) : null;
        }

        /// <summary>
        /// Ostatni (najpóźniejszy) zapis umowy z datą zmiany nie późniejszą niż data, o typie zmiany
        /// z listy (null - dowolny). Brak - null.
        /// </summary>
        private static KPKHP OstatniPrzedData(int nrEwid, char typUmowy, string nrUmowy, DateTime data, string typyZmian)
        {
            // Selects records of one contract with DataZmiany not later than data, the bound being
            // inclusive. When typyZmian is given, it adds a TypZmiany IN list, and it orders by
            // date descending. Because DataZmiany is part of the key, dates within one contract
            // are unique, so the first row is exactly one record. For example, typyZmian "UA" adds
            // " AND TypZmiany in ('U','A')", and null adds no filter.
            return Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPKHP where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataZmiany<=@3"
                + (typyZmian == null ? "" : " AND TypZmiany in (" + WartosciZnakow(typyZmian) + ")") + " order by DataZmiany desc",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Data(data))));
        }

        /// <summary>Lista SQL znaków ('U','A') ze stałego napisu typów zmian podanego w kodzie klasy.</summary>
        private static string WartosciZnakow(string typyZmian)
        {
            // Builds one quoted literal per character, so the result has as many items as the
            // string has characters.
            List<string> w = new List<string>();
            // The characters go straight into the SQL text as literals, not as parameters, and are
            // not escaped. That is why the argument has to stay a constant from this class; every
            // shown caller passes "UA", "PUA" or "P".
            foreach (char c in typyZmian) w.Add("'" + c + "'");
            // Joins the items with commas; for example "PUA" becomes "'P','U','A'".
            return string.Join(",", w.ToArray());
        }

        /// <summary>Zapis umowy danego typu zmiany (ostatni, gdy jest ich kilka); brak - null.</summary>
        public static KPKHP DajObiekt(int nrEwid, char typUmowy, string nrUmowy, string typZmiany)
        {
            // This overload differs from the key lookup by taking typZmiany as a string and no
            // date. It matches every record of that change type and returns the latest by
            // DataZmiany. typZmiany is sent as text, so a null argument is compared as an empty
            // string.
            return Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPKHP where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND TypZmiany=@3 order by DataZmiany desc",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Tekst(typZmiany))));
        }

        /// <summary>Zapisy umowy danego typu zmiany, wg daty zmiany.</summary>
        public static KPKHP[] DajObiektyTypZmiany(int nrEwid, char typUmowy, string nrUmowy, string typZmiany)
        {
            // Same filter as the overload above, but ordered ascending and returning every row, so
            // the earliest record comes first.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPKHP where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND TypZmiany=@3 order by DataZmiany",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Tekst(typZmiany)));
            // No matching records give an empty array, not null.
            return DataTable2KPKHP(dt);
        }

        /// <summary>Ostatni zapis umowy (dowolnego typu zmiany) do daty włącznie.</summary>
        public static KPKHP DajObiektOstatniPrzedData(int nrEwid, char typUmowy, string nrUmowy, DateTime data)
        {
            // With no typyZmian filter, a record of any change type counts, including 'P' and 'Z'.
            return OstatniPrzedData(nrEwid, typUmowy, nrUmowy, data, null);
        }

        /// <summary>Ostatni zapis zawarcia umowy lub aneksu ('U', 'A') do daty włącznie.</summary>
        public static KPKHP DajObiektOstatniPrzedDataTylkoUA(int nrEwid, char typUmowy, string nrUmowy, DateTime data)
        {
            // Only contract ('U') and annex ('A') records count, so a later pay change ('P') does
            // not hide the conditions set by the latest U/A record.
            return OstatniPrzedData(nrEwid, typUmowy, nrUmowy, data, "UA");
        }

        /// <summary>Ostatni zapis zmiany płacy, zawarcia umowy lub aneksu ('P', 'U', 'A') do daty włącznie.</summary>
        public static KPKHP DajObiektOstatniPrzedDataTylkoPUA(int nrEwid, char typUmowy, string nrUmowy, DateTime data)
        {
            // Pay changes count as well, so a 'P' record later than the last U/A record is
            // returned instead of it.
            return OstatniPrzedData(nrEwid, typUmowy, nrUmowy, data, "PUA");
        }

        /// <summary>Ostatni zapis zmiany płacy ('P') do daty włącznie.</summary>
        public static KPKHP DajObiektOstatniPrzedDataTylkoP(int nrEwid, char typUmowy, string nrUmowy, DateTime data)
        {
            // Only pay-change records; null when the contract has none up to the date.
            return OstatniPrzedData(nrEwid, typUmowy, nrUmowy, data, "P");
        }

        /// <summary>Jak DajObiektOstatniPrzedDataTylkoUA, gdy zapis dotyczy podanego zakładu; inaczej null.</summary>
        public static KPKHP DajObiektOstatniPrzedDataTylkoUA_Zaklad(int nrEwid, char typUmowy, string nrUmowy, DateTime data, string zaklad)
        {
            // Takes the latest U/A record regardless of its zaklad and only then checks the unit.
            KPKHP k = DajObiektOstatniPrzedDataTylkoUA(nrEwid, typUmowy, nrUmowy, data);
            // The unit is compared with ordinal string equality, so a difference in case or
            // spacing means no match. If the latest record belongs to another unit, the result is
            // null even when an earlier record matches. A null zaklad argument matches only a
            // record whose zaklad is null.
            return k != null && k.zaklad == zaklad ? k : null;
        }

        /// <summary>
        /// Ostatni zapis 'U'/'A' przed datą spośród umów o pracę osoby o znaczniku
        /// podstawowa/dodatkowa. Brak - null.
        /// </summary>
        public static KPKHP DajObiektOstatniPrzedDataDla_PodstDodat_NrEwid_TylkoUA(int nrEwid, char podstDodat, DateTime data)
        {
            // TypUmowy is fixed to '1' in the SQL text, and @0 is used both in the outer query and
            // in the subquery on KPKUPiC. The date bound is strict (<), unlike the <= used
            // elsewhere in this class, so a record dated exactly data is not returned. The search
            // covers all of the person's contracts with the given PodstDodat and returns the
            // latest U/A record among them.
            return Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPKHP where NrEwid=@0 AND TypUmowy='1' AND DataZmiany<@2 AND TypZmiany in ('U','A')"
                + " AND NrUmowy in (select NrUmowy from KPKUPiC where NrEwid=@0 AND TypUmowy='1' AND PodstDodat=@1) order by DataZmiany desc",
                Razem(Liczba(nrEwid), Znak(podstDodat), Data(data))));
        }

        /// <summary>Warunki zatrudnienia (ostatni zapis 'U'/'A') umowy w dniu.</summary>
        private static KPKHP WarunkiWDniu(UmowaIdentyfikator umowaId, DateTime data)
        {
            // Shared by the four getters below, so all of them use the same U/A-only,
            // inclusive-date lookup.
            return DajObiektOstatniPrzedDataTylkoUA(umowaId.NrEwid, umowaId.TypUmowyKod, umowaId.NrUmowy, data);
        }

        /// <summary>Komórka organizacyjna pracownika w dniu (symbol i nazwa); brak - pusty.</summary>
        public static SymbolOpis DajKomorkePracownika(UmowaIdentyfikator umowaId, DateTime data)
        {
            KPKHP k = WarunkiWDniu(umowaId, data);
            // No record gives an empty SymbolOpis; a record with a null symbol or name gives ""
            // for that part.
            return k == null ? new SymbolOpis() : new SymbolOpis(k.komorka ?? "", k.nzKomorka ?? "");
        }

        /// <summary>Stanowisko pracy pracownika w dniu (symbol i nazwa); brak - pusty.</summary>
        public static SymbolOpis DajStanowiskoPracyPracownika(UmowaIdentyfikator umowaId, DateTime data)
        {
            KPKHP k = WarunkiWDniu(umowaId, data);
            // Same lookup and null handling as the unit, applied to the position columns.
            return k == null ? new SymbolOpis() : new SymbolOpis(k.stanowPr ?? "", k.nzStanowPr ?? "");
        }

        /// <summary>System wynagradzania pracownika w dniu (symbol i nazwa); brak - pusty.</summary>
        public static SymbolOpis DajSystemWynagrodzeniaPracyPracownika(UmowaIdentyfikator umowaId, DateTime data)
        {
            KPKHP k = WarunkiWDniu(umowaId, data);
            // Same lookup and null handling, applied to the pay-system columns.
            return k == null ? new SymbolOpis() : new SymbolOpis(k.sysWynagr ?? "", k.nzSysWynagr ?? "");
        }

        /// <summary>Wymiar etatu pracownika w dniu (tekst "LLL/MMM"); brak - pusty.</summary>
        public static string DajEtatPracownika(UmowaIdentyfikator umowaId, DateTime data)
        {
            KPKHP k = WarunkiWDniu(umowaId, data);
            // Both "no record" and "record with a null Etat" give "", so a caller cannot tell them
            // apart.
            return k == null ? "" : (k.etat ?? "");
        }

        /// <summary>Wymiar etatu w dniu z umowy o pracę osoby w typie i znaczniku podstawowa/dodatkowa; brak - pusty.</summary>
        public static string DajEtatPracownikaTypUmowyGrupaUmow(int nrEwid, char typUmowy, char podstDodat, DateTime data)
        {
            // Like the U/A query for PodstDodat above, but the contract type comes from the
            // typUmowy parameter, which is @1 and is used in both the outer query and the
            // subquery. @2 is podstDodat and @3 is the date, and here the date bound is inclusive
            // (<=).
            KPKHP k = Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPKHP where NrEwid=@0 AND TypUmowy=@1 AND DataZmiany<=@3 AND TypZmiany in ('U','A')"
                + " AND NrUmowy in (select NrUmowy from KPKUPiC where NrEwid=@0 AND TypUmowy=@1 AND PodstDodat=@2) order by DataZmiany desc",
                Razem(Liczba(nrEwid), Znak(typUmowy), Znak(podstDodat), Data(data))));
            // Returns the Etat text of the latest U/A record found, or "" when there is none.
            return k == null ? "" : (k.etat ?? "");
        }

        /// <summary>Zapisy historii umowy (tabela o kolumnach KPKHP), wg daty zmiany.</summary>
        public static DataTable DajUmowyDlaNrEwidTypUmowyNrUmowy(int nrEwid, string typUmowy, string nrUmowy)
        {
            // typUmowy is a string here and is sent through Tekst, so a null type is compared as
            // "". Rows come back in ascending date order.
            return baza.PolDajDT_DA("select " + Kolumny + " from KPKHP where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 order by DataZmiany",
                Razem(Liczba(nrEwid), Tekst(typUmowy), Tekst(nrUmowy)));
        }

        /// <summary>Usuwa zapisy umowy z datą zmiany późniejszą niż data, z wyjątkiem zapisu zakończenia ('Z').</summary>
        public static void UsunZapisyUmowyPoDacieBezZ(int nrEwid, char typUmowy, string nrUmowy, DateTime data)
        {
            // Deletes records strictly after data, so a record dated exactly data stays. 'Z'
            // records stay as well. Under standard SQL, NULL <> 'Z' is not true, so rows with a
            // NULL TypZmiany are also kept.
            baza.PolBezW("delete from KPKHP where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataZmiany>@3 AND TypZmiany<>'Z'",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Data(data)));
        }

        /// <summary>Wczytuje zapisy 'U', 'A', 'P' umowy do tabeli "KPKHP" podanego DataSet (wg daty zmiany).</summary>
        public static DataSet ZapisyHistoriaUmowyUAP(int nrEwid, char typUmowy, string nrUmowy, DataSet ds)
        {
            // Clears any existing "KPKHP" table before loading, so after the fill the table holds
            // only this contract's records; the table itself and its columns stay in place.
            if (ds.Tables.Contains("KPKHP")) ds.Tables["KPKHP"].Clear();
            // Only 'U', 'A' and 'P' records are loaded, in ascending date order.
            baza.PolDajDS_DA("select " + Kolumny + " from KPKHP where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND TypZmiany in ('U','A','P') order by DataZmiany",
                "KPKHP", ds, Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy)));
            // Returns the same DataSet that was passed in.
            return ds;
        }

        /// <summary>Wczytuje wszystkie zapisy umowy do tabeli "KPKHP" podanego DataSet (wg daty zmiany).</summary>
        public static DataSet ZapisyHistoriaUmowy(int nrEwid, char typUmowy, string nrUmowy, DataSet ds)
        {
            // Same clearing as in ZapisyHistoriaUmowyUAP, so no rows from a previous contract
            // remain.
            if (ds.Tables.Contains("KPKHP")) ds.Tables["KPKHP"].Clear();
            // Loads records of every change type in ascending date order.
            baza.PolDajDS_DA("select " + Kolumny + " from KPKHP where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 order by DataZmiany",
                "KPKHP", ds, Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy)));
            // Returns the same DataSet that was passed in.
            return ds;
        }

        /// <summary>Usuwa wszystkie zapisy historii umowy.</summary>
        public static void UsunZapisyUmowy(int nrEwid, string typUmowy, string nrUmowy)
        {
            // Deletes every record of the contract regardless of type or date. typUmowy goes
            // through Tekst, so null is matched as "".
            baza.PolBezW("delete from KPKHP where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2", Razem(Liczba(nrEwid), Tekst(typUmowy), Tekst(nrUmowy)));
        }

        #endregion
    }
}
