/*
 * Shows the list of printouts in a modal form and supplies that form with data, passing itself to
 * the form so the form can call back into it. GetData fills the printout table, either for all
 * modules or for one, and then drops every row whose permission key the user fails. The
 * translation and version methods each clear one table and refill it for a given module and
 * printout symbol.
 */
using System;
using System.Windows.Forms;
using Infra;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Wydruki.Podstawy;

namespace Wydruki.Wykaz
{
    [InfraExecutable("Infra", "FK Obiekty Ewidencyjne")]
    internal class CntrlWykazWydrukow
    {
        #region Pola

        /// <summary>
        /// Holds only the most recently opened form; each PokazSlownik call replaces it.
        /// </summary>
        FrmWykazWydrukow frmMain = null;

        Uprawnienia upr = null;

        #endregion

        #region Konstruktory

        //------------------------------------------------
        public CntrlWykazWydrukow(Uprawnienia upr)
        {
            this.upr = upr;
        }

        //--------------------------------------------------------
        public DSWykazWydrukow GetData(DSWykazWydrukow ds, string modul)
        {
            ds.XWydrukiWykJez.Clear();
            // Only an empty string selects every module; a null module takes the per-module
            // branch.
            if (modul == "")
                Wydruki.Podstawy.XWydrukiWykJez.DajWszystkoPL(ds);
            else
                Wydruki.Podstawy.XWydrukiWykJez.DajWszystkoPLModul(ds, modul);

            // Walks backward so RemoveAt never shifts rows still to be visited; with three rows,
            // removing index 2 leaves indices 0 and 1 unchanged.
            for (int i = ds.XWydrukiWykJez.Rows.Count - 1; i >= 0; i--)
            {
                string klUpr = ds.XWydrukiWykJez[i].KluczUprawnienie;
                string[] kl = klUpr.Split('-');
                // A key split on '-' into three parts uses the three-argument check; four or more
                // parts go to the four-argument check; a key with fewer parts cannot be checked.
                if (kl.Length < 3)
                    ds.XWydrukiWykJez.Rows.RemoveAt(i);
                else if (kl.Length == 3)
                {
                    if (!upr.CzyUprawniony(kl[0], kl[1], kl[2]))
                        ds.XWydrukiWykJez.Rows.RemoveAt(i);
                }
                else
                {
                    // Parts beyond the fourth are ignored, so "A-B-C-D-E" is checked as A, B, C,
                    // D.
                    if (!upr.CzyUprawniony(kl[0], kl[1], kl[2], kl[3]))
                        ds.XWydrukiWykJez.Rows.RemoveAt(i);
                }
            }
            // Returns the same dataset instance that was passed in, now filtered in place.
            return ds;
        }

        //--------------------------------------------------------
        public DSTlumaczenia GetDataTlumaczenia(DSTlumaczenia ds, string symbolModulu, string symbolWydruku)
        {
            // Clearing first keeps earlier results from accumulating across calls.
            ds.XWydrukiWykJez.Clear();

            Wydruki.Podstawy.XWydrukiWykJez.DajJezykiWydruku(ds, symbolModulu, symbolWydruku);
            return ds;
        }

        //--------------------------------------------------------
        public DSWersje GetDataWersje(DSWersje ds, string symbolModulu, string symbolWydruku)
        {
            ds.XWydrukiWersje.Clear();

            Wydruki.Podstawy.XWydrukiWersje.DajWersjeWydruku(ds, symbolModulu, symbolWydruku);
            return ds;
        }

        /// <summary>
        /// Equivalent to calling the constructor directly.
        /// </summary>
        public static CntrlWykazWydrukow DajUchwyt(Uprawnienia upr)
        {
            return new CntrlWykazWydrukow(upr);
        }

        #endregion

        #region Publiczne

        //------------------------------------------------
        [InfraExecutable("Infra", "Wykaz wydruków")]
        [InfraPerm("XX", "SLOW", "WYDRUKI")]
        public void PokazSlownik()
        {
            // The empty module argument makes the form list printouts of all modules; ShowDialog
            // blocks until the form closes, after which the form is disposed.
            frmMain = new FrmWykazWydrukow(this, upr, "Wykaz wydruków systemu INFRA NET", "");
            frmMain.ShowDialog();
            frmMain.Dispose();
        }

        //------------------------------------------------
        public void PokazSlownik(string modul)
        {
            frmMain = new FrmWykazWydrukow(this, upr, "Wykaz wydruków modułu " + modul, modul);
            frmMain.ShowDialog();
            frmMain.Dispose();
        }

        #endregion

    } // class CntrlWykazWydrukow

} //namespace Wydruki.Wykaz
