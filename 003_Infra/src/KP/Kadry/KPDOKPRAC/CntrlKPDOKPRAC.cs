/*
 * Manages one employee's personnel documents. It lists the stored documents for a person and
 * contract, creates new documents from a chosen template, and opens, prints, accepts and deletes
 * existing ones. The working context lives in instance fields: record number, contract kind and
 * number, document type and date, dictionary symbol and category. PokazSlownik, TworzNowyDokument
 * or the full constructor set these fields, and the list query, the entry form and the marker
 * methods read them later. Creating a document takes the next journal number, builds the record in
 * memory, opens the template and fills its markers from person, contract, pay, seniority, absence
 * and company data. It then sets the static print options and stores the file, and inserts the
 * record only after the file has been stored. Nearly every marker is filled inside its own try
 * block, so a failed lookup writes an empty value instead of ending the whole document.
 */
namespace Infra.KP.Kadry.KPDOKPRAC
{
    using System;
    using Infra.Bezpieczenstwo;
    using Infra.Standardy;
    using ObInfDOK;
    using Infra.Konwersje;
    using Infra.KP.Dziedzinowa;
    using System.Data;
    using System.Collections.Generic;
    using Infra.XInfra;
    using Infra.XInfra.XKP;
    using Infra.XInfra.XKP.StrukturyDanychKP;
    using Infra.KP.Slowniki;
    using Infra.XInfra.DaneFirmy;
    using Infra.KP.Kadry.KPZATR_UC_UMOWA;
    using Infra.Formy;
    using System.Windows.Forms;
    using Infra.KP.Kadry.KPZATR.Logika;
    using Infra.Testy;
    using Infra.KP.Wspolne.Model;
    
    /* Klasa kontrolera ma za zadanie obsługiwanie modelu danych i
     * przygotowanie danych do wyświetlenia ich w oknie.
     */
    [InfraExecutable("Infra", "Wzorce dokumentów")]
    public class CntrlKPDOKPRAC : ICntrlKPDOKPRAC
    {
        //### POLA ###
        public Uprawnienia upr = null;
        /// <summary>
        /// Person's record number. Together with typUmowy and nrUmowy it identifies the contract
        /// that GetData, the entry form and the marker methods work on.
        /// </summary>
        private int nrEwid;
        /// <summary>
        /// Contract kind as a string. The marker and creation code reads its first character
        /// through typUmowy[0], so it must be non-empty before a document is built. DajKategorie
        /// maps "1", "" or null to NKPDOK and every other value to NKCDOK.
        /// </summary>
        internal string typUmowy;
        private string nrUmowy;
        /// <summary>
        /// Document type. When it is set together with dataDok, GetData and the list form switch to
        /// their filtered mode. NowyDok overwrites it with "S" or null.
        /// </summary>
        private string typDok;
        /// <summary>
        /// Document date filter. When it is null, GetData lists all documents for the contract,
        /// whatever typDok holds.
        /// </summary>
        private DateTime? dataDok;
        /// <summary>
        /// Template category produced by DajKategorie. Template lookup, Edycja and Usun read this
        /// field rather than deriving a category from the record, so it must already match the
        /// contract the record belongs to.
        /// </summary>
        private string kategoria;
        /// <summary>
        /// Dictionary symbol of the person. KPZnaczniki_KPO and KPZnaczniki_KPK return at once
        /// unless it equals XKPConst.SymbolXNagObEw. The XOSOB, KPU and KPC lookups pass it along
        /// with nrEwid.
        /// </summary>
        private string sySlow = "";

        /// <summary>
        /// Rejestr kadrowo-płacowy.
        /// </summary>
        public string RejestrLp = "";

        /// <summary>
        /// Day-month-year pattern shared by most date markers; day 5 of month 3 prints as 05-03-
        /// followed by the four-digit year. A few markers use ToShortDateString instead and so
        /// follow the current culture.
        /// </summary>
        private string DateToMagicWord_FormatString = "dd-MM-yyyy";

        #region ### KONSTRUKTORY ###
        /// <summary>
        /// Konstruktor domyślny.
        /// </summary>
        public CntrlKPDOKPRAC(Infra.Bezpieczenstwo.Uprawnienia upr)
        {
            // Only the permissions are stored. nrEwid stays 0 and the contract strings stay null,
            // so PokazSlownik, TworzNowyDokument or UstawSySlowNrEwid must run before GetData,
            // NowyDok or any marker method relies on the context.
            this.upr = upr;
        }

        public CntrlKPDOKPRAC(Uprawnienia pUpr,
                              int pNrEwid,
                              char pTypUmowy,
                              string pNrUmowy,
                              string pTypDok,
                              DateTime pDataDok,
                              string pKategoria,
                              string pSySlow,
                              string pRejestrLp)
        {
            // Fills the whole context in one step. The char contract kind becomes a one-character
            // string, so '1' is stored as "1". The category is taken exactly as passed and is not
            // derived from the kind here.
            upr = pUpr;
            nrEwid = pNrEwid;
            typUmowy = pTypUmowy.ToString();
            nrUmowy = pNrUmowy;
            typDok = pTypDok;
            dataDok = pDataDok;
            kategoria = pKategoria;
            sySlow = pSySlow;
            this.RejestrLp = pRejestrLp;
        }
        #endregion

        public void UstawSySlowNrEwid(string sySlow, int nrEwid)
        {
            // Sets only the person part of the context. Contract number and kind, document type,
            // date and category keep whatever values they had.
            this.sySlow = sySlow;
            this.nrEwid = nrEwid;
        }

        #region ### METODY STATYCZNE ###
        /// <summary>
        /// Metoda statyczna zwraca uchwyt do CntrlKPDOKPRAC.
        /// </summary>
        public static CntrlKPDOKPRAC DajUchwyt(Uprawnienia upr)
        {
            // Returns a fresh controller on each call, holding only the permissions.
            return new CntrlKPDOKPRAC(upr);
        }
        #endregion

        #region ### METODY OGÓLNE ###

        /// <summary>
        /// Menu entry for template definitions. Without the KP/DOK/DEF right it shows the refusal
        /// dialog and stops; otherwise it delegates with no owner window, and DefinujWzorce2 checks
        /// the same right again.
        /// </summary>
        [InfraExecutable("NKP", "Definicje wzorców dokumentów")]
        [InfraPerm("KP", "DOK", "DEF")]
        public void DefinujWzorce()
        {
            if (!upr.CzyUprawniony("KP", "DOK", "DEF"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }
            else
                DefinujWzorce2(null);
        }

        /// <summary>
        /// Lets the user pick a template category and type and then opens the template chooser for
        /// them. Without the right, or when the dialog returns no type, nothing else happens.
        /// </summary>
        public void DefinujWzorce2(IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("KP", "DOK", "DEF"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            FrmTypUmowy frmAICKP = new FrmTypUmowy();
            string kategoria = "";
            string typZcntr = "";
            // Both outputs start empty. An empty type after the dialog closes is treated as no
            // choice, and the method ends.
            frmAICKP.Pokaz(out kategoria, out typZcntr, null);

            if (typZcntr != "")
            {
                // Global parameter looked up by the current company period and a fixed key. The
                // same lookup and error message appear in DrukujDokument, Edycja, Podglad and
                // Usun. Only here does a missing parameter end the method before the document
                // environment is touched.
                XInfra.XParGlob par = XParGlob.DajObiekt(Infra.XInfra.CntrlXOkresy.okresFirmy.okresO, "10ConStr");
                if (par == null)
                {
                    OknaDialogowe.ErrorSzablon("Proszę zainstalować parametry domyślne systemu INFRA");
                    return;
                }
                else
                    Start.UstawSrodowisko(par.tekstParam, System.Windows.Forms.Application.StartupPath);
                // The parameter's text and the application start-up folder were passed to
                // UstawSrodowisko just before this call. The chooser then opens for the selected
                // type and category, owned by oknoRodzica.
                Start.WybierzWzorzec(typZcntr, kategoria, oknoRodzica);
            }
        }

        /// <summary>
        /// Shorthand for the modal variant of PokazSlownik.
        /// </summary>
        public void PokazSlownik(int nrEwid, string typUmowy, string nrUmowy, string typDok, DateTime? dataDok, string sySlow, TypUmowy typUmowyEnum, IWin32Window oknoRodzica)
        {
            this.PokazSlownik(true, nrEwid, typUmowy, nrUmowy, typDok, dataDok, sySlow, typUmowyEnum, oknoRodzica);

        }
        /// <summary>
        /// Metoda pokazuje okno dokumentów pracownika dla kadr/płac NKP/NKC.
        /// </summary>
        public void PokazSlownik(bool modal,
                                 int nrEwid,
                                 string typUmowy,
                                 string nrUmowy,
                                 string typDok,
                                 DateTime? dataDok,
                                 string sySlow,
                                 TypUmowy typUmowyEnum,
                                 IWin32Window oknoRodzica)
        {
            // Either the edit right or the accept right under KP/DOK/WYD is enough. With neither,
            // only the refusal dialog is shown and none of the context fields change.
            if (upr.CzyUprawniony("KP", "DOK", "WYD", "EDYCJA")
                || upr.CzyUprawniony("KP", "DOK", "WYD", "AKCEPT"))
            {
                // Stores the context for the form. The form calls back into this controller
                // (GetData, NowyDok, Edycja and others), and those methods read these fields
                // instead of taking parameters.
                this.nrEwid = nrEwid;
                this.typUmowy = typUmowy;
                this.nrUmowy = nrUmowy;
                this.typDok = typDok;
                this.dataDok = dataDok;
                this.sySlow = sySlow;

                // Category comes from the contract kind string: "1", empty or null selects NKPDOK,
                // and for example "2" selects NKCDOK.
                kategoria = this.DajKategorie(typUmowy);

                FrmKPDOKPRAC frm;
                // A document type and a date together open the form in filtered mode (true), which
                // matches the filter GetData applies. If either one is missing, the form opens in
                // unfiltered mode.
                if (!String.IsNullOrEmpty(typDok) && dataDok.HasValue)
                {
                    frm = new FrmKPDOKPRAC(this.upr, this, true, typUmowyEnum);
                }
                else
                {
                    frm = new FrmKPDOKPRAC(this.upr, this, false, typUmowyEnum);
                }
                // A modal form blocks until it closes. The non-modal form returns at once while
                // the form keeps calling into this controller and reading its current fields.
                if (modal) frm.ShowDialog(oknoRodzica);
                else frm.Show(oknoRodzica);
            }
            else
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
        }

        /// <summary>
        /// Metoda tworzy nowy dokument kadrowy.
        /// </summary>
        /// <returns>Zwraca wypełniony obiekt ENT dokumentu uzywany do zapisu dokumentu w bazie danych.</returns>

        public KPDokPrac TworzNowyDokument(int nrEwid, string typUmowy, string nrUmowy, string typDok, DateTime dataDok, string sySlow, string wzorDok, string symbolDziennika, bool drukowac, bool podglad, bool tylkoOdczyt, string nazwaDrukarki, IWin32Window oknoRodzica)
        {
            // Same permission rule as PokazSlownik. Without either right the refusal dialog is
            // shown and null is returned, which is the same null the internal method returns when
            // a preview is cancelled or the file is not stored.
            if (upr.CzyUprawniony("KP", "DOK", "WYD", "EDYCJA")
                || upr.CzyUprawniony("KP", "DOK", "WYD", "AKCEPT"))
            {
                this.nrEwid = nrEwid;
                this.typUmowy = typUmowy;
                this.nrUmowy = nrUmowy;
                this.typDok = typDok;
                this.dataDok = dataDok;
                this.sySlow = sySlow;

                kategoria = this.DajKategorie(typUmowy);
                // The internal method takes the date and type as parameters but reads nrEwid,
                // typUmowy, nrUmowy, sySlow and kategoria from the fields just set.
                return TworzNowyDokumentInternal(dataDok, typDok, wzorDok, symbolDziennika, nazwaDrukarki,
                                                 drukowac, podglad, tylkoOdczyt, oknoRodzica);
            }
            else
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            return null;
        }

        /// <summary>
        /// Hidden from completion lists. It depends on the context fields already being set,
        /// because it takes none of them as parameters; typUmowy in particular must be non-empty
        /// for typUmowy[0].
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal KPDokPrac TworzNowyDokumentInternal(
                        DateTime dataDok, string typDok,
                        string wzorDok, string symbolDziennika,
                        string nazwaDrukarki, bool drukowac, bool podglad, 
                        bool tylkoOdczyt, IWin32Window oknoRodzica)
        {
            // Next number in the given journal for this document date. It is stored in the record
            // as its position and built into the document name.
            int nrLpWDzienniku = KPDokPrac.DajNastepnyNumer(symbolDziennika, dataDok);

            // Name = journal symbol, underscore, four-digit year, underscore, and the number
            // left-padded with zeros to ten digits; symbol DZ and number 17 give
            // DZ_<year>_0000000017. The same string serves as record name, save-as name and stored
            // file name.
            string nazwaDok = symbolDziennika + "_" + dataDok.Year.ToString() + "_" + nrLpWDzienniku.ToString().PadLeft(10, '0');
            // Template record for category, type and template. Only its description is used,
            // copied into the new record; if the lookup yields null, reading opis throws before
            // any file or row is written.
            Wzorce wzo = Wzorce.DajObiekt(kategoria, typDok, wzorDok);
            // The record is only built in memory here; it reaches the database through Dopisz near
            // the end. The contract kind goes in as its first character. The creation and
            // modification stamps both take the current time, and the operator is the current
            // login.
            KPDokPrac ent = new KPDokPrac(typDok, wzorDok,
                                            nazwaDok, typUmowy[0],
                                            nrEwid, nrUmowy,
                                            dataDok.Year, symbolDziennika,
                                            nrLpWDzienniku, dataDok,
                                            DateTime.Now,
                                            null, null, null, null, null, false, "", "", wzo.opis,
                                            upr.Login, DateTime.Now);
            // Path of the template file that the print object opens and fills.
            string nazwaPliku = Wzorce.DajDokument(kategoria, typDok, wzorDok);

            // Every marker below is written into this one object before it is printed, saved or
            // shown.
            Druk obDruk = new Druk(nazwaPliku);
            // Order: person, contract, personal details, qualification lists, civil-contract
            // bills, company data, then general markers. The KPU and KPC methods receive the new
            // record; KPU reads its type and name for the certificate-number marker.
            this.KPZnaczniki_XOSOB(obDruk, dataDok);
            this.KPZnaczniki_KPU(obDruk, dataDok, ent);
            this.KPZnaczniki_KPO(obDruk);
            this.KPZnaczniki_KPK(obDruk);
            this.KPZnaczniki_KPC(obDruk, dataDok, ent);
            this.KPZnaczniki_XFC(obDruk);
            this.KPZnaczniki_ROZNE(obDruk, dataDok, typDok, nazwaPliku, nazwaDok);

            // These options are static on Druk and therefore shared by every print object. For
            // that reason each method in this class sets the ones it needs right before use.
            // Without preview no window is shown, and the document is marked for storing.
            ObInfDOK.Druk.PokazDokument = podglad;
            ObInfDOK.Druk.Zapamietaj = true;
            ObInfDOK.Druk.TylkoOdczyt = tylkoOdczyt;
            ObInfDOK.Druk.PozwolNaWyjscieBezZapamietania = true;

            // Save-as name equals the record name, which keeps the stored file and the database
            // row under the same name.
            ObInfDOK.Druk.ZapamietajDokumentJako = nazwaDok;

            // The splash screen follows the preview flag, so silent saving shows nothing.
            ObInfDOK.Druk.PokazacSplash = podglad;

            // Category and type are set on Dokumenty before the dialog or save runs, so the later
            // ZapiszDokument call works with this document's category and type.
            ObInfDOK.Dokumenty.SetKategoria(kategoria);
            ObInfDOK.Dokumenty.SetTyp(typDok);

            

            // A named printer turns the printer choice off and passes the name in the print
            // settings. With no name, the printer choice is switched on instead.
            if (!String.IsNullOrEmpty(nazwaDrukarki))
            {
                ObInfDOK.Druk.WyborDrukarki = false;
                ObInfDOK.UstawieniaDrukowaniaWorda upl = new UstawieniaDrukowaniaWorda();
                upl.Printer = nazwaDrukarki;
                ObInfDOK.Druk.UstawieniaDrukowania = upl;
            }
            else
            {
                ObInfDOK.Druk.WyborDrukarki = true;
            }

            // Without preview the file is produced without editing: printed and saved when
            // drukowac is set, only saved otherwise. With preview the filled document opens in a
            // dialog.
            if (!podglad) 
            {
                if (drukowac)
                {
                    obDruk.DrukujIZapiszBezEdycji();
                }
                else
                {
                    obDruk.ZapiszBezEdycji();
                }
            }
            else 
            {
                // Ignore is the only dialog result that drops the record. Every other result goes
                // on to storing the file and inserting the row.
                DialogResult res = obDruk.ShowDialog(oknoRodzica);
                if (res == DialogResult.Ignore)
                {
                    ent = null;
                }
            }

            // The file is stored first, and the row is inserted only when storing reports success.
            // A failed store returns null, the same as a cancelled preview, and no row is written.
            if (ent != null)
            {
                if (ObInfDOK.Dokumenty.ZapiszDokument(nazwaDok, obDruk.NazwaDokumentyDoZapisuNaDysk))
                    ent.Dopisz();
                else
                    ent = null;
            }
            return ent;
        }

        /// <summary>
        /// Prints an already stored document, found by category, type and name, without showing,
        /// editing or saving it. The static print options are reset here because earlier calls may
        /// have left them in another state.
        /// </summary>
        public void DrukujDokument(string typDok, string kategoria, string nazwaDok, string nazwaDrukarki)
        {
            XInfra.XParGlob par = XParGlob.DajObiekt(Infra.XInfra.CntrlXOkresy.okresFirmy.okresO, "10ConStr");
            if (par == null)
            {
                OknaDialogowe.ErrorSzablon("Proszę zainstalować parametry domyślne systemu INFRA");
            }
            else
                Start.UstawSrodowisko(par.tekstParam, System.Windows.Forms.Application.StartupPath);
            Dokumenty.SetTyp(typDok);
            Dokumenty.SetKategoria(kategoria);

            // The file path is resolved after type and category have been set on Dokumenty.
            Druk obDruk = new Druk(Dokumenty.DajDokument(kategoria, typDok, nazwaDok));

            if (!String.IsNullOrEmpty(nazwaDrukarki))
            {
                ObInfDOK.Druk.WyborDrukarki = false;
                ObInfDOK.UstawieniaDrukowaniaWorda upl = new UstawieniaDrukowaniaWorda();
                upl.Printer = nazwaDrukarki;
                ObInfDOK.Druk.UstawieniaDrukowania = upl;
            }
            else
            {
                ObInfDOK.Druk.WyborDrukarki = true;
            }

            // Hidden, read-only and not stored. A save-as name is still passed, but Zapamietaj is
            // false.
            ObInfDOK.Druk.PokazDokument = false;
            ObInfDOK.Druk.TylkoOdczyt = true;
            ObInfDOK.Druk.Zapamietaj = false;
            ObInfDOK.Druk.ZapamietajDokumentJako = nazwaDok;
            obDruk.DrukujBezEdycji();
        }

        /// <summary>
        /// Metoda wypełnia DataSet dokumentami pracownika.
        /// </summary>
        /// <param name="ds">DataSet docelowy</param>
        /// <returns>Wypełniony DataSet.</returns>
        internal System.Data.DataSet GetData(System.Data.DataSet ds)
        {
            // Previous rows are cleared first so repeated calls refresh the table rather than
            // append to it. The same DataSet is returned.
            ds.Tables["KPDokPrac"].Clear();
  
            // Type and date together filter by both. Otherwise every document of the person and
            // contract is loaded, regardless of typDok alone.
            if (!String.IsNullOrEmpty(typDok) && dataDok.HasValue)
            {
                KPDokPrac.DajWszystkoFrmKPDOKPRACNrEwidTypUmowyNrUmowyTypDokDataDok(ds, nrEwid, typUmowy, nrUmowy, typDok, dataDok.Value);
            }
            else
            {
                
                KPDokPrac.DajWszystkoFrmKPDOKPRACNrEwidTypUmowyNrUmowy(ds, nrEwid, typUmowy, nrUmowy);
            }
            return ds;
        }

        /// <summary>
        /// Metoda tworzy nowy projekt okna służący do wprowadzenia dokumentu.
        /// </summary>
        /// <returns></returns>
        internal KPDokPrac NowyDok(IWin32Window oknoRodzica, bool czyStaz = false)
        {
            // Overwrites the shared typDok field: "S" when czyStaz is set, otherwise null. GetData
            // filters only while typDok is non-empty, so a refresh after a call without czyStaz
            // lists all documents even if the list was filtered before.
            if (czyStaz) typDok = "S";
            else typDok = null;
            // The entry form receives the whole context, including the category, and its Pokaz
            // result is returned unchanged.
            FrmKPDOKPRACD frm = new FrmKPDOKPRACD(upr, this, nrEwid, typUmowy, nrUmowy, typDok, dataDok, kategoria);

            return frm.Pokaz(oknoRodzica);
        }

        /// <summary>
        /// Metoda uruchamia aplikację edycyjną umożliwiającą modyfikację wprowadzonego dokumentu.
        /// </summary>
        /// <param name="ent">Obiekt KPDokPrac reprezentujący obiekt bazy danych.</param>
        /// <returns></returns>
        internal KPDokPrac Edycja(KPDokPrac ent, IWin32Window oknoRodzica)
        {
            // Opens a stored document for editing. Unless the dialog returns Ignore, the record's
            // timestamp and operator are updated and saved, and the edited file is stored
            // afterwards.
            XParGlob par = XParGlob.DajObiekt(Infra.XInfra.CntrlXOkresy.okresFirmy.okresO, "10ConStr");
            if (par == null)
            {
                OknaDialogowe.ErrorSzablon("Proszę zainstalować parametry domyślne systemu INFRA");
            }
            else
                Start.UstawSrodowisko(par.tekstParam, System.Windows.Forms.Application.StartupPath);
            //*** edycja dok. ***
            Dokumenty.SetTyp(ent.typDok);
            // Uses the controller's kategoria field rather than deriving one from ent, so the
            // current context must belong to the same contract category as the record.
            Dokumenty.SetKategoria(kategoria);
            Druk obDruk = new Druk(Dokumenty.DajDokument(kategoria, ent.typDok, ent.nazwaDok));
            // Printer choice on, document shown and editable, stored under its existing name, and
            // the user may leave without storing.
            ObInfDOK.Druk.WyborDrukarki = true;
            ObInfDOK.Druk.PokazDokument = true;
            ObInfDOK.Druk.TylkoOdczyt = false;
            ObInfDOK.Druk.Zapamietaj = true;
            ObInfDOK.Druk.PozwolNaWyjscieBezZapamietania = true;

            ObInfDOK.Druk.ZapamietajDokumentJako = ent.nazwaDok;
            // Ignore skips both the record update and the file store, and the record is returned
            // unchanged.
            DialogResult res = obDruk.ShowDialog(oknoRodzica);
            if (res != DialogResult.Ignore)
            {
                // Time and operator are overwritten before Modyfikuj writes the record.
                try
                {
                    ent.dataCzas = DateTime.Now;
                    ent.oper = upr.Login;
                    ent.Modyfikuj(); // zapis do bazy danych.
                }
                catch (Exception e)
                {
                    // A failed update is reported in a dialog only; execution continues to the
                    // file store.
                    OknaDialogowe.ModyfikacjaNiePowiodlaSie(null, e);
                }
                // Runs after the try block whether or not the record update threw, and its result
                // is not checked.
                Dokumenty.ZapiszDokument(ent.nazwaDok, obDruk.NazwaDokumentyDoZapisuNaDysk);
            }
            return ent;
        }

        /// <summary>
        /// Metoda służy do wyciągnięcia kategorii dokumentów NKP lub NKC.
        /// </summary>
        /// <param name="typUmowy"></param>
        /// <returns></returns>
        public string DajKategorie(string typUmowy)
        {
            // Only "1", empty or null give NKPDOK; for example "2" gives NKCDOK.
            if (typUmowy == "1" || typUmowy == "" || typUmowy == null)
                return "NKPDOK";
            else
                return "NKCDOK";
        }
        /// <summary>
        /// Metoda wywoluje podgląd dokumentu
        /// </summary>
        /// <param name="ent">Obiekt KPDokPrac.</param>
        /// <returns></returns>
        public KPDokPrac Podglad(KPDokPrac ent, IWin32Window oknoRodzica)
        {
            // Category comes from the record's own contract kind, so a preview works regardless of
            // the current context. The kind must have a value, because .Value is read.
            string kategoria = DajKategorie(ent.typUmowy.Value.ToString());

            XParGlob par = XParGlob.DajObiekt(Infra.XInfra.CntrlXOkresy.okresFirmy.okresO, "10ConStr");
            if (par == null)
            {
                OknaDialogowe.ErrorSzablon("Proszę zainstalować parametry domyślne systemu INFRA");
            }
            else
                Start.UstawSrodowisko(par.tekstParam, System.Windows.Forms.Application.StartupPath);
            Dokumenty.SetTyp(ent.typDok);
            Dokumenty.SetKategoria(kategoria);
            Druk obDruk = new Druk(Dokumenty.DajDokument(kategoria, ent.typDok, ent.nazwaDok));
            ObInfDOK.Druk.WyborDrukarki = true;
            ObInfDOK.Druk.PokazDokument = true;
            // Read-only with no save-as. ZapiszDokument is still called after the dialog closes.
            ObInfDOK.Druk.TylkoOdczyt = true;
            ObInfDOK.Druk.Zapamietaj = false;
            ObInfDOK.Druk.ZapamietajDokumentJako = ent.nazwaDok;
            obDruk.ShowDialog(oknoRodzica);
            Dokumenty.ZapiszDokument(ent.nazwaDok, obDruk.NazwaDokumentyDoZapisuNaDysk);
            return ent;
        }
        /// <summary>
        /// Metoda pozowala na akceptacje wprowadzonego dokumentu.
        /// </summary>
        /// <param name="ent">Obiekt KPDokPrac reprezentujący obiekt bazy danych.</param>
        /// <returns></returns>
        public KPDokPrac Akceptacja(KPDokPrac ent)
        {
            // Locks the record against editing and stamps the acceptor, the operator and both
            // times with the current login and clock. It then writes the record through Modyfikuj,
            // which returns the same entity.
            ent.blokadaEdycji = true;
            ent.operAkcept = upr.Login;
            ent.dataAkcept = DateTime.Now;
            ent.oper = upr.Login;
            ent.dataCzas = DateTime.Now;
            return Modyfikuj(ent);
        }
        /// <summary>
        /// Metoda pozowala na modifikację wprowadzonego dokumentu.
        /// </summary>
        /// <param name="ent">Obiekt KPDokPrac reprezentujący obiekt bazy danych.</param>
        /// <returns></returns>
        internal KPDokPrac Modyfikuj(KPDokPrac ent)
        {
            // Writes the entity's current values to the database; exceptions propagate to the
            // caller.
            ent.Modyfikuj();
            return ent;
        }
        /// <summary>
        /// Metoda pozwala na pokazanie szczegółów dokumentu.
        /// </summary>
        /// <param name="ent">Obiekt KPDokPrac reprezentujący obiekt bazy danych.</param>
        /// <returns></returns>
        internal KPDokPrac Szczegoly(KPDokPrac ent, IWin32Window oknoRodzica)
        {
            // The details form edits the record, and its result is returned unchanged.
            FrmKPDOKPRACSzczegoly frm = new FrmKPDOKPRACSzczegoly(this, upr);
            return frm.Modyfikuj(ent, oknoRodzica);
        }
        /// <summary>
        /// Metoda pozwala na usunięcie wybranego dokumentu z bazy danych.
        /// </summary>
        /// <param name="ent">Obiekt reprezentujący obiekt bazy danych.</param> 
        internal void Usun(KPDokPrac ent)
        {
            // Deletes the stored file first and then the database row. The file lookup uses the
            // controller's kategoria field, not the record's contract kind.
            XParGlob par = XParGlob.DajObiekt(Infra.XInfra.CntrlXOkresy.okresFirmy.okresO, "10ConStr");
            if (par == null)
            {
                OknaDialogowe.ErrorSzablon("Proszę zainstalować parametry domyślne systemu INFRA");
            }
            else
                Start.UstawSrodowisko(par.tekstParam, System.Windows.Forms.Application.StartupPath);
            Dokumenty.SetTyp(ent.typDok);
            Dokumenty.SetKategoria(kategoria);
            // The file is removed before ent.Usun runs, so if the row delete throws the file is
            // already gone.
            Dokumenty.UsunDokument(ent.nazwaDok);
            ent.Usun();
        }

        /// <summary>
        /// Strips leading zeros from each part of a fraction string and keeps inner and trailing
        /// zeros. Zeros are dropped until a non-zero digit of the current part has been seen. A '/'
        /// is copied and moves on to the next part. "090/090" builds 9, 90, 90/, 90/9, 90/90, and
        /// "001/002" gives "1/2".
        /// </summary>
        private string PrezentacjaEtat(string etat)
        {
            //Etat 090/090
            //Etat 9/9
            //Etat 90/90
            //Etat 9/90
            string wynik = "";
            // Flags that the current part has shown a non-zero digit. After that, zeros in the
            // part are kept.
            bool liczba1 = false;
            bool liczba2 = false;
            int poz = 1;
            // A part made only of zeros disappears completely, so "000/000" gives "/" and an empty
            // string gives "". Any part after a second '/' follows the second part's flag.
            for (int i = 0; i < etat.Length; i++)
            {

                switch (etat[i])
                {
                    case '0':
                        if (poz == 1)
                        {
                            if (liczba1)
                                wynik = wynik + etat[i].ToString();
                        }
                        else
                        {//poz=2
                            if (liczba2)
                                wynik = wynik + etat[i].ToString();
                        }
                        break;
                    case '/':
                        wynik = wynik + etat[i].ToString();
                        poz++;
                        break;
                    default:
                        if (poz == 1)
                        {
                            liczba1 = true;
                        }
                        else
                        {
                            liczba2 = true;
                        }
                            wynik = wynik + etat[i].ToString();
                        break;
                }

            }

            return wynik;
        }
        /// <summary>
        /// Tworzy znaczniki dla dokumentu - daty, pieczątki, podpis oraz symbol dziennika.
        /// </summary>
        /// <param name="obDruk">Obiekt do wypełnienia znacznikami.</param>
        /// <param name="data">Data dokumentu.</param>
        public void KPZnaczniki_ROZNE(Druk obDruk, DateTime data, string typDok, string symbolDok, string nazwaDok)
        {
            
            // Company features are read once, outside any try block, so a failure here propagates
            // to the caller.
            XInfra.XFirmaCechy firmaCech = CntrlDaneFirmy.DajDomyslneXFirmaCechy();
            //DATABIEZ
            try
            {
                // Today's date in the shared day-month-year pattern.
                obDruk.ZapamietajZnacznik("DATABIEZ", DateTime.Today.ToString(DateToMagicWord_FormatString));
            }
            catch { obDruk.ZapamietajZnacznik("DATABIEZ", ""); }
            //DATADOK
            try
            {
                // Creation date of the stored record found by type, symbol and name. If the lookup
                // throws, returns nothing or the record has no creation date, the document date
                // passed in is used instead.
                KPDokPrac dok = KPDokPrac.DajObiekt(typDok, symbolDok, nazwaDok);
                obDruk.ZapamietajZnacznik("DATADOK", dok.dataUtworzenia.Value.ToString(DateToMagicWord_FormatString));
            }
            catch
            {
                obDruk.ZapamietajZnacznik("DATADOK", data.ToString(DateToMagicWord_FormatString));
            }
            //PIECZATKA
            try
            {
                obDruk.ZapamietajZnacznik("PIECZATKA", firmaCech.naFirmy1);
                obDruk.ZapamietajZnacznik("PIECZATKA", firmaCech.naFirmy2);
                if (firmaCech.naFirmy3 != "")
                {
                    obDruk.ZapamietajZnacznik("PIECZATKA", firmaCech.naFirmy3);
                }
                if (firmaCech.naFirmy4 != "")
                {
                    obDruk.ZapamietajZnacznik("PIECZATKA", firmaCech.naFirmy4);
                }
            }
            catch { obDruk.ZapamietajZnacznik("PIECZATKA", ""); }
            //PODPIS
            try
            {
                // Signature block as two values: a dotted line, then the caption below it.
                obDruk.ZapamietajZnacznik("PODPIS", "...........................................");
                obDruk.ZapamietajZnacznik("PODPIS", "(podpis i pieczęć)");
            }
            catch { obDruk.ZapamietajZnacznik("PODPIS", ""); }
         

            //SYDZIENNIK
            try
            {
                // Global parameter read with period 0 and a fixed key; its text becomes the
                // journal symbol marker, or empty when the lookup fails.
                XInfra.XKP.Dziedzinowa.KPParGlob par1 = XInfra.XKP.Dziedzinowa.KPParGlob.DajObiekt(0, "GFDZIENNIK");
                obDruk.ZapamietajZnacznik("SYDZIENNIK", par1.tekstParam);
            }
            catch { obDruk.ZapamietajZnacznik("SYDZIENNIK", ""); }
        }

        /// <summary>
        /// Fills company markers from the default company features, its towns and its bank
        /// accounts.
        /// </summary>
        public void KPZnaczniki_XFC(Druk obDruk)
        {
            // Znaczniki z XFC - dane firmowe

            XInfra.XFirmaCechy firmaCech = CntrlDaneFirmy.DajDomyslneXFirmaCechy();
            // The registered town feeds XFMIASTO and the postal town feeds XFADRES. Both lookups
            // run outside the try blocks.
            XInfra.XSlMiast xsmiasto = XInfra.XSlMiast.DajObiekt(firmaCech.idMiejscowosc);
            XInfra.XSlMiast xsmiasto_poczta = XInfra.XSlMiast.DajObiekt(firmaCech.idPocztaMiejsc);

            // XFMIASTO
            try
            {
                obDruk.ZapamietajZnacznik("XFMIASTO", xsmiasto.nMiasta);
            }
            catch { obDruk.ZapamietajZnacznik("XFMIASTO", ""); }
            //XFNAZWAP
            try
            {
                // Full name joins all four name lines with single spaces, so empty lines leave
                // doubled or trailing spaces.
                obDruk.ZapamietajZnacznik("XFNAZWAP", firmaCech.naFirmy1 + " " +
                    firmaCech.naFirmy2 + " " +
                    firmaCech.naFirmy3 + " " +
                    firmaCech.naFirmy4);
            }
            catch { obDruk.ZapamietajZnacznik("XFNAZWAP", ""); }
            //XFNAZWAS
            try
            {
                obDruk.ZapamietajZnacznik("XFNAZWAS", firmaCech.naSkrFirmy);
            }
            catch { obDruk.ZapamietajZnacznik("XFNAZWAS", ""); }
            //XFADRES
            try
            {
                // Format: postal code, postal town, comma, street, house number, and "/" plus the
                // flat only when a flat is set. Street S, house 4 and flat 2 give "<code> <town>,
                // S 4/2".
                obDruk.ZapamietajZnacznik("XFADRES", firmaCech.kodPoczt + " " + xsmiasto_poczta.nMiasta + ", " +
                firmaCech.ulica + " " + firmaCech.nrDomu + (firmaCech.nrLokalu != "" ? "/" + firmaCech.nrLokalu : ""));
            }
            catch { obDruk.ZapamietajZnacznik("XFADRES", ""); }

            //XFNRNIP
            try
            {
                obDruk.ZapamietajZnacznik("XFNRNIP", firmaCech.nIP);
            }
            catch { obDruk.ZapamietajZnacznik("XFNRNIP", ""); }
            //XFNRNIPUE
            try
            {
                obDruk.ZapamietajZnacznik("XFNRNIPUE", firmaCech.nIPUE);
            }
            catch { obDruk.ZapamietajZnacznik("XFNRNIPUE", ""); }
            //XFNRREGON
            try
            {
                obDruk.ZapamietajZnacznik("XFNRREGON", firmaCech.regon);
            }
            catch { obDruk.ZapamietajZnacznik("XFNRREGON", ""); }
            //XFNRKRS
            try
            {
                obDruk.ZapamietajZnacznik("XFNRKRS", firmaCech.dokRejestr);
            }
            catch { obDruk.ZapamietajZnacznik("XFNRKRS", ""); }
            //XFNRPESEL
            try
            {
                obDruk.ZapamietajZnacznik("XFNRPESEL", firmaCech.pESEL);
            }
            catch { obDruk.ZapamietajZnacznik("XFNRPESEL", ""); }

            // XFRBANKNR
            // XFRBANKNZ
            // XFRBANKNRP_PODSTAWOWY / XFRBANKNZP_PODSTAWOWY
            XKontaBankowe konto = XKontaBankowe.DajKontoDomyslne(firmaCech.sySlow, firmaCech.syPodm);
            try
            {
                obDruk.ZapamietajZnacznik("XFRBANKNR", konto.nrKonta);
            }
            catch { obDruk.ZapamietajZnacznik("XFRBANKNR", ""); }

            try
            {
                XInfra.XSlBank bank = XSlBank.DajObiekt(konto.nrBanku);
                obDruk.ZapamietajZnacznik("XFRBANKNZ", bank.nazwaSkr);
            }
            catch { obDruk.ZapamietajZnacznik("XFRBANKNZ", ""); }

            // One pair of markers per account title code in the dictionary: XFRBANKNRP_<code>
            // holds the default account number for that title, and XFRBANKNZP_<code> holds its
            // bank's short name. Each is empty when its lookup fails.
            DataSet ds = new DataSet();
            XTytulKonta.DajWszystko(ds);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // This lookup is outside the try blocks, so an exception here stops the remaining
                // titles and the method.
                XKontaBankowe konto2 = XKontaBankowe.DajKontoDomyslneKodTytuluKonta(firmaCech.sySlow,
                    firmaCech.syPodm, row["KodTytuluKonta"].ToString());
                try
                {
                    obDruk.ZapamietajZnacznik("XFRBANKNRP_" + row["KodTytuluKonta"].ToString(), konto2.nrKonta);
                }
                catch { obDruk.ZapamietajZnacznik("XFRBANKNRP_" + row["KodTytuluKonta"].ToString(), ""); }

                try
                {
                    XInfra.XSlBank bank2 = XSlBank.DajObiekt(konto2.nrBanku);
                    obDruk.ZapamietajZnacznik("XFRBANKNZP_" + row["KodTytuluKonta"].ToString(), bank2.nazwaSkr);
                }
                catch { obDruk.ZapamietajZnacznik("XFRBANKNZP_" + row["KodTytuluKonta"].ToString(), ""); }
            }
        }

        /// <summary>
        /// Tworzy znaczniki dla dokumentów umów cywilno-prawnych.
        /// </summary>
        /// <param name="obDruk">Obiekt do wypełnienia znacznikami.</param>
        /// <param name="data">Data dokumentu.</param>
        internal void KPZnaczniki_KPC(Druk obDruk, DateTime data, KPDokPrac ent)
        {
            // Fills civil-contract markers from the contract, its bills and the bill totals. Many
            // amount markers depend on sumy, built from the last bill at the document date. If
            // that bill or its totals cannot be built, sumy stays null and each of those markers
            // falls back to empty through its own catch.
            string FormatKP = DateToMagicWord_FormatString;

            /* KADROWE */
            XKOP xkop = XKOP.DajObiekt(sySlow, nrEwid);
            // Contract lookup outside any try block, with typUmowy[0] as the kind; a failure here
            // ends the method.
            KPKUPiC kpKUPiC = KPKUPiC.DajObiekt(typUmowy[0], nrEwid, nrUmowy);

            // KOP KP
            KPKHP kpKHP = KPKHP.DajObiekt(nrEwid, typUmowy[0], nrUmowy, data);

            DSKPDOKPRACZnaczniki ds = new DSKPDOKPRACZnaczniki();
            KPKUPlace.DajWszystkoNrEwidTypUmowyNrUmowyDataZmiany(nrEwid, typUmowy[0], nrUmowy, data.Date, ds);
            XSlSkPl.DajObszarSlownika(TypSlownikaSklPlac.Absencja.Symbol, ds);
            KPSlTypSkPl.DajObszarSlownika(TypSlownikaSklPlac.Absencja.Symbol, ds);

            // All bills of the contract feed the instalment date list and the settlement rows. The
            // bill valid at the document date feeds payment method, account, number and bill
            // dates.
            KPUCRachunki[] arrRachunkiDlaUmowy = KPUCRachunki.DajRachunkiDlaUmowy(kpKUPiC.nrEwid, kpKUPiC.nrUmowy, kpKUPiC.typUmowy);
            KPUCRachunki lastKpUCRachunek = KPUCRachunki.DajObiekt(kpKUPiC.nrEwid, kpKUPiC.typUmowy, kpKUPiC.nrUmowy, data);
            KP_UC_RACH_SUMY sumy = null;
            try
            {
                // Totals for the last bill. Any failure, including a missing bill or bill number,
                // is swallowed and leaves sumy null.
                sumy = new KP_UC_RACH_SUMY(this.upr, kpKUPiC, lastKpUCRachunek.nrRachunku.Value, data);
            }
            catch
            {

            }

            //brutto zus płac
            try
            {
                // Each total is printed after its Polish label with two decimals, so 123.4 prints
                // as 123.40; the decimal separator comes from the current culture.
                obDruk.ZapamietajZnacznik("UCRZUSUEPL", "Składka emerytalna płatnika = " + sumy.zusePlatnik.Value.ToString("f2"));
            }
            catch { obDruk.ZapamietajZnacznik("UCRZUSUEPL", ""); }
            //brutto zus rentowa płatnik
            try
            {
                obDruk.ZapamietajZnacznik("UCRZUSURPL", "Składka rentowa płatnika = " + sumy.zusrPlatnik.Value.ToString("f2"));
            }
            catch { obDruk.ZapamietajZnacznik("UCRZUSURPL", ""); }
            //brutto zus wypadkowa
            try
            {
                obDruk.ZapamietajZnacznik("UCRZUSUW", "Składka wypadkowa płatnika = " + sumy.zusw.Value.ToString("f2"));
            }
            catch { obDruk.ZapamietajZnacznik("UCRZUSUW", ""); }
            //brutto FEP
            try
            {
                obDruk.ZapamietajZnacznik("UCRFEP", "Składka na FEP = " + sumy.fePlatnik.Value.ToString("f2"));
            }
            catch { obDruk.ZapamietajZnacznik("UCRFEP", ""); }

            // Extra contract data supplies our own contract number and the conclusion date. If it
            // is null, both markers become empty.
            KPKUPiCDaneUmowy kpDU = KPKUPiCDaneUmowy.DajObiekt(typUmowy[0], nrEwid, nrUmowy);
            // KPNRUMNASZ
            try
            {
                obDruk.ZapamietajZnacznik("KPNRUMNASZ", kpDU.nrWlasnyUmowy);
            }
            catch { obDruk.ZapamietajZnacznik("KPNRUMNASZ", ""); }
            //brutto FP
            try
            {
                obDruk.ZapamietajZnacznik("UCRZUSFP", "Składka na F.Pracy = " + sumy.zusFP.Value.ToString("f2"));
            }
            catch { obDruk.ZapamietajZnacznik("UCRZUSFP", ""); }
            //brutto FGŚP
            try
            {
                obDruk.ZapamietajZnacznik("UCRZUSFGSP", "Składka na F.GŚP = " + sumy.zusFGSP.Value.ToString("f2"));
            }
            catch { obDruk.ZapamietajZnacznik("UCRZUSFGSP", ""); }

            // KPUDTUMOWY
            try
            {
                obDruk.ZapamietajZnacznik("KPUDTUMOWY", kpDU.dataZawarcia.Value.ToString(FormatKP));
            }
            catch { obDruk.ZapamietajZnacznik("KPUDTUMOWY", ""); }
            //KPUCPRZEDM
            try
            {
                obDruk.ZapamietajZnacznik("KPUCPRZEDM", kpKUPiC.przedmUC.Trim());
            }
            catch { obDruk.ZapamietajZnacznik("KPUCPRZEDM", ""); }

            // KPUCILERAT
            try 
            {
                string iloscRat = "";
                // Instalment text. For kind '1' no marker is written here. With an end date after
                // year 1900, one or fewer instalments give "płatne jednorazowo" and more give
                // "płatne w N ratach", so 3 gives "płatne w 3 ratach". Otherwise the text is
                // "płatne co N miesięcy" from the repeat interval.
                if (kpKUPiC.typUmowy == '1')
                {
                    iloscRat = "";
                }
                else
                {
                    if (kpKUPiC.dataUmowyDo.Year > 1900)
                    {
                        if (!(kpKUPiC.iloscRatUC > 1))
                        {
                            iloscRat = "płatne jednorazowo";
                            obDruk.ZapamietajZnacznik("KPUCILERAT", iloscRat);
                        }
                        else
                        {
                            iloscRat = kpKUPiC.iloscRatUC.ToString();
                            obDruk.ZapamietajZnacznik("KPUCILERAT", "płatne w " + iloscRat + " ratach");
                        }
                    }
                    else
                    {
                        iloscRat = "płatne co " + kpKUPiC.ilMcyPowt.ToString() + " miesięcy";
                        obDruk.ZapamietajZnacznik("KPUCILERAT", iloscRat);
                    }
                }
            }
            catch { obDruk.ZapamietajZnacznik("KPUCILERAT", ""); }
            try
            {
                // Gross total of the whole contract up to the document date. It does not use sumy,
                // so it can be filled even when the last-bill totals failed.
                obDruk.ZapamietajZnacznik("KPUCBRUTTO", KP_UC_RACH_SUMY.KP_UC_BRUTTO_SUMA(kpKUPiC, data, upr).ToString("f2"));
            }
            catch { obDruk.ZapamietajZnacznik("KPUCBRUTTO", ""); }

            // UCRATY
            try
            {
                // Short dates of every bill of the contract joined by "; ", so two bills give
                // "<date1>; <date2>". No bills give an empty list.
                string lista = "";
                foreach (KPUCRachunki rach in arrRachunkiDlaUmowy)
                {
                    if (lista != "") { lista += "; "; }
                    lista += rach.dataRachunku.Value.ToShortDateString();
                }
                obDruk.ZapamietajZnacznik("UCRATY", lista);
            }
            catch { obDruk.ZapamietajZnacznik("UCRATY", ""); }

            //Suma brutto
            try
            {
                // Gross of the last bill followed by a space and that bill's currency symbol.
                obDruk.ZapamietajZnacznik("UCRBRUTTO", "wynagrodzenie brutto = " + sumy.brutto.Value.ToString("f2")
                                                        + " " + (KPUCRachSkl.DajSymbolWalutyRachunku(lastKpUCRachunek.nrEwid,
                                                                            lastKpUCRachunek.typUmowy, lastKpUCRachunek.nrUmowy,
                                                                            lastKpUCRachunek.nrRachunku)));
            }
            catch { obDruk.ZapamietajZnacznik("UCRBRUTTO", ""); }
            //brutto zus emer
            try
            {
                obDruk.ZapamietajZnacznik("UCRZUSUE", "Składka emerytalna = " + sumy.zuse.Value.ToString("f2"));
            }
            catch { obDruk.ZapamietajZnacznik("UCRZUSUE", ""); }
            //brutto zus rentowa
            try
            {
                obDruk.ZapamietajZnacznik("UCRZUSUR", "Składka rentowa = " + sumy.zusr.Value.ToString("f2"));
            }
            catch { obDruk.ZapamietajZnacznik("UCRZUSUR", ""); }
            //brutto zus chorobowa
            try
            {
                obDruk.ZapamietajZnacznik("UCRZUSUC", "Składka chorobowa = " + sumy.zusc.Value.ToString("f2"));
            }
            catch { obDruk.ZapamietajZnacznik("UCRZUSUC", ""); }
            //KUP
            try
            {
                // With a positive cost rate, the rate and "% = " come before the amount; otherwise
                // six spaces stand in its place. Rate 20 and cost 200 give "Koszty uzyskania
                // 20.00% = 200.00".
                obDruk.ZapamietajZnacznik("UCRKUP",
                                   "Koszty uzyskania " +
                                   (sumy.stopaKUP.Value > 0M ?
                                       sumy.stopaKUP.Value.ToString("f2") + "% = " : "      ")
                                   + sumy.kup.Value.ToString("f2"));
            }
            catch { obDruk.ZapamietajZnacznik("UCRKUP", ""); }
            // dochód opodatkowany
            try
            {
                // Tax base is rounded to whole units with Math.Round's default to-even rule and
                // then printed with two decimals: 1234.5 gives 1234.00 and 1235.5 gives 1236.00.
                obDruk.ZapamietajZnacznik("UCRDOPODAT",
                                 "Podstawa podatku = " +
                                 Math.Round(sumy.doPodatku.Value, 0).ToString("f2"));
            }
            catch { obDruk.ZapamietajZnacznik("UCRDOPODAT", ""); }
            //składka UZ
            try
            {
                obDruk.ZapamietajZnacznik("UCRUZ", "Składka zdrowotna = " + sumy.uz.Value.ToString("f2"));
            }
            catch { obDruk.ZapamietajZnacznik("UCRUZ", ""); }
            // Podatek dochodowy
            try
            {
                // Tax rate and tax amount both print with two decimals, so rate 12 and tax 120
                // give "Podatek dochodowy 12.00% = 120.00".
                obDruk.ZapamietajZnacznik("UCRPODATEK",
                                   "Podatek dochodowy " + sumy.stopaPodatku.Value.ToString("f2") + "% = " +
                                   sumy.podatek.Value.ToString("f2"));
            }
            catch { obDruk.ZapamietajZnacznik("UCRPODATEK", ""); }
            // Kwota UZ do odliczenia od podatku
            try
            {
                obDruk.ZapamietajZnacznik("UCRUZODLI",
                                   "Odliczenie od podatku = "
                                   + sumy.uzOdlicz.Value.ToString("f2"));
            }
            catch { obDruk.ZapamietajZnacznik("UCRUZODLI", ""); }
            // Brutto - podatek - UZ
            try
            {
                obDruk.ZapamietajZnacznik("UCRWYPLATA",
                                    "Do wypłaty = " + sumy.doWyplaty.Value.ToString("f2"));
            }
            catch { obDruk.ZapamietajZnacznik("UCRWYPLATA", ""); }

            // Wyszczególnienie i kwota dla rachunków z dnia dokumentu
            try
            {
                // Settlement table: a header row, then label|amount rows for each bill dated
                // exactly on the document date, with the time of day included in the comparison. A
                // failing row is skipped silently; an error outside the rows adds an empty value
                // under the same marker.
                obDruk.ZapamietajZnacznik("UCRROZLICZ", "Wyszczególnienie|Kwota");
                foreach (KPUCRachunki rach in arrRachunkiDlaUmowy)
                {
                    if (data != rach.dataRachunku)
                        continue;
                    // Totals are rebuilt for each matching bill. An exception here leaves the loop
                    // through the outer catch, so later bills are not listed.
                    KP_UC_RACH_SUMY arrSum = new KP_UC_RACH_SUMY(this.upr, kpKUPiC, rach.nrRachunku.Value, rach.dataRachunku.Value);
                    // Wynagrodzenie brutto
                    try
                    {
                        obDruk.ZapamietajZnacznik("UCRROZLICZ", "Wynagrodzenie brutto =|" + arrSum.brutto.Value.ToString("f2"));
                    }
                    catch { }
                    //Składka emer
                    try
                    {
                        // The rate appears only when it is set and positive; rate 10 and amount
                        // 100 give "Składka emerytalna 10.00% =|100.00". Otherwise the label
                        // carries no rate.
                        obDruk.ZapamietajZnacznik("UCRROZLICZ", "Składka emerytalna " + (arrSum.zuseProc.HasValue && arrSum.zuseProc.Value > 0 ? arrSum.zuseProc.Value.ToString("f2") + "%" : "") + " =|" + arrSum.zuse.Value.ToString("f2"));
                    }
                    catch { }
                    //Składka rent
                    try
                    {
                        obDruk.ZapamietajZnacznik("UCRROZLICZ", "Składka rentowa " + (arrSum.zusrProc.HasValue && arrSum.zusrProc.Value > 0 ? arrSum.zusrProc.Value.ToString("f2") + "%" : "") + " =|" + arrSum.zusr.Value.ToString("f2"));
                    }
                    catch { }
                    //Składka chorob
                    try
                    {
                        obDruk.ZapamietajZnacznik("UCRROZLICZ", "Składka chorobowa " + (arrSum.zuscProc.HasValue && arrSum.zuscProc.Value > 0 ? arrSum.zuscProc.Value.ToString("f2") + "%" : "") + " =|" + arrSum.zusc.Value.ToString("f2"));
                    }
                    catch { }
                    //KUP
                    try
                    {
                        obDruk.ZapamietajZnacznik("UCRROZLICZ",
                                           "Koszty uzyskania " +
                                           (arrSum.stopaKUP.Value > 0M ?
                                               arrSum.stopaKUP.Value.ToString("f2") + "% =" : "      ")
                                           + "|" + arrSum.kup.Value.ToString("f2"));
                    }
                    catch { }
                    //Podstawa podatku - dochód opodatkowany
                    try
                    {
                        obDruk.ZapamietajZnacznik("UCRROZLICZ",
                                         "Podstawa podatku =|" +
                                         Math.Round(arrSum.doPodatku.Value, 0).ToString("f2"));
                    }
                    catch { }
                    //składka UZ
                    try
                    {
                        obDruk.ZapamietajZnacznik("UCRROZLICZ", "Składka zdrowotna " + (arrSum.uzProc.HasValue && arrSum.uzProc.Value > 0 ? arrSum.uzProc.Value.ToString("f2") + "%" : "") + " =|" + arrSum.uz.Value.ToString("f2"));
                    }
                    catch { }
                    // Kwota UZ do odliczenia od podatku
                    try
                    {
                        obDruk.ZapamietajZnacznik("UCRROZLICZ", "Odliczenie od podatku " + (arrSum.uzOdliczProc.HasValue && arrSum.uzOdliczProc.Value > 0 ? arrSum.uzOdliczProc.Value.ToString("f2") + "%" : "") + " =|" + arrSum.uzOdlicz.Value.ToString("f2"));
                    }
                    catch { }
                    // Podatek dochodowy
                    try
                    {
                        obDruk.ZapamietajZnacznik("UCRROZLICZ",
                                           "Podatek dochodowy " + arrSum.stopaPodatku.Value.ToString("f2") + "% =|" +
                                            arrSum.podatek.Value.ToString("f2"));
                    }
                    catch { }
                    // Brutto - podatek - UZ - na rękę
                    try
                    {
                        obDruk.ZapamietajZnacznik("UCRROZLICZ",
                                            "Do wypłaty =|" + arrSum.doWyplaty.Value.ToString("f2"));
                    }
                    catch { }
                }
            }
            catch { obDruk.ZapamietajZnacznik("UCRROZLICZ", ""); }
            // SPOSÓB WYPŁATY
            try
            {
                // Method 'P' prints "przelewem na konto" and any other method prints "gotówką". A
                // missing bill or method gives empty.
                obDruk.ZapamietajZnacznik("UCRSPWYPL", lastKpUCRachunek.sposobWyplaty.Value == 'P' ?
                                           "przelewem na konto" : "gotówką");
            }
            catch { obDruk.ZapamietajZnacznik("UCRSPWYPL", ""); }

            // KONTO BANKOWE
            try
            {
                // The account number is printed only for method 'P' and is empty otherwise.
                obDruk.ZapamietajZnacznik("UCRKONTOB", lastKpUCRachunek.sposobWyplaty.Value == 'P' ?
                                            lastKpUCRachunek.kontoBank : "");
            }
            catch { obDruk.ZapamietajZnacznik("UCRKONTOB", ""); }

            // NUMER RACHUNKU
            try
            {
                obDruk.ZapamietajZnacznik("UCRNRRACH", lastKpUCRachunek.nrRachunku.Value.ToString());
            }
            catch { obDruk.ZapamietajZnacznik("UCRNRRACH", ""); }
            // UCRDRACH
            try
            {
                obDruk.ZapamietajZnacznik("UCRDRACH", lastKpUCRachunek.dataRachunku.Value.ToString(DateToMagicWord_FormatString));
            }
            catch { obDruk.ZapamietajZnacznik("UCRDRACH", ""); }
            // UCRMCRACH
            try
            {
                // Month padded to two digits, a slash, then the year; month 3 gives "03/<year>".
                obDruk.ZapamietajZnacznik("UCRMCRACH", lastKpUCRachunek.dataRachunku.Value.Month.ToString().PadLeft(2, '0') + "/" + lastKpUCRachunek.dataRachunku.Value.Year.ToString());
            }
            catch { obDruk.ZapamietajZnacznik("UCRMCRACH", ""); }
            // UCRROKRACH
            try
            {
                obDruk.ZapamietajZnacznik("UCRROKRACH", lastKpUCRachunek.dataRachunku.Value.Year.ToString());
            }
            catch { obDruk.ZapamietajZnacznik("UCRROKRACH", ""); }
            //UCTYPUM
            try
            {
                String ftypu = "";
                // Kinds '2' and '3' get their contract-name wording; any other kind gives empty.
                switch (kpKUPiC.typUmowy)
                {
                    case '2':
                        ftypu = "zlecenia";
                        break;
                    case '3':
                        ftypu = "o dzieło";
                        break;
                    default:
                        ftypu = "";
                        break;
                }
                obDruk.ZapamietajZnacznik("UCTYPUM", ftypu);
            }
            catch { obDruk.ZapamietajZnacznik("UCTYPUM", ""); }
            // UCRBRUTTOS
            try
            {
                // Last bill's gross written in words, with that bill's currency.
                obDruk.ZapamietajZnacznik("UCRBRUTTOS", KwotaSlownie.DajKwoteSlownie(sumy.brutto.Value, KPUCRachSkl.DajSymbolWalutyRachunku(lastKpUCRachunek.nrEwid,
                                                                            lastKpUCRachunek.typUmowy, lastKpUCRachunek.nrUmowy,
                                                                            lastKpUCRachunek.nrRachunku)));
            }
            catch { obDruk.ZapamietajZnacznik("UCRBRUTTOS", ""); }
            // UCBRUTTOS
            try
            {
                // Contract gross total written in words, with the currency taken from the
                // contract's pay pattern rather than from a bill.
                obDruk.ZapamietajZnacznik("UCBRUTTOS", KwotaSlownie.DajKwoteSlownie(KP_UC_RACH_SUMY.KP_UC_BRUTTO_SUMA(kpKUPiC, data, upr), KPUCPlaceWzor.DajSymbolWalutyRachunku(kpKUPiC.nrEwid, kpKUPiC.typUmowy, kpKUPiC.nrUmowy)));

            }
            catch { obDruk.ZapamietajZnacznik("UCBRUTTOS", ""); }
        }

        /// <summary>
        /// Tworzy znaczniki dla dokumentu KPK.
        /// </summary>
        /// <param name="obDruk">Obiekt do wypelnienia znacznikami.</param>
        internal void KPZnaczniki_KPK(Druk obDruk)
        {
            // Qualification lists are written only for persons under XKPConst.SymbolXNagObEw; any
            // other symbol leaves these markers unwritten. Each list writes one row per record
            // with cells joined by '|', or a single row of empty cells with the same column count
            // when there are no records or the query fails.
            if (sySlow != XKPConst.SymbolXNagObEw) return;
            /* KADROWE */
            XKOP xkop = XKOP.DajObiekt(sySlow, nrEwid);
            KPKOP kp = KPKOP.DajObiekt(sySlow, nrEwid);
            string FormatKP = DateToMagicWord_FormatString;

            // Shared by all list sections. It is reset to null before each query so a failed query
            // cannot leave the previous section's rows in place.
            DataTable dataTable = null;

            // KPKJEZYKI
            try
            {
                dataTable = null;
                dataTable = KPKOPJezyki.DajKPKJEZYKI(xkop.nrEwid);
                // Two columns, language and level; the empty row is "|".
                if (dataTable.Rows.Count < 1) obDruk.ZapamietajZnacznik("KPKJEZYKI", "|");
                else
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        obDruk.ZapamietajZnacznik("KPKJEZYKI",
                            row["Nazwa"].ToString() + "|" +
                            row["Stopien"].ToString());
                    }
                }
            }
            catch { obDruk.ZapamietajZnacznik("KPKJEZYKI", "|"); }

            // KPKINWAL
            try
            {
                dataTable = null;
                dataTable = KPKOPInwal.DajKPKINWAL(xkop.nrEwid);
                if (dataTable.Rows.Count < 1) obDruk.ZapamietajZnacznik("KPKINWAL", "|||||||");
                else
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        // Eight columns: grant date, optional expiry, ruling number, degree code
                        // and name, illness code and name, and Tak or Nie. An empty expiry leaves
                        // a blank cell. A null grant date makes the conversion throw, and the
                        // catch then adds an empty row after any rows already written.
                        obDruk.ZapamietajZnacznik("KPKINWAL",
                           Convert.ToDateTime(row["DataPrzyznania"]).ToString(FormatKP) + "|" +
                           (row["DataWaznosci"] == DBNull.Value ? "" : (Convert.ToDateTime(row["DataWaznosci"]).ToString(FormatKP))) + "|" +
                           row["NrOrzeczenia"].ToString() + "|" +
                           row["StopNiepelnospr"]?.ToString() + "|" +
                           row["StopNiepelnosprNazwa"]?.ToString() + "|" +
                           row["KodSchorzenia"]?.ToString() + "|" +
                           row["KodSchorzeniaNazwa"]?.ToString() + "|" +
                           (Convert.ToBoolean(row["CzyPsychiczne"]) ? "Tak" : "Nie"));
                    }

                }
            }
            catch
            {
                obDruk.ZapamietajZnacznik("KPKINWAL", "|||||||");
            }
            // KPKKURSY
            try
            {
                dataTable = null;
                dataTable = KPKOPKursy.DajKPKKURSY(xkop.nrEwid);
                // Eleven columns, with completion and validity dates left blank when missing; the
                // empty row has ten separators.
                if (dataTable.Rows.Count < 1) obDruk.ZapamietajZnacznik("KPKKURSY", "||||||||||");
                else
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        obDruk.ZapamietajZnacznik("KPKKURSY",
                            row["KodKursu"]?.ToString() + "|" +
                            row["KodKursuNazwa"]?.ToString() + "|" +
                            Convert.ToDateTime(row["DataRozpoczecia"]).ToString(FormatKP) + "|" +
                            (row["DataUkonczenia"] == DBNull.Value ? "" : (Convert.ToDateTime(row["DataUkonczenia"]).ToString(FormatKP))) + "|" +
                            (row["DataWaznosci"] == DBNull.Value ? "" : (Convert.ToDateTime(row["DataWaznosci"]).ToString(FormatKP))) + "|" +
                            row["NrDokumentu"]?.ToString() + "|" +
                            row["KodSpecjalizacji"]?.ToString() + "|" +
                            row["KodSpecjalizacjiNazwa"]?.ToString() + "|" +
                            row["KodNastKursu"]?.ToString() + "|" +
                            row["KodNastKursuNazwa"]?.ToString() + "|" +
                            row["NazwaPodmiotu"]?.ToString());
                    }
                }
            }
            catch
            {
                obDruk.ZapamietajZnacznik("KPKKURSY", "||||||||||");
            }

            // KPKWYKSZT
            // KPKZAWODY
            try
            {
                dataTable = null;
                // One query feeds both the education and the profession lists. If it fails,
                // dataTable stays null and both sections below fall to their empty-row catch
                // blocks.
                dataTable = KPKOPWykszt.DajKPK_WYKSZT_ZAWODY(xkop.nrEwid);
            }
            catch
            {
            }

            try
            {
                if (dataTable.Rows.Count < 1) obDruk.ZapamietajZnacznik("KPKWYKSZT", "||||||||");
                else
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        // Nine columns. Flag "G" prints "Główne" and anything else prints
                        // "Równoległe"; both dates are required.
                        obDruk.ZapamietajZnacznik("KPKWYKSZT",
                          (row["GlowneRownol"].ToString() == "G" ? "Główne" : "Równoległe") + "|" +
                          row["KodWykszt"]?.ToString() + "|" +
                          row["KodWyksztNazwa"]?.ToString() + "|" +
                          Convert.ToDateTime(row["DataRozpoczecia"]).ToString(FormatKP) + "|" +
                          Convert.ToDateTime(row["DataUkonczenia"]).ToString(FormatKP) + "|" +
                          row["NazwaSzkoly"]?.ToString() + "|" +
                          row["NrSwiadectwa"]?.ToString() + "|" +
                          row["TytulNaukowy"]?.ToString() + "|" +
                          row["LataStazUrlop"].ToString());
                    }
                }
            }
            catch
            {
                obDruk.ZapamietajZnacznik("KPKWYKSZT", "||||||||");
            }

            try
            {
                // Professions are sorted by start date through a DataView copy, while the
                // education list above keeps the query's order. The row count is taken from the
                // underlying table.
                DataView dataView = new DataView(dataTable);
                dataView.Sort = "DataRozpoczecia";
                if (dataView.Table.Rows.Count < 1) obDruk.ZapamietajZnacznik("KPKZAWODY", "|||||||");
                else
                {

                    foreach (DataRow row in dataView.ToTable().Rows)
                    {
                        obDruk.ZapamietajZnacznik("KPKZAWODY",
                         row["KodZawoduWyucz"]?.ToString() + "|" +
                         row["KodZawoduNazwa"]?.ToString() + "|" +
                         row["KodSpecjalizacji"]?.ToString() + "|" +
                         row["KodSpecjalizacjiNazwa"]?.ToString() + "|" +
                         Convert.ToDateTime(row["DataRozpoczecia"]).ToString(FormatKP) + "|" +
                         Convert.ToDateTime(row["DataUkonczenia"]).ToString(FormatKP) + "|" +
                         row["NazwaSzkoly"]?.ToString() + "|" +
                         (Convert.ToBoolean(row["CzyZawodWykonywany"]) ? "Tak" : "Nie"));
                    }

                }
            }
            catch
            {
                obDruk.ZapamietajZnacznik("KPKZAWODY", "|||||||");
            }

            // KPKUPRZAW
            try
            {
                dataTable = null;
                dataTable = KPKOPUprZawod.DajKPKUPRZAWOD(xkop.nrEwid);
                // Seven columns, with a blank validity cell when it is missing; acquisition and
                // document dates are required.
                if (dataTable.Rows.Count < 1) obDruk.ZapamietajZnacznik("KPKUPRZAW", "||||||");
                else
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        obDruk.ZapamietajZnacznik("KPKUPRZAW",
                            row["KodUprZawod"]?.ToString() + "|" +
                            row["KodUprZawodNazwa"]?.ToString() + "|" +
                            Convert.ToDateTime(row["DataNabycia"]).ToString(FormatKP) + "|" +
                            (row["DataWaznosci"] == DBNull.Value ? "" : (Convert.ToDateTime(row["DataWaznosci"]).ToString(FormatKP))) + "|" +
                            row["NrDokumentu"]?.ToString() + "|" +
                            Convert.ToDateTime(row["DataDokum"]).ToString(FormatKP) + "|" +
                            row["NazwaPodmiotu"]?.ToString());
                    }
                }
            }
            catch { obDruk.ZapamietajZnacznik("KPKUPRZAW", "||||||"); }

            // KPKKARY
            try
            {
                dataTable = null;
                dataTable = KPKOPKary.DajKPKKARY(xkop.nrEwid);
                if (dataTable.Rows.Count < 1) obDruk.ZapamietajZnacznik("KPKKARY", "|||||");
                else
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        // Six columns. Kind "P" prints "Pieniężna" and other kinds print "Inna";
                        // the amount uses decimal's default formatting, so 150 prints as 150 or as
                        // stored.
                        obDruk.ZapamietajZnacznik("KPKKARY",
                            row["KodKary"]?.ToString() + "|" +
                            row["KodKaryNazwa"]?.ToString() + "|" +
                            Convert.ToDateTime(row["DataKary"]).ToString(FormatKP) + "|" +
                            (row["RodzajKary"].ToString() == "P" ? "Pieniężna" : "Inna") + "|" +
                            Convert.ToDecimal(row["Kwota"]).ToString() + "|" +
                            row["Uzasadnienie"]?.ToString());
                    }
                }
            }
            catch { obDruk.ZapamietajZnacznik("KPKKARY", "|||||"); }

            // KPKNAGR
            try
            {
                dataTable = null;
                dataTable = KPKOPNagrody.DajKPKNAGR(xkop.nrEwid);
                if (dataTable.Rows.Count < 1) obDruk.ZapamietajZnacznik("KPKNAGR", "|||||");
                else
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        // Same six-column layout and kind rule for awards.
                        obDruk.ZapamietajZnacznik("KPKNAGR",
                            row["KodNagrody"]?.ToString() + "|" +
                            row["KodNagrodyNazwa"]?.ToString() + "|" +
                            Convert.ToDateTime(row["DataNagrody"]).ToString(FormatKP) + "|" +
                            (row["RodzajNagrody"].ToString() == "P" ? "Pieniężna" : "Inna") + "|" +
                            (Convert.ToDecimal(row["Kwota"]).ToString()) + "|" +
                            row["Uzasadnienie"]?.ToString());
                    }
                }
            }
            catch { obDruk.ZapamietajZnacznik("KPKNAGR", "|||||"); }
            // KPKBAD
            try
            {
                dataTable = null;
                dataTable = KPKOPBadania.DajKPKBAD(xkop.nrEwid);
                if (dataTable.Rows.Count < 1) obDruk.ZapamietajZnacznik("KPKBAD", "||||||");
                else
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        // Seven columns; the next-examination date cell is blank when missing.
                        obDruk.ZapamietajZnacznik("KPKBAD",
                            row["KodBadania"]?.ToString() + "|" +
                            row["KodBadaniaNazwa"]?.ToString() + "|" +
                            Convert.ToDateTime(row["DataBadania"]).ToString(FormatKP) + "|" +
                            row["WynikBadania"]?.ToString() + "|" +
                            row["KodNastBad"]?.ToString() + "|" +
                            row["KodNastBadNazwa"]?.ToString() + "|" +
                            (row["DataNastBad"] == DBNull.Value ? "" : (Convert.ToDateTime(row["DataNastBad"]).ToString(FormatKP))));
                    }
                }
            }
            catch
            {
                obDruk.ZapamietajZnacznik("KPKBAD", "||||||");
            }
            // KPKBHP
            try
            {
                dataTable = null;
                dataTable = KPKOPKursBHP.DajKPKBHP(xkop.nrEwid);
                if (dataTable.Rows.Count < 1) obDruk.ZapamietajZnacznik("KPKBHP", "|||||||");
                else
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        obDruk.ZapamietajZnacznik("KPKBHP",
                            row["KodKursu"]?.ToString() + "|" +
                            row["KodKursuNazwa"]?.ToString() + "|" +
                            Convert.ToDateTime(row["DataKursu"]).ToString(FormatKP) + "|" +
                            (row["DataNastKursu"] == DBNull.Value ? "" : (Convert.ToDateTime(row["DataNastKursu"]).ToString(FormatKP))) + "|" +
                            row["KodNastKursu"]?.ToString() + "|" +
                            row["KodNastKursuNazwa"]?.ToString() + "|" +
                            row["NrSwiadectwa"]?.ToString() + "|" +
                            row["NazwaPodmiotu"]?.ToString());
                    }
                }
            }
            catch { obDruk.ZapamietajZnacznik("KPKBHP", "|||||||"); }
            // KPKPPRAC
            try
            {
                dataTable = null;
                dataTable = KPObcyPrac.DajKPKPPRAC(xkop.nrEwid);
                if (dataTable.Rows.Count < 1) obDruk.ZapamietajZnacznik("KPKPPRAC", "|||||||||");
                else
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        // Ten columns for earlier employers; missing start or end dates leave
                        // blank cells.
                        obDruk.ZapamietajZnacznik("KPKPPRAC",
                            (row["DzZatrOd"] == DBNull.Value ? "" : (Convert.ToDateTime(row["DzZatrOd"]).ToString(FormatKP))) + "|" +
                            (row["DzZatrDo"] == DBNull.Value ? "" : (Convert.ToDateTime(row["DzZatrDo"]).ToString(FormatKP))) + "|" +
                            row["NZaklad"]?.ToString() + "|" +
                            row["KodZwoln"]?.ToString() + "|" +
                            row["KodZwolnNazwa"]?.ToString() + "|" +
                            row["StPracy"]?.ToString() + "|" +
                            row["Etat"]?.ToString() + "|" +
                            row["KodZawodu"]?.ToString() + "|" +
                            row["KodZawoduNazwa"]?.ToString() + "|" +
                            row["LLMMDD"]?.ToString());
                    }

                }
            }
            catch { obDruk.ZapamietajZnacznik("KPKPPRAC", "|||||||||"); }
        }
        /// <summary>
        /// Tworzy znaczniki dla dokumentu KPO.
        /// </summary>
        /// <param name="obDruk">Obiekt do wypełnienia znacznikami.</param>
        internal void KPZnaczniki_KPO(Druk obDruk)
        {
            // Personal details, also only for the one dictionary symbol. Person and extra-data
            // lookups run outside the try blocks.
            if (sySlow != XKPConst.SymbolXNagObEw) return;
            /* KADROWE */
            XKOP xkop = XKOP.DajObiekt(sySlow, nrEwid);
            KPKOP kp = KPKOP.DajObiekt(sySlow, nrEwid);
            // Format daty
            string FormatKP = DateToMagicWord_FormatString;

            // KPONAZROD
            try
            {
                obDruk.ZapamietajZnacznik("KPONAZROD", kp.nazRodowe);
            }
            catch { obDruk.ZapamietajZnacznik("KPONAZROD", ""); }
            // KPONAZRODM
            try
            {
                obDruk.ZapamietajZnacznik("KPONAZRODM", kp.nazRodMatki);
            }
            catch { obDruk.ZapamietajZnacznik("KPONAZRODM", ""); }
            // KPOIMMATKI
            try
            {
                obDruk.ZapamietajZnacznik("KPOIMMATKI", kp.imieMatki);
            }
            catch { obDruk.ZapamietajZnacznik("KPOIMMATKI", ""); }
            // KPOIMOJCA
            try
            {
                obDruk.ZapamietajZnacznik("KPOIMOJCA", kp.imieOjca);
            }
            catch { obDruk.ZapamietajZnacznik("KPOIMOJCA", ""); }
            // KPOMURODZ
            try
            {
                obDruk.ZapamietajZnacznik("KPOMURODZ", kp.miejsceUrodz);
            }
            catch { obDruk.ZapamietajZnacznik("KPOMURODZ", ""); }
            // KPOSTANCYW
            try
            {
                KPSlRozne slownik = KPSlRozne.DajObiekt(XKPConst.KPSlRozneSymbSlowStanCywilny, kp.stanCyw);
                // Falls back from the dictionary name to the raw code, then to empty.
                obDruk.ZapamietajZnacznik("KPOSTANCYW", slownik?.nazwa ?? kp.stanCyw ?? "");
            }
            catch { obDruk.ZapamietajZnacznik("KPOSTANCYW", ""); }
            // KPONAROD
            try
            {
                // A code not found in the dictionary becomes a blank dictionary entry, so its name
                // prints empty instead of failing; the same pattern is used for professions and
                // education below.
                KPSlRozne slownik = KPSlRozne.DajObiekt(XKPConst.KPSlRozneSymbSlowNarodowosc, kp.narodowosc);
                if (slownik == null) slownik = new KPSlRozne();
                obDruk.ZapamietajZnacznik("KPONAROD", slownik.nazwa);
            }
            catch { obDruk.ZapamietajZnacznik("KPONAROD", ""); }
            // KPOOBYWKR
            try
            {
                XPanstwa panstwo = XPanstwa.DajObiekt(kp.obywKraj);
                // Citizenship prints the country code, two spaces and the country's Polish name.
                // An unknown country gives empty.
                if (panstwo == null) obDruk.ZapamietajZnacznik("KPOOBYWKR", "");
                else obDruk.ZapamietajZnacznik("KPOOBYWKR", kp.obywKraj + "  " + panstwo.naPL);
            }
            catch { obDruk.ZapamietajZnacznik("KPOOBYWKR", ""); }
            // KPOZAWWYU
            try
            {
                KPSlRozne slownik = KPSlRozne.DajObiekt(XKPConst.KPSlRozneSymbSlowKodZawodu, kp.kodZawoduWyucz);
                if (slownik == null) slownik = new KPSlRozne();
                obDruk.ZapamietajZnacznik("KPOZAWWYU", slownik.nazwa);
            }
            catch { obDruk.ZapamietajZnacznik("KPOZAWWYU", ""); }
            // KPOZAWWYK
            try
            {
                KPSlRozne slownik = KPSlRozne.DajObiekt(XKPConst.KPSlRozneSymbSlowKodZawodu, kp.kodZawoduWykon);
                if (slownik == null) slownik = new KPSlRozne();
                obDruk.ZapamietajZnacznik("KPOZAWWYK", slownik.nazwa);
            }
            catch { obDruk.ZapamietajZnacznik("KPOZAWWYK", ""); }
            // KPOWYKSZT
            try
            {
                KPSlRozne slownik = KPSlRozne.DajObiekt(XKPConst.KPSlRozneSymbSlowKodWykszt, kp.kodWykszt);
                if (slownik == null) slownik = new KPSlRozne();
                obDruk.ZapamietajZnacznik("KPOWYKSZT", slownik.nazwa);
            }
            catch { obDruk.ZapamietajZnacznik("KPOWYKSZT", ""); }
            // KPOEMRENDU
            try
            {
                // Date printed only when it is later than XKPConst.DataMinimalna; otherwise empty.
                if (XKPConst.DataMinimalna < kp.dataEmRen)
                    obDruk.ZapamietajZnacznik("KPOEMRENDU", kp.dataEmRen.ToString(FormatKP));
                else obDruk.ZapamietajZnacznik("KPOEMRENDU", "");
            }
            catch { obDruk.ZapamietajZnacznik("KPOEMRENDU", ""); }
            // KPOEMREN
            try
            {
                // 'E' gives "Emeryt", 'R' gives "Rencista", and anything else gives empty.
                obDruk.ZapamietajZnacznik("KPOEMREN", kp.emRen == 'E' ? "Emeryt" : (kp.emRen == 'R' ? "Rencista" : ""));
            }
            catch { obDruk.ZapamietajZnacznik("KPOEMREN", ""); }
            // KPOTYTUL
            try
            {
                obDruk.ZapamietajZnacznik("KPOTYTUL", kp.tytulNauk);
            }
            catch { obDruk.ZapamietajZnacznik("KPOTYTUL", ""); }
        }
        /// <summary>
        /// Tworzy znaczniki dla dokumentu KPU.
        /// </summary>
        /// <param name="obDruk">Obiekt do wypełnienia znacznikami.</param>
        /// <param name="data">Data dokumentu.</param>
        internal void KPZnaczniki_KPU(Druk obDruk, DateTime data, KPDokPrac ent)
        {
            /* KADROWE */
            XKOP xkop = XKOP.DajObiekt(sySlow, nrEwid);
            // The contract, the last history changes before the document date, the pay components
            // and the absence dictionaries are loaded outside any try block. A failure in any of
            // them stops the method.
            KPKUPiC kpKUPiC = KPKUPiC.DajObiekt(typUmowy[0], nrEwid, nrUmowy);

            // KOP KP
            KPKHP kpKHPprzd = KPKHP.DajObiektOstatniPrzedData(nrEwid, typUmowy[0], nrUmowy, data);
            // kpKHPprzd feeds working time, pay system, suspension and change dates. kpKHPprzdUA,
            // from the TylkoUA lookup, feeds place, unit, position and calendar.
            KPKHP kpKHPprzdUA = KPKHP.DajObiektOstatniPrzedDataTylkoUA(nrEwid, typUmowy[0], nrUmowy, data);
            // lista pól do płac
            DSKPDOKPRACZnaczniki ds = new DSKPDOKPRACZnaczniki();
            // Fills ds with the pay components at the document date and the absence slices of both
            // dictionaries. The KPUPLACE and absence sections below loop over these tables.
            KPKUPlace.DajWszystkoNrEwidTypUmowyNrUmowyDataZmiany(nrEwid, typUmowy[0], nrUmowy, data.Date, ds);
            XSlSkPl.DajObszarSlownika(TypSlownikaSklPlac.Absencja.Symbol, ds);
            KPSlTypSkPl.DajObszarSlownika(TypSlownikaSklPlac.Absencja.Symbol, ds);
            // lista staży dla umowy
            KPUPStaz[] arrKPUPStaz = null;
            try
            {
                // Seniority records for the contract at the document date. A failed query leaves
                // the array null.
                arrKPUPStaz = KPUPStaz.DajStazeDlaUmowy(kpKUPiC.nrEwid, kpKUPiC.typUmowy, kpKUPiC.nrUmowy, data);
            }
            catch
            {
            }            
            string dateFormat = DateToMagicWord_FormatString;
            DataTable dataTableAbs = null;
            // Contract referenced by nrUmSwiadPr. When it is null, the contract list sections show
            // only the current contract and the absence queries receive null.
            KPKUPiC umowaPierwsza = KPKUPiC.DajObiekt(kpKUPiC.typUmowy, kpKUPiC.nrEwid, kpKUPiC.nrUmSwiadPr);
            // Span for the absence and working-condition queries. Both ends default to
            // XKPConst.DataMaksymalna.
            DateTime? dataPocz = XKPConst.DataMaksymalna;
            DateTime? dataKon = XKPConst.DataMaksymalna;
            try
            {
                // After sorting the employment-contract list by start date, the span runs from the
                // first row's start to the last row's end. Contracts starting in years A < B take
                // A's start and B's end, even if A ends later.
                dataTableAbs = KPKUPiC.DajWykazUmowOPrace(kpKUPiC);
                dataTableAbs.DefaultView.Sort = "DataUmowyOd";
                dataTableAbs = dataTableAbs.DefaultView.ToTable();
                if (dataTableAbs.Rows.Count > 0)
                {
                    dataPocz = Convert.ToDateTime(dataTableAbs.Rows[0]["DataUmowyOd"]);
                    dataKon = Convert.ToDateTime(dataTableAbs.Rows[dataTableAbs.Rows.Count - 1]["DataZakoncz"]);
                    if (dataPocz == null) dataPocz = XKPConst.DataMaksymalna;
                    if (dataKon == null) dataKon = DateTime.Now;
                }
            }
            catch
            {
            }
            

            //KPUDTZATR - data zmiany, nie od początku zatr
            try
            {
                obDruk.ZapamietajZnacznik("KPUDTZATR", kpKUPiC.dataUmowyOd.ToString(dateFormat));
            }
            catch { obDruk.ZapamietajZnacznik("KPUDTZATR", ""); }
            // KPUDTZATCU - Data początkowa pierwszej umowy w ciągłości zatrudnienia
            try
            {
                // Finds the first contract in continuous employment and prints its start date. Its
                // kind is converted back to a code, and the code's first character selects the
                // contract.
                UmowaIdentyfikator idPierwszej = KPKUPiC.DajPierwszaUmoweWCiaglosci(new UmowaIdentyfikator(kpKUPiC.nrEwid, kpKUPiC.typUmowy, kpKUPiC.nrUmowy));
                KPKUPiC kPKUPiCFirst = KPKUPiC.DajObiekt(KPEnumRozszerzenia.DajKod(idPierwszej.TypUmowy)[0], idPierwszej.NrEwid, idPierwszej.NrUmowy);
                obDruk.ZapamietajZnacznik("KPUDTZATCU", kPKUPiCFirst.dataUmowyOd.ToString(dateFormat));
            }
            catch { obDruk.ZapamietajZnacznik("KPUDTZATCU", ""); }

            //KPUDTZAT1U - Data początkowa pierwszej umowy o pracę pracownika
            try
            {
                // Start of the person's first employment contract at all, regardless of
                // continuity.
                obDruk.ZapamietajZnacznik("KPUDTZAT1U", KPKUPiC.DajPierwszaDateUmowyOPracePracownika(kpKUPiC.nrEwid).ToString(dateFormat));
            }
            catch { obDruk.ZapamietajZnacznik("KPUDTZAT1U", ""); }

            // KPUDTWAZN - Aktualne do
            try
            {
                // A date at or before 1753-01-01 means "no date" (an empty column reads as DateTime.MinValue). The end date
                // falls back from dataZakoncz to dataUmowyDo, and if both are absent "nie określono" is printed.
                DateTime? za = kpKUPiC.dataZakoncz <= XKPConst.DataMinimalna ? null : (DateTime?)kpKUPiC.dataZakoncz;
                if (za == null) za = kpKUPiC.dataUmowyDo <= XKPConst.DataMinimalna ? null : (DateTime?)kpKUPiC.dataUmowyDo;
                obDruk.ZapamietajZnacznik("KPUDTWAZN", (za != null && za != DateTime.MinValue) ? za.Value.ToString(dateFormat) : "nie określono");
            }
            catch { obDruk.ZapamietajZnacznik("KPUDTWAZN", ""); }

            // KPUDTZWOLN - Do		
            try
            {
                // Prints "nadal" when the end date is at or before XKPConst.DataMinimalna;
                // otherwise it prints that date.
                obDruk.ZapamietajZnacznik("KPUDTZWOLN", (kpKUPiC.dataZakoncz <= XKPConst.DataMinimalna ? "nadal" : kpKUPiC.dataZakoncz.ToString(dateFormat)));
            }
            catch { obDruk.ZapamietajZnacznik("KPUDTZWOLN", ""); }
            // KPURUMOWY
            try
            {
                KPSlUmowy kumowy = KPSlUmowy.DajObiekt(typUmowy[0], kpKUPiC.kodUmowy);
                obDruk.ZapamietajZnacznik("KPURUMOWY", kumowy.nazwa);
            }
            catch { obDruk.ZapamietajZnacznik("KPURUMOWY", ""); }
            // KPUTUMOWY
            try
            {
                // Same fallback as KPUDTWAZN (end date, then contract to-date). The result is
                // printed after "do dnia", with "nie określono" when neither date is set.
                DateTime? dataDoUmowy;
                if (kpKUPiC.dataZakoncz <= XKPConst.DataMinimalna)
                    dataDoUmowy = null;
                else
                    dataDoUmowy = kpKUPiC.dataZakoncz;
                if (dataDoUmowy == null)
                {
                    if (kpKUPiC.dataUmowyDo <= XKPConst.DataMinimalna)
                        dataDoUmowy = null;
                    else
                        dataDoUmowy = kpKUPiC.dataUmowyDo;
                }
                obDruk.ZapamietajZnacznik("KPUTUMOWY", "do dnia " + (dataDoUmowy.HasValue ? dataDoUmowy.Value.ToString(dateFormat) : "nie określono"));
            }
            catch { obDruk.ZapamietajZnacznik("KPUTUMOWY", ""); }
            // KPURZUMOWY
            try
            {
                String nazwa;
                // Ending-reason name, plus ". " and the trimmed legal basis when both are present;
                // name N and basis B give "N. B". An unknown reason prints empty.
                KPSlZUmowy zumowy = KPSlZUmowy.DajObiektKodNrEwid(kpKUPiC.kodZakoncz, kpKUPiC.nrEwid);
                nazwa = zumowy?.nazwa ?? "";
                if (nazwa != "" && zumowy != null && zumowy.podstPrawna != null && zumowy.podstPrawna != "")
                    nazwa += ". " + zumowy.podstPrawna.Trim();
                obDruk.ZapamietajZnacznik("KPURZUMOWY", nazwa);
            }
            catch { obDruk.ZapamietajZnacznik("KPURZUMOWY", ""); }
            // KPUWYKAZ
            try
            {
                DataTable dataTable = null;
                // Without the referenced contract, or when the current contract has no end date,
                // only the current contract is listed; otherwise the whole employment-contract
                // list is used.
                if (umowaPierwsza == null || kpKUPiC.dataZakoncz <= XKPConst.DataMinimalna) dataTable = KPKUPiC.DajUmowe(kpKUPiC.typUmowy, kpKUPiC.nrEwid, kpKUPiC.nrUmowy);
                else dataTable = KPKUPiC.DajWykazUmowOPrace(kpKUPiC);
                String id = "";
                object objTemp = null;
                DateTime? dataUmowyOd;
                DateTime? dataZakoncz;
                KPSlZUmowy zumowy = null;
                KPSlUmowy kumowy = null;
                if (dataTable.Rows.Count < 1) obDruk.ZapamietajZnacznik("KPUWYKAZ", "|||");
                else
                {
                    // Each row becomes start|end|contract kind name|ending reason, with blank
                    // cells for missing dates.
                    foreach (DataRow row in dataTable.Rows)
                    {
                        id = "";
                        objTemp = row["DataUmowyOd"];

                        if (objTemp == DBNull.Value)
                            dataUmowyOd = null;
                        else
                            dataUmowyOd = Convert.ToDateTime(objTemp);

                        objTemp = row["DataZakoncz"];
                        if (objTemp == DBNull.Value) dataZakoncz = null;
                        else dataZakoncz = Convert.ToDateTime(objTemp);
                        kumowy = KPSlUmowy.DajObiekt(typUmowy[0], row["KodUmowy"].ToString());
                        objTemp = row["KodZakoncz"];
                        if (objTemp == DBNull.Value) zumowy = null;

                        zumowy = KPSlZUmowy.DajObiektKodNrEwid(objTemp.ToString(), kpKUPiC.nrEwid);



                        String nazwa = zumowy?.nazwa ?? "";
                        if (nazwa != "" && zumowy != null && zumowy.podstPrawna != null && zumowy.podstPrawna != "")
                            nazwa += ". " + zumowy.podstPrawna.Trim();
                        if (dataUmowyOd != null) id += dataUmowyOd.Value.ToString(dateFormat);
                        id += "|";
                        if (dataZakoncz != null) id += dataZakoncz.Value.ToString(dateFormat);
                        id += "|";
                        id += kumowy.nazwa;
                        id += "|";
                        id += nazwa;
                        obDruk.ZapamietajZnacznik("KPUWYKAZ", id);
                    }
                }
            }
            catch
            {
                obDruk.ZapamietajZnacznik("KPUWYKAZ", "|||");
            }
            // KPUWYPOW
            try
            {
                // Shortened-notice text plus its basis when the flag is set; empty otherwise.
                obDruk.ZapamietajZnacznik("KPUWYPOW", kpKUPiC.skOkWyp ? "Skrócono okres wypowiedzenia " + kpKUPiC.skOkWypPodst : "");
            }
            catch { obDruk.ZapamietajZnacznik("KPUWYPOW", ""); }
            // KPNRUMOWY -  Umowa o pracę nr            
            try
            {
                obDruk.ZapamietajZnacznik("KPNRUMOWY", kpKUPiC.nrUmowy);
            }
            catch { obDruk.ZapamietajZnacznik("KPNRUMOWY", ""); }
            // KPNRSWIAD - Świadectwo pracy nr 
            try
            {
                // Only a record of type "Z" prints its own name here.
                obDruk.ZapamietajZnacznik("KPNRSWIAD", ent.typDok == "Z" ? ent.nazwaDok : "");
            }
            catch { obDruk.ZapamietajZnacznik("KPNRSWIAD", ""); }
            // KPUETAT
            try
            {
                String sEtat = PrezentacjaEtat(kpKHPprzd.etat);
                // Both ends "001" print "cały etat". Otherwise the stripped fraction is followed
                // by " etatu", so "001/002" gives "1/2 etatu". A fraction that strips to nothing
                // gives empty.
                obDruk.ZapamietajZnacznik("KPUETAT", kpKHPprzd.etat.EndsWith("001") && kpKHPprzd.etat.StartsWith("001") ? "cały etat" : (sEtat == "" ? "" : sEtat + " etatu"));
            }
            catch { obDruk.ZapamietajZnacznik("KPUETAT", ""); }
            // KPUMPRACY
            try
            {
                obDruk.ZapamietajZnacznik("KPUMPRACY", kpKHPprzdUA.miejscePracy);
            }
            catch { obDruk.ZapamietajZnacznik("KPUMPRACY", ""); }
            // KPUKOMORKA
            try
            {
                obDruk.ZapamietajZnacznik("KPUKOMORKA", kpKHPprzdUA.nzKomorka);
            }
            catch { obDruk.ZapamietajZnacznik("KPUKOMORKA", ""); }
            // KPUSTANOW
            try
            {
                obDruk.ZapamietajZnacznik("KPUSTANOW", kpKHPprzdUA.nzStanowPr);
            }
            catch { obDruk.ZapamietajZnacznik("KPUSTANOW", ""); }
            // KPUKALEN
            try
            {
                obDruk.ZapamietajZnacznik("KPUKALEN", kpKHPprzdUA.nzKalendarz);
            }
            catch { obDruk.ZapamietajZnacznik("KPUKALEN", ""); }
            // KPUSYPLACY
            try
            {
                obDruk.ZapamietajZnacznik("KPUSYPLACY", kpKHPprzd.nzSysWynagr);
            }
            catch { obDruk.ZapamietajZnacznik("KPUSYPLACY", ""); }

            try
            {
                // Change date in the current culture's short date form.
                obDruk.ZapamietajZnacznik("KPUDATAZHP", kpKHPprzd.dataZmiany.ToShortDateString());
            }
            catch { obDruk.ZapamietajZnacznik("KPUDATAZHP", ""); }

            // KPUOZAWUP
            // KPUPZAWUP
            try
            {
                // Suspension period and reason are printed only for a change of type 'C'; other
                // types give empty values.
                if (kpKHPprzd.typZmiany == 'C')
                    obDruk.ZapamietajZnacznik("KPUOZAWUP", kpKHPprzd.dZawieszOd.ToString(dateFormat) + "-" + kpKHPprzd.dZawieszDo.ToString(dateFormat));
                else obDruk.ZapamietajZnacznik("KPUOZAWUP", "");
            }
            catch { obDruk.ZapamietajZnacznik("KPUOZAWUP", ""); }
            try
            {
                if (kpKHPprzd.typZmiany == 'C')
                    obDruk.ZapamietajZnacznik("KPUPZAWUP", XSlSkPl.DajObiekt(kpKHPprzd.kodZawiesz).nazwaSkr);
                else obDruk.ZapamietajZnacznik("KPUPZAWUP", "");
            }
            catch { obDruk.ZapamietajZnacznik("KPUPZAWUP", ""); }
            // KPUDTZMPL - data dokumentu zmiany
            try
            {
                obDruk.ZapamietajZnacznik("KPUDTZMPL", data.ToShortDateString());
            }
            catch { obDruk.ZapamietajZnacznik("KPUDTZMPL", ""); }
            // KPUDTZMHP - data zmiany w historii
            try
            {
                obDruk.ZapamietajZnacznik("KPUDTZMHP", kpKHPprzd.dataZmiany.ToShortDateString());
            }
            catch { obDruk.ZapamietajZnacznik("KPUDTZMHP", ""); }

            // Employment controller resolved from the container. It is used for the
            // previous-contract lookups below.
            ICntrlZatrudnienie cntrlZatrudnienie = IoC.DajObiekt<ICntrlZatrudnienie>();

            // KPUSTANPOP - poprzednie stanowisko pracy
            // KPUKORGPOP - poprzednia komórka organizacyjna
            UmowaIdentyfikator idum = new UmowaIdentyfikator(kpKUPiC.nrEwid, kpKUPiC.typUmowy, kpKUPiC.nrUmowy);
            UmowaIdentyfikator idumPoprz = cntrlZatrudnienie.DajPoprzedniaUmowe(idum);

            // After a change of type 'A', the previous position and unit are read under the same
            // contract on the day before the TylkoUA change date. Otherwise, when a previous
            // contract exists, they are read under that contract at the current contract's start,
            // but only if the first contract in continuity does not start after it. With neither
            // case, these two markers are not written.
            if (kpKHPprzd != null && kpKHPprzd.typZmiany == 'A')
            {

                var ssopech = KPKHP.DajStanowiskoPracyPracownika(idum, kpKHPprzdUA.dataZmiany.AddDays(-1));
                if (ssopech != null)
                {
                    obDruk.ZapamietajZnacznik("KPUSTANPOP", ssopech.Opis);
                }
                else
                {
                    obDruk.ZapamietajZnacznik("KPUSTANPOP", "");
                }
                var ssopec = KPKHP.DajKomorkePracownika(idum, kpKHPprzdUA.dataZmiany.AddDays(-1));
                if (ssopec != null)
                {
                    obDruk.ZapamietajZnacznik("KPUKORGPOP", ssopec.Opis);
                }
                else
                {
                    obDruk.ZapamietajZnacznik("KPUKORGPOP", "");
                }           
                              
            }
            else if (idumPoprz != null)
            {
                var idumPoprzFirst = cntrlZatrudnienie.DajPierwszaUmoweWCiaglosci(idum);
                KrotkieDaneUmowy drumPoprz = cntrlZatrudnienie.DajUmoweKrotkieDane(idumPoprz);
                KrotkieDaneUmowy drumPoprzFirst = cntrlZatrudnienie.DajUmoweKrotkieDane(idumPoprzFirst);
                if (drumPoprzFirst.DataUmowyOd <= drumPoprz.DataUmowyOd)
                {
                    var ssopech = KPKHP.DajStanowiskoPracyPracownika(idumPoprz, kpKUPiC.dataUmowyOd);
                    if (ssopech != null)
                    {
                        obDruk.ZapamietajZnacznik("KPUSTANPOP", ssopech.Opis);
                    }
                    else
                    {
                        obDruk.ZapamietajZnacznik("KPUSTANPOP", "");
                    }
                    var ssopec = KPKHP.DajKomorkePracownika(idumPoprz, kpKUPiC.dataUmowyOd);
                    if (ssopec != null)
                    {
                        obDruk.ZapamietajZnacznik("KPUKORGPOP", ssopec.Opis);
                    }
                    else
                    {
                        obDruk.ZapamietajZnacznik("KPUKORGPOP", "");
                    }
                }
                else
                {
                    obDruk.ZapamietajZnacznik("KPUSTANPOP", "");
                    obDruk.ZapamietajZnacznik("KPUKORGPOP", "");
                }
                
                
            }

            // KPUSKRWYPU
            try
            {
                // Written only for a contract with an end date. A set flag prints the trimmed
                // basis; otherwise it prints "nie".
                if (kpKUPiC.dataZakoncz != XKPConst.DataMinimalna && kpKUPiC.dataZakoncz != XKPConst.DataZerowa)
                {
                    if (kpKUPiC.skOkWyp)
                    {
                        obDruk.ZapamietajZnacznik("KPUSKRWYPU", kpKUPiC.skOkWypPodst.Trim());
                    }
                    else
                    {
                        obDruk.ZapamietajZnacznik("KPUSKRWYPU", "nie");
                    }
                }
            }
            catch { obDruk.ZapamietajZnacznik("KPUSKRWYPU", ""); }

            // Staże pracy
            bool isStazDataMtc = false;

            // One set of seniority markers per record, each marker suffixed with the seniority
            // kind number, for example KPSTLATA_2. An exception inside one record writes
            // unsuffixed empty markers and moves on to the next record.
            foreach (KPUPStaz staz in arrKPUPStaz)
            {
                try
                {
                    ROBDANESTAZ rds = new ROBDANESTAZ(staz, data);

                    XInfra.XKPSlowniki.KPStazNaglowki kpStazNaglowki = XInfra.XKPSlowniki.KPStazNaglowki.DajObiekt(staz.rodzStazu);
                    DateTime dataWymiaru;

                    // KPSTAZSKL - staż ze składnikiem
                    try
                    {
                        // A percentage row is written only when the seniority has a pay component
                        // measured as 'P'. The "###" format drops a zero, so 20 prints "20 %" and
                        // 0 prints " %". Writing one sets isStazDataMtc.
                        String skladnik = XInfra.XKPSlowniki.KPStazNaglowki.DajKodSklStazu(staz.rodzStazu);
                        XSlSkPl xsSkPlSd = XSlSkPl.DajObiekt(skladnik);
                        if (skladnik.Length > 0 && xsSkPlSd.rodzajMiaryEw == 'P')
                        {
                            obDruk.ZapamietajZnacznik("KPSTAZSKL", kpStazNaglowki.nazwaSkr + "|" + ((int)rds.robWymiarS).ToString("###") + " %");
                            isStazDataMtc = true;
                        }
                    }
                    catch
                    {
                    }

                    // Whole seniority years print under KPSTLATA_<kind>. The years for the next
                    // step print under KPSTLATAN_<kind>, or "--" when robStazNast is 99 or more.
                    KPKUPiC kpKUPiCStaz = KPKUPiC.DajObiekt(staz.typUmowy, this.nrEwid, staz.nrUmowy);
                    // KPSTLATA
                    obDruk.ZapamietajZnacznik("KPSTLATA_" + staz.rodzStazu.ToString(), ((int)rds.robStaz).ToString());
                    // KPSTLATAN
                    if (rds.robStazNast >= 99)
                        obDruk.ZapamietajZnacznik("KPSTLATAN_" + staz.rodzStazu.ToString(), "--");
                    else
                        obDruk.ZapamietajZnacznik("KPSTLATAN_" + staz.rodzStazu.ToString(), ((int)rds.robStazNast).ToString());
                    // KPSDTUPRN
                    switch (kpStazNaglowki.dzienObliczWymiaruPlace)
                    {
                        // Date of the next rise follows the kind's calculation day: '1' gives the
                        // first of the month, '2' the last day of the month, '3' the date itself,
                        // and anything else the day before. A change on the 15th gives the 1st,
                        // the month's last day, the 15th or the 14th.
                        case '1':
                            dataWymiaru = new DateTime(rds.robDataZm.Year, rds.robDataZm.Month, 1);
                            break;
                        case '2':
                            var dat = new DateTime(rds.robDataZm.Year, rds.robDataZm.Month, 1).AddMonths(1);
                            dataWymiaru = dat.AddDays(-1);
                            break;
                        case '3':
                            dataWymiaru = rds.robDataZm;
                            break;
                        default:
                            dataWymiaru = rds.robDataZm.AddDays(-1);
                            break;
                    }
                    // At robStazNast 99 or more, the next-rise date prints as "----".
                    if (rds.robStazNast >= 99)
                        obDruk.ZapamietajZnacznik("KPSDTUPRN_" + staz.rodzStazu.ToString(), "----");
                    else
                        obDruk.ZapamietajZnacznik("KPSDTUPRN_" + staz.rodzStazu.ToString(), dataWymiaru.ToString(DateToMagicWord_FormatString));
                    // KPSDTUPRB
                    switch (kpStazNaglowki.dzienObliczWymiaruPlace)
                    {
                        // Same rule for the last rise, except that with day '3' kind 3 also moves
                        // one day back.
                        case '1':
                            dataWymiaru = new DateTime(rds.robDataOstZm.Year, rds.robDataOstZm.Month, 1);
                            break;
                        case '2':
                            var dat = new DateTime(rds.robDataOstZm.Year, rds.robDataOstZm.Month, 1).AddMonths(1);
                            dataWymiaru = dat.AddDays(-1);
                            break;
                        case '3':
                            dataWymiaru = rds.robDataOstZm;
                            if (staz.rodzStazu == 3)
                            {
                                dataWymiaru = dataWymiaru.AddDays(-1);
                            }
                            break;
                        default:
                            dataWymiaru = rds.robDataOstZm.AddDays(-1);
                            break;
                    }
                    // The last rise date, then the acquired value as a whole number. The next
                    // value is dashed at robStazNast 99 or more.
                    obDruk.ZapamietajZnacznik("KPSDTUPRB_" + staz.rodzStazu.ToString(), dataWymiaru.ToString(DateToMagicWord_FormatString));
                    // KPSNABYTYB
                    obDruk.ZapamietajZnacznik("KPSNABYTYB_" + staz.rodzStazu.ToString(), ((int)rds.robWymiarS).ToString());
                    // KPSNABYTYN
                    if (rds.robStazNast >= 99)
                        obDruk.ZapamietajZnacznik("KPSNABYTYN_" + staz.rodzStazu.ToString(), "--");
                    else
                        obDruk.ZapamietajZnacznik("KPSNABYTYN_" + staz.rodzStazu.ToString(), ((int)rds.robWymiarNast).ToString());
                    // KPSTOKRESY_X
                    if (staz.rodzStazu == 5)
                    {
                        // Kind 5 first gets a row for education: the greatest years-for-leave
                        // value among main education before the date, shown as that many years
                        // with zero months and days.
                        KPKOPWykszt wyk = KPKOPWykszt.DajObiektPrzedDataMaxLataDoUrlopu(nrEwid, 'G', data);
                        if (wyk != null)
                        {
                            WymiarCzasuLMD wym = new WymiarCzasuLMD(wyk.lataStazUrlop ?? 0, 0, 0);
                            obDruk.ZapamietajZnacznik("KPSTOKRESY_" + staz.rodzStazu.ToString(), "  Staż za naukę ||" + wym);
                        }
                    }
                    // Section 1 lists counted ('T') records of this kind for the person. Contracts
                    // starting after the document date or with a different podstDodat are skipped.
                    obDruk.ZapamietajZnacznik("KPSTOKRESY_" + staz.rodzStazu.ToString(), " 1. Okresy zatrudnienia w zakładzie pracy ||");
                    var pracazal = KPUPStaz.DajStazeDlaNrEwidRodzStazu(this.nrEwid, this.typUmowy[0], staz.rodzStazu);
                    foreach (KPUPStaz item in pracazal)
                    {
                        if (item.zalicz == 'T')
                        {
                            var umowaStaz = KPKUPiC.DajObiekt(item.typUmowy, item.nrEwid, item.nrUmowy);
                            if (umowaStaz.dataUmowyOd > data)
                            {
                                continue;
                            }
                            if (kpKUPiC.podstDodat != umowaStaz.podstDodat)
                            {
                                continue;
                            }
                            var umowaStazSl = KPSlUmowy.DajObiekt(item.typUmowy, umowaStaz.kodUmowy);
                            // An unset end (year 1753) takes the contract's to-date, or else its
                            // end date. The current contract is then cut at the document date.
                            // These changes touch the in-memory item only.
                            if (item.zalOkrDo.Year == 1753)
                            {
                                if (umowaStaz.dataUmowyDo.Year > 1753)
                                {
                                    item.zalOkrDo = umowaStaz.dataUmowyDo;
                                }
                                else if (umowaStaz.dataZakoncz.Year > 1753)
                                {
                                    item.zalOkrDo = umowaStaz.dataZakoncz;
                                }
                            }
                            if (kpKUPiC.Identyfikator.Equals(umowaStaz.Identyfikator))
                                item.zalOkrDo = data;
                            WymiarCzasuLMD wym = new WymiarCzasuLMD(item.zalOkrOd, item.zalOkrDo);
                            // Row format: contract kind name | from do to | duration between the
                            // two dates, built with WymiarCzasuLMD.
                            string s1 = string.Format("{0} | {1} do {2}{3} | {4}", umowaStazSl.nazwa, item.zalOkrOd.ToString(DateToMagicWord_FormatString), item.zalOkrDo.ToString(DateToMagicWord_FormatString), umowaStaz.podstDodat != kpKUPiC.podstDodat ? "*" : "", wym);
                            // Any date still at 01-01-1753 is replaced by spaces, so an unset end
                            // shows as a blank.
                            s1 = s1.Replace("01-01-1753", "          ");
                            obDruk.ZapamietajZnacznik("KPSTOKRESY_" + staz.rodzStazu.ToString(), s1);
                        }
                    }
                    var arrStazeObcePrac = KPObcyPracStaz.DajWszystkoDlaPracIStazu(nrEwid, staz.rodzStazu);
                    if (arrStazeObcePrac.Length > 0)
                    {
                        obDruk.ZapamietajZnacznik("KPSTOKRESY_" + staz.rodzStazu.ToString(), " ||");
                        obDruk.ZapamietajZnacznik("KPSTOKRESY_" + staz.rodzStazu.ToString(), " 2. Poprzednie okresy zatrudnienia ||");
                    }
                    foreach (KPObcyPracStaz stazObcy in arrStazeObcePrac)
                    {
                        // Section 2 covers earlier employers marked 'T', where a null flag counts
                        // as 'N'. Each row shows employer | from do to | the duration field padded
                        // with zeros to eight characters, so "10203" becomes "00010203".
                        if (stazObcy.czyZalicz.GetValueOrDefault('N') == 'T')
                        {
                            KPObcyPrac opr = KPObcyPrac.DajObiekt(nrEwid, stazObcy.lpZapisu);
                            string s1 = string.Format("{0} | {1} do {2} | {3}", opr?.nZaklad ?? "", stazObcy.zaOkrOd.GetValueOrDefault().ToString(DateToMagicWord_FormatString), stazObcy.zaOkrDo.GetValueOrDefault().ToString(DateToMagicWord_FormatString), stazObcy.lLMMDD.PadLeft(8, '0'));
                            obDruk.ZapamietajZnacznik("KPSTOKRESY_" + staz.rodzStazu.ToString(), s1);
                        }
                    }
                    // Section 3 lists deducted absences, with a blank row and a heading only when
                    // there are any. Absences starting after the document date are skipped.
                    var arrStazeAbsencje = KPAbsencStaz.DajAbsencjeRodzStazuOdliczTrue(staz.rodzStazu, nrEwid);
                    if (arrStazeAbsencje.Length > 0)
                    {
                        obDruk.ZapamietajZnacznik("KPSTOKRESY_" + staz.rodzStazu.ToString(), " ||");
                        obDruk.ZapamietajZnacznik("KPSTOKRESY_" + staz.rodzStazu.ToString(), " 3. Okresy odliczone ||");
                    }
                    foreach (KPAbsencStaz abs in arrStazeAbsencje)
                    {
                        if (abs.odlOkrOd > data) continue;
                        string s1 = string.Format("{0} | {1} do {2} | {3}", XSlSkPl.DajNazweSkr(abs.kodAbsencji), abs.odlOkrOd.GetValueOrDefault().ToString(DateToMagicWord_FormatString), abs.odlOkrDo.GetValueOrDefault().ToString(DateToMagicWord_FormatString), abs.lLMMDD.PadLeft(8, '0'));
                        obDruk.ZapamietajZnacznik("KPSTOKRESY_" + staz.rodzStazu.ToString(), s1);
                    }
                }
                catch
                {
                    obDruk.ZapamietajZnacznik("KPSTLATA", "");
                    obDruk.ZapamietajZnacznik("KPSDTUPRN", "");
                    obDruk.ZapamietajZnacznik("KPSDTUPRB", "");
                    obDruk.ZapamietajZnacznik("KPSNABYTYB", "");
                    obDruk.ZapamietajZnacznik("KPSNABYTYN", "");
                }
            }
            // With no percentage row at all, a single empty two-column row is written.
            if (isStazDataMtc == false)
                obDruk.ZapamietajZnacznik("KPSTAZSKL", "|");
            // KPUHISETAT, KPUHISSTAN
            try
            {
                // Walks the history rows of each listed contract in turn and writes a row whenever
                // the working time or the position differs from the last one written. The
                // comparison carries across contracts, so a value unchanged at the start of the
                // next contract is not repeated.
                string etat = "";
                string stanow = "";
                DataTable dtar2 = null, dtar = null;
                if (umowaPierwsza == null || kpKUPiC.dataZakoncz <= XKPConst.DataMinimalna) 
                    dtar = KPKUPiC.DajUmowe(kpKUPiC.typUmowy, kpKUPiC.nrEwid, kpKUPiC.nrUmowy);
                else dtar = KPKUPiC.DajWykazUmowOPrace(kpKUPiC);
                etat = "";
                stanow = "";
                bool isUpUHisEtat = false;
                bool isUpUHisStan = false;
                foreach (DataRow row in dtar.Rows)
                {

                    // Record number parsed from text. A failure here ends the section through the
                    // outer catch.
                    dtar2 = KPKHP.DajUmowyDlaNrEwidTypUmowyNrUmowy(int.Parse(row["NrEwid"].ToString()), row["TypUmowy"].ToString(), row["NrUmowy"].ToString());
                    foreach (DataRow r1 in dtar2.Rows)
                    {
                        try
                        {
                            // The first row is written whenever its working time is non-empty,
                            // because the comparison starts from "". Each row shows the change
                            // date and the fraction rendered like KPUETAT.
                            if (r1["Etat"].ToString() != etat)
                            {
                                etat = r1["Etat"].ToString();
                                obDruk.ZapamietajZnacznik("KPUHISETAT", DateTime.Parse(r1["DataZmiany"].ToString()).ToString(dateFormat)
                                     + "|" + (etat.EndsWith("001") && etat.StartsWith("001") ? "cały etat" : (PrezentacjaEtat(etat) + " etatu")));
                                isUpUHisEtat = true;
                            }
                            if (r1["StanowPr"].ToString() != stanow)
                            {
                                stanow = r1["StanowPr"].ToString();
                                obDruk.ZapamietajZnacznik("KPUHISSTAN", DateTime.Parse(r1["DataZmiany"].ToString()).ToString(dateFormat)
                                    + "|" + r1["NzStanowPr"].ToString() + "|"
                                            + (r1["Etat"].ToString().EndsWith("001") && r1["Etat"].ToString().StartsWith("001") ? "cały etat" : (PrezentacjaEtat(r1["Etat"].ToString()) + " etatu")));
                                isUpUHisStan = true;
                            }
                        }
                        catch { }
                    }
                }
                if (isUpUHisEtat == false)
                {
                    obDruk.ZapamietajZnacznik("KPUHISETAT", "|"); //aby kasował tekst domyślny - puste miejsce jest także ujęte
                }
                if (isUpUHisStan == false)
                {
                    obDruk.ZapamietajZnacznik("KPUHISSTAN", "||"); //aby kasował tekst domyślny - puste miejsce jest także ujęte
                }

            }
            catch
            {
                obDruk.ZapamietajZnacznik("KPUHISETAT", "|");
                obDruk.ZapamietajZnacznik("KPUHISSTAN", "||");
            }

            //KPUPLACE Składnik Kategoria Wartość Waluta Procent bazowy Kwota bazowa

            bool isUPLace = false;
            // Per pay component: KPUSKLNZ_<code> holds the short name, KPUSKLOB_<code> holds the
            // "tj. percent*base" note when the base amount is positive, and a seven-column
            // KPUPLACE row is added. Percent 50 and base 4000 give "tj. 50*4000".
            foreach (DSKPDOKPRACZnaczniki.KPKUPlaceRow row in ds.KPKUPlace.Rows)
            {
                XSlSkPl skladnikKAD = XSlSkPl.DajObiekt(row.KodSkladn);
                try
                {
                    obDruk.ZapamietajZnacznik("KPUSKLNZ_" + row.KodSkladn, skladnikKAD.nazwaSkr);
                }
                catch { obDruk.ZapamietajZnacznik("KPUSKLNZ", ""); }

                try
                {
                    obDruk.ZapamietajZnacznik("KPUSKLOB_" + row.KodSkladn, row.KwotaBazowa > 0 ? "tj. " + row.ProcPodstawy.ToString() + "*" + row.KwotaBazowa.ToString() : "");
                }
                catch { obDruk.ZapamietajZnacznik("KPUSKLOB", ""); }

                try
                {
                    string s1 = skladnikKAD.nazwaSkr + "|" +
                        row.Kateg + "|" +
                        row.Wartosc.ToString() + "|" +
                        (row.Waluta == null ? "" : row.Waluta) + "|" +
                        row.ProcPodstawy.ToString() + "|" +
                        row.KwotaBazowa.ToString() + "|" +
                        (row.KwotaBazowa > 0 ? "tj. " + row.ProcPodstawy.ToString() + "*" + row.KwotaBazowa.ToString() : "");


                    obDruk.ZapamietajZnacznik("KPUPLACE", s1);

                    isUPLace = true;
                }
                catch
                {
                    obDruk.ZapamietajZnacznik("KPUPLACE", "||||||");
                }
            }
            // With no components, the row starts with "BEZ ZMIAN" after a change of type 'A' and
            // is all empty cells otherwise.
            if (isUPLace == false)
            {
                if (kpKHPprzd != null && kpKHPprzd.typZmiany == 'A')
                {
                    obDruk.ZapamietajZnacznik("KPUPLACE", "BEZ ZMIAN||||||");
                }
                else
                {
                    obDruk.ZapamietajZnacznik("KPUPLACE", "||||||");
                }
            }

            // Absencje
            DataTable dtAwrz = KPAbsenc.Daj_KPU_AWRZ(umowaPierwsza, new DateTime(dataKon.Value.Year, 1, 1), dataKon.Value);
            // dtAwrz covers the calendar year of the span's end up to that end, for the referenced
            // contract. dtOaoz covers the whole span, and dtEku holds the limits of the referenced
            // contract. These queries run outside any try block.
            DataTable dtOaoz = KPAbsenc.Daj_KPU_OAOZ(kpKUPiC.nrEwid, kpKUPiC.typUmowy, kpKUPiC.podstDodat, dataPocz.Value, dataKon.Value);
            DataTable dtEku = KPLimityAbsPrac.Daj_KPU_EKU(umowaPierwsza);
            DataRow[] wiersze;
            DataRow[] brakWierszy = new DataRow[0];
            string kodSkl = "";
            string typSkPl = "";
            // For each absence component code: days and hours used this year, limits, and the list
            // of absence periods, each marker suffixed with the trimmed code.
            foreach (DataRow row in ds.XSlSkPl.Rows)
            {
                kodSkl = "";
                kodSkl = row["KodSkl"].ToString().Trim();
                // KPUDAWRZ, KPUGAWRZ
                try
                {
                    // Only the first matching row counts. Days = working + equivalent − opening
                    // balance, floored at zero: 10 + 2 − 3 = 9, while 10 + 2 − 15 = 0. Null
                    // columns count as zero. Hours follow the same rule and print with two
                    // decimals.
                    wiersze = dtAwrz.Select("KodAbsencji='" + kodSkl + "'");
                    if (wiersze.Length < 1)
                    {
                        obDruk.ZapamietajZnacznik("KPUDAWRZ_" + kodSkl, "0");
                        obDruk.ZapamietajZnacznik("KPUGAWRZ_" + kodSkl, "0");
                    }
                    else
                    {
                        decimal dniRobocze = wiersze[0].IsNull("DniRobocze") ? 0M : Convert.ToDecimal(wiersze[0]["DniRobocze"]);
                        decimal dniEkw = wiersze[0].IsNull("DniEkw") ? 0M : Convert.ToDecimal(wiersze[0]["DniEkw"]);
                        decimal dniBO = wiersze[0].IsNull("DniBO") ? 0M : Convert.ToDecimal(wiersze[0]["DniBO"]);
                        decimal dni = dniRobocze + dniEkw >= dniBO ? dniRobocze + dniEkw - dniBO : 0M;
                        decimal godzRobocze = wiersze[0].IsNull("GodzRobocze") ? 0M : Convert.ToDecimal(wiersze[0]["GodzRobocze"]);
                        decimal godzEkw = wiersze[0].IsNull("GodzEkw") ? 0M : Convert.ToDecimal(wiersze[0]["GodzEkw"]);
                        decimal godzBO = wiersze[0].IsNull("GodzBO") ? 0M : Convert.ToDecimal(wiersze[0]["GodzBO"]);
                        decimal godz = godzRobocze + godzEkw >= godzBO ? godzRobocze + godzEkw - godzBO : 0M;
                        obDruk.ZapamietajZnacznik("KPUDAWRZ_" + kodSkl, dni.ToString());
                        obDruk.ZapamietajZnacznik("KPUGAWRZ_" + kodSkl, godz.ToString("0.00"));
                    }
                }
                catch
                {
                    obDruk.ZapamietajZnacznik("KPUDAWRZ_" + kodSkl, "");
                    obDruk.ZapamietajZnacznik("KPUGAWRZ_" + kodSkl, "");
                }
                // KPUDEKU, KPUGEKU
                try
                {
                    // A null limit table gives zeros, the same as an empty match.
                    if (dtEku == null) wiersze = brakWierszy;
                    else wiersze = dtEku.Select("KodSkl='" + kodSkl + "'");
                    if (wiersze.Length < 1)
                    {
                        obDruk.ZapamietajZnacznik("KPUDEKU_" + kodSkl, "0");
                        obDruk.ZapamietajZnacznik("KPUGEKU_" + kodSkl, "0");
                    }
                    else
                    {
                        obDruk.ZapamietajZnacznik("KPUDEKU_" + kodSkl, Convert.ToDecimal(wiersze[0]["LimitDni"]).ToString());
                        obDruk.ZapamietajZnacznik("KPUGEKU_" + kodSkl, Convert.ToDecimal(wiersze[0]["LimitGodz"]).ToString("0.00"));
                    }
                }
                catch
                {
                    obDruk.ZapamietajZnacznik("KPUDEKU_" + kodSkl, "");
                    obDruk.ZapamietajZnacznik("KPUGEKU_" + kodSkl, "");
                }
                // KPUOAOZ
                try
                {
                    // Each period prints from|to|calendar days|name; no periods give "Nie
                    // korzystał/a|||".
                    wiersze = dtOaoz.Select("KodAbsencji='" + kodSkl + "'");
                    if (wiersze.Length < 1)
                    {
                        obDruk.ZapamietajZnacznik("KPUOAOZ_" + kodSkl, "Nie korzystał/a|||");
                    }
                    else
                    {
                        foreach (DataRow r in wiersze)
                        {
                            obDruk.ZapamietajZnacznik("KPUOAOZ_" + kodSkl,
                                Convert.ToDateTime(r["DataOd"]).ToString(dateFormat) + "|" +
                                Convert.ToDateTime(r["DataDo"]).ToString(dateFormat) + "|" +
                                Convert.ToInt32(r["DniKalend"]).ToString("0") + "|" +
                                r["NazwaSkr"]?.ToString());
                        }
                    }
                }
                catch
                {
                    obDruk.ZapamietajZnacznik("KPUOAOZ_" + kodSkl, "|||");
                }
            }
            // KPUOAOZT
            foreach (DataRow row in ds.KPSlTypSkPl.Rows)
            {
                // Same period list, grouped by absence type from the second dictionary.
                typSkPl = "";
                typSkPl = row["TypSkPl"].ToString().Trim();
                try
                {
                    wiersze = dtOaoz.Select("TypSkPl='" + typSkPl + "'");
                    if (wiersze.Length < 1)
                    {
                        obDruk.ZapamietajZnacznik("KPUOAOZT_" + typSkPl, "Nie korzystał/a|||");
                    }
                    else
                    {
                        foreach (DataRow r in wiersze)
                        {
                            obDruk.ZapamietajZnacznik("KPUOAOZT_" + typSkPl,
                                Convert.ToDateTime(r["DataOd"]).ToString(dateFormat) + "|" +
                                Convert.ToDateTime(r["DataDo"]).ToString(dateFormat) + "|" +
                                Convert.ToInt32(r["DniKalend"]).ToString("0") + "|" +
                                r["NazwaSkr"]?.ToString());
                        }
                    }
                }
                catch
                {
                    obDruk.ZapamietajZnacznik("KPUOAOZT_" + typSkPl, "|||");
                }
            }
            // KPUONIESER
            try
            {
                // Absences within the span, one row each, or "Nie korzystał/a|||" when there are
                // none.
                DataTable dtNieobecnosci = KPAbsenc.Daj_KPU_ONIESER(nrEwid, kpKUPiC.podstDodat, dataPocz.Value, dataKon.Value);
                if (dtNieobecnosci.Rows.Count > 0)
                {
                    foreach (DataRow r in dtNieobecnosci.Rows)
                    {
                        obDruk.ZapamietajZnacznik("KPUONIESER",
                            Convert.ToDateTime(r["DataOd"]).ToString(dateFormat) + "|" +
                            Convert.ToDateTime(r["DataDo"]).ToString(dateFormat) + "|" +
                            r["NazwaSkr"]?.ToString() + "|" +
                            Convert.ToInt32(r["DniKalend"]).ToString("0"));
                    }
                }
                else
                {
                    obDruk.ZapamietajZnacznik("KPUONIESER", "Nie korzystał/a|||");
                }
            }
            catch
            {
                obDruk.ZapamietajZnacznik("KPUONIESER", "|||");
            }
            // KPUOSZCZWA
            try
            {
                // Special working conditions within the span, in five columns, or "Nie
                // korzystał/a||||" when there are none.
                DataTable dtWarunki = KPKOPWarunkiSzczegolne.Daj_KPU_OSZCZWA(nrEwid, dataPocz.Value, dataKon.Value);
                if (dtWarunki.Rows.Count > 0)
                {
                    foreach (DataRow r in dtWarunki.Rows)
                    {
                        obDruk.ZapamietajZnacznik("KPUOSZCZWA",
                            Convert.ToDateTime(r["OdDnia"]).ToString(dateFormat) + "|" +
                            Convert.ToDateTime(r["DoDnia"]).ToString(dateFormat) + "|" +
                            r["KodZUS"]?.ToString() + "|" +
                            r["Nazwa"]?.ToString() + "|" +
                            r["NazwaStpr"]?.ToString());
                    }
                }
                else
                {
                    obDruk.ZapamietajZnacznik("KPUOSZCZWA", "Nie korzystał/a||||");
                }
            }
            catch
            {
                obDruk.ZapamietajZnacznik("KPUOSZCZWA", "||||");
            }
            // KPUOCHNIEP
            try
            {
                // Sickness benefit periods joined by ";" as "from - to" in short date form; "brak"
                // when there are none.
                DataTable dtZasilki = KPZasChor.DajOkresy_KPUOCHNIEP(nrEwid, kpKUPiC.podstDodat, dataPocz.Value, dataKon.Value);
                if (dtZasilki.Rows.Count > 0)
                {
                    System.Text.StringBuilder okresy = new System.Text.StringBuilder();
                    foreach (DataRow r in dtZasilki.Rows)
                    {
                        if (okresy.Length > 0)
                        {
                            okresy.Append(";");
                        }
                        okresy.Append(((DateTime)r["OkrZasOd"]).ToShortDateString()).Append(" - ").Append(((DateTime)r["OkrZasDo"]).ToShortDateString());
                    }
                    obDruk.ZapamietajZnacznik("KPUOCHNIEP", okresy.ToString());
                }
                else
                {
                    obDruk.ZapamietajZnacznik("KPUOCHNIEP", "brak");
                }
            }
            catch
            {
                obDruk.ZapamietajZnacznik("KPUOCHNIEP", "");
            }
            // KPURLOPNZW, KPUDAKWRZ, KPUDAKWRZT
            if (kpKUPiC.dataZakoncz != XKPConst.DataMinimalna && kpKUPiC.dataZakoncz != XKPConst.DataZerowa)
            {
                // Leave used in the contract's end year (mode 'Z', type "W") prints as "N dni,
                // tj.H godz.". Calendar-day totals per code and per type follow. Without an end
                // date only KPURLOPNZW is cleared.
                DniGodzRobocze urlopWykorzystany = KPAbsenc.DajSumeDniGodzRoboczhychDlaNrEwidTrybUdzieleniaTypAbs(nrEwid, kpKUPiC.podstDodat, 'Z', "W", kpKUPiC.dataZakoncz.Year);
                obDruk.ZapamietajZnacznik("KPURLOPNZW", urlopWykorzystany.DniRobocze.ToString() + " dni, tj." + urlopWykorzystany.GodzinyRobocze.InfraSqlHM.ToString() + " godz.");
                foreach (DSKPDOKPRACZnaczniki.XSlSkPlRow row in ds.XSlSkPl.Rows)
                {
                    kodSkl = row.KodSkl.Trim();
                    try
                    {
                        int dniKalend = KPAbsenc.DajSumeDniKalendDlaNrEwidTrybUdzieleniaKodAbs(nrEwid, kpKUPiC.podstDodat, kodSkl, kpKUPiC.dataZakoncz);
                        obDruk.ZapamietajZnacznik("KPUDAKWRZ_" + kodSkl, dniKalend.ToString() + " dni");
                    }
                    catch
                    {
                        obDruk.ZapamietajZnacznik("KPUDAKWRZ_" + kodSkl, "");
                    }
                }
                foreach (DSKPDOKPRACZnaczniki.KPSlTypSkPlRow row in ds.KPSlTypSkPl.Rows)
                {
                    typSkPl = row.TypSkPl.Trim();
                    try
                    {
                        int dniKalend = KPAbsenc.DajSumeDniKalendDlaNrEwidTrybUdzieleniaTypAbs(nrEwid, kpKUPiC.podstDodat, typSkPl, kpKUPiC.dataZakoncz);
                        obDruk.ZapamietajZnacznik("KPUDAKWRZT_" + typSkPl, dniKalend.ToString() + " dni");
                    }
                    catch
                    {
                        obDruk.ZapamietajZnacznik("KPUDAKWRZT_" + typSkPl, "");
                    }
                }
            }
            else
            {
                obDruk.ZapamietajZnacznik("KPURLOPNZW", "");
            }
        }

        /// <summary>
        /// Tworzy znaczniki dla dokumentu XOSOB.
        /// </summary>
        /// <param name="obDruk">Obiekt do wypełnienia znacznikami.</param>
        /// <param name="data">Data dokumentu.</param>
        public void KPZnaczniki_XOSOB(Druk obDruk, DateTime data)
        {
            // The person and the four address towns (adSt and adK, each with its post office) are
            // looked up outside the try blocks, so a missing person stops the method.
            XKOP xkop = XKOP.DajObiekt(sySlow, nrEwid);
            XInfra.XSlMiast gmData = XInfra.XSlMiast.DajObiekt(xkop.adStNrMiasta);
            XInfra.XSlMiast gmPocztaData = XInfra.XSlMiast.DajObiekt(xkop.adStNrPoczta);
            XInfra.XSlMiast gmTemObieData = XInfra.XSlMiast.DajObiekt(xkop.adKNrMiasta);
            XInfra.XSlMiast gmTemObiePocztaData = XInfra.XSlMiast.DajObiekt(xkop.adNrKPoczta);
            string dateFormat = DateToMagicWord_FormatString;
            XInfra.XSlUS usD = null;
            XInfra.XSlMiast gmDataUS = null;
            // Tax office and its town. A failure leaves them null, which later empties XOSOBUS
            // through its catch.
            try
            {
                usD = XInfra.XSlUS.DajObiekt(xkop.nrUS);
                gmDataUS = XInfra.XSlMiast.DajObiekt(usD.nrMiasta.Value);
            }
            catch
            {
            }

            // XOSOBA, XOSOBPLEC
            try
            {
                // The sex symbol picks the salutation and label; an unknown symbol gives empty
                // values.
                if (xkop.plec == Plec.Kobieta.Symbol)
                {
                    obDruk.ZapamietajZnacznik("XOSOBA", "Pani");
                    obDruk.ZapamietajZnacznik("XOSOBPLEC", Plec.Kobieta.Opis);
                }
                else if (xkop.plec == Plec.Mezczyzna.Symbol)
                {
                    obDruk.ZapamietajZnacznik("XOSOBA", "Pan");
                    obDruk.ZapamietajZnacznik("XOSOBPLEC", Plec.Mezczyzna.Opis);
                }
                else
                {
                    obDruk.ZapamietajZnacznik("XOSOBA", "");
                    obDruk.ZapamietajZnacznik("XOSOBPLEC", "");
                }
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBA", ""); }
            // XOSOBNAZ
            try
            {
                obDruk.ZapamietajZnacznik("XOSOBNAZ", xkop.nazwisko);
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBNAZ", ""); }
            // XOSOBIM1
            try
            {
                obDruk.ZapamietajZnacznik("XOSOBIM1", xkop.imie1);
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBIM1", ""); }
            // XOSOBIM2
            try
            {
                obDruk.ZapamietajZnacznik("XOSOBIM2", xkop.imie2);
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBIM2", ""); }
            // XOSOBNAZIM
            try
            {
                // Surname and names are trimmed and joined, then trimmed again so a missing second
                // name leaves no trailing space: "X", "Y", "" gives "X Y".
                obDruk.ZapamietajZnacznik("XOSOBNAZIM",
                    (xkop.nazwisko.Trim() + " " +
                    xkop.imie1.Trim() + " " +
                    xkop.imie2.Trim()).Trim());
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBNAZIM", ""); }
            // XOSOBNASK
            try
            {
                obDruk.ZapamietajZnacznik("XOSOBNASK", xkop.nazwaSkr);
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBNASK", ""); }
            // XOSOBNIP
            try
            {
                obDruk.ZapamietajZnacznik("XOSOBNIP", xkop.nIP);
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBNIP", ""); }
            // XOSOBPESEL
            try
            {
                obDruk.ZapamietajZnacznik("XOSOBPESEL", xkop.pESEL);
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBPESEL", ""); }
            // XOSOBADSM
            try
            {
                obDruk.ZapamietajZnacznik("XOSOBADSM", gmData.nMiasta);
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBADSM", ""); }
            // XOSOBADSMP
            try
            {
                // Postal line: code and post-office town. The locality follows on its own line
                // only when it differs from the post-office town. The last line is street, house
                // and "/flat" when set.
                obDruk.ZapamietajZnacznik("XOSOBADSMP", xkop.adStKod + " " + gmPocztaData.nMiasta + (gmPocztaData.nMiasta == gmData.nMiasta ? "" : "\n" + gmData.nMiasta) + "\n" +
                   xkop.adStUlica + " " + xkop.adStNrDomu + (xkop.adStNrMiesz.Length == 0 ? "" : "/" + xkop.adStNrMiesz));
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBADSMP", ""); }
            // XOSOBADSU
            try
            {
                obDruk.ZapamietajZnacznik("XOSOBADSU", xkop.adStUlica + " " + xkop.adStNrDomu + (xkop.adStNrMiesz == "" ? "" : "/" + xkop.adStNrMiesz));
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBADSU", ""); }
            // XOSOBADKM
            try
            {
                obDruk.ZapamietajZnacznik("XOSOBADKM", gmTemObieData.nMiasta);
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBADKM", ""); }
            // XOSOBADKMP
            try
            {
                obDruk.ZapamietajZnacznik("XOSOBADKMP", xkop.adKKod + " " + gmTemObiePocztaData.nMiasta + (gmTemObiePocztaData.nMiasta == gmTemObieData.nMiasta ? "" : "\n" + gmTemObieData.nMiasta) + "\n" +
                    xkop.adKUlica + " " + xkop.adKNrDomu + (xkop.adKNrMiesz.Length == 0 ? "" : "/" + xkop.adKNrMiesz));
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBADKMP", ""); }
            // XOSOBADKU
            try
            {
                obDruk.ZapamietajZnacznik("XOSOBADKU", xkop.adKUlica + " " + xkop.adKNrDomu + (xkop.adKNrMiesz == "" ? "" : "/" + xkop.adKNrMiesz));
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBADKU", ""); }
            // XOSOBADZM
            if (xkop.adTNrMiasta == 0)
            {
                // With no adT town (0), the XOSOBADZ markers repeat the adSt address. Otherwise
                // they are built the same way from the adT fields.
                try
                {
                    obDruk.ZapamietajZnacznik("XOSOBADZM", gmData.nMiasta);
                }
                catch { obDruk.ZapamietajZnacznik("XOSOBADZM", ""); }
                // XOSOBADZMP
                try
                {
                    obDruk.ZapamietajZnacznik("XOSOBADZMP", xkop.adStKod + " " + gmPocztaData.nMiasta + (gmPocztaData.nMiasta == gmData.nMiasta ? "" : "\n" + gmData.nMiasta) + "\n" +
                                       xkop.adStUlica + " " + xkop.adStNrDomu + (xkop.adStNrMiesz.Length == 0 ? "" : "/" + xkop.adStNrMiesz));
                }
                catch { obDruk.ZapamietajZnacznik("XOSOBADZMP", ""); }
                // XOSOBADZU
                try
                {
                    obDruk.ZapamietajZnacznik("XOSOBADZU", xkop.adStUlica + " " + xkop.adStNrDomu + (xkop.adStNrMiesz == "" ? "" : "/" + xkop.adStNrMiesz));
                }
                catch { obDruk.ZapamietajZnacznik("XOSOBADZU", ""); }
            }
            else
            {
                // Towns of the adT address and its post office, looked up outside any try block.
                XInfra.XSlMiast gmDataT = XInfra.XSlMiast.DajObiekt(xkop.adTNrMiasta);
                XInfra.XSlMiast gmPocztaDataT = XInfra.XSlMiast.DajObiekt(xkop.adTNrPoczta);

                // XOSOBADZM
                try
                {
                    obDruk.ZapamietajZnacznik("XOSOBADZM", gmDataT.nMiasta);
                }
                catch { obDruk.ZapamietajZnacznik("XOSOBADZM", ""); }
                // XOSOBADZMP
                try
                {
                    obDruk.ZapamietajZnacznik("XOSOBADZMP", xkop.adTKod + " " + gmPocztaDataT.nMiasta + (gmPocztaDataT.nMiasta == gmDataT.nMiasta ? "" : "\n" + gmDataT.nMiasta) + "\n" +
                       xkop.adTUlica + " " + xkop.adTNrDomu + (xkop.adTNrMiesz.Length == 0 ? "" : "/" + xkop.adTNrMiesz));
                }
                catch { obDruk.ZapamietajZnacznik("XOSOBADZMP", ""); }
                // XOSOBADZU
                try
                {
                    obDruk.ZapamietajZnacznik("XOSOBADZU", xkop.adTUlica + " " + xkop.adTNrDomu + (xkop.adTNrMiesz == "" ? "" : "/" + xkop.adTNrMiesz));
                }
                catch { obDruk.ZapamietajZnacznik("XOSOBADZU", ""); }
            }
            // XOSOBUS
            try
            {
                // Three lines: both office name parts trimmed, then postal code and town, then
                // street and number.
                obDruk.ZapamietajZnacznik("XOSOBUS",
                    (usD.nzUS1 + " " + usD.nzUS2).Trim() + "\n" +
                    usD.kodPoczt + " " + gmDataUS.nMiasta + "\n" +
                    usD.ulica + " " + usD.nrDomu);
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBUS", ""); }
            //XOSOBDTURO
            try
            {
                // Birth date printed only when it is later than XKPConst.DataMinimalna.
                obDruk.ZapamietajZnacznik("XOSOBDTURO", (xkop.dataUrodz <= XKPConst.DataMinimalna) ? "" : xkop.dataUrodz.ToString(dateFormat));
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBDTURO", ""); }
            // XOSOBNREW
            try
            {
                obDruk.ZapamietajZnacznik("XOSOBNREW", xkop.nrEwid.ToString());
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBNREW", ""); }
            // XOSOBNRAKT
            try
            {
                obDruk.ZapamietajZnacznik("XOSOBNRAKT", xkop.nrAkt);
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBNRAKT", ""); }
            // XOSOBINFO
            try
            {
                obDruk.ZapamietajZnacznik("XOSOBINFO", xkop.zrodloInfor);
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBINFO", ""); }
            // XOSOBZGODA
            try
            {
                // '1' gives "tak", '0' gives "nie", and anything else gives empty.
                if (xkop.zgodaNaPrzetw == '1')
                    obDruk.ZapamietajZnacznik("XOSOBZGODA", "tak");
                else if (xkop.zgodaNaPrzetw == '0')
                    obDruk.ZapamietajZnacznik("XOSOBZGODA", "nie");
                else
                    obDruk.ZapamietajZnacznik("XOSOBZGODA", "");
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBZGODA", ""); }

            //XOSOBRACHB - Rachunki bankowe osoby
            try
            {
                // One row per bank account: bank number|account|account name|currency.
                DataTable dt = XKOPBank.DajZapisyOsoby(xkop.sySlow, xkop.nrEwid);
                if (dt.Rows.Count < 1) obDruk.ZapamietajZnacznik("XOSOBRACHB", "|||");
                else
                {
                    foreach (DataRow r in dt.Rows)
                    {
                        obDruk.ZapamietajZnacznik("XOSOBRACHB",
                            r["NrBanku"]?.ToString() + "|" +
                            r["Rachunek"]?.ToString() + "|" +
                            r["NazwaRach"]?.ToString() + "|" +
                            r["SyWaluty"]?.ToString());
                    }
                }
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBRACHB", "|||"); }

            //XOSOBADSND - numer domu
            //XOSOBADSNL - numer mieszkania
            //XOSOBADKND - numer domu           
            //XOSOBADKNL - numer mieszkania
            obDruk.ZapamietajZnacznik("XOSOBADSND", xkop.adStNrDomu);
            // Plain house and flat fields, written without try blocks.
            obDruk.ZapamietajZnacznik("XOSOBADSNL", xkop.adStNrMiesz);
            obDruk.ZapamietajZnacznik("XOSOBADKND", xkop.adKNrDomu);
            obDruk.ZapamietajZnacznik("XOSOBADKNL", xkop.adKNrMiesz);
            //XOSOBADZGM - gmina
            //XOSOBADZPW - powiat
            //XOSOBADZW - województwo
            //XOSOBADZKP - kod pocztowy
            //XOSOBADZND - numer budynku
            //XOSOBADZNL - numer lokalu
            //XOSOBADZP - poczta miejscowość
            //Jeśli jest adres tymczasowy, bierzemy jego elementy,
            //w przeciwnym wypadku elementy adresu stałego.
            if (xkop.adTNrMiasta > 0)
            {
                // Builds the administrative chain town, gmina, powiat, województwo for the adT
                // address. Each step runs only when the previous lookup found a record, and
                // missing steps leave empty names.
                string gmT = "";
                string powT = "";
                string wojT = "";
                XInfra.XSlMiast gmObiegDataT = XInfra.XSlMiast.DajObiekt(xkop.adTNrMiasta);
                if(gmObiegDataT != null)
                {
                    XInfra.XSlGmin gminDataT = XInfra.XSlGmin.DajObiekt(gmObiegDataT.lpGmina);
                    if(gminDataT != null)
                    {
                        gmT = gminDataT.nGmina;
                        XInfra.XSlPow powDataT = XInfra.XSlPow.DajObiekt(gminDataT.lpPow);
                        if (powDataT != null)
                        {
                            powT = powDataT.nPowiat;
                            XInfra.XSlWoj wojDataT = XInfra.XSlWoj.DajObiekt(powDataT.syWoj);
                            if (wojDataT != null)
                            {
                                wojT = wojDataT.nWojew;
                            }
                        }
                    }
                }
                obDruk.ZapamietajZnacznik("XOSOBADZGM", gmT);
                obDruk.ZapamietajZnacznik("XOSOBADZPW", powT);
                obDruk.ZapamietajZnacznik("XOSOBADZW", wojT);
                XInfra.XSlMiast pocztaDataT = XInfra.XSlMiast.DajObiekt(xkop.adTNrPoczta);
                if (pocztaDataT != null)
                {
                    obDruk.ZapamietajZnacznik("XOSOBADZP", pocztaDataT.nMiasta);
                }
                else
                {
                    obDruk.ZapamietajZnacznik("XOSOBADZP", "");
                }
                obDruk.ZapamietajZnacznik("XOSOBADZKP", xkop.adTKod);
                obDruk.ZapamietajZnacznik("XOSOBADZND", xkop.adTNrDomu);
                obDruk.ZapamietajZnacznik("XOSOBADZNL", xkop.adTNrMiesz);
            }
            else if (xkop.adStNrMiasta > 0)
            {
                // Same chain for the adSt address. Each lookup has its own try, so a failing step
                // leaves itself and every later step null, and those markers print empty.
                XInfra.XSlMiast gmObiegDataStalego = null;
                try
                {
                    gmObiegDataStalego = XInfra.XSlMiast.DajObiekt(xkop.adStNrMiasta);
                }
                catch
                {
                }
                
                XInfra.XSlGmin gminDataStalego = null;
                try
                {
                    gminDataStalego = XInfra.XSlGmin.DajObiekt(gmObiegDataStalego.lpGmina);
                }
                catch
                {
                }
                
                XInfra.XSlPow powDataStalego = null;
                try
                {
                    powDataStalego = XInfra.XSlPow.DajObiekt(gminDataStalego.lpPow);
                }
                catch
                {
                }

                XInfra.XSlWoj wojDataStalego = null;
                try
                {
                    wojDataStalego = XInfra.XSlWoj.DajObiekt(powDataStalego.syWoj);
                }
                catch
                {
                }

                XInfra.XSlMiast pocztaDataStalego = null;
                try
                {
                    pocztaDataStalego = XInfra.XSlMiast.DajObiekt(xkop.adStNrPoczta);
                }
                catch
                {
                }
                if (wojDataStalego != null)
                {
                    obDruk.ZapamietajZnacznik("XOSOBADZW", wojDataStalego.nWojew);
                }
                else
                {
                    obDruk.ZapamietajZnacznik("XOSOBADZW", "");
                }
                if (powDataStalego != null)
                {
                    obDruk.ZapamietajZnacznik("XOSOBADZPW", powDataStalego.nPowiat);
                }
                else
                {
                    obDruk.ZapamietajZnacznik("XOSOBADZPW", "");
                }
                if(gminDataStalego != null)
                {
                    obDruk.ZapamietajZnacznik("XOSOBADZGM", gminDataStalego.nGmina);
                }
                else
                {
                    obDruk.ZapamietajZnacznik("XOSOBADZGM", "");
                }
                obDruk.ZapamietajZnacznik("XOSOBADZKP", xkop.adStKod);
                obDruk.ZapamietajZnacznik("XOSOBADZND", xkop.adStNrDomu);
                obDruk.ZapamietajZnacznik("XOSOBADZNL", xkop.adStNrMiesz);
                if (pocztaDataStalego != null)
                {
                    obDruk.ZapamietajZnacznik("XOSOBADZP", pocztaDataStalego.nMiasta);
                }
                else
                {
                    obDruk.ZapamietajZnacznik("XOSOBADZP", "");
                }
            }
            else
            {
                // With no address town at all, every one of these markers is empty.
                obDruk.ZapamietajZnacznik("XOSOBADZW", "");
                obDruk.ZapamietajZnacznik("XOSOBADZPW", "");
                obDruk.ZapamietajZnacznik("XOSOBADZGM", "");
                obDruk.ZapamietajZnacznik("XOSOBADZKP", "");
                obDruk.ZapamietajZnacznik("XOSOBADZND", "");
                obDruk.ZapamietajZnacznik("XOSOBADZNL", "");
                obDruk.ZapamietajZnacznik("XOSOBADZP", "");
            }
            //XOSOBDIDW - dokumenty tożsamości
            DataTable dtXOIdDok = new DataTable();
            try
            {
                // Lists every identity document. For each document type it keeps the valid one
                // issued last: issued on or before the document date and either without expiry or
                // expiring on or after it.
                DataTable dt = XInfra.XKP.Dziedzinowa.XKOPDokId.DajWszystkoNrEwid(xkop.nrEwid, xkop.sySlow);
                // Same columns, no rows. It collects one chosen document per type.
                dtXOIdDok = dt.Clone();

                DataRow rowTemp = null;
                DataRow aktualnyDoc = null;
                if (dt.Rows.Count < 1) obDruk.ZapamietajZnacznik("XOSOBDIDW", "||||");
                else
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        obDruk.ZapamietajZnacznik("XOSOBDIDW",
                            row["TypDokum"]?.ToString() + "|" +
                            row["NrDokum"]?.ToString() + "|" +
                            Convert.ToDateTime(row["DataWyd"]).ToString(dateFormat) + "|" +
                            row["OrganWyd"]?.ToString() + "|" +
                            row["MiejsceWyd"]?.ToString());
                        // Rows must arrive grouped by type, because the kept row is moved to
                        // dtXOIdDok when the type changes.
                        if (rowTemp != null && rowTemp["TypDokum"].ToString() != row["TypDokum"].ToString())
                        {
                            dtXOIdDok.Rows.Add(rowTemp.ItemArray);
                            rowTemp = null;
                        }
                        // Of two documents of one type issued in years A < B, both valid on the
                        // date, B is kept. Rows of type code "DO" that pass this test also become
                        // aktualnyDoc.
                        if (Convert.ToDateTime(row["DataWyd"]) <= data && (row.IsNull("DataWazn")
                            || data <= Convert.ToDateTime(row["DataWazn"]))
                            && (rowTemp == null || Convert.ToDateTime(rowTemp["DataWyd"]) < Convert.ToDateTime(row["DataWyd"])))
                        {
                            if (row["TypDokum"].ToString() == "DO")
                                aktualnyDoc = row;
                            rowTemp = row;
                        }
                    }

                }
                // The last type's kept row is added after the loop.
                if (rowTemp != null) dtXOIdDok.Rows.Add(rowTemp.ItemArray);
                // Without a chosen "DO" document, its four markers are empty.
                if (aktualnyDoc == null)
                {
                    obDruk.ZapamietajZnacznik("XOSOBDONR", "");
                    obDruk.ZapamietajZnacznik("XOSOBDODW", "");
                    obDruk.ZapamietajZnacznik("XOSOBDOOW", "");
                    obDruk.ZapamietajZnacznik("XOSOBDOMW", "");
                }
                else
                {
                    obDruk.ZapamietajZnacznik("XOSOBDONR", aktualnyDoc["NrDokum"].ToString());
                    obDruk.ZapamietajZnacznik("XOSOBDODW", Convert.ToDateTime(aktualnyDoc["DataWyd"]).ToString(dateFormat));
                    obDruk.ZapamietajZnacznik("XOSOBDOOW", aktualnyDoc["OrganWyd"].ToString());
                    obDruk.ZapamietajZnacznik("XOSOBDOMW", aktualnyDoc["MiejsceWyd"].ToString());
                }
            }
            catch { obDruk.ZapamietajZnacznik("XOSOBDIDW", "||||"); 
                  obDruk.ZapamietajZnacznik("XOSOBDONR", "");
                  obDruk.ZapamietajZnacznik("XOSOBDODW", "");
                  obDruk.ZapamietajZnacznik("XOSOBDOOW", "");
                  obDruk.ZapamietajZnacznik("XOSOBDOMW", "");}
            // XOSOBDIDNR_, XOSOBDIDDW_ - wg typów dokumentów tożsamości
            DataTable dt01 = KPSlRozne.DajWszystkoSymbSlow(XKPConst.KPSlRozneSymbSlowDokTozsam);
            string xoosobdidnr = "";
            foreach (DataRow row in dt01.Rows)
            {
                xoosobdidnr = row["Kod"].ToString();

                foreach (DataRow row2 in dtXOIdDok.Select("TypDokum='" + xoosobdidnr + "'"))
                {
                    try
                    {
                        obDruk.ZapamietajZnacznik("XOSOBDIDNR_" + xoosobdidnr, row2["NrDokum"].ToString());
                        obDruk.ZapamietajZnacznik("XOSOBDIDDW_" + xoosobdidnr, Convert.ToDateTime(row2["DataWyd"]).ToString(dateFormat));
                    }
                    catch
                    {
                        obDruk.ZapamietajZnacznik("XOSOBDIDNR_" + xoosobdidnr, "");
                        obDruk.ZapamietajZnacznik("XOSOBDIDDW_" + xoosobdidnr, "");
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Contract variant that PokazSlownik hands to FrmKPDOKPRAC.
        /// </summary>
        public enum TypUmowy : int
        {
            UP = 0,
            UC = 1,
        }
    }
}
