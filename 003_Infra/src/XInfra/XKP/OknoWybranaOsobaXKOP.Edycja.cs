// Uzupełnienie okna wybranej osoby (OknoWybranaOsobaXKOP) o wspólne otwarcie okna do edycji, którym okna pochodne
// wypełniają swoje OtworzOknoDoEdycji (domyślne wersje bazowe odmawiają).
using System;
using System.Windows.Forms;

namespace Infra.XInfra.XKP
{
    public partial class OknoWybranaOsobaXKOP
    {
        #region Protected methods
        /// <summary>
        /// Wczytanie danych wybranej osoby i ustawienie trybu pracy okna; okno już widoczne jest aktywowane,
        /// niewidoczne pokazywane dla okna wołającego (jako dialog albo zwykłe okno), z menu albo bez.
        /// </summary>
        protected void OtworzOknoWybranejOsoby(Form oknowywolujace, StrukturyDanychKP.TrybPracyOknaEnum tryb, Boolean showInTaskbar, Boolean dialog, Boolean ukryjMenu)
        {
            WczytanieDanychWybranejOsoby();
            TrybPracyOkna = tryb;
            if (Visible)
            {
                Activate();
                return;
            }
            ShowInTaskbar = showInTaskbar;
            menuStrip.Enabled = !ukryjMenu;
            if (dialog) ShowDialog(oknowywolujace);
            else Show(oknowywolujace);
        }
        #endregion
    }
}
