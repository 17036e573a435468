// Error box with a message and its details (KPEKP_ABSENC_DopiszA shows a wrong absence period with it):
// the framework's error dialog with the details under the message.
using System;
using System.Windows.Forms;
using Infra.Standardy;

namespace Infra.KP.Kadry.KPEKP
{
    public static class ErrorMessageBox
    {
        public static void Show(string tytul, string komunikat, string szczegoly, Exception wyjatek, IWin32Window oknoRodzica)
        {
            OknaDialogowe.ErrorSzablon(komunikat + (string.IsNullOrEmpty(szczegoly) ? "" : "\n" + szczegoly), tytul, oknoRodzica, wyjatek);
        }
    }
}
