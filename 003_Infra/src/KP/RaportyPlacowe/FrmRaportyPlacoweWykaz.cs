// Okno raportów płacowych R4 (brakowało w części; otwiera je CntrlRaportyPlacowe.KPPLA_RAPORTY_R4): wykaz
// definicji raportów, edycja wybranej definicji (tytuł, prywatny, kolumny: rodzaj z KPRaportyDefKolumny, opis -
// kod składnika, klucz, tekst albo wyrażenie z K1..Kn, nagłówek) i wydruk raportu za okres miesięcy rejestru list
// płac (CntrlRaportyPlacowe.DajDaneDoWydruku, RptRaportyPlacoweWydruk).
using System;
using System.Linq;
using System.Windows.Forms;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.KP.RaportyOZatrudnionych;
using Infra.Standardy;
using Infra.Typy;

namespace Infra.KP.RaportyPlacowe
{
    /// <summary>
    /// The report list at the top drives everything else: selecting a row loads its title, private
    /// flag and columns into the editing controls. The buttons pass those controls to the
    /// controller, then refresh the list and select the affected report.
    /// </summary>
    public class FrmRaportyPlacoweWykaz : Form
    {
        private readonly Uprawnienia upr;
        private readonly CntrlRaportyPlacowe cntrl;
        /// <summary>
        /// Holds only the list of titles shown in dgRaporty; Pokaz refills it through the
        /// controller.
        /// </summary>
        private readonly DSRaportyWykaz dsWykaz = new DSRaportyWykaz();
        /// <summary>
        /// Holds the columns of the selected report being edited; dgKolumny is bound to it, and the
        /// buttons pass this table to the controller.
        /// </summary>
        private readonly DSRaportyPlacoweDefinicja dsDefinicja = new DSRaportyPlacoweDefinicja();
        private readonly DataGridView dgRaporty = new DataGridView { Name = "dgRaporty", Dock = DockStyle.Top, Height = 150, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
        private readonly DataGridView dgKolumny = new SiatkaDanych { Name = "dgKolumny", Dock = DockStyle.Fill, AutoGenerateColumns = false };
        private readonly TextBox tbxTytul = new TextBox { Name = "tbxTytul", Width = 300 };
        private readonly CheckBox chkPrywatny = new CheckBox { Name = "chkPrywatny", Text = "Prywatny", AutoSize = true };
        /// <summary>
        /// Only year and month are shown; DajWarunki ignores the day and uses the first day of the
        /// "from" month and the end of the "to" month.
        /// </summary>
        private readonly DateTimePicker dtpOd = new DateTimePicker { Name = "dtpOd", Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM", Width = 80 };
        private readonly DateTimePicker dtpDo = new DateTimePicker { Name = "dtpDo", Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM", Width = 80 };
        private readonly ComboBox cbxRejestr = new ComboBox { Name = "cbxRejestr", DropDownStyle = ComboBoxStyle.DropDownList, Width = 45 };

        public FrmRaportyPlacoweWykaz(Uprawnienia upr, CntrlRaportyPlacowe cntrl)
        {
            this.upr = upr;
            this.cntrl = cntrl;
            Text = "Raporty płacowe";
            Width = 900;
            Height = 560;
            StartPosition = FormStartPosition.CenterParent;

            // The Lp column has to stay first, because DefaultValuesNeeded writes to Cells[0].
            dgKolumny.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "LpKolumny", HeaderText = "Lp", Width = 40 });
            // The grid shows Opis and stores Kod in SyKolumny, so every SyKolumny in the table has
            // to be one of the codes in the list.
            dgKolumny.Columns.Add(new DataGridViewComboBoxColumn
            {
                DataPropertyName = "SyKolumny", HeaderText = "Rodzaj", Width = 200, DisplayMember = "Opis", ValueMember = "Kod", DataSource = cntrl.DajTypyKolumn(),
            });
            dgKolumny.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "OpisKolumny", HeaderText = "Składnik / klucz / tekst / wyrażenie", Width = 280 });
            dgKolumny.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "OpisNaglowek", HeaderText = "Nagłówek", Width = 200 });
            dgKolumny.DataSource = dsDefinicja.KPRaportyKolumny;
            // A new row gets the next number after the current rows, for example 4 when three
            // columns exist.
            dgKolumny.DefaultValuesNeeded += (s, e) => e.Row.Cells[0].Value = (short)(dsDefinicja.KPRaportyKolumny.Count + 1);
            string[] kolumny = { "NrRaportu", "TytulRaportu", "Prywatny" }, naglowki = { "Numer raportu", "Tytuł", "Prywatny" };
            // widoczne pola i nagłówki (etykiety okna i warunków wydruku)
            Infra.Formy.SiatkaDanych.PokazujKolumny(dgRaporty, kolumny, naglowki);
            dgRaporty.DataSource = dsWykaz.KPRaportyTytuly;
            // Each change of selection reloads the definition, so unsaved edits in the column grid
            // are lost when the user moves to another report.
            dgRaporty.SelectionChanged += (s, e) => WczytajWybrany();

            FlowLayoutPanel pnlDefinicja = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            pnlDefinicja.Controls.Add(new Label { Text = "Tytuł:", AutoSize = true });
            pnlDefinicja.Controls.AddRange(new Control[] { tbxTytul, chkPrywatny });
            // Clearing the selection makes WybranyNr null, so the controls start empty for Dopisz.
            Przycisk(pnlDefinicja, "btnNowy", "Nowy", () => { dgRaporty.ClearSelection(); tbxTytul.Text = ""; chkPrywatny.Checked = false; dsDefinicja.KPRaportyKolumny.Clear(); });
            // After the new definition is added, the list is refreshed and the new report selected
            // by its number.
            Przycisk(pnlDefinicja, "btnDopisz", "Dopisz", () => { Pokaz(cntrl.DopiszDefinicjeRaportu(tbxTytul.Text, chkPrywatny.Checked, dsDefinicja.KPRaportyKolumny).nrRaportu); });
            // The number is read before Pokaz changes the selection; with no selection, Value
            // throws, and Przycisk shows the error.
            Przycisk(pnlDefinicja, "btnZapisz", "Zapisz zmiany", () => { int nr = WybranyNr.Value; cntrl.ZmienDefinicjeRaportu(nr, tbxTytul.Text, chkPrywatny.Checked, dsDefinicja.KPRaportyKolumny); Pokaz(nr); });
            // After deletion, Pokaz(null) selects the first remaining report.
            Przycisk(pnlDefinicja, "btnUsun", "Usuń", () => { cntrl.UsunDefinicjeRaportu(WybranyNr.Value); Pokaz(null); });

            FlowLayoutPanel pnlWydruk = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            // Defaults both pickers to the previous month; in January, AddMonths(-1) gives
            // December of the previous year.
            DateTime pop = DateTime.Today.AddMonths(-1);
            dtpOd.Value = dtpDo.Value = new DateTime(pop.Year, pop.Month, 1);
            // DajWarunki uses only the first character of the chosen entry.
            cbxRejestr.Items.AddRange(new object[] { "P", "C", "W" });
            cbxRejestr.SelectedIndex = 0;
            pnlWydruk.Controls.AddRange(new Control[] { new Label { Text = "Okres od", AutoSize = true }, dtpOd, new Label { Text = "do", AutoSize = true }, dtpDo,
                new Label { Text = "Rejestr", AutoSize = true }, cbxRejestr });
            Przycisk(pnlWydruk, "btnDrukuj", "Drukuj", Drukuj);
            Przycisk(pnlWydruk, "btnPobierz", "Pobierz", Pobierz);
            // The button references are looked up by name after Przycisk adds them, and they have
            // to exist before the PrzyciskPobierzWidoczny setter runs on the next line.
            btnDrukuj = pnlWydruk.Controls["btnDrukuj"];
            btnPobierz = pnlWydruk.Controls["btnPobierz"];
            PrzyciskPobierzWidoczny = false;

            // The Fill grid is added first so that it gets the space left over by the Top and
            // Bottom panels.
            Controls.Add(dgKolumny);
            Controls.Add(pnlDefinicja);
            Controls.Add(dgRaporty);
            Controls.Add(pnlWydruk);
            // Loads the list when the form is first shown and selects the first report.
            Load += (s, e) => Pokaz(null);
        }

        /// <summary>
        /// Runs the action inside the Click handler and shows any exception as an error dialog, so
        /// a failing controller call does not leave the handler.
        /// </summary>
        private void Przycisk(FlowLayoutPanel panel, string nazwa, string tekst, Action akcja)
        {
            Button b = new Button { Name = nazwa, Text = tekst, AutoSize = true };
            b.Click += (s, e) =>
            {
                try { akcja(); }
                catch (Exception ex) { OknaDialogowe.ErrorSzablon(this, ex); }
            };
            panel.Controls.Add(b);
        }

        /// <summary>Numer wybranego raportu; brak wyboru - null.</summary>
        public int? WybranyNr
        {
            get
            {
                // A selected row is not enough: the current row also has to be bound to a
                // DataRowView, and otherwise the result is null.
                var w = dgRaporty.CurrentRow?.DataBoundItem as System.Data.DataRowView;
                return dgRaporty.SelectedRows.Count == 0 || w == null ? (int?)null : ((DSRaportyWykaz.KPRaportyTytulyRow)w.Row).NrRaportu;
            }
        }

        /// <summary>Odświeża wykaz i ustawia się na raporcie nr (null - pierwszy).</summary>
        private void Pokaz(int? nr)
        {
            // Refills the list before searching it, so numbers added or deleted by the last action
            // are already present.
            cntrl.DajDaneWykaz(dsWykaz);
            foreach (DataGridViewRow r in dgRaporty.Rows)
                if (nr == null || ((DSRaportyWykaz.KPRaportyTytulyRow)((System.Data.DataRowView)r.DataBoundItem).Row).NrRaportu == nr)
                {
                    // Setting CurrentCell moves the current row that WybranyNr reads, and Selected
                    // makes SelectedRows non-empty.
                    dgRaporty.CurrentCell = r.Cells[0];
                    r.Selected = true;
                    break;
                }
            // Called explicitly because the selection may not change, for example when the same
            // report stays selected, and then SelectionChanged does not reload it.
            WczytajWybrany();
        }

        private void WczytajWybrany()
        {
            int? nr = WybranyNr;
            // The columns are cleared first, so with no selection the grid is empty while the
            // title and checkbox keep their previous values.
            dsDefinicja.KPRaportyKolumny.Clear();
            if (nr == null)
                return;
            // The title row is taken from the already loaded list by the key (the fixed symbol
            // plus the number); a missing row leaves the title empty and the checkbox unchecked.
            var tytul = dsWykaz.KPRaportyTytuly.FindBySyRaportuNrRaportu(CntrlRaportyPlacowe.SyRaportu, nr.Value);
            tbxTytul.Text = tytul == null || tytul.IsTytulRaportuNull() ? "" : tytul.TytulRaportu;
            chkPrywatny.Checked = tytul != null && !tytul.IsPrywatnyNull() && tytul.Prywatny;
            // Appends the columns into the cleared table by matching column names, then accepts
            // the changes so the rows count as unchanged.
            Infra.KP.Dziedzinowa.KPRaportyKolumny.DajKolumnyDlaWydrukuPlacowego(CntrlRaportyPlacowe.SyRaportu, nr.Value, dsDefinicja.KPRaportyKolumny);
        }

        /// <summary>Warunki wydruku wybranego raportu: okres, rejestr, układ A (miesiące w kolumnach), bez kryterium osób;
        /// wszystkie grupy umów, sumowanie obrachunkowo (jak zapytanie danych, KPWyplatySkladniki.WarunekRaportuPlacowego).</summary>
        public WarunkiWydruku DajWarunki()
        {
            // Needs a selected report, because Value throws otherwise; Drukuj and Pobierz check
            // this before calling.
            WarunkiWydruku w = Uklad(WybranyNr.Value);
            w.RejestrLp = ((string)cbxRejestr.SelectedItem)[0];
            // A date picked in the middle of a month becomes the 1st of that month.
            w.OkresZestawieniaOd = new DateTime(dtpOd.Value.Year, dtpOd.Value.Month, 1);
            w.OkresZestawieniaDo = new RokMiesiac(dtpDo.Value).KoniecMiesiaca;
            w.SumowanieWg = 'O';
            // Only in the certificate mode is the data limited to the controller's person;
            // otherwise NrEwid stays null.
            w.NrEwid = Zaswiadczenie ? cntrl.NrEwid : (int?)null;
            return w;
        }

        /// <summary>Układ wydruku raportu: miesiące w kolumnach (A), bez kryterium osób, wszystkie grupy umów (też wydruk
        /// kartotek zarobkowych).</summary>
        public static WarunkiWydruku Uklad(int nrRaportu)
        {
            // Static and independent of the form's controls, so it can build conditions without an
            // open window; only NrRaportu varies between calls.
            return new WarunkiWydruku
            {
                NrRaportu = nrRaportu, Wariant = 1, GrupaUmow = 'W',
                KryteriumUporzadkowaniaOsob = '4', PoziomSumowaniaOsoby = 'O', PoziomSumowaniaSkladniki = 'S', PoziomSumowaniaOkres = 'M', UkladWydruku = 'A',
            };
        }

        /// <summary>Warunki wybrane przyciskiem Pobierz (okno wołane po dane zaświadczenia); brak - null.</summary>
        public WarunkiWydruku WczytaneWarunki { get; private set; }

        /// <summary>Okno wołane po dane zaświadczenia o wypłatach osoby (CntrlRaportyPlacowe.NrEwid): warunki tylko dla niej.</summary>
        public bool Zaswiadczenie { get; set; }

        private readonly Control btnDrukuj, btnPobierz;
        private bool pobierzWidoczny, drukujWidoczny = true;

        /// <summary>
        /// Each setter writes both the flag and the button's Visible, so the button has to exist
        /// before the first assignment.
        /// </summary>
        public bool PrzyciskPobierzWidoczny { get { return pobierzWidoczny; } set { btnPobierz.Visible = pobierzWidoczny = value; } }

        public bool PrzyciskDrukujWidoczny { get { return drukujWidoczny; } set { btnDrukuj.Visible = drukujWidoczny = value; } }

        /// <summary>Zamyka okno z warunkami wybranego raportu (WczytaneWarunki) zamiast drukować.</summary>
        private void Pobierz()
        {
            if (WybranyNr == null)
            {
                OknaDialogowe.AsteriskSzablon("Nie wybrano raportu", Text);
                return;
            }
            // Setting DialogResult closes a form shown with ShowDialog, and the caller reads
            // WczytaneWarunki afterwards.
            WczytaneWarunki = DajWarunki();
            DialogResult = DialogResult.OK;
        }

        private void Drukuj()
        {
            if (WybranyNr == null)
            {
                OknaDialogowe.AsteriskSzablon("Nie wybrano raportu", Text);
                return;
            }
            WarunkiWydruku warunki = DajWarunki();
            DSRaportyPlacoweWydruk ds = new DSRaportyPlacoweWydruk();
            // The data is filled inside the progress dialog, which can be cancelled; on any result
            // other than OK, nothing is printed.
            using (var postep = new Infra.Formy.RaportPostepuDialog())
            {
                postep.Text = Text;
                postep.MoznaAnulowac = true;
                postep.Logika = reporter => { cntrl.DajDaneDoWydruku(warunki, ds, reporter); return null; };
                if (postep.ShowDialog(this) != DialogResult.OK)
                    return;
            }
            // The filled set is turned into rows for the report's binding; the report object is
            // disposed when the preview returns.
            BindingSource bds = new BindingSource { DataSource = cntrl.DajDaneDoWydrukuJakoWiersze(warunki, ds) };
            using (var rpt = new RptRaportyPlacoweWydruk(upr))
                rpt.PokazWydruk(warunki, bds, this, null, false);
        }
    }
}
