/*
 * Reads and writes rows of the XTPKProjekty table, keyed by project symbol and account code, and
 * maps them to and from objects of this class. Every query goes through the static baza set by
 * SetBaza, passing each parameter as a value, DbType and size triple bound in order to @0, @1 and
 * so on. Usun and UsunKontaProjektu also need the Uprawnienia from SetUprawnienia for the operator
 * login. Loaders fill a caller's DataSet, mostly into a table named XTPKOpis with SymbolProjektu
 * renamed OkresO, and DataRow2XTPKOpis turns such rows back into objects. Account codes are
 * hierarchical text: Split and KontoDoPoziomu cut and rebuild them by a separator character, and
 * prefix LIKE queries find an account together with its subaccounts.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.Narzedzia;
using Infra.Bazy;
using Infra.Formy;
using Infra.Konwersje;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>
	/// Each instance holds one account row. The static baza and upr are shared by all instances and
	/// static methods, so baza must be set before any query and upr before Usun or
	/// UsunKontaProjektu, or the call throws NullReferenceException.
	/// </summary>
	[InitDb]
	[InitUpr]
	public class XTPKProjekty: IKlasaDziedzinowa
	{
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
        /// Written to SymbolProjektu and read back through the alias OkresO; every query binds it
        /// as Int16.
        /// </summary>
        public int symbolProjektu=0;
		public int poziom=0;
		public string konto="";
		public string nzKonta="";
		public string nzPelnaKonta="";
		public string kontoParent="";
		/// <summary>
		/// An empty value is written as NULL by Dopisz and Modyfikuj, and a NULL read back becomes
		/// an empty string.
		/// </summary>
		public string sySlow="";
		/// <summary>
		/// Maps to the Analityka column, aliased syAnal in reads.
		/// </summary>
		public string syAnal="";
		public int statusDopisaniaInt=0;
		public bool ksiegowalny=false;
		public string tpKonta="";
		public string rdKonta="";
		public string stronaSalda="";
		/// <summary>
		/// The char fields hold single-character columns; '\0' stays when a read value is empty.
		/// </summary>
		public char typsalda='\0';
		public char jakieSaldo='\0';
		public bool walutowe=false;
		public char kartotekaRozr='\0';
		public bool rozrachunkowe=false;
		public char rodzRozrach='\0';
		public bool blokada=false;
		public string komentarz512="";
		public string operZaloz="";
		public DateTime dataCzasZaloz=Convert.ToDateTime("1-1-1753");
		public string oper="";
		public DateTime dataCzas=Convert.ToDateTime("1-1-1753");
		
		public XTPKProjekty(int symbolProjektu, int poziom, string konto, string nzKonta, string nzPelnaKonta, string kontoParent, string sySlow, string syAnal, int statusDopisaniaInt, bool ksiegowalny, string tpKonta, string rdKonta, string stronaSalda, char typsalda, char jakieSaldo, bool walutowe, char kartotekaRozr, bool rozrachunkowe, char rodzRozrach, bool blokada, string komentarz512, string operZaloz, DateTime dataCzasZaloz, string oper, DateTime dataCzas)
		{
			this.symbolProjektu=symbolProjektu;
			this.poziom=poziom;
			this.konto=konto;
			this.nzKonta=nzKonta;
			this.nzPelnaKonta=nzPelnaKonta;
			this.kontoParent=kontoParent;
			this.sySlow=sySlow;
			this.syAnal=syAnal;
			this.statusDopisaniaInt=statusDopisaniaInt;
			this.ksiegowalny=ksiegowalny;
			this.tpKonta=tpKonta;
			this.rdKonta=rdKonta;
			this.stronaSalda=stronaSalda;
			this.typsalda=typsalda;
			this.jakieSaldo=jakieSaldo;
			this.walutowe=walutowe;
			this.kartotekaRozr=kartotekaRozr;
			this.rozrachunkowe=rozrachunkowe;
			this.rodzRozrach=rodzRozrach;
			this.blokada=blokada;
			this.komentarz512=komentarz512;
			this.operZaloz=operZaloz;
			this.dataCzasZaloz=dataCzasZaloz;
			this.oper=oper;
			this.dataCzas=dataCzas;
		}

        /// <summary>
        /// Leaves every field at its default so that DataRow2XTPKOpis can fill it field by field.
        /// </summary>
        public XTPKProjekty()
        {
        }

        

        /// <summary>
        /// Loads every row of every project. The OkresO plus Konto primary key lets callers use
        /// Rows.Find with both values, and setting it throws if the loaded rows repeat a pair.
        /// </summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select SymbolProjektu OkresO, poziom, konto, nzKonta, nzPelnaKonta, sySlow, Analityka syAnal, statusDopisaniaInt, ksiegowalny, tpKonta, rdKonta, stronaSalda, typsalda, jakieSaldo, walutowe, kartotekaRozr, rozrachunkowe, rodzRozrach, blokada, komentarz512, operZaloz, dataCzasZaloz, oper, dataCzas from XTPKProjekty", "XTPKOpis", ds);
            ds.Tables["XTPKOpis"].PrimaryKey = new DataColumn[] { ds.Tables["XTPKOpis"].Columns["OkresO"], ds.Tables["XTPKOpis"].Columns["Konto"] };
            return ds;
        }

        /// <summary>
        /// Returns only level-0 accounts (Konto and NzKonta) with status at most 0 into the table
        /// the caller names, with no primary key.
        /// </summary>
        public static DataSet DajWszystkoStatusDopisaniaMniejszyRownyZeroKontaPrzeciwstawne(DataSet ds, int symbolProjektu, string tabela)
        {
            baza.PolDajDS_DA("select konto, \r\nnzKonta \r\n"
                +"from XTPKProjekty where StatusDopisaniaInt <=0 and SymbolProjektu=@0 and Poziom=0", tabela, ds,
                symbolProjektu, DbType.Int16, 2);
            return ds;
        }

        public static DataSet DajWszystkoStatusDopisaniaMniejszyRownyZero(DataSet ds, int symbolProjektu)
        {
            // Same filter as DajWszystkoTPKProjekt, but CASE turns codes into display labels, e.g.
            // tpKonta 'B' becomes 'Bilansowe' and rdKonta 'NN' an empty string, so these columns
            // hold labels rather than stored codes. A constant DU column of 0 is added and no
            // primary key is set.
            baza.PolDajDS_DA("select x.SymbolProjektu OkresO, \r\nx.poziom, \r\nx.konto, \r\nx.nzKonta, \r\nx.nzPelnaKonta, \r\nx.sySlow, \r\nx.Analityka syAnal, \r\nx.statusDopisaniaInt, \r\nx.ksiegowalny, \r\n"
                +"CASE (x.tpKonta) \r\nWHEN 'B' THEN 'Bilansowe'\r\nWHEN 'W' THEN 'Wynikowe'\r\nWHEN 'T' THEN 'Techniczne'\r\nWHEN 'P' THEN 'Pozabilansowe'\r\nELSE x.TpKonta\r\nEND as TpKonta, \r\n"
                +"CASE (x.rdKonta)\r\nWHEN 'A' THEN 'Aktywne'\r\nWHEN 'P' THEN 'Pasywne'\r\nWHEN 'AP' THEN 'Aktywno Pasywne'\r\nWHEN 'W+' THEN 'Wynikowe przychodowe'\r\nWHEN 'W-' THEN 'Wynikowe kosztowe'\r\nWHEN 'NN' THEN ''\r\nELSE x.RdKonta\r\nEND as RdKonta, \r\n"
                +"CASE (x.stronaSalda)\r\nWHEN 'WM' THEN 'WN : MA'\r\nELSE x.StronaSalda\r\nEND as StronaSalda, \r\n"
                +"CASE (x.typsalda)\r\nWHEN 'P' THEN 'Statystyczne'\r\nELSE ''\r\nEND as Typsalda, \r\n"
                +"CASE (x.jakieSaldo)\r\nWHEN 'D' THEN 'D Dwustronne'\r\nWHEN 'P' THEN 'P Persaldo'\r\nELSE x.JakieSaldo\r\nEND as JakieSaldo, \r\n"
                +"CASE (x.walutowe)\r\nWHEN 1 THEN 'Walutowe'\r\nELSE ''\r\nEND as Walutowe, \r\n"
                +"CASE (x.kartotekaRozr)\r\nWHEN 'G' THEN 'G Główna'\r\nWHEN 'P' THEN 'P Podrzędna'\r\nWHEN 'B' THEN 'B Bez rozrachunku'\r\nELSE ''\r\nEND as KartotekaRozr, \r\n"
                +"CASE (x.rozrachunkowe)\r\nWHEN 1 THEN 'Rozrachunkowe'\r\nELSE ''\r\nEND as Rozrachunkowe, \r\n"
                +"CASE (x.rodzRozrach)\r\nWHEN 'P' THEN 'P Pełny'\r\nWHEN 'U' THEN 'U Uproszczony'\r\nELSE ''\r\nEND as RodzRozrach, \r\n"
                +"x.blokada, \r\nx.komentarz512, \r\nx.operZaloz, \r\nx.dataCzasZaloz, \r\nx.oper, \r\nx.dataCzas,\r\n0 as DU\r\n"
                +"from XTPKProjekty x\r\nwhere x.StatusDopisaniaInt<=0 \r\nand x.SymbolProjektu=@0", "XTPKOpis", ds,
                symbolProjektu, DbType.Int16, 2);
            return ds;
        }

        public static DataSet DajWszystkoTPKProjekt(DataSet ds, int symbolProjektu)
        {
            // Rows of one project with status at most 0, without sySlow, keyed by OkresO and
            // Konto.
            baza.PolDajDS_DA("select SymbolProjektu OkresO, poziom, konto, nzKonta, nzPelnaKonta, Analityka syAnal, statusDopisaniaInt, ksiegowalny, tpKonta, rdKonta, stronaSalda, typsalda, jakieSaldo, walutowe, kartotekaRozr, rozrachunkowe, rodzRozrach, blokada, komentarz512, operZaloz, dataCzasZaloz, oper, dataCzas from XTPKProjekty where SymbolProjektu=@0 and StatusDopisaniaInt<=0", "XTPKOpis", ds,
                symbolProjektu, DbType.Int16, 2);
            ds.Tables["XTPKOpis"].PrimaryKey = new DataColumn[] { ds.Tables["XTPKOpis"].Columns["OkresO"], ds.Tables["XTPKOpis"].Columns["Konto"] };
            return ds;
        }

        public static DataSet DajWszystkoStatusDopisaniaMniejszyRownyZeroZNazwaTabeli(DataSet ds,int okresO, string tabela, int poziom)
        {
            // Loads one level of one project. Konto alone serves as key only while Konto is unique
            // within a project, since all loaded rows share one project.
            baza.PolDajDS_DA("select konto, KontoParent, NzKonta, NzPelnaKonta, Komentarz512 from XTPKProjekty where StatusDopisaniaInt<=0 and SymbolProjektu=@0 and Poziom=@1", tabela, ds,
                okresO, DbType.Int16, 2, poziom, DbType.Int32, 4);
            ds.Tables[tabela].PrimaryKey = new DataColumn[] { ds.Tables[tabela].Columns["Konto"] };
            return ds;
        }


        public static DataSet DajWszystkoSymbolProjektu(DataSet ds, int symbolProjektu)
        {
            // Like DajWszystkoTPKProjekt but without the status filter, so rows of every status in
            // the project are loaded.
            baza.PolDajDS_DA("select SymbolProjektu OkresO, poziom, konto, nzKonta, nzPelnaKonta, Analityka syAnal, statusDopisaniaInt, ksiegowalny, tpKonta, rdKonta, stronaSalda, typsalda, jakieSaldo, walutowe, kartotekaRozr, rozrachunkowe, rodzRozrach, blokada, komentarz512, operZaloz, dataCzasZaloz, oper, dataCzas from XTPKProjekty where SymbolProjektu=@0", "XTPKOpis", ds,
                symbolProjektu, DbType.Int16, 2);
            ds.Tables["XTPKOpis"].PrimaryKey = new DataColumn[] { ds.Tables["XTPKOpis"].Columns["OkresO"], ds.Tables["XTPKOpis"].Columns["Konto"] };
            return ds;
        }

		public static XTPKProjekty DajObiekt(int symbolProjektu, string konto)
        {
			// Only the first matching row is used, and null means no row for this project and
			// account. konto must not be null because its length sizes the parameter.
			DataTable dt=baza.PolDajDT_DA("select SymbolProjektu OkresO, poziom, konto, nzKonta, nzPelnaKonta, sySlow, Analityka syAnal, statusDopisaniaInt, ksiegowalny, tpKonta, rdKonta, stronaSalda, typsalda, jakieSaldo, walutowe, kartotekaRozr, rozrachunkowe, rodzRozrach, blokada, komentarz512, operZaloz, dataCzasZaloz, oper, dataCzas from XTPKProjekty where SymbolProjektu=@0 AND Konto=@1", symbolProjektu, DbType.Int16, 2, konto, DbType.AnsiString, konto.Length);
			XTPKProjekty abc=null;
			if(dt.Rows.Count>0) abc=DataRow2XTPKOpis(dt.Rows[0]);
			return abc;
		}

        public static bool CzyIstnieje(int symbolProjektu, string konto)
        {
			int ile=0;
			ile=baza.PolDajInt("select count(*) from XTPKProjekty where SymbolProjektu=@0 AND Konto=@1", symbolProjektu, DbType.Int16, 2, konto, DbType.AnsiString, konto.Length);
			return (bool)(ile>0);
        }

		public static string DajOstatniSymbol(int symbolProjektu, string konto, char znakR, char znakSepOtw, char znakSepZam)
		{
			// The parameter size is konto.Length+1 so the appended "%" fits. The ascending order
			// puts the last child at the end of the rows that pass.
			DataTable dt =
			baza.PolDajDT_DA("select konto Konto, nzkonta NzKonta from XTPKProjekty where SymbolProjektu=@0 AND Konto like @1 order by konto asc", symbolProjektu, DbType.Int16, 2, konto+"%", DbType.AnsiString, konto.Length+1);

			// ile2 is one more than the number of segments XTPKOpis.Split finds in konto, so rows
			// one level deeper than konto still pass the check below.
			int ile2 = XTPKOpis.Split(konto, znakR, znakSepOtw, znakSepZam).Length + 1;//o 1 wiecej

			string symb = "";
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				// Counts segments by a plain split on znakR, ignoring the bracket separators; with
				// '-' the row "201-01" gives 2. The LIKE prefix is textual, so "2010" also matches
				// "201", and only its segment count decides whether it passes.
				int ile1 = dt.Rows[i]["Konto"].ToString().Split(znakR).Length;
				// Deeper rows are skipped. symb keeps the last
				// row that passed.
				if (ile1 > ile2)
				{
					continue;
				}
				else
				{
					symb = dt.Rows[i]["Konto"].ToString()+" - "+dt.Rows[i]["NzKonta"].ToString();
				}
			}
			// The result is text such as "201-02 - name" rather than a bare code, and it is ""
			// when no row passes.
			return symb;

		}
        /// <summary>
        /// Splits konto at each znakRozdzielajacy that is not between znakSeparatoraOtw and
        /// znakSeparatoraZam. Brackets do not nest: the first closer after any number of openers
        /// ends the protected part. The text after the last split point is always added, so ""
        /// gives one empty segment and a trailing separator gives an empty last one. Example with
        /// '-', '(' and ')': "201-(A-B)-3" gives "201", "(A-B)" and "3".
        /// </summary>
        public static String[] Split(string konto, char znakRozdzielajacy, char znakSeparatoraOtw, char znakSeparatoraZam)
        {
			String[] s2 = new string[0];
			String[] s1 = new string[0];
			int j1 = 0;
			bool czyDocinanko = false;
			for (int i = 0; i < konto.Length; i++)
			{
				if (konto[i] == znakSeparatoraOtw)
				{
					czyDocinanko = true;
				}
				if (konto[i] == znakSeparatoraZam)
				{
					czyDocinanko = false;
				}
				if (konto[i] == znakRozdzielajacy)
				{
					if (!czyDocinanko)
					{
						s1 = s2;
                        s2 = new String[s2.Length + 1];
						s1.CopyTo(s2, 0);
						s2[s2.Length - 1] = konto.Substring(j1, i - j1);
						j1 = i + 1;
					}
				}
			}
			s1 = s2;
			s2 = new String[s2.Length + 1];
			s1.CopyTo(s2, 0);
			s2[s2.Length - 1] = konto.Substring(j1, konto.Length - j1);
			return s2;
        }

		/// <summary>
		/// Inserts all 25 columns from the fields in one statement. String sizes come from the
		/// values' lengths, so no string field may be null, and an empty sySlow is sent as NULL
		/// with size 1. Returns true whenever the call does not throw; database errors propagate.
		/// </summary>
		public bool Dopisz()
		{
			 baza.PolBezW("insert into XTPKProjekty(SymbolProjektu, Poziom, Konto, NzKonta, NzPelnaKonta, KontoParent, SySlow, Analityka, StatusDopisaniaInt, Ksiegowalny, TpKonta, RdKonta, StronaSalda, Typsalda, JakieSaldo, Walutowe, KartotekaRozr, Rozrachunkowe, RodzRozrach, Blokada, Komentarz512, OperZaloz, DataCzasZaloz, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24)", symbolProjektu, DbType.Int16, 2, poziom, DbType.Int16, 2, konto, DbType.AnsiString, konto.Length, nzKonta, DbType.AnsiString, nzKonta.Length, nzPelnaKonta, DbType.AnsiString, nzPelnaKonta.Length, kontoParent, DbType.String, kontoParent.Length, (sySlow=="")?DBNull.Value:(object)sySlow, DbType.String, (sySlow=="")?1:sySlow.Length, syAnal, DbType.AnsiString, syAnal.Length, statusDopisaniaInt, DbType.Int16, 2, ksiegowalny, DbType.Boolean, 1, tpKonta, DbType.AnsiString, tpKonta.Length, rdKonta, DbType.AnsiString, rdKonta.Length, stronaSalda, DbType.AnsiString, stronaSalda.Length, typsalda, DbType.StringFixedLength, 1, jakieSaldo, DbType.StringFixedLength, 1, walutowe, DbType.Boolean, 1, kartotekaRozr, DbType.StringFixedLength, 1, rozrachunkowe, DbType.Boolean, 1, rodzRozrach, DbType.StringFixedLength, 1, blokada, DbType.Boolean, 1, komentarz512, DbType.AnsiString, komentarz512.Length, operZaloz, DbType.AnsiString, operZaloz.Length, dataCzasZaloz, DbType.DateTime, 4, oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 4);
			return true;
		}

		public bool Modyfikuj()
		{
			 // Rewrites every column of the row found by the object's current symbolProjektu and
			 // konto, bound again as @25 and @26. The key columns are set to the same values they
			 // are searched by, so this cannot move a row to a new key, and if no row has that key
			 // the statement matches nothing.
			 baza.PolBezW("update XTPKProjekty set SymbolProjektu=@0, Poziom=@1, Konto=@2, NzKonta=@3, NzPelnaKonta=@4, KontoParent=@5, SySlow=@6, Analityka=@7, StatusDopisaniaInt=@8, Ksiegowalny=@9, TpKonta=@10, RdKonta=@11, StronaSalda=@12, Typsalda=@13, JakieSaldo=@14, Walutowe=@15, KartotekaRozr=@16, Rozrachunkowe=@17, RodzRozrach=@18, Blokada=@19, Komentarz512=@20, OperZaloz=@21, DataCzasZaloz=@22, Oper=@23, DataCzas=@24 where SymbolProjektu=@25 and Konto=@26", symbolProjektu, DbType.Int16, 2, poziom, DbType.Int16, 2, konto, DbType.AnsiString, konto.Length, nzKonta, DbType.AnsiString, nzKonta.Length, nzPelnaKonta, DbType.AnsiString, nzPelnaKonta.Length, kontoParent, DbType.String, kontoParent.Length, (sySlow=="")?DBNull.Value:(object)sySlow, DbType.String, (sySlow=="")?1:sySlow.Length, syAnal, DbType.AnsiString, syAnal.Length, statusDopisaniaInt, DbType.Int16, 2, ksiegowalny, DbType.Boolean, 1, tpKonta, DbType.AnsiString, tpKonta.Length, rdKonta, DbType.AnsiString, rdKonta.Length, stronaSalda, DbType.AnsiString, stronaSalda.Length, typsalda, DbType.StringFixedLength, 1, jakieSaldo, DbType.StringFixedLength, 1, walutowe, DbType.Boolean, 1, kartotekaRozr, DbType.StringFixedLength, 1, rozrachunkowe, DbType.Boolean, 1, rodzRozrach, DbType.StringFixedLength, 1, blokada, DbType.Boolean, 1, komentarz512, DbType.AnsiString, komentarz512.Length, operZaloz, DbType.AnsiString, operZaloz.Length, dataCzasZaloz, DbType.DateTime, 4, oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 4, symbolProjektu, DbType.Int16, 2, konto, DbType.AnsiString, konto.Length);
			return true;
		}

		public bool Usun()
		{
            // Only when OtworzTransakcje returns true does this method commit or roll back and
            // close the connection; otherwise whoever began the enclosing transaction finishes it.
            baza.OtworzPolaczenie();
            bool czyTrans = baza.OtworzTransakcje();
            // The login and time are written to the row by Modyfikuj inside the same transaction
            // just before the delete, so the stamp and the delete commit or roll back together.
            oper = upr.Login;
            dataCzas = DateTime.Now;
            try
            {
                this.Modyfikuj();
			    baza.PolBezW("delete from XTPKProjekty where SymbolProjektu=@0 and Konto=@1 ", symbolProjektu, DbType.Int16, 2, konto, DbType.AnsiString, konto.Length);
                if (czyTrans)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception e)
            {
                if (czyTrans)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                // The exception is rethrown after the rollback, so callers see the failure instead
                // of the true return.
                throw e;
            }
			return true;
		}

		/// <summary>
		/// Each field is read in its own try, so a missing column, a DBNull (whose empty text fails
		/// the parsers) or a bad value leaves that field at its default while the rest are still
		/// filled. Column lookup by name in a DataRow ignores case, so "Poziom" finds the poziom
		/// column.
		/// </summary>
		public static XTPKProjekty DataRow2XTPKOpis(DataRow dr)
		{
			try
			{
				XTPKProjekty K = new XTPKProjekty();
				// The project symbol is read from the OkresO alias that every loading query uses.
				try { K.symbolProjektu = Int32.Parse(dr["OkresO"].ToString()); }
				catch { }
				try { K.poziom = Int32.Parse(dr["Poziom"].ToString()); }
				catch { }
				try { K.konto = dr["Konto"].ToString(); }
				catch { }
				try { K.nzKonta = dr["NzKonta"].ToString(); }
				catch { }
				try { K.nzPelnaKonta = dr["NzPelnaKonta"].ToString(); }
				catch { }
				// Only DajWszystkoStatusDopisaniaMniejszyRownyZeroZNazwaTabeli and
				// DajKontaPodrzedne select KontoParent; rows from the other loaders leave it
				// empty.
				try { K.kontoParent = dr["KontoParent"].ToString(); }
				catch { }
				try { K.sySlow = dr["SySlow"].ToString(); }
				catch { }
				try { K.syAnal = dr["SyAnal"].ToString(); }
				catch { }
				try { K.statusDopisaniaInt = Int32.Parse(dr["StatusDopisaniaInt"].ToString()); }
				catch { }
				// Boolean.Parse accepts the "True" or "False" text a bit column gives; anything
				// else leaves false.
				try { K.ksiegowalny = Boolean.Parse(dr["Ksiegowalny"].ToString()); }
				catch { }
				try { K.tpKonta = dr["TpKonta"].ToString(); }
				catch { }
				try { K.rdKonta = dr["RdKonta"].ToString(); }
				catch { }
				try { K.stronaSalda = dr["StronaSalda"].ToString(); }
				catch { }
				// Keeps only the first character; an empty value throws inside the try and leaves
				// '\0'. Rows from the labelled query give the label's first letter, e.g. 'S' for
				// 'Statystyczne'.
				try { K.typsalda = dr["Typsalda"].ToString()[0]; }
				catch { }
				try { K.jakieSaldo = dr["JakieSaldo"].ToString()[0]; }
				catch { }
				try { K.walutowe = Boolean.Parse(dr["Walutowe"].ToString()); }
				catch { }
				try { K.kartotekaRozr = dr["KartotekaRozr"].ToString()[0]; }
				catch { }
				try { K.rozrachunkowe = Boolean.Parse(dr["Rozrachunkowe"].ToString()); }
				catch { }
				try { K.rodzRozrach = dr["RodzRozrach"].ToString()[0]; }
				catch { }
				try { K.blokada = Boolean.Parse(dr["Blokada"].ToString()); }
				catch { }
				try { K.komentarz512 = dr["Komentarz512"].ToString(); }
				catch { }
				try { K.operZaloz = dr["OperZaloz"].ToString(); }
				catch { }
				// Dates make a round trip through text and DateTime.Parse, both using the current
				// culture.
				try { K.dataCzasZaloz = DateTime.Parse(dr["DataCzasZaloz"].ToString()); }
				catch { }
				try { K.oper = dr["Oper"].ToString(); }
				catch { }
				try { K.dataCzas = DateTime.Parse(dr["DataCzas"].ToString()); }
				catch { }
				return K;
			}
			catch { return null; }
		}

		/// <summary>
		/// Linear search on the OkresO and Konto columns, compared as text. Returns -1 for
		/// a null x or no match.
		/// </summary>
		public static int SzukajPozWDT(XTPKProjekty x, DataTable dt)
		{
			if (x!=null)
			{
				int i=0;
				while(i<dt.Rows.Count && (dt.Rows[i]["OkresO"].ToString()!=x.symbolProjektu.ToString() || dt.Rows[i]["Konto"].ToString()!=x.konto.ToString()))
				{
					i++;
				}
				if(i==dt.Rows.Count) return -1; else return i;
			}
			else return -1;
		}
        /// <summary>
        /// Returns the first row whose named column equals wartKolumny as text, converted to an
        /// object. Returns null for no match and also for any error, such as a column name the
        /// table lacks.
        /// </summary>
        public static XTPKProjekty SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
                int i = 0;
                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                {
                    i++;
                }
                if (i == dt.Rows.Count) return null; else return DataRow2XTPKOpis(dt.Rows[i]);
            }
            catch { return null; }
        }
	
		#region IKlasaDziedzinowa Members

        public Infra.Standardy.IKlasaDziedzinowa I_PobierzObiekt(string klucz)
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

        /// <summary>
        /// Joins segments 0 through poziom with c10ZnakR between them; the flag puts the separator
        /// before every segment except the first. Example: "201", "01", "05" with poziom 1 and '-'
        /// give "201-01". A poziom past the last segment throws IndexOutOfRangeException, and a
        /// negative one gives an empty string.
        /// </summary>
        public static string KontoDoPoziomu(string[] konto, int poziom, char c10ZnakR)
        {
            string kontoPelne = "";
            bool czyZakazanyRozdzielacz = false;
            for (int i = 0; i <= poziom; i++)
            {
                if (czyZakazanyRozdzielacz)
                {
                    kontoPelne += c10ZnakR;
                }
                kontoPelne += konto[i];
                czyZakazanyRozdzielacz = true;
            }
            return kontoPelne;
        }

        /// <summary>
        /// Builds one row per level of konto: a label such as "Poziom = 0", the account prefix up
        /// to that level and its name, using one DajObiekt query per level. Every prefix must exist
        /// in the project, because DajObiekt returns null for a missing one and reading nzKonta
        /// then throws.
        /// </summary>
        public static DataTable NazwaZlozonaKonta(string konto, char znakRozdzielajacy, char znakSeparatoraOtw, char znakSeparatoraZam, int symbolProjektu)
        {
            string[] sa = XTPKOpis.Split(konto, znakRozdzielajacy, znakSeparatoraOtw, znakSeparatoraZam);
            DataTable dt = new DataTable("Konta");
            dt.Columns.Add("Poziom");
            dt.Columns.Add("Konto");
            dt.Columns.Add("Nazwa");
            for (int i = 0; i < sa.Length; i++)
            {
				string pk = XTPKOpis.KontoDoPoziomu(sa, i, znakRozdzielajacy);
				XTPKProjekty cp = DajObiekt(symbolProjektu, pk);
                dt.Rows.Add("Poziom = "+i.ToString(), pk, cp.nzKonta);
            }
            return dt;
        }

        /// <summary>
        /// Counts accounts in the project whose code starts with konto and subtracts one for konto
        /// itself; "201", "201-01" and "201-02" give 2. The prefix is textual, so "2010" also
        /// counts, and any error gives 0.
        /// </summary>
        public static int IleKontPodrzednych(string konto, int symbolProjektu)
        {
            try
            {
                string k2 = konto + "%";
                return baza.PolDajInt("select count(*) from XTPKProjekty where Konto like @0 and SymbolProjektu=@1", k2, DbType.String, k2.Length, symbolProjektu, DbType.Int16, 2) - 1;
            }
            catch { return 0; }
        }

        /// <summary>
        /// Loads konto and every account whose code starts with it. The descending order puts each
        /// subaccount before the shorter code it extends, since a string sorts above its own
        /// prefix.
        /// </summary>
        public static DataSet DajKontaPodrzedne(string konto, int symbolProjektu, DataSet ds)
        {
            string k2 = konto + "%";
            return baza.PolDajDS_DA("select SymbolProjektu OkresO, poziom, konto, nzKonta, nzPelnaKonta, KontoParent, sySlow, Analityka syAnal, statusDopisaniaInt, ksiegowalny, tpKonta, rdKonta, stronaSalda, typsalda, jakieSaldo, walutowe, kartotekaRozr, rozrachunkowe, rodzRozrach, blokada, komentarz512, operZaloz, dataCzasZaloz, oper, dataCzas from XTPKProjekty where Konto like @0 and SymbolProjektu=@1 ORDER BY Konto DESC", "XTPKOpis", ds, k2, DbType.String, k2.Length, symbolProjektu, DbType.Int16, 2);
        }

        public static int IleKontWProjekcie(int symbolProjektu)
        {
            return baza.PolDajInt("select count(*) from XTPKProjekty where SymbolProjektu=@0", symbolProjektu, DbType.Int16, 2);
        }

        public static void UsunKontaProjektu(int symbolProjektu)
        {
            // Follows the same transaction pattern as Usun. All rows of the project are first
            // stamped with the login and time and then deleted, and both statements commit or roll
            // back together.
            baza.OtworzPolaczenie();
            bool czyTrans = baza.OtworzTransakcje();
            try
            {
                baza.PolBezW("update XTPKProjekty set Oper=@0, DataCzas=@1 where SymbolProjektu=@2", upr.Login, DbType.String, upr.Login.Length, DateTime.Now, DbType.DateTime, 4, symbolProjektu, DbType.Int16, 2);
                baza.PolBezW("delete from XTPKProjekty where SymbolProjektu=@0", symbolProjektu, DbType.Int16, 2);
                if (czyTrans)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception e)
            {
                if (czyTrans)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw e;
            }
        }

        /// <summary>
        /// Copies rdKonta, stronaSalda and typsalda to this account and to every account whose code
        /// starts with it by textual prefix. oper and dataCzas are written as they stand, so the
        /// caller sets them first; unlike Usun, this method does not fill them.
        /// </summary>
        public bool ModyfikujSubkontaSyntetyki()
        {
            string k2 = konto + "%";
            baza.PolBezW("update XTPKProjekty set RdKonta=@0, StronaSalda=@1, Typsalda=@2, Oper=@3, DataCzas=@4 where SymbolProjektu=@5 and Konto like @6", rdKonta, DbType.AnsiString, rdKonta.Length, 
				stronaSalda, DbType.AnsiString, stronaSalda.Length, 
				typsalda, DbType.StringFixedLength, 1, oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 4, symbolProjektu, DbType.Int16, 2, k2, DbType.AnsiString, k2.Length);
            return true;
        }

        #endregion
    }
}
