/*
 * Supplies a two-list form with its captions and two tables. The source table holds every row of
 * the KPSlKlZal table as a key code with its short name. The target table holds the KPOpisKlZal
 * rows whose KodSkl matches the chosen component. ReloadData stores the controller and component,
 * then rebuilds both tables as new copies, so edits the form makes to them leave the dataset
 * untouched. Saving goes through the handler from ZapisListContentTargetTable, which hands this
 * provider and the component's kodSkl to the controller. ReloadData must run before that handler
 * is invoked, because the save method reads the references it sets.
 */
using System;
using System.Data;

using Infra.Standardy;
using Infra.XInfra.XKP.Ogolne;
using Infra.XInfra.XKP.StrukturyDanychKP;
using SalaryComponent = Infra.XInfra.XSlSkPl;

namespace Infra.XInfra{

    public class SlSkPlListDataProvider : IManageListDataProvider {

        /////////////////////////////////////////////////////////////
        // INTERFACE IManageListDataProvider 

        ///----------------------------------
        ///  sekcja nagłówkowa formularza klucze zaliczenia
        public String NaglowekOkna { 
            get { return "Klucze zaliczenia opisane wybranym symbolem składnika płac"; } }
        /// <summary>
        /// Header and description fields are plain settable storage with no logic. The header
        /// starts read-only, and both panels start hidden.
        /// </summary>
        IKlasaDziedzinowa mlcfNaglowekProstySlownik_Wartosc = null;
        public IKlasaDziedzinowa NaglowekProstySlownik_Wartosc { 
            get { return mlcfNaglowekProstySlownik_Wartosc; }
            set { mlcfNaglowekProstySlownik_Wartosc = value; } }
        TypDanychProstySlownikEnum mlfcNaglowekProstySlownik_TypDanych = TypDanychProstySlownikEnum.Pusty;
        public TypDanychProstySlownikEnum NaglowekProstySlownik_TypDanych { 
            get { return mlfcNaglowekProstySlownik_TypDanych; }
            set { mlfcNaglowekProstySlownik_TypDanych = value; } }

        String mlcfNaglowekProstySlownik_Text = "";
        public String NaglowekProstySlownik_Text { 
            get { return mlcfNaglowekProstySlownik_Text; }
            set { mlcfNaglowekProstySlownik_Text = value; } }
        bool mlcfNaglowekProstySlownik_ReadOnly = true;
        public bool NaglowekProstySlownik_ReadOnly { 
            get { return mlcfNaglowekProstySlownik_ReadOnly; }
            set { mlcfNaglowekProstySlownik_ReadOnly = value; } }
        bool mlcfPanelNaglProstySlownik_Visible = false;
        public bool PanelNaglProstySlownik_Visible { 
            get { return mlcfPanelNaglProstySlownik_Visible; } 
            set { mlcfPanelNaglProstySlownik_Visible = value; } }


        ///----------------------------------
        ///  sekcja opisu formularza klucze zaliczenia
        String mlcfTrescPanelOpis = "";
        public String TrescPanelOpis { 
            get { return mlcfTrescPanelOpis; }
            set { mlcfTrescPanelOpis = value; } }
        bool mlcfPanelOpis_Visible = false;
        public bool PanelOpis_Visible { 
            get { return mlcfPanelOpis_Visible; } 
            set { mlcfPanelOpis_Visible = value; } }

        public String OpisGroupBoxSource {
            get { return "symbole kluczy zaliczenia"; } }

        public String OpisGroupBoxTarget {
            get { return "klucze zaliczenia opisane wybranym symbolem składnika płacowego"; } }

        ///----------------------------------
        ///  sekcja  ListContentSource - TYLKO DO CZYTANIA
        DataTable mlcfListContentSourceTable = null;
        public DataTable ListContentSourceTable { 
            get { return mlcfListContentSourceTable; } }
        String mlcfSourceTableSymbolColumnName = "KodKlucza";
        public String SourceTableSymbolColumnName { 
            get { return mlcfSourceTableSymbolColumnName; } }
        String mlcfSourceTableOpisColumnName = "NazwaSkr";
        public String SourceTableOpisColumnName { 
            get { return mlcfSourceTableOpisColumnName; } }


        ///----------------------------------
        ///  sekcja  ListContentTarget ZAPISZ 
        DataTable mlcfListContentTargetTable = null;
        public DataTable ListContentTargetTable { 
            get { return mlcfListContentTargetTable; } }
        String mlcfTargetTableSymbolColumnName = "KodKlucza";
        public String TargetTableSymbolColumnName { 
            get { return mlcfTargetTableSymbolColumnName; } }
        /// <summary>
        /// Stays empty until ReloadData puts in the real name-column name of KPOpisKlZal.
        /// </summary>
        String mlcfTargetTableOpisColumnName = "";
        public String TargetTableOpisColumnName { 
            get { return mlcfTargetTableOpisColumnName; } }
        public ZapisListContentTableHandler ZapisListContentTargetTable {
            // Each read returns a new delegate bound to ZapisKPOpisKlZal on this instance, so it
            // always uses the references from the latest ReloadData.
            get { return new ZapisListContentTableHandler(ZapisKPOpisKlZal); } }

        private SalaryComponent refXSlSkPl = null;
        /// <summary>
        /// Both references are null until ReloadData assigns them.
        /// </summary>
        private CtrlXSlSkPl refCtrlXSlSkPl = null;

        public SlSkPlListDataProvider() {
            // Empty tables keep the table properties non-null before the first ReloadData.
            mlcfListContentSourceTable = new DataTable();
            mlcfListContentTargetTable = new DataTable();
        }

        private Boolean ZapisKPOpisKlZal(IListContentDataSet dataset, ref String komunikat) {
            
            // Passes this provider rather than the table, so the controller reads the target table
            // and its column names through the interface. The result and any message it writes
            // into komunikat go back to the caller unchanged.
            Boolean bret = refCtrlXSlSkPl.RefCtrlKPKlZal.AktualizacjaKPOpisKlZal_Klucze(
                refXSlSkPl.kodSkl, this, ref komunikat);

            return bret;
        }


        ///------------------------------
        public void ReloadData(CtrlXSlSkPl ctrl, SalaryComponent kpsl) {
            refXSlSkPl = kpsl;
            refCtrlXSlSkPl = ctrl;
                // SOURCE - lista symboli kluczy zaliczenia
            mlcfSourceTableSymbolColumnName = ctrl.SKLPLDataSet.KPSlKlZal.KodKluczaColumn.ColumnName;
            mlcfSourceTableOpisColumnName = ctrl.SKLPLDataSet.KPSlKlZal.NazwaSkrColumn.ColumnName;
            // Builds the table from DefaultView, so any sort or filter already on that view
            // carries over. With distinct set to false, duplicate code and name pairs are kept,
            // and only the two named columns are copied.
            mlcfListContentSourceTable = ctrl.SKLPLDataSet.KPSlKlZal.DefaultView.ToTable("SOURCE",
                false, new String[] { this.mlcfSourceTableSymbolColumnName, this.mlcfSourceTableOpisColumnName });
                // TARGET - klucze wybranego składnika płacowego
            mlcfTargetTableSymbolColumnName = ctrl.SKLPLDataSet.KPOpisKlZal.KodKluczaColumn.ColumnName;
            mlcfTargetTableOpisColumnName = ctrl.SKLPLDataSet.KPOpisKlZal._NazwaKluczaColumn.ColumnName;
            DataView dw = new DataView(ctrl.SKLPLDataSet.KPOpisKlZal);
            // Builds a filter such as KodSkl='O''K' for kodSkl O'K: doubling each quote keeps it
            // inside the literal. Concatenating with "" turns a null kodSkl into an empty code.
            dw.RowFilter = ctrl.SKLPLDataSet.KPOpisKlZal.KodSklColumn.ColumnName + "='" + ("" + kpsl.kodSkl).Replace("'", "''") + "'";
            mlcfListContentTargetTable = dw.ToTable("TARGET",
                false, new String[] { this.mlcfTargetTableSymbolColumnName, this.mlcfTargetTableOpisColumnName });
        }
    }

}
