// Wspólna część okien słowników KP z siatką wierszy obszaru słownika, czterema polami edycji i listą rodzajów
// (SlStPr, SlSysPl): siatka związana z tabelą zbioru danych kontrolera, pola edycji wskazanego wiersza, w pełnej
// obsłudze Nowy / Zapisz / Usuń (przez kontroler, z zapisem do bazy), w trybie pomocy OK (albo dwuklik) zwraca
// wskazany wiersz. Okno słownika podaje swoje kolumny, etykiety, rodzaje i przejście wiersz - element słownika.
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Slowniki
{
    public abstract class OknoSlownikaKP<T> : Form, IObslugaWOkresieWywolaniaInfraMenu where T : class
    {
        protected readonly BindingSource bs = new BindingSource();
        private DataGridView grid;
        /// <summary>Pola edycji w kolejności etykiet; pierwsze to kod, drugie to wymagana nazwa.</summary>
        protected TextBox[] pola;
        protected ComboBox comboRodzaj;
        private Button buttonNowy, buttonZapisz, buttonUsun, buttonOK, buttonZamknij;
        private readonly string[] kolumny, kolumnySiatki;
        private readonly string opisWymaganych;
        private T wybrany;

        /// <param name="kolumny">kolumny tabeli pól edycji (w kolejności etykiet)</param>
        /// <param name="kolumnySiatki">kolumny widoczne w siatce</param>
        /// <param name="opisWymaganych">opis w komunikacie o braku kodu albo nazwy</param>
        protected OknoSlownikaKP(string tytul, string[] etykiety, string[] kolumny, int[] dlugosci, string[] kolumnySiatki,
            IEnumerable rodzaje, string tekstNowy, string opisWymaganych)
        {
            this.kolumny = kolumny;
            this.kolumnySiatki = kolumnySiatki;
            this.opisWymaganych = opisWymaganych;
            SuspendLayout();
            Text = tytul;
            ClientSize = new Size(640, 446);
            StartPosition = FormStartPosition.CenterParent;
            grid = new DataGridView { Location = new Point(8, 8), Size = new Size(624, 260), ReadOnly = true, AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
            grid.DoubleClick += (s, e) => { if (buttonOK.Visible) Wybierz(); };
            // Mono tworzy kolumny siatki na nowo, gdy okno się pokazuje: nagłówki (etykiety pól, kolumna rodzaju - "Rodzaj") po każdym związaniu.
            grid.DataBindingComplete += delegate
            {
                foreach (DataGridViewColumn c in grid.Columns)
                    if (Array.IndexOf(kolumny, c.Name) >= 0) c.HeaderText = etykiety[Array.IndexOf(kolumny, c.Name)];
                    else if (Array.IndexOf(kolumnySiatki, c.Name) >= 0) c.HeaderText = "Rodzaj";
            };
            Controls.Add(grid);
            pola = new TextBox[etykiety.Length];
            for (int i = 0; i < pola.Length; i++)
            {
                Controls.Add(new Label { Text = etykiety[i], Location = new Point(8, 280 + i * 26), AutoSize = true, Anchor = AnchorStyles.Bottom | AnchorStyles.Left });
                pola[i] = new TextBox { Name = "text" + etykiety[i].Replace(" ", ""), Location = new Point(120, 277 + i * 26),
                    Size = new Size(i == 0 || i == 3 ? 100 : 400, 20), MaxLength = dlugosci[i], Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
                Controls.Add(pola[i]);
            }
            Controls.Add(new Label { Text = "Rodzaj", Location = new Point(8, 384), AutoSize = true, Anchor = AnchorStyles.Bottom | AnchorStyles.Left });
            comboRodzaj = new ComboBox { Name = "comboRodzaj", Location = new Point(120, 381), Size = new Size(200, 20), DropDownStyle = ComboBoxStyle.DropDownList, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            foreach (SymbolOpis r in rodzaje) comboRodzaj.Items.Add(r);
            comboRodzaj.DisplayMember = "Opis";
            Controls.Add(comboRodzaj);
            buttonNowy = Przycisk(tekstNowy, 8, (s, e) => Nowy());
            buttonZapisz = Przycisk("Zapisz", 96, (s, e) => Zapisz());
            buttonUsun = Przycisk("Usuń", 184, (s, e) => Usun());
            buttonOK = Przycisk("OK", 460, (s, e) => Wybierz());
            buttonZamknij = Przycisk("Zamknij", 548, (s, e) => Close());
            CancelButton = buttonZamknij;
            bs.CurrentChanged += (s, e) => PokazRodzaj();
            Load += (s, e) => Zwiaz();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>Zbiór danych kontrolera i nazwa tabeli słownika w nim.</summary>
        protected abstract DataSet ZbiorDanych { get; }
        protected abstract string TabelaSlownika { get; }
        /// <summary>Czy tryb pracy kontrolera pozwala na Nowy / Zapisz / Usuń.</summary>
        protected abstract bool Edycja { get; }
        /// <summary>Element słownika z wiersza tabeli.</summary>
        protected abstract T ZWiersza(DataRow wiersz);
        /// <summary>Symbol rodzaju elementu (porównywany z symbolami listy rodzajów).</summary>
        protected abstract string SymbolRodzaju(T element);
        /// <summary>Element z pól edycji i z symbolu wybranego rodzaju (' ' gdy brak).</summary>
        protected abstract T ZPol(char rodzaj);
        /// <summary>Zapis elementu do bazy i do zbioru danych kontrolera; false, gdy zapis się nie udał.</summary>
        protected abstract bool ZapiszElement(T element);
        protected abstract void UsunElement(T element);

        private Button Przycisk(string tekst, int x, EventHandler klik)
        {
            Button b = new Button { Text = tekst, Location = new Point(x, 412), Size = new Size(84, 26), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            b.Click += klik;
            Controls.Add(b);
            return b;
        }

        private void Zwiaz()
        {
            bs.DataSource = ZbiorDanych;
            bs.DataMember = TabelaSlownika;
            bs.Sort = "Kod";
            grid.DataSource = bs;
            foreach (DataGridViewColumn c in grid.Columns)
                c.Visible = Array.IndexOf(kolumnySiatki, c.Name) >= 0;
            for (int i = 0; i < pola.Length; i++)
            {
                pola[i].DataBindings.Clear();
                pola[i].DataBindings.Add("Text", bs, kolumny[i], true, DataSourceUpdateMode.Never, "");
            }
            bool edycja = Edycja;
            buttonNowy.Visible = buttonZapisz.Visible = buttonUsun.Visible = edycja;
            pola[0].ReadOnly = true;
            for (int i = 1; i < pola.Length; i++) pola[i].ReadOnly = !edycja;
            comboRodzaj.Enabled = edycja;
            PokazRodzaj();
        }

        /// <summary>Rodzaj wiersza bieżącego w liście rodzajów.</summary>
        private void PokazRodzaj()
        {
            T k = Biezacy();
            comboRodzaj.SelectedIndex = -1;
            if (k == null) return;
            for (int i = 0; i < comboRodzaj.Items.Count; i++)
                if (((SymbolOpis)comboRodzaj.Items[i]).Symbol.ToString() == SymbolRodzaju(k)) comboRodzaj.SelectedIndex = i;
        }

        private void Nowy()
        {
            bs.SuspendBinding();
            foreach (TextBox t in pola) t.Text = "";
            comboRodzaj.SelectedIndex = -1;
            pola[0].ReadOnly = false;
            pola[0].Focus();
        }

        private void Zapisz()
        {
            SymbolOpis r = comboRodzaj.SelectedItem as SymbolOpis;
            T k = ZPol(r == null ? ' ' : r.Symbol.ToString()[0]);
            string kod = pola[0].Text.Trim();
            if (kod.Length == 0 || pola[1].Text.Trim().Length == 0)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP003(opisWymaganych));
                return;
            }
            if (!ZapiszElement(k)) return;
            bs.ResumeBinding();
            pola[0].ReadOnly = true;
            bs.Position = bs.Find("Kod", kod);
        }

        private void Usun()
        {
            T k = Biezacy();
            if (k == null) return;
            UsunElement(k);
        }

        private T Biezacy()
        {
            DataRowView v = bs.Current as DataRowView;
            return v == null ? null : ZWiersza(v.Row);
        }

        /// <summary>Element wybrany w trybie pomocy (OK).</summary>
        protected T WybranyElement { get { return wybrany; } }

        private void Wybierz()
        {
            wybrany = Biezacy();
            if (wybrany == null) return;
            DialogResult = DialogResult.OK;
            Close();
        }

        public void WywolanieInfraMenu(int okresObrachunkowy, IWin32Window oknoRodzica)
        {
            buttonOK.Visible = false;
            ShowDialog(oknoRodzica);
        }

        /// <summary>Pokazuje okno w trybie pomocy, ustawione na wierszu o kodzie (gdy podany); zwraca wybrany element albo null.</summary>
        protected T SzukajElementu(IWin32Window oknoRodzica, string kod)
        {
            wybrany = null;
            buttonOK.Visible = true;
            if (!string.IsNullOrEmpty(kod))
                Shown += (s, e) => { int p = bs.Find("Kod", kod); if (p >= 0) bs.Position = p; };
            return ShowDialog(oknoRodzica) == DialogResult.OK ? wybrany : null;
        }
    }
}
