using System;
using System.Windows.Forms;

using Infra.Formy;
using Infra.KP.Slowniki;

using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.Wspolne;
using Infra.KP.Dziedzinowa;

using Infra.Bezpieczenstwo;
using Infra.XInfra.DaneFirmy;

namespace Infra.XInfra.XKP.XKOPEWOS
{
    /// <summary>
    /// Controller for the professional-qualifications tab. It checks rights, opens the single edit
    /// window, and adds, changes, deletes and prints qualification rows.
    /// </summary>
    public class CtrlXKOPEWOS_UPRZAWOD : CtrlOknoWybranaOsobaXKOP
    {

        // to jest interfejs wyspecjalizowany pod EWOSoby bierz±cy kompleksowe dane XKOP z wybranej osoby
        ICtrlXKOPEWOS cntrlXKOPEWOS = null;

        // tutaj przechowywana jest instancja jedynego okna edycji XKOPEWOS_UPRZAWOD
        FrmXKOPEWOS_UPRZAWOD oknoEdycji = null;

        private XKOP xKop = null;

        public CtrlXKOPEWOS_UPRZAWOD(ICtrlXKOPEWOS cntrlXKOPEWOS)
            : base(cntrlXKOPEWOS)
        {
            this.cntrlXKOPEWOS = cntrlXKOPEWOS;
            this.wybranaosobaXKOP = this.cntrlXKOPEWOS.WybranaOsoba;
        }

        #region PUBLIC COMMON FUNKCJE KOLEKCJI KTORE TRZEBA SOBIE ZDEFINIOWAC - WSP

        // elelement struktury kontrolerow zakladek ewidencji osobowej

        // kontroler musi charakteryzowaæ siê unikalnym  ID  nazw± elementu interfejsu z którym ma siê integrowaæ
        public static readonly string idElementKolekcji = "XKOPEWOS_UPRZAWOD";
        public override string IDElementKolekcji { get { return idElementKolekcji; } }

        // kontroler charakteryzuje siê pewnym opisem, który mo¿e byæ wyœwietlany w menu
        public static readonly string opismenuElementKolekcji = "Uprawnienia zawodowe";
        public override string OPISMENUElementKolekcji { get { return opismenuElementKolekcji; } }

        #endregion 

#region WSP FUNKCJE INTERFEJSU kontrolerekpewos

        public ICtrlXKOPEWOS CntrlXKOPEWOS { get{return cntrlXKOPEWOS; }}

        /// <summary>
        /// Gdy jeszcze aktualna jest osoba rzadana w lewym wierszu
        /// </summary>
        public XKOP WybranyXKOP { get{return xKop;} }


        public void WywolanieKPEWOS_UPRZAWOD(Form oknowywolujace)
        {
            CntrlXKOPEWOS.WybranaOsoba.InicjowanieKolekcjiWybranychOsob(WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
            this.OtwarcieOknaDoEdycji(oknowywolujace);
        }

        #endregion


        public override void OtwarcieOknaDoEdycji(Form oknowywolania)
        {
            // contextowe dostosowanie uprawnieñ lub "poziomu interfejsu" wzorowane jest na wypadku PERSONAL 
            Uprawnienia upr = this.cntrlXKOPEWOS.UprawnieniaOperatora;
            // Opening checks the right named UPRZAW, while the edit and print actions check
            // UPRZAWOD. Both rights are needed to use the tab fully.
            if (!upr.CzyUprawniony("KP", "EWOSOB", "UPRZAW"))
            {
                throw new BrakUprawnienException();
            }

            // One edit window is reused per controller. A new one is built only when there is none
            // yet, when the old one is being disposed, or when it can no longer take focus.
            if (oknoEdycji == null || oknoEdycji.Disposing || !oknoEdycji.CanFocus)
                oknoEdycji = new FrmXKOPEWOS_UPRZAWOD(this);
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
                // xKop stays null when the person has no XKOP row.
                xKop = XKOP.DataRow2XKOP(xkop);
            }
            else
            {
                xKop = null; 
            }
                   

            XKOPEWOSDataSet.KPKOPRow kopRow 
                = CntrlXKOPEWOS.EWOSDataSet.KPKOP.PobierzRekord(CntrlXKOPEWOS.SymbolXNagObEw, WybranaOsoba.NrEwid);
            
            // This tab loads the qualification rows KPKOPUprZawod for the selected person.
            cntrlXKOPEWOS.EWOSDataSet.KPKOPUprZawod.PobierzRekordy(WybranaOsoba.NrEwid);
            return true;
        }

        #endregion


        // przygotowanie okna i dodanie rekordu w sytuacji udanego przejscia przez okno
        public KPKOPUprZawod Dopisz(IWin32Window oknoRodzica)
        {
            Uprawnienia upr = this.cntrlXKOPEWOS.UprawnieniaOperatora;
            // Adding is allowed with either EDYCJA or NOWY.
            if (!upr.CzyUprawniony("KP", "EWOSOB", "UPRZAWOD", "EDYCJA") &&
                !upr.CzyUprawniony("KP", "EWOSOB", "UPRZAWOD", "NOWY"))
            {
                    throw new BrakUprawnienException();
            }
            KPKOPUprZawod rowRzeczywisty = null;
            FrmXKOPEWOS_UPRZAWOD_Dopisz okno = new FrmXKOPEWOS_UPRZAWOD_Dopisz(CntrlXKOPEWOS.UprawnieniaOperatora);

            DialogResult dr = okno.Dopisz(WybranaOsoba.NrEwid, oknoRodzica);

            if (dr == DialogResult.OK)
            {
                rowRzeczywisty = okno.KPKOPUprZawod;

                // Only an OK from the dialog saves a row. On cancel the method returns null.
                rowRzeczywisty.Dopisz();
            }

            return rowRzeczywisty;
        }


        // przygotowanie okna i edycja rekordu w sytuacji udanego przejscia przez okno
        public KPKOPUprZawod Modyfikuj(KPKOPUprZawod ent, IWin32Window oknoRodzica)
        {

            Uprawnienia upr = this.cntrlXKOPEWOS.UprawnieniaOperatora;
            // Changing a record is allowed with either EDYCJA or ZMIANA.
            if (!upr.CzyUprawniony("KP", "EWOSOB", "UPRZAWOD", "EDYCJA") &&
                !upr.CzyUprawniony("KP", "EWOSOB", "UPRZAWOD", "ZMIANA"))
            {
                    throw new BrakUprawnienException();
            }
            
            KPKOPUprZawod rowRzeczywisty = null;
            FrmXKOPEWOS_UPRZAWOD_Dopisz okno = new FrmXKOPEWOS_UPRZAWOD_Dopisz(CntrlXKOPEWOS.UprawnieniaOperatora);

            DialogResult dr = okno.Modyfikuj(ent, oknoRodzica);

            if (dr == DialogResult.OK)
            {
                rowRzeczywisty = okno.KPKOPUprZawod;
                // The original code and acquisition date from ent are passed in with the save,
                // apart from the edited row. ent.dataNabycia must not be null, because .Value
                // throws.
                rowRzeczywisty.Modyfikuj(ent.kodUprZawod,ent.dataNabycia.Value);
            }

            return rowRzeczywisty;
        }



        // dispose rekordu i udzielenie infrormacji o tym
        public void UsunInt(KPKOPUprZawod ent)
        {
            Uprawnienia upr = this.cntrlXKOPEWOS.UprawnieniaOperatora;
            // Deleting is allowed with either EDYCJA or USUN.
            if (!upr.CzyUprawniony("KP", "EWOSOB", "UPRZAWOD", "EDYCJA") &&
                    !upr.CzyUprawniony("KP", "EWOSOB", "UPRZAWOD", "USUN"))
            {
                throw new BrakUprawnienException();
            }

            ent.Usun();
        }


        /// <summary>
        /// Drukuje rejestr
        /// W parametrach wysyla kontroler zakladki (bedzie mialo)
        /// grida z tym, co juz bedzie ograniczone do przedzialu i filtru
        /// morze powitac ewentualnie jakis stonakow na ktorym bedzie szukajka
        /// i inny argument z contextu - co zawiera ten raport
        /// 
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="dane"></param>
        /// <param name="oknoRodzica"></param>
        public void Drukuj(InfraFlexGrid grid, BindingSource dane, IWin32Window oknoRodzica)
        {

            Uprawnienia upr = this.cntrlXKOPEWOS.UprawnieniaOperatora;
            if (!upr.CzyUprawniony("KP", "EWOSOB", "UPRZAWOD", "DRUK"))
            {
                throw new BrakUprawnienException();
            }


            string t1 = "Ewidencja osobowa. Uprawnienia zawodowe.";
            // When the second first name is empty, Trim drops the trailing space.
            string t2 = string.Format("{0} {1} {2}", wybranaosobaXKOP.Nazwisko, wybranaosobaXKOP.Imie1, wybranaosobaXKOP.Imie2).Trim();
            string t3 = "Pracownik: " + t2;

            XFirmaCechy fc = CntrlDaneFirmy.DajDomyslneXFirmaCechy();

            DrukowanieGrida drg = new DrukowanieGrida(grid, dane);

            drg.Tytul = t1;
            drg.Podtytul = t3;
            // When there are no default company details, the company name is left null instead of
            // throwing.
            drg.NazwaFirmy = fc?.naSkrFirmy;

            drg.PokazPodgladWydruku(oknoRodzica);

        }




    }

}
