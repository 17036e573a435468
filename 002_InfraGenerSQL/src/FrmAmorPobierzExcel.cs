/*
 * Imports fixed-asset rows from the worksheet AMNKaSTra of an Excel workbook into the database,
 * for a month and year typed by the user. btnSzukaj_Click fills the path box through a file
 * dialog. btnOK_Click checks the year and month, calls ReadExcel to load the sheet into a
 * DataTable, then, for each row where AMNKaSTra.CzyIstnieje returns false, builds an AMNKaSTra
 * record and an AMDefKont record and saves them. Both record classes get the form's DostepBd
 * through SetBaza before they are used; the form receives that connection in its constructor.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using Infra.Bazy;
using System.IO;
using System.Data.SqlTypes;

namespace Infra.GenerSQL
{
    public partial class FrmAmorPobierzExcel : Form
    {
        /// <summary>
        /// Connection passed in by the caller; it is handed to AMNKaSTra and AMDefKont on every OK
        /// click.
        /// </summary>
        DostepBd baza;
        public FrmAmorPobierzExcel(DostepBd pBaza)
        {
            InitializeComponent();
            baza = pBaza;
            // Clears the designer text "Licznik" so the counter stays blank until an import
            // starts.
            lblLicznik.Text = "";
        }
        private void btnSzukaj_Click(object sender, EventArgs e)
        {
            // CheckFileExists makes the dialog refuse a path that does not exist. The text box can
            // still be edited by hand afterwards.
            openFileDialog.CheckFileExists = true;
            if (openFileDialog.ShowDialog(this) != DialogResult.OK)
                return;
            if (!String.IsNullOrWhiteSpace(openFileDialog.FileName))
                tbxPlikNazwa.Text = openFileDialog.FileName;
        }
        /// <summary>
        /// Loads every column of the worksheet AMNKaSTra into a new DataTable and picks the OLE DB
        /// provider from the file extension. On an error inside the try block the message is shown
        /// and the table is returned as it stands, possibly empty, so the caller gets no exception.
        /// </summary>
        public DataTable ReadExcel(string fileName)
        {
            string connectionString = string.Empty;
            DataTable dtexcel = new DataTable();

            // The comparison is exact and case-sensitive: "a.xls" uses the Jet provider, while
            // "a.XLS" or "a.xlsx" falls to the ACE branch. An empty path makes the FileInfo
            // constructor throw before the try block, so that error is not caught here.
            if (new FileInfo(fileName).Extension == ".xls")
                connectionString = "provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + ";Extended Properties='Excel 8.0;HRD=Yes;IMEX=1';";
            else
                connectionString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fileName + ";Extended Properties='Excel 12.0;HDR=YES';";

            using (OleDbConnection con = new OleDbConnection(connectionString))
            {
                try
                {
                    // The trailing $ addresses the whole worksheet as a table. btnOK_Click reads
                    // the columns by name, so the sheet's columns must carry those names.
                    OleDbDataAdapter oleAdpt = new OleDbDataAdapter("select * from [" + "AMNKaSTra$]", con);
                    oleAdpt.Fill(dtexcel); //fill excel data into dataTable

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            return dtexcel;
        }


        private void btnOK_Click(object sender, EventArgs e)
        {
            // Fixed for every record: stopa fills both multiplier fields of AMNKaSTra, and
            // wspUdzialu is the 100 percent share written to AMDefKont.
            decimal stopa = 1;
            decimal wspUdzialu = 100;
            // Done before any AMNKaSTra or AMDefKont call below, so both classes use this form's
            // connection.
            AMNKaSTra.SetBaza(baza);
            AMDefKont.SetBaza(baza);
            int rokSpr, miesSpr;
            // Both boxes must hold integers. No range check is made, so month 13 passes this test.
            if (!int.TryParse(tbxRok.Text, out rokSpr) || !int.TryParse(tbxMies.Text, out miesSpr))
            {
                MessageBox.Show("Nieprawidłowy rok lub miesiąc");
                return;
            }
            DataTable tabela = new DataTable();
            // If ReadExcel fails, it returns an empty table, the loop below does nothing, and the
            // form still reports Wykonano.
            tabela = ReadExcel(tbxPlikNazwa.Text);
            int licznik = 0;
            // j holds the row count once. lblLicznik shows "done/total", for example "3/120" on
            // the third row of 120. Refresh repaints it because the loop runs on the UI thread
            // without yielding.
            for (int j = tabela.Rows.Count, i = 0; i < j; i++)
            {
                licznik++;
                lblLicznik.Text = licznik.ToString() + "/" + j.ToString();
                lblLicznik.Refresh();
                // The body uses only row i, not k, so it runs once per column of that row.
                for (int k = 0; k < tabela.Columns.Count; k++)
                {
                    DataRow wiersz = tabela.Rows[i];
                    // int.Parse here and decimal.Parse below throw on empty or non-numeric cells.
                    // Nothing in this method catches the exception, so it stops the import at that
                    // row.
                    int kRST = int.Parse(wiersz["KRST"].ToString());
                    string nrInw = wiersz["NrInw"].ToString();
                    int rok = int.Parse(tbxRok.Text);
                    int mies = int.Parse(tbxMies.Text);
                    // Records are built only when CzyIstnieje returns false for this year, month,
                    // KRST and inventory number.
                    if (!AMNKaSTra.CzyIstnieje(rok, mies, kRST, nrInw))
                    {
                        // The sheet's AmBilBORR, AmPodBORR, UmBORR and WPBORR values each fill the
                        // month-opening, year-opening and cumulative fields, while the current,
                        // correction and disposal amounts start at 0. Dates become yyyyMMdd text,
                        // so 7 March 2015 becomes "20150307". Nazwa is cut to its first 40
                        // characters. When KRST is 0, syGrWNP comes from the sheet, syRodzWNP is
                        // "PROGR" and wskWNP is true; otherwise the first two are empty and wskWNP
                        // is false.
                        AMNKaSTra nowy = new AMNKaSTra()
                        {
                            amBilBiezMM = 0,
                            amBilBiezRR = 0,
                            amBilBOMM = decimal.Parse(wiersz["AmBilBORR"].ToString()),
                            amBilBORR = decimal.Parse(wiersz["AmBilBORR"].ToString()),
                            amBilKorMM = 0,
                            amBilKorRR = 0,
                            amBilNarast = decimal.Parse(wiersz["AmBilBORR"].ToString()),
                            amBilRozCzMM = 0,
                            amBilRozCzRR = 0,
                            amNKUPMM = 0,
                            amNKUPRR = 0,
                            amPodBiezMM = 0,
                            amPodBiezRR = 0,
                            amPodBOMM = decimal.Parse(wiersz["AmPodBORR"].ToString()),
                            amPodBORR = decimal.Parse(wiersz["AmPodBORR"].ToString()),
                            amPodKorMM = 0,
                            amPodKorRR = 0,
                            amPodNarast = decimal.Parse(wiersz["AmPodBORR"].ToString()),
                            amPodRozCzMM = 0,
                            amPodRozCzRR = 0,
                            amPodRozOgMM = 0,
                            amPodRozOgRR = 0,
                            blokadaBil = false,
                            blokadaPod = false,
                            dataCzas = DateTime.Now,
                            dotacNKUPMM = 0,
                            dotacNKUPNarast = 0,
                            dotacNKUPRR = 0,
                            dotacNRozCzMM = 0,
                            dotacNRozCzRR = 0,
                            dSP = "",
                            dzEkspl = DateTime.Parse(wiersz["DzEkspl"].ToString()).ToString("yyyyMMdd"),
                            dzPrzych = DateTime.Parse(wiersz["DzPrzych"].ToString()).ToString("yyyyMMdd"),
                            dzRozch = "00010101",
                            dzZakup = "00010101",
                            iloCzSkl = 0,
                            iloKontMPK = 1,
                            komentarz = "",
                            kRST = kRST,
                            liczUmAm = "UA",
                            metodaBil = wiersz["MetodaBil"].ToString(),
                            metodaPod = wiersz["MetodaPod"].ToString(),
                            miesiac = mies,
                            miesProd = int.Parse(wiersz["MiesProd"].ToString()),
                            nazwa = wiersz["Nazwa"].ToString().Length > 40 ? wiersz["Nazwa"].ToString().Substring(0, 40) : wiersz["Nazwa"].ToString(),
                            nrFabr = wiersz["NrFabr"].ToString(),
                            nrInw = nrInw,
                            nrProgNapr = 0,
                            odpisBil = decimal.Parse(wiersz["OdpisBil"].ToString()),
                            odpisPod = decimal.Parse(wiersz["OdpisPod"].ToString()),
                            oper = "GenerSQL",
                            pusste114 = "",
                            puste111 = 0,
                            puste113 = false,
                            rachBilPod = "O",
                            rok = rok,
                            sezon = false,
                            rokProd = int.Parse(wiersz["RokProd"].ToString()),
                            stopaBil = decimal.Parse(wiersz["StopaBil"].ToString()),
                            stopaPod = decimal.Parse(wiersz["StopaPod"].ToString()),
                            stopaUstBil = false,
                            stopaUstPod = false,
                            sumaIloCzSkl = "  0",
                            syDost = int.Parse(wiersz["SyDost"].ToString()),
                            syDotacji = "",
                            syGoWy = wiersz["SyGoWy"].ToString(),
                            syGrRoMaj = "WŁASNY",
                            syGrWNP = kRST == 0 ? wiersz["SyGrWNP"].ToString() : "",
                            syMod = 1,
                            syRodzDz = wiersz["SyRodzDz"].ToString(),
                            syRodzWNP = kRST == 0 ? "PROGR" : "",
                            syRoMaj = wiersz["SyRoMaj"].ToString(),
                            syStan = int.Parse(wiersz["SyStan"].ToString()),
                            syTyp = "1",
                            syZak = int.Parse(wiersz["SyZak"].ToString()),
                            ulgaInwMM = 0,
                            ulgaInwNarast = 0,
                            ulgaInwRozCzMM = 0,
                            ulgaInwRozCzRR = 0,
                            ulgaInwRR = 0,
                            umBiezMM = 0,
                            umBiezRR = 0,
                            umBOMM = decimal.Parse(wiersz["UmBORR"].ToString()),
                            umBORR = decimal.Parse(wiersz["UmBORR"].ToString()),
                            umKorMM = 0,
                            umKorRR = 0,
                            umNarast = decimal.Parse(wiersz["UmBORR"].ToString()),
                            umPrzychMM = 0,
                            umPrzychRR = 0,
                            umRozCzMM = 0,
                            umRozCzRR = 0,
                            umRozOgMM = 0,
                            umRozOgRR = 0,
                            wPBOMM = decimal.Parse(wiersz["WPBORR"].ToString()),
                            wPBORR = decimal.Parse(wiersz["WPBORR"].ToString()),
                            wPBrutto = decimal.Parse(wiersz["WPBORR"].ToString()),
                            wPPrzychMM = 0,
                            wPPrzychRR = 0,
                            wPRozCzMM = 0,
                            wPRozCzRR = 0,
                            wPRozOgMM = 0,
                            wPRozOgRR = 0,
                            wskDokOper = false,
                            wskLaczenia = false,
                            wskModerniz = false,
                            wskModOpis = false,
                            wskPodzialu = false,
                            wskPrzerzutu = false,
                            wskRozchCa = false,
                            wskWNP = kRST == 0 ? true : false,
                            wskZmianKRST = false,
                            wspPodwBil = stopa,
                            wspPodwPod = stopa,
                            wspPrzeceny = false,
                            wspSkupNskup = decimal.Parse(wiersz["WspSkupNskup"].ToString()),
                            zmianaZLpNa_D = false,
                        };
                        // One account assignment per asset: the sheet's Konto column fills both
                        // MPK fields, with a 100 percent share.
                        AMDefKont defKont = new AMDefKont()
                        {
                            grNum = "",
                            kRST = kRST,
                            mies = mies,
                            mPKNSKUP = wiersz["Konto"].ToString(),
                            mPKSKUP = wiersz["Konto"].ToString(),
                            nrDok = 0,
                            nrInw = nrInw,
                            nrKol = 1,
                            rok = rok,
                            rokS = 0,
                            udzialProcent = wspUdzialu
                        };
                        // The asset record is saved first, then the account assignment for the
                        // chosen month.
                        nowy.Dopisz();
                        defKont.Dopisz();
                        // The same AMDefKont object is moved to the next month and saved again.
                        // December rolls into the next year: month 12 of 2020 gives month 1 of
                        // 2021, while month 5 gives month 6 of the same year.
                        if (mies == 12)
                        {
                            defKont.mies = 1;
                            defKont.rok++;
                        }
                        else
                            defKont.mies++;

                        defKont.Dopisz();
                    }
                }
            }
            // Shown after the whole table is processed. The user sees no count of rows skipped
            // because they already existed.
            MessageBox.Show("Wykonano");
            this.Close();
        }
    }
}
