/*
 * Gates the production order group dictionary behind the XX/SLOW/ZLEC permission and links its
 * windows to the ProductionOrderGroup model. PokazSlownik and Search open ProductionGroupForm for
 * the company period: the first as a modal window that is disposed on close, the second returning
 * whatever the form's Szukaj yields. The form calls back GetData, Dodaj, Update and Usun. Dodaj
 * and Update open ProductionGroupEditForm and pass it this controller. DodajInt, UpdateInternal
 * and Usun hand the record to the model's Dopisz, Modyfikuj and Usun.
 */
using Infra.Standardy;
using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.Narzedzia;
using Infra.Formy;

namespace Infra.XInfra {
    #region class ProductionOrderGroupController :: CONTROLLER Klasy modelu ProductionOrderGroup
    [InfraExecutable("Infra", "Słownik grup zleceń produkcyjnych")]
    [DbVersion(1, 44)]
    public class ProductionOrderGroupController {
        /// <summary>
        /// Set once in the constructor and checked each time a window is opened. It is also passed
        /// to every form the controller creates.
        /// </summary>
        private Uprawnienia upr = null;
        public ProductionOrderGroupController(Uprawnienia upr){
            this.upr = upr;
        }

        #region element GetInstance :: metoda pomocnicza tworząca kontroler
        public static ProductionOrderGroupController GetInstance(Uprawnienia upr) {
            return new ProductionOrderGroupController(upr);
        }
        #endregion element GetInstance :: metoda pomocnicza tworząca kontroler

        #region element PokazSlownik :: Pokazuje okienko ze słownikiem bez możliwości wybrania
        [InfraExecutable("Infra", "Słownik grup zleceń produkcyjnych")]
        [InfraPerm("XX", "SLOW", "ZLEC")]        public void PokazSlownik(){
            // Without the permission the window is never built, and the standard no-permission
            // dialog is shown instead.
            if(upr.CzyUprawniony("XX", "SLOW", "ZLEC")){
                // The using block disposes the form when ShowDialog returns. Each call therefore
                // builds a new window for CntrlXOkresy.okresFirmy as it stands at that moment.
                using(ProductionGroupForm frmxszlecgrupy = new ProductionGroupForm(upr, this, CntrlXOkresy.okresFirmy)){
                    frmxszlecgrupy.ShowDialog();
                }
            }else Standardy.OknaDialogowe.BrakUprawnieniaDoFunkcji();
        }
        #endregion element PokazSlownik :: Pokazuje okienko ze słownikiem bez możliwości wybrania

        #region element Search :: Metoda pokazująca okno ze słownikiem z możliwością wybrania
        public ProductionOrderGroup Search(System.Windows.Forms.IWin32Window oknoRodzica){
            if(upr.CzyUprawniony("XX", "SLOW", "ZLEC")){
                ProductionGroupForm frmxszlecgrupy = new ProductionGroupForm(upr, this, CntrlXOkresy.okresFirmy);
                return frmxszlecgrupy.Szukaj(oknoRodzica);
            }else{
                Standardy.OknaDialogowe.BrakUprawnieniaDoFunkcji();
                // When the permission check fails, the caller gets null after the message has been
                // shown.
                return null;
            }
        }
        #endregion element Search :: Metoda pokazująca okno ze słownikiem z możliwością wybrania

        #region element GetObject :: dealegowany obiekt
        /// <summary>
        /// Looks up one group by period and symbol, the same pair that identifies rows in the
        /// dictionary window.
        /// </summary>
        internal ProductionOrderGroup GetObject(int okresO, string syGrZlec){
            return ProductionOrderGroup.DajObiekt(okresO, syGrZlec);
        }
        #endregion element GetObject :: dealegowany obiekt

        #region element GetData :: dealegowany getData - mianowany DajWszystkoDlaOkresu (dla słowników!)
        internal ProductionOrderGroupDataSet GetData(ProductionOrderGroupDataSet ds, int okresO){
            // Clearing first means the table ends up holding only what DajWszystkoDlaOkresu loads
            // for okresO, not rows left over from an earlier call on the same DataSet.
            ds.XSZlecGrupy.Clear();
            ProductionOrderGroup.DajWszystkoDlaOkresu(ds, okresO);
            return ds;
        }
        #endregion element GetData :: dealegowany getData - mianowany DajWszystkoDlaOkresu (dla słowników!)

        #region element DodajInt :: dodaje nowy obiekt 
        internal void DodajInt(ProductionOrderGroup ent){
            ent.Dopisz();
        }
        #endregion element DodajInt :: dodaje nowy obiekt

        #region element UpdateInternal :: modyfikuje wiersz
        internal void UpdateInternal(ProductionOrderGroup ent) {
            ent.Modyfikuj();
        }
        #endregion element UpdateInternal :: modyfikuje wiersz

        #region element Dodaj :: pokazuje okienko do dodawania nowego obiektu
        /// <summary>
        /// The list form is the parent, so the edit dialog is modal over it. Its result goes back
        /// through ProductionGroupForm.DopiszWpis.
        /// </summary>
        internal ProductionOrderGroup Dodaj(System.Windows.Forms.IWin32Window oknoRodzica) {
            ProductionGroupEditForm frm = new ProductionGroupEditForm(upr, this);
            return frm.Dodaj(oknoRodzica);
        }
        #endregion element Dodaj :: pokazuje okienko do dodawania nowego obiektu

        #region element Update :: pokazuje okienko do modyfikowania istniejącej pozycji
        internal ProductionOrderGroup Update(ProductionOrderGroup ent, System.Windows.Forms.IWin32Window oknoRodzica) {
            ProductionGroupEditForm frm = new ProductionGroupEditForm(upr, this);
            return frm.Modyfikuj(ent, oknoRodzica);
        }
        #endregion element Update :: pokazuje okienko do modyfikowania istniejącej pozycji

        #region element Usun :: usuwa obiekt z bazy
        internal void Usun(ProductionOrderGroup ent) {
            ent.Usun();
        }
        #endregion element Usun :: usuwa obiekt z bazy
    }
    #endregion class ProductionOrderGroupController :: CONTROLLER Klasy modelu ProductionOrderGroup

}
