// Kontroler słownika rodzajów umów (KPSlUmowy) wywoływany z okna nowej umowy o pracę (KPZATR_UP_NOWA) do wyboru
// rodzaju umowy o pracę, z oknem wyboru wiersza słownika (OknoWyboruZSlownikaKP), którego używa też CtrlKPSlZUmowy.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Slowniki;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// Builds a picker for employment-contract types. A caller obtains an instance through
    /// DajUchwyt and then calls PomocRodzajeUmowyOPrace.
    /// </summary>
    public class CtrlKPSlUmowy
    {
        private readonly Uprawnienia upr;

        private CtrlKPSlUmowy(Uprawnienia upr) { this.upr = upr; }

        public static CtrlKPSlUmowy DajUchwyt(Uprawnienia upr)
        {
            return new CtrlKPSlUmowy(upr);
        }

        /// <summary>Okno wyboru rodzaju umowy o pracę; zwraca wybrany rodzaj albo null.</summary>
        public KPSlUmowy PomocRodzajeUmowyOPrace(IWin32Window oknoRodzica)
        {
            // Loads the dictionary rows filtered to the employment-contract type symbol into a
            // fresh DataSet; the picker then reads its table named "KPSlUmowy".
            DataSet ds = KPSlUmowy.DajWszystkoTypUmowy(new DataSet(), TypUmowy.UmowaOPrace.Symbol.ToString());
            // Only the Kod and Nazwa columns are shown. A null row means the user closed the
            // window without choosing.
            DataRow r = OknoWyboruZSlownikaKP.Wybierz(oknoRodzica, "Rodzaje umów o pracę", ds.Tables["KPSlUmowy"], "Kod", "Nazwa");
            // Converts the chosen row to a KPSlUmowy object. Cancelling yields null, not an
            // exception.
            return r == null ? null : KPSlUmowy.DataRow2KPSlUmowy(r);
        }
    }

    /// <summary>Okno wyboru wiersza słownika: siatka kodów i nazw, OK / Zamknij (podwójne kliknięcie - wybór).</summary>
    public class OknoWyboruZSlownikaKP : Form
    {
        private readonly DataGridView grid;
        private readonly DataTable tabela;

        /// <summary>
        /// Stays null until Wybierz runs with a current row, so callers read it only after an OK
        /// result.
        /// </summary>
        public DataRow Wybrany { get; private set; }

        public OknoWyboruZSlownikaKP(string tytul, DataTable tabela, params string[] kolumny)
        {
            this.tabela = tabela;
            Text = tytul;
            ClientSize = new Size(520, 360);
            StartPosition = FormStartPosition.CenterParent;
            // AutoGenerateColumns is off, so only the requested columns appear. AllowUserToAddRows
            // is off, so every grid row is bound to a DataRowView, which the cast in Wybierz
            // relies on.
            grid = new DataGridView { Name = "grid", Location = new Point(8, 8), Size = new Size(504, 306), ReadOnly = true, AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoGenerateColumns = false };
            // The header takes the table column's Caption when the column exists and falls back to
            // the name. For example, PodstPrawna shows "Podstawa prawna" once a caller sets that
            // caption.
            foreach (string k in kolumny)
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = k, HeaderText = tabela.Columns.Contains(k) ? tabela.Columns[k].Caption : k, DataPropertyName = k, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            grid.DataSource = tabela;
            grid.DoubleClick += (s, e) => Wybierz();
            Controls.Add(grid);
            Button ok = new Button { Name = "buttonOK", Text = "OK", Location = new Point(8, 324), Size = new Size(84, 26) };
            ok.Click += (s, e) => Wybierz();
            Button zamknij = new Button { Name = "buttonZamknij", Text = "Zamknij", Location = new Point(100, 324), Size = new Size(84, 26) };
            zamknij.Click += (s, e) => Close();
            Controls.Add(ok); Controls.Add(zamknij);
            // Enter acts as OK and Esc as Zamknij. Closing a modal form without setting
            // DialogResult returns Cancel, so the static Wybierz yields null.
            AcceptButton = ok; CancelButton = zamknij;
        }

        private void Wybierz()
        {
            if (grid.CurrentRow == null) return;
            Wybrany = ((DataRowView)grid.CurrentRow.DataBoundItem).Row;
            // Setting DialogResult on a modal form closes it, and ShowDialog returns OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>Pokazuje okno modalnie; zwraca wybrany wiersz albo null.</summary>
        public static DataRow Wybierz(IWin32Window oknoRodzica, string tytul, DataTable tabela, params string[] kolumny)
        {
            if (tabela == null) return null;
            // The selected row is read inside the using block, before the form is disposed.
            using (OknoWyboruZSlownikaKP okno = new OknoWyboruZSlownikaKP(tytul, tabela, kolumny))
                return okno.ShowDialog(oknoRodzica) == DialogResult.OK ? okno.Wybrany : null;
        }
    }
}
