using System.Windows.Forms;

using Infra.Formy;
using Infra.KP.Slowniki;

using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.Wspolne;
using Infra.KP.Dziedzinowa;

using Infra.Bezpieczenstwo;


namespace Infra.XInfra.XKP.XKOPEWOS
{
    /// <summary>
    /// Controller for the family-members tab. It works on the old XKOPRodzina model, not on the
    /// shared EWOS data set.
    /// </summary>
    public class CtrlXKOPEWOS_RODZINA : CtrlOknoWybranaOsobaXKOP
    {
        #region Atrybuty dostepu do DSRODZINA - Modelu (stary model ewidencji XKP/XKOP)
        public DSRODZINA dsRodz
        { //(this is needed by binding source)
            set { }
            // Every read runs a new query into a new DSRODZINA, so each access costs a database
            // read and returns a separate copy. The setter does nothing and exists only for
            // binding.
            get { return (DSRODZINA)Infra.KP.Dziedzinowa.XKOPRodzina.DajWszystkoNrEwid(new DSRODZINA(), wybranaosobaXKOP.SymbolXNagObEw, wybranaosobaXKOP.NrEwid); }
        }
        #endregion

        private Uprawnienia upr = null;

        #region PUBLIC COMMON FUNKCJE KOLEKCJI KTORE TRZEBA SOBIE ZDEFINIOWAC - WSP

        // elelement struktury kontrolerow zakladek ewidencji osobowej

        // kontroler musi charakteryzowaæ siê unikalnym  ID  nazw± elementu interfejsu z którym ma siê integrowaæ
        public const string idElementKolekcji = "XKOPEWOS_RODZINA";
        public override string IDElementKolekcji { get { return idElementKolekcji; } }

        // kontroler charakteryzuje siê pewnym opisem, który mo¿e byæ wyœwietlany w menu
        public const string opismenuElementKolekcji = "Członkowie rodziny";
        public override string OPISMENUElementKolekcji { get { return opismenuElementKolekcji; } }

        #endregion 

        public CtrlXKOPEWOS_RODZINA(ICtrlKontekstowaXKOP kontekst,Uprawnienia upr): base(kontekst)
        {
            // The rights are passed in from outside instead of being taken from a shared
            // controller.
            this.upr = upr;
        }

        FrmXKOPEWOS_RODZINA widok = null;
        public override void OtwarcieOknaDoEdycji(System.Windows.Forms.Form oknowywolania)
        {
            // Only the opening of the window is checked here. Dopisz, Modyfikuj and Usun do no
            // rights check of their own.
            if(!upr.CzyUprawniony("KP", "EWOSOB", "RODZINA"))
            {
                throw new BrakUprawnienException();
            }

            if (widok == null || widok.Disposing || !widok.CanFocus)
            {
                widok = new FrmXKOPEWOS_RODZINA(this,upr);
            }
            widok.OtworzOknoDoEdycji(oknowywolania);
        }


        /// <summary>
        /// The position is shifted by one before the check. A caller passing p therefore checks the
        /// number p+1.
        /// </summary>
        // Członkowie rodziny są czytani z bazy przy każdym odczycie dsRodz, więc nie ma czego wczytywać wcześniej.
        public override bool WczytanieDanychWybranejOsobyDataSet() { return true; }

        internal bool CzyIstnieje(string sySlow, int nrEwid, int p)
        {
            return Infra.KP.Dziedzinowa.XKOPRodzina.CzyIstnieje(sySlow, nrEwid, (p + 1));
        }

        public string Nazwisko_Imiona()
        {
            // The surname is joined to the first names with an underscore, and the second first
            // name follows after a space.
            string t = wybranaosobaXKOP.Nazwisko + "_" + wybranaosobaXKOP.Imie1 + " " + wybranaosobaXKOP.Imie2;
            return t;
        }






        // przygotowanie okna i dodanie rekordu w sytuacji udanego przejscia przez okno
        public XKOPRodzina Dopisz(IWin32Window oknoRodzica)
        {
            XKOPRodzina rowRzeczywisty = null;

            // dane ogólne do ustalenia numeru porzadkowego
            string SySlow = WybranaOsoba.SymbolXNagObEw;
            int NrEwid = WybranaOsoba.NrEwid;

            FrmXKOPEWOS_RODZINA_Dopisz okno = new FrmXKOPEWOS_RODZINA_Dopisz(upr);

            // The proposed number starts from the current row count and moves up while a number is
            // taken. Because CzyIstnieje adds one, the loop passes poz, so the check looks at the
            // number offered. For example, with 3 rows it checks 4 while offering
            // 4.
            int poz = dsRodz.XKOPRodzina.Rows.Count;
            while (CzyIstnieje(SySlow, NrEwid, poz))
            {
                poz++;
            }

            if (okno.Dopisz(SySlow, NrEwid, poz + 1, Nazwisko_Imiona(), oknoRodzica) == DialogResult.OK)
            {
                rowRzeczywisty = okno.XKOPRodzina;
                // A row is saved only when the dialog returns OK. Otherwise the method returns
                // null.
                rowRzeczywisty.Dopisz();

            }
            return rowRzeczywisty;
        }


        // przygotowanie okna i edycja rekordu w sytuacji udanego przejscia przez okno

        public XKOPRodzina Modyfikuj(XKOPRodzina ent, IWin32Window oknoRodzica)
        {

            XKOPRodzina rowRzeczywisty = null;

            FrmXKOPEWOS_RODZINA_Dopisz okno = new FrmXKOPEWOS_RODZINA_Dopisz(upr);

            if (okno.Modyfikuj(ent, Nazwisko_Imiona(), oknoRodzica) == DialogResult.OK)
            {
                rowRzeczywisty = okno.XKOPRodzina;
                rowRzeczywisty.Modyfikuj();

            }
            return rowRzeczywisty;
        }


        // dispose rekordu i udzielenie infrormacji o tym
        public bool Usun(XKOPRodzina ent)
        {
            // The result of Usun is passed back unchanged so the caller can react to a failed
            // delete.
            return ent.Usun();
        }

    }

}
