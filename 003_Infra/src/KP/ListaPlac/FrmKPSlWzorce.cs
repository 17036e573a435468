// Okno wzorców list płac (CntrlListaPlac.PokazWzorce, KPSlWzorce/WyszukajKPSlWzorce): brakowało go
// w częściach. Zakładki rejestrów (umowy o pracę 'P', cywilnoprawne 'C') z siatką wzorców rejestru
// i siatką składników wzorca; dopisanie, zmiana i usunięcie wzorca przez kontroler (DopiszWzorzec,
// ZmienWzorzec, UsunWzorzec); w trybie wyszukiwania OK (albo dwuklik) zwraca wzorzec w WybranyObiekt.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.ListaPlac
{
    /// <summary>
    /// The window keeps one dataset that both grids bind to through two binding sources. bds shows
    /// the templates of the register on the selected tab, and bdsSkladniki shows the components of
    /// the current template. Every add, change or delete goes through the controller and then
    /// reloads the whole template table with Odswiez.
    /// </summary>
    public class FrmKPSlWzorce : Form
    {
        private readonly Uprawnienia upr;
        private readonly CntrlListaPlac cntrl;
        /// <summary>
        /// The components table in this dataset only ever holds the components of one template.
        /// PokazSkladniki clears and refills it each time the current template row changes.
        /// </summary>
        private readonly DSKPWzorce ds = new DSKPWzorce();
        private readonly BindingSource bds = new BindingSource();
        private readonly BindingSource bdsSkladniki = new BindingSource();

        private TabControl zakladki;
        private TabPage tabUmowyOPrace, tabCywilne;
        private DataGridView gridWzorce, gridSkladniki;
        private Button btnDopisz, btnZmien, btnUsun, btnOK, btnZamknij;

        public FrmKPSlWzorce(Uprawnienia upr, CntrlListaPlac cntrl)
        {
            this.upr = upr;
            this.cntrl = cntrl;
            // These defaults must be in place before Load, because FrmKPSlWzorce_Load reads the
            // public properties. A caller has to set them between construction and ShowDialog.
            // PrzyciskOKWidoczny stays false unless the caller sets it, so by default the OK
            // button is hidden.
            AktywnaZakladka = TypUmowyEnum.umowaOPrace;
            PrzyciskiPozostaleWidoczne = true;

            ClientSize = new Size(656, 404);
            zakladki = new TabControl { Location = new Point(8, 8), Size = new Size(640, 24), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            // Rejestr casts the Tag of the selected tab straight to char, so each tab's Tag must
            // stay a char.
            tabUmowyOPrace = new TabPage("Umowy o pracę") { Tag = 'P' };
            tabCywilne = new TabPage("Umowy cywilnoprawne") { Tag = 'C' };
            zakladki.TabPages.Add(tabUmowyOPrace);
            zakladki.TabPages.Add(tabCywilne);
            // Switching tabs only re-filters the data already loaded; it does not fetch from the
            // controller again.
            zakladki.SelectedIndexChanged += (s, e) => Filtruj();

            gridWzorce = Siatka(new Point(8, 36), new Size(640, 170), AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                new[] { new[] { "WzorzecLP", "Wzorzec", "120" }, new[] { "Opis", "Opis", "300" }, new[] { "JakZSS_typS", "Stałe", "45" },
                    new[] { "JakZSA", "Absencje", "55" }, new[] { "JakZSE", "Czas pr.", "55" }, new[] { "JakZSP", "Pożyczki", "55" } });
            gridWzorce.DataSource = bds;
            // A double-click on a data row either picks the template (when OK is shown, search
            // mode) or opens the edit dialog. A click on the header row has RowIndex -1 and is
            // ignored.
            gridWzorce.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) (btnOK.Visible ? btnOK : btnZmien).PerformClick(); };
            gridSkladniki = Siatka(new Point(8, 212), new Size(640, 150), AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                new[] { new[] { "KodSkl", "Składnik", "80" }, new[] { "CustNzSkl", "Nazwa", "300" }, new[] { "CustZestaw", "Zestaw", "120" } });
            gridSkladniki.DataSource = bdsSkladniki;
            bds.DataSource = ds;
            bds.DataMember = ds.KPWyplatyWzorce.TableName;
            // Moving the current template, including a move caused by a new filter, reloads the
            // component grid for that template.
            bds.CurrentChanged += (s, e) => PokazSkladniki();
            bdsSkladniki.DataSource = ds;
            bdsSkladniki.DataMember = ds.KPWyplatyWzorceSkladniki.TableName;

            // A null row tells Edytuj to create a new template.
            btnDopisz = Przycisk("Dopisz", 8, (s, e) => Edytuj(null), AnchorStyles.Left);
            // When the filtered view is empty, Change does nothing.
            btnZmien = Przycisk("Zmień", 124, (s, e) => { if (Biezacy != null) Edytuj(Biezacy); }, AnchorStyles.Left);
            btnUsun = Przycisk("Usuń", 240, btnUsun_Click, AnchorStyles.Left);
            btnOK = Przycisk("OK", 424, btnOK_Click, AnchorStyles.Right);
            btnZamknij = Przycisk("Zamknij", 540, (s, e) => Close(), AnchorStyles.Right);
            // Closing with this button leaves WybranyObiekt null, because only btnOK_Click sets
            // it.
            btnZamknij.DialogResult = DialogResult.Cancel;
            Controls.Add(zakladki);
            CancelButton = btnZamknij;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Wzorce list płac";
            Load += FrmKPSlWzorce_Load;
        }

        /// <summary>Zakładka (rejestr) otwierana na starcie: cywilna - rejestr 'C', inne - 'P'.</summary>
        public TypUmowyEnum AktywnaZakladka { get; set; }

        /// <summary>Pokazuje tylko zakładkę AktywnaZakladka.</summary>
        public bool PokazTylkoAktywnaZakladke { get; set; }

        public bool PrzyciskOKWidoczny { get; set; }

        /// <summary>Przyciski dopisania, zmiany i usunięcia wzorca.</summary>
        public bool PrzyciskiPozostaleWidoczne { get; set; }

        /// <summary>Wzorzec wybrany przyciskiem OK (null - anulowano).</summary>
        public KPWyplatyWzorce WybranyObiekt { get; private set; }

        /// <summary>
        /// The tabs are arranged and the buttons shown or hidden first. Only then does Odswiez load
        /// the data and filter it by the selected tab. With PokazTylkoAktywnaZakladke set, the
        /// other tab is removed, so the register can no longer be switched.
        /// </summary>
        private void FrmKPSlWzorce_Load(object sender, EventArgs e)
        {
            TabPage aktywna = AktywnaZakladka == TypUmowyEnum.cywilna ? tabCywilne : tabUmowyOPrace;
            if (PokazTylkoAktywnaZakladke)
                zakladki.TabPages.Remove(aktywna == tabCywilne ? tabUmowyOPrace : tabCywilne);
            zakladki.SelectedTab = aktywna;
            btnOK.Visible = PrzyciskOKWidoczny;
            btnDopisz.Visible = btnZmien.Visible = btnUsun.Visible = PrzyciskiPozostaleWidoczne;
            Odswiez(null);
        }

        /// <summary>
        /// Falls back to 'P' (employment contracts) when no tab is selected.
        /// </summary>
        private char Rejestr { get { return zakladki.SelectedTab == null ? 'P' : (char)zakladki.SelectedTab.Tag; } }

        private DSKPWzorce.KPWyplatyWzorceRow Biezacy
        {
            // Returns null when the filtered view is empty. Otherwise it unwraps the DataRowView
            // into the typed template row.
            get { return bds.Current == null ? null : (DSKPWzorce.KPWyplatyWzorceRow)((System.Data.DataRowView)bds.Current).Row; }
        }

        /// <summary>
        /// Each column triple holds the bound property (also used as the column name), the header
        /// and the width as text. For example, {"Opis","Opis","300"} gives a column bound to Opis
        /// that is 300 pixels wide. The grids are read-only and select one whole row.
        /// </summary>
        private DataGridView Siatka(Point polozenie, Size rozmiar, AnchorStyles kotwica, string[][] kolumny)
        {
            DataGridView g = new DataGridView { Location = polozenie, Size = rozmiar, AutoGenerateColumns = false, ReadOnly = true,
                AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, Anchor = kotwica };
            foreach (string[] k in kolumny)
                g.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = k[0], HeaderText = k[1], Width = int.Parse(k[2]), Name = k[0] });
            Controls.Add(g);
            return g;
        }

        private Button Przycisk(string tekst, int x, EventHandler klik, AnchorStyles strona)
        {
            // All buttons sit on one row at y=370. Anchoring them to the bottom plus one side
            // keeps OK and Close at the right edge when the window is resized.
            Button b = new Button { Text = tekst, Location = new Point(x, 370), Size = new Size(110, 26), Anchor = AnchorStyles.Bottom | strona };
            b.Click += klik;
            Controls.Add(b);
            return b;
        }

        /// <summary>
        /// Reloads all templates, re-applies the register filter, then moves the cursor to the
        /// template with the given symbol if it is in the filtered view. For example, after adding
        /// "ABC" on the current tab, "ABC" becomes current. If the symbol is not found, the
        /// position is left as it is.
        /// </summary>
        private void Odswiez(string wzorzecDoZaznaczenia)
        {
            cntrl.PobierzDaneWzorce(ds);
            // Ten sam filtr nie odświeża widoku: wzorce wczytane na nowo pokazuje dopiero ResetBindings.
            bds.ResetBindings(false);
            Filtruj();
            if (wzorzecDoZaznaczenia != null)
            {
                // Find searches the filtered view, so it returns -1 for a template in the other
                // register.
                int poz = bds.Find(ds.KPWyplatyWzorce.WzorzecLPColumn.ColumnName, wzorzecDoZaznaczenia);
                if (poz >= 0) bds.Position = poz;
            }
        }

        private void Filtruj()
        {
            // On the civil-contracts tab this builds a filter of the register column equal to 'C'.
            // The register character is written straight between quotes.
            bds.Filter = ds.KPWyplatyWzorce.RejestrLPColumn.ColumnName + " = '" + Rejestr + "'";
            // Called explicitly because a new filter does not always change Current, so
            // CurrentChanged might not fire.
            PokazSkladniki();
        }

        private void PokazSkladniki()
        {
            // Clearing comes first so that an empty view leaves the component grid empty.
            ds.KPWyplatyWzorceSkladniki.Clear();
            if (Biezacy == null) return;
            cntrl.PobierzDaneWzorceSkladniki(ds, Biezacy.WzorzecLP);
            cntrl.UzupelnijDaneWzorceSkladnikiONazweZestawu(ds.KPWyplatyWzorceSkladniki);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (Biezacy == null) return;
            // The row is copied into a template object. Setting DialogResult closes the modal
            // window with OK.
            WybranyObiekt = KPWyplatyWzorce.DataRow2KPWyplatyWzorce(Biezacy);
            DialogResult = DialogResult.OK;
        }

        private void btnUsun_Click(object sender, EventArgs e)
        {
            if (Biezacy == null) return;
            // Any answer other than Yes cancels the delete.
            if (MessageBox.Show(this, "Usunąć wzorzec " + Biezacy.WzorzecLP + "?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            cntrl.UsunWzorzec(KPWyplatyWzorce.DataRow2KPWyplatyWzorce(Biezacy));
            // No reselection is done because the deleted template is gone.
            Odswiez(null);
        }

        /// <summary>Dopisanie (wiersz null) albo zmiana wzorca w oknie edycji.</summary>
        private void Edytuj(DSKPWzorce.KPWyplatyWzorceRow wiersz)
        {
            // A new template takes the register of the current tab. An edit works on a copy of the
            // row, so cancelling the dialog leaves the data unchanged.
            KPWyplatyWzorce wzorzec = wiersz == null ? new KPWyplatyWzorce { rejestrLP = Rejestr } : KPWyplatyWzorce.DataRow2KPWyplatyWzorce(wiersz);
            // The components table holds the components of the selected template. For a new
            // template the list is emptied so it does not inherit them.
            List<string> wybrane = ds.KPWyplatyWzorceSkladniki.Select(r => r.KodSkl).ToList();
            if (wiersz == null) wybrane.Clear();
            using (FrmEdycja frm = new FrmEdycja(cntrl, wzorzec, wybrane, wiersz == null))
            {
                if (frm.ShowDialog(this) != DialogResult.OK) return;
                // wzorzec.wzorzecLP has been set by the dialog's OK handler, so for a new template
                // the components carry the symbol that was typed.
                KPWyplatyWzorceSkladniki[] skladniki = frm.WybraneSkladniki.Select(k => new KPWyplatyWzorceSkladniki(wzorzec.wzorzecLP, k)).ToArray();
                if (wiersz == null) cntrl.DopiszWzorzec(wzorzec, skladniki);
                else cntrl.ZmienWzorzec(wzorzec, skladniki);
            }
            // Reached only after OK and a successful controller call. The saved template is
            // selected again by its symbol.
            Odswiez(wzorzec.wzorzecLP);
        }

        /// <summary>
        /// Edycja wzorca: symbol, opis, sposób brania składników każdego zestawu ('0' wcale,
        /// '1' wszystkie, '2' tylko wskazane) i składniki wskazane.
        /// </summary>
        private class FrmEdycja : Form
        {
            /// <summary>
            /// Each row holds the two codes passed to DajDostepneSklanikiDlaZestawu (the second is
            /// null for most sets) and a label. The row order must match the sposoby array in the
            /// constructor and the s[0]..s[6] assignments in btnOK_Click.
            /// </summary>
            private static readonly string[][] Zestawy = {
                new[] { "S", "S", "Stałe" }, new[] { "S", "U", "Umowy" }, new[] { "A", null, "Absencje" }, new[] { "E", null, "Czas pracy" },
                new[] { "P", null, "Pożyczka" }, new[] { "U", null, "Ub. ZUS" }, new[] { "Z", null, "Zasiłki ch." } };
            /// <summary>
            /// A list index equals the stored digit: index 1 means '1'.
            /// </summary>
            private static readonly string[] Sposoby = { "0 - wcale", "1 - wszystkie", "2 - wskazane" };

            private readonly CntrlListaPlac cntrl;
            private readonly KPWyplatyWzorce wzorzec;
            private readonly bool nowy;
            private readonly TextBox txtSymbol, txtOpis;
            private readonly ComboBox[] cmbSposob = new ComboBox[Zestawy.Length];
            private readonly CheckedListBox lstSkladniki;

            public FrmEdycja(CntrlListaPlac cntrl, KPWyplatyWzorce wzorzec, List<string> wybrane, bool nowy)
            {
                this.cntrl = cntrl;
                this.wzorzec = wzorzec;
                this.nowy = nowy;
                Text = nowy ? "Nowy wzorzec listy płac" : "Zmiana wzorca listy płac";
                Etykieta("Wzorzec", 8);
                // The symbol can only be typed for a new template, and only a new one is checked
                // for duplicates.
                txtSymbol = new TextBox { Location = new Point(110, 8), Size = new Size(150, 22), MaxLength = 20, Text = wzorzec.wzorzecLP ?? "", ReadOnly = !nowy };
                Etykieta("Opis", 34);
                txtOpis = new TextBox { Location = new Point(110, 34), Size = new Size(340, 22), MaxLength = 100, Text = wzorzec.opis ?? "" };
                Controls.Add(txtSymbol);
                Controls.Add(txtOpis);
                char[] sposoby = { wzorzec.jakZSS_typS, wzorzec.jakZSS_typU, wzorzec.jakZSA, wzorzec.jakZSE, wzorzec.jakZSP, wzorzec.jakZSU, wzorzec.jakZSZ };
                for (int i = 0; i < Zestawy.Length; i++)
                {
                    Etykieta(Zestawy[i][2], 62 + i * 26);
                    cmbSposob[i] = new ComboBox { Location = new Point(110, 62 + i * 26), Size = new Size(150, 22), DropDownStyle = ComboBoxStyle.DropDownList };
                    cmbSposob[i].Items.AddRange(Sposoby);
                    // The stored character is turned into a list index by subtracting '0', so '2'
                    // gives 2. Values below '0', for example '\0', clamp to 0 ("wcale"), and
                    // values above '2' clamp to 2.
                    cmbSposob[i].SelectedIndex = Math.Max(0, Math.Min(2, sposoby[i] - '0'));
                    Controls.Add(cmbSposob[i]);
                }
                lstSkladniki = new CheckedListBox { Location = new Point(270, 62), Size = new Size(180, 176), CheckOnClick = true };
                // Shows the available components of every set in table order. Each component whose
                // code is in wybrane is checked.
                foreach (string[] z in Zestawy)
                    foreach (KodOpis k in cntrl.DajDostepneSklanikiDlaZestawu(z[0], z[1]))
                        lstSkladniki.Items.Add(k, wybrane.Contains(k.Kod));
                Controls.Add(lstSkladniki);
                Button btnOK = new Button { Text = "OK", Location = new Point(254, 248), Size = new Size(95, 26) };
                Button btnAnuluj = new Button { Text = "Anuluj", Location = new Point(355, 248), Size = new Size(95, 26), DialogResult = DialogResult.Cancel };
                btnOK.Click += btnOK_Click;
                Controls.Add(btnOK);
                Controls.Add(btnAnuluj);
                AcceptButton = btnOK;
                CancelButton = btnAnuluj;
                ClientSize = new Size(460, 282);
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterParent;
            }

            /// <summary>Składniki wskazane i wszystkie składniki zestawów o sposobie '1' (generowanie bierze stałe tylko wymienione we wzorcu).</summary>
            public IEnumerable<string> WybraneSkladniki { get { return lstSkladniki.CheckedItems.Cast<KodOpis>().Select(k => k.Kod)
                .Union(Zestawy.Where((z, i) => cmbSposob[i].SelectedIndex == 1).SelectMany(z => cntrl.DajDostepneSklanikiDlaZestawu(z[0], z[1])).Select(k => k.Kod)); } }

            private void Etykieta(string tekst, int y)
            {
                // The label is moved down 3 pixels to line up with the text of the control beside
                // it.
                Controls.Add(new Label { Text = tekst, Location = new Point(8, y + 3), AutoSize = true });
            }

            private void btnOK_Click(object sender, EventArgs e)
            {
                // A blank or whitespace-only symbol is rejected. Because DialogResult is not set,
                // the dialog stays open.
                string symbol = txtSymbol.Text.Trim();
                if (symbol.Length == 0)
                {
                    MessageBox.Show(this, "Podaj symbol wzorca.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Only a new template is checked against existing symbols; an edit keeps its
                // read-only symbol.
                if (nowy && cntrl.CzyIstniejeSymbolWzorca(symbol))
                {
                    MessageBox.Show(this, "Wzorzec " + symbol + " już istnieje.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Fields are written into the object the caller passed in, and only once
                // validation has passed.
                wzorzec.wzorzecLP = symbol;
                wzorzec.opis = txtOpis.Text;
                // Turns each list index back into a digit character, so index 2 becomes '2'.
                char[] s = cmbSposob.Select(c => (char)('0' + c.SelectedIndex)).ToArray();
                wzorzec.jakZSS_typS = s[0];
                wzorzec.jakZSS_typU = s[1];
                wzorzec.jakZSA = s[2];
                wzorzec.jakZSE = s[3];
                wzorzec.jakZSP = s[4];
                wzorzec.jakZSU = s[5];
                wzorzec.jakZSZ = s[6];
                DialogResult = DialogResult.OK;
            }
        }
    }
}
