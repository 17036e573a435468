// Okno słownika systemów płacy (CtrlKPSlSysPl.WywolanieSlSysPlPelnaObsluga i WywolanieSlSysPlPomoc*): brakowało
// go w częściach. Siatka systemów obszaru słownika z KPSLSYSPLDataSet kontrolera (z opisem rodzaju stawki) i pola
// edycji wskazanego systemu; w pełnej obsłudze Nowy / Zapisz / Usuń (przez kontroler, z zapisem do bazy), w trybie
// pomocy OK (albo dwuklik) zwraca wskazany system. Na wzór okien SlKOrg i SlSysPl.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Slowniki
{
    public class SlSysPl : Form, IObslugaWOkresieWywolaniaInfraMenu
    {
        private readonly CtrlKPSlSysPl ctrl;
        private readonly BindingSource bs = new BindingSource();
        private DataGridView grid;
        private TextBox textKod, textNazwaSkr, textKodZasad, textTerminWyp;
        private ComboBox comboRodzaj;
        private Button buttonNowy, buttonZapisz, buttonUsun, buttonOK, buttonZamknij;

        /// <summary>System wybrany w trybie pomocy (OK).</summary>
        public KPSlSysPl Wybrany { get; private set; }

        private SlSysPl(CtrlKPSlSysPl ctrl)
        {
            this.ctrl = ctrl;
            InitializeComponent();
        }

        /// <summary>Okno kontrolera: siatka związana z tabelą systemów płacy jego zbioru danych.</summary>
        public static SlSysPl InitSlSysPl(CtrlKPSlSysPl ctrl)
        {
            return new SlSysPl(ctrl);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Text = "Słownik systemów płacy";
            ClientSize = new Size(640, 446);
            StartPosition = FormStartPosition.CenterParent;
            grid = new DataGridView { Location = new Point(8, 8), Size = new Size(624, 260), ReadOnly = true, AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
            grid.DoubleClick += (s, e) => { if (buttonOK.Visible) Wybierz(); };
            Controls.Add(grid);
            string[] etykiety = { "Kod", "Nazwa skrócona", "Kod zasad", "Termin wypłaty" };
            TextBox[] pola = { textKod = new TextBox(), textNazwaSkr = new TextBox(), textKodZasad = new TextBox(), textTerminWyp = new TextBox() };
            int[] dlugosci = { 10, 35, 10, 9 };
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
            foreach (RodzajStawkiSystemuPlacy r in new RodzajStawkiSystemuPlacyLista()) comboRodzaj.Items.Add(r);
            comboRodzaj.DisplayMember = "Opis";
            Controls.Add(comboRodzaj);
            buttonNowy = Przycisk("Nowy", 8, (s, e) => Nowy());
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
            bs.DataSource = ctrl.KPSlSysPlDataSet;
            bs.DataMember = ctrl.KPSlSysPlDataSet.KPSlSysPl.TableName;
            bs.Sort = "Kod";
            grid.DataSource = bs;
            foreach (DataGridViewColumn c in grid.Columns)
                c.Visible = c.Name == "Kod" || c.Name == "NazwaSkr" || c.Name == "_RodzajStawkiOpis" || c.Name == "KodZasad" || c.Name == "TerminWyp";
            TextBox[] pola = { textKod, textNazwaSkr, textKodZasad, textTerminWyp };
            string[] kolumny = { "Kod", "NazwaSkr", "KodZasad", "TerminWyp" };
            for (int i = 0; i < pola.Length; i++)
            {
                pola[i].DataBindings.Clear();
                pola[i].DataBindings.Add("Text", bs, kolumny[i], true, DataSourceUpdateMode.Never, "");
            }
            bool edycja = ctrl.TrybPracySlownika != TrybPracySlownikaEnum.Pomoc;
            buttonNowy.Visible = buttonZapisz.Visible = buttonUsun.Visible = edycja;
            textKod.ReadOnly = true;
            textNazwaSkr.ReadOnly = textKodZasad.ReadOnly = textTerminWyp.ReadOnly = !edycja;
            comboRodzaj.Enabled = edycja;
            PokazRodzaj();
        }

        /// <summary>Rodzaj stawki wiersza bieżącego w liście rodzajów.</summary>
        private void PokazRodzaj()
        {
            KPSlSysPl k = Biezacy();
            comboRodzaj.SelectedIndex = -1;
            if (k == null) return;
            for (int i = 0; i < comboRodzaj.Items.Count; i++)
                if (((RodzajStawkiSystemuPlacy)comboRodzaj.Items[i]).Symbol.ToString() == k.rodzajStawki.ToString()) comboRodzaj.SelectedIndex = i;
        }

        /// <summary>System płacy z pól edycji (obszar słownika kontrolera).</summary>
        private KPSlSysPl ZPol()
        {
            int termin;
            int.TryParse(textTerminWyp.Text.Trim(), out termin);
            RodzajStawkiSystemuPlacy r = comboRodzaj.SelectedItem as RodzajStawkiSystemuPlacy;
            return new KPSlSysPl { sySlow = ctrl.SymbolSlSysPl, kod = textKod.Text.Trim(), nazwaSkr = textNazwaSkr.Text.Trim(), kodZasad = textKodZasad.Text.Trim(),
                rodzajStawki = r == null ? ' ' : r.Symbol.ToString()[0], terminWyp = termin, dataCzas = DateTime.Now };
        }

        private void Nowy()
        {
            bs.SuspendBinding();
            foreach (TextBox t in new[] { textKod, textNazwaSkr, textKodZasad, textTerminWyp }) t.Text = "";
            comboRodzaj.SelectedIndex = -1;
            textKod.ReadOnly = false;
            textKod.Focus();
        }

        private void Zapisz()
        {
            KPSlSysPl k = ZPol();
            if (k.kod.Length == 0 || k.nazwaSkr.Length == 0)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP003("system płacy (kod i nazwa skrócona)"));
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
            KPSlSysPl k = Biezacy();
            if (k == null) return;
            ctrl.UsuniecieZapisu(k, this);
        }

        private KPSlSysPl Biezacy()
        {
            System.Data.DataRowView v = bs.Current as System.Data.DataRowView;
            return v == null ? null : KPSlSysPl.DataRow2KPSlSysPl(v.Row);
        }

        private void Wybierz()
        {
            Wybrany = Biezacy();
            if (Wybrany == null) return;
            DialogResult = DialogResult.OK;
            Close();
        }

        public void WywolanieInfraMenu(int okresObrachunkowy, IWin32Window oknoRodzica)
        {
            buttonOK.Visible = false;
            ShowDialog(oknoRodzica);
        }

        /// <summary>Pokazuje okno w trybie pomocy, ustawione na systemie o kodzie; zwraca wybrany albo null.</summary>
        public KPSlSysPl Szukaj(int okresObrachunkowy, IWin32Window oknoRodzica, string kod)
        {
            Wybrany = null;
            buttonOK.Visible = true;
            Shown += (s, e) => { if (!string.IsNullOrEmpty(kod)) { int p = bs.Find("Kod", kod); if (p >= 0) bs.Position = p; } };
            return ShowDialog(oknoRodzica) == DialogResult.OK ? Wybrany : null;
        }
    }
}
