namespace Infra.KP.Kadry.KPZATR
{
    partial class OknoWyborOsobKPZATR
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
            ((System.ComponentModel.ISupportInitialize)(this.wyborosobDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wyborosobBindingSource)).BeginInit();
            this.tabOknoWyboruKP.SuspendLayout();
            this.tabpageStruktOrg.SuspendLayout();
            this.tabpageStatus.SuspendLayout();
            this.paneltab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitOknoWyboruKP)).BeginInit();
            this.splitOknoWyboruKP.Panel1.SuspendLayout();
            this.splitOknoWyboruKP.Panel2.SuspendLayout();
            this.splitOknoWyboruKP.SuspendLayout();
            this.panel2toolbuttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeStruktOrg
            // 
            this.treeStruktOrg.Size = new System.Drawing.Size(274, 532);
            // 
            // treeStatus
            // 
            this.treeStatus.Size = new System.Drawing.Size(203, 385);
            // 
            // tabOknoWyboruKP
            // 
            this.tabOknoWyboruKP.Size = new System.Drawing.Size(288, 564);
            // 
            // tabpageStruktOrg
            // 
            this.tabpageStruktOrg.Size = new System.Drawing.Size(280, 538);
            // 
            // tabpageStatus
            // 
            this.tabpageStatus.Size = new System.Drawing.Size(209, 391);
            // 
            // panelStatusStrip
            // 
            this.panelStatusStrip.Location = new System.Drawing.Point(0, 638);
            this.panelStatusStrip.Size = new System.Drawing.Size(1008, 23);
            // 
            // panel1toolbuttons
            // 
            this.panel1toolbuttons.Location = new System.Drawing.Point(0, 564);
            this.panel1toolbuttons.Size = new System.Drawing.Size(288, 25);
            // 
            // paneltab
            // 
            this.paneltab.Size = new System.Drawing.Size(288, 564);
            // 
            // splitOknoWyboruKP
            // 
            this.splitOknoWyboruKP.Size = new System.Drawing.Size(1008, 589);
            this.splitOknoWyboruKP.SplitterDistance = 288;
            // 
            // panel2toolbuttons
            // 
            this.panel2toolbuttons.Location = new System.Drawing.Point(0, 564);
            this.panel2toolbuttons.Size = new System.Drawing.Size(716, 25);
            // 
            // ucXSOTree
            // 
            ((System.Windows.Forms.Control)(this.ucXSOTree)).Size = new System.Drawing.Size(274, 532);
            // 
            // OknoWyborOsobKPZATR
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(1008, 661);
            this.Name = "OknoWyborOsobKPZATR";
            this.Text = "OknoWyborOsobKPZATR";
            ((System.ComponentModel.ISupportInitialize)(this.wyborosobDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wyborosobBindingSource)).EndInit();
            this.tabOknoWyboruKP.ResumeLayout(false);
            this.tabpageStruktOrg.ResumeLayout(false);
            this.tabpageStatus.ResumeLayout(false);
            this.paneltab.ResumeLayout(false);
            this.splitOknoWyboruKP.Panel1.ResumeLayout(false);
            this.splitOknoWyboruKP.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitOknoWyboruKP)).EndInit();
            this.splitOknoWyboruKP.ResumeLayout(false);
            this.panel2toolbuttons.ResumeLayout(false);
            this.panel2toolbuttons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
