/*
 * Holds the import form's control layout and its step that writes loaded Magic tables into the FK
 * database. The button click opens a timestamped log and settles the import operator. It then
 * rebuilds permissions, ensures every period has an FKM data source, and starts a background
 * worker. The worker walks the selected tables, calls a generator method for each known name, and
 * marks the successful ones. The progress and completion handlers update the bar and label, report
 * any error, close the log and unlock the form. The handlers share the log writer, operator,
 * chosen period and abort flag held in form fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Infra.Bezpieczenstwo;
using Infra.Bazy;
using System.Data.Common;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using Infra.XInfra;
using Infra.NFK;
using Infra.KP.Dziedzinowa;
using System.Runtime.Serialization.Formatters;
using System.Linq;
using Kp=Infra.KP.Dziedzinowa;
using Infr=Infra.KP.Dziedzinowa;

namespace Infra.GenerSQL
{        
	public partial class ImportMagic : Form
    {
		/// <summary>
		/// Builds and places every control and wires each button and each of the four background
		/// workers to its handlers. The load, KP-save, FK-save and second VAT buttons start
		/// disabled. The load button is the Enter key's default and Przerwij is the Escape key's
		/// default.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ImportMagic));
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			this.panel1 = new Panel();
			this.button1 = new Button();
			this.btnVAT2 = new Button();
			this.btnVAT = new Button();
			this.btnTPKKOM = new Button();
			this.btnAga = new Button();
			this.przerwij = new Button();
			this.wykazPlikow = new Button();
			this.wczytaj = new Button();
			this.label1 = new Label();
			this.label2 = new Label();
			this.folderPlikow = new TextBox();
			this.dajFolder = new Button();
			this.folderBrowserDialog = new FolderBrowserDialog();
			this.labelPlik = new Label();
			this.progressBar = new ProgressBar();
			this.dataGridViewWykaz = new DataGridView();
			this.labelKr1 = new Label();
			this.labelKr2 = new Label();
			this.labelKr3 = new Label();
			this.zapiszSQL_KP = new Button();
			this.checkBoxDouble = new CheckBox();
			this.checkBoxFromXML = new CheckBox();
			this.backgroundWorkerWczytaj = new BackgroundWorker();
			this.panelKlawisze = new Panel();
			this.zapiszSQL_FK = new Button();
			this.checkBoxWyplSklDoPliku = new CheckBox();
			this.checkBoxToXml = new CheckBox();
			this.backgroundWorkerZapiszKP = new BackgroundWorker();
			this.backgroundWorkerZapiszFK = new BackgroundWorker();
			this.labelSP = new Label();
			this.backgroundWorkerZapiszVAT = new BackgroundWorker();
			this.panel1.SuspendLayout();
			((ISupportInitialize)(this.dataGridViewWykaz)).BeginInit();
			this.panelKlawisze.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.button1);
			this.panel1.Controls.Add(this.btnVAT2);
			this.panel1.Controls.Add(this.btnVAT);
			this.panel1.Controls.Add(this.btnTPKKOM);
			this.panel1.Controls.Add(this.btnAga);
			this.panel1.Controls.Add(this.przerwij);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new Point(0, 290);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(744, 58);
			this.panel1.TabIndex = 0;
			// 
			// button1
			// 
			this.button1.Location = new Point(10, 33);
			this.button1.Name = "button1";
			this.button1.Size = new Size(131, 23);
			this.button1.TabIndex = 35;
			this.button1.Text = "&Pobranie DORMENEX";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click);
			// 
			// btnVAT2
			// 
			this.btnVAT2.Enabled = false;
			this.btnVAT2.Location = new Point(440, 21);
			this.btnVAT2.Name = "btnVAT2";
			this.btnVAT2.Size = new Size(131, 23);
			this.btnVAT2.TabIndex = 34;
			this.btnVAT2.Text = "Zapisz VAT";
			this.btnVAT2.UseVisualStyleBackColor = true;
			this.btnVAT2.Click += new EventHandler(this.btnVAT2_Click);
			// 
			// btnVAT
			// 
			this.btnVAT.Location = new Point(303, 21);
			this.btnVAT.Name = "btnVAT";
			this.btnVAT.Size = new Size(131, 23);
			this.btnVAT.TabIndex = 33;
			this.btnVAT.Text = "P&obranie VAT";
			this.btnVAT.UseVisualStyleBackColor = true;
			this.btnVAT.Click += new EventHandler(this.btnVAT_Click);
			// 
			// btnTPKKOM
			// 
			this.btnTPKKOM.Location = new Point(157, 3);
			this.btnTPKKOM.Name = "btnTPKKOM";
			this.btnTPKKOM.Size = new Size(131, 23);
			this.btnTPKKOM.TabIndex = 32;
			this.btnTPKKOM.Text = "&Pobranie TPKKOM";
			this.btnTPKKOM.UseVisualStyleBackColor = true;
			this.btnTPKKOM.Visible = false;
			this.btnTPKKOM.Click += new EventHandler(this.btnTPKKOM_Click);
			// 
			// btnAga
			// 
			this.btnAga.Location = new Point(10, 3);
			this.btnAga.Name = "btnAga";
			this.btnAga.Size = new Size(131, 23);
			this.btnAga.TabIndex = 31;
			this.btnAga.Text = "&PobranieVM";
			this.btnAga.UseVisualStyleBackColor = true;
			this.btnAga.Click += new EventHandler(this.btnAga_Click);
			// 
			// przerwij
			// 
			this.przerwij.DialogResult = DialogResult.Cancel;
			this.przerwij.Location = new Point(655, 21);
			this.przerwij.Name = "przerwij";
			this.przerwij.Size = new Size(75, 23);
			this.przerwij.TabIndex = 30;
			this.przerwij.Text = "&Przerwij";
			this.przerwij.UseVisualStyleBackColor = true;
			this.przerwij.Click += new EventHandler(this.przerwij_Click);
			// 
			// wykazPlikow
			// 
			this.wykazPlikow.Location = new Point(3, 3);
			this.wykazPlikow.Name = "wykazPlikow";
			this.wykazPlikow.Size = new Size(112, 23);
			this.wykazPlikow.TabIndex = 0;
			this.wykazPlikow.Text = "W&ykaz plików";
			this.wykazPlikow.UseVisualStyleBackColor = true;
			this.wykazPlikow.Click += new EventHandler(this.WykazPlikow_Click);
			// 
			// wczytaj
			// 
			this.wczytaj.AllowDrop = true;
			this.wczytaj.Enabled = false;
			this.wczytaj.Location = new Point(3, 45);
			this.wczytaj.Name = "wczytaj";
			this.wczytaj.Size = new Size(112, 23);
			this.wczytaj.TabIndex = 2;
			this.wczytaj.Text = "&Wczytaj ";
			this.wczytaj.UseVisualStyleBackColor = true;
			this.wczytaj.Click += new EventHandler(this.Wczytaj_Click);
			// 
			// label1
			// 
			this.label1.Location = new Point(2, 2);
			this.label1.Name = "label1";
			this.label1.Size = new Size(272, 212);
			this.label1.TabIndex = 1;
			this.label1.Text = resources.GetString("label1.Text");
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(326, 0);
			this.label2.Name = "label2";
			this.label2.Size = new Size(151, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Folder z importowanymi plikami";
			// 
			// folderPlikow
			// 
			this.folderPlikow.Location = new Point(326, 16);
			this.folderPlikow.Name = "folderPlikow";
			this.folderPlikow.Size = new Size(381, 20);
			this.folderPlikow.TabIndex = 3;
			// 
			// dajFolder
			// 
			this.dajFolder.Location = new Point(716, 14);
			this.dajFolder.Name = "dajFolder";
			this.dajFolder.Size = new Size(26, 23);
			this.dajFolder.TabIndex = 4;
			this.dajFolder.Text = "...";
			this.dajFolder.UseVisualStyleBackColor = true;
			this.dajFolder.Click += new EventHandler(this.DajFolder_Click);
			// 
			// folderBrowserDialog
			// 
			this.folderBrowserDialog.ShowNewFolderButton = false;
			// 
			// labelPlik
			// 
			this.labelPlik.Location = new Point(92, 261);
			this.labelPlik.Name = "labelPlik";
			this.labelPlik.Size = new Size(198, 23);
			this.labelPlik.TabIndex = 5;
			this.labelPlik.Text = "Plik: _________";
			this.labelPlik.Visible = false;
			this.labelPlik.TextChanged += new EventHandler(this.LabelPlik_TextChanged);
			// 
			// progressBar
			// 
			this.progressBar.Location = new Point(284, 261);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size(456, 23);
			this.progressBar.TabIndex = 6;
			this.progressBar.Visible = false;
			// 
			// dataGridViewWykaz
			// 
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = SystemColors.Control;
			dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
			this.dataGridViewWykaz.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridViewWykaz.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = SystemColors.Window;
			dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
			this.dataGridViewWykaz.DefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridViewWykaz.Location = new Point(442, 43);
			this.dataGridViewWykaz.Name = "dataGridViewWykaz";
			dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = SystemColors.Control;
			dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
			this.dataGridViewWykaz.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.dataGridViewWykaz.RowHeadersVisible = false;
			this.dataGridViewWykaz.RowHeadersWidth = 4;
			this.dataGridViewWykaz.Size = new Size(298, 212);
			this.dataGridViewWykaz.TabIndex = 7;
			this.dataGridViewWykaz.Visible = false;
			// 
			// labelKr1
			// 
			this.labelKr1.AutoSize = true;
			this.labelKr1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.labelKr1.Location = new Point(279, 47);
			this.labelKr1.Name = "labelKr1";
			this.labelKr1.Size = new Size(44, 13);
			this.labelKr1.TabIndex = 8;
			this.labelKr1.Text = "Krok 1";
			// 
			// labelKr2
			// 
			this.labelKr2.AutoSize = true;
			this.labelKr2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.labelKr2.Location = new Point(279, 87);
			this.labelKr2.Name = "labelKr2";
			this.labelKr2.Size = new Size(44, 13);
			this.labelKr2.TabIndex = 9;
			this.labelKr2.Text = "Krok 2";
			// 
			// labelKr3
			// 
			this.labelKr3.AutoSize = true;
			this.labelKr3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.labelKr3.Location = new Point(279, 139);
			this.labelKr3.Name = "labelKr3";
			this.labelKr3.Size = new Size(44, 13);
			this.labelKr3.TabIndex = 11;
			this.labelKr3.Text = "Krok 3";
			// 
			// zapiszSQL_KP
			// 
			this.zapiszSQL_KP.Enabled = false;
			this.zapiszSQL_KP.Location = new Point(3, 95);
			this.zapiszSQL_KP.Name = "zapiszSQL_KP";
			this.zapiszSQL_KP.Size = new Size(112, 23);
			this.zapiszSQL_KP.TabIndex = 10;
			this.zapiszSQL_KP.Text = "&Zapisz do SQL KP";
			this.zapiszSQL_KP.UseVisualStyleBackColor = true;
			this.zapiszSQL_KP.Click += new EventHandler(this.ZapiszSQL_Click);
			// 
			// checkBoxDouble
			// 
			this.checkBoxDouble.AutoSize = true;
			this.checkBoxDouble.Enabled = false;
			this.checkBoxDouble.Location = new Point(3, 159);
			this.checkBoxDouble.Name = "checkBoxDouble";
			this.checkBoxDouble.Size = new Size(98, 17);
			this.checkBoxDouble.TabIndex = 12;
			this.checkBoxDouble.Text = "Raportuj podw.";
			this.checkBoxDouble.UseVisualStyleBackColor = true;
			this.checkBoxDouble.Visible = false;
			// 
			// checkBoxFromXML
			// 
			this.checkBoxFromXML.AutoSize = true;
			this.checkBoxFromXML.Enabled = false;
			this.checkBoxFromXML.Location = new Point(3, 72);
			this.checkBoxFromXML.Name = "checkBoxFromXML";
			this.checkBoxFromXML.Size = new Size(97, 17);
			this.checkBoxFromXML.TabIndex = 1;
			this.checkBoxFromXML.Text = "Wczytaj z XML";
			this.checkBoxFromXML.UseVisualStyleBackColor = true;
			// 
			// backgroundWorkerWczytaj
			// 
			this.backgroundWorkerWczytaj.WorkerReportsProgress = true;
			this.backgroundWorkerWczytaj.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
			this.backgroundWorkerWczytaj.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
			this.backgroundWorkerWczytaj.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
			// 
			// panelKlawisze
			// 
			this.panelKlawisze.Controls.Add(this.zapiszSQL_FK);
			this.panelKlawisze.Controls.Add(this.checkBoxWyplSklDoPliku);
			this.panelKlawisze.Controls.Add(this.checkBoxToXml);
			this.panelKlawisze.Controls.Add(this.wczytaj);
			this.panelKlawisze.Controls.Add(this.checkBoxFromXML);
			this.panelKlawisze.Controls.Add(this.wykazPlikow);
			this.panelKlawisze.Controls.Add(this.checkBoxDouble);
			this.panelKlawisze.Controls.Add(this.zapiszSQL_KP);
			this.panelKlawisze.Location = new Point(321, 43);
			this.panelKlawisze.Name = "panelKlawisze";
			this.panelKlawisze.Size = new Size(121, 208);
			this.panelKlawisze.TabIndex = 13;
			// 
			// zapiszSQL_FK
			// 
			this.zapiszSQL_FK.Enabled = false;
			this.zapiszSQL_FK.Location = new Point(3, 130);
			this.zapiszSQL_FK.Name = "zapiszSQL_FK";
			this.zapiszSQL_FK.Size = new Size(112, 23);
			this.zapiszSQL_FK.TabIndex = 15;
			this.zapiszSQL_FK.Text = "Zapi&sz do SQL FK";
			this.zapiszSQL_FK.UseVisualStyleBackColor = true;
			this.zapiszSQL_FK.Click += new EventHandler(this.zapiszSQL_FK_Click);
			// 
			// checkBoxWyplSklDoPliku
			// 
			this.checkBoxWyplSklDoPliku.AutoSize = true;
			this.checkBoxWyplSklDoPliku.Location = new Point(3, 186);
			this.checkBoxWyplSklDoPliku.Name = "checkBoxWyplSklDoPliku";
			this.checkBoxWyplSklDoPliku.Size = new Size(119, 17);
			this.checkBoxWyplSklDoPliku.TabIndex = 14;
			this.checkBoxWyplSklDoPliku.Text = "KPWyplSkl do pliku";
			this.checkBoxWyplSklDoPliku.UseVisualStyleBackColor = true;
			this.checkBoxWyplSklDoPliku.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
			// 
			// checkBoxToXml
			// 
			this.checkBoxToXml.AutoSize = true;
			this.checkBoxToXml.Location = new Point(3, 27);
			this.checkBoxToXml.Name = "checkBoxToXml";
			this.checkBoxToXml.Size = new Size(97, 17);
			this.checkBoxToXml.TabIndex = 13;
			this.checkBoxToXml.Text = "Zapisz do XML";
			this.checkBoxToXml.UseVisualStyleBackColor = true;
			// 
			// backgroundWorkerZapiszKP
			// 
			this.backgroundWorkerZapiszKP.WorkerReportsProgress = true;
			this.backgroundWorkerZapiszKP.WorkerSupportsCancellation = true;
			this.backgroundWorkerZapiszKP.DoWork += new DoWorkEventHandler(this.backgroundWorkerZapisz_DoWork);
			this.backgroundWorkerZapiszKP.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorkerZapisz_ProgressChanged);
			this.backgroundWorkerZapiszKP.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorkerZapisz_RunWorkerCompleted);
			// 
			// backgroundWorkerZapiszFK
			// 
			this.backgroundWorkerZapiszFK.WorkerReportsProgress = true;
			this.backgroundWorkerZapiszFK.WorkerSupportsCancellation = true;
			this.backgroundWorkerZapiszFK.DoWork += new DoWorkEventHandler(this.backgroundWorkerZapiszFK_DoWork);
			this.backgroundWorkerZapiszFK.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorkerZapiszFK_ProgressChanged);
			this.backgroundWorkerZapiszFK.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorkerZapiszFK_RunWorkerCompleted);
			// 
			// labelSP
			// 
			this.labelSP.Location = new Point(92, 235);
			this.labelSP.Name = "labelSP";
			this.labelSP.Size = new Size(198, 23);
			this.labelSP.TabIndex = 14;
			// 
			// backgroundWorkerZapiszVAT
			// 
			this.backgroundWorkerZapiszVAT.WorkerReportsProgress = true;
			this.backgroundWorkerZapiszVAT.WorkerSupportsCancellation = true;
			this.backgroundWorkerZapiszVAT.DoWork += new DoWorkEventHandler(this.backgroundWorkerZapiszVAT_DoWork);
			this.backgroundWorkerZapiszVAT.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorkerZapiszVAT_ProgressChanged);
			this.backgroundWorkerZapiszVAT.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorkerZapiszVAT_RunWorkerCompleted);
			// 
			// ImportMagic
			// 
			this.AcceptButton = this.wczytaj;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.przerwij;
			this.ClientSize = new Size(744, 348);
			this.Controls.Add(this.labelSP);
			this.Controls.Add(this.panelKlawisze);
			this.Controls.Add(this.labelKr3);
			this.Controls.Add(this.labelKr2);
			this.Controls.Add(this.labelKr1);
			this.Controls.Add(this.dataGridViewWykaz);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.labelPlik);
			this.Controls.Add(this.dajFolder);
			this.Controls.Add(this.folderPlikow);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "ImportMagic";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Import z Magic";
			this.Load += new EventHandler(this.ImportMagic_Load);
			this.panel1.ResumeLayout(false);
			((ISupportInitialize)(this.dataGridViewWykaz)).EndInit();
			this.panelKlawisze.ResumeLayout(false);
			this.panelKlawisze.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void backgroundWorkerZapiszFK_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// Every table start reports 0 with the text "Plik: " plus its name, so the bar drops
			// back to zero and the label shows the current file for each table.
			progressBar.Value = e.ProgressPercentage;
			if (e.UserState != null)
			{
				string opis = (string)e.UserState;
				labelPlik.Text = opis;
			}
		}

		private void backgroundWorkerZapiszFK_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// An exception from DoWork lands here, including one rethrown from a generator after
			// the connection was closed. The remaining cleanup still runs afterwards.
			if (e.Error != null)
			{
				MessageBox.Show("Wystąpił błąd: " + e.Error.Message, "Błąd(DANYCH) - tabela: ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			labelPlik.Text = "";
			progressBar.Visible = false;
			// The log is opened in zapiszSQL_FK_Click, so this handler relies on that click path
			// having run.
			plikLog.Close();
			if (plikKPWyplSkl != null)
				plikKPWyplSkl.Close();
			// Opens the finished log with the program associated with its extension, whether or
			// not the run failed.
			Process.Start(nazwaPlikuLog);
			dajFolder.Enabled = true;
			labelPlik.Visible = false;
			panelKlawisze.Enabled = true;
		}

		private void zapiszSQL_FK_Click(object sender, EventArgs e)
		{
			// The form is locked for the whole run, so every way out must enable panelKlawisze and
			// dajFolder again. The operator-cancel branch below does this, and so does the
			// completion handler.
			progressBar.Value = 0;
			progressBar.Visible = true;
			labelPlik.Text = "";
			labelPlik.Visible = true;
			panelKlawisze.Enabled = false;
			dajFolder.Enabled = false;

			// The log goes to the process's current working directory, which need not be the
			// executable's folder.
			nazwaPlikuLog = Directory.GetCurrentDirectory();
			if (!nazwaPlikuLog.EndsWith("\\"))
				nazwaPlikuLog += "\\";
			// The log name carries the date, hour and minute, e.g. IMPORT_20240105_9_5.LOG at 09:05
			// on 5 January 2024, so a second run in the same minute overwrites the earlier log.
			nazwaPlikuLog = nazwaPlikuLog + "IMPORT_" + DateTime.Now.ToString("yyyyMMdd") + "_" + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString() + ".LOG";
			// The false argument truncates an existing file of the same name instead of appending
			// to it.
			plikLog = new StreamWriter(nazwaPlikuLog, false, Encoding.Default);
			plikLog.WriteLine("Import danych przeprowadzony: " + DateTime.Now.ToString());
			plikLog.WriteLine();
			plikLog.WriteLine();

			// These static helpers need the database and permissions set before DajObiektPobranie
			// and XOkresy.DajWszystko are called.
			XOkresy.SetBaza(baza);
			XOkresy.SetUprawnienia(upr);
			XOkresyModuly.SetBaza(baza);
			XModuly.SetBaza(baza);
			XModuly.SetUprawnienia(upr);
			XSlowOperator.SetBaza(baza);
			XSlowOperator.SetUprawnienia(upr);

			// The import operator is stored once under NFK/POBRANIE; the dialog is shown only when
			// no such entry exists, and its answer is saved for later runs.
			XSlowOperator operatorPobrania = XSlowOperator.DajObiektPobranie("NFK", "POBRANIE");
			if (operatorPobrania != null)
			{
				operPobrania = operatorPobrania._operator;
			}
			else
			{
				OperPobrania oknoOperatora = new OperPobrania();
				// Without an operator the run is abandoned and the controls disabled above are
				// enabled again.
				if (oknoOperatora.ShowDialog() != DialogResult.OK)
				{
					plikLog.WriteLine(" Nie wybrano operatora!!!");
					plikLog.Close();
					progressBar.Visible = false;
					labelPlik.Visible = false;
					dajFolder.Enabled = true;
					panelKlawisze.Enabled = true;
					return;
				}
				operPobrania = oknoOperatora.OperPob;
				operatorPobrania = new XSlowOperator(operPobrania, "NFK", "POBRANIE", "0", 0, 0, "0", "0", false, false, DateTime.Now, DateTime.Now, "0", 0, "GenerSQL", DateTime.Now);
				operatorPobrania.Dopisz();
			}

			// Permissions are rebuilt for the chosen operator before data sources are registered,
			// so those records carry that operator.
			upr = new Uprawnienia(tabUpr, "", operPobrania, "PobranieMagic", (DataTable)null);
			upr.SetBaza(baza);

			FKZrodloDanych.SetBaza(baza);
			FKZrodloDanych.SetUprawnienia(upr);

			DataSet dsOkresy = new DataSet();
			XOkresy.DajWszystko(dsOkresy);
			// Every period gets an FKM data source, and existing ones are kept; the first column
			// of the periods table must parse as an integer.
			List<int> okresy = dsOkresy.Tables[0].AsEnumerable().Select(r => int.Parse(r[0].ToString())).ToList();
			foreach (int okres in okresy)
			{
				FKZrodloDanych zrodlo = FKZrodloDanych.DajObiekt(okres, "FKM");
				if (zrodlo == null)
				{
					zrodlo = new FKZrodloDanych(okres, "FKM", "MAGIC", "POBRANIE MAGIC", true, operPobrania, DateTime.Now, operPobrania, DateTime.Now);
					zrodlo.Dopisz();
				}
			}

			// RunWorkerAsync returns at once, and plikLog stays open until
			// backgroundWorkerZapiszFK_RunWorkerCompleted closes it.
			backgroundWorkerZapiszFK.RunWorkerAsync();
		}

		private void backgroundWorkerZapiszFK_DoWork(object sender, DoWorkEventArgs e)
		{
			// Only tables that are ticked, already loaded and not yet generated are written, in
			// ascending Priorytet order, so a rerun skips tables marked Wygenerowana.
			DataRow[] tabele = ds_TabeleMagic.Tables["WykazTabel"].Select("Zaznacz = true and wczytana = true and wygenerowana = false", "Priorytet");
			string nazwaTabeli;
			string nazwaMetody = "";

			baza.OtworzPolaczenie();
			foreach (DataRow tabela in tabele)
			{
				nazwaTabeli = tabela["Nazwa"].ToString();
				backgroundWorkerZapiszFK.ReportProgress(0, "Plik: " + nazwaTabeli);
				// Nazwa holds a file name, so "dekrety.txt" becomes "DEKRETY" and maps to
				// GenDekrety. A name with no case leaves nazwaMetody empty, so the table is
				// skipped and never marked generated.
				nazwaTabeli = nazwaTabeli.ToUpper().Replace(".TXT", "");

				switch (nazwaTabeli)
				{
					case "SLANAL":
						nazwaMetody = "GenSLANAL";
						break;
					case "REJESTR":
						nazwaMetody = "GenREJESTR";
						break;
					case "SLZDARZ":
						nazwaMetody = "GenSLZDARZEN";
						break;
					case "TPK":
						nazwaMetody = "GenTPK";
						break;
					case "GRUNTY":
						nazwaMetody = "GenGRUNTY";
						break;
					case "DEKRETY":
						nazwaMetody = "GenDekrety";
						break;
					case "RDEKRETY":
						nazwaMetody = "GenRDekrety";
						break;
					case "SLGRPOKO":
						nazwaMetody = "GenGRKth";
						break;
					case "KONTAKT":
						nazwaMetody = "GenerXMedia_kontakt";
						break;
					default:
						nazwaMetody = "";
						break;
				}

				if (nazwaMetody != "")
				{
					// The current period is asked for once, before the first table that has a
					// generator; it then stays set on the form for later tables and later runs.
					while (xokres == null)
					{
						// If no period is picked, the worker returns without setting
						// wymusZamkniecie. The completion handler still runs and closes the log as
						// usual.
						xokres = cntrlXOKRES.Szukaj(null, " OKRES BIEŻĄCY");
						if (xokres == null)
						{
							baza.ZamknijPolaczenie();
							return;
						}
						if (xokres != null)
						{
							DialogResult odp = MessageBox.Show(string.Format("Wybrano jako BIEŻĄCY okres: {0}  - czy na pewno kontynuować?", xokres.okresO), "Potwierdź", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
							// No asks again, while Cancel closes the connection and stops the
							// whole run, not just this table.
							if (odp == DialogResult.No)
								xokres = null;
							else if (odp == DialogResult.Cancel)
							{
								wymusZamkniecie = true;
								baza.ZamknijPolaczenie();
								return;
							}
						}
					}

					// The generator is looked up by name with reflection, so each name in the
					// switch must match a public instance method taking no arguments and returning
					// bool; a renamed method makes GetMethod return null here.
					MethodInfo metoda = this.GetType().GetMethod(nazwaMetody);
					plikLog.WriteLine(nazwaMetody);
					// A table is marked generated only when its method returns true; a false
					// result leaves it eligible for the next run.
					bool wynik;
					try
					{
						// Invoke passes null for the arguments and casts the result straight to
						// bool, so the target method's signature must match exactly.
						wynik = (bool)metoda.Invoke(this, null);
					}
					catch
					{
						baza.ZamknijPolaczenie();
						throw;
					}
					if (wynik)
					{
						// The row is changed through Control.Invoke, which runs the delegate on
						// the UI thread and waits for it. The worker continues only after the flag
						// is set.
						this.Invoke((MethodInvoker)delegate { tabela["Wygenerowana"] = true; });
					}
				}

				// A generator can also set wymusZamkniecie, which ends the loop after the current
				// table with the connection closed.
				if (wymusZamkniecie)
				{
					baza.ZamknijPolaczenie();
					return;
				}
			}

			// When period 0 was created during generation, its start date is moved to the first
			// day of the year of the earliest date returned by KPKUPiC, unless that year is 1900
			// or earlier.
			if (zalozonoOkres0)
			{
				xokres = XOkresy.DajXOkres(0);
				// For example, an earliest date of 15 March 2019 passes the year 2019 to BoY.
				xokres.dataOd = BoY(KPKUPiC.DajPierwszaDate().Year);
				if (xokres.dataOd.Year > 1900)
					xokres.Modyfikuj();
			}
			baza.ZamknijPolaczenie();
		}

		private bool CzyIstniejeTabKonwersjiRdAnal()
		{
			// Only checks the loaded dataset for that table's name. True means the conversion
			// table was read in earlier, and nothing is queried from the database.
			return ds_TabeleMagic.Tables.Contains("KONWRDANALSYSLOW");
		}
	}

}
