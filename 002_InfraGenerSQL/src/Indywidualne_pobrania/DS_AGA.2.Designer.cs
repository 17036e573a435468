#pragma warning disable 1591

namespace Infra.GenerSQL.Indywidualne_pobrania {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("DS_AGA")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class DS_AGA : global::System.Data.DataSet {
        
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class PRAC1DataTable : global::System.Data.TypedTableBase<PRAC1Row> {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            private void InitClass() {
                this.columnID = new global::System.Data.DataColumn("ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnID);
                this.columnNR_AKT = new global::System.Data.DataColumn("NR_AKT", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNR_AKT);
                this.columnNAZWISKO = new global::System.Data.DataColumn("NAZWISKO", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNAZWISKO);
                this.columnIMIE = new global::System.Data.DataColumn("IMIE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIMIE);
                this.columnPLEC = new global::System.Data.DataColumn("PLEC", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPLEC);
                this.columnIMIE2 = new global::System.Data.DataColumn("IMIE2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIMIE2);
                this.columnDATA_UR = new global::System.Data.DataColumn("DATA_UR", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDATA_UR);
                this.columnMIEJSCE_UR = new global::System.Data.DataColumn("MIEJSCE_UR", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMIEJSCE_UR);
                this.columnNAZWISKO_RODOWE = new global::System.Data.DataColumn("NAZWISKO_RODOWE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNAZWISKO_RODOWE);
                this.columnIMIE_OJCA = new global::System.Data.DataColumn("IMIE_OJCA", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIMIE_OJCA);
                this.columnIMIE_MATKI = new global::System.Data.DataColumn("IMIE_MATKI", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIMIE_MATKI);
                this.columnNAZWISKO_RODOWE_MATKI = new global::System.Data.DataColumn("NAZWISKO_RODOWE_MATKI", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNAZWISKO_RODOWE_MATKI);
                this.columnPESEL = new global::System.Data.DataColumn("PESEL", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPESEL);
                this.columnNIP = new global::System.Data.DataColumn("NIP", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNIP);
                this.columnDOW_OSOB_NR = new global::System.Data.DataColumn("DOW_OSOB_NR", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDOW_OSOB_NR);
                this.columnDOW_OSOB_DATA = new global::System.Data.DataColumn("DOW_OSOB_DATA", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDOW_OSOB_DATA);
                this.columnDOW_OSOB_PRZEZ = new global::System.Data.DataColumn("DOW_OSOB_PRZEZ", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDOW_OSOB_PRZEZ);
                this.columnSTAN_CYWILNY = new global::System.Data.DataColumn("STAN_CYWILNY", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSTAN_CYWILNY);
                this.columnTELEFON = new global::System.Data.DataColumn("TELEFON", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTELEFON);
                this.columnKONTO_BANKOWE = new global::System.Data.DataColumn("KONTO_BANKOWE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKONTO_BANKOWE);
                this.columnMAL_NAZWISKO = new global::System.Data.DataColumn("MAL_NAZWISKO", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMAL_NAZWISKO);
                this.columnMAL_IMIE = new global::System.Data.DataColumn("MAL_IMIE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMAL_IMIE);
                this.columnMAL_DATA_UR = new global::System.Data.DataColumn("MAL_DATA_UR", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMAL_DATA_UR);
                this.columnMAL_PESEL = new global::System.Data.DataColumn("MAL_PESEL", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMAL_PESEL);
                this.columnMAL_NAUTRZYMANIU = new global::System.Data.DataColumn("MAL_NAUTRZYMANIU", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMAL_NAUTRZYMANIU);
                this.columnMAL_INNYADRES = new global::System.Data.DataColumn("MAL_INNYADRES", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMAL_INNYADRES);
                this.columnMAL_DATA_POW_OB_UB = new global::System.Data.DataColumn("MAL_DATA_POW_OB_UB", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMAL_DATA_POW_OB_UB);
                this.columnMAL_NIP = new global::System.Data.DataColumn("MAL_NIP", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMAL_NIP);
                this.columnMAL_DOWOD = new global::System.Data.DataColumn("MAL_DOWOD", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMAL_DOWOD);
                this.columnWYKSZTALCENIE = new global::System.Data.DataColumn("WYKSZTALCENIE", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWYKSZTALCENIE);
                this.columnGMINA_DZ = new global::System.Data.DataColumn("GMINA_DZ", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGMINA_DZ);
                this.columnULICA = new global::System.Data.DataColumn("ULICA", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnULICA);
                this.columnNR_DOMU = new global::System.Data.DataColumn("NR_DOMU", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNR_DOMU);
                this.columnNR_LOKALU = new global::System.Data.DataColumn("NR_LOKALU", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNR_LOKALU);
                this.columnKOD_POCZT = new global::System.Data.DataColumn("KOD_POCZT", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKOD_POCZT);
                this.columnMIEJSCOWOSC = new global::System.Data.DataColumn("MIEJSCOWOSC", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMIEJSCOWOSC);
                this.columnPOCZTA = new global::System.Data.DataColumn("POCZTA", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPOCZTA);
                this.columnWOJEWODZTWO = new global::System.Data.DataColumn("WOJEWODZTWO", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWOJEWODZTWO);
                this.columnPOWIAT = new global::System.Data.DataColumn("POWIAT", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPOWIAT);
                this.columnETAT_L = new global::System.Data.DataColumn("ETAT_L", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnETAT_L);
                this.columnETAT_M = new global::System.Data.DataColumn("ETAT_M", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnETAT_M);
                this.columnILGODZIEN = new global::System.Data.DataColumn("ILGODZIEN", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnILGODZIEN);
                this.columnDATA_ZATR = new global::System.Data.DataColumn("DATA_ZATR", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDATA_ZATR);
                this.columnZWOLNIENIE = new global::System.Data.DataColumn("ZWOLNIENIE", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnZWOLNIENIE);
                this.columnDATA_ZWOL = new global::System.Data.DataColumn("DATA_ZWOL", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDATA_ZWOL);
                this.columnSTANOWISKO = new global::System.Data.DataColumn("STANOWISKO", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSTANOWISKO);
                this.columnDZIAL = new global::System.Data.DataColumn("DZIAL", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDZIAL);
                this.columnWYDZIAL = new global::System.Data.DataColumn("WYDZIAL", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWYDZIAL);
                this.columnKOD_KAS_CHOR = new global::System.Data.DataColumn("KOD_KAS_CHOR", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKOD_KAS_CHOR);
                this.columnDATA_KAS_CHOR = new global::System.Data.DataColumn("DATA_KAS_CHOR", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDATA_KAS_CHOR);
                this.columnKOD_TYT_UB = new global::System.Data.DataColumn("KOD_TYT_UB", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKOD_TYT_UB);
                this.columnPOCZ_OK_NIEPEL = new global::System.Data.DataColumn("POCZ_OK_NIEPEL", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPOCZ_OK_NIEPEL);
                this.columnKON_OK_NIEPEL = new global::System.Data.DataColumn("KON_OK_NIEPEL", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKON_OK_NIEPEL);
                this.columnDATA_OB_SPOL = new global::System.Data.DataColumn("DATA_OB_SPOL", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDATA_OB_SPOL);
                this.columnPODL_EMER = new global::System.Data.DataColumn("PODL_EMER", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPODL_EMER);
                this.columnPODL_RENT = new global::System.Data.DataColumn("PODL_RENT", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPODL_RENT);
                this.columnPODL_CHORO = new global::System.Data.DataColumn("PODL_CHORO", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPODL_CHORO);
                this.columnPODL_WYPAD = new global::System.Data.DataColumn("PODL_WYPAD", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPODL_WYPAD);
                this.columnPODL_ZDROW = new global::System.Data.DataColumn("PODL_ZDROW", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPODL_ZDROW);
                this.columnKOD_ZAWODU = new global::System.Data.DataColumn("KOD_ZAWODU", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKOD_ZAWODU);
                this.columnDATA_OB_ZDROW = new global::System.Data.DataColumn("DATA_OB_ZDROW", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDATA_OB_ZDROW);
                this.columnKOD_SZCZEG_CHAR = new global::System.Data.DataColumn("KOD_SZCZEG_CHAR", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKOD_SZCZEG_CHAR);
                this.columnPOCZ_SZCZEG_CHAR = new global::System.Data.DataColumn("POCZ_SZCZEG_CHAR", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPOCZ_SZCZEG_CHAR);
                this.columnKON_SZCZEG_CHAR = new global::System.Data.DataColumn("KON_SZCZEG_CHAR", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKON_SZCZEG_CHAR);
                this.columnKOD_POKR_PRACOD = new global::System.Data.DataColumn("KOD_POKR_PRACOD", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKOD_POKR_PRACOD);
                this.columnWSP_GOSP_PRACOD = new global::System.Data.DataColumn("WSP_GOSP_PRACOD", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWSP_GOSP_PRACOD);
                this.columnKOD_STOPNIA_NIEZD = new global::System.Data.DataColumn("KOD_STOPNIA_NIEZD", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKOD_STOPNIA_NIEZD);
                this.columnPOCZ_NIEZD = new global::System.Data.DataColumn("POCZ_NIEZD", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPOCZ_NIEZD);
                this.columnKON_NIEZD = new global::System.Data.DataColumn("KON_NIEZD", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKON_NIEZD);
                this.columnKOD_GORNIKA = new global::System.Data.DataColumn("KOD_GORNIKA", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKOD_GORNIKA);
                this.columnPOCZ_GORNIKA = new global::System.Data.DataColumn("POCZ_GORNIKA", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPOCZ_GORNIKA);
                this.columnKON_GORNIKA = new global::System.Data.DataColumn("KON_GORNIKA", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKON_GORNIKA);
                this.columnZDJECIE = new global::System.Data.DataColumn("ZDJECIE", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnZDJECIE);
                this.columnUWAGI = new global::System.Data.DataColumn("UWAGI", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUWAGI);
                this.columnNR_US = new global::System.Data.DataColumn("NR_US", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNR_US);
                this.columnILERODZ = new global::System.Data.DataColumn("ILERODZ", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnILERODZ);
                this.columnRODZ_KOSZTY = new global::System.Data.DataColumn("RODZ_KOSZTY", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRODZ_KOSZTY);
                this.columnROZLICZANIE = new global::System.Data.DataColumn("ROZLICZANIE", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnROZLICZANIE);
                this.columnEwidencja = new global::System.Data.DataColumn("Ewidencja", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEwidencja);
                this.columnILOSC_PIEL = new global::System.Data.DataColumn("ILOSC_PIEL", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnILOSC_PIEL);
                this.columnILOSC_PI_RO = new global::System.Data.DataColumn("ILOSC_PI_RO", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnILOSC_PI_RO);
                this.columnILOSC_FIRM = new global::System.Data.DataColumn("ILOSC_FIRM", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnILOSC_FIRM);
                this.columnDODKOD_TYT_UB = new global::System.Data.DataColumn("DODKOD_TYT_UB", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDODKOD_TYT_UB);
                this.columnDATA_NASTBAD = new global::System.Data.DataColumn("DATA_NASTBAD", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDATA_NASTBAD);
                this.columnDATA_NAST_BHP = new global::System.Data.DataColumn("DATA_NAST_BHP", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDATA_NAST_BHP);
                this.columnDATA_MOJA = new global::System.Data.DataColumn("DATA_MOJA", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDATA_MOJA);
                this.columnLICZ_ULGE = new global::System.Data.DataColumn("LICZ_ULGE", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLICZ_ULGE);
                this.columnSAM_MATKA = new global::System.Data.DataColumn("SAM_MATKA", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSAM_MATKA);
                this.columnWLAS_PIT = new global::System.Data.DataColumn("WLAS_PIT", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWLAS_PIT);
                this.columnWLAS_PLATNIK = new global::System.Data.DataColumn("WLAS_PLATNIK", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWLAS_PLATNIK);
                this.columnNIELICZ_FP = new global::System.Data.DataColumn("NIELICZ_FP", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNIELICZ_FP);
                this.columnNIELICZ_FGSP = new global::System.Data.DataColumn("NIELICZ_FGSP", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNIELICZ_FGSP);
                this.columnOBCOKRAJ = new global::System.Data.DataColumn("OBCOKRAJ", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOBCOKRAJ);
                this.columnRODZ_MAL = new global::System.Data.DataColumn("RODZ_MAL", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRODZ_MAL);
                this.columnPIEL_MAL = new global::System.Data.DataColumn("PIEL_MAL", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPIEL_MAL);
                this.columnOBC_PIT8A = new global::System.Data.DataColumn("OBC_PIT8A", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOBC_PIT8A);
                this.columnDO_P_150 = new global::System.Data.DataColumn("DO_P_150", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDO_P_150);
                this.columnIL_M_CHOR = new global::System.Data.DataColumn("IL_M_CHOR", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIL_M_CHOR);
                this.columnDNI_1 = new global::System.Data.DataColumn("DNI_1", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDNI_1);
                this.columnDNI_2 = new global::System.Data.DataColumn("DNI_2", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDNI_2);
                this.columnDNI_3 = new global::System.Data.DataColumn("DNI_3", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDNI_3);
                this.columnDNI_4 = new global::System.Data.DataColumn("DNI_4", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDNI_4);
                this.columnDNI_5 = new global::System.Data.DataColumn("DNI_5", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDNI_5);
                this.columnDNI_6 = new global::System.Data.DataColumn("DNI_6", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDNI_6);
                this.columnDNI_7 = new global::System.Data.DataColumn("DNI_7", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDNI_7);
                this.columnNR_1 = new global::System.Data.DataColumn("NR_1", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNR_1);
                this.columnNR_2 = new global::System.Data.DataColumn("NR_2", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNR_2);
                this.columnNR_3 = new global::System.Data.DataColumn("NR_3", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNR_3);
                this.columnNR_4 = new global::System.Data.DataColumn("NR_4", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNR_4);
                this.columnNR_5 = new global::System.Data.DataColumn("NR_5", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNR_5);
                this.columnNAZWA_1 = new global::System.Data.DataColumn("NAZWA_1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNAZWA_1);
                this.columnNAZWA_2 = new global::System.Data.DataColumn("NAZWA_2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNAZWA_2);
                this.columnNAZWA_3 = new global::System.Data.DataColumn("NAZWA_3", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNAZWA_3);
                this.columnNAZWA_4 = new global::System.Data.DataColumn("NAZWA_4", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNAZWA_4);
                this.columnNAZWA_5 = new global::System.Data.DataColumn("NAZWA_5", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNAZWA_5);
                this.columnNAZWA_6 = new global::System.Data.DataColumn("NAZWA_6", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNAZWA_6);
                this.columnNAZWA_7 = new global::System.Data.DataColumn("NAZWA_7", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNAZWA_7);
                this.columnNAZWA_8 = new global::System.Data.DataColumn("NAZWA_8", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNAZWA_8);
                this.columnNAZWA_9 = new global::System.Data.DataColumn("NAZWA_9", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNAZWA_9);
                this.columnNAZWA_10 = new global::System.Data.DataColumn("NAZWA_10", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNAZWA_10);
                this.columnDATA_1 = new global::System.Data.DataColumn("DATA_1", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDATA_1);
                this.columnDATA_2 = new global::System.Data.DataColumn("DATA_2", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDATA_2);
                this.columnDATA_3 = new global::System.Data.DataColumn("DATA_3", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDATA_3);
                this.columnDATA_4 = new global::System.Data.DataColumn("DATA_4", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDATA_4);
                this.columnDATA_5 = new global::System.Data.DataColumn("DATA_5", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDATA_5);
                this.columnZNACZNIK_1 = new global::System.Data.DataColumn("ZNACZNIK_1", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnZNACZNIK_1);
                this.columnZNACZNIK_2 = new global::System.Data.DataColumn("ZNACZNIK_2", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnZNACZNIK_2);
                this.columnZNACZNIK_3 = new global::System.Data.DataColumn("ZNACZNIK_3", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnZNACZNIK_3);
                this.columnZNACZNIK_4 = new global::System.Data.DataColumn("ZNACZNIK_4", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnZNACZNIK_4);
                this.columnZNACZNIK_5 = new global::System.Data.DataColumn("ZNACZNIK_5", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnZNACZNIK_5);
                this.columnZNACZNIK_6 = new global::System.Data.DataColumn("ZNACZNIK_6", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnZNACZNIK_6);
                this.columnZNACZNIK_7 = new global::System.Data.DataColumn("ZNACZNIK_7", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnZNACZNIK_7);
                this.columnZNACZNIK_8 = new global::System.Data.DataColumn("ZNACZNIK_8", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnZNACZNIK_8);
                this.columnZNACZNIK_9 = new global::System.Data.DataColumn("ZNACZNIK_9", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnZNACZNIK_9);
                this.columnZNACZNIK_10 = new global::System.Data.DataColumn("ZNACZNIK_10", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnZNACZNIK_10);
                this.columnWersja = new global::System.Data.DataColumn("Wersja", typeof(global::System.Int16), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWersja);
                this.columnNR_AKT.MaxLength = 5;
                this.columnNAZWISKO.MaxLength = 30;
                this.columnIMIE.MaxLength = 20;
                this.columnPLEC.MaxLength = 1;
                this.columnIMIE2.MaxLength = 20;
                this.columnMIEJSCE_UR.MaxLength = 25;
                this.columnNAZWISKO_RODOWE.MaxLength = 30;
                this.columnIMIE_OJCA.MaxLength = 20;
                this.columnIMIE_MATKI.MaxLength = 20;
                this.columnNAZWISKO_RODOWE_MATKI.MaxLength = 30;
                this.columnPESEL.MaxLength = 11;
                this.columnNIP.MaxLength = 15;
                this.columnDOW_OSOB_NR.MaxLength = 10;
                this.columnDOW_OSOB_PRZEZ.MaxLength = 25;
                this.columnTELEFON.MaxLength = 20;
                this.columnKONTO_BANKOWE.MaxLength = 40;
                this.columnMAL_NAZWISKO.MaxLength = 30;
                this.columnMAL_IMIE.MaxLength = 20;
                this.columnMAL_PESEL.MaxLength = 11;
                this.columnMAL_NIP.MaxLength = 15;
                this.columnMAL_DOWOD.MaxLength = 10;
                this.columnGMINA_DZ.MaxLength = 30;
                this.columnULICA.MaxLength = 30;
                this.columnNR_DOMU.MaxLength = 10;
                this.columnNR_LOKALU.MaxLength = 10;
                this.columnKOD_POCZT.MaxLength = 6;
                this.columnMIEJSCOWOSC.MaxLength = 30;
                this.columnPOCZTA.MaxLength = 30;
                this.columnPOWIAT.MaxLength = 30;
                this.columnSTANOWISKO.MaxLength = 50;
                this.columnDZIAL.MaxLength = 30;
                this.columnWYDZIAL.MaxLength = 30;
                this.columnKOD_KAS_CHOR.MaxLength = 3;
                this.columnKOD_TYT_UB.MaxLength = 6;
                this.columnKOD_ZAWODU.MaxLength = 7;
                this.columnKOD_SZCZEG_CHAR.MaxLength = 9;
                this.columnKOD_POKR_PRACOD.MaxLength = 2;
                this.columnKOD_STOPNIA_NIEZD.MaxLength = 2;
                this.columnKOD_GORNIKA.MaxLength = 6;
                this.columnDODKOD_TYT_UB.MaxLength = 30;
                this.columnNAZWA_1.MaxLength = 30;
                this.columnNAZWA_2.MaxLength = 30;
                this.columnNAZWA_3.MaxLength = 30;
                this.columnNAZWA_4.MaxLength = 30;
                this.columnNAZWA_5.MaxLength = 30;
                this.columnNAZWA_6.MaxLength = 30;
                this.columnNAZWA_7.MaxLength = 30;
                this.columnNAZWA_8.MaxLength = 30;
                this.columnNAZWA_9.MaxLength = 30;
                this.columnNAZWA_10.MaxLength = 30;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public PRAC1Row NewPRAC1Row() {
                return ((PRAC1Row)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new PRAC1Row(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Type GetRowType() {
                return typeof(PRAC1Row);
            }
        }
    }
}

#pragma warning restore 1591
