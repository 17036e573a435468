// Okno wyboru osób kartoteki osobowej KP (CtrlKPEWOS; brakowało w częściach): okno wyboru osób XKOPEWOS
// z kontrolerem kartoteki osobowej modułu KP.
namespace Infra.KP.Kadry.KPEWOS
{
    public class OknoWyborOsobKPEWOS : Infra.XInfra.XKP.XKOPEWOS.OknoWyborOsobXKOPEWOS
    {
        public OknoWyborOsobKPEWOS(CtrlKPEWOS ctrl) : base(ctrl)
        {
        }
    }
}
