// Klasa dziedzinowa tabeli KPKUPiC (umowy o pracę i cywilnoprawne osób), w układzie pozostałych
// klas dziedzinowych KP (pola = kolumny, DajObiekt/Dopisz/Modyfikuj/Usun/DataRow2...). Brakowała
// w częściach; kolumny wynikają z zapytań kodu (UCDane) i odczytów wywołujących, metody z wywołań.
// Daty niepuste w pamięci: data nie późniejsza niż XKPConst.DataMinimalna zapisuje się jako NULL,
// NULL odczytuje się jako XKPConst.DataZerowa (brak daty).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.Typy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>
    /// Umowa osoby (tabela KPKUPiC); klucz: TypUmowy ('1' umowa o pracę, inne - cywilnoprawne),
    /// NrEwid, NrUmowy. PodstDodat: 'P' umowa podstawowa, 'D' dodatkowa.
    /// </summary>
    [InitDb, InitUpr]
    public partial class KPKUPiC : IKlasaDziedzinowa
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Ustawia obiekt uprawnień na rzecz klasy.</summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKUPiC w kolejności zapytań.</summary>
        internal const string Kolumny = "TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, DataUmowyDo, DataZakoncz, KodZakoncz, LLMMDD, PierwszaPraca, KierunPrzyj, StatusZatrudn, PrzedmUC, NrUmSwiadPr, SkOkWyp, SkOkWypPodst, DzienWypl, IloscRatUC, IlMcyPowt, KodPrzych, Oper, DataCzas";

        /// <summary>
        /// First part of the three-part key (with nrEwid and nrUmowy); '1' marks an employment
        /// contract in every query here, and '\0' is written to the database as NULL.
        /// </summary>
        public char typUmowy;
        public int nrEwid;
        /// <summary>
        /// Contract number, the third key part; Modyfikuj() and Usun() locate the row by this
        /// value, so change it only through Modyfikuj(char, int, string), which moves the stored
        /// key first.
        /// </summary>
        public string nrUmowy = null;
        /// <summary>
        /// 'P' or 'D'; queries that prefer the basic contract sort on this column descending,
        /// because 'P' sorts after 'D'.
        /// </summary>
        public char podstDodat;
        public string kodUmowy = null;
        /// <summary>
        /// Dates at or below XKPConst.DataMinimalna, including the default DateTime left for a NULL
        /// column, are saved as NULL by Dopisz and Modyfikuj, so an unset date round-trips as NULL.
        /// </summary>
        public DateTime dataUmowyOd;
        public DateTime dataUmowyDo;
        /// <summary>
        /// The actual termination date; when it is set, DataKoncaUmowy, SprawdzDateWOkresieUmowy
        /// and the SQL overlap test all use it ahead of dataUmowyDo.
        /// </summary>
        public DateTime dataZakoncz;
        public string kodZakoncz = null;
        public string lLMMDD = null;
        public bool pierwszaPraca;
        public string kierunPrzyj = null;
        public string statusZatrudn = null;
        public string przedmUC = null;
        public string nrUmSwiadPr = null;
        public bool skOkWyp;
        public string skOkWypPodst = null;
        public int dzienWypl;
        public int iloscRatUC;
        public int ilMcyPowt;
        public string kodPrzych = null;
        /// <summary>
        /// Not taken from this field on save: Dopisz and Modyfikuj always write the current
        /// operator's login (a single space without Uprawnienia) instead.
        /// </summary>
        public string oper = null;
        /// <summary>
        /// Filled by the server's GetDate() on every insert or update; the in-memory value is not
        /// refreshed after a save and only reflects what was last read.
        /// </summary>
        public DateTime dataCzas;

        /// <summary>
        /// Leaves every field at its default; DataRow2KPKUPiC starts from this and fills only the
        /// columns present and non-null.
        /// </summary>
        public KPKUPiC() { }

        /// <summary>
        /// Takes every column in the order of Kolumny and assigns it unchanged; no date or null
        /// conversion happens here, only on save.
        /// </summary>
        public KPKUPiC(char typUmowy, int nrEwid, string nrUmowy, char podstDodat, string kodUmowy, DateTime dataUmowyOd, DateTime dataUmowyDo, DateTime dataZakoncz, string kodZakoncz, string lLMMDD, bool pierwszaPraca, string kierunPrzyj, string statusZatrudn, string przedmUC, string nrUmSwiadPr, bool skOkWyp, string skOkWypPodst, int dzienWypl, int iloscRatUC, int ilMcyPowt, string kodPrzych, string oper, DateTime dataCzas)
        {
            this.typUmowy = typUmowy;
            this.nrEwid = nrEwid;
            this.nrUmowy = nrUmowy;
            this.podstDodat = podstDodat;
            this.kodUmowy = kodUmowy;
            this.dataUmowyOd = dataUmowyOd;
            this.dataUmowyDo = dataUmowyDo;
            this.dataZakoncz = dataZakoncz;
            this.kodZakoncz = kodZakoncz;
            this.lLMMDD = lLMMDD;
            this.pierwszaPraca = pierwszaPraca;
            this.kierunPrzyj = kierunPrzyj;
            this.statusZatrudn = statusZatrudn;
            this.przedmUC = przedmUC;
            this.nrUmSwiadPr = nrUmSwiadPr;
            this.skOkWyp = skOkWyp;
            this.skOkWypPodst = skOkWypPodst;
            this.dzienWypl = dzienWypl;
            this.iloscRatUC = iloscRatUC;
            this.ilMcyPowt = ilMcyPowt;
            this.kodPrzych = kodPrzych;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>Pobiera wszystkie wiersze tabeli KPKUPiC do DataSet (tabela "KPKUPiC", klucz główny ustawiony).</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            // PolDajDS_DA is expected to create or fill the "KPKUPiC" table of ds, because the
            // next line reads it by that name without checking.
            baza.PolDajDS_DA("select " + Kolumny + " from KPKUPiC", "KPKUPiC", ds);
            DataTable dt = ds.Tables["KPKUPiC"];
            // Sets the three-part key on the in-memory table so callers can look rows up with
            // Rows.Find(new object[] { type, nrEwid, number }); a duplicate key already in the
            // table would make this assignment throw.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["TypUmowy"], dt.Columns["NrEwid"], dt.Columns["NrUmowy"] };
            return ds;
        }

        /// <summary>Pobiera wiersz o podanym kluczu; brak - null.</summary>
        public static KPKUPiC DajObiekt(char typUmowy, int nrEwid, string nrUmowy)
        {
            // Each parameter is passed as a value, DbType, size triple; '\0' and null become
            // DBNull, and a string's size is its length but at least 1.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiC where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2", typUmowy == '\0' ? System.DBNull.Value : (object)typUmowy, DbType.StringFixedLength, 1, (object)nrEwid, DbType.Int32, 4, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length));
            // The key is unique, so only the first row is mapped; an empty result gives null
            // rather than an empty object.
            return dt.Rows.Count > 0 ? DataRow2KPKUPiC(dt.Rows[0]) : null;
        }

        /// <summary>Czy istnieje wiersz o podanym kluczu.</summary>
        public static bool CzyIstnieje(char typUmowy, int nrEwid, string nrUmowy)
        {
            // Same parameter encoding as DajObiekt; a count above zero means the key is taken,
            // which callers can check before Dopisz to avoid a duplicate key.
            return baza.PolDajInt("select count(*) from KPKUPiC where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2", typUmowy == '\0' ? System.DBNull.Value : (object)typUmowy, DbType.StringFixedLength, 1, (object)nrEwid, DbType.Int32, 4, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length)) > 0;
        }

        /// <summary>Dopisuje wiersz do tabeli KPKUPiC; Oper - login operatora, DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            // Every column goes through the same null rules as Modyfikuj, and DataCzas is the
            // server time instead of a parameter; the method returns true whenever the statement
            // does not throw, and database errors propagate to the caller.
            baza.PolBezW("insert into KPKUPiC(TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, DataUmowyDo, DataZakoncz, KodZakoncz, LLMMDD, PierwszaPraca, KierunPrzyj, StatusZatrudn, PrzedmUC, NrUmSwiadPr, SkOkWyp, SkOkWypPodst, DzienWypl, IloscRatUC, IlMcyPowt, KodPrzych, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, GetDate())", typUmowy == '\0' ? System.DBNull.Value : (object)typUmowy, DbType.StringFixedLength, 1, (object)nrEwid, DbType.Int32, 4, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length), podstDodat == '\0' ? System.DBNull.Value : (object)podstDodat, DbType.StringFixedLength, 1, kodUmowy == null ? System.DBNull.Value : (object)kodUmowy, DbType.AnsiString, kodUmowy == null ? 1 : Math.Max(1, kodUmowy.Length), dataUmowyOd <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dataUmowyOd, DbType.DateTime, 8, dataUmowyDo <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dataUmowyDo, DbType.DateTime, 8, dataZakoncz <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dataZakoncz, DbType.DateTime, 8, kodZakoncz == null ? System.DBNull.Value : (object)kodZakoncz, DbType.AnsiString, kodZakoncz == null ? 1 : Math.Max(1, kodZakoncz.Length), lLMMDD == null ? System.DBNull.Value : (object)lLMMDD, DbType.AnsiString, lLMMDD == null ? 1 : Math.Max(1, lLMMDD.Length), (object)pierwszaPraca, DbType.Boolean, 1, kierunPrzyj == null ? System.DBNull.Value : (object)kierunPrzyj, DbType.AnsiString, kierunPrzyj == null ? 1 : Math.Max(1, kierunPrzyj.Length), statusZatrudn == null ? System.DBNull.Value : (object)statusZatrudn, DbType.AnsiString, statusZatrudn == null ? 1 : Math.Max(1, statusZatrudn.Length), przedmUC == null ? System.DBNull.Value : (object)przedmUC, DbType.AnsiString, przedmUC == null ? 1 : Math.Max(1, przedmUC.Length), nrUmSwiadPr == null ? System.DBNull.Value : (object)nrUmSwiadPr, DbType.AnsiString, nrUmSwiadPr == null ? 1 : Math.Max(1, nrUmSwiadPr.Length), (object)skOkWyp, DbType.Boolean, 1, skOkWypPodst == null ? System.DBNull.Value : (object)skOkWypPodst, DbType.AnsiString, skOkWypPodst == null ? 1 : Math.Max(1, skOkWypPodst.Length), (object)dzienWypl, DbType.Int32, 4, (object)iloscRatUC, DbType.Int32, 4, (object)ilMcyPowt, DbType.Int32, 4, kodPrzych == null ? System.DBNull.Value : (object)kodPrzych, DbType.AnsiString, kodPrzych == null ? 1 : Math.Max(1, kodPrzych.Length), upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : Math.Max(1, upr.Login.Length));
            return true;
        }

        /// <summary>Zapisuje zmiany wiersza o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            // The key columns sit in the where clause (@19 to @21) and are never changed here; the
            // update matches no row if the key was altered in memory, which is why the
            // three-argument overload moves the key first.
            baza.PolBezW("update KPKUPiC set PodstDodat=@0, KodUmowy=@1, DataUmowyOd=@2, DataUmowyDo=@3, DataZakoncz=@4, KodZakoncz=@5, LLMMDD=@6, PierwszaPraca=@7, KierunPrzyj=@8, StatusZatrudn=@9, PrzedmUC=@10, NrUmSwiadPr=@11, SkOkWyp=@12, SkOkWypPodst=@13, DzienWypl=@14, IloscRatUC=@15, IlMcyPowt=@16, KodPrzych=@17, Oper=@18, DataCzas=GetDate() where TypUmowy=@19 AND NrEwid=@20 AND NrUmowy=@21", podstDodat == '\0' ? System.DBNull.Value : (object)podstDodat, DbType.StringFixedLength, 1, kodUmowy == null ? System.DBNull.Value : (object)kodUmowy, DbType.AnsiString, kodUmowy == null ? 1 : Math.Max(1, kodUmowy.Length), dataUmowyOd <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dataUmowyOd, DbType.DateTime, 8, dataUmowyDo <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dataUmowyDo, DbType.DateTime, 8, dataZakoncz <= XKPConst.DataMinimalna ? System.DBNull.Value : (object)dataZakoncz, DbType.DateTime, 8, kodZakoncz == null ? System.DBNull.Value : (object)kodZakoncz, DbType.AnsiString, kodZakoncz == null ? 1 : Math.Max(1, kodZakoncz.Length), lLMMDD == null ? System.DBNull.Value : (object)lLMMDD, DbType.AnsiString, lLMMDD == null ? 1 : Math.Max(1, lLMMDD.Length), (object)pierwszaPraca, DbType.Boolean, 1, kierunPrzyj == null ? System.DBNull.Value : (object)kierunPrzyj, DbType.AnsiString, kierunPrzyj == null ? 1 : Math.Max(1, kierunPrzyj.Length), statusZatrudn == null ? System.DBNull.Value : (object)statusZatrudn, DbType.AnsiString, statusZatrudn == null ? 1 : Math.Max(1, statusZatrudn.Length), przedmUC == null ? System.DBNull.Value : (object)przedmUC, DbType.AnsiString, przedmUC == null ? 1 : Math.Max(1, przedmUC.Length), nrUmSwiadPr == null ? System.DBNull.Value : (object)nrUmSwiadPr, DbType.AnsiString, nrUmSwiadPr == null ? 1 : Math.Max(1, nrUmSwiadPr.Length), (object)skOkWyp, DbType.Boolean, 1, skOkWypPodst == null ? System.DBNull.Value : (object)skOkWypPodst, DbType.AnsiString, skOkWypPodst == null ? 1 : Math.Max(1, skOkWypPodst.Length), (object)dzienWypl, DbType.Int32, 4, (object)iloscRatUC, DbType.Int32, 4, (object)ilMcyPowt, DbType.Int32, 4, kodPrzych == null ? System.DBNull.Value : (object)kodPrzych, DbType.AnsiString, kodPrzych == null ? 1 : Math.Max(1, kodPrzych.Length), upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : Math.Max(1, upr.Login.Length), typUmowy == '\0' ? System.DBNull.Value : (object)typUmowy, DbType.StringFixedLength, 1, (object)nrEwid, DbType.Int32, 4, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length));
            return true;
        }

        /// <summary>Usuwa wiersz o kluczu obiektu (najpierw zapisuje operatora usuwającego, w jednej transakcji).</summary>
        public bool Usun()
        {
            // The connection is opened before the transaction so the update and delete below run
            // on one connection.
            baza.OtworzPolaczenie();
            // A false result means this call did not start a transaction; then this method
            // commits, rolls back and closes nothing and leaves that to whoever opened it.
            bool czyTransakcja = baza.OtworzTransakcje();
            try
            {
                // Saving first stamps Oper and DataCzas with the deleting operator and time, so
                // anything that observes the row's last change sees who removed it; inside the
                // transaction both steps succeed or fail together.
                this.Modyfikuj();
                baza.PolBezW("delete from KPKUPiC where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2", typUmowy == '\0' ? System.DBNull.Value : (object)typUmowy, DbType.StringFixedLength, 1, (object)nrEwid, DbType.Int32, 4, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length));
                if (czyTransakcja)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch
            {
                // Rolls back only a transaction this call opened; the exception is rethrown either
                // way, so the caller sees the failure and true is never returned.
                if (czyTransakcja)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw;
            }
            return true;
        }

        /// <summary>Przekształca wiersz (kolumny jak w tabeli KPKUPiC) w obiekt; brak kolumny lub wartość nie do odczytania zostawia pole puste.</summary>
        public static KPKUPiC DataRow2KPKUPiC(DataRow dr)
        {
            // A null row yields null, so DataTable2KPKUPiC and Pierwszy pass that through
            // unchanged.
            if (dr == null) return null;
            KPKUPiC x = new KPKUPiC();
            DataColumnCollection k = dr.Table.Columns;
            // Each column is read in its own try block so a missing, null or unconvertible value
            // leaves just that field at its default while the rest still load; for a
            // single-character column only the first character is kept.
            try { if (k.Contains("TypUmowy") && !dr.IsNull("TypUmowy")) x.typUmowy = dr["TypUmowy"].ToString()[0]; } catch { }
            try { if (k.Contains("NrEwid") && !dr.IsNull("NrEwid")) x.nrEwid = Convert.ToInt32(dr["NrEwid"]); } catch { }
            // NrUmowy comes back as stored; fixed-width padding is not trimmed here, while
            // NowyNumerUmowy trims before parsing.
            try { if (k.Contains("NrUmowy") && !dr.IsNull("NrUmowy")) x.nrUmowy = dr["NrUmowy"].ToString(); } catch { }
            try { if (k.Contains("PodstDodat") && !dr.IsNull("PodstDodat")) x.podstDodat = dr["PodstDodat"].ToString()[0]; } catch { }
            try { if (k.Contains("KodUmowy") && !dr.IsNull("KodUmowy")) x.kodUmowy = dr["KodUmowy"].ToString(); } catch { }
            // A NULL date is skipped and leaves DateTime's default, which the save methods treat
            // as no date because it is below XKPConst.DataMinimalna.
            try { if (k.Contains("DataUmowyOd") && !dr.IsNull("DataUmowyOd")) x.dataUmowyOd = Convert.ToDateTime(dr["DataUmowyOd"]); } catch { }
            try { if (k.Contains("DataUmowyDo") && !dr.IsNull("DataUmowyDo")) x.dataUmowyDo = Convert.ToDateTime(dr["DataUmowyDo"]); } catch { }
            try { if (k.Contains("DataZakoncz") && !dr.IsNull("DataZakoncz")) x.dataZakoncz = Convert.ToDateTime(dr["DataZakoncz"]); } catch { }
            try { if (k.Contains("KodZakoncz") && !dr.IsNull("KodZakoncz")) x.kodZakoncz = dr["KodZakoncz"].ToString(); } catch { }
            try { if (k.Contains("LLMMDD") && !dr.IsNull("LLMMDD")) x.lLMMDD = dr["LLMMDD"].ToString(); } catch { }
            try { if (k.Contains("PierwszaPraca") && !dr.IsNull("PierwszaPraca")) x.pierwszaPraca = Convert.ToBoolean(dr["PierwszaPraca"]); } catch { }
            try { if (k.Contains("KierunPrzyj") && !dr.IsNull("KierunPrzyj")) x.kierunPrzyj = dr["KierunPrzyj"].ToString(); } catch { }
            try { if (k.Contains("StatusZatrudn") && !dr.IsNull("StatusZatrudn")) x.statusZatrudn = dr["StatusZatrudn"].ToString(); } catch { }
            try { if (k.Contains("PrzedmUC") && !dr.IsNull("PrzedmUC")) x.przedmUC = dr["PrzedmUC"].ToString(); } catch { }
            try { if (k.Contains("NrUmSwiadPr") && !dr.IsNull("NrUmSwiadPr")) x.nrUmSwiadPr = dr["NrUmSwiadPr"].ToString(); } catch { }
            try { if (k.Contains("SkOkWyp") && !dr.IsNull("SkOkWyp")) x.skOkWyp = Convert.ToBoolean(dr["SkOkWyp"]); } catch { }
            try { if (k.Contains("SkOkWypPodst") && !dr.IsNull("SkOkWypPodst")) x.skOkWypPodst = dr["SkOkWypPodst"].ToString(); } catch { }
            try { if (k.Contains("DzienWypl") && !dr.IsNull("DzienWypl")) x.dzienWypl = Convert.ToInt32(dr["DzienWypl"]); } catch { }
            try { if (k.Contains("IloscRatUC") && !dr.IsNull("IloscRatUC")) x.iloscRatUC = Convert.ToInt32(dr["IloscRatUC"]); } catch { }
            try { if (k.Contains("IlMcyPowt") && !dr.IsNull("IlMcyPowt")) x.ilMcyPowt = Convert.ToInt32(dr["IlMcyPowt"]); } catch { }
            try { if (k.Contains("KodPrzych") && !dr.IsNull("KodPrzych")) x.kodPrzych = dr["KodPrzych"].ToString(); } catch { }
            try { if (k.Contains("Oper") && !dr.IsNull("Oper")) x.oper = dr["Oper"].ToString(); } catch { }
            try { if (k.Contains("DataCzas") && !dr.IsNull("DataCzas")) x.dataCzas = Convert.ToDateTime(dr["DataCzas"]); } catch { }
            return x;
        }

        /// <summary>Przekształca wiersze tabeli w tablicę obiektów.</summary>
        internal static KPKUPiC[] DataTable2KPKUPiC(DataTable dt)
        {
            KPKUPiC[] wynik = new KPKUPiC[dt.Rows.Count];
            // Rows map one to one, so the array length always equals the row count, even where a
            // row maps with default fields.
            for (int i = 0; i < dt.Rows.Count; i++) wynik[i] = DataRow2KPKUPiC(dt.Rows[i]);
            return wynik;
        }

        #region IKlasaDziedzinowa
        /// <summary>
        /// The interface members return fixed values: lookups through IKlasaDziedzinowa find
        /// nothing, validate nothing and describe nothing.
        /// </summary>
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return null; }
        public bool I_SprawdzPoprawnosc(string klucz) { return false; }
        public string I_PobierzOpis(string klucz) { return ""; }
        public string I_DajKlucz() { return ""; }
        #endregion

        /// <summary>Nowa umowa o podanym kluczu: wartości początkowe nowej umowy (status zatrudnienia - pracownik; pozostałe pola puste).</summary>
        public KPKUPiC(char typUmowy, int nrEwid, string nrUmowy)
        {
            // Only the key and the employment status are set; dates stay at the default and are
            // saved as NULL until filled.
            this.typUmowy = typUmowy;
            this.nrEwid = nrEwid;
            this.nrUmowy = nrUmowy;
            this.statusZatrudn = StatusZatrudnienia.StatusZatrudnieniaPracownik.Symbol;
        }

        /// <summary>Kopia umowy.</summary>
        public KPKUPiC(KPKUPiC wzor)
        {
            // Copies every public instance field by reflection, so fields added later are copied
            // automatically; private or static members, including the shared database and
            // permissions, are not touched.
            foreach (System.Reflection.FieldInfo p in typeof(KPKUPiC).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
                p.SetValue(this, p.GetValue(wzor));
        }

        /// <summary>Identyfikator umowy.</summary>
        public UmowaIdentyfikator DajIdentyfikator()
        {
            // The argument order here is nrEwid, type, number, which differs from DajObiekt's
            // type, nrEwid, number.
            return new UmowaIdentyfikator(nrEwid, typUmowy, nrUmowy);
        }

        /// <summary>Identyfikator umowy.</summary>
        public UmowaIdentyfikator Identyfikator
        {
            get { return DajIdentyfikator(); }
        }

        /// <summary>
        /// Faktyczny koniec umowy: data zakończenia, a bez niej data "do" umowy; umowa otwarta -
        /// XKPConst.DataMaksymalna.
        /// </summary>
        public DateTime DataKoncaUmowy
        {
            get
            {
                // Priority: termination date, then planned end date, then open; for example a
                // contract until 2024-06-30 terminated on 2024-03-15 ends on 2024-03-15.
                if (dataZakoncz > XKPConst.DataMinimalna) return dataZakoncz;
                if (dataUmowyDo > XKPConst.DataMinimalna) return dataUmowyDo;
                return XKPConst.DataMaksymalna;
            }
        }

        /// <summary>Okres trwania umowy (od rozpoczęcia do faktycznego końca; otwarta - bez końca).</summary>
        public PrzedzialCzasu UmowaOdDo
        {
            get
            {
                DateTime koniec = DataKoncaUmowy;
                // An open contract is given as a null upper bound instead of
                // XKPConst.DataMaksymalna, so the interval is unbounded on that side.
                return new PrzedzialCzasu(dataUmowyOd, koniec == XKPConst.DataMaksymalna ? (DateTime?)null : koniec);
            }
        }

        /// <summary>Umowy są równe, gdy mają ten sam klucz.</summary>
        public override bool Equals(object obj)
        {
            KPKUPiC inna = obj as KPKUPiC;
            // Equality uses only the key, so two objects for the same contract with different
            // field values count as equal in collections.
            return inna != null && inna.typUmowy == typUmowy && inna.nrEwid == nrEwid && inna.nrUmowy == nrUmowy;
        }

        public override int GetHashCode()
        {
            // XOR of the three key hashes is consistent with Equals, since equal keys give equal
            // parts; a null number hashes like an empty one.
            return typUmowy.GetHashCode() ^ nrEwid.GetHashCode() ^ (nrUmowy ?? "").GetHashCode();
        }

        #region Zapytania

        /// <summary>Warunek SQL: umowa (alias bez prefiksu) obowiązuje choć jeden dzień okresu @od..@do.</summary>
        private static string WarunekOkresu(string od, string @do)
        {
            // Overlap test: the contract starts no later than the period end and its actual end
            // (termination, else planned end, else far future) is no earlier than the period
            // start. Example: a contract from 2020-01-01 with no end dates and period
            // 2023-05-01..2023-05-31 gives 2020-01-01<=2023-05-31 and 9999-12-31>=2023-05-01, so
            // it matches.
            return "DataUmowyOd<=" + @do + " AND coalesce(DataZakoncz, DataUmowyDo, '9999-12-31')>=" + od;
        }

        /// <summary>
        /// Groups its arguments into an array; the helpers below each build one value, DbType, size
        /// triple in the positional layout used by the database calls above.
        /// </summary>
        private static object[] P(params object[] p) { return p; }
        /// <summary>
        /// A null string is sent as an empty string, not NULL, with size at least 1; a filter on a
        /// null number therefore compares against ''.
        /// </summary>
        private static object[] Tekst(string s) { return P(s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length)); }
        private static object[] Znak(char c) { return P(c, DbType.StringFixedLength, 1); }
        private static object[] Liczba(int i) { return P(i, DbType.Int32, 4); }
        private static object[] Data(DateTime d) { return P(d, DbType.DateTime, 8); }

        /// <summary>
        /// Takes only the first row, so the sort order of the calling query decides which contract
        /// wins; no rows gives null.
        /// </summary>
        private static KPKUPiC Pierwszy(DataTable dt)
        {
            return dt.Rows.Count > 0 ? DataRow2KPKUPiC(dt.Rows[0]) : null;
        }

        /// <summary>Umowa o danym typie i znaczniku podstawowa/dodatkowa obowiązująca w dniu (najpóźniej rozpoczęta).</summary>
        public static KPKUPiC DajObiekt(char typUmowy, int nrEwid, char podstDodat, DateTime dzien)
        {
            // Passing the same date as both bounds turns the overlap test into "in force on that
            // day"; sorting by start descending picks the most recently started one when several
            // overlap.
            return Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiC where TypUmowy=@0 AND NrEwid=@1 AND PodstDodat=@2 AND "
                + WarunekOkresu("@3", "@3") + " order by DataUmowyOd desc",
                Razem(Znak(typUmowy), Liczba(nrEwid), Znak(podstDodat), Data(dzien.Date))));
        }

        /// <summary>
        /// Umowa osoby obowiązująca w dniu: umowaOPrace - umowa o pracę (najpierw podstawowa), inaczej
        /// umowa cywilnoprawna. Brak - null.
        /// </summary>
        public static KPKUPiC DajObiektDlaDatyNrEwid(bool umowaOPrace, int nrEwid, DateTime dzien)
        {
            // Sorting PodstDodat descending puts 'P' before 'D', so a basic contract in force on
            // the day wins over an additional one, and within each group the latest start wins.
            return Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiC where NrEwid=@0 AND "
                + (umowaOPrace ? "TypUmowy='1'" : "TypUmowy<>'1'") + " AND " + WarunekOkresu("@1", "@1")
                + " order by PodstDodat desc, DataUmowyOd desc",
                Razem(Liczba(nrEwid), Data(dzien.Date))));
        }

        /// <summary>Umowa osoby w typie i znaczniku podstawowa/dodatkowa obowiązująca w dniu.</summary>
        public static KPKUPiC DajUmoweWDniu(int nrEwid, char typUmowy, char podstDodat, DateTime dzien)
        {
            // Only reorders the arguments for DajObiekt(char, int, char, DateTime); the selection
            // rules are the same.
            return DajObiekt(typUmowy, nrEwid, podstDodat, dzien);
        }

        /// <summary>Wcześniejsza umowa osoby danego typu i rodzaju (kodu), rozpoczęta przed datą (najpóźniej rozpoczęta).</summary>
        public static KPKUPiC DajWczesniejszaUmowe(int nrEwid, char typUmowy, string kodUmowy, DateTime data)
        {
            // The start comparison is strict, so a contract starting exactly on data is excluded;
            // among earlier ones the latest start wins.
            return Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiC where NrEwid=@0 AND TypUmowy=@1 AND KodUmowy=@2 AND DataUmowyOd<@3 order by DataUmowyOd desc",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(kodUmowy), Data(data.Date))));
        }

        /// <summary>Znacznik podstawowa/dodatkowa umowy; brak umowy - '\0'.</summary>
        public static char DajPodstDodat(int nrEwid, char typUmowy, string nrUmowy)
        {
            // A missing contract gives '\0', which cannot be told apart from a stored contract
            // whose PodstDodat was NULL.
            KPKUPiC u = DajObiekt(typUmowy, nrEwid, nrUmowy);
            return u == null ? '\0' : u.podstDodat;
        }

        /// <summary>Czy osoba ma jakąkolwiek umowę.</summary>
        public static bool CzyIstniejeOsoba(int nrEwid)
        {
            return baza.PolDajInt("select count(*) from KPKUPiC where NrEwid=@0", Liczba(nrEwid)) > 0;
        }

        /// <summary>Czy osoba ma jakąkolwiek umowę.</summary>
        public static bool CzyJestUmowa(int nrEwid)
        {
            return CzyIstniejeOsoba(nrEwid);
        }

        /// <summary>Czy osoba ma umowę o pracę.</summary>
        public static bool CzyJestUmowaOPrace(int nrEwid)
        {
            return baza.PolDajInt("select count(*) from KPKUPiC where NrEwid=@0 AND TypUmowy='1'", Liczba(nrEwid)) > 0;
        }

        /// <summary>Czy osoba ma umowę inną niż umowa o pracę.</summary>
        public static bool CzyJestUmowaInna(int nrEwid)
        {
            return baza.PolDajInt("select count(*) from KPKUPiC where NrEwid=@0 AND TypUmowy<>'1'", Liczba(nrEwid)) > 0;
        }

        /// <summary>
        /// Czy osoba ma w typie i znaczniku podstawowa/dodatkowa umowę niezakończoną (bez daty
        /// zakończenia), obowiązującą w okresie od-do (do pusta lub nie późniejsza niż DataMinimalna - bez końca).
        /// </summary>
        public static bool CzyJestUmowaNiezakonczona(char typUmowy, int nrEwid, char podstDodat, DateTime dataOd, DateTime dataDo)
        {
            // A dataDo at or below XKPConst.DataMinimalna means no upper bound, so the period runs
            // to DataMaksymalna; only contracts with no termination date count.
            DateTime koniec = dataDo <= XKPConst.DataMinimalna ? XKPConst.DataMaksymalna : dataDo.Date;
            return baza.PolDajInt("select count(*) from KPKUPiC where TypUmowy=@0 AND NrEwid=@1 AND PodstDodat=@2 AND DataZakoncz is null AND "
                + WarunekOkresu("@3", "@4"),
                Razem(Znak(typUmowy), Liczba(nrEwid), Znak(podstDodat), Data(dataOd.Date), Data(koniec))) > 0;
        }

        /// <summary>Czy okres od-do pokrywa się z inną umową osoby w typie i znaczniku podstawowa/dodatkowa.</summary>
        public static bool PokrywanieUmowWOkresie(char typUmowy, int nrEwid, char podstDodat, DateTime dataOd, DateTime dataDo)
        {
            return PokrywanieUmowWOkresie(typUmowy, nrEwid, podstDodat, dataOd, dataDo, null);
        }

        /// <summary>Jak wyżej, z pominięciem umowy o podanym numerze (edytowanej).</summary>
        public static bool PokrywanieUmowWOkresie(char typUmowy, int nrEwid, char podstDodat, DateTime dataOd, DateTime dataDo, string nrUmowyPomin)
        {
            // Same open-end rule as CzyJestUmowaNiezakonczona; the number to skip is always passed
            // as @5, but it is referenced only when the exclusion clause is appended, so a null
            // number excludes nothing.
            DateTime koniec = dataDo <= XKPConst.DataMinimalna ? XKPConst.DataMaksymalna : dataDo.Date;
            return baza.PolDajInt("select count(*) from KPKUPiC where TypUmowy=@0 AND NrEwid=@1 AND PodstDodat=@2 AND "
                + WarunekOkresu("@3", "@4") + (nrUmowyPomin == null ? "" : " AND NrUmowy<>@5"),
                Razem(Znak(typUmowy), Liczba(nrEwid), Znak(podstDodat), Data(dataOd.Date), Data(koniec), Tekst(nrUmowyPomin))) > 0;
        }

        /// <summary>Data rozpoczęcia ostatniej umowy osoby w typie i znaczniku; brak - XKPConst.DataZerowa.</summary>
        public static DateTime DataRozpoczOstatniejUmowy(char typUmowy, int nrEwid, char podstDodat)
        {
            // An aggregate returns one row even with no matching contracts, with NULL in it; that
            // NULL is what maps to XKPConst.DataZerowa below.
            DataTable dt = baza.PolDajDT_DA("select max(DataUmowyOd) from KPKUPiC where TypUmowy=@0 AND NrEwid=@1 AND PodstDodat=@2",
                Razem(Znak(typUmowy), Liczba(nrEwid), Znak(podstDodat)));
            return dt.Rows.Count == 0 || dt.Rows[0].IsNull(0) ? XKPConst.DataZerowa : Convert.ToDateTime(dt.Rows[0][0]);
        }

        /// <summary>Data zakończenia ostatniej (najpóźniej rozpoczętej) umowy osoby; brak umowy lub daty - XKPConst.DataZerowa.</summary>
        public static DateTime DataZakonczOstatniejUmowy(char typUmowy, int nrEwid, char podstDodat)
        {
            KPKUPiC u = Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiC where TypUmowy=@0 AND NrEwid=@1 AND PodstDodat=@2 order by DataUmowyOd desc",
                Razem(Znak(typUmowy), Liczba(nrEwid), Znak(podstDodat))));
            // When the newest contract has no termination date, this returns the field as
            // DataRow2KPKUPiC left it, the DateTime default.
            return u == null ? XKPConst.DataZerowa : u.dataZakoncz;
        }

        /// <summary>Najwcześniejsza data rozpoczęcia umowy w bazie; brak umów - dziś.</summary>
        public static DateTime DajPierwszaDate()
        {
            DataTable dt = baza.PolDajDT_DA("select min(DataUmowyOd) from KPKUPiC");
            // With an empty table min() gives NULL, and today's date is used instead of a zero
            // date so callers get a usable lower bound.
            return dt.Rows.Count == 0 || dt.Rows[0].IsNull(0) ? DateTime.Today : Convert.ToDateTime(dt.Rows[0][0]);
        }

        /// <summary>Data rozpoczęcia pierwszej umowy o pracę osoby; brak - XKPConst.DataZerowa.</summary>
        public static DateTime DajPierwszaDateUmowyOPracePracownika(int nrEwid)
        {
            DataTable dt = baza.PolDajDT_DA("select min(DataUmowyOd) from KPKUPiC where NrEwid=@0 AND TypUmowy='1'", Liczba(nrEwid));
            return dt.Rows.Count == 0 || dt.Rows[0].IsNull(0) ? XKPConst.DataZerowa : Convert.ToDateTime(dt.Rows[0][0]);
        }

        /// <summary>Najwcześniejsza data zakończenia umowy przypadająca przed datą; brak - XKPConst.DataZerowa.</summary>
        public static DateTime DajNajdawniejszaDateZakonczeniaUmowyPrzedData(DateTime data)
        {
            // Only stored termination dates strictly before data count; contracts without one are
            // skipped by the NULL comparison and min() ignores NULLs.
            DataTable dt = baza.PolDajDT_DA("select min(DataZakoncz) from KPKUPiC where DataZakoncz<@0", Data(data.Date));
            return dt.Rows.Count == 0 || dt.Rows[0].IsNull(0) ? XKPConst.DataZerowa : Convert.ToDateTime(dt.Rows[0][0]);
        }

        /// <summary>
        /// Poprzednia umowa: najpóźniej rozpoczęta umowa osoby w tym samym typie i znaczniku
        /// podstawowa/dodatkowa, rozpoczęta przed podaną. Brak - null.
        /// </summary>
        public static UmowaIdentyfikator DajPoprzedniaUmowe(UmowaIdentyfikator umowaId)
        {
            // The whole source row is loaded so its type, group and start date can drive the
            // second query; a missing contract gives null.
            KPKUPiC u = DajObiekt(umowaId.TypUmowyKod, umowaId.NrEwid, umowaId.NrUmowy);
            if (u == null) return null;
            KPKUPiC p = Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiC where TypUmowy=@0 AND NrEwid=@1 AND PodstDodat=@2 AND DataUmowyOd<@3 order by DataUmowyOd desc",
                Razem(Znak(u.typUmowy), Liczba(u.nrEwid), Znak(u.podstDodat), Data(u.dataUmowyOd))));
            return p == null ? null : p.DajIdentyfikator();
        }

        /// <summary>
        /// Pierwsza umowa ciągu umów bez przerwy: cofa się po umowach osoby (ten sam typ i znacznik),
        /// dopóki poprzednia kończy się dzień przed rozpoczęciem następnej (lub później). Gdy brak
        /// poprzedniej - podana umowa.
        /// </summary>
        public static UmowaIdentyfikator DajPierwszaUmoweWCiaglosci(UmowaIdentyfikator umowaId)
        {
            KPKUPiC u = DajObiekt(umowaId.TypUmowyKod, umowaId.NrEwid, umowaId.NrUmowy);
            if (u == null) return umowaId;
            // Loads all earlier contracts in the same type and group, newest first, so the loop
            // can walk backwards one contract at a time.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiC where TypUmowy=@0 AND NrEwid=@1 AND PodstDodat=@2 AND DataUmowyOd<@3 order by DataUmowyOd desc",
                Razem(Znak(u.typUmowy), Liczba(u.nrEwid), Znak(u.podstDodat), Data(u.dataUmowyOd)));
            KPKUPiC biezaca = u;
            foreach (DataRow r in dt.Rows)
            {
                KPKUPiC p = DataRow2KPKUPiC(r);
                // Stops at the first gap: a previous contract that ends 2021-02-28 before one
                // starting 2021-03-01 continues the chain (2021-03-01 is not earlier), while one
                // ending 2021-02-26 breaks it (2021-02-27 < 2021-03-01). An open previous contract
                // uses DataMaksymalna and never breaks the chain.
                if (p.DataKoncaUmowy.Date.AddDays(1) < biezaca.dataUmowyOd.Date) break;
                biezaca = p;
            }
            // A missing starting contract returns the given identifier unchanged, and with no
            // earlier contracts the loop does not run, so the given contract is returned.
            return biezaca.DajIdentyfikator();
        }

        /// <summary>Umowy osoby w typie i znaczniku podstawowa/dodatkowa obowiązujące w okresie od-do (wiersze tabeli KPKUPiC).</summary>
        public static DataTable DajWazneUmowyPracownikaWOkresie(int nrEwid, DateTime dataOd, DateTime dataDo, char podstDodat, char typUmowy)
        {
            // Both bounds are truncated to the date; rows come back oldest first with all Kolumny,
            // ready for DataRow2KPKUPiC or DataTable2KPKUPiC.
            return baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiC where NrEwid=@0 AND PodstDodat=@1 AND TypUmowy=@2 AND " + WarunekOkresu("@3", "@4") + " order by DataUmowyOd",
                Razem(Liczba(nrEwid), Znak(podstDodat), Znak(typUmowy), Data(dataOd.Date), Data(dataDo.Date)));
        }

        /// <summary>Umowy cywilnoprawne (typ różny od '1') osoby obowiązujące w okresie od-do.</summary>
        public static DataTable DajWazneUmowyPracownikaWOkresieTypUmowyInnyNiz1(int nrEwid, DateTime dataOd, DateTime dataDo, char podstDodat)
        {
            return baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiC where NrEwid=@0 AND PodstDodat=@1 AND TypUmowy<>'1' AND " + WarunekOkresu("@2", "@3") + " order by DataUmowyOd",
                Razem(Liczba(nrEwid), Znak(podstDodat), Data(dataOd.Date), Data(dataDo.Date)));
        }

        /// <summary>Umowy o pracę wszystkich osób (o znaczniku podstawowa/dodatkowa) obowiązujące w okresie od-do.</summary>
        public static DataTable DajWazneUmowyWOkresie(DateTime dataOd, DateTime dataDo, char podstDodat)
        {
            // Ordered by person, then start, so a caller grouping by nrEwid sees each person's
            // contracts together.
            return baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiC where TypUmowy='1' AND PodstDodat=@0 AND " + WarunekOkresu("@1", "@2") + " order by NrEwid, DataUmowyOd",
                Razem(Znak(podstDodat), Data(dataOd.Date), Data(dataDo.Date)));
        }

        /// <summary>Umowy osoby w typie i znaczniku podstawowa/dodatkowa obowiązujące w dniu.</summary>
        public static DataTable DajWykazUmowOPraceWOkresie(char podstDodat, int nrEwid, char typUmowy, DateTime dzien)
        {
            // A one-day period, so this lists contracts in force on dzien.
            return DajWazneUmowyPracownikaWOkresie(nrEwid, dzien, dzien, podstDodat, typUmowy);
        }

        /// <summary>Umowy o pracę ciągu, do którego należy umowa: od pierwszej umowy w ciągłości do niej włącznie.</summary>
        public static DataTable DajWykazUmowOPrace(KPKUPiC umowa)
        {
            // Finds the start of the gap-free chain first; the query below then takes every
            // contract in the same type and group whose start lies between that first contract and
            // this one, inclusive.
            UmowaIdentyfikator pierwsza = DajPierwszaUmoweWCiaglosci(umowa.DajIdentyfikator());
            // If the first contract cannot be reloaded, the given contract is used as the lower
            // bound, so the result holds at least contracts starting on its own start date.
            KPKUPiC p = DajObiekt(pierwsza.TypUmowyKod, pierwsza.NrEwid, pierwsza.NrUmowy) ?? umowa;
            return baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiC where TypUmowy=@0 AND NrEwid=@1 AND PodstDodat=@2 AND DataUmowyOd>=@3 AND DataUmowyOd<=@4 order by DataUmowyOd",
                Razem(Znak(umowa.typUmowy), Liczba(umowa.nrEwid), Znak(umowa.podstDodat), Data(p.dataUmowyOd), Data(umowa.dataUmowyOd)));
        }

        /// <summary>Wiersz jednej umowy (tabela o kolumnach KPKUPiC).</summary>
        public static DataTable DajUmowe(char typUmowy, int nrEwid, string nrUmowy)
        {
            // Returns a table rather than an object; a missing key gives an empty table, not null.
            return baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiC where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2",
                Razem(Znak(typUmowy), Liczba(nrEwid), Tekst(nrUmowy)));
        }

        /// <summary>Wczytuje umowy osoby do tabeli "KPKUPiC" podanego DataSet (najnowsze najpierw).</summary>
        public static DataSet DajUmowy(int nrEwid, DataSet ds)
        {
            // Clearing first keeps rows from an earlier call, possibly for another person, from
            // staying in the same table when it is filled again.
            if (ds.Tables.Contains("KPKUPiC")) ds.Tables["KPKUPiC"].Clear();
            baza.PolDajDS_DA("select " + Kolumny + " from KPKUPiC where NrEwid=@0 order by DataUmowyOd desc", "KPKUPiC", ds, Liczba(nrEwid));
            return ds;
        }

        /// <summary>Wczytuje umowy osoby danego typu do tabeli "KPKUPiC" podanego DataSet.</summary>
        public static DataSet DajUmowy(int nrEwid, char typUmowy, DataSet ds)
        {
            if (ds.Tables.Contains("KPKUPiC")) ds.Tables["KPKUPiC"].Clear();
            baza.PolDajDS_DA("select " + Kolumny + " from KPKUPiC where NrEwid=@0 AND TypUmowy=@1 order by DataUmowyOd desc", "KPKUPiC", ds,
                Razem(Liczba(nrEwid), Znak(typUmowy)));
            return ds;
        }

        /// <summary>
        /// Nowy numer umowy osoby w typie: największy dotychczasowy numer liczbowy + 1, w tej samej
        /// szerokości (uzupełniony zerami), gdy dotychczasowe numery ją mają.
        /// </summary>
        public static string NowyNumerUmowy(char typUmowy, int nrEwid, string loginOperatora)
        {
            // Reads every number the person has in this type; the new number is derived from the
            // numeric ones.
            DataTable dt = baza.PolDajDT_DA("select NrUmowy from KPKUPiC where TypUmowy=@0 AND NrEwid=@1", Razem(Znak(typUmowy), Liczba(nrEwid)));
            long max = 0; int szerokosc = 1;
            foreach (DataRow r in dt.Rows)
            {
                long n;
                string s = r[0].ToString().Trim();
                // Non-numeric numbers are skipped; a value equal to the current maximum also
                // updates the width, so the last one read decides the padding.
                if (long.TryParse(s, out n) && n >= max) { max = n; szerokosc = s.Length; }
            }
            // The zero-only format pads to the width of the largest number: from "007" and "012"
            // the result is "013"; with no numeric number it is "1", and "999" grows to "1000"
            // because padding never truncates.
            return (max + 1).ToString(new string('0', szerokosc));
        }

        /// <summary>
        /// Liczba dni w okresie od-do, w których osoba miała umowę (typu, gdy podany; dni wielu
        /// umów liczone raz): numer ewidencyjny - liczba dni.
        /// </summary>
        public static Dictionary<int, int> DajLiczbeDniPracyWOkresie(DateTime dataOd, DateTime dataDo, char typUmowy)
        {
            // The char is wrapped as nullable so the shared counter applies the type filter; the
            // overload below passes null for all types.
            return LiczDniPracy(dataOd, dataDo, (char?)typUmowy);
        }

        /// <summary>Jak wyżej, dla umów wszystkich typów.</summary>
        public static Dictionary<int, int> DajLiczbeDniPracyWOkresie(DateTime dataOd, DateTime dataDo)
        {
            return LiczDniPracy(dataOd, dataDo, null);
        }

        private static Dictionary<int, int> LiczDniPracy(DateTime dataOd, DateTime dataDo, char? typUmowy)
        {
            // When no type is given, '1' is still passed as @2 but unused, because the type clause
            // is not appended.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiC where " + WarunekOkresu("@0", "@1")
                + (typUmowy.HasValue ? " AND TypUmowy=@2" : "") + " order by NrEwid, DataUmowyOd",
                Razem(Data(dataOd.Date), Data(dataDo.Date), Znak(typUmowy ?? '1')));
            Dictionary<int, HashSet<DateTime>> dni = new Dictionary<int, HashSet<DateTime>>();
            foreach (DataRow r in dt.Rows)
            {
                KPKUPiC u = DataRow2KPKUPiC(r);
                // Each contract is clipped to the period: the later of its start and dataOd, and
                // the earlier of its actual end and dataDo; an open contract ends at dataDo.
                DateTime od = u.dataUmowyOd.Date > dataOd.Date ? u.dataUmowyOd.Date : dataOd.Date;
                DateTime @do = u.DataKoncaUmowy.Date < dataDo.Date ? u.DataKoncaUmowy.Date : dataDo.Date;
                HashSet<DateTime> zbior;
                if (!dni.TryGetValue(u.nrEwid, out zbior)) dni[u.nrEwid] = zbior = new HashSet<DateTime>();
                // Days go into a set per person, so overlapping contracts count once. Example:
                // period 1-10 Jan, contracts 1-5 and 4-8 Jan give {1..8}, i.e. 8 days, not 10.
                for (DateTime d = od; d <= @do; d = d.AddDays(1)) zbior.Add(d);
            }
            Dictionary<int, int> wynik = new Dictionary<int, int>();
            // Only people with at least one contract in the period appear; anyone else is simply
            // absent rather than mapped to zero.
            foreach (KeyValuePair<int, HashSet<DateTime>> p in dni) wynik[p.Key] = p.Value.Count;
            return wynik;
        }

        #endregion
    }
}
