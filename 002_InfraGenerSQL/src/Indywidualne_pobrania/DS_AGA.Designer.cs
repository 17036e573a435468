namespace Infra.GenerSQL.Indywidualne_pobrania {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class DS_AGA : global::System.Data.DataSet {
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class PRAC1DataTable : global::System.Data.TypedTableBase<PRAC1Row> {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn ZNACZNIK_5Column {
                get {
                    return this.columnZNACZNIK_5;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn ZNACZNIK_6Column {
                get {
                    return this.columnZNACZNIK_6;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn ZNACZNIK_7Column {
                get {
                    return this.columnZNACZNIK_7;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn ZNACZNIK_8Column {
                get {
                    return this.columnZNACZNIK_8;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn ZNACZNIK_9Column {
                get {
                    return this.columnZNACZNIK_9;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn ZNACZNIK_10Column {
                get {
                    return this.columnZNACZNIK_10;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn WersjaColumn {
                get {
                    return this.columnWersja;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public PRAC1Row this[int index] {
                get {
                    return ((PRAC1Row)(this.Rows[index]));
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event PRAC1RowChangeEventHandler PRAC1RowChanging;
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event PRAC1RowChangeEventHandler PRAC1RowChanged;
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event PRAC1RowChangeEventHandler PRAC1RowDeleting;
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event PRAC1RowChangeEventHandler PRAC1RowDeleted;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public void AddPRAC1Row(PRAC1Row row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public PRAC1Row AddPRAC1Row(int ID, string NR_AKT, string NAZWISKO, string IMIE, string PLEC, string IMIE2, System.DateTime DATA_UR, string MIEJSCE_UR, string NAZWISKO_RODOWE, string IMIE_OJCA, string IMIE_MATKI, string NAZWISKO_RODOWE_MATKI, string PESEL, string NIP, string DOW_OSOB_NR, System.DateTime DOW_OSOB_DATA, string DOW_OSOB_PRZEZ, int STAN_CYWILNY, string TELEFON, string KONTO_BANKOWE, string MAL_NAZWISKO, string MAL_IMIE, System.DateTime MAL_DATA_UR, string MAL_PESEL, short MAL_NAUTRZYMANIU, short MAL_INNYADRES, System.DateTime MAL_DATA_POW_OB_UB, string MAL_NIP, string MAL_DOWOD, int WYKSZTALCENIE, string GMINA_DZ, string ULICA, string NR_DOMU, string NR_LOKALU, string KOD_POCZT, string MIEJSCOWOSC, string POCZTA, int WOJEWODZTWO, string POWIAT, int ETAT_L, int ETAT_M, double ILGODZIEN, System.DateTime DATA_ZATR, int ZWOLNIENIE, System.DateTime DATA_ZWOL, string STANOWISKO, string DZIAL, string WYDZIAL, string KOD_KAS_CHOR, System.DateTime DATA_KAS_CHOR, string KOD_TYT_UB, System.DateTime POCZ_OK_NIEPEL, System.DateTime KON_OK_NIEPEL, System.DateTime DATA_OB_SPOL, short PODL_EMER, short PODL_RENT, short PODL_CHORO, short PODL_WYPAD, short PODL_ZDROW, string KOD_ZAWODU, System.DateTime DATA_OB_ZDROW, string KOD_SZCZEG_CHAR, System.DateTime POCZ_SZCZEG_CHAR, System.DateTime KON_SZCZEG_CHAR, string KOD_POKR_PRACOD, short WSP_GOSP_PRACOD, string KOD_STOPNIA_NIEZD, System.DateTime POCZ_NIEZD, System.DateTime KON_NIEZD, string KOD_GORNIKA, System.DateTime POCZ_GORNIKA, System.DateTime KON_GORNIKA, byte[] ZDJECIE, byte[] UWAGI, int NR_US, int ILERODZ, int RODZ_KOSZTY, short ROZLICZANIE, short Ewidencja, int ILOSC_PIEL, int ILOSC_PI_RO, int ILOSC_FIRM, string DODKOD_TYT_UB, System.DateTime DATA_NASTBAD, System.DateTime DATA_NAST_BHP, System.DateTime DATA_MOJA, short LICZ_ULGE, short SAM_MATKA, short WLAS_PIT, short WLAS_PLATNIK, short NIELICZ_FP, short NIELICZ_FGSP, short OBCOKRAJ, short RODZ_MAL, short PIEL_MAL, short OBC_PIT8A, short DO_P_150, int IL_M_CHOR, double DNI_1, double DNI_2, double DNI_3, double DNI_4, double DNI_5, double DNI_6, double DNI_7, int NR_1, int NR_2, int NR_3, int NR_4, int NR_5, string NAZWA_1, string NAZWA_2, string NAZWA_3, string NAZWA_4, string NAZWA_5, string NAZWA_6, string NAZWA_7, string NAZWA_8, string NAZWA_9, string NAZWA_10, System.DateTime DATA_1, System.DateTime DATA_2, System.DateTime DATA_3, System.DateTime DATA_4, System.DateTime DATA_5, short ZNACZNIK_1, short ZNACZNIK_2, short ZNACZNIK_3, short ZNACZNIK_4, short ZNACZNIK_5, short ZNACZNIK_6, short ZNACZNIK_7, short ZNACZNIK_8, short ZNACZNIK_9, short ZNACZNIK_10, short Wersja) {
                PRAC1Row rowPRAC1Row = ((PRAC1Row)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        ID,
                        NR_AKT,
                        NAZWISKO,
                        IMIE,
                        PLEC,
                        IMIE2,
                        DATA_UR,
                        MIEJSCE_UR,
                        NAZWISKO_RODOWE,
                        IMIE_OJCA,
                        IMIE_MATKI,
                        NAZWISKO_RODOWE_MATKI,
                        PESEL,
                        NIP,
                        DOW_OSOB_NR,
                        DOW_OSOB_DATA,
                        DOW_OSOB_PRZEZ,
                        STAN_CYWILNY,
                        TELEFON,
                        KONTO_BANKOWE,
                        MAL_NAZWISKO,
                        MAL_IMIE,
                        MAL_DATA_UR,
                        MAL_PESEL,
                        MAL_NAUTRZYMANIU,
                        MAL_INNYADRES,
                        MAL_DATA_POW_OB_UB,
                        MAL_NIP,
                        MAL_DOWOD,
                        WYKSZTALCENIE,
                        GMINA_DZ,
                        ULICA,
                        NR_DOMU,
                        NR_LOKALU,
                        KOD_POCZT,
                        MIEJSCOWOSC,
                        POCZTA,
                        WOJEWODZTWO,
                        POWIAT,
                        ETAT_L,
                        ETAT_M,
                        ILGODZIEN,
                        DATA_ZATR,
                        ZWOLNIENIE,
                        DATA_ZWOL,
                        STANOWISKO,
                        DZIAL,
                        WYDZIAL,
                        KOD_KAS_CHOR,
                        DATA_KAS_CHOR,
                        KOD_TYT_UB,
                        POCZ_OK_NIEPEL,
                        KON_OK_NIEPEL,
                        DATA_OB_SPOL,
                        PODL_EMER,
                        PODL_RENT,
                        PODL_CHORO,
                        PODL_WYPAD,
                        PODL_ZDROW,
                        KOD_ZAWODU,
                        DATA_OB_ZDROW,
                        KOD_SZCZEG_CHAR,
                        POCZ_SZCZEG_CHAR,
                        KON_SZCZEG_CHAR,
                        KOD_POKR_PRACOD,
                        WSP_GOSP_PRACOD,
                        KOD_STOPNIA_NIEZD,
                        POCZ_NIEZD,
                        KON_NIEZD,
                        KOD_GORNIKA,
                        POCZ_GORNIKA,
                        KON_GORNIKA,
                        ZDJECIE,
                        UWAGI,
                        NR_US,
                        ILERODZ,
                        RODZ_KOSZTY,
                        ROZLICZANIE,
                        Ewidencja,
                        ILOSC_PIEL,
                        ILOSC_PI_RO,
                        ILOSC_FIRM,
                        DODKOD_TYT_UB,
                        DATA_NASTBAD,
                        DATA_NAST_BHP,
                        DATA_MOJA,
                        LICZ_ULGE,
                        SAM_MATKA,
                        WLAS_PIT,
                        WLAS_PLATNIK,
                        NIELICZ_FP,
                        NIELICZ_FGSP,
                        OBCOKRAJ,
                        RODZ_MAL,
                        PIEL_MAL,
                        OBC_PIT8A,
                        DO_P_150,
                        IL_M_CHOR,
                        DNI_1,
                        DNI_2,
                        DNI_3,
                        DNI_4,
                        DNI_5,
                        DNI_6,
                        DNI_7,
                        NR_1,
                        NR_2,
                        NR_3,
                        NR_4,
                        NR_5,
                        NAZWA_1,
                        NAZWA_2,
                        NAZWA_3,
                        NAZWA_4,
                        NAZWA_5,
                        NAZWA_6,
                        NAZWA_7,
                        NAZWA_8,
                        NAZWA_9,
                        NAZWA_10,
                        DATA_1,
                        DATA_2,
                        DATA_3,
                        DATA_4,
                        DATA_5,
                        ZNACZNIK_1,
                        ZNACZNIK_2,
                        ZNACZNIK_3,
                        ZNACZNIK_4,
                        ZNACZNIK_5,
                        ZNACZNIK_6,
                        ZNACZNIK_7,
                        ZNACZNIK_8,
                        ZNACZNIK_9,
                        ZNACZNIK_10,
                        Wersja};
                rowPRAC1Row.ItemArray = columnValuesArray;
                this.Rows.Add(rowPRAC1Row);
                return rowPRAC1Row;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public override global::System.Data.DataTable Clone() {
                PRAC1DataTable cln = ((PRAC1DataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataTable CreateInstance() {
                return new PRAC1DataTable();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            internal void InitVars() {
                this.columnID = base.Columns["ID"];
                this.columnNR_AKT = base.Columns["NR_AKT"];
                this.columnNAZWISKO = base.Columns["NAZWISKO"];
                this.columnIMIE = base.Columns["IMIE"];
                this.columnPLEC = base.Columns["PLEC"];
                this.columnIMIE2 = base.Columns["IMIE2"];
                this.columnDATA_UR = base.Columns["DATA_UR"];
                this.columnMIEJSCE_UR = base.Columns["MIEJSCE_UR"];
                this.columnNAZWISKO_RODOWE = base.Columns["NAZWISKO_RODOWE"];
                this.columnIMIE_OJCA = base.Columns["IMIE_OJCA"];
                this.columnIMIE_MATKI = base.Columns["IMIE_MATKI"];
                this.columnNAZWISKO_RODOWE_MATKI = base.Columns["NAZWISKO_RODOWE_MATKI"];
                this.columnPESEL = base.Columns["PESEL"];
                this.columnNIP = base.Columns["NIP"];
                this.columnDOW_OSOB_NR = base.Columns["DOW_OSOB_NR"];
                this.columnDOW_OSOB_DATA = base.Columns["DOW_OSOB_DATA"];
                this.columnDOW_OSOB_PRZEZ = base.Columns["DOW_OSOB_PRZEZ"];
                this.columnSTAN_CYWILNY = base.Columns["STAN_CYWILNY"];
                this.columnTELEFON = base.Columns["TELEFON"];
                this.columnKONTO_BANKOWE = base.Columns["KONTO_BANKOWE"];
                this.columnMAL_NAZWISKO = base.Columns["MAL_NAZWISKO"];
                this.columnMAL_IMIE = base.Columns["MAL_IMIE"];
                this.columnMAL_DATA_UR = base.Columns["MAL_DATA_UR"];
                this.columnMAL_PESEL = base.Columns["MAL_PESEL"];
                this.columnMAL_NAUTRZYMANIU = base.Columns["MAL_NAUTRZYMANIU"];
                this.columnMAL_INNYADRES = base.Columns["MAL_INNYADRES"];
                this.columnMAL_DATA_POW_OB_UB = base.Columns["MAL_DATA_POW_OB_UB"];
                this.columnMAL_NIP = base.Columns["MAL_NIP"];
                this.columnMAL_DOWOD = base.Columns["MAL_DOWOD"];
                this.columnWYKSZTALCENIE = base.Columns["WYKSZTALCENIE"];
                this.columnGMINA_DZ = base.Columns["GMINA_DZ"];
                this.columnULICA = base.Columns["ULICA"];
                this.columnNR_DOMU = base.Columns["NR_DOMU"];
                this.columnNR_LOKALU = base.Columns["NR_LOKALU"];
                this.columnKOD_POCZT = base.Columns["KOD_POCZT"];
                this.columnMIEJSCOWOSC = base.Columns["MIEJSCOWOSC"];
                this.columnPOCZTA = base.Columns["POCZTA"];
                this.columnWOJEWODZTWO = base.Columns["WOJEWODZTWO"];
                this.columnPOWIAT = base.Columns["POWIAT"];
                this.columnETAT_L = base.Columns["ETAT_L"];
                this.columnETAT_M = base.Columns["ETAT_M"];
                this.columnILGODZIEN = base.Columns["ILGODZIEN"];
                this.columnDATA_ZATR = base.Columns["DATA_ZATR"];
                this.columnZWOLNIENIE = base.Columns["ZWOLNIENIE"];
                this.columnDATA_ZWOL = base.Columns["DATA_ZWOL"];
                this.columnSTANOWISKO = base.Columns["STANOWISKO"];
                this.columnDZIAL = base.Columns["DZIAL"];
                this.columnWYDZIAL = base.Columns["WYDZIAL"];
                this.columnKOD_KAS_CHOR = base.Columns["KOD_KAS_CHOR"];
                this.columnDATA_KAS_CHOR = base.Columns["DATA_KAS_CHOR"];
                this.columnKOD_TYT_UB = base.Columns["KOD_TYT_UB"];
                this.columnPOCZ_OK_NIEPEL = base.Columns["POCZ_OK_NIEPEL"];
                this.columnKON_OK_NIEPEL = base.Columns["KON_OK_NIEPEL"];
                this.columnDATA_OB_SPOL = base.Columns["DATA_OB_SPOL"];
                this.columnPODL_EMER = base.Columns["PODL_EMER"];
                this.columnPODL_RENT = base.Columns["PODL_RENT"];
                this.columnPODL_CHORO = base.Columns["PODL_CHORO"];
                this.columnPODL_WYPAD = base.Columns["PODL_WYPAD"];
                this.columnPODL_ZDROW = base.Columns["PODL_ZDROW"];
                this.columnKOD_ZAWODU = base.Columns["KOD_ZAWODU"];
                this.columnDATA_OB_ZDROW = base.Columns["DATA_OB_ZDROW"];
                this.columnKOD_SZCZEG_CHAR = base.Columns["KOD_SZCZEG_CHAR"];
                this.columnPOCZ_SZCZEG_CHAR = base.Columns["POCZ_SZCZEG_CHAR"];
                this.columnKON_SZCZEG_CHAR = base.Columns["KON_SZCZEG_CHAR"];
                this.columnKOD_POKR_PRACOD = base.Columns["KOD_POKR_PRACOD"];
                this.columnWSP_GOSP_PRACOD = base.Columns["WSP_GOSP_PRACOD"];
                this.columnKOD_STOPNIA_NIEZD = base.Columns["KOD_STOPNIA_NIEZD"];
                this.columnPOCZ_NIEZD = base.Columns["POCZ_NIEZD"];
                this.columnKON_NIEZD = base.Columns["KON_NIEZD"];
                this.columnKOD_GORNIKA = base.Columns["KOD_GORNIKA"];
                this.columnPOCZ_GORNIKA = base.Columns["POCZ_GORNIKA"];
                this.columnKON_GORNIKA = base.Columns["KON_GORNIKA"];
                this.columnZDJECIE = base.Columns["ZDJECIE"];
                this.columnUWAGI = base.Columns["UWAGI"];
                this.columnNR_US = base.Columns["NR_US"];
                this.columnILERODZ = base.Columns["ILERODZ"];
                this.columnRODZ_KOSZTY = base.Columns["RODZ_KOSZTY"];
                this.columnROZLICZANIE = base.Columns["ROZLICZANIE"];
                this.columnEwidencja = base.Columns["Ewidencja"];
                this.columnILOSC_PIEL = base.Columns["ILOSC_PIEL"];
                this.columnILOSC_PI_RO = base.Columns["ILOSC_PI_RO"];
                this.columnILOSC_FIRM = base.Columns["ILOSC_FIRM"];
                this.columnDODKOD_TYT_UB = base.Columns["DODKOD_TYT_UB"];
                this.columnDATA_NASTBAD = base.Columns["DATA_NASTBAD"];
                this.columnDATA_NAST_BHP = base.Columns["DATA_NAST_BHP"];
                this.columnDATA_MOJA = base.Columns["DATA_MOJA"];
                this.columnLICZ_ULGE = base.Columns["LICZ_ULGE"];
                this.columnSAM_MATKA = base.Columns["SAM_MATKA"];
                this.columnWLAS_PIT = base.Columns["WLAS_PIT"];
                this.columnWLAS_PLATNIK = base.Columns["WLAS_PLATNIK"];
                this.columnNIELICZ_FP = base.Columns["NIELICZ_FP"];
                this.columnNIELICZ_FGSP = base.Columns["NIELICZ_FGSP"];
                this.columnOBCOKRAJ = base.Columns["OBCOKRAJ"];
                this.columnRODZ_MAL = base.Columns["RODZ_MAL"];
                this.columnPIEL_MAL = base.Columns["PIEL_MAL"];
                this.columnOBC_PIT8A = base.Columns["OBC_PIT8A"];
                this.columnDO_P_150 = base.Columns["DO_P_150"];
                this.columnIL_M_CHOR = base.Columns["IL_M_CHOR"];
                this.columnDNI_1 = base.Columns["DNI_1"];
                this.columnDNI_2 = base.Columns["DNI_2"];
                this.columnDNI_3 = base.Columns["DNI_3"];
                this.columnDNI_4 = base.Columns["DNI_4"];
                this.columnDNI_5 = base.Columns["DNI_5"];
                this.columnDNI_6 = base.Columns["DNI_6"];
                this.columnDNI_7 = base.Columns["DNI_7"];
                this.columnNR_1 = base.Columns["NR_1"];
                this.columnNR_2 = base.Columns["NR_2"];
                this.columnNR_3 = base.Columns["NR_3"];
                this.columnNR_4 = base.Columns["NR_4"];
                this.columnNR_5 = base.Columns["NR_5"];
                this.columnNAZWA_1 = base.Columns["NAZWA_1"];
                this.columnNAZWA_2 = base.Columns["NAZWA_2"];
                this.columnNAZWA_3 = base.Columns["NAZWA_3"];
                this.columnNAZWA_4 = base.Columns["NAZWA_4"];
                this.columnNAZWA_5 = base.Columns["NAZWA_5"];
                this.columnNAZWA_6 = base.Columns["NAZWA_6"];
                this.columnNAZWA_7 = base.Columns["NAZWA_7"];
                this.columnNAZWA_8 = base.Columns["NAZWA_8"];
                this.columnNAZWA_9 = base.Columns["NAZWA_9"];
                this.columnNAZWA_10 = base.Columns["NAZWA_10"];
                this.columnDATA_1 = base.Columns["DATA_1"];
                this.columnDATA_2 = base.Columns["DATA_2"];
                this.columnDATA_3 = base.Columns["DATA_3"];
                this.columnDATA_4 = base.Columns["DATA_4"];
                this.columnDATA_5 = base.Columns["DATA_5"];
                this.columnZNACZNIK_1 = base.Columns["ZNACZNIK_1"];
                this.columnZNACZNIK_2 = base.Columns["ZNACZNIK_2"];
                this.columnZNACZNIK_3 = base.Columns["ZNACZNIK_3"];
                this.columnZNACZNIK_4 = base.Columns["ZNACZNIK_4"];
                this.columnZNACZNIK_5 = base.Columns["ZNACZNIK_5"];
                this.columnZNACZNIK_6 = base.Columns["ZNACZNIK_6"];
                this.columnZNACZNIK_7 = base.Columns["ZNACZNIK_7"];
                this.columnZNACZNIK_8 = base.Columns["ZNACZNIK_8"];
                this.columnZNACZNIK_9 = base.Columns["ZNACZNIK_9"];
                this.columnZNACZNIK_10 = base.Columns["ZNACZNIK_10"];
                this.columnWersja = base.Columns["Wersja"];
            }
        }
    }
}
