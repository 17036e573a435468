namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    partial class RptBilansGodzNadl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RptBilansGodzNadl));
            this.rptTabelaNumerowStat = new C1.Win.C1Report.C1Report();
            this.rptTabelaFiltra = new C1.Win.C1Report.C1Report();
            this.rptTabelaNaglowkowStat = new C1.Win.C1Report.C1Report();
            this.rptDetaleStat = new C1.Win.C1Report.C1Report();
            this.label1 = new System.Windows.Forms.Label();
            this.rptDetaleImmienne = new C1.Win.C1Report.C1Report();
            this.rptTabelaNumerowImienne = new C1.Win.C1Report.C1Report();
            this.rptTabelaNaglowkowImienne = new C1.Win.C1Report.C1Report();
            this.rptWarunkiRaportu = new C1.Win.C1Report.C1Report();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaNumerowStat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaFiltra)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaNaglowkowStat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptDetaleStat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptDetaleImmienne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaNumerowImienne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaNaglowkowImienne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptWarunkiRaportu)).BeginInit();
            this.SuspendLayout();
            // 
            // rptTabelaNumerowStat
            // 
            this.rptTabelaNumerowStat.ReportDefinition = resources.GetString("rptTabelaNumerowStat.ReportDefinition");
            this.rptTabelaNumerowStat.ReportName = "New Report";
            // 
            // rptTabelaFiltra
            // 
            this.rptTabelaFiltra.ReportDefinition = resources.GetString("rptTabelaFiltra.ReportDefinition");
            this.rptTabelaFiltra.ReportName = "New Report";
            // 
            // rptTabelaNaglowkowStat
            // 
            this.rptTabelaNaglowkowStat.ReportDefinition = resources.GetString("rptTabelaNaglowkowStat.ReportDefinition");
            this.rptTabelaNaglowkowStat.ReportName = "New Report";
            // 
            // rptDetaleStat
            // 
            this.rptDetaleStat.ReportDefinition = resources.GetString("rptDetaleStat.ReportDefinition");
            this.rptDetaleStat.ReportName = "BilGodzNomStat";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(57, 66);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(344, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Forma nie będzie otwierana. Służy wyłącznie jako kontener dla raportu.";
            // 
            // rptDetaleImmienne
            // 
            this.rptDetaleImmienne.ReportDefinition = resources.GetString("rptDetaleImmienne.ReportDefinition");
            this.rptDetaleImmienne.ReportName = "BilGodzNadlDetaleImienne";
            // 
            // rptTabelaNumerowImienne
            // 
            this.rptTabelaNumerowImienne.ReportDefinition = resources.GetString("rptTabelaNumerowImienne.ReportDefinition");
            this.rptTabelaNumerowImienne.ReportName = "New Report";
            // 
            // rptTabelaNaglowkowImienne
            // 
            this.rptTabelaNaglowkowImienne.ReportDefinition = resources.GetString("rptTabelaNaglowkowImienne.ReportDefinition");
            this.rptTabelaNaglowkowImienne.ReportName = "New Report";
            // 
            // rptWarunkiRaportu
            // 
            this.rptWarunkiRaportu.ReportDefinition = resources.GetString("rptWarunkiRaportu.ReportDefinition");
            this.rptWarunkiRaportu.ReportName = "rptRaportWarunkow";
            // 
            // RptBilansGodzNadl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(455, 140);
            this.Controls.Add(this.label1);
            this.Name = "RptBilansGodzNadl";
            this.Text = "RptBilansGodzNadl";
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaNumerowStat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaFiltra)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaNaglowkowStat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptDetaleStat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptDetaleImmienne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaNumerowImienne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptTabelaNaglowkowImienne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptWarunkiRaportu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private C1.Win.C1Report.C1Report rptTabelaNumerowStat;
        private C1.Win.C1Report.C1Report rptTabelaFiltra;
        private C1.Win.C1Report.C1Report rptTabelaNaglowkowStat;
        private C1.Win.C1Report.C1Report rptDetaleStat;
        private System.Windows.Forms.Label label1;
        private C1.Win.C1Report.C1Report rptDetaleImmienne;
        private C1.Win.C1Report.C1Report rptTabelaNumerowImienne;
        private C1.Win.C1Report.C1Report rptTabelaNaglowkowImienne;
        private C1.Win.C1Report.C1Report rptWarunkiRaportu;
    }
}
