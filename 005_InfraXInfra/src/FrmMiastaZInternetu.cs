// Okno miejscowości z Internetu, które otwiera kontrolka wyboru miejscowości MiastaComboBox: miejscowości usługi
// podziału administracyjnego (Infra.XInfra.pl.infra.services.Services.DajMiejscowosci), których nazwa zaczyna się
// od wpisanego tekstu, z kodem pocztowym, gminą, powiatem i województwem; OK dopisuje wskazaną do słownika
// miejscowości (z gminą słownika o tej nazwie w tym powiecie i województwie), a istniejącą tylko wybiera.
// Brakowało w części.
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.XInfra.pl.infra.services;

namespace Infra.XInfra
{
    /// <summary>Wybór miejscowości z usługi podziału administracyjnego.</summary>
    public class FrmMiastaZInternetu : Form
    {
        private readonly Uprawnienia upr;
        private readonly CntrlXSlMiast cntrl;
        private readonly DataTable miejscowosci = new DataTable("Miejscowosci");
        private readonly DataGridView grid;

        /// <summary>Miejscowość słownika wybrana albo dopisana (OK), inaczej null.</summary>
        public XSlMiast DaneWprowadzoneMiasto { get; private set; }

        /// <summary>
        /// Miejscowości o nazwie zaczynającej się od nazwa (z kodem kodPocztowy, gdy niepusty); wyniki - miejscowości
        /// już pobrane z usługi, null - okno pyta usługę.
        /// </summary>
        public FrmMiastaZInternetu(Uprawnienia upr, CntrlXSlMiast cntrl, string nazwa, string kodPocztowy, PodzialAdministracyjny[] wyniki)
        {
            this.upr = upr;
            this.cntrl = cntrl;
            Text = "Miejscowości z Internetu - " + nazwa;
            ClientSize = new Size(600, 360);
            StartPosition = FormStartPosition.CenterParent;
            foreach (string k in new[] { "Miejscowosc", "KodPocztowy", "Gmina", "Powiat", "Wojewodztwo" })
                miejscowosci.Columns.Add(k);
            Label stan = new Label { Name = "lblStan", Dock = DockStyle.Top, Height = 22, TextAlign = ContentAlignment.MiddleLeft };
            grid = new DataGridView { Name = "grid", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, DataSource = miejscowosci };
            Infra.Formy.SiatkaDanych.PokazujKolumny(grid, new[] { "Miejscowosc", "KodPocztowy", "Gmina", "Powiat", "Wojewodztwo" }, new[] { "Miejscowość", "Kod pocztowy", "Gmina", "Powiat", "Województwo" });
            grid.DoubleClick += delegate { Wybierz(); };
            FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            Button anuluj = new Button { Name = "buttonAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Name = "buttonOK", Text = "OK" };
            ok.Click += delegate { Wybierz(); };
            przyciski.Controls.Add(anuluj);
            przyciski.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = anuluj;
            Controls.Add(grid);
            Controls.Add(stan);
            Controls.Add(przyciski);

            try
            {
                if (wyniki == null) wyniki = new Services().DajMiejscowosci(nazwa);
                string kod = (kodPocztowy ?? "").Replace("-", "").Trim();
                foreach (PodzialAdministracyjny m in wyniki)
                    if (kod == "" || m.kodPocztowy.Replace("-", "").Trim() == kod)
                        miejscowosci.Rows.Add(m.miejscowosc, m.kodPocztowy, m.gmina, m.powiat, m.wojewodztwo);
                stan.Text = miejscowosci.Rows.Count == 0 ? "Usługa nie zna miejscowości o tej nazwie." : "Miejscowości: " + miejscowosci.Rows.Count;
            }
            catch (Exception ex)
            {
                // usługa niedostępna: okno zostaje puste, z opisem błędu
                stan.Text = "Usługa podziału administracyjnego niedostępna: " + ex.Message;
            }
        }

        /// <summary>Gmina słownika o nazwie gminy w powiecie i województwie miejscowości (0 - brak w słowniku).</summary>
        private static int Gmina(DataRow m)
        {
            DataSet ds = new DataSet();
            XSlGmin.DajWszystkoZPowiatemIWojewodztwem(ds);
            Func<DataRow, string, string, bool> rowne = (r, kol, wart) => string.Equals(Convert.ToString(r[kol]).Trim(), wart.Trim(), StringComparison.CurrentCultureIgnoreCase);
            DataRow g = ds.Tables["GminyGrid"].Rows.Cast<DataRow>().FirstOrDefault(r => rowne(r, "NGmina", (string)m["Gmina"])
                && rowne(r, "NPowiat", (string)m["Powiat"]) && rowne(r, "NWojew", (string)m["Wojewodztwo"]));
            return g == null ? 0 : Convert.ToInt32(g["LpGmina"]);
        }

        private void Wybierz()
        {
            DataRowView v = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
            if (v == null) return;
            XSlMiast miasto = cntrl.DopiszMiastoAutomat((string)v["Miejscowosc"], (string)v["KodPocztowy"], "PL", upr == null ? "" : upr.Login, Gmina(v.Row));
            if (miasto == null || miasto.nrMiasta == 0) return;
            DaneWprowadzoneMiasto = miasto;
            DialogResult = DialogResult.OK;
        }
    }
}
