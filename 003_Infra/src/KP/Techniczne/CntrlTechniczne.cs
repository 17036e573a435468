/*
 * Runs the technical menu actions, working from the Uprawnienia given at construction. The
 * operations report checks the operator's rights before it opens its modal form. The garbage
 * collection action forces a full collection. The test action opens a grid test form.
 */
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using System;

namespace Infra.KP.Techniczne
{
    /// <summary>
    /// Logika formatki raportów technicznych
    /// </summary>
    [InfraExecutable("Infra", "Techniczne")]
    public class CntrlTechniczne
    {
        #region pola prywatne

        private Uprawnienia upr = null;

        #endregion pola prywatne

        public CntrlTechniczne(Uprawnienia upr)
        {
            this.upr = upr;
        }

        public Uprawnienia Upr
        {
            get { return this.upr; }
        }

        /// <summary>
        /// Returns a new controller on every call; nothing is cached between calls.
        /// </summary>
        public static CntrlTechniczne DajUchwyt(Uprawnienia upr)
        {
            return new CntrlTechniczne(upr);
        }

        #region Obsługa formatek pozycji w EXECUTABLES

        [InfraExecutable("NKP", "Raport operacji wykonanych dla wybranych osób")]
        [InfraPerm("HR", "ADMIN", "LOG")]
        public void KPRaportOperacjiWykonanychDlaOsob()
        {
            // Repeats the rights named in the InfraPerm attribute; when they are missing the
            // operator sees a dialog and no form opens.
            if (!upr.CzyUprawniony("HR", "ADMIN", "LOG"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            FrmRaportOperacjiDlaOsob f;
            // The form gets both the rights and this controller, so it can call back into it.
            f = new FrmRaportOperacjiDlaOsob(upr, this);
            f.ShowDialog();
        }

        [InfraExecutable("Infra", "TECHNICZNE - GC")]
        [InfraPerm("XX", "ADMIN", "GC")]
        public void GCCollect()
        {
            // The first pass queues objects that have finalizers, and waiting lets those
            // finalizers run. The second pass then reclaims what the finalizers released.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        [InfraExecutable("Infra", "TECHNICZNE - TEST")]
        public void TestGrid()
        {
            // ShowDialog blocks until the test form is closed.
            FrmTestGrid form = new FrmTestGrid(upr);
            form.ShowDialog();
        }

        #endregion
    }
}
