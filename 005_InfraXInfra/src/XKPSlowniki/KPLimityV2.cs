/*
 * Maps rows of the KPLimityV2 table to objects and back, with static readers and instance methods
 * that insert, update and delete one row. Every call goes through the static baza and upr, so
 * SetBaza and SetUprawnienia must run before any query or write. A row is identified by four
 * columns: nrTablicyKP, okresLimitu, dataZmiany and lp. Rows read as DataRow are turned into
 * objects by DataRow2KPLimityV2. Writes store upr.Login in Oper and the server's GetDate() in
 * DataCzas. Usun runs Modyfikuj and then the delete inside one transaction when it opened that
 * transaction itself.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using C1.Win.C1TrueDBGrid;

using Infra;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;


namespace Infra.XInfra.XKPSlowniki
{
	[InitDb,InitUpr]
	public class KPLimityV2: Standardy.IKlasaDziedzinowa
	{
		/// <summary>
		/// Shared by all static and instance methods; it stays null until SetBaza is called, so any
		/// query before that fails on a null reference.
		/// </summary>
		static DostepBd baza;
		/// <summary>
		/// Only its Login is used here: it is written to Oper by Dopisz and Modyfikuj, so it must
		/// be set before any write.
		/// </summary>
		static Uprawnienia upr;

        static public void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        static public void SetUprawnienia(Uprawnienia upr1)
        {
            upr = upr1;
        }

		/// <summary>
		/// Together with okresLimitu, dataZmiany and lp this forms the key used in every where
		/// clause. Each key field is nullable, and a null is sent to SQL as DBNull.
		/// </summary>
		public Nullable<int> nrTablicyKP=null;
		public Nullable<char> okresLimitu=null;
		public Nullable<DateTime> dataZmiany=null;
		public Nullable<int> lp=null;
		public Nullable<bool> czyPrzedzial=null;
		public string kateg=null;
		public Nullable<decimal> stopa=null;
		public Nullable<decimal> limitOd=null;
		public Nullable<decimal> limitDo=null;
		public Nullable<decimal> wynikLimitOd=null;
		public Nullable<decimal> wynikLimitDo=null;
		public Nullable<decimal> ulgaLimitOd=null;
		public Nullable<decimal> ulgaLimitDo=null;
		/// <summary>
		/// oper and dataCzas are filled when a row is read. On a write the stored values come from
		/// upr.Login and GetDate(), not from these fields.
		/// </summary>
		public string oper=null;
		public Nullable<DateTime> dataCzas=null;
		public KPLimityV2(Nullable<int> nrTablicyKP, Nullable<char> okresLimitu, Nullable<DateTime> dataZmiany, Nullable<int> lp, Nullable<bool> czyPrzedzial, string kateg, Nullable<decimal> stopa, Nullable<decimal> limitOd, Nullable<decimal> limitDo, Nullable<decimal> wynikLimitOd, Nullable<decimal> wynikLimitDo, Nullable<decimal> ulgaLimitOd, Nullable<decimal> ulgaLimitDo, string oper, Nullable<DateTime> dataCzas)
		{
			this.nrTablicyKP=nrTablicyKP;
			this.okresLimitu=okresLimitu;
			this.dataZmiany=dataZmiany;
			this.lp=lp;
			this.czyPrzedzial=czyPrzedzial;
			this.kateg=kateg;
			this.stopa=stopa;
			this.limitOd=limitOd;
			this.limitDo=limitDo;
			this.wynikLimitOd=wynikLimitOd;
			this.wynikLimitDo=wynikLimitDo;
			this.ulgaLimitOd=ulgaLimitOd;
			this.ulgaLimitDo=ulgaLimitDo;
			this.oper=oper;
			this.dataCzas=dataCzas;
		}
		public KPLimityV2()
		{
		}
		/// <summary>
		/// Loads the whole table into ds under the name KPLimityV2 and sets the four key columns as
		/// its primary key, so Rows.Find can locate a row by key. The column names differ in case
		/// from the select list; the DataColumnCollection indexer falls back to a case-insensitive
		/// match.
		/// </summary>
		public static DataSet DajWszystko(DataSet ds)
		{
			baza.PolDajDS_DA("select nrTablicyKP, okresLimitu, dataZmiany, lp, czyPrzedzial, kateg, stopa, limitOd, limitDo, wynikLimitOd, wynikLimitDo, ulgaLimitOd, ulgaLimitDo, oper, dataCzas from KPLimityV2","KPLimityV2",ds);
			ds.Tables["KPLimityV2"].PrimaryKey = new DataColumn[]{ds.Tables["KPLimityV2"].Columns["NrTablicyKP"],ds.Tables["KPLimityV2"].Columns["OkresLimitu"],ds.Tables["KPLimityV2"].Columns["DataZmiany"],ds.Tables["KPLimityV2"].Columns["Lp"]};
			return ds;
		}
		public static KPLimityV2 DajObiekt(Nullable<int> nrTablicyKP, Nullable<char> okresLimitu, Nullable<DateTime> dataZmiany, Nullable<int> lp)
		{
			// Every parameter is passed as a triple of value, DbType and size; a null value goes
			// as DBNull with size 1.
			DataTable dt = baza.PolDajDT_DA("select nrTablicyKP, okresLimitu, dataZmiany, lp, czyPrzedzial, kateg, stopa, limitOd, limitDo, wynikLimitOd, wynikLimitDo, ulgaLimitOd, ulgaLimitDo, oper, dataCzas from KPLimityV2 where NrTablicyKP=@0 AND OkresLimitu=@1 AND DataZmiany=@2 AND Lp=@3", 
				nrTablicyKP==null?DBNull.Value:(object)nrTablicyKP, DbType.Int16, nrTablicyKP==null?1:2,
				okresLimitu==null?DBNull.Value:(object)okresLimitu, DbType.StringFixedLength, okresLimitu==null?1:1,
				dataZmiany==null?DBNull.Value:(object)dataZmiany, DbType.DateTime, dataZmiany==null?1:4,
				lp==null?DBNull.Value:(object)lp, DbType.Int16, lp==null?1:2);
			KPLimityV2 k=null;
			// When no row matches, the result is null, so callers must check for it.
			if (dt.Rows.Count>0)
				k=DataRow2KPLimityV2(dt.Rows[0]);
			return k;
		}
		public static bool CzyIstnieje(Nullable<int> nrTablicyKP, Nullable<char> okresLimitu, Nullable<DateTime> dataZmiany, Nullable<int> lp)
		{
			int ile=0;
			// A key part sent as DBNull never satisfies "=" under SQL Server's default ANSI_NULLS
			// setting, so any null key part gives a count of 0 and false.
			ile=baza.PolDajInt("select count(*) from KPLimityV2 where NrTablicyKP=@0 AND OkresLimitu=@1 AND DataZmiany=@2 AND Lp=@3", 
				nrTablicyKP==null?DBNull.Value:(object)nrTablicyKP, DbType.Int16, nrTablicyKP==null?1:2,
				okresLimitu==null?DBNull.Value:(object)okresLimitu, DbType.StringFixedLength, okresLimitu==null?1:1,
				dataZmiany==null?DBNull.Value:(object)dataZmiany, DbType.DateTime, dataZmiany==null?1:4,
				lp==null?DBNull.Value:(object)lp, DbType.Int16, lp==null?1:2);
			return (ile>0);
		}
		public bool Dopisz()
		{
			// Parameters @0 to @13 follow the column list in order. @13 is upr.Login, and DataCzas
			// is set by the server. The decimal parameters carry precision and scale: 15,4 for
			// stopa and 10,4 for the six limit columns.
			baza.PolBezW("insert into KPLimityV2(NrTablicyKP, OkresLimitu, DataZmiany, Lp, CzyPrzedzial, Kateg, Stopa, LimitOd, LimitDo, WynikLimitOd, WynikLimitDo, UlgaLimitOd, UlgaLimitDo, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, GetDate())",
				nrTablicyKP==null?DBNull.Value:(object)nrTablicyKP, DbType.Int16, nrTablicyKP==null?1:2,
                okresLimitu == null ? DBNull.Value : (object)okresLimitu, DbType.StringFixedLength, okresLimitu == null ? 1 : 1, 
				dataZmiany==null?DBNull.Value:(object)dataZmiany, DbType.DateTime, dataZmiany==null?1:4,
				lp==null?DBNull.Value:(object)lp, DbType.Int16, lp==null?1:2,
				czyPrzedzial==null?DBNull.Value:(object)czyPrzedzial, DbType.Boolean, czyPrzedzial==null?1:1,
				kateg==null?DBNull.Value:(object)kateg, DbType.AnsiString, kateg==null?1:kateg.Length, 
				new DecimalParameter(stopa==null?DBNull.Value:(object)stopa,15,4), DbType.Decimal, 5,
				new DecimalParameter(limitOd==null?DBNull.Value:(object)limitOd,10,4), DbType.Decimal, 5,
				new DecimalParameter(limitDo==null?DBNull.Value:(object)limitDo,10,4), DbType.Decimal, 5,
				new DecimalParameter(wynikLimitOd==null?DBNull.Value:(object)wynikLimitOd,10,4), DbType.Decimal, 5,
				new DecimalParameter(wynikLimitDo==null?DBNull.Value:(object)wynikLimitDo,10,4), DbType.Decimal, 5,
				new DecimalParameter(ulgaLimitOd==null?DBNull.Value:(object)ulgaLimitOd,10,4), DbType.Decimal, 5,
				new DecimalParameter(ulgaLimitDo==null?DBNull.Value:(object)ulgaLimitDo,10,4), DbType.Decimal, 5,
				upr.Login, DbType.AnsiString, upr.Login.Length);
			// Returns true unconditionally; the result never reports a failure.
			return true;
		}  
		public bool Modyfikuj()
		{
			// The key columns are set from the same fields that are matched in @14 to @17, so the
			// key is rewritten with its own values. If the key fields were changed on the object,
			// the where clause matches the new key and not the row that was loaded.
			baza.PolBezW("update KPLimityV2 set NrTablicyKP=@0, OkresLimitu=@1, DataZmiany=@2, Lp=@3, CzyPrzedzial=@4, Kateg=@5, Stopa=@6, LimitOd=@7, LimitDo=@8, WynikLimitOd=@9, WynikLimitDo=@10, UlgaLimitOd=@11, UlgaLimitDo=@12, Oper=@13, DataCzas=GetDate() where NrTablicyKP=@14 and OkresLimitu=@15 and DataZmiany=@16 and Lp=@17",
				nrTablicyKP==null?DBNull.Value:(object)nrTablicyKP, DbType.Int16, nrTablicyKP==null?1:2,
                okresLimitu == null ? DBNull.Value : (object)okresLimitu, DbType.StringFixedLength, okresLimitu == null ? 1 : 1,
				dataZmiany==null?DBNull.Value:(object)dataZmiany, DbType.DateTime, dataZmiany==null?1:4,
				lp==null?DBNull.Value:(object)lp, DbType.Int16, lp==null?1:2,
				czyPrzedzial==null?DBNull.Value:(object)czyPrzedzial, DbType.Boolean, czyPrzedzial==null?1:1,
				kateg==null?DBNull.Value:(object)kateg, DbType.AnsiString, kateg==null?1:kateg.Length,
				new DecimalParameter(stopa==null?DBNull.Value:(object)stopa,15,4), DbType.Decimal, 5,
				new DecimalParameter(limitOd==null?DBNull.Value:(object)limitOd,10,4), DbType.Decimal, 5,
				new DecimalParameter(limitDo==null?DBNull.Value:(object)limitDo,10,4), DbType.Decimal, 5,
				new DecimalParameter(wynikLimitOd==null?DBNull.Value:(object)wynikLimitOd,10,4), DbType.Decimal, 5,
				new DecimalParameter(wynikLimitDo==null?DBNull.Value:(object)wynikLimitDo,10,4), DbType.Decimal, 5,
				new DecimalParameter(ulgaLimitOd==null?DBNull.Value:(object)ulgaLimitOd,10,4), DbType.Decimal, 5,
				new DecimalParameter(ulgaLimitDo==null?DBNull.Value:(object)ulgaLimitDo,10,4), DbType.Decimal, 5,
				upr.Login, DbType.AnsiString, upr.Login.Length,
				nrTablicyKP==null?DBNull.Value:(object)nrTablicyKP, DbType.Int16, nrTablicyKP==null?1:2,
                okresLimitu == null ? DBNull.Value : (object)okresLimitu, DbType.StringFixedLength, okresLimitu == null ? 1 : 1,
				dataZmiany==null?DBNull.Value:(object)dataZmiany, DbType.DateTime, dataZmiany==null?1:4,
				lp==null?DBNull.Value:(object)lp, DbType.Int16, lp==null?1:2);
			return true;
		} 
		public bool Usun()
		{
			baza.OtworzPolaczenie();
			// wlasnaTransakcja is true only when this call opened the transaction. Only then does
			// the method commit or roll back; inside a caller's transaction the outcome is left to
			// the caller.
			bool wlasnaTransakcja=baza.OtworzTransakcje();
			oper = upr.Login;
			dataCzas = DateTime.Now; 
			try
			{
				// Updating first rewrites Oper with the current login and DataCzas with the server
				// time before the row is deleted, inside the same transaction as the delete.
				Modyfikuj();
				baza.PolBezW("delete from KPLimityV2 where NrTablicyKP=@0 and OkresLimitu=@1 and DataZmiany=@2 and Lp=@3 ", 
					nrTablicyKP==null?DBNull.Value:(object)nrTablicyKP, DbType.Int16, nrTablicyKP==null?1:2,
                    okresLimitu == null ? DBNull.Value : (object)okresLimitu, DbType.StringFixedLength, okresLimitu == null ? 1 : 1,
					dataZmiany==null?DBNull.Value:(object)dataZmiany, DbType.DateTime, dataZmiany==null?1:4,
					lp==null?DBNull.Value:(object)lp, DbType.Int16, lp==null?1:2);
				if (wlasnaTransakcja)
				{
					baza.ZamknijTransakcje(true);
					baza.ZamknijPolaczenie();
				}
			}
			catch(Exception e)
			{
				if (wlasnaTransakcja)
				{
					baza.ZamknijTransakcje(false);
					baza.ZamknijPolaczenie();
				}
				// After its own transaction is rolled back, the exception is passed on, so a
				// failed delete never returns true.
				throw e;
			}
			return true; 
		}
		/// <summary>
		/// Each column is converted from its ToString text in its own try. A failed parse leaves
		/// only that field null while the others are still filled; the outer catch returns null.
		/// </summary>
		public static KPLimityV2 DataRow2KPLimityV2(DataRow dr)
		{
			try
			{
				KPLimityV2 x=new KPLimityV2();
				try { x.nrTablicyKP = dr.IsNull("NrTablicyKP") ? null : (Nullable<Int32>)int.Parse(dr["NrTablicyKP"].ToString()); } catch {}
				// Takes the first character of the text. An empty string throws
				// IndexOutOfRangeException, which is caught, and the field stays null.
				try { x.okresLimitu = dr.IsNull("OkresLimitu") ? null : (Nullable<char>)dr["OkresLimitu"].ToString()[0]; } catch { }
				try { x.dataZmiany = dr.IsNull("DataZmiany") ? null : (Nullable<DateTime>)DateTime.Parse(dr["DataZmiany"].ToString()); } catch {}
				try { x.lp = dr.IsNull("Lp") ? null : (Nullable<Int32>)int.Parse(dr["Lp"].ToString()); } catch {}
				 // bool.Parse accepts the "True"/"False" text that a Boolean column produces
				 // through ToString.
				 try { x.czyPrzedzial = dr.IsNull("CzyPrzedzial") ? null : (Nullable<Boolean>)bool.Parse(dr["CzyPrzedzial"].ToString()); } catch {}
				try { x.kateg = dr.IsNull("Kateg") ? null : dr["Kateg"].ToString(); } catch {}
				try { x.stopa = dr.IsNull("Stopa") ? null : (Nullable<Decimal>)decimal.Parse(dr["Stopa"].ToString()); } catch {}
				try { x.limitOd = dr.IsNull("LimitOd") ? null : (Nullable<Decimal>)decimal.Parse(dr["LimitOd"].ToString()); } catch {}
				try { x.limitDo = dr.IsNull("LimitDo") ? null : (Nullable<Decimal>)decimal.Parse(dr["LimitDo"].ToString()); } catch {}
				try { x.wynikLimitOd = dr.IsNull("WynikLimitOd") ? null : (Nullable<Decimal>)decimal.Parse(dr["WynikLimitOd"].ToString()); } catch {}
				try { x.wynikLimitDo = dr.IsNull("WynikLimitDo") ? null : (Nullable<Decimal>)decimal.Parse(dr["WynikLimitDo"].ToString()); } catch {}
				try { x.ulgaLimitOd = dr.IsNull("UlgaLimitOd") ? null : (Nullable<Decimal>)decimal.Parse(dr["UlgaLimitOd"].ToString()); } catch {}
				try { x.ulgaLimitDo = dr.IsNull("UlgaLimitDo") ? null : (Nullable<Decimal>)decimal.Parse(dr["UlgaLimitDo"].ToString()); } catch {}
				try { x.oper = dr.IsNull("Oper") ? null : dr["Oper"].ToString(); } catch {}
				try { x.dataCzas = dr.IsNull("DataCzas") ? null : (Nullable<DateTime>)DateTime.Parse(dr["DataCzas"].ToString()); } catch {}
				return x;
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// Linear scan that compares the four key columns as text. It returns the first matching
		/// index, or -1 when x is null or nothing matches. A null key field gives "" and so does a
		/// DBNull cell, so null parts match empty cells.
		/// </summary>
		public static int SzukajPozWDT(KPLimityV2 x, DataTable dt)
		{
			if (x!=null)
			{
				int pos = 0;
                while(pos < dt.Rows.Count && !(dt.Rows[pos]["NrTablicyKP"].ToString() == x.nrTablicyKP.ToString() && dt.Rows[pos]["OkresLimitu"].ToString() == x.okresLimitu.ToString() && dt.Rows[pos]["DataZmiany"].ToString() == x.dataZmiany.ToString() && dt.Rows[pos]["Lp"].ToString() == x.lp.ToString()))
				{ pos++; }				
				return (pos==dt.Rows.Count?-1:pos);
			}
			else return -1;
		}
		/// <summary>
		/// Returns the first row whose column text equals wartKolumny, converted to an object. An
		/// unknown column name throws inside the try and yields null, the same result as no match.
		/// </summary>
		public static KPLimityV2 SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
		{
			try
			{
				int pos = 0;
				while(pos < dt.Rows.Count && dt.Rows[pos][nazwaKolumny].ToString()!=wartKolumny)
				{ pos++; }				
				return (pos==dt.Rows.Count?null:DataRow2KPLimityV2(dt.Rows[pos]));
			}
			catch
			 {return null;}
		}
		#region Obsługa Interfejsu IKlasaDziedzinowa
		/// <summary>
		/// These interface members return fixed values: null, false and empty strings, whatever key
		/// is given.
		/// </summary>
		public Standardy.IKlasaDziedzinowa I_PobierzObiekt(string klucz)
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
		#endregion
        /// <summary>
        /// Lists the distinct change dates for one table and period, newest first, into the DataSet
        /// table named by tabela.
        /// </summary>
        public static DataSet DajDatyZmiany(int nrTablicy, char okresLimitu, string tabela, DataSet ds)
        {
            return baza.PolDajDS_DA("SELECT DISTINCT(DataZmiany) DataZmiany FROM KPLimityV2 " +
                       "WHERE NrTablicyKP=@0 " +
                       "AND OkresLimitu=@1 " +
                       "ORDER BY DataZmiany DESC",
                           tabela, ds,
                           nrTablicy, DbType.Int32, 4,
                           okresLimitu, DbType.String, 1);
        }
        /// <summary>
        /// Accepts only letters, digits, underscore, dot, comma and space, because orderBy is
        /// concatenated into the SQL text. For example, "lp desc, kateg" passes, while "lp--" fails
        /// on '-'. A null value returns false.
        /// </summary>
        private static bool CzyPoprawneSortowanie(string orderBy)
        {
            if (orderBy == null) return false;
            foreach (char ch in orderBy)
            {
                if (!char.IsLetterOrDigit(ch) && ch != '_' && ch != '.' && ch != ',' && ch != ' ')
                    return false;
            }
            return true;
        }
        /// <summary>
        /// The correlated subquery picks, for the table and period, the latest DataZmiany strictly
        /// before maxDataZmiany, and all rows with that date are returned. With change dates
        /// D1&lt;D2&lt;D3 and maxDataZmiany equal to D3, the rows of D2 come back. An empty or
        /// rejected orderBy falls back to ordering by lp. Unlike the parameterless overload, no
        /// primary key is set.
        /// </summary>
        public static DataSet DajWszystko(int nrTablicy, char okresLimitu, DateTime maxDataZmiany, DataSet ds, string orderBy = "")
        {
            baza.PolDajDS_DA("select l1.nrTablicyKP, l1.okresLimitu, l1.dataZmiany, l1.lp, l1.czyPrzedzial, l1.kateg, l1.stopa, l1.limitOd, l1.limitDo, l1.wynikLimitOd, l1.wynikLimitDo, l1.ulgaLimitOd, l1.ulgaLimitDo, l1.oper, l1.dataCzas " +
            "from KPLimityV2 l1 " +
            "where " +
            "l1.DataZmiany = (select MAX(l2.DataZmiany) From KPLimityV2 l2 where l1.NrTablicyKP = l2.NrTablicyKP AND l1.OkresLimitu = l2.OkresLimitu AND l2.DataZmiany < @0) " +
            "AND l1.NrTablicyKP=@1 AND l1.OkresLimitu=@2 " + (orderBy == "" || !CzyPoprawneSortowanie(orderBy) ? "order by lp" : "order by " + orderBy),
				"KPLimityV2", ds,
                maxDataZmiany, DbType.DateTime, 4,
                nrTablicy, DbType.Int32, 4,
                okresLimitu, DbType.String, 1);
            return ds;
        }

        public static int DajNastLP(int nrTablicy, char okresLimitu, DateTime dataZmiany)
        {
            try
            {
                // Gives max(lp)+1 for the given date. For example, existing lp values 1, 2 and 5
                // give 6.
                return (baza.PolDajInt("select max(lp) from KPLimityV2 where DataZmiany = @0 AND NrTablicyKP=@1 AND OkresLimitu=@2", dataZmiany, DbType.DateTime, 4, nrTablicy, DbType.Int32, 4, okresLimitu, DbType.String, 1) + 1);
            }
            catch
            {
                // Any exception from the query, whatever its cause, yields 1, the first number for
                // a new date.
                return 1;
            }
        }
    }
}
