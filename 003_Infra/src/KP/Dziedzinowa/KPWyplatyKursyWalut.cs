/*
 * Maps the rows of the KPWyplatyKursyWalut table, one balance-currency rate per payroll list and
 * currency, to objects and back. Every database method goes through the static baza, and the write
 * methods also read upr.Login, so SetBaza and SetUprawnienia must run before any of them. Rows are
 * identified by six key columns: OkresO, RejestrLP, RokObrach, McObrach, NrListy and SyWaluty.
 * Reads turn rows into objects through DataRow2KPWyplatyKursyWalut. Dopisz and Modyfikuj stamp
 * Oper with the current login and DataCzas with the server clock. Usun calls Modyfikuj and then
 * deletes the row.
 */
namespace Infra.KP.Dziedzinowa {
	using System;
	using System.Data;
	using Infra.Standardy;
	using Infra.Bezpieczenstwo;
	using Infra.Bazy;
	using Infra.Typy;
	using Infra.Formy;

	// <uwagi>
	// Tabela z historycznymi kursami walut dla wyplat
	// </uwagi> 
	[InitDb]
	[InitUpr]
	public class KPWyplatyKursyWalut: IKlasaDziedzinowa {
    	
		/// <summary>
		/// Shared by all instances; until SetBaza assigns it, any query method throws
		/// NullReferenceException.
		/// </summary>
		static DostepBd baza;
		/// <summary>
		/// Supplies Login, which Dopisz, Modyfikuj and Usun write to the Oper column, so it must be
		/// set before any write.
		/// </summary>
		static Uprawnienia upr;

		public static void SetBaza(DostepBd baza1) 	{ baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr=upr1;  }

		// Pola obiektu
		public int? okresO = null;
		/// <summary>
		/// Single character, bound as a fixed-length string of size 1.
		/// </summary>
		public char? rejestrLP = null;
		public int? rokObrach = null;
		public int? mcObrach = null;
		public int? nrListy = null;
		public string syWaluty = null;
		public decimal? kursDoWalutyBilansowej = null;
		public DateTime? dataKursu = null;
		public string tKursowBank = null;
		public char? rodzTabeli = null;
		/// <summary>
		/// Filled when read from a row but never sent on write, because the SQL binds upr.Login for
		/// Oper and uses GetDate() for DataCzas instead.
		/// </summary>
		public string oper = null;
		public DateTime? dataCzas = null;

		// Konstruktor
		public KPWyplatyKursyWalut( int? okresO, char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy, string syWaluty, decimal? kursDoWalutyBilansowej, DateTime? dataKursu, string tKursowBank, char? rodzTabeli, string oper, DateTime? dataCzas ) {
			this.okresO = okresO;
			this.rejestrLP = rejestrLP;
			this.rokObrach = rokObrach;
			this.mcObrach = mcObrach;
			this.nrListy = nrListy;
			this.syWaluty = syWaluty;
			this.kursDoWalutyBilansowej = kursDoWalutyBilansowej;
			this.dataKursu = dataKursu;
			this.tKursowBank = tKursowBank;
			this.rodzTabeli = rodzTabeli;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		// Konstruktor pusty
		public KPWyplatyKursyWalut() {
		}

		// Metoda DajWszystko w bazie danych ...
		public static DataSet DajWszystko(DataSet ds) {
			// Loads the whole table into ds under the table name KPWyplatyKursyWalut. The
			// six-column primary key set afterwards lets callers use Rows.Find; setting it throws
			// if the loaded rows hold duplicate keys.
			baza.PolDajDS_DA("select okresO, rejestrLP, rokObrach, mcObrach, nrListy, syWaluty, kursDoWalutyBilansowej, dataKursu, tKursowBank, rodzTabeli, oper, dataCzas from KPWyplatyKursyWalut", "KPWyplatyKursyWalut", ds);
			ds.Tables["KPWyplatyKursyWalut"].PrimaryKey = 
			new DataColumn[] {  
			ds.Tables["KPWyplatyKursyWalut"].Columns["OkresO"], 
			ds.Tables["KPWyplatyKursyWalut"].Columns["RejestrLP"], 
			ds.Tables["KPWyplatyKursyWalut"].Columns["RokObrach"], 
			ds.Tables["KPWyplatyKursyWalut"].Columns["McObrach"], 
			ds.Tables["KPWyplatyKursyWalut"].Columns["NrListy"], 
			ds.Tables["KPWyplatyKursyWalut"].Columns["SyWaluty"]  };
			return ds;
		}

		// Metoda DajObiekt w bazie danych...
		public static KPWyplatyKursyWalut DajObiekt( int? okresO, char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy, 
			string syWaluty) {
			// Each parameter is a triple of value, DbType and size, with Int16 sized 2 and strings
			// sized by their length. A null key field is bound as DBNull, and under standard SQL
			// NULL comparison it matches no row.
			DataTable dt = baza.PolDajDT_DA("select okresO, rejestrLP, rokObrach, mcObrach, nrListy, syWaluty, kursDoWalutyBilansowej, dataKursu, tKursowBank, rodzTabeli, oper, dataCzas from KPWyplatyKursyWalut where OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy=@4 AND SyWaluty=@5", 
				okresO==null?DBNull.Value:(object)okresO, DbType.Int16, okresO==null?1:2, 
				rejestrLP==null?DBNull.Value:(object)rejestrLP, DbType.StringFixedLength, rejestrLP==null?1:1, 
				rokObrach==null?DBNull.Value:(object)rokObrach, DbType.Int16, rokObrach==null?1:2, 
				mcObrach==null?DBNull.Value:(object)mcObrach, DbType.Int16, mcObrach==null?1:2, 
				nrListy==null?DBNull.Value:(object)nrListy, DbType.Int16, nrListy==null?1:2, 
				syWaluty!=null?(object)syWaluty:DBNull.Value, DbType.AnsiString, syWaluty==null?1:syWaluty.Length);
			KPWyplatyKursyWalut obj = null;
			// Only the first row is used; the six-column key is expected to select at most one.
			// Returns null when nothing matches.
			if(dt.Rows.Count>0)
				obj = DataRow2KPWyplatyKursyWalut(dt.Rows[0]);
			return obj;
		}

		// Metoda CzyIstnieje w bazie danych...
		public static bool CzyIstnieje( int? okresO,  char? rejestrLP,  int? rokObrach,  int? mcObrach,  int? nrListy, 
			string syWaluty) {
			int ile = 0;
			// True for any positive count, so duplicates still give true.
			ile = baza.PolDajInt("select count(*) from KPWyplatyKursyWalut where OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy=@4 AND SyWaluty=@5", 
				okresO==null?DBNull.Value:(object)okresO, DbType.Int16, okresO==null?1:2, 
				rejestrLP==null?DBNull.Value:(object)rejestrLP, DbType.StringFixedLength, rejestrLP==null?1:1, 
				rokObrach==null?DBNull.Value:(object)rokObrach, DbType.Int16, rokObrach==null?1:2, 
				mcObrach==null?DBNull.Value:(object)mcObrach, DbType.Int16, mcObrach==null?1:2, 
				nrListy==null?DBNull.Value:(object)nrListy, DbType.Int16, nrListy==null?1:2, 
				syWaluty!=null?(object)syWaluty:DBNull.Value, DbType.AnsiString, syWaluty==null?1:syWaluty.Length);
			return ile > 0;
		}

		// Metoda Dopisz ...
		public bool Dopisz() {
			// @10 is upr.Login and DataCzas comes from GetDate(), so the object's oper and
			// dataCzas are ignored. The rate is wrapped in Paczka with a fixed size of 5.
			baza.PolBezW("insert into KPWyplatyKursyWalut(OkresO, RejestrLP, RokObrach, McObrach, NrListy, SyWaluty, KursDoWalutyBilansowej, DataKursu, TKursowBank, RodzTabeli, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, GetDate())",  
				okresO==null?DBNull.Value:(object)okresO, DbType.Int16, okresO==null?1:2, 
				rejestrLP==null?DBNull.Value:(object)rejestrLP, DbType.StringFixedLength, rejestrLP==null?1:1, 
				rokObrach==null?DBNull.Value:(object)rokObrach, DbType.Int16, rokObrach==null?1:2, 
				mcObrach==null?DBNull.Value:(object)mcObrach, DbType.Int16, mcObrach==null?1:2, 
				nrListy==null?DBNull.Value:(object)nrListy, DbType.Int16, nrListy==null?1:2, 
				syWaluty!=null?(object)syWaluty:DBNull.Value, DbType.AnsiString, syWaluty==null?1:syWaluty.Length, 
				new Paczka( kursDoWalutyBilansowej==null?DBNull.Value:(object)kursDoWalutyBilansowej, 10, 4), DbType.Decimal, 5,
				dataKursu==null?DBNull.Value:(object)dataKursu, DbType.DateTime, dataKursu==null?1:4, 
				tKursowBank!=null?(object)tKursowBank:DBNull.Value, DbType.AnsiString, tKursowBank==null?1:tKursowBank.Length, 
				rodzTabeli==null?DBNull.Value:(object)rodzTabeli, DbType.StringFixedLength, rodzTabeli==null?1:1, 
				upr.Login, DbType.AnsiString, upr.Login.Length
			);
			// Returns true whenever PolBezW returns; no affected-row count is checked.
			return true;
		}

		// Metoda Modyfikuj ...
		public bool Modyfikuj() {
			// The WHERE clause uses the same current key fields as the SET clause, so the update
			// finds the row by the object's present key. Changing a key field on the object
			// therefore targets a different row rather than renaming the old one.
			baza.PolBezW("update KPWyplatyKursyWalut set OkresO=@0, RejestrLP=@1, RokObrach=@2, McObrach=@3, NrListy=@4, SyWaluty=@5, KursDoWalutyBilansowej=@6, DataKursu=@7, TKursowBank=@8, RodzTabeli=@9, Oper=@10, DataCzas=GetDate() where OkresO=@11 and RejestrLP=@12 and RokObrach=@13 and McObrach=@14 and NrListy=@15 and SyWaluty=@16",  
				okresO==null?DBNull.Value:(object)okresO, DbType.Int16, okresO==null?1:2, 
				rejestrLP==null?DBNull.Value:(object)rejestrLP, DbType.StringFixedLength, rejestrLP==null?1:1, 
				rokObrach==null?DBNull.Value:(object)rokObrach, DbType.Int16, rokObrach==null?1:2, 
				mcObrach==null?DBNull.Value:(object)mcObrach, DbType.Int16, mcObrach==null?1:2, 
				nrListy==null?DBNull.Value:(object)nrListy, DbType.Int16, nrListy==null?1:2, 
				syWaluty!=null?(object)syWaluty:DBNull.Value, DbType.AnsiString, syWaluty==null?1:syWaluty.Length, 
				new Paczka( kursDoWalutyBilansowej==null?DBNull.Value:(object)kursDoWalutyBilansowej, 10, 4), DbType.Decimal, 5,
				dataKursu==null?DBNull.Value:(object)dataKursu, DbType.DateTime, dataKursu==null?1:4, 
				tKursowBank!=null?(object)tKursowBank:DBNull.Value, DbType.AnsiString, tKursowBank==null?1:tKursowBank.Length, 
				rodzTabeli==null?DBNull.Value:(object)rodzTabeli, DbType.StringFixedLength, rodzTabeli==null?1:1, 
				upr.Login, DbType.AnsiString, upr.Login.Length, 
				okresO==null?DBNull.Value:(object)okresO, DbType.Int16, okresO==null?1:2, 
				rejestrLP==null?DBNull.Value:(object)rejestrLP, DbType.StringFixedLength, rejestrLP==null?1:1, 
				rokObrach==null?DBNull.Value:(object)rokObrach, DbType.Int16, rokObrach==null?1:2, 
				mcObrach==null?DBNull.Value:(object)mcObrach, DbType.Int16, mcObrach==null?1:2, 
				nrListy==null?DBNull.Value:(object)nrListy, DbType.Int16, nrListy==null?1:2, 
				syWaluty!=null?(object)syWaluty:DBNull.Value, DbType.AnsiString, syWaluty==null?1:syWaluty.Length
			);
			return true;
		}

		// Metoda Usun ...
		// Z ustawieniem pola Oper na biezacego uzytkownika i data-czas
		public bool Usun() {
			// The transaction is committed or rolled back, and the connection closed, here only
			// when czyTran is true; otherwise both are left open for the caller.
			baza.OtworzPolaczenie();
			bool czyTran = baza.OtworzTransakcje();
			// dataCzas is set on the object only; the database value comes from GetDate() inside
			// Modyfikuj.
			oper = upr.Login;
			dataCzas = DateTime.Now;
			try {
				// The update runs first so the row carries the deleting user's login and time just
				// before the delete. Both statements share the transaction, so a failed delete
				// rolls the update back when czyTran is true.
				Modyfikuj();
				baza.PolBezW("delete from KPWyplatyKursyWalut where OkresO=@0 and RejestrLP=@1 and RokObrach=@2 and McObrach=@3 and NrListy=@4 and SyWaluty=@5 ", 
					okresO==null?DBNull.Value:(object)okresO, DbType.Int16, okresO==null?1:2, 
					rejestrLP==null?DBNull.Value:(object)rejestrLP, DbType.StringFixedLength, rejestrLP==null?1:1, 
					rokObrach==null?DBNull.Value:(object)rokObrach, DbType.Int16, rokObrach==null?1:2, 
					mcObrach==null?DBNull.Value:(object)mcObrach, DbType.Int16, mcObrach==null?1:2, 
					nrListy==null?DBNull.Value:(object)nrListy, DbType.Int16, nrListy==null?1:2, 
					syWaluty!=null?(object)syWaluty:DBNull.Value, DbType.AnsiString, syWaluty==null?1:syWaluty.Length
				);
				if(czyTran) {
					baza.ZamknijTransakcje(true);
					baza.ZamknijPolaczenie();
				}
			} catch (Exception ex) {
				if(czyTran) {
					baza.ZamknijTransakcje(false);
					baza.ZamknijPolaczenie();
				}
				// Rethrows after the rollback, so callers still see the failure.
				throw ex;
			}
			return true;
		}

  		// Metoda ustawiajaca pola obiektu na podstawie wiersza DataRow
		public static KPWyplatyKursyWalut DataRow2KPWyplatyKursyWalut(DataRow dr) {
			try {
				// Each field is parsed in its own try block, so one unparsable column stays null
				// while the others are filled. Example: OkresO 5 with DataKursu DBNull gives
				// okresO = 5 and dataKursu = null. Values go through ToString and back, so the
				// decimal and DateTime parsing depends on the current culture.
				KPWyplatyKursyWalut x = new KPWyplatyKursyWalut();
				try {x.okresO = !dr.IsNull("OkresO") ? int.Parse(dr["OkresO"].ToString()) : (int?)null;} catch {}
				// Takes the first character of the text; an empty cell throws inside the try and
				// leaves rejestrLP null.
				try {x.rejestrLP = !dr.IsNull("RejestrLP") ? dr["RejestrLP"].ToString()[0] : (char?)null;} catch {}
				try {x.rokObrach = !dr.IsNull("RokObrach") ? int.Parse(dr["RokObrach"].ToString()) : (int?)null;} catch {}
				try {x.mcObrach = !dr.IsNull("McObrach") ? int.Parse(dr["McObrach"].ToString()) : (int?)null;} catch {}
				try {x.nrListy = !dr.IsNull("NrListy") ? int.Parse(dr["NrListy"].ToString()) : (int?)null;} catch {}
				try {x.syWaluty = !dr.IsNull("SyWaluty") ? dr["SyWaluty"].ToString() : null;} catch {}
				try {x.kursDoWalutyBilansowej = !dr.IsNull("KursDoWalutyBilansowej") ? decimal.Parse(dr["KursDoWalutyBilansowej"].ToString()) : (decimal?)null;} catch {}
				try {x.dataKursu = !dr.IsNull("DataKursu") ? DateTime.Parse(dr["DataKursu"].ToString()) : (DateTime?)null;} catch {}
				try {x.tKursowBank = !dr.IsNull("TKursowBank") ? dr["TKursowBank"].ToString() : null;} catch {}
				try {x.rodzTabeli = !dr.IsNull("RodzTabeli") ? dr["RodzTabeli"].ToString()[0] : (char?)null;} catch {}
				try {x.oper = !dr.IsNull("Oper") ? dr["Oper"].ToString() : null;} catch {}
				try {x.dataCzas = !dr.IsNull("DataCzas") ? DateTime.Parse(dr["DataCzas"].ToString()) : (DateTime?)null;} catch {}
				return x;
			} catch {
				return null;
			}
		}
		
		// <summary>
		// Szuka pozycji wiersza o kluczu zadanego obiektu w wierszach DataTable
		// zwraca -1 jesli nie znajdzie wiersza lub pozycje wiersza jesli znajdzie
		// </summary>
		public static int SzukajPozWDT(KPWyplatyKursyWalut x, DataTable dt) {
			// A linear scan over all rows; each key field is compared as text. Example: okresO 3
			// matches a cell whose text is "3".
			if(x!=null) {
				int i = 0;
				// Compares by text form, so a null field in x matches only an empty cell.
				while(	i<dt.Rows.Count && 
						!(dt.Rows[i]["OkresO"].ToString() == x.okresO.ToString() &&
						dt.Rows[i]["RejestrLP"].ToString() == x.rejestrLP.ToString() &&
						dt.Rows[i]["RokObrach"].ToString() == x.rokObrach.ToString() &&
						dt.Rows[i]["McObrach"].ToString() == x.mcObrach.ToString() &&
						dt.Rows[i]["NrListy"].ToString() == x.nrListy.ToString() &&
						dt.Rows[i]["SyWaluty"].ToString() == (x.syWaluty ?? ""))
					)
					i++;
				// i reaches Rows.Count only when no row matched.
				return i==dt.Rows.Count ? -1 : i; // zwraca pozycje w DataTable
			} else
				return -1;
		}

		// <summary>
		// Szuka obiektu w wierszach DataTable, kluczem jest para (nazwaKolumny, wartoscKolumny)
		// zwraca null jesli nie znajdzie wiersza lub wypelniony obiekt KPWyplatyKursyWalut jesli znajdzie
		// </summary>
		public static KPWyplatyKursyWalut SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt) {
			// Exact, case-sensitive text match, and the first matching row wins. Example:
			// ("SyWaluty", "EUR") returns the first EUR row. An unknown column name throws and is
			// caught, so it returns null just like no match.
			try {
				int i = 0;
				while(	i<dt.Rows.Count && 
						dt.Rows[i][nazwaKolumny].ToString() != wartKolumny
					)
					i++;
				if(i==dt.Rows.Count)
					return null;
				else
					return DataRow2KPWyplatyKursyWalut(dt.Rows[i]);
			} catch {
				return null;
			}
		}



		// Funkcje interfejsu
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz) {
			// Every interface member returns a fixed value and ignores klucz.
			return null;
		}
		public bool I_SprawdzPoprawnosc(string klucz){
			return false;
		}
		public string I_PobierzOpis(string klucz){
			return "";
		}
		public string I_DajKlucz(){
			return "";
		}

		/// <summary>
		/// Reads only the rate, taking non-nullable key values, with the year and month from
		/// rokMiesiac. It returns 0 both when no row exists and when the stored rate is NULL, so a
		/// zero result cannot be told apart from a missing rate. syWaluty must not be null, because
		/// its Length is read to size the parameter.
		/// </summary>
		public static decimal DajKursDoWalutyBilansowej(int okresO, char rejestr, RokMiesiac rokMiesiac, int nrListy, string syWaluty) {
			decimal kursDoWalutyBilansowej;
			const string sql = @"SELECT	KursDoWalutyBilansowej
FROM	KPWyplatyKursyWalut
WHERE	OkresO = @0
	AND	RejestrLP = @1
	AND	RokObrach = @2
	AND	McObrach = @3
	AND	NrListy = @4
	AND	SyWaluty = @5";
			kursDoWalutyBilansowej = 0;
			// Here the register is bound as AnsiStringFixedLength, unlike the StringFixedLength
			// used by the other methods. The using block disposes the reader once the first row
			// has been read.
			using(IDataReader rcd = baza.PolDajDataReader(sql,
				okresO, DbType.Int16, 2,
				rejestr, DbType.AnsiStringFixedLength, 1,
				rokMiesiac.Rok, DbType.Int16, 2,
				rokMiesiac.Miesiac, DbType.Int16, 2,
				nrListy, DbType.Int16, 2,
				syWaluty, DbType.AnsiString, syWaluty.Length)) {
				if(rcd.Read() && !rcd.IsDBNull(0)) {
					kursDoWalutyBilansowej = rcd.GetDecimal(0);
				}
			}
			return kursDoWalutyBilansowej;
		}  // DajKursDoWalutyBilansowej
	}
}
