namespace Infra.KP.PPK.Wydruki
{
    partial class RptListaOsob
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private C1.Win.C1Report.C1Report rptWydruk;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RptListaOsob));
            this.label1 = new System.Windows.Forms.Label();
            this.rptWydruk = new C1.Win.C1Report.C1Report();
            ((System.ComponentModel.ISupportInitialize)(this.rptWydruk)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(227, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Kontener raportów";
            // 
            // rptWydruk
            // 
            this.rptWydruk.ReportDefinition = resources.GetString("rptWydruk.ReportDefinition");
            this.rptWydruk.ReportName = "PPK";
            // 
            // RptListaOsob
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(637, 134);
            this.Controls.Add(this.label1);
            this.Name = "RptListaOsob";
            this.Text = "RptListaOsob";
            ((System.ComponentModel.ISupportInitialize)(this.rptWydruk)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
