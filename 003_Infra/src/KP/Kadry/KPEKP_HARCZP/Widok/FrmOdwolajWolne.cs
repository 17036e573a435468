// Okno odwołania udzielonego odbioru wolnego (przycisk "Odwołaj wolne" karty czasu pracy UCEwidencjaCzasuPracy;
// brakowało w częściach): odbiory wolnego umowy w roku; wybrany odbiór jest odwoływany ze wszystkim, co się z nim
// wiąże (CntrlHarmonogramy.OdwolajWolne).
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.Standardy;
using Infra.Testy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    /// <summary>
    /// Dialog that lists a contract's time-off grants for one year and cancels the selected grant,
    /// then reloads the list.
    /// </summary>
    public class FrmOdwolajWolne : Form
    {
        private readonly UmowaIdentyfikator umowaId;
        /// <summary>
        /// Only this year's grants are listed.
        /// </summary>
        private readonly int rok;
        private readonly DSHarmonogramy ds = new DSHarmonogramy();
        private readonly BindingSource bds = new BindingSource();
        private readonly DataGridView grid = new DataGridView { Name = "gridOdbiory", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };

        public FrmOdwolajWolne(UmowaIdentyfikator umowaId, int rok)
        {
            this.umowaId = umowaId;
            this.rok = rok;
            Name = "FrmOdwolajWolne";
            Text = "Odwołaj wolne";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 300);
            FlowLayoutPanel dol = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            Button zamknij = new Button { Name = "buttonZamknij", Text = "&Zamknij", DialogResult = DialogResult.Cancel };
            Button odwolaj = new Button { Name = "buttonOdwolaj", Text = "&Odwołaj", };
            odwolaj.Click += new EventHandler(odwolaj_Click);
            dol.Controls.AddRange(new Control[] { zamknij, odwolaj });
            Controls.Add(grid);
            Controls.Add(dol);
            CancelButton = zamknij;
            bds.DataSource = ds;
            // The grid is bound through this BindingSource, so its Current is the grant to cancel.
            bds.DataMember = ds.KPCzPOdwolajWolne.TableName;
            Infra.Formy.SiatkaDanych.PokazujKolumny(grid, new[] { "NrEwid", "LpPoz", "TypUmowy", "NrUmowy", "NrAbsencji", "LpZapisu" },
                new[] { "Nr ewid.", "Lp odbioru", "Typ umowy", "Nr umowy", "Nr absencji", "Lp" });
            grid.DataSource = bds;
            Wczytaj();
        }

        private void Wczytaj()
        {
            // The table is emptied before reading, so the list after a cancellation shows only
            // what is left.
            ds.KPCzPOdwolajWolne.Clear();
            IoC.DajObiekt<ICntrlHarmonogramy>().DajDaneCzPOdwolajWolne(ds.KPCzPOdwolajWolne, umowaId, rok);
        }

        private void odwolaj_Click(object sender, EventArgs e)
        {
            // Without a selected row a warning is shown and nothing is called.
            DataRowView v = bds.Current as DataRowView;
            if (v == null)
            {
                OknaDialogowe.WarningSzablon("Nie wybrano pozycji.", Text);
                return;
            }
            DSHarmonogramy.KPCzPOdwolajWolneRow r = (DSHarmonogramy.KPCzPOdwolajWolneRow)v.Row;
            ICntrlHarmonogramy harm = IoC.DajObiekt<ICntrlHarmonogramy>();
            try
            {
                // The grant's row is fetched by NrEwid and LpPoz; a false result shows a warning,
                // but the list is reloaded either way, while an exception skips the reload and
                // shows the error.
                if (!harm.OdwolajWolne(harm.DajWierszKPCzPOdbiorWolnego(r.NrEwid, r.LpPoz)))
                    OknaDialogowe.WarningSzablon("Nie udało się odwołać wolnego.", Text);
                Wczytaj();
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Nie można odwołać wolnego.", Text, ex);
            }
        }
    }
}
