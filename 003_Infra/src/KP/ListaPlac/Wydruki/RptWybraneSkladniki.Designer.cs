using C1.Win.C1Report;
using Infra.Formy;

namespace Infra.KP.ListaPlac.Wydruki
{
    partial class RptWybraneSkladniki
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RptWybraneSkladniki));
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
            // RptWybraneSkladniki
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(441, 156);
            this.Controls.Add(this.label1);
            this.Name = "RptWybraneSkladniki";
            this.Text = "RptWybraneSkladniki";
            ((System.ComponentModel.ISupportInitialize)(this.rptDetale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNaglowki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNumery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptRaportWyboru)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private global::Wydruki.Prezentacja.FrmWydruk cntrlWydruk;
        private Infra.Bezpieczenstwo.Uprawnienia upr;
        private System.Windows.Forms.Label label1;
        private C1.Win.C1Report.C1Report rptDetale;
        private C1.Win.C1Report.C1Report rptNaglowki;
        private C1.Win.C1Report.C1Report rptNumery;
        private C1.Win.C1Report.C1Report rptRaportWyboru;

        decimal sumaOgolem = 0;

        MenedzerKolumnRaportu menSumyDetale = null;
        MenedzerKolumnRaportu menSumaOgolem = null;
        Infra.KP.ListaPlac.Rejestr.DSKPLpSzablonEdycja ds = null;

    }
}
