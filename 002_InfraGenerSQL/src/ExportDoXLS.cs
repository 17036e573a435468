/*
 * Windows Forms dialog that exports a given list of database tables to .xlsx workbooks through
 * EPPlus (OfficeOpenXml). The user picks a folder, one workbook per table or one named workbook
 * for all, a text-only option and a row limit per sheet. Clicking run checks these inputs, saves
 * the folder to the application config and starts the background worker with the settings packed
 * in an array. The worker calls Exportuj once per table in list order: it reads the column
 * definitions, selects all rows, writes a header and typed cells, and opens extra sheets when the
 * limit is reached. Progress events drive the status strip, and completion re-enables the form and
 * reports an error, a cancel or success.
 */
namespace Infra.GenerSQL
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Configuration;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Infra.Bazy;
    using Infra.Formy;
    using Infra.Narzedzia;
    using Infra.Standardy;
    using Infra.Typy;
    using OfficeOpenXml;

    public class ExportDoXLS : Form
    {
        /// <summary>
        /// Column definitions of the table being exported; Exportuj replaces the list for each
        /// table, and cells are matched to these entries by position.
        /// </summary>
        ArrayList pola = new ArrayList();
        DostepBd baza;
        ArrayList exportTabele;
        AnalizaBazySql analBazy;
        /// <summary>
        /// Ordinal of the table being exported, counted from 1 by the worker and read by the
        /// progress handler to move the bar.
        /// </summary>
        int iPlik = 0;
        string skoroszyt;
        string zakladka;

        private RadioButton rbnPojedynczo;
        private Button btnDajFolder;
        private TextBox tbxFolderPlikow;
        private Label label2;
        private FolderBrowserDialog folderBrowserDialog;
        private RadioButton rbnGrupowo;
        private TextBox tbxNazwa;
        private Label lblNazwa;
        private Label label1;
        private Label label3;
        private Button btnWykonaj;
        private Button btnAnuluj;
        private StatusStrip statusStrip;
        private ToolStripProgressBar wiatrak;
        private ToolStripStatusLabel lPlik;
        private ToolStripStatusLabel lLicznik;
        private CheckBox cbxTylkoTekst;
        private Label label4;
        private TextBox tbxMaxRow;
        private RaportPostepuBGW bgwEksport;
        private Panel pnlGlownyPanel;
        private Panel panel1;
        private IContainer components = null;
        
        public ExportDoXLS(DostepBd pBaza, ArrayList pExportTabele)
        {
            InitializeComponent();
            baza = pBaza;
            exportTabele = pExportTabele;
            // An empty saved setting falls back to the system temp folder, so the field never
            // starts blank.
            tbxFolderPlikow.Text = DajAktualneUstawieniaSciezki();
            if (tbxFolderPlikow.Text.Length == 0) tbxFolderPlikow.Text = Path.GetTempPath();
            lLicznik.Text = "";
            lPlik.Text = "";
        }

        private void ExportDoXLS_Shown(object sender, EventArgs e)
        {
            // With no tables there is nothing to export, so the dialog closes as soon as it
            // appears.
            if (!(exportTabele.Count > 0)) 
            {
                MessageBox.Show("Nie zaznaczono żadnej tabeli", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.Close();
            }
        }

        private void btnDajFolder_Click(object sender, EventArgs e)
        {
            folderBrowserDialog.SelectedPath = tbxFolderPlikow.Text;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK) tbxFolderPlikow.Text = folderBrowserDialog.SelectedPath;
            
        }

        /// <summary>
        /// The workbook name field is shown only in grouped mode; btnWykonaj_Click tests its
        /// visibility to decide whether a name is required.
        /// </summary>
        private void rbnGrupowo_CheckedChanged(object sender, EventArgs e)
        {
            lblNazwa.Visible = true;
            tbxNazwa.Visible = true;
        }

        private void rbnPojedynczo_CheckedChanged(object sender, EventArgs e)
        {
            lblNazwa.Visible = false;
            tbxNazwa.Visible = false;
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            // While the worker runs, the form stays open and cancellation is only requested;
            // bgwEksport_RunWorkerCompleted then reports the cancel and re-enables the form.
            if (!bgwEksport.IsBusy) 
            {
                Close();
            }
            else
            {
                DialogResult pytanie = MessageBox.Show("Czy przerwać eksport?", "Eksport w toku", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (pytanie == System.Windows.Forms.DialogResult.Yes)
                {
                    bgwEksport.CancelAsync();
                }
            }
        }

        private void btnWykonaj_Click(object sender, EventArgs e)
        {
            // The default is overwritten by the parse; non-numeric text makes int.Parse throw and
            // lands in the catch, and zero or negative values are rejected explicitly.
            int maxRow = 300000;
            try
            {
                maxRow = int.Parse(tbxMaxRow.Text);

                if (!(maxRow > 0))
                {
                    MessageBox.Show("Błędna maksymalna liczba wierszy w zakładce skoroszytu ", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            catch
            {
                 MessageBox.Show("Błędna maksymalna liczba wierszy w zakładce skoroszytu ", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                 return;
            }

            string folder = tbxFolderPlikow.Text;
            // A trailing backslash is dropped, except on a root folder, because Exportuj adds its
            // own separator before the file name.
            if (folder.EndsWith("\\") && folder != Path.GetPathRoot(folder)) folder = folder.Substring(0, folder.Length - 1);
            tbxFolderPlikow.Text = folder;

            DirectoryInfo di = new DirectoryInfo(tbxFolderPlikow.Text);
            if (!di.Exists)
            {
                MessageBox.Show("Brak folderu o podanej nazwie", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                // The folder is saved before the workbook name is checked, so it is kept even when
                // the run stops for a missing name.
                ZapiszUstawienia(tbxFolderPlikow.Text);
                if (tbxNazwa.Visible && String.IsNullOrWhiteSpace(tbxNazwa.Text))
                {
                    MessageBox.Show("Brak nazwy skoroszytu Excel-owego", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else 
                {
                    // A new analyser is built for each run; Exportuj and
                    // DajJesliJestOrderByUnikalna both use it on the worker thread.
                    analBazy = new AnalizaBazySql(baza);
                    wiatrak.Visible = true;
                    wiatrak.Minimum = 0;
                    // The bar counts tables, not rows: its maximum is the table count and
                    // bgwEksport_ProgressChanged sets it to iPlik.
                    wiatrak.Maximum = exportTabele.Count;
                    wiatrak.Value = 0;
                    // The order of these four values must match the unpacking in
                    // bgwEksport_DoWork: folder, workbook name, text-only flag, row limit.
                    object[] pom = new object[] { tbxFolderPlikow.Text, tbxNazwa.Text, cbxTylkoTekst.Checked, maxRow };
                    btnWykonaj.Enabled = false;
                    // Disabling the panel keeps the radio buttons fixed while the worker runs,
                    // because Exportuj reads rbnPojedynczo.Checked during the export.
                    pnlGlownyPanel.Enabled = false;
                    bgwEksport.RunWorkerAsync(pom);
                }
            }
        }

        /// <summary>
        /// Writes one table to a workbook; start is true only for the first table of a run and
        /// triggers deletion of an existing file of the same name.
        /// </summary>
        void Exportuj(string tabela, string folderPlikow, string tabelaPlik, bool tylkoTekst, bool start, int pMaxRow, IRaportPostepu reporter)
        {
            reporter.RaportWiadomoscEx(tabela);
            
            pola = analBazy.DajDefPolTabeli(tabela);
            string sSql, sNazwaPliku;
            int i;

            DirectoryInfo di = new DirectoryInfo(folderPlikow);

            // In single mode each table gets its own file named after the table; otherwise every
            // table goes to the file named by tabelaPlik.
            if (rbnPojedynczo.Checked) 
            {
                sNazwaPliku = di.FullName + "\\" + tabela + ".xlsx";
            }
            else 
            {
                sNazwaPliku = di.FullName + "\\" + tabelaPlik + ".xlsx";
            }

            string sZakladka = tabela;
            // In grouped mode only the first table deletes the old file; later tables open the
            // file just written and add their sheets to it.
            if (rbnPojedynczo.Checked | start) 
            {
                if (File.Exists(sNazwaPliku)) 
                {
                    File.Delete(sNazwaPliku);
                }
            }
            
            FileInfo newFile = new FileInfo(sNazwaPliku);
            using (ExcelPackage pck = new ExcelPackage(newFile))
            {
                // The sheet is named after the table in square brackets, and row 1 holds the
                // column names after KonwersjaSerwis.
                ExcelWorksheet ws = pck.Workbook.Worksheets.Add("[" + tabela + "]");
                for (int k = 0; k < pola.Count; k++)
                {
                    DefPolTabeli pole = (DefPolTabeli)pola[k];
                    ws.Cells[1, k + 1].Value = KonwersjaSerwis(pole.nazwa, tabela);
                }

                // A closing bracket in the name is doubled so it stays inside the bracketed
                // identifier, e.g. a]b becomes [a]]b].
                sSql = "select * from [" + tabela.Replace("]", "]]") + "]";
                sSql = sSql + " " + DajJesliJestOrderByUnikalna(tabela);
                var dt = new DataTable();
                dt = baza.PolDajDT_DA(sSql);
                reporter.RaportPoczatekPracyEx(dt.Rows.Count);
                // liczbaWierszy is the sheet row last written (1 is the header);
                // liczbaWierszyWZakladce counts data rows toward the limit.
                int liczbaWierszy = 1;
                int liczbaWierszyWZakladce = 0;
                int liczbaZakladek = 0;
                int faktyczniePrzetworzone = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    faktyczniePrzetworzone++;
                    liczbaWierszyWZakladce++;
                    // Each sheet ends up with pMaxRow rows including the header. With pMaxRow 3:
                    // rows one and two go to sheet rows 2 and 3, row three reaches 3 and opens
                    // sheet _1, where it lands in row 2, and row five opens sheet _2. With a limit
                    // of 1 every row gets its own extra sheet and the first sheet keeps only its
                    // header.
                    if (liczbaWierszyWZakladce >= pMaxRow)
                    {
                        liczbaZakladek++;
                        liczbaWierszyWZakladce = 1;
                        liczbaWierszy = 1;
                        // Extra sheets get a numeric suffix counting from 1, and repeat the header
                        // row.
                        ws = pck.Workbook.Worksheets.Add("[" + tabela + "_" + liczbaZakladek.ToString() + "]");
                        for (int k = 0; k < pola.Count; k++)
                        {
                            DefPolTabeli pole = (DefPolTabeli)pola[k];
                            ws.Cells[1, k + 1].Value = KonwersjaSerwis(pole.nazwa, tabela);
                        }
                    }
                    liczbaWierszy++;
                    reporter.RaportPostepEx(1);
                    i = 0;
                    // Field i pairs with DataTable column i-1, so the definition list must be in
                    // the same order as the columns returned by select *.
                    foreach (DefPolTabeli pole in pola)
                    {
                        i++;
                        // Nulls and the literal values "@" and "@@" leave the cell empty.
                        if (!dr.IsNull(i - 1) && (dr[i - 1].ToString() != "@" && dr[i - 1].ToString() != "@@"))
                        {
                            sSql = pole.typ.ToUpper();
                            switch (sSql)
                            {
                                case "CHAR":
                                case "VARCHAR":
                                case "NVARCHAR":
                                    {
                                        // The "@" number format makes the cell text, so strings
                                        // that look like numbers or dates keep their form;
                                        // whitespace-only strings are written as empty.
                                        ws.Cells[liczbaWierszy, i].Style.Numberformat.Format = "@";
                                        string sPom = dr[i - 1].ToString();
                                        ws.Cells[liczbaWierszy, i].Value = string.IsNullOrWhiteSpace(sPom) ? "" : sPom;
                                        break;
                                    }
                                case "DATETIME":
                                    {
                                        if (tylkoTekst)
                                        {
                                            ws.Cells[liczbaWierszy, i].Style.Numberformat.Format = "@";
                                            // In text mode the time part is dropped and only the
                                            // date is written.
                                            ws.Cells[liczbaWierszy, i].Value = ((DateTime)dr[i - 1]).ToString("yyyy-MM-dd");
                                        }
                                        else
                                        {
                                            ws.Cells[liczbaWierszy, i].Style.Numberformat.Format = "yyyy-mm-dd";
                                            ws.Cells[liczbaWierszy, i].Value = dr[i - 1];
                                        }
                                        break;
                                    }
                                case "BIT":
                                    {
                                        if (tylkoTekst)
                                        {
                                            ws.Cells[liczbaWierszy, i].Style.Numberformat.Format = "@";
                                            // Written as the .NET words True or False.
                                            ws.Cells[liczbaWierszy, i].Value = ((bool)dr[i - 1]).ToString();
                                        }
                                        else ws.Cells[liczbaWierszy, i].Value = dr[i - 1];
                                        break;
                                    }
                                case "DECIMAL":
                                case "MONEY":
                                    {
                                        if (tylkoTekst)
                                        {
                                            ws.Cells[liczbaWierszy, i].Style.Numberformat.Format = "@";
                                            decimal pom = decimal.Parse(dr[i - 1].ToString());
                                            // The pattern takes skala digits after the point; with
                                            // skala 2 it is ##########0.00, so 12.5 is written as
                                            // 12.50, and with skala 0 no point is written.
                                            ws.Cells[liczbaWierszy, i].Value = pom.ToString("##########0" + (pole.skala == 0 ? "" : "." + "00000000000000000".Substring(0, pole.skala)));
                                        }
                                        else
                                        {
                                            // Outside text mode the raw value is stored and only
                                            // the display format carries the scale.
                                            ws.Cells[liczbaWierszy, i].Style.Numberformat.Format = "##########0" + (pole.skala == 0 ? "" : "." + "00000000000000000".Substring(0, pole.skala));
                                            ws.Cells[liczbaWierszy, i].Value = dr[i - 1];
                                        }
                                        break;
                                    }
                                case "FLOAT":
                                case "NUMERIC":
                                case "REAL":
                                    {
                                        if (tylkoTekst)
                                        {
                                            ws.Cells[liczbaWierszy, i].Style.Numberformat.Format = "@";
                                            double pom = double.Parse(dr[i - 1].ToString());
                                            ws.Cells[liczbaWierszy, i].Value = pom.ToString("##########0" + (pole.skala == 0 ? "" : "." + "00000000000000000".Substring(0, pole.skala)));
                                        }
                                        else
                                        {
                                            ws.Cells[liczbaWierszy, i].Style.Numberformat.Format = "##########0" + (pole.skala == 0 ? "" : "." + "00000000000000000".Substring(0, pole.skala));
                                            ws.Cells[liczbaWierszy, i].Value = dr[i - 1];
                                        }
                                        break;
                                    }
                                case "INT":
                                case "SMALLINT":
                                case "BIGINT":
                                    {
                                        if (tylkoTekst)
                                        {
                                            ws.Cells[liczbaWierszy, i].Style.Numberformat.Format = "@";
                                            Int64 pom = Int64.Parse(dr[i - 1].ToString());
                                            // Integers are written without grouping separators in
                                            // both modes.
                                            ws.Cells[liczbaWierszy, i].Value = pom.ToString("###############0");
                                        }
                                        else
                                        {
                                            ws.Cells[liczbaWierszy, i].Style.Numberformat.Format = "###############0";
                                            ws.Cells[liczbaWierszy, i].Value = dr[i - 1];
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        // Any other type is written as the raw value with no
                                        // format.
                                        ws.Cells[liczbaWierszy, i].Value = dr[i - 1];
                                        break;
                                    }
                            }
                        }
                    }
                }
                // Saving writes either a new file or, in grouped mode after the first table, the
                // existing file with the added sheets.
                pck.Save();
            }
        }

        /// <summary>
        /// Returns the ExportExcelPath app setting of the running executable, or an empty string
        /// when the key is absent.
        /// </summary>
        string DajAktualneUstawieniaSciezki()
        {
            FileInfo fileInfo = new FileInfo(Application.ExecutablePath);
            var appConfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
            var settings = appConfig.AppSettings.Settings;
            var sciezkaWejEx = settings[@"ExportExcelPath"];
            if (sciezkaWejEx != null)
            {
                return sciezkaWejEx.Value;
            }
            else return "";
        }

        void ZapiszUstawienia(string pPath)
        {
            var appConfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
            var settings = appConfig.AppSettings.Settings;
            // Removing the key first leaves a single entry that holds only the new path.
            settings.Remove(@"ExportExcelPath");
            settings.Add(@"ExportExcelPath", pPath);
            appConfig.Save();
        }

        /// <summary>
        /// Builds an ORDER BY from the columns of the first unique index the analyser returns,
        /// giving a stable row order; with columns A and B the result is " order by A, B", and with
        /// no unique index or no columns the query has no order.
        /// </summary>
        string DajJesliJestOrderByUnikalna(string tabela)
        {
            ArrayList pom = analBazy.DajNazwyUnikalnychIndeksow(tabela);
            if (!(pom.Count > 0)) return "";
            else
            {
                ArrayList p1 = analBazy.DajNazwyCzlonowIndeksuTabeli(tabela, pom[0].ToString());
                if (!(p1.Count > 0)) return "";
                else
                {
                    string pP = " order by " + p1[0].ToString();
                    for (int i = 1; i < p1.Count; i++) pP = pP + ", " + p1[i].ToString();
                    return pP;
                }
            }
        }

        private void bgwEksport_DoWork(object sender, DoWorkEventArgs e)
        {
            // The ordinal is reset at the start of each run so the bar starts from zero again.
            iPlik = 0;
            object[] args = (object[])e.Argument;
            string sFolderPlikow = (string)args[0];
            string sTabelaPlik = (string)args[1];
            bool cbxTylkoTekstChecked = (bool)args[2];
            int maxRow = (int)args[3];
            try
            {
                bool start = true;
                // start is true only in the first call, so only the first table may delete an
                // existing target file.
                foreach (string sTab in exportTabele)
                {
                    iPlik++;
                    Exportuj(sTab, sFolderPlikow, sTabelaPlik, cbxTylkoTekstChecked, start, maxRow, bgwEksport);
                    start = false;
                }
            }
            catch (AnulujException)
            {
                // An AnulujException raised during the export ends the loop and turns the result
                // into a cancel rather than an error.
                e.Cancel = true;
            }
        }

        private void bgwEksport_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The user state carries the last message (the table name) and the done and total step
            // counts shown as done/total.
            RaportPostepuBGWDane state = (RaportPostepuBGWDane)e.UserState;
            lPlik.Text = state.OstatniaWiadomosc;
            lLicznik.Text = state.WykonanaLiczbaKrokow.ToString() + "/" + state.LiczbaKrokow.ToString();
            wiatrak.Value = iPlik;

        }

        private void bgwEksport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The form is re-enabled in every outcome; after an error or a cancel it stays open so
            // the user can change settings and retry, and only success closes it.
            btnWykonaj.Enabled = true;
            pnlGlownyPanel.Enabled = true;

            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if (e.Cancelled)
            {
                MessageBox.Show("Użytkownik anulował operację", "Eksport przerwany", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            }
            else
            {
                MessageBox.Show("Operacja wykonana poprawnie", "Eksport", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Close();
            }            
        }
        /// <summary>
        /// For tables whose name contains PA0021 or PA0022, in any case, one prefix in header names
        /// has its underscore changed to a hyphen, e.g. P0517_X becomes P0517-X; other names pass
        /// through unchanged.
        /// </summary>
        private string KonwersjaSerwis(string sPom, string tabela)
        {
            if (tabela.ToUpper().IndexOf("PA0021") >= 0) sPom = sPom.Replace("P0517_", "P0517-");
            if (tabela.ToUpper().IndexOf("PA0022") >= 0) sPom = sPom.Replace("P086_", "P086-");
            return sPom;
        }

        /// <summary>
        /// Disposes the designer container when it holds components, then lets the base form
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, wires their events, and lays out the main panel, button bar and
        /// status strip inside a fixed dialog without a control box, so the Anuluj button is the
        /// only close path while it is shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbnPojedynczo = new RadioButton();
            this.btnDajFolder = new Button();
            this.tbxFolderPlikow = new TextBox();
            this.label2 = new Label();
            this.folderBrowserDialog = new FolderBrowserDialog();
            this.rbnGrupowo = new RadioButton();
            this.tbxNazwa = new TextBox();
            this.lblNazwa = new Label();
            this.label1 = new Label();
            this.label3 = new Label();
            this.btnWykonaj = new Button();
            this.btnAnuluj = new Button();
            this.statusStrip = new StatusStrip();
            this.wiatrak = new ToolStripProgressBar();
            this.lPlik = new ToolStripStatusLabel();
            this.lLicznik = new ToolStripStatusLabel();
            this.cbxTylkoTekst = new CheckBox();
            this.label4 = new Label();
            this.tbxMaxRow = new TextBox();
            this.bgwEksport = new RaportPostepuBGW();
            this.pnlGlownyPanel = new Panel();
            this.panel1 = new Panel();
            this.statusStrip.SuspendLayout();
            this.pnlGlownyPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbnPojedynczo
            // 
            this.rbnPojedynczo.AutoSize = true;
            this.rbnPojedynczo.Checked = true;
            this.rbnPojedynczo.Location = new Point(32, 50);
            this.rbnPojedynczo.Name = "rbnPojedynczo";
            this.rbnPojedynczo.Size = new Size(424, 17);
            this.rbnPojedynczo.TabIndex = 0;
            this.rbnPojedynczo.TabStop = true;
            this.rbnPojedynczo.Text = "Każda tabela do osobnego skoroszytu Excel-owego o nazwie zgodnej z nazwą tabeli";
            this.rbnPojedynczo.UseVisualStyleBackColor = true;
            this.rbnPojedynczo.CheckedChanged += new EventHandler(this.rbnPojedynczo_CheckedChanged);
            // 
            // btnDajFolder
            // 
            this.btnDajFolder.Location = new Point(743, 5);
            this.btnDajFolder.Name = "btnDajFolder";
            this.btnDajFolder.Size = new Size(28, 23);
            this.btnDajFolder.TabIndex = 7;
            this.btnDajFolder.Text = "...";
            this.btnDajFolder.UseVisualStyleBackColor = true;
            this.btnDajFolder.Click += new EventHandler(this.btnDajFolder_Click);
            // 
            // tbxFolderPlikow
            // 
            // The fields stand right of their labels as Mono draws them (its font is wider than the designer's).
            this.tbxFolderPlikow.Location = new Point(318, 7);
            this.tbxFolderPlikow.Name = "tbxFolderPlikow";
            this.tbxFolderPlikow.Size = new Size(419, 20);
            this.tbxFolderPlikow.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(17, 10);
            this.label2.Name = "label2";
            this.label2.Size = new Size(242, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Folder z wynikowymi skoroszytami programu Excel";
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.ShowNewFolderButton = false;
            // 
            // rbnGrupowo
            // 
            this.rbnGrupowo.AutoSize = true;
            this.rbnGrupowo.Location = new Point(32, 74);
            this.rbnGrupowo.Name = "rbnGrupowo";
            this.rbnGrupowo.Size = new Size(507, 17);
            this.rbnGrupowo.TabIndex = 8;
            this.rbnGrupowo.Text = "Każda tabela do osobnej zakładki w jednym skoroszycie Excel-owym. Nazwa zakładki = nazwa tabeli.";
            this.rbnGrupowo.UseVisualStyleBackColor = true;
            this.rbnGrupowo.CheckedChanged += new EventHandler(this.rbnGrupowo_CheckedChanged);
            // 
            // tbxNazwa
            // 
            this.tbxNazwa.Location = new Point(289, 98);
            this.tbxNazwa.Name = "tbxNazwa";
            this.tbxNazwa.Size = new Size(448, 20);
            this.tbxNazwa.TabIndex = 9;
            this.tbxNazwa.Visible = false;
            // 
            // lblNazwa
            // 
            this.lblNazwa.AutoSize = true;
            this.lblNazwa.Location = new Point(93, 101);
            this.lblNazwa.Name = "lblNazwa";
            this.lblNazwa.Size = new Size(157, 13);
            this.lblNazwa.TabIndex = 10;
            this.lblNazwa.Text = "Nazwa skoroszytu Excel-owego";
            this.lblNazwa.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(20, 218);
            this.label1.Name = "label1";
            this.label1.Size = new Size(44, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Uwaga.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(32, 252);
            this.label3.Name = "label3";
            this.label3.Size = new Size(637, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Jeśli w podanym folderze już jest skoroszyt o podanej nazwie, program najpierw skasuje ten skoroszyt i następnie utworzy go na nowo.\r\n";
            // 
            // btnWykonaj
            // 
            this.btnWykonaj.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnWykonaj.Location = new Point(626, 10);
            this.btnWykonaj.Name = "btnWykonaj";
            this.btnWykonaj.Size = new Size(75, 23);
            this.btnWykonaj.TabIndex = 13;
            this.btnWykonaj.Text = "Wykonaj";
            this.btnWykonaj.UseVisualStyleBackColor = true;
            this.btnWykonaj.Click += new EventHandler(this.btnWykonaj_Click);
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAnuluj.Location = new Point(718, 10);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new Size(75, 23);
            this.btnAnuluj.TabIndex = 14;
            this.btnAnuluj.Text = "Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new EventHandler(this.btnAnuluj_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new ToolStripItem[] { this.wiatrak, this.lPlik, this.lLicznik });
            this.statusStrip.Location = new Point(0, 348);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new Size(810, 22);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 18;
            this.statusStrip.Text = "statusStrip1";
            // 
            // wiatrak
            // 
            this.wiatrak.AutoSize = false;
            this.wiatrak.Name = "wiatrak";
            this.wiatrak.Size = new Size(300, 16);
            // 
            // lPlik
            // 
            this.lPlik.Name = "lPlik";
            this.lPlik.Size = new Size(29, 17);
            this.lPlik.Text = "lPlik";
            // 
            // lLicznik
            // 
            this.lLicznik.Name = "lLicznik";
            this.lLicznik.Size = new Size(46, 17);
            this.lLicznik.Text = "lLicznik";
            // 
            // cbxTylkoTekst
            // 
            this.cbxTylkoTekst.AutoSize = true;
            this.cbxTylkoTekst.Location = new Point(32, 132);
            this.cbxTylkoTekst.Name = "cbxTylkoTekst";
            this.cbxTylkoTekst.Size = new Size(240, 17);
            this.cbxTylkoTekst.TabIndex = 19;
            this.cbxTylkoTekst.Text = "Konwertuj wszystkie wartości do formatu TXT";
            this.cbxTylkoTekst.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(29, 166);
            this.label4.Name = "label4";
            this.label4.Size = new Size(245, 13);
            this.label4.TabIndex = 20;
            this.label4.Text = "Maksymalna liczba wierszy w zakładce skoroszytu";
            // 
            // tbxMaxRow
            // 
            this.tbxMaxRow.Location = new Point(318, 163);
            this.tbxMaxRow.Name = "tbxMaxRow";
            this.tbxMaxRow.Size = new Size(121, 20);
            this.tbxMaxRow.TabIndex = 21;
            this.tbxMaxRow.Text = "300000";
            // 
            // bgwEksport
            // 
            this.bgwEksport.AnulowaniePrzetworzone = false;
            this.bgwEksport.WorkerReportsProgress = true;
            this.bgwEksport.WorkerSupportsCancellation = true;
            this.bgwEksport.DoWork += new DoWorkEventHandler(this.bgwEksport_DoWork);
            this.bgwEksport.ProgressChanged += new ProgressChangedEventHandler(this.bgwEksport_ProgressChanged);
            this.bgwEksport.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwEksport_RunWorkerCompleted);
            // 
            // pnlGlownyPanel
            // 
            this.pnlGlownyPanel.Controls.Add(this.label2);
            this.pnlGlownyPanel.Controls.Add(this.tbxMaxRow);
            this.pnlGlownyPanel.Controls.Add(this.rbnPojedynczo);
            this.pnlGlownyPanel.Controls.Add(this.label3);
            this.pnlGlownyPanel.Controls.Add(this.label4);
            this.pnlGlownyPanel.Controls.Add(this.label1);
            this.pnlGlownyPanel.Controls.Add(this.tbxFolderPlikow);
            this.pnlGlownyPanel.Controls.Add(this.cbxTylkoTekst);
            this.pnlGlownyPanel.Controls.Add(this.btnDajFolder);
            this.pnlGlownyPanel.Controls.Add(this.rbnGrupowo);
            this.pnlGlownyPanel.Controls.Add(this.tbxNazwa);
            this.pnlGlownyPanel.Controls.Add(this.lblNazwa);
            this.pnlGlownyPanel.Dock = DockStyle.Fill;
            this.pnlGlownyPanel.Location = new Point(0, 0);
            this.pnlGlownyPanel.Name = "pnlGlownyPanel";
            this.pnlGlownyPanel.Size = new Size(810, 302);
            this.pnlGlownyPanel.TabIndex = 22;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnWykonaj);
            this.panel1.Controls.Add(this.btnAnuluj);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 302);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(810, 46);
            this.panel1.TabIndex = 23;
            // 
            // ExportDoXLS
            // 
            this.AcceptButton = this.btnWykonaj;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(810, 370);
            this.Controls.Add(this.pnlGlownyPanel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportDoXLS";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Export wybranych tabel do  skoroszytów Excel";
            // After Text: Mono, keeping the window's size when Text brings the caption back, takes its height from the client.
            this.ControlBox = false;
            this.Shown += new EventHandler(this.ExportDoXLS_Shown);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.pnlGlownyPanel.ResumeLayout(false);
            this.pnlGlownyPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
