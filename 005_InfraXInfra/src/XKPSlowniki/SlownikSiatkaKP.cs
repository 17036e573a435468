// Wspólna część brakujących okien słowników KP (składniki płac, typy składników, klucze zaliczenia,
// tablice limitów): siatka wierszy tabeli zbioru danych kontrolera (z filtrem), Usuń przez kontroler
// (i przyciski okna pochodnego) w pełnej obsłudze, OK (albo dwuklik) zwracające wskazany wiersz w trybie pomocy, Zamknij.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKPSlowniki
{
    public abstract class SlownikSiatkaKP : Form
    {
        protected readonly BindingSource bs = new BindingSource();
        protected readonly DataGridView grid;
        private readonly Button buttonUsun, buttonOK;
        private readonly System.Collections.Generic.List<Button> przyciskiEdycji = new System.Collections.Generic.List<Button>();
        /// <summary>Wiersz wybrany OK (tryb pomocy) albo null.</summary>
        protected DataRow wybrany;

        protected SlownikSiatkaKP(string tytul)
        {
            Text = tytul;
            ClientSize = new Size(640, 420);
            StartPosition = FormStartPosition.CenterParent;
            grid = new DataGridView { Name = "grid", Location = new Point(8, 8), Size = new Size(624, 366), ReadOnly = true, AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
            grid.DoubleClick += (s, e) => { if (buttonOK.Visible) Wybierz(); };
            // kolumny siatka tworzy przy wiązaniu (także ponownym, gdy okno się tworzy): wybór kolumn po każdym
            grid.DataBindingComplete += (s, e) => { foreach (DataGridViewColumn c in grid.Columns) { c.Visible = Array.IndexOf(Kolumny, c.Name) >= 0; string n; if (Naglowki.TryGetValue(c.Name, out n)) c.HeaderText = n; } };
            Controls.Add(grid);
            buttonUsun = Przycisk("Usuń", 8, (s, e) => Usun());
            buttonOK = Przycisk("OK", 460, (s, e) => Wybierz());
            Button zamknij = Przycisk("Zamknij", 548, (s, e) => Close());
            CancelButton = zamknij;
        }

        /// <summary>Przycisk pełnej obsługi (widoczny jak Usuń) na pozycji x.</summary>
        protected Button PrzyciskEdycji(string tekst, int x, EventHandler klik)
        {
            Button b = Przycisk(tekst, x, klik);
            przyciskiEdycji.Add(b);
            return b;
        }

        /// <summary>Okno dopisania / zmiany pozycji (pola kładzie Pole); pokazuje je PokazEdycje.</summary>
        protected static Form OknoEdycji(string tytul, int wysokosc)
        {
            return new Form { Text = tytul, ClientSize = new Size(360, wysokosc), FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false };
        }

        /// <summary>Pole tekstowe okna edycji z etykietą, w wierszu y.</summary>
        protected static TextBox Pole(Form f, string etykieta, string nazwa, int y, string tekst, int dlugosc, bool edycja)
        {
            f.Controls.Add(new Label { Text = etykieta, Location = new Point(8, y + 3), AutoSize = true });
            TextBox t = new TextBox { Name = nazwa, Location = new Point(120, y), Size = new Size(232, 22), Text = tekst ?? "", MaxLength = dlugosc, ReadOnly = !edycja };
            f.Controls.Add(t);
            return t;
        }

        /// <summary>Pokazuje okno edycji z OK i Anuluj; OK zamyka okno, gdy zapisz da true.</summary>
        protected void PokazEdycje(Form f, Func<bool> zapisz)
        {
            using (f)
            {
                int y = f.ClientSize.Height - 34;
                Button ok = new Button { Name = "buttonOK", Text = "OK", Location = new Point(176, y), Size = new Size(84, 26) };
                Button anuluj = new Button { Text = "Anuluj", Location = new Point(268, y), Size = new Size(84, 26), DialogResult = DialogResult.Cancel };
                ok.Click += delegate { if (zapisz()) f.DialogResult = DialogResult.OK; };
                f.Controls.AddRange(new Control[] { ok, anuluj });
                f.AcceptButton = ok;
                f.CancelButton = anuluj;
                f.ShowDialog(this);
            }
        }

        private Button Przycisk(string tekst, int x, EventHandler klik)
        {
            Button b = new Button { Name = "button" + tekst, Text = tekst, Location = new Point(x, 386), Size = new Size(84, 26), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            b.Click += klik;
            Controls.Add(b);
            return b;
        }

        /// <summary>Tabela słownika w zbiorze danych kontrolera.</summary>
        protected abstract DataTable Tabela { get; }
        /// <summary>Nagłówki kolumn siatki (bez nich siatka pokazuje nazwy pól).</summary>
        private static readonly System.Collections.Generic.Dictionary<string, string> Naglowki = new System.Collections.Generic.Dictionary<string, string> {
            { "KodSkl", "Kod składnika" }, { "SySlowSkPl", "Obszar" }, { "NazwaSkr", "Nazwa skrócona" }, { "TypSkPl", "Typ" }, { "KodKlucza", "Kod klucza" },
            { "NrTablicyKP", "Nr tablicy" }, { "CzyProgresja", "Progresja" }, { "Opis255", "Opis" } };
        /// <summary>Kolumny pokazywane w siatce.</summary>
        protected abstract string[] Kolumny { get; }
        /// <summary>Tryb pracy słownika ustawiony przez kontroler.</summary>
        protected abstract TrybPracySlownikaEnum Tryb { get; }
        /// <summary>Usuwa wiersz przez kontroler (z bazy i ze zbioru danych); false - nie usunięto.</summary>
        protected abstract bool UsunWiersz(DataRow r);

        /// <summary>Wiąże siatkę z tabelą (z filtrem), ustawia wiersz spełniający warunek i pokazuje okno.</summary>
        protected void Pokaz(string filtr, string pozycja, IWin32Window oknoRodzica)
        {
            bs.DataSource = Tabela.DataSet;
            bs.DataMember = Tabela.TableName;
            bs.Filter = filtr;
            grid.DataSource = bs;
            if (!string.IsNullOrEmpty(pozycja))
            {
                DataRow[] r = Tabela.Select(pozycja);
                if (r.Length > 0)
                    for (int i = 0; i < bs.Count; i++)
                        if (((DataRowView)bs[i]).Row == r[0]) bs.Position = i;
            }
            buttonUsun.Visible = Tryb != TrybPracySlownikaEnum.Pomoc;
            foreach (Button b in przyciskiEdycji) b.Visible = Tryb != TrybPracySlownikaEnum.Pomoc;
            buttonOK.Visible = Tryb == TrybPracySlownikaEnum.Pomoc || Tryb == TrybPracySlownikaEnum.PelnaObslugaBezWyboru;
            wybrany = null;
            ShowDialog(oknoRodzica);
        }

        protected DataRow Biezacy()
        {
            DataRowView v = bs.Current as DataRowView;
            return v == null ? null : v.Row;
        }

        private void Usun()
        {
            DataRow r = Biezacy();
            if (r == null || OknaDialogowe.Usunac(this) != DialogResult.Yes) return;
            if (!UsunWiersz(r))
                OknaDialogowe.AsteriskSzablon("Nie usunięto pozycji", Text, this);
        }

        private void Wybierz()
        {
            wybrany = Biezacy();
            Close();
        }

        protected static string Tekst(string s)
        {
            return "'" + (s ?? "").Replace("'", "''") + "'";
        }
    }
}
