// Okno zestawów dokumentów do umowy (CntrlKPZDokU.PokazZestawyDokumentow i Szukaj): brakowało go
// w częściach. Wybór typu umowy, rodzaju umowy i systemu wynagradzania; siatka dokumentów zestawu
// (typ dokumentu - typ zmiany umowy, symbol wzorca dokumentu) z zapisem do KPZDokU; w trybie
// szukania OK (albo dwuklik) zwraca wskazany dokument zestawu.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPZDOKU
{
    /// <summary>
    /// Zestawy dokumentów do umowy: przegląd, edycja i wybór.
    /// </summary>
    public class FrmKPZDokU : Form
    {
        private readonly Uprawnienia upr;
        private readonly CntrlKPZDokU cntrl;
        private readonly DSKPZDOKU ds = new DSKPZDOKU();
        /// <summary>
        /// Set only by Szukaj. It makes a double-click on a row act like OK, so while plain
        /// browsing a double-click does nothing.
        /// </summary>
        private bool trybSzukania = false;
        /// <summary>
        /// Raised while combo data sources and selected values are set in code. The
        /// SelectedIndexChanged handlers return early while it is true, so each intermediate value
        /// set during binding does not trigger a reload.
        /// </summary>
        private bool ladowanie = false;
        /// <summary>
        /// Contract type whose dictionaries ds currently holds. ZaladujSlowniki compares against it
        /// to avoid refetching them; it starts as null, so the first call always fetches.
        /// </summary>
        private string zaladowanyTyp = null;

        private ComboBox comboTypUmowy;
        private ComboBox comboRodzajUmowy;
        private ComboBox comboSysWynagr;
        private Infra.Formy.SiatkaDanych grid;
        private Button buttonZapisz;
        private Button buttonOK;
        private Button buttonAnuluj;

        public FrmKPZDokU(Uprawnienia upr, CntrlKPZDokU cntrl)
        {
            this.upr = upr;
            this.cntrl = cntrl;
            InitializeComponent();
        }

        /// <summary>Typ umowy (np. "1" - umowa o pracę).</summary>
        public string TypUmowy { get; set; }

        /// <summary>Rodzaj umowy (kod ze słownika KPSlUmowy).</summary>
        public string RodzajUmowy { get; set; }

        /// <summary>System wynagradzania (kod ze słownika KPSlSysPl).</summary>
        public string SysWynagr { get; set; }

        /// <summary>Dokument zestawu wybrany w trybie szukania (OK).</summary>
        public KPZDokU Wybrany { get; private set; }

        /// <summary>Pokazuje okno w trybie wyboru; zwraca wskazany dokument zestawu albo null (anulowanie).</summary>
        public KPZDokU Szukaj(IWin32Window oknoRodzica)
        {
            // Both are set before ShowDialog, which blocks until the dialog closes.
            trybSzukania = true;
            buttonOK.Visible = true;
            // Wybrany is assigned only in buttonOK_Click, which also sets DialogResult.OK. Closing
            // with Zamknij or Esc gives Cancel and a null result.
            return ShowDialog(oknoRodzica) == DialogResult.OK ? Wybrany : null;
        }

        private void InitializeComponent()
        {
            this.comboTypUmowy = new ComboBox();
            this.comboRodzajUmowy = new ComboBox();
            this.comboSysWynagr = new ComboBox();
            this.grid = new Infra.Formy.SiatkaDanych();
            this.buttonZapisz = new Button();
            this.buttonOK = new Button();
            this.buttonAnuluj = new Button();
            Label l1 = new Label(), l2 = new Label(), l3 = new Label();
            this.SuspendLayout();
            l1.Text = "Typ umowy"; l1.Location = new Point(8, 11); l1.AutoSize = true;
            l2.Text = "Rodzaj umowy"; l2.Location = new Point(8, 38); l2.AutoSize = true;
            l3.Text = "System wynagradzania"; l3.Location = new Point(8, 65); l3.AutoSize = true;
            this.comboTypUmowy.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboTypUmowy.Location = new Point(150, 8);
            this.comboTypUmowy.Size = new Size(300, 21);
            this.comboTypUmowy.SelectedIndexChanged += new EventHandler(this.comboTypUmowy_SelectedIndexChanged);
            this.comboRodzajUmowy.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboRodzajUmowy.Location = new Point(150, 35);
            this.comboRodzajUmowy.Size = new Size(300, 21);
            this.comboRodzajUmowy.SelectedIndexChanged += new EventHandler(this.comboKlucz_SelectedIndexChanged);
            this.comboSysWynagr.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboSysWynagr.Location = new Point(150, 62);
            this.comboSysWynagr.Size = new Size(300, 21);
            this.comboSysWynagr.SelectedIndexChanged += new EventHandler(this.comboKlucz_SelectedIndexChanged);
            this.grid.Location = new Point(8, 92);
            this.grid.Size = new Size(560, 260);
            this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grid.AutoGenerateColumns = false;
            this.grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "TypDok", HeaderText = "Typ dokumentu", Width = 120 });
            this.grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "SymbolDok", HeaderText = "Symbol wzorca dokumentu", Width = 380 });
            this.grid.CellDoubleClick += new DataGridViewCellEventHandler(this.grid_CellDoubleClick);
            this.buttonZapisz.Text = "Zapisz";
            this.buttonZapisz.Location = new Point(8, 360);
            this.buttonZapisz.Size = new Size(85, 26);
            this.buttonZapisz.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonZapisz.Click += new EventHandler(this.buttonZapisz_Click);
            this.buttonOK.Text = "OK";
            this.buttonOK.Image = Infra.KP.Properties.Resources.button_OK;
            this.buttonOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new Point(392, 360);
            this.buttonOK.Size = new Size(85, 26);
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Visible = false;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonAnuluj.Text = "Zamknij";
            this.buttonAnuluj.Image = Infra.KP.Properties.Resources.button_Anuluj;
            this.buttonAnuluj.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonAnuluj.Location = new Point(483, 360);
            this.buttonAnuluj.Size = new Size(85, 26);
            this.buttonAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonAnuluj.DialogResult = DialogResult.Cancel;
            this.ClientSize = new Size(576, 394);
            this.Controls.AddRange(new Control[] { l1, l2, l3, this.comboTypUmowy, this.comboRodzajUmowy, this.comboSysWynagr,
                this.grid, this.buttonZapisz, this.buttonOK, this.buttonAnuluj });
            this.CancelButton = this.buttonAnuluj;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Zestawy dokumentów do umowy";
            this.Load += new EventHandler(this.FrmKPZDokU_Load);
            this.ResumeLayout(false);
        }

        private void FrmKPZDokU_Load(object sender, EventArgs e)
        {
            try
            {
                // Keeps comboTypUmowy_SelectedIndexChanged quiet while DataSource and
                // SelectedValue are assigned. ZaladujSlowniki is then called once explicitly.
                ladowanie = true;
                comboTypUmowy.DisplayMember = "Opis";
                comboTypUmowy.ValueMember = "Symbol";
                // Typy umów ze struktury TypUmowy (symbol - pierwsza cyfra typu), każdy symbol raz.
                List<SymbolOpis> typy = new List<SymbolOpis>();
                // If two TypUmowy values share a Symbol, Exists keeps only the first one's
                // description, so the combo shows each symbol once.
                foreach (Infra.XInfra.XKP.StrukturyDanychKP.TypUmowy t in new[] { Infra.XInfra.XKP.StrukturyDanychKP.TypUmowy.UmowaOPrace,
                    Infra.XInfra.XKP.StrukturyDanychKP.TypUmowy.UmowaZlecenie, Infra.XInfra.XKP.StrukturyDanychKP.TypUmowy.UmowaODzielo,
                    Infra.XInfra.XKP.StrukturyDanychKP.TypUmowy.UmowaCywilnoprawna })
                    if (!typy.Exists(x => x.Symbol == t.Symbol.ToString()))
                        typy.Add(new SymbolOpis(t.Symbol.ToString(), t.Opis));
                comboTypUmowy.DataSource = typy;
                // Without a preset TypUmowy, symbol "1" is selected.
                comboTypUmowy.SelectedValue = string.IsNullOrEmpty(TypUmowy) ? "1" : TypUmowy;
                ladowanie = false;
                ZaladujSlowniki();
                // Attached before the grid is bound, so every row added through the grid gets the
                // current set key.
                ds.KPZDokU.TableNewRow += new DataTableNewRowEventHandler(this.KPZDokU_TableNewRow);
                grid.DataSource = ds.KPZDokU;
            }
            catch (Exception ex)
            {
                // Any loading failure is shown in a dialog; the form stays open.
                OknaDialogowe.ErrorSzablon("Błąd odczytu zestawów dokumentów", "Błąd", ex);
            }
        }

        /// <summary>Słowniki rodzajów umów i systemów wynagradzania dla wybranego typu umowy; potem siatka.</summary>
        private void ZaladujSlowniki()
        {
            string typ = Convert.ToString(comboTypUmowy.SelectedValue);
            // For the same type, the dictionary combos keep their data and selections and only the
            // grid is reloaded.
            if (typ == zaladowanyTyp) { ZaladujSiatke(); return; }
            ladowanie = true;
            // Fills ds.KPSlUmowy and ds.KPSlSysPl, which are bound just below.
            cntrl.GetData(ds, typ);
            zaladowanyTyp = typ;
            comboRodzajUmowy.DisplayMember = "Nazwa";
            comboRodzajUmowy.ValueMember = "Kod";
            comboRodzajUmowy.DataSource = ds.KPSlUmowy;
            comboSysWynagr.DisplayMember = "NazwaSkr";
            comboSysWynagr.ValueMember = "Kod";
            comboSysWynagr.DataSource = ds.KPSlSysPl;
            // Preset codes replace the first item that binding selects.
            if (!string.IsNullOrEmpty(RodzajUmowy)) comboRodzajUmowy.SelectedValue = RodzajUmowy;
            if (!string.IsNullOrEmpty(SysWynagr)) comboSysWynagr.SelectedValue = SysWynagr;
            ladowanie = false;
            // With the guard lowered, one grid load reads the final selection of all three combos.
            ZaladujSiatke();
        }

        private void ZaladujSiatke()
        {
            // The properties are refreshed from the combos, so they hold the key of the set shown.
            // KPZDokU_TableNewRow and buttonZapisz_Click rely on them.
            TypUmowy = Convert.ToString(comboTypUmowy.SelectedValue);
            RodzajUmowy = Convert.ToString(comboRodzajUmowy.SelectedValue);
            // "(nieokreślone)" ma kod " " (umowy bez systemu wynagradzania): to klucz zestawu, nie brak wyboru.
            SysWynagr = Convert.ToString(comboSysWynagr.SelectedValue);
            // Edycja otwarta w siatce (wiersz nowy) kończy się przed odczytem zestawu innego klucza.
            grid.EndEdit();
            // AcceptChanges marks the loaded rows Unchanged, so Zapisz later sees only the user's
            // edits as Added, Modified or Deleted.
            cntrl.GetDataGrid(ds, TypUmowy, SysWynagr, RodzajUmowy);
            ds.KPZDokU.AcceptChanges();
        }

        private void comboTypUmowy_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ladowanie) return;
            // Rodzaj codes belong to the previous type's dictionary, so that preset is dropped.
            // SysWynagr is kept and reapplied by ZaladujSlowniki.
            RodzajUmowy = null;
            ZaladujSlowniki();
        }

        private void comboKlucz_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A change of rodzaj or system keeps the dictionaries and reloads only the grid for
            // the new key.
            if (!ladowanie) ZaladujSiatke();
        }

        /// <summary>Nowy wiersz siatki dostaje klucz wybranego zestawu i typ dokumentu U (umowa).</summary>
        private void KPZDokU_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            // ?? "" keeps DBNull out of the key columns while a property is still null.
            e.Row["TypUmowy"] = TypUmowy ?? "";
            e.Row["KodUmowy"] = RodzajUmowy ?? "";
            e.Row["SysWynagr"] = SysWynagr ?? "";
            // Every new row starts as type U; the Typ dokumentu cell can then be edited.
            e.Row["TypDok"] = "U";
        }

        /// <summary>Zapisuje zmiany siatki dla wybranego klucza zestawu: usunięte i zmienione wiersze są usuwane, nowe i zmienione dopisywane.</summary>
        private void buttonZapisz_Click(object sender, EventArgs e)
        {
            // The permission is checked before the selection, so an unauthorised user gets no
            // other message.
            if (!upr.CzyUprawniony("KP", "DOK", "DEF", "ZESTAWY")) { OknaDialogowe.BrakUprawnieniaDoFunkcji(); return; }
            // SysWynagr " " passes this check, because a space is not empty.
            if (string.IsNullOrEmpty(TypUmowy) || string.IsNullOrEmpty(RodzajUmowy) || string.IsNullOrEmpty(SysWynagr))
            {
                OknaDialogowe.WarningSzablon("Wybierz typ umowy, rodzaj umowy i system wynagradzania.");
                return;
            }
            try
            {
                grid.EndEdit();
                // Wiersz zapisany, w którym stoi kursor, kończy edycję: dopiero wtedy jego zmiana jest zmianą wiersza tabeli.
                foreach (DataRow r in ds.KPZDokU.Rows) if (r.HasVersion(DataRowVersion.Proposed)) r.EndEdit();
                // Deletes use the Original values, meaning the key as loaded. A modified row is
                // removed under its old TypDok and re-added by the next loop, so a TypDok edit
                // moves the entry. All deletes run before any insert, so an unchanged key can be
                // reinserted.
                foreach (DataRow r in ds.KPZDokU.Rows)
                {
                    if (r.RowState == DataRowState.Deleted || r.RowState == DataRowState.Modified)
                        new KPZDokU(Convert.ToString(r["TypUmowy", DataRowVersion.Original]), Convert.ToString(r["KodUmowy", DataRowVersion.Original]),
                            Convert.ToString(r["SysWynagr", DataRowVersion.Original]), Convert.ToString(r["TypDok", DataRowVersion.Original]), null).Usun();
                }
                foreach (DataRow r in ds.KPZDokU.Rows)
                {
                    // The key comes from the form properties rather than the row; TypDok and
                    // SymbolDok are trimmed.
                    if (r.RowState == DataRowState.Added || r.RowState == DataRowState.Modified)
                        new KPZDokU(TypUmowy, RodzajUmowy, SysWynagr, Convert.ToString(r["TypDok"]).Trim(), Convert.ToString(r["SymbolDok"]).Trim()).Dopisz();
                }
                // Reloading shows the stored state and resets row states for the next save.
                ZaladujSiatke();
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Błąd zapisu zestawu dokumentów", "Błąd", ex);
            }
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 is the header row, so header double-clicks are ignored.
            if (trybSzukania && e.RowIndex >= 0) buttonOK_Click(sender, e);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DataRowView v = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
            // Added or Detached rows are not stored in KPZDokU yet, so they cannot be returned as
            // a choice.
            if (v == null || v.Row.RowState == DataRowState.Added || v.Row.RowState == DataRowState.Detached)
            {
                OknaDialogowe.WarningSzablon("Wskaż dokument zestawu.");
                return;
            }
            // Builds the result from the row's columns, trimming text values and leaving defaults
            // for nulls.
            Wybrany = KPZDokU.DataRow2KPZDokU(v.Row);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
