/*
 * Controller of the ZATR program that ties a person-selection context to a KPZATRDataSet holding
 * contract dictionaries, contracts and work history. DajUchwyt and DajUchwytWKontekscie attach the
 * selection context first, then run InicjowanieObiektow, and return null if initialization fails.
 * The controller tracks the selected person and the selected contract, and raises ZmianaUmowy when
 * the contract changes. It opens the person-selection window and creates child window controllers
 * on first use, passing itself to each. Load failures are shown in a MessageBox and are not passed
 * on to the caller.
 */
using Infra.Bezpieczenstwo;
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.KP;
using Infra.KP.Kontekst;
using Infra.KP.Dziedzinowa;
using Infra.XInfra;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Slowniki;

using C1.Win.C1TrueDBGrid;
using Infra.XInfra.XKP;
using C1.Win.C1FlexGrid;
using Infra.Formy;

namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// Kontroler programu nadrzędnego ZATR.
    /// </summary>
    public class CtrlKPZATR : CtrlKontekstowaXKOPAbstract<IObslugaWywolaniaInfraMenu>, ICtrlKontekstowaXKOP, ICtrlKontekstowa, ICtrlWyborOsobXKOP
    {
        /// <summary>
        /// Bezpośredni dostęp do obiektu zarządzającego uprawnieniami operatora i ciągiem wejściowym.
        /// </summary>
        public override CntrlXSODef RefCtrlXSODef
        {
            // Assigned by InicjowanieObiektow from the operator's permissions; both factories run
            // that method before they return the instance.
            get { return ctrlXSODef; }
        }


        /// <summary>
        /// Dostęp do obiektu obsługującego wybór osób w programie, wykorzystywany w interfejsie API.
        /// </summary>
        public virtual IWyborOsobKontekst WyborOsobKontekst
        {
            // Assigned by the factories before InicjowanieObiektow runs, because initialization
            // reads SymbolXNagObEw through this context.
            get { return wyborosobKontekst; }
        }


        /// <summary>
        /// DataSet kontekstowy kontrolera (KPZATRDataSet).
        /// </summary>
        public DataSet DataSetKontekstowej
        {
            // Returns the same object as ZATRDataSet, typed as a plain DataSet for the shared
            // controller interface.
            get { return ZATRDataSet; }
        }


        /// <summary>
        /// Zwraca kontroler KPZATR dla wskazanego kontrolera kontekstowego
        /// </summary>
        /// <param name="ctrlkontekstowa">Kontroler kontekstowy wywołujący</param>
        /// <returns>Wypełniony kontroler</returns>
        public static CtrlKPZATR WywolanieInterfejsem(ICtrlKontekstowaXKOP ctrlkontekstowa)
        {
            // A caller that is already a KPZATR controller is returned unchanged: no new instance
            // is built and its selection is kept.
            if (ctrlkontekstowa is CtrlKPZATR)
                return ctrlkontekstowa as CtrlKPZATR;
            else
            {
                // Builds a separate controller that shares the caller's selection context and
                // permissions; it is null if InicjowanieObiektow fails.
                CtrlKPZATR opzp_ctrlKP = DajUchwytWKontekscie(ctrlkontekstowa.WyborOsobKontekst, ctrlkontekstowa.UprawnieniaOperatora);
                // The caller's person is copied only when it has one; otherwise the empty
                // WybranaOsobaXKOP made during initialization stays in place.
                if (opzp_ctrlKP != null && ctrlkontekstowa.WybranaOsoba != null)
                    opzp_ctrlKP.WybranaOsoba = ctrlkontekstowa.WybranaOsoba;
                return opzp_ctrlKP;
            }
        }


        /// <summary>
        /// tworzy nowy kontroler z własnym kontekstem wyboru osób (statyczny)
        /// </summary>
        /// <param name="par_uprawnienia">Obiekt uprawnienia użytkownika</param>
        /// <returns>Kontroler programu KPZATR</returns>
        public static CtrlKPZATR DajUchwyt(Infra.Bezpieczenstwo.Uprawnienia par_uprawnienia)
        {
            // The constructor only stores the permissions; the controller is usable only after
            // InicjowanieObiektow succeeds.
            CtrlKPZATR daco = new CtrlKPZATR(par_uprawnienia);
            // The context is built around daco before initialization because InicjowanieObiektow
            // reads SymbolXNagObEw through it.
            daco.wyborosobKontekst = new Infra.KP.Kontekst.WyborOsobA.WyborOsobAKontekst(daco);
            if (daco.InicjowanieObiektow())
            {
                // Window calls are registered in the context's collection only after a successful
                // initialization; on failure nothing is registered and null is returned.
                WywolaniaOkienKPBuilder wywolaniaOkienKP = new WywolaniaOkienKPBuilder(daco);
                wywolaniaOkienKP.InicjowanieKolekcjiWywolaniaOkien(daco.wyborosobKontekst.WywolaniaOkienWyborOsob);

                return daco;
            }
            return null;
        }


        /// <summary>
        /// tworzy nowy kontroler działający we wskazanym kontekście wyboru osób
        /// </summary>
        /// <param name="wyborosobkontekst">Kontekst wyboru osób</param>
        /// <param name="uprawnienia">Uprawnienia operatora</param>
        /// <returns>Kontroler programu KPZATR</returns>
        public static CtrlKPZATR DajUchwytWKontekscie(IWyborOsobKontekst wyborosobkontekst, Uprawnienia uprawnienia)
        {
            CtrlKPZATR daco = new CtrlKPZATR(uprawnienia);
            // Unlike DajUchwyt, this reuses an existing context and adds no window calls to its
            // collection.
            daco.wyborosobKontekst = wyborosobkontekst;
            if (daco.InicjowanieObiektow())
                return daco;
            else
                return null;
        }


        /// <summary>
        /// Dostęp do DataSetu wyboru osób z kontekstu
        /// </summary>
        public IWYBOROSOBDataSet WyborOsobDataSet
        {
            get { return WyborOsobKontekst.WyborOsobDataSet; }
        }


        /// <summary>
        /// Dostęp do bieżącej wartości symbolu nagłówka obszaru ewidencji.
        /// </summary>
        public string SymbolXNagObEw
        {
            // Read from the selection context on every access, so it follows any change of symbol
            // made there.
            get { return WyborOsobKontekst.SymbolXNagObEw; }
        }


        /// <summary>
        /// Dostęp do obiektu XNagObEw odpowiadającego bieżącemu symbolowi nagłówka
        /// </summary>
        public XNagObEw XKPNagObEw
        {
            // Assigned only in InicjowanieObiektow, so it keeps the header found at initialization
            // even if the context's symbol changes later.
            get { return xkpNagObEw; }
        }


        protected IWyborOsobKontekst wyborosobKontekst = null;
        protected XNagObEw xkpNagObEw = null;


        /// <summary>
        /// Dostęp do obiektu WybranaOsobaXKOP przechowującego informacje o wyborze osoby
        /// </summary>
        WybranaOsobaXKOP wybranaOsoba = null;
        /// <summary>
        /// The setter is private; in the shown code only InicjowanieObiektow and
        /// WywolanieInterfejsem assign it.
        /// </summary>
        public WybranaOsobaXKOP WybranaOsoba
        {
            get { return wybranaOsoba; }
            private set { wybranaOsoba = value; }
        }


        /// <summary>
        /// Umowa wybranej osoby
        /// </summary>
        private KPKUPiC wybranaUmowa = null;
        public KPKUPiC WybranaUmowa
        {
            get { return wybranaUmowa; }
            // The setter raises ZmianaUmowy only on a real change of contract and rejects a
            // contract that belongs to another person.
            set
            {
                // Clearing fires the event only when a contract was selected; setting null over
                // null does nothing.
                if (value == null)
                {
                    if (wybranaUmowa != null)
                    {
                        wybranaUmowa = value;
                        this.OnZmianaUmowy();
                    }
                }
                else
                {
                    // Needs WybranaOsoba to be set, because it is dereferenced to compare the
                    // registration numbers.
                    if (value.nrEwid != this.WybranaOsoba.NrEwid)
                    {
                        throw new ArgumentException("Umowa nalezy do innej osoby niz wybrana");
                    }
                    // Contracts are compared by nrEwid, nrUmowy and typUmowy rather than by
                    // reference. Example: assigning a new object with the same three values as the
                    // current one leaves the field and the event untouched.
                    if (wybranaUmowa == null || wybranaUmowa.nrEwid != value.nrEwid
                                      || wybranaUmowa.nrUmowy != value.nrUmowy
                                      || wybranaUmowa.typUmowy != value.typUmowy)
                    {
                        wybranaUmowa = value;
                        this.OnZmianaUmowy();
                    }
                }
            }
        }

        #region Wybór umowy w ramach przywoływania innego programu.
        /// <summary>
        /// Ustawienie wybranej umowy na podstawie jej identyfikatora.
        /// </summary>
        /// <param name="umowaId">Identyfikator umowy</param>
        public void UstawWybranaUmowe(UmowaIdentyfikator umowaId)
        {
            // Wczytanie danych osoby
            ZATRDataSet.XKOP.PobierzRekord(SymbolXNagObEw, umowaId.NrEwid);

            // The contract type enum is turned into its stored code with DajKod before the row is
            // looked up by code, number and contract number.
            KPZATRDataSet.KPKUPiCRow ktndpRow = ZATRDataSet.KPKUPiC.PobierzRekord(
              KPEnumRozszerzenia.DajKod(umowaId.TypUmowy),
              umowaId.NrEwid,
              umowaId.NrUmowy);
            KPKUPiC umowa = KPKUPiC.DataRow2KPKUPiC(ktndpRow);
            // Assigned through the property, so the same-person check and the ZmianaUmowy event
            // apply; if umowaId.NrEwid differs from the selected person, an ArgumentException
            // follows.
            WybranaUmowa = umowa;
        }
        #endregion


        /// <summary>
        /// Dostęp do obiektu cech firmy
        /// </summary>
        XFirmaCechy xkpFirmaCechy = null;
        public XFirmaCechy XKPFirmaCechy
        {
            get { return xkpFirmaCechy; }
        }


        /// <summary>
        /// Zdarzenie generowane przy każdej zmianie wybranej umowy
        /// </summary>
        public event EventHandler ZmianaUmowy;


        /// <summary>
        /// Powoduje załadowanie danych do WYBOROSOB
        /// </summary>
        public virtual void WczytanieDanychWYBOROSOBDataSet()
        {
            // With no selection DataSet in the context, the method returns without loading
            // anything.
            if (WyborOsobDataSet == null)
                return;

            // The selection tables are emptied first, so a reload does not add rows on top of
            // earlier ones.
            WyborOsobDataSet.CzyszczeniePrzedWczytaniemDanych();


            // datasource holds a fixed label until the table name is read, so the error message
            // names the table once loading has reached it.
            string datasource = "Błąd";
            try
            {
                // Realizacja - wczytanie tabel realizacji dla wyboru
                datasource = WyborOsobDataSet.XKOPforWYBOROSOB.TableName;
                // Loads the person rows for the current evaluation header symbol into the
                // selection table named by TableName.
                XKOP.DajXKOPEWOSwgDS(WyborOsobDataSet.ObiektDataSet, WyborOsobDataSet.XKOPforWYBOROSOB.TableName, SymbolXNagObEw);
                // Fills the organisational dictionary area names into the same DataSet so the
                // selection grid can display them.
                KPSlKOrg.DajNazwyObszarSlownika(XKPConst.SymbolSlKOrg, WyborOsobDataSet.ObiektDataSet);
            }
            catch (Exception ex)
            {
                // The error is only shown, not rethrown; callers such as WybierzOsoby carry on
                // with whatever was loaded.
                MessageBox.Show(datasource + ": " + ex.Message);
            }
        }


        /// <summary>
        /// Powoduje załadowanie danych do WYBOROSOB na podstawie numeru ewidencyjnego
        /// </summary>
        public void WczytanieNrEwidWYBOROSOBDataSet(int nrewid)
        {
            if (WyborOsobDataSet == null)
                return;

            string datasource = "Błąd";
            try
            {
                // Realizacja - wczytanie tabel realizacji dla wyboru
                datasource = WyborOsobDataSet.XKOPforWYBOROSOB.TableName;
                // Loads the single person nrewid without clearing the tables first and without the
                // dictionary names, so it adds to what is already there.
                XKOP.DajXKOPEWOSwgDS(WyborOsobDataSet.ObiektDataSet, WyborOsobDataSet.XKOPforWYBOROSOB.TableName, SymbolXNagObEw, nrewid);
            }
            catch (Exception ex)
            {
                MessageBox.Show(datasource + ": " + ex.Message);
            }
        }


        /// <summary>
        /// Okno wyboru osób otwarte przez kontroler, używane jako okno właściciela.
        /// </summary>
        public Form OknoWlasciciela
        {
            // Created on the first WywolanieOknoWyboruOsob call; null until then.
            get { return oknowlasciciela; }
        }


        /// <summary>
        /// DataSet programu KPZATR
        /// </summary>
        public KPZATRDataSet ZATRDataSet
        {
            // WczytanieDanychKPZATRDataSet replaces this reference with the DataSet returned by
            // each dictionary load.
            get { return dataset; }
            set { dataset = value; }
        }
       
        /// <summary>
        /// Created in InicjowanieObiektow when initialization succeeds, or later on the first
        /// limits window call.
        /// </summary>
        public CtrlKPZATR_LIMITYABS RefCtrlKPZATR_LIMITYABS
        {
            get { return ctrlKPZATR_LIMITYABS; }
        }


        /// <summary>
        /// Assigned only in InicjowanieObiektow; a null value there makes initialization fail.
        /// </summary>
        public Infra.KP.Kadry.KPEKP.CtrlKPEKP RefCtrlKPEKP
        {
            get { return ctrlKPEKP; }
        }


        /// <summary>
        /// Dostęp do kontrolera absencji udostępnianego przez kontroler KPEKP.
        /// </summary>
        public Infra.KP.Kadry.KPEKP.CtrlKPEKP_ABSENC RefCtrlKPEKP_ABSENC
        {
            // Dodatkowo trzeba się zabezpieczyć na miejscu przed brakiem ctrlKPEKP
            get
            {
                // Returns null instead of throwing when the KPEKP controller is missing; the
                // limits window calls check this before opening.
                if (ctrlKPEKP == null)
                    return null;
                else
                    return ctrlKPEKP.RefCtrlKPEKP_ABSENC;
            }
        }


        public CtrlKPZATR_STAZ RefCtrlKPZATR_STAZ
        {
            get { return ctrlKPZATR_STAZ; }
        }


        /// <summary>
        /// Stays null until the first KURSYBHP window call creates it.
        /// </summary>
        public CtrlKPZATR_KURSYBHP RefCtrlKPZATR_KURSYBHP
        {
            get { return ctrlKPZATR_KURSYBHP; }
        }


        /// <summary>
        /// Stays null until the first BADANIA window call creates it.
        /// </summary>
        public CtrlKPZATR_BADANIA RefCtrlKPZATR_BADANIA
        {
            get { return ctrlKPZATR_BADANIA; }
        }


        /// <summary>
        /// Stays null until the first OKUB window call creates it.
        /// </summary>
        public CtrlKPZUS_OKUB RefCtrlKPZUS_OKUB
        {
            get { return ctrlKPZUS_OKUB; }
        }


        public CtrlKPZATR_NAGRODY RefCtrlKPZATR_NAGRODY
        {
            get { return ctrlKPZATR_NAGRODY; }
        }


        public CtrlKPZATR_KARY RefCtrlKPZATR_KARY
        {
            get { return ctrlKPZATR_KARY; }
        }

        # region Pola i metody prywatne klasy CtrlKPZATR

        /// <summary>
        /// Refers to the same window object as ObslugaWywolaniaInfraMenu once the selection window
        /// has been created.
        /// </summary>
        private OknoWyborOsobXKOP oknowlasciciela = null;
        private KPZATRDataSet dataset = null;
        private Infra.KP.Kadry.KPEKP.CtrlKPEKP ctrlKPEKP = null;

        /// <summary>
        /// chroniony konstruktor obiektu zarządzającego kontekstem
        /// </summary>
        /// <param name="par_uprawnienia">uprawnienia operatora</param>
        protected CtrlKPZATR(Uprawnienia par_uprawnienia)
            : base(par_uprawnienia)
        { ; }


        /// <summary>
        /// Realizuje utworzenie i wypełnienie obiektów zarządzanych przez ten kontroler
        /// </summary>
        /// <returns>Znacznik pomyślności operacji inicjowania obiektów</returns>
        protected bool InicjowanieObiektow()
        {
            bool powodzenie = false;
            // The order matters: ctrlXSODef and the dictionaries are ready before the computed
            // columns that use them are defined.
            ctrlXSODef = Infra.XInfra.CntrlXSODef.DajUchwyt(uprawnienia);

            // A fresh DataSet per controller; the dictionary load that follows may replace it with
            // the set it returns.
            ZATRDataSet = new KPZATRDataSet();
            WczytanieDanychKPZATRDataSet();

            // ADO.NET column expression: the contract code, a space, and the Nazwa of the parent
            // dictionary row through relation KPSlUmowy_KPKUPiC. Example: code U with parent name
            // "Umowa" gives "U Umowa".
            ZATRDataSet.KPKUPiC._OpisKodUmowyColumn.Expression = ZATRDataSet.KPKUPiC.KodUmowyColumn.ColumnName +
                                    "+' '+Parent(KPSlUmowy_KPKUPiC).Nazwa";
            // The end-of-contract description uses the expression supplied by the KPSlZUmowy
            // dictionary type.
            ZATRDataSet.KPKUPiC._OpisKodZakonczColumn.Expression = KPZATRDataSet.KPSlZUmowyIDictionary.DataColumnExpression;
            // The description of PodstDodat is built from the TypUmowyOPraceList entries, using
            // the column name of PodstDodat.
            ZATRDataSet.KPKUPiC._OpisPodstDodatColumn.Expression = (new Infra.XInfra.XKP.StrukturyDanychKP.TypUmowyOPraceList()).WyrazenieColumnExpression(ZATRDataSet.KPKUPiC.PodstDodatColumn.ColumnName);
            // An unknown header symbol shows message KP006 and leaves powodzenie false, so the
            // factories return null.
            if (XNagObEw.PoszukiwanyXNagObEwSymbol(SymbolXNagObEw))
            {
                // A fresh selected-person object is made here; WywolanieInterfejsem may replace it
                // afterwards.
                WybranaOsoba = new WybranaOsobaXKOP();
                xkpNagObEw = XNagObEw.DajXNagObEw(SymbolXNagObEw);
                // A known symbol whose header object cannot be loaded shows KP007 and also fails
                // initialization.
                if (xkpNagObEw == null)
                    OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP007(SymbolXNagObEw));
                else
                    powodzenie = true;
                // Firm features fall back in three steps: the firm period entry for the symbol,
                // then the default features, then an empty XFirmaCechy, so the field is not left
                // null in this branch.
                xkpFirmaCechy = XFirmaCechy.DajObiekt(CntrlXOkresy.okresFirmy.okresO, SymbolXNagObEw, "");
                if (xkpFirmaCechy == null)
                    xkpFirmaCechy = Infra.XInfra.DaneFirmy.CntrlDaneFirmy.DajDomyslneXFirmaCechy();
                if (xkpFirmaCechy == null)
                    xkpFirmaCechy = new XFirmaCechy();
            }
            else
                OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP006(SymbolXNagObEw));

            // Dependent controllers are created only after the header checks succeed, since they
            // are given this controller.
            if (powodzenie)
            {
                ctrlKPZATR_STAZ = new CtrlKPZATR_STAZ(this);
                ctrlKPEKP = Infra.KP.Kadry.KPEKP.CtrlKPEKP.DajUchwytWKontekscie(this);
                // Success now depends on the KPEKP controller; the limits controller is still
                // created on the next line even when this fails.
                powodzenie = ctrlKPEKP != null;
                ctrlKPZATR_LIMITYABS = new CtrlKPZATR_LIMITYABS(this);
            }
            return powodzenie;
        }


        /// <summary>
        /// Wykonanie wybrania wskazanych osób do pracy.
        /// </summary>
        public void WybierzOsoby(params int[] numeryEwid)
        {
            // Reloads the selection tables first, so the marked persons come from current data.
            WczytanieDanychWYBOROSOBDataSet();
            WyborOsobDataSet.WybraneOsoby(numeryEwid);
            // Uses the field directly; it is non-null only after a successful InicjowanieObiektow.
            wybranaOsoba.InicjowanieKolekcjiWybranychOsob(WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
        }


        /// <summary>
        /// Realizuje wczytanie słowników umów do KPZATRDataSet
        /// </summary>
        public void WczytanieDanychKPZATRDataSet()
        {
            // Does nothing when no DataSet has been assigned.
            if (ZATRDataSet == null)
                return;

            string datasource = "Błąd";
            try
            {
                // Each dictionary is loaded in its own try block, so a failure with KPSlUmowy
                // still lets KPSlZUmowy load.
                datasource = ZATRDataSet.KPSlUmowy.TableName;
                ZATRDataSet.KPSlUmowy.Clear();
                // The table is emptied first, then DajWszystko fills it and returns the DataSet,
                // which is cast back and stored.
                ZATRDataSet = (KPZATRDataSet)KPSlUmowy.DajWszystko(ZATRDataSet);
            }
            catch (Exception ex)
            {
                MessageBox.Show(datasource + ": " + ex.Message);
            }
            datasource = "Błąd";
            try
            {
                datasource = ZATRDataSet.KPSlZUmowy.TableName;
                ZATRDataSet.KPSlZUmowy.Clear();
                ZATRDataSet = (KPZATRDataSet)KPSlZUmowy.DajWszystko(ZATRDataSet);
            }
            catch (Exception ex)
            {
                MessageBox.Show(datasource + ": " + ex.Message);
            }
        }
        #endregion

        #region Metody otwierające różne formularze
        /// <summary>
        /// Wywołanie okna wyboru osób w trybie normalnym.
        /// </summary>
        [InfraExecutable("NKP", "KPZATR Zatrudnienie - okno wyboru")]
        [InfraPerm("KP", "ZATR", "OKNO")]
        virtual public void OknoWyboruOsobKPZATR()
        {
            // Normal mode with no parent window.
            WywolanieOknoWyboruOsob(TrybPracySlownikaEnum.Normalny, null);
        }


        /// <summary>
        /// Wywołanie okna wyboru osób w trybie pomocy kontekstowej.
        /// </summary>
        /// <param name="oknoRodzica">Okno wywołujące pomoc.</param>
        /// <returns>Wybrana osoba.</returns>
        public WybranaOsobaXKOP OknoWyboruOsobPomoc(IWin32Window oknoRodzica)
        {
            // Help mode lets the window be used for picking a person for the calling window.
            WywolanieOknoWyboruOsob(TrybPracySlownikaEnum.HelpKontekstowe, oknoRodzica);
            // Returns whatever WybranaOsoba holds once the window call returns.
            return WybranaOsoba;
        }


        private void WywolanieOknoWyboruOsob(TrybPracySlownikaEnum trybpracy, IWin32Window oknoRodzica)
        {
            // The window is created once and kept, so later calls reuse the same form and its
            // state.
            if (ObslugaWywolaniaInfraMenu == null)
            {
                // Both references point to the same new window: one for the menu handling, one for
                // OknoWlasciciela.
                ObslugaWywolaniaInfraMenu = oknowlasciciela = new OknoWyborOsobKPZATR(this);
            }
            DataSet ds = this.DataSetKontekstowej;
            Infra.XInfra.XKP.OknoWyborOsobXKOP opkpokp = ObslugaWywolaniaInfraMenu as Infra.XInfra.XKP.OknoWyborOsobXKOP;
            // The working mode is set on every call, so reopening in another mode changes it on
            // the existing window.
            opkpokp.UstawTrybPracySlownika(trybpracy);
            // A visible window is only brought to the front; otherwise it is shown through the
            // menu-call handling with the given parent.
            if (((IBazowyWywolaniaInfraMenu)ObslugaWywolaniaInfraMenu).Visible)
            {
                ((IBazowyWywolaniaInfraMenu)ObslugaWywolaniaInfraMenu).Activate();
            }
            else
            {
                ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(oknoRodzica);
            }
        }
        #endregion


        #region Obsługa użytkownika: Okno wywołania formularzy programu
        private CtrlKPZATR_UP ctrlKPZATR_UP = null;


        /// <summary>
        /// Informuje Kontroler aby uruchomił formularz GUI wskazanego programu
        /// </summary>
        public void WywolanieKPZATR_UP(Form oknowywolujace)
        {
            WywolanieKPZATR_UP(oknowlasciciela, false, false, false);
        }
        /// <summary>
        /// Informuje Kontroler aby uruchomił formularz GUI wskazanego programu
        /// </summary>
        /// <param name="oknowywolujace">Okno wywołujące — określa okno powiązane z wywoływanym kontrolerem.</param>
        /// <param name="showInTaskbar">Znacznik informuje czy wywołane okno ma być widoczne na pasku zadań Windows.</param>
        public void WywolanieKPZATR_UP(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            // The child controller is created on first use and reused afterwards; it gets this
            // controller as its parent.
            if (ctrlKPZATR_UP == null)
                ctrlKPZATR_UP = new CtrlKPZATR_UP(this);
            ctrlKPZATR_UP.WywolanieKPZATR_UP(oknowywolujace, showInTaskbar, dialog, ukryjMenu);
        }
        /// <summary>
        /// Opens the same child controller's window through the collection-element interface,
        /// creating the controller first if needed.
        /// </summary>
        public void WywolanieOknaElementemKolekcjiKPZATR_UP(Form oknowywolujace)
        {
            if (ctrlKPZATR_UP == null)
                ctrlKPZATR_UP = new CtrlKPZATR_UP(this);
            (ctrlKPZATR_UP as IWywolanieOknaElementemKolekcji).OtwarcieOknaDoEdycji(oknowywolujace);
        }


        private CtrlKPZATR_LIMITYABS ctrlKPZATR_LIMITYABS = null;


        public void WywolanieKPZATR_LIMITYABS(Form oknowywolujace)
        {
            WywolanieKPZATR_LIMITYABS(oknowywolujace, false, false, false);
        }
        public void WywolanieKPZATR_LIMITYABS(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryMenu)
        {
            // Without the absence controller from KPEKP, the method returns silently and no window
            // opens.
            if (RefCtrlKPEKP_ABSENC == null)
                return;

            // The stay controller is ensured before the limits controller, and both are created on
            // demand with this as parent.
            if (ctrlKPZATR_STAZ == null)
                ctrlKPZATR_STAZ = new CtrlKPZATR_STAZ(this);
            if (ctrlKPZATR_LIMITYABS == null)
                ctrlKPZATR_LIMITYABS = new CtrlKPZATR_LIMITYABS(this);

            // The limits controller opens its window through WywolanieKPZATR_URLOP, passing the
            // same flags.
            ctrlKPZATR_LIMITYABS.WywolanieKPZATR_URLOP(oknowywolujace, showInTaskbar, dialog, ukryMenu);
        }
        public void WywolanieOknaElementemKolekcjiKPZATR_LIMITYABS(Form oknowywolujace)
        {
            // Same preconditions as the limits window call above, then opens the window through
            // the collection-element interface.
            if (RefCtrlKPEKP_ABSENC == null)
                return;

            if (ctrlKPZATR_STAZ == null)
                ctrlKPZATR_STAZ = new CtrlKPZATR_STAZ(this);
            if (ctrlKPZATR_LIMITYABS == null)
                ctrlKPZATR_LIMITYABS = new CtrlKPZATR_LIMITYABS(this);

            (ctrlKPZATR_LIMITYABS as IWywolanieOknaElementemKolekcji).OtwarcieOknaDoEdycji(oknowywolujace);
        }



        /// <summary>
        /// Kontroler okna kursów BHP
        /// </summary>
        private CtrlKPZATR_KURSYBHP ctrlKPZATR_KURSYBHP = null;
        public void WywolanieKPZATR_KURSYBHP(Form oknowywolujace)
        {
            WywolanieKPZATR_KURSYBHP(oknowywolujace, false, false, false);
        }
        /// <summary>
        /// Informuje Kontroler aby uruchomił formularz GUI wskazanego programu: okno kursów BHP
        /// </summary>
        public void WywolanieKPZATR_KURSYBHP(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            // Created on first use and reused by later calls, including the collection-element
            // variant below.
            if (ctrlKPZATR_KURSYBHP == null)
                ctrlKPZATR_KURSYBHP = new CtrlKPZATR_KURSYBHP(this);
            ctrlKPZATR_KURSYBHP.WywolanieKPZATR_KURSYBHP(oknowywolujace, showInTaskbar, dialog, ukryjMenu);
        }
        public void WywolanieOknaElementemKolekcjiKPZATR_KURSYBHP(Form oknowywolujace)
        {
            if (ctrlKPZATR_KURSYBHP == null)
                ctrlKPZATR_KURSYBHP = new CtrlKPZATR_KURSYBHP(this);
            (ctrlKPZATR_KURSYBHP as IWywolanieOknaElementemKolekcji).OtwarcieOknaDoEdycji(oknowywolujace);
        }


        /// <summary>
        /// Kontroler okna badań
        /// </summary>
        private CtrlKPZATR_BADANIA ctrlKPZATR_BADANIA = null;
        public void WywolanieKPZATR_BADANIA(Form oknowywolujace)
        {
            WywolanieKPZATR_BADANIA(oknowywolujace, false, false, false);
        }
        /// <summary>
        /// Informuje Kontroler aby uruchomił formularz GUI wskazanego programu: okno badań
        /// </summary>
        public void WywolanieKPZATR_BADANIA(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            // Created on first use and reused by later calls, including the collection-element
            // variant below.
            if (ctrlKPZATR_BADANIA == null)
                ctrlKPZATR_BADANIA = new CtrlKPZATR_BADANIA(this);
            ctrlKPZATR_BADANIA.WywolanieKPZATR_BADANIA(oknowywolujace, showInTaskbar, dialog, ukryjMenu);
        }
        public void WywolanieOknaElementemKolekcjiKPZATR_BADANIA(Form oknowywolujace)
        {
            if (ctrlKPZATR_BADANIA == null)
                ctrlKPZATR_BADANIA = new CtrlKPZATR_BADANIA(this);
            (ctrlKPZATR_BADANIA as IWywolanieOknaElementemKolekcji).OtwarcieOknaDoEdycji(oknowywolujace);
        }


        /// <summary>
        /// Kontroler okna OKUB
        /// </summary>
        private CtrlKPZUS_OKUB ctrlKPZUS_OKUB = null;
        public void WywolanieKPZUS_OKUB(Form oknowywolujace)
        {
            WywolanieKPZUS_OKUB(oknowywolujace, false, false, false);
        }
        /// <summary>
        /// Informuje Kontroler aby uruchomił formularz GUI wskazanego programu: okno OKUB
        /// </summary>
        public void WywolanieKPZUS_OKUB(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            // Created on first use and reused by later calls, including the collection-element
            // variant below.
            if (ctrlKPZUS_OKUB == null)
                ctrlKPZUS_OKUB = new CtrlKPZUS_OKUB(this);
            ctrlKPZUS_OKUB.WywolanieKPZUS_OKUB(oknowywolujace, showInTaskbar, dialog, ukryjMenu);
        }
        public void WywolanieOknaElementemKolekcjiKPZUS_OKUB(Form oknowywolujace)
        {
            if (ctrlKPZUS_OKUB == null)
                ctrlKPZUS_OKUB = new CtrlKPZUS_OKUB(this);
            (ctrlKPZUS_OKUB as IWywolanieOknaElementemKolekcji).OtwarcieOknaDoEdycji(oknowywolujace);
        }


        /// <summary>
        /// Kontroler danych o stażu pracy
        /// </summary>
        private CtrlKPZATR_STAZ ctrlKPZATR_STAZ = null;


        /// <summary>
        /// Informuje Kontroler aby uruchomił formularz GUI wskazanego programu: okno stażu
        /// </summary>
        public void WywolanieKPZATR_STAZ(Form oknowywolujace)
        {
            // Usually already exists because InicjowanieObiektow creates it; the check covers the
            // case where it does not.
            if (ctrlKPZATR_STAZ == null)
                ctrlKPZATR_STAZ = new CtrlKPZATR_STAZ(this);
            ctrlKPZATR_STAZ.WywolanieKPZATR_STAZ(oknowywolujace);
        }
        /// <summary>
        /// Otwarcie okna stażu do edycji elementu kolekcji
        /// </summary>
        public void WywolanieOknaElementemKolekcjiKPZATR_STAZ(Form oknowywolujace)
        {
            if (ctrlKPZATR_STAZ == null)
                ctrlKPZATR_STAZ = new CtrlKPZATR_STAZ(this);
            (ctrlKPZATR_STAZ as IWywolanieOknaElementemKolekcji).OtwarcieOknaDoEdycji(oknowywolujace);
        }



        /// <summary>
        /// nagrody
        /// </summary>
        private CtrlKPZATR_NAGRODY ctrlKPZATR_NAGRODY = null;


        /// <summary>
        /// Informuje Kontroler aby uruchomił formularz GUI wskazanego programu: okno nagród
        /// </summary>
        public void WywolanieKPZATR_NAGRODY(Form oknowywolujace)
        {
            // Created on first use; this variant takes only the calling window, with no taskbar,
            // dialog or menu flags.
            if (ctrlKPZATR_NAGRODY == null)
                ctrlKPZATR_NAGRODY = new CtrlKPZATR_NAGRODY(this);
            ctrlKPZATR_NAGRODY.WywolanieKPZATR_NAGRODY(oknowywolujace);
        }
        public void WywolanieOknaElementemKolekcjiKPZATR_NAGRODY(Form oknowywolujace)
        {
            if (ctrlKPZATR_NAGRODY == null)
                ctrlKPZATR_NAGRODY = new CtrlKPZATR_NAGRODY(this);
            (ctrlKPZATR_NAGRODY as IWywolanieOknaElementemKolekcji).OtwarcieOknaDoEdycji(oknowywolujace);
        }


        /// <summary>
        /// kary
        /// </summary>
        private CtrlKPZATR_KARY ctrlKPZATR_KARY = null;


        /// <summary>
        /// Informuje Kontroler aby uruchomił formularz GUI wskazanego programu: okno kar
        /// </summary>
        public void WywolanieKPZATR_KARY(Form oknowywolujace)
        {
            // Created on first use; this variant takes only the calling window, with no taskbar,
            // dialog or menu flags.
            if (ctrlKPZATR_KARY == null)
                ctrlKPZATR_KARY = new CtrlKPZATR_KARY(this);
            ctrlKPZATR_KARY.WywolanieKPZATR_KARY(oknowywolujace);
        }
        public void WywolanieOknaElementemKolekcjiKPZATR_KARY(Form oknowywolujace)
        {
            if (ctrlKPZATR_KARY == null)
                ctrlKPZATR_KARY = new CtrlKPZATR_KARY(this);
            (ctrlKPZATR_KARY as IWywolanieOknaElementemKolekcji).OtwarcieOknaDoEdycji(oknowywolujace);

        }


        #endregion


        #region Metody zdarzeń KPZATR
        /// <summary>
        /// Raises ZmianaUmowy with empty arguments; called by the WybranaUmowa setter only when the
        /// contract really changes.
        /// </summary>
        protected virtual void OnZmianaUmowy()
        {
            // Without subscribers the event field is null, so it is checked before the call.
            if (ZmianaUmowy != null)
            {
                ZmianaUmowy(this, EventArgs.Empty);
            }
        }
        #endregion


        #region Metody przywoływania danych osoby  do DataSetu KPZATRDataSet
        /// <summary>
        /// Powoduje załadowanie danych o umowach wybranej osoby, jeśli nie zostały jeszcze wczytane
        /// </summary>
        public bool WczytanieDanychWybranejOsobyDataSet_Umowy()
        {
            // The selected person's XKOP row must already be in the DataSet; without it the method
            // returns false.
            KPZATRDataSet.XKOPRow ktrRow = ZATRDataSet.XKOP.PobierzRekord(WybranaOsoba.SymbolXNagObEw, WybranaOsoba.NrEwid);
            if (ktrRow == null)
                return false;
            if (ZATRDataSet == null)
                return false;

            // Sprawdzenie czy nie zaladowano poprzednio danych o umowach osoby
            if (ktrRow.GetKPKUPiCRows().Length == 0)
            {
                // Contracts are fetched only when the person row has no child contract rows yet,
                // so repeated calls do not load them twice; true is returned either way.
                Infra.KP.Dziedzinowa.KPKUPiC.DajUmowy(WybranaOsoba.NrEwid, this.ZATRDataSet);
            }
            return true;

        }
        #endregion


        #region Metody przywoływania danych dla wybranej osoby  do DataSetu KPZATRDataSet

        public bool WczytanieDanychWybranejOsobyDataSet_HistoriaPracy()
        {
            if (ZATRDataSet == null)
                return false;

            // Unlike the contract load, the history is reloaded on every call for each contract of
            // the selected person.
            foreach (KPZATRDataSet.KPKUPiCRow umowaRow in ZATRDataSet.KPKUPiC.WybierzUmowyOsoby(WybranaOsoba.NrEwid))
            {
                // Existing history rows of the contract are removed first so the reload does not
                // add duplicates.
                ZATRDataSet.KPKHP.UsunZapisyUmowy(umowaRow.NrEwid, umowaRow.TypUmowy, umowaRow.NrUmowy);
                // Only the first character of TypUmowy is passed as the contract type.
                Infra.KP.Dziedzinowa.KPKHP.ZapisyHistoriaUmowy(umowaRow.NrEwid, umowaRow.TypUmowy[0], umowaRow.NrUmowy, ZATRDataSet);
                // Marks the contract row as having its history loaded.
                umowaRow._Loaded = true;
            }
            return true;
        }

        #endregion


        #region Lokalne szybkie przywołania praconika dataset

        /// <summary>
        /// Searches only rows already in the controller's DataSet; nothing is read from the
        /// database here.
        /// </summary>
        public DataRow[] UmowyOPraceWybranejOsoby(int nrewid)
        {
            return ZATRDataSet.KPKUPiC.WybierzUmowyOsoby(nrewid);
        }


        public void FindWarunkiZatrudn(int nrewid, string typumowy, string rodzajumowy, DateTime datazmiany,
                                                   ref KPKUPiC kpkupic, ref KPKHP kpkhp)
        {
            DataRow[] ktndpWybrano = null;
            // A contract passed in by the caller is used as it is; only a null one is searched
            // for, taking the first row matching type, kind and date.
            if (kpkupic == null)
            {

                ktndpWybrano = ZATRDataSet.KPKUPiC.WybierzUmowyOsoby(nrewid, typumowy, rodzajumowy, datazmiany);
                if (ktndpWybrano.Length != 0)
                    kpkupic = KPKUPiC.DataRow2KPKUPiC(ktndpWybrano[0]);
            }
            // Looks up the history record for the date with mask MaskaAU; kpkhp is set to null
            // when there is none, so no earlier value survives.
            DataRow KPKHP_dataRow = ZATRDataSet.KPKHP.WyszukajZapisDataZmiany(kpkupic, TypZmianyHistoriaPracy.MaskaAU, datazmiany) as DataRow;
            if (KPKHP_dataRow == null)
                kpkhp = null;
            else
                kpkhp = KPKHP.DataRow2KPKHP(KPKHP_dataRow);

        }

        public KPKUPiC FindBiezacaUmowaNaDzien(int nrewid, DateTime datazmiany)
        {
            DataRow[] ktndpWybrano = null;

            // Takes the first contract valid on the given day from the controller's DataSet, or
            // null when none is valid.
            ktndpWybrano = ZATRDataSet.KPKUPiC.WybierzWazneUmowyOsoby(nrewid, datazmiany);
            if (ktndpWybrano.Length != 0)
                return KPKUPiC.DataRow2KPKUPiC(ktndpWybrano[0]);
            return null;
        }

        /// <summary>
        /// Static variant that searches the given table instead of the controller's DataSet,
        /// limited to employment contracts of kind podstdodat.
        /// </summary>
        public static KPKUPiC FindBiezacaUmowaNaDzien(int nrewid, string podstdodat, DateTime datazmiany, IKPKUPiCInfraTable dt)
        {
            DataRow[] ktndpWybrano = KPKUPiCInfraTable.WybierzWaznaUmowaOPraceOsoby(nrewid, podstdodat, datazmiany, dt);
            KPKUPiC umowa = null;
            if (ktndpWybrano.Length != 0)
                umowa = KPKUPiC.DataRow2KPKUPiC(ktndpWybrano[0]);

            return umowa;
        }

        /// <summary>
        /// Both period lookups fix the contract type to the employment contract symbol and convert
        /// the first or last row found in the period.
        /// </summary>
        public static KPKUPiC FindPierwszaUmowaOkres(int nrewid, string podstdodat, DateTime datapocz, DateTime datakonc, IKPKUPiCInfraTable dt)
        {
            KPKUPiC umowa = KPKUPiC.DataRow2KPKUPiC(KPKUPiCInfraTable.WybierzPierwszaUmowaOkres(nrewid, TypUmowy.UmowaOPrace.Symbol.ToString(), podstdodat, datapocz, datakonc, dt));

            return umowa;
        }

        public static KPKUPiC FindOstatniaUmowaOkres(int nrewid, string podstdodat, DateTime datapocz, DateTime datakonc, IKPKUPiCInfraTable dt)
        {
            KPKUPiC umowa = KPKUPiC.DataRow2KPKUPiC(KPKUPiCInfraTable.WybierzOstatniaUmowaOkres(nrewid, TypUmowy.UmowaOPrace.Symbol.ToString(), podstdodat, datapocz, datakonc, dt));

            return umowa;
        }

        /// <summary>
        /// Static, so a single instance is shared by all controllers in the process.
        /// </summary>
        public static WarZatrudKPZATRANEKS WarZatrud_KPZATRANEKS = new WarZatrudKPZATRANEKS();


        #endregion


        /// <summary>
        /// Explicit interface implementation that returns the permissions kept by the base class.
        /// </summary>
        Uprawnienia ICtrlKontekstowa.UprawnieniaOperatora
        {
            get { return base.UprawnieniaOperatora; }
        }
    }
}
