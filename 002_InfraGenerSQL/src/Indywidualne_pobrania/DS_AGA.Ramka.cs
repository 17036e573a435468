// The parts of the typed DataSet DS_AGA that its generated pieces (DS_AGA.Designer.cs, DS_AGA.2.Designer.cs,
// DS_AGA.3.Designer.cs: the columns' InitClass, the row factories, PRAC1's accessors) do not hold: the
// DataSet's frame with its tables PRAC and PRAC1, the tables' column fields and constructors, the row
// classes and PRAC1's row event handler; only what the pieces and FrmAgaPobranie use.
namespace Infra.GenerSQL.Indywidualne_pobrania {

    public partial class DS_AGA : global::System.Data.DataSet {

        /// <summary>
        /// Holds the single PRACDataTable this DataSet creates. The constructor assigns it, and
        /// nothing else here reassigns it, so the PRAC property returns the same instance for the
        /// whole life of the DataSet.
        /// </summary>
        private PRACDataTable tablePRAC;

        /// <summary>
        /// Holds the PRAC1DataTable. Like tablePRAC, it is set once in the constructor and is the
        /// object that the PRAC1 property hands out.
        /// </summary>
        private PRAC1DataTable tablePRAC1;

        /// <summary>
        /// Builds the DataSet in three steps: it names the DataSet, creates PRAC and adds it to
        /// Tables, then creates PRAC1 and adds it. Every table constructor finishes naming the
        /// table and running InitClass before Tables.Add sees it. Each table is therefore added
        /// with its final name and its column fields already set up.
        /// </summary>
        public DS_AGA() {
            // DataSetName is the name the DataSet carries, for example as the root element when it
            // is written as XML. Without this line it would keep the default name "NewDataSet".
            this.DataSetName = "DS_AGA";
            // The table is created before it is added. Its constructor has already set TableName
            // to "PRAC", so the add below does not need to give it a generated name.
            this.tablePRAC = new PRACDataTable();
            // The tables are added in this order, so Tables[0] is PRAC and Tables[1] is PRAC1.
            // Code that reaches tables by index instead of through the properties depends on this
            // order. Adding them under names that clash would throw, but "PRAC" and "PRAC1"
            // differ.
            base.Tables.Add(this.tablePRAC);
            // PRAC1 gets its own, newly built table object. A DataTable can belong to only one
            // DataSet, and its columns to only one table, so PRAC's table and columns could not be
            // shared here.
            this.tablePRAC1 = new PRAC1DataTable();
            // After this add, both tables share this DataSet as their owner. Their rows can then
            // be reached through either the typed properties or base.Tables.
            base.Tables.Add(this.tablePRAC1);
        }

        /// <summary>
        /// Returns the stored field and does not look the table up by name in Tables. It therefore
        /// keeps returning the same object even if the table is later removed from Tables or
        /// renamed. There is no setter, so callers cannot swap the table.
        /// </summary>
        public PRACDataTable PRAC {
            get {
                return this.tablePRAC;
            }
        }

        /// <summary>
        /// Works the same way as PRAC, for the second table. It returns the field set in the
        /// constructor, with no lookup in Tables and no setter.
        /// </summary>
        public PRAC1DataTable PRAC1 {
            get {
                return this.tablePRAC1;
            }
        }

        /// <summary>
        /// Has the same parameters as DataRowChangeEventHandler and takes the untyped
        /// DataRowChangeEventArgs, not a typed row argument. It is still a separate delegate type.
        /// A method that fits it can be bound to either type, but an instance of one cannot be
        /// assigned to a variable of the other without wrapping it.
        /// </summary>
        public delegate void PRAC1RowChangeEventHandler(object sender, global::System.Data.DataRowChangeEventArgs e);

        public partial class PRACDataTable {

            /// <summary>
            /// The table keeps one private DataColumn field per column, from columnID down to
            /// columnWersja, 136 fields in all. Nothing in this class body assigns them, so each
            /// holds null until the table's initialization sets it. Code that reads a field before
            /// the constructor has run InitClass would get null.
            /// </summary>
            private global::System.Data.DataColumn columnID;
            private global::System.Data.DataColumn columnNR_AKT;
            private global::System.Data.DataColumn columnNAZWISKO;
            private global::System.Data.DataColumn columnIMIE;
            private global::System.Data.DataColumn columnPLEC;
            private global::System.Data.DataColumn columnIMIE2;
            private global::System.Data.DataColumn columnDATA_UR;
            private global::System.Data.DataColumn columnMIEJSCE_UR;
            private global::System.Data.DataColumn columnNAZWISKO_RODOWE;
            private global::System.Data.DataColumn columnIMIE_OJCA;
            private global::System.Data.DataColumn columnIMIE_MATKI;
            private global::System.Data.DataColumn columnNAZWISKO_RODOWE_MATKI;
            private global::System.Data.DataColumn columnPESEL;
            private global::System.Data.DataColumn columnNIP;
            private global::System.Data.DataColumn columnDOW_OSOB_NR;
            private global::System.Data.DataColumn columnDOW_OSOB_DATA;
            private global::System.Data.DataColumn columnDOW_OSOB_PRZEZ;
            private global::System.Data.DataColumn columnSTAN_CYWILNY;
            private global::System.Data.DataColumn columnTELEFON;
            private global::System.Data.DataColumn columnKONTO_BANKOWE;
            private global::System.Data.DataColumn columnMAL_NAZWISKO;
            private global::System.Data.DataColumn columnMAL_IMIE;
            private global::System.Data.DataColumn columnMAL_DATA_UR;
            private global::System.Data.DataColumn columnMAL_PESEL;
            private global::System.Data.DataColumn columnMAL_NAUTRZYMANIU;
            private global::System.Data.DataColumn columnMAL_INNYADRES;
            private global::System.Data.DataColumn columnMAL_DATA_POW_OB_UB;
            private global::System.Data.DataColumn columnMAL_NIP;
            private global::System.Data.DataColumn columnMAL_DOWOD;
            private global::System.Data.DataColumn columnWYKSZTALCENIE;
            private global::System.Data.DataColumn columnGMINA_DZ;
            private global::System.Data.DataColumn columnULICA;
            private global::System.Data.DataColumn columnNR_DOMU;
            private global::System.Data.DataColumn columnNR_LOKALU;
            private global::System.Data.DataColumn columnKOD_POCZT;
            private global::System.Data.DataColumn columnMIEJSCOWOSC;
            private global::System.Data.DataColumn columnPOCZTA;
            private global::System.Data.DataColumn columnWOJEWODZTWO;
            private global::System.Data.DataColumn columnPOWIAT;
            private global::System.Data.DataColumn columnETAT_L;
            private global::System.Data.DataColumn columnETAT_M;
            private global::System.Data.DataColumn columnILGODZIEN;
            private global::System.Data.DataColumn columnDATA_ZATR;
            private global::System.Data.DataColumn columnZWOLNIENIE;
            private global::System.Data.DataColumn columnDATA_ZWOL;
            private global::System.Data.DataColumn columnSTANOWISKO;
            private global::System.Data.DataColumn columnDZIAL;
            private global::System.Data.DataColumn columnWYDZIAL;
            private global::System.Data.DataColumn columnKOD_KAS_CHOR;
            private global::System.Data.DataColumn columnDATA_KAS_CHOR;
            private global::System.Data.DataColumn columnKOD_TYT_UB;
            private global::System.Data.DataColumn columnPOCZ_OK_NIEPEL;
            private global::System.Data.DataColumn columnKON_OK_NIEPEL;
            private global::System.Data.DataColumn columnDATA_OB_SPOL;
            private global::System.Data.DataColumn columnPODL_EMER;
            private global::System.Data.DataColumn columnPODL_RENT;
            private global::System.Data.DataColumn columnPODL_CHORO;
            private global::System.Data.DataColumn columnPODL_WYPAD;
            private global::System.Data.DataColumn columnPODL_ZDROW;
            private global::System.Data.DataColumn columnKOD_ZAWODU;
            private global::System.Data.DataColumn columnDATA_OB_ZDROW;
            private global::System.Data.DataColumn columnKOD_SZCZEG_CHAR;
            private global::System.Data.DataColumn columnPOCZ_SZCZEG_CHAR;
            private global::System.Data.DataColumn columnKON_SZCZEG_CHAR;
            private global::System.Data.DataColumn columnKOD_POKR_PRACOD;
            private global::System.Data.DataColumn columnWSP_GOSP_PRACOD;
            private global::System.Data.DataColumn columnKOD_STOPNIA_NIEZD;
            private global::System.Data.DataColumn columnPOCZ_NIEZD;
            private global::System.Data.DataColumn columnKON_NIEZD;
            private global::System.Data.DataColumn columnKOD_GORNIKA;
            private global::System.Data.DataColumn columnPOCZ_GORNIKA;
            private global::System.Data.DataColumn columnKON_GORNIKA;
            /// <summary>
            /// Kept in the same list as the other column fields. Its type and any constraints are
            /// not set here but where the columns are initialized.
            /// </summary>
            private global::System.Data.DataColumn columnZDJECIE;
            private global::System.Data.DataColumn columnUWAGI;
            private global::System.Data.DataColumn columnNR_US;
            private global::System.Data.DataColumn columnILERODZ;
            private global::System.Data.DataColumn columnRODZ_KOSZTY;
            private global::System.Data.DataColumn columnROZLICZANIE;
            private global::System.Data.DataColumn columnEwidencja;
            private global::System.Data.DataColumn columnILOSC_PIEL;
            private global::System.Data.DataColumn columnILOSC_PI_RO;
            private global::System.Data.DataColumn columnILOSC_FIRM;
            private global::System.Data.DataColumn columnDODKOD_TYT_UB;
            private global::System.Data.DataColumn columnDATA_NASTBAD;
            private global::System.Data.DataColumn columnDATA_NAST_BHP;
            private global::System.Data.DataColumn columnDATA_MOJA;
            private global::System.Data.DataColumn columnLICZ_ULGE;
            private global::System.Data.DataColumn columnSAM_MATKA;
            private global::System.Data.DataColumn columnWLAS_PIT;
            private global::System.Data.DataColumn columnWLAS_PLATNIK;
            private global::System.Data.DataColumn columnNIELICZ_FP;
            private global::System.Data.DataColumn columnNIELICZ_FGSP;
            private global::System.Data.DataColumn columnOBCOKRAJ;
            private global::System.Data.DataColumn columnRODZ_MAL;
            private global::System.Data.DataColumn columnPIEL_MAL;
            private global::System.Data.DataColumn columnOBC_PIT8A;
            private global::System.Data.DataColumn columnDO_P_150;
            private global::System.Data.DataColumn columnIL_M_CHOR;
            /// <summary>
            /// The numbered columns come in groups of different sizes. There are seven DNI, five
            /// NR, ten NAZWA, five DATA and ten ZNACZNIK. Code that walks these groups by number
            /// must use each group's own bound, not one shared count.
            /// </summary>
            private global::System.Data.DataColumn columnDNI_1;
            private global::System.Data.DataColumn columnDNI_2;
            private global::System.Data.DataColumn columnDNI_3;
            private global::System.Data.DataColumn columnDNI_4;
            private global::System.Data.DataColumn columnDNI_5;
            private global::System.Data.DataColumn columnDNI_6;
            private global::System.Data.DataColumn columnDNI_7;
            private global::System.Data.DataColumn columnNR_1;
            private global::System.Data.DataColumn columnNR_2;
            private global::System.Data.DataColumn columnNR_3;
            private global::System.Data.DataColumn columnNR_4;
            private global::System.Data.DataColumn columnNR_5;
            private global::System.Data.DataColumn columnNAZWA_1;
            private global::System.Data.DataColumn columnNAZWA_2;
            private global::System.Data.DataColumn columnNAZWA_3;
            private global::System.Data.DataColumn columnNAZWA_4;
            private global::System.Data.DataColumn columnNAZWA_5;
            private global::System.Data.DataColumn columnNAZWA_6;
            private global::System.Data.DataColumn columnNAZWA_7;
            private global::System.Data.DataColumn columnNAZWA_8;
            private global::System.Data.DataColumn columnNAZWA_9;
            private global::System.Data.DataColumn columnNAZWA_10;
            private global::System.Data.DataColumn columnDATA_1;
            private global::System.Data.DataColumn columnDATA_2;
            private global::System.Data.DataColumn columnDATA_3;
            private global::System.Data.DataColumn columnDATA_4;
            private global::System.Data.DataColumn columnDATA_5;
            private global::System.Data.DataColumn columnZNACZNIK_1;
            private global::System.Data.DataColumn columnZNACZNIK_2;
            private global::System.Data.DataColumn columnZNACZNIK_3;
            private global::System.Data.DataColumn columnZNACZNIK_4;
            private global::System.Data.DataColumn columnZNACZNIK_5;
            private global::System.Data.DataColumn columnZNACZNIK_6;
            private global::System.Data.DataColumn columnZNACZNIK_7;
            private global::System.Data.DataColumn columnZNACZNIK_8;
            private global::System.Data.DataColumn columnZNACZNIK_9;
            private global::System.Data.DataColumn columnZNACZNIK_10;
            /// <summary>
            /// Last of the 136 column fields. It is declared with the same spelling and casing as
            /// its counterpart in PRAC1DataTable.
            /// </summary>
            private global::System.Data.DataColumn columnWersja;

            /// <summary>
            /// Sets the name first, then wraps InitClass in BeginInit and EndInit. BeginInit and
            /// EndInit are DataTable members, so this class inherits them. Running InitClass
            /// between them lets the table put off some work, such as checking certain constraints
            /// or settings, until EndInit is called after the columns are in place.
            /// </summary>
            public PRACDataTable() {
                // Set before InitClass and before the DataSet adds the table. If the name were
                // still empty when DataTableCollection.Add ran, the table would get a generated
                // name such as "Table1" in place of "PRAC".
                this.TableName = "PRAC";
                // Must be called before InitClass, and each BeginInit must be matched by the
                // EndInit below. If InitClass throws, EndInit is never reached, and the exception
                // leaves the constructor.
                this.BeginInit();
                // Runs once per table instance, inside the initialization bracket. It is the step
                // that, by the file's own description, gives the column fields above their values.
                this.InitClass();
                // Ends the initialization begun above. Any work the table put off while InitClass
                // ran is done here, once, before the DataSet's constructor adds the table to
                // Tables.
                this.EndInit();
            }
        }

        public partial class PRAC1DataTable {

            /// <summary>
            /// PRAC1DataTable declares the same 136 column fields, with the same names in the same
            /// order as PRACDataTable. Because fields belong to each instance, the two tables never
            /// share a DataColumn object. This matters because a DataColumn can be in only one
            /// table's Columns collection at a time.
            /// </summary>
            private global::System.Data.DataColumn columnID;
            private global::System.Data.DataColumn columnNR_AKT;
            private global::System.Data.DataColumn columnNAZWISKO;
            private global::System.Data.DataColumn columnIMIE;
            private global::System.Data.DataColumn columnPLEC;
            private global::System.Data.DataColumn columnIMIE2;
            private global::System.Data.DataColumn columnDATA_UR;
            private global::System.Data.DataColumn columnMIEJSCE_UR;
            private global::System.Data.DataColumn columnNAZWISKO_RODOWE;
            private global::System.Data.DataColumn columnIMIE_OJCA;
            private global::System.Data.DataColumn columnIMIE_MATKI;
            private global::System.Data.DataColumn columnNAZWISKO_RODOWE_MATKI;
            private global::System.Data.DataColumn columnPESEL;
            private global::System.Data.DataColumn columnNIP;
            private global::System.Data.DataColumn columnDOW_OSOB_NR;
            private global::System.Data.DataColumn columnDOW_OSOB_DATA;
            private global::System.Data.DataColumn columnDOW_OSOB_PRZEZ;
            private global::System.Data.DataColumn columnSTAN_CYWILNY;
            private global::System.Data.DataColumn columnTELEFON;
            private global::System.Data.DataColumn columnKONTO_BANKOWE;
            private global::System.Data.DataColumn columnMAL_NAZWISKO;
            private global::System.Data.DataColumn columnMAL_IMIE;
            private global::System.Data.DataColumn columnMAL_DATA_UR;
            private global::System.Data.DataColumn columnMAL_PESEL;
            private global::System.Data.DataColumn columnMAL_NAUTRZYMANIU;
            private global::System.Data.DataColumn columnMAL_INNYADRES;
            private global::System.Data.DataColumn columnMAL_DATA_POW_OB_UB;
            private global::System.Data.DataColumn columnMAL_NIP;
            private global::System.Data.DataColumn columnMAL_DOWOD;
            private global::System.Data.DataColumn columnWYKSZTALCENIE;
            private global::System.Data.DataColumn columnGMINA_DZ;
            private global::System.Data.DataColumn columnULICA;
            private global::System.Data.DataColumn columnNR_DOMU;
            private global::System.Data.DataColumn columnNR_LOKALU;
            private global::System.Data.DataColumn columnKOD_POCZT;
            private global::System.Data.DataColumn columnMIEJSCOWOSC;
            private global::System.Data.DataColumn columnPOCZTA;
            private global::System.Data.DataColumn columnWOJEWODZTWO;
            private global::System.Data.DataColumn columnPOWIAT;
            private global::System.Data.DataColumn columnETAT_L;
            private global::System.Data.DataColumn columnETAT_M;
            private global::System.Data.DataColumn columnILGODZIEN;
            private global::System.Data.DataColumn columnDATA_ZATR;
            private global::System.Data.DataColumn columnZWOLNIENIE;
            private global::System.Data.DataColumn columnDATA_ZWOL;
            private global::System.Data.DataColumn columnSTANOWISKO;
            private global::System.Data.DataColumn columnDZIAL;
            private global::System.Data.DataColumn columnWYDZIAL;
            private global::System.Data.DataColumn columnKOD_KAS_CHOR;
            private global::System.Data.DataColumn columnDATA_KAS_CHOR;
            private global::System.Data.DataColumn columnKOD_TYT_UB;
            private global::System.Data.DataColumn columnPOCZ_OK_NIEPEL;
            private global::System.Data.DataColumn columnKON_OK_NIEPEL;
            private global::System.Data.DataColumn columnDATA_OB_SPOL;
            private global::System.Data.DataColumn columnPODL_EMER;
            private global::System.Data.DataColumn columnPODL_RENT;
            private global::System.Data.DataColumn columnPODL_CHORO;
            private global::System.Data.DataColumn columnPODL_WYPAD;
            private global::System.Data.DataColumn columnPODL_ZDROW;
            private global::System.Data.DataColumn columnKOD_ZAWODU;
            private global::System.Data.DataColumn columnDATA_OB_ZDROW;
            private global::System.Data.DataColumn columnKOD_SZCZEG_CHAR;
            private global::System.Data.DataColumn columnPOCZ_SZCZEG_CHAR;
            private global::System.Data.DataColumn columnKON_SZCZEG_CHAR;
            private global::System.Data.DataColumn columnKOD_POKR_PRACOD;
            private global::System.Data.DataColumn columnWSP_GOSP_PRACOD;
            private global::System.Data.DataColumn columnKOD_STOPNIA_NIEZD;
            private global::System.Data.DataColumn columnPOCZ_NIEZD;
            private global::System.Data.DataColumn columnKON_NIEZD;
            private global::System.Data.DataColumn columnKOD_GORNIKA;
            private global::System.Data.DataColumn columnPOCZ_GORNIKA;
            private global::System.Data.DataColumn columnKON_GORNIKA;
            private global::System.Data.DataColumn columnZDJECIE;
            private global::System.Data.DataColumn columnUWAGI;
            private global::System.Data.DataColumn columnNR_US;
            private global::System.Data.DataColumn columnILERODZ;
            private global::System.Data.DataColumn columnRODZ_KOSZTY;
            private global::System.Data.DataColumn columnROZLICZANIE;
            private global::System.Data.DataColumn columnEwidencja;
            private global::System.Data.DataColumn columnILOSC_PIEL;
            private global::System.Data.DataColumn columnILOSC_PI_RO;
            private global::System.Data.DataColumn columnILOSC_FIRM;
            private global::System.Data.DataColumn columnDODKOD_TYT_UB;
            private global::System.Data.DataColumn columnDATA_NASTBAD;
            private global::System.Data.DataColumn columnDATA_NAST_BHP;
            private global::System.Data.DataColumn columnDATA_MOJA;
            private global::System.Data.DataColumn columnLICZ_ULGE;
            private global::System.Data.DataColumn columnSAM_MATKA;
            private global::System.Data.DataColumn columnWLAS_PIT;
            private global::System.Data.DataColumn columnWLAS_PLATNIK;
            private global::System.Data.DataColumn columnNIELICZ_FP;
            private global::System.Data.DataColumn columnNIELICZ_FGSP;
            private global::System.Data.DataColumn columnOBCOKRAJ;
            private global::System.Data.DataColumn columnRODZ_MAL;
            private global::System.Data.DataColumn columnPIEL_MAL;
            private global::System.Data.DataColumn columnOBC_PIT8A;
            private global::System.Data.DataColumn columnDO_P_150;
            private global::System.Data.DataColumn columnIL_M_CHOR;
            private global::System.Data.DataColumn columnDNI_1;
            private global::System.Data.DataColumn columnDNI_2;
            private global::System.Data.DataColumn columnDNI_3;
            private global::System.Data.DataColumn columnDNI_4;
            private global::System.Data.DataColumn columnDNI_5;
            private global::System.Data.DataColumn columnDNI_6;
            private global::System.Data.DataColumn columnDNI_7;
            private global::System.Data.DataColumn columnNR_1;
            private global::System.Data.DataColumn columnNR_2;
            private global::System.Data.DataColumn columnNR_3;
            private global::System.Data.DataColumn columnNR_4;
            private global::System.Data.DataColumn columnNR_5;
            private global::System.Data.DataColumn columnNAZWA_1;
            private global::System.Data.DataColumn columnNAZWA_2;
            private global::System.Data.DataColumn columnNAZWA_3;
            private global::System.Data.DataColumn columnNAZWA_4;
            private global::System.Data.DataColumn columnNAZWA_5;
            private global::System.Data.DataColumn columnNAZWA_6;
            private global::System.Data.DataColumn columnNAZWA_7;
            private global::System.Data.DataColumn columnNAZWA_8;
            private global::System.Data.DataColumn columnNAZWA_9;
            private global::System.Data.DataColumn columnNAZWA_10;
            private global::System.Data.DataColumn columnDATA_1;
            private global::System.Data.DataColumn columnDATA_2;
            private global::System.Data.DataColumn columnDATA_3;
            private global::System.Data.DataColumn columnDATA_4;
            private global::System.Data.DataColumn columnDATA_5;
            private global::System.Data.DataColumn columnZNACZNIK_1;
            private global::System.Data.DataColumn columnZNACZNIK_2;
            private global::System.Data.DataColumn columnZNACZNIK_3;
            private global::System.Data.DataColumn columnZNACZNIK_4;
            private global::System.Data.DataColumn columnZNACZNIK_5;
            private global::System.Data.DataColumn columnZNACZNIK_6;
            private global::System.Data.DataColumn columnZNACZNIK_7;
            private global::System.Data.DataColumn columnZNACZNIK_8;
            private global::System.Data.DataColumn columnZNACZNIK_9;
            private global::System.Data.DataColumn columnZNACZNIK_10;
            private global::System.Data.DataColumn columnWersja;

            /// <summary>
            /// Follows the same steps as PRACDataTable's constructor, with "PRAC1" as the table
            /// name. A change to the start-up order in one of the two table constructors should be
            /// matched in the other.
            /// </summary>
            public PRAC1DataTable() {
                // Setting the name here, before the DataSet's Tables.Add, keeps the name unique
                // next to "PRAC". It also avoids the generated name an empty TableName would get.
                this.TableName = "PRAC1";
                // Opens the initialization bracket for InitClass, as in PRAC's constructor. It is
                // closed by the EndInit two lines below.
                this.BeginInit();
                // Called once per instance, between BeginInit and EndInit. It follows the same
                // pattern as the PRAC table, and by the file's own description it is the step that
                // sets PRAC1's column fields.
                this.InitClass();
                // Closes the initialization of PRAC1 before the DataSet adds the table to Tables.
                this.EndInit();
            }
        }

        public partial class PRACRow : global::System.Data.DataRow {

            /// <summary>
            /// The constructor is internal and needs a DataRowBuilder, which only a DataTable
            /// supplies when it builds a row. Code outside this assembly cannot create a PRACRow,
            /// and code inside it gets rows through the table, for example with NewRow. The body is
            /// empty, so all the row's storage lives in the base DataRow.
            /// </summary>
            internal PRACRow(global::System.Data.DataRowBuilder rb) : base(rb) {
            }
        }

        public partial class PRAC1Row : global::System.Data.DataRow {

            /// <summary>
            /// Works like PRACRow's constructor. A PRAC1Row can only be created through a table
            /// that supplies the DataRowBuilder, and it adds no fields of its own, so its values
            /// live in the base DataRow.
            /// </summary>
            internal PRAC1Row(global::System.Data.DataRowBuilder rb) : base(rb) {
            }
        }
    }
}
