// Designer part of the main window (the first commit has no designer file): the controls that
// GenerSQLMain*.cs declare and use, one tab per group of buttons, each button wired to its
// handler. Tab pages carry the names the constructor removes by key.
namespace Infra.GenerSQL
{
	partial class GenerSQLMain
	{
		/// <summary>
		/// Tworzy kontrolki okna.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tabeleCheck = new System.Windows.Forms.CheckedListBox();
			this.tabeleTechniczne = new System.Windows.Forms.CheckedListBox();
			this.wiatrak = new System.Windows.Forms.ProgressBar();
			this.labelTabele = new System.Windows.Forms.Label();
			this.labelTechniczne = new System.Windows.Forms.Label();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.btnExit = new System.Windows.Forms.Button();
			this.folderDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.filtr = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lLicznik = new System.Windows.Forms.Label();
			this.lPlik = new System.Windows.Forms.Label();
			this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.procedury = new System.Windows.Forms.TabPage();
			this.widoki = new System.Windows.Forms.TabPage();
			this.dodajDane = new System.Windows.Forms.TabPage();
			this.infraPl = new System.Windows.Forms.TabPage();
			this.obcaBaza = new System.Windows.Forms.TabPage();
			this.tabInfra = new System.Windows.Forms.TabPage();
			this.faktNaprawa = new System.Windows.Forms.TabPage();
			this.AmorUtility = new System.Windows.Forms.TabPage();
			this.FKUtility = new System.Windows.Forms.TabPage();
			this.generuj = new System.Windows.Forms.Button();
			this.usun = new System.Windows.Forms.Button();
			this.zmien = new System.Windows.Forms.Button();
			this.export = new System.Windows.Forms.Button();
			this.import = new System.Windows.Forms.Button();
			this.ustawEI = new System.Windows.Forms.Button();
			this.wyczyscEI = new System.Windows.Forms.Button();
			this.zmienEI = new System.Windows.Forms.Button();
			this.btnDoXLS = new System.Windows.Forms.Button();
			this.btnBackup = new System.Windows.Forms.Button();
			this.btnRestore = new System.Windows.Forms.Button();
			this.btnUsunTabele = new System.Windows.Forms.Button();
			this.btnStruktura = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.dajTypy = new System.Windows.Forms.Button();
			this.drukujLog = new System.Windows.Forms.Button();
			this.drukujLogPracowniczy = new System.Windows.Forms.Button();
			this.sprPola = new System.Windows.Forms.Button();
			this.dajPola = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button6 = new System.Windows.Forms.Button();
			this.btnLista = new System.Windows.Forms.Button();
			this.bBrowse = new System.Windows.Forms.Button();
			this.btnDefProc = new System.Windows.Forms.Button();
			this.btnUstaw = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.btnStrukturaWidokow = new System.Windows.Forms.Button();
			this.dane = new System.Windows.Forms.Button();
			this.dajDane = new System.Windows.Forms.Button();
			this.wszyskieOkresy = new System.Windows.Forms.Button();
			this.daneDoWS = new System.Windows.Forms.Button();
			this.wykonajKomendeSQL = new System.Windows.Forms.Button();
			this.importGrupowy = new System.Windows.Forms.Button();
			this.importMagic = new System.Windows.Forms.Button();
			this.wlaczNetwSQL = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.dajHasloPracownik = new System.Windows.Forms.Button();
			this.zalozKontoKontrahenta = new System.Windows.Forms.Button();
			this.dajLogEUslugi = new System.Windows.Forms.Button();
			this.dajLogEpodatnik = new System.Windows.Forms.Button();
			this.ksiegi = new System.Windows.Forms.Button();
			this.zapiszKsiegi = new System.Windows.Forms.Button();
			this.obcaBazaZalozPlikINFRA = new System.Windows.Forms.Button();
			this.obcaBazaGenerujTriggery = new System.Windows.Forms.Button();
			this.obcaBazaUsunTriggery = new System.Windows.Forms.Button();
			this.obcaBazaUsunPlikINFRA = new System.Windows.Forms.Button();
			this.btnZapiszBackup = new System.Windows.Forms.Button();
			this.btnWczytajBackup = new System.Windows.Forms.Button();
			this.btnKPZmianaNrUmowy = new System.Windows.Forms.Button();
			this.btnUmZlecUmPrace = new System.Windows.Forms.Button();
			this.btnDobroFiz = new System.Windows.Forms.Button();
			this.btnDobroUmys = new System.Windows.Forms.Button();
			this.btnPrzenumerujNrEwid = new System.Windows.Forms.Button();
			this.btnUzgodnijAbsencje = new System.Windows.Forms.Button();
			this.button7 = new System.Windows.Forms.Button();
			this.btnFAWZ = new System.Windows.Forms.Button();
			this.btnUstawAll1 = new System.Windows.Forms.Button();
			this.btnNowaZExcela = new System.Windows.Forms.Button();
			this.btnFKUtilAnal = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
			this.tabControl.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			//
			// panel1
			//
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.filtr);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(904, 32);
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 9);
			this.label1.Name = "label1";
			this.label1.Text = "Filtr:";
			//
			// filtr
			//
			this.filtr.Location = new System.Drawing.Point(48, 6);
			this.filtr.Name = "filtr";
			this.filtr.Size = new System.Drawing.Size(200, 20);
			this.filtr.TextChanged += new System.EventHandler(this.filtr_TextChanged);
			//
			// panel2
			//
			this.panel2.Controls.Add(this.labelTabele);
			this.panel2.Controls.Add(this.labelTechniczne);
			this.panel2.Controls.Add(this.tabeleCheck);
			this.panel2.Controls.Add(this.tabeleTechniczne);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(572, 500);
			//
			// labelTabele
			//
			this.labelTabele.AutoSize = true;
			this.labelTabele.Location = new System.Drawing.Point(8, 4);
			this.labelTabele.Name = "labelTabele";
			this.labelTabele.Text = "Tabele podstawowe";
			//
			// labelTechniczne
			//
			this.labelTechniczne.AutoSize = true;
			this.labelTechniczne.Location = new System.Drawing.Point(389, 4);
			this.labelTechniczne.Name = "labelTechniczne";
			this.labelTechniczne.Text = "Tabele techniczne";
			//
			// tabeleCheck
			//
			this.tabeleCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.tabeleCheck.CheckOnClick = true;
			this.tabeleCheck.Location = new System.Drawing.Point(8, 22);
			this.tabeleCheck.Name = "tabeleCheck";
			this.tabeleCheck.Size = new System.Drawing.Size(375, 469);
			//
			// tabeleTechniczne
			//
			this.tabeleTechniczne.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.tabeleTechniczne.CheckOnClick = true;
			this.tabeleTechniczne.Location = new System.Drawing.Point(389, 22);
			this.tabeleTechniczne.Name = "tabeleTechniczne";
			this.tabeleTechniczne.Size = new System.Drawing.Size(175, 469);
			//
			// panel3
			//
			this.panel3.Controls.Add(this.wiatrak);
			this.panel3.Controls.Add(this.lPlik);
			this.panel3.Controls.Add(this.lLicznik);
			this.panel3.Controls.Add(this.btnExit);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(904, 40);
			//
			// wiatrak
			//
			this.wiatrak.Location = new System.Drawing.Point(8, 9);
			this.wiatrak.Name = "wiatrak";
			this.wiatrak.Size = new System.Drawing.Size(375, 20);
			this.wiatrak.Visible = false;
			//
			// lPlik
			//
			this.lPlik.AutoSize = true;
			this.lPlik.Location = new System.Drawing.Point(392, 12);
			this.lPlik.Name = "lPlik";
			this.lPlik.Visible = false;
			//
			// lLicznik
			//
			this.lLicznik.AutoSize = true;
			this.lLicznik.Location = new System.Drawing.Point(600, 12);
			this.lLicznik.Name = "lLicznik";
			this.lLicznik.Visible = false;
			//
			// btnExit
			//
			this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExit.Location = new System.Drawing.Point(800, 7);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(96, 25);
			this.btnExit.Text = "Zakończ";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			//
			// tabControl
			//
			this.tabControl.Controls.Add(this.tabPage1);
			this.tabControl.Controls.Add(this.tabPage2);
			this.tabControl.Controls.Add(this.tabPage3);
			this.tabControl.Controls.Add(this.tabPage4);
			this.tabControl.Controls.Add(this.tabPage5);
			this.tabControl.Controls.Add(this.procedury);
			this.tabControl.Controls.Add(this.widoki);
			this.tabControl.Controls.Add(this.dodajDane);
			this.tabControl.Controls.Add(this.infraPl);
			this.tabControl.Controls.Add(this.obcaBaza);
			this.tabControl.Controls.Add(this.tabInfra);
			this.tabControl.Controls.Add(this.faktNaprawa);
			this.tabControl.Controls.Add(this.AmorUtility);
			this.tabControl.Controls.Add(this.FKUtility);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Multiline = true;
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			//
			// tabPage1
			//
			this.tabPage1.Controls.Add(this.generuj);
			this.tabPage1.Controls.Add(this.usun);
			this.tabPage1.Controls.Add(this.zmien);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Text = "Log";
			this.tabPage1.UseVisualStyleBackColor = true;
			//
			// generuj
			//
			this.generuj.Location = new System.Drawing.Point(12, 12);
			this.generuj.Name = "generuj";
			this.generuj.Size = new System.Drawing.Size(290, 25);
			this.generuj.Text = "Generuj log";
			this.generuj.Click += new System.EventHandler(this.generuj_Click);
			//
			// usun
			//
			this.usun.Location = new System.Drawing.Point(12, 43);
			this.usun.Name = "usun";
			this.usun.Size = new System.Drawing.Size(290, 25);
			this.usun.Text = "Usuń log i triggery";
			this.usun.Click += new System.EventHandler(this.usun_Click);
			//
			// zmien
			//
			this.zmien.Location = new System.Drawing.Point(12, 74);
			this.zmien.Name = "zmien";
			this.zmien.Size = new System.Drawing.Size(290, 25);
			this.zmien.Text = "Odwróć zaznaczenie";
			this.zmien.Click += new System.EventHandler(this.zmien_Click);
			//
			// tabPage2
			//
			this.tabPage2.Controls.Add(this.export);
			this.tabPage2.Controls.Add(this.import);
			this.tabPage2.Controls.Add(this.ustawEI);
			this.tabPage2.Controls.Add(this.wyczyscEI);
			this.tabPage2.Controls.Add(this.zmienEI);
			this.tabPage2.Controls.Add(this.btnDoXLS);
			this.tabPage2.Controls.Add(this.btnBackup);
			this.tabPage2.Controls.Add(this.btnRestore);
			this.tabPage2.Controls.Add(this.btnUsunTabele);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Text = "Eksport / import";
			this.tabPage2.UseVisualStyleBackColor = true;
			//
			// export
			//
			this.export.Location = new System.Drawing.Point(12, 12);
			this.export.Name = "export";
			this.export.Size = new System.Drawing.Size(290, 25);
			this.export.Text = "Eksport do plików";
			this.export.Click += new System.EventHandler(this.export_Click);
			//
			// import
			//
			this.import.Location = new System.Drawing.Point(12, 43);
			this.import.Name = "import";
			this.import.Size = new System.Drawing.Size(290, 25);
			this.import.Text = "Import z plików";
			this.import.Click += new System.EventHandler(this.import_Click);
			//
			// ustawEI
			//
			this.ustawEI.Location = new System.Drawing.Point(12, 74);
			this.ustawEI.Name = "ustawEI";
			this.ustawEI.Size = new System.Drawing.Size(290, 25);
			this.ustawEI.Text = "Zaznacz wszystkie";
			this.ustawEI.Click += new System.EventHandler(this.ustawEI_Click);
			//
			// wyczyscEI
			//
			this.wyczyscEI.Location = new System.Drawing.Point(12, 105);
			this.wyczyscEI.Name = "wyczyscEI";
			this.wyczyscEI.Size = new System.Drawing.Size(290, 25);
			this.wyczyscEI.Text = "Wyczyść zaznaczenie";
			this.wyczyscEI.Click += new System.EventHandler(this.wyczyscEI_Click);
			//
			// zmienEI
			//
			this.zmienEI.Location = new System.Drawing.Point(12, 136);
			this.zmienEI.Name = "zmienEI";
			this.zmienEI.Size = new System.Drawing.Size(290, 25);
			this.zmienEI.Text = "Odwróć zaznaczenie";
			this.zmienEI.Click += new System.EventHandler(this.zmienEI_Click);
			//
			// btnDoXLS
			//
			this.btnDoXLS.Location = new System.Drawing.Point(12, 167);
			this.btnDoXLS.Name = "btnDoXLS";
			this.btnDoXLS.Size = new System.Drawing.Size(290, 25);
			this.btnDoXLS.Text = "Eksport do XLS";
			this.btnDoXLS.Click += new System.EventHandler(this.btnDoXLS_Click);
			//
			// btnBackup
			//
			this.btnBackup.Location = new System.Drawing.Point(12, 198);
			this.btnBackup.Name = "btnBackup";
			this.btnBackup.Size = new System.Drawing.Size(290, 25);
			this.btnBackup.Text = "Kopia bazy";
			this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
			//
			// btnRestore
			//
			this.btnRestore.Location = new System.Drawing.Point(12, 229);
			this.btnRestore.Name = "btnRestore";
			this.btnRestore.Size = new System.Drawing.Size(290, 25);
			this.btnRestore.Text = "Odtwórz bazę z kopii";
			this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
			//
			// btnUsunTabele
			//
			this.btnUsunTabele.Location = new System.Drawing.Point(12, 260);
			this.btnUsunTabele.Name = "btnUsunTabele";
			this.btnUsunTabele.Size = new System.Drawing.Size(290, 25);
			this.btnUsunTabele.Text = "Usuń zaznaczone tabele";
			this.btnUsunTabele.Visible = false;
			this.btnUsunTabele.Click += new System.EventHandler(this.btnUsunTabele_Click);
			//
			// tabPage3
			//
			this.tabPage3.Controls.Add(this.btnStruktura);
			this.tabPage3.Controls.Add(this.button1);
			this.tabPage3.Controls.Add(this.dajTypy);
			this.tabPage3.Controls.Add(this.drukujLog);
			this.tabPage3.Controls.Add(this.drukujLogPracowniczy);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Text = "Struktura";
			this.tabPage3.UseVisualStyleBackColor = true;
			//
			// btnStruktura
			//
			this.btnStruktura.Location = new System.Drawing.Point(12, 12);
			this.btnStruktura.Name = "btnStruktura";
			this.btnStruktura.Size = new System.Drawing.Size(290, 25);
			this.btnStruktura.Text = "Struktura tabel";
			this.btnStruktura.Click += new System.EventHandler(this.btnStruktura_Click);
			//
			// button1
			//
			this.button1.Location = new System.Drawing.Point(12, 43);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(290, 25);
			this.button1.Text = "Odwróć zaznaczenie";
			this.button1.Click += new System.EventHandler(this.zmien_Click);
			//
			// dajTypy
			//
			this.dajTypy.Location = new System.Drawing.Point(12, 74);
			this.dajTypy.Name = "dajTypy";
			this.dajTypy.Size = new System.Drawing.Size(290, 25);
			this.dajTypy.Text = "Lista typów";
			this.dajTypy.Click += new System.EventHandler(this.dajTypy_Click);
			//
			// drukujLog
			//
			this.drukujLog.Location = new System.Drawing.Point(12, 105);
			this.drukujLog.Name = "drukujLog";
			this.drukujLog.Size = new System.Drawing.Size(290, 25);
			this.drukujLog.Text = "Raport logu";
			this.drukujLog.Click += new System.EventHandler(this.drukujLog_Click);
			//
			// drukujLogPracowniczy
			//
			this.drukujLogPracowniczy.Location = new System.Drawing.Point(12, 136);
			this.drukujLogPracowniczy.Name = "drukujLogPracowniczy";
			this.drukujLogPracowniczy.Size = new System.Drawing.Size(290, 25);
			this.drukujLogPracowniczy.Text = "Raport logu pracowników";
			this.drukujLogPracowniczy.Click += new System.EventHandler(this.drukujLogPracowniczy_Click);
			//
			// tabPage4
			//
			this.tabPage4.Controls.Add(this.sprPola);
			this.tabPage4.Controls.Add(this.dajPola);
			this.tabPage4.Controls.Add(this.button2);
			this.tabPage4.Controls.Add(this.button6);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage4.Text = "Pola";
			this.tabPage4.UseVisualStyleBackColor = true;
			//
			// sprPola
			//
			this.sprPola.Location = new System.Drawing.Point(12, 12);
			this.sprPola.Name = "sprPola";
			this.sprPola.Size = new System.Drawing.Size(290, 25);
			this.sprPola.Text = "Historia zmian pól";
			this.sprPola.Click += new System.EventHandler(this.sprPola_Click);
			//
			// dajPola
			//
			this.dajPola.Location = new System.Drawing.Point(12, 43);
			this.dajPola.Name = "dajPola";
			this.dajPola.Size = new System.Drawing.Size(290, 25);
			this.dajPola.Text = "Pola tabel";
			this.dajPola.Click += new System.EventHandler(this.dajPola_Click);
			//
			// button2
			//
			this.button2.Location = new System.Drawing.Point(12, 74);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(290, 25);
			this.button2.Text = "Wybrane pola w bazie";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			//
			// button6
			//
			this.button6.Location = new System.Drawing.Point(12, 105);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(290, 25);
			this.button6.Text = "Kolumny o rozmiarze 30";
			this.button6.Click += new System.EventHandler(this.button6_Click);
			//
			// tabPage5
			//
			this.tabPage5.Controls.Add(this.btnLista);
			this.tabPage5.Controls.Add(this.bBrowse);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage5.Text = "Przegląd";
			this.tabPage5.UseVisualStyleBackColor = true;
			//
			// btnLista
			//
			this.btnLista.Location = new System.Drawing.Point(12, 12);
			this.btnLista.Name = "btnLista";
			this.btnLista.Size = new System.Drawing.Size(290, 25);
			this.btnLista.Text = "Lista tabel";
			this.btnLista.Click += new System.EventHandler(this.btnLista_Click);
			//
			// bBrowse
			//
			this.bBrowse.Location = new System.Drawing.Point(12, 43);
			this.bBrowse.Name = "bBrowse";
			this.bBrowse.Size = new System.Drawing.Size(290, 25);
			this.bBrowse.Text = "Przeglądaj tabelę";
			this.bBrowse.Click += new System.EventHandler(this.bBrowse_Click);
			//
			// procedury
			//
			this.procedury.Controls.Add(this.btnDefProc);
			this.procedury.Controls.Add(this.btnUstaw);
			this.procedury.Controls.Add(this.button4);
			this.procedury.Name = "procedury";
			this.procedury.Padding = new System.Windows.Forms.Padding(3);
			this.procedury.Text = "Procedury";
			this.procedury.UseVisualStyleBackColor = true;
			//
			// btnDefProc
			//
			this.btnDefProc.Location = new System.Drawing.Point(12, 12);
			this.btnDefProc.Name = "btnDefProc";
			this.btnDefProc.Size = new System.Drawing.Size(290, 25);
			this.btnDefProc.Text = "Definicje procedur";
			this.btnDefProc.Click += new System.EventHandler(this.btnDefProc_Click);
			//
			// btnUstaw
			//
			this.btnUstaw.Location = new System.Drawing.Point(12, 43);
			this.btnUstaw.Name = "btnUstaw";
			this.btnUstaw.Size = new System.Drawing.Size(290, 25);
			this.btnUstaw.Text = "Zaznacz (bez dt_)";
			this.btnUstaw.Click += new System.EventHandler(this.button5_Click);
			//
			// button4
			//
			this.button4.Location = new System.Drawing.Point(12, 74);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(290, 25);
			this.button4.Text = "Odwróć zaznaczenie";
			this.button4.Click += new System.EventHandler(this.zmien_Click);
			//
			// widoki
			//
			this.widoki.Controls.Add(this.button5);
			this.widoki.Controls.Add(this.btnStrukturaWidokow);
			this.widoki.Name = "widoki";
			this.widoki.Padding = new System.Windows.Forms.Padding(3);
			this.widoki.Text = "Widoki";
			this.widoki.UseVisualStyleBackColor = true;
			//
			// button5
			//
			this.button5.Location = new System.Drawing.Point(12, 12);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(290, 25);
			this.button5.Text = "Przeglądaj widok";
			this.button5.Click += new System.EventHandler(this.button5_Click_1);
			//
			// btnStrukturaWidokow
			//
			this.btnStrukturaWidokow.Location = new System.Drawing.Point(12, 43);
			this.btnStrukturaWidokow.Name = "btnStrukturaWidokow";
			this.btnStrukturaWidokow.Size = new System.Drawing.Size(290, 25);
			this.btnStrukturaWidokow.Text = "Struktura widoków";
			this.btnStrukturaWidokow.Click += new System.EventHandler(this.btnStrukturaWidokow_Click);
			//
			// dodajDane
			//
			this.dodajDane.Controls.Add(this.dane);
			this.dodajDane.Controls.Add(this.dajDane);
			this.dodajDane.Controls.Add(this.wszyskieOkresy);
			this.dodajDane.Controls.Add(this.daneDoWS);
			this.dodajDane.Controls.Add(this.wykonajKomendeSQL);
			this.dodajDane.Controls.Add(this.importGrupowy);
			this.dodajDane.Controls.Add(this.importMagic);
			this.dodajDane.Controls.Add(this.wlaczNetwSQL);
			this.dodajDane.Controls.Add(this.button3);
			this.dodajDane.Name = "dodajDane";
			this.dodajDane.Padding = new System.Windows.Forms.Padding(3);
			this.dodajDane.Text = "Dane";
			this.dodajDane.UseVisualStyleBackColor = true;
			//
			// dane
			//
			this.dane.Location = new System.Drawing.Point(12, 12);
			this.dane.Name = "dane";
			this.dane.Size = new System.Drawing.Size(290, 25);
			this.dane.Text = "Dane instalacyjne (lokalne)";
			this.dane.Click += new System.EventHandler(this.dane_Click);
			//
			// dajDane
			//
			this.dajDane.Location = new System.Drawing.Point(12, 43);
			this.dajDane.Name = "dajDane";
			this.dajDane.Size = new System.Drawing.Size(290, 25);
			this.dajDane.Text = "Dane instalacyjne z usługi";
			this.dajDane.Click += new System.EventHandler(this.dajDane_Click);
			//
			// wszyskieOkresy
			//
			this.wszyskieOkresy.Location = new System.Drawing.Point(12, 74);
			this.wszyskieOkresy.Name = "wszyskieOkresy";
			this.wszyskieOkresy.Size = new System.Drawing.Size(290, 25);
			this.wszyskieOkresy.Text = "Dane instalacyjne - wszystkie okresy";
			this.wszyskieOkresy.Click += new System.EventHandler(this.wszyskieOkresy_Click);
			//
			// daneDoWS
			//
			this.daneDoWS.Location = new System.Drawing.Point(12, 105);
			this.daneDoWS.Name = "daneDoWS";
			this.daneDoWS.Size = new System.Drawing.Size(290, 25);
			this.daneDoWS.Text = "Nowe dane do usługi";
			this.daneDoWS.Click += new System.EventHandler(this.pkd_Click);
			//
			// wykonajKomendeSQL
			//
			this.wykonajKomendeSQL.Location = new System.Drawing.Point(12, 136);
			this.wykonajKomendeSQL.Name = "wykonajKomendeSQL";
			this.wykonajKomendeSQL.Size = new System.Drawing.Size(290, 25);
			this.wykonajKomendeSQL.Text = "Wykonaj komendę w bazie klienta";
			this.wykonajKomendeSQL.Click += new System.EventHandler(this.wykonajKomendeSQL_Click);
			//
			// importGrupowy
			//
			this.importGrupowy.Location = new System.Drawing.Point(12, 167);
			this.importGrupowy.Name = "importGrupowy";
			this.importGrupowy.Size = new System.Drawing.Size(290, 25);
			this.importGrupowy.Text = "Import grupowy z pliku TXT";
			this.importGrupowy.Click += new System.EventHandler(this.importGrupowy_Click);
			//
			// importMagic
			//
			this.importMagic.Location = new System.Drawing.Point(12, 198);
			this.importMagic.Name = "importMagic";
			this.importMagic.Size = new System.Drawing.Size(290, 25);
			this.importMagic.Text = "Import z arkusza magicznego";
			this.importMagic.Click += new System.EventHandler(this.importMagic_Click);
			//
			// wlaczNetwSQL
			//
			this.wlaczNetwSQL.Location = new System.Drawing.Point(12, 229);
			this.wlaczNetwSQL.Name = "wlaczNetwSQL";
			this.wlaczNetwSQL.Size = new System.Drawing.Size(290, 25);
			this.wlaczNetwSQL.Text = "Włącz .NET w SQL";
			this.wlaczNetwSQL.Click += new System.EventHandler(this.wlaczNetwSQL_Click);
			//
			// button3
			//
			this.button3.Location = new System.Drawing.Point(12, 260);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(290, 25);
			this.button3.Text = "Test funkcji";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			//
			// infraPl
			//
			this.infraPl.Controls.Add(this.dajHasloPracownik);
			this.infraPl.Controls.Add(this.zalozKontoKontrahenta);
			this.infraPl.Controls.Add(this.dajLogEUslugi);
			this.infraPl.Controls.Add(this.dajLogEpodatnik);
			this.infraPl.Controls.Add(this.ksiegi);
			this.infraPl.Controls.Add(this.zapiszKsiegi);
			this.infraPl.Name = "infraPl";
			this.infraPl.Padding = new System.Windows.Forms.Padding(3);
			this.infraPl.Text = "INFRA.pl";
			this.infraPl.UseVisualStyleBackColor = true;
			//
			// dajHasloPracownik
			//
			this.dajHasloPracownik.Location = new System.Drawing.Point(12, 12);
			this.dajHasloPracownik.Name = "dajHasloPracownik";
			this.dajHasloPracownik.Size = new System.Drawing.Size(290, 25);
			this.dajHasloPracownik.Text = "Hasło pracownika";
			this.dajHasloPracownik.Click += new System.EventHandler(this.dajHasloPracownik_Click);
			//
			// zalozKontoKontrahenta
			//
			this.zalozKontoKontrahenta.Location = new System.Drawing.Point(12, 43);
			this.zalozKontoKontrahenta.Name = "zalozKontoKontrahenta";
			this.zalozKontoKontrahenta.Size = new System.Drawing.Size(290, 25);
			this.zalozKontoKontrahenta.Text = "Załóż konto kontrahenta";
			this.zalozKontoKontrahenta.Click += new System.EventHandler(this.zalozKontoKontrahenta_Click);
			//
			// dajLogEUslugi
			//
			this.dajLogEUslugi.Location = new System.Drawing.Point(12, 74);
			this.dajLogEUslugi.Name = "dajLogEUslugi";
			this.dajLogEUslugi.Size = new System.Drawing.Size(290, 25);
			this.dajLogEUslugi.Text = "Log e-usług";
			this.dajLogEUslugi.Click += new System.EventHandler(this.dajLogEUslugi_Click);
			//
			// dajLogEpodatnik
			//
			this.dajLogEpodatnik.Location = new System.Drawing.Point(12, 105);
			this.dajLogEpodatnik.Name = "dajLogEpodatnik";
			this.dajLogEpodatnik.Size = new System.Drawing.Size(290, 25);
			this.dajLogEpodatnik.Text = "Log e-Podatnika";
			this.dajLogEpodatnik.Click += new System.EventHandler(this.dajLogEpodatnik_Click);
			//
			// ksiegi
			//
			this.ksiegi.Location = new System.Drawing.Point(12, 136);
			this.ksiegi.Name = "ksiegi";
			this.ksiegi.Size = new System.Drawing.Size(290, 25);
			this.ksiegi.Text = "Lista kontrahentów";
			this.ksiegi.Click += new System.EventHandler(this.ksiegi_Click);
			//
			// zapiszKsiegi
			//
			this.zapiszKsiegi.Location = new System.Drawing.Point(12, 167);
			this.zapiszKsiegi.Name = "zapiszKsiegi";
			this.zapiszKsiegi.Size = new System.Drawing.Size(290, 25);
			this.zapiszKsiegi.Text = "Zapisz księgi";
			this.zapiszKsiegi.Click += new System.EventHandler(this.zapiszKsiegi_Click);
			//
			// obcaBaza
			//
			this.obcaBaza.Controls.Add(this.obcaBazaZalozPlikINFRA);
			this.obcaBaza.Controls.Add(this.obcaBazaGenerujTriggery);
			this.obcaBaza.Controls.Add(this.obcaBazaUsunTriggery);
			this.obcaBaza.Controls.Add(this.obcaBazaUsunPlikINFRA);
			this.obcaBaza.Name = "obcaBaza";
			this.obcaBaza.Padding = new System.Windows.Forms.Padding(3);
			this.obcaBaza.Text = "Obca baza";
			this.obcaBaza.UseVisualStyleBackColor = true;
			//
			// obcaBazaZalozPlikINFRA
			//
			this.obcaBazaZalozPlikINFRA.Location = new System.Drawing.Point(12, 12);
			this.obcaBazaZalozPlikINFRA.Name = "obcaBazaZalozPlikINFRA";
			this.obcaBazaZalozPlikINFRA.Size = new System.Drawing.Size(290, 25);
			this.obcaBazaZalozPlikINFRA.Text = "Załóż INFRALog";
			this.obcaBazaZalozPlikINFRA.Click += new System.EventHandler(this.obcaBazaZalozPlikINFRA_Click);
			//
			// obcaBazaGenerujTriggery
			//
			this.obcaBazaGenerujTriggery.Location = new System.Drawing.Point(12, 43);
			this.obcaBazaGenerujTriggery.Name = "obcaBazaGenerujTriggery";
			this.obcaBazaGenerujTriggery.Size = new System.Drawing.Size(290, 25);
			this.obcaBazaGenerujTriggery.Text = "Generuj triggery";
			this.obcaBazaGenerujTriggery.Click += new System.EventHandler(this.obcaBazaGenerujTriggery_Click);
			//
			// obcaBazaUsunTriggery
			//
			this.obcaBazaUsunTriggery.Location = new System.Drawing.Point(12, 74);
			this.obcaBazaUsunTriggery.Name = "obcaBazaUsunTriggery";
			this.obcaBazaUsunTriggery.Size = new System.Drawing.Size(290, 25);
			this.obcaBazaUsunTriggery.Text = "Usuń triggery";
			this.obcaBazaUsunTriggery.Click += new System.EventHandler(this.obcaBazaUsunTriggery_Click);
			//
			// obcaBazaUsunPlikINFRA
			//
			this.obcaBazaUsunPlikINFRA.Location = new System.Drawing.Point(12, 105);
			this.obcaBazaUsunPlikINFRA.Name = "obcaBazaUsunPlikINFRA";
			this.obcaBazaUsunPlikINFRA.Size = new System.Drawing.Size(290, 25);
			this.obcaBazaUsunPlikINFRA.Text = "Usuń INFRALog";
			this.obcaBazaUsunPlikINFRA.Click += new System.EventHandler(this.obcaBazaUsunPlikINFRA_Click);
			//
			// tabInfra
			//
			this.tabInfra.Controls.Add(this.btnZapiszBackup);
			this.tabInfra.Controls.Add(this.btnWczytajBackup);
			this.tabInfra.Controls.Add(this.btnKPZmianaNrUmowy);
			this.tabInfra.Controls.Add(this.btnUmZlecUmPrace);
			this.tabInfra.Controls.Add(this.btnDobroFiz);
			this.tabInfra.Controls.Add(this.btnDobroUmys);
			this.tabInfra.Controls.Add(this.btnPrzenumerujNrEwid);
			this.tabInfra.Controls.Add(this.btnUzgodnijAbsencje);
			this.tabInfra.Controls.Add(this.button7);
			this.tabInfra.Name = "tabInfra";
			this.tabInfra.Padding = new System.Windows.Forms.Padding(3);
			this.tabInfra.Text = "Infra";
			this.tabInfra.UseVisualStyleBackColor = true;
			//
			// btnZapiszBackup
			//
			this.btnZapiszBackup.Location = new System.Drawing.Point(12, 12);
			this.btnZapiszBackup.Name = "btnZapiszBackup";
			this.btnZapiszBackup.Size = new System.Drawing.Size(290, 25);
			this.btnZapiszBackup.Text = "Zapisz wzorce do plików";
			this.btnZapiszBackup.Click += new System.EventHandler(this.btnZapiszBackup_Click);
			//
			// btnWczytajBackup
			//
			this.btnWczytajBackup.Location = new System.Drawing.Point(12, 43);
			this.btnWczytajBackup.Name = "btnWczytajBackup";
			this.btnWczytajBackup.Size = new System.Drawing.Size(290, 25);
			this.btnWczytajBackup.Text = "Wczytaj wzorce z plików";
			this.btnWczytajBackup.Click += new System.EventHandler(this.btnWczytajBackup_Click);
			//
			// btnKPZmianaNrUmowy
			//
			this.btnKPZmianaNrUmowy.Location = new System.Drawing.Point(12, 74);
			this.btnKPZmianaNrUmowy.Name = "btnKPZmianaNrUmowy";
			this.btnKPZmianaNrUmowy.Size = new System.Drawing.Size(290, 25);
			this.btnKPZmianaNrUmowy.Text = "Zmiana nr umowy";
			this.btnKPZmianaNrUmowy.Click += new System.EventHandler(this.btnKPZmianaNrUmowy_Click);
			//
			// btnUmZlecUmPrace
			//
			this.btnUmZlecUmPrace.Location = new System.Drawing.Point(12, 105);
			this.btnUmZlecUmPrace.Name = "btnUmZlecUmPrace";
			this.btnUmZlecUmPrace.Size = new System.Drawing.Size(290, 25);
			this.btnUmZlecUmPrace.Text = "Umowy zlecenia - umowy o pracę";
			this.btnUmZlecUmPrace.Click += new System.EventHandler(this.btnUmZlecUmPrace_Click);
			//
			// btnDobroFiz
			//
			this.btnDobroFiz.Location = new System.Drawing.Point(12, 136);
			this.btnDobroFiz.Name = "btnDobroFiz";
			this.btnDobroFiz.Size = new System.Drawing.Size(290, 25);
			this.btnDobroFiz.Text = "Pobierz z DBF - fizyczni";
			this.btnDobroFiz.Click += new System.EventHandler(this.btnDobroFiz_Click);
			//
			// btnDobroUmys
			//
			this.btnDobroUmys.Location = new System.Drawing.Point(12, 167);
			this.btnDobroUmys.Name = "btnDobroUmys";
			this.btnDobroUmys.Size = new System.Drawing.Size(290, 25);
			this.btnDobroUmys.Text = "Pobierz z DBF - umowy zlecenia";
			this.btnDobroUmys.Click += new System.EventHandler(this.btnDobroUmys_Click);
			//
			// btnPrzenumerujNrEwid
			//
			this.btnPrzenumerujNrEwid.Location = new System.Drawing.Point(12, 198);
			this.btnPrzenumerujNrEwid.Name = "btnPrzenumerujNrEwid";
			this.btnPrzenumerujNrEwid.Size = new System.Drawing.Size(290, 25);
			this.btnPrzenumerujNrEwid.Text = "Przenumeruj pracowników";
			this.btnPrzenumerujNrEwid.Click += new System.EventHandler(this.btnPrzenumerujNrEwid_Click);
			//
			// btnUzgodnijAbsencje
			//
			this.btnUzgodnijAbsencje.Location = new System.Drawing.Point(12, 229);
			this.btnUzgodnijAbsencje.Name = "btnUzgodnijAbsencje";
			this.btnUzgodnijAbsencje.Size = new System.Drawing.Size(290, 25);
			this.btnUzgodnijAbsencje.Text = "Uzgodnij absencje";
			this.btnUzgodnijAbsencje.Click += new System.EventHandler(this.btnUzgodnijAbsencje_Click);
			//
			// button7
			//
			this.button7.Location = new System.Drawing.Point(12, 260);
			this.button7.Name = "button7";
			this.button7.Size = new System.Drawing.Size(290, 25);
			this.button7.Text = "Kontrahenci: miejscowości z SlAnalSPO";
			this.button7.Click += new System.EventHandler(this.button7_Click);
			//
			// faktNaprawa
			//
			this.faktNaprawa.Controls.Add(this.btnFAWZ);
			this.faktNaprawa.Controls.Add(this.btnUstawAll1);
			this.faktNaprawa.Name = "faktNaprawa";
			this.faktNaprawa.Padding = new System.Windows.Forms.Padding(3);
			this.faktNaprawa.Text = "Faktury";
			this.faktNaprawa.UseVisualStyleBackColor = true;
			//
			// btnFAWZ
			//
			this.btnFAWZ.Location = new System.Drawing.Point(12, 12);
			this.btnFAWZ.Name = "btnFAWZ";
			this.btnFAWZ.Size = new System.Drawing.Size(290, 25);
			this.btnFAWZ.Text = "Pozycje faktur z WZ";
			this.btnFAWZ.Click += new System.EventHandler(this.btnFAWZ_Click);
			//
			// btnUstawAll1
			//
			this.btnUstawAll1.Location = new System.Drawing.Point(12, 43);
			this.btnUstawAll1.Name = "btnUstawAll1";
			this.btnUstawAll1.Size = new System.Drawing.Size(290, 25);
			this.btnUstawAll1.Text = "Zaznacz wszystkie";
			this.btnUstawAll1.Click += new System.EventHandler(this.ustawEI_Click);
			//
			// AmorUtility
			//
			this.AmorUtility.Controls.Add(this.btnNowaZExcela);
			this.AmorUtility.Name = "AmorUtility";
			this.AmorUtility.Padding = new System.Windows.Forms.Padding(3);
			this.AmorUtility.Text = "Amortyzacja";
			this.AmorUtility.UseVisualStyleBackColor = true;
			//
			// btnNowaZExcela
			//
			this.btnNowaZExcela.Location = new System.Drawing.Point(12, 12);
			this.btnNowaZExcela.Name = "btnNowaZExcela";
			this.btnNowaZExcela.Size = new System.Drawing.Size(290, 25);
			this.btnNowaZExcela.Text = "Nowe środki z Excela";
			this.btnNowaZExcela.Click += new System.EventHandler(this.btnNowaZExcela_Click);
			//
			// FKUtility
			//
			this.FKUtility.Controls.Add(this.btnFKUtilAnal);
			this.FKUtility.Name = "FKUtility";
			this.FKUtility.Padding = new System.Windows.Forms.Padding(3);
			this.FKUtility.Text = "FK";
			this.FKUtility.UseVisualStyleBackColor = true;
			//
			// btnFKUtilAnal
			//
			this.btnFKUtilAnal.Location = new System.Drawing.Point(12, 12);
			this.btnFKUtilAnal.Name = "btnFKUtilAnal";
			this.btnFKUtilAnal.Size = new System.Drawing.Size(290, 25);
			this.btnFKUtilAnal.Text = "Analityki FK";
			this.btnFKUtilAnal.Click += new System.EventHandler(this.btnFKUtilAnal_Click);
			//
			// openFileDialog
			//
			this.openFileDialog.CheckFileExists = false;
			this.openFileDialog.FileName = "raport.txt";
			//
			// GenerSQLMain
			//
			// Wide enough for all tabs in one row: Mono leaves the first tab that overflows a row in that row, cut at the edge.
			this.ClientSize = new System.Drawing.Size(1424, 572);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel3);
			this.Name = "GenerSQLMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "GenerSQL";
			((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage4.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			this.procedury.ResumeLayout(false);
			this.widoki.ResumeLayout(false);
			this.dodajDane.ResumeLayout(false);
			this.infraPl.ResumeLayout(false);
			this.obcaBaza.ResumeLayout(false);
			this.tabInfra.ResumeLayout(false);
			this.faktNaprawa.ResumeLayout(false);
			this.AmorUtility.ResumeLayout(false);
			this.FKUtility.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
