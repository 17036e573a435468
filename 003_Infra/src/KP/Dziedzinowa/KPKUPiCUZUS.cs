// Klasa dziedzinowa tabeli KPKUPiCUZUS (okresy i tytuły ubezpieczenia ZUS umowy, w tym przerwy),
// w układzie pozostałych klas dziedzinowych KP. Brakowała w częściach; kolumny i ich kolejność z
// konstruktora wołanego z 17 wartościami (CtrlKPZUS_OKUB, FrmKPZUS_Przerwa_Dopisz, ImportMagic),
// metody z wywołań. Daty nie późniejsze niż XKPConst.DataMinimalna zapisują się jako NULL.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra.XKP;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>
    /// Okres ubezpieczenia ZUS umowy (tabela KPKUPiCUZUS); klucz: TypUmowy, NrEwid, NrUmowy,
    /// KodUbZUS, OkresOd. UbPodstDodat: 'P' ubezpieczenie podstawowe, 'D' dodatkowe;
    /// UbezpieczPrzerwa '1' - okres przerwy (kod KodZUSPrzerwy).
    /// </summary>
    [InitDb, InitUpr]
    public partial class KPKUPiCUZUS : IKlasaDziedzinowa
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Ustawia obiekt uprawnień na rzecz klasy.</summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKUPiCUZUS w kolejności zapytań.</summary>
        internal const string Kolumny = "TypUmowy, NrEwid, NrUmowy, KodUbZUS, OkresOd, OkresDo, StatusUb, KodNFZ, UbPodstDodat, UbezpieczPrzerwa, DataDokZglosz, DataDokWyrej, KodZUSPrzerwy, KodAbsUbDodat, OpisPrzyczynyUbDod, Oper, DataCzas";

        /// <summary>
        /// The seventeen fields follow the Kolumny order one for one, and null means the column has
        /// no value, which Dopisz and Modyfikuj send as DBNull. The first five fields (typUmowy
        /// through okresOd) form the key that DajObiekt, CzyIstnieje, Modyfikuj and Usun filter on.
        /// </summary>
        public char? typUmowy = null;
        public int? nrEwid = null;
        public string nrUmowy = null;
        public string kodUbZUS = null;
        public DateTime? okresOd = null;
        public DateTime? okresDo = null;
        public char? statusUb = null;
        public string kodNFZ = null;
        public char? ubPodstDodat = null;
        public char? ubezpieczPrzerwa = null;
        public DateTime? dataDokZglosz = null;
        public DateTime? dataDokWyrej = null;
        public string kodZUSPrzerwy = null;
        public string kodAbsUbDodat = null;
        public string opisPrzyczynyUbDod = null;
        /// <summary>
        /// oper and dataCzas are filled only when rows are read; Dopisz and Modyfikuj ignore both
        /// and store the login from upr and the server time instead.
        /// </summary>
        public string oper = null;
        public DateTime? dataCzas = null;

        public KPKUPiCUZUS() { }

        /// <summary>
        /// Arguments follow the Kolumny order, so a caller passing seventeen values by position
        /// must keep that order; for example, the tenth value lands in ubezpieczPrzerwa.
        /// </summary>
        public KPKUPiCUZUS(char? typUmowy, int? nrEwid, string nrUmowy, string kodUbZUS, DateTime? okresOd, DateTime? okresDo, char? statusUb, string kodNFZ, char? ubPodstDodat, char? ubezpieczPrzerwa, DateTime? dataDokZglosz, DateTime? dataDokWyrej, string kodZUSPrzerwy, string kodAbsUbDodat, string opisPrzyczynyUbDod, string oper, DateTime? dataCzas)
        {
            this.typUmowy = typUmowy;
            this.nrEwid = nrEwid;
            this.nrUmowy = nrUmowy;
            this.kodUbZUS = kodUbZUS;
            this.okresOd = okresOd;
            this.okresDo = okresDo;
            this.statusUb = statusUb;
            this.kodNFZ = kodNFZ;
            this.ubPodstDodat = ubPodstDodat;
            this.ubezpieczPrzerwa = ubezpieczPrzerwa;
            this.dataDokZglosz = dataDokZglosz;
            this.dataDokWyrej = dataDokWyrej;
            this.kodZUSPrzerwy = kodZUSPrzerwy;
            this.kodAbsUbDodat = kodAbsUbDodat;
            this.opisPrzyczynyUbDod = opisPrzyczynyUbDod;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>Pobiera wszystkie wiersze tabeli KPKUPiCUZUS do DataSet (tabela "KPKUPiCUZUS", klucz główny ustawiony).</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            // PolDajDS_DA fills the DataSet table named "KPKUPiCUZUS", and the next line looks it
            // up by the same name, so both names must change together.
            baza.PolDajDS_DA("select " + Kolumny + " from KPKUPiCUZUS", "KPKUPiCUZUS", ds);
            DataTable dt = ds.Tables["KPKUPiCUZUS"];
            // The five-column key matches the WHERE clauses of the single-row methods, so rows in
            // the DataSet can be found with Rows.Find using the same five values.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["TypUmowy"], dt.Columns["NrEwid"], dt.Columns["NrUmowy"], dt.Columns["KodUbZUS"], dt.Columns["OkresOd"] };
            return ds;
        }

        /// <summary>Pobiera wiersz o podanym kluczu; brak - null.</summary>
        public static KPKUPiCUZUS DajObiekt(char? typUmowy, int? nrEwid, string nrUmowy, string kodUbZUS, DateTime? okresOd)
        {
            // Each parameter is a triple of value, DbType and size. A null key part becomes
            // DBNull, a char goes as a one-character fixed string, and dates use size 8. Text size
            // is the string length but at least 1, so "" gives 1 and "ABC" gives 3.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiCUZUS where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2 AND KodUbZUS=@3 AND OkresOd=@4", typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1, nrEwid == null ? System.DBNull.Value : (object)nrEwid.Value, DbType.Int32, 4, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length), kodUbZUS == null ? System.DBNull.Value : (object)kodUbZUS, DbType.AnsiString, kodUbZUS == null ? 1 : Math.Max(1, kodUbZUS.Length), okresOd == null ? System.DBNull.Value : (object)okresOd.Value, DbType.DateTime, 8);
            // Only the first returned row is converted, because the full key is expected to select
            // at most one row; no row gives null rather than an empty object.
            return dt.Rows.Count > 0 ? DataRow2KPKUPiCUZUS(dt.Rows[0]) : null;
        }

        /// <summary>Czy istnieje wiersz o podanym kluczu.</summary>
        public static bool CzyIstnieje(char? typUmowy, int? nrEwid, string nrUmowy, string kodUbZUS, DateTime? okresOd)
        {
            // The parameter triples are the same as in DajObiekt, and the count is compared with
            // zero, so any number of matches gives true.
            return baza.PolDajInt("select count(*) from KPKUPiCUZUS where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2 AND KodUbZUS=@3 AND OkresOd=@4", typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1, nrEwid == null ? System.DBNull.Value : (object)nrEwid.Value, DbType.Int32, 4, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length), kodUbZUS == null ? System.DBNull.Value : (object)kodUbZUS, DbType.AnsiString, kodUbZUS == null ? 1 : Math.Max(1, kodUbZUS.Length), okresOd == null ? System.DBNull.Value : (object)okresOd.Value, DbType.DateTime, 8) > 0;
        }

        /// <summary>Dopisuje wiersz do tabeli KPKUPiCUZUS; Oper - login operatora, DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            // Sixteen placeholders feed the first sixteen columns, while DataCzas comes from the
            // server's GetDate(). Oper is the login from upr, or a single space with size 1 when
            // upr is null. OkresDo, DataDokZglosz and DataDokWyrej go as DBNull both when null and
            // when not later than XKPConst.DataMinimalna, so reading the row back gives null in
            // those fields.
            baza.PolBezW("insert into KPKUPiCUZUS(TypUmowy, NrEwid, NrUmowy, KodUbZUS, OkresOd, OkresDo, StatusUb, KodNFZ, UbPodstDodat, UbezpieczPrzerwa, DataDokZglosz, DataDokWyrej, KodZUSPrzerwy, KodAbsUbDodat, OpisPrzyczynyUbDod, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, GetDate())", typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1, nrEwid == null ? System.DBNull.Value : (object)nrEwid.Value, DbType.Int32, 4, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length), kodUbZUS == null ? System.DBNull.Value : (object)kodUbZUS, DbType.AnsiString, kodUbZUS == null ? 1 : Math.Max(1, kodUbZUS.Length), okresOd == null ? System.DBNull.Value : (object)okresOd.Value, DbType.DateTime, 8, (okresDo == null || okresDo.Value <= XKPConst.DataMinimalna) ? System.DBNull.Value : (object)okresDo.Value, DbType.DateTime, 8, statusUb == null ? System.DBNull.Value : (object)statusUb.Value, DbType.StringFixedLength, 1, kodNFZ == null ? System.DBNull.Value : (object)kodNFZ, DbType.AnsiString, kodNFZ == null ? 1 : Math.Max(1, kodNFZ.Length), ubPodstDodat == null ? System.DBNull.Value : (object)ubPodstDodat.Value, DbType.StringFixedLength, 1, ubezpieczPrzerwa == null ? System.DBNull.Value : (object)ubezpieczPrzerwa.Value, DbType.StringFixedLength, 1, (dataDokZglosz == null || dataDokZglosz.Value <= XKPConst.DataMinimalna) ? System.DBNull.Value : (object)dataDokZglosz.Value, DbType.DateTime, 8, (dataDokWyrej == null || dataDokWyrej.Value <= XKPConst.DataMinimalna) ? System.DBNull.Value : (object)dataDokWyrej.Value, DbType.DateTime, 8, kodZUSPrzerwy == null ? System.DBNull.Value : (object)kodZUSPrzerwy, DbType.AnsiString, kodZUSPrzerwy == null ? 1 : Math.Max(1, kodZUSPrzerwy.Length), kodAbsUbDodat == null ? System.DBNull.Value : (object)kodAbsUbDodat, DbType.AnsiString, kodAbsUbDodat == null ? 1 : Math.Max(1, kodAbsUbDodat.Length), opisPrzyczynyUbDod == null ? System.DBNull.Value : (object)opisPrzyczynyUbDod, DbType.AnsiString, opisPrzyczynyUbDod == null ? 1 : Math.Max(1, opisPrzyczynyUbDod.Length), upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : Math.Max(1, upr.Login.Length));
            // The result is true whenever the statement returns; the method has no false path.
            return true;
        }

        /// <summary>Zapisuje zmiany wiersza o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            // Only the non-key columns are set (@0-@10), and the key comes last as @11-@15, so
            // OkresOd and the other key parts cannot be changed through this method. The
            // DataMinimalna rule for the three dates and the Oper rule are the same as in Dopisz.
            baza.PolBezW("update KPKUPiCUZUS set OkresDo=@0, StatusUb=@1, KodNFZ=@2, UbPodstDodat=@3, UbezpieczPrzerwa=@4, DataDokZglosz=@5, DataDokWyrej=@6, KodZUSPrzerwy=@7, KodAbsUbDodat=@8, OpisPrzyczynyUbDod=@9, Oper=@10, DataCzas=GetDate() where TypUmowy=@11 AND NrEwid=@12 AND NrUmowy=@13 AND KodUbZUS=@14 AND OkresOd=@15", (okresDo == null || okresDo.Value <= XKPConst.DataMinimalna) ? System.DBNull.Value : (object)okresDo.Value, DbType.DateTime, 8, statusUb == null ? System.DBNull.Value : (object)statusUb.Value, DbType.StringFixedLength, 1, kodNFZ == null ? System.DBNull.Value : (object)kodNFZ, DbType.AnsiString, kodNFZ == null ? 1 : Math.Max(1, kodNFZ.Length), ubPodstDodat == null ? System.DBNull.Value : (object)ubPodstDodat.Value, DbType.StringFixedLength, 1, ubezpieczPrzerwa == null ? System.DBNull.Value : (object)ubezpieczPrzerwa.Value, DbType.StringFixedLength, 1, (dataDokZglosz == null || dataDokZglosz.Value <= XKPConst.DataMinimalna) ? System.DBNull.Value : (object)dataDokZglosz.Value, DbType.DateTime, 8, (dataDokWyrej == null || dataDokWyrej.Value <= XKPConst.DataMinimalna) ? System.DBNull.Value : (object)dataDokWyrej.Value, DbType.DateTime, 8, kodZUSPrzerwy == null ? System.DBNull.Value : (object)kodZUSPrzerwy, DbType.AnsiString, kodZUSPrzerwy == null ? 1 : Math.Max(1, kodZUSPrzerwy.Length), kodAbsUbDodat == null ? System.DBNull.Value : (object)kodAbsUbDodat, DbType.AnsiString, kodAbsUbDodat == null ? 1 : Math.Max(1, kodAbsUbDodat.Length), opisPrzyczynyUbDod == null ? System.DBNull.Value : (object)opisPrzyczynyUbDod, DbType.AnsiString, opisPrzyczynyUbDod == null ? 1 : Math.Max(1, opisPrzyczynyUbDod.Length), upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : Math.Max(1, upr.Login.Length), typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1, nrEwid == null ? System.DBNull.Value : (object)nrEwid.Value, DbType.Int32, 4, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length), kodUbZUS == null ? System.DBNull.Value : (object)kodUbZUS, DbType.AnsiString, kodUbZUS == null ? 1 : Math.Max(1, kodUbZUS.Length), okresOd == null ? System.DBNull.Value : (object)okresOd.Value, DbType.DateTime, 8);
            return true;
        }

        /// <summary>Usuwa wiersz o kluczu obiektu (najpierw zapisuje operatora usuwającego, w jednej transakcji).</summary>
        public bool Usun()
        {
            // The connection is opened before the transaction so that the update and the delete
            // below run on it together.
            baza.OtworzPolaczenie();
            // The commit or rollback and the closing of the connection below happen only when
            // OtworzTransakcje returns true; otherwise this method closes neither.
            bool czyTransakcja = baza.OtworzTransakcje();
            try
            {
                // Modyfikuj runs first so that the row's Oper and DataCzas record the deleting
                // operator and time just before removal. It also writes back every other non-key
                // field the object currently holds.
                this.Modyfikuj();
                // The delete uses the same five-part key. Because both statements share the
                // transaction, a failure here also rolls back the Modyfikuj update when
                // czyTransakcja is true.
                baza.PolBezW("delete from KPKUPiCUZUS where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2 AND KodUbZUS=@3 AND OkresOd=@4", typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1, nrEwid == null ? System.DBNull.Value : (object)nrEwid.Value, DbType.Int32, 4, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length), kodUbZUS == null ? System.DBNull.Value : (object)kodUbZUS, DbType.AnsiString, kodUbZUS == null ? 1 : Math.Max(1, kodUbZUS.Length), okresOd == null ? System.DBNull.Value : (object)okresOd.Value, DbType.DateTime, 8);
                if (czyTransakcja)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch
            {
                // On any error the transaction is closed with false and the connection closed, and
                // then the original exception is rethrown so the caller still sees it.
                if (czyTransakcja)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw;
            }
            return true;
        }

        /// <summary>Przekształca wiersz (kolumny jak w tabeli KPKUPiCUZUS) w obiekt; brak kolumny lub wartość nie do odczytania zostawia pole puste.</summary>
        public static KPKUPiCUZUS DataRow2KPKUPiCUZUS(DataRow dr)
        {
            // A null row gives null instead of an exception.
            if (dr == null) return null;
            KPKUPiCUZUS x = new KPKUPiCUZUS();
            // Columns are checked by name, so a row from a query with fewer columns still
            // converts, and the missing fields stay null.
            DataColumnCollection k = dr.Table.Columns;
            // Each field sits in its own try block, so one unreadable value leaves only that field
            // null. For example, an empty TypUmowy string makes [0] throw; the exception is
            // swallowed, typUmowy stays null, and the remaining fields are still read.
            try { if (k.Contains("TypUmowy") && !dr.IsNull("TypUmowy")) x.typUmowy = (char?)dr["TypUmowy"].ToString()[0]; } catch { }
            // Convert.ToInt32 accepts numeric columns and numeric text; text that is not a number
            // throws, and nrEwid stays null.
            try { if (k.Contains("NrEwid") && !dr.IsNull("NrEwid")) x.nrEwid = (int?)Convert.ToInt32(dr["NrEwid"]); } catch { }
            try { if (k.Contains("NrUmowy") && !dr.IsNull("NrUmowy")) x.nrUmowy = dr["NrUmowy"].ToString(); } catch { }
            try { if (k.Contains("KodUbZUS") && !dr.IsNull("KodUbZUS")) x.kodUbZUS = dr["KodUbZUS"].ToString(); } catch { }
            // Dates keep whatever time part the column holds, because no truncation to the day
            // happens here.
            try { if (k.Contains("OkresOd") && !dr.IsNull("OkresOd")) x.okresOd = (DateTime?)Convert.ToDateTime(dr["OkresOd"]); } catch { }
            try { if (k.Contains("OkresDo") && !dr.IsNull("OkresDo")) x.okresDo = (DateTime?)Convert.ToDateTime(dr["OkresDo"]); } catch { }
            try { if (k.Contains("StatusUb") && !dr.IsNull("StatusUb")) x.statusUb = (char?)dr["StatusUb"].ToString()[0]; } catch { }
            try { if (k.Contains("KodNFZ") && !dr.IsNull("KodNFZ")) x.kodNFZ = dr["KodNFZ"].ToString(); } catch { }
            try { if (k.Contains("UbPodstDodat") && !dr.IsNull("UbPodstDodat")) x.ubPodstDodat = (char?)dr["UbPodstDodat"].ToString()[0]; } catch { }
            try { if (k.Contains("UbezpieczPrzerwa") && !dr.IsNull("UbezpieczPrzerwa")) x.ubezpieczPrzerwa = (char?)dr["UbezpieczPrzerwa"].ToString()[0]; } catch { }
            try { if (k.Contains("DataDokZglosz") && !dr.IsNull("DataDokZglosz")) x.dataDokZglosz = (DateTime?)Convert.ToDateTime(dr["DataDokZglosz"]); } catch { }
            try { if (k.Contains("DataDokWyrej") && !dr.IsNull("DataDokWyrej")) x.dataDokWyrej = (DateTime?)Convert.ToDateTime(dr["DataDokWyrej"]); } catch { }
            try { if (k.Contains("KodZUSPrzerwy") && !dr.IsNull("KodZUSPrzerwy")) x.kodZUSPrzerwy = dr["KodZUSPrzerwy"].ToString(); } catch { }
            try { if (k.Contains("KodAbsUbDodat") && !dr.IsNull("KodAbsUbDodat")) x.kodAbsUbDodat = dr["KodAbsUbDodat"].ToString(); } catch { }
            try { if (k.Contains("OpisPrzyczynyUbDod") && !dr.IsNull("OpisPrzyczynyUbDod")) x.opisPrzyczynyUbDod = dr["OpisPrzyczynyUbDod"].ToString(); } catch { }
            try { if (k.Contains("Oper") && !dr.IsNull("Oper")) x.oper = dr["Oper"].ToString(); } catch { }
            try { if (k.Contains("DataCzas") && !dr.IsNull("DataCzas")) x.dataCzas = (DateTime?)Convert.ToDateTime(dr["DataCzas"]); } catch { }
            return x;
        }

        /// <summary>Przekształca wiersze tabeli w tablicę obiektów.</summary>
        internal static KPKUPiCUZUS[] DataTable2KPKUPiCUZUS(DataTable dt)
        {
            // There is one slot per row, in row order, so the query's ORDER BY is kept; an empty
            // table gives an empty array, not null.
            KPKUPiCUZUS[] wynik = new KPKUPiCUZUS[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++) wynik[i] = DataRow2KPKUPiCUZUS(dt.Rows[i]);
            return wynik;
        }

        #region IKlasaDziedzinowa
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return null; }
        public bool I_SprawdzPoprawnosc(string klucz) { return false; }
        public string I_PobierzOpis(string klucz) { return ""; }
        public string I_DajKlucz() { return ""; }
        #endregion


        /// <summary>
        /// Packs its arguments into an array so parameter triples can be written inline as P(value,
        /// type, size).
        /// </summary>
        private static object[] P(params object[] p) { return p; }
        /// <summary>
        /// Builds an AnsiString triple in which null becomes an empty string rather than DBNull;
        /// for example, Tekst(null) gives ("", AnsiString, 1) and Tekst("AB") gives ("AB",
        /// AnsiString, 2). Queries using it therefore compare a null argument with '' instead of
        /// NULL.
        /// </summary>
        private static object[] Tekst(string s) { return P(s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length)); }

        private static object[] Umowa(char? typUmowy, int? nrEwid, string nrUmowy)
        {
            return P(typUmowy == null ? DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1,
                nrEwid == null ? DBNull.Value : (object)nrEwid.Value, DbType.Int32, 4,
                nrUmowy ?? "", DbType.AnsiString, Math.Max(1, (nrUmowy ?? "").Length));
        }

        /// <summary>
        /// Converts only the first row, relying on the query's ORDER BY to put the wanted row
        /// first; an empty table gives null.
        /// </summary>
        private static KPKUPiCUZUS Pierwszy(DataTable dt)
        {
            return dt.Rows.Count > 0 ? DataRow2KPKUPiCUZUS(dt.Rows[0]) : null;
        }

        /// <summary>Czy umowa ma okres ubezpieczenia o kodzie obowiązujący w dniu.</summary>
        public static bool CzyIstniejeObowiazujacaWDacie(char typUmowy, int nrEwid, string nrUmowy, string kodUbZUS, DateTime data)
        {
            // A period counts when it started on or before the day and either has no OkresDo or
            // ends on or after that day. data.Date drops the time part, so a period ending that
            // same day still matches. For example, a period from day 1 with no end, queried for
            // day 15, gives true.
            return baza.PolDajInt("select count(*) from KPKUPiCUZUS where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2 AND KodUbZUS=@3"
                + " AND OkresOd<=@4 AND (OkresDo is null OR OkresDo>=@4)",
                Razem(Umowa(typUmowy, nrEwid, nrUmowy), Tekst(kodUbZUS), P(data.Date, DbType.DateTime, 8))) > 0;
        }

        /// <summary>Czy umowa ma okres ubezpieczenia podstawowego ('P') albo dodatkowego ('D').</summary>
        public static bool CzyIstniejeUbPodstDodatDlaUmowy(char typUmowy, int nrEwid, string nrUmowy, string ubPodstDodat)
        {
            // UbPodstDodat is compared as text with the given value, so "P" selects basic and "D"
            // additional insurance periods; a null argument is compared with ''.
            return baza.PolDajInt("select count(*) from KPKUPiCUZUS where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2 AND UbPodstDodat=@3",
                Razem(Umowa(typUmowy, nrEwid, nrUmowy), Tekst(ubPodstDodat))) > 0;
        }

        /// <summary>Czy kod tytułu ubezpieczenia występuje w okresach ubezpieczenia umów.</summary>
        public static bool CzyWystepujeKodUb(string kodUbZUS)
        {
            // Searches every row, whatever the person or contract.
            return baza.PolDajInt("select count(*) from KPKUPiCUZUS where KodUbZUS=@0", Tekst(kodUbZUS)) > 0;
        }

        /// <summary>
        /// Najmłodszy (najpóźniej rozpoczęty) okres ubezpieczenia umowy podstawowego/dodatkowego,
        /// rozpoczęty nie później niż data (null - bez ograniczenia), o kodzie (pusty - dowolny).
        /// Brak - null.
        /// </summary>
        public static KPKUPiCUZUS DajObiektNajmłodszyDlaUmoway(char? typUmowy, int? nrEwid, string nrUmowy, string ubPodstDodat, DateTime? data, string kodUbZUS)
        {
            // The @4 and @5 triples are always built, but the SQL refers to them only when data
            // has a value or kodUbZUS is not empty. When no date is given, DateTime.Today fills @4
            // and goes unused. Sorting by OkresOd descending makes Pierwszy return the
            // latest-starting period. For example, with periods starting on days 1 and 20, data on
            // day 15 gives the day 1 period and null data gives the day 20 period. Here data keeps
            // its time part.
            return Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiCUZUS where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2 AND UbPodstDodat=@3"
                + (data.HasValue ? " AND OkresOd<=@4" : "") + (string.IsNullOrEmpty(kodUbZUS) ? "" : " AND KodUbZUS=@5") + " order by OkresOd desc",
                Razem(Umowa(typUmowy, nrEwid, nrUmowy), Tekst(ubPodstDodat), P(data.HasValue ? data.Value : DateTime.Today, DbType.DateTime, 8), Tekst(kodUbZUS))));
        }

        /// <summary>
        /// Najstarszy okres ubezpieczenia umowy podstawowego/dodatkowego obowiązujący w dniu albo
        /// później (najwcześniej rozpoczęty). Brak - null.
        /// </summary>
        public static KPKUPiCUZUS DajObiektNajstarszyDlaUmoway(char? typUmowy, int? nrEwid, string nrUmowy, string ubPodstDodat, DateTime data)
        {
            // Periods that ended before the day are skipped and the rest are sorted by start
            // ascending. The result can therefore be a period that starts after data when no
            // earlier one is still running; for example, one period closed before data and another
            // starting later yield the later one.
            return Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiCUZUS where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2 AND UbPodstDodat=@3"
                + " AND (OkresDo is null OR OkresDo>=@4) order by OkresOd",
                Razem(Umowa(typUmowy, nrEwid, nrUmowy), Tekst(ubPodstDodat), P(data.Date, DbType.DateTime, 8))));
        }

        /// <summary>
        /// Okresy ubezpieczenia umowy (wiersze tabeli KPKUPiCUZUS, wg daty rozpoczęcia); bezPrzerw -
        /// bez okresów przerwy (UbezpieczPrzerwa '1').
        /// </summary>
        public static DataTable DajWierszeNrEwid(char typUmowy, int nrEwid, string nrUmowy, bool bezPrzerw)
        {
            // With bezPrzerw, rows whose UbezpieczPrzerwa is NULL are kept explicitly, because
            // NULL<>'1' is not true in SQL and would otherwise drop them.
            return baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiCUZUS where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2"
                + (bezPrzerw ? " AND (UbezpieczPrzerwa is null OR UbezpieczPrzerwa<>'1')" : "") + " order by OkresOd",
                Umowa(typUmowy, nrEwid, nrUmowy));
        }

        /// <summary>Okresy ubezpieczenia osoby o kodzie tytułu ubezpieczenia, wg daty rozpoczęcia.</summary>
        public static KPKUPiCUZUS[] DajUmowyNrEwidTytUbZUS(int nrEwid, string kodUbZUS)
        {
            // Only NrEwid and the code are filtered, so periods from all of the person's contracts
            // come back together, ordered by start date.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiCUZUS where NrEwid=@0 AND KodUbZUS=@1 order by OkresOd",
                Razem(P(nrEwid, DbType.Int32, 4), Tekst(kodUbZUS)));
            return DataTable2KPKUPiCUZUS(dt);
        }
    }
}
