/*
 * Imports the MAGIC ledger's analytic dictionary (SLANAL) into the system's dictionaries.
 * DajTabeleKonwersjiRdAnalSySlow builds or loads a conversion table, KONWRDANALSYSLOW, which maps
 * each MAGIC analytic group to a target dictionary symbol and a counterparty type, lets the user
 * edit it, and saves it as XML. GenSLANAL then walks every SLANAL row and routes it by the mapped
 * symbol: "K" symbols go to the counterparty path (GenerXSlKth, GenerXKontaBankowe,
 * GenerXSlkthInfo, GenerXMedia_slkth), "I" symbols go to GenerXSlanal, and groups typed "P" go to
 * GenerXKopFK. All generators share the form's baza, upr, operPobrania, plikLog and
 * ds_TabeleMagic, so the static SetBaza/SetUprawnienia calls must run before any record is read or
 * written.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.XInfra;
using Infra.Bezpieczenstwo;
using Infra.NFK;
using Infra.Standardy;
using OfficeOpenXml;


namespace Infra.GenerSQL
{
    public partial class ImportMagic : Form
    {
 // ----------------------- Tworzy tablice - konwersji RdAnali.eng na sySlow i SySlowObNag

        private bool DajTabeleKonwersjiRdAnalSySlow()
        {
            // Binds the header dictionary class to the current database and permissions before the
            // WykAnal dialog runs, since the dialog may use that class.
            XNagObEw.SetBaza(baza);
            XNagObEw.SetUprawnienia(upr);

            // WYKANAL supplies the list of analytic groups; without it no mapping can be built, so
            // the user is told and the import stops.
            DataTable ds_wyk = ds_TabeleMagic.Tables["WYKANAL"];
            DataTable ds_knw = new DataTable();
            if (ds_wyk == null) {
                MessageBox.Show("Brak pliku WYKANAL.TXT - nie można kontynuować", "Błąd - brak pliku", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            String kolumnaRDA = ds_wyk.Columns[4].Caption;

            // All seven columns are strings. Code elsewhere reads them by position (1 = Symbol, 4
            // = TypGrupy, 6 = SySlowObNag) as well as by name, so their order must not change.
            ds_knw.Columns.Add("NrKol", typeof(String));
            ds_knw.Columns.Add("Symbol", typeof(String));
            ds_knw.Columns.Add("Nazwa", typeof(String));
            ds_knw.Columns.Add("Slownik", typeof(String));
            ds_knw.Columns.Add("TypGrupy", typeof(String));
            ds_knw.Columns.Add("TypKth", typeof(String));
            ds_knw.Columns.Add("SySlowObNag", typeof(String));

            ds_knw.TableName = "KONWRDANALSYSLOW";
            // A previously saved mapping takes precedence over a fresh build, so edits the user
            // made in the dialog survive later runs; the file must be deleted to rebuild from
            // WYKANAL.
            if (File.Exists(Path.Combine(folderPlikow.Text, "KONWRDANALSYSLOW.XML"))) {
                ds_knw.ReadXml(Path.Combine(folderPlikow.Text, "KONWRDANALSYSLOW.XML"));
            } else {
                // NrKol numbers rows from 1 and keeps counting through the GRZDARZ rows added
                // below, so it stays unique across both sources.
                int nrKol = 1;
                foreach (DataRow row in ds_wyk.Rows) {
                    DataRow wiersz = ds_knw.NewRow();
                    switch (row[4].ToString()) {
                        case "K":
                            wiersz["TypKth"] = "W";
                            break;
                        case "P":
                            wiersz["TypKth"] = "P";
                            break;
                        case "I":
                            wiersz["TypKth"] = "I";
                            break;
                    }
                    wiersz[0] = nrKol++;
                    wiersz[1] = row[1] ;
                    wiersz[2] = row[2];
                    wiersz[3] = "Analityki";
                    wiersz[4] = row[4];
                    // The target symbol is the group type letter (with P changed to O) followed by
                    // the WYKANAL symbol. For example, type K with symbol 01 gives "K01", and type
                    // P with symbol 03 gives "O03". The leading letter later decides which
                    // generator handles the row.
                    kolumnaRDA = row[4].ToString();
                    if (kolumnaRDA == "P") kolumnaRDA = "O"; //Lista obiektów gospodarczych - inaczej - obiekty powiązane są z dotychcasowymi lokalizacjami ( P - place pracy)
                    kolumnaRDA += row[1].ToString();
                    wiersz["SySlowObNag"] = kolumnaRDA;        
                    ds_knw.Rows.Add(wiersz);
                }
                // Event groups from GRZDARZ are appended as "Zdarzenia" with type I. Their symbol
                // comes from column 20 with an "I" prefix, so GenSLANAL sends them to the analytic
                // path.
                DataTable ds_zda = ds_TabeleMagic.Tables["GRZDARZ"];
                if (ds_zda != null)
                {
                    foreach (DataRow row in ds_zda.Rows)
                    {

                        WierszTabeli row_zda = new WierszTabeli(row);

                        // One blank column 20 aborts the whole build. Nothing is saved or added to
                        // the dataset, so the next run starts again from the source tables.
                        if (row_zda.ColS(20).Trim() == "")
                        {
                            MessageBox.Show("Brak wypełnionego pola 20 w słowniku GRZDARZ (MAGIC) -nie można kontynuować", "Błąd - brak definicji - GRZDARZ -" + row_zda.ColS(1), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                        String nazwaTabeli = "I" + row_zda.ColS(20);
                        DataRow wiersz = ds_knw.NewRow();
                        wiersz[0] = nrKol++;
                        wiersz[1] = row_zda.ColS(1);
                        wiersz[2] = row_zda.ColS(3);
                        wiersz[3] = "Zdarzenia";
                        wiersz[4] = "I";
                        wiersz[5] = "I";
                        wiersz["SySlowObNag"] = nazwaTabeli;
			ds_knw.Rows.Add(wiersz);
                    }
                } 
            }
            // The user reviews and edits the mapping in the dialog. Cancel returns false before
            // anything is written, so neither the XML file nor the dataset table changes.
            WykAnal widokdzialan = new WykAnal( ds_knw ) ;
            if ( widokdzialan.ShowDialog( ) == System.Windows.Forms.DialogResult.Cancel ) return false ; 
            ds_knw.TableName = "KONWRDANALSYSLOW";
            // The table is persisted, so the next run loads this edited version instead of
            // rebuilding it.
            ds_knw.WriteXml(Path.Combine(folderPlikow.Text, "KONWRDANALSYSLOW.XML"));

            // Any older copy is removed first, because DataSet.Tables.Add throws when a table of
            // the same name already exists.
            if (ds_TabeleMagic.Tables.Contains("KONWRDANALSYSLOW")) ds_TabeleMagic.Tables.Remove("KONWRDANALSYSLOW");
            ds_TabeleMagic.Tables.Add(ds_knw);
            return true;
        }
 // ----------------------- tworzy słowniki z plików konwersji expertsa (wg Koncepcji - zgodnie z plikiem RDANAL)

        public Boolean GenSLANAL()
        {
            // 1 - plik konwersji - wiąże tabele A,B i A/B z formatem FINANSE
            //     jeżeli nie istnieje to go tworzy.
            if (!CzyIstniejeTabKonwersjiRdAnal())if (!DajTabeleKonwersjiRdAnalSySlow()) return false;
            // The counterparty controller is created here because GenerXSlKth uses it to query BIR
            // for missing locality numbers.
            cntrlKth = new CntrlXSlKth(upr);
            // 2 - Ustala bazę dla klas
            XNagObEw.SetBaza(baza);
            XNagObEw.SetUprawnienia(upr);
            XSlAnal.SetBaza(baza);
            XSlKth.SetBaza(baza);
            XSlKth.SetUprawnienia(upr);
            XSlMiast.SetBaza(baza);
            XPanstwa.SetBaza(baza);
            XWykazWalut.SetBaza(baza);
            XWykazWalut.SetUprawnienia(upr);
            XKontaBankowe.SetBaza(baza);
            XKontaBankowe.SetUprawnienia(upr);
            XSlBank.SetBaza(baza);
            XMedia.SetBaza(baza);
            XMedia.SetUprawnienia(upr);
            XOkresy.SetBaza(baza);
            XOkresy.SetUprawnienia(upr);
            XTytulKonta.SetBaza(baza);
            XTytulKonta.SetUprawnienia(upr);
            XPanstwa.SetBaza(baza);
            XPanstwa.SetUprawnienia(upr);
            XSlWoj.SetBaza(baza);
            XSlWoj.SetUprawnienia(upr);
            XSlGmin.SetBaza(baza);
            XSlGmin.SetUprawnienia(upr);
            XSlPow.SetBaza(baza);
            XSlPow.SetUprawnienia(upr);
            XWykazWalut.SetBaza(baza);
            XWykazWalut.SetUprawnienia(upr);
            XSlKthInfo.SetBaza(baza);
            XSlKthInfo.SetUprawnienia(upr);
            KlasaDziedzinowa.SetBaza(baza);
            FKParGlob.SetBaza(baza);
            FKParGlob.SetUprawnienia(upr);

            // Passes the form's current period to the period controller. GenerXSlanal also uses
            // xokres as the period of every analytic entry.
            CntrlXOkresy.okresFirmy = xokres;
            progressBarValue = 0;
            // Tworzy słowniki
            Boolean sukces = true;
            String page = "";
            String nrewid = "";
            DataTable dtDane = ds_TabeleMagic.Tables["SLANAL"];
            XSlKth xslkth;
            XSlAnal xslanal;
            WierszTabeli[] tablicaKonw;
            WierszTabeli rowKonwer, rowSlanal, rowSlanalNa;
            char TypKth;

            // The row count is the divisor for the progress percentage. An empty table means the
            // loop never runs, so the division never happens.
            int licznik = dtDane.Rows.Count;
            try
            {
                // Title code "RB" must exist before GenerXKontaBankowe stores main accounts with
                // it, so it is created once here if missing.
                XTytulKonta x = XTytulKonta.DajObiekt("RB");
                if(x == null)
                {
                    x = new XTytulKonta("RB", "Rachunki bieżące kontrahentów", oper, DateTime.Now);
                    x.Dopisz();
                }
                foreach (DataRow row in dtDane.Rows)
                {
                    //--------progresbar
                    progressBarValue++;
                    // Reports progress as a whole percentage. For example, row 50 of 200 gives 25.
                    backgroundWorkerZapiszFK.ReportProgress((int)((double)progressBarValue / (double)licznik * 100), null);
                    //--------progresbar     
                    rowSlanal = new WierszTabeli(row);
                    if (rowSlanal.ColS(1) == "B") nrewid = "";
                    xslkth = new XSlKth();
                    xslanal = new XSlAnal();
                    // Finds the mapping row for this SLANAL row's group (column 1). A null result
                    // means the group has no mapping, and the row is skipped without any message.
                    tablicaKonw = ZwrocWierszeZTabeli("KONWRDANALSYSLOW", 1, 0, rowSlanal.ColS(1), "", false);

                    if (tablicaKonw == null) continue;  //brak definicji tabeli konwersji 
                    rowKonwer = tablicaKonw[0];
                    // Column 6 is SySlowObNag. Its first letter picks the path below, and the
                    // value is also logged if an exception escapes.
                    nrewid = rowKonwer.ColS(6);
                    // Counterparty path. The optional SLANALNA row holding extended names is
                    // matched on group and number (columns 1 and 2). GenerXSlKth may replace
                    // xslkth with the stored record, and the calls after it all attach their data
                    // to that record.
                    if (nrewid.StartsWith("K"))
                    {
                        tablicaKonw = ZwrocWierszeZTabeli("SLANALNA", 1, 2, rowSlanal.ColS(1), rowSlanal.ColS(2), false);
                        // A space is appended so an empty TypKth still yields one character, a
                        // space, instead of an index error.
                        TypKth = (rowKonwer.ColS("TypKth") + " ")[0];
                        rowSlanalNa = null;
                        if (tablicaKonw != null)rowSlanalNa = tablicaKonw[0];
                        // Each failure asks whether to continue. The default button is No, and No
                        // stops the whole import with false; Yes moves on to the next step for the
                        // same row.
                        if (!GenerXSlKth(TypKth, ref xslkth, rowSlanal, rowKonwer, rowSlanalNa))
                        {
                            if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - XSlKth", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No)return false;
                        }
                        if (!GenerXKontaBankowe(rowSlanal, xslkth))
                        {
                            if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - XKontaBankowe", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;
                        }

                        // The foreign key info entry is only written when column 28 holds text.
                        if (!string.IsNullOrEmpty(rowSlanal.ColS(28).Trim()))
                        {
                            if (!GenerXSlkthInfo(rowSlanal, xslkth))
                            {
                                if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - XXSlkthInf", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;
                            }
                        }

                        // The payment term entry is only written for a positive value in column
                        // 19.
                        if (rowSlanal.ColN(19) > 0)
                        {
                            if (!GenerXSlkthInfo(rowSlanal, xslkth, true))
                            {
                                if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - XSlkthInfo, termin zaplaty", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;
                            }
                        }

                        if (!GenerXMedia_slkth(rowSlanal, xslkth))
                        {
                            if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - xMedia", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;
                        }
                    }
                    // Analytic path, which also covers the GRZDARZ event groups, whose symbols
                    // start with "I".
                    if (nrewid.StartsWith("I"))
                    {
                        if (!GenerXSlanal(ref xslanal, rowSlanal, rowKonwer))
                        {
                            if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - XSlanal", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;
                        }
                    }
                    if (rowKonwer.ColS(4) == "P") // Place pracy
                    {
                        if (!GenerXKopFK( rowSlanal, rowKonwer.ColS("SySlowObNag") ))
                        {
                            if (MessageBox.Show("Wystąpił błąd. Kontynuować ?", "Błąd - XKop(FK)", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) return false;
                        }
                    }
                    
                }
            }
            catch (Exception e)
            {
                // Any unexpected exception ends the whole import. The log records the group and
                // the last symbol that was read.
                plikLog.WriteLine(DoBledu("SLANAL"));
                plikLog.WriteLine(page + " " + nrewid);
                plikLog.WriteLine(e.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - SLANAL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return sukces;
        }

        // ------------------------XSlKth -- podklasy odpowiadają strukturze (formatowi) firmy.DAT
        public Boolean GenerXSlKth(char typKth, ref XSlKth xslkth, WierszTabeli row, WierszTabeli rowKonwer, WierszTabeli rowSlanalNa)
        {
            Boolean res = true;
            try
            {
                // The target dictionary comes from the mapping row. The counterparty symbol is
                // taken from column 2 through ColSZ with argument 7.
                String sySlow = rowKonwer.ColS("SySlowObNag");
                String syKth = row.ColSZ(2, 7);
                xslkth.sySlow = sySlow;
                xslkth.syKth = syKth;
                String sKraj = row.ColS(51);
                // Appending "PL" and taking two characters gives the country code. Empty becomes
                // "PL", "DE" stays "DE", and a single "D" becomes "DP".
                sKraj = (sKraj.Trim() + "PL").Substring(0, 2);
                xslkth.typKth = typKth;
                xslkth.syKraj = DajKraj(sKraj);


                // For an existing counterparty, the stored record replaces the new one through the
                // ref parameter, so the caller's later steps work on the stored record. Only type
                // and country are refreshed on it at this point.
                if (XSlKth.CzyIstnieje(sySlow, syKth))
                {
                    xslkth = XSlKth.DajObiekt(sySlow, syKth);
                    sKraj = row.ColS(51);
                    sKraj = (sKraj.Trim() + "PL").Substring(0, 2);
                    xslkth.typKth = typKth;
xslkth.syKraj = DajKraj(sKraj);
                    // Only for operator "POBRANIEZZZ" and dictionary "KA": the contact columns are
                    // joined into one note. It is added only if no note "A" exists and the text is
                    // not empty, and any error here is ignored.
                    if (operPobrania == "POBRANIEZZZ" && xslkth.sySlow=="KA")
                    {
                        XNotatnik.SetBaza(baza);
                        XNotatnik.SetUprawnienia(upr);
                        XNotatnik xnot = new XNotatnik();
                        xnot.sySlow = "KA";
                        xnot.syKlucz = syKth;
                        xnot.syKth = syKth;
                        xnot.syNotatki = "A";
                        xnot.aktywna = true;
                        xnot.poufna = false;
                        xnot.grNotatek = "IMPORT FK";
                        xnot.notatka1 = row.ColS(15) + row.ColS(16) + row.ColS(14) + row.ColS(11) + row.ColS(12) + row.ColS(13);
                        xnot.notatka2 = "";
                        xnot.notatka3 = "";
                        xnot.oper = operPobrania;
                        xnot.operPoufny = "";
                        xnot.dataOtw = DateTime.Now;
                        try
                        {
                            if (!XNotatnik.CzyIstnieje(xnot.sySlow, xnot.syKlucz, xnot.syNotatki)) if (!string.IsNullOrEmpty(xnot.notatka1)) xnot.Dopisz();
                        }
                        catch { }
                    }
                    // Existing counterparties are left as they are unless the operator is "VM". In
                    // that case execution falls through, refreshes all fields below, and saves
                    // with Modyfikuj.
                    if (operPobrania != "VM") return true;
                }

                // Names come first from columns 3–6 of SLANAL. They are overridden by SLANALNA
                // only when that row fills at least one of its columns 7–9.
                xslkth.naSkrKth = row.ColS(3);
                xslkth.naKth1 = row.ColS(4);
                xslkth.naKth2 = row.ColS(5);
                xslkth.naKth3 = row.ColS(6);

                if (rowSlanalNa != null)
                {
                    if (rowSlanalNa.ColS(7) + rowSlanalNa.ColS(8) + rowSlanalNa.ColS(9) != "")
                    {
                        xslkth.naKth1 = rowSlanalNa.ColS(4);
                        xslkth.naKth2 = rowSlanalNa.ColS(5);
                        xslkth.naKth3 = rowSlanalNa.ColS(6);
                        xslkth.naKth4 = rowSlanalNa.ColS(7);
                        xslkth.naKth5 = rowSlanalNa.ColS(8);
                        xslkth.naKth6 = rowSlanalNa.ColS(9);
                        // When SLANALNA column 10 is filled, columns 7–11 are joined with spaces
                        // and cut into three trimmed 35-character slices (offsets 0, 35 and 70)
                        // for naKth4–naKth6. Text past 105 characters is dropped.
                        if (rowSlanalNa.ColS(10) != "")
                        {
                            String sp = rowSlanalNa.ColS(7) + " " + rowSlanalNa.ColS(8) + " " + rowSlanalNa.ColS(9) + " " + rowSlanalNa.ColS(10) + " " + rowSlanalNa.ColS(11);
                            xslkth.naKth4 = (sp ?? "").Left(35).Trim();
                            xslkth.naKth5 = (sp ?? "").Substr(35, 35).Trim();
                            xslkth.naKth6 = (sp ?? "").Substr(70, 35).Trim();
                        }
                    }
                }
                xslkth.nIP = "";
                xslkth.nIPKlucz = "";
                String sNip;
                sNip = row.ColS(22);

                // nIP is filled only when ZweryfikujNip accepts the value and is stored as written
                // in column 22. nIPKlucz is always set to the same value with spaces and dashes
                // removed, for example "123-456 78" gives "12345678".
                if (ZweryfikujNip(ref sNip)) xslkth.nIP = row.ColS(22);
                xslkth.nIPKlucz = row.ColS(22).Replace(" ", "").Replace("-", "");
                xslkth.nIPUE = row.ColS(52);
                xslkth.kodPoczt = row.ColS(8);

// Ponieważ Miasto pocztowe nie jest obowiązkowo wypełniany przez MAGч - stosuję bliższe uzuglednienie z weryfikacją przez BIR1
                sKraj = row.ColS(9);
                // sKraj is reused as a scratch string. Here it holds the postal town from column
                // 9, falling back to the locality in column 7 when column 9 is empty.
                if(sKraj=="")sKraj = row.ColS(7);
                xslkth.idPocztaMiejsc = DajMiasto(sKraj, xslkth.kodPoczt, xslkth.syKraj, -1, dsKonwersjaMiast);

                // A locality that DajMiasto cannot resolve is left as 0, which triggers the BIR
                // lookup below.
                xslkth.idMiejscowosc = DajMiasto(row.ColS(7), xslkth.kodPoczt, xslkth.syKraj, -1, dsKonwersjaMiast);

                // Only Polish counterparties with a NIP key and at least one unresolved locality
                // are looked up in BIR. Numbers BIR returns override both ids. If the locality is
                // still 0, the BIR locality name is passed to DajMiasto. Any failure is ignored
                // and leaves the ids unchanged.
                if (string.Equals(xslkth.syKraj, "PL", StringComparison.CurrentCultureIgnoreCase)
                    && (xslkth.idPocztaMiejsc == 0 || xslkth.idMiejscowosc == 0)
                    && !string.IsNullOrWhiteSpace(xslkth.nIPKlucz))
                {
                    try
                    {
                        BIRKontrahent BIR_slkth = cntrlKth.DajBIRKontrahenta(xslkth.nIPKlucz, null, null);
                        if (BIR_slkth.adSiedzMiejscowosc_Nr.HasValue) xslkth.idMiejscowosc = (int)BIR_slkth.adSiedzMiejscowosc_Nr;
                        if (BIR_slkth.adSiedzMiejscowoscPoczty_Nr.HasValue) xslkth.idPocztaMiejsc = (int)BIR_slkth.adSiedzMiejscowoscPoczty_Nr;
                        if (xslkth.idMiejscowosc == 0) xslkth.idMiejscowosc = DajMiasto(BIR_slkth.adSiedzMiejscowosc_Nazwa, xslkth.kodPoczt, xslkth.syKraj, -1, dsKonwersjaMiast);
                    }
                    catch { }
                }

                // Column 10 holds the street with the house number. Above the locality threshold
                // the text is cleared, so street and numbers come out empty.
                sKraj = row.ColS(10);
                if (xslkth.idMiejscowosc > 2477) sKraj = ""; //PL - idE > 2477 - poza krajem - nie ma ulicy, kodu pocztowego itd.
                // DajUlice receives the text by ref and returns the street. Whatever it leaves in
                // sKraj is then treated as the house and flat number.
                xslkth.ulica = DajUlice(ref sKraj);
                char[] sizka ={ '/', '\\' };
                // The remainder is cut to 10 characters, trimmed, and stripped of leading and
                // trailing slashes and backslashes.
                sKraj = (sKraj + "".PadRight(10)).Substring(0, 10).Trim().Trim(sizka);
                xslkth.nrDomu = sKraj;
                xslkth.nrLokalu = "";
                // "12/4" splits into house "12" and flat "4". If both separators occur, the
                // backslash split runs second and its result wins.
                if (sKraj.Contains("/"))
                {
                    xslkth.nrDomu = sKraj.Substring(0, sKraj.IndexOf("/"));
                    xslkth.nrLokalu = sKraj.Substring(sKraj.IndexOf("/") + 1);
                }
                if (sKraj.Contains("\\"))
                {
                    xslkth.nrDomu = sKraj.Substring(0, sKraj.IndexOf("\\"));
                    xslkth.nrLokalu = sKraj.Substring(sKraj.IndexOf("\\") + 1);
                }
                xslkth.placiVAT = row.ColB(35);
                xslkth.regon = row.ColS(14);
                xslkth.operOtw = oper;
                xslkth.dataOtw = DateTime.Now;
                xslkth.oper = operPobrania;
                xslkth.dataCzas = DateTime.Now;
                try
                {

                    // Insert or update is decided by a fresh existence check. The inner catch
                    // keeps a save error from being logged as a general field-mapping error.
                    if (!XSlKth.CzyIstnieje(sySlow, syKth))res = xslkth.Dopisz();  else res = xslkth.Modyfikuj();
                }
                catch (Exception e)
                {
                    plikLog.WriteLine(DoBledu("SLANAL - Dopisz"));
                    plikLog.WriteLine("XSlKth - " + sySlow + " " + syKth);
                    plikLog.WriteLine(e.Message);
                    res = false;
                }
            }
            catch (Exception e)
            {
                plikLog.WriteLine(DoBledu("Slanal / XSlKth"));
                plikLog.WriteLine(e.Message);
                res = false;
            }
            return res;
        }
        //-------------------------

        //------------------------XSlanal -- podklasy odpowiadają strukturze (formatowi) firmy.DAT
        public Boolean GenerXSlanal(ref XSlAnal xslanal, WierszTabeli row, WierszTabeli rowKonwer)
        {
            // Only creates analytic entries. An entry that already exists for this period,
            // dictionary and symbol is left untouched, and the call still returns true.
            Boolean res = true;
            try
            {
                String status = row.ColS(1);
                String symbol = row.ColS(2) + "-" + row.ColS(3);
                xslanal.sySlow = rowKonwer.ColS("SySlowObNag");
                String nazwa;
                // The dictionary header gives the symbol length. If the header is missing, the
                // null access below is caught by the outer handler and the method returns false.
                XNagObEw nob = XNagObEw.DajXNagObEw(xslanal.sySlow);

                xslanal.okresO = xokres.okresO;
                xslanal.syAnal = row.ColSZ(2, nob.dlSymbUzyt);
                // The short name is column 3 padded and cut to 35 characters, so longer values are
                // truncated instead of throwing.
                xslanal.nazwaSkr = (row.ColS(3) + "".PadLeft(35)).Substring(0, 35).Trim();
                nazwa = row.ColS(4).Trim() + " " + row.ColS(5).Trim() + " " + row.ColS(6);
                // The full name joins columns 4–6 with spaces and keeps at most 120 characters.
                // When all three are empty, the joined text "  " trims to empty, so the short name
                // is used.
                nazwa = (nazwa + "".PadLeft(125)).Substring(0, 120).Trim();
                if (string.IsNullOrEmpty(nazwa)) nazwa = xslanal.nazwaSkr;
                xslanal.nzPelna = nazwa;
                // Entries are stored with status 'R'. The comment text records the MAGIC group and
                // the import date.
                xslanal.statusDopisania = 'R';
                xslanal.komentarz512 = "Dane zaimportowane z FK MAGIC, RDAnalityk = " + status + " Data importu " + DateTime.Now.ToShortDateString();
                xslanal.oper = operPobrania;
                xslanal.dataCzas = DateTime.Now;
                try
                {
                    if (!XSlAnal.CzyIstnieje(xslanal.okresO, xslanal.sySlow, xslanal.syAnal))res = xslanal.Dopisz();
                }
                catch (Exception e)
                {
                    plikLog.WriteLine(DoBledu("SLANAL - Dopisz"));
                    plikLog.WriteLine("XSANAL - " + status + " " + symbol);
                    plikLog.WriteLine(e.Message);
                    res = false;
                }
            }
            catch (Exception e)
            {
                plikLog.WriteLine(DoBledu("Slanal / XSlanal"));
                plikLog.WriteLine(e.Message);
                res = false;
            }
            return res;
        }

        //------------------------XKontaBankowe
        public Boolean GenerXKontaBankowe(WierszTabeli wSlAnal, XSlKth xslkth)
        {
            // Creates the main account from column 13, then any extra accounts from SLAKTHKO. A
            // failure on one account sets the result to false, but the remaining accounts are
            // still processed.
            Boolean res = true;
            String warunek = "";
            String page = "";
            String nrewid = "";
            try
            {
                XKontaBankowe bank = new XKontaBankowe();
                String sNrKonta;
                // The account number is stripped of spaces, dashes and slashes, and every
                // occurrence of the counterparty's country code is removed. For example, "PL61
                // 1090-..." keeps only the digits.
                sNrKonta = wSlAnal.ColS(13).Replace(" ", "").Replace("-", "").Replace("/", "").Replace(xslkth.syKraj, "");

                // DajBank takes the number by ref and returns the bank number. The number it
                // leaves behind is stored as the account and is also kept to compare with the
                // extra accounts.
                String nrbank = DajBank(ref sNrKonta);
                String nrKontaGlowne = sNrKonta;

                // An empty bank number means there is no main account to store. Extra accounts are
                // still read.
                if (nrbank.Length > 0)
                {
                    bank.sySlow = xslkth.sySlow;
                    bank.syKlucz = xslkth.syKth;
                    bank.syKth = xslkth.syKth;
                    bank.nrBanku = nrbank;
                    bank.syKraj = xslkth.syKraj;
                    bank.nrKonta = sNrKonta;
                    bank.aktywny = true;
                    bank.czyGlowne = true;
                    // The main account is flagged as IBAN only when the cleaned number is exactly
                    // 26 characters long.
                    bank.kontoIBAN = sNrKonta.Length == 26;
                    bank.kodTytuluKonta = "RB";
                    bank.syWaluty = "PLN";
                    bank.wBFormat = string.Empty;
                    bank.dataCzas = DateTime.Now;
                    if (!XKontaBankowe.CzyIstnieje(bank.sySlow, bank.syKlucz, bank.syKraj, bank.nrBanku, bank.nrKonta))
                    {
                        // A missing bank is created with placeholder names so the account can
                        // reference it. This insert is not wrapped separately, so a failure here
                        // jumps to the outer catch and skips the extra accounts.
                        if (!XSlBank.CzyIstnieje(bank.nrBanku))
                        {
                            XSlBank xslbank = new XSlBank(bank.nrBanku, "PL", "Uzupelnij nazwe", "", "Uzupelnij nazwe", "99BBBBBBBB9999999999999999", "", "", 0, "", "", operPobrania, DateTime.Now);
                            xslbank.Dopisz();
                        }
                        try
                        {
                            page = "XKontaBankowe - ";
                            nrewid = "Kontrahent: " + bank.syKth + " konto: " + bank.nrKonta;
                            bank.Dopisz();
                        }
                        catch (Exception e)
                        {
                            plikLog.WriteLine(DoBledu("SLANAL - Dopisz"));
                            plikLog.WriteLine(page + " " + nrewid);
                            plikLog.WriteLine(e.Message);
                            res = false;
                        }
                    }
                }
                // SLAKTHKO is optional. Without it the result of the main account alone is
                // returned.
                DataTable dt_konta = ds_TabeleMagic.Tables["SLAKTHKO"];
                if (dt_konta == null) return res; // nie ma dodatkowych kont bankowych
                String nazwaSlanal = dt_konta.Columns[1].Caption;
                String nazwaNrewid = dt_konta.Columns[2].Caption;
                // The filter uses the actual captions of SLAKTHKO columns 1 and 2 and the row's
                // group and number. Quotes are doubled so DataTable.Select reads them as literals.
                warunek = nazwaSlanal + " = '" + wSlAnal.ColS(1).Replace("'", "''") + "' AND " + nazwaNrewid + " = '" + wSlAnal.ColS(2).Replace("'", "''") + "'";
                foreach (DataRow row in dt_konta.Select(warunek))
                {
                    XKontaBankowe bank1 = new XKontaBankowe();
                    WierszTabeli row_konto = new WierszTabeli(row);
                    sNrKonta = row_konto.ColS(5).Replace(" ", "").Replace("-", "").Replace("/", "").Replace(xslkth.syKraj, "");

                    nrbank = DajBank(ref sNrKonta);
                    // Extra accounts are skipped when the bank number is shorter than 8 characters
                    // or when the account equals the main account, which would otherwise be stored
                    // twice.
                    if (nrbank.Length < 8 || sNrKonta == nrKontaGlowne)
                    {
                        continue;
                    }
                    bank1.sySlow = xslkth.sySlow;
                    bank1.syKlucz = xslkth.syKth;
                    bank1.syKth = xslkth.syKth;
                    bank1.nrBanku = nrbank;
                    bank1.syKraj = xslkth.syKraj;
                    bank1.nrKonta = sNrKonta;
                    bank1.aktywny = true;
                    bank1.czyGlowne = false;
                    bank1.kontoIBAN = false;
                    bank1.kodTytuluKonta = "ROR";
                    bank1.syWaluty = "PLN";
                    bank1.wBFormat = string.Empty;
                    bank1.dataCzas = DateTime.Now;
                    // Accounts that already exist are skipped, so running the import again adds no
                    // duplicates.
                    if (XKontaBankowe.CzyIstnieje(bank1.sySlow, bank1.syKlucz, bank1.syKraj, bank1.nrBanku, bank1.nrKonta))
                    {
                        continue;
                    }
                    // A failure to create the placeholder bank is only logged, and the account
                    // insert is still attempted.
                    if (!XSlBank.CzyIstnieje(bank1.nrBanku))
                    {
                        try
                        {
                            XSlBank xslbank = new XSlBank(bank1.nrBanku, "PL", "Uzupelnij nazwe", "", "Uzupelnij nazwe", "99BBBBBBBB9999999999999999", "", "", 0, "", "", operPobrania, DateTime.Now);
                            xslbank.Dopisz();
                        }
                        catch (Exception)
                        {
                            plikLog.WriteLine(DoBledu("XSlBank - Dopisz"));
                        }
                    }
                    try
                    {
                        page = "XKontaBankowe - ";
                        nrewid = bank1.syKth + " " + bank1.nrKonta;
                        bank1.Dopisz();
                    }
                    catch (Exception e)
                    {
                        plikLog.WriteLine(DoBledu("SLAKTHKO - Dopisz"));
                        plikLog.WriteLine(page + " " + nrewid);
                        plikLog.WriteLine(e.Message);
                        res = false;
                    }
                }
            }
            catch (Exception e)
            {
                res = false;
                plikLog.WriteLine(DoBledu("Slanal / XKontaBankowe"));
                plikLog.WriteLine(e.Message);
            }
            return res;
        }

        //------------------------XSlKthInfo
        private Boolean GenerXSlkthInfo(WierszTabeli row, XSlKth xslkth, bool dotTZapl=false)
        {
            // Writes one info entry per counterparty, either the foreign key (column 28) or the
            // payment term (column 19) when dotTZapl is true.
            Boolean res = true;
            String page = "";
            String nrewid = "";

            String alfInfo = "901KluczObcy";
            if (dotTZapl) alfInfo = "100TerminZaplat";
            // An existing entry counts as success. This check runs outside the try blocks, so its
            // exceptions reach the caller's catch.
            if (XSlKthInfo.CzyIstnieje(xslkth.sySlow, xslkth.syKth, alfInfo))
            {
                return true;
            }

            try
            {
                XSlKthInfo xSlKInfo = new XSlKthInfo();
                try
                {
                    xSlKInfo.sySlow = xslkth.sySlow;
                    xSlKInfo.syKth = xslkth.syKth;
                    xSlKInfo.syInfo = alfInfo;
                    // The two entry kinds differ only in source column, group ("Wymiana" or
                    // "Rozrachunki") and description. Both store the trimmed column text as
                    // info1War.
                    if (!dotTZapl)
                    {
                        xSlKInfo.info1War = row.ColS(28).Trim();
                        xSlKInfo.info2War = "";
                        xSlKInfo.tabela = "XSlKthInfo";
                        xSlKInfo.grupaInfo = "Wymiana";
                        xSlKInfo.opis = xslkth.naSkrKth;
                    }
                    else
                    { 
                        xSlKInfo.info1War = row.ColS(19).Trim();
                        xSlKInfo.info2War = "";
                        xSlKInfo.tabela = "XSlKthInfo";
                        xSlKInfo.grupaInfo = "Rozrachunki";
                        xSlKInfo.opis = "";
                    }
                    page = "XSlkthInfo - ";
                    nrewid = "Kontrahent: " + xslkth.syKth;
                    xSlKInfo.Dopisz();
                }
                catch (Exception e)
                {
                    plikLog.WriteLine(DoBledu("SLANAL - Dopisz"));
                    plikLog.WriteLine(page + " " + nrewid);
                    plikLog.WriteLine(e.Message);
                    res = false;
                }
            }
            catch { } //Nie istnieje
            // Insert errors are logged and turn the result false. Anything thrown while creating
            // the object is swallowed, and the result stays true.
            return res;
        }

        //------------------------Medie_slkth

        public Boolean GenerXMedia_slkth(WierszTabeli wSlAnal, XSlKth xslkth)
        {
            // Stores up to two contact records per counterparty: id "0" for the phone in column 15
            // and id "1" for the text in column 16.
            Boolean res = true;
            // When both columns are empty there is nothing to store, and this counts as success.
            if (wSlAnal.ColS(15) + wSlAnal.ColS(16) == "") return true; // puste pole telefon i e-mail
            String page = "";
            String nrewid = "";
            try
            {
                // One XMedia object is filled once and reused for both records. Only id, type,
                // names and content change between the two inserts.
                XMedia media = new XMedia();
                media.sySlow = xslkth.sySlow;
                media.syKlucz = xslkth.syKth;
                media.syKth = xslkth.syKth;
                media.kategoriaM = "Praca";
                media.grMedia = "10TelStacj";
                media.naMedia = "Telefon";
                media.stanowisko = "";
                media.poufny = false;
                media.opis = "";
                media.oper = operPobrania;
                media.operPoufny = "";
                media.dataCzas = DateTime.Now;
                // The phone record takes the contact name from columns 31/30, or from 33/32 when
                // column 31 is empty.
                if (wSlAnal.ColS(15).Length > 0)
                {
                    media.syMedia = "SLUZBOWY";
                    media.idMedia = "0";

                    media.nazwisko = (wSlAnal.ColS(31).Length > 0) ? wSlAnal.ColS(31) : wSlAnal.ColS(33);
                    media.imie = (wSlAnal.ColS(31).Length > 0) ? wSlAnal.ColS(30) : wSlAnal.ColS(32);
                    media.zawartosc = wSlAnal.ColS(15);
                    // Column 16 text shorter than 5 characters is appended to the phone, for
                    // example "12" + "34". Longer text becomes the second record, so the column
                    // always ends up in only one of them. When column 15 is empty, short column 16
                    // text is not stored at all.
                    if (wSlAnal.ColS(16).Length < 5) media.zawartosc += wSlAnal.ColS(16);
                    // Existence is checked by dictionary, key and id, so a repeated import leaves
                    // both records untouched.
                    if (!XMedia.CzyIstnieje(media.sySlow, media.syKlucz, media.idMedia))
                    {
                        try
                        {
                            page = "xMedia - ";
                            nrewid = media.syKlucz + " " + media.syMedia;
                            media.Dopisz();
                        }
                        catch (Exception e)
                        {
                            plikLog.WriteLine(DoBledu("SLANAL - Dopisz"));
                            plikLog.WriteLine(page + " " + nrewid);
                            plikLog.WriteLine(e.Message);
                            res = false;
                        }
                    }
                }
                // The second record prefers the name in columns 33/32 and falls back to 31/30, the
                // reverse of the phone record.
                if (wSlAnal.ColS(16).Length > 4)
                {
                    media.syMedia = "INNY";
                    media.idMedia = "1";
                  media.nazwisko = wSlAnal.ColS(33).Length > 0 ? wSlAnal.ColS(33) : wSlAnal.ColS(31);
			    media.imie =  wSlAnal.ColS(33).Length > 0 ? wSlAnal.ColS(32) : wSlAnal.ColS(30);
                    media.zawartosc = wSlAnal.ColS(16);
                    if (!XMedia.CzyIstnieje(media.sySlow, media.syKlucz, media.idMedia))
                    {
                        try
                        {
                            page = "xMedia - ";
                            nrewid = media.syKlucz + " " +media.syMedia;
                            media.Dopisz();
                        }
                        catch (Exception e)
                        {
                            plikLog.WriteLine(DoBledu("SLANAL - Dopisz"));
                            plikLog.WriteLine(page + " " + nrewid);
                            plikLog.WriteLine(e.Message);
                            res = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                res = false;
                plikLog.WriteLine(DoBledu("Slanal / xMedia"));
                plikLog.WriteLine(e.Message);

            }
            return res;
        }



    }

}
