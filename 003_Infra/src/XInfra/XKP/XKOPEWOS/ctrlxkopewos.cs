/*
 * Drives the person register: it holds the person-selection context, a dataset of supporting
 * dictionaries and per-person tables, and one detail-window controller per data area, each created
 * on first use and given this object. InicjowanieObiektow must run first, because it resolves the
 * register header, the company features and the operator dictionary that the other members read.
 * The WczytanieDanych methods fill the datasets. A new card runs NowyNrEwidXKOP, then the edit
 * window, then the personal data window. Database writes go through the static baza set by
 * SetBaza: open connection and transaction, commit on success, roll back and return false on an
 * exception.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Formy;
using Infra.Standardy;
using Infra.KP;
using Infra.Bezpieczenstwo;
using Infra.Bazy;

namespace Infra.XInfra.XKP.XKOPEWOS
{
    /// <summary>
    /// Event data for XKOPChange, which AktualizujWyborOsobDataSet raises after it updates both
    /// selection tables.
    /// </summary>
    public class XKOPChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly, so handlers can read the changed record but cannot replace the reference for
        /// later handlers.
        /// </summary>
        public readonly XKOP XKOPReference = null;
        public XKOPChangeEventArgs(XKOP xkop)
        {
            XKOPReference = xkop;
        }
    }

    /// <summary>
    /// Base controller for the register, with a protected constructor. Its sub-controllers receive
    /// this object and read the dataset, the selected person and the operator rights from it.
    /// </summary>
    [InitDb]
    public class CtrlXKOPEWOS : CtrlKontekstowaXKOPAbstract<IObslugaWywolaniaInfraMenu>, ICtrlXKOPEWOS, ICtrlKontekstowaXKOP, ICtrlKontekstowa, ICtrlWyborOsobXKOP
    {
        /// <summary>
        /// Filled by derived classes through wyborosobKontekst. InicjowanieObiektow stops with a
        /// message when it is null.
        /// </summary>
        public virtual IWyborOsobKontekst WyborOsobKontekst { get { return wyborosobKontekst; } }
        public DataSet DataSetKontekstowej { get { return EWOSDataSet; } }

        /// <summary>
        /// Reads through WyborOsobKontekst, so it needs that context to be set.
        /// </summary>
        public IWYBOROSOBDataSet WyborOsobDataSet { get { return WyborOsobKontekst.WyborOsobDataSet; } }
        /// <summary>
        /// Register header symbol used by every load, every free-number lookup and every new XKOP
        /// this controller creates.
        /// </summary>
        public virtual string SymbolXNagObEw { get { return WyborOsobKontekst.SymbolXNagObEw; } }
        public XNagObEw XKPNagObEw { get { return xkpNagObEw; } }
        public XFirmaCechy XKPFirmaCechy { get { return xkpFirmaCechy; } }

        protected IWyborOsobKontekst wyborosobKontekst = null;
        protected XNagObEw xkpNagObEw = null;
        protected XFirmaCechy xkpFirmaCechy = null;


        /// <summary>
        /// Created only in InicjowanieObiektow, and only when the header symbol is found.
        /// Sub-controllers such as CtrlXKOPEWOS_KONTAB take this same object, so a selection made
        /// here is seen in every detail window.
        /// </summary>
        protected WybranaOsobaXKOP wybranaOsoba = null;
        public WybranaOsobaXKOP WybranaOsoba { get { return wybranaOsoba; } }

        /// <summary>
        /// Loads the person list for the selection window. Load errors are shown to the operator, and
        /// on failure the list stays cleared or is only partly filled.
        /// </summary>
        public virtual void WczytanieDanychWYBOROSOBDataSet()
        {
            if (WyborOsobDataSet == null) return;
            // The table is cleared before loading so that repeated calls do not stack duplicate
            // rows. If the load fails, the table stays empty or half-filled.
            WyborOsobDataSet.CzyszczeniePrzedWczytaniemDanych();
            // The generic label is replaced by the table name as the first step in the try, so the
            // error message names the table that was being read.
            string nazwat = "Błąd";
            try
            {
                nazwat = WyborOsobDataSet.XKOPforWYBOROSOB.TableName; XKOP.DajXKOPEWOSwgDS(WyborOsobDataSet.ObiektDataSet, WyborOsobDataSet.XKOPforWYBOROSOB.TableName, SymbolXNagObEw);
                // Adds the organisational dictionary area names to the same dataset, so the
                // selection window can show names next to codes.
                Infra.KP.Slowniki.KPSlKOrg.DajNazwyObszarSlownika(XKPConst.SymbolSlKOrg, WyborOsobDataSet.ObiektDataSet);
            }
            catch (Exception ex) { MessageBox.Show(nazwat + ": " + ex.Message); }
        }

        /// <summary>
        /// Adds or refreshes one person by register number. Unlike the full load, it does not clear
        /// the table first and does not report load errors.
        /// </summary>
        public void WczytanieNrEwidWYBOROSOBDataSet(int nrewid)
        {
            if (WyborOsobDataSet == null) return;
            string nazwat = "Błąd";
            try { nazwat = WyborOsobDataSet.XKOPforWYBOROSOB.TableName; XKOP.DajXKOPEWOSwgDS(WyborOsobDataSet.ObiektDataSet, WyborOsobDataSet.XKOPforWYBOROSOB.TableName, SymbolXNagObEw, nrewid); }
            catch { }
        }
        /// <summary>
        /// Backs EWOSDataSet. It is created in InicjowanieObiektow and filled by
        /// WczytanieDanychXKOPEWOSDataSet and by the detail controllers.
        /// </summary>
        private XKOPEWOSDataSet dataset = null;

        private CntrlXSlowOperator ctrlXSlowOperator = null;
        public CntrlXSlowOperator RefCtrlXSlowOperator
        {
            get { return ctrlXSlowOperator; }
        }

        /// <summary>
        /// Text passed to the XKP002 message when InicjowanieObiektow finds no selection context.
        /// </summary>
        protected readonly string nazwaObiektu = "KLASA BAZOWA CTRLXKOPEWOS";
        public XKOPEWOSDataSet EWOSDataSet { get { return dataset; } set { dataset = value; } }

        public override CntrlXSODef RefCtrlXSODef
        {
            get { return ctrlXSODef; }
        }

        /// <summary>
        /// wstawienie nowego XKOP*
        /// </summary>
        public bool InicjowanieNrEwid_XKOP_KPKOP(XKOP xkop)
        {
            // KPKOP is built from the same symbol and number as the XKOP, so both rows carry the
            // same key.
            KPKOP kpkop = new KPKOP(xkop.sySlow, xkop.nrEwid);

            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                // One DateTime.Now value goes to both objects, so their timestamps match exactly.
                xkop.dataCzas = kpkop.dataCzas = DateTime.Now;
                // With no rights object, the operator fields keep whatever values they already
                // had.
                if (UprawnieniaOperatora != null)
                    xkop.oper = kpkop.oper = xkop.operZaloz = UprawnieniaOperatora.Login;
                // The XKOP row is written first. The KPKOP row is added in the same transaction
                // only when the symbol equals XKPConst.SymbolXNagObEw, so for other symbols only
                // XKOP is stored.
                xkop.DopiszNrEwid();
                //gdy wywolanie z ewosxinfra
                if (xkop.sySlow == XKPConst.SymbolXNagObEw)
                    kpkop.Dopisz();

            }
            catch (Exception)
            {
                // Rolls back and closes, so neither row stays half-written. The exception is not
                // rethrown, and the caller sees only false.
                baza.ZamknijTransakcje(false); baza.ZamknijPolaczenie();
                return false;
            }
            // Commits only after every insert in the try has succeeded.
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }


        /// <summary>
        /// Static, so all instances share it. SetBaza must be called before any write method, which
        /// calls it without a null check.
        /// </summary>
        static private DostepBd baza = null;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public void AktualizujWyborOsobDataSet(XKOP xkop)
        {
            if (xkop == null) return;
            // Both selection tables are updated, the full list and the chosen-persons list, so the
            // two views stay in step.
            WyborOsobDataSet.XKOPforWYBOROSOB.AktualizujRekord(xkop);
            WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB.AktualizujRekord(xkop);
            // Raised only after both tables hold the new values, so handlers read updated data.
            // With no subscribers it is skipped.
            if (XKOPChange != null)
                XKOPChange(new XKOPChangeEventArgs(xkop));
        }

        public void AktualizujEWOSDataSet(XKOP xkop)
        {
            if (xkop == null) return;
            // Updates only the XKOP table of EWOSDataSet and raises no event.
            EWOSDataSet.XKOP.AktualizujRekord(xkop);
        }

        public void WczytanieDanychXKOPEWOSDataSet()
        {
            if (dataset == null) return;
            // Clears before loading, as the selection load does, so each call starts from empty
            // tables.
            dataset.CzyszczeniePrzedWczytaniemDanych();
            string nazwat = "Błąd";
            #region %%% Pobranie Danych Wspomagających %%%
            // Each dictionary has its own try, so a failure in one still lets the next load.
            // DajWszystko returns a DataSet, which is cast back and replaces the dataset
            // reference.
            try { nazwat = dataset.XSlUS.TableName; dataset = (XKOPEWOSDataSet)(DataSet)XSlUS.DajWszystko(dataset, dataset.XSlUS.TableName); } //XSLUS
            catch { }
            try { nazwat = dataset.XPanstwa.TableName; dataset = (XKOPEWOSDataSet)(DataSet)XPanstwa.DajWszystko(dataset); } //XPAŃSTWA
            catch { }
            try { nazwat = dataset.XSlBank.TableName; dataset = (XKOPEWOSDataSet)(DataSet)XSlBank.DajWszystko(dataset); } //XSlBank
            catch { }
            #endregion
        }

        #region Procedury Wywołania Okien EWidencji KPKSH - operacje na kartotece shadowów*
        #region #####  Wywołanie Okna XKOPEWOS_N  #####
        //Wywołanie XKOPEWOS_N - nowa karta pracownika
        public void WywolanieXKOPEWOS_N(Form oknowywolujace)
        {
            // Returns null when the register header is missing, when the operator cancels the
            // range window, or when no free number exists. In each of those cases nothing opens.
            XKOP xkop = NowyNrEwidXKOP(oknowywolujace);
            if (xkop == null) return;
            KPEWOS_N kpewos_n = new KPEWOS_N(this, xkop);
            // A non-null result is the record saved from the window. On null, the method ends with
            // no further step.
            XKOP xkop_z_okna = kpewos_n.OtworzOknoDoEdycji(oknowywolujace);
            if (xkop_z_okna != null)
            {
                // The saved record becomes the selected person and refreshes its chosen-persons
                // row. Only then does the personal data window open, so it edits this new card.
                wybranaOsoba.ObiektXKOP = xkop_z_okna;
                WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB.AktualizujRekord(xkop_z_okna);
                WywolanieDoEdycjiXKOPEWOS_PERSONAL(oknowywolujace);
            }
        }
        #endregion
        #region #####  Wywołanie Okna XKOPEWOS_PERSONAL  #####
        //Wywołanie XKOPEWOS_PERSONAL - dane personalne pracownika
        CtrlXKOPEWOS_PERSONAL ctrlXKOPEWOS_PERSONAL = null;
        public void WywolanieXKOPEWOS_PERSONAL(Form oknowywolujace)
        {
            // Each detail controller is created once on first use and then reused, so later calls
            // keep its state and its edit window.
            if (ctrlXKOPEWOS_PERSONAL == null) ctrlXKOPEWOS_PERSONAL = new CtrlXKOPEWOS_PERSONAL(this);
            ctrlXKOPEWOS_PERSONAL.WywolanieKPEWOS_PERSONAL(oknowywolujace);
        }
        public void WywolanieDoEdycjiXKOPEWOS_PERSONAL(Form oknowywolujace)
        {
            if (ctrlXKOPEWOS_PERSONAL == null) ctrlXKOPEWOS_PERSONAL = new CtrlXKOPEWOS_PERSONAL(this);
            ctrlXKOPEWOS_PERSONAL.WywolanieDoEdycjiKPEWOS_PERSONAL(oknowywolujace, true);
        }
        public void WywolanieOknaElementemKolekcjiXKOPEWOS_PERSONAL(Form oknowywolujace)
        {
            if (ctrlXKOPEWOS_PERSONAL == null) ctrlXKOPEWOS_PERSONAL = new CtrlXKOPEWOS_PERSONAL(this);
            // The interface path goes through OtwarcieOknaDoEdycji. For KONTAB, that path opens
            // the window without rebuilding the computed column or the person collection.
            IWywolanieOknaElementemKolekcji iwok = ctrlXKOPEWOS_PERSONAL;
            iwok.OtwarcieOknaDoEdycji(oknowywolujace);
        }
        #endregion
        #region #####  Wywołanie Okna XKOPEWOS_KONTAKT  #####
        CtrlXKOPEWOS_KONTAKT ctrlXKOPEWOS_KONTAKT = null;
        public void WywolanieXKOPEWOS_KONTAKT(Form oknowywolujace)
        {
            if (ctrlXKOPEWOS_KONTAKT == null) ctrlXKOPEWOS_KONTAKT = new CtrlXKOPEWOS_KONTAKT(this);
            ctrlXKOPEWOS_KONTAKT.WywolanieKPEWOS_KONTAKT(oknowywolujace);
        }
        public void WywolanieOknaElementemKolekcjiXKOPEWOS_KONTAKT(Form oknoWywolujace)
        {
            if (ctrlXKOPEWOS_KONTAKT == null) ctrlXKOPEWOS_KONTAKT = new CtrlXKOPEWOS_KONTAKT(this);
            IWywolanieOknaElementemKolekcji iwok = ctrlXKOPEWOS_KONTAKT;
            iwok.OtwarcieOknaDoEdycji(oknoWywolujace);
        }
        #endregion
        #region #####  Wywołanie Okna XKOPEWOS_JEZYKI  #####
        CtrlXKOPEWOS_JEZYKI ctrlXKOPEWOS_JEZYKI = null;
        //Wywołanie XKOPEWOS_JEZYKI - znajomość języków obcych
        public void WywolanieXKOPEWOS_JEZYKI(System.Windows.Forms.Form oknoWywolujace)
        {
            if (ctrlXKOPEWOS_JEZYKI == null) ctrlXKOPEWOS_JEZYKI = new CtrlXKOPEWOS_JEZYKI(this);
            ctrlXKOPEWOS_JEZYKI.WywolanieKPEWOS_JEZYKI(oknoWywolujace);
        }
        public void WywolanieOknaElementemKolekcjiXKOPEWOS_JEZYKI(Form oknoWywolujace)
        {
            if (ctrlXKOPEWOS_JEZYKI == null) ctrlXKOPEWOS_JEZYKI = new CtrlXKOPEWOS_JEZYKI(this);
            IWywolanieOknaElementemKolekcji iwok = ctrlXKOPEWOS_JEZYKI;
            iwok.OtwarcieOknaDoEdycji(oknoWywolujace);
        }
        #endregion
        #region #####  Wywołanie Okna XKOPEWOS_INWAL  #####
        CtrlXKOPEWOS_INWAL ctrlXKOPEWOS_INWAL = null;
        //Wywołanie XKOPEWOS_INWAL - niepełnosprawność
        public void WywolanieXKOPEWOS_INWAL(Form oknoWywolujace)
        {
            if (ctrlXKOPEWOS_INWAL == null) ctrlXKOPEWOS_INWAL = new CtrlXKOPEWOS_INWAL(this);
            ctrlXKOPEWOS_INWAL.WywolanieKPEWOS_INWAL(oknoWywolujace);
        }
        public void WywolanieOknaElementemKolekcjiXKOPEWOS_INWAL(Form oknoWywolujace)
        {
            if (ctrlXKOPEWOS_INWAL == null) ctrlXKOPEWOS_INWAL = new CtrlXKOPEWOS_INWAL(this);
            IWywolanieOknaElementemKolekcji iwok = ctrlXKOPEWOS_INWAL;
            iwok.OtwarcieOknaDoEdycji(oknoWywolujace);
        }
        #endregion
        #region #####  Wywołanie Okna XKOPEWOS_KURSY  #####
        CtrlXKOPEWOS_KURSY ctrlXKOPEWOS_KURSY = null;
        //Wywołanie KPEWOS_SZKOLENIA - Kursy i szkolenia
        public void WywolanieXKOPEWOS_KURSY(Form oknoWywolujace)
        {
            if (ctrlXKOPEWOS_KURSY == null) ctrlXKOPEWOS_KURSY = new CtrlXKOPEWOS_KURSY(this);
            ctrlXKOPEWOS_KURSY.WywolanieKPEWOS_KURSY(oknoWywolujace);
        }
        public void WywolanieOknaElementemKolekcjiXKOPEWOS_KURSY(Form oknoWywolujace)
        {
            if (ctrlXKOPEWOS_KURSY == null) ctrlXKOPEWOS_KURSY = new CtrlXKOPEWOS_KURSY(this);
            IWywolanieOknaElementemKolekcji iwok = ctrlXKOPEWOS_KURSY;
            iwok.OtwarcieOknaDoEdycji(oknoWywolujace);
        }
        #endregion
        #region #####  Wywołanie Okna XKOPEWOS_UPRZAWOD  #####
        CtrlXKOPEWOS_UPRZAWOD ctrlXKOPEWOS_UPRZAWOD = null;
        //Wywołanie KPEWOS_UPRZAWOD - Kwalifikacja zawodowa
        public void WywolanieXKOPEWOS_UPRZAWOD(Form oknoWywolujace)
        {
            if (ctrlXKOPEWOS_UPRZAWOD == null) ctrlXKOPEWOS_UPRZAWOD = new CtrlXKOPEWOS_UPRZAWOD(this);
            ctrlXKOPEWOS_UPRZAWOD.WywolanieKPEWOS_UPRZAWOD(oknoWywolujace);
        }
        public void WywolanieOknaElementemKolekcjiXKOPEWOS_UPRZAWOD(Form oknoWywolujace)
        {
            if (ctrlXKOPEWOS_UPRZAWOD == null) ctrlXKOPEWOS_UPRZAWOD = new CtrlXKOPEWOS_UPRZAWOD(this);
            IWywolanieOknaElementemKolekcji iwok = ctrlXKOPEWOS_UPRZAWOD;
            iwok.OtwarcieOknaDoEdycji(oknoWywolujace);
        }
        #endregion
        #region #####  Wywołanie Okna XKOPEWOS_WYKSZT  #####
        CtrlXKOPEWOS_WYKSZT ctrlXKOPEWOS_WYKSZT = null;
        //Wywołanie KPEWOS_WYKSZT - Wykształcenie
        public void WywolanieXKOPEWOS_WYKSZT(Form oknoWywolujace)
        {
            if (ctrlXKOPEWOS_WYKSZT == null) ctrlXKOPEWOS_WYKSZT = new CtrlXKOPEWOS_WYKSZT(this);
            ctrlXKOPEWOS_WYKSZT.WywolanieKPEWOS_WYKSZT(oknoWywolujace);
        }
        public void WywolanieOknaElementemKolekcjiXKOPEWOS_WYKSZT(Form oknoWywolujace)
        {
            if (ctrlXKOPEWOS_WYKSZT == null) ctrlXKOPEWOS_WYKSZT = new CtrlXKOPEWOS_WYKSZT(this);
            IWywolanieOknaElementemKolekcji iwok = ctrlXKOPEWOS_WYKSZT;
            iwok.OtwarcieOknaDoEdycji(oknoWywolujace);
        }
        #endregion
        #region #####  Wywołanie Okna XKOPEWOS_OSOBISTE  #####
        CtrlXKOPEWOS_OSOBISTE ctrlXKOPEWOS_OSOBISTE = null;
        //Wywołanie KPEWOS_OSOBISTE - Sprawy osobiste
        public void WywolanieXKOPEWOS_OSOBISTE(Form oknoWywolujace)
        {
            if (ctrlXKOPEWOS_OSOBISTE == null) ctrlXKOPEWOS_OSOBISTE = new CtrlXKOPEWOS_OSOBISTE(this);
            ctrlXKOPEWOS_OSOBISTE.WywolanieKPEWOS_OSOBISTE(oknoWywolujace);
        }
        public void WywolanieOknaElementemKolekcjiXKOPEWOS_OSOBISTE(Form oknoWywolujace)
        {
            if (ctrlXKOPEWOS_OSOBISTE == null) ctrlXKOPEWOS_OSOBISTE = new CtrlXKOPEWOS_OSOBISTE(this);
            IWywolanieOknaElementemKolekcji iwok = ctrlXKOPEWOS_OSOBISTE;
            iwok.OtwarcieOknaDoEdycji(oknoWywolujace);
        }
        #endregion
        #region #####  Wywołanie Okna XKOPEWOS_RODZINA  #####
        CtrlXKOPEWOS_RODZINA ctrlXKOPEWOS_RODZINA = null;
        //Wywołanie KPEWOS_RODZINA - Rodzina pracownika
        public void WywolanieXKOPEWOS_RODZINA(Form oknoWywolujace)
        {
            // Unlike most detail controllers, RODZINA also receives the rights object.
            if (ctrlXKOPEWOS_RODZINA == null) ctrlXKOPEWOS_RODZINA = new CtrlXKOPEWOS_RODZINA(this, uprawnienia);
            // The selected-person collection is rebuilt from the chosen-persons table before the
            // window opens, here and in OBCYPRAC, so the window lists the current choice.
            WybranaOsoba.InicjowanieKolekcjiWybranychOsob(WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
            ctrlXKOPEWOS_RODZINA.OtwarcieOknaDoEdycji(oknoWywolujace);
        }
        public void WywolanieOknaElementemKolekcjiXKOPEWOS_RODZINA(Form oknoWywolujace)
        {
            if (ctrlXKOPEWOS_RODZINA == null) ctrlXKOPEWOS_RODZINA = new CtrlXKOPEWOS_RODZINA(this, uprawnienia);
            IWywolanieOknaElementemKolekcji iwok = ctrlXKOPEWOS_RODZINA;
            iwok.OtwarcieOknaDoEdycji(oknoWywolujace);
        }
        #endregion
        #region #####  Wywołanie Okna XKOPEWOS_OBCYPRAC  #####
        CtrlXKOPEWOS_OBCYPRAC ctrlXKOPEWOS_OBCYPRAC = null;
        //Wywołanie KPEWOS_OBCYPRAC - Osoby kontaktowe
        public void WywolanieXKOPEWOS_OBCYPRAC(Form oknoWywolujace)
        {
            if (ctrlXKOPEWOS_OBCYPRAC == null) ctrlXKOPEWOS_OBCYPRAC = new CtrlXKOPEWOS_OBCYPRAC(this);
            WybranaOsoba.InicjowanieKolekcjiWybranychOsob(WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
            ctrlXKOPEWOS_OBCYPRAC.OtwarcieOknaDoEdycji(oknoWywolujace);
        }
        public void WywolanieOknaElementemKolekcjiXKOPEWOS_OBCYPRAC(Form oknoWywolujace)
        {
            if (ctrlXKOPEWOS_OBCYPRAC == null) ctrlXKOPEWOS_OBCYPRAC = new CtrlXKOPEWOS_OBCYPRAC(this);
            IWywolanieOknaElementemKolekcji iwok = ctrlXKOPEWOS_OBCYPRAC;
            iwok.OtwarcieOknaDoEdycji(oknoWywolujace);
        }
        #endregion
        #region #####  Wywołanie Okna XKOPEWOS_KONTAB  #####
        CtrlXKOPEWOS_KONTAB ctrlXKOPEWOS_KONTAB = null;
        //Wywołanie KPEWOS_KONTAB - Konta bankowe
        public void WywolanieXKOPEWOS_KONTAB(Form oknowywolujace)
        {
            if (ctrlXKOPEWOS_KONTAB == null) ctrlXKOPEWOS_KONTAB = new CtrlXKOPEWOS_KONTAB(this);
            // This can throw BrakUprawnienException to the caller when the operator lacks KONTAB
            // rights.
            ctrlXKOPEWOS_KONTAB.WywolanieKPEWOS_KONTAB(oknowywolujace);
        }
        public void WywolanieOknaElementemKolekcjiXKOPEWOS_KONTAB(Form oknowywolujace)
        {
            if (ctrlXKOPEWOS_KONTAB == null) ctrlXKOPEWOS_KONTAB = new CtrlXKOPEWOS_KONTAB(this);
            IWywolanieOknaElementemKolekcji iwok = ctrlXKOPEWOS_KONTAB;
            iwok.OtwarcieOknaDoEdycji(oknowywolujace);
        }
        #endregion
        #endregion


        public event XKOPChangeEventHandler XKOPChange;
        protected CtrlXKOPEWOS(Uprawnienia par_uprawnienia)
            : base(par_uprawnienia)
        {
            // Also stored in uprawnienia, which InicjowanieObiektow and the RODZINA controller
            // read.
            uprawnienia = par_uprawnienia;
        }
        /// <summary>
        /// Returns true only when the register header loads and the operator dictionary is
        /// available. The dataset is created before the header lookup, so it exists even when the
        /// result is false.
        /// </summary>
        protected virtual bool InicjowanieObiektow()
        {
            bool ret = false;
            ctrlXSODef = CntrlXSODef.DajUchwyt(uprawnienia);
            if (WyborOsobKontekst == null)
            {
                KomunikatyXINFRA.XKP.XKP002(nazwaObiektu);
                return false;
            }
            dataset = new XKOPEWOSDataSet();
            // The symbol is first checked for existence. ret becomes true only when the loaded
            // header object is also non-null.
            if (XNagObEw.PoszukiwanyXNagObEwSymbol(SymbolXNagObEw))
            {
                wybranaOsoba = new WybranaOsobaXKOP();

                xkpNagObEw = XNagObEw.DajXNagObEw(SymbolXNagObEw);
                if (xkpNagObEw == null)
                    MessageBox.Show(Infra.KP.KomunikatyKP.KP.KP007(SymbolXNagObEw));
                else
                    ret = true;
                // Fallback chain: company features for the current period, then the company
                // defaults, then an empty object. Whenever the header symbol exists, xkpFirmaCechy
                // ends up non-null.
                xkpFirmaCechy = XFirmaCechy.DajObiekt(CntrlXOkresy.okresFirmy.okresO, SymbolXNagObEw, "");
                if (xkpFirmaCechy == null)
                    xkpFirmaCechy = DaneFirmy.CntrlDaneFirmy.DajDomyslneXFirmaCechy();
                if (xkpFirmaCechy == null)
                    xkpFirmaCechy = new XFirmaCechy();
            }
            else
                OknaDialogowe.AsteriskSzablon(Infra.KP.KomunikatyKP.KP.KP006(SymbolXNagObEw));
            // The operator dictionary is fetched only after the header succeeded, and a null
            // handle turns the result back to false.
            if (ret)
            {
                ctrlXSlowOperator = CntrlXSlowOperator.DajUchwyt(uprawnienia);
                if (ctrlXSlowOperator == null)
                {
                    OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP008("UPRAWNIENIA DO OBSZARU DANYCH"));
                    ret = false;
                }
            }
            return ret;
        }
        public virtual void OknoWyboruXKOPEWOS(IWin32Window oknoRodzica)
        {
            // The window is created on the first call and kept. A later call activates it if it is
            // visible and reopens it otherwise, so only one window exists.
            if (ObslugaWywolaniaInfraMenu == null)
            {
                // The same window goes into both fields, so OknoWlasciciela returns the window the
                // menu handler shows.
                ObslugaWywolaniaInfraMenu = oknowlasciciela = new OknoWyborOsobXKOPEWOS((ICtrlXKOPEWOS)this);
            }
            if (ObslugaWywolaniaInfraMenu.Visible)
            {
                ObslugaWywolaniaInfraMenu.Activate();
            }
            else
            {
                ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(oknoRodzica);
            }
        }
        public XKOP NowyNrEwidXKOP(Form oknowywolujace)
        {
            if (xkpNagObEw == null) return null;

            // When the register is empty and the header is not accepted, the operator sets the
            // range first. Example: zero records with akceptacja false opens XKOPEWOS_ZakresOd;
            // cancelling returns null, and confirming replaces the header.
            if (XKOP.LiczbaRekordow() < 1 && !xkpNagObEw.akceptacja)
            {
                XNagObEw nagZOkna = new XKOPEWOS_ZakresOd(this).PokazOkno(oknowywolujace);
                if (nagZOkna == null) return null;
                xkpNagObEw = nagZOkna;
            }

            if (xkpNagObEw == null) return null;

            // Example: a free number of 57 gives new XKOP(57, symbol). A result of 0 or less shows
            // KP004 and returns null.
            int nowy = XKOP.DajWolnyNrEwid(SymbolXNagObEw);

            if (nowy >= 1)
                return new XKOP(nowy, SymbolXNagObEw);
            else MessageBox.Show(Infra.KP.KomunikatyKP.KPEWOS.KP004);
            return null;
        }
        public Form OknoWlasciciela
        {
            get
            {
                return oknowlasciciela;
            }
        }
        OknoWyborOsobXKOP oknowlasciciela = null;

        /// <summary>
        /// Explicit interface member that forwards to the base rights, so callers using
        /// ICtrlKontekstowa get the same object.
        /// </summary>
        Uprawnienia ICtrlKontekstowa.UprawnieniaOperatora
        {
            get { return base.UprawnieniaOperatora; }
        }
    }
}
