namespace Infra.KP.ListaPlac.Wydruki
{
    partial class RptWybraneSkladnikiSumy
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy systemu Windows

        /// <summary>
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RptWybraneSkladnikiSumy));
            this.label1 = new System.Windows.Forms.Label();
            this.rptDetale = new C1.Win.C1Report.C1Report();
            this.rptNaglowki = new C1.Win.C1Report.C1Report();
            this.rptNumery = new C1.Win.C1Report.C1Report();
            this.rptRaportWyboru = new C1.Win.C1Report.C1Report();
            ((System.ComponentModel.ISupportInitialize)(this.rptDetale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNaglowki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNumery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptRaportWyboru)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(106, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Kontener raportów";
            // 
            // rptDetale
            // 
            this.rptDetale.ReportDefinition = resources.GetString("rptDetale.ReportDefinition");
            this.rptDetale.ReportName = "rptDetale";
            this.rptDetale.StartSection += new C1.Win.C1Report.ReportEventHandler(this.rptDetale_StartSection);
            // 
            // rptNaglowki
            // 
            this.rptNaglowki.ReportDefinition = resources.GetString("rptNaglowki.ReportDefinition");
            this.rptNaglowki.ReportName = "rptNaglowki";
            // 
            // rptNumery
            // 
            this.rptNumery.ReportDefinition = resources.GetString("rptNumery.ReportDefinition");
            this.rptNumery.ReportName = "rptNumery";
            // 
            // rptRaportWyboru
            // 
            this.rptRaportWyboru.ReportDefinition = resources.GetString("rptRaportWyboru.ReportDefinition");
            this.rptRaportWyboru.ReportName = "rptRaportWyboru";
            // 
            // RptWybraneSkladnikiSumy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(441, 156);
            this.Controls.Add(this.label1);
            this.Name = "RptWybraneSkladnikiSumy";
            this.Text = "RptWybraneSkladnikiSumy";
            ((System.ComponentModel.ISupportInitialize)(this.rptDetale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNaglowki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNumery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptRaportWyboru)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private C1.Win.C1Report.C1Report rptDetale;
        private C1.Win.C1Report.C1Report rptNaglowki;
        private C1.Win.C1Report.C1Report rptNumery;
        private C1.Win.C1Report.C1Report rptRaportWyboru;
    }
}
