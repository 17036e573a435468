// Okno tabel wymiarów stażu (KPStazTWymiary) wskazanego rodzaju stażu, otwierane z okna SlKPStazNaglowki:
// metody tabel kontrolera CtrlKPSlStaz nie miały okna. Lista tabel i ich dat zmiany, siatka progów
// (staż od / do, wymiar) wskazanej tabeli i daty; Dopisz (nowa tabela pod kolejnym numerem), Zmień
// (progi / nazwa; inna data zmiany dopisuje nową datę tabeli), Usuń (tabela z datą zmiany) - przez kontroler.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.Typy;

namespace Infra.XInfra.XKPSlowniki
{
    /// <summary>
    /// Modal editor of one type's dimension tables. Selecting a table reloads its dates, and
    /// selecting a date reloads the threshold grid.
    /// </summary>
    public class SlKPStazWymiary : Form
    {
        private readonly CtrlKPSlStaz ctrl;
        private readonly int rodzStazu;
        /// <summary>
        /// Scratch dataset: PokazWymiary fills it from the controller for display, and
        /// PrzepiszProgi refills it from the grid before each save; both clear it first.
        /// </summary>
        private readonly DSKPStazWymiary ds = new DSKPStazWymiary();
        private ListBox listTabele, listDaty;
        private DataGridView gridWymiary;
        private TextBox textNazwa;
        private DateTimePicker dateZmiany;

        public SlKPStazWymiary(CtrlKPSlStaz ctrl, int rodzStazu, string nazwaRodzaju)
        {
            this.ctrl = ctrl;
            this.rodzStazu = rodzStazu;
            Text = "Tabele wymiarów stażu: " + nazwaRodzaju;
            ClientSize = new Size(560, 430);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "Tabela", Location = new Point(8, 6), AutoSize = true });
            listTabele = new ListBox { Name = "listTabele", Location = new Point(8, 24), Size = new Size(264, 90) };
            listTabele.SelectedIndexChanged += (s, e) => PokazDaty();
            Controls.Add(listTabele);
            Controls.Add(new Label { Text = "Data zmiany", Location = new Point(288, 6), AutoSize = true });
            // Format "d" shows the dates as short dates.
            listDaty = new ListBox { Name = "listDaty", Location = new Point(288, 24), Size = new Size(264, 90), FormatString = "d", FormattingEnabled = true };
            listDaty.SelectedIndexChanged += (s, e) => PokazWymiary();
            Controls.Add(listDaty);
            // Siatka niezwiązana (Mono zatwierdzał pusty wiersz nowej pozycji związanej tabeli); progi przepisywane przy zapisie.
            gridWymiary = new DataGridView { Name = "gridWymiary", Location = new Point(8, 122), Size = new Size(544, 204) };
            // A decimal ValueType makes the grid parse typed text as decimals before PrzepiszProgi
            // converts it.
            foreach (string[] n in new[] { new[] { "StazMin", "Staż od" }, new[] { "StazMax", "Staż do" }, new[] { "Wymiar", "Wymiar" } })
                gridWymiary.Columns.Add(new DataGridViewTextBoxColumn { Name = n[0], HeaderText = n[1], ValueType = typeof(decimal) });
            Controls.Add(gridWymiary);
            Controls.Add(new Label { Text = "Nazwa tabeli", Location = new Point(8, 339), AutoSize = true });
            textNazwa = new TextBox { Name = "textNazwa", Location = new Point(100, 336), Size = new Size(250, 20) };
            Controls.Add(textNazwa);
            Controls.Add(new Label { Text = "Data zmiany", Location = new Point(8, 365), AutoSize = true });
            dateZmiany = new DateTimePicker { Name = "dateZmiany", Location = new Point(100, 362), Size = new Size(120, 20), Format = DateTimePickerFormat.Short, Value = DateTime.Today };
            Controls.Add(dateZmiany);
            Przycisk("Dopisz", 8, (s, e) => Dopisz());
            Przycisk("Zmień", 96, (s, e) => Zmien());
            Przycisk("Usuń", 184, (s, e) => Usun());
            CancelButton = Przycisk("Zamknij", 468, (s, e) => Close());
            // The first load selects the first table, if any, and passes no date.
            PokazTabele(null, null);
        }

        private Button Przycisk(string tekst, int x, EventHandler klik)
        {
            Button b = new Button { Name = "button" + tekst, Text = tekst, Location = new Point(x, 396), Size = new Size(84, 26) };
            b.Click += klik;
            Controls.Add(b);
            return b;
        }

        /// <summary>
        /// Kod holds the table number as text and is parsed with int.Parse wherever the controller
        /// needs a number.
        /// </summary>
        private KodOpis Tabela { get { return listTabele.SelectedItem as KodOpis; } }

        private void PokazTabele(string nrTabeli, DateTime? data)
        {
            KodOpis[] tabele = ctrl.DajTabeleDlaStazu(rodzStazu);
            listTabele.DataSource = tabele;
            // Picks the table whose Kod equals nrTabeli, else the first; FindIndex gives -1 for no
            // match or a null nrTabeli and Math.Max lifts it to 0, e.g. tables 1, 2, 3 with "2"
            // select index 1, while an empty list gives -1. PokazDaty then runs with the wanted
            // date.
            listTabele.SelectedIndex = Math.Max(tabele.Length == 0 ? -1 : 0, Array.FindIndex(tabele, t => t.Kod == nrTabeli));
            PokazDaty(data);
        }

        private void PokazDaty(DateTime? data = null)
        {
            // With no table, the dates and grid are cleared.
            if (Tabela == null) { listDaty.DataSource = null; PokazWymiary(); return; }
            DateTime[] daty = ctrl.DajDatyZmianyDlaStazuTabeli(rodzStazu, int.Parse(Tabela.Kod));
            listDaty.DataSource = daty;
            // A date not in the list falls back to the first; with no date given, the list's own
            // selection stays.
            if (data.HasValue) listDaty.SelectedIndex = Math.Max(0, Array.IndexOf(daty, data.Value));
            PokazWymiary();
        }

        private void PokazWymiary()
        {
            // Grid and ds are emptied first, so without a table or date the grid stays empty while
            // the name and date fields keep their last values.
            gridWymiary.Rows.Clear();
            ds.KPStazTWymiary.Clear();
            // The is-test also rejects a null SelectedItem.
            if (Tabela != null && listDaty.SelectedItem is DateTime)
            {
                DateTime data = (DateTime)listDaty.SelectedItem;
                ctrl.DajWymiaryDlaStazuTabeliDatyZmiany(rodzStazu, int.Parse(Tabela.Kod), data, ds);
                textNazwa.Text = Tabela.Opis;
                dateZmiany.Value = data;
            }
            foreach (DSKPStazWymiary.KPStazTWymiaryRow w in ds.KPStazTWymiary)
                gridWymiary.Rows.Add(w.StazMin, w["StazMax"], w["Wymiar"]);
        }

        private void PrzepiszProgi()
        {
            // Commits a cell still being edited, so its value reaches Cells.
            gridWymiary.EndEdit();
            // Progi z siatki (wiersze z wpisanym stażem od); kolumny klucza dostaje od kontrolera przy zapisie.
            ds.KPStazTWymiary.Clear();
            foreach (DataGridViewRow r in gridWymiary.Rows)
            {
                // Rows without Staż od, and the new-row placeholder, are not saved.
                if (r.IsNewRow || r.Cells[0].Value == null) continue;
                DSKPStazWymiary.KPStazTWymiaryRow w = ds.KPStazTWymiary.NewKPStazTWymiaryRow();
                w.RodzStazu = (short)rodzStazu;
                w.NrTablicySt = 0;
                w.DataZmiany = dateZmiany.Value.Date;
                w.StazMin = Convert.ToDecimal(r.Cells[0].Value);
                // An empty Staż do or Wymiar leaves that column null.
                if (r.Cells[1].Value != null) w.StazMax = Convert.ToDecimal(r.Cells[1].Value);
                if (r.Cells[2].Value != null) w.Wymiar = Convert.ToDecimal(r.Cells[2].Value);
                ds.KPStazTWymiary.AddKPStazTWymiaryRow(w);
            }
            // Leaves every row Unchanged instead of Added.
            ds.KPStazTWymiary.AcceptChanges();
        }

        /// <summary>
        /// An empty name, or one already used by another table of this type, shows a message and
        /// gives false; nrTabeli names the table being changed so it does not clash with itself,
        /// and null means a new table.
        /// </summary>
        private bool Nazwa(int? nrTabeli)
        {
            if (textNazwa.Text.Trim().Length == 0)
                OknaDialogowe.AsteriskSzablon(XKP.KomunikatyXINFRA.XKP.XKP018("Nazwa tabeli"), Text, this);
            else if (ctrl.CzyIstniejeNazwaTabeli(rodzStazu, textNazwa.Text.Trim(), nrTabeli))
                OknaDialogowe.AsteriskSzablon(XKP.KomunikatyXINFRA.XKP.XKP020("NAZWA TABELI " + textNazwa.Text.Trim()), Text, this);
            else return true;
            return false;
        }

        private void Dopisz()
        {
            PrzepiszProgi();
            if (!Nazwa(null)) return;
            // The number is fetched only after the thresholds are copied and the name is accepted.
            string nr = ctrl.DajNastepnyNumerTabeli(rodzStazu).ToString();
            ctrl.DopiszTabeleWymiarowStazu(rodzStazu, new KodOpis(nr, textNazwa.Text.Trim()), dateZmiany.Value.Date, ds);
            // Reloads and selects the new table at its date.
            PokazTabele(nr, dateZmiany.Value.Date);
        }

        private void Zmien()
        {
            KodOpis t = Tabela;
            if (t == null) { OknaDialogowe.AsteriskSzablon(XKP.KomunikatyXINFRA.XKP.XKP008("TABELA WYMIARÓW"), Text, this); return; }
            PrzepiszProgi();
            if (!Nazwa(int.Parse(t.Kod))) return;
            // Renames only when the text differs; the thresholds are then saved under the picker's
            // date.
            if (textNazwa.Text.Trim() != t.Opis) ctrl.ZmienNazweTablicyWymiaruStazu(rodzStazu, int.Parse(t.Kod), textNazwa.Text.Trim());
            ctrl.ZmienTabeleWymiarowStazu(rodzStazu, new KodOpis(t.Kod, textNazwa.Text.Trim()), dateZmiany.Value.Date, ds);
            PokazTabele(t.Kod, dateZmiany.Value.Date);
        }

        private void Usun()
        {
            // Needs both a table and a date; the whole dated version goes, then the lists reload
            // from the first table.
            if (Tabela == null || !(listDaty.SelectedItem is DateTime) || OknaDialogowe.Usunac(this) != DialogResult.Yes) return;
            ctrl.UsunTabeleWymiarowStazu(rodzStazu, int.Parse(Tabela.Kod), (DateTime)listDaty.SelectedItem);
            PokazTabele(null, null);
        }
    }
}
