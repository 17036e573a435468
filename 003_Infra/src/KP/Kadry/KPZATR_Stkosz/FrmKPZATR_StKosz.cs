// Okno przydziału osób do kont i stanowisk kosztów (CntrlKPZATR_StKosz.PokazSlownik): brakowało go
// w częściach. Umowy z przydziałem obowiązującym w dniu "Stan na dzień" (dane z GetData kontrolera);
// w trybach BRAK (tylko umowy bez przydziału) i PODGLAD konto, zakład, stanowisko i zlecenie można
// zmienić, "Zapisz" zapisuje je jako przydział od tego dnia; w trybie WYDRUK "Drukuj" drukuje wykaz.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Report;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.Standardy;
using Infra.XInfra;
using Wydruki.Prezentacja;

namespace Infra.KP.Kadry.KPZATR_Stkosz
{
    /// <summary>
    /// Przydział umów do kont i stanowisk kosztów.
    /// </summary>
    public class FrmKPZATR_StKosz : Form
    {
        /// <summary>Tryb okna: tylko umowy bez przydziału, wszystkie umowy, wydruk.</summary>
        public enum Tryb { BRAK, PODGLAD, WYDRUK }

        private static readonly string[] KolumnyEdycji = { "KontoKosztow", "SyZak", "SyStan", "SyZlec" };

        private readonly Uprawnienia upr;
        private readonly CntrlKPZATR_StKosz cntrl;
        private readonly Tryb tryb;
        private readonly DSKPZATR_StKosz ds = new DSKPZATR_StKosz();
        private readonly BindingSource bds = new BindingSource();

        private DateTimePicker dtpData;
        private CheckBox chkWszystkie;
        private Button btnOdswiez;
        private InfraFlexGrid grid;
        private Button btnZapisz;
        private Button btnZamknij;

        public FrmKPZATR_StKosz(Uprawnienia upr, CntrlKPZATR_StKosz cntrl, Tryb tryb)
        {
            this.upr = upr;
            this.cntrl = cntrl;
            this.tryb = tryb;
            InitializeComponent();
        }

        /// <summary>Dane okna (umowy z przydziałami).</summary>
        public DSKPZATR_StKosz Dane { get { return ds; } }

        private void InitializeComponent()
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
            this.Text = tryb == Tryb.BRAK ? "Przydział osób do kont i stanowisk kosztów - komu brak"
                : tryb == Tryb.WYDRUK ? "Przydział osób do kont i stanowisk kosztów - wydruk"
                : "Przydział osób do kont i stanowisk kosztów";
            this.Load += (s, e) => Wczytaj();
            this.ResumeLayout(false);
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
                OknaDialogowe.ErrorSzablon("Nie udało się odczytać przydziałów umów.", ex);
                return;
            }
            bds.DataSource = ds;
            bds.DataMember = ds.KPKUPiCStKosz.TableName;
            grid.DataSource = bds;
            foreach (DataColumn k in ds.KPKUPiCStKosz.Columns)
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
                foreach (DSKPZATR_StKosz.KPKUPiCStKoszRow w in ds.KPKUPiCStKosz)
                {
                    if (w.RowState != DataRowState.Modified) continue;
                    KPKUPiCStKosz p = new KPKUPiCStKosz(w.NrEwid, w.TypUmowy[0], w.NrUmowy, okresO, data,
                        w.IsKontoKosztowNull() ? null : w.KontoKosztow, w.IsSyZakNull() ? null : w.SyZak,
                        w.IsSyStanNull() ? null : w.SyStan, w.IsSyZlecNull() ? null : w.SyZlec, upr.Login, DateTime.Now);
                    if (KPKUPiCStKosz.CzyIstnieje(w.NrEwid, w.TypUmowy[0], w.NrUmowy, okresO, data))
                        p.Modyfikuj();
                    else
                        p.Dopisz();
                }
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Nie udało się zapisać przydziałów umów.", ex);
                return false;
            }
            Wczytaj();
            return true;
        }

        /// <summary>Drukuje wykaz umów z przydziałami (z warunkami wyboru w legendzie).</summary>
        public void Drukuj()
        {
            ds.Legenda.Clear();
            ds.Legenda.AddLegendaRow("Stan na dzień:", dtpData.Value.ToShortDateString());
            ds.Legenda.AddLegendaRow("Umowy:", chkWszystkie.Checked ? "wszystkie" : "trwające w tym dniu");
            Dictionary<string, string> nazwyPol = new Dictionary<string, string>();
            nazwyPol.Add("NREWID", "Nr ewid.");
            nazwyPol.Add("IMIENAZWISKO", "Nazwisko i imię");
            nazwyPol.Add("KODUMOWY", "Kod umowy");
            nazwyPol.Add("KOMORKA", "Komórka");
            nazwyPol.Add("KONTOKOSZTOW", "Konto kosztów");
            nazwyPol.Add("SYZAK", "Zakład");
            nazwyPol.Add("SYSTAN", "Stanowisko kosztów");
            nazwyPol.Add("SYZLEC", "Zlecenie");
            nazwyPol.Add("DATAZMIANY", "Data zmiany");
            // Raporty wydruku: detale - po polu na kolumnę wykazu, raport wyboru - legenda warunków.
            C1Report detale = new C1Report();
            detale.ReportName = "KPKUPiCStKosz Report";
            detale.DataSource.Recordset = bds;
            double lewo = 0;
            foreach (string kolumna in new[] { "NrEwid", "ImieNazwisko", "KodUmowy", "Komorka", "KontoKosztow", "SyZak", "SyStan", "SyZlec", "DataZmiany" })
            {
                double szer = kolumna == "ImieNazwisko" ? 2600 : 1100;
                detale.Fields.Add(kolumna, "[" + kolumna + "]", lewo, 0, szer, 255).Calculated = true;
                lewo += szer;
            }
            C1Report wybor = new C1Report();
            wybor.ReportName = "RptRaportWyboru";
            string legenda = "";
            foreach (DSKPZATR_StKosz.LegendaRow lr in ds.Legenda.Rows)
                legenda += lr.Opis + " " + lr.Tekst + "\n";
            wybor.Fields.Add("txtRaportWyboru", legenda, 0, 0, 10000, 255);
            FrmWydruk f = new FrmWydruk(this, upr, "NKP", "KP-RK-STKOSZ", wybor, null, null, null, detale, null, bds, nazwyPol,
                new string[] { "NREWID", "IMIENAZWISKO", "KODUMOWY", "KOMORKA", "KONTOKOSZTOW", "SYZAK", "SYSTAN", "SYZLEC", "DATAZMIANY" });
            if (!f.Anuluj) f.PokazSlownik();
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
