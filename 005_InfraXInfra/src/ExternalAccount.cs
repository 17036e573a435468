// KLASA DZIEDZINOWA: ExternalAccount
namespace Infra.XInfra
{
using Infra.Standardy;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using System;
using System.Data;
	/// <summary>
	/// Maps rows of table XSlKthObcy, whose key is the pair RdAnalityk plus AnalitykaKlucz, to
	/// instances of this class. Static methods read rows and instance methods insert, update and
	/// delete them, all through the static baza and upr fields. Both fields start as null, so
	/// SetBaza and SetUprawnienia must run before any query; otherwise the first access to baza or
	/// upr throws NullReferenceException.
	/// </summary>
	[Formy.InitDb]
	[Formy.InitUpr]
    public class ExternalAccount:IKlasaDziedzinowa
    {
        /// <summary>
        /// Shared by every instance and static method: every SQL statement in the class goes
        /// through this object, so replacing it affects all callers at once.
        /// </summary>
        static private DostepBd baza;
        /// <summary>
        /// Only upr.Login is read. Dopisz, Update and Usun use it as the operator value, so it must
        /// be non-null when any of them runs.
        /// </summary>
        static private Uprawnienia upr;
        /// <summary>
        /// Replaces the shared database access for the whole class, not for one instance.
        /// </summary>
        static public void SetBaza(DostepBd baza1)
        {
           baza = baza1;
        }
        /// <summary>
        /// Replaces the shared permissions object. Later writes record its Login as Oper.
        /// </summary>
        static public void SetUprawnienia(Uprawnienia upr1)
        {
          upr = upr1;
        }
        /// <summary>
        /// rdAnalityk and analitykaKlucz together identify a row: every WHERE clause and both
        /// in-memory lookups match on both of them. A null field is written to the database as
        /// DBNull.
        /// </summary>
        public string rdAnalityk = null; 
        public string analitykaKlucz = null; 
        /// <summary>
        /// Several fields differ from their column names: ShortName is NazwaSkr, Name1 to Name4 are
        /// Nazwa1 to Nazwa4, PostalCode is KodPocztowy, TaxId is NIP and CountryCode is SyKraj. Any
        /// SQL change must follow this mapping.
        /// </summary>
        public string ShortName = null; 
        public string Name1 = null; 
        public string Name2 = null; 
        public string Name3 = null; 
        public string Name4 = null; 
        public string miejscowosc = null; 
        public string PostalCode = null; 
        public string ulica = null; 
        public string bank1 = null; 
        public string bank2 = null; 
        public string kontoBankowe = null; 
        public string TaxId = null; 
        public string regon = null; 
        public string pesel = null; 
        public string telefon = null; 
        public string email = null; 
        public string CountryCode = null; 
        public string grupaNumeracjiKth = null; 
        /// <summary>
        /// On writes, neither oper nor dataCzas is sent. Oper comes from upr.Login and DataCzas
        /// from the server's GetDate(). These fields only carry values read back from a row, or the
        /// local values that Usun sets.
        /// </summary>
        public string oper = null; 
        public DateTime? dataCzas = null; 

        /// <summary>
        /// Copies each argument into its field without validation. Parameter names follow the
        /// column names, so nazwaSkr lands in ShortName, nIP in TaxId and syKraj in CountryCode.
        /// </summary>
        public ExternalAccount(string rdAnalityk, string analitykaKlucz, string nazwaSkr,
			string nazwa1, string nazwa2, string nazwa3, string nazwa4, 
			string miejscowosc, string kodPocztowy, string ulica,
			string bank1, string bank2, string kontoBankowe, string nIP, 
			string regon, string pesel, string telefon, string email, 
			string syKraj, string grupaNumeracjiKth, string oper, 
			DateTime? dataCzas) 
        {
            this.rdAnalityk = rdAnalityk;
            this.analitykaKlucz = analitykaKlucz;
            this.ShortName = nazwaSkr;
            this.Name1 = nazwa1;
            this.Name2 = nazwa2;
            this.Name3 = nazwa3;
            this.Name4 = nazwa4;
            this.miejscowosc = miejscowosc;
            this.PostalCode = kodPocztowy;
            this.ulica = ulica;
            this.bank1 = bank1;
            this.bank2 = bank2;
            this.kontoBankowe = kontoBankowe;
            this.TaxId = nIP;
            this.regon = regon;
            this.pesel = pesel;
            this.telefon = telefon;
            this.email = email;
            this.CountryCode = syKraj;
            this.grupaNumeracjiKth = grupaNumeracjiKth;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }
        /// <summary>
        /// Leaves every field null. DataRow2XSlKthObcy starts from this and fills in the columns it
        /// can read.
        /// </summary>
        public ExternalAccount() {}


        /// <summary>
        /// Loads every row into the table named XSlKthObcy inside ds, then declares the composite
        /// key on it. ds must be non-null, because the returned object from PolDajDS_DA is not used
        /// and ds.Tables is read right after.
        /// </summary>
        public static DataSet GetAll(DataSet ds)
        {
            baza.PolDajDS_DA("select rdAnalityk, analitykaKlucz, nazwaSkr, nazwa1, nazwa2, nazwa3, nazwa4, miejscowosc, kodPocztowy, ulica, bank1, bank2, kontoBankowe, nIP, regon, pesel, telefon, email, syKraj, grupaNumeracjiKth, oper, dataCzas from XSlKthObcy", "XSlKthObcy", ds);
            // The select names the columns rdAnalityk and analitykaKlucz in lower camel case.
            // Looking up RdAnalityk and AnalitykaKlucz here still works because
            // DataColumnCollection falls back to a case-insensitive match. Setting the primary key
            // throws if the loaded rows contain duplicate or null key pairs.
            ds.Tables["XSlKthObcy"].PrimaryKey = new DataColumn[] {ds.Tables["XSlKthObcy"].Columns["RdAnalityk"], ds.Tables["XSlKthObcy"].Columns["AnalitykaKlucz"]};
            return ds;
        }

        /// <summary>
        /// Returns the row with the given key pair, or null if there is none. Because SQL equality
        /// with NULL is never true, a null key argument finds no row and yields null.
        /// </summary>
        public static ExternalAccount GetByKeys(string rdAnalityk, string analitykaKlucz)
        {
          // Each SQL parameter is passed as three values: the value (null becomes DBNull.Value),
          // the DbType and a size. The size is the string length, so "AB" gives 2, and a null
          // value gets size 1.
          DataTable dt = baza.PolDajDT_DA("select rdAnalityk, analitykaKlucz, nazwaSkr, nazwa1, nazwa2, nazwa3, nazwa4, miejscowosc, kodPocztowy, ulica, bank1, bank2, kontoBankowe, nIP, regon, pesel, telefon, email, syKraj, grupaNumeracjiKth, oper, dataCzas from XSlKthObcy where RdAnalityk=@0 AND AnalitykaKlucz=@1", (object)rdAnalityk ?? System.DBNull.Value, System.Data.DbType.AnsiString, (rdAnalityk==null)?1:rdAnalityk.Length, (object)analitykaKlucz ?? System.DBNull.Value, System.Data.DbType.AnsiString, (analitykaKlucz==null)?1:analitykaKlucz.Length);
          ExternalAccount x = null;
          // Only the first row is converted. The composite key should make it unique, but nothing
          // here checks that.
          if (dt.Rows.Count>0) x=DataRow2XSlKthObcy(dt.Rows[0]);
          return x;
        }

        /// <summary>
        /// Counts the rows matching the key pair and reports whether there is at least one. As in
        /// GetByKeys, a null key argument never matches, so the result is false.
        /// </summary>
        public static bool CzyIstnieje(string rdAnalityk, string analitykaKlucz)
        {
          int liczbaLinii=0;
          liczbaLinii=baza.PolDajInt("select count(*) from XSlKthObcy where RdAnalityk=@0 AND AnalitykaKlucz=@1", (object)rdAnalityk ?? System.DBNull.Value, System.Data.DbType.AnsiString, (rdAnalityk==null)?1:rdAnalityk.Length, (object)analitykaKlucz ?? System.DBNull.Value, System.Data.DbType.AnsiString, (analitykaKlucz==null)?1:analitykaKlucz.Length);
          return (liczbaLinii>0);
        }

        public bool Dopisz()
        {
          // Unlike the other values, upr.Login gets no null handling: its Length is read directly,
          // so a null Login throws before the statement runs.
          baza.PolBezW("insert into XSlKthObcy(RdAnalityk, AnalitykaKlucz, NazwaSkr, Nazwa1, Nazwa2, Nazwa3, Nazwa4, Miejscowosc, KodPocztowy, Ulica, Bank1, Bank2, KontoBankowe, NIP, Regon, Pesel, Telefon, Email, SyKraj, GrupaNumeracjiKth, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, GetDate())", (object)rdAnalityk ?? System.DBNull.Value, System.Data.DbType.AnsiString, (rdAnalityk==null)?1:rdAnalityk.Length, (object)analitykaKlucz ?? System.DBNull.Value, System.Data.DbType.AnsiString, (analitykaKlucz==null)?1:analitykaKlucz.Length, (object)ShortName ?? System.DBNull.Value, System.Data.DbType.AnsiString, (ShortName==null)?1:ShortName.Length, (object)Name1 ?? System.DBNull.Value, System.Data.DbType.AnsiString, (Name1==null)?1:Name1.Length, (object)Name2 ?? System.DBNull.Value, System.Data.DbType.AnsiString, (Name2==null)?1:Name2.Length, (object)Name3 ?? System.DBNull.Value, System.Data.DbType.AnsiString, (Name3==null)?1:Name3.Length, (object)Name4 ?? System.DBNull.Value, System.Data.DbType.AnsiString, (Name4==null)?1:Name4.Length, (object)miejscowosc ?? System.DBNull.Value, System.Data.DbType.AnsiString, (miejscowosc==null)?1:miejscowosc.Length, (object)PostalCode ?? System.DBNull.Value, System.Data.DbType.AnsiString, (PostalCode==null)?1:PostalCode.Length, (object)ulica ?? System.DBNull.Value, System.Data.DbType.AnsiString, (ulica==null)?1:ulica.Length, (object)bank1 ?? System.DBNull.Value, System.Data.DbType.AnsiString, (bank1==null)?1:bank1.Length, (object)bank2 ?? System.DBNull.Value, System.Data.DbType.AnsiString, (bank2==null)?1:bank2.Length, (object)kontoBankowe ?? System.DBNull.Value, System.Data.DbType.AnsiString, (kontoBankowe==null)?1:kontoBankowe.Length, (object)TaxId ?? System.DBNull.Value, System.Data.DbType.AnsiString, (TaxId==null)?1:TaxId.Length, (object)regon ?? System.DBNull.Value, System.Data.DbType.AnsiString, (regon==null)?1:regon.Length, (object)pesel ?? System.DBNull.Value, System.Data.DbType.AnsiString, (pesel==null)?1:pesel.Length, (object)telefon ?? System.DBNull.Value, System.Data.DbType.AnsiString, (telefon==null)?1:telefon.Length, (object)email ?? System.DBNull.Value, System.Data.DbType.AnsiString, (email==null)?1:email.Length, (object)CountryCode ?? System.DBNull.Value, System.Data.DbType.AnsiString, (CountryCode==null)?1:CountryCode.Length, (object)grupaNumeracjiKth ?? System.DBNull.Value, System.Data.DbType.AnsiString, (grupaNumeracjiKth==null)?1:grupaNumeracjiKth.Length, upr.Login, System.Data.DbType.AnsiString, upr.Login.Length);
          return true;
        }

        /// <summary>
        /// Rewrites every column of the row whose key equals the instance's current key pair,
        /// setting Oper to upr.Login and DataCzas to server time. The key columns are set to the
        /// same values used in the WHERE clause, so they keep their value and this method cannot
        /// move a row to a new key. If no row matches, nothing changes and it still returns true.
        /// </summary>
        public bool Update()
        {
          // The 23 parameter triples must stay in placeholder order. @0 to @19 are the columns,
          // @20 is the login, and @21 and @22 repeat the key pair for the WHERE clause.
          baza.PolBezW("update XSlKthObcy set RdAnalityk=@0, AnalitykaKlucz=@1, NazwaSkr=@2, Nazwa1=@3, Nazwa2=@4, Nazwa3=@5, Nazwa4=@6, Miejscowosc=@7, KodPocztowy=@8, Ulica=@9, Bank1=@10, Bank2=@11, KontoBankowe=@12, NIP=@13, Regon=@14, Pesel=@15, Telefon=@16, Email=@17, SyKraj=@18, GrupaNumeracjiKth=@19, Oper=@20, DataCzas=GetDate() where RdAnalityk=@21 and AnalitykaKlucz=@22", (object)rdAnalityk ?? System.DBNull.Value, System.Data.DbType.AnsiString, (rdAnalityk==null)?1:rdAnalityk.Length, (object)analitykaKlucz ?? System.DBNull.Value, System.Data.DbType.AnsiString, (analitykaKlucz==null)?1:analitykaKlucz.Length, (object)ShortName ?? System.DBNull.Value, System.Data.DbType.AnsiString, (ShortName==null)?1:ShortName.Length, (object)Name1 ?? System.DBNull.Value, System.Data.DbType.AnsiString, (Name1==null)?1:Name1.Length, (object)Name2 ?? System.DBNull.Value, System.Data.DbType.AnsiString, (Name2==null)?1:Name2.Length, (object)Name3 ?? System.DBNull.Value, System.Data.DbType.AnsiString, (Name3==null)?1:Name3.Length, (object)Name4 ?? System.DBNull.Value, System.Data.DbType.AnsiString, (Name4==null)?1:Name4.Length, (object)miejscowosc ?? System.DBNull.Value, System.Data.DbType.AnsiString, (miejscowosc==null)?1:miejscowosc.Length, (object)PostalCode ?? System.DBNull.Value, System.Data.DbType.AnsiString, (PostalCode==null)?1:PostalCode.Length, (object)ulica ?? System.DBNull.Value, System.Data.DbType.AnsiString, (ulica==null)?1:ulica.Length, (object)bank1 ?? System.DBNull.Value, System.Data.DbType.AnsiString, (bank1==null)?1:bank1.Length, (object)bank2 ?? System.DBNull.Value, System.Data.DbType.AnsiString, (bank2==null)?1:bank2.Length, (object)kontoBankowe ?? System.DBNull.Value, System.Data.DbType.AnsiString, (kontoBankowe==null)?1:kontoBankowe.Length, (object)TaxId ?? System.DBNull.Value, System.Data.DbType.AnsiString, (TaxId==null)?1:TaxId.Length, (object)regon ?? System.DBNull.Value, System.Data.DbType.AnsiString, (regon==null)?1:regon.Length, (object)pesel ?? System.DBNull.Value, System.Data.DbType.AnsiString, (pesel==null)?1:pesel.Length, (object)telefon ?? System.DBNull.Value, System.Data.DbType.AnsiString, (telefon==null)?1:telefon.Length, (object)email ?? System.DBNull.Value, System.Data.DbType.AnsiString, (email==null)?1:email.Length, (object)CountryCode ?? System.DBNull.Value, System.Data.DbType.AnsiString, (CountryCode==null)?1:CountryCode.Length, (object)grupaNumeracjiKth ?? System.DBNull.Value, System.Data.DbType.AnsiString, (grupaNumeracjiKth==null)?1:grupaNumeracjiKth.Length, upr.Login, System.Data.DbType.AnsiString, upr.Login.Length, (object)rdAnalityk ?? System.DBNull.Value, System.Data.DbType.AnsiString, (rdAnalityk==null)?1:rdAnalityk.Length, (object)analitykaKlucz ?? System.DBNull.Value, System.Data.DbType.AnsiString, (analitykaKlucz==null)?1:analitykaKlucz.Length);
          return true;
        }

        /// <summary>
        /// Deletes this instance's row inside a transaction. It first runs Update, so the row
        /// carries the deleting login and a fresh server DataCzas right before it is removed.
        /// </summary>
        public bool Usun()
        {
          baza.OtworzPolaczenie();
          // Only when OtworzTransakcje returns true does this method commit or roll back and close
          // the connection itself. Otherwise both are left to whoever opened the transaction, and
          // the Update and delete simply join it.
          bool czyByloOtwarte = baza.OtworzTransakcje();
          // These local values are not what Update writes: it takes upr.Login and GetDate()
          // directly. They only change what this instance holds after the call.
          this.oper = upr.Login;
          this.dataCzas = DateTime.Now;
          try
          {
            //historia
            this.Update();
            // Removes the row by the same key pair that the preceding Update matched. A null key
            // part matches nothing, so nothing is deleted.
            baza.PolBezW("delete from XSlKthObcy where RdAnalityk=@0 and AnalitykaKlucz=@1 ", (object)rdAnalityk ?? System.DBNull.Value, System.Data.DbType.AnsiString, (rdAnalityk==null)?1:rdAnalityk.Length, (object)analitykaKlucz ?? System.DBNull.Value, System.Data.DbType.AnsiString, (analitykaKlucz==null)?1:analitykaKlucz.Length);
            // Commits only if this call opened the transaction, so an enclosing caller's
            // transaction is not ended early.
            if (czyByloOtwarte)
            {
                baza.ZamknijTransakcje(true);
                baza.ZamknijPolaczenie();
            }
          }
          catch (Exception err)
          {
            // On any failure from Update or the delete, a transaction this call opened is rolled
            // back before the exception goes back to the caller.
            if (czyByloOtwarte)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
            }
		    throw err;
	      }
          // Reached only when no exception was thrown.
          return true;
        }
       
        //Funkcje pomocnicze

        public static ExternalAccount DataRow2XSlKthObcy(DataRow dr)
        {
            // Builds an instance from a row by the database column names, not the field names.
            // Lookup is case-insensitive, so the lower-camel-case columns from GetAll and
            // GetByKeys still match. Each field is read in its own try, so a missing column only
            // leaves that field null. Even a null dr yields an instance with every field null,
            // because each inner catch absorbs the error.
            try
            {
                ExternalAccount x = new ExternalAccount();
                //wszystkie pola klasy dziedzinowej
                try { x.rdAnalityk = (dr.IsNull("RdAnalityk"))?null:dr["RdAnalityk"].ToString(); } catch {}
                try { x.analitykaKlucz = (dr.IsNull("AnalitykaKlucz"))?null:dr["AnalitykaKlucz"].ToString(); } catch {}
                try { x.ShortName = (dr.IsNull("NazwaSkr"))?null:dr["NazwaSkr"].ToString(); } catch {}
                try { x.Name1 = (dr.IsNull("Nazwa1"))?null:dr["Nazwa1"].ToString(); } catch {}
                try { x.Name2 = (dr.IsNull("Nazwa2"))?null:dr["Nazwa2"].ToString(); } catch {}
                try { x.Name3 = (dr.IsNull("Nazwa3"))?null:dr["Nazwa3"].ToString(); } catch {}
                try { x.Name4 = (dr.IsNull("Nazwa4"))?null:dr["Nazwa4"].ToString(); } catch {}
                try { x.miejscowosc = (dr.IsNull("Miejscowosc"))?null:dr["Miejscowosc"].ToString(); } catch {}
                try { x.PostalCode = (dr.IsNull("KodPocztowy"))?null:dr["KodPocztowy"].ToString(); } catch {}
                try { x.ulica = (dr.IsNull("Ulica"))?null:dr["Ulica"].ToString(); } catch {}
                try { x.bank1 = (dr.IsNull("Bank1"))?null:dr["Bank1"].ToString(); } catch {}
                try { x.bank2 = (dr.IsNull("Bank2"))?null:dr["Bank2"].ToString(); } catch {}
                try { x.kontoBankowe = (dr.IsNull("KontoBankowe"))?null:dr["KontoBankowe"].ToString(); } catch {}
                try { x.TaxId = (dr.IsNull("NIP"))?null:dr["NIP"].ToString(); } catch {}
                try { x.regon = (dr.IsNull("Regon"))?null:dr["Regon"].ToString(); } catch {}
                try { x.pesel = (dr.IsNull("Pesel"))?null:dr["Pesel"].ToString(); } catch {}
                try { x.telefon = (dr.IsNull("Telefon"))?null:dr["Telefon"].ToString(); } catch {}
                try { x.email = (dr.IsNull("Email"))?null:dr["Email"].ToString(); } catch {}
                try { x.CountryCode = (dr.IsNull("SyKraj"))?null:dr["SyKraj"].ToString(); } catch {}
                try { x.grupaNumeracjiKth = (dr.IsNull("GrupaNumeracjiKth"))?null:dr["GrupaNumeracjiKth"].ToString(); } catch {}
                try { x.oper = (dr.IsNull("Oper"))?null:dr["Oper"].ToString(); } catch {}
                // DataCzas is turned to text and parsed back with DateTime.Parse under the current
                // culture. A value that does not parse leaves dataCzas null instead of failing the
                // whole row.
                try { x.dataCzas = (dr.IsNull("DataCzas"))?null:(DateTime?)DateTime.Parse(dr["DataCzas"].ToString()); } catch {}
                return x;
             }
             catch
             {
                // Any exception that escapes the per-field handlers ends in null rather than a
                // partly built instance.
                return null;  
             }
        }


        //funkcja zwraca -1 gdy nie znajdzie obiektu x w tablicy
        public static int FindIndexInTable(ExternalAccount x, DataTable dt)
        {
            // Linear scan for the first row whose RdAnalityk and AnalitykaKlucz text equal x's
            // key, compared ordinally and case-sensitively. For rows with keys (A,1) and (A,2) and
            // x = (A,2), k stops at 1. Both key fields of x must be non-null, since ToString is
            // called on them. A null x returns -1 at once.
            if (x!=null)
            {
              int k=0;
              // The loop keeps going while either key part differs, so it stops only on a row
              // where both parts match. A DBNull cell becomes "" and so never matches a non-empty
              // key.
              while (k<dt.Rows.Count && (dt.Rows[k]["RdAnalityk"].ToString()!=x.rdAnalityk.ToString()
  || dt.Rows[k]["AnalitykaKlucz"].ToString()!=x.analitykaKlucz.ToString())
) k++;
              // k equals Rows.Count only when the scan ran past the last row without a match.
              return (k==dt.Rows.Count)?-1:k;
            }
            else return -1;
        }


        //funkcja zwraca null gdy nie znajdzie obiektu w tablicy, dla złożonego klucza- bierze kolumny tak jak w bazie danych
        public static ExternalAccount FindInTableByColumn(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            // Returns the first row whose nazwaKolumny cell, as text, equals wartKolumny,
            // converted to an instance. A null wartKolumny never matches, because the cell text is
            // never null. An unknown column or a null dt is caught and also gives null.
            try
            {
                int k=0;
                while (k<dt.Rows.Count && dt.Rows[k][nazwaKolumny].ToString()!=wartKolumny) k++;
                // No row matched.
                if (k==dt.Rows.Count) return null;
                // The result can still be null if the conversion itself fails.
                return DataRow2XSlKthObcy(dt.Rows[k]);
            }
            catch
            {
                return null;
            }
        }

        public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return null; }
        public bool I_SprawdzPoprawnosc(string klucz) { return false;}
        public string I_PobierzOpis(string klucz) { return "";}
        public string I_DajKlucz() { return "";}


        public static  DataSet DajWszystkieNowe(int rok, string rodzajDokumentow, string nrSystemu, DataSet ds)
        {
            // Info1 to Info6 each come from a TOP(1) subquery without ORDER BY, so when several
            // XIDokDod rows match, which row supplies them is not fixed. ROBSyKth is '' in this
            // half so both halves share a column list.
            string strSQL = @"SELECT distinct  ob.RdAnalityk, ob.AnalitykaKlucz, ob.NazwaSkr, ob.Nazwa1, ob.Nazwa2, ob.Nazwa3, ob.Nazwa4, ob.Miejscowosc, ob.KodPocztowy, ob.Ulica, ob.Bank1, ob.Bank2, ob.KontoBankowe, ob.NIP, ob.Regon, ob.Pesel, 
                              ob.Telefon, ob.Email, ob.SyKraj, ob.GrupaNumeracjiKth, ob.Oper, ob.DataCzas, '' as ROBSyKth,
							  (select top(1) info1 from XIDokDod id where ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok =@0 AND id.RodzajDokumentow =@1 AND id.NrSystemu =@2 AND REPLACE(id.Analityka, '0', '') = '' AND CzyZaksFK = 0) Info1,
							  (select top(1) info2 from XIDokDod id where ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok =@0 AND id.RodzajDokumentow =@1 AND id.NrSystemu =@2 AND REPLACE(id.Analityka, '0', '') = '' AND CzyZaksFK = 0) Info2,
							  (select top(1) info3 from XIDokDod id where ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok =@0 AND id.RodzajDokumentow =@1 AND id.NrSystemu =@2 AND REPLACE(id.Analityka, '0', '') = '' AND CzyZaksFK = 0) Info3,
							  (select top(1) info4 from XIDokDod id where ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok =@0 AND id.RodzajDokumentow =@1 AND id.NrSystemu =@2 AND REPLACE(id.Analityka, '0', '') = '' AND CzyZaksFK = 0) Info4,
							  (select top(1) info5 from XIDokDod id where ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok =@0 AND id.RodzajDokumentow =@1 AND id.NrSystemu =@2 AND REPLACE(id.Analityka, '0', '') = '' AND CzyZaksFK = 0) Info5,
							  (select top(1) info6 from XIDokDod id where ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok =@0 AND id.RodzajDokumentow =@1 AND id.NrSystemu =@2 AND REPLACE(id.Analityka, '0', '') = '' AND CzyZaksFK = 0) Info6
                                   FROM         XSlKthObcy ob
                              WHERE(AnalitykaKlucz in (select top(1) kluczGlowny from XIDokDod id where ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok =@0 AND id.RodzajDokumentow =@1 AND id.NrSystemu =@2 AND REPLACE(id.Analityka, '0', '') = '' AND CzyZaksFK = 0) )
                                     AND(AnalitykaKlucz NOT IN
                                     (SELECT     Info1War
                                      FROM          XSlKthInfo
                                      WHERE(SySlow = ISNULL((select syslowwy from XTabKonwXNagObEw where SySlowWe = ob.RdAnalityk ), 'K' + ob.RdAnalityk)) AND(SyInfo = '901KluczObcy')))

								  
union all
SELECT DISTINCT  ob.RdAnalityk, ob.AnalitykaKlucz, ob.NazwaSkr, ob.Nazwa1, ob.Nazwa2, ob.Nazwa3, ob.Nazwa4, ob.Miejscowosc, ob.KodPocztowy, ob.Ulica, ob.Bank1, ob.Bank2, ob.KontoBankowe, ob.NIP, ob.Regon, ob.Pesel, 
                              ob.Telefon, ob.Email, ob.SyKraj, ob.GrupaNumeracjiKth, ob.Oper, ob.DataCzas, idok.analityka as ROBSyKth,
							  (SELECT TOP(1) info1 FROM XIDokDod id WHERE ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok =@0 AND id.RodzajDokumentow =@1 AND id.NrSystemu =@2 AND CzyZaksFK = 0) Info1,
							  (SELECT TOP(1) info2 FROM XIDokDod id WHERE ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok =@0 AND id.RodzajDokumentow =@1 AND id.NrSystemu =@2 AND CzyZaksFK = 0) Info2,
							  (SELECT TOP(1) info3 FROM XIDokDod id WHERE ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok =@0 AND id.RodzajDokumentow =@1 AND id.NrSystemu =@2 AND CzyZaksFK = 0) Info3,
							  (SELECT TOP(1) info4 FROM XIDokDod id WHERE ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok =@0 AND id.RodzajDokumentow =@1 AND id.NrSystemu =@2 AND CzyZaksFK = 0) Info4,
							  (SELECT TOP(1) info5 FROM XIDokDod id WHERE ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok =@0 AND id.RodzajDokumentow =@1 AND id.NrSystemu =@2 AND CzyZaksFK = 0) Info5,
							  (SELECT TOP(1) info6 FROM XIDokDod id WHERE ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok =@0 AND id.RodzajDokumentow =@1 AND id.NrSystemu =@2 AND CzyZaksFK = 0) Info6
                                   FROM         XSlKthObcy ob

                              INNER JOIN XIDokDod idok

                                ON ob.AnalitykaKlucz = idok.KluczGlowny

                                AND idok.Rok =@0

                                AND idok.RodzajDokumentow =@1

                                AND idok.NrSystemu =@2

                                AND CzyZaksFK = 0

                                AND REPLACE(idok.Analityka, '0', '') <> ''
                              WHERE

                              0 = (SELECT COUNT(*) FROM XSlKth WHERE

                                            XSlKth.SySlow = (SELECT TOP(1) SySlowKth
                                                        FROM XIDokObceGrupy gr

                                                        WHERE idok.NrSystemu = gr.PodgrupaNrSystemu

                                                            AND idok.RodzajDokumentow = gr.GrupaDokRodzSystemu

                                                            AND gr.okresO = (SElECT TOP(1) okresO FROM XOkresyModuly WHERE XOkresyModuly.Rok =@0 AND XOkresyModuly.SymbolModulu = 'NFK')
																				AND OdDnia<= GETDATE() ORDER BY OdDnia DESC)
															AND XSlKth.SyKth = idok.Analityka)";
            // rok is sent as Int32 with size 4 and the strings as Unicode String, unlike the
            // AnsiString used elsewhere. Reading rodzajDokumentow.Length and nrSystemu.Length
            // means neither may be null. The second half adds one row per open entry with a
            // non-zero Analityka, exposed as ROBSyKth, when no XSlKth row has that SyKth. The
            // dictionary is chosen through XIDokObceGrupy for the period of module 'NFK' in that
            // year, taking OdDnia not after now and latest first. UNION ALL means one key can
            // appear in both halves and several times in the second, and no primary key is set on
            // the result.
            ds = baza.PolDajDS_DA(strSQL, "XSlKthObcy", ds, rok, System.Data.DbType.Int32, 4, rodzajDokumentow, System.Data.DbType.String, rodzajDokumentow.Length, 
                nrSystemu, System.Data.DbType.String, nrSystemu.Length);
            return ds;
        }

        /// <summary>
        /// Runs only the first half of DajWszystkieNowe's query: the all-zero-Analityka rows not
        /// yet registered under '901KluczObcy'. The result has no ROBSyKth column and no second
        /// branch.
        /// </summary>
        public static DataSet DajWszystkieNoweKopia(int rok, string rodzajDokumentow, string nrSystemu, DataSet ds)
        {
            string strSQL = @"SELECT  distinct  ob.RdAnalityk, ob.AnalitykaKlucz, ob.NazwaSkr, ob.Nazwa1, ob.Nazwa2, ob.Nazwa3, ob.Nazwa4, ob.Miejscowosc, ob.KodPocztowy, ob.Ulica, ob.Bank1, ob.Bank2, ob.KontoBankowe, ob.NIP, ob.Regon, ob.Pesel, 
                              ob.Telefon, ob.Email, ob.SyKraj, ob.GrupaNumeracjiKth, ob.Oper, ob.DataCzas, 
							  (select top(1) info1 from XIDokDod id where ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok=@0 AND id.RodzajDokumentow=@1 AND id.NrSystemu=@2 AND REPLACE(id.Analityka, '0', '') = '' AND CzyZaksFK=0) Info1,
							  (select top(1) info2 from XIDokDod id where ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok=@0 AND id.RodzajDokumentow=@1 AND id.NrSystemu=@2 AND REPLACE(id.Analityka, '0', '') = '' AND CzyZaksFK=0) Info2,
							  (select top(1) info3 from XIDokDod id where ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok=@0 AND id.RodzajDokumentow=@1 AND id.NrSystemu=@2 AND REPLACE(id.Analityka, '0', '') = '' AND CzyZaksFK=0) Info3,
							  (select top(1) info4 from XIDokDod id where ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok=@0 AND id.RodzajDokumentow=@1 AND id.NrSystemu=@2 AND REPLACE(id.Analityka, '0', '') = '' AND CzyZaksFK=0) Info4,
							  (select top(1) info5 from XIDokDod id where ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok=@0 AND id.RodzajDokumentow=@1 AND id.NrSystemu=@2 AND REPLACE(id.Analityka, '0', '') = '' AND CzyZaksFK=0) Info5,
							  (select top(1) info6 from XIDokDod id where ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok=@0 AND id.RodzajDokumentow=@1 AND id.NrSystemu=@2 AND REPLACE(id.Analityka, '0', '') = '' AND CzyZaksFK=0) Info6
                              FROM         XSlKthObcy ob
                              WHERE   (AnalitykaKlucz in (select top(1) kluczGlowny from XIDokDod id where ob.AnalitykaKlucz = id.KluczGlowny AND id.Rok=@0 AND id.RodzajDokumentow=@1 AND id.NrSystemu=@2 AND REPLACE(id.Analityka, '0', '') = '' AND CzyZaksFK=0) )
                                     AND   (AnalitykaKlucz NOT IN
                                     (SELECT     Info1War
                                      FROM          XSlKthInfo
                                      WHERE      ( SySlow = ISNULL ((select syslowwy from XTabKonwXNagObEw where SySlowWe = ob.RdAnalityk ),'K'+ob.RdAnalityk)  ) AND (SyInfo = '901KluczObcy')))";

            // The parameters are bound exactly as in DajWszystkieNowe, with the same non-null
            // requirement on both strings.
            ds = baza.PolDajDS_DA(strSQL, "XSlKthObcy", ds, rok, System.Data.DbType.Int32, 4, rodzajDokumentow, System.Data.DbType.String, rodzajDokumentow.Length,
                nrSystemu, System.Data.DbType.String, nrSystemu.Length);
            return ds;
        }

    }
}
