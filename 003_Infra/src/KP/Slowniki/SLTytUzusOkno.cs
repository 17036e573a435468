// Okno słownika tytułów ubezpieczenia ZUS (CntrlKPSLTytUZUS.KPSLTYTUZUSView): brakowało go w częściach.
// Siatka tytułów i pod nią zasady opłacania składek wskazanego tytułu (KPSLTYTUZUSDataSet kontrolera);
// Pod zasadami definicje tytułu (KPSlTytUZUSDef) i przycisk Dopisz definicję (CntrlKPSlTytUZUSDef).
// Dopisz / Zmień / Usuń tytuł, Dopisz / Zmień / Usuń zasadę i definicję przez kontrolery; OK zwraca wskazany tytuł (row).
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// One form over the controller's KPSLTYTUZUSDataSet, with three BindingSources on tables of
    /// that one set. Moving to another title refilters the rules and definitions by KodUbZUS. Every
    /// change goes through a controller and then through Pokaz, which refilters the lists.
    /// </summary>
    public class SLTytUzus : Form
    {
        private readonly CntrlKPSLTytUZUS cntrl;
        private readonly Uprawnienia upr;
        private readonly BindingSource bsTytuly = new BindingSource();
        /// <summary>
        /// The rules and definitions lists share the filter built in Filtruj.
        /// </summary>
        private readonly BindingSource bsSkladki = new BindingSource(), bsDefinicje = new BindingSource();
        private DataGridView gridTytuly, gridSkladki, gridDefinicje;

        /// <summary>Tytuł wybrany przyciskiem OK.</summary>
        public KPSLTYTUZUSDataSet.KPSlTytUZUSRow row;

        public SLTytUzus(CntrlKPSLTytUZUS cntrl, int tryb, Uprawnienia upr)
        {
            this.cntrl = cntrl;
            this.upr = upr;
            Text = "Słownik tytułów ubezpieczenia ZUS";
            ClientSize = new Size(772, 652);
            StartPosition = FormStartPosition.CenterParent;
            // The grids are stacked: titles at y 8–258, rules at 266–456, definitions at 464–574,
            // with the buttons from 584 down.
            gridTytuly = Siatka("gridTytuly", 8, 250);
            gridSkladki = Siatka("gridSkladki", 266, 190);
            gridDefinicje = Siatka("gridDefinicje", 464, 110);
            gridTytuly.DoubleClick += (s, e) => Wybierz();
            // Buttons and actions are paired by index, so a new button needs its action at the
            // same position in akcje.
            string[] przyciski = { "Dopisz", "Zmień", "Usuń", "Dopisz zasadę", "Dopisz definicję", "OK", "Zamknij",
                "Zmień zasadę", "Usuń zasadę", "Zmień definicję", "Usuń definicję" };
            // Zmień refreshes back onto the edited code. Dopisz and Usuń refresh without moving
            // the position; Kod() returning null makes Zmień and Usuń do nothing.
            EventHandler[] akcje = {
                (s, e) => { cntrl.CntrlDopisz(this); Pokaz(); },
                (s, e) => { string k = Kod(); if (k != null) { cntrl.CntrlZmien(k, this); Pokaz(k); } },
                (s, e) => { string k = Kod(); if (k != null) { cntrl.CntrlUsun(k); Pokaz(); } },
                (s, e) => DopiszZasade(),
                (s, e) => DopiszDefinicje(),
                (s, e) => Wybierz(),
                (s, e) => Close(),
                (s, e) => Zasada(true), (s, e) => Zasada(false), (s, e) => Definicja(true), (s, e) => Definicja(false) };
            for (int i = 0; i < przyciski.Length; i++)
            {
                // Seven buttons fit in a row: i=3 goes at x 332, y 584, and i=10 at x 332, y 616.
                Button b = new Button { Text = przyciski[i], Location = new Point(8 + i % 7 * 108, 584 + i / 7 * 32), Size = new Size(100, 26) };
                b.Click += akcje[i];
                Controls.Add(b);
                if (przyciski[i] == "Zamknij") CancelButton = b;
            }
            // The dataset is created when the controller has none yet, before OdswiezDS and before
            // any binding uses it.
            if (cntrl.dsKPSLTYTUZUS == null) cntrl.dsKPSLTYTUZUS = new KPSLTYTUZUSDataSet();
            cntrl.OdswiezDS();
            bsTytuly.DataSource = cntrl.dsKPSLTYTUZUS;
            bsTytuly.DataMember = cntrl.dsKPSLTYTUZUS.KPSlTytUZUS.TableName;
            bsTytuly.Sort = "KodUbZUS";
            // Every change of the current title refilters both child lists.
            bsTytuly.CurrentChanged += (s, e) => Filtruj();
            bsSkladki.DataSource = cntrl.dsKPSLTYTUZUS;
            bsSkladki.DataMember = cntrl.dsKPSLTYTUZUS.KPSlSklZUS.TableName;
            bsSkladki.Sort = "StatusUb, TypSkladki, DataZmiany";
            gridTytuly.DataSource = bsTytuly;
            gridSkladki.DataSource = bsSkladki;
            bsDefinicje.DataSource = cntrl.dsKPSLTYTUZUS;
            bsDefinicje.DataMember = cntrl.dsKPSLTYTUZUS.KPSlTytUZUSDef.TableName;
            gridDefinicje.DataSource = bsDefinicje;
            // Sets the filter for the title that is current once binding is done.
            Filtruj();
        }

        private DataGridView Siatka(string nazwa, int y, int wysokosc)
        {
            // The grids are read-only with single full-row selection, so Current always names one
            // row.
            DataGridView g = new DataGridView { Name = nazwa, Location = new Point(8, y), Size = new Size(756, wysokosc), ReadOnly = true,
                AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
            // Podpisy kolumn jak etykiety okien dopisywania tytułu i definicji (pola bez podpisu - nazwa pola).
            g.DataBindingComplete += (s, e) =>
            {
                // DataBindingComplete fires again after rebinding, for example after a filter
                // change, so headers are set each time. Columns missing from Podpisy keep their
                // default header.
                foreach (DataGridViewColumn k in g.Columns)
                    if (Podpisy.ContainsKey(k.DataPropertyName)) k.HeaderText = Podpisy[k.DataPropertyName];
            };
            Controls.Add(g);
            return g;
        }

        /// <summary>
        /// The keys are column DataPropertyNames, shared by all three grids.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, string> Podpisy = new System.Collections.Generic.Dictionary<string, string> {
            { "KodUbZUS", "Kod" }, { "Nazwa", "Nazwa" }, { "Oper", "Operator" }, { "DataCzas", "Data zapisu" }, { "StatusUb", "Status ubezpieczonego" },
            { "TypSkladki", "Typ składki" }, { "DataZmiany", "Data zmiany" }, { "ObowPlatnik", "Obowiązek płatnika" }, { "ObowUbezp", "Obowiązek ubezpieczonego" },
            { "OdDnia", "Od dnia" }, { "KodDniUbezp", "Kod dni ubezpieczenia" }, { "KodSklUbezp", "Składnik ubezpieczonego" }, { "KodProcSklUbezp", "Składnik stopy ubezpieczonego" },
            { "KodSklPlatnik", "Składnik płatnika" }, { "KodProcSklPlatnik", "Składnik stopy płatnika" }, { "KluczPodstawy", "Klucz podstawy" }, { "Typ_NazwaSkr", "Typ i nazwa składki" } };

        /// <summary>
        /// Returns null when the titles list has no current row.
        /// </summary>
        private string Kod()
        {
            DataRowView v = bsTytuly.Current as DataRowView;
            return v == null ? null : (string)v["KodUbZUS"];
        }

        private void Filtruj()
        {
            string k = Kod();
            // Quotes are doubled so that a code such as O'X becomes 'O''X'. With no current title,
            // both lists are filtered against an empty code.
            bsSkladki.Filter = bsDefinicje.Filter = "KodUbZUS = '" + (k ?? "").Replace("'", "''") + "'";
        }

        private void Pokaz(string kod = null)
        {
            // Find gives -1 for a code that is no longer present, and the position is then left as
            // it was.
            if (kod != null) { int p = bsTytuly.Find("KodUbZUS", kod); if (p >= 0) bsTytuly.Position = p; }
            Filtruj();
        }

        /// <summary>
        /// The rules controller gets this window's dataset, so the rows it adds are the ones shown
        /// here.
        /// </summary>
        private void DopiszZasade()
        {
            string k = Kod();
            if (k == null) return;
            CntrlKPSlSklZUS skladki = CntrlKPSlSklZUS.DajUchwyt(upr);
            skladki.dsKPSLTYTUZUS = cntrl.dsKPSLTYTUZUS;
            skladki.CntrlDopisz(k, this);
            Pokaz(k);
        }

        private void DopiszDefinicje()
        {
            string k = Kod();
            if (k == null) return;
            CntrlKPSlTytUZUSDef definicje = CntrlKPSlTytUZUSDef.DajUchwyt(upr);
            definicje.dsKPSLTYTUZUS = cntrl.dsKPSLTYTUZUS;
            definicje.CntrlDopisz(k, null, this);
            Pokaz(k);
        }

        /// <summary>Zmiana (CntrlZmien) albo usunięcie (CntrlUsun) wskazanej zasady przez kontroler zasad.</summary>
        private void Zasada(bool zmien)
        {
            // Does nothing when no rule is selected. The position is saved below, before the
            // controller call and the refresh.
            DataRowView v = bsSkladki.Current as DataRowView;
            if (v == null) return;
            string k = Kod();
            CntrlKPSlSklZUS skladki = CntrlKPSlSklZUS.DajUchwyt(upr);
            skladki.dsKPSLTYTUZUS = cntrl.dsKPSLTYTUZUS;
            KPSlSklZUS zasada = KPSlSklZUS.DataRow2KPSlSklZUS(v.Row);
            int p = bsSkladki.Position;
            if (zmien) skladki.CntrlZmien(zasada, this); else skladki.CntrlUsun(zasada, this);
            Pokaz(k);
            // Zasady wczytane od nowa: wskazana zostaje zmieniona (klucza okno zmiany nie zmienia), nie pierwsza zasada tytułu.
            if (zmien) bsSkladki.Position = p;
        }

        /// <summary>Zmiana albo usunięcie wskazanej definicji przez kontroler definicji.</summary>
        private void Definicja(bool zmien)
        {
            DataRowView v = bsDefinicje.Current as DataRowView;
            if (v == null) return;
            string k = Kod();
            CntrlKPSlTytUZUSDef definicje = CntrlKPSlTytUZUSDef.DajUchwyt(upr);
            definicje.dsKPSLTYTUZUS = cntrl.dsKPSLTYTUZUS;
            // Unlike Zasada, the controller gets the typed row itself rather than an object copied
            // from it.
            KPSLTYTUZUSDataSet.KPSlTytUZUSDefRow wiersz = (KPSLTYTUZUSDataSet.KPSlTytUZUSDefRow)v.Row;
            int p = bsDefinicje.Position;
            if (zmien) definicje.CntrlZmien(k, wiersz, this); else definicje.CntrlUsun(k, wiersz);
            Pokaz(k);
            if (zmien) bsDefinicje.Position = p; // jak zasada: zmieniona definicja zostaje wskazana
        }

        /// <summary>
        /// Double-click and OK both end here. With no current title the form stays open.
        /// </summary>
        private void Wybierz()
        {
            DataRowView v = bsTytuly.Current as DataRowView;
            if (v == null) return;
            row = (KPSLTYTUZUSDataSet.KPSlTytUZUSRow)v.Row;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
