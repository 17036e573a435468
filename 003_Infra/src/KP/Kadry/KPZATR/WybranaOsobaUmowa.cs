/*
 * Holds one selected pairing of an XKOP person record with a KPKUPiC contract record, plus an
 * identifier built from both. SetOsobaUmowa replaces the selection, and the text property reads
 * that identifier.
 */
using System.Windows.Forms;

using Infra.KP.Kadry.KPZATR;
using Infra.KP.Dziedzinowa;

using Infra.Narzedzia;

using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPZATR
{
    public class WybranaOsobaUmowa
    {
        #region Dane

        private OsobaUmowaIdentyfikator identyfikator;

        private XKOP refXKOP = null;
        public XKOP RefXKOP { get { return refXKOP; } }
        public KPKUPiC refKPKUPiC = null;
        public KPKUPiC RefKPKUPiC { get { return refKPKUPiC; } }

        #endregion

        public WybranaOsobaUmowa()
        {
            identyfikator = new OsobaUmowaIdentyfikator();
        }

        public bool SetOsobaUmowa(XKOP xkop, KPKUPiC kpkupic)
        {
            // Clearing first means a rejected pair leaves no earlier selection behind.
            identyfikator.Reset();
            refXKOP = null;
            refKPKUPiC = null;

            // The pair is accepted only when both records exist and share the same nrEwid.
            if (xkop == null || kpkupic == null) return false;
            else if (!(xkop.nrEwid == kpkupic.nrEwid)) return false;
            else
            {
                refXKOP = xkop;
                refKPKUPiC = kpkupic;

                identyfikator.Set(xkop.sySlow, xkop.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy);
                return true;
            }
        }

        /// <summary>
        /// Reads the identifier as last set, or reset, by SetOsobaUmowa.
        /// </summary>
        public string Get_SySlowNrEwidTypUmowyNrUmowy_Text { get { return identyfikator.ToString(); } }
    }
}
