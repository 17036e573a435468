// Okno planowania urlopów osoby (CntrlFrmPlanUrlopow; brakowało w częściach): okno wybranej osoby z planami urlopów
// osoby (KPPlanUrlopu) i realizacją zaznaczonego planu jako absencji (CntrlHarmonogramy.ZrealizujPlanUrlopu).
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.XInfra.XKP;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    public class FrmPlanUrlopow : OknoWybranaOsobaXKOP
    {
        private readonly Uprawnienia upr;
        private readonly DataGridView grid = new DataGridView { Name = "gridPlany", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        private readonly Button btnRealizuj = new Button { Name = "btnRealizuj", Text = "Realizuj plan", Dock = DockStyle.Bottom };

        public DataTable Plany { get; private set; }

        public FrmPlanUrlopow(CntrlFrmPlanUrlopow cntrl, Uprawnienia upr) : base(cntrl)
        {
            this.upr = upr;
            Text = "Planowanie urlopów";
            grid.AutoGenerateColumns = false;
            string[,] kolumny = { { "okresOd", "Od dnia", "d" }, { "okresDo", "Do dnia", "d" }, { "kodAbsencji", "Kod absencji", "" }, { "podstDodat", "Umowa podst./dod.", "" },
                { "nrUmowy", "Nr umowy", "" }, { "nrAbsencji", "Nr absencji", "" } };
            for (int i = 0; i < kolumny.GetLength(0); i++)
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = kolumny[i, 0], DataPropertyName = kolumny[i, 0], HeaderText = kolumny[i, 1], DefaultCellStyle = { Format = kolumny[i, 2] } });
            panelFormularz.Controls.Add(grid);
            panelFormularz.Controls.Add(btnRealizuj);
            btnRealizuj.Click += delegate
            {
                DataRowView v = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
                if (v == null) return;
                new CntrlHarmonogramy(upr).ZrealizujPlanUrlopu(KPPlanUrlopu.DataRow2KPPlanUrlopu(v.Row));
                WczytajPlany();
            };
        }

        public override void OtworzOknoDoEdycji(Form oknowywolujace)
        {
            WczytanieDanychWybranejOsoby();
            if (Visible) Activate();
            else Show(oknowywolujace);
        }

        public override void WczytanieDanychWybranejOsoby()
        {
            base.WczytanieDanychWybranejOsoby();
            WczytajPlany();
        }

        /// <summary>Plany urlopów wybranej osoby.</summary>
        public void WczytajPlany()
        {
            DataSet ds = KPPlanUrlopu.DajWszystko(new DataSet());
            Plany = ds.Tables.Count == 0 ? new DataTable() : ds.Tables[0];
            DataView v = new DataView(Plany);
            if (WybranaOsoba != null && Plany.Columns.Contains("NrEwid")) v.RowFilter = "NrEwid=" + WybranaOsoba.NrEwid;
            grid.DataSource = v;
        }
    }
}
