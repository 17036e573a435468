// Wspólna część okien przydziału umów na dzień (FrmKPZATR_StKosz: konta i stanowiska kosztów, FrmKPZATR_XSlowSO:
// segmenty struktury organizacyjnej): umowy z przydziałem obowiązującym w dniu "Stan na dzień" (dane z kontrolera
// okna); w trybach BRAK (tylko umowy bez przydziału) i PODGLAD kolumny przydziału można zmienić, "Zapisz" zapisuje
// zmienione wiersze jako przydział od tego dnia; w trybie WYDRUK "Drukuj" drukuje wykaz. Okno przydziału podaje
// swoją tabelę, kolumny przydziału, odczyt, zapis wiersza i wydruk.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra;

namespace Infra.KP.Kadry
{
    public abstract class FrmKPZATR_Przydzial : Form
    {
        /// <summary>Tryb okna: tylko umowy bez przydziału, wszystkie umowy, wydruk.</summary>
        public enum Tryb { BRAK, PODGLAD, WYDRUK }

        protected readonly Uprawnienia upr;
        protected readonly Tryb tryb;
        protected readonly BindingSource bds = new BindingSource();
        private readonly string[] kolumnyEdycji;
        private readonly string opisPrzydzialow;

        private DateTimePicker dtpData;
        private CheckBox chkWszystkie;
        private Button btnOdswiez;
        private InfraFlexGrid grid;
        private Button btnZapisz;
        private Button btnZamknij;

        /// <param name="tytul">tytuł okna (z dopiskiem trybu BRAK / WYDRUK)</param>
        /// <param name="kolumnyEdycji">kolumny przydziału, które można zmienić</param>
        /// <param name="opisPrzydzialow">dopełniacz w komunikatach o błędzie odczytu / zapisu</param>
        protected FrmKPZATR_Przydzial(Uprawnienia upr, Tryb tryb, string tytul, string[] kolumnyEdycji, string opisPrzydzialow)
        {
            this.upr = upr;
            this.tryb = tryb;
            this.kolumnyEdycji = kolumnyEdycji;
            this.opisPrzydzialow = opisPrzydzialow;
            InitializeComponent(tytul);
        }

        /// <summary>Tabela umów z przydziałami (w zbiorze danych okna).</summary>
        protected abstract DataTable Tabela { get; }
        /// <summary>Umowy z przydziałami na dzień (wszystkie albo trwające w tym dniu) do tabeli okna.</summary>
        protected abstract void PobierzDane(DateTime data, bool wszystkie);
        /// <summary>Zapis przydziału zmienionego wiersza od dnia (dopisanie albo zmiana zapisanego).</summary>
        protected abstract void ZapiszPrzydzial(DataRow wiersz, int okresO, DateTime data);
        /// <summary>Wydruk wykazu z warunkami wyboru (opis, tekst) w legendzie.</summary>
        protected abstract void DrukujWykaz(IEnumerable<string[]> warunki);

        /// <summary>Warunki wyboru do legendy wydruku.</summary>
        protected virtual IEnumerable<string[]> WarunkiWyboru()
        {
            yield return new[] { "Stan na dzień:", dtpData.Value.ToShortDateString() };
            yield return new[] { "Umowy:", chkWszystkie.Checked ? "wszystkie" : "trwające w tym dniu" };
        }

        /// <summary>Przy otwarciu okna: wczytanie umów.</summary>
        protected virtual void Zaladuj()
        {
            Wczytaj();
        }

        private void InitializeComponent(string tytul)
        {
            Label lblData = new Label();
            this.dtpData = new DateTimePicker();
            this.chkWszystkie = new CheckBox();
            this.btnOdswiez = new Button();
            this.grid = new InfraFlexGrid();
            this.btnZapisz = new Button();
            this.btnZamknij = new Button();
            this.SuspendLayout();
            lblData.Text = "Stan na dzień:";
            lblData.Location = new Point(8, 12);
            lblData.Size = new Size(85, 20);
            this.dtpData.Format = DateTimePickerFormat.Short;
            this.dtpData.Value = DateTime.Today;
            this.dtpData.Location = new Point(96, 8);
            this.dtpData.Size = new Size(110, 20);
            this.chkWszystkie.Text = "Także umowy nietrwające w tym dniu";
            this.chkWszystkie.Location = new Point(220, 8);
            this.chkWszystkie.Size = new Size(250, 22);
            this.btnOdswiez.Text = "Odśwież";
            this.btnOdswiez.Location = new Point(480, 6);
            this.btnOdswiez.Size = new Size(85, 26);
            this.btnOdswiez.Click += (s, e) => Wczytaj();
            this.grid.Location = new Point(8, 40);
            this.grid.Size = new Size(860, 380);
            this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grid.AllowEditing = tryb != Tryb.WYDRUK;
            this.grid.DoubleClickAkceptujeOkno = false; // a double click edits the cell; the window is left by Zamknij
            this.btnZapisz.Text = tryb == Tryb.WYDRUK ? "Drukuj" : "Zapisz";
            this.btnZapisz.Location = new Point(692, 428);
            this.btnZapisz.Size = new Size(85, 26);
            this.btnZapisz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnZapisz.Click += new EventHandler(this.btnZapisz_Click);
            this.btnZamknij.Text = "Zamknij";
            this.btnZamknij.Location = new Point(783, 428);
            this.btnZamknij.Size = new Size(85, 26);
            this.btnZamknij.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnZamknij.DialogResult = DialogResult.Cancel;
            this.ClientSize = new Size(876, 462);
            this.Controls.Add(lblData);
            this.Controls.Add(this.dtpData);
            this.Controls.Add(this.chkWszystkie);
            this.Controls.Add(this.btnOdswiez);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.btnZapisz);
            this.Controls.Add(this.btnZamknij);
            this.CancelButton = this.btnZamknij;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = tryb == Tryb.BRAK ? tytul + " - komu brak" : tryb == Tryb.WYDRUK ? tytul + " - wydruk" : tytul;
            this.Load += (s, e) => Zaladuj();
            this.ResumeLayout(false);
        }

        /// <summary>Wczytuje umowy z przydziałami na dzień z okna.</summary>
        public void Wczytaj()
        {
            try
            {
                PobierzDane(dtpData.Value.Date, chkWszystkie.Checked);
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Nie udało się odczytać " + opisPrzydzialow + ".", ex);
                return;
            }
            bds.DataSource = Tabela.DataSet;
            bds.DataMember = Tabela.TableName;
            grid.DataSource = bds;
            foreach (DataColumn k in Tabela.Columns)
                grid.Cols[k.ColumnName].AllowEditing = tryb != Tryb.WYDRUK && Array.IndexOf(kolumnyEdycji, k.ColumnName) >= 0;
            grid.AutoSizeCols();
        }

        /// <summary>
        /// Zapisuje zmienione przydziały jako obowiązujące od dnia z okna (w bieżącym okresie firmy)
        /// i wczytuje umowy ponownie; po błędzie zmiany zostają w oknie.
        /// </summary>
        public bool Zapisz()
        {
            DateTime data = dtpData.Value.Date;
            int okresO = CntrlXOkresy.okresFirmy == null ? 0 : CntrlXOkresy.okresFirmy.okresO;
            try
            {
                grid.FinishEditing();
                foreach (DataRow w in Tabela.Rows)
                {
                    if (w.RowState != DataRowState.Modified) continue;
                    ZapiszPrzydzial(w, okresO, data);
                }
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Nie udało się zapisać " + opisPrzydzialow + ".", ex);
                return false;
            }
            Wczytaj();
            return true;
        }

        /// <summary>Drukuje wykaz umów z przydziałami (z warunkami wyboru w legendzie).</summary>
        public void Drukuj()
        {
            DrukujWykaz(WarunkiWyboru());
        }

        private void btnZapisz_Click(object sender, EventArgs e)
        {
            if (tryb == Tryb.WYDRUK)
                Drukuj();
            else
                Zapisz();
        }
    }
}
