using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra.XKP.Wspolne.Model;

namespace Infra.XInfra.XKP
{
    public partial class OknoWybranaOsobaXKOP : OknoBazoweProjektanta
    {
        private ICtrlOknoWybranaOsobaXKOP ctrlokno = null;
        private WywolaniaOkienToolStripMenuItem wykazokienToolStripMenuItem = null;
        private static string NazwaObiektu = "OknoWybranaOsobaXKOP";
        #region Controls
        protected System.Windows.Forms.GroupBox groupNazwiskoImiona;
        protected System.Windows.Forms.Label labelNrEwid;
        protected System.Windows.Forms.Label labelImiona;
        protected System.Windows.Forms.Label labelNazwisko;
        protected System.Windows.Forms.ColorDialog colorDialog;
        protected System.Windows.Forms.ToolStripContainer toolStripContainer;
        protected System.Windows.Forms.Panel panelNazwiskoImiona;
        protected System.Windows.Forms.Panel panelFormularz;
        protected InfraFormExtender infraFormExtender;
        protected InfraBindingNavigator bindingNavigator;
        protected ToolStripLabel bindingNavigatorCountItem1;
        protected ToolStripSeparator bindingNavigatorSeparator3;
        protected ToolStripTextBox bindingNavigatorPositionItem1;
        protected ToolStripSeparator bindingNavigatorSeparator4;
        protected ToolStripSeparator bindingNavigatorSeparator5;
        protected ToolStripLabel labelKolejnoscOpis;
        protected ToolStripButton bindingNavigatorMoveFirstItem1;
        protected ToolStripButton bindingNavigatorMovePreviousItem1;
        protected ToolStripButton bindingNavigatorMoveNextItem1;
        protected ToolStripButton bindingNavigatorMoveLastItem1;
        protected System.Windows.Forms.BindingSource bindingsourceWybraneOsoby;
        protected System.Windows.Forms.MenuStrip menuStrip;
        protected InfraWordExcelToolStrip infraWordExcelToolStrip1;
        #endregion
        #region Komponents
        protected IWYBOROSOBDataSet wyborosobDataSet = null;
        #endregion
        #region Wlasciwosci
        public IWybranaOsobaXKOP WybranaOsoba
        {
            get { return ctrlokno.WybranaOsoba; }

        }
        #endregion

        #region Pola prywatne
        private System.ComponentModel.IContainer components;
        #endregion
        protected System.Windows.Forms.TextBox nrewidTextBox;
        protected System.Windows.Forms.TextBox nazwiskoTextBox;
        protected System.Windows.Forms.TextBox imie1TextBox;
        protected System.Windows.Forms.TextBox imie2TextBox;
        #region Dispose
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
        #endregion

        #region  Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        protected void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OknoWybranaOsobaXKOP));
            toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            panelFormularz = new System.Windows.Forms.Panel();
            infraFormExtender = new Infra.Formy.InfraFormExtender(components);
            panelNazwiskoImiona = new System.Windows.Forms.Panel();
            groupNazwiskoImiona = new System.Windows.Forms.GroupBox();
            txtNrAkt = new TextBox();
            label1= new System.Windows.Forms.Label();
            imie2TextBox = new System.Windows.Forms.TextBox();
            imie1TextBox = new System.Windows.Forms.TextBox();
            nazwiskoTextBox = new System.Windows.Forms.TextBox();
            nrewidTextBox = new System.Windows.Forms.TextBox();
            labelNrEwid = new System.Windows.Forms.Label();
            labelImiona = new System.Windows.Forms.Label();
            labelNazwisko = new System.Windows.Forms.Label();
            infraWordExcelToolStrip1 = new Infra.Formy.InfraWordExcelToolStrip();
            bindingNavigator = new Infra.Formy.InfraBindingNavigator();
            bindingsourceWybraneOsoby = new System.Windows.Forms.BindingSource(components);
            bindingNavigatorCountItem1 = new System.Windows.Forms.ToolStripLabel();
            bindingNavigatorMoveFirstItem1 = new System.Windows.Forms.ToolStripButton();
            bindingNavigatorMovePreviousItem1 = new System.Windows.Forms.ToolStripButton();
            bindingNavigatorSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            bindingNavigatorPositionItem1 = new System.Windows.Forms.ToolStripTextBox();
            bindingNavigatorSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            bindingNavigatorMoveNextItem1 = new System.Windows.Forms.ToolStripButton();
            bindingNavigatorMoveLastItem1 = new System.Windows.Forms.ToolStripButton();
            bindingNavigatorSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            labelKolejnoscOpis = new System.Windows.Forms.ToolStripLabel();
            colorDialog = new System.Windows.Forms.ColorDialog();
            menuStrip = new System.Windows.Forms.MenuStrip();
            toolStripContainer.ContentPanel.SuspendLayout();
            toolStripContainer.TopToolStripPanel.SuspendLayout();
            toolStripContainer.SuspendLayout();
            panelFormularz.SuspendLayout();
            panelNazwiskoImiona.SuspendLayout();
            groupNazwiskoImiona.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(bindingNavigator)).BeginInit();
            bindingNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(bindingsourceWybraneOsoby)).BeginInit();
            SuspendLayout();
            // 
            // toolStripContainer
            // 
            // 
            // toolStripContainer.ContentPanel
            // 
            toolStripContainer.ContentPanel.Controls.Add(panelFormularz);
            toolStripContainer.ContentPanel.Controls.Add(panelNazwiskoImiona);
            toolStripContainer.ContentPanel.Size = new System.Drawing.Size(532, 370);
            toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            toolStripContainer.Location = new System.Drawing.Point(0, 24);
            toolStripContainer.Name = "toolStripContainer";
            toolStripContainer.Size = new System.Drawing.Size(532, 395);
            toolStripContainer.TabIndex = 0;
            toolStripContainer.Text = "toolStripContainer1";
            // 
            // toolStripContainer.TopToolStripPanel
            // 
            toolStripContainer.TopToolStripPanel.Controls.Add(infraWordExcelToolStrip1);
            toolStripContainer.TopToolStripPanel.Controls.Add(bindingNavigator);
            // 
            // panelFormularz
            // 
            panelFormularz.Controls.Add(infraFormExtender);
            panelFormularz.Dock = System.Windows.Forms.DockStyle.Fill;
            panelFormularz.Location = new System.Drawing.Point(0, 100);
            panelFormularz.Name = "panelFormularz";
            panelFormularz.Size = new System.Drawing.Size(532, 270);
            panelFormularz.TabIndex = 4;
            // 
            // infraFormExtender
            // 
            infraFormExtender.Location = new System.Drawing.Point(3, 245);
            infraFormExtender.Name = "infraFormExtender";
            infraFormExtender.Size = new System.Drawing.Size(446, 16);
            infraFormExtender.SupressKeyEvents = false;
            infraFormExtender.TabIndex = 0;
            infraFormExtender.TabStop = false;
            // 
            // panelNazwiskoImiona
            // 
            panelNazwiskoImiona.Controls.Add(groupNazwiskoImiona);
            panelNazwiskoImiona.Dock = System.Windows.Forms.DockStyle.Top;
            panelNazwiskoImiona.Location = new System.Drawing.Point(0, 0);
            panelNazwiskoImiona.Name = "panelNazwiskoImiona";
            panelNazwiskoImiona.Size = new System.Drawing.Size(532, 100);
            panelNazwiskoImiona.TabIndex = 2;
            // 
            // groupNazwiskoImiona
            // 
            groupNazwiskoImiona.Controls.Add(txtNrAkt);
            groupNazwiskoImiona.Controls.Add(label1);
            groupNazwiskoImiona.Controls.Add(imie2TextBox);
            groupNazwiskoImiona.Controls.Add(imie1TextBox);
            groupNazwiskoImiona.Controls.Add(nazwiskoTextBox);
            groupNazwiskoImiona.Controls.Add(nrewidTextBox);
            groupNazwiskoImiona.Controls.Add(labelNrEwid);
            groupNazwiskoImiona.Controls.Add(labelImiona);
            groupNazwiskoImiona.Controls.Add(labelNazwisko);
            groupNazwiskoImiona.Dock = System.Windows.Forms.DockStyle.Fill;
            groupNazwiskoImiona.Location = new System.Drawing.Point(0, 0);
            groupNazwiskoImiona.Name = "groupNazwiskoImiona";
            groupNazwiskoImiona.Size = new System.Drawing.Size(532, 100);
            groupNazwiskoImiona.TabIndex = 1;
            groupNazwiskoImiona.TabStop = false;
            // 
            // imie2TextBox
            // 
            imie2TextBox.Location = new System.Drawing.Point(306, 71);
            imie2TextBox.Name = "imie2TextBox";
            imie2TextBox.ReadOnly = true;
            imie2TextBox.Size = new System.Drawing.Size(195, 20);
            imie2TextBox.TabIndex = 24;
            imie2TextBox.TabStop = false;
            imie2TextBox.Text = "imie2TextBox";
            // 
            // imie1TextBox
            // 
            imie1TextBox.Location = new System.Drawing.Point(105, 71);
            imie1TextBox.Name = "imie1TextBox";
            imie1TextBox.ReadOnly = true;
            imie1TextBox.Size = new System.Drawing.Size(195, 20);
            imie1TextBox.TabIndex = 23;
            imie1TextBox.TabStop = false;
            imie1TextBox.Text = "imie1TextBox";
            // 
            // nazwiskoTextBox
            // 
            nazwiskoTextBox.Location = new System.Drawing.Point(105, 45);
            nazwiskoTextBox.Name = "nazwiskoTextBox";
            nazwiskoTextBox.ReadOnly = true;
            nazwiskoTextBox.Size = new System.Drawing.Size(396, 20);
            nazwiskoTextBox.TabIndex = 22;
            nazwiskoTextBox.TabStop = false;
            nazwiskoTextBox.Text = "nazwiskoTextBox";
            // 
            // nrewidTextBox
            // 
            nrewidTextBox.Location = new System.Drawing.Point(105, 21);
            nrewidTextBox.Name = "nrewidTextBox";
            nrewidTextBox.ReadOnly = true;
            nrewidTextBox.Size = new System.Drawing.Size(100, 20);
            nrewidTextBox.TabIndex = 21;
            nrewidTextBox.TabStop = false;
            nrewidTextBox.Text = "nrewidTextBox";
            // 
            // labelNrEwid
            // 
            labelNrEwid.AutoSize = true;
            labelNrEwid.Location = new System.Drawing.Point(13, 24);
            labelNrEwid.Name = "labelNrEwid";
            labelNrEwid.Size = new System.Drawing.Size(79, 13);
            labelNrEwid.TabIndex = 16;
            labelNrEwid.Text = "Nr ewidencyjny";
            // 
            // labelImiona
            // 
            labelImiona.AutoSize = true;
            labelImiona.Location = new System.Drawing.Point(13, 74);
            labelImiona.Name = "labelImiona";
            labelImiona.Size = new System.Drawing.Size(38, 13);
            labelImiona.TabIndex = 15;
            labelImiona.Text = "Imiona";
            // 
            // labelNazwisko
            // 
            labelNazwisko.AutoSize = true;
            labelNazwisko.Location = new System.Drawing.Point(13, 49);
            labelNazwisko.Name = "labelNazwisko";
            labelNazwisko.Size = new System.Drawing.Size(53, 13);
            labelNazwisko.TabIndex = 14;
            labelNazwisko.Text = "Nazwisko";
            // 
            // infraWordExcelToolStrip1
            // 
            infraWordExcelToolStrip1._Grid = null;
            infraWordExcelToolStrip1.BtnExcelWidoczny = false;
            infraWordExcelToolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            infraWordExcelToolStrip1.Location = new System.Drawing.Point(3, 0);
            infraWordExcelToolStrip1.Name = "infraWordExcelToolStrip1";
            infraWordExcelToolStrip1.SeparatorExcelWidoczny = false;
            infraWordExcelToolStrip1.Size = new System.Drawing.Size(35, 25);
            infraWordExcelToolStrip1.TabIndex = 0;
            infraWordExcelToolStrip1.RefreshClick += new Infra.Formy.InfraWordExcelToolStrip.ToolStripButtonClick(this.infraWordExcelToolStrip1_RefreshClick);
            // 
            // bindingNavigator
            // 
            bindingNavigator.AddNewItem = null;
            bindingNavigator.BindingSource = bindingsourceWybraneOsoby;
            bindingNavigator.CountItem = bindingNavigatorCountItem1;
            bindingNavigator.DeleteItem = null;
            bindingNavigator.Dock = System.Windows.Forms.DockStyle.None;
            bindingNavigator.Items.AddRange(new ToolStripItem[] { bindingNavigatorMoveFirstItem1, bindingNavigatorMovePreviousItem1, bindingNavigatorSeparator3, bindingNavigatorPositionItem1, bindingNavigatorCountItem1, bindingNavigatorSeparator4, bindingNavigatorMoveNextItem1, bindingNavigatorMoveLastItem1, bindingNavigatorSeparator5, labelKolejnoscOpis });
            bindingNavigator.Location = new System.Drawing.Point(38, 0);
            bindingNavigator.MoveFirstItem = bindingNavigatorMoveFirstItem1;
            bindingNavigator.MoveLastItem = bindingNavigatorMoveLastItem1;
            bindingNavigator.MoveNextItem = bindingNavigatorMoveNextItem1;
            bindingNavigator.MovePreviousItem = bindingNavigatorMovePreviousItem1;
            bindingNavigator.Name = "bindingNavigator";
            bindingNavigator.PositionItem = bindingNavigatorPositionItem1;
            bindingNavigator.Size = new System.Drawing.Size(342, 25);
            bindingNavigator.TabIndex = 1;
            // 
            // bindingNavigatorCountItem1
            // 
            bindingNavigatorCountItem1.Name = "bindingNavigatorCountItem1";
            bindingNavigatorCountItem1.Size = new System.Drawing.Size(35, 22);
            bindingNavigatorCountItem1.Text = "of {0}";
            bindingNavigatorCountItem1.ToolTipText = "Całkowita ilość rekordów";
            // 
            // bindingNavigatorMoveFirstItem1
            // 
            bindingNavigatorMoveFirstItem1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            bindingNavigatorMoveFirstItem1.Image = (System.Drawing.Image)resources.GetObject("bindingNavigatorMoveFirstItem1.Image");
            bindingNavigatorMoveFirstItem1.Name = "bindingNavigatorMoveFirstItem1";
            bindingNavigatorMoveFirstItem1.RightToLeftAutoMirrorImage = true;
            bindingNavigatorMoveFirstItem1.Size = new System.Drawing.Size(23, 22);
            bindingNavigatorMoveFirstItem1.Text = "Move first";
            bindingNavigatorMoveFirstItem1.ToolTipText = "Pierwszy rekord";
            // 
            // bindingNavigatorMovePreviousItem1
            // 
            bindingNavigatorMovePreviousItem1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            bindingNavigatorMovePreviousItem1.Image = (System.Drawing.Image)resources.GetObject("bindingNavigatorMovePreviousItem1.Image");
            bindingNavigatorMovePreviousItem1.Name = "bindingNavigatorMovePreviousItem1";
            bindingNavigatorMovePreviousItem1.RightToLeftAutoMirrorImage = true;
            bindingNavigatorMovePreviousItem1.Size = new System.Drawing.Size(23, 22);
            bindingNavigatorMovePreviousItem1.Text = "Move previous";
            bindingNavigatorMovePreviousItem1.ToolTipText = "Poprzedni rekord";
            // 
            // bindingNavigatorSeparator3
            // 
            bindingNavigatorSeparator3.Name = "bindingNavigatorSeparator3";
            bindingNavigatorSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorPositionItem1
            // 
            bindingNavigatorPositionItem1.AccessibleName = "Position";
            bindingNavigatorPositionItem1.AutoSize = false;
            bindingNavigatorPositionItem1.Font = new System.Drawing.Font("Segoe UI", 9F);
            bindingNavigatorPositionItem1.Name = "bindingNavigatorPositionItem1";
            bindingNavigatorPositionItem1.Size = new System.Drawing.Size(50, 21);
            bindingNavigatorPositionItem1.Text = "0";
            bindingNavigatorPositionItem1.ToolTipText = "Aktualna pozycja";
            // 
            // bindingNavigatorSeparator4
            // 
            bindingNavigatorSeparator4.Name = "bindingNavigatorSeparator4";
            bindingNavigatorSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorMoveNextItem1
            // 
            bindingNavigatorMoveNextItem1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            bindingNavigatorMoveNextItem1.Image = (System.Drawing.Image)resources.GetObject("bindingNavigatorMoveNextItem1.Image");
            bindingNavigatorMoveNextItem1.Name = "bindingNavigatorMoveNextItem1";
            bindingNavigatorMoveNextItem1.RightToLeftAutoMirrorImage = true;
            bindingNavigatorMoveNextItem1.Size = new System.Drawing.Size(23, 22);
            bindingNavigatorMoveNextItem1.Text = "Move next";
            bindingNavigatorMoveNextItem1.ToolTipText = "Następny rekord";
            // 
            // bindingNavigatorMoveLastItem1
            // 
            bindingNavigatorMoveLastItem1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            bindingNavigatorMoveLastItem1.Image = (System.Drawing.Image)resources.GetObject("bindingNavigatorMoveLastItem1.Image");
            bindingNavigatorMoveLastItem1.Name = "bindingNavigatorMoveLastItem1";
            bindingNavigatorMoveLastItem1.RightToLeftAutoMirrorImage = true;
            bindingNavigatorMoveLastItem1.Size = new System.Drawing.Size(23, 22);
            bindingNavigatorMoveLastItem1.Text = "Move last";
            bindingNavigatorMoveLastItem1.ToolTipText = "Ostatni rekord";
            // 
            // bindingNavigatorSeparator5
            // 
            bindingNavigatorSeparator5.Name = "bindingNavigatorSeparator5";
            bindingNavigatorSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // labelKolejnoscOpis
            // 
            labelKolejnoscOpis.Name = "labelKolejnoscOpis";
            labelKolejnoscOpis.Size = new System.Drawing.Size(133, 22);
            labelKolejnoscOpis.Text = "Kolejność przetwarzania";
            // 
            // menuStrip
            // 
            menuStrip.Location = new System.Drawing.Point(0, 0);
            menuStrip.Name = "menuStrip";
            menuStrip.Size = new System.Drawing.Size(532, 24);
            menuStrip.TabIndex = 1;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(211, 24);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(36, 13);
            label1.TabIndex = 25;
            label1.Text = "Nr akt";
            // 
            // txtNrAkt
            // 
            txtNrAkt.Location = new System.Drawing.Point(253, 21);
            txtNrAkt.Name = "txtNrAkt";
            txtNrAkt.ReadOnly = true;
            txtNrAkt.Size = new System.Drawing.Size(248, 20);
            txtNrAkt.TabIndex = 26;
            txtNrAkt.TabStop = false;
            // 
            // OknoWybranaOsobaXKOP
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(532, 419);
            Controls.Add(toolStripContainer);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
            Name = "OknoWybranaOsobaXKOP";
            Text = "OknoWybranaOsobaXKOP";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OknoWybranaOsobaXKOP_FormClosing);
            Shown += new System.EventHandler(this.OknoWybranaOsobaXKOP_Shown);
            toolStripContainer.ContentPanel.ResumeLayout(false);
            toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            toolStripContainer.TopToolStripPanel.PerformLayout();
            toolStripContainer.ResumeLayout(false);
            toolStripContainer.PerformLayout();
            panelFormularz.ResumeLayout(false);
            panelNazwiskoImiona.ResumeLayout(false);
            groupNazwiskoImiona.ResumeLayout(false);
            groupNazwiskoImiona.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(bindingNavigator)).EndInit();
            bindingNavigator.ResumeLayout(false);
            bindingNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(bindingsourceWybraneOsoby)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region Protected fields
        protected bool AktywnaObslugaNastPoprz = false;
        #endregion
        #region Private constructors
        protected OknoWybranaOsobaXKOP()  //Nie wywoływać. Wymagane przez programistyczne dziedziczenie
        {
            InitializeComponent();
            Formy.Narzedzia.PoprawUlozenieToolStrip(toolStripContainer.TopToolStripPanel);
        }
        public OknoWybranaOsobaXKOP(ICtrlOknoWybranaOsobaXKOP ctrl)
        {
            InitializeComponent();
            Formy.Narzedzia.PoprawUlozenieToolStrip(toolStripContainer.TopToolStripPanel);
            ShowInTaskbar = false;
            ctrlokno = ctrl;
            InicjowanieKontrolek();
            if (WybranaOsoba == null) return;
            if (WybranaOsoba.Sort.Length < 1)
                labelKolejnoscOpis.Text = "Kolejność przetwarzania wg numerów ewidencyjnych";
            else
                labelKolejnoscOpis.Text = "Kolejność przetwarzania wg [" + WybranaOsoba.Sort.Replace("[", "").Replace("]", "").Replace("_", "") + "]";
            AktywnaObslugaNastPoprz = (WybranaOsoba.LiczbaWybranychOsob > 1) ? true : false;
        }
        #endregion
        #region Protected methods
        public virtual void OtworzOknoDoEdycji(Form oknowywolujace)
        {
            OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP005);
        }
        public virtual void OtworzOknoDoEdycji(Form oknowywolujace, Boolean showInTaskbar, Boolean dialog, Boolean ukryjMenu)
        {
            OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP005);
        }
        #endregion
        #region Private methods

        private void InicjowanieKontrolek()
        {
            if (ctrlokno == null)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP001(NazwaObiektu));
                return;
            }
            if (ctrlokno.WyborOsobKontekst == null)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP002(NazwaObiektu));
                return;
            }
            wyborosobDataSet = ctrlokno.WyborOsobKontekst.WyborOsobDataSet;
            if (wyborosobDataSet == null)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP003(NazwaObiektu));
                return;
            }
            if (ctrlokno.WyborOsobKontekst.WyborOsobBindingSource == null)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP004(NazwaObiektu));
                return;
            }
            bindingsourceWybraneOsoby = ctrlokno.WyborOsobKontekst.WyborOsobBindingSource;
            bindingsourceWybraneOsoby.DataSource = wyborosobDataSet;
            bindingsourceWybraneOsoby.DataMember = wyborosobDataSet.XKOPWybraneOsobyforWYBOROSOB.TableName;
            bindingNavigator.BindingSource = bindingsourceWybraneOsoby;
            if (ParametryKP.KolorEWOSTN)
                groupNazwiskoImiona.BackColor = ParametryKP.KolorEWOS;

            if (wykazokienToolStripMenuItem == null)
            {
                wykazokienToolStripMenuItem = new WywolaniaOkienToolStripMenuItem();
                wykazokienToolStripMenuItem.InicjowanieObiektu(ctrlokno.WywolaniaOkienWyborOsob);
            }
            menuStrip.Items.Add(wykazokienToolStripMenuItem.ZestawToolStripItem);

            bindingsourceWybraneOsoby.CurrentChanged += new EventHandler(WybraneOsoby_CurrentChanged);
        }
        protected new void Show()
        {
            TrybPracyOknaZmiana();
            base.Show();
        }
        protected new void Show(IWin32Window owner)
        {
            base.Show(owner);
        }
        protected new DialogResult ShowDialog()
        {
            return base.ShowDialog();
        }
        protected new DialogResult ShowDialog(IWin32Window owner)
        {
            return base.ShowDialog(owner);
        }
        protected virtual void WybraneOsoby_CurrentChanged(object sender, EventArgs e)
        {
            if (bindingsourceWybraneOsoby.Position < 0) return;
            if (WybranaOsoba == null) return;
            WybranaOsoba.WyborOsobyIndeks(bindingsourceWybraneOsoby.Position, false);
            WczytanieDanychWybranejOsoby();
        }
        protected virtual void OdswiezDane()
        {
            WczytanieDanychWybranejOsoby();
        }
        public virtual void WczytanieDanychWybranejOsoby()
        {
            try
            {
                if (LicenseManager.UsageMode == LicenseUsageMode.Designtime || DesignMode) return;
                IXKOPforWYBOROSOBDataTable tab = wyborosobDataSet.XKOPforWYBOROSOB;
                if (tab != null)
                {
                    DataRow dr = tab.FindByNREWID(WybranaOsoba.NrEwid);
                    if ((dr != null))
                    {
                        string imie1 = dr[tab.Imie1Column] as string;
                        string imie2 = dr[tab.Imie2Column] as string;
                        string nazwisko = dr[tab.NazwiskoColumn] as string;
                        string numerAkt = dr[tab.NrAktColumn] as string;
                        string nrewid = WybranaOsoba.NrEwid.ToString();
                        nrewidTextBox.Text = nrewid;
                        imie1TextBox.Text = imie1;
                        imie2TextBox.Text = imie2;
                        nazwiskoTextBox.Text = nazwisko;

                        if (string.IsNullOrWhiteSpace(numerAkt))
                        {
                            txtNrAkt.Text = "";
                        }
                        else
                        {
                            txtNrAkt.Text = numerAkt;
                        }
                    }

                }
            }
            catch { }
        }
        #endregion

        #region Public properties
        public bool TrybReadOnly
        {
            get { return trybReadOnly; }
        }
        public StrukturyDanychKP.TrybPracyOknaEnum TrybPracyOkna
        {
            get
            {
                if (trybReadOnly) return StrukturyDanychKP.TrybPracyOknaEnum.TrybPodgladu;
                return StrukturyDanychKP.TrybPracyOknaEnum.TrybEdycji;

            }
            set
            {
                switch (value)
                {

                    case StrukturyDanychKP.TrybPracyOknaEnum.TrybEdycji:
                        trybReadOnly = false;
                        break;
                    case StrukturyDanychKP.TrybPracyOknaEnum.TrybPodgladu:
                        trybReadOnly = true;
                        break;
                    default:
                        break;
                }
                TrybPracyOknaZmiana();
            }
        }
        #endregion
        #region Public fields
        private bool trybReadOnly = false;
        #endregion

        #region Public methods
        public virtual void TrybReadOnlyZmiana()
        {
            System.Reflection.PropertyInfo trybReadOnlyPropertyInfo = null;
            foreach (Control cont in Controls)
            {
                trybReadOnlyPropertyInfo = cont.GetType().GetProperty("ReadOnly", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                if (trybReadOnlyPropertyInfo == null) continue;
                trybReadOnlyPropertyInfo.SetValue(cont, trybReadOnly, null);
            }
        }
        #endregion
        protected void TrybPracyOknaZmiana()
        {
            TrybReadOnlyZmiana();
        }
        
        #region Zdarzenia
        void OknoWybranaOsobaXKOP_Shown(object sender, EventArgs e)
        {
            if (menuStrip != null)
            {
                menuStrip.Visible = menuStrip.Items.Count > 0 || LicenseManager.UsageMode == LicenseUsageMode.Designtime || DesignMode;
            }
        }

        void OknoWybranaOsobaXKOP_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Mono throws ArgumentNullException where no menu was merged in (.NET returns false).
            try { ToolStripManager.RevertMerge(MainMenuStrip); }
            catch (ArgumentNullException) { }
            bindingsourceWybraneOsoby.CurrentChanged -= new EventHandler(WybraneOsoby_CurrentChanged);
        }
        private void infraWordExcelToolStrip1_RefreshClick(EventArgs args, object sender)
        {
            OdswiezDane();
        }
        #endregion
        protected System.Windows.Forms.TextBox txtNrAkt;
        private System.Windows.Forms.Label label1;
    }
}
