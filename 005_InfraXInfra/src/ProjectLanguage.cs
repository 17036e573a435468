/*
 * Maps rows of the XTPKProjektyJez table, keyed by project symbol, language symbol and account, to
 * ProjectLanguage objects and back. All database work goes through the static DostepBd set by
 * SetBaza, so SetBaza must be called first, and SetUprawnienia before Usun. GetAll and FindByKey
 * read rows, and DataRow2XTPKOpisJez turns a row into an object for the lookup helpers. Dopisz,
 * Update and Usun write the current object's fields, with Usun wrapping an Update and a delete in
 * a transaction.
 */
using System;
using System.Data;
using Infra.Bazy;
using Infra.Standardy;
using Infra.Formy;
namespace Infra.XInfra
{	[InitDb]
	[InitUpr]
	public class ProjectLanguage: IKlasaDziedzinowa
	{		
		/// <summary>
		/// Shared by every instance and null until SetBaza runs, so any query before that throws
		/// NullReferenceException.
		/// </summary>
		private static DostepBd baza;
		public static void SetBaza(DostepBd baza1)
		{baza=baza1;}
		/// <summary>
		/// Read only by Usun, which copies its Login into oper.
		/// </summary>
		private static Bezpieczenstwo.Uprawnienia upr;
		public static void SetUprawnienia(Bezpieczenstwo.Uprawnienia upr1)
		{upr=upr1;}
		public  int symbolProjektu=0;
 		public  string LanguageSymbol="";
 		public  string konto="";
 		public  string operZaloz="";
 		public  DateTime dataCzasZaloz=Convert.ToDateTime("1-1-1753");
 		public  string nzKontaJez="";
 		public  string oper="";
 		public  DateTime dataCzas=Convert.ToDateTime("1-1-1753");
		public ProjectLanguage(int symbolProjektu, string syJezyka, string konto,
		    string operZaloz, DateTime dataCzasZaloz, string nzKontaJez, string oper, DateTime dataCzas)
		{
    		this.symbolProjektu=symbolProjektu;
    		this.LanguageSymbol=syJezyka;
    		this.konto=konto;
    		this.operZaloz=operZaloz;
    		this.dataCzasZaloz=dataCzasZaloz;
    		this.nzKontaJez=nzKontaJez;
    		this.oper=oper;
    		this.dataCzas=dataCzas;
		}
		public ProjectLanguage(){
		}
	   public static DataSet GetAll(DataSet ds, int symbolProjektu)
	   {
		// SymbolProjektu is aliased as OkresO, so the filled table exposes that name, which
		// DataRow2XTPKOpisJez and FindIndexInTable read.
		baza.PolDajDS_DA("select SymbolProjektu OkresO, syJezyka, konto, operZaloz, dataCzasZaloz, nzKontaJez, oper, dataCzas from XTPKProjektyJez where SymbolProjektu=@0",
		"XTPKOpisJez", ds, symbolProjektu, DbType.Int16, 2);

		// The three-column key lets callers use Rows.Find with (project, language, account);
		// column lookup by name falls back to a case-insensitive match, so "SyJezyka" finds
		// syJezyka.
		ds.Tables["XTPKOpisJez"].PrimaryKey=new DataColumn[] {ds.Tables["XTPKOpisJez"].Columns["OkresO"],
		ds.Tables["XTPKOpisJez"].Columns["SyJezyka"], ds.Tables["XTPKOpisJez"].Columns["Konto"]};

        return ds;
		}
		
		public static ProjectLanguage FindByKey(int symbolProjektu, string syJezyka, string konto)
		{
		// Sizes come from the string lengths, so a null syJezyka or konto throws before the query
		// runs.
		DataTable dt=baza.PolDajDT_DA("select SymbolProjektu OkresO, syJezyka, konto, operZaloz, dataCzasZaloz, nzKontaJez, oper, dataCzas from XTPKProjektyJez where SymbolProjektu=@0 AND SyJezyka=@1 AND Konto=@2", symbolProjektu, DbType.Int16, 2, syJezyka, DbType.AnsiString, syJezyka.Length, konto, DbType.AnsiString, konto.Length);
		ProjectLanguage x=null;
		// No match gives null; with several rows only the first is used.
		if(dt.Rows.Count>0)
			x=DataRow2XTPKOpisJez(dt.Rows[0]);
		return x;
		}
		
		public static bool CzyIstnieje(int symbolProjektu, string syJezyka, string konto)
		{
		int licznik=0;
		licznik=baza.PolDajInt("select count(*) from XTPKProjektyJez where SymbolProjektu=@0 AND SyJezyka=@1 AND Konto=@2", symbolProjektu, DbType.Int16, 2, syJezyka, DbType.AnsiString, syJezyka.Length, konto, DbType.AnsiString, konto.Length);
		return (licznik>0);
		}
		
		public bool Dopisz()
		{
		// Each value is followed by its DbType and size, and the triples must follow the @0..@7
		// order of the column list.
		baza.PolBezW("insert into XTPKProjektyJez(SymbolProjektu, SyJezyka, Konto, OperZaloz, DataCzasZaloz, NzKontaJez, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7)", symbolProjektu, DbType.Int16, 2, LanguageSymbol, DbType.AnsiString, LanguageSymbol.Length, konto, DbType.AnsiString, konto.Length, operZaloz, DbType.AnsiString, operZaloz.Length, dataCzasZaloz, DbType.DateTime, 4, nzKontaJez, DbType.AnsiString, nzKontaJez.Length, oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 4);
		return true;
		}
		
		public bool Update()
		{
		// The WHERE values @8..@10 are the object's own key fields, so the row matched is the one
		// with the current key.
		baza.PolBezW("update XTPKProjektyJez set SymbolProjektu=@0, SyJezyka=@1, Konto=@2, OperZaloz=@3, DataCzasZaloz=@4, NzKontaJez=@5, Oper=@6, DataCzas=@7 where SymbolProjektu=@8 and SyJezyka=@9 and Konto=@10", symbolProjektu, DbType.Int16, 2, LanguageSymbol, DbType.AnsiString, LanguageSymbol.Length, konto, DbType.AnsiString, konto.Length, operZaloz, DbType.AnsiString, operZaloz.Length, dataCzasZaloz, DbType.DateTime, 4, nzKontaJez, DbType.AnsiString, nzKontaJez.Length, oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 4, symbolProjektu, DbType.Int16, 2, LanguageSymbol, DbType.AnsiString, LanguageSymbol.Length, konto, DbType.AnsiString, konto.Length);
		return true;
		}

		public bool Usun()
		{
	        // The deleting login and current time are written to the row by Update before the row
	        // is removed, all inside one transaction.
	        baza.OtworzPolaczenie();
	        bool transLok = baza.OtworzTransakcje();
	        oper = upr.Login;
	        dataCzas = DateTime.Now;
	        try
	        {
			Update();
			baza.PolBezW("delete from XTPKProjektyJez where SymbolProjektu=@0 and SyJezyka=@1 and Konto=@2 ", symbolProjektu, DbType.Int16, 2, LanguageSymbol, DbType.AnsiString, LanguageSymbol.Length, konto, DbType.AnsiString, konto.Length);

			// Commits and closes only when OtworzTransakcje returned true for this call; otherwise
			// the caller's transaction stays open.
			if (transLok)
			{
				baza.ZamknijTransakcje(true);
				baza.ZamknijPolaczenie();
			}
		}
			catch (Exception blad)
			{
				// The same flag decides whether a failure rolls back here before the exception is
				// passed on.
				if (transLok)
				{
					baza.ZamknijTransakcje(false);
					baza.ZamknijPolaczenie();
				}
				throw blad;
			}
			return true;
		}

		/// <summary>
		/// Each field has its own try, so a missing column or unparsable value keeps the default.
		/// For example, a row without DataCzas leaves dataCzas at the 1753 date.
		/// </summary>
		public static ProjectLanguage DataRow2XTPKOpisJez(DataRow dr)
		{
		try
		{
		ProjectLanguage o=new ProjectLanguage();
		try{o.symbolProjektu=int.Parse(dr["OkresO"].ToString());}catch{}
		try{o.LanguageSymbol=dr["SyJezyka"].ToString();}catch{}
		try{o.konto=dr["Konto"].ToString();}catch{}
		try{o.operZaloz=dr["OperZaloz"].ToString();}catch{}
		try{o.dataCzasZaloz=DateTime.Parse(dr["DataCzasZaloz"].ToString());}catch{}
		try{o.nzKontaJez=dr["NzKontaJez"].ToString();}catch{}
		try{o.oper=dr["Oper"].ToString();}catch{}
		try{o.dataCzas=DateTime.Parse(dr["DataCzas"].ToString());}catch{}
		return o;
		}
		catch
		{
		return null;
		}
		}
		
		public static int FindIndexInTable(ProjectLanguage x, DataTable dt)
		{
		if(x!=null)
		{
		int i=0;
		// Linear scan comparing string forms of the three key columns, reading OkresO when present
		// and SymbolProjektu otherwise. For example, symbol 5, "PL" and "100" match a row whose
		// values print as "5", "PL" and "100".
		while(i<dt.Rows.Count && !(dt.Rows[i][dt.Columns.Contains("OkresO")?"OkresO":"SymbolProjektu"].ToString()==x.symbolProjektu.ToString() && dt.Rows[i]["SyJezyka"].ToString()==x.LanguageSymbol.ToString() && dt.Rows[i]["Konto"].ToString()==x.konto.ToString()))
			i++;
		// Returns -1 when the scan runs past the last row, as it does on an empty table.
		return (i==dt.Rows.Count)?-1:i;
		}
		else
		return -1;
		}
        
        public static ProjectLanguage FindInTableByColumn(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
		try
		{
		int i=0;
		// The first row whose value prints as wartKolumny wins. An unknown column name throws and
		// is caught, giving null.
		while(i<dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString()!=wartKolumny)
			i++;
		return (i==dt.Rows.Count)?null:DataRow2XTPKOpisJez(dt.Rows[i]);
		}
		catch
		{
		return null;
		}
        }
        /************** interface IKlasaDziedzinowa **************/

        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            // These interface members ignore klucz and return fixed values.
            return null;
        }

        public bool I_SprawdzPoprawnosc(string klucz)
        {
            return false;
        }

        public string I_PobierzOpis(string klucz)
        {
            return "";
        }

        public string I_DajKlucz()
        {
            return "";
        }
		
    }
}
