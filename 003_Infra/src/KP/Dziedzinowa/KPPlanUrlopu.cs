/*
 * Maps rows of the KPPlanUrlopu table to objects with one public field per column, and writes them
 * back. All database work goes through a static accessor and a permission object, and both must be
 * injected before any data method runs. Reads either load the whole table into a DataSet keyed on
 * NrEwid, PodstDodat and OkresOd, or fetch one record by that key. Writes insert, update or delete
 * one row, taking Oper from the current login and DataCzas from the server's GetDate(). Two static
 * methods change or prune every row of one employee contract.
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
	public class KPPlanUrlopu : IKlasaDziedzinowa
	{
	
		/// <summary>
		/// Shared by every instance. SetBaza must run before any query or write, or the first use
		/// of baza throws NullReferenceException.
		/// </summary>
		private static DostepBd baza;
		/// <summary>
		/// Supplies Login for the Oper column. SetUprawnienia must run before Dopisz, Modyfikuj or
		/// Usun.
		/// </summary>
		private static Uprawnienia upr;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }
		/// <summary>
		/// Each field mirrors one column, and null stands for SQL NULL, which writes send as
		/// DBNull.Value. nrEwid, podstDodat and okresOd together form the key.
		/// </summary>
		public Int32? nrEwid = null;
		public Char? podstDodat = null;
		public DateTime? okresOd = null;
		public DateTime? okresDo = null;
		public String kodAbsencji = null;
		public Char? typUmowy = null;
		public String nrUmowy = null;
		public Int32? nrAbsencji = null;
		public String oper = null;
		public DateTime? dataCzas = null;
		
	public KPPlanUrlopu(Int32? nrEwid, Char? podstDodat, DateTime? okresOd, DateTime? okresDo, String kodAbsencji, Char? typUmowy, String nrUmowy, Int32? nrAbsencji, String oper, DateTime? dataCzas)
	{
		this.nrEwid = nrEwid;
		this.podstDodat = podstDodat;
		this.okresOd = okresOd;
		this.okresDo = okresDo;
		this.kodAbsencji = kodAbsencji;
		this.typUmowy = typUmowy;
		this.nrUmowy = nrUmowy;
		this.nrAbsencji = nrAbsencji;
		this.oper = oper;
		this.dataCzas = dataCzas;
	}
	
	public KPPlanUrlopu() {}

	/// <summary>
	/// Fills the KPPlanUrlopu table of ds and returns that same DataSet. The key columns are
	/// capitalised differently from the select list; DataColumnCollection lookup ignores case when
	/// the name is unambiguous, so they still resolve.
	/// </summary>
	public static DataSet DajWszystko(DataSet ds)
	{
		baza.PolDajDS_DA("select nrEwid, podstDodat, okresOd, okresDo, kodAbsencji, typUmowy, nrUmowy, nrAbsencji, oper, dataCzas from KPPlanUrlopu", "KPPlanUrlopu", ds);
		ds.Tables["KPPlanUrlopu"].PrimaryKey = 
			new DataColumn[] {ds.Tables["KPPlanUrlopu"].Columns["NrEwid"], ds.Tables["KPPlanUrlopu"].Columns["PodstDodat"], ds.Tables["KPPlanUrlopu"].Columns["OkresOd"]};
		return ds;
	}
	
	/// <summary>
	/// Returns null when no row has the key. A null key part is sent as DBNull, and under the usual
	/// ANSI NULL rules Column=NULL is never true, so such a lookup finds nothing.
	/// </summary>
	public static KPPlanUrlopu DajObiekt(Int32? nrEwid, Char? podstDodat, DateTime? okresOd)
	{
		DataTable dt = baza.PolDajDT_DA("select nrEwid, podstDodat, okresOd, okresDo, kodAbsencji, typUmowy, nrUmowy, nrAbsencji, oper, dataCzas from KPPlanUrlopu where NrEwid=@0 AND " +
			"PodstDodat=@1 AND OkresOd=@2", 
			nrEwid==null ? (object)System.DBNull.Value : nrEwid, System.Data.DbType.Int32, nrEwid.HasValue ? 1 : 4, 
			podstDodat==null ? (object)System.DBNull.Value : podstDodat, System.Data.DbType.StringFixedLength, podstDodat.HasValue ? 1 : 1, 
			okresOd==null ? (object)System.DBNull.Value : okresOd, System.Data.DbType.DateTime, okresOd.HasValue ? 1 : 4);
		KPPlanUrlopu x = null;
		if(dt.Rows.Count > 0) x = DataRow2KPPlanUrlopu(dt.Rows[0]);
		return x;
	}
	
	/// <summary>
	/// Counts matching rows instead of loading them; the same null rule as DajObiekt applies.
	/// </summary>
	public static Boolean CzyIstnieje(Int32? nrEwid, Char? podstDodat, DateTime? okresOd)
	{
		int res = 0;
		res = baza.PolDajInt("select count(*) from KPPlanUrlopu where NrEwid=@0 AND " +
			"PodstDodat=@1 AND OkresOd=@2", 
			nrEwid==null ? (object)System.DBNull.Value : nrEwid, System.Data.DbType.Int32, nrEwid.HasValue ? 1 : 4, 
			podstDodat==null ? (object)System.DBNull.Value : podstDodat, System.Data.DbType.StringFixedLength, podstDodat.HasValue ? 1 : 1, 
			okresOd==null ? (object)System.DBNull.Value : okresOd, System.Data.DbType.DateTime, okresOd.HasValue ? 1 : 4);
		return res > 0;
	}
	
	public Boolean Dopisz()
	{
		baza.PolBezW("insert into KPPlanUrlopu(NrEwid, PodstDodat, OkresOd, OkresDo, KodAbsencji, TypUmowy, NrUmowy, NrAbsencji, Oper, DataCzas)" +
			" values (@0, @1, @2, @3, @4, @5, @6, @7, @8, GetDate())", 
			nrEwid==null ? (object)System.DBNull.Value : nrEwid, System.Data.DbType.Int32, nrEwid.HasValue ? 1 : 4, 
			podstDodat==null ? (object)System.DBNull.Value : podstDodat, System.Data.DbType.StringFixedLength, podstDodat.HasValue ? 1 : 1, 
			okresOd==null ? (object)System.DBNull.Value : okresOd, System.Data.DbType.DateTime, okresOd.HasValue ? 1 : 4, 
			okresDo==null ? (object)System.DBNull.Value : okresDo, System.Data.DbType.DateTime, okresDo.HasValue ? 1 : 4, 
			kodAbsencji==null ? (object)System.DBNull.Value : kodAbsencji, System.Data.DbType.AnsiString,kodAbsencji == null ? 1 : kodAbsencji.Length, 
			typUmowy==null ? (object)System.DBNull.Value : typUmowy, System.Data.DbType.StringFixedLength, typUmowy.HasValue ? 1 : 1, 
			nrUmowy==null ? (object)System.DBNull.Value : nrUmowy, System.Data.DbType.AnsiString,nrUmowy == null ? 1 : nrUmowy.Length, 
			nrAbsencji==null ? (object)System.DBNull.Value : nrAbsencji, System.Data.DbType.Int32, nrAbsencji.HasValue ? 1 : 4, 
			upr.Login, System.Data.DbType.AnsiString, upr.Login.Length);
		return true;
	}
	
	/// <summary>
	/// The where clause uses the current key fields. If nrEwid, podstDodat or okresOd are changed
	/// before the call, it updates whichever row has the new key, or zero rows if none does. The
	/// set part rewrites the key with those same values.
	/// </summary>
	public Boolean Modyfikuj()
	{
		baza.PolBezW("update KPPlanUrlopu set NrEwid=@0, PodstDodat=@1, OkresOd=@2, OkresDo=@3, KodAbsencji=@4, TypUmowy=@5, NrUmowy=@6, NrAbsencji=@7, Oper=@8, DataCzas=GetDate() where NrEwid=@9 and PodstDodat=@10 and OkresOd=@11", 
			nrEwid==null ? (object)System.DBNull.Value : nrEwid, System.Data.DbType.Int32, nrEwid.HasValue ? 1 : 4, 
			podstDodat==null ? (object)System.DBNull.Value : podstDodat, System.Data.DbType.StringFixedLength, podstDodat.HasValue ? 1 : 1, 
			okresOd==null ? (object)System.DBNull.Value : okresOd, System.Data.DbType.DateTime, okresOd.HasValue ? 1 : 4, 
			okresDo==null ? (object)System.DBNull.Value : okresDo, System.Data.DbType.DateTime, okresDo.HasValue ? 1 : 4, 
			kodAbsencji==null ? (object)System.DBNull.Value : kodAbsencji, System.Data.DbType.AnsiString,kodAbsencji == null ? 1 : kodAbsencji.Length, 
			typUmowy==null ? (object)System.DBNull.Value : typUmowy, System.Data.DbType.StringFixedLength, typUmowy.HasValue ? 1 : 1, 
			nrUmowy==null ? (object)System.DBNull.Value : nrUmowy, System.Data.DbType.AnsiString,nrUmowy == null ? 1 : nrUmowy.Length, 
			nrAbsencji==null ? (object)System.DBNull.Value : nrAbsencji, System.Data.DbType.Int32, nrAbsencji.HasValue ? 1 : 4, 
			upr.Login, System.Data.DbType.AnsiString, upr.Login.Length, 
			nrEwid==null ? (object)System.DBNull.Value : nrEwid, System.Data.DbType.Int32, nrEwid.HasValue ? 1 : 4, 
			podstDodat==null ? (object)System.DBNull.Value : podstDodat, System.Data.DbType.StringFixedLength, podstDodat.HasValue ? 1 : 1, 
			okresOd==null ? (object)System.DBNull.Value : okresOd, System.Data.DbType.DateTime, okresOd.HasValue ? 1 : 4);
		return true;
	}
	
	public Boolean Usun()
	{
		// Only when OtworzTransakcje returns true does this method commit or roll back and close
		// the connection itself; when it returns false, neither is closed here.
		baza.OtworzPolaczenie();
		Boolean transakcja = baza.OtworzTransakcje();
		// These set the object's fields only. The stored values come from upr.Login and GetDate()
		// inside Modyfikuj.
		oper = upr.Login;
		dataCzas = DateTime.Now;
		try
		{
			// Updates the row first, so it carries the deleting login and time just before
			// removal, within the same transaction as the delete.
			Modyfikuj();
			baza.PolBezW("delete from KPPlanUrlopu where NrEwid=@0 and PodstDodat=@1 and OkresOd=@2 ", 
				nrEwid==null ? (object)System.DBNull.Value : nrEwid, System.Data.DbType.Int32, nrEwid.HasValue ? 1 : 4, 
				podstDodat==null ? (object)System.DBNull.Value : podstDodat, System.Data.DbType.StringFixedLength, podstDodat.HasValue ? 1 : 1, 
				okresOd==null ? (object)System.DBNull.Value : okresOd, System.Data.DbType.DateTime, okresOd.HasValue ? 1 : 4);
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
			// Rethrows after the rollback; with throw ex, the stack trace starts at this line.
			throw ex;
		}
		return true;
	}
	
	/// <summary>
	/// Each column is read in its own try block, so a missing column or an unparsable value leaves
	/// just that field null and the rest still load. Values go through ToString and are parsed
	/// back; a DateTime cell becomes text in the current culture and DateTime.Parse reads it in
	/// that same culture. For char columns only the first character is kept; an empty string throws
	/// inside the try and leaves the field null.
	/// </summary>
	public static KPPlanUrlopu DataRow2KPPlanUrlopu(DataRow dr)
	{
		try
		{
		KPPlanUrlopu x = new KPPlanUrlopu();
			try { x.nrEwid = dr.IsNull("NrEwid") ? (Int32?)null : Int32.Parse(dr["NrEwid"].ToString()); } catch {}
			try { x.podstDodat = dr.IsNull("PodstDodat") ? (Char?)null : dr["PodstDodat"].ToString()[0]; } catch {}
			try { x.okresOd = dr.IsNull("OkresOd") ? (DateTime?)null : DateTime.Parse(dr["OkresOd"].ToString()); } catch {}
			try { x.okresDo = dr.IsNull("OkresDo") ? (DateTime?)null : DateTime.Parse(dr["OkresDo"].ToString()); } catch {}
			try { x.kodAbsencji = dr.IsNull("KodAbsencji") ? null : dr["KodAbsencji"].ToString(); } catch {}
			try { x.typUmowy = dr.IsNull("TypUmowy") ? (Char?)null : dr["TypUmowy"].ToString()[0]; } catch {}
			try { x.nrUmowy = dr.IsNull("NrUmowy") ? null : dr["NrUmowy"].ToString(); } catch {}
			try { x.nrAbsencji = dr.IsNull("NrAbsencji") ? (Int32?)null : Int32.Parse(dr["NrAbsencji"].ToString()); } catch {}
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
	/// Returns the index of the first row whose three key columns match x, or -1 when x is null or
	/// no row matches.
	/// </summary>
	public static int SzukajPozWDT(KPPlanUrlopu x, DataTable dt)
	{
		if(x == null) return -1;
		int i = 0;
		// Compares text forms. A null field and a DBNull cell both give "" from ToString, so a
		// null key part matches a NULL cell. Example: nrEwid 5 matches a cell holding 5, since
		// both become "5".
		while(i < dt.Rows.Count && (dt.Rows[i]["NrEwid"].ToString() != x.nrEwid.ToString() || dt.Rows[i]["PodstDodat"].ToString() != x.podstDodat.ToString() || dt.Rows[i]["OkresOd"].ToString() != x.okresOd.ToString())){ i++; }
		return i == dt.Rows.Count ? -1 : i;
	}

	/// <summary>
	/// Linear scan on one column's text. Returns null when no row matches, when the column name is
	/// unknown (the exception is caught), or when wartKolumny is null, because a cell's ToString
	/// never returns null.
	/// </summary>
	public static KPPlanUrlopu SzukajPozWDTPoKolumnie(String nazwaKolumny, String wartKolumny, DataTable dt)
	{
		try
		{
			int i = 0;
			while(i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny) { i++; }
			if(i == dt.Rows.Count) return null;
			return DataRow2KPPlanUrlopu(dt.Rows[i]);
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

	public static void ZmienPodstDodat(Int32 nrEwid, Char typUmowy, String nrUmowy, Char podstDodat)
	{
		String sq = "UPDATE	KPPlanUrlopu" + "\r\n" +
					"SET		PodstDodat =  @3" + "\r\n" +
					"WHERE	NrEwid = @0" + "\r\n" +
					"	AND	TypUmowy = @1" + "\r\n" +
					"	AND NrUmowy = @2";
		
		baza.PolBezW(sq, 
					nrEwid, System.Data.DbType.Int32, 4,
					typUmowy, System.Data.DbType.AnsiStringFixedLength, 1,
					nrUmowy, System.Data.DbType.AnsiString, nrUmowy.Length,
					podstDodat, System.Data.DbType.AnsiStringFixedLength, 1);
	}
	
	/// <summary>
	/// Removes the contract's rows that start before okresOd or end after okresDo, keeping rows
	/// that lie wholly inside the range. Example: a row starting one day before okresOd is deleted.
	/// A row starting inside the range with a NULL OkresDo stays, because neither comparison is
	/// then true.
	/// </summary>
	public static void UsunWpisyNieWOkresie(Int32 nrEwid, Char typUmowy, String nrUmowy, DateTime okresOd, DateTime okresDo)
	{
		String sq = "DELETE FROM KPPlanUrlopu" + "\r\n" +
					"WHERE	NrEwid = @0" + "\r\n" +
					"	AND	TypUmowy = @1" + "\r\n" +
					"	AND NrUmowy = @2"  + "\r\n" +
					"	AND (OkresOd < @3 OR OkresDo > @4)";
		
		baza.PolBezW(sq, 
					nrEwid, System.Data.DbType.Int32, 4,
					typUmowy, System.Data.DbType.AnsiStringFixedLength, 1,
					nrUmowy, System.Data.DbType.AnsiString, nrUmowy.Length,
					okresOd, System.Data.DbType.DateTime, 4,
					okresDo, System.Data.DbType.DateTime, 4);
	}
	
	}
	}
