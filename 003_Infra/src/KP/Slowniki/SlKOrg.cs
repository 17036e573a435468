// Okno słownika komórek organizacyjnych (CtrlKPSlKOrg.WywolanieSlKOrgPelnaObsluga i WywolanieSlKOrgPomoc*):
// brakowało go w częściach. Siatka komórek obszaru słownika z KPSTORGDataSet kontrolera i pola edycji
// wskazanej komórki; w pełnej obsłudze Nowa / Zapisz / Usuń (przez kontroler, z zapisem do bazy), w trybie
// pomocy OK (albo dwuklik) zwraca wskazaną komórkę.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// Built only through InitSlKOrg. Binding waits for Load. WywolanieInfraMenu opens it for full
    /// editing with OK hidden, and Szukaj opens it as a picker with OK shown; the grid double-click
    /// picks only when OK is visible.
    /// </summary>
    public class SlKOrg : Form, IObslugaWOkresieWywolaniaInfraMenu
    {
        private readonly CtrlKPSlKOrg ctrl;
        private readonly BindingSource bs = new BindingSource();
        private DataGridView grid;
        private TextBox textKod, textNazwa, textNazwaSkr, textLokalizacja;
        private Button buttonNowa, buttonZapisz, buttonUsun, buttonOK, buttonZamknij;

        /// <summary>Komórka wybrana w trybie pomocy (OK).</summary>
        public KPSlKOrg Wybrana { get; private set; }

        private SlKOrg(CtrlKPSlKOrg ctrl)
        {
            this.ctrl = ctrl;
            InitializeComponent();
        }

        /// <summary>Okno kontrolera: siatka związana z tabelą komórek jego zbioru danych.</summary>
        public static SlKOrg InitSlKOrg(CtrlKPSlKOrg ctrl)
        {
            return new SlKOrg(ctrl);
        }

        /// <summary>
        /// All bottom controls are anchored to the bottom-left, so resizing grows only the grid.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Text = "Słownik komórek organizacyjnych";
            ClientSize = new Size(640, 420);
            StartPosition = FormStartPosition.CenterParent;
            grid = new DataGridView { Location = new Point(8, 8), Size = new Size(624, 260), ReadOnly = true, AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
            grid.DoubleClick += (s, e) => { if (buttonOK.Visible) Wybierz(); };
            Controls.Add(grid);
            string[] etykiety = { "Kod", "Nazwa", "Nazwa skrócona", "Lokalizacja" }, kolumny = { "Kod", "Nazwa", "NazwaSkr", "Lokalizacja" };
            // widoczne pola i nagłówki (etykiety pól)
            Infra.Formy.SiatkaDanych.PokazujKolumny(grid, kolumny, etykiety);
            TextBox[] pola = { textKod = new TextBox(), textNazwa = new TextBox(), textNazwaSkr = new TextBox(), textLokalizacja = new TextBox() };
            int[] dlugosci = { 7, 100, 35, 100 };
            for (int i = 0; i < pola.Length; i++)
            {
                Controls.Add(new Label { Text = etykiety[i], Location = new Point(8, 280 + i * 26), AutoSize = true, Anchor = AnchorStyles.Bottom | AnchorStyles.Left });
                pola[i].Name = "text" + etykiety[i].Replace(" ", "");
                pola[i].Location = new Point(120, 277 + i * 26);
                pola[i].Size = new Size(i == 0 ? 100 : 400, 20);
                pola[i].MaxLength = dlugosci[i];
                pola[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                Controls.Add(pola[i]);
            }
            buttonNowa = Przycisk("Nowa", 8, (s, e) => Nowa());
            buttonZapisz = Przycisk("Zapisz", 96, (s, e) => Zapisz());
            buttonUsun = Przycisk("Usuń", 184, (s, e) => Usun());
            buttonOK = Przycisk("OK", 460, (s, e) => Wybierz());
            buttonZamknij = Przycisk("Zamknij", 548, (s, e) => Close());
            CancelButton = buttonZamknij;
            Load += (s, e) => Zwiaz();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Every button sits on one line at y 386, and its x comes from the caller.
        /// </summary>
        private Button Przycisk(string tekst, int x, EventHandler klik)
        {
            Button b = new Button { Text = tekst, Location = new Point(x, 386), Size = new Size(84, 26), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            b.Click += klik;
            Controls.Add(b);
            return b;
        }

        /// <summary>
        /// Runs on Load, so the controller's KPSTORGDataSet is read when the window opens. Update
        /// mode Never keeps typing in the boxes out of the bound row; changes reach the data only
        /// through Zapisz. Null values show as empty.
        /// </summary>
        private void Zwiaz()
        {
            bs.DataSource = ctrl.KPSTORGDataSet;
            bs.DataMember = ctrl.KPSTORGDataSet.KPSlKOrg.TableName;
            bs.Sort = "Kod";
            grid.DataSource = bs;
            TextBox[] pola = { textKod, textNazwa, textNazwaSkr, textLokalizacja };
            string[] kolumny = { "Kod", "Nazwa", "NazwaSkr", "Lokalizacja" };
            for (int i = 0; i < pola.Length; i++)
            {
                pola[i].DataBindings.Clear();
                pola[i].DataBindings.Add("Text", bs, kolumny[i], true, DataSourceUpdateMode.Never, "");
            }
            // Every mode except TylkoFunkcjePomocnicze allows editing. The code box is made
            // read-only here in both cases; only Nowa unlocks it.
            bool edycja = ctrl.TrybPracySlownika != TrybPracySlownikaEnum.TylkoFunkcjePomocnicze;
            buttonNowa.Visible = buttonZapisz.Visible = buttonUsun.Visible = edycja;
            textKod.ReadOnly = true;
            textNazwa.ReadOnly = textNazwaSkr.ReadOnly = textLokalizacja.ReadOnly = !edycja;
        }

        /// <summary>Komórka z pól edycji (obszar słownika kontrolera).</summary>
        private KPSlKOrg ZPol()
        {
            // Builds a new object from the trimmed fields, the controller's SymbolSlKOrg, an empty
            // string and the current time.
            return new KPSlKOrg(ctrl.SymbolSlKOrg, textKod.Text.Trim(), textNazwa.Text.Trim(), textNazwaSkr.Text.Trim(), textLokalizacja.Text.Trim(), "", DateTime.Now);
        }

        private void Nowa()
        {
            // Suspending the binding stops the boxes from following the grid, so they can be
            // cleared for a new entry.
            bs.SuspendBinding();
            foreach (TextBox t in new[] { textKod, textNazwa, textNazwaSkr, textLokalizacja }) t.Text = "";
            textKod.ReadOnly = false;
            textKod.Focus();
        }

        /// <summary>
        /// Without Nowa the code box stays read-only, so the current code is saved with the edited
        /// fields. A failed database write returns early and leaves binding suspended with the
        /// typed values kept.
        /// </summary>
        private void Zapisz()
        {
            KPSlKOrg k = ZPol();
            if (k.kod.Length == 0 || k.nazwa.Length == 0)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP003("komórka organizacyjna (kod i nazwa)"));
                return;
            }
            if (!ctrl.ZapisanieDanychDoBazy(k)) return;
            // The dataset is updated only after the database write succeeds, and then binding
            // resumes and moves to the saved code.
            ctrl.ZapamietanieDanychDataSet(k);
            bs.ResumeBinding();
            textKod.ReadOnly = true;
            bs.Position = bs.Find("Kod", k.kod);
        }

        private void Usun()
        {
            // Does nothing when no row is current. Removal and any later refresh are left to the
            // controller.
            KPSlKOrg k = Biezaca();
            if (k == null) return;
            ctrl.UsuniecieZapisu(k, this);
        }

        private KPSlKOrg Biezaca()
        {
            // Returns null when there is no current row. Otherwise it converts the current row to
            // a KPSlKOrg.
            System.Data.DataRowView v = bs.Current as System.Data.DataRowView;
            return v == null ? null : KPSlKOrg.DataRow2KPSlKOrg(v.Row);
        }

        private void Wybierz()
        {
            // With nothing selected the window stays open and Wybrana stays null.
            Wybrana = Biezaca();
            if (Wybrana == null) return;
            DialogResult = DialogResult.OK;
            Close();
        }

        public void WywolanieInfraMenu(int okresObrachunkowy, IWin32Window oknoRodzica)
        {
            // In the full-service mode OK is hidden, which also turns off picking by double-click.
            buttonOK.Visible = false;
            ShowDialog(oknoRodzica);
        }

        /// <summary>Pokazuje okno w trybie pomocy, ustawione na komórce o kodzie; zwraca wybraną albo null.</summary>
        public KPSlKOrg Szukaj(int okresObrachunkowy, IWin32Window oknoRodzica, string kod)
        {
            // Positioning waits for Shown because rows are bound only on Load. Wybrana is cleared
            // first so that a cancelled call returns null.
            Wybrana = null;
            buttonOK.Visible = true;
            Shown += (s, e) => { if (!string.IsNullOrEmpty(kod)) { int p = bs.Find("Kod", kod); if (p >= 0) bs.Position = p; } };
            return ShowDialog(oknoRodzica) == DialogResult.OK ? Wybrana : null;
        }
    }
}
