// Przycisk pomocy wyboru ("...") obok pola w panelu warunków umowy (WarunkiUmowyPanel) i oknie aneksu (KPZATR_ANEKS_DATA).
// Brakował w częściach: zwykły przycisk, którego wygląd i zdarzenie Click ustawia wołający.
using System.Windows.Forms;

namespace Infra.KP.Komponent.KPZATR
{
    public class HelpButton : Button
    {
    }
}
