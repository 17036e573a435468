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
    public class CtrlXKOPEWOS_KURSY : CtrlOknoWybranaOsobaXKOP
    {
        /// <summary>
        /// Owner controller, kept so every permission check, dataset read and selected-person
        /// lookup in this class goes through the same object.
        /// </summary>
        private ICtrlXKOPEWOS cntrlXKOPEWOS = null;
        /// <summary>
        /// Cached course window; OtwarcieOknaDoEdycji reuses it while it is still usable instead of
        /// opening a second copy.
        /// </summary>
        private FrmXKOPEWOS_KURSY oknoEdycji = null;
        /// <summary>
        /// Filled only by WczytanieDanychWybranejOsobyDataSet; stays null until then and when the
        /// person has no XKOP row.
        /// </summary>
        private XKOP xKop = null;

        /// <summary>
        /// Konstruktor klasy CtrlXKOP_KURSY
        /// </summary>
        /// <param name="cntrlXKOPEWOS"></param>
        public CtrlXKOPEWOS_KURSY(ICtrlXKOPEWOS cntrlXKOPEWOS)
            : base(cntrlXKOPEWOS)
        {
            this.cntrlXKOPEWOS = cntrlXKOPEWOS;
            // Seeds the person used by Drukuj, so the printout has a name even before the data is
            // loaded.
            wybranaosobaXKOP = this.cntrlXKOPEWOS.WybranaOsoba;
        }



        #region Zadeklarowane w klasie bazowej CtrlOknoWybranaOsobaXKOP - absolutnie wymagane

        /// <summary>
        /// Przekazuje dostęp do danych tablicy XKOP wybranej osoby.
        /// </summary>
        public XKOP WybranyXKOP { get { return xKop; } }

        /// <summary>
        /// Metoda wejściowa do okna odpowiedzialna za ustalenie osoby dla której wypełnić będzie okno.
        /// </summary>
        /// <param name="oknowywolujace"></param>
        public void WywolanieKPEWOS_KURSY(Form oknowywolujace)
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
            // The general KURSY right only allows viewing; adding, editing, deleting and printing
            // each check their own right again.
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "KURSY"))
            {
                throw new BrakUprawnienException();
            }
            //Przy każdym wywołaniu okna sprawdzane jest czy klasa okna (referencja okna) nie jest NULL.
            if (oknoEdycji == null || oknoEdycji.Disposing || !oknoEdycji.CanFocus)
                oknoEdycji = new FrmXKOPEWOS_KURSY(this);
            oknoEdycji.OtworzOknoDoEdycji(oknowywolania);
        }

        /// <summary>
        /// Wczytuje dane wybranej osoby do zdefiniowanego dataset'u.
        /// </summary>
        /// <returns></returns>
        public override bool WczytanieDanychWybranejOsobyDataSet()
        {
            #region Odczyt danych wybranej osoby

            // Re-read on every load so the printout subtitle follows the person currently
            // selected, not the one chosen at construction.
            wybranaosobaXKOP = cntrlXKOPEWOS.WybranaOsoba;

            #endregion Odczyt danych wybranej osoby


            XKOPEWOSDataSet.XKOPRow dsXKOP = cntrlXKOPEWOS.EWOSDataSet.XKOP.PobierzRekord(WybranaOsoba.SymbolXNagObEw, WybranaOsoba.NrEwid);
            // A person without an XKOP row is allowed; WybranyXKOP then returns null and callers
            // must handle that.
            if (dsXKOP != null)
            {
                xKop = Infra.XInfra.XKP.XKOP.DataRow2XKOP(dsXKOP);
            }
            else
            {
                xKop = null;
            }
            XKOPEWOSDataSet.KPKOPRow dsKPKOP = CntrlXKOPEWOS.EWOSDataSet.KPKOP.PobierzRekord(CntrlXKOPEWOS.SymbolXNagObEw, WybranaOsoba.NrEwid);

            //Wczytanie danych kursów pracownika
            cntrlXKOPEWOS.EWOSDataSet.KPKOPKursy.PobierzRekordy(WybranaOsoba.NrEwid);

            // Always true; failures come out only as exceptions from the dataset calls.
            return true;
        }

        #endregion Zadeklarowane w klasie bazowej CtrlOknoWybranaOsobaXKOP - absolutnie wymagane






        /// <summary>
        /// Identyfikator dla jednoznacznej identyfikacji definicji klasy/ściśle związany z nazwą klasy
        /// </summary>
        public override string IDElementKolekcji { get { return idElementKolekcji; } }
        /// <summary>
        /// Identyfikator dla jednoznacznej identyfikacji definicji klasy/ściśle związany z nazwą klasy
        /// </summary>
        public static readonly string idElementKolekcji = "XKOPEWOS_KURSY";

        /// <summary>
        /// Opis elementu menu dla klasy
        /// </summary>
        public override string OPISMENUElementKolekcji { get { return opismenuElementKolekcji; } }
        /// <summary>
        /// Opis elementu menu dla klasy
        /// </summary>
        public static readonly string opismenuElementKolekcji = "Kursy, szkolenia";




        /// <summary>
        /// Pozwala wykorzystać aktualnie wybraną osobę do opisu okna
        /// </summary>
        public ICtrlXKOPEWOS CntrlXKOPEWOS { get { return cntrlXKOPEWOS; } }
        /// <summary>
        /// Wykonuje wpis do tablicy XKOPKursy dla operacji dopisz
        /// </summary>
        public Infra.KP.Dziedzinowa.KPKOPKursy Dopisz(IWin32Window oknoRodzica)
        {
            Uprawnienia uprawnienia = cntrlXKOPEWOS.UprawnieniaOperatora;
            // EDYCJA grants every change; without it the narrower NOWY right is enough to add.
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "KURSY", "EDYCJA"))
                if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "KURSY", "NOWY"))
                    throw new BrakUprawnienException();


            KPKOPKursy kpkopKursy = null;
            FrmXKOPEWOS_KURSY_Dopisz ctrl = new FrmXKOPEWOS_KURSY_Dopisz(CntrlXKOPEWOS.UprawnieniaOperatora);
            // The dialog only collects the data; nothing is saved unless the operator confirms
            // with OK.
            DialogResult result = ctrl.Dopisz(WybranaOsoba.NrEwid, oknoRodzica);
            if (result == DialogResult.OK)
            {
                // Wykonanie operacji Dopisz
                kpkopKursy = ctrl.KPKOPKursy;
                kpkopKursy.Dopisz();
            }
            // Null means the operator cancelled, so callers must not assume a course was added.
            return kpkopKursy;
        }

        /// <summary>
        /// Wykonuje wpis do tablicy XKOPKursy dla operacji modyfikuj
        /// </summary>
        public KPKOPKursy Modyfikuj(Infra.KP.Dziedzinowa.KPKOPKursy ent, IWin32Window oknoRodzica)
        {
            Uprawnienia uprawnienia = cntrlXKOPEWOS.UprawnieniaOperatora;
            // EDYCJA grants every change; without it the narrower ZMIANA right is enough to
            // modify.
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "KURSY", "EDYCJA"))
                if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "KURSY", "ZMIANA"))               
                throw new BrakUprawnienException();


            KPKOPKursy kpKOPKursy = null;
            FrmXKOPEWOS_KURSY_Dopisz ctrl = new FrmXKOPEWOS_KURSY_Dopisz(CntrlXKOPEWOS.UprawnieniaOperatora);
            DialogResult result = ctrl.Modyfikuj(ent, oknoRodzica);
            if (result == DialogResult.OK)
            {
                // Wykonanie operacji modyfikacji
                kpKOPKursy = ctrl.KPKOPKursy;
                // The start date and course code come from the entity passed in, not from the
                // edited one, so the existing row is found by its values before the edit.
                // ent.dataRozpoczecia must have a value, or .Value throws.
                kpKOPKursy.Modyfikuj(ent.dataRozpoczecia.Value,
                       ent.kodKursu);
            }
            // Null means the operator cancelled and nothing was changed.
            return kpKOPKursy;
        }

        /// <summary>
        /// Wykonuje usunięcie wiersza z tablicy XKOPKursy
        /// </summary>
        public void UsunInt(Infra.KP.Dziedzinowa.KPKOPKursy ent)
        {
            Uprawnienia uprawnienia = cntrlXKOPEWOS.UprawnieniaOperatora;
            // EDYCJA grants every change; without it the narrower USUN right is enough to delete.
            // No confirmation is asked here.
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "KURSY", "EDYCJA"))
                if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "KURSY", "USUN"))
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
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "KURSY", "DRUK"))
                throw new BrakUprawnienException();
            
            string nazwaTytulu = "Ewidencja osobowa. Kursy, szkolenia.";
            // Trim drops the trailing space when there is no second first name, e.g. "{Nazwisko}
            // {Imie1} " becomes "{Nazwisko} {Imie1}".
            string nazwaPracownika = string.Format("{0} {1} {2}", wybranaosobaXKOP.Nazwisko, wybranaosobaXKOP.Imie1, wybranaosobaXKOP.Imie2).Trim();
            string nazwaPodtytulu = "Pracownik: " + nazwaPracownika;
            Infra.Formy.DrukowanieGrida drukowanieGrida = new Infra.Formy.DrukowanieGrida(grid, dane);
            XFirmaCechy firmacechy = XInfra.DaneFirmy.CntrlDaneFirmy.DajDomyslneXFirmaCechy();
            drukowanieGrida.Tytul = nazwaTytulu;
            drukowanieGrida.Podtytul = nazwaPodtytulu;
            // With no default company features the printout simply has no company name, instead of
            // throwing.
            drukowanieGrida.NazwaFirmy = firmacechy != null ? firmacechy.naSkrFirmy : null;
            drukowanieGrida.PokazPodgladWydruku(oknoRodzica);
        }
    }

}
