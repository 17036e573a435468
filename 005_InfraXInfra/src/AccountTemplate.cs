/*
 * Maps rows of the XTPKWzorce table (account entries grouped under a template symbol) to
 * AccountTemplate objects and back, and splits and joins account codes into their level pieces.
 * Static query methods fill a caller's DataSet or DataTable through the shared static baza.
 * Instance methods write the object's public fields back with positional @0, @1… parameters.
 * DataRow2XTPKOpis turns a result row into an object, and it and SzukajPozWDT look up the aliases
 * used in the selects (OkresO for SymbolWzorca, syAnal for Analityka). SetBaza must run before any
 * query, and SetUprawnienia before Usun, which reads upr.Login.
 */
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra {
	[Infra.Formy.InitDb][Infra.Formy.InitUpr]
	public class AccountTemplate : IKlasaDziedzinowa {

		/// <summary>
		/// Shared by every instance and static method; it stays null until SetBaza is called, so
		/// any query before that fails.
		/// </summary>
		private static DostepBd baza;
		/// <summary>
		/// Read only by Usun, for the operator login.
		/// </summary>
		private static Uprawnienia upr;

		public static void SetBaza(DostepBd baza1){
			baza = baza1;
		}

		public static void SetUprawnienia(Uprawnienia upr1) {
			upr=upr1;
		}

		public int symbolWzorca = 0;
		public int poziom =0;
		public string konto="";
		public string nzKonta = "";
		public string nzPelnaKonta = "";
		public string kontoParent = "";
		/// <summary>
		/// Dopisz and Modyfikuj write an empty value as NULL.
		/// </summary>
		public string sySlow = "";
		public string syAnal = "";
		public int statusDopisaniaInt = 0;
		public bool ksiegowalny=false;
		public string tpKonta="";
		public string rdKonta="";
		public string stronaSalda = "";
		/// <summary>
		/// The char fields hold one-letter codes. They keep '\0' when a row's value is empty,
		/// because DataRow2XTPKOpis then has no first character to take.
		/// </summary>
		public char typsalda = '\0';
		public char jakieSaldo='\0';
		public bool walutowe=false;
		public char kartotekaRozr='\0';
		public bool rozrachunkowe=false;
		public char rodzRozrach='\0';
		public bool blokada=false;
		public string komentarz512="";
		public string operZaloz = "";
		/// <summary>
		/// Default kept until a row or the constructor sets it; Convert.ToDateTime parses the
		/// string under the current culture.
		/// </summary>
		public DateTime dataCzasZaloz = Convert.ToDateTime("1-1-1753");
		public string oper="";
		public DateTime dataCzas=Convert.ToDateTime("1-1-1753");

		public AccountTemplate(int symbolWzorca, int poziom, string konto, string nzKonta, string nzPelnaKonta, string kontoParent, string sySlow, string syAnal, int statusDopisaniaInt, bool ksiegowalny, string tpKonta, string rdKonta, string stronaSalda, char typsalda, char jakieSaldo, bool walutowe, char kartotekaRozr, bool rozrachunkowe, char rodzRozrach, bool blokada, string komentarz512, string operZaloz, DateTime dataCzasZaloz, string oper, DateTime dataCzas) {
			this.symbolWzorca = symbolWzorca;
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

		public AccountTemplate() {
			//wartixości początkowe ustawiane w definicji zmiennych
		}

		//Pobranie listy wszystkich obiektów
		public static DataSet DajWszystko(DataSet ds) {
			// Reads every entry of every symbol into table XTPKOpis. KontoParent is not selected,
			// so objects built from these rows keep an empty kontoParent.
			baza.PolDajDS_DA("select SymbolWzorca OkresO, poziom, konto, nzKonta, nzPelnaKonta, sySlow, Analityka syAnal, statusDopisaniaInt, ksiegowalny, tpKonta, rdKonta, stronaSalda, typsalda, jakieSaldo, walutowe, kartotekaRozr, rozrachunkowe, rodzRozrach, blokada, komentarz512, operZaloz, dataCzasZaloz, oper, dataCzas from XTPKWzorce",
				"XTPKOpis", ds);
			// The key is the OkresO and Konto pair. Konto matches the konto column because
			// DataTable column names are found case-insensitively. Setting the key throws if the
			// table then holds the same pair twice.
			ds.Tables["XTPKOpis"].PrimaryKey=new DataColumn[]{ds.Tables["XTPKOpis"].Columns["OkresO"], ds.Tables["XTPKOpis"].Columns["Konto"]};
			return ds;
		}

		//Pobranie listy wszystkich obiektów ktore mają satus dopisania manszy bądź równy 0 i konto sa przeciwstawne
		public static DataSet DajWszystkoStatusDopisaniaMniejszyRownyZeroKontaPrzeciwstawne(DataSet ds, int symbolWzorca, string tabela) {
			// Only level 0 entries of one symbol with status at or below 0 are read, and only
			// their code and name, into the caller-named table. No key is set.
			baza.PolDajDS_DA("select konto, \r\nnzKonta \r\nfrom XTPKWzorce where StatusDopisaniaInt <=0 and SymbolWzorca=@0 and Poziom=0",
				tabela, ds,
				symbolWzorca, DbType.Int16, 2
				);
			return ds;
		}

		//Pobranie listy wszystkich obiektów ktore mają satus dopisania manszy bądź równy 0
		public static DataSet DajWszystkoStatusDopisaniaMniejszyRownyZero(DataSet ds, int symbolWzorca) {
			// The CASE branches replace stored codes with display labels: TpKonta 'B' becomes
			// 'Bilansowe' and Walutowe 1 becomes 'Walutowe'. A constant DU column of 0 is added.
			// If these rows were fed to DataRow2XTPKOpis, Walutowe would fail bool.Parse and stay
			// false, and Typsalda 'Statystyczne' would give the char 'S'.
			baza.PolDajDS_DA("select x.SymbolWzorca OkresO, \r\nx.poziom, \r\nx.konto, \r\nx.nzKonta, \r\nx.nzPelnaKonta, \r\nx.sySlow, \r\nx.Analityka syAnal, \r\nx.statusDopisaniaInt, \r\nx.ksiegowalny, \r\nCASE (x.tpKonta) \r\nWHEN 'B' THEN 'Bilansowe'\r\nWHEN 'W' THEN 'Wynikowe'\r\nWHEN 'T' THEN 'Techniczne'\r\nWHEN 'P' THEN 'Pozabilansowe'\r\nELSE x.TpKonta\r\nEND as TpKonta, \r\nCASE (x.rdKonta)\r\nWHEN 'A' THEN 'Aktywne'\r\nWHEN 'P' THEN 'Pasywne'\r\nWHEN 'AP' THEN 'Aktywno Pasywne'\r\nWHEN 'W+' THEN 'Wynikowe przychodowe'\r\nWHEN 'W-' THEN 'Wynikowe kosztowe'\r\nWHEN 'NN' THEN ''\r\nELSE x.RdKonta\r\nEND as RdKonta, \r\nCASE (x.stronaSalda)\r\nWHEN 'WM' THEN 'WN : MA'\r\nELSE x.StronaSalda\r\nEND as StronaSalda, \r\nCASE (x.typsalda)\r\nWHEN 'P' THEN 'Statystyczne'\r\nELSE ''\r\nEND as Typsalda, \r\nCASE (x.jakieSaldo)\r\nWHEN 'D' THEN 'D Dwustronne'\r\nWHEN 'P' THEN 'P Persaldo'\r\nELSE x.JakieSaldo\r\nEND as JakieSaldo, \r\nCASE (x.walutowe)\r\nWHEN 1 THEN 'Walutowe'\r\nELSE ''\r\nEND as Walutowe, \r\nCASE (x.kartotekaRozr)\r\nWHEN 'G' THEN 'G Główna'\r\nWHEN 'P' THEN 'P Podrzędna'\r\nWHEN 'B' THEN 'B Bez rozrachunku'\r\nELSE ''\r\nEND as KartotekaRozr, \r\nCASE (x.rozrachunkowe)\r\nWHEN 1 THEN 'Rozrachunkowe'\r\nELSE ''\r\nEND as Rozrachunkowe, \r\nCASE (x.rodzRozrach)\r\nWHEN 'P' THEN 'P Pełny'\r\nWHEN 'U' THEN 'U Uproszczony'\r\nELSE ''\r\nEND as RodzRozrach, \r\nx.blokada, \r\nx.komentarz512, \r\nx.operZaloz, \r\nx.dataCzasZaloz, \r\nx.oper, \r\nx.dataCzas,\r\n0 as DU\r\nfrom XTPKWzorce x\r\nwhere x.StatusDopisaniaInt<=0 \r\nand x.SymbolWzorca=@0",
				"XTPKOpis", ds, symbolWzorca, DbType.Int16, 2);
			return ds;
		}

		//Pobranie listy wszystkich obiektów konkretnego projektu
		public static DataSet DajWszystkoTPKProjekt(DataSet ds, int symbolWzorca) {
			// Same columns as DajWszystko without sySlow, limited to one symbol and to status at
			// or below 0.
			baza.PolDajDS_DA("select SymbolWzorca OkresO, poziom, konto, nzKonta, nzPelnaKonta, Analityka syAnal, statusDopisaniaInt, ksiegowalny, tpKonta, rdKonta, stronaSalda, typsalda, jakieSaldo, walutowe, kartotekaRozr, rozrachunkowe, rodzRozrach, blokada, komentarz512, operZaloz, dataCzasZaloz, oper, dataCzas from XTPKWzorce where SymbolWzorca=@0 and StatusDopisaniaInt<=0",
				"XTPKOpis", ds,
				symbolWzorca, DbType.Int16, 2
				);
			ds.Tables["XTPKOpis"].PrimaryKey=new DataColumn[]{ds.Tables["XTPKOpis"].Columns["OkresO"], ds.Tables["XTPKOpis"].Columns["Konto"]};
			return ds;
		}

		//Pobranie listy wszystkich obiektów konkretnego projektu
		public static DataSet DajWszystkoSymbolProjektu(DataSet ds, int symbolWzorca) {
			// Like DajWszystkoTPKProjekt but without the status filter, so rows of any status are
			// returned.
			baza.PolDajDS_DA("select SymbolWzorca OkresO, poziom, konto, nzKonta, nzPelnaKonta, Analityka syAnal, statusDopisaniaInt, ksiegowalny, tpKonta, rdKonta, stronaSalda, typsalda, jakieSaldo, walutowe, kartotekaRozr, rozrachunkowe, rodzRozrach, blokada, komentarz512, operZaloz, dataCzasZaloz, oper, dataCzas from XTPKWzorce where SymbolWzorca=@0",
				"XTPKOpis", ds,
				symbolWzorca, DbType.Int16, 2
				);
			ds.Tables["XTPKOpis"].PrimaryKey=new DataColumn[]{ds.Tables["XTPKOpis"].Columns["OkresO"], ds.Tables["XTPKOpis"].Columns["Konto"]};
			return ds;
		}

		//Pobranie listydla konta ktore mają status dopisania manszy bądź równy 0 oraz znajdują sie na konkretnym poziomie
		public static DataSet DajWszystkoStatusDopisaniaMniejszyRownyZeroZNazwaTabeli(DataSet ds, int okresO, string tabela, int poziom) {
			// The symbol is passed in as okresO. The level is bound as Int32 of size 4, while
			// Dopisz writes Poziom as Int16.
			baza.PolDajDS_DA("select konto, KontoParent, NzKonta, NzPelnaKonta, Komentarz512 from XTPKWzorce where StatusDopisaniaInt<=0 and SymbolWzorca=@0 and Poziom=@1",tabela, ds, okresO, DbType.Int16, 2, poziom, DbType.Int32, 4);
			// Konto alone serves as key because the symbol filter leaves entries of one symbol in
			// the table.
			ds.Tables[tabela].PrimaryKey=new DataColumn[]{ds.Tables[tabela].Columns["Konto"]};
			return ds;
		}

		//Pobranie konkretnego obiektu, to tego identyfikatora
		public static AccountTemplate DajObiekt(int symbolWzorca, string konto) {
			// konto must not be null, since its Length sizes the parameter.
			DataTable dt = baza.PolDajDT_DA("select SymbolWzorca OkresO, poziom, konto, nzKonta, nzPelnaKonta, sySlow, Analityka syAnal, statusDopisaniaInt, ksiegowalny, tpKonta, rdKonta, stronaSalda, typsalda, jakieSaldo, walutowe, kartotekaRozr, rozrachunkowe, rodzRozrach, blokada, komentarz512, operZaloz, dataCzasZaloz, oper, dataCzas from XTPKWzorce where SymbolWzorca=@0 AND Konto=@1",
				symbolWzorca, DbType.Int16, 2,
				konto, DbType.AnsiString, konto.Length);
			AccountTemplate xtpk = null;
			// Only the first row is used; with no row the result is null.
			if(dt.Rows.Count>0) xtpk = DataRow2XTPKOpis(dt.Rows[0]);
			return xtpk;
		}

		//sprawdzanie istnienia konta
		public static bool CzyIstnieje(int symbolWzorca, string konto) {
			int w = 0;
			w = baza.PolDajInt("select count(*) from XTPKWzorce where SymbolWzorca=@0 AND Konto=@1",
				symbolWzorca, DbType.Int16, 2,
				konto, DbType.AnsiString, konto.Length);
			return (w>0);
		}

		//Pobranie ostatniego konta na kolejnym poziomie
		public static string DajOstatniSymbol(int symbolWzorca, string konto, char znakR, char znakSepOtw, char znakSepZam) {			
			// Fetches the code itself and every code starting with it, in ascending text order.
			// The parameter size is konto.Length+1 to hold the appended '%'.
			DataTable dt = baza.PolDajDT_DA("select konto Konto, nzkonta NzKonta from XTPKWzorce where SymbolWzorca=@0 AND Konto like @1 order by konto asc",
				symbolWzorca, DbType.Int16, 2,
				konto+"%", DbType.AnsiString, konto.Length+1);
			// The wanted depth is one more than the number of pieces XTPKOpis.Split returns for
			// konto.
			int level = (XTPKOpis.Split(konto, znakR, znakSepOtw, znakSepZam)).Length + 1;
			string wynik = "";
			
			for(int i =0; i<dt.Rows.Count; i++) {
				// Row codes are counted by splitting on znakR alone, with no bracket handling.
				int levelAktualne = (dt.Rows[i]["Konto"].ToString()).Split(new char[]{znakR}).Length;
				if( levelAktualne > level) {
					continue;
				}
				// Each row within the wanted depth overwrites the result, so the last such row in
				// text order wins. Example, if "01" splits into one piece: the depth is 2, and
				// among "01", "01-1", "01-2" and "01-2-1" the last is skipped, giving "01-2 -
				// name". With no children the parent itself is returned; with no rows, an empty
				// string.
				wynik = dt.Rows[i]["Konto"].ToString()+" - "+dt.Rows[i]["NzKonta"].ToString();
			}
			return wynik;
		}

		//Podział konta na analityki
		public static string[] Split(string konto, char znakRozdzielajacy, char znakSeparatoraOtw, char znakSeparatoraZam) {
			// Cuts konto at each znakRozdzielajacy that is not between znakSeparatoraOtw and
			// znakSeparatoraZam. Example with '-', '(' and ')': "01-02(3-4)-5" gives "01",
			// "02(3-4)" and "5", since the dash at index 7 lies inside the brackets.
			// liczbaWynikowa marks where the current piece starts.
			string[] wynik = new string[0];
			string[] tab = new string[0];
			int liczbaWynikowa = 0;
			bool czyWewnatrzSeparatora = false;
			for(int i=0; i<konto.Length; i++){
				if(konto[i] == znakSeparatoraOtw)
				{
					czyWewnatrzSeparatora = true;
				}
				if(konto[i] == znakSeparatoraZam)
				{
					czyWewnatrzSeparatora = false;
				}
				if(konto[i] == znakRozdzielajacy )
				{
					if(!czyWewnatrzSeparatora) {
						tab = wynik;
						// For each cut the array is grown by one and the earlier pieces are copied
						// in.
						wynik = new string[wynik.Length+1];
						tab.CopyTo(wynik, 0); 
						wynik[wynik.Length-1] = konto.Substring(liczbaWynikowa, i-liczbaWynikowa);
						liczbaWynikowa = i+1;
					}
				}
			}
			// The tail after the last cut is always added. An empty konto gives one empty piece,
			// and a trailing separator gives a trailing empty piece.
			tab = wynik;
			wynik = new string[wynik.Length+1];
			tab.CopyTo(wynik, 0); 
			wynik[wynik.Length-1] = konto.Substring(liczbaWynikowa, konto.Length-liczbaWynikowa);
			return wynik;
		}

		//Dopsianie obiektu
		public bool Dopisz() {
			// Each parameter is a value, DbType and size triplet for @0 to @24, in the order of
			// the column list. Strings are sized by their own length, char codes go as
			// fixed-length 1, and an empty sySlow is stored as NULL with size 1. The method
			// returns true whenever the call returns.
			baza.PolBezW("insert into XTPKWzorce(SymbolWzorca, Poziom, Konto, NzKonta, NzPelnaKonta, KontoParent, SySlow, Analityka, StatusDopisaniaInt, Ksiegowalny, TpKonta, RdKonta, StronaSalda, Typsalda, JakieSaldo, Walutowe, KartotekaRozr, Rozrachunkowe, RodzRozrach, Blokada, Komentarz512, OperZaloz, DataCzasZaloz, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24)",
				this.symbolWzorca, DbType.Int16,  2,
				this.poziom, DbType.Int16,  2,
				this.konto, DbType.AnsiString, this.konto.Length,
				this.nzKonta, DbType.AnsiString, this.nzKonta.Length,
				this.nzPelnaKonta, DbType.AnsiString, this.nzPelnaKonta.Length,
				this.kontoParent, DbType.String, this.kontoParent.Length,
				(sySlow=="" ?  (object)DBNull.Value : sySlow), DbType.String, (sySlow=="" ? 1 : sySlow.Length),
				this.syAnal, DbType.AnsiString, this.syAnal.Length,
				this.statusDopisaniaInt, DbType.Int16,  2,
				ksiegowalny,	DbType.Boolean, 1,
				tpKonta, DbType.AnsiString, this.tpKonta.Length,
				rdKonta, DbType.AnsiString, this.rdKonta.Length,
				stronaSalda, DbType.AnsiString, this.stronaSalda.Length,
				typsalda, DbType.StringFixedLength, 1,
				jakieSaldo, DbType.StringFixedLength, 1,
				walutowe,	DbType.Boolean, 1,
				kartotekaRozr, DbType.StringFixedLength, 1,
				rozrachunkowe, DbType.Boolean, 1,
				rodzRozrach, DbType.StringFixedLength, 1,
				blokada,	DbType.Boolean, 1,
				komentarz512, DbType.AnsiString, this.komentarz512.Length,
				operZaloz, DbType.AnsiString, this.operZaloz.Length,
				dataCzasZaloz, DbType.DateTime, 4,
				oper, DbType.AnsiString, this.oper.Length,
				dataCzas, DbType.DateTime, 4);
			return true;
		}
		
		//Modyfikacja obiektu
		public bool Modyfikuj() {
			// The where clause takes the same symbolWzorca and konto as @0 and @2, so the row is
			// found by the current key and the key columns keep their values.
			baza.PolBezW("update XTPKWzorce set SymbolWzorca=@0, Poziom=@1, Konto=@2, NzKonta=@3, NzPelnaKonta=@4, KontoParent=@5, SySlow=@6, Analityka=@7, StatusDopisaniaInt=@8, Ksiegowalny=@9, TpKonta=@10, RdKonta=@11, StronaSalda=@12, Typsalda=@13, JakieSaldo=@14, Walutowe=@15, KartotekaRozr=@16, Rozrachunkowe=@17, RodzRozrach=@18, Blokada=@19, Komentarz512=@20, OperZaloz=@21, DataCzasZaloz=@22, Oper=@23, DataCzas=@24 where SymbolWzorca=@25 and Konto=@26",
				this.symbolWzorca, DbType.Int16,  2,
				this.poziom, DbType.Int16,  2,
				this.konto, DbType.AnsiString, this.konto.Length,
				this.nzKonta, DbType.AnsiString, this.nzKonta.Length,
				this.nzPelnaKonta, DbType.AnsiString, this.nzPelnaKonta.Length,
				this.kontoParent, DbType.String, this.kontoParent.Length,
				(sySlow=="" ?  (object)DBNull.Value : sySlow), DbType.String, (sySlow=="" ? 1 : sySlow.Length),
				this.syAnal, DbType.AnsiString, this.syAnal.Length,
				this.statusDopisaniaInt, DbType.Int16,  2,
				ksiegowalny,	DbType.Boolean, 1,
				tpKonta, DbType.AnsiString, this.tpKonta.Length,
				rdKonta, DbType.AnsiString, this.rdKonta.Length,
				stronaSalda, DbType.AnsiString, this.stronaSalda.Length,
				typsalda, DbType.StringFixedLength, 1,
				jakieSaldo, DbType.StringFixedLength, 1,
				walutowe,	DbType.Boolean, 1,
				kartotekaRozr, DbType.StringFixedLength, 1,
				rozrachunkowe, DbType.Boolean, 1,
				rodzRozrach, DbType.StringFixedLength, 1,
				blokada,	DbType.Boolean, 1,
				komentarz512, DbType.AnsiString, this.komentarz512.Length,
				operZaloz, DbType.AnsiString, this.operZaloz.Length,
				dataCzasZaloz, DbType.DateTime, 4,
				oper, DbType.AnsiString, this.oper.Length,
				dataCzas, DbType.DateTime, 4,
				symbolWzorca, DbType.Int16,  2,
				konto, DbType.AnsiString, this.konto.Length
				);
			return true;
		}
		
		//Usunięcie obiektu
		public bool Usun() {
			// OtworzTransakcje reports whether this call started the transaction. Only then does
			// Usun commit or roll back and close, leaving an outer transaction to its owner.
			baza.OtworzPolaczenie();
			bool czyRozpoczetoWlasnaTransakcje = baza.OtworzTransakcje();
			// The login and current time are stamped on the object before it is written.
			oper = upr.Login;
			dataCzas = DateTime.Now;
			try {
				// The update runs before the delete in the same transaction, so the stamped
				// operator and time reach the row before it is removed. When the transaction is
				// owned here, a failure in either step rolls back both.
				Modyfikuj();
				baza.PolBezW("delete from XTPKWzorce where SymbolWzorca=@0 and Konto=@1 ",
					symbolWzorca, DbType.Int16, 2,
					konto, DbType.AnsiString, konto.Length);			
				if(czyRozpoczetoWlasnaTransakcje) {
					baza.ZamknijTransakcje(true); 
					baza.ZamknijPolaczenie();
				}
			} catch(Exception w) {
				if(czyRozpoczetoWlasnaTransakcje) {
					baza.ZamknijTransakcje(false);
					baza.ZamknijPolaczenie();
				}
				// Rethrown after cleanup, so callers still see the failure.
				throw w;
			}
			return true;
		}

		//Stwórz obiekt na podstawie Datarow
		public static AccountTemplate DataRow2XTPKOpis(DataRow dr) {
			try {
				AccountTemplate xtpkp = new AccountTemplate();
				//symbolWzorca
				try {xtpkp.symbolWzorca = int.Parse(dr["OkresO"].ToString());
				} catch {}
				try {xtpkp.poziom = int.Parse(dr["Poziom"].ToString());
				} catch {}
				try {xtpkp.konto = dr["Konto"].ToString();
				} catch {}
				try {xtpkp.nzKonta = dr["NzKonta"].ToString();
				} catch {}
				try {xtpkp.nzPelnaKonta = dr["NzPelnaKonta"].ToString();
				} catch {}
				try {xtpkp.kontoParent = dr["KontoParent"].ToString();
				} catch {}
				try {xtpkp.sySlow = dr["SySlow"].ToString();
				} catch {}
				try {xtpkp.syAnal = dr["SyAnal"].ToString();
				} catch {}
				try {xtpkp.statusDopisaniaInt = int.Parse(dr["StatusDopisaniaInt"].ToString());
				} catch {}
				// bool.Parse accepts the text True or False; anything else, including an empty
				// cell, leaves the field false.
				try {xtpkp.ksiegowalny = bool.Parse(dr["Ksiegowalny"].ToString());
				} catch {}
				try {xtpkp.tpKonta = dr["TpKonta"].ToString();
				} catch {}
				try {xtpkp.rdKonta = dr["RdKonta"].ToString();
				} catch {}
				try {xtpkp.stronaSalda = dr["StronaSalda"].ToString();
				} catch {}
				try {xtpkp.typsalda = dr["Typsalda"].ToString()[0];
				} catch {}
				try {xtpkp.jakieSaldo = dr["JakieSaldo"].ToString()[0];
				} catch {}
				try {xtpkp.walutowe = bool.Parse(dr["Walutowe"].ToString());
				} catch {}
				try {xtpkp.kartotekaRozr = dr["KartotekaRozr"].ToString()[0];
				} catch {}
				try {xtpkp.rozrachunkowe = bool.Parse(dr["Rozrachunkowe"].ToString());
				} catch {}
				try {xtpkp.rodzRozrach = dr["RodzRozrach"].ToString()[0];
				} catch {}
				try {xtpkp.blokada = bool.Parse(dr["Blokada"].ToString());
				} catch {}
				try {xtpkp.komentarz512 = dr["Komentarz512"].ToString();
				} catch {}
				try {xtpkp.operZaloz = dr["OperZaloz"].ToString();
				} catch {}
				// DateTime.Parse reads the cell's text under the current culture.
				try {xtpkp.dataCzasZaloz = DateTime.Parse(dr["DataCzasZaloz"].ToString());
				} catch {}
				try {xtpkp.oper = dr["Oper"].ToString();
				} catch {}
				try {xtpkp.dataCzas = DateTime.Parse(dr["DataCzas"].ToString());
				} catch {}
				return xtpkp;
			} catch {
				return null;
			}
		}

		/// <summary>
		/// Compares the OkresO alias, as the queries above name the SymbolWzorca column, together
		/// with Konto. It returns -1 for a null object or when no row
		/// matches.
		/// </summary>
		public static int SzukajPozWDT(AccountTemplate x, DataTable dt) {
			if(x!=null) {
				int i = 0;
				// Both sides are compared as text: symbol 5 matches an OkresO cell whose text is
				// "5".
				while((i < dt.Rows.Count) && ((dt.Rows[i]["OkresO"].ToString()!=x.symbolWzorca.ToString()) || (dt.Rows[i]["Konto"].ToString()!=x.konto.ToString()))) {
					i++;
				}
				return (i==dt.Rows.Count? -1: i);
			} else return -1;
		}

		/// <summary>
		/// Linear scan for the first row whose named column's text equals wartKolumny. No match, a
		/// missing column or any exception gives null.
		/// </summary>
		public static AccountTemplate SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt) {
			try {
				int i = 0;
				while((i<dt.Rows.Count) && (dt.Rows[i][nazwaKolumny].ToString()!=wartKolumny)) {
					i++;
				}
				if(i==dt.Rows.Count) return null; else return DataRow2XTPKOpis(dt.Rows[i]);
			} catch {
				return null;
			}
		}

		public IKlasaDziedzinowa I_PobierzObiekt(String klucz){
			return null;
		}
		public bool I_SprawdzPoprawnosc (string klucz) {
			return false;
		}
		public string I_PobierzOpis(string klucz) {
			return "";
		}
		public string I_DajKlucz() {
			return "";
		}

		//Utworzenie pojedynczego wiersza z podanej tablicy konta, z wybranego przedziału
		public static string KontoDoPoziomu(string[] konto, int poziom, char c10ZnakR) {
			string p = "";
			bool b = false;
			for (int i = 0; i <= poziom; i++) {
				if (b) {
					p += c10ZnakR.ToString();
				}
				p += konto[i];
				b = true;
			}
			return p;
		}

		//Utworzenie tabeli z pelna nazwa konta
		public static DataTable NazwaZlozonaKonta(string konto, char znakRozdzielajacy, char znakSeparatoraOtw, char znakSeparatoraZam, int symbolWzorca) {
			// Adds one row per level, holding the code up to that level and its name, so "01-02"
			// gives rows for "01" and "01-02". One DajObiekt query runs per level, and each prefix
			// must exist under the symbol, since the name is read from its result. The three
			// columns are untyped and hold strings.
			string[] tab = XTPKOpis.Split(konto, znakRozdzielajacy, znakSeparatoraOtw, znakSeparatoraZam);
			DataTable dtt = new DataTable("Konta");
			dtt.Columns.Add("Poziom");
			dtt.Columns.Add("Konto");
			dtt.Columns.Add("Nazwa");
			for (int i = 0; i < tab.Length; i++) {
				string p = XTPKOpis.KontoDoPoziomu(tab, i, znakRozdzielajacy);
				AccountTemplate pk = AccountTemplate.DajObiekt(symbolWzorca, p);
				dtt.Rows.Add("Poziom = " + i, p, pk.nzKonta);
			}
			return dtt;
		}

		//Ilość kont podrzędnych dla konta macierzystego
		public static int IleKontPodrzednych(string konto, int symbolWzorca) {
			try {
				string ko = konto+"%";
				// Counts the parent plus all codes beginning with it, then subtracts one. A parent
				// with two children gives 3 - 1 = 2. With no matching row the result is -1, and
				// any exception gives 0.
				return baza.PolDajInt("select count(*) from XTPKWzorce where Konto like @0 and SymbolWzorca=@1",
					ko, DbType.String, ko.Length,
					symbolWzorca, DbType.Int16, 2) - 1;
			} catch {
				return 0;
			}
		}

		//Pobranie kont podrzednych wzgledem konta macierzystego
		public static DataSet DajKontaPodrzedne(string konto, int symbolWzorca, DataSet ds) {
			string ko = konto + "%";
			// The result includes the parent itself. Descending text order puts each code before
			// any shorter code it begins with.
			return baza.PolDajDS_DA("select SymbolWzorca OkresO, poziom, konto, nzKonta, nzPelnaKonta, sySlow, Analityka syAnal, statusDopisaniaInt, ksiegowalny, tpKonta, rdKonta, stronaSalda, typsalda, jakieSaldo, walutowe, kartotekaRozr, rozrachunkowe, rodzRozrach, blokada, komentarz512, operZaloz, dataCzasZaloz, oper, dataCzas from XTPKWzorce where Konto like @0 and SymbolWzorca=@1 ORDER BY Konto DESC",
				"XTPKOpis", ds,
				ko, DbType.String, ko.Length,
				symbolWzorca, DbType.Int16, 2);
		}
	}
}
