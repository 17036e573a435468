/*
 * Renumbers an employee's NrEwid across a fixed set of tables or, when the constructor flag is
 * set, links sick-benefit rows in KPZasChor to absence rows in KPAbsenc and to payroll components.
 * The flag picks the mode once: the Shown handler hides the renumbering controls in reconciliation
 * mode, and the Wykonaj button routes either to UzgodnijAbsencje or to Wykonaj. Wykonaj is called
 * once for the pair typed into the text boxes, or once per valid line of a chosen text file. For
 * each pair, KopiujDoNowego moves every table's rows to the new number and UsunStary then deletes
 * the old-number rows, all inside one transaction. The DostepBd and AnalizaBazySql objects come
 * from the caller; AnalizaBazySql supplies the key and column lists used to build the copy
 * statements.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using System.Data.SqlClient;
using Infra.Narzedzia;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;

namespace GenerSQL
{
    public partial class FrmPrzenumerujPracownikow : Form
    {
        /// <summary>
        /// Database wrapper shared by every method; Wykonaj opens and closes its connection and
        /// transaction once per pair, while UzgodnijAbsencje issues its statements without opening
        /// either itself.
        /// </summary>
        DostepBd baza = null;
        /// <summary>
        /// Supplies the primary-key column list and the column definitions per table, which
        /// KopiujDoNowego needs to choose between updating and copying and to build the insert
        /// column list.
        /// </summary>
        AnalizaBazySql analBazy = null;
        /// <summary>
        /// Mode flag, set once in the constructor and read both when the form is shown and when the
        /// button is clicked.
        /// </summary>
        bool uzgodnijAbsencje = false;

        public FrmPrzenumerujPracownikow(bool pUzgodnienieAbsencji, DostepBd pBaza, AnalizaBazySql pAnalBazy)
        {
            InitializeComponent();
            baza = pBaza;
            analBazy = pAnalBazy;
            // Clears the designer's placeholder text so the progress label starts empty until a
            // step writes to it.
            lblTabela.Text = "";
            uzgodnijAbsencje = pUzgodnienieAbsencji;
        }

        /// <summary>
        /// Runs after the form is first displayed. In reconciliation mode it hides the radio
        /// buttons and the number panel, because that mode takes no input, and replaces label1 with
        /// a step-by-step description; in renumbering mode the designer layout is left as is.
        /// </summary>
        private void FrmPrzenumerujPracownikow_Shown(object sender, EventArgs e)
        {
            if (uzgodnijAbsencje)
            {
                panelDane.Visible = false;
                rbnPojedynczy.Visible = false;
                rbnLista.Visible = false;
                label1.Text = "\r\nFunkcja wykona:\r\n1. w KPZasChor ustawi NrZasilkuMagic = 0 - tytaj będzie wpisywany 'stary' NrAbsencji gdy będzie aktualizacja\r\n\r\n2. dla tych pozycji z KPZasChor dla których w KPAbsenc jest zgodny (NrUmowy, TypUmowy, NrEwid, OkrZasOd) to ustawi NrAbsencji\r\n\r\n3. dla pozostałych pozycji z KPZasChor (czyli tych dla których NrZasilku Magic jest jeszcze = 0)\r\n   poszuka w KPAbsenc rekordów dla których jest zgodny NrEwid, NrUmowy i TypUmowy a OkrZasOd zawiera się w przedziale DataOd i DataDo.\r\n   Jeśli znajdzie się dokładnie 1 taki rekord w KPAbsenc to NrAbsencji wpisze do KPZasChor.\r\n   Jeśli brak lub jest kilka takich wierszy to sygnalizacja (komunikat).\r\n\r\n4. Następnie pobrane zostają KPWyplatySkladniki gdzie RokObrach = 2019 i NrZasilku> 0\r\n   Dla każdego znalezionego rekordu z KPWyplatySkladniki jeśli pierwsza litera KodSkPl = 'Z' wykonuje:\r\n   a) szuka w KPZasChor rekordu zgodnego (NrEwid, NrZasilku, NrZasilkuMagic=NrAbsencji i (NrListyZas=NrListy lub NrListyZas=0)\r\n   b) Jeśli znajdzie się dokładnie 1 taki rekord to w \r\n        KPWyplatySkladniki ustawia NrAbsencji, OkresAbsOd i OkrAbsDo, a w\r\n        KPZasChor ustawia NrListyZas\r\n   c) Jeśli brak lub jest kilka takich wierszy to sygnalizacja (komunikat).";

            }
        }

        /// <summary>
        /// Both radio buttons are wired to this handler, so switching either one recomputes the
        /// panel state from rbnPojedynczy alone. The number boxes are usable only while single
        /// renumbering is chosen.
        /// </summary>
        private void rbnPojedynczy_CheckedChanged(object sender, EventArgs e)
        {
            panelDane.Enabled = rbnPojedynczy.Checked;
        }

        /// <summary>
        /// Also fires on Enter, since btnWykonaj is the form's AcceptButton.
        /// </summary>
        private void btnWykonaj_Click(object sender, EventArgs e)
        {
            if (uzgodnijAbsencje)
            {
                // Reconciliation runs to the end, showing its own messages, and the form closes
                // afterwards.
                UzgodnijAbsencje();
                Close();
            }
            else
            {
                // Neither radio button is checked by the code shown, so pressing the button before
                // choosing one takes the file branch below.
                Int32 stary = 0;
                Int32 nowy = 0;
                if (rbnPojedynczy.Checked)
                {
                    // A failed parse sets the out value to 0, so non-numeric text such as "abc"
                    // becomes 0 and is caught by the check that follows.
                    Int32.TryParse(tbxStary.Text, out stary);
                    Int32.TryParse(tbxNowy.Text, out nowy);
                    if (stary <= 0 || nowy <= 0)
                    {
                        MessageBox.Show("Numer stary lub numer nowy nie jest liczbą większą od zera", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else Wykonaj(stary, nowy);
                }
                else
                {
                    // Each line of the file is expected as "old|new", e.g. "120|4500" runs
                    // Wykonaj(120, 4500). A line without a '|' is skipped, fields after the second
                    // are ignored, and a line such as "x|5" parses old as 0 and is skipped
                    // silently.
                    OpenFileDialog plik = new OpenFileDialog()
                    {
                        Title = "Wybierz plik zawierajacy numery ewidencyjne do przenumerowania",
                        DefaultExt = ".txt",
                        CheckFileExists = true
                    };
                    // Cancelling the dialog leaves without reading anything.
                    if (plik.ShowDialog() != DialogResult.OK) return;
                    StreamReader wejście = new StreamReader(plik.FileName);
                    string linia = wejście.ReadLine();
                    while (linia != null)
                    {
                        String[] pola = linia.Split('|');
                        if (pola.Length > 1)
                        {
                            // TryParse resets stary and nowy on each line, even on failure, so a
                            // bad line cannot reuse the previous line's numbers.
                            Int32.TryParse(pola[0], out stary);
                            Int32.TryParse(pola[1], out nowy);
                            // Each valid pair gets its own Wykonaj call and therefore its own
                            // transaction, so an error on one line rolls back only that pair and
                            // the loop goes on with the next line.
                            if (stary > 0 && nowy > 0)
                                Wykonaj(stary, nowy);
                        }
                        linia = wejście.ReadLine();
                    }
                    wejście.Close();
                }
            }
        }

        /// <summary>
        /// Renumbers one employee from stary to nowy in a single transaction. The copy pass runs
        /// over every listed table before any delete, so the new-number rows already exist when the
        /// old ones are removed. Tables whose key lacks NrEwid are updated in place during the copy
        /// pass, so a later UsunStary on them finds no old-number rows.
        /// </summary>
        void Wykonaj(int stary, int nowy)
        {
            lblTabela.Text = "";
            // Refresh forces the label to repaint, because the whole operation runs on the UI
            // thread without returning to the message loop.
            lblTabela.Refresh();
            // The connection and transaction must be open before the first statement, because
            // every KopiujDoNowego and UsunStary call runs through the same baza.
            baza.OtworzPolaczenie(); 
            baza.OtworzTransakcje();
            try
            {
                KopiujDoNowego(stary, nowy, "XKOP");
                KopiujDoNowego(stary, nowy, "FKRozrachunkiCechy");
                KopiujDoNowego(stary, nowy, "XSlOdsetek");
                KopiujDoNowego(stary, nowy, "XMedia");
                KopiujDoNowego(stary, nowy, "XNotatnik");
                KopiujDoNowego(stary, nowy, "FKDokPismaWyk");
                KopiujDoNowego(stary, nowy, "XKOPDokId");
                KopiujDoNowego(stary, nowy, "KPKOP");
                KopiujDoNowego(stary, nowy, "KPObcyPrac");
                KopiujDoNowego(stary, nowy, "KPObcyPracStaz");
                KopiujDoNowego(stary, nowy, "KPKOPWarunkiSzczegolne");
                KopiujDoNowego(stary, nowy, "KPKOP_PPK");
                KopiujDoNowego(stary, nowy, "KPKOPKursy");
                KopiujDoNowego(stary, nowy, "KPKOPJezyki");
                KopiujDoNowego(stary, nowy, "KPKOPUprZawod");
                KopiujDoNowego(stary, nowy, "KPPodstUrlop");
                KopiujDoNowego(stary, nowy, "KPArkuszOcenyPracownik");
                KopiujDoNowego(stary, nowy, "KPKUPiC");
                KopiujDoNowego(stary, nowy, "KPAbsenc");
                KopiujDoNowego(stary, nowy, "KPCzPEwid");
                KopiujDoNowego(stary, nowy, "KPPlanUrlopu");
                KopiujDoNowego(stary, nowy, "KPDelegacje");
                KopiujDoNowego(stary, nowy, "KPHarmCzP");
                KopiujDoNowego(stary, nowy, "KPCzPOdbiorWolnego");
                KopiujDoNowego(stary, nowy, "KPZasChor");
                KopiujDoNowego(stary, nowy, "KPKOPKary");
                KopiujDoNowego(stary, nowy, "KPKOPBadania");
                KopiujDoNowego(stary, nowy, "KPDokPrac");
                KopiujDoNowego(stary, nowy, "KPKHP");
                KopiujDoNowego(stary, nowy, "KPKUPiCDaneUmowy");
                KopiujDoNowego(stary, nowy, "KPKOPNagrody");
                KopiujDoNowego(stary, nowy, "KPUCPlaceWzor");
                KopiujDoNowego(stary, nowy, "KPKUPiCKontrola");
                KopiujDoNowego(stary, nowy, "KPKUPlace");
                KopiujDoNowego(stary, nowy, "KPStZatrD");
                KopiujDoNowego(stary, nowy, "KPStZatrSoD");
                KopiujDoNowego(stary, nowy, "KPUpStaz");
                KopiujDoNowego(stary, nowy, "KPKUPiCUZUS");
                KopiujDoNowego(stary, nowy, "KPUCRachunki");
                KopiujDoNowego(stary, nowy, "KPUCRachSkl");
                KopiujDoNowego(stary, nowy, "KPWyplatyOsoby");
                KopiujDoNowego(stary, nowy, "KPWyplatyPrzelewy");
                KopiujDoNowego(stary, nowy, "KPStZatrS");
                KopiujDoNowego(stary, nowy, "KPStZatrSoS");
                KopiujDoNowego(stary, nowy, "KPStaleSkladniki");
                KopiujDoNowego(stary, nowy, "KPKOPKursBHP");
                KopiujDoNowego(stary, nowy, "KPKUPiCStKosz");
                KopiujDoNowego(stary, nowy, "KPLimityAbsPrac");
                KopiujDoNowego(stary, nowy, "KPKUPiCSklZUS");
                KopiujDoNowego(stary, nowy, "KPKOPInwal");
                KopiujDoNowego(stary, nowy, "KPPodatki");
                KopiujDoNowego(stary, nowy, "KPKOPWykszt");
                KopiujDoNowego(stary, nowy, "KPImportZLA");
                KopiujDoNowego(stary, nowy, "KPPodatkiOswiadczRok");
                KopiujDoNowego(stary, nowy, "KPPodatkiOdliczRR");

                KopiujDoNowego(stary, nowy, "XKOPBank");
                KopiujDoNowego(stary, nowy, "XKOPRodzina");
                KopiujDoNowego(stary, nowy, "KPAbsencStaz");
                KopiujDoNowego(stary, nowy, "KPCzpBilans");
                KopiujDoNowego(stary, nowy, "KPEUslugiRaport");
                KopiujDoNowego(stary, nowy, "KPKOPOswiadczRok");
                KopiujDoNowego(stary, nowy, "KPKUPiCSlowSO");
                KopiujDoNowego(stary, nowy, "KPNFZPrac");
                KopiujDoNowego(stary, nowy, "KPOkresySprawRaporty");
                KopiujDoNowego(stary, nowy, "KPPodstChorKwart");
                KopiujDoNowego(stary, nowy, "KPPodstChorMc");
                KopiujDoNowego(stary, nowy, "KPPodstChorRok");
                KopiujDoNowego(stary, nowy, "KPWyplatyRaport");
                KopiujDoNowego(stary, nowy, "KPZUSDokZglosz");
                KopiujDoNowego(stary, nowy, "KPZUSRaportSkladek");

                KopiujDoNowego(stary, nowy, "XKPRozdKo");
                KopiujDoNowego(stary, nowy, "KPWyplatySkladniki");

                UsunStary(stary, "KPCzPEwid");
                UsunStary(stary, "KPPlanUrlopu");
                UsunStary(stary, "KPDelegacje");
                UsunStary(stary, "KPHarmCzP");
                UsunStary(stary, "KPCzPOdbiorWolnego");
                UsunStary(stary, "KPWyplatySkladniki");
                UsunStary(stary, "KPZasChor");
                UsunStary(stary, "KPStZatrSoD");
                UsunStary(stary, "KPUCRachSkl");
                UsunStary(stary, "KPWyplatyPrzelewy");
                UsunStary(stary, "KPStZatrSoS");
                UsunStary(stary, "KPObcyPracStaz");
                UsunStary(stary, "KPAbsenc");
                UsunStary(stary, "KPKOPKary");
                UsunStary(stary, "KPKOPBadania");
                UsunStary(stary, "KPDokPrac");
                UsunStary(stary, "KPKHP");
                UsunStary(stary, "KPKUPiCDaneUmowy");
                UsunStary(stary, "KPKOPNagrody");
                UsunStary(stary, "KPUCPlaceWzor");
                UsunStary(stary, "KPDokPrac");
                UsunStary(stary, "KPKUPiCKontrola");
                UsunStary(stary, "KPKUPlace");
                UsunStary(stary, "KPStZatrD");
                UsunStary(stary, "KPUpStaz");
                UsunStary(stary, "KPKUPiCUZUS");
                UsunStary(stary, "KPUCRachunki");
                UsunStary(stary, "KPWyplatyOsoby");
                UsunStary(stary, "KPStZatrS");
                UsunStary(stary, "KPStaleSkladniki");
                UsunStary(stary, "KPKOPKursBHP");
                UsunStary(stary, "KPKUPiCStKosz");
                UsunStary(stary, "KPLimityAbsPrac");
                UsunStary(stary, "KPKUPiCSklZUS");
                UsunStary(stary, "KPObcyPrac");
                UsunStary(stary, "KPKOPWarunkiSzczegolne");
                UsunStary(stary, "KPKOP_PPK");
                UsunStary(stary, "KPKOPKursy");
                UsunStary(stary, "KPKOPJezyki");
                UsunStary(stary, "KPKOPUprZawod");
                UsunStary(stary, "KPPodstUrlop");
                UsunStary(stary, "KPArkuszOcenyPracownik");
                UsunStary(stary, "KPKUPiC");
                UsunStary(stary, "KPKOPInwal");
                UsunStary(stary, "KPPodatki");
                UsunStary(stary, "KPKOPWykszt");
                UsunStary(stary, "KPImportZLA");
                UsunStary(stary, "KPPodatkiOswiadczRok");
                UsunStary(stary, "KPPodatkiOdliczRR");
                UsunStary(stary, "FKRozrachunkiCechy");
                UsunStary(stary, "XSlOdsetek");
                UsunStary(stary, "XMedia");
                UsunStary(stary, "XNotatnik");
                UsunStary(stary, "FKDokPismaWyk");
                UsunStary(stary, "XKOPDokId");
                UsunStary(stary, "KPKOP");
                UsunStary(stary, "XKOPBank");
                UsunStary(stary, "XKOPRodzina");
                UsunStary(stary, "XKOP");
                UsunStary(stary, "KPAbsencStaz");
                UsunStary(stary, "KPCzpBilans");
                UsunStary(stary, "KPEUslugiRaport");
                UsunStary(stary, "KPKOPOswiadczRok");
                UsunStary(stary, "KPKUPiCSlowSO");
                UsunStary(stary, "KPNFZPrac");
                UsunStary(stary, "KPOkresySprawRaporty");
                UsunStary(stary, "KPPodstChorKwart");
                UsunStary(stary, "KPPodstChorMc");
                UsunStary(stary, "KPPodstChorRok");
                UsunStary(stary, "KPWyplatyRaport");
                UsunStary(stary, "KPZUSDokZglosz");
                UsunStary(stary, "KPZUSRaportSkladek");

                UsunStary(stary, "XKPRozdKo");

                // Commit happens only after the last delete has returned; the connection is then
                // closed.
                baza.ZamknijTransakcje(true);
                baza.ZamknijPolaczenie();
            }
            catch (Exception ex)
            {
                // Any exception from a copy or delete rolls back every statement of this pair and
                // closes the connection. The message includes the old number so the user can tell
                // which pair of a file run failed.
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                MessageBox.Show("Numer 'stary'="+stary+System.Environment.NewLine+ex.Message);
            }
            // Clears the progress text after both success and failure.
            lblTabela.Text = "";
            lblTabela.Refresh();
        }
        /// <summary>
        /// Moves one table's rows from stary to nowy. If NrEwid is not among the table's
        /// primary-key columns, a single UPDATE renumbers the rows in place. Otherwise the rows are
        /// duplicated with an INSERT ... SELECT that writes nowy in place of NrEwid, and the
        /// originals are left for UsunStary. Example: for columns Id (identity), NrEwid and Kwota,
        /// with 120 renumbered to 4500, the statement is "insert into T (NrEwid,Kwota) select
        /// 4500,Kwota from T where nrewid=120".
        /// </summary>
        void KopiujDoNowego(int stary, int nowy, string tabela)
        {
            lblTabela.Text = stary.ToString() + " Kopiuję - tworzę nowy " + tabela;
            lblTabela.Refresh();
            ArrayList pkDef = null;
            pkDef = analBazy.DajPKTabeli(tabela);
            bool jestPK = false;
            // The key name is compared in upper case, so "NrEwid", "NREWID" or "nrewid" all count;
            // any match among the key columns sets the flag.
            for (int i = 0; i < pkDef.Count; i++)
            {
                if (pkDef[i].ToString().ToUpper() == "NREWID")
                    jestPK = true;
            }
            if (!jestPK)
            {
                baza.PolBezW("update "+ tabela+ " set NrEwid=" + nowy.ToString() + " where NrEwid=" + stary.ToString());
            }
            else
            {
                string listaPolDanych = ""; //do wstawiania
                string listaPol = ""; //do wyliczania wartości
                // Records whether a column has already been appended, so commas go between items
                // and never before the first one.
                bool ktorasIstnieje = false;
                ArrayList macierzDefPol = analBazy.DajDefPolTabeli(tabela);
                DefPolTabeli pole;
                for (int i = 0; i < macierzDefPol.Count; i++)
                {
                    pole = (DefPolTabeli)macierzDefPol[i];
                    // Identity columns are left out of both lists, so the database generates fresh
                    // values for the copied rows.
                    if (pole.isIdentity == 0)
                    {
                        if (ktorasIstnieje)
                        {
                            listaPolDanych += ",";
                            listaPol += ",";
                        }
                        // Both lists keep the same order: the target list names NrEwid, and at
                        // that position the select list holds the literal new number instead of
                        // the column.
                        if (pole.nazwa.ToUpper() == "NREWID")
                        {
                            listaPolDanych += nowy.ToString();
                            listaPol += "NrEwid";
                        }
                        else
                        {
                            listaPolDanych += pole.nazwa;
                            listaPol += pole.nazwa;
                        }
                        ktorasIstnieje = true;
                    }
                }
                // When no row has the old number, the SELECT returns nothing and the insert adds
                // no rows.
                String zapytanie = "insert into " + tabela + " (" + listaPol + ") select " + listaPolDanych + " from " + tabela + " where nrewid=" + stary.ToString();
                baza.PolBezW(zapytanie);
            }
        }

        /// <summary>
        /// Deletes every row of the table that still carries the old number; it runs in the
        /// transaction opened by Wykonaj.
        /// </summary>
        void UsunStary(int stary, string tabela)
        {
            lblTabela.Text = "Usuwam stary (" + stary.ToString() + ") - " + tabela;
            lblTabela.Refresh();
            baza.PolBezW("delete from " + tabela + " where NrEwid=" + stary.ToString());
        }

        /// <summary>
        /// Reconciles benefit, absence and payroll data in three stages. It builds a permission
        /// object over an empty Permission/Given table and hands it, together with baza, to the
        /// static setters of KPZasChor, KPAbsenc and KPWyplatySkladniki before any of their loading
        /// or Modyfikuj calls. Stages 1 and 2 give each KPZasChor row a new NrAbsencji from
        /// KPAbsenc and keep the old one in NrZasilkuMagic. Stage 3 uses that stored old number to
        /// find the KPZasChor row behind each payroll component.
        /// </summary>
        void UzgodnijAbsencje()
        {
            DataTable daneDoDostepu = new DataTable();
            daneDoDostepu.Columns.Add("Permission");
            daneDoDostepu.Columns.Add("Given");
            Uprawnienia uprawnienia = new Uprawnienia(daneDoDostepu, "", "GenerSQL", "GenerSQL", null);
            uprawnienia.SetBaza(baza);

            KPZasChor.SetBaza(baza);
            KPZasChor.SetUprawnienia(uprawnienia);
            KPAbsenc.SetBaza(baza);
            KPAbsenc.SetUprawnienia(uprawnienia);
            KPWyplatySkladniki.SetBaza(baza);
            KPWyplatySkladniki.SetUprawnienia(uprawnienia);
            DataSet dZaschor = new DataSet();
            DataTable dAbsencji = new DataTable();

            // Resets the marker column on every row first: later stages treat NrZasilkuMagic = 0
            // as "not matched yet". A row whose previous NrAbsencji was itself 0 still reads 0
            // after matching and is therefore processed again in stage 2.
            baza.PolBezW("update kpzaschor set NrZasilkuMagic=0");

            lblTabela.Text = "Etap 1/3.";
            KPZasChor.DajWszystko(dZaschor);
            foreach (DataRow row in dZaschor.Tables[0].Rows)
            {
                KPZasChor zasChor = KPZasChor.DataRow2KPZasChor(row);
                this.lblTabela.Text = "Etap 1/3. NrEwid=" + zasChor.nrEwid.Value;

                // Stage 1 looks for an exact match on contract number, contract type, NrEwid and
                // the benefit start date (date part only). If none is found, a message is shown
                // and the row keeps 0 for stage 2.
                KPAbsenc absen = KPAbsenc.DajObiekt(zasChor.nrUmowy, zasChor.typUmowy.Value, zasChor.nrEwid.Value, zasChor.okrZasOd.Value.Date, '\0');
                if (absen == null)
                {
                    MessageBox.Show("Jest w KPZasCho, brak w KPAbsenc, NrEwid=" + zasChor.nrEwid.Value + System.Environment.NewLine
                        + "NrUmowy=" + zasChor.nrUmowy
                        + "  OkresZasOd=" + zasChor.okrZasOd.Value + System.Environment.NewLine
                        + "OkresZasDo=" + zasChor.okrZasDo.Value);
                }
                else
                {
                    // The old NrAbsencji must be saved into NrZasilkuMagic before it is
                    // overwritten. Stage 3 matches payroll components, which still carry the old
                    // number, against that saved value.
                    zasChor.nrZasilkuMagic = zasChor.nrAbsencji.Value;
                    zasChor.nrAbsencji = absen.nrAbsencji.Value;
                    zasChor.Modyfikuj();
                }
            }

            lblTabela.Text = "Etap 2/3.";
            // Reloads the rows so stage 2 sees the NrZasilkuMagic values written in stage 1, not
            // the copies loaded before it.
            dZaschor.Clear();
            KPZasChor.DajWszystko(dZaschor);
            foreach (DataRow row in dZaschor.Tables[0].Rows)
            {
                KPZasChor zasChor = KPZasChor.DataRow2KPZasChor(row);
                // Only rows that stage 1 did not match are revisited.
                if (zasChor.nrZasilkuMagic == 0)
                {
                    this.lblTabela.Text = "Etap 2/3. NrEwid=" + zasChor.nrEwid.Value;
                    dAbsencji.Clear();
                    // Looser match: the benefit start date only has to fall between DataOd and
                    // DataDo, with the same NrEwid, contract number and type. The array gives each
                    // @n parameter as value, DbType and size in turn, and the one-character
                    // contract type is passed as a fixed-length string.
                    dAbsencji = baza.PolDajDT_DA("SELECT * FROM KPAbsenc WHERE NrEwid = @0 AND @1 BETWEEN DataOd AND DataDo and NrUmowy=@2 and TypUmowy=@3",
                        new object[] { zasChor.nrEwid.Value, System.Data.DbType.Int32, 32, zasChor.okrZasOd.Value.Date, System.Data.DbType.Date, 10,
                        zasChor.nrUmowy, System.Data.DbType.String, zasChor.nrUmowy.Length, zasChor.typUmowy.Value.ToString(), System.Data.DbType.StringFixedLength, 1 });
                    // Only exactly one candidate is accepted. With zero or several rows the user
                    // is told, and the row keeps NrZasilkuMagic = 0.
                    if(dAbsencji.Rows.Count==0)
                    {
                        MessageBox.Show("Jest w KPZasCho, brak w KPAbsenc, NrEwid=" + zasChor.nrEwid.Value + System.Environment.NewLine
                            + "NrUmowy=" + zasChor.nrUmowy
                            + "  OkresZasOd=" + zasChor.okrZasOd.Value + System.Environment.NewLine
                            + "OkresZasDo=" + zasChor.okrZasDo.Value);
                    }
                    else if (dAbsencji.Rows.Count > 1)
                    {
                        MessageBox.Show("Jest w KPZasCho, WIELE w KPAbsenc, NrEwid=" + zasChor.nrEwid.Value + System.Environment.NewLine
                            + "NrUmowy=" + zasChor.nrUmowy
                            + "  OkresZasOd=" + zasChor.okrZasOd.Value + System.Environment.NewLine
                            + "OkresZasDo=" + zasChor.okrZasDo.Value);
                    }
                    else
                    {
                        KPAbsenc absen = KPAbsenc.DataRow2KPAbsenc(dAbsencji.Rows[0]);
                        zasChor.nrZasilkuMagic = zasChor.nrAbsencji.Value;
                        zasChor.nrAbsencji = absen.nrAbsencji.Value;
                        zasChor.Modyfikuj();
                    }
                }
            }


            lblTabela.Text = "Etap 3/3.";
            dAbsencji.Clear();
            // Stage 3 reads payroll components with rokobrach 2019 and a positive nrzasilku; only
            // those whose kodSkPl starts with "Z" are processed below.
            dAbsencji = baza.PolDajDT_DA("select * from kpwyplatyskladniki where rokobrach=2019 and nrzasilku>0");
            foreach (DataRow row in dAbsencji.Rows)
            {
                KPWyplatySkladniki wplSkl = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(row);
                DataTable dKPZasChor = new DataTable();
                lblTabela.Text = "Etap 3/3. NrEwid=" + wplSkl.nrEwid.Value;
                if (wplSkl.kodSkPl.Substring(0,1)=="Z")
                {
                    // Finds the benefit row by NrEwid and NrZasilku, with NrZasilkuMagic equal to
                    // the component's current (old) absence number, and a list number that equals
                    // the component's list or is still 0. Example: after a component on list 7
                    // stamps NrListyZas = 7, later components on list 7 still match that row, but
                    // a component on list 8 no longer does.
                    dKPZasChor = baza.PolDajDT_DA("select * from KPZasChor where NrEwid=@0 and NrZasilku=@1 and NrZasilkuMagic=@2 and (NrListyZas=@3 or NrListyZas=0)",
                        new object[] { wplSkl.nrEwid.Value, System.Data.DbType.Int32, 32, wplSkl.nrZasilku.Value, System.Data.DbType.Int32, 32, wplSkl.nrAbsencji.Value, System.Data.DbType.Int32, 32, wplSkl.nrListy.Value, System.Data.DbType.Int32, 32 });
                    if (dKPZasChor.Rows.Count == 0)
                    {
                        MessageBox.Show("Jest w KPWyplatySkladniki, brak w KPZasChor, NrEwid=" + wplSkl.nrEwid.Value + System.Environment.NewLine+
                            "NrZasilku=" + wplSkl.nrZasilku.Value+"  NrZasilkuMagic(NrAbsencji)="+wplSkl.nrAbsencji.Value+
                            System.Environment.NewLine+ "NrListyZas="+wplSkl.nrListy.Value+" MiesObrach="+wplSkl.mcObrach.Value);
                    }
                    else if (dKPZasChor.Rows.Count > 1)
                    {
                        MessageBox.Show("Jest w KPWyplatySkladniki, wiele w KPZasChor, NrEwid=" + wplSkl.nrEwid.Value + System.Environment.NewLine +
                            "NrZasilku=" + wplSkl.nrZasilku.Value + "  NrZasilkuMagic(NrAbsencji)=" + wplSkl.nrAbsencji.Value +
                            System.Environment.NewLine + "NrListyZas=" + wplSkl.nrListy.Value + " MiesObrach=" + wplSkl.mcObrach.Value);
                    }
                    else
                    {
                        // With exactly one match, the component takes the new absence number and
                        // the benefit dates (date part only). The benefit row then records the
                        // component's list number, which narrows later lookups as described above.
                        KPZasChor zasChor = KPZasChor.DataRow2KPZasChor(dKPZasChor.Rows[0]);
                        wplSkl.nrAbsencji = zasChor.nrAbsencji.Value;
                        wplSkl.okresAbsOd = zasChor.okrZasOd.Value.Date;
                        wplSkl.okresAbsDo = zasChor.okrZasDo.Value.Date;
                        wplSkl.Modyfikuj();

                        zasChor.nrListyZas = wplSkl.nrListy.Value;
                        zasChor.Modyfikuj();
                    }
                }
            }

            // Rows that neither stage 1 nor stage 2 matched can be found afterwards by
            // NrZasilkuMagic = 0.
            MessageBox.Show("Funkcja wykonana."+System.Environment.NewLine+System.Environment.NewLine+"Rekordy nie poprawione w KPZasChor mają NrZasilkuMagic = 0"+System.Environment.NewLine);
        }
    }
}
