using System;
using System.Collections.Generic;
using System.Linq;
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
    public class CtrlXKOPEWOS_INWAL : CtrlOknoWybranaOsobaXKOP
    {
        /// <summary>
        /// Owner controller, kept so every permission check, dataset read and selected-person
        /// lookup in this class goes through the same object.
        /// </summary>
        private ICtrlXKOPEWOS cntrlXKOPEWOS = null;
        /// <summary>
        /// Cached disability-period window; OtwarcieOknaDoEdycji reuses it while it is still
        /// usable.
        /// </summary>
        private FrmXKOPEWOS_INWAL oknoEdycji = null;
        /// <summary>
        /// Filled only by WczytanieDanychWybranejOsobyDataSet; null until then and when the person
        /// has no XKOP row.
        /// </summary>
        private XKOP xKop = null;

        /// <summary>
        /// Konstruktor klasy CtrlXKOP_INWAL
        /// </summary>
        /// <param name="cntrlXKOPEWOS"></param>
        public CtrlXKOPEWOS_INWAL(ICtrlXKOPEWOS cntrlXKOPEWOS)
            : base(cntrlXKOPEWOS)
        {
            this.cntrlXKOPEWOS = cntrlXKOPEWOS;
            // Seeds the person used by Drukuj, so the printout has a name even before the data is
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
        public static readonly string idElementKolekcji = "XKOPEWOS_INWAL";

        /// <summary>
        /// Opis elementu menu dla klasy
        /// </summary>
        public override string OPISMENUElementKolekcji { get { return opismenuElementKolekcji; } }
        /// <summary>
        /// Opis elementu menu dla klasy
        /// </summary>
        public static readonly string opismenuElementKolekcji = "Okresy niepełnosprawności";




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
        public void WywolanieKPEWOS_INWAL(Form oknowywolujace)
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
            // The general INWAL right only allows viewing; each change and printing checks its own
            // right again.
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "INWAL"))
            {
                throw new BrakUprawnienException();
            }
            //Przy każdym wywołaniu okna sprawdzane jest czy klasa okna (referencja okna) nie jest NULL.
            if (oknoEdycji == null || oknoEdycji.Disposing || !oknoEdycji.CanFocus)
                oknoEdycji = new FrmXKOPEWOS_INWAL(this);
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

            //Wczytanie danych Okresów niepełnosprawności
            cntrlXKOPEWOS.EWOSDataSet.KPKOPInwal.PobierzRekordy(WybranaOsoba.NrEwid);

            // Always true; failures come out only as exceptions from the dataset calls.
            return true;
        }
        #endregion Zadeklarowane w klasie bazowej CtrlOknoWybranaOsobaXKOP - absolutnie wymagane







        /// <summary>
        ///     Metoda sprawdzająca przedział dopisywanej lub modyfikowanej invalidności
        /// </summary>
        /// <param name="okres"></param>
        /// <param name="nrEwid"></param>
        /// <param name="inwal"></param>
        /// <param name="przedzialKonfliktu"></param>
        /// <returns></returns>
        public bool CzyOkresWolny(Infra.Typy.PrzedzialCzasu okres, int nrEwid,
                                   Infra.KP.Dziedzinowa.KPKOPInwal inwal, out Infra.Typy.PrzedzialCzasu przedzialKonfliktu)
        {
            // Only rows already in the dataset are checked. A null expiry date becomes an
            // open-ended period.
            var okresy = CntrlXKOPEWOS.EWOSDataSet.KPKOPInwal.Cast<XKOPEWOSDataSet.KPKOPInwalRow>().Where(row => row.NrEwid == nrEwid)
                    .Select(row => new Infra.Typy.PrzedzialCzasu(row.DataPrzyznania, row.IsDataWaznosciNull() ? null : (DateTime?)row.DataWaznosci)).ToList();

            if (inwal != null)
            {
                // Only one period equal to the edited entity's current dates is removed, so a
                // second identical period still counts as a conflict.
                var przedzialWyl = new Infra.Typy.PrzedzialCzasu(inwal.dataPrzyznania, inwal.dataWaznosci);
                okresy.Remove(przedzialWyl);
            }

            // Example: an existing 2020-01-01..2020-12-31 period and a new one from 2020-06-01
            // with no end overlap, so the loop returns false with the existing period as the
            // conflict.
            foreach (var przedzial in okresy)
            {
                if (przedzial.PrzecinaSieZ(okres))
                {
                    przedzialKonfliktu = przedzial;
                    return false;
                }

            }
            // No conflict, including when the person has no periods: the out value is an empty
            // period and must not be read as a real one.
            przedzialKonfliktu = new Infra.Typy.PrzedzialCzasu();
            return true;
        }


        /// <summary>
        /// Wykonuje wpis do tablicy XKOPInwal dla operacji dopisz
        /// </summary>
        public Infra.KP.Dziedzinowa.KPKOPInwal Dopisz(IWin32Window oknoRodzica)
        {
            Uprawnienia uprawnienia = cntrlXKOPEWOS.UprawnieniaOperatora;
            // EDYCJA grants every change; without it the narrower NOWY right is enough to add.
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "INWAL", "EDYCJA"))
                if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "INWAL", "NOWY"))
                    throw new BrakUprawnienException();


            KPKOPInwal kpkopInwal = null;
            // The dialog gets this controller, unlike the courses and languages dialogs that get
            // only the rights, so it can reach CzyOkresWolny and the loaded data.
            FrmXKOPEWOS_INWAL_Dopisz ctrl = new FrmXKOPEWOS_INWAL_Dopisz(this);
            DialogResult result = ctrl.Dopisz(WybranaOsoba.NrEwid, oknoRodzica);
            if (result == DialogResult.OK)
            {
                // Wykonanie operacji Dopisz
                kpkopInwal = ctrl.KPKOPInwal;
                // Saved only after the operator confirms with OK.
                kpkopInwal.Dopisz();
            }
            // Null means the operator cancelled.
            return kpkopInwal;
        }

        /// <summary>
        /// Wykonuje wpis do tablicy XKOPInwal dla operacji modyfikuj
        /// </summary>
        public KPKOPInwal Modyfikuj(Infra.KP.Dziedzinowa.KPKOPInwal ent, IWin32Window oknoRodzica)
        {
            Uprawnienia uprawnienia = cntrlXKOPEWOS.UprawnieniaOperatora;
            // EDYCJA grants every change; without it the narrower ZMIANA right is enough to
            // modify.
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "INWAL", "EDYCJA"))
                if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "INWAL", "ZMIANA"))
                    throw new BrakUprawnienException();


            KPKOPInwal kpKOPInwal = null;
            FrmXKOPEWOS_INWAL_Dopisz ctrl = new FrmXKOPEWOS_INWAL_Dopisz(this);
            DialogResult result = ctrl.Modyfikuj(ent, oknoRodzica);
            if (result == DialogResult.OK)
            {
                // Wykonanie operacji modyfikacji
                kpKOPInwal = ctrl.KPKOPInwal;
                // The grant date comes from the entity passed in, not the edited one, so the
                // existing row is found by its value before the edit. It must not be null, or
                // .Value throws.
                kpKOPInwal.Modyfikuj(ent.dataPrzyznania.Value);
            }
            return kpKOPInwal;
        }

        /// <summary>
        /// Wykonuje usunięcie wiersza z tablicy XKOPInwal
        /// </summary>
        public void UsunInt(Infra.KP.Dziedzinowa.KPKOPInwal ent)
        {
            Uprawnienia uprawnienia = cntrlXKOPEWOS.UprawnieniaOperatora;
            // EDYCJA grants every change; without it the narrower USUN right is enough to delete.
            // No confirmation is asked here.
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "INWAL", "EDYCJA"))
                if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "INWAL", "USUN"))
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
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "INWAL", "DRUK"))
                throw new BrakUprawnienException();
            
            string nazwaTytulu = "Ewidencja osobowa. Okresy niepełnosprawności.";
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
