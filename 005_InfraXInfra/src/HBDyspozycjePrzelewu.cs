/*
 * Moves records of the HBDyspozycjePrzelewu table between the database, ADO.NET DataSets and
 * objects of the class below, with each record keyed by OkresO, System and NrPrzelewu. The static
 * readers fill a DataSet supplied by the caller, or build one object through
 * DataRow2HBDyspozycjePrzelewu. The instance methods Dopisz, Modyfikuj and Usun write the object's
 * public fields back as parameterised SQL. All database work goes through the static baza, and the
 * writes also read upr.Login, so SetBaza (and SetUprawnienia for writes) must run before anything
 * else. Helper methods compute next sequence numbers as MAX + 1, search loaded DataTables, and
 * copy the account fields into a fresh object.
 */
#region Using

using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Narzedzia;
using Infra.Formy;
using Infra.Standardy;
using System.Windows.Forms;
using System.Collections.Generic;

#endregion

namespace Infra.XInfra {
    /// <summary>
    /// One object holds one record as public nullable fields, where a null field stands for a
    /// database NULL in both directions; the three key fields decide which row DajObiekt,
    /// CzyIstnieje, Modyfikuj and Usun act on.
    /// </summary>
    [InitDb]
    [InitUpr]
    public class HBDyspozycjePrzelewu : IKlasaDziedzinowa {

        /// <summary>
        /// Shared by every instance and every static method, and set only through SetBaza; each
        /// query in the class calls it directly, so it must be assigned first.
        /// </summary>
        private static DostepBd baza;
        /// <summary>
        /// Only its Login is used, by Dopisz, Modyfikuj and Usun, to fill the Oper column; set only
        /// through SetUprawnienia.
        /// </summary>
        private static Uprawnienia upr;
        /// <summary>
        /// Because the field is static, this switches the connection for all instances and all
        /// later static calls at once.
        /// </summary>
        public static void SetBaza(DostepBd baza1) {
            baza = baza1;
        }
        /// <summary>
        /// Login is read at write time, so replacing this changes the operator recorded by every
        /// later write, whichever object performs it.
        /// </summary>
        public static void SetUprawnienia(Uprawnienia upr1) {
            upr = upr1;
        }

        #region Pola

        /// <summary>
        /// The fields follow the column order of the SELECT lists and the constructor; okresO is
        /// sent as DbType.Int16 with size 2 everywhere except DajWszystkoPrzegladDyspozycji, which
        /// sends it as Int32.
        /// </summary>
        public int? okresO = null;
        public string system = null;
        public string kontoNasze = null;
        public string bankNasz = null;
        /// <summary>
        /// Third part of the record key; DajNrKolejnyPrzelewu gives the next number for one OkresO
        /// and System pair.
        /// </summary>
        public int? nrPrzelewu = null;
        public DateTime? dataWyst = null;
        public string sySlow = null;
        public string syKth = null;
        public string kontoKth = null;
        public string kthBank = null;
        /// <summary>
        /// kwota and kwotaReal are written wrapped in DecimalParameter with 16 and 2, kwotaNetto
        /// and kwotaVAT with 12 and 2.
        /// </summary>
        public decimal? kwota = null;
        public decimal? kwotaReal = null;
        public string tytulem = null;
        public DateTime? terminZaplaty = null;
        /// <summary>
        /// DajNieprzekazane reads rows whose Status is not 1, and DajWszystkoPrzegladDyspozycji
        /// reads those where it is 1.
        /// </summary>
        public bool? status = null;
        public string kodProgWys = null;
        /// <summary>
        /// DajNrKolejnyWysylki numbers this per OkresO only, across all systems.
        /// </summary>
        public int? nrWysylki = null;
        public bool? wskFK = null;
        public bool? kontoBledne = null;
        public bool? skopiowany = null;
        public string klasyfikBudzet = null;
        public bool? wskSP = null;
        public string nrDokumentu = null;
        public decimal? kwotaNetto = null;
        public decimal? kwotaVAT = null;
        public string operDysp = null;
        public DateTime? dataCzasDysp = null;
        public string operWysylki = null;
        public DateTime? dataCzasWysylki = null;
        /// <summary>
        /// These two are filled when a row is read, but Dopisz and Modyfikuj do not send them: Oper
        /// gets upr.Login and DataCzas gets the server's GetDate().
        /// </summary>
        public string oper = null;
        public DateTime? dataCzas = null;

        #endregion

        #region Konstruktory

        /// <summary>
        /// Assigns all 31 fields by position; neighbouring parameters often share a type (for
        /// example several strings in a row), so swapped arguments still compile.
        /// </summary>
        public HBDyspozycjePrzelewu(
            int? okresO, string system, string kontoNasze, string bankNasz, int? nrPrzelewu, DateTime? dataWyst, string sySlow, string syKth, string kontoKth, string kthBank, decimal? kwota, 
            decimal? kwotaReal, string tytulem, DateTime? terminZaplaty, bool? status, string kodProgWys, int? nrWysylki, bool? wskFK, bool? kontoBledne, bool? skopiowany, string klasyfikBudzet, 
            bool? wskSP, string nrDokumentu, decimal? kwotaNetto, decimal? kwotaVAT, string operDysp, DateTime? dataCzasDysp, string operWysylki, DateTime? dataCzasWysylki, string oper, DateTime? dataCzas
                                    ){
            this.okresO = okresO;
            this.system = system;
            this.kontoNasze = kontoNasze;
            this.bankNasz = bankNasz;
            this.nrPrzelewu = nrPrzelewu;
            this.dataWyst = dataWyst;
            this.sySlow = sySlow;
            this.syKth = syKth;
            this.kontoKth = kontoKth;
            this.kthBank = kthBank;
            this.kwota = kwota;
            this.kwotaReal = kwotaReal;
            this.tytulem = tytulem;
            this.terminZaplaty = terminZaplaty;
            this.status = status;
            this.kodProgWys = kodProgWys;
            this.nrWysylki = nrWysylki;
            this.wskFK = wskFK;
            this.kontoBledne = kontoBledne;
            this.skopiowany = skopiowany;
            this.klasyfikBudzet = klasyfikBudzet;
            this.wskSP = wskSP;
            this.nrDokumentu = nrDokumentu;
            this.kwotaNetto = kwotaNetto;
            this.kwotaVAT = kwotaVAT;
            this.operDysp = operDysp;
            this.dataCzasDysp = dataCzasDysp;
            this.operWysylki = operWysylki;
            this.dataCzasWysylki = dataCzasWysylki;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>
        /// Leaves every field null; DataRow2HBDyspozycjePrzelewu and Klonuj start from this and
        /// fill fields afterwards.
        /// </summary>
        public HBDyspozycjePrzelewu() {
        }

        #endregion

        #region Metody - statyczne

        /// <summary>
        /// Loads every record into a table named HBDyspozycjePrzelewu inside the caller's ds
        /// through PolDajDS_DA, and returns that same ds.
        /// </summary>
        public static DataSet DajWszystko(DataSet ds) {
            baza.PolDajDS_DA(@"select okresO, system, kontoNasze, bankNasz, nrPrzelewu, dataWyst, sySlow, syKth, kontoKth, kthBank, kwota, kwotaReal, tytulem, terminZaplaty, status, kodProgWys, nrWysylki, wskFK, kontoBledne, skopiowany, klasyfikBudzet, wskSP, nrDokumentu, kwotaNetto, kwotaVAT, operDysp, dataCzasDysp, operWysylki, dataCzasWysylki, oper, dataCzas from HBDyspozycjePrzelewu",
                                                              "HBDyspozycjePrzelewu", ds);
            // With this three-column key, Rows.Find can locate a record by its okres, system and
            // number; the query names the columns okresO, system and nrPrzelewu, and lookup by
            // "OkresO" still finds them because DataColumnCollection matches names
            // case-insensitively when the match is unique.
            ds.Tables["HBDyspozycjePrzelewu"].PrimaryKey = new DataColumn[] {
                ds.Tables["HBDyspozycjePrzelewu"].Columns["OkresO"], ds.Tables["HBDyspozycjePrzelewu"].Columns["System"], 
                ds.Tables["HBDyspozycjePrzelewu"].Columns["NrPrzelewu"]
            };
            return ds;
        }

        /// <summary>
        /// Returns the record with this key, or null when no row matches; a null key part is sent
        /// as DBNull, and since "OkresO = NULL" is never true in SQL, that also gives null.
        /// </summary>
        public static HBDyspozycjePrzelewu DajObiekt(int? okresO, string system, int? nrPrzelewu) {
            // Each parameter is a triple of value, DbType and size: 2 for Int16, 4 for Int32, the
            // string length for text, and 1 when the value is null; for example system "AB" goes
            // as "AB", AnsiString, 2.
            DataTable dt = baza.PolDajDT_DA(@"select okresO, system, kontoNasze, bankNasz, nrPrzelewu, dataWyst, sySlow, syKth, kontoKth, kthBank, kwota, kwotaReal, tytulem, terminZaplaty, status, kodProgWys, nrWysylki, wskFK, kontoBledne, skopiowany, klasyfikBudzet, wskSP, nrDokumentu, kwotaNetto, kwotaVAT, operDysp, dataCzasDysp, operWysylki, dataCzasWysylki, oper, dataCzas from HBDyspozycjePrzelewu where OkresO=@0 AND System=@1 AND NrPrzelewu=@2",
                                            okresO == null ? DBNull.Value : (object)okresO, DbType.Int16, okresO   == null ? 1 : 2,
                                            system == null ? DBNull.Value : (object)system, DbType.AnsiString, system  == null ? 1 : system.Length,
                                            nrPrzelewu == null ? DBNull.Value : (object)nrPrzelewu, DbType.Int32, nrPrzelewu  == null ? 1 : 4
                                           );
            HBDyspozycjePrzelewu obiekt = null;
            // Only the first returned row is converted; any further rows are ignored.
            if (dt.Rows.Count > 0) 
                obiekt = HBDyspozycjePrzelewu.DataRow2HBDyspozycjePrzelewu(dt.Rows[0]);
            return obiekt;
        }

        /// <summary>
        /// Same WHERE clause and null handling as DajObiekt, so a null key part makes this return
        /// false.
        /// </summary>
        public static bool CzyIstnieje(int? okresO, string system, int? nrPrzelewu) {
            int ret = 0;
            ret = baza.PolDajInt(@"select count(*) from HBDyspozycjePrzelewu where OkresO=@0 AND System=@1 AND NrPrzelewu=@2",
                                            okresO == null ? DBNull.Value : (object)okresO, DbType.Int16, okresO   == null ? 1 : 2,
                                            system == null ? DBNull.Value : (object)system, DbType.AnsiString, system  == null ? 1 : system.Length,
                                            nrPrzelewu == null ? DBNull.Value : (object)nrPrzelewu, DbType.Int32, nrPrzelewu  == null ? 1 : 4
                                           );
            // One or more matching rows give true.
            return ret > 0;
        }

        #endregion

        #region Metody

        /// <summary>
        /// Inserts the current field values as a new row and returns true whenever PolBezW returns.
        /// </summary>
        public bool Dopisz() {
            // Parameters @0 to @29 follow the column list: @29 is upr.Login for Oper, and DataCzas
            // comes from GetDate() on the server. Login.Length is read directly, so Login must not
            // be null. Decimals are wrapped in DecimalParameter with a fixed size of 5, rather
            // than the size 1 that the other types use for null.
            baza.PolBezW("insert into HBDyspozycjePrzelewu(OkresO, System, KontoNasze, BankNasz, NrPrzelewu, DataWyst, SySlow, SyKth, KontoKth, KthBank, Kwota, KwotaReal, Tytulem, TerminZaplaty, Status, KodProgWys, NrWysylki, WskFK, KontoBledne, Skopiowany, KlasyfikBudzet, WskSP, NrDokumentu, KwotaNetto, KwotaVAT, OperDysp, DataCzasDysp, OperWysylki, DataCzasWysylki, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25, @26, @27, @28, @29, GetDate())", 
                                                okresO            == null ? DBNull.Value : (object)okresO           , DbType.Int16    , okresO            == null ? 1 : 2,
                                                system            == null ? DBNull.Value : (object)system           , DbType.AnsiString, system            == null ? 1 : system.Length,
                                                kontoNasze        == null ? DBNull.Value : (object)kontoNasze       , DbType.AnsiString, kontoNasze        == null ? 1 : kontoNasze.Length,
                                                bankNasz          == null ? DBNull.Value : (object)bankNasz         , DbType.AnsiString, bankNasz          == null ? 1 : bankNasz.Length,
                                                nrPrzelewu        == null ? DBNull.Value : (object)nrPrzelewu       , DbType.Int32    , nrPrzelewu        == null ? 1 : 4,
                                                dataWyst          == null ? DBNull.Value : (object)dataWyst         , DbType.DateTime , dataWyst          == null ? 1 : 4,
                                                sySlow            == null ? DBNull.Value : (object)sySlow           , DbType.AnsiString, sySlow            == null ? 1 : sySlow.Length,
                                                syKth             == null ? DBNull.Value : (object)syKth            , DbType.AnsiString, syKth             == null ? 1 : syKth.Length,
                                                kontoKth          == null ? DBNull.Value : (object)kontoKth         , DbType.AnsiString, kontoKth          == null ? 1 : kontoKth.Length,
                                                kthBank           == null ? DBNull.Value : (object)kthBank          , DbType.AnsiString, kthBank           == null ? 1 : kthBank.Length,
                                                new DecimalParameter (kwota            == null ? DBNull.Value : (object)kwota           , 16, 2), DbType.Decimal, 5,
                                                new DecimalParameter (kwotaReal        == null ? DBNull.Value : (object)kwotaReal       , 16, 2), DbType.Decimal, 5,
                                                tytulem           == null ? DBNull.Value : (object)tytulem          , DbType.AnsiString, tytulem           == null ? 1 : tytulem.Length,
                                                terminZaplaty     == null ? DBNull.Value : (object)terminZaplaty    , DbType.DateTime , terminZaplaty     == null ? 1 : 4,
                                                status            == null ? DBNull.Value : (object)status           , DbType.Boolean  , status            == null ? 1 : 1,
                                                kodProgWys        == null ? DBNull.Value : (object)kodProgWys       , DbType.AnsiString, kodProgWys        == null ? 1 : kodProgWys.Length,
                                                nrWysylki         == null ? DBNull.Value : (object)nrWysylki        , DbType.Int32    , nrWysylki         == null ? 1 : 4,
                                                wskFK             == null ? DBNull.Value : (object)wskFK            , DbType.Boolean  , wskFK             == null ? 1 : 1,
                                                kontoBledne       == null ? DBNull.Value : (object)kontoBledne      , DbType.Boolean  , kontoBledne       == null ? 1 : 1,
                                                skopiowany        == null ? DBNull.Value : (object)skopiowany       , DbType.Boolean  , skopiowany        == null ? 1 : 1,
                                                klasyfikBudzet    == null ? DBNull.Value : (object)klasyfikBudzet   , DbType.AnsiString, klasyfikBudzet    == null ? 1 : klasyfikBudzet.Length,
                                                wskSP             == null ? DBNull.Value : (object)wskSP            , DbType.Boolean  , wskSP             == null ? 1 : 1,
                                                nrDokumentu       == null ? DBNull.Value : (object)nrDokumentu      , DbType.AnsiString, nrDokumentu       == null ? 1 : nrDokumentu.Length,
                                                new DecimalParameter (kwotaNetto       == null ? DBNull.Value : (object)kwotaNetto     , 12, 2), DbType.Decimal , 5,
                                                new DecimalParameter (kwotaVAT         == null ? DBNull.Value : (object)kwotaVAT       , 12, 2), DbType.Decimal , 5,
                                                operDysp          == null ? DBNull.Value : (object)operDysp        , DbType.AnsiString, operDysp         == null ? 1 : operDysp.Length,
                                                dataCzasDysp      == null ? DBNull.Value : (object)dataCzasDysp    , DbType.DateTime , dataCzasDysp      == null ? 1 : 4,
                                                operWysylki       == null ? DBNull.Value : (object)operWysylki     , DbType.AnsiString, operWysylki      == null ? 1 : operWysylki.Length,
                                                dataCzasWysylki   == null ? DBNull.Value : (object)dataCzasWysylki , DbType.DateTime , dataCzasWysylki  == null ? 1 : 4,
                                                upr.Login, DbType.AnsiString, upr.Login.Length
                           );
            return true;
        }

        public bool Modyfikuj() {
            baza.PolBezW(@"update HBDyspozycjePrzelewu set OkresO=@0, System=@1, KontoNasze=@2, BankNasz=@3, NrPrzelewu=@4, DataWyst=@5, SySlow=@6, SyKth=@7, KontoKth=@8, KthBank=@9, Kwota=@10, KwotaReal=@11, Tytulem=@12, TerminZaplaty=@13, Status=@14, KodProgWys=@15, NrWysylki=@16, WskFK=@17, KontoBledne=@18, Skopiowany=@19, KlasyfikBudzet=@20, WskSP=@21, NrDokumentu=@22, KwotaNetto=@23, KwotaVAT=@24, OperDysp=@25, DataCzasDysp=@26, OperWysylki=@27, DataCzasWysylki=@28, Oper=@29, DataCzas=GetDate() where OkresO=@30 and System=@31 and NrPrzelewu=@32", 
                                                okresO            == null ? DBNull.Value : (object)okresO           , DbType.Int16    , okresO            == null ? 1 : 2,
                                                system            == null ? DBNull.Value : (object)system           , DbType.AnsiString, system            == null ? 1 : system.Length,
                                                kontoNasze        == null ? DBNull.Value : (object)kontoNasze       , DbType.AnsiString, kontoNasze        == null ? 1 : kontoNasze.Length,
                                                bankNasz          == null ? DBNull.Value : (object)bankNasz         , DbType.AnsiString, bankNasz          == null ? 1 : bankNasz.Length,
                                                nrPrzelewu        == null ? DBNull.Value : (object)nrPrzelewu       , DbType.Int32    , nrPrzelewu        == null ? 1 : 4,
                                                dataWyst          == null ? DBNull.Value : (object)dataWyst         , DbType.DateTime , dataWyst          == null ? 1 : 4,
                                                sySlow            == null ? DBNull.Value : (object)sySlow           , DbType.AnsiString, sySlow            == null ? 1 : sySlow.Length,
                                                syKth             == null ? DBNull.Value : (object)syKth            , DbType.AnsiString, syKth             == null ? 1 : syKth.Length,
                                                kontoKth          == null ? DBNull.Value : (object)kontoKth         , DbType.AnsiString, kontoKth          == null ? 1 : kontoKth.Length,
                                                kthBank           == null ? DBNull.Value : (object)kthBank          , DbType.AnsiString, kthBank           == null ? 1 : kthBank.Length,
                                                new DecimalParameter (kwota            == null ? DBNull.Value : (object)kwota           , 16, 2), DbType.Decimal, 5,
                                                new DecimalParameter (kwotaReal        == null ? DBNull.Value : (object)kwotaReal       , 16, 2), DbType.Decimal, 5,
                                                tytulem           == null ? DBNull.Value : (object)tytulem          , DbType.AnsiString, tytulem           == null ? 1 : tytulem.Length,
                                                terminZaplaty     == null ? DBNull.Value : (object)terminZaplaty    , DbType.DateTime , terminZaplaty     == null ? 1 : 4,
                                                status            == null ? DBNull.Value : (object)status           , DbType.Boolean  , status            == null ? 1 : 1,
                                                kodProgWys        == null ? DBNull.Value : (object)kodProgWys       , DbType.AnsiString, kodProgWys        == null ? 1 : kodProgWys.Length,
                                                nrWysylki         == null ? DBNull.Value : (object)nrWysylki        , DbType.Int32    , nrWysylki         == null ? 1 : 4,
                                                wskFK             == null ? DBNull.Value : (object)wskFK            , DbType.Boolean  , wskFK             == null ? 1 : 1,
                                                kontoBledne       == null ? DBNull.Value : (object)kontoBledne      , DbType.Boolean  , kontoBledne       == null ? 1 : 1,
                                                skopiowany        == null ? DBNull.Value : (object)skopiowany       , DbType.Boolean  , skopiowany        == null ? 1 : 1,
                                                klasyfikBudzet    == null ? DBNull.Value : (object)klasyfikBudzet   , DbType.AnsiString, klasyfikBudzet    == null ? 1 : klasyfikBudzet.Length,
                                                wskSP             == null ? DBNull.Value : (object)wskSP            , DbType.Boolean  , wskSP             == null ? 1 : 1,
                                                nrDokumentu       == null ? DBNull.Value : (object)nrDokumentu      , DbType.AnsiString, nrDokumentu       == null ? 1 : nrDokumentu.Length,
                                                new DecimalParameter (kwotaNetto       == null ? DBNull.Value : (object)kwotaNetto     , 12, 2), DbType.Decimal , 5,
                                                new DecimalParameter (kwotaVAT         == null ? DBNull.Value : (object)kwotaVAT       , 12, 2), DbType.Decimal , 5,
                                                operDysp          == null ? DBNull.Value : (object)operDysp        , DbType.AnsiString, operDysp         == null ? 1 : operDysp.Length,
                                                dataCzasDysp      == null ? DBNull.Value : (object)dataCzasDysp    , DbType.DateTime , dataCzasDysp      == null ? 1 : 4,
                                                operWysylki       == null ? DBNull.Value : (object)operWysylki     , DbType.AnsiString, operWysylki      == null ? 1 : operWysylki.Length,
                                                dataCzasWysylki   == null ? DBNull.Value : (object)dataCzasWysylki , DbType.DateTime , dataCzasWysylki  == null ? 1 : 4,
                                                upr.Login, DbType.AnsiString, upr.Login.Length,
                                                okresO == null ? DBNull.Value : (object) okresO, DbType.Int16, okresO == null ? 1 : 2,
                                                system == null ? DBNull.Value : (object) system, DbType.AnsiString, system == null ? 1 : system.Length,
                                                nrPrzelewu  == null ? DBNull.Value : (object) nrPrzelewu, DbType.Int32, nrPrzelewu  == null ? 1 : 4
                           );
            return true;
        }

        /// <summary>
        /// Runs Modyfikuj before the delete, so the row first receives the current login and the
        /// server time in Oper and DataCzas. Both statements share one transaction when this call
        /// is the one that opens it.
        /// </summary>
        public bool Usun() {
            // The connection is opened before the transaction is started on it.
            baza.OtworzPolaczenie();
            // true means this call began the transaction and so commits or rolls back and closes
            // below; false means none of that is done here.
            bool inTrans = baza.OtworzTransakcje();
            // These set the object's own fields to the login and local time; the row itself gets
            // upr.Login and GetDate() through Modyfikuj.
            oper = upr.Login;
            dataCzas = DateTime.Now;
            try {
                // If the update throws, the delete is never attempted and control goes straight to
                // the rollback.
                Modyfikuj();
                baza.PolBezW("delete from HBDyspozycjePrzelewu where OkresO=@0 and System=@1 and NrPrzelewu=@2 ",
                                okresO == null ? DBNull.Value : (object) okresO, DbType.Int16, okresO == null ? 1 : 2,
                                system == null ? DBNull.Value : (object) system, DbType.AnsiString, system == null ? 1 : system.Length,
                                nrPrzelewu  == null ? DBNull.Value : (object) nrPrzelewu, DbType.Int32, nrPrzelewu  == null ? 1 : 4
                            );
                // Commits the update and delete together, then closes the connection it opened.
                if (inTrans) {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception ex) {
                // Rolls back both statements and closes the connection before passing the
                // exception on.
                if (inTrans) {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw ex;
            }
            // Reached only after both statements succeed; failures leave this method as
            // exceptions.
            return true;
        }

        #endregion

        #region Metody - narzędziowe

        /// <summary>
        /// Each field is converted inside its own try, so a missing column or a failed parse leaves
        /// only that field null and the rest are still filled. Values go through ToString and then
        /// Parse, so both steps use the current culture; for example decimal 12.50 becomes "12,50"
        /// under a comma culture and parses back under that same culture.
        /// </summary>
        public static HBDyspozycjePrzelewu DataRow2HBDyspozycjePrzelewu(DataRow dr) {
            try {
                HBDyspozycjePrzelewu out_ = new HBDyspozycjePrzelewu();
                // A numeric cell such as 7 becomes the text "7" and parses back to 7.
                try { out_.okresO = dr.IsNull("OkresO") ? (int?)null : int.Parse(dr["OkresO"].ToString()); } catch {}
                try { out_.system = dr.IsNull("System") ? null : dr["System"].ToString(); } catch {}
                try { out_.kontoNasze = dr.IsNull("KontoNasze") ? null : dr["KontoNasze"].ToString(); } catch {}
                try { out_.bankNasz = dr.IsNull("BankNasz") ? null : dr["BankNasz"].ToString(); } catch {}
                try { out_.nrPrzelewu = dr.IsNull("NrPrzelewu") ? (int?)null : int.Parse(dr["NrPrzelewu"].ToString()); } catch {}
                // DateTime.ToString's default format has no fractional seconds, so a stored time
                // with milliseconds comes back without them.
                try { out_.dataWyst = dr.IsNull("DataWyst") ? (DateTime?)null : DateTime.Parse(dr["DataWyst"].ToString()); } catch {}
                try { out_.sySlow = dr.IsNull("SySlow") ? null : dr["SySlow"].ToString(); } catch {}
                try { out_.syKth = dr.IsNull("SyKth") ? null : dr["SyKth"].ToString(); } catch {}
                try { out_.kontoKth = dr.IsNull("KontoKth") ? null : dr["KontoKth"].ToString(); } catch {}
                try { out_.kthBank = dr.IsNull("KthBank") ? null : dr["KthBank"].ToString(); } catch {}
                // Decimal text keeps its scale, so 100.00 reads back as 100.00.
                try { out_.kwota = dr.IsNull("Kwota") ? (decimal?)null : decimal.Parse(dr["Kwota"].ToString()); } catch {}
                try { out_.kwotaReal = dr.IsNull("KwotaReal") ? (decimal?)null : decimal.Parse(dr["KwotaReal"].ToString()); } catch {}
                try { out_.tytulem = dr.IsNull("Tytulem") ? null : dr["Tytulem"].ToString(); } catch {}
                try { out_.terminZaplaty = dr.IsNull("TerminZaplaty") ? (DateTime?)null : DateTime.Parse(dr["TerminZaplaty"].ToString()); } catch {}
                // A bool cell prints as "True" or "False", which bool.Parse accepts; a cell that
                // arrives as the number 1 prints "1", fails to parse, and leaves the field null.
                try { out_.status = dr.IsNull("Status") ? (bool?)null : bool.Parse(dr["Status"].ToString()); } catch {}
                try { out_.kodProgWys = dr.IsNull("KodProgWys") ? null : dr["KodProgWys"].ToString(); } catch {}
                try { out_.nrWysylki = dr.IsNull("NrWysylki") ? (int?)null : int.Parse(dr["NrWysylki"].ToString()); } catch {}
                try { out_.wskFK = dr.IsNull("WskFK") ? (bool?)null : bool.Parse(dr["WskFK"].ToString()); } catch {}
                try { out_.kontoBledne = dr.IsNull("KontoBledne") ? (bool?)null : bool.Parse(dr["KontoBledne"].ToString()); } catch {}
                try { out_.skopiowany = dr.IsNull("Skopiowany") ? (bool?)null : bool.Parse(dr["Skopiowany"].ToString()); } catch {}
                try { out_.klasyfikBudzet = dr.IsNull("KlasyfikBudzet") ? null : dr["KlasyfikBudzet"].ToString(); } catch {}
                try { out_.wskSP = dr.IsNull("WskSP") ? (bool?)null : bool.Parse(dr["WskSP"].ToString()); } catch {}
                try { out_.nrDokumentu = dr.IsNull("NrDokumentu") ? null : dr["NrDokumentu"].ToString(); } catch {}
                try { out_.kwotaNetto = dr.IsNull("KwotaNetto") ? (decimal?)null : decimal.Parse(dr["KwotaNetto"].ToString()); } catch {}
                try { out_.kwotaVAT = dr.IsNull("KwotaVAT") ? (decimal?)null : decimal.Parse(dr["KwotaVAT"].ToString()); } catch {}
                try { out_.operDysp = dr.IsNull("OperDysp") ? null : dr["OperDysp"].ToString(); } catch {}
                try { out_.dataCzasDysp = dr.IsNull("DataCzasDysp") ? (DateTime?)null : DateTime.Parse(dr["DataCzasDysp"].ToString()); } catch {}
                try { out_.operWysylki = dr.IsNull("OperWysylki") ? null : dr["OperWysylki"].ToString(); } catch {}
                try { out_.dataCzasWysylki = dr.IsNull("DataCzasWysylki") ? (DateTime?)null : DateTime.Parse(dr["DataCzasWysylki"].ToString()); } catch {}
                try { out_.oper = dr.IsNull("Oper") ? null : dr["Oper"].ToString(); } catch {}
                try { out_.dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : DateTime.Parse(dr["DataCzas"].ToString()); } catch {}
                // The object is returned even if every field conversion failed, leaving all fields
                // null.
                return out_; 
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Returns the index of the row in dt whose key matches x, or -1 when x is null or there is
        /// no match.
        /// </summary>
        public static int SzukajPozWDT(HBDyspozycjePrzelewu x, DataTable dt) {
            if (x != null) {
                int i = 0;
                // Compares by text: a null int? and a DBNull cell both print "", so a null field
                // matches a NULL cell, and okresO 7 matches a cell holding 7 because both give
                // "7". x.system.ToString() needs system to be non-null.
                while (i < dt.Rows.Count
                       &&
                       (
                        dt.Rows[i]["OkresO"].ToString() != x.okresO.ToString()            || 
                        dt.Rows[i]["System"].ToString() != x.system.ToString()            || 
                        dt.Rows[i]["NrPrzelewu"].ToString() != x.nrPrzelewu.ToString()            
                       )
                    ) {
                    i++;
                }
                // i reaching Rows.Count means the whole table was scanned without a match; an
                // empty table gives -1 at once.
                return i == dt.Rows.Count ? -1 : i;
            }
            else
                return -1;
        }

        /// <summary>
        /// Returns the first row whose named column prints as wartKolumny, converted to an object.
        /// It gives null when none matches or anything throws, such as an ArgumentException for a
        /// column name the table lacks.
        /// </summary>
        public static HBDyspozycjePrzelewu SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt) {
            try {
                int i = 0;
                // DBNull and the usual column types never print as null, so a null wartKolumny
                // matches no row and the result is null.
                while (
                    i < dt.Rows.Count
                    &&
                    (
                        dt.Rows[i][nazwaKolumny].ToString() != wartKolumny
                    )
                ) {
                    i++;
                }
                // A matched row whose fields fail to convert still yields an object, with those
                // fields null.
                return i == dt.Rows.Count ? null : DataRow2HBDyspozycjePrzelewu(dt.Rows[i]);
            }
            catch {
                return null;
            }
        }

        #endregion

        #region IKlasaDziedzinowa Members

        /// <summary>
        /// The four interface members return fixed values (null, false, "" and "") without any
        /// lookup or check.
        /// </summary>
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz) {
            return null;
        }
        public bool I_SprawdzPoprawnosc(string klucz) {
            return false;
        }
        public string I_PobierzOpis(string klucz) {
            return "";
        }
        public string I_DajKlucz() {
            return "";
        }

        #endregion

        /// <summary>
        /// Returns MAX(NrPrzelewu) + 1 for this okres and system; for example, a highest number of
        /// 41 gives 42.
        /// </summary>
        public static int DajNrKolejnyPrzelewu(int okresO, string system) {
            int numer = 1;
            try {
                // okresO cannot be null here, so it goes straight in as Int16 with size 2; a null
                // system is sent as DBNull, which matches no row.
                int ostNr = baza.PolDajInt(@"select MAX(NrPrzelewu) from HBDyspozycjePrzelewu where OkresO=@0 AND System=@1 ",
                                            okresO, DbType.Int16, 2,
                                            system == null ? DBNull.Value : (object)system, DbType.AnsiString, system == null ? 1 : system.Length
                                           );
                numer = ostNr + 1;
                return numer;
            }
            catch {
            }
            // Reached only when the query or conversion threw, so the number falls back to 1.
            return numer;
        }

        /// <summary>
        /// Returns MAX(nrWysylki) + 1 over every system of this okres; for example, 9 gives 10, and
        /// if the call throws the result falls back to 1.
        /// </summary>
        public static int DajNrKolejnyWysylki(int okresO) {
            int numer = 1;
            try {
                int ostNr = baza.PolDajInt(@"select MAX(nrWysylki) from HBDyspozycjePrzelewu where OkresO=@0  ",
                                            okresO, DbType.Int16, 2
                                           );
                numer = ostNr + 1;
                return numer;
            }
            catch {
            }
            return numer;
        }
        /// <summary>
        /// Loads the records for this kontoNasze whose Status is not 1 into the table in ds, and
        /// returns the same ds.
        /// </summary>
        public static DataSet DajNieprzekazane(string kontoNasze, DataSet ds,List<string>lstZaznacz) {
            // NOT (Status = 1) also drops rows whose Status is NULL, because comparing NULL yields
            // unknown. The eight extra name and address columns come back as empty strings, so the
            // table carries those columns.
            string sql = @"SELECT 
                            okresO, system, kontoNasze, bankNasz, nrPrzelewu, dataWyst, sySlow, syKth, kontoKth, kthBank, kwota, kwotaReal, tytulem, terminZaplaty, status, kodProgWys, nrWysylki, wskFK, kontoBledne, skopiowany, klasyfikBudzet, wskSP, nrDokumentu, kwotaNetto, kwotaVAT, operDysp, dataCzasDysp, operWysylki, dataCzasWysylki, oper, dataCzas, 
                            '' as NazwaKTH1, '' as NazwaKTH2, '' as AdresKTH1, '' as AdresKTH2, '' as NazwaNasza1, '' as NazwaNasza2, '' as NazwaNasza3, '' as NazwaNasza4
                            FROM HBDyspozycjePrzelewu 
                            WHERE (kontonasze = @0 )and (NOT (Status = 1) )";
            // A null kontoNasze is sent as DBNull, and "kontonasze = NULL" matches no row.
            baza.PolDajDS_DA(sql, "HBDyspozycjePrzelewu", ds,
                kontoNasze   == null ? DBNull.Value : (object)kontoNasze, DbType.AnsiString, kontoNasze   == null ? 1 : kontoNasze.Length);

            // Same three-column key as DajWszystko, so Rows.Find works on this table as well.
            ds.Tables["HBDyspozycjePrzelewu"].PrimaryKey = new DataColumn[] {
                ds.Tables["HBDyspozycjePrzelewu"].Columns["OkresO"], ds.Tables["HBDyspozycjePrzelewu"].Columns["System"], 
                ds.Tables["HBDyspozycjePrzelewu"].Columns["NrPrzelewu"]
            };
            return ds;
        }

        /// <summary>
        /// Copies only the system, okres, account, bank, program code and counterparty fields; the
        /// number, amounts, dates, title, status, flags and operators stay null. in_ must not be
        /// null.
        /// </summary>
        public static HBDyspozycjePrzelewu Klonuj(HBDyspozycjePrzelewu in_) {
            HBDyspozycjePrzelewu out_ = new HBDyspozycjePrzelewu();
            out_.system = in_.system;
            out_.okresO = in_.okresO;
            out_.sySlow = in_.sySlow;
            out_.kontoNasze = in_.kontoNasze;
            out_.bankNasz = in_.bankNasz;
            out_.kodProgWys = in_.kodProgWys;
            out_.syKth = in_.syKth;
            out_.kontoKth = in_.kontoKth;
            out_.kthBank = in_.kthBank;
            return out_;
        }


        /// <summary>
        /// Loads this okres's records with Status 1, plus a short name column NzSkr, into the
        /// HBDyspozycjePrzelewu table of ds; unlike DajWszystko, no primary key is set here.
        /// </summary>
        public static void DajWszystkoPrzegladDyspozycji(int okresO, DataSet ds) {
            // COALESCE takes XSlKth.NaSkrKth first, then XKOP.NazwaSkr, and gives NULL when
            // neither join finds a row. The left joins keep unmatched records, but several
            // matching rows in either table repeat the record once per match.
            string sql = @"SELECT	P.*, COALESCE(K.NaSkrKth, X.NazwaSkr) NzSkr
FROM	HBDyspozycjePrzelewu P
LEFT OUTER JOIN XSlKth K
	ON  P.SySlow = K.SySlow
	AND P.SyKth = K.SyKth
LEFT OUTER JOIN XKOP X
	ON P.SySlow = X.SySlow
	AND P.SyKth = X.NrEwid
WHERE	P.OkresO = @0
    AND P.Status = 1";
            // Here okresO is sent as Int32 with size 4, where the other queries use Int16 with
            // size 2.
            baza.PolDajDS_DA(sql, "HBDyspozycjePrzelewu", ds,
                 okresO, DbType.Int32, 4
            );
        }

    }
}
