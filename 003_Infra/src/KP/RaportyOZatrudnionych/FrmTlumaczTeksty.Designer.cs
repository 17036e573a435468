namespace Infra.KP.RaportyOZatrudnionych
{
    partial class FrmTlumaczTeksty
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
            this.components = new System.ComponentModel.Container();
            this.stsStatus = new System.Windows.Forms.StatusStrip();
            this.lblAktualizacja = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblAktualizacjaOperatorDataCzas = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblZalozenie = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblZalozenieOperatorDataCzas = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.pnlWybierzSymbolWydruku = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.tlsJezyki = new System.Windows.Forms.ToolStrip();
            this.cmbJezyki = new System.Windows.Forms.ToolStripComboBox();
            this.btnJezyki = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.lblSymbolWydruku = new System.Windows.Forms.ToolStripLabel();
            this.cmbSymbolWydruku = new System.Windows.Forms.ToolStripComboBox();
            this.bdsJezyki = new System.Windows.Forms.BindingSource(this.components);
            this.dsxJezyki = new Infra.XInfra.DSXJezyki();
            this.stsStatus.SuspendLayout();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.pnlWybierzSymbolWydruku.SuspendLayout();
            this.tlsJezyki.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bdsJezyki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsxJezyki)).BeginInit();
            this.SuspendLayout();
            // 
            // stsStatus
            // 
            this.stsStatus.Dock = System.Windows.Forms.DockStyle.None;
            this.stsStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblAktualizacja,
            this.lblAktualizacjaOperatorDataCzas,
            this.lblZalozenie,
            this.lblZalozenieOperatorDataCzas});
            this.stsStatus.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.stsStatus.Location = new System.Drawing.Point(0, 0);
            this.stsStatus.Name = "stsStatus";
            this.stsStatus.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.stsStatus.Size = new System.Drawing.Size(847, 20);
            this.stsStatus.TabIndex = 0;
            this.stsStatus.Text = "statusStrip1";
            // 
            // lblAktualizacja
            // 
            this.lblAktualizacja.Name = "lblAktualizacja";
            this.lblAktualizacja.Size = new System.Drawing.Size(118, 15);
            this.lblAktualizacja.Text = "Ostatnia aktualizacja:";
            // 
            // lblAktualizacjaOperatorDataCzas
            // 
            this.lblAktualizacjaOperatorDataCzas.Name = "lblAktualizacjaOperatorDataCzas";
            this.lblAktualizacjaOperatorDataCzas.Size = new System.Drawing.Size(105, 15);
            this.lblAktualizacjaOperatorDataCzas.Text = "Operator DataCzas";
            // 
            // lblZalozenie
            // 
            this.lblZalozenie.Name = "lblZalozenie";
            this.lblZalozenie.Size = new System.Drawing.Size(60, 15);
            this.lblZalozenie.Text = "Założenie:";
            // 
            // lblZalozenieOperatorDataCzas
            // 
            this.lblZalozenieOperatorDataCzas.Name = "lblZalozenieOperatorDataCzas";
            this.lblZalozenieOperatorDataCzas.Size = new System.Drawing.Size(137, 15);
            this.lblZalozenieOperatorDataCzas.Text = "OperatorZal DataCzasZal";
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.stsStatus);
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.pnlWybierzSymbolWydruku);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(847, 458);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(847, 503);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.tlsJezyki);
            // 
            // pnlWybierzSymbolWydruku
            // 
            this.pnlWybierzSymbolWydruku.ColumnCount = 1;
            this.pnlWybierzSymbolWydruku.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlWybierzSymbolWydruku.Controls.Add(this.label1, 0, 0);
            this.pnlWybierzSymbolWydruku.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlWybierzSymbolWydruku.Location = new System.Drawing.Point(0, 0);
            this.pnlWybierzSymbolWydruku.Name = "pnlWybierzSymbolWydruku";
            this.pnlWybierzSymbolWydruku.RowCount = 1;
            this.pnlWybierzSymbolWydruku.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlWybierzSymbolWydruku.Size = new System.Drawing.Size(847, 458);
            this.pnlWybierzSymbolWydruku.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(315, 222);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(216, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Proszę wybrać symbol wydruku u góry okna.";
            // 
            // tlsJezyki
            // 
            this.tlsJezyki.Dock = System.Windows.Forms.DockStyle.None;
            this.tlsJezyki.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmbJezyki,
            this.btnJezyki,
            this.toolStripSeparator1,
            this.lblSymbolWydruku,
            this.cmbSymbolWydruku});
            this.tlsJezyki.Location = new System.Drawing.Point(3, 0);
            this.tlsJezyki.Name = "tlsJezyki";
            this.tlsJezyki.Size = new System.Drawing.Size(412, 25);
            this.tlsJezyki.TabIndex = 2;
            // 
            // cmbJezyki
            // 
            this.cmbJezyki.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJezyki.Name = "cmbJezyki";
            this.cmbJezyki.Size = new System.Drawing.Size(75, 25);
            this.cmbJezyki.ToolTipText = "Wybierz język tłumaczenia";
            this.cmbJezyki.SelectedIndexChanged += new System.EventHandler(this.cmbJezyki_SelectedIndexChanged);
            // 
            // btnJezyki
            // 
            this.btnJezyki.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnJezyki.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnJezyki.Name = "btnJezyki";
            this.btnJezyki.Size = new System.Drawing.Size(23, 22);
            this.btnJezyki.Text = "...";
            this.btnJezyki.ToolTipText = "Otwórz słównik języków";
            this.btnJezyki.Click += new System.EventHandler(this.btnJezyki_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // lblSymbolWydruku
            // 
            this.lblSymbolWydruku.Name = "lblSymbolWydruku";
            this.lblSymbolWydruku.Size = new System.Drawing.Size(99, 22);
            this.lblSymbolWydruku.Text = "Symbol wydruku:";
            // 
            // cmbSymbolWydruku
            // 
            this.cmbSymbolWydruku.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSymbolWydruku.DropDownWidth = 160;
            this.cmbSymbolWydruku.Name = "cmbSymbolWydruku";
            this.cmbSymbolWydruku.Size = new System.Drawing.Size(160, 25);
            this.cmbSymbolWydruku.ToolTipText = "Wybór symbolu wydruku";
            this.cmbSymbolWydruku.SelectedIndexChanged += new System.EventHandler(this.cmbSymbolWydruku_SelectedIndexChanged);
            // 
            // bdsJezyki
            // 
            this.bdsJezyki.DataMember = "XJezyki";
            this.bdsJezyki.DataSource = this.dsxJezyki;
            // 
            // dsxJezyki
            // 
            this.dsxJezyki.DataSetName = "DSXJezyki";
            this.dsxJezyki.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // FrmTlumaczTeksty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(847, 503);
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "FrmTlumaczTeksty";
            this.Text = "FrmTlumaczTeksty";
            this.Load += new System.EventHandler(this.FrmTlumaczTeksty_Load);
            this.stsStatus.ResumeLayout(false);
            this.stsStatus.PerformLayout();
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.pnlWybierzSymbolWydruku.ResumeLayout(false);
            this.pnlWybierzSymbolWydruku.PerformLayout();
            this.tlsJezyki.ResumeLayout(false);
            this.tlsJezyki.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bdsJezyki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsxJezyki)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.StatusStrip stsStatus;
        private System.Windows.Forms.ToolStripStatusLabel lblZalozenieOperatorDataCzas;
        private System.Windows.Forms.ToolStripStatusLabel lblZalozenie;
        private System.Windows.Forms.ToolStripStatusLabel lblAktualizacjaOperatorDataCzas;
        private System.Windows.Forms.ToolStripStatusLabel lblAktualizacja;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.BindingSource bdsJezyki;
        private System.Windows.Forms.ToolStrip tlsJezyki;
        private System.Windows.Forms.ToolStripComboBox cmbJezyki;
        private System.Windows.Forms.ToolStripButton btnJezyki;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private Infra.XInfra.DSXJezyki dsxJezyki;
        private System.Windows.Forms.ToolStripLabel lblSymbolWydruku;
        private System.Windows.Forms.ToolStripComboBox cmbSymbolWydruku;
        private System.Windows.Forms.TableLayoutPanel pnlWybierzSymbolWydruku;
        private System.Windows.Forms.Label label1;
    }
}
