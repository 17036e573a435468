/*
 * Sets up the main window and its database connection when the form is built. The command line
 * decides which tabs stay visible. The connection comes from one of three places: a file path
 * given as the first argument, a registry value when the program is run with the single argument
 * INFRA, or a .udl file in the startup folder (taken directly or chosen through the DajUDL
 * dialog). File sources are read for their third line, while the registry value is used as it is.
 * The opened connection feeds AnalizaBazySql, which feeds DajStringSQL, and only then is the table
 * list filled.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Infra.Narzedzia;
using System.IO;
using Microsoft.Win32;

using System.Collections.Generic;
using System.Security.Cryptography;

namespace Infra.GenerSQL
{
	public partial class GenerSQLMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckedListBox tabeleCheck;
		private Infra.Bazy.DostepBd baza;
		/// <summary>
		/// Holds a file path first and is later overwritten with the connection string read from
		/// that file, unless the registry string was chosen.
		/// </summary>
		private string connection;
		private Infra.Narzedzia.DajStringSQL dajStringSQL;
		/// <summary>
		/// Major and minor version numbers filled by DajWersjeBazy; a major above zero marks a
		/// recognised database version.
		/// </summary>
		private int wersjaLiczba1;
		private int wersjaLiczba2;
		private Infra.Narzedzia.AnalizaBazySql analBazy;
		private DefPolTabeli poleTabeli = new Infra.Narzedzia.DefPolTabeli();
		private ArrayList pola = new ArrayList();
		private ArrayList tabele = new ArrayList();
		private Infra.Narzedzia.KluczeObce kluczObcy = new Infra.Narzedzia.KluczeObce();
		private System.Collections.ArrayList kluczeObce = new ArrayList();
		private System.Windows.Forms.Button usun;
		private System.Windows.Forms.Button zmien;
		private System.Windows.Forms.CheckedListBox tabeleTechniczne;
		private System.Windows.Forms.ProgressBar wiatrak;
		private System.Windows.Forms.Label labelTabele;
		private System.Windows.Forms.Label labelTechniczne;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.Button generuj;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Button zmienEI;
		private System.Windows.Forms.Button ustawEI;
		private System.Windows.Forms.Button wyczyscEI;
		private System.Windows.Forms.Button export;
		private FolderBrowserDialog folderDialog;
		private System.Windows.Forms.Button import;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Button btnStruktura;
		private System.Windows.Forms.Button button1;
		private OpenFileDialog openFileDialog;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.Button sprPola;
		private System.Windows.Forms.Button dajPola;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.TabPage tabPage5;
		private System.Windows.Forms.TabPage procedury;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button btnDefProc;
		private System.Windows.Forms.Button btnUstaw;
		private System.Windows.Forms.Button btnLista;
		private System.Windows.Forms.Button bBrowse;
		private System.Windows.Forms.Button dajDane;
		private System.Windows.Forms.Button dane;
		private System.Windows.Forms.TabPage dodajDane;
		private System.Windows.Forms.Button daneDoWS;
		private System.Windows.Forms.Button wykonajKomendeSQL;
		private System.Windows.Forms.Button importGrupowy;
		/// <summary>
		/// Set from the version check: true only when a version above zero was found.
		/// </summary>
		private bool widzialneTabeleTechniczne;
		/// <summary>
		/// Static start-up flag: false after either early return in the constructor, true once a
		/// connection source was chosen.
		/// </summary>
		public static bool uruchom ;
		private System.Windows.Forms.TabPage infraPl;
		private System.Windows.Forms.Button dajHasloPracownik;
		private System.Windows.Forms.Button dajTypy;
        private System.Windows.Forms.Button importMagic;
		private System.Windows.Forms.Button button3;
        private Button zalozKontoKontrahenta;
        private Button dajLogEUslugi;
        private Button dajLogEpodatnik;
        private Button ksiegi;
        private Button zapiszKsiegi;
        /// <summary>
        /// True only when the program is run with exactly one argument equal to INFRA, in any
        /// letter case.
        /// </summary>
        public bool INFRA =false;
        private TabPage obcaBaza;
        private Button obcaBazaZalozPlikINFRA;
        private Button obcaBazaGenerujTriggery;
        private Button obcaBazaUsunTriggery;
        private Button obcaBazaUsunPlikINFRA;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private TextBox filtr;
        private Label label1;
        private TabPage widoki;
        private Button button5;
        private Button drukujLog;
        private Button drukujLogPracowniczy;
        private Label lLicznik;
        private Label lPlik;
        private Button wlaczNetwSQL;
        private Button wszyskieOkresy;
        private Button btnStrukturaWidokow;
        private Button btnDoXLS;
        private Button button6;
        private TabPage tabInfra;
        private Button btnZapiszBackup;
        private Button btnWczytajBackup;
        private Button btnBackup;
        private Button btnKPZmianaNrUmowy;
        private Button btnUmZlecUmPrace;
        private Button btnRestore;
        private BindingSource bindingSource1;
        private Button btnUsunTabele;
        private Button btnDobroFiz;
        private Button btnDobroUmys;
        private Button btnPrzenumerujNrEwid;
        private Button btnUzgodnijAbsencje;
        private TabPage faktNaprawa;
        private Button btnFAWZ;
        private Button btnUstawAll1;
        private Button button7;
        private TabPage AmorUtility;
        private Button btnNowaZExcela;
        private TabPage FKUtility;
        private Button btnFKUtilAnal;
        private System.ComponentModel.IContainer components;

		public GenerSQLMain()
		{
			InitializeComponent();
			folderDialog.SelectedPath = Application.StartupPath;

			// With the arguments "INFRA x" the INFRA flag stays false, so the restricted tabs are
			// removed. Because args[1] still reads INFRA, the .udl search below runs instead of
			// treating it as a path.
			string[] args = System.Environment.GetCommandLineArgs();
            //Jeżeli komenda zawiera INFRA, połączenie może pochodzić z rejestru
            INFRA = (args.Length == 2 && args[1].ToUpper() == "INFRA");
            string UDL = "";
            bool INFRAklucz = false;
            //ukryj zakładki wymagające Infra.mdf lub tabel techniczynych
            if (!INFRA)
            {
                // Pages are removed by their Name key, so renaming a page in the designer silently
                // keeps it visible.
                tabControl.TabPages.RemoveByKey("dodajDane");
                tabControl.TabPages.RemoveByKey("infraPl");
                tabControl.TabPages.RemoveByKey("obcaBaza");
                tabControl.TabPages.RemoveByKey("tabInfra");
                tabControl.TabPages.RemoveByKey("faktNaprawa");
                tabControl.TabPages.RemoveByKey("AmorUtility");
                tabControl.TabPages.RemoveByKey("FKUtility");
                btnBackup.Visible = false;
                btnRestore.Visible = false;
            }
            else btnUsunTabele.Visible = true;
			// Any other first argument is taken as the path of a connection file, read below, and
			// no dialog is shown.
			if (args.Length>1 && args[1].ToUpper() != "INFRA")
			{
				connection = args[1];
				uruchom = true;
			}
			else 
			{
				DirectoryInfo katalog;
				FileInfo[] plikiUDL;
				try {
                    //jeżeli INFRA pobierz połączenie z rejestru
					if(INFRA)
					{
						// A missing key leaves UDL empty. A missing ConnStr value makes GetValue
						// return null, so ToString throws and the empty catch also leaves UDL
						// empty.
						RegistryKey k1 = Registry.CurrentUser.OpenSubKey("Software\\INFRA\\Obiadek");
						if(k1!=null)
						{
							UDL = k1.GetValue("ConnStr").ToString();
						}
					}
				}
				catch {}
				// The .udl search runs even when a registry string was found, so both sources can
				// be offered in the dialog.
				katalog = new DirectoryInfo(Application.StartupPath);
				plikiUDL = katalog.GetFiles("*.udl");
				// Start-up stops only when neither source exists; the return leaves baza, analBazy
				// and dajStringSQL null.
				if (plikiUDL.Length == 0 && string.IsNullOrWhiteSpace(UDL))
				{
					MessageBox.Show("Brak plików UDL", "Błąd!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					uruchom = false;
					return;
				}
				// This branch needs an empty registry string, so a single file skips the dialog
				// only when no value is stored. With a stored value the dialog always
				// opens.
				if (plikiUDL.Length == 1 && string.IsNullOrWhiteSpace(UDL))
				{
					connection = plikiUDL[0].FullName;
					uruchom = true;
				}
				else
				{
					DajUDL du = new DajUDL(plikiUDL, UDL);
					du.ShowDialog();
					// The fixed result OBIADEK(rejestr) is mapped to the stored registry string
					// only in INFRA mode and flagged by INFRAklucz; otherwise the dialog's result
					// is copied into connection as a file path.
					if (INFRA && DajUDL.connection == "OBIADEK(rejestr)")
					{
						connection = UDL;
						INFRAklucz = true;
					}
					else connection = DajUDL.connection;
					// A null or empty result from the dialog ends start-up with uruchom false and
					// no database opened.
					if(connection == null || connection.Length == 0)
					{
						MessageBox.Show("Nie wybrano pliku UDL", "Koniec pracy", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						uruchom = false;
						return;
					}
					uruchom = true;
				}
			}
            // INFRAklucz can only be true in INFRA mode, so this reads a file in every case except
            // the registry choice, where connection already holds the string.
            if (!INFRA || !INFRAklucz)
            {
                // The full path from plikiUDL[0].FullName points into the startup folder scanned
                // above, whatever the current directory.
                StreamReader Plik = new StreamReader(connection);
                // The first two lines are discarded and the third is kept as the connection
                // string; a file with fewer than three lines leaves connection null.
                connection = Plik.ReadLine();
                connection = Plik.ReadLine();
                connection = Plik.ReadLine();
                Plik.Close();
            }
			// The connection is opened before any analysis object is built on it, since the
			// version query below runs through it.
			baza = Bazy.FabrykaDostepu.DajDostepBd(connection);
			baza.OtworzPolaczenie();
			analBazy = new AnalizaBazySql(baza);
			{
            wersjaLiczba1 = 0;
				wersjaLiczba2 = 0;
				analBazy = new AnalizaBazySql(baza);
				DateTime d;
				// Both numbers start at zero. With a major of 3 and a minor of 12, the title gains
				// "Baza InfraSQL: 3.12" followed by the date.
				analBazy.DajWersjeBazy(ref wersjaLiczba1, ref wersjaLiczba2,out d);
				if(wersjaLiczba1 > 0)
				{
					this.Text = this.Text + "      Baza InfraSQL: " + wersjaLiczba1.ToString() + "." + wersjaLiczba2.ToString() + " " + d.ToString();
                    widzialneTabeleTechniczne = true;
				}
				else 
				{
					widzialneTabeleTechniczne = false;
					// Removes whichever page is first at this point, after any INFRA-only pages
					// were already removed by key.
					tabControl.TabPages.Remove(tabControl.TabPages[0]);
				}
				// DajStringSQL is built on the same analysis object, and the table list is filled
				// last, once both exist.
				dajStringSQL = new DajStringSQL(analBazy);
				DajTabeleDoCheckBoxa();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer-created parts in components are released only on explicit disposal; the
			// base call runs in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
				
			base.Dispose( disposing );
		}
	}
}
