// Okno słownika rodzajów przychodów (CntrlKPSlRodzPrzy.PokazSlownik, Szukaj, SzukajRodzajPrzych):
// brakowało go w częściach. Siatka rodzajów z KPSlRodzPrzyDS, pola edycji wskazanego rodzaju (rejestr
// wypłat, typ kosztów i typ podatku wybierane z tabel podręcznych zbioru), Nowy / Zapisz / Usuń i
// "Składniki" (zestaw składników płac rodzaju) przez kontroler; w trybie szukania OK zwraca rodzaj.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// Dictionary window for income types. The grid shows the KPSlRodzPrzy table of ds through bs,
    /// sorted by code. Every change of the current row refills the edit fields through Pokaz. Nowy
    /// clears the fields and switches to new-entry mode. Zapisz builds an object from the fields
    /// and passes it to the controller for adding or changing, then reloads and shows the saved row
    /// again. Szukaj reveals the OK button, so the same window can also return a chosen type.
    /// </summary>
    public class SlRodzPrzy : Form
    {
        /// <summary>
        /// The controller loads the data and does every add, change, delete and components edit;
        /// the form itself only reads and shows rows.
        /// </summary>
        private readonly CntrlKPSlRodzPrzy cntrl;
        private readonly KPSlRodzPrzyDS ds = new KPSlRodzPrzyDS();
        private readonly BindingSource bs = new BindingSource();
        private DataGridView grid;
        private TextBox textKod, textNazwa, textSklProcKUP, textSklProcPodatku, textKodSklKUP, textKodSklPodatku;
        private ComboBox comboRejestr, comboTypKUP, comboTypPodatku;
        private Button buttonNowy, buttonZapisz, buttonUsun, buttonSkladniki, buttonOK, buttonZamknij;
        /// <summary>
        /// True only between Nowy and the next Pokaz. It decides whether Zapisz adds or modifies,
        /// and whether the duplicate-code check runs. Because Pokaz clears it, moving to another
        /// grid row quietly ends new-entry mode.
        /// </summary>
        private bool nowy = false;

        /// <summary>
        /// Set by Wybierz. It stays null unless the dialog was closed with OK on a current row.
        /// </summary>
        public KPSlRodzPrzy Wybrany { get; private set; }

        public SlRodzPrzy(Uprawnienia upr, CntrlKPSlRodzPrzy cntrl)
        {
            this.cntrl = cntrl;
            InitializeComponent();
            // The lookup tables must be in ds before the Wypelnij calls below read their rows. The
            // combos already exist because InitializeComponent ran first.
            cntrl.GetAdditionalDataToDS(ds);
            Wypelnij(comboRejestr, ds.RejestryWyplat, "nazwa");
            Wypelnij(comboTypKUP, ds.TypKUP, "Nazwa");
            Wypelnij(comboTypPodatku, ds.TypPodatku, "nazwa");
            cntrl.GetData(ds);
            bs.DataSource = ds;
            bs.DataMember = ds.KPSlRodzPrzy.TableName;
            bs.Sort = "KodPrzych";
            // Each move in the grid refreshes the fields and ends new-entry mode.
            bs.CurrentChanged += (s, e) => Pokaz();
            // Column names and header labels are paired by position, so both arrays must keep the
            // same order and length.
            string[] kolumny = { "KodPrzych", "Nazwa", "RejestrLP", "TypKUP", "TypPodatku" }, etykiety = { "Kod przychodu", "Nazwa", "Rejestr wypłat", "Koszty uzyskania", "Podatek" };
            // widoczne pola i nagłówki (etykiety pól)
            Infra.Formy.SiatkaDanych.PokazujKolumny(grid, kolumny, etykiety);
            grid.DataSource = bs;
            // Fills the fields for the starting row, or from an empty object when the table has no
            // rows.
            Pokaz();
        }

        /// <summary>Pozycje listy: "id - opis" z tabeli podręcznej (opis zaczynający się od "id - " bez powtórzenia).</summary>
        private static void Wypelnij(ComboBox c, DataTable t, string opis)
        {
            // Builds each item as "id - description", for example id A and description
            // "Zasadniczy" give "A - Zasadniczy". A description that already starts with "A - " is
            // added unchanged, so the prefix never appears twice. Ustaw and Id depend on the id
            // being the item's first character.
            foreach (DataRow r in t.Rows) c.Items.Add(Convert.ToString(r[opis]).StartsWith(r["id"] + " - ") ? r[opis] : r["id"] + " - " + r[opis]);
        }

        /// <summary>
        /// Matches by first character only. A null id arrives as an empty string and selects
        /// nothing. If several items begin with the same character, the last one wins, because the
        /// loop does not stop.
        /// </summary>
        private static void Ustaw(ComboBox c, string id)
        {
            // Cleared first, so an id with no matching item leaves the list empty instead of
            // keeping the previous row's choice.
            c.SelectedIndex = -1;
            for (int i = 0; i < c.Items.Count; i++)
                if (!string.IsNullOrEmpty(id) && ((string)c.Items[i])[0] == id[0]) c.SelectedIndex = i;
        }

        /// <summary>
        /// Reverse of Ustaw: the selected item's first character, or null when nothing is selected.
        /// Zapisz stores null in that case.
        /// </summary>
        private static char? Id(ComboBox c) { return c.SelectedIndex < 0 ? (char?)null : ((string)c.SelectedItem)[0]; }

        private void InitializeComponent()
        {
            SuspendLayout();
            Text = "Słownik rodzajów przychodów";
            ClientSize = new Size(700, 470);
            StartPosition = FormStartPosition.CenterParent;
            grid = new DataGridView { Location = new Point(8, 8), Size = new Size(684, 220), ReadOnly = true, AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
            grid.DoubleClick += (s, e) => { if (buttonOK.Visible) Wybierz(); };
            Controls.Add(grid);
            textKod = Pole("Kod przychodu", 0, 0, 10); textNazwa = Pole("Nazwa", 0, 1, 100);
            comboRejestr = Lista("Rejestr wypłat", 0, 2); comboTypKUP = Lista("Koszty uzyskania", 0, 3); comboTypPodatku = Lista("Podatek", 0, 4);
            textSklProcKUP = Pole("Składnik % kosztów", 1, 0, 10); textKodSklKUP = Pole("Składnik kosztów", 1, 1, 10);
            textSklProcPodatku = Pole("Składnik % podatku", 1, 2, 10); textKodSklPodatku = Pole("Składnik podatku", 1, 3, 10);
            buttonNowy = Przycisk("Nowy", 8, (s, e) => Nowy());
            buttonZapisz = Przycisk("Zapisz", 92, (s, e) => Zapisz());
            buttonUsun = Przycisk("Usuń", 176, (s, e) => Usun());
            buttonSkladniki = Przycisk("Składniki", 260, (s, e) => { KPSlRodzPrzy k = Biezacy(); if (k != null) cntrl.EdycjaZestawu(k, this); });
            buttonOK = Przycisk("OK", 524, (s, e) => Wybierz());
            buttonOK.Visible = false;
            buttonZamknij = Przycisk("Zamknij", 608, (s, e) => Close());
            CancelButton = buttonZamknij;
            ResumeLayout(false);
        }

        /// <summary>
        /// Places a label and a text box in a two-column grid with rows 28 px apart. For example,
        /// column 0, row 1 puts the label at (8, 271) and the box at (130, 268). Column 1 is 350 px
        /// further right. The length argument limits what can be typed.
        /// </summary>
        private TextBox Pole(string etykieta, int kolumna, int wiersz, int dlugosc)
        {
            Controls.Add(new Label { Text = etykieta, Location = new Point(8 + kolumna * 350, 243 + wiersz * 28), AutoSize = true });
            TextBox t = new TextBox { Name = "text" + etykieta.Replace(" ", "").Replace("%", "Proc"), Location = new Point(130 + kolumna * 350, 240 + wiersz * 28),
                Size = new Size(210, 20), MaxLength = dlugosc };
            Controls.Add(t);
            return t;
        }

        private ComboBox Lista(string etykieta, int kolumna, int wiersz)
        {
            Controls.Add(new Label { Text = etykieta, Location = new Point(8 + kolumna * 350, 243 + wiersz * 28), AutoSize = true });
            ComboBox c = new ComboBox { Name = "combo" + etykieta.Replace(" ", ""), Location = new Point(130 + kolumna * 350, 240 + wiersz * 28),
                Size = new Size(210, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            Controls.Add(c);
            return c;
        }

        private Button Przycisk(string tekst, int x, EventHandler klik)
        {
            // All buttons share one bottom row at y = 436. The caller chooses each x.
            Button b = new Button { Text = tekst, Location = new Point(x, 436), Size = new Size(80, 26) };
            b.Click += klik;
            Controls.Add(b);
            return b;
        }

        private KPSlRodzPrzy Biezacy()
        {
            DataRowView v = bs.Current as DataRowView;
            // Null when bs has no current row, for example when the table is empty. Callers treat
            // that as "nothing selected".
            return v == null ? null : KPSlRodzPrzy.DataRow2KPSlRodzPrzy(v.Row);
        }

        private void Pokaz()
        {
            KPSlRodzPrzy k = Biezacy() ?? new KPSlRodzPrzy();
            nowy = false;
            // The code of an existing row is locked, because Zapisz looks the record up by that
            // code.
            textKod.ReadOnly = true;
            textKod.Text = k.kodPrzych; textNazwa.Text = k.nazwa;
            Ustaw(comboRejestr, k.rejestrLP.ToString()); Ustaw(comboTypKUP, k.typKUP.ToString()); Ustaw(comboTypPodatku, k.typPodatku.ToString());
            textSklProcKUP.Text = k.sklProcKUP; textKodSklKUP.Text = k.kodSklKUP;
            textSklProcPodatku.Text = k.sklProcPodatku; textKodSklPodatku.Text = k.kodSklPodatku;
        }

        private void Nowy()
        {
            nowy = true;
            // Only new-entry mode lets the user type a code.
            textKod.ReadOnly = false;
            foreach (TextBox t in new[] { textKod, textNazwa, textSklProcKUP, textKodSklKUP, textSklProcPodatku, textKodSklPodatku }) t.Text = "";
            foreach (ComboBox c in new[] { comboRejestr, comboTypKUP, comboTypPodatku }) c.SelectedIndex = -1;
            textKod.Focus();
        }

        private void Zapisz()
        {
            // When editing, the stored object is read by code so that fields not shown on the form
            // keep their values; the form's fields then overwrite the rest. If no object is found,
            // a fresh one is used.
            KPSlRodzPrzy k = nowy ? new KPSlRodzPrzy() : (KPSlRodzPrzy.DajObiekt(textKod.Text.Trim()) ?? new KPSlRodzPrzy());
            k.kodPrzych = textKod.Text.Trim(); k.nazwa = textNazwa.Text.Trim();
            k.rejestrLP = Id(comboRejestr); k.typKUP = Id(comboTypKUP); k.typPodatku = Id(comboTypPodatku);
            k.sklProcKUP = textSklProcKUP.Text.Trim(); k.kodSklKUP = textKodSklKUP.Text.Trim();
            k.sklProcPodatku = textSklProcPodatku.Text.Trim(); k.kodSklPodatku = textKodSklPodatku.Text.Trim();
            // Both values are checked after trimming, so spaces alone count as empty. Nothing is
            // saved and new-entry mode stays on.
            if (k.kodPrzych.Length == 0 || k.nazwa.Length == 0)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP003("rodzaj przychodu (kod i nazwa)"));
                return;
            }
            // Needed only for new rows, because an existing row's code field is read-only.
            if (nowy && KPSlRodzPrzy.CzyIstnieje(k.kodPrzych))
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP003("rodzaj przychodu o kodzie " + k.kodPrzych + " już jest"));
                return;
            }
            if (nowy) cntrl.DodajInt(k); else cntrl.ModyfikujInt(k);
            Odswiez(k.kodPrzych);
        }

        private void Usun()
        {
            KPSlRodzPrzy k = Biezacy();
            if (k == null) return;
            if (!cntrl.CheckDelete(k))
            {
                // The controller refuses deletion while the type still has salary components. Only
                // a message is shown.
                OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP003("rodzaj przychodu " + k.kodPrzych + " ma składniki płac"));
                return;
            }
            cntrl.Usun(k);
            Odswiez(null);
        }

        private void Odswiez(string kod)
        {
            cntrl.GetData(ds);
            // After reload the saved code is looked up again. If it is absent, or kod is null
            // after a delete, the binding source keeps whatever position it has.
            if (kod != null) { int p = bs.Find("KodPrzych", kod); if (p >= 0) bs.Position = p; }
            Pokaz();
        }

        private void Wybierz()
        {
            Wybrany = Biezacy();
            // With no current row the dialog stays open.
            if (Wybrany == null) return;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>Okno w trybie szukania, ustawione na kodzie kontrolera (KodPrzych); zwraca rodzaj albo null.</summary>
        public KPSlRodzPrzy Szukaj(IWin32Window oknoRodzica)
        {
            buttonOK.Visible = true;
            // Starts on the controller's current code when that code is found in the table.
            if (!string.IsNullOrEmpty(cntrl.KodPrzych)) { int p = bs.Find("KodPrzych", cntrl.KodPrzych); if (p >= 0) bs.Position = p; }
            // Only OK returns the selection; Zamknij or Esc gives null.
            return ShowDialog(oknoRodzica) == DialogResult.OK ? Wybrany : null;
        }
    }
}
