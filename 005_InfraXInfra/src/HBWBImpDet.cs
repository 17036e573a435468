/*
 * Maps rows of the HBWBImpDet table to objects of the same name and back. Static reads either fill
 * a DataTable named "HBWBImpDet" in a caller's DataSet, with a four-column primary key, or return
 * one object built by DataRow2HBWBImpDet. Instance writes send every field of the object as a
 * positional parameter, and Oper is always taken from the stored login. All calls share the static
 * database handle and permission object, so SetBaza and SetUprawnienia must run before any query
 * or write. A row is identified by Rok, KontoKlucz, ImpNrWB and InfraLpWB together, and every
 * keyed lookup, update and delete matches on those four.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infra.Formy;
using System.Data;
using Infra.Narzedzia;
using Infra.Standardy;
using Infra.Bazy;
using Infra.Typy;

namespace Infra.XInfra
{
    /// <summary>
    /// Holds one detail row as public nullable fields, one per table column. A null field stands
    /// for a NULL column, both when a row is read and when it is written.
    /// </summary>
    [InitDb]
    [InitUpr]
    public class HBWBImpDet : IKlasaDziedzinowa
    {
        /// <summary>
        /// Shared by every instance and every static call. Each query method reads it without a
        /// null check, so any call made before SetBaza fails on the first database access.
        /// </summary>
        private static DostepBd baza;
        /// <summary>
        /// Supplies the Login written into the Oper column by Dopisz and Modyfikuj, and into the
        /// oper field by Usun. Those methods also read Login.Length, so they need both this object
        /// and its Login to be set.
        /// </summary>
        private static Infra.Bezpieczenstwo.Uprawnienia upr;

        /// <summary>
        /// Replaces the handle for all later calls, including calls on objects created earlier,
        /// because the field is static.
        /// </summary>
        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        /// <summary>
        /// Like SetBaza, this affects every later write, whichever object performs it.
        /// </summary>
        public static void SetUprawnienia(Infra.Bezpieczenstwo.Uprawnienia upr1)
        {
            upr = upr1;
        }

        /// <summary>
        /// Leaves every field null. DataRow2HBWBImpDet starts from this and fills in only the
        /// columns it can read.
        /// </summary>
        public HBWBImpDet(){}
        
        /// <summary>
        /// Copies each argument into the field of the same name, in table column order. The oper
        /// and dataCzas values set here stay in memory only, because Dopisz and Modyfikuj write
        /// upr.Login and the server's GetDate() instead.
        /// </summary>
        public HBWBImpDet(
            int? rok,
            string kontoKlucz,
            long? impNrWB,
            int? infraLpWB,
            DateTime? impDataWaluty,
            string impOpisOperacji,
            string impRefKlienta,
            string impRefBanku,
            string impBankKTH,
            string impRachKTH,
            string impNazwaKth1,
            string impNazwaKth2,
            string impKodPocztowyKth,
            string impMiastoKth,
            string impUlicaKth,
            string impTresc1,
            string impTresc2,
            string impSzczeg1,
            string impSzczeg2,
            string impSzczeg3,
            string impSzczeg4,
            string impSzczeg5,
            string impSzczeg6,
            string impKodOperacjiKlucz,
            string impNazwaOper,
            string impKodTranSWIFT,
            int? impKodTranBanku,
            char? impStrona,
            decimal? impKwotaPLN,
            decimal? impKurs,
            decimal? impKwotaWAL,
            decimal? impJednPrzel,
            bool? impBledy,
            string impBledyInfo,
            char? infraJakKth,
            string sySlow,
            string syKth,
            int? infraOkresPrzelewu,
            string infraSystemPrzelewu,
            float? infraNrPrzelewu,
            string infraAlgKth,
            bool? infraWeryfKth,
            string infraAlgPary,
            bool? infraWeryfPary,
            string infraNrPary,
            string infraRodzDokRozrach,
            string infraSchemat,
            int? okresO,
            String kontoKsiegowe,
            char? infraStatus,
            bool? infraAnulowany,
            string oper,
            DateTime? dataCzas
        )
        {
            this.rok = rok;
            this.kontoKlucz = kontoKlucz;
            this.impNrWB = impNrWB;
            this.infraLpWB = infraLpWB;
            this.impDataWaluty = impDataWaluty;
            this.impOpisOperacji = impOpisOperacji;
            this.impRefKlienta = impRefKlienta;
            this.impRefBanku = impRefBanku;
            this.impBankKTH = impBankKTH;
            this.impRachKTH = impRachKTH;
            this.impNazwaKth1 = impNazwaKth1;
            this.impNazwaKth2 = impNazwaKth2;
            this.impKodPocztowyKth = impKodPocztowyKth;
            this.impMiastoKth = impMiastoKth;
            this.impUlicaKth = impUlicaKth;
            this.impTresc1 = impTresc1;
            this.impTresc2 = impTresc2;
            this.impSzczeg1 = impSzczeg1;
            this.impSzczeg2 = impSzczeg2;
            this.impSzczeg3 = impSzczeg3;
            this.impSzczeg4 = impSzczeg4;
            this.impSzczeg5 = impSzczeg5;
            this.impSzczeg6 = impSzczeg6;
            this.impKodOperacjiKlucz = impKodOperacjiKlucz;
            this.impNazwaOper = impNazwaOper;
            this.impKodTranSWIFT = impKodTranSWIFT;
            this.impKodTranBanku = impKodTranBanku;
            this.impStrona = impStrona;
            this.impKwotaPLN = impKwotaPLN;
            this.impKurs = impKurs;
            this.impKwotaWAL = impKwotaWAL;
            this.impJednPrzel = impJednPrzel;
            this.impBledy = impBledy;
            this.impBledyInfo = impBledyInfo;
            this.infraJakKth = infraJakKth;
            this.sySlow = sySlow;
            this.syKth = syKth;
            this.infraOkresPrzelewu = infraOkresPrzelewu;
            this.infraSystemPrzelewu = infraSystemPrzelewu;
            this.infraNrPrzelewu = infraNrPrzelewu;
            this.infraAlgKth = infraAlgKth;
            this.infraWeryfKth = infraWeryfKth;
            this.infraAlgPary = infraAlgPary;
            this.infraWeryfPary = infraWeryfPary;
            this.infraNrPary = infraNrPary;
            this.infraRodzDokRozrach = infraRodzDokRozrach;
            this.infraSchemat = infraSchemat;
            this.okresO = okresO;
            this.kontoKsiegowe = kontoKsiegowe;
            this.infraStatus = infraStatus;
            this.infraAnulowany = infraAnulowany;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>
        /// The first four fields form the row key. Writes send rok and infraLpWB as Int16 with size
        /// 2, even though the fields are int?.
        /// </summary>
        public int? rok = null;
        public string kontoKlucz = null;
        public long? impNrWB = null;
        public int? infraLpWB = null;
        public DateTime? impDataWaluty = null;
        public string impOpisOperacji = null;
        public string impRefKlienta = null;
        public string impRefBanku = null;
        public string impBankKTH = null;
        public string impRachKTH = null;
        public string impNazwaKth1 = null;
        public string impNazwaKth2 = null;
        public string impKodPocztowyKth = null;
        public string impMiastoKth = null;
        public string impUlicaKth = null;
        public string impTresc1 = null;
        public string impTresc2 = null;
        public string impSzczeg1 = null;
        public string impSzczeg2 = null;
        public string impSzczeg3 = null;
        public string impSzczeg4 = null;
        public string impSzczeg5 = null;
        public string impSzczeg6 = null;
        public string impKodOperacjiKlucz = null;
        public string impNazwaOper = null;
        public string impKodTranSWIFT = null;
        public int? impKodTranBanku = null;
        public char? impStrona = null;
        public decimal? impKwotaPLN = null;
        public decimal? impKurs = null;
        public decimal? impKwotaWAL = null;
        public decimal? impJednPrzel = null;
        public bool? impBledy = null;
        public string impBledyInfo = null;
        public char? infraJakKth = null;
        public string sySlow = null;
        public string syKth = null;
        public int? infraOkresPrzelewu = null;
        public string infraSystemPrzelewu = null;
        /// <summary>
        /// Sent as DbType.Single inside a DecimalParameter, unlike the decimal fields, which use
        /// DbType.Decimal.
        /// </summary>
        public float? infraNrPrzelewu = null;
        public string infraAlgKth = null;
        public bool? infraWeryfKth = null;
        public string infraAlgPary = null;
        public bool? infraWeryfPary = null;
        public string infraNrPary = null;
        public string infraRodzDokRozrach = null;
        public string infraSchemat = null;
        public int? okresO = null;
        public string kontoKsiegowe = null;
        public char? infraStatus = null;
        public bool? infraAnulowany = null;
        /// <summary>
        /// Dopisz and Modyfikuj ignore this field and the next one; the database gets the current
        /// login and the server time.
        /// </summary>
        public string oper = null;
        public DateTime? dataCzas = null;


        /// <summary>
        /// Loads the whole table with no filter into ds under the table name "HBWBImpDet" and
        /// returns the same ds. The select uses lowercase column names, while the key below asks
        /// for "Rok" and the like. DataColumnCollection falls back to a case-insensitive match, so
        /// those lookups still find the columns.
        /// </summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA(
            @"select rok, kontoKlucz, impNrWB, infraLpWB, impDataWaluty, impOpisOperacji, impRefKlienta, impRefBanku, impBankKTH, impRachKTH, impNazwaKth1, impNazwaKth2, impKodPocztowyKth, impMiastoKth, impUlicaKth, impTresc1, impTresc2, impSzczeg1, impSzczeg2, impSzczeg3, impSzczeg4, impSzczeg5, impSzczeg6, impKodOperacjiKlucz, impNazwaOper, impKodTranSWIFT, impKodTranBanku, impStrona, impKwotaPLN, impKurs, impKwotaWAL, impJednPrzel, impBledy, impBledyInfo, infraJakKth, sySlow, syKth, infraOkresPrzelewu, infraSystemPrzelewu, infraNrPrzelewu, infraAlgKth, infraWeryfKth, infraAlgPary, infraWeryfPary, infraNrPary, infraRodzDokRozrach, infraSchemat, okresO, kontoKsiegowe, infraStatus, infraAnulowany, oper, dataCzas from HBWBImpDet", "HBWBImpDet", ds);
            // Setting the primary key lets callers use Rows.Find with the four key values. Setting
            // it fails if the loaded rows repeat a key.
            ds.Tables["HBWBImpDet"].PrimaryKey = new DataColumn[] { ds.Tables["HBWBImpDet"].Columns["Rok"],ds.Tables["HBWBImpDet"].Columns["KontoKlucz"],ds.Tables["HBWBImpDet"].Columns["ImpNrWB"],ds.Tables["HBWBImpDet"].Columns["InfraLpWB"] };
            return ds;
        }

        /// <summary>
        /// Returns the row with the given key as an object, or null when no row matches. Under
        /// standard SQL null comparison, a null key part binds as NULL, and Rok=NULL matches
        /// nothing, so any null argument also yields null.
        /// </summary>
        public static HBWBImpDet DajObiekt(int? rok, string kontoKlucz, long? impNrWB, int? infraLpWB)
        {
	        DostepBd _baza=baza;
	        string zapytanie=
	            @"select rok, kontoKlucz, impNrWB, infraLpWB, impDataWaluty, impOpisOperacji, impRefKlienta, impRefBanku, impBankKTH, impRachKTH, impNazwaKth1, impNazwaKth2, impKodPocztowyKth, impMiastoKth, impUlicaKth, impTresc1, impTresc2, impSzczeg1, impSzczeg2, impSzczeg3, impSzczeg4, impSzczeg5, impSzczeg6, impKodOperacjiKlucz, impNazwaOper, impKodTranSWIFT, impKodTranBanku, impStrona, impKwotaPLN, impKurs, impKwotaWAL, impJednPrzel, impBledy, impBledyInfo, infraJakKth, sySlow, syKth, infraOkresPrzelewu, infraSystemPrzelewu, infraNrPrzelewu, infraAlgKth, infraWeryfKth, infraAlgPary, infraWeryfPary, infraNrPary, infraRodzDokRozrach, infraSchemat, okresO, kontoKsiegowe, infraStatus, infraAnulowany, oper, dataCzas from HBWBImpDet where Rok=@0 AND KontoKlucz=@1 AND ImpNrWB=@2 AND InfraLpWB=@3";
	        // Each parameter goes in as a triple of value, DbType and size, in @0..@3 order. A
	        // null value is sent as DBNull with size 1, and a string's size is its length, so
	        // kontoKlucz "ABC" is sent with size 3.
	        DataTable dt = _baza.PolDajDT_DA(zapytanie, (object)rok ?? DBNull.Value,System.Data.DbType.Int16, rok == null?1:2, (object)kontoKlucz ?? DBNull.Value,System.Data.DbType.AnsiString, kontoKlucz == null?1:kontoKlucz.Length, (object)impNrWB ?? DBNull.Value,System.Data.DbType.Int64, impNrWB == null?1:8, (object)infraLpWB ?? DBNull.Value,System.Data.DbType.Int16, infraLpWB == null?1:2 );
	        HBWBImpDet x = null;
	        // Only the first row is used. DataRow2HBWBImpDet itself returns null if building the
	        // object fails, and that null is passed through.
	        if (dt.Rows.Count > 0)
		        x = DataRow2HBWBImpDet(dt.Rows[0]);
	        return x;
        }
        
        /// <summary>
        /// Counts rows with the given key, so the result is true for any count from 1 upward. A
        /// null key part matches nothing, as in DajObiekt, and gives false.
        /// </summary>
        public static Boolean CzyIstnieje(int? rok, string kontoKlucz, long? impNrWB, int? infraLpWB)
        {
	        int ile=0;
	        DostepBd _baza=baza;
	        string zapytanie=@"select count(*) from HBWBImpDet where Rok=@0 AND KontoKlucz=@1 AND ImpNrWB=@2 AND InfraLpWB=@3";
	        ile = (int)_baza.PolDajInt(zapytanie, (object)rok ?? DBNull.Value,System.Data.DbType.Int16, rok == null?1:2, (object)kontoKlucz ?? DBNull.Value,System.Data.DbType.AnsiString, kontoKlucz == null?1:kontoKlucz.Length, (object)impNrWB ?? DBNull.Value,System.Data.DbType.Int64, impNrWB == null?1:8, (object)infraLpWB ?? DBNull.Value,System.Data.DbType.Int16, infraLpWB == null?1:2 );
	        return ile > 0;
        }

        /// <summary>
        /// Inserts the object's current field values as a new row. It returns true whenever PolBezW
        /// returns and does not look at any result of the call. Oper comes from upr.Login and
        /// DataCzas from the server's GetDate(), not from the fields.
        /// </summary>
        public bool Dopisz()
        {
	        DostepBd _baza=baza;
	        string zapytanie =
	            @"insert into HBWBImpDet(Rok, KontoKlucz, ImpNrWB, InfraLpWB, ImpDataWaluty, ImpOpisOperacji, ImpRefKlienta, ImpRefBanku, ImpBankKTH, ImpRachKTH, ImpNazwaKth1, ImpNazwaKth2, ImpKodPocztowyKth, ImpMiastoKth, ImpUlicaKth, ImpTresc1, ImpTresc2, ImpSzczeg1, ImpSzczeg2, ImpSzczeg3, ImpSzczeg4, ImpSzczeg5, ImpSzczeg6, ImpKodOperacjiKlucz, ImpNazwaOper, ImpKodTranSWIFT, ImpKodTranBanku, ImpStrona, ImpKwotaPLN, ImpKurs, ImpKwotaWAL, ImpJednPrzel, ImpBledy, ImpBledyInfo, InfraJakKth, SySlow, SyKth, InfraOkresPrzelewu, InfraSystemPrzelewu, InfraNrPrzelewu, InfraAlgKth, InfraWeryfKth, InfraAlgPary, InfraWeryfPary, InfraNrPary, InfraRodzDokRozrach, InfraSchemat, OkresO, KontoKsiegowe, InfraStatus, InfraAnulowany, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25, @26, @27, @28, @29, @30, @31, @32, @33, @34, @35, @36, @37, @38, @39, @40, @41, @42, @43, @44, @45, @46, @47, @48, @49, @50, @51, GetDate())";
	        // The triples must stay in the same order as the @0..@51 placeholders. Adding a column
	        // means adding both a placeholder and a triple at the same position. Decimal fields
	        // are wrapped in DecimalParameter with precision and scale, such as 12,2 for
	        // impKwotaPLN and 12,6 for impKurs. Single characters go as StringFixedLength with
	        // size 1.
	        _baza.PolBezW(zapytanie, (object)rok ?? DBNull.Value,System.Data.DbType.Int16, rok == null?1:2, (object)kontoKlucz ?? DBNull.Value,System.Data.DbType.AnsiString, kontoKlucz == null?1:kontoKlucz.Length, (object)impNrWB ?? DBNull.Value,System.Data.DbType.Int64, impNrWB == null?1:8, (object)infraLpWB ?? DBNull.Value,System.Data.DbType.Int16, infraLpWB == null?1:2, (object)impDataWaluty ?? DBNull.Value,System.Data.DbType.DateTime, impDataWaluty == null?1:4, (object)impOpisOperacji ?? DBNull.Value,System.Data.DbType.AnsiString, impOpisOperacji == null?1:impOpisOperacji.Length, (object)impRefKlienta ?? DBNull.Value,System.Data.DbType.AnsiString, impRefKlienta == null?1:impRefKlienta.Length, (object)impRefBanku ?? DBNull.Value,System.Data.DbType.AnsiString, impRefBanku == null?1:impRefBanku.Length, (object)impBankKTH ?? DBNull.Value,System.Data.DbType.AnsiString, impBankKTH == null?1:impBankKTH.Length, (object)impRachKTH ?? DBNull.Value,System.Data.DbType.AnsiString, impRachKTH == null?1:impRachKTH.Length, (object)impNazwaKth1 ?? DBNull.Value,System.Data.DbType.AnsiString, impNazwaKth1 == null?1:impNazwaKth1.Length, (object)impNazwaKth2 ?? DBNull.Value,System.Data.DbType.AnsiString, impNazwaKth2 == null?1:impNazwaKth2.Length, (object)impKodPocztowyKth ?? DBNull.Value,System.Data.DbType.AnsiString, impKodPocztowyKth == null?1:impKodPocztowyKth.Length, (object)impMiastoKth ?? DBNull.Value,System.Data.DbType.AnsiString, impMiastoKth == null?1:impMiastoKth.Length, (object)impUlicaKth ?? DBNull.Value,System.Data.DbType.AnsiString, impUlicaKth == null?1:impUlicaKth.Length, (object)impTresc1 ?? DBNull.Value,System.Data.DbType.AnsiString, impTresc1 == null?1:impTresc1.Length, (object)impTresc2 ?? DBNull.Value,System.Data.DbType.AnsiString, impTresc2 == null?1:impTresc2.Length, (object)impSzczeg1 ?? DBNull.Value,System.Data.DbType.AnsiString, impSzczeg1 == null?1:impSzczeg1.Length, (object)impSzczeg2 ?? DBNull.Value,System.Data.DbType.AnsiString, impSzczeg2 == null?1:impSzczeg2.Length, (object)impSzczeg3 ?? DBNull.Value,System.Data.DbType.AnsiString, impSzczeg3 == null?1:impSzczeg3.Length, (object)impSzczeg4 ?? DBNull.Value,System.Data.DbType.AnsiString, impSzczeg4 == null?1:impSzczeg4.Length, (object)impSzczeg5 ?? DBNull.Value,System.Data.DbType.AnsiString, impSzczeg5 == null?1:impSzczeg5.Length, (object)impSzczeg6 ?? DBNull.Value,System.Data.DbType.AnsiString, impSzczeg6 == null?1:impSzczeg6.Length, (object)impKodOperacjiKlucz ?? DBNull.Value,System.Data.DbType.AnsiString, impKodOperacjiKlucz == null?1:impKodOperacjiKlucz.Length, (object)impNazwaOper ?? DBNull.Value,System.Data.DbType.AnsiString, impNazwaOper == null?1:impNazwaOper.Length, (object)impKodTranSWIFT ?? DBNull.Value,System.Data.DbType.AnsiString, impKodTranSWIFT == null?1:impKodTranSWIFT.Length, (object)impKodTranBanku ?? DBNull.Value,System.Data.DbType.Int16, impKodTranBanku == null?1:2, (object)impStrona ?? DBNull.Value,System.Data.DbType.StringFixedLength, impStrona == null?1:1, new DecimalParameter((object)impKwotaPLN ?? DBNull.Value,12,2),System.Data.DbType.Decimal, 5, new DecimalParameter((object)impKurs ?? DBNull.Value,12,6),System.Data.DbType.Decimal, 5, new DecimalParameter((object)impKwotaWAL ?? DBNull.Value,12,2),System.Data.DbType.Decimal, 5, new DecimalParameter((object)impJednPrzel ?? DBNull.Value,12,6),System.Data.DbType.Decimal, 5, (object)impBledy ?? DBNull.Value,System.Data.DbType.Boolean, impBledy == null?1:1, (object)impBledyInfo ?? DBNull.Value,System.Data.DbType.AnsiString, impBledyInfo == null?1:impBledyInfo.Length, (object)infraJakKth ?? DBNull.Value,System.Data.DbType.StringFixedLength, infraJakKth == null?1:1, (object)sySlow ?? DBNull.Value,System.Data.DbType.AnsiString, sySlow == null?1:sySlow.Length, (object)syKth ?? DBNull.Value,System.Data.DbType.AnsiString, syKth == null?1:syKth.Length, (object)infraOkresPrzelewu ?? DBNull.Value,System.Data.DbType.Int16, infraOkresPrzelewu == null?1:2, (object)infraSystemPrzelewu ?? DBNull.Value,System.Data.DbType.AnsiString, infraSystemPrzelewu == null?1:infraSystemPrzelewu.Length, new DecimalParameter((object)infraNrPrzelewu ?? DBNull.Value,53,0),System.Data.DbType.Single, 5, (object)infraAlgKth ?? DBNull.Value,System.Data.DbType.AnsiString, infraAlgKth == null?1:infraAlgKth.Length, (object)infraWeryfKth ?? DBNull.Value,System.Data.DbType.Boolean, infraWeryfKth == null?1:1, (object)infraAlgPary ?? DBNull.Value,System.Data.DbType.AnsiString, infraAlgPary == null?1:infraAlgPary.Length, (object)infraWeryfPary ?? DBNull.Value,System.Data.DbType.Boolean, infraWeryfPary == null?1:1, (object)infraNrPary ?? DBNull.Value,System.Data.DbType.AnsiString, infraNrPary == null?1:infraNrPary.Length, (object)infraRodzDokRozrach ?? DBNull.Value,System.Data.DbType.AnsiString, infraRodzDokRozrach == null?1:infraRodzDokRozrach.Length, (object)infraSchemat ?? DBNull.Value,System.Data.DbType.AnsiString, infraSchemat == null?1:infraSchemat.Length, (object)okresO ?? DBNull.Value,System.Data.DbType.Int16, okresO == null?1:2, (object)kontoKsiegowe ?? DBNull.Value,System.Data.DbType.AnsiString, kontoKsiegowe == null?1:kontoKsiegowe.Length, (object)infraStatus ?? DBNull.Value,System.Data.DbType.StringFixedLength, infraStatus == null?1:1, (object)infraAnulowany ?? DBNull.Value,System.Data.DbType.Boolean, infraAnulowany == null?1:1, upr.Login,System.Data.DbType.AnsiString,upr.Login.Length);
	        return true;
        }
        
        /// <summary>
        /// Overwrites every column of the row whose key equals the object's key fields and returns
        /// true even if no row matched. The SET part writes the four key columns from the same
        /// fields the WHERE part uses, so the row keeps its key.
        /// </summary>
        public bool Modyfikuj()
        {
	        DostepBd _baza=baza;
	        string zapytanie =
	    @"update HBWBImpDet set Rok=@0, KontoKlucz=@1, ImpNrWB=@2, InfraLpWB=@3, ImpDataWaluty=@4, ImpOpisOperacji=@5, ImpRefKlienta=@6, ImpRefBanku=@7, ImpBankKTH=@8, ImpRachKTH=@9, ImpNazwaKth1=@10, ImpNazwaKth2=@11, ImpKodPocztowyKth=@12, ImpMiastoKth=@13, ImpUlicaKth=@14, ImpTresc1=@15, ImpTresc2=@16, ImpSzczeg1=@17, ImpSzczeg2=@18, ImpSzczeg3=@19, ImpSzczeg4=@20, ImpSzczeg5=@21, ImpSzczeg6=@22, ImpKodOperacjiKlucz=@23, ImpNazwaOper=@24, ImpKodTranSWIFT=@25, ImpKodTranBanku=@26, ImpStrona=@27, ImpKwotaPLN=@28, ImpKurs=@29, ImpKwotaWAL=@30, ImpJednPrzel=@31, ImpBledy=@32, ImpBledyInfo=@33, InfraJakKth=@34, SySlow=@35, SyKth=@36, InfraOkresPrzelewu=@37, InfraSystemPrzelewu=@38, InfraNrPrzelewu=@39, InfraAlgKth=@40, InfraWeryfKth=@41, InfraAlgPary=@42, InfraWeryfPary=@43, InfraNrPary=@44, InfraRodzDokRozrach=@45, InfraSchemat=@46, OkresO=@47, KontoKsiegowe=@48, InfraStatus=@49, InfraAnulowany=@50, Oper=@51, DataCzas=GetDate() where Rok=@52 and KontoKlucz=@53 and ImpNrWB=@54 and InfraLpWB=@55";
	        // Holds 56 triples: @0..@50 carry the fields, @51 the login, and @52..@55 repeat the
	        // four key fields for the WHERE clause. Both key groups must change together.
	        _baza.PolBezW(zapytanie, (object)rok ?? DBNull.Value,System.Data.DbType.Int16, rok == null?1:2, (object)kontoKlucz ?? DBNull.Value,System.Data.DbType.AnsiString, kontoKlucz == null?1:kontoKlucz.Length, (object)impNrWB ?? DBNull.Value,System.Data.DbType.Int64, impNrWB == null?1:8, (object)infraLpWB ?? DBNull.Value,System.Data.DbType.Int16, infraLpWB == null?1:2, (object)impDataWaluty ?? DBNull.Value,System.Data.DbType.DateTime, impDataWaluty == null?1:4, (object)impOpisOperacji ?? DBNull.Value,System.Data.DbType.AnsiString, impOpisOperacji == null?1:impOpisOperacji.Length, (object)impRefKlienta ?? DBNull.Value,System.Data.DbType.AnsiString, impRefKlienta == null?1:impRefKlienta.Length, (object)impRefBanku ?? DBNull.Value,System.Data.DbType.AnsiString, impRefBanku == null?1:impRefBanku.Length, (object)impBankKTH ?? DBNull.Value,System.Data.DbType.AnsiString, impBankKTH == null?1:impBankKTH.Length, (object)impRachKTH ?? DBNull.Value,System.Data.DbType.AnsiString, impRachKTH == null?1:impRachKTH.Length, (object)impNazwaKth1 ?? DBNull.Value,System.Data.DbType.AnsiString, impNazwaKth1 == null?1:impNazwaKth1.Length, (object)impNazwaKth2 ?? DBNull.Value,System.Data.DbType.AnsiString, impNazwaKth2 == null?1:impNazwaKth2.Length, (object)impKodPocztowyKth ?? DBNull.Value,System.Data.DbType.AnsiString, impKodPocztowyKth == null?1:impKodPocztowyKth.Length, (object)impMiastoKth ?? DBNull.Value,System.Data.DbType.AnsiString, impMiastoKth == null?1:impMiastoKth.Length, (object)impUlicaKth ?? DBNull.Value,System.Data.DbType.AnsiString, impUlicaKth == null?1:impUlicaKth.Length, (object)impTresc1 ?? DBNull.Value,System.Data.DbType.AnsiString, impTresc1 == null?1:impTresc1.Length, (object)impTresc2 ?? DBNull.Value,System.Data.DbType.AnsiString, impTresc2 == null?1:impTresc2.Length, (object)impSzczeg1 ?? DBNull.Value,System.Data.DbType.AnsiString, impSzczeg1 == null?1:impSzczeg1.Length, (object)impSzczeg2 ?? DBNull.Value,System.Data.DbType.AnsiString, impSzczeg2 == null?1:impSzczeg2.Length, (object)impSzczeg3 ?? DBNull.Value,System.Data.DbType.AnsiString, impSzczeg3 == null?1:impSzczeg3.Length, (object)impSzczeg4 ?? DBNull.Value,System.Data.DbType.AnsiString, impSzczeg4 == null?1:impSzczeg4.Length, (object)impSzczeg5 ?? DBNull.Value,System.Data.DbType.AnsiString, impSzczeg5 == null?1:impSzczeg5.Length, (object)impSzczeg6 ?? DBNull.Value,System.Data.DbType.AnsiString, impSzczeg6 == null?1:impSzczeg6.Length, (object)impKodOperacjiKlucz ?? DBNull.Value,System.Data.DbType.AnsiString, impKodOperacjiKlucz == null?1:impKodOperacjiKlucz.Length, (object)impNazwaOper ?? DBNull.Value,System.Data.DbType.AnsiString, impNazwaOper == null?1:impNazwaOper.Length, (object)impKodTranSWIFT ?? DBNull.Value,System.Data.DbType.AnsiString, impKodTranSWIFT == null?1:impKodTranSWIFT.Length, (object)impKodTranBanku ?? DBNull.Value,System.Data.DbType.Int16, impKodTranBanku == null?1:2, (object)impStrona ?? DBNull.Value,System.Data.DbType.StringFixedLength, impStrona == null?1:1, new DecimalParameter((object)impKwotaPLN ?? DBNull.Value,12,2),System.Data.DbType.Decimal, 5, new DecimalParameter((object)impKurs ?? DBNull.Value,12,6),System.Data.DbType.Decimal, 5, new DecimalParameter((object)impKwotaWAL ?? DBNull.Value,12,2),System.Data.DbType.Decimal, 5, new DecimalParameter((object)impJednPrzel ?? DBNull.Value,12,6),System.Data.DbType.Decimal, 5, (object)impBledy ?? DBNull.Value,System.Data.DbType.Boolean, impBledy == null?1:1, (object)impBledyInfo ?? DBNull.Value,System.Data.DbType.AnsiString, impBledyInfo == null?1:impBledyInfo.Length, (object)infraJakKth ?? DBNull.Value,System.Data.DbType.StringFixedLength, infraJakKth == null?1:1, (object)sySlow ?? DBNull.Value,System.Data.DbType.AnsiString, sySlow == null?1:sySlow.Length, (object)syKth ?? DBNull.Value,System.Data.DbType.AnsiString, syKth == null?1:syKth.Length, (object)infraOkresPrzelewu ?? DBNull.Value,System.Data.DbType.Int16, infraOkresPrzelewu == null?1:2, (object)infraSystemPrzelewu ?? DBNull.Value,System.Data.DbType.AnsiString, infraSystemPrzelewu == null?1:infraSystemPrzelewu.Length, new DecimalParameter((object)infraNrPrzelewu ?? DBNull.Value,53,0),System.Data.DbType.Single, 5, (object)infraAlgKth ?? DBNull.Value,System.Data.DbType.AnsiString, infraAlgKth == null?1:infraAlgKth.Length, (object)infraWeryfKth ?? DBNull.Value,System.Data.DbType.Boolean, infraWeryfKth == null?1:1, (object)infraAlgPary ?? DBNull.Value,System.Data.DbType.AnsiString, infraAlgPary == null?1:infraAlgPary.Length, (object)infraWeryfPary ?? DBNull.Value,System.Data.DbType.Boolean, infraWeryfPary == null?1:1, (object)infraNrPary ?? DBNull.Value,System.Data.DbType.AnsiString, infraNrPary == null?1:infraNrPary.Length, (object)infraRodzDokRozrach ?? DBNull.Value,System.Data.DbType.AnsiString, infraRodzDokRozrach == null?1:infraRodzDokRozrach.Length, (object)infraSchemat ?? DBNull.Value,System.Data.DbType.AnsiString, infraSchemat == null?1:infraSchemat.Length, (object)okresO ?? DBNull.Value,System.Data.DbType.Int16, okresO == null?1:2, (object)kontoKsiegowe ?? DBNull.Value,System.Data.DbType.AnsiString, kontoKsiegowe == null?1:kontoKsiegowe.Length, (object)infraStatus ?? DBNull.Value,System.Data.DbType.StringFixedLength, infraStatus == null?1:1, (object)infraAnulowany ?? DBNull.Value,System.Data.DbType.Boolean, infraAnulowany == null?1:1, upr.Login,System.Data.DbType.AnsiString,upr.Login.Length, (object)rok ?? DBNull.Value,System.Data.DbType.Int16, rok == null?1:2, (object)kontoKlucz ?? DBNull.Value,System.Data.DbType.AnsiString, kontoKlucz == null?1:kontoKlucz.Length, (object)impNrWB ?? DBNull.Value,System.Data.DbType.Int64, impNrWB == null?1:8, (object)infraLpWB ?? DBNull.Value,System.Data.DbType.Int16, infraLpWB == null?1:2 );
	        return true;
        }
        
        /// <summary>
        /// Deletes the row with the object's key. Before that, Modyfikuj stamps the row with the
        /// current field values and login inside the same transaction. When this method opened the
        /// transaction, the update and the delete are committed together, or rolled back together
        /// on any exception.
        /// </summary>
        public bool Usun()
        {
	        // Records whether this call started the transaction. Only then does it commit or roll
	        // back and close the connection. When otwarte is false, the transaction and the
	        // connection it opened are left as they are.
	        bool otwarte=false;
	        baza.OtworzPolaczenie();
	        otwarte = baza.OtworzTransakcje();
	        // Sets oper and dataCzas on the object itself. Modyfikuj still writes upr.Login and
	        // the server's GetDate() to the row, so dataCzas affects only the in-memory object.
	        oper = upr.Login;
	        dataCzas = DateTime.Now;
	        try
	        {
		        // Must run before the delete, because it finds the row by the same key. After the
		        // delete, no row would be left to update.
		        Modyfikuj();     
		        DostepBd _baza=baza;
		        string zapytanie="delete from HBWBImpDet where Rok=@0 and KontoKlucz=@1 and ImpNrWB=@2 and InfraLpWB=@3 ";
		        _baza.PolBezW(zapytanie, (object)rok ?? DBNull.Value,System.Data.DbType.Int16, rok == null?1:2, (object)kontoKlucz ?? DBNull.Value,System.Data.DbType.AnsiString, kontoKlucz == null?1:kontoKlucz.Length, (object)impNrWB ?? DBNull.Value,System.Data.DbType.Int64, impNrWB == null?1:8, (object)infraLpWB ?? DBNull.Value,System.Data.DbType.Int16, infraLpWB == null?1:2 );
		        if (otwarte)
		        {
			        baza.ZamknijTransakcje(true);
			        baza.ZamknijPolaczenie();
		        }
	        }
	        catch (Exception e)
	        {
		        // Rolls back the update and the delete together before the exception is rethrown
		        // to the caller.
		        if (otwarte)
		        {
			        baza.ZamknijTransakcje(false);
			        baza.ZamknijPolaczenie();
		        }
		        throw e;
	        }
	        return true;
        }


        /// <summary>
        /// Reads each column by name inside its own try/catch. A missing column or a value that
        /// fails to parse leaves just that field null, and the rest are still read. Values are
        /// turned into text and then parsed, so dates and decimals depend on the current culture
        /// both ways. Extra columns, such as those added by the joins in DajWszystkoDlaNaglowka,
        /// are ignored.
        /// </summary>
        public static HBWBImpDet DataRow2HBWBImpDet(DataRow dr)
        {
	        try
	        {
		        HBWBImpDet x=new HBWBImpDet();
		        // A null or missing column name, or a number outside the int range, is caught
		        // here; rok is then left null.
		        try	{	x.rok = dr.IsNull("Rok") ? (int?)null : int.Parse(dr["Rok"].ToString()); } catch{}
		        try	{	x.kontoKlucz = dr.IsNull("KontoKlucz") ? null : dr["KontoKlucz"].ToString(); } catch{}
		        try	{	x.impNrWB = dr.IsNull("ImpNrWB") ? (long?)null : long.Parse(dr["ImpNrWB"].ToString()); } catch{}
		        try	{	x.infraLpWB = dr.IsNull("InfraLpWB") ? (int?)null : int.Parse(dr["InfraLpWB"].ToString()); } catch{}
		        try	{	x.impDataWaluty = dr.IsNull("ImpDataWaluty") ? (DateTime?)null : DateTime.Parse(dr["ImpDataWaluty"].ToString()); } catch{}
		        try	{	x.impOpisOperacji = dr.IsNull("ImpOpisOperacji") ? null : dr["ImpOpisOperacji"].ToString(); } catch{}
		        try	{	x.impRefKlienta = dr.IsNull("ImpRefKlienta") ? null : dr["ImpRefKlienta"].ToString(); } catch{}
		        try	{	x.impRefBanku = dr.IsNull("ImpRefBanku") ? null : dr["ImpRefBanku"].ToString(); } catch{}
		        try	{	x.impBankKTH = dr.IsNull("ImpBankKTH") ? null : dr["ImpBankKTH"].ToString(); } catch{}
		        try	{	x.impRachKTH = dr.IsNull("ImpRachKTH") ? null : dr["ImpRachKTH"].ToString(); } catch{}
		        try	{	x.impNazwaKth1 = dr.IsNull("ImpNazwaKth1") ? null : dr["ImpNazwaKth1"].ToString(); } catch{}
		        try	{	x.impNazwaKth2 = dr.IsNull("ImpNazwaKth2") ? null : dr["ImpNazwaKth2"].ToString(); } catch{}
		        try	{	x.impKodPocztowyKth = dr.IsNull("ImpKodPocztowyKth") ? null : dr["ImpKodPocztowyKth"].ToString(); } catch{}
		        try	{	x.impMiastoKth = dr.IsNull("ImpMiastoKth") ? null : dr["ImpMiastoKth"].ToString(); } catch{}
		        try	{	x.impUlicaKth = dr.IsNull("ImpUlicaKth") ? null : dr["ImpUlicaKth"].ToString(); } catch{}
		        try	{	x.impTresc1 = dr.IsNull("ImpTresc1") ? null : dr["ImpTresc1"].ToString(); } catch{}
		        try	{	x.impTresc2 = dr.IsNull("ImpTresc2") ? null : dr["ImpTresc2"].ToString(); } catch{}
		        try	{	x.impSzczeg1 = dr.IsNull("ImpSzczeg1") ? null : dr["ImpSzczeg1"].ToString(); } catch{}
		        try	{	x.impSzczeg2 = dr.IsNull("ImpSzczeg2") ? null : dr["ImpSzczeg2"].ToString(); } catch{}
		        try	{	x.impSzczeg3 = dr.IsNull("ImpSzczeg3") ? null : dr["ImpSzczeg3"].ToString(); } catch{}
		        try	{	x.impSzczeg4 = dr.IsNull("ImpSzczeg4") ? null : dr["ImpSzczeg4"].ToString(); } catch{}
		        try	{	x.impSzczeg5 = dr.IsNull("ImpSzczeg5") ? null : dr["ImpSzczeg5"].ToString(); } catch{}
		        try	{	x.impSzczeg6 = dr.IsNull("ImpSzczeg6") ? null : dr["ImpSzczeg6"].ToString(); } catch{}
		        try	{	x.impKodOperacjiKlucz = dr.IsNull("ImpKodOperacjiKlucz") ? null : dr["ImpKodOperacjiKlucz"].ToString(); } catch{}
		        try	{	x.impNazwaOper = dr.IsNull("ImpNazwaOper") ? null : dr["ImpNazwaOper"].ToString(); } catch{}
		        try	{	x.impKodTranSWIFT = dr.IsNull("ImpKodTranSWIFT") ? null : dr["ImpKodTranSWIFT"].ToString(); } catch{}
		        try	{	x.impKodTranBanku = dr.IsNull("ImpKodTranBanku") ? (int?)null : int.Parse(dr["ImpKodTranBanku"].ToString()); } catch{}
		        // Keeps only the first character of the text. An empty string makes [0] throw, and
		        // the catch leaves impStrona null.
		        try	{	x.impStrona = dr.IsNull("ImpStrona") ? (char?)null : dr["ImpStrona"].ToString()[0]; } catch{}
		        try	{	x.impKwotaPLN = dr.IsNull("ImpKwotaPLN") ? (decimal?)null : decimal.Parse(dr["ImpKwotaPLN"].ToString()); } catch{}
		        try	{	x.impKurs = dr.IsNull("ImpKurs") ? (decimal?)null : decimal.Parse(dr["ImpKurs"].ToString()); } catch{}
		        try	{	x.impKwotaWAL = dr.IsNull("ImpKwotaWAL") ? (decimal?)null : decimal.Parse(dr["ImpKwotaWAL"].ToString()); } catch{}
		        try	{	x.impJednPrzel = dr.IsNull("ImpJednPrzel") ? (decimal?)null : decimal.Parse(dr["ImpJednPrzel"].ToString()); } catch{}
		        // bool.Parse accepts only "True" or "False" in any letter case, which is how a
		        // boolean column prints. A column holding the number 1 would print "1" and leave
		        // impBledy null.
		        try	{	x.impBledy = dr.IsNull("ImpBledy") ? (bool?)null : bool.Parse(dr["ImpBledy"].ToString()); } catch{}
		        try	{	x.impBledyInfo = dr.IsNull("ImpBledyInfo") ? null : dr["ImpBledyInfo"].ToString(); } catch{}
		        try	{	x.infraJakKth = dr.IsNull("InfraJakKth") ? (char?)null : dr["InfraJakKth"].ToString()[0]; } catch{}
		        try	{	x.sySlow = dr.IsNull("SySlow") ? null : dr["SySlow"].ToString(); } catch{}
		        try	{	x.syKth = dr.IsNull("SyKth") ? null : dr["SyKth"].ToString(); } catch{}
		        try	{	x.infraOkresPrzelewu = dr.IsNull("InfraOkresPrzelewu") ? (int?)null : int.Parse(dr["InfraOkresPrzelewu"].ToString()); } catch{}
		        try	{	x.infraSystemPrzelewu = dr.IsNull("InfraSystemPrzelewu") ? null : dr["InfraSystemPrzelewu"].ToString(); } catch{}
		        // Parses the text form of the value, so a value that does not parse as float in
		        // the current culture leaves infraNrPrzelewu null.
		        try	{	x.infraNrPrzelewu = dr.IsNull("InfraNrPrzelewu") ? (float?)null : float.Parse(dr["InfraNrPrzelewu"].ToString()); } catch{}
		        try	{	x.infraAlgKth = dr.IsNull("InfraAlgKth") ? null : dr["InfraAlgKth"].ToString(); } catch{}
		        try	{	x.infraWeryfKth = dr.IsNull("InfraWeryfKth") ? (bool?)null : bool.Parse(dr["InfraWeryfKth"].ToString()); } catch{}
		        try	{	x.infraAlgPary = dr.IsNull("InfraAlgPary") ? null : dr["InfraAlgPary"].ToString(); } catch{}
		        try	{	x.infraWeryfPary = dr.IsNull("InfraWeryfPary") ? (bool?)null : bool.Parse(dr["InfraWeryfPary"].ToString()); } catch{}
		        try	{	x.infraNrPary = dr.IsNull("InfraNrPary") ? null : dr["InfraNrPary"].ToString(); } catch{}
		        try	{	x.infraRodzDokRozrach = dr.IsNull("InfraRodzDokRozrach") ? null : dr["InfraRodzDokRozrach"].ToString(); } catch{}
		        try	{	x.infraSchemat = dr.IsNull("InfraSchemat") ? null : dr["InfraSchemat"].ToString(); } catch{}
		        try	{	x.okresO = dr.IsNull("OkresO") ? (int?)null : int.Parse(dr["OkresO"].ToString()); } catch{}
		        try {	x.kontoKsiegowe = dr.IsNull("KontoKsiegowe") ? null : dr["KontoKsiegowe"].ToString();  } catch { }
		        try	{	x.infraStatus = dr.IsNull("InfraStatus") ? (char?)null : dr["InfraStatus"].ToString()[0]; } catch{}
		        try	{	x.infraAnulowany = dr.IsNull("InfraAnulowany") ? (bool?)null : bool.Parse(dr["InfraAnulowany"].ToString()); } catch{}
		        try	{	x.oper = dr.IsNull("Oper") ? null : dr["Oper"].ToString(); } catch{}
		        try	{	x.dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : DateTime.Parse(dr["DataCzas"].ToString()); } catch{}
		        // The outer catch below returns null only if something outside the per-column
		        // blocks throws, for example if creating the object fails.
		        return x;
	        }
	        catch
	        {
		        return null;
	        }
        }

	    /// <summary>
	    /// Scans dt from the first row and returns the index of the first row whose four key
	    /// columns print the same as x's key, or -1 if none match or x is null. A null rok, impNrWB
	    /// or infraLpWB prints as an empty string, and so does DBNull. A null kontoKlucz is
	    /// likewise compared as an empty string, so null keys match rows holding DBNull. Missing
	    /// key columns or a null dt throw, because nothing here catches them.
	    /// </summary>
	    public static int SzukajPozWDT(HBWBImpDet x, DataTable dt)
	    {
		    if (x != null)
		    {
			    int i = 0;
				    while (i < dt.Rows.Count && !(dt.Rows[i]["Rok"].ToString() == x.rok.ToString() && dt.Rows[i]["KontoKlucz"].ToString() == (x.kontoKlucz ?? "") && dt.Rows[i]["ImpNrWB"].ToString() == x.impNrWB.ToString() && dt.Rows[i]["InfraLpWB"].ToString() == x.infraLpWB.ToString() )) i++;
				    // Reaching the end of the table without a match is reported as -1. For
				    // example, with 10 rows and no match, i stops at 10 and the method returns -1.
				    return i == dt.Rows.Count ? -1 : i;
		    }
		    else return -1;
	    }

	    /// <summary>
	    /// Returns the first row whose named column prints exactly wartKolumny, converted through
	    /// DataRow2HBWBImpDet. The comparison is an ordinal, case-sensitive string equality. A
	    /// missing column, a null dt or any other exception yields null, the same as no match.
	    /// </summary>
	    public static HBWBImpDet SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
	    {
		    try
		    {
			    int i = 0;
			    while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny) i++;
			    if (i == dt.Rows.Count) return null;
			    return HBWBImpDet.DataRow2HBWBImpDet(dt.Rows[i]);
		    }
		    catch
		    {
			    return null;
		    }
	    }

        #region IKlasaDziedzinowa Members

        /// <summary>
        /// Returns null for every key; the object's own key is not consulted.
        /// </summary>
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            return null;
        }

        /// <summary>
        /// Reports false for every key.
        /// </summary>
        public bool I_SprawdzPoprawnosc(string klucz)
        {
            return false;
        }

        /// <summary>
        /// Returns an empty string whatever the key.
        /// </summary>
        public string I_PobierzOpis(string klucz)
        {
            return "";
        }

        /// <summary>
        /// Returns an empty string rather than building a key from the four key fields.
        /// </summary>
        public string I_DajKlucz()
        {
            return "";
        }

        #endregion

        /// <summary>
        /// Loads only the rows for one rok and kontoklucz into the same "HBWBImpDet" table in ds.
        /// This overload binds rok as Int32 and kontoklucz as String, unlike the keyed methods
        /// above, which use Int16 and AnsiString. A null kontoklucz throws at .Length before any
        /// query runs.
        /// </summary>
        public static DataSet DajWszystko(int rok, string kontoklucz, DataSet ds)
        {
            baza.PolDajDS_DA(
@"select rok, kontoKlucz, impNrWB, infraLpWB, impDataWaluty, impOpisOperacji, impRefKlienta, impRefBanku, impBankKTH, impRachKTH, impNazwaKth1, impNazwaKth2, impKodPocztowyKth, impMiastoKth, impUlicaKth, impTresc1, impTresc2, impSzczeg1, impSzczeg2, impSzczeg3, impSzczeg4, impSzczeg5, impSzczeg6, impKodOperacjiKlucz, impNazwaOper, impKodTranSWIFT, impKodTranBanku, impStrona, impKwotaPLN, impKurs, impKwotaWAL, impJednPrzel, impBledy, impBledyInfo, infraJakKth, sySlow, syKth, infraOkresPrzelewu, infraSystemPrzelewu, infraNrPrzelewu, infraAlgKth, infraWeryfKth, infraAlgPary, infraWeryfPary, infraNrPary, infraRodzDokRozrach, infraSchemat,okresO, kontoKsiegowe , infraStatus, infraAnulowany, oper, dataCzas from HBWBImpDet where rok = @0 and kontoklucz = @1"
                , "HBWBImpDet", ds
                , rok, System.Data.DbType.Int32, 4, kontoklucz, System.Data.DbType.String, kontoklucz.Length
            );
            // Sets the same four-column key as the unfiltered overload, so callers can use
            // Rows.Find the same way on either result.
            ds.Tables["HBWBImpDet"].PrimaryKey = new DataColumn[] { ds.Tables["HBWBImpDet"].Columns["Rok"], ds.Tables["HBWBImpDet"].Columns["KontoKlucz"], ds.Tables["HBWBImpDet"].Columns["ImpNrWB"], ds.Tables["HBWBImpDet"].Columns["InfraLpWB"] };
            return ds;
        }

        /// <summary>
        /// Loads the detail rows of one header (rok, kontoklucz, impNrWB) together with lookup
        /// columns. XNagObEw gives the Kategoria for the row's SySlow. XSlKth is joined only when
        /// Kategoria is 'K', and XKOP only when Kategoria is 'O' or SySlow is 'XKP'.
        /// XSlKthXKopNazwaSkr takes the XSlKth name first and falls back to the XKOP one. The INNER
        /// JOIN drops detail rows that have no matching HBWBImpNag header.
        /// </summary>
        public static DataSet DajWszystkoDlaNaglowka(int rok, string kontoklucz, long impNrWB, DataSet ds)
        {
	        // The NIP is stripped of dashes and spaces and becomes NULL when nothing is left:
	        // "123-456 78" gives "12345678", and " - " gives NULL. The OUTER APPLY looks for an
	        // XBialeKontaRaport row only when an XSlKth row was found. It matches on the header's
	        // ImpDataWB, the row's ImpRachKTH and that stripped NIP, with an empty string standing
	        // in for a NULL NIP. When no report row matches, the result column is NULL.
	        string zapytanie = 
 @"SELECT	det.rok, det.kontoKlucz, det.impNrWB, det.infraLpWB, det.impDataWaluty, det.impOpisOperacji, det.impRefKlienta, det.impRefBanku, det.impBankKTH, det.impRachKTH, det.impNazwaKth1, det.impNazwaKth2, det.impKodPocztowyKth, det.impMiastoKth, det.impUlicaKth, det.impTresc1, det.impTresc2, det.impSzczeg1, det.impSzczeg2, det.impSzczeg3, det.impSzczeg4, det.impSzczeg5, det.impSzczeg6, det.impKodOperacjiKlucz, det.impNazwaOper, det.impKodTranSWIFT, det.impKodTranBanku, det.impStrona, det.impKwotaPLN, det.impKurs, impKwotaWAL, det.impJednPrzel, det.impBledy, det.impBledyInfo, det.infraJakKth, det.sySlow, det.syKth, det.infraOkresPrzelewu, det.infraSystemPrzelewu, det.infraNrPrzelewu, det.infraAlgKth, det.infraWeryfKth, det.infraAlgPary, det.infraWeryfPary, det.infraNrPary, det.infraRodzDokRozrach, det.infraSchemat,det.okresO,det.kontoKsiegowe, det.infraStatus, det.infraAnulowany, det.oper, det.dataCzas, 
		        COALESCE(kth.NaSkrKth, xkop.NazwaSkr) XSlKthXKopNazwaSkr,
		        CASE WHEN nagObEw.Kategoria = 'K' THEN 1 ELSE 0 END CzyXSlKth,
		        CASE WHEN REPLACE(REPLACE(kth.NIP, '-', ''), ' ', '') <> '' THEN REPLACE(REPLACE(kth.NIP, '-', ''), ' ', '') END XSlKthNIP,
		        kth.SyKraj XSlKthSyKraj,
                BialeKonto.WynikSprawdzenia XBialeKontaRaportWynikSprawdzenia
        FROM	HBWBImpDet det
        LEFT OUTER JOIN XNagObEw nagObEw
	        ON	nagObEw.SySlow = det.SySlow
        LEFT OUTER JOIN	XSlKth kth
	        ON	kth.SySlow = det.SySlow
	        AND	kth.SyKth = det.SyKth
	        AND	nagObEw.Kategoria = 'K'
        LEFT OUTER JOIN	XKOP xkop
	        ON	xkop.SySlow = det.SySlow
	        AND	xkop.NrEwid = det.SyKth
	        AND	(nagObEw.Kategoria = 'O'
		        OR det.SySlow = 'XKP')
        INNER JOIN HBWBImpNag N
	        ON	det.Rok = N.Rok
	        AND	det.KontoKlucz = N.KontoKlucz
	        AND	det.ImpNrWB = N.ImpNrWb
        OUTER APPLY
        (
	        SELECT	TOP(1) *
	        FROM	XBialeKontaRaport R
	        WHERE	Kth.SySlow IS NOT NULL
		        AND R.Data = N.ImpDataWB
		        AND	R.KontoBankowe = det.ImpRachKTH
		        AND	R.NIP = CASE WHEN REPLACE(REPLACE(Kth.NIP, '-', ''), ' ', '') <> '' THEN REPLACE(REPLACE(Kth.NIP, '-', ''), ' ', '') ELSE '' END
        ) BialeKonto
        WHERE	det.rok = @0 
	        AND	det.kontoklucz = @1 
	        AND	det.impNrWB = @2";

            // Binds @0..@2 in order: rok as Int32 with size 4, kontoklucz as String with its
            // length, and impNrWB as Int64 with size 8. A null kontoklucz throws at .Length.
            baza.PolDajDS_DA(zapytanie, "HBWBImpDet", ds
                , rok, System.Data.DbType.Int32, 4, kontoklucz, System.Data.DbType.String, kontoklucz.Length, impNrWB, System.Data.DbType.Int64, 8
            );
            // The key can only be set when each detail row appears once in the result, so each
            // lookup join must match at most one row per detail.
            ds.Tables["HBWBImpDet"].PrimaryKey = new DataColumn[] { ds.Tables["HBWBImpDet"].Columns["Rok"], ds.Tables["HBWBImpDet"].Columns["KontoKlucz"], ds.Tables["HBWBImpDet"].Columns["ImpNrWB"], ds.Tables["HBWBImpDet"].Columns["InfraLpWB"] };
            return ds;
        }

        public static DataSet DajWszystkoDlaOkresuIKonta(int okresO, string kontoklucz, bool tylkoNieZadekretowane, DataSet ds)
        {
            string zapytanie =
@"SELECT	det.rok, det.kontoKlucz, det.impNrWB, det.infraLpWB, det.impDataWaluty, det.impOpisOperacji, det.impRefKlienta, det.impRefBanku, det.impBankKTH, det.impRachKTH, det.impNazwaKth1, det.impNazwaKth2, det.impKodPocztowyKth, det.impMiastoKth, det.impUlicaKth, det.impTresc1, det.impTresc2, det.impSzczeg1, det.impSzczeg2, det.impSzczeg3, det.impSzczeg4, det.impSzczeg5, det.impSzczeg6, det.impKodOperacjiKlucz, det.impNazwaOper, det.impKodTranSWIFT, det.impKodTranBanku, det.impStrona, det.impKwotaPLN, det.impKurs, impKwotaWAL, det.impJednPrzel, det.impBledy, det.impBledyInfo, det.infraJakKth, det.sySlow, det.syKth, det.infraOkresPrzelewu, det.infraSystemPrzelewu, det.infraNrPrzelewu, det.infraAlgKth, det.infraWeryfKth, det.infraAlgPary, det.infraWeryfPary, det.infraNrPary, det.infraRodzDokRozrach, det.infraSchemat,det.okresO,det.kontoKsiegowe, det.infraStatus, det.infraAnulowany, det.oper, det.dataCzas, 
		        COALESCE(kth.NaSkrKth, xkop.NazwaSkr) XSlKthXKopNazwaSkr
        FROM	HBWBImpDet det
        LEFT OUTER JOIN XNagObEw nagObEw
	        ON	nagObEw.SySlow = det.SySlow
        LEFT OUTER JOIN	XSlKth kth
	        ON	kth.SySlow = det.SySlow
	        AND	kth.SyKth = det.SyKth
	        AND	nagObEw.Kategoria = 'K'
        LEFT OUTER JOIN	XKOP xkop
	        ON	xkop.SySlow = det.SySlow
	        AND	xkop.NrEwid = det.SyKth
	        AND	(nagObEw.Kategoria = 'O'
		        OR det.SySlow = 'XKP')
        INNER JOIN HBWBImpNag nag
            ON  nag.rok = det.rok
            AND nag.kontoKlucz = det.kontoKlucz
            AND nag.impNrWB = det.impNrWB
        WHERE	det.OkresO = @0 
	        AND	det.KontoKlucz = @1
            AND (@2 = 0
                OR nag.FKNrDowodu IS NULL)";

            // The Boolean is bound as @2 with size 1, and the query compares it with 0. Parameter
            // order must follow @0..@2.
            baza.PolDajDS_DA(zapytanie, "HBWBImpDet", ds
                , okresO, System.Data.DbType.Int32, 4, kontoklucz, System.Data.DbType.String, kontoklucz.Length
                , tylkoNieZadekretowane, System.Data.DbType.Boolean, 1);
            // Sets the same four-column key on the result. As in DajWszystkoDlaNaglowka, the key
            // can only be set when the lookup joins give each detail row once.
            ds.Tables["HBWBImpDet"].PrimaryKey = new DataColumn[] { ds.Tables["HBWBImpDet"].Columns["Rok"], ds.Tables["HBWBImpDet"].Columns["KontoKlucz"], ds.Tables["HBWBImpDet"].Columns["ImpNrWB"], ds.Tables["HBWBImpDet"].Columns["InfraLpWB"] };
            return ds;
        }

        /// <summary>
        /// The distinct operation codes with their descriptions for one account. A NULL code or
        /// description is passed as null, and a null kontoKlucz throws before the query runs.
        /// </summary>
        public static KodOpis[] DajOperacjeDlaKonta(string kontoKlucz)
        {
            string zapytanie =
@"SELECT	DISTINCT ImpKodOperacjiKlucz, ImpOpisOperacji
FROM	HBWBImpDet
WHERE	KontoKlucz = @0";

            List<KodOpis> wynik = new List<KodOpis>();
            // The using block disposes the reader even if a read throws. GetString expects both
            // columns to come back as strings.
            using (IDataReader reader = baza.PolDajDataReader(zapytanie, kontoKlucz, System.Data.DbType.AnsiString, kontoKlucz.Length))
            {
                while (reader.Read())
                {
                    // Each distinct pair becomes one KodOpis. The same code can appear several
                    // times when it comes with different descriptions.
                    wynik.Add(new KodOpis(reader.IsDBNull(0) ? null : reader.GetString(0), reader.IsDBNull(1) ? null : reader.GetString(1)));
                }
            }
            // An account with no rows gives an empty array, not null.
            return wynik.ToArray();
        }

        /// <summary>
        /// The distinct sides (ImpStrona) used with one operation code on one account. A NULL side
        /// is returned as null.
        /// </summary>
        public static string[] DajStronyDlaOperacji(string kontoKlucz, string kodOperacji)
        {
            // Both filters bind as AnsiString sized by length, so a null kontoKlucz or kodOperacji
            // throws at .Length before the query runs.
            string zapytanie =
@"SELECT	DISTINCT ImpStrona
FROM	HBWBImpDet
WHERE	KontoKlucz = @0
    AND ImpKodOperacjiKlucz = @1";

            List<string> wynik = new List<string>();
            using (IDataReader reader = baza.PolDajDataReader(zapytanie
                , kontoKlucz, System.Data.DbType.AnsiString, kontoKlucz.Length
                , kodOperacji, System.Data.DbType.AnsiString, kodOperacji.Length))
            {
                while (reader.Read())
                {
                    // Reads the fixed-length side column with GetString, so each entry is the
                    // stored text rather than a char.
                    wynik.Add(reader.IsDBNull(0) ? null : reader.GetString(0));
                }
            }
            // No matching rows gives an empty array.
            return wynik.ToArray();
        }
    }
}
