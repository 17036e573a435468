namespace Infra.KP.ListaPlac.Wydruki
{
    partial class RptSorty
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RptSorty));
            this.repDetale = new C1.Win.C1Report.C1Report();
            this.c1Report2 = new C1.Win.C1Report.C1Report();
            ((System.ComponentModel.ISupportInitialize)(this.repDetale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Report2)).BeginInit();
            this.SuspendLayout();
            // 
            // repDetale
            // 
            this.repDetale.ReportDefinition = resources.GetString("repDetale.ReportDefinition");
            this.repDetale.ReportName = "repDetale";
            this.repDetale.StartSection += new C1.Win.C1Report.ReportEventHandler(this.repDetale_StartSection);
            // 
            // c1Report2
            // 
            this.c1Report2.ReportDefinition = resources.GetString("c1Report2.ReportDefinition");
            this.c1Report2.ReportName = "repDetale";
            // 
            // RptSorty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Name = "RptSorty";
            this.Text = "RptSorty";
            ((System.ComponentModel.ISupportInitialize)(this.repDetale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Report2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private C1.Win.C1Report.C1Report repDetale;
        private C1.Win.C1Report.C1Report c1Report2;
    }
}
