// Klasa dziedzinowa tabeli KPLimityAbsPrac (roczne limity absencji pracownika - urlopy itp. - z
// kolejnymi zapisami zmian: bilans otwarcia, nabycie, korekta, ekwiwalent, zakończenie umowy), w
// układzie pozostałych klas dziedzinowych KP. Brakowała w częściach; kolumny z odczytów i przypisań
// wywołujących (CtrlWyliczUrlop, CtrlKPZATR_LIMITYABS, CntrlAbsencje), metody z wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>
    /// Zapis limitu absencji pracownika (tabela KPLimityAbsPrac); klucz: NrEwid, Rok, TypUmowy,
    /// PodstDodat, KodSkl, DataUprawn, LpZapisu. Akcja3 - symbol zmiany (TypZmianyLimityAbsencji).
    /// </summary>
    [InitDb, InitUpr]
    public partial class KPLimityAbsPrac : IKlasaDziedzinowa
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Ustawia obiekt uprawnień na rzecz klasy.</summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPLimityAbsPrac w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, Rok, TypUmowy, PodstDodat, KodSkl, DataUprawn, LpZapisu, NrUmowy, Akcja3, Opis, LimitDni, LimitGodz, LimitNaZadanie, NormaDob, WymEtatu, WymNabytyStaz, WymNabytyStazEtat, WymPrzysPropDni, CzyProporcja, IlMcyZatrudn, ZapisOperatora, Oper, DataCzas";

        /// <summary>
        /// Seven key fields follow, in the order used by every key-based query and by the DataSet
        /// primary key: nrEwid, rok, typUmowy, podstDodat, kodSkl, dataUprawn and lpZapisu.
        /// Value-type fields such as rok and dataUprawn cannot be null, so an unset one is written
        /// as its default value, not as NULL.
        /// </summary>
        public int nrEwid;
        public int rok;
        /// <summary>
        /// A null typUmowy or podstDodat is bound as DBNull; a set one is bound as a one-character
        /// fixed-length string.
        /// </summary>
        public char? typUmowy = null;
        public char? podstDodat = null;
        public string kodSkl = null;
        public DateTime dataUprawn;
        /// <summary>
        /// This is the record number within one key prefix. NowyLpZapisu and DajNastepnyLpZapisu
        /// compute the next one as the largest existing number plus one.
        /// </summary>
        public int? lpZapisu = null;
        public string nrUmowy = null;
        /// <summary>
        /// This is the change symbol. The ekwiwalent query in the other part of the class sums only
        /// rows whose Akcja3 is 'WE', and the DajObiekt and CzyIstnieje overloads with an akcja3
        /// argument filter on it.
        /// </summary>
        public string akcja3 = null;
        public string opis = null;
        /// <summary>
        /// Day and hour amounts are decimals bound with size 17. DataRow2KPLimityAbsPrac leaves
        /// them at 0 when the column is absent or NULL.
        /// </summary>
        public decimal limitDni;
        public decimal limitGodz;
        public decimal limitNaZadanie;
        public decimal normaDob;
        public string wymEtatu = null;
        public decimal wymNabytyStaz;
        public decimal wymNabytyStazEtat;
        public decimal wymPrzysPropDni;
        /// <summary>
        /// Nullable flags are written as DBNull when unset, so the table can tell "unset" apart
        /// from false.
        /// </summary>
        public bool? czyProporcja = null;
        public int ilMcyZatrudn;
        public bool? zapisOperatora = null;
        /// <summary>
        /// Both fields are read back from the table, but Dopisz and Modyfikuj do not send them.
        /// Oper comes from the current login and DataCzas from GetDate() on the server.
        /// </summary>
        public string oper = null;
        public DateTime? dataCzas = null;

        /// <summary>
        /// This empty object is used by DataRow2KPLimityAbsPrac, which then fills only the columns
        /// it can read.
        /// </summary>
        public KPLimityAbsPrac() { }

        /// <summary>
        /// In this full constructor a null rok or ilMcyZatrudn becomes 0, because those fields are
        /// plain ints. Every other argument is stored as given.
        /// </summary>
        public KPLimityAbsPrac(int nrEwid, int? rok, char? typUmowy, char? podstDodat, string kodSkl, DateTime dataUprawn, int? lpZapisu, string nrUmowy, string akcja3, string opis, decimal limitDni, decimal limitGodz, decimal limitNaZadanie, decimal normaDob, string wymEtatu, decimal wymNabytyStaz, decimal wymNabytyStazEtat, decimal wymPrzysPropDni, bool? czyProporcja, int? ilMcyZatrudn, bool? zapisOperatora, string oper, DateTime? dataCzas)
        {
            this.nrEwid = nrEwid;
            this.rok = rok.GetValueOrDefault();
            this.typUmowy = typUmowy;
            this.podstDodat = podstDodat;
            this.kodSkl = kodSkl;
            this.dataUprawn = dataUprawn;
            this.lpZapisu = lpZapisu;
            this.nrUmowy = nrUmowy;
            this.akcja3 = akcja3;
            this.opis = opis;
            this.limitDni = limitDni;
            this.limitGodz = limitGodz;
            this.limitNaZadanie = limitNaZadanie;
            this.normaDob = normaDob;
            this.wymEtatu = wymEtatu;
            this.wymNabytyStaz = wymNabytyStaz;
            this.wymNabytyStazEtat = wymNabytyStazEtat;
            this.wymPrzysPropDni = wymPrzysPropDni;
            this.czyProporcja = czyProporcja;
            this.ilMcyZatrudn = ilMcyZatrudn.GetValueOrDefault();
            this.zapisOperatora = zapisOperatora;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>Pobiera wszystkie wiersze tabeli KPLimityAbsPrac do DataSet (tabela "KPLimityAbsPrac", klucz główny ustawiony).</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            // The query has no filter, so every employee and every year is loaded into the DataSet
            // table named "KPLimityAbsPrac", which the next line reads back.
            baza.PolDajDS_DA("select " + Kolumny + " from KPLimityAbsPrac", "KPLimityAbsPrac", ds);
            DataTable dt = ds.Tables["KPLimityAbsPrac"];
            // The seven-column key lets callers use Rows.Find and merge on the full record key.
            // Assigning it throws if the loaded rows repeat a key.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["NrEwid"], dt.Columns["Rok"], dt.Columns["TypUmowy"], dt.Columns["PodstDodat"], dt.Columns["KodSkl"], dt.Columns["DataUprawn"], dt.Columns["LpZapisu"] };
            return ds;
        }

        /// <summary>Pobiera wiersz o podanym kluczu; brak - null.</summary>
        public static KPLimityAbsPrac DajObiekt(int? nrEwid, int? rok, char? typUmowy, char? podstDodat, string kodSkl, DateTime? dataUprawn, int? lpZapisu)
        {
            // The seven key parts are bound by position as @0..@6, each as a (value, DbType, size)
            // triple. A null string or nullable value becomes DBNull, and a string's size is its
            // length but at least 1.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPLimityAbsPrac where NrEwid=@0 AND Rok=@1 AND TypUmowy=@2 AND PodstDodat=@3 AND KodSkl=@4 AND DataUprawn=@5 AND LpZapisu=@6", (object)nrEwid, DbType.Int32, 4, rok == null ? System.DBNull.Value : (object)rok.Value, DbType.Int32, 4, typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1, podstDodat == null ? System.DBNull.Value : (object)podstDodat.Value, DbType.StringFixedLength, 1, kodSkl == null ? System.DBNull.Value : (object)kodSkl, DbType.AnsiString, kodSkl == null ? 1 : Math.Max(1, kodSkl.Length), (object)dataUprawn, DbType.DateTime, 8, lpZapisu == null ? System.DBNull.Value : (object)lpZapisu.Value, DbType.Int32, 4);
            // Only the first row is converted; an empty result gives null.
            return dt.Rows.Count > 0 ? DataRow2KPLimityAbsPrac(dt.Rows[0]) : null;
        }

        /// <summary>Czy istnieje wiersz o podanym kluczu.</summary>
        public static bool CzyIstnieje(int? nrEwid, int? rok, char? typUmowy, char? podstDodat, string kodSkl, DateTime? dataUprawn, int? lpZapisu)
        {
            // Key binding is the same as in DajObiekt, but the query only counts matches and
            // returns true for a count above zero, so no row data is transferred.
            return baza.PolDajInt("select count(*) from KPLimityAbsPrac where NrEwid=@0 AND Rok=@1 AND TypUmowy=@2 AND PodstDodat=@3 AND KodSkl=@4 AND DataUprawn=@5 AND LpZapisu=@6", (object)nrEwid, DbType.Int32, 4, rok == null ? System.DBNull.Value : (object)rok.Value, DbType.Int32, 4, typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1, podstDodat == null ? System.DBNull.Value : (object)podstDodat.Value, DbType.StringFixedLength, 1, kodSkl == null ? System.DBNull.Value : (object)kodSkl, DbType.AnsiString, kodSkl == null ? 1 : Math.Max(1, kodSkl.Length), (object)dataUprawn, DbType.DateTime, 8, lpZapisu == null ? System.DBNull.Value : (object)lpZapisu.Value, DbType.Int32, 4) > 0;
        }

        /// <summary>Dopisuje wiersz do tabeli KPLimityAbsPrac; Oper - login operatora, DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            // The insert binds 22 parameters (@0..@21). DataCzas is always GetDate() on the
            // server, so the object's dataCzas is ignored. Oper is the current login, or a single
            // space when no Uprawnienia object has been set.
            baza.PolBezW("insert into KPLimityAbsPrac(NrEwid, Rok, TypUmowy, PodstDodat, KodSkl, DataUprawn, LpZapisu, NrUmowy, Akcja3, Opis, LimitDni, LimitGodz, LimitNaZadanie, NormaDob, WymEtatu, WymNabytyStaz, WymNabytyStazEtat, WymPrzysPropDni, CzyProporcja, IlMcyZatrudn, ZapisOperatora, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, GetDate())", (object)nrEwid, DbType.Int32, 4, (object)rok, DbType.Int32, 4, typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1, podstDodat == null ? System.DBNull.Value : (object)podstDodat.Value, DbType.StringFixedLength, 1, kodSkl == null ? System.DBNull.Value : (object)kodSkl, DbType.AnsiString, kodSkl == null ? 1 : Math.Max(1, kodSkl.Length), (object)dataUprawn, DbType.DateTime, 8, lpZapisu == null ? System.DBNull.Value : (object)lpZapisu.Value, DbType.Int32, 4, nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length), akcja3 == null ? System.DBNull.Value : (object)akcja3, DbType.AnsiString, akcja3 == null ? 1 : Math.Max(1, akcja3.Length), opis == null ? System.DBNull.Value : (object)opis, DbType.AnsiString, opis == null ? 1 : Math.Max(1, opis.Length), (object)limitDni, DbType.Decimal, 17, (object)limitGodz, DbType.Decimal, 17, (object)limitNaZadanie, DbType.Decimal, 17, (object)normaDob, DbType.Decimal, 17, wymEtatu == null ? System.DBNull.Value : (object)wymEtatu, DbType.AnsiString, wymEtatu == null ? 1 : Math.Max(1, wymEtatu.Length), (object)wymNabytyStaz, DbType.Decimal, 17, (object)wymNabytyStazEtat, DbType.Decimal, 17, (object)wymPrzysPropDni, DbType.Decimal, 17, czyProporcja == null ? System.DBNull.Value : (object)czyProporcja.Value, DbType.Boolean, 1, (object)ilMcyZatrudn, DbType.Int32, 4, zapisOperatora == null ? System.DBNull.Value : (object)zapisOperatora.Value, DbType.Boolean, 1, upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : Math.Max(1, upr.Login.Length));
            // The method returns true unconditionally; it reports nothing about the outcome beyond
            // what PolBezW itself raises.
            return true;
        }

        /// <summary>Zapisuje zmiany wiersza o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            // Every non-key column is overwritten from the fields, so a field left null or 0
            // replaces the stored value. The key fields bound as @15..@21 pick the row, so
            // changing a key field in memory makes this update a different row or none at all.
            baza.PolBezW("update KPLimityAbsPrac set NrUmowy=@0, Akcja3=@1, Opis=@2, LimitDni=@3, LimitGodz=@4, LimitNaZadanie=@5, NormaDob=@6, WymEtatu=@7, WymNabytyStaz=@8, WymNabytyStazEtat=@9, WymPrzysPropDni=@10, CzyProporcja=@11, IlMcyZatrudn=@12, ZapisOperatora=@13, Oper=@14, DataCzas=GetDate() where NrEwid=@15 AND Rok=@16 AND TypUmowy=@17 AND PodstDodat=@18 AND KodSkl=@19 AND DataUprawn=@20 AND LpZapisu=@21", nrUmowy == null ? System.DBNull.Value : (object)nrUmowy, DbType.AnsiString, nrUmowy == null ? 1 : Math.Max(1, nrUmowy.Length), akcja3 == null ? System.DBNull.Value : (object)akcja3, DbType.AnsiString, akcja3 == null ? 1 : Math.Max(1, akcja3.Length), opis == null ? System.DBNull.Value : (object)opis, DbType.AnsiString, opis == null ? 1 : Math.Max(1, opis.Length), (object)limitDni, DbType.Decimal, 17, (object)limitGodz, DbType.Decimal, 17, (object)limitNaZadanie, DbType.Decimal, 17, (object)normaDob, DbType.Decimal, 17, wymEtatu == null ? System.DBNull.Value : (object)wymEtatu, DbType.AnsiString, wymEtatu == null ? 1 : Math.Max(1, wymEtatu.Length), (object)wymNabytyStaz, DbType.Decimal, 17, (object)wymNabytyStazEtat, DbType.Decimal, 17, (object)wymPrzysPropDni, DbType.Decimal, 17, czyProporcja == null ? System.DBNull.Value : (object)czyProporcja.Value, DbType.Boolean, 1, (object)ilMcyZatrudn, DbType.Int32, 4, zapisOperatora == null ? System.DBNull.Value : (object)zapisOperatora.Value, DbType.Boolean, 1, upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : Math.Max(1, upr.Login.Length), (object)nrEwid, DbType.Int32, 4, (object)rok, DbType.Int32, 4, typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1, podstDodat == null ? System.DBNull.Value : (object)podstDodat.Value, DbType.StringFixedLength, 1, kodSkl == null ? System.DBNull.Value : (object)kodSkl, DbType.AnsiString, kodSkl == null ? 1 : Math.Max(1, kodSkl.Length), (object)dataUprawn, DbType.DateTime, 8, lpZapisu == null ? System.DBNull.Value : (object)lpZapisu.Value, DbType.Int32, 4);
            return true;
        }

        /// <summary>Usuwa wiersz o kluczu obiektu (najpierw zapisuje operatora usuwającego, w jednej transakcji).</summary>
        public bool Usun()
        {
            // The connection is opened before the transaction so that the stamping update and the
            // delete run on it together.
            baza.OtworzPolaczenie();
            // czyTransakcja records whether this call opened a transaction. The commit, the
            // rollback and the closing of the connection below happen only when it is true.
            bool czyTransakcja = baza.OtworzTransakcje();
            try
            {
                // Modyfikuj runs first, so the row carries the deleting operator and the current
                // server time at the moment it is removed. Because both statements are in the same
                // transaction, a failed delete also rolls back this stamp.
                this.Modyfikuj();
                baza.PolBezW("delete from KPLimityAbsPrac where NrEwid=@0 AND Rok=@1 AND TypUmowy=@2 AND PodstDodat=@3 AND KodSkl=@4 AND DataUprawn=@5 AND LpZapisu=@6", (object)nrEwid, DbType.Int32, 4, (object)rok, DbType.Int32, 4, typUmowy == null ? System.DBNull.Value : (object)typUmowy.Value, DbType.StringFixedLength, 1, podstDodat == null ? System.DBNull.Value : (object)podstDodat.Value, DbType.StringFixedLength, 1, kodSkl == null ? System.DBNull.Value : (object)kodSkl, DbType.AnsiString, kodSkl == null ? 1 : Math.Max(1, kodSkl.Length), (object)dataUprawn, DbType.DateTime, 8, lpZapisu == null ? System.DBNull.Value : (object)lpZapisu.Value, DbType.Int32, 4);
                if (czyTransakcja)
                {
                    // Passing true commits the update and the delete together.
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch
            {
                if (czyTransakcja)
                {
                    // Passing false on failure discards the stamp written by Modyfikuj. The bare
                    // throw then rethrows the original exception unchanged.
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw;
            }
            // This line is reached only when no exception escaped, so true here means both
            // statements ran.
            return true;
        }

        /// <summary>Przekształca wiersz (kolumny jak w tabeli KPLimityAbsPrac) w obiekt; brak kolumny lub wartość nie do odczytania zostawia pole puste.</summary>
        public static KPLimityAbsPrac DataRow2KPLimityAbsPrac(DataRow dr)
        {
            // A null row yields null rather than an exception.
            if (dr == null) return null;
            // Each column below is read in its own try block. An absent column, a NULL, or a value
            // that fails conversion leaves that field at its default while the others are still
            // read, so partly filled rows, such as those reserved by NowyLpZapisu, still convert.
            KPLimityAbsPrac x = new KPLimityAbsPrac();
            DataColumnCollection k = dr.Table.Columns;
            try { if (k.Contains("NrEwid") && !dr.IsNull("NrEwid")) x.nrEwid = Convert.ToInt32(dr["NrEwid"]); } catch { }
            try { if (k.Contains("Rok") && !dr.IsNull("Rok")) x.rok = Convert.ToInt32(dr["Rok"]); } catch { }
            // Only the first character of the text is kept. An empty string throws inside the try
            // and leaves typUmowy null.
            try { if (k.Contains("TypUmowy") && !dr.IsNull("TypUmowy")) x.typUmowy = (char?)dr["TypUmowy"].ToString()[0]; } catch { }
            try { if (k.Contains("PodstDodat") && !dr.IsNull("PodstDodat")) x.podstDodat = (char?)dr["PodstDodat"].ToString()[0]; } catch { }
            try { if (k.Contains("KodSkl") && !dr.IsNull("KodSkl")) x.kodSkl = dr["KodSkl"].ToString(); } catch { }
            try { if (k.Contains("DataUprawn") && !dr.IsNull("DataUprawn")) x.dataUprawn = Convert.ToDateTime(dr["DataUprawn"]); } catch { }
            try { if (k.Contains("LpZapisu") && !dr.IsNull("LpZapisu")) x.lpZapisu = (int?)Convert.ToInt32(dr["LpZapisu"]); } catch { }
            try { if (k.Contains("NrUmowy") && !dr.IsNull("NrUmowy")) x.nrUmowy = dr["NrUmowy"].ToString(); } catch { }
            try { if (k.Contains("Akcja3") && !dr.IsNull("Akcja3")) x.akcja3 = dr["Akcja3"].ToString(); } catch { }
            try { if (k.Contains("Opis") && !dr.IsNull("Opis")) x.opis = dr["Opis"].ToString(); } catch { }
            try { if (k.Contains("LimitDni") && !dr.IsNull("LimitDni")) x.limitDni = Convert.ToDecimal(dr["LimitDni"]); } catch { }
            try { if (k.Contains("LimitGodz") && !dr.IsNull("LimitGodz")) x.limitGodz = Convert.ToDecimal(dr["LimitGodz"]); } catch { }
            try { if (k.Contains("LimitNaZadanie") && !dr.IsNull("LimitNaZadanie")) x.limitNaZadanie = Convert.ToDecimal(dr["LimitNaZadanie"]); } catch { }
            try { if (k.Contains("NormaDob") && !dr.IsNull("NormaDob")) x.normaDob = Convert.ToDecimal(dr["NormaDob"]); } catch { }
            try { if (k.Contains("WymEtatu") && !dr.IsNull("WymEtatu")) x.wymEtatu = dr["WymEtatu"].ToString(); } catch { }
            try { if (k.Contains("WymNabytyStaz") && !dr.IsNull("WymNabytyStaz")) x.wymNabytyStaz = Convert.ToDecimal(dr["WymNabytyStaz"]); } catch { }
            try { if (k.Contains("WymNabytyStazEtat") && !dr.IsNull("WymNabytyStazEtat")) x.wymNabytyStazEtat = Convert.ToDecimal(dr["WymNabytyStazEtat"]); } catch { }
            try { if (k.Contains("WymPrzysPropDni") && !dr.IsNull("WymPrzysPropDni")) x.wymPrzysPropDni = Convert.ToDecimal(dr["WymPrzysPropDni"]); } catch { }
            // Convert.ToBoolean accepts bit and boolean values; a value it cannot convert leaves
            // czyProporcja null.
            try { if (k.Contains("CzyProporcja") && !dr.IsNull("CzyProporcja")) x.czyProporcja = (bool?)Convert.ToBoolean(dr["CzyProporcja"]); } catch { }
            try { if (k.Contains("IlMcyZatrudn") && !dr.IsNull("IlMcyZatrudn")) x.ilMcyZatrudn = Convert.ToInt32(dr["IlMcyZatrudn"]); } catch { }
            try { if (k.Contains("ZapisOperatora") && !dr.IsNull("ZapisOperatora")) x.zapisOperatora = (bool?)Convert.ToBoolean(dr["ZapisOperatora"]); } catch { }
            try { if (k.Contains("Oper") && !dr.IsNull("Oper")) x.oper = dr["Oper"].ToString(); } catch { }
            try { if (k.Contains("DataCzas") && !dr.IsNull("DataCzas")) x.dataCzas = (DateTime?)Convert.ToDateTime(dr["DataCzas"]); } catch { }
            return x;
        }

        /// <summary>Przekształca wiersze tabeli w tablicę obiektów.</summary>
        internal static KPLimityAbsPrac[] DataTable2KPLimityAbsPrac(DataTable dt)
        {
            // The array has one slot per row, filled in row order; dt must not be null.
            KPLimityAbsPrac[] wynik = new KPLimityAbsPrac[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++) wynik[i] = DataRow2KPLimityAbsPrac(dt.Rows[i]);
            return wynik;
        }

        #region IKlasaDziedzinowa
        /// <summary>
        /// The interface members return fixed values (null, false and empty strings) whatever key
        /// is given.
        /// </summary>
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return null; }
        public bool I_SprawdzPoprawnosc(string klucz) { return false; }
        public string I_PobierzOpis(string klucz) { return ""; }
        public string I_DajKlucz() { return ""; }
        #endregion

        /// <summary>Nowy zapis limitu (klucz bez numeru zapisu, data uprawnienia, numer zapisu).</summary>
        public KPLimityAbsPrac(int nrEwid, int? rok, char? typUmowy, char? podstDodat, string kodSkl, DateTime dataUprawn, int? lpZapisu)
        {
            // This constructor sets only the key. Every non-key field keeps its default (null or
            // 0), and Modyfikuj on such an object writes those defaults.
            this.nrEwid = nrEwid;
            this.rok = rok.GetValueOrDefault();
            this.typUmowy = typUmowy;
            this.podstDodat = podstDodat;
            this.kodSkl = kodSkl;
            this.dataUprawn = dataUprawn;
            this.lpZapisu = lpZapisu;
        }

        /// <summary>
        /// P just gathers its arguments into an array. The helpers below each build one (value,
        /// DbType, size) triple, and the triples are passed through Razem in the order of the @
        /// placeholders.
        /// </summary>
        private static object[] P(params object[] p) { return p; }
        /// <summary>
        /// Liczba(null) gives (DBNull, Int32, 4). A plain int converts implicitly to int?, so one
        /// helper serves both.
        /// </summary>
        private static object[] Liczba(int? i) { return P(i == null ? DBNull.Value : (object)i.Value, DbType.Int32, 4); }
        private static object[] Znak(char? c) { return P(c == null ? DBNull.Value : (object)c.Value, DbType.StringFixedLength, 1); }
        /// <summary>
        /// Unlike the other helpers and the inline key queries, Tekst sends null as an empty
        /// string, not DBNull. Tekst(null) gives ("", AnsiString, 1), so a null kodSkl or akcja3 is
        /// compared with ''.
        /// </summary>
        private static object[] Tekst(string s) { return P(s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length)); }
        private static object[] Data(DateTime? d) { return P(d == null ? DBNull.Value : (object)d.Value, DbType.DateTime, 8); }

        /// <summary>Czy zapis o kluczu obiektu istnieje.</summary>
        public static bool CzyIstnieje(KPLimityAbsPrac limit)
        {
            // A null limit returns false without querying the database. Otherwise the seven-part
            // key overload is called, with the int rok passed as a non-null int?.
            return limit != null && CzyIstnieje(limit.nrEwid, limit.rok, limit.typUmowy, limit.podstDodat, limit.kodSkl, limit.dataUprawn, limit.lpZapisu);
        }

        /// <summary>Czy pracownik ma w roku zapisy limitu składnika (kodu absencji) w umowach o pracę podstawowych/dodatkowych.</summary>
        public static bool CzyIstnieje(int nrEwid, int rok, char podstDodat, string kodSkl)
        {
            // TypUmowy is fixed to '1' in the SQL, and DataUprawn and LpZapisu are not filtered.
            // Any record of that component in that year therefore counts.
            return baza.PolDajInt("select count(*) from KPLimityAbsPrac where NrEwid=@0 AND Rok=@1 AND TypUmowy='1' AND PodstDodat=@2 AND KodSkl=@3",
                Razem(Liczba(nrEwid), Liczba(rok), Znak(podstDodat), Tekst(kodSkl))) > 0;
        }

        /// <summary>Ostatni zapis limitu o danym symbolu zmiany (akcji) z dniem uprawnienia; brak - null.</summary>
        public static KPLimityAbsPrac DajObiekt(int? nrEwid, int? rok, char? typUmowy, char? podstDodat, string kodSkl, DateTime? dataUprawn, string akcja3)
        {
            // Sorting by LpZapisu descending puts the highest-numbered record in row 0. For
            // example, if records 2 and 5 share the same Akcja3 and DataUprawn, the object for
            // record 5 is returned.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPLimityAbsPrac where NrEwid=@0 AND Rok=@1 AND TypUmowy=@2 AND PodstDodat=@3 AND KodSkl=@4 AND DataUprawn=@5 AND Akcja3=@6 order by LpZapisu desc",
                Razem(Liczba(nrEwid), Liczba(rok), Znak(typUmowy), Znak(podstDodat), Tekst(kodSkl), Data(dataUprawn), Tekst(akcja3)));
            return dt.Rows.Count > 0 ? DataRow2KPLimityAbsPrac(dt.Rows[0]) : null;
        }

        /// <summary>Czy jest zapis limitu o danym symbolu zmiany (akcji) z dniem uprawnienia.</summary>
        public static bool CzyIstnieje(int? nrEwid, int? rok, char? typUmowy, char? podstDodat, string kodSkl, DateTime? dataUprawn, string akcja3)
        {
            // The filter is the same as in the DajObiekt overload above, without the ordering.
            // Because strings go through Tekst, a null akcja3 counts rows whose Akcja3 is ''.
            return baza.PolDajInt("select count(*) from KPLimityAbsPrac where NrEwid=@0 AND Rok=@1 AND TypUmowy=@2 AND PodstDodat=@3 AND KodSkl=@4 AND DataUprawn=@5 AND Akcja3=@6",
                Razem(Liczba(nrEwid), Liczba(rok), Znak(typUmowy), Znak(podstDodat), Tekst(kodSkl), Data(dataUprawn), Tekst(akcja3))) > 0;
        }

        /// <summary>Numer kolejnego zapisu limitu (największy dla klucza bez numeru zapisu + 1), zarezerwowany wierszem
        /// z kluczem, umową i operatorem; pola zapisu wpisuje potem Modyfikuj (CtrlKPZATR_LIMITYABS.ZapisanieDanychDoBazy).</summary>
        public static int NowyLpZapisu(int? nrEwid, int? rok, char? typUmowy, char? podstDodat, string nrUmowy, string kodSkl, DateTime? dataUprawn, string oper)
        {
            // coalesce turns the maximum of an empty set into 0, so the first record under a key
            // prefix gets 1. With existing numbers 1, 2 and 4 the result is 5; gaps are not
            // reused.
            int lp = baza.PolDajInt("select coalesce(max(LpZapisu), 0) + 1 from KPLimityAbsPrac where NrEwid=@0 AND Rok=@1 AND TypUmowy=@2 AND PodstDodat=@3 AND KodSkl=@4 AND DataUprawn=@5",
                Razem(Liczba(nrEwid), Liczba(rok), Znak(typUmowy), Znak(podstDodat), Tekst(kodSkl), Data(dataUprawn)));
            // The row is inserted at once, so the number is taken in the table. Only the key,
            // NrUmowy, Oper and DataCzas are given; the other columns hold whatever the table
            // supplies until Modyfikuj fills them. A null nrUmowy is sent as DBNull explicitly
            // because Tekst would turn it into '', while a null oper does become ''.
            baza.PolBezW("insert into KPLimityAbsPrac (NrEwid, Rok, TypUmowy, PodstDodat, KodSkl, DataUprawn, LpZapisu, NrUmowy, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, GetDate())",
                Razem(Liczba(nrEwid), Liczba(rok), Znak(typUmowy), Znak(podstDodat), Tekst(kodSkl), Data(dataUprawn), Liczba(lp), nrUmowy == null ? P(DBNull.Value, DbType.AnsiString, 1) : Tekst(nrUmowy), Tekst(oper)));
            // Each call reserves a new number. Calling this twice for one record leaves an extra
            // reserved row.
            return lp;
        }

        /// <summary>Numer kolejnego zapisu limitu umowy o pracę (podstawowej/dodatkowej) z dniem uprawnienia.</summary>
        public static int DajNastepnyLpZapisu(int? nrEwid, int? rok, string podstDodat, string kodSkl, DateTime dataUprawn)
        {
            // Unlike NowyLpZapisu, this only reads the next number and inserts nothing. TypUmowy
            // is fixed to '1', and podstDodat is a string bound through Tekst as AnsiString rather
            // than as a one-character fixed-length value.
            return baza.PolDajInt("select coalesce(max(LpZapisu), 0) + 1 from KPLimityAbsPrac where NrEwid=@0 AND Rok=@1 AND TypUmowy='1' AND PodstDodat=@2 AND KodSkl=@3 AND DataUprawn=@4",
                Razem(Liczba(nrEwid), Liczba(rok), Tekst(podstDodat), Tekst(kodSkl), Data(dataUprawn)));
        }

        private static string KodGrupy(TypUmowyOPraceEnum grupa)
        {
            // The code returned here is what the two queries below compare with PodstDodat.
            return KPEnumRozszerzenia.DajKod(grupa);
        }

        /// <summary>Zapisy limitu składnika pracownika w roku (umowy o pracę z grupy), wg dnia uprawnienia i numeru zapisu.</summary>
        public static KPLimityAbsPrac[] DajLimityAbsencjiRokDlaUmowySkaldnika(int? nrEwid, int rok, TypUmowyOPraceEnum grupa, string kodSkl)
        {
            // TypUmowy is fixed to '1', and the rows come back sorted by entitlement date, then by
            // record number.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPLimityAbsPrac where NrEwid=@0 AND Rok=@1 AND TypUmowy='1' AND PodstDodat=@2 AND KodSkl=@3 order by DataUprawn, LpZapisu",
                Razem(Liczba(nrEwid), Liczba(rok), Tekst(KodGrupy(grupa)), Tekst(kodSkl)));
            return DataTable2KPLimityAbsPrac(dt);
        }

        /// <summary>Zapisy limitu składnika pracownika ze wszystkich lat (umowy o pracę z grupy), wg roku, dnia uprawnienia i numeru zapisu.</summary>
        public static KPLimityAbsPrac[] DajLimityAbsencjiDlaUmowySkaldnika(int? nrEwid, TypUmowyOPraceEnum grupa, string kodSkl)
        {
            // This is the yearly query without the Rok filter, across all years, with Rok as the
            // leading sort key.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPLimityAbsPrac where NrEwid=@0 AND TypUmowy='1' AND PodstDodat=@1 AND KodSkl=@2 order by Rok, DataUprawn, LpZapisu",
                Razem(Liczba(nrEwid), Tekst(KodGrupy(grupa)), Tekst(kodSkl)));
            return DataTable2KPLimityAbsPrac(dt);
        }

        /// <summary>Wczytuje zapisy limitów pracownika do tabeli "KPLimityAbsPrac" podanego DataSet.</summary>
        public static DataSet DajWszystkoNrEwid(int nrEwid, DataSet ds)
        {
            // An existing table is cleared first so rows from an earlier load do not mix with this
            // employee's rows. Clear removes only the rows and keeps the table's columns.
            if (ds.Tables.Contains("KPLimityAbsPrac")) ds.Tables["KPLimityAbsPrac"].Clear();
            // Rows are sorted newest year first, then by component, entitlement date and record
            // number.
            baza.PolDajDS_DA("select " + Kolumny + " from KPLimityAbsPrac where NrEwid=@0 order by Rok desc, KodSkl, DataUprawn, LpZapisu", "KPLimityAbsPrac", ds, Liczba(nrEwid));
            return ds;
        }

        /// <summary>Usuwa zapisy limitów umowy.</summary>
        public static void UsunZapisyUmowy(KPKUPiC umowa)
        {
            // This removes every year and component of the contract, matched on NrUmowy. umowa
            // must not be null, and a null nrUmowy is matched as '' because of Tekst.
            baza.PolBezW("delete from KPLimityAbsPrac where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2",
                Razem(Liczba(umowa.nrEwid), Znak(umowa.typUmowy), Tekst(umowa.nrUmowy)));
        }

        /// <summary>Usuwa zapisy limitów umowy z dniem uprawnienia wcześniejszym niż data (np. nowy początek umowy).</summary>
        public static void UsunWpisyPrzedData(int nrEwid, char typUmowy, string nrUmowy, DateTime data)
        {
            // The comparison is strict less-than, so records dated exactly on data stay. A record
            // dated the day before data is removed; one dated on data itself is kept.
            baza.PolBezW("delete from KPLimityAbsPrac where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataUprawn<@3",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Data(data)));
        }

        /// <summary>Przenosi zapisy limitów umowy z dniem uprawnienia w dawnym dniu rozpoczęcia umowy na nowy dzień rozpoczęcia.</summary>
        public static void ZmienDateUmowy(int nrEwid, char typUmowy, string nrUmowy, DateTime staraData, DateTime nowaData)
        {
            // Placeholders follow the helper order, so @3 is staraData and @4 is nowaData, even
            // though @4 appears first in the SQL text. Only records whose DataUprawn equals
            // staraData exactly, time of day included, are moved.
            baza.PolBezW("update KPLimityAbsPrac set DataUprawn=@4 where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataUprawn=@3",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Data(staraData), Data(nowaData)));
        }

        /// <summary>Przepisuje znacznik umowy podstawowej/dodatkowej na zapisy limitów umowy.</summary>
        public static void ZmienPodstDodat(int nrEwid, char typUmowy, string nrUmowy, char podstDodat)
        {
            // One statement rewrites PodstDodat on all years and components of the contract.
            baza.PolBezW("update KPLimityAbsPrac set PodstDodat=@3 where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Znak(podstDodat)));
        }
    }
}
