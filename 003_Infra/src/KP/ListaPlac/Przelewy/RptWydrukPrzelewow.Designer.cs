namespace Infra.KP.ListaPlac.Przelewy
{
    partial class RptWydrukPrzelewow
    {
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Infra.KP.ListaPlac.Przelewy.RptWydrukPrzelewow));
            this.label1 = new System.Windows.Forms.Label();
            this.rptTabelaNaglowkow = new C1.Win.C1Report.C1Report();
            this.rptDetail = new C1.Win.C1Report.C1Report();
            this.rptRaportWyboru = new C1.Win.C1Report.C1Report();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaNaglowkow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptRaportWyboru)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(118, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(344, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Forma nie będzie otwierana. Służy wyłącznie jako kontener dla raportu.";
            // 
            // rptTabelaNaglowkow
            // 
            this.rptTabelaNaglowkow.ReportDefinition = resources.GetString("rptTabelaNaglowkow.ReportDefinition");
            this.rptTabelaNaglowkow.ReportName = "New Report";
            // 
            // rptDetail
            // 
            this.rptDetail.ReportDefinition = resources.GetString("rptDetail.ReportDefinition");
            this.rptDetail.ReportName = "KPWyplatyPrzelewy Report";
            // 
            // rptRaportWyboru
            // 
            this.rptRaportWyboru.ReportDefinition = resources.GetString("rptRaportWyboru.ReportDefinition");
            this.rptRaportWyboru.ReportName = "New Report";
            this.rptRaportWyboru.StartReport += new System.EventHandler(this.rptRaportWyboru_StartReport);
            // 
            // RptWydrukPrzelewow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 145);
            this.Controls.Add(this.label1);
            this.Name = "RptWydrukPrzelewow";
            this.Text = "RptWydrukPrzelewow";
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaNaglowkow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptRaportWyboru)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label1;
        private C1.Win.C1Report.C1Report rptTabelaNaglowkow;
        private C1.Win.C1Report.C1Report rptDetail;
        private C1.Win.C1Report.C1Report rptRaportWyboru;
    }
}
