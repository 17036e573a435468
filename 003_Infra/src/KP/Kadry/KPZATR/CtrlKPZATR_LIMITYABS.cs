/*
 * Manages one employee's absence-limit records for employment contracts. It keeps its own dataset
 * of limit rows and fills it for the selected person from the context controller's data and from
 * the database. It opens the start-conditions dialog, the limit window and the add, modify and
 * delete forms. Saves and deletes run in transactions on the shared static connection, are then
 * mirrored into the dataset, and finally raise a static change event. It also works out running
 * limit totals, proportional leave and the leave entitlement earned from seniority and working
 * time. SetBaza must be called before any database operation, because the connection starts as
 * null.
 */
#region ***USINGS                                                  ***

using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Logika;
using static Infra.KP.Kadry.KPEKP.Model.DSAbsencje;
using Infra.Standardy;
using Infra.Testy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Pomocnicze;
using Infra.XInfra.XKP.StrukturyDanychKP;
using StrukturyDanychKP = Infra.XInfra.XKP.StrukturyDanychKP;
using XKOP = Infra.XInfra.XKP.XKOP;

#endregion

namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// Controller registered as a context element under the id "KPZATR_LIMITYABS". It works
    /// alongside a CtrlKPZATR, which supplies the selected person, operator permissions, contract
    /// data and the related seniority and absence controllers.
    /// </summary>
    [InitDb()]
    public class CtrlKPZATR_LIMITYABS : CtrlOknoWybranaOsobaXKOP
    {
        #region STATIC FIELDS

        /// <summary>
        /// One connection object is shared by all instances. It stays null until SetBaza is called,
        /// and Wywolanie_Usun, ZapisanieDanychDoBazy and UsunZapisyUmowy use it whenever they
        /// handle their own transaction.
        /// </summary>
        private static DostepBd baza = null;

        #endregion

        #region PUBLIC INTERFACE STATIC

        /// <summary>
        /// The event is static, so a handler subscribed here hears changes made through every
        /// instance, not just one.
        /// </summary>
        public static event EventHandler Modyfikacja_KPLimityAbsPrac_StaticEvent;

        /// <summary>
        /// Raised only after a successful delete or an in-memory update, with this instance as
        /// sender. If a handler throws, handlers after it in the invocation list are skipped, a
        /// message names the event and false is returned; no caller in this class checks the
        /// result.
        /// </summary>
        public bool Run_Modyfikacja_KPLimityAbsPrac_StaticEvent()
        {
            try {
                if (Modyfikacja_KPLimityAbsPrac_StaticEvent != null)
                    Modyfikacja_KPLimityAbsPrac_StaticEvent(this, new EventArgs());
            } catch {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKPSERWIS.XKPSERWIS002("Modyfikacja_KPLimityAbsPrac_StaticEvent"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Holds the values taken from the most recent start-conditions dialog. It is null before
        /// the first dialog and after a dialog that returned no conditions.
        /// </summary>
        public WartosciPoczOknaEdycjiLimitow RefWartosciPoczOknaEdycjiLimitow
        {
            get
            {
                return wartpoczOknaEdycjiLimitow;
            }
        }

        /// <summary>
        /// Must be called before any method that opens a connection or transaction, or those calls
        /// dereference a null connection.
        /// </summary>
        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        #endregion

        #region PUBLIC INTERFACE OBJECT

        public CtrlKPZATR CtrlKontekstowa
        {
            get
            {
                return ctrlkontekstowa;
            }
        }

        public KPZATRLIMITYABSDataSet ZATRLIMITYABSDataSet
        {
            get
            {
                return dataset;
            }
        }

        /// LENIWE PARAMETRY DLA KLAS KONTEKSTU
        public CtrlXSlSkPl Ctrl_XSlSkPl
        {
            get
            {
                // Created on first access with the context controller's operator permissions, and
                // its component dictionary is loaded only then. Later accesses reuse the same
                // instance without reloading. This relies on ctrlkontekstowa, which the
                // constructor sets.
                if (ctrl_XSlSkPl == null) {
                    ctrl_XSlSkPl = CtrlXSlSkPl.DajUchwyt(ctrlkontekstowa.UprawnieniaOperatora);
                    ctrl_XSlSkPl.WczytanieDanychKPSKLPLDataSet();
                }
                return ctrl_XSlSkPl;
            }
        }


        #endregion

        #region PARAMETRY

        /// <summary>
        /// Filled by WywolanieWARPOCZ_GRUMROKSLSKPL and checked before the limit window opens.
        /// </summary>
        private WartosciPoczOknaEdycjiLimitow wartpoczOknaEdycjiLimitow = null;
        private CtrlKPZATR ctrlkontekstowa = null;
        private KPZATRLIMITYABSDataSet dataset = null;
        private CtrlXSlSkPl ctrl_XSlSkPl = null;
        private KPZATR_LIMITYABS_Dopisz okno_KPZATR_LIMITYABS_Dopisz = null;
        /// <summary>
        /// One window reference serves both the person-selection window and the limit window. It is
        /// replaced only when it is missing, disposing or cannot take focus.
        /// </summary>
        private OknoWybranaOsobaXKOP oknoedycji = null;
        /// <summary>
        /// The start-conditions dialog is created once and then reused, so values left in it carry
        /// over to the next call.
        /// </summary>
        private WARPOCZ_GRUMROKSLSKPL oknowarpocz = null;
        private XKOP xKop = null;
        /// <summary>
        /// Nothing in this class reassigns it, so loading always takes the UmowaOPrace branch of
        /// the switch in WczytanieDanychWybranejOsobyDataSet.
        /// </summary>
        public readonly StrukturyDanychKP.TypUmowy typUmowy = StrukturyDanychKP.TypUmowy.UmowaOPrace;

        #endregion

        #region METODY PUBLICZNE

        #region INIT

        public CtrlKPZATR_LIMITYABS(CtrlKPZATR ctrlkpzatr)
            : base(ctrlkpzatr)
        {
            // Computed columns are set up on the new dataset right away, so every row added later
            // shows them.
            dataset = new KPZATRLIMITYABSDataSet();
            TypZmianyLimityAbsencjiList typzmianylimytabslist = new TypZmianyLimityAbsencjiList();
            // The action description column is built as an expression over the Akcja3 column. It
            // therefore follows edits to Akcja3 without any code.
            dataset.KPLimityAbsPrac._AkcjaOpisColumn.Expression = typzmianylimytabslist.WyrazenieColumnExpression(dataset.KPLimityAbsPrac.Akcja3Column.ColumnName);
            dataset.KPLimityAbsPrac._SySlowNrEwidTypUmowyNrUmowyColumn.Expression = "Parent(" + dataset.RelationXKOP_KPLimityAbsPrac.RelationName + ").SySlow + '|' + " + dataset.KPLimityAbsPrac.NrEwidColumn.ColumnName
                + " + '|' + " + dataset.KPLimityAbsPrac.TypUmowyColumn.ColumnName + " + '|' + " + dataset.KPLimityAbsPrac.NrUmowyColumn.ColumnName;

            ctrlkontekstowa = ctrlkpzatr;
            // The person is taken from the context at construction and taken again on each window
            // call, because the context's selection can change in between.
            wybranaosobaXKOP = ctrlkontekstowa.WybranaOsoba;

        }
        #endregion

        #region OBSŁUGA FORMULARZY

        /// <summary>
        /// Wyświetlenie okna wyboru os.poprzedzone załadowaniem danych podstawowych
        /// <param name="oknowywolujace">Okno wywołujące nowe okno</param>
        /// </summary>
        public void Wywolanie_Okna(Form oknowywolujace)
        {
            wybranaosobaXKOP = CtrlKontekstowa.WybranaOsoba;
            // Rebuilds the collection of chosen people from the selection dataset before the
            // window opens, so the window shows the current selection.
            wybranaosobaXKOP.InicjowanieKolekcjiWybranychOsob(WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
            // CanFocus is false for a closed or hidden form. Checking it here stops the code
            // reusing a window that can no longer be shown.
            if (oknoedycji == null || oknoedycji.Disposing || !oknoedycji.CanFocus) oknoedycji = new OknoWybranaOsobaXKOP(this);
            oknoedycji.OtworzOknoDoEdycji(oknowywolujace);
        }

        public void WywolanieKPZATR_URLOP(Form oknowywolujace)
        {
            // Uses the full overload with all three display flags false: not in the taskbar, not
            // modal, menu shown.
            WywolanieKPZATR_URLOP(oknowywolujace, false, false, false);
        }

        public void WywolanieKPZATR_URLOP(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            // Both public overloads rebuild the chosen-people collection. Only
            // OtwarcieOknaDoEdycji skips that step.
            WywolanieKPZATR_URLOP(oknowywolujace, true, showInTaskbar, dialog, ukryjMenu);
        }

        /// <summary>
        /// Order of steps: refresh the person, optionally rebuild the selection, ask for start
        /// conditions and stop on anything but OK, check the conditions, then create or reuse the
        /// limit window.
        /// </summary>
        void WywolanieKPZATR_URLOP(Form oknowywolujace, bool rekonstrukcjadanych, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            //Pobieranie osoby z kontekstu
            wybranaosobaXKOP = CtrlKontekstowa.WybranaOsoba;
            if (rekonstrukcjadanych) wybranaosobaXKOP.InicjowanieKolekcjiWybranychOsob(WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);

            DialogResult result = WywolanieWARPOCZ_GRUMROKSLSKPL(oknowywolujace);
            if (result != DialogResult.OK) return;
            // Null conditions and conditions flagged as not filled are both rejected with a
            // message, and no window opens.
            if (wartpoczOknaEdycjiLimitow == null || !wartpoczOknaEdycjiLimitow.ObiektPrawidlowoWypelniony) {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP021("OKNO PREZENTACJI LIMITÓW ABSENCJI"));
            } else {
                // The person's rows are loaded before a new window binds them: a binding source over
                // a relation of an empty parent table cannot take the window's sort (Mono).
                if (oknoedycji == null || oknoedycji.Disposing || !oknoedycji.CanFocus) { WczytanieDanychWybranejOsobyDataSet(); oknoedycji = new KPZATR_LIMITYABS(this); }
                // An existing window is reused here without reloading the person's rows.
                oknoedycji.OtworzOknoDoEdycji(oknowywolujace, showInTaskbar, dialog, ukryjMenu);
            }
        }

        /// <summary>
        /// Shows the start-conditions dialog and stores a copy of what it returns. The result
        /// decides whether the limit window may open.
        /// </summary>
        DialogResult WywolanieWARPOCZ_GRUMROKSLSKPL(IWin32Window oknoRodzica)
        {
            if (oknowarpocz == null)
            {
                oknowarpocz = new WARPOCZ_GRUMROKSLSKPL(Ctrl_XSlSkPl);
                KPSKLPLDataSet.XSlSkPlRow xSkLacRow = null;
                // The absence symbol is preset only when the dialog is first built. It uses the
                // first dictionary row of the annual-leave type; with no such row the symbol stays
                // as the dialog sets it.
                DataRow[] listaXSlSKPL =
                    Ctrl_XSlSkPl.WyszukajWgTypu(TypySkladnikowPlac.SlownikA.UrlopWypoczynkowy);
                //Aktualizacja wartosci kontrolek
                if (listaXSlSKPL.Length > 0)
                {
                    xSkLacRow = listaXSlSKPL[0] as KPSKLPLDataSet.XSlSkPlRow;
                    oknowarpocz.SymbolAbsencji = xSkLacRow.KodSkl;
                }
            }
            IWARPOCZ_GRUMROKSLSKPL warunki = null;
            var res = oknowarpocz.OtworzWarunkiPocz_KPZATR_LIMITYABS(out warunki, oknoRodzica);
            if (warunki == null) wartpoczOknaEdycjiLimitow = null;
            else wartpoczOknaEdycjiLimitow = new WartosciPoczOknaEdycjiLimitow(warunki);
            return res;
        }

        /// <summary>
        /// Set from the person's row in the context ZATRDataSet while the data loads. Later steps
        /// use it as the key into this dataset.
        /// </summary>
        public XKOP XKop
        {
            get
            {
                return xKop;
            }
            set
            {
                xKop = value;
            }
        }

        #endregion

        #region EDYCJA INSTANCJI LIMITU ABSENCJI NB. 1 DNIOWEGO

        /// <summary>
        /// Wyświetla formularz do edycji limitów o dacie uprawniaj. unikalnej dla umowy 
        /// </summary>
        public void Wywolanie_Dopisz(Form oknowywolujace, int rok, char um_podstdodatk, string kodskladn, KPKUPiC kpkupic)
        {
            // The pay component is looked up by code through the IoC container. Its type mask
            // decides which form edits the new record.
            ICntrlHarmonogramy ctrlharm = IoC.DajObiekt<ICntrlHarmonogramy>();
            Infra.XInfra.XSlSkPl skladnik = ctrlharm.DajSkladnikPlac(kodskladn);
            // For an annual-leave component, the reusable add window gets a fresh record built
            // from the selected person, the given year, the UmowaOPrace type, the basic/additional
            // symbol, the code and the current time. Every other component type goes to the modal
            // correction form, which is built from kpkupic's person and contract kind.
            if (skladnik.typSkPl == TypySkladnikowPlac.SlownikA.UrlopWypoczynkowy.MaskaTypu) {
                if (okno_KPZATR_LIMITYABS_Dopisz == null) okno_KPZATR_LIMITYABS_Dopisz = new KPZATR_LIMITYABS_Dopisz(this);
                KPLimityAbsPrac kplimityabsprac = new KPLimityAbsPrac(WybranaOsoba.NrEwid, rok, TypUmowy.UmowaOPrace.Symbol, um_podstdodatk, kodskladn, DateTime.Now, 0);
                okno_KPZATR_LIMITYABS_Dopisz.OtworzDoEdycji(kplimityabsprac, TrybPracyDopiszModyfikujEnum.Dopisz, oknowywolujace);
            } else {
                ICntrlAbsencje ctrlAbsencje = IoC.DajObiekt<ICntrlAbsencje>();
                KPZATR_LIMITYABS_Dopisz_Kor formEditKP_LIMIT_ABS = new KPZATR_LIMITYABS_Dopisz_Kor(CtrlKontekstowa.UprawnieniaOperatora, kpkupic.nrEwid, kodskladn, rok, KPEnumParser.DajTypUmowyOPrace(kpkupic.podstDodat.ToString()));
                DialogResult result = formEditKP_LIMIT_ABS.ShowDialog(oknowywolujace);
                if (result == DialogResult.OK) {
                    // The record is written to the database in its own transaction first. It
                    // enters the dataset only if that write succeeds, so a failed save leaves the
                    // in-memory rows unchanged and shows a message instead.
                    if (ZapisanieDanychDoBazy(formEditKP_LIMIT_ABS.DaneWprowadzone, true)) {
                        ZapamietanieDanychDataSet(formEditKP_LIMIT_ABS.DaneWprowadzone);
                    } else {
                        OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP020("ROCZNY LIMIT ABSENCJI"));
                    }
                }
            }
        }

        public void Wywolanie_Zmien(Form oknowywolujace, KPLimityAbsPrac kplimityabsprac)
        {
            // Records whose action is BO, Ekwiwalent or Inne are edited in the modal correction
            // form. Every other action goes to the add window in modify mode.
            if (kplimityabsprac.akcja3 == TypZmianyLimityAbsencji.BOroku.Symbol || kplimityabsprac.akcja3 == TypZmianyLimityAbsencji.Ekwiwalent.Symbol || kplimityabsprac.akcja3 == TypZmianyLimityAbsencji.Inne.Symbol) {
                ICntrlHarmonogramy ctrlharm = IoC.DajObiekt<ICntrlHarmonogramy>();
                ICntrlAbsencje ctrlAbsencje = IoC.DajObiekt<ICntrlAbsencje>();
                XSlSkPl skladnik = ctrlharm.DajSkladnikPlac(kplimityabsprac.kodSkl);
                KPZATR_LIMITYABS_Dopisz_Kor formEditKP_LIMIT_ABS = new KPZATR_LIMITYABS_Dopisz_Kor(CtrlKontekstowa.UprawnieniaOperatora, kplimityabsprac.nrEwid, kplimityabsprac.kodSkl, kplimityabsprac.rok, KPEnumParser.DajTypUmowyOPrace(kplimityabsprac.podstDodat.ToString()));
                // The form is prefilled with the existing record before it is shown, so the user
                // edits that record rather than a new one.
                formEditKP_LIMIT_ABS.DaneWprowadzone = kplimityabsprac;
                DialogResult result = formEditKP_LIMIT_ABS.ShowDialog(oknowywolujace);
                if (result == DialogResult.OK) {
                    // Same order as when adding: save to the database, then update the dataset,
                    // and show a message if the save fails.
                    if (ZapisanieDanychDoBazy(formEditKP_LIMIT_ABS.DaneWprowadzone, true)) {
                        ZapamietanieDanychDataSet(formEditKP_LIMIT_ABS.DaneWprowadzone);
                    } else {
                        OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP020("ROCZNY LIMIT ABSENCJI"));
                    }
                }
            } else {
                if (okno_KPZATR_LIMITYABS_Dopisz == null) okno_KPZATR_LIMITYABS_Dopisz = new KPZATR_LIMITYABS_Dopisz(this);
                okno_KPZATR_LIMITYABS_Dopisz.OtworzDoEdycji(kplimityabsprac, TrybPracyDopiszModyfikujEnum.Modyfikuj, oknowywolujace);
            }
        }

        /// <summary>
        /// Usuwa zapisy o dacie uprawnienia nieuanową
        /// </summary>
        public bool Wywolanie_Usun(Form oknowywolujace, KPLimityAbsPrac kplimityabsprac)
        {
            // Opens its own connection and transaction on the shared static connection, which must
            // already be set.
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try {
                //Uzupełnienie danych mojego modu.
                //Potrzebują tego rekordy tabel 1:1
                kplimityabsprac.dataCzas = DateTime.Now;
                if (CtrlKontekstowa.UprawnieniaOperatora != null)
                    kplimityabsprac.oper = CtrlKontekstowa.UprawnieniaOperatora.Login;

                // The dataset row is removed only when the domain delete reports success. The
                // transaction is still committed and true is returned even when Usun returns
                // false.
                if (kplimityabsprac.Usun())
                    KPLimityAbsPracInfraTable.UsunZapis(kplimityabsprac, dataset.KPLimityAbsPrac);
            } catch (Exception) {
                // On any exception the transaction is rolled back and the connection closed, and
                // no change event is raised.
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            // The event fires only after the commit, so handlers see a state that has been saved.
            Run_Modyfikacja_KPLimityAbsPrac_StaticEvent();
            return true;
        }

        #endregion

        #region METODY IMPLEMNTUJĄCE INTERFEJS OBIEKTÓW INTERFACE

        #region METODY IMPLEMNTUJĄCE ICtrlOknoWybranaOsoba


        /// <summary>
        /// Metoda wczytuje dane dla strony ZATR. Odpytuje o dane z tablicy 
        /// ctrlkontekstowa.WybranaOsoba.XKOPzTabAbsen i załądowuje je do dataset
        /// UWAGA: fe. de facto wywołuje wczytanie danych dla strony KPZATR_STAZ 
        /// </summary>
        /// <returns>true jeżeli wczytywanie przebiegło pomyślnie</returns>
        public override bool WczytanieDanychWybranejOsobyDataSet()
        {
            #region OKREŚL CZY ZATRUDNIENIE I CZY ORAZ JAKIEGO TYPU UMOWA

            // Loading order: contracts and work history in the context controller, the person's
            // XKOP row there, a matching parent row here, then (once per person) clearing, copying
            // contracts and reading limits and absences.
            bool ok = false;
            switch (typUmowy.Typ)
            {
                // && short-circuits, so work history is not loaded when loading contracts fails,
                // and the whole method then returns false.
                case TypUmowyEnum.UmowaOPrace: ok =
                    CtrlKontekstowa.WczytanieDanychWybranejOsobyDataSet_Umowy()
                && CtrlKontekstowa.WczytanieDanychWybranejOsobyDataSet_HistoriaPracy();
                    break;
            }
            if (!ok) return false;

            #endregion

            #region OKREŚL XKOPROW Z ZATRDATASET DLA WYBRANEJ OSOBY

            // Teoretyczntnie orgranieczyłem to do potrzeb przy użyciu zmiennej XKop
            KPZATRDataSet.XKOPRow xKopRowZT = CtrlKontekstowa.ZATRDataSet.XKOP.PobierzRekord(
                WybranaOsoba.SymbolXNagObEw, WybranaOsoba.NrEwid);
            // A person with no XKOP row in the context dataset cannot be loaded, and the method
            // returns false.
            if (xKopRowZT == null) {
                return false;
            }
            XKop = XKOP.DataRow2XKOP(xKopRowZT);

            #endregion

            #region OKREŚL XKOPROW Z KPZATR_LIMITYABS DATASET DLA WYBRANEJ OSOBY

            // XKOPRow powiązany z DataSet.XKOPRow
            if (XKop == null) return false;
            KPZATRLIMITYABSDataSet.XKOPRow xKopRowKonParam = ZATRLIMITYABSDataSet.XKOP.FindByNrEwidSySlow(XKop.nrEwid, XKop.sySlow);
            if (xKopRowKonParam == null) {
                xKopRowKonParam = ZATRLIMITYABSDataSet.XKOP.NewXKOPRow();
                xKopRowKonParam.NrEwid = XKop.nrEwid;
                xKopRowKonParam.Status = XKop.status;
                xKopRowKonParam.SySlow = XKop.sySlow;
                ZATRLIMITYABSDataSet.XKOP.Rows.Add(xKopRowKonParam);
            }
            // Once the parent row is flagged _Loaded, later calls return true at once, without
            // clearing or re-reading this person's rows.
            if (xKopRowKonParam._Loaded)
                return true;

            #endregion

            #region USUWANIE W PRZED WCZYT. ZAPISÓW W KPLIMITYABSPRAC I KPKUPICKPLIMITYABS

            // The person's limit and contract rows are deleted before copying, so a repeated load
            // does not duplicate them.
            ZATRLIMITYABSDataSet.KPLimityAbsPrac.UsunZapisyOsoby(xKopRowKonParam.NrEwid);
            ZATRLIMITYABSDataSet.KPKUPiC.UsunZapisyOsoby(xKopRowKonParam.NrEwid);

            #endregion

            #region KOPIOWANIE ZAPISÓW KPKUPiC Z ZATRDataSet DO ZATRLIMITYABSDataSet

            // Contract rows are copied from the context dataset, not re-read from the database, so
            // they match what the context controller holds.
            ZATRLIMITYABSDataSet.KPKUPiC.KopiujZapisyOsoby(xKopRowKonParam.NrEwid, CtrlKontekstowa.ZATRDataSet.KPKUPiC);

            #endregion

            #region USTAWIANIE WIRTUALNEGO PARAMETRU _Loaded i WCZYTYWANIE ZAPISÓW Z KPLIMITYABSPRAC W DataSet.KPLimityPrac

            // The person's limit records are read into this dataset. The next line also loads the
            // person's absences in the absence controller.
            KPLimityAbsPrac.DajWszystkoNrEwid(xKopRowKonParam.NrEwid, ZATRLIMITYABSDataSet);
            CtrlKontekstowa.RefCtrlKPEKP.WczytanieDanychWybranejOsoby_KPAbsenc(XKop);

            #endregion

            return true;
        }

        #endregion

        #endregion

        #region METODY INTERFACE INTERFACE

        #region METODY INTERFACE IKPZATR_LIMITYABS

        public bool ZapamietanieDanychDataSet(KPLimityAbsPrac kplimityabsprac)
        {
            // A null record is rejected with false and changes nothing.
            if (kplimityabsprac == null) return false;
            //data uprawn nie powinna zawierać godzin
            kplimityabsprac.dataUprawn = kplimityabsprac.dataUprawn.Date;
            try {
                dataset.KPLimityAbsPrac.AktualizujRekord(kplimityabsprac);
                // AcceptChanges is called on the whole dataset, so every pending change in it
                // becomes accepted, not just this row.
                dataset.AcceptChanges();
            } catch {
                return false;
            }
            // The event is raised only when the update and the acceptance both succeed.
            Run_Modyfikacja_KPLimityAbsPrac_StaticEvent();
            return true;
        }

        /// <summary>
        /// When obslugatransakcji is true, the method opens, commits or rolls back its own
        /// transaction and reports failure as false. When it is false, the caller owns the
        /// transaction and any exception is rethrown to the caller.
        /// </summary>
        public bool ZapisanieDanychDoBazy(KPLimityAbsPrac kplimityabsprac, bool obslugatransakcji)
        {
            if (obslugatransakcji) {
                baza.OtworzPolaczenie();
                baza.OtworzTransakcje();
            }
            try {
                //data uprawn nie powinna zawierać godzin
                kplimityabsprac.dataUprawn = kplimityabsprac.dataUprawn.Date;

                //Uzupełnienie danych mojego modu.
                //Potrzebują tego rekordy tabel 1:1
                kplimityabsprac.dataCzas = DateTime.Now;
                // The operator login is filled only when the context has permissions. The
                // timestamp is always replaced with the current time.
                if (CtrlKontekstowa.UprawnieniaOperatora != null) kplimityabsprac.oper = CtrlKontekstowa.UprawnieniaOperatora.Login;

                // An existing record is modified in place. A new one first gets the next record
                // number, computed from its key fields, the date and the operator, and then goes
                // through the same Modyfikuj call.
                if (KPLimityAbsPrac.CzyIstnieje(kplimityabsprac)) kplimityabsprac.Modyfikuj();
                else {

                    kplimityabsprac.lpZapisu = KPLimityAbsPrac.NowyLpZapisu(kplimityabsprac.nrEwid, kplimityabsprac.rok, kplimityabsprac.typUmowy,
                        kplimityabsprac.podstDodat, kplimityabsprac.nrUmowy, kplimityabsprac.kodSkl, kplimityabsprac.dataUprawn, kplimityabsprac.oper);

                    kplimityabsprac.Modyfikuj();
                }
            } catch (Exception e) {
                if (obslugatransakcji) {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                } else throw e;
                return false;
            }
            if (obslugatransakcji) {
                baza.ZamknijTransakcje(true);
                baza.ZamknijPolaczenie();
            }
            return true;
        }

        /// <summary>
        /// Deletes a contract's limit records from the database with the same transaction rules as
        /// ZapisanieDanychDoBazy. The in-memory dataset is not changed here.
        /// </summary>
        public bool UsunZapisyUmowy(KPKUPiC kpkupic, bool obslugatransakcji)
        {
            if (obslugatransakcji) {
                baza.OtworzPolaczenie();
                baza.OtworzTransakcje();
            }
            try {
                KPLimityAbsPrac.UsunZapisyUmowy(kpkupic);
            } catch (Exception e) {
                if (obslugatransakcji) {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                } else throw e;
                return false;
            }
            if (obslugatransakcji) {
                baza.ZamknijTransakcje(true);
                baza.ZamknijPolaczenie();
            }
            return true;
        }

        #endregion

        #region METODY INTERFACE IELEMENTKONTEKSTU;ICtrlOknoWybranaOsobaXKOP

        /// <summary>
        /// ID elementu do wykorzystania indywidualnie przy rejestracji jako kontekstu
        /// </summary>
        public override string IDElementKolekcji
        {
            get { return idElementKolekcji; }
        }

        /// <summary>
        /// This static id is what IDElementKolekcji returns when the element is registered in the
        /// context collection.
        /// </summary>
        public static readonly string idElementKolekcji = "KPZATR_LIMITYABS";


        /// <summary>
        /// Opis elementu używany bezpośrednio w menu do wywołania obiektu
        /// </summary>
        public override string OPISMENUElementKolekcji
        {
            get { return opismenuElementKolekcji; }
        }

        public static readonly string opismenuElementKolekcji = "Indywidualne limity absencji";

        /// <summary>
        /// Unlike the public overloads, this path does not rebuild the chosen-people collection,
        /// and it uses the default display flags.
        /// </summary>
        public override void OtwarcieOknaDoEdycji(Form oknowywolania)
        {
            WywolanieKPZATR_URLOP(oknowywolania, false, false, false, false);
        }

        #endregion

        #region METODY INTERFACE IKPZATR_URLOP

        public KPLimitNarastajaco Oblicz_KP_LIMIT_NARAST(KPKUPiC kpkupic, DateTime datakonc, bool wylaczBO)
        {
            // Rows are chosen from the in-memory dataset, not the database, by person, contract
            // type, basic/additional kind and the date limit. The person's data must already be
            // loaded.
            DataRow[] listaXKP_LIMIT_NARAST = KPLimityAbsPracInfraTable.WybierzLimityDataUprawn(
                kpkupic.nrEwid, kpkupic.typUmowy.ToString(), kpkupic.podstDodat.ToString(),
                datakonc, dataset.KPLimityAbsPrac);
            KPLimitNarastajaco limitNarast = new KPLimitNarastajaco();
            var wymiar = new WymiarCzasuHMS();
            var sumawymiar = new WymiarCzasuHMS();
            foreach (IKPLimityAbsPracRow row in listaXKP_LIMIT_NARAST) {
                // When wylaczBO is set, opening-balance rows are skipped. For example, rows of 20
                // days (BO) and 6 days then give 6 days instead of 26.
                if (wylaczBO && row.Akcja3 == TypZmianyLimityAbsencji.BOroku.Symbol) {
                    continue;
                }
                limitNarast.LimitPrzyslDni += row.LimitDni;
                // Each row's hours are assigned to wymiar and then added to the running sum. Only
                // sumawymiar is used afterwards.
                sumawymiar.DecimalHM += wymiar.DecimalHM = row.LimitGodz;
            }
            limitNarast.LimitPrzyslGodziny.DecimalHM = sumawymiar.DecimalHM;
            return limitNarast;
        }

        /// <summary>
        /// Metoda oblicza wielkość urlopu proporcjonalnego
        /// </summary>
        /// <param name="dataod">
        /// Data dnia, z uwzględnieniem definicji mies.ubyeku należąącego do dnia.
        /// </param>
        /// <param name="datado">Data końca umowy</param>
        /// <param name="limit"> Do wyznaczenia miesięcznego wymiarury urlopu (12-stu częściowy)</param>
        public decimal Oblicz_KP_URLOP_PROP(DateTime dataod, DateTime datado, decimal limit)
        {
            // The method uses only the months part of the period that ObliczenieLMD works out
            // between the two dates.
            var mila = Infra.XInfra.XKP.Pomocnicze.PrzeksztalceniaLMD.ObliczenieLMD(dataod, datado);
            int miesiaceubyte = mila.MiesiaceZRoku;
            // Multiplying before dividing keeps the value exact until the division. For example,
            // limit 26 and 5 months give 130 / 12 = 10.8333, which rounds to 10.83.
            decimal proporcjonalnyurlop = limit * miesiaceubyte / 12;
            // decimal.Round with no mode rounds midpoints to even, so 0.125 becomes 0.12.
            return decimal.Round(proporcjonalnyurlop, 2);
        }

        public KPUrlopNabyty Oblicz_KP_URLOP_NABYTY(DateTime datazmiany, string kodskl, KPKUPiC kpkupic, KPKHP kpkhp, KPUPStaz kpupstaz, bool czyZaokraglacWymNabytyEtat)
        {
            #region DOMYŚLNE ZDEFINIOWANIE KPUP

            // When no seniority record is passed, one is built from the contract using the
            // configured kind of seniority for the leave dimension.
            if (kpupstaz == null) kpupstaz = new KPUPStaz(kpkupic, XKPConst.LimityAbsencji.RodzStazuDoWymiaru);

            #endregion

            #region POZYSKANIE CIĄGLOSCI ZATRUDNIENIA DZIEŃ-W-DZIEŃ

            // The period runs from the continuity start date to the change date. Its
            // years-and-months value is the seniority used for the table lookup.
            WymiarCzasuLMD wymiarCzasuZatrudnienia =
                new WymiarCzasuLMD(kpupstaz.dataCiagl, datazmiany);
            decimal stazdlaumowy = wymiarCzasuZatrudnienia.DecimalLM;

            #endregion

            #region OKREŚLENIE WYMNABYTY

            // The seniority table number depends on the year of the change date, the contract and
            // the seniority record.
            int nrtablicyst = CtrlKPZATR_STAZ.Oblicz_NrTablicySt(datazmiany.Year, kpkupic, kpupstaz);
            decimal wymNabytyStaz = 0;
            WymiarCzasuLMD stazmax = new WymiarCzasuLMD();
            DateTime DataNastepnegoLimitu = new DateTime();
            var zwrot4kpstaztwymiary = CtrlKontekstowa.RefCtrlKPZATR_STAZ.Oblicz_WymiarDlaStazu(kodskl, kpupstaz.rodzStazu, nrtablicyst, stazdlaumowy);
            if (zwrot4kpstaztwymiary != null) {
                wymNabytyStaz = zwrot4kpstaztwymiary.wymiar;
                stazmax.DecimalLM = zwrot4kpstaztwymiary.stazMax;
                // The next increase date is the continuity start plus the threshold's years and
                // months; any days in the threshold are ignored. For example, a 10-year, 0-month
                // threshold gives the start date moved on by 10 years.
                DataNastepnegoLimitu = kpupstaz.dataCiagl.Date.AddYears(stazmax.Lata).AddMonths(stazmax.Miesiace);
            }
            // When the period is zero or no table applies, the table result is overridden. The
            // value comes from the latest limit record dated before the change date that is not a
            // BO or WE record. For a change on 1 January the previous year's records are used.
            // With no such record the yearly maximum is used, and 0 if reading it fails.
            if (wymiarCzasuZatrudnienia.DecimalLM == 0 || nrtablicyst == 0) {
                ICntrlAbsencje ctrlAbsencje = IoC.DajObiekt<ICntrlAbsencje>();
                var respons = ctrlAbsencje.DajLimityAbsencjiRokDlaUmowySkaldnika(kpkupic.nrEwid, datazmiany == new DateTime(datazmiany.Year, 1, 1) ? datazmiany.Year - 1 : datazmiany.Year, KPEnumParser.DajTypUmowyOPrace(kpkupic.podstDodat.ToString()), kodskl);
                var miarodajnyWymiarUlopu = respons.Where(l => l.dataUprawn < datazmiany && l.akcja3 != "BO" && l.akcja3 != "WE").OrderByDescending(l => l.dataUprawn).FirstOrDefault();
                if (miarodajnyWymiarUlopu != null) {
                    wymNabytyStaz = miarodajnyWymiarUlopu.wymNabytyStaz;
                } else {
                    KPLimityRokRow limitUrlopu = ctrlAbsencje.KPDaj_LimitS_Rok(datazmiany.Year, kodskl);
                    try {
                        wymNabytyStaz = limitUrlopu.MaxRok;
                    } catch {
                        wymNabytyStaz = 0;
                    }
                }
            }
            #endregion

            stazdlaumowy = wymiarCzasuZatrudnienia.DecimalLM;

            #region OKREŚLENIE ETATU W UMOWY

            WymiarEtatu wymiarEtatu = new WymiarEtatu();
            // The working time stored as a string on the schedule record is parsed into a decimal
            // fraction, which scales the entitlement.
            wymiarEtatu = wymiarEtatu.FromString00L00M(kpkhp.etat);
            decimal etatAkt = wymiarEtatu.DecimalEtat;
            #endregion

            #region KOŃCOWE WYLICZENIE WYMRARU URLOPU

            KPUrlopNabyty kpurlopnabyty = new KPUrlopNabyty();
            //Zapisanie nr staz tablicy z której pochodzi wymiar
            kpurlopnabyty.NrTablicySt = nrtablicyst;
            //Rodzaj stazu używany w rekonstrukcji wymiaru
            kpurlopnabyty.RodzStazu = kpupstaz.rodzStazu;
            // Wymiar etatu w zapisie godzinowym tj. inna nominał (160, 153 lub 174)
            kpurlopnabyty.WymEtatu = kpkhp.etat;
            // Staz wg umowy
            kpurlopnabyty.Staz = stazdlaumowy;
            // Limit urlopu wypoczywkowego przez nabyciem stażu 
            kpurlopnabyty.WymNabytyStaz = wymNabytyStaz;
            // Limit urlopu wypoczywkowego przez nabyciem stażuwraz z uwzględnieniem etatu
            kpurlopnabyty.WymNabytyEtat = wymNabytyStaz * etatAkt;
            if (czyZaokraglacWymNabytyEtat) {
                kpurlopnabyty.WymNabytyEtat = Math.Ceiling(kpurlopnabyty.WymNabytyEtat);
            }
            // Staz dla którego okresla się wielkoś nasteonego wymiaru urlopu
            kpurlopnabyty.StazNast = stazmax.DecimalLM;
            // Data w ktorej zostanie powiększony wymiar urlopu
            kpurlopnabyty.StazNastData = DataNastepnegoLimitu;
            return kpurlopnabyty;

            #endregion
        }

        public void Oblicz_KP_URLOP_PRZYS(DateTime datazmiany, KPKUPiC kpkupic, TypZmianyLimityAbsencji akcja)
        {
            TypSkladnikaPlacy typlac = TypySkladnikowPlac.SlownikA.UrlopWypoczynkowy;
            // Runs the calculation once for each annual-leave component in the dictionary, with
            // the same date, contract and action.
            foreach (Infra.XInfra.KPSKLPLDataSet.XSlSkPlRow skladnikrow in Ctrl_XSlSkPl.WyszukajWgTypu(typlac)) {
                Oblicz_KP_URLOP_PRZYS(datazmiany, skladnikrow.KodSkl, kpkupic, akcja);
            }
        }

        /// <summary>
        /// Dopisuje nowy przyrost urlopu do istniejących już zapisów.
        /// </summary>
        public void Oblicz_KP_URLOP_PRZYS(DateTime datazmiany, string kodskl, KPKUPiC kpkupic, TypZmianyLimityAbsencji akcja)
        {
            // The code is trimmed so that padded dictionary codes match. A null code would throw
            // here.
            kodskl = kodskl.Trim();
            //Obliczenie wysokości nabytego przyrostu i jego teoretycznego podwojenia.
            CtrlWyliczUrlop ctrlwelur = new CtrlWyliczUrlop(CtrlKontekstowa.UprawnieniaOperatora);
            // The calculation and its records are handled by CtrlWyliczUrlop, given the contract's
            // kind and number, the action symbol and false as the final flag.
            ctrlwelur.KP_URLOP_PRZYS(datazmiany, kpkupic.podstDodat, kpkupic.nrUmowy, akcja.Symbol, kodskl, kpkupic, false);
        }

        public void Przelicz_KPLimityAbsPrac(DateTime datazmiany, string kodskl, KPKUPiC kpkupic, TypZmianyLimityAbsencji akcja)
        {
            // Recalculation is the same as adding a new increase for one component.
            Oblicz_KP_URLOP_PRZYS(datazmiany, kodskl, kpkupic, akcja);
        }

        public Infra.KP.Dziedzinowa.KPLimityAbsPrac LimitPoprzedni(int nrewid, string typumowy, string podstdodat, string kodskl, DateTime datazmiany)
        {
            // Finds the person's record for this contract and component with the nearest earlier
            // entitlement date. When none is found, an empty KPLimityAbsPrac is returned in place
            // of the converted result.
            DataRow limitprac = dataset.KPLimityAbsPrac.FindPoprzedDataUprawn(nrewid, typumowy, podstdodat, kodskl, datazmiany) as DataRow;
            Infra.KP.Dziedzinowa.KPLimityAbsPrac limitabs = KPLimityAbsPrac.DataRow2KPLimityAbsPrac(limitprac);
            if (limitprac == null) limitabs = new KPLimityAbsPrac();
            return limitabs;
        }

        public Infra.KP.Dziedzinowa.KPLimityAbsPrac LimitNastepny(int nrewid, string typumowy, string podstdodat, string kodskl, DateTime datazmiany)
        {
            // Mirrors LimitPoprzedni, but looks for the nearest later entitlement date, and also
            // returns an empty record when none is found.
            DataRow limitprac = dataset.KPLimityAbsPrac.FindNastepnDataUprawn(nrewid, typumowy, podstdodat, kodskl, datazmiany) as DataRow;
            Infra.KP.Dziedzinowa.KPLimityAbsPrac limitabs = KPLimityAbsPrac.DataRow2KPLimityAbsPrac(limitprac);
            if (limitprac == null) limitabs = new KPLimityAbsPrac();
            return limitabs;
        }

        #endregion

        #endregion

        #endregion

        #region METODY PRYWATNE

        #endregion

        #region OBIEKT POMOCNICZY DO PRZENOSZENIA PEŁNYCH WARUNKÓW POCZ. DO OKNA PREZENT i T.D.

        /// <summary>
        /// Carries the start-dialog choices (contract group, year, absence symbol and a filled
        /// flag) from the dialog to the limit window.
        /// </summary>
        public class WartosciPoczOknaEdycjiLimitow : IWARPOCZ_GRUMROKSLSKPL
        {
            #region IWARPOCZ_GRUMROKSLSKPL Members

            public bool ObiektPrawidlowoWypelniony
            {
                get
                {
                    return obiektok;
                }
                set
                {
                    obiektok = value;
                }
            }

            bool obiektok = false;

            /// <summary>
            /// Wartości dla skl. A5
            /// </summary>
            public char SymbolTypUmowy
            {
                get
                {
                    return typumowy;
                }
            }

            /// <summary>
            /// Has no setter, and the copy constructor does not copy it, so it always holds the
            /// UmowaOPrace symbol.
            /// </summary>
            char typumowy = TypUmowy.UmowaOPrace.Symbol;

            /// <summary>
            /// Używane wyłącznie dla skl. A5
            /// </summary>
            public char SymbolGrupaUmow
            {
                get
                {
                    return grupaumow;
                }
                set
                {
                    grupaumow = value;
                }
            }

            /// <summary>
            /// The parameterless constructor overwrites this default with a space.
            /// </summary>
            char grupaumow = TypUmowyOPrace.Podstawowa.Symbol;

            public int Rok
            {
                get
                {
                    return rok;
                }
                set
                {
                    rok = value;
                }
            }

            int rok = 0;

            public string SymbolAbsencji
            {
                get
                {
                    return symbolabsencji;
                }
                set
                {
                    symbolabsencji = value;
                }
            }

            string symbolabsencji = "";
            #endregion

            /// <summary>
            /// Sets the group to a space rather than the field's default, and leaves the filled
            /// flag false.
            /// </summary>
            public WartosciPoczOknaEdycjiLimitow()
            {
                grupaumow = ' ';
                rok = 0;
                symbolabsencji = "";
            }

            /// <summary>
            /// Stores the three values without touching the filled flag.
            /// </summary>
            public WartosciPoczOknaEdycjiLimitow(char grupaumow, int rok, string symbol)
            {
                this.grupaumow = grupaumow;
                this.rok = rok;
                this.symbolabsencji = symbol;
            }

            public WartosciPoczOknaEdycjiLimitow(IWARPOCZ_GRUMROKSLSKPL iwarpocz)
            {
                // Throws on null input. The only call in this class checks for null first.
                if (iwarpocz == null) throw new Exception(KomunikatyXINFRA.XKP.XKP021("OKNO EDYCJI LIMITÓW"));
                obiektok = iwarpocz.ObiektPrawidlowoWypelniony;
                grupaumow = iwarpocz.SymbolGrupaUmow;
                rok = iwarpocz.Rok;
                symbolabsencji = iwarpocz.SymbolAbsencji;
            }

            /// <summary>
            /// Replaces the three values but keeps the current filled flag.
            /// </summary>
            public void UstawNoweWartosci(char grupaumow, int rok, string symbol)
            {
                this.grupaumow = grupaumow;
                this.rok = rok;
                this.symbolabsencji = symbol;
            }
        }
        #endregion
    }
}
