/*
 * Maps the PRAC table into objects of this class. DajWszystko passes a select-all query and a
 * table name to the shared static DostepBd. DataRow2PRAC builds one PRAC from one DataRow by
 * copying each column into the public field of the same name. The database handle and the
 * permissions object are static and shared by every instance, so SetBaza must run before
 * DajWszystko. DataRow2PRAC never touches the database, and it converts each column in its own try
 * block, so a column that fails to convert leaves only that field at its initial value.
 */
using System;
using System.Data;
using System.Data.Common;
using Infra.Bazy;
using Infra.Standardy;
using Infra.Narzedzia;
using Infra.Formy;


namespace Infra.GenerSQL.Indywidualne_pobrania
{
[InitDb]
[InitUpr]
class PRAC: IKlasaDziedzinowa {
/// <summary>
/// Shared by every call to DajWszystko. It is null until SetBaza runs, so calling DajWszystko first
/// throws a NullReferenceException when baza is dereferenced.
/// </summary>
private static DostepBd baza=null;
/// <summary>
/// Static like baza, so one SetUprawnienia call applies to the whole class rather than to a single
/// instance.
/// </summary>
private static  Infra.Bezpieczenstwo.Uprawnienia upr=null;
/// <summary>
/// Replaces the shared handle for all callers at once. A later call overwrites an earlier one, and
/// passing null here puts DajWszystko back into its failing state.
/// </summary>
public static void SetBaza(DostepBd baza1){baza=baza1;}
public static void SetUprawnienia(Infra.Bezpieczenstwo.Uprawnienia upr1){upr=upr1;}
/// <summary>
/// Nullable value fields start as null. This keeps a NULL column apart from a stored 0 or a real
/// date, because DataRow2PRAC also maps a NULL column to null.
/// </summary>
public Int32? iD = null;
/// <summary>
/// Starts as null, and DataRow2PRAC also returns null for a NULL NR_AKT, so readers must handle
/// null here, unlike nAZWISKO below.
/// </summary>
public String nR_AKT = null;
/// <summary>
/// Starts as an empty string, and DataRow2PRAC also gives an empty string for a NULL column.
/// Neither path therefore puts null into this field or the other name and address fields mapped the
/// same way.
/// </summary>
public String nAZWISKO = ""; 
public String iMIE = ""; 
public String pLEC = ""; 
public String iMIE2 = ""; 
public DateTime? dATA_UR = null;
public String mIEJSCE_UR = ""; 
public String nAZWISKO_RODOWE = ""; 
public String iMIE_OJCA = ""; 
public String iMIE_MATKI = ""; 
public String nAZWISKO_RODOWE_MATKI = ""; 
public String pESEL = ""; 
public String nIP = ""; 
public String dOW_OSOB_NR = ""; 
public DateTime? dOW_OSOB_DATA = null;
public String dOW_OSOB_PRZEZ = ""; 
public Int32? sTAN_CYWILNY = null;
public String tELEFON = ""; 
public String kONTO_BANKOWE = ""; 
public String mAL_NAZWISKO = ""; 
public String mAL_IMIE = ""; 
public DateTime? mAL_DATA_UR = null;
public String mAL_PESEL = ""; 
public Int32? mAL_NAUTRZYMANIU = null;
public Int32? mAL_INNYADRES = null;
public DateTime? mAL_DATA_POW_OB_UB = null;
/// <summary>
/// Starts as an empty string, but DataRow2PRAC sets null when MAL_NIP is NULL. mAL_DOWOD,
/// sTANOWISKO, dZIAL, wYDZIAL and the kOD_ text fields work the same way, so their value after
/// mapping may be null even though a new PRAC holds an empty string.
/// </summary>
public String mAL_NIP = "";
public String mAL_DOWOD = "";
public Int32? wYKSZTALCENIE = null;
public String gMINA_DZ = ""; 
public String uLICA = ""; 
public String nR_DOMU = ""; 
public String nR_LOKALU = ""; 
public String kOD_POCZT = ""; 
public String mIEJSCOWOSC = ""; 
public String pOCZTA = ""; 
public Int32? wOJEWODZTWO = null;
public String pOWIAT = ""; 
public Int32? eTAT_L = null;
public Int32? eTAT_M = null;
/// <summary>
/// Decimal rather than Int32, so fractional values survive. For example, a stored 37.5 stays 37.5
/// instead of failing Int32.Parse and leaving the field null.
/// </summary>
public Decimal? iLGODZIEN = null;
public DateTime? dATA_ZATR = null;
public Int32? zWOLNIENIE = null;
public DateTime? dATA_ZWOL = null;
public String sTANOWISKO = "";
public String dZIAL = "";
public String wYDZIAL = "";
public String kOD_KAS_CHOR = "";
public DateTime? dATA_KAS_CHOR = null;
public String kOD_TYT_UB = "";
public DateTime? pOCZ_OK_NIEPEL = null;
public DateTime? kON_OK_NIEPEL = null;
public DateTime? dATA_OB_SPOL = null;
public Int32? pODL_EMER = null;
public Int32? pODL_RENT = null;
public Int32? pODL_CHORO = null;
public Int32? pODL_WYPAD = null;
public Int32? pODL_ZDROW = null;
public String kOD_ZAWODU = "";
public DateTime? dATA_OB_ZDROW = null;
public String kOD_SZCZEG_CHAR = "";
public DateTime? pOCZ_SZCZEG_CHAR = null;
public DateTime? kON_SZCZEG_CHAR = null;
public String kOD_POKR_PRACOD = "";
public Int32? wSP_GOSP_PRACOD = null;
public String kOD_STOPNIA_NIEZD = "";
public DateTime? pOCZ_NIEZD = null;
public DateTime? kON_NIEZD = null;
public String kOD_GORNIKA = "";
public DateTime? pOCZ_GORNIKA = null;
public DateTime? kON_GORNIKA = null;
/// <summary>
/// Binary columns are taken by a direct cast to Byte[], not parsed from text. zDJECIE and uWAGI
/// therefore stay null both for a NULL column and for a column that does not hold a byte array.
/// </summary>
public Byte[] zDJECIE = null;
public Byte[] uWAGI = null;
public Int32? nR_US = null;
public Int32? iLERODZ = null;
public Int32? rODZ_KOSZTY = null;
public Int32? rOZLICZANIE = null;
public Int32? ewidencja = null;
public Int32? iLOSC_PIEL = null;
public Int32? iLOSC_PI_RO = null;
public Int32? iLOSC_FIRM = null;
public String dODKOD_TYT_UB = "";
public DateTime? dATA_NASTBAD = null;
public DateTime? dATA_NAST_BHP = null;
public DateTime? dATA_MOJA = null;
public Int32? lICZ_ULGE = null;
public Int32? sAM_MATKA = null;
public Int32? wLAS_PIT = null;
public Int32? wLAS_PLATNIK = null;
public Int32? nIELICZ_FP = null;
public Int32? nIELICZ_FGSP = null;
public Int32? oBCOKRAJ = null;
public Int32? rODZ_MAL = null;
public Int32? pIEL_MAL = null;
public Int32? oBC_PIT8A = null;
public Int32? dO_P_150 = null;
public Int32? iL_M_CHOR = null;
public Decimal? dNI_1 = null;
public Decimal? dNI_2 = null;
public Decimal? dNI_3 = null;
public Decimal? dNI_4 = null;
public Decimal? dNI_5 = null;
public Decimal? dNI_6 = null;
public Decimal? dNI_7 = null;
public Int32? nR_1 = null;
public Int32? nR_2 = null;
public Int32? nR_3 = null;
public Int32? nR_4 = null;
public Int32? nR_5 = null;
public String nAZWA_1 = null;
public String nAZWA_2 = null;
public String nAZWA_3 = null;
public String nAZWA_4 = null;
public String nAZWA_5 = null;
public String nAZWA_6 = null;
public String nAZWA_7 = null;
public String nAZWA_8 = null;
public String nAZWA_9 = null;
public String nAZWA_10 = null;
public DateTime? dATA_1 = null;
public DateTime? dATA_2 = null;
public DateTime? dATA_3 = null;
public DateTime? dATA_4 = null;
public DateTime? dATA_5 = null;
public Int32? zNACZNIK_1 = null;
public Int32? zNACZNIK_2 = null;
public Int32? zNACZNIK_3 = null;
public Int32? zNACZNIK_4 = null;
public Int32? zNACZNIK_5 = null;
public Int32? zNACZNIK_6 = null;
public Int32? zNACZNIK_7 = null;
public Int32? zNACZNIK_8 = null;
public Int32? zNACZNIK_9 = null;
public Int32? zNACZNIK_10 = null;
/// <summary>
/// Filled from the column "Wersja", which is written with a capital first letter, as "Ewidencja"
/// is.
/// </summary>
public Int32? wersja = null;
/// <summary>
/// Hands the query, the table name "PRAC" and the caller's ds to baza, then returns the same ds
/// instance rather than a new one. Callers may use either the argument or the return value.
/// </summary>
public static DataSet DajWszystko(DataSet ds){
// The table name "PRAC" is the key later code uses to find these rows in ds. The query selects
// every column, which DataRow2PRAC expects, though it tolerates missing ones.
baza.PolDajDS_DA("select * from PRAC","PRAC",ds);
return ds;
}
/// <summary>
/// Builds a PRAC field by field. Each column is first tested with IsNull, then either turned into
/// the field's null or empty value, or rendered with ToString and parsed back into the field's
/// type. A mapped field always comes from its matching column name and never from a column
/// position, so the column order in the row does not matter.
/// </summary>
public static PRAC DataRow2PRAC(DataRow dr){
// The outer catch only covers failures outside the per-field blocks, such as constructing x. A
// null dr does not reach it: each field's IsNull call throws inside its own try, so the result is
// a PRAC holding only initial values, not null.
try{
PRAC x= new PRAC();
// Example: an ID of 42 renders as "42" and parses back to 42. A NULL ID gives null. If the row has
// no ID column, IsNull throws, the empty catch absorbs the exception, and iD keeps its initial
// null.
try{x.iD = dr.IsNull("ID")?(Int32?)null: Int32.Parse(dr["ID"].ToString());}catch{}

// For NR_AKT, a NULL column maps to null, while NAZWISKO on the next line maps NULL to an empty
// string. Which of the two a text field gets depends on its line here, not on its declaration.
try{x.nR_AKT =dr.IsNull("NR_AKT")?null:dr["NR_AKT"].ToString();}catch{}

// ToString on a non-NULL value cannot fail, so this field can only stay at "" if the NAZWISKO
// column is missing or the value is NULL.
try{x.nAZWISKO = dr.IsNull("NAZWISKO")?"":dr["NAZWISKO"].ToString();}catch{}
try{x.iMIE = dr.IsNull("IMIE")?"":dr["IMIE"].ToString();}catch{}
try{x.pLEC = dr.IsNull("PLEC")?"":dr["PLEC"].ToString();}catch{}
try{x.iMIE2 = dr.IsNull("IMIE2")?"":dr["IMIE2"].ToString();}catch{}
// Dates go through text. ToString and DateTime.Parse both use the current culture, so a date value
// round-trips. A text column that does not read as a date makes Parse throw, and dATA_UR stays
// null.
try{x.dATA_UR = dr.IsNull("DATA_UR")?(DateTime?)null: DateTime.Parse(dr["DATA_UR"].ToString());}catch{}
try{x.mIEJSCE_UR = dr.IsNull("MIEJSCE_UR")?"":dr["MIEJSCE_UR"].ToString();}catch{}
try{x.nAZWISKO_RODOWE = dr.IsNull("NAZWISKO_RODOWE")?"":dr["NAZWISKO_RODOWE"].ToString();}catch{}
try{x.iMIE_OJCA = dr.IsNull("IMIE_OJCA")?"":dr["IMIE_OJCA"].ToString();}catch{}
try{x.iMIE_MATKI = dr.IsNull("IMIE_MATKI")?"":dr["IMIE_MATKI"].ToString();}catch{}
try{x.nAZWISKO_RODOWE_MATKI = dr.IsNull("NAZWISKO_RODOWE_MATKI")?"":dr["NAZWISKO_RODOWE_MATKI"].ToString();}catch{}
try{x.pESEL = dr.IsNull("PESEL")?"":dr["PESEL"].ToString();}catch{}
try{x.nIP = dr.IsNull("NIP")?"":dr["NIP"].ToString();}catch{}
try{x.dOW_OSOB_NR = dr.IsNull("DOW_OSOB_NR")?"":dr["DOW_OSOB_NR"].ToString();}catch{}
try{x.dOW_OSOB_DATA = dr.IsNull("DOW_OSOB_DATA")?(DateTime?)null: DateTime.Parse(dr["DOW_OSOB_DATA"].ToString());}catch{}
try{x.dOW_OSOB_PRZEZ = dr.IsNull("DOW_OSOB_PRZEZ")?"":dr["DOW_OSOB_PRZEZ"].ToString();}catch{}
// Int32.Parse accepts only whole-number text. A decimal column holding 3.0 renders as "3.0" or
// "3,0", Parse throws, and sTAN_CYWILNY stays null. A value above Int32.MaxValue behaves the same
// way.
try{x.sTAN_CYWILNY = dr.IsNull("STAN_CYWILNY")?(Int32?)null: Int32.Parse(dr["STAN_CYWILNY"].ToString());}catch{}
try{x.tELEFON = dr.IsNull("TELEFON")?"":dr["TELEFON"].ToString();}catch{}
try{x.kONTO_BANKOWE = dr.IsNull("KONTO_BANKOWE")?"":dr["KONTO_BANKOWE"].ToString();}catch{}
try{x.mAL_NAZWISKO = dr.IsNull("MAL_NAZWISKO")?"":dr["MAL_NAZWISKO"].ToString();}catch{}
try{x.mAL_IMIE = dr.IsNull("MAL_IMIE")?"":dr["MAL_IMIE"].ToString();}catch{}
try{x.mAL_DATA_UR = dr.IsNull("MAL_DATA_UR")?(DateTime?)null: DateTime.Parse(dr["MAL_DATA_UR"].ToString());}catch{}
try{x.mAL_PESEL = dr.IsNull("MAL_PESEL")?"":dr["MAL_PESEL"].ToString();}catch{}
try{x.mAL_NAUTRZYMANIU = dr.IsNull("MAL_NAUTRZYMANIU")?(Int32?)null: Int32.Parse(dr["MAL_NAUTRZYMANIU"].ToString());}catch{}
try{x.mAL_INNYADRES = dr.IsNull("MAL_INNYADRES")?(Int32?)null: Int32.Parse(dr["MAL_INNYADRES"].ToString());}catch{}
try{x.mAL_DATA_POW_OB_UB = dr.IsNull("MAL_DATA_POW_OB_UB")?(DateTime?)null: DateTime.Parse(dr["MAL_DATA_POW_OB_UB"].ToString());}catch{}
try{x.mAL_NIP =dr.IsNull("MAL_NIP")?null:dr["MAL_NIP"].ToString();}catch{}
try{x.mAL_DOWOD =dr.IsNull("MAL_DOWOD")?null:dr["MAL_DOWOD"].ToString();}catch{}
try{x.wYKSZTALCENIE = dr.IsNull("WYKSZTALCENIE")?(Int32?)null: Int32.Parse(dr["WYKSZTALCENIE"].ToString());}catch{}
try{x.gMINA_DZ = dr.IsNull("GMINA_DZ")?"":dr["GMINA_DZ"].ToString();}catch{}
try{x.uLICA = dr.IsNull("ULICA")?"":dr["ULICA"].ToString();}catch{}
try{x.nR_DOMU = dr.IsNull("NR_DOMU")?"":dr["NR_DOMU"].ToString();}catch{}
try{x.nR_LOKALU = dr.IsNull("NR_LOKALU")?"":dr["NR_LOKALU"].ToString();}catch{}
try{x.kOD_POCZT = dr.IsNull("KOD_POCZT")?"":dr["KOD_POCZT"].ToString();}catch{}
try{x.mIEJSCOWOSC = dr.IsNull("MIEJSCOWOSC")?"":dr["MIEJSCOWOSC"].ToString();}catch{}
try{x.pOCZTA = dr.IsNull("POCZTA")?"":dr["POCZTA"].ToString();}catch{}
try{x.wOJEWODZTWO = dr.IsNull("WOJEWODZTWO")?(Int32?)null: Int32.Parse(dr["WOJEWODZTWO"].ToString());}catch{}
try{x.pOWIAT = dr.IsNull("POWIAT")?"":dr["POWIAT"].ToString();}catch{}
try{x.eTAT_L = dr.IsNull("ETAT_L")?(Int32?)null: Int32.Parse(dr["ETAT_L"].ToString());}catch{}
try{x.eTAT_M = dr.IsNull("ETAT_M")?(Int32?)null: Int32.Parse(dr["ETAT_M"].ToString());}catch{}
// Decimal.Parse reads back what ToString wrote in the same culture. In a culture with a comma
// separator, 7.5 becomes "7,5" and then 7.5 again.
try{x.iLGODZIEN = dr.IsNull("ILGODZIEN")?(Decimal?)null: Decimal.Parse(dr["ILGODZIEN"].ToString());}catch{}

// A date that fails to parse leaves dATA_ZATR null, so a null here can mean either a NULL column
// or an unreadable value.
try{x.dATA_ZATR = dr.IsNull("DATA_ZATR")?(DateTime?)null: DateTime.Parse(dr["DATA_ZATR"].ToString());}catch{}
try{x.zWOLNIENIE = dr.IsNull("ZWOLNIENIE")?(Int32?)null: Int32.Parse(dr["ZWOLNIENIE"].ToString());}catch{}
try{x.dATA_ZWOL = dr.IsNull("DATA_ZWOL")?(DateTime?)null: DateTime.Parse(dr["DATA_ZWOL"].ToString());}catch{}
// NULL maps to null here, not "", even though the field starts as "". A reader cannot tell a
// missing STANOWISKO column ("") from a NULL one (null) except by this difference.
try{x.sTANOWISKO =dr.IsNull("STANOWISKO")?null:dr["STANOWISKO"].ToString();}catch{}
try{x.dZIAL =dr.IsNull("DZIAL")?null:dr["DZIAL"].ToString();}catch{}
try{x.wYDZIAL =dr.IsNull("WYDZIAL")?null:dr["WYDZIAL"].ToString();}catch{}
try{x.kOD_KAS_CHOR =dr.IsNull("KOD_KAS_CHOR")?null:dr["KOD_KAS_CHOR"].ToString();}catch{}
try{x.dATA_KAS_CHOR = dr.IsNull("DATA_KAS_CHOR")?(DateTime?)null: DateTime.Parse(dr["DATA_KAS_CHOR"].ToString());}catch{}
try{x.kOD_TYT_UB =dr.IsNull("KOD_TYT_UB")?null:dr["KOD_TYT_UB"].ToString();}catch{}
try{x.pOCZ_OK_NIEPEL = dr.IsNull("POCZ_OK_NIEPEL")?(DateTime?)null: DateTime.Parse(dr["POCZ_OK_NIEPEL"].ToString());}catch{}
try{x.kON_OK_NIEPEL = dr.IsNull("KON_OK_NIEPEL")?(DateTime?)null: DateTime.Parse(dr["KON_OK_NIEPEL"].ToString());}catch{}
try{x.dATA_OB_SPOL = dr.IsNull("DATA_OB_SPOL")?(DateTime?)null: DateTime.Parse(dr["DATA_OB_SPOL"].ToString());}catch{}
try{x.pODL_EMER = dr.IsNull("PODL_EMER")?(Int32?)null: Int32.Parse(dr["PODL_EMER"].ToString());}catch{}
try{x.pODL_RENT = dr.IsNull("PODL_RENT")?(Int32?)null: Int32.Parse(dr["PODL_RENT"].ToString());}catch{}
try{x.pODL_CHORO = dr.IsNull("PODL_CHORO")?(Int32?)null: Int32.Parse(dr["PODL_CHORO"].ToString());}catch{}
try{x.pODL_WYPAD = dr.IsNull("PODL_WYPAD")?(Int32?)null: Int32.Parse(dr["PODL_WYPAD"].ToString());}catch{}
try{x.pODL_ZDROW = dr.IsNull("PODL_ZDROW")?(Int32?)null: Int32.Parse(dr["PODL_ZDROW"].ToString());}catch{}
try{x.kOD_ZAWODU =dr.IsNull("KOD_ZAWODU")?null:dr["KOD_ZAWODU"].ToString();}catch{}
try{x.dATA_OB_ZDROW = dr.IsNull("DATA_OB_ZDROW")?(DateTime?)null: DateTime.Parse(dr["DATA_OB_ZDROW"].ToString());}catch{}
try{x.kOD_SZCZEG_CHAR =dr.IsNull("KOD_SZCZEG_CHAR")?null:dr["KOD_SZCZEG_CHAR"].ToString();}catch{}
try{x.pOCZ_SZCZEG_CHAR = dr.IsNull("POCZ_SZCZEG_CHAR")?(DateTime?)null: DateTime.Parse(dr["POCZ_SZCZEG_CHAR"].ToString());}catch{}
try{x.kON_SZCZEG_CHAR = dr.IsNull("KON_SZCZEG_CHAR")?(DateTime?)null: DateTime.Parse(dr["KON_SZCZEG_CHAR"].ToString());}catch{}
try{x.kOD_POKR_PRACOD =dr.IsNull("KOD_POKR_PRACOD")?null:dr["KOD_POKR_PRACOD"].ToString();}catch{}
try{x.wSP_GOSP_PRACOD = dr.IsNull("WSP_GOSP_PRACOD")?(Int32?)null: Int32.Parse(dr["WSP_GOSP_PRACOD"].ToString());}catch{}
try{x.kOD_STOPNIA_NIEZD =dr.IsNull("KOD_STOPNIA_NIEZD")?null:dr["KOD_STOPNIA_NIEZD"].ToString();}catch{}
try{x.pOCZ_NIEZD = dr.IsNull("POCZ_NIEZD")?(DateTime?)null: DateTime.Parse(dr["POCZ_NIEZD"].ToString());}catch{}
try{x.kON_NIEZD = dr.IsNull("KON_NIEZD")?(DateTime?)null: DateTime.Parse(dr["KON_NIEZD"].ToString());}catch{}
try{x.kOD_GORNIKA =dr.IsNull("KOD_GORNIKA")?null:dr["KOD_GORNIKA"].ToString();}catch{}
try{x.pOCZ_GORNIKA = dr.IsNull("POCZ_GORNIKA")?(DateTime?)null: DateTime.Parse(dr["POCZ_GORNIKA"].ToString());}catch{}
try{x.kON_GORNIKA = dr.IsNull("KON_GORNIKA")?(DateTime?)null: DateTime.Parse(dr["KON_GORNIKA"].ToString());}catch{}
// The cast throws InvalidCastException for any non-binary value, such as text. That exception is
// absorbed, and zDJECIE stays null.
try{x.zDJECIE = dr.IsNull("ZDJECIE")?null:(Byte[])dr["ZDJECIE"];}catch{}
try{x.uWAGI = dr.IsNull("UWAGI")?null:(Byte[])dr["UWAGI"];}catch{}
try{x.nR_US = dr.IsNull("NR_US")?(Int32?)null: Int32.Parse(dr["NR_US"].ToString());}catch{}
try{x.iLERODZ = dr.IsNull("ILERODZ")?(Int32?)null: Int32.Parse(dr["ILERODZ"].ToString());}catch{}
try{x.rODZ_KOSZTY = dr.IsNull("RODZ_KOSZTY")?(Int32?)null: Int32.Parse(dr["RODZ_KOSZTY"].ToString());}catch{}
try{x.rOZLICZANIE = dr.IsNull("ROZLICZANIE")?(Int32?)null: Int32.Parse(dr["ROZLICZANIE"].ToString());}catch{}
// The lookup uses "Ewidencja" as written. DataRow resolves a name that differs only in case when
// no exact match exists, so an all-caps EWIDENCJA column would still be read.
try{x.ewidencja = dr.IsNull("Ewidencja")?(Int32?)null: Int32.Parse(dr["Ewidencja"].ToString());}catch{}
try{x.iLOSC_PIEL = dr.IsNull("ILOSC_PIEL")?(Int32?)null: Int32.Parse(dr["ILOSC_PIEL"].ToString());}catch{}
try{x.iLOSC_PI_RO = dr.IsNull("ILOSC_PI_RO")?(Int32?)null: Int32.Parse(dr["ILOSC_PI_RO"].ToString());}catch{}
try{x.iLOSC_FIRM = dr.IsNull("ILOSC_FIRM")?(Int32?)null: Int32.Parse(dr["ILOSC_FIRM"].ToString());}catch{}
try{x.dODKOD_TYT_UB =dr.IsNull("DODKOD_TYT_UB")?null:dr["DODKOD_TYT_UB"].ToString();}catch{}
try{x.dATA_NASTBAD = dr.IsNull("DATA_NASTBAD")?(DateTime?)null: DateTime.Parse(dr["DATA_NASTBAD"].ToString());}catch{}
try{x.dATA_NAST_BHP = dr.IsNull("DATA_NAST_BHP")?(DateTime?)null: DateTime.Parse(dr["DATA_NAST_BHP"].ToString());}catch{}
try{x.dATA_MOJA = dr.IsNull("DATA_MOJA")?(DateTime?)null: DateTime.Parse(dr["DATA_MOJA"].ToString());}catch{}
try{x.lICZ_ULGE = dr.IsNull("LICZ_ULGE")?(Int32?)null: Int32.Parse(dr["LICZ_ULGE"].ToString());}catch{}
try{x.sAM_MATKA = dr.IsNull("SAM_MATKA")?(Int32?)null: Int32.Parse(dr["SAM_MATKA"].ToString());}catch{}
try{x.wLAS_PIT = dr.IsNull("WLAS_PIT")?(Int32?)null: Int32.Parse(dr["WLAS_PIT"].ToString());}catch{}
try{x.wLAS_PLATNIK = dr.IsNull("WLAS_PLATNIK")?(Int32?)null: Int32.Parse(dr["WLAS_PLATNIK"].ToString());}catch{}
try{x.nIELICZ_FP = dr.IsNull("NIELICZ_FP")?(Int32?)null: Int32.Parse(dr["NIELICZ_FP"].ToString());}catch{}
try{x.nIELICZ_FGSP = dr.IsNull("NIELICZ_FGSP")?(Int32?)null: Int32.Parse(dr["NIELICZ_FGSP"].ToString());}catch{}
try{x.oBCOKRAJ = dr.IsNull("OBCOKRAJ")?(Int32?)null: Int32.Parse(dr["OBCOKRAJ"].ToString());}catch{}
try{x.rODZ_MAL = dr.IsNull("RODZ_MAL")?(Int32?)null: Int32.Parse(dr["RODZ_MAL"].ToString());}catch{}
try{x.pIEL_MAL = dr.IsNull("PIEL_MAL")?(Int32?)null: Int32.Parse(dr["PIEL_MAL"].ToString());}catch{}
try{x.oBC_PIT8A = dr.IsNull("OBC_PIT8A")?(Int32?)null: Int32.Parse(dr["OBC_PIT8A"].ToString());}catch{}
try{x.dO_P_150 = dr.IsNull("DO_P_150")?(Int32?)null: Int32.Parse(dr["DO_P_150"].ToString());}catch{}
try{x.iL_M_CHOR = dr.IsNull("IL_M_CHOR")?(Int32?)null: Int32.Parse(dr["IL_M_CHOR"].ToString());}catch{}
// The DNI_ values are parsed as Decimal, so values with a fraction survive. For example, 2.5 stays
// 2.5, where Int32.Parse would throw.
try{x.dNI_1 = dr.IsNull("DNI_1")?(Decimal?)null: Decimal.Parse(dr["DNI_1"].ToString());}catch{}
try{x.dNI_2 = dr.IsNull("DNI_2")?(Decimal?)null: Decimal.Parse(dr["DNI_2"].ToString());}catch{}
try{x.dNI_3 = dr.IsNull("DNI_3")?(Decimal?)null: Decimal.Parse(dr["DNI_3"].ToString());}catch{}
try{x.dNI_4 = dr.IsNull("DNI_4")?(Decimal?)null: Decimal.Parse(dr["DNI_4"].ToString());}catch{}
try{x.dNI_5 = dr.IsNull("DNI_5")?(Decimal?)null: Decimal.Parse(dr["DNI_5"].ToString());}catch{}
try{x.dNI_6 = dr.IsNull("DNI_6")?(Decimal?)null: Decimal.Parse(dr["DNI_6"].ToString());}catch{}
try{x.dNI_7 = dr.IsNull("DNI_7")?(Decimal?)null: Decimal.Parse(dr["DNI_7"].ToString());}catch{}


// The NR_ columns are parsed as whole numbers. A fractional value leaves its field null rather
// than being rounded.
try{x.nR_1 = dr.IsNull("NR_1")?(Int32?)null: Int32.Parse(dr["NR_1"].ToString());}catch{}
try{x.nR_2 = dr.IsNull("NR_2")?(Int32?)null: Int32.Parse(dr["NR_2"].ToString());}catch{}
try{x.nR_3 = dr.IsNull("NR_3")?(Int32?)null: Int32.Parse(dr["NR_3"].ToString());}catch{}
try{x.nR_4 = dr.IsNull("NR_4")?(Int32?)null: Int32.Parse(dr["NR_4"].ToString());}catch{}
try{x.nR_5 = dr.IsNull("NR_5")?(Int32?)null: Int32.Parse(dr["NR_5"].ToString());}catch{}
// For each NAZWA_ column, a NULL value and a missing column both leave null, because the field
// also starts as null.
try{x.nAZWA_1 =dr.IsNull("NAZWA_1")?null:dr["NAZWA_1"].ToString();}catch{}
try{x.nAZWA_2 =dr.IsNull("NAZWA_2")?null:dr["NAZWA_2"].ToString();}catch{}
try{x.nAZWA_3 =dr.IsNull("NAZWA_3")?null:dr["NAZWA_3"].ToString();}catch{}
try{x.nAZWA_4 =dr.IsNull("NAZWA_4")?null:dr["NAZWA_4"].ToString();}catch{}
try{x.nAZWA_5 =dr.IsNull("NAZWA_5")?null:dr["NAZWA_5"].ToString();}catch{}
try{x.nAZWA_6 =dr.IsNull("NAZWA_6")?null:dr["NAZWA_6"].ToString();}catch{}
try{x.nAZWA_7 =dr.IsNull("NAZWA_7")?null:dr["NAZWA_7"].ToString();}catch{}
try{x.nAZWA_8 =dr.IsNull("NAZWA_8")?null:dr["NAZWA_8"].ToString();}catch{}
try{x.nAZWA_9 =dr.IsNull("NAZWA_9")?null:dr["NAZWA_9"].ToString();}catch{}
try{x.nAZWA_10 =dr.IsNull("NAZWA_10")?null:dr["NAZWA_10"].ToString();}catch{}
// The DATA_ columns follow the same text round-trip as dATA_UR. Each unreadable or NULL value
// leaves its field null without affecting the others.
try{x.dATA_1 = dr.IsNull("DATA_1")?(DateTime?)null: DateTime.Parse(dr["DATA_1"].ToString());}catch{}
try{x.dATA_2 = dr.IsNull("DATA_2")?(DateTime?)null: DateTime.Parse(dr["DATA_2"].ToString());}catch{}
try{x.dATA_3 = dr.IsNull("DATA_3")?(DateTime?)null: DateTime.Parse(dr["DATA_3"].ToString());}catch{}
try{x.dATA_4 = dr.IsNull("DATA_4")?(DateTime?)null: DateTime.Parse(dr["DATA_4"].ToString());}catch{}
try{x.dATA_5 = dr.IsNull("DATA_5")?(DateTime?)null: DateTime.Parse(dr["DATA_5"].ToString());}catch{}
// The ZNACZNIK_ columns parse as Int32. A bit column renders as "True" or "False", which
// Int32.Parse rejects, so such a value would leave the field null.
try{x.zNACZNIK_1 = dr.IsNull("ZNACZNIK_1")?(Int32?)null: Int32.Parse(dr["ZNACZNIK_1"].ToString());}catch{}
try{x.zNACZNIK_2 = dr.IsNull("ZNACZNIK_2")?(Int32?)null: Int32.Parse(dr["ZNACZNIK_2"].ToString());}catch{}
try{x.zNACZNIK_3 = dr.IsNull("ZNACZNIK_3")?(Int32?)null: Int32.Parse(dr["ZNACZNIK_3"].ToString());}catch{}
try{x.zNACZNIK_4 = dr.IsNull("ZNACZNIK_4")?(Int32?)null: Int32.Parse(dr["ZNACZNIK_4"].ToString());}catch{}
try{x.zNACZNIK_5 = dr.IsNull("ZNACZNIK_5")?(Int32?)null: Int32.Parse(dr["ZNACZNIK_5"].ToString());}catch{}
try{x.zNACZNIK_6 = dr.IsNull("ZNACZNIK_6")?(Int32?)null: Int32.Parse(dr["ZNACZNIK_6"].ToString());}catch{}
try{x.zNACZNIK_7 = dr.IsNull("ZNACZNIK_7")?(Int32?)null: Int32.Parse(dr["ZNACZNIK_7"].ToString());}catch{}
try{x.zNACZNIK_8 = dr.IsNull("ZNACZNIK_8")?(Int32?)null: Int32.Parse(dr["ZNACZNIK_8"].ToString());}catch{}
try{x.zNACZNIK_9 = dr.IsNull("ZNACZNIK_9")?(Int32?)null: Int32.Parse(dr["ZNACZNIK_9"].ToString());}catch{}
try{x.zNACZNIK_10 = dr.IsNull("ZNACZNIK_10")?(Int32?)null: Int32.Parse(dr["ZNACZNIK_10"].ToString());}catch{}
// The last field mapped. Every field above has its own try, so a failure here does not undo
// earlier assignments.
try{x.wersja = dr.IsNull("Wersja")?(Int32?)null: Int32.Parse(dr["Wersja"].ToString());}catch{}
// Reached whenever constructing x succeeds, so x is returned even if every column failed to
// convert.
return x;
}catch{return null;}}
 /// <summary>
 /// The interface members ignore klucz and the object's fields. They return fixed values: null,
 /// false, an empty string and an empty string.
 /// </summary>
 public IKlasaDziedzinowa I_PobierzObiekt(string klucz){return null; }public bool I_SprawdzPoprawnosc(string klucz){return false;} public String I_PobierzOpis(string klucz){return "";}public String I_DajKlucz(){return "";}
}//*klasa
}
