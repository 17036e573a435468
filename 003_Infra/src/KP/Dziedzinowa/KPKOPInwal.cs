/*
 * Maps rows of the KPKOPInwal table to objects and back through a database accessor and a
 * permissions object, both held in static fields that SetBaza and SetUprawnienia must fill before
 * any query or write runs. Rows are identified by the pair nrEwid and dataPrzyznania. Reads fill a
 * DataSet or DataTable, or build one object through DataRow2KPKOPInwal. Dopisz, Modyfikuj and Usun
 * write the instance's fields, taking Oper from the current login and DataCzas from the server
 * clock. Several reads join the KPSlRozne dictionary to add names and descriptions for the
 * disability degree and the disease code.
 */
using System;
using System.Data;
using Infra.Standardy;

namespace Infra.KP.Dziedzinowa
{
	[Infra.Formy.InitDb, Infra.Formy.InitUpr]
	public class KPKOPInwal : IKlasaDziedzinowa
	{
		/// <summary>
		/// Shared by every instance and every static method; it stays null until SetBaza is called,
		/// and each query dereferences it.
		/// </summary>
		private static Infra.Bazy.DostepBd baza;
		public static void SetBaza(Infra.Bazy.DostepBd baza1)
		{
			baza = baza1;
		}

		/// <summary>
		/// Its Login is written into Oper by every insert and update, so it must be set before
		/// Dopisz, Modyfikuj or Usun.
		/// </summary>
		private static Infra.Bezpieczenstwo.Uprawnienia upr;
		public static void SetUprawnienia(Infra.Bezpieczenstwo.Uprawnienia upr1)
		{
			upr = upr1;
		}

		//I wszystkie atrybuty

		/// <summary>
		/// NrEwid
		/// </summary>
		public int? nrEwid = null;

		/// <summary>
		/// DataPrzyznania
		/// </summary>
		public DateTime? dataPrzyznania = null;

		/// <summary>
		/// StopNiepelnospr
		/// </summary>
		public string stopNiepelnospr = null;

		/// <summary>
		/// DataWaznosci
		/// </summary>
		public DateTime? dataWaznosci = null;

		/// <summary>
		/// NrOrzeczenia
		/// </summary>
		public string nrOrzeczenia = null;

		/// <summary>
		/// KodSchorzenia
		/// </summary>
		public string kodSchorzenia = null;

		/// <summary>
		/// CzyPsychiczne
		/// </summary>
		public bool? czyPsychiczne = null;

		/// <summary>
		/// Oper
		/// </summary>
		public string oper = null;

		/// <summary>
		/// DataCzas
		/// </summary>
		public DateTime? dataCzas = null;

		//II konstruktory

		/// <summary>
		/// konstruktor z wszystkimi atrybutami
		/// </summary>
		public KPKOPInwal(int? nrEwid, DateTime? dataPrzyznania, string stopNiepelnospr, DateTime? dataWaznosci, string nrOrzeczenia, string kodSchorzenia, bool? czyPsychiczne, string oper, DateTime? dataCzas)
		{

			// Copies each argument as given with no checks, so key fields may stay null.
			this.nrEwid = nrEwid;
			this.dataPrzyznania = dataPrzyznania;
			this.stopNiepelnospr = stopNiepelnospr;
			this.dataWaznosci = dataWaznosci;
			this.nrOrzeczenia = nrOrzeczenia;
			this.kodSchorzenia = kodSchorzenia;
			this.czyPsychiczne = czyPsychiczne;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		/// <summary>
		/// konstruktor bez parametrow
		/// </summary>
		public KPKOPInwal()
		{

		}

		//III podstawowe statyczne

		public static DataSet DajWszystko(DataSet ds)
		{
			string s = @"select nrEwid, dataPrzyznania, stopNiepelnospr, dataWaznosci, nrOrzeczenia, kodSchorzenia, czyPsychiczne, oper, dataCzas from KPKOPInwal";
			baza.PolDajDS_DA(s,"KPKOPInwal",ds);
			// Makes the pair NrEwid and DataPrzyznania the table's key, which lets callers use
			// Rows.Find with both values. Column lookup by name ignores case, so "NrEwid" resolves
			// to the selected nrEwid column.
			ds.Tables["KPKOPInwal"].PrimaryKey= new DataColumn[2]{ds.Tables["KPKOPInwal"].Columns["NrEwid"],ds.Tables["KPKOPInwal"].Columns["DataPrzyznania"]};
			return ds;
		}

		public static KPKOPInwal DajObiekt(int? nrEwid, DateTime? dataPrzyznania)
		{
			// Each parameter is passed as a triple of value, DbType and size. A null value becomes
			// DBNull with size 1. A null key is compared with = in the where clause, so under
			// default SQL null handling no row matches and the method returns null.
			DataTable dt = baza.PolDajDT_DA(@"select nrEwid, dataPrzyznania, stopNiepelnospr, dataWaznosci, nrOrzeczenia, kodSchorzenia, czyPsychiczne, oper, dataCzas from KPKOPInwal where NrEwid=@0 AND DataPrzyznania=@1",
				((nrEwid == null) ? DBNull.Value : (object)nrEwid), System.Data.DbType.Int32, (nrEwid==null)?1:4,
				((dataPrzyznania == null) ? DBNull.Value : (object)dataPrzyznania), System.Data.DbType.DateTime, (dataPrzyznania==null)?1:4);
			KPKOPInwal x = null;
			// Only the first row is used; with no match the result is null.
			if (dt.Rows.Count>0) x = DataRow2KPKOPInwal(dt.Rows[0]);
			return x;
		}

		public static bool CzyIstnieje(int? nrEwid, DateTime? dataPrzyznania)
		{
			int n = 0;
			// True when count(*) is at least one.
			n = baza.PolDajInt("select count(*) from KPKOPInwal where NrEwid=@0 AND DataPrzyznania=@1", ((nrEwid == null) ? DBNull.Value : (object)nrEwid), System.Data.DbType.Int32, (nrEwid==null)?1:4,
				((dataPrzyznania == null) ? DBNull.Value : (object)dataPrzyznania), System.Data.DbType.DateTime, (dataPrzyznania==null)?1:4);
			return n > 0;
		}

		public bool Dopisz()
		{
			// Only @0 to @7 are bound. DataCzas comes from the server's GetDate(), so the object's
			// dataCzas is not written, and Oper takes upr.Login rather than the oper field. A
			// string's size is its Length, so "AB" is sent with size 2. The method returns true
			// whatever PolBezW does.
			baza.PolBezW("insert into KPKOPInwal(NrEwid, DataPrzyznania, StopNiepelnospr, DataWaznosci, NrOrzeczenia, KodSchorzenia, CzyPsychiczne, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, GetDate())",
				((nrEwid == null) ? DBNull.Value : (object)nrEwid), System.Data.DbType.Int32, (nrEwid==null)?1:4,
				((dataPrzyznania == null) ? DBNull.Value : (object)dataPrzyznania), System.Data.DbType.DateTime, (dataPrzyznania==null)?1:4,
				((stopNiepelnospr == null) ? DBNull.Value : (object)stopNiepelnospr),System.Data.DbType.AnsiString, (stopNiepelnospr==null)?1:stopNiepelnospr.Length,
				((dataWaznosci == null) ? DBNull.Value : (object)dataWaznosci), System.Data.DbType.DateTime, (dataWaznosci==null)?1:4,
				((nrOrzeczenia == null) ? DBNull.Value : (object)nrOrzeczenia),System.Data.DbType.AnsiString, (nrOrzeczenia==null)?1:nrOrzeczenia.Length,
				((kodSchorzenia == null) ? DBNull.Value : (object)kodSchorzenia),System.Data.DbType.AnsiString, (kodSchorzenia==null)?1:kodSchorzenia.Length,
				((czyPsychiczne == null) ? DBNull.Value : (object)czyPsychiczne), System.Data.DbType.Boolean, (czyPsychiczne==null)?1:1,
				upr.Login,System.Data.DbType.AnsiString, upr.Login.Length);
			return true;
		}

		public bool Modyfikuj()
		{
			// The set and where clauses both use the current key fields (@8 and @9 repeat @0 and
			// @1), so this update cannot move a row to a new key. Modyfikuj(DateTime) handles a
			// changed dataPrzyznania.
			baza.PolBezW("update KPKOPInwal set NrEwid=@0, DataPrzyznania=@1, StopNiepelnospr=@2, DataWaznosci=@3, NrOrzeczenia=@4, KodSchorzenia=@5, CzyPsychiczne=@6, Oper=@7, DataCzas=GetDate() where NrEwid=@8 and DataPrzyznania=@9",
				((nrEwid == null) ? DBNull.Value : (object)nrEwid), System.Data.DbType.Int32, (nrEwid==null)?1:4,
				((dataPrzyznania == null) ? DBNull.Value : (object)dataPrzyznania), System.Data.DbType.DateTime, (dataPrzyznania==null)?1:4,
				((stopNiepelnospr == null) ? DBNull.Value : (object)stopNiepelnospr),System.Data.DbType.AnsiString, (stopNiepelnospr==null)?1:stopNiepelnospr.Length,
				((dataWaznosci == null) ? DBNull.Value : (object)dataWaznosci), System.Data.DbType.DateTime, (dataWaznosci==null)?1:4,
				((nrOrzeczenia == null) ? DBNull.Value : (object)nrOrzeczenia),System.Data.DbType.AnsiString, (nrOrzeczenia==null)?1:nrOrzeczenia.Length,
				((kodSchorzenia == null) ? DBNull.Value : (object)kodSchorzenia),System.Data.DbType.AnsiString, (kodSchorzenia==null)?1:kodSchorzenia.Length,
				((czyPsychiczne == null) ? DBNull.Value : (object)czyPsychiczne), System.Data.DbType.Boolean, (czyPsychiczne==null)?1:1,
				upr.Login,System.Data.DbType.AnsiString, upr.Login.Length,
				((nrEwid == null) ? DBNull.Value : (object)nrEwid), System.Data.DbType.Int32, (nrEwid==null)?1:4,
				((dataPrzyznania == null) ? DBNull.Value : (object)dataPrzyznania), System.Data.DbType.DateTime, (dataPrzyznania==null)?1:4);
			return true;
		}

		public bool Usun()
		{
			// The connection is opened before the transaction. The bool records whether this call
			// started the transaction.
			baza.OtworzPolaczenie();
			bool transakcja = baza.OtworzTransakcje();
			this.oper = upr.Login;
			this.dataCzas = System.DateTime.Now;
			try
			{
				// The row is first updated, so its Oper and DataCzas hold the deleting login and
				// time before the delete runs in the same transaction.
				this.Modyfikuj();
				baza.PolBezW("delete from KPKOPInwal where NrEwid=@0 and DataPrzyznania=@1 ",((nrEwid == null) ? DBNull.Value : (object)nrEwid), System.Data.DbType.Int32, (nrEwid==null)?1:4,
					((dataPrzyznania == null) ? DBNull.Value : (object)dataPrzyznania), System.Data.DbType.DateTime, (dataPrzyznania==null)?1:4);
				// Commit and close happen only when OtworzTransakcje returned true. Otherwise they
				// are left to whoever holds the open transaction.
				if (transakcja)
				{
					baza.ZamknijTransakcje(true);
					baza.ZamknijPolaczenie();
				}
			}
			catch (Exception e)
			{
				// On failure the transaction is rolled back only if this call opened it, and the
				// exception is then passed on.
				if (transakcja)
				{
					baza.ZamknijTransakcje(false);
					baza.ZamknijPolaczenie();
				}
				throw e;
			}
			return true;
		}

		/// <summary>
		/// Each field is converted separately through its string form. A missing column or a failed
		/// parse leaves only that field null and does not abort the whole conversion. The outer
		/// catch returns null.
		/// </summary>
		public static KPKOPInwal DataRow2KPKOPInwal(DataRow dr)
		{
			try
			{
				KPKOPInwal x = new KPKOPInwal();
				// For example, a cell holding 1234 becomes "1234" and then 1234. A missing NrEwid
				// column makes IsNull throw, and the field stays null.
				try{x.nrEwid=(dr.IsNull("NrEwid"))?null:(int?)System.Int32.Parse(dr["NrEwid"].ToString());}catch{}
				try{x.dataPrzyznania=(dr.IsNull("DataPrzyznania"))?null:(DateTime?)System.DateTime.Parse(dr["DataPrzyznania"].ToString());}catch{}
				try{x.stopNiepelnospr=(dr.IsNull("StopNiepelnospr"))?null:dr["StopNiepelnospr"].ToString();}catch{}
				try{x.dataWaznosci=(dr.IsNull("DataWaznosci"))?null:(DateTime?)System.DateTime.Parse(dr["DataWaznosci"].ToString());}catch{}
				try{x.nrOrzeczenia=(dr.IsNull("NrOrzeczenia"))?null:dr["NrOrzeczenia"].ToString();}catch{}
				try{x.kodSchorzenia=(dr.IsNull("KodSchorzenia"))?null:dr["KodSchorzenia"].ToString();}catch{}
				// A bit column gives a bool whose string is "True" or "False", which Boolean.Parse
				// accepts.
				try{x.czyPsychiczne=(dr.IsNull("CzyPsychiczne"))?null:(bool?)System.Boolean.Parse(dr["CzyPsychiczne"].ToString());}catch{}
				try{x.oper=(dr.IsNull("Oper"))?null:dr["Oper"].ToString();}catch{}
				try{x.dataCzas=(dr.IsNull("DataCzas"))?null:(DateTime?)System.DateTime.Parse(dr["DataCzas"].ToString());}catch{}
				return x;

			}
			catch{ return null;}
		}

		/// <summary>
		/// Returns the index of the first row whose key matches x, or -1 when x is null or no row
		/// matches.
		/// </summary>
		public static int SzukajPozWDT(KPKOPInwal x, DataTable dt)
		{
			if(x!=null)
			{
				int poz = 0;
				while(poz<dt.Rows.Count && !(dt.Rows[poz]["NrEwid"].ToString()== x.nrEwid.ToString() && dt.Rows[poz]["DataPrzyznania"].ToString()== x.dataPrzyznania.ToString()))poz++;
				if (poz == dt.Rows.Count) return -1; else return poz;
			}
			else return -1;
		}

		/// <summary>
		/// Returns the first row whose chosen column, as a string, equals wartKolumny, converted to
		/// an object. It returns null both when nothing matches and when any exception occurs, for
		/// example an unknown column name.
		/// </summary>
		public static KPKOPInwal SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
		{
			try
			{
				int poz = 0;
				while(poz<dt.Rows.Count && dt.Rows[poz][nazwaKolumny].ToString()!= wartKolumny)poz++;
				if (poz == dt.Rows.Count) return null; else return DataRow2KPKOPInwal(dt.Rows[poz]);
			}
			catch{ return null;}

		}
		/// <summary>
		/// These IKlasaDziedzinowa members ignore klucz and return fixed values: null, false and
		/// empty strings.
		/// </summary>
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
		{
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

		public static XInfra.XKP.XKOPEWOS.XKOPEWOSDataSet DajWszystkoXKOPEWOSDataSet(XInfra.XKP.XKOPEWOS.XKOPEWOSDataSet ds, int nrEwid)
		{
			// Joins the same dictionary twice, told apart by SymbSlow. Left joins keep inwal rows
			// with no dictionary entry; their name and description columns come back null. The
			// aliases name the result columns of the typed table.
			string cmd = 
				@"SELECT Inwal.NrEwid, Inwal.DataPrzyznania, Inwal.StopNiepelnospr, Inwal.DataWaznosci, Inwal.NrOrzeczenia, Inwal.KodSchorzenia, Inwal.CzyPsychiczne, Inwal.Oper, Inwal.DataCzas, SlStopNiep.Nazwa KPSlRozneNazwaStopNiepelnospr, SlStopNiep.Opis KPSlRozneOpisStopNiepelnospr, SlKodSchorz.Nazwa KPSlRozneNazwaKodSchorzenia, SlKodSchorz.Opis KPSlRozneOpisKodSchorzenia
FROM KPKOPInwal Inwal
	LEFT OUTER JOIN KPSlRozne SlStopNiep 
		ON SlStopNiep.Kod = Inwal.StopNiepelnospr
		AND SlStopNiep.SymbSlow = @1
	LEFT OUTER JOIN KPSlRozne SlKodSchorz
		ON SlKodSchorz.Kod = Inwal.KodSchorzenia
		AND SlKodSchorz.SymbSlow = @2
WHERE Inwal.NrEwid = @0";

			string slSlow = XInfra.XKP.XKPConst.KPSlRozneSymbSlowStopNiepelnospr;
			string slSlow2 = XInfra.XKP.XKPConst.KPSlRozneSymbSlowKodSchorzenia;

			// Parameter order fixes the placeholders: @0 is nrEwid, @1 is the degree symbol and @2
			// is the disease-code symbol.
			baza.PolDajDS_DA
			(cmd, ds.KPKOPInwal.TableName, ds,
			 nrEwid, System.Data.DbType.Int32, 4, 
			 slSlow, System.Data.DbType.AnsiString, slSlow.Length, 
			 slSlow2, System.Data.DbType.AnsiString, slSlow2.Length
			 );
			return ds;
		}

		public static DataTable DajKPKINWAL(int nrewid)
		{
			// The dictionary symbols are written here as literals, not taken from XKPConst. The
			// result has no NrEwid column and is sorted by DataPrzyznania.
			string cmd = 
				@"SELECT t.DataPrzyznania, t.DataWaznosci, t.NrOrzeczenia, t.StopNiepelnospr, t1.Nazwa as StopNiepelnosprNazwa, t.KodSchorzenia, t2.Nazwa as KodSchorzeniaNazwa, t.CzyPsychiczne FROM KPKOPInwal as t LEFT OUTER JOIN KPSlRozne AS t1 ON t1.SymbSlow = '210' AND t.StopNiepelnospr = t1.Kod LEFT OUTER JOIN KPSlRozne AS t2 ON t2.SymbSlow = '20D' AND t.KodSchorzenia = t2.Kod WHERE (t.NrEwid = @0) ORDER BY DataPrzyznania";
			return baza.PolDajDT_DA(cmd, nrewid, System.Data.DbType.Int32, 4);
		}

		public static bool CzyIstniejeKodSchorzenia(string kodSchorzenia)
		{
			string cmd = @"SELECT COUNT(*)
FROM KPKOPInwal
WHERE KodSchorzenia = @0";
			// The argument must not be null, because its Length is read before the query runs.
			int ile = baza.PolDajInt(cmd, kodSchorzenia,System.Data.DbType.AnsiString, kodSchorzenia.Length);
			return ile > 0;
		}

		public static bool CzyIstniejeStopNiepelnospr(string stopNiepelnospr)
		{
			string cmd = @"SELECT COUNT(*)
FROM KPKOPInwal
WHERE StopNiepelnospr = @0";
			// Same check as above for the degree column, with the same non-null requirement.
			int ile = baza.PolDajInt(cmd, stopNiepelnospr,System.Data.DbType.AnsiString, stopNiepelnospr.Length);
			return ile > 0;
		}

		/// <summary>
		/// Matches the row by the current nrEwid and the given previous date, so dataPrzyznania can
		/// be changed. The caller loads the row, sets the new date on the object and passes the old
		/// date here. nrEwid itself still cannot change.
		/// </summary>
		public bool Modyfikuj(System.DateTime poprzedniaDataPrzyzniania)
		{
			baza.PolBezW("update KPKOPInwal set NrEwid=@0, DataPrzyznania=@1, StopNiepelnospr=@2, DataWaznosci=@3, NrOrzeczenia=@4, KodSchorzenia=@5, CzyPsychiczne=@6, Oper=@7, DataCzas=GetDate() where NrEwid=@8 and DataPrzyznania=@9",
				((nrEwid == null) ? DBNull.Value : (object)nrEwid), System.Data.DbType.Int32, (nrEwid==null)?1:4,
				((dataPrzyznania == null) ? DBNull.Value : (object)dataPrzyznania), System.Data.DbType.DateTime, (dataPrzyznania==null)?1:4,
				((stopNiepelnospr == null) ? DBNull.Value : (object)stopNiepelnospr),System.Data.DbType.AnsiString, (stopNiepelnospr==null)?1:stopNiepelnospr.Length,
				((dataWaznosci == null) ? DBNull.Value : (object)dataWaznosci), System.Data.DbType.DateTime, (dataWaznosci==null)?1:4,
				((nrOrzeczenia == null) ? DBNull.Value : (object)nrOrzeczenia),System.Data.DbType.AnsiString, (nrOrzeczenia==null)?1:nrOrzeczenia.Length,
				((kodSchorzenia == null) ? DBNull.Value : (object)kodSchorzenia),System.Data.DbType.AnsiString, (kodSchorzenia==null)?1:kodSchorzenia.Length,
				((czyPsychiczne == null) ? DBNull.Value : (object)czyPsychiczne), System.Data.DbType.Boolean, (czyPsychiczne==null)?1:1,
				upr.Login,System.Data.DbType.AnsiString, upr.Login.Length,
				((nrEwid == null) ? DBNull.Value : (object)nrEwid), System.Data.DbType.Int32, (nrEwid==null)?1:4,
				poprzedniaDataPrzyzniania, System.Data.DbType.DateTime, 4);
			return true;
		}

		public static DataSet DajWszystkoWazneWOkresie(DateTime dataOd, DateTime dataDo, DataSet ds)
		{
			// Selects records that overlap the period. A record qualifies when it was granted on
			// or before dataDo and either has no expiry or expires on or after dataOd. For
			// example, a record granted before dataDo and expiring exactly on dataOd is included.
			string cmd = 
				@"SELECT	* 
FROM	KPKOPInwal 
WHERE	(DataWaznosci IS NULL OR DataWaznosci >= @0)
	AND DataPrzyznania <= @1";

			// Both bounds are cut to whole days and sent as Date. Unlike DajWszystko, no primary
			// key is set on the filled table.
			baza.PolDajDS_DA(cmd, "KPKOPInwal", ds,
				dataOd.Date, System.Data.DbType.Date, 4,
				dataDo.Date, System.Data.DbType.Date, 4);
			return ds;
		}

		public static DataSet DajWszystkoWazneWOkresieDlaPrac(int nrEwid, DateTime dataOd, DateTime dataDo, DataSet ds)
		{
			string cmd = 
				@"SELECT	* 
FROM	KPKOPInwal 
WHERE	(DataWaznosci IS NULL OR DataWaznosci >= @0)
	AND DataPrzyznania <= @1
    AND NrEwid = @2";

			// Here nrEwid is bound last as @2, unlike the other methods, where it is @0.
			baza.PolDajDS_DA(cmd, "KPKOPInwal", ds,
				dataOd.Date, System.Data.DbType.Date, 4, 
				dataDo.Date, System.Data.DbType.Date, 4,
                nrEwid, System.Data.DbType.Int32, 4
                );
			return ds;
		}

	}
}
