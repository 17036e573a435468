/*
 * Exports the selected payroll transfer rows, meaning those marked Wybor and not yet marked
 * PrzekazanyDoHB. They go either into a transfer-disposition register through a transfers
 * controller, or into a text exchange file in one of three layouts. Each method filters the
 * dataset's KPWyplatyPrzelewy table the same way, looks up bank, employee and company data for
 * each row, and emits one record per row. It then reports a count in a message box. The file-based
 * methods take the folder from a global parameter, name the file after the account number, and
 * open the writer only once at least one row qualifies. Every method returns true only after a
 * finished export; an empty selection or a caught exception gives false.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.KP.Dziedzinowa;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using Infra.Formy;
using Infra.XInfra.XKP;
using Infra.KP.ListaPlac.Przelewy;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        #region Metody przelewów

        /// <summary>
        /// Eksport poleceń przelewów do rejestru dyspozycji przelewów
        /// </summary>
        private bool KPLP_Przelew_EksportHBDyspozycjePrzelewu(DSKPLpPrzelewy ds, XKontaBankowe xkonto)
        {
            try
            {
                if (ds.KPWyplatyPrzelewy.Count > 0)
                {
                    // Ordering by NazwaRachunku fixes the order in which the disposition entries
                    // are added to the register.
                    var q = from r in ds.KPWyplatyPrzelewy
                            where !r.PrzekazanyDoHB && r.Wybor
                            orderby r.NazwaRachunku
                            select r;
                    if (q.Count() > 0)
                    {
                        // Only the first selected row's period, register letter, year, month and
                        // list number are used to load the register. Its title, cut to 30
                        // characters, is then sent with every transfer in this export.
                        DSKPLpPrzelewy.KPWyplatyPrzelewyRow r = q.First();
                        KPWyplatyRejestr Rejestr = KPWyplatyRejestr.DajObiekt(r.OkresO, r.RejestrLP[0], r.RokObrach,
                            r.McObrach, r.NrListy);
                        string TytulListy = Rejestr.tytulListy.Left(30);

                        
                        NFK.Przelewy.CntrlPrzelewy cPrzelew = new NFK.Przelewy.CntrlPrzelewy(upr);
                        int Wyslano = 0;
                        string sBank = "";
                        // If the account description cannot be read, the sender name stays empty
                        // and the export still goes on.
                        string NazwaNadawcy = "";
                        try
                        { NazwaNadawcy = xkonto.I_PobierzOpis(xkonto.I_DajKlucz()); }
                        catch { }
                        int OkresO = CntrlXOkresy.okresFirmy.okresO;
                        foreach (DSKPLpPrzelewy.KPWyplatyPrzelewyRow row in q)
                        {
                            // Each row is reloaded as a full object by its key, so the number
                            // returned by the register can be saved back through Modyfikuj.
                            KPWyplatyPrzelewy p = KPWyplatyPrzelewy.DajObiekt(row.OkresO, row.RejestrLP[0], row.RokObrach, row.McObrach, row.NrListy, row.NrEwid, row.Rachunek, row.NrUmowyWyplaty);
                            // The bank label is the short name. It falls back to nzBank1 when the
                            // short name is null or empty, and to the literal "BANK" when no bank
                            // entry is found.
                            XSlBank slBank = XSlBank.DajObiekt(p.bank);
                            if (slBank != null)
                            {
                                sBank = slBank.nazwaSkr;
                                if (String.IsNullOrEmpty(sBank))
                                    sBank = slBank.nzBank1;
                            }
                            else
                            {
                                sBank = "BANK";
                            }
                            // A nine-character budget classification without a separator gets "|"
                            // inserted after its fifth character; for example "123456789" becomes
                            // "12345|6789".
                            if (!String.IsNullOrEmpty(p.klasyfBudzet) && p.klasyfBudzet.Trim().Length == 9)
                            {
                                if (!p.klasyfBudzet.Contains("|"))
                                    p.klasyfBudzet = p.klasyfBudzet.Substring(0, 5) + "|" + p.klasyfBudzet.Substring(5);
                            }
                            int ret = cPrzelew.DopiszHBDyspozycjePrzelewu("NKP", "XKP", p.nrEwid.Value.ToString(),
                                xkonto.nrKonta, NazwaNadawcy, p.rachunek, sBank, p.kwota.Value, p.dataPrzelewu.Value,
                                p.tytulPrzelewu, xkonto.hBProgram, p.klasyfBudzet, TytulListy);

                            // The returned number is stored both in the saved object and in the
                            // dataset row, so the in-memory row matches the record.
                            p.nrWysylki = ret;
                            p.Modyfikuj();
                            row.NrWysylki = ret;
                            // Only positive return values are counted, so the reported number can
                            // be lower than the number of rows processed.
                            if (ret > 0)
                                Wyslano++;
                        }
                        MessageBox.Show("Wygenerowanych przelewów:  " + Wyslano.ToString(), "Eksport przelewów", MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                
            }
            // An exception ends with false, so the caller can tell a failure from a
            // successful export.
            return false;
        }

        /// <summary>
        /// Eksport poleceń przelewów (VIDEOTEL)
        /// </summary>
        private bool KPLP_Przelew_EksportHBProgram_VIDEOTEL(int pRok, DSKPLpPrzelewy ds, XKontaBankowe xkonto)
        {
            // The folder comes from the Dir_HB_TXT global parameter. An empty value stops the
            // export with an error before any file is touched.
            string sciezkaHB = XInfra.XKP.Dziedzinowa.KPParGlob.DajObiekt(0, "Dir_HB_TXT").tekstParam;
            if (sciezkaHB.Length == 0)
            {
                MessageBox.Show("Brak zdefiniowanej ścieżki do folderu przelewów.", "Popraw błędy",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // A trailing backslash is added so the file name can be appended directly; folder
            // C:\HB and account 123 give C:\HB\123.IMP.
            if (sciezkaHB.Length > 0 && !sciezkaHB.EndsWith(@"\"))
                sciezkaHB += @"\";

            string plik = sciezkaHB + xkonto.nrKonta + ".IMP";
            int il = 0;
            bool append = false;
            // When the file already exists, Yes appends to it. No leaves append false, so the
            // writer truncates the file and starts a new batch.
            if (System.IO.File.Exists(plik))
            {
                if (MessageBox.Show("Plik wymiany istnieje. Wybierz Tak aby dopisywać do istniejącego pliku, Nie aby utworzyć nową paczkę",
                    "Plik istnieje", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    append = true;
            }

            System.IO.StreamWriter plikHB = null;
            try
            {
                if (ds.KPWyplatyPrzelewy.Count > 0)
                {
                    var q = from r in ds.KPWyplatyPrzelewy
                            where !r.PrzekazanyDoHB && r.Wybor
                            select r;
                    if (q.Count() > 0)
                    {
                        string sBank = "";
                        // XSlBank is given database access and permissions before any bank lookup
                        // in this method.
                        XSlBank.SetBaza(upr.DajDostepBd());
                        XSlBank.SetUprawnienia(upr);
                        // The sender bank name defaults to "NBP" and is replaced by the short name
                        // of the account's bank. If that lookup throws, the default is kept.
                        string NazwaNadawcy = "NBP";
                        try
                        { NazwaNadawcy = XSlBank.DajObiekt(xkonto.nrBanku).nazwaSkr; }
                        catch { }

                        // The file is opened only after a selected row is known to exist, so an
                        // empty selection leaves an existing file untouched. If a row fails, the
                        // writer is closed and the method returns false.
                        plikHB = new System.IO.StreamWriter(plik, append, System.Text.Encoding.Default);

                        int OkresO = CntrlXOkresy.okresFirmy.okresO;

                        //Ustalenie miejscowości firmy - bo nazwa firmy z adresem nie może przekraczać 40 cnz.
                        XFirmaCechy cFirm = XFirmaCechy.DajObiektAktywny(OkresO, "XFC");
                        // nazwa miejscowości firmy (nie adres)
                        string nMiastoFirmy = XSlMiast.DajDaneMiejscowosci(cFirm.idMiejscowosc).NazwaMiasta;

                        // Each row becomes one line of space-separated quoted fields. Multi-part
                        // fields are split with the three-character marker used throughout this
                        // layout.
                        foreach (DataRow row in q)
                        {
                            il++;
                            KPWyplatyPrzelewy p = KPWyplatyPrzelewy.DataRow2KPWyplatyPrzelewy(row);
                            string s = "";
                            XSlBank slBank = XSlBank.DajObiekt(p.bank);
                            if (slBank != null)
                            {
                                sBank = slBank.nazwaSkr;
                                if (String.IsNullOrEmpty(sBank))
                                    sBank = slBank.nzBank1;
                            }
                            else
                            {
                                sBank = "BANK";
                            }
                            s += "\"" + sBank + "\" ";
                            XInfra.XKP.XKOP kop = XInfra.XKP.XKOP.DajObiekt("XKP", p.nrEwid.Value);
                            // The recipient name is surname plus first name. It is padded to 50
                            // first so that Substring(0, 35) cannot fail on short names, then
                            // trimmed.
                            sBank = (kop.nazwisko + " " + kop.imie1).PadRight(50).Substring(0, 35).Trim();
                            s += "\"" + sBank + "???";  //nazwa odbiorcy 1
                            // The street is upper-cased and limited to 35 characters. The city is
                            // added when it is found; otherwise the quoted name block is simply
                            // closed.
                            s += kop.adStUlica.PadRight(40).Substring(0, 35).Trim().ToUpper() + "???"; //nazwa odbiorcy 2
                            XSlMiast slMiasto = XSlMiast.DajObiekt(kop.adStNrMiasta);
                            if (slMiasto != null)
                                s += slMiasto.nMiasta.PadRight(50).Substring(0, 35).Trim().ToUpper() + "\" ";
                            else
                                s += "\" ";
                                //Rachunek odbiorcy
                            s += "\"" + p.rachunek.Replace(" ", "") + "\" ";

                            // A fixed "1" field is followed by the amount with two decimals and a
                            // dot separator whatever the culture; 1234.5 becomes "1234.50".
                            s += "1 ";
                            s += p.kwota.Value.ToString("F2").Replace(",", ".") + " ";
                            s += "\"" + NazwaNadawcy + "\" ";
                            // Double quotes are removed from the company name lines so they cannot
                            // end the quoted field early.
                            s += "\"" + cFirm.naFirmy1.Replace("\"", "") + "???" + cFirm.naFirmy2.Replace("\"", "").Trim() + "???\" ";
                            s += "\"" + xkonto.nrKonta + "\" ";
                            // The title is stripped of quotes and padded to 70, so it always
                            // splits into two 35-character parts. A 40-character title gives its
                            // first 35 characters, then the remaining 5; anything beyond 70 is
                            // dropped.
                            sBank = p.tytulPrzelewu.Replace("\"", "").PadRight(70);
                            s += "\"" + sBank.Substring(0, 35) + "???";
                            s += sBank.Substring(35, 35).Trim() + "???\" ";
                            s += "\"PLN\" ";
                            // The recipient name is rebuilt with padding to 40, cut to 35, and
                            // written into two consecutive fields.
                            sBank = (kop.nazwisko + " " + kop.imie1).PadRight(40).Substring(0, 35).Trim();
                            s += "\"" + sBank + "\" ";
                            s += "\"" + sBank + "\" ";
                            s += "\"N\" ";
                            // The reference field carries the employee number zero-padded to seven
                            // digits; 42 becomes "0000042".
                            s += "\"INFRA KPNet:" + kop.nrEwid.ToString().PadLeft(7, '0') + "\" ";
                            s += "\"N\" \"\" \"0\" \"";
                            // The budget classification is padded to 30 and written as its first
                            // five characters and the trimmed remainder.
                            sBank = p.klasyfBudzet.PadRight(30);
                            s += sBank.Substring(0, 5) + "???" + sBank.Substring(5).Trim() + "???\"";
                            plikHB.WriteLine(s);
                        }
                        // The writer is closed before the message is shown, so all lines are
                        // flushed to disk at that point.
                        plikHB.Close();
                        MessageBox.Show("Wygenerowano przelewów:  " + il.ToString(), "Eksport przelewów", MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                // On any exception the writer is closed, so lines already written stay in the
                // file, and false is returned.
                if (plikHB != null)
                    plikHB.Close();
                return false;
            }
        }
 
        /// <summary>
        /// Eksport poleceń przelewów (PLI)
        /// </summary>
        private bool KPLP_Przelew_EksportHBProgram_PLI(int pRok, DSKPLpPrzelewy ds, XKontaBankowe xkonto)
        {
            string sciezkaHB = XInfra.XKP.Dziedzinowa.KPParGlob.DajObiekt(0, "Dir_HB_TXT").tekstParam;
            if (sciezkaHB.Length == 0)
            {
                MessageBox.Show("Brak zdefiniowanej ścieżki do folderu przelewów.", "Popraw błędy",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (sciezkaHB.Length > 0 && !sciezkaHB.EndsWith(@"\"))
                sciezkaHB += @"\";

            // The extension is the account's home-banking program code; account 123 with program
            // PLI gives 123.PLI.
            string plik = sciezkaHB + xkonto.nrKonta + "." + xkonto.hBProgram;
            int il = 0;
            bool append = false;
            if (System.IO.File.Exists(plik))
            {
                if (MessageBox.Show("Plik wymiany istnieje. Wybierz Tak aby dopisywać do istniejącego pliku, Nie aby utworzyć nową paczkę",
                    "Plik istnieje", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    append = true;
            }
            XSlHBProgram slHBP = XSlHBProgram.DajObiekt(xkonto.hBProgram);
            // Win is true when the program entry has a non-empty wersjaHB. Its first letter later
            // chooses the character conversion for each line.
            bool Win = !String.IsNullOrEmpty(slHBP.wersjaHB);

            System.IO.StreamWriter plikHB = null;
            try
            {
                if (ds.KPWyplatyPrzelewy.Count > 0)
                {
                    var q = from r in ds.KPWyplatyPrzelewy
                            where !r.PrzekazanyDoHB && r.Wybor
                            select r;
                    if (q.Count() > 0)
                    {
                        string sBank = "";
                        XSlBank.SetBaza(upr.DajDostepBd());
                        XSlBank.SetUprawnienia(upr);

                        plikHB = new System.IO.StreamWriter(plik, append, System.Text.Encoding.Default);

                        int OkresO = CntrlXOkresy.okresFirmy.okresO;

                        //Ustalenie miejscowości firmy - bo nazwa firmy z adresem nie może przekraczać 40 cnz.
                        XFirmaCechy cFirm = XFirmaCechy.DajObiektAktywny(OkresO, "XFC");
                        // nazwa miejscowości firmy (nie adres)
                        string nMiastoFirmy = XSlMiast.DajDaneMiejscowosci(cFirm.idMiejscowosc).NazwaMiasta;

                        foreach (DataRow row in q)
                        {
                            il++;
                            KPWyplatyPrzelewy p = KPWyplatyPrzelewy.DataRow2KPWyplatyPrzelewy(row);
                            string s = "";
                            // Each line is a comma-separated record starting with "110". The date
                            // follows as four-digit year, two-digit month and two-digit day, with
                            // no separators.
                            s += "110,";
                            DateTime dPrz = p.dataPrzelewu.Value;
                            s += dPrz.Year.ToString() + dPrz.Month.ToString().PadLeft(2, '0')
                                + dPrz.Day.ToString().PadLeft(2, '0') + ",";
                            // The amount is its default text form with commas removed; a value
                            // printed as 12,50 becomes 1250.
                            s += p.kwota.Value.ToString().Replace(",", "") + ",";
                                //Do przelewów krajowych wykorzystujemy
                                //składowe pozycje z rachunku nadawcy.
                            s += p.rachunekPlatnika.Replace(" ", "").Substring(2, 8) + ",";
                            s += "0,";
                            s += "\"" + p.rachunekPlatnika.Replace(" ", "") + "\",";
                            s += "\"" + p.rachunek.Replace(" ", "") + "\",";
                            // The sender block joins both company name lines, the street and the
                            // company city with "|".
                            s += "\"" + cFirm.naFirmy1.Replace("\"", "") + "|" + cFirm.naFirmy2.Replace("\"", "") + "|" + cFirm.ulica + "|"+nMiastoFirmy+"\",";
                            XInfra.XKP.XKOP kop = XInfra.XKP.XKOP.DajObiekt("XKP", p.nrEwid.Value);
                            s += "\"" + kop.nazwaSkr.PadRight(50).Substring(0, 35).Trim() + "|"; //nazwa odbiorcy 1
                            XSlMiast slMiasto = XSlMiast.DajObiekt(kop.adStNrMiasta);
                            if (slMiasto != null)
                                s += slMiasto.nMiasta.PadRight(50).Substring(0, 35).Trim() + "|"; //nazwa odbiorcy 2
                            else
                                s += "|";
                            s += kop.adStUlica.PadRight(40).Substring(0, 35).Trim() + "|\",0,";

                            // The same eight-character part is taken from the recipient account.
                            s += p.rachunek.Replace(" ", "").Substring(2, 8) + ",";
                            // The title is padded to 70 and written as two 35-character parts. The
                            // line then ends with fixed trailing fields, the last of them "51".
                            sBank = p.tytulPrzelewu.PadRight(70);
                            s += "\"" + sBank.Substring(0, 35) + "|"; //tytuł przelewu 1
                            s += sBank.Substring(35, 35).Trim() + "||\",\"\",\"\",\"51\"";  //tytuł przelewu 2

                            //W wersjach na Windows następuje konwersja kodowania
                            if (Win)
                            {
                                // Only the first letter of wersjaHB matters. W keeps the text
                                // unchanged, L and M convert it with the Latin and Mazowia
                                // conversions, and any other letter leaves the line as built.
                                switch (slHBP.wersjaHB.ToUpper().Substring(0, 1))
                                {
                                    case "W":
                                        break;
                                    case "L":
                                        s = Konwersje.Latin.WinToLat(s);
                                        break;
                                    case "M":
                                        s = Konwersje.Mazowia.WinToMaz(s);
                                        break;
                                }
                            }

                            plikHB.WriteLine(s);
                        }
                        plikHB.Close();
                        MessageBox.Show("Wygenerowano przelewów:  " + il.ToString(), "Eksport przelewów", MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                if (plikHB != null)
                    plikHB.Close();
                return false;
            }
        }

        /// <summary>
        /// Eksport poleceń przelewów (BZ WBK)
        /// </summary>
        private bool KPLP_Przelew_EksportHBProgram_BZWBK(DSKPLpPrzelewy ds, XKontaBankowe xkonto)
        {
            string sciezkaHB = XInfra.XKP.Dziedzinowa.KPParGlob.DajObiekt(0, "Dir_HB_TXT").tekstParam;
            if (sciezkaHB.Length == 0)
            {
                MessageBox.Show("Brak zdefiniowanej ścieżki do folderu przelewów.", "Popraw błędy",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (sciezkaHB.Length > 0 && !sciezkaHB.EndsWith(@"\"))
                sciezkaHB += @"\";

            string plik = sciezkaHB + xkonto.nrKonta + "." + xkonto.hBProgram;
            int il = 0;
            // If the file exists, No cancels the export. Yes continues, and the file is
            // overwritten because this writer is always opened without append.
            if (System.IO.File.Exists(plik))
            {
                if (MessageBox.Show("Plik wymiany istnieje, kontynuacja spowoduje usunięcie tych danych. Czy kontynuować?",
                    "Plik istnieje", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;
            }
            // The header version is wersjaHB when it starts with a digit, otherwise the fixed
            // default "4120414".
            XSlHBProgram slHBP = XSlHBProgram.DajObiekt(xkonto.hBProgram);
            string wersjaHB = slHBP.wersjaHB;
            if (String.IsNullOrEmpty(wersjaHB) || !Char.IsDigit(slHBP.wersjaHB[0]))
                wersjaHB = "4120414";


            System.IO.StreamWriter plikHB = null;
            try
            {
                if (ds.KPWyplatyPrzelewy.Count > 0)
                {
                    var q = from r in ds.KPWyplatyPrzelewy
                            where !r.PrzekazanyDoHB && r.Wybor
                            select r;
                    if (q.Count() > 0)
                    {
                        // The file is truncated here, only after at least one selected row is
                        // known to exist.
                        plikHB = new System.IO.StreamWriter(plik, false, System.Text.Encoding.Default);

                        int OkresO = CntrlXOkresy.okresFirmy.okresO;
                        string s = "";


                        //nagłówek
                        s = wersjaHB+"|1";
                        // The header line, the version followed by "|1", is written once before
                        // the detail lines.
                        plikHB.WriteLine(s);

                        foreach (DataRow row in q)
                        {
                            il++;
                            KPWyplatyPrzelewy p = KPWyplatyPrzelewy.DataRow2KPWyplatyPrzelewy(row);
                            s = "";
                            // Each detail line is pipe-separated and starts with "1". The fields
                            // are payer account, recipient account, recipient name, address,
                            // amount and title.
                            s += "1|";
                            s += p.rachunekPlatnika.Replace(" ", "") + "|";
                            s += p.rachunek.Replace(" ", "") + "|";
                            XInfra.XKP.XKOP kop = XInfra.XKP.XKOP.DajObiekt("XKP", p.nrEwid.Value);
                            // The recipient short name is limited to 40 characters; padding first
                            // keeps the Substring call valid for shorter names.
                            s += kop.nazwaSkr.PadRight(40).Substring(0, 40).Trim() + "|"; //nazwa odbiorcy 1
                            XSlMiast slMiasto = XSlMiast.DajObiekt(kop.adStNrMiasta);
                            // The address field holds the city (up to 32 characters), then the
                            // street if present (up to 32), then the postal code (up to 6), all
                            // separated by spaces. If the city is missing, the field starts with a
                            // space.
                            if (slMiasto != null)
                                s += slMiasto.nMiasta.PadRight(50).Substring(0, 32).Trim(); //nazwa odbiorcy 2
                            if (!String.IsNullOrEmpty(kop.adStUlica))
                                s += " " + kop.adStUlica.PadRight(40).Substring(0, 32).Trim();
                            s += " " + kop.adStKod.PadRight(10).Substring(0, 6).Trim() + "|";
                            // The amount uses two decimals in the current culture's format and is
                            // followed by the fixed field "1".
                            s += p.kwota.Value.ToString("F2") + "|1|";
                            // The title is limited to 140 characters, trimmed, and followed by an
                            // empty trailing field.
                            s += p.tytulPrzelewu.PadRight(140).Substring(0, 140).Trim() + "||";
                            plikHB.WriteLine(s);
                        }
                        plikHB.Close();
                        MessageBox.Show("Wygenerowano przelewów:  " + il.ToString(), "Eksport przelewów", MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                if (plikHB != null)
                    plikHB.Close();
                return false;
            }
        }
        #endregion
    }
}
