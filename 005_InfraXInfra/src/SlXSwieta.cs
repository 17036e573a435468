// Okno słownika świąt (CtrlXSwieta.WywolanieSlXSwietaPelnaObsluga, WywolanieSlownikPelnaObsluga i
// WywolanieSlownikPomoc*): brakowało go w części. Siatka świąt roku z KPKALENDDataSet kontrolera; w pełnej
// obsłudze Dopisz / Zmień (okno SlXSwietaDopisz), Usuń i Generuj (święta stałe z roku poprzedniego i ruchome
// wg daty Wielkanocy, CtrlXSwieta.XSWIETAGenerujStaleRuchome); w trybie pomocy OK (albo dwuklik) zwraca
// wskazane święto.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra
{
    /// <summary>
    /// Implements IObslugaWOkresieWywolaniaInfraMenu so the menu can open it through
    /// WywolanieInfraMenu. One class serves both full maintenance and selection; Przygotuj chooses
    /// the mode from ctrl.TrybPracySlownika.
    /// </summary>
    public class SlXSwieta : Form, IObslugaWOkresieWywolaniaInfraMenu
    {
        private readonly CtrlXSwieta ctrl;
        private readonly BindingSource bs = new BindingSource();
        private DataGridView grid;
        private NumericUpDown numRok;
        private Button buttonDopisz, buttonZmien, buttonUsun, buttonGeneruj, buttonOK, buttonZamknij;
        /// <summary>
        /// Holds the holiday picked with OK or a double-click. Every Przygotuj resets it to null,
        /// so Szukaj returns null when the window is closed without a choice.
        /// </summary>
        private XSwieta wybrane;

        private SlXSwieta(CtrlXSwieta ctrl)
        {
            this.ctrl = ctrl;
            InitializeComponent();
        }

        /// <summary>Okno kontrolera: siatka związana z tabelą XSwieta jego zbioru danych.</summary>
        public static SlXSwieta InitSlownik(CtrlXSwieta ctrl)
        {
            return new SlXSwieta(ctrl);
        }

        /// <summary>
        /// The whole layout is built in code. A change of year refilters the grid at once. A
        /// double-click selects the row when OK is visible and otherwise opens it for change.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Text = "Słownik świąt";
            ClientSize = new Size(560, 400);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "Rok", Location = new Point(8, 11), AutoSize = true });
            numRok = new NumericUpDown { Name = "numRok", Location = new Point(48, 8), Size = new Size(70, 20), Minimum = 1753, Maximum = 9998 };
            numRok.ValueChanged += (s, e) => Filtruj();
            Controls.Add(numRok);
            grid = new DataGridView { Name = "grid", Location = new Point(8, 36), Size = new Size(544, 316), ReadOnly = true, AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
            grid.DoubleClick += (s, e) => { if (buttonOK.Visible) Wybierz(); else Edytuj(TrybPracyDopiszModyfikujEnum.Modyfikuj); };
            // Mono tworzy kolumny na nowo, gdy okno się pokazuje: nagłówki i widoczność po każdym związaniu.
            grid.DataBindingComplete += delegate
            {
                foreach (DataGridViewColumn c in grid.Columns)
                    c.Visible = c.Name == "DataDD" || c.Name == "NazwaSwieta" || c.Name == "RodzajSwieta" || c.Name == "ObnizaWymCZP";
                foreach (string[] n in new[] { new[] { "DataDD", "Data" }, new[] { "NazwaSwieta", "Nazwa święta" }, new[] { "RodzajSwieta", "Rodzaj święta" }, new[] { "ObnizaWymCZP", "Obniża wymiar" } }) grid.Columns[n[0]].HeaderText = n[1];
            };
            // Rodzaj święta opisem z listy rodzajów (RodzajSwietaList), jak w oknie dopisania, nie symbolem.
            grid.CellFormatting += (s, e) => { if (grid.Columns[e.ColumnIndex].Name == "RodzajSwieta") foreach (RodzajSwieta r in new RodzajSwietaList()) if (r.Symbol.ToString() == Convert.ToString(e.Value)) e.Value = r.Opis; };
            Controls.Add(grid);
            buttonDopisz = Przycisk("Dopisz", 8, (s, e) => Edytuj(TrybPracyDopiszModyfikujEnum.Dopisz));
            buttonZmien = Przycisk("Zmień", 96, (s, e) => Edytuj(TrybPracyDopiszModyfikujEnum.Modyfikuj));
            buttonUsun = Przycisk("Usuń", 184, (s, e) => Usun());
            buttonGeneruj = Przycisk("Generuj", 272, (s, e) => Generuj());
            buttonOK = Przycisk("OK", 380, (s, e) => Wybierz());
            buttonZamknij = Przycisk("Zamknij", 468, (s, e) => Close());
            CancelButton = buttonZamknij;
            ResumeLayout(false);
            PerformLayout();
        }

        private Button Przycisk(string tekst, int x, EventHandler klik)
        {
            // The name is "button" plus the caption, for example "buttonDopisz". Every button sits
            // at y=364, anchored bottom-left, so the buttons follow the window's lower edge when
            // it is resized.
            Button b = new Button { Name = "button" + tekst, Text = tekst, Location = new Point(x, 364), Size = new Size(84, 26), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            b.Click += klik;
            Controls.Add(b);
            return b;
        }

        /// <summary>Wiąże siatkę z tabelą świąt kontrolera (po wczytaniu danych zbiór może być nowy), pokazuje rok rok.</summary>
        private void Przygotuj(int rok, bool blokowanieZmianyRoku)
        {
            // The DataSet is read from the controller again on every call, because reloading can
            // replace it with a new object.
            bs.DataSource = ctrl.RefKPKALENDDataSet;
            bs.DataMember = ctrl.RefKPKALENDDataSet.XSwieta.TableName;
            bs.Sort = "DataDD";
            grid.DataSource = bs;
            // The year is clamped into the spinner's 1753..9998 range, so a value such as 0 or
            // 10000 does not make Value throw. The cap also keeps Rok+1 in Filtruj a valid year.
            numRok.Value = Math.Max(numRok.Minimum, Math.Min(numRok.Maximum, rok));
            numRok.Enabled = !blokowanieZmianyRoku;
            Filtruj();
            // The edit buttons appear in every mode except Pomoc. OK appears in Pomoc and in
            // PelnaObslugaBezWyboru, where the double-click also selects instead of editing.
            bool edycja = ctrl.TrybPracySlownika != TrybPracySlownikaEnum.Pomoc;
            buttonDopisz.Visible = buttonZmien.Visible = buttonUsun.Visible = buttonGeneruj.Visible = edycja;
            buttonOK.Visible = ctrl.TrybPracySlownika == TrybPracySlownikaEnum.Pomoc || ctrl.TrybPracySlownika == TrybPracySlownikaEnum.PelnaObslugaBezWyboru;
            wybrane = null;
        }

        private int Rok { get { return (int)numRok.Value; } }

        private void Filtruj()
        {
            // Uses the DataView date literal: invariant MM/dd/yyyy between # signs. For 2024 the
            // filter keeps DataDD from 01/01/2024 up to, but not including, 01/01/2025.
            bs.Filter = "DataDD >= #" + new DateTime(Rok, 1, 1).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture)
                + "# AND DataDD < #" + new DateTime(Rok + 1, 1, 1).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture) + "#";
        }

        /// <summary>Okno z menu: rok okresObrachunkowy (0 - rok bieżący).</summary>
        public void WywolanieInfraMenu(int okresObrachunkowy, IWin32Window oknoRodzica)
        {
            // A period of 0 or less means the current calendar year; the year can still be changed
            // in the window.
            OtworzOknoPelnaObsluga(okresObrachunkowy > 0 ? okresObrachunkowy : DateTime.Now.Year, false, oknoRodzica);
        }

        public void OtworzOknoPelnaObsluga(int rok, bool blokowaniezmianyroku, IWin32Window oknoRodzica)
        {
            Przygotuj(rok, blokowaniezmianyroku);
            ShowDialog(oknoRodzica);
        }

        /// <summary>Okno pomocy: zwraca święto wybrane OK albo null.</summary>
        public XSwieta Szukaj(int rok, IWin32Window oknoRodzica)
        {
            Przygotuj(rok, false);
            ShowDialog(oknoRodzica);
            return wybrane;
        }

        private XSwieta Biezace()
        {
            DataRowView v = bs.Current as DataRowView;
            return v == null ? null : XSwieta.DataRow2XSwieta(v.Row);
        }

        private void Edytuj(TrybPracyDopiszModyfikujEnum tryb)
        {
            // A new holiday is dated on today's month and day in the year shown, and starts as a
            // fixed holiday with empty texts.
            XSwieta s = tryb == TrybPracyDopiszModyfikujEnum.Dopisz
                ? new XSwieta(new DateTime(Rok, DateTime.Today.Month, DateTime.Today.Day), "", RodzajSwieta.Stale.Symbol, true, true, true, "", DateTime.Now)
                : Biezace();
            using (SlXSwietaDopisz okno = new SlXSwietaDopisz(ctrl))
                okno.OtworzDoEdycji(s, tryb, this);
            Filtruj();
            // dopisane święto staje się wierszem wskazanym: Zmień i Usuń działają na nim
            int zapisane = tryb == TrybPracyDopiszModyfikujEnum.Dopisz ? bs.Find("DataDD", s.dataDD) : -1;
            // Find returns -1 when the date is not in the filtered view, for example when the
            // holiday was saved under another year. In that case the position stays where it was.
            if (zapisane >= 0) bs.Position = zapisane;
        }

        private void Usun()
        {
            XSwieta s = Biezace();
            // Nothing is deleted when there is no current row or the user does not answer Yes.
            if (s == null || OknaDialogowe.Usunac(this) != DialogResult.Yes) return;
            ctrl.UsuniecieZapisu(s, this);
        }

        private void Generuj()
        {
            if (!ctrl.XSWIETAGenerujStaleRuchome(Rok))
                OknaDialogowe.AsteriskSzablon("Generowanie świąt nie powiodło się", Text, this);
            // The window that completes the moving holiday dates opens whatever the generation
            // result. The data is then reloaded and rebound, and !numRok.Enabled carries the year
            // lock over.
            ctrl.WywolanieTabXSwietaROB_UzupDatySwiat(this, Rok);
            ctrl.WczytanieDanychDataSet();
            Przygotuj(Rok, !numRok.Enabled);
        }

        private void Wybierz()
        {
            // With no current row, OK closes the window and leaves null as the result.
            wybrane = Biezace();
            Close();
        }
    }
}
