namespace Infra.XInfra.XKP.XKOPEWOS
{
    partial class UcXKOPEWOS_KONTAKT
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            XKOPEWOSDataSet xkopewosDataSet;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UcXKOPEWOS_KONTAKT));
            this.panel1 = new System.Windows.Forms.Panel();
            this.gridKontakty = new Infra.Formy.InfraFlexGrid();
            this.bdsKontakty = new System.Windows.Forms.BindingSource(this.components);
            this.bdsXKOP = new System.Windows.Forms.BindingSource(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.filterCheckBox1 = new Infra.Formy.FilterCheckBox();
            this.infraForm5Buttons1 = new Infra.Formy.InfraForm5Buttons();
            xkopewosDataSet = new XKOPEWOSDataSet();
            ((System.ComponentModel.ISupportInitialize)(xkopewosDataSet)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridKontakty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsKontakty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsXKOP)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // xkopewosDataSet
            // 
            xkopewosDataSet.DataSetName = "XKOPEWOSDataSet";
            xkopewosDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridKontakty);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(546, 295);
            this.panel1.TabIndex = 0;
            // 
            // gridKontakty
            // 
            this.gridKontakty.AutoSearchDelay = 5D;
            this.gridKontakty.ColumnInfo = resources.GetString("gridKontakty.ColumnInfo");
            this.gridKontakty.Cursor = System.Windows.Forms.Cursors.Default;
            this.gridKontakty.DataSource = this.bdsKontakty;
            this.gridKontakty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridKontakty.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gridKontakty.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.gridKontakty.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.gridKontakty.Location = new System.Drawing.Point(0, 0);
            this.gridKontakty.Name = "gridKontakty";
            this.gridKontakty.OriginalFilter = "";
            this.gridKontakty.Rows.Count = 2;
            this.gridKontakty.Rows.DefaultSize = 17;
            this.gridKontakty.Rows.Fixed = 2;
            this.gridKontakty.Size = new System.Drawing.Size(546, 295);
            this.gridKontakty.StyleInfo = resources.GetString("gridKontakty.StyleInfo");
            this.gridKontakty.TabIndex = 0;
            // 
            // bdsKontakty
            // 
            this.bdsKontakty.DataMember = "XKOP_XMedia";
            this.bdsKontakty.DataSource = this.bdsXKOP;
            this.bdsKontakty.Filter = "";
            this.bdsKontakty.CurrentChanged += new System.EventHandler(this.bdsKontakty_CurrentChanged);
            // 
            // bdsXKOP
            // 
            this.bdsXKOP.DataMember = "XKOP";
            this.bdsXKOP.DataSource = xkopewosDataSet;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.infraForm5Buttons1);
            this.panel2.Controls.Add(this.filterCheckBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 295);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(546, 38);
            this.panel2.TabIndex = 1;
            // 
            // filterCheckBox1
            // 
            this.filterCheckBox1.AutoSize = true;
            this.filterCheckBox1.Grid = this.gridKontakty;
            this.filterCheckBox1.Location = new System.Drawing.Point(5, 11);
            this.filterCheckBox1.Name = "filterCheckBox1";
            this.filterCheckBox1.Size = new System.Drawing.Size(42, 17);
            this.filterCheckBox1.TabIndex = 1;
            this.filterCheckBox1.TabStop = false;
            this.filterCheckBox1.Text = "&Filtr";
            this.filterCheckBox1.UseVisualStyleBackColor = true;
            // 
            // infraForm5Buttons1
            // 
            this.infraForm5Buttons1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.infraForm5Buttons1.BtnOkVisible = false;
            this.infraForm5Buttons1.Location = new System.Drawing.Point(142, 6);
            this.infraForm5Buttons1.Margin = new System.Windows.Forms.Padding(0);
            this.infraForm5Buttons1.Name = "infraForm5Buttons1";
            this.infraForm5Buttons1.Size = new System.Drawing.Size(399, 23);
            this.infraForm5Buttons1.TabIndex = 2;
            this.infraForm5Buttons1.UsunClick += new System.EventHandler(this.infraForm4Buttons1_UsunClick);
            this.infraForm5Buttons1.DrukujClick += new System.EventHandler(this.infraForm5Buttons1_DrukujClick);
            this.infraForm5Buttons1.ZmienClick += new System.EventHandler(this.infraForm4Buttons1_ZmienClick);
            this.infraForm5Buttons1.DopiszClick += new System.EventHandler(this.infraForm4Buttons1_DopiszClick);
            // 
            // UcXKOPEWOS_KONTAKT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "UcXKOPEWOS_KONTAKT";
            this.Size = new System.Drawing.Size(546, 333);
            ((System.ComponentModel.ISupportInitialize)(xkopewosDataSet)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridKontakty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsKontakty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsXKOP)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private Infra.Formy.InfraFlexGrid gridKontakty;
        private System.Windows.Forms.Panel panel2;
        private Infra.Formy.FilterCheckBox filterCheckBox1;
        private System.Windows.Forms.BindingSource bdsKontakty;
        private System.Windows.Forms.BindingSource bdsXKOP;
        private Infra.Formy.InfraForm5Buttons infraForm5Buttons1;
    }
}
