/*
 * Controller for the electronic work card, created only inside a CtrlKPZATR context, whose
 * permissions, selected person and data it reuses. DajUchwytWKontekscie builds it and then
 * InicjowanieObiektow creates the KPEKPDataSet before the absence sub-controller, so RefDataSet is
 * set by the time that sub-controller is built. WczytanieDanychWybranejOsoby_KPAbsenc fills that
 * dataset one person at a time, on demand. The person-selection window and the holiday-plan and
 * KPCzPEwid editors are each created on first use and then reused.
 */
namespace Infra.KP.Kadry.KPEKP
{
    using System.Windows.Forms;
    using Infra.Bezpieczenstwo;
    using Infra.Formy;
    using Infra.KP.Dziedzinowa;
    using Infra.KP.Kadry.KPEKP_HARCZP.Widok;
    using Infra.KP.Kadry.KPZATR;
    using Infra.Standardy;
    using Infra.XInfra.XKP;
    using Infra.XInfra.XKP.Kalendarze;
    using Infra.XInfra.XKP.Pomocnicze;
    using Infra.XInfra.XKP.StrukturyDanychKP;
    using Infra.XInfra.XKPSlowniki;

    public class CtrlKPEKP: WywolaniePozycjiInfraMenu<IObslugaWywolaniaInfraMenu>, ICtrlKPEKP
    {
        private CtrlKPZATR refCtrlKontekstowa = null;

        public CtrlKPZATR RefCtrlKontekstowa
        {
            get { return refCtrlKontekstowa; }
        }

        private CtrlKPEKP_ABSENC ctrlKPEKP_ABSENC = null;
        public CtrlKPEKP_ABSENC RefCtrlKPEKP_ABSENC
        {
            get {
                return ctrlKPEKP_ABSENC;
            }
        }

        private KPEKPDataSet dataset = null;
        public KPEKPDataSet RefDataSet
        {
            get
            {
                return dataset;
            }
        }

        /// <summary>
        /// Not stored here: the selected person always comes from the context controller, so both
        /// controllers share one selection.
        /// </summary>
        public WybranaOsobaXKOP WybranaOsoba
        {
            get { return RefCtrlKontekstowa.WybranaOsoba; }
        }

        /// <summary>
        /// Okno dialogowe wyboru osoby
        /// </summary>
        private OknoWyborOsobXKOP oknowlasciciela = null;

        private CntrlFrmPlanUrlopow cntrlPlanUrlopow = null;
        private CntrlFrmKPCzPEwid cntrlCzPEwid = null;

        public Form OknoWlasciciela
        {
            get { return oknowlasciciela; }
        }

        protected CtrlKPEKP(CtrlKPZATR ctrlkpzatr)
            : base(ctrlkpzatr.UprawnieniaOperatora)
        {
            refCtrlKontekstowa = ctrlkpzatr;
        }

        /// <summary>
        /// Does not create a new instance; it returns the one held by the CtrlKPZATR for these
        /// permissions, or null when that context cannot be obtained.
        /// </summary>
        public static CtrlKPEKP DajUchwyt(Uprawnienia par_uprawnienia)
        {
            CtrlKPZATR ctrlzatr = CtrlKPZATR.DajUchwyt(par_uprawnienia); if (ctrlzatr == null) return null;
            return ctrlzatr.RefCtrlKPEKP;
        }

        /// <summary>
        /// Czyta z bazy danych dane obsługwane w tej formie. DOtyczą danych wspólnych (bez filtrów daty i typu - domyślnie User JEst) plus dane z KPGRAF
        /// To są dane jakie będą widac na formatkce. Będzie je można filtrować, sortować itp.
        /// Jeżeli się uda, to zwracany jest true. W przeciwnym razie false.
        /// </summary>
        /// <remarks>Dla pustego zbioru nie będzie wykonywane ładowanie, więc będzie true zwracane</remarks>
        public bool WczytanieDanychWybranejOsoby_KPAbsenc(XKOP xkop)
        {
            // A null person gives false; every other path returns true, including when nothing is
            // reloaded.
            if (xkop == null) return false;

            KPEKPDataSet.XKOPRow row = RefDataSet.XKOP.FindByNrEwidSySlow(xkop.nrEwid, xkop.sySlow);
            
            // A missing person gets a new XKOP row keyed by NrEwid and SySlow, so later
            // FindByNrEwidSySlow calls find this row.
            if (row == null)
            {
                row = RefDataSet.XKOP.NewXKOPRow();//wymuszenie załadowania da absencji
                row.NrEwid = xkop.nrEwid;
                row.Status = xkop.status;
                row.SySlow = xkop.sySlow;
                RefDataSet.XKOP.Rows.Add(row);
            }
            // The person's KPAbsenc and KPKUPiC rows are cleared first, so reloading does not
            // duplicate them. KPKUPiC is copied from the context dataset rather than read again,
            // and KPAbsenc.DajWszystkoNrEwid then fills the rest. Rows already marked _Loaded skip
            // all of this.
            if (!row._Loaded)
            {
                RefDataSet.KPAbsenc.UsunZapisyOsoby(row.NrEwid);
                RefDataSet.KPKUPiC.UsunZapisyOsoby(row.NrEwid);
                RefDataSet.KPKUPiC.KopiujZapisyOsoby(row.NrEwid, RefCtrlKontekstowa.ZATRDataSet.KPKUPiC);
                
                KPAbsenc.DajWszystkoNrEwid(row.NrEwid,RefDataSet);
            }
            
            return true;
        }

        /// <summary>
        /// Inicjowanie obiektu tylko w  kontekscie obiektu nadrzędnego.
        /// </summary>
        /// <returns></returns>
        public static CtrlKPEKP DajUchwytWKontekscie(CtrlKPZATR ctrlkpzatr)
        {
            if (ctrlkpzatr == null) return null;
            CtrlKPEKP ctrlkpkpi = new CtrlKPEKP(ctrlkpzatr);
            // If initialisation reports failure, the half-built instance is dropped and null is
            // returned.
            if (ctrlkpkpi.InicjowanieObiektow())
            {
                return ctrlkpkpi;
            }
            return null;
        }

        protected bool InicjowanieObiektow()
        {
            bool ret = true;
            
            dataset = new KPEKPDataSet();
            
            //niech ten opis uwzględnia dynamicznie datę anulowania wpisu
            dataset.KPAbsenc._UwagiColumn.Expression = "iif(" + dataset.KPAbsenc.AnulowanieColumn.ColumnName + ",'anulowano '+" + DataColumnExpressionBuilder.ShortDateString(dataset.KPAbsenc.DataAnulColumn) + "," + dataset.KPAbsenc.Opis10Column.ColumnName +")";


            //CtrlKPEKP_ABSENC
            if (ret)
            {
                ctrlKPEKP_ABSENC = new CtrlKPEKP_ABSENC(this);
            }

            return ret;
        }

        [InfraExecutable("NKP", "KPEKP Elektroniczna karta pracy - okno wyboru osób")]
        [InfraPerm("KP", "EKP", "KPRACY")]
        public virtual void OknoWyboruOsobKPEKP()
        {
 	        // The menu entry opens the shared selection window in menu_okno mode.
 	        WywolanieOknoWyboruOsob(TrybPracySlownikaEnum.menu_okno);
            
        }

        public WybranaOsobaXKOP OknoWyboruOsobPomoc(IWin32Window oknoRodzica)
        {
            // Returns the context's selection as it stands after the window call.
            WywolanieOknoWyboruOsob(TrybPracySlownikaEnum.pomoc, oknoRodzica);

            return WybranaOsoba;
        }


        private void WywolanieOknoWyboruOsob(TrybPracySlownikaEnum trybpracy, IWin32Window oknoRodzica = null)
        {
            // The window is created once, stored both as the menu handler and as oknowlasciciela,
            // and reused; its dictionary mode is set again on every call.
            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = oknowlasciciela = new OknoWyborOsobKPEKP(this);
            }

            System.Data.DataSet wejscie = RefCtrlKontekstowa.DataSetKontekstowej;

            OknoWyborOsobXKOP okno = ObslugaWywolaniaInfraMenu as OknoWyborOsobXKOP; okno.UstawTrybPracySlownika(trybpracy);

            // An open window is brought to the front rather than opened a second time.
            if (ObslugaWywolaniaInfraMenu.Visible)
            {
                ObslugaWywolaniaInfraMenu.Activate();
            }
            else
            {
                ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(oknoRodzica); //otwarcie okna ma obsługiwać metoda PoWywolaniu
            }
        }


        public void WywolanieKPEKP_PLANURLOPU(Form oknowywolujace)
        {
            // Created on the first call with the context and operator permissions, then reused for
            // later calls.
            if (cntrlPlanUrlopow == null) cntrlPlanUrlopow = new CntrlFrmPlanUrlopow(RefCtrlKontekstowa,this.UprawnieniaOperatora);
            cntrlPlanUrlopow.OtwarcieOknaDoEdycji(oknowywolujace);
        }
        public void WywolanieKPEKP_KPCZPEWID(Form oknowywolujace,KPEKP.Model.WarunkiAkcjiGrupowej warunki)
        {
            if (cntrlCzPEwid == null) cntrlCzPEwid = new CntrlFrmKPCzPEwid(RefCtrlKontekstowa, this.UprawnieniaOperatora);
            // Start conditions are passed on every call, before the window opens, so each opening
            // uses the caller's current conditions.
            cntrlCzPEwid.UstawWarunkiPoczatkowe(warunki);
            cntrlCzPEwid.OtwarcieOknaDoEdycji(oknowywolujace);
        }

        public void PrzeliczGodzNom_wg_KPKalenNorOkres(KPKalenNorOkres kpkalennorokres)
        {
            if (kpkalennorokres == null) return;
        }
    }
}
