// Okno "Raport operacji wykonanych dla wybranych osób" (CntrlTechniczne.KPRaportOperacjiWykonanychDlaOsob):
// brakowało go w częściach. Dla podanych numerów ewidencyjnych i okresu pokazuje zapisy tabel KP
// tej osoby z operatorem (Oper) i czasem (DataCzas) ostatniej wykonanej na nich operacji.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.KP.Techniczne
{
    /// <summary>
    /// Raport operacji wykonanych dla wybranych osób.
    /// </summary>
    public class FrmRaportOperacjiDlaOsob : Form
    {
        /// <summary>
        /// Tabele KP z numerem ewidencyjnym osoby i znacznikiem operacji (Oper, DataCzas): nazwa
        /// tabeli i opis pokazywany w raporcie.
        /// </summary>
        internal static readonly string[,] TabeleOperacji = new string[,]
        {
            { "KPKUPiC", "Umowy" },
            { "KPKHP", "Historia warunków zatrudnienia" },
            { "KPAbsenc", "Absencje" },
        };

        /// <summary>
        /// Supplies the database connection that DajOperacje reads.
        /// </summary>
        private readonly Uprawnienia upr;
        private readonly CntrlTechniczne cntrl;

        private Label labelOsoby;
        private TextBox textOsoby;
        private Label labelOkres;
        private DateTimePicker dataOd;
        private DateTimePicker dataDo;
        private Button buttonPokaz;
        private Button buttonZamknij;
        private InfraFlexGrid grid;

        public FrmRaportOperacjiDlaOsob(Uprawnienia upr, CntrlTechniczne cntrl)
        {
            this.upr = upr;
            this.cntrl = cntrl;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelOsoby = new Label();
            this.textOsoby = new TextBox();
            this.labelOkres = new Label();
            this.dataOd = new DateTimePicker();
            this.dataDo = new DateTimePicker();
            this.buttonPokaz = new Button();
            this.buttonZamknij = new Button();
            this.grid = new InfraFlexGrid();
            this.SuspendLayout();
            this.labelOsoby.Text = "Numery ewidencyjne osób (oddzielone przecinkami):";
            this.labelOsoby.Location = new Point(8, 10);
            this.labelOsoby.AutoSize = true;
            this.textOsoby.Location = new Point(8, 28);
            this.textOsoby.Width = 300;
            this.labelOkres.Text = "Operacje w okresie:";
            this.labelOkres.Location = new Point(320, 10);
            this.labelOkres.AutoSize = true;
            this.dataOd.Location = new Point(320, 28);
            this.dataOd.Width = 110;
            this.dataOd.Format = DateTimePickerFormat.Short;
            this.dataOd.Value = DateTime.Today.AddMonths(-1);
            this.dataDo.Location = new Point(436, 28);
            this.dataDo.Width = 110;
            this.dataDo.Format = DateTimePickerFormat.Short;
            this.dataDo.Value = DateTime.Today;
            this.buttonPokaz.Text = "Pokaż";
            this.buttonPokaz.Location = new Point(556, 26);
            this.buttonPokaz.Click += new EventHandler(this.buttonPokaz_Click);
            this.buttonZamknij.Text = "Zamknij";
            this.buttonZamknij.Location = new Point(640, 26);
            this.buttonZamknij.DialogResult = DialogResult.Cancel;
            this.grid.Location = new Point(8, 60);
            this.grid.Size = new Size(710, 380);
            this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grid.AllowEditing = false;
            this.ClientSize = new Size(726, 450);
            this.Controls.Add(this.labelOsoby);
            this.Controls.Add(this.textOsoby);
            this.Controls.Add(this.labelOkres);
            this.Controls.Add(this.dataOd);
            this.Controls.Add(this.dataDo);
            this.Controls.Add(this.buttonPokaz);
            this.Controls.Add(this.buttonZamknij);
            this.Controls.Add(this.grid);
            this.AcceptButton = this.buttonPokaz;
            this.CancelButton = this.buttonZamknij;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Raport operacji wykonanych dla wybranych osób";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Parses the numbers, and on bad input warns and stops. Otherwise it fills the grid. Any
        /// exception from the query is shown as an error, and the grid keeps its earlier contents.
        /// </summary>
        private void buttonPokaz_Click(object sender, EventArgs e)
        {
            int[] osoby;
            if (!SprobujOdczytacNumery(textOsoby.Text, out osoby))
            {
                OknaDialogowe.WarningSzablon("Podaj numery ewidencyjne osób (liczby oddzielone przecinkami).", "Uwaga");
                return;
            }
            try
            {
                // Passes whole days; DajOperacje turns dataDo into an exclusive next-day bound.
                grid.DataSource = DajOperacje(upr.DajDostepBd(), osoby, dataOd.Value.Date, dataDo.Value.Date);
                grid.AutoSizeCols();
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Nie udało się przygotować raportu.", ex);
            }
        }

        /// <summary>Numery ewidencyjne z tekstu "1, 2,3"; pusty tekst lub nie-liczba - false.</summary>
        public static bool SprobujOdczytacNumery(string tekst, out int[] numery)
        {
            List<int> lista = new List<int>();
            // Splits on commas, semicolons and spaces and drops empty pieces. Example: "1, 2,,2"
            // gives [1,2], with the duplicate removed and the first order kept. A null text is
            // treated as empty.
            foreach (string s in (tekst ?? "").Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int n;
                // A single non-integer piece, such as "x" in "1,x", rejects the whole input and
                // leaves numery null.
                if (!int.TryParse(s, out n)) { numery = null; return false; }
                if (!lista.Contains(n)) lista.Add(n);
            }
            numery = lista.ToArray();
            // An empty or separator-only text gives an empty array and false.
            return numery.Length > 0;
        }

        /// <summary>
        /// Zapisy tabel KP osób, na których operację wykonano w okresie od-do (dni włącznie):
        /// kolumny Tabela, NrEwid, Oper, DataCzas; od najnowszej operacji.
        /// </summary>
        public static DataTable DajOperacje(DostepBd baza, int[] nrEwid, DateTime dataOd, DateTime dataDo)
        {
            // The columns are added before the empty check, so the caller always gets the same
            // schema, even with no rows.
            DataTable wynik = new DataTable("Operacje");
            wynik.Columns.Add("Tabela", typeof(string));
            wynik.Columns.Add("NrEwid", typeof(int)).Caption = "Nr ewid.";
            wynik.Columns.Add("Oper", typeof(string)).Caption = "Operator";
            wynik.Columns.Add("DataCzas", typeof(DateTime)).Caption = "Data operacji";
            if (nrEwid == null || nrEwid.Length == 0) return wynik;
            List<object> parametry = new List<object>();
            // Parameters are flat triples of value, DbType and size. @0 is midnight of dataOd and
            // @1 is midnight of the day after dataDo, so 1–31 March selects DataCzas ≥ 1 March
            // 00:00 and < 1 April 00:00, the whole last day included.
            parametry.AddRange(new object[] { dataOd.Date, DbType.DateTime, 8, dataDo.Date.AddDays(1), DbType.DateTime, 8 });
            List<string> znaczniki = new List<string>();
            foreach (int n in nrEwid)
            {
                // The placeholder index is count/3, taken before the triple is added. After the
                // two date triples the count is 6, so the first person gets @2 and the next gets
                // @3, matching their positions.
                znaczniki.Add("@" + (parametry.Count / 3));
                parametry.AddRange(new object[] { n, DbType.Int32, 4 });
            }
            // Runs one query per table in TabeleOperacji and reuses the same parameter array each
            // time. Table names come only from that array.
            for (int i = 0; i < TabeleOperacji.GetLength(0); i++)
            {
                DataTable dt = baza.PolDajDT_DA("select NrEwid, Oper, DataCzas from " + TabeleOperacji[i, 0]
                    + " where DataCzas>=@0 AND DataCzas<@1 AND NrEwid in (" + string.Join(", ", znaczniki.ToArray()) + ")",
                    parametry.ToArray());
                foreach (DataRow r in dt.Rows)
                    wynik.Rows.Add(TabeleOperacji[i, 1], Convert.ToInt32(r["NrEwid"]), r["Oper"] == DBNull.Value ? "" : r["Oper"].ToString(), Convert.ToDateTime(r["DataCzas"]));
            }
            // Sorting the view and calling ToTable gives a new table whose rows from all tables
            // are ordered by DataCzas, newest first.
            wynik.DefaultView.Sort = "DataCzas desc";
            return wynik.DefaultView.ToTable();
        }
    }
}
