// Klasa dziedzinowa tabeli KPSlAlgorytm (słownik algorytmów KP: numer, opis i do ośmiu
// parametrów - typ, format, opis), w układzie pozostałych klas dziedzinowych KP. Brakowała w
// częściach; kolumny i ich kolejność z konstruktora wołanego w CntrlKPAlgorytmy, pola z odczytów.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// Algorytm KP (tabela KPSlAlgorytm); klucz: NrAlgorytmu.
    /// </summary>
    [InitDb, InitUpr]
    public class KPSlAlgorytm : IKlasaDziedzinowa
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Ustawia obiekt uprawnień na rzecz klasy.</summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPSlAlgorytm w kolejności zapytań.</summary>
        internal const string Kolumny = "NrAlgorytmu, Opis, Par1_typ, Par1_Format, Par1_Opis, Par2_Typ, Par2_Format, Par2_Opis, Par3_Typ, Par3_Format, Par3_Opis, Par4_Typ, Par4_Format, Par4_Opis, Par5_Typ, Par5_Format, Par5_Opis, Par6_Typ, Par6_Format, Par6_Opis, Par7_Typ, Par7_Format, Par7_Opis, Par8_Typ, Par8_Format, Par8_Opis, Oper, DataCzas";

        /// <summary>
        /// Key of the row. Every query passes it as an Int32 parameter of size 4, and a null key is
        /// sent as DBNull.
        /// </summary>
        public int? nrAlgorytmu = null;
        public string opis = null;
        /// <summary>
        /// Type of parameter 1. Writes send it as a one-character StringFixedLength value, and
        /// DataRow2KPSlAlgorytm reads back only the first character of the column text. The same
        /// holds for par2_Typ to par8_Typ.
        /// </summary>
        public char? par1_typ = null;
        /// <summary>
        /// Format and description strings of each parameter are sent as AnsiString. The size is
        /// their length but at least 1, so an empty string still gets size 1, and null becomes
        /// DBNull with size 1.
        /// </summary>
        public string par1_Format = null;
        public string par1_Opis = null;
        public char? par2_Typ = null;
        public string par2_Format = null;
        public string par2_Opis = null;
        public char? par3_Typ = null;
        public string par3_Format = null;
        public string par3_Opis = null;
        public char? par4_Typ = null;
        public string par4_Format = null;
        public string par4_Opis = null;
        public char? par5_Typ = null;
        public string par5_Format = null;
        public string par5_Opis = null;
        public char? par6_Typ = null;
        public string par6_Format = null;
        public string par6_Opis = null;
        public char? par7_Typ = null;
        public string par7_Format = null;
        public string par7_Opis = null;
        public char? par8_Typ = null;
        public string par8_Format = null;
        public string par8_Opis = null;
        /// <summary>
        /// Filled only when reading. Dopisz and Modyfikuj never send this field; they write the
        /// login from upr instead, or a single space when SetUprawnienia was not called.
        /// </summary>
        public string oper = null;
        /// <summary>
        /// Filled only when reading. Writes ignore it and let the server set DataCzas with
        /// GetDate().
        /// </summary>
        public DateTime? dataCzas = null;

        /// <summary>
        /// Leaves every field null. DataRow2KPSlAlgorytm starts from this and fills only the
        /// columns it can read.
        /// </summary>
        public KPSlAlgorytm() { }

        /// <summary>
        /// Parameters follow the column order of Kolumny, so a caller building an object from a row
        /// must pass the values in that same order.
        /// </summary>
        public KPSlAlgorytm(int? nrAlgorytmu, string opis, char? par1_typ, string par1_Format, string par1_Opis, char? par2_Typ, string par2_Format, string par2_Opis, char? par3_Typ, string par3_Format, string par3_Opis, char? par4_Typ, string par4_Format, string par4_Opis, char? par5_Typ, string par5_Format, string par5_Opis, char? par6_Typ, string par6_Format, string par6_Opis, char? par7_Typ, string par7_Format, string par7_Opis, char? par8_Typ, string par8_Format, string par8_Opis, string oper, DateTime? dataCzas)
        {
            this.nrAlgorytmu = nrAlgorytmu;
            this.opis = opis;
            this.par1_typ = par1_typ;
            this.par1_Format = par1_Format;
            this.par1_Opis = par1_Opis;
            this.par2_Typ = par2_Typ;
            this.par2_Format = par2_Format;
            this.par2_Opis = par2_Opis;
            this.par3_Typ = par3_Typ;
            this.par3_Format = par3_Format;
            this.par3_Opis = par3_Opis;
            this.par4_Typ = par4_Typ;
            this.par4_Format = par4_Format;
            this.par4_Opis = par4_Opis;
            this.par5_Typ = par5_Typ;
            this.par5_Format = par5_Format;
            this.par5_Opis = par5_Opis;
            this.par6_Typ = par6_Typ;
            this.par6_Format = par6_Format;
            this.par6_Opis = par6_Opis;
            this.par7_Typ = par7_Typ;
            this.par7_Format = par7_Format;
            this.par7_Opis = par7_Opis;
            this.par8_Typ = par8_Typ;
            this.par8_Format = par8_Format;
            this.par8_Opis = par8_Opis;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>Pobiera wszystkie wiersze tabeli KPSlAlgorytm do DataSet (tabela "KPSlAlgorytm", klucz główny ustawiony).</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            // PolDajDS_DA fills a table named KPSlAlgorytm in ds. The primary key on NrAlgorytmu
            // is set afterwards so callers can use Rows.Find by number. Setting it throws if the
            // loaded rows hold duplicate or null numbers.
            baza.PolDajDS_DA("select " + Kolumny + " from KPSlAlgorytm", "KPSlAlgorytm", ds);
            DataTable dt = ds.Tables["KPSlAlgorytm"];
            dt.PrimaryKey = new DataColumn[] { dt.Columns["NrAlgorytmu"] };
            return ds;
        }

        /// <summary>Pobiera wiersz o podanym kluczu; brak - null.</summary>
        public static KPSlAlgorytm DajObiekt(int? nrAlgorytmu)
        {
            // Returns only the first matching row. A null key is sent as DBNull, and when no row
            // matches the result is null.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPSlAlgorytm where NrAlgorytmu=@0", nrAlgorytmu == null ? System.DBNull.Value : (object)nrAlgorytmu.Value, DbType.Int32, 4);
            return dt.Rows.Count > 0 ? DataRow2KPSlAlgorytm(dt.Rows[0]) : null;
        }

        /// <summary>Czy istnieje wiersz o podanym kluczu.</summary>
        public static bool CzyIstnieje(int? nrAlgorytmu)
        {
            // Counts the rows with the key and reports true for a count above zero. It does not
            // load the row itself.
            return baza.PolDajInt("select count(*) from KPSlAlgorytm where NrAlgorytmu=@0", nrAlgorytmu == null ? System.DBNull.Value : (object)nrAlgorytmu.Value, DbType.Int32, 4) > 0;
        }

        /// <summary>Dopisuje wiersz do tabeli KPSlAlgorytm; Oper - login operatora, DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            // Arguments come in triples (value, DbType, size) matching @0 to @26 in column order.
            // DataCzas is not a parameter but GetDate(). Oper (@26) is upr.Login, or " " with size
            // 1 when no permissions object was set.
            baza.PolBezW("insert into KPSlAlgorytm(NrAlgorytmu, Opis, Par1_typ, Par1_Format, Par1_Opis, Par2_Typ, Par2_Format, Par2_Opis, Par3_Typ, Par3_Format, Par3_Opis, Par4_Typ, Par4_Format, Par4_Opis, Par5_Typ, Par5_Format, Par5_Opis, Par6_Typ, Par6_Format, Par6_Opis, Par7_Typ, Par7_Format, Par7_Opis, Par8_Typ, Par8_Format, Par8_Opis, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25, @26, GetDate())", nrAlgorytmu == null ? System.DBNull.Value : (object)nrAlgorytmu.Value, DbType.Int32, 4, opis == null ? System.DBNull.Value : (object)opis, DbType.AnsiString, opis == null ? 1 : Math.Max(1, opis.Length), par1_typ == null ? System.DBNull.Value : (object)par1_typ.Value, DbType.StringFixedLength, 1, par1_Format == null ? System.DBNull.Value : (object)par1_Format, DbType.AnsiString, par1_Format == null ? 1 : Math.Max(1, par1_Format.Length), par1_Opis == null ? System.DBNull.Value : (object)par1_Opis, DbType.AnsiString, par1_Opis == null ? 1 : Math.Max(1, par1_Opis.Length), par2_Typ == null ? System.DBNull.Value : (object)par2_Typ.Value, DbType.StringFixedLength, 1, par2_Format == null ? System.DBNull.Value : (object)par2_Format, DbType.AnsiString, par2_Format == null ? 1 : Math.Max(1, par2_Format.Length), par2_Opis == null ? System.DBNull.Value : (object)par2_Opis, DbType.AnsiString, par2_Opis == null ? 1 : Math.Max(1, par2_Opis.Length), par3_Typ == null ? System.DBNull.Value : (object)par3_Typ.Value, DbType.StringFixedLength, 1, par3_Format == null ? System.DBNull.Value : (object)par3_Format, DbType.AnsiString, par3_Format == null ? 1 : Math.Max(1, par3_Format.Length), par3_Opis == null ? System.DBNull.Value : (object)par3_Opis, DbType.AnsiString, par3_Opis == null ? 1 : Math.Max(1, par3_Opis.Length), par4_Typ == null ? System.DBNull.Value : (object)par4_Typ.Value, DbType.StringFixedLength, 1, par4_Format == null ? System.DBNull.Value : (object)par4_Format, DbType.AnsiString, par4_Format == null ? 1 : Math.Max(1, par4_Format.Length), par4_Opis == null ? System.DBNull.Value : (object)par4_Opis, DbType.AnsiString, par4_Opis == null ? 1 : Math.Max(1, par4_Opis.Length), par5_Typ == null ? System.DBNull.Value : (object)par5_Typ.Value, DbType.StringFixedLength, 1, par5_Format == null ? System.DBNull.Value : (object)par5_Format, DbType.AnsiString, par5_Format == null ? 1 : Math.Max(1, par5_Format.Length), par5_Opis == null ? System.DBNull.Value : (object)par5_Opis, DbType.AnsiString, par5_Opis == null ? 1 : Math.Max(1, par5_Opis.Length), par6_Typ == null ? System.DBNull.Value : (object)par6_Typ.Value, DbType.StringFixedLength, 1, par6_Format == null ? System.DBNull.Value : (object)par6_Format, DbType.AnsiString, par6_Format == null ? 1 : Math.Max(1, par6_Format.Length), par6_Opis == null ? System.DBNull.Value : (object)par6_Opis, DbType.AnsiString, par6_Opis == null ? 1 : Math.Max(1, par6_Opis.Length), par7_Typ == null ? System.DBNull.Value : (object)par7_Typ.Value, DbType.StringFixedLength, 1, par7_Format == null ? System.DBNull.Value : (object)par7_Format, DbType.AnsiString, par7_Format == null ? 1 : Math.Max(1, par7_Format.Length), par7_Opis == null ? System.DBNull.Value : (object)par7_Opis, DbType.AnsiString, par7_Opis == null ? 1 : Math.Max(1, par7_Opis.Length), par8_Typ == null ? System.DBNull.Value : (object)par8_Typ.Value, DbType.StringFixedLength, 1, par8_Format == null ? System.DBNull.Value : (object)par8_Format, DbType.AnsiString, par8_Format == null ? 1 : Math.Max(1, par8_Format.Length), par8_Opis == null ? System.DBNull.Value : (object)par8_Opis, DbType.AnsiString, par8_Opis == null ? 1 : Math.Max(1, par8_Opis.Length), upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : Math.Max(1, upr.Login.Length));
            // Returns true whenever PolBezW returns. Any failure reaches the caller only as an
            // exception from PolBezW.
            return true;
        }

        /// <summary>Zapisuje zmiany wiersza o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            // Numbering differs from Dopisz: Opis is @0, Oper is @25 and the key moves to the end
            // as @26 in the where clause. A change to the column list must keep both the text and
            // the argument order in step.
            baza.PolBezW("update KPSlAlgorytm set Opis=@0, Par1_typ=@1, Par1_Format=@2, Par1_Opis=@3, Par2_Typ=@4, Par2_Format=@5, Par2_Opis=@6, Par3_Typ=@7, Par3_Format=@8, Par3_Opis=@9, Par4_Typ=@10, Par4_Format=@11, Par4_Opis=@12, Par5_Typ=@13, Par5_Format=@14, Par5_Opis=@15, Par6_Typ=@16, Par6_Format=@17, Par6_Opis=@18, Par7_Typ=@19, Par7_Format=@20, Par7_Opis=@21, Par8_Typ=@22, Par8_Format=@23, Par8_Opis=@24, Oper=@25, DataCzas=GetDate() where NrAlgorytmu=@26", opis == null ? System.DBNull.Value : (object)opis, DbType.AnsiString, opis == null ? 1 : Math.Max(1, opis.Length), par1_typ == null ? System.DBNull.Value : (object)par1_typ.Value, DbType.StringFixedLength, 1, par1_Format == null ? System.DBNull.Value : (object)par1_Format, DbType.AnsiString, par1_Format == null ? 1 : Math.Max(1, par1_Format.Length), par1_Opis == null ? System.DBNull.Value : (object)par1_Opis, DbType.AnsiString, par1_Opis == null ? 1 : Math.Max(1, par1_Opis.Length), par2_Typ == null ? System.DBNull.Value : (object)par2_Typ.Value, DbType.StringFixedLength, 1, par2_Format == null ? System.DBNull.Value : (object)par2_Format, DbType.AnsiString, par2_Format == null ? 1 : Math.Max(1, par2_Format.Length), par2_Opis == null ? System.DBNull.Value : (object)par2_Opis, DbType.AnsiString, par2_Opis == null ? 1 : Math.Max(1, par2_Opis.Length), par3_Typ == null ? System.DBNull.Value : (object)par3_Typ.Value, DbType.StringFixedLength, 1, par3_Format == null ? System.DBNull.Value : (object)par3_Format, DbType.AnsiString, par3_Format == null ? 1 : Math.Max(1, par3_Format.Length), par3_Opis == null ? System.DBNull.Value : (object)par3_Opis, DbType.AnsiString, par3_Opis == null ? 1 : Math.Max(1, par3_Opis.Length), par4_Typ == null ? System.DBNull.Value : (object)par4_Typ.Value, DbType.StringFixedLength, 1, par4_Format == null ? System.DBNull.Value : (object)par4_Format, DbType.AnsiString, par4_Format == null ? 1 : Math.Max(1, par4_Format.Length), par4_Opis == null ? System.DBNull.Value : (object)par4_Opis, DbType.AnsiString, par4_Opis == null ? 1 : Math.Max(1, par4_Opis.Length), par5_Typ == null ? System.DBNull.Value : (object)par5_Typ.Value, DbType.StringFixedLength, 1, par5_Format == null ? System.DBNull.Value : (object)par5_Format, DbType.AnsiString, par5_Format == null ? 1 : Math.Max(1, par5_Format.Length), par5_Opis == null ? System.DBNull.Value : (object)par5_Opis, DbType.AnsiString, par5_Opis == null ? 1 : Math.Max(1, par5_Opis.Length), par6_Typ == null ? System.DBNull.Value : (object)par6_Typ.Value, DbType.StringFixedLength, 1, par6_Format == null ? System.DBNull.Value : (object)par6_Format, DbType.AnsiString, par6_Format == null ? 1 : Math.Max(1, par6_Format.Length), par6_Opis == null ? System.DBNull.Value : (object)par6_Opis, DbType.AnsiString, par6_Opis == null ? 1 : Math.Max(1, par6_Opis.Length), par7_Typ == null ? System.DBNull.Value : (object)par7_Typ.Value, DbType.StringFixedLength, 1, par7_Format == null ? System.DBNull.Value : (object)par7_Format, DbType.AnsiString, par7_Format == null ? 1 : Math.Max(1, par7_Format.Length), par7_Opis == null ? System.DBNull.Value : (object)par7_Opis, DbType.AnsiString, par7_Opis == null ? 1 : Math.Max(1, par7_Opis.Length), par8_Typ == null ? System.DBNull.Value : (object)par8_Typ.Value, DbType.StringFixedLength, 1, par8_Format == null ? System.DBNull.Value : (object)par8_Format, DbType.AnsiString, par8_Format == null ? 1 : Math.Max(1, par8_Format.Length), par8_Opis == null ? System.DBNull.Value : (object)par8_Opis, DbType.AnsiString, par8_Opis == null ? 1 : Math.Max(1, par8_Opis.Length), upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : Math.Max(1, upr.Login.Length), nrAlgorytmu == null ? System.DBNull.Value : (object)nrAlgorytmu.Value, DbType.Int32, 4);
            // Always true once PolBezW returns, even when no row had that number. The update
            // result is not checked.
            return true;
        }

        /// <summary>Usuwa wiersz o kluczu obiektu (najpierw zapisuje operatora usuwającego, w jednej transakcji).</summary>
        public bool Usun()
        {
            // Opens the connection before the transaction, because both statements below must run
            // on it.
            baza.OtworzPolaczenie();
            // True only when this call started the transaction. Only in that case does this method
            // commit or roll back and close the connection. When it is false, neither is done
            // here.
            bool czyTransakcja = baza.OtworzTransakcje();
            try
            {
                // Writes the current login and server time into the row before deleting it, inside
                // the same transaction. If the delete fails, this update is rolled back with it.
                this.Modyfikuj();
                // Uses the same key as Modyfikuj, so both statements touch the same row.
                baza.PolBezW("delete from KPSlAlgorytm where NrAlgorytmu=@0", nrAlgorytmu == null ? System.DBNull.Value : (object)nrAlgorytmu.Value, DbType.Int32, 4);
                // Commits and closes only a transaction this method opened.
                if (czyTransakcja)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch
            {
                // On any error, a transaction opened here is rolled back and closed before the
                // exception goes on to the caller.
                if (czyTransakcja)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                // Rethrows the original exception with its stack, so callers see the real failure
                // and no false result is returned.
                throw;
            }
            return true;
        }

        /// <summary>Przekształca wiersz (kolumny jak w tabeli KPSlAlgorytm) w obiekt; brak kolumny lub wartość nie do odczytania zostawia pole puste.</summary>
        public static KPSlAlgorytm DataRow2KPSlAlgorytm(DataRow dr)
        {
            // A null row gives null. Otherwise the object is built column by column from the row's
            // own table.
            if (dr == null) return null;
            KPSlAlgorytm x = new KPSlAlgorytm();
            // Each column is read only if the table has it and the value is not DBNull. A query
            // that selects fewer columns still yields an object, with the rest left null.
            DataColumnCollection k = dr.Table.Columns;
            // Convert.ToInt32 accepts any convertible value, such as a decimal 12 or the string
            // "12", both giving 12. A value it cannot convert is caught and leaves the field null.
            try { if (k.Contains("NrAlgorytmu") && !dr.IsNull("NrAlgorytmu")) x.nrAlgorytmu = (int?)Convert.ToInt32(dr["NrAlgorytmu"]); } catch { }
            try { if (k.Contains("Opis") && !dr.IsNull("Opis")) x.opis = dr["Opis"].ToString(); } catch { }
            // Takes the first character of the text. "AB" gives 'A'. An empty string throws on
            // index 0, the catch swallows it, and par1_typ stays null.
            try { if (k.Contains("Par1_typ") && !dr.IsNull("Par1_typ")) x.par1_typ = (char?)dr["Par1_typ"].ToString()[0]; } catch { }
            try { if (k.Contains("Par1_Format") && !dr.IsNull("Par1_Format")) x.par1_Format = dr["Par1_Format"].ToString(); } catch { }
            try { if (k.Contains("Par1_Opis") && !dr.IsNull("Par1_Opis")) x.par1_Opis = dr["Par1_Opis"].ToString(); } catch { }
            try { if (k.Contains("Par2_Typ") && !dr.IsNull("Par2_Typ")) x.par2_Typ = (char?)dr["Par2_Typ"].ToString()[0]; } catch { }
            try { if (k.Contains("Par2_Format") && !dr.IsNull("Par2_Format")) x.par2_Format = dr["Par2_Format"].ToString(); } catch { }
            try { if (k.Contains("Par2_Opis") && !dr.IsNull("Par2_Opis")) x.par2_Opis = dr["Par2_Opis"].ToString(); } catch { }
            try { if (k.Contains("Par3_Typ") && !dr.IsNull("Par3_Typ")) x.par3_Typ = (char?)dr["Par3_Typ"].ToString()[0]; } catch { }
            try { if (k.Contains("Par3_Format") && !dr.IsNull("Par3_Format")) x.par3_Format = dr["Par3_Format"].ToString(); } catch { }
            try { if (k.Contains("Par3_Opis") && !dr.IsNull("Par3_Opis")) x.par3_Opis = dr["Par3_Opis"].ToString(); } catch { }
            try { if (k.Contains("Par4_Typ") && !dr.IsNull("Par4_Typ")) x.par4_Typ = (char?)dr["Par4_Typ"].ToString()[0]; } catch { }
            try { if (k.Contains("Par4_Format") && !dr.IsNull("Par4_Format")) x.par4_Format = dr["Par4_Format"].ToString(); } catch { }
            try { if (k.Contains("Par4_Opis") && !dr.IsNull("Par4_Opis")) x.par4_Opis = dr["Par4_Opis"].ToString(); } catch { }
            try { if (k.Contains("Par5_Typ") && !dr.IsNull("Par5_Typ")) x.par5_Typ = (char?)dr["Par5_Typ"].ToString()[0]; } catch { }
            try { if (k.Contains("Par5_Format") && !dr.IsNull("Par5_Format")) x.par5_Format = dr["Par5_Format"].ToString(); } catch { }
            try { if (k.Contains("Par5_Opis") && !dr.IsNull("Par5_Opis")) x.par5_Opis = dr["Par5_Opis"].ToString(); } catch { }
            try { if (k.Contains("Par6_Typ") && !dr.IsNull("Par6_Typ")) x.par6_Typ = (char?)dr["Par6_Typ"].ToString()[0]; } catch { }
            try { if (k.Contains("Par6_Format") && !dr.IsNull("Par6_Format")) x.par6_Format = dr["Par6_Format"].ToString(); } catch { }
            try { if (k.Contains("Par6_Opis") && !dr.IsNull("Par6_Opis")) x.par6_Opis = dr["Par6_Opis"].ToString(); } catch { }
            try { if (k.Contains("Par7_Typ") && !dr.IsNull("Par7_Typ")) x.par7_Typ = (char?)dr["Par7_Typ"].ToString()[0]; } catch { }
            try { if (k.Contains("Par7_Format") && !dr.IsNull("Par7_Format")) x.par7_Format = dr["Par7_Format"].ToString(); } catch { }
            try { if (k.Contains("Par7_Opis") && !dr.IsNull("Par7_Opis")) x.par7_Opis = dr["Par7_Opis"].ToString(); } catch { }
            try { if (k.Contains("Par8_Typ") && !dr.IsNull("Par8_Typ")) x.par8_Typ = (char?)dr["Par8_Typ"].ToString()[0]; } catch { }
            try { if (k.Contains("Par8_Format") && !dr.IsNull("Par8_Format")) x.par8_Format = dr["Par8_Format"].ToString(); } catch { }
            try { if (k.Contains("Par8_Opis") && !dr.IsNull("Par8_Opis")) x.par8_Opis = dr["Par8_Opis"].ToString(); } catch { }
            // Text read by ToString, so a non-string column value is still kept as its text form.
            try { if (k.Contains("Oper") && !dr.IsNull("Oper")) x.oper = dr["Oper"].ToString(); } catch { }
            // Convert.ToDateTime also accepts a date given as text. Anything it cannot parse
            // leaves dataCzas null, and no error reaches the caller.
            try { if (k.Contains("DataCzas") && !dr.IsNull("DataCzas")) x.dataCzas = (DateTime?)Convert.ToDateTime(dr["DataCzas"]); } catch { }
            return x;
        }

        /// <summary>Przekształca wiersze tabeli w tablicę obiektów.</summary>
        internal static KPSlAlgorytm[] DataTable2KPSlAlgorytm(DataTable dt)
        {
            // The array has one slot per row, in row order. Each slot holds the result of
            // DataRow2KPSlAlgorytm for that row.
            KPSlAlgorytm[] wynik = new KPSlAlgorytm[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++) wynik[i] = DataRow2KPSlAlgorytm(dt.Rows[i]);
            return wynik;
        }

        #region IKlasaDziedzinowa
        /// <summary>
        /// The key arrives as text and must parse as an int. For example, "12" looks up algorithm
        /// 12, while "abc" returns null without any query.
        /// </summary>
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { int nr; return int.TryParse(klucz, out nr) ? DajObiekt(nr) : null; }
        /// <summary>
        /// Short-circuit evaluation: text that does not parse never reaches the database and gives
        /// false.
        /// </summary>
        public bool I_SprawdzPoprawnosc(string klucz) { int nr; return int.TryParse(klucz, out nr) && CzyIstnieje(nr); }
        /// <summary>
        /// Gives an empty string when no row matches. It can still return null when the row exists
        /// but its Opis is null.
        /// </summary>
        public string I_PobierzOpis(string klucz) { KPSlAlgorytm a = I_PobierzObiekt(klucz) as KPSlAlgorytm; return a == null ? "" : a.opis; }
        /// <summary>
        /// A null number gives an empty string, because ToString on an empty int? returns "".
        /// </summary>
        public string I_DajKlucz() { return nrAlgorytmu.ToString(); }
        #endregion

        /// <summary>Numer i opis algorytmu.</summary>
        public override string ToString()
        {
            // Concatenation turns a null number or description into empty text. Number 5 with
            // description "Brutto" gives "5 Brutto", and a null number gives " Brutto".
            return nrAlgorytmu + " " + opis;
        }
    }
}
