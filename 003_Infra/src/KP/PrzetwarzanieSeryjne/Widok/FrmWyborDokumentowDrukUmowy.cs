// Okno wyboru dokumentów do seryjnego wydruku (CntrlPrzetwarzanieSeryjneUmowy.DajDokumentyDoDrukuPodglad): lista osób
// i dat zmian z polem "Drukować" (na początku zaznaczonym); po zatwierdzeniu usuwa ze zbioru danych wiersze
// odznaczone, więc drukują się tylko wybrane. Brakowało w częściach; z wywołania konstruktora i ShowDialog.
namespace Infra.KP.PrzetwarzanieSeryjne.Widok
{
    using System.Data;
    using System.Windows.Forms;
    using Infra.KP.PrzetwarzanieSeryjne.Model;

    /// <summary>
    /// Lists the documents about to be printed in a grid bound to the WyborDokumentuDruk array,
    /// where only the Drukować column is editable. When the dialog closes with OK, the DataRow of
    /// each unticked item is removed from its table. The caller's data set then holds only the
    /// chosen documents, while Cancel leaves it unchanged.
    /// </summary>
    public class FrmWyborDokumentowDrukUmowy : Form
    {
        private readonly WyborDokumentuDruk[] elementy;
        /// <summary>
        /// Protected so that subclasses can add columns. AutoGenerateColumns is off, so only
        /// explicitly added columns appear.
        /// </summary>
        protected readonly DataGridView siatka = new DataGridView { Name = "siatka", Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false };

        public FrmWyborDokumentowDrukUmowy(WyborDokumentuDruk[] elementy, DataSet ds)
        {
            this.elementy = elementy;
            Name = "FrmWyborDokumentowDrukUmowy";
            Text = "Wybór dokumentów do wydruku";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(640, 400);
            // This is the only column not marked ReadOnly, so it is the only value the user can
            // change.
            siatka.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "Drukowac", HeaderText = "Drukować", Width = 60 });
            Kolumna("NrEwid", "Nr ewid.", true);
            Kolumna("Nazwisko", "Nazwisko", true);
            Kolumna("Imie", "Imię", true);
            Kolumna("Imie2", "Drugie imię", true);
            Kolumna("DataZmiany", "Data", true);
            FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35, FlowDirection = FlowDirection.RightToLeft };
            Button anuluj = new Button { Name = "btnAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Name = "btnDrukuj", Text = "Drukuj", DialogResult = DialogResult.OK };
            przyciski.Controls.AddRange(new Control[] { anuluj, ok });
            // The Fill grid is added before the bottom panel, so docking gives the panel its strip
            // and the grid the remaining space.
            Controls.Add(siatka);
            Controls.Add(przyciski);
            AcceptButton = ok;
            CancelButton = anuluj;
            siatka.DataSource = elementy;
        }

        /// <summary>
        /// Appends a read-only text column after the existing ones and returns it, so a subclass
        /// can later toggle its Visible flag.
        /// </summary>
        protected DataGridViewColumn Kolumna(string wlasciwosc, string naglowek, bool widoczna)
        {
            DataGridViewTextBoxColumn k = new DataGridViewTextBoxColumn { DataPropertyName = wlasciwosc, HeaderText = naglowek, ReadOnly = true, Visible = widoczna };
            siatka.Columns.Add(k);
            return k;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Commits any pending check-box edit; without this, the last click may not reach
            // Drukowac before the loop reads it.
            siatka.EndEdit();
            // Odznaczone wiersze wypadają ze zbioru danych, który kontroler drukuje.
            if (DialogResult == DialogResult.OK)
                foreach (WyborDokumentuDruk el in elementy)
                    if (!el.Drukowac && el.DataRow.RowState != DataRowState.Detached)
                        el.DataRow.Table.Rows.Remove(el.DataRow);
            base.OnFormClosing(e);
        }
    }
}
