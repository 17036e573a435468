// Okno planowania urlopów osoby (CntrlFrmPlanUrlopow; brakowało w częściach): okno wybranej osoby z planami urlopów
// osoby (KPPlanUrlopu), ich dopisaniem (FrmPlanUrlopuDM), usunięciem i realizacją zaznaczonego planu jako absencji
// (CntrlHarmonogramy.ZrealizujPlanUrlopu).
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.Standardy;
using Infra.XInfra.XKP;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    /// <summary>
    /// Shows the selected person's leave plans in a read-only grid. Every button handler ends with
    /// WczytajPlany so the grid shows the stored state after the change.
    /// </summary>
    public class FrmPlanUrlopow : OknoWybranaOsobaXKOP
    {
        private readonly Uprawnienia upr;
        /// <summary>
        /// Read-only with no new-row line, so plans change only through the three buttons added
        /// below.
        /// </summary>
        private readonly DataGridView grid = new DataGridView { Name = "gridPlany", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        private readonly Button btnRealizuj = new Button { Name = "btnRealizuj", Text = "Realizuj plan", AutoSize = true };
        private readonly Button btnDopisz = new Button { Name = "btnDopisz", Text = "&Dopisz", AutoSize = true };
        private readonly Button btnUsun = new Button { Name = "btnUsun", Text = "&Usuń", AutoSize = true };

        public DataTable Plany { get; private set; }

        public FrmPlanUrlopow(CntrlFrmPlanUrlopow cntrl, Uprawnienia upr) : base(cntrl)
        {
            this.upr = upr;
            Text = "Planowanie urlopów";
            grid.AutoGenerateColumns = false;
            // Each row holds the column name (also the bound DataTable column), the header and the
            // cell format; "d" shows the two date columns as short dates, and an empty format
            // leaves the value as it is.
            string[,] kolumny = { { "okresOd", "Od dnia", "d" }, { "okresDo", "Do dnia", "d" }, { "kodAbsencji", "Kod absencji", "" }, { "podstDodat", "Umowa podst./dod.", "" },
                { "nrUmowy", "Nr umowy", "" }, { "nrAbsencji", "Nr absencji", "" } };
            for (int i = 0; i < kolumny.GetLength(0); i++)
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = kolumny[i, 0], DataPropertyName = kolumny[i, 0], HeaderText = kolumny[i, 1], DefaultCellStyle = { Format = kolumny[i, 2] } });
            panelFormularz.Controls.Add(grid);
            // The buttons dock to the bottom under the grid, which fills the rest of the panel.
            FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            przyciski.Controls.AddRange(new Control[] { btnDopisz, btnUsun, btnRealizuj });
            panelFormularz.Controls.Add(przyciski);
            btnDopisz.Click += delegate
            {
                new FrmPlanUrlopuDM(WybranaOsoba.NrEwid).ShowDialog(this);
                OknaModalne.Przywroc(); // okno planów (nie okno wyboru pod nim) aktywne po dialogu pod Mono
                WczytajPlany();
            };
            btnUsun.Click += delegate
            {
                // No current row, or a row not bound to a DataRowView, gives null, and the handler
                // then does nothing.
                DataRowView v = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
                // Deletion needs an explicit Yes; the question quotes the plan's start date so the
                // user can tell which plan will be removed.
                if (v == null || OknaDialogowe.QuestionSzablon("Usunąć plan urlopu od " + ((DateTime)v["OkresOd"]).ToShortDateString() + "?", Text, this) != DialogResult.Yes) return;
                KPPlanUrlopu.DataRow2KPPlanUrlopu(v.Row).Usun();
                WczytajPlany();
            };
            btnRealizuj.Click += delegate
            {
                DataRowView v = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
                if (v == null) return;
                // The plan is rebuilt from the grid's DataRow and realised through a new
                // CntrlHarmonogramy with the operator rights passed to the constructor, then the
                // list is reloaded.
                new CntrlHarmonogramy(upr).ZrealizujPlanUrlopu(KPPlanUrlopu.DataRow2KPPlanUrlopu(v.Row));
                WczytajPlany();
            };
        }

        public override void OtworzOknoDoEdycji(Form oknowywolujace)
        {
            // Data is reloaded on every call; a window that is already visible is only activated
            // and not shown a second time.
            WczytanieDanychWybranejOsoby();
            if (Visible) Activate();
            else Show(oknowywolujace);
        }

        public override void WczytanieDanychWybranejOsoby()
        {
            // The base call loads the person first, so WczytajPlany filters by the new
            // WybranaOsoba.
            base.WczytanieDanychWybranejOsoby();
            WczytajPlany();
        }

        /// <summary>Plany urlopów wybranej osoby.</summary>
        public void WczytajPlany()
        {
            // All plans are fetched into a fresh DataSet; a result with no tables becomes an empty
            // DataTable, so binding still works.
            DataSet ds = KPPlanUrlopu.DajWszystko(new DataSet());
            Plany = ds.Tables.Count == 0 ? new DataTable() : ds.Tables[0];
            DataView v = new DataView(Plany);
            // Filtering by person is done in the DataView: NrEwid 42 gives the filter "NrEwid=42".
            // With no selected person or no NrEwid column, the view stays unfiltered and shows
            // every plan.
            if (WybranaOsoba != null && Plany.Columns.Contains("NrEwid")) v.RowFilter = "NrEwid=" + WybranaOsoba.NrEwid;
            grid.DataSource = v;
        }
    }
}
