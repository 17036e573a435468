/*
 * Imports e-ZLA sick-leave CSV files from a folder into a DSImportZus dataset, matches each
 * certificate to a person and an employment or civil contract, and writes new rows to the
 * database. KPIMPZUS_ZLA runs the steps in a fixed order: WczytajPlikiEZLA (which calls
 * ZapiszDoDSet per file), then PrzypiszOsobyiUmowyEZLA (which calls Dopisz_Umowe), then
 * ZapiszDSetDoBazy; each step runs only if the previous returned true. All steps share the one
 * dataset passed down. WczytajDaneDoDS serves the dispositioning form, reloading stored rows and
 * filling the display-only Cust columns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using C1.C1Excel;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Wspolne.Model;
using Infra.Typy;
namespace Infra.KP.ImportZUS
{
    [InfraExecutable("Infra", "e-ZLA - Import dokumentów ZUS")]
    public class CntrlImportZUS
    {
        /// <summary>
        /// The constructor is private, so instances come only from DajUchwyt; upr supplies the
        /// login stamped on every imported row.
        /// </summary>
        private CntrlImportZUS(Infra.Bezpieczenstwo.Uprawnienia upr)
        {
            this.upr = upr;
        }

        private Infra.Bezpieczenstwo.Uprawnienia upr = null;

        public static CntrlImportZUS DajUchwyt(Infra.Bezpieczenstwo.Uprawnienia upr)
        {
            return new CntrlImportZUS(upr);
        }

        /// <summary>
        /// Static, so one value set through SetBaza serves every instance.
        /// </summary>
        private static Bazy.DostepBd baza = null;
        public static void SetBaza(Bazy.DostepBd baza1)
        {
            baza = baza1;
        }

        [InfraExecutable("NKP", "e-ZLA - Import zwolnień lekarskich z ZUS")]
        public void KPIMPZUS_ZLA()
        {
            DSImportZus ds = new DSImportZus();
            KPIMPZUS_ZLA(ds);

        }

        public void KPIMPZUS_ZLA(DSImportZus ds)
        {

            string folder = XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "DIR_eZLA");
            // A configured folder that does not exist on this machine is dropped, so the user is
            // asked to choose one instead.
            if (folder != null && !Directory.Exists(folder)) folder = null; // na serwerze jest ścieżka c:\\, a tak nie na odwrtót!
            if (string.IsNullOrEmpty(folder))
            {
                FrmFolder f = new FrmFolder("Wskaż folder zawierający pliki e-ZLA", null, "Wybierz folder");
                string docFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                string Downloads = Path.Combine(docFolder, "Downloads");

                // The dialog opens on the Downloads folder under the user profile.
                f.Folder = Downloads;
                if (f.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    MessageBox.Show("Nieprawidłowy folder", "Wystapił błąd");
                    return;
                }
                folder = f.Folder;
            }
            // Checked up front so an empty folder ends with a message before any parsing starts.
            string[] names = Directory.GetFiles(folder, "*.csv",
                                        SearchOption.TopDirectoryOnly);

            if (names.Length == 0) // nie znaleziono pliku
            {
                MessageBox.Show(String.Format("Brak plików spełniających warunki w folderze {0}", folder), "Wystapił błąd");
                return;
            }



            bool ok = WczytajPlikiEZLA(folder, ds);
            if (ok) ok = PrzypiszOsobyiUmowyEZLA(ds);
            if (ok) ok = ZapiszDSetDoBazy(ds);
            // The count is of all rows held in KPImportZLA, including ones ZapiszDSetDoBazy
            // skipped because they were already stored.
            if (ok)
                MessageBox.Show(String.Format("Pomyślnie dopisanych pozycji: {0}", ds.KPImportZLA.Count), "Koniec funkcji");
            else
                MessageBox.Show("Nie udało się pobrać danych", "Wystapił błąd");

        }



        /// <summary>
        /// Reads every CSV in the folder (top level only), parses it into ds and renames it with an
        /// "_OK" suffix; the first read or I/O exception shows a message and stops the loop with
        /// false.
        /// </summary>
        private bool WczytajPlikiEZLA(string folder, DSImportZus ds)
        {
            bool ok = true;
            List<string> names = Directory.GetFiles(folder, "*.csv",
                                        SearchOption.TopDirectoryOnly).ToList();
            string[] linie = null;
            foreach (string fileName in names)
            {
                // Directory.GetFiles with a three-letter extension pattern also matches longer
                // extensions such as ".csv_OK", so this test keeps already-processed files out.
                if (!fileName.ToUpper().EndsWith(".CSV")) continue;
                try
                {
                    FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                    System.IO.StreamReader sr = new StreamReader(fs, System.Text.Encoding.UTF8);
                    // Splitting on both CRLF and LF with RemoveEmptyEntries drops blank lines, so
                    // the first entry is the header.
                    linie = sr.ReadToEnd().Split(new string[] { Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries);
                    sr.Close();
                    fs.Close();
                    // Because of the short-circuit, once ok is false later files are still read
                    // but no longer parsed or renamed.
                    ok = ok && ZapiszDoDSet(linie, ds);
                    if (ok)
                    {
                        try // odpowiada za zmianę nazwy pliku na _OK, nie ma to wpływu na przetworzenie danych
                        {
                            // Copy with overwrite then delete acts as a rename that replaces an
                            // earlier "_OK" file of the same name.
                            File.Copy(fileName, fileName + "_OK", true);
                            File.Delete(fileName);
                        }
                        catch
                        {
                        }
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    ok = false;
                    return ok;
                }
            }
            return ok;
        }



        /// <summary>
        /// Maps each data line's comma-separated fields onto KPImportZLA columns by position; any
        /// parse error shows a message and returns false, leaving rows already added from this file
        /// in ds.
        /// </summary>
        private bool ZapiszDoDSet(string[] linie, DSImportZus ds)
        {
            bool ok = true;
            try
            {
                int count = 0;
                foreach (string s in linie)
                {
                    if (count++ == 0)
                    {
                        // A file whose first line does not start with "SERIA" is treated as not an
                        // e-ZLA file: its lines are ignored and true is returned.
                        if (!s.ToUpper().StartsWith("SERIA")) return true;
                        continue;

                    }
                    string[] xs = s.Split(',');

                    DSImportZus.KPImportZLARow zla = ds.KPImportZLA.NewKPImportZLARow();
                    // The loop stops before the last field, so the final column of each line is
                    // never copied.
                    for (int i = 0; i < xs.Length - 1; i++)
                    {
                        switch (i)
                        {
                            case 7:
                            case 13:
                            case 14:
                            case 15:
                            case 16:
                            case 21:
                            case 33:
                                {
                                    // Date columns are set only when the text contains "-";
                                    // otherwise they keep the new row's default. DateTime.Parse
                                    // follows the current culture.
                                    if (xs[i].Contains("-")) zla[i] = DateTime.Parse(xs[i]);
                                    break;
                                }
                            case 30:
                                {
                                    // int.Parse throws on an empty or non-numeric field, which
                                    // aborts the whole file through the catch.
                                    zla[i] = int.Parse(xs[i]);
                                    break;
                                }
                            default:
                                {
                                    zla[i] = xs[i];
                                    break;
                                }
                        }

                    }


                    // An empty relationship field is stored as a single space so the column never
                    // holds an empty string.
                    if (string.IsNullOrEmpty(zla.Pokrew)) zla.Pokrew = " ";

                    zla.OperPobiera = upr.Login;
                    zla.DataPobrania = DateTime.Now;
                    // Seria, Numer and Pesel form the key; a certificate repeated in the same or
                    // another file is added only once.
                    if (ds.KPImportZLA.FindBySeriaNumerPesel(zla.Seria, zla.Numer, zla.Pesel) == null)
                        ds.KPImportZLA.AddKPImportZLARow(zla);

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                ok = false;
                return ok;
            }
            return ok;
        }

        /// <summary>
        /// For each imported row finds the person and the contract to charge the leave to,
        /// recording an error code and text when a step fails; returns false only on an exception.
        /// </summary>
        private bool PrzypiszOsobyiUmowyEZLA(DSImportZus ds)
        {
            bool ok = true;
            try
            {
                // Loads the person list into ds.XKOP, which both queries below read.
                XInfra.XKP.XKOP.DajWszystko(ds, "XKP");
                foreach (DSImportZus.KPImportZLARow zlarow in ds.KPImportZLA)
                {
                    var nrewid = from xk in ds.XKOP
                                 where xk.PESEL == zlarow.Pesel
                                 select xk.NrEwid;
                    if (nrewid.Count() > 0)
                        zlarow.NrEwid = nrewid.FirstOrDefault();
                    else
                    {
                        // Fallback when no PESEL matches: case-insensitive first name and surname
                        // plus equal birth date; both dates must be present for a match.
                        nrewid = from xk in ds.XKOP
                                 where xk.Imie1.ToUpper() == zlarow.Imie.ToUpper() && xk.Nazwisko.ToUpper() == zlarow.Nazwisko.ToUpper() &&
                                                                 !xk.IsDataUrodzNull() && !zlarow.IsDataUrodzNull() &&
                                                                xk.DataUrodz.Date == zlarow.DataUrodz.Date
                                 select xk.NrEwid;
                        if (nrewid.Count() > 0)
                        {
                            zlarow.NrEwid = nrewid.FirstOrDefault();
                            // Codes set here: 1 person not found, 2 found by name but PESEL
                            // differs; later code 3 no employment contract, 4 no contract at all.
                            zlarow.NrBledu = 2;
                            zlarow.TrescBledu = string.Format("Niezgodny numer PESEL u osoby: {0} {1}", zlarow.Imie, zlarow.Nazwisko);
                        }
                        else
                        {
                            zlarow.NrBledu = 1;
                            zlarow.TrescBledu = string.Format("Nie można zidentyfikować osoby: {0} {1}", zlarow.Imie, zlarow.Nazwisko);
                        }
                    }
                    if (!zlarow.IsNrEwidNull())
                    {
                        // najpierw szukam umowy  roboty
                        KrotkieDaneUmowy umowa = Dziedzinowa.KPKUPiC.DajDomyslnaUmowe(zlarow.NrEwid, TypUmowyEnum.kodex, null, new PrzedzialCzasu(zlarow.OdDnia, zlarow.DoDnia));
                        if (umowa != null)
                        {

                            // True when OdDnia is on or after the contract start and the contract
                            // either has no end date or ends on or after OdDnia, e.g. start
                            // 2020-01-01, end null, OdDnia 2021-03-05 gives true.
                            bool umowaZakonczona = zlarow.OdDnia.Date >= umowa.DataUmowyOd && (umowa.DataZakoncz == null || umowa.DataZakoncz.Value >= zlarow.OdDnia.Date);
                            Dopisz_Umowe(zlarow, umowa, umowaZakonczona, ds);
                        }
                        else
                        {
                            // Code 3 stays on the row even when a civil contract is found below.
                            zlarow.NrBledu = 3;
                            zlarow.TrescBledu = "Brak ważnej umowy o pracę";
                            umowa = Dziedzinowa.KPKUPiC.DajDomyslnaUmowe(zlarow.NrEwid, TypUmowyEnum.zlecenie, null, new PrzedzialCzasu(zlarow.OdDnia, zlarow.DoDnia));
                            if (umowa != null)
                            {
                                bool umowaZakonczona = zlarow.OdDnia.Date >= umowa.DataUmowyOd && (umowa.DataZakoncz == null || umowa.DataZakoncz.Value >= zlarow.OdDnia.Date);
                                Dopisz_Umowe(zlarow, umowa, umowaZakonczona, ds);
                            }
                            else
                            {
                                zlarow.NrBledu = 4;
                                zlarow.TrescBledu = "Brak jakiejkolwiek umowy do której można przypisać okres zwolnienia";
                            }
                        }

                    }
                }
                // AcceptChanges marks all rows Unchanged; saving is done row by row through
                // Dopisz, not from row states.
                ds.AcceptChanges();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                ok = false;
                return ok;
            }
            return ok;
        }

        /// <summary>
        /// Adds one link row per certificate and contract, keyed by Seria, Numer, Pesel and
        /// NrUmowy, skipping duplicates; exceptions are shown but not rethrown, so the caller goes
        /// on with the next certificate.
        /// </summary>
        private void Dopisz_Umowe(DSImportZus.KPImportZLARow zlarow, KrotkieDaneUmowy umowa, bool zakonczona, DSImportZus ds)
        {
            try
            {
                DSImportZus.KPImportZLAUmowyRow rw = ds.KPImportZLAUmowy.NewKPImportZLAUmowyRow();
                rw.Seria = zlarow.Seria;
                rw.Numer = zlarow.Numer;
                rw.Pesel = zlarow.Pesel;
                rw.TypUmowy = umowa.TypUmowy.ToString();
                rw.NrUmowy = umowa.NrUmowy;
                rw.PodstDodat = umowa.PodstDodat.ToString();
                rw.Zakonczona = zakonczona;
                rw.DataRejestracji = DateTime.Now;
                rw.OperRejestruje = upr.Login;
                if (ds.KPImportZLAUmowy.FindBySeriaNumerPeselNrUmowy(rw.Seria, rw.Numer, rw.Pesel, rw.NrUmowy) == null)
                    ds.KPImportZLAUmowy.AddKPImportZLAUmowyRow(rw);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Writes certificates first, then contract links, inserting only keys not already in the
        /// database; an exception stops both loops, and rows written before it are not undone here.
        /// </summary>
        private bool ZapiszDSetDoBazy(DSImportZus ds)
        {
            bool ok = true;
            try
            {
                foreach (DSImportZus.KPImportZLARow zla in ds.KPImportZLA)
                {


                    if (!KPImportZLA.CzyIstnieje(zla.Seria, zla.Numer, zla.Pesel))
                    {
                        KPImportZLA empl = KPImportZLA.DataRow2KPImportZLA(zla);
                        if (empl.wskazanie == null)
                        {
                            // A missing indication value is stored as '0'.
                            empl.wskazanie = '0';
                        }
                        empl.Dopisz();
                    }
                }
                foreach (DSImportZus.KPImportZLAUmowyRow rw in ds.KPImportZLAUmowy)
                {
                    if (!KPImportZLAUmowy.CzyIstnieje(rw.Seria, rw.Numer, rw.Pesel, rw.NrUmowy))
                    {
                        KPImportZLAUmowy umowa = KPImportZLAUmowy.DataRow2KPImportZLAUmowy(rw);
                        umowa.Dopisz();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                ok = false;
                return ok;
            }
            return ok;


        }


        [InfraExecutable("NKP", "e-ZLA - Dysponowanie zwolnień lekarskich z ZUS")]
        public void KPIMPZUS_DysponowanieZLA()
        {
            using (FrmEZLA_Dysponowanie frm = new FrmEZLA_Dysponowanie(upr, this))
            {
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Fills both tables filtered by registration status and then computes the display columns
        /// for every row; ToList gives a List so ForEach can be used.
        /// </summary>
        internal DSImportZus WczytajDaneDoDS(DSImportZus ds, bool? czyZarejestrowane = null)
        {
            KPImportZLA.DajWszystkoStatusZarejestrowane(ds, czyZarejestrowane);
            KPImportZLAUmowy.DajWszystkoStatusZarejestrowane(ds, czyZarejestrowane);
            ds.KPImportZLA.ToList().ForEach(rw => UstawWierszZLA(rw));
            ds.KPImportZLAUmowy.ToList().ForEach(rw => UstawWierszZLAUmowy(rw));
            return ds;

        }

        private void UstawWierszZLA(DSImportZus.KPImportZLARow rw)
        {
            // Age is counted at the leave start from DataUrodz, falling back to DataUrodzCzR, and
            // is 0 when both are null.
            rw.CustPeselWiek = String.Format("{0}{1}{2}", rw.Pesel, Environment.NewLine, IleLat(rw.IsDataUrodzNull() ? (rw.IsDataUrodzCzRNull() ? (DateTime?)null : rw.DataUrodzCzR) : rw.DataUrodz, rw.OdDnia).ToString());
            rw.CustNazwiskoImie = string.Format("{0}{1}{2}",rw.Nazwisko, Environment.NewLine, rw.Imie);
            rw.CustOkres = string.Format("{0}{1}{2}", rw.OdDnia.ToShortDateString(), Environment.NewLine, rw.DoDnia.ToShortDateString());
            rw.CustOkresSzpital = string.Format("{0}{1}{2}", rw.IsSzpiOdDniaNull() ? "" : rw.SzpiOdDnia.ToShortDateString(), Environment.NewLine, rw.IsSzpiDoDniaNull() ? "" : rw.SzpiDoDnia.ToShortDateString());
            rw.CustWskazanie = string.Format("{0} {1} {2} {3}", rw.Kodch1.Trim(), rw.Kodch2.Trim(), rw.Kodch3.Trim(), rw.Kodch4.Trim());
            // The slash and flat number appear only when a flat number is set, e.g. street
            // "Polna", house "5", flat "3" gives "Polna 5/3".
            rw.CustPrzychAdres = String.Format("{0} {1}{2}{3}", rw.PrzychUlica, rw.PrzychNrDomu, string.IsNullOrEmpty(rw.PrzychNrLokalu) ? "" : "/", string.IsNullOrEmpty(rw.PrzychNrLokalu) ? "" : rw.PrzychNrLokalu);
            rw.CustDaneLekarza = String.Format("Nr {0}: {1} {2}", rw.NrLekarza, rw.NazwiskoLekarza, rw.ImieLekarza);
        }

        private void UstawWierszZLAUmowy(DSImportZus.KPImportZLAUmowyRow rw)
        {
            rw.CustNrUmowy = String.Format("{0} {1}", rw.PodstDodat, rw.NrUmowy);
        }

        /// <summary>
        /// Returns whole years from start to end: one less than the year difference when end falls
        /// before the anniversary of start in its year.
        /// </summary>
        private int IleLat(DateTime? start, DateTime end)
        {
            if (start != null)
            {
                // For start 1990-05-10: end 2020-05-09 gives 2020-1990-1+0 = 29 because the day is
                // earlier; end 2020-05-10 gives 2020-1990-1+1 = 30.
                int wynik = end.Year - start.Value.Year - 1 + (end.Month <= start.Value.Month && (end.Month != start.Value.Month || end.Day < start.Value.Day) ? 0 : 1);
                return wynik;
            }
            else return 0;

        }



    }



}
