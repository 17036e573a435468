/*
 * Backs the bank accounts window of the selected person. It reads the parent controller's dataset,
 * selected person and operator rights. Account rows load from the database once per person. Saves
 * and deletes each run in their own transaction on this class's static baza.
 */
using System;
using System.Windows.Forms;
using Infra.KP;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.Standardy;
using Infra.XInfra;

namespace Infra.XInfra.XKP.XKOPEWOS
{
    [InitDb]
    public class CtrlXKOPEWOS_KONTAB : CtrlOknoWybranaOsobaXKOP, ICtrlXKOPEWOS_KONTAB, ICtrlOknoWybranaOsobaXKOP
    {
        /// <summary>
        /// Separate from CtrlXKOPEWOS's static baza, so it needs its own SetBaza call before saving
        /// or deleting.
        /// </summary>
        static private DostepBd baza = null;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>
        /// Returned by the IDElementKolekcji and OPISMENUElementKolekcji overrides.
        /// </summary>
        public static readonly string idElementKolekcji = "XKOPEWOS_KONTAB";
        public static readonly string opismenuElementKolekcji = "Konta bankowe";

        XKOPEWOS_KONTAB oknoedycji = null;
        private ICtrlXKOPEWOS ctrlXKOPEWOS=null;
        private XKOP xKop = null;
        private XKOPBank xKopBank = null;

        public CtrlXKOPEWOS_KONTAB(ICtrlXKOPEWOS ctrlxkopewos): base(ctrlxkopewos)
        {
            ctrlXKOPEWOS = ctrlxkopewos;
            // Takes the parent's selected-person object, so both controllers point at the same
            // person.
            wybranaosobaXKOP = ctrlXKOPEWOS.WybranaOsoba;
        }

        public void WywolanieKPEWOS_KONTAB(System.Windows.Forms.Form oknowywolujace)
        {
            WywolanieKPEWOS_KONTAB(oknowywolujace, true);
        }

        public void WywolanieKPEWOS_KONTAB_HELP(System.Windows.Forms.Form oknowywolujace)
        {
            WywolanieKPEWOS_KONTAB(oknowywolujace, true, true);
        }

        private void WywolanieKPEWOS_KONTAB(System.Windows.Forms.Form oknowywolujace, bool rekonstrukcjadanych)
        {
            WywolanieKPEWOS_KONTAB(oknowywolujace, rekonstrukcjadanych, false);
        }

        private void WywolanieKPEWOS_KONTAB(Form oknowywolujace, bool rekonstrukcjadanych, bool help)
        {
            Uprawnienia upr = ctrlXKOPEWOS.UprawnieniaOperatora;
            // The rights check comes first. Without KP/EWOSOB/KONTAB rights the exception reaches
            // the caller and no window opens.
            if (!upr.CzyUprawniony("KP", "EWOSOB", "KONTAB"))
            {
                throw new BrakUprawnienException();
            }
            if (rekonstrukcjadanych)
            {
                // Builds the standing-order description. ZLStKwota=0 and ZlStProc=5 gives "5 %  ".
                // ZLStKwota=200 gives "200 kw.". Both zero gives an empty string. Only the public
                // entry points set rekonstrukcjadanych true and reach this step.
                ctrlXKOPEWOS.EWOSDataSet.XKOPBank._ZlecenieOpisColumn.Expression = "iif ( ZLStKwota=0, iif ( ZlStProc = 0, '', convert(ZlStProc,'System.String')+' %  '), convert(ZLStKwota,'System.String')+' kw.')";
                CtrlXKOPEWOS.WybranaOsoba.InicjowanieKolekcjiWybranychOsob(WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
            }
            // A new window is built when there is none, when it is being disposed, or when it
            // cannot take focus. Otherwise the existing one is reused.
            if (oknoedycji == null || oknoedycji.Disposing || !oknoedycji.CanFocus)
                oknoedycji = new XKOPEWOS_KONTAB(this);
            oknoedycji.OtworzOknoDoEdycji(oknowywolujace,help);
        }

        public override string IDElementKolekcji
        {
            get { return idElementKolekcji; }
        }
        public override string OPISMENUElementKolekcji
        {
            get { return opismenuElementKolekcji; }
        }
        public override void OtwarcieOknaDoEdycji(Form oknowywolania)
        {
            WywolanieKPEWOS_KONTAB(oknowywolania, false);
        }


        public ICtrlXKOPEWOS CtrlXKOPEWOS
        {
            get
            {
                return ctrlXKOPEWOS;
            }
        }

        public XKOP XKop
        {
            get {
                return xKop;
            }
            set {
                xKop = value;
            }
        }

        public XKOPBank XKopBank
        {
            get {
                return xKopBank;
            }
            set {
                xKopBank = value;
            }
        }

        public void WywolanieKPEWOS_KONTAB_Dopisz(Form oknowywolujace, bool modyfikacjakonta)
        {
            XKOPBank xkopbank = null;
            // With true, the current account is edited, or a blank one for the selected person
            // when none is set. With false, null goes to the window.
            if (modyfikacjakonta)
            {
                xkopbank = XKopBank;
                if (xkopbank == null)
                    xkopbank = new XKOPBank(xKop.nrEwid, xKop.sySlow, "");
            }
            new XKOPEWOS_KONTAB_Dopisz().OtworzOknoDoEdycji(oknowywolujace, this, xkopbank);
        }

        public bool WywolanieKPEWOS_KONTAB_Usun(System.Windows.Forms.Form oknowywolujace)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                // The database row is deleted first. The dataset row is then removed and
                // priorities renumbered, all inside one transaction. Any exception rolls back and
                // returns false.
                XKopBank.Usun();
                this.CtrlXKOPEWOS.EWOSDataSet.XKOPBank.UsunRachunekOsoby(xKop.sySlow, xKop.nrEwid, xKopBank.rachunek);
                this.PrzenumerPriorytetXKOPEWOSDataSet(xKopBank);
            }
            catch (Exception)
            {
                baza.ZamknijTransakcje(false); baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        public override bool WczytanieDanychWybranejOsobyDataSet()
        {
            // Returns false when the person has no row in EWOSDataSet.XKOP.
            XKOPEWOSDataSet.XKOPRow row = ctrlXKOPEWOS.EWOSDataSet.XKOP.PobierzRekord(WybranaOsoba.SymbolXNagObEw, WybranaOsoba.NrEwid);
            if (row == null) return false;
            XKop = XKOP.DataRow2XKOP(row);
            if (this.CtrlXKOPEWOS.EWOSDataSet == null) return false;
            // The per-row flag makes accounts load only once per person. Old rows for the person
            // are removed first, so reloading cannot duplicate them. A load error is shown, the
            // flag stays false, and the method still returns true.
            if (!row._XKONTAB_Loaded)
            {
                try
                {
                    ctrlXKOPEWOS.EWOSDataSet.XKOPBank.UsunZapisyOsoby(xKop.sySlow, xKop.nrEwid);
                    XKOPBank.DajZapisyOsoby(ctrlXKOPEWOS.EWOSDataSet, ctrlXKOPEWOS.EWOSDataSet.XKOPBank.TableName,
                        xKop.sySlow, xKop.nrEwid);
                    row._XKONTAB_Loaded = true;
                }
                catch (Exception)
                {
                    Standardy.OknaDialogowe.ErrorSzablon(Infra.KP.KomunikatyKP.KPEWOS.KP014);
                }
            }
            return true;
        }

        public void ZapamietanieDanychDataSet(string rachunek_wart_pocz)
        {
            // The row is located by the account number it had before editing, so changing the
            // account number updates the existing row.
            ctrlXKOPEWOS.EWOSDataSet.XKOPBank.AktualizujRekord(rachunek_wart_pocz, XKopBank);
        }

        public bool ZapisanieDanychDoBazy(string rachunek_wart_pocz)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                XKopBank.dataCzas = DateTime.Now;
                if (ctrlXKOPEWOS.UprawnieniaOperatora != null)
                    XKopBank.oper = ctrlXKOPEWOS.UprawnieniaOperatora.Login;
                // Existence is checked under the old account number. If a row exists, it is
                // modified with that key; otherwise a new row is inserted.
                if (XKOPBank.CzyIstnieje(XKopBank.nrEwid, XKopBank.sySlow, rachunek_wart_pocz))
                    XKopBank.Modyfikuj(rachunek_wart_pocz);
                else
                    XKopBank.Dopisz();
            }
            catch (Exception)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        public bool PrzenumerPriorytetXKOPEWOSDataSet(XKOPBank xkopbank)
        {
            // The database returns renumbered priorities for the person's accounts, and they are
            // copied into the dataset. The method returns true whenever no exception occurs.
            var dt = XKOPBank.XKOPBankPriorytetNumer(xkopbank.sySlow, xkopbank.nrEwid, xkopbank.rachunek, xkopbank.priorytet, null);
            this.CtrlXKOPEWOS.EWOSDataSet.XKOPBank.AktualizujPriorytetNumer(dt);
            return true;
        }
    }
}
