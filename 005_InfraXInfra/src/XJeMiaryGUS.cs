/*
 * Maps rows of the XJeMiaryGUS table to objects and back. Every query and write goes through the
 * static baza, and every write reads the static upr, so SetBaza and SetUprawnienia must run before
 * any other member. The static readers load the six columns into a DataSet keyed on SyJmGUS or
 * into a single object. Dopisz, Modyfikuj and Usun write the instance's fields, always stamping
 * Oper with upr.Login and DataCzas with the server's GetDate(). DataRow2XJeMiaryGUS turns a row
 * into an object for DajObiekt and SzukajPozWDTPoKolumnie.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.Formy;

namespace Infra.XInfra
{
	[InitDb]
	[InitUpr]

	public class XJeMiaryGUS: IKlasaDziedzinowa
	{		
		//początek metod domeny
		private static DostepBd baza;

		private static Uprawnienia upr;

		public static void SetBaza(DostepBd baza1)
		{
			baza = baza1;
		}

		public static void SetUprawnienia(Uprawnienia upr1)
		{
			upr = upr1;
		}

		/// <summary>
		/// A null field is written as DBNull with parameter size 1. A non-null string uses its own
		/// length, so "KG" is sent with size 2.
		/// </summary>
		public string syJmGUS = null;
		public string naJmGUS = null;
		public string status = null;
		public bool? aktywna = null;
		public string oper = null;
		public DateTime? dataCzas = null;

		public XJeMiaryGUS(string syJmGUS,string naJmGUS,string status,bool? aktywna,string oper,DateTime? dataCzas)
		{
			this.syJmGUS = syJmGUS;
			this.naJmGUS = naJmGUS;
			this.status = status;
			this.aktywna = aktywna;
			this.oper = oper;
			this.dataCzas = dataCzas;
		} 

		public XJeMiaryGUS()
		{			
		}

		public static DataSet DajWszystko(DataSet ds)
		{
			baza.PolDajDS_DA("select syJmGUS, naJmGUS, status, aktywna, oper, dataCzas from XJeMiaryGUS",
				"XJeMiaryGUS", ds);
			// DataTable column lookup ignores case, so "SyJmGUS" finds the selected syJmGUS
			// column. The key lets Rows.Find search by symbol and rejects duplicate symbols in the
			// table.
			ds.Tables["XJeMiaryGUS"].PrimaryKey = new DataColumn[] { ds.Tables["XJeMiaryGUS"].Columns["SyJmGUS"] };
			return ds;
		}

		public static XJeMiaryGUS DajObiekt(string syJmGUS)
		{
			DataTable dr = baza.PolDajDT_DA("select syJmGUS, naJmGUS, status, aktywna, oper, dataCzas from XJeMiaryGUS where SyJmGUS=@0",
				syJmGUS ?? (object)DBNull.Value, DbType.AnsiString, syJmGUS == null ? 1 : syJmGUS.Length);
			XJeMiaryGUS x = null;
			// Only the first row is used, and null is returned when nothing matches.
			if (dr.Rows.Count > 0)
				x = DataRow2XJeMiaryGUS(dr.Rows[0]);
			return x;
		}

		public static bool CzyIstnieje(string syJmGUS)
		{
			int ile = 0;
			ile = baza.PolDajInt("select count(*) from XJeMiaryGUS where SyJmGUS=@0",
				syJmGUS ?? (object)DBNull.Value, DbType.AnsiString, syJmGUS == null ? 1 : syJmGUS.Length);
			return ile > 0;
		}

		public bool Dopisz()
		{
			// The oper and dataCzas fields are not sent. Oper comes from upr.Login and DataCzas
			// from the server clock.
			baza.PolBezW("insert into XJeMiaryGUS(SyJmGUS, NaJmGUS, Status, Aktywna, Oper, " +
				"DataCzas) " +
				"values (@0, @1, @2, @3, @4, " +
				"GetDate())",
				syJmGUS ?? (object)DBNull.Value, DbType.AnsiString, syJmGUS == null ? 1 : syJmGUS.Length, naJmGUS ?? (object)DBNull.Value, DbType.AnsiString, naJmGUS == null ? 1 : naJmGUS.Length, status ?? (object)DBNull.Value, DbType.AnsiString, status == null ? 1 : status.Length, aktywna ?? (object)DBNull.Value, DbType.Boolean, aktywna == null ? 1 : 1, upr.Login, DbType.AnsiString, upr.Login.Length
				);
			return true;
		}

		public bool Modyfikuj()
		{
			// Parameter @5 repeats syJmGUS, so the row is found by the object's current symbol,
			// and the key column is rewritten with that same value.
			baza.PolBezW("update XJeMiaryGUS set " +
				"SyJmGUS=@0, NaJmGUS=@1, Status=@2, Aktywna=@3, Oper=@4, DataCzas=GetDate() " +
				"where SyJmGUS=@5",
				syJmGUS ?? (object)DBNull.Value, DbType.AnsiString, syJmGUS == null ? 1 : syJmGUS.Length, naJmGUS ?? (object)DBNull.Value, DbType.AnsiString, naJmGUS == null ? 1 : naJmGUS.Length, status ?? (object)DBNull.Value, DbType.AnsiString, status == null ? 1 : status.Length, aktywna ?? (object)DBNull.Value, DbType.Boolean, aktywna == null ? 1 : 1, upr.Login, DbType.AnsiString, upr.Login.Length, syJmGUS ?? (object)DBNull.Value, DbType.AnsiString, syJmGUS == null ? 1 : syJmGUS.Length
				);
			return true;
		}

		public bool Usun()
		{
			baza.OtworzPolaczenie();
			// OtworzTransakcje reports whether this call started the transaction. Usun commits,
			// rolls back and closes only in that case and otherwise leaves them to the outer
			// owner.
			bool czyTransakcja = baza.OtworzTransakcje();
			oper = upr.Login;
			dataCzas = DateTime.Now;
			try
			{
				// Modyfikuj runs inside the same transaction, so its stamp of upr.Login and server
				// time is rolled back together with the delete if either fails.
				Modyfikuj();
				baza.PolBezW("delete from XJeMiaryGUS " +
					"where SyJmGUS=@0 ",
					syJmGUS ?? (object)DBNull.Value, DbType.AnsiString, syJmGUS == null ? 1 : syJmGUS.Length
					);
				if (czyTransakcja)
				{
					baza.ZamknijTransakcje(true);
					baza.ZamknijPolaczenie();
				}
			}
			catch (Exception ex)
			{
				if (czyTransakcja)
				{
					baza.ZamknijTransakcje(false);
					baza.ZamknijPolaczenie();
				}
				throw ex;
			}
			return true;
		}

		public static XJeMiaryGUS DataRow2XJeMiaryGUS(DataRow dr)
		{
			try
			{
				XJeMiaryGUS x = new XJeMiaryGUS();
				// Each field is read in its own try, so a missing column or an unparsable value
				// leaves only that field null. For example, a DBNull Aktywna gives "", bool.Parse
				// throws, and aktywna stays null.
				try { x.syJmGUS = dr["SyJmGUS"].ToString(); } catch { }
				try { x.naJmGUS = dr["NaJmGUS"].ToString(); } catch { }
				try { x.status = dr["Status"].ToString(); } catch { }
				try { x.aktywna = bool.Parse(dr["Aktywna"].ToString()); } catch { }
				try { x.oper = dr["Oper"].ToString(); } catch { }
				try { x.dataCzas = DateTime.Parse(dr["DataCzas"].ToString()); } catch { }
				return x;
			}
			catch
			{
				return null;
			}
		}

		public static int SzukajPozWDT(XJeMiaryGUS x, DataTable dt)
		{
			if (x != null)
			{
				int poz = 0;
				// This is a linear scan comparing text and returns the row index or -1. x.syJmGUS
				// must not be null.
				while (poz < dt.Rows.Count && dt.Rows[poz]["SyJmGUS"].ToString() != x.syJmGUS.ToString())
				{
					poz++;
				}
				return poz == dt.Rows.Count ? -1 : poz;
			}
			else return -1;
		}

		public static XJeMiaryGUS SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
		{
			try
			{
				int poz = 0;
				while (poz < dt.Rows.Count && dt.Rows[poz][nazwaKolumny].ToString() != wartKolumny)
				{ poz++; }
				// Reaching the end means no match was found. Any exception, such as an unknown
				// column name, also gives null.
				if (poz == dt.Rows.Count) return null;
				return DataRow2XJeMiaryGUS(dt.Rows[poz]);
			}
			catch { return null; }
		}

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

		public static DataSet DajWszystkoZOpisemSort(DataSet ds)
		{
			// SyNaGUS joins the symbol and the name, so "KG" and "kilogram" give "KG - kilogram".
			// Rows are sorted by that text.
			baza.PolDajDS_DA("select syJmGUS, naJmGUS, status, aktywna, oper, dataCzas, syJmGUS + ' - ' + naJmGUS SyNaGUS"	+
				" from XJeMiaryGUS" +
				" order by SyNaGUS",
				"XJeMiaryGUS", ds);
			ds.Tables["XJeMiaryGUS"].PrimaryKey = new DataColumn[] { ds.Tables["XJeMiaryGUS"].Columns["SyJmGUS"] };
			return ds;
		}
	}
}
