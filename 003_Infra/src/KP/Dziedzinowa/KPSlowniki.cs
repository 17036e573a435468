/*
 * Maps rows of the KPSlowniki table, one symbol per row, to objects and writes them back through a
 * static database accessor and permission object that must be injected first. A private copy of
 * the symbol as loaded or last saved lets Modyfikuj find the stored row after symbSlow is changed,
 * which renames it. Usun runs that update and then the delete inside a transaction. Extra static
 * queries load the table without ZS symbols, load rows matching a LIKE mask, or return the
 * greatest symbol matching a mask.
 */
using System;
using System.Data;

using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.Formy;
using Infra.Standardy;


namespace Infra.KP.Dziedzinowa
{
	[InitDb]
	[InitUpr]
	public class KPSlowniki : IKlasaDziedzinowa
	{
	
		/// <summary>
		/// Shared by all instances. SetBaza and SetUprawnienia must run before any data method, or
		/// baza or upr is null when used.
		/// </summary>
		private static DostepBd baza;
		private static Uprawnienia upr;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }
		public String symbSlow = null;
		public String nazwa = null;
		public Boolean? klasyfGus = null;
		public Boolean? klasyfZus = null;
		public Char? typKoduDostepu = null;
		public String oper = null;
		public DateTime? dataCzas = null;
		/// <summary>
		/// Set by DataRow2KPSlowniki, Dopisz and Modyfikuj. It is null on a newly constructed
		/// object, in which case Modyfikuj matches on symbSlow.
		/// </summary>
		private String symbSlowOryg = null;
		
	public KPSlowniki(String symbSlow, String nazwa, Boolean? klasyfGus, Boolean? klasyfZus, Char? typKoduDostepu, String oper, DateTime? dataCzas)
	{
		this.symbSlow = symbSlow;
		this.nazwa = nazwa;
		this.klasyfGus = klasyfGus;
		this.klasyfZus = klasyfZus;
		this.typKoduDostepu = typKoduDostepu;
		this.oper = oper;
		this.dataCzas = dataCzas;
	}
	
	public KPSlowniki() {}

	/// <summary>
	/// Makes SymbSlow the primary key, so Rows.Find works on the filled table.
	/// </summary>
	public static DataSet DajWszystko(DataSet ds)
	{
		baza.PolDajDS_DA("select symbSlow, nazwa, klasyfGus, klasyfZus, typKoduDostepu, oper, dataCzas from KPSlowniki", "KPSlowniki", ds);
		ds.Tables["KPSlowniki"].PrimaryKey = 
			new DataColumn[] {ds.Tables["KPSlowniki"].Columns["SymbSlow"]};
		return ds;
	}
	
	/// <summary>
	/// Returns null when no row has the symbol. A null symbol is sent as DBNull and, under the
	/// usual ANSI NULL rules, matches no row.
	/// </summary>
	public static KPSlowniki DajObiekt(String symbSlow)
	{
		DataTable dt = baza.PolDajDT_DA("select symbSlow, nazwa, klasyfGus, klasyfZus, typKoduDostepu, oper, dataCzas from KPSlowniki where SymbSlow=@0", 
			symbSlow==null ? (object)System.DBNull.Value : symbSlow, System.Data.DbType.AnsiString, symbSlow == null ? 1 : symbSlow.Length);
		KPSlowniki x = null;
		if(dt.Rows.Count > 0) x = DataRow2KPSlowniki(dt.Rows[0]);
		return x;
	}
	
	public static Boolean CzyIstnieje(String symbSlow)
	{
		int res = 0;
		res = baza.PolDajInt("select count(*) from KPSlowniki where SymbSlow=@0", 
			symbSlow==null ? (object)System.DBNull.Value : symbSlow, System.Data.DbType.AnsiString, symbSlow == null ? 1 : symbSlow.Length);
		return res > 0;
	}
	
	/// <summary>
	/// Oper and DataCzas come from upr.Login and GetDate(), not from the fields.
	/// </summary>
	public Boolean Dopisz()
	{
		baza.PolBezW("insert into KPSlowniki(SymbSlow, Nazwa, KlasyfGus, KlasyfZus, TypKoduDostepu, Oper, DataCzas)" +
			" values (@0, @1, @2, @3, @4, @5, GetDate())", 
			symbSlow==null ? (object)System.DBNull.Value : symbSlow, System.Data.DbType.AnsiString,symbSlow == null ? 1 : symbSlow.Length, 
			nazwa==null ? (object)System.DBNull.Value : nazwa, System.Data.DbType.AnsiString,nazwa == null ? 1 : nazwa.Length, 
			klasyfGus==null ? (object)System.DBNull.Value : klasyfGus, System.Data.DbType.Boolean, klasyfGus.HasValue ? 1 : 1, 
			klasyfZus==null ? (object)System.DBNull.Value : klasyfZus, System.Data.DbType.Boolean, klasyfZus.HasValue ? 1 : 1, 
			typKoduDostepu==null ? (object)System.DBNull.Value : typKoduDostepu, System.Data.DbType.StringFixedLength, typKoduDostepu.HasValue ? 1 : 1, 
			upr.Login, System.Data.DbType.AnsiString, upr.Login.Length);
		// Lets a later Modyfikuj find this row even if symbSlow is changed in between.
		symbSlowOryg = symbSlow;
		return true;
	}
	
	/// <summary>
	/// Matches on the symbol the object was loaded or saved with (or its current symbSlow if none),
	/// so setting a new symbol renames that row.
	/// </summary>
	public Boolean Modyfikuj()
	{
		String klucz = symbSlowOryg ?? symbSlow;
		baza.PolBezW("update KPSlowniki set SymbSlow=@0, Nazwa=@1, KlasyfGus=@2, KlasyfZus=@3, TypKoduDostepu=@4, Oper=@5, DataCzas=GetDate() where SymbSlow=@6", 
			symbSlow==null ? (object)System.DBNull.Value : symbSlow, System.Data.DbType.AnsiString,symbSlow == null ? 1 : symbSlow.Length, 
			nazwa==null ? (object)System.DBNull.Value : nazwa, System.Data.DbType.AnsiString,nazwa == null ? 1 : nazwa.Length, 
			klasyfGus==null ? (object)System.DBNull.Value : klasyfGus, System.Data.DbType.Boolean, klasyfGus.HasValue ? 1 : 1, 
			klasyfZus==null ? (object)System.DBNull.Value : klasyfZus, System.Data.DbType.Boolean, klasyfZus.HasValue ? 1 : 1, 
			typKoduDostepu==null ? (object)System.DBNull.Value : typKoduDostepu, System.Data.DbType.StringFixedLength, typKoduDostepu.HasValue ? 1 : 1, 
			upr.Login, System.Data.DbType.AnsiString, upr.Login.Length, 
			klucz==null ? (object)System.DBNull.Value : klucz, System.Data.DbType.AnsiString,klucz == null ? 1 : klucz.Length);
		// Keeps later updates aimed at the row under its new symbol.
		symbSlowOryg = symbSlow;
		return true;
	}
	
	public Boolean Usun()
	{
		// Commits, rolls back and closes only when OtworzTransakcje returns true.
		baza.OtworzPolaczenie();
		Boolean transakcja = baza.OtworzTransakcje();
		oper = upr.Login;
		dataCzas = DateTime.Now;
		try
		{
			// If symbSlow was changed, this update also renames the row, so the delete below
			// targets the new symbol.
			Modyfikuj();
			baza.PolBezW("delete from KPSlowniki where SymbSlow=@0 ", 
				symbSlow==null ? (object)System.DBNull.Value : symbSlow, System.Data.DbType.AnsiString,symbSlow == null ? 1 : symbSlow.Length);
			if(transakcja)
			{
				baza.ZamknijTransakcje(true);
				baza.ZamknijPolaczenie();
			}
		}
		catch(Exception ex)
		{
			if(transakcja)
			{
				baza.ZamknijTransakcje(false);
				baza.ZamknijPolaczenie();
			}
			throw ex;
		}
		return true;
	}
	
	public static KPSlowniki DataRow2KPSlowniki(DataRow dr)
	{
		try
		{
		KPSlowniki x = new KPSlowniki();
			try { x.symbSlow = dr.IsNull("SymbSlow") ? null : dr["SymbSlow"].ToString(); } catch {}
			// Lets Modyfikuj match on the loaded symbol. It sits outside any try block and runs
			// after the symbol is read.
			x.symbSlowOryg = x.symbSlow;
			try { x.nazwa = dr.IsNull("Nazwa") ? null : dr["Nazwa"].ToString(); } catch {}
			// Boolean.Parse accepts the "True" or "False" text a bool cell gives; any other text
			// leaves the field null.
			try { x.klasyfGus = dr.IsNull("KlasyfGus") ? (Boolean?)null : Boolean.Parse(dr["KlasyfGus"].ToString()); } catch {}
			try { x.klasyfZus = dr.IsNull("KlasyfZus") ? (Boolean?)null : Boolean.Parse(dr["KlasyfZus"].ToString()); } catch {}
			try { x.typKoduDostepu = dr.IsNull("TypKoduDostepu") ? (Char?)null : dr["TypKoduDostepu"].ToString()[0]; } catch {}
			try { x.oper = dr.IsNull("Oper") ? null : dr["Oper"].ToString(); } catch {}
			try { x.dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : DateTime.Parse(dr["DataCzas"].ToString()); } catch {}
			return x;
		}
		catch
		{
			return null;
		}
	}
	
	/// <summary>
	/// Returns -1 when x is null or no row matches. A null symbol compares as an empty string.
	/// </summary>
	public static int SzukajPozWDT(KPSlowniki x, DataTable dt)
	{
		if(x == null) return -1;
		int i = 0;
		while(i < dt.Rows.Count && dt.Rows[i]["SymbSlow"].ToString() != (x.symbSlow ?? "")){ i++; }
		return i == dt.Rows.Count ? -1 : i;
	}

	/// <summary>
	/// Linear scan on one column's text. Returns null on no match, on an unknown column, or when
	/// wartKolumny is null.
	/// </summary>
	public static KPSlowniki SzukajPozWDTPoKolumnie(String nazwaKolumny, String wartKolumny, DataTable dt)
	{
		try
		{
			int i = 0;
			while(i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny) { i++; }
			if(i == dt.Rows.Count) return null;
			return DataRow2KPSlowniki(dt.Rows[i]);
		}
		catch
		{
			return null;
		}
	}
	
	/// <summary>
	/// The IKlasaDziedzinowa members return fixed values: null, false and empty strings.
	/// </summary>
	public IKlasaDziedzinowa I_PobierzObiekt(String klucz)
	{
		return null;
	}

	public Boolean I_SprawdzPoprawnosc(String klucz)
	{
		return false;
	}

	public String I_PobierzOpis(String klucz)
	{
		return "";
	}
	
	public String I_DajKlucz()
	{
		return "";
	}

	/// <summary>
	/// Fills the same KPSlowniki table as DajWszystko, but leaves out symbols starting with ZS and
	/// sets no primary key.
	/// </summary>
	public static void DajWszystkoBezZS(DataSet ds)
	{
		String sq	= "SELECT SymbSlow, Nazwa, KlasyfGus, KlasyfZus, TypKoduDostepu, Oper, DataCzas" + "\r\n" +
					"FROM KPSLOWNIKI" + "\r\n" +
					"WHERE SymbSlow NOT LIKE 'ZS%'";
		baza.PolDajDS_DA(sq, "KPSlowniki", ds);
	}
	
	/// <summary>
	/// maska is a LIKE pattern, so the caller supplies the wildcards, such as "AB%" for symbols
	/// starting with AB. It must not be null, because its Length is read.
	/// </summary>
	public static void DajWszystkoDlaMaski(DataSet ds, String maska)
	{
		String sq	= "SELECT SymbSlow, Nazwa, KlasyfGus, KlasyfZus, TypKoduDostepu, Oper, DataCzas" + "\r\n" +
					"FROM KPSLOWNIKI" + "\r\n" +
					"WHERE SymbSlow LIKE @0";
		baza.PolDajDS_DA(sq, "KPSlowniki", ds, maska, System.Data.DbType.AnsiString, maska.Length);
	}
	
	/// <summary>
	/// Returns the greatest matching symbol, or null when nothing matches, since MAX then yields
	/// one row holding NULL. The ordering is textual, so "AB9" sorts above "AB10".
	/// </summary>
	public static String DajOstatniSymbolSlownikaMaska(String maska)
	{
		String sq	= "SELECT MAX(SymbSlow)" + "\r\n" +
					"FROM KPSlowniki" + "\r\n" +
					"WHERE SymbSlow LIKE @0";
		DataTable dt = baza.PolDajDT_DA(sq, maska, System.Data.DbType.AnsiString, maska.Length);
		String symb = null;
		if(dt.Rows.Count == 1 && dt.Rows[0].IsNull(0) == false)
		{
			symb = (String)dt.Rows[0][0];
		}
		return symb;
	}
	
	}
	}
