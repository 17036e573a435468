// Okno przydziału osób do segmentu struktury organizacyjnej (CntrlKPZATR_XSlowSO.PokazSlownik):
// brakowało go w częściach. Umowy z przydziałem do segmentu słownika (XSlowSO) obowiązującym w dniu
// "Stan na dzień" w bieżącym okresie firmy (dane z GetData kontrolera); słownik - ten z kontrolera albo
// wybrany w oknie. W trybach BRAK (tylko umowy bez przydziału) i PODGLAD kod segmentu można zmienić,
// "Zapisz" zapisuje go jako przydział od tego dnia; w trybie WYDRUK "Drukuj" drukuje wykaz
// (FrmKPZATR_XSlowSO_Wydruk).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.Standardy;
using Infra.XInfra;

namespace Infra.KP.Kadry.KPZATR_XSlowSO
{
    /// <summary>
    /// Przydział umów do segmentów struktury organizacyjnej.
    /// </summary>
    public class FrmKPZATR_XSlowSO : Form
    {
        /// <summary>Tryb okna: tylko umowy bez przydziału, wszystkie umowy, wydruk.</summary>
        public enum Tryb { BRAK, PODGLAD, WYDRUK }

        private static readonly string[] KolumnyEdycji = { "KodSO" };

        private readonly Uprawnienia upr;
        private readonly CntrlKPZATR_XSlowSO cntrl;
        private readonly Tryb tryb;
        private readonly DSKPZATR_SlowSO ds = new DSKPZATR_SlowSO();
        private readonly BindingSource bds = new BindingSource();

        private ComboBox cmbSlownik;
        private DateTimePicker dtpData;
        private CheckBox chkWszystkie;
        private Button btnOdswiez;
        private InfraFlexGrid grid;
        private Button btnZapisz;
        private Button btnZamknij;

        public FrmKPZATR_XSlowSO(Uprawnienia upr, CntrlKPZATR_XSlowSO cntrl, Tryb tryb)
        {
            this.upr = upr;
            this.cntrl = cntrl;
            this.tryb = tryb;
            InitializeComponent();
        }

        /// <summary>Dane okna (umowy z przydziałami).</summary>
        public DSKPZATR_SlowSO Dane { get { return ds; } }

        private void InitializeComponent()
        {
            Label lblSlownik = new Label();
            this.cmbSlownik = new ComboBox();
            Label lblData = new Label();
            this.dtpData = new DateTimePicker();
            this.chkWszystkie = new CheckBox();
            this.btnOdswiez = new Button();
            this.grid = new InfraFlexGrid();
            this.btnZapisz = new Button();
            this.btnZamknij = new Button();
            this.SuspendLayout();
            lblSlownik.Text = "Słownik:";
            lblSlownik.Location = new Point(580, 12);
            lblSlownik.Size = new Size(55, 20);
            this.cmbSlownik.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSlownik.Location = new Point(638, 8);
            this.cmbSlownik.Size = new Size(130, 21);
            this.cmbSlownik.SelectedIndexChanged += (s, e) => { cntrl.sySlow = (string)cmbSlownik.SelectedItem; Wczytaj(); };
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
            this.Controls.Add(lblSlownik);
            this.Controls.Add(this.cmbSlownik);
            this.Controls.Add(lblData);
            this.Controls.Add(this.dtpData);
            this.Controls.Add(this.chkWszystkie);
            this.Controls.Add(this.btnOdswiez);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.btnZapisz);
            this.Controls.Add(this.btnZamknij);
            this.CancelButton = this.btnZamknij;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = tryb == Tryb.BRAK ? "Przydział osób do segmentu struktury organizacyjnej - komu brak"
                : tryb == Tryb.WYDRUK ? "Przydział osób do segmentu struktury organizacyjnej - wydruk"
                : "Przydział osób do segmentu struktury organizacyjnej";
            this.Load += (s, e) => ZaladujSlowniki();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Słowniki struktury organizacyjnej bieżącego okresu firmy do wyboru; słownik kontrolera
        /// (jeśli podany) jest wybrany, inaczej pierwszy.
        /// </summary>
        private void ZaladujSlowniki()
        {
            int okresO = CntrlXOkresy.okresFirmy == null ? 0 : CntrlXOkresy.okresFirmy.okresO;
            DataTable dt = upr.DajDostepBd().PolDajDT_DA("select distinct SySlow from XSlowSO where OkresO=@0 order by SySlow", okresO, DbType.Int32, 4);
            foreach (DataRow r in dt.Rows) cmbSlownik.Items.Add(Convert.ToString(r[0]).Trim());
            if (!string.IsNullOrEmpty(cntrl.sySlow) && !cmbSlownik.Items.Contains(cntrl.sySlow)) cmbSlownik.Items.Insert(0, cntrl.sySlow);
            if (cmbSlownik.Items.Count > 0)
                cmbSlownik.SelectedItem = string.IsNullOrEmpty(cntrl.sySlow) ? cmbSlownik.Items[0] : cntrl.sySlow;
            else
                Wczytaj();
        }

        /// <summary>Wczytuje umowy z przydziałami na dzień z okna.</summary>
        public void Wczytaj()
        {
            try
            {
                cntrl.GetData(ds, dtpData.Value.Date, chkWszystkie.Checked);
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Nie udało się odczytać przydziałów umów do segmentów.", ex);
                return;
            }
            bds.DataSource = ds;
            bds.DataMember = ds.KPKUPiCSlowSO.TableName;
            grid.DataSource = bds;
            foreach (DataColumn k in ds.KPKUPiCSlowSO.Columns)
                grid.Cols[k.ColumnName].AllowEditing = tryb != Tryb.WYDRUK && Array.IndexOf(KolumnyEdycji, k.ColumnName) >= 0;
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
                foreach (DSKPZATR_SlowSO.KPKUPiCSlowSORow w in ds.KPKUPiCSlowSO)
                {
                    if (w.RowState != DataRowState.Modified) continue;
                    KPKUPiCSlowSO p = new KPKUPiCSlowSO(w.NrEwid, w.TypUmowy[0], w.NrUmowy, okresO, cntrl.sySlow, data,
                        w.IsKodSONull() ? null : w.KodSO, upr.Login, DateTime.Now);
                    if (KPKUPiCSlowSO.CzyIstnieje(w.NrEwid, w.TypUmowy[0], w.NrUmowy, okresO, cntrl.sySlow, data))
                        p.Modyfikuj();
                    else
                        p.Dopisz();
                }
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Nie udało się zapisać przydziałów umów do segmentów.", ex);
                return false;
            }
            Wczytaj();
            return true;
        }

        /// <summary>Drukuje wykaz umów z przydziałami (z warunkami wyboru w legendzie).</summary>
        public void Drukuj()
        {
            ds.Legenda.Clear();
            ds.Legenda.AddLegendaRow("Słownik:", cntrl.sySlow);
            ds.Legenda.AddLegendaRow("Stan na dzień:", dtpData.Value.ToShortDateString());
            ds.Legenda.AddLegendaRow("Umowy:", chkWszystkie.Checked ? "wszystkie" : "trwające w tym dniu");
            new FrmKPZATR_XSlowSO_Wydruk(ds, bds, upr);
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
