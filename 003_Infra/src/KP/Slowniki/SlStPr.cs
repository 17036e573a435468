// Okno słownika stanowisk służbowych (CtrlKPSlStPr.WywolanieSlStPrPelnaObsluga i WywolanieSlStPrPomoc*):
// brakowało go w częściach. Siatka stanowisk obszaru słownika z KPSTORGDataSet kontrolera (z opisem rodzaju
// stanowiska) i pola edycji wskazanego stanowiska; w pełnej obsłudze Nowe / Zapisz / Usuń (przez kontroler,
// z zapisem do bazy), w trybie pomocy OK (albo dwuklik) zwraca wskazane stanowisko. Na wzór okna SlKOrg.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Slowniki
{
    public class SlStPr : Form, IObslugaWOkresieWywolaniaInfraMenu
    {
        private readonly CtrlKPSlStPr ctrl;
        private readonly BindingSource bs = new BindingSource();
        private DataGridView grid;
        private TextBox textKod, textNazwa, textNazwaSkr, textWaga;
        private ComboBox comboRodzaj;
        private Button buttonNowe, buttonZapisz, buttonUsun, buttonOK, buttonZamknij;

        /// <summary>Stanowisko wybrane w trybie pomocy (OK).</summary>
        public KPSlStPr Wybrane { get; private set; }

        private SlStPr(CtrlKPSlStPr ctrl)
        {
            this.ctrl = ctrl;
            InitializeComponent();
        }

        /// <summary>Okno kontrolera: siatka związana z tabelą stanowisk jego zbioru danych.</summary>
        public static SlStPr InitSlStPr(CtrlKPSlStPr ctrl)
        {
            return new SlStPr(ctrl);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Text = "Słownik stanowisk służbowych";
            ClientSize = new Size(640, 446);
            StartPosition = FormStartPosition.CenterParent;
            grid = new DataGridView { Location = new Point(8, 8), Size = new Size(624, 260), ReadOnly = true, AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
            grid.DoubleClick += (s, e) => { if (buttonOK.Visible) Wybierz(); };
            Controls.Add(grid);
            string[] etykiety = { "Kod", "Nazwa", "Nazwa skrócona", "Waga" };
            TextBox[] pola = { textKod = new TextBox(), textNazwa = new TextBox(), textNazwaSkr = new TextBox(), textWaga = new TextBox() };
            int[] dlugosci = { 7, 100, 35, 9 };
            for (int i = 0; i < pola.Length; i++)
            {
                Controls.Add(new Label { Text = etykiety[i], Location = new Point(8, 280 + i * 26), AutoSize = true, Anchor = AnchorStyles.Bottom | AnchorStyles.Left });
                pola[i].Name = "text" + etykiety[i].Replace(" ", "");
                pola[i].Location = new Point(120, 277 + i * 26);
                pola[i].Size = new Size(i == 0 || i == 3 ? 100 : 400, 20);
                pola[i].MaxLength = dlugosci[i];
                pola[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                Controls.Add(pola[i]);
            }
            Controls.Add(new Label { Text = "Rodzaj", Location = new Point(8, 384), AutoSize = true, Anchor = AnchorStyles.Bottom | AnchorStyles.Left });
            comboRodzaj = new ComboBox { Name = "comboRodzaj", Location = new Point(120, 381), Size = new Size(200, 20), DropDownStyle = ComboBoxStyle.DropDownList, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            foreach (RodzajStanowiskaSluzb r in new RodzajStanowiskaSluzbLista()) comboRodzaj.Items.Add(r);
            comboRodzaj.DisplayMember = "Opis";
            Controls.Add(comboRodzaj);
            buttonNowe = Przycisk("Nowe", 8, (s, e) => Nowe());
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

        private Button Przycisk(string tekst, int x, EventHandler klik)
        {
            Button b = new Button { Text = tekst, Location = new Point(x, 412), Size = new Size(84, 26), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            b.Click += klik;
            Controls.Add(b);
            return b;
        }

        private void Zwiaz()
        {
            bs.DataSource = ctrl.KPSTORGDataSet;
            bs.DataMember = ctrl.KPSTORGDataSet.KPSlStPr.TableName;
            bs.Sort = "Kod";
            grid.DataSource = bs;
            foreach (DataGridViewColumn c in grid.Columns)
                c.Visible = c.Name == "Kod" || c.Name == "Nazwa" || c.Name == "NazwaSkr" || c.Name == "_RodzajStPrOpis" || c.Name == "Waga";
            TextBox[] pola = { textKod, textNazwa, textNazwaSkr, textWaga };
            string[] kolumny = { "Kod", "Nazwa", "NazwaSkr", "Waga" };
            for (int i = 0; i < pola.Length; i++)
            {
                pola[i].DataBindings.Clear();
                pola[i].DataBindings.Add("Text", bs, kolumny[i], true, DataSourceUpdateMode.Never, "");
            }
            bool edycja = ctrl.TrybPracySlownika != TrybPracySlownikaEnum.PodgladJedynieDoOdczytu;
            buttonNowe.Visible = buttonZapisz.Visible = buttonUsun.Visible = edycja;
            textKod.ReadOnly = true;
            textNazwa.ReadOnly = textNazwaSkr.ReadOnly = textWaga.ReadOnly = !edycja;
            comboRodzaj.Enabled = edycja;
            PokazRodzaj();
        }

        /// <summary>Rodzaj stanowiska wiersza bieżącego w liście rodzajów.</summary>
        private void PokazRodzaj()
        {
            KPSlStPr k = Biezace();
            comboRodzaj.SelectedIndex = -1;
            if (k == null) return;
            for (int i = 0; i < comboRodzaj.Items.Count; i++)
                if (((RodzajStanowiskaSluzb)comboRodzaj.Items[i]).Symbol.ToString() == k.rodzajStPr.ToString()) comboRodzaj.SelectedIndex = i;
        }

        /// <summary>Stanowisko z pól edycji (obszar słownika kontrolera).</summary>
        private KPSlStPr ZPol()
        {
            int waga;
            int.TryParse(textWaga.Text.Trim(), out waga);
            RodzajStanowiskaSluzb r = comboRodzaj.SelectedItem as RodzajStanowiskaSluzb;
            return new KPSlStPr { sySlow = ctrl.SymbolSlStPr, kod = textKod.Text.Trim(), nazwa = textNazwa.Text.Trim(), nazwaSkr = textNazwaSkr.Text.Trim(),
                rodzajStPr = r == null ? ' ' : r.Symbol.ToString()[0], waga = waga, dataCzas = DateTime.Now };
        }

        private void Nowe()
        {
            bs.SuspendBinding();
            foreach (TextBox t in new[] { textKod, textNazwa, textNazwaSkr, textWaga }) t.Text = "";
            comboRodzaj.SelectedIndex = -1;
            textKod.ReadOnly = false;
            textKod.Focus();
        }

        private void Zapisz()
        {
            KPSlStPr k = ZPol();
            if (k.kod.Length == 0 || k.nazwa.Length == 0)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP003("stanowisko służbowe (kod i nazwa)"));
                return;
            }
            if (!ctrl.ZapisanieDanychDoBazy(k)) return;
            ctrl.ZapamietanieDanychDataSet(k);
            bs.ResumeBinding();
            textKod.ReadOnly = true;
            bs.Position = bs.Find("Kod", k.kod);
        }

        private void Usun()
        {
            KPSlStPr k = Biezace();
            if (k == null) return;
            ctrl.UsuniecieZapisu(k, this);
        }

        private KPSlStPr Biezace()
        {
            System.Data.DataRowView v = bs.Current as System.Data.DataRowView;
            return v == null ? null : KPSlStPr.DataRow2KPSlStPr(v.Row);
        }

        private void Wybierz()
        {
            Wybrane = Biezace();
            if (Wybrane == null) return;
            DialogResult = DialogResult.OK;
            Close();
        }

        public void WywolanieInfraMenu(int okresObrachunkowy, IWin32Window oknoRodzica)
        {
            buttonOK.Visible = false;
            ShowDialog(oknoRodzica);
        }

        /// <summary>Pokazuje okno w trybie pomocy; zwraca wybrane stanowisko albo null.</summary>
        public KPSlStPr Szukaj(int okresObrachunkowy, IWin32Window oknoRodzica)
        {
            Wybrane = null;
            buttonOK.Visible = true;
            return ShowDialog(oknoRodzica) == DialogResult.OK ? Wybrane : null;
        }
    }
}
