using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Kontekst;
using Infra.Standardy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.XKOPEWOS;
using System.Windows.Forms;

namespace Infra.XInfra.OKPEWOS
{
    /// <summary>
    /// Interfejs kontrolera wywołań obiektu kontekstowego.
    /// Generator klasy [II.I] wersja 1.07 dnia 2009.01.30
    /// </summary>
    /// <remarks>
    /// Jest to klasa fasadowa (FASADA) do kontrolera aplikacyjnego o nazwie CtrlOKPEWOSPar.
    /// Udostępnia metody i atrybuty publiczne potrzebne:
    /// * do wywołania okien interfejsu użytkownika,
    /// * do aktualizacji stanu aplikacji definiowanego przez numer obsługiwanego obiektu XKOP.
    /// </remarks>
    [InfraExecutable("Infra", "Obsługa list osobowych")]
    public class CntrlOKPEWOSParWywolanieMenu
    {
        private Infra.Bezpieczenstwo.Uprawnienia upr = null;

        /// <summary>
        /// Konstruktor standardowy
        /// </summary>
        public CntrlOKPEWOSParWywolanieMenu(Infra.Bezpieczenstwo.Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>
        /// Zwraca nowy obiekt kontrolera aplikacyjnego interfejsu OKPEWOS
        /// </summary>
        /// <returns></returns>
        public static CntrlOKPEWOSParWywolanieMenu DajUchwyt(Infra.Bezpieczenstwo.Uprawnienia upr)
        {
            return new CntrlOKPEWOSParWywolanieMenu(upr);
        }

        /// <summary>
        /// Wywołanie okna dialogowego do wyboru osoby/pracownika z XKOP
        /// </summary>
        [InfraExecutable("Infra", "Obsługa list osobowych")]
        [InfraPerm("XX", "XKOP", "LISTA")]
        public void XSLKOP()
        {
            // Same permission check as the other entry points; without it the dialog would open
            // for users lacking the list right.
            if (!upr.CzyUprawniony("XX", "XKOP", "LISTA")) { OknaDialogowe.BrakUprawnieniaDoFunkcji(); return; }
            CntrlXNagObEw cntrl = new CntrlXNagObEw(upr);
            // The user picks a register first; only the first chosen symbol is used.
            string[] sySlows = cntrl.WybierzSySlow(false, 'O', null);

            // Cancelling the register choice, or choosing none, ends the call without opening the
            // list.
            if (sySlows == null || sySlows.Length <= 0) return;

            // DajUchwyt returns null when initialisation fails, in which case the next call
            // throws.
            CtrlOKPEWOSPar xkop = CtrlOKPEWOSPar.DajUchwyt(upr,sySlows[0]);
            xkop.OknoWyboruOKPEWOSPar(null);
        }

        /// <summary>
        /// Wywołanie okna dialogowego do wyboru osoby/pracownika z XKOP
        /// z podaniem statycznego wzorca XKOP
        /// </summary>
        /// <param name="sySlow"></param>
        /// <param name="oknoRodzica"></param>
        public void XSLKOP(string sySlow, IWin32Window oknoRodzica)
        {
            // The caller supplies the register symbol, so no register picker is shown here.
            if (!upr.CzyUprawniony("XX", "XKOP", "LISTA")) { OknaDialogowe.BrakUprawnieniaDoFunkcji(); return; }
            CtrlOKPEWOSPar xkop = CtrlOKPEWOSPar.DajUchwyt(upr,sySlow);
            xkop.OknoWyboruOKPEWOSPar(oknoRodzica);
        }

        /// <summary>
        /// Wywołanie okna dialogowego do wyboru osoby/pracownika z XKOP
        /// i zwrócenie wybranego z tego okna obiektu XKOP
        /// </summary>
        public XKP.XKOP XSLKOPSzukanie(string sySlow, IWin32Window oknoRodzica)
        {
            // Returns null when the user lacks the right, so callers must handle null as well as
            // no selection.
            if (!upr.CzyUprawniony("XX", "XKOP", "LISTA"))  { OknaDialogowe.BrakUprawnieniaDoFunkcji(); return null; }
            CtrlOKPEWOSPar xkop = CtrlOKPEWOSPar.DajUchwyt(upr, sySlow);
            // Opens the dialog in pick-only mode and returns the chosen person's object after the
            // window closes.
            return xkop.OknoWyboruPomocOKPEWOSPar(oknoRodzica).ObiektXKOP;
        }
    }
}
