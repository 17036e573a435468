namespace Infra.XInfra.XKP
{
  partial class OknoWyborOsobXKOP
  {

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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OknoWyborOsobXKOP));
        this.gridOknoWyboruKP = new Infra.Formy.InfraFlexGrid();
        this.wyborosobDataSet = new Infra.XInfra.XKP.WYBOROSOBXKOPDataSet();
        this.wyborosobBindingSource = new System.Windows.Forms.BindingSource(this.components);
        this.tabOknoWyboruKP.SuspendLayout();
        this.tabpageStruktOrg.SuspendLayout();
        this.tabpageStatus.SuspendLayout();
        this.paneltab.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.splitOknoWyboruKP)).BeginInit();
        this.splitOknoWyboruKP.Panel1.SuspendLayout();
        this.splitOknoWyboruKP.Panel2.SuspendLayout();
        this.splitOknoWyboruKP.SuspendLayout();
        this.panel2toolbuttons.SuspendLayout();
        this.panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gridOknoWyboruKP)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.wyborosobDataSet)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.wyborosobBindingSource)).BeginInit();
        this.SuspendLayout();
        // 
        // treeStruktOrg
        // 
        this.treeStruktOrg.LineColor = System.Drawing.Color.Black;
        this.treeStruktOrg.Size = new System.Drawing.Size(274, 532);
        // 
        // treeStatus
        // 
        this.treeStatus.LineColor = System.Drawing.Color.Black;
        this.treeStatus.Size = new System.Drawing.Size(183, 377);
        // 
        // tabOknoWyboruKP
        // 
        this.tabOknoWyboruKP.Size = new System.Drawing.Size(288, 564);
        this.tabOknoWyboruKP.SelectedIndexChanged += new System.EventHandler(this.tabOknoWyboruKP_SelectedIndexChanged);
        // 
        // tabpageStruktOrg
        // 
        this.tabpageStruktOrg.Size = new System.Drawing.Size(280, 538);
        // 
        // tabpageStatus
        // 
        this.tabpageStatus.Size = new System.Drawing.Size(189, 383);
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
        this.splitOknoWyboruKP.FixedPanel = System.Windows.Forms.FixedPanel.None;
        this.splitOknoWyboruKP.Size = new System.Drawing.Size(1008, 589);
        this.splitOknoWyboruKP.SplitterDistance = 288;
        // 
        // panel2toolbuttons
        // 
        this.panel2toolbuttons.Location = new System.Drawing.Point(0, 564);
        this.panel2toolbuttons.Size = new System.Drawing.Size(716, 25);
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.gridOknoWyboruKP);
        this.panel1.Size = new System.Drawing.Size(716, 564);
        // 
        // ucXSOTree
        // 
        this.ucXSOTree.Size = new System.Drawing.Size(274, 532);
        // 
        // gridOknoWyboruKP
        // 
        this.gridOknoWyboruKP.AutoSearchDelay = 5D;
        this.gridOknoWyboruKP.ColumnInfo = resources.GetString("gridOknoWyboruKP.ColumnInfo");
        this.gridOknoWyboruKP.DataSource = this.wyborosobDataSet;
        this.gridOknoWyboruKP.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gridOknoWyboruKP.FiltrIgnorujKolumne = null;
        this.gridOknoWyboruKP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.gridOknoWyboruKP.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
        this.gridOknoWyboruKP.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
        this.gridOknoWyboruKP.Location = new System.Drawing.Point(0, 0);
        this.gridOknoWyboruKP.Name = "gridOknoWyboruKP";
        this.gridOknoWyboruKP.OriginalFilter = "";
        this.gridOknoWyboruKP.Rows.Count = 3;
        this.gridOknoWyboruKP.Rows.DefaultSize = 17;
        this.gridOknoWyboruKP.Rows.Fixed = 2;
        this.gridOknoWyboruKP.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
        this.gridOknoWyboruKP.Size = new System.Drawing.Size(716, 564);
        this.gridOknoWyboruKP.StyleInfo = resources.GetString("gridOknoWyboruKP.StyleInfo");
        this.gridOknoWyboruKP.TabIndex = 0;
        // 
        // wyborosobDataSet
        // 
        this.wyborosobDataSet.DataSetName = "WYBOROSOBXKOPDataSet.XKOP";
        this.wyborosobDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
        // 
        // OknoWyborOsobXKOP
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.ClientSize = new System.Drawing.Size(1008, 661);
        this.MinimumSize = new System.Drawing.Size(766, 541);
        this.Name = "OknoWyborOsobXKOP";
        this.Text = "OknoWyborOsobXKOP";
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
        this.panel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.gridOknoWyboruKP)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.wyborosobDataSet)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.wyborosobBindingSource)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
  }
}
