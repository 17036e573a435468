/*
 * Manages the country dictionary from the user interface. It opens the list form as a modal or
 * non-modal window, and it opens a detail form to add or modify one entry. Each form gets the
 * permissions object and this controller, so the forms can call back into the internal helpers.
 * Those helpers reload the dataset and pass writes on to the entity's own methods.
 */
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using CurrencyList = Infra.XInfra.XWykazWalut;

namespace Infra.XInfra
{
    [InfraExecutable("Infra", "Obsługa słownika państw")]
    [DbVersion(1,11)]
    public class CntrlXPanstwa
    {
        /// <summary>
        /// Holds only the most recent form that PokazSlownik opened, because each call replaces it.
        /// </summary>
        private FrmXPanstwa frmMain = null;
        private Uprawnienia upr = null;

        public CntrlXPanstwa(Uprawnienia upr) { this.upr = upr; }
        public static CntrlXPanstwa Create(Uprawnienia upr) { return new CntrlXPanstwa(upr); }

        [InfraExecutable("Infra", "Saper - Słownik państw")]
        public void PokazSlownik() { this.PokazSlownik(true, null); }

        public void PokazSlownik(bool modal, IWin32Window oknoRodzica)
        {
            frmMain = new FrmXPanstwa(this.upr, this);
            // A modal form blocks inside ShowDialog until it closes and is then disposed here. A
            // non-modal form stays open and is not disposed by this method.
            if (modal)
            {
                frmMain.ShowDialog(oknoRodzica);
                frmMain.Dispose();
            }
            else
            {
                frmMain.Show(oknoRodzica);
            }
        }
        #region POMOCNICZE
        #region Tylko np. do FrmXPanstwa
        internal DSXPanstwa GetData(DSXPanstwa ds)
        {
            // Both tables are emptied before they are filled, so calling this again on the same
            // dataset does not add the rows a second time.
            ds.XPanstwa.Clear();
            ds.XWykazWalut.Clear();
            CurrencyList.DajWszystko(ds);
            XPanstwa.DajWszystko(ds);
            return ds;
        }

        internal void ModifyEntity(XPanstwa ent) { ent.Modyfikuj(); }

        internal void IntDodaj(XPanstwa ent) { ent.Dopisz(); }

        #endregion Tylko np. do FrmXPanstwa

        #region Tylko np. do FrmXPanstwaDM
        /// <summary>
        /// These helpers pass the call straight to static or instance methods of XPanstwa.
        /// </summary>
        internal bool CzyIstnieje(string symbol) { return XPanstwa.CzyIstnieje(symbol); }

        internal XPanstwa FindBySymbol(string symbol) { return XPanstwa.DajObiekt(symbol); }

        internal void Usun(XPanstwa ent) { ent.Usun(); }
        #endregion Tylko np. do FrmXPanstwaDM
        #endregion POMOCNICZE
        /// <summary>
        /// Dodaje nowy wiersz do bazy.
        /// </summary>
        /// <param name="oknoRodzica">Wskazanie na okno będące rodzicem okna dodawania.</param>
        /// <returns>Zwraca wstawiony obiekt.</returns>
        public XPanstwa Dodaj(IWin32Window oknoRodzica)
        {
            // A new detail form is built on every call, and the method returns whatever that
            // form's Dodaj returns.
            FrmXPanstwaDM frmDM = new FrmXPanstwaDM(this.upr, this);
            return frmDM.Dodaj(oknoRodzica);
        }
        /// <summary>
        /// Modyfiku wpisany wiersz w bazie
        /// </summary>
        /// <param name="ent">Zmodyfikowany obiekt</param>
        /// <param name="oknoRodzica">Wskazanie na okno będące rodzicem okna</param>
        /// <returns>Zwraca zmodyfikowany obiekt.</returns>
        public XPanstwa Modify(XPanstwa ent, IWin32Window oknoRodzica)
        {
            FrmXPanstwaDM frmDM = new FrmXPanstwaDM(this.upr, this);
            return frmDM.Modyfikuj(ent, oknoRodzica);
        }
        /// <summary>
        /// Wyszukuje wiersz w bazie
        /// </summary>
        /// <param name="oknoRodzica">Wskazanie na okno będące rodzicem okna szukania.</param>
        /// <returns>Zwraca znaleziony obiekt</returns>
        public XPanstwa Search(IWin32Window oknoRodzica)
        {
            // Searching uses the list form rather than the detail form.
            FrmXPanstwa frm = new FrmXPanstwa(this.upr, this);
            return frm.Szukaj(oknoRodzica);
        }
    }
}
