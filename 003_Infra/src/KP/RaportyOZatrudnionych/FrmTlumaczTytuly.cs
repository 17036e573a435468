// Zakładka tłumaczenia tytułów raportów o zatrudnionych (brakowała w części; tworzy ją okno
// FrmTlumaczRaportyOZatrudnionych): tytuły raportów R1-R3 i ich tłumaczenia (KPRaportyTytulyJez).
using Infra.Bezpieczenstwo;

namespace Infra.KP.RaportyOZatrudnionych
{
    public class FrmTlumaczTytuly : FrmTlumaczZakladka
    {
        public FrmTlumaczTytuly(CntrlRaportyOZatrudnionych cntrl, Uprawnienia upr)
            : base(cntrl, upr, "Tłumacz - tytuły", cntrl.DajTytulyDoTlumaczenia, cntrl.ZapiszTlumaczenieTytulu)
        {
        }
    }
}
