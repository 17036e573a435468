namespace Infra.KP.RaportyPlacowe
{
    partial class RptRaportyPlacoweWydruk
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RptRaportyPlacoweWydruk));
            this.rptDetale = new C1.Win.C1Report.C1Report();
            this.rptNaglowki = new C1.Win.C1Report.C1Report();
            this.rptRaportWyboru = new C1.Win.C1Report.C1Report();
            this.rptNumeryKolumn = new C1.Win.C1Report.C1Report();
            this.rptTabelaFiltra = new C1.Win.C1Report.C1Report();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.rptDetale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNaglowki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptRaportWyboru)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNumeryKolumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaFiltra)).BeginInit();
            this.SuspendLayout();
            // 
            // rptDetale
            // 
            this.rptDetale.ReportDefinition = resources.GetString("rptDetale.ReportDefinition");
            this.rptDetale.ReportName = "RptDetale";
            this.rptDetale.StartSection += new C1.Win.C1Report.ReportEventHandler(this.rptDetale_StartSection);
            // 
            // rptNaglowki
            // 
            this.rptNaglowki.ReportDefinition = resources.GetString("rptNaglowki.ReportDefinition");
            this.rptNaglowki.ReportName = "RptNaglowki";
            // 
            // rptRaportWyboru
            // 
            this.rptRaportWyboru.ReportDefinition = resources.GetString("rptRaportWyboru.ReportDefinition");
            this.rptRaportWyboru.ReportName = "RptRaportWyboru";
            this.rptRaportWyboru.StartReport += new System.EventHandler(this.rptRaportWyboru_StartReport);
            // 
            // rptNumeryKolumn
            // 
            this.rptNumeryKolumn.ReportDefinition = resources.GetString("rptNumeryKolumn.ReportDefinition");
            this.rptNumeryKolumn.ReportName = "RptNumeryKolumn";
            // 
            // rptTabelaFiltra
            // 
            this.rptTabelaFiltra.ReportDefinition = resources.GetString("rptTabelaFiltra.ReportDefinition");
            this.rptTabelaFiltra.ReportName = "RptNaglowki";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(222, 114);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Kontener raportów";
            // 
            // RptRaportyPlacoweWydruk
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(539, 240);
            this.Controls.Add(this.label1);
            this.Name = "RptRaportyPlacoweWydruk";
            this.Text = "RptRaportyPlacoweWydruk";
            ((System.ComponentModel.ISupportInitialize)(this.rptDetale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNaglowki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptRaportWyboru)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNumeryKolumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaFiltra)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private C1.Win.C1Report.C1Report rptDetale;
        private C1.Win.C1Report.C1Report rptNaglowki;
        private C1.Win.C1Report.C1Report rptRaportWyboru;
        private C1.Win.C1Report.C1Report rptNumeryKolumn;
        private C1.Win.C1Report.C1Report rptTabelaFiltra;
        private System.Windows.Forms.Label label1;
    }
}
