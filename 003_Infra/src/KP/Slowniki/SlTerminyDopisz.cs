/*
 * Modal dialog that edits one KPTerminy record: an action kind and a term code built from a day
 * (1–31) and a month-kind symbol. The caller passes a CtrlKPTerminy to the constructor, then calls
 * OtworzDoEdycji. That method fills the controls from the record and blocks until the dialog
 * closes. OK writes the controls back into that same object and saves it through the controller.
 * The dataset is updated and the dialog closed only when the save succeeds.
 */
using System;
using System.Windows.Forms;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Slowniki
{
    public class SlTerminyDopisz : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupOpis;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonAnuluj;
        private System.Windows.Forms.Label labelKod;
        private Formy.InfraFormExtender infraFormExtender;
        private NumericUpDown koddzienNumeric;
        private Formy.InfraCombo akcjaterminCombo;
        private Label label1;
        private Formy.InfraCombo kodmiesiacCombo;

        /// <summary>
        /// Controller supplied by the caller; it is used only on OK, to save the record and to
        /// update the dataset.
        /// </summary>
        private CtrlKPTerminy refCtrlKPTerminy = null;
        private KPTerminy kpTerminy = null;
        private string obiektedycji_Nazwa = "TERMIN OPERACJI";
        private TrybPracyDopiszModyfikujEnum trybPracy = TrybPracyDopiszModyfikujEnum.Dopisz;

        private int poczWysokoscOkna = 0;

        private System.ComponentModel.IContainer components = null;

        public SlTerminyDopisz(CtrlKPTerminy refctrlkpterminy)
        {
            InitializeComponent();
            refCtrlKPTerminy = refctrlkpterminy;
            // ValueMember Symbol makes SelectedValue a symbol string, so it matches the symbols
            // stored in the record.
            akcjaterminCombo.DataSource = new RodzajTerminuKPLista();
            akcjaterminCombo.ValueMember = "Symbol";
            akcjaterminCombo.DisplayMember = "Opis";
            kodmiesiacCombo.DataSource = new RodzajTerminuMiesiacLista();
            kodmiesiacCombo.ValueMember = "Symbol";
            kodmiesiacCombo.DisplayMember = "Opis";
            infraFormExtender.ExtendForm();
        }

        private void InicjowanieKontrolek(KPTerminy kpterminy)
        {
            // Writes the default into the caller's object itself, not only into the combo.
            if (kpterminy.akcjaTermin == RodzajTerminuKP.Niewypelniony.Symbol)
                kpterminy.akcjaTermin = RodzajTerminuKP.Wyplata.Symbol;
            akcjaterminCombo.SelectedValue = kpterminy.akcjaTermin;
            akcjaterminCombo.ResetText();
            KodTerminu kt = KodTerminu.NowyObiekt(kpterminy.kodTerminu);
            // Clamps to the numeric control's 1–31 range, because setting NumericUpDown.Value
            // outside Minimum/Maximum throws; for example, 0 becomes 1 and 45 becomes 31.
            if (kt.SkladowaDzien < 1)
                kt.SkladowaDzien = 1;
            else if (kt.SkladowaDzien > 31)
                kt.SkladowaDzien = 31;
            // An empty month part defaults to the current-month symbol.
            if (kt.SkladowaMiesiac.Trim().Length < 1)
                kt.SkladowaMiesiac = RodzajTerminuMiesiac.BiezacyMiesiac.Symbol;
            koddzienNumeric.Value = kt.SkladowaDzien;
            kodmiesiacCombo.SelectedValue = kt.SkladowaMiesiac;
            kodmiesiacCombo.ResetText();
        }

        public KPTerminy OtworzDoEdycji(KPTerminy kpterminy, TrybPracyDopiszModyfikujEnum trybpracy, IWin32Window oknoRodzica)
        {
            // With no record, the user gets a message, the dialog is never shown, and null is
            // returned.
            if (kpterminy == null)
            {
                Standardy.OknaDialogowe.AsteriskSzablon(XInfra.XKP.KomunikatyXINFRA.XKP.XKP027(obiektedycji_Nazwa));
                return null;
            }

            trybPracy = trybpracy;
            kpTerminy = kpterminy;
            InicjowanieKontrolek(kpterminy);
            ShowDialog(oknoRodzica);
            // Returns the same reference that was passed in, whether the user pressed OK or
            // cancelled.
            return kpTerminy;
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // If validation fails, the dialog stays open with nothing written back.
            if (!Formy.InfraFormExtender.Validate(this)) return;
            // A null SelectedValue, or a failure to build the code, lands in the catch and shows a
            // message instead of crashing.
            try
            {
                kpTerminy.akcjaTermin = akcjaterminCombo.SelectedValue.ToString();
                kpTerminy.kodTerminu = KodTerminu.NowyObiekt(Convert.ToInt32(koddzienNumeric.Value), kodmiesiacCombo.SelectedValue.ToString()).Wartosc;
                kpTerminy.termin = 0;
            }
            catch
            {
                Standardy.OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP003(obiektedycji_Nazwa));
                return;
            }
            // On a failed save the dialog stays open, so the user can retry or cancel.
            if (refCtrlKPTerminy.ZapisanieDanychDoBazy(kpTerminy))
            {
                refCtrlKPTerminy.ZapamietanieDanychDataSet(kpTerminy);
                Close();
            }
            else
            {
                Standardy.OknaDialogowe.AsteriskSzablon(XInfra.XKP.KomunikatyXINFRA.XKP.XKP020(obiektedycji_Nazwa));
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Enter triggers OK through AcceptButton; Esc triggers Anuluj, whose DialogResult Cancel
        /// closes the dialog without saving.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupOpis = new System.Windows.Forms.GroupBox();
            this.kodmiesiacCombo = new Infra.Formy.InfraCombo();
            this.koddzienNumeric = new System.Windows.Forms.NumericUpDown();
            this.akcjaterminCombo = new Infra.Formy.InfraCombo();
            this.label1 = new System.Windows.Forms.Label();
            this.labelKod = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonAnuluj = new System.Windows.Forms.Button();
            this.infraFormExtender = new Infra.Formy.InfraFormExtender(
            this.components);
            this.groupOpis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.koddzienNumeric)).BeginInit();
            this.SuspendLayout();
            // 
            // groupOpis
            // 
            this.groupOpis.Controls.Add(this.kodmiesiacCombo);
            this.groupOpis.Controls.Add(this.koddzienNumeric);
            this.groupOpis.Controls.Add(this.akcjaterminCombo);
            this.groupOpis.Controls.Add(this.label1);
            this.groupOpis.Controls.Add(this.labelKod);
            this.groupOpis.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupOpis.Location = new System.Drawing.Point(0, 0);
            this.groupOpis.Name = "groupOpis";
            this.groupOpis.Size = new System.Drawing.Size(350, 88);
            this.groupOpis.TabIndex = 0;
            this.groupOpis.TabStop = false;
            // 
            // kodmiesiacCombo
            // 
            this.kodmiesiacCombo._NazwaPola = "Bieżący lub następny miesiąc";
            this.kodmiesiacCombo._PierwszaWartosc = 0;
            this.kodmiesiacCombo._Wymagane = false;
            this.kodmiesiacCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.kodmiesiacCombo.FormattingEnabled = true;
            this.kodmiesiacCombo.Location = new System.Drawing.Point(151, 47);
            this.kodmiesiacCombo.Name = "kodmiesiacCombo";
            this.kodmiesiacCombo.NullText = null;
            this.kodmiesiacCombo.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.kodmiesiacCombo.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.kodmiesiacCombo.Size = new System.Drawing.Size(177, 21);
            this.kodmiesiacCombo.TabIndex = 5;
            // 
            // koddzienNumeric
            // 
            this.koddzienNumeric.Location = new System.Drawing.Point(95, 48);
            this.koddzienNumeric.Maximum = new decimal(new int[] {31,0,0,0});
            this.koddzienNumeric.Minimum = new decimal(new int[] {1,0,0,0});
            this.koddzienNumeric.Name = "koddzienNumeric";
            this.koddzienNumeric.Size = new System.Drawing.Size(53, 20);
            this.koddzienNumeric.TabIndex = 4;
            this.koddzienNumeric.Value = new decimal(new int[] {1,0,0,0});
            // 
            // akcjaterminCombo
            // 
            this.akcjaterminCombo._NazwaPola = "Rodzaj operacji";
            this.akcjaterminCombo._PierwszaWartosc = 0;
            this.akcjaterminCombo._Wymagane = false;
            this.akcjaterminCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.akcjaterminCombo.FormattingEnabled = true;
            this.akcjaterminCombo.Location = new System.Drawing.Point(95, 21);
            this.akcjaterminCombo.Name = "akcjaterminCombo";
            this.akcjaterminCombo.NullText = null;
            this.akcjaterminCombo.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.akcjaterminCombo.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.akcjaterminCombo.Size = new System.Drawing.Size(233, 21);
            this.akcjaterminCombo.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Rodzaj operacji";
            // 
            // labelKod
            // 
            this.labelKod.AutoSize = true;
            this.labelKod.Location = new System.Drawing.Point(9, 52);
            this.labelKod.Name = "labelKod";
            this.labelKod.Size = new System.Drawing.Size(78, 13);
            this.labelKod.TabIndex = 1;
            this.labelKod.Text = "Dzień miesiąca";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Image = global::Infra.KP.Properties.Resources.button_OK;
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOK.Location = new System.Drawing.Point(188, 94);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonAnuluj
            // 
            this.buttonAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAnuluj.Image = global::Infra.KP.Properties.Resources.button_Anuluj;
            this.buttonAnuluj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAnuluj.Location = new System.Drawing.Point(269, 94);
            this.buttonAnuluj.Name = "buttonAnuluj";
            this.buttonAnuluj.Size = new System.Drawing.Size(75, 23);
            this.buttonAnuluj.TabIndex = 3;
            this.buttonAnuluj.Text = "&Anuluj";
            this.buttonAnuluj.UseVisualStyleBackColor = true;
            // 
            // infraFormExtender
            // 
            this.infraFormExtender.Location = new System.Drawing.Point(0, 116);
            this.infraFormExtender.Name = "infraFormExtender";
            this.infraFormExtender.Size = new System.Drawing.Size(446, 16);
            this.infraFormExtender.SupressKeyEvents = false;
            this.infraFormExtender.TabIndex = 5;
            this.infraFormExtender.TabStop = false;
            // 
            // SlTerminyDopisz
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonAnuluj;
            this.ClientSize = new System.Drawing.Size(350, 129);
            this.Controls.Add(this.buttonAnuluj);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupOpis);
            this.Controls.Add(this.infraFormExtender);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SlTerminyDopisz";
            this.Text = "Terminy - Dopisz";
            // After Text: Mono, keeping the window's size when Text brings the caption back, takes its height from the client.
            this.ControlBox = false;
            this.groupOpis.ResumeLayout(false);
            this.groupOpis.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.koddzienNumeric)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
