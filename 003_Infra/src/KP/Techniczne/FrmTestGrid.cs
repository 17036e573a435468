// Okno techniczne "TECHNICZNE - TEST" (CntrlTechniczne.TestGrid): brakowało go w częściach. Próba
// siatki InfraFlexGrid na danych z bazy: pokazuje umowy osób (tabela KPKUPiC).
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.Standardy;

namespace Infra.KP.Techniczne
{
    /// <summary>
    /// Test siatki: umowy osób w InfraFlexGrid.
    /// </summary>
    public class FrmTestGrid : Form
    {
        private readonly Uprawnienia upr;
        private InfraFlexGrid grid;

        public FrmTestGrid(Uprawnienia upr)
        {
            this.upr = upr;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.grid = new InfraFlexGrid();
            this.SuspendLayout();
            this.grid.Dock = DockStyle.Fill;
            this.grid.AllowEditing = false;
            this.ClientSize = new Size(720, 420);
            this.Controls.Add(this.grid);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "TECHNICZNE - TEST";
            this.Load += new EventHandler(this.FrmTestGrid_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// When the form loads, reads every KPKUPiC row into a new DataSet and shows the "KPKUPiC"
        /// table. A read error is shown in a dialog instead of being thrown, and the grid stays
        /// empty.
        /// </summary>
        private void FrmTestGrid_Load(object sender, EventArgs e)
        {
            try
            {
                DataSet ds = KPKUPiC.DajWszystko(new DataSet());
                grid.DataSource = ds.Tables["KPKUPiC"];
                grid.AutoSizeCols();
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Nie udało się odczytać danych.", ex);
            }
        }
    }
}
