// Kontroler i okno słownika miejsc wypłaty (KPSlMWyp), wywoływane z okien umów (KPZATR_ANGAZ_DATA,
// KPZATR_ANEKS_DATA) do wyboru miejsca wypłaty z możliwością dopisania i poprawienia (brakowały w częściach;
// układ jak CtrlKPSlKOrg i SlKOrg).
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.XInfra.XKP;

namespace Infra.KP.Slowniki
{
    public class CtrlKPSlMWyp
    {
        /// <summary>
        /// Only its Login is read, by Zapisz, and written to the Oper column.
        /// </summary>
        private readonly Uprawnienia upr;

        /// <summary>
        /// The constructor is private, so DajUchwyt is the only way to get a controller, and each
        /// call builds a new one.
        /// </summary>
        private CtrlKPSlMWyp(Uprawnienia upr) { this.upr = upr; }

        public static CtrlKPSlMWyp DajUchwyt(Uprawnienia upr)
        {
            return new CtrlKPSlMWyp(upr);
        }

        /// <summary>Okno słownika w trybie wyboru z dopisywaniem i poprawianiem; zwraca wybrane miejsce albo null.</summary>
        public KPSlMWyp WywolanieSlMWypPomocZPelnaObsluga(int okresObrachunkowy, IWin32Window oknoRodzica)
        {
            // Wybrane is read before the window is disposed, and it is returned only on OK, which
            // Wybierz sets; Zamknij or Esc give null.
            using (SlMWyp okno = new SlMWyp(upr))
                return okno.ShowDialog(oknoRodzica) == DialogResult.OK ? okno.Wybrane : null;
        }
    }

    /// <summary>Okno słownika miejsc wypłaty: siatka, pola numeru, nazwy i lokalizacji, Nowe / Zapisz / OK.</summary>
    public class SlMWyp : Form
    {
        private readonly DataSet ds = new DataSet();
        /// <summary>
        /// bs feeds the grid, and its current row fills the edit fields through Pokaz.
        /// </summary>
        private readonly BindingSource bs = new BindingSource();
        private readonly DataGridView grid;
        private readonly TextBox textNr, textNazwa, textLokalizacja;
        private readonly Uprawnienia upr;
        /// <summary>
        /// It is true from Nowe until the next Pokaz and chooses between Dopisz and Modyfikuj in
        /// Zapisz; any change of the current row clears it.
        /// </summary>
        private bool nowe = false;

        public KPSlMWyp Wybrane { get; private set; }

        public SlMWyp(Uprawnienia upr)
        {
            this.upr = upr;
            Text = "Słownik miejsc wypłaty";
            ClientSize = new Size(560, 380);
            StartPosition = FormStartPosition.CenterParent;
            grid = new DataGridView { Name = "grid", Location = new Point(8, 8), Size = new Size(544, 240), ReadOnly = true, AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
            grid.DoubleClick += (s, e) => Wybierz();
            var naglowki = new System.Collections.Generic.Dictionary<string, string> { { "nrMWyp", "Numer" }, { "nazwaSkr", "Nazwa" }, { "lokalizacja", "Lokalizacja" },
                { "odDnia", "Od dnia" }, { "doDnia", "Do dnia" }, { "oper", "Operator" }, { "dataCzas", "Data zmiany" } };
            // The captions are set as the grid generates its columns; the key lookup is
            // case-sensitive, so only exact names such as "nrMWyp" get a caption, and the other
            // columns keep their defaults.
            grid.ColumnAdded += (s, e) => { string t; if (naglowki.TryGetValue(e.Column.DataPropertyName ?? "", out t)) e.Column.HeaderText = t; };
            Controls.Add(grid);
            string[] etykiety = { "Numer", "Nazwa", "Lokalizacja" };
            TextBox[] pola = { textNr = new TextBox(), textNazwa = new TextBox(), textLokalizacja = new TextBox() };
            for (int i = 0; i < pola.Length; i++)
            {
                Controls.Add(new Label { Text = etykiety[i], Location = new Point(8, 261 + i * 26), AutoSize = true });
                pola[i].Name = "text" + etykiety[i];
                pola[i].Location = new Point(100, 258 + i * 26);
                pola[i].Size = new Size(i == 0 ? 80 : 350, 20);
                Controls.Add(pola[i]);
            }
            // The number is never typed: it comes from the current row or from Nowe.
            textNr.ReadOnly = true;
            string[] przyciski = { "Nowe", "Zapisz", "OK", "Zamknij" };
            EventHandler[] akcje = { (s, e) => Nowe(), (s, e) => Zapisz(), (s, e) => Wybierz(), (s, e) => Close() };
            for (int i = 0; i < przyciski.Length; i++)
            {
                Button b = new Button { Text = przyciski[i], Location = new Point(8 + i * 92, 344), Size = new Size(84, 26) };
                b.Click += akcje[i];
                Controls.Add(b);
                // The fourth button, Zamknij, is the CancelButton, so Esc closes the window
                // without a choice.
                if (i == 3) CancelButton = b;
            }
            Wczytaj();
            // The handler is attached after the first load, so Pokaz is called once by hand to
            // show the first row, or empty fields when there are no rows.
            bs.CurrentChanged += (s, e) => Pokaz();
            Pokaz();
        }

        private void Wczytaj()
        {
            // The old rows are cleared first, so a reload after Zapisz does not stack rows on top
            // of the previous load.
            ds.Clear();
            KPSlMWyp.DajWszystko(ds);
            bs.DataSource = ds;
            bs.DataMember = "KPSlMWyp";
            bs.Sort = Kolumna;
            grid.DataSource = bs;
        }

        /// <summary>Kolumna numeru w postaci z zapytania słownika (nazwy kolumn widoku są wrażliwe na wielkość liter).</summary>
        private string Kolumna { get { return ds.Tables["KPSlMWyp"].Columns["NrMWyp"].ColumnName; } }

        private KPSlMWyp Biezace()
        {
            DataRowView v = bs.Current as DataRowView;
            // The result is null when there is no current row, for example when the dictionary is
            // empty.
            return v == null ? null : KPSlMWyp.DataRow2KPSlMWyp(v.Row);
        }

        private void Pokaz()
        {
            KPSlMWyp m = Biezace() ?? new KPSlMWyp();
            nowe = false;
            textNr.Text = m.nrMWyp; textNazwa.Text = m.nazwaSkr; textLokalizacja.Text = m.lokalizacja;
        }

        /// <summary>Nowe miejsce dostaje następny numer (największy numer + 1).</summary>
        private void Nowe()
        {
            nowe = true;
            // The number comes from the largest stored number at the moment of the click: with a
            // largest number of 12, the new place gets "13".
            textNr.Text = (KPSlMWyp.NrMWypMax() + 1).ToString();
            textNazwa.Text = textLokalizacja.Text = "";
            textNazwa.Focus();
        }

        private void Zapisz()
        {
            // A blank or whitespace-only name shows the message and saves nothing.
            if (textNazwa.Text.Trim().Length == 0)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP003("miejsce wypłaty (nazwa)"));
                return;
            }
            // When editing, the object of the current row is overwritten; with no current row a
            // fresh object is saved through Modyfikuj.
            KPSlMWyp m = nowe ? new KPSlMWyp() : (Biezace() ?? new KPSlMWyp());
            m.nrMWyp = textNr.Text.Trim();
            m.nazwaSkr = textNazwa.Text.Trim();
            m.lokalizacja = textLokalizacja.Text.Trim();
            m.oper = upr != null ? upr.Login : "";
            m.dataCzas = DateTime.Now;
            if (nowe) m.Dopisz(); else m.Modyfikuj();
            // After the reload the saved number is looked up and made current; if it is not found,
            // the position stays where the reload left it, and Pokaz clears nowe either way.
            Wczytaj();
            int p = bs.Find(Kolumna, m.nrMWyp);
            if (p >= 0) bs.Position = p;
            Pokaz();
        }

        private void Wybierz()
        {
            Wybrane = Biezace();
            // With no row selected the window stays open.
            if (Wybrane == null) return;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
