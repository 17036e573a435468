// Condition windows of the work card's person list (OknoWyborOsobKPEKP): the month, calendar, contract group
// and units for which the schedules are shown (FrmWarunkiWyboruPrezentacji, then CntrlFrmHarCzP) and the
// work-time register is kept (FrmWarunkiWyboruCzasPracy, then CtrlKPEKP.WywolanieKPEKP_KPCZPEWID);
// both read WybraneWarunki of the group-action conditions window after OK.
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP.Widok;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    public class FrmWarunkiWyboruPrezentacji : FrmWarunkiAkcjiGrupowej
    {
        public FrmWarunkiWyboruPrezentacji(Uprawnienia upr) : base(upr)
        {
            Text = "Warunki prezentacji harmonogramów";
            StatusMiesiecy = StatusMiesiacaEnum.ZamknietyLubOtwarty;
        }
    }

    public class FrmWarunkiWyboruCzasPracy : FrmWarunkiAkcjiGrupowej
    {
        public FrmWarunkiWyboruCzasPracy(Uprawnienia upr) : base(upr)
        {
            Text = "Warunki ewidencji czasu pracy";
            StatusMiesiecy = StatusMiesiacaEnum.ZamknietyLubOtwarty;
        }
    }
}
