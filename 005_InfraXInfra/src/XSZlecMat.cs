/*
 * Maps rows of table XSZlecMat, keyed by period, order and material symbol, to objects and back.
 * Static members read the whole table, fetch or test one key, search tables already in memory, and
 * load one period's rows joined with order and material data. Instance members insert, update and
 * delete the row named by the object's key fields. All database work goes through the static baza
 * and the login from the static upr, so SetBaza and SetUprawnienia have to be called before
 * anything else.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

// Klasa XSZlecMat jest odpowiednikiem ORM tablicy XSZlecMat
// Realizuje ona następujące warstwy
// Klasy dziedzidzinowej, w tym Admina, CRUDa
// Obsługi bezpieczeństwa
// Obsługi bazy danych
// Integracji z wzorcem metajęzyka (odrębna dll)
namespace Infra.XInfra
{
	#region Klasa XSZlecMat

	[InitDb]
	[InitUpr]
	public class XSZlecMat: IKlasaDziedzinowa
	{
		/// <summary>
		/// okresO, syZlec and syMat together form the key used by every lookup, update and delete.
		/// </summary>
		public int? okresO = null;
		public string syZlec = null;
		public string syMat = null;
		public decimal? normaIlo = null;
		public decimal? normaWar = null;
		public string opis = null;
		public string status = null;
		public bool? aktywny = null;
		public string oper = null;
		public DateTime? dataCzas = null;

		public XSZlecMat(int? okresO, string syZlec, string syMat, decimal? normaIlo, decimal? normaWar, string opis, string status, bool? aktywny, string oper, DateTime? dataCzas)
		{
			this.okresO = okresO;
			this.syZlec = syZlec;
			this.syMat = syMat;
			this.normaIlo = normaIlo;
			this.normaWar = normaWar;
			this.opis = opis;
			this.status = status;
			this.aktywny = aktywny;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		public XSZlecMat()
		{
		}

		/// <summary>
		/// Shared by all instances; null until SetBaza is called.
		/// </summary>
		private static DostepBd baza;

		public static void SetBaza(DostepBd baza1)
		{
			baza = baza1;
		}

		private static Uprawnienia upr;

		public static void SetUprawnienia(Uprawnienia upr1)
		{
			upr = upr1;
		}

		public static DataSet DajWszystko(DataSet ds)
		{
			baza.PolDajDS_DA("select okresO, syZlec, syMat, normaIlo, normaWar, opis, status, aktywny, oper, dataCzas " +
				"from XSZlecMat", "XSZlecMat", ds);

			// The primary key is set after the fill so rows can be found with Rows.Find on the
			// three key values.
			ds.Tables["XSZlecMat"].PrimaryKey = new DataColumn[] 
			{ ds.Tables["XSZlecMat"].Columns["OkresO"], ds.Tables["XSZlecMat"].Columns["SyZlec"], 
			  ds.Tables["XSZlecMat"].Columns["SyMat"]};

			return ds;

		}

		public static XSZlecMat DajObiekt(int? okresO, string syZlec, string syMat)
		{
			// Every parameter goes as a triple of value, DbType and size: a null becomes DBNull
			// with size 1, okresO is sent as Int16 of size 2, and strings take their own length.
			// Only the first returned row is converted, and no row gives null.
			DataTable tab = baza.PolDajDT_DA("select okresO, syZlec, syMat, normaIlo, normaWar, opis, status, aktywny, oper, dataCzas " +
				"from XSZlecMat where OkresO=@0 AND SyZlec=@1 AND SyMat=@2",
				okresO!=null?okresO:(object) DBNull.Value, System.Data.DbType.Int16, okresO!=null?2:1,
				syZlec!=null?syZlec:(object) DBNull.Value, System.Data.DbType.AnsiString, syZlec==null?1:syZlec.Length,
				syMat!=null?syMat:(object) DBNull.Value, System.Data.DbType.AnsiString, syMat==null?1:syMat.Length);

			XSZlecMat ent = null;

			if (tab.Rows.Count > 0)
				ent = DataRow2XSZlecMat(tab.Rows[0]);

			return ent;
		}

		public static bool CzyIstnieje(int? okresO, string syZlec, string syMat)
		{
			int i = 0;
			// True for any count above zero.
			i = baza.PolDajInt("select count(*) from XSZlecMat where OkresO=@0 AND SyZlec=@1 AND SyMat=@2", 
				okresO!=null?okresO:(object) DBNull.Value, System.Data.DbType.Int16, okresO!=null?2:1,
				syZlec!=null?syZlec:(object) DBNull.Value, System.Data.DbType.AnsiString, syZlec==null?1:syZlec.Length,
				syMat!=null?syMat:(object) DBNull.Value, System.Data.DbType.AnsiString, syMat==null?1:syMat.Length);
            return i > 0;
		}

		public bool Dopisz()
		{

			// Oper and DataCzas come from the current login and the server clock, not from the
			// object's oper and dataCzas fields; normaIlo is sent with precision 12 and scale 3,
			// normaWar with scale 2.
			baza.PolBezW("insert into XSZlecMat(OkresO, SyZlec, SyMat, NormaIlo, NormaWar, Opis, Status, Aktywny, Oper, DataCzas) " +
				"values (@0, @1, @2, @3, @4, @5, @6, @7, @8, GetDate())", 
				okresO!=null?okresO:(object) DBNull.Value, System.Data.DbType.Int16, okresO!=null?2:1,
				syZlec!=null?syZlec:(object) DBNull.Value, System.Data.DbType.AnsiString, syZlec==null?1:syZlec.Length,
				syMat!=null?syMat:(object) DBNull.Value, System.Data.DbType.AnsiString, syMat==null?1:syMat.Length,
				new DecimalParameter(normaIlo!=null?normaIlo:(object) DBNull.Value, 12, 3), System.Data.DbType.Decimal, 5,
				new DecimalParameter(normaWar!=null?normaWar:(object) DBNull.Value, 12, 2), System.Data.DbType.Decimal, 5,
				opis!=null?opis:(object) DBNull.Value, System.Data.DbType.AnsiString, opis==null?1:opis.Length,
				status!=null?status:(object) DBNull.Value, System.Data.DbType.AnsiString, status==null?1:status.Length,
				aktywny!=null?aktywny:(object) DBNull.Value, System.Data.DbType.Boolean, aktywny!=null?1:1,
				upr.Login, System.Data.DbType.AnsiString, upr.Login.Length
				);
			return true;
		}

		public bool Modyfikuj()
		{
			// The WHERE clause uses the same key fields as the SET clause, so this rewrites the
			// row the object already names and cannot move it to another key; Oper and DataCzas
			// are refreshed as on insert.
			baza.PolBezW("update XSZlecMat set OkresO=@0, SyZlec=@1, SyMat=@2, NormaIlo=@3, NormaWar=@4, Opis=@5, Status=@6, Aktywny=@7, Oper=@8, " +
				"DataCzas=GetDate() where OkresO=@9 and SyZlec=@10 and SyMat=@11",
				okresO!=null?okresO:(object) DBNull.Value, System.Data.DbType.Int16, okresO!=null?2:1,
				syZlec!=null?syZlec:(object) DBNull.Value, System.Data.DbType.AnsiString, syZlec==null?1:syZlec.Length,
				syMat!=null?syMat:(object) DBNull.Value, System.Data.DbType.AnsiString, syMat==null?1:syMat.Length,
				new DecimalParameter(normaIlo!=null?normaIlo:(object) DBNull.Value, 12, 3), System.Data.DbType.Decimal, 5,
				new DecimalParameter(normaWar!=null?normaWar:(object) DBNull.Value, 12, 2), System.Data.DbType.Decimal, 5,
				opis!=null?opis:(object) DBNull.Value, System.Data.DbType.AnsiString, opis==null?1:opis.Length,
				status!=null?status:(object) DBNull.Value, System.Data.DbType.AnsiString, status==null?1:status.Length,
				aktywny!=null?aktywny:(object) DBNull.Value, System.Data.DbType.Boolean, aktywny!=null?1:1,
				upr.Login, System.Data.DbType.AnsiString, upr.Login.Length,
				okresO!=null?okresO:(object) DBNull.Value, System.Data.DbType.Int16, okresO!=null?2:1,
				syZlec!=null?syZlec:(object) DBNull.Value, System.Data.DbType.AnsiString, syZlec==null?1:syZlec.Length,
				syMat!=null?syMat:(object) DBNull.Value, System.Data.DbType.AnsiString, syMat==null?1:syMat.Length
				);

            return true;
		}

		public bool Usun()
		{
			// Commit or rollback and closing the connection happen only when OtworzTransakcje
			// returned true.
			baza.OtworzPolaczenie();
			bool t = baza.OtworzTransakcje();
			oper = upr.Login;
			dataCzas = DateTime.Now;

			try
			{
					// The row is first updated, stamping the current login and server time, and
					// then deleted in the same transaction. Setting oper and dataCzas above
					// changes only this object, since Modyfikuj takes them from upr and GetDate.
					Modyfikuj();
				baza.PolBezW("delete from XSZlecMat where OkresO=@0 and SyZlec=@1 and SyMat=@2 ",
					okresO!=null?okresO:(object) DBNull.Value, System.Data.DbType.Int16, okresO!=null?2:1,
					syZlec!=null?syZlec:(object) DBNull.Value, System.Data.DbType.AnsiString, syZlec==null?1:syZlec.Length,
					syMat!=null?syMat:(object) DBNull.Value, System.Data.DbType.AnsiString, syMat==null?1:syMat.Length
					);

				if (t)
				{
					baza.ZamknijTransakcje(true);
					baza.ZamknijPolaczenie();
				}
			}
			catch (Exception e)
			{
				if (t)
				{
					baza.ZamknijTransakcje(false);
					baza.ZamknijPolaczenie();
				}
				throw e;
			}
			return true;
		}

		public static XSZlecMat DataRow2XSZlecMat(DataRow dr)
		{
			try
			{
				XSZlecMat ent = new XSZlecMat();
				// Each field is read in its own try, so a missing column or an unparsable value
				// leaves just that field null. DBNull prints as an empty string, which keeps
				// numeric, boolean and date fields null and makes string fields empty.
				try { ent.okresO=int.Parse(dr["OkresO"].ToString()); } catch { }
				try { ent.syZlec=dr["SyZlec"].ToString(); } catch { }
				try { ent.syMat=dr["SyMat"].ToString(); } catch { }
				try { ent.normaIlo=decimal.Parse(dr["NormaIlo"].ToString()); } catch { }
				try { ent.normaWar=decimal.Parse(dr["NormaWar"].ToString()); } catch { }
				try { ent.opis=dr["Opis"].ToString(); } catch { }
				try { ent.status=dr["Status"].ToString(); } catch { }
				try { ent.aktywny=bool.Parse(dr["Aktywny"].ToString()); } catch { }
				try { ent.oper=dr["Oper"].ToString(); } catch { }
				try { ent.dataCzas=DateTime.Parse(dr["DataCzas"].ToString()); } catch { }
				return ent;
			}
			catch
			{
				return null;
			}
		}

		public static int SzukajPozWDT(XSZlecMat x, System.Data.DataTable dt)
		{
			if (x != null)
			{
				int i = 0;
				// Compares the text of the three key columns row by row and returns the first
				// matching index, or -1; a null x also gives -1. A null okresO matches a DBNull
				// cell, since both print as an empty string.
				while (i < dt.Rows.Count && (dt.Rows[i]["OkresO"].ToString() != x.okresO.ToString()
					|| dt.Rows[i]["SyZlec"].ToString() != x.syZlec 
					|| dt.Rows[i]["SyMat"].ToString() != x.syMat))
					i++;  
				return i != dt.Rows.Count ? i : -1;
			}
			else return -1;
		}

		public static XSZlecMat SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, System.Data.DataTable dt)
		{
			try
			{
				int i = 0;
				// Linear search on one column's text; an unknown column name throws inside the try
				// and gives null, the same as no match.
				while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
					i++;
				if (i == dt.Rows.Count) return null;
				return DataRow2XSZlecMat(dt.Rows[i]);
			}
			catch { return null; }
		}

		#region Interfejs wzorca metajęzyka
		// Poniższe funkcje nie są zaimplementowane.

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

		#endregion


		public static System.Data.DataSet DajWszystkoOkresOMod(System.Data.DataSet ds, int okresO)
		{
			// CenaSr is normaWar divided by normaIlo and cast to DECIMAL(14,2), so 100.00 over 3
			// gives 33.33. NULLIF turns a zero quantity into NULL, so such rows get a NULL price
			// instead of a division error. The LEFT joins keep rows that have no matching order or
			// material record.
			baza.PolDajDS_DA(@"select ZM.okresO, ZM.syZlec, ZM.syMat, ZM.normaIlo, ZM.normaWar, ZM.opis, ZM.status, ZM.aktywny, ZM.oper, ZM.dataCzas, Z.syZak, Z.naZlec, K.naMat, K.syJeMi, CAST((ZM.normaWar / NULLIF(ZM.NormaIlo, 0)) AS DECIMAL(14,2)) AS CenaSr, Z.DzOtw, Z.DzZam, Z.DzTerminWyk 
                               from XSZlecMat ZM LEFT OUTER JOIN XSZlec Z ON ZM.okresO = Z.okresO AND ZM.syZlec = Z.syZlec
                                                 LEFT OUTER JOIN EMKAIM K ON ZM.okresO = K.okresO AND ZM.syMat = K.syMat
                               WHERE ZM.okresO = @0", "XSZlecMat", ds,
				okresO, DbType.Int16, 2);

			ds.Tables["XSZlecMat"].PrimaryKey = new DataColumn[] 
			{ ds.Tables["XSZlecMat"].Columns["OkresO"], ds.Tables["XSZlecMat"].Columns["SyZlec"], 
			  ds.Tables["XSZlecMat"].Columns["SyMat"]};

			return ds;

		}
	}
	#endregion
}
