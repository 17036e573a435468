// Okno słownika miejscowości (XSlMiast), które otwiera CntrlXSlMiast.Szukaj dla kontrolki wyboru miejscowości
// MiastaComboBox: miejscowości kraju zawężane początkiem nazwy, Dopisz (okno zmiany miejscowości FrmXSlMiastDM),
// OK (albo dwuklik) zwracające wskazaną miejscowość. Brakowało w części.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
    /// <summary>Wybór miejscowości ze słownika.</summary>
    public class FrmXSlMiast : Form
    {
        private readonly Uprawnienia upr;
        private readonly CntrlXSlMiast cntrl;
        /// <summary>
        /// Holds the XSlMiast table filled by XSlMiast.DajWszystkoDoKontrolki; it is reused on
        /// every load.
        /// </summary>
        private readonly DataSet ds = new DataSet();
        /// <summary>
        /// Binding source of the grid; it carries the name filter and the position that Wybierz
        /// reads.
        /// </summary>
        private readonly BindingSource bs = new BindingSource();
        private readonly TextBox txtNazwa;
        private readonly DataGridView grid;
        /// <summary>
        /// Country symbol of the current search; an empty symbol means all countries.
        /// </summary>
        private string syKraj = "";
        /// <summary>
        /// Result of Szukaj; only Wybierz sets it, so it stays null when the window is closed any
        /// other way.
        /// </summary>
        private XSlMiast wybrana;

        public FrmXSlMiast(Uprawnienia upr, CntrlXSlMiast cntrl)
        {
            this.upr = upr;
            this.cntrl = cntrl;
            Text = "Słownik miejscowości";
            ClientSize = new Size(560, 400);
            StartPosition = FormStartPosition.CenterParent;
            Label etykieta = new Label { Text = "Nazwa", Location = new Point(8, 11), AutoSize = true };
            txtNazwa = new TextBox { Name = "txtNazwa", Location = new Point(60, 8), Size = new Size(300, 20) };
            // Every change of the name text narrows the list again.
            txtNazwa.TextChanged += delegate { Filtruj(); };
            grid = new DataGridView { Name = "grid", Location = new Point(8, 36), Size = new Size(544, 322), ReadOnly = true, AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, DataSource = bs,
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
            grid.DoubleClick += delegate { Wybierz(); };
            // Only the three listed columns are shown, with the given headers.
            Infra.Formy.SiatkaDanych.PokazujKolumny(grid, new[] { "nrMiasta", "nMiasta", "syKraj" }, new[] { "Nr", "Miejscowość", "Kraj" });
            Controls.Add(etykieta);
            Controls.Add(txtNazwa);
            Controls.Add(grid);
            Przycisk("Dopisz", 8, (s, e) => Dopisz());
            AcceptButton = Przycisk("OK", 380, (s, e) => Wybierz());
            // Anuluj closes without setting wybrana, so Szukaj returns null.
            CancelButton = Przycisk("Anuluj", 468, (s, e) => Close());
        }

        /// <summary>
        /// Adds a button on the bottom row at x and returns it, so that it can become the accept or
        /// cancel button.
        /// </summary>
        private Button Przycisk(string tekst, int x, EventHandler klik)
        {
            Button b = new Button { Name = "button" + tekst, Text = tekst, Location = new Point(x, 366), Size = new Size(84, 26), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            b.Click += klik;
            Controls.Add(b);
            return b;
        }

        /// <summary>Pokazuje miejscowości kraju syKraj (pusty - wszystkie) ustawione na nrMiasta, zawężone nazwą; wybrana albo null.</summary>
        public XSlMiast Szukaj(string syKraj, int nrMiasta, string nazwa, IWin32Window oknoRodzica)
        {
            // The list is loaded before the name is set, because setting the text fires Filtruj,
            // which needs bs to be bound.
            this.syKraj = syKraj ?? "";
            Wczytaj(nrMiasta);
            txtNazwa.Text = nazwa ?? "";
            // Cleared before showing, so a selection from an earlier call is never returned again.
            wybrana = null;
            ShowDialog(oknoRodzica);
            return wybrana;
        }

        private void Wczytaj(int nrMiasta)
        {
            // The table is cleared first so that a reload starts from an empty table instead of
            // keeping the rows of the previous load.
            if (ds.Tables.Contains("XSlMiast")) ds.Tables["XSlMiast"].Clear();
            XSlMiast.DajWszystkoDoKontrolki(ds, syKraj);
            bs.DataSource = ds;
            bs.DataMember = "XSlMiast";
            Filtruj();
            // -1 means no preset town; a number that is not found among the filtered rows leaves
            // the position where it is.
            if (nrMiasta > -1)
            {
                int i = bs.Find("NrMiasta", nrMiasta);
                if (i >= 0) bs.Position = i;
            }
        }

        private void Filtruj()
        {
            // Before the first load nothing is bound, so a name change at that point does nothing.
            if (bs.DataSource == null) return;
            // The name is escaped for a LIKE literal: quotes are doubled, and [, * and % are
            // wrapped in brackets so they match themselves. For example, typing Nowy* gives
            // NMiasta LIKE 'Nowy[*]*', which matches towns beginning with the text Nowy*.
            string nazwa = txtNazwa.Text.Trim().Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
            // An empty name clears the filter and shows every loaded town.
            bs.Filter = nazwa == "" ? null : "NMiasta LIKE '" + nazwa + "*'";
        }

        /// <summary>Dopisuje miejscowość w oknie zmiany miejscowości i ustawia okno na niej.</summary>
        private void Dopisz()
        {
            XSlMiast nowa;
            using (FrmXSlMiastDM okno = new FrmXSlMiastDM(upr, cntrl))
                nowa = okno.Dodaj(this);
            if (nowa == null) return;
            // The name filter is cleared so that it cannot hide the new town before the position
            // is set on its number.
            txtNazwa.Text = "";
            Wczytaj(nowa.nrMiasta);
        }

        private void Wybierz()
        {
            DataRowView v = bs.Current as DataRowView;
            // With no current row, for example when the filter matches nothing, the window stays
            // open.
            if (v == null) return;
            wybrana = XSlMiast.DataRow2XSlMiast(v.Row);
            Close();
        }
    }
}
