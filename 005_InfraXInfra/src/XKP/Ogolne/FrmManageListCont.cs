// Okno wyboru dwóch list (symbole dostępne - symbole wybrane) dostawcy IManageListDataProvider: Dodaj / Usuń
// przenoszą wskazany symbol, OK zapisuje listę wybranych przez ZapisListContentTargetTable dostawcy, Anuluj.
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infra.Standardy;

namespace Infra.XInfra.XKP.Ogolne
{
    /// <summary>
    /// Both grids bind straight to the provider's tables, so Dodaj and Usun change the target table
    /// in place and the save delegate reads those rows. Anuluj only closes the window, so any rows
    /// already added or removed stay that way in the table.
    /// </summary>
    public class FrmManageListCont : Form
    {
        private readonly IManageListDataProvider dane;
        private readonly DataGridView gridSource, gridTarget;

        public FrmManageListCont(IManageListDataProvider dane)
        {
            this.dane = dane;
            Name = "FrmManageListCont";
            Text = dane.NaglowekOkna;
            ClientSize = new Size(880, 420);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            // Each group box is 392 wide, so the source list spans x 8 to 400 and the target list
            // 480 to 872. The gap at 408 holds the move buttons.
            gridSource = Lista("gridSource", dane.OpisGroupBoxSource, 8, dane.ListContentSourceTable, dane.SourceTableSymbolColumnName);
            gridTarget = Lista("gridTarget", dane.OpisGroupBoxTarget, 480, dane.ListContentTargetTable, dane.TargetTableSymbolColumnName);
            Przycisk("buttonDodaj", "Dodaj >", new Point(408, 150), (s, e) => Dodaj());
            Przycisk("buttonUsun", "< Usuń", new Point(408, 184), (s, e) => Usun());
            AcceptButton = Przycisk("buttonOK", "OK", new Point(700, 386), (s, e) => Zapisz());
            CancelButton = Przycisk("buttonAnuluj", "Anuluj", new Point(788, 386), (s, e) => Close());
        }

        private DataGridView Lista(string nazwa, string opis, int x, DataTable tabela, string symbol)
        {
            GroupBox g = new GroupBox { Text = opis, Location = new Point(x, 8), Size = new Size(392, 366) };
            // Read-only, single full-row selection keeps CurrentRow as the one row that Dodaj or
            // Usun acts on.
            DataGridView d = new DataGridView { Name = nazwa, Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, DataSource = tabela };
            // Headers are set once binding completes: the symbol column reads Symbol and every
            // other column reads Opis.
            d.DataBindingComplete += (s, e) => { foreach (DataGridViewColumn c in d.Columns) c.HeaderText = c.Name == symbol ? "Symbol" : "Opis"; };
            g.Controls.Add(d);
            Controls.Add(g);
            return d;
        }

        private Button Przycisk(string nazwa, string tekst, Point p, System.EventHandler klik)
        {
            // Width depends on the vertical position: Dodaj at y 150 and Usun at 184 get 64, while
            // OK and Anuluj at 386 get 84.
            Button b = new Button { Name = nazwa, Text = tekst, Location = p, Size = new Size(p.Y < 386 ? 64 : 84, 26) };
            b.Click += klik;
            Controls.Add(b);
            return b;
        }

        /// <summary>Dopisuje symbol wskazany na liście dostępnych do wybranych (bez powtórzeń).</summary>
        private void Dodaj()
        {
            DataRowView w = gridSource.CurrentRow == null ? null : gridSource.CurrentRow.DataBoundItem as DataRowView;
            DataTable t = dane.ListContentTargetTable;
            // Nothing is added when no row is current, or when that row's symbol already sits in
            // the target table (compared with Equals on the cell values).
            if (w == null || t.Rows.Cast<DataRow>().Any(r => Equals(r[dane.TargetTableSymbolColumnName], w[dane.SourceTableSymbolColumnName]))) return;
            DataRow n = t.NewRow();
            n[dane.TargetTableSymbolColumnName] = w[dane.SourceTableSymbolColumnName];
            DataColumn opis = t.Columns[dane.TargetTableOpisColumnName];
            // kopia kolumny wyliczanej (nazwa klucza) zostaje tylko do odczytu: nazwę nowego wpisuje się z listy dostępnych
            if (opis.Expression == "") { opis.ReadOnly = false; n[opis] = w[dane.SourceTableOpisColumnName]; }
            // Adding the row to the bound table makes it appear in gridTarget.
            t.Rows.Add(n);
        }

        /// <summary>Usuwa wskazany symbol z listy wybranych.</summary>
        private void Usun()
        {
            DataRowView w = gridTarget.CurrentRow == null ? null : gridTarget.CurrentRow.DataBoundItem as DataRowView;
            // Rows.Remove takes the row out of the table at once instead of leaving it marked
            // Deleted.
            if (w != null) dane.ListContentTargetTable.Rows.Remove(w.Row);
        }

        private void Zapisz()
        {
            string komunikat = "";
            // The delegate gets a null dataset. On success, DialogResult OK closes the dialog;
            // otherwise its message is shown and the window stays open for further changes.
            if (dane.ZapisListContentTargetTable(null, ref komunikat)) DialogResult = DialogResult.OK;
            else OknaDialogowe.AsteriskSzablon(komunikat, Text, this);
        }
    }
}
