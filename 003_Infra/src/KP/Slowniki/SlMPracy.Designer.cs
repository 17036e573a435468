namespace Infra.KP.Slowniki
{
    partial class SlMPracy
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SlMPracy));
            this.toolstripContainer = new System.Windows.Forms.ToolStripContainer();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonUsun = new System.Windows.Forms.Button();
            this.buttonDopisz = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonAnuluj = new System.Windows.Forms.Button();
            this.infraFormExtender = new Infra.Formy.InfraFormExtender(this.components);
            this.miejscepracyTextBox = new Infra.Formy.InfraTextBox();
            this.miejscapracyTreeView = new System.Windows.Forms.TreeView();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.kpslmpracyDataSet = new KPSLMPRACYDataSet();
            this.btnJakoDomyslny = new System.Windows.Forms.Button();
            this.toolstripContainer.ContentPanel.SuspendLayout();
            this.toolstripContainer.SuspendLayout();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.miejscepracyTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kpslmpracyDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // toolstripContainer
            // 
            this.toolstripContainer.ContentPanel.Controls.Add(this.panelButtons);
            this.toolstripContainer.ContentPanel.Controls.Add(this.miejscapracyTreeView);
            this.toolstripContainer.ContentPanel.Size = new System.Drawing.Size(573, 416);
            this.toolstripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolstripContainer.Location = new System.Drawing.Point(0, 0);
            this.toolstripContainer.Name = "toolstripContainer";
            this.toolstripContainer.Size = new System.Drawing.Size(573, 441);
            this.toolstripContainer.TabIndex = 0;
            this.toolstripContainer.Text = "toolStripContainer1";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnJakoDomyslny);
            this.panelButtons.Controls.Add(this.buttonUsun);
            this.panelButtons.Controls.Add(this.buttonDopisz);
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Controls.Add(this.buttonAnuluj);
            this.panelButtons.Controls.Add(this.infraFormExtender);
            this.panelButtons.Controls.Add(this.miejscepracyTextBox);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 347);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(573, 69);
            this.panelButtons.TabIndex = 1;
            // 
            // buttonUsun
            // 
            this.buttonUsun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUsun.Image = Infra.KP.Properties.Resources.Usuwanie;
            this.buttonUsun.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonUsun.Location = new System.Drawing.Point(413, 38);
            this.buttonUsun.Name = "buttonUsun";
            this.buttonUsun.Size = new System.Drawing.Size(75, 23);
            this.buttonUsun.TabIndex = 3;
            this.buttonUsun.Text = "&Usuń";
            this.buttonUsun.UseVisualStyleBackColor = true;
            this.buttonUsun.Click += new System.EventHandler(this.buttonUsun_Click);
            // 
            // buttonDopisz
            // 
            this.buttonDopisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDopisz.Image = Infra.KP.Properties.Resources.Dopisywanie;
            this.buttonDopisz.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDopisz.Location = new System.Drawing.Point(237, 38);
            this.buttonDopisz.Name = "buttonDopisz";
            this.buttonDopisz.Size = new System.Drawing.Size(75, 23);
            this.buttonDopisz.TabIndex = 1;
            this.buttonDopisz.Text = "&Dopisz";
            this.buttonDopisz.UseVisualStyleBackColor = true;
            this.buttonDopisz.Click += new System.EventHandler(this.buttonDopisz_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Image = Infra.KP.Properties.Resources.button_OK;
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOK.Location = new System.Drawing.Point(156, 38);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonAnuluj
            // 
            this.buttonAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAnuluj.Image = Infra.KP.Properties.Resources.button_Anuluj;
            this.buttonAnuluj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAnuluj.Location = new System.Drawing.Point(494, 38);
            this.buttonAnuluj.Name = "buttonAnuluj";
            this.buttonAnuluj.Size = new System.Drawing.Size(75, 23);
            this.buttonAnuluj.TabIndex = 4;
            this.buttonAnuluj.Text = "&Anuluj";
            this.buttonAnuluj.UseVisualStyleBackColor = true;
            this.buttonAnuluj.Click += new System.EventHandler(this.buttonAnuluj_Click);
            // 
            // infraFormExtender
            // 
            this.infraFormExtender.Location = new System.Drawing.Point(3, 58);
            this.infraFormExtender.Name = "infraFormExtender";
            this.infraFormExtender.Size = new System.Drawing.Size(8, 8);
            this.infraFormExtender.SupressKeyEvents = false;
            this.infraFormExtender.TabIndex = 5;
            this.infraFormExtender.TabStop = false;
            // 
            // miejscepracyTextBox
            // 
            this.miejscepracyTextBox._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.miejscepracyTextBox._NazwaPola = "";
            this.miejscepracyTextBox._PoleWymagane = false;
            this.miejscepracyTextBox._PowiekszajPierwszaLitere = false;
            this.miejscepracyTextBox.EditMask = null;
            this.miejscepracyTextBox.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.miejscepracyTextBox.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.miejscepracyTextBox.ErrorInfo.ShowErrorMessage = false;
            this.miejscepracyTextBox.Location = new System.Drawing.Point(6, 5);
            this.miejscepracyTextBox.MaxLength = 160;
            this.miejscepracyTextBox.Name = "miejscepracyTextBox";
            this.miejscepracyTextBox.NullText = null;
            this.miejscepracyTextBox.Size = new System.Drawing.Size(563, 20);
            this.miejscepracyTextBox.TabIndex = 0;
            this.miejscepracyTextBox.Tag = null;
            this.miejscepracyTextBox.Value = "";
            this.miejscepracyTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.miejscepracyTextBox_KeyUp);
            // 
            // miejscapracyTreeView
            // 
            this.miejscapracyTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.miejscapracyTreeView.ImageIndex = 0;
            this.miejscapracyTreeView.ImageList = this.imgList;
            this.miejscapracyTreeView.Location = new System.Drawing.Point(0, 0);
            this.miejscapracyTreeView.Name = "miejscapracyTreeView";
            this.miejscapracyTreeView.SelectedImageIndex = 0;
            this.miejscapracyTreeView.Size = new System.Drawing.Size(573, 416);
            this.miejscapracyTreeView.TabIndex = 0;
            this.miejscapracyTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.miejscapracyTreeView_AfterSelect);
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "pusty.png");
            this.imgList.Images.SetKeyName(1, "button_OK.png");
            // 
            // kpslmpracyDataSet
            // 
            this.kpslmpracyDataSet.DataSetName = "KPSLMPRACYDataSet";
            this.kpslmpracyDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // btnJakoDomyslny
            // 
            this.btnJakoDomyslny.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnJakoDomyslny.Location = new System.Drawing.Point(318, 38);
            this.btnJakoDomyslny.Name = "btnJakoDomyslny";
            this.btnJakoDomyslny.Size = new System.Drawing.Size(89, 23);
            this.btnJakoDomyslny.TabIndex = 2;
            this.btnJakoDomyslny.Text = "Jako domyślny";
            this.btnJakoDomyslny.UseVisualStyleBackColor = true;
            this.btnJakoDomyslny.Click += new System.EventHandler(this.btnJakoDomyslny_Click);
            // 
            // SlMPracy
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonAnuluj;
            this.ClientSize = new System.Drawing.Size(573, 441);
            this.Controls.Add(this.toolstripContainer);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SlMPracy";
            this.Text = "SlMPracy";
            this.toolstripContainer.ContentPanel.ResumeLayout(false);
            this.toolstripContainer.ResumeLayout(false);
            this.toolstripContainer.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.miejscepracyTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kpslmpracyDataSet)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripContainer toolstripContainer;
        private System.Windows.Forms.TreeView miejscapracyTreeView;
        private System.Windows.Forms.Panel panelButtons;
        private Infra.Formy.InfraTextBox miejscepracyTextBox;
        private Infra.Formy.InfraFormExtender infraFormExtender;
        private System.Windows.Forms.Button buttonDopisz;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonAnuluj;
        private System.Windows.Forms.Button buttonUsun;
        private System.Windows.Forms.ImageList imgList;
        private System.Windows.Forms.Button btnJakoDomyslny;
    }
}
