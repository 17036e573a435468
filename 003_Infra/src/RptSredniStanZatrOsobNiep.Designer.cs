#pragma warning disable 1591

namespace Infra
{
    namespace KP
    {
        namespace PFRON
        {
            partial class RptSredniStanZatrOsobNiep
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RptSredniStanZatrOsobNiep));
            this.rptRaportWyboru = new C1.Win.C1Report.C1Report();
            this.rptPusty = new C1.Win.C1Report.C1Report();
            this.rptWydruk = new C1.Win.C1Report.C1Report();
            this.rptNaglowek = new C1.Win.C1Report.C1Report();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.rptRaportWyboru)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptPusty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptWydruk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNaglowek)).BeginInit();
            this.SuspendLayout();
            // 
            // rptRaportWyboru
            // 
            this.rptRaportWyboru.ReportDefinition = resources.GetString("rptRaportWyboru.ReportDefinition");
            this.rptRaportWyboru.ReportName = "New Report";
            // 
            // rptPusty
            // 
            this.rptPusty.ReportDefinition = resources.GetString("rptPusty.ReportDefinition");
            this.rptPusty.ReportName = "New Report";
            // 
            // rptWydruk
            // 
            this.rptWydruk.ReportDefinition = resources.GetString("rptWydruk.ReportDefinition");
            this.rptWydruk.ReportName = "rptDetale";
            // 
            // rptNaglowek
            // 
            this.rptNaglowek.ReportDefinition = resources.GetString("rptNaglowek.ReportDefinition");
            this.rptNaglowek.ReportName = "New Report";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(46, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Kontener raportów";
            // 
            // RptSredniStanZatrOsobNiep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(426, 153);
            this.Controls.Add(this.label1);
            this.Name = "RptSredniStanZatrOsobNiep";
            this.Text = "RptSredniStanZatrOsobNiep";
            ((System.ComponentModel.ISupportInitialize)(this.rptRaportWyboru)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptPusty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptWydruk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNaglowek)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

                }

                #endregion

                private C1.Win.C1Report.C1Report rptRaportWyboru;
                private C1.Win.C1Report.C1Report rptPusty;
                private C1.Win.C1Report.C1Report rptWydruk;
                private C1.Win.C1Report.C1Report rptNaglowek;
                private System.Windows.Forms.Label label1;

            }
        }
    }
}

#pragma warning restore 1591
