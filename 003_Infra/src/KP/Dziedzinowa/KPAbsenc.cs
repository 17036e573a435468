// Klasa dziedzinowa tabeli KPAbsenc (absencje pracowników w ewidencji czasu pracy), w układzie
// pozostałych klas dziedzinowych KP (pola = kolumny, DajObiekt/Dopisz/Modyfikuj/Usun/DataRow2...).
// Brakowała w częściach; kolumny i metody wynikają z wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>
    /// Absencja pracownika (tabela KPAbsenc); klucz: TypUmowy, NrEwid, NrAbsencji.
    /// </summary>
    [InitDb, InitUpr]
    public partial class KPAbsenc : IKlasaDziedzinowa
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Ustawia obiekt uprawnień na rzecz klasy.</summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPAbsenc w kolejności zapytań.</summary>
        internal const string Kolumny = "TypUmowy, NrEwid, NrAbsencji, NrUmowy, PodstDodat, KodAbsencji, DataOd, DataDo, Godzinowa, GodzRozpocz, GodzZakoncz, DniKalend, DniRobocze, GodzRobocze, TrybUdzielenia, Zawiesza, DCiagAbsencji, DCiagOkresZas, DCiagPodstawy, OdlOkrOd, OdlOkrDo, Anulowanie, DataAnul, NrAbsAnul, SyDokumentu, NrDokumentu, Opis10, PodstawaPrawna, LLMMDD, DataUrodzCzR, NazwiskoImieCzR, PokrewienstwoCzR, WyPrywatne, WniosekData, WniosekAkceptacja, WniosekDataAkcept, WniosekOperAkcept, Oper, DataCzas";

        /// <summary>
        /// Each public field mirrors the column of the same name in Kolumny. Null means the value
        /// is unset, and Dopisz and Modyfikuj then bind DBNull. typUmowy, nrEwid and nrAbsencji
        /// together form the row key used by DajObiekt, CzyIstnieje, Modyfikuj and Usun.
        /// </summary>
        public char? typUmowy = null;
        public int? nrEwid = null;
        /// <summary>
        /// Numbers issued by DajKolejnyNumerAbsencji start at 1 and run per person and contract
        /// type. DajNrAbsencjiNaDzien and DajNrAbsencjiDlaOkresu therefore use 0 for "no absence
        /// found".
        /// </summary>
        public int? nrAbsencji = null;
        public string nrUmowy = null;
        /// <summary>
        /// Several queries filter on this field. ZmienPodstDodat rewrites it for every absence of
        /// one contract at once.
        /// </summary>
        public char? podstDodat = null;
        public string kodAbsencji = null;
        /// <summary>
        /// dataOd and dataDo bound an inclusive range. Every period query here tests overlap as
        /// DataOd &lt;= end AND DataDo &gt;= start, so an absence that ends on the first day of the
        /// period still counts.
        /// </summary>
        public DateTime? dataOd = null;
        public DateTime? dataDo = null;
        public bool? godzinowa = null;
        /// <summary>
        /// FEPA_EksportAbcencji exports dataOd and dataDo in place of these hour bounds when they
        /// are null.
        /// </summary>
        public DateTime? godzRozpocz = null;
        public DateTime? godzZakoncz = null;
        public int? dniKalend = null;
        public int? dniRobocze = null;
        /// <summary>
        /// Dopisz and Modyfikuj bind this as a Decimal of size 17.
        /// </summary>
        public decimal? godzRobocze = null;
        public char? trybUdzielenia = null;
        public char? zawiesza = null;
        public DateTime? dCiagAbsencji = null;
        public DateTime? dCiagOkresZas = null;
        public DateTime? dCiagPodstawy = null;
        public DateTime? odlOkrOd = null;
        public DateTime? odlOkrDo = null;
        /// <summary>
        /// Null and false are treated alike: the filters here test "is null OR =0", and the FEPA
        /// export turns null into 0.
        /// </summary>
        public bool? anulowanie = null;
        public DateTime? dataAnul = null;
        public int? nrAbsAnul = null;
        public string syDokumentu = null;
        public string nrDokumentu = null;
        public string opis10 = null;
        public string podstawaPrawna = null;
        public string lLMMDD = null;
        public DateTime? dataUrodzCzR = null;
        public string nazwiskoImieCzR = null;
        public char? pokrewienstwoCzR = null;
        public bool? wyPrywatne = null;
        public DateTime? wniosekData = null;
        public bool? wniosekAkceptacja = null;
        public DateTime? wniosekDataAkcept = null;
        public string wniosekOperAkcept = null;
        /// <summary>
        /// oper and dataCzas are filled only when reading. Dopisz and Modyfikuj ignore these two
        /// fields and write the login from upr and the server time from GetDate instead.
        /// </summary>
        public string oper = null;
        public DateTime? dataCzas = null;

        /// <summary>
        /// Leaves every field null. DataRow2KPAbsenc starts from this and fills only what the row
        /// provides.
        /// </summary>
        public KPAbsenc() { }

        /// <summary>
        /// Parameters follow the column order of Kolumny, and each argument is copied into its
        /// field without checks.
        /// </summary>
        public KPAbsenc(char? typUmowy, int? nrEwid, int? nrAbsencji, string nrUmowy, char? podstDodat, string kodAbsencji, DateTime? dataOd, DateTime? dataDo, bool? godzinowa, DateTime? godzRozpocz, DateTime? godzZakoncz, int? dniKalend, int? dniRobocze, decimal? godzRobocze, char? trybUdzielenia, char? zawiesza, DateTime? dCiagAbsencji, DateTime? dCiagOkresZas, DateTime? dCiagPodstawy, DateTime? odlOkrOd, DateTime? odlOkrDo, bool? anulowanie, DateTime? dataAnul, int? nrAbsAnul, string syDokumentu, string nrDokumentu, string opis10, string podstawaPrawna, string lLMMDD, DateTime? dataUrodzCzR, string nazwiskoImieCzR, char? pokrewienstwoCzR, bool? wyPrywatne, DateTime? wniosekData, bool? wniosekAkceptacja, DateTime? wniosekDataAkcept, string wniosekOperAkcept, string oper, DateTime? dataCzas)
        {
            this.typUmowy = typUmowy;
            this.nrEwid = nrEwid;
            this.nrAbsencji = nrAbsencji;
            this.nrUmowy = nrUmowy;
            this.podstDodat = podstDodat;
            this.kodAbsencji = kodAbsencji;
            this.dataOd = dataOd;
            this.dataDo = dataDo;
            this.godzinowa = godzinowa;
            this.godzRozpocz = godzRozpocz;
            this.godzZakoncz = godzZakoncz;
            this.dniKalend = dniKalend;
            this.dniRobocze = dniRobocze;
            this.godzRobocze = godzRobocze;
            this.trybUdzielenia = trybUdzielenia;
            this.zawiesza = zawiesza;
            this.dCiagAbsencji = dCiagAbsencji;
            this.dCiagOkresZas = dCiagOkresZas;
            this.dCiagPodstawy = dCiagPodstawy;
            this.odlOkrOd = odlOkrOd;
            this.odlOkrDo = odlOkrDo;
            this.anulowanie = anulowanie;
            this.dataAnul = dataAnul;
            this.nrAbsAnul = nrAbsAnul;
            this.syDokumentu = syDokumentu;
            this.nrDokumentu = nrDokumentu;
            this.opis10 = opis10;
            this.podstawaPrawna = podstawaPrawna;
            this.lLMMDD = lLMMDD;
            this.dataUrodzCzR = dataUrodzCzR;
            this.nazwiskoImieCzR = nazwiskoImieCzR;
            this.pokrewienstwoCzR = pokrewienstwoCzR;
            this.wyPrywatne = wyPrywatne;
            this.wniosekData = wniosekData;
            this.wniosekAkceptacja = wniosekAkceptacja;
            this.wniosekDataAkcept = wniosekDataAkcept;
            this.wniosekOperAkcept = wniosekOperAkcept;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>Pobiera wszystkie wiersze tabeli KPAbsenc do DataSet (tabela "KPAbsenc", klucz główny ustawiony).</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            // Loads the whole table with no filter. Unlike the per-person loaders below, it does
            // not clear the target table first.
            baza.PolDajDS_DA("select " + Kolumny + " from KPAbsenc", "KPAbsenc", ds);
            DataTable dt = ds.Tables["KPAbsenc"];
            // The three-column key lets callers use Rows.Find with (TypUmowy, NrEwid, NrAbsencji).
            // It is set after the fill, so the loaded table must contain these three columns.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["TypUmowy"], dt.Columns["NrEwid"], dt.Columns["NrAbsencji"] };
            return ds;
        }

        /// <summary>Pobiera wiersz o podanym kluczu; brak - null.</summary>
        public static KPAbsenc DajObiekt(char? typUmowy, int? nrEwid, int? nrAbsencji)
        {
            // Each parameter is passed as a triplet of value, DbType and size, and the n-th
            // triplet binds to @n. A null key part is bound as DBNull; under standard SQL null
            // comparison that equality matches no row, so the method then returns null.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPAbsenc where TypUmowy=@0 AND NrEwid=@1 AND NrAbsencji=@2", typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1, nrEwid == null ? System.DBNull.Value : (object)nrEwid.Value, DbType.Int32, 4, nrAbsencji == null ? System.DBNull.Value : (object)nrAbsencji.Value, DbType.Int32, 4);
            // Only the first row is converted; an empty result gives null.
            return dt.Rows.Count > 0 ? DataRow2KPAbsenc(dt.Rows[0]) : null;
        }

        /// <summary>Czy istnieje wiersz o podanym kluczu.</summary>
        public static bool CzyIstnieje(char? typUmowy, int? nrEwid, int? nrAbsencji)
        {
            // Binds the key the same way as DajObiekt; any count above zero means true.
            return baza.PolDajInt("select count(*) from KPAbsenc where TypUmowy=@0 AND NrEwid=@1 AND NrAbsencji=@2", typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1, nrEwid == null ? System.DBNull.Value : (object)nrEwid.Value, DbType.Int32, 4, nrAbsencji == null ? System.DBNull.Value : (object)nrAbsencji.Value, DbType.Int32, 4) > 0;
        }

        /// <summary>Dopisuje wiersz do tabeli KPAbsenc; Oper - login operatora, DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            // Values @0 to @36 follow the field order of Kolumny. @37 is the operator login, or a
            // single space when no permissions object has been set, and DataCzas comes from the
            // server clock. Strings are sized to their length with a minimum of 1, so an empty
            // string is still sent with size 1.
            baza.PolBezW("insert into KPAbsenc(TypUmowy, NrEwid, NrAbsencji, NrUmowy, PodstDodat, KodAbsencji, DataOd, DataDo, Godzinowa, GodzRozpocz, GodzZakoncz, DniKalend, DniRobocze, GodzRobocze, TrybUdzielenia, Zawiesza, DCiagAbsencji, DCiagOkresZas, DCiagPodstawy, OdlOkrOd, OdlOkrDo, Anulowanie, DataAnul, NrAbsAnul, SyDokumentu, NrDokumentu, Opis10, PodstawaPrawna, LLMMDD, DataUrodzCzR, NazwiskoImieCzR, PokrewienstwoCzR, WyPrywatne, WniosekData, WniosekAkceptacja, WniosekDataAkcept, WniosekOperAkcept, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25, @26, @27, @28, @29, @30, @31, @32, @33, @34, @35, @36, @37, GetDate())", typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1, nrEwid == null ? System.DBNull.Value : (object)nrEwid.Value, DbType.Int32, 4, nrAbsencji == null ? System.DBNull.Value : (object)nrAbsencji.Value, DbType.Int32, 4, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length), podstDodat == null ? System.DBNull.Value : (object)podstDodat.Value, DbType.StringFixedLength, 1, kodAbsencji == null ? System.DBNull.Value : (object)kodAbsencji, DbType.AnsiString, kodAbsencji == null ? 1 : Math.Max(1, kodAbsencji.Length), dataOd == null ? System.DBNull.Value : (object)dataOd.Value, DbType.DateTime, 8, dataDo == null ? System.DBNull.Value : (object)dataDo.Value, DbType.DateTime, 8, godzinowa == null ? System.DBNull.Value : (object)godzinowa.Value, DbType.Boolean, 1, godzRozpocz == null ? System.DBNull.Value : (object)godzRozpocz.Value, DbType.DateTime, 8, godzZakoncz == null ? System.DBNull.Value : (object)godzZakoncz.Value, DbType.DateTime, 8, dniKalend == null ? System.DBNull.Value : (object)dniKalend.Value, DbType.Int32, 4, dniRobocze == null ? System.DBNull.Value : (object)dniRobocze.Value, DbType.Int32, 4, godzRobocze == null ? System.DBNull.Value : (object)godzRobocze.Value, DbType.Decimal, 17, trybUdzielenia == null ? System.DBNull.Value : (object)trybUdzielenia.Value, DbType.StringFixedLength, 1, zawiesza == null ? System.DBNull.Value : (object)zawiesza.Value, DbType.StringFixedLength, 1, dCiagAbsencji == null ? System.DBNull.Value : (object)dCiagAbsencji.Value, DbType.DateTime, 8, dCiagOkresZas == null ? System.DBNull.Value : (object)dCiagOkresZas.Value, DbType.DateTime, 8, dCiagPodstawy == null ? System.DBNull.Value : (object)dCiagPodstawy.Value, DbType.DateTime, 8, odlOkrOd == null ? System.DBNull.Value : (object)odlOkrOd.Value, DbType.DateTime, 8, odlOkrDo == null ? System.DBNull.Value : (object)odlOkrDo.Value, DbType.DateTime, 8, anulowanie == null ? System.DBNull.Value : (object)anulowanie.Value, DbType.Boolean, 1, dataAnul == null ? System.DBNull.Value : (object)dataAnul.Value, DbType.DateTime, 8, nrAbsAnul == null ? System.DBNull.Value : (object)nrAbsAnul.Value, DbType.Int32, 4, syDokumentu == null ? System.DBNull.Value : (object)syDokumentu, DbType.AnsiString, syDokumentu == null ? 1 : Math.Max(1, syDokumentu.Length), nrDokumentu == null ? System.DBNull.Value : (object)nrDokumentu, DbType.AnsiString, nrDokumentu == null ? 1 : Math.Max(1, nrDokumentu.Length), opis10 == null ? System.DBNull.Value : (object)opis10, DbType.AnsiString, opis10 == null ? 1 : Math.Max(1, opis10.Length), podstawaPrawna == null ? System.DBNull.Value : (object)podstawaPrawna, DbType.AnsiString, podstawaPrawna == null ? 1 : Math.Max(1, podstawaPrawna.Length), lLMMDD == null ? System.DBNull.Value : (object)lLMMDD, DbType.AnsiString, lLMMDD == null ? 1 : Math.Max(1, lLMMDD.Length), dataUrodzCzR == null ? System.DBNull.Value : (object)dataUrodzCzR.Value, DbType.DateTime, 8, nazwiskoImieCzR == null ? System.DBNull.Value : (object)nazwiskoImieCzR, DbType.AnsiString, nazwiskoImieCzR == null ? 1 : Math.Max(1, nazwiskoImieCzR.Length), pokrewienstwoCzR == null ? System.DBNull.Value : (object)pokrewienstwoCzR.Value, DbType.StringFixedLength, 1, wyPrywatne == null ? System.DBNull.Value : (object)wyPrywatne.Value, DbType.Boolean, 1, wniosekData == null ? System.DBNull.Value : (object)wniosekData.Value, DbType.DateTime, 8, wniosekAkceptacja == null ? System.DBNull.Value : (object)wniosekAkceptacja.Value, DbType.Boolean, 1, wniosekDataAkcept == null ? System.DBNull.Value : (object)wniosekDataAkcept.Value, DbType.DateTime, 8, wniosekOperAkcept == null ? System.DBNull.Value : (object)wniosekOperAkcept, DbType.AnsiString, wniosekOperAkcept == null ? 1 : Math.Max(1, wniosekOperAkcept.Length), upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : Math.Max(1, upr.Login.Length));
            // The result is a constant true and does not report how many rows were inserted.
            return true;
        }

        /// <summary>Zapisuje zmiany wiersza o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            // Writes every non-key column: @0 to @33 in field order from nrUmowy to
            // wniosekOperAkcept, @34 the operator login, and the key at @35 to @37. Changing
            // typUmowy, nrEwid or nrAbsencji on the object points the update at another row
            // instead of renaming this one; a key with no match updates nothing.
            baza.PolBezW("update KPAbsenc set NrUmowy=@0, PodstDodat=@1, KodAbsencji=@2, DataOd=@3, DataDo=@4, Godzinowa=@5, GodzRozpocz=@6, GodzZakoncz=@7, DniKalend=@8, DniRobocze=@9, GodzRobocze=@10, TrybUdzielenia=@11, Zawiesza=@12, DCiagAbsencji=@13, DCiagOkresZas=@14, DCiagPodstawy=@15, OdlOkrOd=@16, OdlOkrDo=@17, Anulowanie=@18, DataAnul=@19, NrAbsAnul=@20, SyDokumentu=@21, NrDokumentu=@22, Opis10=@23, PodstawaPrawna=@24, LLMMDD=@25, DataUrodzCzR=@26, NazwiskoImieCzR=@27, PokrewienstwoCzR=@28, WyPrywatne=@29, WniosekData=@30, WniosekAkceptacja=@31, WniosekDataAkcept=@32, WniosekOperAkcept=@33, Oper=@34, DataCzas=GetDate() where TypUmowy=@35 AND NrEwid=@36 AND NrAbsencji=@37", nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length), podstDodat == null ? System.DBNull.Value : (object)podstDodat.Value, DbType.StringFixedLength, 1, kodAbsencji == null ? System.DBNull.Value : (object)kodAbsencji, DbType.AnsiString, kodAbsencji == null ? 1 : Math.Max(1, kodAbsencji.Length), dataOd == null ? System.DBNull.Value : (object)dataOd.Value, DbType.DateTime, 8, dataDo == null ? System.DBNull.Value : (object)dataDo.Value, DbType.DateTime, 8, godzinowa == null ? System.DBNull.Value : (object)godzinowa.Value, DbType.Boolean, 1, godzRozpocz == null ? System.DBNull.Value : (object)godzRozpocz.Value, DbType.DateTime, 8, godzZakoncz == null ? System.DBNull.Value : (object)godzZakoncz.Value, DbType.DateTime, 8, dniKalend == null ? System.DBNull.Value : (object)dniKalend.Value, DbType.Int32, 4, dniRobocze == null ? System.DBNull.Value : (object)dniRobocze.Value, DbType.Int32, 4, godzRobocze == null ? System.DBNull.Value : (object)godzRobocze.Value, DbType.Decimal, 17, trybUdzielenia == null ? System.DBNull.Value : (object)trybUdzielenia.Value, DbType.StringFixedLength, 1, zawiesza == null ? System.DBNull.Value : (object)zawiesza.Value, DbType.StringFixedLength, 1, dCiagAbsencji == null ? System.DBNull.Value : (object)dCiagAbsencji.Value, DbType.DateTime, 8, dCiagOkresZas == null ? System.DBNull.Value : (object)dCiagOkresZas.Value, DbType.DateTime, 8, dCiagPodstawy == null ? System.DBNull.Value : (object)dCiagPodstawy.Value, DbType.DateTime, 8, odlOkrOd == null ? System.DBNull.Value : (object)odlOkrOd.Value, DbType.DateTime, 8, odlOkrDo == null ? System.DBNull.Value : (object)odlOkrDo.Value, DbType.DateTime, 8, anulowanie == null ? System.DBNull.Value : (object)anulowanie.Value, DbType.Boolean, 1, dataAnul == null ? System.DBNull.Value : (object)dataAnul.Value, DbType.DateTime, 8, nrAbsAnul == null ? System.DBNull.Value : (object)nrAbsAnul.Value, DbType.Int32, 4, syDokumentu == null ? System.DBNull.Value : (object)syDokumentu, DbType.AnsiString, syDokumentu == null ? 1 : Math.Max(1, syDokumentu.Length), nrDokumentu == null ? System.DBNull.Value : (object)nrDokumentu, DbType.AnsiString, nrDokumentu == null ? 1 : Math.Max(1, nrDokumentu.Length), opis10 == null ? System.DBNull.Value : (object)opis10, DbType.AnsiString, opis10 == null ? 1 : Math.Max(1, opis10.Length), podstawaPrawna == null ? System.DBNull.Value : (object)podstawaPrawna, DbType.AnsiString, podstawaPrawna == null ? 1 : Math.Max(1, podstawaPrawna.Length), lLMMDD == null ? System.DBNull.Value : (object)lLMMDD, DbType.AnsiString, lLMMDD == null ? 1 : Math.Max(1, lLMMDD.Length), dataUrodzCzR == null ? System.DBNull.Value : (object)dataUrodzCzR.Value, DbType.DateTime, 8, nazwiskoImieCzR == null ? System.DBNull.Value : (object)nazwiskoImieCzR, DbType.AnsiString, nazwiskoImieCzR == null ? 1 : Math.Max(1, nazwiskoImieCzR.Length), pokrewienstwoCzR == null ? System.DBNull.Value : (object)pokrewienstwoCzR.Value, DbType.StringFixedLength, 1, wyPrywatne == null ? System.DBNull.Value : (object)wyPrywatne.Value, DbType.Boolean, 1, wniosekData == null ? System.DBNull.Value : (object)wniosekData.Value, DbType.DateTime, 8, wniosekAkceptacja == null ? System.DBNull.Value : (object)wniosekAkceptacja.Value, DbType.Boolean, 1, wniosekDataAkcept == null ? System.DBNull.Value : (object)wniosekDataAkcept.Value, DbType.DateTime, 8, wniosekOperAkcept == null ? System.DBNull.Value : (object)wniosekOperAkcept, DbType.AnsiString, wniosekOperAkcept == null ? 1 : Math.Max(1, wniosekOperAkcept.Length), upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : Math.Max(1, upr.Login.Length), typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1, nrEwid == null ? System.DBNull.Value : (object)nrEwid.Value, DbType.Int32, 4, nrAbsencji == null ? System.DBNull.Value : (object)nrAbsencji.Value, DbType.Int32, 4);
            // Constant true, as in Dopisz; it does not tell whether any row matched the key.
            return true;
        }

        /// <summary>Usuwa wiersz o kluczu obiektu (najpierw zapisuje operatora usuwającego, w jednej transakcji).</summary>
        public bool Usun()
        {
            // The connection is opened before the transaction so that the update and the delete
            // run on it.
            baza.OtworzPolaczenie();
            // czyTransakcja records whether this call began the transaction. Only then does the
            // method commit or roll back and close the connection; otherwise both are left as they
            // are.
            bool czyTransakcja = baza.OtworzTransakcje();
            try
            {
                // The update stamps the row with the current login and server time just before
                // removal. If the delete then fails inside this method's own transaction, the
                // rollback undoes the update too.
                this.Modyfikuj();
                baza.PolBezW("delete from KPAbsenc where TypUmowy=@0 AND NrEwid=@1 AND NrAbsencji=@2", typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1, nrEwid == null ? System.DBNull.Value : (object)nrEwid.Value, DbType.Int32, 4, nrAbsencji == null ? System.DBNull.Value : (object)nrAbsencji.Value, DbType.Int32, 4);
                if (czyTransakcja)
                {
                    // Commits (true) and closes only when this method opened the transaction.
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch
            {
                if (czyTransakcja)
                {
                    // Rolls back (false), so neither the update nor the delete stays.
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                // Rethrowing with "throw;" passes the original exception and stack trace to the
                // caller.
                throw;
            }
            // Reached only after the delete call returns; like Modyfikuj, it does not report
            // whether a row existed.
            return true;
        }

        /// <summary>Przekształca wiersz (kolumny jak w tabeli KPAbsenc) w obiekt; brak kolumny lub wartość nie do odczytania zostawia pole puste.</summary>
        public static KPAbsenc DataRow2KPAbsenc(DataRow dr)
        {
            // A null row gives null without creating an object.
            if (dr == null) return null;
            KPAbsenc x = new KPAbsenc();
            // Looking columns up by name lets the method accept partial rows, such as queries that
            // select only some of the columns.
            DataColumnCollection k = dr.Table.Columns;
            // Single-character columns keep only the first character of their text; for example "P
            // " gives 'P'. An empty string makes [0] throw, the catch swallows it, and the field
            // stays null.
            try { if (k.Contains("TypUmowy") && !dr.IsNull("TypUmowy")) x.typUmowy = (char?)dr["TypUmowy"].ToString()[0]; } catch { }
            // Convert handles any numeric column type. A value that cannot be converted leaves
            // only this field null and does not stop the rest of the row from being read.
            try { if (k.Contains("NrEwid") && !dr.IsNull("NrEwid")) x.nrEwid = (int?)Convert.ToInt32(dr["NrEwid"]); } catch { }
            try { if (k.Contains("NrAbsencji") && !dr.IsNull("NrAbsencji")) x.nrAbsencji = (int?)Convert.ToInt32(dr["NrAbsencji"]); } catch { }
            try { if (k.Contains("NrUmowy") && !dr.IsNull("NrUmowy")) x.nrUmowy = dr["NrUmowy"].ToString(); } catch { }
            try { if (k.Contains("PodstDodat") && !dr.IsNull("PodstDodat")) x.podstDodat = (char?)dr["PodstDodat"].ToString()[0]; } catch { }
            try { if (k.Contains("KodAbsencji") && !dr.IsNull("KodAbsencji")) x.kodAbsencji = dr["KodAbsencji"].ToString(); } catch { }
            // Date columns keep any time part stored in the database, while the queries here
            // compare against dates with the time stripped.
            try { if (k.Contains("DataOd") && !dr.IsNull("DataOd")) x.dataOd = (DateTime?)Convert.ToDateTime(dr["DataOd"]); } catch { }
            try { if (k.Contains("DataDo") && !dr.IsNull("DataDo")) x.dataDo = (DateTime?)Convert.ToDateTime(dr["DataDo"]); } catch { }
            try { if (k.Contains("Godzinowa") && !dr.IsNull("Godzinowa")) x.godzinowa = (bool?)Convert.ToBoolean(dr["Godzinowa"]); } catch { }
            try { if (k.Contains("GodzRozpocz") && !dr.IsNull("GodzRozpocz")) x.godzRozpocz = (DateTime?)Convert.ToDateTime(dr["GodzRozpocz"]); } catch { }
            try { if (k.Contains("GodzZakoncz") && !dr.IsNull("GodzZakoncz")) x.godzZakoncz = (DateTime?)Convert.ToDateTime(dr["GodzZakoncz"]); } catch { }
            try { if (k.Contains("DniKalend") && !dr.IsNull("DniKalend")) x.dniKalend = (int?)Convert.ToInt32(dr["DniKalend"]); } catch { }
            try { if (k.Contains("DniRobocze") && !dr.IsNull("DniRobocze")) x.dniRobocze = (int?)Convert.ToInt32(dr["DniRobocze"]); } catch { }
            // Convert.ToDecimal keeps fractional hours whatever numeric type the column has.
            try { if (k.Contains("GodzRobocze") && !dr.IsNull("GodzRobocze")) x.godzRobocze = (decimal?)Convert.ToDecimal(dr["GodzRobocze"]); } catch { }
            try { if (k.Contains("TrybUdzielenia") && !dr.IsNull("TrybUdzielenia")) x.trybUdzielenia = (char?)dr["TrybUdzielenia"].ToString()[0]; } catch { }
            try { if (k.Contains("Zawiesza") && !dr.IsNull("Zawiesza")) x.zawiesza = (char?)dr["Zawiesza"].ToString()[0]; } catch { }
            try { if (k.Contains("DCiagAbsencji") && !dr.IsNull("DCiagAbsencji")) x.dCiagAbsencji = (DateTime?)Convert.ToDateTime(dr["DCiagAbsencji"]); } catch { }
            try { if (k.Contains("DCiagOkresZas") && !dr.IsNull("DCiagOkresZas")) x.dCiagOkresZas = (DateTime?)Convert.ToDateTime(dr["DCiagOkresZas"]); } catch { }
            try { if (k.Contains("DCiagPodstawy") && !dr.IsNull("DCiagPodstawy")) x.dCiagPodstawy = (DateTime?)Convert.ToDateTime(dr["DCiagPodstawy"]); } catch { }
            try { if (k.Contains("OdlOkrOd") && !dr.IsNull("OdlOkrOd")) x.odlOkrOd = (DateTime?)Convert.ToDateTime(dr["OdlOkrOd"]); } catch { }
            try { if (k.Contains("OdlOkrDo") && !dr.IsNull("OdlOkrDo")) x.odlOkrDo = (DateTime?)Convert.ToDateTime(dr["OdlOkrDo"]); } catch { }
            // Convert.ToBoolean accepts bit and numeric values (non-zero is true) and
            // "True"/"False" text; anything else leaves the field null.
            try { if (k.Contains("Anulowanie") && !dr.IsNull("Anulowanie")) x.anulowanie = (bool?)Convert.ToBoolean(dr["Anulowanie"]); } catch { }
            try { if (k.Contains("DataAnul") && !dr.IsNull("DataAnul")) x.dataAnul = (DateTime?)Convert.ToDateTime(dr["DataAnul"]); } catch { }
            try { if (k.Contains("NrAbsAnul") && !dr.IsNull("NrAbsAnul")) x.nrAbsAnul = (int?)Convert.ToInt32(dr["NrAbsAnul"]); } catch { }
            try { if (k.Contains("SyDokumentu") && !dr.IsNull("SyDokumentu")) x.syDokumentu = dr["SyDokumentu"].ToString(); } catch { }
            try { if (k.Contains("NrDokumentu") && !dr.IsNull("NrDokumentu")) x.nrDokumentu = dr["NrDokumentu"].ToString(); } catch { }
            try { if (k.Contains("Opis10") && !dr.IsNull("Opis10")) x.opis10 = dr["Opis10"].ToString(); } catch { }
            try { if (k.Contains("PodstawaPrawna") && !dr.IsNull("PodstawaPrawna")) x.podstawaPrawna = dr["PodstawaPrawna"].ToString(); } catch { }
            try { if (k.Contains("LLMMDD") && !dr.IsNull("LLMMDD")) x.lLMMDD = dr["LLMMDD"].ToString(); } catch { }
            try { if (k.Contains("DataUrodzCzR") && !dr.IsNull("DataUrodzCzR")) x.dataUrodzCzR = (DateTime?)Convert.ToDateTime(dr["DataUrodzCzR"]); } catch { }
            try { if (k.Contains("NazwiskoImieCzR") && !dr.IsNull("NazwiskoImieCzR")) x.nazwiskoImieCzR = dr["NazwiskoImieCzR"].ToString(); } catch { }
            try { if (k.Contains("PokrewienstwoCzR") && !dr.IsNull("PokrewienstwoCzR")) x.pokrewienstwoCzR = (char?)dr["PokrewienstwoCzR"].ToString()[0]; } catch { }
            try { if (k.Contains("WyPrywatne") && !dr.IsNull("WyPrywatne")) x.wyPrywatne = (bool?)Convert.ToBoolean(dr["WyPrywatne"]); } catch { }
            try { if (k.Contains("WniosekData") && !dr.IsNull("WniosekData")) x.wniosekData = (DateTime?)Convert.ToDateTime(dr["WniosekData"]); } catch { }
            try { if (k.Contains("WniosekAkceptacja") && !dr.IsNull("WniosekAkceptacja")) x.wniosekAkceptacja = (bool?)Convert.ToBoolean(dr["WniosekAkceptacja"]); } catch { }
            try { if (k.Contains("WniosekDataAkcept") && !dr.IsNull("WniosekDataAkcept")) x.wniosekDataAkcept = (DateTime?)Convert.ToDateTime(dr["WniosekDataAkcept"]); } catch { }
            try { if (k.Contains("WniosekOperAkcept") && !dr.IsNull("WniosekOperAkcept")) x.wniosekOperAkcept = dr["WniosekOperAkcept"].ToString(); } catch { }
            // These two fields are filled only here; the write methods take the login and server
            // time instead.
            try { if (k.Contains("Oper") && !dr.IsNull("Oper")) x.oper = dr["Oper"].ToString(); } catch { }
            try { if (k.Contains("DataCzas") && !dr.IsNull("DataCzas")) x.dataCzas = (DateTime?)Convert.ToDateTime(dr["DataCzas"]); } catch { }
            // For a non-null row the result is always an object, even one with every field null
            // when no known column is present.
            return x;
        }

        /// <summary>Przekształca wiersze tabeli w tablicę obiektów.</summary>
        internal static KPAbsenc[] DataTable2KPAbsenc(DataTable dt)
        {
            // The array length equals the row count, so an empty table gives an empty array, not
            // null.
            KPAbsenc[] wynik = new KPAbsenc[dt.Rows.Count];
            // Objects keep row order, so callers get absences in the order their SQL set.
            for (int i = 0; i < dt.Rows.Count; i++) wynik[i] = DataRow2KPAbsenc(dt.Rows[i]);
            return wynik;
        }

        /// <summary>Absencje przecinające miesiąc do eksportu (kolumny wg położenia: rodzaj id, id, kod, nazwisko, imię, od dnia, od godz., do dnia, do godz., anulowana).</summary>
        public static DataTable FEPA_EksportAbcencji(DateTime miesiac)
        {
            // Builds the first of the month from any day in it, without the time. For example, day
            // 17 of a 30-day month gives the 1st here and the 30th as the end below.
            DateTime od = new DateTime(miesiac.Year, miesiac.Month, 1);
            // The columns are unnamed expressions and are read by position. Being an inner join,
            // it returns only people registered in XKOP under 'XKP' with a matching NrEwid.
            // Missing hours export the day itself, a null cancellation flag exports as 0, and
            // cancelled absences are included.
            return baza.PolDajDT_DA("select 'EWID', a.NrEwid, a.KodAbsencji, x.Nazwisko, x.Imie1, a.DataOd, coalesce(a.GodzRozpocz, a.DataOd), a.DataDo, coalesce(a.GodzZakoncz, a.DataDo), coalesce(a.Anulowanie, 0)"
                + " from KPAbsenc a join XKOP x on x.SySlow='XKP' AND x.NrEwid=a.NrEwid where a.DataOd<=@1 AND a.DataDo>=@0 order by a.NrEwid, a.DataOd",
                od, DbType.DateTime, 8, od.AddMonths(1).AddDays(-1), DbType.DateTime, 8);
        }

        #region IKlasaDziedzinowa
        /// <summary>
        /// These interface members return fixed values (no object, false, empty description, empty
        /// key); no lookup by key happens through them.
        /// </summary>
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return null; }
        public bool I_SprawdzPoprawnosc(string klucz) { return false; }
        public string I_PobierzOpis(string klucz) { return ""; }
        public string I_DajKlucz() { return ""; }
        #endregion

        /// <summary>Nowa absencja: typ umowy, nr ewidencyjny, nr absencji i kod absencji (pozostałe pola puste).</summary>
        public KPAbsenc(char? typUmowy, int? nrEwid, int? nrAbsencji, string kodAbsencji)
        {
            // Sets only the key and the absence code; all other fields stay null. If nrAbsencji is
            // null, DopiszMod assigns a number later.
            this.typUmowy = typUmowy;
            this.nrEwid = nrEwid;
            this.nrAbsencji = nrAbsencji;
            this.kodAbsencji = kodAbsencji;
        }

        /// <summary>Kopia absencji.</summary>
        public KPAbsenc(KPAbsenc wzor)
        {
            // Reflection copies every public instance field, so a field added later is copied
            // without changing this constructor. Nullable values are copied by value, and strings
            // are shared, which is harmless because they cannot change.
            foreach (System.Reflection.FieldInfo p in typeof(KPAbsenc).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
                p.SetValue(this, p.GetValue(wzor));
        }

        /// <summary>Parametry wspólne: typ umowy, nr ewid., nr umowy.</summary>
        private static object[] Umowa(UmowaIdentyfikator umowa)
        {
            // Returns three triplets bound as @0 TypUmowy, @1 NrEwid and @2 NrUmowy. A null
            // contract number binds as an empty string of size 1 and so matches only rows with an
            // empty NrUmowy.
            return new object[] { umowa.TypUmowyKod, DbType.StringFixedLength, 1, umowa.NrEwid, DbType.Int32, 4,
                umowa.NrUmowy ?? "", DbType.AnsiString, Math.Max(1, (umowa.NrUmowy ?? "").Length) };
        }

        private static object[] Polacz(object[] a, params object[] b)
        {
            object[] w = new object[a.Length + b.Length];
            a.CopyTo(w, 0);
            b.CopyTo(w, a.Length);
            return w;
        }

        /// <summary>
        /// Absencja umowy (nr umowy, typ, nr ewid.) obejmująca podany dzień; podstDodat '\0' - dowolna
        /// podstawowa/dodatkowa. Brak - null.
        /// </summary>
        public static KPAbsenc DajObiekt(string nrUmowy, char typUmowy, int nrEwid, DateTime dzien, char podstDodat)
        {
            // The podstDodat triplet is always passed as @4, but the SQL refers to it only when a
            // filter is wanted; with '\0' it goes unused. The single day dzien fills both @3
            // tests, so the absence must start on or before it and end on or after it.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPAbsenc where NrUmowy=@0 AND TypUmowy=@1 AND NrEwid=@2 AND DataOd<=@3 AND DataDo>=@3"
                + (podstDodat == '\0' ? "" : " AND PodstDodat=@4") + " order by DataOd, NrAbsencji",
                nrUmowy ?? "", DbType.AnsiString, Math.Max(1, (nrUmowy ?? "").Length), typUmowy, DbType.StringFixedLength, 1,
                nrEwid, DbType.Int32, 4, dzien.Date, DbType.DateTime, 8, podstDodat, DbType.StringFixedLength, 1);
            // When several absences match, the result is the earliest by DataOd and then by the
            // lowest NrAbsencji.
            return dt.Rows.Count > 0 ? DataRow2KPAbsenc(dt.Rows[0]) : null;
        }

        /// <summary>
        /// Dopisuje absencję pod kolejnym wolnym numerem absencji osoby (gdy numer nie jest podany
        /// albo jest już zajęty) i zwraca wiersz zapisany w bazie.
        /// </summary>
        public DataRow DopiszMod()
        {
            // A new number is chosen when none is set or the set one is taken. For example,
            // existing numbers 1, 2 and 5 give 6, so gaps are not reused. CzyIstnieje counts
            // cancelled rows too, and nrEwid and typUmowy must be set, because .Value throws
            // InvalidOperationException on null.
            if (nrAbsencji == null || CzyIstnieje(typUmowy, nrEwid, nrAbsencji))
                nrAbsencji = DajKolejnyNumerAbsencji(nrEwid.Value, typUmowy.Value);
            // Dopisz writes the number decided above.
            Dopisz();
            // Reading the row back returns what the server stored, including the Oper login and
            // the DataCzas set by GetDate, which the object does not hold.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPAbsenc where TypUmowy=@0 AND NrEwid=@1 AND NrAbsencji=@2",
                typUmowy.Value, DbType.StringFixedLength, 1, nrEwid.Value, DbType.Int32, 4, nrAbsencji.Value, DbType.Int32, 4);
            // Gives null only if the row just written cannot be read back.
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        /// <summary>Czy istnieje absencja o kluczu obiektu.</summary>
        public static bool CzyIstnieje(KPAbsenc absencja)
        {
            // A null absence gives false without a query.
            return absencja != null && CzyIstnieje(absencja.typUmowy, absencja.nrEwid, absencja.nrAbsencji);
        }

        /// <summary>Czy osoba ma (w danym typie umów) absencję zachodzącą na okres od-do.</summary>
        public static bool CzyIstnieje(char? typUmowy, int? nrEwid, DateTime dataOd, DateTime dataDo)
        {
            // Overlap test with dataOd at @2 and dataDo at @3, times dropped. There is no
            // Anulowanie filter, so cancelled absences count too. For example, an absence on days
            // 1 to 10 against a period of days 10 to 20 overlaps by one day and gives true.
            return baza.PolDajInt("select count(*) from KPAbsenc where TypUmowy=@0 AND NrEwid=@1 AND DataOd<=@3 AND DataDo>=@2",
                typUmowy == null ? DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1,
                nrEwid == null ? DBNull.Value : (object)nrEwid.Value, DbType.Int32, 4,
                dataOd.Date, DbType.DateTime, 8, dataDo.Date, DbType.DateTime, 8) > 0;
        }

        /// <summary>Kolejny wolny numer absencji osoby w typie umów (największy + 1).</summary>
        public static int DajKolejnyNumerAbsencji(int nrEwid, char typUmowy)
        {
            // Numbering spans all absence codes of the person and contract type, cancelled rows
            // included. With no rows, coalesce gives 0 and the result is 1.
            return baza.PolDajInt("select coalesce(max(NrAbsencji), 0) + 1 from KPAbsenc where NrEwid=@0 AND TypUmowy=@1",
                nrEwid, DbType.Int32, 4, typUmowy, DbType.StringFixedLength, 1);
        }

        /// <summary>Wczytuje absencje osoby do tabeli "KPAbsenc" podanego DataSet (wg daty rozpoczęcia).</summary>
        public static DataSet DajWszystkoNrEwid(int nrEwid, DataSet ds)
        {
            // Clearing first removes rows left from an earlier load of this table.
            if (ds.Tables.Contains("KPAbsenc")) ds.Tables["KPAbsenc"].Clear();
            // Newest first: by descending start date, and among absences starting the same day,
            // the highest number first.
            baza.PolDajDS_DA("select " + Kolumny + " from KPAbsenc where NrEwid=@0 order by DataOd desc, NrAbsencji desc", "KPAbsenc", ds,
                nrEwid, DbType.Int32, 4);
            // Returns the same DataSet that was passed in.
            return ds;
        }

        /// <summary>Wszystkie absencje pracownika wg daty rozpoczęcia rosnąco.</summary>
        public static DataSet DajWszystkoNrEwidDataOdRosnaco(int nrEwid, DataSet ds)
        {
            // Cleared for the same reason as in DajWszystkoNrEwid.
            if (ds.Tables.Contains("KPAbsenc")) ds.Tables["KPAbsenc"].Clear();
            // Oldest first, with ties broken by the lowest number. Cancelled absences are included
            // here as well.
            baza.PolDajDS_DA("select " + Kolumny + " from KPAbsenc where NrEwid=@0 order by DataOd, NrAbsencji", "KPAbsenc", ds,
                nrEwid, DbType.Int32, 4);
            return ds;
        }

        /// <summary>Absencje umowy zachodzące na okres od-do (bez anulowanych, gdy bezAnulowanych), wg daty rozpoczęcia.</summary>
        public static KPAbsenc[] DajAbsencjeWOkresie(UmowaIdentyfikator umowa, DateTime dataOd, DateTime dataDo, bool bezAnulowanych)
        {
            // Umowa supplies @0 to @2, and Polacz appends the bounds as @3 dataOd and @4 dataDo.
            // The cancellation filter is added only when bezAnulowanych is true.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPAbsenc where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2 AND DataOd<=@4 AND DataDo>=@3"
                + (bezAnulowanych ? " AND (Anulowanie is null OR Anulowanie=0)" : "") + " order by DataOd, NrAbsencji",
                Polacz(Umowa(umowa), dataOd.Date, DbType.DateTime, 8, dataDo.Date, DbType.DateTime, 8));
            // An empty result gives an empty array.
            return DataTable2KPAbsenc(dt);
        }

        /// <summary>Absencje osoby w typie umów i umowie podstawowej/dodatkowej zachodzące na okres od-do.</summary>
        public static KPAbsenc[] DajAbsencjeWOkresie(int nrEwid, char typUmowy, char podstDodat, DateTime dataOd, DateTime dataDo, bool bezAnulowanych)
        {
            // Uses the same overlap and optional cancellation filter, but selects by person,
            // contract type and podstDodat instead of one contract number. Absences of every
            // contract in that group are returned.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPAbsenc where NrEwid=@0 AND TypUmowy=@1 AND PodstDodat=@2 AND DataOd<=@4 AND DataDo>=@3"
                + (bezAnulowanych ? " AND (Anulowanie is null OR Anulowanie=0)" : "") + " order by DataOd, NrAbsencji",
                nrEwid, DbType.Int32, 4, typUmowy, DbType.StringFixedLength, 1, podstDodat, DbType.StringFixedLength, 1,
                dataOd.Date, DbType.DateTime, 8, dataDo.Date, DbType.DateTime, 8);
            return DataTable2KPAbsenc(dt);
        }

        /// <summary>Nieanulowane absencje umowy obejmujące dzień.</summary>
        public static KPAbsenc[] DajAbsencjeNaDzien(UmowaIdentyfikator umowa, DateTime dzien)
        {
            // The day serves as both bounds, so only absences covering that day come back;
            // cancelled ones are always left out.
            return DajAbsencjeWOkresie(umowa, dzien, dzien, true);
        }

        /// <summary>Jak niżej, grupa umów podana kodem tekstowym ('P'/'D').</summary>
        public static KPAbsenc[] DajAbsencjeBezAnulowanychDlaTypuWRoku(char typUmowy, int nrEwid, string podstDodat, string typSkPl, int rok)
        {
            // Uses only the first character of podstDodat: "P" gives 'P'. An empty string makes
            // [0] throw IndexOutOfRangeException, and null throws NullReferenceException.
            return DajAbsencjeBezAnulowanychDlaTypuWRoku(typUmowy, nrEwid, podstDodat[0], typSkPl, rok);
        }

        /// <summary>Nieanulowane absencje osoby w roku, których składnik (kod absencji) jest danego typu.</summary>
        public static KPAbsenc[] DajAbsencjeBezAnulowanychDlaTypuWRoku(char typUmowy, int nrEwid, char podstDodat, string typSkPl, int rok)
        {
            // The subquery keeps absences whose code is a pay component of type typSkPl in
            // XSlSkPl; a null typSkPl binds as an empty string. The year runs from the first to
            // the last day at midnight and is tested as overlap, so an absence spanning the turn
            // of the year counts in both years.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPAbsenc where TypUmowy=@0 AND NrEwid=@1 AND PodstDodat=@2"
                + " AND KodAbsencji in (select KodSkl from XSlSkPl where TypSkPl=@3) AND DataOd<=@5 AND DataDo>=@4"
                + " AND (Anulowanie is null OR Anulowanie=0) order by DataOd, NrAbsencji",
                typUmowy, DbType.StringFixedLength, 1, nrEwid, DbType.Int32, 4, podstDodat, DbType.StringFixedLength, 1,
                typSkPl ?? "", DbType.AnsiString, Math.Max(1, (typSkPl ?? "").Length),
                new DateTime(rok, 1, 1), DbType.DateTime, 8, new DateTime(rok, 12, 31), DbType.DateTime, 8);
            // Rows come back ordered by DataOd, then NrAbsencji.
            return DataTable2KPAbsenc(dt);
        }

        /// <summary>Numer nieanulowanej absencji osoby o kodzie obejmującej dzień; brak - 0.</summary>
        public static int DajNrAbsencjiNaDzien(int nrEwid, DateTime dzien, string kodAbsencji)
        {
            // Returns the lowest number when several non-cancelled absences with the code cover
            // the day, and 0 when none do. There is no TypUmowy filter, so every contract type is
            // considered.
            return baza.PolDajInt("select coalesce(min(NrAbsencji), 0) from KPAbsenc where NrEwid=@0 AND KodAbsencji=@1 AND DataOd<=@2 AND DataDo>=@2"
                + " AND (Anulowanie is null OR Anulowanie=0)",
                nrEwid, DbType.Int32, 4, kodAbsencji ?? "", DbType.AnsiString, Math.Max(1, (kodAbsencji ?? "").Length), dzien.Date, DbType.DateTime, 8);
        }

        /// <summary>Numer nieanulowanej absencji osoby o kodzie zachodzącej na okres od-do; brak - 0.</summary>
        public static int DajNrAbsencjiDlaOkresu(int nrEwid, DateTime dataOd, DateTime dataDo, string kodAbsencji)
        {
            // Works like DajNrAbsencjiNaDzien but tests overlap with the period, @2 dataOd and @3
            // dataDo. For example, absences numbered 4 and 7 that both overlap give 4.
            return baza.PolDajInt("select coalesce(min(NrAbsencji), 0) from KPAbsenc where NrEwid=@0 AND KodAbsencji=@1 AND DataOd<=@3 AND DataDo>=@2"
                + " AND (Anulowanie is null OR Anulowanie=0)",
                nrEwid, DbType.Int32, 4, kodAbsencji ?? "", DbType.AnsiString, Math.Max(1, (kodAbsencji ?? "").Length),
                dataOd.Date, DbType.DateTime, 8, dataDo.Date, DbType.DateTime, 8);
        }

        /// <summary>Przepisuje znacznik umowy podstawowej/dodatkowej na absencje umowy (po jego zmianie w umowie).</summary>
        public static void ZmienPodstDodat(int? nrEwid, char? typUmowy, string nrUmowy, char? podstDodat)
        {
            // Updates every absence of the contract, cancelled ones included. A null nrUmowy binds
            // as an empty string, so only rows with an empty NrUmowy change; a null podstDodat
            // writes DBNull.
            baza.PolBezW("update KPAbsenc set PodstDodat=@0 where NrEwid=@1 AND TypUmowy=@2 AND NrUmowy=@3",
                podstDodat == null ? DBNull.Value : (object)podstDodat.Value, DbType.StringFixedLength, 1,
                nrEwid == null ? DBNull.Value : (object)nrEwid.Value, DbType.Int32, 4,
                typUmowy == null ? DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1,
                nrUmowy ?? "", DbType.AnsiString, Math.Max(1, (nrUmowy ?? "").Length));
        }
    }
}
