/*
 * Event handlers of a Windows Forms maintenance form that acts on one SQL Server database through
 * the shared fields baza (runs commands and queries) and analBazy (reads and changes table
 * structure). Most handlers read the two checked lists tabeleCheck and tabeleTechniczne, turn
 * their items into table names and then show, export, describe or drop those tables. Other
 * handlers create or drop the INFRALog table and the per-table triggers, and use the progress bar
 * wiatrak while they loop over the tables in tabele. The rest export and import the documents held
 * in Wzorce, restore the database from a backup file, send contractor lines to a web service, and
 * turn rows of an external DBF database into contract, payroll and tax records.
 */
using System;
using System.Collections;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Text;
using Infra.Narzedzia;
using Infra.Bazy;
using Infra.Standardy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.KP.Dziedzinowa;
using DaneInstallWS;

namespace Infra.GenerSQL
{
    public partial class GenerSQLMain : System.Windows.Forms.Form
    {
        private void zapiszKsiegi_Click(object sender, EventArgs e)
        {
            // The web service client is created before the folder dialog is shown, so it exists
            // even when the user cancels.
            DaneInstallWS.eu.euslugi.firma.www.WebService dfs = new DaneInstallWS.eu.euslugi.firma.www.WebService();
            if (folderDialog.ShowDialog() != DialogResult.OK)
                return;
            // The input file name is fixed; only its folder comes from the dialog.
            string nazwaPl = folderDialog.SelectedPath + @"\KontrahFIS.txt";
            string wartosc;
            StreamReader plik = null;
            try
            {
                plik = new StreamReader(nazwaPl, System.Text.Encoding.Default);
            }
            catch
            {
                // If the file cannot be opened, the method returns without any message.
                return;
            }

            try
            {
            while ((wartosc = plik.ReadLine()) != null)
            {
                if (wartosc.Length > 0)
                {
                    int i, j = 0;
                    string nip = "";
                    i = 0;
                    // The tax number is read only when the last "','" lies within the final 20
                    // characters. Example: "'A','123-456-78-90'" has length 19 and the separator
                    // at index 2, and 2 > -1, so the test passes.
                    if (wartosc.LastIndexOf("','") > wartosc.Length - 20)
                    {
                        // j is the closing quote and i the first character after the separator. In
                        // the example j = 18 and i = 5.
                        j = wartosc.LastIndexOf("'");
                        i = wartosc.LastIndexOf("','") + 3;
                        // A value of five characters or fewer between the separator and the
                        // closing quote is treated as missing. In the example 5 < 13, so
                        // Substring(5, 13) gives "123-456-78-90", and removing the dashes gives
                        // "1234567890".
                        if (i < j - 5)
                        {
                            nip = wartosc.Substring(i, j - i);
                            nip = nip.Replace("-", "");
                        }
                        else
                            nip = "";
                    }

                    // The line is extended with the tax number (or '' when none was found), the
                    // marker 'Kopia' and the SQL Server call getdate(), so the server supplies the
                    // timestamp. In the example ",'1234567890','Kopia',getdate()" is appended.
                    wartosc = wartosc + ",'" + nip + "','Kopia',getdate()";
                    dfs.KontrahenciDopiszWiersz(wartosc);
                }
            }
            }
            finally
            {
                // The finally block closes the reader even when a web service call throws. The
                // success message is then skipped, because the exception still propagates.
                plik.Close();
            }
            MessageBox.Show("Wczytanie przebiegło pomyślnie", "Komunikat:", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void obcaBazaZalozPlikINFRA_Click(object sender, System.EventArgs e)
        {
            string polecenie;
            // The table is created only if no user table with that name exists, so the handler can
            // be run again without error. The primary key over table, action and time means two
            // log rows with the same three values cannot both be stored.
            polecenie = @"
            if not exists 
            (select * from dbo.sysobjects where id = object_id('INFRALog') 
            and OBJECTPROPERTY(id,'IsUserTable') = 1)
            begin
            create table INFRALog (
                Tabela varchar(128) not null,
                Akcja varchar(30) not null,
                Klucze varchar(256) not null,
                DataCzas datetime not null)  

                 alter table INFRALog
                    add constraint INFRALog_PK primary key clustered 
                    (Tabela, Akcja, DataCzas)
            end
            ";
            try
            {
                baza.PolBezW(polecenie);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void obcaBazaGenerujTriggery_Click(object sender, System.EventArgs e)
        {
            // The cursor is hidden and the progress bar shown while every listed table is
            // processed. Both are restored only if no exception leaves the loop.
            Cursor.Hide();
            wiatrak.Visible = true;
            wiatrak.Minimum = 0;
            wiatrak.Maximum = tabele.Count;
            wiatrak.Value = 0;
            string nazwaTabeli;
            for (int i = 0; i < tabele.Count; i++)
                if (!string.Equals(tabele[i].ToString(), "INFRALog", StringComparison.OrdinalIgnoreCase))
                {
                    // The bar advances only for tables that are processed. When INFRALog is in the
                    // list, the bar stops one short of its maximum.
                    wiatrak.Value++;
                    nazwaTabeli = tabele[i].ToString();
                    GenerujLogWObcejBazie(nazwaTabeli);
                }
            wiatrak.Visible = false;
            Cursor.Show();
        }

        /// <summary>
        /// Builds the trigger script for one table through dajStringSQL and runs it on the current
        /// connection.
        /// </summary>
        private void GenerujLogWObcejBazie( string tabela )
        {
            string polecenie;
            // The primary key list is read here, but only the table name is passed to the script
            // generator.
            ArrayList pkTabeli = analBazy.DajPKTabeli(tabela);

            polecenie = dajStringSQL.GenerujTriggerWObcejBazie(tabela);
            // The connection is opened once for each table, before the script is run.
            baza.OtworzPolaczenie();
            try
            {
                baza.PolBezW(polecenie);
            }
            catch (Exception ex)
            {
                // A failure is caught and only its message is kept in the local variable. The loop
                // in the caller therefore goes on with the next table, and the user is not told.
                polecenie = ex.Message;
            }
        }

        private void obcaBazaUsunTriggery_Click(object sender, System.EventArgs e)
        {
            // Same loop as trigger generation, with the same skipping of INFRALog, but it drops
            // the triggers instead.
            Cursor.Hide();
            wiatrak.Visible = true;
            wiatrak.Minimum = 0;
            wiatrak.Maximum = tabele.Count;
            wiatrak.Value = 0;
            string nazwaTabeli;
            for (int i = 0; i < tabele.Count; i++)
                if (!string.Equals(tabele[i].ToString(), "INFRALog", StringComparison.OrdinalIgnoreCase))
                {
                    wiatrak.Value++;
                    nazwaTabeli = tabele[i].ToString();
                    UsunLogWObcejBazie(nazwaTabeli);
                }
            wiatrak.Visible = false;
            Cursor.Show();
        }

        private void UsunLogWObcejBazie(string tabela)
        {
            string polecenieUsunTrigger;
            // The trigger name is TRIGGER_ followed by the upper-case table name and INFRALog; for
            // example, table Osoby gives TRIGGER_OSOBYINFRALog. Single quotes are doubled because
            // the name sits inside a string literal. Because of the existence test, tables without
            // a trigger pass without error.
            polecenieUsunTrigger = "if exists (select * from sysobjects where id = object_id('TRIGGER_" + tabela.ToUpper().Replace("'", "''") + "INFRALog'))";
            // Here the name is a bracketed identifier, so closing brackets are doubled instead of
            // quotes.
            polecenieUsunTrigger = polecenieUsunTrigger + " drop trigger [TRIGGER_" + tabela.ToUpper().Replace("]", "]]") + "INFRALog]";
            try
            {
                baza.PolBezW(polecenieUsunTrigger);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void obcaBazaUsunPlikINFRA_Click(object sender, System.EventArgs e)
        {
            string polecenie;
            // The table is dropped only if it exists as a user table, so running the handler twice
            // does not fail.
            polecenie = @"
            if exists 
            (select * from dbo.sysobjects where id = object_id('INFRALog') 
            and OBJECTPROPERTY(id,'IsUserTable') = 1)
            begin
                drop table INFRALog
            end
            ";
            try
            {
                baza.PolBezW(polecenie);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void filtr_TextChanged(object sender, System.EventArgs e)
        {
            // The table list is rebuilt on every change of the filter text, so each keystroke
            // refreshes the checked list.
            DajTabeleDoCheckBoxa(true, null);
        }

        private void button5_Click_1(object sender, System.EventArgs e)
        {
            // Checked names from both lists are gathered. Items of the technical list lose their
            // first four characters before trimming.
            ArrayList zazn = new ArrayList();
            for (int i = 0; i < tabeleCheck.Items.Count; i++)
                if (tabeleCheck.CheckedItems.Contains(tabeleCheck.Items[i]))
                {
                    zazn.Add(tabeleCheck.Items[i].ToString().Trim());
                }

            for (int i = 0; i < tabeleTechniczne.Items.Count; i++)
                if (tabeleTechniczne.CheckedItems.Contains(tabeleTechniczne.Items[i]))
                {
                    zazn.Add(tabeleTechniczne.Items[i].ToString().Substring(4, tabeleTechniczne.Items[i].ToString().Length - 4).Trim());
                }
            // The browser works on a single table, so anything other than exactly one checked item
            // is refused.
            if (zazn.Count != 1)
            {
                MessageBox.Show("Należy zaznaczyć 1. i tylko 1. tabelę", "Błąd", MessageBoxButtons.OK);
                return;
            }
            Cursor = Cursors.WaitCursor;
            // The dialog is modal. The checks are cleared and the cursor reset only after it
            // closes.
            Browse browse = new Browse(zazn[0].ToString(), analBazy, baza, INFRA);
            browse.ShowDialog();
            UsunZaznaczeniaCheckBoxa();
            Cursor = Cursors.Default;
        }

        private void drukujLog_Click(object sender, System.EventArgs e)
        {
            LogRaport raportLogu = new LogRaport(baza);
            // A false result from preparing the report means there is nothing to show, so the
            // dialog is not opened.
            if( ! raportLogu.DajRaport(null) )
                return;
            raportLogu.ShowDialog();
        }

        private void drukujLogPracowniczy_Click(object sender, System.EventArgs e)
        {
            LogRaport raportLogu = new LogRaport(baza);
            // Same as the general log report, but uses the per-employee variant with the arguments
            // shown.
            if (!raportLogu.DajRaportDlaPracownika(0,9999999,true))
                return;
            raportLogu.ShowDialog();
        }

        private void wlaczNetwSQL_Click(object sender, System.EventArgs e)
        {
            string sqlStrONetw;

            // sp_configure with RECONFIGURE turns on CLR integration for the whole SQL Server
            // instance, not just this database. The login needs server-level rights for this.
            sqlStrONetw = @"sp_configure 'clr enabled',1
                          RECONFIGURE
                          ";

            try
            {
                baza.PolBezW(sqlStrONetw);
                MessageBox.Show("Wykonano.");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void wszyskieOkresy_Click(object sender, EventArgs e)
        {
            DaneInstalacyjne.WpiszDaneInstalacyjneWszyskieOkresy(baza);
        }

        private void dajDane_Click(object sender, EventArgs e)
        {
            DaneInstallWS.DaneInst di = new DaneInst(baza);
            // The two version fields of the form are passed on to the loader of installation data.
            di.WczytajWszystko(wersjaLiczba1, wersjaLiczba2);
        }

        private void btnStrukturaWidokow_Click(object sender, EventArgs e)
        {
            // Unlike the other handlers, items of the technical list are kept whole here, with
            // only surrounding spaces trimmed.
            ArrayList zazn = new ArrayList();
            for (int i = 0; i < tabeleCheck.Items.Count; i++)
                if (tabeleCheck.CheckedItems.Contains(tabeleCheck.Items[i]))
                {
                    zazn.Add(tabeleCheck.Items[i].ToString().Trim());
                }

            for (int i = 0; i < tabeleTechniczne.Items.Count; i++)
                if (tabeleTechniczne.CheckedItems.Contains(tabeleTechniczne.Items[i]))
                {
                    zazn.Add(tabeleTechniczne.Items[i].ToString().Trim());
                }

            // Nothing is done when no item is checked or the file dialog is cancelled.
            if (zazn.Count == 0 || openFileDialog.ShowDialog() != DialogResult.OK)
                return;
            Cursor.Hide();
            wiatrak.Visible = true;
            wiatrak.Minimum = 0;
            wiatrak.Maximum = zazn.Count;
            wiatrak.Value = 0;
            StreamWriter sw = null;
            try
            {
                // The output file is overwritten (append is false) and written in the system
                // default code page.
                sw = new StreamWriter(openFileDialog.FileName, false, System.Text.Encoding.Default);
                // The form is repainted so the progress bar shows before the writing starts.
                this.Refresh();
                foreach (string widok in zazn)
                {
                    PiszStrukture(widok, sw, true);
                    wiatrak.Value++;
                }
            }
            finally
            {
                if (sw != null)
                    sw.Close();
                wiatrak.Visible = false;
                Cursor.Show();
            }
            // The file is opened with the program linked to its type. This happens only when
            // writing succeeds, because an exception skips this line after the finally block.
            Process.Start(openFileDialog.FileName);
            UsunZaznaczeniaCheckBoxa();
        }

        private void btnDoXLS_Click(object sender, EventArgs e)
        {
            ArrayList zazn = new ArrayList();
            for (int i = 0; i < tabeleCheck.Items.Count; i++)
                if (tabeleCheck.CheckedItems.Contains(tabeleCheck.Items[i]))
                {
                    // Items of the main list lose their first five characters and any " - Log"
                    // marker, which leaves the plain table name. An item shorter than five
                    // characters would make Substring throw.
                    zazn.Add(tabeleCheck.Items[i].ToString().Substring(5).Replace(" - Log", "").Trim());
                }

            for (int i = 0; i < tabeleTechniczne.Items.Count; i++)
                if (tabeleTechniczne.CheckedItems.Contains(tabeleTechniczne.Items[i]))
                {
                    zazn.Add(tabeleTechniczne.Items[i].ToString().Substring(4, tabeleTechniczne.Items[i].ToString().Length - 4).Trim());
                }
            // The list is passed as is, even when it is empty.
            ExportDoXLS doXLS = new ExportDoXLS(baza, zazn);
            doXLS.ShowDialog(this);
        }

        private void btnZapiszBackup_Click(object sender, EventArgs e)
        {
            if (folderDialog.ShowDialog() != DialogResult.OK)
                return;
            DataTable dtWzorce = new System.Data.DataTable();
            // Only rows whose dokument column is not null produce a file.
            dtWzorce = baza.PolDajDT_DA("select * from Wzorce");
            foreach (DataRow dr in dtWzorce.Rows)
            {
                if (dr["dokument"] != DBNull.Value)
                {
                    string saveToLocation = folderDialog.SelectedPath + "\\";
                    // The file name joins Kategoria, Typ and Symbol with "_-_". The import handler
                    // splits names on the same marker, so the round trip works only when none of
                    // the three values contains "_-_". Existing files with the same name are
                    // overwritten.
                    saveToLocation = saveToLocation + dr["Kategoria"].ToString() + "_-_" + dr["Typ"].ToString() + "_-_" + dr["Symbol"].ToString() + ".doc";
                    FileStream fs = new System.IO.FileStream(saveToLocation, System.IO.FileMode.Create);
                    System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fs);
                    bw.Write((byte[])dr["dokument"]);
                    bw.Close();
                    fs.Close();
                }
            }
        }

        private void btnWczytajBackup_Click(object sender, EventArgs e)
        {
            if (folderDialog.ShowDialog() != DialogResult.OK)
                return;
            DirectoryInfo di = new System.IO.DirectoryInfo(folderDialog.SelectedPath);
            // Every .doc file in the folder is processed. Each name must hold at least two "_-_"
            // markers and a dot after the last one, or the indexing below throws.
            FileInfo[] dbf = di.GetFiles("*.doc");
            string[] nazwa;
            string symbol;
            foreach (FileInfo fi in dbf)
            {
                nazwa = fi.Name.Split(new string[] { "_-_" }, StringSplitOptions.None);
                // The symbol is the third part up to its last dot. For example, "K_-_T_-_S1.doc"
                // gives kategoria K, typ T and symbol S1.
                symbol = nazwa[2].Substring(0, nazwa[2].LastIndexOf("."));
                FileStream fs = new FileStream(fi.FullName, FileMode.Open);
                byte[] bytes = new byte[fi.Length];
                // The whole file is read with a single Read call into a buffer the size of the
                // file.
                fs.Read(bytes, 0, (int)fi.Length);
                fs.Close();
                // Each parameter is given as a value, its DbType and its size. Only an existing
                // row with matching kategoria, typ and symbol is updated; a file with no matching
                // row changes nothing.
                baza.PolBezW("update Wzorce set dokument=@0 where kategoria=@1 and typ=@2 and symbol=@3", 
                    bytes == null ? DBNull.Value : (object) bytes, DbType.Binary, bytes == null ? 1 : bytes.Length,
                    nazwa[0],DbType.String,nazwa[0].Length,nazwa[1],DbType.String,nazwa[1].Length,
                    symbol, DbType.String,symbol.Length);
            }
        }

        private void btnBackup_Click(object sender, EventArgs e)
        {
            FrmBackup frmBackup = new FrmBackup(analBazy);
            frmBackup.ShowDialog();
        }

        private void btnKPZmianaNrUmowy_Click(object sender, EventArgs e)
        {
            NrUmowyKPKUPiC nrU = new NrUmowyKPKUPiC(baza);
            nrU.ShowDialog();
        }

        private void btnUmZlecUmPrace_Click(object sender, EventArgs e)
        {
            FrmUmZlecUmPrace frm = new FrmUmZlecUmPrace(baza);
            frm.ShowDialog(this);
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog()
            {
                InitialDirectory = "c:\\",
                Filter = "backup files (*.bak)|*.bak",
                FilterIndex = 1,
                Title = "Wybierz folder i podaj nazwę kopii bazy danych",
                RestoreDirectory = true,
            };

            if (fileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                AnalizaBazySql anal = new AnalizaBazySql(baza);
                // The database that the current connection names is restored from the chosen
                // backup file. The flag passed as true is handled inside the analysis class.
                anal.RestoreDataBase(baza.DajNazweBazy(), fileDialog.FileName, true);
                MessageBox.Show("Zmieniona została baza danych - proszę ponownie uruchomić program", "Uwaga", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // The form closes after the restore because the database under the open connection
                // has been replaced.
                this.Close();
            }
        }

        private void btnUsunTabele_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Usunąć z bazy wszystkie zaznaczone tabele?", "Zdecyduj", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            ArrayList tabl = new ArrayList();
            for (int i = 0; i < tabeleCheck.Items.Count; i++)
                if (tabeleCheck.CheckedItems.Contains(tabeleCheck.Items[i]))
                {
                    // Table names are derived as in the export handler: five leading characters
                    // removed from main-list items and four from technical-list items.
                    tabl.Add(tabeleCheck.Items[i].ToString().Substring(5).Replace(" - Log", "").Trim());
                }
            tabeleCheck.ClearSelected();

            for (int i = 0; i < tabeleTechniczne.Items.Count; i++)
                if (tabeleTechniczne.CheckedItems.Contains(tabeleTechniczne.Items[i]))
                    tabl.Add(tabeleTechniczne.Items[i].ToString().Substring(4).Trim());

            for (int i = 0; i < tabl.Count; i++)
            {
                // Each name is bracket-quoted with closing brackets doubled. The first drop that
                // fails throws, and the tables after it are left in place.
                baza.PolBezW("drop table [" + tabl[i].ToString().Replace("]", "]]") + "]");
            }

            // The list is rebuilt so the dropped tables disappear from it.
            DajTabeleDoCheckBoxa();
        }

        /// <summary>
        /// Makes sure the first column of Funkcje is grupa. If it is not, the column is rebuilt at
        /// the front and each step is undone when a later one fails.
        /// </summary>
        void SprawdzInfraDOK()
        {
            ArrayList opis = analBazy.DajDefPolTabeli("Funkcje");
            DefPolTabeli def = (DefPolTabeli)opis[0];
            // If the first column is already grupa (in any letter case), there is nothing to
            // change.
            if( def.nazwa.ToUpper() == "GRUPA" )
                return;

            try
            {
                // The foreign keys between Grupy and Funkcje are removed first and kept, so they
                // can be put back after the column is replaced.
                ArrayList fkGrupy = analBazy.UsunFKMiedzyTabelami("Grupy", "Funkcje");
                if (!analBazy.ZmienNazweKolumny("Funkcje", "grupa", "grupaOld"))
                {
                    analBazy.DodajFK("Funkcje", fkGrupy);
                    return;
                }

                // Only the definition of grupa is copied, with pozycja set to 1 and its expression
                // pointing at grupaOld, so the new column is placed first and filled from the old
                // one.
                ArrayList dodaj = new ArrayList();
                dodaj.Clear();
                foreach (object ob in opis)
                {
                    def = (DefPolTabeli)ob;
                    if (def.nazwa.ToUpper() == "GRUPA")
                    {
                        def.pozycja = 1;
                        def.wyrazenie = "grupaOld";
                        dodaj.Add(def);
                    }
                }

                // If the new column cannot be added, the old column gets back its name and the
                // foreign keys are restored.
                if (!analBazy.DodajPolaDoTabeli("Funkcje", dodaj))
                {
                    analBazy.ZmienNazweKolumny("Funkcje", "grupaOld", "grupa");
                    analBazy.DodajFK("Funkcje", fkGrupy);
                    return;
                }

                // The list is reused to describe only grupaOld, which is then dropped.
                opis.Clear();
                opis.Add(new DefPolTabeli(0, "grupaOld", "", 0, 0, 0, "", false));
                if (!analBazy.UsunPolaTabeli("Funkcje", opis))
                {
                    analBazy.DodajFK("Funkcje", fkGrupy);
                    return;
                }

                if (!analBazy.DodajFK("Funkcje", fkGrupy))
                {
                    return;
                }
            }
            catch (Exception ee)
            {
                // An exception at any step is shown to the user, and nothing that was already
                // changed is undone.
                MessageBox.Show("Błąd zmiany struktur tabeli 'FUNKCJE'" + Environment.NewLine + ee.Message, "Błąd",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnDobroFiz_Click(object sender, EventArgs e)
        {
            // One database name in the connection string is swapped for the name of the DBF
            // database. The data is then read through a data access object made by the factory.
            string cst = connection.Replace("infraSQL_Belrevel", "DBF_Belrevel_KPFiz");
            DostepBd dostepDBF = FabrykaDostepu.DajDostepBd(cst);
            PobierzDBF(dostepDBF, false);
        }

        private void btnDobroUmys_Click(object sender, EventArgs e)
        {
            string cst = connection;
            // The search ignores letter case and accepts either of two database names. Both names
            // have the same length, so the length of the first also serves for cutting after the
            // second.
            if (cst.IndexOf("infraSQL_Belrevel", StringComparison.OrdinalIgnoreCase) >= 0)
                cst = cst.Substring(0, cst.IndexOf("infraSQL_Belrevel", StringComparison.OrdinalIgnoreCase)) + "DBF_Belrevel_KPUmZl" + cst.Substring(cst.IndexOf("infraSQL_Belrevel", StringComparison.OrdinalIgnoreCase) + "infraSQL_Belrevel".Length);
            else if (cst.IndexOf("Belrevel_infraSQL", 0, StringComparison.OrdinalIgnoreCase) >= 0)
                cst = cst.Substring(0, cst.IndexOf("Belrevel_infraSQL", StringComparison.OrdinalIgnoreCase)) + "DBF_Belrevel_KPUmZl" + cst.Substring(cst.IndexOf("Belrevel_infraSQL", StringComparison.OrdinalIgnoreCase) + "infraSQL_Belrevel".Length);
            else
            {
                MessageBox.Show("CS=" + cst + " nie zawiera infraSQL_Belrevel ani Belrevel_infraSQL");
                return;
            }
            DostepBd dostepDBF = FabrykaDostepu.DajDostepBd(cst);
            PobierzDBFUZlec(dostepDBF);
        }

        /// <summary>
        /// All domain classes are pointed at the main database first, so their lookups and Dopisz
        /// calls write there while the source rows come from bazaDBF.
        /// </summary>
        void PobierzDBFUZlec(DostepBd bazaDBF)
        {
            KPKUPiC.SetBaza(baza);
            KlasaDziedzinowa.SetBaza(baza);
            KPKUPiCDaneUmowy.SetBaza(baza);
            KPKHP.SetBaza(baza);
            KPKUPiCUZUS.SetBaza(baza);
            KPPodatki.SetBaza(baza);
            XSlWoj.SetBaza(baza);
            XSlPow.SetBaza(baza);
            XSlGmin.SetBaza(baza);
            XSlMiast.SetBaza(baza);
            KPKOP.SetBaza(baza);
            KPKUPlace.SetBaza(baza);
            DataTable tabelaDBF = bazaDBF.PolDajDT_DA("select * from ZLECENIE where rok=2019 order by PESEL");
            int iloscStron=0, iloscPellnych=0;
            // The first free record number is found by counting up from 500 in XKP.
            int iXKOP = 500;
            while (XKOP.CzyIstnieje("XKP", iXKOP))
                iXKOP++;
            foreach (DataRow row in tabelaDBF.Rows)
            {
                iloscStron++;
                // In the first pass, people missing from XKP are added under consecutive free
                // numbers. A person added in this pass is not counted as present.
                if (XKOP.CzyIstniejePesel("XKP", row["PESEL"].ToString()))
                    iloscPellnych++;
                else
                {
                    if (!DopiszZPesel(bazaDBF, row["PESEL"].ToString(), iXKOP ))
                        MessageBox.Show("PESEL=" + row["PESEL"].ToString() + " nie występuje w XKOP i w PESEL");
                    else
                        iXKOP++;
                }
            }
            MessageBox.Show("Ogółem=" + iloscStron.ToString() + " w XKOP=" + iloscPellnych.ToString());
            // Any addition leaves the count of present people below the total, so the method stops
            // and must be run again. Example: 10 rows with 8 people present and 2 added shows 10
            // and 8 and stops; the next run shows 10 and 10 and goes on.
            if (iloscStron > iloscPellnych)
            {
                MessageBox.Show("Uruchom jeszcze raz aż będzie ok");
                return;
            }
            foreach (DataRow row in tabelaDBF.Rows)
            {
                XKOPBase pesD = XKOP.DajObiektPoPesel("XKP", row["PESEL"].ToString());
                // RODZAJ "Z" gives income code UZ, contract code 01 and type 2. Any other value
                // gives UD, 02 and type 3.
                string typIKod = row["RODZAJ"].ToString() == "Z" ? "UZ" : "UD";
                string sKodUmowy = row["RODZAJ"].ToString() == "Z" ? "01" : "02";
                string sTypUmowy = row["RODZAJ"].ToString() == "Z" ? "2" : "3";
                string skNrUmowy = "";
                try
                {
                    // The highest contract number of the same type and end year is fetched. The
                    // year parameter is sent as Int16.
                    skNrUmowy = baza.PolDajStr("select max(nrUmowy) from KPKUPiC where year(DataUmowyDo)=@0 and TypUmowy=@1", 
                        DateTime.Parse(row["TERWYKDO"].ToString()).Date.Year, System.Data.DbType.Int16, 16, sTypUmowy,
                        System.Data.DbType.String, sTypUmowy.Length);
                    // The first five characters are kept and the five-digit counter after them
                    // goes up by one; for example, a number ending in 00041 becomes the same
                    // prefix plus 00042.
                    skNrUmowy = skNrUmowy.Substring(0, 5) + (int.Parse(skNrUmowy.Substring(5)) + 1).ToString("00000");
                }
                catch
                {
                    // If the query gives no usable number, the Substring or parse throws and
                    // numbering starts again at the year, then Z or D, then 00001.
                    skNrUmowy = DateTime.Parse(row["TERWYKDO"].ToString()).Date.Year.ToString() + typIKod.Substring(1) + "00001";
                }
                KPKUPiC umowa = new KPKUPiC()
                {
                    dataCzas = DateTime.Now,
                    dataUmowyDo = DateTime.Parse(row["TERWYKDO"].ToString()).Date,
                    dataUmowyOd = DateTime.Parse(row["TERWYKOD"].ToString()).Date,
                    dataZakoncz = DateTime.Parse(row["DATAZ"].ToString()).Date,
                    dzienWypl = 30,
                    ilMcyPowt = 0,
                    iloscRatUC = 0,
                    kierunPrzyj = "",
                    kodPrzych=typIKod,
                    kodUmowy = sKodUmowy,
                    kodZakoncz = "",
                    lLMMDD = "",
                    nrEwid = pesD.nrEwid,
                    nrUmowy = skNrUmowy,
                    nrUmSwiadPr = "",
                    oper = "Instalacja",
                    pierwszaPraca=false,
                    podstDodat = 'D',
                    przedmUC = row["TRESC"].ToString()+" "+row["TRESC2"].ToString() + " "+row["TRESC3"].ToString(),
                    skOkWyp = false,
                    skOkWypPodst="",
                    statusZatrudn="",
                    typUmowy = sTypUmowy[0]
                };
                // Each record is written by its own Dopisz call. An exception later in the row
                // leaves the records already written for it and for earlier rows.
                umowa.Dopisz();
                KPKUPiCDaneUmowy daneUmo = new KPKUPiCDaneUmowy()
                {
                    czyOdInnegoPracodawcy=false,
                    dataCzas=DateTime.Now,
                    dataZawarcia=umowa.dataUmowyOd,
                    nazwaInnegoPracodawcy="",
                    nrEwid=umowa.nrEwid,
                    nrUmowy=umowa.nrUmowy,
                    nrWlasnyUmowy="",
                    oper="",
                    podstawaPrawnaPrzekaz="",
                    typUmowy=umowa.typUmowy
                };
                daneUmo.Dopisz();
                KPKHP kpkhp = new KPKHP()
                {
                    dataCzas=DateTime.Now,
                    dataUmowy=umowa.dataUmowyOd,
                    dataWazn=umowa.dataUmowyDo,
                    dataZmiany=umowa.dataUmowyOd,
                    etat="",
                    kalendarz=0,
                    kodUmowy=umowa.kodUmowy,
                    kodZawiesz="",
                    kodZwoln="",
                    komorka="",
                    miejscePracy="",
                    miejsceWypl="02",
                    nrEwid=umowa.nrEwid,nrUmowy=umowa.nrUmowy,
                    nzKalendarz="",nzKomorka="",
                    nzMiejsceWypl="ZGKiM-zlecenia",
                    nzStanowPr="",
                    nzSysWynagr="umowy zlecenia",
                    nzZaklad="ZGKiM Dobrodzień",
                    oper="GenerSQL",
                    stanowPr="",
                    sysWynagr="04",
                    typUmowy=umowa.typUmowy,
                    typZmiany='U',
                    zaklad="01"
                };
                kpkhp.Dopisz();
                KPKUPiCUZUS uzus = new KPKUPiCUZUS()
                {
                    dataCzas = DateTime.Now,
                    kodAbsUbDodat = "",
                    typUmowy = umowa.typUmowy,
                    kodNFZ = "",
                    kodUbZUS = row["KODUB"].ToString(),
                    kodZUSPrzerwy = "",
                    nrEwid = umowa.nrEwid,
                    nrUmowy = umowa.nrUmowy,
                    okresDo = umowa.dataUmowyDo,
                    okresOd = umowa.dataUmowyOd,
                    oper = "",
                    opisPrzyczynyUbDod = "",
                    statusUb = ' ',
                    ubezpieczPrzerwa=' ',
                    ubPodstDodat='P'
                };
                // The ZUS insurance record is written only when the source row has a non-blank
                // insurance code.
                if( ! string.IsNullOrWhiteSpace(uzus.kodUbZUS) )
                    uzus.Dopisz();
                // lpZapisu takes the next free entry number for this person from KPPodatki.
                int lp = KPPodatki.DajKolejneLpZapisu(umowa.nrEwid);
                decimal dochod;
                // An unparsable income leaves dochod at zero, which sets the tax rate to 0 below.
                // The other amounts use decimal.Parse, which throws on bad text.
                decimal.TryParse(row["DOCHOD"].ToString(), out dochod);
                // Dates use the end of the contract for the income month and year. The ZUS
                // contributions are the sum of three source columns. The rate is tax times 100
                // divided by income, rounded to a whole number away from zero; for example, 180
                // tax on 1000 income gives 18.
                KPPodatki pod = new KPPodatki()
                {
                    dataCzas = DateTime.Now,
                    dataPrzychodu=umowa.dataZakoncz,
                    kodPrzych=typIKod,
                    kosztyKategoria="",
                    kosztyKorekta=0,
                    kosztyUzyskania=decimal.Parse(row["KOSZTY"].ToString()),
                    lpZapisu=lp,
                    mcObrach=umowa.dataZakoncz.Month,
                    nrEwid=umowa.nrEwid,
                    nrListy=0,
                    oper="",
                    podatekPobrany=decimal.Parse(row["WPLPOD"].ToString()),
                    podatekRozliczenie=0,
                    podatekZaniechany=0,
                    przychod=decimal.Parse(row["PRZYCHOD"].ToString()),
                    rejestrLp='C',
                    rokObrach=umowa.dataZakoncz.Year,
                    skladkiUZ=decimal.Parse(row["KASACH"].ToString()),
                    skladkiUZOdlicz=decimal.Parse(row["KASACHP"].ToString()),
                    skladkiZUS=decimal.Parse(row["FEMER"].ToString())+decimal.Parse(row["FRENT"].ToString())+decimal.Parse(row["FCHOR"].ToString()),
                    stopaPodatku=dochod==0 ? 0 : Math.Round(decimal.Parse(row["WPLPOD"].ToString())*100/dochod,0,MidpointRounding.AwayFromZero),
                    sumaOdliczOdPodat=0,
                    sumaOdliczOdPrzych=0,
                    typPodatku='Z',typZapisu=' ',
                    ulga=0,
                    ulgaKategoria="",
                    ulgaKorekta=0
                };
                pod.Dopisz();

            }
        }
    }
}
