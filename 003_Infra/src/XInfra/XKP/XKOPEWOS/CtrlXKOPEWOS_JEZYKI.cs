using System;
using System.Data;
using System.Windows.Forms;
using Infra;
using Infra.Formy;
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
    public class CtrlXKOPEWOS_JEZYKI : CtrlOknoWybranaOsobaXKOP
    {
        /// <summary>
        /// Owner controller, kept so every permission check, dataset read and selected-person
        /// lookup in this class goes through the same object.
        /// </summary>
        private ICtrlXKOPEWOS cntrlXKOPEWOS = null;
        /// <summary>
        /// Cached languages window; OtwarcieOknaDoEdycji reuses it while it is still usable.
        /// </summary>
        private FrmXKOPEWOS_JEZYKI oknoEdycji = null;
        /// <summary>
        /// Filled only by WczytanieDanychWybranejOsobyDataSet; null until then and when the person
        /// has no XKOP row.
        /// </summary>
        private XKOP xKop = null;

        /// <summary>
        /// Konstruktor klasy CtrlXKOP_JEZYKI
        /// </summary>
        /// <param name="cntrlXKOPEWOS"></param>
        public CtrlXKOPEWOS_JEZYKI(ICtrlXKOPEWOS cntrlXKOPEWOS)
            : base(cntrlXKOPEWOS)
        {
            this.cntrlXKOPEWOS = cntrlXKOPEWOS;
            // Seeds the person used by Drukuj, so the printout has a name before the data is
            // loaded.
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
        public static readonly string idElementKolekcji = "XKOPEWOS_JEZYKI";

        /// <summary>
        /// Opis elementu menu dla klasy
        /// </summary>
        public override string OPISMENUElementKolekcji { get { return opismenuElementKolekcji; } }
        /// <summary>
        /// Opis elementu menu dla klasy
        /// </summary>
        public static readonly string opismenuElementKolekcji = "Języki obce";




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
        public void WywolanieKPEWOS_JEZYKI(Form oknowywolujace)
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
            // The general JEZYKI right only allows viewing; each change and printing checks its
            // own right again.
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "JEZYKI"))
            {
                throw new BrakUprawnienException();
            }
            //Przy każdym wywołaniu okna sprawdzane jest czy klasa okna (referencja okna) nie jest NULL.
            if (oknoEdycji == null || oknoEdycji.Disposing || !oknoEdycji.CanFocus)
                oknoEdycji = new FrmXKOPEWOS_JEZYKI(this);
            oknoEdycji.OtworzOknoDoEdycji(oknowywolania);
        }

        /// <summary>
        /// Wczytuje dane wybranej osoby do zdefiniowanego dataset'u.
        /// </summary>
        /// <returns></returns>
        public override bool WczytanieDanychWybranejOsobyDataSet()
        {
            #region Odczyt danych wybranej osoby

            // Re-read on every load so the printout follows the person currently selected.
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
            XKOPEWOSDataSet.KPKOPRow dsKPKOP = CntrlXKOPEWOS.EWOSDataSet.KPKOP.PobierzRekord(CntrlXKOPEWOS.SymbolXNagObEw, WybranaOsoba.NrEwid);

            //Wczytanie danych znajomosci jezykow obcych pracownika
            cntrlXKOPEWOS.EWOSDataSet.KPKOPJezyki.PobierzRekordy(WybranaOsoba.NrEwid);

            // Always true; failures come out only as exceptions from the dataset calls.
            return true;
        }

        #endregion Zadeklarowane w klasie bazowej CtrlOknoWybranaOsobaXKOP - absolutnie wymagane







        /// <summary>
        /// Wykonuje wpis do tablicy XKOP dla operacji dopisz nowego jezyka
        /// </summary>
        public Infra.KP.Dziedzinowa.KPKOPJezyki Dopisz(IWin32Window oknoRodzica)
        {
            Uprawnienia uprawnienia = cntrlXKOPEWOS.UprawnieniaOperatora;
            // EDYCJA grants every change; without it the narrower NOWY right is enough to add.
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "JEZYKI", "EDYCJA"))
                if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "JEZYKI", "NOWY"))
                    throw new BrakUprawnienException();


            KPKOPJezyki kpkop = null;
            // The dialog gets the rights object already checked above, so it decides what it
            // allows from the same rights.
            FrmXKOPEWOS_JEZYKI_Dopisz ctrl = new FrmXKOPEWOS_JEZYKI_Dopisz(uprawnienia);
            DialogResult result = ctrl.Dopisz(WybranaOsoba.NrEwid, oknoRodzica);
            if (result == DialogResult.OK)
            {
    
                kpkop = ctrl.KPKOPJezyki;
                // Saved only after the operator confirms with OK; otherwise null is returned.
                kpkop.Dopisz();
            }
            return kpkop;
        }
        /// <summary>
        /// Wykonuje wpis do tablicy XKOP dla operacji modyfikuj poziomu znajomosci jezyka
        /// </summary>
        public KPKOPJezyki Modyfikuj(Infra.KP.Dziedzinowa.KPKOPJezyki ent, IWin32Window oknoRodzica)
        {
            Uprawnienia uprawnienia = cntrlXKOPEWOS.UprawnieniaOperatora;
            // EDYCJA grants every change; without it the narrower ZMIANA right is enough to
            // modify.
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "JEZYKI", "EDYCJA"))
                if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "JEZYKI", "ZMIANA"))
                    throw new BrakUprawnienException();


            KPKOPJezyki kpKOPJezyki = null;
            FrmXKOPEWOS_JEZYKI_Dopisz ctrl = new FrmXKOPEWOS_JEZYKI_Dopisz(uprawnienia);
            DialogResult result = ctrl.Modyfikuj(ent, oknoRodzica);
            if (result == DialogResult.OK)
            {

                kpKOPJezyki = ctrl.KPKOPJezyki;
                // The language symbol comes from the entity passed in, not from the edited one, so
                // the existing row is found by its value before the edit.
                kpKOPJezyki.Modyfikuj(ent.syJezyka);
            }
            // Null means the operator cancelled and nothing was changed.
            return kpKOPJezyki;
        }

        /// <summary>
        /// Wykonuje usunięcie wiersza z tablicy KPKOPJezyki
        /// </summary>
        public void UsunInt(Infra.KP.Dziedzinowa.KPKOPJezyki ent)
        {
            Uprawnienia uprawnienia = cntrlXKOPEWOS.UprawnieniaOperatora;
            // EDYCJA grants every change; without it the narrower USUN right is enough to delete.
            // No confirmation is asked here.
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "JEZYKI", "EDYCJA"))
                if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "JEZYKI", "USUN"))
                    throw new BrakUprawnienException();
            
            ent.Usun();
        }
        /// <summary>
        /// Wykonuje wydruk bieżącej zawartości grida
        /// </summary>
        public void Drukuj(InfraFlexGrid grid, BindingSource dane, IWin32Window oknoRodzica)
        {
            Uprawnienia uprawnienia = cntrlXKOPEWOS.UprawnieniaOperatora;
            // Printing has its own DRUK right, separate from viewing and editing.
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "JEZYKI", "DRUK"))
                throw new BrakUprawnienException();

            string nazwaTytulu = "Ewidencja osobowa. Znajomość języków obcych.";
            // Trim drops the trailing space when there is no second first name.
            string nazwaPracownika = string.Format("{0} {1} {2}", wybranaosobaXKOP.Nazwisko, wybranaosobaXKOP.Imie1, wybranaosobaXKOP.Imie2).Trim();
            string nazwaPodtytulu = "Pracownik: " + nazwaPracownika;
            XFirmaCechy firmacechy = XInfra.DaneFirmy.CntrlDaneFirmy.DajDomyslneXFirmaCechy();
            Infra.Formy.DrukowanieGrida drukowanieGrida = new Infra.Formy.DrukowanieGrida(grid, dane);
            drukowanieGrida.Tytul = nazwaTytulu;
            drukowanieGrida.Podtytul = nazwaPodtytulu;
            // With no default company features the printout has no company name, instead of
            // throwing.
            drukowanieGrida.NazwaFirmy = firmacechy != null ? firmacechy.naSkrFirmy : null;
            drukowanieGrida.PokazPodgladWydruku(oknoRodzica);
        }


    }
}
