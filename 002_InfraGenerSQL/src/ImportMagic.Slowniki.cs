/*
 * Imports rows from the DataTables in ds_TabeleMagic (SWIETA, HARMCZP, SZAKL, SLKORG, SLSTANPR,
 * SLMIWYP, SLSYSTPL, SLKALEND, NORMYCZ) into the matching domain objects and saves each one with
 * Dopisz. Most Gen methods follow the same path: they bind the static classes to the shared baza
 * (and sometimes upr), reset progressBarValue, wrap each row in WierszTabeli, report a percentage
 * through backgroundWorkerZapiszKP and check whether the key exists before writing. An existing
 * key is written again only when checkBoxDouble is checked. A failed row write is logged to
 * plikLog and the loop goes on, while any other exception logs, shows a message box and returns
 * false. GenXSwieta finishes by calling GenKPHarmczp, and GenSZAKL fills the xokres field when it
 * is still null.
 */
using System;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Konwersje;
using System.Data;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.XInfra;
using Infra.KP.Slowniki;
using Infra.KP.Slowniki.KPSlRozne.Logika;

namespace Infra.GenerSQL
{
    /// <summary>
    /// W tym pliku umieszczamy zawartości funkcji właściwych dla programu 
    /// </summary>
    public partial class ImportMagic : Form
    {

        /// <summary>
        /// Adds one KPSlRozne entry after filling its audit fields. The entry is written only when
        /// its (symbSlow, kod) pair is not found; an existing pair returns true with nothing
        /// written, and checkBoxDouble plays no part here. The result is false only when an
        /// exception is thrown. If Dopisz returns false, that is logged but the method still
        /// returns true.
        /// </summary>
        public bool GenkPSlRozne(KPSlRozne kpslrozne)
        {
            //UWAGA funkcja ma zasadnicze znaczenie dla poprawnego generowania wielu tabel
            //UWAGA nie zwalniać w niej dostępu do bazy i nie ustawiać jej na null

            bool OK = true;
            // t and t3 are declared outside both try blocks so that either catch can log which
            // dictionary entry was being written; they stay empty when the failure comes before
            // the existence check.
            string t = "";
            string t3 = "";

            try
            {
                kpslrozne.domyslny = false;
                kpslrozne.opis = "";
                kpslrozne.oper = oper;
                kpslrozne.dataCzas = DateTime.Now;
                CntrlKPSlRozne kntrlkpsl = new CntrlKPSlRozne(upr);
                // The existence lookup goes through a CntrlKPSlRozne built with the current upr,
                // not through a static CzyIstnieje as in the other methods.
                if (!kntrlkpsl.CzyIstniejeKodKPSlRozne(kpslrozne.symbSlow, kpslrozne.kod))
                {
                    try
                    {
                        t = "KPSlRozne - ";
                        t3 = kpslrozne.symbSlow + " " + kpslrozne.kod;
                        if (!kpslrozne.Dopisz())
                        { plikLog.WriteLine(DoBledu("KPSlRozne - Dopisz")); plikLog.WriteLine(t + " " + t3); 
                            plikLog.WriteLine("Rekord nie został dopisany"); 
                        }

                    }
                    catch (Exception ex)
                    {
                        plikLog.WriteLine(DoBledu("KPSlRozne - Dopisz")); plikLog.WriteLine(t + " " + t3);
                        // Only the SQL Server duplicate-key wording is swapped for the Polish
                        // text, so a key clash reads clearly in the log; any other message is
                        // logged unchanged.
                        var blad = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(blad); OK = false;
                    }
                }
                return OK;
            }
            catch (Exception ex)
            {
                plikLog.WriteLine(DoBledu("KPSlRozne")); plikLog.WriteLine(t + " " + t3); plikLog.WriteLine(ex.Message); OK = false;
                return OK;
            }




        }




        /// <summary>
        /// Imports holiday dates from SWIETA as XSwieta rows named "Święto" of kind "SS", then runs
        /// the HARMCZP import. The method returns whatever GenKPHarmczp returns.
        /// </summary>
        public bool GenXSwieta()
        {

            bool OK = true;
            
            XSwieta.SetBaza(baza);

            string nazwaTablicy = "SWIETA";
            
            progressBarValue = 0;
            // Only holidays from the start of last year onward are kept: when the current year is
            // Y, any date in column 1 before January 1 of Y-1 is skipped.
            int minimalnyRok = DateTime.Now.Year - 1;
            try
            {
                // A missing SWIETA table gives null here, and t.Rows then throws, which the outer
                // catch reports as an aborted import. GenKPHarmczp handles a missing table
                // differently and returns true.
                DataTable t = ds_TabeleMagic.Tables[nazwaTablicy];
                int ilosc = t.Rows.Count;
                foreach (DataRow row in t.Rows)
                {

                    progressBarValue++;
                    // The percentage is the count of rows seen so far over the row total,
                    // truncated to int. Row 3 of 8 gives 3/8*100 = 37.5, reported as 37. The
                    // counter is raised before the year filter, so skipped rows still move the
                    // bar.
                    backgroundWorkerZapiszKP.ReportProgress((int)((double)progressBarValue / (double)ilosc * 100), null);

                    var wiersz = new WierszTabeli(row);

                    if (wiersz.ColDD(1).Year < minimalnyRok) continue;

                    XSwieta s = new XSwieta();

                    s.aktywny = true;
                    s.dataOK = true;
                    s.dataDD = wiersz.ColDD(1);
                    s.nazwaSwieta = "Święto";
                    s.rodzajSwieta = "SS";
                    // A holiday falling on a Sunday is marked as not lowering the
                    // working-time norm. Every other day is marked as lowering it.
                    s.obnizaWymCZP = (s.dataDD.DayOfWeek != DayOfWeek.Sunday) ? true : false;

                    s.oper = oper;
                    s.dataCzas = DateTime.Now;

                    try
                    {
                        // Holidays are keyed by date alone. An existing date is left alone unless
                        // checkBoxDouble is checked, in which case Dopisz is called for it again.
                        if (XSwieta.CzyIstnieje(s.dataDD))
                        {
                            OK = true;
                            if (checkBoxDouble.Checked) OK = s.Dopisz();
                        }
                        else OK = s.Dopisz();

                    }
                    catch (Exception ex)
                    {
                        // A failed insert is logged and the loop moves on. OK is not set to false
                        // here, so one bad row does not stop the rest.
                        plikLog.WriteLine(DoBledu(nazwaTablicy + " / XSwieta - Dopisz"));
                        var blad = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(blad);
                    }

                }
            
            }
            catch (Exception ex)
            {
                plikLog.WriteLine(DoBledu("XSWIETA"));
                plikLog.WriteLine(ex.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - XSWIETA", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // The holiday result held in OK is dropped at this point; only the work-schedule
            // import decides the return value.
            return GenKPHarmczp();   //działanie funkcji po wszystkich imporatach  
           
        }

        /// <summary>
        /// Imports work-schedule days from HARMCZP into KPHarmCzP, one record per employee and
        /// date. A missing table counts as success, because the table is optional. Rows are skipped
        /// when the year in column 3 is before last year or when the date in column 4 is empty. The
        /// result is the outcome of the last row that reached a write.
        /// </summary>
        public bool GenKPHarmczp()
        {

            bool OK = true;

            KPHarmCzP.SetBaza(baza);
            KPHarmCzP.SetUprawnienia(upr);
            
            KPAbsenc.SetBaza(baza);
            KPAbsenc.SetUprawnienia(upr);

            // KPKalenDaty is bound because the current-year period lookup below needs it.
            XInfra.XKPSlowniki.KPKalenDaty.SetBaza(baza);

            string nazwaTablicy = "HARMCZP";
        
            progressBarValue = 0;
            int minimalnyRok = DateTime.Now.Year - 1;
            try
            {
                DataTable t = ds_TabeleMagic.Tables[nazwaTablicy];

                if (t == null) return true;

                int ilosc = t.Rows.Count;
                DateTime dataD = DateTime.Now;

                foreach (DataRow row in t.Rows)
                {
                    
                    progressBarValue++;
                    backgroundWorkerZapiszKP.ReportProgress((int)((double)progressBarValue / (double)ilosc * 100), null);

                    var wiersz = new WierszTabeli(row);

                    if (wiersz.ColI(3) < minimalnyRok) continue;
                    
                    KPHarmCzP r = new KPHarmCzP();

                    // Every imported schedule row gets contract type '1', and this value is part
                    // of the existence key checked below.
                    r.typUmowy = '1';

                    r.nrEwid = wiersz.ColI(1);

                    r.nrUmowy = wiersz.ColS(23, 10);

                    r.dataDD = wiersz.ColDDNull(4);
                    // A row without a date can't form a key or a period, so it is dropped before
                    // any field that depends on the date is read.
                    if (r.dataDD == null) continue;

                    r.nrKal = wiersz.ColI(2);

                    // The settlement period defaults to the calendar month of the date. For dates
                    // in the current year it is replaced by the period that KPKalenDaty gives for
                    // this calendar number and date, when such an entry exists.
                    r.okresR = r.dataDD.Value.Month;
                    dataD = wiersz.ColDDNull(4).Value;
                    if (dataD.Year == DateTime.Now.Year)
                    {
                        XInfra.XKPSlowniki.KPKalenDaty kal = XInfra.XKPSlowniki.KPKalenDaty.DajObiekt(r.nrKal.Value, dataD);
                        if (kal != null) r.okresR = kal.okresR;
                    }
                    
                    r.godzNomin = wiersz.ColN(10);

                    r.rodzajDnia = wiersz.ColS(5);

                    // Column 25 is read as a clock time: characters 0-1 are the hours and
                    // characters 3-4 are the minutes, so "07:30" adds 7 hours and 30 minutes to
                    // the day's date. A shorter or non-numeric value throws outside the row-level
                    // try, which aborts the whole import.
                    dataD = dataD.AddHours(int.Parse(wiersz.ColS(25).Substring(0, 2)));
                    dataD = dataD.AddMinutes(int.Parse(wiersz.ColS(25).Substring(3, 2)));
                    r.planRozpPracy = dataD;

                    r.planNrZmiany = wiersz.ColC(6);

                    var nab = wiersz.ColS(20);
                    // The absence number is looked up only when column 20 has an absence code;
                    // otherwise nrAbsencji is left unset.
                    if (!string.IsNullOrEmpty(nab))
                        r.nrAbsencji = KPAbsenc.DajNrAbsencjiNaDzien(r.nrEwid.Value, r.dataDD.Value, wiersz.ColS(20));

                    r.godzAbs = wiersz.ColN(21);

                    r.typZapisu = wiersz.ColC(45);

                    r.planGodzPrzerwy = wiersz.ColN(36);

                    // Every imported schedule day is stored as closed.
                    r.zamkniety = true;

                    r.oper = oper;
                    r.dataCzas = DateTime.Now;

                    try
                    {
                        // The key is contract type, employee number, contract number and date,
                        // which matches the fields filled above.
                        if (KPHarmCzP.CzyIstnieje(r.typUmowy.Value, r.nrEwid.Value, r.nrUmowy, r.dataDD.Value))
                        {
                            OK = true;
                            if (checkBoxDouble.Checked) OK = r.Dopisz();
                        }
                        else OK = r.Dopisz();

                    }
                    catch (Exception ex)
                    {
                        plikLog.WriteLine(DoBledu(nazwaTablicy + " / KPHarmCzP - Dopisz"));
                        var blad = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(blad);
                    }

                }

            }
            catch (Exception ex)
            {
                plikLog.WriteLine(DoBledu("KPHarmCzP"));
                plikLog.WriteLine(ex.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - KPHarmCzP", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // OK holds only the last write's result, because earlier row failures are caught and
            // logged without clearing it.
            return OK;
        }



        /// <summary>
        /// Makes sure the historical period 0 exists, then imports company units from SZAKL as
        /// XZaklady records under that period. An existing (okresO, syZak) pair is rewritten only
        /// when checkBoxDouble is checked.
        /// </summary>
        public bool GenSZAKL()
        {
            //UWAGA funkcja ma zasadnicze znaczenie dla poprawnego generowania wielu tabel
            //UWAGA nie zwalniać w niej dostępu do bazy i nie ustawiać jej na null

            bool OK = true;
            string info = "";

            XZaklady.SetBaza(baza);
            XZaklady.SetUprawnienia(upr);

            XOkresy.SetBaza(baza);
            XOkresy.SetUprawnienia(upr);

            progressBarValue = 0;

            try
            {
                // info names the current stage so the outer catch can tell a period-setup failure
                // from a failure on a particular SZAKL line.
                info = "XOkresy";

                XOkresy okres = XOkresy.DajXOkres(0);

                // Period 0 is created only when it is missing, and its end date is set before the
                // start date. If no periods are defined, it ends on the last day of last year.
                // Otherwise it ends the day before the first defined period starts, so the two
                // never overlap.
                if (okres == null)
                {
                    DateTime datao = DateTime.Now;
                    if (!XOkresy.CzyZdefiniowanoOkresy()) datao = EoY((DateTime.Today.Year - 1));
                    else
                    {
                        DateTime d2;
                        XOkresy.DajPierwszaIOstatniaDate(out datao, out d2);
                        datao = datao.AddDays(-1);
                    }

                    // The start of the historical period is the beginning of the year of the
                    // earliest date that KPKUPiC reports, so the period is bound to that table
                    // first.
                    KPKUPiC.SetBaza(baza);
                    okres = new XOkresy(0, BoY(KPKUPiC.DajPierwszaDate().Year), datao, "Okres historyczny dla modułu KP",
                                    oper, DateTime.Now, oper, DateTime.Now);

                    okres.Dodaj();

                }

                // An xokres that was already set keeps its value; only an empty one takes period
                // 0.
                if (xokres == null) xokres = okres;


                DataTable t = ds_TabeleMagic.Tables["SZAKL"];
                int ilosc = t.Rows.Count;
                foreach (DataRow row in t.Rows)
                {

                    progressBarValue++;
                    backgroundWorkerZapiszKP.ReportProgress((int)((double)progressBarValue / (double)ilosc * 100), null);

                    var wiersz = new WierszTabeli(row);

                    // Column 0 holds the source line number, which is carried into every log
                    // message for this row.
                    info = "SZAKL -linia" + wiersz.ColS(0) + " ";

                    XZaklady typZ = new XZaklady();

                    typZ.okresO = okres.okresO;
                    // Unit symbols are padded with leading zeros to two characters, so "5" becomes
                    // "05". Longer symbols pass through unchanged, and the padded value is the one
                    // used in the existence key.
                    typZ.syZak = wiersz.ColS(1).PadLeft(2, '0');
                    typZ.sySlow = "XSZ";
                    typZ.grZak = "";
                    typZ.naZak = wiersz.ColS(2);
                    typZ.lokalizacja = wiersz.ColS(3);
                    typZ.opis = "";

                    typZ.oper = oper;
                    typZ.dataCzas = DateTime.Now;

                    try
                    {
                        // Uniqueness is checked per period and symbol, so the same symbol can
                        // exist under other periods.
                        if (XZaklady.CzyIstnieje(typZ.okresO, typZ.syZak))
                        {
                            OK = true;
                            if (checkBoxDouble.Checked) OK = typZ.Dopisz();
                        }
                        else OK = typZ.Dopisz();

                    }
                    catch (Exception ex)
                    {
                        plikLog.WriteLine(DoBledu("SZAKL / XZaklady - Dopisz"));
                        plikLog.WriteLine("XZAKLADY - " + info + " ");
                        var blad = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(blad);
                    }

                }
            }
            catch (Exception ex)
            {
                // info tells whether the failure happened while setting up the period or on a
                // given SZAKL line.
                plikLog.WriteLine(DoBledu("SZAKL / XZAKLADY " + info));
                plikLog.WriteLine(ex.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - SZAKL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return OK;
        }

        
        /// <summary>
        /// Imports organisational units from SLKORG into the KPSlKOrg dictionary "XSK", keyed by
        /// (sySlow, kod). An existing code is rewritten only when checkBoxDouble is checked.
        /// </summary>
        public bool GenSLKORG()
        {
           
            bool OK = true;
            string info = "";
            string nazwaTablicy = "SLKORG";

            KPSlKOrg.SetBaza(baza);
        

            progressBarValue = 0;

            try
            {


                DataTable t = ds_TabeleMagic.Tables[nazwaTablicy];
                int ilosc = t.Rows.Count;
                foreach (DataRow row in t.Rows)
                {

                    progressBarValue++;
                    backgroundWorkerZapiszKP.ReportProgress((int)((double)progressBarValue / (double)ilosc * 100), null);

                    var wiersz = new WierszTabeli(row);

                    info = nazwaTablicy + "-linia" + wiersz.ColS(0) + " ";

                    KPSlKOrg typZ = new KPSlKOrg();

                    typZ.sySlow = "XSK";
                    typZ.kod = wiersz.ColS(1);
                    typZ.nazwa = wiersz.ColS(2);
                    // The short name is always exactly 35 characters: "Dział" gets 30 trailing
                    // spaces added, and a 40-character name keeps only its first 35.
                    typZ.nazwaSkr = wiersz.ColS(2).PadRight(35).Substring(0, 35);
                    typZ.lokalizacja = "";
                    typZ.oper = oper;
                    typZ.dataCzas = DateTime.Now;

                    try
                    {
                        // The dictionary symbol is fixed, so in practice uniqueness rests on the
                        // code from column 1.
                        if (KPSlKOrg.CzyIstnieje(typZ.sySlow, typZ.kod))
                        {
                            OK = true;
                            if (checkBoxDouble.Checked) OK = typZ.Dopisz();
                        }
                        else OK = typZ.Dopisz();

                    }
                    catch (Exception ex)
                    {
                        plikLog.WriteLine(DoBledu(nazwaTablicy + " / KPSLKORG - Dopisz"));
                        plikLog.WriteLine("SLKORG - " + info + " ");
                        var blad = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(blad);
                    }

                }
            }
            catch (Exception ex)
            {
                plikLog.WriteLine(DoBledu("SLKORG / KPSLKORG - " + info));
                plikLog.WriteLine(ex.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - SLKORG", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return OK;
        }

        /// <summary>
        /// Imports job positions from SLSTANPR into the KPSlStPr dictionary "XSS", with the
        /// position kind taken from column 3 and the weight set to zero.
        /// </summary>
        public bool GenSLSTANPR()
        {

            bool OK = true;
            string info = "";
            string nazwaTablicy = "SLSTANPR";

            KPSlStPr.SetBaza(baza);


            progressBarValue = 0;

            try
            {


                DataTable t = ds_TabeleMagic.Tables[nazwaTablicy];
                int ilosc = t.Rows.Count;
                foreach (DataRow row in t.Rows)
                {

                    progressBarValue++;
                    backgroundWorkerZapiszKP.ReportProgress((int)((double)progressBarValue / (double)ilosc * 100), null);

                    var wiersz = new WierszTabeli(row);

                    info = nazwaTablicy + " -linia" + wiersz.ColS(0) + " ";

                    KPSlStPr typZ = new KPSlStPr();

                    typZ.sySlow = "XSS";
                    // The code is passed through Mazowia.WinToBezPl before it is stored, and the
                    // existence check below uses this converted value. Two source codes that
                    // convert to the same value will clash.
                    typZ.kod = Mazowia.WinToBezPl(wiersz.ColS(1));
                    typZ.nazwa = wiersz.ColS(2);
                    // The short name is padded or cut to exactly 35 characters, as in SLKORG.
                    typZ.nazwaSkr = wiersz.ColS(2).PadRight(35).Substring(0, 35);
                    typZ.rodzajStPr = wiersz.ColC(3);
                    typZ.waga = 0;
                    typZ.oper = oper;
                    typZ.dataCzas = DateTime.Now;

                    try
                    {
                        if (KPSlStPr.CzyIstnieje(typZ.sySlow, typZ.kod))
                        {
                            OK = true;
                            if (checkBoxDouble.Checked) OK = typZ.Dopisz();
                        }
                        else OK = typZ.Dopisz();

                    }
                    catch (Exception ex)
                    {
                        plikLog.WriteLine(DoBledu(nazwaTablicy + " / KPSLStPr - Dopisz"));
                        plikLog.WriteLine("SLSTANPR - " + info + " ");
                        var blad = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(blad);
                    }

                }
            }
            catch (Exception ex)
            {
                plikLog.WriteLine(DoBledu("SLSTANPR / KPSLStPr - " + info));
                plikLog.WriteLine(ex.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - SLSTANPR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return OK;
        }

        /// <summary>
        /// Imports the places of payment from SLMIWYP into KPSlMWyp, keyed only by the number from
        /// column 1. Unlike the other dictionaries, there is no dictionary symbol.
        /// </summary>
        public bool GenSLMIWYP()
        {

            bool OK = true;
            string info = "";

            KPSlMWyp.SetBaza(baza);


            progressBarValue = 0;

            try
            {


                DataTable t = ds_TabeleMagic.Tables["SLMIWYP"];
                int ilosc = t.Rows.Count;
                foreach (DataRow row in t.Rows)
                {

                    progressBarValue++;
                    backgroundWorkerZapiszKP.ReportProgress((int)((double)progressBarValue / (double)ilosc * 100), null);

                    var wiersz = new WierszTabeli(row);

                    // The log prefix comes from the DataTable's own name rather than from a local
                    // constant.
                    info = t.TableName + " -linia" + wiersz.ColS(0) + " ";

                    KPSlMWyp typZ = new KPSlMWyp();

                    typZ.nrMWyp = wiersz.ColS(1, 2);
                    typZ.nazwaSkr = wiersz.ColS(2, 35);
                    typZ.lokalizacja = ""; 

                    typZ.oper = oper;
                    typZ.dataCzas = DateTime.Now;

                    try
                    {
                        // The number alone identifies a record, so an existing number is left
                        // alone unless checkBoxDouble is checked.
                        if (KPSlMWyp.CzyIstnieje(typZ.nrMWyp))
                        {
                            OK = true;
                            if (checkBoxDouble.Checked) OK = typZ.Dopisz();
                        }
                        else OK = typZ.Dopisz();

                    }
                    catch (Exception ex)
                    {
                        plikLog.WriteLine(DoBledu("KPSlMWyp - Dopisz"));
                        plikLog.WriteLine("SLMIWYP - " + info + " ");
                        var blad = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(blad);
                    }

                }
            }
            catch (Exception ex)
            {
                plikLog.WriteLine(DoBledu("SLMIWYP / KPSLMWyp - " + info));
                plikLog.WriteLine(ex.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - SLMIWYP", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return OK;
        }

        /// <summary>
        /// Imports pay systems from SLSYSTPL into the KPSlSysPl dictionary "XSW". Each entry gets
        /// rate kind 'M', payment term 1 and a rules code built from column 3.
        /// </summary>
        public bool GenSLSYSTPL()
        {

            bool OK = true;
            string info = "";
            string nazwaTablicy = "SLSYSTPL";

            KPSlSysPl.SetBaza(baza);


            progressBarValue = 0;

            try
            {


                DataTable t = ds_TabeleMagic.Tables[nazwaTablicy];
                int ilosc = t.Rows.Count;
                foreach (DataRow row in t.Rows)
                {

                    progressBarValue++;
                    backgroundWorkerZapiszKP.ReportProgress((int)((double)progressBarValue / (double)ilosc * 100), null);

                    var wiersz = new WierszTabeli(row);

                    info = nazwaTablicy + " -linia" + wiersz.ColS(0) + " ";

                    

                    KPSlSysPl typZ = new KPSlSysPl();
                    
                    typZ.sySlow = "XSW";
                    typZ.kod = wiersz.ColS(1, 3);
                    typZ.nazwaSkr = wiersz.ColS(2, 35);
                    typZ.rodzajStawki = 'M';
                    // The rules code is the text from column 3 with "S" in front, so a source
                    // value "ABC" becomes "SABC".
                    typZ.kodZasad = "S" + wiersz.ColS(3, 7);
                    typZ.terminWyp = 1;

                    typZ.oper = oper;
                    typZ.dataCzas = DateTime.Now;

                    try
                    {
                        // The key is the fixed symbol plus the code from column 1.
                        if (KPSlSysPl.CzyIstnieje(typZ.sySlow, typZ.kod))
                        {
                            OK = true;
                            if (checkBoxDouble.Checked) OK = typZ.Dopisz();
                        }
                        else OK = typZ.Dopisz();

                    }
                    catch (Exception ex)
                    {
                        plikLog.WriteLine(DoBledu(nazwaTablicy + " / KPSlSysPl - Dopisz"));
                        plikLog.WriteLine(nazwaTablicy + " - " + info + " ");
                        var blad = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(blad);
                    }

                }
            }
            catch (Exception ex)
            {
                plikLog.WriteLine(DoBledu(nazwaTablicy + " / KPSLSysPl - " + info));
                plikLog.WriteLine(ex.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - " + nazwaTablicy, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return OK;
        }

        /// <summary>
        /// Imports working-time calendars from SLKALEND into KPSlKalen, keyed by calendar number.
        /// </summary>
        public bool GenSLKALEND()
        {

            bool OK = true;
            string info = "";
            string nazwaTablicy = "SLKALEND";

            XInfra.XKPSlowniki.KPSlKalen.SetBaza(baza);


            progressBarValue = 0;

            try
            {


                DataTable t = ds_TabeleMagic.Tables[nazwaTablicy];
                int ilosc = t.Rows.Count;

                foreach (DataRow row in t.Rows)
                {

                    progressBarValue++;
                    backgroundWorkerZapiszKP.ReportProgress((int)((double)progressBarValue / (double)ilosc * 100), null);

                    var wiersz = new WierszTabeli(row);

                    info = nazwaTablicy + " -linia" + wiersz.ColS(0) + " ";

                    var typZ = new XInfra.XKPSlowniki.KPSlKalen();

                    typZ.nrKal = wiersz.ColI(1);
                    // Only calendar number 1 is marked as the template calendar; all the others
                    // are not.
                    if (typZ.nrKal == 1) typZ.wzor = true; else typZ.wzor = false;
                    
                    typZ.nazwaSkr = wiersz.ColS(2, 35);
                    // The work-time system is the first character of column 3. An empty column
                    // makes the indexer throw outside the row-level try, which aborts the whole
                    // import with a message box.
                    typZ.systemCzasuPracy = wiersz.ColS(3, 1)[0];

                    typZ.oper = oper;
                    typZ.dataCzas = DateTime.Now;

                    try
                    {
                        // An existing calendar number is rewritten only when checkBoxDouble is
                        // checked. GenNORMYCZ uses the same number to decide whether it has to
                        // create a placeholder calendar.
                        if (XInfra.XKPSlowniki.KPSlKalen.CzyIstnieje(typZ.nrKal))
                        {
                            OK = true;
                            if (checkBoxDouble.Checked) OK = typZ.Dopisz();
                        }
                        else OK = typZ.Dopisz();

                    }
                    catch (Exception ex)
                    {
                        plikLog.WriteLine(DoBledu(nazwaTablicy + " / KPSlKalen - Dopisz"));
                        plikLog.WriteLine(nazwaTablicy + " - " + info + " ");
                        var blad = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(blad);
                    }

                }
            }
            catch (Exception ex)
            {
                plikLog.WriteLine(DoBledu(nazwaTablicy + " / KPSlKalen - " + info));
                plikLog.WriteLine(ex.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - " + nazwaTablicy, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return OK;
        }

        /// <summary>
        /// Imports yearly working-time norms from NORMYCZ. Each row produces one KPKalenNorRok
        /// record for (nrKal, rok) and one KPKalenNorOkres record for period 1, which spans the
        /// whole year. A calendar that is missing is created first as a "POBRANIE" placeholder. The
        /// two writes are independent, so the period record is attempted even when the year record
        /// fails.
        /// </summary>
        public bool GenNORMYCZ()
        {

            bool OK = true;
            string info = "";
            string ss = "";
            string nazwaTablicy = "NORMYCZ";

            XInfra.XKPSlowniki.KPKalenNorRok.SetBaza(baza);
            XInfra.XKPSlowniki.KPKalenNorOkres.SetBaza(baza);

            progressBarValue = 0;
            // Rows whose year is more than one past the current year are skipped, as are years
            // before 1900 further down.
            int maksymalnyRok = DateTime.Today.Year + 1;
            try
            {


                DataTable t = ds_TabeleMagic.Tables[nazwaTablicy];

                int ilosc = t.Rows.Count;

                foreach (DataRow row in t.Rows)
                {

                    progressBarValue++;
                    backgroundWorkerZapiszKP.ReportProgress((int)((double)progressBarValue / (double)ilosc * 100), null);

                    var wiersz = new WierszTabeli(row);

                    //opuszczamy wiersze które mogą dostarczać błędny rok
                    if (wiersz.ColI(3) > maksymalnyRok) continue;
                    
                    info = nazwaTablicy + " -linia" + wiersz.ColS(0) + " ";
                    
                    var typZ = new XInfra.XKPSlowniki.KPKalenNorRok();
                    typZ.nrKal = wiersz.ColI(1);
                    typZ.rok = wiersz.ColI(3);

                    if (typZ.rok < 1900) continue;

                    typZ.dlugoscOkresuRoz = wiersz.ColI(5);
                    // The unit of the settlement period is the first character of column 4, or 'M'
                    // when the column is empty, because "M" is appended before indexing.
                    typZ.jednOkresuRoz = (wiersz.ColS(4, 1) + "M")[0];
 
                    // The average daily norm is the weekly norm from column 13, converted from the
                    // InfraSql hour-minute form to WymiarCzasuHMS, divided by 5 as a DecimalHM
                    // value and converted back. This gives one fifth of the weekly time for a
                    // five-day week.
                    decimal hms1 = wiersz.ColN(13);
                    Infra.XInfra.XKP.StrukturyDanychKP.WymiarCzasuHMS dimg1 = Infra.XInfra.XKP.StrukturyDanychKP.WymiarCzasuHMS.FromInfraSqlHM(hms1);
                    decimal hmd1 = (dimg1.DecimalHM) / (decimal)5;
                    decimal hms2 = Infra.XInfra.XKP.StrukturyDanychKP.WymiarCzasuHMS.FromDecimalHM(hmd1).InfraSqlHM;
                    
                    typZ.srNorDobPelnyWym = hms2;

                    typZ.srNorTygPelnyWym = wiersz.ColN(13);

                    // The daily and weekly maximums, rest periods and day-off setting are the same
                    // constants for every imported year; none of them comes from the row.
                    typZ.maxNorDobPelnyWym = (decimal)8;
                    typZ.maxNorTygPelnyWym = (decimal)48;
                    typZ.odpoczynekDob = (decimal)11;
                    typZ.odpoczynekTyg = (decimal)35;
                    typZ.wolnyDT = 6;
                    typZ.cyklDniRob = 0;
                    typZ.cyklDniWolne = 0;

                    typZ.oper = oper;
                    typZ.dataCzas = DateTime.Now;
 
                    try
                    {
                        // Norm rows need their calendar, so a missing calendar is added first with
                        // a placeholder name and work-time system 'N'. Whether that Dopisz
                        // succeeds is not checked, and the insert is not tied to checkBoxDouble.
                        if (!XInfra.XKPSlowniki.KPSlKalen.CzyIstnieje(typZ.nrKal))
                        {
                            Infra.XInfra.XKPSlowniki.KPSlKalen ks = new XInfra.XKPSlowniki.KPSlKalen();
                            ks.nrKal = typZ.nrKal;
                            if (ks.nrKal == 1) ks.wzor = true; else ks.wzor = false;

                            ks.nazwaSkr = "POBRANIE";
                            ks.systemCzasuPracy = 'N';

                            ks.oper = oper;
                            ks.dataCzas = DateTime.Now;
                            ks.Dopisz();
                        }


                        // Year norms are keyed by (nrKal, rok) and are rewritten only when
                        // checkBoxDouble is checked.
                        if (XInfra.XKPSlowniki.KPKalenNorRok.CzyIstnieje(typZ.nrKal, typZ.rok))
                        {
                            OK = true;
                            if (checkBoxDouble.Checked) OK = typZ.Dopisz();
                        }
                        else OK = typZ.Dopisz();

                    }
                    catch (Exception ex)
                    {                      
                        plikLog.WriteLine(DoBledu(nazwaTablicy + " / KPKPKalenNorRok - Dopisz"));
                        plikLog.WriteLine(nazwaTablicy + " - " + info + " ");
                        var blad = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(blad);
                    }


                    // This is built outside the try above, so it runs even when the year record
                    // failed.
                    var typZ2 = new XInfra.XKPSlowniki.KPKalenNorOkres();
                    typZ2.nrKal = typZ.nrKal;
                    typZ2.rok = typZ.rok;
                    // Only norm period 1 is created; the span from BoY to EoY makes it cover the
                    // whole year.
                    typZ2.okresNormy = 1; //czyli tylko jeden
                    typZ2.okresNOd = BoY(typZ2.rok);
                    typZ2.okresNDo = EoY(typZ2.rok);

                    typZ2.czyNDPodstawowa = true;
                    typZ2.ilGodzPrzerw = 0;

                    DateTime dd = BoY(typZ2.rok);

                    // Column 59 is read as "hours:minutes" split at the first colon, so "6:00"
                    // gives the start of the year plus 6 hours. A value without a colon makes
                    // Substring throw outside the row-level try, which aborts the whole import.
                    ss = wiersz.ColS(59);
                    ss = ss.Substring(0, ss.IndexOf(":"));
                    dd = dd.AddHours(double.Parse(ss));
                    ss = wiersz.ColS(59);
                    ss = ss.Substring(ss.IndexOf(":") + 1);
                    double mm = double.Parse(ss);
                    dd = dd.AddMinutes(mm);

                    typZ2.gRoz1Zm = dd;
                    dd = BoY(typZ2.rok);

                    // The second shift start comes from column 60, parsed in the same way and
                    // measured from the start of the year again.
                    ss = wiersz.ColS(60);
                    ss = ss.Substring(0, ss.IndexOf(":"));
                    dd = dd.AddHours(double.Parse(ss));
                    ss = wiersz.ColS(60);
                    ss = ss.Substring(ss.IndexOf(":") + 1);
                    mm = double.Parse(ss);
                    dd = dd.AddMinutes(mm);

                    typZ2.gRoz2Zm = dd;
                    dd = BoY(typZ2.rok);

                    // The third shift start comes from column 61, parsed the same way.
                    ss = wiersz.ColS(61);
                    ss = ss.Substring(0, ss.IndexOf(":"));
                    dd = dd.AddHours(double.Parse(ss));
                    ss = wiersz.ColS(61);
                    ss = ss.Substring(ss.IndexOf(":") + 1);
                    mm = double.Parse(ss);
                    dd = dd.AddMinutes(mm);

                    typZ2.gRoz3Zm = dd;
                    // The night-time start is given the same value as the third shift start.
                    typZ2.grozNoc = dd;

                    // Columns 21 to 27 supply the seven per-weekday norms nD1 to nD7, in order.
                    typZ2.nD1 = wiersz.ColN(21);
                    typZ2.nD2 = wiersz.ColN(22);
                    typZ2.nD3 = wiersz.ColN(23);
                    typZ2.nD4 = wiersz.ColN(24);
                    typZ2.nD5 = wiersz.ColN(25);
                    typZ2.nD6 = wiersz.ColN(26);
                    typZ2.nD7 = wiersz.ColN(27);

                    typZ2.oper = oper;
                    typZ2.dataCzas = DateTime.Now;


                    try
                    {
                        // Period norms are keyed by calendar, year and period number, and are
                        // rewritten only when checkBoxDouble is checked.
                        if (XInfra.XKPSlowniki.KPKalenNorOkres.CzyIstnieje(typZ2.nrKal, typZ2.rok, typZ2.okresNormy))
                        {
                            OK = true;
                            if (checkBoxDouble.Checked) OK = typZ2.Dopisz();
                        }
                        else OK = typZ2.Dopisz();

                    }
                    catch (Exception ex)
                    {
                        plikLog.WriteLine(DoBledu(nazwaTablicy + " / KPKPKalenNorOkres - Dopisz"));
                        plikLog.WriteLine(nazwaTablicy + " - " + info + " ");
                        var blad = ex.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(blad);
                    }

                }
            }
            catch (Exception ex)
            {
                plikLog.WriteLine(DoBledu(nazwaTablicy + " - " + info));
                plikLog.WriteLine(ex.Message);
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - "+nazwaTablicy, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // As in the other imports, OK reflects only the last write attempted, here the period
            // record of the last row that reached it.
            return OK;
        }  

    }


}
