// Zakładka tłumaczenia opisów kolumn raportów o zatrudnionych (brakowała w części; tworzy ją okno
// FrmTlumaczRaportyOZatrudnionych): kolumny raportów R1-R3 i tłumaczenia ich nagłówków (KPRaportyDefKolumnyJez).
using Infra.Bezpieczenstwo;

namespace Infra.KP.RaportyOZatrudnionych
{
    public class FrmTlumaczKolumny : FrmTlumaczZakladka
    {
        public FrmTlumaczKolumny(CntrlRaportyOZatrudnionych cntrl, Uprawnienia upr)
            : base(cntrl, upr, "Tłumacz - kolumny", cntrl.DajKolumnyDoTlumaczenia, cntrl.ZapiszTlumaczenieKolumny)
        {
        }
    }
}
