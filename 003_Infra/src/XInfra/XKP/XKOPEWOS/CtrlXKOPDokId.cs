/*
 * Guards adding, editing and deleting XKOPDokId records for one XKOP behind permission checks.
 * Each operation needs its own right or the shared EDYCJA right under KP/EWOSOB/DOKID; without
 * either it throws BrakUprawnienException. Adding and editing open a dialog and save only on OK.
 * Deleting asks for confirmation first.
 */
using System.Windows.Forms;

using Infra.XInfra.XKP.Dziedzinowa;


namespace Infra.XInfra.XKP.XKOPEWOS
{
    public class CtrlXKOPDokId
    {
        private ICtrlXKOPEWOS cntrlXKOPEWOS = null;
        private FrmXKOPEWOS_KONTAKT oknoEdycji = null;
        private XKOP xKop = null;
        private Infra.Bezpieczenstwo.Uprawnienia upr = null;

        /// <summary>
        /// Both arguments are kept as given; every operation calls upr, so it must not be null.
        /// </summary>
        public CtrlXKOPDokId(XKOP WybranyXKOP, Infra.Bezpieczenstwo.Uprawnienia upr_)
        {
            xKop = WybranyXKOP;
            upr = upr_;
        }

        public XKOP WybranyXKOP
        {
            get
            {
                return xKop;
            }
        }

        public XKOPDokId Dopisz(IWin32Window oknoRodzica)
        {

            //uprawnienia
            var uprd = upr.CzyUprawniony("KP", "EWOSOB", "DOKID", "NOWY");
            uprd = uprd || upr.CzyUprawniony("KP", "EWOSOB", "DOKID", "EDYCJA");
            if (!uprd)
                throw new Infra.Bezpieczenstwo.BrakUprawnienException();

            XKOPDokId xkopDok = null;

            var frm = new FrmXKOPEWOS_DOKID_Dopisz(upr);

            // A result other than OK leaves xkopDok null, so callers must check for null.
            if (frm.Dopisz(xKop, oknoRodzica) == DialogResult.OK)
            {
                xkopDok = frm.XKOPDokId;
                xkopDok.Dopisz();
            }
            return xkopDok;
        }
        public XKOPDokId Modyfikuj(XKOPDokId ent, IWin32Window oknoRodzica)
        {
            //uprawnienia
            var uprd = upr.CzyUprawniony("KP", "EWOSOB", "DOKID", "ZMIANA");
            uprd = uprd || upr.CzyUprawniony("KP", "EWOSOB", "DOKID", "EDYCJA");
            if (!uprd)
                throw new Infra.Bezpieczenstwo.BrakUprawnienException();

            XKOPDokId xkopDok = null;
            var frm = new FrmXKOPEWOS_DOKID_Dopisz(upr);
            // The record saved and returned is the one the form gives back, not ent itself.
            if (frm.Modyfikuj(xKop, ent, oknoRodzica) == DialogResult.OK)
            {
                xkopDok = frm.XKOPDokId;
                xkopDok.Modyfikuj();
            }
            return xkopDok;
        }
        public bool Usun(XKOPDokId ent)
        {
            //uprawnienia
            var uprd = upr.CzyUprawniony("KP", "EWOSOB", "DOKID", "USUN");
            uprd = uprd || upr.CzyUprawniony("KP", "EWOSOB", "DOKID", "EDYCJA");
            if (!uprd)
                throw new Infra.Bezpieczenstwo.BrakUprawnienException();

            // Any answer but Yes returns false without deleting; otherwise the result of ent.Usun
            // is returned.
            if (Standardy.OknaDialogowe.Usunac((Form)null) == DialogResult.Yes)
                return ent.Usun();
            else
                return false;
        }

    }
}
