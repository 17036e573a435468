/*
 * Controller for the personal-data tab. It checks permission, reuses one edit window and loads the
 * selected person's XKOP, KPKOP and education rows from the shared EWOS data set. It saves changes
 * to the person's KPKOP record, builds "code name" labels for education and profession codes, and
 * reloads the country and nationality lists used by the form.
 */
using System.Windows.Forms;

using Infra.Formy;
using Infra.KP.Slowniki;

using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.Wspolne;

using Infra.Bezpieczenstwo;

using Infra.KP.Slowniki.KPSlRozne.Model;
using Infra.KP.Slowniki.KPSlRozne.Logika;


namespace Infra.XInfra.XKP.XKOPEWOS
{
    public class CtrlXKOPEWOS_OSOBISTE : CtrlOknoWybranaOsobaXKOP
    {

        // to jest interfejs wyspecjalizowany pod EWOSoby bierz±cy kompleksowe dane XKOP z wybranej osoby
        ICtrlXKOPEWOS cntrlXKOPEWOS = null;

        // tutaj przechowywana jest instancja jedynego okna edycji XKOPEWOS_OSOBISTE
        FrmXKOPEWOS_OSOBISTE oknoEdycji = null;

        /// <summary>
        /// Set by WczytanieDanychWybranejOsobyDataSet, and null when the person has no XKOP row.
        /// </summary>
        private XKOP xKop = null;

        public CtrlXKOPEWOS_OSOBISTE(ICtrlXKOPEWOS cntrlXKOPEWOS)
            : base(cntrlXKOPEWOS)
        {
            this.cntrlXKOPEWOS = cntrlXKOPEWOS;
            this.wybranaosobaXKOP = this.cntrlXKOPEWOS.WybranaOsoba;
        }

        #region PUBLIC COMMON FUNKCJE KOLEKCJI KTORE TRZEBA SOBIE ZDEFINIOWAC - WSP

        // elelement struktury kontrolerow zakladek ewidencji osobowej

        // kontroler musi charakteryzowaæ siê unikalnym  ID  nazw± elementu interfejsu z którym ma siê integrowaæ
        public static readonly string idElementKolekcji = "XKOPEWOS_OSOBISTE";
        public override string IDElementKolekcji { get { return idElementKolekcji; } }

        // kontroler charakteryzuje siê pewnym opisem, który mo¿e byæ wyœwietlany w menu
        public static readonly string opismenuElementKolekcji = "Osobiste";
        public override string OPISMENUElementKolekcji { get { return opismenuElementKolekcji; } }

        #endregion 

#region WSP FUNKCJE INTERFEJSU kontrolerekpewos

        public ICtrlXKOPEWOS CntrlXKOPEWOS { get{return cntrlXKOPEWOS; }}

        /// <summary>
        /// Gdy jeszcze aktualna jest osoba rzadana w lewym wierszu
        /// </summary>
        public XKOP WybranyXKOP { get{return xKop;} }


        public void WywolanieKPEWOS_OSOBISTE(Form oknowywolujace)
        {
            CntrlXKOPEWOS.WybranaOsoba.InicjowanieKolekcjiWybranychOsob(WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
            this.OtwarcieOknaDoEdycji(oknowywolujace);
        }

        #endregion


        public override void OtwarcieOknaDoEdycji(Form oknowywolania)
        {
            // contextowe dostosowanie uprawnieñ lub "poziomu interfejsu" wzorowane jest na wypadku PERSONAL 
            Uprawnienia upr = this.cntrlXKOPEWOS.UprawnieniaOperatora;
            // Opening needs OSOBISTE, while saving in Modyfikuj checks PERSONAL/ZMIANA, so an
            // operator can be allowed to view but not save.
            if (!upr.CzyUprawniony("KP", "EWOSOB", "OSOBISTE"))
            {
                throw new BrakUprawnienException();
            }

            // The window is rebuilt only when missing, disposing or unable to take focus;
            // otherwise it is reused.
            if (oknoEdycji == null || oknoEdycji.Disposing || !oknoEdycji.CanFocus)
                oknoEdycji = new FrmXKOPEWOS_OSOBISTE(this);
            oknoEdycji.OtworzOknoDoEdycji(oknowywolania);
        }

        #region Ctrl OKnoWybranaOsobaXKOP - overloading

        // pobranie danych ZNormalizowanego pojedynczego rekordu kpkop, oraz converrsji using ... 

        public override bool WczytanieDanychWybranejOsobyDataSet()
        {
            wybranaosobaXKOP = cntrlXKOPEWOS.WybranaOsoba;

            XKOPEWOSDataSet.XKOPRow xkop
                = cntrlXKOPEWOS.EWOSDataSet.XKOP.PobierzRekord(WybranaOsoba.SymbolXNagObEw, WybranaOsoba.NrEwid);
            
            if (xkop != null)
            {
                xKop = XKOP.DataRow2XKOP(xkop);
            }
            else
            {
                xKop = null; 
            }
                   

            XKOPEWOSDataSet.KPKOPRow kopRow 
                = CntrlXKOPEWOS.EWOSDataSet.KPKOP.PobierzRekord(CntrlXKOPEWOS.SymbolXNagObEw, WybranaOsoba.NrEwid);
            
            // Loads the person's education rows into the shared KPKOPWykszt table.
            cntrlXKOPEWOS.EWOSDataSet.KPKOPWykszt.PobierzRekordy(WybranaOsoba.NrEwid);
            return true;
        }




        public KPKOP Modyfikuj(KPKOP ent)
        {
            Uprawnienia upr = this.cntrlXKOPEWOS.UprawnieniaOperatora;
            if (!upr.CzyUprawniony("KP", "EWOSOB", "PERSONAL", "ZMIANA"))
            {
                throw new BrakUprawnienException();
            }

            // The record is saved first and the in-memory KPKOP row is then updated, so the form
            // shows the saved values.
            ent.Modyfikuj();
            cntrlXKOPEWOS.EWOSDataSet.KPKOP.AktualizujRekord(ent);
            return ent;
        }

        #endregion

        public string DajOpisKodWykszt(string kodWykszt)
        {
            Infra.KP.Dziedzinowa.KPSlRozne rozne = Infra.KP.Dziedzinowa.KPSlRozne.DajObiekt(XKPConst.KPSlRozneSymbSlowKodWykszt, kodWykszt);
            // An unknown code gets an empty KPSlRozne, so the result is the code, a space and that
            // object's default name instead of an exception.
            if(rozne == null)
                rozne = new Infra.KP.Dziedzinowa.KPSlRozne();

            return $"{kodWykszt} {rozne.nazwa}";
        }
        


        public string DajOpisKodZawodu(string kodZawodu)
        {
            Infra.KP.Dziedzinowa.KPSlRozne rozne = Infra.KP.Dziedzinowa.KPSlRozne.DajObiekt(XKPConst.KPSlRozneSymbSlowKodZawodu, kodZawodu);
            if(rozne == null)
                rozne = new Infra.KP.Dziedzinowa.KPSlRozne();

            return $"{kodZawodu} {rozne.nazwa}";
        }

        internal void OdswiezPanstwa()
        {
            // The table is cleared before reloading, so removed countries do not stay and rows are
            // not doubled.
            cntrlXKOPEWOS.EWOSDataSet.XPanstwa.Clear();
            cntrlXKOPEWOS.EWOSDataSet.XPanstwa.PobierzRekordy();
        }

        internal void OdswiezNarodowosci(DSKPSlRozne ds)
        {
            ds.Clear();

            // A dictionary controller with the operator's permissions fills ds with the
            // nationality dictionary entries.
            var ctrl = new CntrlKPSlRozne(cntrlXKOPEWOS.UprawnieniaOperatora);
            ctrl.DajKPSlRozne(XKPConst.KPSlRozneSymbSlowNarodowosc, ds);
        }
    }
}
