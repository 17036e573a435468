namespace Infra.GenerSQL.Indywidualne_pobrania
{
    partial class FrmDormenexPobierz
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.oSOBADataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nAZWISKODataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iMIE1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iMIE2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iMIEOJCADataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iMIEMATKIDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nAZWISKORODOWEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iNNENAZWISKADataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nAZWPANMATKIDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pLECDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dATAURODZDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mIEJSCEURODZDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dOWODOSOBISTYDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dATAWYDDOWODUDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.wYDAWCADOWODUDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pESELDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nIPDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pASZPORTDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nAZWISKOIMIEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nAZWISKOIMIONADataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iMIENAZWISKODataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gRUPAOSOBDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oBYWATELSTWODataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gRUPAPRACDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dZIALDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sTAWKAPRACDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sTANCYWILNYDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sYSWYNDOSDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.zAWODWYUCZONYDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.zAWODWYKONYWANYDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.wYKSZTALCENIEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oSW1PRACODAWCADataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oSW1PRACBEZFPDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sTAZ1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sTAZ2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sTAZ3DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sTAZ4DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sTAZ5DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sTAZ6DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dODATKOWYURLOPDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sTAZURLOPZASZKDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.wYMURLOPUDZDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dATABADWSTEPDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dATABADOKRDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dATASZKOLBHPDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sTOSUNEKWOJSKDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.kSIAZECZKAWOJSKDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sTOPIENWOJSKDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pRZYDZIALWOJSKDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pRZYNALEZNWOJSKDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lEGITYMEMERYTDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.wYDAWCALEGITYMDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rODZAJSWIADZUSDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dATAWAZNRENTYDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iNFORMACJEDataGridViewImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.tELEFONKOMDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pRAWOJAZDYNRDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pRAWOJAZDYKATDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pRAWOJAZDYDWDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pRAWOJAZDYPRZEZDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.zASPRZOSNRDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.zASPRZOSOSTDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.zASPRZOSNASTDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sWKWALIFNRDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sWKWALIFOSTDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sWKWALIFNASTDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.zASPRZRZNRDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.zASPRZRZOSTDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.zASPRZRZNASTDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.zASADRNRDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.zASADROSTDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.zASADRNASTDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pOZWTDTNRDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pOZWTDTOSTDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pOZWTDTNASTDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bADANIALEKOSTDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bADANIALEKNASTDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bADANIAPSYCHOSTDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bADANIAPSYCHNASDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.zAPOKARALNDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.wPROWADZILDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dATAWPROWDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.zMIENILDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dATAOSTATZMDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gRUPAGRAFIKUDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gRAFIKNRKOLDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oDDZIALDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sERWERDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oGRANICZGRAFIKDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.aKTAOSOBOWEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pROCWYNCHORDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bEZFPODKIEDYDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bEZFPDOKIEDYDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oSW1PRACBEZFGDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bEZFGODKIEDYDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bEZFGDOKIEDYDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pOMINWMSSQLDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iLOSCPRACMSSQLDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dstmp = new DSVeritum();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dstmp)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(69, 250);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Wczytaj";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.oSOBADataGridViewTextBoxColumn,
            this.nAZWISKODataGridViewTextBoxColumn,
            this.iMIE1DataGridViewTextBoxColumn,
            this.iMIE2DataGridViewTextBoxColumn,
            this.iMIEOJCADataGridViewTextBoxColumn,
            this.iMIEMATKIDataGridViewTextBoxColumn,
            this.nAZWISKORODOWEDataGridViewTextBoxColumn,
            this.iNNENAZWISKADataGridViewTextBoxColumn,
            this.nAZWPANMATKIDataGridViewTextBoxColumn,
            this.pLECDataGridViewTextBoxColumn,
            this.dATAURODZDataGridViewTextBoxColumn,
            this.mIEJSCEURODZDataGridViewTextBoxColumn,
            this.dOWODOSOBISTYDataGridViewTextBoxColumn,
            this.dATAWYDDOWODUDataGridViewTextBoxColumn,
            this.wYDAWCADOWODUDataGridViewTextBoxColumn,
            this.pESELDataGridViewTextBoxColumn,
            this.nIPDataGridViewTextBoxColumn,
            this.pASZPORTDataGridViewTextBoxColumn,
            this.nAZWISKOIMIEDataGridViewTextBoxColumn,
            this.nAZWISKOIMIONADataGridViewTextBoxColumn,
            this.iMIENAZWISKODataGridViewTextBoxColumn,
            this.gRUPAOSOBDataGridViewTextBoxColumn,
            this.oBYWATELSTWODataGridViewTextBoxColumn,
            this.gRUPAPRACDataGridViewTextBoxColumn,
            this.dZIALDataGridViewTextBoxColumn,
            this.sTAWKAPRACDataGridViewTextBoxColumn,
            this.sTANCYWILNYDataGridViewTextBoxColumn,
            this.sYSWYNDOSDataGridViewTextBoxColumn,
            this.zAWODWYUCZONYDataGridViewTextBoxColumn,
            this.zAWODWYKONYWANYDataGridViewTextBoxColumn,
            this.wYKSZTALCENIEDataGridViewTextBoxColumn,
            this.oSW1PRACODAWCADataGridViewTextBoxColumn,
            this.oSW1PRACBEZFPDataGridViewTextBoxColumn,
            this.sTAZ1DataGridViewTextBoxColumn,
            this.sTAZ2DataGridViewTextBoxColumn,
            this.sTAZ3DataGridViewTextBoxColumn,
            this.sTAZ4DataGridViewTextBoxColumn,
            this.sTAZ5DataGridViewTextBoxColumn,
            this.sTAZ6DataGridViewTextBoxColumn,
            this.dODATKOWYURLOPDataGridViewTextBoxColumn,
            this.sTAZURLOPZASZKDataGridViewTextBoxColumn,
            this.wYMURLOPUDZDataGridViewTextBoxColumn,
            this.dATABADWSTEPDataGridViewTextBoxColumn,
            this.dATABADOKRDataGridViewTextBoxColumn,
            this.dATASZKOLBHPDataGridViewTextBoxColumn,
            this.sTOSUNEKWOJSKDataGridViewTextBoxColumn,
            this.kSIAZECZKAWOJSKDataGridViewTextBoxColumn,
            this.sTOPIENWOJSKDataGridViewTextBoxColumn,
            this.pRZYDZIALWOJSKDataGridViewTextBoxColumn,
            this.pRZYNALEZNWOJSKDataGridViewTextBoxColumn,
            this.lEGITYMEMERYTDataGridViewTextBoxColumn,
            this.wYDAWCALEGITYMDataGridViewTextBoxColumn,
            this.rODZAJSWIADZUSDataGridViewTextBoxColumn,
            this.dATAWAZNRENTYDataGridViewTextBoxColumn,
            this.iNFORMACJEDataGridViewImageColumn,
            this.tELEFONKOMDataGridViewTextBoxColumn,
            this.pRAWOJAZDYNRDataGridViewTextBoxColumn,
            this.pRAWOJAZDYKATDataGridViewTextBoxColumn,
            this.pRAWOJAZDYDWDataGridViewTextBoxColumn,
            this.pRAWOJAZDYPRZEZDataGridViewTextBoxColumn,
            this.zASPRZOSNRDataGridViewTextBoxColumn,
            this.zASPRZOSOSTDataGridViewTextBoxColumn,
            this.zASPRZOSNASTDataGridViewTextBoxColumn,
            this.sWKWALIFNRDataGridViewTextBoxColumn,
            this.sWKWALIFOSTDataGridViewTextBoxColumn,
            this.sWKWALIFNASTDataGridViewTextBoxColumn,
            this.zASPRZRZNRDataGridViewTextBoxColumn,
            this.zASPRZRZOSTDataGridViewTextBoxColumn,
            this.zASPRZRZNASTDataGridViewTextBoxColumn,
            this.zASADRNRDataGridViewTextBoxColumn,
            this.zASADROSTDataGridViewTextBoxColumn,
            this.zASADRNASTDataGridViewTextBoxColumn,
            this.pOZWTDTNRDataGridViewTextBoxColumn,
            this.pOZWTDTOSTDataGridViewTextBoxColumn,
            this.pOZWTDTNASTDataGridViewTextBoxColumn,
            this.bADANIALEKOSTDataGridViewTextBoxColumn,
            this.bADANIALEKNASTDataGridViewTextBoxColumn,
            this.bADANIAPSYCHOSTDataGridViewTextBoxColumn,
            this.bADANIAPSYCHNASDataGridViewTextBoxColumn,
            this.zAPOKARALNDataGridViewTextBoxColumn,
            this.wPROWADZILDataGridViewTextBoxColumn,
            this.dATAWPROWDataGridViewTextBoxColumn,
            this.zMIENILDataGridViewTextBoxColumn,
            this.dATAOSTATZMDataGridViewTextBoxColumn,
            this.gRUPAGRAFIKUDataGridViewTextBoxColumn,
            this.gRAFIKNRKOLDataGridViewTextBoxColumn,
            this.oDDZIALDataGridViewTextBoxColumn,
            this.sERWERDataGridViewTextBoxColumn,
            this.oGRANICZGRAFIKDataGridViewTextBoxColumn,
            this.aKTAOSOBOWEDataGridViewTextBoxColumn,
            this.pROCWYNCHORDataGridViewTextBoxColumn,
            this.bEZFPODKIEDYDataGridViewTextBoxColumn,
            this.bEZFPDOKIEDYDataGridViewTextBoxColumn,
            this.oSW1PRACBEZFGDataGridViewTextBoxColumn,
            this.bEZFGODKIEDYDataGridViewTextBoxColumn,
            this.bEZFGDOKIEDYDataGridViewTextBoxColumn,
            this.pOMINWMSSQLDataGridViewTextBoxColumn,
            this.iLOSCPRACMSSQLDataGridViewTextBoxColumn});
            this.dataGridView1.DataMember = "OSOBY";
            this.dataGridView1.DataSource = this.dstmp;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(692, 244);
            this.dataGridView1.TabIndex = 1;
            // 
            // columns
            // 
            this.oSOBADataGridViewTextBoxColumn.DataPropertyName = "OSOBA";
            this.oSOBADataGridViewTextBoxColumn.HeaderText = "OSOBA";
            this.oSOBADataGridViewTextBoxColumn.Name = "oSOBADataGridViewTextBoxColumn";
            this.nAZWISKODataGridViewTextBoxColumn.DataPropertyName = "NAZWISKO";
            this.nAZWISKODataGridViewTextBoxColumn.HeaderText = "NAZWISKO";
            this.nAZWISKODataGridViewTextBoxColumn.Name = "nAZWISKODataGridViewTextBoxColumn";
            this.iMIE1DataGridViewTextBoxColumn.DataPropertyName = "IMIE1";
            this.iMIE1DataGridViewTextBoxColumn.HeaderText = "IMIE1";
            this.iMIE1DataGridViewTextBoxColumn.Name = "iMIE1DataGridViewTextBoxColumn";
            this.iMIE2DataGridViewTextBoxColumn.DataPropertyName = "IMIE2";
            this.iMIE2DataGridViewTextBoxColumn.HeaderText = "IMIE2";
            this.iMIE2DataGridViewTextBoxColumn.Name = "iMIE2DataGridViewTextBoxColumn";
            this.iMIEOJCADataGridViewTextBoxColumn.DataPropertyName = "IMIEOJCA";
            this.iMIEOJCADataGridViewTextBoxColumn.HeaderText = "IMIEOJCA";
            this.iMIEOJCADataGridViewTextBoxColumn.Name = "iMIEOJCADataGridViewTextBoxColumn";
            this.iMIEMATKIDataGridViewTextBoxColumn.DataPropertyName = "IMIEMATKI";
            this.iMIEMATKIDataGridViewTextBoxColumn.HeaderText = "IMIEMATKI";
            this.iMIEMATKIDataGridViewTextBoxColumn.Name = "iMIEMATKIDataGridViewTextBoxColumn";
            this.nAZWISKORODOWEDataGridViewTextBoxColumn.DataPropertyName = "NAZWISKORODOWE";
            this.nAZWISKORODOWEDataGridViewTextBoxColumn.HeaderText = "NAZWISKORODOWE";
            this.nAZWISKORODOWEDataGridViewTextBoxColumn.Name = "nAZWISKORODOWEDataGridViewTextBoxColumn";
            this.iNNENAZWISKADataGridViewTextBoxColumn.DataPropertyName = "INNENAZWISKA";
            this.iNNENAZWISKADataGridViewTextBoxColumn.HeaderText = "INNENAZWISKA";
            this.iNNENAZWISKADataGridViewTextBoxColumn.Name = "iNNENAZWISKADataGridViewTextBoxColumn";
            this.nAZWPANMATKIDataGridViewTextBoxColumn.DataPropertyName = "NAZWPANMATKI";
            this.nAZWPANMATKIDataGridViewTextBoxColumn.HeaderText = "NAZWPANMATKI";
            this.nAZWPANMATKIDataGridViewTextBoxColumn.Name = "nAZWPANMATKIDataGridViewTextBoxColumn";
            this.pLECDataGridViewTextBoxColumn.DataPropertyName = "PLEC";
            this.pLECDataGridViewTextBoxColumn.HeaderText = "PLEC";
            this.pLECDataGridViewTextBoxColumn.Name = "pLECDataGridViewTextBoxColumn";
            this.dATAURODZDataGridViewTextBoxColumn.DataPropertyName = "DATAURODZ";
            this.dATAURODZDataGridViewTextBoxColumn.HeaderText = "DATAURODZ";
            this.dATAURODZDataGridViewTextBoxColumn.Name = "dATAURODZDataGridViewTextBoxColumn";
            this.mIEJSCEURODZDataGridViewTextBoxColumn.DataPropertyName = "MIEJSCEURODZ";
            this.mIEJSCEURODZDataGridViewTextBoxColumn.HeaderText = "MIEJSCEURODZ";
            this.mIEJSCEURODZDataGridViewTextBoxColumn.Name = "mIEJSCEURODZDataGridViewTextBoxColumn";
            this.dOWODOSOBISTYDataGridViewTextBoxColumn.DataPropertyName = "DOWODOSOBISTY";
            this.dOWODOSOBISTYDataGridViewTextBoxColumn.HeaderText = "DOWODOSOBISTY";
            this.dOWODOSOBISTYDataGridViewTextBoxColumn.Name = "dOWODOSOBISTYDataGridViewTextBoxColumn";
            this.dATAWYDDOWODUDataGridViewTextBoxColumn.DataPropertyName = "DATAWYDDOWODU";
            this.dATAWYDDOWODUDataGridViewTextBoxColumn.HeaderText = "DATAWYDDOWODU";
            this.dATAWYDDOWODUDataGridViewTextBoxColumn.Name = "dATAWYDDOWODUDataGridViewTextBoxColumn";
            this.wYDAWCADOWODUDataGridViewTextBoxColumn.DataPropertyName = "WYDAWCADOWODU";
            this.wYDAWCADOWODUDataGridViewTextBoxColumn.HeaderText = "WYDAWCADOWODU";
            this.wYDAWCADOWODUDataGridViewTextBoxColumn.Name = "wYDAWCADOWODUDataGridViewTextBoxColumn";
            this.pESELDataGridViewTextBoxColumn.DataPropertyName = "PESEL";
            this.pESELDataGridViewTextBoxColumn.HeaderText = "PESEL";
            this.pESELDataGridViewTextBoxColumn.Name = "pESELDataGridViewTextBoxColumn";
            this.nIPDataGridViewTextBoxColumn.DataPropertyName = "NIP";
            this.nIPDataGridViewTextBoxColumn.HeaderText = "NIP";
            this.nIPDataGridViewTextBoxColumn.Name = "nIPDataGridViewTextBoxColumn";
            this.pASZPORTDataGridViewTextBoxColumn.DataPropertyName = "PASZPORT";
            this.pASZPORTDataGridViewTextBoxColumn.HeaderText = "PASZPORT";
            this.pASZPORTDataGridViewTextBoxColumn.Name = "pASZPORTDataGridViewTextBoxColumn";
            this.nAZWISKOIMIEDataGridViewTextBoxColumn.DataPropertyName = "NAZWISKOIMIE";
            this.nAZWISKOIMIEDataGridViewTextBoxColumn.HeaderText = "NAZWISKOIMIE";
            this.nAZWISKOIMIEDataGridViewTextBoxColumn.Name = "nAZWISKOIMIEDataGridViewTextBoxColumn";
            this.nAZWISKOIMIONADataGridViewTextBoxColumn.DataPropertyName = "NAZWISKOIMIONA";
            this.nAZWISKOIMIONADataGridViewTextBoxColumn.HeaderText = "NAZWISKOIMIONA";
            this.nAZWISKOIMIONADataGridViewTextBoxColumn.Name = "nAZWISKOIMIONADataGridViewTextBoxColumn";
            this.iMIENAZWISKODataGridViewTextBoxColumn.DataPropertyName = "IMIENAZWISKO";
            this.iMIENAZWISKODataGridViewTextBoxColumn.HeaderText = "IMIENAZWISKO";
            this.iMIENAZWISKODataGridViewTextBoxColumn.Name = "iMIENAZWISKODataGridViewTextBoxColumn";
            this.gRUPAOSOBDataGridViewTextBoxColumn.DataPropertyName = "GRUPAOSOB";
            this.gRUPAOSOBDataGridViewTextBoxColumn.HeaderText = "GRUPAOSOB";
            this.gRUPAOSOBDataGridViewTextBoxColumn.Name = "gRUPAOSOBDataGridViewTextBoxColumn";
            this.oBYWATELSTWODataGridViewTextBoxColumn.DataPropertyName = "OBYWATELSTWO";
            this.oBYWATELSTWODataGridViewTextBoxColumn.HeaderText = "OBYWATELSTWO";
            this.oBYWATELSTWODataGridViewTextBoxColumn.Name = "oBYWATELSTWODataGridViewTextBoxColumn";
            this.gRUPAPRACDataGridViewTextBoxColumn.DataPropertyName = "GRUPAPRAC";
            this.gRUPAPRACDataGridViewTextBoxColumn.HeaderText = "GRUPAPRAC";
            this.gRUPAPRACDataGridViewTextBoxColumn.Name = "gRUPAPRACDataGridViewTextBoxColumn";
            this.dZIALDataGridViewTextBoxColumn.DataPropertyName = "DZIAL";
            this.dZIALDataGridViewTextBoxColumn.HeaderText = "DZIAL";
            this.dZIALDataGridViewTextBoxColumn.Name = "dZIALDataGridViewTextBoxColumn";
            this.sTAWKAPRACDataGridViewTextBoxColumn.DataPropertyName = "STAWKAPRAC";
            this.sTAWKAPRACDataGridViewTextBoxColumn.HeaderText = "STAWKAPRAC";
            this.sTAWKAPRACDataGridViewTextBoxColumn.Name = "sTAWKAPRACDataGridViewTextBoxColumn";
            this.sTANCYWILNYDataGridViewTextBoxColumn.DataPropertyName = "STANCYWILNY";
            this.sTANCYWILNYDataGridViewTextBoxColumn.HeaderText = "STANCYWILNY";
            this.sTANCYWILNYDataGridViewTextBoxColumn.Name = "sTANCYWILNYDataGridViewTextBoxColumn";
            this.sYSWYNDOSDataGridViewTextBoxColumn.DataPropertyName = "SYSWYNDOS";
            this.sYSWYNDOSDataGridViewTextBoxColumn.HeaderText = "SYSWYNDOS";
            this.sYSWYNDOSDataGridViewTextBoxColumn.Name = "sYSWYNDOSDataGridViewTextBoxColumn";
            this.zAWODWYUCZONYDataGridViewTextBoxColumn.DataPropertyName = "ZAWODWYUCZONY";
            this.zAWODWYUCZONYDataGridViewTextBoxColumn.HeaderText = "ZAWODWYUCZONY";
            this.zAWODWYUCZONYDataGridViewTextBoxColumn.Name = "zAWODWYUCZONYDataGridViewTextBoxColumn";
            this.zAWODWYKONYWANYDataGridViewTextBoxColumn.DataPropertyName = "ZAWODWYKONYWANY";
            this.zAWODWYKONYWANYDataGridViewTextBoxColumn.HeaderText = "ZAWODWYKONYWANY";
            this.zAWODWYKONYWANYDataGridViewTextBoxColumn.Name = "zAWODWYKONYWANYDataGridViewTextBoxColumn";
            this.wYKSZTALCENIEDataGridViewTextBoxColumn.DataPropertyName = "WYKSZTALCENIE";
            this.wYKSZTALCENIEDataGridViewTextBoxColumn.HeaderText = "WYKSZTALCENIE";
            this.wYKSZTALCENIEDataGridViewTextBoxColumn.Name = "wYKSZTALCENIEDataGridViewTextBoxColumn";
            this.oSW1PRACODAWCADataGridViewTextBoxColumn.DataPropertyName = "OSW1PRACODAWCA";
            this.oSW1PRACODAWCADataGridViewTextBoxColumn.HeaderText = "OSW1PRACODAWCA";
            this.oSW1PRACODAWCADataGridViewTextBoxColumn.Name = "oSW1PRACODAWCADataGridViewTextBoxColumn";
            this.oSW1PRACBEZFPDataGridViewTextBoxColumn.DataPropertyName = "OSW1PRACBEZFP";
            this.oSW1PRACBEZFPDataGridViewTextBoxColumn.HeaderText = "OSW1PRACBEZFP";
            this.oSW1PRACBEZFPDataGridViewTextBoxColumn.Name = "oSW1PRACBEZFPDataGridViewTextBoxColumn";
            this.sTAZ1DataGridViewTextBoxColumn.DataPropertyName = "STAZ_1";
            this.sTAZ1DataGridViewTextBoxColumn.HeaderText = "STAZ_1";
            this.sTAZ1DataGridViewTextBoxColumn.Name = "sTAZ1DataGridViewTextBoxColumn";
            this.sTAZ2DataGridViewTextBoxColumn.DataPropertyName = "STAZ_2";
            this.sTAZ2DataGridViewTextBoxColumn.HeaderText = "STAZ_2";
            this.sTAZ2DataGridViewTextBoxColumn.Name = "sTAZ2DataGridViewTextBoxColumn";
            this.sTAZ3DataGridViewTextBoxColumn.DataPropertyName = "STAZ_3";
            this.sTAZ3DataGridViewTextBoxColumn.HeaderText = "STAZ_3";
            this.sTAZ3DataGridViewTextBoxColumn.Name = "sTAZ3DataGridViewTextBoxColumn";
            this.sTAZ4DataGridViewTextBoxColumn.DataPropertyName = "STAZ_4";
            this.sTAZ4DataGridViewTextBoxColumn.HeaderText = "STAZ_4";
            this.sTAZ4DataGridViewTextBoxColumn.Name = "sTAZ4DataGridViewTextBoxColumn";
            this.sTAZ5DataGridViewTextBoxColumn.DataPropertyName = "STAZ_5";
            this.sTAZ5DataGridViewTextBoxColumn.HeaderText = "STAZ_5";
            this.sTAZ5DataGridViewTextBoxColumn.Name = "sTAZ5DataGridViewTextBoxColumn";
            this.sTAZ6DataGridViewTextBoxColumn.DataPropertyName = "STAZ_6";
            this.sTAZ6DataGridViewTextBoxColumn.HeaderText = "STAZ_6";
            this.sTAZ6DataGridViewTextBoxColumn.Name = "sTAZ6DataGridViewTextBoxColumn";
            this.dODATKOWYURLOPDataGridViewTextBoxColumn.DataPropertyName = "DODATKOWYURLOP";
            this.dODATKOWYURLOPDataGridViewTextBoxColumn.HeaderText = "DODATKOWYURLOP";
            this.dODATKOWYURLOPDataGridViewTextBoxColumn.Name = "dODATKOWYURLOPDataGridViewTextBoxColumn";
            this.sTAZURLOPZASZKDataGridViewTextBoxColumn.DataPropertyName = "STAZURLOPZASZK";
            this.sTAZURLOPZASZKDataGridViewTextBoxColumn.HeaderText = "STAZURLOPZASZK";
            this.sTAZURLOPZASZKDataGridViewTextBoxColumn.Name = "sTAZURLOPZASZKDataGridViewTextBoxColumn";
            this.wYMURLOPUDZDataGridViewTextBoxColumn.DataPropertyName = "WYMURLOPUDZ";
            this.wYMURLOPUDZDataGridViewTextBoxColumn.HeaderText = "WYMURLOPUDZ";
            this.wYMURLOPUDZDataGridViewTextBoxColumn.Name = "wYMURLOPUDZDataGridViewTextBoxColumn";
            this.dATABADWSTEPDataGridViewTextBoxColumn.DataPropertyName = "DATABADWSTEP";
            this.dATABADWSTEPDataGridViewTextBoxColumn.HeaderText = "DATABADWSTEP";
            this.dATABADWSTEPDataGridViewTextBoxColumn.Name = "dATABADWSTEPDataGridViewTextBoxColumn";
            this.dATABADOKRDataGridViewTextBoxColumn.DataPropertyName = "DATABADOKR";
            this.dATABADOKRDataGridViewTextBoxColumn.HeaderText = "DATABADOKR";
            this.dATABADOKRDataGridViewTextBoxColumn.Name = "dATABADOKRDataGridViewTextBoxColumn";
            this.dATASZKOLBHPDataGridViewTextBoxColumn.DataPropertyName = "DATASZKOLBHP";
            this.dATASZKOLBHPDataGridViewTextBoxColumn.HeaderText = "DATASZKOLBHP";
            this.dATASZKOLBHPDataGridViewTextBoxColumn.Name = "dATASZKOLBHPDataGridViewTextBoxColumn";
            this.sTOSUNEKWOJSKDataGridViewTextBoxColumn.DataPropertyName = "STOSUNEKWOJSK";
            this.sTOSUNEKWOJSKDataGridViewTextBoxColumn.HeaderText = "STOSUNEKWOJSK";
            this.sTOSUNEKWOJSKDataGridViewTextBoxColumn.Name = "sTOSUNEKWOJSKDataGridViewTextBoxColumn";
            this.kSIAZECZKAWOJSKDataGridViewTextBoxColumn.DataPropertyName = "KSIAZECZKAWOJSK";
            this.kSIAZECZKAWOJSKDataGridViewTextBoxColumn.HeaderText = "KSIAZECZKAWOJSK";
            this.kSIAZECZKAWOJSKDataGridViewTextBoxColumn.Name = "kSIAZECZKAWOJSKDataGridViewTextBoxColumn";
            this.sTOPIENWOJSKDataGridViewTextBoxColumn.DataPropertyName = "STOPIENWOJSK";
            this.sTOPIENWOJSKDataGridViewTextBoxColumn.HeaderText = "STOPIENWOJSK";
            this.sTOPIENWOJSKDataGridViewTextBoxColumn.Name = "sTOPIENWOJSKDataGridViewTextBoxColumn";
            this.pRZYDZIALWOJSKDataGridViewTextBoxColumn.DataPropertyName = "PRZYDZIALWOJSK";
            this.pRZYDZIALWOJSKDataGridViewTextBoxColumn.HeaderText = "PRZYDZIALWOJSK";
            this.pRZYDZIALWOJSKDataGridViewTextBoxColumn.Name = "pRZYDZIALWOJSKDataGridViewTextBoxColumn";
            this.pRZYNALEZNWOJSKDataGridViewTextBoxColumn.DataPropertyName = "PRZYNALEZNWOJSK";
            this.pRZYNALEZNWOJSKDataGridViewTextBoxColumn.HeaderText = "PRZYNALEZNWOJSK";
            this.pRZYNALEZNWOJSKDataGridViewTextBoxColumn.Name = "pRZYNALEZNWOJSKDataGridViewTextBoxColumn";
            this.lEGITYMEMERYTDataGridViewTextBoxColumn.DataPropertyName = "LEGITYMEMERYT";
            this.lEGITYMEMERYTDataGridViewTextBoxColumn.HeaderText = "LEGITYMEMERYT";
            this.lEGITYMEMERYTDataGridViewTextBoxColumn.Name = "lEGITYMEMERYTDataGridViewTextBoxColumn";
            this.wYDAWCALEGITYMDataGridViewTextBoxColumn.DataPropertyName = "WYDAWCALEGITYM";
            this.wYDAWCALEGITYMDataGridViewTextBoxColumn.HeaderText = "WYDAWCALEGITYM";
            this.wYDAWCALEGITYMDataGridViewTextBoxColumn.Name = "wYDAWCALEGITYMDataGridViewTextBoxColumn";
            this.rODZAJSWIADZUSDataGridViewTextBoxColumn.DataPropertyName = "RODZAJSWIADZUS";
            this.rODZAJSWIADZUSDataGridViewTextBoxColumn.HeaderText = "RODZAJSWIADZUS";
            this.rODZAJSWIADZUSDataGridViewTextBoxColumn.Name = "rODZAJSWIADZUSDataGridViewTextBoxColumn";
            this.dATAWAZNRENTYDataGridViewTextBoxColumn.DataPropertyName = "DATAWAZNRENTY";
            this.dATAWAZNRENTYDataGridViewTextBoxColumn.HeaderText = "DATAWAZNRENTY";
            this.dATAWAZNRENTYDataGridViewTextBoxColumn.Name = "dATAWAZNRENTYDataGridViewTextBoxColumn";
            this.iNFORMACJEDataGridViewImageColumn.DataPropertyName = "INFORMACJE";
            this.iNFORMACJEDataGridViewImageColumn.HeaderText = "INFORMACJE";
            this.iNFORMACJEDataGridViewImageColumn.Name = "iNFORMACJEDataGridViewImageColumn";
            this.tELEFONKOMDataGridViewTextBoxColumn.DataPropertyName = "TELEFONKOM";
            this.tELEFONKOMDataGridViewTextBoxColumn.HeaderText = "TELEFONKOM";
            this.tELEFONKOMDataGridViewTextBoxColumn.Name = "tELEFONKOMDataGridViewTextBoxColumn";
            this.pRAWOJAZDYNRDataGridViewTextBoxColumn.DataPropertyName = "PRAWOJAZDYNR";
            this.pRAWOJAZDYNRDataGridViewTextBoxColumn.HeaderText = "PRAWOJAZDYNR";
            this.pRAWOJAZDYNRDataGridViewTextBoxColumn.Name = "pRAWOJAZDYNRDataGridViewTextBoxColumn";
            this.pRAWOJAZDYKATDataGridViewTextBoxColumn.DataPropertyName = "PRAWOJAZDYKAT";
            this.pRAWOJAZDYKATDataGridViewTextBoxColumn.HeaderText = "PRAWOJAZDYKAT";
            this.pRAWOJAZDYKATDataGridViewTextBoxColumn.Name = "pRAWOJAZDYKATDataGridViewTextBoxColumn";
            this.pRAWOJAZDYDWDataGridViewTextBoxColumn.DataPropertyName = "PRAWOJAZDYDW";
            this.pRAWOJAZDYDWDataGridViewTextBoxColumn.HeaderText = "PRAWOJAZDYDW";
            this.pRAWOJAZDYDWDataGridViewTextBoxColumn.Name = "pRAWOJAZDYDWDataGridViewTextBoxColumn";
            this.pRAWOJAZDYPRZEZDataGridViewTextBoxColumn.DataPropertyName = "PRAWOJAZDYPRZEZ";
            this.pRAWOJAZDYPRZEZDataGridViewTextBoxColumn.HeaderText = "PRAWOJAZDYPRZEZ";
            this.pRAWOJAZDYPRZEZDataGridViewTextBoxColumn.Name = "pRAWOJAZDYPRZEZDataGridViewTextBoxColumn";
            this.zASPRZOSNRDataGridViewTextBoxColumn.DataPropertyName = "ZASPRZOSNR";
            this.zASPRZOSNRDataGridViewTextBoxColumn.HeaderText = "ZASPRZOSNR";
            this.zASPRZOSNRDataGridViewTextBoxColumn.Name = "zASPRZOSNRDataGridViewTextBoxColumn";
            this.zASPRZOSOSTDataGridViewTextBoxColumn.DataPropertyName = "ZASPRZOSOST";
            this.zASPRZOSOSTDataGridViewTextBoxColumn.HeaderText = "ZASPRZOSOST";
            this.zASPRZOSOSTDataGridViewTextBoxColumn.Name = "zASPRZOSOSTDataGridViewTextBoxColumn";
            this.zASPRZOSNASTDataGridViewTextBoxColumn.DataPropertyName = "ZASPRZOSNAST";
            this.zASPRZOSNASTDataGridViewTextBoxColumn.HeaderText = "ZASPRZOSNAST";
            this.zASPRZOSNASTDataGridViewTextBoxColumn.Name = "zASPRZOSNASTDataGridViewTextBoxColumn";
            this.sWKWALIFNRDataGridViewTextBoxColumn.DataPropertyName = "SWKWALIFNR";
            this.sWKWALIFNRDataGridViewTextBoxColumn.HeaderText = "SWKWALIFNR";
            this.sWKWALIFNRDataGridViewTextBoxColumn.Name = "sWKWALIFNRDataGridViewTextBoxColumn";
            this.sWKWALIFOSTDataGridViewTextBoxColumn.DataPropertyName = "SWKWALIFOST";
            this.sWKWALIFOSTDataGridViewTextBoxColumn.HeaderText = "SWKWALIFOST";
            this.sWKWALIFOSTDataGridViewTextBoxColumn.Name = "sWKWALIFOSTDataGridViewTextBoxColumn";
            this.sWKWALIFNASTDataGridViewTextBoxColumn.DataPropertyName = "SWKWALIFNAST";
            this.sWKWALIFNASTDataGridViewTextBoxColumn.HeaderText = "SWKWALIFNAST";
            this.sWKWALIFNASTDataGridViewTextBoxColumn.Name = "sWKWALIFNASTDataGridViewTextBoxColumn";
            this.zASPRZRZNRDataGridViewTextBoxColumn.DataPropertyName = "ZASPRZRZNR";
            this.zASPRZRZNRDataGridViewTextBoxColumn.HeaderText = "ZASPRZRZNR";
            this.zASPRZRZNRDataGridViewTextBoxColumn.Name = "zASPRZRZNRDataGridViewTextBoxColumn";
            this.zASPRZRZOSTDataGridViewTextBoxColumn.DataPropertyName = "ZASPRZRZOST";
            this.zASPRZRZOSTDataGridViewTextBoxColumn.HeaderText = "ZASPRZRZOST";
            this.zASPRZRZOSTDataGridViewTextBoxColumn.Name = "zASPRZRZOSTDataGridViewTextBoxColumn";
            this.zASPRZRZNASTDataGridViewTextBoxColumn.DataPropertyName = "ZASPRZRZNAST";
            this.zASPRZRZNASTDataGridViewTextBoxColumn.HeaderText = "ZASPRZRZNAST";
            this.zASPRZRZNASTDataGridViewTextBoxColumn.Name = "zASPRZRZNASTDataGridViewTextBoxColumn";
            this.zASADRNRDataGridViewTextBoxColumn.DataPropertyName = "ZASADRNR";
            this.zASADRNRDataGridViewTextBoxColumn.HeaderText = "ZASADRNR";
            this.zASADRNRDataGridViewTextBoxColumn.Name = "zASADRNRDataGridViewTextBoxColumn";
            this.zASADROSTDataGridViewTextBoxColumn.DataPropertyName = "ZASADROST";
            this.zASADROSTDataGridViewTextBoxColumn.HeaderText = "ZASADROST";
            this.zASADROSTDataGridViewTextBoxColumn.Name = "zASADROSTDataGridViewTextBoxColumn";
            this.zASADRNASTDataGridViewTextBoxColumn.DataPropertyName = "ZASADRNAST";
            this.zASADRNASTDataGridViewTextBoxColumn.HeaderText = "ZASADRNAST";
            this.zASADRNASTDataGridViewTextBoxColumn.Name = "zASADRNASTDataGridViewTextBoxColumn";
            this.pOZWTDTNRDataGridViewTextBoxColumn.DataPropertyName = "POZWTDTNR";
            this.pOZWTDTNRDataGridViewTextBoxColumn.HeaderText = "POZWTDTNR";
            this.pOZWTDTNRDataGridViewTextBoxColumn.Name = "pOZWTDTNRDataGridViewTextBoxColumn";
            this.pOZWTDTOSTDataGridViewTextBoxColumn.DataPropertyName = "POZWTDTOST";
            this.pOZWTDTOSTDataGridViewTextBoxColumn.HeaderText = "POZWTDTOST";
            this.pOZWTDTOSTDataGridViewTextBoxColumn.Name = "pOZWTDTOSTDataGridViewTextBoxColumn";
            this.pOZWTDTNASTDataGridViewTextBoxColumn.DataPropertyName = "POZWTDTNAST";
            this.pOZWTDTNASTDataGridViewTextBoxColumn.HeaderText = "POZWTDTNAST";
            this.pOZWTDTNASTDataGridViewTextBoxColumn.Name = "pOZWTDTNASTDataGridViewTextBoxColumn";
            this.bADANIALEKOSTDataGridViewTextBoxColumn.DataPropertyName = "BADANIALEKOST";
            this.bADANIALEKOSTDataGridViewTextBoxColumn.HeaderText = "BADANIALEKOST";
            this.bADANIALEKOSTDataGridViewTextBoxColumn.Name = "bADANIALEKOSTDataGridViewTextBoxColumn";
            this.bADANIALEKNASTDataGridViewTextBoxColumn.DataPropertyName = "BADANIALEKNAST";
            this.bADANIALEKNASTDataGridViewTextBoxColumn.HeaderText = "BADANIALEKNAST";
            this.bADANIALEKNASTDataGridViewTextBoxColumn.Name = "bADANIALEKNASTDataGridViewTextBoxColumn";
            this.bADANIAPSYCHOSTDataGridViewTextBoxColumn.DataPropertyName = "BADANIAPSYCHOST";
            this.bADANIAPSYCHOSTDataGridViewTextBoxColumn.HeaderText = "BADANIAPSYCHOST";
            this.bADANIAPSYCHOSTDataGridViewTextBoxColumn.Name = "bADANIAPSYCHOSTDataGridViewTextBoxColumn";
            this.bADANIAPSYCHNASDataGridViewTextBoxColumn.DataPropertyName = "BADANIAPSYCHNAS";
            this.bADANIAPSYCHNASDataGridViewTextBoxColumn.HeaderText = "BADANIAPSYCHNAS";
            this.bADANIAPSYCHNASDataGridViewTextBoxColumn.Name = "bADANIAPSYCHNASDataGridViewTextBoxColumn";
            this.zAPOKARALNDataGridViewTextBoxColumn.DataPropertyName = "ZAPOKARALN";
            this.zAPOKARALNDataGridViewTextBoxColumn.HeaderText = "ZAPOKARALN";
            this.zAPOKARALNDataGridViewTextBoxColumn.Name = "zAPOKARALNDataGridViewTextBoxColumn";
            this.wPROWADZILDataGridViewTextBoxColumn.DataPropertyName = "WPROWADZIL";
            this.wPROWADZILDataGridViewTextBoxColumn.HeaderText = "WPROWADZIL";
            this.wPROWADZILDataGridViewTextBoxColumn.Name = "wPROWADZILDataGridViewTextBoxColumn";
            this.dATAWPROWDataGridViewTextBoxColumn.DataPropertyName = "DATAWPROW";
            this.dATAWPROWDataGridViewTextBoxColumn.HeaderText = "DATAWPROW";
            this.dATAWPROWDataGridViewTextBoxColumn.Name = "dATAWPROWDataGridViewTextBoxColumn";
            this.zMIENILDataGridViewTextBoxColumn.DataPropertyName = "ZMIENIL";
            this.zMIENILDataGridViewTextBoxColumn.HeaderText = "ZMIENIL";
            this.zMIENILDataGridViewTextBoxColumn.Name = "zMIENILDataGridViewTextBoxColumn";
            this.dATAOSTATZMDataGridViewTextBoxColumn.DataPropertyName = "DATAOSTATZM";
            this.dATAOSTATZMDataGridViewTextBoxColumn.HeaderText = "DATAOSTATZM";
            this.dATAOSTATZMDataGridViewTextBoxColumn.Name = "dATAOSTATZMDataGridViewTextBoxColumn";
            this.gRUPAGRAFIKUDataGridViewTextBoxColumn.DataPropertyName = "GRUPAGRAFIKU";
            this.gRUPAGRAFIKUDataGridViewTextBoxColumn.HeaderText = "GRUPAGRAFIKU";
            this.gRUPAGRAFIKUDataGridViewTextBoxColumn.Name = "gRUPAGRAFIKUDataGridViewTextBoxColumn";
            this.gRAFIKNRKOLDataGridViewTextBoxColumn.DataPropertyName = "GRAFIKNRKOL";
            this.gRAFIKNRKOLDataGridViewTextBoxColumn.HeaderText = "GRAFIKNRKOL";
            this.gRAFIKNRKOLDataGridViewTextBoxColumn.Name = "gRAFIKNRKOLDataGridViewTextBoxColumn";
            this.oDDZIALDataGridViewTextBoxColumn.DataPropertyName = "ODDZIAL";
            this.oDDZIALDataGridViewTextBoxColumn.HeaderText = "ODDZIAL";
            this.oDDZIALDataGridViewTextBoxColumn.Name = "oDDZIALDataGridViewTextBoxColumn";
            this.sERWERDataGridViewTextBoxColumn.DataPropertyName = "SERWER";
            this.sERWERDataGridViewTextBoxColumn.HeaderText = "SERWER";
            this.sERWERDataGridViewTextBoxColumn.Name = "sERWERDataGridViewTextBoxColumn";
            this.oGRANICZGRAFIKDataGridViewTextBoxColumn.DataPropertyName = "OGRANICZGRAFIK";
            this.oGRANICZGRAFIKDataGridViewTextBoxColumn.HeaderText = "OGRANICZGRAFIK";
            this.oGRANICZGRAFIKDataGridViewTextBoxColumn.Name = "oGRANICZGRAFIKDataGridViewTextBoxColumn";
            this.aKTAOSOBOWEDataGridViewTextBoxColumn.DataPropertyName = "AKTAOSOBOWE";
            this.aKTAOSOBOWEDataGridViewTextBoxColumn.HeaderText = "AKTAOSOBOWE";
            this.aKTAOSOBOWEDataGridViewTextBoxColumn.Name = "aKTAOSOBOWEDataGridViewTextBoxColumn";
            this.pROCWYNCHORDataGridViewTextBoxColumn.DataPropertyName = "PROCWYNCHOR";
            this.pROCWYNCHORDataGridViewTextBoxColumn.HeaderText = "PROCWYNCHOR";
            this.pROCWYNCHORDataGridViewTextBoxColumn.Name = "pROCWYNCHORDataGridViewTextBoxColumn";
            this.bEZFPODKIEDYDataGridViewTextBoxColumn.DataPropertyName = "BEZFPODKIEDY";
            this.bEZFPODKIEDYDataGridViewTextBoxColumn.HeaderText = "BEZFPODKIEDY";
            this.bEZFPODKIEDYDataGridViewTextBoxColumn.Name = "bEZFPODKIEDYDataGridViewTextBoxColumn";
            this.bEZFPDOKIEDYDataGridViewTextBoxColumn.DataPropertyName = "BEZFPDOKIEDY";
            this.bEZFPDOKIEDYDataGridViewTextBoxColumn.HeaderText = "BEZFPDOKIEDY";
            this.bEZFPDOKIEDYDataGridViewTextBoxColumn.Name = "bEZFPDOKIEDYDataGridViewTextBoxColumn";
            this.oSW1PRACBEZFGDataGridViewTextBoxColumn.DataPropertyName = "OSW1PRACBEZFG";
            this.oSW1PRACBEZFGDataGridViewTextBoxColumn.HeaderText = "OSW1PRACBEZFG";
            this.oSW1PRACBEZFGDataGridViewTextBoxColumn.Name = "oSW1PRACBEZFGDataGridViewTextBoxColumn";
            this.bEZFGODKIEDYDataGridViewTextBoxColumn.DataPropertyName = "BEZFGODKIEDY";
            this.bEZFGODKIEDYDataGridViewTextBoxColumn.HeaderText = "BEZFGODKIEDY";
            this.bEZFGODKIEDYDataGridViewTextBoxColumn.Name = "bEZFGODKIEDYDataGridViewTextBoxColumn";
            this.bEZFGDOKIEDYDataGridViewTextBoxColumn.DataPropertyName = "BEZFGDOKIEDY";
            this.bEZFGDOKIEDYDataGridViewTextBoxColumn.HeaderText = "BEZFGDOKIEDY";
            this.bEZFGDOKIEDYDataGridViewTextBoxColumn.Name = "bEZFGDOKIEDYDataGridViewTextBoxColumn";
            this.pOMINWMSSQLDataGridViewTextBoxColumn.DataPropertyName = "POMINWMSSQL";
            this.pOMINWMSSQLDataGridViewTextBoxColumn.HeaderText = "POMINWMSSQL";
            this.pOMINWMSSQLDataGridViewTextBoxColumn.Name = "pOMINWMSSQLDataGridViewTextBoxColumn";
            this.iLOSCPRACMSSQLDataGridViewTextBoxColumn.DataPropertyName = "ILOSCPRACMSSQL";
            this.iLOSCPRACMSSQLDataGridViewTextBoxColumn.HeaderText = "ILOSCPRACMSSQL";
            this.iLOSCPRACMSSQLDataGridViewTextBoxColumn.Name = "iLOSCPRACMSSQLDataGridViewTextBoxColumn";
            // 
            // dstmp
            // 
            this.dstmp.DataSetName = "DSVeritum";
            this.dstmp.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(178, 250);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "Zapisz";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(270, 250);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 3;
            this.button3.Text = "Valvolin";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // FrmDormenexPobierz
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(692, 273);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button1);
            this.Name = "FrmDormenexPobierz";
            this.Text = "FrmDormenexPobierz";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dstmp)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.DataGridViewTextBoxColumn oSOBADataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nAZWISKODataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iMIE1DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iMIE2DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iMIEOJCADataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iMIEMATKIDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nAZWISKORODOWEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iNNENAZWISKADataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nAZWPANMATKIDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pLECDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dATAURODZDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mIEJSCEURODZDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dOWODOSOBISTYDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dATAWYDDOWODUDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn wYDAWCADOWODUDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pESELDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nIPDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pASZPORTDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nAZWISKOIMIEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nAZWISKOIMIONADataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iMIENAZWISKODataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn gRUPAOSOBDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn oBYWATELSTWODataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn gRUPAPRACDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dZIALDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sTAWKAPRACDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sTANCYWILNYDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sYSWYNDOSDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn zAWODWYUCZONYDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn zAWODWYKONYWANYDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn wYKSZTALCENIEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn oSW1PRACODAWCADataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn oSW1PRACBEZFPDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sTAZ1DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sTAZ2DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sTAZ3DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sTAZ4DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sTAZ5DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sTAZ6DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dODATKOWYURLOPDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sTAZURLOPZASZKDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn wYMURLOPUDZDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dATABADWSTEPDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dATABADOKRDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dATASZKOLBHPDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sTOSUNEKWOJSKDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn kSIAZECZKAWOJSKDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sTOPIENWOJSKDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pRZYDZIALWOJSKDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pRZYNALEZNWOJSKDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lEGITYMEMERYTDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn wYDAWCALEGITYMDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn rODZAJSWIADZUSDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dATAWAZNRENTYDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewImageColumn iNFORMACJEDataGridViewImageColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn tELEFONKOMDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pRAWOJAZDYNRDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pRAWOJAZDYKATDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pRAWOJAZDYDWDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pRAWOJAZDYPRZEZDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn zASPRZOSNRDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn zASPRZOSOSTDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn zASPRZOSNASTDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sWKWALIFNRDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sWKWALIFOSTDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sWKWALIFNASTDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn zASPRZRZNRDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn zASPRZRZOSTDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn zASPRZRZNASTDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn zASADRNRDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn zASADROSTDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn zASADRNASTDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pOZWTDTNRDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pOZWTDTOSTDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pOZWTDTNASTDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn bADANIALEKOSTDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn bADANIALEKNASTDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn bADANIAPSYCHOSTDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn bADANIAPSYCHNASDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn zAPOKARALNDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn wPROWADZILDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dATAWPROWDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn zMIENILDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dATAOSTATZMDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn gRUPAGRAFIKUDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn gRAFIKNRKOLDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn oDDZIALDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sERWERDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn oGRANICZGRAFIKDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn aKTAOSOBOWEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pROCWYNCHORDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn bEZFPODKIEDYDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn bEZFPDOKIEDYDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn oSW1PRACBEZFGDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn bEZFGODKIEDYDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn bEZFGDOKIEDYDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pOMINWMSSQLDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iLOSCPRACMSSQLDataGridViewTextBoxColumn;
        private DSVeritum dstmp;
        private System.Windows.Forms.Button button3;
    }
}
