/*
 * Modal dialog for adding or changing the header of a limits table or a progressive table.
 * OtworzDoEdycji stores the header, mode and table class, fills the controls from the header and
 * shows the dialog. OK validates, copies the controls into that same header object, saves it
 * through the CtrlKPLimity taken from the owning list window and updates the controller's data
 * set, then closes. The caller gets back the object it passed in, and fields set on OK stay set
 * even if the save fails.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using Infra.Formy;
using Infra.Standardy;
using C1.Win.C1Input;

namespace Infra.XInfra.XKPSlowniki
{
    public class SlLimityDopisz : Form
    {
        private System.Windows.Forms.GroupBox groupOpis;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonAnuluj;
        private System.Windows.Forms.Label labelNazwa;
        private Infra.Formy.InfraTextBox nazwaTextBox;
        private Infra.Formy.InfraFormExtender infraFormExtender;
        private System.Windows.Forms.BindingSource bindingSource;
        private System.Windows.Forms.CheckBox razyetatCheckBox;
        private System.Windows.Forms.CheckBox kalendarzowoCheckBox;
        private InfraCheckBox czykategCheckBox;
        /// <summary>
        /// Taken from the owning list window; used for the database save and the data set update.
        /// </summary>
        private CtrlKPLimity refCtrl = null;
        private KPLimityNaglowki kpsl = null;
        /// <summary>
        /// Used in messages; the null check in OtworzDoEdycji runs before InicjowanieKontrolek
        /// replaces it, so that message uses this initial text.
        /// </summary>
        private String obiektedycji_Nazwa = "TABELA LIMITÓW I WSKAŹNIKÓW";
        private XKP.StrukturyDanychKP.TrybPracyDopiszModyfikujEnum trybPracy = XKP.StrukturyDanychKP.TrybPracyDopiszModyfikujEnum.Dopisz;
        private CtrlKPLimity.KlasaTabeliEnum klasaTabeli = CtrlKPLimity.KlasaTabeliEnum.TabelaLimitow;
        private System.ComponentModel.IContainer components = null;
        public SlLimityDopisz()
        {
        }
        public SlLimityDopisz(SlLimity refoknoSl)
        {
            // InitializeComponent must run before ExtendForm because the extender is created
            // there.
            InitializeComponent();
            refCtrl = refoknoSl.RefCtrl;
            infraFormExtender.ExtendForm();
        }
        private void InicjowanieKontrolek(KPLimityNaglowki kpsl)
        {
            nazwaTextBox.Text = kpsl.nazwaSkr;
            // The three flags are read through .Value, so the header must have them set; a null
            // value throws here.
            kalendarzowoCheckBox.Checked = kpsl.kalendarzowo.Value;
            razyetatCheckBox.Checked = kpsl.razyEtat.Value;
            czykategCheckBox.Checked = kpsl.czyKategorie.Value;
            // For progressive tables the categories flag is shown from the stored value and
            // locked.
            if (klasaTabeli == CtrlKPLimity.KlasaTabeliEnum.TabelaProgresywna)
            {
                obiektedycji_Nazwa = "TABELA PROGRESYWNA";
                this.Text = "Tabele progresywne - Dopisz/Zmień";
                czykategCheckBox.Checked = kpsl.czyKategorie.Value;
                czykategCheckBox.ReadOnly = true;
            }
            else
            {
                obiektedycji_Nazwa = "TABELA LIMITÓW";
                this.Text = "Tabele limitów i wskaźników - Dopisz/Zmień";
                czykategCheckBox.ReadOnly = false;
            }
            nazwaTextBox.Select();
        }
        public KPLimityNaglowki OtworzDoEdycji(KPLimityNaglowki kplimitynaglowki, XKP.StrukturyDanychKP.TrybPracyDopiszModyfikujEnum trybpracy, CtrlKPLimity.KlasaTabeliEnum klasatabeli, IWin32Window oknoRodzica)
        {
            // With no header the dialog shows a message and returns null without opening.
            if (kplimitynaglowki == null)
            {
                Infra.Standardy.OknaDialogowe.AsteriskSzablon(XInfra.XKP.KomunikatyXINFRA.XKP.XKP003(obiektedycji_Nazwa));
                return null;
            }
            trybPracy = trybpracy;
            kpsl = kplimitynaglowki;
            klasaTabeli = klasatabeli;
            InicjowanieKontrolek(kpsl);
            // Blocks until the dialog closes, by OK after a successful save or by Anuluj.
            ShowDialog(oknoRodzica);
            return kpsl;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Validation by the extender, including the required name, stops before any field of
            // the header changes.
            if (!InfraFormExtender.Validate(this))
            {
                return;
            }
            try
            {
                kpsl.nazwaSkr = nazwaTextBox.Text;
                kpsl.kalendarzowo = kalendarzowoCheckBox.Checked;
                kpsl.razyEtat = razyetatCheckBox.Checked;
                kpsl.czyKategorie = czykategCheckBox.Checked;
                kpsl.opis255 = nazwaTextBox.Text;
                // Fields not edited in this dialog are reset to fixed values on every OK; only the
                // progression flag depends on the table class.
                kpsl.nazwaKryteriumProgresji = "";
                kpsl.typWielkościWyniku = '\0';
                kpsl.nazwaWielkościWyniku = "";
                kpsl.sposobObliczaniaStpyProgresji = '0';
                kpsl.czyProgresja = false;
                if (klasaTabeli == CtrlKPLimity.KlasaTabeliEnum.TabelaProgresywna)
                    kpsl.czyProgresja = true;
            }
            catch
            {
                Infra.Standardy.OknaDialogowe.AsteriskSzablon(XInfra.XKP.KomunikatyXINFRA.XKP.XKP008(obiektedycji_Nazwa));
                return;
            }
            // The local data set is updated only after the database save succeeds; on failure a
            // message is shown and the dialog stays open.
            if (refCtrl.ZapisanieDanychDoBazy(kpsl))
            {
                refCtrl.ZapamietanieDanychDataSet(kpsl);
                Close();
            }
            else
            {
                Infra.Standardy.OknaDialogowe.AsteriskSzablon(XInfra.XKP.KomunikatyXINFRA.XKP.XKP020(obiektedycji_Nazwa));
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod Projektanta formularzy systemu Windows
        /// <summary>
        /// Wymagana metoda obsługi projektanta — nie należy modyfikować
        /// zawartość tej metody z edytorem kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupOpis = new System.Windows.Forms.GroupBox();
            this.czykategCheckBox = new Infra.Formy.InfraCheckBox();
            this.razyetatCheckBox = new System.Windows.Forms.CheckBox();
            this.kalendarzowoCheckBox = new System.Windows.Forms.CheckBox();
            this.nazwaTextBox = new Infra.Formy.InfraTextBox();
            this.labelNazwa = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonAnuluj = new System.Windows.Forms.Button();
            this.infraFormExtender = new Infra.Formy.InfraFormExtender(this.components);
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupOpis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nazwaTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // groupOpis
            // 
            this.groupOpis.Controls.Add(this.czykategCheckBox);
            this.groupOpis.Controls.Add(this.razyetatCheckBox);
            this.groupOpis.Controls.Add(this.kalendarzowoCheckBox);
            this.groupOpis.Controls.Add(this.nazwaTextBox);
            this.groupOpis.Controls.Add(this.labelNazwa);
            this.groupOpis.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupOpis.Location = new System.Drawing.Point(0, 8);
            this.groupOpis.Name = "groupOpis";
            this.groupOpis.Size = new System.Drawing.Size(617, 159);
            this.groupOpis.TabIndex = 0;
            this.groupOpis.TabStop = false;
            this.groupOpis.Text = "Opis nagłówka tabeli limitów i wskaźników";
            // 
            // czykategCheckBox
            // 
            this.czykategCheckBox._NazwaPola = "";
            this.czykategCheckBox.AutoSize = true;
            this.czykategCheckBox.Location = new System.Drawing.Point(104, 115);
            this.czykategCheckBox.Name = "czykategCheckBox";
            this.czykategCheckBox.ReadOnly = false;
            this.czykategCheckBox.Size = new System.Drawing.Size(303, 17);
            this.czykategCheckBox.TabIndex = 6;
            this.czykategCheckBox.Text = "dopuszczać więcej niż jedną wartość w tym samym okresie";
            this.czykategCheckBox.UseVisualStyleBackColor = true;
            // 
            // razyetatCheckBox
            // 
            this.razyetatCheckBox.AutoSize = true;
            this.razyetatCheckBox.Location = new System.Drawing.Point(104, 92);
            this.razyetatCheckBox.Name = "razyetatCheckBox";
            this.razyetatCheckBox.Size = new System.Drawing.Size(287, 17);
            this.razyetatCheckBox.TabIndex = 5;
            this.razyetatCheckBox.Text = "wartości tabeli przysługują w proporcji do wymiaru etatu";
            this.razyetatCheckBox.UseVisualStyleBackColor = true;
            // 
            // kalendarzowoCheckBox
            // 
            this.kalendarzowoCheckBox.AutoSize = true;
            this.kalendarzowoCheckBox.Location = new System.Drawing.Point(104, 69);
            this.kalendarzowoCheckBox.Name = "kalendarzowoCheckBox";
            this.kalendarzowoCheckBox.Size = new System.Drawing.Size(230, 17);
            this.kalendarzowoCheckBox.TabIndex = 4;
            this.kalendarzowoCheckBox.Text = "wartości tabeli przysługują wg daty wypłaty";
            this.kalendarzowoCheckBox.UseVisualStyleBackColor = true;
            // 
            // nazwaTextBox
            // 
            this.nazwaTextBox._ErrorText = "";
            this.nazwaTextBox._NazwaPola = "nazwa tabeli limitów";
            this.nazwaTextBox._PoleWymagane = true;
            this.nazwaTextBox._PowiekszajPierwszaLitere = false;
            this.nazwaTextBox.EditMask = null;
            this.nazwaTextBox.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.nazwaTextBox.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.nazwaTextBox.ErrorInfo.ShowErrorMessage = false;
            this.nazwaTextBox.Location = new System.Drawing.Point(104, 37);
            this.nazwaTextBox.MaxLength = 35;
            this.nazwaTextBox.Name = "nazwaTextBox";
            this.nazwaTextBox.NullText = null;
            this.nazwaTextBox.Size = new System.Drawing.Size(431, 20);
            this.nazwaTextBox.TabIndex = 3;
            this.nazwaTextBox.Tag = null;
            this.nazwaTextBox.Value = "";
            // 
            // labelNazwa
            // 
            this.labelNazwa.AutoSize = true;
            this.labelNazwa.Location = new System.Drawing.Point(12, 40);
            this.labelNazwa.Name = "labelNazwa";
            this.labelNazwa.Size = new System.Drawing.Size(68, 13);
            this.labelNazwa.TabIndex = 2;
            this.labelNazwa.Text = "Nazwa tabeli";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Image = global::Infra.XInfra.Properties.Resources.button_OK;
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOK.Location = new System.Drawing.Point(461, 167);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonAnuluj
            // 
            this.buttonAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAnuluj.Image = global::Infra.XInfra.Properties.Resources.button_Anuluj;
            this.buttonAnuluj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAnuluj.Location = new System.Drawing.Point(542, 167);
            this.buttonAnuluj.Name = "buttonAnuluj";
            this.buttonAnuluj.Size = new System.Drawing.Size(75, 23);
            this.buttonAnuluj.TabIndex = 4;
            this.buttonAnuluj.Text = "&Anuluj";
            this.buttonAnuluj.UseVisualStyleBackColor = true;
            // 
            // infraFormExtender
            // 
            this.infraFormExtender.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.infraFormExtender.Location = new System.Drawing.Point(0, 174);
            this.infraFormExtender.Name = "infraFormExtender";
            this.infraFormExtender.Size = new System.Drawing.Size(446, 16);
            this.infraFormExtender.SupressKeyEvents = false;
            this.infraFormExtender.TabIndex = 5;
            this.infraFormExtender.TabStop = false;
            // 
            // SlLimityDopisz
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonAnuluj;
            this.ClientSize = new System.Drawing.Size(617, 205);
            this.Controls.Add(this.infraFormExtender);
            this.Controls.Add(this.buttonAnuluj);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupOpis);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SlLimityDopisz";
            this.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SlLimityDopisz";
            // After Text: Mono, keeping the window's size when Text brings the caption back, takes its height from the client.
            this.ControlBox = false;
            this.groupOpis.ResumeLayout(false);
            this.groupOpis.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nazwaTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
