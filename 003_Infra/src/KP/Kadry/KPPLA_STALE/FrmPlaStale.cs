// Kartoteka składników stałych osoby (wołana z FrmWyborOsobKPPLA; brakowało w częściach): okno danych w kontekście
// wybranych osób - składniki stałe umowy osoby typu i grupy z warunków początkowych (CntrlKPPla.DajDaneKPPlaStale),
// ograniczone do składnika z tych warunków.
using System.Data;
using System.Windows.Forms;
using Infra.KP.Kadry.KPPLA;
using Infra.KP.Wspolne.Model;
using Infra.KP.Wspolne.Widok;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPPLA_STALE
{
    /// <summary>
    /// Lists the fixed pay components of the selected person's default contract of type TypUmowy
    /// and group GrupaUmow, optionally narrowed to WybranySkladnik. Adding, changing and deleting
    /// are each followed by Wczytaj.
    /// </summary>
    public class FrmPlaStale : FrmDaneWKontekscie
    {
        private readonly CntrlKPPla cntrl;
        private readonly DSPlaStale ds = new DSPlaStale();
        private readonly DataGridView grid = new DataGridView { Name = "gridStale", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

        public TypUmowyEnum TypUmowy { get; set; }
        public TypUmowyOPraceEnum GrupaUmow { get; set; }
        public string WybranySkladnik { get; set; }
        public DSPlaStale Dane { get { return ds; } }

        private FrmPlaStale(KontekstWybranychOsob kontekst) : base(kontekst)
        {
            Text = "Kartoteka składników stałych";
            cntrl = new CntrlKPPla(kontekst.Uprawnienia);
            string[] kolumny = { "KodSkladnika", "OdDnia", "DoDnia", "Wartosc", "SyWaluty", "Kategor" }, etykiety = { "Składnik", "Od dnia", "Data do", "Wartość", "Waluta", "Kategoria" };
            // widoczne pola i nagłówki (etykiety okna dopisania i wydruku składników stałych)
            Infra.Formy.SiatkaDanych.PokazujKolumny(grid, kolumny, etykiety);
            panelFormularz.Controls.Add(grid);
            FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            Button btnDopisz = new Button { Name = "btnDopisz", Text = "Dopisz", AutoSize = true };
            btnDopisz.Click += delegate { Dopisz(null); };
            przyciski.Controls.Add(btnDopisz);
            // zmiana i usunięcie składnika osoby: CntrlKPPla.ZmienKPStaleSkladniki / UsunKPStaleSkladniki
            Button btnZmien = new Button { Name = "btnZmien", Text = "Zmień", AutoSize = true };
            // Changing reuses the Dopisz dialog with the selected row; with no row selected
            // nothing happens.
            btnZmien.Click += delegate { if (WybranyWiersz() != null) Dopisz(WybranyWiersz()); };
            przyciski.Controls.Add(btnZmien);
            Button btnUsun = new Button { Name = "btnUsun", Text = "Usuń", AutoSize = true };
            btnUsun.Click += delegate { Usun(); };
            przyciski.Controls.Add(btnUsun);
            panelFormularz.Controls.Add(przyciski);
            Load += delegate { Wczytaj(); };
        }

        /// <summary>Wiersz składnika wybrany w siatce; brak - null.</summary>
        private DSPlaStale.KPStaleSkladnikiRow WybranyWiersz()
        {
            DataRowView w = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
            // The grid is bound to ds.KPStaleSkladniki, so the row behind the view can be cast to
            // the typed row.
            return w == null ? null : (DSPlaStale.KPStaleSkladnikiRow)w.Row;
        }

        /// <summary>Usunięcie wybranego składnika stałego po potwierdzeniu (CntrlKPPla.UsunKPStaleSkladniki).</summary>
        private void Usun()
        {
            DSPlaStale.KPStaleSkladnikiRow wiersz = WybranyWiersz();
            // Nothing is deleted without a selected row and an explicit Yes.
            if (wiersz == null || MessageBox.Show(this, "Usunąć składnik " + wiersz.KodSkladnika + "?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            // The typed row is turned into the domain object the controller takes, and the list is
            // then reloaded.
            cntrl.UsunKPStaleSkladniki(Infra.KP.Dziedzinowa.KPStaleSkladniki.DataRow2KPStaleSkladniki(wiersz));
            Wczytaj();
        }

        /// <summary>Dopisanie składnika stałego wybranej umowy osoby (kod, data od, wartość; CntrlKPPla.DopiszKPStaleSkladniki),
        /// a dla wiersza - zmiana jego daty od i wartości (CntrlKPPla.ZmienKPStaleSkladniki).</summary>
        private void Dopisz(DSPlaStale.KPStaleSkladnikiRow wiersz)
        {
            // With no selected person or no default contract, Dopisz returns silently, in both add
            // and change mode.
            UmowaIdentyfikator umowa = Umowa();
            if (umowa == null) return;
            // Modal dialog built in code; the using block disposes it after it closes.
            using (Form f = new Form { Text = "Składnik stały", ClientSize = new System.Drawing.Size(300, 120), FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                TextBox txtSkladnik = new TextBox { Name = "txtSkladnik", Location = new System.Drawing.Point(100, 8), Width = 190 };
                DateTimePicker dtpOdDnia = new DateTimePicker { Name = "dtpOdDnia", Location = new System.Drawing.Point(100, 34), Width = 190, Format = DateTimePickerFormat.Short };
                TextBox txtWartosc = new TextBox { Name = "txtWartosc", Location = new System.Drawing.Point(100, 60), Width = 190 };
                Button btnOK = new Button { Name = "btnOK", Text = "OK", Location = new System.Drawing.Point(116, 88), Size = new System.Drawing.Size(84, 26) };
                Button btnAnuluj = new Button { Text = "Anuluj", Location = new System.Drawing.Point(206, 88), Size = new System.Drawing.Size(84, 26), DialogResult = DialogResult.Cancel };
                f.Controls.AddRange(new Control[] { new Label { Text = "Składnik", Location = new System.Drawing.Point(8, 11), AutoSize = true }, txtSkladnik,
                    new Label { Text = "Od dnia", Location = new System.Drawing.Point(8, 37), AutoSize = true }, dtpOdDnia,
                    new Label { Text = "Wartość", Location = new System.Drawing.Point(8, 63), AutoSize = true }, txtWartosc, btnOK, btnAnuluj });
                // In change mode the code is filled in and locked, so only the start date and the
                // value can change. A null start date leaves the picker at its default, and a null
                // value gives an empty field.
                if (wiersz != null)
                {
                    txtSkladnik.Text = wiersz.KodSkladnika;
                    txtSkladnik.ReadOnly = true;
                    if (!wiersz.IsOdDniaNull()) dtpOdDnia.Value = wiersz.OdDnia;
                    txtWartosc.Text = wiersz.IsWartoscNull() ? "" : wiersz.Wartosc.ToString();
                }
                f.AcceptButton = btnOK;
                f.CancelButton = btnAnuluj;
                // btnOK has no DialogResult, so an early return keeps the dialog open; only
                // setting f.DialogResult to OK closes it.
                btnOK.Click += delegate
                {
                    decimal wartosc;
                    Infra.XInfra.XSlSkPl skladnik = Infra.XInfra.XSlSkPl.DajObiekt(txtSkladnik.Text.Trim());
                    // The code must find a component (DajObiekt returning null is reported as
                    // missing), and the value must parse as a decimal in the current culture;
                    // otherwise a warning names which check failed.
                    if (skladnik == null || !decimal.TryParse(txtWartosc.Text, out wartosc))
                    {
                        MessageBox.Show(f, skladnik == null ? "Nie ma składnika " + txtSkladnik.Text.Trim() : "Podaj wartość.", f.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (wiersz != null)
                    {
                        // A change rebuilds the domain object from the existing row and overwrites
                        // only odDnia (without time) and wartosc before ZmienKPStaleSkladniki;
                        // exceptions from that call are not caught here.
                        Infra.KP.Dziedzinowa.KPStaleSkladniki zmieniany = Infra.KP.Dziedzinowa.KPStaleSkladniki.DataRow2KPStaleSkladniki(wiersz);
                        zmieniany.odDnia = dtpOdDnia.Value.Date;
                        zmieniany.wartosc = wartosc;
                        cntrl.ZmienKPStaleSkladniki(zmieniany);
                        f.DialogResult = DialogResult.OK;
                        return;
                    }
                    // A new component takes the contract's type, person and number plus the
                    // looked-up code, with fixed defaults: currency PLN, index 0, empty category
                    // and no value from a table. It is stamped with the operator login and the
                    // current time.
                    Infra.KP.Dziedzinowa.KPStaleSkladniki ent = new Infra.KP.Dziedzinowa.KPStaleSkladniki { typUmowy = umowa.TypUmowyKod, nrEwid = umowa.NrEwid, nrUmowy = umowa.NrUmowy,
                        kodSkladnika = skladnik.kodSkl, odDnia = dtpOdDnia.Value.Date, wartosc = wartosc, syWaluty = "PLN", indeksK = 0, kategor = "", czyWartoscWgTabeli = false,
                        oper = zf.Uprawnienia.Login, dataCzas = System.DateTime.Now };
                    // The identifier comes from DajNumerKolejny on the filled object, before the
                    // insert.
                    ent.identyfikator = ent.DajNumerKolejny();
                    // Only InvalidOperationException is shown as a warning, and the dialog stays
                    // open for correction; other exceptions propagate out of the handler.
                    try { cntrl.DopiszKPStaleSkladniki(ent); }
                    catch (System.InvalidOperationException ex)
                    {
                        MessageBox.Show(f, ex.Message, f.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    f.DialogResult = DialogResult.OK;
                };
                // The list is reloaded only when the dialog closed with OK, that is after a
                // successful change or insert.
                if (f.ShowDialog(this) == DialogResult.OK) Wczytaj();
            }
        }

        /// <summary>Umowa wybranej osoby typu i grupy z warunków początkowych (KPKUPiC.DajDomyslnaUmowe); brak - null.</summary>
        private UmowaIdentyfikator Umowa()
        {
            // The default contract is looked up by person number, type and group, with the last
            // argument passed as null.
            KrotkieDaneUmowy k = zf.WybranaOsoba == null ? null : Infra.KP.Dziedzinowa.KPKUPiC.DajDomyslnaUmowe(zf.WybranaOsoba.NrEwid, TypUmowy, GrupaUmow, null);
            return k == null ? null : k.DajIdentyfikator();
        }

        public override void ZmianaOsoby() { base.ZmianaOsoby(); Wczytaj(); }

        /// <summary>
        /// A contract change reloads the list without calling the base method.
        /// </summary>
        public override void ZmianaUmowy() { Wczytaj(); }

        public static FrmPlaStale DajOknoWKontekscie(KontekstWybranychOsob kontekst)
        {
            return new FrmPlaStale(kontekst);
        }

        /// <summary>Składniki stałe wybranej umowy osoby.</summary>
        public void Wczytaj()
        {
            // Clearing first means that without a contract the grid shows nothing instead of stale
            // rows.
            ds.KPStaleSkladniki.Clear();
            UmowaIdentyfikator umowa = Umowa();
            if (umowa != null)
                cntrl.DajDaneKPPlaStale(umowa, string.IsNullOrEmpty(WybranySkladnik) ? null : WybranySkladnik, ds);
            grid.DataSource = ds.KPStaleSkladniki;
        }
    }
}
