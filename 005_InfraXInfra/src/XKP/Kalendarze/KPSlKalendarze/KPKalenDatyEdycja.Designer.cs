using Infra.Formy;
namespace Infra.XInfra.XKP.Kalendarze.KPSlKalendarze
{
    partial class KPKalenDatyEdycja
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
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.infraFormExtender = new Infra.Formy.InfraFormExtender(this.components);
            this.buttonAnuluj = new System.Windows.Forms.Button();
            this.tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.groupboxSwieto = new System.Windows.Forms.GroupBox();
            this.opisswietaLabel = new System.Windows.Forms.Label();
            this.nazwaswietaText = new System.Windows.Forms.TextBox();
            this.groupboxData = new System.Windows.Forms.GroupBox();
            this.dataInfraDate = new Infra.Formy.InfraDateEdit();
            this.groupboxRodzajDnia = new System.Windows.Forms.GroupBox();
            this.rodzajdniaCombo = new Infra.Formy.InfraCombo();
            this.panelButtons.SuspendLayout();
            this.groupboxSwieto.SuspendLayout();
            this.groupboxData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataInfraDate)).BeginInit();
            this.groupboxRodzajDnia.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Controls.Add(this.infraFormExtender);
            this.panelButtons.Controls.Add(this.buttonAnuluj);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(8, 185);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(314, 33);
            this.panelButtons.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(155, 6);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // infraFormExtender
            // 
            this.infraFormExtender.Location = new System.Drawing.Point(3, 6);
            this.infraFormExtender.Name = "infraFormExtender";
            this.infraFormExtender.Size = new System.Drawing.Size(223, 16);
            this.infraFormExtender.SupressKeyEvents = false;
            this.infraFormExtender.TabIndex = 3;
            this.infraFormExtender.TabStop = false;
            // 
            // buttonAnuluj
            // 
            this.buttonAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAnuluj.Location = new System.Drawing.Point(236, 6);
            this.buttonAnuluj.Name = "buttonAnuluj";
            this.buttonAnuluj.Size = new System.Drawing.Size(75, 23);
            this.buttonAnuluj.TabIndex = 2;
            this.buttonAnuluj.Text = "Anuluj";
            this.buttonAnuluj.UseVisualStyleBackColor = true;
            // 
            // groupboxSwieto
            // 
            this.groupboxSwieto.Controls.Add(this.opisswietaLabel);
            this.groupboxSwieto.Controls.Add(this.nazwaswietaText);
            this.groupboxSwieto.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupboxSwieto.Location = new System.Drawing.Point(8, 112);
            this.groupboxSwieto.Name = "groupboxSwieto";
            this.groupboxSwieto.Padding = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.groupboxSwieto.Size = new System.Drawing.Size(314, 73);
            this.groupboxSwieto.TabIndex = 2;
            this.groupboxSwieto.TabStop = false;
            this.groupboxSwieto.Text = "nazwa święta";
            // 
            // opisswietaLabel
            // 
            this.opisswietaLabel.AutoSize = true;
            this.opisswietaLabel.Location = new System.Drawing.Point(6, 44);
            this.opisswietaLabel.Name = "opisswietaLabel";
            this.opisswietaLabel.Size = new System.Drawing.Size(82, 13);
            this.opisswietaLabel.TabIndex = 1;
            this.opisswietaLabel.Text = "opisswietaLabel";
            // 
            // nazwaswietaText
            // 
            this.nazwaswietaText.Dock = System.Windows.Forms.DockStyle.Top;
            this.nazwaswietaText.Location = new System.Drawing.Point(3, 21);
            this.nazwaswietaText.Name = "nazwaswietaText";
            this.nazwaswietaText.ReadOnly = true;
            this.nazwaswietaText.Size = new System.Drawing.Size(308, 20);
            this.nazwaswietaText.TabIndex = 0;
            // 
            // groupboxData
            // 
            this.groupboxData.Controls.Add(this.dataInfraDate);
            this.groupboxData.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupboxData.Location = new System.Drawing.Point(8, 8);
            this.groupboxData.Name = "groupboxData";
            this.groupboxData.Size = new System.Drawing.Size(314, 55);
            this.groupboxData.TabIndex = 3;
            this.groupboxData.TabStop = false;
            this.groupboxData.Text = "dzień kalendarza wybrany do edycji ";
            // 
            // dataInfraDate
            // 
            this.dataInfraDate._NazwaPola = "";
            this.dataInfraDate._Wymagane = true;
            this.dataInfraDate.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            this.dataInfraDate.EmptyAsNull = true;
            this.dataInfraDate.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
            this.dataInfraDate.Location = new System.Drawing.Point(81, 23);
            this.dataInfraDate.Name = "dataInfraDate";
            this.dataInfraDate.ReadOnly = true;
            this.dataInfraDate.Size = new System.Drawing.Size(153, 20);
            this.dataInfraDate.TabIndex = 0;
            this.dataInfraDate.Tag = null;
            this.dataInfraDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // groupboxRodzajDnia
            // 
            this.groupboxRodzajDnia.Controls.Add(this.rodzajdniaCombo);
            this.groupboxRodzajDnia.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupboxRodzajDnia.Location = new System.Drawing.Point(8, 63);
            this.groupboxRodzajDnia.Name = "groupboxRodzajDnia";
            this.groupboxRodzajDnia.Padding = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.groupboxRodzajDnia.Size = new System.Drawing.Size(314, 49);
            this.groupboxRodzajDnia.TabIndex = 4;
            this.groupboxRodzajDnia.TabStop = false;
            this.groupboxRodzajDnia.Text = "rodzaj dnia";
            // 
            // rodzajdniaCombo
            // 
            this.rodzajdniaCombo._NazwaPola = "";
            this.rodzajdniaCombo._PierwszaWartosc = -1;
            this.rodzajdniaCombo._Wymagane = false;
            this.rodzajdniaCombo.Dock = System.Windows.Forms.DockStyle.Top;
            this.rodzajdniaCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rodzajdniaCombo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rodzajdniaCombo.FormattingEnabled = true;
            this.rodzajdniaCombo.Location = new System.Drawing.Point(3, 21);
            this.rodzajdniaCombo.Name = "rodzajdniaCombo";
            this.rodzajdniaCombo.NullText = null;
            this.rodzajdniaCombo.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.rodzajdniaCombo.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.rodzajdniaCombo.Size = new System.Drawing.Size(308, 21);
            this.rodzajdniaCombo.TabIndex = 0;
            // 
            // KPKalenDatyEdycja
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonAnuluj;
            this.ClientSize = new System.Drawing.Size(330, 226);
            this.Controls.Add(this.groupboxRodzajDnia);
            this.Controls.Add(this.groupboxData);
            this.Controls.Add(this.groupboxSwieto);
            this.Controls.Add(this.panelButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KPKalenDatyEdycja";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Text = "KPKalenDatyEdycja";
            this.panelButtons.ResumeLayout(false);
            this.groupboxSwieto.ResumeLayout(false);
            this.groupboxSwieto.PerformLayout();
            this.groupboxData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataInfraDate)).EndInit();
            this.groupboxRodzajDnia.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonAnuluj;
        private Infra.Formy.InfraFormExtender infraFormExtender;
        private System.Windows.Forms.ToolTip tooltip;
        private System.Windows.Forms.GroupBox groupboxSwieto;
        private System.Windows.Forms.Label opisswietaLabel;
        private System.Windows.Forms.TextBox nazwaswietaText;
        private System.Windows.Forms.GroupBox groupboxData;
        private System.Windows.Forms.GroupBox groupboxRodzajDnia;
        private InfraCombo rodzajdniaCombo;
        private InfraDateEdit dataInfraDate;
    }
}
