// Okno wyboru absencji umowy (CtrlKPZUS_OKUB.KPAbsenc_F5, klawisz F5 w oknie okresu ubezpieczenia): absencje
// o kodzie z okresu umowy; po OK wybrana absencja w kpabsenc. Brakowało w częściach; człony z wywołań kontrolera.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Model;

namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// Modal picker over the KPAbsenc table of the DSAbsencje set it is given. The caller opens it
    /// with Wyswielt and, after OK, reads the chosen absence from kpabsenc. No filter is set here,
    /// so every row of the set is listed.
    /// </summary>
    public class FrmWyborOkresowAbsencji : Form
    {
        private readonly DataGridView grid = new DataGridView { Name = "gridAbsencje", Dock = DockStyle.Fill, AutoGenerateColumns = false, ReadOnly = true,
            AllowUserToAddRows = false, AllowUserToDeleteRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly BindingSource bs = new BindingSource();

        /// <summary>Absencja wybrana (po OK); brak - null.</summary>
        public KPAbsenc kpabsenc = null;

        public FrmWyborOkresowAbsencji(DSAbsencje dsAbs)
        {
            Name = "FrmWyborOkresowAbsencji";
            Text = "Wybór okresu absencji";
            StartPosition = FormStartPosition.CenterParent;
            Width = 560;
            Height = 320;
            bs.DataSource = dsAbs;
            bs.DataMember = dsAbs.KPAbsenc.TableName;
            // Sorted by start date, so absences appear in date order.
            bs.Sort = "DataOd";
            string[,] kolumny = { { "KodAbsencji", "Kod" }, { "NrUmowy", "Umowa" }, { "DataOd", "Od" }, { "DataDo", "Do" }, { "DniKalend", "Dni kal." }, { "NrAbsencji", "Nr" } };
            // GetLength(0) is the number of pairs (six). The first item of each pair is both the
            // column name and the bound field; the second is the header text.
            for (int i = 0; i < kolumny.GetLength(0); i++)
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = kolumny[i, 0], DataPropertyName = kolumny[i, 0], HeaderText = kolumny[i, 1] });
            grid.DataSource = bs;
            // Header cells report RowIndex -1, so double-clicking a header picks nothing.
            grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Wybierz(); };
            Button ok = new Button { Name = "buttonOK", Text = "OK" };
            ok.Click += (s, e) => Wybierz();
            // Anuluj closes the form through its DialogResult without calling Wybierz, so kpabsenc
            // stays null. As CancelButton it also answers Esc.
            Button anuluj = new Button { Name = "buttonAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            przyciski.Controls.AddRange(new Control[] { anuluj, ok });
            // The Fill grid is added before the bottom panel, so the panel keeps its strip and the
            // grid takes the rest.
            Controls.Add(grid);
            Controls.Add(przyciski);
            // Enter runs Wybierz like the OK button. OK has no DialogResult of its own, so the
            // form closes only once a row has been picked.
            AcceptButton = ok;
            CancelButton = anuluj;
        }

        /// <summary>
        /// Returns OK only when Wybierz has set a row; otherwise it returns Cancel or whatever
        /// closing the form gives.
        /// </summary>
        public DialogResult Wyswielt(IWin32Window oknoRodzica)
        {
            return ShowDialog(oknoRodzica);
        }

        private void Wybierz()
        {
            DataRowView v = bs.Current as DataRowView;
            // With no current row the dialog stays open and kpabsenc keeps its earlier value.
            if (v == null) return;
            kpabsenc = KPAbsenc.DataRow2KPAbsenc(v.Row);
            DialogResult = DialogResult.OK;
        }
    }
}
