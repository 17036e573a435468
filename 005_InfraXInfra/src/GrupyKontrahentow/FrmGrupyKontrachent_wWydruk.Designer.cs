namespace Infra.XInfra.GrupyKontrahentow
{
    partial class FrmGrupyKontrachentówWydruk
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGrupyKontrachentówWydruk));
            this.rptDetale = new C1.Win.C1Report.C1Report();
            this.rptNumery = new C1.Win.C1Report.C1Report();
            this.rptNaglowki = new C1.Win.C1Report.C1Report();
            this.rptLegenda = new C1.Win.C1Report.C1Report();
            this.rptDetaleNoSubgroups = new C1.Win.C1Report.C1Report();
            ((System.ComponentModel.ISupportInitialize)(this.rptDetale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNumery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNaglowki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptLegenda)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptDetaleNoSubgroups)).BeginInit();
            this.SuspendLayout();
            // 
            // rptDetale
            // 
            this.rptDetale.ReportDefinition = resources.GetString("rptDetale.ReportDefinition");
            this.rptDetale.ReportName = "Dane Report";
            // 
            // rptNumery
            // 
            this.rptNumery.ReportDefinition = resources.GetString("rptNumery.ReportDefinition");
            this.rptNumery.ReportName = "Dane Report";
            // 
            // rptNaglowki
            // 
            this.rptNaglowki.ReportDefinition = resources.GetString("rptNaglowki.ReportDefinition");
            this.rptNaglowki.ReportName = "Dane Report";
            // 
            // rptLegenda
            // 
            this.rptLegenda.ReportDefinition = resources.GetString("rptLegenda.ReportDefinition");
            this.rptLegenda.ReportName = "Params Report";
            // 
            // rptDetaleNoSubgroups
            // 
            this.rptDetaleNoSubgroups.ReportDefinition = resources.GetString("rptDetaleNoSubgroups.ReportDefinition");
            this.rptDetaleNoSubgroups.ReportName = "Dane Report";
            // 
            // FrmGrupyKontrachentówWydruk
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Name = "FrmGrupyKontrachentówWydruk";
            this.Text = "FrmSymulacjaOdsetekWydruk";
            ((System.ComponentModel.ISupportInitialize)(this.rptDetale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNumery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNaglowki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptLegenda)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptDetaleNoSubgroups)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private C1.Win.C1Report.C1Report rptDetale;
        private C1.Win.C1Report.C1Report rptNumery;
        private C1.Win.C1Report.C1Report rptNaglowki;
        private C1.Win.C1Report.C1Report rptLegenda;
        private C1.Win.C1Report.C1Report rptDetaleNoSubgroups;
    }
}
