/*
 * Reshapes an inherited person-selection form into a read-only list of people with address data.
 * The public constructor saves the grid's current binding, runs designer initialization, hides the
 * first split panel and takes the window title from the controller. It then swaps the grid's
 * non-fixed columns for seven fixed-width text and number columns, rebinds the grid to the saved
 * source and sorts the list by surname. The private constructor only runs designer initialization.
 */
using System;
using C1.Win.C1FlexGrid;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.XKOPEWOS;

namespace Infra.XInfra.OKPEWOS
{
    public partial class OknoWyborOsobOKPEWOSPar : OknoWyborOsobXKOPEWOS
    {
        private OknoWyborOsobOKPEWOSPar()
        {
            InitializeComponent();
        }

        public OknoWyborOsobOKPEWOSPar(ICtrlXKOPEWOS ctrlxkopewos)
            : base(ctrlxkopewos)
        {
            // The grid's binding is saved before any columns are touched so the same source and
            // member can be reapplied once the custom columns exist.
            object dataSource = this.GridOknoWyboruKP.DataSource;
            string dataMember = this.GridOknoWyboruKP.DataMember;
            InitializeComponent();
            // Fixing Panel2 keeps its size on resize, and a zero minimum lets Panel1 collapse
            // fully.
            this.splitOknoWyboruKP.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitOknoWyboruKP.Panel1MinSize = 0;
            this.splitOknoWyboruKP.Panel1Collapsed = true;
            Text = RefCtrlXKOPEWOS.XKPNagObEw.nzSlow;
            //usuwanie wszystkich nieruchomych kolumn
            for (int j = this.GridOknoWyboruKP.Cols.Count - 1; j >= this.GridOknoWyboruKP.Cols.Fixed; j--)
                this.GridOknoWyboruKP.Cols.Remove(j);

            // Each column's Name must match a field in the bound data, while Caption is only the
            // header text.
            Column column = this.GridOknoWyboruKP.Cols.Add();
            column.Width = 80;
            column.Name = "NrEwid";
            column.Caption = "Nr ewidencyjny";
            column.AllowEditing = false;
            column.DataType = typeof(int);
            column.TextAlign = TextAlignEnum.RightCenter;

            column = this.GridOknoWyboruKP.Cols.Add();
            column.Width = 150;
            column.Name = "Nazwisko";
            column.Caption = "Nazwisko";
            column.AllowEditing = false;
            column.DataType = typeof(String);
            column.TextAlign = TextAlignEnum.LeftCenter;

            column = this.GridOknoWyboruKP.Cols.Add();
            column.Width = 150;
            column.Name = "_Imiona";
            column.Caption = "Imiona";
            column.AllowEditing = false;
            column.DataType = typeof(String);
            column.TextAlign = TextAlignEnum.LeftCenter;

            column = this.GridOknoWyboruKP.Cols.Add();
            column.Width = 137;
            column.Name = "NazwaSkr";
            column.Caption = "Nazwa skrócona";
            column.AllowEditing = false;
            column.DataType = typeof(String);
            column.TextAlign = TextAlignEnum.LeftCenter;

            column = this.GridOknoWyboruKP.Cols.Add();
            column.Width = 55;
            column.Name = "_AdStKod";
            column.Caption = "Kod poczt.";
            column.AllowEditing = false;
            column.DataType = typeof(String);
            column.TextAlign = TextAlignEnum.LeftCenter;

            column = this.GridOknoWyboruKP.Cols.Add();
            column.Name = "_NazwaMiasta";
            column.Caption = "Miejscowość";
            column.AllowEditing = false;
            column.DataType = typeof(String);
            column.TextAlign = TextAlignEnum.LeftCenter;

            column = this.GridOknoWyboruKP.Cols.Add();
            column.Name = "_UlicaNrdomu";
            column.Caption = "Ulica";
            column.AllowEditing = false;
            column.DataType = typeof(String);
            column.TextAlign = TextAlignEnum.LeftCenter;

            // With auto-generation off, binding fills only the seven columns added above and does
            // not append the remaining data fields.
            GridOknoWyboruKP.AutoGenerateColumns = false;
            GridOknoWyboruKP.SetDataBinding(dataSource, dataMember);

            // This sorts the inherited wyborosobBindingSource, using the surname column's name
            // taken from this form's dataset schema.
            this.wyborosobBindingSource.Sort = this.wyborokpewosDataSet.XKOPforWYBOROSOB.NazwiskoColumn.ColumnName;
        }
    }

}
