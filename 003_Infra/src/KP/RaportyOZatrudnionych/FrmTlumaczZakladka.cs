// Wspólna część zakładek tłumaczenia raportów o zatrudnionych (FrmTlumaczTytuly, FrmTlumaczKolumny,
// FrmTlumaczPytania; brakowały w części, woła je okno FrmTlumaczRaportyOZatrudnionych): wybór języka jak w zakładce
// tekstów FrmTlumaczTeksty (słownik języków bez PL, zdarzenia zmiany języka i listy języków), siatka tekstów polskich
// z kolumną tłumaczenia do wpisania i zapis zmienionych tłumaczeń.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using Infra.XInfra.Wspolne;

namespace Infra.KP.RaportyOZatrudnionych
{
    /// <summary>
    /// Base form for the translation tabs. A subclass supplies a title and two delegates: one
    /// returns the texts and translations for a language, and one saves a single row. Load fills
    /// the language list. Each change of selection raises ZmianaJezyka and reloads the grid through
    /// dajTeksty, which drops any unsaved edits. Zapisz passes every modified row to
    /// zapiszTlumaczenie with the language those rows were loaded for. Jezyk set before the form
    /// exists is only stored, then applied on Load.
    /// </summary>
    public class FrmTlumaczZakladka : Form, IFormaTlumaczenia
    {
        protected readonly CntrlRaportyOZatrudnionych cntrl;
        protected readonly Uprawnienia upr;
        private readonly Func<string, DataTable> dajTeksty;
        private readonly Action<string, DataRow> zapiszTlumaczenie;

        private readonly ToolStripComboBox cmbJezyki = new ToolStripComboBox { Name = "cmbJezyki", DropDownStyle = ComboBoxStyle.DropDownList, ToolTipText = "Wybierz język tłumaczenia" };
        private readonly DataGridView dgTeksty = new DataGridView { Name = "dgTeksty", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
        private readonly DSXJezyki dsxJezyki = new DSXJezyki();
        private string jezykPoczatkowy = string.Empty;
        /// <summary>
        /// The language the current Teksty rows were read for. Zapisz saves under this value rather
        /// than the current Jezyk.
        /// </summary>
        private string jezykTekstow;

        public event EventHandler ZmianaListyJezykow;
        public event EventHandler ZmianaJezyka;

        /// <summary>Tłumaczenia wczytane dla wybranego języka (kolumny kluczy, Tekst, Tlumaczenie).</summary>
        public DataTable Teksty { get; private set; }

        protected FrmTlumaczZakladka(CntrlRaportyOZatrudnionych cntrl, Uprawnienia upr, string tytul,
            Func<string, DataTable> dajTeksty, Action<string, DataRow> zapiszTlumaczenie)
        {
            this.cntrl = cntrl;
            this.upr = upr;
            this.dajTeksty = dajTeksty;
            this.zapiszTlumaczenie = zapiszTlumaczenie;
            Text = tytul;
            Width = 850;
            Height = 500;

            ToolStrip tls = new ToolStrip { Name = "tlsJezyki" };
            ToolStripButton btnJezyki = new ToolStripButton("...") { Name = "btnJezyki", ToolTipText = "Otwórz słównik języków" };
            ToolStripButton btnZapisz = new ToolStripButton("Zapisz") { Name = "btnZapisz", ToolTipText = "Zapisz tłumaczenia" };
            tls.Items.AddRange(new ToolStripItem[] { cmbJezyki, btnJezyki, new ToolStripSeparator(), btnZapisz });
            cmbJezyki.SelectedIndexChanged += cmbJezyki_SelectedIndexChanged;
            btnJezyki.Click += btnJezyki_Click;
            btnZapisz.Click += (s, e) => Zapisz();
            // Only Tlumaczenie stays editable in the grid, because WczytajTeksty makes every table
            // column writable.
            dgTeksty.DataBindingComplete += (s, e) =>
            {
                foreach (DataGridViewColumn k in dgTeksty.Columns)
                    k.ReadOnly = k.DataPropertyName != "Tlumaczenie";
            };
            Infra.Formy.SiatkaDanych.PokazujKolumny(dgTeksty, new[] { "SyRaportu", "NrRaportu", "SyKolumny", "NrPytania", "Tekst", "Tlumaczenie" },
                new[] { "Raport", "Nr raportu", "Kolumna", "Nr pytania", "Tekst", "Tłumaczenie" });
            // The Fill grid is added before the tool strip, so the strip keeps its edge and the
            // grid fills the rest.
            Controls.Add(dgTeksty);
            Controls.Add(tls);
            // Applies the language stored through Jezyk; an empty value selects the first
            // language.
            Load += (s, e) => OdswiezJezyki(jezykPoczatkowy);
        }

        /// <summary>Jak w FrmTlumaczTeksty: przed utworzeniem okna tylko zapamiętany, potem wybór z listy języków.</summary>
        public string Jezyk
        {
            get
            {
                if (!Created) return jezykPoczatkowy;
                return cmbJezyki.Items.Count > 0 ? (string)cmbJezyki.SelectedItem : null;
            }
            set
            {
                if (!Created)
                    jezykPoczatkowy = value;
                else if (value != Jezyk)
                {
                    WybierzJezyk(value);
                }
            }
        }

        /// <summary>Wczytuje słownik języków (bez PL) i wybiera wybranyJezyk (pusty albo PL - pierwszy).</summary>
        public void OdswiezJezyki(string wybranyJezyk)
        {
            // Items.Clear drops the old selection, so a requested language missing from the new
            // list leaves nothing selected, and Jezyk then returns null.
            dsxJezyki.XJezyki.Clear();
            new CntrlXJezyki(upr).GetData(dsxJezyki);
            cmbJezyki.Items.Clear();
            foreach (DSXJezyki.XJezykiRow w in dsxJezyki.XJezyki)
                if (w.SyJezyka.ToUpper() != "PL")
                    cmbJezyki.Items.Add(w.SyJezyka);
            // Example: "de" selects the matching item, while an empty value, "PL" or "pl" takes
            // the first language, if there is one.
            if (!string.IsNullOrEmpty(wybranyJezyk) && wybranyJezyk.ToUpper() != "PL")
                WybierzJezyk(wybranyJezyk);
            else if (cmbJezyki.Items.Count > 0)
                cmbJezyki.SelectedIndex = 0;
        }

        /// <summary>Wybiera język z listy; język spoza listy zostawia bieżący wybór.</summary>
        private void WybierzJezyk(string syJezyka)
        {
            int i = cmbJezyki.Items.IndexOf(syJezyka);
            if (i >= 0)
                cmbJezyki.SelectedIndex = i;
        }

        /// <summary>Zapisuje tłumaczenia zmienione w siatce dla języka, w którym je wczytano.</summary>
        public void Zapisz()
        {
            if (Teksty == null) return;
            // Both calls push any pending cell edit into its DataRow, so the row counts as
            // Modified below.
            dgTeksty.EndEdit();
            BindingContext[Teksty].EndCurrentEdit();
            foreach (DataRow w in Teksty.Rows)
                if (w.RowState == DataRowState.Modified)
                    zapiszTlumaczenie(jezykTekstow, w);
            // Accepting the changes keeps saved rows from being sent again on the next Zapisz.
            Teksty.AcceptChanges();
        }

        private void WczytajTeksty()
        {
            jezykTekstow = Jezyk;
            // An empty language gives no table and an empty grid.
            Teksty = string.IsNullOrEmpty(jezykTekstow) ? null : dajTeksty(jezykTekstow);
            if (Teksty != null)
                foreach (DataColumn k in Teksty.Columns)
                    k.ReadOnly = false;
            dgTeksty.DataSource = Teksty;
        }

        private void cmbJezyki_SelectedIndexChanged(object sender, EventArgs e)
        {
            ZmianaJezyka?.Invoke(this, EventArgs.Empty);
            WczytajTeksty();
        }

        private void btnJezyki_Click(object sender, EventArgs e)
        {
            XJezyki xJ = CntrlXJezyki.DajUchwyt(upr).Szukaj(this);
            ZmianaListyJezykow?.Invoke(this, EventArgs.Empty);
            // Reloads the list and selects the language Szukaj returned or, when it returns null,
            // keeps the current one.
            OdswiezJezyki(xJ != null ? xJ.syJezyka : Jezyk);
        }
    }
}
