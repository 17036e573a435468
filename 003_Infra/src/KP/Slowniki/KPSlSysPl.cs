/*
 * Maps rows of the KPSlSysPl table, keyed by the pair sySlow and kod, to objects with public
 * fields, and runs all SQL for them on a static connection set through SetBaza. The static readers
 * either fill a DataSet table named KPSlSysPl with that composite primary key, or return a single
 * object built by DataRow2KPSlSysPl. Dopisz, Modyfikuj and Usun write the current field values
 * back by key. The I_ methods resolve an entry from a string key split into dictionary and code
 * parts. Modyfikuj also uses the permissions set by SetUprawnienia to read a ledger parameter and
 * may rename the matching analytic account.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Infra.Standardy;
using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.Refleksja;
using Infra.Formy;

namespace Infra.KP.Slowniki
{
    /// <summary>A class which represents the KPSlSysPl table.</summary>
    [InitDb]
    [InitUpr]
    public class KPSlSysPl: IKlasaDziedzinowa, IDajWszystko, INazwaPelna, INazwaSkr
    {
		/// <summary>
		/// Every query method dereferences this, so SetBaza must run before any of them.
		/// </summary>
		private static Infra.Bazy.DostepBd baza = null;

		#region Bardzo WazneParametry ...........................................

		/// <summary>
		/// Used only by Modyfikuj, both for reading the ledger parameter and for closing a
		/// transaction it opened itself.
		/// </summary>
		private static Uprawnienia upr;

		public static void SetBaza(Infra.Bazy.DostepBd baza1) { baza = baza1; }

		#endregion Bardzo WazneParametry ...........................................

		/// <summary>
		/// sySlow and kod together form the key that every WHERE clause, lookup and primary key in
		/// this class uses.
		/// </summary>
		public string sySlow = "";
		public string kod = "";
		public string nazwaSkr = "";
		/// <summary>
		/// Stays '\0' until assigned. It is sent as a fixed-length value of size 1.
		/// </summary>
		public char rodzajStawki = '\0';
		public string kodZasad = "";
		public int terminWyp = 0;
		/// <summary>
		/// Dopisz and Modyfikuj write NULL for odDnia and doDnia when they are at or below
		/// XKPConst.DataMinimalna. dataCzas is always written as it stands.
		/// </summary>
		public DateTime odDnia = Convert.ToDateTime("1-1-1753");
		public DateTime doDnia = Convert.ToDateTime("1-1-1753");
		public string oper = "";
		public DateTime dataCzas = Convert.ToDateTime("1-1-1753");

		#region konstruktory ........................................................

		/// <summary>A contructor which takes Item as parameter and initialize KPSlSysPl class.</summary>
		public KPSlSysPl(/* Item */
			string sySlow, 
			string kod, 
			string nazwaSkr, 
			char rodzajStawki,
			string kodZasad,
			int terminWyp,
			DateTime odDnia,
			DateTime doDnia,
			string oper,
			DateTime dataCzas)
		{
			this.sySlow = sySlow;
			this.kod = kod;
			this.nazwaSkr = nazwaSkr;
            this.rodzajStawki = rodzajStawki;
            this.kodZasad = kodZasad;
			this.terminWyp = terminWyp;
			this.odDnia = odDnia;
			this.doDnia = doDnia;
            this.oper = oper;
			this.dataCzas = dataCzas;
		}
		#endregion konstruktory .....................................................

		/// <summary>A contructor which takes nothing as parameter and initialize KPSLSysPl class.</summary>
        public KPSlSysPl()
		{
		}

		/// <summary>
		/// Loads all records of the KPSlSysPl table into the given dataset.
		/// </summary>
        public static DataSet DajWszystko(DataSet ds)
		{
            baza.PolDajDS_DA("select sySlow, kod, nazwaSkr, rodzajStawki, kodZasad, terminWyp, odDnia, doDnia, oper, dataCzas from KPSlSysPl",
                             "KPSlSysPl", ds);
            // Setting the key lets callers use Rows.Find by (sySlow, kod). The lookups of SySlow
            // and Kod succeed because DataColumnCollection falls back to a case-insensitive name
            // match.
            ds.Tables["KPSlSysPl"].PrimaryKey = new DataColumn[] {                         
                        ds.Tables["KPSlSysPl"].Columns["SySlow"], 
                        ds.Tables["KPSlSysPl"].Columns["Kod"]
            };
			return ds;
		}

		/// <summary>
		/// Declaration of static method used to obtain record from db based on uniqe key.
		/// </summary>
		public static KPSlSysPl DajObiekt(/* Item */ string sySlow, string kod)
		{
			// Parameters come as triples of value, DbType and size, with sizes taken from string
			// lengths. A null sySlow or kod therefore throws before the query runs.
			DataTable dt = 
			baza.PolDajDT_DA("select sySlow, kod, nazwaSkr, rodzajStawki, kodZasad, terminWyp, odDnia, doDnia, oper, dataCzas from KPSlSysPl where SySlow=@0 AND Kod=@1", 
				new object[] {sySlow, DbType.AnsiString, sySlow.Length, kod, DbType.AnsiString, kod.Length});
			KPSlSysPl kpsl = null;
			// Only the first row is used. Null is returned when nothing matches.
			if (dt.Rows.Count > 0) kpsl = DataRow2KPSlSysPl(dt.Rows[0]);
			return kpsl;
		}

		/// <summary>
		/// Declaration of static method used to indentify record from db based on uniqe keys.
		/// </summary>
		public static bool CzyIstnieje(/* Item */ string sySlow, string kod)
		{
			int i = 0;
			i = baza.PolDajInt("select count(*) from KPSlSysPl where SySlow=@0 AND Kod=@1", 
				new object[] {sySlow, DbType.AnsiString, sySlow.Length, kod, DbType.AnsiString, kod.Length});
			return i > 0;
		}
		/// <summary>
		/// Deletes the record from the database.
		/// </summary>
		public bool Usun()
		{
                    // Returns true whenever the command does not throw, including when no row
                    // matched.
                    baza.PolBezW("delete from KPSlSysPl where SySlow=@0 and Kod=@1 ",
				 new object[] {sySlow, DbType.AnsiString, sySlow.Length, kod, DbType.AnsiString, kod.Length});
			return true;
		}

		/// <summary>
		/// Linear scan comparing the string forms of both key columns. It returns the row index, or
		/// -1 for a null argument or no match. Example: with three rows and a match in the second,
		/// i stops at 1; with no match, i reaches 3 and -1 is returned.
		/// </summary>
		public static int SzukajPozWDT(KPSlSysPl x, DataTable dt)
		{
			if (x!=null) 
			{
				int i=0; 
				while (i<dt.Rows.Count && 
					(dt.Rows[i]["SySlow"].ToString() != x.sySlow.ToString() || 
					dt.Rows[i]["Kod"].ToString() != x.kod.ToString())) 
				{
					i++;
				}
				return i==dt.Rows.Count?-1:i;
			} else return -1;
		}


		/// <summary>
		/// Returns the first row whose column text equals the value, as an object. No match, or any
		/// exception such as an unknown column name, gives null.
		/// </summary>
		public static KPSlSysPl SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
		{
			try
			{
				int i=0;
				while (i<dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString()!= wartKolumny) 
				{
					i++;
				}
				if (i==dt.Rows.Count) return null;
				return DataRow2KPSlSysPl((DataRow)(dt.Rows[i]));
			} catch 
			  {
				return null;
			  }
		}

		#region Dodatkowe metody Statyczne ..................................................

		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		public static DataSet DajObszarSlownika(string syslow, DataSet ds)
		{
           // Loads one dictionary with all its columns, then keys the table like DajWszystko.
           baza.PolDajDS_DA("select * from KPSlSysPl where SySlow=@0", "KPSlSysPl", ds, 
                new object[] { syslow, DbType.AnsiString, syslow.Length });
			ds.Tables["KPSlSysPl"].PrimaryKey = new DataColumn[] {                         
                        ds.Tables["KPSlSysPl"].Columns["SySlow"], 
                        ds.Tables["KPSlSysPl"].Columns["Kod"]
            };
			return ds;
		}


		#endregion Dodatkowe metody Statyczne .............................................


		 #region Public methods ...................................................
		/// <summary>
		/// Inserts the record into the KPSlSysPl table.
		/// </summary>
		public bool Dopisz()
		{
			// terminWyp is sent as a two-byte Int16. A NULL date is sent with size 1 and a real
			// date with size 4.
			baza.PolBezW("insert into KPSlSysPl(SySlow, Kod, NazwaSkr, RodzajStawki, KodZasad, TerminWyp, OdDnia, DoDnia, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9)", 
				new object[] { 
					sySlow, DbType.AnsiString, sySlow.Length, 
					kod, DbType.AnsiString, kod.Length,
					nazwaSkr, DbType.AnsiString, nazwaSkr.Length, 
					rodzajStawki, DbType.StringFixedLength, 1, 
					kodZasad, DbType.AnsiString, kodZasad.Length, 
					terminWyp, DbType.Int16, 2, 
					odDnia <= XKPConst.DataMinimalna? DBNull.Value:(object)(odDnia), DbType.DateTime, odDnia <= XKPConst.DataMinimalna ? 1 : 4, 
					doDnia <= XKPConst.DataMinimalna? DBNull.Value:(object)(doDnia), DbType.DateTime, doDnia <= XKPConst.DataMinimalna ? 1 : 4,
					oper, DbType.AnsiString, oper.Length, 
					dataCzas, DbType.DateTime, 4});
			return true;
		}
		#endregion

		/// <summary>
		/// Updates the record in the database and, when enabled in the ledger settings, refreshes the analytic account names.
		/// </summary>
		public bool Modyfikuj()
		{                                                                              
			// Records whether this call opened the connection. Only then does it commit or roll
			// back and close; otherwise the caller's transaction stays in charge.
			bool zam = false;
			try
			{
                            if(! baza.CzyOtwarta())                    
                            {
                                baza.OtworzPolaczenie();
                                baza.OtworzTransakcje();
                                zam = true;
                            }

	             	baza.PolBezW(	"update KPSlSysPl set NazwaSkr=@2, RodzajStawki=@3, KodZasad=@4, TerminWyp=@5, OdDnia=@6, DoDnia=@7, Oper=@8, DataCzas=@9 where SySlow=@0 and Kod=@1", 
				new object[] {
					sySlow, DbType.AnsiString, sySlow.Length,
					kod, DbType.AnsiString, kod.Length,
					nazwaSkr, DbType.AnsiString, nazwaSkr.Length, 
					rodzajStawki, DbType.StringFixedLength, 1, 
					kodZasad, DbType.AnsiString, kodZasad.Length, 
					terminWyp, DbType.Int16, 2, 
					odDnia <= XKPConst.DataMinimalna? DBNull.Value:(object)(odDnia), DbType.DateTime, odDnia <= XKPConst.DataMinimalna ? 1 : 4, 
					doDnia <= XKPConst.DataMinimalna? DBNull.Value:(object)(doDnia), DbType.DateTime, doDnia <= XKPConst.DataMinimalna ? 1 : 4,
					oper, DbType.AnsiString, oper.Length, 
					dataCzas, DbType.DateTime, 4});

				CntrlRefleksja cr = new CntrlRefleksja(upr);
				// Reads the ledger parameter 05AktTPK for the company's current period. Renaming
				// happens only when its value equals bool.TrueString, compared case-sensitively as
				// the text "True".
				IParametr ipbol = cr.DajParametr("NFK.dll", "Infra.NFK.FKParGlob", "05AktTPK", CntrlXOkresy.okresFirmy.okresO);
				if (ipbol != null && ipbol.DajWartosc() == bool.TrueString)
				{
					// Passes the trimmed short name and the untrimmed full name.
					XTPKOpis.AktualizujNazweAnalityki(CntrlXOkresy.okresFirmy.okresO, sySlow, kod, DajNazweSkr(), DajNazwePelna()) ;
				}


				if(zam)
				{
					upr.DajDostepBd().ZamknijTransakcje(true);
					upr.DajDostepBd().ZamknijPolaczenie();
				}
                        }
			catch (Exception e)
			{
				// Rolls back only a transaction this call opened, then rethrows so that a caller
				// such as ZapisanieDanychDoBazy rolls back its own.
				if (zam)
				{
                            upr.DajDostepBd().ZamknijTransakcje(false);
                            upr.DajDostepBd().ZamknijPolaczenie();
				}
				throw e;
			}
			return true;
		}


		#region Re Item object from DR
		
		/// <summary>
		/// Each column is read in its own try, so a missing or unparsable value leaves that field
		/// at its default and the rest still load. Example: an empty RodzajStawki makes [0] throw
		/// and leaves '\0'; a NULL TerminWyp gives "" and Parse fails, leaving 0.
		/// </summary>
		public static KPSlSysPl DataRow2KPSlSysPl(DataRow dr)
		{
			object obj = null;
			try
			{
			    KPSlSysPl kpsl = new KPSlSysPl();
			    try { kpsl.sySlow = dr["SySlow"].ToString(); } catch { }
			    try { kpsl.kod = dr["Kod"].ToString(); } catch { }
			    try { kpsl.nazwaSkr = dr["NazwaSkr"].ToString(); } catch { }
			    try { kpsl.rodzajStawki = dr["RodzajStawki"].ToString()[0]; } catch { }
			    try { kpsl.kodZasad = dr["KodZasad"].ToString(); } catch { }
			    try { kpsl.terminWyp = Int32.Parse(dr["TerminWyp"].ToString()); } catch { }
			    try { obj = dr["OdDnia"];
					  // NULL boundary dates become XKPConst.DataZerowa, not the field default.
					  if (obj == DBNull.Value)
						  kpsl.odDnia = XKPConst.DataZerowa;
					  else
					    kpsl.odDnia = DateTime.Parse(dr["OdDnia"].ToString()); } catch { }
			    try { obj = dr["DoDnia"];
					  if (obj == DBNull.Value)
						  kpsl.doDnia = XKPConst.DataZerowa;
					  else
					    kpsl.doDnia = DateTime.Parse(dr["DoDnia"].ToString()); } catch { }
			    try { kpsl.oper = dr["Oper"].ToString(); } catch { }
			    try { kpsl.dataCzas = DateTime.Parse(dr["DataCzas"].ToString()); } catch { }
			    return kpsl;
			}
			catch
			{
				return null;
			}
		}
		#endregion Re Item object from DR

        #region Metody uchwytowe dla modelu atrybutu KodSystemuKPColumn

        /// <summary>
        /// Akcesor umożliwiający pobranie fragmentu tablicy dataset zawierającego zidentyfikowany rodzaj słownika
        /// dla potrzeb modelu atrybutu "KodSystemuKPColumn"
        /// </summary>
        /// <param name="ds">tablica wynikowa</param>
        /// <param name="sySlow">kod rodzaju słownika systemu płacy</param>
        /// <returns>tablica dataset z fragmentem słownika</returns>
        public static DataSet DajOpisyElementowDlaModelu(int okresO, string sySlow, DataSet ds)
        {
            // An entry matches when the period's start date falls within OdDnia..DoDnia inclusive,
            // a NULL boundary leaving that side open.
            baza.PolDajDS_DA("SELECT KP.Kod Kod, KP.NazwaSkr Nazwa from KPSlSysPl KP, XOkresy XO WHERE XO.okresO = @0 AND KP.SySlow = @1 AND (KP.OdDnia is null OR KP.OdDnia <= XO.DataOd) AND (KP.DoDnia is null OR XO.DataOd <= KP.DoDnia)", 
                             "Elementy", ds, new object[] { okresO, DbType.Int16, 2, sySlow, DbType.AnsiString, sySlow.Length });
            return ds;
        }



        /// <summary>
        /// Akcesor umożliwiający pobranie wskazanego rekordu słownika 
        /// dla potrzeb modelu atrybutu "KodSystemuKPColumn"
        /// </summary>
        /// <param name="ds">tablica wynikowa</param>
        /// <param name="sySlow">kod rodzaju słownika systemu płacy</param>
        /// <param name="kod">kod systemu płacy</param>
        /// <returns>tablica dataset z wskazanym rekordem słownika</returns>
        public static DataSet DajOpisElementuDlaModelu(int okresO, string sySlow, string kod, DataSet ds)
        {
            // Same date window as DajOpisyElementowDlaModelu, limited to one code, so an entry not
            // valid at the period's start date yields an empty table.
            baza.PolDajDS_DA("SELECT KP.Kod Kod, KP.NazwaSkr Nazwa from KPSlSysPl KP, XOkresy XO WHERE XO.okresO = @0 AND KP.SySlow = @1 AND KP.Kod = @2 AND (KP.OdDnia is null OR KP.OdDnia <= XO.DataOd) AND (KP.DoDnia is null OR XO.DataOd <= KP.DoDnia)", 
                             "Elementy", ds, new object[] { okresO, DbType.Int16, 2, sySlow, DbType.AnsiString, sySlow.Length, kod, DbType.AnsiString, kod.Length });
            return ds;
        }


        #endregion

        #region Metody do natychmiastowej identyfikacji opisu i obiektu

        public static string CzlonPrzed(string symbolXNagObEw)
        {
            // Returns the symbol unchanged.
            return symbolXNagObEw;
        }



        /// <summary>
        /// Holds only kod, so I_DajKlucz returns no dictionary part.
        /// </summary>
        private string KluczObiektu { get { return kod; } }

        private string SySlowZKlucza(string klucz)
        {
            // Splits into at most three parts, the third keeping any further separators. A key
            // with no separator gives one part, so the whole key becomes sySlow and KodZKlucza
            // returns "".
            string[] czlony = klucz.Split(XKPConst.ZnakiCzlonyKluczaPSK, 3, StringSplitOptions.None);
            if (czlony.Length == 0)
                return "";
            else
                return czlony[0];
        }

        private string KodZKlucza(string klucz)
        {
            string[] czlony = klucz.Split(XKPConst.ZnakiCzlonyKluczaPSK, 3, StringSplitOptions.None);
            if (czlony.Length > 1)
                return czlony[1];
            else
                return "";
        }


        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            return DajObiekt(SySlowZKlucza(klucz), KodZKlucza(klucz));
        }

        public bool I_SprawdzPoprawnosc(string klucz)
        {
            return CzyIstnieje(SySlowZKlucza(klucz), KodZKlucza(klucz));
        }

        public string I_PobierzOpis(string klucz)
        {
            // Returns the short name untrimmed, or "" when no record matches.
            KPSlSysPl kpsl = DajObiekt(SySlowZKlucza(klucz), KodZKlucza(klucz));
            string opis = "";
            if (kpsl != null) opis = kpsl.nazwaSkr;
            return opis;
        }

        public string I_DajKlucz()
        {
            return KluczObiektu;
        }

        public DataSet DajWszystkoOkresO(DataSet ds, string sySlow)
        {
            // The same single-dictionary load as DajObszarSlownika, but with an explicit column
            // list and sySlow sent as DbType.String.
            baza.PolDajDS_DA("select sySlow, kod, nazwaSkr, rodzajStawki, kodZasad, terminWyp, odDnia, doDnia, oper, dataCzas from KPSlSysPl where SySlow=@0",
                             "KPSlSysPl", ds, new object[] { sySlow, DbType.String, sySlow.Length });
            ds.Tables["KPSlSysPl"].PrimaryKey = new DataColumn[] {                         
                        ds.Tables["KPSlSysPl"].Columns["SySlow"], 
                        ds.Tables["KPSlSysPl"].Columns["Kod"]
            };
            return ds;
        }


        /// <summary>
        /// The full name is the stored short name as is; DajNazweSkr returns it with surrounding
        /// spaces trimmed.
        /// </summary>
        public string DajNazwePelna()
        {
            return nazwaSkr;
        }

        public string DajNazweSkr()
        {
            return nazwaSkr.Trim();
        }



        #endregion Metody do natychmiastowej identyfikacji opisu i obiektu
    }
}
