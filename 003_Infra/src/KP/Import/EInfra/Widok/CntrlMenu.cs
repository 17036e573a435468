/*
 * Exposes two menu actions for leave requests handled through the e-service server, and each
 * action first checks the caller's rights and shows the standard no-permission notice on failure.
 * The import action asks for confirmation, then runs the download inside a progress dialog and
 * reports the outcome from that dialog's result. The acceptance action opens a modal form with the
 * same permissions object. Both actions read the permissions handle given when the menu object is
 * created.
 */
using System.Windows.Forms;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.KP.Import.EInfra.Widok
{
    /// <summary>
    /// Główne menu dostępu do funkcji na wieży
    /// informatycznej w kp podsumowanie, ostatni jego element
    /// </summary>
    [DbVersion(1, 65)]
    [InfraExecutable("Infra", "E-Usługi")]
    public class CntrlMenu
    {
        /// <summary>
        /// uchwyt do obsługi uprawnień
        /// </summary>
        Uprawnienia upr = null;
        /// <summary>
        /// The handle is kept for the menu's lifetime and is also passed to the logic controller
        /// and the acceptance form.
        /// </summary>
        public CntrlMenu(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>
        /// Each call builds a new, independent menu object.
        /// </summary>
        public static CntrlMenu DajUchwyt(Uprawnienia upr)
        {
            return new CntrlMenu(upr);
        }

        #region Import wniosków urlopowych

        /// <summary>
        /// <para>Metoda importu wniosków urlopowych z serwera e-usługi. Serwer to repozytorium, z którego pobieramy waniosk i do którego wysyłamy informacje o odrzuceniu lub akceptacji wniosku
        /// fizycznie to jest to specjalny serwer w NKP służący wymianie e-usługi przez api</para>
        /// <para>Funkcja przerzucana przez XInfra, w ruch-zatrudnienia-w-miesiącu</para>
        /// </summary>
        [InfraExecutable("NKP", "Pobieranie wniosków urlopowych z serwera e-usługi")]
        [InfraPerm("EU", "NKP", "WYMIANA")]
        public void PokazRuchZatrudnieniaWMiesiacu()
        {
            // The check adds a fourth element, "POBIERZ", to the three-part key named in the
            // attribute.
            if (upr.CzyUprawniony("EU", "NKP", "WYMIANA", "POBIERZ"))
            {
                // Only an explicit No stops the import; any other answer continues.
                DialogResult pyt = OknaDialogowe.QuestionSzablon("Wnioski wprowadzone przez e-usługę są sprwadzane. Błędne wnioski są odrzucone a pracownik otrzymuje e-mail z informacją o błędzie. Czy wykonać import wniosków?", "Import wniosków o urlop");
                if (pyt == DialogResult.No)
                {
                    return;
                }
                using (RaportPostepuDialog frm = new RaportPostepuDialog())
                {
                    // The three placeholders take the dialog's current message, the steps done and
                    // the total steps.
                    frm.InformacjaFormat = "Import wniosków o urlop - {0} (wykonano kroków: {1} z {2})";
                    frm.Text = "Import danych z serwera e-usługi";
                    frm.InformacjaPoczatkowa = "Import wniosków o urlop, proszę czekać...";
                    // The work builds its own controller with the caller's permissions and hands
                    // it the reporter so that steps can be reported; it returns null because no
                    // result is needed.
                    frm.Logika = new RaportPostepuBGW.PracaZRaportem((reporter) =>
                    {
                        Logika.CntrlEInfra kntrl = new Logika.CntrlEInfra(upr);
                        kntrl.PobierzWnioskiUrlopowe(reporter);
                        return null;
                    });
                    frm.ShowDialog();
                    // Cancel means the user stopped the import, Abort means the work failed with
                    // the error held in Blad, and any other result is treated as success.
                    if (frm.DialogResult == DialogResult.Cancel)
                    {
                        MessageBox.Show("Import wniosków o urlop został anulowany");
                    }
                    else
                        if (frm.DialogResult == DialogResult.Abort)
                    {
                        OknaDialogowe.ErrorSzablon("Wystąpił błąd podczas importu wniosków o urlop", "Błąd", frm.Blad);
                    }
                    else
                        MessageBox.Show("Import wniosków o urlop zakończył się powodzeniem.", "Import wniosków o urlop", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }
        #endregion

        [InfraExecutable("NKP", "Akceptacja lub odrzucenie wniosków urlopowych pobranych z serwera e-usługi")]
        [InfraPerm("HR", "SZEF", "WNIOSEK")]
        public void AkceptacjaWnioskowUrlopowych()
        {
            // The acceptance screen needs the "AKCEPT" right under the HR key, which is separate
            // from the download right.
            if (upr.CzyUprawniony("HR", "SZEF", "WNIOSEK", "AKCEPT"))
            {
                using (FrmAkceptacjaWnioskowUrlop frm = new FrmAkceptacjaWnioskowUrlop(upr))
                {
                    frm.ShowDialog();
                }
            }
            else
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }
    }
}
