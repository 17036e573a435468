namespace Infra.XInfra
{
    partial class FrmXTabKursowWalutDM
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmXTabKursowWalutDM));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblInternet = new System.Windows.Forms.ToolStripStatusLabel();
            this.infraFormExtender1 = new Infra.Formy.InfraFormExtender(this.components);
            this.dg = new Infra.Formy.InfraFlexGrid();
            this.bds = new System.Windows.Forms.BindingSource(this.components);
            this.ds = new DSXTabKursowWalutDM();
            this.grbBox = new System.Windows.Forms.GroupBox();
            this.txtNumerTabeli = new Infra.Formy.ValidCharactersTextBox();
            this.dtpDataDo = new Infra.Formy.InfraDateEdit();
            this.lblDataDo = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpDataKursu = new Infra.Formy.InfraDateEdit();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.btnInternet = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).BeginInit();
            this.grbBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDataDo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDataKursu)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.infraFormExtender1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.dg);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.grbBox);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.panel1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(734, 302);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(734, 349);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblInternet});
            this.statusStrip1.Location = new System.Drawing.Point(0, 0);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.statusStrip1.Size = new System.Drawing.Size(734, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 0;
            // 
            // lblInternet
            // 
            this.lblInternet.Name = "lblInternet";
            this.lblInternet.Size = new System.Drawing.Size(62, 17);
            this.lblInternet.Text = "Bezczynny";
            // 
            // infraFormExtender1
            // 
            this.infraFormExtender1.Location = new System.Drawing.Point(384, 183);
            this.infraFormExtender1.Name = "infraFormExtender1";
            this.infraFormExtender1.Size = new System.Drawing.Size(446, 16);
            this.infraFormExtender1.SupressKeyEvents = false;
            this.infraFormExtender1.TabIndex = 4;
            this.infraFormExtender1.TabStop = false;
            // 
            // dg
            // 
            this.dg.AllowEditing = true;
            this.dg.AutoSearchDelay = 5D;
            this.dg.ColumnInfo = resources.GetString("dg.ColumnInfo");
            this.dg.DataSource = this.bds;
            this.dg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.dg.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.dg.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.dg.Location = new System.Drawing.Point(0, 53);
            this.dg.Name = "dg";
            this.dg.OriginalFilter = "";
            this.dg.Rows.Count = 2;
            this.dg.Rows.DefaultSize = 17;
            this.dg.Rows.Fixed = 2;
            this.dg.Size = new System.Drawing.Size(734, 220);
            this.dg.StyleInfo = resources.GetString("dg.StyleInfo");
            this.dg.TabIndex = 1;
            this.dg.Enter += new System.EventHandler(this.dg_Enter);
            this.dg.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.dg_AfterRowColChange);
            this.dg.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.dg_StartEdit);
            this.dg.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.dg_AfterEdit);
            this.dg.Leave += new System.EventHandler(this.dg_Leave);
            this.dg.LeaveEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.dg_LeaveEdit);
            this.dg.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.dg_BeforeEdit);
            // 
            // bds
            // 
            this.bds.DataMember = "XTabKursowWalut";
            this.bds.DataSource = this.ds;
            this.bds.Filter = "";
            // 
            // ds
            // 
            this.ds.DataSetName = "DSXTabKursowWalutDM";
            this.ds.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // grbBox
            // 
            this.grbBox.Controls.Add(this.txtNumerTabeli);
            this.grbBox.Controls.Add(this.dtpDataDo);
            this.grbBox.Controls.Add(this.lblDataDo);
            this.grbBox.Controls.Add(this.label2);
            this.grbBox.Controls.Add(this.label1);
            this.grbBox.Controls.Add(this.dtpDataKursu);
            this.grbBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbBox.Location = new System.Drawing.Point(0, 0);
            this.grbBox.Name = "grbBox";
            this.grbBox.Size = new System.Drawing.Size(734, 53);
            this.grbBox.TabIndex = 0;
            this.grbBox.TabStop = false;
            this.grbBox.Text = "groupBox1";
            // 
            // txtNumerTabeli
            // 
            this.txtNumerTabeli._NazwaPola = "";
            this.txtNumerTabeli.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtNumerTabeli.FieldReference = "";
            this.txtNumerTabeli.Location = new System.Drawing.Point(343, 16);
            this.txtNumerTabeli.Name = "txtNumerTabeli";
            this.txtNumerTabeli.Size = new System.Drawing.Size(100, 20);
            this.txtNumerTabeli.TabIndex = 3;
            this.txtNumerTabeli.ValidText = "1234567890AĄBCĆDEĘFGHIJKLŁMNŃOÓPQRSŚTUWXYZŹŻ/";
            this.txtNumerTabeli.TextChanged += new System.EventHandler(this.txtNumerTabeli_TextChanged);
            // 
            // dtpDataDo
            // 
            this.dtpDataDo._NazwaPola = "";
            this.dtpDataDo._Wymagane = true;
            this.dtpDataDo.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage")));
            this.dtpDataDo.Calendar.ShowClearButton = false;
            this.dtpDataDo.Calendar.ShowToday = true;
            this.dtpDataDo.Calendar.UIStrings.Content = new string[] {
            "&Clear:&Wyczyść",
            "&Today:&Dziś"};
            this.dtpDataDo.EmptyAsNull = true;
            this.dtpDataDo.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
            this.dtpDataDo.Location = new System.Drawing.Point(587, 16);
            this.dtpDataDo.Name = "dtpDataDo";
            this.dtpDataDo.Size = new System.Drawing.Size(144, 20);
            this.dtpDataDo.TabIndex = 5;
            this.dtpDataDo.Tag = null;
            this.dtpDataDo.ValueChanged += new System.EventHandler(this.dtpDataDo_ValueChanged);
            // 
            // lblDataDo
            // 
            this.lblDataDo.AutoSize = true;
            this.lblDataDo.Enabled = false;
            this.lblDataDo.Location = new System.Drawing.Point(464, 20);
            this.lblDataDo.Name = "lblDataDo";
            this.lblDataDo.Size = new System.Drawing.Size(120, 13);
            this.lblDataDo.TabIndex = 4;
            this.lblDataDo.Text = "Data obowiązywania do";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(262, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Numer tabeli";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Data kursu";
            // 
            // dtpDataKursu
            // 
            this.dtpDataKursu._NazwaPola = "";
            this.dtpDataKursu._Wymagane = true;
            this.dtpDataKursu.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage1")));
            this.dtpDataKursu.Calendar.ShowClearButton = false;
            this.dtpDataKursu.Calendar.ShowToday = true;
            this.dtpDataKursu.Calendar.UIStrings.Content = new string[] {
            "&Clear:&Wyczyść",
            "&Today:&Dziś"};
            this.dtpDataKursu.EmptyAsNull = true;
            this.dtpDataKursu.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
            this.dtpDataKursu.Location = new System.Drawing.Point(96, 16);
            this.dtpDataKursu.Name = "dtpDataKursu";
            this.dtpDataKursu.Size = new System.Drawing.Size(144, 20);
            this.dtpDataKursu.TabIndex = 1;
            this.dtpDataKursu.Tag = null;
            this.dtpDataKursu.ValueChanged += new System.EventHandler(this.dtpDataKursu_ValueChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnAnuluj);
            this.panel1.Controls.Add(this.btnInternet);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 273);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(734, 29);
            this.panel1.TabIndex = 2;
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Location = new System.Drawing.Point(499, 3);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 1;
            this.btnAnuluj.Text = "&Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
            // 
            // btnInternet
            // 
            this.btnInternet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInternet.Image = global::Infra.XInfra.Properties.Resources.KursyZInternetu;
            this.btnInternet.Location = new System.Drawing.Point(580, 3);
            this.btnInternet.Name = "btnInternet";
            this.btnInternet.Size = new System.Drawing.Size(150, 23);
            this.btnInternet.TabIndex = 2;
            this.btnInternet.Text = "&Pobierz kursy z serwera";
            this.btnInternet.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnInternet.UseVisualStyleBackColor = true;
            this.btnInternet.Click += new System.EventHandler(this.btnInternet_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(418, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // bgw
            // 
            this.bgw.WorkerReportsProgress = true;
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw_ProgressChanged);
            // 
            // FrmXTabKursowWalutDM
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnuluj;
            this.ClientSize = new System.Drawing.Size(734, 349);
            this.Controls.Add(this.toolStripContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmXTabKursowWalutDM";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Tabela kursów walut - aktualizacja";
            // After Text: Mono, keeping the window's size when Text brings the caption back, takes its height from the client.
            this.ControlBox = false;
            this.Load += new System.EventHandler(this.FrmXTabKursowWalutDM_Load);
            this.Shown += new System.EventHandler(this.FrmXTabKursowWalutDM_Shown);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).EndInit();
            this.grbBox.ResumeLayout(false);
            this.grbBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDataDo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDataKursu)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.GroupBox grbBox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnInternet;
        private System.Windows.Forms.Button btnOK;
        private Infra.Formy.InfraFlexGrid dg;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private Infra.Formy.InfraDateEdit dtpDataKursu;
        private System.Windows.Forms.ToolStripStatusLabel lblInternet;
        private System.Windows.Forms.Button btnAnuluj;
        private Infra.Formy.InfraFormExtender infraFormExtender1;
        private Infra.Formy.InfraDateEdit dtpDataDo;
        private System.Windows.Forms.Label lblDataDo;
        private DSXTabKursowWalutDM ds;
        private System.Windows.Forms.BindingSource bds;
        private System.ComponentModel.BackgroundWorker bgw;
        private Infra.Formy.ValidCharactersTextBox txtNumerTabeli;
    }
}
