/*
 * Data access for analytic dictionary entries in table XSlAnal, keyed by period (OkresO),
 * dictionary symbol (SySlow) and entry symbol (SyAnal). The static baza and upr must be set
 * through SetBaza and SetUprawnienia before any database method runs. Static methods fill DataSets
 * or load single objects, while instance methods insert, update and delete the row for the
 * object's current key. DataRow2XSlAnal turns rows back into objects. In Modyfikuj and Usun, only
 * the call that opened a transaction commits or rolls it back. The I_ methods resolve entries from
 * a newline-separated text key.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra;


namespace Infra.XInfra
{
	[InitDb()]
	[InitUpr()]
	public class XSlAnal : IKlasaDziedzinowa, INazwaPelna, INazwaSkr, IDajWszystko
	{
		#region Pola prywatne klasy XSlAnal

		/// <summary>
		/// Shared by every instance and static method; set once through SetBaza.
		/// </summary>
		private static DostepBd baza;
		/// <summary>
		/// Supplies the login stamped by Usun and the database access Modyfikuj uses to close its
		/// transaction.
		/// </summary>
		private static Uprawnienia upr;

		#endregion

		#region Metody statyczne

		public static void SetBaza(DostepBd baza1)
		{
			baza = baza1;
		}

		public static void SetUprawnienia(Uprawnienia upr1)
		{
			upr = upr1;
		}
		#endregion

		#region Deklaracje pól odpowiadających polom klasy XSlAnal

		public int okresO = 0;
		public string sySlow = "";
		public string syAnal = "";
		public string nazwaSkr = "";
		public string nzPelna = "";
		public int poziom = 0;
		public string konto = "";
		public char statusDopisania = char.MinValue;
		public string komentarz512 = "";
		public bool blokada = false;
		public string operZaloz = "";
		public DateTime dataCzasZaloz = Convert.ToDateTime("1-1-1753");
		public string oper = "";
		public DateTime dataCzas = Convert.ToDateTime("1-1-1753");
		#endregion

		#region Konstruktor

		public XSlAnal(int okresO, string sySlow, string syAnal
			, string nazwaSkr, string nzPelna, int poziom
			, string konto, char statusDopisania, string komentarz512
			, bool blokada, string operZaloz, DateTime dataCzasZaloz
			, string oper, DateTime dataCzas)
		{
			this.okresO =  okresO;
			this.sySlow =  sySlow;
			this.syAnal =  syAnal;
			this.nazwaSkr =  nazwaSkr;
			this.nzPelna =  nzPelna;
			this.poziom =  poziom;
			this.konto =  konto;
			this.statusDopisania =  statusDopisania;
			this.komentarz512 =  komentarz512;
			this.blokada =  blokada;
			this.operZaloz =  operZaloz;
			this.dataCzasZaloz =  dataCzasZaloz;
			this.oper =  oper;
			this.dataCzas =  dataCzas;
		}

		public XSlAnal()
		{ }
		#endregion

		#region Metody i funkcje klasy XSlAnal

		#region Wypełnianie zbioru rekordów

		public static DataSet DajWszystko(DataSet ds)
		{
			baza.PolDajDS_DA(
					"select okresO, sySlow, syAnal, nazwaSkr" +
					", nzPelna, poziom, konto" +
					", statusDopisania, komentarz512, blokada" +
					", operZaloz, dataCzasZaloz, oper" +
					", dataCzas" +
					" from XSlAnal"
					, "XSlAnal", ds);
			// Setting the three-column key lets callers use Rows.Find on the filled table.
			// DataTable column lookup ignores case, so "OkresO" finds the selected "okresO".
			ds.Tables["XSlAnal"].PrimaryKey = new DataColumn[] {ds.Tables["XSlAnal"].Columns["OkresO"],ds.Tables["XSlAnal"].Columns["SySlow"],ds.Tables["XSlAnal"].Columns["SyAnal"]};
			return ds;
		}
		#endregion

		#region Operacje na pojedynczym rekordzie

		public static XSlAnal DajObiekt (int okresO, string sySlow, string syAnal)
		{
			DataTable dt=baza.PolDajDT_DA(
					"select okresO, sySlow, syAnal" +
					", nazwaSkr, nzPelna, poziom" +
					", konto, statusDopisania, komentarz512" +
					", blokada, operZaloz, dataCzasZaloz" +
					", oper, dataCzas" +
					" from XSlAnal" +
					" where OkresO=@0" +
					" AND SySlow=@1" +
					" AND SyAnal=@2",
				okresO, System.Data.DbType.Int16, 2, sySlow, System.Data.DbType.AnsiString, sySlow.Length, syAnal, System.Data.DbType.AnsiString, syAnal.Length);
			XSlAnal x=null;
			if(dt.Rows.Count>0)
				x=DataRow2XSlAnal(dt.Rows[0]);
			return x;
		}

		public static bool CzyIstnieje(int okresO, string sySlow, string syAnal)
		{
			int liczba=0;
			liczba = baza.PolDajInt(
				"select count(*) from XSlAnal" +
				" where OkresO=@0" +
				" AND SySlow=@1" +
				" AND SyAnal=@2",
				okresO, System.Data.DbType.Int16, 2, sySlow, System.Data.DbType.AnsiString, sySlow.Length, syAnal, System.Data.DbType.AnsiString, syAnal.Length);
			return liczba>0;
		}

		public bool Dopisz()
		{
			// An empty or null konto is written as DBNull with size 1; every other string is sent
			// as is with its own length.
			baza.PolBezW(
				"insert into XSlAnal" +
				"(OkresO, SySlow, SyAnal, NazwaSkr, NzPelna, Poziom, Konto, StatusDopisania, Komentarz512, Blokada, OperZaloz, DataCzasZaloz, Oper, DataCzas" +
				") values " +
				"(@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13" +
				")",
				okresO, System.Data.DbType.Int16, 2, sySlow, System.Data.DbType.AnsiString, sySlow.Length, syAnal, System.Data.DbType.AnsiString, syAnal.Length, nazwaSkr, System.Data.DbType.AnsiString, nazwaSkr.Length, nzPelna, System.Data.DbType.AnsiString, nzPelna.Length, poziom, System.Data.DbType.Int16, 2, (konto != null && konto != "" ? (object)konto : System.DBNull.Value), System.Data.DbType.String, (konto != null && konto != "" ? konto.Length : 1), statusDopisania, System.Data.DbType.StringFixedLength, 1, komentarz512, System.Data.DbType.AnsiString, komentarz512.Length, blokada, System.Data.DbType.Boolean, 1, operZaloz, System.Data.DbType.AnsiString, operZaloz.Length, dataCzasZaloz, System.Data.DbType.DateTime, 4, oper, System.Data.DbType.AnsiString, oper.Length, dataCzas, System.Data.DbType.DateTime, 4
				);
			return true;
		}

		/// <summary>
		/// Stamps oper and dataCzas, writes them through Modyfikuj, then deletes the row, all in
		/// one transaction. The connection is opened first, so Modyfikuj, which starts its own
		/// transaction only when baza.CzyOtwarta() is false, runs inside this one.
		/// </summary>
		public bool Usun ()
		{
			baza.OtworzPolaczenie();
			bool czyRozpoczetoTranzakcje=baza.OtworzTransakcje();
			oper= upr.Login;
			dataCzas = DateTime.Now;
			try
			{
				this.Modyfikuj();

				baza.PolBezW(@"delete from XSlAnal where OkresO=@0 and SySlow=@1 and SyAnal=@2 ", 
					okresO, System.Data.DbType.Int16, 2, 
					sySlow, System.Data.DbType.AnsiString, sySlow.Length, 
					syAnal, System.Data.DbType.AnsiString, syAnal.Length); 
				
				// Commit happens only if this call began the transaction; an outer caller's
				// transaction is left for that caller to close.
				if (czyRozpoczetoTranzakcje)
				{
					baza.ZamknijTransakcje(true);
					baza.ZamknijPolaczenie();
				}
			}
			catch(Exception e)
			{
				// On any failure the transaction this call began is rolled back before the
				// exception is passed on.
				if (czyRozpoczetoTranzakcje)
				{
					baza.ZamknijTransakcje(false);
					baza.ZamknijPolaczenie();
				}
				throw e;
			}

			return true;
		}

		/// <summary>
		/// Each field is read in its own try, so a missing column or an unparseable value leaves
		/// only that field at its default while the rest still load.
		/// </summary>
		public static XSlAnal DataRow2XSlAnal(DataRow dr)
		{
			try
			{
				XSlAnal x = new XSlAnal();
				try{x.okresO = int.Parse(dr["OkresO"].ToString());}catch{}
				try{x.sySlow = dr["SySlow"].ToString();}catch{}
				try{x.syAnal = dr["SyAnal"].ToString();}catch{}
				try{x.nazwaSkr = dr["NazwaSkr"].ToString();}catch{}
				try{x.nzPelna = dr["NzPelna"].ToString();}catch{}
				try{x.poziom = int.Parse(dr["Poziom"].ToString());}catch{}
				try{x.konto = dr["Konto"].ToString();}catch{}
				// An empty StatusDopisania string makes the index throw, so the field keeps
				// char.MinValue.
				try{x.statusDopisania = dr["StatusDopisania"].ToString()[0];}catch{}
				try{x.komentarz512 = dr["Komentarz512"].ToString();}catch{}
				try{x.blokada = bool.Parse(dr["Blokada"].ToString());}catch{}
				try{x.operZaloz = dr["OperZaloz"].ToString();}catch{}
				try{x.dataCzasZaloz = DateTime.Parse(dr["DataCzasZaloz"].ToString());}catch{}
				try{x.oper = dr["Oper"].ToString();}catch{}
				try{x.dataCzas = DateTime.Parse(dr["DataCzas"].ToString());}catch{}
				return x;
			}
			catch
			{
				return null;
			}

		}

		/// <summary>
		/// Linear scan comparing the string forms of the three key columns. Returns the row index,
		/// or -1 when x is null or no row matches.
		/// </summary>
		public static int SzukajPozWDT( XSlAnal x, DataTable dt )
		{
		  if (x != null)
		  {
			int i = 0;
		   while(	i<dt.Rows.Count
		         && !(dt.Rows[i]["OkresO"].ToString()==x.okresO.ToString()
		         && dt.Rows[i]["SySlow"].ToString()==x.sySlow.ToString()
		         && dt.Rows[i]["SyAnal"].ToString()==x.syAnal.ToString())
		         )i++;
		   return i==dt.Rows.Count?-1:i;
		  }
		  else
		   return -1;
		}

		/// <summary>
		/// Returns the first row whose named column, as text, equals wartKolumny. Returns null when
		/// nothing matches or when the lookup throws, for example on an unknown column name.
		/// </summary>
		public static XSlAnal SzukajPozWDTPoKolumnie
			(string nazwaKolumny, string wartKolumny, DataTable dt)
		{
			try
			{
				int i = 0;
				while (i<dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny) i++;
	 
				if(i == dt.Rows.Count) return null;
				return DataRow2XSlAnal(dt.Rows[i]);
			}
			catch
			{
				return null;
			}

		}

		public bool Modyfikuj()
		{
			bool czyRozpoczetoTranzakcje = false;
			try
			{
				// A transaction is started only when no connection is open yet. When called from
				// Usun, the outer transaction is reused and left open.
				if (!baza.CzyOtwarta())
				{
					baza.OtworzPolaczenie();
					baza.OtworzTransakcje();
					czyRozpoczetoTranzakcje = true;
				}

				// The WHERE clause uses the same current key fields as the SET clause, so this
				// rewrites every non-key column of the row for this object's key.
				baza.PolBezW(@"update XSlAnal set OkresO=@0, SySlow=@1, SyAnal=@2, NazwaSkr=@3, NzPelna=@4, Poziom=@5, Konto=@6, StatusDopisania=@7, Komentarz512=@8, Blokada=@9, OperZaloz=@10, DataCzasZaloz=@11, Oper=@12, DataCzas=@13 where OkresO=@14 and SySlow=@15 and SyAnal=@16",
					okresO, System.Data.DbType.Int16, 2, sySlow, System.Data.DbType.AnsiString, sySlow.Length, syAnal, System.Data.DbType.AnsiString, syAnal.Length, nazwaSkr, System.Data.DbType.AnsiString, nazwaSkr.Length, nzPelna, System.Data.DbType.AnsiString, nzPelna.Length, poziom, System.Data.DbType.Int16, 2, (konto == null || konto == "" ? (object)System.DBNull.Value : konto), System.Data.DbType.String, (konto == null || konto == "" ? 1 : konto.Length), statusDopisania, System.Data.DbType.StringFixedLength, 1, komentarz512, System.Data.DbType.AnsiString, komentarz512.Length, blokada, System.Data.DbType.Boolean, 1, operZaloz, System.Data.DbType.AnsiString, operZaloz.Length, dataCzasZaloz, System.Data.DbType.DateTime, 4, oper, System.Data.DbType.AnsiString, oper.Length, dataCzas, System.Data.DbType.DateTime, 4, okresO, System.Data.DbType.Int16, 2, sySlow, System.Data.DbType.AnsiString, sySlow.Length, syAnal, System.Data.DbType.AnsiString, syAnal.Length
					);

				// The parameter 05AktTPK of Infra.NFK.FKParGlob is read by reflection from NFK.dll
				// for the firm's current period, not for this object's okresO.
				Refleksja.CntrlRefleksja refl = new Refleksja.CntrlRefleksja(upr);
				Infra.Standardy.IParametr par = refl.DajParametr
						("NFK.dll",
						"Infra.NFK.FKParGlob",
						"05AktTPK",
						CntrlXOkresy.okresFirmy.okresO);
				if (par != null)
				{
					// Names are copied to XTPKOpis only when the parameter's value equals
					// Convert.ToString(true), that is "True"; a missing parameter skips this step.
					if (par.DajWartosc() == Convert.ToString(true))
					{
						XTPKOpis.AktualizujNazweAnalityki(CntrlXOkresy.okresFirmy.okresO, sySlow, syAnal, this.DajNazweSkr(), this.DajNazwePelna());
					}
				}
				// Closing goes through upr.DajDostepBd(), so upr must be set as well as baza.
				if (czyRozpoczetoTranzakcje)
				{
					upr.DajDostepBd().ZamknijTransakcje(true);
					upr.DajDostepBd().ZamknijPolaczenie();
				}
				return true;
			}
			catch (Exception e)
			{
				if (czyRozpoczetoTranzakcje)
				{
					upr.DajDostepBd().ZamknijTransakcje(false);
					upr.DajDostepBd().ZamknijPolaczenie();
				}
				throw e;					
			}
		}

		/// <summary>
		/// Same columns and key as the parameterless overload, limited to one period.
		/// </summary>
		public static DataSet DajWszystko(int okres, DataSet ds)
		{
			baza.PolDajDS_DA(
					"select okresO, sySlow, syAnal, nazwaSkr" +
					", nzPelna, poziom, konto" +
					", statusDopisania, komentarz512, blokada" +
					", operZaloz, dataCzasZaloz, oper" +
					", dataCzas" +
					" from XSlAnal" +
                    " WHERE OkresO=@0"
					, "XSlAnal", ds
                    , okres, System.Data.DbType.Int32, 4
                    );
			ds.Tables["XSlAnal"].PrimaryKey = new DataColumn[] {ds.Tables["XSlAnal"].Columns["OkresO"],ds.Tables["XSlAnal"].Columns["SySlow"],ds.Tables["XSlAnal"].Columns["SyAnal"]};
			return ds;
		}

		/// <summary>
		/// Returns only the entry symbol and short name, aliased Symbol and Nazwa, in a table named
		/// Analityka.
		/// </summary>
		public static DataSet DajWszystkoSymbolNazwaFrmDokumenty(int okres, string sySlow, DataSet ds)
		{
			baza.PolDajDS_DA(
					"select syAnal Symbol, nazwaSkr Nazwa from XSlAnal " +
					" WHERE OkresO=@0 AND SySlow=@1", "Analityka", ds, okres, System.Data.DbType.Int32, 4, sySlow, System.Data.DbType.String, sySlow.Length
					);
			return ds;
		}

		
		/// <summary>
		/// The left join keeps entries without a translation, leaving NazwaSkrJez null for them.
		/// Only dictionaries whose XNagObEw category is 'I' or 'R' are included, and the period is
		/// always the firm's current one.
		/// </summary>
		public static System.Data.DataSet DajWszystkoPrezentacjaFrmXSlAnalWyk(System.Data.DataSet ds, string sySlow, string syJezyka)
		{
			baza.PolDajDS_DA(
				@"select
a.okresO, 
a.sySlow, 
a.syAnal,
a.nazwaSkr, 
a.nzPelna, 
a.poziom, 
a.konto, 
a.statusDopisania, 
a.komentarz512, 
a.blokada, 
a.operZaloz, 
a.dataCzasZaloz, 
a.oper, 
a.dataCzas,
aj.NazwaSkrJez
from XSlAnal a LEFT OUTER JOIN XSlAnalJez aj ON a.SyAnal=aj.SyAnal AND a.SySlow=aj.SySlow AND a.OkresO=aj.OkresO AND aj.SyJezyka=@0, XNagObEw x 
WHERE a.SySlow=@1 
AND a.OkresO=@2 
AND x.SySlow=a.SySlow 
AND (x.Kategoria='I' OR x.Kategoria='R') 
ORDER BY a.SySlow ASC, 
a.SyAnal ASC",
				"XSlAnal"
				, ds
				, syJezyka, System.Data.DbType.String, syJezyka.Length, sySlow, System.Data.DbType.String, sySlow.Length, CntrlXOkresy.okresFirmy.okresO, System.Data.DbType.Int16, 2
				);
			ds.Tables["XSlAnal"].PrimaryKey = new DataColumn[] { ds.Tables["XSlAnal"].Columns["OkresO"], ds.Tables["XSlAnal"].Columns["SySlow"], ds.Tables["XSlAnal"].Columns["SyAnal"] };
			return ds;
		}

		public static System.Data.DataSet DajWszystkoWydrukFrmXSlAnalWyk(System.Data.DataSet ds, string sySlow, string syJezyka)
		{
			baza.PolDajDS_DA(
				@"select 
a.okresO, 
a.sySlow, 
a.syAnal, 
CASE (select count(*) from XSlAnalJez xnjTlum where xnjTlum.SySlow=a.SySlow AND xnjTlum.OkresO=a.OkresO AND xnjTlum.SyAnal=a.SyAnal AND xnjTlum.SyJezyka=@0)
	WHEN 0 THEN
		a.NazwaSkr
	ELSE
		CASE (select xnjTlum.NazwaSkrJez from XSlAnalJez xnjTlum where xnjTlum.SySlow=a.SySlow AND xnjTlum.OkresO=a.OkresO AND xnjTlum.SyAnal=a.SyAnal AND xnjTlum.SyJezyka=@1)
			WHEN '' THEN 
				a.NazwaSkr
			ELSE
				(select xnjTlum.NazwaSkrJez from XSlAnalJez xnjTlum where xnjTlum.SySlow=a.SySlow AND xnjTlum.OkresO=a.OkresO AND xnjTlum.SyAnal=a.SyAnal AND xnjTlum.SyJezyka=@2)
		END
END AS NazwaSkr, 
a.nzPelna, 
a.poziom, 
a.konto, 
a.statusDopisania, 
a.komentarz512, 
a.blokada, 
a.operZaloz, 
a.dataCzasZaloz, 
a.oper, 
a.dataCzas 
from XSlAnal a, XNagObEw x 
WHERE a.SySlow=@3 AND a.OkresO=@4 AND x.SySlow=a.SySlow AND (x.Kategoria='I' OR x.Kategoria='R') 
ORDER BY a.SySlow ASC, a.SyAnal ASC",
				"XSlAnal"
				, ds
				, syJezyka, System.Data.DbType.String, syJezyka.Length, syJezyka, System.Data.DbType.String, syJezyka.Length, syJezyka, System.Data.DbType.String, syJezyka.Length, sySlow, System.Data.DbType.String, sySlow.Length, CntrlXOkresy.okresFirmy.okresO, System.Data.DbType.Int16, 2
				);
			ds.Tables["XSlAnal"].PrimaryKey = new DataColumn[] { ds.Tables["XSlAnal"].Columns["OkresO"], ds.Tables["XSlAnal"].Columns["SySlow"], ds.Tables["XSlAnal"].Columns["SyAnal"] };
			return ds;
		}

		/// <summary>
		/// Same fallback rule as the print variant above, but NazwaSkr keeps the original name and
		/// the chosen name is added as NazwaSkrJez.
		/// </summary>
		public static System.Data.DataSet DajWszystkoWydrukFrmXSlAnalJez(System.Data.DataSet ds, string sySlow, string syJezyka)
		{
			baza.PolDajDS_DA(
				@"select 
a.okresO, 
a.sySlow, 
a.syAnal, 
a.NazwaSkr, 
a.nzPelna, 
a.poziom, 
a.konto, 
a.statusDopisania, 
a.komentarz512, 
a.blokada, 
a.operZaloz, 
a.dataCzasZaloz, 
a.oper, 
a.dataCzas,
CASE (select count(*) from XSlAnalJez xnjTlum where xnjTlum.SySlow=a.SySlow AND xnjTlum.OkresO=a.OkresO AND xnjTlum.SyAnal=a.SyAnal AND xnjTlum.SyJezyka=@0)
	WHEN 0 THEN
		a.NazwaSkr
	ELSE
		CASE (select xnjTlum.NazwaSkrJez from XSlAnalJez xnjTlum where xnjTlum.SySlow=a.SySlow AND xnjTlum.OkresO=a.OkresO AND xnjTlum.SyAnal=a.SyAnal AND xnjTlum.SyJezyka=@1)
			WHEN '' THEN 
				a.NazwaSkr
			ELSE
				(select xnjTlum.NazwaSkrJez from XSlAnalJez xnjTlum where xnjTlum.SySlow=a.SySlow AND xnjTlum.OkresO=a.OkresO AND xnjTlum.SyAnal=a.SyAnal AND xnjTlum.SyJezyka=@2)
		END
END AS NazwaSkrJez 
from XSlAnal a, XNagObEw x 
WHERE a.SySlow=@3 AND a.OkresO=@4 AND x.SySlow=a.SySlow AND (x.Kategoria='I' OR x.Kategoria='R') 
ORDER BY a.SySlow ASC, a.SyAnal ASC",
				"XSlAnal"
				, ds
				, syJezyka, System.Data.DbType.String, syJezyka.Length, syJezyka, System.Data.DbType.String, syJezyka.Length, syJezyka, System.Data.DbType.String, syJezyka.Length, sySlow, System.Data.DbType.String, sySlow.Length, CntrlXOkresy.okresFirmy.okresO, System.Data.DbType.Int16, 2
				);
			ds.Tables["XSlAnal"].PrimaryKey = new DataColumn[] { ds.Tables["XSlAnal"].Columns["OkresO"], ds.Tables["XSlAnal"].Columns["SySlow"], ds.Tables["XSlAnal"].Columns["SyAnal"] };
			return ds;
		}

		public enum TrybAuto
		{
			Kolejny,
		}

		/// <summary>
		/// Computes the next symbol for a dictionary in the current period. Any mode other than
		/// Kolejny returns an empty string.
		/// </summary>
		public static string DajSymbolDlaSySlow(string sySlow, TrybAuto tryb)
		{
			switch (tryb)
			{
				case TrybAuto.Kolejny:

					int maximum = 0;
					XNagObEw xNagObEw = XNagObEw.DajXNagObEw(sySlow);
					try
					{
						// When the maximum is missing or not numeric, parsing fails and counting
						// restarts at 0, so the first symbol is 1.
						string mk = baza.PolDajStr("SELECT MAX (SyAnal) FROM XSlAnal WHERE SySlow=@0 AND OkresO=@1", sySlow, System.Data.DbType.String, sySlow.Length, CntrlXOkresy.okresFirmy.okresO, System.Data.DbType.Int16, 2);
						maximum = int.Parse(mk);
					}
					catch
					{
						maximum = 0;
					}
					maximum++;
					try
					{
						// Raises the number to the dictionary's ZakresOd when it is below it.
						// Example: a maximum of "0041" gives 42, and with ZakresOd "100" the
						// result becomes 100. A non-numeric ZakresOd skips this check.
						if (maximum < int.Parse(xNagObEw.ZakresOd))
						{
							maximum = int.Parse(xNagObEw.ZakresOd);
						}
					}
					catch { }
					string nowy="";
					nowy = maximum.ToString();
					// The number is passed through DopZerami together with the dictionary's
					// dlSymbUzyt before it is returned.
					nowy = Infra.Konwersje.Strings.DopZerami(nowy, xNagObEw.dlSymbUzyt);
					return nowy;
			}

			return "";
		}

		#endregion

		#endregion

		#region IKlasaDziedzinowa Members

		public string DajNazwePelna()
		{
			return nzPelna.Trim();
		}

		public string DajNazweSkr()
		{
			return nazwaSkr.Trim();
		}

		#endregion

		#region IDajWszystko Members

		public DataSet DajWszystkoOkresO(DataSet ds, string sySlow)
		{
			baza.PolDajDS_DA("select okresO, sySlow, syAnal, nazwaSkr" +
                    ", nzPelna, poziom, konto" +
                    ", statusDopisania, komentarz512, blokada" +
                    ", operZaloz, dataCzasZaloz, oper" +
                    ", dataCzas" +
                    " from XSlAnal" +
                    " WHERE OkresO=@0" +
                    " AND SySlow=@1"
					, "XSlAnal", ds
                    , CntrlXOkresy.okresFirmy.okresO, System.Data.DbType.Int16, 2, sySlow, System.Data.DbType.String, sySlow.Length
                    );
			ds.Tables["XSlAnal"].PrimaryKey = new DataColumn[] {ds.Tables["XSlAnal"].Columns["OkresO"],ds.Tables["XSlAnal"].Columns["SySlow"],ds.Tables["XSlAnal"].Columns["SyAnal"]};
			return ds;
		}

		#endregion

		#region IKlasaDziedzinowa Members


		/// <summary>
		/// The key lists syAnal, then sySlow, then optionally okresO, separated by '\n'. With two
		/// parts the firm's current period is used, so "0042\nKOSZ" loads entry 0042 of dictionary
		/// KOSZ in that period.
		/// </summary>
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
		{
			string[] l = klucz.Split('\n');
			if (l.Length == 2)
			{
				// podano syAnal i sySlow
				return DajObiekt(Infra.XInfra.CntrlXOkresy.okresFirmy.okresO, l[1], l[0]);
			}
			else
			{
				// podano syAnal, sySlow i okresO
				return DajObiekt(Convert.ToInt32(l[2]), l[1], l[0]);
			}
		}

		/// <summary>
		/// Uses the same key layout as I_PobierzObiekt, but only counts matching rows.
		/// </summary>
		public bool I_SprawdzPoprawnosc(string klucz)
		{
			string[] l = klucz.Split('\n');
			if (l.Length == 2)
			{
				// podano syAnal i sySlow
				return CzyIstnieje(Infra.XInfra.CntrlXOkresy.okresFirmy.okresO, l[1], l[0]);
			}
			else
			{
				// podano syAnal, sySlow i okresO
				return CzyIstnieje(Convert.ToInt32(l[2]), l[1], l[0]);
			}
		}

		/// <summary>
		/// Uses the same key layout and returns the short name of the loaded entry.
		/// </summary>
		public string I_PobierzOpis(string klucz)
		{
			string[] l = klucz.Split('\n');
			if (l.Length == 2)
			{
				// podano syAnal i sySlow
				return DajObiekt(Infra.XInfra.CntrlXOkresy.okresFirmy.okresO, l[1], l[0]).nazwaSkr;
			}
			else
			{
				// podano syAnal, sySlow i okresO
				return DajObiekt(Convert.ToInt32(l[2]), l[1], l[0]).nazwaSkr;
			}
		}

		/// <summary>
		/// The key returned holds only syAnal, the first part of the layout the other I_ methods
		/// read.
		/// </summary>
		public string I_DajKlucz()
		{
			return syAnal;
		}

		#endregion
	}
}
