// Zakładka tłumaczenia pytań (warunków) raportów o zatrudnionych (brakowała w części; tworzy ją okno
// FrmTlumaczRaportyOZatrudnionych): pytania KPRaportyDefPytania i ich tłumaczenia (KPRaportyDefPytaniaJez), którymi
// WarunkiWydruku opisuje warunki wydruku w języku wydruku.
using Infra.Bezpieczenstwo;

namespace Infra.KP.RaportyOZatrudnionych
{
    public class FrmTlumaczPytania : FrmTlumaczZakladka
    {
        public FrmTlumaczPytania(CntrlRaportyOZatrudnionych cntrl, Uprawnienia upr)
            : base(cntrl, upr, "Tłumacz - pytania", cntrl.DajPytaniaDoTlumaczenia, cntrl.ZapiszTlumaczeniePytania)
        {
        }
    }
}
