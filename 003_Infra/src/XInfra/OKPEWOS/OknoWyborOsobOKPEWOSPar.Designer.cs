namespace Infra.XInfra.OKPEWOS
{
    public partial class OknoWyborOsobOKPEWOSPar
    {
        private WYBOROKPEWOSDataSet wyborokpewosDataSet;
        private System.Windows.Forms.BindingSource wyborokpewosBindingSource;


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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OknoWyborOsobOKPEWOSPar));
            this.wyborokpewosDataSet = new Infra.XInfra.OKPEWOS.WYBOROKPEWOSDataSet();
            this.wyborokpewosBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.wyborosobDataSet)).BeginInit();
            this.tabOknoWyboruKP.SuspendLayout();
            this.tabpageStruktOrg.SuspendLayout();
            this.tabpageStatus.SuspendLayout();
            this.paneltab.SuspendLayout();
            this.splitOknoWyboruKP.Panel1.SuspendLayout();
            this.splitOknoWyboruKP.Panel2.SuspendLayout();
            this.splitOknoWyboruKP.SuspendLayout();
            this.panel2toolbuttons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wyborokpewosDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wyborokpewosBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // wyborokpewosDataSet
            // 
            this.wyborokpewosDataSet.DataSetName = "WYBOROKPEWOSDataSet";
            this.wyborokpewosDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // wyborokpewosBindingSource
            // 
            this.wyborokpewosBindingSource.DataMember = "XKOP";
            this.wyborokpewosBindingSource.DataSource = this.wyborokpewosDataSet;
            // 
            // OknoWyborOsobOKPEWOSPar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(758, 514);
            this.Name = "OknoWyborOsobOKPEWOSPar";
            this.Text = "OknoWyborOsobOKPEWOSPar";
            ((System.ComponentModel.ISupportInitialize)(this.wyborosobDataSet)).EndInit();
            this.tabOknoWyboruKP.ResumeLayout(false);
            this.tabpageStruktOrg.ResumeLayout(false);
            this.tabpageStatus.ResumeLayout(false);
            this.paneltab.ResumeLayout(false);
            this.splitOknoWyboruKP.Panel1.ResumeLayout(false);
            this.splitOknoWyboruKP.Panel2.ResumeLayout(false);
            this.splitOknoWyboruKP.ResumeLayout(false);
            this.panel2toolbuttons.ResumeLayout(false);
            this.panel2toolbuttons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wyborokpewosDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wyborokpewosBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        #endregion
    }
}
