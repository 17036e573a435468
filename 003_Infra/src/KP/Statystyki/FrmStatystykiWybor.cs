// Okna wyboru naliczeń statystyk zatrudnienia (brakowały w części; otwierane z CntrlKPStatystyki:
// StatystykiDzienne, StatystykiSredniomiesieczne(Imienne), StatystykiPunktowe): wykaz naliczeń okresu
// firmy z przyciskami nowego naliczenia, przeliczenia, usunięcia i pokazania statystyki.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Statystyki.DataSety;

namespace Infra.KP.Statystyki
{
    /// <summary>Wspólny układ okien: siatka naliczeń i przyciski akcji.</summary>
    public abstract class FrmStatystykiWybor : Form
    {
        /// <summary>
        /// Kept for subclasses; the form's own code does not read it.
        /// </summary>
        protected readonly Uprawnienia upr;
        /// <summary>
        /// Every load, computation, deletion and display is delegated to this controller.
        /// </summary>
        protected readonly CntrlKPStatystyki cntrl;
        protected readonly string sySlow;
        protected readonly DataGridView dgNaliczenia = new DataGridView();
        private readonly FlowLayoutPanel przyciski = new FlowLayoutPanel();

        /// <summary>
        /// Load runs Odswiez, so data is bound before the first display. Shown runs UstawKolumny
        /// after the grid has generated columns from the bound table, since column widths can only
        /// be measured once rows exist.
        /// </summary>
        protected FrmStatystykiWybor(Uprawnienia upr, CntrlKPStatystyki cntrl, string sySlow, string tytul)
        {
            this.upr = upr;
            this.cntrl = cntrl;
            this.sySlow = sySlow;
            Text = tytul;
            dgNaliczenia.Dock = DockStyle.Fill;
            dgNaliczenia.ReadOnly = true;
            dgNaliczenia.AllowUserToAddRows = false;
            dgNaliczenia.AllowUserToDeleteRows = false;
            dgNaliczenia.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgNaliczenia.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            przyciski.Dock = DockStyle.Right;
            przyciski.FlowDirection = FlowDirection.TopDown;
            przyciski.Width = 120;
            Controls.Add(dgNaliczenia);
            Controls.Add(przyciski);
            ClientSize = new Size(900, 320);
            StartPosition = FormStartPosition.CenterParent;
            Load += delegate { Odswiez(); };
            Shown += delegate { UstawKolumny(); };
        }

        /// <summary>
        /// Maps bound column names to header texts. Columns not listed keep the header the grid
        /// generated.
        /// </summary>
        private static readonly Dictionary<string, string> Naglowki = new Dictionary<string, string> {
            { "SySlow", "Słownik" }, { "DataStanu", "Stan na dzień" }, { "LpNaliczenia", "Nr naliczenia" }, { "Miesiac", "Miesiąc" },
            { "OkresO", "Okres" }, { "Oper", "Operator" }, { "DataCzas", "Data naliczenia" } };

        /// <summary>
        /// Each button remembers the current row, runs the action, reloads the data, re-fits the
        /// columns and selects the remembered row again. The same index is used, so after a
        /// deletion it may point at the next row.
        /// </summary>
        protected void Przycisk(string tekst, Action akcja)
        {
            Button b = new Button { Text = tekst, Width = 110 };
            b.Click += delegate {
                // -1 marks no current row, so the selection is not restored.
                int wiersz = dgNaliczenia.CurrentRow == null ? -1 : dgNaliczenia.CurrentRow.Index;
                akcja();
                Odswiez();
                UstawKolumny();
                // Po odczycie naliczeń na nowo wybrany zostaje wiersz wybrany przed akcją.
                if (wiersz >= 0 && wiersz < dgNaliczenia.Rows.Count)
                    dgNaliczenia.CurrentCell = dgNaliczenia.Rows[wiersz].Cells[0];
            };
            przyciski.Controls.Add(b);
        }

        private void UstawKolumny()
        {
            foreach (DataGridViewColumn k in dgNaliczenia.Columns) {
                // Width only grows: it is the largest of the current width and each row's
                // preferred cell width, so text never gets cut. Columns are not narrowed when
                // content shrinks.
                k.HeaderText = Naglowki.ContainsKey(k.DataPropertyName) ? Naglowki[k.DataPropertyName] : k.HeaderText;
                foreach (DataGridViewRow w in dgNaliczenia.Rows)
                    k.Width = Math.Max(k.Width, w.Cells[k.Index].PreferredSize.Width);
            }
        }

        /// <summary>
        /// Reloads the subclass dataset from the controller; it is called on Load and after every
        /// button action.
        /// </summary>
        protected abstract void Odswiez();

        /// <summary>Wartość kolumny w zaznaczonych wierszach siatki (w kolejności wierszy).</summary>
        protected List<T> Zaznaczone<T>(string kolumna)
        {
            // Collects values in grid row order. The cast unboxes the cell, so T must match the
            // column type exactly, for example DateTime for DataStanu or int for LpNaliczenia.
            // Each row must be bound to a DataRowView.
            List<T> wynik = new List<T>();
            foreach (DataGridViewRow w in dgNaliczenia.Rows)
                if (w.Selected)
                    wynik.Add((T)((System.Data.DataRowView)w.DataBoundItem).Row[kolumna]);
            return wynik;
        }
    }

    /// <summary>Naliczenia stanów dziennych.</summary>
    public class FrmStatystykiDzienneWybor : FrmStatystykiWybor
    {
        /// <summary>
        /// Protected so the point-selection form reuses the same dataset and binding.
        /// </summary>
        protected readonly DSKPStArchD ds = new DSKPStArchD();

        /// <summary>
        /// The public constructor adds the four buttons. The protected one adds none, so
        /// FrmStatystykiPunktoweWybor gets only its own buttons.
        /// </summary>
        public FrmStatystykiDzienneWybor(Uprawnienia upr, CntrlKPStatystyki cntrl, string sySlow)
            : this(upr, cntrl, sySlow, "Statystyki zatrudnienia - stany dzienne")
        {
            Przycisk("&Nowe naliczenie", () => cntrl.NoweNaliczenieDzienneWyborDaty(sySlow));
            // Each selected day is recomputed in turn; with no selection nothing is called.
            Przycisk("&Przelicz", () => Zaznaczone<DateTime>("DataStanu").ForEach(d => cntrl.PrzeliczNaliczenieDzienne(sySlow, d)));
            Przycisk("&Usuń", () => Zaznaczone<DateTime>("DataStanu").ForEach(d => cntrl.UsunNaliczenieDzienne(sySlow, d)));
            Przycisk("P&okaż", () => Zaznaczone<DateTime>("DataStanu").ForEach(d => cntrl.PokazStatystykiDzienne(sySlow, d, this)));
        }

        protected FrmStatystykiDzienneWybor(Uprawnienia upr, CntrlKPStatystyki cntrl, string sySlow, string tytul) : base(upr, cntrl, sySlow, tytul)
        {
            // Binding happens in the protected constructor, so both the daily and the point forms
            // show KPStArchD headers.
            dgNaliczenia.DataSource = ds.KPStArchD;
        }

        protected override void Odswiez()
        {
            // Fills ds for this SySlow; the grid shows it through the binding.
            cntrl.DajNaliczeniaDzienne(ds, sySlow);
        }
    }

    /// <summary>Stany punktowe: statystyka średnia z zaznaczonych dni (brakujące naliczenia liczy się przy pokazaniu).</summary>
    public class FrmStatystykiPunktoweWybor : FrmStatystykiDzienneWybor
    {
        /// <summary>
        /// Reuses the daily binding and Odswiez but offers only adding a day and showing the
        /// combined statistics.
        /// </summary>
        public FrmStatystykiPunktoweWybor(Uprawnienia upr, CntrlKPStatystyki cntrl, string sySlow)
            : base(upr, cntrl, sySlow, "Statystyki zatrudnienia - stany punktowe")
        {
            // Several days can be selected because the statistics here are built from more than
            // one measurement day.
            dgNaliczenia.MultiSelect = true;
            Przycisk("&Nowe naliczenie", () => cntrl.NoweNaliczenieDzienneWyborDaty(sySlow));
            Przycisk("P&okaż", () => {
                List<DateTime> daty = Zaznaczone<DateTime>("DataStanu");
                // With fewer than two days, only a warning appears and the controller is not
                // called.
                if (daty.Count < 2)
                    MessageBox.Show(this, "Zaznacz co najmniej dwa dni pomiaru", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    cntrl.PokazStatystykiPunktowe(sySlow, daty.ToArray(), this);
            });
        }
    }

    /// <summary>Naliczenia stanów średniomiesięcznych (także imiennych - wg CntrlKPStatystyki.imiennie).</summary>
    public class FrmStatystykiMiesieczneWybor : FrmStatystykiWybor
    {
        /// <summary>
        /// The monthly headers keyed by LpNaliczenia; the buttons pass that key to the controller.
        /// </summary>
        private readonly DSKPStArchS ds = new DSKPStArchS();

        /// <summary>
        /// cntrl.imiennie is read once here, so the title does not follow later changes of the
        /// flag.
        /// </summary>
        public FrmStatystykiMiesieczneWybor(Uprawnienia upr, CntrlKPStatystyki cntrl, string sySlow)
            : base(upr, cntrl, sySlow, "Statystyki zatrudnienia - stany średnie" + (cntrl.imiennie ? " imienne" : ""))
        {
            dgNaliczenia.DataSource = ds.KPStArchS;
            Przycisk("&Nowe naliczenie", () => cntrl.NoweNaliczenieMiesieczneWyborDaty(sySlow));
            // Each selected month is recomputed by its LpNaliczenia key.
            Przycisk("&Przelicz", () => Zaznaczone<int>("LpNaliczenia").ForEach(lp => cntrl.PrzeliczNaliczenieMiesieczne(sySlow, lp)));
            Przycisk("&Usuń", () => Zaznaczone<int>("LpNaliczenia").ForEach(lp => cntrl.UsunNaliczenieMiesieczne(sySlow, lp)));
            Przycisk("P&okaż", () => Zaznaczone<int>("LpNaliczenia").ForEach(lp => cntrl.PokazStatystykiMiesieczne(sySlow, lp, this)));
        }

        protected override void Odswiez()
        {
            // Fills ds with the monthly headers of this SySlow.
            cntrl.DajNaliczeniaSrednie(ds, sySlow);
        }
    }
}
