// Okno słownika rodzajów stażu (CtrlKPSlStaz.WywolanieSlownikPelnaObsluga i WywolanieSlownikPomoc*):
// brakowało go w części. Siatka rodzajów stażu z KPSLSTAZDataSet kontrolera i pola edycji wskazanego
// rodzaju (nazwa, jednostka wymiaru, liczenie kalendarzowe); w pełnej obsłudze Nowy / Zapisz / Usuń
// (przez kontroler, z zapisem do bazy) i Tabele wymiarów (okno SlKPStazWymiary), w trybie pomocy OK (albo dwuklik) zwraca wskazany rodzaj.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKPSlowniki
{
    /// <summary>
    /// One instance serves both editing and lookup; Przygotuj sets the bindings and buttons before
    /// each showing.
    /// </summary>
    public class SlKPStazNaglowki : Form, IObslugaWywolaniaInfraMenu
    {
        private readonly CtrlKPSlStaz ctrl;
        private readonly BindingSource bs = new BindingSource();
        private DataGridView grid;
        private TextBox textNazwaSkr;
        private ComboBox comboJednostka;
        private CheckBox checkKalendarzowo;
        private Button buttonNowy, buttonZapisz, buttonUsun, buttonTabele, buttonOK, buttonZamknij;
        /// <summary>
        /// Row chosen with OK or double-click; Przygotuj resets it, so Szukaj returns null when the
        /// dialog closes without a choice.
        /// </summary>
        private KPStazNaglowki wybrany;
        /// <summary>
        /// Set by Nowy and cleared by every Pokaz, including the one run on each CurrentChanged, so
        /// moving in the grid abandons a new entry.
        /// </summary>
        private bool nowy;

        private SlKPStazNaglowki(CtrlKPSlStaz ctrl)
        {
            this.ctrl = ctrl;
            InitializeComponent();
        }

        /// <summary>Okno kontrolera: siatka związana z tabelą rodzajów stażu jego zbioru danych.</summary>
        public static SlKPStazNaglowki InitSlownik(CtrlKPSlStaz ctrl)
        {
            return new SlKPStazNaglowki(ctrl);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Text = "Słownik rodzajów stażu";
            ClientSize = new Size(600, 400);
            StartPosition = FormStartPosition.CenterParent;
            grid = new DataGridView { Name = "grid", Location = new Point(8, 8), Size = new Size(584, 260), ReadOnly = true, AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
            grid.DoubleClick += (s, e) => { if (buttonOK.Visible) Wybierz(); };
            // Mono tworzy kolumny na nowo, gdy okno się pokazuje: widoczność i nagłówki (etykiety pól) po każdym związaniu.
            grid.DataBindingComplete += delegate
            {
                foreach (DataGridViewColumn c in grid.Columns)
                    c.Visible = c.Name == "RodzStazu" || c.Name == "NazwaSkr" || c.Name == "_WymiarOpis" || c.Name == "Kalendarzowo";
                foreach (string[] n in new[] { new[] { "RodzStazu", "Rodzaj stażu" }, new[] { "NazwaSkr", "Nazwa" }, new[] { "_WymiarOpis", "Jednostka wymiaru" }, new[] { "Kalendarzowo", "Liczony kalendarzowo" } }) grid.Columns[n[0]].HeaderText = n[1];
            };
            Controls.Add(grid);
            Controls.Add(new Label { Text = "Nazwa", Location = new Point(8, 282), AutoSize = true, Anchor = AnchorStyles.Bottom | AnchorStyles.Left });
            textNazwaSkr = new TextBox { Name = "textNazwaSkr", Location = new Point(130, 279), Size = new Size(300, 20), MaxLength = 50, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            Controls.Add(textNazwaSkr);
            Controls.Add(new Label { Text = "Jednostka wymiaru", Location = new Point(8, 308), AutoSize = true, Anchor = AnchorStyles.Bottom | AnchorStyles.Left });
            comboJednostka = new ComboBox { Name = "comboJednostka", Location = new Point(130, 305), Size = new Size(160, 21), DropDownStyle = ComboBoxStyle.DropDownList,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Left, DataSource = new JednostkaWymiaruStazuList(), ValueMember = "Symbol", DisplayMember = "Opis" };
            Controls.Add(comboJednostka);
            checkKalendarzowo = new CheckBox { Name = "checkKalendarzowo", Text = "Liczony kalendarzowo", Location = new Point(130, 332), AutoSize = true, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            Controls.Add(checkKalendarzowo);
            buttonNowy = Przycisk("Nowy", 8, (s, e) => Nowy());
            buttonZapisz = Przycisk("Zapisz", 96, (s, e) => Zapisz());
            buttonUsun = Przycisk("Usuń", 184, (s, e) => Usun());
            buttonTabele = Przycisk("Tabele", 272, (s, e) => Tabele());
            buttonTabele.Text = "Tabele wymiarów";
            buttonTabele.Width = 140;
            buttonOK = Przycisk("OK", 420, (s, e) => Wybierz());
            buttonZamknij = Przycisk("Zamknij", 508, (s, e) => Close());
            CancelButton = buttonZamknij;
            bs.CurrentChanged += (s, e) => Pokaz(Biezacy());
            ResumeLayout(false);
            PerformLayout();
        }

        private Button Przycisk(string tekst, int x, EventHandler klik)
        {
            Button b = new Button { Name = "button" + tekst, Text = tekst, Location = new Point(x, 364), Size = new Size(84, 26), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            b.Click += klik;
            Controls.Add(b);
            return b;
        }

        /// <summary>Wiąże siatkę z tabelą kontrolera (po wczytaniu danych zbiór może być nowy) i ustawia przyciski trybu.</summary>
        private void Przygotuj(int? rodzStazu)
        {
            // Rebinds on every showing because the controller's dataset may have been replaced by
            // a reload; sorting by RodzStazu fixes the order Find positions refer to.
            bs.DataSource = ctrl.RefKPSLSTAZDataSet;
            bs.DataMember = ctrl.RefKPSLSTAZDataSet.KPStazNaglowki.TableName;
            bs.Sort = "RodzStazu";
            grid.DataSource = bs;
            if (rodzStazu.HasValue)
                bs.Position = Math.Max(0, bs.Find("RodzStazu", rodzStazu.Value));
            bool edycja = ctrl.TrybPracySlownika != TrybPracySlownikaEnum.Pomoc;
            buttonNowy.Visible = buttonZapisz.Visible = buttonUsun.Visible = buttonTabele.Visible = edycja;
            // In full modes other than PelnaObslugaBezWyboru, OK is hidden, and double-click does
            // nothing since it checks buttonOK.Visible.
            buttonOK.Visible = !edycja || ctrl.TrybPracySlownika == TrybPracySlownikaEnum.PelnaObslugaBezWyboru;
            wybrany = null;
            nowy = false;
            // Fills the fields for the current row whether or not binding raised CurrentChanged.
            Pokaz(Biezacy());
        }

        public void WywolanieInfraMenu(IWin32Window oknoRodzica)
        {
            Przygotuj(null);
            ShowDialog(oknoRodzica);
        }

        /// <summary>Okno pomocy ustawione na rodzaju rodzStazu: zwraca rodzaj wybrany OK albo null.</summary>
        public KPStazNaglowki Szukaj(IWin32Window oknoRodzica, int? rodzStazu)
        {
            Przygotuj(rodzStazu);
            ShowDialog(oknoRodzica);
            // Runs after the modal dialog closes; Zamknij or Escape leave null.
            return wybrany;
        }

        private KPStazNaglowki Biezacy()
        {
            DataRowView v = bs.Current as DataRowView;
            return v == null ? null : KPStazNaglowki.DataRow2KPStazNaglowki(v.Row);
        }

        private void Pokaz(KPStazNaglowki k)
        {
            nowy = false;
            textNazwaSkr.Text = k == null ? "" : k.nazwaSkr;
            // An empty unit symbol, like no row at all, shows Lata.
            comboJednostka.SelectedValue = k == null || k.syJeWymiaru == "" ? JednostkaWymiaruStazu.Lata.Symbol : k.syJeWymiaru;
            checkKalendarzowo.Checked = k != null && k.kalendarzowo;
        }

        private void Nowy()
        {
            // Pokaz clears nowy, so the flag has to be set after it.
            Pokaz(null);
            nowy = true;
            textNazwaSkr.Focus();
        }

        private void Zapisz()
        {
            KPStazNaglowki k = nowy ? new KPStazNaglowki() : Biezacy();
            // With an empty grid there is no current row, so a new record is created anyway.
            if (k == null) k = new KPStazNaglowki();
            k.nazwaSkr = textNazwaSkr.Text.Trim();
            if (k.nazwaSkr.Length == 0)
            {
                OknaDialogowe.AsteriskSzablon(XKP.KomunikatyXINFRA.XKP.XKP008("NAZWA RODZAJU STAŻU"), Text, this);
                return;
            }
            k.syJeWymiaru = Convert.ToString(comboJednostka.SelectedValue);
            k.kalendarzowo = checkKalendarzowo.Checked;
            // The database is written first; only after success does the dataset change, so a
            // failed save leaves the grid as it was.
            if (!ctrl.ZapisanieDanychDoBazy(k))
            {
                OknaDialogowe.AsteriskSzablon(XKP.KomunikatyXINFRA.XKP.XKP020("RODZAJ STAŻU"), Text, this);
                return;
            }
            ctrl.ZapamietanieDanychDataSet(k);
            nowy = false;
            // Puts the grid on the saved record by its RodzStazu.
            bs.Position = bs.Find("RodzStazu", k.rodzStazu);
        }

        private void Usun()
        {
            KPStazNaglowki k = Biezacy();
            if (k == null || OknaDialogowe.Usunac(this) != DialogResult.Yes) return;
            ctrl.UsuniecieZapisu(k, this);
        }

        /// <summary>Tabele wymiarów stażu wskazanego (zapisanego) rodzaju.</summary>
        private void Tabele()
        {
            KPStazNaglowki k = Biezacy();
            // While nowy is set, the grid's current row is not the one being edited, so tables are
            // refused.
            if (k == null || nowy)
            {
                OknaDialogowe.AsteriskSzablon(XKP.KomunikatyXINFRA.XKP.XKP008("RODZAJ STAŻU"), Text, this);
                return;
            }
            // The tables dialog uses the same controller and is disposed when closed.
            using (SlKPStazWymiary okno = new SlKPStazWymiary(ctrl, k.rodzStazu, k.nazwaSkr))
                okno.ShowDialog(this);
        }

        private void Wybierz()
        {
            // No DialogResult is set; callers read wybrany instead.
            wybrany = Biezacy();
            Close();
        }
    }
}
