namespace Infra.KP.Kadry.KPZATR_XSlowSO
{
    partial class FrmKPZATR_XSlowSO_Wydruk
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmKPZATR_XSlowSO_Wydruk));
            this.repDetale = new C1.Win.C1Report.C1Report();
            this.ds = new DSKPZATR_SlowSO();
            this.repNaglowki = new C1.Win.C1Report.C1Report();
            this.repNumery = new C1.Win.C1Report.C1Report();
            this.repFiltr = new C1.Win.C1Report.C1Report();
            this.rptRaportWyboru = new C1.Win.C1Report.C1Report();
            ((System.ComponentModel.ISupportInitialize)(this.repDetale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repNaglowki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repNumery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repFiltr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptRaportWyboru)).BeginInit();
            this.SuspendLayout();
            // 
            // repDetale
            // 
            this.repDetale.DataSource.DataObject = this.ds;
            this.repDetale.ReportDefinition = resources.GetString("repDetale.ReportDefinition");
            this.repDetale.ReportName = "KPKUPiCSlowSO Report";
            // 
            // ds
            // 
            this.ds.CaseSensitive = true;
            this.ds.DataSetName = "DSKPZATR_SlowSO";
            this.ds.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // repNaglowki
            // 
            this.repNaglowki.DataSource.DataObject = this.ds;
            this.repNaglowki.ReportDefinition = resources.GetString("repNaglowki.ReportDefinition");
            this.repNaglowki.ReportName = "KPKUPiCSlowSO Report";
            // 
            // repNumery
            // 
            this.repNumery.DataSource.DataObject = this.ds;
            this.repNumery.ReportDefinition = resources.GetString("repNumery.ReportDefinition");
            this.repNumery.ReportName = "KPKUPiCSlowSO Report";
            // 
            // repFiltr
            // 
            this.repFiltr.DataSource.DataObject = this.ds;
            this.repFiltr.ReportDefinition = resources.GetString("repFiltr.ReportDefinition");
            this.repFiltr.ReportName = "KPKUPiCSlowSO Report";
            // 
            // rptRaportWyboru
            // 
            this.rptRaportWyboru.ReportDefinition = resources.GetString("rptRaportWyboru.ReportDefinition");
            this.rptRaportWyboru.ReportName = "RptRaportWyboru";
            // 
            // FrmKPZATR_XSlowSO_Wydruk
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 107);
            this.Name = "FrmKPZATR_XSlowSO_Wydruk";
            this.Text = "FrmKPZATR_XSlowSO_Wydruk";
            ((System.ComponentModel.ISupportInitialize)(this.repDetale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repNaglowki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repNumery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repFiltr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptRaportWyboru)).EndInit();
            this.ResumeLayout(false);
        }

        private C1.Win.C1Report.C1Report repDetale;
        private C1.Win.C1Report.C1Report repNaglowki;
        private C1.Win.C1Report.C1Report repNumery;
        private C1.Win.C1Report.C1Report repFiltr;
        private C1.Win.C1Report.C1Report rptRaportWyboru;
    }
}
