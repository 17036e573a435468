/*
 * Maps rows of the XTabKursowBanki table to objects and back, through a static DostepBd set by
 * SetBaza and a static Uprawnienia set by SetUprawnienia, and both must be set before any database
 * method runs. Readers fill a caller's DataSet or a DataTable, give the table a two-column key on
 * OkresO and TKursuBank, and turn rows into objects with DataRow2XTabKursowBanki. Dopisz,
 * Modyfikuj and Usun write the object's public fields back, stamping the login from upr and the
 * server's GetDate(). Most readers in the special-methods region and DajWszystkoRodzTab filter by
 * CntrlXOkresy.okresFirmy.okresO, so that period must be set too.
 */
using System;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.Formy;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	[InitDb]
	[InitUpr]
	public class XTabKursowBanki : IKlasaDziedzinowa
	{
		/// <summary>
		/// Shared by every instance and static method; stays null until SetBaza is called, so calls
		/// made before that fail.
		/// </summary>
		static DostepBd baza;
		/// <summary>
		/// Supplies Login for the audit columns written by Dopisz and Modyfikuj; stays null until
		/// SetUprawnienia is called.
		/// </summary>
		static Uprawnienia upr;

		public static void SetBaza(DostepBd baza1) {baza = baza1;}
		public static void SetUprawnienia(Uprawnienia upr1) {upr = upr1;}

		/// <summary>
		/// Nullable fields map one-to-one onto table columns, and a null is sent to the database as
		/// DBNull; okresO and tKursuBank form the key used in every where clause.
		/// </summary>
		public int? okresO = null;
		public string tKursuBank = null;
		public char? rodzTab = null;
		public string kodDostepu = null;
		public string bankNazwa = null;
		public DateTime? dataCzasTran = null;
		public string operTran = null;
		public char? statusTran = null;
		public string http = null;
		public string operZaloz = null;
		public DateTime? dataCzasZaloz = null;
		public string oper = null;
		public DateTime? dataCzas = null;
	
		public XTabKursowBanki(
			int? okresO,
			string tKursuBank,
			char? rodzTab,
			string kodDostepu,
			string bankNazwa,
			DateTime? dataCzasTran,
			string operTran,
			char? statusTran,
			string http,
			string operZaloz,
			DateTime? dataCzasZaloz,
			string oper,
			DateTime? dataCzas
		)
		{
			this.okresO = okresO;
			this.tKursuBank = tKursuBank;
			this.rodzTab = rodzTab;
			this.kodDostepu = kodDostepu;
			this.bankNazwa = bankNazwa;
			this.dataCzasTran = dataCzasTran;
			this.operTran = operTran;
			this.statusTran = statusTran;
			this.http = http;
			this.operZaloz = operZaloz;
			this.dataCzasZaloz = dataCzasZaloz;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		/// <summary>
		/// Used by DataRow2XTabKursowBanki, which then fills the fields one at a time.
		/// </summary>
		public XTabKursowBanki(){}

		// Zwraca wszystkie rekordy w klasie odzwierciedlającej tabelę XTabKursowBanki
		public static DataSet DajWszystko(DataSet ds)
		{
			baza.PolDajDS_DA(@"select okresO, tKursuBank, rodzTab, kodDostepu, bankNazwa, dataCzasTran, operTran, statusTran, http, operZaloz, dataCzasZaloz, oper, dataCzas from XTabKursowBanki", "XTabKursowBanki", ds);
			// The column lookups use "OkresO" while the select returns "okresO", which works
			// because DataColumnCollection falls back to a case-insensitive match; the key lets
			// callers use Rows.Find with (okresO, tKursuBank).
			ds.Tables["XTabKursowBanki"].PrimaryKey = new DataColumn[2] { ds.Tables["XTabKursowBanki"].Columns["OkresO"], ds.Tables["XTabKursowBanki"].Columns["TKursuBank"] };
			return ds;
		}
		
		public static XTabKursowBanki DajObiekt(int? okresO, string tKursuBank)
		{
			// Parameters go as value, DbType, size triplets: okresO as Int16 of size 2, tKursuBank
			// as AnsiString sized to its length, and a null value becomes DBNull with size 1.
			DataTable dt = baza.PolDajDT_DA(@"select okresO, tKursuBank, rodzTab, kodDostepu, bankNazwa, dataCzasTran, operTran, statusTran, http, operZaloz, dataCzasZaloz, oper, dataCzas from XTabKursowBanki where OkresO=@0 AND TKursuBank=@1",
				okresO==null?(object)DBNull.Value:okresO,DbType.Int16,okresO==null?1:2,(object)tKursuBank??DBNull.Value,DbType.AnsiString,tKursuBank==null?1:tKursuBank.Length);
			XTabKursowBanki xTabKursowBanki = null;
			// Only the first row is used; when nothing matches the result is null.
			if(dt.Rows.Count>0)xTabKursowBanki = DataRow2XTabKursowBanki(dt.Rows[0]);
			return xTabKursowBanki;
		}

		public static bool CzyIstnieje(int? okresO, string tKursuBank)
		{
			int result=0;
			// Uses the same key binding as DajObiekt but only counts rows, so no object is built.
			result = baza.PolDajInt(@"select count(*) from XTabKursowBanki where OkresO=@0 AND TKursuBank=@1",
				okresO==null?(object)DBNull.Value:okresO,DbType.Int16,okresO==null?1:2,(object)tKursuBank??DBNull.Value,DbType.AnsiString,tKursuBank==null?1:tKursuBank.Length);
			return result>0;		
		}
				
		//Dopisuje rekord w tabeli XTabKursowBanki
		public bool Dopisz()
		{
			// The value @9 and the value @10 are both upr.Login, and both date columns take
			// GetDate(), so the object's own operZaloz, dataCzasZaloz, oper and dataCzas are not
			// sent; rodzTab and statusTran go as one-character StringFixedLength and dataCzasTran
			// with size 4.
			baza.PolBezW(
			@"insert into XTabKursowBanki(OkresO, TKursuBank, RodzTab, KodDostepu, BankNazwa, DataCzasTran, OperTran, StatusTran, Http, OperZaloz, DataCzasZaloz, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, GetDate(), @10, GetDate())",
				okresO==null?(object)DBNull.Value:okresO,DbType.Int16,okresO==null?1:2,(object)tKursuBank??DBNull.Value,DbType.AnsiString,tKursuBank==null?1:tKursuBank.Length,rodzTab==null?(object)DBNull.Value:rodzTab,DbType.StringFixedLength,rodzTab==null?1:1,(object)kodDostepu??DBNull.Value,DbType.AnsiString,kodDostepu==null?1:kodDostepu.Length,(object)bankNazwa??DBNull.Value,DbType.AnsiString,bankNazwa==null?1:bankNazwa.Length,dataCzasTran==null?(object)DBNull.Value:dataCzasTran,DbType.DateTime,dataCzasTran==null?1:4,(object)operTran??DBNull.Value,DbType.AnsiString,operTran==null?1:operTran.Length,statusTran==null?(object)DBNull.Value:statusTran,DbType.StringFixedLength,statusTran==null?1:1,(object)http??DBNull.Value,DbType.AnsiString,http==null?1:http.Length,upr.Login,DbType.AnsiString,upr.Login.Length,upr.Login,DbType.AnsiString,upr.Login.Length);
			// The returned value does not depend on what PolBezW did.
			return true;
		}
		
		//Modyfikuje rekord w tabeli XTabKursowBanki
		public bool Modyfikuj()
		{
			// The key columns are set from and matched on the same current fields (@0 with @12, @1
			// with @13), so this cannot move a row to a new key; Oper always gets upr.Login and
			// DataCzas the server time, while OperZaloz and DataCzasZaloz are written from the
			// fields.
			baza.PolBezW(
			@"update XTabKursowBanki set OkresO=@0, TKursuBank=@1, RodzTab=@2, KodDostepu=@3, BankNazwa=@4, DataCzasTran=@5, OperTran=@6, StatusTran=@7, Http=@8, OperZaloz=@9, DataCzasZaloz=@10, Oper=@11, DataCzas=GetDate() where OkresO=@12 and TKursuBank=@13",
				okresO==null?(object)DBNull.Value:okresO,DbType.Int16,okresO==null?1:2,(object)tKursuBank??DBNull.Value,DbType.AnsiString,tKursuBank==null?1:tKursuBank.Length,rodzTab==null?(object)DBNull.Value:rodzTab,DbType.StringFixedLength,rodzTab==null?1:1,(object)kodDostepu??DBNull.Value,DbType.AnsiString,kodDostepu==null?1:kodDostepu.Length,(object)bankNazwa??DBNull.Value,DbType.AnsiString,bankNazwa==null?1:bankNazwa.Length,dataCzasTran==null?(object)DBNull.Value:dataCzasTran,DbType.DateTime,dataCzasTran==null?1:4,(object)operTran??DBNull.Value,DbType.AnsiString,operTran==null?1:operTran.Length,statusTran==null?(object)DBNull.Value:statusTran,DbType.StringFixedLength,statusTran==null?1:1,(object)http??DBNull.Value,DbType.AnsiString,http==null?1:http.Length,(object)operZaloz??DBNull.Value,DbType.AnsiString,operZaloz==null?1:operZaloz.Length,dataCzasZaloz==null?(object)DBNull.Value:dataCzasZaloz,DbType.DateTime,dataCzasZaloz==null?1:4,upr.Login,DbType.AnsiString,upr.Login.Length,okresO==null?(object)DBNull.Value:okresO,DbType.Int16,okresO==null?1:2,(object)tKursuBank??DBNull.Value,DbType.AnsiString,tKursuBank==null?1:tKursuBank.Length);
			return true;
		}
		
		//Usuwa rekord w tabeli XTabKursowBanki
		public bool Usun()
		{
			baza.OtworzPolaczenie();
			// Commit or rollback and closing happen here only when OtworzTransakcje returned true;
			// otherwise that is left to whoever holds the open transaction.
			bool czyPoczatekTr = baza.OtworzTransakcje();
			// These stamps change only the object in memory; the update that follows writes
			// upr.Login and GetDate() into Oper and DataCzas itself, inside the same transaction
			// as the delete.
			oper = upr.Login;
			dataCzas = DateTime.Now;

			try
			{
				// The row is updated first so its last audit values are written just before it is
				// removed.
				Modyfikuj();
				baza.PolBezW(
				@"delete from XTabKursowBanki where OkresO=@0 and TKursuBank=@1 ",
					okresO==null?(object)DBNull.Value:okresO,DbType.Int16,okresO==null?1:2,(object)tKursuBank??DBNull.Value,DbType.AnsiString,tKursuBank==null?1:tKursuBank.Length);

				//Przywraca status połączenia
				if (czyPoczatekTr)
				{
					// Commits the update and the delete together.
					baza.ZamknijTransakcje(true );
					baza.ZamknijPolaczenie();
				}
			}
			catch (Exception e)
			{
				//Przywraca status połączenia
				if (czyPoczatekTr)
				{
					// Rolls back both statements before the exception is passed up.
					baza.ZamknijTransakcje(false);
					baza.ZamknijPolaczenie();
				}
				//Rzuca wyjątek wyższego poziomu
				throw e;
			}
			// Reached only when neither statement threw.
			return true;
		}

		//Z przekazanego wiersza tabeli DataRow zwraca obiekt klasy XTabKursowBanki
		public static XTabKursowBanki DataRow2XTabKursowBanki(DataRow dr)
		{
			// Each field has its own try, so a column that is missing, DBNull or unparsable leaves
			// just that field null; DBNull.ToString() gives "", so string fields become "" rather
			// than null.
			try
			{
				XTabKursowBanki xTabKursowBanki= new XTabKursowBanki();
				try
				{
					// Example: a DBNull OkresO gives int.Parse(""), which throws, and okresO stays
					// null.
					xTabKursowBanki.okresO=int.Parse(dr["OkresO"].ToString());
				}
				catch { }
				try
				{
					xTabKursowBanki.tKursuBank = dr["TKursuBank"].ToString();
				}
				catch { }
				try
				{
					// Only the first character is kept; an empty value throws on [0] and leaves
					// rodzTab null.
					xTabKursowBanki.rodzTab = dr["RodzTab"].ToString()[0];
				}
				catch { }
				try
				{
					xTabKursowBanki.kodDostepu = dr["KodDostepu"].ToString();
				}
				catch { }
				try
				{
					xTabKursowBanki.bankNazwa = dr["BankNazwa"].ToString();
				}
				catch { }
				try
				{
					// The date round-trips through text in the current culture, so its value
					// depends on ToString and Parse agreeing.
					xTabKursowBanki.dataCzasTran = DateTime.Parse(dr["DataCzasTran"].ToString());
				}
				catch { }
				try
				{
					xTabKursowBanki.operTran = dr["OperTran"].ToString();
				}
				catch { }
				try
				{
					xTabKursowBanki.statusTran = dr["StatusTran"].ToString()[0];
				}
				catch { }
				try
				{
					xTabKursowBanki.http = dr["Http"].ToString();
				}
				catch { }
				try
				{
					xTabKursowBanki.operZaloz = dr["OperZaloz"].ToString();
				}
				catch { }
				try
				{
					xTabKursowBanki.dataCzasZaloz = DateTime.Parse(dr["DataCzasZaloz"].ToString());
				}
				catch { }
				try
				{
					xTabKursowBanki.oper = dr["Oper"].ToString();
				}
				catch { }
				try
				{
					xTabKursowBanki.dataCzas = DateTime.Parse(dr["DataCzas"].ToString());
				}
				catch { }
				return xTabKursowBanki;
			}
			catch
			{
				// Reached only if something outside the per-field tries throws.
				return null;
			}
		}
		/// <summary>
		/// Szuka w tabeli dt pozycji odpowiadającej podanemu obiektowi x
		/// </summary>
		/// <param name="x"></param>
		/// <param name="dt"></param>
		/// <returns> Pozycja rekordu w tabeli, -1 gdy brak</returns>
		public static int SzukajPozWDT(XTabKursowBanki x, DataTable dt)
		{
			if (x != null)
			{
				int i = 0;
				// Compares text forms, e.g. okresO 5 against "5"; the scan stops at the first row
				// whose OkresO and TKursuBank both match.
				while(i<dt.Rows.Count && (dt.Rows[i]["OkresO"].ToString() != x.okresO.ToString()
				|| dt.Rows[i]["TKursuBank"].ToString() != x.tKursuBank.ToString())){i++;}
				// i equals Rows.Count only when the loop ran past the last row with no match.
				return (i==dt.Rows.Count)?-1:i;
			}
			else
				return -1;
		}
		/// <summary>
		/// Szuka w tabeli dt obiektu, który w danej kolumnie ma daną wartość
		/// </summary>
		/// <param name="nazwaKolumny"></param>
		/// <param name="wartKolumny"></param>
		/// <param name="dt"></param>
		/// <returns></returns>
		public static XTabKursowBanki SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
		{
			try
			{
				int i = 0;
				// Returns the first row whose column text equals wartKolumny exactly.
				while(i<dt.Rows.Count&&dt.Rows[i][nazwaKolumny].ToString() != wartKolumny){i++;}
				return (i==dt.Rows.Count)?null:DataRow2XTabKursowBanki(dt.Rows[i]);
			}
			catch
			{
				// Any exception, such as an unknown column name, yields null, the same as no
				// match.
				return null;
			}
		}
		#region Interface IKlasaDziedzinowa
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
		#region Metody specialne
		// Zwraca wszystkie rekordy w klasie odzwierciedlającej tabelę XTabKursowBanki dla FrmXTabKursowBanki
		public static DataSet DajWszystkoFrmXTabKursowBanki(DataSet ds)
		{
			// CASE turns codes '1', '2' and '3' into descriptive labels and any other code into an
			// error label, so this DataSet's RodzTab column holds text, not codes; rows come only
			// from the current period, ordered by TKursuBank.
			baza.PolDajDS_DA(@"
select 
okresO, 
tKursuBank, 
CASE(rodzTab) WHEN '1' THEN 'Tabela kursów kupna, sprzedaży' WHEN '2' THEN 'Tabela kursów średnich NBP' WHEN '3' THEN 'Tabela kursów celnych' ELSE 'Błąd - rodzaj tabeli' END as RodzTab, 
kodDostepu, 
bankNazwa, 
dataCzasTran, 
operTran, 
statusTran, 
http, 
operZaloz, 
dataCzasZaloz, 
oper, 
dataCzas 
from XTabKursowBanki WHERE OkresO=@0 ORDER BY TKursuBank", "XTabKursowBanki", ds,
				CntrlXOkresy.okresFirmy.okresO, DbType.Int16, 2);
			// Any key duplicated in the filled table would make setting this primary key fail.
			ds.Tables["XTabKursowBanki"].PrimaryKey = new DataColumn[2] { ds.Tables["XTabKursowBanki"].Columns["OkresO"], ds.Tables["XTabKursowBanki"].Columns["TKursuBank"] };
			return ds;
		}
		// Zwraca wszystkie rekordy danego rodzaju tabeli w klasie odzwierciedlającej tabelę XTabKursowBanki dla FrmXTabKursowBanki
		public static DataSet DajWszystkoFrmXTabKursowBankiRodzTab(DataSet ds, char rodzTab)
		{
			// Same labels as the method above, plus a RodzTab filter sent as DbType.String of size
			// 1, unlike the StringFixedLength used when writing.
			baza.PolDajDS_DA(@"
select 
okresO, 
tKursuBank, 
CASE(rodzTab) WHEN '1' THEN 'Tabela kursów kupna, sprzedaży' WHEN '2' THEN 'Tabela kursów średnich NBP' WHEN '3' THEN 'Tabela kursów celnych' ELSE 'Błąd - rodzaj tabeli' END as RodzTab, 
kodDostepu, 
bankNazwa, 
dataCzasTran, 
operTran, 
statusTran, 
http, 
operZaloz, 
dataCzasZaloz, 
oper, 
dataCzas 
from XTabKursowBanki WHERE OkresO=@0 and RodzTab=@1 ORDER BY TKursuBank", "XTabKursowBanki", ds,
				CntrlXOkresy.okresFirmy.okresO, DbType.Int16, 2, rodzTab, DbType.String, 1);
			ds.Tables["XTabKursowBanki"].PrimaryKey = new DataColumn[2] { ds.Tables["XTabKursowBanki"].Columns["OkresO"], ds.Tables["XTabKursowBanki"].Columns["TKursuBank"] };
			return ds;
		}
		// Zwraca wszystkie rekordy w klasie odzwierciedlającej tabelę XTabKursowBanki dla FrmXTabKursowWalut
		public static DataSet DajWszystkoFrmXTabKursowWalut(DataSet ds)
		{
			// Unlike DajWszystkoFrmXTabKursowBanki, RodzTab keeps its raw code here.
			baza.PolDajDS_DA(@"
select 
okresO, 
tKursuBank, 
RodzTab, 
kodDostepu, 
bankNazwa, 
dataCzasTran, 
operTran, 
statusTran, 
http, 
operZaloz, 
dataCzasZaloz, 
oper, 
dataCzas 
from XTabKursowBanki WHERE OkresO=@0 ORDER BY TKursuBank", "XTabKursowBanki", ds,
				CntrlXOkresy.okresFirmy.okresO, DbType.Int16, 2);
			ds.Tables["XTabKursowBanki"].PrimaryKey = new DataColumn[2] { ds.Tables["XTabKursowBanki"].Columns["OkresO"], ds.Tables["XTabKursowBanki"].Columns["TKursuBank"] };
			return ds;
		}
		// Zwraca rekordy danego banku w klasie odzwierciedlającej tabelę XTabKursowBanki dla FrmXTabKursowWalut
		public static DataSet DajWszystkoFrmXTabKursowWalut(DataSet ds, string tKursuBank)
		{
			// tKursuBank.Length is read, so a null tKursuBank throws before the query runs; the
			// result holds at most the one row with that key in the current period.
			baza.PolDajDS_DA(@"
select 
okresO, 
tKursuBank, 
RodzTab, 
kodDostepu, 
bankNazwa, 
dataCzasTran, 
operTran, 
statusTran, 
http, 
operZaloz, 
dataCzasZaloz, 
oper, 
dataCzas 
from XTabKursowBanki WHERE OkresO=@0 AND TKursuBank=@1 ORDER BY TKursuBank", "XTabKursowBanki", ds,
				CntrlXOkresy.okresFirmy.okresO, DbType.Int16, 2, tKursuBank, DbType.String, tKursuBank.Length);
			ds.Tables["XTabKursowBanki"].PrimaryKey = new DataColumn[2] { ds.Tables["XTabKursowBanki"].Columns["OkresO"], ds.Tables["XTabKursowBanki"].Columns["TKursuBank"] };
			return ds;
		}
		
		// Sprawdza czy jest jakaś tablica kursów średnich w danym okresie
		public static bool CzyJestRodzTab2()
		{
			// Counts rows of table type 2 in the current period; any positive count gives true.
			int ile = baza.PolDajInt("select count(*) from XTabKursowBanki where RodzTab=2 and OkresO=@0", CntrlXOkresy.okresFirmy.okresO, DbType.Int16, 2);
			return (ile > 0);
		}
		// Sprawdza czy jest jakaś tablica kursów celnych w danym okresie
		public static bool CzyJestRodzTab3()
		{
			// Same check as CzyJestRodzTab2 for type 3.
			int ile = baza.PolDajInt("select count(*) from XTabKursowBanki where RodzTab=3 and OkresO=@0", CntrlXOkresy.okresFirmy.okresO, DbType.Int16, 2);
			return (ile > 0);
		}
		// Daje obiekt tablicy kursów średnich w danym okresie
		public static XTabKursowBanki DajBankRodzTab2()
		{
			// Takes the first row returned; with several type 2 rows in the period, the query sets
			// no order, so which one comes back is not fixed.
			DataTable dt = baza.PolDajDT_DA("select * from XTabKursowBanki where RodzTab=2 and OkresO=@0", CntrlXOkresy.okresFirmy.okresO, DbType.Int16, 2);
			if (dt.Rows.Count > 0)
			{
				return DataRow2XTabKursowBanki(dt.Rows[0]);
			}
			else
			{
				return null;
			}
		}
		// Daje obiekt tablicy kursów celnych w danym okresie
		public static XTabKursowBanki DajBankRodzTab3()
		{
			// Same as DajBankRodzTab2 for type 3; null when the period has none.
			DataTable dt = baza.PolDajDT_DA("select * from XTabKursowBanki where RodzTab=3 and OkresO=@0", CntrlXOkresy.okresFirmy.okresO, DbType.Int16, 2);
			if (dt.Rows.Count > 0)
			{
				return DataRow2XTabKursowBanki(dt.Rows[0]);
			}
			else
			{
				return null;
			}
		}
		#endregion

        public static DataSet DajWszystkoRodzTab(DataSet ds, char rodzTab)
		{
			// Placeholder order differs from the other readers: @0 is rodzTab and @1 the period,
			// matching the order of the triplets below.
			baza.PolDajDS_DA(
			@"select okresO, tKursuBank, rodzTab, kodDostepu, bankNazwa, dataCzasTran, operTran, statusTran, http, operZaloz, dataCzasZaloz, oper, dataCzas from XTabKursowBanki where RodzTab=@0 and OkresO=@1", "XTabKursowBanki", ds,
			rodzTab,DbType.String,1, CntrlXOkresy.okresFirmy.okresO,DbType.Int16,2);
         // The same two-column key as in DajWszystko, so callers can use Rows.Find on the filtered
         // rows.
         ds.Tables["XTabKursowBanki"].PrimaryKey = new DataColumn[2] { ds.Tables["XTabKursowBanki"].Columns["OkresO"], ds.Tables["XTabKursowBanki"].Columns["TKursuBank"] };
			return ds;
		}
	}
}
