/*
 * Reads and writes rows of table HBWBImpNag, keyed by Rok, KontoKlucz and ImpNrWb, through an
 * object whose public fields mirror that table's columns. Static queries load rows into a DataSet
 * table named HBWBImpNag, with the three key columns set as its primary key, or into single
 * objects built by DataRow2HBWBImpNag. Instance methods insert, update and delete the row that
 * matches the object's own key. All database work goes through the static DostepBd in baza, and
 * writes take the login from upr, so SetBaza and SetUprawnienia must run before any method that
 * touches the database. A final query totals the HBWBImpDet lines joined to one header.
 */
using System;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1TrueDBGrid;
using Infra.Standardy;
using Infra.Narzedzia;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.XInfra {

	/// <summary>
	/// An instance holds one row, and its Year, kontoKlucz and ImportNumber fields pick the row
	/// that Update and Usun change.
	/// </summary>
	[InitDb]
	[InitUpr]
	public class BankStatementImportHeader : IKlasaDziedzinowa {

		/// <summary>
		/// There is one connection object for the whole class, so every instance and static method
		/// works against whichever DostepBd was last passed to SetBaza.
		/// </summary>
		private static DostepBd baza;
		/// <summary>
		/// Only Login is read from this, and Dopisz and Update write it to Oper; they read its
		/// Length, so a null Login throws.
		/// </summary>
		private static Uprawnienia upr;

		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		/// <summary>
		/// Maps to column Rok, the first key part, and is written as DbType.Int16.
		/// </summary>
		public int? Year = null; 
		public string kontoKlucz = null; 
		/// <summary>
		/// Maps to column ImpNrWb, the third key part.
		/// </summary>
		public long? ImportNumber = null; 
		public long? infraNrWb = null; 
		public DateTime? impDataWB = null; 
		public string impWaluta = null; 
		public long? impIlTran = null; 
		public decimal? impSaldoOtwCredit = null; 
		public decimal? impSaldoOtwDebet = null; 
		public decimal? impSaldoZamCredit = null; 
		public decimal? impSaldoZamDebet = null; 
		public decimal? impPrzychodyWB = null; 
		public decimal? impRozchodyWB = null; 
		public char? impAttr = null; 
		public bool? impBledy = null; 
		public string impOperator = null; 
		public DateTime? impDataO = null; 
		public DateTime? impDataZ = null; 
		public DateTime? impCzasWyk = null; 
		/// <summary>
		/// Maps to column FKKursZakupu. Both rates are written with precision 12 and scale 6, while
		/// the amounts above use scale 2.
		/// </summary>
		public decimal? FxPurchaseRate = null; 
		public decimal? fKKursSprzedazy = null; 
		/// <summary>
		/// VoucherYear and VoucherMonth map to columns FKRok and FKMc.
		/// </summary>
		public int? VoucherYear = null; 
		public int? VoucherMonth = null; 
		public int? okresO = null; 
		public string fKRejestr = null; 
		public string fKNrDowodu = null; 
		public char? fKStatus = null; 
		public string fKOperator = null; 
		public DateTime? fKData = null; 
		/// <summary>
		/// oper and dataCzas are loaded from Oper and DataCzas but never written back. Dopisz and
		/// Update send upr.Login and the server's GetDate() instead.
		/// </summary>
		public string oper = null; 
		public DateTime? dataCzas = null;

		

		public BankStatementImportHeader() { }
		/// <summary>
		/// Copies each argument into the field at the same position. The argument names follow the
		/// column names, so rok fills Year, impNrWb fills ImportNumber, fKKursZakupu fills
		/// FxPurchaseRate, fKRok fills VoucherYear and fKMc fills VoucherMonth.
		/// </summary>
		public BankStatementImportHeader(int? rok,
						  string kontoKlucz,
						  long? impNrWb,
						  long? infraNrWb,
						  DateTime? impDataWB,
						  string impWaluta,
						  long? impIlTran,
						  decimal? impSaldoOtwCredit,
						  decimal? impSaldoOtwDebet,
						  decimal? impSaldoZamCredit,
						  decimal? impSaldoZamDebet,
						  decimal? impPrzychodyWB,
						  decimal? impRozchodyWB,
						  char? impAttr,
						  bool? impBledy,
						  string impOperator,
						  DateTime? impDataO,
						  DateTime? impDataZ,
						  DateTime? impCzasWyk,
						  decimal? fKKursZakupu,
						  decimal? fKKursSprzedazy,
						  int? fKRok,
						  int? fKMc,
						  int? okresO,
						  string fKRejestr,
						  string fKNrDowodu,
						  char? fKStatus,
						  string fKOperator,
						  DateTime? fKData,
						  string oper,
						  DateTime? dataCzas) {

			this.Year = rok; 
			this.kontoKlucz = kontoKlucz; 
			this.ImportNumber = impNrWb; 
			this.infraNrWb = infraNrWb; 
			this.impDataWB = impDataWB; 
			this.impWaluta = impWaluta; 
			this.impIlTran = impIlTran; 
			this.impSaldoOtwCredit = impSaldoOtwCredit; 
			this.impSaldoOtwDebet = impSaldoOtwDebet; 
			this.impSaldoZamCredit = impSaldoZamCredit; 
			this.impSaldoZamDebet = impSaldoZamDebet; 
			this.impPrzychodyWB = impPrzychodyWB; 
			this.impRozchodyWB = impRozchodyWB; 
			this.impAttr = impAttr; 
			this.impBledy = impBledy; 
			this.impOperator = impOperator; 
			this.impDataO = impDataO; 
			this.impDataZ = impDataZ; 
			this.impCzasWyk = impCzasWyk; 
			this.FxPurchaseRate = fKKursZakupu; 
			this.fKKursSprzedazy = fKKursSprzedazy; 
			this.VoucherYear = fKRok; 
			this.VoucherMonth = fKMc; 
			this.okresO = okresO; 
			this.fKRejestr = fKRejestr; 
			this.fKNrDowodu = fKNrDowodu; 
			this.fKStatus = fKStatus; 
			this.fKOperator = fKOperator; 
			this.fKData = fKData; 
			this.oper = oper; 
			this.dataCzas = dataCzas;
		}

		/// <summary>
		/// Fills table HBWBImpNag of ds with every row and returns the same ds. The key columns are
		/// fetched as rok, kontoKlucz and impNrWb, and looking them up as Rok, KontoKlucz and
		/// ImpNrWb still works because DataColumnCollection falls back to a case-insensitive name
		/// match.
		/// </summary>
		public static DataSet GetAll(DataSet ds) {
			baza.PolDajDS_DA("select rok, kontoKlucz, impNrWb, infraNrWb, impDataWB, impWaluta, impIlTran, impSaldoOtwCredit, impSaldoOtwDebet, impSaldoZamCredit, impSaldoZamDebet, impPrzychodyWB, impRozchodyWB, impAttr, impBledy, impOperator, impDataO, impDataZ, impCzasWyk, fKKursZakupu, fKKursSprzedazy, fKRok, fKMc, okresO, fKRejestr, fKNrDowodu, fKStatus, fKOperator, fKData, oper, dataCzas from HBWBImpNag", "HBWBImpNag", ds);
			// This key lets callers use Rows.Find with the three key values. Setting it throws if
			// the loaded rows repeat a key or hold a null in a key column.
			ds.Tables["HBWBImpNag"].PrimaryKey = new DataColumn[3] {
                                    ds.Tables["HBWBImpNag"].Columns["Rok"],  
                                    ds.Tables["HBWBImpNag"].Columns["KontoKlucz"],  
                                    ds.Tables["HBWBImpNag"].Columns["ImpNrWb"] };
			return ds;
		}

		/// <summary>
		/// Each parameter is passed as a value, DbType, size triple, and a null key part becomes
		/// DBNull with size 1; for example, rok 7 goes as 7, Int16, 2. Because the WHERE clause
		/// compares with =, a null key part matches no row under standard SQL null rules, and the
		/// method then returns null.
		/// </summary>
		public static BankStatementImportHeader GetByKey(int? rok, string kontoKlucz, long? impNrWb) {
			DataTable dt = baza.PolDajDT_DA("select rok, kontoKlucz, impNrWb, infraNrWb, impDataWB, impWaluta, impIlTran, impSaldoOtwCredit, impSaldoOtwDebet, impSaldoZamCredit, impSaldoZamDebet, impPrzychodyWB, impRozchodyWB, impAttr, impBledy, impOperator, impDataO, impDataZ, impCzasWyk, fKKursZakupu, fKKursSprzedazy, fKRok, fKMc, okresO, fKRejestr, fKNrDowodu, fKStatus, fKOperator, fKData, oper, dataCzas from HBWBImpNag where Rok=@0 AND KontoKlucz=@1 AND ImpNrWb=@2", 
											rok == null ? (object) DBNull.Value : rok, DbType.Int16, rok == null ? 1 : 2, 
											kontoKlucz == null ? (object) DBNull.Value : kontoKlucz, DbType.AnsiString, kontoKlucz == null ? 1 : kontoKlucz.Length, 
											impNrWb == null ? (object) DBNull.Value : impNrWb, DbType.Int64, impNrWb == null ? 1 : 8);
			BankStatementImportHeader x = null;
			// Only the first row is used, and DataRow2HBWBImpNag may itself return null.
			if (dt.Rows.Count > 0) x = DataRow2HBWBImpNag(dt.Rows[0]);
			return x;
		}

		/// <summary>
		/// Takes the same parameters as GetByKey but only counts matching rows, so no object is
		/// built.
		/// </summary>
		public static bool CzyIstnieje(int? rok, string kontoKlucz, long? impNrWb) {
			int i = 0; 
			i = baza.PolDajInt("select count(*) from HBWBImpNag where Rok=@0 AND KontoKlucz=@1 AND ImpNrWb=@2", 
								rok == null ? (object) DBNull.Value : rok, DbType.Int16, rok == null ? 1 : 2, 
								kontoKlucz == null ? (object) DBNull.Value : kontoKlucz, DbType.AnsiString, kontoKlucz == null ? 1 : kontoKlucz.Length, 
								impNrWb == null ? (object) DBNull.Value : impNrWb, DbType.Int64, impNrWb == null ? 1 : 8);
			return i > 0;
		}

		public bool Dopisz() {
			baza.PolBezW("insert into HBWBImpNag(Rok, KontoKlucz, ImpNrWb, InfraNrWb, ImpDataWB, ImpWaluta, ImpIlTran, ImpSaldoOtwCredit, ImpSaldoOtwDebet, ImpSaldoZamCredit, ImpSaldoZamDebet, ImpPrzychodyWB, ImpRozchodyWB, ImpAttr, ImpBledy, ImpOperator, ImpDataO, ImpDataZ, ImpCzasWyk, FKKursZakupu, FKKursSprzedazy, FKRok, FKMc, OkresO, FKRejestr, FKNrDowodu, FKStatus, FKOperator, FKData, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25, @26, @27, @28, @29, GetDate())", 
									Year == null ? (object) DBNull.Value : Year, DbType.Int16, Year == null ? 1 : 2, 
									kontoKlucz == null ? (object) DBNull.Value : kontoKlucz, DbType.AnsiString, kontoKlucz == null ? 1 : kontoKlucz.Length, 
									ImportNumber == null ? (object) DBNull.Value : ImportNumber, DbType.Int64, ImportNumber == null ? 1 : 8, 
									infraNrWb == null ? (object) DBNull.Value : infraNrWb, DbType.Int64, infraNrWb == null ? 1 : 8, 
									impDataWB == null ? (object) DBNull.Value : impDataWB, DbType.DateTime, impDataWB == null ? 1 : 4, 
									impWaluta == null ? (object) DBNull.Value : impWaluta, DbType.AnsiString, impWaluta == null ? 1 : impWaluta.Length, 
									impIlTran == null ? (object) DBNull.Value : impIlTran, DbType.Int64, impIlTran == null ? 1 : 8, 
									new DecimalParameter(impSaldoOtwCredit == null ? (object) DBNull.Value : impSaldoOtwCredit, 12, 2), DbType.Decimal, 5, 
									new DecimalParameter(impSaldoOtwDebet == null ? (object) DBNull.Value : impSaldoOtwDebet, 12, 2), DbType.Decimal, 5, 
									new DecimalParameter(impSaldoZamCredit == null ? (object) DBNull.Value : impSaldoZamCredit, 12, 2), DbType.Decimal, 5, 
									new DecimalParameter(impSaldoZamDebet == null ? (object) DBNull.Value : impSaldoZamDebet, 12, 2), DbType.Decimal, 5, 
									new DecimalParameter(impPrzychodyWB == null ? (object) DBNull.Value : impPrzychodyWB, 12, 2), DbType.Decimal, 5, 
									new DecimalParameter(impRozchodyWB == null ? (object) DBNull.Value : impRozchodyWB, 12, 2), DbType.Decimal, 5, 
									impAttr == null ? (object) DBNull.Value : impAttr, DbType.StringFixedLength, impAttr == null ? 1 : 1, 
									impBledy == null ? (object) DBNull.Value : impBledy, DbType.Boolean, impBledy == null ? 1 : 1, 
									impOperator == null ? (object) DBNull.Value : impOperator, DbType.AnsiString, impOperator == null ? 1 : impOperator.Length, 
									impDataO == null ? (object) DBNull.Value : impDataO, DbType.DateTime, impDataO == null ? 1 : 4, 
									impDataZ == null ? (object) DBNull.Value : impDataZ, DbType.DateTime, impDataZ == null ? 1 : 4, 
									impCzasWyk == null ? (object) DBNull.Value : impCzasWyk, DbType.DateTime, impCzasWyk == null ? 1 : 4, 
									new DecimalParameter(FxPurchaseRate == null ? (object) DBNull.Value : FxPurchaseRate, 12, 6), DbType.Decimal, 5, 
									new DecimalParameter(fKKursSprzedazy == null ? (object) DBNull.Value : fKKursSprzedazy, 12, 6), DbType.Decimal, 5, 
									VoucherYear == null ? (object) DBNull.Value : VoucherYear, DbType.Int16, VoucherYear == null ? 1 : 2, 
									VoucherMonth == null ? (object) DBNull.Value : VoucherMonth, DbType.Int16, VoucherMonth == null ? 1 : 2, 
									okresO == null ? (object) DBNull.Value : okresO, DbType.Int16, okresO == null ? 1 : 2, 
									fKRejestr == null ? (object) DBNull.Value : fKRejestr, DbType.AnsiString, fKRejestr == null ? 1 : fKRejestr.Length, 
									fKNrDowodu == null ? (object) DBNull.Value : fKNrDowodu, DbType.AnsiString, fKNrDowodu == null ? 1 : fKNrDowodu.Length, 
									fKStatus == null ? (object) DBNull.Value : fKStatus, DbType.StringFixedLength, fKStatus == null ? 1 : 1, 
									fKOperator == null ? (object) DBNull.Value : fKOperator, DbType.AnsiString, fKOperator == null ? 1 : fKOperator.Length,
									fKData == null ? (object) DBNull.Value : fKData, DbType.DateTime, fKData == null ? 1 : 4, 
									upr.Login, DbType.AnsiString, upr.Login.Length);
			return true;
		}

		public bool Update() {
			baza.PolBezW("update HBWBImpNag set Rok=@0, KontoKlucz=@1, ImpNrWb=@2, InfraNrWb=@3, ImpDataWB=@4, ImpWaluta=@5, ImpIlTran=@6, ImpSaldoOtwCredit=@7, ImpSaldoOtwDebet=@8, ImpSaldoZamCredit=@9, ImpSaldoZamDebet=@10, ImpPrzychodyWB=@11, ImpRozchodyWB=@12, ImpAttr=@13, ImpBledy=@14, ImpOperator=@15, ImpDataO=@16, ImpDataZ=@17, ImpCzasWyk=@18, FKKursZakupu=@19, FKKursSprzedazy=@20, FKRok=@21, FKMc=@22, OkresO=@23, FKRejestr=@24, FKNrDowodu=@25, FKStatus=@26, FKOperator=@27, FKData=@28, Oper=@29, DataCzas=GetDate() where Rok=@30 and KontoKlucz=@31 and ImpNrWb=@32", 
									Year == null ? (object) DBNull.Value : Year, DbType.Int16, Year == null ? 1 : 2, 
									kontoKlucz == null ? (object) DBNull.Value : kontoKlucz, DbType.AnsiString, kontoKlucz == null ? 1 : kontoKlucz.Length, 
									ImportNumber == null ? (object) DBNull.Value : ImportNumber, DbType.Int64, ImportNumber == null ? 1 : 8, 
									infraNrWb == null ? (object) DBNull.Value : infraNrWb, DbType.Int64, infraNrWb == null ? 1 : 8, 
									impDataWB == null ? (object) DBNull.Value : impDataWB, DbType.DateTime, impDataWB == null ? 1 : 4, 
									impWaluta == null ? (object) DBNull.Value : impWaluta, DbType.AnsiString, impWaluta == null ? 1 : impWaluta.Length, 
									impIlTran == null ? (object) DBNull.Value : impIlTran, DbType.Int64, impIlTran == null ? 1 : 8, 
									new DecimalParameter(impSaldoOtwCredit == null ? (object) DBNull.Value : impSaldoOtwCredit, 12, 2), DbType.Decimal, 5, 
									new DecimalParameter(impSaldoOtwDebet == null ? (object) DBNull.Value : impSaldoOtwDebet, 12, 2), DbType.Decimal, 5, 
									new DecimalParameter(impSaldoZamCredit == null ? (object) DBNull.Value : impSaldoZamCredit, 12, 2), DbType.Decimal, 5, 
									new DecimalParameter(impSaldoZamDebet == null ? (object) DBNull.Value : impSaldoZamDebet, 12, 2), DbType.Decimal, 5, 
									new DecimalParameter(impPrzychodyWB == null ? (object) DBNull.Value : impPrzychodyWB, 12, 2), DbType.Decimal, 5, 
									new DecimalParameter(impRozchodyWB == null ? (object) DBNull.Value : impRozchodyWB, 12, 2), DbType.Decimal, 5, 
									impAttr == null ? (object) DBNull.Value : impAttr, DbType.StringFixedLength, impAttr == null ? 1 : 1, 
									impBledy == null ? (object) DBNull.Value : impBledy, DbType.Boolean, impBledy == null ? 1 : 1, 
									impOperator == null ? (object) DBNull.Value : impOperator, DbType.AnsiString, impOperator == null ? 1 : impOperator.Length, 
									impDataO == null ? (object) DBNull.Value : impDataO, DbType.DateTime, impDataO == null ? 1 : 4, 
									impDataZ == null ? (object) DBNull.Value : impDataZ, DbType.DateTime, impDataZ == null ? 1 : 4, 
									impCzasWyk == null ? (object) DBNull.Value : impCzasWyk, DbType.DateTime, impCzasWyk == null ? 1 : 4, 
									new DecimalParameter(FxPurchaseRate == null ? (object) DBNull.Value : FxPurchaseRate, 12, 6), DbType.Decimal, 5, 
									new DecimalParameter(fKKursSprzedazy == null ? (object) DBNull.Value : fKKursSprzedazy, 12, 6), DbType.Decimal, 5, 
									VoucherYear == null ? (object) DBNull.Value : VoucherYear, DbType.Int16, VoucherYear == null ? 1 : 2, 
									VoucherMonth == null ? (object) DBNull.Value : VoucherMonth, DbType.Int16, VoucherMonth == null ? 1 : 2, 
									okresO == null ? (object) DBNull.Value : okresO, DbType.Int16, okresO == null ? 1 : 2, 
									fKRejestr == null ? (object) DBNull.Value : fKRejestr, DbType.AnsiString, fKRejestr == null ? 1 : fKRejestr.Length, 
									fKNrDowodu == null ? (object) DBNull.Value : fKNrDowodu, DbType.AnsiString, fKNrDowodu == null ? 1 : fKNrDowodu.Length, 
									fKStatus == null ? (object) DBNull.Value : fKStatus, DbType.StringFixedLength, fKStatus == null ? 1 : 1, 
									fKOperator == null ? (object) DBNull.Value : fKOperator, DbType.AnsiString, fKOperator == null ? 1 : fKOperator.Length,
									fKData == null ? (object) DBNull.Value : fKData, DbType.DateTime, fKData == null ? 1 : 4, 
									upr.Login, DbType.AnsiString, upr.Login.Length, 
									Year == null ? (object) DBNull.Value : Year, DbType.Int16, Year == null ? 1 : 2, 
									kontoKlucz == null ? (object) DBNull.Value : kontoKlucz, DbType.AnsiString, kontoKlucz == null ? 1 : kontoKlucz.Length, 
									ImportNumber == null ? (object) DBNull.Value : ImportNumber, DbType.Int64, ImportNumber == null ? 1 : 8);
			return true;
		}

		/// <summary>
		/// Deletes this object's row inside one transaction. The commit or rollback, and the
		/// connection close, happen only when OtworzTransakcje returned true. On an exception, the
		/// rollback covers both the stamping Update and the delete before the exception is
		/// rethrown.
		/// </summary>
		public bool Usun() {
			baza.OtworzPolaczenie();
			bool trans = baza.OtworzTransakcje();
			// These in-memory values mirror the stamp that Update writes, but Update itself uses
			// upr.Login and GetDate(), not these fields.
			oper = upr.Login;
			dataCzas = DateTime.Now;
			try {
				// Runs before the delete, so the row carries the current login and server time at
				// the moment it is removed.
				Update();
				baza.PolBezW("delete from HBWBImpNag where Rok=@0 and KontoKlucz=@1 and ImpNrWb=@2 ", 
												Year == null ? (object) DBNull.Value : Year, DbType.Int16, Year == null ? 1 : 2, 
												kontoKlucz == null ? (object) DBNull.Value : kontoKlucz, DbType.AnsiString, kontoKlucz == null ? 1 : kontoKlucz.Length, 
												ImportNumber == null ? (object) DBNull.Value : ImportNumber, DbType.Int64, ImportNumber == null ? 1 : 8);
				if (trans) { baza.ZamknijTransakcje(true); baza.ZamknijPolaczenie(); }
			}
			catch (Exception ex) {
				if (trans) { baza.ZamknijTransakcje(false); baza.ZamknijPolaczenie(); }
				throw ex;
			}
			return true;
		}
 
		/// <summary>
		/// Builds an object from a DataRow by turning each cell into text and parsing it back. A
		/// DBNull cell gives null. Each field has its own try, so a missing column or a value that
		/// fails to parse leaves just that field null while the rest still load.
		/// </summary>
		public static BankStatementImportHeader DataRow2HBWBImpNag(DataRow dr) {
			try {
				BankStatementImportHeader x = new BankStatementImportHeader();
				try { x.Year = dr.IsNull("Rok") == true ? (int?) null : int.Parse(dr["Rok"].ToString()); } 
				catch { } 
				try { x.kontoKlucz = dr.IsNull("KontoKlucz") == true ? null : dr["KontoKlucz"].ToString(); } 
				catch { } 
				try { x.ImportNumber = dr.IsNull("ImpNrWb") == true ? (long?) null : long.Parse(dr["ImpNrWb"].ToString()); } 
				catch { } 
				try { x.infraNrWb = dr.IsNull("InfraNrWb") == true ? (long?) null : long.Parse(dr["InfraNrWb"].ToString()); } 
				catch { } 
				// DateTime.ToString() drops fractions of a second, so a stored 10:15:30.750 comes
				// back as 10:15:30. The same holds for every DateTime field below.
				try { x.impDataWB = dr.IsNull("ImpDataWB") == true ? (DateTime?) null : DateTime.Parse(dr["ImpDataWB"].ToString()); } 
				catch { } 
				try { x.impWaluta = dr.IsNull("ImpWaluta") == true ? null : dr["ImpWaluta"].ToString(); } 
				catch { } 
				try { x.impIlTran = dr.IsNull("ImpIlTran") == true ? (long?) null : long.Parse(dr["ImpIlTran"].ToString()); } 
				catch { } 
				try { x.impSaldoOtwCredit = dr.IsNull("ImpSaldoOtwCredit") == true ? (decimal?) null : decimal.Parse(dr["ImpSaldoOtwCredit"].ToString()); } 
				catch { } 
				try { x.impSaldoOtwDebet = dr.IsNull("ImpSaldoOtwDebet") == true ? (decimal?) null : decimal.Parse(dr["ImpSaldoOtwDebet"].ToString()); } 
				catch { } 
				try { x.impSaldoZamCredit = dr.IsNull("ImpSaldoZamCredit") == true ? (decimal?) null : decimal.Parse(dr["ImpSaldoZamCredit"].ToString()); } 
				catch { } 
				try { x.impSaldoZamDebet = dr.IsNull("ImpSaldoZamDebet") == true ? (decimal?) null : decimal.Parse(dr["ImpSaldoZamDebet"].ToString()); } 
				catch { } 
				try { x.impPrzychodyWB = dr.IsNull("ImpPrzychodyWB") == true ? (decimal?) null : decimal.Parse(dr["ImpPrzychodyWB"].ToString()); } 
				catch { } 
				try { x.impRozchodyWB = dr.IsNull("ImpRozchodyWB") == true ? (decimal?) null : decimal.Parse(dr["ImpRozchodyWB"].ToString()); } 
				catch { } 
				// Only the first character of the text is kept, so "AB" gives 'A'. An empty string
				// throws inside the try and leaves impAttr null.
				try { x.impAttr = dr.IsNull("ImpAttr") == true ? (char?) null : dr["ImpAttr"].ToString()[0]; } 
				catch { } 
				// bool.Parse accepts the True or False text that a Boolean cell produces; any
				// other text leaves impBledy null.
				try { x.impBledy = dr.IsNull("ImpBledy") == true ? (bool?) null : bool.Parse(dr["ImpBledy"].ToString()); } 
				catch { } 
				try { x.impOperator = dr.IsNull("ImpOperator") == true ? null : dr["ImpOperator"].ToString(); } 
				catch { } 
				try { x.impDataO = dr.IsNull("ImpDataO") == true ? (DateTime?) null : DateTime.Parse(dr["ImpDataO"].ToString()); } 
				catch { } 
				try { x.impDataZ = dr.IsNull("ImpDataZ") == true ? (DateTime?) null : DateTime.Parse(dr["ImpDataZ"].ToString()); } 
				catch { } 
				try { x.impCzasWyk = dr.IsNull("ImpCzasWyk") == true ? (DateTime?) null : DateTime.Parse(dr["ImpCzasWyk"].ToString()); } 
				catch { } 
				try { x.FxPurchaseRate = dr.IsNull("FKKursZakupu") == true ? (decimal?) null : decimal.Parse(dr["FKKursZakupu"].ToString()); } 
				catch { } 
				try { x.fKKursSprzedazy = dr.IsNull("FKKursSprzedazy") == true ? (decimal?) null : decimal.Parse(dr["FKKursSprzedazy"].ToString()); } 
				catch { } 
				try { x.VoucherYear = dr.IsNull("FKRok") == true ? (int?) null : int.Parse(dr["FKRok"].ToString()); } 
				catch { } 
				try { x.VoucherMonth = dr.IsNull("FKMc") == true ? (int?) null : int.Parse(dr["FKMc"].ToString()); } 
				catch { } 
				try { x.okresO = dr.IsNull("OkresO") == true ? (int?) null : int.Parse(dr["OkresO"].ToString()); } 
				catch { } 
				try { x.fKRejestr = dr.IsNull("FKRejestr") == true ? null : dr["FKRejestr"].ToString(); } 
				catch { } 
				try { x.fKNrDowodu = dr.IsNull("FKNrDowodu") == true ? null : dr["FKNrDowodu"].ToString(); } 
				catch { } 
				try { x.fKStatus = dr.IsNull("FKStatus") == true ? (char?) null : dr["FKStatus"].ToString()[0]; } 
				catch { } 
				try { x.fKOperator = dr.IsNull("FKOperator") == true ? null : dr["FKOperator"].ToString(); } 
				catch { } 
				try { x.fKData = dr.IsNull("FKData") == true ? (DateTime?) null : DateTime.Parse(dr["FKData"].ToString()); } 
				catch { } 
				try { x.oper = dr.IsNull("Oper") == true ? null : dr["Oper"].ToString(); } 
				catch { } 
				try { x.dataCzas = dr.IsNull("DataCzas") == true ? (DateTime?) null : DateTime.Parse(dr["DataCzas"].ToString()); } 
				catch { } 
				 

				return x;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Returns the index of the first row whose Rok, KontoKlucz and ImpNrWb text equals the key
		/// of x, or -1 when no row does or x is null. The comparison is on strings, so Year 12
		/// matches a Rok cell of 12 through "12". A null Year gives "", which matches a DBNull cell
		/// because its ToString is also empty.
		/// </summary>
		public static int FindPositionInTable(BankStatementImportHeader x, DataTable dt) {
			if (x != null) {
				int i = 0;
				while ((i < dt.Rows.Count) && 
					   (	(dt.Rows[i]["Rok"].ToString() != x.Year.ToString()) || 
							(dt.Rows[i]["KontoKlucz"].ToString() != x.kontoKlucz.ToString()) || 
							(dt.Rows[i]["ImpNrWb"].ToString() != x.ImportNumber.ToString()))
					  ) { i++; }
				// i equals Rows.Count only when the scan ran past the last row without a match.
				return i == dt.Rows.Count ? -1 : i;
			} 
			else return -1;
		}

		/// <summary>
		/// Returns an object for the first row whose nazwaKolumny cell, as text, equals
		/// wartKolumny, or null when no row matches. Any exception, such as an unknown column name
		/// or a null dt, also gives null.
		/// </summary>
		public static BankStatementImportHeader FindByColumn(string nazwaKolumny, string wartKolumny, DataTable dt) {
			try {
				int i = 0;
				while ((i < dt.Rows.Count) && (dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)) { i++; }
				return i == dt.Rows.Count ? null : DataRow2HBWBImpNag(dt.Rows[i]);
			}
			catch { return null; }
		}

		public IKlasaDziedzinowa I_PobierzObiekt(string klucz){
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
		/// Loads the rows of one account whose ImpDataWB lies between dataOd and dataDo, with both
		/// ends included by BETWEEN, ordered by highest import number first. If ImpDataWB holds a
		/// time of day, a dataDo at midnight leaves out later rows from that day. kontoklucz must
		/// not be null, because its Length sizes the parameter.
		/// </summary>
		public static DataSet DajWszystkoDatyKonto(DateTime dataOd, DateTime dataDo, string kontoklucz, DataSet ds) {
			baza.PolDajDS_DA("select rok, kontoKlucz, impNrWb, infraNrWb, impDataWB, impWaluta, impIlTran, impSaldoOtwCredit, impSaldoOtwDebet, impSaldoZamCredit, impSaldoZamDebet, impPrzychodyWB, impRozchodyWB, impAttr, impBledy, impOperator, impDataO, impDataZ, impCzasWyk, fKKursZakupu, fKKursSprzedazy, fKRok, fKMc, okresO, fKRejestr, fKNrDowodu, fKStatus, fKOperator, fKData, oper, dataCzas from HBWBImpNag where ImpDataWB BETWEEN @0 AND @1 and kontoklucz = @2 order by impNrWb desc", "HBWBImpNag", ds,
												dataOd, DbType.DateTime, 4, dataDo, DbType.DateTime, 4, kontoklucz, DbType.String, kontoklucz.Length);
			// Sets the same primary key as GetAll, so Rows.Find works on the result.
			ds.Tables["HBWBImpNag"].PrimaryKey = new DataColumn[3] {
                                    ds.Tables["HBWBImpNag"].Columns["Rok"],  
                                    ds.Tables["HBWBImpNag"].Columns["KontoKlucz"],  
                                    ds.Tables["HBWBImpNag"].Columns["ImpNrWb"] };
			return ds;
		}

		/// <summary>
		/// Loads full rows whose OkresO, FKRok, FKMc and FKNrDowodu all equal the arguments, so
		/// several headers can come back. dowodNr must not be null, because its Length sizes the
		/// parameter.
		/// </summary>
		public static DataSet DajWszystkoDlaDowodu(int okresO, int rok, int mies, string dowodNr, DataSet ds) {

			string cmd1 =
			"SELECT    *\r\n" +
			"FROM    HBWBImpNag\r\n" +
			"WHERE   OkresO = @0\r\n" +
			"    AND FKRok = @1\r\n" +
			"    AND FKMc = @2\r\n" +
			"    AND FKNrDowodu = @3";

			// The parameters go as one object array of value, DbType, size triples, in @0 to @3
			// order.
			baza.PolDajDS_DA(cmd1, "HBWBImpNag", ds, new object[] {
                okresO, DbType.Int16, 2,
                rok, DbType.Int16, 2,
                mies, DbType.Int16, 2,
                dowodNr, DbType.AnsiString, dowodNr.Length                
            });

			// Setting the key throws if two loaded rows share Rok, KontoKlucz and ImpNrWb or if a
			// key cell is null.
			ds.Tables["HBWBImpNag"].PrimaryKey = new DataColumn[3] {
                ds.Tables["HBWBImpNag"].Columns["Rok"],  
                ds.Tables["HBWBImpNag"].Columns["KontoKlucz"],  
                ds.Tables["HBWBImpNag"].Columns["ImpNrWb"] };
			return ds;
		}

		/// <summary>
		/// Totals the HBWBImpDet lines of one header, joined on Rok, KontoKlucz and ImpNrWb and
		/// grouped by header currency and det.ImpStrona. Each tuple holds the currency, ImpStrona,
		/// the sum of ImpKwotaPLN and the sum of ImpKwotaWAL. When the key matches one header, the
		/// currency is the same in every tuple, so there is one tuple per distinct ImpStrona; lines
		/// on two sides, for example, give two tuples. A header with no lines gives an empty array.
		/// </summary>
		public static Tuple<string, string, decimal, decimal>[] DajObrotyWyciaguBankowego(int rok, string kontoKlucz, long impNrWb) {

			string cmd =
				"SELECT	nag.ImpWaluta, det.ImpStrona, SUM(det.ImpKwotaPLN) KwotaPLN, SUM(det.ImpKwotaWAL) KwotaWal\r\n" +
				"FROM	HBWBImpNag nag\r\n" +
				"INNER JOIN HBWBImpDet det\r\n" +
				"	ON	nag.Rok = det.Rok\r\n" +
				"	AND nag.KontoKlucz = det.KontoKlucz\r\n" +
				"	AND	nag.ImpNrWb = det.ImpNrWB\r\n" +
				"WHERE	nag.Rok = @0\r\n" +
				"	AND	nag.KontoKlucz = @1\r\n" +
				"	AND	nag.ImpNrWB = @2\r\n" +
				"GROUP BY nag.ImpWaluta, det.ImpStrona";

			var L = new System.Collections.Generic.List<Tuple<string, string, decimal, decimal>>();

			// The using block disposes the reader even if a read throws. Here rok is sent as
			// Int32.
			using(var rdr = baza.PolDajDataReader(cmd, rok, DbType.Int32, 4,
														kontoKlucz, DbType.AnsiString, kontoKlucz.Length,
														impNrWb, DbType.Int64, 8)) {
				while(rdr.Read()) {
					// GetString and GetDecimal throw on DBNull, so ImpWaluta and ImpStrona must be
					// set. Each group also needs at least one non-null amount, because SUM over
					// only nulls is NULL.
					L.Add(new Tuple<string, string, decimal, decimal>(rdr.GetString(0), rdr.GetString(1), rdr.GetDecimal(2), rdr.GetDecimal(3)));
				}
			}

			return L.ToArray();
		}
	}
}
