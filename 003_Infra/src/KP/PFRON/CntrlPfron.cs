/*
 * Keeps a permissions object given at construction and passes it to each of the two modal forms
 * its public methods open. The static factory builds a new controller on every call, so
 * controllers share no state. Each method shows its form modally and disposes it once the dialog
 * closes. Any exception raised while creating or showing a form is caught and reported through a
 * common error dialog instead of reaching the caller.
 */
using System;
using System.Windows.Forms;
using Infra;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.KP.PFRON {
    // Kontroler, który można podstawić w module. 
    [InfraExecutable("NKP", "FRON")]
    [DbVersion(3, 15)]
    public class CntrlPfron {

        // ======================================================================
        // ======================================================================



        // ======================================================================
        // ======================================================================
        private Uprawnienia upr;
        // ======================================================================

        public CntrlPfron(Uprawnienia upr) {
            // The permissions are stored as given, with no null check, and reach every form these
            // methods create.
            this.upr = upr;
        }


        // ======================================================================
        // ======================================================================
        /// <summary>
        /// Daje uchwyt do nowego kontrolera CntrlPfron
        /// </summary>
        /// <returns>Obiekt klasy CntrlPfron</returns>
        public static CntrlPfron DajUchwyt(Uprawnienia upr) {
            // Each call returns a separate instance; nothing is cached between calls.
            CntrlPfron cntrl = new CntrlPfron(upr);
            return cntrl;

        }


        // ======================================================================

        [InfraExecutable("NKP", "Średni stan zatrudnienia osób niepełnosprawnych w miesiącu")]
        public void PokazWydrukSredniStanZatrudnieniaOsobNiep() {
            try {
                using (FrmSredniStanZatrOsNiepWarunki frm = new FrmSredniStanZatrOsNiepWarunki(upr)) {
                    // ShowDialog blocks until the form closes, and the using block then disposes
                    // the form.
                    DialogResult dr = frm.ShowDialog();
                }
            } catch (Exception exception) {
                // The error is shown to the user and swallowed, so callers never see it.
                OknaDialogowe.ErrorSzablon("Wystąpił błąd", "Błąd", exception);
            }
        }

        // ======================================================================

        [InfraExecutable("NKP", "PFRON Ekport dokumentów InfDP i WnD")]
        public void PokazEksportDokumentowInfDPWnD() {
            try {
                // The using statement disposes the form when the dialog closes, and also if
                // showing it throws.
                using (EksportSodir.FrmInfDPiWND frm = new EksportSodir.FrmInfDPiWND(upr))
                    frm.ShowDialog();
            } catch (Exception exception) {
                // Failures are reported and swallowed here in the same way as in the printout
                // method.
                OknaDialogowe.ErrorSzablon("Wystąpił błąd", "Błąd", exception);
            }
        }


        // ======================================================================
        // ======================================================================
    }

}
