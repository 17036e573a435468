/*
 * Drives payroll certificate documents of type "R4" for one employee. It checks permissions before
 * opening the dictionary window, builds a new certificate from payroll report data, and lets the
 * user preview, edit, print, accept or delete stored documents through ObInfDOK. PokazSlownik sets
 * nrEwid and sySlow, which GetData, Szczegoly and the marker code read later. NowyDok fills
 * dsWyplaty, dataOd, dataDo, waluta, syRaportu, nrRaportu and RejestrLP. KPZnaczniki_Zaswiadczenie
 * reads all of these, so it depends on NowyDok having run first. Each document method loads the
 * "10ConStr" parameter and sets the document type and category before it fetches or removes a
 * document.
 */
using System;
using System.Data;
using ObInfDOK;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.XInfra;
using Infra.KP.Dziedzinowa;
using Infra.KP.RaportyPlacowe;
using Infra.KP.Kadry.KPDOKPRAC;

namespace Infra.KP.Kadry.KPPLA_WYPLATY_DOK
{
    using Dokumenty = ObInfDOK.Dokumenty;
    [InfraExecutable("Infra", "Wzorce dokumentów")]
    public class CntrlKPPLAWYPLATYDOK
    {
        #region Inne pola
        /// <summary>
        /// Employee number. PokazSlownik sets it, and GetData, Szczegoly and the payroll row filter
        /// in KPZnaczniki_Zaswiadczenie use it.
        /// </summary>
        public Int32 nrEwid;
        /// <summary>
        /// Report symbol and number, set by NowyDok. KPZnaczniki_Zaswiadczenie uses them to look up
        /// the header text of each payroll column.
        /// </summary>
        public String syRaportu;
        public Int32 nrRaportu;
        /// <summary>
        /// Certificate period. NowyDok moves dataDo to the last day of its month but keeps dataOd
        /// exactly as entered.
        /// </summary>
        DateTime dataOd, dataDo;
        public Uprawnienia upr = null;
        /// <summary>
        /// Passed to the details controller in Szczegoly. GetData does not read it and always
        /// queries "R4".
        /// </summary>
        public string typDok = "R4";
        public string sySlow = "";
        /// <summary>
        /// Register number kept as text. NowyDok sets it and Szczegoly passes it on.
        /// </summary>
        public String RejestrLP = "";
        #endregion
        
        #region Pola, które musza być wypełnione przed pokazaniem okna
        /// <summary>
        /// Used until NowyDok replaces it with the report currency or the balance currency. Every
        /// amount marker carries it as its last part.
        /// </summary>
        private String waluta = "PLN";
        public DateTime? dataDok = DateTime.Today;
        /// <summary>
        /// When true, each amount is divided by the number of months in the period and the period
        /// marker reads "średnie" instead of "łączne".
        /// </summary>
        public Boolean obliczSrednieWynagrodzenie = false;
        public Boolean tylkoUmowyZeSkladkami = false;
        /// <summary>
        /// NowyDok points this at the freshly created print dataset. KPZnaczniki_Zaswiadczenie
        /// reads its "dane" table.
        /// </summary>
        public DataSet dsWyplaty = null; //taki dataset dostarczają kadrowcy aby stworzyć zaświadczenie
        public String celZaswiadczenia = "";
        #endregion

        public CntrlKPPLAWYPLATYDOK(Uprawnienia upr)
        {
            this.upr = upr;
        }
        
        #region Prezentacja
        
        /// <summary>
        /// Opens the dictionary window modally.
        /// </summary>
        public void PokazSlownik(Int32 nrEwid, String sySlow, System.Windows.Forms.IWin32Window oknoRodzica) 
        {
            PokazSlownik(true,nrEwid,sySlow,oknoRodzica);
        }

        public void PokazSlownik(Boolean modal, Int32 nrEwid, String sySlow, System.Windows.Forms.IWin32Window oknoRodzica)
        {//modal = tak/nie, nrEwid osoby, sySlow słownik, oknoRodzica
            // Either permission is enough to open the window. Without both, only the
            // missing-permission message is shown.
            if (upr.CzyUprawniony("KP", "PLA", "DOK", "EDYCJA") || upr.CzyUprawniony("KP", "PLA", "DOK", "AKCEPT"))
            {//ponieważ zapis modyfikuje pole data akceptacji
                this.nrEwid = nrEwid;
                this.sySlow = sySlow;
                FrmKPPlaWyplatyDok Okno = null;
                // The window receives this controller instance together with the same sySlow and
                // nrEwid that were just stored.
                Okno = new FrmKPPlaWyplatyDok(upr, this, true, sySlow, nrEwid);//utworzenie okna
                if (modal)
                {
                    // ShowDialog blocks until the window closes, while Show returns at once and
                    // leaves the window open beside its owner.
                    Okno.ShowDialog(oknoRodzica);
                }
                else
                {
                    Okno.Show(oknoRodzica);
                }
            }
            else
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }
        #endregion
                
        /// <summary>
        /// Prints a stored document without opening it for editing. A printer name skips the
        /// printer dialog.
        /// </summary>
        public void DrukujDokument(String typDok, String kategoria, String nazwaDok, String nazwaDrukarki)
        {
            XParGlob z = XParGlob.DajObiekt(CntrlXOkresy.okresFirmy.okresO, "10ConStr");
            // A missing parameter only produces an error message. The document steps below still
            // run.
            if (z == null)
            {
                OknaDialogowe.ErrorSzablon("Proszę zainstalować parametry domyślne systemu INFRA");
            }
            else
            {
                Start.UstawSrodowisko(z.tekstParam, System.Windows.Forms.Application.StartupPath);
            }
            // Type and category are set on Dokumenty before DajDokument asks for the same
            // kategoria and typDok.
            Dokumenty.SetTyp(typDok);
            Dokumenty.SetKategoria(kategoria);
            Druk obDruk = new ObInfDOK.Druk(Dokumenty.DajDokument(kategoria, typDok, nazwaDok));
            // A non-empty name turns off the printer choice and sends the job to that printer.
            // Otherwise the user is asked.
            if (!String.IsNullOrEmpty(nazwaDrukarki))
            {
                ObInfDOK.Druk.WyborDrukarki = false;
                ObInfDOK.UstawieniaDrukowaniaWorda ud = new UstawieniaDrukowaniaWorda();
                ud.Printer = nazwaDrukarki;
                ObInfDOK.Druk.UstawieniaDrukowania = ud;
            }
            else
            {
                ObInfDOK.Druk.WyborDrukarki = true;
            }
            // These settings are held on the Druk type, not on obDruk. For that reason each method
            // here sets the whole group again before use.
            ObInfDOK.Druk.PokazDokument = false;
            ObInfDOK.Druk.TylkoOdczyt = true;
            ObInfDOK.Druk.Zapamietaj = false;
            ObInfDOK.Druk.ZapamietajDokumentJako = nazwaDok;
            obDruk.DrukujBezEdycji();
        }

        #region TRANSAKCJE

        internal DataSet GetData(DataSet ds)
        {
            // The table is emptied first, so repeated calls do not pile up rows. It is then
            // refilled with all "R4" documents of nrEwid for any contract type.
            ds.Tables["KPDokPrac"].Clear();
            KPDokPrac.DajWszystkoFrmKPDOKPRACNrEwidTypUmowyTypDok(ds, nrEwid, null, "R4");
            return ds;
        }

        
        
        #region Transakcje

        /// <summary>
        /// tylko pobiera dane, nie dokonuje wydruku
        /// </summary>
        /// <param name="oknoRodzica"></param>
        /// <returns></returns>
        internal KPDokPrac NowyDok(System.Windows.Forms.IWin32Window oknoRodzica)
        {
            // Opens the payroll report window for the current employee, with downloading turned on
            // and printing turned off.
            CntrlRaportyPlacowe cr = new CntrlRaportyPlacowe(upr);
            cr.NrEwid = nrEwid;
            var Okno = new FrmRaportyPlacoweWykaz(upr, cr);
            Okno.PrzyciskPobierzWidoczny = true;
            Okno.PrzyciskDrukujWidoczny = false;
            Okno.Zaswiadczenie = true;
            var wynik = Okno.ShowDialog(oknoRodzica);
            // Any result other than OK ends here with null. No data is fetched and no document
            // window opens.
            if (wynik != System.Windows.Forms.DialogResult.OK) //jeżeli budowa danych nieudana to nie drukuj
            {
                return null;
            }

            //nowy dataset definiuje tabele i kolumny, ale nie ściąga danych -> potrzebne
            var dsWydruk = new DSRaportyPlacoweWydruk();
            // dsWyplaty and dsWydruk are the same object, so the fill below is what dsWyplaty
            // holds.
            dsWyplaty = dsWydruk;
            cr.DajDaneDoWydruku(Okno.WczytaneWarunki, dsWydruk, null, true);

            RejestrLP = Okno.WczytaneWarunki.RejestrLp.ToString();
            // Any day of month M becomes day 1 of month M+1, and the next line subtracts one day
            // to reach the last day of M. December rolls into the next year and back correctly.
            dataDo = new DateTime(Okno.WczytaneWarunki.OkresZestawieniaDo.Year, Okno.WczytaneWarunki.OkresZestawieniaDo.Month, 1).AddMonths(1);
            dataDo = dataDo.AddDays(-1);
            dataOd = Okno.WczytaneWarunki.OkresZestawieniaOd;
            syRaportu = "R4";
            nrRaportu = Okno.WczytaneWarunki.NrRaportu;
            waluta = Okno.WczytaneWarunki.SymbolWaluty;
            // An empty symbol or the balance-currency flag both lead to the balance currency of
            // the accounting period that contains dataDo.
            if (String.IsNullOrEmpty(waluta) || Okno.WczytaneWarunki.CzyWalutaBialansowa)
            {//not null waluta
                waluta = XFirmaCechy.DajWaluteBilansowa(XOkresy.DajOkresDlaDaty(dataDo, true).okresO);
            }

            if (dsWyplaty == null) return null;
            // The document window gets this controller with all the fields set above. Whatever its
            // Pokaz returns becomes the result.
            var okno = new FrmKPPlaWyplatyDokD(upr, this);
            return okno.Pokaz(oknoRodzica);
        }

        internal KPDokPrac Edycja(KPDokPrac ent, System.Windows.Forms.IWin32Window oknoRodzica)
        {
            // Opens the stored document for editing. Unless the user leaves with "Wyjdź bez
            // Zapisu" (Ignore), it stamps time and operator, saves the record and then writes the
            // edited file.
            XParGlob z = XParGlob.DajObiekt(CntrlXOkresy.okresFirmy.okresO, "10ConStr");
            if (z == null)
            {
                OknaDialogowe.ErrorSzablon("Proszę zainstalować parametry domyślne systemu INFRA");
            }
            else
            {
                Start.UstawSrodowisko(z.tekstParam, System.Windows.Forms.Application.StartupPath);
            }
            Dokumenty.SetTyp(ent.typDok);
            Dokumenty.SetKategoria(this.DajKategorie());
            Druk obDruk = new ObInfDOK.Druk(Dokumenty.DajDokument(this.DajKategorie(), ent.typDok, ent.nazwaDok));
            ObInfDOK.Druk.WyborDrukarki = true;
            ObInfDOK.Druk.PokazDokument = true;
            ObInfDOK.Druk.TylkoOdczyt = false;
            ObInfDOK.Druk.Zapamietaj = true;
            ObInfDOK.Druk.PozwolNaWyjscieBezZapamietania = true;
            ObInfDOK.Druk.ZapamietajDokumentJako = ent.nazwaDok;
            var wynikdialogu = obDruk.ShowDialog(oknoRodzica);
            if (wynikdialogu != System.Windows.Forms.DialogResult.Ignore) //przycisk Wyjdź bez Zapisu
            {
                try
                {
                    ent.dataCzas = DateTime.Now;
                    ent.oper = upr.Login;
                    ent.Modyfikuj();
                }
                catch (Exception er)
                {
                    // A failed record update is only reported. The file is still saved on the next
                    // step.
                    OknaDialogowe.ModyfikacjaNiePowiodlaSie((System.Windows.Forms.Form)null, er);
                }
                Dokumenty.ZapiszDokument(ent.nazwaDok, obDruk.NazwaDokumentyDoZapisuNaDysk);
            }
            return ent;
        }

        /// <summary>
        /// Fixed document category, shared by Edycja, Podglad and Szczegoly.
        /// </summary>
        public String DajKategorie()
        {
            String kat = "NKPDOK";
            return kat;
        }

        /// <summary>
        /// dokonuje wydruku i modyfikuje dokument bez zapisywania zmian w dowolnym momencie (podgląd)
        /// </summary>
        /// <param name="ent"></param>
        /// <param name="oknoRodzica"></param>
        /// <returns></returns>
        public KPDokPrac Podglad(KPDokPrac ent, System.Windows.Forms.IWin32Window oknoRodzica)
        {
            // Read-only preview that is not remembered. ZapiszDokument is still called afterwards,
            // with whatever disk name the Druk object reports.
            String kat = this.DajKategorie();
            XParGlob z = XParGlob.DajObiekt(CntrlXOkresy.okresFirmy.okresO, "10ConStr");
            if (z == null)
            {
                OknaDialogowe.ErrorSzablon("Proszę zainstalować parametry domyślne systemu INFRA");
            }
            else
            {
                Start.UstawSrodowisko(z.tekstParam, System.Windows.Forms.Application.StartupPath);
            }
            Dokumenty.SetTyp(ent.typDok);
            Dokumenty.SetKategoria(kat);
            Druk obDruk = new ObInfDOK.Druk(Dokumenty.DajDokument(kat, ent.typDok, ent.nazwaDok));
            ObInfDOK.Druk.WyborDrukarki = true;
            ObInfDOK.Druk.PokazDokument = true;
            ObInfDOK.Druk.TylkoOdczyt = true;
            ObInfDOK.Druk.Zapamietaj = false;
            ObInfDOK.Druk.ZapamietajDokumentJako = ent.nazwaDok;
            obDruk.ShowDialog(oknoRodzica);
            Dokumenty.ZapiszDokument(ent.nazwaDok, obDruk.NazwaDokumentyDoZapisuNaDysk);
            return ent;
        }

        /// <summary>
        /// Locks the document against editing and stamps the acceptor. The same login also goes in
        /// as the last modifier. The two DateTime.Now reads can differ by a few ticks.
        /// </summary>
        public KPDokPrac Akceptacja(KPDokPrac ent)
        {
            ent.blokadaEdycji = true;
            ent.operAkcept = upr.Login;
            ent.dataAkcept = DateTime.Now;
            ent.oper = upr.Login;
            ent.dataCzas = DateTime.Now;
            return Modyfikuj(ent);
        }
       
        internal KPDokPrac Modyfikuj(KPDokPrac ent)
        {
            ent.Modyfikuj();
            return ent;
        }

        internal KPDokPrac Szczegoly(KPDokPrac ent, System.Windows.Forms.IWin32Window oknoRodzica)
        {
            // ent must have typUmowy and dataDokumentu set, because .Value on an empty nullable
            // throws InvalidOperationException.
            var cntlSzczegoly = new CntrlKPDOKPRAC(upr, nrEwid, ent.typUmowy.Value, ent.nrUmowy, typDok, ent.dataDokumentu.Value, DajKategorie(), sySlow,RejestrLP);
            var Okno = new FrmKPDOKPRACSzczegoly(cntlSzczegoly, upr);
            return Okno.Modyfikuj(ent, oknoRodzica);
        }

        /// <summary>
        /// Removes the stored document file, then deletes the database record.
        /// </summary>
        internal void Usun(KPDokPrac ent)
        {
            XParGlob z = XParGlob.DajObiekt(CntrlXOkresy.okresFirmy.okresO, "10ConStr");
            if (z == null)
            {
                OknaDialogowe.ErrorSzablon("Proszę zainstalować parametry domyślne systemu INFRA");
            }
            else
            {
                Start.UstawSrodowisko(z.tekstParam, System.Windows.Forms.Application.StartupPath);
            }
            // The document type is set before deletion, as in the other document methods.
            Dokumenty.SetTyp(ent.typDok);
            Dokumenty.UsunDokument(ent.nazwaDok);
            ent.Usun();
        }

        #endregion
        #endregion

        #region wydruki

        /// <summary>
        /// Removes the leading zeros from each part of a '/'-separated fraction. "001/002" gives
        /// "1/2" and "010/100" gives "10/100". Once a non-zero digit has appeared in a part, later
        /// zeros in that part are kept. A part made only of zeros vanishes, so "0/0" gives "/".
        /// Parts after the second '/' share the second part's flag.
        /// </summary>
        private string PrezentacjaEtat(String etat)
        {
            string znak = "";

            bool puste = false;
            bool puste2 = false;
            int licz = 1;
            for (int i = 0; i < etat.Length; i++)
            {
                switch (etat[i])
                {
                    case '0':
                        {
                            if (licz == 1)
                            {
                                if (puste == true)
                                    znak = znak + etat[i];
                            }
                            else
                            {
                                if (puste2 == true)
                                    znak = znak + etat[i];
                            }
                            break;
                        }
                    case '/':
                        {
                            znak = znak + etat[i];
                            licz++;
                            break;
                        }
                    default:
                        {
                            if(licz==1)
                            {
                                puste=true;
                            }
                            else
                            {
                                puste2 = true;
                            }
                            znak = znak + etat[i];
                            break;
                        }
                }

            }
            return znak;
        }

        /// <summary>
        /// Work table with one row per payroll column. The primary key on LpKolumny lets Rows.Find
        /// locate a column.
        /// </summary>
        private DataTable ROBWyplatyRejestr()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("LpKolumny", typeof(System.Int16));
            dt.Columns.Add("Wyszczegolnienie", typeof(System.String));
            dt.Columns.Add("Wartosc", typeof(System.Decimal));
            dt.PrimaryKey = new System.Data.DataColumn[] { dt.Columns["LpKolumny"] };
            return dt;
        }

        private void ROBWyplatyRejestrDodaj(DataTable dt,Int32 pLpKolumny, String pWyszczegolnienie, Decimal pWartosc)
        {
            // Find returns null for an unknown key, and IndexOf(null) gives -1. A missing column
            // therefore takes the branch that adds a row with zero.
            int indeks = dt.Rows.IndexOf(dt.Rows.Find(new object[] { pLpKolumny }));
            if (indeks < 0)
            { //jeżeli nie znalazł kolumny
                DataRow Rw = dt.NewRow();
                Rw["Wyszczegolnienie"] = pWyszczegolnienie;
                Rw["Wartosc"] = 0;
                Rw["LpKolumny"] = pLpKolumny;
                dt.Rows.Add(Rw);
                indeks = dt.Rows.Count - 1;
            }
            // Adds to the running total. Rows of 100 and 50 for column 5 yield one row of 150, and
            // the description of the first row is kept.
            dt.Rows[indeks]["Wartosc"] = (Decimal)dt.Rows[indeks]["Wartosc"] + pWartosc;
        }

        #region druki

        public void KPZnaczniki_Zaswiadczenie(ObInfDOK.Druk obDruk,String pCelWydania)
        {
            obDruk.ZapamietajZnacznik("KPWCELZASW", pCelWydania);
            // Quoted slashes keep '/' as the date separator whatever the current culture is.
            obDruk.ZapamietajZnacznik("KPWOWYPLAT", dataOd.ToString("dd'/'MM'/'yyyy") + " - " + dataDo.ToString("dd'/'MM'/'yyyy"));
            obDruk.ZapamietajZnacznik("KPWLACZSR", obliczSrednieWynagrodzenie ? "średnie" : "łączne");

            DataTable dt = ROBWyplatyRejestr();
            // Counts whole months inclusively. Months 1 to 3 of one year give 0*12+2+1=3, and
            // November to February of the next year give 12-9+1=4.
            int ileMiesiacy = ((dataDo.Year - dataOd.Year) * 12) + (dataDo.Month - dataOd.Month) + 1;

            DataTable src = dsWyplaty.Tables["dane"];
            foreach (DataRow Rw in src.Rows)
            {
                // Only rows of the current employee with PoziomPracSkl "IZ" and PoziomO "N" are
                // taken.
                if (int.Parse(Rw["NrEwid"].ToString())== nrEwid && Rw["PoziomPracSkl"].ToString() == "IZ" && Rw["PoziomO"].ToString() =="N")
                {
                    decimal wartosc = (Decimal)Rw["Wartosc"];
                    if(obliczSrednieWynagrodzenie)
                    {
                        // Each row is divided before summing. The total is the sum divided by
                        // ileMiesiacy, apart from decimal rounding.
                        wartosc = wartosc / ileMiesiacy;
                    }
                    // The column description comes from the report column definition for syRaportu
                    // and nrRaportu.
                    ROBWyplatyRejestrDodaj(dt, (Int16)Rw["LpKolumny"],
                        KPRaportyKolumny.DajObiekt(syRaportu, nrRaportu, (Int16)Rw["LpKolumny"]).opisNaglowek, wartosc);
                }
            } //zestawienie kolumn rejestru wypłat

            // Sorting the view makes the markers come out in ascending column number.
            dt.DefaultView.Sort = "LpKolumny";
            foreach (DataRowView vw in dt.DefaultView)
            {
                // One KPWTWYPLAT marker per column in the form
                // "number|description|amount|currency". The amount has two decimals and the
                // current culture's group separators.
                obDruk.ZapamietajZnacznik("KPWTWYPLAT", ((Int16)vw["LpKolumny"]).ToString() + "|"
                    + vw["Wyszczegolnienie"].ToString() + "|" + ((Decimal)vw["Wartosc"]).ToString("n2")
                    + "|" + waluta);
            }
        }

        #endregion

        #endregion
    }
}
