/*
 * Helper half of a Windows form that imports data from Magic tables into the application's own
 * domain objects. Most lookups run against the in-memory Magic tables in ds_TabeleMagic: the
 * ZwrocWierszeZTabeli family builds DataTable.Select filters from column indexes and wraps each
 * hit as a WierszTabeli. Conversion helpers turn Magic codes, evidence numbers, bank account
 * numbers and service periods into target formats, and Daj_KodSkladnika records the codes it
 * assigns in ds_POM.TSkladnikiKonwersja. Per-list counters live in the IDLP table, and error
 * messages are numbered through the shared numerBledu counter. The button handlers bind baza and
 * upr to domain classes before querying them and cancel the save workers on demand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Infra;

using System.Data.SqlClient;
using System.Data.OleDb;

using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using Infra.GarmeTor;


using Infra.KP.Dziedzinowa;
using Infra.Konwersje;
using Infra.GenerSQL.Indywidualne_pobrania;


namespace Infra.GenerSQL
{
    public partial class ImportMagic : Form
    {
        /// <summary>
        /// Loads the city conversion table from KonwersjaMiast.xml in the working directory. A
        /// missing file or a read error still yields a usable, possibly empty, dataset; a read
        /// error also shows its message.
        /// </summary>
        private static DSImportMagicPom WczytajKonwersjeMiast()
        {
            DSImportMagicPom ds = new DSImportMagicPom();

            if (File.Exists("KonwersjaMiast.xml"))
            {
                try
                {
                    ds.KonwersjaMiast.ReadXml("KonwersjaMiast.xml");
                }
                catch (Exception e)
                {
                    MessageBox.Show("Nie udało się wczytać pliku konwersji miast: " + e.ToString());
                }
            }

            return ds;
        }

        /// <summary>
        /// Saves the city conversion table to KonwersjaMiast.xml by deleting the existing file and
        /// writing the table anew. A null dataset is ignored, and any IO error is shown in a
        /// message box rather than thrown.
        /// </summary>
        private static void ZapiszKonwersjeMiast(DSImportMagicPom dsKonwersjaMiast)
        {
            if (dsKonwersjaMiast != null)
            {
                try
                {
                    if (File.Exists("KonwersjaMiast.xml"))
                    {
                        File.Delete("KonwersjaMiast.xml");
                        dsKonwersjaMiast.KonwersjaMiast.WriteXml("KonwersjaMiast.xml");
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Nie udało się zapisać pliku konwersji miast: " + e.ToString());
                }
            }
        }



        /// <summary>
        /// Zwraca numer miasta dla podanej nazwy, kodu pocztowego, kraju i województwa (jeśli jest podany). 
        /// Gdy zwraca 0 znaczy, że nie udało się przypisac miasta.Wtedy te informacje są dopisywane do XSLMiast w inst
        /// </summary>
        /// <param name="pMiasto"></param>
        /// <param name="pKodPocztowy"></param>
        /// <param name="pKraj"></param>
        /// <param name="pWojew"></param>
        /// <param name="gmina"></param>
        /// <returns></returns>
        public static int DajMiasto(string pMiasto, string pKodPocztowy, string pKraj, string pWojew, int gmina = 0)
        {
            // The controller is created with a null argument and is used only when no existing
            // city is found.
            CntrlXSlMiast cntrlXSlMiast = new CntrlXSlMiast(null);
            XSlMiast miasto = null;

            // An existing record is searched only for Poland with a non-empty voivodeship. The
            // match is made on voivodeship and name alone, so the postal code plays no part in
            // this search.
            if (pKraj == "PL" && pWojew != "")
            {
                DataSet ds = new DataSet();
                XSlMiast.DajMiastaWsieDlaWojNazwa(ds, pWojew, pMiasto);
                // When several places match, the first row returned is taken.
                if (ds.Tables["XSlMiast"].Rows.Count > 0)
                {
                    miasto = XSlMiast.DataRow2XSlMiast(ds.Tables["XSlMiast"].Rows[0]);
                }
            }

            // For foreign places, or when the search finds nothing, a city record is added
            // automatically under the "INST" marker. The number of that new record is returned.
            if (miasto == null)
                miasto = cntrlXSlMiast.DopiszMiastoAutomat(pMiasto, pKodPocztowy, pKraj, "INST", gmina);

            return miasto.nrMiasta;
        }


        /// <summary>
        /// Pulls the bank part out of an account number. Through ref, the caller's string is
        /// replaced by its form without spaces and hyphens. Only a 26-character result yields a
        /// value: the first two characters are skipped and the next eight are returned. Example:
        /// "12 3456 7890 ..." reduced to 26 characters gives "34567890". Any other length gives "".
        /// </summary>
        string DajBank(ref string pom1)
        {
            string nrBanku = "";

            pom1 = pom1.Replace(" ", "").Replace("-", "");
            if (pom1.Length == 26)
                nrBanku = pom1.Substring(2, 8);

            return nrBanku;
        }


        /// <summary>
        /// Maps a one-character Magic dictionary symbol to the three-character symbol used in the
        /// KP miscellaneous dictionaries. Symbols not listed in the switch map to "", which callers
        /// must treat as "no mapping".
        /// </summary>
        string DajSySlowKPRozne(string sySlowMagic)
        {
            string pom = "";

            switch (sySlowMagic)
            {
                case "1": pom = "101"; break;
                case "2": pom = "102"; break;
                case "6": pom = "106"; break;
                case "7": pom = "307"; break;
                case "8": pom = "308"; break;
                case "9": pom = "309"; break;
                case "A": pom = "10A"; break;
                case "B": pom = "10B"; break;
                case "C": pom = "20C"; break;
                case "D": pom = "20D"; break;
                case "E": pom = "20E"; break;
                case "G": pom = "10G"; break;
                default: pom = ""; break;
            }
            return pom;
        }


        /// <summary>
        /// Derives the one-letter prefix for a component code from its type fields. A non-blank
        /// pTypA forces type "A". Otherwise the first character of pTypS is used, and padding with
        /// a space keeps Substring from failing on an empty string. Example: pTypS "OX" with pTypA
        /// "" gives "O", and because pTypS is longer than one character the result is "U".
        /// </summary>
        string Daj_SySlow(string pTypS, string pTypA, string pKodZus)
        {
            string pomSy = "";
            string pomTp = "";

            if (pTypA.Trim().Length > 0)
                pomTp = "A";
            else
                pomTp = (pTypS + " ").Substring(0, 1);

            pomSy = pomTp;

            switch (pomTp)
            {
                // "Z" stays "Z" only when the ZUS code has at least three characters; shorter
                // codes fall back to "S".
                case "Z": // czarne- oderwane od SL                             
                    {
                        if (pKodZus.Length < 3) pomSy = "S";
                        break;
                    }
                case "U":
                    pomSy = "S";
                    break;
                // Reaching this case means pTypS starts with "O". It therefore resolves to "S" for
                // exactly "O" and to "U" for anything longer.
                case "O": // osoby niebêd¹ce innymi obywatelami-                              
                    {
                        if (pTypS == "O") { pomSy = "S"; }
                        else if (pTypS.Length > 1) pomSy = "U";
                        break;
                    }
                // "A" stays "A" unless the address type is exactly "D".
                case "A": // ob podatné na NIP - teraz SA zawsze                          
                    {
                        if (pTypA == "D") pomSy = "D";
                        break;
                    }
                // Every other leading character, including the padding space for an empty pTypS,
                // becomes "S".
                default: pomSy = "S"; break;
            }
            return pomSy;
        }

        /// <summary>
        /// Translates a Magic component code into a new code and returns its kind through pRodzSkl.
        /// A mapping already stored in ds_POM wins. Otherwise the code is built from the SLSKPL row
        /// as prefix + code with "%" changed to "0", and it is made unique among the stored new
        /// codes. The new mapping is then recorded so later calls for the same Magic code return
        /// the same result.
        /// </summary>
        string Daj_KodSkladnika(string pKodSkl, out string pRodzSkl, WierszTabeli pRowSLSKPL = null)
        {
            DSImportMagicPom.TSkladnikiKonwersjaDataTable tTSkladnikiKonwersja = this.ds_POM.TSkladnikiKonwersja;
            DSImportMagicPom.TSkladnikiKonwersjaRow rowSklKonwersji = null;
            try
            {
                // Lookup failures are swallowed and treated as "no stored mapping".
                rowSklKonwersji = tTSkladnikiKonwersja.FirstOrDefault(r => r.KodMagic == pKodSkl);
            }
            catch
            { }
            string newKodSkl = "";
            pRodzSkl = "";

            WierszTabeli[] wiersze = null;
            // SLSKPL is queried by column 1 only when the caller did not supply the row itself.
            if (pRowSLSKPL == null)
                wiersze = ZwrocWierszeZTabeli("SLSKPL", 1, 0, pKodSkl, "");

            if ((wiersze != null && wiersze.Length > 0) || pRowSLSKPL != null)
            {
                WierszTabeli rw = null;
                if (pRowSLSKPL != null)
                    rw = pRowSLSKPL;
                else
                    rw = wiersze[0];

                // Columns 5, 15 and 21 feed Daj_SySlow as type, address type and ZUS code.
                string typSklOpis = rw.ColS(5); // 14  typS
                string typSklAdres = rw.ColS(15);
                string bbp = rw.ColS(21); // 14  varBruttoBezPodat
                newKodSkl = Daj_SySlow(typSklOpis, typSklAdres, bbp);
                newKodSkl = newKodSkl + pKodSkl.Replace("%", "0");


                // WinToBezPl is applied to the assembled code.
                newKodSkl = Infra.Konwersje.Mazowia.WinToBezPl(newKodSkl);
                // The kind is filled in whenever an SLSKPL row exists, even when the stored
                // mapping is the one returned.
                pRodzSkl = rw.ColS(4); // 13:typSkladnika
            }

            if (rowSklKonwersji != null)
                return rowSklKonwersji.KodNowy;
            else
            {
                // With neither a stored mapping nor an SLSKPL row, "" is returned and nothing is
                // recorded.
                if (newKodSkl == "")
                    return newKodSkl;
                else
                {
                    // Appends a growing counter until the code is free. Example: if "S12" is taken
                    // and "S121" is not, "S121" is returned.
                    int i = 1;
                    string kodBazowy = newKodSkl;
                    while (true)
                    {
                        rowSklKonwersji = null;
                        try
                        {
                            rowSklKonwersji = tTSkladnikiKonwersja.FirstOrDefault(r => r.KodNowy == newKodSkl);
                        }
                        catch { };
                        if (rowSklKonwersji == null) break;

                        newKodSkl = kodBazowy + i++;
                    }
                    // Recording the pair here makes the first lookup succeed on the next call, so
                    // each Magic code is numbered only once per ds_POM.
                    ds_POM.TSkladnikiKonwersja.AddTSkladnikiKonwersjaRow(pKodSkl, newKodSkl);
                    return newKodSkl;
                }
            }
        }


        /// <summary>
        /// Picks an evidence number. A positive current number is used as is. Otherwise the
        /// archival number is shifted by maxNrEwid so it lands above the current range: nrew ""
        /// with nrarch "7" and max 1000 gives 1007. If both fail to parse, a message is shown and 0
        /// is returned.
        /// </summary>
        int DajNrEwid(string nrew, string nrarch, int maxNrEwid)
        {
            int nrEwid = 0;

            bool k = Int32.TryParse(nrew, out nrEwid);
            if (nrEwid > 0)
            {
                return nrEwid;
            }

            k = Int32.TryParse(nrarch, out nrEwid);
            if (k)
            {
                nrEwid = nrEwid + maxNrEwid;
            }
            else
            {
                MessageBox.Show("Błąd - nie mogę przetworzyć numeru ew. " + nrew + "-" + nrarch);
                return 0;
            }

            return nrEwid;
        }



        /// <summary>
        /// Finds the code of a miscellaneous dictionary entry by symbol and name, returning "" when
        /// there is no such entry.
        /// </summary>
        string Daj_Kod_SlRozne(string sySlow, string nazwa)
        {
            KPSlRozne slRoz = KPSlRozne.DajObiektPoNazwie(sySlow, nazwa);
            if (slRoz != null)
                return slRoz.kod;
            else
                return "";
        }


        /// <summary>
        /// Keeps a non-empty Magic code. For an empty one, it proposes the last autonumbered code
        /// plus one, or 1 when no autonumbered code exists.
        /// </summary>
        string NadajKodKPSlRozne(string kodM)
        {
            if (kodM.Length > 0)
                return kodM;
            else
            {
                int? lastCode = KPSlRozne.DajOstatniKodAutonumer();
                int nowyKod = 1;
                if (lastCode != null)
                {
                    nowyKod = (int)lastCode + 1;
                }
                return nowyKod.ToString();
            }
        }

        /// <summary>
        /// Returns the number of the last contract in the list of type 'P' contracts valid for the
        /// employee on the given day. When no list comes back or it has no rows, the result is "".
        /// </summary>
        string DajUmoweTyp1(int nrEwid, DateTime dataObowiazywania)
        {
            DataTable umowy = KPKUPiC.DajWykazUmowOPraceWOkresie('P', nrEwid, '1', dataObowiazywania);

            if (umowy == null)
                return "";

            int wierszy = umowy.Rows.Count;
            if (wierszy > 0)
                return umowy.Rows[wierszy - 1]["NrUmowy"].ToString();

            return "";
        }


        /// <summary>
        /// Computes the inclusive length of a period as years, months and days, formatted " L: M:
        /// D" with space padding. Example: 15 Jan to 10 Mar of a leap year gives lata 0, mce 2 and
        /// dni -4. The day borrow adds the 29 days of February, giving " 0: 1:25".
        /// </summary>
        string KPSTAZ_LMD(DateTime dataOd, DateTime dataDo)
        {
            int lata = dataDo.Year - dataOd.Year;
            int mce = dataDo.Month - dataOd.Month;
            // Borrows a year when the end month precedes the start month.
            if (mce < 0)
            {
                mce = mce + 12;
                lata = lata - 1;
            }

            // The +1 counts both boundary days; 15 Jan to 14 Feb gives exactly " 0: 1: 0".
            int dni = dataDo.Day - dataOd.Day + 1;
            if (dni < 0)
            {
                int mcDo = dataDo.Month;
                // Negated day of month used to step back into the previous month.
                double x = dataDo.Day * -1;
                int ostDzMcDo = dataDo.AddDays(x).Day; // cofam liczbê dni o dzieñ miesi¹ca koñcowego, wynikiem bêdzie dzieñ miesi¹ca
                

                // The borrowed month is converted into the day count of the month before the end
                // month, and the borrow can cascade into the years.
                dni = dni + ostDzMcDo; //dzieñ miesi¹ca koñcowego - czyli nie dodaje do dni pe³nego miesi¹ca
                mce = mce - 1;
                if (mce < 0)
                {
                    mce = mce + 12;
                    lata = lata - 1;
                }
            }

            string result = lata.ToString().PadLeft(2) + ":" + mce.ToString().PadLeft(2) + ":" + dni.ToString().PadLeft(2);

            return result;
        }






        // Przygotowanie do generowania wyjaœciowego ABSENCJE.XML
        DateTime? Licz_DateCiag(int parNrEwid, string parKodAbs, DateTime parDataPocz, DSImportMagicPom.KPAbsencDataTable tabAbsencje)
        {
            // Finds where a continuous run of absences of one kind ends up starting. The filter
            // takes type-1 contracts of the employee with the same code that start on or before
            // parDataPocz, sorted by start date.
            string filtr;
            filtr = "TypUmowy='1' AND NrEwid = " + parNrEwid.ToString() + " AND KodAbsencji = '" + parKodAbs + "' AND DataOd <='" + parDataPocz.ToShortDateString() + "'";
            DataRow[] wiersze1 = tabAbsencje.Select(filtr, "DataOd");

            DateTime pierszyDataOd = parDataPocz;
            DateTime dataDoPrev = parDataPocz.AddDays(-1);

            // The last sorted row is taken to be the absence starting at parDataPocz, so the walk
            // starts from the one before it. Each earlier row ending exactly the day before the
            // current start extends the run, and the first gap stops it. Example: rows 1–10, 11–20
            // and 21–25 of one month with parDataPocz on the 21st give the 1st. With fewer than
            // two rows, parDataPocz is returned.
            if (wiersze1.Length > 1)
                for (int i = wiersze1.Length - 2; i >= 0; i--)
                {
                    DSImportMagicPom.KPAbsencRow wier = (DSImportMagicPom.KPAbsencRow)wiersze1[i];
                    if ((wier.DataDo == dataDoPrev))
                    {
                        pierszyDataOd = wier.DataOd;
                        if (i > 0)
                            dataDoPrev = wier.DataOd.AddDays(-1);
                    }
                    else
                        break;
                }
            return pierszyDataOd;
        }


        /// <summary>
        /// Stops an import in progress. It sets wymusZamkniecie, closes the database connection,
        /// and asks each busy save worker to cancel. CancelAsync only sets CancellationPending, so
        /// each worker stops only when its own loop checks that flag.
        /// </summary>
        void przerwij_Click(object sender, EventArgs e)
        {
            wymusZamkniecie = true;
            baza.ZamknijPolaczenie();
            
            if (backgroundWorkerZapiszKP.IsBusy)
            {
                backgroundWorkerZapiszKP.CancelAsync();
            }
            if (backgroundWorkerZapiszFK.IsBusy)
            {
                backgroundWorkerZapiszFK.CancelAsync();
            }
            if (backgroundWorkerZapiszVAT.IsBusy)
            {
                backgroundWorkerZapiszVAT.CancelAsync();
            }
        }


        /// <summary>
        /// Prefixes a Magic file name and formats it as a numbered error.
        /// </summary>
        private string DoBledu(string plikMagic)
        {
            return DoBledu2("MAGIC - " + plikMagic);
        }

        /// <summary>
        /// Duplicate-key messages yield null and do not advance numerBledu, so callers can skip
        /// them. Any other message takes the next number first: the first error reads " (1)  BŁĄD:
        /// ...".
        /// </summary>
        private string DoBledu2(string komunikat)
        {
            if (komunikat.Contains("Cannot insert duplicate key in object"))
                return null;
            return string.Format(" ({0})  BŁĄD: {1} ", ++numerBledu, komunikat);
        }



        
        /// <summary>
        /// Left-pads a plant code with zeros to the given width when the width is positive, so "5"
        /// with width 3 becomes "005". Longer codes and non-positive widths leave the text
        /// unchanged.
        /// </summary>
        private string Konwersja_Zaklad(string zakladZMagic, int dlugosc)
        {
            string zaklad = zakladZMagic;
            if (dlugosc > 0)
                zaklad = zaklad.PadLeft(dlugosc, '0');
            return zaklad;
        }

        /// <summary>
        /// Returns the index of the first global "NKP" structure object whose address fits the
        /// given plant, cell and position, or 0 if none fits. The address is the parent address
        /// plus segment symbol plus element code. A segment missing from the model imposes no
        /// condition; a present one requires its symbol followed by the value to appear in the
        /// address.
        /// </summary>
        private int Daj_LpPozSO(int pOkresO, int pRok, int pMc, string pZaklad, string pKomorka, string pStanowisko)
        {
            int nrDefSO = XSOUser.DajNrDef(pOkresO, "NKP", '0'); // 0- globalny

            int nastObiekt = XSODef.DajNumerKolejny(nrDefSO, pOkresO);
            XSODef obiekt = null;
            // Indexes run from 1 up to but excluding the next free number, and gaps (null objects)
            // are skipped.
            for (int i = 1; i < nastObiekt; i++)
            {
                obiekt = XSODef.DajObiekt(pOkresO, nrDefSO, i);
                if (obiekt != null)
                {
                    string adresZapis = obiekt.adresPop + obiekt.sySlowSegm + obiekt.kodElem;
                    XSOModel segm = XSOModel.FindBySymbol(nrDefSO, pOkresO, "XSS");
                    bool czyStanowisko = (segm == null || adresZapis.Contains("XSS" + pStanowisko));
                    segm = XSOModel.FindBySymbol(nrDefSO, pOkresO, "XSK");
                    bool czyKomorka = (segm == null || adresZapis.Contains("XSK" + pKomorka));
                    segm = XSOModel.FindBySymbol(nrDefSO, pOkresO, "XSZ");
                    bool czyZaklad = (segm == null || adresZapis.Contains("XSZ" + pZaklad));
                    if (czyStanowisko && czyKomorka && czyZaklad)
                    {
                        return i;    
                    }
                }
            }
            return 0;
        }



        private int SzukajXIndeksK(string pZaklad, string pSyStan, string pKontoKosztow, string pZlecenie)
        {
            // The cost index is looked up by plant, position, cost account and order, and it is
            // created when missing. The call therefore always yields a record whose number is
            // returned.
            XIndeksKosztow kosztObj = XIndeksKosztow.TworzNowyJezeliNieIstnieje(pZaklad, pSyStan, pKontoKosztow, pZlecenie);
            return (int)kosztObj.indeksK;
        }







        /// <summary>
        /// Zwraca tablicê wierszy odpowiadaj¹cych wyszukiwaniu. Dla nazwaTabeliMagic, dla poleSelect1, poleSelect2 o wartoœci 
        /// wartoscPola1, wartoscPola2.  Odwo³anie do pól poprzez wskazanie indeksowe. Miêdzy warunkami wstawia AND.
        /// Je¿eli poleSelect2 = 0 - to zwracane s¹ wszystkie wiersze dla warunku:
        /// nazwaTabeliMagic WHERE poleSelect1 = 'wartoscPola1'
        /// </summary>
        public WierszTabeli[] ZwrocWierszeZTabeli(string nazwaTabeliMagic, int poleSelect1, int poleSelect2, string wartoscPola1, string wartoscPola2, bool or_zamiast_and = false)
        {
            // Missing or empty tables and searches with no matches all yield null, never an empty
            // array, so callers must null-check.
            DataTable dt = ds_TabeleMagic.Tables[nazwaTabeliMagic];
            if (dt == null) return null;
            if (dt.Rows.Count == 0) return null;

            string and_or = or_zamiast_and ? " OR " : " AND ";
            // Columns are addressed by index but named in the filter through their Caption, which
            // must therefore match the column name. Example: columns 1 and 3 with "A1" and "X"
            // produce "KOD = 'A1' AND NAZWA = 'X'" when those are their captions.
            string pole1 = dt.Columns[poleSelect1].Caption;
            string pole2 = "";
            // Single quotes in the values are doubled so that they stay inside the string literal
            // of the filter expression.
            string select = pole1 + " = '" + wartoscPola1.Replace("'", "''") + "'";
            // Index 0 switches the second condition off, so column 0 can only ever serve as the
            // first condition.
            if (poleSelect2 > 0)
            {
                pole2 = dt.Columns[poleSelect2].Caption;
                select = select + and_or + pole2 + " = '" + wartoscPola2.Replace("'", "''") + "'";
            }

            DataRow[] rw = dt.Select(select);

            WierszTabeli[] wynik = null;
            if (rw.Length > 0)
            {
                wynik = (WierszTabeli[])Array.CreateInstance(typeof(WierszTabeli), rw.Length);
                for (int i = 0; i < rw.Length; i++)
                {
                    wynik[i] = new WierszTabeli(rw[i]);
                }
            }
            return wynik;
        }

        /// <summary>
        /// Three-condition variant. Values go into the filter unchanged, so any quote in them
        /// becomes part of the expression.
        /// </summary>
        public WierszTabeli[] ZwrocWierszeZTabeli(string nazwaTabeliMagic, int poleSelect1, int poleSelect2, int poleSelect3, string wartoscPola1, string wartoscPola2, string wartoscPola3, bool or_zamiast_and)
        {
            DataTable dt = ds_TabeleMagic.Tables[nazwaTabeliMagic];
            if (dt == null) return null;
            if (dt.Rows.Count == 0) return null;

            string and_or = or_zamiast_and ? " OR " : " AND ";
            string pole1 = dt.Columns[poleSelect1].Caption;
            string pole2 = "";
            string pole3 = "";
            string select = pole1 + " = '" + wartoscPola1 + "'";
            if (poleSelect2 > 0)
            {
                pole2 = dt.Columns[poleSelect2].Caption;
                select = select + and_or + pole2 + " = '" + wartoscPola2 + "'";
            }
            if (poleSelect3 > 0)
            {
                pole3 = dt.Columns[poleSelect3].Caption;
                select = select + and_or + pole3 + " = '" + wartoscPola3 + "'";
            }
            // ================================  wra. SQL bug
            select = select.Replace("Data-od-kadr5", "[Data-od-kadr5]").Replace("Data-do-kadr6", "[Data-do-kadr6]");
            // ================================ wra. SQL bug
            DataRow[] rw = dt.Select(select);

            WierszTabeli[] wynik = null;
            if (rw.Length > 0)
            {
                wynik = (WierszTabeli[])Array.CreateInstance(typeof(WierszTabeli), rw.Length);
                for (int i = 0; i < rw.Length; i++)
                {
                    wynik[i] = new WierszTabeli(rw[i]);
                }
            }
            return wynik;
        }


        /// <summary>
        /// Five-condition variant; each extra condition is used only when its column index is
        /// positive.
        /// </summary>
        public WierszTabeli[] ZwrocWierszeZTabeli5(string nazwaTabeliMagic, int poleSelect1, int poleSelect2, int poleSelect3, int poleSelect4, int poleSelect5, string wartoscPola1, string wartoscPola2, string wartoscPola3, string wartoscPola4, string wartoscPola5, bool or_zamiast_and)
        {
            DataTable dt = ds_TabeleMagic.Tables[nazwaTabeliMagic];
            if (dt == null) return null;
            if (dt.Rows.Count == 0) return null;

            string and_or = or_zamiast_and ? " OR " : " AND ";
            string pole1 = dt.Columns[poleSelect1].Caption;
            string pole2 = "";
            string pole3 = "";
            string pole4 = "";
            string pole5 = "";
            string select = pole1 + " = '" + wartoscPola1 + "'";
            if (poleSelect2 > 0)
            {
                pole2 = dt.Columns[poleSelect2].Caption;
                select = select + and_or + pole2 + " = '" + wartoscPola2 + "'";
            }
            if (poleSelect3 > 0)
            {
                pole3 = dt.Columns[poleSelect3].Caption;
                select = select + and_or + pole3 + " = '" + wartoscPola3 + "'";
            }
            if (poleSelect4 > 0)
            {
                pole4 = dt.Columns[poleSelect4].Caption;
                select = select + and_or + pole4 + " = '" + wartoscPola4 + "'";
            }
            if (poleSelect5 > 0)
            {
                pole5 = dt.Columns[poleSelect5].Caption;
                select = select + and_or + pole5 + " = '" + wartoscPola5 + "'";
            }

            // ================================  wra. SQL bug
            select = select.Replace("M-cobrachunk5", "[M-cobrachunk5]");
            // ================================ wra. SQL bug


            DataRow[] rw = dt.Select(select);

            WierszTabeli[] wynik = null;
            if (rw.Length > 0)
            {
                wynik = (WierszTabeli[])Array.CreateInstance(typeof(WierszTabeli), rw.Length);
                for (int i = 0; i < rw.Length; i++)
                {
                    wynik[i] = new WierszTabeli(rw[i]);
                }
            }
            return wynik;
        }

        /// <summary>
        /// Six conditions plus an optional seventh, each included only for a positive column index,
        /// joined by AND unless or_zamiast_and is set.
        /// </summary>
        public WierszTabeli[] ZwrocWierszeZTabeli6(string nazwaTabeliMagic, int poleSelect1, int poleSelect2, int poleSelect3, int poleSelect4, int poleSelect5, int poleSelect6, string wartoscPola1, string wartoscPola2, string wartoscPola3, string wartoscPola4, string wartoscPola5, string wartoscPola6, bool or_zamiast_and = false, int poleSelect7 = 0, string wartoscPola7 = "")
        {
            DataTable dt = ds_TabeleMagic.Tables[nazwaTabeliMagic];
            if (dt == null) return null;
            if (dt.Rows.Count == 0) return null;

            string and_or = or_zamiast_and ? " OR " : " AND ";
            string pole1 = dt.Columns[poleSelect1].Caption;
            string pole2 = "";
            string pole3 = "";
            string pole4 = "";
            string pole5 = "";
            string pole6 = "";
            string pole7 = "";
            string select = pole1 + " = '" + wartoscPola1 + "'";
            if (poleSelect2 > 0)
            {
                pole2 = dt.Columns[poleSelect2].Caption;
                select = select + and_or + pole2 + " = '" + wartoscPola2 + "'";
            }
            if (poleSelect3 > 0)
            {
                pole3 = dt.Columns[poleSelect3].Caption;
                select = select + and_or + pole3 + " = '" + wartoscPola3 + "'";
            }
            if (poleSelect4 > 0)
            {
                pole4 = dt.Columns[poleSelect4].Caption;
                select = select + and_or + pole4 + " = '" + wartoscPola4 + "'";
            }
            if (poleSelect5 > 0)
            {
                pole5 = dt.Columns[poleSelect5].Caption;
                select = select + and_or + pole5 + " = '" + wartoscPola5 + "'";
            }
            if (poleSelect6 > 0)
            {
                pole6 = dt.Columns[poleSelect6].Caption;
                select = select + and_or + pole6 + " = '" + wartoscPola6 + "'";
            }
            if (poleSelect7 > 0)
            {
                pole7 = dt.Columns[poleSelect7].Caption;
                select = select + and_or + pole7 + " = '" + wartoscPola7 + "'";
            }

            // ================================  wra. SQL bug
            select = select.Replace("M-cobrachunk5", "[M-cobrachunk5]");
            // ================================ wra. SQL bug

            DataRow[] rw = dt.Select(select);

            WierszTabeli[] wynik = null;
            if (rw.Length > 0)
            {
                wynik = (WierszTabeli[])Array.CreateInstance(typeof(WierszTabeli), rw.Length);
                for (int i = 0; i < rw.Length; i++)
                {
                    wynik[i] = new WierszTabeli(rw[i]);
                }
            }
            return wynik;
        }


        /// <summary>
        /// Filtered and sorted variant, always joined with AND. The first sort column is always
        /// applied, even at index 0, and the next two only when positive. An empty table is not
        /// special-cased here: it simply yields no matches and null.
        /// </summary>
        public WierszTabeli[] ZwrocWierszeZTabeliSort(string nazwaTabeliMagic, int poleSelect1, int poleSelect2, string wartoscPola1, string wartoscPola2, int poleSort1, int poleSort2, int poleSort3 = 0)
        {
            DataTable dt = ds_TabeleMagic.Tables[nazwaTabeliMagic];
            if (dt == null) return null;

            string and_or = " AND ";
            string pole1 = dt.Columns[poleSelect1].Caption;
            string pole2 = "";
            string poleS1 = dt.Columns[poleSort1].Caption;
            string poleS = "";
            string select = pole1 + " = '" + wartoscPola1 + "'";
            if (poleSelect2 > 0)
            {
                pole2 = dt.Columns[poleSelect2].Caption;
                select = select + and_or + pole2 + " = '" + wartoscPola2 + "'";
            }
            if (poleSort2 > 0)
            {
                poleS = dt.Columns[poleSort2].Caption;
                poleS1 = poleS1 + ", " + poleS;
            }
            if (poleSort3 > 0)
            {
                poleS = dt.Columns[poleSort3].Caption;
                poleS1 = poleS1 + ", " + poleS;
            }

            DataRow[] rw = dt.Select(select, poleS1);

            WierszTabeli[] wynik = null;
            if (rw.Length > 0)
            {
                wynik = (WierszTabeli[])Array.CreateInstance(typeof(WierszTabeli), rw.Length);
                for (int i = 0; i < rw.Length; i++)
                {
                    wynik[i] = new WierszTabeli(rw[i]);
                }
            }
            return wynik;
        }

        /// <summary>
        /// Builds a working copy of a Magic table under nazwaRoboczej, defaulting to the source
        /// name plus "_ROB", e.g. "KASA_ROB". It holds the source schema and imported copies of the
        /// given rows, or no rows when the array is null. Any previous table of that name is
        /// replaced, and a missing source table leaves the dataset unchanged.
        /// </summary>
        private void UtworzTabele(string nazwaTabeliMagic, WierszTabeli[] wierszTabeli, string nazwaRoboczej)
        {
            if (nazwaRoboczej == "")
                nazwaRoboczej = nazwaTabeliMagic + "_ROB";

            DataTable dtKasMag = ds_TabeleMagic.Tables[nazwaTabeliMagic];
            if (dtKasMag == null) return;
            DataTable dtKas = dtKasMag.Clone();
            if (wierszTabeli == null)
            {
                dtKas.TableName = nazwaRoboczej;
                if (ds_TabeleMagic.Tables.Contains(nazwaRoboczej))
                {
                    ds_TabeleMagic.Tables.Remove(nazwaRoboczej);
                }
                ds_TabeleMagic.Tables.Add(dtKas);
            }
            else
            {
                foreach (WierszTabeli rw in wierszTabeli)
                {
                    dtKas.ImportRow(rw.Rw);
                }
                dtKas.TableName = nazwaRoboczej;
                if (ds_TabeleMagic.Tables.Contains(nazwaRoboczej))
                {
                    ds_TabeleMagic.Tables.Remove(nazwaRoboczej);
                }
                ds_TabeleMagic.Tables.Add(dtKas);
            }
        }



        /// <summary>
        /// Reads the highest number used so far for a payroll list in a given year and month from
        /// IDLP. A missing entry is created with 0 and 0 is returned, so the matching
        /// Zapisz_MaxNrDlaLP call then updates that row. The positional writes assume columns 0–3
        /// are year, month, list number and MaxNr, and the cast requires MaxNr to hold an int.
        /// </summary>
        int Daj_MaxNrDlaLP(int rok, int mc, int nrlp)
        {
            int result = 0;

            string select = "rok = " + rok.ToString() + " AND mc = " + mc.ToString() + " AND nrlisty = " + nrlp.ToString();
            DataRow[] rw = ds_TabeleMagic.Tables["IDLP"].Select(select);

            if (rw.Length > 0)
            {
                result = (int)rw[0]["MaxNr"];
            }
            else
            {
                DataRow nowyWiersz = ds_TabeleMagic.Tables["IDLP"].NewRow();
                nowyWiersz[0] = rok;
                nowyWiersz[1] = mc;
                nowyWiersz[2] = nrlp;
                nowyWiersz[3] = 0;
                ds_TabeleMagic.Tables["IDLP"].Rows.Add(nowyWiersz);
            }
            return result;
        }

        /// <summary>
        /// Stores the new highest number for the list, updating the first matching IDLP row or
        /// adding one with the same column layout.
        /// </summary>
        void Zapisz_MaxNrDlaLP(int rok, int mc, int nrlp, int nrKol)
        {
            string select = "rok = " + rok.ToString() + " AND mc = " + mc.ToString() + " AND nrlisty = " + nrlp.ToString();
            DataRow[] rw = ds_TabeleMagic.Tables["IDLP"].Select(select);

            if (rw.Length > 0)
            {
                rw[0]["MaxNr"] = nrKol;
            }
            else
            {
                DataRow nowyWiersz = ds_TabeleMagic.Tables["IDLP"].NewRow();
                nowyWiersz[0] = rok;
                nowyWiersz[1] = mc;
                nowyWiersz[2] = nrlp;
                nowyWiersz[3] = nrKol;
                ds_TabeleMagic.Tables["IDLP"].Rows.Add(nowyWiersz);
            }
        }




        private void btnKPWYPLSKL_Click(object sender, EventArgs e)
        {
        }
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
        }



        private void btnAga_Click(object sender, EventArgs e)
        {
            // The domain classes must be bound to the connection and permissions before any of
            // their lookups below.
            KPAbsenc.SetBaza(baza);
            KPAbsenc.SetUprawnienia(upr);
            KPKUPiC.SetBaza(baza);
            KPKUPiC.SetUprawnienia(upr);
            KPZasChor.SetBaza(baza);
            KPZasChor.SetUprawnienia(upr);

            // Collects sick-leave absences from Magic that have no matching record in the
            // database. Only rows with column 8 equal to "0", starting in or after the threshold
            // year, and with a code beginning with "C" are checked.
            WierszTabeli[] wiersze = ZwrocWierszeZTabeli("ABSENCJE", 8, 0, "0", "");
            DataTable newtab = ds_TabeleMagic.Tables["ABSENCJE"].Clone();
            foreach (WierszTabeli wier in wiersze ?? new WierszTabeli[0])
            {
                if (wier.ColDD(2).Year < 2017)
                    continue;
                if (!wier.ColS(4).StartsWith("C"))
                    continue;
                KPKUPiC kpkupic = KPKUPiC.DajObiekt('1', wier.ColI(1), wier.ColS(13));
                KPAbsenc absenc = KPAbsenc.DajObiekt(wier.ColS(13), '1', wier.ColI(1), wier.ColDD(2), kpkupic.podstDodat);
                // For an absence missing from the database, the row is kept when the period has no
                // sickness-benefit rows at all, or none with the contract's PodstDodat.
                if (absenc == null)
                {
                    DataTable zasobyCH = KPZasChor.DajWierszeWOkresie(wier.ColI(1), wier.ColDD(2), wier.ColDD(3));
                    // Dates are rewritten as short date strings, and the contract's PodstDodat is
                    // stored in Operator10 before the row is copied.
                    wier.Rw[2] = ((DateTime)wier.ColDD(2)).ToShortDateString();
                    wier.Rw[3] = ((DateTime)wier.ColDD(3)).ToShortDateString();
                    wier.Rw["Operator10"] = kpkupic.podstDodat.ToString();
                    if (zasobyCH.Rows.Count == 0)
                        newtab.ImportRow(wier.Rw);
                    else
                    {
                        int il = zasobyCH.AsEnumerable().Count(rw => rw["PodstDodat"].ToString() == kpkupic.podstDodat.ToString());
                        if (il == 0)
                            newtab.ImportRow(wier.Rw);
                    }
                }
            }
            // The result is exported as BrakiZAS.XML with Operator10 renamed to PodstDodat, sorted
            // by columns 1 and 2.
            newtab.Columns["Operator10"].ColumnName = "PodstDodat";
            newtab.DefaultView.Sort = newtab.Columns[1].ColumnName + "," + newtab.Columns[2].ColumnName;
            newtab = newtab.DefaultView.ToTable("BRAKI_SQL");
            newtab.WriteXml("BrakiZAS.XML");
        }

        private void btnTPKKOM_Click(object sender, EventArgs e)
        {
            // Binds the contractor and city classes before use, then imports water-supply
            // contractors from an XML sheet.
            XSlKth.SetBaza(baza);
            XSlKth.SetUprawnienia(upr);
            XSlMiast.SetBaza(baza);
            XSlMiast.SetUprawnienia(upr);

            DS_SPW tableSPW = new DS_SPW();
            tableSPW.ReadXml(@"c:\temp\excelSP_Wodna.xml");

            // Each distinct village gets a contractor group with symbol K1, K2, … in order of
            // first appearance. A village name starting with dots gets a generic group name. A
            // group is added only when its symbol is not yet registered, and the single nObEw
            // object is reused for every group.
            string[] solectwa = tableSPW.Wszystkie.AsEnumerable().Select(rr => rr.solectwo).Distinct().ToArray();
            int nrkod = 1;

            XNagObEw nObEw = XNagObEw.DajXNagObEw("KA");
            Dictionary<string, string> grupy = new Dictionary<string, string>();

            foreach (string sol in solectwa)
            {
                nObEw.sySlow = "K" + (nrkod++).ToString();
                nObEw.nzSlow = sol.ToString().ToUpper() + " -kontrahenci";
                if (sol.StartsWith(".......")) nObEw.nzSlow = "Pozostali kontrahenci";
                if (!XNagObEw.PoszukiwanyXNagObEwSymbol(nObEw.sySlow)) nObEw.Dodaj();
                grupy.Add(sol, nObEw.sySlow);
            }

            foreach (DS_SPW.WszystkieRow wier in tableSPW.Wszystkie)
            {
                // Rows of the dotted village are not imported as contractors.
                if (wier.solectwo.StartsWith(".......")) continue;
                XSlKth kth = new XSlKth();
                kth.sySlow = "KW";
                // The number is left-padded with zeros to seven characters.
                kth.syKth = wier.nr.PadLeft(7, '0');
                kth.typKth = 'W';
                kth.syKraj = "PL";
                // Padding to 100 characters lets short owner names be cut safely: characters 0–34
                // go to the short and first name fields and 35–69 to the second. Anything past 70
                // characters is not kept.
                kth.naSkrKth = wier.wlasciciel.PadRight(100).Substring(0, 35).Trim();
                kth.naKth1 = wier.wlasciciel.PadRight(100).Substring(0, 35).Trim();
                kth.naKth2 = wier.wlasciciel.PadRight(100).Substring(35, 35).Trim();
                kth.naKth3 = "Sołectwo: " + wier.solectwo;
                kth.kodPoczt = wier.poczta;
                kth.idPocztaMiejsc = DajMiasto(wier.miejscowosc, wier.poczta, "PL", 0, null);
                kth.idMiejscowosc = kth.idPocztaMiejsc;
                string ulica = wier.ulica;
                // DajUlice takes the street by ref. Of the text left in ulica, the first ten
                // characters, trimmed of spaces and slashes, become the house number.
                kth.ulica = DajUlice(ref ulica);
                ulica = (ulica + "".PadRight(10)).Substring(0, 10).Trim().Trim(new[] { '/', '\\' });
                kth.nrDomu = ulica;
                kth.placiVAT = false;
                kth.nIP = "";
                kth.nIPKlucz = "";
                kth.dataCzas = kth.dataOtw = DateTime.Now;
                kth.oper = kth.operOtw = "POBRANIE";
                // A contractor that fails to be added is skipped without any message, and the loop
                // goes on.
                try
                {
                    kth.Dopisz();
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the Dormenex import dialog modally, passing the current connection and
        /// permissions.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            FrmDormenexPobierz frm = new FrmDormenexPobierz(baza, upr);
            frm.ShowDialog();
        }

        /// <summary>
        /// Disposes the designer components before the base form releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
