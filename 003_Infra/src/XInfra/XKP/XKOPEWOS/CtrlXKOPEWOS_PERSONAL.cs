using System;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.KP.Dziedzinowa;
using Infra.Formy;

namespace Infra.XInfra.XKP.XKOPEWOS
{
    //======= Kontroler ========================================================
    /// <summary>
    /// Kontroler obsługujący okno edycji w zbiorze funkcji składowych EWOSOB
    /// </summary>
    [InitDb]
    public class CtrlXKOPEWOS_PERSONAL : CtrlOknoWybranaOsobaXKOP , ICtrlXKOPEWOS_PERSONAL
    {
        //--- Pola statyczne ---------------------------------------------------
        static DostepBd baza = null;

        //-- Metody statyczne --------------------------------------------------
        /// <summary>
        /// Metoda na działanie inicjujące umożliwiająca utworzenie pojedynczego dostępu do bazda danych dla wszystkich instancji okna
        /// </summary>
        /// <param name="baza1">Dostęp do bazy danych</param>
        public static void SetBaza(DostepBd baza1)
        {
             // The database access is static and shared by every instance of this controller, so
             // it must be set before any save.
             baza = baza1;
        }
        //--- Pola prywatne z dostępem publicznym przez właściwości ------------
	    XKOPEWOS_PERSONAL oknoedycji = null;
        ICtrlXKOPEWOS ctrlXKOPEWOS = null;
        XKOP xKop = null;
        KPKOP kpKop = null;
         //--- Konstruktor -------------------------------------------------
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="ctrlxkopewos">Kontroler przekazujący numer ewidencyjny osoby itp.</param>
        public CtrlXKOPEWOS_PERSONAL(ICtrlXKOPEWOS ctrlxkopewos) : base(ctrlxkopewos)
        {
            ctrlXKOPEWOS =  ctrlxkopewos;
            wybranaosobaXKOP = ctrlXKOPEWOS.WybranaOsoba;
        }

        //-- Wyświetkanie okna ------------------------------------------------
        /// <summary>
        /// Metoda na wykonanie w dziale Wyłączne wykonanie czynności -> wywołanie okna
        /// </summary>
        /// <param name="oknowywolujace">Okno, z którego wywołano funkcję</param>
        public void WywolanieKPEWOS_PERSONAL(Form oknowywolujace)
        {
            WywolanieKPEWOS_PERSONAL(oknowywolujace, true);
        }
        /// <summary>
        /// Metoda na wykonanie czynności w dziale Przygotowanie danych -> wywołanie okna
        /// </summary>
        /// <param name="oknowywolujace">Okno, z którego wywołano funkcję</param>
        /// <param name="rekonstrukcjadanych">Prawdziwe, jeżeli dane z powrotem musimy zapisać do kolekcji</param>
        private void WywolanieKPEWOS_PERSONAL(Form oknowywolujace, bool rekonstrukcjadanych)
        {
            Uprawnienia uprawnieniaOperatora = ctrlXKOPEWOS.UprawnieniaOperatora;
            // The permission check guards only viewing; the edit entry point below opens the
            // window without it.
            if (!uprawnieniaOperatora.CzyUprawniony("KP", "EWOSOB", "PERSONAL"))
            {
                throw new BrakUprawnienException();
            }
            // Rebuilding the selected-people collection is done only on the public entry path;
            // reopening from the collection passes false to keep its current state.
            if (rekonstrukcjadanych) this.CtrlXKOPEWOS.WybranaOsoba.InicjowanieKolekcjiWybranychOsob(WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
            // A window that is disposing or can no longer take focus is replaced, so a closed
            // window is never reused.
            if (oknoedycji == null || oknoedycji.Disposing || !oknoedycji.CanFocus)
                oknoedycji = new XKOPEWOS_PERSONAL(this);
            oknoedycji.OtworzOknoDoPrzegladania(oknowywolujace);
        }

        /// <summary>
        /// Metoda na otwarcie ekranu do edycji bez określania uprawnień
        /// </summary>
        /// <param name="oknowywolujace">Okno, z którego wywołano funkcję</param>
        /// <param name="rekonstrukcjadanych">dane porobocze</param>
        public void WywolanieDoEdycjiKPEWOS_PERSONAL(Form oknowywolujace, bool rekonstrukcjadanych)
        {
            if (rekonstrukcjadanych) this.CtrlXKOPEWOS.WybranaOsoba.InicjowanieKolekcjiWybranychOsob(WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
            if (oknoedycji == null || oknoedycji.Disposing || !oknoedycji.CanFocus)
                oknoedycji = new XKOPEWOS_PERSONAL(this);
            oknoedycji.OtworzOknoDoEdycji(oknowywolujace);
        }
        
        //--- Pola statyczne publiczne -----------------------------------------
        public static readonly String idElementKolekcji = "XKOPEWOS_PERSONAL";
        public static readonly String opismenuElementKolekcji = "Dane personalne";
              
        //-- Poszczególne elementy interfejsu ICtrlOknoWybranaOsobaXKOP --------
        /// <summary>
        /// Id - w kolekcji
        /// </summary>
        public override String IDElementKolekcji { get { return idElementKolekcji; } }
        /// <summary>
        /// Nazwy do menu
        /// </summary>
        public override String OPISMENUElementKolekcji { get { return opismenuElementKolekcji; } }
        /// <summary>
        /// Otwarcie okna do edycji danych
        /// </summary>
        /// <param name="oknowywania">Okno z którego jest uruchamiana funkcja</param>
        public override void OtwarcieOknaDoEdycji(Form oknowywania)
        {
            // Opening from the collection does not rebuild the selected-people data, since it is
            // already in place.
            WywolanieKPEWOS_PERSONAL(oknowywania, false);
        } 
        /// <summary>
        /// Metoda do wczytywania danych Wybranej Osoby do klas trwałych DataSet na potrzeby modyfikacji
        /// </summary>
        /// <returns>Prawda w przypadku powodzenia</returns>
        public override bool WczytanieDanychWybranejOsobyDataSet()
        {
            //--- Wczytanie danych XKOP z XKOP.DataSet.cs ---
            XKOPEWOSDataSet.XKOPRow xkopRow = ctrlXKOPEWOS.EWOSDataSet.XKOP.PobierzRekord(WybranaOsoba.SymbolXNagObEw,WybranaOsoba.NrEwid);
            // With no XKOP row the load fails and XKop keeps its previous value.
            if (xkopRow == null) return false;
            XKop = ((XKOP)(XKOP.DataRow2XKOP(xkopRow)));
            //--- Dane kadrowe wczytywane tylko dla symboli nie zaczynających się od "O" ---
            if (!XKop.sySlow.StartsWith("O", StringComparison.CurrentCultureIgnoreCase))
            {
                // The personnel row is looked up with the controller's symbol, while the header
                // row used the selected person's symbol.
                XKOPEWOSDataSet.KPKOPRow kpkopRow = this.CtrlXKOPEWOS.EWOSDataSet.KPKOP.PobierzRekord(this.CtrlXKOPEWOS.SymbolXNagObEw, WybranaOsoba.NrEwid);
                KPKop = KPKOP.DataRow2KPKOP(kpkopRow);
            }
            else
            {
                KPKop = null;
            }
            // The media records are loaded into the shared data set for the window; the result is
            // not kept here.
            ctrlXKOPEWOS.EWOSDataSet.XMedia.PobierzRekordy(WybranaOsoba.SymbolXNagObEw, WybranaOsoba.NrEwid);
            return true;
        }
        /// <summary>
        /// Właściwość do odczytania kontrolera z wyższego poziomu
        /// </summary>
        public ICtrlXKOPEWOS CtrlXKOPEWOS { get { return ctrlXKOPEWOS; }}
        /// <summary>
        /// Dane nagłówkowe do trwałej klasy ewidencji
        /// </summary>
        public XKOP XKop { get { return xKop; } set { xKop = value; } }
        /// <summary>
        /// Dane kadrowe do trwałej klasy ewidencji
        /// </summary>
        public KPKOP KPKop { get { return kpKop; } set { kpKop = value; } }
        /// <summary>
        /// Właściwość do dokumentów konkretnej osoby
        /// </summary>
        public Infra.XInfra.XKP.Dziedzinowa.DSDokId dsDokId { get { return (Infra.XInfra.XKP.Dziedzinowa.DSDokId)Infra.XInfra.XKP.Dziedzinowa.XKOPDokId.DajWszystkoNrEwidDS(new Infra.XInfra.XKP.Dziedzinowa.DSDokId(), wybranaosobaXKOP.SymbolXNagObEw, wybranaosobaXKOP.NrEwid); } set { } }
        //-- Zapamiętanie i zapisanie danych ----------------------------------
        //-- Metoda zapamiętująca w DataSet
        /// <summary>
        /// Metoda na zapamiętanie danych edycyjnych w zbiorach DataSet - kolekcjach Na potrzeby kontrolera
        /// </summary>
        public void ZapamietanieDanychDataSet()
        {
            // Personnel data is written back only when it was loaded, matching the "O" rule used
            // on reading.
            if (KPKop != null)
            {
                ctrlXKOPEWOS.EWOSDataSet.KPKOP.AktualizujRekord(KPKop);
            }
            //--- Aktualizacja danych w kolekcjach na potrzeby kontrolera ---
            ctrlXKOPEWOS.AktualizujEWOSDataSet(XKop);
            // Both collections are refreshed so the list of selected people shows the edited
            // header data.
            ctrlXKOPEWOS.AktualizujWyborOsobDataSet(XKop);
        }
        //-- Metoda zapisująca w bazie
        /// <summary>
        /// Metoda na zapisanie danych w klasach trwałych i w bazie danych
        /// </summary>
        /// <returns>Prawdziwe, jeżeli zapis powiódł się</returns>
        public bool ZapisanieDanychDoBazy()
        {
            // The connection and transaction are opened before try; if either fails, the exception
            // leaves this method without the rollback below.
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                //--- Aktualizacja wszelkich danych roboczych i daty modyfikacji ---
                this.XKop.dataCzas = DateTime.Now;
                // KPKop is null for symbols starting with "O", so personnel data and the tax
                // statement are skipped for them.
                if (KPKop != null)
                {
                    KPKop.dataCzas = DateTime.Now;
                }
                // The login is stamped only when operator permissions are available; otherwise the
                // previous operator value stays on the records.
                if ((Infra.Bezpieczenstwo.Uprawnienia)ctrlXKOPEWOS.UprawnieniaOperatora != null)
                {
                    this.XKop.oper = ctrlXKOPEWOS.UprawnieniaOperatora.Login;
                    if (KPKop != null)
                    {
                        KPKop.oper = ctrlXKOPEWOS.UprawnieniaOperatora.Login;
                    }
                }
                //--- Zapisanie zmodyfikowanej trwałej klasy ewidencji w bazie ---
                this.XKop.Modyfikuj();
                if (KPKop != null)
                {
                    KPKop.Modyfikuj();
                }
                //--- Dopisanie rocznego oświadczenia podatkowego dla osoby poniżej 26 lat, jeżeli jeszcze nie istnieje ---
                if (KPKop != null && this.XKop.dataUrodz.AddYears(26) > DateTime.Today)
                {
                    // Only one yearly statement is kept per person, so an existing record is never
                    // overwritten by this default one.
                    if (!KPPodatkiOswiadczRok.CzyIstnieje(KPKop.nrEwid))
                    {
                        int nrEwid = KPKop.nrEwid;
                        int rok = DateTime.Today.Year;
                        // The default variant and empty declaration date mark the record as
                        // created automatically on save, not filed by the person.
                        char wariantOsw = 'S';
                        bool zeskladaneodnowa = false;
                        bool zwrrodzicekorzystaliztwojej = false;
                        DateTime? dataZlozeniaOswiadczen = null;
                        decimal przychodPodatnika = 0m;
                        decimal podatekNalezny = 0m;
                        string zmiana = "";
                        decimal sumaDochKwotwolna = 0;
                        string korektaOswiadczenia = "";
                        // The operator is taken after it was stamped on XKop above, so the
                        // statement carries the same login as the edited records.
                        string oper = this.XKop.oper;


                        // The validity end is the day before the 26th birthday, e.g. 2027-05-09
                        // for a birth date of 2001-05-10, and the start is today; the remaining
                        // values are left empty or zero for later entry.
                        KPPodatkiOswiadczRok obOswiadRok = new KPPodatkiOswiadczRok(
                            nrEwid,
                            rok,
                            wariantOsw,
                            zeskladaneodnowa,
                            zwrrodzicekorzystaliztwojej,
                            dataZlozeniaOswiadczen,
                            przychodPodatnika,
                            podatekNalezny,
                            zmiana,
                            sumaDochKwotwolna,
                            korektaOswiadczenia,
                            0m,
                            "",
                            0,
                            "",
                            "",
                            "",
                            "",
                            "",
                            "",
                            0,
                            "",
                            "",
                            "",
                            null,
                            "",
                            false,
                            true,
                            this.XKop.dataUrodz.AddYears(26).AddDays(-1),
                            DateTime.Today,
                            false,
                            false,
                            null,
                            false,
                            null,
                            oper,
                            DateTime.Now);

                        // This runs inside the open transaction, so a failure here also rolls back
                        // the XKop and KPKop changes.
                        obOswiadRok.Dopisz();
                    }
                }
            }
            catch (Exception)
            {
                // Any exception in the save rolls back every write and reports failure through the
                // return value instead of rethrowing, so the caller sees only false.
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            // Commit happens only after all records, including the optional statement, are
            // written.
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }
    }
}
