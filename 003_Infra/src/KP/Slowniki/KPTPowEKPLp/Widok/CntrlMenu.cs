/*
 * Opens the modal dialog for the default links between work cards and the payroll list, but only
 * for users holding the KP/EKP/PLACE permission. DajUchwyt binds a new instance to the given
 * permissions. PokazSlownik checks that permission when it is called, and either shows the form
 * modally or shows the standard no-permission dialog.
 */
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.KP.Slowniki.KPTPowEKPLp.Widok
{
    [InfraExecutable("Infra", "Obsługa tablicy domyślnych powiązań karty pracy z listą płac")]
    public class CntrlMenu
    {
        private Uprawnienia upr = null;
        public CntrlMenu(Uprawnienia upr) { this.upr = upr; }


        #region Statyczne
        /// <summary>
        /// Returns a new instance on every call; nothing is cached between calls.
        /// </summary>
        public static CntrlMenu DajUchwyt(Uprawnienia upr)
        {
            return new CntrlMenu(upr);
        }
        #endregion
        [InfraExecutable("NKP", "Obsługa tablicy domyślnych powiązań karty pracy z listą płac")]
        [InfraPerm("KP", "EKP", "PLACE")]
        public void PokazSlownik()
        {
            // Checks at call time the same permission that InfraPerm names; a refused user gets no
            // form at all.
            if (upr.CzyUprawniony("KP", "EKP", "PLACE"))
            {
                FrmKPTPowEKPLp frm = new FrmKPTPowEKPLp(upr);
                frm.ShowDialog();
            }
            else
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }
    }
}
