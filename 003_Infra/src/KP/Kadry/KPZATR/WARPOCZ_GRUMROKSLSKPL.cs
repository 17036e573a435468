// Okno warunków początkowych okna limitów absencji (CtrlKPZATR_LIMITYABS.WywolanieWARPOCZ_GRUMROKSLSKPL): grupa umów
// (podstawowe/dodatkowe), rok i symbol absencji spośród składników urlopu wypoczynkowego słownika składników płac.
// Brakowało w częściach; człony z wywołań, same warunki podaje oknu kontrolera przez IWARPOCZ_GRUMROKSLSKPL.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.XInfra;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// The form itself serves as the conditions object: after OK the caller reads the grupa, year
    /// and absence symbol through the interface members below.
    /// </summary>
    public class WARPOCZ_GRUMROKSLSKPL : Form, IWARPOCZ_GRUMROKSLSKPL
    {
        private readonly ComboBox comboGrupaUmow = new ComboBox { Name = "comboGrupaUmow", DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private readonly NumericUpDown numericRok = new NumericUpDown { Name = "numericRok", Minimum = 1900, Maximum = 2999, Width = 80 };
        private readonly ComboBox comboAbsencja = new ComboBox { Name = "comboAbsencja", DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        /// <summary>
        /// OK closes the dialog without validation; callers check ObiektPrawidlowoWypelniony for
        /// completeness.
        /// </summary>
        private readonly Button buttonOK = new Button { Name = "buttonOK", Text = "OK", DialogResult = DialogResult.OK };
        private readonly Button buttonAnuluj = new Button { Name = "buttonAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel };

        public WARPOCZ_GRUMROKSLSKPL(CtrlXSlSkPl ctrlXSlSkPl)
        {
            Text = "Limity absencji - warunki";
            Name = "WARPOCZ_GRUMROKSLSKPL";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            AutoSize = true;
            comboGrupaUmow.DisplayMember = "Opis";
            // Items are the TypUmowyOPrace objects themselves, displayed through their Opis
            // property, so SymbolGrupaUmow can cast SelectedItem back.
            comboGrupaUmow.Items.AddRange(new object[] { TypUmowyOPrace.Podstawowa, TypUmowyOPrace.Dodatkowa });
            comboGrupaUmow.SelectedIndex = 0;
            numericRok.Value = DateTime.Today.Year;
            // Only the vacation-type rows returned by ctrlXSlSkPl are listed, as trimmed component
            // codes.
            foreach (DataRow r in ctrlXSlSkPl.WyszukajWgTypu(TypySkladnikowPlac.SlownikA.UrlopWypoczynkowy))
                comboAbsencja.Items.Add(Convert.ToString(r["KodSkl"]).Trim());
            if (comboAbsencja.Items.Count > 0) comboAbsencja.SelectedIndex = 0;
            TableLayoutPanel t = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
            t.Controls.Add(new Label { Text = "Grupa umów:", AutoSize = true }, 0, 0);
            t.Controls.Add(comboGrupaUmow, 1, 0);
            t.Controls.Add(new Label { Text = "Rok:", AutoSize = true }, 0, 1);
            t.Controls.Add(numericRok, 1, 1);
            t.Controls.Add(new Label { Text = "Absencja:", AutoSize = true }, 0, 2);
            t.Controls.Add(comboAbsencja, 1, 2);
            FlowLayoutPanel p = new FlowLayoutPanel { AutoSize = true };
            p.Controls.AddRange(new Control[] { buttonOK, buttonAnuluj });
            t.Controls.Add(p, 1, 3);
            Controls.Add(t);
            AcceptButton = buttonOK;
            CancelButton = buttonAnuluj;
        }

        #region IWARPOCZ_GRUMROKSLSKPL
        /// <summary>Warunki są kompletne: wybrano rok i symbol absencji.</summary>
        public bool ObiektPrawidlowoWypelniony
        {
            // Rok cannot fall below the numeric minimum of 1900, so in practice completeness
            // depends on a non-empty absence symbol.
            get { return Rok > 0 && !string.IsNullOrEmpty(SymbolAbsencji); }
            // Assignments are ignored; the value is always computed from the controls.
            set { }
        }

        /// <summary>
        /// Always the employment-contract symbol, whatever is selected in the form.
        /// </summary>
        public char SymbolTypUmowy { get { return TypUmowy.UmowaOPrace.Symbol; } }

        public char SymbolGrupaUmow
        {
            get { return ((TypUmowyOPrace)comboGrupaUmow.SelectedItem).Symbol; }
            // Any symbol other than the Dodatkowa one selects Podstawowa.
            set { comboGrupaUmow.SelectedItem = value == TypUmowyOPrace.Dodatkowa.Symbol ? TypUmowyOPrace.Dodatkowa : TypUmowyOPrace.Podstawowa; }
        }

        public int Rok
        {
            get { return (int)numericRok.Value; }
            // Clamped to the control's range because NumericUpDown throws on values outside it,
            // e.g. 3500 becomes 2999 and 0 becomes 1900.
            set { numericRok.Value = Math.Max(numericRok.Minimum, Math.Min(numericRok.Maximum, value)); }
        }

        /// <summary>Symbol absencji (kod składnika urlopu); symbol spoza listy jest do niej dopisywany.</summary>
        public string SymbolAbsencji
        {
            get { return comboAbsencja.SelectedItem as string ?? ""; }
            set
            {
                string s = (value ?? "").Trim();
                // An unknown symbol is appended so it can be selected; an empty value clears the
                // selection instead.
                if (s.Length > 0 && !comboAbsencja.Items.Contains(s)) comboAbsencja.Items.Add(s);
                comboAbsencja.SelectedItem = s.Length > 0 ? s : null;
            }
        }
        #endregion

        /// <summary>Pokazuje okno; po OK warunki to samo okno, po anulowaniu - null.</summary>
        public DialogResult OtworzWarunkiPocz_KPZATR_LIMITYABS(out IWARPOCZ_GRUMROKSLSKPL warunki, IWin32Window oknoRodzica)
        {
            // ShowDialog does not dispose the form, so its controls can still be read through the
            // returned object after it closes.
            DialogResult wynik = ShowDialog(oknoRodzica);
            warunki = wynik == DialogResult.OK ? this : null;
            return wynik;
        }
    }
}
