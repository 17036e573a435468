namespace Infra.KP.Statystyki.Prezentacja {
    internal partial class UCStatystykiWykres {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.BindingSource bdsPodst;
        private System.Windows.Forms.BindingSource bdsOgolem;
        private Infra.KP.Statystyki.DataSety.DSStatystykiWykres dsPodst;
        private Infra.KP.Statystyki.DataSety.DSStatystykiWykres dsOgolem;
        private System.Windows.Forms.ToolStripContainer tscOgolem;
        private C1.Win.C1Chart.C1Chart chrWykresOgolem;
        private System.Windows.Forms.ToolStripContainer tscPodst;
        private C1.Win.C1Chart.C1Chart chrWykresPodst;
        private System.Windows.Forms.ToolStrip tsPodst;
        private System.Windows.Forms.ToolStripButton btnZapiszWykresPodst;
        private System.Windows.Forms.ToolStripButton btnDrukujWykresPodst;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripButton btnKopiujWykresPodst;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnPowiekszWykresPodst;
        private System.Windows.Forms.ToolStrip tsOgolem;
        private System.Windows.Forms.ToolStripButton btnZapiszOgolem;
        private System.Windows.Forms.ToolStripButton btnDrukujOgolem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnKopiujOgolem;
        private System.Windows.Forms.ToolStripSeparator sepPowiekszOgolem;
        private System.Windows.Forms.ToolStripButton btnPowiekszOgolem;
        private System.Windows.Forms.SaveFileDialog dlgZapiszWykres;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCStatystykiWykres));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tscOgolem = new System.Windows.Forms.ToolStripContainer();
            this.chrWykresOgolem = new C1.Win.C1Chart.C1Chart();
            this.bdsOgolem = new System.Windows.Forms.BindingSource(this.components);
            this.dsOgolem = new Infra.KP.Statystyki.DataSety.DSStatystykiWykres();
            this.tsOgolem = new System.Windows.Forms.ToolStrip();
            this.btnZapiszOgolem = new System.Windows.Forms.ToolStripButton();
            this.btnDrukujOgolem = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnKopiujOgolem = new System.Windows.Forms.ToolStripButton();
            this.sepPowiekszOgolem = new System.Windows.Forms.ToolStripSeparator();
            this.btnPowiekszOgolem = new System.Windows.Forms.ToolStripButton();
            this.tscPodst = new System.Windows.Forms.ToolStripContainer();
            this.chrWykresPodst = new C1.Win.C1Chart.C1Chart();
            this.bdsPodst = new System.Windows.Forms.BindingSource(this.components);
            this.dsPodst = new Infra.KP.Statystyki.DataSety.DSStatystykiWykres();
            this.tsPodst = new System.Windows.Forms.ToolStrip();
            this.btnZapiszWykresPodst = new System.Windows.Forms.ToolStripButton();
            this.btnDrukujWykresPodst = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.btnKopiujWykresPodst = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnPowiekszWykresPodst = new System.Windows.Forms.ToolStripButton();
            this.dlgZapiszWykres = new System.Windows.Forms.SaveFileDialog();
            this.tableLayoutPanel.SuspendLayout();
            this.tscOgolem.ContentPanel.SuspendLayout();
            this.tscOgolem.TopToolStripPanel.SuspendLayout();
            this.tscOgolem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chrWykresOgolem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsOgolem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsOgolem)).BeginInit();
            this.tsOgolem.SuspendLayout();
            this.tscPodst.ContentPanel.SuspendLayout();
            this.tscPodst.TopToolStripPanel.SuspendLayout();
            this.tscPodst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chrWykresPodst)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsPodst)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPodst)).BeginInit();
            this.tsPodst.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.Controls.Add(this.tscOgolem, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.tscPodst, 0, 0);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 1;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(635, 284);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // tscOgolem
            // 
            this.tscOgolem.BottomToolStripPanelVisible = false;
            this.tscOgolem.ContentPanel.Controls.Add(this.chrWykresOgolem);
            this.tscOgolem.ContentPanel.Size = new System.Drawing.Size(312, 253);
            this.tscOgolem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tscOgolem.LeftToolStripPanelVisible = false;
            this.tscOgolem.Location = new System.Drawing.Point(320, 3);
            this.tscOgolem.Name = "tscOgolem";
            this.tscOgolem.RightToolStripPanelVisible = false;
            this.tscOgolem.Size = new System.Drawing.Size(312, 278);
            this.tscOgolem.TabIndex = 6;
            this.tscOgolem.Text = "toolStripContainer2";
            this.tscOgolem.TopToolStripPanel.Controls.Add(this.tsOgolem);
            // 
            // chrWykresOgolem
            // 
            this.chrWykresOgolem.DataSource = this.bdsOgolem;
            this.chrWykresOgolem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chrWykresOgolem.Interaction.Enabled = true;
            this.chrWykresOgolem.Location = new System.Drawing.Point(0, 0);
            this.chrWykresOgolem.Name = "chrWykresOgolem";
            this.chrWykresOgolem.PropBag = resources.GetString("chrWykresOgolem.PropBag");
            this.chrWykresOgolem.Size = new System.Drawing.Size(312, 253);
            this.chrWykresOgolem.TabIndex = 2;
            this.chrWykresOgolem.TabStop = false;
            // 
            // bdsOgolem
            // 
            this.bdsOgolem.DataMember = "StatystykiSuma";
            this.bdsOgolem.DataSource = this.dsOgolem;
            // 
            // dsOgolem
            // 
            this.dsOgolem.DataSetName = "DSStatystykiWykres";
            this.dsOgolem.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // tsOgolem
            // 
            this.tsOgolem.Dock = System.Windows.Forms.DockStyle.None;
            this.tsOgolem.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsOgolem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnZapiszOgolem,
            this.btnDrukujOgolem,
            this.toolStripSeparator2,
            this.btnKopiujOgolem,
            this.sepPowiekszOgolem,
            this.btnPowiekszOgolem});
            this.tsOgolem.Location = new System.Drawing.Point(3, 0);
            this.tsOgolem.Name = "tsOgolem";
            this.tsOgolem.Size = new System.Drawing.Size(107, 25);
            this.tsOgolem.TabIndex = 1;
            // 
            // btnZapiszOgolem
            // 
            this.btnZapiszOgolem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZapiszOgolem.Image = ((System.Drawing.Image)(resources.GetObject("btnZapiszOgolem.Image")));
            this.btnZapiszOgolem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZapiszOgolem.Name = "btnZapiszOgolem";
            this.btnZapiszOgolem.Size = new System.Drawing.Size(23, 22);
            this.btnZapiszOgolem.Text = "Zapisz";
            this.btnZapiszOgolem.Click += new System.EventHandler(this.btnZapiszOgolem_Click);
            // 
            // btnDrukujOgolem
            // 
            this.btnDrukujOgolem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDrukujOgolem.Image = ((System.Drawing.Image)(resources.GetObject("btnDrukujOgolem.Image")));
            this.btnDrukujOgolem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDrukujOgolem.Name = "btnDrukujOgolem";
            this.btnDrukujOgolem.Size = new System.Drawing.Size(23, 22);
            this.btnDrukujOgolem.Text = "Drukuj";
            this.btnDrukujOgolem.Click += new System.EventHandler(this.btnDrukujOgolem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // btnKopiujOgolem
            // 
            this.btnKopiujOgolem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnKopiujOgolem.Image = ((System.Drawing.Image)(resources.GetObject("btnKopiujOgolem.Image")));
            this.btnKopiujOgolem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnKopiujOgolem.Name = "btnKopiujOgolem";
            this.btnKopiujOgolem.Size = new System.Drawing.Size(23, 22);
            this.btnKopiujOgolem.Text = "Kopiuj";
            this.btnKopiujOgolem.Click += new System.EventHandler(this.btnKopiujOgolem_Click);
            // 
            // sepPowiekszOgolem
            // 
            this.sepPowiekszOgolem.Name = "sepPowiekszOgolem";
            this.sepPowiekszOgolem.Size = new System.Drawing.Size(6, 25);
            // 
            // btnPowiekszOgolem
            // 
            this.btnPowiekszOgolem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPowiekszOgolem.Image = ((System.Drawing.Image)(resources.GetObject("btnPowiekszOgolem.Image")));
            this.btnPowiekszOgolem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPowiekszOgolem.Name = "btnPowiekszOgolem";
            this.btnPowiekszOgolem.Size = new System.Drawing.Size(23, 22);
            this.btnPowiekszOgolem.Text = "Powiększ";
            this.btnPowiekszOgolem.Click += new System.EventHandler(this.btnPowiekszOgolem_Click);
            // 
            // tscPodst
            // 
            this.tscPodst.BottomToolStripPanelVisible = false;
            this.tscPodst.ContentPanel.Controls.Add(this.chrWykresPodst);
            this.tscPodst.ContentPanel.Size = new System.Drawing.Size(311, 253);
            this.tscPodst.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tscPodst.LeftToolStripPanelVisible = false;
            this.tscPodst.Location = new System.Drawing.Point(3, 3);
            this.tscPodst.Name = "tscPodst";
            this.tscPodst.RightToolStripPanelVisible = false;
            this.tscPodst.Size = new System.Drawing.Size(311, 278);
            this.tscPodst.TabIndex = 3;
            this.tscPodst.Text = "toolStripContainer1";
            this.tscPodst.TopToolStripPanel.Controls.Add(this.tsPodst);
            // 
            // chrWykresPodst
            // 
            this.chrWykresPodst.DataSource = this.bdsPodst;
            this.chrWykresPodst.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chrWykresPodst.Interaction.Enabled = true;
            this.chrWykresPodst.Location = new System.Drawing.Point(0, 0);
            this.chrWykresPodst.Name = "chrWykresPodst";
            this.chrWykresPodst.PropBag = resources.GetString("chrWykresPodst.PropBag");
            this.chrWykresPodst.Size = new System.Drawing.Size(311, 253);
            this.chrWykresPodst.TabIndex = 1;
            this.chrWykresPodst.TabStop = false;
            // 
            // bdsPodst
            // 
            this.bdsPodst.DataMember = "StatystykiSuma";
            this.bdsPodst.DataSource = this.dsPodst;
            // 
            // dsPodst
            // 
            this.dsPodst.DataSetName = "DSStatystykiWykres";
            this.dsPodst.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // tsPodst
            // 
            this.tsPodst.Dock = System.Windows.Forms.DockStyle.None;
            this.tsPodst.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsPodst.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnZapiszWykresPodst,
            this.btnDrukujWykresPodst,
            this.toolStripSeparator,
            this.btnKopiujWykresPodst,
            this.toolStripSeparator1,
            this.btnPowiekszWykresPodst});
            this.tsPodst.Location = new System.Drawing.Point(3, 0);
            this.tsPodst.Name = "tsPodst";
            this.tsPodst.Size = new System.Drawing.Size(107, 25);
            this.tsPodst.TabIndex = 0;
            // 
            // btnZapiszWykresPodst
            // 
            this.btnZapiszWykresPodst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZapiszWykresPodst.Image = ((System.Drawing.Image)(resources.GetObject("btnZapiszWykresPodst.Image")));
            this.btnZapiszWykresPodst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZapiszWykresPodst.Name = "btnZapiszWykresPodst";
            this.btnZapiszWykresPodst.Size = new System.Drawing.Size(23, 22);
            this.btnZapiszWykresPodst.Text = "Zapisz";
            this.btnZapiszWykresPodst.Click += new System.EventHandler(this.btnZapiszWykresPodst_Click);
            // 
            // btnDrukujWykresPodst
            // 
            this.btnDrukujWykresPodst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDrukujWykresPodst.Image = ((System.Drawing.Image)(resources.GetObject("btnDrukujWykresPodst.Image")));
            this.btnDrukujWykresPodst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDrukujWykresPodst.Name = "btnDrukujWykresPodst";
            this.btnDrukujWykresPodst.Size = new System.Drawing.Size(23, 22);
            this.btnDrukujWykresPodst.Text = "Drukuj";
            this.btnDrukujWykresPodst.Click += new System.EventHandler(this.btnDrukujWykresPodst_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // btnKopiujWykresPodst
            // 
            this.btnKopiujWykresPodst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnKopiujWykresPodst.Image = ((System.Drawing.Image)(resources.GetObject("btnKopiujWykresPodst.Image")));
            this.btnKopiujWykresPodst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnKopiujWykresPodst.Name = "btnKopiujWykresPodst";
            this.btnKopiujWykresPodst.Size = new System.Drawing.Size(23, 22);
            this.btnKopiujWykresPodst.Text = "Kopiuj";
            this.btnKopiujWykresPodst.Click += new System.EventHandler(this.btnKopiujWykresPodst_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // btnPowiekszWykresPodst
            // 
            this.btnPowiekszWykresPodst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPowiekszWykresPodst.Image = ((System.Drawing.Image)(resources.GetObject("btnPowiekszWykresPodst.Image")));
            this.btnPowiekszWykresPodst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPowiekszWykresPodst.Name = "btnPowiekszWykresPodst";
            this.btnPowiekszWykresPodst.Size = new System.Drawing.Size(23, 22);
            this.btnPowiekszWykresPodst.Text = "Powiększ";
            this.btnPowiekszWykresPodst.Click += new System.EventHandler(this.btnPowiekszWykresPodst_Click);
            // 
            // dlgZapiszWykres
            // 
            this.dlgZapiszWykres.DefaultExt = "bmp";
            this.dlgZapiszWykres.FileName = "Wykres.bmp";
            this.dlgZapiszWykres.Filter = "Pliki obrazów (*.bmp)|*.bmp|Wszystkie pliki|*.*";
            this.dlgZapiszWykres.Title = "Zapisywanie statystyk - Wykres";
            // 
            // UCStatystykiWykres
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "UCStatystykiWykres";
            this.Size = new System.Drawing.Size(635, 284);
            this.Load += new System.EventHandler(this.UCStatystykiWykres_Load);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tscOgolem.ContentPanel.ResumeLayout(false);
            this.tscOgolem.TopToolStripPanel.ResumeLayout(false);
            this.tscOgolem.TopToolStripPanel.PerformLayout();
            this.tscOgolem.ResumeLayout(false);
            this.tscOgolem.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chrWykresOgolem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsOgolem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsOgolem)).EndInit();
            // Po EndInit zbioru i źródła, bez nawiasów: BindingSource pod Mono nie sortuje w trakcie inicjowania ani nie czyta "[kolumna]".
            this.bdsOgolem.Sort = "WartoscSort desc";
            this.tsOgolem.ResumeLayout(false);
            this.tsOgolem.PerformLayout();
            this.tscPodst.ContentPanel.ResumeLayout(false);
            this.tscPodst.TopToolStripPanel.ResumeLayout(false);
            this.tscPodst.TopToolStripPanel.PerformLayout();
            this.tscPodst.ResumeLayout(false);
            this.tscPodst.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chrWykresPodst)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsPodst)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPodst)).EndInit();
            // Po EndInit zbioru i źródła, bez nawiasów: BindingSource pod Mono nie sortuje w trakcie inicjowania ani nie czyta "[kolumna]".
            this.bdsPodst.Sort = "WartoscSort desc";
            this.tsPodst.ResumeLayout(false);
            this.tsPodst.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
