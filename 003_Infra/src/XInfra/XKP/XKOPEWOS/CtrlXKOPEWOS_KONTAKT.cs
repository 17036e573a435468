using System.Data;
using System.Windows.Forms;
using Infra;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP.XKOPEWOS;
using Infra.XInfra.XKP;
using Infra.Bezpieczenstwo;
using Infra.XInfra.DaneFirmy;


namespace Infra.XInfra.XKP.XKOPEWOS
{
    /// <summary>
    /// Komponent obsługi kontrolek zbiorczych okna ewidencji osobowej do których jest dostęp  
    /// z metod tego komponentu.
    /// </summary>
    public class CtrlXKOPEWOS_KONTAKT : CtrlOknoWybranaOsobaXKOP
    {
        /// <summary>
        /// Owner controller, kept so the permission check, dataset read and selected-person lookup
        /// in this class go through the same object.
        /// </summary>
        private ICtrlXKOPEWOS cntrlXKOPEWOS = null;
        /// <summary>
        /// Cached contacts window; OtwarcieOknaDoEdycji reuses it while it is still usable.
        /// </summary>
        private FrmXKOPEWOS_KONTAKT oknoEdycji = null;
        /// <summary>
        /// Filled only by WczytanieDanychWybranejOsobyDataSet; null until then and when the person
        /// has no XKOP row.
        /// </summary>
        private XKOP xKop = null;

        /// <summary>
        /// Konstruktor klasy CtrlXKOPEWOS_KONTAKT
        /// </summary>
        /// <param name="cntrlXKOPEWOS"></param>
        public CtrlXKOPEWOS_KONTAKT(ICtrlXKOPEWOS cntrlXKOPEWOS)
            : base(cntrlXKOPEWOS)
        {
            this.cntrlXKOPEWOS = cntrlXKOPEWOS;
            // Seeds the selected person before any data is loaded.
            wybranaosobaXKOP = this.cntrlXKOPEWOS.WybranaOsoba;
        }



        #region Zadeklarowane w klasie bazowej CtrlOknoWybranaOsobaXKOP - absolutnie wymagane

        /// <summary>
        /// Identyfikator dla jednoznacznej identyfikacji definicji klasy/ściśle związany z nazwą klasy
        /// </summary>
        public override string IDElementKolekcji { get { return idElementKolekcji; } }
        /// <summary>
        /// Identyfikator dla jednoznacznej identyfikacji definicji klasy/ściśle związany z nazwą klasy
        /// </summary>
        public static readonly string idElementKolekcji = "XKOPEWOS_KONTAKT";

        /// <summary>
        /// Opis elementu menu dla klasy
        /// </summary>
        public override string OPISMENUElementKolekcji { get { return opismenuElementKolekcji; } }
        /// <summary>
        /// Opis elementu menu dla klasy
        /// </summary>
        public static readonly string opismenuElementKolekcji = "Kontakty";




        /// <summary>
        /// Pozwala wykorzystać aktualnie wybraną osobę do opisu okna
        /// </summary>
        public ICtrlXKOPEWOS CntrlXKOPEWOS { get { return cntrlXKOPEWOS; } }


        /// <summary>
        /// Przekazuje dostęp do danych tablicy XKOP wybranej osoby.
        /// </summary>
        public XKOP WybranyXKOP { get { return xKop; } }

        /// <summary>
        /// Metoda wejściowa do okna odpowiedzialna za ustalenie osoby dla której wypełnić będzie okno.
        /// </summary>
        /// <param name="oknowywolujace"></param>
        public void WywolanieKPEWOS_KONTAKT(Form oknowywolujace)
        {
            // The selected-person collection is initialised before the window opens, because the
            // window relies on the person chosen here.
            CntrlXKOPEWOS.WybranaOsoba.InicjowanieKolekcjiWybranychOsob(WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
            OtwarcieOknaDoEdycji(oknowywolujace);
        }
        /// <summary>
        /// Otwiera okno z ramki edycyjnej założonej na DataSet'cie
        /// </summary>
        /// <param name="oknowywolania"></param>
        public override void OtwarcieOknaDoEdycji(Form oknowywolania)
        {
            Uprawnienia uprawnienia = cntrlXKOPEWOS.UprawnieniaOperatora;
            // The right is named KONTAKTY while the class identifier uses KONTAKT, so the two must
            // not be swapped. This is the only right this class checks.
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "KONTAKTY"))
            {
                throw new BrakUprawnienException();
            }
            //Przy każdym wywołaniu okna sprawdzane jest czy klasa okna (referencja okna) nie jest NULL.
            if (oknoEdycji == null || oknoEdycji.Disposing || !oknoEdycji.CanFocus)
                oknoEdycji = new FrmXKOPEWOS_KONTAKT(this);
            oknoEdycji.OtworzOknoDoEdycji(oknowywolania);
        }

        /// <summary>
        /// Wczytuje dane wybranej osoby do zdefiniowanego dataset'u.
        /// </summary>
        /// <returns></returns>
        public override bool WczytanieDanychWybranejOsobyDataSet()
        {
            #region Odczyt danych wybranej osoby

            // Re-read on every load so the window follows the person currently selected.
            wybranaosobaXKOP = cntrlXKOPEWOS.WybranaOsoba;

            #endregion Odczyt danych wybranej osoby


            XKOPEWOSDataSet.XKOPRow dsXKOP = cntrlXKOPEWOS.EWOSDataSet.XKOP.PobierzRekord(WybranaOsoba.SymbolXNagObEw, WybranaOsoba.NrEwid);
            // A person without an XKOP row is allowed; WybranyXKOP then returns null.
            if (dsXKOP != null)
            {
                xKop = Infra.XInfra.XKP.XKOP.DataRow2XKOP(dsXKOP);
            }
            else
            {
                xKop = null;
            }

            //Wczytanie danych kontaktowych pracownika
            cntrlXKOPEWOS.EWOSDataSet.XMedia.PobierzRekordy(WybranaOsoba.SymbolXNagObEw, WybranaOsoba.NrEwid);

            // Always true; failures come out only as exceptions from the dataset calls.
            return true;
        }

        #endregion Zadeklarowane w klasie bazowej CtrlOknoWybranaOsobaXKOP - absolutnie wymagane
    }
}
