// Okno odbioru czasu wolnego za godziny nadliczbowe (przycisk "Odbiór wolnego" karty czasu pracy UCEwidencjaCzasuPracy;
// brakowało w częściach): wpisy ewidencji umowy z przelicznikiem czasu wolnego z roku poprzedniego i bieżącego
// (z godzinami już wybranymi) i wskaźniki odbioru; dla wybranego wpisu udziela wolnego w dniu odbioru
// (CntrlHarmonogramy.KPCZPOdbiorWolnego: wpis odbioru i absencja) z decyzji pracownika albo pracodawcy.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.Standardy;
using Infra.Testy;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    /// <summary>
    /// Dialog that lists a contract's overtime records from the previous and current year, shows
    /// the summary for time off still due, and grants time off for the selected record, then
    /// reloads the list.
    /// </summary>
    public class FrmOdbiorWolnego : Form
    {
        private readonly UmowaIdentyfikator umowaId;
        private readonly RokMiesiac rokMiesiac;
        private readonly DSHarmonogramy ds = new DSHarmonogramy();
        /// <summary>
        /// The grid is bound through this BindingSource, so its Current is the selected row when
        /// time off is granted.
        /// </summary>
        private readonly BindingSource bds = new BindingSource();
        private readonly DataGridView grid = new DataGridView { Name = "gridNadgodziny", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
        private readonly Label wskazniki = new Label { Name = "lblWskazniki", AutoSize = true, Location = new Point(8, 8) };
        private readonly DateTimePicker dataOdbioru = new DateTimePicker { Name = "dataOdbioru", Format = DateTimePickerFormat.Short, Location = new Point(110, 36), Width = 100 };
        /// <summary>
        /// Time off is entered in gg.mm, up to 24.
        /// </summary>
        private readonly NumericUpDown czasWolny = new NumericUpDown { Name = "czasWolny", DecimalPlaces = 2, Maximum = 24, Location = new Point(320, 36), Width = 60 };
        private readonly CheckBox decyzjaPracodawcy = new CheckBox { Name = "decyzjaPracodawcy", Text = "decyzja pracodawcy", AutoSize = true, Location = new Point(390, 38) };

        public FrmOdbiorWolnego(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac)
        {
            this.umowaId = umowaId;
            this.rokMiesiac = rokMiesiac;
            Name = "FrmOdbiorWolnego";
            Text = "Odbiór wolnego";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 380);
            Panel dol = new Panel { Dock = DockStyle.Bottom, Height = 100 };
            Button udziel = new Button { Name = "buttonUdziel", Text = "&Udziel wolnego", Location = new Point(420, 68), Size = new Size(110, 23) };
            Button zamknij = new Button { Name = "buttonZamknij", Text = "&Zamknij", Location = new Point(540, 68), Size = new Size(80, 23), DialogResult = DialogResult.Cancel };
            udziel.Click += new EventHandler(udziel_Click);
            dol.Controls.AddRange(new Control[] { wskazniki, new Label { Text = "data odbioru", AutoSize = true, Location = new Point(8, 40) }, dataOdbioru,
                new Label { Text = "godziny (gg.mm)", AutoSize = true, Location = new Point(215, 40) }, czasWolny, decyzjaPracodawcy, udziel, zamknij });
            Controls.Add(grid);
            Controls.Add(dol);
            CancelButton = zamknij;
            bds.DataSource = ds;
            bds.DataMember = ds.KPCzPEwidOdbiorWolnego.TableName;
            // Column names and captions are paired by position in the two arrays.
            Infra.Formy.SiatkaDanych.PokazujKolumny(grid, new[] { "TypUmowy", "NrEwid", "NrUmowy", "DataDD", "LpZapisu", "NrKal", "OkresR", "CzasPracy", "GodzWybrane", "MaxTermin", "PrzelicznikCzasuWolnego" },
                new[] { "Typ umowy", "Nr ewid.", "Nr umowy", "Data", "Lp", "Nr kalendarza", "Okres rozliczeniowy", "Czas pracy", "Godziny wybrane", "Termin odbioru", "Przelicznik czasu wolnego" });
            grid.DataSource = bds;
            dataOdbioru.Value = DateTime.Today;
            Wczytaj();
        }

        private void Wczytaj()
        {
            ICntrlHarmonogramy harm = IoC.DajObiekt<ICntrlHarmonogramy>();
            // The table is emptied first, so reloading after a grant shows the new state without
            // duplicate rows.
            ds.KPCzPEwidOdbiorWolnego.Clear();
            DSHarmonogramy.KPCzPEwidOdbiorWolnegoDataTable rok = new DSHarmonogramy.KPCzPEwidOdbiorWolnegoDataTable();
            // For a month in year R, the records of years R - 1 and R are read; the temporary
            // table is cleared before each year and merged into the displayed one.
            foreach (int r in new[] { rokMiesiac.Rok - 1, rokMiesiac.Rok })
            {
                rok.Clear();
                harm.DajDaneCzPEwidDoOdbioruWolnego(rok, umowaId, r);
                ds.KPCzPEwidOdbiorWolnego.Merge(rok);
            }
            // The summary is computed from the merged rows of both years.
            WskaznikiOdbioruWolnego w = harm.DajWskaznikiDoOdbioruWolnego(ds.KPCzPEwidOdbiorWolnego);
            wskazniki.Text = string.Format("Nadgodziny nierozliczone: {0:0.00} (przeliczane 1,5: {1:0.00}), wolne do odebrania: {2:0.00}",
                w.GodzNadlNierozliczone.InfraSqlHM, w.GodzNadlNierozliczonePrzel15.InfraSqlHM, w.GodzWolneDoOdebrania.InfraSqlHM);
        }

        private void udziel_Click(object sender, EventArgs e)
        {
            DataRowView v = bds.Current as DataRowView;
            if (v == null)
            {
                OknaDialogowe.WarningSzablon("Nie wybrano pozycji.", Text);
                return;
            }
            DSHarmonogramy.KPCzPEwidOdbiorWolnegoRow r = (DSHarmonogramy.KPCzPEwidOdbiorWolnegoRow)v.Row;
            ICntrlHarmonogramy harm = IoC.DajObiekt<ICntrlHarmonogramy>();
            try
            {
                // The full time-record row is fetched by contract and LpZapisu; a record without a
                // multiplier uses 1. After a successful grant the list and summary are reloaded,
                // while on an exception only the error is shown and the data stays as it was.
                harm.KPCZPOdbiorWolnego(WymiarCzasuHMS.FromInfraSqlHM(czasWolny.Value), dataOdbioru.Value.Date, harm.DajWierszKPCzPEwid(umowaId, r.LpZapisu),
                    r.IsPrzelicznikCzasuWolnegoNull() ? 1m : r.PrzelicznikCzasuWolnego, decyzjaPracodawcy.Checked);
                Wczytaj();
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Nie można udzielić wolnego.", Text, ex);
            }
        }
    }
}
