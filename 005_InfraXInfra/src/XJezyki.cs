namespace Infra.XInfra
{
	using System;
	using System.Windows.Forms;
	using System.Data;
	using Infra.Narzedzia;
	using Infra.Bazy;
    using Infra.Standardy;
	using Infra.Formy;


/// <summary>
/// Klasa danych dla obiektów typu XJezyki.
/// </summary>
[InitDb()]
[InitUpr()]
public class XJezyki:IKlasaDziedzinowa{

	static DostepBd baza;
	static Infra.Bezpieczenstwo.Uprawnienia upr;

	///<summary>Ustawia bazę używaną przez klasę.</summary>
	public static void SetBaza(DostepBd baza1){ baza=baza1;}
	///<summary>Ustawia uprawnienia używane przez klasę.</summary>
    public static void SetUprawnienia(Infra.Bezpieczenstwo.Uprawnienia upr1) { upr = upr1; }
	

	/// <summary>
	/// Symbol języka z tablicy XJezyki.
	/// </summary>
	public  string syJezyka="";

	/// <summary>
	/// Nazwa języka z tablicy XJezyki.
	/// </summary>
	public  string nazwa="";

	/// <summary>
	/// Operator z tablicy XJezyki.
	/// </summary>
	public  string oper="";

	/// <summary>
	/// Data i czas z tablicy XJezyki.
	/// </summary>
	public  DateTime dataCzas=Convert.ToDateTime("1-1-1753");


	/// <summary>
	/// Konstruktor ustawia pola obiektu.
	/// </summary>
	public XJezyki(string syJezyka , string nazwa , string oper , DateTime dataCzas)
	{
		this.syJezyka=syJezyka;
		this.nazwa=nazwa;
		this.oper=oper;
		this.dataCzas=dataCzas;
	}

	/// <summary>
	/// Konstruktor bezparametrowy ustawia wszystko na wartości domyślne.
	/// </summary>
	public XJezyki(){}


	///<summary>Daje zbiór wszystkich obiektów z tablicy XJezyki właączonych do DataSet-u.</summary>
	///<param name="ds">DataSet.</param>
	///<returns>Zwraca zmodyfikowany dataset.</returns>
	public static DataSet DajWszystko(DataSet ds) {
		baza.PolDajDS_DA("select syJezyka, nazwa, oper, dataCzas from XJezyki"
			,"XJezyki", ds);
		// The key on the code makes duplicate codes in the loaded table fail and enables
		// Rows.Find.
		ds.Tables["XJezyki"].PrimaryKey= new DataColumn[] {ds.Tables["XJezyki"].Columns["SyJezyka"]};
		return ds;
	}

	///<summary>Daje zbiór wszystkich obiektów z tablicy XJezyki właączonych do DataSet-u, poza symbolem 'PL'.</summary>
	///<param name="ds">DataSet.</param>
	///<returns>Zwraca zmodyfikowany dataset.</returns>
	public static DataSet DajWszystkoBezPL(DataSet ds) {
		baza.PolDajDS_DA("select syJezyka, nazwa, oper, dataCzas from XJezyki where SyJezyka <> 'PL'"
			,"XJezyki", ds);
		ds.Tables["XJezyki"].PrimaryKey= new DataColumn[] {ds.Tables["XJezyki"].Columns["SyJezyka"]};
		return ds;
	}
    
	/// <summary>
	/// Daje obiekt z wybranymi danymi
	/// </summary>
	public static XJezyki DajObiekt(string syJezyka)
	{
		DataTable dt=baza.PolDajDT_DA("select syJezyka, nazwa, oper, dataCzas from XJezyki where SyJezyka=@0"
		,syJezyka,DbType.AnsiString,syJezyka.Length);
		XJezyki xJezyki=null;
		if(dt.Rows.Count>0)xJezyki=DataRow2XJezyki(dt.Rows[0]);
		return xJezyki;
	}


	/// <summary>
	/// Daje obiekt z wybranymi danymi
	/// </summary>
	public static XJezyki DajObiektPoNazwie(string nazwa)
	{
		DataTable dt=baza.PolDajDT_DA("select syJezyka, nazwa, oper, dataCzas from XJezyki where nazwa=@0"
			,nazwa,DbType.AnsiString,nazwa.Length);
		XJezyki xJezyki=null;
		// Names need not be unique; only the first returned row is used, and null means no match.
		if(dt.Rows.Count>0)xJezyki=DataRow2XJezyki(dt.Rows[0]);
		return xJezyki;
	}
	
	/// <summary>
	/// Sprawdza czy istnieje obiekt danego klucza
	/// </summary>
	public static bool CzyIstnieje(string syJezyka)
	{
	int i=0;
	i=baza.PolDajInt("select count(*) from XJezyki where SyJezyka=@0",syJezyka,DbType.AnsiString,syJezyka.Length);
	return i>0;
	}

	/// <summary>
	/// Dopisuje obiekt bieżący do tablicy XJezyki
	/// </summary>
	public  bool Dopisz()
	{
		// Every string field must be non-null because its Length sets the parameter size; the
		// field defaults of "" satisfy this.
		baza.PolBezW("insert into XJezyki(SyJezyka, Nazwa, Oper, DataCzas) values (@0, @1, @2, @3)" ,
		syJezyka, DbType.AnsiString, syJezyka.Length , nazwa, DbType.AnsiString, nazwa.Length , oper, DbType.AnsiString, oper.Length , dataCzas, DbType.DateTime, 4);

		return true;
	}

	/// <summary>
	/// Modyfikuje w tablicy XJezyki rekord o kluczu głównym jak w obiekcie bieżącym
	/// </summary>
	public  bool Modyfikuj()
	{
		// The key in the WHERE clause is the object's current code, so this can change the name,
		// operator and time but never the code itself.
		baza.PolBezW("update XJezyki set SyJezyka=@0, Nazwa=@1, Oper=@2, DataCzas=@3 where SyJezyka=@4" ,
		syJezyka, DbType.AnsiString, syJezyka.Length , nazwa, DbType.AnsiString, nazwa.Length , oper, DbType.AnsiString, oper.Length , dataCzas, DbType.DateTime, 4,syJezyka, DbType.AnsiString, syJezyka.Length);
		return true;
	}

	/// <summary>
	/// Usuwa rekord o kluczu głównym jak w obiekcie bieżącym
	/// </summary>
	public  bool Usun()
	{
		baza.OtworzPolaczenie();
		bool transGlob=baza.OtworzTransakcje();
		oper=upr.Login;
		dataCzas=DateTime.Now;
		try
		{  this.Modyfikuj();
		    // The preceding update stamps the current login and time on the row, so the last
		    // change recorded before deletion names who deleted it. Both statements share one
		    // transaction and apply together or not at all.
		    baza.PolBezW("delete from XJezyki where SyJezyka=@0 " ,syJezyka, DbType.AnsiString, syJezyka.Length );
			// Commits and closes only when OtworzTransakcje returned true; otherwise this method
			// neither commits nor rolls back.
			if(transGlob)
			{   
		        baza.ZamknijTransakcje(true);
				baza.ZamknijPolaczenie();
			}
		}
		catch(Exception ex)
		{
			// Rolls back only under the same condition as the commit, and the exception is always
			// rethrown.
			if(transGlob)
			{
			   baza.ZamknijTransakcje(false);
			   baza.ZamknijPolaczenie();
			}
			throw ex;
		}
		return true;
	}

	/// <summary>
	/// Tworzy obiekt klasy XJezyki z podanego obiektu 
	/// DataRow(jeden rekord tabeli danych w obiekcie DataTable)
	/// </summary>
	public static XJezyki DataRow2XJezyki(DataRow dr)
	{
		try
		{
			XJezyki xJezyki=new XJezyki();
			// Each field is read separately, so a missing column leaves only that field at its
			// default.
			try{xJezyki.syJezyka=dr["SyJezyka"].ToString();}catch{}
			try{xJezyki.nazwa=dr["Nazwa"].ToString();}catch{}
			try{xJezyki.oper=dr["Oper"].ToString();}catch{}
			// The date is parsed from text, so a NULL or unparsable value leaves the 1753 default
			// instead of failing.
			try{xJezyki.dataCzas=DateTime.Parse(dr["DataCzas"].ToString());}catch{}
			return xJezyki;
		}
		catch{return null;}
	}


	///<summary>Zwraca pozycję pierwszego wystąpienia wyszukiwanego obiektu w obiekcie DataTable, 
	/// tzn. pozycję rekordu o kluczu głównym jak w szukanym obiekcie.</summary>
	/// <param name="x">Szukany obiekt</param>
	/// <param name="dt">Obiekt DataTable, w którym szukamy</param>
	/// <returns>W przypadku nie znalezienia obiektu zwraca -1</returns>
	public static int SzukajPozWDT(XJezyki x, DataTable dt)
	{
    if( x!=null)
    {
		int i=0;
		// Exact, case-sensitive comparison of codes; a null object or no match gives -1.
		while(i<dt.Rows.Count && dt.Rows[i]["SyJezyka"].ToString()!=x.syJezyka.ToString())
		{i++;}
		if(i==dt.Rows.Count)return -1;
		else return i;
	 }
     else return -1;   
	}


	///<summary>Zwraca obiekt XJezyki znaleziony w obiekcie DataRow. 
	///W przypadku wystąpienia błędu zwraca null.</summary>
	/// <param name="nazwaKolumny">Nazwa kolumny z danymi wyszukiwanymi</param>
	/// <param name="wartKolumny">Wartość wyszukiwana w kolumnie</param>
	public static XJezyki SzukajPozWDTPoKolumnie(
	string nazwaKolumny, string wartKolumny, DataTable dt)
	{
	try
	{
		int i=0;
		while(i<dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString()!=wartKolumny)
		{i++;}
		// An unknown column or other error also gives null, the same as no match.
		if(i==dt.Rows.Count)return null;
	    return XJezyki.DataRow2XJezyki(dt.Rows[i]);
    }
    catch{return null;}	
	}
    



/********************* Metody interfejsu *******************/    
    
    public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
    {
       return XJezyki.DajObiekt(klucz);
    }
    
    public bool I_SprawdzPoprawnosc(string klucz)
    {
    return XJezyki.CzyIstnieje(klucz);
    }

    public string I_PobierzOpis(string klucz)
    {
      // Expects an existing code, because DajObiekt gives null otherwise.
      return XJezyki.DajObiekt(klucz).nazwa;
    }

    public string I_DajKlucz()
    {return syJezyka;}
    

}//class
}//namespace
