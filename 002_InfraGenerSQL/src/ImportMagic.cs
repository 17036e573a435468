/*
 * Drives a Windows Forms import of Magic text exports. On load it reads the Magic table
 * definitions from EXStruktury.XML into the shared DataSet ds_TabeleMagic. Listing a folder then
 * fills the WykazTabel grid with its *.txt files, each with a selection flag and a priority.
 * Loading runs on a background worker that takes each ticked file not yet loaded, either from a
 * ROB_ XML backup or from the text file, and marks it loaded. Saving opens a timestamped log and
 * then starts the KP save worker. Load must run before listing, because listing writes into
 * WykazTabel, which Load creates.
 */
using System;
using Infra.Bazy;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.ComponentModel;
using System.Text;
using System.Collections.Generic;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using System.Linq;

namespace Infra.GenerSQL
{
    public partial class ImportMagic : System.Windows.Forms.Form
    {
        /// <summary>
        /// Database access from the constructor, also handed to the permission object and to the
        /// static setters on the XInfra types.
        /// </summary>
        private Infra.Bazy.DostepBd baza;
        /// <summary>
        /// Empty permission table whose Permission and Given columns are added in the constructor
        /// before it is passed to Uprawnienia.
        /// </summary>
        private DataTable tabUpr = new DataTable();
        private Infra.Bezpieczenstwo.Uprawnienia upr;
        /// <summary>
        /// State shared by every step: WykazTabel, Struktury, IDLP and BRAKLP from Load, plus one
        /// table per loaded file.
        /// </summary>
        DataSet ds_TabeleMagic = new DataSet();
        private int numerBledu = 0;
        /// <summary>
        /// plikLog is opened by ZapiszSQL_Click just before the KP save worker starts;
        /// plikKPWyplSkl only gets its path (nazwaPlikuKPWyplSkl) in Load.
        /// </summary>
        private StreamWriter plikLog, plikKPWyplSkl;
        private string nazwaPlikuLog, nazwaPlikuKPWyplSkl;
        /// <summary>
        /// Operation code "POBRANIE4", set in the constructor and passed to Uprawnienia.
        /// </summary>
        private string oper;
        private int progressBarValue;
        private Infra.XInfra.XOkresy xokres = null;
        private Infra.XInfra.XOkresy xokresBiezacyKP = null;
        private Infra.XInfra.XOkresy xokresH = null;
        private Infra.XInfra.CntrlXOkresy cntrlXOKRES = null;
        private int vRokBiezacy = DateTime.Now.Year;
        private int vMcStart = 1;
        private bool zalozonoOkres0 = false;
        private bool wymusZamkniecie = false;
        private DSImportMagicPom ds_POM = new DSImportMagicPom();
        private List<string> lstKonta = null;
        private string operPobrania = "POBRANIE";
        private Infra.XInfra.CntrlXSlKth cntrlKth = null;
        private DSImportMagicPom dsKonwersjaMiast = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button przerwij;
        private System.Windows.Forms.Button wczytaj;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox folderPlikow;
        private System.Windows.Forms.Button dajFolder;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Label labelPlik;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button wykazPlikow;
        private System.Windows.Forms.DataGridView dataGridViewWykaz;
        private System.Windows.Forms.Label labelKr1;
        private System.Windows.Forms.Label labelKr2;
        private System.Windows.Forms.Label labelKr3;
        private System.Windows.Forms.Button zapiszSQL_KP;
        private System.Windows.Forms.CheckBox checkBoxDouble;
        private System.Windows.Forms.CheckBox checkBoxFromXML;
        private System.ComponentModel.BackgroundWorker backgroundWorkerWczytaj;
        private System.Windows.Forms.Panel panelKlawisze;
        private System.ComponentModel.BackgroundWorker backgroundWorkerZapiszKP;
        private System.Windows.Forms.CheckBox checkBoxToXml;
        private System.Windows.Forms.CheckBox checkBoxWyplSklDoPliku;
        private System.Windows.Forms.Button btnAga;
        private System.Windows.Forms.Button zapiszSQL_FK;
        private System.ComponentModel.BackgroundWorker backgroundWorkerZapiszFK;
        private System.Windows.Forms.Label labelSP;
        private System.Windows.Forms.Button btnTPKKOM;
        private System.Windows.Forms.Button btnVAT;
        private System.Windows.Forms.Button btnVAT2;
        private System.ComponentModel.BackgroundWorker backgroundWorkerZapiszVAT;
        private System.Windows.Forms.Button button1;

        public ImportMagic(Infra.Bazy.DostepBd pBaza)
        {
            // Controls have to exist before anything else here, since Load and the click handlers
            // read them.
            InitializeComponent();
            baza = pBaza;
            oper = "POBRANIE4";
            // The two columns are added before the table reaches Uprawnienia, so it receives an
            // empty table that already has its schema.
            tabUpr.Columns.Add("Permission");
            tabUpr.Columns.Add("Given");
            upr = new Infra.Bezpieczenstwo.Uprawnienia(tabUpr, "", oper, "PobranieMagic", null);
            upr.SetBaza(pBaza);

            // These setters are called through the type names, not an instance. SetUprawnienia
            // comes after upr has been built and given the database.
            Infra.XInfra.XOkresy.SetBaza(baza);
            Infra.XInfra.XOkresyModuly.SetBaza(baza);
            Infra.XInfra.XOkresy.SetUprawnienia(upr);
            Infra.XInfra.XNagObEw.SetBaza(baza);

            // Built last, once XOkresy already has its database and permissions.
            cntrlXOKRES = new CntrlXOkresy(upr);
        }

        /// <summary>
        /// If EXStruktury.XML is missing next to the executable, a message is shown and
        /// DialogResult is set to Abort, which closes the form when it is shown as a dialog.
        /// Otherwise every table in ds_TabeleMagic is rebuilt.
        /// </summary>
        private void ImportMagic_Load(object sender, System.EventArgs e)
        {
            if (!File.Exists(System.Windows.Forms.Application.StartupPath + "\\EXStruktury.XML"))
            {
                System.Windows.Forms.MessageBox.Show("Brak pliku z definicją tabel Magic - EXStruktury.XML",
                    "Wystąpił błąd", System.Windows.Forms.MessageBoxButtons.OK);
                this.DialogResult = System.Windows.Forms.DialogResult.Abort;
            }
            else
            {
                // Dropping all tables, including those loaded from files, means a second call (as
                // WykazPlikow_Click makes with a null sender) starts from an empty set.
                ds_TabeleMagic.Tables.Clear();
                DataTable dtWykaz = new DataTable("WykazTabel");
                DataTable dtStruktury = new DataTable("Struktury");
                ds_TabeleMagic.Tables.Add(dtWykaz);
                ds_TabeleMagic.Tables.Add(dtStruktury);
                // The column order matters: WykazPlikow_Click fills rows by index 0 to 4, and the
                // grid hides indexes 2, 4 and 5.
                dtWykaz.Columns.Add("Zaznacz", System.Type.GetType("System.Boolean"));
                dtWykaz.Columns.Add("Nazwa", System.Type.GetType("System.String"));
                dtWykaz.Columns.Add("Wczytana", System.Type.GetType("System.Boolean"));
                dtWykaz.Columns.Add("NazwaPliku", System.Type.GetType("System.String"));
                dtWykaz.Columns.Add("Wygenerowana", System.Type.GetType("System.Boolean"));
                dtWykaz.Columns.Add("Priorytet", System.Type.GetType("System.Int32"));

                // The schema is read before the data, so Struktury gets the column types from the
                // XML rather than inferring them.
                dtStruktury.ReadXmlSchema(System.Windows.Forms.Application.StartupPath + "\\EXStruktury.XML");
                dtStruktury.ReadXml(System.Windows.Forms.Application.StartupPath + "\\EXStruktury.XML");

                // Only when the box is empty, the default becomes INFRA\TEMP\ on the drive of the
                // current directory; a current directory of D:\app gives D:\INFRA\TEMP\.
                if (folderPlikow.Text == "")
                    folderPlikow.Text = Directory.GetDirectoryRoot(Directory.GetCurrentDirectory())
                                        + "INFRA\\TEMP\\";
                folderBrowserDialog.SelectedPath = folderPlikow.Text;
                // For example, a current directory of C:\work gives C:\work\KPWYPLSKL.TXT; the
                // backslash is added only when it is missing.
                nazwaPlikuKPWyplSkl = Directory.GetCurrentDirectory();
                if (!nazwaPlikuKPWyplSkl.EndsWith("\\")) nazwaPlikuKPWyplSkl += "\\";
                nazwaPlikuKPWyplSkl += "KPWYPLSKL.TXT";

                // IDLP uses Int32 columns, while BRAKLP keeps the same three fields as strings.
                DataTable dtIDLP = new DataTable("IDLP");
                ds_TabeleMagic.Tables.Add(dtIDLP);
                dtIDLP.Columns.Add("Rok", System.Type.GetType("System.Int32"));
                dtIDLP.Columns.Add("Mc", System.Type.GetType("System.Int32"));
                dtIDLP.Columns.Add("NrListy", System.Type.GetType("System.Int32"));
                dtIDLP.Columns.Add("MaxNr", System.Type.GetType("System.Int32"));

                DataTable dtBrakLP = new DataTable("BRAKLP");
                ds_TabeleMagic.Tables.Add(dtBrakLP);
                dtBrakLP.Columns.Add("Rok", System.Type.GetType("System.String"));
                dtBrakLP.Columns.Add("Mc", System.Type.GetType("System.String"));
                dtBrakLP.Columns.Add("NrListy", System.Type.GetType("System.String"));
            }
        }

        /// <summary>
        /// A null sender selects the VAT-only mode. That mode clears the data, reruns Load, lists
        /// only the VAT-related files and RVAT* files, and adds only ticked rows to the grid.
        /// </summary>
        private void WykazPlikow_Click(object sender, System.EventArgs e)
        {
            bool importAga = false;
            if (sender == null)
                importAga = true;
            if (importAga)
            {
                // Clear empties the rows first; Load then also drops the tables themselves.
                ds_TabeleMagic.Clear();
                ImportMagic_Load(null, null);
            }
            List<string> spisPlikow = new List<string>();
            string[] filesArray = null;
            try
            {
                // Any exception here, such as a missing or malformed folder, shows a message and
                // returns, leaving the grid as it was.
                filesArray = Directory.GetFiles(folderPlikow.Text, "*.txt");
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Niepoprawna ścieżka");
                return;
            }
            if (filesArray.Length < 1)
            {
                System.Windows.Forms.MessageBox.Show("Brak plików spełniających warunki",
                    "Wystapił błąd", System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }

            // In the normal mode spisPlikow only decides which files start ticked; every other
            // .txt file is still listed, but unticked.
            if (!importAga)
            {
                spisPlikow.Add("SLANAL.TXT");
                spisPlikow.Add("SLANALNA.TXT");
                spisPlikow.Add("WYKANAL.TXT");
                spisPlikow.Add("SLAKTHKO.TXT");
                spisPlikow.Add("SLZDARZ.TXT");
                spisPlikow.Add("GRZDARZ.TXT");
                spisPlikow.Add("SZAKL.TXT");
                spisPlikow.Add("SLUMOWA.TXT");

                spisPlikow.Add("SLROZUM.TXT");
                spisPlikow.Add("SLROZNED.TXT");
                spisPlikow.Add("SLROZNEN.TXT");
                spisPlikow.Add("SLZAWOD.TXT");
                spisPlikow.Add("SLWYKSZT.TXT");
                spisPlikow.Add("SLKASCH.TXT");
                spisPlikow.Add("SLUSKARB.TXT");
                spisPlikow.Add("SLKORG.TXT");
                spisPlikow.Add("SLSTANPR.TXT");
                spisPlikow.Add("SLSYSTPL.TXT");
                spisPlikow.Add("SLKALEND.TXT");
                spisPlikow.Add("NORMYCZ.TXT");
                spisPlikow.Add("SLMIWYP.TXT");

                spisPlikow.Add("KOP.TXT");
                spisPlikow.Add("HISTORIA.TXT");
                spisPlikow.Add("WYKSZT.TXT");
                spisPlikow.Add("JEZYKI.TXT");
                spisPlikow.Add("KURSY.TXT");
                spisPlikow.Add("INWAL.TXT");
                spisPlikow.Add("BHP.TXT");
                spisPlikow.Add("UMOPRACE.TXT");
                spisPlikow.Add("KARY.TXT");
                spisPlikow.Add("NAGRODY.TXT");
                spisPlikow.Add("BADLEK.TXT");
                spisPlikow.Add("SLSKPL.TXT");
                spisPlikow.Add("SKPLZ.TXT");
                spisPlikow.Add("SLKLZAL.TXT");
                spisPlikow.Add("OPISKL.TXT");
                spisPlikow.Add("PLACE.TXT");
                spisPlikow.Add("ABSENCJE.TXT");
                spisPlikow.Add("ROZABS.TXT");
                spisPlikow.Add("SLTYABS.TXT");
                spisPlikow.Add("UURLOP.TXT");
                spisPlikow.Add("SLPION.TXT");
                spisPlikow.Add("STRUKORG.TXT");
                spisPlikow.Add("LPLROK.TXT");
                spisPlikow.Add("PRACLP.TXT");
                spisPlikow.Add("WYPLUM.TXT");
                spisPlikow.Add("RODZPRZY.TXT");
                spisPlikow.Add("SLUBZUS.TXT");

                spisPlikow.Add("KAST.TXT");
                spisPlikow.Add("KAZAS.TXT");
                spisPlikow.Add("KACHOR.TXT");
                spisPlikow.Add("KAPU.TXT");
                spisPlikow.Add("KPFIRMA.TXT");
                spisPlikow.Add("RSTAZU.TXT");
                spisPlikow.Add("PPRACOD.TXT");
                spisPlikow.Add("TPK.TXT");
                spisPlikow.Add("TPKKOM.TXT");
                spisPlikow.Add("KTZDARZ.TXT");
                spisPlikow.Add("GRUNTY.TXT");
                spisPlikow.Add("DEKRETY.TXT");
                spisPlikow.Add("RDEKRETY.TXT");
                spisPlikow.Add("DEKIN.TXT");
                spisPlikow.Add("RODZDOK.TXT");

                spisPlikow.Add("SWIETA.TXT");
                spisPlikow.Add("HARMCZP.TXT");
                spisPlikow.Add("BWPANSTW.TXT");
                spisPlikow.Add("BWWALUTY.TXT");
                spisPlikow.Add("REJESTR.TXT");
                spisPlikow.Add("SLGRPOKO.TXT");
                spisPlikow.Add("SLPODZKO.TXT");
                spisPlikow.Add("KONTAKT.TXT");
                spisPlikow.Add("RODZINA.TXT");

            }
            else
            {
                // The VAT-only list. RVAT* files found in the folder are appended to it in the
                // loop below.
                spisPlikow.Add("DEKVAT.TXT");
                spisPlikow.Add("TABVAT.TXT");
                spisPlikow.Add("DVTABELA.TXT");
                spisPlikow.Add("DVKOM.TXT");
                spisPlikow.Add("DEKVWAL.TXT");
                spisPlikow.Add("DEKVWAPO.TXT");
                spisPlikow.Add("DEKVWAFA.TXT");
                spisPlikow.Add("WYKANAL.TXT");

                spisPlikow.Add("REJESTR.TXT");
            }

            string nazwaPliku;
            foreach (string path in filesArray)
            {
                // The file name is uppercased so it matches the uppercase
                // names in spisPlikow. For example, "C:\x\kop.txt" gives "KOP.TXT".
                nazwaPliku = Path.GetFileName(path).ToUpper();
                if (importAga)
                {
                    if (nazwaPliku.StartsWith("RVAT"))
                        spisPlikow.Add(nazwaPliku);
                }
                // Single quotes are doubled as DataTable expressions require. Matching on both
                // name and full path skips files already listed, so listing again keeps their
                // Zaznacz and Wczytana values.
                string filtr = "Nazwa='" + nazwaPliku.Replace("'", "''") + "' and NazwaPliku= '" + path.Replace("'", "''") + "'";
                if (ds_TabeleMagic.Tables["WykazTabel"].Select(filtr).Length == 0)
                {
                    DataRow newRow = ds_TabeleMagic.Tables["WykazTabel"].NewRow();
                    // Indexes follow the WykazTabel columns from Load: 0 Zaznacz (ticked if the
                    // name is in spisPlikow), 1 Nazwa, 2 Wczytana, 3 NazwaPliku, 4 Wygenerowana.
                    newRow[0] = spisPlikow.Contains(nazwaPliku); newRow[1] = nazwaPliku;
                    newRow[2] = false; newRow[3] = path; newRow[4] = false;
                    // Priority by file name; names not listed get 2. For example, KOP.TXT gets 10,
                    // SWIETA.TXT 11, and SLUMOWA.TXT falls to the default 2.
                    switch (nazwaPliku)
                    {
                        case "SWIETA.TXT":
                            newRow["Priorytet"] = 11;
                            break;
                        case "KOP.TXT":
                            newRow["Priorytet"] = 10;
                            break;
                        case "RDEKRETY.TXT":
                            newRow["Priorytet"] = 8;
                            break;
                        case "DEKRETY.TXT":
                            newRow["Priorytet"] = 7;
                            break;
                        case "SLSKPL.TXT":
                            newRow["Priorytet"] = 5;
                            break;
                        case "KPFIRMA.TXT":
                            newRow["Priorytet"] = 5;
                            break;
                        case "TPK.TXT":
                            newRow["Priorytet"] = 2;
                            break;
                        case "NORMYCZ.TXT":
                            newRow["Priorytet"] = 3;
                            break;
                        case "SLKALEND.TXT":
                            newRow["Priorytet"] = 1;
                            break;
                        case"GRUNTY.TXT":
                            newRow["Priorytet"] = 5;
                            break;
                        case "SLANAL.TXT":
                            newRow["Priorytet"] = 1;
                            break;
                        case "SLANALNA.TXT":
                            newRow["Priorytet"] = 1;
                            break;
                        case "REJESTR.TXT":
                            newRow["Priorytet"] = 1;
                            break;
                        default:
                            newRow["Priorytet"] = 2;
                            break;
                    }

                    // The normal mode keeps every file. The VAT-only mode keeps a file only when
                    // its name was in spisPlikow.
                    if (!importAga)
                        ds_TabeleMagic.Tables["WykazTabel"].Rows.Add(newRow);
                    else
                    {
                        if (((bool)newRow[0]))
                            ds_TabeleMagic.Tables["WykazTabel"].Rows.Add(newRow);
                    }
                }
            }

            // The columns are set by index, matching Load's order; Wczytana, Wygenerowana and
            // Priorytet are hidden, and only Zaznacz stays editable.
            dataGridViewWykaz.DataSource = ds_TabeleMagic.Tables["WykazTabel"];
            dataGridViewWykaz.Columns[0].HeaderText = "Zaznacz";
            dataGridViewWykaz.Columns[0].Width = 55;
            dataGridViewWykaz.Columns[0].ReadOnly = false;
            dataGridViewWykaz.Columns[1].HeaderText = "Plik";
            dataGridViewWykaz.Columns[1].Width = 100;
            dataGridViewWykaz.Columns[1].ReadOnly = true;
            dataGridViewWykaz.Columns[2].Visible = false;
            dataGridViewWykaz.Columns[3].HeaderText = "Źródło";
            dataGridViewWykaz.Columns[3].Width = 155;
            dataGridViewWykaz.Columns[3].ReadOnly = true;
            dataGridViewWykaz.Columns[4].Visible = false;
            dataGridViewWykaz.Columns[5].Visible = false;

            // With no rows, for example no VAT files in the VAT-only mode, loading is disabled and
            // the grid is hidden.
            wczytaj.Enabled = (ds_TabeleMagic.Tables["WykazTabel"].Rows.Count > 0);
            checkBoxFromXML.Enabled = wczytaj.Enabled;
            dataGridViewWykaz.Visible = wczytaj.Enabled;

        }

		/// <summary>
		/// Runs off the UI thread. The argument is the checkBoxFromXML state passed by
		/// Wczytaj_Click, and progress is reported through backgroundWorkerWczytaj.
		/// </summary>
		private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            bool kopiaZapasowa = ((bool)e.Argument);
            string nazwaTabeli = "";

            // Only rows that are ticked and not yet loaded are taken, so running the load again
            // skips files it already loaded.
            System.Data.DataRow[] row = ds_TabeleMagic.Tables["WykazTabel"].Select("Zaznacz = true and wczytana = false");
            foreach (DataRow dr in row)
            {
                // "KOP.TXT" gives the table name "KOP"; every ".TXT" in the name is removed.
                nazwaTabeli = dr["Nazwa"].ToString().Replace(".TXT", "");
                // The percentage is always 0; only the table name in UserState changes the
                // display.
                backgroundWorkerWczytaj.ReportProgress(0, nazwaTabeli);
                // The backup file ROB_<name>.XML is looked up relative to the current directory
                // and is used only when the XML option is set and the file exists.
                if (kopiaZapasowa && File.Exists("ROB_" + nazwaTabeli + ".XML"))
                {
                    DataTable dt = new DataTable(nazwaTabeli);
                    dt.ReadXmlSchema("ROB_" + nazwaTabeli + ".XML");
                    dt.ReadXml("ROB_" + nazwaTabeli + ".XML");
                    // The old table is removed first, because adding a second table with the same
                    // name to a DataSet throws.
                    if (ds_TabeleMagic.Tables.Contains(nazwaTabeli))
                        ds_TabeleMagic.Tables.Remove(nazwaTabeli);
                    ds_TabeleMagic.Tables.Add(dt);
                    // The row is bound to the grid, so it is changed on the UI thread through
                    // Invoke.
                    this.Invoke((System.Windows.Forms.MethodInvoker)delegate { dr["Wczytana"] = true; });
                }
                else
                {
                    // Only a true result marks the row loaded; a false result leaves it to be
                    // tried again on the next run.
                    if (DaneZPlikuTXT(nazwaTabeli, dr["NazwaPliku"].ToString()))
                    {
                        this.Invoke((System.Windows.Forms.MethodInvoker)delegate { dr["Wczytana"] = true; });
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. The bar stays at 0 because DoWork reports 0, while the label
        /// names the current table.
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
            if (e.UserState != null)
            {
                string nazwaTabeli = (string)e.UserState;
                labelPlik.Text = "Plik: " + nazwaTabeli;
            }
        }
        /// <summary>
        /// An error from the worker is only shown; the controls are enabled again either way, and
        /// the SQL save buttons become usable after the first load finishes.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                System.Windows.Forms.MessageBox.Show("Wystąpił błąd: " + e.Error.Message.ToString(), "Błąd(DANYCH) - tabela: "
                    , System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            dajFolder.Enabled = true;
            progressBar.Visible = false;
            labelPlik.Visible = false;
            panelKlawisze.Enabled = true;
            zapiszSQL_KP.Enabled = true;
            zapiszSQL_FK.Enabled = true;
            checkBoxDouble.Enabled = true;
            try
            {
                // btnVAT2 is enabled only when a DEKVAT table was loaded and has rows; a missing
                // table gives null here, and any exception is ignored.
                DataTable dt = ds_TabeleMagic.Tables["DEKVAT"];
                btnVAT2.Enabled = (dt != null) && dt.Rows.Count > 0;
            }
            catch
            { }

        }

        /// <summary>
        /// The key panel and folder button stay disabled until RunWorkerCompleted turns them back
        /// on. The checkbox value travels as the worker argument, and DoWork reads it as a bool.
        /// </summary>
        private void Wczytaj_Click(object sender, System.EventArgs e)
        {
            progressBar.Visible = true;
            labelPlik.Visible = true;
            panelKlawisze.Enabled = false;
            dajFolder.Enabled = false;
            backgroundWorkerWczytaj.RunWorkerAsync(checkBoxFromXML.Checked);
        }

        /// <summary>
        /// Resets the progress display and locks the controls, creates the log, and only then
        /// starts the KP save worker, so the log already exists while that worker runs.
        /// </summary>
        private void ZapiszSQL_Click(object sender, System.EventArgs e)
        {
            progressBar.Value = 0;
            progressBar.Visible = true;
            labelPlik.Text = "";
            labelPlik.Visible = true;
            panelKlawisze.Enabled = false;
            dajFolder.Enabled = false;
            // Inicjacja pliku LOGa
            nazwaPlikuLog = Directory.GetCurrentDirectory();
            if (!nazwaPlikuLog.EndsWith("\\")) nazwaPlikuLog += "\\";
            // The log name uses the date, hour and minute. For example, 14:05 on 5 January 2024
            // gives "IMPORT_20240105_14_5.LOG". A run in the same minute overwrites the earlier
            // log because append is false.
            nazwaPlikuLog = nazwaPlikuLog + "IMPORT_" + DateTime.Now.ToString("yyyyMMdd") + "_" + DateTime.Now.Hour.ToString()
                + "_" + DateTime.Now.Minute.ToString() + ".LOG";
                plikLog = new StreamWriter(nazwaPlikuLog, false, System.Text.Encoding.Default);
                // The header carries the start time, followed by two blank lines.
                plikLog.WriteLine("Import danych przeprowadzony: " + DateTime.Now.ToString());
                plikLog.WriteLine();
                plikLog.WriteLine();

            backgroundWorkerZapiszKP.RunWorkerAsync();

        }
    }
}
