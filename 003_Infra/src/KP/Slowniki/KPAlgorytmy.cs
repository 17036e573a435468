// Klasa dziedzinowa tabeli KPAlgorytmy (drzewo obliczeń płac: algorytm o numerze ze słownika
// KPSlAlgorytm wyliczający składnik z podstawy, dla systemu wynagradzania, z wartościami
// parametrów), w układzie pozostałych klas dziedzinowych KP. Brakowała w częściach; kolumny z
// przypisań i odczytów wywołujących (CntrlKPAlgorytmy, FrmKPAlgorytmyDM, CntrlListaPlac), metody z wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// Algorytm obliczenia składnika (tabela KPAlgorytmy); klucz: IdAlgorytmu.
    /// </summary>
    [InitDb, InitUpr]
    public class KPAlgorytmy : IKlasaDziedzinowa
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Ustawia obiekt uprawnień na rzecz klasy.</summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPAlgorytmy w kolejności zapytań.</summary>
        internal const string Kolumny = "IdAlgorytmu, NrAlgorytmu, SysWynagr, KodSkladn, KodSklPodstawy, KodSklIlosc, Aktywny, IloscMcyWstecz, McStartowyPrzesun, OkresKontrolny, SposobSumowania, KontrolujWynik, SklPodstawyJestMnoznikiem, SklZakresuWyniku, WagaOpis, WagaWyrazenie, Wart_Par1, Wart_Par2, Wart_Par3, Wart_Par4, Wart_Par5, Wart_Par6, Wart_Par7, Wart_Par8, Oper, DataCzas";

        /// <summary>
        /// Every field is nullable. A null is written as a database NULL by Dopisz and Modyfikuj,
        /// and DataRow2KPAlgorytmy leaves a field null when its column is missing, NULL or
        /// unreadable. Dopisz sends this id as given and does not generate one.
        /// </summary>
        public int? idAlgorytmu = null;
        /// <summary>
        /// Several rows may share a number, which is why DajAlgorytmyDlaNrAlg returns an array.
        /// </summary>
        public int? nrAlgorytmu = null;
        public string sysWynagr = null;
        /// <summary>
        /// The component this algorithm computes. One component can have several rows, told apart
        /// for example by NrAlgorytmu or SysWynagr in the lookups below.
        /// </summary>
        public string kodSkladn = null;
        /// <summary>
        /// Together with kodSklIlosc and the eight parameter values, this is matched by
        /// DajAlgorytmyZalezneOdSkladnika.
        /// </summary>
        public string kodSklPodstawy = null;
        public string kodSklIlosc = null;
        public bool? aktywny = null;
        public int? iloscMcyWstecz = null;
        public int? mcStartowyPrzesun = null;
        /// <summary>
        /// Written as a one-character fixed-length value. On reading, only the first character of
        /// the column text is kept.
        /// </summary>
        public char? okresKontrolny = null;
        public char? sposobSumowania = null;
        public bool? kontrolujWynik = null;
        public bool? sklPodstawyJestMnoznikiem = null;
        public string sklZakresuWyniku = null;
        public string wagaOpis = null;
        public string wagaWyrazenie = null;
        /// <summary>
        /// Parameter values are kept as text, and DajAlgorytmyZalezneOdSkladnika compares them with
        /// component codes.
        /// </summary>
        public string wart_Par1 = null;
        public string wart_Par2 = null;
        public string wart_Par3 = null;
        public string wart_Par4 = null;
        public string wart_Par5 = null;
        public string wart_Par6 = null;
        public string wart_Par7 = null;
        public string wart_Par8 = null;
        /// <summary>
        /// These two are read back from the table, but Dopisz and Modyfikuj write the operator's
        /// login and the server time in their place.
        /// </summary>
        public string oper = null;
        public DateTime? dataCzas = null;

        /// <summary>
        /// Creates an object with all fields null, which DataRow2KPAlgorytmy then fills one field
        /// at a time.
        /// </summary>
        public KPAlgorytmy() { }

        /// <summary>
        /// Takes the values in the same order as the Kolumny list.
        /// </summary>
        public KPAlgorytmy(int? idAlgorytmu, int? nrAlgorytmu, string sysWynagr, string kodSkladn, string kodSklPodstawy, string kodSklIlosc, bool? aktywny, int? iloscMcyWstecz, int? mcStartowyPrzesun, char? okresKontrolny, char? sposobSumowania, bool? kontrolujWynik, bool? sklPodstawyJestMnoznikiem, string sklZakresuWyniku, string wagaOpis, string wagaWyrazenie, string wart_Par1, string wart_Par2, string wart_Par3, string wart_Par4, string wart_Par5, string wart_Par6, string wart_Par7, string wart_Par8, string oper, DateTime? dataCzas)
        {
            this.idAlgorytmu = idAlgorytmu;
            this.nrAlgorytmu = nrAlgorytmu;
            this.sysWynagr = sysWynagr;
            this.kodSkladn = kodSkladn;
            this.kodSklPodstawy = kodSklPodstawy;
            this.kodSklIlosc = kodSklIlosc;
            this.aktywny = aktywny;
            this.iloscMcyWstecz = iloscMcyWstecz;
            this.mcStartowyPrzesun = mcStartowyPrzesun;
            this.okresKontrolny = okresKontrolny;
            this.sposobSumowania = sposobSumowania;
            this.kontrolujWynik = kontrolujWynik;
            this.sklPodstawyJestMnoznikiem = sklPodstawyJestMnoznikiem;
            this.sklZakresuWyniku = sklZakresuWyniku;
            this.wagaOpis = wagaOpis;
            this.wagaWyrazenie = wagaWyrazenie;
            this.wart_Par1 = wart_Par1;
            this.wart_Par2 = wart_Par2;
            this.wart_Par3 = wart_Par3;
            this.wart_Par4 = wart_Par4;
            this.wart_Par5 = wart_Par5;
            this.wart_Par6 = wart_Par6;
            this.wart_Par7 = wart_Par7;
            this.wart_Par8 = wart_Par8;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>Pobiera wszystkie wiersze tabeli KPAlgorytmy do DataSet (tabela "KPAlgorytmy", klucz główny ustawiony).</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            // Fills the table named KPAlgorytmy in the given data set. The key is set afterwards
            // so that rows can be found by IdAlgorytmu.
            baza.PolDajDS_DA("select " + Kolumny + " from KPAlgorytmy", "KPAlgorytmy", ds);
            DataTable dt = ds.Tables["KPAlgorytmy"];
            dt.PrimaryKey = new DataColumn[] { dt.Columns["IdAlgorytmu"] };
            return ds;
        }

        /// <summary>Pobiera wiersz o podanym kluczu; brak - null.</summary>
        public static KPAlgorytmy DajObiekt(int? idAlgorytmu)
        {
            // A null id is sent as DBNull. Under standard SQL null comparison no row matches, so
            // the method returns null.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPAlgorytmy where IdAlgorytmu=@0", idAlgorytmu == null ? System.DBNull.Value : (object)idAlgorytmu.Value, DbType.Int32, 4);
            return dt.Rows.Count > 0 ? DataRow2KPAlgorytmy(dt.Rows[0]) : null;
        }

        /// <summary>Czy istnieje wiersz o podanym kluczu.</summary>
        public static bool CzyIstnieje(int? idAlgorytmu)
        {
            // Counts the matching rows. A null id matches nothing in the same way and gives false.
            return baza.PolDajInt("select count(*) from KPAlgorytmy where IdAlgorytmu=@0", idAlgorytmu == null ? System.DBNull.Value : (object)idAlgorytmu.Value, DbType.Int32, 4) > 0;
        }

        /// <summary>Dopisuje wiersz do tabeli KPAlgorytmy; Oper - login operatora, DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            // Each field goes in as a value, DbType and size triple. Nulls become DBNull, text
            // size is its length but at least 1, integers use size 4, and flags and chars use size
            // 1. Oper is the login from SetUprawnienia, or a single space when none was set.
            // DataCzas comes from the server's GetDate(), so the dataCzas field is not written.
            baza.PolBezW("insert into KPAlgorytmy(IdAlgorytmu, NrAlgorytmu, SysWynagr, KodSkladn, KodSklPodstawy, KodSklIlosc, Aktywny, IloscMcyWstecz, McStartowyPrzesun, OkresKontrolny, SposobSumowania, KontrolujWynik, SklPodstawyJestMnoznikiem, SklZakresuWyniku, WagaOpis, WagaWyrazenie, Wart_Par1, Wart_Par2, Wart_Par3, Wart_Par4, Wart_Par5, Wart_Par6, Wart_Par7, Wart_Par8, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, GetDate())", idAlgorytmu == null ? System.DBNull.Value : (object)idAlgorytmu.Value, DbType.Int32, 4, nrAlgorytmu == null ? System.DBNull.Value : (object)nrAlgorytmu.Value, DbType.Int32, 4, sysWynagr == null ? System.DBNull.Value : (object)sysWynagr, DbType.AnsiString, sysWynagr == null ? 1 : Math.Max(1, sysWynagr.Length), kodSkladn == null ? System.DBNull.Value : (object)kodSkladn, DbType.AnsiString, kodSkladn == null ? 1 : Math.Max(1, kodSkladn.Length), kodSklPodstawy == null ? System.DBNull.Value : (object)kodSklPodstawy, DbType.AnsiString, kodSklPodstawy == null ? 1 : Math.Max(1, kodSklPodstawy.Length), kodSklIlosc == null ? System.DBNull.Value : (object)kodSklIlosc, DbType.AnsiString, kodSklIlosc == null ? 1 : Math.Max(1, kodSklIlosc.Length), aktywny == null ? System.DBNull.Value : (object)aktywny.Value, DbType.Boolean, 1, iloscMcyWstecz == null ? System.DBNull.Value : (object)iloscMcyWstecz.Value, DbType.Int32, 4, mcStartowyPrzesun == null ? System.DBNull.Value : (object)mcStartowyPrzesun.Value, DbType.Int32, 4, okresKontrolny == null ? System.DBNull.Value : (object)okresKontrolny.Value, DbType.StringFixedLength, 1, sposobSumowania == null ? System.DBNull.Value : (object)sposobSumowania.Value, DbType.StringFixedLength, 1, kontrolujWynik == null ? System.DBNull.Value : (object)kontrolujWynik.Value, DbType.Boolean, 1, sklPodstawyJestMnoznikiem == null ? System.DBNull.Value : (object)sklPodstawyJestMnoznikiem.Value, DbType.Boolean, 1, sklZakresuWyniku == null ? System.DBNull.Value : (object)sklZakresuWyniku, DbType.AnsiString, sklZakresuWyniku == null ? 1 : Math.Max(1, sklZakresuWyniku.Length), wagaOpis == null ? System.DBNull.Value : (object)wagaOpis, DbType.AnsiString, wagaOpis == null ? 1 : Math.Max(1, wagaOpis.Length), wagaWyrazenie == null ? System.DBNull.Value : (object)wagaWyrazenie, DbType.AnsiString, wagaWyrazenie == null ? 1 : Math.Max(1, wagaWyrazenie.Length), wart_Par1 == null ? System.DBNull.Value : (object)wart_Par1, DbType.AnsiString, wart_Par1 == null ? 1 : Math.Max(1, wart_Par1.Length), wart_Par2 == null ? System.DBNull.Value : (object)wart_Par2, DbType.AnsiString, wart_Par2 == null ? 1 : Math.Max(1, wart_Par2.Length), wart_Par3 == null ? System.DBNull.Value : (object)wart_Par3, DbType.AnsiString, wart_Par3 == null ? 1 : Math.Max(1, wart_Par3.Length), wart_Par4 == null ? System.DBNull.Value : (object)wart_Par4, DbType.AnsiString, wart_Par4 == null ? 1 : Math.Max(1, wart_Par4.Length), wart_Par5 == null ? System.DBNull.Value : (object)wart_Par5, DbType.AnsiString, wart_Par5 == null ? 1 : Math.Max(1, wart_Par5.Length), wart_Par6 == null ? System.DBNull.Value : (object)wart_Par6, DbType.AnsiString, wart_Par6 == null ? 1 : Math.Max(1, wart_Par6.Length), wart_Par7 == null ? System.DBNull.Value : (object)wart_Par7, DbType.AnsiString, wart_Par7 == null ? 1 : Math.Max(1, wart_Par7.Length), wart_Par8 == null ? System.DBNull.Value : (object)wart_Par8, DbType.AnsiString, wart_Par8 == null ? 1 : Math.Max(1, wart_Par8.Length), upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : Math.Max(1, upr.Login.Length));
            // Returns true once PolBezW returns, and any exception it throws passes to the caller.
            return true;
        }

        /// <summary>Zapisuje zmiany wiersza o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            // Uses the same triples as Dopisz, but the key is the last parameter (@24) and appears
            // only in the where clause, so the id itself is never changed here. With a null id, no
            // row is updated.
            baza.PolBezW("update KPAlgorytmy set NrAlgorytmu=@0, SysWynagr=@1, KodSkladn=@2, KodSklPodstawy=@3, KodSklIlosc=@4, Aktywny=@5, IloscMcyWstecz=@6, McStartowyPrzesun=@7, OkresKontrolny=@8, SposobSumowania=@9, KontrolujWynik=@10, SklPodstawyJestMnoznikiem=@11, SklZakresuWyniku=@12, WagaOpis=@13, WagaWyrazenie=@14, Wart_Par1=@15, Wart_Par2=@16, Wart_Par3=@17, Wart_Par4=@18, Wart_Par5=@19, Wart_Par6=@20, Wart_Par7=@21, Wart_Par8=@22, Oper=@23, DataCzas=GetDate() where IdAlgorytmu=@24", nrAlgorytmu == null ? System.DBNull.Value : (object)nrAlgorytmu.Value, DbType.Int32, 4, sysWynagr == null ? System.DBNull.Value : (object)sysWynagr, DbType.AnsiString, sysWynagr == null ? 1 : Math.Max(1, sysWynagr.Length), kodSkladn == null ? System.DBNull.Value : (object)kodSkladn, DbType.AnsiString, kodSkladn == null ? 1 : Math.Max(1, kodSkladn.Length), kodSklPodstawy == null ? System.DBNull.Value : (object)kodSklPodstawy, DbType.AnsiString, kodSklPodstawy == null ? 1 : Math.Max(1, kodSklPodstawy.Length), kodSklIlosc == null ? System.DBNull.Value : (object)kodSklIlosc, DbType.AnsiString, kodSklIlosc == null ? 1 : Math.Max(1, kodSklIlosc.Length), aktywny == null ? System.DBNull.Value : (object)aktywny.Value, DbType.Boolean, 1, iloscMcyWstecz == null ? System.DBNull.Value : (object)iloscMcyWstecz.Value, DbType.Int32, 4, mcStartowyPrzesun == null ? System.DBNull.Value : (object)mcStartowyPrzesun.Value, DbType.Int32, 4, okresKontrolny == null ? System.DBNull.Value : (object)okresKontrolny.Value, DbType.StringFixedLength, 1, sposobSumowania == null ? System.DBNull.Value : (object)sposobSumowania.Value, DbType.StringFixedLength, 1, kontrolujWynik == null ? System.DBNull.Value : (object)kontrolujWynik.Value, DbType.Boolean, 1, sklPodstawyJestMnoznikiem == null ? System.DBNull.Value : (object)sklPodstawyJestMnoznikiem.Value, DbType.Boolean, 1, sklZakresuWyniku == null ? System.DBNull.Value : (object)sklZakresuWyniku, DbType.AnsiString, sklZakresuWyniku == null ? 1 : Math.Max(1, sklZakresuWyniku.Length), wagaOpis == null ? System.DBNull.Value : (object)wagaOpis, DbType.AnsiString, wagaOpis == null ? 1 : Math.Max(1, wagaOpis.Length), wagaWyrazenie == null ? System.DBNull.Value : (object)wagaWyrazenie, DbType.AnsiString, wagaWyrazenie == null ? 1 : Math.Max(1, wagaWyrazenie.Length), wart_Par1 == null ? System.DBNull.Value : (object)wart_Par1, DbType.AnsiString, wart_Par1 == null ? 1 : Math.Max(1, wart_Par1.Length), wart_Par2 == null ? System.DBNull.Value : (object)wart_Par2, DbType.AnsiString, wart_Par2 == null ? 1 : Math.Max(1, wart_Par2.Length), wart_Par3 == null ? System.DBNull.Value : (object)wart_Par3, DbType.AnsiString, wart_Par3 == null ? 1 : Math.Max(1, wart_Par3.Length), wart_Par4 == null ? System.DBNull.Value : (object)wart_Par4, DbType.AnsiString, wart_Par4 == null ? 1 : Math.Max(1, wart_Par4.Length), wart_Par5 == null ? System.DBNull.Value : (object)wart_Par5, DbType.AnsiString, wart_Par5 == null ? 1 : Math.Max(1, wart_Par5.Length), wart_Par6 == null ? System.DBNull.Value : (object)wart_Par6, DbType.AnsiString, wart_Par6 == null ? 1 : Math.Max(1, wart_Par6.Length), wart_Par7 == null ? System.DBNull.Value : (object)wart_Par7, DbType.AnsiString, wart_Par7 == null ? 1 : Math.Max(1, wart_Par7.Length), wart_Par8 == null ? System.DBNull.Value : (object)wart_Par8, DbType.AnsiString, wart_Par8 == null ? 1 : Math.Max(1, wart_Par8.Length), upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : Math.Max(1, upr.Login.Length), idAlgorytmu == null ? System.DBNull.Value : (object)idAlgorytmu.Value, DbType.Int32, 4);
            // The result does not depend on whether any row matched the key.
            return true;
        }

        /// <summary>Usuwa wiersz o kluczu obiektu (najpierw zapisuje operatora usuwającego, w jednej transakcji).</summary>
        public bool Usun()
        {
            // The update before the delete stamps the row with the deleting operator and time
            // inside the same transaction, so if the delete fails the stamp is rolled back too.
            baza.OtworzPolaczenie();
            bool czyTransakcja = baza.OtworzTransakcje();
            try
            {
                this.Modyfikuj();
                // Deletes by the same key, so a null id deletes nothing.
                baza.PolBezW("delete from KPAlgorytmy where IdAlgorytmu=@0", idAlgorytmu == null ? System.DBNull.Value : (object)idAlgorytmu.Value, DbType.Int32, 4);
                // Commit and closing of the connection happen only when OtworzTransakcje returned
                // true. Otherwise neither the transaction nor the connection is closed here.
                if (czyTransakcja)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch
            {
                if (czyTransakcja)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                // After the rollback, when the transaction was opened here, the original exception
                // is rethrown unchanged.
                throw;
            }
            return true;
        }

        /// <summary>Przekształca wiersz (kolumny jak w tabeli KPAlgorytmy) w obiekt; brak kolumny lub wartość nie do odczytania zostawia pole puste.</summary>
        public static KPAlgorytmy DataRow2KPAlgorytmy(DataRow dr)
        {
            // A null row gives null, not an empty object.
            if (dr == null) return null;
            KPAlgorytmy x = new KPAlgorytmy();
            DataColumnCollection k = dr.Table.Columns;
            // Each column has its own try, so a missing column, a NULL or a failed conversion
            // leaves only that field null and the rest are still read.
            try { if (k.Contains("IdAlgorytmu") && !dr.IsNull("IdAlgorytmu")) x.idAlgorytmu = (int?)Convert.ToInt32(dr["IdAlgorytmu"]); } catch { }
            try { if (k.Contains("NrAlgorytmu") && !dr.IsNull("NrAlgorytmu")) x.nrAlgorytmu = (int?)Convert.ToInt32(dr["NrAlgorytmu"]); } catch { }
            try { if (k.Contains("SysWynagr") && !dr.IsNull("SysWynagr")) x.sysWynagr = dr["SysWynagr"].ToString(); } catch { }
            try { if (k.Contains("KodSkladn") && !dr.IsNull("KodSkladn")) x.kodSkladn = dr["KodSkladn"].ToString(); } catch { }
            try { if (k.Contains("KodSklPodstawy") && !dr.IsNull("KodSklPodstawy")) x.kodSklPodstawy = dr["KodSklPodstawy"].ToString(); } catch { }
            try { if (k.Contains("KodSklIlosc") && !dr.IsNull("KodSklIlosc")) x.kodSklIlosc = dr["KodSklIlosc"].ToString(); } catch { }
            try { if (k.Contains("Aktywny") && !dr.IsNull("Aktywny")) x.aktywny = (bool?)Convert.ToBoolean(dr["Aktywny"]); } catch { }
            try { if (k.Contains("IloscMcyWstecz") && !dr.IsNull("IloscMcyWstecz")) x.iloscMcyWstecz = (int?)Convert.ToInt32(dr["IloscMcyWstecz"]); } catch { }
            try { if (k.Contains("McStartowyPrzesun") && !dr.IsNull("McStartowyPrzesun")) x.mcStartowyPrzesun = (int?)Convert.ToInt32(dr["McStartowyPrzesun"]); } catch { }
            // PadRight(1) turns an empty string into one space, so indexing [0] cannot fail: ""
            // gives ' ' and "AB" gives 'A'.
            try { if (k.Contains("OkresKontrolny") && !dr.IsNull("OkresKontrolny")) x.okresKontrolny = (char?)dr["OkresKontrolny"].ToString().PadRight(1)[0]; } catch { }
            try { if (k.Contains("SposobSumowania") && !dr.IsNull("SposobSumowania")) x.sposobSumowania = (char?)dr["SposobSumowania"].ToString().PadRight(1)[0]; } catch { }
            try { if (k.Contains("KontrolujWynik") && !dr.IsNull("KontrolujWynik")) x.kontrolujWynik = (bool?)Convert.ToBoolean(dr["KontrolujWynik"]); } catch { }
            try { if (k.Contains("SklPodstawyJestMnoznikiem") && !dr.IsNull("SklPodstawyJestMnoznikiem")) x.sklPodstawyJestMnoznikiem = (bool?)Convert.ToBoolean(dr["SklPodstawyJestMnoznikiem"]); } catch { }
            try { if (k.Contains("SklZakresuWyniku") && !dr.IsNull("SklZakresuWyniku")) x.sklZakresuWyniku = dr["SklZakresuWyniku"].ToString(); } catch { }
            try { if (k.Contains("WagaOpis") && !dr.IsNull("WagaOpis")) x.wagaOpis = dr["WagaOpis"].ToString(); } catch { }
            try { if (k.Contains("WagaWyrazenie") && !dr.IsNull("WagaWyrazenie")) x.wagaWyrazenie = dr["WagaWyrazenie"].ToString(); } catch { }
            try { if (k.Contains("Wart_Par1") && !dr.IsNull("Wart_Par1")) x.wart_Par1 = dr["Wart_Par1"].ToString(); } catch { }
            try { if (k.Contains("Wart_Par2") && !dr.IsNull("Wart_Par2")) x.wart_Par2 = dr["Wart_Par2"].ToString(); } catch { }
            try { if (k.Contains("Wart_Par3") && !dr.IsNull("Wart_Par3")) x.wart_Par3 = dr["Wart_Par3"].ToString(); } catch { }
            try { if (k.Contains("Wart_Par4") && !dr.IsNull("Wart_Par4")) x.wart_Par4 = dr["Wart_Par4"].ToString(); } catch { }
            try { if (k.Contains("Wart_Par5") && !dr.IsNull("Wart_Par5")) x.wart_Par5 = dr["Wart_Par5"].ToString(); } catch { }
            try { if (k.Contains("Wart_Par6") && !dr.IsNull("Wart_Par6")) x.wart_Par6 = dr["Wart_Par6"].ToString(); } catch { }
            try { if (k.Contains("Wart_Par7") && !dr.IsNull("Wart_Par7")) x.wart_Par7 = dr["Wart_Par7"].ToString(); } catch { }
            try { if (k.Contains("Wart_Par8") && !dr.IsNull("Wart_Par8")) x.wart_Par8 = dr["Wart_Par8"].ToString(); } catch { }
            try { if (k.Contains("Oper") && !dr.IsNull("Oper")) x.oper = dr["Oper"].ToString(); } catch { }
            try { if (k.Contains("DataCzas") && !dr.IsNull("DataCzas")) x.dataCzas = (DateTime?)Convert.ToDateTime(dr["DataCzas"]); } catch { }
            return x;
        }

        /// <summary>Przekształca wiersze tabeli w tablicę obiektów.</summary>
        internal static KPAlgorytmy[] DataTable2KPAlgorytmy(DataTable dt)
        {
            // Produces one object per row in row order, and a table with no rows gives an empty
            // array.
            KPAlgorytmy[] wynik = new KPAlgorytmy[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++) wynik[i] = DataRow2KPAlgorytmy(dt.Rows[i]);
            return wynik;
        }

        #region IKlasaDziedzinowa
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return null; }
        public bool I_SprawdzPoprawnosc(string klucz) { return false; }
        public string I_PobierzOpis(string klucz) { return ""; }
        public string I_DajKlucz() { return ""; }
        #endregion

        /// <summary>
        /// Packs its arguments into one array for the query calls.
        /// </summary>
        private static object[] P(params object[] p) { return p; }
        /// <summary>
        /// Builds the value, DbType.Int32 and size 4 triple that the query methods take.
        /// </summary>
        private static object[] Liczba(int i) { return P(i, DbType.Int32, 4); }
        /// <summary>
        /// Null is sent as an empty string and the size is never below 1, so null or "" gives ("",
        /// AnsiString, 1) and "ABC" gives size 3. Together with coalesce(SysWynagr, '') in the
        /// queries, a null or empty sysWynagr matches rows whose SysWynagr is NULL or empty.
        /// </summary>
        private static object[] Tekst(string s) { return P(s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length)); }

        /// <summary>
        /// Every caller orders by IdAlgorytmu, so when several rows match the lowest id wins. No
        /// row gives null.
        /// </summary>
        private static KPAlgorytmy Pierwszy(DataTable dt)
        {
            return dt.Rows.Count > 0 ? DataRow2KPAlgorytmy(dt.Rows[0]) : null;
        }

        /// <summary>
        /// Reads the first column of each row as an int, keeping row order.
        /// </summary>
        private static int[] Identyfikatory(DataTable dt)
        {
            int[] w = new int[dt.Rows.Count];
            for (int i = 0; i < w.Length; i++) w[i] = Convert.ToInt32(dt.Rows[i][0]);
            return w;
        }

        /// <summary>Największy identyfikator algorytmu (brak algorytmów - 0).</summary>
        public static int DajMaxWartoscIdAlg()
        {
            // coalesce turns the maximum of an empty table into 0 instead of NULL.
            return baza.PolDajInt("select coalesce(max(IdAlgorytmu), 0) from KPAlgorytmy");
        }

        /// <summary>Algorytmy o numerze (ze słownika algorytmów), wg identyfikatora.</summary>
        public static KPAlgorytmy[] DajAlgorytmyDlaNrAlg(int nrAlgorytmu)
        {
            // Ordered by id, so the array runs from the lowest id up.
            return DataTable2KPAlgorytmy(baza.PolDajDT_DA("select " + Kolumny + " from KPAlgorytmy where NrAlgorytmu=@0 order by IdAlgorytmu", Liczba(nrAlgorytmu)));
        }

        /// <summary>Algorytmy o numerze ze składnikiem podstawy dla systemu wynagradzania, wg identyfikatora.</summary>
        public static KPAlgorytmy[] DajAlgorytmyDlaNrAlgKodPodstSysWynagr(int nrAlgorytmu, string kodSklPodstawy, string sysWynagr)
        {
            // All three columns use plain equality here, without coalesce. A null code or system
            // is sent as an empty string and does not match rows whose column is NULL.
            return DataTable2KPAlgorytmy(baza.PolDajDT_DA("select " + Kolumny + " from KPAlgorytmy where NrAlgorytmu=@0 AND KodSklPodstawy=@1 AND SysWynagr=@2 order by IdAlgorytmu",
                Razem(Liczba(nrAlgorytmu), Tekst(kodSklPodstawy), Tekst(sysWynagr))));
        }

        /// <summary>Algorytm o numerze wyliczający składnik w systemie wynagradzania (pusty - algorytm ogólny); brak - null.</summary>
        public static KPAlgorytmy DajAlgorytmDlaNrAlgKodSkladnikaSysWynagr(int nrAlgorytmu, string kodSkladn, string sysWynagr)
        {
            // coalesce makes a NULL SysWynagr compare as an empty string. For example, number 5,
            // code X and a null system match a row with number 5, code X and SysWynagr NULL.
            return Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPAlgorytmy where NrAlgorytmu=@0 AND KodSkladn=@1 AND coalesce(SysWynagr, '')=@2 order by IdAlgorytmu",
                Razem(Liczba(nrAlgorytmu), Tekst(kodSkladn), Tekst(sysWynagr))));
        }

        /// <summary>Algorytm o numerze wyliczający składnik z podanego składnika podstawy; brak - null.</summary>
        public static KPAlgorytmy DajAlgorytmDlaNrAlgKodSklKodSklPodstawy(int nrAlgorytmu, string kodSkladn, string kodSklPodstawy)
        {
            // Both codes use plain equality, and the lowest id wins among the matches.
            return Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPAlgorytmy where NrAlgorytmu=@0 AND KodSkladn=@1 AND KodSklPodstawy=@2 order by IdAlgorytmu",
                Razem(Liczba(nrAlgorytmu), Tekst(kodSkladn), Tekst(kodSklPodstawy))));
        }

        /// <summary>Algorytm (dowolnego numeru) wyliczający składnik w systemie wynagradzania (pusty - ogólny); brak - null.</summary>
        public static KPAlgorytmy DajObiektDlaKodSklSysWynagr(string kodSkladn, string sysWynagr)
        {
            // Any algorithm number qualifies, and the first match by id is returned.
            return Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPAlgorytmy where KodSkladn=@0 AND coalesce(SysWynagr, '')=@1 order by IdAlgorytmu",
                Razem(Tekst(kodSkladn), Tekst(sysWynagr))));
        }

        /// <summary>
        /// Algorytm wyliczający składnik z podstawy; system wynagradzania (null - dowolny) i warunek
        /// (dodatkowy warunek SQL na kolumnach KPAlgorytmy podany w kodzie programu; null - brak). Brak - null.
        /// </summary>
        public static KPAlgorytmy DajObiektDlaWarunkow(string kodSkladn, string kodSklPodstawy, string sysWynagr, string warunek)
        {
            // When sysWynagr is null the system clause is left out, so any system matches, while
            // an empty string keeps the clause and matches only NULL or empty. The third parameter
            // is passed either way. warunek is inserted in parentheses exactly as given, so a null
            // system and a null condition leave only the two code comparisons.
            return Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPAlgorytmy where KodSkladn=@0 AND KodSklPodstawy=@1"
                + (sysWynagr == null ? "" : " AND coalesce(SysWynagr, '')=@2") + (string.IsNullOrEmpty(warunek) ? "" : " AND (" + warunek + ")") + " order by IdAlgorytmu",
                Razem(Tekst(kodSkladn), Tekst(kodSklPodstawy), Tekst(sysWynagr))));
        }

        /// <summary>Czy jakiś algorytm wylicza składnik.</summary>
        public static bool CzyIstniejeAlgorytmDlaSkladnika(string kodSkladn)
        {
            // True when at least one row computes the component, under any number or system.
            return baza.PolDajInt("select count(*) from KPAlgorytmy where KodSkladn=@0", Tekst(kodSkladn)) > 0;
        }

        /// <summary>Czy algorytm wylicza składnik w systemie wynagradzania.</summary>
        public static bool CzyIstniejeAlgorytmDlaSkladnikaISysWynagr(string kodSkladn, string sysWynagr)
        {
            // The system is compared through coalesce, as in DajObiektDlaKodSklSysWynagr.
            return baza.PolDajInt("select count(*) from KPAlgorytmy where KodSkladn=@0 AND coalesce(SysWynagr, '')=@1", Razem(Tekst(kodSkladn), Tekst(sysWynagr))) > 0;
        }

        /// <summary>Czy algorytm o numerze wylicza składnik.</summary>
        public static bool CzyIstniejeAlgorytmONumerzeDlaSkladnika(int nrAlgorytmu, string kodSkladn)
        {
            // Ignores the system, so a row for any SysWynagr counts.
            return baza.PolDajInt("select count(*) from KPAlgorytmy where NrAlgorytmu=@0 AND KodSkladn=@1", Razem(Liczba(nrAlgorytmu), Tekst(kodSkladn))) > 0;
        }

        /// <summary>Identyfikatory algorytmów wyliczających składnik.</summary>
        public static int[] DajAlgorytmyWyliczajaceSkladnik(string kodSkladn)
        {
            // Ids come back in ascending order, and no match gives an empty array.
            return Identyfikatory(baza.PolDajDT_DA("select IdAlgorytmu from KPAlgorytmy where KodSkladn=@0 order by IdAlgorytmu", Tekst(kodSkladn)));
        }

        /// <summary>Identyfikatory algorytmów, które korzystają ze składnika (podstawa, ilość albo wartość parametru).</summary>
        public static int[] DajAlgorytmyZalezneOdSkladnika(string kodSkl)
        {
            // The single parameter @0 is reused in all ten comparisons. A row counts when the code
            // is its base, its quantity component or the text of any of its eight parameter
            // values.
            return Identyfikatory(baza.PolDajDT_DA("select IdAlgorytmu from KPAlgorytmy where KodSklPodstawy=@0 OR KodSklIlosc=@0"
                + " OR Wart_Par1=@0 OR Wart_Par2=@0 OR Wart_Par3=@0 OR Wart_Par4=@0 OR Wart_Par5=@0 OR Wart_Par6=@0 OR Wart_Par7=@0 OR Wart_Par8=@0 order by IdAlgorytmu",
                Tekst(kodSkl)));
        }

        /// <summary>Wczytuje wszystkie algorytmy do podanej tabeli (siatka drzewa obliczeń).</summary>
        public static DataTable DajWszystkoSiatka(DataTable dt)
        {
            // Clearing first keeps rows from piling up across calls.
            dt.Clear();
            DataSet ds = dt.DataSet;
            // A table inside a data set is refilled by its name through PolDajDS_DA. A table with
            // no data set receives the rows through Merge instead.
            if (ds != null)
                baza.PolDajDS_DA("select " + Kolumny + " from KPAlgorytmy order by KodSkladn, IdAlgorytmu", dt.TableName, ds);
            else
                dt.Merge(baza.PolDajDT_DA("select " + Kolumny + " from KPAlgorytmy order by KodSkladn, IdAlgorytmu"));
            return dt;
        }
    }
}
