/*
 * Maps rows of the XParDok table, one per period and operation symbol, to DocumentParameter
 * objects and back, and also holds CntrlXParGlob, the controller of the global parameters window.
 * DocumentParameter's static readers either fill a DataSet table named "XParDok" keyed on OkresO
 * and SyOperacji or return a single object, while its instance methods insert, update and delete
 * the row of the object's own key. Database access and the operator login come from the static
 * baza and upr fields, so SetBaza and SetUprawnienia must run before any of these methods.
 * CntrlXParGlob loads XParGlob rows for one group or for all groups into a DSXParGlob through
 * GetData, opens FrmXParGlob with itself, and writes edited rows back through Zapis.
 */
using System;
using System.Data;

using System.Windows.Forms;

using Infra.Standardy;
using Infra.Formy;

namespace Infra.XInfra
{
	#region DocumentParameter
	/// <summary>
	/// Klasa stanowi reprezentację zbioru danych XParDok danych w postaci listy obiektów DocumentParameter<br/>
	/// </summary>
	[InitDb]
	[InitUpr]
	public class DocumentParameter : IKlasaDziedzinowa
	{
	/// <summary>
	/// Shared by every DocumentParameter method that reads or writes; it stays null until SetBaza
	/// is called.
	/// </summary>
	private static Infra.Bazy.DostepBd baza;

	/// <summary>
	/// Its Login is written as Oper by Dopisz and Update; it stays null until SetUprawnienia is
	/// called.
	/// </summary>
	private static Infra.Bezpieczenstwo.Uprawnienia upr;
	public static void SetBaza( Infra.Bazy.DostepBd baza1)
	{
	baza=baza1;
	}
	public static void SetUprawnienia( Infra.Bezpieczenstwo.Uprawnienia upr1)
	{
	upr=upr1;
	}
	/// <summary>
	/// Every field is nullable; the write methods send a null field as DBNull.Value.
	/// </summary>
	public Nullable<int> okresO=null;	
	public System.String syOperacji=null;	
	public Nullable<int> lpPrezentacji=null;	
	public System.String naOperacji=null;	
	public Nullable<bool> przych=null;	
	public Nullable<bool> IsExpense=null;	
	public Nullable<bool> IsSpecial=null;	
	public Nullable<bool> FlagEM=null;	
	public Nullable<bool> IsOutput=null;	
	public Nullable<bool> FlagBH=null;	
	public Nullable<bool> FlagAM=null;	
	public System.String opis=null;	
	public Nullable<bool> IsActive=null;	
	public System.String status=null;	
	public System.String oper=null;	
	public Nullable<DateTime> dataCzas;	

		/// <summary>
		/// The parameters keep the XParDok column names while several fields do not: rozch goes to
		/// IsExpense, specj to IsSpecial, eM to FlagEM, wY to IsOutput, bH to FlagBH, aM to FlagAM
		/// and aktywny to IsActive.
		/// </summary>
		public DocumentParameter(
	 Nullable<int> okresO,	
	System.String syOperacji,	
	 Nullable<int> lpPrezentacji,	
	System.String naOperacji,	
	 Nullable<bool> przych,	
	 Nullable<bool> rozch,	
	 Nullable<bool> specj,	
	 Nullable<bool> eM,	
	 Nullable<bool> wY,	
	 Nullable<bool> bH,	
	 Nullable<bool> aM,	
	System.String opis,	
	 Nullable<bool> aktywny,	
	System.String status,	
	System.String oper,	
	 Nullable<DateTime> dataCzas	
		)
	{
			this.okresO = okresO;
			this.syOperacji = syOperacji;
			this.lpPrezentacji = lpPrezentacji;
			this.naOperacji = naOperacji;
			this.przych = przych;
			this.IsExpense = rozch;
			this.IsSpecial = specj;
			this.FlagEM = eM;
			this.IsOutput = wY;
			this.FlagBH = bH;
			this.FlagAM = aM;
			this.opis = opis;
			this.IsActive = aktywny;
			this.status = status;
			this.oper = oper;
			this.dataCzas = dataCzas;
	}

	public DocumentParameter(){ }

	/// <summary>
	/// Reads the rows of every period, not just one, into the table "XParDok" of ds.
	/// </summary>
	public static DataSet GetAll(DataSet ds)
	{
		baza.PolDajDS_DA("select okresO, syOperacji, lpPrezentacji, naOperacji, przych, rozch, specj, eM, wY, bH, aM, opis, aktywny, status, oper, dataCzas from XParDok", "XParDok", ds);
	
		// The select names its columns in lower case; Columns["OkresO"] still finds okresO because
		// DataColumnCollection falls back to a case-insensitive match when only one column fits.
		ds.Tables["XParDok"].PrimaryKey=new DataColumn[]{ds.Tables["XParDok"].Columns["OkresO"], ds.Tables["XParDok"].Columns["SyOperacji"]};
        
		return ds;
	}
	/// <summary>
	/// Returns the first matching row as an object, or null when no row matches. Each parameter is
	/// passed as value, DbType and size; the size is the string length, 2 for a set Int16, or 1 for
	/// a null value.
	/// </summary>
	public static DocumentParameter GetByKey( Nullable<int> okresO, System.String syOperacji)
	{
		DataTable dt= baza.PolDajDT_DA("select okresO, syOperacji, lpPrezentacji, naOperacji, przych, rozch, specj, eM, wY, bH, aM, opis, aktywny, status, oper, dataCzas from XParDok where OkresO=@0 AND SyOperacji=@1",  (object)okresO ?? DBNull.Value,System.Data.DbType.Int16,(okresO==null)?1:2,  (object)syOperacji ?? DBNull.Value, System.Data.DbType.AnsiString, (syOperacji==null)? 1: syOperacji.Length);	
		DocumentParameter xa=null;
		 if (dt.Rows.Count>0)
            xa=DataRow2XParDok(dt.Rows[0]);
		return xa;
	}
	public static bool CzyIstnieje( Nullable<int> okresO, System.String syOperacji)
	{
        int ile=0;
        // Counts the rows with this key; any count above zero means the entry exists.
        ile=baza.PolDajInt("select count(*) from XParDok where OkresO=@0 AND SyOperacji=@1",  (object)okresO ?? DBNull.Value,System.Data.DbType.Int16,(okresO==null)?1:2,  (object)syOperacji ?? DBNull.Value, System.Data.DbType.AnsiString, (syOperacji==null)? 1: syOperacji.Length);	
		return ile>0;
	}

	public bool Dopisz()
	{
		// Values @0 to @13 come from the fields, @14 is the operator login, and DataCzas is the
		// server's GetDate(), so the oper and dataCzas fields are not written.
		baza.PolBezW("insert into XParDok(OkresO, SyOperacji, LpPrezentacji, NaOperacji, Przych, Rozch, Specj, EM, WY, BH, AM, Opis, Aktywny, Status, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, GetDate())", 
		(object)okresO ?? DBNull.Value,System.Data.DbType.Int16,(okresO==null)?1:2,  (object)syOperacji ?? DBNull.Value, System.Data.DbType.AnsiString, (syOperacji==null)? 1: syOperacji.Length,  (object)lpPrezentacji ?? DBNull.Value,System.Data.DbType.Int16,(lpPrezentacji==null)?1:2,  (object)naOperacji ?? DBNull.Value, System.Data.DbType.AnsiString, (naOperacji==null)? 1: naOperacji.Length,  (object)przych ?? DBNull.Value,System.Data.DbType.Boolean,(przych==null)?1:1 , (object)IsExpense ?? DBNull.Value,System.Data.DbType.Boolean,(IsExpense==null)?1:1 , (object)IsSpecial ?? DBNull.Value,System.Data.DbType.Boolean,(IsSpecial==null)?1:1 , (object)FlagEM ?? DBNull.Value,System.Data.DbType.Boolean,(FlagEM==null)?1:1 , (object)IsOutput ?? DBNull.Value,System.Data.DbType.Boolean,(IsOutput==null)?1:1 , (object)FlagBH ?? DBNull.Value,System.Data.DbType.Boolean,(FlagBH==null)?1:1 , (object)FlagAM ?? DBNull.Value,System.Data.DbType.Boolean,(FlagAM==null)?1:1 ,  (object)opis ?? DBNull.Value, System.Data.DbType.AnsiString, (opis==null)? 1: opis.Length,  (object)IsActive ?? DBNull.Value,System.Data.DbType.Boolean,(IsActive==null)?1:1 ,  (object)status ?? DBNull.Value, System.Data.DbType.AnsiString, (status==null)? 1: status.Length, upr.Login, System.Data.DbType.AnsiString, upr.Login.Length);	
		return true;
	}
	public bool Update()
	{
		// The row to change is found by @15 and @16, the object's current OkresO and SyOperacji.
		// Because @0 and @1 write the same values back, this method cannot move a row to another
		// key. Oper and DataCzas are set as in Dopisz.
		baza.PolBezW("update XParDok set OkresO=@0, SyOperacji=@1, LpPrezentacji=@2, NaOperacji=@3, Przych=@4, Rozch=@5, Specj=@6, EM=@7, WY=@8, BH=@9, AM=@10, Opis=@11, Aktywny=@12, Status=@13, Oper=@14, DataCzas=GetDate() where OkresO=@15 and SyOperacji=@16", 
 		(object)okresO ?? DBNull.Value,System.Data.DbType.Int16,(okresO==null)?1:2,  (object)syOperacji ?? DBNull.Value, System.Data.DbType.AnsiString, (syOperacji==null)? 1: syOperacji.Length,  (object)lpPrezentacji ?? DBNull.Value,System.Data.DbType.Int16,(lpPrezentacji==null)?1:2,  (object)naOperacji ?? DBNull.Value, System.Data.DbType.AnsiString, (naOperacji==null)? 1: naOperacji.Length,  (object)przych ?? DBNull.Value,System.Data.DbType.Boolean,(przych==null)?1:1 , (object)IsExpense ?? DBNull.Value,System.Data.DbType.Boolean,(IsExpense==null)?1:1 , (object)IsSpecial ?? DBNull.Value,System.Data.DbType.Boolean,(IsSpecial==null)?1:1 , (object)FlagEM ?? DBNull.Value,System.Data.DbType.Boolean,(FlagEM==null)?1:1 , (object)IsOutput ?? DBNull.Value,System.Data.DbType.Boolean,(IsOutput==null)?1:1 , (object)FlagBH ?? DBNull.Value,System.Data.DbType.Boolean,(FlagBH==null)?1:1 , (object)FlagAM ?? DBNull.Value,System.Data.DbType.Boolean,(FlagAM==null)?1:1 ,  (object)opis ?? DBNull.Value, System.Data.DbType.AnsiString, (opis==null)? 1: opis.Length,  (object)IsActive ?? DBNull.Value,System.Data.DbType.Boolean,(IsActive==null)?1:1 ,  (object)status ?? DBNull.Value, System.Data.DbType.AnsiString, (status==null)? 1: status.Length, upr.Login, System.Data.DbType.AnsiString, upr.Login.Length,  (object)okresO ?? DBNull.Value,System.Data.DbType.Int16,(okresO==null)?1:2,  (object)syOperacji ?? DBNull.Value, System.Data.DbType.AnsiString, (syOperacji==null)? 1: syOperacji.Length);
		return true;
	}
	public bool Usun() 
	{
		// Runs Update and then the delete inside one transaction, so the row's last saved state
		// carries the deleting operator and time. If either statement throws, the transaction is
		// rolled back and the exception is rethrown.
		baza.OtworzPolaczenie(); 
		// Commit or rollback, and closing the connection, happen here only when OtworzTransakcje
		// returned true.
		bool trans = baza.OtworzTransakcje();
		// Update writes upr.Login and GetDate() itself, so these two assignments change only this
		// object.
		oper = upr.Login;
		dataCzas = DateTime.Now;
		try 
		{ 
			Update();
			baza.PolBezW("delete from XParDok where OkresO=@0 and SyOperacji=@1 ",  (object)okresO ?? DBNull.Value,System.Data.DbType.Int16,(okresO==null)?1:2,  (object)syOperacji ?? DBNull.Value, System.Data.DbType.AnsiString, (syOperacji==null)? 1: syOperacji.Length);            
	           	if (trans) 
            	{
	                baza.ZamknijTransakcje(true);
        	        baza.ZamknijPolaczenie();
	            	}
	          } 
		catch (Exception e) 
		{ 
	            if (trans) 
        	    {
	                baza.ZamknijTransakcje(false);
	                baza.ZamknijPolaczenie();
	            }
	            throw e;
	        }
		return true;
	}

	public static DocumentParameter DataRow2XParDok(DataRow dr)
	{
	try
	{
          // Each column is read in its own try, so a missing column or a value that does not parse
          // leaves just that field null; the object is still returned with the rest filled.
          DocumentParameter xa=new DocumentParameter();
          // Numbers and flags go through their text. A DBNull gives an empty string, Int32.Parse
          // or Boolean.Parse then throws, and the field stays null; a bool column reads as "True"
          // or "False" and parses.
          try {xa.okresO=(int)Int32.Parse(dr["OkresO"].ToString());}
          catch {}
          // String fields take the text directly, so a DBNull becomes an empty string rather than
          // null.
          try {xa.syOperacji=(dr["SyOperacji"]).ToString();}
          catch {}
          try {xa.lpPrezentacji=(int)Int32.Parse(dr["LpPrezentacji"].ToString());}
          catch {}
          try {xa.naOperacji=(dr["NaOperacji"]).ToString();}
          catch {}
          try {xa.przych=(bool)Boolean.Parse(dr["Przych"].ToString());}
          catch {}
          try {xa.IsExpense=(bool)Boolean.Parse(dr["Rozch"].ToString());}
          catch {}
          try {xa.IsSpecial=(bool)Boolean.Parse(dr["Specj"].ToString());}
          catch {}
          try {xa.FlagEM=(bool)Boolean.Parse(dr["EM"].ToString());}
          catch {}
          try {xa.IsOutput=(bool)Boolean.Parse(dr["WY"].ToString());}
          catch {}
          try {xa.FlagBH=(bool)Boolean.Parse(dr["BH"].ToString());}
          catch {}
          try {xa.FlagAM=(bool)Boolean.Parse(dr["AM"].ToString());}
          catch {}
          try {xa.opis=(dr["Opis"]).ToString();}
          catch {}
          try {xa.IsActive=(bool)Boolean.Parse(dr["Aktywny"].ToString());}
          catch {}
          try {xa.status=(dr["Status"]).ToString();}
          catch {}
          try {xa.oper=(dr["Oper"]).ToString();}
          catch {}
          // DateTime.Parse reads the value's text in the current culture.
          try {xa.dataCzas=DateTime.Parse(dr["DataCzas"].ToString());}
          catch {}
          return xa;
    	}
	catch 
	{ 
		// Reached only if something outside the per-field tries throws.
		return null; 
	}
    }


	/// <summary>
	/// Searches linearly for the row whose OkresO and SyOperacji, compared as text, equal the
	/// object's; for example, okresO 5 matches a row whose OkresO prints as "5". Returns -1 for a
	/// null object or when no row matches.
	/// </summary>
	public static int FindRowIndex(DocumentParameter x, DataTable dt)
	{
	  if (x!=null)
	    {
	     int i=0; 
	     while (i<dt.Rows.Count && (dt.Rows[i]["OkresO"].ToString()!=x.okresO.ToString() || dt.Rows[i]["SyOperacji"].ToString()!=x.syOperacji.ToString()) ) 
	      {
		i=i+1;
	      }	
	     if (i==dt.Rows.Count) 
		return -1;
	     else return i;
	    }
	 return -1;
	}

	/// <summary>
	/// Returns the first row whose column text equals wartKolumny, converted by DataRow2XParDok.
	/// Returns null when none matches or the lookup throws, for example on an unknown column name.
	/// </summary>
	public static DocumentParameter FindByColumn(string nazwaKolumny, string wartKolumny, DataTable dt)
	{
        try
        {
            int i = 0;
            while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
            {
                i = i + 1;
            }
            if (i == dt.Rows.Count)
                return null;
            else
                return DataRow2XParDok(dt.Rows[i]);
        }
        catch { return null; }
	}

	/// <summary>
	/// The IKlasaDziedzinowa members look up keys in the current company period,
	/// CntrlXOkresy.okresFirmy.okresO; the key is the operation symbol.
	/// </summary>
	public IKlasaDziedzinowa I_PobierzObiekt(string klucz) 
	{
		return GetByKey(CntrlXOkresy.okresFirmy.okresO,klucz);
	}

	public bool I_SprawdzPoprawnosc(string klucz) 
	{
		return CzyIstnieje(CntrlXOkresy.okresFirmy.okresO, klucz);
	}

	public string I_PobierzOpis(string klucz) 
	{
		DocumentParameter x = GetByKey(CntrlXOkresy.okresFirmy.okresO, klucz);
		// Null when no entry has that symbol; otherwise the operation's name.
		return (x == null) ? null : x.naOperacji;
	}

	public string I_DajKlucz()
	{
		return syOperacji;
	}


	/// <summary>
	/// Same as GetAll, but restricted to one period; here the period is sent as Int32 of size 4,
	/// while the other methods send it as Int16.
	/// </summary>
	public static DataSet DajWszystkoOkresO(int okresO, DataSet ds)
	{
		baza.PolDajDS_DA("select okresO, syOperacji, lpPrezentacji, naOperacji, przych, rozch, specj, eM, wY, bH, aM, opis, aktywny, status, oper, dataCzas from XParDok Where OkresO=@0", "XParDok", ds, okresO, System.Data.DbType.Int32, 4);
	
		ds.Tables["XParDok"].PrimaryKey=new DataColumn[]{ds.Tables["XParDok"].Columns["OkresO"], ds.Tables["XParDok"].Columns["SyOperacji"]};
        
		return ds;
	}
	/// <summary>
	/// Takes only the period's rows with eM and aktywny set, in lpPrezentacji order.
	/// </summary>
	public static DataSet DajWszystkoDlaEMATOkresO(DataSet ds, int okresO)
	{
		baza.PolDajDS_DA("select okresO, syOperacji, lpPrezentacji, naOperacji, przych, rozch, specj, eM, wY, bH, aM, opis, aktywny, status, oper, dataCzas from XParDok where okresO=@0 and eM=1 and aktywny=1 order by lpPrezentacji", "XParDok", ds, okresO, System.Data.DbType.Int16, 2);
	
		ds.Tables["XParDok"].PrimaryKey=new DataColumn[]{ds.Tables["XParDok"].Columns["OkresO"], ds.Tables["XParDok"].Columns["SyOperacji"]};
        
		return ds;
	}
	}	//koniec klasy DocumentParameter

	#endregion //koniec region DocumentParameter


	#region CntrlXParGlob
	/// <summary>
	/// Shows and saves the XParGlob global parameters; syGrupy limits the controller to one group,
	/// and an empty string means every group.
	/// </summary>
	[DbVersion(1,18)]
	[InfraExecutable("Infra", "Parametry aplikacji INFRA")]
	public class CntrlXParGlob
	{
		protected Infra.Bezpieczenstwo.Uprawnienia permissions = null;
		protected string syGrupy = "";

		/// <summary>
		/// Konstruktor z parametrami
		/// </summary>
		///<param name="upr">Klasa kontrolera uprawnień użytkownika</param>
		///<param name="syGrupy">Kod grupy parametrów globalnych, pusty string - wszystkie grupy</param>
		public CntrlXParGlob(Infra.Bezpieczenstwo.Uprawnienia upr, string syGrupy)
		{
			this.permissions = upr;
			this.syGrupy = syGrupy;
		}

		[InfraExecutable("Infra", "Parametry aplikacji INFRA")]
		[InfraPerm("XX", "PAR", "WYKAZ")]
		public virtual void PokazSlownik()
		{
			// Opens a modal window without an owner, with the permission check.
			PokazSlownik(true, null, false);
		}

		/// <summary>
		/// Pokazanie parametrów globalnych z grupy SyGrupy=500VAT
		/// </summary>
		[InfraExecutable("Infra", "Parametry VAT")]
		[InfraPerm("XX", "PAR", "WYKAZ")]
		public void PokazSlownik500VAT()
		{
			// Uses a separate controller for group 500VAT; its parameterless PokazSlownik checks
			// the XX/PAR/WYKAZ permission.
			CntrlXParGlob uchwyt = new CntrlXParGlob(this.permissions, "500VAT");
			uchwyt.PokazSlownik();
		}

		/// <summary>
		/// Pokazanie parametrów globalnych InfraDok
		/// </summary>
        [InfraExecutable("Infra", "Parametry InfraDok")]
		public void PokazSlownik600IDK()
		{
			CntrlXParGlob uchwyt = new CntrlXParGlob(this.permissions, "600IDK");
			// Passes ignorePerm as true, so this group opens without the permission check.
			uchwyt.PokazSlownik(true, null, true);
		}

		/// <summary>
		/// Pokazanie okna parametrów globalnych ze sprawdzeniem uprawnień (chyba że ignorePerm)
		/// </summary>
		public virtual void PokazSlownik(bool modal, System.Windows.Forms.IWin32Window oknoRodzica, bool ignorePerm = false)
		{
			// The permission check is skipped only when ignorePerm is true.
			if (!permissions.CzyUprawniony("XX", "PAR", "WYKAZ") && ignorePerm == false)
			{
				OknaDialogowe.BrakUprawnieniaDoFunkcji(); return;
			}
			// Before every opening, the diagnostic parameter 000Diag is inserted; any failure of
			// Dopisz is ignored, so the window still opens.
			XParGlob gx = new XParGlob(
                        -1,
			    "000Diag",
		            'L',
            		    "Diagnostyczne okna dialogowe",                
                        "000Diag",
                        "Diagnostyka",
                        "false", 
                        "",
                        "",
            		    true,
            		    "Instalacja",
				        DateTime.Now          
            		    );
            		try
            		{
				gx.Dopisz();
			}
			catch
			{
			}
			FrmXParGlob f = new FrmXParGlob(this.permissions, this);
			// Shown modally when modal is true, otherwise modeless; in both cases oknoRodzica is
			// passed as the owner.
			if (modal)
				f.ShowDialog(oknoRodzica);
			else
				f.Show(oknoRodzica);
		}

		/// <summary>
		/// Returns a controller over every group, since syGrupy is empty.
		/// </summary>
		public static CntrlXParGlob Create(Infra.Bezpieczenstwo.Uprawnienia upr)
		{
			return new CntrlXParGlob (upr, "");
		}

		public virtual void GetData(DSXParGlob ds)
		{
			// The table is cleared first so that a reload does not keep rows from an earlier load.
			ds.XParGlob.Clear();
			if (syGrupy == "")
			{
				XParGlob.DajWszystko(ds);
			}
			else
			{
				XParGlob.DajWszystkoSyGrupy(ds, syGrupy);
			}
		}

		/// <summary>
		/// Inserts two test parameters in the current company period, one in group 500VAT and one
		/// in 600IDK. Each Dopisz failure is ignored on its own, so the second insert is tried even
		/// when the first fails.
		/// </summary>
		[InfraExecutable("Infra", "Instaluj parametry testowe")]
		public void Install()
		{
			XParGlob px;
			px= new XParGlob (CntrlXOkresy.okresFirmy.okresO, "50Jak%Vat", 'C', "Format wyświetlania stawki VAT","500VAT","VAT","C", "Wybór formatu wyświetlania i drukowania stawki VAT\r\nC - jako wartość całkowita\r\nD - jako wartość dziesiętna z jednym znakiem po przecinku","",true, "Instalacja", System.DateTime.Now);
			try
			{
				px.Dopisz();
			}
			catch
			{
			}
			px= new XParGlob (CntrlXOkresy.okresFirmy.okresO, "10ConStr", 'C', "Baza danych systemu InfraDok","600IDK","InfraDOK","Provider=SQLOLEDB.1;Password=<password>;Persist Security Info=True;User ID=sa;Initial Catalog=INFRADOK;Data Source=dbserver.example","Łańcuch połączeniowy dla systemu InfraDOK do bazy danych","",true,"Instalacja",System.DateTime.Now);
			try
			{
				px.Dopisz();
			}
			catch
			{
				//nic
			}
		}

		public virtual void Zapis(DSXParGlob ds)
		{
			// Rows are saved one by one. On the first failure an error is shown and the method
			// returns, so rows already saved stay saved and the remaining rows are not written.
			foreach (DSXParGlob.XParGlobRow xg in ds.XParGlob.Rows)
			{
				try
				{
					// For a Typ "O" row, a TekstParam holding the path of an existing file is
					// replaced by the stored file's new id; for example, a path becomes "42" when
					// DodajPlik returns idPliku 42.
					if (xg.Typ == "O")
					{
						int idKol;
						if (!Int32.TryParse(xg.TekstParam,out idKol))	//idKol nie ma w tekstParam
							if (System.IO.File.Exists(xg.TekstParam))	//podano nazwe pliku i on istnieje
							{
								CntrlXPliki cPliki = new CntrlXPliki(permissions);
								XPliki px = cPliki.DodajPlik(xg.TekstParam, xg.NaParam);
								int idStary;
								if (!xg.IsTabelaListaWartosciNull() && Int32.TryParse(xg.TabelaListaWartosci,out idStary)) //na TabelaListaWartosci był wcześniej idKolStary
									cPliki.UsunPlik(idStary);
								xg.TekstParam = px.idPliku.Value.ToString();	//na tekstparam ustawiam id nowego
								xg.TabelaListaWartosci = "";					//na tabelaListaWartosci ustawiam "" - w tym miejscu 
																				//	ma być z premedytacją wpisane "", bo inaczej nie ma 
																				//	wpisywania wierszy ale tylko modyfikacja starych
							}
					}
					XParGlob x = XParGlob.DataRow2XParGlob(xg);
					// A false result from Modyfikuj is turned into an exception so that it reaches
					// the same error message.
					if (!x.Modyfikuj())
						throw new Exception();
				}
				catch
				{
					OknaDialogowe.ErrorSzablon("Zapisywanie nie powiodło się.","Błąd!");
					return;
				}
			}

		}
	}//koniec klasy CntrlXParGlob
	#endregion //koniec region CntrlXParGlob

} //koniec namespace Infra.XInfra
