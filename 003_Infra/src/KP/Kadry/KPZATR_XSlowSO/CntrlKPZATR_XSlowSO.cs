/*
 * Opens the form that assigns employees' contracts to a segment of the organisational structure,
 * and supplies that form's data. The public entry points set TylkoBrakujace and TylkoTypUmowy1 on
 * this controller, then open the form if the operator holds the KP, ZATR, SLOWSO permission. The
 * form receives this controller and calls GetData, which reads those flags and sySlow. GetData
 * then removes every row whose Komorka the operator may not edit.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.Bazy;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.Kadry.KPZATR_XSlowSO
{
    [InfraExecutable("Infra", "Przydział umów o pracę do segmentu struktury organizacyjnej")]
    public class CntrlKPZATR_XSlowSO
    {
        #region definicja
        private Uprawnienia upr = null;

        private bool tylkoBrakujace = false;
        public bool TylkoBrakujace { get { return tylkoBrakujace; } set { tylkoBrakujace = value; } }

        /// <summary>
        /// Passed to the query as a filter; the one-argument constructor and DajUchwyt leave it
        /// empty.
        /// </summary>
        public string sySlow = "";

        private bool tylkoTypUmowy1=false;
        public bool TylkoTypUmowy1 { get { return tylkoTypUmowy1; } set { tylkoTypUmowy1 = value; } }
        #endregion



        #region *** Konstruktory ***

        public CntrlKPZATR_XSlowSO(Uprawnienia upr)
        {
            this.upr = upr;
        }
        public CntrlKPZATR_XSlowSO(Uprawnienia upr, string pSyslow)
        {
            this.sySlow = pSyslow;
            this.upr = upr;
        }


        #endregion
    
        #region *** Uchwyt ***

        public static CntrlKPZATR_XSlowSO DajUchwyt(Uprawnienia upr)
        {
            CntrlKPZATR_XSlowSO c = new CntrlKPZATR_XSlowSO(upr);
            return c;
        }

        #endregion

        #region *** Niewizualne ***

        #region *** Metody Edycji ***

        /// <summary>
        /// All three entry points open the form modally without a parent and limit it to type '1'
        /// contracts. They differ only in the missing-only flag and the form mode.
        /// </summary>
        [InfraExecutable("NKP", "Przydział osób do segmentu struktury organizacyjnej - komu brak")]
        [InfraPerm("KP", "ZATR", "SLOWSO")]
        public void PokazSlownikBrakujace()
        {
            PokazSlownik(true, true, true, FrmKPZATR_XSlowSO.Tryb.BRAK, null);
        }
        [InfraExecutable("NKP", "Przydział osób do segmentu struktury organizacyjnej")]
        [InfraPerm("KP", "ZATR", "SLOWSO")]
        public void PokazSlownikWszystkie()
        {
         PokazSlownik(true, false, true, FrmKPZATR_XSlowSO.Tryb.PODGLAD, null);
        }
        [InfraExecutable("NKP", "Przydział osób do segmentu struktury organizacyjnej - wydruk")]
        [InfraPerm("KP", "ZATR", "SLOWSO")]
        public void PokazSlownikWszystkieWydruk()
        {
         PokazSlownik(true, false, true, FrmKPZATR_XSlowSO.Tryb.WYDRUK, null);
        }

        public void PokazSlownik(bool modal, bool tylkoBrakujace,bool tylkoTypUmowy1,
                                 FrmKPZATR_XSlowSO.Tryb tryb, IWin32Window oknoRodzica)
        {
            // The flags are stored before the permission check, so they stay set even when access
            // is denied.
            TylkoBrakujace = tylkoBrakujace;
            TylkoTypUmowy1 = tylkoTypUmowy1;
            if (!upr.CzyUprawniony("KP", "ZATR", "SLOWSO"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
            else
            {
                // The form receives this controller, so its later GetData calls see the flags set
                // above.
                Form s = new FrmKPZATR_XSlowSO(upr, this, tryb);
                if (modal) { s.ShowDialog(oknoRodzica); }
                else { s.Show(oknoRodzica); }
            }
        }

        #endregion        


        #endregion

        #region *** dane *** 

        
        internal DSKPZATR_SlowSO GetData(DSKPZATR_SlowSO ds, DateTime dataZmiany, bool wszystkie)
        {
            ds.KPKUPiCSlowSO.Clear();
            // Contracts are read for the firm's current period, okresO from
            // CntrlXOkresy.okresFirmy.
            int okres = CntrlXOkresy.okresFirmy.okresO;

            KPKUPiCSlowSO.DajUmowyXSlowSO(ds, okres, sySlow, dataZmiany, TylkoTypUmowy1, TylkoBrakujace, wszystkie);

            //sprawdzenie uprawniania
            CntrlXSlowOperator c = new CntrlXSlowOperator(upr);
            // Rows are walked from the end so that removing one does not shift rows still to be
            // checked.
            for (int i = ds.KPKUPiCSlowSO.Rows.Count - 1; i >= 0; i--)
            {
                DSKPZATR_SlowSO.KPKUPiCSlowSORow w = ds.KPKUPiCSlowSO.Rows[i] as DSKPZATR_SlowSO.KPKUPiCSlowSORow;
                bool rowOk = c.CzyUprawniony("XSK", upr.Login, "Edycja", w.Komorka);
                if (!rowOk)
                {
                    ds.KPKUPiCSlowSO.Rows.Remove(w);
                }
            }
            return ds;
        }

        #endregion
    }
}
