// Okno (kontrolka) tablicy limitów i progów KPLimityView: jego główna część brakowała w części (jest tylko
// KPLimityView_CollectionHelper.cs, poza budową). Tu rodzaje widoku, według których CtrlKPLimity zapisuje
// wiersz tablicy limitów albo tablicy progresywnej.
using System.Windows.Forms;

namespace Infra.XInfra.XKPSlowniki
{
    public partial class KPLimityView : Form
    {
        /// <summary>Widok tablicy: limity (DopiszLimit) albo progi progresywne (DopiszProgres, kategoria = Lp).</summary>
        public enum WidokKontrolkiEnum { TablicaLimitow, TablicaProgres }

        /// <summary>Dane zdarzenia zmiany numeru tablicy KP przez użytkownika (obsługuje je okno kalendarzy KPSlKalendarze).</summary>
        public class UserChangedNrTablicyKPEventArgs : System.EventArgs { }
    }
}
